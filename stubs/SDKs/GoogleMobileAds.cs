// Stand-in for the AdMob banner API (GoogleMobileAds.Api): no ad network is reachable here, so
// loading, showing and hiding a banner are logged and kept as the banner's state.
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

        public int Width { get; }
        public int Height { get; }

        public AdSize(int width, int height) { Width = width; Height = height; }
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

        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            UnityEngine.Debug.Log("AdMob: banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            IsShown = true;
            UnityEngine.Debug.Log("AdMob: banner shown");
        }

        public void Hide()
        {
            IsShown = false;
            UnityEngine.Debug.Log("AdMob: banner hidden");
        }
    }
}
