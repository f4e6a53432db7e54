using UnityEngine;

/// <summary>
/// Damage flags raised by the pilot's and the pet's attacks on the boss.
/// </summary>
public class Boss : MonoBehaviour {
	public static bool takedamage, petdamage;
}
