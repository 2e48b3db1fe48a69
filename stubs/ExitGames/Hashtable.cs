// Stand-in for Photon's ExitGames.Client.Photon.Hashtable: a Dictionary<object, object> whose missing key reads as null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() { }

		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}

		public override string ToString()
		{
			var parts = new List<string>();
			foreach (var kv in this) parts.Add(kv.Key + "=" + kv.Value);
			return "{" + string.Join(", ", parts) + "}";
		}
	}
}
