using UnityEngine;

/// <summary>
/// Reads the maps unlocked and the crowns won at the current difficulty for the map screen.
/// </summary>
public class UnlockMap : MonoBehaviour {
	public static bool once;
	public static int[] crown = new int[10];

	public static void SetCrown () {
		if (!once) {
			return;
		}
		once = false;
		// CutsceneControl saves "Map"+i at difficulty 1, "Map2"+i at 2 and "Map3"+i at 3.
		string key = UserData.diff == 1 ? "Map" : "Map" + UserData.diff;
		int[] map = UserData.diff == 2 ? UserData.isMap2 : UserData.diff == 3 ? UserData.isMap3 : UserData.isMap;
		for (int i = 0; i < 10; i++) {
			map[i] = PlayerPrefs.GetInt (key + i, map[i]);
			crown[i] = CrownControl.LoadCrown (i + 1);
		}
	}
}
