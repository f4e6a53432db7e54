/*
 * On each enable, shows the chosen pilot and pet, swaps the active monster for the current world's
 * monster and sets the matching background sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene : MonoBehaviour {   
    public GameObject monMaster,pilotMaster,petMaster;
	int tempWorld;
	
    public Sprite[] bg;
    public GameObject bgs;
	
    void OnEnable(){
		if (GameplayManager.selectWorld<11){
			pilotMaster.transform.GetChild(GameData.CurrentPilot).gameObject.SetActive(true);	
			petMaster.transform.GetChild(GameData.CurrentPet).gameObject.SetActive(true);	
			// tempWorld remembers the previously shown world's monster so it can be hidden; 0
			// means none has been shown yet.
			if (tempWorld!=0)
				monMaster.transform.GetChild(tempWorld-1).gameObject.SetActive(false);	
			monMaster.transform.GetChild(GameplayManager.selectWorld-1).gameObject.SetActive(true);	
			
			tempWorld = GameplayManager.selectWorld;
			
			bgs.GetComponent<Image>().sprite = bg[GameplayManager.selectWorld-1];		
		}
    }	
}
