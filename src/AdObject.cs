/*
 * Abstract ScriptableObject base for ad types: it holds an app ID and per-platform ad unit IDs as
 * serialized fields, and declares the initialize, request and show calls that subclasses
 * implement.
 */
using UnityEngine;

public abstract class AdObject : ScriptableObject, IAdProvider
{
    [Header("App Id")]
    [SerializeField]
    protected string appId;

    [Space]
    [Header("Ad Unit Id")]
    [SerializeField]
    protected string adUnitId_Android;
    [SerializeField]
    protected string adUnitId_IOS;

    public abstract void Initialize(string appId);
    public abstract void RequestAd(System.EventHandler<System.EventArgs> onAdLoaded, System.EventHandler<System.EventArgs> onAdFailedToLoad);
    public abstract void ShowAd();
}
