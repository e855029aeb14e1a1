using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface is required to abstract persistent references to C# objects
    // across languages. While it is tempting to use NativeReference<NativeExpressAdView>,
    // C++ does not allow referencing C# types.
    interface INativeExpressAdClient
    {
        /// <summary>
        /// Native express lifecycle events raised by the platform-side client.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// One overload anchors the view to a screen position. The other places it at x, y.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        /// <summary>
        /// Releases the native view. Show and hide only toggle its visibility.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
