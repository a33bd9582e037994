/*
 * Central input hub reached through the static instance. Awake registers the instance. Start reads
 * the chosen scheme from settings, instantiates the matching controls prefab under controlsPanel,
 * copies its button references into the public fields, and creates the BaseInput that reads them.
 * Each Update asks that input to refresh and stores the resulting Controls in control. Input
 * classes such as InputAutoAcButtons read the buttons through instance, so the button fields must
 * be filled before the first updateInput.
 */
using Assets.Source.DataControl.SettingsData;
using Assets.Source.InputControl.Base;
using Assets.Source.InputControl.Components;
using Assets.Source.InputControl.InputTypes;
using Assets.Source.InputSystem.Components;
using UnityEngine;

public class InputMaster : MonoBehaviour {
    /// <summary>
    /// Set in Awake and overwritten by any later InputMaster, so only the last one to wake is
    /// reachable.
    /// </summary>
    public static InputMaster instance;

    [Header("Controls UI Parent")]
    public Transform controlsPanel;

    [Header("Input Buttons")]
    public UIButton steerLeftButton;
    public UIButton steerRightButton;
    public UIButton gasButton;
    public UIButton brakeButton;
    public UIButton hornButton;
    public NitroButton nitroButton;
    public UIButton fireButton;

    /// <summary>
    /// Stays null if the input type matches neither case in createInput.
    /// </summary>
    public BaseInput input;
    public Controls control;

    private AccelerometerControls accelerometerControls;
    private ButtonsControls buttonsControls;
    private ButtonsAutoAcControls buttonsAutoAcControls;

    private bool autoAc;

    public void Awake() {
        initializeInputMaster();
    }

    public void Start() {
        // Cached once so that initializeButtons and createInput choose the same variant.
        autoAc = SettingsDataContainer.instance.autoAc;
        initializeButtons();
        createInput();
    }

    public void Update() {
        updateInput();
    }

    private void initializeInputMaster() {
        instance = this;
    }

    private void initializeButtons() {
        if (controlsPanel == null)
            Debug.LogError("Controls panel is null");

        GameObject go;
        Vector3 temp = Vector3.zero;
        Quaternion q = Quaternion.identity;

        // Fields that a branch does not assign keep their inspector values. The tilt branch sets
        // both steer buttons to null.
        switch (SettingsDataContainer.instance.inputType) {
            case SettingsDataContainer.INPUT_TYPE.TILT:
                go = SettingsDataContainer.instance.accelerometerControls.gameObject;
                go = Instantiate(go, temp, q);
                go.transform.SetParent(controlsPanel, false);

                // Looked up by the base container type, then cast; a container of another subclass
                // yields null here.
                accelerometerControls = go.GetComponent(typeof(BaseControlsContainer)) as AccelerometerControls;

                gasButton = accelerometerControls.gasButton;
                brakeButton = accelerometerControls.brakeButton;
                hornButton = accelerometerControls.hornButton;
                steerLeftButton = null;
                steerRightButton = null;
                break;

            case SettingsDataContainer.INPUT_TYPE.BUTTONS:
                if (autoAc) {
                    go = SettingsDataContainer.instance.autoAcControls.gameObject;
                    go = Instantiate(go, temp, q);
                    go.transform.SetParent(controlsPanel, false);

                    buttonsAutoAcControls = go.GetComponent(typeof(BaseControlsContainer)) as ButtonsAutoAcControls;

                    steerLeftButton = buttonsAutoAcControls.steerLeftButton;
                    steerRightButton = buttonsAutoAcControls.steerRightButton;
                    brakeButton = buttonsAutoAcControls.brakeButton;
                    hornButton = buttonsAutoAcControls.hornButton;
                }
                else {
                    go = SettingsDataContainer.instance.buttonsControls.gameObject;
                    go = Instantiate(go, temp, q);
                    go.transform.SetParent(controlsPanel, false);

                    buttonsControls = go.GetComponent(typeof(BaseControlsContainer)) as ButtonsControls;

                    steerLeftButton = buttonsControls.steerLeftButton;
                    steerRightButton = buttonsControls.steerRightButton;
                    gasButton = buttonsControls.gasButton;
                    brakeButton = buttonsControls.brakeButton;
                    hornButton = buttonsControls.hornButton;
                }
                break;
        }
    }

    /// <summary>
    /// Must pick the same variant as initializeButtons: both switch on the same setting and the
    /// cached autoAc.
    /// </summary>
    private void createInput() {
        switch (SettingsDataContainer.instance.inputType) {
            case SettingsDataContainer.INPUT_TYPE.TILT:
                input = new InputAccelerometer();
                break;

            case SettingsDataContainer.INPUT_TYPE.BUTTONS:
                if (autoAc)
                    input = new InputAutoAcButtons();
                else
                    input = new InputAllButtons();
                break;
        }
    }

    private void updateInput() {
        // updateInput refreshes the input's fields first, and getInput then copies them into a new
        // Controls value.
        input.updateInput();
        control = input.getInput();
    }
}
