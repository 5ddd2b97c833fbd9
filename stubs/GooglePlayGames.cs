// Stand-in for the sign-in service (Google Play Games on the phone) and the engine's Social API in front of it.
// There is no account here: signing in signs a local user in at once, and each screen prints what it would show.
using System;

namespace UnityEngine {
	public class LocalUser {
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Console.WriteLine("[sign-in] local user signed in");
			callback(true);
		}
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI() { Console.WriteLine("[sign-in] leaderboard screen: no scores posted"); }
		public static void ShowAchievementsUI() { Console.WriteLine("[sign-in] achievements screen: none unlocked"); }
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public void SignOut() {
			UnityEngine.Social.localUser.authenticated = false;
			Console.WriteLine("[sign-in] local user signed out");
		}
	}
}
