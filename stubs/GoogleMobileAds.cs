// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad network here; a banner only keeps whether it is loaded or destroyed.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        public bool IsLoaded { get; private set; }
        public bool IsDestroyed { get; private set; }
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        /// <summary>
        /// Loads at once; no request sent.
        /// </summary>
        public void LoadAd(AdRequest request) { IsLoaded = true; }
        public void Destroy() { IsDestroyed = true; }
    }
}
