/*
 * Hides all child ribs at start. Once the section is within 90 units on local z, it shows the ribs
 * for one random pattern row and disables itself.
 */
using UnityEngine;

public class w3_obstacleActivator : MonoBehaviour {
	Transform[] ribs;
	int[,] pattern = new int[,]{{0,1,0,1,0},{1,0,1,0,1},{0,1,1,1,0},{1,0,0,0,1}};
	
	// Use this for initialization
	void Start () {		
		ribs = GetComponentsInChildren<Transform>();
		
		for(int i=1;i<ribs.Length;i++){
			ribs[i].gameObject.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (transform.localPosition.z<90){
			int t = Random.Range(0,2);			
			// Sections named section4(Clone) use rows 2 and 3, and others use rows 0 and 1. Index
			// 0 of ribs is this object's own transform, so rib i reads column i-1.
			if (name =="section4(Clone)")
				t+=2;

			for (int i=1;i<ribs.Length;i++){
				if (pattern[t,i-1]==1){
					ribs[i].gameObject.SetActive(true);
					
				}
				
			}			
			GetComponent<w3_obstacleActivator>().enabled = false;
		}	
	}	
}
