/*
 * Totals overtake points with a combo multiplier. Each OvertakeTrigger event adds its base score
 * times the current multiplier, counts the overtake and shows one score popup. It also restarts
 * the combo timer and raises the multiplier by one. The owner calls updateOvertakesTracker each
 * frame, which counts the timer down and resets the combo to 1 when it runs out.
 */
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.UI.Components;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Components;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    public class OvertakesTracker : IMessaging
    {
        //Cache
        #region Entities
        private int _overtakesScore;
        private int _overtakesCount;
        private ushort _comboMultiplier = 1;
        private ushort _comboStepNum;
        private float _comboTimer;
        private float _comboTimerMax;
        private bool _isCounterRunning;
        private bool _wasScoreSpawned;
        #endregion
        #region Constructors
        public OvertakesTracker()
        {
            // Read before resetComboModule, which copies it into the timer.
            _comboTimerMax = GamePrefsContainer.instance.overtakeComboTimer;
            subscribe();
            resetTracker();
            resetComboModule();
        }
        #endregion
        #region Destructor
        ~OvertakesTracker()
        {
            unsubscribe();
        }
        #endregion
        #region Methods
        public void updateOvertakesTracker()
        {
            comboCounter();
        }

        public int getOvertakesScore()
        {
            return _overtakesScore;
        }

        public int getOvertakesCount()
        {
            return _overtakesCount;
        }

        public void resetTracker()
        {
            _overtakesScore = 0;
            _overtakesCount = 0;
        }

        void spawnTextMesh(int scoreVal)
        {
            if (_wasScoreSpawned == false)
            {
                _wasScoreSpawned = true;
                // ScorePopUp.instance must exist when an overtake is scored.
                ScorePopUp.instance.receiveScoreCommand(scoreVal);
            }
        }

        void comboCounter()
        {
            if (_isCounterRunning)
            {
                _comboTimer -= Time.deltaTime;
                // The combo expires once a full overtakeComboTimer passes with no new overtake.
                if (_comboTimer <= 0)
                {
                    resetComboModule();
                }
            }
        }

        void resetComboModule()
        {
            _comboTimer = _comboTimerMax;
            _comboMultiplier = 1;
            _isCounterRunning = false;
            _comboStepNum = 0;
        }

        void refreshCounter()
        {
            _isCounterRunning = true;
            _comboTimer = _comboTimerMax;
        }

        void receiveScore(object score)
        {
            // Cleared first so each scored overtake shows exactly one popup.
            _wasScoreSpawned = false;
            // The event payload must be a boxed int or the cast throws. Example: a base of 100 and
            // three overtakes inside the timer give 100, 200 and 300, for 600 in total.
            int scoreVal = ((int)score) * _comboMultiplier;
            _overtakesScore += scoreVal;
            _overtakesCount += 1;
            spawnTextMesh(scoreVal);
            refreshCounter();
            _comboMultiplier += 1;
            _comboStepNum += 1;
        }

        public void subscribe()
        {
            OvertakeTrigger.onOvertakeTrigger += receiveScore;
        }

        public void unsubscribe()
        {
            OvertakeTrigger.onOvertakeTrigger -= receiveScore;
        }
        #endregion
    }
}
