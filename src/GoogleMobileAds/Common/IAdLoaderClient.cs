using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface is required to abstract persistent references to C# objects
    // across languages. While it is tempting to use NativeReference<AdLoader>,
    // C++ does not allow referencing C# types.
    interface IAdLoaderClient
    {
        /// <summary>
        /// Failures arrive through OnAdFailedToLoad. Custom native template ads arrive through
        /// OnCustomNativeTemplateAdLoaded.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
