/*
 * Plain class that accumulates distance while a race is on; its owner must call
 * updateDistanceTracker once per frame. Each call adds tilesMoveSpeed times the frame time. The
 * same amount also goes to the score, but only while the player car drives at 60 or more.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    public class DistanceTracker
    {
        //Cache
        #region Entities
        private float _distanceTravelled;
        private float _distanceScore;
        #region Delta support
        private float _time;
        private float _distancePerDeltaTime;
        #endregion
        #endregion
        #region Constructors
        public DistanceTracker()
        {
            resetDistance();
        }
        #endregion
        #region Methods
        public void updateDistanceTracker()
        {
            #region Check if game is on
            if (RaceMaster.instance.IsGameOn == false) return;
            #endregion
            #region Update delta
            _time = Time.deltaTime;
            _distancePerDeltaTime = GameDataContainer.instance.tilesMoveSpeed;
            #endregion
            // Example: a speed of 20 and a 0.02 s frame add 0.4.
            _distanceTravelled += _distancePerDeltaTime * _time;
            #region Score
            if (RaceMaster.instance.playerCarReference != null)
            {
                if (RaceMaster.instance.playerCarReference.RealDrivingSpeed >= 60)
                {
                    _distanceScore += (_distancePerDeltaTime * _time);
                }
            }
            #endregion
        }

        public void resetDistance()
        {
            // Clears only the travelled distance; _distanceScore keeps its value.
            _distanceTravelled = 0;
        }

        public int getDistanceScore()
        {
            // Rounded only on read, so the fractional gains from each frame are kept in the float.
            return Mathf.RoundToInt(_distanceScore);
        }

        public int getDistanceTravelled()
        {
            return Mathf.RoundToInt(_distanceTravelled);
        }
        #endregion
    }
}
