// Stand-in for the platform app store behind InApps: no store or payment is reachable here, so every
// purchase is answered unpaid. Only a test's own call to PayNextPurchase makes the next one paid.
using System;

namespace Store
{
    public static class AppStore
    {
        static bool payNext;

        /// <summary>Calls onResult(productId, paid) once.</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool paid = payNext;
            payNext = false;
            UnityEngine.Debug.Log("AppStore: purchase of " + productId + (paid ? " paid" : " not paid"));
            onResult(productId, paid);
        }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void PayNextPurchase() { payNext = true; }
    }
}
