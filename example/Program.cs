// The start: does the host's part that Unity would. It builds the game's scene in code with the real
// classes from src/ on the engine's stand-in (stubs/), runs its frame loop at 50 frames a second and
// takes the player's input as typed commands, one a line on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code; Main hands Build to Engine.Load, which runs it at start and
/// again after each Application.LoadLevel, on a freshly cleared object list.
/// </summary>
public static class Scene {
	/// <summary>
	/// Alpha is always 1. Renderers given one of these through sharedMaterial share it until a
	/// script reads Renderer.material, which swaps in a private copy.
	/// </summary>
	static Material Paint(string name, float r, float g, float b) {
		return new Material { name = name, color = new Color(r, g, b, 1) };
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// The scale is also the collision box: Engine.Overlap sizes boxes by world scale, so a
	/// localScale of 0.3 makes a 0.3-unit cube.
	/// </summary>
	static GameObject Box(GameObject g, Vector3 scale, Material material, string tag = "Untagged") {
		g.tag = tag;
		g.transform.localScale = scale;
		g.AddComponent<BoxCollider>();
		g.AddComponent<Renderer>().sharedMaterial = material;
		return g;
	}

	// An AudioSource, optionally switching among clips, that removes itself.
	static GameObject Sound(string name, params AudioClip[] choices) {
		// A prefab gets no Awake and takes no part in frames until Instantiate copies it. Copy
		// remaps references inside the copied tree, so a clone's switcher.target points at the
		// clone's own AudioSource.
		GameObject g = Engine.Prefab(name);
		AudioSource source = g.AddComponent<AudioSource>();
		if (choices.Length > 0) {
			EffectSwitcher switcher = g.AddComponent<EffectSwitcher>();
			switcher.target = source;
			switcher.choices = choices;
		}
		g.AddComponent<DestroyAfterOneSec>();
		return g;
	}

	/// <summary>
	/// The RectTransform type makes the new object's transform a RectTransform. A graphic built
	/// with enabled false is left out of Look until something enables it; only a Text receives the
	/// string.
	/// </summary>
	static T Ui<T>(Transform canvas, string name, string text = "", bool enabled = true) where T : Graphic, new() {
		GameObject g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = canvas;
		T graphic = g.AddComponent<T>();
		graphic.enabled = enabled;
		if (graphic is Text t) t.text = text;
		return graphic;
	}

	/// <summary>
	/// Engine.Frame calls onClick only while interactable is true, so a press on this button does
	/// nothing until that is set.
	/// </summary>
	static Button UiButton(Transform canvas, string name, Action onClick) {
		GameObject g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = canvas;
		Button button = g.AddComponent<Button>();
		button.interactable = false;
		button.onClick = onClick;
		return button;
	}

	/// <summary>The game's scene, in an order in which each Start finds what it needs.</summary>
	public static void Build() {
		Material background = Paint("background", 0.12f, 0.12f, 0.16f), foreground = Paint("foreground", 0.9f, 0.9f, 0.9f);
		Material playerColor = Paint("player", 1, 1, 1), enemy = Paint("enemy", 0.95f, 0.35f, 0.35f), saw = Paint("saw", 0.6f, 0.6f, 0.7f);

		// The MainCamera tag is what Camera.main matches. The 90° turn about x points the view
		// along the world's vertical axis, so Look's screen coordinates come from x and z.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 1, 0);
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		cam.AddComponent<Camera>().backgroundColor = background.color;
		UIScaler scaler = cam.AddComponent<UIScaler>();
		// The walls and overlays are prefabs, so they stay out of the scene and out of physics
		// until copied.
		scaler.nearSide = Box(Engine.Prefab("nearSide"), new Vector3(0.1f, 1, 12), foreground);
		scaler.nearSide.AddComponent<Wall>();
		scaler.farSide = Box(Engine.Prefab("farSide"), new Vector3(0.1f, 1, 12), foreground);
		scaler.farSide.AddComponent<Wall>();
		scaler.nearSideOverlay = Engine.Prefab("nearSideOverlay");
		scaler.nearSideOverlay.AddComponent<Renderer>().sharedMaterial = background;
		scaler.farSideOverlay = Engine.Prefab("farSideOverlay");
		scaler.farSideOverlay.AddComponent<Renderer>().sharedMaterial = background;
		cam.AddComponent<Grayscale>().enabled = false;

		PoolManager pool = new GameObject("Pool").AddComponent<PoolManager>();
		pool.enemyPrefab = Engine.Prefab("Enemy");
		GameObject squishy = new GameObject("Squishy");
		// The parent is set before scaling and tagging. Under the prefab root the child is not in
		// the scene, so AddComponent sends it no Awake; the "Enemy" tag and the collider sit on
		// this child, not on the root.
		squishy.transform.parent = pool.enemyPrefab.transform;
		Box(squishy, new Vector3(0.25f, 0.25f, 0.25f), enemy, "Enemy").AddComponent<Rigidbody>();
		squishy.AddComponent<Squishy>();
		squishy.AddComponent<AvoidWalls>();
		pool.buzzSaw = Box(Engine.Prefab("Saw"), new Vector3(0.57f, 0.57f, 0.57f), saw, "Hazard");
		pool.buzzSaw.AddComponent<Rigidbody>();
		pool.buzzSaw.AddComponent<DeathBlock>();
		// This same prefab is handed to the player below as its death particles.
		pool.particles = Sound("Particles", Clip("squish1"), Clip("squish2"));
		pool.confetti = Sound("Confetti", Clip("pop1"), Clip("pop2"));

		GameObject player = Box(new GameObject("Player"), new Vector3(0.3f, 0.3f, 0.3f), playerColor, "Player");
		player.transform.position = new Vector3(0.5f, 0, 0.5f);
		player.AddComponent<Rigidbody>();
		player.AddComponent<LineRenderer>().sharedMaterial = Paint("line", 0.9f, 0.9f, 0.9f);
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.deathParticles = pool.particles;
		controller.playerColor = playerColor;

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		game.backgroundColor = background;
		game.foregroundColor = foreground;
		game.playerColor = playerColor;
		game.camObject = cam;
		game.wallFrag = Engine.Prefab("WallFragment");
		game.wallFrag.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		game.wallFrag.AddComponent<Renderer>().sharedMaterial = foreground;
		game.wallFrag.AddComponent<FlyingWall>();

		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.soundEmitter = Sound("SoundEmitter");
		audio.wallRestored = new[] { Clip("wall_restored") };
		audio.playerDash = new[] { Clip("dash") };
		// Registered so Resources.Load("SoundEmitter") returns the very prefab held by the
		// AudioManager; the clips are registered under their own names.
		Resources.Add("SoundEmitter", audio.soundEmitter);
		foreach (string clip in new[] { "tick", "powerup", "powerup_over" }) Resources.Add(clip, Clip(clip));

		SocialManagerInterface social = new GameObject("SocialManagerInterface").AddComponent<SocialManagerInterface>();

		GameObject canvasObject = new GameObject("UI", typeof(RectTransform));
		Transform canvas = canvasObject.transform;
		((RectTransform)canvas).rect = new Rect { width = Screen.width };
		UIManager ui = canvasObject.AddComponent<UIManager>();
		ui.text = Ui<Text>(canvas, "timer", "15");
		ui.click = Ui<Text>(canvas, "click", "tap to start");
		// Color.clear has alpha 0, so Look lists this text as enabled but with alpha 0.00.
		ui.click.color = Color.clear;
		ui.combo = Ui<Text>(canvas, "combo");
		ui.jumps = Ui<Text>(canvas, "jumps", "+1 second");
		ui.jumps.color = Color.clear;
		ui.level = Ui<Text>(canvas, "level");
		ui.boostNotify = Ui<Text>(canvas, "boostNotify", "wall repaired!");
		ui.boostNotify.color = Color.clear;
		ui.heading = Ui<Text>(canvas, "heading", "game over", false);
		ui.killCount = Ui<Text>(canvas, "killCount", "", false);
		ui.deathReason = Ui<Text>(canvas, "deathReason", "", false);
		ui.again = Ui<Text>(canvas, "again", "tap to play again", false);
		ui.best = Ui<Text>(canvas, "best", "", false);
		ui.credits = Ui<Text>(canvas, "credits", "thanks for playing", false);
		ui.enemyCount = Ui<Text>(canvas, "enemyCount", "", false);
		ui.enemyIcon = Ui<Image>(canvas, "enemyIcon", "", false);
		ui.enemyIcon.preferredWidth = 64;
		ui.leaderboard = UiButton(canvas, "leaderboard", social.OpenLeaderboard);
		ui.achievement = UiButton(canvas, "achievement", social.OpenAchievements);
		ui.socialManagerInterface = social;

		GameObject arrow = new GameObject("Arrow");
		arrow.transform.position = new Vector3(0, 0, -4);
		arrow.AddComponent<Renderer>().sharedMaterial = foreground;
		arrow.AddComponent<TrackOffscreen>().toTrack = player.transform;

		new GameObject("EnemyManager").AddComponent<EnemyManager>().invincible = Paint("invincible", 1, 1, 1);
	}
}

/// <summary>
/// Turns typed commands into frames of input for the engine, and prints what the screen holds.
/// </summary>
public static class Program {
	/// <summary>
	/// The last pointer position. A press command clicks wherever the last click, tap or swipe left
	/// it.
	/// </summary>
	static Vector3 mouse;

