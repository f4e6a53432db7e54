// The scenes, built in code the way the scene files would have: the objects, tags, children (in the
// order the scripts index them), components and inspector values that the scripts look up. Art is a
// blank placeholder.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register must run once before any scene loads; Host.Start calls it on its first run.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// The build list: "boss" is index 7.
		StandIn.RegisterScene ("Splash", Splash);
		StandIn.RegisterScene ("SelectPet", SelectPet);
		StandIn.RegisterScene ("PreLoadGameplay", PreLoad);
		// newGameplay and Tutorial share one builder and differ only in the tutorial flag.
		StandIn.RegisterScene ("newGameplay", () => Gameplay (false));
		StandIn.RegisterScene ("Tutorial", () => Gameplay (true));
		StandIn.RegisterScene ("3D_Demo", Demo);
		StandIn.RegisterScene ("PetWorld", PetWorldScene);
		// boss loads as an empty scene.
		StandIn.RegisterScene ("boss", () => { });
		StandIn.RegisterScene ("TestAPI", TestApi);
		// Ten world tracks under "BGM/BGM_world1" to "BGM/BGM_world10", looked up by path.
		for (int i = 1; i <= 10; i++)
			Resources.Register ("BGM/BGM_world" + i, new AudioClip { name = "BGM_world" + i });
		Resources.Register ("BGM/BonusBGM", new AudioClip { name = "BonusBGM" });
		Resources.Register ("newSound/BossTheme", new AudioClip { name = "BossTheme" });
		// Fifty section prefabs, five per world, each built by Section.
		for (int w = 1; w <= 10; w++)
			for (int s = 1; s <= 5; s++)
				Resources.Register ("Worldnew/World" + w + "/section" + s, Section (w, s));
		// With no parent, Obstacle makes an asset, so the rock is a prefab rather than a scene
		// object. Its collider starts disabled and its renderer hidden.
		GameObject rock = Obstacle ("obs_w2Rock", null, 0, 0);
		rock.GetComponent<Collider> ().enabled = false;
		// A tumbling rock: a cube round its pivot, so that it reaches no other lane.
		rock.GetComponent<BoxCollider> ().center = Vector3.zero;
		rock.GetComponent<BoxCollider> ().size = Vector3.one * 1.5f;
		var rb = Add<w2_obstableBehav> (rock);
		rb.dust = Asset ("Dust", typeof(Destroy));
		rock.GetComponent<MeshRenderer> ().enabled = false;
		Add<AudioSource> (rock);
		Resources.Register ("obs_w2Rock", rock);
	}

	// ---- helpers ----

	static GameObject O (string name, GameObject parent = null, string tag = null, bool active = true)
	{
		// A child is reset to its parent's origin, rotation and unit scale, so At then places it
		// in the parent's space. Deactivation comes after parenting.
		var go = new GameObject (name);
		if (tag != null)
			go.tag = tag;
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		if (!active)
			go.SetActive (false);
		return go;
	}

	static GameObject At (GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (GameObject go) where T : Component, new() { return go.AddComponent<T> (); }

	static List<GameObject> Kids (GameObject parent, int count, string prefix, bool active = true)
	{
		// Children are named prefix0 upward, in creation order; Kids(p, 3, "Part") gives Part0,
		// Part1 and Part2.
		return Enumerable.Range (0, count).Select (i => O (prefix + i, parent, null, active)).ToList ();
	}

	static GameObject Asset (string name, params System.Type[] parts)
	{
		// Of the listed types, only Destroy (with time 1), ParticleSystem and SelfDestroy are
		// added; any other type is ignored.
		GameObject go = StandIn.Asset (new GameObject (name));
		foreach (System.Type t in parts) {
			if (t == typeof(Destroy))
				Add<Destroy> (go).time = 1f;
			else if (t == typeof(ParticleSystem))
				Add<ParticleSystem> (go);
			else if (t == typeof(SelfDestroy))
				Add<SelfDestroy> (go);
		}
		return go;
	}

	static Sprite[] Sprites (int n) { return Enumerable.Range (0, n).Select (i => new Sprite { name = "sprite" + i }).ToArray (); }
	static Material[] Materials (int n, string name = "mat") { return Enumerable.Range (0, n).Select (i => new Material (name + i)).ToArray (); }
	static AudioClip[] Clips (int n) { return Enumerable.Range (0, n).Select (i => new AudioClip { name = "clip" + i }).ToArray (); }
	/// <summary>
	/// Three keys, at 0, 0.5 and 1.
	/// </summary>
	static AnimationCurve Curve (float a, float b, float c) { return new AnimationCurve (new Keyframe (0, a), new Keyframe (0.5f, b), new Keyframe (1, c)); }

	static Text Label (GameObject parent, string name) { return Add<Text> (O (name, parent)); }

	// An obstacle: tagged, a box, a kinematic body so that skills can knock it away.
	static GameObject Obstacle (string name, GameObject parent, float x, float z)
	{
		// As a child it is tagged and placed at (x, 0, z). Its box spans y 0.5 to 3.5 (centre 2,
		// height 3) and is 1.5 wide.
		GameObject go = parent == null ? StandIn.Asset (new GameObject (name)) : At (O (name, parent, "Obstacle"), x, 0, z);
		go.tag = "Obstacle";
		var box = Add<BoxCollider> (go);
		box.center = new Vector3 (0, 2, 0);
		box.size = new Vector3 (1.5f, 3, 1.5f);
		Add<Rigidbody> (go).isKinematic = true;
		Add<MeshRenderer> (go);
		return go;
	}

	// ---- the sections of each world ----

	static GameObject Section (int world, int index)
	{
		// World 5's pillars are added before the floor. The floor box spans z 0 to 100 at y -6,
		// and 20 across.
		GameObject s = StandIn.Asset (new GameObject ("section" + index));
		Add<ScenePool> (s);
		if (world == 5)
			World5 (s);
		At (O ("Floor", s, "floor"), 0, -6, 50).AddComponent<BoxCollider> ().size = new Vector3 (20, 1, 100);
		// Only a world's fifth section ends in a Boundary trigger at z 60 that carries
		// CutsceneControl.
		if (index == 5) {
			GameObject boundary = At (O ("Boundary", s), 0, 0, 60);
			var box = Add<BoxCollider> (boundary);
			box.isTrigger = true;
			// Tall enough for world 10's climb, which starts when world 9's last section is spawned.
			box.size = new Vector3 (14, 2500, 2);
			Add<CutsceneControl> (boundary);
		}
		switch (world) {
		case 2: World2 (s, index); break;
		case 3: World3 (s, index); break;
		case 5: break;
		case 6: World6 (s, index); break;
		case 8: World8 (s, index); break;
		case 9: World9 (s); break;
		case 10: World10 (s, index); break;
		// Worlds 1, 4 and 7 get the basic layout; world 5's content was added above.
		default: Basic (s, world, index); break;
		}
		return s;
	}

	// A creep is authored turned half round, so that once its Start turns it, its own axes are the
	// world's and its moves go the way they are written.
	static BasicObstacle Creep (string name, GameObject s, float x, float z)
	{
		GameObject go = Obstacle (name, s, x, z);
		go.transform.localEulerAngles = new Vector3 (0, 180, 0);
		return Add<BasicObstacle> (go);
	}

	static void Basic (GameObject s, int world, int index)
	{
		// Three creeps at z 30, 55 and 80. Creep1 always moves sideways and also forward in
		// section 4. Creep2 acts twice in section 3 and moves forward in sections 2, 3 and 4.
		// Creep3 orbits, with a Moon child 1.5 to the side and 2 up.
		var a = Creep ("Creep1", s, -4, 30);
		a.moveSide = true;
		a.moveFww = index == 4;
		var b = Creep ("Creep2", s, 0, 55);
		b.doubleAct = index == 3;
		b.moveFww = index % 2 == 0 || b.doubleAct;
		var orbit = Creep ("Creep3", s, 2, 80);
		orbit.orbit = true;
		At (O ("Moon", orbit.gameObject), 1.5f, 2, 0);
		// Noxi appears only in world 1, section 3.
		if (world == 1 && index == 3)
			Obstacle ("Noxi", s, 4, 90);
		// In worlds 4 and 7, sections 2 to 4: three copies at x -2, 0 and 2 give their transforms
		// to mat once each has a renderer, and a true-form obstacle sits at the centre.
		if ((world == 4 || world == 7) && index > 1 && index < 5) {
			GameObject il = At (O ("Illusion", s), 0, 0, 70);
			var ill = Add<Illusion> (il);
			ill.illusion = new [] { -2, 0, 2 }.Select (x => At (O ("Copy" + x, il), x, 0, 0)).ToArray ();
			ill.mat = ill.illusion.Select (g => { Add<MeshRenderer> (g); return g.transform; }).ToArray ();
			ill.trueForm = Obstacle ("TrueForm", il, 0, 0).transform;
			ill.DisappearFx = Asset ("Vanish", typeof(ParticleSystem));
		}
	}

	static void World2 (GameObject s, int index)
	{
		// A full-width trigger 40 into the section; the shoot point in Gameplay relies on this
		// distance.
		var trigger = Add<BoxCollider> (At (O ("RockTrigger", s), 0, 0, 40));
		trigger.isTrigger = true;
		trigger.size = new Vector3 (14, 10, 2);
		Add<w2_obstacleActivator> (trigger.gameObject);
		Creep ("Creep2", s, 2, 80);
	}

	static void World3 (GameObject s, int index)
	{
		// A row of five ribs at z 40 with the activator, and five teeth 8 up at z 70, each row
		// spaced at x -4 to 4 in steps of 2. A rising rib at z 90 has an inactive Dust child.
		GameObject ribs = At (O ("Ribs", s), 0, 0, 40);
		Add<w3_obstacleActivator> (ribs);
		for (int i = 0; i < 5; i++)
			Obstacle ("Rib" + i, ribs, -4 + 2 * i, 0);
		GameObject teeth = At (O ("Teeth", s), 0, 8, 70);
		Add<w3_obstacleBehav> (teeth);
		for (int i = 0; i < 5; i++)
			Obstacle ("Tooth" + i, teeth, -4 + 2 * i, 0);
		GameObject rib = Obstacle ("RisingRib", s, 0, 90);
		Add<w3_obstacleRibs> (rib).groundParticle = Asset ("Crack", typeof(Destroy));
		Add<AudioSource> (rib);
		O ("Dust", rib, null, false);
	}

	// The pillars are the section's first children, for its activator.
	static void World5 (GameObject s)
	{
		Add<w5_obstacleActivator> (s);
		for (int i = 0; i < 5; i++) {
			// Five pillars at z 50, x -4 to 4; each has an inactive Splash child as its fx and an
			// audio source.
			GameObject p = Obstacle ("Pillar" + i, s, -4 + 2 * i, 50);
			Add<w5_obstacleBehav> (p).fx = O ("Splash", p, null, false);
			Add<AudioSource> (p);
		}
	}

	// The section's box: the dropping ice, obj_08, entering it swaps the section for section4.
	static void World6 (GameObject s, int index)
	{
		// The trigger box covers the section's full 100 length and is 20 wide. The ice has no
		// gravity and a hidden renderer; the Swing stands at x 2, z 75.
		var box = Add<BoxCollider> (s);
		box.isTrigger = true;
		box.center = new Vector3 (0, 0, 50);
		box.size = new Vector3 (20, 10, 100);
		Add<MeshRenderer> (s);
		GameObject ice = Obstacle ("obj_08", s, -2, 40);
		ice.GetComponent<Rigidbody> ().useGravity = false;
		Add<obstacle6_1> (ice).icePaticle = Asset ("IceBurst", typeof(Destroy));
		ice.GetComponent<MeshRenderer> ().enabled = false;
		Add<AudioSource> (ice);
		Add<obstacle6_2> (Obstacle ("Swing", s, 2, 75));
	}

	static void World8 (GameObject s, int index)
	{
		// The Chaser's children are Body first and the inactive Eyes second.
		Add<obstacle8_1> (Obstacle ("Riser", s, -4, 40));
		GameObject chaser = Obstacle ("Chaser", s, 2, 90);
		Add<obstacle8_2> (chaser);
		O ("Body", chaser);
		O ("Eyes", chaser, null, false);
	}

	static void World9 (GameObject s)
	{
		// The Laser's children are Beam, Emitter and Glow in that order. The emitter holds Part0
		// to Part2, then obs9_1.
		GameObject laser = At (O ("Laser", s), 0, 0, 60);
		var l = Add<obstacle9_1> (laser);
		O ("Beam", laser, null, false);
		// The emitter drops 15 and obs9_1 50, so both end at the player's height.
		GameObject emitter = At (O ("Emitter", laser, null, false), 0, 15, 0);
		Kids (emitter, 3, "Part");
		At (Obstacle ("obs9_1", emitter, 0, 0), 0, 50, 0);
		O ("Glow", laser, null, false);
		l.emitter = emitter;
		l.hitpointParticle = Asset ("Spark", typeof(Destroy));
	}

	static void World10 (GameObject s, int index)
	{
		// Four pieces on an Orbit centre at z 50, 30 to 33 up, are flagged obj; Drift is a plain
		// obstacle10_1. Section 1 adds a field at (-80, -60, 100) that spawns the rotating Debris
		// asset.
		GameObject center = At (O ("Orbit", s), 0, 0, 50);
		for (int i = 0; i < 4; i++)
			Add<obstacle10_1> (At (Obstacle ("Piece" + i, center, 0, 0), 0, 30 + i, 0)).obj = true;
		Add<obstacle10_1> (Obstacle ("Drift", s, -4, 80));
		if (index == 1) {
			GameObject debris = Asset ("Debris");
			Add<BasicRotate> (debris).dir = new Vector3 (0, 30, 0);
			Add<genObj10> (At (O ("Field", s), -80, -60, 100)).obj = debris;
		}
	}

	// ---- newGameplay and Tutorial ----

	static void Gameplay (bool tutorial)
	{
		Add<trackGameplay> (O ("[Analytics]"));
		Kids (O ("[UI]"), 1, "Debug", false);

		// The UI camera's children are, in order: CrownHUD with five inactive crowns, Noxi, Bar,
		// Glitter, HitEffect and, last, Joysticks. The hit image starts disabled.
		GameObject uicam = O ("UICam", null, "UICam");
		Add<AudioSource> (uicam);
		Kids (O ("CrownHUD", uicam), 5, "Crown", false);
		O ("Noxi", uicam, null, false);
		O ("Bar", uicam);
		Add<ParticleSystem> (O ("Particles", O ("Glitter", uicam)));
		Image hitEffect = Add<Image> (O ("HitEffect", uicam));
		hitEffect.enabled = false;

		GameObject slider = O ("Slider", null, "Slider");
		O ("Rail", slider);
		O ("Handle", slider);
		O ("Glow", slider);
		// The UI camera shows the joysticks, which PlayerControl places in its plane at depth 10.
		Add<Camera> (uicam);
		GameObject joysticks = At (O ("Joysticks", uicam), 0, 0, 10);
		// Each stick is tagged with its own name and has Base, then Stick.
		foreach (string tag in new [] { "Joy", "JoyLeft" }) {
			GameObject joy = O (tag, joysticks, tag);
			Add<CNJoystick> (joy);
			O ("Base", joy);
			Add<SpriteRenderer> (O ("Stick", joy));
		}
		// Two materials and ten colours, from (1, 0, 0) to (1, 0.9, 0); CrownUI gets ten sprites,
		// a Frame, five inactive slots and a FlyIn 5 up.
		GameObject crown = O ("CrownModel");
		Add<MeshRenderer> (crown).materials = Materials (2);
		Add<CrownColor> (crown).cColor = Enumerable.Range (0, 10).Select (i => new Color (1, 0.1f * i, 0)).ToArray ();
		GameObject crownUI = O ("CrownUI", null, "CrownUI");
		Add<CrownSprite> (crownUI).cr = Sprites (10);
		O ("Frame", crownUI);
		for (int i = 1; i <= 5; i++)
			Add<Image> (O ("Slot" + i, crownUI, null, false));
		At (O ("FlyIn", crownUI), 0, 5, 0);
		Kids (O ("Warn", null, "Warn"), 1, "Hint");
		// The Canvas children are Pause, an inactive End, HUD with five children, AdsAsking and an
		// inactive EndFade image, which later becomes SceneControl.Fade.
		GameObject canvas = O ("Canvas", null, "Canvas");
		O ("Pause", canvas);
		O ("End", canvas, null, false);
		Kids (O ("HUD", canvas), 5, "Hud");
		O ("AdsAsking", canvas);
		Image fade = Add<Image> (O ("EndFade", canvas, null, false));
		GameObject fadeBlack = O ("FadeBlack", null, "fadeBlack");
		O ("Black", fadeBlack);
		GameObject flash = O ("Flash", fadeBlack, null, false);
		Add<Image> (flash);
		Add<FlashFade> (flash);
		// KeyUI's children, in order: Icon, Star, StarText, KeyText, BonusBar, BonusText.
		GameObject keyUI = O ("KeyUI", null, "KeyUI");
		Add<CoinKey> (keyUI);
		O ("Icon", keyUI);
		O ("Star", keyUI);
		Label (keyUI, "StarText");
		Label (keyUI, "KeyText");
		O ("BonusBar", keyUI);
		Label (keyUI, "BonusText");
		Kids (O ("MasterUI", null, "masterUI"), 1, "Panel");

		GameObject cut = O ("CutSceneCanvas");
		var cs = Add<CutScene> (cut);
		Add<SelfDestroy> (cut);
		// Ten monsters, nine pilots and fourteen pets, all inactive, plus a background image and
		// ten sprites.
		Kids (cs.monMaster = O ("Monsters", cut), 10, "Monster", false);
		Kids (cs.pilotMaster = O ("Pilots", cut), 9, "Pilot", false);
		Kids (cs.petMaster = O ("Pets", cut), 14, "Pet", false);
		cs.bgs = O ("Background", cut);
		Add<Image> (cs.bgs);
		cs.bg = Sprites (10);

		// The light is added after LightControl.
		Add<LightControl> (O ("KeyLight")).gameObject.AddComponent<Light> ();
		GameObject sky = O ("Sky");
		var skyControl = Add<SkyboxControl> (sky);
		// Ten sky materials with matching water colours and tints; the bonus sky has 18 and 9
		// materials.
		skyControl.skyMat = Materials (10, "sky");
		skyControl.waterColor = Enumerable.Range (0, 10).Select (i => new Color (0, 0.1f * i, 1)).ToArray ();
		skyControl.deepWaterTint = Enumerable.Range (0, 10).Select (i => new Color (0, 0, 0.1f * i)).ToArray ();
		var bonusSky = Add<SkyBonusControl> (sky);
		bonusSky.skyMat = Materials (18, "bonusSky");
		bonusSky.skyMatT = Materials (9);
		Add<weatherControl> (sky);
		GameObject audio = O ("[Audio]");
		Add<AudioManager> (audio);
		// Five sources under [Audio]; only SFX is tagged.
		foreach (string n in new [] { "BGM", "SFX", "BGM2", "Ambience", "Hit" })
			Add<AudioSource> (O (n, audio, n == "SFX" ? "SFX" : null));

		GameObject master = O ("MasterCamera", null, "MasterCamera");
		// Head is the main camera. VRCam sits at (0, 4, -5), pitched 23 degrees, the same pose as
		// CameraPos.
		GameObject head = O ("Head", master, "MainCamera");
		Add<Camera> (head);
		GameObject vr = At (O ("VRCam", head, "vrCam"), 0, 4, -5);
		vr.transform.localEulerAngles = new Vector3 (23, 0, 0);
		Add<Camera> (vr);
		// A thin 20 by 20 trigger, 2 in front of the VR camera.
		GameObject rail = At (O ("RayTouch", vr, "RayTouch"), 0, 0, 2);
		var railBox = Add<BoxCollider> (rail);
		railBox.size = new Vector3 (20, 20, 0.1f);
		railBox.isTrigger = true;
		// Blur, the shake animator and FlyCam all start disabled.
		Add<MotionBlur> (vr).enabled = false;
		Animator shake = Add<Animator> (vr);
		shake.enabled = false;
		var fly = Add<FlyCam> (vr);
		fly.camCurve = Curve (0, 0.6f, 1);
		fly.enabled = false;
		GameObject water = O ("Water", master);
		Add<MeshRenderer> (water);
		GameObject blastPos = At (O ("BlastPos", master), 0, 2, -8);
		GameObject camPos = At (O ("CameraPos", master), 0, 4, -5);
		camPos.transform.localEulerAngles = new Vector3 (23, 0, 0);
		O ("Spare", master);
		Kids (O ("Weather", master), 10, "Weather", false);
		// The inactive Bonus holds the coin and gem prefabs; ItemAnchor sits at (0, 25, 150).
		GameObject bonus = O ("Bonus", master, null, false);
		GameObject coin = Asset ("Coin", typeof(SelfDestroy));
		GameObject gem = Asset ("Gem", typeof(SelfDestroy));
		Add<BonusControl> (bonus).itemPrefab = new [] { coin, gem };
		Kids (At (O ("ItemAnchor", master), 0, 25, 150), 1, "Glow", false);
		// World 2's rocks: each section's trigger copies the shoot point when the section starts,
		// 500 ahead of the player, so the point lies that far ahead plus the trigger's 40.
		GameObject rocks = O ("ObstacleManager", master);
		Add<obstacleManager> (rocks);
		// 540 is the 500 lead plus the trigger's 40.
		At (O ("ShootPoint", O ("_obsMaster_w2", rocks)), 0, 0, 540);
		// Only newGameplay gets the StartCam intro, with a curve falling from 1 to 0.
		if (!tutorial) {
			var intro = Add<StartCam> (vr);
			intro.cameraTranform = camPos.transform;
			intro.cam = vr.transform;
			intro.camCurve = Curve (1, 0.5f, 0);
		}

		GameObject player = O ("[Player]", null, "Player");
		var control = Add<PlayerControl> (player);
		control.jumpCurve = Curve (1, 1.5f, 0);
		control.rotCurve = Curve (0, 1, 0);
		control.spRed = new Sprite { name = "red" };
		var box = Add<BoxCollider> (player);
		// The box spans y 0 to 1.1 (centre 0.55, height 1.1), with a kinematic body and no
		// gravity.
		box.isTrigger = true;
		box.center = new Vector3 (0, 0.55f, 0);
		box.size = new Vector3 (1.2f, 1.1f, 1.5f);
		var body = Add<Rigidbody> (player);
		body.isKinematic = true;
		body.useGravity = false;
		Add<PlayerFlip> (player);
		GameObject rotate = O ("RotatePlayer", player, "RotatePlayer");
		Add<BoxCollider> (rotate);
		// The path is RotatePlayer, then Seat, then Hero; the pet is RotatePlayer's next child
		// after BonusTrail.
		GameObject hero = O ("Hero", O ("Seat", rotate), "hero");
		Add<Animation> (hero);
		O ("Saddle", hero);
		Add<MeshRenderer> (O ("Body", hero));
		Add<MeshRenderer> (O ("Head", hero));
		O ("Weapon", hero);
		O ("SkillFX", hero, null, false);
		foreach (GameObject orb in Kids (O ("Orbs", hero), 4, "Orb", false))
			Add<AudioSource> (orb);
		O ("BonusTrail", rotate, null, false);
		GameObject pet = O ("Pet", rotate, "pet");
		Add<Animation> (pet);
		O ("Seat", pet);
		Add<MeshRenderer> (O ("PetBody", pet));
		O ("Mouth", pet);
		GameObject skill = O ("Skill", player);
		var sc = Add<SkillControl> (skill);
		sc.matt = Materials (2);
		// Bullet indices: 0 arrow with eight sounds, 1 shuriken, 2 strike, 3 gun trail; the Wave
		// is added under index 3 after the array is built.
		sc.bullet = new [] {
			Bullet ("Arrow 1", "arrow", 8),
			Bullet ("Shuriken 1", "shu", 1),
			Asset ("Strike", typeof(Destroy)),
			Bullet ("Trail", "gun", 1)
		};
		GameObject wave = O ("Wave", sc.bullet [3]);
		Add<Shockwave> (wave);
		Add<BoxCollider> (wave).isTrigger = true;
		sc.grunt = Clips (4);
		sc.skillSFX = Clips (20);
		var range = Add<BoxCollider> (skill);
		range.isTrigger = true;
		// A skill range 10 long.
		range.size = new Vector3 (1, 1, 10);
		Add<AudioSource> (skill);
		Add<AudioSource> (O ("SkillSound", skill));
		Add<SwordSkill> (O ("Slash", player));
		GameObject check = O ("SkillCheck", player);
		Add<CheckSkillTrigger> (check);
		var checkBox = Add<BoxCollider> (check);
		checkBox.isTrigger = true;
		// The skill check trigger is 10 wide, 5 high and 30 long.
		checkBox.size = new Vector3 (10, 5, 30);
		O ("Spare4", player);
		Add<ParticleSystem> (O ("BonusParticle", player, null, false));
		control.slidetarget = At (O ("SlideTarget", player), 0, 0, 0).transform;
		GameObject fx = O ("FX", player, "FXPlayer");
		Add<PlayerFX> (fx);
		// Ten inactive effects; Effect8 alone is active and holds twelve inactive Coin children.
		List<GameObject> effects = Kids (fx, 10, "Effect", false);
		effects [8].SetActive (true);
		Kids (effects [8], 12, "Coin", false);
		O ("Shadow", null, "Shadow");

		GameObject scene = O ("[Scene]");
		var sceneControl = Add<SceneControl> (scene);
		Add<GameplayManager> (scene);
		var status = Add<PlayerStatus> (scene);
		Add<AnimationManager> (scene);
		// Items sits under [Scene]/Sections, with its controller disabled.
		Add<ItemControl> (O ("Items", O ("Sections", scene))).enabled = false;
		sceneControl.runway = O ("Runway", scene);
		O ("Props", scene);
		O ("Scenery", scene);
		O ("Clouds", scene);
		O ("World10", scene);
		// Objects made earlier are handed to SceneControl: EndFade as Fade, the rig's Water as
		// water.
		sceneControl.Fade = fade;
		sceneControl.FxEnd = O ("FxEnd", scene, null, false);
		sceneControl.CrownCheckButton = O ("CrownCheck", canvas, null, false);
		sceneControl.water = water;
		status.cameraAnim = shake;
		// Two controllers, Shake and ShakeHigh, for the camera's shake Animator.
		status.runtimeAnimation = new [] { new RuntimeAnimatorController { name = "Shake" }, new RuntimeAnimatorController { name = "ShakeHigh" } };
		status.hitParticle = Asset ("HitFX", typeof(Destroy));
		status.hitEffect = hitEffect;
		if (tutorial)
			TutorialParts (scene, player);
	}

	static GameObject Bullet (string name, string trigger, int sounds)
	{
		// An asset moving at speed 60, with one child named by trigger that holds the trigger box,
		// a Trail, then the given number of Sound sources.
		GameObject b = Asset (name);
		Add<BasicBullet> (b).speed = 60;
		GameObject t = O (trigger, b);
		Add<BulletTrigger> (t);
		Add<BoxCollider> (t).isTrigger = true;
		O ("Trail", t);
		foreach (GameObject s in Kids (t, sounds, "Sound"))
			Add<AudioSource> (s);
		return b;
	}

	static void TutorialParts (GameObject scene, GameObject player)
	{
		GameObject t = O ("[Tutorial]");
		var set = Add<setTutorial> (t);
		set.manager = scene;
		set.player = player;
		GameObject ui = O ("TutorialUI", t);
		GameObject crowns = O ("CrownUI2", t, null, false);
		GameObject icon = O ("SkillIcon", t, null, false);
		GameObject pages = O ("Pages", t);
		var book = Add<Tutorial> (pages);
		// Three pages, the first active. Left starts inactive and Right active, and they step the
		// page by -1 and +1.
		book.tutorialPanel = Kids (pages, 3, "Page", false).ToArray ();
		book.tutorialPanel [0].SetActive (true);
		book.LeftButton = O ("Left", t, null, false);
		book.RightButton = O ("Right", t);
		Add<Button> (book.LeftButton).onClick.AddListener (() => book.SetCurrentPanel (-1));
		Add<Button> (book.RightButton).onClick.AddListener (() => book.SetCurrentPanel (1));
		for (int step = 1; step <= 5; step++) {
			// Gates sit every 60 along z, from 60 to 300, each a full-width trigger reporting its
			// step. Gate 1 has a Go button that calls moveControlTutor.startMoving. Gates 2 to 5
			// pop up an inactive panel with a Next button; step 3 is flagged crown and step 4
			// slash.
			GameObject gate = At (O ("Step" + step, t), 0, 0, 60 * step);
			var box = Add<BoxCollider> (gate);
			box.isTrigger = true;
			box.size = new Vector3 (14, 10, 2);
			Add<trackTutorials> (gate).step = step;
			if (step == 1) {
				Add<Button> (O ("GoButton", gate)).onClick.AddListener (Add<moveControlTutor> (gate).startMoving);
				continue;
			}
			var pop = Add<popUp> (gate);
			pop.tutorial = O ("Panel" + step, t, null, false);
			pop.alert = new AudioClip { name = "alert" };
			pop.ui = ui;
			Add<AudioSource> (gate);
			var next = Add<nextButton> (O ("Next", pop.tutorial));
			next.next = Add<Button> (next.gameObject);
			next.tutor = pop.tutorial;
			next.slash = step == 4;
			next.crown = step == 3;
			next.skillIcon = icon;
			next.ui = ui;
			next.uic = crowns;
		}
		// A trigger at z 400 loads the next scene behind an inactive fade.
		GameObject end = At (O ("TutorialEnd", t), 0, 0, 400);
		var endBox = Add<BoxCollider> (end);
		endBox.isTrigger = true;
		endBox.size = new Vector3 (14, 10, 2);
		var load = Add<loadScene> (end);
		load.isload = true;
		load.fadeblack = O ("TutorialFade", t, null, false);
	}

	// ---- menus ----

	static void Splash ()
	{
		GameObject logo = O ("Splash");
		Add<Splash> (logo);
		O ("Title", logo, null, false);
		// The redirect loads SelectPet after 18 seconds.
		var redirect = Add<SceneRedirector> (O ("Redirect"));
		redirect.sceneToLoad = "SelectPet";
		redirect.timeBeforeLoad = 18f;
	}

	static void PreLoad ()
	{
		// A SelectWorld with a Black panel and an inactive CrownCheck.
		GameObject loader = O ("Loader");
		var select = Add<SelectWorld> (loader);
		select.blackPanel = O ("Black", loader);
		select.crowncheck = O ("CrownCheck", loader, null, false);
		Add<AudioSource> (loader);
	}

	static void SelectPet ()
	{
		// Click calls pass EventSystem.current to the pointer event, so this scene has one.
		Add<EventSystem> (O ("EventSystem"));
		// It starts at StartPos, (0, 1, -10); LeftPos is 3 to its left.
		GameObject cam = At (O ("MenuCamera", null, "MainCamera"), 0, 1, -10);
		Add<Camera> (cam);
		var tabs = Add<Tabmenu> (cam);
		tabs.tabMenu = At (O ("TabMenu"), 0, 0, 5);
		tabs.tabFBmenu = At (O ("TabFBMenu"), 0, 0, 5);
		tabs.UI = O ("PanelUI");
		tabs.mainCamera = O ("Rig");
		tabs.startCameraPos = At (O ("StartPos"), 0, 1, -10).transform;
		tabs.LeftCameraPos = At (O ("LeftPos"), -3, 1, -10).transform;
		// Each preview point rides the panel its preview joins, and lies at (-2, 0, 0) or (2, 0, 0)
		// when that panel rests: TabFBMenu at (-15.09, 10.53, 5) on the right tabs, TabMenu at
		// (5.23, 10.53, 5) on the left ones.
		tabs.LeftPos = At (O ("PreviewLeft", tabs.tabFBmenu), 13.09f, -10.53f, -5).transform;
		tabs.RightPos = At (O ("PreviewRight", tabs.tabMenu), -3.23f, -10.53f, -5).transform;
		tabs.Pilot = Asset ("PilotPreview");
		tabs.Pet = Asset ("PetPreview");
		tabs.Global = Asset ("GlobalBoard");
		tabs.Score = Asset ("ScoreBoard");
		tabs.OriginPrefabL = Asset ("LeftFrame");
		tabs.OriginPrefabR = Asset ("RightFrame");
		tabs.logo = O ("Logo");
		tabs.slogo = At (O ("LogoStart"), 0, 3, 0).transform;
		tabs.elogo = At (O ("LogoEnd"), -4, 3, 0).transform;
		tabs.expBar = new [] { Asset ("PilotExp"), Asset ("PetExp") };
		foreach (GameObject bar in tabs.expBar)
			bar.tag = "Expbar";
		tabs.expBarPos = At (O ("ExpBarPos"), 0, -2, 0).transform;

		GameObject menu = O ("Menu");
		var manager = Add<TabManager> (menu);
		manager.leftTab = O ("LeftTab", menu);
		Add<Animator> (manager.leftTab);
		manager.rightTab = O ("RightTab", menu);
		manager.leftToggleGroup = Add<ToggleGroup> (manager.leftTab);
		manager.rightToggleGroup = Add<ToggleGroup> (manager.rightTab);
		foreach (string n in new [] { "PilotTab", "PetTab" })
			manager.leftTabToggle.Add (TabToggle (n, manager.leftTab, manager.leftToggleGroup));
		foreach (string n in new [] { "GlobalTab", "ScoreTab" })
			manager.rightTabToggle.Add (TabToggle (n, manager.rightTab, manager.rightToggleGroup));
		// GlobalTab is the default; each toggle writes its Tabmenu static flag when changed.
		manager.defaultTab = manager.rightTabToggle [0];
		manager.leftTabToggle [0].onValueChanged.AddListener (on => Tabmenu.tabpilot = on);
		manager.leftTabToggle [1].onValueChanged.AddListener (on => Tabmenu.tabpet = on);
		manager.rightTabToggle [0].onValueChanged.AddListener (on => Tabmenu.tabGB = on);
		manager.rightTabToggle [1].onValueChanged.AddListener (on => Tabmenu.tabScore = on);

		GameObject buttons = O ("Buttons");
		for (int i = 0; i < 5; i++) {
			GameObject b = O ("StateButton" + i, buttons);
			Add<StateButton> (b);
			Add<Animator> (O ("Look", b));
		}
		GameObject stage = O ("Stage");
		Add<TouchMove> (stage).MidObj = O ("Model", stage);

		GameObject music = O ("Music", null, "PlayerSub");
		Add<AudioSource> (music);
		// Three theme clips. The SFX object has two Click sources, which matches childCount 2.
		Add<ThemeSong> (music).theme = Clips (3);
		GameObject sfx = O ("sfxX", null, "SFX");
		Add<AudioSource> (sfx);
		Add<MuteThis> (sfx);
		var muteSfx = Add<MuteSFX> (sfx);
		muteSfx.childCount = 2;
		foreach (GameObject s in Kids (sfx, 2, "Click"))
			Add<AudioSource> (s);
		Add<AudioSource> (O ("UICam", null, "UICam"));

		GameObject settings = O ("Settings");
		var setting = Add<SettingController> (settings);
		setting.settingPanel = O ("SettingPanel", settings);
		setting.toggle = Add<Toggle> (O ("SettingToggle", settings));
		// Listeners are wired here to call the controller's methods.
		setting.toggle.onValueChanged.AddListener (on => setting.ToggleSettingMenu ());
		setting.MusicBGToggle = Add<Toggle> (O ("MusicToggle", setting.settingPanel));
		Add<AudioToggle> (setting.MusicBGToggle.gameObject).bgm = true;
		setting.MusicBGToggle.onValueChanged.AddListener (on => setting.SaveMusicSetting (setting.MusicBGToggle));
		setting.SFXToggle = Add<Toggle> (O ("SFXToggle", setting.settingPanel));
		Add<AudioToggle> (setting.SFXToggle.gameObject).sfx = true;
		setting.SFXToggle.onValueChanged.AddListener (on => setting.SaveSFXSetting (setting.SFXToggle));
		GameObject controls = O ("ControlPanel", setting.settingPanel);
		var controlSetting = Add<ControlSetting> (controls);
		controlSetting.vrButton = O ("VR", controls);
		controlSetting.control = Enumerable.Range (0, 4).Select (i => Add<Button> (O ("Scheme" + i, controls))).ToArray ();
		for (int i = 0; i < 4; i++) {
			// A copy of i, so each button's listener captures its own scheme, 0 to 3, rather than
			// the loop's last value.
			int scheme = i;
			controlSetting.control [i].onClick.AddListener (() => controlSetting.switchControl (scheme));
		}

		GameObject map = O ("WorldMap");
		var select = Add<SelectWorld> (map);
		// The same SelectWorld set-up as PreLoad, plus a difficulty selector; PetWorldButton loads
		// PetWorld.
		select.blackPanel = O ("Black", map);
		select.crowncheck = O ("CrownCheck", map, null, false);
		Add<AudioSource> (map);
		Add<DiffSelect> (O ("Difficulty", map));
		Add<SceneLoader> (O ("PetWorldButton")).sceneToLoad = "PetWorld";
		Add<tutorialbutton> (O ("TutorialButton"));
		Add<SwitchSelection> (O ("Switch"));
	}

	static Toggle TabToggle (string name, GameObject parent, ToggleGroup group)
	{
		var t = Add<Toggle> (O (name, parent));
		t.group = group;
		return t;
	}

	// ---- the effects demo, the pet world, the server test ----

	static void Demo ()
	{
		// One object per effect script, each given the values it reads. The skybox is set before
		// skyControl is added, and PetShadows holds fourteen inactive children.
		GameObject cam = At (O ("DemoCamera", null, "MainCamera"), 0, 2, -10);
		Add<Camera> (cam);
		Add<RotateBehaviour> (O ("Spinner")).RotationAmount = new Vector3 (0, 90, 0);
		Add<BasicRotate> (O ("ring")).dir = new Vector3 (0, 0, 45);
		Add<LookAtBehaviour> (At (O ("Watcher"), 3, 0, 0)).Target = cam.transform;
		Add<LookAtCameraBehaviour> (At (O ("Sign"), -3, 0, 0));
		Add<GlowBillboard> (At (O ("Glow"), 0, 3, 0));
		GameObject scroll = O ("Scroller");
		Add<MeshRenderer> (scroll);
		Add<ScrollBehaviour> (scroll);
		Add<Movearrow> (O ("Arrow")).speed = 0.1f;
		GameObject blink = O ("Blinker");
		O ("Revealed", blink, null, false);
		GameObject sprite = O ("Sprite", blink);
		Add<SpriteRenderer> (sprite);
		Add<FlashingSprite> (sprite);
		GameObject fly = At (O ("Firefly", O ("Swarm")), 0.5f, 0, 0);
		Add<Rigidbody> (fly).useGravity = false;
		Add<Fly> (fly);
		Add<SmoothRandomPosition> (O ("Wobbler"));
		Add<Destroy> (O ("Temporary")).time = 3f;
		Add<SelfDestroy> (O ("Cloud"));
		Add<Unload> (O ("Unloader"));
		GameObject locked = O ("Locked");
		Add<Rigidbody> (locked);
		Add<lockAxis> (O ("Lock")).player = locked;
		GameObject w10 = O ("World10");
		Add<AudioSource> (w10);
		Add<World10Control> (w10).sfx = Clips (2);
		RenderSettings.skybox = new Material ("Sky");
		Add<skyControl> (O ("SkyFade"));
		GameObject particles = O ("Sparkles");
		Add<ParticleSystem> (particles);
		Add<MeshRenderer> (particles);
		Add<OverUI> (particles);
		GameObject shadows = O ("PetShadows");
		Add<PetShadowSet> (shadows);
		Kids (shadows, 14, "Shadow", false);
		Add<PetShadow> (O ("PetShadow"));
		Add<WorldPosition> (O ("WorldPosition"));
		Add<DeviceLogOut> (O ("DeviceLogOut"));
	}

	static void PetWorldScene ()
	{
		GameObject cam = At (O ("PetCamera", null, "MainCamera"), 0, 0, -40);
		Add<Camera> (cam);
		GameObject planet = O ("Planet");
		// A planet of radius 10 that attracts the pets, with the camera 40 back.
		var attractor = Add<FauxGravityAttractor> (planet);
		var world = Add<PetWorld> (planet);
		world.theWorld = planet;
		world.layer = 1 << 8;
		Add<SphereCollider> (planet).radius = 10;
		// The rock stands on the surface, 45 degrees forward of the top.
		GameObject rock = At (O ("Rock", planet), 0, 8.13f, 8.13f);
		rock.transform.localEulerAngles = new Vector3 (45, 0, 0);
		// Layer 8 matches world.layer (1 << 8) and each pet's layerDetect.
		rock.layer = 8;
		Add<BoxCollider> (rock).size = new Vector3 (6, 3, 2);
		world.pet = new GameObject[14];
		// Each pet has its own spot, standing upright on the surface: rows of five across the top.
		for (int i = 0; i < 14; i++) {
			// i % 5 gives x of -6, -3, 0, 3 or 6, and i / 5 gives z rows of -4, 0 and 4 (five,
			// five, then four pets). Each direction is scaled to 10.5, which puts the pet 0.5
			// above the surface. FromToRotation turns its up along that direction.
			Vector3 spot = new Vector3 (3 * (i % 5) - 6, 10, 4 * (i / 5) - 4).normalized * 10.5f;
			GameObject pet = At (O ("Pet" + i, planet, "pet", false), spot.x, spot.y, spot.z);
			pet.transform.localRotation = Quaternion.FromToRotation (Vector3.up, spot);
			Add<Animation> (pet);
			Add<Rigidbody> (pet).useGravity = false;
			Add<BoxCollider> (pet);
			Add<PetAnimationState> (pet).state = PetAnimationState.State.Walk;
			Add<AiController> (pet).layerDetect = 1 << rock.layer;
			Add<FauxGravityBody> (pet).attractor = attractor;
			Kids (pet, 3, "Part");
			world.pet [i] = pet;
		}
		var feeder = Add<FeedPet> (O ("Feeder"));
		feeder.feed = Asset ("Food");
		// The food asset is tagged feed, and the feeder's world is the planet.
		feeder.feed.tag = "feed";
		feeder.world = planet.transform;
	}

	static void TestApi ()
	{
		Add<TestAPI> (O ("Test"));
		// The retry dialog starts inactive, with title and body labels, a button and an inactive
		// loading object.
		GameObject dialog = O ("RetryDialog", null, null, false);
		var retry = Add<RetryController> (dialog);
		retry.title = Label (dialog, "Title");
		retry.body = Label (dialog, "Body");
		retry.button = Add<Button> (O ("RetryButton", dialog));
		retry.loadingObject = O ("Loading", dialog, null, false);
	}
}
