/*
 * A shelf that offers an outfit, working the same way as the item shelves. It opens the shared
 * PickWeaponsPanel in outfit mode with this shelf's price and outfit index. Nothing happens until
 * CanCheck is called. PlayShelfAnim reveals the outfit sprite 0.2 seconds after the shelf
 * animation starts. Update tracks the player around a point 0.16 units toward -z from the shelf.
 * Entering within 0.1 units opens the panel and sets the player's checkWeapon flag. Leaving clears
 * the flag, resets the weapon index to 0 and hides the panel. Start requires an object tagged
 * Player with PlayerWeapons attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ShopOutfit : MonoBehaviour
{
	private PickWeaponsPanel panel;
	private GameObject playerObj;
	private PlayerCtrl_Touch playerCtrl;
	private Transform playerTrans;
	private Transform thisTrans;
	
	public tk2dSprite itemSprite;
	public Renderer itemRender;
	public int money;
	public tk2dSpriteAnimator shelfAnim;
	
	private bool playerCheck;
	private PlayerWeapons playerWeapons;
	private int outfitIndex;
	private bool canCheck;

	public virtual void Awake ()
	{
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
		panel = (PickWeaponsPanel)GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel));
		// Hidden until PlayShelfAnim runs, so the outfit appears with the shelf animation.
		this.itemRender.enabled = false;
	}

	public virtual void Start ()
	{
		SetOutfitIndex();
		playerObj = GameObject.FindWithTag("Player");
		playerWeapons = (PlayerWeapons)playerObj.GetComponent("PlayerWeapons");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)playerObj.GetComponent(typeof(PlayerCtrl_Touch));
	}

	public virtual void Update ()
	{
		if (this.canCheck)
		{
			// Distance is measured in 3D from the offset point to the player's position.
			if ((Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) < 0.1f))
			{
				if (!playerCheck)
				{
					playerCheck = true;
				}
				// Once checkWeapon is set, this block is skipped on later frames and for other
				// shelves, so the panel is filled once per approach.
				if (this.playerCheck && !this.playerWeapons.checkWeapon)
				{
					this.playerWeapons.checkWeapon = true;
					this.panel.RenderOnShopOutfit();
					this.panel.IsShop();
					this.panel.SetMoney(this.money);
					this.panel.SetOutfitAttr(outfitIndex);
				}
			}
			// A player exactly 0.1 away triggers neither branch.
			if ((Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) > 0.1f))
			{
				if (playerCheck)
				{
					// checkWeapon may already have been cleared by RecoverCheckWeapon. The panel
					// is still hidden here.
					if (playerWeapons.checkWeapon)
					{
						playerWeapons.SetWeaponsIndex(0);
						playerWeapons.checkWeapon = false;
					}
					panel.RenderOff();
					playerCheck = false;
				}
			}
		}
	}

	/// <summary>
	/// The index follows the number in the matching Hero sprite name. Hero7 gives 7, for example. A
	/// sprite that matches none of the listed names leaves outfitIndex at 0.
	/// </summary>
	public virtual void SetOutfitIndex ()
	{
		if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Hero1"))
		{
			outfitIndex = 1;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero2"))
		{
			outfitIndex = 2;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero4"))
		{
			outfitIndex = 4;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero5"))
		{
			outfitIndex = 5;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero6"))
		{
			outfitIndex = 6;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero7"))
		{
			outfitIndex = 7;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero8"))
		{
			outfitIndex = 8;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero9"))
		{
			outfitIndex = 9;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero10"))
		{
			outfitIndex = 10;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero11"))
		{
			outfitIndex = 11;
		}
		else if (this.itemSprite.spriteId == itemSprite.GetSpriteIdByName("Hero12"))
		{
			outfitIndex = 12;
		}
	}

	/// <summary>
	/// This clears the shelf's claim and the player's flag without touching the panel. Approaching
	/// the shelf again reopens the panel.
	/// </summary>
	public virtual void RecoverCheckWeapon ()
	{
		if (playerCheck)
		{
			playerCheck = false;
			if (playerWeapons.checkWeapon)
			{
				playerWeapons.SetWeaponsIndex(0);
				playerWeapons.checkWeapon = false;
			}
		}
	}

	public virtual IEnumerator PlayShelfAnim ()
	{
		this.shelfAnim.PlayFromFrame("ShopShelfAnim", 1);
		// The outfit renderer turns on 0.2 seconds after the shelf animation starts from frame 1.
		// The wait only works when this runs as a coroutine.
		yield return new WaitForSeconds(0.2f);
		itemRender.enabled = true;
	}

	/// <summary>
	/// Until this is called, Update ignores the player completely.
	/// </summary>
	public virtual void CanCheck ()
	{
		this.canCheck = true;
	}

	public virtual void Main ()
	{
	}
}
