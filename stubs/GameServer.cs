// Stand-in for the game's server: answers GetUserID with a new id per request, on 127.0.0.1.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener ();
	int lastId;
	public readonly string Url;

	// A port of 0 takes a free one.
	public GameServer (int port)
	{
		if (port == 0)
			port = FreePort ();
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add (Url + "/");
		listener.Start ();
		new Thread (Serve) { IsBackground = true }.Start ();
	}

	// A port on 127.0.0.1 that nothing listens on.
	public static int FreePort ()
	{
		var probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return port;
	}

	void Serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext c;
			try {
				c = listener.GetContext ();
			} catch (Exception) {
				return;
			}
			string text = "not found";
			c.Response.StatusCode = 404;
			if (c.Request.Url.AbsolutePath == "/GetUserID") {
				c.Response.StatusCode = 200;
				text = "{\"user_id\":" + Interlocked.Increment (ref lastId) + "}";
			}
			byte[] body = Encoding.UTF8.GetBytes (text);
			c.Response.OutputStream.Write (body, 0, body.Length);
			c.Response.Close ();
		}
	}

	public void Dispose ()
	{
		listener.Close ();
	}
}
