/*
 * Spawns one food object at the pet's third child when none tagged feed exists, parents it there
 * at zero offset, and switches the pet to Idle so it stops walking.
 */
using UnityEngine;

public class FeedPet : MonoBehaviour
{

	public GameObject feed;
	public Transform world;

	private GameObject feedPos;

	public void feedPet ()
	{

		GameObject[] feedCount = GameObject.FindGameObjectsWithTag ("feed");
		feedPos = GameObject.FindGameObjectWithTag("pet");

		if (feedCount.Length == 0)
		{
			GameObject feedInstance = Instantiate (feed, feedPos.transform.GetChild(2).transform.position, Quaternion.identity);
			feedInstance.transform.parent = feedPos.transform.GetChild(2).transform;
			feedInstance.transform.localPosition = new Vector3 (0, 0, 0);
			feedPos.GetComponent<PetAnimationState> ().state = PetAnimationState.State.Idle;
		}
	}
}
