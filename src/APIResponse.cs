using System;

/// <summary>
/// What to call when the server answers, and what a retry runs when it does not.
/// </summary>
public class APIResponse {
	public APIEvent answer;
	public Action retry;

	public static APIResponse Create (APIEvent answer, Action retry) {
		APIResponse response = new APIResponse ();
		response.answer = answer;
		response.retry = retry;
		return response;
	}
}
