/*
 * Tints this renderer's second material with the colour set for the current 1-based world.
 */
using UnityEngine;


public class CrownColor : MonoBehaviour {

    public Color[] cColor = new Color[10];

    void Start()
    {
        GetComponent<Renderer>().materials[1].color = cColor[GameplayManager.selectWorld - 1];
    }
   
	
	
}
