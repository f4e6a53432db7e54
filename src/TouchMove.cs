/*
 * Spins MidObj about its Y axis while the left mouse button is held, at a rate set by the
 * horizontal distance from the press point. When SwitchSelection.fullscreen is false, only presses
 * and drags in the left 57% of the screen count.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour {
	public GameObject MidObj;
	public float speed = 0.1f;
	Vector2 firstClick = Vector2.zero, secondClick = Vector2.zero;
	
	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
			if(SwitchSelection.fullscreen == true)
			{
				firstClick = Input.mousePosition;
			}
			else
			{
				// On a 1000 px wide screen only x below 570 counts.
				if(Input.mousePosition.x<0.57*Screen.width)
				{
					firstClick = Input.mousePosition;
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			if(SwitchSelection.fullscreen == true)
			{
				secondClick = Input.mousePosition;
				// The turn uses the distance from the press point, not each frame's motion. Held
				// 200 px right of the press at 60 fps, MidObj turns about +3.3 degrees per frame
				// and keeps spinning while the mouse stays still.
				MidObj.transform.Rotate(new Vector3(0,-(firstClick.x-secondClick.x)*Time.deltaTime,0));
			}
			else
			{
				if(Input.mousePosition.x<0.57*Screen.width)
				{
					secondClick = Input.mousePosition;
					MidObj.transform.Rotate(new Vector3(0,-(firstClick.x-secondClick.x)*Time.deltaTime,0));
				}
			}
		}

	}
}
