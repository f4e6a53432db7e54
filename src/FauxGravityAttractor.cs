/*
 * Pulls a body toward this object's center and turns it so its up axis points away from the
 * center, giving planet-style gravity; FauxGravityBody calls Attract every frame.
 */
using UnityEngine;

public class FauxGravityAttractor : MonoBehaviour {

	public float gravity = -10f;
	public float t;

	public GameObject pet;

	public static Vector3 target;

	void Update()
	{

	}
    
	public void Attract (Transform pet)     
	{

		Vector3 gravityUp = (pet.position - transform.position).normalized;     
		Vector3 localUp = pet.up;    
		
		pet.GetComponent<Rigidbody>().AddForce(gravityUp*gravity);     
		Quaternion targetRotation = Quaternion.FromToRotation(localUp, gravityUp)*pet.rotation;     
		pet.rotation = Quaternion.Slerp (pet.rotation, targetRotation, 50f * Time.deltaTime);
	} 
}
