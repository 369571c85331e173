/// <summary>
/// Abstract ad type that adds a banner-removal call to the ad contract.
/// </summary>
public abstract class BannerAd : AdObject
{
    public abstract void DestroyBanner();
}
