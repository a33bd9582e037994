/*
 * Trigger volume on the opposite-direction layer that reports entries and exits through static
 * events. The events are shared by all instances, so listeners can't tell which trigger fired. The
 * trigger stays active only in TWO_WAYS games, and any collider the layer matrix lets through
 * counts as an entry or exit.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    [RequireComponent(typeof(BoxCollider))]
    public class OppositeDirectionTrigger : CustomMono
    {
        #region Events
        public static event onTrigger onEnter;
        public static event onTrigger onExit;
        #endregion

        #region MonoBehaviour methods

        public void Awake()
        {
            initializeCustomMono();
        }

        public void Start()
        {
            // Deactivating the object in other game types also stops its trigger callbacks.
            cGameObject.SetActive(GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.TWO_WAYS);
            cBoxCollider.isTrigger = true;
            // The opposite-direction layer is forced so collisions are governed by that layer's
            // matrix settings.
            if (cGameObject.layer != Constants.LAYER_OPP_DIR_NUM)
            {
                cGameObject.layer = Constants.LAYER_OPP_DIR_NUM;
            }
        }

        public void OnTriggerEnter(Collider player)
        {
            // Unity's bool check on an object is false for a destroyed collider.
            if (player)
            {
                sendEventEnter();
            }
        }

        public void OnTriggerExit(Collider player)
        {
            if (player)
            {
                sendEventExit();
            }
        }
        #endregion
        #region Methods

        void sendEventEnter()
        {
            // If nothing has subscribed, raising the event only logs a warning and doesn't throw.
            if (onEnter != null)
            {
                onEnter();
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onEnter'");
            }
        }

        void sendEventExit()
        {
            if (onExit != null)
            {
                onExit();
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onExit'");
            }
        }
        #endregion
    }
}
