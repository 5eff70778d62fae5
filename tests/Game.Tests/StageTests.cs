using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
	// The level flow: a stage scene is its flow script beside GameLogic on the object tagged GameLogic,
	// with the camera, move pad, walls and wave triggers the flow finds by tag and name, and the player
	// prefab it instantiates. The test plays the enemies' and the player's part through the counters
	// and messages they use.
	public class StageTests
	{
		// Loads a stage scene: its root script beside GameLogic, around it the stage objects as the Player
		// lays them out (the first two wave triggers a step ahead, the third far off), and the player
		// prefab. Awake runs once the whole scene is there, then awoken, then the first frame. Other scenes are the Player's.
		static T Stage<T>(string scene, System.Action<T> setUp = null, System.Action<T> awoken = null) where T : MonoBehaviour
		{
			T flow = null;
			Host.SceneLayout = name =>
			{
				if (name != scene)
				{
					Player.Scenes.LayOut(name);
					return;
				}
				List<Component> made = Player.Scenes.LayOutStageObjects();
				GameObject.Find("Wave01_Trigger").transform.position = new Vector3(1f, 0, 0);
				GameObject.Find("Wave02_Trigger").transform.position = new Vector3(2f, 0, 0);
				GameObject.Find("Wave03_Trigger").transform.position = new Vector3(50f, 0, 0);
				// The player prefab; its own controller stays still, the test moves it.
				GameObject player = Tagged("Player");
				PlayerCtrl_Touch ctrl = player.AddComponent<PlayerCtrl_Touch>();
				ctrl.enabled = false;
				GameObject hero = new GameObject("HeroAnim");
				hero.transform.parent = player.transform;
				ctrl.thisAnimation = hero.AddComponent<SmoothMoves.BoneAnimation>();
				Host.PutResource("Players/Player", player);
				// The root script beside GameLogic, as the Player lays out a stage.
				GameObject root = Tagged("GameLogic");
				made.Add(root.AddComponent<GameLogic>());
				made.Add(flow = root.AddComponent<T>());
				foreach (Component c in made)
					Host.FillReferences(c);
				foreach (GameObject g in new[] { "fingerObj", "arrowObj" }.Select(f => typeof(T).GetField(f)?.GetValue(flow) as GameObject).Where(g => g != null))
					g.AddComponent<MeshRenderer>();
				setUp?.Invoke(flow);
			};
			Host.LoadScene(scene);
			awoken?.Invoke(flow);
			Host.Step();
			return flow;
		}

		static GameObject ThePlayer { get { return GameObject.FindWithTag("Player"); } }

		static int Spawned(string pool)
		{
			return PoolManager.Pools[pool].group.Cast<Transform>().Count(t => t.gameObject.activeSelf);
		}

		[Fact]
		public void NormalStageRunsItsWavesAndItsExitSavesProgressAndGoesThroughLoading()
		{
			Host.Reset(NewSave());
			ES2.Save(10, "Stage");
			Stage10Flow flow = Stage<Stage10Flow>("10");
			flow.nextLevelName = "11";
			GameLogic gl = flow.GetComponent<GameLogic>();
			Host.Run(8f);
			// The intro hands over to the first wave: enemies come from the Enemy pool.
			Assert.True(flow.wave0);
			Assert.True(Spawned("Enemy") > 0);
			// A wave ends when its enemies are all spawned and killed; the next opens as the player passes its trigger.
			gl.totleCount = gl.killCount = 10;
			Host.Step(2);
			Assert.False(flow.wave0);
			ThePlayer.transform.position = new Vector3(1.1f, 0.2f, -0.3f);
			Host.Step(2);
			Assert.True(flow.wave01);
			gl.totleCount = gl.killCount = 10;
			Host.Step(2);
			Assert.False(flow.wave01);
			ThePlayer.transform.position = new Vector3(2.1f, 0.2f, -0.3f);
			Host.Step(2);
			Assert.True(flow.wave02);
			gl.totleCount = gl.killCount = 12;
			Host.Step(2);
			Assert.False(flow.wave02);
			ThePlayer.transform.position = new Vector3(3.7f, 0.2f, -0.3f);
			Host.Run(2f);
			Assert.Equal(11, ES2.Load<int>("Stage"));
			Assert.Equal("11", ES2.Load<string>("LoadLevel"));
			Assert.Equal(new[] { "10", "Loading" }, Host.LoadedScenes.Take(2));
		}

		[Fact]
		public void OnAThreeByTwoScreenTheExitAfterTheLastWaveLiesWithinTheRightWall()
		{
			Host.Reset(NewSave());
			ES2.Save(11, "Stage");
			// The stand-in screen is 16:9: a 3:2 phone is played by giving GameLogic that ratio once it has
			// measured the screen, before the flow reads it.
			Stage11Flow flow = Stage<Stage11Flow>("11", f => f.nextLevelName = "12", f => f.GetComponent<GameLogic>().screenRatio = "3/2");
			GameLogic gl = flow.GetComponent<GameLogic>();
			Host.Run(4f);
			ThePlayer.transform.position = new Vector3(1.1f, 0.2f, -0.3f);
			Host.Step(2);
			gl.totleCount = gl.killCount = 8;
			Host.Step(2);
			ThePlayer.transform.position = new Vector3(2.1f, 0.2f, -0.3f);
			Host.Step(2);
			gl.totleCount = gl.killCount = 6;
			Host.Step(2);
			// The last wave is cleared; the player walks right up to the right wall.
			float wallX = GameObject.Find("BoundryRight").transform.position.x;
			ThePlayer.transform.position = new Vector3(wallX - 0.02f, 0.2f, -0.3f);
			Host.Run(2f);
			Assert.Equal(12, ES2.Load<int>("Stage"));
			Assert.Equal("12", ES2.Load<string>("LoadLevel"));
		}

		[Fact]
		public void ShipWaveTwoEndsOnlyOnceItsThreeBigEnemiesAreSpawnedAndKilled()
		{
			Host.Reset(NewSave());
			ES2.Save(39, "Stage");
			Stage39Flow flow = Stage<Stage39Flow>("39");
			GameLogic gl = flow.GetComponent<GameLogic>();
			Host.Run(1f);
			flow.SendMessage("Wave02");
			Host.Step(2);
			// All twenty regular enemies are spawned and killed, no big one yet.
			gl.totleCount = gl.killCount = 20;
			Host.Run(1f);
			Assert.True(flow.wave02);
			gl.totleCountBig = gl.killCountBig = 3;
			Host.Step(2);
			Assert.False(flow.wave02);
		}

		[Fact]
		public void SectionEndSavesItsSectionAndSendsThePlayerToTheTwoBonusLevelsInTurn()
		{
			string save = NewSave();
			Host.Reset(save);
			ES2.Save(20, "Stage");
			ES2.Save(1, "BonusLevel");
			Stage<Stage20Flow>("20").SendMessage("LoadLevel");
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("Section05Done"));
			Assert.Equal(21, ES2.Load<int>("Stage"));
			Assert.Equal("Bonus2", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);

			Host.Reset(save);
			ES2.Save(24, "Stage");
			Stage<Stage24Flow>("24").SendMessage("LoadLevel");
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("Section06Done"));
			Assert.Equal(25, ES2.Load<int>("Stage"));
			Assert.Equal("Bonus1", ES2.Load<string>("LoadLevel"));
		}

		[Fact]
		public void RestartAfterDeathReloadsTheStageItselfAndSavesNothing()
		{
			Host.Reset(NewSave());
			ES2.Save(27, "Stage");
			ES2.Save("27", "LoadLevel");
			Stage27Flow flow = Stage<Stage27Flow>("27");
			Host.Run(1f);
			// The skier falls: his controller tells the GameLogic object.
			flow.SendMessage("RestartLevel");
			Host.Run(0.5f);
			Assert.Equal(new[] { "27", "27" }, Host.LoadedScenes);
			Assert.Equal(27, ES2.Load<int>("Stage"));
			Assert.Equal("27", ES2.Load<string>("LoadLevel"));
		}

		[Fact]
		public void BonusOnePaysTheTimeLeftWhenTheCarIsBroken()
		{
			Host.Reset(NewSave());
			ES2.Save(7, "Stage");
			StageBonus01Flow flow = Stage<StageBonus01Flow>("Bonus1", f =>
			{
				Host.FillReferences(f.bonusStage01UI);
				f.bonusStage01UI.sec = 50;
				f.nextLevelName = "7";
			});
			GameObject gl = flow.gameObject;
			Host.Run(12f);
			// The car breaks: the clock stops, and the wreck show ends with CalMoney.
			gl.SendMessage("CarDead");
			int left = flow.bonusStage01UI.sec;
			Assert.InRange(left, 40, 49);
			Host.Run(3.3f);
			gl.SendMessage("CalMoney");
			Host.Run(12f);
			int paid = int.Parse(flow.bonusStage01UI.moneyText.text.Substring(2));
			Assert.InRange(paid, 12 * left + 2, 12 * left + 12);
			Assert.Equal(paid, ES2.Load<int>("Money"));
			Assert.Equal(1, ES2.Load<int>("CarTrophy"));
			Assert.Equal("7", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		[Fact]
		public void BonusOneGivesTheCarTrophyWithAMinuteLeftThoughUnderThirtySeconds()
		{
			Host.Reset(NewSave());
			ES2.Save(7, "Stage");
			StageBonus01Flow flow = Stage<StageBonus01Flow>("Bonus1", f =>
			{
				Host.FillReferences(f.bonusStage01UI);
				f.bonusStage01UI.min = 1;
				f.bonusStage01UI.sec = 20;
			});
			Host.Run(12f);
			flow.SendMessage("CarDead");
			Assert.Equal(1, flow.bonusStage01UI.min);
			Assert.True(flow.bonusStage01UI.sec < 30);
			Host.Run(1.5f);
			Assert.Equal(1, ES2.Load<int>("CarTrophy"));
		}

		[Fact]
		public void ALevelHintShownLateInAStageTakesNoTapBeforeItsSecond()
		{
			Host.Reset(NewSave());
			ES2.Save(10, "Stage");
			Stage10Flow flow = Stage<Stage10Flow>("10", f => Player.Scenes.LevelHintPrefab());
			Host.Run(3f);
			GameLogic gl = flow.GetComponent<GameLogic>();
			gl.OutfitHint(3);
			Host.Step(2);
			GameObject banner = GameObject.Find("LevelHint(Clone)");
			banner.SendMessage("MsgTap");
			Assert.Equal(0f, Time.timeScale);
			Host.Run(1.1f);
			banner.SendMessage("MsgTap");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, ES2.Load<int>("Outfit3"));
		}

		[Fact]
		public void BonusTwoPaysForEachBucketCaughtBeforeTheTimeRunsOut()
		{
			Host.Reset(NewSave());
			ES2.Save(7, "Stage");
			GameObject bucket = new GameObject("Bucket");
			Add<StageBonusBucket>(bucket);
			Host.PutResource("Bucket", bucket);
			GameObject shadow = new GameObject("Shadow");
			shadow.AddComponent<tk2dSprite>();
			Host.PutResource("Shadow", shadow);
			StageBonus02Flow flow = Stage<StageBonus02Flow>("Bonus2", f =>
			{
				Host.FillReferences(f.bonusStage02UI);
				f.bonusStage02UI.sec = 5;
				f.nextLevelName = "7";
			});
			Host.Run(11.5f);
			// The buckets falling now are caught.
			int caught = 0;
			foreach (StageBonusBucket b in PoolManager.Pools["GamePool"].group.GetComponentsInChildren<StageBonusBucket>())
			{
				b.SendMessage("BucketNumAdd");
				caught++;
			}
			Assert.True(caught > 0);
			Assert.Equal(caught, flow.bucketNum);
			Host.Run(15f);
			Assert.Equal("+ " + 4 * caught, flow.bonusStage02UI.moneyText.text);
			Assert.Equal(4 * caught, ES2.Load<int>("Money"));
			Assert.Equal("7", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		[Fact]
		public void BossDeathSavesProgressAtOnceAndTheExitOpensAfterTheScorePanel()
		{
			Host.Reset(NewSave());
			ES2.Save(19, "Stage");
			Stage19Flow flow = Stage<Stage19Flow>("19", f => f.nextLevelName = "20");
			Host.Run(3f);
			// The boss dies, and its controller tells the GameLogic object; the player already waits at the exit.
			flow.SendMessage("SaveStageProgress");
			Assert.Equal(20, ES2.Load<int>("Stage"));
			flow.SendMessage("ScoreStart");
			ThePlayer.transform.position = new Vector3(6f, 0.2f, -0.3f);
			Host.Run(6f);
			Assert.False(ES2.Exists("LoadLevel"));
			Host.Run(5f);
			Assert.Equal("20", ES2.Load<string>("LoadLevel"));
			Assert.Equal(new[] { "19", "Loading" }, Host.LoadedScenes.Take(2));
		}

		[Fact]
		public void ShopIsLeftByWalkingBackLeftOnceTheHeroHasWalkedIn()
		{
			Host.Reset(NewSave());
			StageShop01Flow flow = Stage<StageShop01Flow>("Shop01", f => f.nextLevelName = "9");
			Host.Run(1f);
			// The hero walks in from the left; the exit opens when the walk is over.
			Assert.False(ES2.Exists("LoadLevel"));
			ThePlayer.transform.position = new Vector3(0.07f, 0.2f, -0.3f);
			flow.SendMessage("WhenAutoMoveOver");
			Host.Run(0.5f);
			ThePlayer.transform.position = new Vector3(-0.2f, 0.2f, -0.3f);
			Host.Run(1.5f);
			Assert.Equal("9", ES2.Load<string>("LoadLevel"));
			Assert.Equal(1, ES2.Load<int>("Stage9"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		[Fact]
		public void LastStageBossDeathEndsTheLastSectionAndGoesToTheEndingWithoutRaisingTheStage()
		{
			Host.Reset(NewSave());
			ES2.Save(42, "Stage");
			Stage42Flow flow = Stage<Stage42Flow>("42", f => f.nextLevelName = "End");
			Host.Run(1f);
			// The sea floor boss dies and tells the GameLogic object.
			flow.SendMessage("LoadLevel");
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("Section11Done"));
			Assert.Equal(42, ES2.Load<int>("Stage"));
			Assert.Equal("End", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		[Fact]
		public void EndingPlaysTheChaseThenAwardsItsTrophyAndShowsTheThanks()
		{
			Host.Reset(NewSave());
			GameObject moveStage = null;
			StageEndFlow flow = Stage<StageEndFlow>("End", f =>
			{
				// The swim player, the moving stage and the camera effects of the ending scene.
				moveStage = GameObject.FindWithTag("MoveStage");
				f.moveStageTrans = moveStage.transform;
				GameObject cam = GameObject.FindWithTag("MainCamera");
				cam.AddComponent<CC_PhotoFilter>();
				cam.AddComponent<CC_Wiggle>();
				GameObject swim = Tagged("PlayerSwim");
				new GameObject("HeroSwimAnim").AddComponent<SmoothMoves.BoneAnimation>().transform.parent = swim.transform;
				swim.AddComponent<PlayerSwimCtrl>();
				Host.PutResource("Players/PlayerSwim/PlayerSwim", swim);
				f.thankInfoRender.enabled = false;
			});
			Host.Run(40f);
			// The chase scrolls the stage on: the flow sends it Move, then SpeedUp.
			Assert.True(moveStage.transform.position.x > 5f, "stage at " + moveStage.transform.position.x);
			Assert.False(ES2.Exists("ContinuedTrophy"));
			Assert.False(flow.thankInfoRender.enabled);
			Host.Run(12f);
			Assert.Equal(1, ES2.Load<int>("ContinuedTrophy"));
			Assert.True(flow.thankInfoRender.enabled);
		}

		[Fact]
		public void TutorialDuelSendsFiveEnemiesOneAtATimeTheLastThreeToKillThenTheExitSavesStageTwo()
		{
			Host.Reset(NewSave());
			Stage01Flow flow = Stage<Stage01Flow>("1", f =>
			{
				f.nextLevelName = "2";
				GameObject enemy = new GameObject("Enemy02");
				GameObject anim = new GameObject("EnemyAnim");
				anim.transform.parent = enemy.transform;
				anim.AddComponent<SmoothMoves.BoneAnimation>();
				anim.AddComponent<MeshRenderer>();
				enemy.AddComponent<EnemyCtrl>();
				Host.PutResource("Enemy02", enemy);
				GameObject damage = new GameObject("DamageText");
				damage.AddComponent<tk2dTextMesh>();
				Host.PutResource("DamageText", damage);
			});
			GameLogic gl = flow.GetComponent<GameLogic>();
			// The first cut hands over to the duel; each enemy comes once the last one is dead.
			flow.SendMessage("CanCut02");
			for (int i = 1; i <= 5; i++)
			{
				Host.Run(0.6f);
				EnemyCtrl[] alive = PoolManager.Pools["Enemy"].group.GetComponentsInChildren<EnemyCtrl>();
				Assert.Single(alive);
				Assert.Equal(i < 3 ? 9 : 12, alive[0].gameObject.layer);
				Assert.Equal(i >= 3, ES2.Exists("Tutorial03"));
				alive[0].SendMessage("ThrowOutDead", 999);
				Host.Run(1.5f);
			}
			Host.Run(1.5f);
			Assert.Equal(1, ES2.Load<int>("Tutorial02"));
			Assert.Equal(0, gl.totleCount);
			// The last cut readies the exit on the right.
			flow.SendMessage("ReadyToNextStage");
			ThePlayer.transform.position = new Vector3(1.93f, 0.2f, -0.3f);
			Host.Run(2f);
			Assert.Equal(2, ES2.Load<int>("Stage"));
			Assert.Equal("2", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		[Fact]
		public void GoblinStageIntroShowsTheBossThenStartsTheFight()
		{
			Host.Reset(NewSave());
			ES2.Save(14, "Stage");
			Stage14Flow flow = Stage<Stage14Flow>("14", f =>
			{
				GameObject anim = new GameObject("BossAnim");
				anim.transform.parent = f.boss.transform;
				anim.AddComponent<SmoothMoves.BoneAnimation>();
				anim.AddComponent<SkinnedMeshRenderer>();
				Host.FillReferences(f.boss);
			});
			Renderer boss = flow.boss.transform.Find("BossAnim").GetComponent<Renderer>();
			Assert.False(boss.enabled);
			// The boss cut's event starts the intro: the boss shows, then the first wave opens.
			flow.SendMessage("BossShow");
			Host.Run(3.5f);
			Assert.True(boss.enabled);
			Host.Run(2.5f);
			Assert.True(flow.wave01);
		}

		[Fact]
		public void PigChaseScrollsTheStageLeapfrogsItsTilesThenEndsTheSectionWithItsTrophy()
		{
			Host.Reset(NewSave());
			ES2.Save(6, "Stage");
			ES2.Save(2, "BonusLevel");
			MoveStage moveStage = null;
			Stage06Flow flow = Stage<Stage06Flow>("6", f =>
			{
				// The chase scene: the moving stage, the pig ride prefab, the ending hero and the props its cuts play.
				((GameObject)Host.Resource("Players/Player", typeof(GameObject))).transform.Find("HeroAnim").gameObject.AddComponent<SkinnedMeshRenderer>();
				moveStage = GameObject.FindWithTag("MoveStage").GetComponent<MoveStage>();
				GameObject pig = Tagged("PlayerPig");
				new GameObject("HeroPigAnim").AddComponent<SmoothMoves.BoneAnimation>().transform.parent = pig.transform;
				pig.AddComponent<PlayerPigCtrl>().enabled = false;
				Host.PutResource("Players/PlayerPig/PlayerPig", pig);
				GameObject catcher = new GameObject("StoneBoss_CatchHero");
				catcher.AddComponent<SmoothMoves.BoneAnimation>();
				Host.PutResource("Stage_StoneBoss/Hero/StoneBoss_CatchHero", catcher);
				GameObject heroEnd = new GameObject("HeroEnd");
				heroEnd.AddComponent<Animation>();
				new GameObject("HeroPigAnim").AddComponent<SmoothMoves.BoneAnimation>().transform.parent = heroEnd.transform;
				Host.PutResource("Stage_StoneBoss/Hero/HeroEnd", heroEnd);
				f.bar01 = new GameObject("Bar01").transform;
				new GameObject("Bar").AddComponent<tk2dSprite>().transform.parent = f.bar01;
				new GameObject("CutPrincess").AddComponent<SmoothMoves.BoneAnimation>().transform.parent = f.princess.transform;
				f.stoneBoss01Obj.AddComponent<SmoothMoves.BoneAnimation>();
				foreach (GameObject g in new[] { f.pig, f.pigShadow, f.boss })
					g.AddComponent<Animation>();
				f.jumpButton.gameObject.AddComponent<tk2dUIItem>();
				f.bg02.position = new Vector3(2.727107f, 0, 0);
				f.endTrans.parent = f.bg03;
				f.barMax = 2;
			});
			Host.Run(1f);
			// The pig falls in at the cut's event: the hero mounts it and the stage starts to scroll.
			flow.SendMessage("PigFall");
			Host.Run(20f);
			Assert.True(moveStage.transform.position.x > 3.5f, "stage at " + moveStage.transform.position.x);
			Assert.Equal(5.454214f, flow.bg01.position.x, 3);
			Assert.False(ES2.Exists("LoadLevel"));
			// Once the bars are passed the end tile comes, and the pig reaching it plays the end.
			Host.Run(25f);
			Assert.Equal(1, ES2.Load<int>("PigTrophy"));
			Assert.Equal(1, ES2.Load<int>("Section01Done"));
			Assert.Equal(7, ES2.Load<int>("Stage"));
			Assert.Equal("Bonus1", ES2.Load<string>("LoadLevel"));
			Assert.Equal(new[] { "6", "Loading" }, Host.LoadedScenes.Take(2));
		}

		// The dark backdrop that stage 16 fades in as the hero's super move starts ends on its second colour.
		[Fact]
		public void Stage16sDarkBackdropFadesInToItsSecondColour()
		{
			Fresh();
			ES2.Save(16, "Stage");
			Host.LoadScene("16");
			Stage16Flow flow = (Stage16Flow)Object.FindObjectOfType(typeof(Stage16Flow));
			// The backdrop's material, which the Player leaves out.
			flow.darkMat = new GameObject("DarkObject").AddComponent<MeshRenderer>().material;
			flow.color1 = new Color(0, 0, 0, 1);
			flow.color2 = new Color(0.2f, 0.2f, 0.3f, 1);
			flow.SendMessage("DarkObjectIn");
			Host.Run(0.5f);
			var props = (Dictionary<string, object>)typeof(Material).GetField("m_props", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(flow.darkMat);
			Assert.Equal(flow.color2, props["_Tint"]);
		}

		// A wave of stage 32 sends in the stage's common enemies from the Enemy pool.
		[Fact]
		public void Stage32sWaveSendsInTheCommonEnemies()
		{
			Fresh();
			ES2.Save(32, "Stage");
			Host.LoadScene("32");
			Stage32Flow flow = (Stage32Flow)Object.FindObjectOfType(typeof(Stage32Flow));
			Host.Step();
			flow.SpawnEnemy_W01();
			Assert.Equal(1, Spawned("Enemy"));
		}
	}
}
