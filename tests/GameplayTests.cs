using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	static Transform Player { get { return GameObject.FindWithTag ("Player").transform; } }

	[Fact]
	public void HostBuildsNewGameplayAndControlComesBackAfterTheFade ()
	{
		Game.Play ("newGameplay", 0.5f);
		Assert.False (Player.GetComponent<PlayerControl> ().enabled);
		Assert.True (FlashFade.blackOut);
		Host.Run (1f);
		Assert.True (Player.GetComponent<PlayerControl> ().enabled);
		Assert.False (FlashFade.blackOut);
		Assert.True (Player.position.z > 0);
		Assert.Equal (0, StandIn.Exceptions);
	}

	[Fact]
	public void J1_WorldFourStreamsItsSectionsAndTheNextWorldFollows ()
	{
		Game.Play ("newGameplay", 3f, "0:GameplayManager.selectWorld=4", "1:[Scene].LifeSet(999)", "4:[Scene].SetSpeed(3)");
		Transform sections = GameObject.Find ("Sections").transform;
		Assert.Contains (sections.Cast<Transform> (), s => s.name == "section1(Clone)" && s.Find ("Illusion") == null);
		float z = Player.position.z;
		Host.Run (1f);
		Assert.InRange (Player.position.z - z, 35 * 1f * 1f * 2 * 0.9f, 35 * 2 * 1.1f);
		Host.Run (40f);
		Assert.True (GameplayManager.selectWorld >= 5);
		Assert.Equal (1, PlayerPrefs.GetInt ("Map4"));
		Assert.DoesNotContain (sections.Cast<Transform> ().Skip (1), s => s.position.z < Player.position.z - 110);
		Assert.All (sections.Cast<Transform> ().Skip (1), s => Assert.True (s.position.z < Player.position.z + 610));
		Assert.Equal (0, StandIn.Exceptions);
	}
}
