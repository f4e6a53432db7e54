using UnityEngine;

/// <summary>
/// End-of-run state shared by the player, the status and the cutscene.
/// </summary>
public class GameOver : MonoBehaviour {
	public static bool clear, once, die, end, startnokey;
	public static int current_state;
}
