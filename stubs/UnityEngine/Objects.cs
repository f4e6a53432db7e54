// Stand-in for the scene graph of the Unity engine's API (UnityEngine): objects, game objects, components, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Object
	{
		string m_name = "";
		internal bool destroyed;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static Object Instantiate (Object original) { return Clone (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone (original, position, rotation); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Clone (original, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone (original, position, rotation); }

		static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (src, map);
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform))
					Remap ((Component)o, map);
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			StandIn.Activate (copy);
			return original is Component ? map [original] : copy;
		}

		static GameObject CloneTree (GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject (src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelf;
			go.transform.CopyLocal (src.transform);
			map [src] = go;
			map [src.transform] = go.transform;
			foreach (Component c in src.components) {
				if (c is Transform)
					continue;
				var copy = (Component)c.MemberwiseClone ();
				copy.gameObject = go;
				copy.Reset ();
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CloneTree (child.gameObject, map).transform.parentValue = go.transform;
			return go;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					Object mapped;
					if (v is Object && map.TryGetValue ((Object)v, out mapped))
						f.SetValue (c, mapped);
					else if (v is Array && ((Array)v).Rank == 1 && !(v is Keyframe[])) {
						var a = (Array)((Array)v).Clone ();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue (i) is Object && map.TryGetValue ((Object)a.GetValue (i), out mapped))
								a.SetValue (mapped, i);
						f.SetValue (c, a);
					}
				}
			}
		}

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		/// <summary>
		/// With no delay this stub destroys at once, so the object tests equal to null right after
		/// the call, while Unity waits until the end of the current frame; a Transform is ignored
		/// here without a message, where Unity logs an error.
		/// </summary>
		public static void Destroy (Object obj, float t)
		{
			if (obj == null)
				return;
			if (t > 0)
				StandIn.DestroyLater (obj, t);
			else if (obj is GameObject)
				((GameObject)obj).DestroyTree ();
			else if (obj is Component && !(obj is Transform))
				((Component)obj).Remove ();
		}

		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }
		public static void DestroyObject (Object obj, float t) { Destroy (obj, t); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null)
				go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Unlike Unity's FindObjectsOfType, which leaves out inactive objects, this stub returns
		/// the components of every live object, active or not.
		/// </summary>
		internal static T[] FindObjectsOfType<T> () where T : Component
		{
			return GameObject.Live ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public static T FindObjectOfType<T> (bool includeInactive) where T : Component
		{
			foreach (GameObject go in GameObject.Live ())
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							return (T)c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true, asset, keep;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			all.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		// Live objects of the scene (not assets), in creation order.
		internal static List<GameObject> Live () { return all.Where (g => g.inScene).ToList (); }

		public void SetActive (bool value)
		{
			if (value == activeSelfValue)
				return;
			List<GameObject> tree = transform.Tree ().Select (t => t.gameObject).ToList ();
			bool[] was = tree.Select (g => g.activeInHierarchy).ToArray ();
			activeSelfValue = value;
			for (int i = 0; i < tree.Count; i++) {
				if (!was [i] && tree [i].activeInHierarchy)
					StandIn.Enable (tree [i]);
				else if (was [i] && !tree [i].activeInHierarchy)
					StandIn.Disable (tree [i]);
			}
		}

		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy)
				StandIn.Wake (c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public T GetComponentInChildren<T> () where T : class
		{
			foreach (Transform t in transform.Tree ())
				if (t.gameObject.activeInHierarchy || t == transform) {
					T c = t.gameObject.GetComponent<T> ();
					if (c != null)
						return c;
				}
			return null;
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			var list = new List<T> ();
			foreach (Transform t in transform.Tree ())
				if (t.gameObject.activeInHierarchy || t == transform)
					list.AddRange (t.gameObject.components.OfType<T> ());
			return list.ToArray ();
		}

		/// <summary>
		/// Nothing is reported when no component has the method, while Unity's SendMessage logs an
		/// error by default when no receiver is found.
		/// </summary>
		public void SendMessage (string method, object value)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					StandIn.Call (c, method, value == null ? null : new [] { value });
		}

		internal void DestroyTree ()
		{
			if (destroyed)
				return;
			if (activeInHierarchy)
				StandIn.Disable (this);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.DestroyTree ();
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			if (transform.parent != null)
				transform.parent.children.Remove (transform);
			all.Remove (this);
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Live ())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		/// <summary>
		/// Any string is accepted as a tag in this stub, so an undefined tag just gives an empty
		/// array, unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Live ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag (string t) { return gameObject.tag == t; }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T> (); }

		internal virtual void Reset ()
		{
			awoken = started = false;
		}

		/// <summary>
		/// Only OnDisable is sent when a component is removed here; Unity also calls OnDestroy on a
		/// destroyed MonoBehaviour.
		/// </summary>
		internal void Remove ()
		{
			if (destroyed)
				return;
			if (this is Behaviour && ((Behaviour)this).enabled && gameObject.activeInHierarchy)
				StandIn.Call (this, "OnDisable", null);
			destroyed = true;
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled {
			get { return m_enabled; }
			set {
				if (value == m_enabled)
					return;
				m_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken)
					StandIn.Call (this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		internal bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal WaitForSeconds waitFor;
		internal float since;
		internal int frame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		internal override void Reset ()
		{
			base.Reset ();
			coroutines = new List<Coroutine> ();
		}

		/// <summary>
		/// This stub starts a coroutine on an inactive object too, where Unity refuses and logs an
		/// error.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine ();
			c.routine = routine;
			coroutines.Add (c);
			StandIn.Resume (this, c);
			return c;
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPositionValue, localScaleValue = Vector3.one;
		internal Quaternion localRotationValue = Quaternion.identity;
		Vector3? eulerHint;
		internal Transform parentValue_;
		internal List<Transform> children = new List<Transform> ();

		internal Transform parentValue {
			set {
				if (parentValue_ != null)
					parentValue_.children.Remove (this);
				parentValue_ = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		internal void CopyLocal (Transform t)
		{
			localPositionValue = t.localPositionValue;
			localRotationValue = t.localRotationValue;
			localScaleValue = t.localScaleValue;
			eulerHint = t.eulerHint;
		}

		internal IEnumerable<Transform> Tree ()
		{
			yield return this;
			foreach (Transform c in children.ToArray ())
				foreach (Transform t in c.Tree ())
					yield return t;
		}

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public Transform parent {
			get { return parentValue_; }
			set { SetParent (value, true); }
		}

		internal void SetParent (Transform p, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentValue = p;
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScaleValue = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			foreach (Transform t in Tree ().ToList ()) {
				bool now = t.gameObject.activeInHierarchy;
				if (!was && now)
					StandIn.Enable (t.gameObject);
				else if (was && !now)
					StandIn.Disable (t.gameObject);
			}
		}

		internal Transform root { get { return parentValue_ == null ? this : parentValue_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i)
		{
			if (i < 0 || i >= children.Count)
				throw new UnityException ("Transform child out of bounds: " + name + " has " + children.Count + ", asked for " + i);
			return children [i];
		}

		/// <summary>
		/// A root transform is left where it is in this stub, while Unity reorders root objects
		/// within their scene.
		/// </summary>
		public void SetSiblingIndex (int i)
		{
			if (parentValue_ == null)
				return;
			List<Transform> s = parentValue_.children;
			s.Remove (this);
			s.Insert (Math.Min (Math.Max (i, 0), s.Count), this);
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; eulerHint = null; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		internal Vector3 lossyScale {
			get { return parentValue_ == null ? localScaleValue : Vector3.Scale (parentValue_.lossyScale, localScaleValue); }
		}

		public Vector3 position {
			get { return parentValue_ == null ? localPositionValue : parentValue_.TransformPoint (localPositionValue); }
			set { localPositionValue = parentValue_ == null ? value : parentValue_.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentValue_ == null ? localRotationValue : parentValue_.rotation * localRotationValue; }
			set { localRotation = parentValue_ == null ? value : Quaternion.Inverse (parentValue_.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return eulerHint ?? localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler (value); eulerHint = Wrap (value); }
		}

		public Vector3 eulerAngles {
			get { return parentValue_ == null ? localEulerAngles : rotation.eulerAngles; }
			set {
				if (parentValue_ == null)
					localEulerAngles = value;
				else
					rotation = Quaternion.Euler (value);
			}
		}

		static Vector3 Wrap (Vector3 e)
		{
			for (int i = 0; i < 3; i++)
				e [i] = ((e [i] % 360f) + 360f) % 360f;
			return e;
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		internal Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		internal Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Translate (Vector3 v) { Translate (v, Space.Self); }
		public void Translate (Vector3 v, Space space) { position += space == Space.Self ? TransformDirection (v) : v; }

		public void Rotate (Vector3 eulers) { Rotate (eulers, Space.Self); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z), Space.Self); }
		public void Rotate (float x, float y, float z, Space space) { Rotate (new Vector3 (x, y, z), space); }

		public void Rotate (Vector3 eulers, Space space)
		{
			if (space == Space.Self)
				localRotation = localRotationValue * Quaternion.Euler (eulers);
			else
				rotation = Quaternion.Euler (eulers) * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Vector3 target) { LookAt (target, Vector3.up); }
		public void LookAt (Vector3 target, Vector3 worldUp) { rotation = Quaternion.LookRotation (target - position, worldUp); }
	}

	internal class UnityException : Exception
	{
		public UnityException (string message) : base (message) { }
	}
}
