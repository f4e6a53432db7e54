/*
 * Plays a scripted take-off and hands control back. Over ten seconds the player rises along
 * camCurve to highPos while the camera follows and orbits. Over the next two seconds everything
 * eases back into the gameplay view. The time since enable drives every stage: orbit from 0 to 3
 * s, climb from 0 to 10 s, return from 10 to 12 s, and a one-time reset after 12 s.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

	Transform player;
	Transform rotatePlayer;
	public AnimationCurve camCurve;
	Transform cam;
	/// <summary>
	/// Same height as the upPos that SceneControl gives sections in the flight world.
	/// </summary>
	float highPos = 1200f;
	public float fac;
	Transform vrCam;
	float time;
	float memC;
	float memP;

	// Use this for initialization
	void Start () {
		PlayerControl.speedFactor = 1.5f;
		// cam holds the transform tagged "vrCam" and vrCam holds the one tagged "MainCamera"; most
		// of the script moves cam, and vrCam is only reset at the end.
		cam = GameObject.FindWithTag("vrCam").transform;
		vrCam = GameObject.FindWithTag("MainCamera").transform;
		vrCam.GetComponent<Camera> ().farClipPlane = 1000f;
		cam.GetComponent<Camera> ().farClipPlane = 1000f;
		player = GameObject.FindWithTag ("Player").transform;
		rotatePlayer = GameObject.FindWithTag ("RotatePlayer").transform;
		GameObject.FindWithTag ("Warn").transform.GetChild (0).gameObject.SetActive (false);
		GameObject.FindWithTag ("masterUI").transform.GetChild (0).gameObject.SetActive (false);
		GameObject.FindWithTag ("JoyLeft").transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.FindWithTag ("Joy").transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time < 10f) {
			// Example: at 5 s the height is camCurve.Evaluate(0.5) × 1200, with the camera kept
			// 1.5 below the player.
			player.position = new Vector3 (player.position.x, camCurve.Evaluate (time / 10f) * highPos, player.position.z);
			cam.position = new Vector3 (cam.position.x, player.position.y - 1.5f, cam.position.z);
		}
		if (time < 3f) {
			// At 20 degrees per second the camera turns 60° around the player over 3 s; the pitch
			// lerp reaches -25° at 1.5 s and then holds, because Lerp clamps.
			cam.RotateAround (player.position, Vector3.up, Time.deltaTime * 60f / 3f);
			cam.eulerAngles = new Vector3 (Mathf.Lerp (23f, -25f, time / 1.5f), Mathf.Lerp (0f, 65f, time / 3f), 0);
		} 
		if (time < 3f) {
			// Tilts the model by -30° about x over 3 s; the 10 to 12 s block turns it back by the
			// same 30°.
			rotatePlayer.Rotate (-30 * Time.deltaTime / 3f, 0, 0);
		}

		if (time > 10f) {
			// The far clip drops by camCurve × 600 over these two seconds, for example to 400 if
			// the curve ends at 1.
			cam.GetComponent<Camera> ().farClipPlane = 1000f - camCurve.Evaluate ((time - 10f) / 2f) * 600f;
			rotatePlayer.Rotate (30 * Time.deltaTime / 2f, 0f, 0f);
			PlayerControl.speedFactor = 2 + camCurve.Evaluate ((time - 10f) / 2f);
			cam.RotateAround (player.position, Vector3.up, Time.deltaTime * -60f / 2f);
			cam.eulerAngles = new Vector3 (Mathf.Lerp (-25f, 23f, (time - 10f) / 2f), Mathf.Lerp (65f, 0f, (time - 10f) / 2f), 0);
			// The camera height blends up to 1204, the same 4 above highPos used in the final
			// reset.
			cam.position = new Vector3 (cam.position.x, Mathf.Lerp (player.position.y - 1.5f, 1204f, ((time - 10f) / 2f)), cam.position.z);
		} 
		// In the first frame past 12 s the block above also runs, and the values set here override
		// it.
		if (time > 12f) {
			GameObject.FindWithTag ("masterUI").transform.GetChild (0).gameObject.SetActive (true);
			cam.eulerAngles = new Vector3 (23f, 0, 0);
			vrCam.localEulerAngles = new Vector3 (0, 0, 0);
			PlayerControl.speedFactor = 1;
			player.position = new Vector3 (player.position.x, highPos, player.position.z);
			cam.position = new Vector3 (cam.position.x, 4 + highPos, cam.position.z);
			vrCam.localPosition = new Vector3 (0, 0, 0);
			// Disabling stops Update, so this reset runs once; controlType -1 hands input back to
			// the player.
			GetComponent<FlyCam> ().enabled = false;
			PlayerControl.controlType = -1;
			rotatePlayer.GetChild (0).GetChild (0).GetComponent<Animation> ().CrossFade (AnimationManager.idleAnimaton);
			// The joystick and warning visuals hidden in Start return only when drag control is 1.
			if (PlayerControl.isDragControl == 1) {
				GameObject.FindWithTag ("Warn").transform.GetChild (0).gameObject.SetActive (true);
				GameObject.FindWithTag ("JoyLeft").transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				GameObject.FindWithTag ("Joy").transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}

		} 
	}
}
