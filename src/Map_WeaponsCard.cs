/*
 * Drives one card in a horizontal row of weapon cards. Each card places itself at index times unit
 * on local x. Every frame it shrinks and raises its local z according to its world x distance from
 * the equip button transform, so the card nearest the button is drawn largest. UpdateInfo reads
 * the matching weaponsNN unlock flag from the Map_EquipButton_tk2d component and picks either a
 * lit icon with a localized name or a darkened icon with "?????". Unlocked cards keep that
 * component's tipNumL and tipNumR counters matched to how far they lie to either side.
 * EquipThisWeapon saves the chosen weapon number under "CurWeaponsIndex" through ES2, and
 * WhichEquipped shows the equipped marker on the card that matches a stored number.
 */
using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A MonoBehaviour for one card. Awake must run before Start, Update or any public method, because
/// all of them use the transforms and the equip button component that Awake caches.
/// </summary>
[System.Serializable]
public class Map_WeaponsCard : MonoBehaviour
{
	/// <summary>
	/// The icon renderer. Its material receives the greyscale tint plus alpha through _Color and
	/// the flash glow through _Emission. Reading .material gives this renderer its own material
	/// instance, so tint and glow changes affect only this card.
	/// </summary>
	public Renderer iconRender;
	
	/// <summary>
	/// The weapon name label. UpdateInfo sets its font, its text and, for locked weapons, its
	/// color, then calls Commit so tk2d rebuilds the mesh.
	/// </summary>
	public tk2dTextMesh nameText;
	
	/// <summary>
	/// The "equipped" marker. EquipThisWeapon and WhichEquipped switch it on or off, together with
	/// its children, using SetActiveRecursively.
	/// </summary>
	public GameObject equipText;
	
	/// <summary>
	/// Must contain a clip named "EquipTextWave"; EquipThisWeapon restarts that clip.
	/// </summary>
	public Animation equipTextAnim;
	
	/// <summary>
	/// The world x of this transform is the zero point for the scale, depth and tip calculations in
	/// Update. Awake also takes the Map_EquipButton_tk2d component from it, so it must be assigned
	/// in the inspector and must carry that component.
	/// </summary>
	public Transform equipButtonTrans;
	
	/// <summary>
	/// The source of the weapons01 to weapons45 unlock flags that UpdateInfo reads. It also holds
	/// the tipNumL and tipNumR counters that Update changes and the curWeapons value that
	/// EquipThisWeapon writes.
	/// </summary>
	private Map_EquipButton_tk2d equipButton;
	
	private Transform thisTrans;
	
	private Animation thisAnim;
	
	/// <summary>
	/// Multiplies the distance term |dx|^1.4 in Update. A larger value makes cards shrink faster as
	/// they move away from the button.
	/// </summary>
	public float scaleSpeed;
	
	/// <summary>
	/// Multiplies the distance inside the atan that gives local z in Update. A larger value makes
	/// the z cap of 0.4 arrive at a smaller distance.
	/// </summary>
	public float depthSpeed;
	
	/// <summary>
	/// Gives both the card's slot in the row and which weapon it shows. Indices 0 to 22 stand for
	/// weapon numbers 1 to 23, and -1 to -22 stand for 24 to 45, so negative slots sit to the left.
	/// Any other value shows and saves nothing.
	/// </summary>
	public int index;
	
	/// <summary>
	/// Spacing between neighbouring cards in local x. Update also uses it for the tip threshold,
	/// unit * 2.7 measured in world x.
	/// </summary>
	public float unit;
	
	/// <summary>
	/// Font used for English names and for every locked "?????" label.
	/// </summary>
	public tk2dFontData fontEN;
	
	/// <summary>
	/// Font used for Chinese names, that is when language is 1.
	/// </summary>
	public tk2dFontData fontCH;
	
	/// <summary>
	/// When set, Start moves the name label to posCH, but only if language is 1.
	/// </summary>
	public bool usePosCH;
	
	public Vector3 posCH;
	
	/// <summary>
	/// When set, Start rescales the name label to scaleCH, but only if language is 1.
	/// </summary>
	public bool useScaleCH;
	
	public Vector3 scaleCH;
	
