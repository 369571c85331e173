/*
 * ScriptableObject asset that holds one serialized banner ad and exposes it read-only through
 * Banner.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "CommonEngine/Ads/AdsManager")]
public class AdsManager : ScriptableObject
{    
    [SerializeField]
    private BannerAd banner;

    public BannerAd Banner
    {
        get
        {
            return banner;
        }
    }
}
