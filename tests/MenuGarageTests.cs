/*
 * Plays the game from its menu through the garage and race scenes by passing scripted steps to Do,
 * such as taps and holds on named objects and waits in seconds. After each step it checks the
 * active scene name, objects found by name, shown texts and the fields of the
 * ProfileDataContainer, GameDataContainer and CarsResourcesContainer singletons. Tests often set
 * up a case by writing profile fields such as the cash directly before tapping. Helpers chain the
 * common steps: ToRace passes both loading scenes into the race, CrashAndGiveUp ends a running
 * race, and NextStart quits and launches again so a test can see what a restart keeps.
 */
using System.Linq;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using Assets.Source.UI.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Menu, garage, scene flow and saved progress, played from the menu.</summary>
    public class MenuGarageTests : Play
    {
        static string Scene => SceneManager.GetActiveScene().name;
        static ProfileDataContainer Profile => ProfileDataContainer.instance;
        /// <summary>
        /// Expected paint colors: Orange is paint slot 0, the color a freshly chosen Tank shows in
        /// the menu, and Blue is slot 1, as the garage tests check.
        /// </summary>
        static Color Orange => new Color(1f, 0.3f, 0f);
        static Color Blue => new Color(0f, 0.3f, 1f);

        /// <summary>
        /// From the menu, each 5 s wait lets loadingGarage and then loadingRace hand over to the
        /// garage and main scenes; the scene-flow test shows that a loading scene lasts longer than
        /// 0.1 s but is done within 5 s.
        /// </summary>
        void ToRace() => Do("tap Garage", "wait 5", "tap Play", "wait 5");

        /// <summary>An obstacle on the player's car: the crash opens the second-chance popup, GiveUp ends the race.</summary>
        void CrashAndGiveUp()
        {
            // The first traffic obstacle is spawned exactly at the player's car, so the two
            // overlap at once. 0.1 s is enough for the second-chance popup to offer GiveUp, and
            // the 3 s wait lets the race end before the caller reads the score or taps ToMenu.
            Object.Instantiate(Example.Assets.traffic.trafficObstacles[0], Find("PlayerVehicle").transform.position, Quaternion.identity);
            Do("wait 0.1", "tap GiveUp", "wait 3");
        }

        /// <summary>
        /// Finds the body material by its instance name, with the (Instance) suffix Unity gives to
        /// materials copied through Renderer.materials, and reads its _BaseColor; First throws if
        /// the car has no such material, which fails the test.
        /// </summary>
        static Color BodyColor(GameObject car) =>
            car.GetComponentInChildren<MeshRenderer>().materials.First(m => m.name == "BodyMeshColor (Instance)").GetColor("_BaseColor");

        /// <summary>
        /// The paint index picks which PaintSlotButton is read; an active lock image means that
        /// paint has not been bought yet.
        /// </summary>
        static bool Locked(int paint) => Find("PaintSlotButton", paint).GetComponent<PaintButton>().lockImage.activeSelf;

        void NextStart()
        {
            // Quit followed by Launch starts the game over, so whatever the following asserts
            // still see must have been kept across the restart.
            Engine.Quit();
            Launch();
        }

        #region Scene flow
        [Fact]
        public void GarageMenuAndPauseButtonsGoThroughTheLoadingScenes()
        {
            // Garage, Play, Restart, ToGarage and ToMenu must each pass through their own loading
            // scene, which is still active after 0.1 s and gone after 5 s.
            Do("tap Garage");
            Assert.Equal("loadingGarage", Scene);
            Do("wait 0.1");
            Assert.Equal("loadingGarage", Scene);
            Do("wait 5");
            Assert.Equal("garage", Scene);
            Do("tap Play");
            Assert.Equal("loadingRace", Scene);
            Do("wait 5", "tap Pause", "tap Restart");
            Assert.Equal("loadingRace", Scene);
            // Restarting from the pause menu must already have restored normal time while the race
            // is still loading.
            Assert.Equal(1f, Time.timeScale);
            Do("wait 5");
            Assert.Equal("main", Scene);
            Assert.NotNull(Find("Pause"));
            Do("tap Pause", "tap ToGarage");
            Assert.Equal("loadingGarage", Scene);
            Do("wait 5", "tap Play", "wait 5", "tap Pause", "tap ToMenu");
            Assert.Equal("loadingMenu", Scene);
            Do("wait 5");
            Assert.Equal("menu", Scene);
        }

        [Fact]
        public void ShowroomRoadMovesWithTheChosenCarWhoseWheelsSpinOnlyInTheMenu()
        {
            // In the garage NextCar picks the Tank. Back in the menu, the showroom shows its clone
            // in the default orange paint with six wheel rotators, three of them on the right.
            Do("tap Garage", "wait 5", "tap NextCar", "tap Menu", "wait 5");
            Assert.Equal("menu", Scene);
            Assert.NotNull(Find("ShowroomRoad"));
            var car = Find("Tank(Clone)");
            Assert.True(BodyColor(car) == Orange);
            var wheels = car.GetComponentsInChildren<MenuWheelRotator>();
            Assert.Equal(6, wheels.Length);
            Assert.Equal(3, wheels.Count(w => w.isRightWheel));
            var road = Find("ShowroomRoad").transform;
            float z = road.GetChild(0).position.z;
            Quaternion spin = wheels[0].transform.localRotation;
            Do("wait 1");
            // Within 1 s the first road piece must move more than 5 units toward negative z, and a
            // wheel's local rotation must change.
            Assert.True(road.GetChild(0).position.z < z - 5f);
            Assert.False(wheels[0].transform.localRotation == spin);
            Do("wait 30");
            // Moving at more than 5 units a second for 31 s, a piece that was never moved back
            // would be over 155 units away, so these ±90 bounds require both pieces to be brought
            // back along the road.
            Assert.All(new[] { 0, 1 }, i => Assert.InRange(road.GetChild(i).position.z, -90f, 90f));
            Do("tap Garage", "wait 5");
            // The showroom road exists only in the menu; neither the garage nor the race scene may
            // have it.
            Assert.Null(Find("ShowroomRoad"));
            Do("tap Play", "wait 5");
            Assert.Null(Find("ShowroomRoad"));
        }

        [Theory]
        [InlineData("menu", true)]
        [InlineData("main", false)]
        public void HiddenObjectsShowGarageObjectsInShowroomScenesAndInGameObjectsElsewhere(string scene, bool showroom)
        {
            if (scene == "main") ToRace();
            // The holder stays inactive while the manager's arrays are filled, so the manager is
            // enabled only after both arrays are set at 712.
            var holder = new GameObject("Hidden");
            holder.SetActive(false);
            var hidden = holder.AddComponent<HiddenObjectsManager>();
            var garageObj = new GameObject("GarageOnly");
            var ingameObj = new GameObject("InGameOnly");
            garageObj.SetActive(false);
            ingameObj.SetActive(false);
            hidden.garageObj = new[] { garageObj };
            hidden.ingameObj = new[] { ingameObj };
            holder.SetActive(true);
            Do("wait 0.1");
            Assert.Equal(showroom, garageObj != null && garageObj.activeSelf);
            Assert.Equal(!showroom, ingameObj != null && ingameObj.activeSelf);
            // The objects meant for the other kind of scene are destroyed rather than just hidden,
            // which makes them compare equal to null.
            Assert.True(showroom ? ingameObj == null : garageObj == null);
        }
        #endregion

        #region Menu choices
        [Fact]
        public void MenuChoicesReachTheRace()
        {
            // Two AdminCash taps bring the shown cash to 1000, which is enough for the easy bet
            // that BetValue then shows. The other taps pick two-way traffic, world B, money
            // pursuit, the Buttons controls and high quality.
            Do("tap AdminCash", "tap AdminCash", "tap TwoWays", "tap WorldB", "tap MoneyPursuit", "tap EasyBet",
               "tap Buttons", "tap QualityHigh", "wait 0.1");
            Assert.Equal("1000", TextOf("CashText"));
            Assert.Equal("1000", TextOf("BetValue"));
            ToRace();
            var game = GameDataContainer.instance;
            // Each menu choice must reach the race: the pursuit mode and bet in GameDataContainer,
            // police plus an opposite-direction trigger, desert tiles for world B, the buttons
            // control prefab, and quality level 5 for High.
            Assert.Equal(GameDataContainer.POLICE_PUSUIT.MONEY_PURSUIT, game.policePursuit);
            Assert.Equal(GameDataContainer.PUSUIT_DIFFICULTY.EASY, game.pursuitDifficulty);
            Assert.Equal(1000, game.pursuitBetValue);
            Assert.NotNull(Find("Police"));
            Assert.NotNull(Find("OppositeDirectionTrigger"));
            Assert.NotEmpty(Object.FindObjectsOfType<Assets.Source.TileControl.Tiles.DesertTile>());
            Assert.Empty(Object.FindObjectsOfType<Assets.Source.TileControl.Tiles.GrassTile>());
            Assert.NotNull(Find("ButtonsControls(Clone)"));
            Assert.Equal(5, QualitySettings.GetQualityLevel());
        }

        [Fact]
        public void GameTypeLocationAndPursuitButtonsSetTheRace()
        {
            // A later tap in the same group replaces an earlier one, so OneWay, WorldA and
            // NoPursuit win: no opposite-direction trigger, grass tiles only and no police.
            Do("tap TwoWays", "tap WorldB", "tap FreePursuit", "tap OneWay", "tap WorldA", "tap NoPursuit");
            ToRace();
            Assert.Null(Find("OppositeDirectionTrigger"));
            Assert.Empty(Object.FindObjectsOfType<Assets.Source.TileControl.Tiles.DesertTile>());
            Assert.NotEmpty(Object.FindObjectsOfType<Assets.Source.TileControl.Tiles.GrassTile>());
            Assert.Null(Find("Police"));
        }

        [Fact]
        public void QualityButtonsSetTheLevel()
        {
            // QualityMid maps to level 2 and QualityLow to 0; High gives 5 in
            // MenuChoicesReachTheRace.
            Do("tap QualityHigh", "tap QualityMid");
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Do("tap QualityLow");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
        }

        [Theory]
        [InlineData(999, false, false, false)]
        [InlineData(1000, true, false, false)]
        [InlineData(2500, true, true, false)]
        [InlineData(5000, true, true, true)]
        public void BetsAboveTheCashAreDisabled(int cash, bool easy, bool medium, bool hard)
        {
            Profile.userCash = cash;
            Do("tap MoneyPursuit");
            Assert.Equal(easy, Find("EasyBet").GetComponent<Button>().interactable);
            Assert.Equal(medium, Find("MediumBet").GetComponent<Button>().interactable);
            Assert.Equal(hard, Find("HardBet").GetComponent<Button>().interactable);
            Do("tap HardBet", "wait 0.1");
            Assert.Equal(hard ? "5000" : "0", TextOf("BetValue"));
            Assert.Equal(hard ? GameDataContainer.PUSUIT_DIFFICULTY.HARD : GameDataContainer.PUSUIT_DIFFICULTY.EASY,
                         GameDataContainer.instance.pursuitDifficulty);
        }

        [Theory]
        [InlineData("OneWay", "BestOneWay")]
        [InlineData("TwoWays", "BestTwoWays")]
        [InlineData("FreePursuit", "BestFreePursuit")]
        public void TheMenuShowsEachModesBestScoreAndTheCash(string mode, string shown)
        {
            Do("tap " + mode);
            ToRace();
            Do("hold Gas", "wait 3");
            CrashAndGiveUp();
            // Holding Gas for 3 s must earn a positive score, read after the race has ended.
            int score = Assets.Source.Game.Race.RaceMaster.instance.TotalScore;
            Assert.True(score > 0);
            // The cash is changed after the race, so the menu must read the profile again when it
            // loads.
            Profile.userCash = 4321;
            Do("tap ToMenu", "wait 5");
            // Only the best score of the mode just played may equal the race score; the other two
            // must still read 0.
            foreach (string best in new[] { "BestOneWay", "BestTwoWays", "BestFreePursuit" })
                Assert.Equal(best == shown ? score.ToString() : "0", TextOf(best));
            Assert.Equal("4321", TextOf("CashText"));
        }
        #endregion

        #region Garage
        [Fact]
        public void GarageSellsALockedPaintAndTheRaceBuildsTheChoice()
        {
            Do("tap Garage", "wait 5", "tap NextCar", "tap Paint", "wait 0.2");
            Assert.True(Find("Tank").activeSelf);
            Assert.True(Find("PaintSlotButton", 1).GetComponent<Button>().colors.normalColor == Blue);
            Assert.True(Locked(1));
            Do("tap PaintSlotButton 1");
            Assert.Equal("Do you really want to buy paint for 1500?!", TextOf("PopUpMessage"));
            Do("tap ConfirmPurchase");
            // With the cash short, the message carries the missing amount between > and <, here
            // the full price 1500 because the cash is 0.
            Assert.Contains(">1500<", TextOf("PopUpMessage"));
            Do("tap ConfirmAddCash", "tap SmallCash", "tap CloseAddCash", "tap PaintSlotButton 1", "tap ConfirmPurchase", "wait 0.2");
            // The starting cash is 0: SmallCash adds 10000 and the paint costs 1500, so 0 + 10000
            // − 1500 = 8500.
            Assert.Equal("8500", TextOf("CashText"));
            Assert.False(Locked(1));
            Assert.True(BodyColor(Find("Tank")) == Blue);
            // The race builds the chosen Tank, recognized by its WeaponMaster, with the bought
            // blue paint.
            Do("tap Play", "wait 5");
            var car = Find("PlayerVehicle");
            Assert.NotNull(car.GetComponent<WeaponMaster>());
            Assert.True(BodyColor(car) == Blue);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ALockedCarIsShownButNotChosen(bool tankUnlocked)
        {
            // Slot 1 is the Tank. The garage shows the Coupe first, and NextCar cycles Coupe,
            // Tank, Coupe.
            CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked = tankUnlocked;
            Do("tap Garage", "wait 5");
            Assert.True(Find("Coupe").activeSelf);
            Assert.Null(Find("Tank"));
            Do("tap NextCar");
            Assert.Null(Find("Coupe"));
            Assert.True(Find("Tank").activeSelf);
            // Browsing to a locked car leaves the chosen index at 0. The race at the end is built
            // from the last unlocked car browsed, so the Tank arrives only when it is unlocked.
            Assert.Equal(tankUnlocked ? 1 : 0, Profile.carIndex);
            Do("tap NextCar");
            Assert.True(Find("Coupe").activeSelf);
            Do("tap NextCar", "tap Play", "wait 5");
            Assert.Equal(tankUnlocked, Find("PlayerVehicle").GetComponent<WeaponMaster>() != null);
        }

        [Fact]
        public void PaintsApplyOrAskAndTheAddCashPopUpTellsWhatIsMissing()
        {
            Profile.userCash = 1500;
            Do("tap Garage", "wait 5", "tap Paint", "wait 0.2");
            // Slot 0 is orange and already unlocked; slot 1 (blue) and slot 2 (black) start
            // locked.
            Assert.True(Find("PaintSlotButton", 0).GetComponent<Button>().colors.normalColor == Orange);
            Assert.True(Find("PaintSlotButton", 2).GetComponent<Button>().colors.normalColor == Color.black);
            Assert.Equal(new[] { false, true, true }, new[] { Locked(0), Locked(1), Locked(2) });
            // A cancelled offer buys nothing; cash equal to the price is enough.
            Do("tap PaintSlotButton 1", "tap CancelPurchase");
            Assert.Null(Find("PopUpPanel"));
            Assert.Equal(1500, Profile.userCash);
            // 1500 − 1500 leaves 0, and the bought paint also becomes the chosen color, index 1.
            Do("tap PaintSlotButton 1", "tap ConfirmPurchase", "wait 0.2");
            Assert.Equal(0, Profile.userCash);
            Assert.False(Locked(1));
            Assert.Equal(1, Profile.colorIndex);
            // An unlocked paint is applied at once.
            Do("tap PaintSlotButton 0");
            Assert.Null(Find("PopUpPanel"));
            Assert.Equal(0, Profile.colorIndex);
            Assert.True(BodyColor(Find("Coupe")) == Orange);
            Assert.Equal("PaintOrange", CarsResourcesContainer.instance.vehicleCreator.paintResourceName);
            // Short of cash: the pop-up tells the missing amount; cancelled, a new failure asks again.
            Profile.userCash = 5000;
            // With 5000 cash the message names 15000 missing, so paint 2 costs 5000 + 15000 =
            // 20000.
            Do("tap PaintSlotButton 2", "tap ConfirmPurchase");
            Assert.Contains(">15000<", TextOf("PopUpMessage"));
            Assert.True(Locked(2));
            Do("tap CancelAddCash", "wait 0.1");
            Assert.Null(Find("PopUpAddCash"));
            Assert.Null(Find("AddCashPanel"));
            Do("tap PaintSlotButton 2", "tap ConfirmPurchase", "tap ConfirmAddCash", "wait 0.1");
            Assert.Null(Find("PopUpAddCash"));
            Assert.NotNull(Find("AddCashPanel"));
            Do("tap SmallCash", "tap MediumCash", "tap BigCash");
            // SmallCash, MediumCash and BigCash add 10000, 50000 and 120000 on top of the 5000,
            // and buying cash leaves the paint choice unchanged.
            Assert.Equal(5000 + 10000 + 50000 + 120000, Profile.userCash);
            Assert.Equal(0, Profile.colorIndex);
        }
        #endregion

        #region Saved progress
        [Fact]
        public void ProgressIsThereAtTheNextStart()
        {
            Profile.userCash = 3000;
            // With 3000 cash, MediumBet (2500) is allowed, and buying paint 1 for 1500 leaves the
            // 1500 checked after the restart; the bet stays at 2500 even though FreePursuit is
            // tapped after it.
            Do("tap TwoWays", "tap WorldB", "tap MoneyPursuit", "tap MediumBet", "tap FreePursuit", "tap Garage", "wait 5", "tap NextCar", "tap Paint",
               "tap PaintSlotButton 1", "tap ConfirmPurchase");
            // These are written straight to the profile. After the restart they must appear as the
            // second wheel set in the garage, OffroadWheels in the race and 777 in the menu.
            Profile.wheelsIndex = 1;
            Profile.highestScoreOneWay = 777;
            NextStart();
            Do("wait 0.2");
            Assert.Equal("1500", TextOf("CashText"));
            Assert.Equal("2500", TextOf("BetValue"));
            Assert.Equal("777", TextOf("BestOneWay"));
            var game = GameDataContainer.instance;
            Assert.Equal(GameDataContainer.GAME_TYPE.TWO_WAYS, game.gameType);
            Assert.Equal(GameDataContainer.WORLD_TYPE.WORLD_B, game.worldType);
            Assert.Equal(GameDataContainer.POLICE_PUSUIT.FREE_PURSUIT, game.policePursuit);
            Assert.Equal(GameDataContainer.PUSUIT_DIFFICULTY.MEDIUM, game.pursuitDifficulty);
            Do("tap Garage", "wait 5", "tap Paint", "wait 0.2");
            Assert.True(Find("Tank").activeSelf);
            Assert.True(BodyColor(Find("Tank")) == Blue);
            Assert.False(Locked(1));
            Assert.True(Locked(2));
            Assert.True(Find("Tank").GetComponent<GarageCar>().wheelsFL[1].activeSelf);
            Do("tap Play", "wait 5");
            var car = Find("PlayerVehicle");
            Assert.NotNull(car.GetComponent<WeaponMaster>());
            Assert.True(BodyColor(car) == Blue);
            Assert.Equal("OffroadWheels", CarsResourcesContainer.instance.vehicleCreator.wheelResourceName);
            Assert.NotEmpty(Object.FindObjectsOfType<Assets.Source.TileControl.Tiles.DesertTile>());
        }

        [Fact]
        public void RatePopupOpensEveryThirdStartUntilRateUsPaysOnce()
        {
            // Starts count from 0. The popup must open at starts 2 and 5, every third start, and
            // tapping RateUs during start 5 keeps it closed at start 8.
            bool[] popup = new bool[9];
            for (int start = 0; start < 9; start++)
            {
                if (start > 0) NextStart();
                Do("wait 0.1");
                popup[start] = Find("RatePopup") != null;
                if (start == 5) Do("tap RateUs", "wait 0.1");
            }
            Assert.Equal(new[] { false, false, true, false, false, true, false, false, false }, popup);
            Assert.Equal("300", TextOf("CashText"));
        }
        #endregion
    }
}
