/*
 * Drives the intro, menu and splash scenes and checks the intro camera, pet animation names, saved
 * audio and control settings, scene navigation, difficulty reads, tab panels and the left bar.
 * Calls use the same time:action strings as the gameplay tests, here also Click() on named toggles
 * and buttons and raw mouse events. Host.Start loads another scene within the same run, so checks
 * after it show what carried across the load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroTests
{
	[Fact]
	public void StartCamRunsItsFiveStagesThenHandsOverControl ()
	{
		Game.Play ("newGameplay", 11.2f);
		var intro = GameObject.FindWithTag ("vrCam").GetComponent<StartCam> ();
		Assert.True (intro.enabled);
		// Between 11.2 and 12.2 s the intro hands over: StartCam switches off, speed returns to
		// normal and the pet flies.
		Host.Run (1f);
		Assert.False (intro.enabled);
		Assert.Equal (1f, PlayerControl.speedFactor);
		Assert.Equal (0f, GameObject.FindWithTag ("Player").transform.position.y);
		Assert.Equal ("fly", GameObject.FindWithTag ("pet").GetComponent<Animation> ().playing);
	}

	[Fact]
	public void WorldTenClimbsTo1200AndSettles ()
	{
		Game.Play ("newGameplay", 9f, "0:GameplayManager.selectWorld=10", "1:[Scene].LifeSet(99)");
		float y = GameObject.FindWithTag ("Player").transform.position.y;
		// At 9 s world 10's climb is under way; by 17 s the player rests at 1200 with the camera 4
		// above and FlyCam off.
		Assert.InRange (y, 100f, 1100f);
		Host.Run (8f);
		Assert.Equal (1200f, GameObject.FindWithTag ("Player").transform.position.y);
		Assert.Equal (1204f, GameObject.FindWithTag ("vrCam").transform.position.y);
		Assert.False (GameObject.FindWithTag ("vrCam").GetComponent<FlyCam> ().enabled);
	}

	[Fact]
	public void AnimationNamesFollowThePetGroup ()
	{
		// Pets 1, 8 and 9 fall in the S, M and L groups of idle animation.
		foreach (var group in new [] { new { pet = 1, idle = "idle_S" }, new { pet = 8, idle = "idle_M" }, new { pet = 9, idle = "idle_L" } }) {
			Game.Play ("newGameplay", 0.1f, "0:GameData.CurrentPet=" + group.pet);
			Assert.Equal (group.idle, AnimationManager.idleAnimaton);
			Assert.Equal (0.8f, GameObject.FindWithTag ("pet").GetComponent<Animation> () ["speed"].speed);
		}
		// Blast at 12 s plays speed at 13 s, and by 17 s another clip has taken over.
		Game.Play ("newGameplay", 13f, "12:PlayerStatus.isBlast=true");
		Assert.Equal ("speed", PlayerStatus.pet.GetComponent<Animation> ().playing);
		Host.Run (4f);
		Assert.NotEqual ("speed", PlayerStatus.pet.GetComponent<Animation> ().playing);
	}
}

public class SettingsTests
{
	[Fact]
	public void MusicAndSoundChoicesAreKeptAndMuteTheSources ()
	{
		// The settings panel opens at 0.1 s before its music and sound toggles are clicked at 0.2
		// s and drag scheme 1 at 0.3 s.
		Game.Play ("SelectPet", 0.5f, "0.1:SettingToggle.Click()", "0.2:MusicToggle.Click()", "0.2:SFXToggle.Click()", "0.3:Scheme1.Click()");
		Assert.False (UserSettings.MusicBG);
		Assert.False (UserSettings.SFX);
		Assert.True (GameObject.FindWithTag ("PlayerSub").GetComponent<AudioSource> ().mute);
		Assert.True (GameObject.FindWithTag ("SFX").GetComponent<AudioSource> ().mute);
		Assert.Equal (1, PlayerPrefs.GetInt ("isDrag"));
		Assert.False (Game.Find ("Scheme1").GetComponent<Button> ().interactable);
		Assert.True (Game.Find ("Scheme0").GetComponent<Button> ().interactable);
		// The next scene reads the same choices back: sources muted, drag control and world 1
		// music.
		Host.Start ("newGameplay");
		Host.Run (0.1f);
		Assert.True (AudioManager.BGMp.mute);
		Assert.True (AudioManager.AMBp.mute);
		Assert.Equal (1, PlayerControl.isDragControl);
		Assert.Equal ("BGM_world1", AudioManager.BGMp.clip.name);
	}

	[Fact]
	public void ChangeBgmAlternatesTheSourcesAndBonusFadesFaster ()
	{
		Game.Play ("newGameplay", 0.1f);
		AudioManager.changeBGM ();
		Assert.Equal (2, AudioManager.mainBGM);
		// Within ten seconds the crossfade has fully moved the music to the second source at 0.7.
		Host.Run (10.1f);
		Assert.Equal (0f, AudioManager.BGMp.volume, 2);
		Assert.Equal (0.7f, AudioManager.BGMp2.volume, 2);
		PlayerControl.bonusBGM = true;
		AudioManager.changeBGM ();
		Assert.Equal ("BonusBGM", AudioManager.BGMp.clip.name);
		// Bonus music takes the first source and reaches 0.7 within 1.6 s.
		Host.Run (1.6f);
		Assert.Equal (0.7f, AudioManager.BGMp.volume, 2);
		// bonusBGM is static, so it is cleared for later tests.
		PlayerControl.bonusBGM = false;
	}

	[Fact]
	public void SfxSettingSurvivesASceneLoadAndMutesOnEnable ()
	{
		// SFX set to 0 in PlayerPrefs before the menu loads mutes its sources and unticks the
		// toggle.
		Game.Play ("SelectPet", 0.1f, "0:PlayerPrefs.SFX=0");
		Assert.True (Game.Find ("Click0").GetComponent<AudioSource> ().mute);
		Assert.False (Game.Find ("SFXToggle").GetComponent<Toggle> ().isOn);
		Host.Start ("SelectPet");
		Host.Run (0.1f);
		Assert.True (GameObject.FindWithTag ("SFX").GetComponent<AudioSource> ().mute);
	}
}

public class NavigationTests
{
	[Fact]
	public void SelectWorldSavesTheChoiceAndLoadsThatWorldThroughPreLoad ()
	{
		// World 3 picked at 1 s goes through PreLoadGameplay, which by 7.5 s has loaded
		// newGameplay with world 3.
		Game.Play ("SelectPet", 2.5f, "0:GameData.SelectPilot=2", "0:GameData.SelectPet=4", "1:WorldMap.Selectworldmap(3)");
		Assert.Equal ("PreLoadGameplay", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("Pilot"));
		Assert.Equal (4, PlayerPrefs.GetInt ("Pet"));
		Host.Run (5f);
		Assert.Equal ("newGameplay", Application.loadedLevelName);
		Assert.Equal (3, GameplayManager.selectWorld);
		Assert.True (Game.Printed ("Pet: Pet4, Pilot: Pilot2"));
		Host.Start ("SelectPet", "0.1:WorldMap.back()");
		Host.Run (1f);
		Assert.Equal ("SelectPet", Application.loadedLevelName);
	}

	[Fact]
	public void DifficultyIsSavedAndItsMapsAndCrownsRead ()
	{
		// isMap2[n] reads Map followed by the difficulty and n, while crown[n] reads crown
		// followed by the difficulty and n + 1: Map22 fills isMap2[2] and crown23 fills crown[2].
		Game.Play ("SelectPet", 0.1f, "0:PlayerPrefs.Map22=1", "0:PlayerPrefs.crown23=4");
		GameObject.Find ("Difficulty").GetComponent<DiffSelect> ().UpDiff (2);
		Assert.Equal (2, PlayerPrefs.GetInt ("Diff"));
		Assert.Equal (1, UserData.isMap2 [2]);
		Assert.Equal (4, UnlockMap.crown [2]);
		Assert.False (UnlockMap.once);
	}

	[Fact]
	public void ButtonsReachTheirScenes ()
	{
		foreach (var b in new [] { new { call = "PetWorldButton.LoadScene()", scene = "PetWorld" }, new { call = "TutorialButton.tutorialsButton()", scene = "Tutorial" },
			new { call = "PetWorldButton.LoadSceneName(boss)", scene = "boss" } }) {
			Game.Play ("SelectPet", 0.3f, "0.1:" + b.call);
			Assert.Equal (b.scene, Application.loadedLevelName);
		}
		// A press at 640,700 on the pet menu opens the 3D demo.
		Game.Play ("SelectPet", 0.3f, "0.1:mouse=640,700,down");
		Assert.Equal ("3D_Demo", Application.loadedLevelName);
		// The splash title shows between 9 and 10 s, the splash goes by 18 s and the menu loads by
		// 19 s.
		Game.Play ("Splash", 9f);
		Assert.False (Game.Find ("Title").activeSelf);
		Host.Run (1f);
		Assert.True (Game.Find ("Title").activeSelf);
		Host.Run (8f);
		Assert.False (Game.Find ("Splash").activeSelf);
		Host.Run (1f);
		Assert.Equal ("SelectPet", Application.loadedLevelName);
	}
}

public class SelectionTests
{
	[Fact]
	public void TabsSlidePanelsAndReplacePreviewsOncePerChange ()
	{
		Game.Play ("SelectPet", 0.5f);
		Assert.True (Game.Find ("GlobalTab").GetComponent<Toggle> ().isOn);
		// Read at 0.5 s, before any tab change, the tab menu sits beyond x 26; after the pilot tab
		// it slides to about 5.3.
		Vector3 start = Game.Find ("TabMenu").transform.position;
		Host.Start ("SelectPet", "0.5:PilotTab.Click()", "3:Menu.HideLeftBar()");
		Host.Run (1f);
		Assert.True (Tabmenu.tabpilot);
		Assert.Single (StandIn.Objects (), g => g.name == "PilotPreview(Clone)");
		Assert.DoesNotContain (StandIn.Objects (), g => g.name == "PilotExp(Clone)");
		// The pilot bar appears once by 2.5 s, after its preview at 1 s.
		Host.Run (1.5f);
		Assert.Single (StandIn.Objects (), g => g.name == "PilotExp(Clone)");
		Assert.True (start.x > 26f);
		Assert.InRange (Game.Find ("TabMenu").transform.position.x, 5.2f, 5.4f);
		// The previews ride their panels and come to rest in view.
		Assert.InRange (Game.Find ("PilotPreview(Clone)").transform.position.x, 1.5f, 2.5f);
		Host.Run (3f);
		Assert.InRange (Game.Find ("GlobalBoard(Clone)").transform.position.x, -2.5f, -1.5f);
		// A switch straight from the pilot tab to the pet tab shows the pet's bar at once.
		Host.Start ("SelectPet", "0.5:PilotTab.Click()", "3:PetTab.Click()");
		Host.Run (3.1f);
		Assert.Single (StandIn.Objects (), g => g.name == "PetExp(Clone)");
		Assert.DoesNotContain (StandIn.Objects (), g => g.name == "PilotExp(Clone)");
		// Tabmenu's flags are static, so they go back to the global tab that later menu runs start
		// on.
		Tabmenu.tabpet = false;
		Tabmenu.tabpilot = false;
		Tabmenu.tabGB = true;
	}

	[Fact]
	public void LeftBarHidesAndShowsAndStateButtonsKeepOneBool ()
	{
		Game.Play ("SelectPet", 0.2f, "0.1:Menu.HideLeftBar()", "0.1:StateButton1.changeState(Disable)");
		Assert.True (Game.Find ("LeftTab").GetComponent<Animator> ().GetBool ("IsHidden"));
		Assert.False (Game.Find ("PilotTab").GetComponent<Toggle> ().isOn);
		Animator look = Game.Find ("StateButton1").transform.GetChild (0).GetComponent<Animator> ();
		Assert.True (look.GetBool ("Disable"));
		Assert.False (look.GetBool ("Normal"));
		Assert.Equal (3, Game.Find ("Buttons").transform.Cast<Transform> ().ToList ().FindIndex (t => t.name == "StateButton1"));
		Host.Start ("SelectPet", "0.1:Menu.HideLeftBar()", "0.2:Menu.ShowLeftBar(PetTab)");
		// ShowLeftBar with a tab name leaves the bar hidden; only the call without one shows it.
		Host.Run (0.3f);
		Assert.True (Game.Find ("LeftTab").GetComponent<Animator> ().GetBool ("IsHidden"));
		Host.Start ("SelectPet", "0.1:Menu.HideLeftBar()", "0.2:Menu.ShowLeftBar()");
		Host.Run (0.3f);
		Assert.False (Game.Find ("LeftTab").GetComponent<Animator> ().GetBool ("IsHidden"));
	}

	[Fact]
	public void DragTurnsTheModel ()
	{
		Game.Play ("SelectPet", 1f, "0.5:mouse=600,300,down", "0.52:mouse=500,300,hold");
		Assert.True (Game.Find ("Model").transform.eulerAngles.y > 1f);
	}
}
