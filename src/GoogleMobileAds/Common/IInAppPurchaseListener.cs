namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Listens to the success purchase callback.
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Same signatures as the methods on IInAppPurchaseHandler.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
