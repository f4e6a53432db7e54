// Stand-in for the on-screen joystick (CNJoystick), the motion blur image effect (MotionBlur) and the namespaces only named in using lines (PlayMaker, Curved World, JsonFx).
using UnityEngine;

// A touch or mouse press that begins in the touch zone (centred on the joystick, in its own units
// through the camera that shows it) drags the stick, child 1, up to DragRadius from the centre;
// on release the stick returns to the centre.
public class CNJoystick : MonoBehaviour
{
	public Vector2 TouchZoneSize = new Vector2 (6f, 6f);
	public float DragRadius = 1.5f;
	Camera view;
	bool held, byMouse;
	Vector3 from;
	Vector2 at;

	void Start ()
	{
		for (Transform t = transform; view == null && t != null; t = t.parent)
			view = t.GetComponent<Camera> ();
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
			Press (Input.mousePosition, true);
		else if (held && byMouse)
			Drag (Input.mousePosition, !Input.GetMouseButton (0));
		Touch? finger = null;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch (i);
			if (t.phase == TouchPhase.Began)
				Press (t.position, false);
			else if (held && !byMouse && (finger == null || Vector3.Distance (t.position - t.deltaPosition, at) < Vector3.Distance (finger.Value.position - finger.Value.deltaPosition, at)))
				finger = t;
		}
		if (finger != null)
			Drag (finger.Value.position, finger.Value.phase == TouchPhase.Ended || finger.Value.phase == TouchPhase.Canceled);
	}

	Vector3 Local (Vector2 screen)
	{
		float depth = Vector3.Dot (transform.position - view.transform.position, view.transform.forward);
		return transform.InverseTransformPoint (view.ScreenToWorldPoint (new Vector3 (screen.x, screen.y, depth)));
	}

	void Press (Vector2 screen, bool mouse)
	{
		Vector3 p = Local (screen);
		if (Mathf.Abs (p.x) <= TouchZoneSize.x / 2 && Mathf.Abs (p.y) <= TouchZoneSize.y / 2) {
			held = true;
			byMouse = mouse;
			from = p;
			at = screen;
		}
	}

	void Drag (Vector2 screen, bool release)
	{
		Vector3 d = Local (screen) - from;
		at = screen;
		held = !release;
		transform.GetChild (1).localPosition = release ? Vector3.zero : Vector3.MoveTowards (Vector3.zero, new Vector3 (d.x, d.y, 0), DragRadius);
	}
}

public class MotionBlur : MonoBehaviour { }

// A namespace exists only with a type in it.
namespace HutongGames.PlayMaker { internal class Named { } }
namespace VacuumShaders.CurvedWorld { internal class Named { } }
namespace JsonFx.Json { internal class Named { } }
