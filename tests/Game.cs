/*
 * Resets the game's static fields and PlayerPrefs, destroys root objects left by the last run,
 * seeds Random, then starts and runs a scene in the host. RunUntil keeps running frames while a
 * server answer arrives on another thread, and Find, Dot and Printed let tests read the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs a scene through the host from a clean start: the game's statics as a new process has them.
static class Game
{
	public static void Play (string scene, float seconds, params string[] calls)
	{
		foreach (GameObject kept in StandIn.Objects ().Where (g => g.transform.parent == null))
			Object.Destroy (kept);
		PlayerPrefs.DeleteAll ();
		Input.SetMouse (Vector3.zero, "up");
		PlayerFlip.jump = false;
		Infinario.Infinario.Events.Clear ();
		Host.Output.Clear ();
		Time.timeScale = 1;
		GameplayManager.selectWorld = 1;
		SceneControl.debugSelectWorld = 0;
		PlayerControl.isDragControl = 3;
		PlayerStatus.isHit = PlayerStatus.isBlast = PlayerStatus.isMagnet = PlayerStatus.isShield = false;
		PlayerStatus.acoTime = PlayerStatus.dodgeTime = 0;
		PlayerStatus.dodge = false;
		GameData.CurrentPet = GameData.CurrentPilot = GameData.key = 0;
		UserData.diff = 1;
		UserData.isPet = new int[14];
		SkyboxControl.changing = SkyBonusControl.changing = false;
		AudioManager.mainBGM = 1;
		PlayerControl.bonus = PlayerControl.bonusBGM = false;
		FlashFade.blackOut = false;
		GameOver.clear = false;
		StandIn.Exceptions = 0;
		// A fixed seed makes each run draw the same random numbers.
		Random.InitState (1);
		Host.Start (scene, calls);
		Host.Run (seconds);
	}

	// Runs frames until the condition holds (an answer from another thread), for at most ten seconds.
	public static void RunUntil (System.Func<bool> condition)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew ();
		// If the condition never holds, the loop stops after ten seconds without failing, so
		// callers must check the condition again.
		while (!condition () && clock.Elapsed.TotalSeconds < 10) {
			Host.Run (0.1f);
			System.Threading.Thread.Sleep (5);
		}
	}

	/// <summary>
	/// First throws when no object has that name.
	/// </summary>
	public static GameObject Find (string name) { return StandIn.Objects ().First (g => g.name == name); }

	public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

	public static bool Printed (string text) { return Host.Output.Any (l => l.Contains (text)); }
}
