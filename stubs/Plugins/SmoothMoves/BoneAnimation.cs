// Stands in for SmoothMoves' BoneAnimation: plain, like the engine's Animation. Clips by name play for
// their length (1 s, there being no clip data) on the scaled clock, then stop; states by name keep speed,
// time, normalizedTime, fps; swapped and hidden bones are kept. No clip carries a user trigger, so the
// registered delegates are kept and never called.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimationState
	{
		public float speed = 1f;
		public float fps = 60f;
		public float length = 1f;
		internal bool playing;
		internal float played;
		private float t;

		public float time
		{
			get { return t; }
			set { t = value; played = Mathf.Abs(value); }
		}

		public float normalizedTime
		{
			set { time = value * length; }
		}

		internal void Start()
		{
			playing = true;
			t = speed < 0f ? length : 0f;
			played = 0f;
		}

		internal void Advance(float dt)
		{
			if (!playing)
			{
				return;
			}
			t += speed * dt;
			played += Mathf.Abs(speed) * dt;
			if (played >= length)
			{
				playing = false;
			}
		}
	}

	public class BoneAnimation : MonoBehaviour
	{
		// What plays now; a copy made by Instantiate starts with its own (the id tells copies apart).
		private class Playing
		{
			public readonly Dictionary<string, BoneAnimationState> states = new Dictionary<string, BoneAnimationState>();
			public readonly Queue<BoneAnimationState> queued = new Queue<BoneAnimationState>();
			public float lastTime = -1f;
			// Bone name -> texture swapped in (atlas/texture), and the bones hidden.
			public readonly Dictionary<string, string> swappedTextures = new Dictionary<string, string>();
			public readonly HashSet<string> hiddenBones = new HashSet<string>();
		}

		private Playing playing;
		private int playingFor;
		private Action<UserTriggerEvent> userTriggers;

		private Playing Now
		{
			get
			{
				if (playing == null || playingFor != GetInstanceID())
				{
					playing = new Playing();
					playingFor = GetInstanceID();
				}
				return playing;
			}
		}

		private Dictionary<string, BoneAnimationState> states
		{
			get { return Now.states; }
		}

		private Queue<BoneAnimationState> queued
		{
			get { return Now.queued; }
		}

		public BoneAnimationState this[string name]
		{
			get { return State(name); }
		}

		private BoneAnimationState State(string name)
		{
			Catch();
			BoneAnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				s = new BoneAnimationState();
				states[name] = s;
			}
			return s;
		}

		// Brings the states up to the clock: each playing clip advances by the time passed; a queued
		// clip starts when nothing plays any more.
		private void Catch()
		{
			Playing p = Now;
			float now = Time.time;
			if (p.lastTime < 0f || now < p.lastTime)
			{
				p.lastTime = now;
				return;
			}
			float dt = now - p.lastTime;
			p.lastTime = now;
			if (dt <= 0f)
			{
				return;
			}
			foreach (BoneAnimationState s in states.Values)
			{
				s.Advance(dt);
			}
			if (queued.Count > 0 && !AnyPlaying())
			{
				queued.Dequeue().Start();
			}
		}

		private bool AnyPlaying()
		{
			foreach (BoneAnimationState s in states.Values)
			{
				if (s.playing)
				{
					return true;
				}
			}
			return false;
		}

		public bool Play(string name)
		{
			return Play(name, PlayMode.StopSameLayer);
		}

		// Like Animation.Play: the others stop; a clip already playing goes on without rewinding.
		public bool Play(string name, PlayMode mode)
		{
			BoneAnimationState s = State(name);
			foreach (BoneAnimationState other in states.Values)
			{
				if (other != s)
				{
					other.playing = false;
				}
			}
			queued.Clear();
			if (!s.playing)
			{
				s.Start();
			}
			return true;
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		public BoneAnimationState PlayQueued(string name)
		{
			BoneAnimationState s = State(name);
			if (AnyPlaying())
			{
				queued.Enqueue(s);
			}
			else
			{
				s.Start();
			}
			return s;
		}

		public bool IsPlaying(string name)
		{
			return State(name).playing;
		}

		public void Stop()
		{
			Catch();
			queued.Clear();
			foreach (BoneAnimationState s in states.Values)
			{
				s.playing = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			BoneAnimationState s = State(name);
			s.playing = false;
			s.time = 0f;
		}

		public void Rewind(string name)
		{
			BoneAnimationState s = State(name);
			s.time = 0f;
		}

		public void SwapBoneTexture(string boneName, string originalAtlas, string originalTexture, string newAtlas, string newTexture)
		{
			Now.swappedTextures[boneName] = newAtlas + "/" + newTexture;
		}

		public void RestoreBoneTexture(string boneName)
		{
			Now.swappedTextures.Remove(boneName);
		}

		public void HideBone(string boneName, bool hide)
		{
			if (hide)
			{
				Now.hiddenBones.Add(boneName);
			}
			else
			{
				Now.hiddenBones.Remove(boneName);
			}
		}

		public void RegisterUserTriggerDelegate(Action<UserTriggerEvent> handler)
		{
			userTriggers += handler;
		}
	}

	public class UserTriggerEvent
	{
		public string tag;
	}
}
