// The start's scenes: lays out each scene by its root script, as the scene file would have held it. Scenes,
// prefabs and art are missing: a scene is its root script with the objects that the game's scripts find by
// tag or name, each carrying the game's own components (or the stand-ins'), the fields a scene would set,
// and the player prefabs under the Resources paths that the flows load. Other references are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Scenes
	{
		// Lays out the scene of that name. Returns the root object, or null for an unknown scene.
		public static GameObject LayOut(string name)
		{
			Console.WriteLine("[Player] scene: " + name);
			if (name == "Loading") return LayOutLoading();
			string root = RootScript(name);
			if (root == null)
			{
				Console.WriteLine("[Player] no scene is named " + name);
				return null;
			}
			Type type = GameType(root);
			if (type == null)
			{
				Console.WriteLine("[Player] the root script " + root + " of scene " + name + " is not in the build");
				return null;
			}
			return root == "MapLogic" ? LayOutMap() : LayOutStage(type);
		}

		static string RootScript(string name)
		{
			if (name == "Map") return "MapLogic";
			if (name == "01_Arena") return "Stage01Flow";
			if (name == "Bonus1") return "StageBonus01Flow";
			if (name == "Bonus2") return "StageBonus02Flow";
			// The merchant's shops: src does not say which flow is which shop.
			if (name == "1001" || name == "1002") return "StageShop01Flow";
			if (name == "1003" || name == "1004") return "StageShop03Flow";
			int n;
			if (int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out n) && n >= 1 && n <= 42)
				return "Stage" + n.ToString("00") + "Flow";
			return null;
		}

		static GameObject LayOutLoading()
		{
			GameObject go = new GameObject("ReadyLoading");
			ReadyLoading loading = go.AddComponent<ReadyLoading>();
			GameObject bg = new GameObject("BG");
			bg.AddComponent<tk2dSprite>();
			loading.bgTrans = bg.transform;
			GameObject hero = new GameObject("Hero");
			loading.heroAnim = hero.AddComponent<SmoothMoves.BoneAnimation>();
			loading.speed = 30f;
			loading.bgColor = new Color[] { Color.white, Color.red, Color.green, Color.blue, Color.yellow };
			return go;
		}

		// ---- The map ----

		static GameObject LayOutMap()
		{
			Tagged("Audio", "AudioController");
			Tagged("Music", "AudioController");
			GameObject go = Tagged("GameLogic");
			go.name = "MapLogic";
			MapLogic ml = go.AddComponent<MapLogic>();
			// The skill, weapon and pet panels: each button with its row of cards, a card a unit apart, with the
			// indexes the buttons take: skills -7..7, weapons -22..22, pets 0..6 and -1..-7.
			Map_TrainSkillButton_tk2d train = Script<Map_TrainSkillButton_tk2d>("TrainButton");
			ml.cards = train.cards = Cards<Map_SkillCard>("SkillCard", 15, (card, i) => { card.index = i - 7; card.unit = 1f; card.trainButtonTrans = train.transform; });
			Map_EquipButton_tk2d equip = Script<Map_EquipButton_tk2d>("EquipButton");
			ml.weapons = equip.weapons = Cards<Map_WeaponsCard>("WeaponsCard", 45, (card, i) => { card.index = i - 22; card.unit = 1f; card.equipButtonTrans = equip.transform; });
			Map_BuyPetButton_tk2d buy = Script<Map_BuyPetButton_tk2d>("BuyPetButton");
			ml.pets = buy.pets = Cards<Map_PetsCard>("PetsCard", 14, (card, i) => { card.index = i < 7 ? i : 6 - i; card.unit = 1f; card.price = 300 * (i + 1); card.buyButtonTrans = buy.transform; card.buyButton = buy; });
			// The stats panel's "+" buttons, wired in the scene to Map_StatsRoot's Add*Point.
			ml.statsRoot = Script<Map_StatsRoot>("StatsRoot");
			foreach (string stat in new[] { "Atk", "Def", "Magic", "Dex" })
				typeof(Map_StatsRoot).GetField(char.ToLowerInvariant(stat[0]) + stat.Substring(1) + "AddRender").SetValue(ml.statsRoot,
					Sends(stat + "AddButton", ml.statsRoot.gameObject, "Add" + stat + "Point").AddComponent<MeshRenderer>());
			// The settings panel's buttons, wired to MapLogic; the language panel's choices and the way back.
			string[][] settings = { new[] { "LanguageButton", "ShowLanguage" }, new[] { "CreditsButton", "ShowCredits" }, new[] { "MusicOnButton", "EnableMusic" },
				new[] { "MusicOffButton", "DisableMusic" }, new[] { "SoundOnButton", "EnableSfx" }, new[] { "SoundOffButton", "DisableSfx" } };
			foreach (string[] b in settings) Sends(b[0], go, b[1]);
			List<Component> toFill = new List<Component> { ml.statsRoot };
			foreach (string lang in new[] { "English", "Chinese" })
			{
				Map_LanguageButton_tk2d choice = Script<Map_LanguageButton_tk2d>(lang);
				choice.en = lang == "English";
				choice.ch = lang == "Chinese";
				toFill.Add(choice);
			}
			foreach (string back in new[] { "LanguageDone", "CreditsDone" })
			{
				Map_DoneButton_tk2d done = Script<Map_DoneButton_tk2d>(back);
				done.language = back == "LanguageDone";
				done.credits = back == "CreditsDone";
				toFill.Add(done);
			}
			toFill.AddRange(StageButtons(ml));
			// The trophy wall: trophies 1 to 44 and the legend trophy.
			ml.trophyCheckArray = new int[46];
			Map_Trophy[] trophies = Cards<Map_Trophy>("Trophy", 45, (trophy, i) =>
			{
				trophy.trophyIndex = i + 1;
				trophy.loadName = i == 44 ? "LegendTrophy" : "Trophy" + (i + 1);
				trophy.mapLogic = ml;
			});
			ml.LegendTrophyCard = trophies[44];
			Fill(ml);
			foreach (FieldInfo f in typeof(MapLogic).GetFields())
				if (f.FieldType == typeof(Material) && f.GetValue(ml) == null)
					f.SetValue(ml, Host.Resource("Map/" + f.Name, typeof(Material)));
			foreach (Component c in train.cards) Fill(c);
			foreach (Component c in equip.weapons) Fill(c);
			foreach (Component c in buy.pets) Fill(c);
			foreach (Component c in trophies) Fill(c);
			foreach (Component c in toFill) Fill(c);
			Fill(train);
			Fill(equip);
			Fill(buy);
			return go;
		}

		// n cards of the game's script T, named name1..name<n>, in a row (name + "Row") that the panel drags,
		// each set up as the scene holds it.
		static T[] Cards<T>(string name, int n, Action<T, int> setUp) where T : Component
		{
			T[] cards = new T[n];
			GameObject row = new GameObject(name + "Row");
			for (int i = 0; i < n; i++)
			{
				cards[i] = Script<T>(name + (i + 1));
				cards[i].transform.parent = row.transform;
				setUp(cards[i], i);
			}
			return cards;
		}

		// The levels of each section's group (the section's last level saves its SectionNNDone), and the shops.
		static readonly int[][] LevelGroups =
		{
			new[] { 1, 1, 2, 3, 4, 5, 6 }, new[] { 2, 7, 8, 9 }, new[] { 3, 10, 11, 12, 13, 14 }, new[] { 4, 15, 16, 17 },
			new[] { 5, 18, 19, 20 }, new[] { 6, 21, 22, 23, 24 }, new[] { 7, 25, 26, 27, 28 }, new[] { 8, 29, 30, 31, 32 },
			new[] { 9, 33, 34, 35, 36 }, new[] { 10, 37, 38, 39, 40 }, new[] { 11, 41, 42 },
			new[] { 1001, 1001 }, new[] { 1002, 1002 }, new[] { 1003, 1003 }, new[] { 1004, 1004 },
		};

		// The map's stage buttons (StageButtonNN), each opening its group of levels (LevelGroupNN: LevelGroup5 with
		// its level buttons LevelN, its start button and texts). A group's sixth level shares the fifth highlight.
		static List<Component> StageButtons(MapLogic ml)
		{
			List<Component> made = new List<Component>();
			foreach (int[] levels in LevelGroups)
			{
				string nn = levels[0] < 1000 ? levels[0].ToString("00") : levels[0].ToString();
				Map_StageButton_tk2d stage = Script<Map_StageButton_tk2d>("StageButton" + nn);
				stage.levelGroupIndex = levels[0];
				typeof(MapLogic).GetField("stageButton" + nn + "Trans").SetValue(ml, stage.transform);
				LevelGroup5 group = Script<LevelGroup5>("LevelGroup" + nn);
				typeof(MapLogic).GetField("levelGroup" + nn + "Trans").SetValue(ml, group.transform);
				group.startLevelIndex = group.startLevelInfoIndex = levels[1];
				group.levelStartButton = Script<Map_LevelStartButton_tk2d>("StartButton" + nn);
				made.Add(stage);
				made.Add(group);
				made.Add(group.levelStartButton);
				for (int i = 1; i < levels.Length; i++)
				{
					Map_LevelButton_tk2d level = Script<Map_LevelButton_tk2d>("Level" + levels[i]);
					level.levelIndex = level.levelInfoIndex = levels[i];
					level.func = "Select" + Math.Min(i, 5);
					level.levelGroupObj = group.gameObject;
					level.shop = levels[0] > 1000;
					level.transform.parent = group.transform;
					made.Add(level);
				}
			}
			return made;
		}

		// A button that the scene wires to send its click to that method on the target.
		static GameObject Sends(string name, GameObject target, string method)
		{
			tk2dUIItem item = new GameObject(name).AddComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
			return item.gameObject;
		}

		// An object carrying the game's script T and the parts it takes from its own object.
		static T Script<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			Parts(go, typeof(T));
			return go.AddComponent<T>();
		}

		// The parts a script of the game takes from its own object (GetComponent into its private fields; its hp
		// into a public one too).
		static readonly Type[] OwnParts = { typeof(tk2dUIItem), typeof(Animation), typeof(MeshRenderer), typeof(tk2dSprite), typeof(tk2dTextMesh), typeof(Camera), typeof(HpLogic) };

		static void Parts(GameObject go, Type script)
		{
			for (Type t = script; t != null && t.Assembly == typeof(GameLogic).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					foreach (Type part in OwnParts)
						if ((!f.IsPublic || part == typeof(HpLogic)) && (f.FieldType == part || (part == typeof(MeshRenderer) && f.FieldType == typeof(Renderer))) && go.GetComponent(part) == null)
							go.AddComponent(part);
		}

		// ---- A stage ----

		// The objects of a stage scene that its scripts find by tag, each with the components they ask it for.
		static readonly string[][] StageObjects =
		{
			new[] { "CameraRoot", "CameraCtrl" },
			new[] { "Audio", "AudioController" },
			new[] { "PublicAudio", "AudioController" },
			new[] { "Music", "AudioController" },
			new[] { "MovePad", "MovePad" },
			new[] { "MainCamera", "Camera" },
			new[] { "ScorePanel", "ScorePanel" },
			new[] { "ItemPanel", "ItemPanel" },
			new[] { "MoveStage", "MoveStage" },
			new[] { "CameraShake", "Animation" },
			new[] { "DarkBG", "tk2dSprite", "MeshRenderer", "DarkBG" },
			new[] { "SlowMotionAnim", "Animation" },
			new[] { "MoneyText", "tk2dTextMesh", "Animation" },
			new[] { "OrbFg", "tk2dSprite" },
			new[] { "OrbBg", "tk2dSprite" },
			new[] { "OrbMask" },
			new[] { "OrbAnim", "tk2dSpriteAnimator", "MeshRenderer" },
			new[] { "OrbGlow", "tk2dSprite", "MeshRenderer", "Animation" },
			new[] { "HpBar", "tk2dUIProgressBar" },
			new[] { "HpBar02", "tk2dUIProgressBar" },
			new[] { "HpBar03", "tk2dUIProgressBar" },
			new[] { "HpBar03Sprite", "tk2dClippedSprite", "MeshRenderer" },
			new[] { "SpBar", "tk2dUIProgressBar" },
			new[] { "SpBar02", "tk2dUIProgressBar" },
			new[] { "ExpBar", "MeshRenderer" },
		};

		// The hero's buttons, under UICamera/Button/ButtonRoot where the ride scripts look them up: name, tag, script.
		static readonly string[][] Buttons =
		{
			new[] { "ATK Button", "AtkButton", "AtkButton_tk2d" },
			new[] { "Dodge Button", "DodgeButton", "DodgeButton_tk2d" },
			new[] { "Skill01 Button", "Skill01Button", "Skill01Button_tk2d" },
			new[] { "Jump Button", "JumpButton", "JumpButton_tk2d" },
		};

		static readonly string[] StageNamedObjects =
		{
			"LevelText", "BoundryLeft", "BoundryRight", "BoundryUp", "BoundryDown", "Boundry01", "Boundry02", "MoveTarget",
			"WaveSpawn_L", "WaveSpawn_R", "Wave0_Trigger", "Wave01_Trigger", "Wave02_Trigger", "Wave03_Trigger", "Wave04_Trigger",
			"Wave05_Trigger", "Wave06_Trigger", "Wave07_Trigger", "Wave08_Trigger", "DarkStage_Trigger", "BirdSpawnPoint",
			"HitBar01", "HitBar02", "HitBar03", "HitBar04", "SnowBallBar", "Bar01",
		};

		// The stage's UI and the objects its scripts find by tag or name. Returns the components that the stage
		// fills once its root script is there.
		public static List<Component> LayOutStageObjects()
		{
			List<Component> toFill = new List<Component>();
			foreach (string[] tagged in StageObjects)
				toFill.AddRange(Tagged(tagged).GetComponents<Component>());
			GameObject ui = Tagged("UICamera", "Camera", "Animation");
			GameObject buttonRoot = Child(ui, "Button/ButtonRoot");
			foreach (string[] b in Buttons)
			{
				GameObject button = Tagged(b[1], "tk2dUIItem", b[2]);
				button.name = b[0];
				button.transform.parent = buttonRoot.transform;
			}
			foreach (string name in StageNamedObjects)
			{
				GameObject named = new GameObject(name);
				if (name == "LevelText") named.AddComponent<tk2dTextMesh>();
			}
			new GameObject("HitBar01Render01").AddComponent<MeshRenderer>();
			new GameObject("Cut01").AddComponent<WellFired.USSequencer>();
			Child(GameObject.Find("Bar01"), "Bar").AddComponent<tk2dSprite>();
			GameObject.Find("BoundryLeft").transform.position = new Vector3(-3f, 0f, 0f);
			GameObject.Find("BoundryRight").transform.position = new Vector3(3f, 0f, 0f);
			GameObject.Find("BoundryUp").transform.position = new Vector3(0f, 0f, 0.2f);
			GameObject.Find("BoundryDown").transform.position = new Vector3(0f, 0f, -0.2f);
			LayOutPickWeaponsPanel();
			LayOutItemBar();
			return toFill;
		}

		static GameObject LayOutStage(Type flowType)
		{
			List<Component> toFill = LayOutStageObjects();

			GameObject go = Tagged("GameLogic");
			go.name = flowType.Name;
			GameLogic gl = go.AddComponent<GameLogic>();
			Component flow = go.AddComponent(flowType);
			LayOutDeadPanel(gl);
			LayOutSwitchButton(gl);
			LevelHintPrefab();
			HeroPrefabs();
			if (flowType.Name == "Stage41Flow" || flowType.Name == "Stage42Flow") SeaFloorArrow();
			// Stage 9's boss stands in the scene, found by its tag.
			if (flowType.Name == "Stage09Flow") toFill.AddRange(Boss("WildBossCtrl").GetComponents<Component>());
			LayOutStageParts(flow);
			foreach (Component c in toFill) Fill(c);
			Fill(gl);
			Fill(flow);
			ShopShelves(flow);
			// Where the stage sends the player when it is done: the scene names it; here it is the map.
			FieldInfo next = flowType.GetField("nextLevelName");
			if (next != null && next.GetValue(flow) == null) next.SetValue(flow, "Map");
			return go;
		}

		// The merchant's shelves that a shop flow holds, each with its goods (the sprite it shows) and price, in a
		// row right of the spot where the hero walks in, 0.16 behind where he stops to look. Plain goods and prices.
		static void ShopShelves(Component flow)
		{
			int n = 0;
			foreach (FieldInfo f in flow.GetType().GetFields())
			{
				Component shelf = f.GetValue(flow) as Component;
				if (!(shelf is ShopWeapons || shelf is ShopItems || shelf is ShopOutfit)) continue;
				n++;
				string goods = shelf is ShopItems ? (n % 2 == 0 ? "Magic Potion" : "Health Potion") : shelf is ShopOutfit ? "Hero2" : "Weapons" + (flow is StageShop01Flow ? n + 1 : n + 9);
				int price = shelf is ShopItems ? 100 : shelf is ShopOutfit ? 500 : 100 * (flow is StageShop01Flow ? n + 1 : n + 9);
				shelf.transform.position = new Vector3(0.3f * n, 0.1981766f, -0.1359051f);
				tk2dSprite sprite = (tk2dSprite)shelf.GetType().GetField("itemSprite").GetValue(shelf);
				sprite.spriteId = sprite.GetSpriteIdByName(goods);
				shelf.GetType().GetField("money").SetValue(shelf, price);
			}
		}

		// The swimmer's shot in the "GamePool" of the swim stages: its script, striking the enemies' layer 9.
		static void SeaFloorArrow()
		{
			GameObject arrow = new GameObject("SeaFloorArrow");
			arrow.AddComponent<global::SeaFloorArrow>().hitMask = 1 << 9;
			Host.PutResource("SeaFloorArrow", arrow);
		}

		// The weapon panel with its two buttons; its arrow is a sprite.
		static void LayOutPickWeaponsPanel()
		{
			PickWeaponsPanel panel = Tagged("PickWeaponsPanel").AddComponent<PickWeaponsPanel>();
			panel.buyItemButton = Tagged("BuyItemsButton", "tk2dUIItem", "BuyItemButton_tk2d").GetComponent<BuyItemButton_tk2d>();
			panel.takeWeaponsButton = Tagged("TakeWeaponsButton", "tk2dUIItem", "TakeWeaponsButton_tk2d").GetComponent<TakeWeaponsButton_tk2d>();
			Fill(panel);
			panel.arrowAnimObj.AddComponent<tk2dSprite>();
		}

		// The dead panel with its relive button, hidden until the player dies.
		public static void LayOutDeadPanel(GameLogic gl)
		{
			GameObject panel = new GameObject("DeadPanel");
			panel.AddComponent<Animation>();
			DeadPanel deadPanel = panel.AddComponent<DeadPanel>();
			GameObject relive = new GameObject("ReliveButton");
			relive.AddComponent<tk2dUIItem>();
			relive.transform.parent = panel.transform;
			deadPanel.reliveButton = relive.AddComponent<ReliveButton>();
			// The restart button runs the stage flow's RestartLevel, beside GameLogic.
			GameObject restart = new GameObject("RestartButton");
			tk2dUIItem restartItem = restart.AddComponent<tk2dUIItem>();
			restartItem.sendMessageTarget = gl.gameObject;
			restartItem.SendMessageOnClickMethodName = "RestartLevel";
			restart.transform.parent = panel.transform;
			Fill(deadPanel);
			Fill(deadPanel.reliveButton);
			gl.deadPanelObj = panel;
			panel.SetActive(false);
		}

		// The skill switch button, shown by GameLogic once a second spell family is learned: a tap switches it.
		public static void LayOutSwitchButton(GameLogic gl)
		{
			GameObject button = new GameObject("Switch Button");
			tk2dUIItem item = button.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = gl.gameObject;
			item.SendMessageOnClickMethodName = "SwitchSkillType";
			gl.switchButtonObj = button;
		}

		// The item bar's potion slots on the item panel: a tap uses one of that potion.
		static void LayOutItemBar()
		{
			GameObject bar = GameObject.FindWithTag("ItemPanel");
			foreach (string use in new[] { "UseHealthPotion", "UseMagicPotion", "UsePowerPotion" })
			{
				tk2dUIItem slot = Child(bar, use.Substring(3) + " Slot").AddComponent<tk2dUIItem>();
				slot.sendMessageTarget = bar;
				slot.SendMessageOnClickMethodName = use;
			}
		}

		// The level-hint banner under "Tutorial/LevelHint", its texts hidden until a hint shows one; a tap on it
		// goes to its MsgTap. Built inactive, so that nothing wakes before it is filled.
		public static void LevelHintPrefab()
		{
			GameObject banner = new GameObject("LevelHint");
			banner.SetActive(false);
			tk2dUIItem tap = banner.AddComponent<tk2dUIItem>();
			tap.sendMessageTarget = banner;
			tap.SendMessageOnClickMethodName = "MsgTap";
			LevelHintCtrl hint = banner.AddComponent<LevelHintCtrl>();
			Fill(hint, banner);
			foreach (GameObject text in new[] { hint.chargeMoveText, hint.whirlMoveText, hint.smashMoveText, hint.superMoveText, hint.iceMoveText, hint.electricMoveText, hint.outfitText, hint.treasureText })
				text.SetActive(false);
			Host.PutResource("Tutorial/LevelHint", banner);
			banner.SetActive(true);
		}

		// ---- The player prefabs ----

		// The hero's scripts beside its controller.
		static readonly string[] HeroScripts = { "HpLogic", "ExpLogic", "MagicLogic", "SpLogic", "ItemEfxLogic", "ModifyColor", "Boundary", "PlayerWeapons", "ShareAttr" };

		static void HeroPrefabs()
		{
			// The pooled texts the heroes write on.
			foreach (string text in new[] { "DamageText", "FoodText", "CoinText" })
				Host.PutResource(text, new GameObject(text, typeof(tk2dTextMesh), typeof(MeshRenderer)));
			Prefab("Players/Player", "Players/Outfit/Player_O", () => Hero("Player", "Player", "PlayerCtrl_Touch", "HeroAnim"));
			Prefab("Players/PlayerSwim/PlayerSwim", "Players/PlayerSwim/Outfit/PlayerSwim_O", () => Hero("PlayerSwim", "PlayerSwim", "PlayerSwimCtrl", "HeroSwimAnim"));
			Prefab("Players/PlayerPig/PlayerPig", "Players/PlayerPig/Outfit/PlayerPig_O", () => Hero("PlayerPig", "PlayerPig", "PlayerPigCtrl", "HeroPigAnim"));
			Prefab("Players/PlayerSkee/PlayerSkee", "Players/PlayerSkee/Outfit/PlayerSkee_O", () => Hero("PlayerSkee", "PlayerSkee", "PlayerSkeeCtrl", "HeroSkeeAnim"));
			Prefab("Players/PlayerDragon/Hero/PlayerDragon", null, () => Hero("PlayerDragon", null, "PlayerDragonCtrl", "HeroDragonAnim"));
			Prefab("Players/PlayerFist/Hero/PlayerFist", "Players/PlayerFist/Outfit/PlayerFist_O", () => Hero("PlayerFist", null, "PlayerFistCtrl", "HeroFistAnim"));
			// The hero as the cutscenes show him: his bone animation alone.
			Prefab("Stage_Ride/Hero/RideHero", "Stage_Ride/Outfit/RideHero_O", () => Figure("RideHero"));
			Prefab("Stage_FallLeafs/Hero/HeroLeafs", "Stage_FallLeafs/Outfit/HeroLeafs_O", () => Figure("HeroLeafs"));
			Prefab("Stage_GoblinBoss/Hero/HeroCut", "Stage_GoblinBoss/Outfit/HeroCut_O", () => Figure("HeroCut"));
			Prefab("Stage_StoneBoss/Hero/StoneBoss_CatchHero", "Stage_StoneBoss/Outfit/StoneBoss_CatchHero_O", () => Figure("StoneBoss_CatchHero"));
			Prefab("Stage_StoneBoss/Hero/HeroEnd", "Stage_StoneBoss/Outfit/HeroEnd_O", () =>
			{
				GameObject end = new GameObject("HeroEnd");
				end.AddComponent<Animation>();
				Figure("HeroPigAnim").transform.parent = end.transform;
				return end;
			});
		}

		// The prefab under that path, and one for each outfit under outfitPath + its number.
		static void Prefab(string path, string outfitPath, Func<GameObject> make)
		{
			Host.PutResource(path, make());
			if (outfitPath != null)
				for (int o = 1; o <= Outfits; o++)
					Host.PutResource(outfitPath + o, make());
		}

		const int Outfits = 8;

		static GameObject Figure(string name)
		{
			GameObject figure = new GameObject(name);
			figure.AddComponent<SmoothMoves.BoneAnimation>();
			figure.AddComponent<SkinnedMeshRenderer>();
			return figure;
		}

		// A hero prefab: its controller with the scripts beside it, and its bone animation below with the bones
		// that the controllers look up.
		public static GameObject Hero(string name, string tag, string controller, string animName)
		{
			GameObject hero = new GameObject(name);
			if (tag != null) hero.tag = tag;
			hero.layer = 10;
			GameObject anim = Child(hero, animName);
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			// The attack-step bone rests at scale 0; the attack clips would animate it.
			Child(hero, animName + "/Root/AtkMoveCtrl").transform.localScale = Vector3.zero;
			Child(hero, animName + "/Root/RootBone/PosBone");
			Child(hero, animName + "/Root/MoveCtrl").transform.localScale = Vector3.zero;
			Child(hero, animName + "/Root/Pos/Body");
			Child(hero, animName + "/Root/Trigger");
			Child(hero, animName + "/BiteFlashTrans");
			Child(hero, animName + "/DashEfxTrans");
			hero.AddComponent<CharacterController>();
			List<Component> scripts = new List<Component>();
			scripts.Add(hero.AddComponent(AnyType(controller)));
			if (controller == "PlayerCtrl_Touch")
			{
				PlayerCtrl_Touch player = (PlayerCtrl_Touch)scripts[0];
				foreach (string script in HeroScripts)
					scripts.Add(hero.AddComponent(AnyType(script)));
				// What the hero prefab holds: its reach and the attributes of its starting weapon.
				player.weaponsAttr = WeaponsAttr.w1;
				player.petsAttr = new int[5];
				// He strikes the enemies on layer 9 (28 as they fall dead) and the boxes, nests and doors on 15, and
				// catches those on layer 12 in kill mode; the weapon is put away 5 s after a blow.
				player.hitMask = (1 << 9) | (1 << 15) | (1 << 28);
				player.catchMask = 1 << 12;
				player.putWeaponTime = 5;
				hero.GetComponent<ShareAttr>().player = true;
				player.atkRange = 0.1f;
				player.atkDist = 0.2f;
				player.atkPointX = 0.05f;
				player.exp = 10;
				player.skill05Lv0Time = 0.8f;
				player.snappingTapCountMax = 5;
				SpLogic sp = hero.GetComponent<SpLogic>();
				sp.maxSp = 100;
				sp.fireExpSp = 30;
				sp.fireRainSp = 40;
				sp.iceStoneSp = 30;
				sp.thunderSp = 30;
				sp.thunderKeepSp = 20;
				hero.GetComponent<ExpLogic>().limitLevel = 40;
			}
			else
			{
				// The rides keep to the walls; the swimmer, the pig and the skier have hp and exp of their own.
				if (controller != "PlayerSwimCtrl") scripts.Add(hero.AddComponent<Boundary>());
				if (tag != null) scripts.Add(hero.AddComponent<HpLogic>());
				if (tag != null) scripts.Add(hero.AddComponent<ExpLogic>());
				// The swimmer shoots five times a second while the button is held.
				if (scripts[0] is PlayerSwimCtrl) ((PlayerSwimCtrl)scripts[0]).shootTimeInterval = 0.2f;
				// The skier jumps and falls as the hero does, on the hero's ground.
				PlayerSkeeCtrl skee = scripts[0] as PlayerSkeeCtrl;
				if (skee != null)
				{
					skee.groundHeight = 0.1981766f;
					skee.jumpSpeed01 = 1.6f;
					skee.gravity01 = 4.5f;
					skee.gravity02 = 11f;
				}
			}
			foreach (Component c in scripts) Fill(c, hero);
			return hero;
		}

		// ---- Filling references as the scene file would ----

		// Fields that the game sets itself at run time and the scene leaves unset.
		static readonly Dictionary<string, string[]> RunTimeFields = new Dictionary<string, string[]>
		{
			{ "PlayerCtrl_Touch", new[] { "dragonTrans", "playerDragonCtrl", "fistTrans", "playerFistCtrl", "cutRideTrans" } },
		};

		// Fills c's unset references: a reference to one of the game's scripts goes to the scene's own object that
		// carries it where there is one, an object or transform to the scene's object of that name; the rest get
		// blank placeholders (below the prefab, for a prefab's script), and the game's own scripts so placed get
		// the parts they take from their own object and are filled in turn; a boss is tagged Boss, with its rig.
		static void Fill(Component c, GameObject prefab = null, int depth = 2)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = c.GetType(); t != null && t.Assembly == typeof(GameLogic).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized && !f.IsInitOnly)
						fields.Add(f);
			foreach (FieldInfo f in fields)
			{
				if ((f.GetValue(c) as Object) != null) continue;
				if (f.FieldType.Assembly == typeof(GameLogic).Assembly && typeof(Component).IsAssignableFrom(f.FieldType))
				{
					Object found = Object.FindObjectOfType(f.FieldType);
					if (found != null) f.SetValue(c, found);
				}
				else if (f.FieldType == typeof(Transform) || f.FieldType == typeof(GameObject))
				{
					// An object or place of the scene that bears the field's name (bar01: Bar01).
					GameObject named = GameObject.Find(char.ToUpperInvariant(f.Name[0]) + f.Name.Substring(1));
					if (named != null) f.SetValue(c, f.FieldType == typeof(Transform) ? (object)named.transform : named);
				}
			}
			Dictionary<FieldInfo, object> before = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in fields) before[f] = f.GetValue(c);
			Host.FillReferences(c);
			string[] runTime;
			RunTimeFields.TryGetValue(c.GetType().Name, out runTime);
			foreach (FieldInfo f in fields)
			{
				object now = f.GetValue(c);
				if (ReferenceEquals(now, before[f])) continue;
				foreach (object o in now is Array ? (Array)now : new[] { now })
				{
					GameObject blank = o is Component ? ((Component)o).gameObject : o as GameObject;
					if (blank == null) continue;
					if (runTime != null && Array.IndexOf(runTime, f.Name) >= 0)
					{
						blank.SetActive(false);
						f.SetValue(c, null);
						break;
					}
					if (prefab != null) blank.transform.parent = prefab.transform;
					Renderer(blank, o);
					if (depth > 0 && o is Component && o.GetType().Assembly == typeof(GameLogic).Assembly)
					{
						Parts(blank, o.GetType());
						// A box that the hero breaks stands in his sweep.
						if (o is MoneyBox) Body(blank);
						if (o.GetType().Name.EndsWith("BossCtrl"))
						{
							blank.tag = "Boss";
							BossRig(blank);
						}
						Fill((Component)o, prefab, depth - 1);
					}
				}
			}
		}

		// A piece of art placed blank (an object, sprite, text or renderer) draws and animates: it carries the
		// renderer it draws with and an Animation; a bone animation and its skinned renderer go together.
		static void Renderer(GameObject blank, object o)
		{
			bool art = o is GameObject || o is tk2dBaseSprite || o is tk2dTextMesh || o is tk2dSpriteAnimator || o is MeshRenderer;
			if (art && blank.GetComponent<Renderer>() == null) blank.AddComponent<MeshRenderer>();
			if ((art || o is SkinnedMeshRenderer) && blank.GetComponent<Animation>() == null) blank.AddComponent<Animation>();
			if (o is SmoothMoves.BoneAnimation && blank.GetComponent<SkinnedMeshRenderer>() == null) blank.AddComponent<SkinnedMeshRenderer>();
			if (o is SkinnedMeshRenderer && blank.GetComponent<SmoothMoves.BoneAnimation>() == null) blank.AddComponent<SmoothMoves.BoneAnimation>();
		}

		// A boss of the scene: tagged Boss, its script with the scripts beside it and its rig.
		static GameObject Boss(string script)
		{
			GameObject boss = Tagged("Boss", "ModifyColor", "SpawnShadow", script);
			BossRig(boss);
			return boss;
		}

		// A boss's bone animation below it, with the bones its script looks up; the body that the hero's sweep
		// strikes on the enemies' layer 9; its own sweeps strike the hero's layer 10 and the pets' layer 24; its
		// particle object carries the ParticleSystem that its script takes from it.
		static void BossRig(GameObject boss)
		{
			boss.layer = 9;
			Body(boss);
			foreach (MonoBehaviour script in boss.GetComponents<MonoBehaviour>())
			{
				if (!script.GetType().Name.EndsWith("BossCtrl")) continue;
				FieldInfo hitMask = script.GetType().GetField("hitMask");
				if (hitMask != null) hitMask.SetValue(script, (LayerMask)((1 << 10) | (1 << 24)));
				FieldInfo parObj = script.GetType().GetField("parObj");
				if (parObj != null) parObj.SetValue(script, new GameObject("ParObj", typeof(ParticleSystem)));
			}
			GameObject anim = Child(boss, "BossAnim");
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			Child(anim, "Root/MoveCtrl").transform.localScale = Vector3.one;
			Child(anim, "Root/Trigger");
		}

		// ---- Per stage: what a stage's own scene holds beyond the common objects ----

		// The objects of one stage's scene that its flow finds by field, child or pool prefab name, keyed by the
		// flow, laid out before the stage's other references are filled (Fill leaves what is set here).
		static void LayOutStageParts(Component flow)
		{
			// Every stage's PublicPool holds the shadow that SpawnShadow shows and hides: a sprite.
			Host.PutResource("Shadow", new GameObject("Shadow", typeof(tk2dSprite), typeof(MeshRenderer)));
			// The pieces of the cracking floor in GamePool.
			string name = flow.GetType().Name;
			if (name == "Stage31Flow" || name == "Stage33Flow" || name == "Stage34Flow" || name == "Stage36Flow") Piece<CrackPiece>("CrackPiece");
			if (name == "Stage35Flow") Piece<CrackPiece>("DeathCrackPiece");
			switch (name)
			{
				case "Stage05Flow":
				{
					// The auto boss's reward boxes, opened in turn after the score panel: a small box and the big one.
					BossBoxRoot root = new GameObject("BossBoxRoot").AddComponent<BossBoxRoot>();
					root.box = new[] { RewardBox("Box01", false) };
					root.bigBox = new[] { RewardBox("BigBox", true) };
					((Stage05Flow)flow).bossBoxRoot = root;
					break;
				}
				case "Stage06Flow":
				{
					// The princess of the intro cut cries through her bone animation below her.
					Stage06Flow s = (Stage06Flow)flow;
					s.princess = new GameObject("Princess");
					Figure("CutPrincess").transform.parent = s.princess.transform;
					// The stone boss that calls and climbs is a bone animation.
					s.stoneBoss01Obj = Figure("StoneBoss01");
					break;
				}
				case "Stage09Flow":
				{
					// The ice the boss leaves is one object: the boss puts it where it falls, the hero walks to it.
					Stage09Flow s = (Stage09Flow)flow;
					s.iceTrans = new GameObject("Ice", typeof(tk2dSprite), typeof(MeshRenderer)).transform;
					GameObject.FindWithTag("Boss").GetComponent<WildBossCtrl>().iceTrans = s.iceTrans;
					// The intro's cut enemies come back as the common enemies of the Enemy pool.
					EnemyPrefab("Enemy03");
					EnemyPrefab("Enemy03_2");
					// The wild enemy that the boss spits and the waves bring falls, walks and keeps its ranges as the
					// common enemy does, and turns to face the hero.
					WildEnemyCtrl wild = (WildEnemyCtrl)EnemyPrefab("WildEnemy01", typeof(WildEnemyCtrl));
					wild.gravity = 4.5f;
					wild.moveSpeed = 0.204f;
					wild.limitRange = 0.1f;
					wild.dodgeRange = 0.3f;
					wild.followStopRange = 0.5f;
					wild.followRange = 0.5f;
					wild.flipScale = 1f;
					break;
				}
				case "Stage11Flow":
				{
					// The sleepers wake as the stage's common enemy from the Enemy pool.
					EnemyPrefab("Enemy03_2");
					foreach (string n in new[] { "04", "05", "06" })
					{
						SleepEnemy sleeper = Script<SleepEnemy>("SleepEnemy" + n);
						sleeper.enemyPrefabName = "Enemy03_2";
						typeof(Stage11Flow).GetField("sleepEnemy" + n).SetValue(flow, sleeper);
						Fill(sleeper);
					}
					break;
				}
				case "Stage20Flow":
				{
					// The apple of the intro: its sprite's renderer below the apple, which keeps the shadow.
					GameObject apple = new GameObject("Apple");
					((Stage20Flow)flow).appleRender = Child(apple, "AppleSprite").AddComponent<MeshRenderer>();
					break;
				}
				case "Stage24Flow":
				{
					// The walls stand under the stage's ground, 13.24 to the right: the first wave's arena, -10.2 to
					// -8.6 in it, is then inside the stage's walls, its left wall 0.5 behind the spot (3.54) where the
					// hero sets off the boss's cut that starts the wave, as a wave's arena is set off by its trigger.
					Transform ground = new GameObject("Ground").transform;
					ground.position = new Vector3(13.24f, 0f, 0f);
					GameObject.Find("BoundryLeft").transform.parent = ground;
					GameObject.Find("BoundryRight").transform.parent = ground;
					// The robot boss stands in the scene; the cut launches it.
					GameObject boss = Boss("RobotBossCtrl");
					((Stage24Flow)flow).bossTrans = boss.transform;
					// The electric orb that the boss drops is the one the hero walks to.
					((Stage24Flow)flow).elecTrans = boss.GetComponent<RobotBossCtrl>().elecTrans = new GameObject("Elec").transform;
					foreach (Component c in boss.GetComponents<Component>()) Fill(c);
					break;
				}
				case "Stage27Flow":
				{
					// The ski run's coins and gems in GamePool, each with the sprite that it shows.
					GameObject coin = new GameObject("SkeeCoin");
					SkeeCoin skeeCoin = coin.AddComponent<SkeeCoin>();
					skeeCoin.coinAnim = Child(coin, "CoinAnim").AddComponent<tk2dSpriteAnimator>();
					skeeCoin.coinAnim.gameObject.AddComponent<tk2dSprite>();
					skeeCoin.coinAnim.gameObject.AddComponent<MeshRenderer>();
					Host.PutResource("SkeeCoin", coin);
					GameObject bijou = new GameObject("SkeeBijou");
					SkeeBijou skeeBijou = bijou.AddComponent<SkeeBijou>();
					skeeBijou.thisSprite = Child(bijou, "Sprite").AddComponent<tk2dSprite>();
					skeeBijou.thisSprite.gameObject.AddComponent<MeshRenderer>();
					Host.PutResource("SkeeBijou", bijou);
					// Its fleeing enemy in the Enemy pool: its animation and shadow; the bars are the stage's.
					GameObject skeeEnemy = new GameObject("SkeeEnemy");
					skeeEnemy.AddComponent<SkeeEnemyCtrl>().thisAnim = skeeEnemy.AddComponent<SmoothMoves.BoneAnimation>();
					skeeEnemy.AddComponent<SkinnedMeshRenderer>();
					skeeEnemy.AddComponent<SpawnShadow>();
					Host.PutResource("SkeeEnemy", skeeEnemy);
					break;
				}
				case "Stage30Flow":
				{
					// The ghost house's props, seven a group (the flow lets each wave's enemies in after the seventh),
					// across the arena; they break into pieces from GamePool.
					Stage30Flow s = (Stage30Flow)flow;
					s.ghostItem01 = GhostItems("GhostItem01_");
					s.ghostItem02 = GhostItems("GhostItem02_");
					Piece<GhostItemPiece>("GhostItemPiece");
					break;
				}
				case "Stage33Flow":
				{
					// The black knight flies by its bone animation, the child "FlyAnim".
					Stage33Flow s = (Stage33Flow)flow;
					s.blackKnightTrans = new GameObject("BlackKnight").transform;
					Figure("FlyAnim").transform.parent = s.blackKnightTrans;
					break;
				}
				case "Stage37Flow":
				{
					// The cut's running enemies, each its bone animation; the gun arrow's renderer is animated.
					for (int i = 1; i <= 8; i++)
						typeof(Stage37Flow).GetField("cutRunEnemy0" + i + "Trans").SetValue(flow, Figure("CutRunEnemy0" + i).transform);
					GameObject arrow = new GameObject("CutGunArrow", typeof(MeshRenderer), typeof(Animation));
					((Stage37Flow)flow).cutGunArrowRender = arrow.GetComponent<MeshRenderer>();
					break;
				}
			}
		}

		// A debris piece of GamePool under that name: its script (a T with the pieces' pieceTrans, minX and maxX) and
		// below it the sprite that it shows and spins.
		static void Piece<T>(string name) where T : Component
		{
			GameObject piece = new GameObject(name);
			T script = piece.AddComponent<T>();
			GameObject sprite = Child(piece, "Piece");
			sprite.AddComponent<tk2dSprite>();
			sprite.AddComponent<MeshRenderer>();
			typeof(T).GetField("pieceTrans").SetValue(script, sprite.transform);
			typeof(T).GetField("minX").SetValue(script, 0.3f);
			typeof(T).GetField("maxX").SetValue(script, 0.5f);
			Host.PutResource(name, piece);
		}

		// A reward box of the boss: its sprite animator with the Animation that shakes it, its renderer and shadow.
		static MoneyBox RewardBox(string name, bool big)
		{
			MoneyBox box = new GameObject(name).AddComponent<MoneyBox>();
			box.bossBox = true;
			box.bigBox = big;
			box.autoBoss = true;
			Body(box.gameObject);
			GameObject anim = Child(box.gameObject, "BoxAnim");
			box.boxAnim = anim.AddComponent<tk2dSpriteAnimator>();
			box.boxSprite = anim.AddComponent<tk2dSprite>();
			box.render = anim.AddComponent<MeshRenderer>();
			anim.AddComponent<Animation>();
			box.shadowRender = Child(box.gameObject, "Shadow").AddComponent<MeshRenderer>();
			return box;
		}

		// Seven ghost items that break into pieces, a row across the arena on the ground, each with its animated
		// sprite and its glow.
		static GameObject[] GhostItems(string name)
		{
			GameObject[] items = new GameObject[7];
			for (int i = 0; i < items.Length; i++)
			{
				GhostItem item = new GameObject(name + (i + 1)).AddComponent<GhostItem>();
				item.transform.position = new Vector3(-0.3f + 0.2f * i, 0.198f, -0.3f);
				item.type = 1;
				GameObject sprite = Child(item.gameObject, "Sprite");
				item.spriteAnim = sprite.AddComponent<Animation>();
				item.spriteRender = sprite.AddComponent<MeshRenderer>();
				sprite.AddComponent<tk2dSprite>();
				GameObject glow = Child(item.gameObject, "Glow");
				item.glowSprite = glow.AddComponent<tk2dSprite>();
				item.glowRender = glow.AddComponent<MeshRenderer>();
				items[i] = item.gameObject;
			}
			return items;
		}

		// An enemy of the "Enemy" pool: its script (the common EnemyCtrl unless another is given) with the scripts
		// beside it and its animated body "EnemyAnim", on the enemies' layer 9. Another script takes its dust
		// particles from parObj and parObjFall, and its other references are filled as a prefab's.
		static MonoBehaviour EnemyPrefab(string name, Type script = null)
		{
			GameObject go = new GameObject(name);
			go.tag = "Enemy";
			go.layer = 9;
			GameObject anim = Child(go, "EnemyAnim");
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			Child(anim, "Root/MoveCtrl");
			Body(go);
			MonoBehaviour ctrl = (MonoBehaviour)go.AddComponent(script ?? typeof(EnemyCtrl));
			// It strikes the hero's layer 10 and the pets' layer 24.
			ctrl.GetType().GetField("hitMask").SetValue(ctrl, (LayerMask)((1 << 10) | (1 << 24)));
			foreach (Type t in new[] { typeof(SpawnShadow), typeof(ModifyColor), typeof(SiegeLogic), typeof(EnemyWeapons) })
				go.AddComponent(t);
			if (script != null)
			{
				foreach (string f in new[] { "parObj", "parObjFall" })
					script.GetField(f).SetValue(ctrl, Child(go, f).AddComponent<ParticleSystem>().gameObject);
				Fill(ctrl, go);
			}
			Host.PutResource(name, go);
			return ctrl;
		}

		// ---- Helpers ----

		// The collider that the sweeps find a figure or box by: a box around its body, standing on its ground.
		static void Body(GameObject go)
		{
			BoxCollider body = go.AddComponent<BoxCollider>();
			body.center = new Vector3(0f, 0.15f, 0f);
			body.size = new Vector3(0.2f, 0.3f, 0.1f);
		}

		// An object named and tagged so, with those components.
		static GameObject Tagged(string tag, params string[] components)
		{
			GameObject go = new GameObject(tag);
			go.tag = tag;
			foreach (string c in components) go.AddComponent(AnyType(c));
			return go;
		}

		static GameObject Tagged(string[] tagAndComponents)
		{
			string[] components = new string[tagAndComponents.Length - 1];
			Array.Copy(tagAndComponents, 1, components, 0, components.Length);
			return Tagged(tagAndComponents[0], components);
		}

		// The child at that path below the parent, made where missing.
		static GameObject Child(GameObject parent, string path)
		{
			Transform t = parent.transform;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.parent = t;
				}
				t = next;
			}
			return t.gameObject;
		}

		static Type GameType(string name)
		{
			return Type.GetType(name + ", Game");
		}

		static Type AnyType(string name)
		{
			return Type.GetType(name + ", Game") ?? Type.GetType("UnityEngine." + name + ", UnityEngine") ?? Type.GetType(name + ", Plugins");
		}
	}
}
