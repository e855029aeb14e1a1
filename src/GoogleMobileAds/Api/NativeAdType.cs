namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the native ad format that the Google Mobile Ads SDK will return.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// An ad rendered completely using custom native assets.
        /// </summary>
        CustomTemplate
    }
}
