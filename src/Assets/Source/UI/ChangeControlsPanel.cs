/*
 * Button handlers that store the chosen control scheme in settings: tilt, plain buttons, or
 * buttons with auto-acceleration. The last is the button scheme with the autoAc flag set.
 */
using Assets.Source.DataControl.SettingsData;
using Assets.Source.UI.Base;

namespace Assets.Source.UI {
    public class ChangeControlsPanel : BasePanel {
        public void switchControlTilt() {
            SettingsDataContainer.instance.inputType = SettingsDataContainer.INPUT_TYPE.TILT;
            SettingsDataContainer.instance.autoAc = false;
        }

        public void switchControlButtons() {
            SettingsDataContainer.instance.inputType = SettingsDataContainer.INPUT_TYPE.BUTTONS;
            SettingsDataContainer.instance.autoAc = false;
        }

        public void switchControlAutoAcButtons() {
            // Auto-acceleration is not a separate input type; InputMaster reads autoAc in Start to
            // choose the variant.
            SettingsDataContainer.instance.inputType = SettingsDataContainer.INPUT_TYPE.BUTTONS;
            SettingsDataContainer.instance.autoAc = true;
        }
    }
}
