/*
 * Fills a purchase confirmation pop-up with the price of the paint or wheels it is given.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Profile;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using Assets.Source.Vehicles.Base;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Source.UI
{
    public class PopUpPanel : BasePanel
    {
        public CarSpecifications carDataSlot;
        public WheelSpecifications wheelDataSlot;
        public PaintSpecifications paintDataSlot;
        public ushort itemPrice;

        public Button confirmButton;
        public Text popUpMessageText;

        private string message = string.Empty;

        public void setPanelData(object args)
        {
            // The two checks are independent, and only paint and wheel specifications match; any
            // other argument, such as car specifications, leaves the previous message and text
            // unchanged.
            if (args is PaintSpecifications)
            {
                paintDataSlot = (PaintSpecifications)args;
                // The price is inserted with its default formatting, so 1500 reads as "buy paint
                // for 1500".
                message = string.Format("Do you really want to buy paint for {0}?!", paintDataSlot.price);
                popUpMessageText.text = message;
            }
            if (args is WheelSpecifications)
            {
                wheelDataSlot = (WheelSpecifications)args;
                message = string.Format("Do you really want to buy wheels for {0}?!", wheelDataSlot.price);
                popUpMessageText.text = message;
            }
        }
    }
}
