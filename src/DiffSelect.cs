/*
 * Sets and saves the difficulty, and has UnlockMap refresh its crown display on enable or whenever
 * the difficulty changes.
 */
using UnityEngine;

public class DiffSelect: MonoBehaviour {
    
    void OnEnable(){
        ChangeDiff();
    }    
    
    public void ChangeDiff(){
        UnlockMap.once = true;
        UnlockMap.SetCrown();
    }

    public void UpDiff(int d)
    {
        UserData.diff = d;
        PlayerPrefs.SetInt("Diff", UserData.diff);
        UnlockMap.once = true;
        ChangeDiff();
    }
	
}
