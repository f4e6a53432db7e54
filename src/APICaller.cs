/*
 * Sends a GET to the base address plus the mode's name, with every parameter key and value
 * URL-escaped into the query, and polls it once per frame from a coroutine on one object made on
 * first use and kept across scene loads. A request exception is rethrown as HTTPException, logged,
 * and leaves text null, which sends response.retry to APIRetry instead of calling response.answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client of the game's server. The base address is the "APIBaseURL" setting; the answer is handed
/// on a later frame, and a failure shows the retry dialog.
/// </summary>
public class APICaller : MonoBehaviour {
	static APICaller instance;

	public static APICaller Instance {
		get {
			if (instance == null) {
				GameObject caller = new GameObject ("APICaller");
				DontDestroyOnLoad (caller);
				instance = caller.AddComponent<APICaller> ();
			}
			return instance;
		}
	}

	public void Request (APIMode mode, Dictionary<string, string> parameters, APIResponse response) {
		string url = PlayerPrefs.GetString ("APIBaseURL") + "/" + mode;
		if (parameters != null) {
			List<string> query = new List<string> ();
			foreach (KeyValuePair<string, string> p in parameters) {
				query.Add (System.Uri.EscapeDataString (p.Key) + "=" + System.Uri.EscapeDataString (p.Value));
			}
			url += "?" + string.Join ("&", query);
		}
		HTTP.Request request = new HTTP.Request ("GET", url);
		request.Send ();
		StartCoroutine (Answer (request, response));
	}

	IEnumerator Answer (HTTP.Request request, APIResponse response) {
		do {
			// The do-while yields before its first check, so even a finished request is answered
			// at least one frame later.
			yield return null;
		} while (!request.isDone);
		string text = null;
		try {
			if (request.exception != null) {
				throw new HTTP.HTTPException (request.exception.Message);
			}
			text = request.response.Text;
		} catch (HTTP.HTTPException e) {
			Debug.Log ("API request failed: " + e.Message);
		}
		if (text == null) {
			APIRetry.Create (response.retry);
		} else {
			Debug.Log ("API answer: " + text);
			response.answer (text);
		}
	}
}
