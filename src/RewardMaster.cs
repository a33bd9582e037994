/*
 * Counts app launches in PlayerPrefs and shows a rate-us popup on the third launch and every third
 * launch after, resetting the count to 0 each time. Clicking rate opens marketLink, grants
 * rateReward cash and saves the profile. It also sets the counter to -100, which fails the
 * non-negative check, so the counter never climbs back to 3.
 */
using UnityEngine;
using Assets.Source.DataControl.Profile;


public class RewardMaster : MonoBehaviour
{
    public GameObject popup;
    public string marketLink = "";
    public int rateReward = 300;    

    void Start()
    {
        PlayerPrefs.SetInt("InstallReward", 0);
        if (PlayerPrefs.HasKey("RunNumber"))
        {
            if (PlayerPrefs.GetInt("RunNumber") >= 0)
            {
                PlayerPrefs.SetInt("RunNumber", PlayerPrefs.GetInt("RunNumber") + 1);
            }
            if (PlayerPrefs.GetInt("RunNumber") == 3) 
            {
                popup.SetActive(true);
                PlayerPrefs.SetInt("RunNumber", 0);
            }
        }
        else
        {
            PlayerPrefs.SetInt("RunNumber", 1);
        }
    }

    public void RateUsClick()
    {
        Application.OpenURL(marketLink);
        PlayerPrefs.SetInt("RunNumber", -100);
        ProfileDataContainer.instance.addUserCash(rateReward);
        ProfileDataContainer.instance.saveContainer();
    }
}
