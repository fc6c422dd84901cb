// Stand-in for the ad services (banner, interstitial, ads set-up). Ads are not rebuilt: nothing is
// shown, each call only prints one line.
using UnityEngine;

public class AdmobSetting
{
    public static readonly AdmobSetting instance = new AdmobSetting();

    public void showBanner() => Debug.Log("ad: banner shown");

    public void hidebanner() => Debug.Log("ad: banner hidden");

    public void showinterstitial() => Debug.Log("ad: interstitial shown");

    public void reqestInterstitial() => Debug.Log("ad: interstitial requested");
}

public static class UnityAdsHelper
{
    public static void Initialize() => Debug.Log("ad: ads initialized");
}
