/*
 * Scores time spent driving fast in the opposite lane. The static enter and exit events of
 * OppositeDirectionTrigger switch IsEnabled on and off. An owner calls updateOppositeDirTracker
 * each frame, which adds to score and time only while the tracker is enabled, the race is on and
 * the player car meets the required speed from GamePrefsContainer.
 */
using System;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    public class OppositeDirectionTracker : IMessaging
    {
        #region Entities
        private float _oppositeDirScore;
        private float _oppositeDirTime;
        private int _targetSpeedValue;
        private float _scoreIncrementValue;
        
        private bool _isEnabled;

        private onTrigger _onEnterHandler;
        private onTrigger _onExitHandler;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            private set { _isEnabled = value; }
        }
        #endregion

        #region Contructors

        public OppositeDirectionTracker()
        {
            subscribe();
            resetTracker();
            // The speed threshold and score rate are read once here, so later preference changes
            // don't affect an existing tracker.
            _targetSpeedValue = GamePrefsContainer.instance.requiredSpeedOtherDirection;
            _scoreIncrementValue = GamePrefsContainer.instance.highSpeedScoreIncrement;
        }

        #endregion

        #region Destructor

        ~OppositeDirectionTracker()
        {
            unsubscribe();
        }

        #endregion

        #region Methods
        public void updateOppositeDirTracker()
        {
            #region Check if game is on
            if (RaceMaster.instance.IsGameOn == false) return;
            #endregion
            if (RaceMaster.instance.playerCarReference != null)
            {
                if (RaceMaster.instance.playerCarReference.RealDrivingSpeed >= _targetSpeedValue && _isEnabled)
                {
                    // Score grows at a rate per second: an increment of 100 over a 0.02 s frame
                    // adds 2 points and 0.02 s of time.
                    _oppositeDirScore += (_scoreIncrementValue * Time.deltaTime);
                    _oppositeDirTime += Time.deltaTime;
                }
            }
        }

        public int getOppDirScore()
        {
            return Mathf.RoundToInt(_oppositeDirScore);
        }

        public float getOppDirTime()
        {
            // Rounded to one decimal, so 3.46 s reads as 3.5.
            return (float)Math.Round(_oppositeDirTime, 1);
        }

        public void resetTracker()
        {
            // Only the score is cleared; accumulated time and IsEnabled keep their values.
            _oppositeDirScore = 0;
        }

        public void subscribe()
        {
            // The handlers are created once and reused, so unsubscribe removes the same delegate
            // instances. Calling subscribe twice still adds them twice.
            if (_onEnterHandler == null) _onEnterHandler = () => { IsEnabled = true; };
            if (_onExitHandler == null) _onExitHandler = () => { IsEnabled = false; };
            OppositeDirectionTrigger.onEnter += _onEnterHandler;
            OppositeDirectionTrigger.onExit += _onExitHandler;
        }

        public void unsubscribe()
        {
            OppositeDirectionTrigger.onEnter -= _onEnterHandler;
            OppositeDirectionTrigger.onExit -= _onExitHandler;
        }
        #endregion
    }
}
