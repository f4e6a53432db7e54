/*
 * Opens a tutorial page when an object tagged RotatePlayer enters: disables player control, shows
 * the panel, hides the player's third child and the UI, and plays an alert. nextButton reverses
 * these steps.
 */
using UnityEngine;

public class popUp : MonoBehaviour {
    GameObject player;
    public GameObject tutorial;
    public AudioClip alert;
    public GameObject ui;

	// Use this for initialization
	void Awake () {
       
	}

    void Start () {

        // Muting happens only once at Start, so a later change to the SFX setting has no effect
        // here.
        if (!UserSettings.SFX)
        {
            GetComponent<AudioSource>().mute = true;
        }

        player = GameObject.Find("[Player]");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("RotatePlayer"))
        {
            player.GetComponent<PlayerControl>().enabled = false;
            tutorial.gameObject.SetActive(true);
            player.transform.GetChild(2).gameObject.SetActive(false);
            ui.SetActive(false);
            GetComponent<AudioSource>().PlayOneShot(alert);
        }
    }
}
