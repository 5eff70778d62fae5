/*
 * Types a localized level description into a tk2dTextMesh one character at a time. Awake reads the
 * saved Language value (0 when absent) and caches the text mesh, plus the Transform when any
 * position or scale override is enabled. Start then applies the font and optional layout for
 * language 0 or 1, and for 1 it also triples letterPause. TypeText, run as a coroutine, picks the
 * string for an id from the constructor's tables for the current language and reveals it with a
 * wait after each character. Ids 1 to 42 and 1001 to 1004 have entries, and many of them are a
 * single space.
 */
using UnityEngine;

[System.Serializable]
public class TypeLevelInfo : MonoBehaviour
{
	/// <summary>
	/// Real seconds between characters, set in the inspector; Start triples it for language 1, so
	/// 0.04 becomes 0.12.
	/// </summary>
	public float letterPause;

	/// <summary>
	/// String being typed; an id with no entry leaves it holding the previous string.
	/// </summary>
	private string word;

	/// <summary>
	/// Overwritten by each TypeText call, so it holds the id last asked for.
	/// </summary>
	public int textID;

	/// <summary>
	/// Language 0 table, one field per id; these are private and not serialized, so their values
	/// come from the constructor, not from scene data.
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
	/// Language 1 table with the same ids; the same ids hold a single space as in the language 0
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
	/// Prefix shown so far; TypeText clears it, then grows it by one character per step.
	/// </summary>
	private string text;

	private tk2dTextMesh textMesh;

	/// <summary>
	/// Language 0 layout: the font, plus localPosition and localScale that Start applies only when
	/// the matching use flag is set.
	/// </summary>
	public tk2dFontData fontEN;

	public bool usePosEN;

	public Vector3 posEN;

	public bool useScaleEN;

	public Vector3 scaleEN;

	/// <summary>
	/// Language 1 layout, applied the same way as the language 0 fields.
	/// </summary>
	public tk2dFontData fontCH;

	public bool usePosCH;

	public Vector3 posCH;

	public bool useScaleCH;

	public Vector3 scaleCH;

	/// <summary>
	/// 0 or 1 from the Language save key; any other value leaves Start doing only Commit and makes
	/// TypeText select no string.
	/// </summary>
	private int language;

	/// <summary>
	/// Fetched only when some use flag is set, and Start reads it only under those same flags.
	/// </summary>
	private Transform thisTrans;

