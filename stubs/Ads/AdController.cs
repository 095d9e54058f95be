// Stand-in for the ad service: logs the ads it would show and keeps the banner state.
using UnityEngine;

public static class AdController {

	public static bool bannerShown { get; private set; }

	// No ads once the remove-ads product is owned.
	public static bool ShouldShowAds() {
		return !InAppManager.OwnProduct(InAppManager.IAP_REMOVE_ADS);
	}

	public static void ShowBanner() {
		if (ShouldShowAds()) {
			bannerShown = true;
			Debug.Log("AdController: banner shown");
		}
	}

	public static void HideBanner() {
		if (bannerShown) {
			bannerShown = false;
			Debug.Log("AdController: banner hidden");
		}
	}

	public static void ShowInterstitial() {
		if (ShouldShowAds()) {
			Debug.Log("AdController: interstitial shown");
		}
	}
}
