using Assets.Source.DataControl.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
  /// <summary>
  /// Sits on a traffic car's overtakeModule, a trigger box beside the car: the player's car
  /// passing through it is a close overtake, reported with its base score (OvertakesTracker
  /// multiplies it by its combo).
  /// </summary>
  public class OvertakeTrigger : MonoBehaviour
  {
    #region Fields
    public static event onOvertake onOvertakeTrigger;

    /// <summary>
    /// Base score of one overtake, before the combo multiplier.
    /// </summary>
    public int overtakeScore = 100;

    /// <summary>
    /// One overtake per spawn of the traffic car, so weaving in and out of the same box counts
    /// once.
    /// </summary>
    private bool _wasTriggered;
    #endregion

    #region Unity Methods
    /// <summary>
    /// A pooled traffic car is enabled again on each spawn, which re-arms the trigger.
    /// </summary>
    public void OnEnable()
    {
      _wasTriggered = false;
    }

    public void OnTriggerEnter(Collider other)
    {
      if (!_wasTriggered && other.tag == Constants.TAG_PLAYER)
      {
        _wasTriggered = true;
        sendOvertake(overtakeScore);
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Raises the static event with the boxed score; with no listeners only a warning is logged.
    /// </summary>
    private void sendOvertake(int score)
    {
      if (onOvertakeTrigger != null)
      {
        onOvertakeTrigger(score);
      }
      else
      {
        Debug.LogWarning("No listeners found for event 'onOvertakeTrigger'");
      }
    }
    #endregion
  }
}
