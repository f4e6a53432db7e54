/*
 * Sets the skybox and water tints for the selected world, and blends to them over 7 seconds after
 * ChangeSky. Update raises _Blend on the sky, moves the shallow tint linearly from the previous
 * world's colour to the current one and eases the deep tint. It then swaps in the current world's
 * skybox with the blend reset to 0.
 */
using UnityEngine;

public class SkyboxControl : MonoBehaviour {
	public Material[] skyMat = new Material[9];
	public Color[] waterColor = new Color[9];
	public Color[] deepWaterTint = new Color[9];
	
	private Material sky;
	private Material water;
	private float val;
	private float sec = 7f;
	public static bool changing;
	
	void Start () {
		water = GameObject.FindWithTag("MasterCamera").transform.GetChild(1).GetComponent<Renderer>().material;
		RenderSettings.skybox = skyMat[GameplayManager.selectWorld-1];
		sky = RenderSettings.skybox;
		sky.SetFloat("_Blend", 0);
		water.SetColor("_DeepWaterTint",deepWaterTint[GameplayManager.selectWorld-1]);
		water.SetColor("_ShallowWaterTint",waterColor[GameplayManager.selectWorld-1]);
	}

	void Update () {
		if(changing)
		{
			val += Time.deltaTime/sec;
			sky.SetFloat("_Blend", val);
			// Moves a fraction of the gap each frame; the deep tint is set to the target when the
			// blend ends.
			water.SetColor("_DeepWaterTint", Color.Lerp(
				water.GetColor("_DeepWaterTint"), deepWaterTint[GameplayManager.selectWorld-1],Time.deltaTime/sec));
			// Linear in val between the previous and current world colours; val 0.5 gives each
			// channel's midpoint.
			water.SetColor("_ShallowWaterTint",new Color(
				waterColor[GameplayManager.selectWorld-2].r-((waterColor[GameplayManager.selectWorld-2].r-waterColor[GameplayManager.selectWorld-1].r)*val),
				waterColor[GameplayManager.selectWorld-2].g-((waterColor[GameplayManager.selectWorld-2].g-waterColor[GameplayManager.selectWorld-1].g)*val),
				waterColor[GameplayManager.selectWorld-2].b-((waterColor[GameplayManager.selectWorld-2].b-waterColor[GameplayManager.selectWorld-1].b)*val)));
			
			if(val>=1f)
			{
				sky.SetFloat("_Blend", 1);
				water.SetColor("_ShallowWaterTint",waterColor[GameplayManager.selectWorld-1]);
				water.SetColor("_DeepWaterTint",deepWaterTint[GameplayManager.selectWorld-1]);
				changing = false;
				// Swapping in the target material at blend 0 keeps the finished look and readies
				// the material for the next transition.
				RenderSettings.skybox = skyMat[GameplayManager.selectWorld-1];
				sky = RenderSettings.skybox;
				sky.SetFloat("_Blend", 0);
				val = 0f;
			}
			
		}
	}
	public static void ChangeSky(){
		changing = true;
	}	
	
}
