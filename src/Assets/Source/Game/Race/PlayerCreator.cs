/*
 * Builds the car the player drives when the scene starts, using the choices held in
 * CarsResourcesContainer.instance.vehicleCreator. Body prefab, wheel prefab, paint and
 * specifications are each looked up by resource name. The body is cloned, wheels are cloned onto
 * its anchors, and a Vehicle component is added and filled with axles, physics values, body data
 * and audio sources. Start runs the whole chain through spawnPlayer, and the steps pass results
 * through private fields, so each step needs the earlier ones to have set them. Finally the
 * cameras follow the new car, and either the nitro or the fire button is shown.
 */
using UnityEngine;
using System.Collections.Generic; // Used to store wheelsTransform list.
using Assets.Source.DataControl.GameData;
using Assets.Source.Utilities;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.PlayerVehicle;
using Assets.Source.GarageSystem.Components;
using Assets.Source.DataControl.SettingsData;

namespace Assets.Source.Game.Race
{
    // Script responsible for making the player car from scratch in the scene using the resources from CarsResourcesContainer.

    public class PlayerCreator : MonoBehaviour, ISingleton
    {
        /// <summary>
        /// Set by singleton() in Awake to the first PlayerCreator that wakes; any later copy
        /// destroys itself.
        /// </summary>
        public static PlayerCreator instance;

        /// <summary>
        /// The finished car, assigned near the end of spawnPlayer; it stays null until Start has
        /// run.
        /// </summary>
        public BasePlayerCar playerVehicle;
        private GameObject playerVehicleObject;

        /// <summary>
        /// Prefab and lookup results cached by createPlayerVehicleObject, then read by spawnWheels
        /// and createPlayerVehicle later in the same spawnPlayer call.
        /// </summary>
        private GameObject playerCarBody;
        private GameObject playerCarWheel;

        private Color playerCarPaintColor;
        private CarSpecifications playerCarSpecs;

        /// <summary>
        /// Read from the spawned clone's GarageCar before that component is destroyed, so these
        /// point into the clone's hierarchy, not into the prefab.
        /// </summary>
        private WheelsAnchors wheelsAnchors;
        private MeshRenderer playerCarMeshRenderer;
        private Transform partsParent;

        private Transform cameraFront;

        /// <summary>
        /// Filled by spawnWheels in the order FL, FR, RL, RR, then ML, MR for six-wheel cars, and
        /// then passed to createPlayerVehicle.
        /// </summary>
        private List<Transform> wheelsTransforms = new List<Transform>();

        /// <summary>
        /// Set by spawnWheels and read by createPlayerVehicle to build the axles; ML and MR are
        /// assigned, and read, only when the anchors report six wheels.
        /// </summary>
        private WheelObject wheelObjFL;
        private WheelObject wheelObjFR;
        private WheelObject wheelObjRL;
        private WheelObject wheelObjRR;
        private WheelObject wheelObjML;
        private WheelObject wheelObjMR;

        public void Awake()
        {
            singleton();
        }

        public void Start()
        {
            spawnPlayer();
        }

        private void spawnPlayer()
        {
            // Must run first: it sets wheelsAnchors, playerCarWheel, paint, specs, mesh renderer
            // and parts parent, which the steps below all read.
            playerVehicleObject = createPlayerVehicleObject(CarsResourcesContainer.instance.vehicleCreator);

            // Each wheel is parented to its anchor here, before the vehicle's scale is changed on
            // the next line.
            spawnWheels(wheelsAnchors, playerCarWheel, ref wheelsTransforms);

            playerVehicleObject.transform.localScale = GameDataContainer.instance.vehicleScale;

            // Needs the WheelObject fields that spawnWheels has just set.
            playerVehicle = createPlayerVehicle(playerVehicleObject, wheelsTransforms);

            // SpawnCameras still reads GarageCar.cameraFront from the car. Unity's Destroy removes
            // the GarageCar only at the end of the frame, so the lookup works only while it runs
            // in the same frame as createPlayerVehicleObject.
            SpawnCameras();

            CheckButtons(playerVehicleObject);
        }

