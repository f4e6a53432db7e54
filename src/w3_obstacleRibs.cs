/*
 * Hides a rib 15 units below its spot. Once it is less than 80 units ahead of the player, it rises
 * 9 units in 0.75 seconds, plays its sound and ground dust when SFX is on, and releases its first
 * child.
 */
using UnityEngine;

public class w3_obstacleRibs : MonoBehaviour {
	Transform player;
	public GameObject groundParticle;
	bool shooting;
	float speed = 9f;
	
	// Use this for initialization
	void Start () {		
		player = GameObject.FindWithTag("Player").transform;
		transform.position+=new Vector3(0,-15,0);
		transform.eulerAngles = new Vector3(0,90,10);
		
	
	}
	
	// Update is called once per frame
	void Update () {		
		Vector3 pos = transform.position;
		if (pos.z < player.position.z+80 && !shooting){
			if (UserSettings.SFX){
				GetComponent<AudioSource>().Play();
				Instantiate(groundParticle, this.gameObject.transform.position+new Vector3(0,10,0), Quaternion.AngleAxis (270,Vector3.right) );
			}
			Destroy(this.gameObject,5);	
			Destroy(transform.GetChild(0).gameObject,5);	
			shooting = true;
			iTween.MoveBy(this.gameObject,Vector3.up*speed,0.75f);
			transform.GetChild(0).gameObject.SetActive(true);
			// The child is reparented to the rib's parent so it does not rise with the rib; both
			// it and the rib are destroyed after 5 seconds.
			transform.GetChild(0).parent = transform.parent;
			
		}		
	}
		
	
}
