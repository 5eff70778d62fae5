/*
 * Types a localized level title into a tk2dTextMesh one character at a time. Awake reads the saved
 * Language value (0 if missing) and the text mesh, and also the Transform when any override flag
 * is set. Start applies the font and the optional position and scale for language 0 or 1, and
 * halves letterPause for 1. TypeText, run as a coroutine, picks the title for an id in the current
 * language and reveals it, waiting once per character for language 0 and twice for language 1.
 */
using UnityEngine;

[System.Serializable]
public class TypeLevelName : MonoBehaviour
{
	/// <summary>
	/// Gap between characters; Start halves it for language 1, but TypeText waits twice per
	/// character there, so the per-character gap matches language 0.
	/// </summary>
	public float letterPause;

	/// <summary>
	/// Title being typed; it keeps its old value when the id has no entry.
	/// </summary>
	private string word;

	/// <summary>
	/// Replaced by each TypeText call with the requested id.
	/// </summary>
	public int textID;

	/// <summary>
	/// Language 0 titles, one per id; private and unserialized, so the constructor values are the
	/// ones used.
	/// </summary>
	private string text01EN;

	private string text02EN;

	private string text03EN;

	private string text04EN;

	private string text05EN;

	private string text06EN;

	private string text07EN;

	private string text08EN;

	private string text09EN;

	private string text10EN;

	private string text11EN;

	private string text12EN;

	private string text13EN;

	private string text14EN;

	private string text15EN;

	private string text16EN;

	private string text17EN;

	private string text18EN;

	private string text19EN;

	private string text20EN;

	private string text21EN;

	private string text22EN;

	private string text23EN;

	private string text24EN;

	private string text25EN;

	private string text26EN;

	private string text27EN;

	private string text28EN;

	private string text29EN;

	private string text30EN;

	private string text31EN;

	private string text32EN;

	private string text33EN;

	private string text34EN;

	private string text35EN;

	private string text36EN;

	private string text37EN;

	private string text38EN;

	private string text39EN;

	private string text40EN;

	private string text41EN;

	private string text42EN;

	private string text1001EN;

	private string text1002EN;

	private string text1003EN;

	private string text1004EN;

	/// <summary>
	/// Language 1 titles for the same ids; the same ids hold a single space as in the language 0
	/// table.
	/// </summary>
	private string text01CH;

	private string text02CH;

	private string text03CH;

	private string text04CH;

	private string text05CH;

	private string text06CH;

	private string text07CH;

	private string text08CH;

	private string text09CH;

	private string text10CH;

	private string text11CH;

	private string text12CH;

	private string text13CH;

	private string text14CH;

	private string text15CH;

	private string text16CH;

	private string text17CH;

	private string text18CH;

	private string text19CH;

	private string text20CH;

	private string text21CH;

	private string text22CH;

	private string text23CH;

	private string text24CH;

	private string text25CH;

	private string text26CH;

	private string text27CH;

	private string text28CH;

	private string text29CH;

	private string text30CH;

	private string text31CH;

	private string text32CH;

	private string text33CH;

	private string text34CH;

	private string text35CH;

	private string text36CH;

	private string text37CH;

	private string text38CH;

	private string text39CH;

	private string text40CH;

	private string text41CH;

	private string text42CH;

	private string text1001CH;

	private string text1002CH;

	private string text1003CH;

	private string text1004CH;

	/// <summary>
	/// Prefix built so far; cleared at the start of every TypeText call.
	/// </summary>
	private string text;

	private tk2dTextMesh textMesh;

	/// <summary>
	/// Language 0 font and layout, each override applied only when its flag is set.
	/// </summary>
	public tk2dFontData fontEN;

	public bool usePosEN;

	public Vector3 posEN;

	public bool useScaleEN;

	public Vector3 scaleEN;

	/// <summary>
	/// Language 1 font and layout, applied the same way.
	/// </summary>
	public tk2dFontData fontCH;

	public bool usePosCH;

	public Vector3 posCH;

	public bool useScaleCH;

	public Vector3 scaleCH;

	/// <summary>
	/// 0 or 1 from the Language key; any other value matches neither branch in Start or TypeText.
	/// </summary>
	private int language;

