/*
 * Sets the fonts, wording and layout of seven credit text meshes from the saved language setting.
 * Awake reads the stored language index, using 0 when nothing is saved, and caches the text
 * transforms when they will be needed. Start then gives all seven texts the English font for index
 * 0, or Chinese fonts and lines for index 1, with a separate layout for the publisher variant. Any
 * other index leaves the texts as they were set up in the scene.
 */
using System;

[Serializable]
public class Map_CreditsText : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Picks the publisher layout over the default credits lines in the Chinese branch of Start.
	/// </summary>
	public bool publisher;

	public tk2dTextMesh text1;

	public tk2dTextMesh text2;

	public tk2dTextMesh text3;

	public tk2dTextMesh text4;

	public tk2dTextMesh text5;

	public tk2dTextMesh text6;

	public tk2dTextMesh text7;

	/// <summary>
	/// Language index is read once in Awake and used in Start: 0 selects the English font and 1 the
	/// Chinese layout.
	/// </summary>
	private int language;

	private UnityEngine.Transform text1Trans;

	private UnityEngine.Transform text2Trans;

	private UnityEngine.Transform text3Trans;

	private UnityEngine.Transform text4Trans;

	private UnityEngine.Transform text5Trans;

	private UnityEngine.Transform text6Trans;

	private UnityEngine.Transform text7Trans;

	public tk2dFontData fontEN;

	public tk2dFontData fontCH;

	public bool usePosCH;

	public UnityEngine.Vector3 posCH1;

	public UnityEngine.Vector3 posCH2;

	public UnityEngine.Vector3 posCH3;

	public UnityEngine.Vector3 posCH4;

	public UnityEngine.Vector3 posCH5;

	public UnityEngine.Vector3 posCH6;

	public UnityEngine.Vector3 posCH7;

	public bool useScaleCH;

	public UnityEngine.Vector3 scaleCH;

	public virtual void Awake()
	{
		// With no "Language" key saved, the index is 0, so a first run shows the English font.
		if (ES2.Exists("Language")) language = ES2.Load<int>("Language");
		else language = 0;
		// Transforms are cached when a Chinese layout flag is set or for the publisher variant,
		// whose branch in Start moves text1 to text5 with SetLocalY.
		if (usePosCH || useScaleCH || publisher)
		{
			text1Trans = (UnityEngine.Transform)text1.GetComponent(typeof(UnityEngine.Transform));
			text2Trans = (UnityEngine.Transform)text2.GetComponent(typeof(UnityEngine.Transform));
			text3Trans = (UnityEngine.Transform)text3.GetComponent(typeof(UnityEngine.Transform));
			text4Trans = (UnityEngine.Transform)text4.GetComponent(typeof(UnityEngine.Transform));
			text5Trans = (UnityEngine.Transform)text5.GetComponent(typeof(UnityEngine.Transform));
			text6Trans = (UnityEngine.Transform)text6.GetComponent(typeof(UnityEngine.Transform));
			text7Trans = (UnityEngine.Transform)text7.GetComponent(typeof(UnityEngine.Transform));
		}
	}

	public virtual void Start()
	{
		if (language == 0)
		{
			text1.font = fontEN;
			text2.font = fontEN;
			text3.font = fontEN;
			text4.font = fontEN;
			text5.font = fontEN;
			text6.font = fontEN;
			text7.font = fontEN;
		}
		else if (language == 1)
		{
			// The default variant changes only texts 1, 3, 5 and 6 and then returns, so the other
			// texts keep their wording, fonts and positions.
			if (!publisher)
			{
				text1.font = fontCH;
				text3.font = fontCH;
				text5.font = fontCH;
				text6.font = fontCH;
				text1.text = "- 游戏设计，动画，编程 -";
				text3.text = "- 美术 -";
				text5.text = "- 特别感谢 -";
				text6.text = "家人以及支持我的每一个人";
				return;
			}
			// The publisher variant rewrites all seven texts and blanks text6 and text7 with a
			// single space. It then moves texts 1 to 5 to fixed local heights, for example text1
			// to y = 122.
			text1.font = fontCH;
			text3.font = fontCH;
			text4.font = fontCH;
			text1.text = "- 开发商 -";
			text2.text = "Lanternfold Studio";
			text3.text = "- 发行商 -";
			text4.text = "北辰发行";
			text5.text = "Copyright 2018 by Northmere Publishing and Lanternfold Studio";
			text6.text = " ";
			text7.text = " ";
			SetLocalY(text1Trans, 122f);
			SetLocalY(text2Trans, 88f);
			SetLocalY(text3Trans, -49f);
			SetLocalY(text4Trans, -89f);
			SetLocalY(text5Trans, -230f);
			text5.scale = new UnityEngine.Vector3(0.88f, 0.88f, 0.88f);
		}
	}

	private static void SetLocalY(UnityEngine.Transform target, float y)
	{
		// localPosition returns a copy of the Vector3, so the changed y must be written back,
		// because assigning localPosition.y directly would not compile.
		UnityEngine.Vector3 position = target.localPosition;
		position.y = y;
		target.localPosition = position;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
