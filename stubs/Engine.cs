// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy, coroutines,
// physics and the frame loop. Unity is a host these machines lack and is not rebuilt: this runs the
// game's MonoBehaviours as Unity would, with only the members the game uses, plus Engine, through
// which the start builds the scene, makes prefabs and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)Engine.Copy((GameObject)(Object)original);
		}
		public static void Destroy(Object o) { Engine.toDestroy.Add(o); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live().OfType<T>().ToArray(); }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static Object Alive(Object o) { return o is null || o.destroyed ? null : o; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		// A RectTransform among the types makes it the object's transform, as for UI objects.
		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
		}

		public bool active { get { return activeSelf; } }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !(transform.parent == null ? prefab : !transform.parent.gameObject.inScene); } }

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = (T)Attach(new T());
			if (inScene) Engine.Send(c, "Awake");
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return Engine.Below(this, includeInactive).OfType<T>().FirstOrDefault();
		}
		public bool CompareTag(string t) { return tag == t; }

		// Deactivating calls OnDisable and stops the coroutines of every script below.
		public void SetActive(bool value) {
			if (activeInHierarchy && !value)
				foreach (MonoBehaviour b in Engine.Below(this).OfType<MonoBehaviour>().ToList()) {
					b.StopAllCoroutines();
					if (b.enabled) Engine.Send(b, "OnDisable");
				}
			activeSelf = value;
		}

		public static GameObject FindGameObjectWithTag(string t) {
			return Engine.objects.FirstOrDefault(g => g.inScene && g.activeInHierarchy && g.CompareTag(t));
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool isActiveAndEnabled { get { return enabled && gameObject.inScene && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs at once up to the first yield, then once a frame after Update.
		public void StartCoroutine(IEnumerator routine) { Launch(routine, null); }
		// Starts the coroutine method of that name with its argument; only these stop by name.
		public void StartCoroutine(string method, object value) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Launch((IEnumerator)m.Invoke(this, new[] { value }), method);
		}
		void Launch(IEnumerator routine, string name) {
			Engine.Routine r = new Engine.Routine { owner = this, body = routine, name = name };
			if (routine.MoveNext() && !r.done) Engine.routines.Add(r);
		}
		public void StopCoroutine(string method) {
			foreach (Engine.Routine r in Engine.routines)
				if (r.owner == this && r.name == method) r.done = true;
		}
		public void StopAllCoroutines() {
			foreach (Engine.Routine r in Engine.routines)
				if (r.owner == this) r.done = true;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform p;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return p; }
			set {
				Vector3 wp = position;
				Quaternion wr = rotation;
				if (p != null) p.children.Remove(this);
				p = value;
				if (p != null) p.children.Add(this);
				position = wp;
				rotation = wr;
			}
		}
		public Vector3 position {
			get { return TransformPoint(Vector3.zero); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		internal Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

		Vector3 TransformPoint(Vector3 v) {
			Vector3 r = lp + lr * Vector3.Scale(localScale, v);
			return p == null ? r : p.TransformPoint(r);
		}
		Vector3 InverseTransformPoint(Vector3 w) {
			Vector3 r = Quaternion.Inverse(lr) * ((p == null ? w : p.InverseTransformPoint(w)) - lp);
			return new Vector3(r.x / localScale.x, r.y / localScale.y, r.z / localScale.z);
		}

		public void Translate(Vector3 v, Space space = Space.Self) { position += space == Space.World ? v : rotation * v; }
		public void Rotate(Vector3 euler) { lr = lr * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}

	public static class Time {
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Debug {
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		// Mass 1: a force adds its push over one step.
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}
	public class HideInInspector : Attribute { }

	public static class Application {
		public static int loadedLevel { get { return 0; } }
		// The scene is built again at the end of this frame; static fields keep their values.
		public static void LoadLevel(int level) { Engine.reload = true; }
	}

	/// <summary>The host's side: builds the scene, makes prefabs and runs the frames.</summary>
	public static class Engine {
		public const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static bool reload;
		static Action build;
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>The UI button that the pointer is on; a tap on it clicks it when the button comes up.</summary>
		public static UI.Button pressed;

		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string name;
			internal bool done;
		}

		/// <summary>Clears the scene and builds it with the given builder, now and at each LoadLevel.</summary>
		public static void Load(Action builder) {
			foreach (GameObject g in objects)
				foreach (Component c in g.components) c.destroyed = g.destroyed = true;
			objects.Clear();
			routines.Clear();
			toDestroy.Clear();
			touching.Clear();
			reload = false;
			build = builder;
			build();
		}

		/// <summary>An object that gets no messages until it is copied by Instantiate.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		internal static IEnumerable<Component> Below(GameObject g, bool inactive = true) {
			if (!inactive && !g.activeInHierarchy) yield break;
			foreach (Component c in g.components) yield return c;
			foreach (Transform t in g.transform.children.ToList())
				foreach (Component c in Below(t.gameObject, inactive)) yield return c;
		}

		internal static IEnumerable<Component> Live() {
			return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).ToList();
		}

		internal static void Send(Component c, string message, object arg = null) {
			Type type = c.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
				messages[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		internal static GameObject Copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) {
					if (from is Behaviour behaviour) ((Behaviour)pair.Value).enabled = behaviour.enabled;
					for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object value = f.GetValue(from);
							f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
						}
				}
			foreach (MonoBehaviour b in Below(copy).OfType<MonoBehaviour>().ToList()) Send(b, "Awake");
			return copy;
		}

		static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map, Transform parent = null) {
			GameObject g = new GameObject(from.name, from.transform.GetType()) { tag = from.tag, activeSelf = from.activeSelf };
			map[from] = g;
			map[from.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localScale = from.transform.localScale;
			g.transform.lr = from.transform.lr;
			g.transform.lp = from.transform.lp;
			foreach (Component c in from.components)
				if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in from.transform.children) CopyTree(child.gameObject, map, g.transform);
			return g;
		}

		/// <summary>One frame of fixed length: Start where due, FixedUpdate, physics, a click on the pressed
		/// button, Update, coroutines, LateUpdate, then pending destroys and a pending reload.</summary>
		public static void Frame() {
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>())
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Send(b, "Start");
				}
			Each("FixedUpdate");
			Physics();
			if (pressed != null && Input.GetMouseButtonUp(0)) {
				if (pressed.interactable && pressed.onClick != null) pressed.onClick();
				pressed = null;
			}
			Each("Update");
			foreach (Routine r in routines.ToList())
				if (r.done || r.owner == null || !r.owner.gameObject.inScene || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) r.done = true;
			routines.RemoveAll(r => r.done);
			Each("LateUpdate");
			foreach (Object o in toDestroy.ToList()) {
				if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				} else if (o is GameObject g) {
					foreach (Component part in Below(g)) part.destroyed = part.gameObject.destroyed = true;
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				}
			}
			toDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (reload) Load(build);
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>())
				if (b.started && b.isActiveAndEnabled) Send(b, message);
		}

		// Non-kinematic bodies move by their velocity in sub-steps of at most 0.05 units. A body that runs
		// into a collider without a Rigidbody is pushed back out and loses its speed into it. Touching pairs
		// get OnCollisionEnter, then OnCollisionStay on each later step.
		static void Physics() {
			List<Collider> all = Live().OfType<Collider>().Where(c => c.enabled).ToList();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			foreach (Collider a in all) {
				Rigidbody body = a.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic) continue;
				int n = Math.Max(1, (int)Math.Ceiling(body.velocity.magnitude * step / 0.05f));
				for (int i = 0; i < n; i++) {
					a.transform.position += body.velocity * (step / n);
					foreach (Collider b in all) {
						if (b == a || !Overlap(a.transform, b.transform, out Vector3 push)) continue;
						if (!now.Contains((a, b)) && !now.Contains((b, a))) now.Add((a, b));
						if (b.GetComponent<Rigidbody>() != null) continue;
						a.transform.position += push;
						Vector3 normal = push.normalized;
						body.velocity -= normal * Math.Min(0, Vector3.Dot(body.velocity, normal));
					}
				}
			}
			foreach ((Collider a, Collider b) in now) {
				string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnCollisionStay" : "OnCollisionEnter";
				Collide(a, b, message);
				Collide(b, a, message);
			}
			touching = now;
		}

		static void Collide(Collider self, Collider other, string message) {
			if (!self.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, new Collision { gameObject = other.gameObject });
		}

		// Boxes of the objects' world scale, turned with them, tested on the separating axes; push is the
		// shortest move that takes a out of b.
		static bool Overlap(Transform a, Transform b, out Vector3 push) {
			Vector3[] ua = Axes(a), ub = Axes(b);
			Vector3 d = a.position - b.position;
			push = Vector3.zero;
			float best = float.MaxValue;
			foreach (Vector3 axis in ua.Concat(ub).Concat(ua.SelectMany(x => ub.Select(y => Vector3.Cross(x, y))))) {
				if (axis.magnitude < 1e-4f) continue;
				Vector3 n = axis.normalized;
				float dist = Vector3.Dot(d, n), depth = Reach(ua, n) + Reach(ub, n) - Math.Abs(dist);
				if (depth <= 0) return false;
				if (depth < best) {
					best = depth;
					push = n * (dist < 0 ? -depth : depth);
				}
			}
			return true;
		}
		static Vector3[] Axes(Transform t) {
			Vector3 s = t.lossyScale / 2;
			Quaternion r = t.rotation;
			return new[] { r * new Vector3(s.x, 0, 0), r * new Vector3(0, s.y, 0), r * new Vector3(0, 0, s.z) };
		}
		static float Reach(Vector3[] half, Vector3 n) { return half.Sum(h => Math.Abs(Vector3.Dot(h, n))); }
	}
}
