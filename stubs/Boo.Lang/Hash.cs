// Stands in for Boo.Lang.Hash of the Boo runtime: a Hashtable, filled by Add, by a collection
// initializer or from key/value entries.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash()
		{
		}

		public Hash(params DictionaryEntry[] entries)
		{
			foreach (DictionaryEntry entry in entries)
				Add(entry.Key, entry.Value);
		}
	}
}
