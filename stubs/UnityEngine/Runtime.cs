// Stand-in for the Unity engine: Time, Random, Debug, Application, AsyncOperation, PlayerPrefs, Resources and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;
		public static float time { get { return (float)World.s_time; } }
		public static float deltaTime { get { return World.s_deltaTime; } }
		internal const float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
		public static float realtimeSinceStartup { get { return (float)World.s_unscaledTime; } }
		internal static void Reset() { s_timeScale = 1f; }
	}

	public static class Random
	{
		static System.Random s_rng = new System.Random(1);
		internal static int seed { set { s_rng = new System.Random(value); } }
		// The int overload excludes max (with min above max, a value in (max, min]); the float overload includes it.
		public static int Range(int min, int max) { return max == min ? min : max < min ? s_rng.Next(max + 1, min + 1) : s_rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
		public static float value { get { return (float)s_rng.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get { double a = s_rng.NextDouble() * Math.PI * 2, r = Math.Sqrt(s_rng.NextDouble()); return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r)); }
		}
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture); }
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.WriteLine(Text(message)); }
		// As Unity's console prints an exception: its type and message, then where it was thrown.
		internal static void LogException(Exception exception)
		{
			var lines = new List<string>();
			foreach (string line in (exception.StackTrace ?? "").Split('\n'))
				if (!line.Contains("System.Reflection.") && !line.Contains("System.RuntimeMethodHandle")) lines.Add(line.TrimEnd());
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + string.Join("\n", lines));
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		public bool isDone { get { return m_done; } }
		internal bool allowSceneActivation = true;
	}


	public static class Application
	{
		internal static string s_persistentDataPath = "";

		public static int targetFrameRate = -1;
		public static string persistentDataPath { get { return s_persistentDataPath; } }

		// The level loads at the end of the frame: every object not kept by DontDestroyOnLoad goes, and the host lays out the scene.
		public static void LoadLevel(string name) { World.s_levelToLoad = name; World.s_levelOp = null; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			World.s_levelToLoad = name;
			World.s_levelOp = op;
			return op;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		internal static void Clear() { s_values.Clear(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
	}

	// The art is missing: Resources.Load answers what the host put under that path, else a blank placeholder named after it.
	public static class Resources
	{
		public static Object Load(string path) { return Host.Resource(path, typeof(Object)); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
