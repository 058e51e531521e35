// Stand-in for the Unity engine: only the members the game's scripts call, and the frame loop the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 operator * (Vector3 v, float d) { return new Vector3 (v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator - (Vector3 v) { return v * -1; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString () { return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	// Every turn here is about the vertical axis.
	public struct Quaternion {
		float degrees;
		public static Quaternion identity { get { return new Quaternion (); } }
		/// <summary>
		/// Only the y angle is kept, so every rotation here is a turn about the vertical axis;
		/// Unity's Euler combines all three angles.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { degrees = y }; }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double a = q.degrees * Math.PI / 180, cos = Math.Cos (a), sin = Math.Sin (a);
			return new Vector3 ((float) (v.x * cos + v.z * sin), v.y, (float) (v.z * cos - v.x * sin));
		}
	}

	public class Object {
		public string name;

		// Copies the original's object and components; returns the copy's part of the original's kind.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Component part = original as Component;
			GameObject from = part != null ? part.gameObject : (GameObject) original;
			GameObject copy = new GameObject (from.name + "(Clone)");
			copy.components.Clear ();
			from.components.ForEach (c => copy.Add (c.Copy ()));
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return part == null ? copy : copy.components[from.components.IndexOf (part)];
		}

		/// <summary>
		/// Only a GameObject can be passed in this stub, because a Component fails the cast;
		/// Unity's Destroy also removes a single component.
		/// </summary>
		public static void Destroy (Object obj) { Engine.dead.Add ((GameObject) obj); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name, params Type[] types) {
			this.name = name;
			Engine.objects.Add (this);
			Add (new Transform ());
			foreach (Type t in types) Add ((Component) Activator.CreateInstance (t));
		}
		internal void Add (Component c) { c.gameObject = this; components.Add (c); }
		public Transform transform { get { return (Transform) components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : Component { return (T) components.Find (c => c is T); }
		public static GameObject Find (string name) { return Engine.objects.Find (go => go.activeSelf && go.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		internal Component Copy () { return (Component) MemberwiseClone (); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Routine { owner = this, body = routine }); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion localRotation;
		// Moves along the object's own axes.
		public void Translate (Vector3 v) {
			Vector3 d = localRotation * v;
			position = new Vector3 (position.x + d.x, position.y + d.y, position.z + d.z);
		}
	}

	// A trigger box centred on its object.
	public class Collider : Component {
		/// <summary>
		/// Unity's Collider has no size field; this stub's collider is a box, like Unity's
		/// BoxCollider.
		/// </summary>
		public Vector3 size = new Vector3 (1, 1, 1);
		internal bool Touches (Collider o) {
			Vector3 a = transform.position, b = o.transform.position, s = new Vector3 (size.x + o.size.x, size.y + o.size.y, size.z + o.size.z);
			return Math.Abs (a.x - b.x) * 2 < s.x && Math.Abs (a.y - b.y) * 2 < s.y && Math.Abs (a.z - b.z) * 2 < s.z;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> flags; // made on first use, so copies of a prefab do not share it
		public bool GetBool (string name) { return flags != null && flags.ContainsKey (name) && flags[name]; }
		public void SetBool (string name, bool value) {
			if (GetBool (name) != value) Console.WriteLine ("animation " + gameObject.name + " " + name + " " + value);
			(flags = flags ?? new Dictionary<string, bool> ())[name] = value;
		}
	}

	public class AudioSource : Behaviour { public void Play () { Console.WriteLine ("sound " + gameObject.name); } }

	/// <summary>
	/// This stub uses a fixed 0.02 seconds per frame, where Unity measures the time of each frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }

	public static class Random {
		static System.Random random = new ();
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// The values are kept in memory for the process only, where Unity saves them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.next = name; }
		/// <summary>
		/// This stub only records and prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Engine.url = url; Console.WriteLine ("open " + url); }
	}

	class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; }

	// The player loop: scenes by name, loading one, and frames of a fixed deltaTime.
	public static class Engine {
		public static List<GameObject> objects = new ();
		public static string scene, next, url;
		internal static List<GameObject> dead = new ();
		static Dictionary<string, Action> scenes = new ();
		static List<Routine> routines = new ();
		static HashSet<MonoBehaviour> started = new ();
		static HashSet<(Collider, Collider)> touching = new ();
		static double time;

		public static void Register (string name, Action build) { scenes[name] = build; }

		public static void Load (string name) {
			objects.Clear ();
			started.Clear ();
			scene = name;
			next = null;
			scenes[name] ();
		}

		// Takes an object out of the scene, to be instantiated only.
		public static GameObject Prefab (GameObject go) { objects.Remove (go); return go; }

		public static void Wait (float seconds) {
			for (int i = (int) Math.Round (seconds / Time.deltaTime); i > 0; i--) Step ();
		}

		public static void Step () {
			time += Time.deltaTime;
			GameObject[] all = objects.Where (go => go.activeSelf).ToArray ();
			foreach (GameObject go in all) Call (go, "Start");
			foreach (GameObject go in all) Call (go, "Update");
			foreach (Routine r in routines.ToArray ()) {
				if (!objects.Contains (r.owner.gameObject)) routines.Remove (r);
				else if (time >= r.wake) Resume (r);
			}
			Collider[] boxes = all.Select (go => go.GetComponent<Collider> ()).Where (c => c != null).ToArray ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					Collider a = boxes[i], b = boxes[j];
					if (a.Touches (b) && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						Call (a.gameObject, "OnTriggerEnter", b);
						Call (b.gameObject, "OnTriggerEnter", a);
					}
				}
			}
			touching = now;
			foreach (GameObject go in dead) objects.Remove (go);
			dead.Clear ();
			if (next != null) Load (next);
		}

		// Runs a coroutine to its next yield.
		internal static void Resume (Routine r) {
			routines.Remove (r);
			if (!r.body.MoveNext ()) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = time + (wait == null ? 0 : wait.seconds);
			routines.Add (r);
		}

		// Calls a message on each script of the object, found by name as Unity does.
		static void Call (GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || (message == "Start" && !started.Add (b))) continue;
				MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke (b, args);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
