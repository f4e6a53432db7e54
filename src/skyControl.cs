/*
 * Lowers the skybox _Blend by 0.2 per second from 1, resetting it to 1 once, after 5 s.
 */
using UnityEngine;
using System.Collections;

public class skyControl : MonoBehaviour {
	Material skyy;
	float skyRange=1f;
	
	void Start () {
		skyy = RenderSettings.skybox;
		StartCoroutine (changeSky());
	}

	void Update () {
		skyRange-=Time.deltaTime/5;
		skyy.SetFloat("_Blend",skyRange);
	}

	IEnumerator changeSky(){
		yield return new WaitForSeconds(5f);
		skyRange=1f;
	}
}
