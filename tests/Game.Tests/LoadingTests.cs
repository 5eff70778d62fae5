using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoadingTests
	{
		static void Fresh()
		{
			string save = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
			Host.Reset(save);
			Host.SceneLayout = name => Player.Scenes.LayOut(name);
		}

		[Fact]
		public void LoadingGoesToTheSavedSceneElseTheArena()
		{
			Fresh();
			ES2.Save("Map", "LoadLevel");
			Host.LoadScene("Loading");
			Host.Run(1f);
			Assert.Equal(new[] { "Loading", "Map" }, Host.LoadedScenes);

			Fresh();
			Host.LoadScene("Loading");
			Host.Run(1f);
			Assert.Equal(new[] { "Loading", "01_Arena" }, Host.LoadedScenes);
		}
	}
}
