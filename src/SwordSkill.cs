/*
 * Restarts at its parent's origin when enabled, then slides 75 units per second backward.
 */
using UnityEngine;

public class SwordSkill : MonoBehaviour
{
	
	void OnEnable(){
			transform.localPosition = Vector3.zero;
	}
	
	void Update ()
	{
		transform.Translate(Vector3.forward*Time.deltaTime*-75);
	}
	
}
