using CommonEngine;
using UnityEngine;

/// <summary>
/// Shows the AdMob interstitial to users without premium on every instrumentChangesPerAd-th
/// instrument change. The next ad is prepared beforehand and again after each one closes.
/// </summary>
public class AdDisplayManager : MonoBehaviour {
    [SerializeField] int instrumentChangesPerAd = 3;
    int instrumentChanges;

    void Start() {
        PrepareInterstitial();
    }

    public void OnInstrumentChange(Instrument instrument) {
        if (GameData.Instance.premiumEnabled) {
            return;
        }
        instrumentChanges++;
        if (instrumentChanges % instrumentChangesPerAd == 0) {
            AdManager.Instance.ShowInterstitial((sender, args) => { PrepareInterstitial(); });
        }
    }

    void PrepareInterstitial() {
        AdManager.Instance.PrepareInterstitial((sender, args) => { Debug.Log("Interstitial ready"); });
    }
}
