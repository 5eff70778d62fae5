using System;
using UnityEngine;

/// <summary>
/// On-screen skill button (tk2d UI). A press casts the hero's magic, or its super once the orb is
/// full; with the dragon or fist it breathes fire or fires the laser. Holding it is what the
/// hero's hold spells (fire rain, barrier, thunder keep) read.
/// </summary>
[Serializable]
public class Skill01Button_tk2d : MonoBehaviour
{
	private PlayerCtrl_Touch player;
	private PlayerDragonCtrl playerDragon;
	private PlayerFistCtrl playerFist;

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
		if (playerDragon != null) playerDragon.Spurt();
		else if (playerFist != null) playerFist.Laser();
		else
		{
			if (player == null) player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
			player.holdButton = true;
			player.holdTime = 0;
			// Super empties the orb when it starts; an orb left as it was means no super, so magic.
			float orb = player.orbValue;
			player.Super();
			if (player.orbValue == orb) player.Magic();
		}
	}

	public virtual void Up()
	{
		Release();
	}

	/// <summary>Lets go of the button: a held spell stops.</summary>
	public virtual void Release()
	{
		if (player != null && player.holdButton)
		{
			player.holdButton = false;
			player.StartCoroutine("StopKeep");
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
}
