/*
 * Raises an object from 7 units below its spawn point toward y = 3 once it is less than 70 units
 * ahead of the player, at 10 units per second scaled by PlayerControl.speedFactor, and removes it
 * 8 seconds after the rise begins.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
 
public class obstacle8_1 : MonoBehaviour 
{ 
	private Transform player; 
	private bool shooting;
	private int r;
	private float time = 0.8f;
	private float speed = 15.0f;
	void Start () 
	{ 
			player = GameObject.FindWithTag("Player").transform; 
			transform.position += new Vector3(0,-7,0); 
			r = Random.Range(0,2); 
			// An exact x of -4 or 4 fixes r to 0 or 1; any other position keeps the random pick.
			if(transform.position.x == -4f)
				r = 0;
			
			if(transform.position.x == 4f)
				r = 1;
			
	} 
	 
	void Update () 
	{ 
		if (transform.position.z < player.position.z+70f && shooting == false) { 
				shooting=true;
		} 
		
		
		if(shooting == true){
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 3,transform.position.z),10.0f*Time.deltaTime*PlayerControl.speedFactor);
			Destroy(this.gameObject,8f);
		}
		 
	} 
	
	IEnumerator Example()
	{
		// 0.8 × 5.8 gives a wait of 4.64 seconds before tweening back down to y = -7.
		yield return new WaitForSeconds (time*5.8f);
		
			if (r == 0) { 
		iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(transform.position.x,-7f,transform.position.z),"time",time,"speed",speed,"easetype",iTween.EaseType.easeInQuad)); 
			} else {
					iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(transform.position.x,-7f,transform.position.z),"time",time,"speed",speed,"easetype",iTween.EaseType.easeInQuad)); 
			} 
		 
	}
	
	 
		
} 
