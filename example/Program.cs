/*
 * Parses SCENE, an optional SECONDS (10 if absent) and timed CALLs, then starts, runs and finishes
 * the host and prints the exception count.
 */
using System;
using System.Globalization;
using System.Linq;

// dotnet run --project example -- SCENE [SECONDS] [CALL...]
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length == 0) {
			Console.WriteLine ("usage: SCENE [SECONDS] [CALL...]; see README.md");
			return 2;
		}
		float seconds = 10f, given;
		bool timed = false;
		// A second argument that is not a number, such as "0:seed=1", becomes the first call.
		if (args.Length > 1 && float.TryParse (args [1], NumberStyles.Float, CultureInfo.InvariantCulture, out given)) {
			seconds = given;
			timed = true;
		}
		Host.Start (args [0], args.Skip (timed ? 2 : 1).ToArray ());
		Host.Run (seconds);
		Host.Finish ();
		Console.WriteLine ("[end] exceptions: " + UnityEngine.StandIn.Exceptions);
		return 0;
	}
}
