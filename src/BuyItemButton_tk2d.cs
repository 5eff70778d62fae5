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
	private GameObject panelObj;
	private ItemPanel itemPanel;

	public virtual void Awake()
	{
		uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
		panelObj = GameObject.FindWithTag("PickWeaponsPanel");
		itemPanel = (ItemPanel)GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel));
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
			if (itemIndex == 1) itemPanel.healthPotionNum++;
			else if (itemIndex == 2) itemPanel.magicPotionNum++;
			else if (itemIndex == 3) itemPanel.speedPotionNum++;
			else if (itemIndex == 4) itemPanel.bombNum++;
			else if (itemIndex == 5) itemPanel.phoenixFeatherNum++;
			panelObj.SendMessage("DecreaseMoney");
			panelObj.SendMessage("ItemFlash");
			panelObj.SendMessage("PlayItemNumAnim");
			// Shows the new count and checks the money and the carry limit again.
			panelObj.SendMessage("SetItemAttr", itemIndex);
		}
		else if (outfitIndex > 0)
		{
			ES2.Save<int>(1, "Outfit" + outfitIndex);
			panelObj.SendMessage("DecreaseMoney");
			panelObj.SendMessage("OutfitFlash");
			panelObj.SendMessage("SetOutfitAttr", outfitIndex);
		}
		AudioController.Play("Buy");
	}
}
