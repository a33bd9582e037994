using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Game.Race;
using Assets.Source.GarageSystem;

namespace Assets.Source.UI.Screens
{
    /// <summary>
    /// Holds the game-over result fields and buttons, and fills the results in from the race when
    /// the panel first shows.
    /// </summary>
    public class GameOverScreen : MonoBehaviour
    {
        public GameObject gameOverPanel;

        public int score;
        public int closeOvertakes;
        public int oppositeDirection;
        public int cashAmountEarned;

        public Text finalScoreText;
        public Text totalDistanceText;

        public Button mainMenuButton;
        public Button garageButton;
        public Button restartButton;
        public Button doubleCashButton;

        public GameOverScreen () { }

        public void Awake()
        {
            if (gameOverPanel == null) { Debug.LogError("Game over panel is null"); }
            showResults();
        }

        /// <summary>
        /// Runs before the counters on these texts start, so they count up to the race's result.
        /// </summary>
        private void showResults()
        {
            score = RaceMaster.instance.TotalScore;
            closeOvertakes = RaceMaster.instance.CloseOvertakes;
            oppositeDirection = RaceMaster.instance.OppositeDirScore;
            finalScoreText.text = score.ToString();
            totalDistanceText.text = RaceMaster.instance.DistanceTraveled.ToString();
        }
    }
}