        void SpawnCameras()
        {
            // Expects a CameraManager in the scene, and every entry in its camArray must carry a
            // CameraType component.
            CameraManager cameraManager = (CameraManager)FindObjectOfType(typeof(CameraManager));

            foreach(GameObject cam in cameraManager.camArray)
            {
                CameraType ct = cam.GetComponent<CameraType>();
                ct.playerCar = playerVehicleObject;
                ct.enabled = true;

                // Only the front view is moved, to where the cameraFront transform is at this
                // moment; the other views only get the car as their target.
                if(ct.cameraView == SettingsDataContainer.CAMERA_VIEW.FRONT)
                {
                    cam.transform.position = playerVehicleObject.GetComponent<GarageCar>().cameraFront.position;
                }
            }
        }

        /// <summary>
        /// Only one of the two buttons is visible at a time, chosen by whether the spawned car
        /// prefab has a WeaponMaster component.
        /// </summary>
        void CheckButtons(GameObject car)
        {
            // If player is not using weapons, then show nitroButton and hide fireButton.
            if(!car.GetComponent<WeaponMaster>())
            {
                InputMaster.instance.nitroButton.gameObject.SetActive(true);
                InputMaster.instance.fireButton.gameObject.SetActive(false);
            }
            else
            {
                InputMaster.instance.nitroButton.gameObject.SetActive(false);
                InputMaster.instance.fireButton.gameObject.SetActive(true);

                // The WeaponMaster shows its cooldown on the nitro button's slider.
                car.GetComponent<WeaponMaster>().cooldownSlider = InputMaster.instance.nitroButton.nitroSlider;
                // Enable the WeaponMaster in case of needed pooling.
                car.GetComponent<WeaponMaster>().enabled = true;
            }
        }

        /// <summary>
        /// Adds the Vehicle component to the spawned body and fills it in. Returning it as
        /// BasePlayerCar shows that Vehicle is a BasePlayerCar.
        /// </summary>
        private BasePlayerCar createPlayerVehicle(GameObject playerVehicleObject, List<Transform> wheelsTransforms)
        {
            Vehicle playerVehicle = playerVehicleObject.AddComponent<Vehicle>();

            // The specs come from createCarSpecs; if no slot matched, they are the all-zero
            // fallback.
            playerVehicle.initializeSpecifications(playerCarSpecs);

            Axle frontAxle = new Axle();
            Axle rearAxle = new Axle();

            frontAxle.axleType = Axle.AXLE.FRONT;
            rearAxle.axleType = Axle.AXLE.REAR;
            frontAxle.leftWheel = wheelObjFL;
            frontAxle.rightWheel = wheelObjFR;
            rearAxle.leftWheel = wheelObjRL;
            rearAxle.rightWheel = wheelObjRR;

            // For six-wheel cars the middle axle is added first, so the list reads middle, front,
            // rear; otherwise it reads front, rear. The capacity matches the final count of 3 or
            // 2.
            if(wheelsAnchors.isSixWheels)
            {
                Axle middleAxle = new Axle();
                middleAxle.axleType = Axle.AXLE.MIDDLE;
                middleAxle.leftWheel = wheelObjML;
                middleAxle.rightWheel = wheelObjMR;

                playerVehicle.carWheels.axles = new List<Axle>(3);
                playerVehicle.carWheels.axles.Add(middleAxle);
            }
            else
            {
                playerVehicle.carWheels.axles = new List<Axle>(2);
            }

            playerVehicle.carWheels.axles.Add(frontAxle);
            playerVehicle.carWheels.axles.Add(rearAxle);

            // Steering, mass and tilt come from the shared GameDataContainer, not from this car's
            // specs, so every car built here gets the same values.
            playerVehicle.carWheels.wheelTurnAngle = GameDataContainer.instance.wheelTurnAngle;

            playerVehicle.carPhysics.vehicleMass = GameDataContainer.instance.vehicleMass;
            playerVehicle.carPhysics.forwardTiltAmount = GameDataContainer.instance.forwardTiltAmount;
            playerVehicle.carPhysics.sideTiltAmount = GameDataContainer.instance.sideTiltAmount;

            playerVehicle.carBody.vehicleBodyTransform = partsParent;
            playerVehicle.carBody.vehicleMesh = playerCarMeshRenderer;
            playerVehicle.carBody.paintColor = playerCarPaintColor;

            // />-<\\//> ---- CAR AUDIO ---- />-<\\//>
            // The horn is the AudioSource that the car's prefab carries, ahead of those added here.
            playerVehicle.carAudio.hornSource = playerVehicle.GetComponent<AudioSource>();
            // Each of these five sounds gets its own newly added AudioSource on the car object.
            playerVehicle.carAudio.engineSource = playerVehicle.gameObject.AddComponent<AudioSource>();
            playerVehicle.carAudio.skidSource = playerVehicle.gameObject.AddComponent<AudioSource>();
            playerVehicle.carAudio.gearBoxSource = playerVehicle.gameObject.AddComponent<AudioSource>();
            playerVehicle.carAudio.crashSoundSource = playerVehicle.gameObject.AddComponent<AudioSource>();
            playerVehicle.carAudio.hitSoundSource = playerVehicle.gameObject.AddComponent<AudioSource>();

            return playerVehicle;
        }

