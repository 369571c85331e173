using System;

public interface IAdsProvider
{
    void Initialize();
    void PrepareInterstitial(EventHandler<EventArgs> onAdLoaded);
    void ShowInterstitial(EventHandler<EventArgs> onAdClosed);
    void ShowRewaredAd(Action<CommonEngine.AdResult> result);
}
