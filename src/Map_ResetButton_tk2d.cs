/*
 * Handles a tk2d UI button that resets the skill or stats panel held by the MapLogic found under
 * the "GameLogic" tag. Each press is accepted only while one of those panels is in drag mode and
 * no training is running. Press and release tint the sprite and text, and a click triggers the
 * matching reset and plays the button sound.
 */
using System;

[Serializable]
public class Map_ResetButton_tk2d : UnityEngine.MonoBehaviour
{
	public tk2dSprite sprite01;

	public tk2dSprite sprite02;

	public tk2dTextMesh text01;

	public tk2dTextMesh text02;

	public Map_TrainSkillButton_tk2d trainButton;

	public Map_StatsRoot statsRoot;

	private tk2dUIItem uiItem;

	private MapLogic mapLogic;

	public Map_ResetButton_tk2d()
	{
	}

	public virtual void OnDestroy()
	{
		this.sprite01 = null;
		this.sprite02 = null;
		this.text01 = null;
		this.text02 = null;
		this.trainButton = null;
		this.statsRoot = null;
		this.uiItem = null;
		this.mapLogic = null;
	}

	public virtual void Awake()
	{
		// Awake runs before OnEnable, so uiItem is already set when the handlers are attached.
		this.mapLogic = UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic)) as MapLogic;
		this.uiItem = this.GetComponent(typeof(tk2dUIItem)) as tk2dUIItem;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		uiItem.OnDown += new Action(this.Down);
		uiItem.OnClick += new Action(this.Click);
		uiItem.OnUp += new Action(this.Up);
	}

	public virtual void OnDisable()
	{
		// Removing a new delegate for the same method detaches the one added in OnEnable, so
		// handlers do not pile up across enable and disable cycles.
		uiItem.OnDown -= new Action(this.Down);
		uiItem.OnClick -= new Action(this.Click);
		uiItem.OnUp -= new Action(this.Up);
	}

	public virtual void Down()
	{
		// Darkens the sprite and text while pressed. Up restores the normal colours under the same
		// condition.
		if ((this.mapLogic.skillDrag || this.mapLogic.statsDrag) && !this.mapLogic.training)
		{
			this.sprite01.color = new UnityEngine.Color(0.7f, 0.7f, 0.7f, 1f);
			this.text01.color = new UnityEngine.Color(0.7f, 0.6f, 0f, 1f);
		}
	}

	public virtual void Click()
	{
		// The two checks are independent, so if both drag flags are set, both panels reset and the
		// sound plays twice.
		if (this.mapLogic.skillDrag && !this.mapLogic.training)
		{
			this.mapLogic.ResetPanel_Skill();
			AudioController.Play("Button");
		}
		if (this.mapLogic.statsDrag && !this.mapLogic.training)
		{
			this.mapLogic.ResetPanel_Stats();
			AudioController.Play("Button");
		}
	}

	public virtual void Up()
	{
		if ((this.mapLogic.skillDrag || this.mapLogic.statsDrag) && !this.mapLogic.training)
		{
			this.sprite01.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
			this.text01.color = new UnityEngine.Color(1f, 0.89f, 0f, 1f);
		}
	}

	/// <summary>
	/// Passes the reset on to the train button and the stats root, using the same drag and training
	/// checks as Click.
	/// </summary>
	public virtual void Reset()
	{
		if (this.mapLogic.skillDrag && !this.mapLogic.training)
		{
			this.trainButton.Reset();
		}
		if (this.mapLogic.statsDrag && !this.mapLogic.training)
		{
			this.statsRoot.Reset();
		}
	}

	public virtual void Main()
	{
	}
}
