/*
 * Singleton that routes ad calls to two provider components on its children: rewarded ads go to
 * the UnityAds component and interstitials go to the AdMobAds component. Awake looks up both
 * providers and initializes them, so those child components must exist by then.
 */
using System;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace CommonEngine
{
    public class AdManager : MonoBehaviourSingleton<AdManager>
    {
        private IAdsProvider unityAds;
        private IAdsProvider adMobAds;

        private void Awake()
        {
            unityAds = GetComponentInChildren<UnityAds>();
            adMobAds = GetComponentInChildren<AdMobAds>();

            unityAds.Initialize();
            adMobAds.Initialize();
        }

        public void ShowRewardedAd(Action<AdResult> callback)
        {
            unityAds.ShowRewardedAd(callback);
        }

        public void PrepareInterstitial(EventHandler<EventArgs> onAdLoaded)
        {
            adMobAds.PrepareInterstitial(onAdLoaded);
        }

        public void ShowInterstitial(EventHandler<EventArgs> onAdClosed)
        {
            adMobAds.ShowInterstitial(onAdClosed);
        }
    }
}