        private GameObject createPlayerVehicleObject(VehicleCreatorModule creatorModule)
        {
            // Body and specs are both matched by bodyResourceName, so on a match they come from
            // the same CarDataSlot.
            playerCarBody = createCarBody(creatorModule);
            playerCarWheel = createCarWheel(creatorModule);
            playerCarPaintColor = createCarPaint(creatorModule);
            playerCarSpecs = createCarSpecs(creatorModule);

            float offset = GameDataContainer.instance.yAxisSpawnOffset;
            // Fixed spawn point at x 0.1 and z 10; the height comes from yAxisSpawnOffset and the
            // rotation is identity.
            Vector3 spawnPos = new Vector3(0.1f, offset, 10.0f);
            Quaternion spawnRot = Quaternion.identity;

            // Every later edit, such as removing GarageCar or renaming, touches only this clone,
            // never the prefab asset.
            GameObject vehicleObject = Instantiate(playerCarBody, spawnPos, spawnRot);

            // Save car transforms for wheels (anchorFL,FR,RL,RR) and meshRenderer object.
            wheelsAnchors = vehicleObject.GetComponent<GarageCar>().wheelsAnchors;
            playerCarMeshRenderer = vehicleObject.GetComponent<GarageCar>().bodyMeshObject;
            partsParent = vehicleObject.GetComponent<GarageCar>().partsParentTransform;

            // Cleanup
            if(vehicleObject.GetComponent<GarageCar>())
            {
                Destroy(vehicleObject.GetComponent<GarageCar>()); // Reference is not needed in the game, just saving data from it.
            }

            vehicleObject.name = "PlayerVehicle";

            return vehicleObject;
        }

