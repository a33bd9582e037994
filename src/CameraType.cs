using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.SettingsData;
using UnityEngine;

/// <summary>
///     A class defining camera types
/// </summary>
public class CameraType : MonoBehaviour
{
    public SettingsDataContainer.CAMERA_VIEW cameraView;

    public GameObject playerCar;
    private float _oldPosX;
    private bool isInitialized;

    private void OnEnable()
    {
        // The top-down view does not follow the car sideways; other views snap to the car's x when
        // enabled, or in Update once the car is assigned.
        if (playerCar != null && cameraView != SettingsDataContainer.CAMERA_VIEW.UPTODOWN) InitVehiclePos();
    }

    private void OnDisable()
    {
        // Clearing the flag makes the next Update snap to the car again.
        if (cameraView != SettingsDataContainer.CAMERA_VIEW.UPTODOWN) isInitialized = false;
    }

    private void Update()
    {
        if (playerCar != null && cameraView != SettingsDataContainer.CAMERA_VIEW.UPTODOWN)
        {
            if (isInitialized)
            {
                // How far the car has moved sideways since the camera last moved.
                var _currentPosX = playerCar.transform.position.x - _oldPosX;

                if (Mathf.Abs(_currentPosX) > 0f)
                {
                    // The front view follows faster, at 100, than the rear view at 20.
                    if (cameraView == SettingsDataContainer.CAMERA_VIEW.FRONT) SmoothCarFollow(_currentPosX, 100f);

                    if (cameraView == SettingsDataContainer.CAMERA_VIEW.REAR) SmoothCarFollow(_currentPosX, 20f);
                }
            }
            else
            {
                InitVehiclePos();
            }
        }
    }

    /// <summary>
    ///     Initializes the vehicle position
    /// </summary>
    private void InitVehiclePos()
    {
        transform.position = new Vector3(playerCar.transform.position.x, transform.position.y, transform.position.z);
        _oldPosX = transform.position.x;
        isInitialized = true;
    }

    /// <summary>
    ///     A method smoothening car movements
    /// </summary>
    /// <param name="_deltaX">Transform forward axis</param>
    /// <param name="_smoothMultiplier">Movement smoothening multiplier</param>
    private void SmoothCarFollow(float _deltaX, float _smoothMultiplier)
    {
        var _currentPos = transform.position;
        _currentPos.x += _deltaX;

        // Moves part way toward the car's new x at a rate set by the multiplier and frame time.
        _currentPos = Vector3.Lerp(transform.position, _currentPos, Time.deltaTime * _smoothMultiplier);

        _deltaX = Mathf.Abs(transform.position.x - _currentPos.x);

        // Steps of 0.01 or less are skipped and _oldPosX is kept, so the gap builds until the
        // camera moves.
        if (_deltaX > 0.01f)
        {
            transform.position = _currentPos;
            _oldPosX = transform.position.x;
        }
    }
}
