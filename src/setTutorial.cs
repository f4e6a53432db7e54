using UnityEngine;

/// <summary>
/// Forces a fixed pet, pilot and life pool so the tutorial runs the same for every player.
/// </summary>
public class setTutorial : MonoBehaviour {

    public GameObject manager;
    public GameObject player;

	// Use this for initialization
	void Awake () {
        // Set in Awake so components reading the current pet and pilot in Start see these values.
        GameData.CurrentPet = 13;
        GameData.CurrentPilot = 1;
	}

    void Start () {
        PlayerStatus.maxLife = 16;
        PlayerStatus.life = 16;
        manager.GetComponent<SceneControl>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

        // Life is topped up whenever it drops to 1 or below, so the player can't die in the
        // tutorial.
        if (PlayerStatus.life <= 1)
        {
            PlayerStatus.life++;
        }
	}
}
