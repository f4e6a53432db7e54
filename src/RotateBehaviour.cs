/*
 * Spins this object at RotationAmount degrees per second on each axis.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
	public Vector3 RotationAmount;

	private void Start()
	{
	}

	private void Update()
	{
		// (0, 90, 0) gives a quarter turn every second.
		transform.Rotate(RotationAmount * Time.deltaTime);
	}
}
