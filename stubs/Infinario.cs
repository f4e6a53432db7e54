// Stand-in for the Infinario analytics service: keeps each tracked event and logs it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Infinario
{
	public class Infinario
	{
		// Every event tracked in this process, in order.
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>> ();

		public Infinario (string token) { }

		public void Track (string name, Dictionary<string, object> properties)
		{
			Events.Add (new KeyValuePair<string, Dictionary<string, object>> (name, properties));
			Debug.Log ("[analytics] " + name + " {" + string.Join (", ", properties.Select (p => p.Key + ": " + p.Value)) + "}");
		}
	}
}
