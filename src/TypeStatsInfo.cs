/*
 * Types localized descriptions for stats and numbered items into a tk2dTextMesh one character at a
 * time. Awake loads the saved "Language" value through ES2 and caches the text mesh, plus the
 * Transform when any position or scale flag is set. Start applies that language's font and scale
 * and fixes the typing speed. TypeText runs as a coroutine: it records the requested id in textID
 * and curId, maps the id to a string for the current language and reveals it with a pause per
 * character. Awake has to run first, since Start and TypeText read the fields it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TypeStatsInfo : MonoBehaviour
{
	/// <summary>
	/// Public copy of the last id passed to TypeText, set alongside textID. Nothing in this class
	/// reads it back.
	/// </summary>
	public int curId;

	/// <summary>
	/// Per-character delay in real seconds. Start replaces any inspector value with 0.01 for
	/// language 0 or 0.035 for language 1, so the inspector value survives only for other language
	/// values.
	/// </summary>
	public float letterPause;

	private string word;

	/// <summary>
	/// Last requested id, -1 until the first TypeText call. The branch chains in TypeText compare
	/// against this field.
	/// </summary>
	public int textID;

	/// <summary>
	/// The text fields are keyed by id: 0 to 4, then 100 to 112, 200 to 212 and 300 to 312, with EN
	/// and CH versions of each. Ids 103, 203 and 303 have no field and match no branch.
	/// </summary>
	private string text00EN;

	private string text01EN;

	private string text02EN;

	private string text03EN;

	private string text04EN;

	private string text100EN;

	private string text101EN;

	private string text102EN;

	private string text104EN;

	private string text105EN;

	private string text106EN;

	private string text107EN;

	private string text108EN;

	private string text109EN;

	private string text110EN;

	private string text111EN;

	private string text112EN;

	private string text200EN;

	private string text201EN;

	private string text202EN;

	private string text204EN;

	private string text205EN;

	private string text206EN;

	private string text207EN;

	private string text208EN;

	private string text209EN;

	private string text210EN;

	private string text211EN;

	private string text212EN;

	private string text300EN;

	private string text301EN;

	private string text302EN;

	private string text304EN;

	private string text305EN;

	private string text306EN;

	private string text307EN;

	private string text308EN;

	private string text309EN;

	private string text310EN;

	private string text311EN;

	private string text312EN;

	private string text00CH;

	private string text01CH;

	private string text02CH;

	private string text03CH;

	private string text04CH;

	private string text100CH;

	private string text101CH;

	private string text102CH;

	private string text104CH;

	private string text105CH;

	private string text106CH;

	private string text107CH;

	private string text108CH;

	private string text109CH;

	private string text110CH;

	private string text111CH;

	private string text112CH;

	private string text200CH;

	private string text201CH;

	private string text202CH;

	private string text204CH;

	private string text205CH;

	private string text206CH;

	private string text207CH;

	private string text208CH;

	private string text209CH;

	private string text210CH;

	private string text211CH;

	private string text212CH;

	private string text300CH;

	private string text301CH;

	private string text302CH;

	private string text304CH;

	private string text305CH;

	private string text306CH;

	private string text307CH;

	private string text308CH;

	private string text309CH;

	private string text310CH;

	private string text311CH;

	private string text312CH;

	/// <summary>
	/// Revealed prefix of word, rebuilt from empty on each TypeText call.
	/// </summary>
	private string text;

	/// <summary>
	/// tk2dTextMesh on the same GameObject, fetched in Awake. Start and TypeText use it with no
	/// null check.
	/// </summary>
	private global::tk2dTextMesh textMesh;

	public tk2dFontData fontEN;

	/// <summary>
	/// usePosEN, usePosCH, posEN and posCH only widen Awake's condition for fetching the Transform.
	/// Start applies the scale overrides but never reads these positions.
	/// </summary>
	public bool usePosEN;

	public Vector3 posEN;

	public bool useScaleEN;

	public Vector3 scaleEN;

	public tk2dFontData fontCH;

	public bool usePosCH;

	public Vector3 posCH;

	public bool useScaleCH;

	public Vector3 scaleCH;

	/// <summary>
	/// 0 selects the EN font and strings, and 1 selects the CH ones. Other values leave the font,
	/// letterPause and word unchanged.
	/// </summary>
	private int language;

	/// <summary>
	/// Assigned only when a use flag is set. Start reads it only when useScaleEN or useScaleCH is
	/// set, which Awake's check covers.
	/// </summary>
	private Transform thisTrans;

	public TypeStatsInfo()
	{
		// -1 matches none of the ids TypeText handles.
		this.textID = -1;
		this.text00EN = "Select the ability to increase\nor change the outfit.";
		this.text01EN = "Power : Attack damages\nincrease.";
		this.text02EN = "Defence : HP increase.";
		this.text03EN = "Magic : Magic damages\nincrease.";
		this.text04EN = "Skill: Crit chance\nincrease.";
		this.text100EN = "Seems the armor is inherited\nfrom the older generation.";
		this.text101EN = "Anyone like a piece of cheese?";
		this.text102EN = "A secretive marshal art from\nthe east.";
		this.text104EN = "Guarantee to scare the enemy\naway then some.";
		this.text105EN = "Other than the cool appearance,\nthere's nothing you can prove.";
		this.text106EN = "Reminds me of my childhood.";
		this.text107EN = "Best carrier of T Virus.";
		this.text108EN = "Raise your torch and yell long\nlive freedom!";
		this.text109EN = "You won't be send when you\ncry when ppl kick your ass.";
		this.text110EN = "There's more way to use socks\nother than wearing them.";
		this.text111EN = "Who turned off the lights....?";
		this.text112EN = "Can't wait to watch ''100 Ways\nto Kill Your Enemy'' this Sunday.";
		this.text200EN = "Knight Armor";
		this.text201EN = "Cheese Maniac";
		this.text202EN = "Ninja Suit";
		this.text204EN = "Triangle Head";
		this.text205EN = "Warriors of Future";
		this.text206EN = "Toy Bear";
		this.text207EN = "Racoon";
		this.text208EN = "Freedom Rider";
		this.text209EN = "Iron Mask";
		this.text210EN = "Socks Monster";
		this.text211EN = "Fisherman";
		this.text212EN = "TV Lover";
		this.text300EN = "Fire magic damages increase.";
		this.text301EN = "Food appearance increase.";
		this.text302EN = "Move speed increase.";
		this.text304EN = "HP increase.";
		this.text305EN = "Ice magic damages increase.";
		this.text306EN = "HP will recover slowly when\nstanding still.";
		this.text307EN = "You will have a chance to get\nextra money.";
		this.text308EN = "SP speed increase automatically.";
		this.text309EN = "Electric magic damages increase.";
		this.text310EN = "Release toxic gas to harm enemy.";
		this.text311EN = "Attack damages increase but\nHP decrease.";
		this.text312EN = "Crit chance increase.";
		this.text00CH = "请选择您要升级的属性.";
		this.text01CH = "力量: 增加物理攻击的伤害.";
		this.text02CH = "防御: 增加HP最大值以及防御力.";
		this.text03CH = "魔力: 增加法术攻击的伤害.";
		this.text04CH = "技巧: 增加致命一击的几率以及\n某些招式的伤害.";
		this.text100CH = "好像是从父辈那里继承的\n老盔甲";
		this.text101CH = "有人想来一块奶酪么？";
		this.text102CH = "这是来自东方的神秘技艺！";
		this.text104CH = "我保证这能把敌人吓的\n屁滚尿流";
		this.text105CH = "除了酷炫的外表，你证明\n不了什么";
		this.text106CH = "美好的孩童时代，喔耶";
		this.text107CH = "最佳的T病毒携带体";
		this.text108CH = "请高举你的火炬跟我一起喊：\n“自由万岁！”";
		this.text109CH = "除了酷，还能保证被揍时的\n表情不会被人看到";
		this.text110CH = "事实证明，袜子除了用来穿，\n还有别的用处";
		this.text111CH = "等等.....谁把灯关了？";
		this.text112CH = "我等不及要看周六的\n“100种杀敌方式”了";
		this.text200CH = "骑士装";
		this.text201CH = "奶酪狂人";
		this.text202CH = "忍者服";
		this.text204CH = "三角头";
		this.text205CH = "未来战士";
		this.text206CH = "玩具熊";
		this.text207CH = "浣熊";
		this.text208CH = "自由骑士";
		this.text209CH = "铁甲面";
		this.text210CH = "袜子狂魔";
		this.text211CH = "捕鱼达人";
		this.text212CH = "追剧狂人";
		this.text300CH = "火魔法伤害略微提升";
		this.text301CH = "食物掉落几率略微提升";
		this.text302CH = "移动速度略微提升";
		this.text304CH = "防御力略微提升";
		this.text305CH = "冰魔法伤害略微提升";
		this.text306CH = "站立不动会缓慢回复生命值";
		this.text307CH = "偶尔会获得额外的金钱";
		this.text308CH = "精力值回复速度略微提升";
		this.text309CH = "电魔法伤害略微提升";
		this.text310CH = "释放毒气伤害敌人";
		this.text311CH = "攻击力提升，防御力下降";
		this.text312CH = "暴击率略微提升";
	}

	public virtual void Awake()
	{
		// No saved "Language" key means language 0.
		if (ES2.Exists("Language"))
		{
			this.language = ES2.Load<int>("Language");
		}
		else
		{
			this.language = 0;
		}
		this.textMesh = (global::tk2dTextMesh)base.GetComponent(typeof(global::tk2dTextMesh));
		// The position flags also trigger this fetch, even though Start only applies scale.
		if (this.usePosEN || this.useScaleEN || this.usePosCH || this.useScaleCH)
		{
			this.thisTrans = (Transform)base.GetComponent(typeof(Transform));
		}
	}

	/// <summary>
	/// Sets the font, scale and letterPause for the loaded language, then commits so the font
	/// change shows at once.
	/// </summary>
	public virtual void Start()
	{
		if (this.language == 0)
		{
			this.textMesh.font = this.fontEN;
			if (this.useScaleEN)
			{
				this.thisTrans.localScale = this.scaleEN;
			}
			// A fixed delay replaces the inspector value: 0.01 seconds per character here, against
			// 0.035 for language 1. A 30-character line therefore takes about 0.3 real seconds in
			// language 0 versus 1.05 in language 1.
			this.letterPause = 0.01f;
		}
		if (this.language == 1)
		{
			this.textMesh.font = this.fontCH;
			if (this.useScaleCH)
			{
				this.thisTrans.localScale = this.scaleCH;
			}
			this.letterPause = 0.035f;
		}
		this.textMesh.Commit();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// As an iterator, the body runs only when driven, for example by StartCoroutine. It chooses
	/// word from textID and language, then reveals it. An id like 5 or 103 leaves word as the
	/// previous call set it.
	/// </summary>
	public virtual IEnumerator TypeText(int id)
	{
		this.text = string.Empty;
		this.textID = id;
		// curId gets the same value as textID, which keeps the current id readable from outside.
		this.curId = id;
		if (this.language == 0)
		{
			if (this.textID == 0)
			{
				this.word = this.text00EN;
			}
			else if (this.textID == 1)
			{
				this.word = this.text01EN;
			}
			else if (this.textID == 2)
			{
				this.word = this.text02EN;
			}
			else if (this.textID == 3)
			{
				this.word = this.text03EN;
			}
			else if (this.textID == 4)
			{
				this.word = this.text04EN;
			}
			else if (this.textID == 100)
			{
				this.word = this.text100EN;
			}
			else if (this.textID == 101)
			{
				this.word = this.text101EN;
			}
			else if (this.textID == 102)
			{
				this.word = this.text102EN;
			}
			else if (this.textID == 104)
			{
				this.word = this.text104EN;
			}
			else if (this.textID == 105)
			{
				this.word = this.text105EN;
			}
			else if (this.textID == 106)
			{
				this.word = this.text106EN;
			}
			else if (this.textID == 107)
			{
				this.word = this.text107EN;
			}
			else if (this.textID == 108)
			{
				this.word = this.text108EN;
			}
			else if (this.textID == 109)
			{
				this.word = this.text109EN;
			}
			else if (this.textID == 110)
			{
				this.word = this.text110EN;
			}
			else if (this.textID == 111)
			{
				this.word = this.text111EN;
			}
			else if (this.textID == 112)
			{
				this.word = this.text112EN;
			}
			else if (this.textID == 200)
			{
				this.word = this.text200EN;
			}
			else if (this.textID == 201)
			{
				this.word = this.text201EN;
			}
			else if (this.textID == 202)
			{
				this.word = this.text202EN;
			}
			else if (this.textID == 204)
			{
				this.word = this.text204EN;
			}
			else if (this.textID == 205)
			{
				this.word = this.text205EN;
			}
			else if (this.textID == 206)
			{
				this.word = this.text206EN;
			}
			else if (this.textID == 207)
			{
				this.word = this.text207EN;
			}
			else if (this.textID == 208)
			{
				this.word = this.text208EN;
			}
			else if (this.textID == 209)
			{
				this.word = this.text209EN;
			}
			else if (this.textID == 210)
			{
				this.word = this.text210EN;
			}
			else if (this.textID == 211)
			{
				this.word = this.text211EN;
			}
			else if (this.textID == 212)
			{
				this.word = this.text212EN;
			}
			else if (this.textID == 300)
			{
				this.word = this.text300EN;
			}
			else if (this.textID == 301)
			{
				this.word = this.text301EN;
			}
			else if (this.textID == 302)
			{
				this.word = this.text302EN;
			}
			else if (this.textID == 304)
			{
				this.word = this.text304EN;
			}
			else if (this.textID == 305)
			{
				this.word = this.text305EN;
			}
			else if (this.textID == 306)
			{
				this.word = this.text306EN;
			}
			else if (this.textID == 307)
			{
				this.word = this.text307EN;
			}
			else if (this.textID == 308)
			{
				this.word = this.text308EN;
			}
			else if (this.textID == 309)
			{
				this.word = this.text309EN;
			}
			else if (this.textID == 310)
			{
				this.word = this.text310EN;
			}
			else if (this.textID == 311)
			{
				this.word = this.text311EN;
			}
			else if (this.textID == 312)
			{
				this.word = this.text312EN;
			}
		}
		if (this.language == 1)
		{
			if (this.textID == 0)
			{
				this.word = this.text00CH;
			}
			else if (this.textID == 1)
			{
				this.word = this.text01CH;
			}
			else if (this.textID == 2)
			{
				this.word = this.text02CH;
			}
			else if (this.textID == 3)
			{
				this.word = this.text03CH;
			}
			else if (this.textID == 4)
			{
				this.word = this.text04CH;
			}
			else if (this.textID == 100)
			{
				this.word = this.text100CH;
			}
			else if (this.textID == 101)
			{
				this.word = this.text101CH;
			}
			else if (this.textID == 102)
			{
				this.word = this.text102CH;
			}
			else if (this.textID == 104)
			{
				this.word = this.text104CH;
			}
			else if (this.textID == 105)
			{
				this.word = this.text105CH;
			}
			else if (this.textID == 106)
			{
				this.word = this.text106CH;
			}
			else if (this.textID == 107)
			{
				this.word = this.text107CH;
			}
			else if (this.textID == 108)
			{
				this.word = this.text108CH;
			}
			else if (this.textID == 109)
			{
				this.word = this.text109CH;
			}
			else if (this.textID == 110)
			{
				this.word = this.text110CH;
			}
			else if (this.textID == 111)
			{
				this.word = this.text111CH;
			}
			else if (this.textID == 112)
			{
				this.word = this.text112CH;
			}
			else if (this.textID == 200)
			{
				this.word = this.text200CH;
			}
			else if (this.textID == 201)
			{
				this.word = this.text201CH;
			}
			else if (this.textID == 202)
			{
				this.word = this.text202CH;
			}
			else if (this.textID == 204)
			{
				this.word = this.text204CH;
			}
			else if (this.textID == 205)
			{
				this.word = this.text205CH;
			}
			else if (this.textID == 206)
			{
				this.word = this.text206CH;
			}
			else if (this.textID == 207)
			{
				this.word = this.text207CH;
			}
			else if (this.textID == 208)
			{
				this.word = this.text208CH;
			}
			else if (this.textID == 209)
			{
				this.word = this.text209CH;
			}
			else if (this.textID == 210)
			{
				this.word = this.text210CH;
			}
			else if (this.textID == 211)
			{
				this.word = this.text211CH;
			}
			else if (this.textID == 212)
			{
				this.word = this.text212CH;
			}
			else if (this.textID == 300)
			{
				this.word = this.text300CH;
			}
			else if (this.textID == 301)
			{
				this.word = this.text301CH;
			}
			else if (this.textID == 302)
			{
				this.word = this.text302CH;
			}
			else if (this.textID == 304)
			{
				this.word = this.text304CH;
			}
			else if (this.textID == 305)
			{
				this.word = this.text305CH;
			}
			else if (this.textID == 306)
			{
				this.word = this.text306CH;
			}
			else if (this.textID == 307)
			{
				this.word = this.text307CH;
			}
			else if (this.textID == 308)
			{
				this.word = this.text308CH;
			}
			else if (this.textID == 309)
			{
				this.word = this.text309CH;
			}
			else if (this.textID == 310)
			{
				this.word = this.text310CH;
			}
			else if (this.textID == 311)
			{
				this.word = this.text311CH;
			}
			else if (this.textID == 312)
			{
				this.word = this.text312CH;
			}
		}
		// Each pass appends one character, pushes the whole prefix to the mesh and commits it. For
		// id 207 in language 0, "Racoon" appears as "R", "Ra", and so on up to "Racoon", over six
		// commits and six waits.
		int i = 0;
		char[] charArray = this.word.ToCharArray();
		int charArrayLength = charArray.Length;
		for (; i < charArrayLength; i++)
		{
			this.text = this.text + charArray[i];
			this.textMesh.text = this.text;
			this.textMesh.Commit();
			// WaitForSeconds runs on scaled time, so scaling by Time.timeScale keeps the real
			// delay at letterPause. At timeScale 2 with 0.035, it waits 0.07 scaled seconds, which
			// is 0.035 real seconds.
			yield return new WaitForSeconds(this.letterPause * Time.timeScale);
		}
	}

	public virtual void Main()
	{
	}
}
