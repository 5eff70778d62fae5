using System;
using UnityEngine;

/// <summary>
/// On-screen dodge button (tk2d UI). A press dodges with the hero (in the air it falls into
/// ComboFall), or dashes with the dragon or fist while one of them has taken the button over.
/// After a dodge the button shows a cool-down mask for the given time.
/// </summary>
[Serializable]
public class DodgeButton_tk2d : MonoBehaviour
{
	private PlayerCtrl_Touch player;
	private PlayerDragonCtrl playerDragon;
	private PlayerFistCtrl playerFist;
	public float maskTime;
	public float maskTimeMax;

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

	public virtual void Update()
	{
		if (maskTime < maskTimeMax) maskTime += Time.deltaTime;
	}

	public virtual void Down()
	{
		if (playerDragon != null) playerDragon.Dash();
		else if (playerFist != null) playerFist.Dash();
		else
		{
			if (player == null) player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
			player.DodgeButton();
		}
	}

	public virtual void Release()
	{
	}

	/// <summary>Starts the cool-down mask over the button, running for the given seconds.</summary>
	public virtual void MaskAnim(float cooldown)
	{
		maskTimeMax = cooldown;
		maskTime = 0;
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
}
