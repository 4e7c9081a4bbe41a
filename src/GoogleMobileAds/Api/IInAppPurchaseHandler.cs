namespace GoogleMobileAds.Api
{
    // Handler to verify in-app purchases.
    public interface IInAppPurchaseHandler
    {
        // This method is where one can verify the in-app purchase order through the encrypted
        // string from IInAppPurchaseResult.
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        // This method lets the rendering portal to configure what products can be included in
        // the ad request.
        bool IsValidPurchase(string sku);

        // This method allows purchase handler returns Android public key if Android side
        // implementation exists.
        string AndroidPublicKey { get; }
    }
}
