/*
 * Make builds every data container the game reads, along with the prefab objects those containers
 * point at: control layouts, road tiles, garage cars, wheels, paints, traffic cars, an obstacle
 * and two UI pieces. It fills the static fields in a fixed order. It ends by gathering the seven
 * containers into the containers array, which each playing scene's DataMaster receives, so Make
 * must run before any scene is built. Each private helper builds one object tree with the Build
 * helpers, points its component fields at the children it creates, and returns the part the
 * container field expects.
 */
using System.Collections.Generic;
using Assets.Source.DataControl.Base;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.DataControl.UI;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using Assets.Source.InputControl.Base;
using Assets.Source.InputControl.Components;
using Assets.Source.InputSystem.Components;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.Tiles;
using Assets.Source.UI;
using Assets.Source.UI.Components;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>The designer's assets: data containers and prefabs, blank art.</summary>
    public static class Assets
    {
        /// <summary>
        /// Each container field is set once by Make and stays null until then.
        /// </summary>
        public static SettingsDataContainer settings;
        public static GameDataContainer game;
        public static GamePrefsContainer prefs;
        public static ProfileDataContainer profile;
        public static CarsResourcesContainer cars;
        public static TrafficResourcesContainer traffic;
        public static UiDataContainer ui;
        /// <summary>
        /// Filled at the end of Make with the seven containers above, in the order settings, game,
        /// prefs, profile, cars, traffic, ui. Scenes hands this same array to every DataMaster.
        /// </summary>
        public static BaseDataContainer[] containers;

        public static void Make()
        {
            // The flag stays true for the whole build and is cleared only after the containers
            // array is in place.
            Engine.makingAssets = true;
            settings = ScriptableObject.CreateInstance<SettingsDataContainer>();
            // The three layouts differ only in their optional buttons. buttonsControls gets all
            // five, autoAcControls drops Gas and has four, and accelerometerControls drops the two
            // steer buttons and has three.
            settings.buttonsControls = Layout<ButtonsControls>("ButtonsControls", true, true);
            settings.autoAcControls = Layout<ButtonsAutoAcControls>("ButtonsAutoAcControls", true, false);
            settings.accelerometerControls = Layout<AccelerometerControls>("AccelerometerControls", false, true);

            game = ScriptableObject.CreateInstance<GameDataContainer>();
            game.tilesAmountToSpawn = 6;
            // Each world gets a one-tile list. GrassTile is the only tile type that also grows
            // trees (see Tile).
            game.worldATiles = new List<BaseTile> { Tile<GrassTile>("GrassTile") };
            game.worldBTiles = new List<BaseTile> { Tile<DesertTile>("DesertTile") };

            prefs = ScriptableObject.CreateInstance<GamePrefsContainer>();
            prefs.useCollisionToTriggerTileSpawn = false;
            profile = ScriptableObject.CreateInstance<ProfileDataContainer>();

            cars = ScriptableObject.CreateInstance<CarsResourcesContainer>();
            // Two garage cars. Only Tank gets six wheel anchors and a WeaponMaster, and each of
            // its first nine spec numbers is lower than Coupe's.
            cars.carsDataSlots = new[]
            {
                new CarDataSlot { slotName = "Coupe", carObject = new CarObject { garageCarPrefab = Car("Coupe", false, false) },
                    carSpecs = new CarSpecifications(70, 90, 80, 50, 70, 60, 30, 50, 40, true, 0, false, 0) },
                new CarDataSlot { slotName = "Tank", carObject = new CarObject { garageCarPrefab = Car("Tank", true, true) },
                    carSpecs = new CarSpecifications(56, 72, 64, 35, 55, 45, 25, 45, 35, true, 0, false, 0) }
            };
            cars.wheelsDataSlots = new[] { Wheels("SportWheels"), Wheels("OffroadWheels") };
            // Only PaintOrange starts unlocked at price 0. The other two are locked at 1500 and
            // 20000, both within the ushort price range of 0 to 65535.
            cars.paintDataSlots = new[]
            {
                Paint("PaintOrange", new Color(1f, 0.3f, 0f), true, 0),
                Paint("PaintBlue", new Color(0f, 0.3f, 1f), false, 1500),
                Paint("PaintBlack", Color.black, false, 20000)
            };
            // vehicleCreator is assigned into rather than created here, so the container must
            // already hold one. The three names match the slotName of the first car, wheel and
            // paint slot.
            cars.vehicleCreator.bodyResourceName = "Coupe";
            cars.vehicleCreator.wheelResourceName = "SportWheels";
            cars.vehicleCreator.paintResourceName = "PaintOrange";

            traffic = ScriptableObject.CreateInstance<TrafficResourcesContainer>();
            // Two traffic car prefabs with base speeds of 60 and 50, each with random driving
            // speed switched on, plus one obstacle prefab.
            traffic.trafficCars = new List<TrafficCar> { TrafficCarPrefab("Sedan", 60f), TrafficCarPrefab("Van", 50f) };
            traffic.trafficObstacles = new List<GameObject> { Obstacle("RoadBlock") };

            ui = ScriptableObject.CreateInstance<UiDataContainer>();
            ui.popUpAddCashPanel = AddCashPopUp();
            ui.paintSlotButton = PaintSlotButton();

            containers = new BaseDataContainer[] { settings, game, prefs, profile, cars, traffic, ui };
            Engine.makingAssets = false;
        }

        /// <summary>
        /// Builds a RectTransform root carrying T, with UIButton children under it. Brake and Horn
        /// are always added, steer adds SteerLeft and SteerRight, and gas adds Gas. For
        /// ("ButtonsAutoAcControls", true, false) this gives SteerLeft, SteerRight, Brake and Horn,
        /// and gasButton stays unset.
        /// </summary>
        static T Layout<T>(string name, bool steer, bool gas) where T : BaseControlsContainer
        {
            var layout = Ui(name, null).AddComponent<T>();
            // Local helper so that every button is parented to the layout root.
            UIButton button(string n) => Ui<UIButton>(n, layout.transform);
            if (steer)
            {
                layout.steerLeftButton = button("SteerLeft");
                layout.steerRightButton = button("SteerRight");
            }
            if (gas) layout.gasButton = button("Gas");
            layout.brakeButton = button("Brake");
            layout.hornButton = button("Horn");
            return layout;
        }

        /// <summary>
        /// Builds a tile prefab of type T with connection and edge points 50 units forward, a
        /// trigger just before them, three coins and, for grass, a row of trees.
        /// </summary>
        static T Tile<T>(string name) where T : BaseTile
        {
            var tile = Obj<T>(name);
            // ConnectionPoint sits at z 50 on the tile's centre line, and EdgePoint sits at the
            // same depth, 8 units to the side.
            tile.tileConnectionPoint = Obj("ConnectionPoint", tile.transform, 0f, 0f, 50f).transform;
            tile.edgePoint = Obj("EdgePoint", tile.transform, 8f, 0f, 50f).transform;
            // The trigger at z 48 points back to the tile root, goes on the tile-trigger layer,
            // and gets a 20 by 4 by 1 trigger box centred on it.
            var trigger = Obj<TilesTrigger>("TilesTrigger", tile.transform, 0f, 1f, 48f);
            trigger.rootGameObject = tile.gameObject;
            trigger.gameObject.layer = Constants.LAYER_TILE_TRIGGER_NUM;
            Box(trigger.gameObject, Vector3.zero, new Vector3(20f, 4f, 1f), true);
            // Coin i goes to x coinsX[i] and z 15*(i+1), so the coins sit at (2, 15), (-2, 30) and
            // (6, 45). Each one is tagged as a coin, placed on the coins layer and given a unit
            // trigger box.
            float[] coinsX = { 2f, -2f, 6f };
            for (int i = 0; i < coinsX.Length; i++)
                Box(Tagged(Obj("Coin", tile.transform, coinsX[i], 0.5f, 15f * (i + 1)), Constants.TAG_COIN, Constants.LAYER_COINS_NUM),
                    Vector3.zero, Vector3.one, true);
            // Only GrassTile has environmentChilds. Its eight trees alternate between x -10 and 10
            // and step 6 along z, from 0 to 42.
            if (tile is GrassTile grass)
            {
                grass.environmentChilds = Obj("Environment", tile.transform).transform;
                for (int i = 0; i < 8; i++) Obj("Tree", grass.environmentChilds, i % 2 == 0 ? -10f : 10f, 0f, i * 6f);
            }
            return tile;
        }

        /// <summary>
        /// Builds a garage car prefab: a player-tagged root with a solid box, a Parts child holding
        /// the body mesh and headlights, wheel anchors, a front camera point, a horn clip, nitro
        /// and, when weapon is set, a disabled WeaponMaster with fire points and effects.
        /// </summary>
        static GarageCar Car(string name, bool sixWheels, bool weapon)
        {
            var root = Tagged(Obj(name), Constants.TAG_PLAYER, Constants.LAYER_PLAYER_NUM);
            // A centre y of 0.75 with a height of 1.5 puts the box from 0 to 1.5 above the root.
            // Unlike the traffic prefabs, this box is not a trigger.
            Box(root, new Vector3(0f, 0.75f, 0f), new Vector3(2f, 1.5f, 4.5f), false);
            var car = root.AddComponent<GarageCar>();
            car.partsParentTransform = Obj("Parts", root.transform).transform;
            car.bodyMeshObject = Obj<MeshRenderer>("Body", car.partsParentTransform);
            car.bodyMeshObject.sharedMaterials = new[] { new Material("BodyMeshColor"), new Material("Glass") };
            Transform anchor(string n, float x, float z) => Obj(n, root.transform, x, 0.4f, z).transform;
            // The four corner anchors sit at x ±0.9 and z ±1.4, all at height 0.4. isSixWheels
            // carries the flag, and the middle pair at z 0 is added only when it is true.
            car.wheelsAnchors = new WheelsAnchors
            {
                anchorFL = anchor("AnchorFL", -0.9f, 1.4f), anchorFR = anchor("AnchorFR", 0.9f, 1.4f),
                anchorRL = anchor("AnchorRL", -0.9f, -1.4f), anchorRR = anchor("AnchorRR", 0.9f, -1.4f),
                isSixWheels = sixWheels
            };
            if (sixWheels)
            {
                car.wheelsAnchors.anchorML = anchor("AnchorML", -0.9f, 0f);
                car.wheelsAnchors.anchorMR = anchor("AnchorMR", 0.9f, 0f);
            }
            car.cameraFront = Obj("CameraFront", root.transform, 0f, 1.4f, 2.6f).transform;
            root.AddComponent<AudioSource>().clip = new AudioClip { name = "Horn" };
            var nitro = root.AddComponent<NitroManager>();
            // The nitro flare sits behind the car at z -2.4 and starts inactive.
            nitro.nitroObject = Obj("NitroFlare", root.transform, 0f, 0.5f, -2.4f);
            nitro.nitroObject.SetActive(false);
            var lights = Obj("Headlights", car.partsParentTransform, 0f, 0.6f, 2.3f);
            lights.AddComponent<LensFlare>().brightness = 1f;
            lights.AddComponent<CarLightsInclusion>();
            if (weapon)
            {
                // The weapon component is added disabled. Its muzzle flash is a child of the main
                // fire point.
                var gun = root.AddComponent<WeaponMaster>();
                gun.enabled = false;
                gun.mainFirePoint = Obj("MainFirePoint", root.transform, 0f, 1f, 2.4f).transform;
                gun.lowFirePoint = Obj("LowFirePoint", root.transform, 0f, 0.5f, 2.4f).transform;
                gun.firePoints = new[] { Obj("FirePointL", root.transform, -0.8f, 0.8f, 2.4f).transform,
                                         Obj("FirePointR", root.transform, 0.8f, 0.8f, 2.4f).transform };
                gun.shootParcticles = new[] { Obj<ParticleSystem>("MuzzleFlash", gun.mainFirePoint) };
                // Explosion and CarFire are created with no parent, so they are separate root
                // objects rather than children of the car. The explosion holds Fireball and Smoke
                // particle children.
                gun.explosionPrefap = Obj("Explosion");
                Obj<ParticleSystem>("Fireball", gun.explosionPrefap.transform);
                Obj<ParticleSystem>("Smoke", gun.explosionPrefap.transform);
                gun.carFirePrefab = Obj("CarFire");
                gun.tankShootSound = new AudioClip { name = "Shot" };
                gun.tankExplosionSound = new AudioClip { name = "Explosion" };
                gun.obstacleExplosionSound = new AudioClip { name = "ObstacleExplosion" };
            }
            return car;
        }

        /// <summary>
        /// Each wheel slot wraps a new GarageWheel object named as the slot, and every slot gets
        /// the same WheelSpecifications values.
        /// </summary>
        static WheelDataSlot Wheels(string name) => new WheelDataSlot
        {
            slotName = name,
            wheelObject = new WheelObjects { garageWheelPrefab = Obj<GarageWheel>(name) },
            wheelSpecs = new WheelSpecifications(true, 0)
        };

        /// <summary>
        /// Pairs a GaragePaint object named as the slot with the given color, and passes unlocked
        /// and price on to PaintSpecifications.
        /// </summary>
        static PaintDataSlot Paint(string name, Color color, bool unlocked, ushort price) => new PaintDataSlot
        {
            slotName = name,
            paintObject = new PaintObject { garagePaintPrefab = Obj<GaragePaint>(name), garagePaintColor = color },
            paintSpecs = new PaintSpecifications(unlocked, price)
        };

        /// <summary>
        /// Builds a traffic car prefab: a traffic-tagged root with a trigger box and a Rigidbody, a
        /// wider overtake trigger, rear light and fire children, and four wheels under Meshes.
        /// </summary>
        static TrafficCar TrafficCarPrefab(string name, float speed)
        {
            var root = Tagged(Obj(name), Constants.TAG_TRAFFIC_CAR, Constants.LAYER_TRAFFIC_NUM);
            Box(root, new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 4.5f), true);
            root.AddComponent<Rigidbody>();
            var car = root.AddComponent<TrafficCar>();
            car.drivingSpeed = speed;
            car.isDrivingSpeedRandom = true;
            car.overtakeModule = Obj("OvertakeModule", root.transform);
            car.overtakeModule.AddComponent<OvertakeTrigger>();
            // The overtake box is 7 wide against the car's 2, so it reaches 3.5 units to each side
            // of centre.
            Box(car.overtakeModule, new Vector3(0f, 1f, 0f), new Vector3(7f, 2f, 4f), true);
            car.carBrakeLights = Obj("BrakeLights", root.transform, 0f, 0.8f, -2.2f);
            car.carLeftTurnLight = Obj("LeftTurnLight", root.transform, -0.9f, 0.8f, -2.2f);
            car.carRightTurnLight = Obj("RightTurnLight", root.transform, 0.9f, 0.8f, -2.2f);
            car.fireParticle = Obj("Fire", root.transform, 0f, 1.5f, 0f);
            // The fire child starts inactive.
            car.fireParticle.SetActive(false);
            car.explosionParts = Obj("ExplosionParts", root.transform);
            car.meshesRootObject = Obj("Meshes", root.transform);
            // Each row holds one wheel's x and z. Left wheels (x -0.9) get inverseSpinDirection
            // true and right ones false. Wheels are appended to car.wheels, which TrafficCar must
            // already have created.
            float[,] wheels = { { -0.9f, 1.4f }, { 0.9f, 1.4f }, { -0.9f, -1.4f }, { 0.9f, -1.4f } };
            for (int i = 0; i < 4; i++)
            {
                var wheel = Obj<WheelObject>("Wheel", car.meshesRootObject.transform, wheels[i, 0], 0.4f, wheels[i, 1]);
                wheel.inverseSpinDirection = wheels[i, 0] < 0f;
                car.wheels.Add(wheel);
            }
            return car;
        }

        /// <summary>
        /// Builds the road-block prefab and returns its root GameObject, because the traffic
        /// obstacle list holds GameObjects.
        /// </summary>
        static GameObject Obstacle(string name)
        {
            var root = Tagged(Obj(name), Constants.TAG_TRAFFIC_OBSTACLE, Constants.LAYER_TRAFFIC_NUM);
            Box(root, new Vector3(0f, 0.75f, 0f), new Vector3(3f, 1.5f, 1f), true);
            var obstacle = root.AddComponent<TrafficObstacle>();
            obstacle.bodyObject = Obj("Body", root.transform);
            obstacle.explosionGO = Obj("Explosion", root.transform);
            Obj<ParticleSystem>("Fireball", obstacle.explosionGO.transform);
            obstacle.partsParent = Obj("Parts", root.transform);
            // The parts holder starts inactive, and its two Part transforms become explosionParts.
            obstacle.partsParent.SetActive(false);
            obstacle.explosionParts = new[] { Obj("Part", obstacle.partsParent.transform).transform, Obj("Part", obstacle.partsParent.transform).transform };
            var lights = Obj<ObstacleLights>("ObstacleLights", obstacle.bodyObject.transform);
            // The two lights sit at x -1 and 1, one unit up, under the body's ObstacleLights.
            lights.lights = new[] { Obj<Light>("LightL", lights.transform, -1f, 1f, 0f), Obj<Light>("LightR", lights.transform, 1f, 1f, 0f) };
            return root;
        }

        /// <summary>
        /// The confirm and cancel buttons get no click listener here. Each gets a ConfirmButton or
        /// CancelButton component instead, and the message text starts empty.
        /// </summary>
        static GameObject AddCashPopUp()
        {
            var panel = Ui<PopUpAddCash>("PopUpAddCash", null);
            panel.popUpMessageText = Label("PopUpMessage", panel.transform, "");
            panel.confirmButton = Btn("ConfirmAddCash", panel.transform);
            panel.confirmButton.gameObject.AddComponent<ConfirmButton>();
            Btn("CancelAddCash", panel.transform).gameObject.AddComponent<CancelButton>();
            return panel.gameObject;
        }

        /// <summary>
        /// A button carrying a PaintButton, with a Lock image child stored as lockImage. The method
        /// returns the button's GameObject.
        /// </summary>
        static GameObject PaintSlotButton()
        {
            var button = Btn("PaintSlotButton", null).gameObject.AddComponent<PaintButton>();
            button.lockImage = Ui<Image>("Lock", button.transform).gameObject;
            return button.gameObject;
        }
    }
}
