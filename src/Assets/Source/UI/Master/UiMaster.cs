/*
 * Runs the garage scene's top-level UI: on start it hides every listed panel and shows the garage
 * panel, and it turns garage and button events into panel changes. A failed purchase spawns a
 * single add-cash pop-up under rootPanel. Confirming or cancelling that pop-up clears
 * _wasPopUpPanelSpawned so the next failure can spawn another, and confirming also opens the
 * AddCashPanel. Its switchCar and startGame methods forward button presses to static events.
 */
using Assets.Source.DataControl.UI;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using Assets.Source.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.UI.Master
{
    public class UiMaster : MonoBehaviour, IMessaging
    {
        public GameObject rootPanel;
        public GameObject garagePanel;
        public List<BasePanel> panels;

        public static event onCar onCarSwitch;
        public static event onStart onStartGame;

        private bool _wasPopUpPanelSpawned;

        public void OnEnable ()
        {
            subscribe();
        }

        public void OnDisable ()
        {
            unsubscribe();
        }

        public void Awake()
        {
            initializeObejcts();
        }

        public void Start ()
        {
            loadPanels();
        }

        //Initialize all objects
        private void initializeObejcts ()
        {
            if (panels.Count == 0) { Debug.LogError("Panels are null"); }
        }

        //Show garage panel
        private void loadPanels ()
        {
            // Hides every panel first, so the garage panel is the only one left showing even if
            // its object is also in the list.
            panels.ForEach((p) => { p.gameObject.SetActive(false); });
            garagePanel.SetActive(true);
        }

        //Spawn pop-up panel once
        private void spawnPopUpPanel (object info)
        {
            if (!_wasPopUpPanelSpawned)
            {
                _wasPopUpPanelSpawned = true;
                GameObject currentPrefab = UiDataContainer.instance.popUpAddCashPanel;
                GameObject panel = Instantiate(currentPrefab, Vector3.zero, Quaternion.identity);
                panel.name = currentPrefab.name;
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position under the new parent.
                panel.GetComponent<RectTransform>().SetParent(rootPanel.transform, false);

                PopUpAddCash popUpAddCash = panel.GetComponent<PopUpAddCash>();
                // The failure event's value goes straight to the pop-up, which converts it to an
                // int item price.
                popUpAddCash.setPanelData(info);
            }
        }

        //Open AddCash panel
        private void openAddCashPanel (object val)
        {
            foreach(BasePanel bp in panels)
            {
                // Every AddCashPanel in the list is activated, not just the first.
                if (bp is AddCashPanel)
                {
                    if (!bp.gameObject.activeSelf)
                    {
                        bp.gameObject.SetActive(true);
                    }
                }
            }
        }

        //Reset pop up panel spawn condition
        private void resetPopUpPanelSpawnCondition (object val)
        {
            _wasPopUpPanelSpawned = false;
        }

        //Switch car position
        public void switchCar (int dir)
        {
            if (onCarSwitch != null)
            {
                onCarSwitch(dir);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onCarSwitch'");
            }
        }

        //Start new game
        public void startGame ()
        {
            if (onStartGame != null)
            {
                onStartGame();
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onStartGame'");
            }
        }

        public void subscribe()
        {
            // The events are static, so handlers added in OnEnable must be removed in OnDisable;
            // otherwise a disabled or destroyed instance would keep receiving them.
            GarageMerchant.onPurchaseFailed += spawnPopUpPanel;
            ConfirmButton.onConfirmAddCash += openAddCashPanel;
            ConfirmButton.onConfirmAddCash += resetPopUpPanelSpawnCondition;
            CancelButton.onCancelClose += resetPopUpPanelSpawnCondition;
        }

        public void unsubscribe ()
        {
            GarageMerchant.onPurchaseFailed -= spawnPopUpPanel;
            ConfirmButton.onConfirmAddCash -= openAddCashPanel;
            ConfirmButton.onConfirmAddCash -= resetPopUpPanelSpawnCondition;
            CancelButton.onCancelClose -= resetPopUpPanelSpawnCondition;
        }
    }
}
