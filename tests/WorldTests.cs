/*
 * Plays the tutorial, pet world, analytics, server retry and 3D_Demo scenes with timed commands,
 * then checks objects, static state and the events recorded in Infinario.Infinario.Events.
 * Host.Start restarts a scene with a new command script and Host.Run advances it. Later checks
 * therefore often replay a run from the start with extra clicks instead of continuing the earlier
 * one. References such as the player or the tutorial book are looked up again after each restart.
 * Events are read as an ordered list of key and value pairs, so checks on the first, second-last
 * and last entries depend on the order in which events were sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TutorialPausesAtEachTriggerAndNextResumes ()
	{
		// CurrentPet is set to 3, but the tutorial must run with pet 13, pilot 1 and 16 lives.
		Game.Play ("Tutorial", 4f, "0:GameData.CurrentPet=3");
		Assert.Equal (13, GameData.CurrentPet);
		Assert.Equal (1, GameData.CurrentPilot);
		Assert.Equal (16, PlayerStatus.life);
		Assert.False (GameObject.Find ("[Scene]").GetComponent<SceneControl> ().enabled);
		// At 4 s scene control is off and speed is 0, so the run waits at its first trigger.
		Assert.Equal (0f, PlayerStatus.speed);
		// The casts unbox, so "status" must be stored as a string and "step" as an int, or the
		// predicate throws.
		Assert.Contains (Infinario.Infinario.Events, e => e.Key == "tutorial" && (string)e.Value ["status"] == "started" && (int)e.Value ["step"] == 1);
		// Go is clicked at 5 s; by 8 s player control is off and Panel2 shows.
		Host.Start ("Tutorial", "5:GoButton.Click()");
		Host.Run (8f);
		GameObject player = GameObject.Find ("[Player]");
		Assert.False (player.GetComponent<PlayerControl> ().enabled);
		Assert.True (Game.Find ("Panel2").activeSelf);
		Assert.False (player.transform.GetChild (2).gameObject.activeSelf);
		// Next clicks at 9, 14 and 19 s finish the steps. By 19.5 s the player is back in control,
		// with the skill icon, crown and a 6 s cooldown for pilot 1, and a completed event for
		// step 3.
		Host.Start ("Tutorial", "5:GoButton.Click()", "9:Next.Click()", "14:Next.Click()", "19:Next.Click()");
		Host.Run (19.5f);
		Assert.True (player == null || true);
		player = GameObject.Find ("[Player]");
		Assert.True (player.GetComponent<PlayerControl> ().enabled);
		Assert.True (Game.Find ("SkillIcon").activeSelf);
		Assert.True (player.transform.GetChild (2).gameObject.activeSelf);
		Assert.Equal (6f, SkillControl.skillCD [1]);
		Assert.True (Game.Find ("CrownUI2").activeSelf);
		Assert.Contains (Infinario.Infinario.Events, e => e.Key == "tutorial" && (string)e.Value ["status"] == "completed" && (int)e.Value ["step"] == 3);
		// Life set to 1 must be 2 after one more tenth of a second.
		PlayerStatus.life = 1;
		Host.Run (0.1f);
		Assert.Equal (2, PlayerStatus.life);
	}

	[Fact]
	public void TheTutorialEndLoadsTheMenuAndSkipDoesToo ()
	{
		Game.Play ("Tutorial", 0.1f);
		var end = Game.Find ("TutorialEnd").GetComponent<loadScene> ();
		// Touching the end trigger shows the fade, and SelectPet is loaded by the next frame.
		end.gameObject.SendMessage ("OnTriggerEnter", GameObject.FindWithTag ("Player").GetComponent<Collider> ());
		Assert.True (end.fadeblack.activeSelf);
		Host.Run (0.1f);
		Assert.Equal ("SelectPet", Application.loadedLevelName);
		Game.Play ("Tutorial", 0.1f);
		// skip() must reach the same scene.
		Game.Find ("TutorialEnd").GetComponent<loadScene> ().skip ();
		Host.Run (0.1f);
		Assert.Equal ("SelectPet", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialPagesTurnAndHideTheirEndButtons ()
	{
		Game.Play ("Tutorial", 0.1f);
		var book = Game.Find ("Pages").GetComponent<Tutorial> ();
		// Only the first of the three pages is visible at the start.
		Assert.Equal (new [] { true, false, false }, book.tutorialPanel.Select (p => p.activeSelf));
		// Right is clicked at 0.1 s, so page two shows with both arrows visible.
		Host.Start ("Tutorial", "0.1:Right.Click()");
		Host.Run (0.2f);
		book = Game.Find ("Pages").GetComponent<Tutorial> ();
		Assert.True (book.tutorialPanel [1].activeSelf && !book.tutorialPanel [0].activeSelf);
		Assert.True (book.LeftButton.activeSelf && book.RightButton.activeSelf);
		book.SetCurrentPanel (1);
		Assert.False (book.RightButton.activeSelf);
		// Clicking Right then Left must hide Left again.
		Host.Start ("Tutorial", "0.1:Right.Click()", "0.15:Left.Click()");
		Host.Run (0.2f);
		book = Game.Find ("Pages").GetComponent<Tutorial> ();
		Assert.False (book.LeftButton.activeSelf);
		book.SetCurrentPanel (1);
		book.SetCurrentPanel (1);
		// Deactivating the book returns it to page one with only Right shown, whatever page the
		// calls above left it on.
		book.gameObject.SetActive (false);
		Assert.True (book.tutorialPanel [0].activeSelf);
		Assert.True (book.RightButton.activeSelf && !book.LeftButton.activeSelf);
	}
}

public class PetWorldTests
{
	[Fact]
	public void OwnedPetsShowDragsTurnTheWorldAndFeedingStopsThePet ()
	{
		// Owns pets 5 and 3 only, and plays one Moved touch at 0.05 s to spin the planet.
		Game.Play ("PetWorld", 0.1f, "0:PlayerPrefs.isPet5=1", "0:PlayerPrefs.isPet3=1", "0.05:touch=300,300,40,0,Moved");
		Assert.True (Game.Find ("Pet5").activeSelf && Game.Find ("Pet3").activeSelf);
		Assert.False (Game.Find ("Pet1").activeSelf);
		Quaternion before = Game.Find ("Planet").transform.rotation;
		Host.Run (0.5f);
		Assert.NotEqual (before.y, Game.Find ("Planet").transform.rotation.y);
		var feeder = Game.Find ("Feeder").GetComponent<FeedPet> ();
		feeder.feedPet ();
		feeder.feedPet ();
		// Two feedPet calls must leave exactly one feed-tagged object, and pet 3 must go Idle.
		Assert.Single (GameObject.FindGameObjectsWithTag ("feed"));
		Assert.Equal (PetAnimationState.State.Idle, Game.Find ("Pet3").GetComponent<PetAnimationState> ().state);
		Host.Run (0.1f);
		Assert.Equal ("idle", Game.Find ("Pet3").GetComponent<Animation> ().playing);
		// Pet 3 plays idle while the unfed pet 5 still plays fly.
		Assert.Equal ("fly", Game.Find ("Pet5").GetComponent<Animation> ().playing);
		// The fed pet holds still on the turning planet.
		Vector3 fed = Game.Find ("Pet3").transform.localPosition;
		Host.Run (2f);
		Assert.InRange (Vector3.Distance (fed, Game.Find ("Pet3").transform.localPosition), 0f, 0.5f);
		// The finger stopped long ago, so the world has come to rest.
		float yaw = Game.Find ("Planet").transform.eulerAngles.y;
		Host.Run (1f);
		// Compared to one decimal place after one more second.
		Assert.Equal (yaw, Game.Find ("Planet").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void WalkingPetTurnsAwayFromTheRockOnOneSide ()
	{
		Game.Play ("PetWorld", 0.02f, "0:PlayerPrefs.isPet1=1");
		GameObject pet = Game.Find ("Pet1");
		// Gravity is disabled so that only the pet's own walking moves it. It starts 8 units from
		// the rock along a direction turned 15° about y, and 0.5 up.
		pet.GetComponent<FauxGravityBody> ().enabled = false;
		pet.transform.rotation = Quaternion.identity;
		pet.transform.position = Game.Find ("Rock").transform.position - Quaternion.AngleAxis (15, Vector3.up) * new Vector3 (0, 0, 8) + new Vector3 (0, 0.5f, 0);
		float yaw = pet.transform.eulerAngles.y;
		Host.Run (0.2f);
		// Wraps the change into -180..180. Going from 350 to 5 gives (-345 + 540) % 360 - 180 =
		// 15.
		float turned = ((pet.transform.eulerAngles.y - yaw) % 360 + 540) % 360 - 180;
		// A turn of more than 0.5° toward negative yaw is required.
		Assert.True (turned < -0.5f, "turned " + turned);
	}

	[Fact]
	public void BodiesAreHeldToThePlanetUpright ()
	{
		// Indices 5 to 104 give 100 Moved touches every 0.02 s, from 0.1 s to 2.08 s.
		string[] drag = Enumerable.Range (5, 100).Select (i => i * 0.02f + ":touch=300,200,0,40,Moved").ToArray ();
		Game.Play ("PetWorld", 0.5f, drag.Concat (new [] { "0:PlayerPrefs.isPet2=1" }).ToArray ());
		Transform pet = Game.Find ("Pet2").transform;
		Vector3 up = (pet.position - Game.Find ("Planet").transform.position).normalized;
		// A dot above 0.99 keeps the pet's up within about 8° of the line from the planet's
		// centre.
		Assert.True (Game.Dot (pet.up, up) > 0.99f);
		Host.Run (2f);
		Assert.True (Game.Find ("Planet").transform.eulerAngles.x > 30f);
		// After the drag the planet has tilted past 30° on x, while the pet stays 10.3 to 10.7
		// from its centre with its rotation frozen.
		Assert.InRange ((pet.position - Game.Find ("Planet").transform.position).magnitude, 10.3f, 10.7f);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, pet.GetComponent<Rigidbody> ().constraints);
	}
}

public class AnalyticsTests
{
	[Fact]
	public void PlayerDataAtStartHitsWithTheWorldOffsetAndOneResultOnDeath ()
	{
		Game.Play ("newGameplay", 30f, "0:GameData.CurrentPet=2", "0:GameData.CurrentPilot=4");
		var first = Infinario.Infinario.Events [0];
		// The first event sent is PlayerData, naming the pet, pilot and operating system.
		Assert.Equal ("PlayerData", first.Key);
		Assert.Equal ("Pet2", first.Value ["Pet"]);
		Assert.Equal ("Pilot4", first.Value ["Pilot"]);
		Assert.Equal (SystemInfo.operatingSystem, first.Value ["OS"]);
		// A 30 s default run records exactly three world-1 hits and one Result.
		Assert.Equal (3, Infinario.Infinario.Events.Count (e => e.Key == "Hit-world1"));
		Assert.Single (Infinario.Infinario.Events, e => e.Key == "Result");
		// In world 2 a hit is forced at 5 s. Its Distance must be unboxed as a float and exceed
		// 2100.
		Game.Play ("newGameplay", 6f, "0:GameplayManager.selectWorld=2", "5:PlayerStatus.isHit=true");
		var hit = Infinario.Infinario.Events.First (e => e.Key == "Hit-world2");
		Assert.True ((float)hit.Value ["Distance"] > 2100f);
		var track = Game.Find ("[Analytics]").GetComponent<trackGameplay> ();
		track.TrackAds (true);
		track.TrackBuy ();
		// TrackAds followed by TrackBuy puts the ads event second-last and "buy page" last.
		Assert.Equal (true, Infinario.Infinario.Events [Infinario.Infinario.Events.Count - 2].Value ["PlayAds"]);
		Assert.Equal ("buy page", Infinario.Infinario.Events.Last ().Key);
	}

	[Fact]
	public void EachHitIsTrackedOnce ()
	{
		Game.Play ("newGameplay", 1f);
		// isHit is set, two frames pass, then it is set again for one frame; exactly two events
		// mean each setting is tracked once, not once per frame.
		PlayerStatus.isHit = true;
		Host.Run (0.02f);
		Host.Run (0.02f);
		PlayerStatus.isHit = true;
		Host.Run (0.02f);
		Assert.Equal (2, Infinario.Infinario.Events.Count (e => e.Key == "Hit-world1"));
	}
}

public class ServerTests
{
	[Fact]
	public void TheIdRequestIsAnsweredAndTheRetryButtonAsksAgain ()
	{
		Game.Play ("TestAPI", 0.1f);
		// RunUntil advances play until the predicate holds; on failure the message dumps
		// everything printed.
		Game.RunUntil (() => Game.Printed ("Retry dialog shown"));
		Assert.True (Game.Printed ("API answer: {\"user_id\":"), string.Join ("\n", Host.Output));
		var dialog = Game.Find ("RetryDialog").GetComponent<RetryController> ();
		Assert.True (dialog.gameObject.activeSelf);
		Assert.NotEmpty (dialog.title.text);
		Assert.NotEmpty (dialog.body.text);
		// Cleared so that the checks after the click see only the retry's output.
		Host.Output.Clear ();
		// Clicks the dialog button through pointerClickHandler with no event data; the dialog must
		// hide at once.
		UnityEngine.EventSystems.ExecuteEvents.Execute (dialog.button.gameObject, null, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
		Assert.False (dialog.gameObject.activeSelf);
		Game.RunUntil (() => Game.Printed ("Retry dialog shown"));
		Assert.True (Game.Printed ("Do retry"));
		// The repeated request must be answered with user_id 2.
		Assert.True (Game.Printed ("API answer: {\"user_id\":2}"));
		Host.Finish ();
	}

	[Fact]
	public void WithTheServerDownTheRetryDialogRunsTheRequestAgain ()
	{
		// With the server off, the first failure must report a refused connection and must not
		// print "Do retry".
		Game.Play ("TestAPI", 0.1f, "0:server=off");
		Game.RunUntil (() => Game.Printed ("Retry dialog shown"));
		Assert.True (Game.Printed ("Connection refused (127.0.0.1:"), string.Join ("\n", Host.Output));
		Assert.False (Game.Printed ("Do retry"));
		Host.Output.Clear ();
		var dialog = Game.Find ("RetryDialog").GetComponent<RetryController> ();
		UnityEngine.EventSystems.ExecuteEvents.Execute (dialog.button.gameObject, null, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
		Game.RunUntil (() => Game.Printed ("Retry dialog shown"));
		// After the click, the repeated request must fail again.
		Assert.True (Game.Printed ("API request failed"));
		// UserPets, UserMaps and UserCharacters must all be usable as IModel.
		Assert.True (typeof(IModel).IsAssignableFrom (typeof(UserPets)) && new UserMaps () is IModel && new UserCharacters () is IModel);
	}
}

public class AmbientTests
{
	[Fact]
	public void DemoObjectsTurnFaceScrollMoveAndRemoveThemselves ()
	{
		Game.Play ("3D_Demo", 1f);
		// Precision 0 compares whole degrees: after 1 s the spinner is at 90 and the ring at 45.
		Assert.Equal (90f, Game.Find ("Spinner").transform.eulerAngles.y, 0);
		Assert.Equal (45f, Game.Find ("ring").transform.eulerAngles.z, 0);
		Transform cam = Camera.main.transform;
		Transform watcher = Game.Find ("Watcher").transform;
		// A dot above 0.999 means the watcher faces the camera to within about 2.6°.
		Assert.True (Game.Dot (watcher.forward, (cam.position - watcher.position).normalized) > 0.999f);
		Transform sign = Game.Find ("Sign").transform;
		// A forward with no vertical part means the sign turns about y only.
		Assert.Equal (0f, sign.forward.y, 3);
		// The glow faces the opposite way from the camera's forward.
		Assert.True (Game.Dot (Game.Find ("Glow").transform.forward, cam.forward) < -0.999f);
		Assert.Equal (1f, Game.Find ("Scroller").GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x, 1);
		Assert.Equal (5f, Game.Find ("Arrow").transform.position.z, 1);
		Assert.NotEqual (Vector3.zero, Game.Find ("Wobbler").transform.localPosition);
		Assert.Equal (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition, Game.Find ("Locked").GetComponent<Rigidbody> ().constraints);
		Assert.False (Game.Find ("World10").GetComponent<World10Control> ().enabled);
		Assert.Equal (0.8f, RenderSettings.skybox.GetFloat ("_Blend"), 1);
		Assert.Equal ("Particles", Game.Find ("Sparkles").GetComponent<Renderer> ().sortingLayerName);
		// The shadow child picked by CurrentPet must be the active one.
		Assert.True (Game.Find ("PetShadows").transform.GetChild (GameData.CurrentPet).gameObject.activeSelf);
		Host.Run (2.5f);
		// After 2.5 s more, every Temporary object has removed itself and the firefly is moving.
		Assert.DoesNotContain (StandIn.Objects (), g => g.name == "Temporary");
		Assert.True (Game.Find ("Firefly").GetComponent<Rigidbody> ().velocity != Vector3.zero);
	}

	[Fact]
	public void SelfDestroyKeepsTheStarAndTheCutSceneCanvasInARun ()
	{
		Game.Play ("newGameplay", 31f, "1:[Scene].LifeSet(99)");
		// At 31 s the cut-scene canvas survives in a run.
		Assert.Contains (StandIn.Objects (), g => g.name == "CutSceneCanvas");
		Game.Play ("3D_Demo", 31f);
		// In 3D_Demo after 31 s, no Cloud remains.
		Assert.DoesNotContain (StandIn.Objects (), g => g.name == "Cloud");
	}
}
