/*
 * Fills the add-cash pop-up's message with how much more cash an item needs than the player holds.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Profile;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    public class PopUpAddCash : BasePanel
    {
        public Button confirmButton;
        public Text popUpMessageText;

        private int moneyToAdd;
        private int itemPrice;
        private int moneyPresent;
        private string message = string.Empty;

        public void setPanelData(object args)
        {
            moneyPresent = ProfileDataContainer.instance.getUserCash();
            // The argument is the item price; Convert turns a null into 0, and a non-numeric value
            // throws.
            itemPrice = Convert.ToInt32(args);
            // Example: a price of 5000 with 3200 cash gives 1800, shown in red at size 25.
            moneyToAdd = itemPrice - moneyPresent;
            message = string.Format("You still need <size=25><color=red>{0}</color></size> cash to get this.\nWould you like to buy more cash?", moneyToAdd);
            popUpMessageText.text = message;
        }
    }
}
