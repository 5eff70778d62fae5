using System;
using UnityEngine;

/// <summary>
/// On-screen jump button (tk2d UI). A press jumps with the hero, or with the dragon, fist, pig or
/// sled while one of them has taken the button over (the dragon and fist jump off the mount).
/// </summary>
[Serializable]
public class JumpButton_tk2d : MonoBehaviour
{
	private PlayerCtrl_Touch player;
	private PlayerDragonCtrl playerDragon;
	private PlayerFistCtrl playerFist;
	private PlayerPigCtrl playerPig;
	private PlayerSkeeCtrl playerSkee;

	private tk2dUIItem uiItem;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}

	public virtual void OnEnable()
	{
		uiItem.OnDown += Down;
	}

	public virtual void OnDisable()
	{
		uiItem.OnDown -= Down;
	}

	public virtual void Down()
	{
		if (playerDragon != null) playerDragon.Jump();
		else if (playerFist != null) playerFist.Jump();
		else if (playerPig != null) playerPig.Jump();
		else if (playerSkee != null) playerSkee.Jump();
		else
		{
			if (player == null) player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
			player.StartCoroutine(player.Jump());
		}
	}

	public virtual void PlayerDragon(PlayerDragonCtrl dragon)
	{
		playerDragon = dragon;
	}

	public virtual void PlayerDragonNull()
	{
		playerDragon = null;
	}

	public virtual void PlayerFist(PlayerFistCtrl fist)
	{
		playerFist = fist;
	}

	public virtual void PlayerFistNull()
	{
		playerFist = null;
	}

	public virtual void PlayerPig()
	{
		playerPig = (PlayerPigCtrl)GameObject.FindWithTag("PlayerPig").GetComponent(typeof(PlayerPigCtrl));
	}

	public virtual void PlayerSkee()
	{
		playerSkee = (PlayerSkeeCtrl)GameObject.FindWithTag("PlayerSkee").GetComponent(typeof(PlayerSkeeCtrl));
	}
}
