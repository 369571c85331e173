public interface IAdProvider
{
    void Initialize(string appId);
    void RequestAd(System.EventHandler<System.EventArgs> onAdLoaded, System.EventHandler<System.EventArgs> onAdFailedToLoad);
    void ShowAd();
}
