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
			go.tag = "GameLogic";
			if (root.StartsWith("Stage"))
			{
				Host.FillReferences(go.AddComponent(GameType("GameLogic")));
				foreach (string[] tagged in StageObjects)
				{
					TaggedObject(tagged);
				}
				if (root == "Stage06Flow") TaggedObject(new[] { "PlayerPig", "PlayerPigCtrl" });
				if (root == "Stage41Flow" || root == "Stage42Flow" || root == "StageEndFlow") TaggedObject(new[] { "PlayerSwim", "PlayerSwimCtrl" });
			}
			else
			{
				TaggedObject(new[] { "Audio", "AudioController" });
			}
			Host.FillReferences(go.AddComponent(type));
			return go;
		}

		// The objects that a stage's scripts find by tag, each with the components that they ask it for.
		static readonly string[][] StageObjects =
		{
			new[] { "Player", "PlayerCtrl_Touch" },
			new[] { "CameraRoot", "CameraCtrl" },
			new[] { "Audio", "AudioController" },
			new[] { "PublicAudio", "AudioController" },
			new[] { "MovePad", "MovePad" },
			new[] { "UICamera", "Animation", "Camera" },
			new[] { "MainCamera", "Camera" },
			new[] { "ScorePanel", "ScorePanel" },
			new[] { "ItemPanel", "ItemPanel" },
			new[] { "MoveStage", "MoveStage" },
			new[] { "CameraShake", "Animation" },
			new[] { "DarkBG", "DarkBG" },
			new[] { "SlowMotionAnim", "Animation" },
		};

		static GameObject TaggedObject(string[] tagAndComponents)
		{
			GameObject go = new GameObject(tagAndComponents[0]);
			go.tag = tagAndComponents[0];
			for (int i = 1; i < tagAndComponents.Length; i++)
			{
				Host.FillReferences(go.AddComponent(AnyType(tagAndComponents[i])));
			}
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

		static Type AnyType(string name)
		{
			return Type.GetType(name + ", Game") ?? Type.GetType("UnityEngine." + name + ", UnityEngine") ?? Type.GetType(name + ", Plugins");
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
