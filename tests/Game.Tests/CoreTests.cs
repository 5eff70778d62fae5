using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoreTests
	{
		static void Fresh()
		{
			string save = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
			Host.Reset(save);
			Host.SceneLayout = name => Player.Scenes.LayOut(name);
		}

		// Every counted hit restarts HitIncrease on the GameLogic, as the enemies do; a blocked hit
		// (HitTimeIncrease) keeps the combo alive, and two quiet seconds end it.
		[Fact]
		public void CombosCountUpAndEndAfterTwoQuietSeconds()
		{
			Fresh();
			GameObject go = new GameObject("GameLogic");
			go.tag = "GameLogic";
			GameLogic gl = go.AddComponent<GameLogic>();
			Host.FillReferences(gl);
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
			Fresh();
			Host.LoadScene("40");
			MonoBehaviour flow = (MonoBehaviour)GameObject.FindWithTag("GameLogic").GetComponent("Stage40Flow");
			GameObject panelObj = new GameObject("ScorePanel");
			panelObj.tag = "ScorePanel";
			ScorePanel panel = panelObj.AddComponent<ScorePanel>();
			Host.FillReferences(panel);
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
