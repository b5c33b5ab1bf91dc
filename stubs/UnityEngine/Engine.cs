// Plain stand-in for Unity's engine API, written from the scripts' calls: the player loop, time,
// input, the screen, levels, saved preferences and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's part: the scene list, starting, running frames and quitting.
	public static class Engine
	{
		internal class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; internal float resumeAt; }

		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static readonly List<Collider> colliders = new List<Collider> ();
		internal static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool building;
		internal static int? pendingLevel;

		// A new start: everything is dropped, preferences are read again and the first scene loads.
		public static void Start ()
		{
			Time.time = 0;
			Time.timeScale = 1;
			// Seeded with 1 on every start, so each run repeats the same random numbers, where
			// Unity seeds its generator differently each run.
			Random.source = new System.Random (1);
			PlayerPrefs.values = null;
			Load (0);
		}

		public static void Quit () => PlayerPrefs.Save ();

		static void Clear ()
		{
			foreach (var o in objects) o.destroyed = true;
			objects.Clear (); scripts.Clear (); colliders.Clear (); destroys.Clear (); coroutines.Clear (); touching.Clear ();
		}

		static void Load (int level)
		{
			Clear ();
			Application.loadedLevel = level;
			GUI.controls.Clear ();
			building = true;
			try { scenes[level].Value (); } finally { building = false; }
			WakeUp ();
		}

		// Awake goes to each script whose object has become live, once.
		internal static void WakeUp ()
		{
			if (building) return;
			for (int i = 0; i < scripts.Count; i++)
				if (!scripts[i].awoken && scripts[i].gameObject.live) {
					scripts[i].awoken = true;
					Call (scripts[i], "Awake");
				}
		}

		internal static void Call (Component target, string message, params object[] args)
		{
			var key = (target.GetType (), message);
			if (!methods.TryGetValue (key, out var method))
				methods[key] = method = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke (target, method.GetParameters ().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine (target.GetType ().Name + "." + message + ": " + e.InnerException); }
		}

		static bool Runs (MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.live;

		internal static void Step (Coroutine co)
		{
			try {
				if (!co.routine.MoveNext ()) return;
			} catch (Exception e) { Console.Error.WriteLine (co.owner.GetType ().Name + " coroutine: " + e); return; }
			co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0);
			coroutines.Add (co);
		}

		public static void Frame ()
		{
			// A fixed step of 0.02 s scaled by timeScale, while Unity's deltaTime is the real
			// length of the last frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var list = scripts.ToArray ();
			foreach (var s in list)
				if (!s.started && Runs (s)) { s.started = true; Call (s, "Start"); }
			foreach (var s in list)
				if (s.started && Runs (s)) Call (s, "Update");
			var waiting = coroutines.ToArray ();
			coroutines.Clear ();
			foreach (var co in waiting)
				if (co.owner && co.owner.gameObject.live) {
					if (Time.time >= co.resumeAt) Step (co); else coroutines.Add (co);
				}
			foreach (var o in objects.ToArray ())
				if (o.live)
					foreach (var c in o.components.ToArray ()) (c as Moving)?.Move (Time.deltaTime);
			Triggers ();
			GUI.controls.Clear ();
			foreach (var s in scripts.ToArray ())
				if (s.started && Runs (s)) Call (s, "OnGUI");
			foreach (var pair in destroys.ToArray ())
				if (pair.Value <= Time.time) { destroys.Remove (pair.Key); DestroyNow (pair.Key); }
			Input.EndFrame ();
			if (pendingLevel is int level) { pendingLevel = null; Load (level); }
		}

		static void DestroyNow (GameObject go)
		{
			foreach (var child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
			go.transform.parent?.children.Remove (go.transform);
			go.destroyed = true;
			foreach (var c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour s) scripts.Remove (s);
				if (c is Collider col) colliders.Remove (col);
			}
			objects.Remove (go);
		}

		// A trigger that starts to overlap another collider sends OnTriggerEnter, then OnTriggerStay
		// while they overlap, to the scripts on both objects.
		static void Triggers ()
		{
			var live = colliders.Where (c => c.gameObject.live).ToArray ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++) {
					Collider a = live[i], b = live[j];
					// Any overlap that includes a trigger counts here; Unity also needs a
					// Rigidbody on one of the two colliders, and it sends OnTriggerExit, which
					// this stub never does.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps (b)) continue;
					now.Add ((a, b));
					foreach (var message in touching.Contains ((a, b)) ? new[] { "OnTriggerStay" } : new[] { "OnTriggerEnter", "OnTriggerStay" }) {
						Send (a.gameObject, message, b);
						Send (b.gameObject, message, a);
					}
				}
			touching.Clear ();
			touching.UnionWith (now);
		}

		internal static void Send (GameObject go, string message, object arg)
		{
			foreach (var c in go.components.ToArray ())
				if (c is MonoBehaviour s && Runs (s)) Call (s, message, arg);
		}
	}

	interface Moving { void Move (float dt); }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		// The host sets the size.
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool wasDown;
		// The host feeds the pointer, its left button and the touches before each frame.
		public static Vector3 mousePosition { get; set; }
		public static bool mouseDown { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		/// <summary>
		/// The button argument is ignored: every button reads the one left button, where Unity
		/// tells buttons 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButton (int button) => mouseDown;
		public static bool GetMouseButtonDown (int button) => mouseDown && !wasDown;
		public static bool GetMouseButtonUp (int button) => !mouseDown && wasDown;
		internal static void EndFrame () => wasDown = mouseDown;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) => Engine.pendingLevel = index;
		public static void LoadLevel (string name) => LoadLevel (Engine.scenes.FindIndex (s => s.Key == name));
	}

	// Read from PlayerPrefs.txt in the working directory on first use.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, object> ();
			if (File.Exists (file))
				foreach (var line in File.ReadAllLines (file)) {
					var parts = line.Split ('\t');
					values[parts[1]] = parts[0] == "int" ? int.Parse (parts[2], CultureInfo.InvariantCulture) : (object)float.Parse (parts[2], CultureInfo.InvariantCulture);
				}
			return values;
		}

		public static int GetInt (string key) => Values ().TryGetValue (key, out var v) && v is int i ? i : 0;
		public static float GetFloat (string key) => Values ().TryGetValue (key, out var v) && v is float f ? f : 0;
		public static void SetInt (string key, int value) => Values ()[key] = value;
		public static void SetFloat (string key, float value) => Values ()[key] = value;
		public static void Save () => File.WriteAllLines (file, Values ().Select (p =>
			(p.Value is int ? "int" : "float") + "\t" + p.Key + "\t" + ((IFormattable)p.Value).ToString ("R", CultureInfo.InvariantCulture)));
	}

	// The game's art and audio are not in the project: each load is a blank placeholder.
	public static class Resources
	{
		public static Object Load (string path, Type type)
		{
			// Every path gives an asset here, even one with no file behind it, where Unity returns
			// null for a path it cannot find.
			if (type == typeof (GameObject)) return new GameObject (path);
			var asset = (Object)Activator.CreateInstance (type, true);
			asset.name = path;
			return asset;
		}
		/// <summary>
		/// Does nothing and returns nothing, while Unity frees unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}
}
