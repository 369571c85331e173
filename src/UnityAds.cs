/*
 * Ad provider whose initialization and interstitial methods have empty bodies; a rewarded ad
 * request only logs a warning and never invokes its callback.
 */
using System;
using UnityEngine;

public class UnityAds : MonoBehaviour, IAdsProvider
{
    private Action<CommonEngine.AdResult> adCallback;

    public void Initialize()
    {

    }

    public void PrepareInterstitial()
    {

    }

    public void PrepareInterstitial(EventHandler<EventArgs> onAdLoaded)
    {
    }

    public void ShowInterstitial(EventHandler<EventArgs> onAdClosed)
    {
    }

    public void ShowRewardedAd(Action<CommonEngine.AdResult> callback)
    {
        Debug.LogWarning("Unity Ads not implemented!");
    }
}
