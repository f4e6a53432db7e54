/*
 * Holds the pet's current state, read by AiController and set by FeedPet, and each frame
 * cross-fades to the clip mapped to that state.
 */
using UnityEngine;
using System.Collections;

public class PetAnimationState : MonoBehaviour {

	public UnityEngine.Animation anim;

	public enum State {Idle, Walk, Eat};
	public State state;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () { 

		switch (state) 
		{
		case State.Idle:
			anim.CrossFade ("idle");
				break;
		
		case State.Walk:
			anim.CrossFade ("fly");
				break;
				
		case State.Eat:
			anim.CrossFade ("post");
				break;
		}




	}


	IEnumerator waitNewState (float time) {
		yield return new WaitForSeconds (time);

		// The integer range excludes its maximum, so the result is 0 or 1, an even Idle/Walk
		// split.
		int rnd = Random.Range (0, 2);

		if(rnd == 0) {
			state = State.Idle;
		} else {
			state = State.Walk;
		}

		// An integer delay of 0 to 4 seconds passes before the coroutine restarts itself, so it
		// loops indefinitely.
		float rndtime = Random.Range (0, 5);

		StartCoroutine (waitNewState (rndtime));
	}
}
