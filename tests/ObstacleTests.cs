/*
 * Plays each world of newGameplay and checks where obstacles sit relative to the player, and
 * whether they have moved, woken, fallen or been removed. It also follows world 2's rocks and a
 * hand-built double-acting obstacle. World starts a fresh run with the chosen world and a large
 * life count, and fails at once if any exception was counted. Named and PlayerZ query the live
 * scene each time they are called, so every assertion sees the state left by the most recent Play
 * or Run call, and the order of calls matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	/// <summary>
	/// Matches names exactly, so callers must include the "(Clone)" suffix where the object is a
	/// clone.
	/// </summary>
	static List<GameObject> Named (string name) { return StandIn.Objects ().Where (g => g.name == name).ToList (); }
	/// <summary>
	/// Read fresh on every use, so it reflects the frame last run rather than a cached value.
	/// </summary>
	static float PlayerZ { get { return GameObject.FindWithTag ("Player").transform.position.z; } }

	static void World (int world, float seconds)
	{
		// The number before each colon is the time in seconds at which that command runs: the
		// world is chosen at 0, and LifeSet(999) runs at 1.
		Game.Play ("newGameplay", seconds, "0:GameplayManager.selectWorld=" + world, "1:[Scene].LifeSet(999)");
		// Checked right after the run, so a world that throws fails here rather than as a puzzling
		// missing-object assertion further on.
		Assert.Equal (0, StandIn.Exceptions);
	}

	[Fact]
	public void ObstaclesOfEachWorldActNearThePlayerAndGoBehind ()
	{
		World (1, 12f);
		// No Creep1 may remain more than 26 units behind the player after 12 s.
		Assert.DoesNotContain (Named ("Creep1"), g => g.transform.position.z < PlayerZ - 26);
		// At least one Creep1, up to 20 units ahead, must have left x = -4 by more than 1 unit.
		// For example, x = -2.5 gives |-2.5 + 4| = 1.5, which passes.
		Assert.Contains (Named ("Creep1"), g => g.transform.position.z < PlayerZ + 20 && Mathf.Abs (g.transform.position.x + 4) > 1f);
		// Those that only move sideways, however far they floated, move inward from the outer lane.
		var passed = new List<float> ();
		// Sixty quarter-second steps add 15 s of play, sampling each sideways-only Creep1 (moveFww
		// false) that is less than 10 units ahead.
		for (int i = 0; i < 60; i++) {
			Host.Run (0.25f);
			passed.AddRange (Named ("Creep1").Where (g => !g.GetComponent<BasicObstacle> ().moveFww && g.transform.position.z < PlayerZ + 10).Select (g => g.transform.position.x));
		}
		// Requiring more than five samples stops the range check below from passing on an empty
		// list; the message prints every sampled x.
		Assert.True (passed.Count > 5, string.Join (" ", passed));
		Assert.All (passed, x => Assert.InRange (x, -3f, -1.4f));

		World (3, 12f);
		// A Ribs object passes when at least two of its direct children are active.
		Assert.Contains (Named ("Ribs"), r => r.transform.Cast<Transform> ().Count (t => t.gameObject.activeSelf) >= 2);
		// A tooth counts as loose once its Rigidbody is no longer kinematic.
		Assert.Contains (Named ("Tooth1").Concat (Named ("Tooth2")), t => !t.GetComponent<Rigidbody> ().isKinematic);
		Assert.Contains (Named ("RisingRib"), r => r.transform.position.y > -8f);

		World (5, 12f);
		Assert.Contains (Named ("Pillar2").Concat (Named ("Pillar1")), p => p.activeSelf && p.transform.position.y > -14f);
		// Builds a five-digit string from the active flags of the first five children. Children 1
		// and 2 active gives "01100" and children 2 and 3 give "00110"; only those two pass.
		Assert.Contains (Named ("section4(Clone)"), s => new [] { "01100", "00110" }.Contains (string.Concat (Enumerable.Range (0, 5).Select (i => s.transform.GetChild (i).gameObject.activeSelf ? 1 : 0))));

		World (6, 12f);
		Assert.Contains (Named ("obj_08"), i => i.GetComponent<MeshRenderer> ().enabled && i.transform.position.y < 40f);
		Assert.Contains (Named ("section4(Clone)"), s => s.transform.parent == null);
		// eulerAngles.z is always reported in 0..360, so a small negative tilt reads near 359 and
		// falls outside the 1..109 window.
		Assert.Contains (Named ("Swing"), s => s.transform.eulerAngles.z > 1f && s.transform.eulerAngles.z < 109f);

		World (8, 12f);
		Assert.Contains (Named ("Riser"), r => r.transform.position.y > -7f);
		// A root-level Chaser must trail the player by 6.5 units, give or take 1. With the player
		// at z 500, it must sit between 492.5 and 494.5.
		Assert.Contains (Named ("Chaser"), c => c.transform.parent == null && Mathf.Abs (c.transform.position.z - (PlayerZ - 6.5f)) < 1f);

		World (9, 13f);
		Assert.Contains (Named ("Laser"), l => l.transform.GetChild (0).gameObject.activeSelf && l.transform.position.y < 30f);
		Assert.Contains (Named ("obs9_1"), o => o.activeInHierarchy && Mathf.Abs (o.transform.position.y - GameObject.FindWithTag ("Player").transform.position.y) < 0.5f);

		World (10, 14f);
		// The always-true predicate only requires at least one Debris clone to exist.
		Assert.Contains (Named ("Debris(Clone)"), d => true);
		Assert.True (Named ("Piece0").Concat (Named ("Piece1")).Concat (Named ("Piece2")).Concat (Named ("Piece3")).Count (p => p.activeSelf) >= 1);
	}

	// Notes how far from the player, across the lanes, each rock that touches it is.
	class RockHits : MonoBehaviour
	{
		/// <summary>
		/// One entry per rock hit, as rock x minus player x. A rock at 1.5 hitting a player at 2
		/// records -0.5.
		/// </summary>
		public List<float> offsets = new List<float> ();
		void OnTriggerEnter (Collider c) { if (c.name == "obs_w2Rock(Clone)") offsets.Add (c.transform.position.x - transform.position.x); }
	}

	// Runs frames and notes when each rock appears, whether a launched one is ahead of the player,
	// and whether one bounced on the floor (its dust).
	static List<float> Rocks (float seconds, out bool ahead, out bool dust)
	{
		// Maps each rock to the Time.time of the first step it was seen, so each distinct rock is
		// timed once however long it lives.
		var spawned = new Dictionary<GameObject, float> ();
		ahead = dust = false;
		for (float t = 0; t < seconds; t += 0.1f) {
			Host.Run (0.1f);
			foreach (GameObject r in Named ("obs_w2Rock(Clone)")) {
				if (!spawned.ContainsKey (r))
					spawned [r] = Time.time;
				// A rock counts as launched once it is not kinematic; ahead only latches to true
				// and is never cleared.
				ahead |= !r.GetComponent<Rigidbody> ().isKinematic && r.transform.position.z > PlayerZ;
			}
			dust |= Named ("Dust(Clone)").Count > 0;
		}
		// Returns one first-seen time per rock, in ascending order.
		return spawned.Values.OrderBy (t => t).ToList ();
	}

	[Fact]
	public void RocksLaunchBehindThePlayerOvertakeItAndBounceOnTheFloor ()
	{
		World (2, 11f);
		// Attached only after the 11 s warm-up, so only hits from here on are recorded.
		var hits = GameObject.FindWithTag ("Player").AddComponent<RockHits> ();
		bool ahead, dust;
		Assert.NotEmpty (Rocks (25f, out ahead, out dust));
		Assert.True (ahead);
		Assert.True (dust);
		Assert.NotEmpty (hits.offsets);
		// Every recorded hit must land within 1 unit of the player's x.
		Assert.All (hits.offsets, x => Assert.InRange (x, -1f, 1f));
		// Its fields are static: one manager keeps one rock at a time, two seconds apart.
		Assert.Single (StandIn.Objects (), g => g.GetComponent<obstacleManager> () != null);
	}

	[Fact]
	public void IllusionRevealsItsTrueForm ()
	{
		World (4, 15f);
		Assert.Contains (Named ("TrueForm"), t => t.activeSelf);
		Assert.Contains (Named ("Illusion"), i => !i.transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void DoubleActObstacleMovesTwice ()
	{
		// Only 0.1 s is played before the creep is built by hand, with doubleAct and moveFww set
		// before its first frame.
		Game.Play ("newGameplay", 0.1f);
		GameObject creep = new GameObject ("Creep");
		creep.transform.position = new Vector3 (0, 0, 100);
		creep.AddComponent<Rigidbody> ().isKinematic = true;
		var obstacle = creep.AddComponent<BasicObstacle> ();
		obstacle.doubleAct = true;
		obstacle.moveFww = true;
		Host.Run (0.1f);
		// Moving the player to z 55 leaves it 45 units short of the creep; the checks below expect
		// this to start the creep moving.
		GameObject.FindWithTag ("Player").transform.position = new Vector3 (0, 0, 55);
		Host.Run (0.3f);
		// After 0.3 s, the creep must have come 3 to 10 units toward the player.
		Assert.InRange (creep.transform.position.z, 90f, 97f);
		Host.Run (2f);
		// After 2 s more, it must be at 80..85, past the first move, which shows the second act.
		Assert.InRange (creep.transform.position.z, 80f, 85f);
	}
}
