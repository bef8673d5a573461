// Stand-in for the Google Mobile Ads plug-in: ads load at once, print when shown; a shown rewarded video pays, then closes.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class CustomNativeEventArgs : EventArgs { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class Reward : EventArgs { }

	public class InterstitialAd {
		string id;
		bool loaded;
		public InterstitialAd (string unit) { id = unit; }
		public void LoadAd (AdRequest r) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show () { Console.WriteLine ("Interstitial ad " + id); }
	}

	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		string id;
		public void LoadAd (AdRequest r, string unit) { id = unit; }
		public bool IsLoaded () { return id != null; }
		public void Show () {
			Console.WriteLine ("Rewarded video ad " + id);
			id = null;
			// Here both events fire inside Show before it returns, whereas the real plug-in raises
			// them later, after the user watches and closes the ad.
			OnAdRewarded?.Invoke (this, new Reward ());
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
