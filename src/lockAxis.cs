using UnityEngine;

/// <summary>
/// Pins the player in place and rotation every frame while this component is enabled.
/// </summary>
public class lockAxis : MonoBehaviour {

    public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Reapplied each frame so anything that loosens the constraints is overridden again.
        player.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition);
	}

    void OnTriggerEnter(Collider other)
    {

    }
}
