/*
 * Wraps the Heyzap SDK in static calls: Start initialises it, the Load methods fetch an
 * interstitial or a rewarded video, and the Show methods display one only when the SDK reports an
 * ad as available.
 */
using UnityEngine;
using Heyzap;


public static class AdManager
{
    public static void Start()
        {
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        }

    public static void LoadInterstitial()
    {
        HZInterstitialAd.Fetch();
    }

    /// <summary>
    /// Does nothing when no interstitial is ready, so LoadInterstitial has to run first.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            Debug.Log("Showing Interstitial");

            HZInterstitialAd.Show();
        }
    }  
    public static bool isInterstitialAvailable()
    {return HZInterstitialAd.IsAvailable();}

    public static void LoadRewardVideo()
    {
        HZIncentivizedAd.Fetch();
    }

    public static void ShowRewardedVideo()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            Debug.Log("Showing Rewarded Video");
            HZIncentivizedAd.Show();
        }
    }

    public static bool isRewardVideoAvailable()
    {
        return HZIncentivizedAd.IsAvailable();
    }
}
