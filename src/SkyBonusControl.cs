/*
 * Blends the skybox to a bonus variant and back for worlds below 10. ChangeSky(back) picks the
 * starting index in skyMat. Update applies that material, raises _Blend from 0 to 1 over 2
 * seconds, then settles on the final material.
 */
using UnityEngine;

public class SkyBonusControl : MonoBehaviour {
	
	public Material[] skyMat = new Material[18];
	public Material[] skyMatT = new Material[9];
	
	private Material sky;
	private float val;
	private float sec = 2f;
	private bool once;
	public static bool changing;
	public static int cIndex;
	
	void Start () {
		sky = RenderSettings.skybox;
		sky.SetFloat("_Blend", 0);
	}

	void Update () {
		if(changing)
		{
			if(once==false)
			{
				RenderSettings.skybox = skyMat[GameplayManager.selectWorld-1+cIndex];
				sky = RenderSettings.skybox;
				sky.SetFloat("_Blend", 0);
				once = true;
				// Flips cIndex to record direction; e.g. world 3 going forward blends skyMat[2]
				// and ends on skyMat[11], and going back blends skyMat[11] and ends on skyMatT[2].
				if(cIndex==0){
					cIndex=9;
				}else{
					cIndex=0;
				}
			}
			val += Time.deltaTime/sec;
			sky.SetFloat("_Blend", val);
			
			if(val>=1f)
			{
				sky.SetFloat("_Blend", 1);
				once = false;
				changing = false;
				
				if(cIndex==9)
				{
					RenderSettings.skybox = skyMat[GameplayManager.selectWorld-1+cIndex];
				}else{
					RenderSettings.skybox = skyMatT[GameplayManager.selectWorld-1];
				}
				cIndex = 0;
				sky = RenderSettings.skybox;
				sky.SetFloat("_Blend", 0);
				val = 0f;
			}
			
		}
	}
	public static void ChangeSky(bool back){
		cIndex = 0;
		if(GameplayManager.selectWorld < 10){
			if(back==false){
				cIndex = 0;
			}else{
				cIndex = 9;
			}
			changing = true;
		}
	}	
	
}
