/*
 * Shows a skill's next-level description by typing it into a tk2dTextMesh one character at a time.
 * Awake reads the saved "Language" value through ES2 and caches the text mesh. It also caches the
 * Transform when any position or scale override is enabled. Start then applies that language's
 * font, layout and typing speed and commits the mesh. A caller runs TypeText as a coroutine with
 * an id; it maps the id to a hard-coded string for the current language and reveals it with a
 * pause per character. Awake has to run before Start and TypeText, since both read the language
 * and textMesh that Awake fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TypeSkillInfo02 : MonoBehaviour
{
	/// <summary>
	/// Seconds to wait after each revealed character, measured in real time because TypeText scales
	/// it by Time.timeScale. Start triples it when language is 1, so an inspector value of 0.02
	/// becomes 0.06.
	/// </summary>
	public float letterPause;

	/// <summary>
	/// String chosen by the latest TypeText call. It keeps its previous value when the id or the
	/// language matches no branch.
	/// </summary>
	private string word;

	/// <summary>
	/// Id of the most recent request, -1 from the constructor until TypeText first sets it. The
	/// branch chains in TypeText compare against this field after copying the parameter into it.
	/// </summary>
	public int textID;

	/// <summary>
	/// The EN and CH fields hold one string per group and level, named textGG_L. TypeText picks
	/// textGG_L for id GG*100+L, so id 1302 selects text13_2EN or text13_2CH. Groups 01 to 15 each
	/// have levels 1 to 3.
	/// </summary>
	private string text01_1EN;

	private string text01_2EN;

	private string text01_3EN;

	private string text02_1EN;

	private string text02_2EN;

	private string text02_3EN;

	private string text03_1EN;

	private string text03_2EN;

	private string text03_3EN;

	private string text04_1EN;

	private string text04_2EN;

	private string text04_3EN;

	private string text05_1EN;

	private string text05_2EN;

	private string text05_3EN;

	private string text06_1EN;

	private string text06_2EN;

	private string text06_3EN;

	private string text07_1EN;

	private string text07_2EN;

	private string text07_3EN;

	private string text08_1EN;

	private string text08_2EN;

	private string text08_3EN;

	private string text09_1EN;

	private string text09_2EN;

	private string text09_3EN;

	private string text10_1EN;

	private string text10_2EN;

	private string text10_3EN;

	private string text11_1EN;

	private string text11_2EN;

	private string text11_3EN;

	private string text12_1EN;

	private string text12_2EN;

	private string text12_3EN;

	private string text13_1EN;

	private string text13_2EN;

	private string text13_3EN;

	private string text14_1EN;

	private string text14_2EN;

	private string text14_3EN;

	private string text15_1EN;

	private string text15_2EN;

	private string text15_3EN;

	private string text01_1CH;

	private string text01_2CH;

	private string text01_3CH;

	private string text02_1CH;

	private string text02_2CH;

	private string text02_3CH;

	private string text03_1CH;

	private string text03_2CH;

	private string text03_3CH;

	private string text04_1CH;

	private string text04_2CH;

	private string text04_3CH;

	private string text05_1CH;

	private string text05_2CH;

	private string text05_3CH;

	private string text06_1CH;

	private string text06_2CH;

	private string text06_3CH;

	private string text07_1CH;

	private string text07_2CH;

	private string text07_3CH;

	private string text08_1CH;

	private string text08_2CH;

	private string text08_3CH;

	private string text09_1CH;

	private string text09_2CH;

	private string text09_3CH;

	private string text10_1CH;

	private string text10_2CH;

	private string text10_3CH;

	private string text11_1CH;

	private string text11_2CH;

	private string text11_3CH;

	private string text12_1CH;

	private string text12_2CH;

	private string text12_3CH;

	private string text13_1CH;

	private string text13_2CH;

	private string text13_3CH;

	private string text14_1CH;

	private string text14_2CH;

	private string text14_3CH;

	private string text15_1CH;

	private string text15_2CH;

	private string text15_3CH;

	/// <summary>
	/// Single space shown for id 0. An empty string would make the typing loop run zero times and
	/// leave the old text on the mesh. The space overwrites it after one step.
	/// </summary>
	private string text0;

	/// <summary>
	/// Prefix of word revealed so far. TypeText empties it at the start of each call and grows it
	/// by one character per step.
	/// </summary>
	private string text;

	/// <summary>
	/// Text mesh on the same GameObject, fetched in Awake. Every font change, text assignment and
	/// Commit goes through it.
	/// </summary>
	private global::tk2dTextMesh textMesh;

	/// <summary>
	/// Font, optional local position and optional local scale used when language is 0. Each use
	/// flag decides whether Start writes its Vector3 to the Transform.
	/// </summary>
	public tk2dFontData fontEN;

	public bool usePosEN;

	public Vector3 posEN;

	public bool useScaleEN;

	public Vector3 scaleEN;

	/// <summary>
	/// Same set of settings, used when language is 1.
	/// </summary>
	public tk2dFontData fontCH;

	public bool usePosCH;

	public Vector3 posCH;

	public bool useScaleCH;

	public Vector3 scaleCH;

	/// <summary>
	/// Language index loaded in Awake. 0 selects the EN font and strings, and 1 selects the CH
	/// ones. Any other value leaves the mesh font untouched and matches no string in TypeText.
	/// </summary>
	private int language;

	/// <summary>
	/// Assigned only when at least one of the four use flags is set. Start reads it only under
	/// those same flags, which Awake's check covers.
	/// </summary>
	private Transform thisTrans;

	public TypeSkillInfo02()
	{
		// -1 is not one of the ids TypeText recognizes.
		this.textID = -1;
		// Groups 01, 02, 04 and 07 repeat the same string at every level in both languages. The
		// other groups hold three distinct strings.
		this.text01_1EN = "Next  : ????????";
		this.text01_2EN = "Next  : ????????";
		this.text01_3EN = "Next  : ????????";
		this.text02_1EN = "Next  : ????????";
		this.text02_2EN = "Next  : ????????";
		this.text02_3EN = "Next  : ????????";
		// Each embedded \n breaks the line in the mesh and is typed as its own character, so it
		// costs one letterPause like any letter.
		this.text03_1EN = "Next  : Increases continuing time of\nCharge Spin Attack.";
		this.text03_2EN = "Next  : Further increases continuing\ntime of Charge Spin Attack.";
		this.text03_3EN = "Next  : Drastically Increases continuing\ntime of Charge Spin Attack.";
		this.text04_1EN = "Next  : ????????";
		this.text04_2EN = "Next  : ????????";
		this.text04_3EN = "Next  : ????????";
		this.text05_1EN = "Next  : Reduce the time gap while\nrelease Dodge action.";
		this.text05_2EN = "Next  : Reduce further when reduce\nthe time gap while release Dodge action.";
		this.text05_3EN = "Next  : Reduce drastically when reduce\nthe time gap while release Dodge action.";
		this.text06_1EN = "Next  : Increase the chance of the\nenemy can be Executed.";
		this.text06_2EN = "Next  : Futher increase the chance of\nthe enemy can be Executed.";
		this.text06_3EN = "Next  : The chance of the enemy can\nbe Executed increase drastically.";
		this.text07_1EN = "Next  : ????????";
		this.text07_2EN = "Next  : ????????";
		this.text07_3EN = "Next  : ????????";
		this.text08_1EN = "Next  : Food and Tools will enhance\nHP effect.";
		this.text08_2EN = "Next  : Food and Tools will enhance\nHP effect further more.";
		this.text08_3EN = "Next  : Food and Tools will enhance\nHP effect drastically.";
		this.text09_1EN = "Next  : You will get extra gold coin\nwhen enemy are being attacked.";
		this.text09_2EN = "Next  : The rate of the gold coin will\nincrease when enemy are being attacked.";
		this.text09_3EN = "Next  : The rate of the gold coin will\nincrease dramatically when enemy are\nbeing attacked.";
		this.text10_1EN = "Next  : Increase the fills speed of\nUltimate Technique Orb.";
		this.text10_2EN = "Next  : Futher increase the fills speed\nof Ultimate Technique Orb.";
		this.text10_3EN = "Next  : Fills speed of Ultimate Technique\nOrb increase drastically.";
		this.text11_1EN = "Next  : You have chance to release\nMagical Spell automatically while attacking.";
		this.text11_2EN = "Next  : The rate of auto Magical Spell\nwill increase while attacking.";
		this.text11_3EN = "Next  : The rate of auto Magical Spell\nwill increase dramatically while attacking.";
		this.text12_1EN = "Next  : Increase the speed of SP\nrecovery.";
		this.text12_2EN = "Next  : Futher increase the speed of\nSP recovery.";
		this.text12_3EN = "Next  : SP recovery speed increase\ndrastically.";
		this.text13_1EN = "Next  : Increase the distance of Fire\nMagical Spell.";
		this.text13_2EN = "Next  : Able to release Rain of Fire.\n( press and hold the magic button )";
		this.text13_3EN = "Next  : You can burn your enemy with\nfire and cause enemy continuing damages.";
		this.text14_1EN = "Next  : Increase the distance of Ice\nMagical Spell.";
		this.text14_2EN = "Next  : Able to release Ice Barrier.\n( press and hold the magic button )";
		this.text14_3EN = "Next  : When Ice Barrier is broken it will\ncause enemy damages, SP will be reduced\nwhen ice barrier is being attacked.";
		this.text15_1EN = "Next  : SP will consume more\nslowly when you use the continuing\nthunder attack.";
		this.text15_2EN = "Next  : The consumption of SP will be\nvery slow when you use the continuing\nthunder attack.";
		this.text15_3EN = "Next  : Increase the power of the\nelectric magic.";
		// The CH strings carry their own \n breaks, placed separately from the EN breaks for the
		// same id.
		this.text01_1CH = "下一级别 : ????????";
		this.text01_2CH = "下一级别 : ????????";
		this.text01_3CH = "下一级别 : ????????";
		this.text02_1CH = "下一级别 : ????????";
		this.text02_2CH = "下一级别 : ????????";
		this.text02_3CH = "下一级别 : ????????";
		this.text03_1CH = "下一级别 : 蓄力旋风斩的持续时间提升";
		this.text03_2CH = "下一级别 : 蓄力旋风斩的持续时间进一\n步提升";
		this.text03_3CH = "下一级别 : 蓄力旋风斩的持续时间大幅\n提升";
		this.text04_1CH = "下一级别 : ????????";
		this.text04_2CH = "下一级别 : ????????";
		this.text04_3CH = "下一级别 : ????????";
		this.text05_1CH = "下一级别 : 减少使用翻滚动作的间隔时\n间";
		this.text05_2CH = "下一级别 : 进一步减少使用翻滚动作的\n间隔时间";
		this.text05_3CH = "下一级别 : 大幅减少使用翻滚动作的间\n隔时间";
		this.text06_1CH = "下一级别 : 提升敌人可以被终结的几率";
		this.text06_2CH = "下一级别 : 进一步提升敌人可以被终结\n的几率";
		this.text06_3CH = "下一级别 : 大幅提升敌人可以被终结的\n几率";
		this.text07_1CH = "下一级别 : ????????";
		this.text07_2CH = "下一级别 : ????????";
		this.text07_3CH = "下一级别 : ????????";
		this.text08_1CH = "下一级别 : 食物和道具的生命值回复效\n果提升";
		this.text08_2CH = "下一级别 : 食物和道具的生命值回复效\n果进一步提升";
		this.text08_3CH = "下一级别 : 食物和道具的生命值回复效\n果大幅提升";
		this.text09_1CH = "下一级别 : 敌人受到攻击时有一定几率\n掉落额外的金币";
		this.text09_2CH = "下一级别 : 敌人受到攻击时掉落额外金\n币的几率略微提升";
		this.text09_3CH = "下一级别 : 敌人受到攻击时掉落额外金\n币的几率大幅提升";
		this.text10_1CH = "下一级别 : 必杀技的积累速度提升";
		this.text10_2CH = "下一级别 : 必杀技的积累速度进一步提\n升";
		this.text10_3CH = "下一级别 : 必杀技的积累速度大幅提升";
		this.text11_1CH = "下一级别 : 攻击时有一定几率释放魔法";
		this.text11_2CH = "下一级别 : 攻击时释放魔法的几率提升";
		this.text11_3CH = "下一级别 : 攻击时释放魔法的几率大幅\n提升";
		this.text12_1CH = "下一级别 : 精力值的回复速度提升";
		this.text12_2CH = "下一级别 : 精力值的回复速度进一步提\n升";
		this.text12_3CH = "下一级别 : 精力值的回复速度大幅提升";
		this.text13_1CH = "下一级别 : 火焰魔法的攻击距离提升";
		this.text13_2CH = "下一级别 : 可以释放大范围的火雨\n（按住Y按键）";
		this.text13_3CH = "下一级别 : 火焰可以点燃敌人，造成持\n续的伤害";
		this.text14_1CH = "下一级别 : 冰魔法的攻击距离提升";
		this.text14_2CH = "下一级别 : 可以释放冰霜护体抵御伤害\n（按住Y按键）";
		this.text14_3CH = "下一级别 : 冰霜护体破碎时会对敌人造\n成伤害，同时减少冰霜护体受到攻击时\n消耗的精力值";
		this.text15_1CH = "下一级别 : 可以释放闪电冲刺\n（同时按方向键＋Y按键）";
		this.text15_2CH = "下一级别 : 闪电冲刺时持续按住Y按键\n能够释放持续的电击";
		this.text15_3CH = "下一级别 : 释放持续电击时消耗的精力\n值大幅减少";
		this.text0 = " ";
	}

	public virtual void Awake()
	{
		// Without a saved "Language" key, language falls back to 0, the EN setup.
		if (ES2.Exists("Language"))
		{
			this.language = ES2.Load<int>("Language");
		}
		else
		{
			this.language = 0;
		}
		// Requires a tk2dTextMesh on the same GameObject. Start and TypeText use it with no null
		// check.
		this.textMesh = (global::tk2dTextMesh)base.GetComponent(typeof(global::tk2dTextMesh));
		// The Transform is fetched only when some override could write to it.
		if (this.usePosEN || this.useScaleEN || this.usePosCH || this.useScaleCH)
		{
			this.thisTrans = (Transform)base.GetComponent(typeof(Transform));
		}
	}

	/// <summary>
	/// Applies the per-language font and layout once, after Awake has loaded language and cached
	/// the components.
	/// </summary>
	public virtual void Start()
	{
		if (this.language == 0)
		{
			this.textMesh.font = this.fontEN;
			if (this.usePosEN)
			{
				this.thisTrans.localPosition = this.posEN;
			}
			if (this.useScaleEN)
			{
				this.thisTrans.localScale = this.scaleEN;
			}
		}
		if (this.language == 1)
		{
			this.textMesh.font = this.fontCH;
			// For language 1, an inspector value of 0.02 becomes 0.06 seconds per character.
			// TypeText reads this adjusted value.
			this.letterPause *= 3;
			if (this.usePosCH)
			{
				this.thisTrans.localPosition = this.posCH;
			}
			if (this.useScaleCH)
			{
				this.thisTrans.localScale = this.scaleCH;
			}
		}
		// Commit rebuilds the mesh, so the font change shows even before any text is typed.
		this.textMesh.Commit();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// As an iterator, the body runs only when driven, for example by StartCoroutine. Languages 0
	/// and 1 use the same id table against different field sets. An id with no match, such as 104,
	/// leaves word as the previous call set it.
	/// </summary>
	public virtual IEnumerator TypeText(int id)
	{
		// Reset so the reveal starts from an empty prefix, whatever an earlier call left behind.
		this.text = string.Empty;
		this.textID = id;
		if (this.language == 0)
		{
			if (this.textID == 101)
			{
				this.word = this.text01_1EN;
			}
			else if (this.textID == 102)
			{
				this.word = this.text01_2EN;
			}
			else if (this.textID == 103)
			{
				this.word = this.text01_3EN;
			}
			else if (this.textID == 201)
			{
				this.word = this.text02_1EN;
			}
			else if (this.textID == 202)
			{
				this.word = this.text02_2EN;
			}
			else if (this.textID == 203)
			{
				this.word = this.text02_3EN;
			}
			else if (this.textID == 301)
			{
				this.word = this.text03_1EN;
			}
			else if (this.textID == 302)
			{
				this.word = this.text03_2EN;
			}
			else if (this.textID == 303)
			{
				this.word = this.text03_3EN;
			}
			else if (this.textID == 401)
			{
				this.word = this.text04_1EN;
			}
			else if (this.textID == 402)
			{
				this.word = this.text04_2EN;
			}
			else if (this.textID == 403)
			{
				this.word = this.text04_3EN;
			}
			else if (this.textID == 501)
			{
				this.word = this.text05_1EN;
			}
			else if (this.textID == 502)
			{
				this.word = this.text05_2EN;
			}
			else if (this.textID == 503)
			{
				this.word = this.text05_3EN;
			}
			else if (this.textID == 601)
			{
				this.word = this.text06_1EN;
			}
			else if (this.textID == 602)
			{
				this.word = this.text06_2EN;
			}
			else if (this.textID == 603)
			{
				this.word = this.text06_3EN;
			}
			else if (this.textID == 701)
			{
				this.word = this.text07_1EN;
			}
			else if (this.textID == 702)
			{
				this.word = this.text07_2EN;
			}
			else if (this.textID == 703)
			{
				this.word = this.text07_3EN;
			}
			else if (this.textID == 801)
			{
				this.word = this.text08_1EN;
			}
			else if (this.textID == 802)
			{
				this.word = this.text08_2EN;
			}
			else if (this.textID == 803)
			{
				this.word = this.text08_3EN;
			}
			else if (this.textID == 901)
			{
				this.word = this.text09_1EN;
			}
			else if (this.textID == 902)
			{
				this.word = this.text09_2EN;
			}
			else if (this.textID == 903)
			{
				this.word = this.text09_3EN;
			}
			else if (this.textID == 1001)
			{
				this.word = this.text10_1EN;
			}
			else if (this.textID == 1002)
			{
				this.word = this.text10_2EN;
			}
			else if (this.textID == 1003)
			{
				this.word = this.text10_3EN;
			}
			else if (this.textID == 1101)
			{
				this.word = this.text11_1EN;
			}
			else if (this.textID == 1102)
			{
				this.word = this.text11_2EN;
			}
			else if (this.textID == 1103)
			{
				this.word = this.text11_3EN;
			}
			else if (this.textID == 1201)
			{
				this.word = this.text12_1EN;
			}
			else if (this.textID == 1202)
			{
				this.word = this.text12_2EN;
			}
			else if (this.textID == 1203)
			{
				this.word = this.text12_3EN;
			}
			else if (this.textID == 1301)
			{
				this.word = this.text13_1EN;
			}
			else if (this.textID == 1302)
			{
				this.word = this.text13_2EN;
			}
			else if (this.textID == 1303)
			{
				this.word = this.text13_3EN;
			}
			else if (this.textID == 1401)
			{
				this.word = this.text14_1EN;
			}
			else if (this.textID == 1402)
			{
				this.word = this.text14_2EN;
			}
			else if (this.textID == 1403)
			{
				this.word = this.text14_3EN;
			}
			else if (this.textID == 1501)
			{
				this.word = this.text15_1EN;
			}
			else if (this.textID == 1502)
			{
				this.word = this.text15_2EN;
			}
			else if (this.textID == 1503)
			{
				this.word = this.text15_3EN;
			}
			else if (this.textID == 0)
			{
				this.word = this.text0;
			}
		}
		if (this.language == 1)
		{
			if (this.textID == 101)
			{
				this.word = this.text01_1CH;
			}
			else if (this.textID == 102)
			{
				this.word = this.text01_2CH;
			}
			else if (this.textID == 103)
			{
				this.word = this.text01_3CH;
			}
			else if (this.textID == 201)
			{
				this.word = this.text02_1CH;
			}
			else if (this.textID == 202)
			{
				this.word = this.text02_2CH;
			}
			else if (this.textID == 203)
			{
				this.word = this.text02_3CH;
			}
			else if (this.textID == 301)
			{
				this.word = this.text03_1CH;
			}
			else if (this.textID == 302)
			{
				this.word = this.text03_2CH;
			}
			else if (this.textID == 303)
			{
				this.word = this.text03_3CH;
			}
			else if (this.textID == 401)
			{
				this.word = this.text04_1CH;
			}
			else if (this.textID == 402)
			{
				this.word = this.text04_2CH;
			}
			else if (this.textID == 403)
			{
				this.word = this.text04_3CH;
			}
			else if (this.textID == 501)
			{
				this.word = this.text05_1CH;
			}
			else if (this.textID == 502)
			{
				this.word = this.text05_2CH;
			}
			else if (this.textID == 503)
			{
				this.word = this.text05_3CH;
			}
			else if (this.textID == 601)
			{
				this.word = this.text06_1CH;
			}
			else if (this.textID == 602)
			{
				this.word = this.text06_2CH;
			}
			else if (this.textID == 603)
			{
				this.word = this.text06_3CH;
			}
			else if (this.textID == 701)
			{
				this.word = this.text07_1CH;
			}
			else if (this.textID == 702)
			{
				this.word = this.text07_2CH;
			}
			else if (this.textID == 703)
			{
				this.word = this.text07_3CH;
			}
			else if (this.textID == 801)
			{
				this.word = this.text08_1CH;
			}
			else if (this.textID == 802)
			{
				this.word = this.text08_2CH;
			}
			else if (this.textID == 803)
			{
				this.word = this.text08_3CH;
			}
			else if (this.textID == 901)
			{
				this.word = this.text09_1CH;
			}
			else if (this.textID == 902)
			{
				this.word = this.text09_2CH;
			}
			else if (this.textID == 903)
			{
				this.word = this.text09_3CH;
			}
			else if (this.textID == 1001)
			{
				this.word = this.text10_1CH;
			}
			else if (this.textID == 1002)
			{
				this.word = this.text10_2CH;
			}
			else if (this.textID == 1003)
			{
				this.word = this.text10_3CH;
			}
			else if (this.textID == 1101)
			{
				this.word = this.text11_1CH;
			}
			else if (this.textID == 1102)
			{
				this.word = this.text11_2CH;
			}
			else if (this.textID == 1103)
			{
				this.word = this.text11_3CH;
			}
			else if (this.textID == 1201)
			{
				this.word = this.text12_1CH;
			}
			else if (this.textID == 1202)
			{
				this.word = this.text12_2CH;
			}
			else if (this.textID == 1203)
			{
				this.word = this.text12_3CH;
			}
			else if (this.textID == 1301)
			{
				this.word = this.text13_1CH;
			}
			else if (this.textID == 1302)
			{
				this.word = this.text13_2CH;
			}
			else if (this.textID == 1303)
			{
				this.word = this.text13_3CH;
			}
			else if (this.textID == 1401)
			{
				this.word = this.text14_1CH;
			}
			else if (this.textID == 1402)
			{
				this.word = this.text14_2CH;
			}
			else if (this.textID == 1403)
			{
				this.word = this.text14_3CH;
			}
			else if (this.textID == 1501)
			{
				this.word = this.text15_1CH;
			}
			else if (this.textID == 1502)
			{
				this.word = this.text15_2CH;
			}
			else if (this.textID == 1503)
			{
				this.word = this.text15_3CH;
			}
			else if (this.textID == 0)
			{
				this.word = this.text0;
			}
		}
		// Each pass appends one character, assigns the whole prefix to the mesh and commits it.
		// For a word starting "Next" the mesh shows "N", then "Ne", and so on. A string of n
		// characters therefore takes n commits and n waits.
		int i = 0;
		char[] charArray = this.word.ToCharArray();
		int charArrayLength = charArray.Length;
		for (; i < charArrayLength; i++)
		{
			this.text = this.text + charArray[i];
			this.textMesh.text = this.text;
			this.textMesh.Commit();
			// WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the real
			// delay at letterPause. With letterPause 0.01 and timeScale 0.5, it waits 0.005 scaled
			// seconds, which pass in 0.01 real seconds.
			yield return new WaitForSeconds(this.letterPause * Time.timeScale);
		}
	}

	public virtual void Main()
	{
	}
}
