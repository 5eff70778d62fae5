/*
 * Handles a tk2d UI button on the map screen that closes whichever menu panel the MapLogic flags
 * mark as open, or buys one of four consumables in the shop panel. Awake finds MapLogic on the
 * object tagged GameLogic and the tk2dUIItem on the same object. OnEnable and OnDisable attach and
 * detach Down, Click and Up on that item's events. Down and Up give press feedback only while a
 * panel is open and training is off, and Click starts the matching MapLogic coroutine for each
 * open-panel flag.
 */
using System;

[Serializable]
public class Map_DoneButton_tk2d : UnityEngine.MonoBehaviour
{
	public Purchaser iap;

	public tk2dSprite sprite01;

	public tk2dSprite sprite02;

	public tk2dTextMesh text01;

	public tk2dTextMesh text02;

	/// <summary>
	/// Card that shrinks on press and is restored on release when one of iap1 to iap4 is set.
	/// </summary>
	public UnityEngine.Transform cardTrans;

	public bool credits;

	public bool language;

	/// <summary>
	/// iap1 to iap4 mark purchase cards, and Click checks them in order, so when several are set
	/// only the first purchase runs.
	/// </summary>
	public bool iap1;

	public bool iap2;

	public bool iap3;

	public bool iap4;

	/// <summary>
	/// Set in Awake and used by OnEnable, which works because Unity calls Awake before OnEnable on
	/// the same object.
	/// </summary>
	private tk2dUIItem uiItem;

	private MapLogic mapLogic;

	public virtual void OnDestroy()
	{
		sprite01 = null;
		sprite02 = null;
		text01 = null;
		text02 = null;
		uiItem = null;
		mapLogic = null;
	}

	public virtual void Awake()
	{
		mapLogic = (MapLogic)UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		// Each handler added here is removed in OnDisable, since otherwise re-enabling would add
		// it a second time and one press would call it twice.
		uiItem.OnDown += Down;
		uiItem.OnClick += Click;
		uiItem.OnUp += Up;
	}

	public virtual void OnDisable()
	{
		uiItem.OnDown -= Down;
		uiItem.OnClick -= Click;
		uiItem.OnUp -= Up;
	}

	private bool AnyPanelOpen()
	{
		// True if any of the eight panel flags is set, so Down and Up show feedback only while a
		// panel is open.
		return mapLogic.skillDrag || mapLogic.weaponsDrag || mapLogic.trophyDrag || mapLogic.settingDrag || mapLogic.petsDrag || mapLogic.iapDrag || mapLogic.statsDrag || mapLogic.levelSelect;
	}

	public virtual void Down()
	{
		if (AnyPanelOpen() && !mapLogic.training)
		{
			if (iap1 || iap2 || iap3 || iap4)
			{
				// Purchase cards shrink to 95% and Up restores them to 100%. Other buttons darken
				// sprite01 and text01 to 70% gray, skipping either one when it is unassigned.
				cardTrans.localScale = new UnityEngine.Vector3(0.95f, 0.95f, 0.95f);
			}
			else
			{
				if (sprite01 != null)
				{
					sprite01.color = new UnityEngine.Color(0.7f, 0.7f, 0.7f, 1f);
				}
				if (text01 != null)
				{
					text01.color = new UnityEngine.Color(0.7f, 0.7f, 0.7f, 1f);
				}
			}
		}
	}

	public virtual void Click()
	{
		// These are separate ifs, not else-ifs, so one click can act on several panels.
		// StartCoroutine runs each coroutine up to its first yield before the next flag is read,
		// so a flag cleared there stops a later branch.
		if (mapLogic.skillDrag && !mapLogic.training)
		{
			this.StartCoroutine(mapLogic.SkillToMap());
			AudioController.Play("Button2");
		}
		if (mapLogic.weaponsDrag && !mapLogic.training)
		{
			this.StartCoroutine(mapLogic.WeaponsToMap());
			AudioController.Play("Button2");
		}
		if (mapLogic.petsDrag && !mapLogic.training)
		{
			this.StartCoroutine(mapLogic.PetsToMap());
			AudioController.Play("Button2");
		}
		if (mapLogic.trophyDrag && !mapLogic.training)
		{
			this.StartCoroutine(mapLogic.TrophyToMap());
			AudioController.Play("Button2");
		}
		if (mapLogic.settingDrag && !mapLogic.training)
		{
			// A credits button starts CreditsToSetting and then also falls into the language check
			// below, so it starts SettingToMap as well (LanguageToSetting if language is set too),
			// which does nothing: CreditsToSetting has already cleared settingDrag.
			if (credits)
			{
				this.StartCoroutine(mapLogic.CreditsToSetting());
			}
			if (this.language)
			{
				this.StartCoroutine(mapLogic.LanguageToSetting());
			}
			else
			{
				this.StartCoroutine(mapLogic.SettingToMap());
			}
			AudioController.Play("Button2");
		}
		if (mapLogic.iapDrag && !mapLogic.training)
		{
			if (iap1)
			{
				iap.BuyConsumable01();
			}
			else if (iap2)
			{
				iap.BuyConsumable02();
			}
			else if (iap3)
			{
				iap.BuyConsumable03();
			}
			else if (iap4)
			{
				iap.BuyConsumable04();
			}
			else
			{
				// With no card flag set, the button closes the shop panel instead of buying.
				this.StartCoroutine(mapLogic.IAPToMap());
			}
			AudioController.Play("Button2");
		}
		if (mapLogic.statsDrag && !mapLogic.training)
		{
			// Unlike the other branches, this one plays no button sound.
			this.StartCoroutine(mapLogic.StatsToMap());
		}
		if (mapLogic.levelSelect && !mapLogic.training)
		{
			this.StartCoroutine(mapLogic.LevelGroupToMap());
			AudioController.Play("Button2");
		}
	}

	public virtual void Up()
	{
		if (AnyPanelOpen() && !mapLogic.training)
		{
			if (iap1 || iap2 || iap3 || iap4)
			{
				cardTrans.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			}
			else
			{
				if (sprite01 != null)
				{
					sprite01.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				}
				if (text01 != null)
				{
					text01.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
