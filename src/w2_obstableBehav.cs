/*
 * Drives a world 2 rock that sits raised and tilted until it is more than 25 units behind the
 * player, then launches it forward and upward and damps its first bounce off the floor.
 */
using UnityEngine;

public class w2_obstableBehav : MonoBehaviour {
	Transform player,smoke;
	float power = 56f, power2=20f;
	/// <summary>
	/// Small upward part of the launch direction; with power 56 the launch velocity is (0, 9.52,
	/// 56).
	/// </summary>
	Vector3 upp = new Vector3(0,0.17f,0);
	bool shooting;
	int sLimit;
	public GameObject dust;	
	// Use this for initialization
	void Start () {		
		player = GameObject.FindWithTag("Player").transform;
		transform.position+=Vector3.up*1;
		transform.eulerAngles = new Vector3(60,0,0);
	}
	
	// Update is called once per frame
	void Update () {		
		Vector3 pos = transform.position;
		if (pos.z < player.position.z-25 && !shooting){
			shooting = true;
			// shooting makes the launch happen only once; the rock is destroyed 13 seconds after
			// launch.
			Destroy(this.gameObject,13);			
			launch();
		}		
	}
	
	
	public void launch(){
		GetComponent<Collider>().enabled = true;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().useGravity = true;		
		transform.GetComponent<Rigidbody>().velocity = (Vector3.forward+upp)*power;		
		GetComponent<Rigidbody>().AddTorque((Vector3.up+Vector3.right)*1000f);		
		GetComponent<MeshRenderer>().enabled = true;
	}
	
	void OnCollisionEnter(Collision obj){
		if (obj.gameObject.tag == "floor"){
			// sLimit lets the sound and the dust play on the first floor hit only.
			if (sLimit <1){
				if (UserSettings.SFX)
					GetComponent<AudioSource>().Play();
				sLimit++;
				Instantiate(dust, new Vector3(transform.position.x, -5,transform.position.z+5 ), Quaternion.identity);
			}
			// power2 acts as a one-time flag. The first floor hit halves x and z speed and
			// reverses y at 70 percent, so a y of -10 becomes 7.
			if (power2>0){
				transform.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x/2,transform.GetComponent<Rigidbody>().velocity.y*-0.7f,transform.GetComponent<Rigidbody>().velocity.z/2);		
				power2 = 0;
			}
		}
	}	
}
