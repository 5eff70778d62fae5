using System;
using UnityEngine;

/// <summary>
/// The dead panel's relive button. Check, run when the panel shows its buttons, makes it ready
/// while the player lies dead and carries a phoenix feather; a click spends the feather and
/// brings the player back through Relive.
/// </summary>
[Serializable]
public class ReliveButton : MonoBehaviour
{
	public bool canRelive;

	private PlayerCtrl_Touch player;
	private ItemPanel itemPanel;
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
		itemPanel = (ItemPanel)GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel));
		canRelive = player.hL.hp <= 0 && itemPanel.phoenixFeatherNum > 0;
	}

	public virtual void Click()
	{
		if (!canRelive)
			return;
		canRelive = false;
		itemPanel.phoenixFeatherNum--;
		player.StartCoroutine(player.Relive());
	}
}
