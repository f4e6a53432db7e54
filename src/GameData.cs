using UnityEngine;

/// <summary>
/// The pet and pilot in play and their display names.
/// </summary>
public class GameData {
	public static int CurrentPet, CurrentPilot, SelectPet, SelectPilot, key;
	public static string[] Pet = {"Pet0","Pet1","Pet2","Pet3","Pet4","Pet5","Pet6","Pet7","Pet8","Pet9","Pet10","Pet11","Pet12","Pet13"};
	public static string[] Pilot = {"Pilot0","Pilot1","Pilot2","Pilot3","Pilot4","Pilot5","Pilot6","Pilot7","Pilot8"};
}
