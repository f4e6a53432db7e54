using UnityEngine;

public class loadScene : MonoBehaviour {

    public GameObject fadeblack;
    public bool isload;
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Any collider entering triggers this; with isload set the scene load is requested, and the
    /// fade is shown in either case.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (isload)
        {
            Application.LoadLevel("SelectPet");
        }

        fadeblack.gameObject.SetActive(true);
    }

    public void skip()
    {
        Application.LoadLevel("SelectPet");
    }
}
