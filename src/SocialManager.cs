/*
 * Wraps Unity's Social API in a lazily created singleton for login, leaderboard and achievement
 * calls. Creating the instance tries to log in unless the saved "Social" preference is 0. Scores
 * and achievement progress are sent only while logged in and are otherwise dropped. Opening the
 * leaderboard or achievements while logged out stores that request, logs in, and replays the
 * request once after a successful login.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;

public class SocialManager {
	#region SocialInterface
	private static SocialManager _instance;
    private bool loggedIn = false;

    // Called when login is successful the next time
    private Action doAfterLogin;

	public enum Leaderboard {
		BEST_SCORE
	}
	public enum Achievement {
		GOT_15,
		GOT_15_PLUS,
		GOT_30,
		GOT_45,
		GOT_60,
		GOT_75,
		GOT_90,
		GOT_90_PLUS
	};

	public SocialManager() {
        // With no saved preference, or a preference of 1, the player is logged in automatically.
        if (!PlayerPrefs.HasKey("Social") || PlayerPrefs.GetInt("Social") == 1)
        {
            Login();
        }
    }

	public void EnsureAlive() { }

	public static SocialManager Instance {
		get {
			if(_instance == null)
				_instance = new SocialManager();
			return _instance;
		}
	}

	public void InitializePlatform() {  }

	public void Login() {
        Social.localUser.Authenticate((bool success) => {
			loggedIn = success;
            // The preference is written only for logins not started by a stored request, so an
            // open-UI attempt cannot change auto-login.
            if (doAfterLogin == null)
            {
                PlayerPrefs.SetInt("Social", success ? 1 : 0);
            }

            if(success)
            {
                if (doAfterLogin != null)
                {
                    // loggedIn is already true here, so the replayed open call shows its UI
                    // instead of storing itself again.
                    doAfterLogin();
                    doAfterLogin = null;
                }
            }
		});
	}

	public void GetAchievement(Achievement a) {
		if (loggedIn)
			Social.ReportProgress(a.ToString(), 100, (bool success) => { });
	}

	public void OpenLeaderboard() {
		if (loggedIn)
			Social.ShowLeaderboardUI();
		else {
			doAfterLogin = OpenLeaderboard;
			Login();
		}
	}

	public void OpenAchievements() {
		if (loggedIn)
			Social.ShowAchievementsUI();
		else {
			doAfterLogin = OpenAchievements;
			Login();
		}
	}

	public void SubmitToLeaderboard(Leaderboard l, int score) {
		if (loggedIn)
			Social.ReportScore(score, l.ToString(), (bool success) => { });
	}
	#endregion
}
