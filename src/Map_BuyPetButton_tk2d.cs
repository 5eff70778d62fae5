/*
 * Runs the buy, equip and unequip button of a pet screen. Awake finds MapLogic on the object
 * tagged GameLogic, reads the saved current pet and ownership flags from ES2 and tells every pet
 * card which pet is equipped; CheckEquipEnabled then puts the button into the buy, equip or
 * unequip state for the selected pet, and UpdatePetsInfo shows that pet's text and attributes.
 * Down, Click and Up are hooked to the tk2dUIItem while enabled and act only when
 * mapLogic.petsDrag is true and mapLogic.training is false. Selector indices 0 to 6 map to pet ids
 * 1 to 7, and -1 to -7 map to ids 9 to 15.
 */
using System;
using UnityEngine;

[Serializable]
public class Map_BuyPetButton_tk2d : MonoBehaviour
{
	public tk2dSprite sprite01;

	public tk2dSprite sprite02;

	public tk2dTextMesh text01;

	public tk2dTextMesh text02;

	public tk2dTextMesh text03;

	public tk2dTextMesh text04;

	public Renderer moneyRender;

	public tk2dSprite moneySprite;

	public tk2dTextMesh moneyText;

	/// <summary>
	/// Click passes the selected index to every card; BuyEnabledTrue reads the price from the card
	/// whose index equals it.
	/// </summary>
	public Map_PetsCard[] pets;

	private tk2dUIItem uiItem;

	private GameObject gl;

	private MapLogic mapLogic;

	/// <summary>
	/// Copy of the saved "Money" value, refreshed each time BuyEnabledTrue runs.
	/// </summary>
	private int money;

	/// <summary>
	/// Exactly one of the three state flags is true after EquipEnabledTrue, UnEquipEnabledTrue or
	/// an affordable BuyEnabledTrue; all three are false after an unaffordable BuyEnabledTrue or
	/// after EquipDisabled, and Down, Click and Up then do nothing.
	/// </summary>
	public bool buyEnabled;

	public bool equipEnabled;

	public bool unequipEnabled;

	/// <summary>
	/// Counts polled by Update: any value above zero shows the matching tip renderer, zero or below
	/// hides it.
	/// </summary>
	public int tipNumL;

	public int tipNumR;

	public Renderer tipRenderL;

	public Renderer tipRenderR;

	public TypePetsInfo petsInfo;

	public tk2dTextMesh petsInfoText;

	public Map_PetsAttr petsAttr;

	/// <summary>
	/// Selected pet in selector numbering (0 to 6 or -1 to -7), set by CheckEquipEnabled and passed
	/// to the cards on Click.
	/// </summary>
	private int petsIndex;

	/// <summary>
	/// Equipped pet id from "CurPetsIndex", or 0 when nothing is saved; ids follow the
	/// UpdatePetsInfo mapping, so selector 0 corresponds to id 1 and selector -1 to id 9.
	/// </summary>
	public int curPets;

	/// <summary>
	/// Ownership flags filled by LoadPets: 1 when the matching "PetsN" key exists in ES2, otherwise
	/// 0.
	/// </summary>
	public int pets01;

	public int pets02;

	public int pets03;

	public int pets04;

	public int pets05;

	public int pets06;

	public int pets07;

	public int pets09;

	public int pets10;

	public int pets11;

	public int pets12;

	public int pets13;

	public int pets14;

	public int pets15;

	public Map_BuyPetButton_tk2d()
	{
		tipNumL = 0;
		tipNumR = 0;
	}

	public virtual void OnDestroy()
	{
		sprite01 = null;
		sprite02 = null;
		text01 = null;
		text02 = null;
		pets = null;
		uiItem = null;
		gl = null;
		mapLogic = null;
		tipRenderL = null;
		tipRenderR = null;
		petsInfo = null;
		petsInfoText = null;
		petsAttr = null;
	}

	public virtual void Awake()
	{
		gl = GameObject.FindWithTag("GameLogic");
		mapLogic = (MapLogic)gl.GetComponent(typeof(MapLogic));
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
		int value;
		// Defaults to 0 when nothing is saved; every card is told this value before LoadPets reads
		// the same key again into curPets.
		if (ES2.Exists("CurPetsIndex"))
		{
			value = ES2.Load<int>("CurPetsIndex");
		}
		else
		{
			value = 0;
		}
		for (int i = 0; i < pets.Length; i++)
		{
			pets[i].WhichEquipped(value);
		}
		curPets = value;
		LoadPets();
	}

