using System;
using System.Collections.Generic;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Profile;
using Assets.Source.GarageSystem.Components;
using Assets.Source.UI;
using Assets.Source.UI.Components;
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    /// <summary>
    /// Runs the garage scene: spawns every car and paint on the stand, shows the profile's car
    /// with its wheels and paint, switches cars, applies or sells paints, and passes the choice to
    /// the profile and to the vehicle creator that PlayerCreator builds from.
    /// </summary>
    public class GarageMaster : MonoBehaviour, IMessaging
    {
        #region Scene references
        /// <summary>
        /// Where the cars stand; every spawned car and paint is parented here.
        /// </summary>
        public Transform carStand;

        /// <summary>
        /// Asks before a locked paint is bought; its ConfirmPurchase and CancelPurchase buttons
        /// call confirmPurchase and cancelPurchase.
        /// </summary>
        public PopUpPanel popUpPanel;
        #endregion

        #region Garage modules
        private GarageSpawner _spawner;
        private GarageSynchronizer _synchronizer;
        private GarageMerchant _merchant;

        private List<GarageCar> _cars = new List<GarageCar>();
        private List<GaragePaint> _paints = new List<GaragePaint>();
        #endregion

        /// <summary>
        /// The car on show, which may be a locked one; the profile's carIndex keeps the chosen one.
        /// </summary>
        private int _shownCarIndex;

        /// <summary>
        /// The locked paint the pop-up asks about, -1 when none.
        /// </summary>
        private int _pendingPaintIndex = -1;

        #region MonoBehaviour methods
        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }

        public void Start()
        {
            initializeGarage();
        }
        #endregion

        #region Initialization
        private void initializeGarage()
        {
            popUpPanel.gameObject.SetActive(false);

            _spawner = new GarageSpawner();
            _synchronizer = new GarageSynchronizer();
            _merchant = new GarageMerchant(_synchronizer);

            // The spawner returns null when there are no slots.
            _cars = _spawner.createBodiesObject(carStand) ?? new List<GarageCar>();
            _paints = _spawner.createPaintsObjects(carStand) ?? new List<GaragePaint>();

            // The spawner keeps the world origin; the cars are set onto the stand.
            foreach (GarageCar car in _cars)
            {
                car.transform.localPosition = Vector3.zero;
                car.transform.localRotation = Quaternion.identity;
            }

            _shownCarIndex = ProfileDataContainer.instance.carIndex;
            showCar(_shownCarIndex);

            // Written at once, so the race builds the saved choice even if nothing is changed.
            updateVehicleCreator();
        }
        #endregion

        #region Cars
        /// <summary>
        /// Shows only the given car, with the profile's wheels and paint.
        /// </summary>
        private void showCar(int index)
        {
            for (int i = 0; i < _cars.Count; i++)
            {
                if (_cars[i].gameObject.activeSelf != (i == index))
                    _cars[i].gameObject.SetActive(i == index);
            }

            GarageCar car = _cars[index];
            car.visibleWheels((byte)ProfileDataContainer.instance.wheelsIndex);
            car.setPaint(_paints[ProfileDataContainer.instance.colorIndex].paintColor);
        }

        /// <summary>
        /// UiMaster.onCarSwitch: shows the next (+1) or previous (-1) car, wrapping around. An
        /// unlocked car becomes the choice; a locked one is only shown.
        /// </summary>
        private void switchCar(object direction)
        {
            int count = _cars.Count;
            int step = Convert.ToInt32(direction);
            _shownCarIndex = ((_shownCarIndex + step) % count + count) % count;

            if (_synchronizer.synchronizeCarSpecs((byte)_shownCarIndex).isUnlocked)
            {
                ProfileDataContainer.instance.carIndex = _shownCarIndex;
                updateVehicleCreator();
            }

            showCar(_shownCarIndex);
        }

        /// <summary>
        /// Passes the profile's car, wheels, paint and the car's stats to the vehicle creator.
        /// </summary>
        private void updateVehicleCreator()
        {
            ProfileDataContainer profile = ProfileDataContainer.instance;
            GarageCar car = _cars[profile.carIndex];

            _synchronizer.updateVehicleCreatorBodyResource(car.gameObject);

            _synchronizer.updateVehicleCreatorWheelResource(car.wheelsFL[profile.wheelsIndex]);
            _synchronizer.updateVehicleCreatorPaintResource(_paints[profile.colorIndex].gameObject);

            CarSpecifications carSpecs = _synchronizer.synchronizeCarSpecs((byte)profile.carIndex);
            _synchronizer.updateVehicleCreatorSpecsResources(carSpecs.speed, carSpecs.handling, carSpecs.braking);
        }
        #endregion

        #region Paints
        /// <summary>
        /// PaintButton.onPaintSelect: an unlocked paint is applied, a locked one is offered for
        /// sale.
        /// </summary>
        private void selectPaint(object slotIndex)
        {
            int index = Convert.ToInt32(slotIndex);
            PaintSpecifications paintSpecs = _synchronizer.synchronizePaints((byte)index);
            if (paintSpecs.isUnlocked)
            {
                applyPaint(index);
            }
            else
            {
                openPurchasePopUp(index, paintSpecs);
            }
        }

        /// <summary>
        /// Paints the car on show and makes the paint the profile's and the vehicle creator's.
        /// </summary>
        private void applyPaint(int index)
        {
            ProfileDataContainer.instance.colorIndex = index;
            _cars[_shownCarIndex].setPaint(_paints[index].paintColor);
            _synchronizer.updateVehicleCreatorPaintResource(_paints[index].gameObject);
        }

        private void openPurchasePopUp(int index, PaintSpecifications paintSpecs)
        {
            _pendingPaintIndex = index;
            popUpPanel.gameObject.SetActive(true);
            popUpPanel.setPanelData(paintSpecs);
        }

        private void closePurchasePopUp()
        {
            _pendingPaintIndex = -1;
            popUpPanel.gameObject.SetActive(false);
        }
        #endregion

        #region Pop-up buttons
        /// <summary>
        /// The pop-up's ConfirmPurchase button: buys the pending paint and applies it. When the
        /// cash is short the merchant reports it and the paint stays locked. The pop-up closes
        /// either way.
        /// </summary>
        public void confirmPurchase()
        {
            int index = _pendingPaintIndex;
            closePurchasePopUp();

            if (_merchant.purchasePaint((byte)index))
            {
                applyPaint(index);
            }
        }

        /// <summary>
        /// The pop-up's CancelPurchase button: closes it without buying.
        /// </summary>
        public void cancelPurchase()
        {
            closePurchasePopUp();
        }
        #endregion

        #region Messaging
        public void subscribe()
        {
            UiMaster.onCarSwitch += switchCar;
            PaintButton.onPaintSelect += selectPaint;
        }

        public void unsubscribe()
        {
            UiMaster.onCarSwitch -= switchCar;
            PaintButton.onPaintSelect -= selectPaint;
        }
        #endregion
    }
}
