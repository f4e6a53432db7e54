/*
 * Puts this particle system's renderer on the "Particles" sorting layer at start.
 */
using UnityEngine;

public class OverUI: MonoBehaviour {
	
    void Start(){
		ParticleSystem p = GetComponent<ParticleSystem>();		
		p.GetComponent<Renderer>().sortingLayerName = "Particles";
    }
}
