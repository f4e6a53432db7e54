/*
 * Runs the between-world transition when the player enters this trigger, and runs the ending once
 * the run passes world 10. Cutscene compares the world the scene was loaded with
 * (SceneControl.selectTemp) against GameplayManager.selectWorld, which SceneControl advances. The
 * unlock, music and sky changes therefore happen only after the player has moved on at least one
 * world. Ending freezes play through GameOver flags and switches off input, the player collider,
 * effects and HUD parts.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

public class CutsceneControl : MonoBehaviour {

	public static int currentWorld;
	GameObject player;
	void OnTriggerEnter (Collider obj) {
		if (obj.tag == "Player") {
			player = obj.gameObject;
			Debug.Log(EditPlayerOnPlay.hasEgg);
			// Only a hasEgg value of -1 lets the trigger run the cutscene; any other value skips
			// it.
			if(EditPlayerOnPlay.hasEgg==-1){
				Cutscene();
			}
		}
	}
	
	public void Cutscene(){
		currentWorld=GameplayManager.selectWorld;

		if (SceneControl.selectTemp != GameplayManager.selectWorld) {
			if(GameplayManager.selectWorld!=11){
				if(UserData.diff==1){
					// The unlock index is the world minus one, so world 4 on difficulty 2 sets
					// isMap2[3] and the key "Map2" + 3, that is "Map23".
					UserData.isMap[GameplayManager.selectWorld-1]=1;
					PlayerPrefs.SetInt("Map"+(GameplayManager.selectWorld-1),1);
				}
				else if(UserData.diff==2){
					UserData.isMap2[GameplayManager.selectWorld-1]=1;
					PlayerPrefs.SetInt("Map2"+(GameplayManager.selectWorld-1),1);
				}
				else if(UserData.diff==3){
					UserData.isMap3[GameplayManager.selectWorld-1]=1;
					PlayerPrefs.SetInt("Map3"+(GameplayManager.selectWorld-1),1);
				}
				AudioManager.changeBGM();
				if(GameplayManager.selectWorld>2){
					SkyboxControl.ChangeSky();
				}
			}
			// World 11 leads to the ending instead of an unlock.
			if(GameplayManager.selectWorld==11){
				StartCoroutine(Ending());
			}
			GameObject.FindWithTag("fadeBlack").transform.GetChild(1).gameObject.SetActive(true);
		}
			// This shadow choice runs on every call, including when the world has not changed.
			if (GameplayManager.selectWorld == 2 || GameplayManager.selectWorld ==3) {
				GameObject.Find("KeyLight").GetComponent<Light>().shadows=LightShadows.Soft;
			}else{
				GameObject.Find("KeyLight").GetComponent<Light>().shadows=LightShadows.None;
			}
	}

	void Start () {
		print(gameObject.name);
	}

	IEnumerator Ending(){
		GameOver.clear=true;
		PlayerStatus.isDie=true;
		GameOver.current_state=2;
		GameOver.die=true;
		GameOver.end=true;
		if(GameData.key==0){
			GameOver.startnokey=true;
		}
		GameOver.once=false;

		PlayerControl.controlType = 99;
		GameObject.FindWithTag ("Player").GetComponent<Collider>().enabled = false;
		GameObject.FindWithTag ("FXPlayer").transform.GetChild(1).gameObject.SetActive(false);
		GameObject.FindWithTag ("FXPlayer").transform.GetChild(3).gameObject.SetActive(false);
		GameObject.FindWithTag ("FXPlayer").transform.GetChild(5).gameObject.SetActive(false);
		
		GameObject.FindWithTag("UICam").transform.GetChild(0).gameObject.SetActive(false);
		GameObject.FindWithTag("KeyUI").SetActive(false);
		GameObject.FindWithTag("Warn").transform.GetChild(0).gameObject.SetActive(false);
		GameObject.FindWithTag("Canvas").transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		GameObject.FindWithTag("Canvas").transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
		GameObject.FindWithTag("Canvas").transform.GetChild(2).GetChild(4).gameObject.SetActive(false);
		GameObject.FindWithTag("Canvas").transform.GetChild(1).gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1f);

	}

}
