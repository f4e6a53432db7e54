using UnityEngine;

/// <summary>
/// Coin values per pickup: silver 1, gold 5.
/// </summary>
public class Database : MonoBehaviour {
	public static int silverCoinAmount=1;
	public static int goldCoinAmount =5;
}
