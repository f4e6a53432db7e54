/*
 * Holds the world 2 rock prefab and its launch point for the activators, and uses genable as a
 * cooldown: 1 means a rock was just spawned, 2 waits two seconds, and 0 allows the next rock.
 */
using UnityEngine;

public class obstacleManager : MonoBehaviour {
	public static GameObject obs_w2Rock;
	public static Transform shootPoint;
	float genTime;
	public static int genable;
	
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		shootPoint = transform.Find("_obsMaster_w2").transform.GetChild(0);
		obs_w2Rock = Resources.Load("obs_w2Rock") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {	
		
		if(Time.time > genTime+2 && genable==2){
			genable=0;
		}
		if (genable==1){
			genTime = Time.time;	
			genable=2;
		}
		
		
				
	}
}
