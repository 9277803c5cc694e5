// Stand-in for the ad services, Unity Ads and the AdMob plug-in: an ad is always ready, and
// showing one prints that it was shown.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Console.WriteLine("Unity Ads: an ad was shown");
    }
}

public class AdmobAds : MonoBehaviour
{
    public void ShowInterstitial() => Console.WriteLine("AdMob: an interstitial was shown");
}
