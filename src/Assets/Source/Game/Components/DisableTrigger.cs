using Assets.Source.DataControl.Components;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    /// <summary>
    /// A trigger box behind the player or far ahead: traffic that drives into it is reported, and
    /// TrafficMaster.resetCar sends it back to the spawn points.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class DisableTrigger : CustomMono
    {
        #region Events
        public static event onDisableTrigger onTouchDisable;
        #endregion

        #region MonoBehaviour methods
        public void Awake()
        {
            initializeCustomMono();
        }

        public void Start()
        {
            cBoxCollider.isTrigger = true;
        }

        /// <summary>
        /// Only traffic cars and obstacles are reported: resetCar deactivates whatever it gets, so
        /// a tile's trigger, a coin or a traffic car's overtake module passing through must not
        /// reach it.
        /// </summary>
        public void OnTriggerEnter(Collider other)
        {
            if (other.tag == Constants.TAG_TRAFFIC_CAR || other.tag == Constants.TAG_TRAFFIC_OBSTACLE)
            {
                sendTouchDisable(other.gameObject);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raising with no listeners only logs a warning.
        /// </summary>
        void sendTouchDisable(GameObject touchedObject)
        {
            if (onTouchDisable != null)
            {
                onTouchDisable(touchedObject);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onTouchDisable'");
            }
        }
        #endregion
    }
}
