/*
 * Shows and enables a button only while the SDK reports its configured ad type ready, and asks the
 * SDK to show that ad when clicked. Start hides it at once, and Update rechecks readiness every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using sdk;

public class AdsButtonChecker : MonoBehaviour, IPointerClickHandler
{
    public AdsTypes adsType = AdsTypes.REWARDED_VIDEO;

    private Button button;
    private Image image;

    void Start()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        this.changeState(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SDK.Instance.ShowAds(adsType);
    }

    void changeState(bool state)
    {
        // Each flag is written only when it differs, so the per-frame calls don't reassign
        // unchanged state.
        if (button.enabled != state)
        {
            button.enabled = state;
        }
        if (image.enabled != state)
        {
            image.enabled = state;
        }
    }

    void Update()
    {
        if (SDK.Instance != null)
        {
            bool state = SDK.Instance.IsAdsReady(this.adsType);
            this.changeState(state);
        }        
    }
}
