/*
 * Shows the current world's crown sprite on children 1 through 5 at start, and refreshes them once
 * each time FlashFade.blackOut turns on.
 */
using UnityEngine;

public class CrownSprite : MonoBehaviour {
	public Sprite[] cr;
	bool check;

	// Use this for initialization
	void Start () {
		for (int i=1;i<6;i++){
			transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = cr[GameplayManager.selectWorld-1];
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (GameplayManager.selectWorld<11){
			// check makes the refresh run once per blackout. It clears when blackOut ends, so the
			// next blackout refreshes again.
			if (FlashFade.blackOut && !check){
				for (int i=1;i<6;i++){
					transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = cr[GameplayManager.selectWorld-1];
				}
			check = true;
			}
			if (!FlashFade.blackOut && check){
				check = false;
			}
		}
	}
}
