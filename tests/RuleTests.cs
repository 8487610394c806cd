/*
 * Checks the numeric rules under the game's jobs: wave sizes, when saws and glowing enemies
 * appear, combo time bonuses, the countdown's end, wall damage and healing, achievement
 * thresholds, best score and gem totals, and refused sign-in. UIManager's private timeValue is
 * read and set by reflection. Deaths are forced by setting enemiesKilled and calling Die directly,
 * without playing.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play {
	/// <summary>
	/// Found by name, so renaming the field makes this null and every use throw.
	/// </summary>
	static FieldInfo timeValue = typeof(UIManager).GetField("timeValue", BindingFlags.NonPublic | BindingFlags.Instance);

	[Fact]
	public void WavesGrowSawsArriveEveryThirdLevelAndPowerUpsNeedASawAndASkippedWave() {
		// The arrays hold 14 entries so that the index is the level; entry 0 stays 0 or false.
		int[] sizes = new int[14], saws = new int[14];
		bool[] glowing = new bool[14];
		for (int level = 1; level <= 13; level++) {
			sizes[level] = FindAll<Squishy>().Length;
			saws[level] = FindAll<DeathBlock>().Length;
			glowing[level] = FindAll<PowerUp>().Length == 1;
			ClearWave();
		}
		// Size is 4 + level / 2 with integer division: level 1 gives 4, 2 gives 5, 13 gives 10.
		// Saws are (level - 1) / 3: level 3 gives 0, 4 gives 1, 13 gives 4.
		Assert.Equal(new[] { 0, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10 }, sizes);
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4 }, saws);
		Assert.Equal(new[] { 5, 7, 10 }, Enumerable.Range(1, 13).Where(l => glowing[l]));
	}

	/// <summary>
	/// Four enemies in a column take one up dash, a 4x combo. AddSecond called directly turns 4.3
	/// into 6.2. In play, the bonus less the time that ticks within the 0.3 s lands between 5.8 and
	/// 6.2. From 0.45 left, the player lives at 0.41 with "0" shown and is dead at 0.39.
	/// </summary>
	[Fact]
	public void CombosOfFourAddASecondRoundingTheTimeUpAndTheCountdownEndsAtFourTenths() {
		ClearWave();
		UIManager ui = Find<UIManager>();
		Place(new Vector3(0, 0, 1), new Vector3(0, 0, 1.6f), new Vector3(0, 0, 2.2f), new Vector3(0, 0, 2.8f));
		Run("click 360 1100");
		timeValue.SetValue(ui, 4.3f);
		Run("wait 0.3");
		Assert.Equal("4x combo!", Shown("combo"));
		Assert.InRange((float)timeValue.GetValue(ui), 5.8f, 6.2f);
		timeValue.SetValue(ui, 4.3f);
		ui.AddSecond();
		Assert.Equal(6.2f, (float)timeValue.GetValue(ui), 3);
		timeValue.SetValue(ui, 0.45f);
		Run("wait 0.04");
		Assert.NotNull(Player);
		Assert.Equal("0", Shown("timer"));
		Run("wait 0.02");
		Assert.Null(Player);
	}

	/// <summary>
	/// One hit sinks a wall 0.04, and a full heal then returns false. The second hit sinks it to
	/// 0.08, and its collider stays on for 0.4 s but is off by 0.7 s. A full heal then restores the
	/// height and collider, and HealDamage on the whole wall returns false. Damage(2) reaches 0.08
	/// at once and reddens the background.
	/// </summary>
	[Fact]
	public void WallsTakeDamageBreakAtTwoSlamAtOnceAndHealOnlyWhenBrokenUnlessForced() {
		Wall wall = Walls.Last();
		Collider collider = wall.GetComponent<Collider>();
		wall.Damage(1);
		Assert.Equal(-0.04f, wall.transform.position.y, 3);
		Assert.False(wall.FullHealDamage());
		wall.Damage(1);
		Assert.Equal(-0.08f, wall.transform.position.y, 3);
		Run("wait 0.4");
		Assert.True(collider.enabled);
		Run("wait 0.3");
		Assert.False(collider.enabled);
		Assert.True(wall.FullHealDamage());
		Assert.True(collider.enabled);
		Assert.Equal(0f, wall.transform.position.y, 3);
		Assert.False(wall.HealDamage());
		Color background = Camera.main.backgroundColor;
		wall.Damage(2);
		Assert.Equal(-0.08f, wall.transform.position.y, 3);
		Run("wait 0.1");
		Assert.True(Camera.main.backgroundColor.r > background.r);
		Run("wait 1");
		Assert.False(collider.enabled);
		Assert.True(wall.FullHealDamage(true));
		Assert.True(collider.enabled);
	}

	/// <summary>
	/// Each case clears the output so that only that death's lines count. The unlocked names are
	/// the third word of each achievement line, in reported order: 14 gives none, exactly 90 gives
	/// GOT_90 then GOT_15_PLUS.
	/// </summary>
	[Fact]
	public void ExactCountsAndMoreThanFifteenOrNinetyUnlockTheirAchievements() {
		PlayerController player = Player;
		foreach ((int kills, string expected) in new[] { (14, ""), (15, "GOT_15"), (16, "GOT_15_PLUS"), (90, "GOT_90 GOT_15_PLUS"), (91, "GOT_15_PLUS GOT_90_PLUS") }) {
			output.GetStringBuilder().Clear();
			EnemyManager.enemiesKilled = kills;
			player.Die();
			string[] unlocked = Said.Split('\n').Where(l => l.StartsWith("social: achievement ")).Select(l => l.Split(' ')[2]).ToArray();
			Assert.Equal(expected, string.Join(" ", unlocked));
			Assert.Contains("social: score " + kills + " on BEST_SCORE", Said);
		}
	}

	/// <summary>
	/// The best stays 5 after the 3-kill death, gems add up to 5 + 3 = 8, and the stored Score is
	/// 5.
	/// </summary>
	[Fact]
	public void TheBestScoreIsKeptOnlyWhenBeatenAndGemsAddUp() {
		PlayerController player = Player;
		EnemyManager.enemiesKilled = 5;
		player.Die();
		EnemyManager.enemiesKilled = 3;
		player.Die();
		Assert.Equal("best: 5", Shown("best"));
		Assert.Equal("8", Shown("enemyCount"));
		Assert.Equal(5, PlayerPrefs.GetInt("Score"));
	}

	/// <summary>
	/// A refused sign-in stores Social as 0, and the next start does not try again. No score is
	/// reported at death. Pressing leaderboard tries sign-in again and shows nothing. Once sign-in
	/// succeeds, the queued screen follows, and Social still reads 0.
	/// </summary>
	[Fact]
	public void ARefusedSignInIsStoredNotRetriedAtStartAndAQueuedScreenWaitsForASignIn() {
		Social.refuseSignIn = true;
		Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("Social"));
		Restart();
		// Skip(1) drops the text before the first match, so Single demands exactly one refusal.
		Assert.Single(Said.Split("sign-in refused").Skip(1));
		Place();
		FlyAway();
		Assert.DoesNotContain("social: score", Said);
		Run("wait 2");
		Run("press leaderboard");
		Assert.Equal(2, Said.Split("sign-in refused").Length - 1);
		Assert.DoesNotContain("leaderboard shown", Said);
		Social.refuseSignIn = false;
		Run("press leaderboard");
		Assert.Contains("social: signed in\nsocial: leaderboard shown", Said);
		Assert.Equal(0, PlayerPrefs.GetInt("Social"));
	}
}