	public virtual void Start()
	{
		mapLogic = (MapLogic)gl.GetComponent(typeof(MapLogic));
		// Starts on selector 0, so the button state and the info text match pet id 1 from the
		// first frame.
		CheckEquipEnabled(0);
		UpdatePetsInfo(0);
	}

	public virtual void Update()
	{
		// Each renderer is written only when its visibility has to change, not every frame.
		if (tipNumL > 0)
		{
			if (!tipRenderL.enabled)
			{
				tipRenderL.enabled = true;
			}
		}
		else if (tipRenderL.enabled)
		{
			tipRenderL.enabled = false;
		}
		if (tipNumR > 0)
		{
			if (!tipRenderR.enabled)
			{
				tipRenderR.enabled = true;
			}
		}
		else if (tipRenderR.enabled)
		{
			tipRenderR.enabled = false;
		}
	}

	public virtual void OnEnable()
	{
		// Handlers are added on enable and removed on disable; removing a new Action built from
		// the same method works because delegates compare by target and method, so re-enabling
		// does not stack duplicate handlers.
		uiItem.OnDown += new Action(Down);
		uiItem.OnClick += new Action(Click);
		uiItem.OnUp += new Action(Up);
	}

	public virtual void OnDisable()
	{
		uiItem.OnDown -= new Action(Down);
		uiItem.OnClick -= new Action(Click);
		uiItem.OnUp -= new Action(Up);
	}

