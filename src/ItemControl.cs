using UnityEngine;

/// <summary>
/// Item patterns of the bonus flight: rows of the five lanes, "a" and "g" spawn an item, a "z" in
/// column 0 ends the pattern. Row 0 is never spawned. All have five rows, since BonusControl keeps
/// its row count from one flight to the next.
/// </summary>
public class ItemControl : MonoBehaviour {
	public static int changeSet;
	public static string[,] itemA = {
		{"-","-","-","-","-"},
		{"a","-","a","-","a"},
		{"-","a","-","a","-"},
		{"g","-","-","-","g"},
		{"z","-","-","-","-"}};
	public static string[,] itemB = {
		{"-","-","-","-","-"},
		{"-","-","a","-","-"},
		{"-","a","g","a","-"},
		{"a","-","-","-","a"},
		{"z","-","-","-","-"}};
	public static string[,] itemC = {
		{"-","-","-","-","-"},
		{"a","a","a","a","a"},
		{"-","-","g","-","-"},
		{"-","a","-","a","-"},
		{"z","-","-","-","-"}};
}
