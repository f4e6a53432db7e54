/*
 * Turns this object every frame so its forward axis is opposite the main camera's forward and its
 * up matches the camera's up, so it faces the camera.
 */
using UnityEngine;

public class GlowBillboard : MonoBehaviour {
	private Camera m_Camera;


	void Start () {
		m_Camera = Camera.main;
	}


	void Update () {
		transform.LookAt (
		transform.position + m_Camera.transform.rotation * Vector3.back,
		m_Camera.transform.rotation * Vector3.up);
	}
}
