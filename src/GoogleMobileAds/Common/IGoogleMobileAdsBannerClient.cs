namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Provides an interface for clients that implements all the methods for banner
    // ads.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view under the given ad unit id.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Triggers the loading of an ad to the banner view.
        void LoadAd(AdRequest request);

        // Shows the banner view on screen, if hidden previously.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys and cleans up all resources associated with the banner view.
        void DestroyBannerView();
    }
}
