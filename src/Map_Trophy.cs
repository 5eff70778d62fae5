/*
 * Shows one trophy entry on a map screen, drawn as earned or not earned from an integer saved
 * under loadName, and fills its three text meshes from TrophyAttr strings for the saved language.
 * Awake loads the language and the earned value, then calls Show or Hide. It also adds each earned
 * trophy except "LegendTrophy" to the shared MapLogic count, and leaves the icon material fully
 * transparent. Start, which runs after Awake, picks the icon sprite by trophyIndex and calls
 * SetName, which depends on the language and the cached transforms that Awake prepared. LateUpdate
 * then copies MapLogic.uiAlpha into the icon material's alpha whenever it changes.
 */
using System;
using UnityEngine;
[Serializable]
public class Map_Trophy : MonoBehaviour
{
	/// <summary>
	/// Sprite whose sprite id Start picks by trophyIndex and whose tint Show and Hide set; this is
	/// separate from the material colour on iconRender.
	/// </summary>
	public tk2dSprite iconSprite;

	/// <summary>
	/// Renderer whose material receives the "_EffectAmount" value from Show or Hide and the
	/// "_Color" alpha from Awake and LateUpdate.
	/// </summary>
	public Renderer iconRender;

	/// <summary>
	/// Renderer that is enabled only while the trophy is shown as earned.
	/// </summary>
	public Renderer checkRender;

	/// <summary>
	/// text1 and text2 always receive the same trophy name in SetName; only their alpha differs in
	/// Show and Hide.
	/// </summary>
	public tk2dTextMesh text1;

	public tk2dTextMesh text2;

	/// <summary>
	/// text3 receives text only for language 1; for language 0 it keeps whatever text it already
	/// had.
	/// </summary>
	public tk2dTextMesh text3;

	/// <summary>
	/// ES2 key holding this trophy's saved int: a missing key or 0 means not earned, and any other
	/// value means earned.
	/// </summary>
	public string loadName;

	/// <summary>
	/// Shared map controller: this class increments its trophyNum, marks its trophyCheckArray, and
	/// reads its uiAlpha each frame.
	/// </summary>
	public MapLogic mapLogic;

	/// <summary>
	/// Last uiAlpha written to the icon material; it starts at 0 to match the zero alpha that Awake
	/// leaves on the material.
	/// </summary>
	private float lastAlpha;

	/// <summary>
	/// Selects the icon sprite name, the SetName branch (handled for 1 to 45) and the slot Show
	/// marks in mapLogic.trophyCheckArray.
	/// </summary>
	public int trophyIndex;

	/// <summary>
	/// 0 selects fontEN and the plain TrophyAttr names, 1 selects fontCH and the _CH names; any
	/// other value leaves fonts and texts untouched.
	/// </summary>
	private int language;

	/// <summary>
	/// Cached only when a language-1 position or scale flag is on; otherwise these stay null and
	/// SetName never reads them.
	/// </summary>
	private Transform text1Trans;

	private Transform text2Trans;

	private Transform text3Trans;

	/// <summary>
	/// Assigned to all three text meshes in SetName, depending on language.
	/// </summary>
	public tk2dFontData fontEN;

	public tk2dFontData fontCH;

	/// <summary>
	/// When set, language 1 moves both text1 and text2 to posCH as local position.
	/// </summary>
	public bool usePosCH;

	public Vector3 posCH;

	/// <summary>
	/// When set, language 1 moves text3 to posCH2.
	/// </summary>
	public bool usePosCH2;

	public Vector3 posCH2;

	/// <summary>
	/// When set, language 1 gives text1 and text2 the local scale scaleCH.
	/// </summary>
	public bool useScaleCH;

	public Vector3 scaleCH;

	/// <summary>
	/// When set, language 1 gives text3 the local scale scaleCH2.
	/// </summary>
	public bool useScaleCH2;

	public Vector3 scaleCH2;

