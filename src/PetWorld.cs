using UnityEngine;

/// <summary>
/// Loads owned pets and spins the world with touch drags.
/// </summary>
public class PetWorld : MonoBehaviour {

    //Global variables
    //Touch
    private bool Touched;
    private float delX;
    private float delY;
    private RaycastHit hit;
    //Transforms etc.
    public GameObject theWorld;
	/*******************************************
	 * Layer and other stuff modifications		*
	 * 											*
	 ******************************************/
	public LayerMask layer;
	public GameObject[] pet;

	//Main esu rotation.
	private float decelerate = 1.05f;
    private float rotationRate = 0.2f;

	// Use this for initialization
	void Start () {
		//Start loading the pet
		LoadPet ();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void FixedUpdate()
    {


        //Main rotative force for the pet proper
        if (Input.touchCount > 0)
        {

            //Single touch detection
            var touch = Input.GetTouch(0);
            // Only a moving first touch updates the deltas; otherwise the last values keep
            // applying.
            if (touch.phase == TouchPhase.Moved)
            {
                Touched = true;
                //Creating variable for easier use later
                delX = Input.GetTouch(0).deltaPosition.x;
                delY = Input.GetTouch(0).deltaPosition.y;

                //Ray to check where the touch begins
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                //Ray origin
                Vector3 origin = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                //Start detecting
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) //Detection of touch on the object
                {
                    if (Touched)
                    {
                    }
                }
            }

		}
		//Integrated touch for the worldspace*
		theWorld.transform.Rotate(delY * rotationRate * Time.deltaTime * 2, -delX * rotationRate * Time.deltaTime * 2, 0, Space.World);
        // Each step divides the deltas by decelerate, so the world slows to a stop after the
        // finger stops moving.
        delX /= decelerate; //Decelerate world
        delY /= decelerate;

    }   
	//Load pet then
	void LoadPet ()
	{
		// pet must have at least as many entries as UserData.isPet or this indexes past its end.
		for (int i = 0; i < UserData.isPet.Length; i++) 
		{
			// Saved ownership overrides the default only when a key exists for that slot.
			if (PlayerPrefs.HasKey ("isPet" + i.ToString ())) 
			{
				UserData.isPet [i] = PlayerPrefs.GetInt ("isPet" + i.ToString ());
			}

			if (UserData.isPet [i] == 1) 
			{
				pet [i].SetActive (true);
			}
		}
	}
}
