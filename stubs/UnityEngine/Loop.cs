// Stand-in for the Unity 4 engine's player loop, not the engine itself: the scene's objects, the scenes
// that Application.LoadLevel builds, and the frame: Start, triggers, Update, coroutines, LateUpdate,
// OnGUI, then destruction and a pending load or quit. The start feeds it clicks, keys and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Loop {
		/// <summary>The scenes by name, each a builder that the start registers.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The GUI buttons drawn in the last frame: label and screen rectangle.</summary>
		public static readonly List<KeyValuePair<string, Rect>> buttons = new List<KeyValuePair<string, Rect>>();
		public static string scene;
		public static int frames;
		public static bool quit;
		internal static string pendingLevel;
		internal static bool quitting;
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Vector3? click;
		static KeyCode key;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
		}

		/// <summary>Seconds since the scene was loaded.</summary>
		public static float time { get { return frames / 60f; } }

		/// <summary>Destroys every object and builds the named scene; an unknown name logs an error.</summary>
		public static void Load (string name) {
			if (!scenes.ContainsKey(name)) {
				Debug.Log("Error: level '" + name + "' is unknown");
				return;
			}
			foreach (GameObject o in objects) Kill(o);
			objects.Clear();
			routines.Clear();
			touching.Clear();
			buttons.Clear();
			scene = name;
			frames = 0;
			Debug.Log("Loaded level " + name);
			scenes[name]();
		}

		/// <summary>A click released at pixel x, y (origin top-left) on the next frame.</summary>
		public static void Click (float x, float y) { click = new Vector3(x, Screen.height - y, 0); }

		/// <summary>The key is held during the next frame.</summary>
		public static void Hold (KeyCode k) { key = k; }

		public static void Run (float seconds) {
			for (int n = (int)Math.Round(seconds * 60); n > 0 && !quit; n--) Frame();
		}

		public static void Frame () {
			Time.deltaTime = 1 / 60f;
			frames++;
			Input.clicked = click.HasValue;
			if (click.HasValue) Input.mousePosition = click.Value;
			Input.held = key;
			click = null;
			key = KeyCode.None;
			foreach (MonoBehaviour b in Scripts())
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			Triggers();
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.active) routines.Remove(r);
				else if (r.at <= time + 1e-4f && !Step(r)) routines.Remove(r);
			Each("LateUpdate");
			buttons.Clear();
			Each("OnGUI");
			foreach (GameObject o in destroyQueue) {
				if (!ReferenceEquals(o.transform.parent, null)) o.transform.parent.children.Remove(o.transform);
				Kill(o);
			}
			destroyQueue.Clear();
			objects.RemoveAll(o => o.destroyed);
			Input.clicked = false;
			Input.held = KeyCode.None;
			if (quitting) {
				quitting = false;
				quit = true;
			} else if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		/// <summary>Sends the message to every script of every active object, as the platform does.</summary>
		public static void Send (string method) {
			foreach (MonoBehaviour b in Scripts()) if (Live(b)) Call(b, method);
		}

		static void Kill (GameObject o) {
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			foreach (Transform child in o.transform.children) Kill(child.gameObject);
		}

		static bool Live (MonoBehaviour b) { return b && b.enabled && b.gameObject.active; }

		static List<MonoBehaviour> Scripts () {
			var list = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each (string method) {
			foreach (MonoBehaviour b in Scripts()) if (b.started && Live(b)) Call(b, method);
		}

		internal static List<Collider> Colliders () {
			var list = new List<Collider>();
			foreach (GameObject o in objects) {
				Collider c = o.active ? o.GetComponent<Collider>() : null;
				if (c) list.Add(c);
			}
			return list;
		}

		/// <summary>OnTriggerEnter on both objects on the first frame two boxes overlap, one a trigger.</summary>
		static void Triggers () {
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (!(a.isTrigger || b.isTrigger) || amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Enter(a, b);
					Enter(b, a);
				}
			touching = now;
		}

		static void Enter (Collider self, Collider other) {
			foreach (Component c in self.gameObject.components.ToArray()) if (c is MonoBehaviour && Live((MonoBehaviour)c)) Call((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step (Routine r) {
			if (!r.body.MoveNext()) return false;
			var wait = r.body.Current as WaitForSeconds;
			r.at = time + (wait != null ? wait.seconds : 0);
			return true;
		}

		/// <summary>Calls the script's method if it has one; an exception is logged, as Unity does.</summary>
		internal static bool Call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return false;
			try {
				m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				string[] stack = (e.InnerException.StackTrace ?? "").Split('\n');
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " " + stack[0].Trim());
			}
			return true;
		}
	}
}
