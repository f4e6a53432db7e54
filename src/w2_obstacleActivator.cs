/*
 * When the player enters this trigger and no rock is cooling down, a rock spawns at the launch
 * point with a 6 in 10 chance, with its x set to -4, -2, 0, 2 or 4.
 */
using UnityEngine;

public class w2_obstacleActivator : MonoBehaviour {
	Vector3 shootPoint;
	
	// Use this for initialization
	void Start () {
		shootPoint = obstacleManager.shootPoint.position;
	}
	
	void OnTriggerEnter (Collider obj){
		if (obj.tag == "Player"){	
			int i = Random.Range(0,10);
			if (obstacleManager.genable==0 && i<6){
				obstacleManager.genable=1;									
				int t = Random.Range(-2,3);
				shootPoint.x = t*2;
				Instantiate(obstacleManager.obs_w2Rock,shootPoint,obstacleManager.obs_w2Rock.transform.rotation);
			}
		}
			
	}
		
}
