/*
 * Registers one builder per scene name with the engine, and defines each builder. A builder
 * creates that scene's objects from scratch with the Build helpers and wires buttons to the
 * scripts' methods. The menu, garage and race builders start from Masters, whose ScenesMaster
 * supplies the scene-change callbacks their buttons use. The three loading scenes only get a
 * Loading object aimed at their target. Register also sets the physics layer rule for the
 * opposite-direction trigger.
 */
using System.Collections.Generic;
using Assets.Source.Containers;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.Master;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.Game.Components;
using Assets.Source.Game.Race;
using Assets.Source.Game.Scenes;
using Assets.Source.GarageSystem;
using Assets.Source.InputSystem.Components;
using Assets.Source.Memory;
using Assets.Source.Native;
using Assets.Source.TileControl.Master;
using Assets.Source.Timing;
using Assets.Source.UI;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using Assets.Source.UI.Loading.Base;
using Assets.Source.UI.Master;
using Assets.Source.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>A builder for each scene the scripts load, with its buttons wired as the scene wires them.</summary>
    public static class Scenes
    {
        /// <summary>
        /// Builders are stored by name and run later, when a scene loads. The three loading names
        /// share one builder, each with a different target.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("menu", Menu);
            Engine.RegisterScene("garage", Garage);
            Engine.RegisterScene("main", Race);
            Engine.RegisterScene("loadingMenu", () => Loading(BaseLoadingScreen.LOADING_TARGET.MENU_SCENE));
            Engine.RegisterScene("loadingGarage", () => Loading(BaseLoadingScreen.LOADING_TARGET.GARAGE_SCENE));
            Engine.RegisterScene("loadingRace", () => Loading(BaseLoadingScreen.LOADING_TARGET.RACE_SCENE));
            // The opposite-direction trigger meets only the player's car.
            for (int layer = 0; layer < 32; layer++)
                if (layer != Constants.LAYER_PLAYER_NUM) Physics.IgnoreLayerCollision(Constants.LAYER_OPP_DIR_NUM, layer);
        }

        /// <summary>What every playing scene holds.</summary>
        static ScenesMaster Masters()
        {
            // DataMaster receives the array Assets.Make filled, so it holds nothing useful if Make
            // has not run.
            Obj<DataMaster>("DataMaster").dataContainers = Assets.containers;
            Obj<AdsController>("AdsController");
            // ScenesMaster is returned so the caller can wire its load methods to scene-change
            // buttons.
            return Obj<ScenesMaster>("ScenesMaster");
        }

        /// <summary>
        /// Creates an AdsSpy set by when it starts, which ads event it uses and which ad type it
        /// concerns.
        /// </summary>
        static AdsSpy Spy(string name, Transform parent, AdsSpyStartEvent start, AdsEvents adsEvent, AdsTypes type)
        {
            var spy = Obj<AdsSpy>(name, parent);
            spy.spyStart = start;
            spy.adsEvent = adsEvent;
            spy.adsType = type;
            return spy;
        }

        static T Panel<T>(string name, Transform parent) where T : Component => Ui<T>(name, parent);

        /// <summary>
        /// The cash label is parented to the canvas, not to the CashPanel object it is assigned to.
        /// </summary>
        static void Cash(Transform canvas) => Panel<CashPanel>("CashPanel", canvas).cashText = Label("CashText", canvas);

        /// <summary>
        /// The FPS Text sits on the same object as its MemoryMaster.
        /// </summary>
        static void Fps(Transform canvas)
        {
            var fps = Panel<MemoryMaster>("Fps", canvas);
            fps.fpsText = fps.gameObject.AddComponent<Text>();
        }

        /// <summary>
        /// Builds the menu: SDK and ads objects, a hidden rate popup, panels for game type,
        /// location, pursuit and controls, quality and cash buttons, a garage button, and an
        /// inactive showroom road.
        /// </summary>
        static void Menu()
        {
            var scenes = Masters();
            var sdk = Obj("SDK");
            sdk.AddComponent<SDK>();
            sdk.AddComponent<InApps>();
            sdk.AddComponent<Subscriber>();
            // In the menu the banner spy starts on START with the NEW_SCENE event.
            Spy("BannerSpy", null, AdsSpyStartEvent.START, AdsEvents.NEW_SCENE, AdsTypes.BANNER_BOTTOM);
            Obj<AnalyticEventClearKeys>("AnalyticEventClearKeys");
            var canvas = Ui("Canvas", null).transform;

            var reward = Obj<RewardMaster>("RewardMaster");
            // The rate popup starts hidden. Its RateUs button calls RateUsClick and then hides the
            // popup again.
            reward.popup = Ui("RatePopup", canvas, false);
            Btn("RateUs", reward.popup.transform, () => { reward.RateUsClick(); reward.popup.SetActive(false); });

            Cash(canvas);
            var gameType = Panel<GameTypePanel>("GameTypePanel", canvas);
            gameType.highestScoreOneWayText = Label("BestOneWay", gameType.transform);
            gameType.highestScoreTwoWaysText = Label("BestTwoWays", gameType.transform);
            Btn("OneWay", gameType.transform, gameType.selectGameTypeOneWay);
            Btn("TwoWays", gameType.transform, gameType.selectGameTypeTwoWays);

            var location = Panel<LocationPanel>("LocationPanel", canvas);
            Btn("WorldA", location.transform, location.chooseLocationWorldA);
            Btn("WorldB", location.transform, location.chooseLocationWorldB);

            var pursuit = Panel<PolicePursuitTypePanel>("PolicePursuitTypePanel", canvas);
            pursuit.highestScoreFreePursuitText = Label("BestFreePursuit", pursuit.transform);
            pursuit.pursuitBetValueText = Label("BetValue", pursuit.transform);
            // The bet panel starts hidden and only MoneyPursuit shows it. NoPursuit and
            // FreePursuit hide it after selecting their mode, so switching away from money pursuit
            // closes the bets.
            var bets = Ui("BetPanel", pursuit.transform, false);
            var betMaster = bets.AddComponent<PursuitBetMaster>();
            betMaster.easyBtn = Btn("EasyBet", bets.transform, betMaster.SetEasyDifficluty);
            betMaster.mediumBtn = Btn("MediumBet", bets.transform, betMaster.SetMediumDifficluty);
            betMaster.hardBtn = Btn("HardBet", bets.transform, betMaster.SetHardDifficluty);
            Btn("NoPursuit", pursuit.transform, () => { pursuit.selectGameTypeWithoutPursuit(); bets.SetActive(false); });
            Btn("FreePursuit", pursuit.transform, () => { pursuit.selectGameTypeFreePursuit(); bets.SetActive(false); });
            Btn("MoneyPursuit", pursuit.transform, () => { pursuit.selectGameTypeMoneyPursuit(); bets.SetActive(true); });

            var controls = Panel<ChangeControlsPanel>("ChangeControlsPanel", canvas);
            Btn("Tilt", controls.transform, controls.switchControlTilt);
            Btn("Buttons", controls.transform, controls.switchControlButtons);
            Btn("AutoAccel", controls.transform, controls.switchControlAutoAcButtons);

            // The quality buttons write straight to the static SettingsDataContainer.instance.
            Btn("QualityLow", canvas, () => SettingsDataContainer.instance.QualityLevel = SettingsDataContainer.QUALITY_LEVEL.LOW);
            Btn("QualityMid", canvas, () => SettingsDataContainer.instance.QualityLevel = SettingsDataContainer.QUALITY_LEVEL.MID);
            Btn("QualityHigh", canvas, () => SettingsDataContainer.instance.QualityLevel = SettingsDataContainer.QUALITY_LEVEL.HIGH);
            Btn("AdminCash", canvas).gameObject.AddComponent<AdminGetEasyCash>();
            // BuyCash carries an InAppButton whose value is 10000.
            var buyCash = Btn("BuyCash", canvas).gameObject.AddComponent<InAppButton>();
            buyCash.value = 10000;
            Btn("WatchVideo", canvas).gameObject.AddComponent<AdsButtonChecker>();
            // Garage loads the garage scene and also carries an AnalyticClickEvent set to
            // onMmPlayBtnPress, with sendSceneName on.
            var garage = Btn("Garage", canvas, scenes.loadGarageScene).gameObject.AddComponent<AnalyticClickEvent>();
            garage.eventForSend = GameEvent.onMmPlayBtnPress;
            garage.sendSceneName = true;
            Fps(canvas);

            // The showroom road starts inactive and is the only garage object, with an empty
            // in-game list. Its TilesDriver gets two road pieces 90 units apart along z and an
            // empty wheel list.
            var showroom = Obj<HiddenObjectsManager>("Showroom");
            var road = Obj("ShowroomRoad", showroom.transform);
            road.SetActive(false);
            showroom.garageObj = new[] { road };
            showroom.ingameObj = new GameObject[0];
            var driver = road.AddComponent<TilesDriver>();
            driver.tiles = new[] { Obj("RoadPiece", road.transform).transform, Obj("RoadPiece", road.transform, 0f, 0f, 90f).transform };
            driver.wheels = new List<MenuWheelRotator>();
        }

        /// <summary>
        /// Builds the garage: car stand, follow camera, GarageMaster, a canvas with UiMaster, paint
        /// and add-cash panels, the purchase popup, and car and navigation buttons.
        /// </summary>
        static void Garage()
        {
            var scenes = Masters();
            var stand = Obj("CarStand", null, 0f, 0f, 5f);
            // The camera starts 3 up and 10 units behind the stand (z -5 against 5).
            // SmoothFollow's fields are private, so Set writes them by reflection.
            var camera = Tagged(Obj("GarageCamera", null, 0f, 3f, -5f), "MainCamera", 0);
            camera.AddComponent<Camera>();
            var follow = camera.AddComponent<SmoothFollow>();
            Set(follow, "target", stand.transform);
            Set(follow, "rotationDamping", 3f);
            Set(follow, "heightDamping", 2f);
            var garage = Obj<GarageMaster>("GarageMaster");
            garage.carStand = stand.transform;

            var canvas = Ui("Canvas", null).transform;
            // UiMaster uses the canvas object itself as its root panel.
            var uiMaster = canvas.gameObject.AddComponent<UiMaster>();
            uiMaster.rootPanel = canvas.gameObject;
            uiMaster.garagePanel = Ui("GaragePanel", canvas);
            // Both side panels start hidden, are typed PAINT and MISC, and are listed in
            // uiMaster.panels. Each has a close button that only deactivates it.
            var paint = Ui("PaintPanel", canvas, false).AddComponent<PaintPanel>();
            paint.panelType = BasePanel.PANEL_TYPE.PAINT;
            Btn("ClosePaint", paint.transform, () => paint.gameObject.SetActive(false));
            var addCash = Ui("AddCashPanel", canvas, false).AddComponent<AddCashPanel>();
            addCash.panelType = BasePanel.PANEL_TYPE.MISC;
            Btn("SmallCash", addCash.transform, addCash.requestSmallCash);
            Btn("MediumCash", addCash.transform, addCash.requestMediumCash);
            Btn("BigCash", addCash.transform, addCash.requestBigCash);
            Btn("CloseAddCash", addCash.transform, () => addCash.gameObject.SetActive(false));
            uiMaster.panels = new List<BasePanel> { paint, addCash };

            // The purchase popup's confirm and cancel buttons call GarageMaster, and GarageMaster
            // is handed the popup in turn.
            var popUp = Ui("PopUpPanel", canvas).AddComponent<PopUpPanel>();
            popUp.popUpMessageText = Label("PopUpMessage", popUp.transform, "");
            popUp.confirmButton = Btn("ConfirmPurchase", popUp.transform, garage.confirmPurchase);
            Btn("CancelPurchase", popUp.transform, garage.cancelPurchase);
            garage.popUpPanel = popUp;

            Cash(canvas);
            var panel = uiMaster.garagePanel.transform;
            // NextCar and PrevCar pass 1 and -1 to switchCar. Paint only activates the paint
            // panel.
            Btn("NextCar", panel, () => uiMaster.switchCar(1));
            Btn("PrevCar", panel, () => uiMaster.switchCar(-1));
            Btn("Paint", panel, () => paint.gameObject.SetActive(true));
            // Play calls startGame and carries an AnalyticClickEvent set to onGaragePlayBtnPress,
            // with the scene name.
            var play = Btn("Play", panel, uiMaster.startGame).gameObject.AddComponent<AnalyticClickEvent>();
            play.eventForSend = GameEvent.onGaragePlayBtnPress;
            play.sendSceneName = true;
            Btn("Menu", panel, scenes.loadMenuScene);
        }

        /// <summary>
        /// global::Loading names the Loading type in the global namespace, apart from this method
        /// of the same name. The indicator is an Image child.
        /// </summary>
        static void Loading(BaseLoadingScreen.LOADING_TARGET target)
        {
            var loading = Ui<global::Loading>("Loading", null);
            loading.loadingTarget = target;
            loading.loadingIndicatorObject = Ui<Image>("Indicator", loading.transform);
        }

        /// <summary>
        /// Builds the race: masters, the road and traffic spawning, disable and opposite-direction
        /// triggers, three cameras, input, and a HUD with dashboard, pause, game-over,
        /// money-pursuit and respawn panels, plus the police pursuit.
        /// </summary>
        static void Race()
        {
            var scenes = Masters();
            Obj<ContainerMaster>("ContainerMaster").trafficContainer = Obj("TrafficContainer").transform;
            Obj<CoinsMaster>("CoinsMaster");
            Obj<TimeMaster>("TimeMaster");
            // In the race the banner spy starts on START with the HIDE event.
            Spy("BannerSpy", null, AdsSpyStartEvent.START, AdsEvents.HIDE, AdsTypes.BANNER_BOTTOM);
            var hud = Ui("HUD", null).transform;
            var race = Obj<RaceMaster>("RaceMaster");
            // The screen cracks overlay starts hidden under the HUD.
            race.onScreenCracks = Ui("Cracks", hud, false);
            Obj<PlayerCreator>("PlayerCreator");
            var tiles = Obj<TilesMaster>("TilesMaster");
            tiles.tilesParent = Obj("Road").transform;

            var traffic = Obj<TrafficMaster>("TrafficMaster");
            // Negative lanes (-7.5, -2.5) get BackSpawnPoint and positive ones ForwardSpawnPoint,
            // all at z 200. Each lane also gets an obstacle spawn point at z 210. Both lists are
            // appended in lane order, left to right, and must already exist on TrafficMaster.
            float[] lanes = { -7.5f, -2.5f, 2.5f, 7.5f };
            foreach (float x in lanes)
            {
                var point = Obj(x < 0f ? "BackSpawnPoint" : "ForwardSpawnPoint", traffic.transform, x, 0f, 200f);
                if (x < 0f) point.AddComponent<BackSpawnPoint>();
                else point.AddComponent<ForwardSpawnPoint>();
                traffic.spawnPoints.Add(point.transform);
                traffic.obsSpawnPoints.Add(Obj("ObstacleSpawnPoint", traffic.transform, x, 0f, 210f).transform);
            }
            traffic.spawnZone = Obj<SpawnZone>("SpawnZone", traffic.transform, 0f, 0f, 200f);
            traffic.obsSpawnZone = Obj<SpawnZone>("ObstacleSpawnZone", traffic.transform, 0f, 0f, 210f);
            // The disable triggers stand 20 behind the origin and 330 ahead. Each is 40 wide,
            // spanning x -20 to 20, which covers all four lanes.
            Box(Obj<DisableTrigger>("DisableBehind", null, 0f, 1f, -20f).gameObject, Vector3.zero, new Vector3(40f, 10f, 2f), true);
            Box(Obj<DisableTrigger>("DisableAhead", null, 0f, 1f, 330f).gameObject, Vector3.zero, new Vector3(40f, 10f, 2f), true);
            // Centred at x -5.75 and 8.5 wide, the box spans x -10 to -1.5. It covers the lanes at
            // -7.5 and -2.5 but not the positive ones.
            var opposite = Obj<OppositeDirectionTrigger>("OppositeDirectionTrigger", null, -5.75f, 1f, 10f);
            Box(opposite.gameObject, Vector3.zero, new Vector3(8.5f, 4f, 12f), true);

            // All three cameras are tagged MainCamera and start with their CameraType disabled.
            // The Camera button calls SwitchCameraView.
            var cameras = Obj<CameraManager>("CameraManager");
            cameras.camArray = new[] { Camera("CamTop", SettingsDataContainer.CAMERA_VIEW.UPTODOWN, 0f, 30f, 10f),
                                       Camera("CamFront", SettingsDataContainer.CAMERA_VIEW.FRONT, 0f, 1.4f, 12.6f),
                                       Camera("CamRear", SettingsDataContainer.CAMERA_VIEW.REAR, 0f, 3f, 2f) };
            Btn("Camera", hud, cameras.SwitchCameraView);

            var input = Obj<InputMaster>("InputMaster");
            input.controlsPanel = Ui("Controls", hud).transform;
            // Nitro gets an Image and a slider with a maximum of 100. The controls panel made here
            // is also given to UiRaceMaster below.
            input.nitroButton = Ui<NitroButton>("Nitro", hud);
            input.nitroButton.gameObject.AddComponent<Image>();
            input.nitroButton.nitroSlider = Ui<Slider>("NitroSlider", hud);
            input.nitroButton.nitroSlider.maxValue = 100f;
            input.fireButton = Ui<UIButton>("Fire", hud);

            var ui = hud.gameObject.AddComponent<UiRaceMaster>();
            ui.dashboardPanel = Ui("Dashboard", hud);
            ui.controlsPanel = input.controlsPanel.gameObject;
            var dash = ui.dashboardPanel.transform;
            ui.speedText = Label("Speed", dash);
            ui.gear = Label("Gear", dash);
            ui.distanceText = Label("Distance", dash);
            // DistanceKm's DistanceToFloat is pointed at the Distance label through oldText.
            Label("DistanceKm", dash).gameObject.AddComponent<DistanceToFloat>().oldText = ui.distanceText;
            ui.distanceScoreText = Label("DistanceScore", dash);
            ui.closeOvertakes = Label("CloseOvertakes", dash);
            ui.overtakesScore = Label("OvertakesScore", dash);
            ui.highSpeedScoreText = Label("HighSpeedScore", dash);
            ui.highSpeedTimePanel = Ui("HighSpeedPanel", dash, false);
            ui.highSpeedTimeText = Label("HighSpeedTime", ui.highSpeedTimePanel.transform);
            ui.oppositeDirScore = Label("OppositeDirScore", dash);
            ui.oppositeDirTime = Label("OppositeDirTime", dash);
            ui.totalScoreText = Label("TotalScore", dash);
            var scorePopUp = Label("ScorePopUp", hud, "");
            // ScorePopUp's scoreText is the label on its own object.
            scorePopUp.gameObject.AddComponent<ScorePopUp>().scoreText = scorePopUp;
            Fps(hud);

            // Pause and Resume both call setPause. The pause menu starts hidden and gets the
            // after-race buttons with pause analytics.
            ui.pauseMenuButton = Btn("Pause", hud, ui.setPause).gameObject;
            ui.pauseMenuPanel = Ui("PauseMenu", hud, false);
            Btn("Resume", ui.pauseMenuPanel.transform, ui.setPause);
            AfterRaceButtons(ui.pauseMenuPanel.transform, scenes, false);

            ui.gameOverPanel = Ui("GameOverPanel", hud, false);
            // GameOverScreen sits on the panel it points to. The final score gets a
            // CounterAnimation with a 0.02 timeout, and a VideoSpy under the panel starts on
            // ENABLE.
            var over = ui.gameOverPanel.AddComponent<GameOverScreen>();
            over.gameOverPanel = ui.gameOverPanel;
            over.finalScoreText = Label("FinalScore", ui.gameOverPanel.transform);
            over.finalScoreText.gameObject.AddComponent<CounterAnimation>().animationTimeout = 0.02f;
            over.totalDistanceText = Label("TotalKm", ui.gameOverPanel.transform);
            over.totalDistanceText.gameObject.AddComponent<TotalDistanceToKM>();
            AfterRaceButtons(ui.gameOverPanel.transform, scenes, true);
            Spy("VideoSpy", ui.gameOverPanel.transform, AdsSpyStartEvent.ENABLE, AdsEvents.GAMEPLAY, AdsTypes.VIDEO);
            // The won and lost money-pursuit panels are built the same way by MoneyPanel.
            ui.winMoneyPursuitPanel = MoneyPanel("MoneyWonPanel", hud, scenes);
            ui.gameOverMoneyPursuitPanel = MoneyPanel("MoneyLostPanel", hud, scenes);

            // The respawn popup starts hidden, is handed to RaceMaster and is linked to the
            // UiRaceMaster. Its buy-cash screen also starts hidden.
            var popup = Ui("RespawnPopup", hud, false).AddComponent<Popup>();
            race.popupWindow = popup.gameObject;
            popup.uiracemaster = ui;
            popup.questForm = Ui("QuestForm", popup.transform);
            popup.counterSlider = Ui<Slider>("RespawnTimer", popup.questForm.transform);
            popup.priceText = Label("RespawnPrice", popup.questForm.transform);
            Btn("PayRespawn", popup.questForm.transform, popup.ResumeGameBtn);
            Btn("VideoRespawn", popup.questForm.transform, popup.ResumeVideoBtn).gameObject.AddComponent<AdsButtonChecker>();
            Btn("GiveUp", popup.questForm.transform, popup.GameOverBtn);
            popup.buyCashScreen = Ui("BuyCashScreen", popup.transform, false);
            Btn("BuyCash", popup.buyCashScreen.transform).gameObject.AddComponent<InAppButton>().value = 10000;

            // The police object has an AudioSource and a 3 by 2 by 6 trigger box. Its pursuit
            // slider (maximum 100) and caught image start hidden, and its text starts empty.
            var police = Obj<PursuitMaster>("Police");
            police.gameObject.AddComponent<AudioSource>();
            Box(police.gameObject, Vector3.zero, new Vector3(3f, 2f, 6f), true);
            police.pursuitSlider = Ui<Slider>("PursuitSlider", hud);
            police.pursuitSlider.maxValue = 100f;
            police.pursuitSlider.gameObject.SetActive(false);
            police.gameoverText = Label("PursuitText", hud, "");
            police.gameoverImage = Ui<Image>("CaughtImage", hud);
            police.gameoverImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Adds a MainCamera-tagged camera at the given world position, with its CameraType set to
        /// the view and disabled.
        /// </summary>
        static GameObject Camera(string name, SettingsDataContainer.CAMERA_VIEW view, float x, float y, float z)
        {
            var cam = Tagged(Obj(name, null, x, y, z), "MainCamera", 0);
            cam.AddComponent<UnityEngine.Camera>();
            var type = cam.AddComponent<CameraType>();
            type.cameraView = view;
            type.enabled = false;
            return cam;
        }

        /// <summary>
        /// Adds Restart, ToGarage and ToMenu, wired to ScenesMaster. After a crash only Restart
        /// gets AnalyticEventRestartAfterCrash. Otherwise Restart and ToGarage get pause click
        /// events. ToMenu never gets an analytics component.
        /// </summary>
        static void AfterRaceButtons(Transform panel, ScenesMaster scenes, bool afterCrash)
        {
            var restart = Btn("Restart", panel, scenes.loadRaceScene).gameObject;
            var toGarage = Btn("ToGarage", panel, scenes.loadGarageScene).gameObject;
            Btn("ToMenu", panel, scenes.loadMenuScene);
            if (afterCrash)
            {
                restart.AddComponent<AnalyticEventRestartAfterCrash>();
                return;
            }
            restart.AddComponent<AnalyticClickEvent>().eventForSend = GameEvent.onGamePauseRestartBtnPress;
            toGarage.AddComponent<AnalyticClickEvent>().eventForSend = GameEvent.onGamePauseGarageBtnPress;
        }

        /// <summary>
        /// Builds a hidden panel whose MoneyPursuitGameOverPanel labels are its children, adds the
        /// after-crash buttons, and returns the panel object.
        /// </summary>
        static GameObject MoneyPanel(string name, Transform hud, ScenesMaster scenes)
        {
            var panel = Ui(name, hud, false);
            var money = panel.AddComponent<MoneyPursuitGameOverPanel>();
            money.totalDistanceText = Label("TotalDistance", panel.transform);
            money.closeOvertakesCount = Label("OvertakesCount", panel.transform);
            money.totalCashRewardText = Label("CashReward", panel.transform);
            money.coinsCollected = Label("CoinsCollected", panel.transform);
            money.coinsCashText = Label("CoinsCash", panel.transform);
            AfterRaceButtons(panel.transform, scenes, true);
            return panel;
        }
    }
}
