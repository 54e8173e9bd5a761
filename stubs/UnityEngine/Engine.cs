// Stand-in for the Unity engine (not Unity): runs the game's scripts in fixed frames of 1/60 s.
// Engine holds what the host needs beyond Unity's API: a fresh launch, the scene loaded, frames,
// the pointer and the keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool Quitting { get; internal set; }

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double wake;
		}

		private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		private static readonly List<Collider> colliders = new List<Collider>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static bool loaded, wasDown;
		private static GameObject pressed;
		private static int frame;
		private static double time { get { return frame / 60.0; } }

		// A fresh launch: the last scene's scripts are disabled and destroyed as at quitting, the
		// clock starts again and PlayerPrefs are read from the file (none when null).
		public static void Reset (string prefsFile) {
			foreach (GameObject o in Objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) Switch(o, false);
			foreach (MonoBehaviour s in scripts.Where(s => s.awoken).ToList()) Send(s, "OnDestroy");
			Objects.Clear();
			scripts.Clear();
			colliders.Clear();
			routines.Clear();
			touching.Clear();
			loaded = wasDown = Input.down = Quitting = false;
			pressed = null;
			frame = 0;
			AudioListener.volume = 1;
			PlayerPrefs.Load(prefsFile);
			Soomla.Store.SoomlaStore.Reset();
		}

		// As when Unity has loaded a scene: its active scripts get Awake and OnEnable.
		public static void SceneLoaded () {
			loaded = true;
			foreach (MonoBehaviour s in scripts.ToList()) if (s.gameObject.activeInHierarchy) Enable(s);
		}

		public static void Pointer (Vector3 screenPoint, bool down) {
			Input.mouse = screenPoint;
			Input.down = down;
		}

		public static void KeyUp (KeyCode key) { Input.up = key; }

		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !Quitting; i--) Frame();
		}

		public static void Frame () {
			frame++;
			List<Collider> live = LiveColliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			var fresh = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					var pair = (live[i], live[j]);
					if (!Overlap(live[i], live[j])) continue;
					now.Add(pair);
					if (!touching.Contains(pair)) fresh.Add(pair);
				}
			touching = now;
			// Any two overlapping live colliders get OnTriggerEnter once, when they start to
			// touch. Unity also needs a trigger collider and a Rigidbody, and it sends
			// OnTriggerStay and OnTriggerExit, which never come here.
			foreach (var (a, b) in fresh) {
				Message(a.gameObject, "OnTriggerEnter", b);
				Message(b.gameObject, "OnTriggerEnter", a);
			}

			if (Input.down != wasDown) {
				wasDown = Input.down;
				if (wasDown) {
					pressed = Camera.allCameras.Select(HitBy).FirstOrDefault(o => o != null);
					if (pressed) Message(pressed, "OnMouseDown");
				} else if (pressed) {
					Message(pressed, "OnMouseUp");
					pressed = null;
				}
			}

			foreach (MonoBehaviour s in scripts.ToList())
				if (!s.started && Live(s)) { s.started = true; Send(s, "Start"); }
			foreach (MonoBehaviour s in scripts.ToList())
				if (s.started && Live(s)) Send(s, "Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame < frame && time >= r.wake) Step(r);
			Input.up = null;
		}

		private static GameObject HitBy (Camera camera) {
			RaycastHit hit;
			return Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue) ? hit.transform.gameObject : null;
		}

		private static bool Overlap (Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position, s = a.transform.localScale + b.transform.localScale;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}

		private static bool Live (MonoBehaviour s) { return s && s.enabled && s.gameObject.activeInHierarchy; }

		internal static IEnumerable<Collider> LiveColliders () {
			return colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy);
		}

		internal static void Register (Component c) {
			c.gameObject.components.Add(c);
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
		}

		internal static void Enable (MonoBehaviour s) {
			if (!loaded) return;
			if (!s.awoken) { s.awoken = true; Send(s, "Awake"); }
			Send(s, "OnEnable");
		}

		// The object and its active children became active (on) or inactive (off) in the hierarchy.
		internal static void Switch (GameObject o, bool on) {
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToList()) {
				if (on) {
					Enable(s);
				} else if (s.awoken) {
					routines.RemoveAll(r => r.owner == s);
					Send(s, "OnDisable");
				}
			}
			foreach (Transform t in o.transform.children.ToList()) if (t.gameObject.activeSelf) Switch(t.gameObject, on);
		}

		internal static GameObject Clone (GameObject original, Transform parent) {
			var o = new GameObject(original.name) { tag = original.tag };
			if (!original.activeSelf) o.SetActive(false);
			o.transform.parent = parent;
			o.transform.local = original.transform.local;
			o.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) Register(c.Copy(o));
			foreach (Transform t in original.transform.children) Clone(t.gameObject, o.transform);
			return o;
		}

		internal static void Remove (GameObject o) {
			Objects.Remove(o);
			foreach (Component c in o.components) {
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null && s.awoken) Send(s, "OnDestroy");
				scripts.Remove(s);
				colliders.Remove(c as Collider);
				c.destroyed = true;
			}
			o.destroyed = true;
			foreach (Transform t in o.transform.children.ToList()) Remove(t.gameObject);
		}

		internal static void Message (GameObject o, string method, params object[] args) {
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToList()) Send(s, method, args);
		}

		// Calls a script's method by name, private or public; one that returns IEnumerator runs as a
		// coroutine. An exception is written out and the game goes on, as in Unity.
		internal static void Send (MonoBehaviour s, string method, params object[] args) {
			MethodInfo m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try {
				IEnumerator steps = m.Invoke(s, args) as IEnumerator;
				if (steps != null) StartRoutine(s, steps);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator steps) {
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		private static void Step (Routine r) {
			r.frame = frame;
			bool more;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wake = time + (w == null ? 0 : w.seconds);
		}

		private static void Report (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
	}

	public static class Physics {
		// Rays point straight down here, as every camera does: the nearest box top below the origin.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			// Every collider is tested as a box of its scale, including stageBtn's MeshCollider;
			// Unity would test the mesh itself.
			foreach (Collider c in Engine.LiveColliders()) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float d = ray.origin.y - (p.y + s.y / 2);
				if (Math.Abs(ray.origin.x - p.x) * 2 < s.x && Math.Abs(ray.origin.z - p.z) * 2 < s.z && d >= 0 && d < distance) {
					distance = d;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static Vector3 mouse;
		internal static bool down;
		internal static KeyCode? up;

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever down here; Unity also tracks the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && down; }
		public static bool GetKeyUp (KeyCode key) { return up == key; }
	}

	public static class Time {
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application {
		/// <summary>
		/// Only sets the flag that stops Engine.Run. Unity ends the player, and ignores the call in
		/// the editor.
		/// </summary>
		public static void Quit () { Engine.Quitting = true; }
	}

	// In memory; with a file, read at launch and written on every SetInt (key=value lines).
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		private static string file;

		internal static void Load (string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('='))) values[kv[0]] = int.Parse(kv[1]);
		}

		public static int GetInt (string key) {
			int v;
			return values.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}
