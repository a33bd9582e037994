/*
 * Gates the pursuit difficulty buttons by the player's cash and records the chosen difficulty. On
 * enabling it first makes all three buttons usable, then disables each one whose bet is more than
 * the user's cash. Each Set method writes a difficulty and its matching bet from the game
 * preferences into GameDataContainer.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;

public class PursuitBetMaster : MonoBehaviour {
    public Button easyBtn;
    public Button mediumBtn;
    public Button hardBtn;
    void OnEnable() {
        // Reset first so a button disabled on an earlier showing works again if cash has grown
        // since.
        easyBtn.interactable = true;
        mediumBtn.interactable = true;
        hardBtn.interactable = true;
        int userCash = ProfileDataContainer.instance.userCash;

        if(easyBtn != null && mediumBtn != null && hardBtn != null) {

            // With 100 cash, easyBet 50 and mediumBet 150, easy stays enabled and medium is
            // disabled; cash equal to a bet still allows it.
            if(userCash < GamePrefsContainer.instance.easyBet) {
                easyBtn.interactable = false;
            }
            if (userCash < GamePrefsContainer.instance.mediumBet) {
                mediumBtn.interactable = false;
            }
            if (userCash < GamePrefsContainer.instance.hardBet) {
                hardBtn.interactable = false;
            }
        }
    }
    public void SetEasyDifficluty() {
        // Difficulty and bet are written together so the stored bet always matches the chosen
        // level.
        GameDataContainer.instance.pursuitDifficulty = GameDataContainer.PUSUIT_DIFFICULTY.EASY;
        GameDataContainer.instance.pursuitBetValue = GamePrefsContainer.instance.easyBet;
    }
    public void SetMediumDifficluty() {
        GameDataContainer.instance.pursuitDifficulty = GameDataContainer.PUSUIT_DIFFICULTY.MEDIUM;
        GameDataContainer.instance.pursuitBetValue = GamePrefsContainer.instance.mediumBet;
    }
    public void SetHardDifficluty() {
        GameDataContainer.instance.pursuitDifficulty = GameDataContainer.PUSUIT_DIFFICULTY.HARD;
        GameDataContainer.instance.pursuitBetValue = GamePrefsContainer.instance.hardBet;
    }
}
