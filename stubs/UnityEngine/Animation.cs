// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip. Plain: a clip plays for its length on the
// scaled clock (the clip's length, else 1 s), then stops.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Additive = 1 }

	public class AnimationClip : Object
	{
		/// <summary>
		/// A writable field that starts at 1 s here; in Unity, length is read-only and comes from
		/// the clip's own keys.
		/// </summary>
		public float length = 1f;
		public AnimationClip() { }
	}

	public class AnimationState
	{
		internal AnimationClip m_clip;
		internal bool m_enabled;
		internal float m_time;
		internal double m_last;
		public float speed = 1f;
		public int layer;
		public AnimationBlendMode blendMode;

		public float length { get { return m_clip != null ? m_clip.length : 1f; } }

		// Advances the state to the clock's present.
		internal void Sync()
		{
			double now = World.s_time;
			if (m_enabled)
			{
				m_time += (float)(now - m_last) * speed;
				if (length > 0f && (speed >= 0f ? m_time >= length : m_time <= 0f)) { m_enabled = false; m_time = 0f; }
			}
			m_last = now;
		}
		public bool enabled { get { Sync(); return m_enabled; } }
		public float time { get { Sync(); return m_time; } set { Sync(); m_time = value; } }
		public float normalizedTime { get { Sync(); return length > 0f ? m_time / length : 0f; } set { Sync(); m_time = value * length; } }
		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		internal override void Cloned()
		{
			var states = new Dictionary<string, AnimationState>();
			foreach (var kv in m_states)
			{
				AnimationState s = (AnimationState)kv.Value.MemberwiseCopy();
				states[kv.Key] = s;
			}
			m_states = states;
		}

		// A clip that the scene would have held is missing: a name asked for gets a state of a 1 s clip.
		public AnimationState this[string name] { get { return State(name); } }
		internal AnimationState State(string name)
		{
			AnimationState s;
			if (name == null) return null;
			if (!m_states.TryGetValue(name, out s))
			{
				s = new AnimationState { m_last = World.s_time };
				m_states[name] = s;
			}
			return s;
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = State(newName);
			s.m_clip = clip;
		}

		string DefaultName { get { return clip != null ? clip.name : null; } }

		public bool Play() { return Play(DefaultName, PlayMode.StopSameLayer); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) return false;
			foreach (AnimationState o in m_states.Values)
			{
				if (o == s) continue;
				if (mode == PlayMode.StopAll || o.layer == s.layer) { o.Sync(); o.m_enabled = false; o.m_time = 0f; }
			}
			s.Sync();
			if (!s.m_enabled) s.m_time = 0f;
			s.m_enabled = true;
			return true;
		}
		/// <summary>
		/// Ignores fadeLength and switches at once, as Play does; Unity blends the new clip in over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public AnimationState PlayQueued(string animation)
		{
			if (!isPlaying) { Play(animation); return State(animation); }
			// Queued: starts when the clips playing now have ended (their remaining time on the clock).
			float wait = 0f;
			foreach (AnimationState o in m_states.Values) if (o.enabled) wait = Math.Max(wait, (o.length - o.m_time) / (o.speed == 0f ? 1f : Math.Abs(o.speed)));
			AnimationState s = State(animation);
			s.Sync();
			// The named state itself waits at a negative time, so a 0.4 s wait at speed 1 gives
			// -0.4; Unity instead plays and returns a new copy of the state.
			s.m_enabled = true; s.m_time = -wait * s.speed;
			return s;
		}
		public void Stop() { foreach (AnimationState s in m_states.Values) { s.Sync(); s.m_enabled = false; s.m_time = 0f; } }
		public void Stop(string name) { AnimationState s; if (m_states.TryGetValue(name, out s)) { s.Sync(); s.m_enabled = false; s.m_time = 0f; } }
		public bool IsPlaying(string name) { AnimationState s; return m_states.TryGetValue(name, out s) && s.enabled; }
		internal bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.enabled) return true; return false; } }
	}
}
