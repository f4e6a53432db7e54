/*
 * Moves a floating object in one of two modes chosen by obj. Without obj it spins and drifts along
 * x toward the centre line. With obj, three times in four it deactivates itself; either way it
 * drops its physics parts and orbits its parent at a fixed radius, with random direction and
 * speed.
 */
using UnityEngine;

public class obstacle10_1 : MonoBehaviour {

	private Vector3 position,tDir,dir;
	private Transform target;
	public bool obj;
	public float mSpeed = 1f;
	private float orbitDistance = 100f;
	private float orbitDegreesPerSec = 6f;

	void Start () {
		if(!obj){

		// At exactly x = 0, dir stays zero, so the object only spins.
		if(transform.position.x < 0) {
			dir = Vector3.right;
		} else
			if(transform.position.x > 0){
				dir = Vector3.left;
		}
		
		}else{
			
            int a = Random.Range(0, 4);

            // a is 0 to 3, so three in four of these objects are switched off at once.
            if (a < 3)
            {
                gameObject.SetActive(false);
            }
            
			Destroy(GetComponent<Rigidbody>());
			Destroy(GetComponent<Collider>());
			
			int r = Random.Range(0,2);
			
			if(r == 0){
				dir = Vector3.right;
			}
			if(r == 1){
				dir = Vector3.left;
			}
			
			mSpeed = Random.Range(2,4);
			
			// Random.Range(1,3) gives 1 or 2, so the radius is 100 or 50.
			orbitDistance/=Random.Range(1,3);
		}
		
		// Each spin component is -1 or 0, since the integer upper bound is excluded.
		tDir = new Vector3(Random.Range(-1,1),Random.Range(-1,1),Random.Range(-1,1));
		target = transform.parent;
	}
	
	void FixedUpdate () {
		if(obj){
		//random orbit dist
		
		transform.position = target.position + ( transform.position - target.position ).normalized * orbitDistance; 
		
		}
		
		if(obj){
		//random orbit dir
		transform.RotateAround(target.position, dir, orbitDegreesPerSec*Time.deltaTime);
		}

		transform.Rotate(tDir*Time.fixedDeltaTime*mSpeed);
		
		if(!obj)
		transform.Translate(dir*Time.fixedDeltaTime*mSpeed*0.2f);
		
	}
}
