// Stand-in for the rendering, camera, audio, animation, device and GUI parts of the Unity engine's API (UnityEngine): plain readable state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public Material (string name) { this.name = name; }
		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public void SetFloat (string key, float v) { values [key] = v; }
		public float GetFloat (string key) { object v; return values.TryGetValue (key, out v) ? (float)v : 0f; }
		public void SetColor (string key, Color c) { values [key] = c; }
		public Color GetColor (string key) { object v; return values.TryGetValue (key, out v) ? (Color)v : Color.white; }
		public void SetTextureOffset (string key, Vector2 o) { values [key + "_ST"] = o; }
		public Vector2 GetTextureOffset (string key) { object v; return values.TryGetValue (key + "_ST", out v) ? (Vector2)v : Vector2.zero; }
	}

	public class Canvas : Behaviour { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material ("Default") };
		public string sortingLayerName = "Default";
		public Material material { get { return materials [0]; } set { materials [0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogEndDistance = 3000f;
		public static Material skybox;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, farClipPlane = 1000f, nearClipPlane = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Always the main camera here; in Unity it is the camera currently rendering.
		/// </summary>
		public static Camera current { get { return main; } }

		// Camera-space direction of a screen point at depth 1.
		Vector3 Direction (Vector3 p)
		{
			float t = Mathf.Sin (fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos (fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3 ((p.x / Screen.width * 2 - 1) * t * aspect, (p.y / Screen.height * 2 - 1) * t, 1f);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 d = transform.rotation * Direction (p);
			return new Ray (transform.position + d * nearClipPlane, d);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) { return transform.position + transform.rotation * (Direction (p) * p.z); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, isPlaying;
		public float volume = 1f, pitch = 1f;
		public AudioClip lastOneShot;
		/// <summary>
		/// Only sets isPlaying, which nothing here clears; in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip c) { lastOneShot = c; }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public string playing;
		/// <summary>
		/// Only records the name; Unity's CrossFade blends the clip in over time.
		/// </summary>
		public void CrossFade (string clip) { playing = clip; }
		/// <summary>
		/// Any unknown name gets a new state here, where Unity returns null.
		/// </summary>
		public AnimationState this [string clip] {
			get {
				AnimationState s;
				if (!states.TryGetValue (clip, out s))
					states [clip] = s = new AnimationState ();
				return s;
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetBool (string key, bool v) { bools [key] = v; }
		public bool GetBool (string key) { bool v; return bools.TryGetValue (key, out v) && v; }
	}

	public static class Screen
	{
		// Stand-in only: settable, for the device the host reports.
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string deviceModel { get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public enum KeyCode { None = 0, A = 97, D = 100, S = 115 }

	public static class Input
	{
		static bool down, held, up;
		static readonly List<Touch> touches = new List<Touch> ();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 ever reports here, unlike Unity, which also tracks the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int i) { return touches [i]; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }

		// Stand-in only: the mouse for this frame; phase is "down", "hold" or "up" (held stays until up).
		public static void SetMouse (Vector3 position, string phase)
		{
			mousePosition = position;
			down = phase == "down";
			held = phase != "up";
			up = phase == "up";
		}

		// Stand-in only: a touch for this frame.
		public static void AddTouch (Touch t) { touches.Add (t); }

		// Stand-in only: a key released this frame.
		public static void SetKeyUp (KeyCode key) { keysUp.Add (key); }

		internal static void EndFrame ()
		{
			down = up = false;
			touches.Clear ();
			keysUp.Clear ();
		}
	}

	public static class GUI
	{
		// A button is pressed when the mouse goes down inside it (GUI rows count from the top).
		public static bool Button (Rect r, string text)
		{
			// Draws nothing and fires on mouse down, whereas Unity's GUI.Button draws itself and
			// fires when the press is released inside it.
			return Input.GetMouseButtonDown (0) && r.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
}
