/*
 * Mutes this AudioSource on enable when SFX are off; it never unmutes it.
 */
using UnityEngine;

public class MuteThis : MonoBehaviour {

	void OnEnable () {
		if(!UserSettings.SFX){
			GetComponent<AudioSource>().mute=true;
		}
	}

}
