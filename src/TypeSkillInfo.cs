/*
 * Types the current-level description of a skill onto a tk2d text mesh one character at a time, in
 * English or Chinese. Awake loads the saved language code (0 English, 1 Chinese, 0 by default) and
 * caches the mesh. Start applies the font and optional position and scale overrides for that
 * language, and triples letterPause for Chinese. Callers then start TypeText(id) as a coroutine.
 * The id is the skill number times 100 plus the level from 1 to 3, or 0 for a single space.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TypeSkillInfo : MonoBehaviour
{
	/// <summary>
	/// Real seconds between typed characters, scaled by Time.timeScale in TypeText. Start
	/// multiplies it by 3 once when the language is Chinese, so the Inspector value sets the
	/// English pace.
	/// </summary>
	public float letterPause;
	/// <summary>
	/// String chosen by the latest TypeText call; an id matching no entry keeps the previous value.
	/// </summary>
	private string word;
	/// <summary>
	/// Id of the most recent TypeText call, -1 before any call; overwritten on each call.
	/// </summary>
	public int textID = -1;
	/// <summary>
	/// English texts named textSS_L, where SS is the skill number and L the level. TypeText maps id
	/// SS*100+L to each one, so 1302 reads text13_2EN.
	/// </summary>
	private string text01_1EN = "Currently : ????????";
	private string text01_2EN = "Currently : ????????";
	private string text01_3EN = "Currently : ????????";
	private string text02_1EN = "Currently : ????????";
	private string text02_2EN = "Currently : ????????";
	private string text02_3EN = "Currently : ????????";
	private string text03_1EN = ("Currently : Increases continuing time of" + "\nCharge Spin Attack.");
	private string text03_2EN = ("Currently : Further increases continuing" + "\ntime of Charge Spin Attack.");
	private string text03_3EN = ("Currently : Drastically Increases continuing" + "\ntime of Charge Spin Attack.");
	private string text04_1EN = "Currently : ????????";
	private string text04_2EN = "Currently : ????????";
	private string text04_3EN = "Currently : ????????";
	private string text05_1EN = ("Currently : Reduce the time gap while" + "\nrelease Dodge action.");
	private string text05_2EN = ("Currently : Reduce further when reduce" + "\nthe time gap while release Dodge action.");
	private string text05_3EN = ("Currently : Reduce drastically when reduce" + "\nthe time gap while release Dodge action.");
	private string text06_1EN = ("Currently : Increase the chance of the" + "\nenemy can be Executed.");
	private string text06_2EN = ("Currently : Futher increase the chance of" + "\nthe enemy can be Executed.");
	private string text06_3EN = ("Currently : The chance of the enemy can" + "\nbe Executed increase drastically.");
	private string text07_1EN = "Currently : ????????";
	private string text07_2EN = "Currently : ????????";
	private string text07_3EN = "Currently : ????????";
	private string text08_1EN = ("Currently : Food and Tools will enhance" + "\nHP effect.");
	private string text08_2EN = ("Currently : Food and Tools will enhance" + "\nHP effect further more.");
	private string text08_3EN = ("Currently : Food and Tools will enhance" + "\nHP effect drastically.");
	private string text09_1EN = ("Currently : You will get extra gold coin" + "\nwhen enemy are being attacked.");
	private string text09_2EN = ("Currently : The rate of the gold coin will" + "\nincrease when enemy are being attacked.");
	private string text09_3EN = ("Currently : The rate of the gold coin will" + ("\nincrease dramatically when enemy are" + "\nbeing attacked."));
	private string text10_1EN = ("Currently : Increase the fills speed of" + "\nUltimate Technique Orb.");
	private string text10_2EN = ("Currently : Futher increase the fills speed" + "\nof Ultimate Technique Orb.");
	private string text10_3EN = ("Currently : Fills speed of Ultimate Technique" + "\nOrb increase drastically.");
	private string text11_1EN = ("Currently : You have chance to release" + ("\nMagical Spell automatically while attacking."));
	private string text11_2EN = ("Currently : The rate of auto Magical Spell" + "\nwill increase while attacking.");
	private string text11_3EN = ("Currently : The rate of auto Magical Spell" + "\nwill increase dramatically while attacking.");
	private string text12_1EN = ("Currently : Increase the speed of SP" + "\nrecovery.");
	private string text12_2EN = ("Currently : Futher increase the speed of" + "\nSP recovery.");
	private string text12_3EN = ("Currently : SP recovery speed increase" + "\ndrastically.");
	private string text13_1EN = ("Currently : Increase the distance of Fire" + "\nMagical Spell.");
	/// <summary>
	/// This hint names the magic button, while the matching Chinese text names the Y button.
	/// </summary>
	private string text13_2EN = ("Currently : Able to release Rain of Fire.\n" + "( press and hold the magic button )");
	private string text13_3EN = ("Currently : You can burn your enemy with" + ("\nfire and cause enemy continuing damages."));
	private string text14_1EN = ("Currently : Increase the distance of Ice" + "\nMagical Spell.");
	private string text14_2EN = ("Currently : Able to release Ice Barrier.\n" + "( press and hold the magic button )");
	private string text14_3EN = ("Currently : When Ice Barrier is broken it will" + ("\ncause enemy damages, SP will be reduced" + "\nwhen ice barrier is being attacked."));
	private string text15_1EN = ("Currently  : SP will consume more" + "\nslowly when you use the continuing" + "\nthunder attack.");
	private string text15_2EN = ("Currently  : The consumption of SP will be" + "\nvery slow when you use the continuing" + "\nthunder attack.");
	private string text15_3EN = "Currently  : Increase the power of the\nelectric magic.";
	/// <summary>
	/// Chinese texts with the same skill and level numbering as the English set.
	/// </summary>
	private string text01_1CH = "目前级别 : ????????";
	private string text01_2CH = "目前级别 : ????????";
	private string text01_3CH = "目前级别 : ????????";
	private string text02_1CH = "目前级别 : ????????";
	private string text02_2CH = "目前级别 : ????????";
	private string text02_3CH = "目前级别 : ????????";
	private string text03_1CH = "目前级别 : 蓄力旋风斩的持续时间提升";
	private string text03_2CH = "目前级别 : 蓄力旋风斩的持续时间进一\n步提升";
	private string text03_3CH = "目前级别 : 蓄力旋风斩的持续时间大幅\n提升";
	private string text04_1CH = "目前级别 : ????????";
	private string text04_2CH = "目前级别 : ????????";
	private string text04_3CH = "目前级别 : ????????";
	private string text05_1CH = ("目前级别 : 减少使用翻滚动作的间隔时" + "\n间");
	private string text05_2CH = ("目前级别 : 进一步减少使用翻滚动作的" + "\n间隔时间");
	private string text05_3CH = ("目前级别 : 大幅减少使用翻滚动作的间" + "\n隔时间");
	private string text06_1CH = "目前级别 : 提升敌人可以被终结的几率";
	private string text06_2CH = ("目前级别 : 进一步提升敌人可以被终结" + "\n的几率");
	private string text06_3CH = ("目前级别 : 大幅提升敌人可以被终结的" + "\n几率");
	private string text07_1CH = "目前级别 : ????????";
	private string text07_2CH = "目前级别 : ????????";
	private string text07_3CH = "目前级别 : ????????";
	private string text08_1CH = ("目前级别 : 食物和道具的生命值回复效" + "\n果提升");
	private string text08_2CH = ("目前级别 : 食物和道具的生命值回复效" + "\n果进一步提升");
	private string text08_3CH = ("目前级别 : 食物和道具的生命值回复效" + "\n果大幅提升");
	private string text09_1CH = ("目前级别 : 敌人受到攻击时有一定几率" + "\n掉落额外的金币");
	private string text09_2CH = ("目前级别 : 敌人受到攻击时掉落额外金" + "\n币的几率略微提升");
	private string text09_3CH = ("目前级别 : 敌人受到攻击时掉落额外金" + "\n币的几率大幅提升");
	private string text10_1CH = ("目前级别 : 必杀技的积累速度提升");
	private string text10_2CH = ("目前级别 : 必杀技的积累速度进一步提" + "\n升");
	private string text10_3CH = ("目前级别 : 必杀技的积累速度大幅提升");
	private string text11_1CH = ("目前级别 : 攻击时有一定几率释放魔法");
	private string text11_2CH = ("目前级别 : 攻击时释放魔法的几率提升");
	private string text11_3CH = ("目前级别 : 攻击时释放魔法的几率大幅" + "\n提升");
	private string text12_1CH = ("目前级别 : 精力值的回复速度提升");
	private string text12_2CH = ("目前级别 : 精力值的回复速度进一步提" + "\n升");
	private string text12_3CH = ("目前级别 : 精力值的回复速度大幅提升");
	private string text13_1CH = ("目前级别 : 火焰魔法的攻击距离提升");
	private string text13_2CH = ("目前级别 : 可以释放大范围的火雨" + "\n（按住Y按键）");
	private string text13_3CH = ("目前级别 : 火焰可以点燃敌人，造成持" + "\n续的伤害");
	private string text14_1CH = ("目前级别 : 冰魔法的攻击距离提升");
	private string text14_2CH = ("目前级别 : 可以释放冰霜护体抵御伤害" + "\n（按住Y按键）");
	private string text14_3CH = ("目前级别 : 冰霜护体破碎时会对敌人造" + ("\n成伤害，同时减少冰霜护体受到攻击时" + "\n消耗的精力值"));
	private string text15_1CH = ("目前级别 : 可以释放闪电冲刺" + "\n（同时按方向键＋Y按键）");
	private string text15_2CH = ("目前级别 : 闪电冲刺时持续按住Y按键" + "\n能够释放持续的电击");
	private string text15_3CH = ("目前级别 : 释放持续电击时消耗的精力" + "\n值大幅减少");
	/// <summary>
	/// A single space shown for id 0, so the mesh is left with one blank character in place of the
	/// previous description.
	/// </summary>
	private string text0 = " ";
	/// <summary>
	/// Revealed prefix, reset to empty at the start of every TypeText call.
	/// </summary>
	private string text;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// Font and overrides for each language. Each Vector3 is applied in Start only when its use
	/// flag is true.
	/// </summary>
	public tk2dFontData fontEN;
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
	/// Language code read in Awake. Values other than 0 or 1 match no branch in Start or TypeText,
	/// so no font is set and no string is chosen.
	/// </summary>
	private int language;
	/// <summary>
	/// Fetched only when some override flag is set, which covers every use of it in Start.
	/// </summary>
	private Transform thisTrans;
	/// <summary>
	/// Runs before Start, so language and textMesh are ready when Start picks the font.
	/// </summary>
	public void Awake()
	{
		// A missing Language key means English.
		if (ES2.Exists("Language")) 
			language = ES2.Load<int>("Language"); 
		else 
			language = 0;
		// Expects a tk2dTextMesh on the same GameObject; Start and TypeText use it without
		// checking for null.
		textMesh = (tk2dTextMesh) GetComponent(typeof(tk2dTextMesh));
		if (usePosEN || useScaleEN || usePosCH || useScaleCH) 
			thisTrans = (Transform) GetComponent(typeof(Transform));
	}
	/// <summary>
	/// Applies the language settings once, before the first frame update of this component.
	/// </summary>
	public void Start()
	{
		if (language == 0)
		{
			textMesh.font = fontEN;
			if (usePosEN) 
				thisTrans.localPosition = posEN;
			if (useScaleEN) 
				thisTrans.localScale = scaleEN;
		}
		if (language == 1)
		{
			textMesh.font = fontCH;
			// Tripling compounds the Chinese pace: with letterPause 0.04, each Chinese character
			// waits 0.12 real seconds. Start runs once per component, so the multiplication
			// happens only once.
			letterPause *= 3;
			if (usePosCH) 
				thisTrans.localPosition = posCH;
			if (useScaleCH) 
				thisTrans.localScale = scaleCH;
		}
		// Commit rebuilds the mesh so the font change shows.
		textMesh.Commit();
	}
	public void Update()
	{
	}
	/// <summary>
	/// Coroutine that picks the string for id in the current language, then adds one character per
	/// step. It updates and commits the mesh before each wait, so the full string is visible after
	/// about its length times letterPause real seconds.
	/// </summary>
	public IEnumerator TypeText(int id)
	{
		// Clearing the prefix makes a new call retype from the first character rather than extend
		// the old text.
		text = string.Empty;
		// The id is stored before lookup, so textID reflects the request even when no entry
		// matches.
		textID = id;
		// Only one of the two language blocks can run, since language holds a single value.
		if (language == 0)
		{
			// Each skill has three consecutive ids ending in 01 to 03, from 101 to 103 for skill 1
			// up to 1501 to 1503 for skill 15; 0 maps to text0.
			if (textID == 101) 
				word = text01_1EN;
			else if (textID == 102) 
				word = text01_2EN;
			else if (textID == 103) 
				word = text01_3EN;
			else if (textID == 201) 
				word = text02_1EN;
			else if (textID == 202) 
				word = text02_2EN;
			else if (textID == 203) 
				word = text02_3EN;
			else if (textID == 301) 
				word = text03_1EN;
			else if (textID == 302) 
				word = text03_2EN;
			else if (textID == 303) 
				word = text03_3EN;
			else if (textID == 401) 
				word = text04_1EN;
			else if (textID == 402) 
				word = text04_2EN;
			else if (textID == 403) 
				word = text04_3EN;
			else if (textID == 501) 
				word = text05_1EN;
			else if (textID == 502) 
				word = text05_2EN;
			else if (textID == 503) 
				word = text05_3EN;
			else if (textID == 601) 
				word = text06_1EN;
			else if (textID == 602) 
				word = text06_2EN;
			else if (textID == 603) 
				word = text06_3EN;
			else if (textID == 701) 
				word = text07_1EN;
			else if (textID == 702) 
				word = text07_2EN;
			else if (textID == 703) 
				word = text07_3EN;
			else if (textID == 801) 
				word = text08_1EN;
			else if (textID == 802) 
				word = text08_2EN;
			else if (textID == 803) 
				word = text08_3EN;
			else if (textID == 901) 
				word = text09_1EN;
			else if (textID == 902) 
				word = text09_2EN;
			else if (textID == 903) 
				word = text09_3EN;
			else if (textID == 1001) 
				word = text10_1EN;
			else if (textID == 1002) 
				word = text10_2EN;
			else if (textID == 1003) 
				word = text10_3EN;
			else if (textID == 1101) 
				word = text11_1EN;
			else if (textID == 1102) 
				word = text11_2EN;
			else if (textID == 1103) 
				word = text11_3EN;
			else if (textID == 1201) 
				word = text12_1EN;
			else if (textID == 1202) 
				word = text12_2EN;
			else if (textID == 1203) 
				word = text12_3EN;
			else if (textID == 1301) 
				word = text13_1EN;
			else if (textID == 1302) 
				word = text13_2EN;
			else if (textID == 1303) 
				word = text13_3EN;
			else if (textID == 1401) 
				word = text14_1EN;
			else if (textID == 1402) 
				word = text14_2EN;
			else if (textID == 1403) 
				word = text14_3EN;
			else if (textID == 1501) 
				word = text15_1EN;
			else if (textID == 1502) 
				word = text15_2EN;
			else if (textID == 1503) 
				word = text15_3EN;
			else if (textID == 0) 
				word = text0;
		}
		// Same id layout as the English chain, reading the Chinese texts instead.
		if (language == 1)
		{
			if (textID == 101) 
				word = text01_1CH;
			else if (textID == 102) 
				word = text01_2CH;
			else if (textID == 103) 
				word = text01_3CH;
			else if (textID == 201) 
				word = text02_1CH;
			else if (textID == 202) 
				word = text02_2CH;
			else if (textID == 203) 
				word = text02_3CH;
			else if (textID == 301) 
				word = text03_1CH;
			else if (textID == 302) 
				word = text03_2CH;
			else if (textID == 303) 
				word = text03_3CH;
			else if (textID == 401) 
				word = text04_1CH;
			else if (textID == 402) 
				word = text04_2CH;
			else if (textID == 403) 
				word = text04_3CH;
			else if (textID == 501) 
				word = text05_1CH;
			else if (textID == 502) 
				word = text05_2CH;
			else if (textID == 503) 
				word = text05_3CH;
			else if (textID == 601) 
				word = text06_1CH;
			else if (textID == 602) 
				word = text06_2CH;
			else if (textID == 603) 
				word = text06_3CH;
			else if (textID == 701) 
				word = text07_1CH;
			else if (textID == 702) 
				word = text07_2CH;
			else if (textID == 703) 
				word = text07_3CH;
			else if (textID == 801) 
				word = text08_1CH;
			else if (textID == 802) 
				word = text08_2CH;
			else if (textID == 803) 
				word = text08_3CH;
			else if (textID == 901) 
				word = text09_1CH;
			else if (textID == 902) 
				word = text09_2CH;
			else if (textID == 903) 
				word = text09_3CH;
			else if (textID == 1001) 
				word = text10_1CH;
			else if (textID == 1002) 
				word = text10_2CH;
			else if (textID == 1003) 
				word = text10_3CH;
			else if (textID == 1101) 
				word = text11_1CH;
			else if (textID == 1102) 
				word = text11_2CH;
			else if (textID == 1103) 
				word = text11_3CH;
			else if (textID == 1201) 
				word = text12_1CH;
			else if (textID == 1202) 
				word = text12_2CH;
			else if (textID == 1203) 
				word = text12_3CH;
			else if (textID == 1301) 
				word = text13_1CH;
			else if (textID == 1302) 
				word = text13_2CH;
			else if (textID == 1303) 
				word = text13_3CH;
			else if (textID == 1401) 
				word = text14_1CH;
			else if (textID == 1402) 
				word = text14_2CH;
			else if (textID == 1403) 
				word = text14_3CH;
			else if (textID == 1501) 
				word = text15_1CH;
			else if (textID == 1502) 
				word = text15_2CH;
			else if (textID == 1503) 
				word = text15_3CH;
			else if (textID == 0) 
				word = text0;
		}
		// The counter runs over the characters of word, from 0 to L-1.
		int i = 0;
		// The loop reads a char array taken from word.
		char[] chars = word.ToCharArray();
		// L fixes the number of steps: id 0 gives word " ", so L is 1, and the loop commits once
		// and waits once.
		int L = chars.Length;
		while (i < L)
		{
			// Builds a new string on each step, so after step i the mesh shows the first i+1
			// characters.
			text = text + chars[i];
			textMesh.text = text;
			// Committing on every step renders each partial string before the wait; without it the
			// mesh would not show the growing text.
			textMesh.Commit();
			// WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the real
			// gap at letterPause. At timeScale 0.5 and letterPause 0.04, the wait is 0.02 scaled
			// seconds, which takes 0.04 real seconds.
			yield return new WaitForSeconds(letterPause * Time.timeScale);
			// The coroutine ends after the last character's wait, leaving the full string on the
			// mesh.
			i++;
		}
	}
}
