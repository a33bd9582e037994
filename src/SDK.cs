using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A reward of cash, in the units the profile counts.
/// </summary>
public delegate void onReward(int value);

/// <summary>
/// The game's door to the ad and analytics services. One SDK object lives through scene loads:
/// a copy made when the menu is built again destroys itself, so the scripts beside it (InApps,
/// Subscriber) run once.
/// </summary>
public class SDK : MonoBehaviour
{
    public static SDK Instance;

    /// <summary>
    /// Raised with the reward of a completed rewarded video.
    /// </summary>
    public static event onReward Rewarded;

    [Header("Ads")]
    public string appKey = "YOUR_HEYZAP_PUBLISHER_ID";
    public bool debugMode = false;

    /// <summary>
    /// Cash paid for a completed rewarded video.
    /// </summary>
    public int rewardValue = 100;

    private sdk.AdsManager adsManager;
    private sdk.AnalyticManager analyticManager;

    void Awake()
    {
        // The live one stays; this copy goes with its object before any other script on it runs.
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        adsManager = new sdk.AdsManager(appKey, debugMode, rewardValue);
        adsManager.Rewarded += sendRewarded;
        analyticManager = new sdk.AnalyticManager();
    }

    #region Ads
    public void ShowAds(AdsTypes adsType)
    {
        adsManager.showAds(adsType);
    }

    public bool IsAdsReady(AdsTypes adsType)
    {
        return adsManager.IsAdsReady(adsType);
    }

    /// <summary>
    /// Hides the given type; ALL hides every type in turn.
    /// </summary>
    public void HideAds(AdsTypes adsType)
    {
        if (adsType != AdsTypes.ALL)
        {
            adsManager.hideAds(adsType);
            return;
        }

        foreach (AdsTypes type in Enum.GetValues(typeof(AdsTypes)))
        {
            if (type != AdsTypes.ALL)
                adsManager.hideAds(type);
        }
    }

    private void sendRewarded(int value)
    {
        if (Rewarded != null)
        {
            Rewarded(value);
        }
        else
        {
            Debug.LogWarning("No listeners found for event 'Rewarded'");
        }
    }
    #endregion

    #region Analytics
    public void SendEvent(GameEvent gameEvent, IDictionary<string, object> eventData)
    {
        analyticManager.sendCustomEvent(gameEvent, eventData);
    }
    #endregion
}
