// Stand-in for the Unity engine, which can't be had here: only the members that the scripts call,
// plus Engine, the hooks with which the host's part runs frames and presses keys. There is no
// physics and no rendering; time moves only by frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		internal virtual void Destroy ()
		{
			destroyed = true;
		}

		/// <summary>
		/// Unlike Unity, which copies the original's components and children, this gives a new
		/// object with only a Transform, named after the original plus "(Clone)".
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = new GameObject (original.name + "(Clone)");
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static void DestroyImmediate (Object obj)
		{
			obj.Destroy ();
		}

		/// <summary>
		/// The cast means only a GameObject is accepted here; Unity also takes a component and
		/// keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject) target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unity runs Awake and OnEnable inside AddComponent on an active object; here both wait
		/// for the next Engine.Frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				// Only this object's own scripts get OnEnable or OnDisable here, while Unity also
				// calls them on children whose activity in the hierarchy changes.
				if (behaviour.awake && wasActive != activeInHierarchy) {
					behaviour.Call (value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				if (behaviour.Method (methodName) != null) {
					received = true;
					behaviour.Call (methodName, value);
				}
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
		}

		internal override void Destroy ()
		{
			base.Destroy ();
			foreach (Component component in components) {
				component.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Destroy ();
			}
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 position, localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class Collider : Component
	{
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		internal MethodInfo Method (string methodName)
		{
			return GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal object Call (string methodName, object value = null)
		{
			MethodInfo method = Method (methodName);
			if (method == null) {
				return null;
			}
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
			return method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public void StartCoroutine (string methodName)
		{
			Engine.Resume (this, (IEnumerator) Call (methodName));
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Resume (this, Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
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

		public static Vector3 zero {
			get { return new Vector3 (); }
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float) Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static bool operator == (Vector3 a, Vector3 b)
		{
			return Distance (a, b) < 1e-5f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Vector3 && this == (Vector3) other;
		}

		public override int GetHashCode ()
		{
			return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode ();
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}
	}

	public static class Time
	{
		internal static double now, levelStart;
		public static float timeScale = 1;

		public static float time {
			get { return (float) now; }
		}

		public static float timeSinceLevelLoad {
			get { return (float) (now - levelStart); }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static List<KeyCode> pressed = new List<KeyCode> (), down = new List<KeyCode> (), up = new List<KeyCode> ();

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up.Contains (key);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int) value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		// Scenes are not written: the level loaded holds only the objects kept by DontDestroyOnLoad.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Time.levelStart = Time.now;
			// Unity finishes a LoadLevel in the next frame; here the old objects are destroyed at
			// once, within the call.
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (go.transform.parent == null && !go.kept) {
					go.Destroy ();
				}
			}
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application: quit");
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Application: open " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	// The host's hooks. A frame runs Awake and OnEnable for each script newly active, Start for each
	// not started, Update, then the coroutines that are due, and moves time by Step times timeScale.
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Tuple<MonoBehaviour, IEnumerator, double>> routines = new List<Tuple<MonoBehaviour, IEnumerator, double>> ();

		public static void Frame ()
		{
			Input.up = Input.down;
			Input.down = Input.pressed;
			Input.pressed = new List<KeyCode> ();
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.awake)) {
				behaviour.awake = true;
				behaviour.Call ("Awake");
				behaviour.Call ("OnEnable");
			}
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => b.awake && !b.started)) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => b.started)) {
				behaviour.Call ("Update");
			}
			foreach (Tuple<MonoBehaviour, IEnumerator, double> routine in routines.ToArray ()) {
				if (!routine.Item1 || routine.Item3 <= Time.now) {
					routines.Remove (routine);
					if (routine.Item1) {
						Resume (routine.Item1, routine.Item2);
					}
				}
			}
			Time.now += Step * Time.timeScale;
		}

		// Runs the frames that the given seconds take, at least one.
		public static void Run (float seconds)
		{
			for (int i = 0; i == 0 || i < Math.Round (seconds / Step); i++) {
				Frame ();
			}
		}

		// The key goes down in the next frame and up in the one after it.
		public static void Press (KeyCode key)
		{
			Input.pressed.Add (key);
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (behaviour && go.activeInHierarchy) {
						yield return behaviour;
					}
				}
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext ()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add (Tuple.Create (owner, steps, Time.now + (wait == null ? 0 : wait.seconds)));
			}
		}

		// For tests: every object, kept ones too, is destroyed and the engine starts anew.
		internal static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				go.Destroy ();
			}
			routines.Clear ();
			PlayerPrefs.values.Clear ();
			Input.pressed.Clear ();
			Input.down.Clear ();
			Input.up.Clear ();
			Time.now = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.LoadLevel ("");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
