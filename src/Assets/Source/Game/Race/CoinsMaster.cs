using Assets.Source.Utilities;
using Assets.Source.Vehicles.PlayerVehicle;
using UnityEngine;

namespace Assets.Source.Game.Race
{
    /// <summary>
    /// Counts the coins the player's car touches in this race; each touched coin is counted once
    /// and hidden. MoneyPursuitGameOverPanel pays coinsCollected times the coin reward.
    /// </summary>
    public class CoinsMaster : MonoBehaviour, IMessaging, ISingleton
    {
        #region Fields
        public static CoinsMaster instance;

        public int coinsCollected;
        #endregion

        #region Unity Methods
        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }

        public void Awake()
        {
            singleton();
        }
        #endregion

        #region Events Methods
        /// <summary>
        /// A hidden coin no longer touches anything, so it cannot be counted twice.
        /// </summary>
        void receiveCoin(GameObject coin)
        {
            coinsCollected += 1;
            coin.SetActive(false);
        }
        #endregion

        #region Infrastructural Methods
        public void subscribe()
        {
            Vehicle.onTouchCoin += receiveCoin;
        }

        public void unsubscribe()
        {
            Vehicle.onTouchCoin -= receiveCoin;
        }

        // Made the class singleton
        public void singleton()
        {
            if (instance != null)
            {
                DestroyImmediate(gameObject); // If there is an existing coins master, kill the new instance.
                return;
            }

            instance = this;
            coinsCollected = 0;
        }
        #endregion
    }
}
