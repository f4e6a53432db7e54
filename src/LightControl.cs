/*
 * Gives this light soft shadows in worlds 2, 3 and 6, and none elsewhere, once at start.
 */
using UnityEngine;

public class LightControl : MonoBehaviour {

	void Start () {
		if(GameplayManager.selectWorld==2||GameplayManager.selectWorld==3||GameplayManager.selectWorld==6)
		GetComponent<Light>().shadows=LightShadows.Soft;
		else
			GetComponent<Light>().shadows=LightShadows.None;
	}

}
