// Stand-in for the engine loop of the Unity engine's API (UnityEngine): frames, messages, coroutines, time, scenes, prefs, resources, log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Stand-in only: what the host uses to register scenes and assets and to step frames.
	public static class StandIn
	{
		static readonly List<string> scenes = new List<string> ();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>> ();
		internal static string loadedScene = "";
		internal static AsyncOperation pending;
		static bool building;
		public static int Exceptions;
		public static event Action<string> SceneLoaded;

		// Stand-in only: registers the builder of a scene; its build index is the order of registration.
		public static void RegisterScene (string name, Action builder)
		{
			scenes.Add (name);
			builders [name] = builder;
		}

		// Stand-in only: an object kept outside the scene (a prefab) until it is instantiated.
		public static GameObject Asset (GameObject go)
		{
			go.asset = true;
			return go;
		}

		// Stand-in only: the scene's objects, active or not, in creation order.
		public static List<GameObject> Objects () { return GameObject.Live (); }

		internal static int SceneIndex (string name) { return scenes.IndexOf (name); }

		internal static AsyncOperation RequestLoad (string name)
		{
			if (!builders.ContainsKey (name)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return new AsyncOperation ();
			}
			pending = new AsyncOperation { scene = name };
			return pending;
		}

		// Stand-in only: loads a scene at once (the host's start).
		public static void Load (string name)
		{
			pending = null;
			foreach (GameObject go in GameObject.Live ())
				if (go.transform.parent == null && !go.keep)
					go.DestroyTree ();
			doomed.RemoveAll (d => d.Value.destroyed);
			loadedScene = name;
			building = true;
			try {
				builders [name] ();
			} finally {
				building = false;
			}
			if (SceneLoaded != null)
				SceneLoaded (name);
			foreach (GameObject go in GameObject.Live ())
				if (go.transform.parent == null)
					Activate (go);
		}

		internal static void Activate (GameObject root)
		{
			if (building)
				return;
			foreach (Transform t in root.transform.Tree ().ToList ())
				if (t.gameObject.activeInHierarchy)
					Enable (t.gameObject);
		}

		internal static void Enable (GameObject go)
		{
			if (building || !go.inScene)
				return;
			foreach (Component c in go.components.ToArray ())
				Wake (c);
		}

		internal static void Wake (Component c)
		{
			if (building || !c.gameObject.inScene)
				return;
			if (!c.awoken) {
				c.awoken = true;
				Call (c, "Awake", null);
			}
			if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy)
				Call (c, "OnEnable", null);
		}

		internal static void Disable (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is Behaviour && ((Behaviour)c).enabled && c.awoken)
					Call (c, "OnDisable", null);
				if (c is MonoBehaviour)
					((MonoBehaviour)c).coroutines.Clear ();
			}
		}

		internal static void DestroyLater (Object obj, float t) { doomed.Add (new KeyValuePair<float, Object> (Time.time + t, obj)); }

		static MethodInfo Find (Type type, string method)
		{
			MethodInfo m;
			if (!methods.TryGetValue ((type, method), out m)) {
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == method);
				methods [(type, method)] = m;
			}
			return m;
		}

		// Calls a script's message as the engine does: an exception is logged and the frame goes on.
		internal static void Call (Component c, string method, object[] args)
		{
			MethodInfo m = c is MonoBehaviour ? Find (c.GetType (), method) : null;
			if (m == null)
				return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			} catch (Exception e) {
				Exceptions++;
				Debug.LogException (e is TargetInvocationException ? e.InnerException : e);
			}
		}

		internal static void Resume (MonoBehaviour b, Coroutine c)
		{
			try {
				if (c.routine.MoveNext ()) {
					c.waitFor = c.routine.Current as WaitForSeconds;
					c.since = Time.time;
					c.frame = Time.frameCount;
					return;
				}
			} catch (Exception e) {
				Exceptions++;
				Debug.LogException (e);
			}
			b.coroutines.Remove (c);
		}

		static bool Ready (Coroutine c)
		{
			// The scripts yield a WaitForSeconds or null (the next frame).
			if (c.waitFor != null)
				return Time.time >= c.since + c.waitFor.seconds - 1e-4f;
			return Time.frameCount > c.frame;
		}

		static IEnumerable<Behaviour> Running ()
		{
			foreach (GameObject go in GameObject.Live ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && c.gameObject.activeInHierarchy)
							yield return (Behaviour)c;
		}

		static void Each (string message)
		{
			foreach (Behaviour b in Running ().ToList ())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Call (b, message, null);
		}

		// Stand-in only: one frame of the engine.
		public static void Step ()
		{
			if (pending != null && pending.allowSceneActivation) {
				AsyncOperation op = pending;
				pending = null;
				Load (op.scene);
				op.isDone = true;
			}
			Time.Advance ();
			foreach (Behaviour b in Running ().ToList ())
				if (!b.started && b.awoken) {
					b.started = true;
					Call (b, "Start", null);
				}
			// FixedUpdate runs exactly once per frame here, where Unity runs it as many times as
			// fixed steps fit in the elapsed time.
			Each ("FixedUpdate");
			Physics.Simulate (Time.fixedDeltaTime);
			Each ("Update");
			// Coroutines go on while their script is disabled; they stop with their object.
			foreach (MonoBehaviour b in GameObject.Live ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ())
				foreach (Coroutine c in b.coroutines.ToList ())
					if (b.coroutines.Contains (c) && b.gameObject.activeInHierarchy && Ready (c))
						Resume (b, c);
			foreach (var d in doomed.Where (d => d.Key <= Time.time).ToList ()) {
				doomed.Remove (d);
				Object.Destroy (d.Value);
			}
			Each ("LateUpdate");
			Each ("OnGUI");
			Input.EndFrame ();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool allowSceneActivation = true;
		public bool isDone;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Fixed at 0.02 s times timeScale, where Unity's deltaTime is the real time the last frame
		/// took.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		/// <summary>
		/// Scaled by timeScale here, unlike Unity, whose fixedDeltaTime is a settable step that
		/// timeScale does not change.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f * timeScale; } }

		internal static void Advance ()
		{
			frameCount++;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return StandIn.loadedScene; } }
		public static int loadedLevel { get { return StandIn.SceneIndex (StandIn.loadedScene); } }
		public static void LoadLevel (string name) { StandIn.RequestLoad (name); }
		public static AsyncOperation LoadLevelAsync (string name) { return StandIn.RequestLoad (name); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		// Stand-in only: every key and value, for the host's report.
		public static IDictionary<string, object> All { get { return prefs; } }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static string GetString (string key) { object v; return prefs.TryGetValue (key, out v) ? v as string ?? "" : ""; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
		/// <summary>
		/// Empty: values live only in memory for this run, whereas Unity's Save writes them to
		/// persistent storage.
		/// </summary>
		public static void Save () { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// Stand-in only: the asset that Load returns for this path.
		public static void Register (string path, Object asset)
		{
			if (asset is GameObject)
				StandIn.Asset ((GameObject)asset);
			assets [path] = asset;
		}

		public static Object Load (string path) { Object o; return assets.TryGetValue (path, out o) ? o : null; }
		/// <summary>
		/// Unloads nothing and is already done, unlike Unity, which frees unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		// Stand-in only: where log lines go (the console unless the host says otherwise).
		public static Action<string> Sink = Console.WriteLine;
		public static void Log (object message) { Sink (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Sink ("Error: " + message); }
		public static void LogException (Exception e) { Sink ("Exception: " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ()); }
		/// <summary>
		/// Empty, so nothing is drawn; Unity draws the line in the editor.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene (string name) { Application.LoadLevel (name); }
		public static Scene GetActiveScene () { return new Scene { name = Application.loadedLevelName }; }
	}
}
