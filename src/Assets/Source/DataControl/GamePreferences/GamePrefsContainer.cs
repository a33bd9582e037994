using Assets.Source.DataControl.Base;
using UnityEngine;

namespace Assets.Source.DataControl.GamePreferences
{
    /// <summary>
    /// The game's tuning: prices, bets, score rules and rewards. The designer sets it and nothing
    /// changes it while playing, so it keeps no file.
    /// </summary>
    public class GamePrefsContainer : BaseDataContainer
    {
        public static GamePrefsContainer instance;

        #region Prices and bets
        /// <summary>
        /// Cash paid to go on after a crash.
        /// </summary>
        [Header("Prices")]
        public int respawnPrice = 500;

        [Header("Money pursuit bets")]
        public int easyBet = 1000;
        public int mediumBet = 2500;
        public int hardBet = 5000;
        #endregion

        #region Score rules
        /// <summary>
        /// Real speed, in km/h, from which driving in the opposite lanes scores.
        /// </summary>
        [Header("Score rules")]
        public int requiredSpeedOtherDirection = 60;

        /// <summary>
        /// Real speed, in km/h, from which the player is at high speed.
        /// </summary>
        public int requiredSpeedHighSpeed = 100;

        /// <summary>
        /// Score per second at high speed or in the opposite lanes.
        /// </summary>
        public float highSpeedScoreIncrement = 10f;

        /// <summary>
        /// Seconds after an overtake within which the next one raises the combo.
        /// </summary>
        public float overtakeComboTimer = 3f;
        #endregion

        #region Rewards
        /// <summary>
        /// Cash for each coin collected in a won money pursuit.
        /// </summary>
        [Header("Rewards")]
        public int coinsReward = 50;
        #endregion

        #region Road
        /// <summary>
        /// True: a tile is passed when the player's car enters its trigger; false: when the car's
        /// z passes the trigger's.
        /// </summary>
        [Header("Road")]
        public bool useCollisionToTriggerTileSpawn = true;
        #endregion

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;
        }

        /// <summary>
        /// Save, load and create are empty: the tuning is the designer's and is not persisted.
        /// </summary>
        public override void saveContainer()
        {

        }

        public override void loadContainer()
        {

        }

        public override void createContainerData()
        {

        }
        #endregion
    }
}
