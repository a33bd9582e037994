/*
 * Builds the garage's paint selection: one button per paint slot from CarsResourcesContainer,
 * tinted with that paint's garage color and overlaid with a lock image while the paint is locked.
 * Start must run its steps in order. The slot array and button prefab set in initializePanel feed
 * spawnSlotButtons, which fills paintButtons in the same index order that setButtonsAppearance and
 * updateLockedButtons rely on. After that, Update refreshes the locks every 10 frames and raises
 * onActive with the panel type every 30 frames, and each enable raises onEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.DataControl.UI;
using Assets.Source.UI.Components;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.GarageSystem;
using Assets.Source.DataControl.Profile;

namespace Assets.Source.UI
{
    public class PaintPanel : BasePanel
    {
        //Slots
        private PaintDataSlot[] paintSlotsObjects;

        /// <summary>
        /// Frame countdowns for the lock refresh and the active report; initializePanel sets both
        /// to their maximums.
        /// </summary>
        private int counter = 0;
        private int repeatCounter = 0;
        private int counterMax = 10;
        private int repeatCounterMax = 30;
        private List<Button> paintButtons = new List<Button>();

        public static event onPanel onEnable;
        public static event onPanel onActive;

        public void OnEnable()
        {
            reportPanelEnable();
        }

        public void Start ()
        {
            initializePanel();
            spawnSlotButtons();
            setButtonsAppearance();
            updateLockedButtons();
        }

        public void Update()
        {
            counter--;
            repeatCounter--;
            if (counter <= 0)
            {
                counter = counterMax;
                updateLockedButtons();
            }
            if (repeatCounter <= 0)
            {
                repeatCounter = repeatCounterMax;
                reportActive(panelType);
            }
        }

        public override void initializePanel()
        {
            //Initialize panel
            panel = this.gameObject;

            //Initialize slot button prefab
            slotButton = UiDataContainer.instance.paintSlotButton;

            //Initialize data slots objects
            paintSlotsObjects = CarsResourcesContainer.instance.paintDataSlots;

            //Set default state
            counter = counterMax;
            repeatCounter = repeatCounterMax;
        }

        //Initialize slot buttons
        public override void spawnSlotButtons()
        {
            //Instantiate slotButtons
            byte _slotIndex = 0;
            for (int i = 0; i < paintSlotsObjects.Length; i++)
            {
                // The slot index is narrowed to a byte, so it fits only up to slot 255; a 257th
                // slot, index 256, would be passed as 0.
                _slotIndex = (byte)i;
                GameObject newButton = Instantiate(slotButton, Vector3.zero, Quaternion.identity);
                newButton.name = "PaintSlotButton";
                // Passing false keeps the button's local layout under the panel.
                newButton.transform.SetParent(panel.transform, false);
                newButton.GetComponent<PaintButton>().initializeButton(_slotIndex);
                addButtons(newButton.GetComponent<Button>());
            }
        }


        private void updateLockedButtons ()
        {
            // Assumes paintButtons holds a button for every slot, which spawnSlotButtons provides;
            // if this ran before that, the index lookup would throw.
            for (int i = 0; i < paintSlotsObjects.Length; i++)
            {
                if (paintSlotsObjects[i].paintSpecs.isUnlocked)
                {
                    if (paintButtons[i].GetComponent<PaintButton>().lockImage.activeSelf)
                    {
                        paintButtons[i].GetComponent<PaintButton>().lockImage.SetActive(false);
                    }
                }
                else
                {
                    if (!paintButtons[i].GetComponent<PaintButton>().lockImage.activeSelf)
                    {
                        paintButtons[i].GetComponent<PaintButton>().lockImage.SetActive(true);
                    }
                }
            }
        }

        private void addButtons (Button button)
        {
            paintButtons.Add(button);
        }

        private void setButtonsAppearance()
        {
            // Fields not set below keep their default zero values. The same struct is reused, and
            // all the fields that are set get overwritten for each button.
            ColorBlock buttonColorBlock = new ColorBlock();
            for (int i = 0; i < paintButtons.Count; i++)
            {
                buttonColorBlock.normalColor = paintSlotsObjects[i].paintObject.garagePaintColor;
                buttonColorBlock.highlightedColor = paintSlotsObjects[i].paintObject.garagePaintColor;
                // Pressed and disabled tints are gray, darkening the paint color; the disabled
                // tint is also half transparent.
                buttonColorBlock.pressedColor = new Color(.75f, .75f, .75f, 1f);
                buttonColorBlock.disabledColor = new Color(.75f, .75f, .75f, .5f);

                buttonColorBlock.colorMultiplier = 1f;
                paintButtons[i].colors = buttonColorBlock;
            }
        }

        public override void reportActive(object val)
        {
            if (onActive != null)
            {
                onActive(val);
            }
        }

        //Report panelevent, if enabled
        private void reportPanelEnable()
        {
            if (onEnable != null)
            {
                // Listeners get null, so the event carries only the fact that the panel was
                // enabled.
                onEnable(null);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onEnable'");
            }
        }
    }
}
