/*
 * Runs a timed splash: at 9.5 seconds it shows its first child, at 13.5 seconds it starts moving
 * down 8 units over 8 seconds, and at 17.5 seconds it deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Active(9.5f));
		StartCoroutine (Move(13.5f));
		StartCoroutine (Close(17.5f));
	}
	
	IEnumerator Active(float time){	
		yield return new WaitForSeconds(time);	
		GetComponent<Transform>().GetChild(0).gameObject.SetActive(true);	
	}		

	IEnumerator Move(float time){	
		yield return new WaitForSeconds(time);	
		iTween.MoveBy(this.gameObject, Vector3.down*8,8);
	}		

	IEnumerator Close(float time){	
		yield return new WaitForSeconds(time);	
		this.gameObject.SetActive(false);		
	}	
	

}
