/*
 * Drives the player's effect objects, found by child index under the object tagged FXPlayer. Other
 * code requests an effect by setting the static name fxPlay or fxStop. Update passes the request
 * to Play or Stop, and each of them clears its request afterward, so a request runs once. Coin
 * effects use the children of child 8 in turn.
 */
using UnityEngine;
using System.Collections;

public class PlayerFX : MonoBehaviour {
	public static string fxPlay = string.Empty, fxStop= string.Empty;
	public static Transform playerFX, coinFX;	
	/// <summary>
	/// Index of the next coin effect that EndFX turns off; it wraps to 0 after 5.
	/// </summary>
	int coinCountTemp = 0;
	public static int coinCount;


	// Use this for initialization
	void Start () {
		playerFX = GameObject.FindWithTag("FXPlayer").transform;
		coinFX = playerFX.GetChild(8);
		
		coinCount = 0;
		fxPlay = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {		
		if (fxPlay != string.Empty){
			Play(fxPlay);
		}		
		if (fxStop != string.Empty){
			Stop (fxStop);		
		}	
	}

	public static void Stop (string fxName){
		if (fxName =="blast")
			playerFX.GetChild(1).gameObject.SetActive (false);

		if (fxName =="magnet")
			playerFX.GetChild(3).gameObject.SetActive (false);
		
		if (fxName =="shield")
			playerFX.GetChild(5).gameObject.SetActive (false);
		
		fxStop = string.Empty;
		
		
	}
	
	
	
	public void Play (string fxName){
		if (fxName =="blast"){
			playerFX.GetChild(0).gameObject.SetActive (true);
			playerFX.GetChild(1).gameObject.SetActive (true);
		}
		
		if (fxName =="magnet"){
			playerFX.GetChild(2).gameObject.SetActive (true);
			playerFX.GetChild(3).gameObject.SetActive (true);
		}
		
		if (fxName =="shield"){
			playerFX.GetChild(4).gameObject.SetActive (true);
			playerFX.GetChild(5).gameObject.SetActive (true);
		}
		
		if (fxName =="life"){
			playerFX.GetChild(6).gameObject.SetActive (true);
		}
		if (fxName =="orb"){
			playerFX.GetChild(7).gameObject.SetActive (true);
		}
		
		if (fxName =="coin"){
			// Each coin request turns on one more child. After the twelfth coin the count is 12,
			// and it goes back to 0 only once child 0 is inactive, so later coins show nothing
			// until then.
			if (coinCount < 12){
				coinFX.GetChild(coinCount).gameObject.SetActive (true);
				coinCount++;
			}
			if (coinCount > 11 && !coinFX.GetChild(0).gameObject.activeSelf){
				coinCount =0;
			}
		}
		
		if (fxName =="egg"){
			playerFX.GetChild(9).gameObject.SetActive (true);
		}
		fxPlay = string.Empty;
		
		
	}
	/// <summary>
	/// Waits the given number of seconds, then turns off the first child of the named effect pair,
	/// or the next coin effect in turn.
	/// </summary>
	IEnumerator EndFX(float time,string obj){	
		fxPlay = string.Empty;
		yield return new WaitForSeconds(time);
		if (obj =="blast")
			playerFX.GetChild(0).gameObject.SetActive (false);


		if (obj =="magnet")
			playerFX.GetChild(2).gameObject.SetActive (false);
		
		if (obj =="shield")
			playerFX.GetChild(4).gameObject.SetActive (false);
		
		if (obj =="life")
			playerFX.GetChild(6).gameObject.SetActive (false);

		if (obj =="orb")
			playerFX.GetChild(7).gameObject.SetActive (false);

		if (obj =="coin"){
			coinFX.GetChild(coinCountTemp).gameObject.SetActive (false);
			coinCountTemp++;
			if (coinCountTemp > 5){
				coinCountTemp = 0;
			}
		}
	}	
}
