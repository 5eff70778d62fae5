/*
 * Checks that the Loading scene moves on to the scene saved under "LoadLevel", or to 01_Arena once
 * Fresh has cleared that key.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoadingTests
	{
		[Fact]
		public void LoadingGoesToTheSavedSceneElseTheArena()
		{
			World.Fresh();
			ES2.Save("Map", "LoadLevel");
			Host.LoadScene("Loading");
			Host.Run(1f);
			Assert.Equal(new[] { "Loading", "Map" }, Host.LoadedScenes);

			World.Fresh();
			Host.LoadScene("Loading");
			Host.Run(1f);
			Assert.Equal(new[] { "Loading", "01_Arena" }, Host.LoadedScenes);
		}
	}
}
