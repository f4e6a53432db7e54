/*
 * Grows an object from scale 1 to 300 over 1.5 seconds, then removes its parent; any Obstacle it
 * touches along the way is knocked aside with physics.
 */
using UnityEngine;

public class Shockwave : MonoBehaviour
{
	private float sc,time;
	private int r;
	
	void Update ()
	{
		time +=Time.deltaTime;
		// Halfway through, at 0.75 seconds, the scale is 150.5; Lerp clamps its factor, so the
		// scale holds at 300 past the end.
		sc = Mathf.Lerp(1,300f,time/1.5f);
		transform.localScale = Vector3.one*sc;
		if(time>1.5f)
		Destroy(transform.parent.gameObject);
	}
	
	void OnTriggerEnter(Collider obj){
	
			if(obj.tag == "Obstacle"){
				
					
					obj.GetComponent<Rigidbody>().isKinematic = false;
					obj.GetComponent<Rigidbody>().useGravity = true;
					obj.GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
					
					r = Random.Range(0,2);
					
					if(r == 0)
					r = -1;
					
					obj.GetComponent<Rigidbody>().AddForce((Vector3.right*r+Vector3.up+Vector3.forward*2)*1000);
					obj.GetComponent<Rigidbody>().AddTorque(Vector3.back*r*2000);
					
					
			}
		

	}
}
