/*
 * Draws one IMGUI button at the top centre of the screen that loads the scene named "3D_Demo"; its
 * static flag is read by TouchMove.
 */
using UnityEngine;

public class SwitchSelection : MonoBehaviour {
	public static bool fullscreen = true;

	void OnGUI()
	{
		float width = Screen.width;
		float height = Screen.height;
		// Rect is in screen fractions: on a 1000x600 screen the button sits at x 430, y 0, size
		// 140x60.
		if(GUI.Button(new Rect(width * 0.43f,height * 0f,width * 0.14f,height * 0.1f),"test effect"))
		{
			Application.LoadLevel("3D_Demo");
		}
	}

}