	/// <summary>
	/// Looked up only if some override flag is on; Start touches it only under those flags.
	/// </summary>
	private Transform thisTrans;

	/// <summary>
	/// Fills both title tables before Awake runs; ids 1001 to 1004 share one title per language, so
	/// they type identically.
	/// </summary>
	public TypeLevelName()
	{
		textID = -1;
		text01EN = "The Beginning";
		// A single space types as one step with one wait for language 0, or two waits for language
		// 1.
		text02EN = " ";
		text03EN = " ";
		text04EN = " ";
		text05EN = " ";
		text06EN = " ";
		text07EN = "Screaming Forest";
		text08EN = " ";
		text09EN = " ";
		text10EN = "Savage Cave";
		text11EN = " ";
		text12EN = " ";
		text13EN = " ";
		text14EN = " ";
		text15EN = "Sharp Teeth Bay";
		text16EN = " ";
		text17EN = " ";
		text18EN = "Queen's Path";
		text19EN = " ";
		text20EN = " ";
		text21EN = "Electric Trap";
		text22EN = " ";
		text23EN = " ";
		text24EN = " ";
		text25EN = "White Mirror";
		text26EN = " ";
		text27EN = " ";
		text28EN = " ";
		text29EN = "House Of Terror";
		text30EN = " ";
		text31EN = " ";
		text32EN = " ";
		text33EN = "Argot Tomb";
		text34EN = " ";
		text35EN = " ";
		text36EN = " ";
		text37EN = "Warhammer And Sails";
		text38EN = " ";
		text39EN = " ";
		text40EN = " ";
		text41EN = "Blue Hole";
		text42EN = " ";
		text1001EN = "Traveling Merchant Tent";
		text1002EN = "Traveling Merchant Tent";
		text1003EN = "Traveling Merchant Tent";
		text1004EN = "Traveling Merchant Tent";
		text01CH = "启程之日";
		text02CH = " ";
		text03CH = " ";
		text04CH = " ";
		text05CH = " ";
		text06CH = " ";
		text07CH = "吼叫之森";
		text08CH = " ";
		text09CH = " ";
		text10CH = "野蛮洞穴";
		text11CH = " ";
		text12CH = " ";
		text13CH = " ";
		text14CH = " ";
		text15CH = "尖牙湾";
		text16CH = " ";
		text17CH = " ";
		text18CH = "女王小径";
		text19CH = " ";
		text20CH = " ";
		text21CH = "电气陷阱";
		text22CH = " ";
		text23CH = " ";
		text24CH = " ";
		text25CH = "洁白之镜";
		text26CH = " ";
		text27CH = " ";
		text28CH = " ";
		text29CH = "颤栗之屋";
		text30CH = " ";
		text31CH = " ";
		text32CH = " ";
		text33CH = "暗语墓穴";
		text34CH = " ";
		text35CH = " ";
		text36CH = " ";
		text37CH = "战锤与风帆";
		text38CH = " ";
		text39CH = " ";
		text40CH = " ";
		text41CH = "蔚蓝深渊";
		text42CH = " ";
		text1001CH = "旅行商人的杂货铺";
		text1002CH = "旅行商人的杂货铺";
		text1003CH = "旅行商人的杂货铺";
		text1004CH = "旅行商人的杂货铺";
	}

	public virtual void OnDestroy()
	{
		// Clears only fontCH; the other fields keep their references.
		fontCH = null;
	}

	public virtual void Awake()
	{
		// A missing Language key counts as 0.
		language = ((!ES2.Exists("Language")) ? 0 : ES2.Load<int>("Language"));
		textMesh = (tk2dTextMesh)GetComponent(typeof(tk2dTextMesh));
		// The Transform is needed only for position or scale overrides.
		if (usePosEN || useScaleEN || usePosCH || useScaleCH)
		{
			thisTrans = (Transform)GetComponent(typeof(Transform));
		}
	}

