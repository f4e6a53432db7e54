/*
 * Switches the per-world weather effects under the master camera's sixth child, and fades scene
 * fog in or out through static calls.
 */
using UnityEngine;

public class weatherControl: MonoBehaviour {
	
	public static bool weatherOn;
	public static bool fogOn;
	public static Transform tt;
	public static int fogFade=0;

	// Use this for initialization
	void Start () {
		tt = GameObject.FindWithTag("MasterCamera").transform.GetChild(5);
		weatherOn = false;
		fogOn = false;
		if (GameplayManager.selectWorld==World.Ores){
			GameObject.Find("[Scene]").transform.GetChild(5);
		}
	}

	public static void Weather (bool check){
		if (check){
			// Turning weather on shows only the current world's child; turning it off hides
			// children 0 to 9.
			tt.GetChild(SceneControl.selectWorld-1).gameObject.SetActive(true);

		}else{
			for (int i=0;i<10;i++){
				tt.GetChild(i).gameObject.SetActive(false);
			}
		}	
		if (GameplayManager.selectWorld==World.Ores){
			GameObject.Find("[Scene]").transform.GetChild(5);
		}
	}

	public static void WeatherFade (){
	
	}
	void Update(){
		if (fogFade == 1){
			// The fog end distance moves 1300 units per second. Fading in, it drops to 400; fading
			// out, it climbs to 3000 and then fog is switched off. Going from 3000 to 400 takes
			// about two seconds.
			RenderSettings.fogEndDistance -= Time.deltaTime*(2600/2);

			if (RenderSettings.fogEndDistance<400){
				fogFade = 0;	
				RenderSettings.fogEndDistance=400;
			}
		}
		if (fogFade == -1){
			RenderSettings.fogEndDistance += Time.deltaTime*(2600/2);
			if (RenderSettings.fogEndDistance>3000){
				fogFade = 0;	
				RenderSettings.fogEndDistance=3000;
				RenderSettings.fog=false;
			}
		}
	}
	
	public static void Fog (bool check){
		// fogFade of 1 or -1 starts the fade in Update. Fog is switched on at once so the fade in
		// can be seen.
		if (check){
			fogFade = 1;	
			RenderSettings.fog = true;
		}else{
			fogFade = -1;					
		}		
	}
    
}
