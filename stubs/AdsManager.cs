// Stand-in for the ad service: shows nothing, records what it was asked to show.
using System.Collections.Generic;

public static class AdsManager {
	public static List<string> shown = new List<string>();
	static bool videoReady;

	public static void initAds() {
	}

	// A rewarded video is ready once the video ads are set up.
	public static void initVideoAds() {
		videoReady = true;
	}

	public static bool isVideoReady() {
		return videoReady;
	}

	public static void showRewardedVideo() {
		shown.Add("rewarded video");
	}

	public static void showAds() {
		shown.Add("ad");
	}
}
