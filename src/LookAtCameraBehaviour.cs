/*
 * Turns this object every frame toward Camera.current, skipping frames with no current camera.
 */
using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (Camera.current != null)
		{
			// The aim point takes this object's own height, so it only turns about the vertical
			// axis.
			transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
		}
	}
}
