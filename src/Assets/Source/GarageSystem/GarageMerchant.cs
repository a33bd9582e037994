using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    /// <summary>
    /// Sells garage items for the profile's cash and unlocks them through the synchronizer. When
    /// the cash is short, onPurchaseFailed carries the price (UiMaster then offers more cash).
    /// </summary>
    public class GarageMerchant
    {
        public static event onPurchase onPurchaseFailed;

        private GarageSynchronizer _synchronizer;

        public GarageMerchant(GarageSynchronizer synchronizer)
        {
            _synchronizer = synchronizer;
        }

        #region Purchases
        /// <summary>
        /// Buys the locked paint of the given slot. True when it is bought; false when the cash is
        /// short.
        /// </summary>
        public bool purchasePaint(byte paintIndex)
        {
            PaintSpecifications paintSpecs = _synchronizer.synchronizePaints(paintIndex);
            if (!chargeUserCash(paintSpecs.price)) return false;

            _synchronizer.unlockPaint(paintIndex);
            saveDeal();
            return true;
        }
        #endregion

        #region Payment
        /// <summary>
        /// Takes the price from the profile's cash if it is enough; cash equal to the price is
        /// enough.
        /// </summary>
        private bool chargeUserCash(int price)
        {
            if (ProfileDataContainer.instance.getUserCash() < price)
            {
                sendPurchaseFailed(price);
                return false;
            }

            ProfileDataContainer.instance.addUserCash(-price);
            return true;
        }

        /// <summary>
        /// Saves the cash and the unlock at once, so a purchase is kept even if the game is not
        /// closed properly.
        /// </summary>
        private void saveDeal()
        {
            ProfileDataContainer.instance.saveContainer();
            CarsResourcesContainer.instance.saveContainer();
        }

        private void sendPurchaseFailed(int price)
        {
            if (onPurchaseFailed != null)
            {
                onPurchaseFailed(price);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onPurchaseFailed'");
            }
        }
        #endregion
    }
}
