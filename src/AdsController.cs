/*
 * Queues ad requests from scene components and shows them once the SDK can. NewState records a
 * pending banner or full-screen ad and raises waitForShow, and Update then calls tryToShow each
 * frame until nothing is pending. HIDE and NONE act at once instead of queuing.
 */
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController Instance;

    private bool waitForShow;

    private bool bannerNeedToShow;
    private AdsTypes bannerAdsType;

    private bool fullScreenNeedToShow;
    private AdsTypes fullScreenAdsType;

    public AdsEvents latestEvent;

    void Awake()
    {
        Instance = this;
    }

    public void NewState(AdsEvents adsEvents, AdsTypes adsType)
    {
        Debug.Log("AdsController.NewState: " + adsEvents.ToString() + ", " + adsType.ToString());
        // HIDE hides only the given type, while NONE stops the per-frame retries and hides every
        // type.
        if(adsEvents == AdsEvents.HIDE)
        {
            SDK.Instance.HideAds(adsType);
        } else
        {
            if(adsEvents == AdsEvents.NONE)
            {
                waitForShow = false;
                SDK.Instance.HideAds(AdsTypes.ALL);
                return;
            }

            // Only BANNER_BOTTOM uses the banner slot. Every other type shares one full-screen
            // slot, so a later request replaces an earlier one still pending.
            if (adsType == AdsTypes.BANNER_BOTTOM)
            {
                bannerNeedToShow = true;
                bannerAdsType = adsType;
            }
            else
            {
                fullScreenNeedToShow = true;
                fullScreenAdsType = adsType;

                this.latestEvent = adsEvents;
            }
            waitForShow = true;
        }
    }

    void tryToShow()
    {
        // A banner waits for readiness and is retried on later frames, but the full-screen ad is
        // shown on its first attempt.
        if (bannerNeedToShow && SDK.Instance.IsAdsReady(bannerAdsType))
        {
            bannerNeedToShow = false;
            SDK.Instance.ShowAds(bannerAdsType);
        }
        if (fullScreenNeedToShow)
        {
            fullScreenNeedToShow = false;
            SDK.Instance.ShowAds(fullScreenAdsType);
        }

        if (!fullScreenNeedToShow && !bannerNeedToShow)
        {
            waitForShow = false;
        }
    }

    void Update()
    {
        if(waitForShow)
        {
            this.tryToShow();
        }
    }
}
