using System;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.Game.Race;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    /// <summary>
    /// Scores the time the player drives at or above the required high speed: score per second as
    /// OppositeDirectionTracker does, the total time, and the current unbroken stretch.
    /// </summary>
    public class HighSpeedTracker
    {
        #region Entities
        private float _highSpeedScore;
        private float _highSpeedTime;
        private float _highSpeedPermanentlyTime;
        private int _targetSpeedValue;
        private float _scoreIncrementValue;
        #endregion

        #region Constructors
        public HighSpeedTracker()
        {
            resetTracker();
            _targetSpeedValue = GamePrefsContainer.instance.requiredSpeedHighSpeed;
            _scoreIncrementValue = GamePrefsContainer.instance.highSpeedScoreIncrement;
        }
        #endregion

        #region Methods
        public void updateHighSpeedTracker()
        {
            #region Check if game is on
            if (RaceMaster.instance.IsGameOn == false) return;
            #endregion
            if (isAtHighSpeed())
            {
                // Score rate is per second: increment 10 over 0.5 s adds 5.
                _highSpeedScore += (_scoreIncrementValue * Time.deltaTime);
                _highSpeedTime += Time.deltaTime;
                _highSpeedPermanentlyTime += Time.deltaTime;
            }
            else
            {
                // Dropping below the speed breaks the stretch; score and total time are kept.
                _highSpeedPermanentlyTime = 0f;
            }
        }

        public int getHighSpeedScore()
        {
            return Mathf.RoundToInt(_highSpeedScore);
        }

        /// <summary>
        /// All time spent at high speed in this race, rounded to one decimal (12.46 s gives 12.5).
        /// </summary>
        public float getHighSpeedTime()
        {
            return (float)Math.Round(_highSpeedTime, 1);
        }

        /// <summary>
        /// The current unbroken stretch at high speed; exactly 0 whenever the player is below it
        /// (also once the race has stopped the car), which hides the HUD's timer panel.
        /// </summary>
        public float getHighSpeedPermanentlyTime()
        {
            if (!isAtHighSpeed())
            {
                return 0f;
            }

            return _highSpeedPermanentlyTime;
        }

        public void resetTracker()
        {
            _highSpeedScore = 0;
            _highSpeedTime = 0;
            _highSpeedPermanentlyTime = 0;
        }

        private bool isAtHighSpeed()
        {
            return RaceMaster.instance.playerCarReference.RealDrivingSpeed >= _targetSpeedValue;
        }
        #endregion
    }
}
