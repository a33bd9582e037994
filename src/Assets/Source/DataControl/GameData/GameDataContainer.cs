using System.Collections.Generic;
using Assets.Source.DataControl.Base;
using Assets.Source.DataControl.Components;
using Assets.Source.TileControl.Base;
using UnityEngine;

namespace Assets.Source.DataControl.GameData
{
    /// <summary>
    /// The race settings: the road's speed and scale, the player's choices of mode, world and
    /// pursuit (kept in GameData.dat), and the tuning of the player car and the traffic.
    /// </summary>
    public class GameDataContainer : BaseDataContainer
    {
        public static GameDataContainer instance;

        #region Containers enums
        public enum GAME_TYPE
        {
            ONE_WAY,
            TWO_WAYS
        }

        public enum WORLD_TYPE
        {
            WORLD_A,
            WORLD_B
        }

        public enum POLICE_PUSUIT
        {
            DISABLE = 0,
            FREE_PURSUIT,
            MONEY_PURSUIT
        }

        /// <summary>
        /// Each value is the share of the player's top speed, in percent, below which the police
        /// gain on the player: the higher, the harder.
        /// </summary>
        public enum PUSUIT_DIFFICULTY
        {
            EASY = 50,
            MEDIUM = 70,
            HARD = 90
        }
        #endregion

        #region Road
        /// <summary>
        /// The road's raw speed, written by the player's car every frame; everything on the road
        /// moves back by it.
        /// </summary>
        [Header("Road speed")]
        [ShowOnly]
        public float tilesMoveSpeed;

        /// <summary>
        /// World units the road moves per second for each unit of raw speed.
        /// </summary>
        public float tilesRatio = 1f;

        /// <summary>
        /// Raw speed times this gives km/h: raw 24 is 60 km/h at 2.5.
        /// </summary>
        public float rawToRealSpeedMultiplier = 2.5f;

        /// <summary>
        /// Tiles laid when the race starts.
        /// </summary>
        [Header("Road tiles")]
        public byte tilesAmountToSpawn = 5;

        /// <summary>
        /// Tile prefabs of WORLD_A (grass) and WORLD_B (desert); getTile picks from the chosen one.
        /// </summary>
        public List<BaseTile> worldATiles = new List<BaseTile>();
        public List<BaseTile> worldBTiles = new List<BaseTile>();
        #endregion

        #region Player choices
        [Header("Player choices (saved)")]
        public GAME_TYPE gameType = GAME_TYPE.ONE_WAY;
        public WORLD_TYPE worldType = WORLD_TYPE.WORLD_A;
        public POLICE_PUSUIT policePursuit = POLICE_PUSUIT.DISABLE;
        public PUSUIT_DIFFICULTY pursuitDifficulty = PUSUIT_DIFFICULTY.EASY;

        /// <summary>
        /// Cash staked on a money pursuit: won on escape, lost when caught.
        /// </summary>
        public int pursuitBetValue;
        #endregion

        #region Player car
        [Header("Player car")]
        public Vector3 vehicleScale = Vector3.one;
        public float wheelTurnAngle = 25f;
        public float vehicleMass = 1000f;
        public float forwardTiltAmount = 2f;
        public float sideTiltAmount = 4f;
        public float yAxisSpawnOffset = 0f;
        #endregion

        #region Traffic
        /// <summary>
        /// Seconds between two traffic spawns.
        /// </summary>
        [Header("Traffic")]
        public float spawnDelayTimer = 1f;
        public int trafficPoolSize = 15;
        public int obstaclePoolSize = 5;

        /// <summary>
        /// Raw road speed from which traffic starts to spawn.
        /// </summary>
        public float startSpawnSpeed = 10f;

        /// <summary>
        /// Largest difference of speeds, in km/h, at which a traffic car only gets hit; above it
        /// the crash ends the race.
        /// </summary>
        public float allowedMaximumOfSpeedDifference = 60f;
        #endregion

        private GameSaveData _gameData;

        #region Properties
        /// <summary>
        /// The same value as gameType.
        /// </summary>
        public GAME_TYPE GameType
        {
            get { return gameType; }
            set { gameType = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// A random tile prefab of the chosen world.
        /// </summary>
        public BaseTile getTile()
        {
            List<BaseTile> tiles = (worldType == WORLD_TYPE.WORLD_B) ? worldBTiles : worldATiles;

            return tiles[Random.Range(0, tiles.Count)];
        }
        #endregion

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;

            // The road stands until the player's car moves it, whatever the last race left.
            tilesMoveSpeed = 0f;

            if (worldATiles.Count == 0 || worldBTiles.Count == 0)
                Debug.LogError("Tiles lists are empty");
        }

        public override void saveContainer()
        {
            storeContainerData();
            writeDataFile(Constants.PPATH_GAME_DATA, _gameData);
        }

        public override void loadContainer()
        {
            GameSaveData data;
            if (!readDataFile(Constants.PPATH_GAME_DATA, out data))
            {
                createContainerData();
                return;
            }

            _gameData = data;

            gameType = data.gameType;
            worldType = data.worldType;
            policePursuit = data.policePursuit;
            pursuitDifficulty = data.pursuitDifficulty;
            pursuitBetValue = data.pursuitBetValue;
        }

        public override void createContainerData()
        {
            _gameData = new GameSaveData();
            storeContainerData();
        }
        #endregion

        #region Save data
        /// <summary>
        /// Copies the player's current choices into the data that is saved.
        /// </summary>
        private void storeContainerData()
        {
            _gameData.gameType = gameType;
            _gameData.worldType = worldType;
            _gameData.policePursuit = policePursuit;
            _gameData.pursuitDifficulty = pursuitDifficulty;
            _gameData.pursuitBetValue = pursuitBetValue;
        }
        #endregion
    }

    /// <summary>
    /// What GameData.dat holds: the player's choices.
    /// </summary>
    [System.Serializable]
    public class GameSaveData
    {
        public GameDataContainer.GAME_TYPE gameType;
        public GameDataContainer.WORLD_TYPE worldType;
        public GameDataContainer.POLICE_PUSUIT policePursuit;
        public GameDataContainer.PUSUIT_DIFFICULTY pursuitDifficulty;
        public int pursuitBetValue;
    }
}
