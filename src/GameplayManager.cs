/*
 * Holds the shared world index and VR flag, and applies the skip-flight offset on load. It also
 * has small public methods that change time scale, lives, control mode and a debug panel.
 */
using UnityEngine;

public class GameplayManager : MonoBehaviour {

	public static int selectWorld =1;

	public static bool isVR;
	public bool skipFlying;
	public static bool skipFly;

	public bool debug;
	public GameObject[] IAPinscene;
	GameObject debugUI;


	void Awake () {
		skipFly = skipFlying;
		if (skipFly) {
			// The player and master camera move 700 forward on z together, so the spacing between
			// them stays.
			GameObject.FindWithTag ("Player").transform.position += new Vector3 (0f, 0f, 700f);
			GameObject.FindWithTag("MasterCamera").transform.position += new Vector3 (0f, 0f, 700f);
		}
	}

	void Start () {
		debugUI = GameObject.Find ("[UI]").transform.GetChild (0).gameObject;
	}


	public void SetSpeed (int amount){
		Time.timeScale = amount;
	}

	public void Debug () {
		if (debugUI.activeSelf) {
			debugUI.SetActive (false);
		} else {
			debugUI.SetActive (true);
		}
	}

	public void LifePlus (int plus){
		PlayerStatus.life += plus;
	}

	public void LifeSet (int plus){
		PlayerStatus.life = plus;
	}

	public void SwitchControl (){
		// Negating flips between a control type and its negative, for example 1 and -1.
		PlayerControl.controlType *= -1;
	}

	void OnApplicationPause (bool paused) {
	}
}
