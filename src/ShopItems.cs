/*
 * A shop shelf that shows an item for sale and opens the shared PickWeaponsPanel while the player
 * stands in front of it. It does nothing until CanCheck is called. PlayShelfAnim starts the shelf
 * animation and shows the item after 0.2 seconds. Update measures the distance from the player to
 * a point 0.16 units toward -z from the shelf. Within 0.1 units it opens the panel with this
 * item's price and index. Beyond that it closes the panel and resets the weapon index.
 * PlayerWeapons.checkWeapon lets only one shelf keep the panel open at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ShopItems : MonoBehaviour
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
	private int itemIndex;
	private bool canCheck;

	public virtual void Awake ()
	{
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
		// This throws if no object tagged PickWeaponsPanel exists when the shelf wakes.
		panel = (PickWeaponsPanel)GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel));
		// The item stays hidden until PlayShelfAnim reveals it.
		this.itemRender.enabled = false;
	}

	public virtual void Start ()
	{
		SetItemIndex();
		playerObj = GameObject.FindWithTag("Player");
		playerWeapons = (PlayerWeapons)playerObj.GetComponent("PlayerWeapons");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
	}

	public virtual void Update ()
	{
		if (this.canCheck)
		{
			// The trigger point sits 0.16 units toward -z from the shelf, in front of it.
			if ((Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) < 0.1f))
			{
				if (!playerCheck)
				{
					playerCheck = true;
				}
				// checkWeapon stops the panel from being set up again each frame. It also stops
				// this shelf from opening the panel while another shelf owns it.
				if (this.playerCheck && !this.playerWeapons.checkWeapon)
				{
					playerWeapons.checkWeapon = true;
					this.panel.RenderOnShopItem();
					this.panel.IsShop();
					this.panel.SetMoney(this.money);
					panel.SetItemAttr(itemIndex);
				}
			}
			// A distance of exactly 0.1 matches neither test, so nothing changes that frame.
			if ((Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) > 0.1f))
			{
				if (playerCheck)
				{
					if (this.playerWeapons.checkWeapon)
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
	/// The item is identified by comparing its sprite id with known names. If none match, itemIndex
	/// keeps its default 0.
	/// </summary>
	public virtual void SetItemIndex ()
	{
		if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Health Potion"))
		{
			itemIndex = 1;
		}
		else if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Magic Potion"))
		{
			itemIndex = 2;
		}
		else if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Speed Potion"))
		{
			itemIndex = 3;
		}
		else if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Bomb"))
		{
			itemIndex = 4;
		}
		else if (this.itemSprite.spriteId == this.itemSprite.GetSpriteIdByName("Phoenix Feather"))
		{
			itemIndex = 5;
		}
	}

	/// <summary>
	/// This does the same reset as leaving the trigger, but leaves the panel as it is.
	/// </summary>
	public virtual void RecoverCheckWeapon ()
	{
		if (playerCheck)
		{
			playerCheck = false;
			if (this.playerWeapons.checkWeapon)
			{
				this.playerWeapons.SetWeaponsIndex(0);
				this.playerWeapons.checkWeapon = false;
			}
		}
	}

	public virtual IEnumerator PlayShelfAnim ()
	{
		shelfAnim.PlayFromFrame("ShopShelfAnim", 1);
		yield return new WaitForSeconds(0.2f);
		this.itemRender.enabled = true;
	}

	public virtual void CanCheck ()
	{
		canCheck = true;
	}

	public virtual void Main ()
	{
	}
}
