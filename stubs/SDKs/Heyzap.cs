// Stand-in for the Heyzap ads SDK (Heyzap): no ad network is reachable here. Ads are always
// available; Show logs, and an incentivized ad, once shown, reports "incentivized_result_complete"
// to its display listener, as a video watched to the end would. Only a test's own call to
// HZIncentivizedAd.SetNoFill makes no incentivized ad available (showing one then fails).
namespace Heyzap
{
    public static class HeyzapAds
    {
        public static bool IsNetworkInitialized(string network) => true;
    }

    public static class HZVideoAd
    {
        public static bool IsAvailable() => true;
        public static void Show() => UnityEngine.Debug.Log("Heyzap: video ad shown");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => UnityEngine.Debug.Log("Heyzap: interstitial ad shown");
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        static bool noFill;

        /// <summary>For tests only: while set, the network has no incentivized ad to give.</summary>
        public static void SetNoFill(bool value) { noFill = value; }

        public static bool IsAvailable() => !noFill;

        public static void Show()
        {
            if (noFill)
            {
                UnityEngine.Debug.Log("Heyzap: no incentivized ad to show");
                listener?.Invoke("failed", "default");
                return;
            }
            UnityEngine.Debug.Log("Heyzap: incentivized ad shown");
            listener?.Invoke("incentivized_result_complete", "default");
        }
    }
}
