using Assets.Source.DataControl.SettingsData;
using UnityEngine;

/// <summary>
///     A class containing method for switch camera views
/// </summary>
public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of the saved camera view, so the array order must match the
    /// CAMERA_VIEW enum order.
    /// </summary>
    public GameObject[] camArray;

    // Start is called before the first frame update
    private void Start()
    {
        foreach (var cam in camArray)
        {
            cam.SetActive(false);
        }

        camArray[(int)SettingsDataContainer.instance.cameraView].SetActive(true);
    }

   /// <summary>
   ///     Switches camera views
   /// </summary>
    public void SwitchCameraView()
    {
        // The current view is hidden first; it cycles forward and wraps from REAR back to
        // UPTODOWN, so REAR must be the last view.
        camArray[(int)SettingsDataContainer.instance.cameraView].SetActive(false);

        if (SettingsDataContainer.instance.cameraView != SettingsDataContainer.CAMERA_VIEW.REAR)
        {
            SettingsDataContainer.instance.cameraView += 1;
        }
        else
        {
            SettingsDataContainer.instance.cameraView = SettingsDataContainer.CAMERA_VIEW.UPTODOWN;
        }

        camArray[(int)SettingsDataContainer.instance.cameraView].SetActive(true);
    }
}
