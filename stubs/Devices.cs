// Stand-in for the Unity engine's device side (UnityEngine: Camera, Screen, Input, Renderer, AudioSource,
// Resources, PlayerPrefs) and UnityEngine.UI. Unity is a host these machines lack: nothing is drawn and
// there is no sound device, so AudioSource.Play writes one line naming its clip; the start feeds the input,
// the screen's size and the resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		public static int width = 720, height = 1280;
	}

	// Orthographic: the view is 2 * orthographicSize high and as wide as the screen's aspect makes it.
	public class Camera : Behaviour {
		internal float orthographicSize = 5;
		public Color backgroundColor;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		Vector3 View { get { return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 1); } }

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			return transform.position + transform.rotation * Vector3.Scale(new Vector3(v.x - 0.5f, v.y - 0.5f, v.z), View);
		}
		public Vector3 WorldToViewportPoint(Vector3 w) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position), view = View;
			return new Vector3(l.x / view.x + 0.5f, l.y / view.y + 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		static bool down, up;
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		/// <summary>The host's input for the next frame. As on a phone, the first touch also moves the
		/// mouse and presses its button.</summary>
		public static void Feed(Vector3 mouse, bool buttonDown, bool buttonUp, params Touch[] fingers) {
			touches = fingers;
			if (fingers.Length > 0) {
				mouse = fingers[0].position;
				buttonDown = fingers[0].phase == TouchPhase.Began;
				buttonUp = fingers[0].phase == TouchPhase.Ended;
			}
			mousePosition = mouse;
			down = buttonDown;
			up = buttonUp;
		}
	}

	public class Material : Object {
		public Color color;
		public Material() { }
		public Material(Material source) {
			name = source.name;
			color = source.color;
		}
	}

	// Reading material gives this renderer a copy of its shared material first, as in Unity.
	public class Renderer : Component {
		Material shared;
		bool own;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		public Material material {
			get {
				if (!own && shared != null) shared = new Material(shared);
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public void Play() { Console.WriteLine("sound: " + (clip == null ? "none" : clip.name)); }
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>The host registers what Load finds under a name.</summary>
		public static void Add(string name, Object asset) { assets[name] = asset; }
		public static Object Load(string name) { return assets.TryGetValue(name, out Object o) ? o : null; }
		public static Object Load(string name, Type type) { Object o = Load(name); return type.IsInstanceOfType(o) ? o : null; }
	}

	// Kept in the plain file that PLAYERPREFS names (playerprefs.txt by default), one key=value a line.
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
				if (path != file) {
					file = path;
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save() {
			string[] lines = Values.Select(p => p.Key + "=" + p.Value).ToArray();
			File.WriteAllLines(file, lines);
		}
	}

	public struct Rect {
		public float width;
	}

	public class RectTransform : Transform {
		public Rect rect;
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}

	public class Text : Graphic {
		public string text = "";
		internal int fontSize = 40;
		public float preferredWidth { get { return text.Length * fontSize / 2f; } }
	}

	public class Image : Graphic {
		public float preferredWidth;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;
	}
}

namespace UnityEngine.SceneManagement {
	// Imported by PlayerController; nothing in it is called.
	public static class SceneManager { }
}
