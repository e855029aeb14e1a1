using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This interface is required to abstract persistent references to C# objects
    // across languages. While it is tempting to use NativeReference<CustomNativeTemplateAd>,
    // C++ does not allow referencing C# types.
    interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Text and image assets are looked up by key. Valid keys come from GetAvailableAssetNames.
        /// </summary>
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// PerformClick takes an asset name. RecordImpression reports that the ad was displayed.
        /// </summary>
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