	static void Frame(bool down = false, bool up = false, params Touch[] fingers) {
		Input.Feed(mouse, down, up, fingers);
		// Read back because Feed replaces the given position with the first finger's position
		// whenever there are touches.
		mouse = Input.mousePosition;
		Engine.Frame();
	}

	static Touch Finger(float x, float y, TouchPhase phase) {
		return new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase };
	}

	/// <summary>Runs one typed command: the host's input for a frame or more.</summary>
	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Invariant culture, so "1.5" parses the same under any system locale.
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try {
			switch (w[0]) {
				case "click":
					mouse = new Vector3(f(1), f(2), 0);
					// A click takes two frames: the button goes down in the first and comes up in
					// the second.
					Frame(true);
					Frame(false, true);
					break;
				case "tap":
					Frame(false, false, Finger(f(1), f(2), TouchPhase.Began));
					Frame(false, false, Finger(f(1), f(2), TouchPhase.Ended));
					break;
				case "swipe":
					Frame(false, false, Finger(f(1), f(2), TouchPhase.Began));
					// The finger moves in four even steps: a swipe from 0 0 to 100 200 passes 25
					// 50, 50 100, 75 150 and 100 200. The whole swipe takes six frames.
					for (int i = 1; i <= 4; i++)
						Frame(false, false, Finger(f(1) + (f(3) - f(1)) * i / 4, f(2) + (f(4) - f(2)) * i / 4, TouchPhase.Moved));
					Frame(false, false, Finger(f(3), f(4), TouchPhase.Ended));
					break;
				case "press":
					// Only live buttons are searched, and First matches by object name. The up
					// frame that follows clicks the button if it is interactable, then clears
					// Engine.pressed.
					Engine.pressed = UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == w[1]);
					Frame(true);
					Frame(false, true);
					break;
				case "wait":
					// Seconds become 0.02-second frames: wait 1 runs 50 frames.
					for (int i = Mathf.RoundToInt(f(1) / Engine.step); i > 0; i--) Frame();
					break;
				case "look":
					Look();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException) {
			Console.WriteLine("bad command: " + line);
		}
	}

	// What the screen shows: the enabled texts, then each active object with a Renderer.
	static void Look() {
		Camera cam = Camera.main;
		// ", grey" is shown only while the camera's Grayscale component is enabled.
		Console.WriteLine("screen: background " + cam.backgroundColor + (cam.GetComponent<Grayscale>().enabled ? ", grey" : ""));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
			Console.WriteLine("text " + t.gameObject.name + ": " + t.text + " (alpha " + t.color.a.ToString("F2") + ")");
		// Line renderers are skipped; every other renderer is printed at its screen position in
		// pixels with its material's colour.
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => !(r is LineRenderer))) {
			Vector3 p = cam.WorldToScreenPoint(r.transform.position);
			Console.WriteLine(r.gameObject.name + " at " + p.x.ToString("F0") + " " + p.y.ToString("F0") + " " + r.sharedMaterial.color);
		}
	}

	static void Main() {
		Engine.Load(Scene.Build);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		// PlayerPrefs is written once, after standard input ends, to the file chosen when the
		// values were last read.
		PlayerPrefs.Save();
	}
}
