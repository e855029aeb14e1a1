/*
 * Keeps one Google Mobile Ads banner in static state. Setup must run first to set the ad unit id.
 * Each Show call destroys any current banner before creating and loading a new one, so at most one
 * banner exists at a time.
 */
using GoogleMobileAds.Api;
using System;

public class AdMob {
	private static string adUnitId ;
	private static InterstitialAd interstitial;
	private static BannerView bannerView;

	public AdMob() {}

	public static void Setup() {
		adUnitId = "YOUR_AD_UNIT_ID";
	}

	public static void ShowTop() {
		DestroyAll ();
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build ();
		bannerView.LoadAd (request);
	}


	public static void ShowBottom() {
		DestroyAll ();

		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build ();
		bannerView.LoadAd (request);
	}
	
	public static void DestroyAll() {
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		} 
	}
	
	public static void _ShowInterstitial(object sender, EventArgs args) {
		interstitial.Show();
	}
}
