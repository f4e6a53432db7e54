/*
 * Tests how crown records are saved per difficulty and world in PlayerPrefs, the check that every
 * world holds five crowns, and a sprite that blinks before a sibling object appears. The crown
 * tests call PlayerPrefs.DeleteAll first, so keys left by other tests cannot change the results.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void CrownRecordIsReplacedOnlyByAHigherCountPerDifficultyAndScene ()
	{
		PlayerPrefs.DeleteAll ();
		UserData.diff = 2;
		GameplayManager.selectWorld = 4;
		PlayerStatus.currentCrown = 3;
		CrownControl.SaveCrown = 3;
		Assert.Equal (3, PlayerPrefs.GetInt ("crown28"));
		PlayerStatus.currentCrown = 2;
		CrownControl.SaveCrown = 2;
		Assert.Equal (3, CrownControl.LoadCrown (8));
		PlayerStatus.currentCrown = 5;
		CrownControl.SaveCrown = 5;
		Assert.Equal (5, CrownControl.LoadCrown (8));
		// Under difficulty 1 the same scene reads another key, which the emptied store never got,
		// so it gives 0.
		UserData.diff = 1;
		Assert.Equal (0, CrownControl.LoadCrown (8));
	}

	[Fact]
	public void CheckCrownNeedsEveryWorldAboveFour ()
	{
		PlayerPrefs.DeleteAll ();
		UserData.diff = 1;
		for (int i = 1; i <= 10; i++)
			PlayerPrefs.SetInt ("crown1" + i, 5);
		Assert.True (CrownControl.CheckCrown ());
		PlayerPrefs.SetInt ("crown17", 4);
		Assert.False (CrownControl.CheckCrown ());
	}

	[Fact]
	public void FlashingSpriteBlinksNineTimesThenShowsTheSibling ()
	{
		Game.Play ("3D_Demo", 1f);
		Assert.False (Game.Find ("Revealed").activeSelf);
		Assert.False (Game.Find ("Sprite").GetComponent<SpriteRenderer> ().enabled);
		Game.Play ("3D_Demo", 2.5f);
		Assert.True (Game.Find ("Revealed").activeSelf);
		Assert.False (Game.Find ("Sprite").GetComponent<SpriteRenderer> ().enabled);
	}
}
