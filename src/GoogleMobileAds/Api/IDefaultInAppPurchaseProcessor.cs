namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the app for purchases the ad SDK drives. The sku is checked here before a
    /// result is reported.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        //Process an In App Purchase event
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Always validate the purchase directly or indirectly in this method
        // It is the only way to block an In-App Purchase
        bool IsValidPurchase(string sku);

        //The public key used to verify purchase signatures
        string AndroidPublicKey { get; }
    }
}