	/// <summary>
	/// Read once in Awake. A value of 0 selects the English names and 1 selects the Chinese names.
	/// For any other value, UpdateInfo leaves the font and text of an unlocked card as they are.
	/// </summary>
	private int language;
	
	/// <summary>
	/// Fetched only when usePosCH or useScaleCH is set, and Start reads it only under those same
	/// flags, so it is never used while unset.
	/// </summary>
	private Transform nameTrans;
	
	/// <summary>
	/// True while this card is not counted in tipNumL, and false once it has added its 1. The pair
	/// of checks in Update flips it, so each card adds at most one to the counter. canTipR does the
	/// same for tipNumR.
	/// </summary>
	private bool canTipL;
	
	private bool canTipR;
	
	/// <summary>
	/// Either 1 for an unlocked weapon or 0 for a locked one. It is used as all three RGB channels
	/// of the tint, and Update counts tips only when it is exactly 1.
	/// </summary>
	private float iconColor;
	
	/// <summary>
	/// Either 1 for unlocked or 0.5 for locked. FadeIn animates towards it and FadeOut starts from
	/// it, so a locked card only ever fades to half opacity.
	/// </summary>
	private float iconAlpha;
	
	/// <summary>
	/// Drops the references the card holds when it is destroyed. nameTrans is not cleared here.
	/// </summary>
	public virtual void OnDestroy()
	{
		iconRender = null;
		nameText = null;
		equipText = null;
		equipTextAnim = null;
		equipButtonTrans = null;
		equipButton = null;
		thisTrans = null;
		thisAnim = null;
		fontEN = null;
		fontCH = null;
	}
	
	/// <summary>
	/// Caches the language setting and the components that every later method depends on.
	/// </summary>
	public virtual void Awake()
	{
		// With no saved "Language" key, the card falls back to 0, the English names.
		if (ES2.Exists("Language"))
		{
			language = ES2.Load<int>("Language");
		}
		else
		{
			language = 0;
		}
		thisTrans = (Transform)GetComponent(typeof(Transform));
		// A null component here would make Update and UpdateInfo throw on their first access to
		// equipButton.
		equipButton = (Map_EquipButton_tk2d)equipButtonTrans.GetComponent(typeof(Map_EquipButton_tk2d));
		// The label transform is looked up only when one of the Chinese layout overrides is
		// enabled.
		if (usePosCH || useScaleCH)
		{
			nameTrans = (Transform)nameText.GetComponent(typeof(Transform));
		}
	}
	
	/// <summary>
	/// Places the card in the row, applies the Chinese label layout if needed, and fills in the
	/// icon and name.
	/// </summary>
	public virtual void Start()
	{
		// The local x is set from the slot. For example, index -3 with unit 1.5 gives x = -4.5,
		// with y and z kept. Update later replaces z every frame.
		float num = index * unit;
		Vector3 localPosition = thisTrans.localPosition;
		float num2;
		localPosition.x = num2 = num;
		Vector3 vector;
		thisTrans.localPosition = vector = localPosition;
		// The overrides apply only for language 1; with any other language the label keeps its
		// scene position and scale.
		if (language == 1)
		{
			if (usePosCH)
			{
				nameTrans.localPosition = posCH;
			}
			if (useScaleCH)
			{
				nameTrans.localScale = scaleCH;
			}
		}
		// This runs after positioning, so by the first Update iconColor already reflects the
		// unlock state that gates tip counting.
		UpdateInfo();
	}
	
