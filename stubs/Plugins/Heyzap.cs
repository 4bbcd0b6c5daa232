// Stand-in for the Heyzap ads SDK: no ad network here. Fetch makes an ad ready, IsAvailable says so,
// and Show plays it: the display listener hears the result on a later frame, complete unless the
// viewer skipped it. Whether ads are served, and whether the viewer skips, are settings.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options)
        {
            Debug.Log("[Ads] HeyzapAds.Start " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("[Ads] mediation test suite");
        }
    }

    public static class HZInterstitialAd
    {
        static bool ready;

        public static void Fetch() { ready = HZIncentivizedAd.served; }
        public static bool IsAvailable() { return ready; }

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Debug.Log("[Ads] interstitial shown");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        /// <summary>Setting: false when no ad can be had.</summary>
        public static bool served = true;
        /// <summary>Setting: true when the viewer skips the videos shown.</summary>
        public static bool skip;
        static bool ready;
        static AdDisplayListener listener;

        public static void Fetch()
        {
            ready = served;
            Debug.Log("[Ads] rewarded video " + (served ? "fetched" : "not served"));
        }

        public static bool IsAvailable() { return ready && served; }
        public static void SetDisplayListener(AdDisplayListener adListener) { listener = adListener; }

        public static void Show()
        {
            if (!IsAvailable()) return;
            ready = false;
            Debug.Log("[Ads] rewarded video shown" + (skip ? ", skipped" : ""));
            string state = skip ? "incentivized_result_incomplete" : "incentivized_result_complete";
            Engine.Later(() => { if (listener != null) listener(state, "default"); });
        }
    }
}
