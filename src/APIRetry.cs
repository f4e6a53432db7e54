using System;
using UnityEngine;

/// <summary>
/// Shows the scene's retry dialog; its button hides the dialog and runs the retry.
/// </summary>
public class APIRetry {
	public static void Create (Action retry) {
		RetryController dialog = UnityEngine.Object.FindObjectOfType<RetryController> (true);
		dialog.title.text = "Server";
		dialog.body.text = "Ask the server again?";
		dialog.button.onClick.RemoveAllListeners ();
		dialog.button.onClick.AddListener (() => {
			dialog.gameObject.SetActive (false);
			retry ();
		});
		dialog.gameObject.SetActive (true);
		Debug.Log ("Retry dialog shown");
	}
}
