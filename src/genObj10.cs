/*
 * Scatters copies of obj over a 21 by 18 grid spaced 8 units apart. A central block of cells is
 * skipped, about one cell in three gets a copy, and each copy gets a random whole-number shift of
 * -40 to 39 in both height and depth.
 */
using UnityEngine;

public class genObj10 : MonoBehaviour {
	private int r;
	private float s,t,u;
	public GameObject obj;


	// Use this for initialization
	void Start () {
		for(int i=0;i<21;i++){
			for(int j=0;j<18;j++){
				if (j>9 && j<14 && i>7 && i<12)
					continue;

				r = Random.Range(0,3);
				s = Random.Range(-4,4);
				s = Random.Range(-40,40);

				if (r==1){
					Instantiate(obj, new Vector3(transform.position.x+(i*8),transform.position.y+(j*8)+s,transform.position.z+s), Quaternion.identity);	
				}		
			}
		}
	}
	
    
}
