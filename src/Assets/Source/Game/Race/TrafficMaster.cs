/*
 * Keeps pools of inactive traffic cars and obstacles and switches them on at timed intervals
 * during a race. Pool sizes and the spawn delay are read in Start, the pools are built on the
 * first Update, and spawning runs each frame only while RaceMaster reports the game is on and the
 * track speed has reached the start speed. A spawn picks a random pooled object and activates it
 * when its spawn zone is free. Objects come back through resetCar, raised by DisableTrigger, which
 * hides them and moves them to a random spawn point of their kind.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Source.Containers;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.Game.Components;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.Game.Race {
    public class TrafficMaster : MonoBehaviour, IMessaging, ISingleton {
        #region Fields
        /// <summary>
        /// Static handle to the first TrafficMaster that ran Awake.
        /// </summary>
        public static TrafficMaster instance;

        /// <summary>
        /// Filled by the BasePlayerCar.onPlayerRef event; until it arrives, spawn permission is
        /// never recomputed and stays false.
        /// </summary>
        public BasePlayerCar playerCarReference;

        public SpawnZone spawnZone;
        public SpawnZone obsSpawnZone;

        /// <summary>
        /// Lane points for cars; resetCar and getRandomNearSpawnPoint index into this list, and
        /// getRandomNearSpawnPoint picks neighbours by list order.
        /// </summary>
        public List<Transform> spawnPoints = new List<Transform>();
        public List<Transform> obsSpawnPoints = new List<Transform>();

        public List<GameObject> trafficCarsPool = new List<GameObject>();
        public List<GameObject> obstaclesPool = new List<GameObject>();

        public bool spawnObstacles = true;
        public ushort carsEnabled = 0;

        private int _poolSize;
        private int _obstaclesPoolSize;

        /// <summary>
        /// Counts down by frame time; it starts at zero, so the first spawn attempt happens on the
        /// first permitted frame.
        /// </summary>
        private float _spawnDelayTimer;
        private float _spawnDelayTimerMax = 1f;

        /// <summary>
        /// Recomputed every game frame from track speed once the player reference is known; gates
        /// updateSpawning.
        /// </summary>
        private bool _globalSpawnPermission = false;
        /// <summary>
        /// Guards the one-time pool creation in Update.
        /// </summary>
        public bool _isPoolCreated = false;

        /// <summary>
        /// Scratch value written by resetCar just before it moves an object.
        /// </summary>
        private Vector3 _resetPosition = Vector3.zero;
        #endregion

        #region Unity Methods
        public void OnEnable() {
            subscribe();
        }

        public void OnDisable() {
            unsubscribe();
        }

        public void Awake() {
            singleton();
        }

        public void Start() {
            initializeTrafficCreator();
        }

        public void Update() {
            // Pools are built here rather than in Start so the sizes read in
            // initializeTrafficCreator are already set; the flag is raised first so creation runs
            // once.
            if (!_isPoolCreated) {
                _isPoolCreated = true;
                createPoolTrafficCars();
                if (spawnObstacles)
                    createPoolTrafficObstacles();
            }

            if (RaceMaster.instance.IsGameOn) {
                updateTrafficCreator();
                updateSpawning();
            }
        }
        #endregion

        #region Public Methods
        private void initializeTrafficCreator() {
            if (spawnPoints.Count == 0)
                Debug.LogError("Forward Spawn points list is null");

            // These values come from GameDataContainer, so its instance must already exist when
            // this Start runs.
            _spawnDelayTimerMax = GameDataContainer.instance.spawnDelayTimer;
            _poolSize = GameDataContainer.instance.trafficPoolSize;
            _obstaclesPoolSize = GameDataContainer.instance.obstaclePoolSize;
        }

        private void createPoolTrafficCars() {
            byte randCarIndex;
            // Counts and indexes are held as bytes, covering 0 to 255. Each pooled car gets a
            // random prefab and a random spawn point, and that point is also stored on its
            // TrafficCar.
            byte listCarsSize = (byte)TrafficResourcesContainer.instance.trafficCars.Count;
            byte randSpawnPointIndex;
            byte listSpawnPointsSize = (byte)spawnPoints.Count;

            for (ushort i = 0; i < _poolSize; i++) {
                randCarIndex = (byte)Random.Range(0, listCarsSize);
                randSpawnPointIndex = (byte)Random.Range(0, listSpawnPointsSize);

                GameObject prefab = TrafficResourcesContainer.instance.trafficCars[randCarIndex].gameObject;
                GameObject _objectCreator = Instantiate(prefab, spawnPoints[randSpawnPointIndex].position, Quaternion.identity);
                _objectCreator.name = _objectCreator.name + " " + i;
                TrafficCar _trafficCar = _objectCreator.GetComponent<TrafficCar>();
                _trafficCar.setSpawnReference(spawnPoints[randSpawnPointIndex]);
                // Instances start inactive and are parented under the traffic container; spawnCar
                // activates them later.
                _objectCreator.SetActive(false);
                _objectCreator.transform.parent = ContainerMaster.instance.trafficContainer;
                trafficCarsPool.Add(_objectCreator);
            }
        }

        private void createPoolTrafficObstacles() {
            byte randObjectIndex;
            // Same steps as the car pool but with obstacle prefabs and obstacle spawn points, and
            // no TrafficCar setup.
            byte listObstaclesSize = (byte)TrafficResourcesContainer.instance.trafficObstacles.Count;
            byte randSpawnPointIndex;
            byte listSpawnPointsSize = (byte)obsSpawnPoints.Count;

            for (ushort i = 0; i < _obstaclesPoolSize; i++) {
                randObjectIndex = (byte)Random.Range(0, listObstaclesSize);
                randSpawnPointIndex = (byte)Random.Range(0, listSpawnPointsSize);

                GameObject prefab = TrafficResourcesContainer.instance.trafficObstacles [randObjectIndex];
                GameObject _objectCreator = Instantiate(prefab, obsSpawnPoints[randSpawnPointIndex].position, Quaternion.identity);
                _objectCreator.name = _objectCreator.name + " " + i;
                _objectCreator.SetActive(false);
                _objectCreator.transform.parent = ContainerMaster.instance.trafficContainer;
                obstaclesPool.Add(_objectCreator);
            }
        }

        private void updateTrafficCreator() {
            if (playerCarReference != null) {
                // Example: with startSpawnSpeed 10, a tilesMoveSpeed of 9.9 keeps spawning off and
                // 10 turns it on.
                _globalSpawnPermission = GameDataContainer.instance.tilesMoveSpeed >= GameDataContainer.instance.startSpawnSpeed;
            }
        }

        private void updateSpawning() {
            if (_globalSpawnPermission) {
                // Example: with a 1 second max delay at 60 frames per second, a spawn attempt
                // happens about every 60 frames.
                _spawnDelayTimer -= Time.deltaTime;
                if (_spawnDelayTimer <= 0) {
                    // Integer Random.Range(0, 4) returns 0 to 3, so about one attempt in four goes
                    // to an obstacle when obstacles are enabled; the rest go to cars.
                    if (Random.Range(0, 4) == 0 && spawnObstacles) {
                        spawnObstacle();
                    }
                    else {
                        spawnCar();
                    }
                    // The timer restarts even when the chosen object was already active or its
                    // zone was busy, so such an attempt spawns nothing.
                    _spawnDelayTimer = _spawnDelayTimerMax;
                }
            }
        }

        private void spawnCar() {
            byte randCarIndex;
            byte listCarsSize = (byte)trafficCarsPool.Count;

            // A random pool entry is chosen once and is not retried if it is already active.
            randCarIndex = (byte)Random.Range(0, listCarsSize);

            GameObject _selectedCar = trafficCarsPool[randCarIndex];

            // A busy zone blocks the spawn; an activated car appears wherever pool creation or
            // resetCar last placed it.
            if (!spawnZone.IsBusy) {
                if (!_selectedCar.activeSelf) {
                    _selectedCar.SetActive(true);
                }
                else return;
            }
            else return;
        }
        
        private void spawnObstacle() {
            byte randObstacleIndex;
            byte listObstaclesSize = (byte)obstaclesPool.Count;

            randObstacleIndex = (byte)Random.Range(0, listObstaclesSize);

            GameObject _selectedObstacle = obstaclesPool[randObstacleIndex];

            // Obstacles check their own zone, separate from the car zone.
            if (!obsSpawnZone.IsBusy) {
                if (!_selectedObstacle.activeSelf) {
                    _selectedObstacle.SetActive(true);
                }
                else return;
            }
            else return;
        }

        public void resetCar(GameObject trafficCarObject) {
            byte randIndex;
            byte listSize = 0;

            // The tag decides which spawn list is used; for cars the fire particle is hidden even
            // if the object is already inactive.
            if (trafficCarObject.tag == "TrafficCarTag") {
                listSize = (byte)spawnPoints.Count;
                TrafficCar _trafficCar = trafficCarObject.GetComponent<TrafficCar>();
                _trafficCar.fireParticle.SetActive(false);
            }
            if (trafficCarObject.tag == "TrafficObstacleTag") {
                listSize = (byte)obsSpawnPoints.Count;
            }

            // Random.Range with an int max excludes listSize, so the index is always inside the
            // chosen list when that list is not empty.
            randIndex = (byte)Random.Range(0, listSize);

            // Only active objects are reset, so a repeated trigger on an already hidden object
            // changes nothing but the particle.
            if (trafficCarObject.activeSelf) {
                trafficCarObject.SetActive(false);
                // The BoxCollider is switched back on so the object collides again the next time
                // it is activated.
                if (!trafficCarObject.GetComponent<BoxCollider>().enabled) {
                    trafficCarObject.GetComponent<BoxCollider>().enabled = true;
                }

                if (trafficCarObject.tag == "TrafficCarTag") {
                    _resetPosition = spawnPoints[randIndex].position;
                    if (trafficCarObject.GetComponent<TrafficCar>()) {
                        // Cars also get the new point as their spawn reference, as pool creation
                        // does.
                        trafficCarObject.GetComponent<TrafficCar>().setSpawnReference(spawnPoints[randIndex]);
                    }
                }
                if (trafficCarObject.tag == "TrafficObstacleTag") {
                    _resetPosition = obsSpawnPoints[randIndex].position;
                }

                trafficCarObject.transform.position = _resetPosition;
            }
        }

        /// <summary>
        /// Returns a spawn point next to the given one in list order. Example with five points:
        /// index 0 gives 1, index 4 gives 3, index 2 gives 1 or 3.
        /// </summary>
        public Transform getRandomNearSpawnPoint(Transform currentSpawnPoint) {
            byte spawnPointIndex = (byte)spawnPoints.IndexOf(currentSpawnPoint);
            byte lastElementIndex = (byte)(spawnPoints.Count - 1);
            byte returnedIndex;

            if (spawnPointIndex == 0) {
                returnedIndex = 1;
                return spawnPoints.ElementAt(returnedIndex);
            }

            if (spawnPointIndex == lastElementIndex) {
                returnedIndex = (byte)(lastElementIndex - 1);
                return spawnPoints.ElementAt(returnedIndex);
            }
            else {
                byte prev = (byte)(spawnPointIndex - 1);
                byte next = (byte)(spawnPointIndex + 1);

                // Random.Range(-1, 1) with ints yields -1 or 0, and the byte cast turns -1 into 255,
                // so the previous and the next index are equally likely.
                float rand = (byte)Random.Range(-1, 1);

                if (rand > 0) {
                    returnedIndex = prev;
                }
                else returnedIndex = next;
                return spawnPoints.ElementAt(returnedIndex);
            }
        }
        #endregion

        #region Events Methods
        /// <summary>
        /// The event payload is cast to BasePlayerCar; a payload of any other type throws
        /// InvalidCastException.
        /// </summary>
        void receivePlayerReference(object val) {
            playerCarReference = (BasePlayerCar)val;
        }
        #endregion

        #region Infrastructural Methods
        /// <summary>
        /// Called from OnEnable and undone in OnDisable, so both handlers are attached only while
        /// this component is enabled.
        /// </summary>
        public void subscribe() {
            BasePlayerCar.onPlayerRef += receivePlayerReference;
            DisableTrigger.onTouchDisable += resetCar;
        }

        public void unsubscribe() {
            BasePlayerCar.onPlayerRef -= receivePlayerReference;
            DisableTrigger.onTouchDisable -= resetCar;
        }

        /// <summary>
        /// A second instance destroys its whole GameObject at once and leaves the first one
        /// registered.
        /// </summary>
        public void singleton() {
            if (instance != null) {
                DestroyImmediate(gameObject);
                return;
            }

            instance = this;
        }
        #endregion
    }
}
