using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in the game.</summary>
public class JobTests : Play {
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
		Text prompt = FindAll<Text>().Single(t => t.gameObject.name == "click");
		float[] alphas = Enumerable.Range(0, 40).Select(i => { Run("wait 0.1"); return prompt.color.a; }).ToArray();
		Assert.NotEqual(tilt, enemies[0].transform.parent.eulerAngles.y);
		Assert.True(alphas.Max() > 0.3f && alphas.Distinct().Count() > 5);
		Assert.Equal("15", Shown("timer"));
	}

	[Fact]
	public void ClickDashesTowardThePointerAndASecondDashInTheAirIsFasterUntilAWallIsTouched() {
		Place();
		Rigidbody body = Player.GetComponent<Rigidbody>();
		Run("click 360 1100");
		Assert.True(UIManager.started);
		Assert.True(body.velocity.z > 20 && System.Math.Abs(body.velocity.x) < 0.1f);
		Run("wait 0.02");
		Assert.NotEqual(0, Camera.main.transform.position.x);
		float first = body.velocity.magnitude;
		Assert.DoesNotContain("sound: dash", Said);
		Run("click 360 10");
		Assert.True(body.velocity.magnitude > 2 * first && body.velocity.z < 0);
		Assert.Contains("sound: dash", Said);
		Vector3 second = body.velocity;
		Run("click 10 640");
		Assert.True(Vector3.Distance(second, body.velocity) < 1);
		Run("wait 1");
		Assert.False(Player.isMoving());
		Run("click 10 640");
		Assert.True(body.velocity.x < 0);
	}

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

	[Fact]
	public void DashingIntoEnemiesSquashesThemBackIntoThePoolAndThreeMakeACombo() {
		Squishy[] enemies = Place(new Vector3(0, 0, 2));
		Run("click 360 1100");
		Run("wait 1");
		Assert.Equal(1, EnemyManager.enemiesKilled);
		Assert.False(enemies[0].gameObject.activeSelf);
		Assert.Equal(PoolManager.GetPoolTransform(), enemies[0].transform.parent.parent);
		Assert.Contains("sound: squish", Said);
		Wall top = FindAll<Wall>().OrderBy(w => w.transform.position.z).Last();
		float sunk = top.transform.position.y;
		Place(new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(0, 0, -2));
		Run("click 360 10");
		Run("wait 0.5");
		Assert.Equal(4, EnemyManager.enemiesKilled);
		Assert.Equal("3x combo!", Shown("combo"));
		Assert.True(top.transform.position.y > sunk);
		Assert.Contains("sound: wall_restored", Said);
	}

	[Fact]
	public void AWallStopsTheDashTakesTheChainedDamageAndBreaks() {
		Place();
		Wall top = FindAll<Wall>().OrderBy(w => w.transform.position.z).Last();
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
		Run("wait 1");
		Assert.False(top.GetComponent<Collider>().enabled);
		Run("click 360 1270");
		Run("wait 0.3");
		Assert.True(Player == null || Player.transform.position.z > top.transform.position.z);
	}
}
