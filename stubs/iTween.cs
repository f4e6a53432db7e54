// Stand-in for iTween (a tweening library): a component on the target that tweens over time after a delay, then removes itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeOutQuart, easeOutExpo, spring }

	string type;
	float time, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	Func<Action<float>> begin;
	Action<float> step;

	public static Hashtable Hash (params object[] args)
	{
		var h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	static float Get (Hashtable h, string key, float value) { return h.ContainsKey (key) ? Convert.ToSingle (h [key]) : value; }

	/// <summary>
	/// Only time, delay, easetype and the keys each tween needs are read here, so other keys such
	/// as oncomplete or looptype are ignored in this stub, unlike iTween, which calls back and
	/// loops with them.
	/// </summary>
	static void Launch (GameObject target, string type, Hashtable args, Func<iTween, Action<float>> setup)
	{
		iTween t = target.AddComponent<iTween> ();
		t.type = type;
		t.time = Get (args, "time", 1f);
		t.delay = Get (args, "delay", 0f);
		// The value is cast to EaseType, so an ease given by name as a string throws in this stub,
		// unlike iTween, which also accepts names.
		if (args.ContainsKey ("easetype"))
			t.ease = (EaseType)args ["easetype"];
		t.begin = () => setup (t);
	}

	static float Ease (EaseType e, float t)
	{
		switch (e) {
		case EaseType.linear: return t;
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2 - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
		case EaseType.easeOutQuart: return 1 - Mathf.Pow (1 - t, 4);
		case EaseType.spring: return 1 - Mathf.Cos (t * Mathf.PI * 2.5f) * Mathf.Pow (2.718f, -6 * t);
		default: return t >= 1 ? 1 : 1 - Mathf.Pow (2, -10 * t);
		}
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (step == null) {
			if (elapsed < delay)
				return;
			foreach (iTween other in GetComponents ())
				if (other != this && other.type == type && other.step != null)
					Destroy (other);
			step = begin ();
			elapsed -= delay;
		}
		float p = time > 0 ? Mathf.Clamp01 (elapsed / time) : 1f;
		step (Ease (ease, p));
		if (p >= 1f)
			Destroy (this);
	}

	iTween[] GetComponents () { return gameObject.components.OfType<iTween> ().ToArray (); }

	static Action<float> Move (Transform tr, Vector3 from, Vector3 to, bool local)
	{
		return v => {
			Vector3 p = from + (to - from) * v;
			if (local)
				tr.localPosition = p;
			else
				tr.position = p;
		};
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) { MoveTo (target, Hash ("position", position, "time", time)); }

	public static void MoveTo (GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		Launch (target, "move", args, t => {
			Transform tr = target.transform;
			Vector3 from = local ? tr.localPosition : tr.position, to = (Vector3)args ["position"];
			if (args.ContainsKey ("speed"))
				t.time = Vector3.Distance (from, to) / Get (args, "speed", 1f);
			return Move (tr, from, to, local);
		});
	}

	public static void MoveBy (GameObject target, Vector3 amount, float time) { MoveBy (target, Hash ("amount", amount, "time", time)); }

	// Adds the amount a step at a time: each step gets the part of the eased progress since the last.
	static Action<float> Steps (Vector3 amount, Action<Vector3> add)
	{
		float done = 0;
		return v => {
			add (amount * (v - done));
			done = v;
		};
	}

	// The amount is in the object's own space.
	public static void MoveBy (GameObject target, Hashtable args)
	{
		Launch (target, "move", args, t => Steps ((Vector3)args ["amount"], d => target.transform.Translate (d, Space.Self)));
	}

	// Eases the object a step toward the position each frame it is called.
	public static void MoveUpdate (GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		tr.position = Vector3.Lerp (tr.position, (Vector3)args ["position"], Time.deltaTime / Get (args, "time", 1f));
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, "scale", args, t => {
			Transform tr = target.transform;
			Vector3 from = tr.localScale, to = (Vector3)args ["scale"];
			return v => tr.localScale = from + (to - from) * v;
		});
	}

	public static void RotateTo (GameObject target, Vector3 rotation, float time) { RotateTo (target, Hash ("rotation", rotation, "time", time)); }

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, "rotate", args, t => {
			Transform tr = target.transform;
			Vector3 from = tr.eulerAngles, to = (Vector3)args ["rotation"], d = Vector3.zero;
			for (int i = 0; i < 3; i++)
				d [i] = ((to [i] - from [i]) % 360 + 540) % 360 - 180;
			return v => tr.eulerAngles = v >= 1 ? to : from + d * v;
		});
	}

	public static void RotateAdd (GameObject target, Hashtable args)
	{
		Launch (target, "rotate", args, t => Steps ((Vector3)args ["amount"], d => target.transform.Rotate (d, Space.Self)));
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		Launch (target, "value", args, t => {
			float from = Get (args, "from", 0), to = Get (args, "to", 1);
			return v => target.SendMessage ((string)args ["onupdate"], from + (to - from) * v);
		});
	}

	public static void AudioTo (GameObject target, float volume, float pitch, float time)
	{
		Launch (target, "audio", Hash ("time", time, "easetype", EaseType.linear), t => {
			AudioSource a = target.GetComponent<AudioSource> ();
			float v0 = a.volume, p0 = a.pitch;
			return v => {
				a.volume = v0 + (volume - v0) * v;
				a.pitch = p0 + (pitch - p0) * v;
			};
		});
	}

	public static void ShakeRotation (GameObject target, Vector3 amount, float time)
	{
		Launch (target, "shake", Hash ("time", time, "easetype", EaseType.linear), t => {
			Transform tr = target.transform;
			Vector3 start = tr.localEulerAngles;
			return v => {
				Vector3 s = Vector3.Scale (amount, new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f)));
				tr.localEulerAngles = v >= 1 ? start : start + s * (1 - v);
			};
		});
	}
}