	public virtual void Awake()
	{
		// With no saved "Language" key the entry falls back to language 0.
		if (ES2.Exists("Language"))
		{
			language = ES2.Load<int>("Language");
		}
		else
		{
			language = 0;
		}
		// SetName reads text1Trans and text2Trans only under these same two flags, so the
		// condition here and the checks in SetName must stay matched.
		if (usePosCH || useScaleCH)
		{
			text1Trans = text1.GetComponent<Transform>();
			text2Trans = text2.GetComponent<Transform>();
		}
		// The transform for text3 is looked up only when the Chinese position or scale override
		// for it is turned on.
		if (usePosCH2 || useScaleCH2)
		{
			text3Trans = text3.GetComponent<Transform>();
		}
		int num;
		// Any nonzero saved value counts as earned, e.g. 1 or 3; a missing key behaves like 0.
		if (ES2.Exists(loadName))
		{
			num = ES2.Load<int>(loadName);
		}
		else
		{
			num = 0;
		}
		if (num == 0)
		{
			// Hide only changes visuals; nothing is counted or marked in MapLogic.
			Hide();
		}
		else
		{
			Show();
			// The trophy saved as "LegendTrophy" is still shown and marked in trophyCheckArray by
			// Show, but it is left out of trophyNum.
			if (loadName != "LegendTrophy")
			{
				mapLogic.trophyNum = mapLogic.trophyNum + 1;
			}
		}
		// This runs after Show or Hide, so the icon always starts invisible; because lastAlpha is
		// also 0, LateUpdate writes nothing until uiAlpha moves away from 0.
		iconRender.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
	}

	public virtual void Start()
	{
		// Builds the sprite name from the index, e.g. trophyIndex 12 looks up "TrophyIcon12".
		iconSprite.spriteId = iconSprite.GetSpriteIdByName("TrophyIcon" + trophyIndex.ToString());
		// Start runs after Awake, so language and the cached transforms are already set when
		// SetName runs.
		SetName();
	}

	public virtual void Update()
	{
	}

	public virtual void LateUpdate()
	{
		// Exact float comparison: if uiAlpha goes from 0 to 0.5, the material is written once on
		// that frame and then skipped until uiAlpha changes again.
		if (lastAlpha != mapLogic.uiAlpha)
		{
			lastAlpha = mapLogic.uiAlpha;
			iconRender.material.SetColor("_Color", new Color(1f, 1f, 1f, lastAlpha));
		}
	}

	public virtual void Show()
	{
		// Show sets "_EffectAmount" to 0 where Hide sets 1; what the value does depends on the
		// icon's shader.
		iconRender.material.SetFloat("_EffectAmount", 0f);
		if (!checkRender.enabled)
		{
			checkRender.enabled = true;
		}
		// Earned state uses a plain white opaque tint, against Hide's warm tint at 0.6 alpha.
		iconSprite.color = new Color(1f, 1f, 1f, 1f);
		// Only alpha is replaced, so each mesh keeps its own colour; text2 stays dimmer than the
		// others at 0.47.
		Color color2 = text1.color;
		color2.a = 1f;
		text1.color = color2;
		Color color3 = text2.color;
		color3.a = 0.47f;
		text2.color = color3;
		Color color4 = text3.color;
		color4.a = 1f;
		text3.color = color4;
		// Marks this trophy as earned for MapLogic; trophyIndex must be a valid index into
		// trophyCheckArray, and Hide never resets this slot.
		mapLogic.trophyCheckArray[trophyIndex] = 1;
	}

	public virtual void Hide()
	{
		// Reverse of Show: "_EffectAmount" goes to 1 and the check mark is turned off.
		iconRender.material.SetFloat("_EffectAmount", 1f);
		if (checkRender.enabled)
		{
			checkRender.enabled = false;
		}
		iconSprite.color = new Color(1f, 0.988f, 0.925f, 0.6f);
		// Text alphas are halved compared with Show: 1 becomes 0.5, and text2's 0.47 becomes
		// 0.235.
		Color color2 = text1.color;
		color2.a = 0.5f;
		text1.color = color2;
		Color color3 = text2.color;
		color3.a = 0.235f;
		text2.color = color3;
		Color color4 = text3.color;
		color4.a = 0.5f;
		text3.color = color4;
	}

