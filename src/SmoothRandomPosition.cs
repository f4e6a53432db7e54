/*
 * Jitters the object around its starting local position with smooth noise scaled to 0.75 on x and
 * y; x is clamped to 0–0.7, then shifted by -0.2.
 */
using UnityEngine;

public class SmoothRandomPosition : MonoBehaviour {
	private Vector3 position;
	private Vector3 cc;
	private Vector3 sc;
	private float speed = 0.5f;
	private Vector3 range = new Vector3(
		0.75f,
		0.75f,
		0f);
	
	void Start () {
		position = transform.localPosition;
	}

	void Update () {
		sc = Vector3.Scale(SmoothRandom.GetVector3(speed), range);
		cc = new Vector3(Mathf.Clamp(sc.x, 0f, 0.7f),sc.y,sc.z);
		transform.localPosition = position + cc + new Vector3(-0.2f,0f,0f);
		if(range.x == 1f){
			range *= 2f;
		}
	}
}
