// Stand-in for the Unity engine: Input (touches, keys and axes fed by the host frame by frame; no mouse, as on a phone) and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Moved = 1, Ended = 3 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The keys that src and the tests read by code, with Unity's values.
	public enum KeyCode
	{
		A = 97, D = 100, O = 111
	}

	public static class Input
	{
		static readonly HashSet<string> s_keys = new HashSet<string>();
		static HashSet<string> s_frameKeys = new HashSet<string>();
		static HashSet<string> s_prevKeys = new HashSet<string>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static Touch[] s_touches = new Touch[0];
		static Touch[] s_frameTouches = new Touch[0];

		// The name Input.GetKey(string) knows a key by.
		internal static string KeyName(KeyCode k)
		{
			return ((char)k).ToString();
		}

		internal static void Clear()
		{
			s_keys.Clear(); s_frameKeys.Clear(); s_prevKeys.Clear(); s_axes.Clear();
			s_touches = new Touch[0]; s_frameTouches = s_touches;
		}
		internal static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(KeyName(key)); else s_keys.Remove(KeyName(key)); }
		internal static void SetTouches(Touch[] touches) { s_touches = touches ?? new Touch[0]; }
		internal static void SetAxis(string name, float value) { s_axes[name] = value; }
		internal static void NewFrame()
		{
			s_prevKeys = s_frameKeys;
			s_frameKeys = new HashSet<string>(s_keys);
			s_frameTouches = (Touch[])s_touches.Clone();
		}

		public static bool GetKey(string name) { return s_frameKeys.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyDown(string name) { return s_frameKeys.Contains(name) && !s_prevKeys.Contains(name); }
		/// <summary>
		/// Always false, even while touches are fed; Unity by default also reports a touch as mouse
		/// button 0 (Input.simulateMouseWithTouches).
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		/// <summary>
		/// Returns the fed value at once; Unity smooths keyboard-driven axes toward their target
		/// through their sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return s_frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_frameTouches.Clone(); } }
	}

	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

	// A fixed 16:9 phone landscape screen.
	public static class Screen
	{
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
	}
}
