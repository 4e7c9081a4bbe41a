namespace GoogleMobileAds.Api
{
    // Provides an interface to verify an in-app purchase event.
    public interface IInAppPurchaseResult
    {
        // This method notifies the Google Mobile Ads SDK that this in-app purchase event result
        // has been verified and can be safely disregarded.
        void FinishPurchase();

        // Returns the product ID for this transaction.
        string ProductId { get; }
    }
}
