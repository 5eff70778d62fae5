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
			Host.Run(seconds);
			Console.WriteLine("[Player] ran " + seconds.ToString(CultureInfo.InvariantCulture) + " s; scenes loaded: " + string.Join(", ", Host.LoadedScenes));
			return 0;
		}
	}
}
