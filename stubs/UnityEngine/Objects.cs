// Stand-in for Unity's object model (not Unity): game objects, components and their lifecycle,
// run by Engine. Only what the game's scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned here, since anything else fails the cast. Unity
			// clones components and assets too.
			GameObject o = (GameObject)original;
			return Instantiate(o, o.transform.position, new Quaternion());
		}

		// The clone is a root object, active as the original's own flag; rotation is ignored.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			if (clone.activeSelf) Engine.Switch(clone, true);
			return clone;
		}

		/// <summary>
		/// Only GameObjects are accepted, and they are destroyed at once. Unity also destroys
		/// components and delays the destruction to the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject o = (GameObject)obj;
			if (o.activeInHierarchy) Engine.Switch(o, false);
			if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
			Engine.Remove(o);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.Switch(this, value);
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Engine.Register(c);
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null && activeInHierarchy) Engine.Enable(s);
			return c;
		}

		// Calls the named method on each of this object's scripts, as a UI event does.
		public void SendMessage (string methodName) {
			// A method name that no script has does nothing here; Unity's SendMessage logs an
			// error by default.
			Engine.Message(this, methodName);
		}

		public static GameObject Find (string name) {
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy (GameObject to) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null) s.awoken = s.started = false;
			Renderer r = c as Renderer;
			if (r != null) r.material = new Material { mainTexture = r.material.mainTexture };
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine(this, routine); }

		public void StartCoroutine (string methodName) { Engine.Send(this, methodName); }

		public static void print (object message) { Debug.Log(message); }
	}

	// Position in world = parent's position + local offset; rotation and parent scale are ignored.
	public class Transform : Component {
		internal Vector3 local;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}
	}

	// An axis-aligned box of the object's own localScale around its position.
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Texture : Object { }
	public class Mesh : Object { }
	public class Material : Object { public Texture mainTexture; }
	public class Renderer : Component { public Material material = new Material(); }
	public class MeshFilter : Component { public Mesh mesh; }
	public class TextMesh : Component { public string text; }

	public class AudioSource : Behaviour {
		/// <summary>
		/// Prints the object's name instead of playing a clip, and prints nothing when the listener
		/// is muted. The tests read these lines.
		/// </summary>
		public void Play () { if (AudioListener.volume > 0) Console.WriteLine("sound: " + name); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	// Looks straight down; 480x800 px screen, 100 px a unit, centred on the camera's x,z.
	public class Camera : Behaviour {
		public static Camera main {
			get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public static Camera[] allCameras {
			get {
				return Engine.Objects.Select(o => o.GetComponent<Camera>())
					.Where(c => c && c.enabled && c.gameObject.activeInHierarchy).ToArray();
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * 100 + 240, (p.z - c.z) * 100 + 400, c.y - p.y);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3((s.x - 240) / 100 + c.x, c.y - s.z, (s.y - 400) / 100 + c.z);
		}

		public Ray ScreenPointToRay (Vector3 s) {
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), new Vector3(0, -1, 0));
		}
	}
}
