using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoreTests
	{
		// Every counted hit restarts HitIncrease on the GameLogic, as the enemies do; a blocked hit
		// (HitTimeIncrease) keeps the combo alive, and two quiet seconds end it.
		[Fact]
		public void CombosCountUpAndEndAfterTwoQuietSeconds()
		{
			World.Fresh();
			GameLogic gl = World.Add<GameLogic>(World.Tagged("GameLogic"));
			Host.Step();

			for (int i = 0; i < 3; i++)
			{
				gl.StopCoroutine("HitIncrease");
				gl.StartCoroutine("HitIncrease", 1);
				Host.Run(0.5f);
			}
			Assert.Equal("3", gl.hitsText.text);

			Host.Run(1.2f);
			gl.StopCoroutine("HitTimeIncrease");
			gl.StartCoroutine("HitTimeIncrease");
			Host.Run(1.2f);
			Assert.Equal("3", gl.hitsText.text);

			Host.Run(1f);
			Assert.Equal("", gl.hitsText.text);
		}

		// The last boss stage ends on the black score panel: when its tally is done, the panel tells
		// the GameLogic object "ScoreFinish", and Stage40Flow saves the progress and leaves for a
		// bonus level.
		[Fact]
		public void TheScorePanelHandsTheEndOfTheStageToTheFlow()
		{
			World.Fresh();
			Host.LoadScene("40");
			MonoBehaviour flow = (MonoBehaviour)GameObject.FindWithTag("GameLogic").GetComponent("Stage40Flow");
			ScorePanel panel = World.Add<ScorePanel>(World.Tagged("ScorePanel"));
			Host.Step();

			panel.bossIndex = 3;
			panel.TotleScore();
			flow.StartCoroutine(panel.ScorePanelStart_Black());
			Host.Run(3f);
			Assert.Equal("3000", panel.scoreText.text);
			Assert.Equal("40", Host.LoadedScenes.Last());

			Host.Run(3f);
			Assert.Equal(41, ES2.Load<int>("Stage"));
			Assert.Contains(Host.LoadedScenes.Last(), new[] { "Bonus1", "Bonus2" });
		}
	}
}
