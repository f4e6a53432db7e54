/*
 * Loads a scene through Application.LoadLevel, either the preset sceneToLoad or a name passed in,
 * logging the name first.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
	public string sceneToLoad = string.Empty;
	
	
	public void LoadScene()
	{
		Debug.Log("loading scene: " + sceneToLoad);
		Application.LoadLevel(sceneToLoad);
	}
	
	public void LoadSceneName(string scene){
		Debug.Log("loading scene name: " + scene);
		Application.LoadLevel(scene);
	}
	
}
