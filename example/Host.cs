// The host: the engine's part that Unity would play. It registers the scenes, runs the frame loop,
// does the CALLs and prints what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds the whole state of one run in static fields. Start resets that state and queues the timed
/// calls, Run steps frames and fires each call when its second comes, and Finish reports the
/// changed prefs and stops the server. Nothing is reset between these steps, so they must be called
/// in that order.
/// </summary>
public static class Host
{
	/// <summary>
	/// Every printed line in order, collected here as well as written to the console.
	/// </summary>
	public static readonly List<string> Output = new List<string> ();
	/// <summary>
	/// Object names from "watch=" calls; Status prints each one's transform every time it runs.
	/// </summary>
	static readonly List<string> watched = new List<string> ();
	/// <summary>
	/// Pending calls as (second, text), in argument order; DoCalls removes each as it fires, so
	/// each runs at most once.
	/// </summary>
	static readonly List<KeyValuePair<float, string>> calls = new List<KeyValuePair<float, string>> ();
	/// <summary>
	/// A copy taken by Start, so Finish prints only keys that are new or have changed.
	/// </summary>
	static Dictionary<string, object> prefsBefore;
	static string lastLog;
	static int repeats, frame;
	static GameServer server;
	static bool registered, serverOff;

	static void Print (string line)
	{
		Output.Add (line);
		Console.WriteLine (line);
	}

	/// <summary>
	/// A line equal to the last one only bumps the counter; for example "a", "a", "a", "b" prints
	/// a, "(the line above 2 more times)", b.
	/// </summary>
	static void Log (string line)
	{
		if (line == lastLog) {
			repeats++;
			return;
		}
		Flush ();
		lastLog = line;
		Print (line);
	}

	static void Flush ()
	{
		if (repeats > 0)
			Print ("  (the line above " + repeats + " more times)");
		repeats = 0;
		// Clearing lastLog makes the next line print even if it matches the one before the flush.
		lastLog = null;
	}

	// Builds the scene after the CALLs at second 0; the later CALLs wait for their second.
	public static void Start (string scene, params string[] args)
	{
		// One-time wiring. For TestAPI the handler starts a GameServer on port 0 unless one
		// exists. After "server=off" it instead points APIBaseURL at the port GameServer.FreePort
		// returns.
		if (!registered) {
			registered = true;
			Scenes.Register ();
			Debug.Sink = Log;
			StandIn.SceneLoaded += name => {
				Flush ();
				Print ("[scene] " + name);
				if (name == "TestAPI" && server == null && !serverOff) {
					server = new GameServer (0);
					PlayerPrefs.SetString ("APIBaseURL", server.Url);
				} else if (name == "TestAPI" && serverOff)
					PlayerPrefs.SetString ("APIBaseURL", "http://127.0.0.1:" + GameServer.FreePort ());
			};
		}
		prefsBefore = new Dictionary<string, object> (PlayerPrefs.All);
		calls.Clear ();
		watched.Clear ();
		// Each argument is "SECONDS:CALL", split at the first colon; "2.5:seed=3" queues "seed=3"
		// for 2.5 s. An argument with no colon throws here, before any scene loads.
		foreach (string a in args) {
			int colon = a.IndexOf (':');
			calls.Add (new KeyValuePair<float, string> (float.Parse (a.Substring (0, colon), CultureInfo.InvariantCulture), a.Substring (colon + 1)));
		}
		frame = 0;
		lastLog = null;
		repeats = 0;
		// Reset before DoCalls(0), so a "server=off" at second 0 is already set when the TestAPI
		// load handler runs.
		serverOff = false;
		DoCalls (0f);
		StandIn.Load (scene);
	}