	/// <summary>
	/// Sets fonts and layout for the language first, then fills the texts for trophyIndex; Awake
	/// must have run so language and the transforms are set.
	/// </summary>
	public virtual void SetName()
	{
		// Language 0 swaps only fonts and leaves positions and scales as they are in the scene.
		if (language == 0)
		{
			text1.font = fontEN;
			text2.font = fontEN;
			text3.font = fontEN;
		}
		else
		{
			if (language == 1)
			{
				text1.font = fontCH;
				text2.font = fontCH;
				text3.font = fontCH;
				// Each override applies only when its flag is set, reading the transforms Awake
				// cached under the same flags.
				if (usePosCH)
				{
					text1Trans.localPosition = posCH;
					text2Trans.localPosition = posCH;
				}
				if (usePosCH2)
				{
					text3Trans.localPosition = posCH2;
				}
				if (useScaleCH)
				{
					text1Trans.localScale = scaleCH;
					text2Trans.localScale = scaleCH;
				}
				if (useScaleCH2)
				{
					text3Trans.localScale = scaleCH2;
				}
			}
		}
		// One branch per index from 1 to 45, all alike: text1 and text2 get TrophyAttr.n<index> or
		// n<index>_CH, and only language 1 also sets text3 to i<index>_CH. For example,
		// trophyIndex 3 with language 1 sets n3_CH twice and i3_CH once.
		if (trophyIndex == 1)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n1;
				text2.text = TrophyAttr.n1;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n1_CH;
					text2.text = TrophyAttr.n1_CH;
					text3.text = TrophyAttr.i1_CH;
				}
			}
		}
		else if (trophyIndex == 2)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n2;
				text2.text = TrophyAttr.n2;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n2_CH;
					text2.text = TrophyAttr.n2_CH;
					text3.text = TrophyAttr.i2_CH;
				}
			}
		}
		else if (trophyIndex == 3)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n3;
				text2.text = TrophyAttr.n3;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n3_CH;
					text2.text = TrophyAttr.n3_CH;
					text3.text = TrophyAttr.i3_CH;
				}
			}
		}
		else if (trophyIndex == 4)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n4;
				text2.text = TrophyAttr.n4;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n4_CH;
					text2.text = TrophyAttr.n4_CH;
					text3.text = TrophyAttr.i4_CH;
				}
			}
		}
		else if (trophyIndex == 5)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n5;
				text2.text = TrophyAttr.n5;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n5_CH;
					text2.text = TrophyAttr.n5_CH;
					text3.text = TrophyAttr.i5_CH;
				}
			}
		}
		else if (trophyIndex == 6)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n6;
				text2.text = TrophyAttr.n6;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n6_CH;
					text2.text = TrophyAttr.n6_CH;
					text3.text = TrophyAttr.i6_CH;
				}
			}
		}
		else if (trophyIndex == 7)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n7;
				text2.text = TrophyAttr.n7;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n7_CH;
					text2.text = TrophyAttr.n7_CH;
					text3.text = TrophyAttr.i7_CH;
				}
			}
		}
		else if (trophyIndex == 8)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n8;
				text2.text = TrophyAttr.n8;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n8_CH;
					text2.text = TrophyAttr.n8_CH;
					text3.text = TrophyAttr.i8_CH;
				}
			}
		}
		else if (trophyIndex == 9)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n9;
				text2.text = TrophyAttr.n9;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n9_CH;
					text2.text = TrophyAttr.n9_CH;
					text3.text = TrophyAttr.i9_CH;
				}
			}
		}
		else if (trophyIndex == 10)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n10;
				text2.text = TrophyAttr.n10;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n10_CH;
					text2.text = TrophyAttr.n10_CH;
					text3.text = TrophyAttr.i10_CH;
				}
			}
		}
		else if (trophyIndex == 11)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n11;
				text2.text = TrophyAttr.n11;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n11_CH;
					text2.text = TrophyAttr.n11_CH;
					text3.text = TrophyAttr.i11_CH;
				}
			}
		}
		else if (trophyIndex == 12)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n12;
				text2.text = TrophyAttr.n12;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n12_CH;
					text2.text = TrophyAttr.n12_CH;
					text3.text = TrophyAttr.i12_CH;
				}
			}
		}
		else if (trophyIndex == 13)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n13;
				text2.text = TrophyAttr.n13;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n13_CH;
					text2.text = TrophyAttr.n13_CH;
					text3.text = TrophyAttr.i13_CH;
				}
			}
		}
		else if (trophyIndex == 14)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n14;
				text2.text = TrophyAttr.n14;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n14_CH;
					text2.text = TrophyAttr.n14_CH;
					text3.text = TrophyAttr.i14_CH;
				}
			}
		}
		else if (trophyIndex == 15)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n15;
				text2.text = TrophyAttr.n15;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n15_CH;
					text2.text = TrophyAttr.n15_CH;
					text3.text = TrophyAttr.i15_CH;
				}
			}
		}
		else if (trophyIndex == 16)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n16;
				text2.text = TrophyAttr.n16;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n16_CH;
					text2.text = TrophyAttr.n16_CH;
					text3.text = TrophyAttr.i16_CH;
				}
			}
		}
		else if (trophyIndex == 17)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n17;
				text2.text = TrophyAttr.n17;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n17_CH;
					text2.text = TrophyAttr.n17_CH;
					text3.text = TrophyAttr.i17_CH;
				}
			}
		}
		else if (trophyIndex == 18)
		{
			// Same pattern for index 18: the name goes to both text1 and text2, and only language
			// 1 fills text3.
			if (language == 0)
			{
				text1.text = TrophyAttr.n18;
				text2.text = TrophyAttr.n18;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n18_CH;
					text2.text = TrophyAttr.n18_CH;
					text3.text = TrophyAttr.i18_CH;
				}
			}
		}
		else if (trophyIndex == 19)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n19;
				text2.text = TrophyAttr.n19;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n19_CH;
					text2.text = TrophyAttr.n19_CH;
					text3.text = TrophyAttr.i19_CH;
				}
			}
		}
		else if (trophyIndex == 20)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n20;
				text2.text = TrophyAttr.n20;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n20_CH;
					text2.text = TrophyAttr.n20_CH;
					text3.text = TrophyAttr.i20_CH;
				}
			}
		}
		else if (trophyIndex == 21)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n21;
				text2.text = TrophyAttr.n21;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n21_CH;
					text2.text = TrophyAttr.n21_CH;
					text3.text = TrophyAttr.i21_CH;
				}
			}
		}
		else if (trophyIndex == 22)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n22;
				text2.text = TrophyAttr.n22;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n22_CH;
					text2.text = TrophyAttr.n22_CH;
					text3.text = TrophyAttr.i22_CH;
				}
			}
		}
		else if (trophyIndex == 23)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n23;
				text2.text = TrophyAttr.n23;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n23_CH;
					text2.text = TrophyAttr.n23_CH;
					text3.text = TrophyAttr.i23_CH;
				}
			}
		}
		else if (trophyIndex == 24)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n24;
				text2.text = TrophyAttr.n24;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n24_CH;
					text2.text = TrophyAttr.n24_CH;
					text3.text = TrophyAttr.i24_CH;
				}
			}
		}
		else if (trophyIndex == 25)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n25;
				text2.text = TrophyAttr.n25;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n25_CH;
					text2.text = TrophyAttr.n25_CH;
					text3.text = TrophyAttr.i25_CH;
				}
			}
		}
		else if (trophyIndex == 26)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n26;
				text2.text = TrophyAttr.n26;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n26_CH;
					text2.text = TrophyAttr.n26_CH;
					text3.text = TrophyAttr.i26_CH;
				}
			}
		}
		else if (trophyIndex == 27)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n27;
				text2.text = TrophyAttr.n27;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n27_CH;
					text2.text = TrophyAttr.n27_CH;
					text3.text = TrophyAttr.i27_CH;
				}
			}
		}
		else if (trophyIndex == 28)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n28;
				text2.text = TrophyAttr.n28;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n28_CH;
					text2.text = TrophyAttr.n28_CH;
					text3.text = TrophyAttr.i28_CH;
				}
			}
		}
		else if (trophyIndex == 29)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n29;
				text2.text = TrophyAttr.n29;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n29_CH;
					text2.text = TrophyAttr.n29_CH;
					text3.text = TrophyAttr.i29_CH;
				}
			}
		}
		else if (trophyIndex == 30)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n30;
				text2.text = TrophyAttr.n30;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n30_CH;
					text2.text = TrophyAttr.n30_CH;
					text3.text = TrophyAttr.i30_CH;
				}
			}
		}
		else if (trophyIndex == 31)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n31;
				text2.text = TrophyAttr.n31;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n31_CH;
					text2.text = TrophyAttr.n31_CH;
					text3.text = TrophyAttr.i31_CH;
				}
			}
		}
		else if (trophyIndex == 32)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n32;
				text2.text = TrophyAttr.n32;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n32_CH;
					text2.text = TrophyAttr.n32_CH;
					text3.text = TrophyAttr.i32_CH;
				}
			}
		}
		else if (trophyIndex == 33)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n33;
				text2.text = TrophyAttr.n33;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n33_CH;
					text2.text = TrophyAttr.n33_CH;
					text3.text = TrophyAttr.i33_CH;
				}
			}
		}
		else if (trophyIndex == 34)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n34;
				text2.text = TrophyAttr.n34;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n34_CH;
					text2.text = TrophyAttr.n34_CH;
					text3.text = TrophyAttr.i34_CH;
				}
			}
		}
		else if (trophyIndex == 35)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n35;
				text2.text = TrophyAttr.n35;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n35_CH;
					text2.text = TrophyAttr.n35_CH;
					text3.text = TrophyAttr.i35_CH;
				}
			}
		}
		else if (trophyIndex == 36)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n36;
				text2.text = TrophyAttr.n36;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n36_CH;
					text2.text = TrophyAttr.n36_CH;
					text3.text = TrophyAttr.i36_CH;
				}
			}
		}
		else if (trophyIndex == 37)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n37;
				text2.text = TrophyAttr.n37;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n37_CH;
					text2.text = TrophyAttr.n37_CH;
					text3.text = TrophyAttr.i37_CH;
				}
			}
		}
		else if (trophyIndex == 38)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n38;
				text2.text = TrophyAttr.n38;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n38_CH;
					text2.text = TrophyAttr.n38_CH;
					text3.text = TrophyAttr.i38_CH;
				}
			}
		}
		else if (trophyIndex == 39)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n39;
				text2.text = TrophyAttr.n39;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n39_CH;
					text2.text = TrophyAttr.n39_CH;
					text3.text = TrophyAttr.i39_CH;
				}
			}
		}
		else if (trophyIndex == 40)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n40;
				text2.text = TrophyAttr.n40;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n40_CH;
					text2.text = TrophyAttr.n40_CH;
					text3.text = TrophyAttr.i40_CH;
				}
			}
		}
		else if (trophyIndex == 41)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n41;
				text2.text = TrophyAttr.n41;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n41_CH;
					text2.text = TrophyAttr.n41_CH;
					text3.text = TrophyAttr.i41_CH;
				}
			}
		}
		else if (trophyIndex == 42)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n42;
				text2.text = TrophyAttr.n42;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n42_CH;
					text2.text = TrophyAttr.n42_CH;
					text3.text = TrophyAttr.i42_CH;
				}
			}
		}
		else if (trophyIndex == 43)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n43;
				text2.text = TrophyAttr.n43;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n43_CH;
					text2.text = TrophyAttr.n43_CH;
					text3.text = TrophyAttr.i43_CH;
				}
			}
		}
		else if (trophyIndex == 44)
		{
			if (language == 0)
			{
				text1.text = TrophyAttr.n44;
				text2.text = TrophyAttr.n44;
			}
			else
			{
				if (language == 1)
				{
					text1.text = TrophyAttr.n44_CH;
					text2.text = TrophyAttr.n44_CH;
					text3.text = TrophyAttr.i44_CH;
				}
			}
		}
		else
		{
			// 45 is the last index handled; any other trophyIndex, such as 0 or 46, keeps the
			// existing texts, though the fonts and layout above have already been applied.
			if (trophyIndex == 45)
			{
				if (language == 0)
				{
					text1.text = TrophyAttr.n45;
					text2.text = TrophyAttr.n45;
				}
				else
				{
					if (language == 1)
					{
						text1.text = TrophyAttr.n45_CH;
						text2.text = TrophyAttr.n45_CH;
						text3.text = TrophyAttr.i45_CH;
					}
				}
			}
		}
	}
	public Map_Trophy()
	{
	}
}