	/// <summary>
	/// Press feedback: dims the parts of the current state to 0.7 grey and hides the labels of the
	/// other states; Up restores full brightness with the same layout.
	/// </summary>
	public virtual void Down()
	{
		if (buyEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1);
				moneyRender.enabled = true;
				moneySprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
				moneyText.color = new Color(0.7f, 0.7f, 0.7f, 1);
				text01.color = new Color(0, 0, 0, 0);
				text02.color = new Color(0, 0, 0, 0);
				text03.color = new Color(0, 0, 0, 0);
				text04.color = new Color(0, 0, 0, 0);
			}
		}
		else if (equipEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1);
				text01.color = new Color(0.7f, 0.7f, 0.7f, 1);
				text02.color = new Color(0, 0, 0, 0.3f);
				text03.color = new Color(0, 0, 0, 0);
				text04.color = new Color(0, 0, 0, 0);
				moneyRender.enabled = false;
				moneyText.color = new Color(1, 1, 1, 0);
			}
		}
		else if (unequipEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1);
				text03.color = new Color(0.7f, 0.7f, 0.7f, 1);
				text04.color = new Color(0, 0, 0, 0.3f);
				text01.color = new Color(0, 0, 0, 0);
				text02.color = new Color(0, 0, 0, 0);
				moneyRender.enabled = false;
				moneyText.color = new Color(1, 1, 1, 0);
			}
		}
	}

	/// <summary>
	/// Buy calls Flash, BuyThisPet and EquipThisPet on every card with the selected index and then
	/// switches this button to the unequip state; equip skips the purchase call; unequip calls
	/// UnEquipThisPet and switches back to the equip state.
	/// </summary>
	public virtual void Click()
	{
		int num;
		if (buyEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				mapLogic.SkillStarEfx();
				for (num = 0; num < pets.Length; num++)
				{
					pets[num].Flash(petsIndex);
					pets[num].BuyThisPet(petsIndex);
					pets[num].EquipThisPet(petsIndex);
				}
				AudioController.Play("Buy");
				UnEquipEnabledTrue();
			}
		}
		else if (equipEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				mapLogic.SkillStarEfx();
				for (num = 0; num < pets.Length; num++)
				{
					pets[num].Flash(petsIndex);
					pets[num].EquipThisPet(petsIndex);
				}
				AudioController.Play("Buy");
				UnEquipEnabledTrue();
			}
		}
		else if (unequipEnabled && mapLogic.petsDrag && !mapLogic.training)
		{
			for (num = 0; num < pets.Length; num++)
			{
				pets[num].Flash(petsIndex);
				pets[num].UnEquipThisPet(petsIndex);
			}
			AudioController.Play("Button");
			EquipEnabledTrue();
		}
	}

	public virtual void Up()
	{
		if (buyEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(1, 1, 1, 1);
				moneyRender.enabled = true;
				moneySprite.color = new Color(1, 1, 1, 1);
				moneyText.color = new Color(1, 1, 1, 1);
				text01.color = new Color(0, 0, 0, 0);
				text02.color = new Color(0, 0, 0, 0);
				text03.color = new Color(0, 0, 0, 0);
				text04.color = new Color(0, 0, 0, 0);
			}
		}
		else if (equipEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(1, 1, 1, 1);
				text01.color = new Color(1, 1, 1, 1);
				text02.color = new Color(0, 0, 0, 0.3f);
				text03.color = new Color(0, 0, 0, 0);
				text04.color = new Color(0, 0, 0, 0);
				moneyRender.enabled = false;
				moneyText.color = new Color(1, 1, 1, 0);
			}
		}
		else if (unequipEnabled)
		{
			if (mapLogic.petsDrag && !mapLogic.training)
			{
				sprite01.color = new Color(1, 1, 1, 1);
				text03.color = new Color(1, 1, 1, 1);
				text04.color = new Color(0, 0, 0, 0.3f);
				text01.color = new Color(0, 0, 0, 0);
				text02.color = new Color(0, 0, 0, 0);
				moneyRender.enabled = false;
				moneyText.color = new Color(1, 1, 1, 0);
			}
		}
	}

	/// <summary>
	/// Example: index 2 with pets03 at 1 and curPets 3 gives the unequip state, curPets 5 gives
	/// equip, and pets03 at 0 goes through BuyEnabledTrue. An index outside 0 to 6 and -1 to -7
	/// only updates petsIndex and leaves the flags and colours as they were.
	/// </summary>
	public virtual void CheckEquipEnabled(int index)
	{
		if (petsIndex != index)
		{
			petsIndex = index;
		}
		if (index == 0)
		{
			if (pets01 == 1)
			{
				if (curPets == 1)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 1)
		{
			if (pets02 == 1)
			{
				if (curPets == 2)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 2)
		{
			if (pets03 == 1)
			{
				if (curPets == 3)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 3)
		{
			if (pets04 == 1)
			{
				if (curPets == 4)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 4)
		{
			if (pets05 == 1)
			{
				if (curPets == 5)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 5)
		{
			if (pets06 == 1)
			{
				if (curPets == 6)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == 6)
		{
			if (pets07 == 1)
			{
				if (curPets == 7)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -1)
		{
			if (pets09 == 1)
			{
				if (curPets == 9)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -2)
		{
			if (pets10 == 1)
			{
				if (curPets == 10)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -3)
		{
			if (pets11 == 1)
			{
				if (curPets == 11)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -4)
		{
			if (pets12 == 1)
			{
				if (curPets == 12)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -5)
		{
			if (pets13 == 1)
			{
				if (curPets == 13)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -6)
		{
			if (pets14 == 1)
			{
				if (curPets == 14)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
		if (index == -7)
		{
			if (pets15 == 1)
			{
				if (curPets == 15)
				{
					UnEquipEnabledTrue();
				}
				else
				{
					EquipEnabledTrue();
				}
			}
			else
			{
				BuyEnabledTrue();
			}
		}
	}

	/// <summary>
	/// The price comes from the card whose index equals petsIndex; if none matches it stays 0, and
	/// if several match the last one wins. Example: money 500 against price 800 leaves all three
	/// flags false and paints the price red, while price 300 sets buyEnabled and paints it white.
	/// </summary>
	public virtual void BuyEnabledTrue()
	{
		if (ES2.Exists("Money"))
		{
			money = ES2.Load<int>("Money");
		}
		else
		{
			money = 0;
		}
		int num;
		int num2 = default(int);
		for (num = 0; num < pets.Length; num++)
		{
			if (pets[num].index == petsIndex)
			{
				num2 = pets[num].price;
			}
		}
		moneyText.text = num2.ToString();
		if (money >= num2)
		{
			buyEnabled = true;
			equipEnabled = false;
			unequipEnabled = false;
			sprite01.color = new Color(1, 1, 1, 1);
			sprite02.color = new Color(0, 0, 0, 0.258f);
			text01.color = new Color(1, 1, 1, 0);
			text02.color = new Color(0, 0, 0, 0);
			text03.color = new Color(1, 1, 1, 0);
			text04.color = new Color(0, 0, 0, 0);
			moneyRender.enabled = true;
			moneySprite.color = new Color(1, 1, 1, 1);
			moneyText.color = new Color(1, 1, 1, 1);
		}
		else
		{
			buyEnabled = false;
			equipEnabled = false;
			unequipEnabled = false;
			sprite01.color = new Color(1, 1, 1, 1);
			sprite02.color = new Color(0, 0, 0, 0.258f);
			text01.color = new Color(1, 1, 1, 0);
			text02.color = new Color(0, 0, 0, 0);
			text03.color = new Color(1, 1, 1, 0);
			text04.color = new Color(0, 0, 0, 0);
			moneyRender.enabled = true;
			moneySprite.color = new Color(1, 1, 1, 1);
			moneyText.color = new Color(1, 0, 0, 1);
		}
	}

	/// <summary>
	/// The equip state shows text01 and text02 and hides the money display and the unequip labels;
	/// UnEquipEnabledTrue mirrors this with text03 and text04.
	/// </summary>
	public virtual void EquipEnabledTrue()
	{
		equipEnabled = true;
		buyEnabled = false;
		unequipEnabled = false;
		sprite01.color = new Color(1, 1, 1, 1);
		sprite02.color = new Color(0, 0, 0, 0.258f);
		text01.color = new Color(1, 1, 1, 1);
		text02.color = new Color(0, 0, 0, 0.301f);
		text03.color = new Color(1, 1, 1, 0);
		text04.color = new Color(0, 0, 0, 0);
		moneyRender.enabled = false;
		moneySprite.color = new Color(1, 1, 1, 0);
		moneyText.color = new Color(1, 1, 1, 0);
	}

	public virtual void UnEquipEnabledTrue()
	{
		unequipEnabled = true;
		equipEnabled = false;
		buyEnabled = false;
		sprite01.color = new Color(1, 1, 1, 1);
		sprite02.color = new Color(0, 0, 0, 0.258f);
		text01.color = new Color(1, 1, 1, 0);
		text02.color = new Color(0, 0, 0, 0);
		text03.color = new Color(1, 1, 1, 1);
		text04.color = new Color(0, 0, 0, 0.301f);
		moneyRender.enabled = false;
		moneySprite.color = new Color(1, 1, 1, 0);
		moneyText.color = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// Fades the button to alpha 0.3 and clears whichever state flag is set. The branch with no
	/// flag set covers an unaffordable buy state and fades the money display the same way as an
	/// affordable one; moneyText keeps its colour and only its alpha changes, so a red price stays
	/// red.
	/// </summary>
	public virtual void EquipDisabled()
	{
		sprite01.color = new Color(1, 1, 1, 0.3f);
		sprite02.color = new Color(0, 0, 0, 0);
		if (buyEnabled)
		{
			buyEnabled = false;
			moneySprite.color = new Color(1, 1, 1, 0.3f);
			Color color = moneyText.color;
			color.a = 0.3f;
			moneyText.color = color;
		}
		else if (!buyEnabled && !equipEnabled && !unequipEnabled)
		{
			buyEnabled = false;
			moneySprite.color = new Color(1, 1, 1, 0.3f);
			Color color2 = moneyText.color;
			color2.a = 0.3f;
			moneyText.color = color2;
		}
		else if (equipEnabled)
		{
			equipEnabled = false;
			text01.color = new Color(1, 1, 1, 0.3f);
			text02.color = new Color(0, 0, 0, 0.3f);
		}
		else if (unequipEnabled)
		{
			unequipEnabled = false;
			text03.color = new Color(1, 1, 1, 0.3f);
			text04.color = new Color(0, 0, 0, 0.3f);
		}
	}

	/// <summary>
	/// Has to be started with StartCoroutine. Setting mapLogic.training for 0.3 seconds blocks
	/// Down, Click and Up for that time, since each of them requires training to be false; only
	/// equipEnabled is cleared here.
	/// </summary>
	public virtual System.Collections.IEnumerator EquipDisabled_JustButton()
	{
		equipEnabled = false;
		sprite01.color = new Color(1, 1, 1, 0.3f);
		sprite02.color = new Color(0, 0, 0, 0);
		text01.color = new Color(1, 1, 1, 0.3f);
		text02.color = new Color(0, 0, 0, 0);
		mapLogic.training = true;
		yield return new WaitForSeconds(0.3f);
		mapLogic.training = false;
	}

	/// <summary>
	/// Selector s maps to info id s+1 for 0 to 6 and to 8-s for -1 to -7, so -3 gives 11; the text
	/// alpha is set back to 1 before typing restarts with that id, and petsAttr shows the same id.
	/// Any other value changes nothing.
	/// </summary>
	public virtual void UpdatePetsInfo(int s)
	{
		int num;
		Color color;
		if (s == 0)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			// Stopping the named coroutine first keeps an earlier typing run from writing into the
			// text alongside the new one.
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 1);
			petsAttr.Show(1);
		}
		if (s == 1)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 2);
			petsAttr.Show(2);
		}
		if (s == 2)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 3);
			petsAttr.Show(3);
		}
		if (s == 3)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 4);
			petsAttr.Show(4);
		}
		if (s == 4)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 5);
			petsAttr.Show(5);
		}
		if (s == 5)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 6);
			petsAttr.Show(6);
		}
		if (s == 6)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 7);
			petsAttr.Show(7);
		}
		if (s == -1)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 9);
			petsAttr.Show(9);
		}
		if (s == -2)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 10);
			petsAttr.Show(10);
		}
		if (s == -3)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 11);
			petsAttr.Show(11);
		}
		if (s == -4)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 12);
			petsAttr.Show(12);
		}
		if (s == -5)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 13);
			petsAttr.Show(13);
		}
		if (s == -6)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 14);
			petsAttr.Show(14);
		}
		if (s == -7)
		{
			num = 1;
			color = petsInfoText.color;
			color.a = num;
			petsInfoText.color = color;
			petsInfo.StopCoroutine("TypeText");
			petsInfo.StartCoroutine("TypeText", 15);
			petsAttr.Show(15);
		}
	}

	/// <summary>
	/// Ownership depends only on whether each "PetsN" key exists, and the stored value is not read;
	/// the keys run Pets1 to Pets7 and Pets9 to Pets15, matching the ids used by CheckEquipEnabled.
	/// </summary>
	public virtual void LoadPets()
	{
		if (ES2.Exists("CurPetsIndex"))
		{
			curPets = ES2.Load<int>("CurPetsIndex");
		}
		else
		{
			curPets = 0;
		}
		if (ES2.Exists("Pets1"))
		{
			pets01 = 1;
		}
		else
		{
			pets01 = 0;
		}
		if (ES2.Exists("Pets2"))
		{
			pets02 = 1;
		}
		else
		{
			pets02 = 0;
		}
		if (ES2.Exists("Pets3"))
		{
			pets03 = 1;
		}
		else
		{
			pets03 = 0;
		}
		if (ES2.Exists("Pets4"))
		{
			pets04 = 1;
		}
		else
		{
			pets04 = 0;
		}
		if (ES2.Exists("Pets5"))
		{
			pets05 = 1;
		}
		else
		{
			pets05 = 0;
		}
		if (ES2.Exists("Pets6"))
		{
			pets06 = 1;
		}
		else
		{
			pets06 = 0;
		}
		if (ES2.Exists("Pets7"))
		{
			pets07 = 1;
		}
		else
		{
			pets07 = 0;
		}
		if (ES2.Exists("Pets9"))
		{
			pets09 = 1;
		}
		else
		{
			pets09 = 0;
		}
		if (ES2.Exists("Pets10"))
		{
			pets10 = 1;
		}
		else
		{
			pets10 = 0;
		}
		if (ES2.Exists("Pets11"))
		{
			pets11 = 1;
		}
		else
		{
			pets11 = 0;
		}
		if (ES2.Exists("Pets12"))
		{
			pets12 = 1;
		}
		else
		{
			pets12 = 0;
		}
		if (ES2.Exists("Pets13"))
		{
			pets13 = 1;
		}
		else
		{
			pets13 = 0;
		}
		if (ES2.Exists("Pets14"))
		{
			pets14 = 1;
		}
		else
		{
			pets14 = 0;
		}
		if (ES2.Exists("Pets15"))
		{
			pets15 = 1;
		}
		else
		{
			pets15 = 0;
		}
	}

	public virtual void Main()
	{
	}
}
