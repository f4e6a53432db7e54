// Stand-in for the on-screen joystick (CNJoystick), the motion blur image effect (MotionBlur) and the namespaces only named in using lines (PlayMaker, Curved World, JsonFx).
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
	public Vector2 TouchZoneSize = new Vector2 (6f, 6f);
	public float DragRadius = 1.5f;
}

public class MotionBlur : MonoBehaviour { }

// A namespace exists only with a type in it.
namespace HutongGames.PlayMaker { internal class Named { } }
namespace VacuumShaders.CurvedWorld { internal class Named { } }
namespace JsonFx.Json { internal class Named { } }
