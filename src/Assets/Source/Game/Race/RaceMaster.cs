// The brain of the game. Tracks the scores and handles accidents, respawn and game over.
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Components;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.TrafficCars;
using System.Collections;
using UnityEngine;

namespace Assets.Source.Game.Race
{
    public class RaceMaster : MonoBehaviour, IMessaging, ISingleton
    {
        /// <summary>
        /// Set by singleton() in Awake to the first RaceMaster.
        /// </summary>
        public static RaceMaster instance;

        /// <summary>
        /// Filled by receivePlayerReference when BasePlayerCar raises onPlayerRef; GameOverNow and
        /// the respawn blink both use it.
        /// </summary>
        public BasePlayerCar playerCarReference;

        /// <summary>
        /// Shown on the first accident while the game is paused.
        /// </summary>
        public GameObject popupWindow;

        [Header("GameOver Effects")]
        public GameObject onScreenCracks;

        public bool pursuitIsWin = false;

        private DistanceTracker _distanceTracker;
        private OvertakesTracker _overtakesTracker;
        private HighSpeedTracker _highSpeedTracker;
        private OppositeDirectionTracker _oppDirTracker;

        /// <summary>
        /// Speed passed to initializeHitAccident when the race ends.
        /// </summary>
        [HideInInspector]
        public float gameoverSpeed = 0.0f;

        /// <summary>
        /// Largest random offset per axis for each camera step in CameraShaker, in local units.
        /// </summary>
        public float shakeAmount = 0.2f;

        /// <summary>
        /// Allows one pause-and-popup per race; the first accident clears it.
        /// </summary>
        private bool secondChance = true;

        /// <summary>
        /// IsGameOn stays true until two seconds after game over, while _areTrackersOn drops at
        /// once. That flag gates both scoring and any further accident handling.
        /// </summary>
        public bool _isGameOn = true;
        private bool _areTrackersOn = true;

        public bool IsGameOn
        {
            get { return _isGameOn; }
            set { _isGameOn = value; }
        }

        public int TotalScore
        {
            get
            {
                // Sum of the four tracker scores, each read straight from its tracker.
                return DistanceScore + OvertakesScore + HighSpeedScore + OppositeDirScore;
            }
        }

        public int HighSpeedScore
        {
            get { return _highSpeedTracker.getHighSpeedScore(); }
        }

        public float HighSpeedTime
        {
            get { return _highSpeedTracker.getHighSpeedTime(); }
        }

        public float HighSpeedPermanentlyTime
        {
            get { return _highSpeedTracker.getHighSpeedPermanentlyTime(); }
        }

        public int DistanceTraveled
        {
            get
            {
                // Only this getter checks for a missing tracker and returns 0 before Start creates
                // them; the other getters need createTrackers to have run.
                if(_distanceTracker != null)
                {
                    return _distanceTracker.getDistanceTravelled();
                }
                else
                {
                    return 0;
                }
            }
        }

        public int DistanceScore
        {
            get { return _distanceTracker.getDistanceScore(); }
        }

        public int CloseOvertakes
        {
            get { return _overtakesTracker.getOvertakesCount(); }
        }

        public int OvertakesScore
        {
            get { return _overtakesTracker.getOvertakesScore(); }
        }

        public int OppositeDirScore
        {
            get { return _oppDirTracker.getOppDirScore(); }
        }

        public float OppositeDirTime
        {
            get { return _oppDirTracker.getOppDirTime(); }
        }

        // This region is used for quick subscription/un-subscription to/from delegate.
        #region Messaging Listeners
        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }
        #endregion

        public void Awake()
        {
            singleton();
        }

        public void Start()
        {
            // The trackers must exist before Update calls them, and Start runs before the first
            // Update.
            createTrackers();
            startGame();
        }

        public void Update()
        {
            updateTrackers();
        }

        private void createTrackers()
        {
            _distanceTracker = new DistanceTracker();
            _overtakesTracker = new OvertakesTracker();
            _highSpeedTracker = new HighSpeedTracker();
            _oppDirTracker = new OppositeDirectionTracker();
        }

        private void updateTrackers()
        {
            // Once GameOverNow clears the flag, every score stops changing.
            if(_areTrackersOn)
            {
                _distanceTracker.updateDistanceTracker();
                _highSpeedTracker.updateHighSpeedTracker();
                _oppDirTracker.updateOppositeDirTracker();
                _overtakesTracker.updateOvertakesTracker();
            }
        }

        private void startGame()
        {
            IsGameOn = true;
            _areTrackersOn = true;
        }

        IEnumerator gameOver()
        {
            if(IsGameOn)
            {
                Debug.Log("<b><color=red>Game over!</color></b>");

                yield return new WaitForSeconds(2.0f);

                IsGameOn = false;
            }
        }

