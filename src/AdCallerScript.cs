/*
 * Connects static flags to the ad plug-in. Other code sets watch or showInterstitial, and Update
 * consumes each flag once on the next frame. Rewarded sets watched when a video pays out. The
 * rewarded video is loaded again after every close, and a new interstitial is created after every
 * show attempt.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdCallerScript : MonoBehaviour {
	public static bool watch, watched, showInterstitial;
	const string interstitialId = "INTERSTITIAL_ID_PLACEHOLDER", rewardId = "REWARDED_VIDEO_ID_PLACEHOLDER";
	InterstitialAd interstitial;
	void Start () {
		// Removing the handlers before adding them stops a second Start from subscribing them
		// twice, because they are static methods.
		RewardBasedVideoAd.Instance.OnAdRewarded -= Rewarded;
		RewardBasedVideoAd.Instance.OnAdRewarded += Rewarded;
		RewardBasedVideoAd.Instance.OnAdClosed -= LoadReward;
		RewardBasedVideoAd.Instance.OnAdClosed += LoadReward;
		LoadReward (null, null);
		LoadInterstitial ();
	}
	void Update () {
		if (showInterstitial) {
			showInterstitial = false;
			// If the ad has not loaded, the request is dropped, but a fresh interstitial is still
			// created and loaded.
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
			LoadInterstitial ();
		}
		if (watch) {
			watch = false;
			// A watch request with no loaded video is cleared without showing anything, so watched
			// stays false.
			if (RewardBasedVideoAd.Instance.IsLoaded ()) {
				RewardBasedVideoAd.Instance.Show ();
			}
		}
	}
	void LoadInterstitial () {
		interstitial = new InterstitialAd (interstitialId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
	static void Rewarded (object sender, Reward r) {
		watched = true;
	}
	static void LoadReward (object sender, System.EventArgs e) {
		RewardBasedVideoAd.Instance.LoadAd (new AdRequest.Builder ().Build (), rewardId);
	}
}
