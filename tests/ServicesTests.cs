/*
 * Plays the game through scripted commands handed to Do ("tap", "hold", "release", "tilt",
 * "wait"), then checks objects found by name, singleton state and the lines gathered in log.
 * ToRace and CaughtSoon are the shared entry steps: the first goes from the menu through the
 * garage into a race and turns the traffic spawner off, the second cuts the wait until the
 * game-over panel appears. Police, Meter and Cash are expression-bodied, so each access looks the
 * object up again. Tests that change a global switch (the Heyzap no-fill flag, Engine.frameTime)
 * set it back in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.Game.Race;
using Assets.Source.Timing;
using Assets.Source.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Police pursuit, ads, analytics, in-app purchases and the small parts, played.</summary>
    public class ServicesTests : Play
    {
        /// <summary>From the menu, after the given commands, into the race, with no traffic on the road.</summary>
        void ToRace(params string[] menu)
        {
            // The caller's commands run first, so a mode or bet is already chosen when Garage and
            // Play are tapped.
            Do(menu);
            Do("tap Garage", "wait 5", "tap Play", "wait 5");
            // Switched off only after the waits, once the race scene's TrafficMaster instance is
            // in place.
            TrafficMaster.instance.enabled = false;
        }

        /// <summary>The police catch the slow car within seconds (the meter moves ten times faster).</summary>
        void CaughtSoon()
        {
            Police.changeStep = 1f;
            // Polls in one-second steps for at most 30 seconds and stops once GameOverPanel
            // exists; if it never appears, the loop simply ends and the caller's next assertion
            // fails.
            for (int i = 0; i < 30 && Find("GameOverPanel") == null; i++) Do("wait 1");
        }

        static PursuitMaster Police => Find("Police").GetComponent<PursuitMaster>();
        static float Meter => Find("PursuitSlider").GetComponent<Slider>().value;
        static int Cash => ProfileDataContainer.instance.userCash;
        /// <summary>
        /// Counts exact matches only, so a line with any extra text is not counted.
        /// </summary>
        int Logged(string line) => log.Count(l => l == line);

        // ---- 1. Police pursuit ----

        [Fact]
        public void FreePursuitFleesAtAFullMeterAndKeepsTheBestScore()
        {
            ToRace("tap FreePursuit");
            // Before the car moves, the meter stands between 45 and 50.
            float standing = Meter;
            Assert.InRange(standing, 45f, 50f);
            Do("hold Gas", "wait 20");
            Assert.True(Meter > standing);
            // After 20 seconds of gas, another 50 must fill the meter to exactly 100, the point
            // where the car flees.
            Do("wait 50");
            Assert.Equal(100f, Meter);
            Assert.Equal("FLED!", TextOf("PursuitText").Trim());
            int score = Find("GameOverPanel").GetComponent<GameOverScreen>().score;
            Assert.True(score > 0);
            Do("tap ToMenu", "wait 5");
            Assert.Equal(score.ToString(), TextOf("BestFreePursuit"));
            // The best score must still show after Launch, not only on the menu screen reached
            // right after the race.
            Launch();
            Do("wait 0.1");
            Assert.Equal(score.ToString(), TextOf("BestFreePursuit"));
        }

        [Theory]
        [InlineData("EasyBet", 40f)]
        [InlineData("HardBet", 72f)]
        public void MeterFallsBelowTheDifficultysShareOfTopSpeedAndRisesAbove(string bet, float threshold)
        {
            // Ten AdminCash taps at 500 each give 5000 before the mode and bet are picked.
            ToRace(Enumerable.Repeat("tap AdminCash", 10).Concat(new[] { "tap MoneyPursuit", "tap " + bet }).ToArray());
            Do("hold Gas");
            int falls = 0, rises = 0;
            for (int i = 0; i < 24; i++)
            {
                float speed = GameDataContainer.instance.tilesMoveSpeed, meter = Meter;
                Do("wait 0.5");
                float speedAfter = GameDataContainer.instance.tilesMoveSpeed;
                // Falls are judged on the speed after the half-second step and rises on the speed
                // before it; with threshold 40, a step from 35 to 42 checks neither.
                if (speedAfter < threshold) { Assert.True(Meter < meter); falls++; }
                if (speed >= threshold) { Assert.True(Meter > meter); rises++; }
            }
            // Across the 24 steps (12 seconds), each direction must have been seen at least once.
            Assert.True(falls > 0 && rises > 0);
        }

        [Fact]
        public void PoliceReachingTheSlowCarEndTheRace()
        {
            ToRace("tap FreePursuit");
            // Without gas the car stays slow: it is not caught after 40 seconds but is by 60.
            Do("wait 40");
            Assert.True(RaceMaster.instance.IsGameOn);
            Assert.Null(Find("CaughtImage"));
            Do("wait 20");
            Assert.NotNull(Find("CaughtImage"));
            Assert.Null(Find("PursuitText"));
            Assert.False(RaceMaster.instance.IsGameOn);
            Assert.NotNull(Find("GameOverPanel"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MoneyPursuitWinsOrLosesTheBetOnce(bool flee)
        {
            ToRace("tap AdminCash", "tap AdminCash", "tap AdminCash", "tap MoneyPursuit", "tap EasyBet", "tap HardBet");
            // Cash is still 1500 after the bets are picked, so nothing is settled until the
            // pursuit ends.
            Assert.Equal(1500, Cash);
            if (flee) Do("hold Gas", "wait 3", "tilt 0.5", "wait 0.3", "tilt 0", "wait 70");
            else Do("wait 60");
            int coins = CoinsMaster.instance.coinsCollected;
            // Worked case: fleeing with 4 coins gives 1000 + 4 × 50 = 1200 and cash 2700; a loss
            // gives -1000 and cash 500.
            int reward = flee ? 1000 + coins * 50 : -1000;
            Assert.NotNull(Find(flee ? "MoneyWonPanel" : "MoneyLostPanel"));
            Assert.Null(Find(flee ? "MoneyLostPanel" : "MoneyWonPanel"));
            Assert.Equal(reward.ToString(), TextOf("CashReward"));
            Assert.Equal(1500 + reward, Cash);
            // Cash must not change five seconds later, so the result is paid only once.
            Do("wait 5");
            Assert.Equal(1500 + reward, Cash);
            if (flee) Assert.True(coins > 0);
        }

        // ---- 2. Ads ----

        [Fact]
        public void SpiesShowTheBannerInTheMenuHideItInTheRaceAndRotateVideos()
        {
            Do("wait 0.1");
            Assert.Equal(1, Logged("AdMob: banner shown"));
            ToRace("tap FreePursuit");
            Assert.Equal(1, Logged("AdMob: banner hidden"));
            CaughtSoon();
            // The state change to GAMEPLAY, VIDEO must be logged once, after the car is caught.
            Assert.Equal(1, Logged("AdsController.NewState: GAMEPLAY, VIDEO"));
            var spy = Find("VideoSpy");
            // Seven off/on toggles of the spy, plus the ad already shown at game over, must add up
            // to eight Heyzap lines.
            for (int i = 0; i < 7; i++)
            {
                spy.SetActive(false);
                spy.SetActive(true);
                Do("wait 0.05");
            }
            var shown = log.Where(l => l.StartsWith("Heyzap: ")).ToList();
            Assert.Equal(8, shown.Count);
            // The interstitial may take any of the first four places and then every fourth one;
            // with first = 2 the order is video, video, interstitial, video, video, video,
            // interstitial, video.
            int first = shown.IndexOf("Heyzap: interstitial ad shown");
            Assert.InRange(first, 0, 3);
            for (int i = 0; i < 8; i++)
                Assert.Equal(i % 4 == first ? "Heyzap: interstitial ad shown" : "Heyzap: video ad shown", shown[i]);
        }

        [Fact]
        public void WatchVideoShowsOnlyWhileARewardedVideoIsReadyAndPaysOnce()
        {
            var button = Find("WatchVideo").GetComponent<Button>();
            try
            {
                // With no fill, the button and its image must both be hidden and a tap must pay
                // nothing; the finally block clears the flag even if an assertion fails.
                Heyzap.HZIncentivizedAd.SetNoFill(true);
                Do("wait 0.1");
                Assert.False(button.enabled || button.GetComponent<Image>().enabled);
                Do("tap WatchVideo", "wait 0.1");
                Assert.Equal("0", TextOf("CashText"));
                Heyzap.HZIncentivizedAd.SetNoFill(false);
                Do("wait 0.1");
                Assert.True(button.enabled && button.GetComponent<Image>().enabled);
                Do("tap WatchVideo", "wait 0.1");
                Assert.Equal("100", TextOf("CashText"));
                // Leaving for the garage and coming back must allow another payout of 100.
                Do("tap Garage", "wait 5", "tap Menu", "wait 5", "tap WatchVideo", "wait 0.1");
                Assert.Equal("200", TextOf("CashText"));
            }
            finally { Heyzap.HZIncentivizedAd.SetNoFill(false); }
        }

        // ---- 3. Analytics ----

        [Fact]
        public void ClicksSendTheirEventWithTheirKeysAndTheScenesName()
        {
            var click = Find("Garage").GetComponent<AnalyticClickEvent>();
            click.nameKey1 = "from";
            click.resultKey1 = "title";
            // One direct SendEvent plus the tap must give two identical lines, each carrying the
            // keys set here and the scene name.
            click.SendEvent();
            Do("tap Garage", "wait 5");
            Assert.Equal(2, Logged("Analytics.CustomEvent: onMmPlayBtnPress {from=title, Scene=menu}"));
            Do("tap Play");
            // The garage's Play button reports its own event, with only Scene in it.
            Assert.Equal(1, Logged("Analytics.CustomEvent: onGaragePlayBtnPress {Scene=garage}"));
        }

        [Fact]
        public void CrashSendsOnCrashAndRestartsCountTheTriesUntilTheMenu()
        {
            ToRace("tap FreePursuit");
            CaughtSoon();
            // No gas was held, so the crash reports zero speed and distance.
            Assert.Equal(1, Logged("Analytics.CustomEvent: onCrash {speed=0, distance=0}"));
            for (int i = 0; i < 2; i++)
            {
                Do("tap Restart", "wait 5");
                TrafficMaster.instance.enabled = false;
                CaughtSoon();
            }
            Do("tap ToMenu", "wait 5");
            ToRace();
            CaughtSoon();
            Do("tap Restart");
            // The try count rises with each restart (1, 2) and starts again at 1 after a visit to
            // the menu.
            Assert.Equal(new[] { "{try=1}", "{try=2}", "{try=1}" },
                log.Where(l => l.StartsWith("Analytics.CustomEvent: onRestartAfterCrash ")).Select(l => l.Split(' ').Last()));
        }

        // ---- 4. In-app purchases ----

        [Fact]
        public void BuyCashAddsNothingUnpaidAndTheValueOnceWhenPaid()
        {
            Do("tap BuyCash", "wait 0.1");
            // An unpaid purchase leaves cash at 0 and logs an in-app error instead.
            Assert.Equal(0, Cash);
            Assert.Equal(1, Logged("Analytics.CustomEvent: onInAppError {product=cash_pack_small}"));
            // Only the next purchase is paid, so this is called again before the second buy.
            Store.AppStore.PayNextPurchase();
            Do("tap BuyCash", "wait 0.1");
            // One small cash pack adds 10000.
            Assert.Equal("10000", TextOf("CashText"));
            Do("tap Garage", "wait 5", "tap Menu", "wait 5");
            Store.AppStore.PayNextPurchase();
            Do("tap BuyCash", "wait 0.1");
            Assert.Equal("20000", TextOf("CashText"));
            Assert.Equal(2, Logged("Analytics.CustomEvent: onInAppSuccess {product=cash_pack_small}"));
        }

        // ---- 5. The small parts ----

        [Fact]
        public void AdminCashKmTextsAndTheFinalScoreCountingUp()
        {
            Do("tap AdminCash", "wait 0.1");
            Assert.Equal("500", TextOf("CashText"));
            ToRace("tap FreePursuit");
            // Ten seconds of gas and then the brake give a score above zero, and the police catch
            // the slowing car.
            Do("hold Gas", "wait 10", "release Gas", "hold Brake");
            CaughtSoon();
            var over = Find("GameOverPanel").GetComponent<GameOverScreen>();
            Do("wait 1");
            // One second into the game-over screen, the shown score is still counting up: above 0
            // but below the full score.
            Assert.InRange(int.Parse(TextOf("FinalScore")), 1, over.score - 1);
        }

        [Fact]
        public void FpsTextAndColourFollowTheFrameRate()
        {
            float frame = Engine.frameTime;
            try
            {
                foreach (var (fps, colour) in new[] { (60, Color.green), (20, Color.red), (28, Color.yellow) })
                {
                    // Sets the time per frame, for example 1/20 = 0.05 seconds at 20 fps.
                    Engine.frameTime = 1f / fps;
                    Do("wait 3");
                    // A precision of 0 compares the shown number rounded to a whole value.
                    Assert.Equal(fps, float.Parse(TextOf("Fps")), 0);
                    Assert.Equal(colour, Find("Fps").GetComponent<Text>().color);
                }
            }
            finally { Engine.frameTime = frame; }
        }

        [Fact]
        public void CarLightsFadeInAndObstacleLightsBlink()
        {
            ToRace();
            var flare = Find("PlayerVehicle").GetComponentInChildren<LensFlare>();
            Assert.Equal(1f, flare.brightness, 1);
            flare.gameObject.SetActive(false);
            // Turning the flare off and on again restarts its fade-in.
            flare.gameObject.SetActive(true);
            var steps = new List<float>();
            for (int i = 0; i < 12; i++) { Do("wait 0.05"); steps.Add(flare.brightness); }
            Assert.InRange(steps[0], 0.05f, 0.3f);
            // Twelve samples, 0.05 seconds apart, must never go down and must end at full
            // brightness.
            Assert.True(steps.Zip(steps.Skip(1), (a, b) => a <= b).All(up => up));
            Assert.Equal(1f, steps.Last(), 1);

            var obstacle = TrafficMaster.instance.obstaclesPool[0];
            obstacle.SetActive(true);
            var lights = obstacle.GetComponentInChildren<ObstacleLights>().lights;
            var seen = new List<string>();
            // Each sample writes the lights' states as a string such as "10"; exactly one light is
            // lit each time, and each light is lit at some point.
            for (int i = 0; i < 8; i++) { Do("wait 0.1"); seen.Add(string.Concat(lights.Select(l => l.enabled ? "1" : "0"))); }
            Assert.All(seen, s => Assert.Equal(1, s.Count(c => c == '1')));
            Assert.Contains("10", seen);
            Assert.Contains("01", seen);
        }

        [Fact]
        public void GarageCameraFollowsTheCarStand()
        {
            Do("tap Garage");
            while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "garage") Do("wait 0.02");
            var camera = Find("GarageCamera").transform;
            var stand = Find("CarStand").transform;
            Do("wait 0.2");
            // After 0.2 seconds the camera is still rising toward its resting height of 5.
            Assert.InRange(camera.position.y, 3.1f, 4.5f);
            Do("wait 5");
            Assert.Equal(5f, camera.position.y, 1);
            Assert.Equal(-5f, camera.position.z, 1);
            // Turning the stand 90 degrees about y must bring the camera round to x -10, z 5,
            // still facing the stand.
            stand.Rotate(0f, 90f, 0f);
            Do("wait 0.1");
            Assert.InRange(camera.eulerAngles.y, 1f, 60f);
            Do("wait 5");
            Assert.Equal(-10f, camera.position.x, 1);
            Assert.Equal(5f, camera.position.z, 1);
            Assert.Equal((stand.position - camera.position).normalized.x, camera.forward.x, 2);
        }

        [Fact]
        public void TimeFlowKeepsTheTimeScaleWithinZeroAndOne()
        {
            ToRace();
            var time = Find("TimeMaster").GetComponent<TimeMaster>();
            time.TimeFlow = 0.5f;
            Assert.Equal(0.5f, Time.timeScale);
            // Values outside 0 to 1 are ignored, not clamped: after 2 and -1 the scale is still
            // 0.5.
            time.TimeFlow = 2f;
            time.TimeFlow = -1f;
            Assert.Equal(0.5f, Time.timeScale);
            time.TimeFlow = 0f;
            Assert.Equal(0f, Time.timeScale);
        }
    }
}
