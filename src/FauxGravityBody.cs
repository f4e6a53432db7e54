/*
 * Hands its transform to the attractor each frame; Start disables built-in gravity and physics
 * rotation so the attractor alone orients it.
 */
using UnityEngine;

public class FauxGravityBody : MonoBehaviour
{

	public FauxGravityAttractor attractor;     
	private Transform myTransform;     
	
	void Start()     
	{         
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		GetComponent<Rigidbody>().useGravity = false;
		myTransform = transform;     
	}       
	
	void Update() {   
		
		attractor.Attract(myTransform);     
	}
}
