namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        // A valid ProductId for the associated InAppPurchase
        string ProductId { get; }

        /// <summary>
        /// Closes out the purchase once the app has handled this result.
        /// </summary>
        void FinishPurchase();
    }
}
