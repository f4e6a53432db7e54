using UnityEngine;

/// <summary>
/// One full roll of the player about z, in rotateWay's direction, each time jump is raised.
/// </summary>
public class PlayerFlip : MonoBehaviour {
	public static int rotateWay;
	public static bool jump;
	private float rolled = -1f;
	private float rollSpeed = 720f;

	void Update () {
		if (jump && rolled < 0f) {
			rolled = 0f;
		}
		if (rolled >= 0f) {
			float step = Mathf.Min (rollSpeed * Time.deltaTime, 360f - rolled);
			transform.Rotate (0f, 0f, step * rotateWay);
			rolled += step;
			if (rolled >= 360f) {
				rolled = -1f;
				jump = false;
			}
		}
	}
}
