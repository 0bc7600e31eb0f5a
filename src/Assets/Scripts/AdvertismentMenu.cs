using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdvertismentMenu shows a banner ad while its scene runs.
/// It sits on the menu's main camera and on each level's game controller,
/// which destroy the banner before every scene change.
/// </summary>
public class AdvertismentMenu : MonoBehaviour {

    public string adUnitId;
    public BannerView bannerView;

    // Request the banner as the scene starts
    void Start()
    {
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void DestoryAd()
    {
        bannerView.Destroy();
    }
}
