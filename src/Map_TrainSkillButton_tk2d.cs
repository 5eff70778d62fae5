/*
 * Runs one skill-training button on a map screen. Awake loads the saved skill levels and spendable
 * points through ES2. For the selected skill index, TrainEnabled decides whether the button can be
 * used, tints it, and moves three limit texts so that at most one is placed where it can be read.
 * Down, Click and Up come from a tk2dUIItem and act only while trainEnabled is set, MapLogic
 * reports skillDrag, and MapLogic is not training. Click runs TrainSkill, which spends points,
 * raises the level, saves both and refreshes the cards; it then re-runs TrainEnabled and both info
 * panels. Indices -7 to 7 map to fifteen skills in one fixed order that TrainEnabled, TrainSkill,
 * UpdateSkillInfo and UpdateSkillInfo02 all share.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Map_TrainSkillButton_tk2d : MonoBehaviour {
	/// <summary>
	/// sprite01 and text01 give the button its main look. They are white when the skill is
	/// trainable, white at 0.3 alpha in TrainDisabled, and grey at 0.7 while pressed.
	/// </summary>
	public tk2dSprite sprite01;
	/// <summary>
	/// sprite02 and text02 are black overlays. They are partly transparent when the skill is
	/// trainable and fully transparent in TrainDisabled.
	/// </summary>
	public tk2dSprite sprite02;
	public tk2dTextMesh text01;
	public tk2dTextMesh text02;
	/// <summary>
	/// Shows the remaining points. Awake, TrainSkill and Reset rewrite it whenever curLvPoint
	/// changes.
	/// </summary>
	public tk2dTextMesh curLvPointText;
	/// <summary>
	/// tipRender, tipTextRender and tipText form a badge showing the point count. Awake, TrainSkill
	/// and Reset all apply the same rule: visible while curLvPoint is above zero, hidden at zero or
	/// below.
	/// </summary>
	public Renderer tipRender;
	public Renderer tipTextRender;
	public tk2dTextMesh tipText;
	/// <summary>
	/// Every card gets UpdateInfo with the skill index after each successful training and Flash
	/// with the index on each Click. On Reset each card gets UpdateInfo(99) followed by Flash02.
	/// </summary>
	public Map_SkillCard[] cards;
	private tk2dUIItem uiItem;
	/// <summary>
	/// Found by the "GameLogic" tag in Awake. Its MapLogic component is only fetched in Start, so
	/// mapLogic is null until Start has run.
	/// </summary>
	private GameObject gl;
	private MapLogic mapLogic;
	/// <summary>
	/// Loaded in Awake with 1 as the fallback. It is compared against the NeedLv tables in
	/// TrainEnabled and doubled in Reset to give the refunded points.
	/// </summary>
	public int playerLevel;
	/// <summary>
	/// Set true only by the trainable branches of TrainEnabled and set false only by TrainDisabled.
	/// Down, Click and Up all require it.
	/// </summary>
	public bool trainEnabled;
	/// <summary>
	/// Values 0 and 1 pick one of the two text variants written to limitText02. Any other value
	/// leaves limitText02's text as it was before.
	/// </summary>
	private int language;
	/// <summary>
	/// Limit text 01 is placed when the player level or unlock is met but points fall short of the
	/// next cost. Each TrainEnabled branch sets the three limit texts' local x to -30 or -0.05, and
	/// at most one of them gets -0.05.
	/// </summary>
	public Transform limitText01Trans;
	public Animation limitText01Anim;
	/// <summary>
	/// Limit text 02 is placed when the player level is below the table entry, or when the unlock
	/// flag is off for skills 13 to 15. Its text is rewritten on those paths for languages 0 and 1.
	/// </summary>
	public Transform limitText02Trans;
	public Animation limitText02Anim;
	public tk2dTextMesh limitText02;
	/// <summary>
	/// Limit text 03 is placed when the skill's level has reached the length of its cost table.
	/// Unlike the other two, it has no animation.
	/// </summary>
	public Transform limitText03Trans;
	/// <summary>
	/// Transforms whose local y UpdateSkillInfo and UpdateSkillInfo02 move depending on the
	/// selected skill's level.
	/// </summary>
	public Transform infoTrans;
	public Transform info02Trans;
	/// <summary>
	/// Never written in this class. Update only reads these two counters to show or hide tipRenderL
	/// and tipRenderR.
	/// </summary>
	public int tipNumL;
	public int tipNumR;
	public Renderer tipRenderL;
	public Renderer tipRenderR;
	/// <summary>
	/// UpdateSkillInfo and UpdateSkillInfo02 restart a coroutine named "TypeText" on these
	/// components with an integer code. skillInfoText and skillInfo02Text are set fully opaque
	/// first.
	/// </summary>
	public TypeSkillInfo skillInfo;
	public TypeSkillInfo02 skillInfo02;
	public tk2dTextMesh skillInfoText;
	public tk2dTextMesh skillInfo02Text;
	/// <summary>
	/// The current trained level of each skill, saved under the keys Skill01Lv to Skill15Lv. A
	/// skill can be trained while its level is below the length of its Attr table, so a level equal
	/// to that length is the last one.
	/// </summary>
	public int skill01Lv;
	public int skill02Lv;
	public int skill03Lv;
	public int skill04Lv;
	public int skill05Lv;
	public int skill06Lv;
	public int skill07Lv;
	public int skill08Lv;
	public int skill09Lv;
	public int skill10Lv;
	public int skill11Lv;
	public int skill12Lv;
	public int skill13Lv;
	public int skill14Lv;
	public int skill15Lv;
	/// <summary>
	/// Spendable points. A missing save gives 2, TrainSkill subtracts the next cost, and Reset sets
	/// it to playerLevel * 2.
	/// </summary>
	public int curLvPoint;
	/// <summary>
	/// The selected skill index, from -7 to 7. TrainEnabled writes it, and Click and Reset read it,
	/// so every press acts on the index last passed to TrainEnabled.
	/// </summary>
	private int skillIndex;
	/// <summary>
	/// Cost tables. Entry n is the points needed to go from level n to level n + 1, and the table
	/// length is the number of trainable levels.
	/// </summary>
	public int[] skill01Attr;
	public int[] skill02Attr;
	public int[] skill03Attr;
	public int[] skill04Attr;
	public int[] skill05Attr;
	public int[] skill06Attr;
	public int[] skill07Attr;
	public int[] skill08Attr;
	public int[] skill09Attr;
	public int[] skill10Attr;
	public int[] skill11Attr;
	public int[] skill12Attr;
	public int[] skill13Attr;
	public int[] skill14Attr;
	public int[] skill15Attr;
	/// <summary>
	/// Minimum player level for each training step, indexed by the skill's current level. Only
	/// skills 01 to 12 have one; TrainEnabled checks skills 13 to 15 against the unlock flags
	/// instead.
	/// </summary>
	public int[] skill01NeedLv;
	public int[] skill02NeedLv;
	public int[] skill03NeedLv;
	public int[] skill04NeedLv;
	public int[] skill05NeedLv;
	public int[] skill06NeedLv;
	public int[] skill07NeedLv;
	public int[] skill08NeedLv;
	public int[] skill09NeedLv;
	public int[] skill10NeedLv;
	public int[] skill11NeedLv;
	public int[] skill12NeedLv;
	/// <summary>
	/// Loaded in Awake with 1 as the fallback. It is compared with 1 and 2 to decide whether skills
	/// 14 and 15 unlock.
	/// </summary>
	public int getSkillIndex;
	/// <summary>
	/// The unlock flags stand in for the player-level check of skills 13 to 15 in TrainEnabled.
	/// They are only ever set to true in this class.
	/// </summary>
	public bool skill13Unlock;
	public bool skill14Unlock;
	public bool skill15Unlock;
	/// <summary>
	/// Drops the references to components, renderers, the card array, the GameLogic object and
	/// MapLogic when this object is destroyed. The int tables and level fields are left as they
	/// are.
	/// </summary>
	public virtual void OnDestroy() {
		sprite01 = null;
		sprite02 = null;
		text01 = null;
		text02 = null;
		curLvPointText = null;
		tipRender = null;
		tipTextRender = null;
		tipText = null;
		cards = ((Map_SkillCard[])(null));
		uiItem = ((tk2dUIItem)(null));
		gl = ((GameObject)(null));
		mapLogic = ((MapLogic)(null));
		limitText01Trans = null;
		limitText01Anim = null;
		limitText02Trans = null;
		limitText02Anim = null;
		limitText02 = null;
		limitText03Trans = null;
		infoTrans = null;
		info02Trans = null;
		tipRenderL = null;
		tipRenderR = null;
		skillInfo = ((TypeSkillInfo)(null));
		skillInfo02 = ((TypeSkillInfo02)(null));
		skillInfoText = null;
		skillInfo02Text = null;
	}
	/// <summary>
	/// Loads every persisted value, each with a fallback when the ES2 key is missing. uiItem is
	/// fetched here because Unity calls OnEnable right after Awake, and OnEnable subscribes to
	/// uiItem's events.
	/// </summary>
	public virtual void Awake() {
		// Language falls back to 0, which selects the first text variant in TrainEnabled.
		if (ES2.Exists("Language")) {
			language = ES2.Load<int>("Language");
		} else {
			language = 0;
		}
		// The tables are filled before anything else so that every later method can index them.
		SetSkillAttr();
		// Only the GameObject is found here; its MapLogic is read in Start.
		gl = GameObject.FindWithTag("GameLogic");
		uiItem = ((tk2dUIItem)GetComponent(typeof(tk2dUIItem)));
		// Player level falls back to 1 when no save exists.
		if (ES2.Exists("PlayerLevel")) {
			playerLevel = ES2.Load<int>("PlayerLevel");
		} else {
			playerLevel = 1;
		}
		// Each skill level falls back to 0. The same Exists-then-Load pattern repeats for all
		// fifteen keys, and each key name matches the one TrainSkill and Reset save.
		if (ES2.Exists("Skill01Lv")) {
			skill01Lv = ES2.Load<int>("Skill01Lv");
		} else {
			skill01Lv = 0;
		}
		if (ES2.Exists("Skill02Lv")) {
			skill02Lv = ES2.Load<int>("Skill02Lv");
		} else {
			skill02Lv = 0;
		}
		if (ES2.Exists("Skill03Lv")) {
			skill03Lv = ES2.Load<int>("Skill03Lv");
		} else {
			skill03Lv = 0;
		}
		if (ES2.Exists("Skill04Lv")) {
			skill04Lv = ES2.Load<int>("Skill04Lv");
		} else {
			skill04Lv = 0;
		}
		if (ES2.Exists("Skill05Lv")) {
			skill05Lv = ES2.Load<int>("Skill05Lv");
		} else {
			skill05Lv = 0;
		}
		if (ES2.Exists("Skill06Lv")) {
			skill06Lv = ES2.Load<int>("Skill06Lv");
		} else {
			skill06Lv = 0;
		}
		if (ES2.Exists("Skill07Lv")) {
			skill07Lv = ES2.Load<int>("Skill07Lv");
		} else {
			skill07Lv = 0;
		}
		if (ES2.Exists("Skill08Lv")) {
			skill08Lv = ES2.Load<int>("Skill08Lv");
		} else {
			skill08Lv = 0;
		}
		if (ES2.Exists("Skill09Lv")) {
			skill09Lv = ES2.Load<int>("Skill09Lv");
		} else {
			skill09Lv = 0;
		}
		if (ES2.Exists("Skill10Lv")) {
			skill10Lv = ES2.Load<int>("Skill10Lv");
		} else {
			skill10Lv = 0;
		}
		if (ES2.Exists("Skill11Lv")) {
			skill11Lv = ES2.Load<int>("Skill11Lv");
		} else {
			skill11Lv = 0;
		}
		if (ES2.Exists("Skill12Lv")) {
			skill12Lv = ES2.Load<int>("Skill12Lv");
		} else {
			skill12Lv = 0;
		}
		if (ES2.Exists("Skill13Lv")) {
			skill13Lv = ES2.Load<int>("Skill13Lv");
		} else {
			skill13Lv = 0;
		}
		if (ES2.Exists("Skill14Lv")) {
			skill14Lv = ES2.Load<int>("Skill14Lv");
		} else {
			skill14Lv = 0;
		}
		if (ES2.Exists("Skill15Lv")) {
			skill15Lv = ES2.Load<int>("Skill15Lv");
		} else {
			skill15Lv = 0;
		}
		// A fresh save starts with 2 points, which is what Reset gives at player level 1 (1 * 2 =
		// 2).
		if (ES2.Exists("CurLvPoint")) {
			curLvPoint = ES2.Load<int>("CurLvPoint");
		} else {
			curLvPoint = 2;
		}
		// Shown at once so the counter is correct before Start selects a skill.
		curLvPointText.text = curLvPoint.ToString();
		// getSkillIndex falls back to 1, which unlocks only skill 13 below.
		if (ES2.Exists("GetSkillIndex")) {
			getSkillIndex = ES2.Load<int>("GetSkillIndex");
		} else {
			getSkillIndex = 1;
		}
		// Skill 13 is unlocked unconditionally; 14 and 15 follow getSkillIndex. For example,
		// getSkillIndex 2 unlocks 14 but not 15, and 3 or more unlocks both. Because the flags are
		// only assigned true, a true value already stored on the component stays true.
		skill13Unlock = true;
		if (getSkillIndex > 1) {
			skill14Unlock = true;
		}
		if (getSkillIndex > 2) {
			skill15Unlock = true;
		}
		// Badge rule: visible with the count when points are above zero. The text is written in
		// both branches, so the hidden badge still holds the current value.
		if (curLvPoint > 0) {
			tipRender.enabled = true;
			tipTextRender.enabled = true;
			tipText.text = curLvPoint.ToString();
		} else {
			tipRender.enabled = false;
			tipTextRender.enabled = false;
			tipText.text = curLvPoint.ToString();
		}
	}
	/// <summary>
	/// Unity runs Start after every object's Awake, so the GameLogic object already exists. Index 0
	/// (skill 13) becomes the initial selection, and its trainable state and both info panels are
	/// drawn.
	/// </summary>
	public virtual void Start() {
		// mapLogic must be set before any press arrives, because Down, Click and Up all read its
		// skillDrag and training fields.
		mapLogic = ((MapLogic)gl.GetComponent(typeof(MapLogic)));
		TrainEnabled(0);
		UpdateSkillInfo(0);
		UpdateSkillInfo02(0);
	}
	/// <summary>
	/// Polls the two side counters each frame. Renderer.enabled is written only when it differs
	/// from the wanted state, showing each side marker while its counter is positive.
	/// </summary>
	public virtual void Update() {
		if (tipNumL > 0) {
			if (!(tipRenderL.enabled)) {
				tipRenderL.enabled = true;
			}
		} else {
			if (tipRenderL.enabled) {
				tipRenderL.enabled = false;
			}
		}
		if (tipNumR > 0) {
			if (!(tipRenderR.enabled)) {
				tipRenderR.enabled = true;
			}
		} else {
			if (tipRenderR.enabled) {
				tipRenderR.enabled = false;
			}
		}
	}
	/// <summary>
	/// Subscribes the three press handlers to uiItem's events.
	/// </summary>
	public virtual void OnEnable() {
		uiItem.OnDown += new System.Action(this.Down);
		uiItem.OnClick += new System.Action(this.Click);
		uiItem.OnUp += new System.Action(this.Up);
	}
	/// <summary>
	/// Removes the same three handlers. C# removes a delegate by matching target and method, so a
	/// fresh Action here still unsubscribes, and disabling then re-enabling does not add duplicate
	/// calls.
	/// </summary>
	public virtual void OnDisable() {
		uiItem.OnDown -= new System.Action(this.Down);
		uiItem.OnClick -= new System.Action(this.Click);
		uiItem.OnUp -= new System.Action(this.Up);
	}
	/// <summary>
	/// Greys the button to 0.7 while pressed, only under the same three conditions Click checks. A
	/// button that cannot be trained keeps its dimmed look.
	/// </summary>
	public virtual void Down() {
		if (trainEnabled && mapLogic.skillDrag && !(mapLogic.training)) {
			sprite01.color = new Color(0.699999988079071f, 0.699999988079071f, 0.699999988079071f, 1f);
			text01.color = new Color(0.699999988079071f, 0.699999988079071f, 0.699999988079071f, 1f);
		}
	}
	/// <summary>
	/// Trains the selected skill. Unity runs a started coroutine up to its first yield at once, so
	/// by the next line TrainSkill has already changed the points and level that TrainEnabled and
	/// the info panels read. TrainSkill keeps mapLogic.training true for 0.3 seconds, so presses
	/// during that time fail the check.
	/// </summary>
	public virtual void Click() {
		if (trainEnabled && mapLogic.skillDrag && !(mapLogic.training)) {
			// The MapLogic star effect fires before the spend.
			mapLogic.SkillStarEfx();
			StartCoroutine(TrainSkill(skillIndex));
			// Re-evaluating after the spend can switch the button to disabled. For example, 3
			// points and a cost of 3 leave 0 points; if the next cost is above zero, the branch
			// with limit text 01 is taken.
			TrainEnabled(skillIndex);
			UpdateSkillInfo(skillIndex);
			UpdateSkillInfo02(skillIndex);
			int i = 0;
			// Every card is flashed with the index of the skill just trained.
			for (; i < cards.Length; ++i ) {
				cards[i].Flash(skillIndex);
			}
			// The "Buy" sound plays whenever the press passed the check above, even if TrainSkill
			// found nothing to spend.
			AudioController.Play("Buy");
		}
	}
	/// <summary>
	/// Restores full white under the same three conditions. After a Click, mapLogic.training is
	/// already true, so this does nothing and the colours TrainEnabled set inside Click stay.
	/// </summary>
	public virtual void Up() {
		if (trainEnabled && mapLogic.skillDrag && !(mapLogic.training)) {
			sprite01.color = new Color(1f, 1f, 1f, 1f);
			text01.color = new Color(1f, 1f, 1f, 1f);
		}
	}
	/// <summary>
	/// Decides whether a skill can be trained and styles the button. Each branch checks, in order:
	/// the level is below the cost table length, the player level (or unlock flag for skills 13 to
	/// 15) is met, and curLvPoint covers the next cost. The first failing check calls TrainDisabled
	/// and places one limit text. An index outside -7..7 only updates skillIndex and leaves
	/// trainEnabled and all visuals unchanged.
	/// </summary>
	public virtual void TrainEnabled(int index) {
		// Stored first, so Click and Reset later act on this same skill whichever branch follows.
		if (skillIndex != index) {
			skillIndex = index;
		}
		// Index -7 is skill 01. Example: at level 1 with skill01NeedLv[1] = 8 and playerLevel 5,
		// the level check fails and limit text 02 shows 8. With playerLevel 8, a cost
		// skill01Attr[1] of 3 and only 2 points, limit text 01 is placed instead.
		if (index == -7) {
			// This check comes before any table read, so a fully trained skill never indexes
			// skill01Attr past its end.
			if (skill01Lv < skill01Attr.Length) {
				// The requirement is read at the current level, so each training step can demand a
				// different player level.
				if (playerLevel >= skill01NeedLv[skill01Lv]) {
					if (curLvPoint >= skill01Attr[skill01Lv]) {
						// Trainable: white button, partly transparent black overlays, and all
						// three limit texts at x -30, the same layout HideLimitText produces.
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						// Level met but too few points: only limit text 01 is moved to -0.05, and
						// its LimitTextAnim clip is played every time this branch runs.
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					// Player level too low: limit text 02 is placed, animated, and given the
					// required level from skill01NeedLv at the current skill level.
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					// Only languages 0 and 1 write text; any other value keeps the previous text
					// of limitText02.
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill01NeedLv[skill01Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill01NeedLv[skill01Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				// The level has reached the table length: limit text 03 is placed with no
				// animation and no text change.
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -6 is skill 02, with the same four outcomes and checks in the same order as skill
		// 01.
		if (index == -6) {
			if (skill02Lv < skill02Attr.Length) {
				if (playerLevel >= skill02NeedLv[skill02Lv]) {
					if (curLvPoint >= skill02Attr[skill02Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill02NeedLv[skill02Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill02NeedLv[skill02Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 2 is skill 09. The numeric order of the index branches does not follow the skill
		// numbering.
		if (index == 2) {
			if (skill09Lv < skill09Attr.Length) {
				if (playerLevel >= skill09NeedLv[skill09Lv]) {
					if (curLvPoint >= skill09Attr[skill09Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill09NeedLv[skill09Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill09NeedLv[skill09Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 3 is skill 05, checked against skill05NeedLv and skill05Attr at skill05Lv.
		if (index == 3) {
			if (skill05Lv < skill05Attr.Length) {
				if (playerLevel >= skill05NeedLv[skill05Lv]) {
					if (curLvPoint >= skill05Attr[skill05Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill05NeedLv[skill05Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill05NeedLv[skill05Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 4 is skill 06, checked against skill06NeedLv and skill06Attr at skill06Lv.
		if (index == 4) {
			if (skill06Lv < skill06Attr.Length) {
				if (playerLevel >= skill06NeedLv[skill06Lv]) {
					if (curLvPoint >= skill06Attr[skill06Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill06NeedLv[skill06Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill06NeedLv[skill06Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 0 is skill 13. skill13Unlock replaces the player-level check, and the blocked
		// message is a fixed text with no number. Awake sets skill13Unlock true, so after Awake
		// only the cost and last-level checks can fail here.
		if (index == 0) {
			if (skill13Lv < skill13Attr.Length) {
				if (skill13Unlock) {
					if (curLvPoint >= skill13Attr[skill13Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fUnlock with the story proceeds " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f随故事流程解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 1 is skill 14. skill14Unlock is true when the loaded getSkillIndex was above 1;
		// otherwise limit text 02 shows the same fixed text as skill 13.
		if (index == 1) {
			if (skill14Lv < skill14Attr.Length) {
				if (skill14Unlock) {
					if (curLvPoint >= skill14Attr[skill14Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fUnlock with the story proceeds " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f随故事流程解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -1 is skill 15. skill15Unlock is true only when the loaded getSkillIndex was above
		// 2.
		if (index == -1) {
			if (skill15Lv < skill15Attr.Length) {
				if (skill15Unlock) {
					if (curLvPoint >= skill15Attr[skill15Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fUnlock with the story proceeds " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f随故事流程解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 5 is skill 08, checked against skill08NeedLv and skill08Attr at skill08Lv.
		if (index == 5) {
			if (skill08Lv < skill08Attr.Length) {
				if (playerLevel >= skill08NeedLv[skill08Lv]) {
					if (curLvPoint >= skill08Attr[skill08Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill08NeedLv[skill08Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill08NeedLv[skill08Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -2 is skill 03, checked against skill03NeedLv and skill03Attr at skill03Lv.
		if (index == -2) {
			if (skill03Lv < skill03Attr.Length) {
				if (playerLevel >= skill03NeedLv[skill03Lv]) {
					if (curLvPoint >= skill03Attr[skill03Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill03NeedLv[skill03Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill03NeedLv[skill03Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -5 is skill 10, checked against skill10NeedLv and skill10Attr at skill10Lv.
		if (index == -5) {
			if (skill10Lv < skill10Attr.Length) {
				if (playerLevel >= skill10NeedLv[skill10Lv]) {
					if (curLvPoint >= skill10Attr[skill10Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill10NeedLv[skill10Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill10NeedLv[skill10Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 6 is skill 04, checked against skill04NeedLv and skill04Attr at skill04Lv.
		if (index == 6) {
			if (skill04Lv < skill04Attr.Length) {
				if (playerLevel >= skill04NeedLv[skill04Lv]) {
					if (curLvPoint >= skill04Attr[skill04Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill04NeedLv[skill04Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill04NeedLv[skill04Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index 7 is skill 07, checked against skill07NeedLv and skill07Attr at skill07Lv.
		if (index == 7) {
			if (skill07Lv < skill07Attr.Length) {
				if (playerLevel >= skill07NeedLv[skill07Lv]) {
					if (curLvPoint >= skill07Attr[skill07Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill07NeedLv[skill07Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill07NeedLv[skill07Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -3 is skill 12, checked against skill12NeedLv and skill12Attr at skill12Lv.
		if (index == -3) {
			if (skill12Lv < skill12Attr.Length) {
				if (playerLevel >= skill12NeedLv[skill12Lv]) {
					if (curLvPoint >= skill12Attr[skill12Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill12NeedLv[skill12Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill12NeedLv[skill12Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
		// Index -4 is skill 11. This is the last mapped index, so together the branches cover
		// exactly -7 to 7.
		if (index == -4) {
			if (skill11Lv < skill11Attr.Length) {
				if (playerLevel >= skill11NeedLv[skill11Lv]) {
					if (curLvPoint >= skill11Attr[skill11Lv]) {
						trainEnabled = true;
						sprite01.color = new Color(1f, 1f, 1f, 1f);
						sprite02.color = new Color(0f, 0f, 0f, 0.2579999917885736f);
						text01.color = new Color(1f, 1f, 1f, 1f);
						text02.color = new Color(0f, 0f, 0f, 0.301000010967254f);
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -30;
						limitText01Trans.localPosition = pos01;
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					} else {
						TrainDisabled();
						Vector3 pos01 = limitText01Trans.localPosition;
						pos01.x = -0.05f;
						limitText01Trans.localPosition = pos01;
						limitText01Anim.Play("LimitTextAnim");
						Vector3 pos02 = limitText02Trans.localPosition;
						pos02.x = -30;
						limitText02Trans.localPosition = pos02;
						Vector3 pos03 = limitText03Trans.localPosition;
						pos03.x = -30;
						limitText03Trans.localPosition = pos03;
					}
				} else {
					TrainDisabled();
					Vector3 pos01 = limitText01Trans.localPosition;
					pos01.x = -30;
					limitText01Trans.localPosition = pos01;
					Vector3 pos02 = limitText02Trans.localPosition;
					pos02.x = -0.05f;
					limitText02Trans.localPosition = pos02;
					limitText02Anim.Play("LimitTextAnim");
					if (language == 0) {
						limitText02.text = "^cffff- ^cfd0fLevel " + "^cf40f" + skill11NeedLv[skill11Lv].ToString() + "^cfd0f required " + "^cffff-";
					}
					if (language == 1) {
						limitText02.text = "^cffff- ^cfd0f角色 " + "^cf40f" + skill11NeedLv[skill11Lv].ToString() + "^cfd0f 级后解锁 " + "^cffff-";
					}
					Vector3 pos03 = limitText03Trans.localPosition;
					pos03.x = -30;
					limitText03Trans.localPosition = pos03;
				}
			} else {
				TrainDisabled();
				Vector3 pos01 = limitText01Trans.localPosition;
				pos01.x = -30;
				limitText01Trans.localPosition = pos01;
				Vector3 pos02 = limitText02Trans.localPosition;
				pos02.x = -30;
				limitText02Trans.localPosition = pos02;
				Vector3 pos03 = limitText03Trans.localPosition;
				pos03.x = -0.05f;
				limitText03Trans.localPosition = pos03;
			}
		}
	}
	/// <summary>
	/// Applies the disabled look: main sprite and text at 0.3 alpha, overlays fully transparent. It
	/// does not move the limit texts; each caller in TrainEnabled positions them right after this
	/// call.
	/// </summary>
	public virtual void TrainDisabled() {
		trainEnabled = false;
		sprite01.color = new Color(1f, 1f, 1f, 0.300000011920929f);
		sprite02.color = new Color(0f, 0f, 0f, 0f);
		text01.color = new Color(1f, 1f, 1f, 0.300000011920929f);
		text02.color = new Color(0f, 0f, 0f, 0f);
	}
	/// <summary>
	/// Sets all three limit texts to x -30, the same layout the trainable branches of TrainEnabled
	/// produce.
	/// </summary>
	public virtual void HideLimitText() {
		Vector3 pos01 = limitText01Trans.localPosition;
		pos01.x = -30;
		limitText01Trans.localPosition = pos01;
		Vector3 pos02 = limitText02Trans.localPosition;
		pos02.x = -30;
		limitText02Trans.localPosition = pos02;
		Vector3 pos03 = limitText03Trans.localPosition;
		pos03.x = -30;
		limitText03Trans.localPosition = pos03;
	}
	/// <summary>
	/// Spends points on one skill and raises its level by one. It rechecks the last level and the
	/// cost but not the player level or unlock flag, relying on Click starting it only while
	/// trainEnabled is set for this index. mapLogic.training is held true for the whole run,
	/// including the final wait.
	/// </summary>
	public virtual IEnumerator TrainSkill(int index) {
		mapLogic.training = true;
		// Example: skill01Lv 0, skill01Attr[0] = 1 and curLvPoint 2 give 1 point and level 1, both
		// saved. A second call with skill01Attr[1] = 3 then fails the cost check and changes
		// nothing.
		if (index == -7 && skill01Lv < skill01Attr.Length && curLvPoint >= skill01Attr[skill01Lv]) {
			curLvPoint = curLvPoint - skill01Attr[skill01Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill01Lv = skill01Lv + 1;
			// Points are saved before the level, under separate keys, so each value is stored as
			// soon as it changes.
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill01Lv, "Skill01Lv");
			int i = 0;
			// Cards are told about the training only after the new level is set, so anything they
			// read from this component is current.
			for (; i < cards.Length; ++i ) {
				cards[i].UpdateInfo(index);
			}
		}
		// Index -6, skill 02; the order of checks and saves is the same as for skill 01.
		if (index == -6 && skill02Lv < skill02Attr.Length && curLvPoint >= skill02Attr[skill02Lv]) {
			curLvPoint = curLvPoint - skill02Attr[skill02Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill02Lv = skill02Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill02Lv, "Skill02Lv");
			int j = 0;
			for (; j < cards.Length; ++j ) {
				cards[j].UpdateInfo(index);
			}
		}
		// Index 2, skill 09; the cost is read from skill09Attr at the level before the increment.
		if (index == 2 && skill09Lv < skill09Attr.Length && curLvPoint >= skill09Attr[skill09Lv]) {
			curLvPoint = curLvPoint - skill09Attr[skill09Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill09Lv = skill09Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill09Lv, "Skill09Lv");
			int k = 0;
			for (; k < cards.Length; ++k ) {
				cards[k].UpdateInfo(index);
			}
		}
		// Index 3, skill 05.
		if (index == 3 && skill05Lv < skill05Attr.Length && curLvPoint >= skill05Attr[skill05Lv]) {
			curLvPoint = curLvPoint - skill05Attr[skill05Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill05Lv = skill05Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill05Lv, "Skill05Lv");
			int l = 0;
			for (; l < cards.Length; ++l ) {
				cards[l].UpdateInfo(index);
			}
		}
		// Index 4, skill 06.
		if (index == 4 && skill06Lv < skill06Attr.Length && curLvPoint >= skill06Attr[skill06Lv]) {
			curLvPoint = curLvPoint - skill06Attr[skill06Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill06Lv = skill06Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill06Lv, "Skill06Lv");
			int m = 0;
			for (; m < cards.Length; ++m ) {
				cards[m].UpdateInfo(index);
			}
		}
		// Index 0, skill 13. Like 14 and 15, it is saved under its own key even though it has no
		// NeedLv table.
		if (index == 0 && skill13Lv < skill13Attr.Length && curLvPoint >= skill13Attr[skill13Lv]) {
			curLvPoint = curLvPoint - skill13Attr[skill13Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill13Lv = skill13Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill13Lv, "Skill13Lv");
			int n = 0;
			for (; n < cards.Length; ++n ) {
				cards[n].UpdateInfo(index);
			}
		}
		// Index 1, skill 14.
		if (index == 1 && skill14Lv < skill14Attr.Length && curLvPoint >= skill14Attr[skill14Lv]) {
			curLvPoint = curLvPoint - skill14Attr[skill14Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill14Lv = skill14Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill14Lv, "Skill14Lv");
			int o = 0;
			for (; o < cards.Length; ++o ) {
				cards[o].UpdateInfo(index);
			}
		}
		// Index -1, skill 15.
		if (index == -1 && skill15Lv < skill15Attr.Length && curLvPoint >= skill15Attr[skill15Lv]) {
			curLvPoint = curLvPoint - skill15Attr[skill15Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill15Lv = skill15Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill15Lv, "Skill15Lv");
			int p = 0;
			for (; p < cards.Length; ++p ) {
				cards[p].UpdateInfo(index);
			}
		}
		// Index 5, skill 08.
		if (index == 5 && skill08Lv < skill08Attr.Length && curLvPoint >= skill08Attr[skill08Lv]) {
			curLvPoint = curLvPoint - skill08Attr[skill08Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill08Lv = skill08Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill08Lv, "Skill08Lv");
			int q = 0;
			for (; q < cards.Length; ++q ) {
				cards[q].UpdateInfo(index);
			}
		}
		// Index -2, skill 03.
		if (index == -2 && skill03Lv < skill03Attr.Length && curLvPoint >= skill03Attr[skill03Lv]) {
			curLvPoint = curLvPoint - skill03Attr[skill03Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill03Lv = skill03Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill03Lv, "Skill03Lv");
			int r = 0;
			for (; r < cards.Length; ++r ) {
				cards[r].UpdateInfo(index);
			}
		}
		// Index -5, skill 10.
		if (index == -5 && skill10Lv < skill10Attr.Length && curLvPoint >= skill10Attr[skill10Lv]) {
			curLvPoint = curLvPoint - skill10Attr[skill10Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill10Lv = skill10Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill10Lv, "Skill10Lv");
			int s = 0;
			for (; s < cards.Length; ++s ) {
				cards[s].UpdateInfo(index);
			}
		}
		// Index 6, skill 04.
		if (index == 6 && skill04Lv < skill04Attr.Length && curLvPoint >= skill04Attr[skill04Lv]) {
			curLvPoint = curLvPoint - skill04Attr[skill04Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill04Lv = skill04Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill04Lv, "Skill04Lv");
			int t = 0;
			for (; t < cards.Length; ++t ) {
				cards[t].UpdateInfo(index);
			}
		}
		// Index 7, skill 07.
		if (index == 7 && skill07Lv < skill07Attr.Length && curLvPoint >= skill07Attr[skill07Lv]) {
			curLvPoint = curLvPoint - skill07Attr[skill07Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill07Lv = skill07Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill07Lv, "Skill07Lv");
			int u = 0;
			for (; u < cards.Length; ++u ) {
				cards[u].UpdateInfo(index);
			}
		}
		// Index -3, skill 12.
		if (index == -3 && skill12Lv < skill12Attr.Length && curLvPoint >= skill12Attr[skill12Lv]) {
			curLvPoint = curLvPoint - skill12Attr[skill12Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill12Lv = skill12Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill12Lv, "Skill12Lv");
			int v = 0;
			for (; v < cards.Length; ++v ) {
				cards[v].UpdateInfo(index);
			}
		}
		// Index -4, skill 11. At most one of these guarded blocks can run per call, since each
		// tests a different index.
		if (index == -4 && skill11Lv < skill11Attr.Length && curLvPoint >= skill11Attr[skill11Lv]) {
			curLvPoint = curLvPoint - skill11Attr[skill11Lv];
			curLvPointText.text = curLvPoint.ToString();
			skill11Lv = skill11Lv + 1;
			ES2.Save<int>(curLvPoint, "CurLvPoint");
			ES2.Save<int>(skill11Lv, "Skill11Lv");
			int w = 0;
			for (; w < cards.Length; ++w ) {
				cards[w].UpdateInfo(index);
			}
		}
		// The badge is refreshed even when no block matched; in that case the count shown is
		// unchanged.
		if (curLvPoint > 0) {
			tipRender.enabled = true;
			tipTextRender.enabled = true;
			tipText.text = curLvPoint.ToString();
		} else {
			tipRender.enabled = false;
			tipTextRender.enabled = false;
			tipText.text = curLvPoint.ToString();
		}
		// This wait runs before training is cleared, so Click, Down and Up ignore presses for 0.3
		// seconds after each training.
		yield return new WaitForSeconds(0.3f);
		mapLogic.training = false;
	}
	/// <summary>
	/// Refunds all training. Every skill level is set to 0 and saved, and points become playerLevel
	/// * 2. The badge, cards, current selection, both info panels and the MapLogic star effect are
	/// then refreshed. The unlock flags and getSkillIndex are left as they are.
	/// </summary>
	public virtual void Reset() {
		skill01Lv = 0;
		ES2.Save<int>(skill01Lv, "Skill01Lv");
		skill02Lv = 0;
		ES2.Save<int>(skill02Lv, "Skill02Lv");
		skill03Lv = 0;
		ES2.Save<int>(skill03Lv, "Skill03Lv");
		skill04Lv = 0;
		ES2.Save<int>(skill04Lv, "Skill04Lv");
		skill05Lv = 0;
		ES2.Save<int>(skill05Lv, "Skill05Lv");
		skill06Lv = 0;
		ES2.Save<int>(skill06Lv, "Skill06Lv");
		skill07Lv = 0;
		ES2.Save<int>(skill07Lv, "Skill07Lv");
		skill08Lv = 0;
		ES2.Save<int>(skill08Lv, "Skill08Lv");
		skill09Lv = 0;
		ES2.Save<int>(skill09Lv, "Skill09Lv");
		skill10Lv = 0;
		ES2.Save<int>(skill10Lv, "Skill10Lv");
		skill11Lv = 0;
		ES2.Save<int>(skill11Lv, "Skill11Lv");
		skill12Lv = 0;
		ES2.Save<int>(skill12Lv, "Skill12Lv");
		skill13Lv = 0;
		ES2.Save<int>(skill13Lv, "Skill13Lv");
		skill14Lv = 0;
		ES2.Save<int>(skill14Lv, "Skill14Lv");
		skill15Lv = 0;
		ES2.Save<int>(skill15Lv, "Skill15Lv");
		// Points depend only on the player level, not on what was spent. For example, playerLevel
		// 5 gives 10 points whatever the previous levels were.
		curLvPoint = playerLevel * 2;
		curLvPointText.text = curLvPoint.ToString();
		ES2.Save<int>(curLvPoint, "CurLvPoint");
		if (curLvPoint > 0) {
			tipRender.enabled = true;
			tipTextRender.enabled = true;
			tipText.text = curLvPoint.ToString();
		} else {
			tipRender.enabled = false;
			tipTextRender.enabled = false;
			tipText.text = curLvPoint.ToString();
		}
		int i = 0;
		for (; i < cards.Length; ++i ) {
			// Cards get 99 instead of one of the -7..7 skill indices, and then Flash02.
			cards[i].UpdateInfo(99);
			cards[i].Flash02();
		}
		// Re-run for the still-selected skill, so the button, limit texts and panels reflect the
		// refunded points and zero levels.
		TrainEnabled(skillIndex);
		UpdateSkillInfo(skillIndex);
		UpdateSkillInfo02(skillIndex);
		mapLogic.SkillStarEfx_Reset();
	}
	/// <summary>
	/// Restarts TypeText on skillInfo with a code for the selected skill's level. Level 0 gives 0,
	/// and levels 1 and 2 give the skill number * 100 plus the level (skill 09 at level 2 gives
	/// 902). Once the level reaches the table length it gives the skill number * 100 + 3. The panel
	/// sits at y -0.442, or -0.632 at the last level.
	/// </summary>
	public virtual void UpdateSkillInfo(int s) {
		// Alpha 1 is cast to float 1.0, making the text fully opaque before new text starts.
		int alpha = 1;
		Color infoColor = skillInfoText.color;
		infoColor.a = (float)(alpha);
		skillInfoText.color = infoColor;
		if (s == -7) {
			if (skill01Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				// Stopping by name first ends a running TypeText on the same component, so only
				// one run is active after the restart.
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill01Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 101);
			}
			if (skill01Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 102);
			}
			// If skill01Attr has length 2, level 2 matches both the branch above and this one.
			// This one runs last, so code 103 and y -0.632 replace code 102. A level from 3 up to
			// the length minus 1 matches no branch and leaves the panel as it was.
			if (skill01Lv >= skill01Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 103);
			}
		}
		// Index -6, skill 02, codes 0, 201, 202 and 203.
		if (s == -6) {
			if (skill02Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill02Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 201);
			}
			if (skill02Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 202);
			}
			if (skill02Lv >= skill02Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 203);
			}
		}
		// Index 2, skill 09, codes 0, 901, 902 and 903.
		if (s == 2) {
			if (skill09Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill09Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 901);
			}
			if (skill09Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 902);
			}
			if (skill09Lv >= skill09Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 903);
			}
		}
		// Index 3, skill 05, codes 0, 501, 502 and 503.
		if (s == 3) {
			if (skill05Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill05Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 501);
			}
			if (skill05Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 502);
			}
			if (skill05Lv >= skill05Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 503);
			}
		}
		// Index 4, skill 06, codes 0, 601, 602 and 603.
		if (s == 4) {
			if (skill06Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill06Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 601);
			}
			if (skill06Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 602);
			}
			if (skill06Lv >= skill06Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 603);
			}
		}
		// Index 0, skill 13, codes 0, 1301, 1302 and 1303. These follow the same skill-number *
		// 100 scheme as the lower skills.
		if (s == 0) {
			if (skill13Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill13Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1301);
			}
			if (skill13Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1302);
			}
			if (skill13Lv >= skill13Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1303);
			}
		}
		// Index 1, skill 14, codes 0, 1401, 1402 and 1403.
		if (s == 1) {
			if (skill14Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill14Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1401);
			}
			if (skill14Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1402);
			}
			if (skill14Lv >= skill14Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1403);
			}
		}
		// Index -1, skill 15, codes 0, 1501, 1502 and 1503.
		if (s == -1) {
			if (skill15Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill15Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1501);
			}
			if (skill15Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1502);
			}
			if (skill15Lv >= skill15Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1503);
			}
		}
		// Index 5, skill 08, codes 0, 801, 802 and 803.
		if (s == 5) {
			if (skill08Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill08Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 801);
			}
			if (skill08Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 802);
			}
			if (skill08Lv >= skill08Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 803);
			}
		}
		// Index -2, skill 03, codes 0, 301, 302 and 303.
		if (s == -2) {
			if (skill03Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill03Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 301);
			}
			if (skill03Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 302);
			}
			if (skill03Lv >= skill03Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 303);
			}
		}
		// Index -5, skill 10, codes 0, 1001, 1002 and 1003.
		if (s == -5) {
			if (skill10Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill10Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1001);
			}
			if (skill10Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1002);
			}
			if (skill10Lv >= skill10Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1003);
			}
		}
		// Index 6, skill 04, codes 0, 401, 402 and 403.
		if (s == 6) {
			if (skill04Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill04Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 401);
			}
			if (skill04Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 402);
			}
			if (skill04Lv >= skill04Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 403);
			}
		}
		// Index 7, skill 07, codes 0, 701, 702 and 703.
		if (s == 7) {
			if (skill07Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill07Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 701);
			}
			if (skill07Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 702);
			}
			if (skill07Lv >= skill07Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 703);
			}
		}
		// Index -3, skill 12, codes 0, 1201, 1202 and 1203.
		if (s == -3) {
			if (skill12Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill12Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1201);
			}
			if (skill12Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1202);
			}
			if (skill12Lv >= skill12Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1203);
			}
		}
		// Index -4, skill 11, codes 0, 1101, 1102 and 1103.
		if (s == -4) {
			if (skill11Lv == 0) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 0);
			}
			if (skill11Lv == 1) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1101);
			}
			if (skill11Lv == 2) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.442f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1102);
			}
			if (skill11Lv >= skill11Attr.Length) {
				Vector3 pos = infoTrans.localPosition;
				pos.y = -0.632f;
				infoTrans.localPosition = pos;
				skillInfo.StopCoroutine("TypeText");
				skillInfo.StartCoroutine("TypeText", 1103);
			}
		}
	}
	/// <summary>
	/// Does the same for the second panel, one step ahead of UpdateSkillInfo. Level 0 gives skill
	/// number * 100 + 1, level 1 gives + 2, level 2 gives + 3, and the last level gives 0. The
	/// panel sits at y -0.632 at level 0 and -0.712 otherwise; for example, skill 05 at level 1
	/// starts TypeText with 502.
	/// </summary>
	public virtual void UpdateSkillInfo02(int s) {
		// As in UpdateSkillInfo, the text is made fully opaque before the coroutine restarts.
		int alpha = 1;
		Color infoColor = skillInfo02Text.color;
		infoColor.a = (float)(alpha);
		skillInfo02Text.color = infoColor;
		if (s == -7) {
			if (skill01Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 101);
			}
			if (skill01Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 102);
			}
			if (skill01Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 103);
			}
			// With a table of length 2, level 2 first starts 103 in the branch above, and this
			// branch then restarts it with 0 because it runs last.
			if (skill01Lv >= skill01Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -6, skill 02, codes 201, 202, 203, then 0.
		if (s == -6) {
			if (skill02Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 201);
			}
			if (skill02Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 202);
			}
			if (skill02Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 203);
			}
			if (skill02Lv >= skill02Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 2, skill 09, codes 901, 902, 903, then 0.
		if (s == 2) {
			if (skill09Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 901);
			}
			if (skill09Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 902);
			}
			if (skill09Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 903);
			}
			if (skill09Lv >= skill09Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 3, skill 05, codes 501, 502, 503, then 0.
		if (s == 3) {
			if (skill05Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 501);
			}
			if (skill05Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 502);
			}
			if (skill05Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 503);
			}
			if (skill05Lv >= skill05Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 4, skill 06, codes 601, 602, 603, then 0.
		if (s == 4) {
			if (skill06Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 601);
			}
			if (skill06Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 602);
			}
			if (skill06Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 603);
			}
			if (skill06Lv >= skill06Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 0, skill 13, codes 1301, 1302, 1303, then 0.
		if (s == 0) {
			if (skill13Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1301);
			}
			if (skill13Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1302);
			}
			if (skill13Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1303);
			}
			if (skill13Lv >= skill13Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 1, skill 14, codes 1401, 1402, 1403, then 0.
		if (s == 1) {
			if (skill14Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1401);
			}
			if (skill14Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1402);
			}
			if (skill14Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1403);
			}
			if (skill14Lv >= skill14Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -1, skill 15, codes 1501, 1502, 1503, then 0.
		if (s == -1) {
			if (skill15Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1501);
			}
			if (skill15Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1502);
			}
			if (skill15Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1503);
			}
			if (skill15Lv >= skill15Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 5, skill 08, codes 801, 802, 803, then 0.
		if (s == 5) {
			if (skill08Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 801);
			}
			if (skill08Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 802);
			}
			if (skill08Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 803);
			}
			if (skill08Lv >= skill08Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -2, skill 03, codes 301, 302, 303, then 0.
		if (s == -2) {
			if (skill03Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 301);
			}
			if (skill03Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 302);
			}
			if (skill03Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 303);
			}
			if (skill03Lv >= skill03Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -5, skill 10, codes 1001, 1002, 1003, then 0.
		if (s == -5) {
			if (skill10Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1001);
			}
			if (skill10Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1002);
			}
			if (skill10Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1003);
			}
			if (skill10Lv >= skill10Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 6, skill 04, codes 401, 402, 403, then 0.
		if (s == 6) {
			if (skill04Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 401);
			}
			if (skill04Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 402);
			}
			if (skill04Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 403);
			}
			if (skill04Lv >= skill04Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index 7, skill 07, codes 701, 702, 703, then 0.
		if (s == 7) {
			if (skill07Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 701);
			}
			if (skill07Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 702);
			}
			if (skill07Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 703);
			}
			if (skill07Lv >= skill07Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -3, skill 12, codes 1201, 1202, 1203, then 0.
		if (s == -3) {
			if (skill12Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1201);
			}
			if (skill12Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1202);
			}
			if (skill12Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1203);
			}
			if (skill12Lv >= skill12Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
		// Index -4, skill 11, codes 1101, 1102, 1103, then 0.
		if (s == -4) {
			if (skill11Lv == 0) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.632f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1101);
			}
			if (skill11Lv == 1) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1102);
			}
			if (skill11Lv == 2) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 1103);
			}
			if (skill11Lv >= skill11Attr.Length) {
				Vector3 pos = info02Trans.localPosition;
				pos.y = -0.712f;
				info02Trans.localPosition = pos;
				skillInfo02.StopCoroutine("TypeText");
				skillInfo02.StartCoroutine("TypeText", 0);
			}
		}
	}
	/// <summary>
	/// Takes the cost tables for all fifteen skills, and the level-requirement tables for skills 01
	/// to 12, from Cha01SkillAttr. It must run before any table is indexed, which is why Awake
	/// calls it first.
	/// </summary>
	public virtual void SetSkillAttr() {
		skill01Attr = Cha01SkillAttr.skill01Attr;
		skill02Attr = Cha01SkillAttr.skill02Attr;
		skill03Attr = Cha01SkillAttr.skill03Attr;
		skill04Attr = Cha01SkillAttr.skill04Attr;
		skill05Attr = Cha01SkillAttr.skill05Attr;
		skill06Attr = Cha01SkillAttr.skill06Attr;
		skill07Attr = Cha01SkillAttr.skill07Attr;
		skill08Attr = Cha01SkillAttr.skill08Attr;
		skill09Attr = Cha01SkillAttr.skill09Attr;
		skill10Attr = Cha01SkillAttr.skill10Attr;
		skill11Attr = Cha01SkillAttr.skill11Attr;
		skill12Attr = Cha01SkillAttr.skill12Attr;
		skill13Attr = Cha01SkillAttr.skill13Attr;
		skill14Attr = Cha01SkillAttr.skill14Attr;
		skill15Attr = Cha01SkillAttr.skill15Attr;
		// No requirement tables are taken for skills 13 to 15, because TrainEnabled checks them
		// against the unlock flags.
		skill01NeedLv = Cha01SkillAttr.skill01NeedLv;
		skill02NeedLv = Cha01SkillAttr.skill02NeedLv;
		skill03NeedLv = Cha01SkillAttr.skill03NeedLv;
		skill04NeedLv = Cha01SkillAttr.skill04NeedLv;
		skill05NeedLv = Cha01SkillAttr.skill05NeedLv;
		skill06NeedLv = Cha01SkillAttr.skill06NeedLv;
		skill07NeedLv = Cha01SkillAttr.skill07NeedLv;
		skill08NeedLv = Cha01SkillAttr.skill08NeedLv;
		skill09NeedLv = Cha01SkillAttr.skill09NeedLv;
		skill10NeedLv = Cha01SkillAttr.skill10NeedLv;
		skill11NeedLv = Cha01SkillAttr.skill11NeedLv;
		skill12NeedLv = Cha01SkillAttr.skill12NeedLv;
	}
	public virtual void Main() {
	}
}
