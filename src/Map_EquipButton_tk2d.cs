/*
 * Enables or greys out one tk2d button for a selected weapon slot, using ES2 save keys that record
 * which of 45 weapons are owned and which weapon number is current. Unity runs Awake first: it
 * finds MapLogic, seeds default keys, tells every Map_WeaponsCard the current number and loads the
 * ownership flags. OnEnable then hooks the tk2dUIItem press events, and Start selects slot 0.
 * EquipEnabled and UpdateWeaponsInfo both turn a signed slot index into a weapon number from 1 to
 * 45 in the same way. A click passes the stored slot to every card and blocks input for 0.3
 * seconds through MapLogic.training.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_EquipButton_tk2d : MonoBehaviour
{
	/// <summary>
	/// sprite01 and text01 are the parts that show as full white, dimmed to 0.3 alpha, or pressed
	/// at 0.7 grey. sprite02 and text02 are black overlays whose alpha is 0.258 and 0.301 when the
	/// button is enabled and 0 when it is disabled.
	/// </summary>
	public tk2dSprite sprite01;
	public tk2dSprite sprite02;
	public tk2dTextMesh text01;
	public tk2dTextMesh text02;
	
	/// <summary>
	/// Every element gets WhichEquipped in Awake, and Flash plus EquipThisWeapon on each accepted
	/// click. The loops run over Length, so an empty array means no card is told anything, and a
	/// null array or a null element throws.
	/// </summary>
	public Map_WeaponsCard[] weapons;
	
	/// <summary>
	/// Taken from this same GameObject in Awake. OnEnable and OnDisable use it right away to add
	/// and remove the press handlers.
	/// </summary>
	private tk2dUIItem uiItem;
	
	/// <summary>
	/// gl is the first object tagged "GameLogic". If no such object exists, FindWithTag returns
	/// null and the GetComponent call in Awake throws.
	/// </summary>
	private GameObject gl;
	private MapLogic mapLogic;
	
	/// <summary>
	/// This is the gate for Down, Click and Up. EquipEnabledTrue sets it to true; EquipDisabled and
	/// EquipDisabled_JustButton set it to false.
	/// </summary>
	public bool equipEnabled = false;
	
	/// <summary>
	/// Only Update reads these counts. Any value above zero shows the matching tip renderer, and
	/// zero or a negative value hides it.
	/// </summary>
	public int tipNumL = 0;
	public int tipNumR = 0;
	
	public Renderer tipRenderL;
	public Renderer tipRenderR;
	
	/// <summary>
	/// These three show details for the selected weapon. UpdateWeaponsInfo fades weaponsInfoText in
	/// or out, restarts the typing coroutine on weaponsInfo and calls weaponsAttr.Show.
	/// EquipDisabled fades the text out and calls weaponsAttr.Hide.
	/// </summary>
	public TypeWeaponsInfo weaponsInfo;
	public tk2dTextMesh weaponsInfoText;
	public Map_WeaponsAttr weaponsAttr;
	
	/// <summary>
	/// This is the signed slot index last passed to EquipEnabled, from -22 to 22 for the mapped
	/// slots. Click passes this slot value, not the weapon number, to each card.
	/// </summary>
	private int weaponsIndex = 0;
	/// <summary>
	/// curWeapons holds the weapon number (1 to 45) read from "CurWeaponsIndex". EquipEnabled
	/// disables the button when the selected slot maps to this number.
	/// </summary>
	public int curWeapons = 0;
	/// <summary>
	/// weaponsNN is 1 when the save key "WeaponsN" exists and 0 otherwise, where N has no leading
	/// zero (weapons05 pairs with "Weapons5"). Only the test "== 1" is used. If LoadWeapons is
	/// skipped, the fields keep whatever serialized or assigned values they already hold.
	/// </summary>
	public int weapons01 = 0;
	public int weapons02 = 0;
	public int weapons03 = 0;
	public int weapons04 = 0;
	public int weapons05 = 0;
	public int weapons06 = 0;
	public int weapons07 = 0;
	public int weapons08 = 0;
	public int weapons09 = 0;
	public int weapons10 = 0;
	public int weapons11 = 0;
	public int weapons12 = 0;
	public int weapons13 = 0;
	public int weapons14 = 0;
	public int weapons15 = 0;
	public int weapons16 = 0;
	public int weapons17 = 0;
	public int weapons18 = 0;
	public int weapons19 = 0;
	public int weapons20 = 0;
	public int weapons21 = 0;
	public int weapons22 = 0;
	public int weapons23 = 0;
	public int weapons24 = 0;
	public int weapons25 = 0;
	public int weapons26 = 0;
	public int weapons27 = 0;
	public int weapons28 = 0;
	public int weapons29 = 0;
	public int weapons30 = 0;
	public int weapons31 = 0;
	public int weapons32 = 0;
	public int weapons33 = 0;
	public int weapons34 = 0;
	public int weapons35 = 0;
	public int weapons36 = 0;
	public int weapons37 = 0;
	public int weapons38 = 0;
	public int weapons39 = 0;
	public int weapons40 = 0;
	public int weapons41 = 0;
	public int weapons42 = 0;
	public int weapons43 = 0;
	public int weapons44 = 0;
	public int weapons45 = 0;
	
	/// <summary>
	/// Drops every reference this component holds when it is destroyed. The int flags and counters
	/// are left as they are.
	/// </summary>
	public virtual void OnDestroy()
	{
		sprite01 = null;
		sprite02 = null;
		text01 = null;
		text02 = null;
		
		weapons = null;
		
		uiItem = null;
		
		gl = null;
		mapLogic = null;
		
		tipRenderL = null;
		tipRenderR = null;
		
		weaponsInfo = null;
		weaponsInfoText = null;
		weaponsAttr = null;
	}
	
	public virtual void Awake()
	{
		// gl is kept so that Start can fetch MapLogic from it again.
		gl = GameObject.FindWithTag("GameLogic");
		mapLogic = (MapLogic)gl.GetComponent(typeof(MapLogic));
		
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
		
		// If no "Weapons1" key exists, one is written, so LoadWeapons always finds it and
		// weapons01 becomes 1. "Stage1" is seeded the same way, but this class never reads it
		// again.
		if (!ES2.Exists("Weapons1")) ES2.Save(1, "Weapons1");
		
		if (!ES2.Exists("Stage1")) ES2.Save(1, "Stage1");
		
		// If no current weapon has been saved, weapon number 1 is used. This matches the
		// "Weapons1" key seeded just above.
		int curWeaponsIndex;
		if (ES2.Exists("CurWeaponsIndex"))
			curWeaponsIndex = ES2.Load<int>("CurWeaponsIndex");
		else
			curWeaponsIndex = 1;
		
		// Each card is told the weapon number before any input can arrive, because OnEnable only
		// hooks the events after Awake returns.
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i].WhichEquipped(curWeaponsIndex);
		}
		// curWeapons is set here as well as in LoadWeapons, so it holds the saved number even when
		// unlockWeapon skips loading.
		curWeapons = curWeaponsIndex;
		
		// When MapLogic.unlockWeapon is true, the ownership flags are not read from save data.
		// EquipEnabled then decides only from the field values already present.
		if (mapLogic.unlockWeapon == false)
		{
			LoadWeapons();
		}
	}
	
	public virtual void Start()
	{
		// Fetches MapLogic again from the gl object found in Awake. Unity runs Awake before Start,
		// so gl is set at this point.
		mapLogic = (MapLogic)gl.GetComponent(typeof(MapLogic));
		
		// Slot 0 maps to weapon 1. The button is enabled only if weapons01 is 1 and curWeapons is
		// not 1, and the info text appears only if weapons01 is 1.
		EquipEnabled(0);
		
		UpdateWeaponsInfo(0);
	}
	
	public virtual void Update()
	{
		// The renderer's enabled state is written only when it differs from the wanted state, so a
		// frame with no change writes nothing.
		if (tipNumL > 0)
		{
			if (!tipRenderL.enabled) tipRenderL.enabled = true;
		} else {
			if (tipRenderL.enabled) tipRenderL.enabled = false;
		}
		
		if (tipNumR > 0)
		{
			if (!tipRenderR.enabled) tipRenderR.enabled = true;
		} else {
			if (tipRenderR.enabled) tipRenderR.enabled = false;
		}
	}
	
	public virtual void OnEnable ()
	{
		// Unity calls Awake before OnEnable, so uiItem is already assigned here. Adding the
		// handlers here and removing them in OnDisable keeps them paired, so each re-enable adds
		// them once.
		uiItem.OnDown += Down;
		uiItem.OnClick += Click;
		uiItem.OnUp += Up;
	}
	 
	public virtual void OnDisable ()
	{
		uiItem.OnDown -= Down;
		uiItem.OnClick -= Click;
		uiItem.OnUp -= Up;
	}
	
	public virtual void Down ()
	{
		// Down, Click and Up all use the same three-part gate. While EquipDisabled_JustButton
		// holds MapLogic.training true, all three do nothing, so the pressed tint set here is not
		// undone by Up during that window.
		if (equipEnabled && mapLogic.weaponsDrag && !mapLogic.training)
		{
			// This 0.7 grey is the pressed look. Up puts back full white under the same condition.
			sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1);
			text01.color = new Color(0.7f, 0.7f, 0.7f, 1);
		}
	}
	
	public virtual void Click ()
	{
		if (equipEnabled && mapLogic.weaponsDrag && !mapLogic.training)
		{
			// Order on an accepted click: call MapLogic.SkillStarEfx, give every card the slot,
			// play "Buy", then greying out and the input lock start in the coroutine.
			mapLogic.SkillStarEfx();
			
			for (int i = 0; i < weapons.Length; i++)
			{
				// The value passed is the signed slot index, for example -3 rather than weapon
				// number 26. Flash runs before EquipThisWeapon for each card in turn.
				weapons[i].Flash(weaponsIndex);
				weapons[i].EquipThisWeapon(weaponsIndex);
			}
			AudioController.Play("Buy");
			
			// The button greys out at once. The info text and weaponsAttr are left as they are,
			// because the coroutine does not call EquipDisabled.
			StartCoroutine(EquipDisabled_JustButton());
		}
	}
	
	public virtual void Up ()
	{
		if (equipEnabled && mapLogic.weaponsDrag && !mapLogic.training)
		{
			// This restores full white only while the gate is open.
			sprite01.color = new Color(1, 1, 1, 1);
			text01.color = new Color(1, 1, 1, 1);
		}
	}
	
	/// <summary>
	/// Slot k from 0 to 22 maps to weapon k+1, and slot k from -1 to -22 maps to weapon 23-k. For
	/// example, 4 gives weapon 5 and -5 gives weapon 28. The button is enabled only when that
	/// weapon's flag is 1 and it is not curWeapons. Any other index still updates weaponsIndex but
	/// changes nothing shown.
	/// </summary>
	public virtual void EquipEnabled (int index)
	{
		// The slot is stored before the branch tests. A later Click uses it even when no branch
		// matched.
		if (weaponsIndex != index) weaponsIndex = index;
		
		// The index tests are separate ifs, not else-if. Only one of them can match a given value,
		// so exactly one branch or none runs.
		if (index == 0)
		{
			if (weapons01 == 1 && curWeapons != 1) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 1)
		{
			if (weapons02 == 1 && curWeapons != 2) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 2)
		{
			if (weapons03 == 1 && curWeapons != 3) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 3)
		{
			if (weapons04 == 1 && curWeapons != 4) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 4)
		{
			if (weapons05 == 1 && curWeapons != 5) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 5)
		{
			if (weapons06 == 1 && curWeapons != 6) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 6)
		{
			if (weapons07 == 1 && curWeapons != 7) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 7)
		{
			if (weapons08 == 1 && curWeapons != 8) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 8)
		{
			if (weapons09 == 1 && curWeapons != 9) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 9)
		{
			// Slot 9 maps to weapons10 and weapon number 10. From this point the field names have
			// two digits.
			if (weapons10 == 1 && curWeapons != 10) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 10)
		{
			if (weapons11 == 1 && curWeapons != 11) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 11)
		{
			if (weapons12 == 1 && curWeapons != 12) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 12)
		{
			if (weapons13 == 1 && curWeapons != 13) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 13)
		{
			if (weapons14 == 1 && curWeapons != 14) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 14)
		{
			if (weapons15 == 1 && curWeapons != 15) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 15)
		{
			if (weapons16 == 1 && curWeapons != 16) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 16)
		{
			if (weapons17 == 1 && curWeapons != 17) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 17)
		{
			if (weapons18 == 1 && curWeapons != 18) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 18)
		{
			if (weapons19 == 1 && curWeapons != 19) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 19)
		{
			if (weapons20 == 1 && curWeapons != 20) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		// Slot 20 maps to weapons21, keeping the pattern where a non-negative slot is one less
		// than its weapon number.
		if (index == 20)
		{
			if (weapons21 == 1 && curWeapons != 21) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 21)
		{
			if (weapons22 == 1 && curWeapons != 22) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == 22)
		{
			if (weapons23 == 1 && curWeapons != 23) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		// Negative slots continue the numbering after 23, so slot -1 maps to weapons24 and weapon
		// 24.
		if (index == -1)
		{
			if (weapons24 == 1 && curWeapons != 24) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -2)
		{
			if (weapons25 == 1 && curWeapons != 25) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -3)
		{
			if (weapons26 == 1 && curWeapons != 26) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -4)
		{
			if (weapons27 == 1 && curWeapons != 27) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -5)
		{
			if (weapons28 == 1 && curWeapons != 28) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -6)
		{
			if (weapons29 == 1 && curWeapons != 29) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -7)
		{
			if (weapons30 == 1 && curWeapons != 30) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -8)
		{
			if (weapons31 == 1 && curWeapons != 31) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -9)
		{
			if (weapons32 == 1 && curWeapons != 32) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -10)
		{
			if (weapons33 == 1 && curWeapons != 33) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -11)
		{
			// Slot -11 maps to weapons34 and number 34, because 23 - (-11) = 34.
			if (weapons34 == 1 && curWeapons != 34) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -12)
		{
			if (weapons35 == 1 && curWeapons != 35) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -13)
		{
			if (weapons36 == 1 && curWeapons != 36) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -14)
		{
			if (weapons37 == 1 && curWeapons != 37) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -15)
		{
			if (weapons38 == 1 && curWeapons != 38) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -16)
		{
			if (weapons39 == 1 && curWeapons != 39) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -17)
		{
			if (weapons40 == 1 && curWeapons != 40) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -18)
		{
			if (weapons41 == 1 && curWeapons != 41) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -19)
		{
			if (weapons42 == 1 && curWeapons != 42) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -20)
		{
			if (weapons43 == 1 && curWeapons != 43) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		if (index == -21)
		{
			if (weapons44 == 1 && curWeapons != 44) EquipEnabledTrue();
			else EquipDisabled();
		}
		
		// Slot -22 is the last mapped slot and gives weapon 45. Slots below -22 or above 22 have
		// no branch.
		if (index == -22)
		{
			if (weapons45 == 1 && curWeapons != 45) EquipEnabledTrue();
			else EquipDisabled();
		}
	}
	
	/// <summary>
	/// Sets the enabled look: full white face and black overlays at 0.258 and 0.301 alpha. Unlike
	/// EquipDisabled, it does not touch weaponsInfoText or weaponsAttr; UpdateWeaponsInfo shows
	/// those.
	/// </summary>
	public virtual void EquipEnabledTrue ()
	{
		equipEnabled = true;
		sprite01.color = new Color(1, 1, 1, 1);
		sprite02.color = new Color(0, 0, 0, 0.258f);
		text01.color = new Color(1, 1, 1, 1);
		text02.color = new Color(0, 0, 0, 0.301f);
	}
	
	/// <summary>
	/// Sets the disabled look: the face at 0.3 alpha and the overlays fully transparent. It also
	/// hides the info text and calls weaponsAttr.Hide, so selecting a weapon that is not owned or
	/// is already current clears the details.
	/// </summary>
	public virtual void EquipDisabled ()
	{
		equipEnabled = false;
		sprite01.color = new Color(1, 1, 1, 0.3f);
		sprite02.color = new Color(0, 0, 0, 0f);
		text01.color = new Color(1, 1, 1, 0.3f);
		text02.color = new Color(0, 0, 0, 0f);
		
		// Color is a struct, so color.a cannot be set directly through the property. The value is
		// copied, its alpha changed, and the copy assigned back, which keeps the RGB.
		Color _weaponsInfoText = weaponsInfoText.color;
		_weaponsInfoText.a = 0;
		weaponsInfoText.color = _weaponsInfoText;
		
		// This is the only call to Hide in this class.
		weaponsAttr.Hide();
	}
	
	/// <summary>
	/// Gives the same greyed look as EquipDisabled without hiding the info text or weaponsAttr. It
	/// then sets MapLogic.training true for 0.3 seconds, which closes the Down, Click and Up gate
	/// so a second click in that window does nothing.
	/// </summary>
	public virtual IEnumerator EquipDisabled_JustButton ()
	{
		equipEnabled = false;
		sprite01.color = new Color(1, 1, 1, 0.3f);
		sprite02.color = new Color(0, 0, 0, 0f);
		text01.color = new Color(1, 1, 1, 0.3f);
		text02.color = new Color(0, 0, 0, 0f);
		
		// MapLogic.training is set back to false after the wait, whatever value it had before this
		// coroutine began. If the GameObject is deactivated during the wait, the coroutine stops
		// and the reset line does not run.
		mapLogic.training = true;
		yield return new WaitForSeconds(0.3f);
		mapLogic.training = false;
	}
	
	/// <summary>
	/// This uses the same slot-to-weapon mapping as EquipEnabled: 0 to 22 give weapons 1 to 23, and
	/// -1 to -22 give 24 to 45. If the weapon's flag is 1, the info text becomes opaque, TypeText
	/// restarts with the weapon number, and weaponsAttr.Show gets that number. If not, only the
	/// text alpha goes to 0.
	/// </summary>
	public virtual void UpdateWeaponsInfo (int s)
	{
		// Each else belongs to the inner "if (weaponsNN == 1)", not to the slot test. So when s
		// does not match a block, that block changes nothing, and a value outside -22 to 22 leaves
		// everything as it was.
		if (s == 0)
		if (weapons01 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			// Stopping TypeText by name before starting it again ends any earlier run on
			// weaponsInfo. Without it, two typing runs could write the text at the same time.
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 1);
			// Show takes the weapon number, not the slot. Here slot 0 gives 1.
			weaponsAttr.Show(1);
		} else {
			// For a weapon that is not owned, only the text fades out. weaponsAttr keeps whatever
			// it last showed unless EquipDisabled hides it.
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 1)
		if (weapons02 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 2);
			weaponsAttr.Show(2);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 2)
		if (weapons03 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 3);
			weaponsAttr.Show(3);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 3)
		if (weapons04 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 4);
			weaponsAttr.Show(4);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 4)
		if (weapons05 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 5);
			weaponsAttr.Show(5);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 5)
		if (weapons06 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 6);
			weaponsAttr.Show(6);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 6)
		if (weapons07 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 7);
			weaponsAttr.Show(7);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 7)
		if (weapons08 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 8);
			weaponsAttr.Show(8);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 8)
		if (weapons09 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 9);
			weaponsAttr.Show(9);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 9)
		if (weapons10 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 10);
			weaponsAttr.Show(10);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 10)
		if (weapons11 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 11);
			weaponsAttr.Show(11);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 11)
		if (weapons12 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 12);
			weaponsAttr.Show(12);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 12)
		if (weapons13 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 13);
			weaponsAttr.Show(13);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 13)
		if (weapons14 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 14);
			weaponsAttr.Show(14);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 14)
		if (weapons15 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 15);
			weaponsAttr.Show(15);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 15)
		if (weapons16 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 16);
			weaponsAttr.Show(16);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 16)
		if (weapons17 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 17);
			weaponsAttr.Show(17);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 17)
		if (weapons18 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 18);
			weaponsAttr.Show(18);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 18)
		if (weapons19 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 19);
			weaponsAttr.Show(19);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 19)
		if (weapons20 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 20);
			weaponsAttr.Show(20);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 20)
		if (weapons21 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 21);
			weaponsAttr.Show(21);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == 21)
		if (weapons22 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 22);
			weaponsAttr.Show(22);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		// Slot 22 is the last non-negative slot and gives weapon 23 for both TypeText and Show.
		if (s == 22)
		if (weapons23 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 23);
			weaponsAttr.Show(23);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		// Slot -1 gives weapon 24 here, matching EquipEnabled, so a caller that uses one slot
		// value for both methods gets the same weapon in each.
		if (s == -1)
		if (weapons24 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 24);
			weaponsAttr.Show(24);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -2)
		if (weapons25 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 25);
			weaponsAttr.Show(25);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -3)
		if (weapons26 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 26);
			weaponsAttr.Show(26);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -4)
		if (weapons27 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 27);
			weaponsAttr.Show(27);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -5)
		if (weapons28 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 28);
			weaponsAttr.Show(28);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -6)
		if (weapons29 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 29);
			weaponsAttr.Show(29);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -7)
		if (weapons30 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 30);
			weaponsAttr.Show(30);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -8)
		if (weapons31 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 31);
			weaponsAttr.Show(31);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -9)
		if (weapons32 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 32);
			weaponsAttr.Show(32);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -10)
		if (weapons33 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 33);
			weaponsAttr.Show(33);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -11)
		if (weapons34 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 34);
			weaponsAttr.Show(34);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		// Slot -12 gives 23 - (-12) = 35, the number passed to TypeText and Show below.
		if (s == -12)
		if (weapons35 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 35);
			weaponsAttr.Show(35);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -13)
		if (weapons36 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 36);
			weaponsAttr.Show(36);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -14)
		if (weapons37 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 37);
			weaponsAttr.Show(37);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -15)
		if (weapons38 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 38);
			weaponsAttr.Show(38);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -16)
		if (weapons39 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 39);
			weaponsAttr.Show(39);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -17)
		if (weapons40 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 40);
			weaponsAttr.Show(40);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -18)
		if (weapons41 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 41);
			weaponsAttr.Show(41);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -19)
		if (weapons42 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 42);
			weaponsAttr.Show(42);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -20)
		if (weapons43 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 43);
			weaponsAttr.Show(43);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		if (s == -21)
		if (weapons44 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 44);
			weaponsAttr.Show(44);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
		
		// Slot -22 gives weapon 45, the highest number handled.
		if (s == -22)
		if (weapons45 == 1)
		{
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 1;
			weaponsInfoText.color = _weaponsInfoText;
			
			weaponsInfo.StopCoroutine("TypeText");
			weaponsInfo.StartCoroutine("TypeText", 45);
			weaponsAttr.Show(45);
		} else {
			Color _weaponsInfoText = weaponsInfoText.color;
			_weaponsInfoText.a = 0;
			weaponsInfoText.color = _weaponsInfoText;
		}
	}
	
	/// <summary>
	/// Reads the current weapon number and all 45 ownership flags from ES2. Awake calls it only
	/// when MapLogic.unlockWeapon is false; it is public, so the flags can be read again later.
	/// </summary>
	public virtual void LoadWeapons ()
	{
		// If "CurWeaponsIndex" is missing, weapon 1 is used, the same default as in Awake.
		if (ES2.Exists("CurWeaponsIndex"))
			curWeapons = ES2.Load<int>("CurWeaponsIndex");
		else
			curWeapons = 1;
		
		// Only the key's existence is tested, and its stored value is never loaded. A key saved
		// with any value, even 0, counts as owned. Because Awake seeds "Weapons1", weapons01 is 1
		// after Awake's call.
		if (ES2.Exists("Weapons1")) weapons01 = 1;
		else weapons01 = 0;
		
		if (ES2.Exists("Weapons2")) weapons02 = 1;
		else weapons02 = 0;
		
		if (ES2.Exists("Weapons3")) weapons03 = 1;
		else weapons03 = 0;
		
		if (ES2.Exists("Weapons4")) weapons04 = 1;
		else weapons04 = 0;
		
		if (ES2.Exists("Weapons5")) weapons05 = 1;
		else weapons05 = 0;
		
		if (ES2.Exists("Weapons6")) weapons06 = 1;
		else weapons06 = 0;
		
		if (ES2.Exists("Weapons7")) weapons07 = 1;
		else weapons07 = 0;
		
		if (ES2.Exists("Weapons8")) weapons08 = 1;
		else weapons08 = 0;
		
		if (ES2.Exists("Weapons9")) weapons09 = 1;
		else weapons09 = 0;
		
		// The key names have no zero padding, so "Weapons10" pairs with the field weapons10, while
		// "Weapons9" above pairs with weapons09.
		if (ES2.Exists("Weapons10")) weapons10 = 1;
		else weapons10 = 0;
		
		if (ES2.Exists("Weapons11")) weapons11 = 1;
		else weapons11 = 0;
		
		if (ES2.Exists("Weapons12")) weapons12 = 1;
		else weapons12 = 0;
		
		if (ES2.Exists("Weapons13")) weapons13 = 1;
		else weapons13 = 0;
		
		if (ES2.Exists("Weapons14")) weapons14 = 1;
		else weapons14 = 0;
		
		if (ES2.Exists("Weapons15")) weapons15 = 1;
		else weapons15 = 0;
		
		if (ES2.Exists("Weapons16")) weapons16 = 1;
		else weapons16 = 0;
		
		if (ES2.Exists("Weapons17")) weapons17 = 1;
		else weapons17 = 0;
		
		if (ES2.Exists("Weapons18")) weapons18 = 1;
		else weapons18 = 0;
		
		if (ES2.Exists("Weapons19")) weapons19 = 1;
		else weapons19 = 0;
		
		if (ES2.Exists("Weapons20")) weapons20 = 1;
		else weapons20 = 0;
		
		if (ES2.Exists("Weapons21")) weapons21 = 1;
		else weapons21 = 0;
		
		if (ES2.Exists("Weapons22")) weapons22 = 1;
		else weapons22 = 0;
		
		if (ES2.Exists("Weapons23")) weapons23 = 1;
		else weapons23 = 0;
		
		// "Weapons24" is the weapon reached through slot -1 in EquipEnabled and UpdateWeaponsInfo.
		if (ES2.Exists("Weapons24")) weapons24 = 1;
		else weapons24 = 0;
		
		if (ES2.Exists("Weapons25")) weapons25 = 1;
		else weapons25 = 0;
		
		if (ES2.Exists("Weapons26")) weapons26 = 1;
		else weapons26 = 0;
		
		if (ES2.Exists("Weapons27")) weapons27 = 1;
		else weapons27 = 0;
		
		if (ES2.Exists("Weapons28")) weapons28 = 1;
		else weapons28 = 0;
		
		if (ES2.Exists("Weapons29")) weapons29 = 1;
		else weapons29 = 0;
		
		if (ES2.Exists("Weapons30")) weapons30 = 1;
		else weapons30 = 0;
		
		if (ES2.Exists("Weapons31")) weapons31 = 1;
		else weapons31 = 0;
		
		if (ES2.Exists("Weapons32")) weapons32 = 1;
		else weapons32 = 0;
		
		if (ES2.Exists("Weapons33")) weapons33 = 1;
		else weapons33 = 0;
		
		if (ES2.Exists("Weapons34")) weapons34 = 1;
		else weapons34 = 0;
		
		if (ES2.Exists("Weapons35")) weapons35 = 1;
		else weapons35 = 0;
		
		if (ES2.Exists("Weapons36")) weapons36 = 1;
		else weapons36 = 0;
		
		if (ES2.Exists("Weapons37")) weapons37 = 1;
		else weapons37 = 0;
		
		if (ES2.Exists("Weapons38")) weapons38 = 1;
		else weapons38 = 0;
		
		if (ES2.Exists("Weapons39")) weapons39 = 1;
		else weapons39 = 0;
		
		if (ES2.Exists("Weapons40")) weapons40 = 1;
		else weapons40 = 0;
		
		if (ES2.Exists("Weapons41")) weapons41 = 1;
		else weapons41 = 0;
		
		if (ES2.Exists("Weapons42")) weapons42 = 1;
		else weapons42 = 0;
		
		if (ES2.Exists("Weapons43")) weapons43 = 1;
		else weapons43 = 0;
		
		if (ES2.Exists("Weapons44")) weapons44 = 1;
		else weapons44 = 0;
		
		// "Weapons45" is the last key read. It pairs with slot -22, the lowest slot either
		// selection method handles.
		if (ES2.Exists("Weapons45")) weapons45 = 1;
		else weapons45 = 0;
	}
}
