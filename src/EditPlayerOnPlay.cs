using UnityEngine;

/// <summary>
/// hasEgg is -1 unless an egg is carried; only -1 lets the world-boundary cutscene run.
/// </summary>
public class EditPlayerOnPlay : MonoBehaviour {
	public static int hasEgg = -1;
}
