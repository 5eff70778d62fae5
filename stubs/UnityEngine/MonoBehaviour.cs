// Stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_name;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal double m_waitTime = double.NegativeInfinity;
		internal int m_waitFrame;
		internal Coroutine m_waitFor;
		internal AsyncOperation m_waitAsync;
		internal List<Coroutine> m_waiters;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enableCalled;
		internal bool m_pendingStart;
		Hooks m_hooks;
		internal Hooks HookSet { get { return m_hooks ?? (m_hooks = Hooks.Of(GetType())); } }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Coroutines.StartByName(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Coroutines.StartByName(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.m_name == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }
	}
}
