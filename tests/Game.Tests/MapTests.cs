/*
 * Drives the Map scene, its panels and the shop stages through the game's own buttons and
 * messages, then asserts on MapLogic flags, panel positions and the values saved through ES2. Each
 * test starts with Fresh, saves the progress it needs, builds a scene, advances time with Host.Run
 * or Host.Step, clicks or sends messages, and reads the results back. Map builds the scene by
 * hand: its layout callback creates the audio objects and MapLogic, wires every game component
 * that MapLogic's public fields hold back to it, and then lets the test add its own buttons.
 * PlayerMap loads Map through the ordinary layout instead, so its tests reach objects by name with
 * GameObject.Find. Stage and ShopStage build a stage around the hero through World.Stage and can
 * add a shelf for the shop tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
	// The map scene and the merchant's shop, driven through the game's own buttons and messages.
	public class MapTests
	{
		// A button of the game's with its tk2dUIItem, its other references blank.
		static T Button<T>(string name) where T : Component
		{
			GameObject go = Obj(name);
			// The tk2dUIItem sits on the same object as the button, because Click and SimulateDown
			// later find it there through GetComponent.
			go.AddComponent<tk2dUIItem>();
			T b = go.AddComponent<T>();
			Host.FillReferences(b);
			return b;
		}

		static void Click(Component button)
		{
			// Only works on components whose object has a tk2dUIItem; otherwise GetComponent
			// returns null and the call throws a NullReferenceException.
			button.GetComponent<tk2dUIItem>().SimulateClick();
		}

		// The Map scene as its file holds it: the audio objects, MapLogic on the GameLogic object, and
		// whatever the job needs, laid out before anything wakes.
		static MapLogic Map(Action<MapLogic> more = null)
		{
			// ml is assigned inside the layout callback, so the value returned after LoadScene is
			// whatever that callback set; if the callback never ran for Map, null comes back.
			MapLogic ml = null;
			Host.SceneLayout = name =>
			{
				// Every other scene, such as Loading when a level starts or the language changes,
				// is laid out the Player's way, so the map can still move on to it.
				if (name != "Map")
				{
					Player.Scenes.LayOut(name);
					return;
				}
				// The second argument matches the tags the tests later look up with FindWithTag
				// ("Audio", "Music", "GameLogic").
				Obj("Audio", "Audio").AddComponent<AudioController>();
				Obj("Music", "Music").AddComponent<AudioController>();
				ml = Obj("MapLogic", "GameLogic").AddComponent<MapLogic>();
				Host.FillReferences(ml);
				// The game's own components under MapLogic hold their references too, and the panels'
				// materials are there.
				foreach (System.Reflection.FieldInfo f in typeof(MapLogic).GetFields())
				{
					// GetFields with no flags returns only public fields, and each Material field
					// loads the resource named after it, so a field X receives "Map/X".
					if (f.FieldType == typeof(Material)) f.SetValue(ml, Host.Resource("Map/" + f.Name, typeof(Material)));
					// A field's value is treated as a list: an array is walked element by element
					// and anything else is wrapped in a one-element array, so a null field yields
					// a single null, which the Component test drops.
					object v = f.GetValue(ml);
					foreach (object o in v is Array ? (Array)v : new[] { v })
						if (o is Component && o.GetType().Assembly == typeof(MapLogic).Assembly)
						{
							// Only components from the game's own assembly are wired. Their public
							// MapLogic fields point back at ml before their references are filled,
							// while Unity types such as the Transform in skillCardRootTrans are
							// skipped.
							foreach (System.Reflection.FieldInfo g in o.GetType().GetFields())
								if (g.FieldType == typeof(MapLogic)) g.SetValue(o, ml);
							Host.FillReferences((Component)o);
						}
				}
				// The test's callback runs last, after all the wiring. It can therefore read wired
				// fields such as m.statsRoot, and whatever it assigns, such as m.pets, replaces
				// what the pass above prepared.
				if (more != null) more(ml);
			};
			Host.LoadScene("Map");
			return ml;
		}

		[Fact]
		public void EnteringTheMapReadsProgressAndRevealsTheFinishedSection()
		{
			// Fresh clears earlier saves (the Loading test depends on this), so the keys saved
			// after it are the only progress the map reads.
			Fresh();
			ES2.Save(3, "Stage");
			ES2.Save(1, "Section01Done");
			MapLogic ml = Map();
			// After 1 the map must not yet be draggable. After 2 more, the stage must read back as
			// 3, the finished section's flag must be saved back as 0, and dragging must be on.
			Host.Run(1f);
			Assert.False(ml.mapDrag);
			Host.Run(2f);

			Assert.Equal(3, ml.stageProgress);
			Assert.Equal(0, ES2.Load<int>("Section01Done"));
			Assert.True(ml.mapDrag);
		}

		/// <summary>
		/// True while any one of the seven panel flags is set, so one check covers whichever panel
		/// a button opened.
		/// </summary>
		static bool AnyPanelOpen(MapLogic ml)
		{
			return ml.skillDrag || ml.weaponsDrag || ml.petsDrag || ml.statsDrag || ml.trophyDrag || ml.settingDrag || ml.iapDrag;
		}

		[Fact]
		public void EachPanelOpensFromTheMapAndClosesWithDone()
		{
			Fresh();
			// Each name is used both as the main button's object name and as its func value. The
			// same names are the messages that Panel sends to MapLogic.
			string[] funcs = { "MapToSkill", "MapToWeapons", "MapToPets", "MapToStats", "MapToTrophy", "MapToSetting", "MapToIAP" };
			Dictionary<string, Map_MainButton_tk2d> open = new Dictionary<string, Map_MainButton_tk2d>();
			Map_DoneButton_tk2d done = null;
			MapLogic ml = Map(m =>
			{
				foreach (string func in funcs)
				{
					open[func] = Button<Map_MainButton_tk2d>(func);
					open[func].func = func;
				}
				done = Button<Map_DoneButton_tk2d>("Done");
				// Assigned after the reflection pass, so MapLogic holds no pet cards while this
				// test runs.
				m.pets = new Map_PetsCard[0];
			});
			Host.Run(1f);

			foreach (string func in funcs)
			{
				// Where each panel stands when open (0) and where it is parked when closed.
				Transform root = null;
				float parked = 2000;
				bool onX = false;
				// For example, MapToTrophy must bring trophyRootTrans to x 0 when it opens and
				// leave it at x 3000 after Done; panels without a case here use y and 2000.
				switch (func)
				{
					case "MapToSkill": root = ml.skillCardRootTrans; break;
					case "MapToWeapons": root = ml.weaponsRootTrans; break;
					case "MapToPets": root = ml.petsRootTrans; parked = 6000; break;
					case "MapToStats": root = ml.statsRootTrans; break;
					case "MapToTrophy": root = ml.trophyRootTrans; parked = 3000; onX = true; break;
					case "MapToSetting": root = ml.settingRootTrans; parked = -3000; onX = true; break;
					case "MapToIAP": root = ml.iapRootTrans; parked = -3000; onX = true; break;
				}
				Click(open[func]);
				// One shared Done button closes all seven panels in turn. Each panel must be open
				// with the map locked after 0.5, and parked with dragging back on 1 later.
				Host.Run(0.5f);
				Assert.False(ml.mapDrag);
				Assert.True(AnyPanelOpen(ml), func);
				Assert.Equal(0f, onX ? root.localPosition.x : root.localPosition.y);

				Click(done);
				Host.Run(1f);
				Assert.False(AnyPanelOpen(ml), func);
				Assert.True(ml.mapDrag, func);
				Assert.Equal(parked, onX ? root.localPosition.x : root.localPosition.y);
			}
		}

		[Fact]
		public void ResettingSkillsCostsCoinsAndIsRefusedWithTooFew()
		{
			// Runs the same steps twice: 500 coins cover the 200 reset price set on the confirm
			// button, and 100 do not.
			foreach (int money in new[] { 500, 100 })
			{
				Fresh();
				ES2.Save(money, "Money");
				// Player level 3, skill 1 trained to level 2 and no free points, so the reset's
				// effect on each value shows in the asserts.
				ES2.Save(3, "PlayerLevel");
				ES2.Save(2, "Skill01Lv");
				ES2.Save(0, "CurLvPoint");
				Map_MainButton_tk2d skillButton = null;
				Map_ResetButton_tk2d reset = null;
				Map_ResetPanel_ResetButton confirm = null;
				MapLogic ml = Map(m =>
				{
					skillButton = Button<Map_MainButton_tk2d>("SkillButton");
					skillButton.func = "MapToSkill";
					reset = Button<Map_ResetButton_tk2d>("ResetButton");
					confirm = Button<Map_ResetPanel_ResetButton>("ResetPanelButton");
					confirm.price = 200;
					// The confirm button needs a train button whose card array is empty.
					// MapLogic's skillResetButton is pointed at the same confirm object.
					confirm.trainButton = Button<Map_TrainSkillButton_tk2d>("TrainButton");
					confirm.trainButton.cards = new Map_SkillCard[0];
					m.skillResetButton = confirm;
				});
				Host.Run(1f);
				Click(skillButton);
				Host.Run(0.5f);
				// The reset button opens the confirm step, and the confirm click applies or
				// refuses the reset.
				Click(reset);
				Host.Run(0.1f);
				Click(confirm);
				Host.Run(0.1f);

				// With 500 coins the expected values are 500 − 200 = 300 coins, skill 1 back to
				// level 0 and 6 level points. With 100 coins all three keys must keep their saved
				// values.
				if (money == 500)
				{
					Assert.Equal(0, ES2.Load<int>("Skill01Lv"));
					Assert.Equal(6, ES2.Load<int>("CurLvPoint"));
					Assert.Equal(300, ES2.Load<int>("Money"));
				}
				else
				{
					Assert.Equal(2, ES2.Load<int>("Skill01Lv"));
					Assert.Equal(0, ES2.Load<int>("CurLvPoint"));
					Assert.Equal(100, ES2.Load<int>("Money"));
				}
			}
		}

		[Fact]
		public void TrainingASkillSpendsLevelPointsAndIsRefusedWithTooFew()
		{
			Fresh();
			Map_MainButton_tk2d skillButton = null;
			Map_TrainSkillButton_tk2d train = null;
			MapLogic ml = Map(m =>
			{
				skillButton = Button<Map_MainButton_tk2d>("SkillButton");
				skillButton.func = "MapToSkill";
				train = Button<Map_TrainSkillButton_tk2d>("TrainButton");
				train.cards = new Map_SkillCard[0];
			});
			Host.Run(1f);
			Click(skillButton);
			Host.Run(0.5f);
			Assert.True(ml.skillDrag);

			// The panel opens on skill 13, which costs 2 of the 2 points a new player has.
			Click(train);
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("Skill13Lv"));
			Assert.Equal(0, ES2.Load<int>("CurLvPoint"));
			Assert.False(ml.training);

			// A second click with 0 points left must be refused, leaving Skill13Lv at 1 and
			// CurLvPoint at 0.
			Click(train);
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("Skill13Lv"));
			Assert.Equal(0, ES2.Load<int>("CurLvPoint"));
		}

		[Fact]
		public void StatPointsSpentAreSavedWhenTheStatsPanelCloses()
		{
			Fresh();
			ES2.Save(3, "StatsPoint");
			Map_MainButton_tk2d statsButton = null;
			Map_StatsSubButton_tk2d atkMinus = null;
			Map_DoneButton_tk2d done = null;
			MapLogic ml = Map(m =>
			{
				statsButton = Button<Map_MainButton_tk2d>("StatsButton");
				statsButton.func = "MapToStats";
				atkMinus = Button<Map_StatsSubButton_tk2d>("AtkMinus");
				atkMinus.statsMode = "Atk";
				atkMinus.statsRoot = m.statsRoot;
				done = Button<Map_DoneButton_tk2d>("Done");
			});
			Host.Run(1f);
			Click(statsButton);
			Host.Run(0.5f);
			Assert.True(ml.statsDrag);

			// Two points into attack by its plus button, one taken back by its minus button.
			ml.statsRoot.SendMessage("AddAtkPoint");
			ml.statsRoot.SendMessage("AddAtkPoint");
			Click(atkMinus);
			Host.Step();
			// Points moved while the panel is open are not saved yet.
			Assert.False(ES2.Exists("AtkPoint"));

			Click(done);
			Host.Run(1.5f);
			// Starting from 3 points, 2 added and 1 removed leave AtkPoint 1 and StatsPoint 3 − 1
			// = 2, written once Done has closed the panel.
			Assert.Equal(1, ES2.Load<int>("AtkPoint"));
			Assert.Equal(2, ES2.Load<int>("StatsPoint"));
			Assert.True(ml.mapDrag);
		}

		[Fact]
		public void AnOwnedOutfitChosenIsSavedWhenTheStatsPanelCloses()
		{
			Fresh();
			ES2.Save(1, "Outfit2");
			Map_MainButton_tk2d statsButton = null;
			Map_OutfitButton_tk2d outfit2 = null;
			Map_DoneButton_tk2d done = null;
			MapLogic ml = Map(m =>
			{
				statsButton = Button<Map_MainButton_tk2d>("StatsButton");
				statsButton.func = "MapToStats";
				outfit2 = Button<Map_OutfitButton_tk2d>("Outfit2");
				outfit2.outfitIndex = 2;
				outfit2.statsRoot = m.statsRoot;
				done = Button<Map_DoneButton_tk2d>("Done");
			});
			Host.Run(1f);
			Click(statsButton);
			Host.Run(0.5f);
			Click(outfit2);
			Host.Step();
			// The choice is recorded in Outfit_Old2 at once, while Outfit itself is written only
			// on close.
			Assert.Equal(1, ES2.Load<int>("Outfit_Old2"));

			Click(done);
			Host.Run(1.5f);
			Assert.Equal(2, ES2.Load<int>("Outfit"));
		}

		[Fact]
		public void EquippingAnOwnedWeaponSavesIt()
		{
			Fresh();
			ES2.Save(1, "Weapons2");
			ES2.Save(2, "CurWeaponsIndex");
			Map_MainButton_tk2d weaponsButton = null;
			Map_EquipButton_tk2d equip = null;
			MapLogic ml = Map(m =>
			{
				weaponsButton = Button<Map_MainButton_tk2d>("WeaponsButton");
				weaponsButton.func = "MapToWeapons";
				// Built by hand instead of with Button, so that the card can point at the button's
				// transform and the button's weapons array can be set before FillReferences runs
				// on it.
				GameObject eq = Obj("EquipButton");
				eq.AddComponent<tk2dUIItem>();
				equip = eq.AddComponent<Map_EquipButton_tk2d>();
				Map_WeaponsCard card = Obj("Weapons1Card").AddComponent<Map_WeaponsCard>();
				// Card index 0 stands for weapon 1: equipping it saves CurWeaponsIndex 1 over the
				// 2 saved earlier.
				card.index = 0;
				card.equipButtonTrans = eq.transform;
				Host.FillReferences(card);
				equip.weapons = new[] { card };
				m.weapons = new[] { card };
				Host.FillReferences(equip);
			});
			Host.Run(1f);
			Click(weaponsButton);
			Host.Run(0.5f);
			Assert.True(ml.weaponsDrag);

			// The panel opens on weapon 1, owned by everyone and not the one in hand.
			Click(equip);
			Host.Run(0.5f);
			Assert.Equal(1, ES2.Load<int>("CurWeaponsIndex"));
		}

		[Fact]
		public void APetIsBoughtEquippedAndUnequippedFromItsButton()
		{
			Fresh();
			ES2.Save(500, "Money");
			Map_MainButton_tk2d petsButton = null;
			Map_BuyPetButton_tk2d buy = null;
			MapLogic ml = Map(m =>
			{
				petsButton = Button<Map_MainButton_tk2d>("PetsButton");
				petsButton.func = "MapToPets";
				GameObject b = Obj("BuyPetButton");
				b.AddComponent<tk2dUIItem>();
				buy = b.AddComponent<Map_BuyPetButton_tk2d>();
				Map_PetsCard card = Obj("Pets1Card").AddComponent<Map_PetsCard>();
				card.index = 0;
				card.price = 300;
				card.buyButtonTrans = b.transform;
				Host.FillReferences(card);
				buy.pets = new[] { card };
				m.pets = new[] { card };
				// The buy button's references are filled only after its pets array holds the card.
				Host.FillReferences(buy);
			});
			Host.Run(1f);
			Click(petsButton);
			Host.Run(0.5f);
			Assert.True(ml.petsDrag);
			// The button and its description are both on the first pet.
			Assert.Equal(1, buy.petsInfo.textID);

			// These clicks are followed by no Run or Step, so their effects must already be saved.
			// The first buys the pet for 300 (500 − 300 = 200) and equips it, the second unequips
			// it, and the third equips it again without charging a second time.
			Click(buy);
			Assert.Equal(200, ES2.Load<int>("Money"));
			Assert.Equal(1, ES2.Load<int>("Pets1"));
			Assert.Equal(1, ES2.Load<int>("CurPetsIndex"));
			Click(buy);
			Assert.Equal(0, ES2.Load<int>("CurPetsIndex"));
			Click(buy);
			Assert.Equal(1, ES2.Load<int>("CurPetsIndex"));
			Assert.Equal(200, ES2.Load<int>("Money"));
		}

		[Fact]
		public void FortyFourTrophiesAfterTheLastSectionAwardTheLegendTrophy()
		{
			Fresh();
			ES2.Save(0, "Section11Done");
			for (int i = 1; i <= 44; i++) ES2.Save(1, "Trophy" + i);
			MapLogic ml = Map(m =>
			{
				// Holds 46 entries so that trophy indices 1 to 45 index it directly; entry 0 is
				// not filled here.
				m.trophyCheckArray = new int[46];
				for (int i = 1; i <= 45; i++)
				{
					Map_Trophy trophy = Obj("Trophy" + i).AddComponent<Map_Trophy>();
					// Trophy 45 reads the LegendTrophy key instead of a numbered one, and it is
					// also the card MapLogic holds as LegendTrophyCard.
					trophy.loadName = i == 45 ? "LegendTrophy" : "Trophy" + i;
					trophy.trophyIndex = i;
					trophy.mapLogic = m;
					Host.FillReferences(trophy);
					if (i == 45) m.LegendTrophyCard = trophy;
				}
			});
			Host.Run(2f);
			// With Section11Done saved and trophies 1 to 44 owned, the map must count 44, save
			// LegendTrophy as 1 and mark entry 45.
			Assert.Equal(44, ml.trophyNum);
			Assert.Equal(1, ES2.Load<int>("LegendTrophy"));
			Assert.Equal(1, ml.trophyCheckArray[45]);
		}

		[Fact]
		public void InChineseATrophyWithOnlyItsLineMovedIsNamedAndThePublisherCreditsAreLaidOut()
		{
			Fresh();
			// Language 1 is the value the language test saves when Chinese is chosen.
			ES2.Save(1, "Language");
			Map_Trophy trophy = null;
			Map_CreditsText credits = null;
			Map(m =>
			{
				m.trophyCheckArray = new int[46];
				trophy = Obj("Trophy1").AddComponent<Map_Trophy>();
				trophy.loadName = "Trophy1";
				trophy.trophyIndex = 1;
				trophy.mapLogic = m;
				// Only the third text line is given a Chinese position, with y −0.3, which the
				// assert below expects on text3.
				trophy.usePosCH2 = true;
				trophy.posCH2 = new Vector3(0, -0.3f, 0);
				Host.FillReferences(trophy);
				credits = Obj("Credits").AddComponent<Map_CreditsText>();
				credits.publisher = true;
				Host.FillReferences(credits);
			});
			// A single step is enough for both components to lay out their text.
			Host.Step();

			Assert.Equal(TrophyAttr.n1_CH, trophy.text1.text);
			Assert.Equal(TrophyAttr.i1_CH, trophy.text3.text);
			Assert.Equal(-0.3f, trophy.text3.transform.localPosition.y);
			// With publisher set, the credits' text5 is expected at y −230 with a horizontal scale
			// of 0.88.
			Assert.Equal(-230f, credits.text5.transform.localPosition.y);
			Assert.Equal(0.88f, credits.text5.scale.x);
		}

		[Fact]
		public void SwitchingLanguageSavesItAndReloadsTheMapThroughLoading()
		{
			Fresh();
			Map_MainButton_tk2d settingButton = null;
			Map_LanguageButton_tk2d chinese = null;
			Map_DoneButton_tk2d done = null;
			MapLogic ml = Map(m =>
			{
				settingButton = Button<Map_MainButton_tk2d>("SettingButton");
				settingButton.func = "MapToSetting";
				chinese = Button<Map_LanguageButton_tk2d>("Chinese");
				chinese.ch = true;
				done = Button<Map_DoneButton_tk2d>("LanguageDone");
				done.language = true;
			});
			Host.Run(1f);
			Click(settingButton);
			Host.Run(0.5f);
			// Chinese and Done are clicked with no time between them, and the 3 that follows must
			// cover the full Map, Loading, Map sequence.
			Click(chinese);
			Click(done);
			Host.Run(3f);

			Assert.Equal(1, ES2.Load<int>("Language"));
			Assert.Equal(new[] { "Map", "Loading", "Map" }, Host.LoadedScenes);
		}

		[Fact]
		public void MusicAndSoundTurnedOffAreSavedAndKeptOnTheNextVisit()
		{
			Fresh();
			Map();
			Host.Run(1f);
			GameObject gl = GameObject.FindWithTag("GameLogic");
			// The messages go to the object tagged GameLogic, which carries MapLogic, and their
			// effect is saved right away.
			gl.SendMessage("DisableMusic");
			gl.SendMessage("DisableSfx");
			Assert.Equal(0, ES2.Load<int>("Music"));
			Assert.Equal(0, ES2.Load<int>("SFX"));

			// The map is built a second time without Fresh, so the saved Music and SFX values of 0
			// carry over and must be applied within one step.
			Map();
			Host.Step();
			Assert.Equal(0f, ((AudioController)GameObject.FindWithTag("Music").GetComponent(typeof(AudioController))).Volume);
			Assert.True(((AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))).soundMuted);
		}

		[Fact]
		public void BuyingCoinsUnpaidKeepsTheMoneyAndThePanelCloses()
		{
			Fresh();
			ES2.Save(100, "Money");
			Map_MainButton_tk2d iapButton = null;
			Map_DoneButton_tk2d buy = null, done = null;
			MapLogic ml = Map(m =>
			{
				iapButton = Button<Map_MainButton_tk2d>("IAPButton");
				iapButton.func = "MapToIAP";
				// The coin purchase is a Done button with iap1 set; clicking it must neither add
				// money nor close the panel.
				buy = Button<Map_DoneButton_tk2d>("Coins01");
				buy.iap1 = true;
				done = Button<Map_DoneButton_tk2d>("Done");
			});
			Host.Run(1f);
			Click(iapButton);
			Host.Run(0.5f);
			Assert.True(ml.iapDrag);

			Click(buy);
			Host.Run(0.5f);
			Assert.Equal(100, ES2.Load<int>("Money"));
			Assert.True(ml.iapDrag);

			Click(done);
			Host.Run(1f);
			Assert.False(ml.iapDrag);
			Assert.True(ml.mapDrag);
			Assert.Equal(100, ES2.Load<int>("Money"));
		}

		[Fact]
		public void ChoosingALevelAndStartingItSavesItAndGoesToLoading()
		{
			Fresh();
			ES2.Save(2, "Stage");
			Map_LevelButton_tk2d level2 = null;
			Map_LevelStartButton_tk2d start = null;
			LevelGroup5 group = null;
			MapLogic ml = Map(m =>
			{
				group = Obj("LevelGroup01").AddComponent<LevelGroup5>();
				// The group object gets an Animation component next to LevelGroup5.
				group.gameObject.AddComponent<Animation>();
				start = Button<Map_LevelStartButton_tk2d>("StartButton");
				group.levelStartButton = start;
				group.startLevelIndex = 1;
				group.startLevelInfoIndex = 1;
				Host.FillReferences(group);
				m.levelGroup01Trans = group.transform;
				level2 = Button<Map_LevelButton_tk2d>("Level2");
				level2.levelIndex = 2;
				level2.levelInfoIndex = 2;
				level2.func = "Select2";
				level2.levelGroupObj = group.gameObject;
			});
			Host.Run(1f);
			// The stage button on the map opens its group of levels.
			ml.StartCoroutine(ml.MapToLevelGroup(1));
			Host.Run(0.5f);
			Assert.True(ml.levelSelect);
			Assert.Equal(1, group.LevelName.textID);

			// Picking level 2 types its name and moves the start button to it.
			level2.GetComponent<tk2dUIItem>().SimulateDown();
			Assert.Equal(2, group.LevelName.textID);
			Assert.Equal(2, group.levelInfo.textID);
			Click(start);
			Host.Run(2f);
			// LoadLevel is saved as the string "2", the form the Loading test reads it back in,
			// and Loading must be the second scene loaded.
			Assert.Equal("2", ES2.Load<string>("LoadLevel"));
			Assert.Equal("Loading", Host.LoadedScenes[1]);
		}

		// The Map scene as the Player lays it out, run until the map is free.
		static MapLogic PlayerMap()
		{
			Host.LoadScene("Map");
			// After 3 the map is expected to accept input; MapLogic is then found through the
			// GameLogic tag.
			Host.Run(3f);
			return (MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		}

		// What a main button or a done button does: the panel's coroutine on MapLogic, by name.
		static void Panel(MapLogic ml, string func)
		{
			// Sent by name, so a misspelt func simply reaches no method, and the helper then runs
			// 1 for the panel to move.
			ml.SendMessage(func);
			Host.Run(1f);
		}

		static void Tap(string name)
		{
			GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
			Host.Run(0.5f);
		}

		// A finger drags across the screen by dx pixels and lifts.
		static void Drag(float dx)
		{
			// For example, Drag(−100) moves a finger from (600, 300) to (500, 300) over two steps,
			// lifts it on a third and clears the touches on a fourth.
			Host.SetTouches(new Touch { position = new Vector2(600, 300), phase = TouchPhase.Moved });
			Host.Step();
			Host.SetTouches(new Touch { position = new Vector2(600 + dx, 300), phase = TouchPhase.Moved });
			Host.Step();
			Host.SetTouches(new Touch { position = new Vector2(600 + dx, 300), phase = TouchPhase.Ended });
			Host.Step();
			Host.SetTouches();
			Host.Step();
		}

		[Fact]
		public void DraggingACardRowChoosesTheNextSkillWeaponAndPet()
		{
			Fresh();
			// Unlike the earlier test, where the panel opened on skill 13, GetSkillIndex 2 is
			// saved here, and 3 points leave enough for skill 14.
			ES2.Save(2, "GetSkillIndex");
			ES2.Save(3, "CurLvPoint");
			ES2.Save(1, "Weapons2");
			ES2.Save(1000, "Money");
			MapLogic ml = PlayerMap();

			// A drag of one card to the left brings skill 14 under the train button; a tap stays on it.
			Panel(ml, "MapToSkill");
			Drag(-100);
			// A 2-pixel drag must not shift the row, so the following tap still acts on skill 14
			// while skill 13 stays untrained.
			Drag(2);
			Tap("TrainButton");
			Assert.Equal(1, ES2.Load<int>("Skill14Lv"));
			Assert.False(ES2.Exists("Skill13Lv"));
			Panel(ml, "SkillToMap");

			Panel(ml, "MapToWeapons");
			Drag(-100);
			Tap("EquipButton");
			Assert.Equal(2, ES2.Load<int>("CurWeaponsIndex"));
			Panel(ml, "WeaponsToMap");

			Panel(ml, "MapToPets");
			Drag(-100);
			Tap("BuyPetButton");
			Assert.Equal(1, ES2.Load<int>("Pets2"));
			// Pet 2 costs 600 in the Player's layout: 1000 − 600 = 400 coins are left.
			Assert.Equal(400, ES2.Load<int>("Money"));
		}

		[Fact]
		public void AStageButtonOpensItsLevelsAndStartsAnOpenOneButNotALockedOne()
		{
			Fresh();
			// Progress 8 opens levels up to 8, so in the second group level 9 is locked and level
			// 8 is open.
			ES2.Save(8, "Stage");
			ES2.Save(0, "Section01Done");
			MapLogic ml = PlayerMap();

			Tap("StageButton02");
			Assert.True(ml.levelSelect);
			// Level 9 is past the progress: picking it leaves level 7, the group's first, to start.
			Tap("Level9");
			Assert.Equal(7, GameObject.Find("StartButton02").GetComponent<Map_LevelStartButton_tk2d>().levelIndex);
			Tap("Level8");
			Tap("StartButton02");
			Host.Run(1.2f);
			// The start button waits 1.2 before the saved level 8 leads to the Loading scene.
			Assert.Equal("8", ES2.Load<string>("LoadLevel"));
			Assert.Equal(new[] { "Map", "Loading" }, Host.LoadedScenes);
		}

		[Fact]
		public void StatPointsAddedWithThePlusButtonsAreSavedOnClose()
		{
			Fresh();
			ES2.Save(5, "StatsPoint");
			MapLogic ml = PlayerMap();
			Panel(ml, "MapToStats");
			// Five taps spend all 5 saved points, so StatsPoint must read 0 once the panel closes.
			Tap("AtkAddButton");
			Tap("AtkAddButton");
			Tap("DefAddButton");
			Tap("MagicAddButton");
			Tap("DexAddButton");
			Panel(ml, "StatsToMap");

			Assert.Equal(2, ES2.Load<int>("AtkPoint"));
			Assert.Equal(1, ES2.Load<int>("DefPoint"));
			Assert.Equal(1, ES2.Load<int>("MagicPoint"));
			Assert.Equal(1, ES2.Load<int>("DexPoint"));
			Assert.Equal(0, ES2.Load<int>("StatsPoint"));
		}

		[Fact]
		public void TheLanguageButtonOpensTheLanguagePanelWhereChineseIsChosen()
		{
			Fresh();
			MapLogic ml = PlayerMap();
			Panel(ml, "MapToSetting");
			Tap("LanguageButton");
			// The language panel must stand at x 5 after the Language button's tap.
			Assert.Equal(5f, ml.languageRootTrans.localPosition.x);
			Tap("Chinese");
			Tap("LanguageDone");
			Host.Run(2f);

			Assert.Equal(1, ES2.Load<int>("Language"));
			Assert.Equal(new[] { "Map", "Loading", "Map" }, Host.LoadedScenes);
		}

		[Fact]
		public void TheMusicButtonsTurnTheMusicOffAndOn()
		{
			Fresh();
			MapLogic ml = PlayerMap();
			AudioController music = (AudioController)GameObject.FindWithTag("Music").GetComponent(typeof(AudioController));
			Panel(ml, "MapToSetting");
			Tap("MusicOffButton");
			Assert.Equal(0, ES2.Load<int>("Music"));
			// The Off button must save 0 and mute the Music volume; the On button saves 1 and
			// restores volume 1.
			Assert.Equal(0f, music.Volume);
			Tap("MusicOnButton");
			Assert.Equal(1, ES2.Load<int>("Music"));
			Assert.Equal(1f, music.Volume);
		}

		[Fact]
		public void TheMerchantsShopIsReachedFromTheMap()
		{
			Fresh();
			// Finishing section 2 is what makes the merchant's stage button 1001 usable.
			ES2.Save(0, "Section02Done");
			PlayerMap();
			Tap("StageButton1001");
			Tap("StartButton1001");
			Host.Run(3f);

			Assert.Equal("1001", ES2.Load<string>("LoadLevel"));
			// The shop stage is loaded under its level number, 1001, after Loading.
			Assert.Equal(new[] { "Map", "Loading", "1001" }, Host.LoadedScenes);
			// The merchant's shelves show their goods.
			Assert.True(((ShopWeapons)UnityEngine.Object.FindObjectOfType(typeof(ShopWeapons))).itemRender.enabled);
		}

		// A stage as its scene holds it: the stage UI the hero's scripts look up, the hero, the item
		// bar, and the weapon panel with its two buttons; then what the job needs.
		static PlayerCtrl_Touch Stage(Action more)
		{
			// The hero is placed at y 0.2 before the test's callback adds its own objects.
			PlayerCtrl_Touch player = World.Stage("Stage", null, hero =>
			{
				hero.transform.position = new Vector3(0, 0.2f, 0);
				more();
			});
			// Two steps let the stage start before the test goes on.
			Host.Step(2);
			return player;
		}

		static PlayerCtrl_Touch ShopStage(string shelfItem, int price)
		{
			PlayerCtrl_Touch player = Stage(() =>
			{
				// The shelf stands 0.16 behind the spot where the hero stops.
				GameObject shelfObj = Obj("Shelf", null);
				shelfObj.transform.position = new Vector3(0, 0.2f, 0.16f);
				// The shelf type follows the item's name: "Weapons…" gets ShopWeapons, "Hero…"
				// gets ShopOutfit, and anything else, such as "Health Potion", gets ShopItems.
				// Each sets its sprite by that name and its price.
				if (shelfItem.StartsWith("Weapons"))
				{
					ShopWeapons shelf = shelfObj.AddComponent<ShopWeapons>();
					Host.FillReferences(shelf);
					shelf.itemSprite.spriteId = shelf.itemSprite.GetSpriteIdByName(shelfItem);
					shelf.money = price;
				}
				else if (shelfItem.StartsWith("Hero"))
				{
					ShopOutfit shelf = shelfObj.AddComponent<ShopOutfit>();
					Host.FillReferences(shelf);
					shelf.itemSprite.spriteId = shelf.itemSprite.GetSpriteIdByName(shelfItem);
					shelf.money = price;
				}
				else
				{
					ShopItems shelf = shelfObj.AddComponent<ShopItems>();
					Host.FillReferences(shelf);
					shelf.itemSprite.spriteId = shelf.itemSprite.GetSpriteIdByName(shelfItem);
					shelf.money = price;
				}
			});
			// The shop stage lets the shelves watch for the hero once the merchant has spoken.
			GameObject.Find("Shelf").SendMessage("CanCheck");
			// Two more steps after CanCheck let the shelf notice the hero standing in front of it.
			Host.Step(2);
			return player;
		}

		[Fact]
		public void BuyingAPotionInTheShopTakesTheMoneyUntilItRunsOut()
		{
			Fresh();
			ES2.Save(250, "Money");
			PlayerCtrl_Touch player = ShopStage("Health Potion", 100);
			ItemPanel items = (ItemPanel)GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel));
			Component buy = GameObject.FindWithTag("BuyItemsButton").GetComponent(typeof(BuyItemButton_tk2d));

			Click(buy);
			Host.Step(2);
			Click(buy);
			Host.Step(2);
			// 250 − 100 − 100 = 50 after two purchases, each adding one potion.
			Assert.Equal(2, items.healthPotionNum);
			Assert.Equal(50, player.money);

			// 50 left is less than the price: refused.
			Click(buy);
			Host.Step(2);
			Assert.Equal(2, items.healthPotionNum);
			Assert.Equal(50, player.money);
		}

		[Fact]
		public void BuyingAWeaponInTheShopSavesItAsOwned()
		{
			Fresh();
			ES2.Save(300, "Money");
			PlayerCtrl_Touch player = ShopStage("Weapons5", 200);
			Component take = GameObject.FindWithTag("TakeWeaponsButton").GetComponent(typeof(TakeWeaponsButton_tk2d));

			Click(take);
			Host.Step(2);
			Assert.Equal(1, ES2.Load<int>("Weapons5"));
			// 300 − 200 = 100 coins remain, and the bought weapon 5 is both saved as owned and put
			// in the hero's hand.
			Assert.Equal(100, player.money);
			Assert.Equal(5, player.weaponsIndex);
		}

		[Fact]
		public void AnOutfitBoughtInTheShopIsOwnedAndNotSoldTwice()
		{
			Fresh();
			ES2.Save(500, "Money");
			PlayerCtrl_Touch player = ShopStage("Hero2", 300);
			Component buy = GameObject.FindWithTag("BuyItemsButton").GetComponent(typeof(BuyItemButton_tk2d));

			Click(buy);
			Host.Step(2);
			Assert.Equal(1, ES2.Load<int>("Outfit2"));
			// 500 − 300 = 200; the second purchase must be refused because the outfit is now
			// owned, leaving the money at 200.
			Assert.Equal(200, player.money);

			Click(buy);
			Host.Step(2);
			Assert.Equal(200, player.money);
		}

		[Fact]
		public void ADroppedWeaponTakenIsOwnedAndInHand()
		{
			Fresh();
			PlayerCtrl_Touch player = Stage(() =>
			{
				// The pool's dropped-weapon prefab: the item, and the bouncing sprite it shows.
				GameObject prefab = Obj("WeaponsItem", null, typeof(Boundary));
				GameObject sprite = Obj("Sprite", null, typeof(Animation), typeof(tk2dSprite), typeof(MeshRenderer));
				sprite.transform.parent = prefab.transform;
				WeaponsItem item = prefab.AddComponent<WeaponsItem>();
				item.itemRender = sprite.GetComponent<MeshRenderer>();
				// The prefab is registered as the WeaponsItem resource, the name the spawn below
				// looks up in the PrePool pool's prefabs.
				Host.PutResource("WeaponsItem", prefab);
			});
			// A chest breaks and drops weapon 7 at the hero's feet.
			PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["PrePool"];
			Transform drop = pool.Spawn(pool.prefabs["WeaponsItem"], player.transform.position, Quaternion.identity);
			// SetWeaponsIndex is sent after Spawn, so the drop shows weapon 7 no matter what the
			// prefab held.
			drop.SendMessage("SetWeaponsIndex", 7);
			Host.Run(1f);
			// The hero walks onto it.
			player.transform.position = drop.position;
			Host.Step(2);

			Click(GameObject.FindWithTag("TakeWeaponsButton").GetComponent(typeof(TakeWeaponsButton_tk2d)));
			Host.Step(2);
			Assert.Equal(1, ES2.Load<int>("Weapons7"));
			Assert.Equal(7, player.weaponsIndex);
			// Taking the weapon must save Weapons7, put weapon 7 in hand and deactivate the
			// dropped item's object.
			Assert.False(drop.gameObject.activeSelf);
		}
	}
}
