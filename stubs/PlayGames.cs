// Stand-in for the Google Play Games plug-in: signs in, keeps the best reported score per leaderboard and prints it.
using System;
using System.Collections.Generic;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();
		bool signedIn;
		Dictionary<string, long> best = new Dictionary<string, long> ();
		public static PlayGamesPlatform Activate () { return Instance; }
		public bool IsAuthenticated () { return signedIn; }
		public void Authenticate (Action<bool> done) {
			signedIn = true;
			Console.WriteLine ("Play Games: signed in");
			done (true);
		}
		public void ReportScore (long score, string board, Action<bool> done) {
			best[board] = Math.Max (score, best.GetValueOrDefault (board));
			done?.Invoke (true);
		}
		public void ShowLeaderboardUI () {
			foreach (var b in best) Console.WriteLine ("Leaderboard " + b.Key + ": " + b.Value);
		}
	}
}
