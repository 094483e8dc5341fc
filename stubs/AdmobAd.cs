// Stand-in for the AdMob interstitial ad service: no ad is shown, the request is written to the
// console.
using UnityEngine;

public class AdmobAd
{
    static AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;

    public void ShowInterstitialAd() => Debug.Log("AdmobAd.ShowInterstitialAd() an interstitial ad was asked for");
}
