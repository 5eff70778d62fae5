// Stands in for Boo.Lang.GenericGenerator<T> of the Boo runtime: the enumerable that a compiled
// UnityScript coroutine class derives from; each GetEnumerator gives a fresh state machine.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