	/// <summary>
	/// Every frame, this recomputes scale and depth from the horizontal distance to the equip
	/// button and then keeps the side tip counters current.
	/// </summary>
	public virtual void Update()
	{
		// scale = 0.3 - |dx|^1.4 * scaleSpeed, where dx is the world x gap between card and
		// button. For example, with scaleSpeed 0.05, dx = 1 gives 0.25. dx = 2 gives 0.3 - 2.639 *
		// 0.05 ≈ 0.168, which the clamp below raises to 0.23.
		float num = 0.3f - Mathf.Pow(Mathf.Abs(thisTrans.position.x - equipButtonTrans.position.x), 1.4f) * scaleSpeed;
		Vector3 localScale = thisTrans.localScale;
		float num2;
		Vector3 vector;
		float num3;
		Vector3 vector2;
		float num4;
		Vector3 vector3;
		float num5;
		Vector3 vector4;
		float num6;
		Vector3 vector5;
		float num7;
		localScale.x = num7 = num;
		Vector3 vector6;
		thisTrans.localScale = vector6 = localScale;
		// This is the same expression again for y. Changing this transform's own local scale does
		// not move its world x, so x and y end up equal.
		num2 = 0.3f - Mathf.Pow(Mathf.Abs(thisTrans.position.x - equipButtonTrans.position.x), 1.4f) * scaleSpeed;
		vector = thisTrans.localScale;
		float num8;
		vector.y = num8 = num2;
		Vector3 vector7;
		thisTrans.localScale = vector7 = vector;
		// z = atan(|dx| * depthSpeed). It starts at 0 directly over the button and rises towards
		// π/2 with distance, before the cap below.
		num3 = 0 + Mathf.Atan(Mathf.Abs(thisTrans.position.x - equipButtonTrans.position.x) * depthSpeed);
		vector2 = thisTrans.localPosition;
		float num9;
		vector2.z = num9 = num3;
		Vector3 vector8;
		thisTrans.localPosition = vector8 = vector2;
		// This is the lower limit of 0.23 on x scale. The test is written as "not greater than",
		// so a scale of exactly 0.23 is also written back unchanged.
		if (!(thisTrans.localScale.x > 0.23f))
		{
			num4 = 0.23f;
			vector3 = thisTrans.localScale;
			float num10;
			vector3.x = num10 = num4;
			Vector3 vector9;
			thisTrans.localScale = vector9 = vector3;
		}
		if (!(thisTrans.localScale.y > 0.23f))
		{
			num5 = 0.23f;
			vector4 = thisTrans.localScale;
			float num11;
			vector4.y = num11 = num5;
			Vector3 vector10;
			thisTrans.localScale = vector10 = vector4;
		}
		// This caps z at 0.4. Because atan(0.4) ≈ 0.38, the cap takes effect once |dx| *
		// depthSpeed reaches about 0.4228. For example, depthSpeed 0.2 with dx 3 gives atan(0.6) ≈
		// 0.54, which becomes 0.4.
		if (!(thisTrans.localPosition.z < 0.4f))
		{
			num6 = 0.4f;
			vector5 = thisTrans.localPosition;
			float num12;
			vector5.z = num12 = num6;
			Vector3 vector11;
			thisTrans.localPosition = vector11 = vector5;
		}
		// Only fully lit, meaning unlocked, cards take part in tip counting. A card that stops
		// being lit keeps whatever it last added, because this block is then skipped.
		if (iconColor == 1)
		{
			// The card is more than unit * 2.7 to the left of the button and not yet counted, so
			// it adds one. For example, with unit 1, a card at x = -3 and the button at 0 gives 3
			// > 2.7.
			if (!(equipButtonTrans.position.x - thisTrans.position.x <= unit * 2.7f) && canTipL)
			{
				canTipL = false;
				equipButton.tipNumL++;
			}
			// The card is back within the threshold after having been counted, so it removes its
			// one. The flag makes both the increment and the decrement fire once per crossing
			// rather than every frame.
			if (!(equipButtonTrans.position.x - thisTrans.position.x > unit * 2.7f) && !canTipL)
			{
				canTipL = true;
				equipButton.tipNumL--;
			}
			// This is the same pair for the right side, using the card's x minus the button's x.
			if (!(thisTrans.position.x - equipButtonTrans.position.x <= unit * 2.7f) && canTipR)
			{
				canTipR = false;
				equipButton.tipNumR++;
			}
			if (!(thisTrans.position.x - equipButtonTrans.position.x > unit * 2.7f) && !canTipR)
			{
				canTipR = true;
				equipButton.tipNumR--;
			}
		}
	}
	
