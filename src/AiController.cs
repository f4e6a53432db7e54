/*
 * Steers a wandering agent each physics step: five rays fanned around its forward axis adjust a
 * running speed and a steering value, and Move turns these into direct translation and yaw of the
 * transform. Fields carry results between calls, so the rays must run before Move. The
 * PetAnimationState on the same object gates motion: Walk moves and turns, Idle stops it.
 */
using UnityEngine;

public class AiController : MonoBehaviour {
	public LayerMask layerDetect;
	public float rayDistance = 15;
	public float axisTight = 10;
	public float axisWide = 15;
	public float maxSpeed = 1.5f;
	public float maxRotateSpeed = 20;
	
	/// <summary>
	/// Accumulates across steps and is clamped only in Walk, so the starting 20 drops to maxSpeed
	/// on the first Walk step.
	/// </summary>
	private float speed = 20;
	private float rotate = 0;
	private float tempRotate = 0;
	private float rotateSpeed = 0;
	private float timeRandom = 3;
	private GameObject feed;
	private Rigidbody rigid;
	private bool seeFeed  = false;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent <Rigidbody> ();
	}


	void FixedUpdate () {
		FindFeed ();
		RayCasting ();
		Move ();
    }

	void RayCasting ()
	{
		RaycastHit hit;
		// Each ray starts 0.5 below the position along world Y and is rotated about transform.up
		// by 0, ±axisTight or ±axisWide degrees.
		Vector3 fwd = transform.TransformDirection (new Vector3(0, 0, 1));

		float rotateCount = 0;
		float rotateCountMinus = 0;
		float rotateWide = 0;
		float rotateWideMinus = 0;

		//test1
		Debug.DrawRay(transform.position - new Vector3(0, 0.5f, 0), Quaternion.AngleAxis(0, transform.up) * fwd * rayDistance, Color.green);
		// A center hit costs 1 and every clear ray adds 1, so with all five rays clear speed rises
		// by 5 before Move clamps it.
		if (Physics.Raycast (transform.position - new Vector3(0,0.5f,0), Quaternion.AngleAxis(0, transform.up) * fwd, out hit, rayDistance, layerDetect)) {
			Debug.DrawRay(transform.position - new Vector3(0, 0.5f, 0), Quaternion.AngleAxis(0, transform.up) * fwd * rayDistance, Color.red);
			speed--;
		} else {
			speed++;
		}

		//test2
		Debug.DrawRay(transform.position - new Vector3(0,0.5f,0), Quaternion.AngleAxis(axisTight, transform.up) * fwd *rayDistance, Color.green);
		// Positive angles lie right of forward, so right-side hits push steering negative, turning
		// left, and left-side hits push it positive.
		if (Physics.Raycast (transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(axisTight, transform.up) * fwd, out hit, rayDistance, layerDetect)) {
			Debug.DrawRay(transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(axisTight, transform.up) * fwd * rayDistance, Color.red);
			rotateCount--;
			speed -= 0.2f;
		} else {
			rotateCount = 0;
			speed++;
		}

		//test3
		Debug.DrawRay(transform.position - new Vector3(0,0.5f,0), Quaternion.AngleAxis(-axisTight, transform.up) * fwd *rayDistance, Color.green);
		if (Physics.Raycast (transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(-axisTight, transform.up) * fwd, out hit, rayDistance, layerDetect)) {
			Debug.DrawRay(transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(-axisTight, transform.up) * fwd * rayDistance, Color.red);
			rotateCountMinus++;
			speed -= 0.2f;
		} else {
			rotateCountMinus = 0;
			speed++;
		}

		//test4
		Debug.DrawRay(transform.position - new Vector3(0,0.5f,0), Quaternion.AngleAxis(axisWide, transform.up) * fwd *rayDistance, Color.green);
		if (Physics.Raycast (transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(axisWide, transform.up) * fwd, out hit, rayDistance, layerDetect)) {
			Debug.DrawRay(transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(axisWide, transform.up) * fwd * rayDistance, Color.red);
			rotateWide-=0.5f;
			speed -= 0.1f;
		} else {
			rotateWide = 0;
			speed++;
		}

		//test5
		Debug.DrawRay(transform.position - new Vector3(0,0.5f,0), Quaternion.AngleAxis(-axisWide, transform.up) * fwd *rayDistance, Color.green);
		if (Physics.Raycast (transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(-axisWide, transform.up) * fwd, out hit, rayDistance, layerDetect)) {
			Debug.DrawRay(transform.position - new Vector3(0,.5f,0), Quaternion.AngleAxis(-axisWide, transform.up) * fwd * rayDistance, Color.red);
			rotateWideMinus+=0.5f;
			speed -= 0.1f;
		} else {
			rotateWideMinus = 0;
			speed++;
		}

		// Example: only the right tight and wide rays hit, so -1 + -0.5 = -1.5; equal hits on both
		// sides cancel to 0 and count as clear.
		tempRotate = rotateCount + rotateCountMinus + rotateWide + rotateWideMinus;
	}

	void Move ()
	{
		if (GetComponent <PetAnimationState> ().state == PetAnimationState.State.Walk) {
			// With maxSpeed 1.5, speed stays between 0.15 and 1.5, so the agent keeps creeping
			// forward even with every ray blocked.
			speed = Mathf.Clamp (speed, maxSpeed/10, maxSpeed);
			if (tempRotate == 0) {
				timeRandom -= Time.deltaTime;
				if (timeRandom <= 0) {
					// The integer overload excludes the maximum, so the factor is -2, -1, 0 or 1,
					// and it holds until the next pick.
					rotate = Random.Range (-2, 2);
					timeRandom = 3;
				}
	
				rotateSpeed = maxRotateSpeed;
			} else if (tempRotate !=0) {
				rotate = Mathf.Clamp(tempRotate, -2, 2);
				rotateSpeed = maxRotateSpeed * 2.5f;
			}
		} 
		
		else if (GetComponent <PetAnimationState> ().state == PetAnimationState.State.Idle) {
			speed = 0;
			rotate = 0;
		}

		transform.Translate (Vector3.forward * Time.deltaTime * speed);
		// For example, rotate -1.5 with maxRotateSpeed 20 gives -1.5 * 0.02 * 50, a 1.5 degree
		// left turn per 0.02 s step.
		transform.Rotate (new Vector3 (0, rotate * Time.deltaTime * rotateSpeed, 0));

	}

	void FindFeed () {
		feed = GameObject.FindGameObjectWithTag ("feed");
	}
}
