// Stand-in for ExitGames.Client.Photon.Hashtable (Photon's property table): a Dictionary<object, object> whose indexer gives null for a missing key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() { }
		public Hashtable(IDictionary<object, object> from) : base(from) { }

		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}

		// Copies the entries into this table; a null value removes the key.
		internal void Merge(Hashtable changes)
		{
			if (changes == null) return;
			foreach (KeyValuePair<object, object> e in changes)
			{
				if (e.Value == null) Remove(e.Key);
				else base[e.Key] = e.Value;
			}
		}
	}
}
