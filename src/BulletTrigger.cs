/*
 * Handles projectile hits: on touching an Obstacle-tagged collider it knocks the obstacle away
 * with physics, or sets a damage flag on the static Boss class when the collider is named Boss. A
 * projectile named shu has a limited number of hits before it fades and its parent is removed.
 * Other projectiles never count down and instead play a sound from the child whose index equals
 * hitCount.
 */
using UnityEngine;
using System.Collections;

public class BulletTrigger : MonoBehaviour {

	private int r;
	public bool pilotAttack = true;
	private int hitCount = 3;
	void Start () {
		// A shu projectile's parent lives at most 8 seconds; an arrow's count is raised to 7,
		// which picks the sound child in the non-shu branch.
		if(name == "shu")
			Destroy(transform.parent.gameObject,8f);
			
			if(name == "arrow")
			hitCount = 7;
		
	}
	

	void OnTriggerEnter(Collider obj){
		if(name == "shu"){
			if(obj.tag == "Obstacle" && obj.name != "Noxi" && obj.name != "obs9_1" && hitCount>0){
				if(obj.name != "Boss"){
					if(Application.loadedLevel == 7){
						// The bullet is removed; the collider is disabled at once so it cannot hit
						// again this frame.
						Destroy(this.gameObject);
						GetComponent<BoxCollider>().enabled = false;
					}
					transform.Rotate(Vector3.up*(45+Random.Range(-1,1)*90),Space.Self);
					
					obj.GetComponent<Rigidbody>().isKinematic = false;
					obj.GetComponent<Rigidbody>().useGravity = true;
					obj.GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
					
					// r becomes -1 or 1, setting the direction of the sideways push and spin; the
					// force is 1000 times (±1, 1, 2).
					r = Random.Range(0,2);
					
					if(r == 0)
						r = -1;
					
					obj.GetComponent<Rigidbody>().AddForce((Vector3.right*r+Vector3.up+Vector3.forward*2)*1000);
					obj.GetComponent<Rigidbody>().AddTorque(Vector3.back*r*2000);
					
					// Hits count down from 3; after the third, the first child is hidden, the
					// collider turns off and the parent is removed 1.5 seconds later.
					if(hitCount > 0 && hitCount <=3)
						hitCount--;
					
					if(hitCount <= 0){
						transform.GetChild(0).gameObject.SetActive(false);
						GetComponent<Collider>().enabled = false;
						Destroy(transform.parent.gameObject,1.5f);
					}
					
				}else{
					Boss.takedamage = true;
					Destroy(this.gameObject);
				}
			}
		}else {
			
			if(obj.tag == "Obstacle"){
				if(obj.name == "Boss"){
					if(pilotAttack)
						Boss.takedamage = true;
					else
						Boss.petdamage = true;
				}
					
				if(obj.name != "Boss"){
					if(Application.loadedLevel == 7){
						Destroy(GameObject.Find("Arrow 1(Clone)"));
						GetComponent<BoxCollider>().enabled = false;
					}
					
					obj.GetComponent<Rigidbody>().isKinematic = false;
					obj.GetComponent<Rigidbody>().useGravity = true;
					obj.GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
					
					r = Random.Range(0,2);
					
					if(r == 0)
						r = -1;
					
					obj.GetComponent<Rigidbody>().AddForce((Vector3.right*r+Vector3.up+Vector3.forward*2)*1000);
					obj.GetComponent<Rigidbody>().AddTorque(Vector3.back*r*2000);
					
					if(UserSettings.SFX && hitCount > 0 && hitCount <=7)
						transform.GetChild(hitCount).GetComponent<AudioSource>().Play();
				}
			}
		}
	}
	
	IEnumerator Close(float time){
		yield return new WaitForSeconds(time);
		GetComponent<Collider>().enabled = false;
	}
}
