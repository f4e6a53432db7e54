/*
 * Stops player movement when an object tagged RotatePlayer enters: both shared PlayerStatus speeds
 * drop to 0 and the player's PlayerControl is enabled; the public startMoving sets both back to 1.
 */
using UnityEngine;

public class moveControlTutor : MonoBehaviour {

    GameObject player;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("[Player]");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void stopMoving()
    {
        PlayerStatus.baseSpeed = 0;
        PlayerStatus.speed = 0;
    }

    public void startMoving()
    {
        PlayerStatus.baseSpeed = 1;
        PlayerStatus.speed = 1;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("RotatePlayer"))
        {
            stopMoving();
            player.GetComponent<PlayerControl>().enabled = true;
        }
    }
}
