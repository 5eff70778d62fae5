using UnityEngine;

/// <summary>
/// The button of the weapon panel (PickWeaponsPanel). Off the shop it takes the weapon lying at
/// the player's feet (ChangeTakeButton); in the merchant's shop it buys the weapon on the shelf
/// when the player has the money (ChangeBuyButton) and does nothing otherwise
/// (ChangeCantBuyButton). A weapon taken or bought is saved as owned, "Weapons" + its number, and
/// goes into the player's hand.
/// </summary>
[System.Serializable]
public class TakeWeaponsButton_tk2d : MonoBehaviour
{
	public bool isShop;
	public bool canBuy;

	private tk2dUIItem uiItem;
	private PickWeaponsPanel panel;
	private GameObject playerObj;
	private PlayerWeapons playerWeapons;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
		panel = (PickWeaponsPanel)GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel));
	}

	public virtual void Start()
	{
		playerObj = GameObject.FindWithTag("Player");
		playerWeapons = (PlayerWeapons)playerObj.GetComponent(typeof(PlayerWeapons));
	}

	public virtual void OnEnable()
	{
		uiItem.OnClick += Click;
	}

	public virtual void OnDisable()
	{
		uiItem.OnClick -= Click;
	}

	public virtual void ChangeTakeButton()
	{
		isShop = false;
		canBuy = true;
	}

	public virtual void ChangeBuyButton()
	{
		isShop = true;
		canBuy = true;
	}

	public virtual void ChangeCantBuyButton()
	{
		isShop = true;
		canBuy = false;
	}

	public virtual void Click()
	{
		// Only the weapon on offer can be taken, and in the shop only when it is affordable.
		if (!canBuy || !playerWeapons.checkWeapon || playerWeapons.weaponsIndex == 0)
		{
			return;
		}
		int index = playerWeapons.weaponsIndex;
		if (isShop)
		{
			panel.DecreaseMoney();
		}
		ES2.Save<int>(1, "Weapons" + index);
		playerObj.SendMessage("SetWeaponsIndex", index);
		AudioController.Play("Buy");
		if (isShop)
		{
			// The panel shows the weapon as owned now, with the money left.
			panel.RefreshWeaponsMoney();
		}
		else
		{
			// The taken weapon leaves the ground; its DeSpawn also closes the panel.
			playerWeapons.weaponsItemInstance.SendMessage("DeSpawn");
		}
	}
}
