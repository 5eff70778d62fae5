// Stands in for Purchaser and the app store behind it (billing). No store is reachable, so every purchase
// answers unpaid and the game's failure path runs: nothing is credited. There is no key or setting that pays.
using UnityEngine;

internal static class AppStore
{
	public static bool Purchase(string productId)
	{
		return false;
	}
}

public class Purchaser : MonoBehaviour
{
	private const string Consumable01 = "consumable01";
	private const string Consumable02 = "consumable02";
	private const string Consumable03 = "consumable03";
	private const string Consumable04 = "consumable04";

	// The map shows its purchase overlay while the store answers (IAPProcessTrue) and hides it again when
	// the answer comes (IAPProcessFalse); the map's script sits on the object tagged GameLogic.
	private void Buy(string productId)
	{
		GameObject map = GameObject.FindWithTag("GameLogic");
		if (map != null) map.SendMessage("IAPProcessTrue", SendMessageOptions.DontRequireReceiver);
		bool paid = AppStore.Purchase(productId);
		if (map != null) map.SendMessage("IAPProcessFalse", SendMessageOptions.DontRequireReceiver);
		if (paid)
		{
			Debug.Log("Purchaser: " + productId + " paid.");
		}
		else
		{
			Debug.Log("Purchaser: " + productId + " failed: unpaid.");
		}
	}

	public void BuyConsumable01()
	{
		Buy(Consumable01);
	}

	public void BuyConsumable02()
	{
		Buy(Consumable02);
	}

	public void BuyConsumable03()
	{
		Buy(Consumable03);
	}

	public void BuyConsumable04()
	{
		Buy(Consumable04);
	}
}
