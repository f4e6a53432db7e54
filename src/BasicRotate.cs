using UnityEngine; 
 
public class BasicRotate : MonoBehaviour { 
 
    public Vector3 dir; 
	
	
	void Update () { 
			// Rings and obstacles turn per second; everything else turns a fixed step per frame,
			// which assumes about 60 fps.
			if(name=="ring" || tag == "Obstacle") 
			transform.Rotate(dir*Time.deltaTime); 
			else 
			transform.Rotate(dir*0.0167f); 
	} 
}
