/*
 * Panel whose three request methods credit the user's profile with a fixed amount of 10000, 50000
 * or 120000.
 */
using Assets.Source.UI.Base;
using Assets.Source.DataControl.Profile;

namespace Assets.Source.UI {
    public class AddCashPanel : BasePanel {
        /// <summary>
        /// Holds only the last requested amount; each method overwrites it before crediting.
        /// </summary>
        private int amountToAdd;

        public void requestSmallCash() {
            amountToAdd = 10000;
            ProfileDataContainer.instance.addUserCash(amountToAdd);
        }

        public void requestMediumCash() {
            amountToAdd = 50000;
            ProfileDataContainer.instance.addUserCash(amountToAdd);
        }

        public void requestBigCash() {
            amountToAdd = 120000;
            ProfileDataContainer.instance.addUserCash(amountToAdd);
        }
    }
}
