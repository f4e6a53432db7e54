/*
 * Spins an object that starts 15 units below its spot with a random depth shift. When it is less
 * than 50 units ahead of the player, it rises 15 units in 0.75 seconds, shows fx and plays its
 * sound if SFX is on.
 */
using UnityEngine;

public class w5_obstacleBehav : MonoBehaviour {



	Transform player;
	bool shooting;
	float flyY,speeds = 15f;
	public GameObject fx;	
	

	float speed = 4;
	float fTime = 0.75f;

	float flyDistance = 1f;

	// Use this for initialization
	void Start () {			
		// With integer arguments, Random.Range gives a whole-number shift from -5 to 5.
		float t = Random.Range(-5,6);
		
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+t);
		

		player = GameObject.FindWithTag("Player").transform;
		transform.position+=new Vector3(0,-15,0);
		
	}
	
	// Update is called once per frame
	void Update () {	
		transform.Rotate(Vector3.up*Time.deltaTime*100);	

		Vector3 pos = transform.position;
		if (pos.z < player.position.z+50 && !shooting){
			if (UserSettings.SFX)
				GetComponent<AudioSource>().Play();
			// shooting keeps this to a single launch; the object is destroyed 5 seconds later.
			Destroy(this.gameObject, 5);				
			shooting = true;
			iTween.MoveBy(this.gameObject,Vector3.up*speeds,0.75f);
			fx.SetActive (true);
			
		}	
		
		
		
		
	}
}
