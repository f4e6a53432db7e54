using UnityEngine;

/// <summary>
/// The player's progress: difficulty, unlocked maps per difficulty, owned pets and the pilot and
/// pet stats.
/// </summary>
public class UserData {
	public class PilotData {
		public float[] m_baselevelskill = {3,0,0};
		public float[] m_levelskill = {0,0,0};
		public int m_levelpilot = 1;
	}

	public class PetData {
		// [1] speed in percent, [2] turn; 80 gives PlayerControl's turn of 30.
		public float[] m_status = {100,100,80};
	}

	public static int diff = 1;
	public static int[] isMap = new int[10], isMap2 = new int[10], isMap3 = new int[10];
	public static int[] isPet = new int[14];
	public static PilotData[] pilotdata = New<PilotData> (9);
	public static PetData[] petdata = New<PetData> (14);

	static T[] New<T> (int count) where T : new() {
		T[] list = new T[count];
		for (int i = 0; i < count; i++) {
			list[i] = new T ();
		}
		return list;
	}
}
