/*
 * Timed respawn offer shown after a race setback. Each time it is enabled it restores the
 * countdown, reads the respawn price and grows the form from zero scale over several frames.
 * Update drains the countdown with unscaled time, and on expiry ends the race and shrinks the
 * popup away. The player can pay cash to respawn, open a cash shop when short, or respawn through
 * the video button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Game.Race;
using Assets.Source.DataControl.Profile;
using Assets.Source.UI.Master;

public class Popup : MonoBehaviour {

    public float counterValue = 3;

    public Slider counterSlider;
    public Text priceText;

    public GameObject questForm;
    public GameObject buyCashScreen;

    public UiRaceMaster uiracemaster;

    int _respawnPrice = 0;

    bool isBuyingCashNow;

    bool isClosing;

    /// <summary>
    /// Inspector value of counterValue, kept so each OnEnable can restore it after Update has
    /// counted it down.
    /// </summary>
    float _counterStart;

    void Awake() {
        _counterStart = counterValue;
    }

	void OnEnable() {
        // Each showing starts a full countdown with the shop closed.
        counterValue = _counterStart;
        isBuyingCashNow = false;
        isClosing = false;
        _respawnPrice = Assets.Source.DataControl.GamePreferences.GamePrefsContainer.instance.respawnPrice;
        priceText.text = _respawnPrice.ToString();
        // Starts from zero so ShowPopup can grow it by 0.1 per frame, reaching full size after ten
        // steps.
        questForm.transform.localScale = new Vector3(0, 0, 0);
        counterSlider.maxValue = counterValue;
        StartCoroutine(ShowPopup());
    }
	
	void Update() {
        // Unscaled time keeps the countdown moving even when Time.timeScale is 0.
        counterValue -= Time.unscaledDeltaTime;

        if (counterValue > 0) {
            counterSlider.value = counterValue;
        } else {
            counterSlider.value = 0;
        }

        // Running out of time ends the race, once, unless the cash shop was opened from this popup.
        if (counterValue < 0 && !isBuyingCashNow && !isClosing) {
            isClosing = true;
            GameOverBtn();
            StartCoroutine(ClosePopup());
        }

        if(isBuyingCashNow) {
            counterSlider.value = 0;
        }
	}

    /// <summary>
    /// Shrinks the form by the same 0.1 steps ShowPopup uses, then hides the popup.
    /// </summary>
    IEnumerator ClosePopup() {
        while (questForm.transform.localScale != new Vector3(0, 0, 0)) {
            questForm.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);

            yield return new WaitForSeconds(0);
        }
        this.gameObject.SetActive(false);
    }

    IEnumerator ShowPopup() {
        while (questForm.transform.localScale != new Vector3(1, 1, 1)) {
            questForm.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);

            yield return new WaitForSeconds(0);
        }
    }

    public void ResumeGameBtn() {
        // With 500 cash and a price of 200, the player keeps 300 and the car respawns.
        if (Assets.Source.DataControl.Profile.ProfileDataContainer.instance.userCash >= _respawnPrice) {
            Assets.Source.DataControl.Profile.ProfileDataContainer.instance.userCash -= _respawnPrice;
            Time.timeScale = 1;
            RaceMaster.instance.RespawnCar();
            this.gameObject.SetActive(false);
        } else {
            // Keeps the slider at zero and stops the timeout from ending the race for the rest of
            // this showing.
            isBuyingCashNow = true;
            buyCashScreen.SetActive(true);
        }
    }
    /// <summary>
    /// Respawns without charging cash, then calls setPause on the race UI.
    /// </summary>
    public void ResumeVideoBtn() {
        Time.timeScale = 1;
        RaceMaster.instance.RespawnCar();
        this.gameObject.SetActive(false);
        uiracemaster.setPause();
    }
    /// <summary>
    /// Called both by a button and by the countdown expiring in Update.
    /// </summary>
    public void GameOverBtn() {
        Time.timeScale = 1;
        RaceMaster.instance.GameOverNow();
    }
}
