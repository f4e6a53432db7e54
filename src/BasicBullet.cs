using UnityEngine;

/// <summary>
/// Flies along its forward axis at speed units a second.
/// </summary>
public class BasicBullet : MonoBehaviour {
	public float speed = 1;

	void Update () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
}
