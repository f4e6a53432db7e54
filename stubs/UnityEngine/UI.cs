// Stand-in for the UI, events and event system of the Unity engine's API (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T> (T arg);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction a) { calls.Add (a); }
		public void RemoveAllListeners () { calls.Clear (); }
		public void Invoke () { foreach (UnityAction a in calls.ToList ()) a (); }
	}

	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> calls = new List<UnityAction<T>> ();
		public void AddListener (UnityAction<T> a) { calls.Add (a); }
		public void Invoke (T v) { foreach (UnityAction<T> a in calls.ToList ()) a (v); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
	}

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick (PointerEventData data);
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T> (T handler, BaseEventData data);
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick ((PointerEventData)d);

		public static bool Execute<T> (GameObject target, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
		{
			// Every component on the target that implements T is called in this stub, even a
			// disabled one, unlike Unity, which sends events only to behaviours that are active
			// and enabled.
			T[] handlers = target.GetComponentsInChildren<Component> ().Where (c => c.gameObject == target).OfType<T> ().ToArray ();
			foreach (T h in handlers)
				functor (h, data);
			return handlers.Length > 0;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public virtual void OnSelect (BaseEventData data) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent ();

		public void OnPointerClick (PointerEventData data)
		{
			// Any click invokes onClick in this stub, since its event data carries no button,
			// unlike Unity, which ignores all but the left mouse button.
			if (interactable && isActiveAndEnabled)
				onClick.Invoke ();
		}
	}

	public class ToggleGroup : Behaviour
	{
		public bool allowSwitchOff;
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		bool m_isOn;
		public ToggleGroup group;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();

		public bool isOn {
			get { return m_isOn; }
			set {
				if (value == m_isOn)
					return;
				if (!value && group != null && !group.allowSwitchOff && !Others ().Any (t => t.isOn))
					return;
				m_isOn = value;
				if (value && group != null)
					foreach (Toggle t in Others ())
						t.isOn = false;
				onValueChanged.Invoke (value);
			}
		}

		IEnumerable<Toggle> Others ()
		{
			return Object.FindObjectsOfType<Toggle> ().Where (t => t != this && t.group == group);
		}

		public void OnPointerClick (PointerEventData data)
		{
			if (interactable && isActiveAndEnabled)
				isOn = !isOn;
		}
	}
}
