/*
 * Stores and reads per-difficulty crown counts in PlayerPrefs, under keys built from "crown", the
 * difficulty and a scene number.
 */
using UnityEngine;

public class CrownControl : MonoBehaviour {
	public static int SaveCrown {
		set { 
			// The world is remapped to a scene number for the key. Worlds 0 and 1 both map to 1,
			// and world 4, for example, saves under scene 8. Any other world value leaves it at 0.
			int sceneN=0;
			switch (GameplayManager.selectWorld){			
				case 0: sceneN = 1;	break;
				case 1: sceneN = 1;	break;
				case 2: sceneN = 2;	break;
				case 3: sceneN = 3;	break;
				case 4: sceneN = 8;	break;
				case 5: sceneN = 6;	break;
				case 6: sceneN = 5;	break;
				case 7: sceneN = 4;	break;
				case 8: sceneN = 7;	break;
				case 9: sceneN = 9;	break;
				case 10: sceneN = 10;	break;
			}	
			if(PlayerPrefs.HasKey("crown"+UserData.diff.ToString()+sceneN.ToString()) ){
				// An existing record is overwritten only when currentCrown beats it, but the value
				// written is the assigned value. Both save paths reset currentCrown to 0.
				if (PlayerStatus.currentCrown> PlayerPrefs.GetInt("crown"+UserData.diff.ToString()+sceneN.ToString()) ){
					PlayerPrefs.SetInt("crown"+UserData.diff.ToString()+sceneN.ToString(),value);
					PlayerPrefs.Save();
					PlayerStatus.currentCrown = 0;
				}
			}else{
					PlayerPrefs.SetInt("crown"+UserData.diff.ToString()+sceneN.ToString(),value);
					PlayerPrefs.Save();
					PlayerStatus.currentCrown = 0;
			}
		}
	} 
	
	public static int LoadCrown	(int world) {
		if(PlayerPrefs.HasKey("crown"+UserData.diff.ToString()+world) ){
			return PlayerPrefs.GetInt("crown"+UserData.diff.ToString()+world);
		}else{
			return 0;
		}
	}
	
	public static bool CheckCrown (){
		bool allCrowned = false;
		// Returns true only if keys 1 through 10 all hold more than 4; the first key at 4 or below
		// stops the scan with false.
		for (int i=1; i<11;i++){
			if (LoadCrown(i) > 4){
				allCrowned = true;
			}else{
				allCrowned = false;
				break;
			}
		}			
		return allCrowned;
	}
}
