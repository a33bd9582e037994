using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
    /// <summary>
    /// A HUD text that shows an overtake's score ("+200") for a moment, then clears itself. The
    /// object stays active so its timer keeps running; only the text is emptied.
    /// </summary>
    public class ScorePopUp : MonoBehaviour
    {
        #region Fields
        public static ScorePopUp instance;

        /// <summary>
        /// The text to show the score on.
        /// </summary>
        public Text scoreText;

        /// <summary>
        /// Seconds a score stays on screen; a new score restarts the time.
        /// </summary>
        public float showTime = 1.0f;

        private float _showTimer;
        #endregion

        #region Unity Methods
        public void Awake()
        {
            instance = this;
            clearScore();
        }

        public void Update()
        {
            if (_showTimer > 0f)
            {
                // Scaled time, so a score shown just before a pause stays until the race goes on.
                _showTimer -= Time.deltaTime;

                if (_showTimer <= 0f)
                {
                    clearScore();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the score as "+score" and starts the time it stays on screen.
        /// </summary>
        public void receiveScoreCommand(int score)
        {
            scoreText.text = "+" + score;
            _showTimer = showTime;
        }

        private void clearScore()
        {
            _showTimer = 0f;
            scoreText.text = string.Empty;
        }
        #endregion
    }
}
