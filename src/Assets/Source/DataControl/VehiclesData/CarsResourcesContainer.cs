using Assets.Source.DataControl.Base;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Components;
using UnityEngine;

namespace Assets.Source.DataControl.VehiclesData
{
    /// <summary>
    /// The garage's cars, wheel sets and paints, and the vehicle creator that PlayerCreator builds
    /// from. CarsData.dat keeps each slot's specs, so a purchase outlasts the run.
    /// </summary>
    public class CarsResourcesContainer : BaseDataContainer
    {
        public static CarsResourcesContainer instance;

        #region Slots
        [Header("Resources slots")]
        public CarDataSlot[] carsDataSlots = new CarDataSlot[0];
        public WheelDataSlot[] wheelsDataSlots = new WheelDataSlot[0];
        public PaintDataSlot[] paintDataSlots = new PaintDataSlot[0];
        #endregion

        #region Vehicle creator
        /// <summary>
        /// Written by the garage, read by PlayerCreator when the race starts.
        /// </summary>
        [Header("Vehicle creator")]
        public VehicleCreatorModule vehicleCreator = new VehicleCreatorModule();
        #endregion

        private CarsSaveData _carsData;

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;

            if (carsDataSlots.Length == 0) Debug.LogError("Cars data slots array is empty");
            if (wheelsDataSlots.Length == 0) Debug.LogError("Wheels data slots array is empty");
            if (paintDataSlots.Length == 0) Debug.LogError("Paint data slots array is empty");
        }

        public override void saveContainer()
        {
            storeContainerData();
            writeDataFile(Constants.PPATH_CARS_DATA, _carsData);
        }

        /// <summary>
        /// Writes the saved specs back into the slots, index by index.
        /// </summary>
        public override void loadContainer()
        {
            CarsSaveData data;
            if (!readDataFile(Constants.PPATH_CARS_DATA, out data))
            {
                createContainerData();
                return;
            }

            _carsData = data;

            for (int i = 0; i < carsDataSlots.Length; i++)
                carsDataSlots[i].carSpecs = data.cars[i];

            for (int i = 0; i < wheelsDataSlots.Length; i++)
                wheelsDataSlots[i].wheelSpecs = data.wheels[i];

            for (int i = 0; i < paintDataSlots.Length; i++)
            {
                PaintDataSlotExtended paint = data.paints[i];
                paintDataSlots[i].paintObject.garagePaintColor = new Color(paint.red, paint.green, paint.blue, paint.alpha);
                paintDataSlots[i].paintSpecs.isUnlocked = paint.isUlocked;
                // As GarageSynchronizer.unlockPaint does, an unlocked paint costs nothing.
                if (paint.isUlocked) paintDataSlots[i].paintSpecs.price = 0;
            }
        }

        public override void createContainerData()
        {
            _carsData = new CarsSaveData();
            storeContainerData();
        }
        #endregion

        #region Save data
        /// <summary>
        /// Copies every slot's current specs into the data that is saved.
        /// </summary>
        private void storeContainerData()
        {
            _carsData.cars = new CarSpecifications[carsDataSlots.Length];
            for (int i = 0; i < carsDataSlots.Length; i++)
                _carsData.cars[i] = carsDataSlots[i].carSpecs;

            _carsData.wheels = new WheelSpecifications[wheelsDataSlots.Length];
            for (int i = 0; i < wheelsDataSlots.Length; i++)
                _carsData.wheels[i] = wheelsDataSlots[i].wheelSpecs;

            _carsData.paints = new PaintDataSlotExtended[paintDataSlots.Length];
            for (int i = 0; i < paintDataSlots.Length; i++)
            {
                Color color = paintDataSlots[i].paintObject.garagePaintColor;
                // A slot whose colour was never set is saved with the default one.
                if (color.r == 0f && color.g == 0f && color.b == 0f && color.a == 0f)
                    color = new Color(Constants.DEFAULT_COLOR_RED_VAL, Constants.DEFAULT_COLOR_GREEN_VAL,
                                      Constants.DEFAULT_COLOR_BLUE_VAL, Constants.DEFAULT_COLOR_ALPHA_VAL);

                _carsData.paints[i] = new PaintDataSlotExtended(color.r, color.g, color.b, color.a,
                                                                paintDataSlots[i].paintSpecs.isUnlocked);
            }
        }
        #endregion
    }

    /// <summary>
    /// What CarsData.dat holds: the specs of each car and wheel slot, and each paint's colour with
    /// its unlock, in slot order.
    /// </summary>
    [System.Serializable]
    public class CarsSaveData
    {
        public CarSpecifications[] cars;
        public WheelSpecifications[] wheels;
        public PaintDataSlotExtended[] paints;
    }
}
