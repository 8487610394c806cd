/*
 * Forwards score and social-screen calls to the SocialManager singleton. It sets blockLoading for
 * one frame whenever a social screen is opened.
 */
using UnityEngine;
using System.Collections;


// A class which automatically acts as a social interface
public class SocialManagerInterface : MonoBehaviour {

	void Start() {
		SocialManager.Instance.EnsureAlive();
	}

	public void SubmitScore(SocialManager.Leaderboard l, int score) {
		SocialManager.Instance.SubmitToLeaderboard(l, score);
	}

	public void OpenLeaderboard() {
		SocialManager.Instance.OpenLeaderboard();
		blockLoading = true;
		StartCoroutine (RestoreLoading ());
	}

	public void OpenAchievements() {
		SocialManager.Instance.OpenAchievements();
		blockLoading = true;
		StartCoroutine (RestoreLoading ());
    }

	/// <summary>
	/// Clears the flag one frame later, so UIManager.GameOverUI does not reload the level on the
	/// same click that opened a social screen.
	/// </summary>
	private IEnumerator RestoreLoading() {
		yield return null;
		blockLoading = false;
	}

	public bool blockLoading = false;
}