	/// <summary>
	/// Only the card whose index equals s flashes. Its emission is tweened from white to black over
	/// 0.5 s with ease-out, ending at the same state ResetColor sets.
	/// </summary>
	public virtual void Flash(int s)
	{
		if (s == index)
		{
			// Stopping every tween on this object first means a flash cancels any fade in
			// progress, and the reverse is also true.
			iTween.Stop(gameObject);
			// iTween calls UpdateIconEmission by name each step, passing the interpolated Color,
			// so that method's name and parameter type must stay as they are.
			iTween.ValueTo(gameObject, new Hash { { "from", new Color(1, 1, 1, 1) }, { "to", new Color(0, 0, 0, 1) }, { "time", 0.5f }, { "onupdate", "UpdateIconEmission" }, { "easetype", iTween.EaseType.easeOutQuad } });
		}
	}
	
	/// <summary>
	/// Tweens alpha from 0 up to iconAlpha over 0.25 s through UpdateIconAlpha. It interrupts any
	/// other tween on this object.
	/// </summary>
	public virtual void FadeIn()
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", iconAlpha }, { "time", 0.25f }, { "onupdate", "UpdateIconAlpha" }, { "easetype", iTween.EaseType.linear } });
	}
	
	/// <summary>
	/// Tweens alpha from iconAlpha down to 0 over 0.25 s, the mirror of FadeIn.
	/// </summary>
	public virtual void FadeOut()
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hash { { "from", iconAlpha }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateIconAlpha" }, { "easetype", iTween.EaseType.linear } });
	}
	
	/// <summary>
	/// Sets the glow to black straight away, matching the end value of Flash, without cancelling
	/// any tween.
	/// </summary>
	public virtual void ResetColor()
	{
		iconRender.material.SetColor("_Emission", new Color(0, 0, 0, 1));
	}
	
	/// <summary>
	/// Keeps the current greyscale level from iconColor while changing only alpha, so fading does
	/// not undo the locked darkening.
	/// </summary>
	public virtual void UpdateIconAlpha(float newAlpha)
	{
		iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, newAlpha));
	}
	
	/// <summary>
	/// The per-step target of the Flash tween; it writes the emission color through as given.
	/// </summary>
	public virtual void UpdateIconEmission(Color newColor)
	{
		iconRender.material.SetColor("_Emission", newColor);
	}
	
	/// <summary>
	/// Chooses the weapon from index, reads its equipButton.weaponsNN flag and, when the flag
	/// equals 1, shows a white icon at full alpha with the localized name. Any other flag value
	/// gives a black, half-transparent icon labelled "?????". The same branch is repeated for each
	/// of the 45 slots.
	/// </summary>
	public virtual void UpdateInfo()
	{
		// Slot 0 reads weapons01. Up to slot 22, each non-negative slot k reads flag number k + 1.
		if (index == 0)
		{
			if (equipButton.weapons01 == 1)
			{
				// Unlocked weapon. The label color is not set on this path, so it keeps whatever
				// it had before.
				iconColor = 1;
				iconAlpha = 1;
				// The language checks are separate ifs, so a language other than 0 or 1 keeps the
				// current font and text.
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Sword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "士兵剑";
				}
			}
			else
			{
				// Locked weapon. The English font is always used here because "?????" is shown
				// whatever the language, and the label color is forced to white.
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			// The tint is applied straight away at the chosen alpha, with no fade.
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 1)
		{
			if (equipButton.weapons02 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Iron\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "钢剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 2)
		{
			if (equipButton.weapons03 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Gladiator";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "角斗士之斧";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 3)
		{
			if (equipButton.weapons04 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Femur";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "巨魔腿骨";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 4)
		{
			if (equipButton.weapons05 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Golden\nHammer";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "黄金之锤";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 5)
		{
			if (equipButton.weapons06 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Rapier";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "重击剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 6)
		{
			if (equipButton.weapons07 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Stick";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "粗壮树枝";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 7)
		{
			if (equipButton.weapons08 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Cross\nBones";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "死亡先锋";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 8)
		{
			if (equipButton.weapons09 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Hammer\nEdge";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "锤刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 9)
		{
			if (equipButton.weapons10 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Acid Edge";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "硫磺之刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 10)
		{
			if (equipButton.weapons11 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Hammer";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "流星锤";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 11)
		{
			if (equipButton.weapons12 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Dwarf's\nAxe";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "矮人斧";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 12)
		{
			if (equipButton.weapons13 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Poison\nEdge";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "痛苦荆棘";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 13)
		{
			if (equipButton.weapons14 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Banana";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "香蕉";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 14)
		{
			if (equipButton.weapons15 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Ham";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "风干火腿";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 15)
		{
			if (equipButton.weapons16 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Crushing\nBlade";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "破坏之刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 16)
		{
			if (equipButton.weapons17 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Jaws";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "大白鲨";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 17)
		{
			if (equipButton.weapons18 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Blood\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "重创者";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 18)
		{
			if (equipButton.weapons19 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Watcher\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "守望者";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 19)
		{
			if (equipButton.weapons20 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Penetrator";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "穿透者";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 20)
		{
			if (equipButton.weapons21 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Shaver";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "剃刀";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 21)
		{
			if (equipButton.weapons22 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Key Of\nTruth";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "真理之匙";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == 22)
		{
			if (equipButton.weapons23 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Cleaver";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "屠夫之刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -1)
		{
			// Negative slots continue the numbering. Slot -1 reads weapons24, and each slot -k
			// reads flag number 23 + k, up to -22 reading weapons45.
			if (equipButton.weapons24 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Snack";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "美味点心";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -2)
		{
			if (equipButton.weapons25 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Sashimi";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "三文鱼刺身";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -3)
		{
			if (equipButton.weapons26 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Devil's\nFang";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "恶魔之牙";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -4)
		{
			if (equipButton.weapons27 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Hotdog";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "热狗";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -5)
		{
			if (equipButton.weapons28 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Muramasa";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "妖刀村正";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -6)
		{
			if (equipButton.weapons29 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Ice\nKiss";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "冰霜之吻";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -7)
		{
			if (equipButton.weapons30 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Mythril\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "秘银剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -8)
		{
			if (equipButton.weapons31 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Witch's\nDagger";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "女巫毒刺";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -9)
		{
			if (equipButton.weapons32 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Frozen\nFish";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "冷冻鱼";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -10)
		{
			if (equipButton.weapons33 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Dawn Of\nBlood";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "血色黎明";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -11)
		{
			if (equipButton.weapons34 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Sword Of\nLandlord";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "领主之剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -12)
		{
			if (equipButton.weapons35 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Executor";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "行刑者";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -13)
		{
			if (equipButton.weapons36 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Wind\nBlessing";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "风之祝福";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -14)
		{
			if (equipButton.weapons37 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Dragon\nKiller";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "屠龙之刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -15)
		{
			if (equipButton.weapons38 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Whisperer";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "暗语者";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -16)
		{
			if (equipButton.weapons39 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Freezing\nTouch";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "极寒之触";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -17)
		{
			if (equipButton.weapons40 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Saws";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "铁齿刀";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -18)
		{
			if (equipButton.weapons41 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Hercules'\nGift";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					// This Chinese name contains a line break, like several of the English names,
					// so it renders on two lines.
					nameText.text = "海格力斯\n的礼物";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -19)
		{
			if (equipButton.weapons42 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Armored\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "武装剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -20)
		{
			if (equipButton.weapons43 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Long\nSword";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "守卫长刃";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -21)
		{
			if (equipButton.weapons44 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Wing Of\nLiberty";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "自由之翼";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		else if (index == -22)
		{
			if (equipButton.weapons45 == 1)
			{
				iconColor = 1;
				iconAlpha = 1;
				if (language == 0)
				{
					nameText.font = fontEN;
					nameText.text = "Light\nSaber";
				}
				if (language == 1)
				{
					nameText.font = fontCH;
					nameText.text = "激光剑";
				}
			}
			else
			{
				iconColor = 0;
				iconAlpha = 0.5f;
				nameText.font = fontEN;
				nameText.text = "?????";
				nameText.color = Color.white;
			}
			iconRender.material.SetColor("_Color", new Color(iconColor, iconColor, iconColor, iconAlpha));
		}
		// Runs for every index, including values outside both ranges, which leave the label
		// unchanged; Commit applies the pending font and text changes to the tk2d mesh.
		nameText.Commit();
	}
	
	/// <summary>
	/// Every card can receive the same s. The card whose index matches shows its marker, plays the
	/// wave clip and stores its weapon number, while every other card hides its marker.
	/// </summary>
	public virtual void EquipThisWeapon(int s)
	{
		if (s == index)
		{
			// The marker is shown before saving, so it appears even when the index is outside both
			// ranges and nothing is saved below.
			equipText.SetActiveRecursively(true);
			// Stopping before playing restarts the clip from its beginning when the same card is
			// equipped again.
			equipTextAnim.Stop("EquipTextWave");
			equipTextAnim.Play("EquipTextWave");
			// The saved number is index + 1 for slots 0 to 22, so slot 0 saves 1 and slot 22 saves
			// 23.
			if (index == 0)
			{
				ES2.Save<int>(1, "CurWeaponsIndex");
			}
			else if (index == 1)
			{
				ES2.Save<int>(2, "CurWeaponsIndex");
			}
			else if (index == 2)
			{
				ES2.Save<int>(3, "CurWeaponsIndex");
			}
			else if (index == 3)
			{
				ES2.Save<int>(4, "CurWeaponsIndex");
			}
			else if (index == 4)
			{
				ES2.Save<int>(5, "CurWeaponsIndex");
			}
			else if (index == 5)
			{
				ES2.Save<int>(6, "CurWeaponsIndex");
			}
			else if (index == 6)
			{
				ES2.Save<int>(7, "CurWeaponsIndex");
			}
			else if (index == 7)
			{
				ES2.Save<int>(8, "CurWeaponsIndex");
			}
			else if (index == 8)
			{
				ES2.Save<int>(9, "CurWeaponsIndex");
			}
			else if (index == 9)
			{
				ES2.Save<int>(10, "CurWeaponsIndex");
			}
			else if (index == 10)
			{
				ES2.Save<int>(11, "CurWeaponsIndex");
			}
			else if (index == 11)
			{
				ES2.Save<int>(12, "CurWeaponsIndex");
			}
			else if (index == 12)
			{
				ES2.Save<int>(13, "CurWeaponsIndex");
			}
			else if (index == 13)
			{
				ES2.Save<int>(14, "CurWeaponsIndex");
			}
			else if (index == 14)
			{
				ES2.Save<int>(15, "CurWeaponsIndex");
			}
			else if (index == 15)
			{
				ES2.Save<int>(16, "CurWeaponsIndex");
			}
			else if (index == 16)
			{
				ES2.Save<int>(17, "CurWeaponsIndex");
			}
			else if (index == 17)
			{
				ES2.Save<int>(18, "CurWeaponsIndex");
			}
			else if (index == 18)
			{
				ES2.Save<int>(19, "CurWeaponsIndex");
			}
			else if (index == 19)
			{
				ES2.Save<int>(20, "CurWeaponsIndex");
			}
			else if (index == 20)
			{
				ES2.Save<int>(21, "CurWeaponsIndex");
			}
			else if (index == 21)
			{
				ES2.Save<int>(22, "CurWeaponsIndex");
			}
			else if (index == 22)
			{
				ES2.Save<int>(23, "CurWeaponsIndex");
			}
			else if (index == -1)
			{
				// For negative slots the saved number is 23 - index, so slot -1 saves 24 and slot
				// -22 saves 45. WhichEquipped reverses this same mapping.
				ES2.Save<int>(24, "CurWeaponsIndex");
			}
			else if (index == -2)
			{
				ES2.Save<int>(25, "CurWeaponsIndex");
			}
			else if (index == -3)
			{
				ES2.Save<int>(26, "CurWeaponsIndex");
			}
			else if (index == -4)
			{
				ES2.Save<int>(27, "CurWeaponsIndex");
			}
			else if (index == -5)
			{
				ES2.Save<int>(28, "CurWeaponsIndex");
			}
			else if (index == -6)
			{
				ES2.Save<int>(29, "CurWeaponsIndex");
			}
			else if (index == -7)
			{
				ES2.Save<int>(30, "CurWeaponsIndex");
			}
			else if (index == -8)
			{
				ES2.Save<int>(31, "CurWeaponsIndex");
			}
			else if (index == -9)
			{
				ES2.Save<int>(32, "CurWeaponsIndex");
			}
			else if (index == -10)
			{
				ES2.Save<int>(33, "CurWeaponsIndex");
			}
			else if (index == -11)
			{
				ES2.Save<int>(34, "CurWeaponsIndex");
			}
			else if (index == -12)
			{
				ES2.Save<int>(35, "CurWeaponsIndex");
			}
			else if (index == -13)
			{
				ES2.Save<int>(36, "CurWeaponsIndex");
			}
			else if (index == -14)
			{
				ES2.Save<int>(37, "CurWeaponsIndex");
			}
			else if (index == -15)
			{
				ES2.Save<int>(38, "CurWeaponsIndex");
			}
			else if (index == -16)
			{
				ES2.Save<int>(39, "CurWeaponsIndex");
			}
			else if (index == -17)
			{
				ES2.Save<int>(40, "CurWeaponsIndex");
			}
			else if (index == -18)
			{
				ES2.Save<int>(41, "CurWeaponsIndex");
			}
			else if (index == -19)
			{
				ES2.Save<int>(42, "CurWeaponsIndex");
			}
			else if (index == -20)
			{
				ES2.Save<int>(43, "CurWeaponsIndex");
			}
			else if (index == -21)
			{
				ES2.Save<int>(44, "CurWeaponsIndex");
			}
			else if (index == -22)
			{
				ES2.Save<int>(45, "CurWeaponsIndex");
			}
			// The value is read back from storage rather than computed, so curWeapons always
			// equals whatever "CurWeaponsIndex" holds after this call, including an older value
			// when no branch above saved one.
			equipButton.curWeapons = ES2.Load<int>("CurWeaponsIndex");
		}
		else
		{
			// Non-matching cards hide their marker, which leaves at most one marker visible among
			// the cards that received the same s.
			equipText.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows the marker only on the card whose slot maps to the stored weapon number c, and hides
	/// it on every other card. A c outside 1 to 45 matches no branch and leaves the marker as it
	/// is.
	/// </summary>
	public virtual void WhichEquipped(int c)
	{
		// For c from 1 to 23, the matching slot is c - 1, so c = 1 is slot 0.
		if (c == 1)
		{
			if (index == 0)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 2)
		{
			if (index == 1)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 3)
		{
			if (index == 2)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 4)
		{
			if (index == 3)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 5)
		{
			if (index == 4)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 6)
		{
			if (index == 5)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 7)
		{
			if (index == 6)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 8)
		{
			if (index == 7)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 9)
		{
			if (index == 8)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 10)
		{
			if (index == 9)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 11)
		{
			if (index == 10)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 12)
		{
			if (index == 11)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 13)
		{
			if (index == 12)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 14)
		{
			if (index == 13)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 15)
		{
			if (index == 14)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 16)
		{
			if (index == 15)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 17)
		{
			if (index == 16)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 18)
		{
			if (index == 17)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 19)
		{
			if (index == 18)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 20)
		{
			if (index == 19)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 21)
		{
			if (index == 20)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 22)
		{
			if (index == 21)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 23)
		{
			if (index == 22)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 24)
		{
			// For c from 24 to 45, the matching slot is 23 - c, so c = 24 is slot -1 and c = 45 is
			// slot -22.
			if (index == -1)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 25)
		{
			if (index == -2)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 26)
		{
			if (index == -3)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 27)
		{
			if (index == -4)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 28)
		{
			if (index == -5)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 29)
		{
			if (index == -6)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 30)
		{
			if (index == -7)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 31)
		{
			if (index == -8)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 32)
		{
			if (index == -9)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 33)
		{
			if (index == -10)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 34)
		{
			if (index == -11)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 35)
		{
			if (index == -12)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 36)
		{
			if (index == -13)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 37)
		{
			if (index == -14)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 38)
		{
			if (index == -15)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 39)
		{
			if (index == -16)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 40)
		{
			if (index == -17)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 41)
		{
			if (index == -18)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 42)
		{
			if (index == -19)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 43)
		{
			if (index == -20)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 44)
		{
			if (index == -21)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
		else if (c == 45)
		{
			if (index == -22)
			{
				equipText.SetActiveRecursively(true);
			}
			else
			{
				equipText.SetActiveRecursively(false);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	/// <summary>
	/// Both tip flags start true, meaning not yet counted. The first Update on an unlocked card
	/// that is already beyond the threshold therefore adds its one to the matching counter.
	/// </summary>
	public Map_WeaponsCard()
	{
		canTipL = true;
		canTipR = true;
	}
}
