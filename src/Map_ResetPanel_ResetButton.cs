/*
 * Lets the player pay a saved money amount to reset either the skill training button or the stats
 * root from a reset panel. Awake finds MapLogic on the GameLogic-tagged object and the tk2dUIItem.
 * OnEnable and OnDisable attach Down, Click and Up to that item's events. CheckMoney loads the
 * money, shows it and arms or dims the button, and Click then resets, hides the panel, deducts
 * price and saves the new total.
 */
using UnityEngine;

[System.Serializable]
public class Map_ResetPanel_ResetButton : MonoBehaviour
{
	public tk2dSprite sprite01;

	public tk2dTextMesh text01;

	public Map_TrainSkillButton_tk2d trainButton;

	public Map_StatsRoot statsRoot;

	public tk2dTextMesh moneyText;

	public int price;

	/// <summary>
	/// False until CheckMoney sees money &gt;= price; while it is false, all three handlers do
	/// nothing.
	/// </summary>
	private bool canReset;

	private tk2dUIItem uiItem;

	private MapLogic mapLogic;

	/// <summary>
	/// Loaded only by CheckMoney; Click deducts from this copy and then saves it.
	/// </summary>
	private int money;

	public virtual void OnDestroy()
	{
		sprite01 = null;
		text01 = null;
		trainButton = null;
		statsRoot = null;
		moneyText = null;
		uiItem = null;
		mapLogic = null;
	}

	public virtual void Awake()
	{
		mapLogic = (MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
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
		uiItem.OnDown += new System.Action(Down);
		uiItem.OnClick += new System.Action(Click);
		uiItem.OnUp += new System.Action(Up);
	}

	public virtual void OnDisable()
	{
		uiItem.OnDown -= new System.Action(Down);
		uiItem.OnClick -= new System.Action(Click);
		uiItem.OnUp -= new System.Action(Up);
	}

	public virtual void Down()
	{
		if (canReset)
		{
			// The 0.7 gray press tint applies only in skill or stats mode outside training; Up
			// restores white under the same test.
			if ((mapLogic.skillDrag || mapLogic.statsDrag) && !mapLogic.training)
			{
				sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1f);
				text01.color = new Color(0.7f, 0.7f, 0.7f, 1f);
			}
		}
	}

	public virtual void Click()
	{
		if (canReset)
		{
			if (mapLogic.skillDrag && !mapLogic.training)
			{
				mapLogic.HideResetPanel_Skill();
				trainButton.Reset();
				money -= price;
				ES2.Save(money, "Money");
				AudioController.Play("Buy");
			}
			if (mapLogic.weaponsDrag && !mapLogic.training)
			{
			}
			if (mapLogic.statsDrag && !mapLogic.training)
			{
				mapLogic.HideResetPanel_Stats();
				statsRoot.Reset();
				money -= price;
				ES2.Save(money, "Money");
				AudioController.Play("Buy");
			}
		}
	}

	public virtual void Up()
	{
		if (canReset)
		{
			if ((mapLogic.skillDrag || mapLogic.statsDrag) && !mapLogic.training)
			{
				sprite01.color = new Color(1f, 1f, 1f, 1f);
				text01.color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}

	public virtual void CheckMoney()
	{
		// A missing Money key counts as 0; with 50 saved and price 80, canReset becomes false and
		// the button drops to alpha 0.3.
		money = ((!ES2.Exists("Money")) ? 0 : ES2.Load<int>("Money"));
		moneyText.text = money.ToString();
		if (money >= price)
		{
			canReset = true;
			sprite01.color = new Color(1f, 1f, 1f, 1f);
			text01.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			canReset = false;
			sprite01.color = new Color(1f, 1f, 1f, 0.3f);
			text01.color = new Color(1f, 1f, 1f, 0.3f);
		}
	}

	public virtual void Main()
	{
	}
}
