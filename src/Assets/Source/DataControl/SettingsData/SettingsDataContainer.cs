/*
 * Holds player settings for input, audio volumes, camera view and graphics quality as serialized
 * fields. On initialization it registers itself as the static instance and fixes frame pacing.
 * Setting QualityLevel switches Unity's active quality level only when the value changes. The
 * save, load and data-creation overrides do nothing.
 */
using Assets.Source.DataControl.Base;
using Assets.Source.InputControl.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace Assets.Source.DataControl.SettingsData
{
    public class SettingsDataContainer : BaseDataContainer
    {
        public static SettingsDataContainer instance;

        #region Containers enums
        public enum INPUT_TYPE
        {
            TILT,
            BUTTONS
        };

        public enum CAMERA_VIEW
        {
            UPTODOWN,
            FRONT,
            REAR
        };

        public enum QUALITY_LEVEL
        {
            LOW,
            MID,
            HIGH
        }
        #endregion
        #region Control settings
        [Header("Input type")]
        public INPUT_TYPE inputType = INPUT_TYPE.TILT;
        public bool autoAc;

        [Header("Input resources")]
        public BaseControlsContainer accelerometerControls;
        public BaseControlsContainer buttonsControls;
        public BaseControlsContainer autoAcControls;

        [Header("Input sensitivity")]
        public float buttonsSensitivity = 1;
        public float tiltDelay = 0.05f;
        public float soundEffectsVolume = 0.5f;
        public float musicVolume = 0.5f;

        [Header("CameraView settings")]
        [SerializeField]
        public CAMERA_VIEW cameraView = CAMERA_VIEW.UPTODOWN;

        [Header("Quality settings")]
        [SerializeField] private QUALITY_LEVEL _qualityLevel;
        #endregion

        #region Properties
        public QUALITY_LEVEL QualityLevel
        {
            get { return _qualityLevel; }
            // Assigning the current value does nothing, so applyQuality runs only on a real
            // change. The serialized field can still be changed in the Inspector without being
            // applied.
            set
            {
                if (_qualityLevel != value)
                {
                    _qualityLevel = value;
                    applyQuality(value);
                }
            }
        }

        public void applyQuality(QUALITY_LEVEL level)
        {
            // Maps each level to an index in the project's quality settings list: LOW 0, MID 2,
            // HIGH 5. Passing true also applies the costly changes immediately.
            switch (level)
            {
                case QUALITY_LEVEL.LOW:
                    QualitySettings.SetQualityLevel(0, true);
                    break;
                case QUALITY_LEVEL.MID:
                    QualitySettings.SetQualityLevel(2, true);
                    break;
                case QUALITY_LEVEL.HIGH:
                    QualitySettings.SetQualityLevel(5, true);
                    break;
            }
        }

        #endregion
        #region Implementation of interface methods
        public override void initializeContainer()
        {
            // Set here rather than in Awake, so other code can reach instance only after
            // initializeContainer has run.
            instance = this;

            #region Profiler
            Profiler.maxNumberOfSamplesPerFrame = -1;
            #endregion
            #region Fps control
            // vSync is turned off because Unity ignores targetFrameRate while vSync is on.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 75;
            #endregion
        }

        public override void saveContainer()
        {

        }

        public override void loadContainer()
        {

        }

        public override void createContainerData()
        {

        }
        #endregion
    }
}
