/*
 * Lowers a raised emitter rig in two stages as the player nears. At 70 units it shows children 0
 * and 2, descends 30 units back to its spawn height and, 1.5 seconds later, drops a nested part of
 * child 1 by 50. At 35 units it lowers the emitter by 15 and shows child 1.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
 
public class obstacle9_1 : MonoBehaviour 
{ 
	 
	private Transform player; 
	public GameObject emitter,hitpointParticle; 
	private bool act,act2; 
	 
	void Start () 
	{ 
			player = GameObject.FindWithTag("Player").transform; 
			transform.position+=new Vector3(0,30f,0); 
	} 
	 
	void Update () 
	{ 
			if(!act){ 
					if (player.position.z > transform.position.z-35f) { 
							act=true; 
							iTween.MoveBy(emitter,new Vector3(0,-15f,0),0.35f); 
							transform.GetChild(1).gameObject.SetActive(true); 
					} 
			} 
			
			if(!act2){ 
					if (player.position.z > transform.position.z-70f) { 
							act2 = true; 
							transform.GetChild(0).gameObject.SetActive(true); 
							transform.GetChild(2).gameObject.SetActive(true); 
							iTween.MoveBy(this.gameObject,new Vector3(0,-30.0f,0),0.95f); 
							StartCoroutine(laserShoot()); 
					} 
			} 
	} 
		 
	IEnumerator laserShoot(){ 
		yield return new WaitForSeconds(1.5f); 
		iTween.MoveBy(transform.GetChild(1).GetChild(3).gameObject,new Vector3(0,-50.0f,0),0.4f); 
	} 
}
