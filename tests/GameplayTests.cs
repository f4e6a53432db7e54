/*
 * Plays the game scenes and checks gameplay from the opening fade through world streaming, world
 * changes, steering, hits, power-ups, score and crowns. Game.Play starts a scene and runs it for
 * the given seconds. It takes call strings whose number before the colon is the time in seconds of
 * an action, such as setting a static, calling a method on a named object or feeding a touch or
 * mouse event. Host.Run carries the same run further, and most tests end by checking
 * StandIn.Exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Looked up by tag on each use, so it finds the player of the scene now running.
	/// </summary>
	static Transform Player { get { return GameObject.FindWithTag ("Player").transform; } }

	[Fact]
	public void HostBuildsNewGameplayAndControlComesBackAfterTheFade ()
	{
		Game.Play ("newGameplay", 0.5f);
		// At 0.5 s the fade still holds control back; one more second, to 1.5 s, ends it and has
		// moved the player along z.
		Assert.False (Player.GetComponent<PlayerControl> ().enabled);
		Assert.True (FlashFade.blackOut);
		Host.Run (1f);
		Assert.True (Player.GetComponent<PlayerControl> ().enabled);
		Assert.False (FlashFade.blackOut);
		Assert.True (Player.position.z > 0);
		Assert.True (StandIn.Exceptions == 0, string.Join ("\n", Host.Output));
	}

	[Fact]
	public void EverySceneRunsTenSecondsWithoutAnException ()
	{
		foreach (string scene in new [] { "SelectPet", "PreLoadGameplay", "newGameplay", "Tutorial", "3D_Demo", "boss", "Splash", "PetWorld", "TestAPI" }) {
			Game.Play (scene, 10f);
			Assert.True (StandIn.Exceptions == 0, scene + ": " + string.Join ("\n", Host.Output));
		}
		Host.Finish ();
		Game.Play ("boss", 0.1f);
		Assert.Equal (7, Application.loadedLevel);
	}

	[Fact]
	public void WorldFourStreamsItsSectionsAndTheNextWorldFollows ()
	{
		// Lives go to 999 at 1 s so hits cannot end the run, and SetSpeed(3) at 4 s triples the
		// time scale, as SetSpeed(2) gives Time.timeScale 2 in the debug test.
		Game.Play ("newGameplay", 3f, "0:GameplayManager.selectWorld=4", "1:[Scene].LifeSet(999)", "4:[Scene].SetSpeed(3)");
		Transform sections = GameObject.Find ("Sections").transform;
		Assert.Contains (sections.Cast<Transform> (), s => s.name == "section1(Clone)" && s.Find ("Illusion") == null);
		float z = Player.position.z;
		Host.Run (1f);
		// From 3 to 4 s the speed is still normal; the bounds work out to 63 and 77 units, 10 %
		// either side of 70.
		Assert.InRange (Player.position.z - z, 35 * 1f * 1f * 2 * 0.9f, 35 * 2 * 1.1f);
		Host.Run (40f);
		Assert.True (GameplayManager.selectWorld >= 5);
		Assert.Equal (1, PlayerPrefs.GetInt ("Map4"));
		Assert.DoesNotContain (sections.Cast<Transform> ().Skip (1), s => s.position.z < Player.position.z - 110);
		Assert.All (sections.Cast<Transform> ().Skip (1), s => Assert.True (s.position.z < Player.position.z + 610));
		Assert.Equal (0, StandIn.Exceptions);
	}
}

public class BoundaryTests
{
	// World 10's climb starts when world 9's last section is spawned, so the player crosses its
	// boundary 1200 up; from 36 s the frames are short enough not to step over the box.
	[Fact]
	public void CrossingWorldNineEndUnlocksTheMapAndChangesMusicAndSkyDuringTheClimb ()
	{
		Game.Play ("newGameplay", 66f, "0:GameplayManager.selectWorld=9", "0:UserData.diff=2", "1:[Scene].LifeSet(999)", "1:PlayerStatus.dodgeTime=999", "1:PlayerStatus.dodge=true", "1:[Scene].SetSpeed(4)", "36:[Scene].SetSpeed(1)");
		Assert.Equal (10, GameplayManager.selectWorld);
		// The third argument is a precision: the height must round to 1200.0 at one decimal.
		Assert.Equal (1200f, GameObject.FindWithTag ("Player").transform.position.y, 1);
		Assert.True (Game.Printed ("-1"));
		// With difficulty 2 entering world 10 the key is Map29, the difficulty then the world just
		// finished, and isMap2 keeps it at index 9.
		Assert.Equal (1, PlayerPrefs.GetInt ("Map29"));
		Assert.Equal (1, UserData.isMap2 [9]);
		Assert.Equal ("BGM_world10", AudioManager.BGMp2.clip.name);
		Assert.Equal ("sky9", RenderSettings.skybox.name);
		Assert.Equal (LightShadows.None, GameObject.Find ("KeyLight").GetComponent<Light> ().shadows);
		Assert.Equal (0, StandIn.Exceptions);
	}

	[Fact]
	public void AfterWorldTenTheCrownsAreSavedAndTheRunEndsOnTheMenuOrTheBoss ()
	{
		string[] run = Enumerable.Repeat ("5:PlayerStatus.GetCrown(true)", 5).Concat (new [] { "0:GameplayManager.selectWorld=10", "1:[Scene].LifeSet(999)", "1:[Scene].SetSpeed(4)" }).ToArray ();
		Game.Play ("newGameplay", 45f, run);
		Assert.Equal ("SelectPet", Application.loadedLevelName);
		// The key is crown1 followed by the world, as CheckCrown reads it, so world 10's crowns
		// land in crown110.
		Assert.Equal (5, PlayerPrefs.GetInt ("crown110"));
		Assert.True (StandIn.Exceptions == 0, string.Join ("\n", Host.Output));
		// Presetting worlds 1 to 9 at five crowns gives 45; world 10's five make 50, and the run
		// then ends on the boss scene instead of the menu.
		string[] all = Enumerable.Range (1, 9).Select (i => "0:PlayerPrefs.crown1" + i + "=5").ToArray ();
		Game.Play ("newGameplay", 45f, all.Concat (run).ToArray ());
		Assert.Equal ("boss", Application.loadedLevelName);
	}

	[Fact]
	public void CutsceneSavesTheMapUnderTheDifficultysKeyOnlyAfterAWorldChange ()
	{
		Game.Play ("newGameplay", 0.1f, "0:UserData.diff=3", "0:GameplayManager.selectWorld=5");
		var cut = new GameObject ("Cut").AddComponent<CutsceneControl> ();
		// The first call, before any world change, saves no map key.
		cut.Cutscene ();
		Assert.False (PlayerPrefs.HasKey ("Map34"));
		GameplayManager.selectWorld = 6;
		cut.Cutscene ();
		// After the change to world 6 the key is Map35: difficulty 3, then world 5.
		Assert.Equal (1, PlayerPrefs.GetInt ("Map35"));
		Assert.True (SkyboxControl.changing);
		Assert.Equal (LightShadows.None, GameObject.Find ("KeyLight").GetComponent<Light> ().shadows);
	}
}

public class SteerTests
{
	static GameObject Player { get { return GameObject.FindWithTag ("Player"); } }

	[Fact]
	public void FlickEasesToTheLaneAndStops ()
	{
		// Lanes lie 2.5 apart: Flick(-1) at 12 s must reach x -2.5 within two seconds and stay
		// there.
		Game.Play ("newGameplay", 12.5f, "1:[Scene].LifeSet(99)", "12:Player.Flick(-1)");
		Host.Run (2f);
		Assert.Equal (-2.5f, Player.transform.position.x, 2);
		Host.Run (1f);
		Assert.Equal (-2.5f, Player.transform.position.x, 2);
	}

	[Fact]
	public void DiagonalJumpWaitsForThePetCooldown ()
	{
		// A drag up-right on the left stick during a flick: to lane 1 at 12 and 13.5 s (in the cooldown), to lane 0 at 18 s.
		string[] calls = new [] { 12f, 13.5f, 18f }.SelectMany ((t, i) => new [] { t + ":touch=200,100,0,0,Began", t + 0.1f + ":touch=240,140,40,40,Moved", t + 0.2f + ":Player.Flick(" + (i < 2 ? 1 : 0) + ")", t + 0.3f + ":touch=240,140,0,0,Ended" }).ToArray ();
		// A touch string gives a screen position, a delta and a phase, and a time such as 12f +
		// 0.1f prints as 12.1; the run stops at 12.3 s, just after the first flick.
		Game.Play ("newGameplay", 12.3f, calls.Concat (new [] { "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)" }).ToArray ());
		var control = Player.GetComponent<PlayerControl> ();
		Assert.True (control.jumping);
		Assert.False (Player.GetComponent<Collider> ().enabled);
		// By 13.4 s the jump is over, leaving invis set, the collider on and the stick's knob
		// centred.
		Host.Run (1.1f);
		Assert.False (control.jumping);
		Assert.True (PlayerStatus.invis);
		Assert.True (Player.GetComponent<Collider> ().enabled);
		Assert.Equal (Vector3.zero, GameObject.FindWithTag ("JoyLeft").transform.GetChild (1).localPosition);
		// Checked at 13.8 s, the drag at 13.5 s has started no jump.
		Host.Run (0.4f);
		Assert.False (control.jumping);
		// At 18 s the first jump has left the player at x 2.5; the drag at 18 s is jumping by 18.3
		// s and reaches x 0 by 21.3 s.
		Host.Run (4.2f);
		Assert.Equal (2.5f, Player.transform.position.x, 2);
		Host.Run (0.3f);
		Assert.True (control.jumping);
		Host.Run (3f);
		Assert.Equal (0f, Player.transform.position.x, 2);
		// Holding the right stick up-left dodges once and spends the cooldown.
		Game.Play ("newGameplay", 12.5f, "1:[Scene].LifeSet(99)", "12:touch=1080,100,0,0,Began", "12.1:touch=1040,140,-40,40,Moved");
		Assert.InRange (SkillControl.petCD, 4f, 5f);
	}

	[Fact]
	public void DragRailMovesThePlayerAndADragUpRollsIt ()
	{
		Game.Play ("newGameplay", 12.5f, "0:PlayerControl.isDragControl=0", "1:[Scene].LifeSet(99)", "12:mouse=1200,100,down", "12.1:mouse=1200,100,hold");
		Host.Run (3f);
		Assert.True (Player.transform.position.x > 1.5f);
		Assert.Equal (1.4f, GameObject.FindWithTag ("Slider").transform.GetChild (1).localPosition.x, 2);
		// A hold high on the left, at 100,600, must start a roll with rotateWay 1 that tilts the
		// player about z.
		Host.Start ("newGameplay", "1:[Scene].LifeSet(99)", "12:mouse=100,600,down", "12.1:mouse=100,600,hold");
		Host.Run (12.2f);
		Assert.True (PlayerFlip.jump);
		Assert.Equal (1, PlayerFlip.rotateWay);
		Assert.NotEqual (0f, Player.transform.eulerAngles.z);
	}
}

public class HitTests
{
	static GameObject Player { get { return GameObject.FindWithTag ("Player"); } }

	[Fact]
	public void HitsCostLivesThenDeathLocksAndReviveGivesThreeLives ()
	{
		// Without LifeSet, 40 s of hits end the run, and exactly three Hit-world1 events are
		// logged before death.
		Game.Play ("newGameplay", 40f);
		Assert.Equal (0, PlayerStatus.life);
		Assert.True (PlayerStatus.isDie);
		Assert.Equal (99, PlayerControl.controlType);
		Assert.Equal (0f, PlayerStatus.speed, 2);
		Assert.True (Player.transform.GetChild (0).position.y < -1f);
		Assert.Equal (3, Infinario.Infinario.Events.Count (e => e.Key == "Hit-world1"));
		GameObject.Find ("[Scene]").GetComponent<PlayerStatus> ().revive ();
		Host.Run (0.1f);
		Assert.Equal (3, PlayerStatus.life);
		Assert.False (PlayerStatus.isDie);
		Assert.True (Player.GetComponent<Collider> ().enabled);
		Assert.Equal (-1, PlayerControl.controlType);
	}

	[Fact]
	public void HitRulesLifeSlowImmunityAndProtections ()
	{
		Game.Play ("newGameplay", 1f);
		var status = GameObject.Find ("[Scene]").GetComponent<PlayerStatus> ();
		int life = PlayerStatus.life;
		// A first hit costs a life, halves speedFactor and starts invis; a second hit while invis
		// costs nothing.
		status.HitObstacle (true);
		Assert.Equal (life - 1, PlayerStatus.life);
		Assert.Equal (0.5f, PlayerControl.speedFactor);
		Assert.True (PlayerStatus.invis);
		status.HitObstacle (true);
		Assert.Equal (life - 1, PlayerStatus.life);
		Host.Run (1.6f);
		Assert.False (PlayerStatus.invis);
		// Once invis has lapsed, acoTime 2 takes the next hit in place of a life and drops to 0.
		PlayerStatus.acoTime = 2;
		status.HitObstacle (true);
		Assert.Equal (life - 1, PlayerStatus.life);
		Assert.Equal (0f, PlayerStatus.acoTime);
		Host.Run (1.6f);
		status.ActiveShield (true);
		status.HitObstacle (true);
		Assert.Equal (life - 1, PlayerStatus.life);
		// On the last life with invis and shield cleared, a hit sets no invis.
		PlayerStatus.life = 1;
		PlayerStatus.invis = PlayerStatus.shield = false;
		status.HitObstacle (true);
		Assert.False (PlayerStatus.invis);
	}

	[Fact]
	public void NoxiShowsItsOverlayForThreeSecondsUnlessShielded ()
	{
		Game.Play ("newGameplay", 1f);
		var status = GameObject.Find ("[Scene]").GetComponent<PlayerStatus> ();
		GameObject overlay = GameObject.Find ("UICam").transform.GetChild (1).gameObject;
		status.ActiveNoxi (true);
		Assert.True (overlay.activeSelf);
		Host.Run (3.1f);
		Assert.False (overlay.activeSelf);
		status.ActiveShield (true);
		Host.Run (0.1f);
		status.ActiveNoxi (true);
		Assert.False (overlay.activeSelf);
	}

	[Fact]
	public void DebugCallsSetLivesSpeedAndControl ()
	{
		// Both life calls run at 1 s in list order: LifeSet(7) then LifePlus(2) give 9.
		Game.Play ("newGameplay", 1f, "1:[Scene].LifeSet(7)", "1:[Scene].LifePlus(2)", "1:[Scene].SetSpeed(2)", "1:[Scene].Debug()");
		Host.Run (0.1f);
		Assert.Equal (9, PlayerStatus.life);
		Assert.Equal (2f, Time.timeScale);
		Assert.True (GameObject.Find ("[UI]").transform.GetChild (0).gameObject.activeSelf);
		PlayerControl.controlType = 3;
		GameObject.Find ("[Scene]").GetComponent<GameplayManager> ().SwitchControl ();
		Assert.Equal (-3, PlayerControl.controlType);
	}
}

public class PowerTests
{
	[Fact]
	public void BlastMagnetAndShieldLastTheirTimeWithTheirEffects ()
	{
		Game.Play ("newGameplay", 13f, "12:PlayerStatus.isBlast=true", "12:PlayerStatus.isMagnet=true", "12:PlayerStatus.isShield=true", "12:PlayerFX.fxPlay=blast");
		Camera vr = GameObject.FindWithTag ("vrCam").GetComponent<Camera> ();
		Assert.True (PlayerStatus.blast && PlayerStatus.magnet && PlayerStatus.shield);
		Assert.Equal (1.75f, PlayerControl.speedFactor);
		Assert.True (vr.GetComponent<MotionBlur> ().enabled);
		Assert.Equal (100f, vr.fieldOfView, 1);
		Assert.True (PlayerFX.playerFX.GetChild (1).gameObject.activeSelf);
		// At 16.5 s blast and magnet have ended and blast has left invis; the shield, on at 20.5 s
		// and off at 21.5 s, lasts 8.5 to 9.5 s from 12 s.
		Host.Run (3.5f);
		Assert.False (PlayerStatus.blast);
		Assert.False (vr.GetComponent<MotionBlur> ().enabled);
		Assert.False (PlayerFX.playerFX.GetChild (1).gameObject.activeSelf);
		Assert.True (PlayerStatus.invis);
		Assert.False (PlayerStatus.magnet);
		Host.Run (4f);
		Assert.True (PlayerStatus.shield);
		Host.Run (1f);
		Assert.False (PlayerStatus.shield);
	}

	[Fact]
	public void ScoreGrowsPastZ500OnlyWhileScoreRunning ()
	{
		Game.Play ("newGameplay", 12f, "0:PlayerStatus.scorerunning=true", "1:[Scene].LifeSet(99)");
		Assert.True (PlayerStatus.score > 0);
		int score = PlayerStatus.score;
		Host.Run (1f);
		// One second adds 105 to 115 points while scorerunning is set.
		Assert.InRange (PlayerStatus.score - score, 105, 115);
		PlayerStatus.scorerunning = false;
		score = PlayerStatus.score;
		Host.Run (1f);
		Assert.Equal (score, PlayerStatus.score);
		PlayerStatus.scorerunning = false;
	}
}

public class CrownTests
{
	[Fact]
	public void CrownsFillFiveSlotsThenEachAddsAKey ()
	{
		// Seven crowns fill the five slots and leave three keys, shown as X 3.
		Game.Play ("newGameplay", 1f);
		for (int i = 0; i < 7; i++)
			PlayerStatus.GetCrown (true);
		Host.Run (0.1f);
		Assert.Equal (5, PlayerStatus.currentCrown);
		Assert.Equal (3, CoinKey.keyCount);
		Assert.Equal (3, GameData.key);
		Assert.Equal ("X 3", GameObject.Find ("KeyText").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (PlayerStatus.crownUI.GetChild (5).gameObject.activeSelf);
		PlayerStatus.ClearCrown ();
		Assert.Equal (5, CrownControl.LoadCrown (1));
		Assert.False (PlayerStatus.crownUI.GetChild (5).gameObject.activeSelf);
	}

	[Fact]
	public void BossSceneNeedsFiftyCrowns ()
	{
		Game.Play ("SelectPet", 0.1f);
		var map = GameObject.Find ("WorldMap").GetComponent<SelectWorld> ();
		map.BossScene ();
		Assert.True (map.crowncheck.activeSelf);
		// Five crowns in each of ten worlds, 50 in all, open the boss scene.
		for (int i = 1; i <= 10; i++)
			PlayerPrefs.SetInt ("crown1" + i, 5);
		map.BossScene ();
		Host.Run (0.1f);
		Assert.Equal ("boss", Application.loadedLevelName);
	}
}

public class CrownLookTests
{
	[Fact]
	public void CrownsTakeTheWorldsColourAndSprite ()
	{
		// World 3 uses the entries numbered 2: sprite2 on crown slot 1 and Monster2 as the only
		// active monster.
		Game.Play ("newGameplay", 0.1f, "0:GameplayManager.selectWorld=3");
		Assert.Equal (0.2f, GameObject.Find ("CrownModel").GetComponent<Renderer> ().materials [1].color.g, 3);
		Assert.Equal ("sprite2", PlayerStatus.crownUI.GetChild (1).GetComponent<UnityEngine.UI.Image> ().sprite.name);
		Assert.Equal ("Monster2", GameObject.Find ("Monsters").transform.Cast<Transform> ().Single (t => t.gameObject.activeSelf).name);
	}
}
