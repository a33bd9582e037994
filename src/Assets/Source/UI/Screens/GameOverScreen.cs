using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Game.Race;
using Assets.Source.GarageSystem;

namespace Assets.Source.UI.Screens
{
    /// <summary>
    /// Holds the game-over result fields and buttons; the only logic is the check for the panel
    /// reference in Awake.
    /// </summary>
    public class GameOverScreen : MonoBehaviour
    {
        public GameObject gameOverPanel;

        public int score;
        public int closeOvertakes;
        public int oppositeDirection;
        public int cashAmountEarned;

        public Button mainMenuButton;
        public Button garageButton;
        public Button restartButton;
        public Button doubleCashButton;

        public GameOverScreen () { }

        public void Awake()
        {
            if (gameOverPanel == null) { Debug.LogError("Game over panel is null"); }
        }
    }
}
