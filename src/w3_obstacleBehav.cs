/*
 * When the section comes within 150 units on local z, each tooth falls with a 4 in 10 chance,
 * along with its first child, and the script then disables itself so this runs once.
 */
using UnityEngine;

public class w3_obstacleBehav : MonoBehaviour {
	Transform[] teeth;
	int fallCount;
	
	// Use this for initialization
	void Start () {
		teeth = GetComponentsInChildren<Transform>();		
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.localPosition.z<150){
			for(int i=1;i<teeth.Length;i++){
				
				
				int t = Random.Range(0,10);
				if (t<4){
					fallCount++;
					teeth[i].GetComponent<Rigidbody>().useGravity = true;
					teeth[i].GetComponent<Rigidbody>().isKinematic = false;
					if (teeth[i].childCount !=0 ){
						teeth[i].GetChild(0).GetComponent<Rigidbody>().useGravity = true;
						teeth[i].GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
					}
				}					
			}
			// If five or more teeth fell, teeth[3] is made kinematic again without gravity,
			// whether or not it was picked; index 0 is this object's own transform.
			if (fallCount >= 5){
				teeth[3].GetComponent<Rigidbody>().useGravity = false;
				teeth[3].GetComponent<Rigidbody>().isKinematic = true;
			}
			
			GetComponent<w3_obstacleBehav>().enabled = false;
		}	
	}	
}
