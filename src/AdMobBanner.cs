using System;
using GoogleMobileAds.Api;
using UnityEngine;

[CreateAssetMenu(menuName = "CommonEngine/Ads/AdMob/AdMobBanner")]
public class AdMobBanner : BannerAd
{
    private BannerView bannerView;
    private EventHandler<EventArgs> wrappedOnAdFailedToLoadEventHandler;

    public override void Initialize(string appId)
    {
    }

    public override void RequestAd(EventHandler<EventArgs> onAdLoaded, EventHandler<EventArgs> onAdFailedToLoad)
    {
        string adUnitId = adUnitId_Android;

#if UNITY_ANDROID
        adUnitId = adUnitId_Android;
#elif UNITY_IOS
        adUnitId = adUnitId_IOS;
#endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += onAdLoaded;
        wrappedOnAdFailedToLoadEventHandler = onAdFailedToLoad;
        bannerView.OnAdFailedToLoad += OnAdFailedToLoadWrapper;

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }

    public override void ShowAd()
    {
    }

    public override void DestroyBanner()
    {
        if(bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    private void OnAdFailedToLoadWrapper(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogWarning("AdMobBanner failed to load! Message: " + args.Message);
        wrappedOnAdFailedToLoadEventHandler.Invoke(sender, null);
    }
}
