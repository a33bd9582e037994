// Stand-in for the AdMob banner API (GoogleMobileAds.Api): no ad network is reachable here, so
// loading, showing and hiding a banner are logged.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            UnityEngine.Debug.Log("AdMob: banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            UnityEngine.Debug.Log("AdMob: banner shown");
        }

        public void Hide()
        {
            UnityEngine.Debug.Log("AdMob: banner hidden");
        }
    }
}
