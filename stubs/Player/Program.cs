// The start: the host's part of the Unity player, as a console program. It keeps the save data in ./save,
// lays out the named scene by its root script (Scenes.cs), runs the frames and prints each scene it loads
// and what the scripts log.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "Loading";
			float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 3f;
			Host.Reset(Path.GetFullPath("save"));
			Host.SceneLayout = name => Scenes.LayOut(name);
			Host.LoadScene(scene);
			for (int i = 0; i < (int)seconds * 4; i++)
			{
				Host.Run(0.25f);
				GameObject p = GameObject.FindWithTag("Player");
				if (p != null && Environment.GetEnvironmentVariable("WALK") != null) p.transform.position += new Vector3(0.02f, 0, 0);
				GameObject gl = GameObject.FindWithTag("GameLogic");
				if (gl != null && i % 20 == 0) { var g = gl.GetComponent<GameLogic>(); if (g != null) Console.WriteLine("[probe] t=" + i/4 + " x=" + (p==null?0:p.transform.position.x) + " enemies=" + g.enemyCount + " total=" + g.totleCount + " kills=" + g.killCount); }
			}
			Console.WriteLine("[Player] ran " + seconds.ToString(CultureInfo.InvariantCulture) + " s; scenes loaded: " + string.Join(", ", Host.LoadedScenes));
			return 0;
		}
	}
}
