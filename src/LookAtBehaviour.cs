/*
 * Turns this object every frame to face Target, once one is assigned.
 */
using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
	public Transform Target;

	private void Start()
	{
	}

	private void Update()
	{
		if (Target != null)
		{
			transform.LookAt(Target);
		}
	}
}