        private void spawnWheels(WheelsAnchors wheelsAnchors, GameObject wheelPrefab, ref List<Transform> wheelsTransforms)
        {
            Vector3 spawnPos = Vector3.zero;
            Vector3 spawnScale = Vector3.zero;
            Quaternion spawnRot = Quaternion.identity;

            // Front Left wheel.
            spawnPos = wheelsAnchors.anchorFL.position;
            spawnRot = wheelsAnchors.anchorFL.rotation;
            spawnScale = wheelsAnchors.anchorFL.localScale;

            // Each wheel is cloned at its anchor's world position and rotation.
            GameObject wheelFL = Instantiate(wheelPrefab, spawnPos, spawnRot);
            wheelFL.name = "WheelFL";

            // The scale is set while the wheel has no parent. Assigning transform.parent keeps the
            // world transform, so the wheel's world scale equals the anchor's localScale values.
            wheelFL.transform.localScale = spawnScale;
            wheelFL.transform.parent = wheelsAnchors.anchorFL;

            // The garage-only component is removed. Destroy takes effect at frame end, so for this
            // frame the clone carries both GarageWheel and the WheelObject added below.
            if(wheelFL.gameObject.GetComponent<GarageWheel>())
            {
                Destroy(wheelFL.gameObject.GetComponent<GarageWheel>());
            }

            wheelObjFL = wheelFL.gameObject.AddComponent<WheelObject>();
            // Left-side wheels (FL, RL, ML) get inverseSpinDirection; right-side wheels keep the
            // default.
            wheelObjFL.inverseSpinDirection = true;
            // Ties the WheelObject to the anchor the wheel was just parented under.
            wheelObjFL.setRootTransform(wheelsAnchors.anchorFL);
            wheelsTransforms.Add(wheelFL.transform);

            // Front Right wheel.
            spawnPos = wheelsAnchors.anchorFR.position;
            spawnRot = wheelsAnchors.anchorFR.rotation;
            spawnScale = wheelsAnchors.anchorFR.localScale;

            GameObject wheelFR = Instantiate(wheelPrefab, spawnPos, spawnRot);
            wheelFR.name = "WheelFR";

            wheelFR.transform.localScale = spawnScale;
            wheelFR.transform.parent = wheelsAnchors.anchorFR;

            if(wheelFR.gameObject.GetComponent<GarageWheel>())
            {
                Destroy(wheelFR.gameObject.GetComponent<GarageWheel>());
            }

            // Same steps as FL, but the right-side wheel keeps the default spin direction.
            wheelObjFR = wheelFR.gameObject.AddComponent<WheelObject>();
            wheelObjFR.setRootTransform(wheelsAnchors.anchorFR);
            wheelsTransforms.Add(wheelFR.transform);

            // Rear Left wheel.
            spawnPos = wheelsAnchors.anchorRL.position;
            spawnRot = wheelsAnchors.anchorRL.rotation;
            spawnScale = wheelsAnchors.anchorRL.localScale;

            GameObject wheelRL = Instantiate(wheelPrefab, spawnPos, spawnRot);
            wheelRL.name = "WheelRL";

            wheelRL.transform.localScale = spawnScale;
            wheelRL.transform.parent = wheelsAnchors.anchorRL;

            if(wheelRL.gameObject.GetComponent<GarageWheel>())
            {
                Destroy(wheelRL.gameObject.GetComponent<GarageWheel>());
            }

            wheelObjRL = wheelRL.gameObject.AddComponent<WheelObject>();
            wheelObjRL.inverseSpinDirection = true;
            wheelObjRL.setRootTransform(wheelsAnchors.anchorRL);
            wheelsTransforms.Add(wheelRL.transform);

            // Rear Right wheel.
            spawnPos = wheelsAnchors.anchorRR.position;
            spawnRot = wheelsAnchors.anchorRR.rotation;
            spawnScale = wheelsAnchors.anchorRR.localScale;

            GameObject wheelRR = Instantiate(wheelPrefab, spawnPos, spawnRot);
            wheelRR.name = "WheelRR";

            wheelRR.transform.localScale = spawnScale;
            wheelRR.transform.parent = wheelsAnchors.anchorRR;

            if(wheelRR.gameObject.GetComponent<GarageWheel>())
            {
                Destroy(wheelRR.gameObject.GetComponent<GarageWheel>());
            }

            wheelObjRR = wheelRR.gameObject.AddComponent<WheelObject>();
            wheelObjRR.setRootTransform(wheelsAnchors.anchorRR);
            wheelsTransforms.Add(wheelRR.transform);

            // If 6 wheels are spawned.
            if(wheelsAnchors.isSixWheels)
            {
                // Middle Left wheel.
                spawnPos = wheelsAnchors.anchorML.position;
                spawnRot = wheelsAnchors.anchorML.rotation;
                spawnScale = wheelsAnchors.anchorML.localScale;

                // The middle pair repeats the same steps on anchorML and anchorMR, which are read
                // only when isSixWheels is true.
                GameObject wheelML = Instantiate(wheelPrefab, spawnPos, spawnRot);
                wheelML.name = "WheelML";

                wheelML.transform.localScale = spawnScale;
                wheelML.transform.parent = wheelsAnchors.anchorML;

                if(wheelML.gameObject.GetComponent<GarageWheel>())
                {
                    Destroy(wheelML.gameObject.GetComponent<GarageWheel>());
                }

                wheelObjML = wheelML.gameObject.AddComponent<WheelObject>();
                wheelObjML.inverseSpinDirection = true;
                wheelObjML.setRootTransform(wheelsAnchors.anchorML);
                wheelsTransforms.Add(wheelML.transform);

                // Middle Right wheel.
                spawnPos = wheelsAnchors.anchorMR.position;
                spawnRot = wheelsAnchors.anchorMR.rotation;
                spawnScale = wheelsAnchors.anchorMR.localScale;

                GameObject wheelMR = Instantiate(wheelPrefab, spawnPos, spawnRot);
                wheelMR.name = "WheelMR";

                wheelMR.transform.localScale = spawnScale;
                wheelMR.transform.parent = wheelsAnchors.anchorMR;

                if(wheelMR.gameObject.GetComponent<GarageWheel>())
                {
                    Destroy(wheelMR.gameObject.GetComponent<GarageWheel>());
                }

                wheelObjMR = wheelMR.gameObject.AddComponent<WheelObject>();
                wheelObjMR.setRootTransform(wheelsAnchors.anchorMR);
                wheelsTransforms.Add(wheelMR.transform);
            }
        }

