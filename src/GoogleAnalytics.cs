/*
 * Logs a screen view through the GoogleAnalyticsV4 singleton after printing the name; Setup does
 * nothing.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class GoogleAnalytics {

	public GoogleAnalytics () {}

	public void Setup() {
	}

	public static void TrackScreen(string screenName) {
		Utils.Print ("track " + screenName);
		GoogleAnalyticsV4.instance.GetComponent<GoogleAnalyticsV4> ().LogScreen(screenName);
	}
}
