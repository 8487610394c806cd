using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as the program does, on a freshly built scene with its own PlayerPrefs
/// file, and plays it with the start's commands.</summary>
public class Play : IDisposable {
	protected StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	public Play() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Social.refuseSignIn = false;
		Console.SetOut(output);
		Restart();
	}

	/// <summary>Builds the scene again as a new start of the program does, keeping PlayerPrefs.</summary>
	protected static void Restart() {
		UIManager.started = false;
		typeof(SocialManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Engine.Load(Scene.Build);
		Run("wait 0.1");
	}

	public void Dispose() { Console.SetOut(console); }

	protected static void Run(string command) { Program.Run(command); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static T[] FindAll<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }
	protected static PlayerController Player { get { return Find<PlayerController>(); } }

	/// <summary>A click at the screen point over a world position.</summary>
	protected static void ClickAt(Vector3 world) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Run("click " + p.x + " " + p.y);
	}

	/// <summary>Puts the live enemies at these spots, in order, and the rest by the bottom-left corner.</summary>
	protected static Squishy[] Place(params Vector3[] spots) {
		Squishy[] enemies = FindAll<Squishy>();
		for (int i = 0; i < enemies.Length; i++) {
			enemies[i].transform.parent.position = i < spots.Length ? spots[i] : UIScaler.leftRect + new Vector3(0.6f, 0, -3.5f - i * 0.4f);
			enemies[i].transform.localPosition = Vector3.zero;
		}
		return enemies;
	}

	/// <summary>Kills every live enemy, then lets the player stand still until the next wave spawns.</summary>
	protected static void ClearWave() {
		foreach (Squishy s in FindAll<Squishy>()) s.Kill();
		Run("wait 1");
	}

	/// <summary>Dashes up, breaks the top wall with a two-dash slam once the start's shake is over, then
	/// dashes out through it.</summary>
	protected static readonly string[] flyAway = { "click 360 1270", "wait 0.3", "click 360 10", "click 360 1270", "wait 1", "click 360 1270" };
	protected static void FlyAway() {
		foreach (string command in flyAway) Run(command);
		Run("wait 0.4");
	}

	protected string Said { get { return output.ToString(); } }
	protected static UnityEngine.UI.Text Label(string name) {
		return FindAll<UnityEngine.UI.Text>().Single(t => t.gameObject.name == name);
	}
	protected static string Shown(string name) { return Label(name).text; }

	/// <summary>The four walls, from the bottom one to the top one.</summary>
	protected static Wall[] Walls { get { return FindAll<Wall>().OrderBy(w => w.transform.position.z).ToArray(); } }
}
