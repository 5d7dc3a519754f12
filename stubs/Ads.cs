// Stand-ins for the two ad helpers the garage calls, AdMob's interstitial and Unity Ads: no ad
// service is reached, each request is only logged.
using UnityEngine;

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public void showInterstitial()
    {
        Debug.Log("AdMob: interstitial requested");
    }
}

public static class UnityAdsHelper
{
    public static void ShowAd()
    {
        Debug.Log("Unity Ads: ad requested");
    }
}
