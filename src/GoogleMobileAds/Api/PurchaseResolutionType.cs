namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a user's response for an in-app product purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The user failed purchasing an in-app product.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The user successfully purchased an in-app product.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The user cancelled the purchasing an in-app product.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The in-app product is invalid.
        /// </summary>
        InvalidProduct = 3
    }
}
