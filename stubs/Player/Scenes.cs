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
			// The skill, weapon and pet panels: each button with its row of cards.
			Map_TrainSkillButton_tk2d train = Script<Map_TrainSkillButton_tk2d>("TrainButton");
			ml.cards = train.cards = Cards<Map_SkillCard>("SkillCard", 8, (card, i) => { card.index = i; card.trainButtonTrans = train.transform; });
			Map_EquipButton_tk2d equip = Script<Map_EquipButton_tk2d>("EquipButton");
			ml.weapons = equip.weapons = Cards<Map_WeaponsCard>("WeaponsCard", 45, (card, i) => { card.index = i; card.equipButtonTrans = equip.transform; });
			Map_BuyPetButton_tk2d buy = Script<Map_BuyPetButton_tk2d>("BuyPetButton");
			ml.pets = buy.pets = Cards<Map_PetsCard>("PetsCard", 15, (card, i) => { card.index = i; card.price = 300 * (i + 1); card.buyButtonTrans = buy.transform; card.buyButton = buy; });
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
			Fill(train);
			Fill(equip);
			Fill(buy);
			return go;
		}

		// n cards of the game's script T, named name1..name<n>, each set up as the scene holds it.
		static T[] Cards<T>(string name, int n, Action<T, int> setUp) where T : Component
		{
			T[] cards = new T[n];
			for (int i = 0; i < n; i++)
			{
				cards[i] = Script<T>(name + (i + 1));
				setUp(cards[i], i);
			}
			return cards;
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
			HeroPrefabs();
			// Stage 9's boss stands in the scene, found by its tag.
			if (flowType.Name == "Stage09Flow") toFill.AddRange(Boss("WildBossCtrl").GetComponents<Component>());
			foreach (Component c in toFill) Fill(c);
			Fill(gl);
			Fill(flow);
			// Where the stage sends the player when it is done: the scene names it; here it is the map.
			FieldInfo next = flowType.GetField("nextLevelName");
			if (next != null && next.GetValue(flow) == null) next.SetValue(flow, "Map");
			return go;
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
			Fill(deadPanel);
			Fill(deadPanel.reliveButton);
			gl.deadPanelObj = panel;
			panel.SetActive(false);
		}

		// ---- The player prefabs ----

		// The hero's scripts beside its controller.
		static readonly string[] HeroScripts = { "HpLogic", "ExpLogic", "MagicLogic", "SpLogic", "ItemEfxLogic", "ModifyColor", "Boundary", "PlayerWeapons" };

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
				player.hitMask = 1 << 8;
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

		// A boss's bone animation below it, with the bones its script looks up.
		static void BossRig(GameObject boss)
		{
			GameObject anim = Child(boss, "BossAnim");
			anim.AddComponent<SmoothMoves.BoneAnimation>();
			anim.AddComponent<SkinnedMeshRenderer>();
			Child(anim, "Root/MoveCtrl").transform.localScale = Vector3.one;
			Child(anim, "Root/Trigger");
		}

		// ---- Helpers ----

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
