/*
 * Keeps count as a static float that any code reads without an instance.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {
	public static float count;
}
