/*
 * At start, mutes or unmutes the audio sources of the first childCount children according to the
 * SFX setting. An object named sfxX also syncs its own source on each enable.
 */
using UnityEngine;

public class MuteSFX : MonoBehaviour {
	public int childCount;

	// Use this for initialization
	void Start () {
		if (!UserSettings.SFX){
			for(int i=0;i<childCount;i++){
				transform.GetChild(i).GetComponent<AudioSource>().mute = true;
			}
		}else{
			for(int i=0;i<childCount;i++){
				transform.GetChild(i).GetComponent<AudioSource>().mute = false;
			}
		}
	}

	void OnEnable () {
		if (this.name == "sfxX"){
			transform.GetComponent<AudioSource>().mute = !UserSettings.SFX;
		}
	}		
    
}
