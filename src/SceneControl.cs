/*
 * Builds the flight track ahead of the player and moves the run from world to world. initFlight
 * queues a start section, a random middle run and an end section. Update spawns the next queued
 * one at each 100-unit mark. ChangeWorld advances the world and rebuilds the queue, until the last
 * world sets endState10, which fades out, saves crowns and loads the next scene.
 * GameplayManager.selectWorld is the play order, while the local selectWorld names the resource
 * folder.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneControl : MonoBehaviour {

	public static bool endmap = false;
	GameObject[] section = new GameObject[5];
	public GameObject runway;
	public Image Fade;
	public GameObject FxEnd;
	public GameObject CrownCheckButton;
	public GameObject water;
	public static int selectWorld;
	public static int selectTemp;

	float fadeTime;
	Transform player;
	public static float addSectionDistance =500f;
	/// <summary>
	/// Track length per world in play order, read at selectWorld - 1; 2100 gives 21 middle sections
	/// of 100.
	/// </summary>
	public static int [] worldDisSet = new int [10]{2100,2400,2800,3200,3200,3600,4000,4400,4800,4000};
	Transform sectionParent;
	GameObject sectionClone;
	bool firstGen = true;
	public static bool endState10;
	bool endWorld;
	float initDistance;
	// The start and end sections that each world adds to its middle ones.
	int inbetweenDistance = 200;
	public static float distance;

	int sectionWorldCount;
	int sectionWorldCurrent;

	int sectionCount;
	/// <summary>
	/// sectionCurrent counts every spawn since scene start and sectionCount accumulates across
	/// worlds, so the change-world test still holds after each rebuild.
	/// </summary>
	int sectionCurrent;
	int sectionDistance = 100;

	int currentQeue;
	int initState;
	List<GameObject> sectionQeue = new List<GameObject>();
	int secCount;

	public static float upPos=0f;

	public static int debugSelectWorld;

	int maxRange=4;
	public static float countDistance=0;
	public void GotoScene(string scene)
	{
		SceneManager.LoadScene(scene);
	}
	
	void Awake () {
		Debug.Log ("New Scene");
	}

	void Start () {
		endState10 = false;
		upPos = 0f;
		player = GameObject.FindWithTag ("Player").transform;
		sectionParent = GameObject.Find ("[Scene]").transform.GetChild(0);
		selectWorld = GameplayManager.selectWorld;
		CutsceneControl.currentWorld = GameplayManager.selectWorld;
		selectTemp = selectWorld;
		initFlight ();
		if (selectTemp == 10) {
			GameObject.FindWithTag("MasterCamera").transform.GetChild(1).gameObject.SetActive(false);
		}
		GameObject.FindWithTag ("fadeBlack").transform.GetChild (1).gameObject.SetActive (true);
		player.GetComponent<PlayerControl> ().enabled = false;
	}
	
	void Update () {
		distance = player.position.z;
		// Example: with initDistance 0 and sectionCurrent 3, the next section spawns once z passes
		// 300, placed at 300 + 500, ahead of the player.
		if (distance > initDistance + sectionCurrent * sectionDistance) {
			if(currentQeue < sectionQeue.Count){
				// Each later start section pushes the track 500 further, leaving a gap between
				// worlds; firstGen exempts the first world's start.
				if(sectionQeue[currentQeue].name == "section1"){
					initDistance+=500;
					if(firstGen){
						initDistance-=500;
						firstGen=false;
					}
				}
				sectionClone = Instantiate (sectionQeue[currentQeue], new Vector3 (0, upPos , initDistance + sectionCurrent * sectionDistance + addSectionDistance), Quaternion.identity);
				sectionClone.transform.parent = sectionParent;
			}
			sectionCurrent ++;

			currentQeue++;

			// World 1 queues 23 sections (start, 21 middle, end) and sectionCount is 21 + 2, so
			// the switch comes right after the end section spawns.
			if (GameplayManager.selectWorld <= 10 && sectionCurrent == sectionCount) {
				ItemControl.changeSet = 0;
				ChangeWorld();
			}

			sectionWorldCurrent ++;
			if(sectionWorldCurrent == sectionWorldCount){
				ItemControl.changeSet = 0;
				print(ItemControl.changeSet);
			}
		}
		if (endState10) {
			fadeTime += 0.5f * Time.deltaTime;
			Fade.gameObject.SetActive(true);
			// fadeTime grows 0.5 per second, so the screen is fully black after 2 s.
			Fade.color = new Color (0f , 0f , 0f , Mathf.Lerp (0f , 1f , fadeTime));
			// The crown count is written only when no record exists or it beats the stored one;
			// the key joins difficulty and world, for example "crown" + 2 + "10".
			if(PlayerPrefs.HasKey("crown"+UserData.diff+GameplayManager.selectWorld.ToString())){
				if(PlayerStatus.currentCrown > PlayerPrefs.GetInt("crown"+UserData.diff+GameplayManager.selectWorld.ToString())){
					PlayerPrefs.SetInt("crown"+UserData.diff+GameplayManager.selectWorld.ToString() , PlayerStatus.currentCrown);
					PlayerPrefs.Save();
					PlayerStatus.currentCrown = 0;
				}
			}else{
				PlayerPrefs.SetInt("crown"+UserData.diff+GameplayManager.selectWorld.ToString() , PlayerStatus.currentCrown);
				PlayerPrefs.Save();
				PlayerStatus.currentCrown = 0;
			}
				
			StartCoroutine(goEndcutscene());
		}

		if(!water.activeInHierarchy){
			water.SetActive(true);
		}
		Debug.Log(CrownControl.CheckCrown());
	}

	IEnumerator waitendmap(){
		yield return new WaitForSeconds (2f);
		endmap = true;
	}
	IEnumerator goEndcutscene(){
		yield return new WaitForSeconds(3f);
		GetComponent<SceneControl>().enabled=false;
		transform.GetChild(0).GetChild(0).GetComponent<ItemControl>().enabled=true;
		CrownControl.CheckCrown();
		// Enough crowns loads the boss scene; otherwise the crown check button shows for 3 s, then
		// pet selection loads.
		if(CrownControl.CheckCrown())
			Application.LoadLevel("boss");
		else{
			CrownCheckButton.SetActive(true);
			yield return new WaitForSeconds(3f);
			Application.LoadLevel("SelectPet");
		}
	}

	void initFlight(){
		if (initState == 0) {
			if(debugSelectWorld != 0){
				// The debug index is in play order and maps to a folder, so 4 loads
				// Worldnew/World8, while GameplayManager.selectWorld keeps 4.
				switch (debugSelectWorld){
				case 1 :
					selectWorld = 1;
					break;
				case 2 :
					selectWorld = 2;
					break;
				case 3 :
					selectWorld = 3;
					break;
				case 4 :
					selectWorld = 8;	break;
				case 5 :
					selectWorld = 6;	break;
				case 6 :
					selectWorld = 5;	break;
				case 7 :
					selectWorld = 4;	break;
				case 8 :
					selectWorld = 7;	break;
				case 9 :
					selectWorld = 9;	break;
				case 10 :
					selectWorld = 10;	break;
				}
				GameplayManager.selectWorld = debugSelectWorld;
				debugSelectWorld = 0;
			}

			for (int i = 0; i < 5; i++) {
				section [i] = (GameObject)Resources.Load ("Worldnew/World" + selectWorld +"/section"+ (i + 1));
			}
			sectionWorldCount = 0;
			sectionWorldCurrent = 0;

			secCount  = worldDisSet[GameplayManager.selectWorld -1]/sectionDistance; //section per world
			sectionCount += worldDisSet[GameplayManager.selectWorld -1]/sectionDistance;
			// The per-world count includes the 500-unit spawn offset, for example (2100 + 500) /
			// 100 = 26.
			sectionWorldCount += (worldDisSet[GameplayManager.selectWorld -1] + (int)addSectionDistance) /sectionDistance;

			// The flight world lifts sections to 1200 and starts FlyCam: after 4 s if the scene
			// began in world 10, at once if the run arrived from an earlier world.
			if(GameplayManager.selectWorld == World.Ores ){
				RenderSettings.fog = false;
				upPos =1200;
				if(selectTemp == 10){
					StartCoroutine(Fly(4f));
				}else{
					StartCoroutine(Fly(0f));
				}
			}
			if(GameplayManager.selectWorld == 6){
				maxRange = 3;
			}else{
				maxRange = 4;
			}
			sectionQeue.Add(section[0]); //add start section
			for (int i = 0; i < secCount; i++){
				// Random.Range on ints excludes the upper bound, so middle sections are section2
				// to section4, or section2 to section3 in world 6.
				int r = Random.Range (1, maxRange); //for skip first section
				sectionQeue.Add(section[r]);
			}
			sectionQeue.Add(section[4]); //add end section;
			sectionCount+=inbetweenDistance/sectionDistance;
			initState +=1;
		}
	}

	void ChangeWorld(){
		ItemControl.changeSet = 2;
		// The ending keeps world 10 for its crown record, speed table and next scene.
		if (GameplayManager.selectWorld == World.Ores) {
			endState10 = true;
			return;
		}
		GameplayManager.selectWorld ++;
		switch (GameplayManager.selectWorld){
		case 1 :
			selectWorld = 1;
			break;
		case 2 :
			selectWorld = 2;
			break;
		case 3 :
			selectWorld = 3;
			break;
		case 4 :
			selectWorld = 8;	break;
		case 5 :
			selectWorld = 6;	break;
		case 6 :
			selectWorld = 5;	break;
		case 7 :
			selectWorld = 4;	break;
		case 8 :
			selectWorld = 7;	break;
		case 9 :
			selectWorld = 9;	break;
		case 10 :
			selectWorld = 10;	break;
		}

		// Past 10 ends the run; otherwise the queue and state are reset so initFlight builds the
		// next world.
		if (GameplayManager.selectWorld > 10) {
			endState10=true;
		}else{
			currentQeue=0;
			sectionQeue.Clear();
			initState=0;
			initFlight();
		}
	}

	public void continuePlay(){
		countDistance = player.transform.position.z;
	}

	public void debugWorld(int index){
		Time.timeScale = 1;
		debugSelectWorld = index;
		GameplayManager.selectWorld = index;
		Application.LoadLevel(Application.loadedLevelName);
	}

	IEnumerator Fly(float time){
		yield return new WaitForSeconds(time);

		if (GameplayManager.isVR) {
			GameObject.FindWithTag ("Head").transform.localEulerAngles = Vector3.zero;
			Camera.main.GetComponent<FlyCam>().enabled = true;
		} else {
			GameObject.FindWithTag("vrCam").GetComponent<FlyCam>().enabled = true;
		}
		GameObject itemparent = GameObject.Find ("[Scene]");
		// Crowns are cleared and the third child of "[Scene]" stays hidden for the first 4 s of
		// the flight.
		PlayerStatus.ClearCrown ();
		itemparent.transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds (4f);
		itemparent.transform.GetChild (2).gameObject.SetActive (true);
	}
}
