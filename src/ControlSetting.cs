/*
 * Restores the saved control mode, falling back to 3 when none is stored, and marks it on a row of
 * buttons. switchControl stores the chosen index in PlayerPrefs under isDrag and disables only the
 * button at that index, so the current choice cannot be pressed again.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
public class ControlSetting : MonoBehaviour 
{ 
	public GameObject vrButton; 

        public Button[] control;
    void OnEnable () 
    { 
        if (PlayerPrefs.HasKey("isDrag"))
        { 
		PlayerControl.isDragControl = PlayerPrefs.GetInt("isDrag"); 
        }
        else
        {
            PlayerControl.isDragControl = 3;
        }
        switchControl(PlayerControl.isDragControl); 
 
    } 
	 
    void Update () 
    { 
        
    } 
	 
    public void switchControl(int index) 
    { 
        PlayerControl.isDragControl = index; 
        PlayerPrefs.SetInt("isDrag", PlayerControl.isDragControl); 
        for(int i=0;i<control.Length;i++){
            if(i==index)
                control[i].interactable = false;
            else
                control[i].interactable = true;
        }
    } 
}
