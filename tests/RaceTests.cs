/*
 * Drives whole races through the text commands that Play.Do passes to Host.Play, then checks the
 * result through HUD text and the game's singletons: RaceMaster, TrafficMaster, GameDataContainer,
 * GamePrefsContainer and ProfileDataContainer. Each race is reached from the menu through the
 * garage into the "main" scene. Random traffic is then switched off, and pooled cars and obstacles
 * are placed relative to the player's car, so each test controls what is on the road. Game time
 * moves only on "wait" commands, so every check depends on the order of taps, holds and waits
 * before it. Cash and best scores are set inside each test on top of the fresh data folder that
 * Play launches.
 */
using System;
using System.Linq;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.Game.Components;
using Assets.Source.Game.Race;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Master;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.PlayerVehicle;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The race: driving, road, traffic, scores, crash and second chance, pause, cameras, weapon car.</summary>
    public class RaceTests : Play
    {
        /// <summary>
        /// Read through RaceMaster on every access, so after a pause-menu restart it returns the
        /// new race's car, not the old one.
        /// </summary>
        static BasePlayerCar Car => RaceMaster.instance.playerCarReference;
        static ProfileDataContainer Profile => ProfileDataContainer.instance;
        /// <summary>
        /// Parses a HUD label with int.Parse, so use it only on labels that hold whole numbers.
        /// "DistanceKm" or a "+200" pop-up are read through TextOf instead.
        /// </summary>
        static int Int(string name) => int.Parse(TextOf(name));
        static float CarX => Car.transform.position.x;
        /// <summary>
        /// Formats with the invariant culture, so 1.5 becomes "wait 1.5" even in the de-DE test,
        /// where default formatting would give "wait 1,5".
        /// </summary>
        static string Wait(float seconds) => "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Selects private static fields; the combo test uses it to read the game's static event
        /// delegates by reflection.
        /// </summary>
        const System.Reflection.BindingFlags Static = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;

        /// <summary>Menu choices, then the garage (and its choices) and the race.</summary>
        void StartRace(string[] menu, params string[] garage)
        {
            Do(menu);
            // The garage and the race each get five seconds of game time to load before the next
            // taps reach them.
            Do("tap Garage", "wait 5");
            Do(garage);
            Do("tap Play", "wait 5");
            // A navigation that went wrong fails here, not at some later assertion about speed or
            // scores.
            Assert.Equal("main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Passes an empty array, so no garage choices are made and the race uses the default car.
        /// </summary>
        void StartRace(params string[] menu) => StartRace(menu, new string[0]);

        /// <summary>No random traffic: the test places what it needs.</summary>
        static void NoSpawns() => GameDataContainer.instance.startSpawnSpeed = float.MaxValue;

        /// <summary>Takes a pooled traffic car, sets its speed (before its first spawn) and direction, and puts it dz ahead of the player.</summary>
        static TrafficCar Place(int index, float x, float dz, float kmh, bool oncoming = false)
        {
            var master = TrafficMaster.instance;
            var car = master.trafficCarsPool[index].GetComponent<TrafficCar>();
            // Speed is set and its randomisation turned off before the car is activated, so its
            // spawn keeps exactly the given km/h.
            car.drivingSpeed = kmh;
            car.isDrivingSpeedRandom = false;
            // Takes the first spawn point that has a BackSpawnPoint when oncoming is true, or the
            // first one without it otherwise; that reference sets the car's driving direction.
            car.setSpawnReference(master.spawnPoints.First(p => oncoming == (p.GetComponent<BackSpawnPoint>() != null)));
            // The x value is an absolute lane position, while z is an offset from the player. For
            // example, dz 40 with the player at z 100 puts the car at z 140.
            car.transform.position = new Vector3(x, 0f, Car.transform.position.z + dz);
            car.gameObject.SetActive(true);
            return car;
        }

        static GameObject PlaceObstacle(float x, float dz)
        {
            // Always takes the first pooled obstacle, so a second call moves that same object.
            var obstacle = TrafficMaster.instance.obstaclesPool[0];
            obstacle.transform.position = new Vector3(x, 0f, Car.transform.position.z + dz);
            obstacle.SetActive(true);
            return obstacle;
        }

        void Until(Func<bool> condition, float seconds = 10f)
        {
            // Polls in 0.05-second steps. With the default 10 seconds that is at most 200 waits,
            // and it stops as soon as the condition holds.
            for (float t = 0f; t < seconds && !condition(); t += 0.05f) Do("wait 0.05");
            // Checks once more after the loop, so a condition still false when time runs out fails
            // the test.
            Assert.True(condition());
        }

        /// <summary>Every tile passed by the car went to the front: the road is still whole ahead of the car.</summary>
        static void AssertRoadIsWhole()
        {
            // Sorts every tile's z position so that neighbours on the road sit next to each other
            // in the list.
            var z = UnityEngine.Object.FindObjectOfType<TilesMaster>().tiles.Select(t => t.transform.position.z).OrderBy(v => v).ToList();
            // The rearmost tile must lie between 50 units behind and 5 units ahead of the car. A
            // tile not moved forward after being passed would fall outside this range.
            Assert.InRange(z[0], Car.transform.position.z - 50f, Car.transform.position.z + 5f);
            // Each pair of neighbours must be 50 apart to two decimal places, so the road has no
            // gap and no overlap.
            for (int i = 1; i < z.Count; i++) Assert.Equal(50f, z[i] - z[i - 1], 2);
        }

        /// <summary>
        /// An object counts as sent back when it is inactive and lies within 1 unit of any of the
        /// given spawn points.
        /// </summary>
        static bool AtSpawnPoint(GameObject traffic, System.Collections.Generic.List<Transform> points) =>
            !traffic.activeSelf && points.Any(p => Vector3.Distance(p.position, traffic.transform.position) < 1f);

        // ---------- Job 1: the player's car and its controls ----------

        [Theory]
        [InlineData("tap Buttons", "hold Gas", "hold SteerRight", 1, "release Gas")]
        [InlineData("tap AutoAccel", "wait 0", "hold SteerLeft", -1, "wait 0")]
        [InlineData("tap Tilt", "hold Gas", "tilt -0.6", -1, "release Gas")]
        public void PlayerCarDrivesWithEachControlsLayout(string layout, string gas, string steer, int side, string releaseGas)
        {
            // Each row gives a layout tap, a gas command, a steer command, the expected sign of
            // the sideways move, and the command that ends gas. The AutoAccel row uses "wait 0"
            // for gas and its release, so those steps do nothing and the car speeds up without the
            // Gas button.
            StartRace(layout);
            Do(gas, "wait 3");
            // After three seconds the HUD must show more than 30 km/h, a gear above first, and
            // some distance.
            Assert.True(Int("Speed") > 30);
            Assert.True(Int("Gear") > 1);
            Assert.True(Int("Distance") > 0);
            float x = CarX;
            Do(steer, "wait 0.5");
            // Compares x before and after half a second of steering. Right steering must raise x
            // (sign 1); left steering and a tilt of -0.6 must lower it (sign -1).
            Assert.Equal(side, Math.Sign(CarX - x));
            // Single throws unless exactly one AudioSource carries a clip named "Horn".
            var horn = Car.GetComponents<AudioSource>().Single(a => a.clip != null && a.clip.name == "Horn");
            Assert.False(horn.isPlaying);
            Do("tap Horn");
            Assert.True(horn.isPlaying);
            int speed = Int("Speed");
            Do(releaseGas, "hold Brake", "wait 2");
            // Two seconds of braking must take more than 30 km/h off the speed read just before.
            Assert.True(Int("Speed") < speed - 30);
        }

        [Fact]
        public void PlayerCarIsBuiltFromTheChosenCarWheelsAndPaint()
        {
            // Three AdminCash taps in the menu, then in the garage: next car, paint slot 1 bought,
            // paint panel closed.
            StartRace(new[] { "tap AdminCash", "tap AdminCash", "tap AdminCash" },
                "tap NextCar", "tap Paint", "tap PaintSlotButton 1", "tap ConfirmPurchase", "tap ClosePaint");
            var car = (Vehicle)Car;
            Assert.Equal(64, car.carSpecs.speed);
            Assert.Equal(6, car.GetComponentsInChildren<WheelObject>().Length);
            Assert.Equal(3, car.carWheels.axles.Count);
            // Right wheels roll alike, and left ones (mirrored) alike.
            Do("hold Gas", "wait 1");
            Quaternion turn(string wheel) => car.GetComponentsInChildren<WheelObject>().Single(w => w.name == wheel).transform.rotation;
            // Both right wheels share one rotation and both left wheels share another. The two
            // sides differ because the left wheels are mirrored.
            Assert.True(turn("WheelMR") == turn("WheelRR") && turn("WheelML") == turn("WheelRL") && turn("WheelMR") != turn("WheelML"));
            // The middle wheels hang on their own anchors.
            Transform anchor(string wheel) => car.GetComponentsInChildren<WheelObject>().Single(w => w.name == wheel).transform.parent;
            Assert.Equal(new[] { "AnchorML", "AnchorMR" }, new[] { anchor("WheelML").name, anchor("WheelMR").name });
            // The bought paint shows up as the "_BaseColor" of the body mesh's first material.
            Assert.Equal(new Color(0f, 0.3f, 1f), car.carBody.vehicleMesh.materials[0].GetColor("_BaseColor"));
        }

        [Theory]
        [InlineData("tap Buttons")]
        [InlineData("tap Tilt")]
        public void NitroBoostsPastTopSpeedWhileItsEnergyLastsThenRefills(string layout)
        {
            StartRace(layout);
            NoSpawns();
            // The default car has no Fire button, so the nitro control is the one shown.
            Assert.Null(Find("Fire"));
            // Fourteen seconds of gas is enough for the HUD to settle at the top speed of 200.
            Do("hold Gas", "wait 14");
            Assert.Equal(200, Int("Speed"));
            var nitro = InputMaster.instance.nitroButton;
            Do("hold Nitro", "wait 1");
            Assert.True(nitro.nitroFlare.activeSelf);
            Assert.True(Int("Speed") > 200);
            // Three seconds of nitro in total must use up its energy and hide the flare, even
            // while Nitro is still held.
            Do("wait 2");
            Assert.True(nitro.currentEnergyPoints <= 0f);
            Assert.False(nitro.nitroFlare.activeSelf);
            Do("wait 6");
            // Holding Nitro with no energy left brings the speed back down to 200.
            Assert.Equal(200, Int("Speed"));
            Do("release Nitro", "wait 2");
            // Energy refills only after Nitro is released, passing 5 points within two seconds.
            Assert.True(nitro.currentEnergyPoints > 5f);
        }

        [Fact]
        public void GearsShiftUpWithSpeedAndDownBelowTheMargin()
        {
            StartRace("tap Buttons");
            NoSpawns();
            var car = (Vehicle)Car;
            float[] points = car.gearShiftPoints;
            int gear = 1, highest = 1;
            float speed = 0f;
            Do("hold Gas");
            // 1500 frames of 0.0167 seconds is about 25 seconds. Gas is held until frame 800,
            // about 13.4 seconds, and then the car brakes.
            for (int frame = 0; frame < 1500; frame++)
            {
                if (frame == 800) Do("release Gas", "hold Brake");
                Do("wait 0.0167");
                // Speed as a fraction of the car's spec top speed. For example, raw 32 on a spec
                // of 64 gives 0.5.
                float fraction = car.RawDrivingSpeed / car.carSpecs.speed;
                // An upshift from gear g is only allowed once the fraction reaches
                // gearShiftPoints[g - 1]. From gear 1 that is points[0].
                if (car.CurrentRealGear > gear) Assert.True(fraction >= points[gear - 1]);
                // A downshift from gear g needs the fraction below points[g - 2] minus
                // downShiftMargin. From gear 2 that means below points[0] - margin. The margin
                // keeps the car from shifting straight back at the same speed.
                if (car.CurrentRealGear < gear) Assert.True(fraction < points[gear - 2] - car.downShiftMargin);
                // No gear may be skipped between two frames.
                Assert.True(Math.Abs(car.CurrentRealGear - gear) <= 1);
                // No pull during a shift.
                if (car.IsChangingGear && frame < 800) Assert.True(car.RawDrivingSpeed <= speed);
                gear = car.CurrentRealGear;
                highest = Math.Max(highest, gear);
                speed = car.RawDrivingSpeed;
            }
            // The run must reach fifth gear and then end stopped, in first gear, at speed 0.
            Assert.Equal(5, highest);
            Assert.Equal(1, gear);
            Assert.Equal(0f, speed);
        }

        // ---------- Job 2: the road ----------

        [Fact]
        public void RoadScrollsWithTheCarAndRecyclesDesertTilesInWorldB()
        {
            StartRace("tap WorldB");
            NoSpawns();
            var tiles = UnityEngine.Object.FindObjectOfType<TilesMaster>().tiles;
            Assert.All(tiles, t => Assert.Equal("DesertTile", t.GetType().Name));
            Do("wait 1");
            // After a second without gas the first tile is still at z 0, so the road only scrolls
            // while the car moves.
            Assert.Equal(0f, tiles[0].transform.position.z);
            // In the lane of one coin a tile: recycled tiles bring their coins back, each counted once.
            Car.transform.position = new Vector3(2f, Car.transform.position.y, Car.transform.position.z);
            Do("hold Gas", "wait 20");
            AssertRoadIsWhole();
            Assert.True(Int("Distance") > 6 * 50);
            // About one coin per 50 units of distance, within one either way. A distance of 820
            // gives 16, so 15 to 17 coins pass, and any coin counted twice would push the total
            // out of range.
            Assert.InRange(CoinsMaster.instance.coinsCollected, Int("Distance") / 50 - 1, Int("Distance") / 50 + 1);
        }

        [Fact]
        public void GrassTilesOfWorldARecycleEachBehindTheTileBeforeIt()
        {
            StartRace("tap WorldA");
            NoSpawns();
            var tiles = UnityEngine.Object.FindObjectOfType<TilesMaster>().tiles;
            Assert.All(tiles, t => Assert.Equal("GrassTile", t.GetType().Name));
            Do("hold Gas", "wait 10");
            // Reads the move speed before and after a half-second wait; the average of the two
            // allows for the road still speeding up.
            float before = tiles[0].transform.position.z, speed = GameDataContainer.instance.tilesMoveSpeed;
            Do("wait 0.5");
            float moved = before - tiles[0].transform.position.z;
            // The expected distance is that average speed times tilesRatio times 0.5 seconds, with
            // a tolerance of 0.1.
            speed = (speed + GameDataContainer.instance.tilesMoveSpeed) / 2f * GameDataContainer.instance.tilesRatio;
            Assert.InRange(moved, speed * 0.5f - 0.1f, speed * 0.5f + 0.1f);
            for (int i = 0; i < tiles.Count; i++)
            {
                // The tile before index 0 is the last in the list, so the comparison wraps round
                // the ring of tiles.
                BaseTile previous = tiles[(i + tiles.Count - 1) % tiles.Count];
                float gap = tiles[i].transform.position.z - previous.transform.position.z;
                // Each tile must be 50 units ahead of the tile listed before it. At the one place
                // where the list wraps, it lies 250 behind instead, which is five 50-unit steps.
                Assert.True(Math.Abs(gap - 50f) < 0.01f || Math.Abs(gap + 250f) < 0.01f);
            }
        }

        // ---------- Job 3: traffic ----------

        [Fact]
        public void TrafficSpawnsOnceTheRoadIsFastDrivesAndIsSentBack()
        {
            StartRace("tap TwoWays");
            var master = TrafficMaster.instance;
            Do("wait 3");
            // Three seconds with the car standing still spawns no traffic.
            Assert.DoesNotContain(master.trafficCarsPool, c => c.activeSelf);
            Do("hold Gas", "wait 6");
            var cars = master.trafficCarsPool.Where(c => c.activeSelf).Select(c => c.GetComponent<TrafficCar>()).ToList();
            Assert.NotEmpty(cars);
            var z = cars.Select(c => c.transform.position.z).ToList();
            Do("wait 0.5");
            // This is the road's move over half a second, from tilesMoveSpeed alone, the figure
            // each car's fall-back is compared with.
            float road = GameDataContainer.instance.tilesMoveSpeed * 0.5f;
            for (int i = 0; i < cars.Count; i++)
            {
                // Traffic drives: it falls back slower than the road, oncoming cars (left lanes) faster.
                float step = z[i] - cars[i].transform.position.z;
                // Only cars left of x 0 drive back toward the player.
                Assert.Equal(cars[i].transform.position.x < 0f, cars[i]._isDrivingBack);
                // Oncoming cars must fall back at least as far as the road moves; same-way cars
                // must fall back no further than it.
                Assert.True(cars[i]._isDrivingBack ? step >= road - 0.01f : step <= road + 0.01f);
            }
            Assert.Contains(cars, c => c._isDrivingBack);
            Assert.Contains(cars, c => c.CurrentRawDrivingSpeed > 15f);
            Do("wait 6");
            // After six more seconds, at least one of the first cars has been sent back to a spawn
            // point.
            Assert.Contains(cars, c => AtSpawnPoint(c.gameObject, master.spawnPoints));
        }

        [Fact]
        public void LeftLaneTrafficComesTowardThePlayerOnlyInATwoWayGame()
        {
            StartRace("tap OneWay");
            // Even the left-lane cars in a one-way race have _isDrivingBack false.
            Assert.All(TrafficMaster.instance.trafficCarsPool.Select(c => c.GetComponent<TrafficCar>()),
                c => Assert.False(c._isDrivingBack));
        }

        [Fact]
        public void TrafficBrakesBehindASlowerCarAndTheFarDisableTriggerSendsItBack()
        {
            StartRace();
            NoSpawns();
            // Both cars share the lane at x 7.5. The slow car is 60 ahead at 30 km/h; the fast one
            // is 40 ahead at 90 km/h.
            var slow = Place(0, 7.5f, 60f, 30f);
            var fast = Place(1, 7.5f, 40f, 90f);
            Do("wait 1");
            Assert.True(fast.carBrakeLights.activeSelf);
            Do("wait 2");
            // The fast car has slowed below 36 km/h (90 / 2.5) and keeps more than 4.5 units
            // behind the slow one, and neither car is wrecked.
            Assert.True(fast.CurrentRawDrivingSpeed < 90f / 2.5f);
            Assert.True(fast.transform.position.z < slow.transform.position.z - 4.5f);
            Assert.True(fast.isCarAlive && slow.isCarAlive);
            // The player's car stands still: both go ahead into the far DisableTrigger and back to the spawn points.
            Do("wait 25");
            Assert.True(AtSpawnPoint(slow.gameObject, TrafficMaster.instance.spawnPoints));
            Assert.True(AtSpawnPoint(fast.gameObject, TrafficMaster.instance.spawnPoints));
        }

        [Fact]
        public void DestroyedTrafficIsSentBackAndReturnsWhole()
        {
            // NextCar selects the car that carries the Fire button, which the shots below need.
            StartRace(new string[0], "tap NextCar");
            NoSpawns();
            // A car wrecked by a light side hit brakes to a stop and is sent back; so is a car shot.
            Do("hold Gas", "wait 5", "release Gas");
            // Placed 1.8 to the side of the player after the gas is released, so the contact is a
            // side touch at a small speed difference.
            var car = Place(0, CarX + 1.8f, 15f, 60f);
            Do("wait 3");
            Assert.True(AtSpawnPoint(car.gameObject, TrafficMaster.instance.spawnPoints));
            // No respawn pop-up, so the side hit counted against the traffic car and not as a
            // player crash.
            Assert.Null(Find("RespawnPopup"));
            // Pool index 0 is placed again straight ahead, so the variable car refers to this shot
            // target too.
            Place(0, CarX, 40f, 60f);
            Do("hold Fire", "release Fire", "wait 2.5");
            Assert.True(AtSpawnPoint(car.gameObject, TrafficMaster.instance.spawnPoints));
            var obstacle = PlaceObstacle(0f, 60f);
            Do("hold Fire", "release Fire", "wait 2");
            Assert.True(AtSpawnPoint(obstacle, TrafficMaster.instance.obsSpawnPoints));
            // Spawned again from where it was sent back, as TrafficMaster spawns it.
            car.gameObject.SetActive(true);
            Do("wait 0.5");
            Assert.True(car.isCarAlive);
            Assert.True(car.overtakeModule.activeSelf);
            Assert.InRange(car.CurrentRawDrivingSpeed, 23.5f, 24.5f);
            Assert.False(car.fireParticle.activeSelf);
        }

        // ---------- Job 4: the HUD and its scores ----------

        [Fact]
        public void HudShowsSpeedDistanceAndEveryScoreOfATwoWayRace()
        {
            StartRace("tap TwoWays");
            NoSpawns();
            Do("hold Gas", "wait 5");
            // Two slow cars in the right lane at 30 and 42 ahead, overtaken one soon after the
            // other.
            Place(0, 2.5f, 30f, 40f);
            Place(1, 2.5f, 42f, 40f);
            Do("wait 2");
            Assert.Equal("2", TextOf("CloseOvertakes"));
            Assert.Equal("300", TextOf("OvertakesScore"));
            // The first overtake gives 100. The second, inside the combo timer, gives 200 (shown
            // in the pop-up), for a score of 300.
            Assert.Equal("+200", TextOf("ScorePopUp"));
            // Steers left into the oncoming lanes for 0.6 seconds, then drives straight for two
            // seconds.
            Do("tilt -0.5", "wait 0.6", "tilt 0", "wait 2");
            Assert.True(Int("OppositeDirScore") > 0);
            Assert.True(float.Parse(TextOf("OppositeDirTime")) > 0f);
            Assert.True(Int("HighSpeedScore") > 0);
            Assert.True(float.Parse(TextOf("HighSpeedTime")) > 0f);
            // The HUD speed may trail the car's real speed by up to 5, but never exceed it.
            Assert.InRange(Int("Speed"), Car.RealDrivingSpeed - 5f, Car.RealDrivingSpeed);
            Assert.Equal(Car.CurrentRealGear.ToString(), TextOf("Gear"));
            // The kilometre label is Distance divided by 1000 with two decimals. For example, 1234
            // gives "1.23", with a dot because Play sets the invariant culture.
            Assert.Equal((Int("Distance") / 1000f).ToString("f2"), TextOf("DistanceKm"));
            Assert.True(Int("DistanceScore") > 0 && Int("DistanceScore") <= Int("Distance"));
            // The total must be exactly the sum of the four part scores.
            Assert.Equal(Int("DistanceScore") + Int("OvertakesScore") + Int("HighSpeedScore") + Int("OppositeDirScore"), Int("TotalScore"));
            Assert.True(CoinsMaster.instance.coinsCollected > 0);
            // By the end of the waits the "+200" pop-up has been cleared.
            Assert.Equal(string.Empty, TextOf("ScorePopUp"));
        }

        [Fact]
        public void OvertakeComboGrowsWithinItsTimerAndStartsAgainAfterIt()
        {
            StartRace();
            NoSpawns();
            Do("hold Gas", "wait 5");
            Place(0, 2.5f, 30f, 40f);
            Place(1, -2.5f, 40f, 40f);
            Do("wait 2");
            Assert.Equal("300", TextOf("OvertakesScore"));
            // Waits the combo timer plus one second, so the next overtake starts a new combo.
            Do(Wait(GamePrefsContainer.instance.overtakeComboTimer + 1f));
            Place(2, 2.5f, 30f, 40f);
            Do("wait 2");
            // The third overtake only adds 100, giving 400, while the close-overtake count keeps
            // growing to 3.
            Assert.Equal("400", TextOf("OvertakesScore"));
            Assert.Equal("3", TextOf("CloseOvertakes"));
            // A new race starts its combo afresh, and only its own trackers listen.
            Do("tap Pause", "tap Restart", "wait 6");
            NoSpawns();
            Do("hold Gas", "wait 5");
            Place(0, 2.5f, 30f, 40f);
            Do("wait 1.5");
            Assert.Equal("+100", TextOf("ScorePopUp"));
            Assert.Equal("100", TextOf("OvertakesScore"));
            // Each of the two static events must hold exactly one listener. A listener left over
            // from the first race would make two and would also double the score above.
            foreach (var e in new[] { typeof(OvertakeTrigger).GetField("onOvertakeTrigger", Static), typeof(OppositeDirectionTrigger).GetField("onEnter", Static) })
                Assert.Single(((Delegate)e.GetValue(null)).GetInvocationList());
        }

        [Theory]
        [InlineData("tap TwoWays", 5f, true)]
        [InlineData("tap OneWay", 5f, false)]
        [InlineData("tap TwoWays", 1.5f, false)]
        public void OppositeLanesScoreOnlyInATwoWayGameAboveTheRequiredSpeed(string gameType, float gasSeconds, bool scores)
        {
            StartRace(gameType);
            NoSpawns();
            // Only the rows with five seconds of gas drive into the left lanes above the required
            // speed.
            Do("hold Gas", Wait(gasSeconds), "release Gas", "tilt -0.5", "wait 0.6", "tilt 0", "wait 1");
            Assert.Equal(scores, Int("OppositeDirScore") > 0);
            // Gas held longer than two seconds is what puts the car at or above
            // requiredSpeedOtherDirection; the rows use 5 and 1.5.
            Assert.Equal(gasSeconds > 2f, Car.RealDrivingSpeed >= GamePrefsContainer.instance.requiredSpeedOtherDirection);
        }

        // ---------- Job 5: crash, second chance, game over ----------

        [Fact]
        public void CrashOffersAPaidRespawnAndASecondCrashEndsTheRace()
        {
            // A locale whose decimal separator is a comma.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // One AdminCash tap, and paying the 500 respawn price later leaves cash at exactly 0.
            StartRace("tap AdminCash");
            NoSpawns();
            Do("hold Gas", "wait 6");
            Place(0, 0f, 40f, 50f);
            Until(() => Find("PayRespawn") != null);
            Assert.Equal("500", TextOf("RespawnPrice"));
            // Time stays stopped while the second-chance choice is shown.
            Assert.Equal(0f, Time.timeScale);
            Do("tap PayRespawn");
            Assert.Equal(0, Profile.userCash);
            Assert.Null(Find("RespawnPopup"));
            // The collider is off while the car blinks after respawning, and back on 2.5 seconds
            // later.
            Assert.False(Car.GetComponent<BoxCollider>().enabled);
            Do("wait 2.5");
            Assert.True(Car.GetComponent<BoxCollider>().enabled);
            Assert.True(RaceMaster.instance.IsGameOn && Int("Speed") > 100);
            // The tiles passed while the car blinked, its collider off, were recycled too.
            Do("wait 10");
            AssertRoadIsWhole();
            PlaceObstacle(0f, 40f);
            // The second crash stops the car dead, and no pop-up is offered again.
            Until(() => Car.RawDrivingSpeed == 0f);
            Assert.Null(Find("RespawnPopup"));
            Until(() => Find("GameOverPanel") != null);
            int score = RaceMaster.instance.TotalScore;
            Assert.Equal(score, Profile.highestScoreOneWay);
            // A long wait before reading the final panel's labels.
            Do("wait 60");
            // Expected with a dot even though the culture is de-DE, so the label must not follow
            // the locale's comma.
            Assert.Equal((RaceMaster.instance.DistanceTraveled / 1000f).ToString("f2", System.Globalization.CultureInfo.InvariantCulture), TextOf("TotalKm"));
            Assert.Equal(score.ToString(), TextOf("FinalScore"));
            Do("tap ToMenu", "wait 5");
            // The menu shows the new one-way best after returning from the race.
            Assert.Equal(score.ToString(), TextOf("BestOneWay"));
        }

        [Theory]
        [InlineData(499, "tap PayRespawn", 499, true)]
        [InlineData(0, "tap VideoRespawn", 100, true)]
        [InlineData(500, "tap GiveUp", 500, false)]
        [InlineData(500, "wait 3.5", 500, false)]
        public void SecondChanceTakesThePriceOrEndsTheRace(int cash, string choice, int cashAfter, bool goesOn)
        {
            // Rows: 499 cash is short of the price; a video respawn gives 100; giving up keeps the
            // cash; waiting 3.5 seconds runs the countdown out.
            StartRace();
            NoSpawns();
            Profile.userCash = cash;
            Do("hold Gas", "wait 6");
            Place(0, 0f, 40f, 50f);
            Until(() => Find("PayRespawn") != null);
            Do(choice);
            // Read right after the choice, because the collider is off only while the car blinks,
            // and the five-second wait below outlasts that.
            bool respawned = !Car.GetComponent<BoxCollider>().enabled;
            Do("wait 5");
            Assert.Equal(cashAfter, Profile.userCash);
            // The short-cash row ends here: the buy-cash screen and the choice both stay open with
            // time stopped.
            if (cash < GamePrefsContainer.instance.respawnPrice && choice == "tap PayRespawn")
            {
                // Short of cash: the buy-cash screen opens and the countdown waits for the player.
                Assert.NotNull(Find("BuyCashScreen"));
                Assert.NotNull(Find("PayRespawn"));
                Assert.Equal(0f, Time.timeScale);
                return;
            }
            // A video respawn needs a Resume tap before the race moves again.
            if (choice == "tap VideoRespawn") Do("tap Resume", "wait 1");
            // Running out of time ends the race once, as giving up does.
            Assert.Equal(goesOn ? 0 : 1, log.Count(m => m.Contains("Game over!")));
            Assert.Equal(goesOn, respawned);
            Assert.Equal(goesOn, RaceMaster.instance.IsGameOn && Car.RawDrivingSpeed > 0f);
            Assert.Equal(!goesOn, Find("GameOverPanel") != null);
        }

        [Theory]
        [InlineData(4f, false, false)]
        [InlineData(8f, false, true)]
        [InlineData(4f, true, true)]
        public void SpeedDifferenceAboveTheLimitOrAnOncomingCarMakesACrash(float gasSeconds, bool oncoming, bool crash)
        {
            // Rows: four seconds of gas against a same-way car gives no crash; eight seconds does;
            // four seconds against an oncoming car also crashes.
            StartRace("tap TwoWays");
            NoSpawns();
            Do("hold Gas", Wait(gasSeconds), "release Gas");
            var car = Place(0, CarX, 15f, 60f, oncoming);
            // Taken right after placing, before the hit, so it is the closing speed at contact.
            float difference = Math.Abs(Car.RealDrivingSpeed - 60f);
            Do("wait 2");
            Assert.Equal(crash, Find("RespawnPopup") != null);
            // For same-way cars the crash depends only on the difference exceeding
            // allowedMaximumOfSpeedDifference.
            if (!oncoming) Assert.Equal(crash, difference > GameDataContainer.instance.allowedMaximumOfSpeedDifference);
            // A plain hit only wrecks the traffic car; the player drives on.
            Assert.Equal(crash, car.isCarAlive);
            Assert.Equal(crash ? 0f : 1f, Time.timeScale);
        }

        [Fact]
        public void BestScoreOfTheModeIsKeptWhenHigher()
        {
            StartRace("tap OneWay");
            NoSpawns();
            // A best score set far above anything reachable must survive the race unchanged.
            Profile.highestScoreOneWay = 1000000;
            Do("hold Gas", "wait 6");
            PlaceObstacle(0f, 40f);
            Until(() => Find("PayRespawn") != null);
            Do("tap GiveUp", "wait 3");
            Assert.True(RaceMaster.instance.TotalScore > 0);
            Assert.Equal(1000000, Profile.highestScoreOneWay);
            // Only the one-way best is touched; the two-way best stays 0.
            Assert.Equal(0, Profile.highestScoreTwoWays);
        }

        // ---------- Job 6: pause and cameras ----------

        [Fact]
        public void PauseStopsTimeAndTheCameraCyclesItsThreeViewsFollowingTheCar()
        {
            StartRace();
            NoSpawns();
            Do("hold Gas", "wait 2", "tap Pause");
            Assert.NotNull(Find("Resume"));
            Assert.Null(Find("Pause"));
            // Distance and tile position are read during the pause, and both must stay the same
            // after two seconds.
            int distance = RaceMaster.instance.DistanceTraveled;
            float z = UnityEngine.Object.FindObjectOfType<TilesMaster>().tiles[0].transform.position.z;
            Do("wait 2");
            Assert.Equal(distance, RaceMaster.instance.DistanceTraveled);
            Assert.Equal(z, UnityEngine.Object.FindObjectOfType<TilesMaster>().tiles[0].transform.position.z);
            Do("tap Resume", "wait 1");
            Assert.NotNull(Find("Pause"));
            Assert.True(RaceMaster.instance.DistanceTraveled > distance);

            // The race opens with the top view, so the cycle runs front, rear, then top again.
            Assert.NotNull(Find("CamTop"));
            foreach (string view in new[] { "CamFront", "CamRear", "CamTop" })
            {
                // Steers the car sideways in each view (right for rear, left otherwise), so
                // following it shows up in the camera's x.
                Do("tap Camera", view == "CamRear" ? "tilt 0.5" : "tilt -0.5", "wait 1", "tilt 0", "wait 1");
                // Switching must leave exactly one CameraType in the scene.
                Assert.Single(UnityEngine.Object.FindObjectsOfType<global::CameraType>());
                Assert.NotNull(Find(view));
                // The front and rear views stay within 0.1 of the car's x; the top view stays at x
                // 0.
                if (view != "CamTop") Assert.InRange(Find(view).transform.position.x, CarX - 0.1f, CarX + 0.1f);
                else Assert.Equal(0f, Find(view).transform.position.x);
            }
        }

        // ---------- Job 7: the weapon car ----------

        [Fact]
        public void WeaponCarFiresInsteadOfNitroAndWaitsOutItsCooldown()
        {
            StartRace(new string[0], "tap NextCar");
            NoSpawns();
            Assert.NotNull(Find("Fire"));
            Assert.Null(Find("Nitro"));
            Do("hold Gas", "wait 2");
            // Two cars in line in front of the player, at 40 and 60 ahead.
            var first = Place(0, 0.1f, 40f, 60f);
            var second = Place(1, 0.1f, 60f, 60f);
            Do("hold Fire", "release Fire", "wait 1");
            // The first shot removes only the nearer car.
            Assert.False(first.gameObject.activeSelf);
            Assert.True(second.gameObject.activeSelf);
            // A press one second after the first shot does nothing, because the cooldown is still
            // running.
            Do("hold Fire", "release Fire", "wait 1.5");
            Assert.True(second.gameObject.activeSelf);
            Do("hold Fire", "release Fire", "wait 1.5");
            // A press 2.5 seconds after the first shot hits the second car, and the shooting never
            // counts as a player crash.
            Assert.False(second.gameObject.activeSelf);
            Assert.Null(Find("RespawnPopup"));
        }
    }
}
