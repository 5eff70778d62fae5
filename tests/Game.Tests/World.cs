using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
	// What the tests share to set up a world: a fresh one, and the objects they lay out in it.
	internal static class World
	{
		// A save folder of its own for one world.
		public static string NewSave()
		{
			return Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		}

		// A fresh world with its own save folder, whose scenes the Player lays out.
		public static void Fresh(int seed = 1)
		{
			Host.Reset(NewSave(), seed);
			Host.SceneLayout = name => Player.Scenes.LayOut(name);
		}

		// An object named and tagged so.
		public static GameObject Tagged(string tag)
		{
			GameObject go = new GameObject(tag);
			go.tag = tag;
			return go;
		}

		// The component on go, its unset references blank.
		public static T Add<T>(GameObject go) where T : Component
		{
			T c = go.AddComponent<T>();
			Host.FillReferences(c);
			return c;
		}

		// An object of that name, tagged so unless tag is null, with those components.
		public static GameObject Obj(string name, string tag = null, params Type[] comps)
		{
			GameObject go = new GameObject(name);
			if (tag != null) go.tag = tag;
			foreach (Type t in comps) go.AddComponent(t);
			return go;
		}

		// The same, its components also kept in made.
		public static GameObject Obj(List<Component> made, string name, string tag, params Type[] comps)
		{
			GameObject go = Obj(name, tag);
			foreach (Type t in comps) made.Add(go.AddComponent(t));
			return go;
		}

		// Loads the scene of that name as a stage around the hero: GameLogic, the stage's UI and the objects its
		// scripts find by tag or name, and the hero with his scripts at his spot, as the Player lays them out, and
		// the pooled texts he writes on; before runs ahead of the hero, after once he stands. Nothing has run a
		// frame yet. Returns the hero.
		public static PlayerCtrl_Touch Stage(string scene, Action before = null, Action<GameObject> after = null)
		{
			PlayerCtrl_Touch player = null;
			Host.SceneLayout = name =>
			{
				GameLogic gl = Tagged("GameLogic").AddComponent<GameLogic>();
				List<Component> made = Player.Scenes.LayOutStageObjects();
				made.Add(gl);
				if (before != null) before();
				GameObject hero = Player.Scenes.Hero("Player", "Player", "PlayerCtrl_Touch", "HeroAnim");
				player = hero.GetComponent<PlayerCtrl_Touch>();
				foreach (Component c in made)
					Host.FillReferences(c);
				foreach (string text in new[] { "DamageText", "FoodText", "CoinText" })
					Host.PutResource(text, new GameObject(text, typeof(tk2dTextMesh)));
				hero.transform.position = new Vector3(0, 0.1981766f, 0);
				if (after != null) after(hero);
			};
			Host.LoadScene(scene);
			return player;
		}

		// A new child of that name below the parent.
		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
