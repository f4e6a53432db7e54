/*
 * Plays background music through two sources that crossfade into each other and keeps shared audio
 * sources in static fields for other code to use. Start loads the world clips, takes five audio
 * sources from the first five children in a fixed order, starts the current world's track and
 * mutes sources according to the user's settings. changeBGM swaps which of the two music sources
 * is audible: it fades the active one to silence while the other fades up to 0.7 volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip flick;		//attached to this instance script
	public static AudioClip[] BGM_world = new AudioClip[10];
	public static AudioClip bonusBGM;
	public static AudioClip BGM_theme;
	public static AudioClip coin, pickPowerUp, life, blast, magnet, shield;		
	public static AudioSource BGMp, BGMp2, SFXp, AMBp, HitObs;
	

	/// <summary>
	/// Tracks which music source is audible, 1 for BGMp and 2 for BGMp2; each changeBGM call flips
	/// it.
	/// </summary>
	public static int mainBGM = 1;
	public static float crossFadeime=10;
	

	void Start () {
		LoadBGM();
		BGMp = transform.GetChild(0).GetComponent<AudioSource>();
		SFXp = transform.GetChild(1).GetComponent<AudioSource>();
		BGMp2 = transform.GetChild(2).GetComponent<AudioSource>();
		AMBp = transform.GetChild(3).GetComponent<AudioSource>();		
		HitObs = transform.GetChild(4).GetComponent<AudioSource>();		
		
		// selectWorld is used as 1-based, so world 1 reads index 0 of the ten-slot array.
		BGMp.clip = BGM_world[GameplayManager.selectWorld-1];
		BGMp.Play();		
		BGMp2.volume = 0f;
		

		if (!UserSettings.SFX){
			AMBp.mute = true;
			GameObject[] agents = GameObject.FindGameObjectsWithTag("SFX");
			foreach (GameObject go in agents)
        		go.GetComponent<AudioSource>().mute = true;
		}
		if (!UserSettings.MusicBG){
			BGMp.mute = true;
			BGMp2.mute = true;
		}
		
		
		
    }

	public static void changeBGM(){
		if (mainBGM == 1){
			// The crossfade takes 10 seconds normally and 1.5 seconds when the bonus track is
			// wanted.
			crossFadeime = 10;
			if (PlayerControl.bonusBGM){
				crossFadeime = 1.5f;
			}
			
			iTween.AudioTo(BGMp.gameObject,0,1,crossFadeime);
			if (PlayerControl.bonusBGM){
				BGMp2.clip = bonusBGM;
			}else{
				BGMp2.clip = BGM_world[GameplayManager.selectWorld-1];
			}
			
			BGMp2.Play();
			iTween.AudioTo(BGMp2.gameObject,0.7f,1,crossFadeime);
			
			mainBGM = 2;
		}else{
			crossFadeime = 10;
			if (PlayerControl.bonusBGM){
				crossFadeime = 1.5f;
			}
			iTween.AudioTo(BGMp2.gameObject,0,1,crossFadeime);
			
			if (PlayerControl.bonusBGM){
				BGMp.clip = bonusBGM;
			}else{
				BGMp.clip = BGM_world[GameplayManager.selectWorld-1];
			}
			BGMp.Play();
			iTween.AudioTo(BGMp.gameObject,0.7f,1,crossFadeime);
			
			mainBGM = 1;
		}
		
	}

	private void LoadBGM(){
		for (int i=0 ; i<10;i++){
			// When the loaded scene index is 7, every world slot gets the same boss clip.
			if (Application.loadedLevel == 7)
			{
				BGM_world[i] = Resources.Load("newSound/BossTheme") as AudioClip;
			}
			else
			{
				BGM_world[i] = Resources.Load("BGM/BGM_world"+(i+1)) as AudioClip;
			}
			
		}
		bonusBGM = Resources.Load("BGM/BonusBGM") as AudioClip;
	}	
}
