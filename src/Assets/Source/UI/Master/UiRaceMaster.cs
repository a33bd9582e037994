/*
 * Drives the race HUD, pause menu and end-of-race screens. Update refreshes the dashboard texts
 * from the player car and RaceMaster every tenth frame. It also checks every frame for the race
 * ending, and then shows one end screen: a win or loss panel in money pursuit, or otherwise the
 * game-over panel after storing the race's total as the best score for its mode. The player car
 * arrives through BasePlayerCar's static onPlayerRef event, subscribed while this component is
 * enabled.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Master
{
    public class UiRaceMaster : MonoBehaviour, IMessaging
    {
        [Header("Dashboard UI components")]
        public Text totalScoreText;
        public Text speedText;
        public Text highSpeedScoreText;
        public GameObject highSpeedTimePanel;
        public Text highSpeedTimeText;
        public Text distanceText;
        public Text distanceScoreText;
        public Text closeOvertakes;
        public Text overtakesScore;
        public Text oppositeDirScore;
        public Text oppositeDirTime;
        public Text scoreText;
        public Text gear;
        [Header("Pause menu elements")]
        public GameObject pauseMenuPanel;
        public GameObject pauseMenuButton;
        [Header("Game over UI components")]
        public GameObject gameOverPanel;
        public GameObject gameOverMoneyPursuitPanel;
        public GameObject winMoneyPursuitPanel;
        [Header("Other race UI panels")]
        public GameObject controlsPanel;
        public GameObject dashboardPanel;
        [Header("Other references")]
        public BasePlayerCar playerCar;

        private bool _isGameOverScreenSpawned;

        /// <summary>
        /// Frames left until the next dashboard refresh. It counts frames rather than time, so the
        /// dashboard keeps refreshing while the game is paused.
        /// </summary>
        private int _counter = 10;

        private bool _isPaused;

        public void OnEnable ()
        {
            subscribe();
        }

        public void OnDisable ()
        {
            unsubscribe();
        }

        public void Update()
        {
            _counter--;
            // The refresh runs when the counter reaches 0, and the counter is then set back to 10,
            // so refreshes land on frames 10, 20, 30 and so on.
            if (_counter <= 0)
            {
                updateDashboardUi(); _counter = 10;
            }
            updateGameOverScreen();
        }

        private void updateDashboardUi ()
        {
            // Until a player car is known, the whole dashboard, including the RaceMaster values,
            // is left as it is.
            if (playerCar == null) { return; }

            // Each text follows the same rule: it is assigned only when the new string differs
            // from the one shown.
            if (speedText.text != playerCar.carDashboard.actualRealSpeed.ToString())
            {
                speedText.text = playerCar.carDashboard.actualRealSpeed.ToString();
            }
            if (gear.text != playerCar.CurrentRealGear.ToString())
            {
                gear.text = playerCar.CurrentRealGear.ToString();
            }
            if (distanceText.text != RaceMaster.instance.DistanceTraveled.ToString())
            {
                distanceText.text = RaceMaster.instance.DistanceTraveled.ToString();
            }
            if (closeOvertakes.text != RaceMaster.instance.CloseOvertakes.ToString())
            {
                closeOvertakes.text = RaceMaster.instance.CloseOvertakes.ToString();
            }
            if (overtakesScore.text != RaceMaster.instance.OvertakesScore.ToString())
            {
                overtakesScore.text = RaceMaster.instance.OvertakesScore.ToString();
            }
            if (distanceScoreText.text != RaceMaster.instance.DistanceScore.ToString())
            {
                distanceScoreText.text = RaceMaster.instance.DistanceScore.ToString();
            }
            if (totalScoreText.text != RaceMaster.instance.TotalScore.ToString())
            {
                totalScoreText.text = RaceMaster.instance.TotalScore.ToString();
            }
            if (highSpeedScoreText.text != RaceMaster.instance.HighSpeedScore.ToString())
            {
                highSpeedScoreText.text = RaceMaster.instance.HighSpeedScore.ToString();
            }
            // The timer panel shows while the high-speed time is positive and hides only when it
            // is exactly 0; a negative value leaves the panel as it is.
            if (RaceMaster.instance.HighSpeedPermanentlyTime > 0f && !highSpeedTimePanel.activeInHierarchy)
            {
                highSpeedTimePanel.SetActive(true);
            }
            if (RaceMaster.instance.HighSpeedPermanentlyTime == 0f && highSpeedTimePanel.activeInHierarchy)
            {
                highSpeedTimePanel.SetActive(false);
            }
            // F1 rounds to one decimal place, so 3.46 seconds shows as 3.5.
            if (highSpeedTimeText.text != RaceMaster.instance.HighSpeedPermanentlyTime.ToString("F1"))
            {
                highSpeedTimeText.text = RaceMaster.instance.HighSpeedPermanentlyTime.ToString("F1");
            }
            if (oppositeDirScore.text != RaceMaster.instance.OppositeDirScore.ToString())
            {
                oppositeDirScore.text = RaceMaster.instance.OppositeDirScore.ToString();
            }
            if (oppositeDirTime.text != RaceMaster.instance.OppositeDirTime.ToString())
            {
                oppositeDirTime.text = RaceMaster.instance.OppositeDirTime.ToString();
            }
        }

        private void updateGameOverScreen ()
        {
            // The game-over screen is shown once, on the first frame after the game ends.
            if (!RaceMaster.instance.IsGameOn && !_isGameOverScreenSpawned)
            {
                showGameOverScreen();
                _isGameOverScreenSpawned = true;
            }
        }

        private void showGameOverScreen ()
        {
            // In money pursuit, RaceMaster's pursuitIsWin picks between the win and loss panels.
            if (GameDataContainer.instance.policePursuit == GameDataContainer.POLICE_PUSUIT.MONEY_PURSUIT)
            {
                if (RaceMaster.instance.pursuitIsWin)
                {
                    winMoneyPursuitPanel.SetActive(true);
                }
                else
                {
                    gameOverMoneyPursuitPanel.SetActive(true);
                }
            }
            else
            {
                // The active check means a second call, with the panel already shown, would not
                // record the score again.
                if (!gameOverPanel.activeSelf)
                {
                    recordBestScore();
                    gameOverPanel.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The race's total score becomes the best of its mode when higher: free pursuit, or else
        /// one way or two ways. Money pursuit keeps no best score and never gets here.
        /// </summary>
        private void recordBestScore ()
        {
            int score = RaceMaster.instance.TotalScore;
            ProfileDataContainer profile = ProfileDataContainer.instance;

            // For example, with a stored free-pursuit best of 1200, a race scoring 900 leaves
            // 1200, and one scoring 1500 replaces it. Free pursuit is checked first, so its races
            // never touch the one-way or two-ways bests.
            if (GameDataContainer.instance.policePursuit == GameDataContainer.POLICE_PUSUIT.FREE_PURSUIT)
            {
                profile.highestScoreFreePursuit = Mathf.Max(profile.highestScoreFreePursuit, score);
            }
            else if (GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.ONE_WAY)
            {
                profile.highestScoreOneWay = Mathf.Max(profile.highestScoreOneWay, score);
            }
            else
            {
                profile.highestScoreTwoWays = Mathf.Max(profile.highestScoreTwoWays, score);
            }
        }

        public void setPause ()
        {
            // Each call flips the state. A timeScale of 0 freezes time-scaled movement and
            // physics, and 1 restores normal speed; the pause panel and pause button swap
            // visibility.
            _isPaused = !_isPaused;
            Time.timeScale = _isPaused ? 0 : 1;
            pauseMenuPanel.SetActive(_isPaused);
            pauseMenuButton.SetActive(!_isPaused);
        }

        //Save player reference
        private void receivePlayerRef (object player)
        {
            // The cast throws if the event carries anything other than a BasePlayerCar; a null
            // value passes and makes the dashboard skip its updates.
            playerCar = (BasePlayerCar)player;
        }

        public void subscribe()
        {
            BasePlayerCar.onPlayerRef += receivePlayerRef;
        }

        public void unsubscribe()
        {
            BasePlayerCar.onPlayerRef -= receivePlayerRef;
        }
    }
}
