using System;

public interface IAdsProvider
{
    void Initialize();
    void PrepareInterstitial(EventHandler<EventArgs> onAdLoaded);
    void ShowInterstitial(EventHandler<EventArgs> onAdClosed);
    void ShowRewardedAd(Action<CommonEngine.AdResult> result);
}
