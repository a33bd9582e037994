/*
 * Shows a money-pursuit race's results and settles the bet into the player's cash. Awake fills the
 * distance, close-overtake and coin texts from RaceMaster and CoinsMaster, and then Start computes
 * the cash result once and adds it to the profile.
 */
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.Game.Race;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    public class MoneyPursuitGameOverPanel : BasePanel
    {
        public Text totalDistanceText;
        public Text closeOvertakesCount;
        public Text totalCashRewardText;
        public Text coinsCollected;
        public Text coinsCashText;

        private bool _isRaceFinished;

        public void Awake()
        {
            initializePanel();
        }

        public void Start()
        {
            updateGameOverResults();
        }

        public void setPanelData (object args)
        {
            
        }

        public override void initializePanel ()
        {
            // Clearing the flag here re-arms the one-time payout in updateGameOverResults.
            _isRaceFinished = false;
            totalDistanceText.text = RaceMaster.instance.DistanceTraveled.ToString();
            closeOvertakesCount.text = RaceMaster.instance.CloseOvertakes.ToString();
            // Optional texts are tested with Unity's object check, so an unassigned field is
            // skipped instead of used.
            if (coinsCollected)
            {
                coinsCollected.text = CoinsMaster.instance.coinsCollected.ToString();
            }
        }

        public void updateGameOverResults ()
        {
            if (!_isRaceFinished)
            {
                int _coinsCashValue = 0;
                _isRaceFinished = true;
                // Coin cash is counted only when its text is assigned; otherwise it stays 0 and
                // adds nothing to a win.
                if (coinsCashText)
                {
                    _coinsCashValue = CoinsMaster.instance.coinsCollected * GamePrefsContainer.instance.coinsReward;
                    coinsCashText.text = _coinsCashValue.ToString();
                }
                int initTotalCashReward = GameDataContainer.instance.pursuitBetValue;

                // Example: a bet of 500 with 12 coins at a reward of 10 each gives coin cash of
                // 120. A win pays 620, and a loss deducts 500 with the coins ignored.
                if (!RaceMaster.instance.pursuitIsWin)
                {
                    initTotalCashReward = initTotalCashReward * -1;
                }
                else
                {
                    initTotalCashReward = initTotalCashReward + _coinsCashValue;
                }

                totalCashRewardText.text = initTotalCashReward.ToString();
                ProfileDataContainer.instance.addUserCash(initTotalCashReward);
            }
        }
    }
}
