/*
 * Closes a tutorial page on a button click: restores player control, hides the panel, shows the UI
 * and, depending on the crown and slash flags, extra UI or the skill icon with reset cooldowns.
 */
using UnityEngine;
using UnityEngine.UI;

public class nextButton : MonoBehaviour {

    public Button next;
    public GameObject tutor;
    GameObject player;
    public bool slash, crown;
    public GameObject skillIcon;
    public GameObject ui,uic;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("[Player]");
        next.onClick.AddListener(() => { nextPage(); });
	}
	
	// Update is called once per frame
	void Update () {
	}

    void nextPage()
    {
        player.GetComponent<PlayerControl>().enabled = true;
        tutor.gameObject.SetActive(false);
        ui.SetActive(true);

        if (crown)
        {
            uic.SetActive(true);
        }

        if (slash)
        {
            skillIcon.gameObject.SetActive(true);
            // Child index 2 is the same one popUp hides, so the player's child order matters.
            player.transform.GetChild(2).gameObject.SetActive(true);
            SkillControl.cd = 0;
            SkillControl.skillCD[1] = 6;
        }
    }
}