	public virtual void Start()
	{
		// Separate ifs for 0 and 1, so other language values skip both layouts.
		if (language == 0)
		{
			textMesh.font = fontEN;
			if (usePosEN)
			{
				thisTrans.localPosition = posEN;
			}
			if (useScaleEN)
			{
				thisTrans.localScale = scaleEN;
			}
		}
		if (language == 1)
		{
			textMesh.font = fontCH;
			// Halved once; with letterPause 0.1 it becomes 0.05, and the two waits per character
			// in TypeText add back up to 0.1.
			letterPause *= 0.5f;
			if (usePosCH)
			{
				thisTrans.localPosition = posCH;
			}
			if (useScaleCH)
			{
				thisTrans.localScale = scaleCH;
			}
		}
		// Commit rebuilds the tk2d mesh so the font and layout take effect.
		textMesh.Commit();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Only waits between characters when run through StartCoroutine. The id is matched by a chain
	/// of tests per language. An unlisted id keeps the previous title in word, and before any
	/// listed id has been typed, word is null.
	/// </summary>
	public virtual System.Collections.IEnumerator TypeText(int id)
	{
		// Clears the old title so typing restarts from empty.
		text = string.Empty;
		textID = id;
		// Language 0 lookup over ids 1 to 42 and 1001 to 1004.
		if (language == 0)
		{
			if (textID == 1)
			{
				word = text01EN;
			}
			else if (textID == 2)
			{
				word = text02EN;
			}
			else if (textID == 3)
			{
				word = text03EN;
			}
			else if (textID == 4)
			{
				word = text04EN;
			}
			else if (textID == 5)
			{
				word = text05EN;
			}
			else if (textID == 6)
			{
				word = text06EN;
			}
			else if (textID == 7)
			{
				word = text07EN;
			}
			else if (textID == 8)
			{
				word = text08EN;
			}
			else if (textID == 9)
			{
				word = text09EN;
			}
			else if (textID == 10)
			{
				word = text10EN;
			}
			else if (textID == 11)
			{
				word = text11EN;
			}
			else if (textID == 12)
			{
				word = text12EN;
			}
			else if (textID == 13)
			{
				word = text13EN;
			}
			else if (textID == 14)
			{
				word = text14EN;
			}
			else if (textID == 15)
			{
				word = text15EN;
			}
			else if (textID == 16)
			{
				word = text16EN;
			}
			else if (textID == 17)
			{
				word = text17EN;
			}
			else if (textID == 18)
			{
				word = text18EN;
			}
			else if (textID == 19)
			{
				word = text19EN;
			}
			else if (textID == 20)
			{
				word = text20EN;
			}
			else if (textID == 21)
			{
				word = text21EN;
			}
			else if (textID == 22)
			{
				word = text22EN;
			}
			else if (textID == 23)
			{
				word = text23EN;
			}
			else if (textID == 24)
			{
				word = text24EN;
			}
			else if (textID == 25)
			{
				word = text25EN;
			}
			else if (textID == 26)
			{
				word = text26EN;
			}
			else if (textID == 27)
			{
				word = text27EN;
			}
			else if (textID == 28)
			{
				word = text28EN;
			}
			else if (textID == 29)
			{
				word = text29EN;
			}
			else if (textID == 30)
			{
				word = text30EN;
			}
			else if (textID == 31)
			{
				word = text31EN;
			}
			else if (textID == 32)
			{
				word = text32EN;
			}
			else if (textID == 33)
			{
				word = text33EN;
			}
			else if (textID == 34)
			{
				word = text34EN;
			}
			else if (textID == 35)
			{
				word = text35EN;
			}
			else if (textID == 36)
			{
				word = text36EN;
			}
			else if (textID == 37)
			{
				word = text37EN;
			}
			else if (textID == 38)
			{
				word = text38EN;
			}
			else if (textID == 39)
			{
				word = text39EN;
			}
			else if (textID == 40)
			{
				word = text40EN;
			}
			else if (textID == 41)
			{
				word = text41EN;
			}
			else if (textID == 42)
			{
				word = text42EN;
			}
			else if (textID == 1001)
			{
				word = text1001EN;
			}
			else if (textID == 1002)
			{
				word = text1002EN;
			}
			else if (textID == 1003)
			{
				word = text1003EN;
			}
			else if (textID == 1004)
			{
				word = text1004EN;
			}
		}
		// Language 1 lookup over the same ids.
		if (language == 1)
		{
			if (textID == 1)
			{
				word = text01CH;
			}
			else if (textID == 2)
			{
				word = text02CH;
			}
			else if (textID == 3)
			{
				word = text03CH;
			}
			else if (textID == 4)
			{
				word = text04CH;
			}
			else if (textID == 5)
			{
				word = text05CH;
			}
			else if (textID == 6)
			{
				word = text06CH;
			}
			else if (textID == 7)
			{
				word = text07CH;
			}
			else if (textID == 8)
			{
				word = text08CH;
			}
			else if (textID == 9)
			{
				word = text09CH;
			}
			else if (textID == 10)
			{
				word = text10CH;
			}
			else if (textID == 11)
			{
				word = text11CH;
			}
			else if (textID == 12)
			{
				word = text12CH;
			}
			else if (textID == 13)
			{
				word = text13CH;
			}
			else if (textID == 14)
			{
				word = text14CH;
			}
			else if (textID == 15)
			{
				word = text15CH;
			}
			else if (textID == 16)
			{
				word = text16CH;
			}
			else if (textID == 17)
			{
				word = text17CH;
			}
			else if (textID == 18)
			{
				word = text18CH;
			}
			else if (textID == 19)
			{
				word = text19CH;
			}
			else if (textID == 20)
			{
				word = text20CH;
			}
			else if (textID == 21)
			{
				word = text21CH;
			}
			else if (textID == 22)
			{
				word = text22CH;
			}
			else if (textID == 23)
			{
				word = text23CH;
			}
			else if (textID == 24)
			{
				word = text24CH;
			}
			else if (textID == 25)
			{
				word = text25CH;
			}
			else if (textID == 26)
			{
				word = text26CH;
			}
			else if (textID == 27)
			{
				word = text27CH;
			}
			else if (textID == 28)
			{
				word = text28CH;
			}
			else if (textID == 29)
			{
				word = text29CH;
			}
			else if (textID == 30)
			{
				word = text30CH;
			}
			else if (textID == 31)
			{
				word = text31CH;
			}
			else if (textID == 32)
			{
				word = text32CH;
			}
			else if (textID == 33)
			{
				word = text33CH;
			}
			else if (textID == 34)
			{
				word = text34CH;
			}
			else if (textID == 35)
			{
				word = text35CH;
			}
			else if (textID == 36)
			{
				word = text36CH;
			}
			else if (textID == 37)
			{
				word = text37CH;
			}
			else if (textID == 38)
			{
				word = text38CH;
			}
			else if (textID == 39)
			{
				word = text39CH;
			}
			else if (textID == 40)
			{
				word = text40CH;
			}
			else if (textID == 41)
			{
				word = text41CH;
			}
			else if (textID == 42)
			{
				word = text42CH;
			}
			else if (textID == 1001)
			{
				word = text1001CH;
			}
			else if (textID == 1002)
			{
				word = text1002CH;
			}
			else if (textID == 1003)
			{
				word = text1003CH;
			}
			else if (textID == 1004)
			{
				word = text1004CH;
			}
		}
		int i = 0;
		// Each space counts as a step; these titles have no line breaks.
		char[] array = word.ToCharArray();
		int length = array.Length;
		while (i < length)
		{
			// After k steps the mesh shows the first k characters, committed at once.
			text = text + array[i];
			textMesh.text = text;
			textMesh.Commit();
			// Language 0 waits once per character; multiplying by timeScale keeps the real gap at
			// letterPause, because WaitForSeconds counts scaled time.
			if (language == 0)
			{
				yield return new WaitForSeconds(letterPause * Time.timeScale);
			}
			if (language == 1)
			{
				// The second wait doubles the halved pause back to the original gap; since each
				// yield resumes no sooner than the next frame, every language 1 character takes at
				// least two frames.
				yield return new WaitForSeconds(letterPause * Time.timeScale);
				yield return new WaitForSeconds(letterPause * Time.timeScale);
			}
			i++;
		}
	}

	public virtual void Main()
	{
	}
}
