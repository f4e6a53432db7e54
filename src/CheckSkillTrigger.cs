/*
 * Tallies obstacle contacts for pilot 5 when the drag-control mode is below 2.
 */
using UnityEngine;

public class CheckSkillTrigger : MonoBehaviour
{

	
	void OnTriggerEnter (Collider obj)
	{
			if(PlayerControl.isDragControl < 2 && GameData.CurrentPilot == 5 && obj.tag == "Obstacle"){
				
				TwoSideControl.countUseSkill ++;
			}
	}
	
}
