using UnityEngine;

/// <summary>
/// Removes its own GameObject a set number of seconds after it starts.
/// </summary>
public class Destroy : MonoBehaviour {

    public float time;

	// Use this for initialization
	void Awake () {
	}

    void Start()
    {
       
        // A time of 0 destroys the object at the end of the current frame.
        Destroy(gameObject, time);
    
    }
	
	// Update is called once per frame
	void Update () {

	}
}
