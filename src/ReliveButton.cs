using System;
using UnityEngine;

/// <summary>
/// The dead panel's relive button. Check, run when the panel shows its buttons, makes it ready
/// while the player lies dead; a click brings the player back through Relive.
/// </summary>
[Serializable]
public class ReliveButton : MonoBehaviour
{
	public bool canRelive;

	private PlayerCtrl_Touch player;
	private tk2dUIItem uiItem;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}

	public virtual void OnEnable()
	{
		uiItem.OnClick += Click;
	}

	public virtual void OnDisable()
	{
		uiItem.OnClick -= Click;
	}

	public virtual void Check()
	{
		player = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		canRelive = player.hL.hp <= 0;
	}

	public virtual void Click()
	{
		if (!canRelive)
			return;
		canRelive = false;
		player.StartCoroutine(player.Relive());
	}
}
