/*
 * Runs a tabbed screen from four static flags that other scripts can set. Each frame ShowSelection
 * picks the first true flag in the order pilot, pet, global, score. It recomputes the target world
 * positions p, pfb and pui from screen fractions through this object's Camera and eases the logo
 * and main camera. On the first frame of a new tab it destroys the previous pair of preview
 * objects and instantiates a new pair under tabMenu and tabFBmenu. Update then eases the two menus
 * and UI toward the targets, and on the pilot or pet tab it counts down before replacing the
 * object tagged "Expbar" with a new bar under UI.
 */
using UnityEngine;

public class Tabmenu : MonoBehaviour {
	/// <summary>
	/// Because ShowSelection tests these in a fixed order, when several flags are true the earliest
	/// one in pilot, pet, global, score wins.
	/// </summary>
	public static bool tabpilot,tabpet,tabScore;
	public GameObject tabMenu, tabFBmenu,UI;
	/// <summary>
	/// Starts true so the first frames show the global tab unless pilot or pet is also set.
	/// </summary>
	public static bool tabGB = true;
	public GameObject Pilot,Pet,Global,Score;
	public GameObject mainCamera;
	public Transform startCameraPos,LeftCameraPos;
	/// <summary>
	/// False means an exp bar is due to be built. It is static, so every instance shares it.
	/// </summary>
	public static bool isExp = true;

	/// <summary>
	/// Target world positions for tabMenu, tabFBmenu and UI; Update eases each one toward its
	/// target every frame.
	/// </summary>
	private Vector3 p,pfb,pui;
	public Transform LeftPos,RightPos;
	public GameObject OriginPrefabL,OriginPrefabR;
	/// <summary>
	/// Each flag marks which tab's preview objects exist, so a tab's branch spawns its objects only
	/// once per switch.
	/// </summary>
	bool isPilot = false,isPet = false,isScore = false;
	/// <summary>
	/// Set after a bar is built. While it stays set, switching between pilot and pet skips the
	/// countdown. The global and score tabs clear it.
	/// </summary>
	bool checkpre = false;
	public GameObject logo;
	public Transform slogo,elogo;
	/// <summary>
	/// Lerp rates per second: with 3 at 60 fps, each frame covers 3/60 = 0.05 of the remaining
	/// distance.
	/// </summary>
	private float speedR = 3, speedL = 3;
	bool isGlobal = true;
	/// <summary>
	/// Seconds to wait on the pilot or pet tab before the exp bar is built; it is reset to this
	/// value after each build.
	/// </summary>
	private float timeCreate = 1.8f;
	public GameObject[] expBar;
	public Transform expBarPos;
	/// <summary>
	/// The preview objects now on screen; every tab switch destroys both and replaces them.
	/// </summary>
	public GameObject PreObjL,PreObjR;

