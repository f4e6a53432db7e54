using UnityEngine;

/// <summary>
/// Music and sound effect choices, on by default and kept in PlayerPrefs.
/// </summary>
public class UserSettings {
	public static bool MusicBG {
		get { return PlayerPrefs.GetInt ("MusicBG", 1) == 1; }
		set { PlayerPrefs.SetInt ("MusicBG", value ? 1 : 0); }
	}

	public static bool SFX {
		get { return PlayerPrefs.GetInt ("SFX", 1) == 1; }
		set { PlayerPrefs.SetInt ("SFX", value ? 1 : 0); }
	}
}
