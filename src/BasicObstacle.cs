/*
 * Drives a road obstacle that, unless doubleAct is set, wobbles smoothly around its resting spot
 * while kinematic and not yet triggered. Once the player comes within a trigger distance along z,
 * it makes a single iTween dash forward, sideways or both, and it can also spin a child around
 * itself. Start fixes its height and facing by object name, finds the player and gives it a
 * 30-second lifetime. Update removes it once the player is 25 units past it. The act flag lets a
 * dash fire only once; with doubleAct the trigger distance starts at 50, then after the first dash
 * it drops to 20 and a coroutine clears act half a second later, so a second dash can fire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BasicObstacle : MonoBehaviour
{
	
	public bool moveFww,moveSide;
	public bool orbit;
	private Vector3 orbitDir;
	/// <summary>
	/// actDistance is how far ahead of the obstacle, along z, the player must come to trigger the
	/// dash; actTime is each tween's duration in seconds.
	/// </summary>
	private float actDistance = 25f,actTime = 1f;
	private bool act;
	private Transform player;
	private Transform subItem;
	
	public bool doubleAct;
	private bool dAct;

    public float speed = 0.5f;
	/// <summary>
	/// Per-axis wobble amplitude; Start multiplies it by 1.5, so the default (1,1,0) becomes
	/// (1.5,1.5,0).
	/// </summary>
	public Vector3 range = new Vector3(1, 1, 0);
	private Vector3 position;
	private Vector3 cc;
	private Vector3 sc;

	// Use this for initialization
	void Start ()
	{
		Destroy (this.gameObject, 30f);
		
		// Every object not named Creep10_sub is turned to face back and set to y = -2; Creep8 is
		// then lifted to y = -1.
		if (name != "Creep10_sub") {
			transform.Rotate (0, 180, 0);
			transform.position = new Vector3 (transform.position.x, -2f, transform.position.z);
		}
		
		if (name == "Creep5(Clone)") {
			transform.position = new Vector3 (transform.position.x, -2f, transform.position.z);
		}
		
		if (name == "Creep8(Clone)") {
			transform.position = new Vector3 (transform.position.x, -1f, transform.position.z);
		}
		
		player = GameObject.FindWithTag ("Player").transform;
		
		range *= 1.5f;
		// The wobble is added to this stored resting position each frame, so offsets never build
		// up.
		position = transform.localPosition;
		
		if(doubleAct){
			actDistance = 50f;
		}
		
		if (orbit) {
			subItem = this.transform.GetChild (0);

            // Integer Random.Range excludes its upper bound, so r is 0 or 1 and the orbit axis is
            // up or down with even odds.
            int r = Random.Range(0, 2);

            if (r == 0)
                orbitDir = Vector3.up;
            else if (r == 1)
                orbitDir = Vector3.down;
		}
		
	}

	// Update is called once per frame
	void Update ()
	{
		if (GetComponent<Rigidbody> ().isKinematic && !act && !doubleAct) {
			sc = Vector3.Scale(SmoothRandom.GetVector3(speed), range);
			// The x offset is clamped to 0..0.5, so sideways drift only goes toward +x, while y
			// and z keep the full scaled noise.
			cc = new Vector3(Mathf.Clamp(sc.x, 0f, 0.5f), sc.y, sc.z);
			transform.localPosition = position + cc; // 	Add the random position to the original position
		}

            if (player.position.z > transform.position.z + 25f)
                Destroy(this.gameObject);

        if (doubleAct && act && !dAct) {
			dAct = true;
			actDistance = 20f;
			StartCoroutine(ReturnAct());
		}

        if (moveFww && !moveSide && !act) {
                                // Example: with the obstacle at z = 100 and actDistance 25, the
                                // dash fires once the player passes z = 75 and moves it by
                                // (0,0,10) over actTime.
                                if (player.position.z > transform.position.z - actDistance)
                                {
                                        act = true;
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                }                

        if (moveSide && !moveFww && !act)
                {
                        if (player.position.z > transform.position.z - actDistance)
                        {
                                act = true;
                                // An obstacle on an outer lane at x = ±4, however far it has
                                // floated from it, takes these branches and moves inward.
                                if (transform.position.x <= -3f)
                                {
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                                else if (transform.position.x >= 3f)
                                {
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(-2, 0, 0), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                                else
                                {
                                        int r = Random.Range(0, 2);
                                        if (r == 1)
                                                iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                        if (r == 0)
                                                iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(-2, 0, 0), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                        }
                }


        if (moveSide && moveFww && !act)
                {
                        if (player.position.z > transform.position.z - actDistance)
                        {
                                act = true;
                                // The sign of the two-unit sideways step depends on which side of
                                // the obstacle the player is on; at equal x it only moves along z.
                                if (player.position.x > transform.position.x)
                                {
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(-2, 0, 10), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                                else if (player.position.x < transform.position.x)
                                {
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(2, 0, 10), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                                else
                                {
                                        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", actTime, "easetype", iTween.EaseType.easeOutQuart, "islocal", true));
                                }
                        }
        }



        if (orbit) {
                        // The child circles the obstacle's centre at 120 degrees per second about
                        // the chosen axis.
                        subItem.RotateAround(transform.position, orbitDir, 120 * Time.deltaTime);

        }
		
	}
	
	IEnumerator ReturnAct(){
		yield return new WaitForSeconds(0.5f);
		act = false;
		
	}
	
}
