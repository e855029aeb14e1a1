using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface is required to abstract persistent references to C# objects
    // across languages. While it is tempting to use NativeReference<BannerView>,
    // C++ does not allow referencing C# types.
    interface IBannerClient
    {
        /// <summary>
        /// Banner lifecycle events raised by the platform-side client.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// One overload anchors the banner to a screen position. The other places it at x, y.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        /// <summary>
        /// Releases the native banner view. Show and hide only toggle it.
        /// </summary>
        void DestroyBannerView();
    }
}