	void Start () {
		// The camera starts at the global-tab position, matching tabGB's initial true.
		mainCamera.transform.position = startCameraPos.position;
				// Depth is the sum of the absolute local z of this camera and the menu. Screen x
				// 1.35*width places tabMenu beyond the right edge: on a 1000 px wide screen that
				// is x 1350.
				p = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 1.35f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabMenu.transform.localPosition.z)));
				pfb = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.01f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
		pui = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.49f, Screen.height * 0.46f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
		// Snapping to the targets here keeps the menus from sliding in on the first frame.
		tabMenu.transform.position = p;
		tabFBmenu.transform.position = pfb;
		UI.transform.position = pui;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ShowSelection ();
		// Lerp with deltaTime*speed eases exponentially toward the target. Vector3.Lerp clamps t
		// to [0,1], so a large factor lands on the target at once.
		tabMenu.transform.position = Vector3.Lerp (tabMenu.transform.position, p, Time.deltaTime*speedR);
		tabFBmenu.transform.position = Vector3.Lerp (tabFBmenu.transform.position, pfb, Time.deltaTime*speedL);
		// A factor of 1000 makes UI land on pui at once: at 60 fps t is about 16.7 and is clamped
		// to 1.
		UI.transform.position = Vector3.Lerp (UI.transform.position, pui, Time.deltaTime*1000);
		//create new exp
		if(isExp == false)
		{
			timeCreate -= Time.deltaTime;
			// While the countdown runs, one tagged bar is destroyed per frame, so the old bar is
			// gone before the new one appears.
			GameObject Expbar = GameObject.FindGameObjectWithTag("Expbar");
			if(Expbar)
			{
				Destroy(Expbar);
			}
			if(timeCreate <= 0 || checkpre)
			{
				// If neither pilot nor pet is set by the time the countdown ends, no bar is built,
				// but isExp still turns true.
				if(tabpilot == true)
				{
					GameObject Expbarobj = Instantiate(expBar[0], expBarPos.position, expBarPos.transform.rotation);
					Expbarobj.transform.parent = UI.transform;
				}
				else if(tabpet == true)
				{
					GameObject Expbarobj = Instantiate(expBar[1], expBarPos.position, expBarPos.transform.rotation);
					Expbarobj.transform.parent = UI.transform;
				}
				isExp = true;
				checkpre = true;
				timeCreate = 1.8f;
			}
		}
	}



	/// <summary>
	/// Each branch recomputes the targets every frame, so they follow the screen size and this
	/// camera's depth. The respawn inside a branch runs only when that tab's flag is false.
	/// </summary>
	void ShowSelection()
	{
		if(tabpilot == true)
		{
			logo.transform.position = Vector3.Lerp (logo.transform.position, elogo.position, Time.deltaTime * speedL);
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, LeftCameraPos.position, Time.deltaTime * speedL);
			// On the pilot and pet tabs, tabMenu moves to 0.67 of the width and tabFBmenu to
			// -0.61, off the left edge. The camera and logo move toward LeftCameraPos and elogo.
			p = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.67f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabMenu.transform.localPosition.z)));
			pfb = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * -0.61f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			pui = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.49f, Screen.height * 0.46f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			if(isPilot==false)
			{
				Destroy(PreObjR);
				Destroy(PreObjL);
				// The tab's content goes on the right and the generic left prefab goes on the
				// left.
				PreObjR = Instantiate(Pilot, RightPos.position, RightPos.transform.rotation);
				PreObjL = Instantiate(OriginPrefabL, LeftPos.position, LeftPos.transform.rotation);
				// Switching straight from pet to pilot rebuilds the bar at once, as checkpre is
				// still set. If no prefab is assigned for the tab, expBar index 0 or 1 must still
				// exist when this countdown completes.
				isExp = false;
				isScore = false;
				isPilot = true;
				isPet = false;
				isGlobal = false;
				PreObjR.transform.parent = tabMenu.transform;
				PreObjL.transform.parent = tabFBmenu.transform;
			}
		}
		else if(tabpet == true)
		{
			logo.transform.position = Vector3.Lerp (logo.transform.position, elogo.position, Time.deltaTime * speedL);
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, LeftCameraPos.position, Time.deltaTime * speedL);
			p = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.67f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabMenu.transform.localPosition.z)));
			pfb = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * -0.61f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			pui = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.49f, Screen.height * 0.46f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			if(isPet==false)
			{
				Destroy(PreObjR);
				Destroy(PreObjL);
				// This is the pilot branch with the Pet prefab on the right; setting isExp false
				// starts the same bar countdown.
				PreObjR = Instantiate(Pet, RightPos.position, RightPos.transform.rotation);
				PreObjL = Instantiate(OriginPrefabL, LeftPos.position, LeftPos.transform.rotation);
				isExp = false;
				isScore = false;
				isPilot = false;
				isPet = true;
				isGlobal = false;
				PreObjR.transform.parent = tabMenu.transform;
				PreObjL.transform.parent = tabFBmenu.transform;
			}
		}
		else if(tabGB == true)
		{
			// Uses speedR to return the logo and camera to their start positions, and restores the
			// menu targets set in Start.
			logo.transform.position = Vector3.Lerp (logo.transform.position, slogo.position, Time.deltaTime * speedR);
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, startCameraPos.position, Time.deltaTime * speedR);
			p = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 1.35f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabMenu.transform.localPosition.z)));
			pfb = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.01f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			pui = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.49f, Screen.height * 0.46f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			if(isGlobal == false)
			{
				Destroy(PreObjR);
				Destroy(PreObjL);
				// The global tab swaps sides: its content goes on the left and OriginPrefabR on
				// the right.
				PreObjL = Instantiate(Global, LeftPos.position, LeftPos.transform.rotation);
				PreObjR = Instantiate(OriginPrefabR, RightPos.position, RightPos.transform.rotation);
				isScore = false;
				isPilot = false;
				isPet = false;
				isGlobal = true;
				// With isExp true no countdown runs, and with checkpre cleared the next pilot or
				// pet switch waits the full 1.8 s.
				isExp = true;
				checkpre = false;
				PreObjL.transform.parent = tabFBmenu.transform;
				PreObjR.transform.parent = tabMenu.transform;
			}
			// Runs every frame on this tab, so any bar that appears is removed again.
			GameObject Expbar = GameObject.FindGameObjectWithTag("Expbar");
			if(Expbar)
			{
				Destroy(Expbar);
			}
		}
		else if(tabScore==true)
		{
			logo.transform.position = Vector3.Lerp (logo.transform.position, slogo.position, Time.deltaTime * speedR);
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, startCameraPos.position, Time.deltaTime * speedR);
			p = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 1.35f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabMenu.transform.localPosition.z)));
			pfb = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.01f, Screen.height * 1.05f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			pui = GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width * 0.49f, Screen.height * 0.46f, Mathf.Abs(transform.localPosition.z) + Mathf.Abs( tabFBmenu.transform.localPosition.z)));
			if(isScore == false)
			{
				Destroy(PreObjL);
				Destroy(PreObjR);
				// This is the global branch with the Score prefab on the left.
				PreObjL = Instantiate(Score, LeftPos.position, LeftPos.transform.rotation);
				PreObjR = Instantiate(OriginPrefabR, RightPos.position, RightPos.transform.rotation);
				isScore = true;
				isPilot = false;
				isPet = false;
				isGlobal = false;
				isExp = true;
				checkpre = false;
				PreObjL.transform.parent = tabFBmenu.transform;
				PreObjR.transform.parent = tabMenu.transform;
			}
			GameObject Expbar = GameObject.FindGameObjectWithTag("Expbar");
			if(Expbar)
			{
				Destroy(Expbar);
			}
		}
		return ;
	}

	/// <summary>
	/// Sets enabled on every SpriteRenderer under Pet to pet and under Pilot to pilot. It acts on
	/// the assigned Pet and Pilot objects, not on the spawned copies in PreObjR.
	/// </summary>
	void SetEnable(bool pilot, bool pet, bool fb)
	{
		SpriteRenderer[] petSprites = Pet.GetComponentsInChildren<SpriteRenderer>();
		SpriteRenderer[] pilotSprites = Pilot.GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < petSprites.Length; i++) {
			petSprites[i].enabled = pet;
		}
		for (int i = 0; i < pilotSprites.Length; i++) {
			pilotSprites[i].enabled = pilot;
		}
	}



}
