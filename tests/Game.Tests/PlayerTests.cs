/*
 * Drives the hero's controller through a simulated Unity world with xUnit facts. Every fact begins
 * with Fresh, then lays out a stage, usually through LayOutStage, which also hands over the
 * controls. It then presses tk2d buttons, sends Unity messages or sets axes, touches and keys,
 * lets Host run frames or seconds, and checks hero fields, ES2 saves and what small recorder
 * components received. PlayerTestTarget, PlayerTestElementHits and PlayerTestStage log the
 * messages an enemy or the stage flow would get, and PlayerTestSpawned counts spawns in a static
 * counter that Fresh zeroes. Values saved with ES2.Save before the stage is laid out are what the
 * hero starts with, so the order in each fact is save, lay out, then act.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
	// An enemy-like target: it takes the messages the player's hits send.
	public class PlayerTestTarget : MonoBehaviour
	{
		/// <summary>
		/// Every hit amount sent through ProcessHp or ProcessHpAir is appended in arrival order, so
		/// damage[0] is the first hit; facts that cast twice clear it in between.
		/// </summary>
		public List<int> damage = new List<int>();
		/// <summary>
		/// Ground and air hits go into the same list, so a fact cannot tell which of the two
		/// arrived.
		/// </summary>
		public void ProcessHp(int d) { damage.Add(d); }
		public void ProcessHpAir(int d) { damage.Add(d); }
		/// <summary>
		/// Holds the names of the snare messages in the order they came, so a fact can check that
		/// both the start and the release reached the enemy.
		/// </summary>
		public List<string> messages = new List<string>();
		public void SnapTrue() { messages.Add("SnapTrue"); }
		public void SnapFalse() { messages.Add("SnapFalse"); }
	}

	// Counts the spawns of a pooled prefab.
	public class PlayerTestSpawned : MonoBehaviour
	{
		/// <summary>
		/// Static, so it outlives every object and fact; Fresh sets it back to zero, and each
		/// OnSpawned call on any instance carrying this component adds one.
		/// </summary>
		public static int count;
		public void OnSpawned() { count++; }
	}

	// Stands where a stage flow would take the messages the player sends to the stage.
	public class PlayerTestStage : MonoBehaviour
	{
		/// <summary>
		/// Only the names of the messages are kept; a fact checks with Contains, so a repeated
		/// RestartLevel still passes.
		/// </summary>
		public List<string> messages = new List<string>();
		public void RestartLevel() { messages.Add("RestartLevel"); }
		public void SkeeTrophyFalse() { messages.Add("SkeeTrophyFalse"); }
	}

	/// <summary>
	/// The helpers below are static and keep no state of their own; what a fact shares with others
	/// is only the spawn counter and whatever World and Host hold, which is why every fact starts
	/// with Fresh.
	/// </summary>
	public class PlayerTests
	{
		/// <summary>
		/// Called first in every fact, ahead of its ES2 saves and resource setup; World.Fresh does
		/// not cover the spawn counter, so it is zeroed here as well.
		/// </summary>
		static void Fresh()
		{
			World.Fresh();
			PlayerTestSpawned.count = 0;
		}

		// The stage around the hero, with the dead panel, the switch button, the level-hint banner and the fire
		// magic prefab, two frames run.
		// Returns the hero.
		static PlayerCtrl_Touch LayOutStage(Action before = null)
		{
			// The hook given to World.Stage receives the hero. It adds the dead panel, the switch
			// button and the level-hint prefab through the object tagged GameLogic, and it
			// registers a FireMagic01 resource holding a MagicFireExp, so anything that loads
			// FireMagic01 finds that component.
			PlayerCtrl_Touch player = World.Stage("PlayerTest", before, hero =>
			{
				GameLogic gl = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
				Player.Scenes.LayOutDeadPanel(gl);
				Player.Scenes.LayOutSwitchButton(gl);
				Player.Scenes.LevelHintPrefab();
				Host.PutResource("FireMagic01", new GameObject("FireMagic01", typeof(MagicFireExp)));
			});
			Host.Step(2);
			// The stage flow hands the controls over once its intro is done.
			player.movePad.CtrlTrue();
			return player;
		}

		/// <summary>
		/// Builds an Enemy object on layer 9, the same layer the 1 &lt;&lt; 9 masks further down
		/// select, and places it at pos. It is scaled to a tenth so the box collider stays small,
		/// and it returns the recorder that logs the hits it takes.
		/// </summary>
		static PlayerTestTarget Target(Vector3 pos)
		{
			GameObject go = Obj("Enemy", "Enemy", typeof(BoxCollider), typeof(PlayerTestTarget));
			go.layer = 9;
			go.transform.position = pos;
			go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			return go.GetComponent<PlayerTestTarget>();
		}

		[Fact]
		public void AttackComboHitsAnEnemyInRangeAndExpRises()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			ExpLogic exp = player.GetComponent<ExpLogic>();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.12f, 0.08f, 0));
			// Read before the tap so that the rise can be measured.
			int expBefore = exp.curExp;

			// A Down followed at once by an Up is a tap; the two seconds after it let the combo
			// play and its hit land.
			AtkButton_tk2d atk = GameObject.FindWithTag("AtkButton").GetComponent<AtkButton_tk2d>();
			atk.Down();
			atk.Up();
			Host.Run(2f);

			Assert.NotEmpty(enemy.damage);
			Assert.True(enemy.damage[0] > 0);
			// The target only records damage and never dies, so the rise in curExp comes from the
			// hit itself.
			Assert.True(exp.curExp > expBefore);
		}

		/// <summary>
		/// Clicks the tk2dUIItem on c's GameObject, so a button's Transform or any other component
		/// on it works as the argument.
		/// </summary>
		static void Tap(Component c)
		{
			c.GetComponent<tk2dUIItem>().SimulateClick();
		}

		[Fact]
		public void DeathShowsTheDeadPanelWhereAFeatherRelivesOnceAndRestartReloadsTheStage()
		{
			Fresh();
			// One feather and stage 2 are saved before the scene loads, so the hero starts with
			// exactly one relive.
			ES2.Save<int>(1, "PhoenixFeatherNum");
			ES2.Save<int>(2, "Stage");
			// Loads scene 2 instead of using LayOutStage; the panel's ReliveButton and
			// RestartButton are then found by name under deadPanelObj.
			Host.LoadScene("2");
			Host.Run(1f);
			PlayerCtrl_Touch player = GameObject.FindWithTag("Player").GetComponent<PlayerCtrl_Touch>();
			// The stage flow hands the controls over once its intro is done.
			player.movePad.CtrlTrue();
			HpLogic hp = player.hL;
			GameObject panel = player.gl.deadPanelObj;
			Transform relive = panel.transform.Find("ReliveButton");
			Transform restart = panel.transform.Find("RestartButton");

			// Damage equal to maxHp empties hp, and three seconds let the death play and the panel
			// appear.
			player.gameObject.SendMessage("ProcessHpR", hp.maxHp);
			Host.Run(3f);
			Assert.True(panel.activeSelf);
			Tap(relive);
			Host.Run(3f);
			// The relive spends the only feather and brings hp back to maxHp.
			Assert.Equal(hp.maxHp, hp.hp);

			// No feather left: the relive button is refused.
			player.gameObject.SendMessage("ProcessHpR", hp.maxHp);
			Host.Run(3f);
			Tap(relive);
			Host.Run(3f);
			Assert.True(hp.hp <= 0);

			Tap(restart);
			Host.Run(1f);
			// Scene 2 appears twice: once for the first load and once for the reload that the
			// restart button causes.
			Assert.Equal(new[] { "2", "2" }, Host.LoadedScenes);
		}

		[Fact]
		public void TheHeroFightsWithTheWeaponEquippedOnTheMap()
		{
			Fresh();
			// Weapon index 10 is saved before LayOutStage so that the hero starts with it
			// equipped.
			ES2.Save<int>(10, "CurWeaponsIndex");
			PlayerCtrl_Touch player = LayOutStage();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.12f, 0.08f, 0));

			// Only Down is sent, with no Up, and that is enough for the first hit to land within
			// two seconds.
			Button<AtkButton_tk2d>("AtkButton").Down();
			Host.Run(2f);

			// No attack points: 5 base and weapon 10's attack.
			Assert.Equal(5 + WeaponsAttr.w10[1], enemy.damage[0]);
		}

		[Fact]
		public void TheSwitchButtonMovesFireToIceOnceIceIsLearned()
		{
			Fresh();
			// GetSkillIndex is saved as 2 before the stage, and with it the switch button starts
			// active and the skill starts as Fire.
			ES2.Save<int>(2, "GetSkillIndex");
			PlayerCtrl_Touch player = LayOutStage();
			GameObject button = player.gl.switchButtonObj;
			Assert.True(button.activeSelf);
			Assert.Equal("Fire", player.gl.skillType);

			// Each tap swaps Fire and Ice at once: no frame is run between the tap and the check.
			Tap(button.transform);
			Assert.Equal("Ice", player.gl.skillType);
			Tap(button.transform);
			Assert.Equal("Fire", player.gl.skillType);
		}

		[Fact]
		public void APotionBoughtInTheShopIsCarriedToTheNextStageAndUsedFromTheItemBar()
		{
			Fresh();
			// 250 is saved; after the purchase at 100, the hero is left with 250 - 100 = 150.
			ES2.Save(250, "Money");
			LayOutStage();
			// The merchant's shelf of health potions at 100 shows in the weapon panel.
			PickWeaponsPanel shop = GameObject.FindWithTag("PickWeaponsPanel").GetComponent<PickWeaponsPanel>();
			// The calls run in this order: show the shop item, switch to shop mode, then set the
			// price to 100 and the item to 1 before the buy button is tapped.
			shop.RenderOnShopItem();
			shop.IsShop();
			shop.SetMoney(100);
			shop.SetItemAttr(1);
			Tap(Button<BuyItemButton_tk2d>("BuyItemsButton"));
			Host.Step(2);

			// A second LayOutStage rebuilds the stage, so the potion has to outlast the rebuild to
			// show up in the HealthPotion Slot of the item bar.
			PlayerCtrl_Touch player = LayOutStage();
			HpLogic hp = player.GetComponent<HpLogic>();
			hp.hp = 20;
			Transform slot = GameObject.FindWithTag("ItemPanel").transform.Find("HealthPotion Slot");
			Tap(slot);
			Host.Step(1);
			// hp goes from 20 to 70, so the potion heals 50 here.
			Assert.Equal(70, hp.hp);
			Assert.Equal(150, player.money);

			// The bar is empty now: the slot does nothing.
			Tap(slot);
			Host.Step(1);
			Assert.Equal(70, hp.hp);
		}

		[Fact]
		public void TheOutfitBannerHoldsTheGameTillTappedAwayAndSavesTheOutfit()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// OutfitHint(3) raises the banner for outfit 3, and 0.2 s later time is stopped with a
			// timeScale of 0.
			player.gl.OutfitHint(3);
			Host.Run(0.2f);
			Assert.Equal(0f, Time.timeScale);
			LevelHintCtrl banner = (LevelHintCtrl)UnityEngine.Object.FindObjectOfType(typeof(LevelHintCtrl));

			// Too soon: the tap is not taken yet.
			Tap(banner);
			Assert.Equal(0f, Time.timeScale);
			// After a second the banner takes a tap. One frame later timeScale is back at 1,
			// Outfit3 is saved as 1, and no LevelHintCtrl is left.
			Host.Run(1f);
			Tap(banner);
			Host.Step(1);

			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, ES2.Load<int>("Outfit3"));
			Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(LevelHintCtrl)));
		}

		[Fact]
		public void EnoughExpLevelsUpAndSavesLevelAndPoints()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			ExpLogic exp = player.GetComponent<ExpLogic>();
			// levelNeedExp is indexed by the current playerLevel, so this sets curExp 5 past what
			// this level needs. Two frames later the hero is at level 2 with 4 stats points, and
			// the 5 left over is what is saved as CurExp.
			exp.curExp = (int)exp.levelNeedExp[exp.playerLevel] + 5;
			Host.Step(2);

			Assert.Equal(2, exp.playerLevel);
			Assert.Equal(2, ES2.Load<int>("PlayerLevel"));
			Assert.Equal(4, ES2.Load<int>("StatsPoint"));
			Assert.Equal(5, ES2.Load<int>("CurExp"));
		}

		[Fact]
		public void HealthPotionHealsAndMarksItemsUsed()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			HpLogic hp = player.GetComponent<HpLogic>();
			hp.hp = 20;

			// 20 + 30 = 50. The same message also sets usedHealth on GameLogic.
			player.gameObject.SendMessage("HealthPotion", 30);
			Host.Step(1);

			Assert.Equal(50, hp.hp);
			Assert.True(player.gl.usedHealth);
		}

		[Fact]
		public void DodgeIgnoresHitsInItsSafeTimeAndStartsTheCoolDown()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			HpLogic hp = player.GetComponent<HpLogic>();
			int before = hp.hp;
			DodgeButton_tk2d dodge = GameObject.FindWithTag("DodgeButton").GetComponent<DodgeButton_tk2d>();

			// The dodge starts 0.2 s before a hit of 10, which falls inside its safe time and
			// leaves hp unchanged; maskTimeMax reads 0.8 once the cool-down has started.
			dodge.Down();
			Host.Run(0.2f);
			player.gameObject.SendMessage("ProcessHpR", 10);
			Host.Step(1);
			Assert.Equal(before, hp.hp);
			Assert.Equal(0.8f, dodge.maskTimeMax);

			// A second later the safe time is over, so the same hit of 10 now lands.
			Host.Run(1f);
			player.gameObject.SendMessage("ProcessHpR", 10);
			Host.Step(1);
			Assert.Equal(before - 10, hp.hp);
		}

		[Fact]
		public void TappingOutOfASnareFreesThePlayerAndTheEnemy()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.1f, 0, 0));
			// SnapTrue carries the enemy as its argument; within 0.2 s the hero is snapping and
			// the enemy has received SnapTrue too.
			player.gameObject.SendMessage("SnapTrue", enemy.gameObject);
			Host.Run(0.2f);
			Assert.True(player.snapping);
			Assert.Contains("SnapTrue", enemy.messages);

			AtkButton_tk2d atk = GameObject.FindWithTag("AtkButton").GetComponent<AtkButton_tk2d>();
			// Five taps, one frame apart, break the snare; the 1.5 s after them let the release
			// run, send SnapFalse to the enemy and reset snappingTapCount to 0.
			for (int i = 0; i < 5; i++) { atk.Down(); atk.Up(); Host.Step(1); }
			Host.Run(1.5f);

			Assert.False(player.snapping);
			Assert.Contains("SnapFalse", enemy.messages);
			Assert.Equal(0, player.snappingTapCount);
		}

		[Fact]
		public void APetFollowsTheHeroAndAddsItsDefence()
		{
			Fresh();
			// 4 defence points and pet 1 are saved before the stage, so maxHp comes out as 5 × (4
			// + 8) + 80 = 140.
			ES2.Save<int>(4, "DefPoint");
			ES2.Save<int>(1, "CurPetsIndex");
			// The pet prefab is a bare PetCtrl with its speed, follow range and follow intervals
			// set by hand, registered under Pets/Pet1 before the stage is laid out.
			GameObject pet = new GameObject("Pet1");
			PetCtrl petCtrl = pet.AddComponent<PetCtrl>();
			petCtrl.moveSpeed = 1f;
			petCtrl.followPlayerRange = 0.3f;
			petCtrl.followPosIntervalMin = 0.5f;
			petCtrl.followPosIntervalMax = 1f;
			Host.FillReferences(petCtrl);
			Host.PutResource("Pets/Pet1", pet);
			PlayerCtrl_Touch player = LayOutStage();

			// 5 hp a defence point on a base of 80; pet 1 adds its defence of 8.
			Assert.Equal(5 * (4 + WeaponsAttr.p1[2]) + 80, player.GetComponent<HpLogic>().maxHp);

			// The hero is moved to x 2; after six seconds the PetCtrl found must be within 0.5 of
			// that x.
			player.transform.position = new Vector3(2f, player.transform.position.y, 0);
			Host.Run(6f);
			PetCtrl follower = (PetCtrl)UnityEngine.Object.FindObjectOfType(typeof(PetCtrl));
			Assert.True(Mathf.Abs(follower.transform.position.x - 2f) < 0.5f);
		}

		[Fact]
		public void FireMagicSpendsSpAndBurnsEnemiesButNotWithTooLittleSp()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// Set after LayOutStage, so it overrides whatever skill type the stage started with.
			player.gl.skillType = "Fire";
			SpLogic sp = player.GetComponent<SpLogic>();
			// Placed 0.23 to the side, further out than the 0.12 the melee facts use.
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.23f, 0.05f, 0));
			Skill01Button_tk2d skill = GameObject.FindWithTag("Skill01Button").GetComponent<Skill01Button_tk2d>();

			skill.Down();
			skill.Up();
			Host.Run(1.5f);
			Assert.NotEmpty(enemy.damage);
			// The cast costs more than 20 sp.
			Assert.True(sp.sp < sp.maxSp - 20);

			enemy.damage.Clear();
			// After one more second, sp is set to 10, too little for a cast, so the second tap
			// must leave the damage list empty.
			Host.Run(1f);
			sp.sp = 10;
			skill.Down();
			skill.Up();
			Host.Run(1.5f);
			Assert.Empty(enemy.damage);
		}

		[Fact]
		public void CoinsRaiseMoneyAndTheStageEndSavesMoneyHpAndOrb()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// Money starts at 25; the coin adds 1 or 2, which is why the check allows 26 or 27.
			player.money = 25;
			// A dropped coin: its trigger sits on a child of the coin.
			GameObject coin = new GameObject("ItemCoin");
			// The trigger child carries both the BoxCollider and the itemTriger, and the coin is
			// placed on the hero so that two frames are enough to pick it up.
			GameObject trigger = Child(coin, "Trigger");
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			trigger.AddComponent<itemTriger>();
			coin.transform.position = player.transform.position;
			Host.Step(2);
			Assert.InRange(player.money, 26, 27);
			int money = player.money;
			player.GetComponent<HpLogic>().hp = 33;
			player.orbValue = 120;

			// With SceneLayout cleared, loading Map leaves the stage, and the checks below read
			// back the money, the hp of 33 and the orb of 120 as saved.
			Host.SceneLayout = null;
			Host.LoadScene("Map");
			Assert.Equal(money, ES2.Load<int>("Money"));
			Assert.Equal(33, ES2.Load<int>("Hp"));
			Assert.Equal(120f, ES2.Load<float>("Orb"));
		}

		[Fact]
		public void ComboFallLandingSmashesEnemiesAround()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.15f, 0.05f, 0));
			// The jump comes first; 0.2 s later the hero is off the ground.
			GameObject.FindWithTag("JumpButton").GetComponent<JumpButton_tk2d>().Down();
			Host.Run(0.2f);
			Assert.False(player.isGround);

			// A dodge in the air starts the fall; two seconds let the hero land and hit the target
			// placed 0.15 away.
			GameObject.FindWithTag("DodgeButton").GetComponent<DodgeButton_tk2d>().Down();
			Host.Run(2f);

			Assert.True(player.isGround);
			Assert.NotEmpty(enemy.damage);
		}

		[Fact]
		public void ElectricTapWithADirectionRushesAlongTheGround()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Electric";
			SpLogic sp = player.GetComponent<SpLogic>();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.1f, 0.05f, 0));
			Skill01Button_tk2d skill = GameObject.FindWithTag("Skill01Button").GetComponent<Skill01Button_tk2d>();

			// Holding Horizontal at 1 during the tap gives the cast a direction. The axis is
			// released 0.2 s later, and 1.1 s after that MagicRush is playing.
			Host.SetAxis("Horizontal", 1f);
			skill.Down();
			skill.Up();
			Host.Run(0.2f);
			Host.SetAxis("Horizontal", 0f);
			Host.Run(1.1f);
			Assert.True(player.thisAnimation.IsPlaying("MagicRush"));
			Host.Run(1f);

			// The rush spends more than 20 sp, hits the target and ends with the hero on the
			// ground.
			Assert.True(sp.sp < sp.maxSp - 20);
			Assert.NotEmpty(enemy.damage);
			Assert.True(player.isGround);
		}

		[Fact]
		public void FireTapInTheAirRushesDownOntoEnemies()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Fire";
			SpLogic sp = player.GetComponent<SpLogic>();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.15f, 0.05f, 0));
			// The air wind-up clip is short in the art.
			player.thisAnimation["MagicAirR"].length = 0.25f;
			// The hero jumps and casts 0.2 s later, while still in the air.
			GameObject.FindWithTag("JumpButton").GetComponent<JumpButton_tk2d>().Down();
			Host.Run(0.2f);
			Skill01Button_tk2d skill = GameObject.FindWithTag("Skill01Button").GetComponent<Skill01Button_tk2d>();

			skill.Down();
			skill.Up();
			Host.Run(1.5f);

			Assert.True(sp.sp < sp.maxSp - 20);
			Assert.NotEmpty(enemy.damage);
			Assert.True(player.isGround);
		}

		[Fact]
		public void AFullOrbTurnsTheSkillButtonIntoTheSuper()
		{
			Fresh();
			// With level 6 and an orb of 500 saved, the tap spends the whole orb within one frame;
			// eight seconds then let the super reach the target.
			ES2.Save<int>(6, "PlayerLevel");
			ES2.Save<float>(500f, "Orb");
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Fire";
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.15f, 0.05f, 0));
			Skill01Button_tk2d skill = GameObject.FindWithTag("Skill01Button").GetComponent<Skill01Button_tk2d>();

			skill.Down();
			skill.Up();
			Host.Step(1);
			Assert.Equal(0f, player.orbValue);
			Host.Run(8f);

			Assert.NotEmpty(enemy.damage);
		}

		static T Button<T>(string tag) where T : Component
		{
			return GameObject.FindWithTag(tag).GetComponent<T>();
		}

		[Fact]
		public void PowerPotionMakesHitsStrongerForAWhile()
		{
			Fresh();
			ES2.Save<int>(100, "AtkPoint");
			PlayerCtrl_Touch player = LayOutStage();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.12f, 0.08f, 0));
			player.gameObject.SendMessage("PowerPotion");
			Host.Step(1);

			// One Down is enough for the first hit within two seconds: (30 + 5 + 1) × 1.3 = 46.8,
			// and the int cast truncates it to 46.
			Button<AtkButton_tk2d>("AtkButton").Down();
			Host.Run(2f);

			// AtkPoint 100 gives power 30; +5 base and +1 from the weapon, then x1.3.
			Assert.Equal((int)((30 + 5 + 1) * 1.3f), enemy.damage[0]);
			// Thirty more seconds are enough for powerMode on ItemEfxLogic to be off.
			Host.Run(30f);
			Assert.False(player.GetComponent<ItemEfxLogic>().powerMode);
		}

		[Fact]
		public void HoldingAttackChargesASpinThatCostsSpOrShowsLackOfSp()
		{
			Fresh();
			ES2.Save<int>(2, "PlayerLevel");
			PlayerCtrl_Touch player = LayOutStage();
			SpLogic sp = player.GetComponent<SpLogic>();
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.12f, 0.08f, 0));
			AtkButton_tk2d atk = Button<AtkButton_tk2d>("AtkButton");

			// Holding for 0.5 s shows ComboChargeR2. Releasing spends more than 20 sp within 0.2
			// s, and 1.5 s later the spin has hit the target.
			atk.Down();
			Host.Run(0.5f);
			Assert.True(player.thisAnimation.IsPlaying("ComboChargeR2"));
			atk.Up();
			Host.Run(0.2f);
			Assert.True(sp.sp < sp.maxSp - 20);
			Host.Run(1.5f);
			Assert.NotEmpty(enemy.damage);

			Host.Run(1f);
			// With sp at 0, the same 0.5 s hold does not show ComboChargeR2.
			sp.sp = 0;
			atk.Down();
			Host.Run(0.5f);
			Assert.False(player.thisAnimation.IsPlaying("ComboChargeR2"));
			atk.Up();
		}

		[Fact]
		public void LandingOnTheDragonRidesItAndTheAttackButtonBites()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// The dragon is built inactive, so all its children and components exist before its
			// scripts wake when SetActive(true) runs.
			GameObject dragon = new GameObject("Dragon");
			dragon.SetActive(false);
			dragon.layer = 31;
			GameObject anim = Child(dragon, "HeroDragonAnim");
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			Child(Child(anim, "Root"), "AtkMoveCtrl").transform.localScale = Vector3.zero;
			Child(Child(anim.transform.Find("Root").gameObject, "RootBone"), "PosBone");
			Child(anim, "BiteFlashTrans");
			Child(anim, "DashEfxTrans");
			dragon.AddComponent<Boundary>();
			PlayerDragonCtrl ride = dragon.AddComponent<PlayerDragonCtrl>();
			ride.atkRange = 0.1f;
			ride.atkDist = 0.2f;
			// The dragon reads the same move pad as the hero.
			ride.movePad = player.movePad;
			Host.FillReferences(ride);
			dragon.transform.position = player.transform.position;
			dragon.SetActive(true);
			Host.Step(2);
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.15f, 0.08f, 0));

			// The dragon is placed where the hero stands, and a jump mounts it: after 1.5 s
			// dragonMode is on. One second later, an attack press bites the target 0.15 away
			// within 0.5 s.
			Button<JumpButton_tk2d>("JumpButton").Down();
			Host.Run(1.5f);
			Assert.True(player.dragonMode);

			Host.Run(1f);
			Button<AtkButton_tk2d>("AtkButton").Down();
			Host.Run(0.5f);
			Assert.NotEmpty(enemy.damage);
		}

		[Fact]
		public void ThePadMovesTheHeroUntilTheStageBoundary()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// All four corners of the pad are moved to the world point of screen (100, 100) seen
			// by the UI camera, so the pad is centred there.
			MovePad pad = player.movePad;
			Camera ui = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
			Vector3 centre = ui.ScreenToWorldPoint(new Vector3(100, 100, 0));
			foreach (Transform corner in new[] { pad.leftUpTrans, pad.leftDownTrans, pad.rightUpTrans, pad.rightDownTrans })
				corner.position = centre;
			float x = player.transform.position.x;

			// A finger right of the pad centre.
			Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(160, 100), phase = TouchPhase.Moved });
			// After 0.5 s of the touch the hero has moved right by more than 0.05, and its
			// animation faces right with a positive x scale.
			Host.Run(0.5f);
			Assert.True(player.transform.position.x > x + 0.05f);
			Assert.True(player.thisAnimTrans.localScale.x > 0);

			// Twenty more seconds of the same touch bring the hero to a halt at x 3, checked to 2
			// decimals.
			Host.Run(20f);
			Assert.Equal(3f, player.transform.position.x, 2);
		}

		[Fact]
		public void TheIceBarrierCostsSpAndKeepsHitsOffTillReleased()
		{
			Fresh();
			// The barrier is learnt at the second level of its skill.
			ES2.Save<int>(2, "Skill14Lv");
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Ice";
			HpLogic hp = player.GetComponent<HpLogic>();
			SpLogic sp = player.GetComponent<SpLogic>();
			Skill01Button_tk2d skill = Button<Skill01Button_tk2d>("Skill01Button");

			// A hold longer than the cast clip casts the barrier.
			player.thisAnimation["Magic02r"].length = 0.4f;
			// A 1.5 s hold, longer than the 0.4 s clip, turns barrierMode on and spends at least
			// 30 sp; a hit of 10 sent after that leaves hp as it was.
			skill.Down();
			Host.Run(1.5f);
			Assert.True(player.barrierMode);
			Assert.True(sp.sp <= sp.maxSp - 30);
			int hpBefore = hp.hp;
			player.gameObject.SendMessage("ProcessHpR", 10);
			Host.Step(1);
			Assert.Equal(hpBefore, hp.hp);

			// Releasing the button turns barrierMode off within a second.
			skill.Up();
			Host.Run(1f);
			Assert.False(player.barrierMode);
		}

		[Fact]
		public void TheCartThrowsBucketsAndItsDeathRestartsTheLevel()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// The recorder is added to the GameLogic object, so a RestartLevel message sent there
			// is logged.
			PlayerTestStage stage = player.gl.gameObject.AddComponent<PlayerTestStage>();
			// The Bucket prefab carries PlayerTestSpawned, so every bucket spawned from it raises
			// the counter.
			Host.PutResource("Stage_Ride/Hero/RideHero", new GameObject("RideHero", typeof(SmoothMoves.BoneAnimation), typeof(SkinnedMeshRenderer)));
			Host.PutResource("Bucket", new GameObject("Bucket", typeof(PlayerTestSpawned)));
			// Built inactive and wired by hand (its own HpLogic and the hero's pad) before it is
			// switched on.
			GameObject cart = new GameObject("RideHorse");
			cart.SetActive(false);
			HpLogic hp = cart.AddComponent<HpLogic>();
			RideHorseCtrl ride = cart.AddComponent<RideHorseCtrl>();
			ride.hL = hp;
			ride.movePad = player.movePad;
			Host.FillReferences(ride);
			cart.SetActive(true);
			Host.Step(2);

			AtkButton_tk2d atk = Button<AtkButton_tk2d>("AtkButton");
			// PlayerRide points the attack button at the cart; 1.5 s later a single press throws
			// exactly one bucket within 0.5 s.
			atk.PlayerRide();
			Host.Run(1.5f);
			atk.Down();
			Host.Run(0.5f);
			Assert.Equal(1, PlayerTestSpawned.count);

			// A hit of maxHp sent to the cart kills it, and within three seconds RestartLevel has
			// reached the recorder.
			cart.SendMessage("ProcessHp", hp.maxHp);
			Host.Run(3f);
			Assert.True(hp.hp <= 0);
			Assert.Contains("RestartLevel", stage.messages);
		}

		[Fact]
		public void TheSkierJumpsOnTheJumpButtonAndItsDeathRestartsTheLevel()
		{
			Fresh();
			GameObject skier = null;
			// The before action builds the skier: six named objects at x 5, and PlayerSkee with
			// its animation child, HpLogic and a PlayerSkeeCtrl whose groundHeight equals the y it
			// is placed at.
			PlayerCtrl_Touch player = LayOutStage(() =>
			{
				foreach (string name in new[] { "MoveTarget", "HitBar01", "HitBar02", "HitBar03", "HitBar04", "SnowBallBar" })
					new GameObject(name).transform.position = new Vector3(5, 0, 0);
				skier = new GameObject("PlayerSkee");
				skier.tag = "PlayerSkee";
				skier.transform.position = new Vector3(0, 0.1981766f, 0);
				GameObject anim = Child(skier, "HeroSkeeAnim");
				skier.AddComponent<HpLogic>();
				PlayerSkeeCtrl ski = skier.AddComponent<PlayerSkeeCtrl>();
				ski.thisAnim = anim.AddComponent<SmoothMoves.BoneAnimation>();
				ski.thisAnimTrans = anim.transform;
				ski.jumpSpeed01 = 1f;
				ski.gravity01 = 5f;
				ski.groundHeight = 0.1981766f;
			});
			PlayerTestStage stage = player.gl.gameObject.AddComponent<PlayerTestStage>();
			HpLogic hp = skier.GetComponent<HpLogic>();
			Host.Step(2);
			JumpButton_tk2d jump = Button<JumpButton_tk2d>("JumpButton");
			// PlayerSkee points the jump button at the skier, and LevelStartJump starts its run.
			// Two seconds later a press lifts it above 0.2, which is over the ground height of
			// about 0.198.
			jump.PlayerSkee();
			skier.SendMessage("LevelStartJump");
			Host.Run(2f);
			jump.Down();
			Host.Run(0.1f);
			Assert.True(skier.transform.position.y > 0.2f);

			Host.Run(2f);
			// A hit of maxHp kills the skier, and within three seconds RestartLevel has reached
			// the recorder.
			skier.SendMessage("ProcessHp", hp.maxHp);
			Host.Run(3f);
			Assert.True(hp.hp <= 0);
			Assert.Contains("RestartLevel", stage.messages);
		}

		[Fact]
		public void FoodOnTheGroundIsEatenWhenTheHeroReachesIt()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			HpLogic hp = player.GetComponent<HpLogic>();
			hp.hp = 20;
			// Food laid in the stage (not spawned): its sprite bounces on a child.
			GameObject food = new GameObject("ItemFood");
			GameObject sprite = Child(food, "Food");
			sprite.AddComponent<MeshRenderer>();
			sprite.AddComponent<Animation>();
			sprite.AddComponent<tk2dSprite>();
			food.transform.position = player.transform.position + new Vector3(0.3f, 0, 0);
			food.AddComponent<itemFood>().notSpawn = true;
			Host.Step(2);
			Assert.Equal(20, hp.hp);

			food.transform.position = player.transform.position;
			Host.Step(2);
			Assert.InRange(hp.hp, 25, 40);
			Assert.False(food.activeSelf);
		}

		[Fact]
		public void MagicPotionSpeedsUpSpRecovery()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			SpLogic sp = player.GetComponent<SpLogic>();
			// One second of recovery from 0 sp is measured first as plain. After MagicPotion, the
			// same second from 0 must give five times that, compared to 0 decimals, and usedProps
			// is set.
			sp.sp = 0;
			Host.Run(1f);
			float plain = sp.sp;

			sp.sp = 0;
			player.gameObject.SendMessage("MagicPotion");
			Host.Run(1f);

			Assert.Equal(plain * 5, sp.sp, 0);
			Assert.True(player.gl.usedProps);
		}

		[Fact]
		public void LandingOnTheFistRidesItAndTheAttackButtonPunches()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// Built inactive, like the dragon, but here the animation, the four buttons and the
			// hit mask on 1 << 9 are wired by hand; 1 << 9 is the layer Target puts enemies on.
			GameObject fist = new GameObject("Fist");
			fist.SetActive(false);
			GameObject anim = Child(fist, "HeroFistAnim");
			GameObject root = Child(anim, "Root");
			Child(Child(root, "Pos"), "Body");
			Child(root, "MoveCtrl").transform.localScale = Vector3.zero;
			Child(root, "Trigger");
			fist.AddComponent<Boundary>();
			PlayerFistCtrl ride = fist.AddComponent<PlayerFistCtrl>();
			ride.thisAnimation = anim.AddComponent<SmoothMoves.BoneAnimation>();
			ride.thisAnimTrans = anim.transform;
			ride.movePad = player.movePad;
			ride.hitMask = 1 << 9;
			ride.atkBtn = Button<AtkButton_tk2d>("AtkButton");
			ride.jumpBtn = Button<JumpButton_tk2d>("JumpButton");
			ride.dodgeBtn = Button<DodgeButton_tk2d>("DodgeButton");
			ride.skillBtn = Button<Skill01Button_tk2d>("Skill01Button");
			ride.atkRange = 0.1f;
			ride.atkDist = 0.2f;
			Host.FillReferences(ride);
			fist.transform.position = player.transform.position;
			fist.SetActive(true);
			Host.Step(2);
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.15f, 0.08f, 0));

			// A jump mounts the fist and sets fistMode within 1.5 s; one second later, an attack
			// press hits the target 0.15 away within 1.5 s.
			Button<JumpButton_tk2d>("JumpButton").Down();
			Host.Run(1.5f);
			Assert.True(player.fistMode);

			Host.Run(1f);
			Button<AtkButton_tk2d>("AtkButton").Down();
			Host.Run(1.5f);
			Assert.NotEmpty(enemy.damage);
		}

		[Fact]
		public void ThePigJumpsOnTheJumpButtonAndItsDeathRestartsTheLevel()
		{
			Fresh();
			GameObject pig = null;
			PlayerCtrl_Touch player = LayOutStage(() =>
			{
				// The before action adds Bar01 and a MoveStage object with that tag, then the pig
				// at a height of about 0.198 on layer 10, with its animation child, HpLogic,
				// Boundary and PlayerPigCtrl.
				new GameObject("Bar01");
				new GameObject("MoveStage").tag = "MoveStage";
				pig = new GameObject("PlayerPig");
				pig.tag = "PlayerPig";
				pig.layer = 10;
				pig.transform.position = new Vector3(0, 0.1981766f, 0);
				GameObject anim = Child(pig, "HeroPigAnim");
				anim.AddComponent<SmoothMoves.BoneAnimation>();
				Child(Child(anim, "Root"), "AtkMoveCtrl").transform.localScale = Vector3.zero;
				pig.AddComponent<HpLogic>();
				pig.AddComponent<Boundary>();
				pig.AddComponent<PlayerPigCtrl>();
			});
			PlayerTestStage stage = player.gl.gameObject.AddComponent<PlayerTestStage>();
			HpLogic hp = pig.GetComponent<HpLogic>();
			Host.Run(1f);

			JumpButton_tk2d jump = Button<JumpButton_tk2d>("JumpButton");
			// PlayerPig points the jump button at the pig; 0.1 s after Down it is above 0.21.
			jump.PlayerPig();
			jump.Down();
			Host.Run(0.1f);
			Assert.True(pig.transform.position.y > 0.21f);

			Host.Run(2f);
			// With hp set to 1, a single Hurt message kills the pig, and within three seconds
			// RestartLevel has reached the recorder.
			hp.hp = 1;
			pig.SendMessage("Hurt");
			Host.Run(3f);
			Assert.True(hp.hp <= 0);
			Assert.Contains("RestartLevel", stage.messages);
		}

		[Fact]
		public void TheSwimmerShootsWhileTheButtonIsHeldAndItsDeathRestartsTheLevel()
		{
			Fresh();
			GameObject swimmer = null;
			PlayerCtrl_Touch player = LayOutStage(() =>
			{
				new GameObject("MoveTarget");
				new GameObject("MoveStage", typeof(MoveStage)).tag = "MoveStage";
				Host.PutResource("SeaFloorArrow", new GameObject("SeaFloorArrow", typeof(PlayerTestSpawned)));
				swimmer = new GameObject("PlayerSwim");
				swimmer.tag = "PlayerSwim";
				swimmer.transform.position = new Vector3(0, 0.1981766f, 0);
				Child(swimmer, "HeroSwimAnim").AddComponent<SmoothMoves.BoneAnimation>();
				swimmer.AddComponent<HpLogic>();
				swimmer.AddComponent<Boundary>();
				// With shots 0.3 s apart, a one-second hold yields 3 or 4 SeaFloorArrow spawns,
				// which the counter on that prefab records.
				swimmer.AddComponent<PlayerSwimCtrl>().shootTimeInterval = 0.3f;
			});
			PlayerTestStage stage = player.gl.gameObject.AddComponent<PlayerTestStage>();
			HpLogic hp = swimmer.GetComponent<HpLogic>();
			AtkButton_tk2d shoot = Button<AtkButton_tk2d>("AtkButton");
			shoot.PlayerSwim();
			Host.Run(1f);

			shoot.Down();
			Host.Run(1f);
			shoot.Up();
			int shots = PlayerTestSpawned.count;
			Assert.InRange(shots, 3, 4);
			// Once the button is up, another second adds no arrows.
			Host.Run(1f);
			Assert.Equal(shots, PlayerTestSpawned.count);

			swimmer.SendMessage("ProcessHp", hp.maxHp);
			Host.Run(3f);
			Assert.True(hp.hp <= 0);
			Assert.Contains("RestartLevel", stage.messages);
		}

		[Fact]
		public void ADodgeCatchesAnEnemyInKillModeAndTheFinisherKillsIt()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.difficulty = 1;
			// The Enemy06 prefab is built inactive, tagged Enemy, on layer 9. EnemyCtrl,
			// SpawnShadow and EnemyWeapons are each passed to FillReferences, and the prefab is
			// then spawned from the Enemy pool 0.2 to the hero's right.
			GameObject prefab = new GameObject("Enemy06");
			prefab.SetActive(false);
			prefab.tag = "Enemy";
			prefab.layer = 9;
			prefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			GameObject anim = Child(prefab, "EnemyAnim");
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			prefab.AddComponent<BoxCollider>();
			foreach (Type t in new[] { typeof(EnemyCtrl), typeof(SpawnShadow), typeof(EnemyWeapons) })
				Host.FillReferences(prefab.AddComponent(t));
			Host.PutResource("Enemy06", prefab);
			PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["Enemy"];
			Transform enemy = pool.Spawn(pool.prefabs["Enemy06"], player.transform.position + new Vector3(0.2f, 0, 0), Quaternion.identity);
			// As Stage01Flow.SpawnEnemy_Kill sends it.
			enemy.gameObject.SendMessage("KillModeTrue", SendMessageOptions.DontRequireReceiver);
			Host.Step(2);
			// Two frames after the spawn, GameLogic counts one enemy.
			Assert.Equal(1, player.gl.enemyCount);

			// Within three frames the dodge puts the hero on layer 14 and the enemy's hp at 0.
			// After seven seconds the enemy is inactive, the kill counts on GameLogic and on the
			// hero are 1, enemyCount is back to 0, and the hero is on layer 10.
			GameObject.FindWithTag("DodgeButton").GetComponent<DodgeButton_tk2d>().Down();
			Host.Step(3);
			Assert.Equal(14, player.gameObject.layer);
			Assert.Equal(0, enemy.GetComponent<EnemyCtrl>().hp);

			Host.Run(7f);
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Equal(1, player.gl.killCount);
			Assert.Equal(0, player.gl.enemyCount);
			Assert.Equal(1, player.killCount);
			Assert.Equal(10, player.gameObject.layer);
		}

		// The pooled strike of a skill type, as its prefab holds it: it hits the enemy layer.
		static void PutMagicPrefab(string name, Type type)
		{
			// Only SuperIce gets the falling setup: downward movement, speed 4 and the name of its
			// break prefab. Any other type is treated as MagicThunder, so the helper fits just
			// these two types.
			GameObject prefab = new GameObject(name, type, typeof(tk2dSprite));
			if (type == typeof(SuperIce))
			{
				SuperIce ice = prefab.GetComponent<SuperIce>();
				ice.movement = new Vector3(0, -1, 0);
				ice.speed = 4f;
				ice.mask = 1 << 9;
				ice.breakPrefabName = "IceStoneBreak";
			}
			else
			{
				MagicThunder thunder = prefab.GetComponent<MagicThunder>();
				thunder.mask = 1 << 9;
				thunder.sprite = prefab.GetComponent<tk2dSprite>();
			}
			// Registered under the given name, which the facts choose as IceStone or Thunder.
			Host.PutResource(name, prefab);
		}

		// Taps the skill button, lets the cast play out, and returns the element hits the enemy took.
		static List<string> TapMagic(PlayerTestElementHits enemy)
		{
			// Clearing first means the returned list holds only this cast's hits. It is the
			// enemy's own list, not a copy, so the next TapMagic call clears it again.
			enemy.hits.Clear();
			Skill01Button_tk2d skill = Button<Skill01Button_tk2d>("Skill01Button");
			skill.Down();
			skill.Up();
			// 2.5 s covers the whole cast, from the tap to the element hit.
			Host.Run(2.5f);
			return enemy.hits;
		}

		[Fact]
		public void IceMagicDropsStonesOnEnemiesForSpButNotWithTooLittleSp()
		{
			Fresh();
			// The IceStone prefab is registered before LayOutStage.
			PutMagicPrefab("IceStone", typeof(SuperIce));
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Ice";
			SpLogic sp = player.GetComponent<SpLogic>();
			PlayerTestElementHits enemy = Target(player.transform.position + new Vector3(0.23f, 0.05f, 0)).gameObject.AddComponent<PlayerTestElementHits>();

			// From full sp, the first cast hits with IceHurt and spends more than 20; at sp 10 the
			// second cast hits nothing.
			Assert.Contains("IceHurt", TapMagic(enemy));
			Assert.True(sp.sp < sp.maxSp - 20);

			sp.sp = 10;
			Assert.Empty(TapMagic(enemy));
		}

		[Fact]
		public void ElectricMagicStrikesEnemiesForSpButNotWithTooLittleSp()
		{
			Fresh();
			PutMagicPrefab("Thunder", typeof(MagicThunder));
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Electric";
			SpLogic sp = player.GetComponent<SpLogic>();
			PlayerTestElementHits enemy = Target(player.transform.position + new Vector3(0.23f, 0.05f, 0)).gameObject.AddComponent<PlayerTestElementHits>();

			// Besides the Electric hit, power keeps the last damage the enemy received, which must
			// be above 0.
			Assert.Contains("Electric", TapMagic(enemy));
			Assert.True(enemy.power > 0);
			Assert.True(sp.sp < sp.maxSp - 20);

			sp.sp = 10;
			// At sp 10 the cast brings no hits at all.
			Assert.Empty(TapMagic(enemy));
		}

		[Fact]
		public void ThunderStrikesKeepTheSkillBonusFromCastToCast()
		{
			Fresh();
			// MagicPoint 40, Skill15Lv 3 and Skill11Lv 1 are saved before the stage, so they are
			// in force from the first strike.
			ES2.Save<int>(40, "MagicPoint");
			ES2.Save<int>(3, "Skill15Lv");
			ES2.Save<int>(1, "Skill11Lv");
			PutMagicPrefab("Thunder", typeof(MagicThunder));
			PlayerCtrl_Touch player = LayOutStage();
			player.gl.skillType = "Electric";
			// The sword's thunder always comes, as a prefab's rate of 1 makes it.
			player.skill11Lv1Rate = 1f;
			PlayerTestElementHits enemy = Target(player.transform.position + new Vector3(0.25f, 0.05f, 0)).gameObject.AddComponent<PlayerTestElementHits>();
			AtkButton_tk2d atk = Button<AtkButton_tk2d>("AtkButton");

			// The first sword tap, with the rate at 1, gives the power of a sword thunder, which
			// is kept as the figure the later strikes are compared with.
			atk.Down();
			atk.Up();
			Host.Run(3f);
			int swordPower = enemy.power;
			Assert.True(swordPower > 0);
			Assert.Contains("Electric", TapMagic(enemy));
			Host.Run(3f);

			// Neither the magic's thunder nor the sword's own adds to the next sword thunder.
			for (int i = 0; i < 2; i++)
			{
				// Each of the two later taps must bring an Electric hit with exactly the first
				// sword power.
				enemy.hits.Clear();
				atk.Down();
				atk.Up();
				Host.Run(3f);
				Assert.Contains("Electric", enemy.hits);
				Assert.Equal(swordPower, enemy.power);
			}
		}

		[Fact]
		public void TheOutfitThatRaisesMaximumHpStartsTheFirstGameAtFullHealth()
		{
			Fresh();
			// World.Stage is called directly, so outfit 4 is set on the hero inside the hook,
			// before the two frames in which hp is set up.
			PlayerCtrl_Touch player = World.Stage("PlayerTest", null, hero => hero.GetComponent<PlayerCtrl_Touch>().outfit = 4);
			Host.Step(2);
			HpLogic hp = player.hL;

			// 80 hp with no defence, and a fifth more in outfit 4.
			Assert.Equal(96, hp.maxHp);
			// 80 + 80 / 5 = 96, and hp starts at that maximum.
			Assert.Equal(hp.maxHp, hp.hp);
		}

		[Fact]
		public void TheHeroJumpsAndLandsBackOnTheGround()
		{
			Fresh();
			PlayerCtrl_Touch player = LayOutStage();
			// The ground y is read before the jump. 0.15 s in, the hero is off the ground and more
			// than 0.05 up; after two seconds it is back at that y to 3 decimals and can jump
			// again.
			float ground = player.transform.position.y;
			JumpButton_tk2d jump = Button<JumpButton_tk2d>("JumpButton");

			jump.Down();
			Host.Run(0.15f);
			Assert.False(player.isGround);
			Assert.True(player.transform.position.y > ground + 0.05f);

			Host.Run(2f);
			Assert.True(player.isGround);
			Assert.Equal(ground, player.transform.position.y, 3);
			jump.Down();
			Host.Run(0.15f);
			Assert.True(player.transform.position.y > ground + 0.05f);
		}

		[Fact]
		public void LandingOnTheGunRidesItOutOfStage37()
		{
			Fresh();
			ES2.Save<int>(37, "Stage");
			// Host.SceneLayout gets Player.Scenes.LayOut, which takes the scene name, so loading
			// 37 lays that stage out.
			Host.SceneLayout = name => Player.Scenes.LayOut(name);
			Host.LoadScene("37");
			Stage37Flow flow = (Stage37Flow)UnityEngine.Object.FindObjectOfType(typeof(Stage37Flow));
			// Setting nextLevelName to 38 decides where the ride leads: Stage is saved as 38,
			// LoadLevel as "38", and Loading is the scene loaded after 37.
			flow.nextLevelName = "38";
			Host.Run(9f);
			PlayerCtrl_Touch player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
			Assert.Same(flow.cutGunTrans, player.cutRideTrans);
			// After nine seconds the hero's cutRideTrans is the flow's gun, and the gun is moved
			// onto the hero so that the jump lands on it.
			flow.cutGunTrans.position = player.transform.position;

			Button<JumpButton_tk2d>("JumpButton").Down();
			Host.Run(1f);
			// Within a second the hero is in cut mode and parented to cutGunParentTrans; five more
			// seconds take it out of the stage.
			Assert.True(player.cut);
			Assert.Same(flow.cutGunParentTrans, player.transform.parent);

			Host.Run(5f);
			Assert.Equal(new[] { "37", "Loading" }, Host.LoadedScenes.GetRange(0, 2));
			Assert.Equal(38, ES2.Load<int>("Stage"));
			Assert.Equal("38", ES2.Load<string>("LoadLevel"));
		}

		[Fact]
		public void AFriendRunsAtAnEnemyAndStrikesIt()
		{
			Fresh();
			// The Friend_Soldier prefab is built inactive with a MeshRenderer, a FriendCtrl and an
			// animation child. Its MoveCtrl is zero-scaled, and the fields are set by hand before
			// it is registered under that name.
			GameObject soldier = new GameObject("Friend_Soldier");
			soldier.SetActive(false);
			soldier.AddComponent<MeshRenderer>();
			FriendCtrl friendCtrl = soldier.AddComponent<FriendCtrl>();
			GameObject anim = Child(soldier, "FriendAnim");
			anim.AddComponent<Animation>();
			friendCtrl.animObj = anim;
			friendCtrl.moveCtrl = Child(anim, "MoveCtrl").transform;
			friendCtrl.moveCtrl.localScale = Vector3.zero;
			// What the soldier prefab holds: its hp, pace, ranges and the enemy layer it hits.
			friendCtrl.hpSet = 30;
			friendCtrl.moveSpeed = 0.2f;
			friendCtrl.gravity = 5f;
			friendCtrl.limitRange = 0.1f;
			friendCtrl.dodgeRange = 0.3f;
			friendCtrl.followStopRange = 0.5f;
			friendCtrl.followRange = 0.5f;
			friendCtrl.hitMask = 1 << 9;
			Host.FillReferences(friendCtrl);
			Host.PutResource("Friend_Soldier", soldier);
			// The before action adds an object with FriendPool.
			PlayerCtrl_Touch player = LayOutStage(() => new GameObject("FriendPool", typeof(FriendPool)));
			// An enemy on the stage, counted and slotted as a spawned enemy registers itself.
			PlayerTestTarget enemy = Target(player.transform.position + new Vector3(0.8f, 0, 0));
			// The target gets a ShareAttr with hp 10 on the ground, and it goes into GameLogic's
			// first enemy slot with enemyCount set to 1.
			ShareAttr attr = enemy.gameObject.AddComponent<ShareAttr>();
			attr.hp = 10;
			attr.isGround = true;
			player.gl.enemys[0] = enemy.gameObject;
			player.gl.enemyCount = 1;

			// O is held for one frame only. Six seconds later there is one friend, it stands
			// within 0.25 of the enemy's x, and a hit of 5 is in the enemy's damage list.
			Host.SetKey(KeyCode.O, true);
			Host.Step(1);
			Host.SetKey(KeyCode.O, false);
			Host.Run(6f);

			Assert.Equal(1, player.gl.friendCount);
			Component friend = player.gl.friends[0];
			Assert.True(Mathf.Abs(friend.transform.position.x - enemy.transform.position.x) < 0.25f);
			Assert.Contains(5, enemy.damage);
		}
	}

	// An enemy's receivers of the element hits of the skills: which hits came and the last power.
	public class PlayerTestElementHits : MonoBehaviour
	{
		/// <summary>
		/// Element hits are logged in arrival order; each call overwrites power, so it always holds
		/// the damage of the last hit, whichever element it was.
		/// </summary>
		public List<string> hits = new List<string>();
		public int power;
		public void IceHurt(int d) { hits.Add("IceHurt"); power = d; }
		public void Electric(int d) { hits.Add("Electric"); power = d; }
	}
}
