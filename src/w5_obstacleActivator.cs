/*
 * At start, hides the first five children and shows those set in one random pattern row: rows 0
 * and 1 by default, 2 and 3 for section3(Clone), and 4 and 5 for section4(Clone).
 */
using UnityEngine;

public class w5_obstacleActivator : MonoBehaviour {
	int[,] pattern = new int[,]{{0,1,0,1,0},{1,0,1,0,1},{0,1,1,1,0},{1,0,0,0,1},{0,1,1,0,0},{0,0,1,1,0}};
	
	// Use this for initialization
	void Start () {		
		for (int i=0;i<5;i++ ){
			transform.GetChild(i).gameObject.SetActive(false);
		}

		int j = Random.Range(0,2);			
		if (name =="section3(Clone)")
			j+=2;
		if (name =="section4(Clone)")
			j+=4;
		for (int i=0;i<5;i++){
			if (pattern[j,i]==1){
				transform.GetChild(i).gameObject.SetActive(true);						
			}	
		}			

		GetComponent<w5_obstacleActivator>().enabled = false;
	}
}
