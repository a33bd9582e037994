/*
 * Shows the profile's best one-way and two-ways scores and lets UI buttons pick the game type.
 * Awake checks that both text fields are assigned, Update refreshes them every frame from
 * ProfileDataContainer, and the two select methods write the chosen mode into GameDataContainer
 * for later game code to read.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    public class GameTypePanel : BasePanel
    {
        public Text highestScoreOneWayText;
        public Text highestScoreTwoWaysText;

        public void Awake ()
        {
            initializePanel();
        }

        public void Update ()
        {
            updateHighestScoreTexts();
        }

        //InitializePanel implementation
        public override void initializePanel ()
        {
            if (highestScoreOneWayText == null || highestScoreTwoWaysText == null)
            {
                Debug.LogError("Some text element is not initialized");
            }
        }

        private void updateHighestScoreTexts ()
        {
            // Each text is rewritten only when the score's string differs from what it shows, so a
            // best score changed elsewhere appears on the next frame.
            if (highestScoreOneWayText.text != ProfileDataContainer.instance.highestScoreOneWay.ToString())
            {
                highestScoreOneWayText.text = ProfileDataContainer.instance.highestScoreOneWay.ToString();
            }
            if (highestScoreTwoWaysText.text != ProfileDataContainer.instance.highestScoreTwoWays.ToString())
            {
                highestScoreTwoWaysText.text = ProfileDataContainer.instance.highestScoreTwoWays.ToString();
            }
        }

        public void selectGameTypeOneWay ()
        {
            GameDataContainer.instance.gameType = GameDataContainer.GAME_TYPE.ONE_WAY;
        }

        public void selectGameTypeTwoWays ()
        {
            GameDataContainer.instance.gameType = GameDataContainer.GAME_TYPE.TWO_WAYS;
        }
    }
}
