/*
 * Types a short pet description onto a tk2d text mesh one character at a time, in English or
 * Chinese. Awake reads the saved language code (0 English, 1 Chinese, 0 when none is saved) and
 * caches the mesh. Start then sets the matching font and any position and scale overrides. A
 * caller runs TypeText(id) as a coroutine to reveal the string for that pet id. The language read
 * once in Awake drives both the font chosen in Start and the string table TypeText reads, so they
 * match.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TypePetsInfo : MonoBehaviour
{
	/// <summary>
	/// Real seconds between typed characters. TypeText multiplies it by Time.timeScale before the
	/// scaled WaitForSeconds, so the pace holds when the game is slowed, and Chinese text waits it
	/// twice per character.
	/// </summary>
	public float letterPause;
	/// <summary>
	/// Full string chosen by the latest TypeText call; an id with no entry leaves the previous
	/// string in place.
	/// </summary>
	private string word;
	/// <summary>
	/// Id of the most recent TypeText call, -1 before the first one.
	/// </summary>
	public int textID = -1;
	/// <summary>
	/// English descriptions selected by number in TypeText; ids 1 to 7 and 9 to 15 have entries,
	/// and 8 has none.
	/// </summary>
	private string text01EN = ("Although he always has a bad face" + (",\nit reminds people of his puppy."));
	private string text02EN = "Have you seen slime with three eyes?";
	private string text03EN = ("You want to see the real face under" + "\nits mask.");
	private string text04EN = ("Don\'t be deceived by her pink face" + (",\nShe\'s a real hard nut."));
	private string text05EN = ("Even if it had become a dead bone" + (",\nthe puppy remained loyal."));
	private string text06EN = "Nobody knows where this guy came from.";
	private string text07EN = ("He\'s very shy" + (", Let\'s play with him" + "\nmore."));
	private string text09EN = ("To tame this creature would actually" + "\ncost a lot.");
	private string text10EN = ("Want to feel the cooing of chickens" + "\n24 hours a day?");
	private string text11EN = ("Look at it" + (", It\u0027s almost full of big" + "\neyes."));
	private string text12EN = ("It will be a great honor for you to" + "\nbe friends with a tree spirit.");
	private string text13EN = ("He always has a dissatisfied face" + "\nbecause of its distinctive color.");
	private string text14EN = ("No one can resist the horrible" + "\nsmell of this fellow");
	private string text15EN = ("Please try not to touch him" + "\nwhile playing with him");
	/// <summary>
	/// Chinese descriptions, matched to the English ones by the same number.
	/// </summary>
	private string text01CH = ("虽然它总是顶着一张臭脸，但是却能让" + "\n人想起自家的某个调皮小捣蛋.");
	private string text02CH = ("人们常说烂泥扶不上墙，但是一定不是" + "\n在说臭臭泥先生.");
	private string text03CH = ("这种来自其他大陆的奇异生物总是表现" + "\n的神神叨叨，你很想一窥其面具下的尊荣.");
	private string text04CH = ("不要被她那粉红色的外表欺骗，她其实" + "\n是个十足的\'\'硬\'\'茬.");
	private string text05CH = ("就算已经成为了枯骨，这只小狗的忠诚" + "\n依然令人肃然起敬.");
	private string text06CH = ("没人知道黑仔从哪里来" + ("，但是人人都知" + "\n道它对未知的好奇与热情会成为可靠的" + "\n伙伴."));
	private string text07CH = ("布奇是一只奇特的松鼠" + ("，以至于它羞于" + "\n见人，看看它的样子就知道了."));
	private string text09CH = ("要驯服这种生物其实要付出很大的代价" + ("，" + "\n你屁股上牙印就是很好的例子，敌人也是."));
	private string text10CH = ("或许看久了会觉得它很可爱" + ("，但它每天" + "\n24小时的咕咕声依然让你烦躁不已."));
	private string text11CH = ("啊" + ("......" + "看它那几乎占据了全身的大眼睛."));
	private string text12CH = ("相信我" + ("，能和一只树精成为朋友将会是" + "\n你莫大的荣幸."));
	private string text13CH = ("呱太总是不满意" + ("，因为它那与众不同的" + "\n颜色" + ("，除此之外" + "，它还是十分可爱的.")));
	private string text14CH = ("没人能忍得住这家伙散发的恐怖气味" + ("，" + "\n但是其温顺的性格倒是很适合当做宠物."));
	private string text15CH = "你的存在总让我觉得“芒刺在背” ! 哈 !";
	/// <summary>
	/// Prefix revealed so far, restarted from empty on every TypeText call.
	/// </summary>
	private string text;
	private tk2dTextMesh textMesh;
	public tk2dFontData fontEN;
	/// <summary>
	/// Each use flag gates its vector in Start; when all four flags are false the Transform is
	/// never fetched or touched.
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
	/// 0 selects English and 1 Chinese; any other saved value matches neither branch, so no font,
	/// override or string is applied.
	/// </summary>
	private int language;
	private Transform thisTrans;
	public void Awake()
	{
		// A missing Language key falls back to English.
		if (ES2.Exists("Language")) 
			language = ES2.Load<int>("Language"); 
		else 
			language = 0;
		textMesh = (tk2dTextMesh) GetComponent(typeof(tk2dTextMesh));
		// The Transform is fetched only when some override flag is set, which covers every read of
		// thisTrans in Start.
		if (usePosEN || useScaleEN || usePosCH || useScaleCH) 
			thisTrans = (Transform) GetComponent(typeof(Transform));
	}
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
			if (usePosCH) 
				thisTrans.localPosition = posCH;
			if (useScaleCH) 
				thisTrans.localScale = scaleCH;
		}
		// Commit rebuilds the mesh so the newly assigned font takes effect.
		textMesh.Commit();
	}
	public void Update()
	{
	}
	public IEnumerator TypeText(int id)
	{
		text = string.Empty;
		textID = id;
		if (language == 0)
		{
			if (textID == 1) 
				word = text01EN;
			else if (textID == 2) 
				word = text02EN;
			else if (textID == 3) 
				word = text03EN;
			else if (textID == 4) 
				word = text04EN;
			else if (textID == 5) 
				word = text05EN;
			else if (textID == 6) 
				word = text06EN;
			else if (textID == 7) 
				word = text07EN;
			else if (textID == 9) 
				word = text09EN;
			else if (textID == 10) 
				word = text10EN;
			else if (textID == 11) 
				word = text11EN;
			else if (textID == 12) 
				word = text12EN;
			else if (textID == 13) 
				word = text13EN;
			else if (textID == 14) 
				word = text14EN;
			else if (textID == 15) 
				word = text15EN;
		}
		if (language == 1)
		{
			if (textID == 1) 
				word = text01CH;
			else if (textID == 2) 
				word = text02CH;
			else if (textID == 3) 
				word = text03CH;
			else if (textID == 4) 
				word = text04CH;
			else if (textID == 5) 
				word = text05CH;
			else if (textID == 6) 
				word = text06CH;
			else if (textID == 7) 
				word = text07CH;
			else if (textID == 9) 
				word = text09CH;
			else if (textID == 10) 
				word = text10CH;
			else if (textID == 11) 
				word = text11CH;
			else if (textID == 12) 
				word = text12CH;
			else if (textID == 13) 
				word = text13CH;
			else if (textID == 14) 
				word = text14CH;
			else if (textID == 15) 
				word = text15CH;
		}
		int i = 0;
		// The character count sets the number of steps: the 36-character id 2 English line gives
		// 36 commits and 36 waits.
		char[] chars = word.ToCharArray();
		int L = chars.Length;
		while (i < L)
		{
			text = text + chars[i];
			textMesh.text = text;
			textMesh.Commit();
			if (language == 0)
			{
				// WaitForSeconds counts scaled time: with letterPause 0.05 and timeScale 0.5, the
				// wait is 0.025 scaled seconds, which takes 0.05 real seconds.
				yield return new WaitForSeconds(letterPause * Time.timeScale);
			}
			if (language == 1)
			{
				// Two waits per Chinese character double the pace gap, so letterPause 0.05 gives
				// 0.1 real seconds per character.
				yield return new WaitForSeconds(letterPause * Time.timeScale);
				yield return new WaitForSeconds(letterPause * Time.timeScale);
			}
			i++;
		}
	}
}
