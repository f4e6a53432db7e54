/*
 * Runs the world-select menu and the preload step that follows it. Public entry points start the
 * State coroutine, which does the chosen step after a short delay. Picking a world records it,
 * plays the attached sound, then saves the pilot and pet and loads PreLoadGameplay. In that scene
 * the same component loads newGameplay but holds its activation, then releases it a few seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class SelectWorld : MonoBehaviour
{
	public GameObject crowncheck;

	public GameObject blackPanel;

	private AsyncOperation asyncS;

	private bool loadCom;

	private void Start()
	{
		blackPanel.SetActive(false);
		// Only the PreLoadGameplay scene loads newGameplay in the background and schedules
		// StartScene, about 4.5 seconds after Start.
		if (Application.loadedLevelName == "PreLoadGameplay")
		{
			asyncS = Application.LoadLevelAsync("newGameplay");
			asyncS.allowSceneActivation = false;
			StartCoroutine(State(1, 0.5f));
		}
	}

	public void BossScene()
	{
		int crowns = 0;
		for (int i = 1; i < 11; i++)
		{
			// Keys run from crown11 to crown110, and an unset key counts as 0, so these ten keys
			// must add up to 50 or more.
			crowns += PlayerPrefs.GetInt("crown1" + i);
		}
		if (crowns >= 50)
		{
			Application.LoadLevel("boss");
		}
		else
		{
			crowncheck.SetActive(true);
		}
	}

	public void Selectworldmap(int worldMap)
	{
		GameplayManager.selectWorld = worldMap;
		blackPanel.SetActive(true);
		SceneControl.debugSelectWorld = worldMap;
		if (SceneControl.debugSelectWorld != 0)
		{
			switch (SceneControl.debugSelectWorld)
			{
			case 1:
				GameplayManager.selectWorld = 1;
				break;
			case 2:
				GameplayManager.selectWorld = 2;
				break;
			case 3:
				GameplayManager.selectWorld = 3;
				break;
			case 4:
				GameplayManager.selectWorld = 8;
				break;
			case 5:
				GameplayManager.selectWorld = 6;
				break;
			case 6:
				GameplayManager.selectWorld = 5;
				break;
			case 7:
				GameplayManager.selectWorld = 4;
				break;
			case 8:
				GameplayManager.selectWorld = 7;
				break;
			case 9:
				GameplayManager.selectWorld = 9;
				break;
			case 10:
				GameplayManager.selectWorld = 10;
				break;
			}
			GameplayManager.selectWorld = SceneControl.debugSelectWorld;
		}
		GetComponent<AudioSource>().Play();
		StartCoroutine(State(2, 1f));
	}

	public void back()
	{
		StartCoroutine(State(3, 0.5f));
	}

	/// <summary>
	/// State 1 starts the preload countdown, state 2 saves the choices and loads PreLoadGameplay,
	/// and state 3 returns to SelectPet. Any other value only waits.
	/// </summary>
	private IEnumerator State(int state, float time)
	{
		yield return new WaitForSeconds(time);
		if (state == 1)
		{
			StartCoroutine(StartScene());
		}
		if (state == 2)
		{
            // Saved before loading so the choice carries into later scenes and sessions, and
            // handed on as the pilot and pet of the run.
            PlayerPrefs.SetInt("Pilot", GameData.SelectPilot);
            PlayerPrefs.SetInt("Pet", GameData.SelectPet);
            GameData.CurrentPilot = GameData.SelectPilot;
            GameData.CurrentPet = GameData.SelectPet;
			Debug.Log("SelectWorld.cs State select pet : " + GameData.SelectPet);
			Application.LoadLevel("PreLoadGameplay");
		}
		if (state == 3)
		{
			Application.LoadLevel("SelectPet");
		}
	}

	private IEnumerator StartScene()
	{
		yield return new WaitForSeconds(4f);
		loadCom = true;
		GetComponent<SelectWorld>().enabled = false;
		// Only after this does newGameplay replace the current scene.
		asyncS.allowSceneActivation = true;
		// Keeps this object alive once newGameplay has replaced the scene.
		DontDestroyOnLoad(gameObject);
	}

	public void GotoScene(string name)
	{
		Application.LoadLevel(name);
	}
}
