// Stand-in for the sign-in service behind Unity's Social API (UnityEngine.Social, as the Play Games
// platform serves it). A Play Games service is not rebuilt: signing in succeeds unless a test's own call
// sets refuseSignIn, and what is reported or shown is written as one line, as there is no service here.
using System;

namespace UnityEngine {
	public static class Social {
		public static bool refuseSignIn;
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievement, double progress, Action<bool> callback) {
			Console.WriteLine("social: achievement " + achievement + " " + progress);
			callback(true);
		}
		public static void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("social: score " + score + " on " + board);
			callback(true);
		}
		public static void ShowLeaderboardUI() { Console.WriteLine("social: leaderboard shown"); }
		public static void ShowAchievementsUI() { Console.WriteLine("social: achievements shown"); }
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine(Social.refuseSignIn ? "social: sign-in refused" : "social: signed in");
			callback(!Social.refuseSignIn);
		}
	}
}
