/*
 * Displays the profile's cash in a Text element, polling the value on a frame countdown instead of
 * reacting to changes.
 */
using Assets.Source.UI.Base;
using Assets.Source.DataControl.Profile;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI {
    public class CashPanel : BasePanel {
        public Text cashText;

        int counter;
        int counterMax = 5;

        public void Awake() {
            initializePanel();
        }

        public void Start() {
            initialzeCounter();
        }

        /// <summary>
        /// Refreshes the text every 5th frame rather than every frame.
        /// </summary>
        public void Update() {
            // counter starts at counterMax in Start, so the first refresh comes on the fifth
            // frame. A counterMax of 1 or less refreshes every frame.
            counter--;
            if (counter <= 0) {
                updateCashTextUI();
                counter = counterMax;
            }
        }

        public override void initializePanel() {
            // Runs from Awake, so a missing reference is reported before the first refresh.
            if (cashText == null)
                Debug.LogError("Cash text element is null");
        }

        private void initialzeCounter() {
            counter = counterMax;
        }

        private void updateCashTextUI() {
            int cash = ProfileDataContainer.instance.getUserCash();

            cashText.text = cash.ToString();
        }
    }
}
