/*
 * Picks a random clip from theme, plays it on this object's source, and mutes the source when
 * background music is off.
 */
using UnityEngine;

public class ThemeSong : MonoBehaviour {
	
	public AudioClip[] theme;

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().clip = theme[Random.Range(0,theme.Length)];
		GetComponent<AudioSource>().Play();
		transform.GetComponent<AudioSource>().mute = !UserSettings.MusicBG;
	}
	
    
}