	public static void Run (float seconds)
	{
		// Frames are 0.02 s long, so 10 seconds gives 500 frames.
		int frames = (int)Math.Round (seconds / 0.02f);
		for (int i = 0; i < frames; i++) {
			frame++;
			// Time comes from the frame count rather than from a running sum, so it stays on the
			// 0.02 grid. A status line prints every 50 frames, which is every second.
			float t = frame * 0.02f;
			DoCalls (t);
			StandIn.Step ();
			if (frame % 50 == 0)
				Status (t);
		}
		Flush ();
	}

	public static void Finish ()
	{
		foreach (var p in PlayerPrefs.All.OrderBy (p => p.Key)) {
			object before;
			if (!prefsBefore.TryGetValue (p.Key, out before) || !Equals (before, p.Value))
				Print ("[prefs] " + p.Key + " = " + p.Value);
		}
		// Disposing and clearing lets a later TestAPI load build a fresh server.
		if (server != null)
			server.Dispose ();
		server = null;
	}

	static void Status (float t)
	{
		Flush ();
		GameObject player = GameObject.FindWithTag ("Player");
		// {0,3:0} pads whole seconds to width 3, giving "[  5s] newGameplay".
		string line = string.Format (CultureInfo.InvariantCulture, "[{0,3:0}s] {1}", t, Application.loadedLevelName);
		if (player != null && player.GetComponent<PlayerControl> () != null) {
			// A mainBGM of 1 reports BGMp; any other value reports BGMp2.
			AudioSource music = AudioManager.mainBGM == 1 ? AudioManager.BGMp : AudioManager.BGMp2;
			line += string.Format (CultureInfo.InvariantCulture, " world={0} z={1:0.0} x={2:0.00} lives={3} score={4} crowns={5} speed={6:0.00} speedFactor={7:0.00} control={8} music={9} sky={10}",
				GameplayManager.selectWorld, player.transform.position.z, player.transform.position.x, PlayerStatus.life, PlayerStatus.score,
				PlayerStatus.currentCrown, PlayerStatus.speed, PlayerControl.speedFactor, player.GetComponent<PlayerControl> ().enabled ? "on" : "off",
				music == null || music.clip == null ? "-" : music.clip.name, RenderSettings.skybox == null ? "-" : RenderSettings.skybox.name);
		}
		Print (line);
		foreach (string name in watched) {
			GameObject go = Find (name);
			Print (go == null ? "  watch " + name + ": gone" : string.Format ("  watch {0}: pos={1} rot={2} scale={3} active={4}",
				name, go.transform.position, go.transform.eulerAngles, go.transform.localScale, go.activeInHierarchy));
		}
	}

	// By name among active objects, else by tag, else by name among inactive ones.
	static GameObject Find (string name)
	{
		return GameObject.Find (name) ?? GameObject.FindWithTag (name) ?? StandIn.Objects ().FirstOrDefault (g => g.name == name);
	}

