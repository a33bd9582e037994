/*
 * Reads and edits the car, wheel and paint slot data held by `CarsResourcesContainer.instance`,
 * addressing each slot by a byte index. It also pushes the garage's chosen body, wheel, paint and
 * stats into the container's `vehicleCreator`. The `synchronize*` methods copy a slot's fields
 * into a new spec value. The `unlock*` and `write*` methods change the slot itself, so later
 * reads, and a `GarageSpawner` built afterwards from the same arrays, see the change. Indexes are
 * not checked: one past the array's length throws `IndexOutOfRangeException`.
 */
using UnityEngine;

using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.VehiclesData;

namespace Assets.Source.GarageSystem
{
    public class GarageSynchronizer
    {
        /// <summary>
        /// Placeholders until the constructor runs; afterwards each field refers to the container's
        /// own array.
        /// </summary>
        private CarDataSlot[] carsSlotObjects = new CarDataSlot[ 0 ];
        private WheelDataSlot[] wheelSlotObjects = new WheelDataSlot[ 0 ];
        private PaintDataSlot[] paintSlotObjects = new PaintDataSlot[ 0 ];

        public GarageSynchronizer()
        {
            // Array references, not copies, so the `unlock*` and `write*` methods below change the
            // container's data directly.
            carsSlotObjects = CarsResourcesContainer.instance.carsDataSlots;
            wheelSlotObjects = CarsResourcesContainer.instance.wheelsDataSlots;
            paintSlotObjects = CarsResourcesContainer.instance.paintDataSlots;
        }

        /// <summary>
        /// Returns an structure containing CarSpecifications
        /// </summary>
        public CarSpecifications synchronizeCarSpecs( byte carIndex )
        {
            // Each stat has three values: the default, the limit and the current one. All three
            // are passed on so a caller can place the current value between default and limit.
            ushort speedDefault = carsSlotObjects[ carIndex ].carSpecs.speedDefaultVal;
            ushort speedLimited = carsSlotObjects[ carIndex ].carSpecs.speedLimitVal;
            ushort speed = carsSlotObjects[ carIndex ].carSpecs.speed;

            ushort handlingDefault = carsSlotObjects[ carIndex ].carSpecs.handlingDefaultVal;
            ushort handlingLimited = carsSlotObjects[ carIndex ].carSpecs.handlingLimitVal;
            ushort handling = carsSlotObjects[ carIndex ].carSpecs.handling;

            ushort brakingDefault = carsSlotObjects[ carIndex ].carSpecs.brakingDefaultVal;
            ushort brakingLimited = carsSlotObjects[ carIndex ].carSpecs.brakingLimitVal;
            ushort braking = carsSlotObjects[ carIndex ].carSpecs.braking;

            bool isUnlocked = carsSlotObjects[ carIndex ].carSpecs.isUnlocked;
            ushort price = carsSlotObjects[ carIndex ].carSpecs.price;
            bool isBonusCar = carsSlotObjects[ carIndex ].carSpecs.isBonusCar;
            ushort discount = carsSlotObjects[ carIndex ].carSpecs.discountValue;

            // Arguments go in stat order, each as default, limit, current, followed by unlock
            // state, price, bonus flag and discount.
            return new CarSpecifications( speedDefault, speedLimited, speed,
                                          handlingDefault, handlingLimited, handling,
                                          brakingDefault, brakingLimited, braking,
                                          isUnlocked, price, isBonusCar, discount );
        }

        /// <summary>
        /// Returns an structure containing WheelSpecifications
        /// </summary>
        public WheelSpecifications synchronizeWheels( byte wheelsIndex )
        {
            // Only unlock state and price are tracked for wheels; the same holds for paints below.
            bool isUnlocked = wheelSlotObjects[ wheelsIndex ].wheelSpecs.isUnlocked;
            ushort price = wheelSlotObjects[ wheelsIndex ].wheelSpecs.price;

            return new WheelSpecifications( isUnlocked, price );
        }

        /// <summary>
        /// Returns an structure containing PaintSpecifications
        /// </summary>
        public PaintSpecifications synchronizePaints( byte paintsIndex )
        {
            bool isUnlocked = paintSlotObjects[ paintsIndex ].paintSpecs.isUnlocked;
            ushort price = paintSlotObjects[ paintsIndex ].paintSpecs.price;

            return new PaintSpecifications( isUnlocked, price );
        }

        /// <summary>
        /// Sends selected body's name to vehicle creator script
        /// </summary>
        public void updateVehicleCreatorBodyResource( GameObject body )
        {
            // Only the object's name is sent, so the body is identified by name; spawned bodies
            // carry their prefab's name for this reason.
            CarsResourcesContainer.instance.vehicleCreator.bodyResourceName = body.name;
        }

        /// <summary>
        /// Sends selected wheel's name to the vehicle creator script
        /// </summary>
        public void updateVehicleCreatorWheelResource( GameObject wheel )
        {
            CarsResourcesContainer.instance.vehicleCreator.wheelResourceName = wheel.name;
        }

        /// <summary>
        /// Sends selected paint's name to the vehicle creator script
        /// </summary>
        public void updateVehicleCreatorPaintResource( GameObject paint )
        {
            CarsResourcesContainer.instance.vehicleCreator.paintResourceName = paint.name;
        }

        /// <summary>
        /// Send selected specification's values to the vehicle creator script
        /// </summary>
        public void updateVehicleCreatorSpecsResources( ushort speed, ushort handling, ushort braking )
        {
            // Values are stored as given, with no bound against the slot's limit values here.
            CarsResourcesContainer.instance.vehicleCreator.speed = speed;
            CarsResourcesContainer.instance.vehicleCreator.handling = handling;
            CarsResourcesContainer.instance.vehicleCreator.braking = braking;
        }

        /// <summary>
        /// After this, `synchronizeCarSpecs` for the same index reports price 0 and unlocked.
        /// </summary>
        public void unlockCar( byte carIndex )
        {
            /// update data
            carsSlotObjects[ carIndex ].carSpecs.price = 0;
            // The price is cleared before the flag is set; both edits land on the shared slot.
            carsSlotObjects[ carIndex ].carSpecs.isUnlocked = true;
        }

        public void unlockWheel( byte wheelsIndex )
        {
            /// update data
            wheelSlotObjects[ wheelsIndex ].wheelSpecs.price = 0;
            // Same two edits as `unlockCar`, applied to the wheel slot.
            wheelSlotObjects[ wheelsIndex ].wheelSpecs.isUnlocked = true;
        }

        public void unlockPaint( byte paintsIndex )
        {
            /// update data
            paintSlotObjects[ paintsIndex ].paintSpecs.price = 0;
            // Same two edits again, applied to the paint slot.
            paintSlotObjects[ paintsIndex ].paintSpecs.isUnlocked = true;
        }

        public void writeSpeedToCarsSpecsSlot( byte carIndex, ushort value )
        {
            // Writes only the current value; `speedDefaultVal` and `speedLimitVal` are left as
            // they are, and nothing here bounds the value against the limit.
            carsSlotObjects[ carIndex ].carSpecs.speed = value;
        }

        public void writeHandlingToCarsSpecsSlot( byte carIndex, ushort value )
        {
            // Same as the speed write, applied to handling.
            carsSlotObjects[ carIndex ].carSpecs.handling = value;
        }

        public void writeBrakingToCarsSpecsSlot( byte carIndex, ushort value )
        {
            // Same as the speed write, applied to braking.
            carsSlotObjects[ carIndex ].carSpecs.braking = value;
        }
    }
}
