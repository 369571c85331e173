using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class AdMobAds : MonoBehaviour, IAdsProvider
{
    [Header("App ID")]
    [SerializeField]
    private string appIdAndroid;
    [SerializeField]
    private string appIdIOS;

    [Space]
    [Header("Ad Unit ID")]
    [SerializeField]
    private string adUnitIdAndroid;
    [SerializeField]
    private string adUnitIdIOS;

    private InterstitialAd interstitial;

    public void Initialize()
    {       
#if UNITY_IOS
        MobileAds.Initialize(appIdIOS);
#else
        MobileAds.Initialize(appIdAndroid);
#endif

        Debug.Log("AdMobAds initialized");
    }

    public void PrepareInterstitial(EventHandler<EventArgs> onAdLoaded)
    {
        Debug.Log("AdMobAds: PrepareInterstitial");

        if (interstitial != null)
        {
            interstitial.Destroy();
        }

#if UNITY_IOS
        interstitial = new InterstitialAd(adUnitIdIOS);
#else
        interstitial = new InterstitialAd(adUnitIdAndroid);
#endif
        interstitial.OnAdLoaded += onAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();
        Debug.Log("AdMobAds: Interstitial Ad Requested");

        interstitial.LoadAd(request);
    }

    public void ShowInterstitial(EventHandler<EventArgs> onAdClosed)
    {
        if (interstitial.IsLoaded())
        {
            Debug.Log("AdMobAds.ShowInterstitial(): interstitial is loaded. Asking AdMob to show ad...");

            interstitial.OnAdClosed += onAdClosed;
            interstitial.Show();
        }
        else
        {
            Debug.LogWarning("AdMobAds.ShowInterstitial(): interstitial not loaded, failed to show ad");
        }

    }

    public void ShowRewardedAd(Action<CommonEngine.AdResult> result)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogWarning("AdMob ad failed to load! Message: " + args.Message);
    }
}
