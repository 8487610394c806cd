/*
 * Each test drives the game through Play's helpers and checks one job of it. Run feeds it text
 * commands (click, tap, swipe, wait, press), Place clears or sets the enemies' spots, and FlyAway
 * breaks the top wall and leaves through it. Results are read from scene objects, from labels by
 * name through Shown, and from the console lines collected in Said. Some tests read private fields
 * by reflection. One test runs the program as a second process to see what it keeps between runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in the game.</summary>
public class JobTests : Play {
	/// <summary>
	/// Checks the start before any click. There are four walls, one near each screen edge, and four
	/// enemies inside the UIScaler bounds, each with a turn of 90 to 200 degrees either way. Over 4
	/// s the enemies' parent turns, every enemy pauses at least once and the prompt's alpha keeps
	/// changing, while the timer stays at 15.
	/// </summary>
	[Fact]
	public void StartBuildsTheArenaWithAWobblingWaveAPulsingPromptAndAStillTimer() {
		Wall[] walls = FindAll<Wall>();
		Vector3[] onScreen = walls.Select(w => Camera.main.WorldToScreenPoint(w.transform.position)).ToArray();
		Assert.Equal(4, walls.Length);
		Assert.Contains(onScreen, p => p.y > 1240);
		Assert.Contains(onScreen, p => p.y < 40);
		Assert.Contains(onScreen, p => p.x > 690);
		Assert.Contains(onScreen, p => p.x < 30);
		Squishy[] enemies = FindAll<Squishy>();
		Assert.Equal(4, enemies.Length);
		Assert.All(enemies, e => Assert.InRange(e.transform.position.x, UIScaler.leftRect.x, UIScaler.rightRect.x));
		Assert.All(enemies, e => Assert.InRange(e.transform.position.z, UIScaler.bottomRect.z, UIScaler.topRect.z));
		float tilt = enemies[0].transform.parent.eulerAngles.y;
		// The fields are found by name: if either is renamed, GetField returns null and the checks
		// below throw.
		FieldInfo turn = typeof(Squishy).GetField("addToOrientation", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo canMove = typeof(Squishy).GetField("canMove", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.All(enemies, e => Assert.InRange(System.Math.Abs((float)turn.GetValue(e)), 90, 200));
		HashSet<Squishy> paused = new HashSet<Squishy>();
		Text prompt = Label("click");
		// Forty 0.1 s waits make 4 s. paused gathers every enemy seen with canMove false at any
		// sample, and alphas keeps the prompt's alpha at each sample.
		float[] alphas = Enumerable.Range(0, 40).Select(i => {
			Run("wait 0.1");
			paused.UnionWith(enemies.Where(e => !(bool)canMove.GetValue(e)));
			return prompt.color.a;
		}).ToArray();
		Assert.NotEqual(tilt, enemies[0].transform.parent.eulerAngles.y);
		Assert.Equal(4, paused.Count);
		// The prompt counts as pulsing when its alpha passes 0.3 at some sample and takes more
		// than five distinct values.
		Assert.True(alphas.Max() > 0.3f && alphas.Distinct().Count() > 5);
		Assert.Equal("15", Shown("timer"));
	}

	/// <summary>
	/// Place with no spots moves every enemy to the bottom-left, out of the dashes' path. The first
	/// click starts play and dashes up at more than 20. A click while still moving dashes down over
	/// twice as fast and is the first to play the dash sound. A third click in the air changes the
	/// velocity by less than 1. Once the player has stopped at a wall, a click dashes again.
	/// </summary>
	[Fact]
	public void ClickDashesTowardThePointerAndASecondDashInTheAirIsFasterUntilAWallIsTouched() {
		Place();
		Rigidbody body = Player.GetComponent<Rigidbody>();
		Run("click 360 1100");
		Assert.True(UIManager.started);
		Assert.True(body.velocity.z > 20 && System.Math.Abs(body.velocity.x) < 0.1f);
		Run("wait 0.02");
		// The first dash moves the camera: 0.02 s later its x is off 0.
		Assert.NotEqual(0, Camera.main.transform.position.x);
		float first = body.velocity.magnitude;
		Assert.DoesNotContain("sound: dash", Said);
		Run("click 360 10");
		Assert.True(body.velocity.magnitude > 2 * first && body.velocity.z < 0);
		Assert.Contains("sound: dash", Said);
		Vector3 second = body.velocity;
		Run("click 10 640");
		Assert.True(Vector3.Distance(second, body.velocity) < 1);
		// A second is enough for the player to reach a wall and stop, so the next click is a
		// ground dash again.
		Run("wait 1");
		Assert.False(Player.isMoving());
		Run("click 10 640");
		Assert.True(body.velocity.x < 0);
	}

	/// <summary>
	/// A tap aims from the player toward the point. A swipe aims along its own direction, wherever
	/// it starts. The swipe from (360,640) to (380,600) is only 20 by 40 pixels, but its y falls,
	/// so the dash still goes down at more than 20.
	/// </summary>
	[Fact]
	public void ATapAimsFromThePlayerAndASwipeAimsAlongItself() {
		Place();
		Rigidbody body = Player.GetComponent<Rigidbody>();
		Run("tap 360 1100");
		Assert.True(body.velocity.z > 20 && System.Math.Abs(body.velocity.x) < 0.1f);
		Run("wait 1");
		Run("swipe 100 200 300 200");
		Assert.True(body.velocity.x > 20 && System.Math.Abs(body.velocity.z) < 0.1f);
		Run("wait 1");
		Run("swipe 360 640 380 600");
		Assert.True(body.velocity.z < -20);
	}

	/// <summary>
	/// One enemy is set at z 2, in the path of the up dash. The dash kills it, turns it off and
	/// moves its parent under the pool transform, with a squish. Three more are then lined up below
	/// and killed in one down dash. That brings the count to 4, shows "3x combo!" and raises the
	/// top wall that the first dash sank, with wall_restored.
	/// </summary>
	[Fact]
	public void DashingIntoEnemiesSquashesThemBackIntoThePoolAndThreeMakeACombo() {
		Squishy[] enemies = Place(new Vector3(0, 0, 2));
		Run("click 360 1100");
		Run("wait 1");
		Assert.Equal(1, EnemyManager.enemiesKilled);
		Assert.False(enemies[0].gameObject.activeSelf);
		Assert.Equal(PoolManager.GetPoolTransform(), enemies[0].transform.parent.parent);
		Assert.Contains("sound: squish", Said);
		// Walls is sorted by z, so Last is the top wall, which the first dash struck and sank.
		Wall top = Walls.Last();
		float sunk = top.transform.position.y;
		Place(new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(0, 0, -2));
		Run("click 360 10");
		Run("wait 0.5");
		Assert.Equal(4, EnemyManager.enemiesKilled);
		Assert.Equal("3x combo!", Shown("combo"));
		Assert.True(top.transform.position.y > sunk);
		Assert.Contains("sound: wall_restored", Said);
	}

	/// <summary>
	/// The first dash stops below the top wall and sinks it 0.04. The wall changes colour and
	/// throws a FlyingWall, but its collider stays on. A down click, then an up click in the air,
	/// hits it again: it sinks to 0.08, the background grows redder, and a second later its
	/// collider is off. The next up dash then goes past it.
	/// </summary>
	[Fact]
	public void AWallStopsTheDashTakesTheChainedDamageAndBreaks() {
		Place();
		Wall top = Walls.Last();
		Color fresh = top.GetComponent<Renderer>().material.color;
		Run("click 360 1100");
		Run("wait 0.3");
		Assert.False(Player.isMoving());
		Assert.True(Player.transform.position.z < top.transform.position.z);
		Assert.Equal(-0.04f, top.transform.position.y, 3);
		Assert.NotEqual(fresh, top.GetComponent<Renderer>().material.color);
		Assert.NotNull(Find<FlyingWall>());
		Assert.True(top.GetComponent<Collider>().enabled);
		Color background = Camera.main.backgroundColor;
		Run("click 360 10");
		Run("click 360 1270");
		Run("wait 0.1");
		Assert.True(Camera.main.backgroundColor.r > background.r);
		Assert.Equal(-0.08f, top.transform.position.y, 3);
		Run("wait 1");
		Assert.False(top.GetComponent<Collider>().enabled);
		Run("click 360 1270");
		Run("wait 0.3");
		// Leaving through the broken wall kills the player, so either no player is left or he is
		// above the wall.
		Assert.True(Player == null || Player.transform.position.z > top.transform.position.z);
	}

	/// <summary>
	/// The first dash sinks the top wall. Killing the whole wave during a second dash raises the
	/// wall back to 0 with wall_restored, shows "Level 2", adds time and sets Squishy.speed to 2
	/// and DeathBlock.speed to -1.2. The next wave of five comes only after another second, once
	/// the player has stopped.
	/// </summary>
	[Fact]
	public void AClearedWaveRepairsAWallShowsTheLevelAndSpawnsTheNextOnceThePlayerStandsStill() {
		Place();
		Wall top = Walls.Last();
		Run("click 360 1100");
		Run("wait 0.5");
		Assert.True(top.transform.position.y < 0);
		int shown = int.Parse(Shown("timer"));
		Run("click 360 10");
		// Kill is called directly, so the wave is cleared while the player is still moving and the
		// spawn has to wait.
		foreach (Squishy s in FindAll<Squishy>()) s.Kill();
		Run("wait 0.1");
		Assert.Equal(0f, top.transform.position.y, 3);
		Assert.Contains("sound: wall_restored", Said);
		Assert.Equal("Level 2", Shown("level"));
		Assert.True(int.Parse(Shown("timer")) > shown);
		Assert.Equal(2f, Squishy.speed);
		Assert.Equal(-1.2f, DeathBlock.speed, 3);
		Assert.True(Player.isMoving());
		Assert.Equal(0, EnemyManager.enemiesAlive);
		Run("wait 1");
		Assert.Equal(5, FindAll<Squishy>().Length);
	}

	[Fact]
	public void FromLevelFourASawMovesTurnsAtWallsAndPopsThePlayer() {
		// Two clears bring level 3, which still has no saw; the third clear brings level 4.
		for (int level = 1; level < 3; level++) ClearWave();
		Assert.Empty(FindAll<DeathBlock>());
		ClearWave();
		DeathBlock saw = Find<DeathBlock>();
		Assert.NotNull(saw);
		Place();
		saw.transform.position = new Vector3(0, 0.1f, -3);
		// Setting a known heading with yaw 0 lets the turn at the right wall show as a y other
		// than 0.
		saw.transform.eulerAngles = new Vector3(90, 0, 0);
		Run("wait 0.5");
		Assert.NotEqual(-3f, saw.transform.position.z, 2);
		saw.transform.position = new Vector3(UIScaler.rightRect.x - 0.2f, 0.1f, -3);
		Run("wait 0.1");
		Assert.NotEqual(0f, saw.transform.eulerAngles.y, 1);
		// A saw on the player kills him within 0.2 s, but the grey effect comes on only a second
		// later.
		saw.transform.position = Player.transform.position;
		Run("wait 0.2");
		Assert.Null(Player);
		Assert.False(Find<Grayscale>().enabled);
		Run("wait 1");
		Assert.True(Find<Grayscale>().enabled);
		Assert.Equal("you got popped.", Shown("deathReason"));
	}

	/// <summary>
	/// Four clears reach level 5, the first with a glowing enemy, whose colour changes within 0.1
	/// s. With the saw parked in the bottom-right and the glowing enemy's parent at z 2, the up
	/// dash takes the power-up and makes the player invincible. A down dash through the saw, now at
	/// the centre, leaves him alive and pops the saw. The bottom wall stays unsunk. Two seconds
	/// later powerup_over plays and invincibility is gone.
	/// </summary>
	[Fact]
	public void AGlowingEnemyMakesThePlayerInvincibleAgainstSawsAndWalls() {
		for (int level = 1; level < 5; level++) ClearWave();
		PowerUp glow = Find<PowerUp>();
		Assert.NotNull(glow);
		Color before = glow.GetComponent<Renderer>().material.color;
		Run("wait 0.1");
		Assert.NotEqual(before, glow.GetComponent<Renderer>().material.color);
		DeathBlock saw = Find<DeathBlock>();
		saw.transform.position = new Vector3(UIScaler.rightRect.x - 0.5f, 0.1f, UIScaler.bottomRect.z + 0.5f);
		Place();
		glow.transform.parent.position = new Vector3(0, 0, 2);
		Run("click 360 1100");
		Run("wait 0.5");
		Assert.True(Player.Invincible);
		Assert.Contains("sound: powerup", Said);
		Wall bottom = Walls.First();
		saw.transform.position = new Vector3(0, 0.1f, 0);
		Run("click 360 10");
		Run("wait 0.5");
		Assert.NotNull(Player);
		Assert.False(saw.gameObject.activeSelf);
		Assert.Contains("sound: pop", Said);
		Assert.Equal(0f, bottom.transform.position.y, 3);
		Run("wait 2");
		Assert.False(Player.Invincible);
		Assert.Contains("sound: powerup_over", Said);
	}

	/// <summary>
	/// The countdown starts at 15 with the first click, so 10 s later it shows 5, with no tick yet.
	/// At 14.3 s (0.7 left) the player lives, and at 14.6 s (0.4 left) he is dead.
	/// </summary>
	[Fact]
	public void TheCountdownTicksAtThreeTwoOneAndRunsOutAtFourTenths() {
		Place();
		Run("click 360 1100");
		Run("wait 10");
		Assert.Equal("5", Shown("timer"));
		Assert.DoesNotContain("sound: tick", Said);
		Run("wait 4.3");
		Assert.NotNull(Player);
		Run("wait 0.3");
		Assert.Null(Player);
		// Split gives one piece more than there are matches, so the pieces less one is the number
		// of ticks: 3.
		Assert.Equal(3, Said.Split("sound: tick").Length - 1);
		Run("wait 1");
		Assert.Equal("you ran out of time.", Shown("deathReason"));
	}

	/// <summary>
	/// Unlike the saw death, leaving through a broken wall turns the grey effect on at once; the
	/// death reason shows a second later.
	/// </summary>
	[Fact]
	public void LeavingThroughABrokenWallKillsThePlayerAtOnce() {
		Place();
		FlyAway();
		Assert.Null(Player);
		Assert.True(Find<Grayscale>().enabled);
		Run("wait 1");
		Assert.Equal("you flew away.", Shown("deathReason"));
	}

	/// <summary>
	/// Game over shows its parts in stages. By 0.3 s it shows the kill count and heading. By 1.5 s
	/// it adds the retry label, best, enemy count and icon and enables both buttons, and the timer
	/// is hidden. On a second game over, a click at the centre shows the credits at once. The next
	/// click loads a new scene with a new UIManager and a player, and 4 s later the prompt is gone
	/// and the timer has moved off 15.
	/// </summary>
	[Fact]
	public void GameOverShowsItsPartsInStagesATapSkipsAndTheNextReloads() {
		Place();
		FlyAway();
		UIManager ui = Find<UIManager>();
		Assert.False(Label("credits").enabled);
		Assert.False(ui.leaderboard.interactable);
		Run("wait 0.3");
		Assert.True(Label("killCount").enabled && Label("heading").enabled);
		Assert.False(Label("again").enabled);
		Run("wait 1.2");
		Assert.True(Label("again").enabled && Label("best").enabled && Label("enemyCount").enabled && ui.enemyIcon.enabled);
		Assert.True(ui.leaderboard.interactable && ui.achievement.interactable);
		Assert.False(Label("timer").enabled);
		// Restart rebuilds the scene but keeps PlayerPrefs, giving a fresh game over on which to
		// try the skip.
		Restart();
		Place();
		FlyAway();
		ui = Find<UIManager>();
		Run("click 360 640");
		Assert.True(Label("credits").enabled);
		Run("click 360 640");
		Assert.NotEqual(ui, Find<UIManager>());
		Assert.NotNull(Player);
		Run("wait 4");
		Assert.Equal(0f, Label("click").color.a);
		Assert.NotEqual("15", Shown("timer"));
	}

	/// <summary>
	/// Four kills from the cleared wave plus one more make 5, so the death shows "best: 5". The
	/// second process inherits this process's environment, PLAYERPREFS included, so it reads the
	/// same stored values.
	/// </summary>
	[Fact]
	public void TheBestScoreAndGemTotalSurviveARestartOfTheProgram() {
		ClearWave();
		FindAll<Squishy>()[0].Kill();
		Place();
		FlyAway();
		Run("wait 2");
		Assert.Equal("best: 5", Shown("best"));
		Process game = Process.Start(new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true });
		// Closing standard input ends the commands; ReadToEnd then waits for the child to close
		// its output.
		game.StandardInput.Write(string.Join("\n", flyAway) + "\nwait 2\nlook\n");
		game.StandardInput.Close();
		string shown = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		Assert.Contains("text best: best: 5 ", shown);
		// The gem count is the first space-separated word after the enemyCount label. It must be
		// at least 5, because the second run adds its own kills to the stored total.
		Assert.True(int.Parse(shown.Split("text enemyCount: ")[1].Split(' ')[0]) >= 5);
	}

	/// <summary>
	/// The stub signs in at start, and that is stored as Social = 1. A death reports its score to
	/// BEST_SCORE. After the game-over stages, both buttons open their screens and the UIManager is
	/// still the same object, so pressing them reloads nothing.
	/// </summary>
	[Fact]
	public void PlayGamesSignsInTakesEachScoreAndShowsItsScreensWithoutARestart() {
		Assert.Contains("social: signed in", Said);
		Assert.Equal(1, PlayerPrefs.GetInt("Social"));
		Place();
		FlyAway();
		// Place left no enemy in the dashes' path, so the reported score is 0.
		Assert.Contains("social: score 0 on BEST_SCORE", Said);
		Run("wait 2");
		UIManager ui = Find<UIManager>();
		Run("press leaderboard");
		Assert.Contains("social: leaderboard shown", Said);
		Run("press achievement");
		Assert.Contains("social: achievements shown", Said);
		Assert.Equal(ui, Find<UIManager>());
	}

	/// <summary>
	/// A plain SoundEmitter is gone between 1.4 s and 1.6 s, while ExtendSecond keeps the other
	/// until after 2.6 s. Twenty particle spawns are expected to play both squish clips. An enemy
	/// put at the right edge turns about 180 degrees relative to its parent within 0.02 s. A dash
	/// into the right wall throws a fragment that moves and is gone within 0.8 s. The offscreen
	/// arrow's up points at the player.
	/// </summary>
	[Fact]
	public void EffectsRemoveThemselvesSwitchClipsFlyOffTurnRoundAndTrack() {
		GameObject emitter = Object.Instantiate(Resources.Load("SoundEmitter") as GameObject);
		emitter.GetComponent<DestroyAfterOneSec>().ExtendSecond();
		GameObject plain = Object.Instantiate(Resources.Load("SoundEmitter") as GameObject);
		Run("wait 1.4");
		Assert.True(plain != null);
		Run("wait 0.2");
		Assert.True(plain == null);
		Assert.True(emitter != null);
		Run("wait 1");
		Assert.True(emitter == null);
		for (int i = 0; i < 20; i++) PoolManager.SpawnParticles(Vector3.zero);
		Assert.Contains("sound: squish1", Said);
		Assert.Contains("sound: squish2", Said);
		Squishy enemy = FindAll<Squishy>()[0];
		// Taking the parent's yaw off leaves only the enemy's own turn, whatever the group's
		// rotation.
		float Turn() { return enemy.transform.eulerAngles.y - enemy.transform.parent.eulerAngles.y; }
		float before = Turn();
		Place(new Vector3(UIScaler.rightRect.x, 0, 0));
		Run("wait 0.02");
		// The remainder and Abs let a turn read as -180 or 540 pass as 180.
		Assert.InRange(Mathf.Abs((Turn() - before) % 360), 179, 181);
		Place();
		// A click at x 700, by the right edge, dashes right into the right wall.
		Run("click 700 640");
		Run("wait 0.2");
		FlyingWall fragment = Find<FlyingWall>();
		Vector3 start = fragment.transform.position;
		Run("wait 0.1");
		Assert.NotEqual(start, fragment.transform.position);
		Run("wait 0.5");
		Assert.True(fragment == null);
		Transform arrow = Find<TrackOffscreen>().transform;
		Vector3 toPlayer = (Player.transform.position - arrow.position).normalized;
		// The arrow's local up, turned into the world, must match the unit direction to the player
		// to within 0.01.
		Assert.True(Vector3.Distance(arrow.rotation * Vector3.up, toPlayer) < 0.01f);
	}
}
