/*
 * Shows the saved music or sound-effect setting on a UI Toggle whenever it is enabled.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
public class AudioToggle : MonoBehaviour 
{ 
	public bool bgm,sfx; 

	void OnEnable () 
	{ 
			if(bgm) GetComponent<Toggle>().isOn = UserSettings.MusicBG; 
			if(sfx) GetComponent<Toggle>().isOn = UserSettings.SFX; 
	} 
	 
	 
} 
