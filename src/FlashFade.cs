using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Black screen that fades back over a second each time it is shown, then hands control back to
/// the player and hides itself.
/// </summary>
public class FlashFade : MonoBehaviour {
	public static bool blackOut;
	float fade;

	void OnEnable () {
		blackOut = true;
		fade = 1f;
		GetComponent<Image> ().color = Color.black;
	}

	void Update () {
		fade -= Time.deltaTime;
		GetComponent<Image> ().color = new Color (0f, 0f, 0f, Mathf.Clamp01 (fade));
		if (fade <= 0f) {
			blackOut = false;
			GameObject.FindWithTag ("Player").GetComponent<PlayerControl> ().enabled = true;
			gameObject.SetActive (false);
		}
	}
}
