// Stand-in for the Unity engine: only the members the game's scripts call, plus what a host needs
// to drive them. No physics, rendering, animation clips or sound output; it prints one line for
// each thing the engine would have shown or played.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop and the scene list, driven by the host.
	/// </summary>
	public static class Engine
	{
		/// <summary>Live objects, in the order they were made.</summary>
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		/// <summary>Builds a scene's objects when it loads; set by the host.</summary>
		public static System.Action<string> BuildScene;
		public static bool Quit;

		internal static string pendingLevel;
		internal static double time;
		static int frame;
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(GameObject go, double at)> delayed = new List<(GameObject, double)> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double at;
			public int frame;
		}

		public static void Reset ()
		{
			Objects.Clear ();
			routines.Clear ();
			delayed.Clear ();
			PlayerPrefs.ints.Clear ();
			Input.keysDown.Clear ();
			Time.timeScale = 1;
			time = Time.sinceLoad = 0;
			pendingLevel = null;
			Quit = false;
		}

		/// <summary>Loads the first scene, and any scene its scripts load at once.</summary>
		public static void Start (string scene)
		{
			Application.LoadLevel (scene);
			LoadPending ();
		}

		/// <summary>One frame of the given length.</summary>
		public static void Frame (float seconds)
		{
			frame++;
			time += seconds * Time.timeScale;
			Time.sinceLoad += seconds * Time.timeScale;
			Begin (Objects.ToArray ());
			foreach (MonoBehaviour s in Scripts (Objects))
				if (s.started && s.gameObject.activeInHierarchy && Objects.Contains (s.gameObject))
					s.gameObject.Call (s, "Update", null);
			foreach (Routine r in routines.ToArray ()) {
				if (!Objects.Contains (r.owner.gameObject))
					routines.Remove (r);
				else if (r.frame < frame && time >= r.at && !Step (r))
					routines.Remove (r);
			}
			foreach (var d in delayed.ToArray ())
				if (time >= d.at) {
					delayed.Remove (d);
					Objects.Remove (d.go);
				}
			Input.keysDown.Clear ();
			LoadPending ();
		}

		static MonoBehaviour[] Scripts (IEnumerable<GameObject> objects)
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		// Awake for each script not yet awake, then, for a scene just loaded, its play-on-awake
		// sounds, then Start for each script not yet started.
		static void Begin (GameObject[] objects, bool loading = false)
		{
			Awake (objects);
			if (loading)
				foreach (AudioSource a in objects.Where (Objects.Contains).SelectMany (o => o.components.OfType<AudioSource> ()))
					if (a.playOnAwake && a.gameObject.activeInHierarchy)
						a.Play ();
			foreach (MonoBehaviour s in Scripts (objects).Where (s => !s.started))
				if (Objects.Contains (s.gameObject)) {
					s.started = true;
					s.gameObject.Call (s, "Start", null);
				}
		}

		internal static void Awake (GameObject[] objects)
		{
			foreach (MonoBehaviour s in Scripts (objects).Where (s => !s.awake)) {
				s.awake = true;
				s.gameObject.Call (s, "Awake", null);
			}
		}

		static void LoadPending ()
		{
			while (pendingLevel != null) {
				string scene = pendingLevel;
				pendingLevel = null;
				Objects.RemoveAll (o => !o.kept);
				Application.loadedLevelName = scene;
				Time.sinceLoad = 0;
				System.Console.WriteLine ("scene loaded: " + scene);
				int kept = Objects.Count;
				BuildScene (scene);
				Begin (Objects.Skip (kept).ToArray (), true);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Step (r))
				routines.Add (r);
		}

		// Runs a coroutine to its next yield; false when it has ended.
		static bool Step (Routine r)
		{
			if (!r.steps.MoveNext ())
				return false;
			r.frame = frame;
			r.at = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		internal static void Destroy (GameObject go, float t)
		{
			if (t > 0)
				delayed.Add ((go, time + t));
			else
				Objects.Remove (go);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Removes at once when t is 0 and accepts only a GameObject; Unity defers destruction to
		/// the end of the frame and can also destroy a component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.Destroy ((GameObject)obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		/// <summary>A new live object with its own copies of the original's components; its scripts get Awake.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Copies one object with shallow copies of its components and ignores rotation; Unity
			// clones the whole hierarchy, applies the rotation and points references inside the
			// clone at the copies.
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform.position = position;
			foreach (Component c in source.components) {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			Engine.Awake (new[] { copy });
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true, kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag; Unity runs OnEnable, and Awake if it has not run yet, as soon as an
		/// object becomes active, while here Awake and Start wait for the next frame's Begin.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>Calls the method of that name, private ones too, on each of this object's scripts.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour s in components.OfType<MonoBehaviour> ().ToArray ())
				Call (s, methodName, value);
		}

		internal void Call (MonoBehaviour s, string methodName, object value)
		{
			MethodInfo m = s.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public class Animator : Component
	{
		public string state;

		public void Play (string stateName)
		{
			state = stateName;
			System.Console.WriteLine ("animation: " + gameObject.name + " plays " + stateName);
		}
	}

	public class AudioSource : Component
	{
		public bool playOnAwake;
		/// <summary>
		/// Stays true until Stop; in Unity it turns false when a clip that does not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			PlayDelayed (0);
		}

		public void PlayDelayed (float delay)
		{
			isPlaying = true;
			System.Console.WriteLine ("sound: " + gameObject.name + (delay > 0 ? " after " + delay.ToString (CultureInfo.InvariantCulture) + " s" : ""));
		}

		public void Stop ()
		{
			isPlaying = false;
			System.Console.WriteLine ("sound stopped: " + gameObject.name);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine ("log: " + message);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition;
		/// <summary>Keys the host holds down for the next frame.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}
	}

	public static class Screen
	{
		public static int width;
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double sinceLoad;

		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit ()
		{
			System.Console.WriteLine ("game quits");
			Engine.Quit = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount;
	}

	public class Text : Component
	{
		public string text = "";
	}
}
