using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
  /// <summary>
  /// A wheel that spins about its own X axis with the driving speed; a steered wheel is turned
  /// through its root transform (the anchor it hangs on), so spin and steering never mix.
  /// </summary>
  public class WheelObject : MonoBehaviour
  {
    #region Fields
    /// <summary>
    /// Set on mirrored wheels (the left side), so both sides roll the same way.
    /// </summary>
    public bool inverseSpinDirection;

    /// <summary>
    /// Degrees of spin per raw speed unit per second.
    /// </summary>
    public float spinMultiplier = 10f;

    private Transform _rootTransform;
    private Quaternion _rootInitialRotation = Quaternion.identity;
    private Vector3 _spinRotation = Vector3.zero;
    #endregion

    #region Methods
    /// <summary>
    /// Keeps the anchor the wheel hangs on; its starting local rotation is the straight-ahead
    /// pose that steerWheel turns from.
    /// </summary>
    public void setRootTransform(Transform root)
    {
      _rootTransform = root;
      _rootInitialRotation = _rootTransform.localRotation;
    }

    /// <summary>
    /// Rolls the wheel for this frame: speed 20 at the default multiplier turns it 200 degrees
    /// per second.
    /// </summary>
    public void spinWheel(float speed)
    {
      float angle = speed * Time.deltaTime * spinMultiplier;

      _spinRotation.x = inverseSpinDirection ? -angle : angle;

      transform.Rotate(_spinRotation, Space.Self);
    }

    /// <summary>
    /// Turns the root about its local Y by the angle (degrees) from its straight-ahead pose, so
    /// the wheel's own spin is left alone.
    /// </summary>
    public void steerWheel(float angle)
    {
      _rootTransform.localRotation = _rootInitialRotation * Quaternion.Euler(0f, angle, 0f);
    }
    #endregion
  }
}