	/// <summary>
	/// Fills both tables; the constructor runs before Awake, so the strings are in place before any
	/// TypeText call.
	/// </summary>
	public TypeLevelInfo()
	{
		textID = -1;
		// Each \n breaks the line on the mesh and also counts as one typed character with its own
		// pause.
		text01EN = "The power of evil swept the joyful\ncelebration and princess is taken away,\ngotta get out of bed now! ";
		// A lone space still takes one step: TypeText shows the space, waits once, then ends.
		text02EN = " ";
		text03EN = " ";
		text04EN = " ";
		text05EN = " ";
		text06EN = " ";
		text07EN = "Rumor has it there's deep roaring sound\ncoming from the deepest forest, this is\nalso the playground where a bunch of\ngreen monster party all night long.";
		text08EN = " ";
		text09EN = " ";
		text10EN = "Congratulations! You're at the right place\nif you like to kick goblins' ass! But I'd\nsuggest you run for your life if you think\nthis is a place with fun times.";
		text11EN = " ";
		text12EN = " ";
		text13EN = " ";
		text14EN = " ";
		text15EN = "Be your highest alert when you passing\nthrough the gurgling streams and be aware\nof those sharp teeth immersed in the water\nunless you like to lose some weight!";
		text16EN = " ";
		text17EN = " ";
		text18EN = "Loyal knights who devoted to their lovely\nlady would pass this path, often they\nwould get the ''treatment'' by the locals.....";
		text19EN = " ";
		text20EN = " ";
		text21EN = "I always want to become a scientist\ntill I was shot in the knee.";
		text22EN = " ";
		text23EN = " ";
		text24EN = " ";
		text25EN = "The severe bleek from the north can even\nfreeze the air, there's no Santa Claus and\nI suggest you to bring more warm wool socks.";
		text26EN = " ";
		text27EN = " ";
		text28EN = " ";
		text29EN = "You'd hear the laughter but you can't be\nsure where is from, you see the toilet\nfloating in the mid air and yes you're not\ncrazy but soon.....";
		text30EN = " ";
		text31EN = " ";
		text32EN = " ";
		text33EN = "Sometimes when you hear the terrified\ngroaning from below, do not question\nyourself and it's not your stomach growling!";
		text34EN = " ";
		text35EN = " ";
		text36EN = " ";
		text37EN = "Ever want to be a great pirate in your\nchild hood? Now it's your chance and the\ncrew members are not trying to kill you......";
		text38EN = " ";
		text39EN = " ";
		text40EN = " ";
		text41EN = "All you need to do is jump, you will find\nthis place is paradise of seafood! But I\nhope you're not allergic.....";
		text42EN = " ";
		text1001EN = "You must be insane to come to this\nshitty place to shop......";
		text1002EN = "I hope those damn mokeys won’t steal\nmy bananas anymore!";
		text1003EN = "Trust me you will need more stuff than\nwool socks.";
		text1004EN = "I swear my merchandise are definitely\nnot funerary gift, at least most of it .....";
		// These characters each fit one UTF-16 unit, so ToCharArray gives one step per visible
		// glyph.
		text01CH = "邪恶的力量席卷了欢乐的庆典, 还夺走了\n美丽的公主, 没有理由继续赖床了 !";
		text02CH = " ";
		text03CH = " ";
		text04CH = " ";
		text05CH = " ";
		text06CH = " ";
		text07CH = "传说在茂密的森林深处时常传出阵阵低吼, \n同时这里也是那群绿色的小混蛋们狂欢的\n野蛮之地.";
		text08CH = " ";
		text09CH = " ";
		text10CH = "想要踢哥布林的屁股? 恭喜你来对地方了!、\n但如果只是闲逛的话, 建议你最好立刻调\n头, 马上!";
		text11CH = " ";
		text12CH = " ";
		text13CH = " ";
		text14CH = " ";
		text15CH = "路过森林中的潺潺溪水时, 千万要小心潜\n伏在其中的尖牙利齿, ''减肥爱好者''除外.";
		text16CH = " ";
		text17CH = " ";
		text18CH = "向美丽的女王献上忠诚的骑士们有时会路\n过此地, 通常他们也同样会受到当地主人\n的''热情款待''.";
		text19CH = " ";
		text20CH = " ";
		text21CH = "我一直都想成为一个科学家, 直到我的膝\n盖中了一箭.";
		text22CH = " ";
		text23CH = " ";
		text24CH = " ";
		text25CH = "这片寒冷刺骨的北方寒地刮起的风甚至能\n冻结空气, 这里没有圣诞老人, 建议你最\n好多带上几双毛绒袜子.";
		text26CH = " ";
		text27CH = " ";
		text28CH = " ";
		text29CH = "你听到不知从何处传来的嬉笑声, 你看到\n马桶盘旋在半空中 ... 是的, 你没有疯 ... \n但是快了 .....";
		text30CH = " ";
		text31CH = " ";
		text32CH = " ";
		text33CH = "某些时候, 当你听到从下面传来了可怕的\n呻吟声, 请不要怀疑, 绝不是你的肚子又\n饿了.";
		text34CH = " ";
		text35CH = " ";
		text36CH = " ";
		text37CH = "小时候幻想过成为一个伟大的海盗吗? 现\n在你的机会来了! 前提是你没有遭到船员\n们的追杀的话 .....";
		text38CH = " ";
		text39CH = " ";
		text40CH = " ";
		text41CH = "只要纵身一跃, 你就会发现这里简直是海\n产的天堂! 希望你不会对海鲜过敏! ";
		text42CH = " ";
		text1001CH = "你一定是疯了才会来这样一个鸟不生蛋的\n地方买东西.";
		text1002CH = "你们这些讨厌的猴子, 离我的香蕉远一\n点！";
		text1003CH = "相信我, 除了棉袜子以外, 你还需要更\n多东西......";
		text1004CH = "我发誓我卖的东西绝对不是陪葬品！好吧,\n至少大部分不是......";
	}

	/// <summary>
	/// Clears only fontCH; the other references stay set.
	/// </summary>
	public virtual void OnDestroy()
	{
		fontCH = null;
	}

	public virtual void Awake()
	{
		// A missing Language key counts as 0.
		language = ((!ES2.Exists("Language")) ? 0 : ES2.Load<int>("Language"));
		textMesh = (tk2dTextMesh)GetComponent(typeof(tk2dTextMesh));
		// Transform is looked up only if some override will need it.
		if (usePosEN || useScaleEN || usePosCH || useScaleCH)
		{
			thisTrans = (Transform)GetComponent(typeof(Transform));
		}
	}

	public virtual void Start()
	{
		// Separate ifs for 0 and 1, so any other language value skips both layouts.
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
			// Applied once here; TypeText calls made after Start see the tripled pause.
			letterPause *= 3f;
			if (usePosCH)
			{
				thisTrans.localPosition = posCH;
			}
			if (useScaleCH)
			{
				thisTrans.localScale = scaleCH;
			}
		}
		// Commit rebuilds the tk2d mesh so the new font and layout appear.
		textMesh.Commit();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Only waits between characters when run through StartCoroutine. The id is matched by a chain
	/// of tests per language. An unlisted id leaves word unchanged, so the previous string is typed
	/// again, and before any listed id has been typed, word is still null.
	/// </summary>
	public virtual System.Collections.IEnumerator TypeText(int id)
	{
		// Starts from blank, so the new string replaces whatever was shown.
		text = string.Empty;
		textID = id;
		// Language 0 lookup; ids 1 to 42 and then 1001 to 1004 are tested in order.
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
		// Length counts UTF-16 units, so each space and each \n is one step.
		char[] array = word.ToCharArray();
		int length = array.Length;
		while (i < length)
		{
			// After k steps the mesh shows the first k characters; each step sets and commits the
			// text at once.
			text = text + array[i];
			textMesh.text = text;
			textMesh.Commit();
			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the real gap at
			// letterPause: with 0.05 and timeScale 0.5, it waits 0.025 scaled seconds, which is
			// 0.05 real seconds. The wait also follows the last character, so the coroutine ends
			// one pause after the full string shows.
			yield return new WaitForSeconds(letterPause * Time.timeScale);
			i++;
		}
	}

	public virtual void Main()
	{
	}
}
