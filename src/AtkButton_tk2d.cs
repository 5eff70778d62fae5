using System;
using UnityEngine;

/// <summary>
/// On-screen attack button (tk2d UI). A press attacks with the hero, or with the dragon, fist,
/// cart, sled or swimmer while one of them has taken the button over. Holding the button on the
/// hero lets its first combo stage turn into a charge.
/// </summary>
[Serializable]
public class AtkButton_tk2d : MonoBehaviour
{
	private PlayerCtrl_Touch player;
	private PlayerDragonCtrl playerDragon;
	private PlayerFistCtrl playerFist;
	private RideHorseCtrl playerRide;
	private PlayerSkeeCtrl playerSkee;
	private PlayerSwimCtrl playerSwim;

	private tk2dUIItem uiItem;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}

	public virtual void OnEnable()
	{
		uiItem.OnDown += Down;
		uiItem.OnUp += Up;
	}

	public virtual void OnDisable()
	{
		uiItem.OnDown -= Down;
		uiItem.OnUp -= Up;
	}

	public virtual void Down()
	{
		if (playerDragon != null) playerDragon.Bite();
		else if (playerFist != null) playerFist.Attack();
		else if (playerRide != null) playerRide.StartCoroutine("Attack");
		else if (playerSkee != null) playerSkee.Crouch();
		else if (playerSwim != null) playerSwim.holdShootButton = true;
		else
		{
			if (player == null) player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
			player.holdAtkButton = true;
			player.holdAtkTime = 0;
			player.AttackBase();
		}
	}

	public virtual void Up()
	{
		Release();
	}

	/// <summary>Lets go of the button: a held charge is released or cancelled.</summary>
	public virtual void Release()
	{
		if (playerSwim != null) playerSwim.holdShootButton = false;
		if (player != null && player.holdAtkButton)
		{
			player.holdAtkButton = false;
			player.holdAtkTime = 0;
			player.StopChargeKeep();
		}
	}

	public virtual void PlayerDragon(PlayerDragonCtrl dragon)
	{
		Release();
		playerDragon = dragon;
	}

	public virtual void PlayerDragonNull()
	{
		playerDragon = null;
	}

	public virtual void PlayerFist(PlayerFistCtrl fist)
	{
		Release();
		playerFist = fist;
	}

	public virtual void PlayerFistNull()
	{
		playerFist = null;
	}

	public virtual void PlayerRide()
	{
		playerRide = (RideHorseCtrl)UnityEngine.Object.FindObjectOfType(typeof(RideHorseCtrl));
	}

	public virtual void PlayerSkee()
	{
		playerSkee = (PlayerSkeeCtrl)GameObject.FindWithTag("PlayerSkee").GetComponent(typeof(PlayerSkeeCtrl));
	}

	public virtual void PlayerSwim()
	{
		playerSwim = (PlayerSwimCtrl)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(PlayerSwimCtrl));
	}
}
