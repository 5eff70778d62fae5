using UnityEngine;

/// <summary>
/// The buy button of the merchant's item and outfit shelves (PickWeaponsPanel). SetItemIndex
/// (1 health potion, 2 SP potion, 3 power potion, 4 bomb, 5 phoenix feather) or SetOutfitIndex
/// says what is on offer; ChangeBuyButton and ChangeCantBuyButton say whether it can be bought
/// (money, carry limit, outfit not yet owned). Buying adds the item to the item bar or saves the
/// outfit as owned ("Outfit" + its number), and takes the price.
/// </summary>
[System.Serializable]
public class BuyItemButton_tk2d : MonoBehaviour
{
	public int itemIndex;
	public int outfitIndex;
	public bool canBuy;

	private tk2dUIItem uiItem;
	private PickWeaponsPanel panel;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
		panel = (PickWeaponsPanel)GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel));
	}

	public virtual void OnEnable()
	{
		uiItem.OnClick += Click;
	}

	public virtual void OnDisable()
	{
		uiItem.OnClick -= Click;
	}

	public virtual void SetItemIndex(int index)
	{
		itemIndex = index;
		outfitIndex = 0;
	}

	public virtual void SetOutfitIndex(int index)
	{
		outfitIndex = index;
		itemIndex = 0;
	}

	public virtual void ChangeBuyButton()
	{
		canBuy = true;
	}

	public virtual void ChangeCantBuyButton()
	{
		canBuy = false;
	}

	public virtual void Click()
	{
		if (!canBuy)
		{
			return;
		}
		if (itemIndex > 0)
		{
			// The item goes into the item bar whose counts the panel shows.
			if (itemIndex == 1) panel.itemPanel.healthPotionNum++;
			else if (itemIndex == 2) panel.itemPanel.magicPotionNum++;
			else if (itemIndex == 3) panel.itemPanel.speedPotionNum++;
			else if (itemIndex == 4) panel.itemPanel.bombNum++;
			else if (itemIndex == 5) panel.itemPanel.phoenixFeatherNum++;
			panel.DecreaseMoney();
			panel.ItemFlash();
			panel.PlayItemNumAnim();
			// Shows the new count and checks the money and the carry limit again.
			panel.SetItemAttr(itemIndex);
		}
		else if (outfitIndex > 0)
		{
			ES2.Save<int>(1, "Outfit" + outfitIndex);
			panel.DecreaseMoney();
			panel.OutfitFlash();
			// Shows the outfit as owned now.
			panel.SetOutfitAttr(outfitIndex);
		}
		AudioController.Play("Buy");
	}
}
