/*
 * Closes the reset panel without charging anything. Awake finds MapLogic on the GameLogic-tagged
 * object and the tk2dUIItem, and OnEnable and OnDisable hook Down, Click and Up to its events. The
 * press tint and the click both depend on MapLogic's drag mode flags and its training flag.
 */
using UnityEngine;

[System.Serializable]
public class Map_ResetPanel_ReturnButton : MonoBehaviour
{
	public tk2dSprite sprite01;

	public tk2dTextMesh text01;

	public Map_TrainSkillButton_tk2d trainButton;

	public Map_StatsRoot statsRoot;

	private tk2dUIItem uiItem;

	private MapLogic mapLogic;

	public virtual void OnDestroy()
	{
		sprite01 = null;
		text01 = null;
		trainButton = null;
		statsRoot = null;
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

	/// <summary>
	/// Tints to 0.7 gray on press only in skill or stats mode outside training.
	/// </summary>
	public virtual void Down()
	{
		if ((mapLogic.skillDrag || mapLogic.statsDrag) && !mapLogic.training)
		{
			sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1f);
			text01.color = new Color(0.7f, 0.7f, 0.7f, 1f);
		}
	}

	/// <summary>
	/// Hides the panel for the current mode and plays a sound; unlike the reset button, it has no
	/// money check and resets nothing.
	/// </summary>
	public virtual void Click()
	{
		if (mapLogic.skillDrag && !mapLogic.training)
		{
			mapLogic.HideResetPanel_Skill();
			AudioController.Play("Button2");
		}
		if (mapLogic.weaponsDrag && !mapLogic.training)
		{
		}
		if (mapLogic.statsDrag && !mapLogic.training)
		{
			mapLogic.HideResetPanel_Stats();
			AudioController.Play("Button2");
		}
	}

	public virtual void Up()
	{
		if ((mapLogic.skillDrag || mapLogic.statsDrag) && !mapLogic.training)
		{
			sprite01.color = new Color(1f, 1f, 1f, 1f);
			text01.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Resets the skill button or the stats root for the current mode without hiding the panel or
	/// touching money.
	/// </summary>
	public virtual void Reset()
	{
		if (mapLogic.skillDrag && !mapLogic.training)
		{
			trainButton.Reset();
		}
		if (mapLogic.weaponsDrag && !mapLogic.training)
		{
		}
		if (mapLogic.statsDrag && !mapLogic.training)
		{
			statsRoot.Reset();
		}
	}

	public virtual void Main()
	{
	}
}
