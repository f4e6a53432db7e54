// Stand-in for the HTTP client library (HTTP.Request, HTTP.Cookie): a small working client over System.Net.Http; the caller raises HTTPException on a failure.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
	public class Cookie
	{
		public string domain, path;
		public bool secure, scriptAccessible = true;
	}

	public class Response
	{
		public int status;
		public string Text;
	}

	public class Request
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		public readonly string method, uri;
		public bool isDone;
		public Response response;
		// Why the request failed: no connection, or a status of 400 or more.
		public Exception exception;

		public Request (string method, string uri)
		{
			this.method = method;
			this.uri = uri;
		}

		public void Send ()
		{
			Task.Run (async () => {
				try {
					using (HttpResponseMessage r = await client.SendAsync (new HttpRequestMessage (new HttpMethod (method), uri))) {
						response = new Response { status = (int)r.StatusCode, Text = await r.Content.ReadAsStringAsync () };
						if (response.status >= 400)
							exception = new Exception (method + " " + uri + ": " + response.status);
					}
				} catch (Exception e) {
					exception = new Exception (method + " " + uri + ": " + e.Message);
				}
				isDone = true;
			});
		}
	}
}