        void receiveHitAccident()
        {
            // The first accident pauses time and opens the popup. Later accidents end the race
            // only while the trackers still run, so a race ends once.
            if(secondChance)
            {
                secondChance = false;
                popupWindow.SetActive(true);
                Time.timeScale = 0.0f; // Obviously need to use Timescale = 0 so the player will watch an
                                       // AD to recover the car.
            }
            else if (_areTrackersOn)
            {
                // Accidents after the race has ended, such as more cars hitting the wreck, change
                // nothing.
                GameOverNow();
            }
        }

        public void GameOverNow()
        {
            // Triggers the car's crash behaviour using gameoverSpeed.
            playerCarReference.initializeHitAccident(gameoverSpeed);

            _areTrackersOn = false;
            onScreenCracks.SetActive(true);
            // The shake and the two-second delay before IsGameOn drops run side by side.
            StartCoroutine(CameraShaker());
            StartCoroutine(gameOver());
        }

        public void RespawnCar()
        {
            StartCoroutine(respawnPlayerCar());
        }

        private IEnumerator respawnPlayerCar()
        {
            // The collider is off during the blink, so no new accident can register.
            playerCarReference.GetComponent<BoxCollider>().enabled = false;

            MeshRenderer[] carMeshes = playerCarReference.GetComponentsInChildren<MeshRenderer>();

            // Ten steps of 0.2 s, about 2 s in all: even steps hide every mesh and odd steps show
            // them. WaitForSeconds counts scaled time, so this advances only while Time.timeScale
            // is above zero.
            for(int i = 0; i < 10; i++)
            {
                foreach(MeshRenderer ms in carMeshes)
                {
                    if(i % 2 == 0)
                    {
                        ms.enabled = false;
                    }
                    else
                    {
                        ms.enabled = true;
                    }
                }

                yield return new WaitForSeconds(0.2f);
            }

            // After the loop the collider returns, and every renderer is forced on regardless of
            // the last step.
            playerCarReference.GetComponent<BoxCollider>().enabled = true;

            foreach(MeshRenderer ms in carMeshes)
            {
                ms.enabled = true;
            }
        }

        IEnumerator CameraShaker()
        {
            Camera cam = Camera.main;
            // Saved so the camera returns exactly to this spot after the random offsets.
            Vector3 origPos = cam.transform.localPosition;

            float shake = 0.15f;

            // Each pass waits a random 0.01–0.1 s and adds a fresh offset of up to ±shakeAmount
            // per axis to the current position, so the offsets build up. The loop ends once the
            // subtracted Time.deltaTime values reach 0.15.
            while(shake > 0.0f)
            {
                yield return new WaitForSeconds(Random.Range(0.01f, 0.1f));
                cam.transform.localPosition = new Vector3(cam.transform.localPosition.x + Random.Range(-1 * shakeAmount, shakeAmount),
                                                            cam.transform.localPosition.y + Random.Range(-1 * shakeAmount, shakeAmount),
                                                            cam.transform.localPosition.z + Random.Range(-1 * shakeAmount, shakeAmount));

                shake -= Time.deltaTime;
            }

            cam.transform.localPosition = origPos;
        }

        void receivePlayerReference(object val)
        {
            // The payload is cast directly, so whatever raises onPlayerRef must pass a
            // BasePlayerCar.
            playerCarReference = (BasePlayerCar)val;
        }

        // Made the class singleton
        public void singleton()
        {
            // A later RaceMaster removes its GameObject at once and leaves the first instance in
            // place.
            if (instance != null)
            {
                DestroyImmediate(gameObject); // If there is an existing game manager instance, kill the new instance.
                return;
            }

            instance = this;
        }

        // This region is used for subscription/un-subscription.
        #region Delegate Subscriptions
        public void subscribe()
        {
            // Both traffic cars and obstacles send their accidents to the same handler.
            BasePlayerCar.onPlayerRef += receivePlayerReference;

            TrafficCar.onAccident += receiveHitAccident;
            TrafficObstacle.onAccident += receiveHitAccident;
        }
        
        public void unsubscribe()
        {
            BasePlayerCar.onPlayerRef -= receivePlayerReference;

            TrafficCar.onAccident -= receiveHitAccident;
            TrafficObstacle.onAccident -= receiveHitAccident;

            // The trackers subscribe themselves to static events, so the race ends their
            // subscriptions with its own; they exist only once Start has run.
            if (_overtakesTracker != null) _overtakesTracker.unsubscribe();
            if (_oppDirTracker != null) _oppDirTracker.unsubscribe();
        }
        #endregion
    }
}
