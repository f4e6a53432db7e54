/*
 * Swings an object back and forth between z rotations of 0 and 110 degrees, one second per swing.
 * It sits 7 units above its spawn point, starts from either end at random and lasts 15 seconds.
 */
using UnityEngine; 
 
public class obstacle6_2 : MonoBehaviour 
{ 
        bool shooting; 
         
        void Start () 
        { 
                        transform.position+=new Vector3(0,7f,0); 
                        // i is 0 or 1; starting exactly on an end angle is what lets the first
                        // swing begin.
                        int i = Random.Range(0,2); 
                        if (i == 0) 
                        transform.eulerAngles = new Vector3(0,0,0); 
                        if (i == 1) 
                        transform.eulerAngles = new Vector3(0,0,110); 
                        Destroy (this.gameObject, 15f); 
        } 
         
        void Update () 
        { 
                // A new tween starts when the rotation lands on an end angle, to within a
                // hundredth of a degree.
                if (Mathf.Abs (Mathf.DeltaAngle (transform.eulerAngles.z, 0)) < 0.01f) { 
						iTween.RotateTo(this.gameObject,iTween.Hash("rotation",new Vector3(0,0,110),"time",1f,"easetype",iTween.EaseType.easeInOutQuad));
                } 

                if (Mathf.Abs (Mathf.DeltaAngle (transform.eulerAngles.z, 110)) < 0.01f) { 
						iTween.RotateTo(this.gameObject,iTween.Hash("rotation",new Vector3(0,0,0),"time",1f,"easetype",iTween.EaseType.easeInOutQuad));
                } 
        } 
}
