/*
 * Runs a shop shelf that offers one weapon when the player stands on it. Awake hides the item
 * sprites and finds the weapons panel. Start works out which weapon the shelf shows and caches the
 * player's components. Once CanCheck has been called, Update fills the panel when the player
 * arrives and closes it when the player leaves. The player's PlayerWeapons.checkWeapon flag is
 * shared: this shelf sets it on arrival, and clears it and resets the player's weapon index to 0
 * on departure or in RecoverCheckWeapon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ShopWeapons : MonoBehaviour
{
	private PickWeaponsPanel panel;
	private GameObject playerObj;
	private PlayerCtrl_Touch playerCtrl;
	private Transform playerTrans;
	private Transform thisTrans;
	public tk2dSprite itemSprite;
	public tk2dSprite itemShadowSprite;
	public Renderer itemRender;
	public Renderer itemShadowRender;
	/// <summary>
	/// Price passed to the panel through SetMoney when the player steps onto the shelf.
	/// </summary>
	public int money;
	public tk2dSpriteAnimator shelfAnim;
	/// <summary>
	/// True while the player is in range of this shelf, so the leave branch in Update runs once per
	/// visit rather than every frame.
	/// </summary>
	private bool playerCheck;
	private PlayerWeapons playerWeapons;
	/// <summary>
	/// Weapon number 1 to 45 taken from the item sprite name in SetWeaponsIndex; stays 0 if the
	/// sprite matches none of them.
	/// </summary>
	private int weaponsIndex;
	/// <summary>
	/// Update does nothing until CanCheck sets this, and nothing in this class clears it again.
	/// </summary>
	private bool canCheck;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		panel = (PickWeaponsPanel)GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel));
		// The item stays hidden until PlayShelfAnim enables these renderers.
		itemRender.enabled = false;
		itemShadowRender.enabled = false;
	}

	public virtual void Start()
	{
		// Reads itemSprite.spriteId, so the shelf's sprite must be set before Start; a later
		// sprite change is not picked up unless SetWeaponsIndex is called again.
		SetWeaponsIndex();
		playerObj = GameObject.FindWithTag("Player");
		playerWeapons = (PlayerWeapons)playerObj.GetComponent("PlayerWeapons");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)playerObj.GetComponent(typeof(PlayerCtrl_Touch));
	}

	public virtual void Update()
	{
		if (canCheck)
		{
			// The trigger point sits 0.16 units behind the shelf on z, and the player counts as on
			// the shelf within 0.1 of it; a shelf at z 1.0 gives a trigger point at z 0.84.
			if (!(Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) >= 0.1f))
			{
				if (!playerCheck)
				{
					playerCheck = true;
				}
				// Runs only while checkWeapon is false, so the panel is filled once per visit; if
				// the flag is already true when the player arrives, this shelf leaves the panel as
				// it is.
				if (playerCheck && !playerWeapons.checkWeapon)
				{
					playerWeapons.checkWeapon = true;
					playerWeapons.SetWeaponsIndex(weaponsIndex);
					panel.RenderOnShop();
					panel.IsShop();
					panel.SetMoney(money);
					panel.SetAttr(weaponsIndex);
				}
			}
			// This is the exact opposite of the range test above, so leaving is handled on the
			// first frame the player is 0.1 or more away.
			if (!(Vector3.Distance(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z - 0.16f), playerTrans.position) < 0.1f))
			{
				if (playerCheck)
				{
					if (playerWeapons.checkWeapon)
					{
						// Index 0 is the value this class uses for no shop weapon selected on the
						// player.
						playerWeapons.SetWeaponsIndex(0);
						playerWeapons.checkWeapon = false;
					}
					// The panel is hidden even when checkWeapon had already been cleared.
					panel.RenderOff();
					playerCheck = false;
				}
			}
		}
	}

	public virtual void SetWeaponsIndex()
	{
		// Tests the current sprite against Weapons1 to Weapons45 in order and keeps the first
		// match, so a sprite named Weapons12 gives 12; a sprite with no match leaves weaponsIndex
		// as it was.
		if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons1"))
		{
			weaponsIndex = 1;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons2"))
		{
			weaponsIndex = 2;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons3"))
		{
			weaponsIndex = 3;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons4"))
		{
			weaponsIndex = 4;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons5"))
		{
			weaponsIndex = 5;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons6"))
		{
			weaponsIndex = 6;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons7"))
		{
			weaponsIndex = 7;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons8"))
		{
			weaponsIndex = 8;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons9"))
		{
			weaponsIndex = 9;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons10"))
		{
			weaponsIndex = 10;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons11"))
		{
			weaponsIndex = 11;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons12"))
		{
			weaponsIndex = 12;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons13"))
		{
			weaponsIndex = 13;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons14"))
		{
			weaponsIndex = 14;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons15"))
		{
			weaponsIndex = 15;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons16"))
		{
			weaponsIndex = 16;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons17"))
		{
			weaponsIndex = 17;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons18"))
		{
			weaponsIndex = 18;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons19"))
		{
			weaponsIndex = 19;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons20"))
		{
			weaponsIndex = 20;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons21"))
		{
			weaponsIndex = 21;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons22"))
		{
			weaponsIndex = 22;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons23"))
		{
			weaponsIndex = 23;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons24"))
		{
			weaponsIndex = 24;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons25"))
		{
			weaponsIndex = 25;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons26"))
		{
			weaponsIndex = 26;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons27"))
		{
			weaponsIndex = 27;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons28"))
		{
			weaponsIndex = 28;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons29"))
		{
			weaponsIndex = 29;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons30"))
		{
			weaponsIndex = 30;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons31"))
		{
			weaponsIndex = 31;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons32"))
		{
			weaponsIndex = 32;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons33"))
		{
			weaponsIndex = 33;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons34"))
		{
			weaponsIndex = 34;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons35"))
		{
			weaponsIndex = 35;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons36"))
		{
			weaponsIndex = 36;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons37"))
		{
			weaponsIndex = 37;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons38"))
		{
			weaponsIndex = 38;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons39"))
		{
			weaponsIndex = 39;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons40"))
		{
			weaponsIndex = 40;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons41"))
		{
			weaponsIndex = 41;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons42"))
		{
			weaponsIndex = 42;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons43"))
		{
			weaponsIndex = 43;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons44"))
		{
			weaponsIndex = 44;
		}
		else if (itemSprite.spriteId == itemSprite.GetSpriteIdByName("Weapons45"))
		{
			weaponsIndex = 45;
		}
	}

	/// <summary>
	/// Releases this shelf's hold on the player's weapon state without touching the panel, and acts
	/// only if the player was on the shelf.
	/// </summary>
	public virtual void RecoverCheckWeapon()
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

	/// <summary>
	/// Coroutine to be run with StartCoroutine: it plays the shelf animation from frame 1, then
	/// shows the item and its shadow 0.2 seconds later.
	/// </summary>
	public virtual IEnumerator PlayShelfAnim()
	{
		shelfAnim.PlayFromFrame("ShopShelfAnim", 1);
		yield return new WaitForSeconds(0.2f);
		itemRender.enabled = true;
		itemShadowRender.enabled = true;
		yield break;
	}

	public virtual void CanCheck()
	{
		// Turns on the proximity checks in Update.
		canCheck = true;
	}

	public virtual void Main()
	{
	}
}
