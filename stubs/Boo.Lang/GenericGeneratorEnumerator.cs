// Stands in for Boo.Lang.GenericGeneratorEnumerator<T> of the Boo runtime: the base of the state
// machine of a compiled UnityScript coroutine. MoveNext (compiled code) switches on _state, which
// starts at 0; Yield and YieldDefault set the next state and the current value and answer true.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		protected int _state;

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		public abstract bool MoveNext();

		public void Reset()
		{
			// A compiled generator cannot rewind; a fresh one comes from GetEnumerator.
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}
