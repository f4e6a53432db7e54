/*
 * Destroys objects 30 s after start, except "Star" and, in the newGameplay scene,
 * "CutSceneCanvas". In World.Ores it keeps the Star's first child shown and hides "Cloud".
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
	bool canvasChecked=false;
	void Start () {
		if(name!="Star"){
			if (name != "CutSceneCanvas" || Application.loadedLevelName != "newGameplay") {
				Destroy (gameObject, 30f);
			}
		}
		if (GameplayManager.selectWorld != World.Ores && name == "Star") {
			transform.GetChild(0).gameObject.SetActive(false);
		}

		if (GameplayManager.selectWorld == World.Ores && name == "Cloud") {
			gameObject.SetActive(false);
		}

	}
	
	void FixedUpdate () {
		if (!canvasChecked && name == "CutSceneCanvas" && Application.loadedLevelName == "newGameplay") {
			canvasChecked=true;
		}
	}
}
