using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
	// The trophy hint prefab: it records which trophy it was told to show.
	public class BossTestHint : MonoBehaviour
	{
		public static List<int> shown = new List<int>();
		public void ChangeTrophy(int index) { shown.Add(index); }
	}

	// Something a trap can reach: it records the damage messages it gets.
	public class BossTestTarget : MonoBehaviour
	{
		public List<string> hits = new List<string>();
		public void ProcessHpL(int d) { hits.Add("L" + d); }
		public void ProcessHpR(int d) { hits.Add("R" + d); }
		public void SnapTrue(GameObject snare) { hits.Add("Snap"); }
		public void ProcessHpOnceL(int d) { hits.Add("L" + d); }
		public void ProcessHpOnceR(int d) { hits.Add("R" + d); }
	}

	// The player as a boss's attack reaches it: it records every damage message it gets.
	public class BossTestPlayer : MonoBehaviour
	{
		public List<string> hits = new List<string>();
		public void ProcessHp(int d) { hits.Add("Hp" + d); }
		public void ProcessHpL(int d) { hits.Add("L" + d); }
		public void ProcessHpR(int d) { hits.Add("R" + d); }
		public void ProcessHpCutterL(int d) { hits.Add("L" + d); }
		public void ProcessHpCutterR(int d) { hits.Add("R" + d); }
		public void ProcessHpOnceL(int d) { hits.Add("L" + d); }
		public void ProcessHpOnceR(int d) { hits.Add("R" + d); }
		public void ProcessHpFall(int d) { hits.Add("Fall" + d); }
		public void ProcessHpAir(int d) { hits.Add("Air" + d); }
		public void ProcessHpThrowHit(int d) { hits.Add("Throw" + d); }
		// Caught by a tentacle, the player lets it throw him, as the player's controller does.
		public void CatchTrue02(GameObject tent) { hits.Add("Caught"); tent.SendMessage("Throw"); }
		public void Hurt() { hits.Add("Hurt"); }
	}

	// The stage beside GameLogic as a boss's death reaches it: it records the messages it gets.
	public class BossTestStage : MonoBehaviour
	{
		public List<string> got = new List<string>();
		public void SaveStageProgress() { got.Add("Save"); }
		public void Score() { got.Add("Score"); }
	}

	// The bosses, traps, props, debris and reward boxes as a stage scene joins them.
	public class BossTests
	{
		// An object whose fields are set before its Awake: built inactive, switched on by the caller.
		static T Inactive<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		static int Active(string pool, string prefab)
		{
			// (A copy left from an earlier test's world is gone: it equals null.)
			return PoolManager.Pools[pool].group.Cast<Transform>().Count(t => t.gameObject != null && t.gameObject.activeSelf && t.name.StartsWith(prefab));
		}

		// Stage 5, the mechanical boss's stage: the flow beside GameLogic, the stage objects as the Player
		// lays them out (the walls and wave triggers far off), the player prefab and the trophy hint prefab.
		// setUp runs before the flow wakes.
		static Stage05Flow Stage05(System.Action<Stage05Flow> setUp)
		{
			List<Component> made = Player.Scenes.LayOutStageObjects();
			GameObject.FindWithTag("MovePad").GetComponent<MovePad>().enabled = false;
			foreach (string n in new[] { "BoundryLeft", "BoundryRight", "BoundryUp", "BoundryDown", "Boundry01", "Boundry02", "BirdSpawnPoint", "Wave01_Trigger", "Wave02_Trigger" })
				GameObject.Find(n).transform.position = new Vector3(50, 0, 0);
			GameObject player = Tagged("Player");
			player.AddComponent<PlayerCtrl_Touch>().enabled = false;
			Host.PutResource("Players/Player", player);
			GameObject hint = new GameObject("TrophyHint");
			hint.AddComponent<BossTestHint>();
			Host.PutResource("Tutorial/TrophyHint", hint);
			Host.PutResource("DamageText", Inactive<tk2dTextMesh>("DamageText").gameObject);
			GameObject root = Tagged("GameLogic");
			root.SetActive(false);
			made.Add(root.AddComponent<GameLogic>());
			Stage05Flow flow = root.AddComponent<Stage05Flow>();
			setUp(flow);
			made.Add(flow);
			foreach (Component c in made)
				Host.FillReferences(c);
			root.SetActive(true);
			return flow;
		}

		// The boss of stage 5 with its hit bars, renderers and animations, hp 30.
		static AutoBossCtrl AutoBoss(Stage05Flow flow)
		{
			AutoBossCtrl boss = Inactive<AutoBossCtrl>("AutoBoss");
			GameObject driver = new GameObject("Driver");
			driver.AddComponent<BoneAnimation>();
			boss.driverRender = driver.AddComponent<SkinnedMeshRenderer>();
			boss.hp = 30;
			Host.FillReferences(boss);
			flow.autoBossCtrl = boss;
			return boss;
		}

		// Lays out stage 5, kills its boss with the player's hits and lets the death run to the score panel.
		static ScorePanel KillAutoBoss(bool usedProps)
		{
			ES2.Save(5, "Stage");
			AutoBossCtrl boss = null;
			Stage05Flow flow = Stage05(f => boss = AutoBoss(f));
			flow.GetComponent<GameLogic>().usedProps = usedProps;
			boss.gameObject.SetActive(true);
			Host.Step();
			boss.SendMessage("ProcessHp", 20);
			boss.SendMessage("ProcessHp", 20);
			Host.Run(20f);
			return GameObject.FindWithTag("ScorePanel").GetComponent<ScorePanel>();
		}

		[Fact]
		public void BossDeathSavesProgressAwardsItsTrophyAndStartsTheScorePanel()
		{
			Host.Reset(NewSave());
			BossTestHint.shown.Clear();
			ScorePanel panel = KillAutoBoss(false);
			Assert.Equal(6, ES2.Load<int>("Stage"));
			Assert.Equal(1, ES2.Load<int>("AutoBossTrophy"));
			Assert.Equal(new[] { 33 }, BossTestHint.shown);
			Assert.Equal("3000", panel.scoreText.text);
		}

		[Fact]
		public void BossTrophyIsNotAwardedAgainNorAfterProps()
		{
			string save = NewSave();
			Host.Reset(save);
			BossTestHint.shown.Clear();
			KillAutoBoss(false);
			Host.Reset(save);
			KillAutoBoss(false);
			Assert.Equal(new[] { 33 }, BossTestHint.shown);

			Host.Reset(NewSave());
			KillAutoBoss(true);
			Assert.False(ES2.Exists("AutoBossTrophy"));
			Assert.Equal(new[] { 33 }, BossTestHint.shown);
		}

		static BossTestTarget Target(string name, int layer, Vector3 pos)
		{
			GameObject go = new GameObject(name);
			go.layer = layer;
			go.transform.position = pos;
			go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			go.AddComponent<BoxCollider>();
			return go.AddComponent<BossTestTarget>();
		}

		[Fact]
		public void GunBulletHitsThePlayerFromTheSideItComesAndNothingOffItsMask()
		{
			Host.Reset(NewSave());
			BossTestTarget player = Target("Player", 10, new Vector3(1, 0.3f, 0));
			player.gameObject.tag = "Player";
			BossTestTarget enemy = Target("Enemy", 9, new Vector3(0.5f, 0.35f, 0));
			FlyGunBullet prefab = Inactive<FlyGunBullet>("FlyGunBullet");
			prefab.moveSpeed = 2;
			prefab.atkRange = 0.05f;
			prefab.hitMask = 1 << 10;
			Host.PutResource("FlyGunBullet", prefab.gameObject);
			SpawnPool pool = PoolManager.Pools["GamePool"];

			Transform left = pool.Spawn(pool.prefabs["FlyGunBullet"], new Vector3(0, 0.4f, 0), Quaternion.identity);
			Host.Run(1f);
			Transform right = pool.Spawn(pool.prefabs["FlyGunBullet"], new Vector3(2, 0.4f, 0), Quaternion.identity);
			Host.Run(1f);

			Assert.Equal(2, player.hits.Count);
			Assert.Contains(player.hits[0], new[] { "L2", "L3" });
			Assert.Contains(player.hits[1], new[] { "R2", "R3" });
			Assert.Empty(enemy.hits);
			Assert.False(left.gameObject.activeSelf);
			Assert.False(right.gameObject.activeSelf);
		}

		[Fact]
		public void PropBreaksAtItsHitCountIntoPiecesAndDropsLoot()
		{
			Host.Reset(NewSave(), 3);
			Add<AudioController>(Tagged("PublicAudio"));
			BreakItem01 item = Inactive<BreakItem01>("BreakItem01");
			item.maxHit = 3;
			Host.FillReferences(item);
			item.gameObject.SetActive(true);
			Host.Step();

			item.SendMessage("StageAtk", 1);
			item.SendMessage("StageAtk", 1);
			Host.Step();
			Assert.True(item.itemRender.enabled);
			Assert.Equal(0, Active("GamePool", "BreakItem01Piece"));

			item.SendMessage("StageAtk", 1);
			Host.Step();
			Assert.False(item.itemRender.enabled);
			Assert.Equal(14, item.gameObject.layer);
			Assert.Equal(7, Active("GamePool", "BreakItem01Piece"));
			Assert.Equal(1, Active("PublicPool", "ItemCoin") + Active("PublicPool", "ItemBijou") + Active("PublicPool", "ItemFood"));
		}

		[Fact]
		public void DoorPieceFliesBouncesAndGoesBackToItsPool()
		{
			Host.Reset(NewSave());
			Add<GameLogic>(Tagged("GameLogic"));
			DoorPiece prefab = Inactive<DoorPiece>("DoorPiece");
			GameObject sprite = new GameObject("Sprite");
			sprite.AddComponent<tk2dSprite>();
			sprite.transform.parent = prefab.transform;
			prefab.pieceTrans = sprite.transform;
			prefab.minX = 0.3f;
			prefab.maxX = 0.5f;
			Host.PutResource("DoorPiece", prefab.gameObject);
			SpawnPool pool = PoolManager.Pools["GamePool"];

			Transform piece = pool.Spawn(pool.prefabs["DoorPiece"], new Vector3(0, 0.3f, 0), Quaternion.identity);
			piece.SendMessage("Sprite03");
			Host.Run(0.3f);
			Assert.True(piece.gameObject.activeSelf);
			Assert.True(piece.position.x > 0.05f);
			Host.Run(5f);
			Assert.False(piece.gameObject.activeSelf);
			Assert.Same(pool.group, piece.parent);
		}

		[Fact]
		public void GhostItemBreaksIntoItsPiecesWhichFallAndGoBackToTheirPool()
		{
			Host.Reset(NewSave());
			Add<GameLogic>(Tagged("GameLogic"));
			Add<CameraCtrl>(Tagged("CameraRoot"));
			Tagged("Player").transform.position = new Vector3(0.3f, 0.198f, 0);
			GhostItemPiece prefab = Inactive<GhostItemPiece>("GhostItemPiece");
			GameObject sprite = new GameObject("Piece");
			tk2dSprite pieceSprite = sprite.AddComponent<tk2dSprite>();
			sprite.transform.parent = prefab.transform;
			prefab.pieceTrans = sprite.transform;
			prefab.minX = 0.3f;
			prefab.maxX = 0.5f;
			Host.PutResource("GhostItemPiece", prefab.gameObject);
			GhostItem item = Inactive<GhostItem>("GhostItem");
			item.type = 1;
			Host.FillReferences(item);
			item.transform.position = new Vector3(0, 0.198f, 0);
			item.gameObject.SetActive(true);
			Host.Step();

			// The item rises, flies at the player and breaks on the ground into seven pieces, each of its sprite.
			item.SendMessage("Ghost");
			for (int i = 0; i < 300 && item.spriteRender.enabled; i++)
				Host.Step();
			Assert.False(item.spriteRender.enabled);
			SpawnPool pool = PoolManager.Pools["GamePool"];
			Transform[] pieces = pool.group.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.StartsWith("GhostItemPiece")).ToArray();
			Assert.Equal(7, pieces.Length);
			int[] sprites = pieces.Select(p => p.GetComponent<GhostItemPiece>().pieceTrans.GetComponent<tk2dSprite>().spriteId).Distinct().OrderBy(id => id).ToArray();
			Assert.Equal(new[] { "Item01Piece01", "Item01Piece02", "Item01Piece03", "Item01Piece04", "Item01Piece05", "Item01Piece06" }.Select(pieceSprite.GetSpriteIdByName).OrderBy(id => id), sprites);
			float[] x0 = pieces.Select(p => p.position.x).ToArray();
			Host.Run(0.3f);
			Assert.All(Enumerable.Range(0, 7), i => Assert.True(System.Math.Abs(pieces[i].position.x - x0[i]) > 0.05f));
			// They bounce down to the ground and go back to the pool.
			Host.Run(5f);
			Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
			Assert.All(pieces, p => Assert.Same(pool.group, p.parent));
		}

		static MoneyBox Box(bool big)
		{
			MoneyBox box = Inactive<MoneyBox>(big ? "BigBox" : "Box");
			box.bossBox = true;
			box.bigBox = big;
			box.autoBoss = true;
			GameObject anim = new GameObject("BoxAnim");
			anim.AddComponent<Animation>();
			box.boxAnim = anim.AddComponent<tk2dSpriteAnimator>();
			Host.FillReferences(box);
			return box;
		}

		[Fact]
		public void RewardBoxesOpenInTurnAndTheBigBoxSavesItsOutfit()
		{
			Host.Reset(NewSave());
			ES2.Save(6, "Stage");
			LevelHintCtrl hint = Inactive<LevelHintCtrl>("LevelHint");
			Host.FillReferences(hint);
			foreach (GameObject text in new[] { hint.chargeMoveText, hint.whirlMoveText, hint.smashMoveText, hint.superMoveText, hint.iceMoveText, hint.electricMoveText, hint.outfitText })
				text.SetActive(false);
			Host.PutResource("Tutorial/LevelHint", hint.gameObject);
			BossBoxRoot root = Inactive<BossBoxRoot>("BossBoxRoot");
			root.box = new[] { Box(false), Box(false) };
			root.bigBox = new[] { Box(true) };
			Stage05Flow flow = Stage05(f => { AutoBoss(f); f.bossBoxRoot = root; });
			hint.gameObject.SetActive(true);
			root.gameObject.SetActive(true);
			MoneyBox[] boxes = { root.box[0], root.box[1], root.bigBox[0] };
			foreach (MoneyBox b in boxes)
				b.gameObject.SetActive(true);
			Host.Step();
			Assert.All(boxes, b => Assert.False(b.render.enabled));

			// The score panel is done: the flow opens the boxes one by one.
			flow.SendMessage("ScoreFinish");
			Host.Run(0.5f);
			Assert.Equal(new[] { true, false, false }, boxes.Select(b => b.render.enabled));
			Host.Run(0.12f);
			Assert.Equal(new[] { true, true, false }, boxes.Select(b => b.render.enabled));
			Host.Run(0.12f);
			Assert.Equal(new[] { true, true, true }, boxes.Select(b => b.render.enabled));

			// The big box of this boss breaks at its fourth hit and hints its outfit; tapping the hint saves it.
			for (int i = 0; i < 4; i++)
				root.bigBox[0].SendMessage("StageAtk", 1);
			Host.Step();
			GameObject shown = GameObject.Find("LevelHint(Clone)");
			Assert.NotNull(shown);
			shown.SendMessage("HideLevelHint");
			Assert.Equal(1, ES2.Load<int>("Outfit1"));
			Assert.Equal(1f, Time.timeScale);
		}

		// A boss as its stage holds it: the body with its animation rig children, beside the objects
		// it finds by tag and name.
		static MonoBehaviour Boss(System.Type type, int hp, System.Action<MonoBehaviour> setUp = null)
		{
			Add<AudioController>(Tagged("Audio"));
			Add<AudioController>(Tagged("PublicAudio"));
			Add<CameraCtrl>(Tagged("CameraRoot"));
			Add<ScorePanel>(Tagged("ScorePanel"));
			Add<GameLogic>(Tagged("GameLogic"));
			foreach (string n in new[] { "BoundryLeft", "BoundryRight", "BoundryUp", "BoundryDown" })
				new GameObject(n);
			GameObject player = Tagged("Player");
			player.layer = 10;
			new GameObject("HeroAnim").transform.parent = player.transform;
			GameObject hint = new GameObject("TrophyHint");
			hint.AddComponent<BossTestHint>();
			Host.PutResource("Tutorial/TrophyHint", hint);
			Host.PutResource("DamageText", Inactive<tk2dTextMesh>("DamageText").gameObject);
			GameObject go = new GameObject(type.Name);
			go.SetActive(false);
			foreach (string n in new[] { "BossAnim", "BossAnimL", "BossAnimR" })
			{
				GameObject anim = new GameObject(n);
				anim.transform.parent = go.transform;
				anim.AddComponent<BoneAnimation>();
				anim.AddComponent<SkinnedMeshRenderer>();
				GameObject root = new GameObject("Root");
				root.transform.parent = anim.transform;
				new GameObject("MoveCtrl").transform.parent = root.transform;
				new GameObject("Trigger").transform.parent = root.transform;
			}
			go.AddComponent<Animation>();
			MonoBehaviour boss = (MonoBehaviour)go.AddComponent(type);
			type.GetField("hp").SetValue(boss, hp);
			Host.FillReferences(boss);
			setUp?.Invoke(boss);
			go.SetActive(true);
			// Some bosses hide themselves until their stage calls them in.
			Host.Run(0.2f);
			go.SetActiveRecursively(true);
			return boss;
		}

		[Theory]
		[InlineData(typeof(WildBossCtrl), "WildBossTrophy", 34)]
		[InlineData(typeof(SlimeBossCtrl), "SlimeBossTrophy", 35)]
		[InlineData(typeof(GoblinBossCtrl), "GoblinBossTrophy", 36)]
		[InlineData(typeof(FishBossCtrl), "FishBossTrophy", 37)]
		[InlineData(typeof(SpiderBossCtrl), "SpiderBossTrophy", 38)]
		[InlineData(typeof(RobotBossCtrl), "RobotBossTrophy", 39)]
		[InlineData(typeof(IceBossCtrl), "IceBossTrophy", 40)]
		[InlineData(typeof(DeathBossCtrl), "DeathBossTrophy", 41)]
		[InlineData(typeof(SkullBossCtrl), "SkullBossTrophy", 42)]
		public void EachBossAwardsItsTrophyAtItsDeath(System.Type type, string key, int trophy)
		{
			Host.Reset(NewSave());
			BossTestHint.shown.Clear();
			MonoBehaviour boss = Boss(type, 30);
			boss.SendMessage("ProcessHp", 40);
			Host.Run(20f);
			Assert.Equal(1, ES2.Load<int>(key));
			Assert.Equal(new[] { trophy }, BossTestHint.shown);
		}

		[Fact]
		public void SpiderSpitLeapsToItsMarkAndItsSnareCatchesThePlayerThere()
		{
			Host.Reset(NewSave());
			BossTestTarget player = Target("Player", 10, new Vector3(1, 0.2f, 0));
			player.gameObject.tag = "Player";
			SpiderBossSpit spit = Inactive<SpiderBossSpit>("SpiderBossSpit");
			GameObject sprite = new GameObject("Sprite");
			sprite.AddComponent<Animation>();
			sprite.transform.parent = spit.transform;
			Host.PutResource("SpiderBossSpit", spit.gameObject);
			SpiderBossSpitSnap snap = Inactive<SpiderBossSpitSnap>("SpiderBossSpitSnap");
			snap.durTime = 3;
			snap.fadeSpeed = 1;
			Host.FillReferences(snap);
			Host.PutResource("SpiderBossSpitSnap", snap.gameObject);
			SpawnPool pool = PoolManager.Pools["GamePool"];

			Transform blob = pool.Spawn(pool.prefabs["SpiderBossSpit"], new Vector3(0, 0.2f, 0), Quaternion.identity);
			blob.SendMessage("Move", player.transform.position);
			Host.Run(0.5f);
			Assert.Empty(player.hits);
			Host.Run(0.5f);
			Assert.False(blob.gameObject.activeSelf);
			Assert.Equal(1, Active("GamePool", "SpiderBossSpitSnap"));
			Assert.Contains("Snap", player.hits);
		}

		[Fact]
		public void CalledInTheBossRushesThePlayerInReachAndTakesItsHits()
		{
			Host.Reset(NewSave());
			AutoBossCtrl boss = (AutoBossCtrl)Boss(typeof(AutoBossCtrl), 100);
			boss.hitMask = 1 << 10;
			// The rush clip moves the body through this control's scale; the art is missing, so it rests.
			boss.atkMoveCtrl.localScale = Vector3.zero;
			GameObject player = GameObject.FindWithTag("Player");
			player.transform.position = new Vector3(-0.15f, 0, 0);
			player.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			player.AddComponent<BoxCollider>();
			BossTestTarget hit = player.AddComponent<BossTestTarget>();
			boss.StartCoroutine(boss.Launch());
			Host.Run(3.9f);
			Assert.Empty(hit.hits);
			Host.Run(1f);
			Assert.NotEmpty(hit.hits);
			Assert.All(hit.hits, h => Assert.Contains(h, new[] { "R4", "R5" }));

			boss.SendMessage("ProcessHp", 30);
			Assert.Equal(70, boss.hp);
		}

		// A boss's fight: the boss laid out as its stage holds it, its rig's motion at rest (the clips are
		// missing), and the player standing at the given place, on the player layer its hitMask reaches.
		static MonoBehaviour Fight(System.Type type, int hp, Vector3 playerAt, out BossTestPlayer player, System.Action<MonoBehaviour> setUp = null)
		{
			MonoBehaviour boss = Boss(type, hp, setUp);
			System.Reflection.FieldInfo mask = type.GetField("hitMask");
			if (mask != null)
				mask.SetValue(boss, (LayerMask)(1 << 10));
			foreach (Transform t in boss.GetComponentsInChildren<Transform>(true).Where(t => t.name == "MoveCtrl"))
				t.localScale = Vector3.zero;
			GameObject go = GameObject.FindWithTag("Player");
			go.transform.position = playerAt;
			go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			go.AddComponent<BoxCollider>();
			player = go.AddComponent<BossTestPlayer>();
			return boss;
		}

		static T Fight<T>(int hp, Vector3 playerAt, out BossTestPlayer player, System.Action<T> setUp = null) where T : MonoBehaviour
		{
			return (T)Fight(typeof(T), hp, playerAt, out player, b => setUp?.Invoke((T)b));
		}

		static int Hp(MonoBehaviour boss)
		{
			return (int)boss.GetType().GetField("hp").GetValue(boss);
		}

		// The bosses whose stage lets them loose with the cut's CanMove event: each closes in on the
		// player by its own rules and strikes from its side.
		[Theory]
		[InlineData(typeof(WildBossCtrl))]
		[InlineData(typeof(GoblinBossCtrl))]
		[InlineData(typeof(SpiderBossCtrl))]
		[InlineData(typeof(RobotBossCtrl))]
		[InlineData(typeof(DeathBossCtrl))]
		public void LetLooseTheBossStrikesThePlayerInReachAndTakesItsHits(System.Type type)
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			MonoBehaviour boss = Fight(type, 100, new Vector3(0.2f, 0.2f, 0), out player);
			Host.Run(2f);
			Assert.Empty(player.hits);
			boss.SendMessage("CanMove");
			Host.Run(8f);
			Assert.NotEmpty(player.hits);
			Assert.Contains(player.hits, h => h.StartsWith("L"));

			boss.SendMessage("ProcessHp", 30);
			Assert.Equal(70, Hp(boss));
		}

		[Fact]
		public void FishBossSurfacesThenLeapsAndRushesAtThePlayerAndTakesItsHits()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			FishBossCtrl boss = Fight<FishBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player, b => b.atkRange = 0.6f);
			Host.Run(2f);
			Assert.Empty(player.hits);
			// The stage's cut ends: the boss comes out of the water and its pattern starts.
			boss.StartCoroutine(boss.BossStart());
			Host.Run(8f);
			Assert.NotEmpty(player.hits);
			Assert.All(player.hits, h => Assert.Contains(h, new[] { "L6", "L7", "R6", "R7" }));

			boss.SendMessage("ProcessHp", 30);
			Assert.Equal(70, boss.hp);
		}

		[Fact]
		public void IceBossDropsIceStonesOnThePlayerThenBlinksAwayAndTakesItsHits()
		{
			Host.Reset(NewSave());
			Host.PutResource("IceStoneTarget", Inactive<IceStoneTarget>("IceStoneTarget").gameObject);
			IceStoneBoss stone = Inactive<IceStoneBoss>("IceStoneBoss");
			stone.movement = new Vector3(0, -1, 0);
			stone.speed = 1;
			stone.groundHeight = 0.198f;
			stone.mask = 1 << 10;
			Host.PutResource("IceStoneBoss", stone.gameObject);
			BossTestPlayer player;
			IceBossCtrl boss = Fight<IceBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player);
			// The stage launches the boss; after its show it marks the player's place five times.
			boss.SendMessage("Launch");
			Host.Run(7f);
			Assert.Empty(player.hits);
			Assert.Equal(0f, boss.transform.position.x);
			Host.Run(3.5f);
			Assert.Equal(5, player.hits.Count);
			Assert.All(player.hits, h => Assert.Contains(h, new[] { "L20", "R20" }));
			Assert.InRange(boss.transform.position.x, 1.68f, 3.3f);

			boss.SendMessage("ProcessHp", 30);
			Assert.Equal(70, boss.hp);
		}

		[Fact]
		public void SlimeBossLeapsOntoThePlayerAndTakesItsHits()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			SlimeBossCtrl boss = Fight<SlimeBossCtrl>(0, new Vector3(0.2f, 0.2f, 0), out player, b => { b.startSepNum = 2; b.sep2Hp = 100; });
			Assert.Equal(100, boss.hp);
			// The stage shows the boss: it lands, calls its slimes and starts to hunt.
			boss.StartCoroutine(boss.ShowBoss());
			Host.Run(4f);
			Assert.NotEmpty(player.hits);
			Assert.All(player.hits, h => Assert.Contains(h, new[] { "L7", "R7" }));

			boss.SendMessage("ProcessHp", 30);
			Assert.Equal(70, boss.hp);
		}

		[Fact]
		public void SeaFloorBossHurtsThePlayerAtItsMouthOnceLaunchedAndLosesOneHpAHit()
		{
			Host.Reset(NewSave());
			Add<AudioController>(Tagged("Audio"));
			Add<CameraCtrl>(Tagged("CameraRoot"));
			Add<ScorePanel>(Tagged("ScorePanel"));
			Add<GameLogic>(Tagged("GameLogic"));
			GameObject swim = Target("PlayerSwim", 10, new Vector3(1.1f, 0.2f, 0)).gameObject;
			swim.tag = "PlayerSwim";
			BossTestPlayer player = swim.AddComponent<BossTestPlayer>();
			SeaFloorBossCtrl boss = Inactive<SeaFloorBossCtrl>("SeaFloorBoss");
			boss.gameObject.AddComponent<Animation>();
			boss.hitMask = 1 << 10;
			Host.FillReferences(boss);
			boss.colliderTrans.position = new Vector3(1, 0.2f, 0);
			boss.gameObject.SetActive(true);
			Host.Run(1f);
			// Stage 42 launches the boss: after its show its mouth bites whatever swims into it.
			boss.StartCoroutine(boss.Launch());
			Host.Run(2.4f);
			Assert.Empty(player.hits);
			Host.Run(0.2f);
			Assert.NotEmpty(player.hits);
			Assert.All(player.hits, h => Assert.Equal("Hp10", h));
			Assert.Equal(9, boss.colliderTrans.gameObject.layer);

			// Whatever the blow, each hit takes one of its 300 hp off the bar.
			boss.SendMessage("ProcessHp", 30);
			boss.SendMessage("ProcessHp", 30);
			boss.SendMessage("ProcessHp", 30);
			Host.Step();
			Assert.Equal(297f / 300f, boss.hpBar01.Value, 4);
		}

		[Fact]
		public void SeaMonsterTentacleStrikesThePlayerAtItsMarkAndItsHitsTakeTheHeadsHp()
		{
			Host.Reset(NewSave());
			Add<AudioController>(Tagged("Audio"));
			Add<AudioController>(Tagged("PublicAudio"));
			Add<CameraCtrl>(Tagged("CameraRoot"));
			Add<GameLogic>(Tagged("GameLogic"));
			Host.PutResource("DamageText", Inactive<tk2dTextMesh>("DamageText").gameObject);
			GameObject go = Target("Player", 10, new Vector3(1, 0.2f, 0)).gameObject;
			go.tag = "Player";
			BossTestPlayer player = go.AddComponent<BossTestPlayer>();
			// The head and, of its four tentacles, the one whose mark is by the player.
			SeaMonsterHeadCtrl head = Inactive<SeaMonsterHeadCtrl>("SeaMonsterHead");
			head.gameObject.AddComponent<Animation>();
			SeaMonsterJointCtrl tent = Inactive<SeaMonsterJointCtrl>("Tent01");
			tent.transform.parent = head.transform;
			head.jointCtrl01 = head.jointCtrl02 = head.jointCtrl03 = head.jointCtrl04 = tent;
			Host.FillReferences(head);
			tent.bossHeadCtrl = head;
			foreach (string n in new[] { "TentBase", "TentTip" })
			{
				GameObject part = new GameObject(n);
				part.transform.parent = tent.transform;
				part.AddComponent<SkinnedMeshRenderer>();
				if (n == "TentBase") tent.modifyColorBase = part.AddComponent<ModifyColor>();
				else tent.modifyColorTip = part.AddComponent<ModifyColor>();
			}
			tent.tentIndex = 1;
			tent.atkRange = 0.2f;
			tent.mask = 1 << 10;
			Host.FillReferences(tent);
			tent.targetPos.position = new Vector3(1.05f, 0.2f, 0);
			head.gameObject.SetActive(true);
			tent.gameObject.SetActive(true);
			Host.Run(1f);
			Assert.Empty(player.hits);
			// Stage 40 wakes the tentacle: it strikes at its mark while the player stands there.
			head.SendMessage("AiTrue");
			Host.Run(3f);
			Assert.Empty(player.hits);
			Host.Run(2f);
			Assert.Equal(new[] { "L20" }, player.hits);

			// The player's hits on the tentacle come off it and off the head's bar, which holds all four.
			tent.SendMessage("ProcessHp", 30);
			Host.Step();
			Assert.Equal(1170, tent.hp);
			Assert.Equal(4770, head.hp);
			Assert.Equal(4770f / 4800f, head.hpBar01.Value, 4);
		}

		[Fact]
		public void SkullBossSlamsItsHandOnThePlayerBesideItAndItsHandsTakeTheHits()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			SkullBossCtrl boss = Fight<SkullBossCtrl>(0, new Vector3(-0.27f, 0.2f, -0.26f), out player, b =>
			{
				b.hpSet = 100;
				b.atkRange = 0.15f;
				// The player's controller, whose state the boss reads.
				GameObject.FindWithTag("Player").AddComponent<PlayerCtrl_Touch>().enabled = false;
			});
			SkullBossHand hand = Inactive<SkullBossHand>("HandL");
			hand.bossCtrl = boss;
			Host.FillReferences(hand);
			hand.gameObject.SetActive(true);
			// Stage 35 shows the boss: it rises, roars and starts to fight.
			boss.SendMessage("Show");
			Host.Run(4f);
			Assert.Empty(player.hits);
			Host.Run(4f);
			Assert.NotEmpty(player.hits);
			Assert.All(player.hits, h => Assert.Matches("^L(8|9|1[0-4])$", h));

			// The player's hits land on its hands, which take them off the boss's bar.
			hand.SendMessage("ProcessHp", 30);
			Host.Step();
			Assert.Equal(70, boss.hp);
			Assert.Equal(0.7f, boss.hpBar01.Value, 4);
		}

		// The stone boss of stage 6 has no hp to take hits: its attack is the eye laser that the chase
		// marks under the pig.
		[Fact]
		public void StoneBossLaserMarkFiresItsBeamOnThePigAfterItsWaitAndNothingOffItsMask()
		{
			Host.Reset(NewSave());
			Add<GameLogic>(Tagged("GameLogic"));
			GameObject pig = Target("PlayerPig", 10, new Vector3(1.08f, 0.3f, -0.05f)).gameObject;
			BossTestPlayer hurt = pig.AddComponent<BossTestPlayer>();
			GameObject enemy = Target("Enemy", 9, new Vector3(1.0f, 0.3f, -0.05f)).gameObject;
			BossTestPlayer other = enemy.AddComponent<BossTestPlayer>();
			StoneBossLaserTarget mark = Inactive<StoneBossLaserTarget>("LaserTarget");
			mark.yieldTime = 1;
			Host.PutResource("LaserTarget", mark.gameObject);
			StoneBossLaserBeam beam = Inactive<StoneBossLaserBeam>("LaserBeam");
			beam.hitMask = 1 << 10;
			Host.FillReferences(beam);
			Host.PutResource("LaserBeam", beam.gameObject);
			SpawnPool pool = PoolManager.Pools["GamePool"];

			Transform target = pool.Spawn(pool.prefabs["LaserTarget"], new Vector3(1, 0.2f, 0), Quaternion.Euler(90, 0, 0));
			Host.Run(0.9f);
			Assert.Empty(hurt.hits);
			Host.Run(0.3f);
			Assert.Equal(new[] { "Hurt" }, hurt.hits);
			Assert.Empty(other.hits);
			Assert.False(target.gameObject.activeSelf);
			Assert.Equal(1, Active("GamePool", "LaserBeam"));
			Host.Run(0.5f);
			Assert.Equal(0, Active("GamePool", "LaserBeam"));
		}

		// Blows and an ice hurt that land as the fish boss goes down start no second death.
		[Fact]
		public void FishBossDiesOnceThoughMoreHitsLandAfterItsKillingBlow()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			FishBossCtrl boss = Fight<FishBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player);
			BossTestStage stage = GameObject.FindWithTag("GameLogic").AddComponent<BossTestStage>();
			boss.SendMessage("ProcessHp", 120);
			boss.SendMessage("ProcessHp", 30);
			boss.SendMessage("IceHurt", 30);
			Host.Run(9f);
			Assert.Equal(new[] { "Save", "Score" }, stage.got);
		}

		// Killed as it winds up a leap, the wild boss neither lands it on the player nor comes back
		// onto the hittable layer.
		[Fact]
		public void WildBossKilledAsItWindsUpALeapDoesNotLandIt()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			WildBossCtrl boss = Fight<WildBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player);
			BoneAnimation anim = boss.transform.Find("BossAnim").GetComponent<BoneAnimation>();
			boss.SendMessage("CanMove");
			for (int i = 0; i < 1800 && !anim.IsPlaying("Jump"); i++)
				Host.Step();
			Assert.True(anim.IsPlaying("Jump"));
			boss.SendMessage("ProcessHp", 200);
			Host.Step();
			player.hits.Clear();
			Host.Run(3f);
			Assert.Empty(player.hits);
			Assert.Equal(14, boss.gameObject.layer);
		}

		// The ice spirit beside the player closes on an enemy and fires one volley an attack: four to
		// fourteen shards, not one volley a frame.
		[Fact]
		public void IceSpiritFiresOneVolleyAnAttackAtItsEnemy()
		{
			Host.Reset(NewSave());
			Tagged("Player");
			new GameObject("BoundryUp");
			new GameObject("BoundryDown");
			GameObject enemy = Target("Enemy", 9, new Vector3(1, 0.2f, 0)).gameObject;
			enemy.AddComponent<ShareAttr>().hp = 100;
			IceGodCtrl god = Inactive<IceGodCtrl>("IceGod");
			god.transform.position = new Vector3(0.5f, 0.2f, 0);
			GameObject anim = new GameObject("IceGodAnim");
			anim.transform.parent = god.transform;
			god.thisAnim = anim.AddComponent<BoneAnimation>();
			god.thisAnimTrans = anim.transform;
			god.smokeInterval = 100;
			god.findRange = 1;
			god.findMask = 1 << 9;
			god.findEnemyInterval = 0.1f;
			god.followPlayerRange = 0.5f;
			god.followPosIntervalMin = god.followPosIntervalMax = 1;
			god.gameObject.SetActive(true);
			Host.Run(2.5f);
			Assert.Same(enemy.transform, god.enemyTargetTrans);
			Assert.InRange(Active("PublicPool", "SuperIce01"), 4, 14);
		}

		// The spider boss's dash ends after its fifth pass, once it has crossed a third of the arena
		// from the wall it came in by, not at once beyond that wall.
		[Fact]
		public void SpiderBossDashEndsAThirdOfTheWayIntoTheArenaAfterItsLastPass()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			SpiderBossCtrl boss = Fight<SpiderBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player);
			GameObject.Find("BoundryLeft").transform.position = new Vector3(-1, 0, 0);
			GameObject.Find("BoundryRight").transform.position = new Vector3(1, 0, 0);
			boss.SendMessage("CanMove");
			boss.StartCoroutine("Dash");
			Host.Run(2f);
			Assert.Equal(14, boss.gameObject.layer);
			for (int i = 0; i < 1200 && boss.gameObject.layer == 14; i++)
				Host.Step();
			Assert.Equal(9, boss.gameObject.layer);
			Assert.InRange(boss.transform.position.x, -0.34f, 0.34f);
		}

		// Let loose beside a player a little off its depth line, the spider boss steps in line and bites.
		[Fact]
		public void SpiderBossStepsInLineWithAPlayerBesideItAndBites()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			// The inspector's pace, which ProcessAnimation keeps once the boss runs.
			SpiderBossCtrl boss = Fight<SpiderBossCtrl>(100, new Vector3(0.2f, 0.2f, 0.05f), out player, b => b.moveSpeed = 0.18f);
			boss.SendMessage("CanMove");
			Host.Run(6f);
			Assert.Contains(player.hits, h => h.StartsWith("L"));
		}

		// A spider boss set burning trails small fires.
		[Fact]
		public void ABurningSpiderBossTrailsSmallFires()
		{
			Host.Reset(NewSave());
			BossTestPlayer player;
			SpiderBossCtrl boss = Fight<SpiderBossCtrl>(100, new Vector3(0.2f, 0.2f, 0), out player);
			boss.SendMessage("CanMove");
			boss.SendMessage("Burn", 3f);
			Host.Run(1f);
			Assert.NotEqual(0, Active("PublicPool", "SmallFire"));
		}
	}
}
