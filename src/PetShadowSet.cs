/*
 * Activates the child whose index equals the current pet number.
 */
using UnityEngine;

public class PetShadowSet : MonoBehaviour {

	void Start () {
		transform.GetChild (GameData.CurrentPet).gameObject.SetActive (true);
	}

}
