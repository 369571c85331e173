// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service that is not rebuilt here.
// Ads load and show as blank placeholders, printed; an empty ad unit id fails to load.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
    public class AdSize { public static AdSize Banner = new AdSize(); }
    public enum AdPosition { Bottom }

    public abstract class Ad
    {
        protected string adUnitId;
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            else
            {
                Console.WriteLine("(ad) a blank AdMob " + GetType().Name + " loads");
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Destroy() => loaded = false;
    }

    public class InterstitialAd : Ad
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("(ad) a blank AdMob interstitial shows and is closed");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
        public override void Destroy() => Console.WriteLine("(ad) the AdMob BannerView is destroyed");
    }
}
