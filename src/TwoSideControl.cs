/*
 * Keeps countUseSkill as a static int that any code reads without an instance.
 */
using UnityEngine;

public class TwoSideControl : MonoBehaviour {
	public static int countUseSkill;
}
