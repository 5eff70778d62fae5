/*
 * Tests the enemy controllers inside a laid-out stage. Each test calls Fresh, builds the stage
 * with LayOutStage or loads a scene, and registers hand-built prefabs with Host.PutResource before
 * anything spawns them. It then drives the enemies through SendMessage calls such as ProcessHp,
 * ProcessHpAir and Burn. Host.Step advances frames and Host.Run advances time. Results are read
 * from the GameLogic found by tag (its counters and enemy arrays), from the controllers' public
 * fields and layers, and from Active, which counts live objects in the shared PoolManager pools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
	// The fighting enemies as a stage scene joins them: the stage around the hero, the enemies
	// spawned from the "Enemy" pool, hit through the messages the hero's attacks send.
	public class EnemyTests
	{
		// The stage around the hero as the Player lays it out, at that difficulty. Two frames run.
		static GameLogic LayOutStage(int difficulty)
		{
			// Stage comes from World and returns the hero's touch controller. The GameLogic lookup
			// on the next line needs the stage to have created an object tagged GameLogic.
			PlayerCtrl_Touch player = Stage("EnemyTest");
			GameLogic gl = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
			// Set before any frame runs. The tests then pair each difficulty with the matching
			// EnemyAttr level: 3 with enemy_Hp_Lv3, 15 with enemy_Power_Lv15.
			gl.difficulty = difficulty;
			Host.Step(2);
			// The stage flow hands the controls over once its intro is done.
			player.movePad.CtrlTrue();
			return gl;
		}

		// An enemy prefab as the "Enemy" pool holds it: the controller with its shadow, colour,
		// siege and weapon scripts, and the animated body "EnemyAnim". Built inactive, so that
		// nothing wakes before the pool spawns a copy.
		static T EnemyPrefab<T>(string name) where T : MonoBehaviour
		{
			// The name is also the key that Spawn later uses in the "Enemy" pool's prefabs, so
			// both calls must use the same string.
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.tag = "Enemy";
			// Layer 9 is the layer the tests expect an enemy to be back on once it has got up
			// again.
			go.layer = 9;
			// Builds the nested EnemyAnim, Root, MoveCtrl chain of children under the prefab. The
			// body carries both the bone animation and a skinned renderer.
			GameObject anim = Child(go, "EnemyAnim");
			anim.AddComponent<BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			Child(Child(anim, "Root"), "MoveCtrl");
			T ctrl = go.AddComponent<T>();
			// The four helper scripts are added by Type after the controller T, so every enemy
			// kind built here carries the same set.
			foreach (Type t in new[] { typeof(SpawnShadow), typeof(ModifyColor), typeof(SiegeLogic), typeof(EnemyWeapons) })
				go.AddComponent(t);
			foreach (string f in new[] { "parObj", "parObjFall" })
			{
				// GetField with default flags finds only public instance fields. Controller types
				// without parObj or parObjFall get no particle child for that name.
				var field = typeof(T).GetField(f);
				if (field != null) field.SetValue(ctrl, Child(go, f).AddComponent<ParticleSystem>().gameObject);
			}
			// It strikes the hero's layer 10 and the pets' layer 24.
			var mask = typeof(T).GetField("hitMask");
			// The mask is (1 << 10) | (1 << 24) = 1024 + 16777216 = 16778240. It is set only on
			// controllers that declare a public hitMask field.
			if (mask != null) mask.SetValue(ctrl, (LayerMask)((1 << 10) | (1 << 24)));
			// Runs after the reflective fields are set, and before the prefab is registered as a
			// resource.
			Host.FillReferences(ctrl);
			Host.PutResource(name, go);
			return ctrl;
		}

		/// <summary>
		/// Spawns from the "Enemy" pool at pos with no rotation. Callers that know the controller
		/// type only at run time pass Transform and then call GetComponent(type).
		/// </summary>
		static T Spawn<T>(string prefab, Vector3 pos) where T : Component
		{
			SpawnPool pool = PoolManager.Pools["Enemy"];
			return pool.Spawn(pool.prefabs[prefab], pos, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Counts only the direct children of the pool's group that are active, so despawned copies
		/// are left out. Names match by prefix, so "ItemCoin" also matches names that continue
		/// after it. With no prefixes given, the count is 0.
		/// </summary>
		static int Active(string pool, params string[] prefabs)
		{
			return PoolManager.Pools[pool].group.Cast<Transform>().Count(t => t.gameObject.activeSelf && prefabs.Any(p => t.name.StartsWith(p)));
		}

		[Fact]
		public void MagicEnemyTakesItsLevelsStatsTakesHitsAndCriticalsDiesIsCountedAndDropsLoot()
		{
			Fresh();
			GameLogic gl = LayOutStage(3);
			// The prefab's defRate of 0 is carried by the spawned copy, so hits are not blocked
			// until the test raises defRate on the copy itself.
			EnemyPrefab<MagicEnemyCtrl01>("Enemy05").defRate = 0;
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			// Two frames after spawning, the copy has taken its hp from the difficulty-3 level.
			Assert.Equal(EnemyAttr.enemy_Hp_Lv3, enemy.hp);
			Assert.Equal(1, gl.enemyCount);
			Assert.Same(enemy.gameObject, gl.enemys[0]);

			gl.criRate = 0;
			// SendMessage runs ProcessHp at once, so the hp can be checked without stepping a
			// frame.
			enemy.gameObject.SendMessage("ProcessHp", 10);
			Assert.Equal(EnemyAttr.enemy_Hp_Lv3 - 10, enemy.hp);
			// With the critical rate at 1, the same blow of 10 takes 20: hp goes from Lv3 - 10 to
			// Lv3 - 30.
			gl.criRate = 1;
			enemy.gameObject.SendMessage("ProcessHp", 10);
			Assert.Equal(EnemyAttr.enemy_Hp_Lv3 - 30, enemy.hp);
			// Each hit taken counts on the combo; a blocked one keeps it going without counting.
			Assert.Equal("2", gl.hitsText.text);
			// 1.5 s is short of the two quiet seconds that end the combo, so the count stays "2"
			// going into the blocked hit.
			Host.Run(1.5f);
			enemy.defRate = 1;
			// With defRate at 1 the blow is blocked. Hp stays at Lv3 - 30, and after another 1.5 s
			// the combo still reads "2".
			enemy.gameObject.SendMessage("ProcessHp", 10);
			Assert.Equal(EnemyAttr.enemy_Hp_Lv3 - 30, enemy.hp);
			Host.Run(1.5f);
			Assert.Equal("2", gl.hitsText.text);
			enemy.defRate = 0;

			// The killing blow clears the enemy's slot in enemys at once, before any frame runs,
			// and counts as the third hit.
			enemy.gameObject.SendMessage("ProcessHp", 999);
			Assert.Null(gl.enemys[0]);
			Assert.Equal("3", gl.hitsText.text);
			// Six seconds cover the death and the return to the pool, and also let the combo
			// lapse.
			Host.Run(6f);
			// Two quiet seconds end the combo.
			Assert.Equal("", gl.hitsText.text);
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Equal(0, gl.enemyCount);
			Assert.Equal(1, gl.killCount);
			// The kill leaves exactly one pickup among coin, bijou and food.
			Assert.Equal(1, Active("PublicPool", "ItemCoin", "ItemBijou", "ItemFood"));
		}

		[Fact]
		public void ADecoyHitTurnsIntoARealEnemyThatTakesTheBlow()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			// Only the prefab is registered here. The decoy's hit is what spawns an Enemy11 from
			// the pool.
			EnemyPrefab<EnemyCtrl>("Enemy11");
			MopEnemy mop = Obj("MopEnemy", null, typeof(MopEnemy)).GetComponent<MopEnemy>();
			// The decoy is not spawned from a pool, so its references are filled by hand before
			// its first frame.
			Host.FillReferences(mop);
			Host.Step(1);

			mop.gameObject.SendMessage("ProcessHp", 10);
			// Three frames give the decoy time to swap in the real enemy.
			Host.Step(3);

			EnemyCtrl enemy = PoolManager.Pools["Enemy"].group.GetComponentInChildren<EnemyCtrl>();
			// 190 is the new enemy's hp after taking the decoy's blow of 10.
			Assert.Equal(190, enemy.hp);
			Assert.Equal(1, gl.enemyCount);
			// After the swap the decoy is moved to layer 14 and its shadow is switched off.
			Assert.Equal(14, mop.gameObject.layer);
			Assert.False(mop.shadowRender.enabled);
		}

		[Fact]
		public void AShieldEnemyBlocksUntilItsShieldBreaksAndRarelyDropsItsWeapon()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			// Allows weapon drops, so the bound at the end has something to count.
			gl.canDropWeapons = true;
			EnemyPrefab<ShieldEnemyCtrl>("Enemy04");
			for (int i = 0; i < 8; i++)
			{
				ShieldEnemyCtrl enemy = Spawn<ShieldEnemyCtrl>("Enemy04", new Vector3(1, 0.1981766f, 0));
				Host.Step(2);
				// Read after the copy has set up its hp, so the first blow can be compared against
				// it.
				int hp = enemy.hp;
				// The first heavy blow of 150 is taken on the shield and leaves hp unchanged.
				enemy.gameObject.SendMessage("ProcessHp", 150);
				Assert.Equal(hp, enemy.hp);
				Host.Step(1);
				// One frame later, with the shield gone, 999 kills it. Six seconds then return the
				// copy to the pool for the next round.
				enemy.gameObject.SendMessage("ProcessHp", 999);
				Host.Run(6f);
				Assert.False(enemy.gameObject.activeSelf);
			}
			Assert.Equal(8, gl.killCount);
			// Eight kills give exactly eight pickups.
			Assert.Equal(8, Active("PublicPool", "ItemCoin", "ItemBijou", "ItemFood"));
			// The drop is random, so only an upper bound of two weapons in eight kills is checked.
			Assert.True(Active("PrePool", "WeaponsItem") <= 2);
		}

		[Fact]
		public void AnEnemyGivenTheAttackTurnHitsThePlayerInReach()
		{
			Fresh();
			GameLogic gl = LayOutStage(15);
			HpLogic hp = GameObject.FindWithTag("Player").GetComponent<HpLogic>();
			int before = hp.hp;
			EnemyPrefab<MagicEnemyCtrl01>("Enemy05").defRate = 0;
			// Spawned at x 0.2, close enough that the reach test named in the comment below
			// passes.
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(0.2f, 0.1981766f, 0));
			// Thirty frames let the enemy settle before its attack is forced.
			Host.Step(30);
			// The AI's reach test, as its follow step calls it once the hero is within 0.23.
			enemy.gameObject.SendMessage("AttackTest");
			Host.Run(2f);
			// The loss must be the level-15 power or one less.
			Assert.InRange(before - hp.hp, EnemyAttr.enemy_Power_Lv15 - 1, EnemyAttr.enemy_Power_Lv15);
		}

		[Fact]
		public void ABigEnemyHasThreeTimesTheLevelsHpAndIsCountedAmongTheBigOnes()
		{
			Fresh();
			GameLogic gl = LayOutStage(2);
			// Registered under a "BigEnemy" name and counted in the big enemies' arrays and
			// counters, not in enemys.
			EnemyPrefab<BigEnemyCtrl>("BigEnemy01");
			BigEnemyCtrl enemy = Spawn<BigEnemyCtrl>("BigEnemy01", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			// At difficulty 2, hp is 3 × enemy_Hp_Lv2.
			Assert.Equal(3 * EnemyAttr.enemy_Hp_Lv2, enemy.hp);
			Assert.Equal(1, gl.enemyCountBig);
			Assert.Same(enemy.gameObject, gl.enemysBig[0]);

			enemy.gameObject.SendMessage("ProcessHp", 9999);
			Host.Run(6f);
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Null(gl.enemysBig[0]);
			Assert.Equal(0, gl.enemyCountBig);
			Assert.Equal(1, gl.killCountBig);
			// A big enemy's death leaves five or six pickups.
			Assert.InRange(Active("PublicPool", "ItemCoin", "ItemBijou", "ItemFood"), 5, 6);
		}

		[Fact]
		public void ASeaFloorEnemyHurtsTheSwimmerInFrontAndDiesAfterFiveStabsLeavingACoin()
		{
			Fresh();
			LayOutStage(1);
			// Created only so an object tagged MoveStage exists when the fish starts.
			new GameObject("MoveStage").tag = "MoveStage";
			GameObject prefab = new GameObject("SeaFloorEnemy01");
			prefab.SetActive(false);
			prefab.AddComponent<Animation>();
			SeaFloorEnemy01 fish = prefab.AddComponent<SeaFloorEnemy01>();
			GameObject body = Child(prefab, "Enemy");
			// The fish's parts are wired by hand rather than through Host.FillReferences.
			fish.enemyTrans = body.transform;
			fish.enemyAnim = body.AddComponent<BoneAnimation>();
			fish.enemyRender = body.AddComponent<MeshRenderer>();
			// Only layer 10 is hit, and the swimmer is put on that layer.
			fish.hitMask = 1 << 10;
			Host.PutResource("SeaFloorEnemy01", prefab);
			SwimmerTarget swimmer = new GameObject("Swimmer", typeof(BoxCollider), typeof(SwimmerTarget)).GetComponent<SwimmerTarget>();
			swimmer.gameObject.layer = 10;
			// The swimmer stands just short of the fish's spawn point at x 1, with a 0.05 box.
			swimmer.transform.position = new Vector3(0.92f, 0, 0);
			swimmer.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

			SeaFloorEnemy01 enemy = Spawn<SeaFloorEnemy01>("SeaFloorEnemy01", new Vector3(1, 0, 0));
			Host.Step(1);
			// After one frame the swimmer has received a ProcessHp of 10 and a ProcessPos equal to
			// the fish's spawn position.
			Assert.Equal(10, swimmer.damage);
			Assert.Equal(new Vector3(1, 0, 0), swimmer.from);

			for (int i = 0; i < 5; i++)
			{
				// ProcessHp is sent without an argument: each message counts as one stab.
				enemy.gameObject.SendMessage("ProcessHp");
				// The stabs are 0.5 s apart. After the fifth, one more second lets the fish go
				// back to the pool.
				Host.Run(0.5f);
			}
			Host.Run(1f);
			Assert.False(enemy.gameObject.activeSelf);
			// The fish's coin goes to GamePool under its own sea-floor name, not to PublicPool.
			Assert.Equal(1, Active("GamePool", "ItemCoin_SeaFloor"));
		}

		[Fact]
		public void TheMagicEnemysBarFollowsItsHp()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			MagicEnemyCtrl01 prefab = EnemyPrefab<MagicEnemyCtrl01>("Enemy05");
			prefab.defRate = 0;
			// The bar script is added to the prefab, so every spawned copy carries it.
			Host.FillReferences(prefab.gameObject.AddComponent<EnemyBarCtrl>());
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			EnemyBarCtrl bar = enemy.GetComponent<EnemyBarCtrl>();
			Assert.Equal(1f, bar.hpBar01.Value);

			// Integer division halves the level-1 hp. If that hp is odd, the fill ends slightly
			// above 0.5, which the two-decimal comparison allows.
			enemy.gameObject.SendMessage("ProcessHp", EnemyAttr.enemy_Hp_Lv1 / 2);
			Host.Step(1);
			Assert.Equal(0.5f, bar.hpBar01.Value, 2);
		}

		[Fact]
		public void AnEnemyOffScreenIsMarkedOnItsSideUntilItDies()
		{
			Fresh();
			LayOutStage(1);
			// The locator needs a camera tagged MainCamera to judge what is off-screen.
			new GameObject("MainCamera", typeof(Camera)).tag = "MainCamera";
			EnemyPrefab<EnemyCtrl>("Enemy06").gameObject.AddComponent<EnemyLocator>();
			// At x 10 the enemy stands off to the right, so only the right-hand marker is
			// expected.
			EnemyCtrl enemy = Spawn<EnemyCtrl>("Enemy06", new Vector3(10, 0.1981766f, 0));
			Host.Step(2);
			Assert.Equal(1, Active("PublicPool", "EnemyLocatorR"));
			Assert.Equal(0, Active("PublicPool", "EnemyLocatorL"));

			enemy.gameObject.SendMessage("ProcessHp", 9999);
			// One frame after the kill, the right-hand marker is gone.
			Host.Step(1);
			Assert.Equal(0, Active("PublicPool", "EnemyLocatorR"));
		}

		[Fact]
		public void AKilledSpiderLeavesItsBodyWhichIsKnockedAwayAndGoesBackToThePool()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			// The spider needs the stage's upper and lower bounds. They are placed at z +1 and -1
			// here.
			new GameObject("BoundryUp").transform.position = new Vector3(0, 0, 1);
			new GameObject("BoundryDown").transform.position = new Vector3(0, 0, -1);
			SpiderPrefabs();
			SpiderEnemyCtrl spider = Spawn<SpiderEnemyCtrl>("SpiderEnemy", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			Assert.Same(spider.gameObject, gl.enemysSub[0]);

			// The hero strikes from the left, facing right; a second blow of the combo lands in the same frame.
			spider.gameObject.SendMessage("FlipL");
			spider.gameObject.SendMessage("ProcessHp", 999);
			spider.gameObject.SendMessage("ProcessHp", 999);
			Host.Step(3);
			// Two killing blows in one frame still leave a single body and a single kill in
			// killCountAdd.
			Assert.False(spider.gameObject.activeSelf);
			Assert.Null(gl.enemysSub[0]);
			Assert.Equal(1, Active("Enemy", "SpiderEnemyDead"));
			Assert.Equal(1, gl.killCountAdd);
			SpiderEnemyDeadCtrl body = PoolManager.Pools["Enemy"].group.GetComponentInChildren<SpiderEnemyDeadCtrl>();
			// The body keeps a non-positive hp. Its x past 1 shows it was knocked to the right.
			Assert.True(body.hp <= 0);
			Assert.True(body.transform.position.x > 1);

			// Two seconds later the body is back in the pool.
			Host.Run(2f);
			Assert.False(body.gameObject.activeSelf);
		}

		[Fact]
		public void ASkiingEnemyFallsOnAHitBarSlidesOnFasterAndLeavesAtTheLeftEdge()
		{
			Fresh();
			LayOutStage(1);
			// Moving three of the bars off to x -5 leaves HitBar02, at x 0.5, as the only bar in
			// the enemy's path.
			foreach (string bar in new[] { "HitBar01", "HitBar03", "HitBar04" })
				GameObject.Find(bar).transform.position = new Vector3(-5, 0, 0);
			GameObject.Find("HitBar02").transform.position = new Vector3(0.5f, 0, 0);
			GameObject prefab = new GameObject("SkeeEnemy");
			prefab.SetActive(false);
			// The bars are the stage's, found by name; the prefab holds only its animation.
			prefab.AddComponent<SkeeEnemyCtrl>().thisAnim = prefab.AddComponent<BoneAnimation>();
			prefab.AddComponent<SpawnShadow>();
			Host.PutResource("SkeeEnemy", prefab);
			// The enemy starts at x 1, so HitBar02 lies 0.5 ahead of it.
			SkeeEnemyCtrl enemy = Spawn<SkeeEnemyCtrl>("SkeeEnemy", new Vector3(1, 0.1981766f, -0.2f));
			// The enemy's speed is set through its MoveSpeed message.
			enemy.SendMessage("MoveSpeed", 0.5f);

			// The checks at 0.7 s and 1.0 s bracket its reaching the bar: still on layer 9, then
			// moved to layer 14 once it has fallen.
			Host.Run(0.7f);
			Assert.Equal(9, enemy.gameObject.layer);
			Host.Run(0.3f);
			Assert.Equal(14, enemy.gameObject.layer);
			// By 2.6 s in all, it has slid past the left edge and gone back to the pool.
			Host.Run(1.6f);
			Assert.False(enemy.gameObject.activeSelf);
		}

		[Fact]
		public void ABurnHurtsEverySecondButNeverKills()
		{
			Fresh();
			// Saved before the stage is laid out, so the skill level is stored when the stage
			// starts.
			ES2.Save(3, "Skill13Lv");
			GameLogic gl = LayOutStage(1);
			gl.burnPower = 10;
			EnemyPrefab<MagicEnemyCtrl01>("Enemy05");
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);

			// Burn is sent 12f. After 1.1 s one tick of the burn power, 10, has come off.
			enemy.gameObject.SendMessage("Burn", 12f);
			Host.Run(1.1f);
			Assert.Equal(EnemyAttr.enemy_Hp_Lv1 - 10, enemy.hp);
			// By 12.1 s the ticks would pass the enemy's hp, yet hp is held at 5 and the enemy is
			// neither despawned nor counted as a kill.
			Host.Run(11f);
			Assert.Equal(5, enemy.hp);
			Assert.True(enemy.gameObject.activeSelf);
			Assert.Equal(0, gl.killCount);
		}

		[Fact]
		public void TheStealSkillShakesCoinsOutOfAnEnemyUntilItsChargesRunOut()
		{
			Fresh();
			// Level 10 of the steal skill is saved before layout, so stealNum is known once the
			// stage is up.
			ES2.Save(10, "Skill09Lv");
			GameLogic gl = LayOutStage(15);
			gl.criRate = 0;
			EnemyPrefab<MagicEnemyCtrl01>("Enemy05").defRate = 0;
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);

			// One blow of 1 per charge. Each charge shakes out two or three coins, so the total
			// lies between 2 × stealNum and 3 × stealNum.
			for (int i = 0; i < gl.stealNum; i++)
				enemy.gameObject.SendMessage("ProcessHp", 1);
			int coins = Active("PublicPool", "ItemCoin");
			Assert.InRange(coins, 2 * gl.stealNum, 3 * gl.stealNum);
			// Two more blows after the charges are spent add no coins.
			enemy.gameObject.SendMessage("ProcessHp", 1);
			enemy.gameObject.SendMessage("ProcessHp", 1);
			Assert.Equal(coins, Active("PublicPool", "ItemCoin"));
		}

		[Fact]
		public void AGhostIsCountedAmongTheSubEnemiesUntilItsKilled()
		{
			Fresh();
			GameLogic gl = LayOutStage(4);
			EnemyPrefab<GhostEnemyCtrl>("Ghost");
			GhostEnemyCtrl ghost = Spawn<GhostEnemyCtrl>("Ghost", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			// A ghost is counted among the sub enemies through enemyCountAdd and enemysSub.
			Assert.Equal(1, gl.enemyCountAdd);
			Assert.Same(ghost.gameObject, gl.enemysSub[0]);

			ghost.gameObject.SendMessage("ProcessHp", 9999);
			Host.Run(6f);
			Assert.False(ghost.gameObject.activeSelf);
			Assert.Null(gl.enemysSub[0]);
			Assert.Equal(0, gl.enemyCountAdd);
			// Its kill is counted in killCountAdd.
			Assert.Equal(1, gl.killCountAdd);
		}



		[Fact]
		public void TheWeaponAnEnemyCarriesIsTheOneItDropsForTheHero()
		{
			// With this seed the first kill rolls the one-in-twenty weapon drop.
			Fresh(124);
			GameLogic gl = LayOutStage(1);
			// Every enemy carries weapon 12, so the pickup must hand over index 12.
			gl.enemyWeapons = new[] { 12 };
			gl.canDropWeapons = true;
			// The dropped-weapon prefab is built by hand: a Boundary on the root, and an Item
			// child with an animation, a sprite and the renderer the item script shows.
			GameObject item = new GameObject("WeaponsItem", typeof(Boundary));
			item.SetActive(false);
			GameObject art = Child(item, "Item");
			art.AddComponent<Animation>();
			art.AddComponent<tk2dSprite>();
			item.AddComponent<WeaponsItem>().itemRender = art.AddComponent<MeshRenderer>();
			Host.PutResource("WeaponsItem", item);
			EnemyPrefab<MagicEnemyCtrl01>("Enemy05").defRate = 0;
			MagicEnemyCtrl01 enemy = Spawn<MagicEnemyCtrl01>("Enemy05", new Vector3(0.5f, 0.1981766f, 0));
			Host.Step(2);

			enemy.gameObject.SendMessage("ProcessHp", 9999);
			Host.Run(5f);
			// The drop is looked up in PrePool, the pool that the shield test also counts weapon
			// drops in.
			WeaponsItem dropped = PoolManager.Pools["PrePool"].group.GetComponentInChildren<WeaponsItem>();
			Assert.NotNull(dropped);
			GameObject hero = GameObject.FindWithTag("Player");
			// Moving the hero onto the drop and running two frames lets him pick it up.
			hero.transform.position = dropped.transform.position;
			Host.Step(2);
			Assert.Equal(12, hero.GetComponent<PlayerWeapons>().weaponsIndex);
		}

		[Fact]
		public void AKilledSledThrowsOffItsRiderWhoTakesTheSameBlow()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			new GameObject("BoundryUp").transform.position = new Vector3(0, 0, 1);
			new GameObject("BoundryDown").transform.position = new Vector3(0, 0, -1);
			// The rider's prefab is registered before the sled spawns, so the sled can put a rider
			// into play.
			EnemyPrefab<MagicEnemyCtrl01>("Enemy08").defRate = 0;
			SnowRideEnemyCtrl sledPrefab = EnemyPrefab<SnowRideEnemyCtrl>("SnowRideEnemy");
			// The blow of 30 exceeds the sled's 20 hp, so one hit kills it.
			sledPrefab.hpSet = 20;
			SnowRideEnemyCtrl sled = Spawn<SnowRideEnemyCtrl>("SnowRideEnemy", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);

			sled.gameObject.SendMessage("ProcessHp", 30);
			Host.Step(2);
			// Two frames after the blow, the dead sled is on layer 14.
			Assert.Equal(14, sled.gameObject.layer);
			MagicEnemyCtrl01 rider = PoolManager.Pools["Enemy"].group.GetComponentInChildren<MagicEnemyCtrl01>();
			// The rider comes from the Enemy08 prefab and is found in the Enemy pool. It has taken
			// the same 30 and is falling.
			Assert.Equal(140 - 30, rider.hp);
			Assert.True(rider.fall);
		}

		[Fact]
		public void ABombEnemyKnockedDownInTheAirBouncesLandsAndGetsUpToFightAgain()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			BombEnemyCtrl prefab = EnemyPrefab<BombEnemyCtrl>("Enemy03");
			// The bomb's rangeSprite gets a renderer here, on the prefab, so that every spawned
			// copy has one.
			prefab.rangeSprite.gameObject.AddComponent<MeshRenderer>();
			BombEnemyCtrl enemy = Spawn<BombEnemyCtrl>("Enemy03", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);

			// A blow in the air: the bomb falls at once and loses 10.
			enemy.gameObject.SendMessage("ProcessHpAir", 10);
			Host.Step(1);
			Assert.True(enemy.fall);
			Assert.Equal(EnemyAttr.enemy_Hp_Lv1 - 10, enemy.hp);
			Host.Run(1f);
			// One second later it is on layer 14 while down. Five more seconds see it back on its
			// feet, on layer 9 and on the ground.
			Assert.Equal(14, enemy.gameObject.layer);
			Host.Run(5f);
			Assert.False(enemy.fall);
			Assert.True(enemy.isGround);
			Assert.Equal(9, enemy.gameObject.layer);
			Assert.True(enemy.gameObject.activeSelf);
		}

		// Knocked down by a blow from the player on its left, an enemy flies away from him, to the right.
		[Theory]
		[InlineData(typeof(BombEnemyCtrl), "Enemy03")]
		[InlineData(typeof(OctopusEnemyCtrl), "Enemy09")]
		public void AnEnemyKnockedDownFliesAwayFromThePlayer(Type type, string name)
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			// The cast gives null for the octopus, so only the bomb gets the range renderer.
			BombEnemyCtrl bomb = EnemyPrefab(type, name) as BombEnemyCtrl;
			if (bomb != null)
				bomb.rangeSprite.gameObject.AddComponent<MeshRenderer>();
			Component enemy = Spawn<Transform>(name, new Vector3(1, 0.1981766f, 0)).GetComponent(type);
			Host.Step(2);

			// The blow knocks the enemy down. Starting from x 1, within 0.3 s it must be past x
			// 1.02.
			enemy.SendMessage("ProcessHpFall", 10);
			Host.Run(0.3f);
			Assert.True(enemy.transform.position.x > 1.02f, "enemy at " + enemy.transform.position.x);
		}

		// The same enemy prefab, for a controller named by its type.
		static MonoBehaviour EnemyPrefab(Type type, string name)
		{
			// The only other EnemyPrefab takes two parameters, so the one-string signature picks
			// the generic EnemyPrefab<T>. MakeGenericMethod rejects a type that is not a
			// MonoBehaviour, and any exception thrown inside arrives wrapped in a
			// TargetInvocationException.
			return (MonoBehaviour)typeof(EnemyTests).GetMethod("EnemyPrefab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static, new Type[] { typeof(string) })
				.MakeGenericMethod(type).Invoke(null, new object[] { name });
		}

		static int Hp(Component enemy)
		{
			// Reads the controller's public "hp" field and unboxes it, so the field must be an
			// int.
			return (int)enemy.GetType().GetField("hp").GetValue(enemy);
		}

		[Theory]
		[InlineData(typeof(WildEnemyCtrl), 1)]
		[InlineData(typeof(OctopusEnemyCtrl), 1)]
		// The crossbowman stands twice the level's hp.
		[InlineData(typeof(ShooterEnemyCtrl), 2)]
		public void AFootSoldierTakesItsLevelsHpAndHitsAndCriticalsDiesIsCountedAndDropsLoot(Type type, int times)
		{
			// Computed once, for the level-3 hp that the layout below uses. For the shooter it is
			// 2 × enemy_Hp_Lv3.
			int full = times * EnemyAttr.enemy_Hp_Lv3;
			Fresh();
			GameLogic gl = LayOutStage(3);
			// The pull of its falls is the prefab's to hold.
			type.GetField("gravity").SetValue(EnemyPrefab(type, "Enemy09"), 9f);
			Component enemy = Spawn<Transform>("Enemy09", new Vector3(1, 0.1981766f, 0)).GetComponent(type);
			Host.Step(2);
			Assert.Equal(full, Hp(enemy));
			Assert.Equal(1, gl.enemyCount);
			Assert.Same(enemy.gameObject, gl.enemys[0]);

			gl.criRate = 0;
			enemy.SendMessage("ProcessHp", 10);
			// A plain hit takes 10. With criRate at 1 the same hit takes 20, leaving full - 30.
			Assert.Equal(full - 10, Hp(enemy));
			gl.criRate = 1;
			enemy.SendMessage("ProcessHp", 10);
			Assert.Equal(full - 30, Hp(enemy));

			enemy.SendMessage("ProcessHp", 999);
			// The enemy's slot is cleared as soon as the blow lands. Despawn and the kill count
			// follow within six seconds.
			Assert.Null(gl.enemys[0]);
			Host.Run(6f);
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Equal(0, gl.enemyCount);
			Assert.Equal(1, gl.killCount);
			Assert.Equal(1, Active("PublicPool", "ItemCoin", "ItemBijou", "ItemFood"));
		}

		[Theory]
		[InlineData(typeof(WildEnemyCtrl), 1)]
		[InlineData(typeof(OctopusEnemyCtrl), 1)]
		[InlineData(typeof(ShooterEnemyCtrl), 2)]
		public void AFootSoldierKnockedIntoTheAirLandsAndGetsUpToFightAgain(Type type, int times)
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			gl.criRate = 0;
			type.GetField("gravity").SetValue(EnemyPrefab(type, "Enemy09"), 9f);
			Component enemy = Spawn<Transform>("Enemy09", new Vector3(1, 0.1981766f, 0)).GetComponent(type);
			Host.Step(2);

			// Blown into the air, the enemy is falling one frame later and has lost 10 from times
			// × the level-1 hp.
			enemy.SendMessage("ProcessHpAir", 10);
			Host.Step(1);
			Assert.True((bool)type.GetField("fall").GetValue(enemy));
			Assert.Equal(times * EnemyAttr.enemy_Hp_Lv1 - 10, Hp(enemy));
			Host.Run(6f);
			// After six seconds it has landed and stood up, back on layer 9 and still active.
			Assert.False((bool)type.GetField("fall").GetValue(enemy));
			Assert.True((bool)type.GetField("isGround").GetValue(enemy));
			Assert.Equal(9, enemy.gameObject.layer);
			Assert.True(enemy.gameObject.activeSelf);
		}

		[Theory]
		[InlineData(typeof(WildEnemyCtrl), 1f)]
		[InlineData(typeof(OctopusEnemyCtrl), 1f)]
		// The crossbow bolt strikes half as hard again.
		[InlineData(typeof(ShooterEnemyCtrl), 1.5f)]
		public void AFootSoldierStrikesThePlayerInReachWithItsLevelsPower(Type type, float times)
		{
			Fresh();
			LayOutStage(15);
			EnemyPrefab(type, "Enemy09");
			Spawn<Transform>("Enemy09", new Vector3(0.2f, 0.1981766f, 0));
			// The bounds are (int)((power - 1) × times) and (int)(power × times). For instance, a
			// power of 20 with times 1.5 allows 28 to 30.
			Assert.InRange(FirstBlow(3f), (int)((EnemyAttr.enemy_Power_Lv15 - 1) * times), (int)(EnemyAttr.enemy_Power_Lv15 * times));
		}

		[Fact]
		public void AGhostTakesACriticalAtThePlayersCriticalRate()
		{
			Fresh();
			GameLogic gl = LayOutStage(4);
			EnemyPrefab<GhostEnemyCtrl>("Ghost");
			GhostEnemyCtrl ghost = Spawn<GhostEnemyCtrl>("Ghost", new Vector3(1, 0.1981766f, 0));
			Host.Step(2);
			// The ghost's full hp is read from the live copy rather than from EnemyAttr.
			int full = ghost.hp;

			gl.criRate = 0;
			// Hit for 10 at criRate 0, then for 20 at criRate 1.
			ghost.SendMessage("ProcessHp", 10);
			Assert.Equal(full - 10, ghost.hp);
			gl.criRate = 1;
			ghost.SendMessage("ProcessHp", 10);
			Assert.Equal(full - 30, ghost.hp);
		}

		[Fact]
		public void TheSlimeBossSplitsIntoSlimesThatTakeHitsDropLootAndEndTheBossWhenAllAreKilled()
		{
			Fresh();
			LayOutStage(1);
			GameObject bossObj = new GameObject("SlimeBoss");
			bossObj.SetActive(false);
			// The boss is built by hand, tagged Boss, with its own animated body chain.
			bossObj.tag = "Boss";
			GameObject bossAnim = Child(bossObj, "BossAnim");
			bossAnim.AddComponent<BoneAnimation>();
			bossAnim.AddComponent<SkinnedMeshRenderer>();
			Child(Child(bossAnim, "Root"), "MoveCtrl");
			// The two split slimes appear at the spots under 2EnemyPos, 0.3 to either side.
			GameObject spots = Child(bossObj, "2EnemyPos");
			Child(spots, "Pos1").transform.localPosition = new Vector3(-0.3f, 0, 0);
			Child(spots, "Pos2").transform.localPosition = new Vector3(0.3f, 0, 0);
			bossObj.AddComponent<ModifyColor>();
			SlimeBossCtrl boss = bossObj.AddComponent<SlimeBossCtrl>();
			// The boss splits into two slimes of 20 hp each.
			boss.startSepNum = 2;
			boss.sep2Hp = 30;
			boss.sepEnemyHpSet = 20;
			boss.reliveTime = 30;
			Host.FillReferences(boss);
			bossObj.transform.position = new Vector3(1, 0.1981766f, 0);
			// The slime prefab must be registered before the boss wakes, since the split spawns it
			// from the Enemy pool.
			EnemyPrefab<SlimeBossEnemyCtrl>("SlimeBoss01Enemy");
			bossObj.SetActive(true);
			Host.Step(2);

			// One heavy blow splits the boss. After 1.5 s the Enemy pool holds both slimes at
			// their set hp.
			bossObj.SendMessage("ProcessHp", 99);
			Host.Run(1.5f);
			SlimeBossEnemyCtrl[] slimes = PoolManager.Pools["Enemy"].group.GetComponentsInChildren<SlimeBossEnemyCtrl>();
			Assert.Equal(2, slimes.Length);
			Assert.All(slimes, slime => Assert.Equal(20, slime.hp));

			// A slime takes plain hits: 20 - 5 = 15.
			slimes[0].SendMessage("ProcessHp", 5);
			Assert.Equal(15, slimes[0].hp);
			slimes[0].SendMessage("ProcessHp", 99);
			Host.Run(3f);
			Assert.False(slimes[0].gameObject.activeSelf);
			// The first slime's death drops one bijou or food, and the trophy is not yet saved.
			Assert.Equal(1, Active("PublicPool", "ItemBijou", "ItemFood"));
			Assert.False(ES2.Exists("SlimeBossTrophy"));

			slimes[1].SendMessage("ProcessHp", 99);
			Host.Run(4f);
			Assert.False(slimes[1].gameObject.activeSelf);
			Assert.Equal(2, Active("PublicPool", "ItemBijou", "ItemFood"));
			// Only when both slimes are dead is the trophy saved, as 1.
			Assert.Equal(1, ES2.Load<int>("SlimeBossTrophy"));
		}

		// Stage 17's river: its flow keeps the fish count (its own waves are not run here), and a
		// fish prefab whose jump clip holds the body at the top of its leap.
		static Stage17Flow River()
		{
			foreach (string n in new[] { "Boundry01", "Boundry02", "BoundryUp", "BoundryDown" })
				new GameObject(n);
			// The flow reads a ScorePanel object, created here under that name.
			Obj("ScorePanel", "ScorePanel", typeof(ScorePanel));
			Stage17Flow flow = GameObject.FindWithTag("GameLogic").AddComponent<Stage17Flow>();
			// Disabled right after it is added, so its wave logic never runs while it still keeps
			// count of the fish.
			flow.enabled = false;
			GameObject fish = new GameObject("EaterFishEnemy");
			fish.SetActive(false);
			EaterFishCtrl ctrl = fish.AddComponent<EaterFishCtrl>();
			ctrl.rootTrans = fish.transform;
			ctrl.anim01 = fish.AddComponent<Animation>();
			GameObject move = Child(fish, "Move");
			ctrl.moveTrans = move.transform;
			ctrl.anim02 = move.AddComponent<Animation>();
			GameObject move02 = Child(move, "Move02");
			ctrl.moveTrans02 = move02.transform;
			GameObject body = Child(move02, "Fish");
			// The body sits 0.32 above its parents, the height of the leap.
			body.transform.localPosition = new Vector3(0, 0.32f, 0);
			ctrl.animTrans = body.transform;
			ctrl.fishAnim = body.AddComponent<BoneAnimation>();
			// A short attack range and distance, so only a hero within reach of the spawn point is
			// bitten.
			ctrl.atkRange = 0.05f;
			ctrl.atkDist = 0.1f;
			Host.PutResource("EaterFishEnemy", fish);
			return flow;
		}

		[Fact]
		public void AFishLeapingFromTheRiverBitesThePlayerOnceDiesAtAHitAndLeavesAnHpPickup()
		{
			Fresh();
			LayOutStage(1);
			Stage17Flow flow = River();
			// The count goes up on spawn, before any frame has run.
			EaterFishCtrl fish = Spawn<EaterFishCtrl>("EaterFishEnemy", new Vector3(0.1f, -0.021f, -0.32f));
			Assert.Equal(1, flow.fishCount);
			// The first bite, taken within a second, costs 3 or 4. In the next half second there
			// is no further loss.
			Assert.InRange(FirstBlow(1f), 3, 4);
			Assert.Equal(0, FirstBlow(0.5f));

			// One hit of 10 kills the fish. Two frames later it is despawned, the count is back to
			// 0 and an EaterFishHp pickup is left in GamePool.
			fish.SendMessage("ProcessHp", 10);
			Host.Step(2);
			Assert.False(fish.gameObject.activeSelf);
			Assert.Equal(0, flow.fishCount);
			Assert.Equal(1, Active("GamePool", "EaterFishHp"));
		}

		[Fact]
		public void TheThirtiethFishKilledWinsTheFishTrophy()
		{
			Fresh();
			LayOutStage(1);
			River();
			for (int i = 0; i < 30; i++)
			{
				// Checked before each kill, so the trophy must still be missing after 29 kills and
				// appear only with the 30th.
				Assert.False(ES2.Exists("KillFishTrophy"));
				// At x 2 the fish is out of the hero's reach. It is hit in the same call that
				// spawned it.
				Spawn<EaterFishCtrl>("EaterFishEnemy", new Vector3(2, -0.021f, -0.32f)).SendMessage("ProcessHp", 10);
				Host.Step(2);
			}
			Assert.Equal(1, ES2.Load<int>("KillFishTrophy"));
		}

		[Fact]
		public void AFishHitTwiceAsItDiesCountsOnceTowardTheFishTrophy()
		{
			Fresh();
			LayOutStage(1);
			River();
			// Twenty-nine fish, each struck twice as it dies, are short of the thirty that win it.
			for (int i = 0; i < 29; i++)
			{
				EaterFishCtrl fish = Spawn<EaterFishCtrl>("EaterFishEnemy", new Vector3(2, -0.021f, -0.32f));
				fish.SendMessage("ProcessHp", 10);
				// A second hit in the same frame. If it counted too, 29 fish would make 58 kills
				// and win the trophy.
				fish.SendMessage("ProcessHp", 10);
				Host.Step(2);
			}
			Assert.False(ES2.Exists("KillFishTrophy"));
		}

		[Fact]
		public void TheEnemyStandingAtTheRiverFliesIntoTheWaterAtAHitAndSplashesOnceTheCameraComes()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			// With dialogs allowed, the enemy shows one Dialog from PublicPool as it starts.
			gl.canDialog = true;
			GameObject go = new GameObject("WaterEnemy");
			go.SetActive(false);
			WaterEnemyCtrl enemy = go.AddComponent<WaterEnemyCtrl>();
			enemy.thisAnim = go.AddComponent<BoneAnimation>();
			Host.FillReferences(enemy);
			go.SetActive(true);
			Host.Step(1);
			Assert.Equal(1, Active("PublicPool", "Dialog"));

			enemy.SendMessage("ProcessHp", 10);
			// The hit takes effect at once: layer 14 and shadow off, before any frame runs.
			Assert.Equal(14, go.layer);
			Assert.False(enemy.shadowRender.enabled);
			Host.Run(1f);
			// No splash yet after one second, and the dialog is still up.
			Assert.Equal(0, Active("GamePool", "WaterBig"));
			Assert.Equal(1, Active("PublicPool", "Dialog"));

			// Moving the enemy's camera reference to x 5 is what lets the splash come within half
			// a second.
			enemy.cameraTrans.position = new Vector3(5, 0, 0);
			Host.Run(0.5f);
			Assert.True(Active("GamePool", "WaterBig") > 0);
			Host.Run(4f);
			// Four seconds later the dialog is gone.
			Assert.Equal(0, Active("PublicPool", "Dialog"));
		}

		[Fact]
		public void AnEnemyDroppedInTheRiverSplashesUnderIsEatenAndGoesBackToThePool()
		{
			Fresh();
			LayOutStage(1);
			GameObject go = new GameObject("EnemyJumpWater");
			go.SetActive(false);
			go.AddComponent<Animation>();
			EnemyJumpWaterCtrl ctrl = go.AddComponent<EnemyJumpWaterCtrl>();
			Host.FillReferences(ctrl);
			Host.PutResource("EnemyJumpWater", go);
			SpawnPool pool = PoolManager.Pools["GamePool"];
			// This enemy lives in GamePool, not in the Enemy pool, and is spawned from there
			// directly.
			EnemyJumpWaterCtrl enemy = pool.Spawn(pool.prefabs["EnemyJumpWater"], new Vector3(1, 0.184f, -0.623f), Quaternion.identity).GetComponent<EnemyJumpWaterCtrl>();
			Host.Step(1);
			Assert.True(enemy.enemyRender.enabled);

			// By 0.8 s it has gone under: its renderer is off and one WaterEfx is active. Seven
			// more seconds return it to the pool.
			Host.Run(0.8f);
			Assert.False(enemy.enemyRender.enabled);
			Assert.Equal(1, Active("GamePool", "WaterEfx"));
			Host.Run(7f);
			Assert.False(enemy.gameObject.activeSelf);
		}

		// Steps the frames until the hero's hp first falls, and tells by how much.
		static int FirstBlow(float seconds)
		{
			HpLogic hp = GameObject.FindWithTag("Player").GetComponent<HpLogic>();
			int before = hp.hp;
			// Runs at most seconds × 60 frames and stops on the first frame hp differs.
			// FirstBlow(0.5f), for instance, runs up to 30 frames. It returns 0 when no hit lands
			// in time.
			for (int i = 0; i < seconds * 60 && hp.hp == before; i++)
				Host.Step(1);
			return before - hp.hp;
		}

		[Fact]
		public void ABigZombieRisesWith500HpSwingsAtThePlayerInReachAndBurstsIntoPiecesWhenKilled()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			// The hero outlives the blows, so that no slow motion of his death holds up the zombie's.
			HpLogic heroHp = GameObject.FindWithTag("Player").GetComponent<HpLogic>();
			// Sets both fields to 1000 in one statement.
			heroHp.maxHp = heroHp.hp = 1000;
			// flipScale is set to 1 on the prefab, so the spawned zombie carries it.
			EnemyPrefab<BigZombieEnemyCtrl>("BigZombieEnemy").flipScale = 1;
			BigZombieEnemyCtrl zombie = Spawn<BigZombieEnemyCtrl>("BigZombieEnemy", new Vector3(0.25f, 0.1981766f, 0));
			Host.Step(2);
			// The zombie's 500 hp is not scaled by the difficulty here.
			Assert.Equal(500, zombie.hp);
			Assert.Equal(1, gl.enemyCountBig);
			Assert.Same(zombie.gameObject, gl.enemysBig[0]);

			// Out of its rising, it closes in and swings once its attack time is up.
			Assert.InRange(FirstBlow(4f), 5, 8);

			// A plain hit: 500 - 120 = 380.
			zombie.SendMessage("ProcessHp", 120);
			Assert.Equal(380, zombie.hp);
			zombie.SendMessage("ProcessHp", 999);
			// One second into its death, then up to three more seconds for the burst to reach the
			// hero.
			Host.Run(1f);
			// It bursts 2.17 s into its death, cutting the player beside it for 50 to 59.
			Assert.InRange(FirstBlow(3f), 50, 59);
			Host.Run(1.5f);
			Assert.False(zombie.gameObject.activeSelf);
			Assert.Null(gl.enemysBig[0]);
			Assert.Equal(0, gl.enemyCountBig);
			Assert.Equal(1, gl.killCountBig);
			// The burst leaves 14 active pieces in GamePool.
			Assert.Equal(14, Active("GamePool", "BigZombiePiece"));
		}

		[Fact]
		public void ABigZombieKilledInTheMiddleOfItsAttackStaysWhereItFalls()
		{
			Fresh();
			LayOutStage(1);
			GameObject hero = GameObject.FindWithTag("Player");
			HpLogic heroHp = hero.GetComponent<HpLogic>();
			heroHp.maxHp = heroHp.hp = 1000;
			EnemyPrefab<BigZombieEnemyCtrl>("BigZombieEnemy").flipScale = 1;
			BigZombieEnemyCtrl zombie = Spawn<BigZombieEnemyCtrl>("BigZombieEnemy", new Vector3(0.25f, 0.1981766f, 0));
			Host.Step(2);
			// Killed as its first swing lands, before its spit; then the hero steps away.
			Assert.InRange(FirstBlow(4f), 5, 8);
			zombie.SendMessage("ProcessHp", 999);
			// The hero is moved out of reach right after the kill, and the x where the zombie fell
			// is recorded.
			hero.transform.position = new Vector3(-1, 0.1981766f, 0);
			float fell = zombie.transform.position.x;
			Host.Run(3f);
			Assert.True(zombie.gameObject.activeSelf);
			// Three seconds later it is still active and has not moved, to four decimals.
			Assert.Equal(fell, zombie.transform.position.x, 4);
		}

		[Fact]
		public void AMaggotCrawlsOutBitesThePlayerInReachAndBurstsAtItsLastHp()
		{
			Fresh();
			GameLogic gl = LayOutStage(1);
			new GameObject("BoundryUp").transform.position = new Vector3(0, 0, 1);
			new GameObject("BoundryDown").transform.position = new Vector3(0, 0, -1);
			GameObject prefab = new GameObject("MaggotEnemy");
			prefab.SetActive(false);
			prefab.tag = "Enemy";
			GameObject anim = Child(prefab, "MaggotAnim");
			anim.AddComponent<BoneAnimation>();
			MaggotEnemyCtrl ctrl = prefab.AddComponent<MaggotEnemyCtrl>();
			// The maggot's hp and attack timing are set on the prefab: 30 hp and a fixed
			// one-second interval between bites.
			ctrl.hpSet = 30;
			ctrl.hitMask = (1 << 10) | (1 << 24);
			ctrl.atkTimeIntervalMin = ctrl.atkTimeIntervalMax = 1;
			Host.PutResource("MaggotEnemy", prefab);
			// At x 0.1 it starts within reach. One frame later it is counted among the sub
			// enemies.
			MaggotEnemyCtrl maggot = Spawn<MaggotEnemyCtrl>("MaggotEnemy", new Vector3(0.1f, 0.1981766f, 0));
			Host.Step(1);
			Assert.Equal(30, maggot.hp);
			Assert.Equal(1, gl.enemyCountAdd);
			Assert.Same(maggot.gameObject, gl.enemysSub[0]);

			// Its bite costs 4 or 5 and lands within three seconds.
			Assert.InRange(FirstBlow(3f), 4, 5);

			maggot.SendMessage("ProcessHp", 20);
			Assert.Equal(10, maggot.hp);
			// The second blow of 20 takes it past its last 10 hp. One frame later it has burst:
			// despawned, uncounted, killCountAdd at 1 and a MaggotSpark in GamePool.
			maggot.SendMessage("ProcessHp", 20);
			Host.Step(1);
			Assert.False(maggot.gameObject.activeSelf);
			Assert.Null(gl.enemysSub[0]);
			Assert.Equal(0, gl.enemyCountAdd);
			Assert.Equal(1, gl.killCountAdd);
			Assert.Equal(1, Active("GamePool", "MaggotSpark"));
		}

		[Fact]
		public void TheCommonEnemyGivenTheAttackTurnWalksUpToTheHeroAndStrikesHimWithItsLevelsPower()
		{
			Fresh();
			LayOutStage(15);
			EnemyPrefab<EnemyCtrl>("Enemy06");
			// It starts 0.1 off the hero's z, so the walk must close on both axes.
			EnemyCtrl enemy = Spawn<EnemyCtrl>("Enemy06", new Vector3(1, 0.1981766f, 0.1f));
			Host.Step(2);
			// Two frames after spawning, this one enemy already holds the attack turn.
			Assert.True(enemy.atkStart);

			Assert.InRange(FirstBlow(8f), EnemyAttr.enemy_Power_Lv15 - 1, EnemyAttr.enemy_Power_Lv15);
			// After the blow it stands between x 0.2 and 0.24, with z within 0.02 of 0.
			Assert.InRange(enemy.transform.position.x, 0.2f, 0.24f);
			Assert.InRange(enemy.transform.position.z, -0.02f, 0.02f);
		}

		[Fact]
		public void TheEnemyARopeDropsLeapsOffAndLandsOnTheGround()
		{
			Fresh();
			LayOutStage(1);
			EnemyPrefab<EnemyCtrl>("Enemy06");
			GameObject rope = new GameObject("RopeEnemy");
			rope.SetActive(false);
			rope.AddComponent<Animation>();
			RopeEnemy ctrl = rope.AddComponent<RopeEnemy>();
			// The rope drops whatever prefab is named here, so Enemy06 must already be registered.
			ctrl.enemyName = "Enemy06";
			ctrl.bodyTrans = Child(rope, "Body").transform;
			Host.FillReferences(ctrl);
			Host.PutResource("RopeEnemy", rope);
			SpawnPool pool = PoolManager.Pools["GamePool"];
			// The rope hangs at y 0.6, above the height that enemies are spawned at elsewhere.
			pool.Spawn(pool.prefabs["RopeEnemy"], new Vector3(1, 0.6f, 0), Quaternion.identity);
			Host.Run(0.8f);
			EnemyCtrl enemy = PoolManager.Pools["Enemy"].group.GetComponentInChildren<EnemyCtrl>();
			Assert.False(enemy.isGround);

			// Up to 180 frames for the landing. It must end at y 0.1981766, the spawn height used
			// across these tests.
			for (int i = 0; i < 180 && !enemy.isGround; i++)
				Host.Step(1);
			Assert.True(enemy.isGround);
			Assert.Equal(0.1981766f, enemy.transform.position.y, 4);
			// Facing right, the rope throws it off to the left.
			Assert.True(enemy.transform.position.x < 0.9f);
		}

		// The spider of the "Enemy" pool and the body it leaves, as the stage's pools hold them.
		static void SpiderPrefabs()
		{
			GameObject spiderPrefab = new GameObject("SpiderEnemy");
			spiderPrefab.SetActive(false);
			// Both prefabs are inactive and filled by Host.FillReferences. The body's name is the
			// one counted later in the Enemy pool.
			Host.FillReferences(spiderPrefab.AddComponent<SpiderEnemyCtrl>());
			Host.PutResource("SpiderEnemy", spiderPrefab);
			GameObject bodyPrefab = new GameObject("SpiderEnemyDead");
			bodyPrefab.SetActive(false);
			Host.FillReferences(bodyPrefab.AddComponent<SpiderEnemyDeadCtrl>());
			Host.PutResource("SpiderEnemyDead", bodyPrefab);
		}

		[Fact]
		public void Stage16sSpiderWaveEndsOnceItsTenSpidersAreKilled()
		{
			Fresh();
			// The stage number is saved before the scene loads, and the spider prefabs are
			// registered first, so the scene can spawn them.
			ES2.Save(16, "Stage");
			SpiderPrefabs();
			Host.LoadScene("16");
			Stage16Flow flow = (Stage16Flow)UnityEngine.Object.FindObjectOfType(typeof(Stage16Flow));
			GameLogic gl = flow.GetComponent<GameLogic>();
			// The hero stands past the spider wave's trigger, short of the first wave's.
			GameObject.Find("Wave01_Trigger").transform.position = new Vector3(50, 0, 0);
			GameObject.Find("Wave02_Trigger").transform.position = new Vector3(-5, 0, 0);

			int killed = 0;
			// Up to 120 rounds of half a second. Each round kills every spider present and checks
			// that the wave stays on and that no more than two sub enemies are counted at once.
			for (int i = 0; i < 120 && killed < 10; i++)
			{
				Host.Run(0.5f);
				Assert.True(flow.wave02);
				foreach (SpiderEnemyCtrl spider in PoolManager.Pools["Enemy"].group.GetComponentsInChildren<SpiderEnemyCtrl>())
				{
					spider.SendMessage("ProcessHp", 999);
					killed++;
				}
				Assert.InRange(gl.enemyCountAdd, 0, 2);
			}
			// Three frames after the tenth kill, the wave has ended and the sub count is 0.
			Host.Step(3);
			Assert.Equal(10, killed);
			Assert.False(flow.wave02);
			Assert.Equal(0, gl.enemyCountAdd);
		}

		[Fact]
		public void TheSwimmersShotHeldOnTheSwimStageKillsASeaFloorEnemy()
		{
			Fresh();
			ES2.Save(41, "Stage");
			Host.LoadScene("41");
			// The stage's intro: the swimmer falls in and picks up his gun.
			Host.Run(7f);
			Transform swimmer = GameObject.FindWithTag("PlayerSwim").transform;
			GameObject prefab = new GameObject("SeaFloor_Enemy01");
			prefab.SetActive(false);
			prefab.AddComponent<Animation>();
			SeaFloorEnemy01 fish = prefab.AddComponent<SeaFloorEnemy01>();
			GameObject body = Child(prefab, "Enemy");
			body.AddComponent<BoxCollider>();
			// The box collider, scaled to 0.1, gives the swimmer's shots something to hit.
			body.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			fish.enemyTrans = body.transform;
			fish.enemyAnim = body.AddComponent<BoneAnimation>();
			fish.enemyRender = body.AddComponent<MeshRenderer>();
			fish.hitMask = 1 << 10;
			Host.PutResource("SeaFloor_Enemy01", prefab);
			// The fish is spawned 0.4 ahead of the swimmer and 0.092 above him, in the line of his
			// shots.
			Vector3 at = swimmer.position + new Vector3(0.4f, 0.092f, 0);
			SeaFloorEnemy01 enemy = Spawn<SeaFloorEnemy01>("SeaFloor_Enemy01", at);
			Host.Run(0.7f);

			AtkButton_tk2d shoot = GameObject.FindWithTag("AtkButton").GetComponent<AtkButton_tk2d>();
			// Held for a second: five shots, the five hits that the fish takes.
			shoot.Down();
			Host.Run(1f);
			shoot.Up();
			Host.Run(1.5f);
			Assert.False(enemy.gameObject.activeSelf);
			// Its coin is left where it was shot.
			Assert.Equal(1, PoolManager.Pools["GamePool"].group.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith("ItemCoin_SeaFloor") && Vector3.Distance(t.position, at) < 0.01f));
			// No shots are left in flight afterwards.
			Assert.Equal(0, Active("GamePool", "SeaFloorArrow"));
		}
	}

	// The swimming hero as the sea-floor enemies reach it: it keeps the last hit and where it came from.
	public class SwimmerTarget : MonoBehaviour
	{
		/// <summary>
		/// Only the latest values are kept: each message overwrites the one before.
		/// </summary>
		public int damage;
		public Vector3 from;
		public void ProcessHp(int d) { damage = d; }
		public void ProcessPos(Vector3 p) { from = p; }
	}
}