	static void DoCalls (float t)
	{
		// The 1e-4 margin absorbs float rounding between the parsed second and frame * 0.02.
		// ToList takes a copy, so the loop can remove calls as it runs them.
		foreach (var c in calls.Where (c => c.Key <= t + 1e-4f).ToList ()) {
			calls.Remove (c);
			try {
				Do (c.Value);
			} catch (Exception e) {
				// A failing call is reported and the run goes on. Reflection wraps thrown
				// exceptions, so the inner message is shown.
				Print ("[call] " + c.Value + " failed: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Do (string call)
	{
		Print ("[call] " + call);
		int eq = call.IndexOf ('='), paren = call.IndexOf ('(');
		// It is an assignment only when "=" comes before any "(", so "A.M(x=1)" is still a method
		// call.
		if (eq > 0 && (paren < 0 || eq < paren)) {
			string key = call.Substring (0, eq), value = call.Substring (eq + 1);
			string[] v = value.Split (',');
			if (key == "watch")
				watched.Add (value);
			else if (key == "seed")
				UnityEngine.Random.InitState (int.Parse (value));
			else if (key == "key")
				Input.SetKeyUp ((KeyCode)Enum.Parse (typeof(KeyCode), value));
			else if (key == "mouse")
				Input.SetMouse (new Vector3 (F (v [0]), F (v [1]), 0), v [2]);
			else if (key == "touch")
				Input.AddTouch (new Touch { position = new Vector2 (F (v [0]), F (v [1])), deltaPosition = new Vector2 (F (v [2]), F (v [3])), phase = (TouchPhase)Enum.Parse (typeof(TouchPhase), v [4], true) });
			else if (key == "server" && value == "off") {
				serverOff = true;
				if (server != null)
					server.Dispose ();
				server = null;
			} else if (key.StartsWith ("PlayerPrefs."))
				PlayerPrefs.SetInt (key.Substring (12), int.Parse (value));
			else {
				// Everything else is "Class.member=value" on a static field or property, such as
				// "PlayerStatus.life=3"; First throws if no member matches.
				int dot = key.LastIndexOf ('.');
				Type type = GameType (key.Substring (0, dot));
				MemberInfo m = type.GetMember (key.Substring (dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).First ();
				if (m is FieldInfo)
					((FieldInfo)m).SetValue (null, Convert (value, ((FieldInfo)m).FieldType));
				else
					((PropertyInfo)m).SetValue (null, Convert (value, ((PropertyInfo)m).PropertyType));
			}
			return;
		}
		// The target is everything before the last dot ahead of "(", so "A.B.M(1)" gives target
		// "A.B". The argument text drops "(" and the final character.
		string target = call.Substring (0, call.LastIndexOf ('.', paren)), member = call.Substring (target.Length + 1, paren - target.Length - 1);
		string arg = call.Substring (paren + 1, call.Length - paren - 2);
		GameObject go = Find (target);
		if (go != null && member == "Click") {
			ExecuteEvents.Execute (go, new PointerEventData (EventSystem.current), ExecuteEvents.pointerClickHandler);
			return;
		}
		if (go != null) {
			// Only behaviours on the object itself are used, not those on its children. Every one
			// with a matching method is invoked, and if none matches, nothing happens.
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour> ().Where (b => b.gameObject == go)) {
				MethodInfo m = Method (b.GetType (), member, arg, BindingFlags.Instance);
				if (m != null)
					m.Invoke (b, Args (m, arg));
			}
			return;
		}
		// If no object has that name, the target is taken as a game class and a static method on
		// it is called.
		MethodInfo sm = Method (GameType (target), member, arg, BindingFlags.Static);
		sm.Invoke (null, Args (sm, arg));
	}

	// By name and number of arguments, as overloads differ.
	static MethodInfo Method (Type type, string name, string arg, BindingFlags kind)
	{
		// An empty argument list counts as zero, so "M()" matches only parameterless methods.
		// Arguments cannot contain commas.
		int count = arg.Length == 0 ? 0 : arg.Split (',').Length;
		return type.GetMethods (kind | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
	}

	static Type GameType (string name)
	{
		return typeof(PlayerControl).Assembly.GetType (name) ?? throw new ArgumentException ("no object or game class " + name);
	}

	static object[] Args (MethodInfo m, string arg)
	{
		ParameterInfo[] ps = m.GetParameters ();
		string[] parts = arg.Length == 0 ? new string[0] : arg.Split (',');
		return ps.Select ((p, i) => Convert (parts [i], p.ParameterType)).ToArray ();
	}

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static object Convert (string s, Type type)
	{
		// A component parameter is given as an object name; the first matching component on that
		// object or its children is passed.
		if (typeof(Component).IsAssignableFrom (type))
			return Find (s).GetComponentsInChildren<Component> ().First (c => type.IsInstanceOfType (c));
		if (type.IsEnum)
			return Enum.Parse (type, s);
		// The invariant culture means "0.5" is always read with a dot.
		return System.Convert.ChangeType (s, type, CultureInfo.InvariantCulture);
	}
}
