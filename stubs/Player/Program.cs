// The start: the host's part of the Unity player, as a console program. It keeps the save data in ./save,
// lays out the named scene by its root script, runs the frames and prints each scene it loads and what
// the scripts log. Scenes, prefabs and art are missing: a scene is its root script, and its unset
// references are blank placeholders.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		// Lays out the scene of that name: its root script on one object, with blank placeholders for
		// what the scene file would have held. Returns the root object, or null for an unknown scene.
		public static GameObject LayOut(string name)
		{
			Console.WriteLine("[Player] scene: " + name);
			if (name == "Loading")
			{
				return LayOutLoading();
			}
			string root = RootScript(name);
			if (root == null)
			{
				Console.WriteLine("[Player] no scene is named " + name);
				return null;
			}
			Type type = GameType(root);
			if (type == null)
			{
				Console.WriteLine("[Player] the root script " + root + " of scene " + name + " is not in the build");
				return null;
			}
			GameObject go = new GameObject(root);
			if (root.StartsWith("Stage") && GameType("GameLogic") != null)
			{
				go.tag = "GameLogic";
				Host.FillReferences(go.AddComponent(GameType("GameLogic")));
			}
			Host.FillReferences(go.AddComponent(type));
			return go;
		}

		static string RootScript(string name)
		{
			if (name == "Map") return "MapLogic";
			if (name == "01_Arena") return "Stage01Flow";
			if (name == "Bonus1") return "StageBonus01Flow";
			if (name == "Bonus2") return "StageBonus02Flow";
			int n;
			if (int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out n) && n >= 1 && n <= 42)
			{
				return "Stage" + n.ToString("00") + "Flow";
			}
			return null;
		}

		static Type GameType(string name)
		{
			return Type.GetType(name + ", Game");
		}

		static GameObject LayOutLoading()
		{
			GameObject go = new GameObject("ReadyLoading");
			ReadyLoading loading = go.AddComponent<ReadyLoading>();
			GameObject bg = new GameObject("BG");
			bg.AddComponent<tk2dSprite>();
			loading.bgTrans = bg.transform;
			GameObject hero = new GameObject("Hero");
			loading.heroAnim = hero.AddComponent<SmoothMoves.BoneAnimation>();
			loading.speed = 30f;
			loading.bgColor = new Color[] { Color.white, Color.red, Color.green, Color.blue, Color.yellow };
			return go;
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "Loading";
			float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 3f;
			Host.Reset(Path.GetFullPath("save"));
			Host.SceneLayout = name => Scenes.LayOut(name);
			Host.LoadScene(scene);
			Host.Run(seconds);
			Console.WriteLine("[Player] ran " + seconds.ToString(CultureInfo.InvariantCulture) + " s; scenes loaded: " + string.Join(", ", Host.LoadedScenes));
			return 0;
		}
	}
}
