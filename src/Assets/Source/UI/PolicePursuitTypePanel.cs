/*
 * Lets UI buttons pick the police pursuit mode, and shows the best free-pursuit score and the
 * current pursuit bet. Awake checks that both texts are assigned, and Update copies the two values
 * into them every frame. The select methods store disabled, free or money pursuit in
 * GameDataContainer, which the race UI reads when the race ends.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    public class PolicePursuitTypePanel : BasePanel
    {
        public Text highestScoreFreePursuitText;
        public Text pursuitBetValueText;

        public void Awake()
        {
            initializePanel();
        }

        public void Update()
        {
            updateHighestScoreTexts();
        }

        //InitializePanel implementation
        public override void initializePanel()
        {
            if (pursuitBetValueText == null || highestScoreFreePursuitText == null)
            {
                Debug.LogError("Some text element is not initialized");
            }
        }

        private void updateHighestScoreTexts()
        {
            if (highestScoreFreePursuitText.text != ProfileDataContainer.instance.highestScoreFreePursuit.ToString())
            {
                highestScoreFreePursuitText.text = ProfileDataContainer.instance.highestScoreFreePursuit.ToString();
            }
            // The bet is read from GameDataContainer each frame, so a bet changed elsewhere shows
            // on the next frame.
            if (pursuitBetValueText.text != GameDataContainer.instance.pursuitBetValue.ToString())
            {
                pursuitBetValueText.text = GameDataContainer.instance.pursuitBetValue.ToString();
            }
        }

        public void selectGameTypeWithoutPursuit ()
        {
            GameDataContainer.instance.policePursuit = GameDataContainer.POLICE_PUSUIT.DISABLE;
        }

        public void selectGameTypeFreePursuit ()
        {
            GameDataContainer.instance.policePursuit = GameDataContainer.POLICE_PUSUIT.FREE_PURSUIT;
        }

        public void selectGameTypeMoneyPursuit ()
        {
            // In money pursuit the race's result gains or loses this bet instead of setting a best
            // score.
            GameDataContainer.instance.policePursuit = GameDataContainer.POLICE_PUSUIT.MONEY_PURSUIT;
        }
    }
}