        private GameObject createCarBody(VehicleCreatorModule creatorModule)
        {
            // Linear search over carsDataSlots that compares each garage prefab's object name with
            // the stored name. The first exact match wins, and the prefab asset itself is returned
            // for Instantiate.
            string bodyResourceName = creatorModule.bodyResourceName;

            foreach(CarDataSlot carSlot in CarsResourcesContainer.instance.carsDataSlots)
            {
                if(carSlot.carObject.garageCarPrefab.name == bodyResourceName)
                {
                    return carSlot.carObject.garageCarPrefab.gameObject;
                }
            }

            // If nothing matches, an error is logged and null goes back to
            // createPlayerVehicleObject.
            Debug.LogError("Target car body object is not present in resources");

            return null;
        }

        private GameObject createCarWheel(VehicleCreatorModule creatorModule)
        {
            // Same name search as createCarBody, but over wheelsDataSlots, using the wheel
            // prefab's name.
            string wheelResourceName = creatorModule.wheelResourceName;

            foreach(WheelDataSlot wheelSlot in CarsResourcesContainer.instance.wheelsDataSlots)
            {
                if(wheelSlot.wheelObject.garageWheelPrefab.name == wheelResourceName)
                {
                    return wheelSlot.wheelObject.garageWheelPrefab.gameObject;
                }
            }

            Debug.LogError("Target wheel object is not present in resources");

            return null;
        }

        private Color createCarPaint(VehicleCreatorModule creatorModule)
        {
            // The paint slot is matched by its prefab's name, but the value returned is the slot's
            // garagePaintColor.
            string paintResourceName = creatorModule.paintResourceName;

            foreach(PaintDataSlot paintSlot in CarsResourcesContainer.instance.paintDataSlots)
            {
                if(paintSlot.paintObject.garagePaintPrefab.name == paintResourceName)
                {
                    return paintSlot.paintObject.garagePaintColor;
                }
            }

            Debug.LogError("Target paint object is not present in resources");

            // If nothing matches, the car gets black paint.
            return Color.black;
        }

        private CarSpecifications createCarSpecs(VehicleCreatorModule creatorModule)
        {
            string bodyResourceName = creatorModule.bodyResourceName;

            foreach(CarDataSlot carSlot in CarsResourcesContainer.instance.carsDataSlots)
            {
                if(carSlot.carObject.garageCarPrefab.name == bodyResourceName)
                {
                    // Returns the specs stored in the same slot that createCarBody picks for this
                    // body name.
                    return carSlot.carSpecs;
                }
            }

            Debug.LogError("Target car specs object is not present in resources");

            return new CarSpecifications(0,0,0,0,0,0,0,0,0,false,0,false,0); // Fallback: empty specifications.
        }

        // Made the class singleton
        public void singleton()
        {
            // The first PlayerCreator to wake keeps the static reference. A later one removes its
            // whole GameObject at once, so its Start never runs and no second car is spawned.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                DestroyImmediate(gameObject); // If there is an existing PlayerCreator instance, kill the new instance.
            }
        }
    }
}
