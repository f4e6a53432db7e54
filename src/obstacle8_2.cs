 
/*
 * Detaches from its parent. Once it is less than 100 units ahead of the player, it shows child 1
 * and rides 6.5 units behind the player at y = 0 for 7 seconds.
 */
using UnityEngine; 
 
public class obstacle8_2 : MonoBehaviour 
{ 
	private Transform player; 

	private bool shooting; 
	 
	void Start () 
	{ 
			player = GameObject.FindWithTag("Player").transform; 
			
			transform.parent = null;
	} 
	 
	void Update () 
	{ 
		
		if(shooting)
			transform.position = new Vector3(transform.position.x,0,player.position.z-6.5f);
		
		if (transform.position.z < player.position.z+100f && shooting == false) { 
			shooting=true;
			transform.GetChild(1).gameObject.SetActive(true);

			Destroy(transform.gameObject,7f);
		} 
	 
	} 
	
}
