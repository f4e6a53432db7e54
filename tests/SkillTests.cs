/*
 * Checks the bonus flight and the pilot skills, either by playing newGameplay with timed commands
 * or by sending OnTriggerEnter straight to skill objects, then reading the state they change.
 * BonusTests cover flights started by bonus points or keys, plus the item pattern tables.
 * SkillTests cover cooldowns, shields, orbs, throws and pushes per pilot, and SkillEffectTests
 * cover the shockwave, slash and range counter. Much of the checked state is static, such as
 * SkillControl.cd, ult8C, ninjaC and PlayerStatus.life, so tests set it just before the event they
 * probe.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests
{
	[Fact]
	public void FiveBonusPointsLiftThePilotAndSpawnItemRowsUntilTheFlightEnds ()
	{
		// bonusP becomes 5 at 13 s and play stops at 15.5 s, giving the flight 2.5 s to lift the
		// pilot.
		Game.Play ("newGameplay", 15.5f, "1:[Scene].LifeSet(99)", "13:PlayerStatus.bonusP=5");
		Transform rotate = GameObject.FindWithTag ("RotatePlayer").transform;
		// Compared to one decimal place, so 24.96 rounds to 25.0 and passes, while 24.9 fails.
		Assert.Equal (25f, rotate.localPosition.y, 1);
		Assert.True (PlayerControl.bonus);
		Assert.Equal ("BonusBGM", AudioManager.BGMp2.clip.name);
		Assert.True (SkyBonusControl.changing || RenderSettings.skybox != null);
		Assert.Equal (25.55f, GameObject.FindWithTag ("Player").GetComponent<BoxCollider> ().center.y, 2);
		GameObject[] items = StandIn.Objects ().Where (g => g.name == "Coin(Clone)" || g.name == "Gem(Clone)").ToArray ();
		Assert.NotEmpty (items);
		// Rounding to three places first lets float noise such as 1.9999 match the column 2; items
		// must sit in one of the five columns from -4 to 4.
		Assert.All (items, i => Assert.Contains ((float)System.Math.Round (i.transform.position.x, 3), new [] { -4f, -2f, 0f, 2f, 4f }));
		Assert.All (items, i => Assert.Equal (25f, i.transform.position.y, 1));
		float z = items [0].transform.position.z;
		Host.Run (1f);
		// One second later the first item must be 12 units further toward negative z, so items
		// travel at 12 units per second.
		Assert.Equal (z - 12, items [0].transform.position.z, 1);
		// After 21.5 s more the flight is over: the pilot is back at height 0, the seventh camera
		// child is hidden and the player collider is on again.
		Host.Run (21.5f);
		Assert.False (PlayerControl.bonus);
		Assert.Equal (0f, rotate.localPosition.y, 1);
		Assert.False (GameObject.FindWithTag ("MasterCamera").transform.GetChild (6).gameObject.activeSelf);
		Assert.True (GameObject.FindWithTag ("Player").GetComponent<Collider> ().enabled);
	}

	[Fact]
	public void KeysStartAndEndTheFlight ()
	{
		// Pressing S at 12 s starts the flight with no bonus points.
		Game.Play ("newGameplay", 14f, "1:[Scene].LifeSet(99)", "12:key=S");
		Assert.True (PlayerControl.bonus);
		// Restarts the scene with S at 12 s and D at 14 s; at 14.5 s the flight has ended, yet the
		// player collider is still off.
		Host.Start ("newGameplay", "1:[Scene].LifeSet(99)", "12:key=S", "14:key=D");
		Host.Run (14.5f);
		Assert.False (PlayerControl.bonus);
		Assert.False (GameObject.FindWithTag ("Player").GetComponent<Collider> ().enabled);
	}

	[Fact]
	public void PatternsEndAtZAndNeverSpawnRowZero ()
	{
		// Each table must end with a row whose first cell is "z", have as many rows as itemA, and
		// hold no "a" anywhere in row 0.
		foreach (string[,] pattern in new [] { ItemControl.itemA, ItemControl.itemB, ItemControl.itemC }) {
			Assert.Equal ("z", pattern [pattern.GetLength (0) - 1, 0]);
			Assert.Equal (ItemControl.itemA.GetLength (0), pattern.GetLength (0));
			Assert.All (Enumerable.Range (0, 5), i => Assert.NotEqual ("a", pattern [0, i]));
		}
		Game.Play ("newGameplay", 13.3f, "1:[Scene].LifeSet(99)", "12:key=S");
		// After 1.3 s of a key-started flight, no BasicBullet clone may sit beyond z 2000.
		Assert.Equal (0, StandIn.Objects ().Count (g => g.name.EndsWith ("(Clone)") && g.GetComponent<BasicBullet> () != null && g.transform.position.z > 2000));
	}
}

public class SkillTests
{
	static Transform Hero { get { return GameObject.FindWithTag ("hero").transform; } }

	[Fact]
	public void WindPilotShieldsOnItsCooldownAfterTheSkillsWake ()
	{
		// The first obstacle met starts the cooldown, which counts only once the skills wake at 24 s.
		Game.Play ("newGameplay", 23f, "0:GameData.CurrentPilot=3", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		// At 23 s the cooldown has been set by the first obstacle but has not yet started
		// counting.
		Assert.Equal (22.5f, SkillControl.cd);
		// Counting from 24 s, the 22.5 s run out at 46.5 s, so at 45 s there is still no shield,
		// and at 47 s there is.
		Host.Run (22f);
		Assert.False (PlayerStatus.shield);
		Host.Run (2f);
		Assert.True (PlayerStatus.shield);
		Assert.Equal ("mat1", Hero.GetChild (1).GetComponent<Renderer> ().material.name);
		// Raising the shield refills the cooldown to above 15.
		Assert.True (SkillControl.cd > 15f);
		Host.Run (5.5f);
		// Five and a half seconds after the shield rose, the hero's material is back to mat0.
		Assert.Equal ("mat0", Hero.GetChild (1).GetComponent<Renderer> ().material.name);
	}

	[Fact]
	public void LaserPilotFiresOrbsAndStrikesThatRemoveObstacles ()
	{
		Game.Play ("newGameplay", 25f, "0:GameData.CurrentPilot=7", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		// At 25 s the laser pilot has hero child 4 on and a Strike clone present; 6 s later child
		// 4 is off and the post-attack animation is named.
		Assert.True (Hero.GetChild (4).gameObject.activeSelf);
		Assert.Contains (StandIn.Objects (), g => g.name == "Strike(Clone)");
		Host.Run (6f);
		Assert.False (Hero.GetChild (4).gameObject.activeSelf);
		Assert.Equal ("Post_ATK_L", AnimationManager.atkAnimaton);
	}

	[Fact]
	public void NinjaThrowsOnHitsAndEveryFifthIsAVolley ()
	{
		Game.Play ("newGameplay", 25f, "0:GameData.CurrentPilot=8", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		var skill = GameObject.Find ("Skill").GetComponent<SkillControl> ();
		// Turning off SceneControl and destroying every obstacle and old shuriken means only the
		// rocks sent by hand below can cause throws.
		GameObject.Find ("[Scene]").GetComponent<SceneControl> ().enabled = false;
		foreach (GameObject old in StandIn.Objects ().Where (g => g.tag == "Obstacle" || g.name == "Shuriken 1(Clone)").ToList ())
			Object.Destroy (old);
		Host.Run (3f);
		// With ninjaC 1 and ult8C 3, one hit leaves the counters at 0 and 2 and throws exactly one
		// shuriken.
		SkillControl.ninjaC = 1;
		SkillControl.ult8C = 3;
		skill.gameObject.SendMessage ("OnTriggerEnter", Rock ());
		Assert.Equal (2, SkillControl.ult8C);
		Assert.Equal (0, SkillControl.ninjaC);
		Assert.Single (StandIn.Objects (), g => g.name == "Shuriken 1(Clone)");
		// A second hit sent at once must leave ult8C at 2.
		skill.gameObject.SendMessage ("OnTriggerEnter", Rock ());
		Assert.Equal (2, SkillControl.ult8C);
		Host.Run (3f);
		SkillControl.ninjaC = 1;
		// With ult8C at 1, the next hit is the fifth: after 1.2 s the counter is back at 5 and
		// nine shuriken clones exist.
		SkillControl.ult8C = 1;
		skill.gameObject.SendMessage ("OnTriggerEnter", Rock ());
		Host.Run (1.2f);
		Assert.Equal (5, SkillControl.ult8C);
		Assert.Equal (9, StandIn.Objects ().Count (g => g.name == "Shuriken 1(Clone)"));
	}

	/// <summary>
	/// Returns the BoxCollider of a kinematic, Obstacle-tagged object, ready to pass to
	/// OnTriggerEnter.
	/// </summary>
	static Collider Rock ()
	{
		GameObject rock = new GameObject ("Rock");
		rock.tag = "Obstacle";
		rock.AddComponent<Rigidbody> ().isKinematic = true;
		return rock.AddComponent<BoxCollider> ();
	}

	[Fact]
	public void CooldownGrowsFivePercentPerMissingLevel ()
	{
		UserData.pilotdata [4].m_levelskill [1] = 5;
		Game.Play ("newGameplay", 0.1f, "0:GameData.CurrentPilot=4");
		// At skill level 5 the base cooldown is 13.
		Assert.Equal (13f, SkillControl.skillCD [4], 2);
		UserData.pilotdata [4].m_levelskill [1] = 0;
		Game.Play ("newGameplay", 0.1f, "0:GameData.CurrentPilot=4");
		// Level 0 is five levels short at 5% each, so 13 × 1.25 = 16.25.
		Assert.Equal (16.25f, SkillControl.skillCD [4], 2);
		Game.Play ("newGameplay", 0.1f, "0:GameData.CurrentPilot=4");
		// A repeat run must give 16.25 again, not grow from the previous run's value.
		Assert.Equal (16.25f, SkillControl.skillCD [4], 2);
	}

	[Fact]
	public void TPushesKnockObstaclesAwayAndEverySecondPushRegens ()
	{
		Game.Play ("newGameplay", 25f, "0:GameData.CurrentPilot=5", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		var skill = GameObject.Find ("Skill").GetComponent<SkillControl> ();
		GameObject a = new GameObject ("Rock");
		a.tag = "Obstacle";
		a.AddComponent<BoxCollider> ();
		Rigidbody body = a.AddComponent<Rigidbody> ();
		body.isKinematic = true;
		// Life 1, invisibility on and cd 0 prepare the first push.
		PlayerStatus.life = 1;
		PlayerStatus.ActiveInvis (true);
		SkillControl.cd = 0;
		skill.gameObject.SendMessage ("OnTriggerEnter", a.GetComponent<Collider> ());
		Host.Run (0.2f);
		Assert.False (body.isKinematic);
		Assert.False (a.GetComponent<Collider> ().enabled);
		// After 0.2 s the rock is loose, its collider is off and it moves faster than 10 units per
		// second.
		Assert.True (body.velocity.magnitude > 10);
		SkillControl.cd = 0;
		GameObject b = new GameObject ("Rock2");
		b.tag = "Obstacle";
		b.AddComponent<BoxCollider> ();
		b.AddComponent<Rigidbody> ().isKinematic = true;
		skill.gameObject.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
		Host.Run (0.6f);
		// The second push takes life from 1 to 2, showing that every second push regenerates one
		// life.
		Assert.Equal (2, PlayerStatus.life);
		// Under a blast, a sub-part pushes its parent's body.
		Rigidbody parent = new GameObject ("obs5_1").AddComponent<Rigidbody> ();
		parent.isKinematic = true;
		GameObject sub = new GameObject ("obs5_1_sub");
		sub.tag = "Obstacle";
		sub.transform.parent = parent.transform;
		PlayerStatus.blastTime = 1f;
		// The sub-part carries only a collider, so the hit must reach the parent's Rigidbody; the
		// exception count confirms it does so without throwing.
		skill.gameObject.SendMessage ("OnTriggerEnter", sub.AddComponent<BoxCollider> ());
		Host.Run (0.1f);
		Assert.False (parent.isKinematic);
		Assert.Equal (0, StandIn.Exceptions);
	}

	[Fact]
	public void ShurikenKnocksThreeObstaclesThenGoes ()
	{
		Game.Play ("newGameplay", 0.1f);
		// The whole check runs once with sound effects on and once with them off.
		foreach (bool sfx in new [] { true, false }) {
			UserSettings.SFX = sfx;
			GameObject shot = Object.Instantiate ((GameObject)GameObject.Find ("Skill").GetComponent<SkillControl> ().bullet [1]);
			GameObject shu = shot.transform.GetChild (0).gameObject;
			for (int i = 0; i < 3; i++) {
				GameObject o = new GameObject ("Rock" + i);
				o.tag = "Obstacle";
				o.AddComponent<BoxCollider> ();
				o.AddComponent<Rigidbody> ().isKinematic = true;
				shu.SendMessage ("OnTriggerEnter", o.GetComponent<Collider> ());
				// Each of the three hits frees its rock, and after the third the shuriken's
				// collider is off.
				Assert.False (o.GetComponent<Rigidbody> ().isKinematic);
			}
			Assert.False (shu.GetComponent<Collider> ().enabled);
		}
		GameObject boss = new GameObject ("Boss");
		boss.tag = "Obstacle";
		// Cleared first, so only the arrow's hit on the Boss object can set it.
		Boss.takedamage = false;
		GameObject arrow = Object.Instantiate ((GameObject)GameObject.Find ("Skill").GetComponent<SkillControl> ().bullet [0]);
		arrow.transform.GetChild (0).gameObject.SendMessage ("OnTriggerEnter", boss.AddComponent<BoxCollider> ());
		Assert.True (Boss.takedamage);
	}
}

public class SkillEffectTests
{
	[Fact]
	public void ShockwaveGrowsKnocksObstaclesAndGoes ()
	{
		Game.Play ("newGameplay", 0.1f);
		GameObject trail = Object.Instantiate ((GameObject)GameObject.Find ("Skill").GetComponent<SkillControl> ().bullet [3]);
		// BasicBullet is disabled so the trail stays in place while its wave grows toward the rock
		// 20 units ahead.
		trail.GetComponent<BasicBullet> ().enabled = false;
		GameObject rock = new GameObject ("Rock");
		rock.tag = "Obstacle";
		rock.transform.position = trail.transform.position + new Vector3 (0, 0, 20);
		rock.AddComponent<BoxCollider> ();
		rock.AddComponent<Rigidbody> ().isKinematic = true;
		Host.Run (0.75f);
		// By 0.75 s the wave's x scale must be between 140 and 160, and the rock must be loose.
		Assert.InRange (trail.transform.Find ("Wave").localScale.x, 140f, 160f);
		Assert.False (rock.GetComponent<Rigidbody> ().isKinematic);
		Host.Run (0.8f);
		// Unity overloads == so that a destroyed object compares equal to null; the trail is gone
		// by 1.55 s.
		Assert.True (trail == null);
	}

	[Fact]
	public void SlashRestartsAtThePlayerAndFliesBack ()
	{
		Game.Play ("newGameplay", 0.5f);
		Transform slash = GameObject.Find ("Slash").transform;
		// At 0.5 s the slash is more than 30 units back in local z, and toggling it off and on
		// returns it to the local origin.
		Assert.True (slash.localPosition.z < -30f);
		slash.gameObject.SetActive (false);
		slash.gameObject.SetActive (true);
		Assert.Equal (Vector3.zero, slash.localPosition);
	}

	[Fact]
	public void PilotFiveCountsObstaclesEnteringItsRange ()
	{
		// The counter is static, so it is zeroed first. A pilot 5 run must raise it, and the pilot
		// 4 run after it must leave it unchanged.
		TwoSideControl.countUseSkill = 0;
		Game.Play ("newGameplay", 12f, "0:GameData.CurrentPilot=5", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		Assert.True (TwoSideControl.countUseSkill > 0);
		int count = TwoSideControl.countUseSkill;
		Game.Play ("newGameplay", 12f, "0:GameData.CurrentPilot=4", "0:PlayerControl.isDragControl=1", "1:[Scene].LifeSet(99)");
		Assert.Equal (count, TwoSideControl.countUseSkill);
	}
}
