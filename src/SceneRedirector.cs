/*
 * On Start, waits timeBeforeLoad seconds in a coroutine, then loads sceneToLoad.
 */
using UnityEngine;
using System.Collections;

public class SceneRedirector : MonoBehaviour
{
	public float timeBeforeLoad = 0.1f;
	public string sceneToLoad = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		// An empty name or a delay of zero or less skips loading entirely.
		if(sceneToLoad != string.Empty && timeBeforeLoad > 0)
		{
			StartCoroutine(LoadScene());
		}
	}
	
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(timeBeforeLoad);
		
		Application.LoadLevel(sceneToLoad);
	}
}
