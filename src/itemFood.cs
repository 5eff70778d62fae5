/*
 * Runs a collectible food item. When it is spawned from a pool, it picks a random food sprite and
 * plays a bounce, and it becomes collectable after 0.52 s. If it is still uncollected 20 s later,
 * it blinks for one second and returns to its pool. Update sends the player an Eat amount once the
 * player is within 0.06 units and the animated child is on layer 16. Items with notSpawn set are
 * collectable from Start and are deactivated instead of despawned.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class itemFood : MonoBehaviour
{
	public bool notSpawn;

	private Animation itemAnim;

	private Transform itemAnimTrans;

	private GameObject playerObj;

	private Transform playerTrans;

	private Transform thisTrans;

	private tk2dSprite thisSprite;

	private Renderer itemRender;

	public bool spec;

	private int spriteIndex;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		// spec selects which child renderer is shown and blinked: Food/Spec for special items,
		// Food otherwise.
		if (spec)
		{
			itemRender = (Renderer)transform.Find("Food/Spec").GetComponent(typeof(Renderer));
		}
		else
		{
			itemRender = (Renderer)transform.Find("Food").GetComponent(typeof(Renderer));
		}
		// The first Animation in the children also carries the tk2dSprite and holds the layer that
		// gates pickup.
		itemAnim = (Animation)GetComponentInChildren(typeof(Animation));
		itemAnimTrans = (Transform)itemAnim.gameObject.GetComponent(typeof(Transform));
		thisSprite = (tk2dSprite)itemAnim.gameObject.GetComponent(typeof(tk2dSprite));
	}

	public virtual void Start()
	{
		playerObj = GameObject.FindWithTag("Player");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
		// notSpawn items are shown and made collectable at once, rather than waiting for the
		// OnSpawned delay.
		if (notSpawn)
		{
			itemRender.enabled = true;
			itemAnim.gameObject.layer = 16;
		}
	}

	public virtual void Update()
	{
		int num = default(int);
		// Layer 16 marks the item as collectable; OnSpawned keeps it on layer 14 during the
		// bounce.
		if (Vector3.Distance(thisTrans.position, playerTrans.position) < 0.06f && itemAnim.gameObject.layer == 16)
		{
			if (!spec)
			{
				// Random.Range with int bounds excludes the upper bound, so sprites 1-5 give 5-10,
				// sprites 6-10 give 15-20 and spec items give 2-4. An index still at 0 falls in
				// the first tier.
				if (spriteIndex <= 5)
				{
					num = UnityEngine.Random.Range(5, 11);
				}
				else if (spriteIndex > 5 && spriteIndex <= 10)
				{
					num = UnityEngine.Random.Range(15, 21);
				}
			}
			else
			{
				num = UnityEngine.Random.Range(2, 5);
			}
			playerObj.SendMessage("Eat", num, SendMessageOptions.DontRequireReceiver);
			// Pooled items go back to their pool, while notSpawn items are only deactivated.
			if (!notSpawn)
			{
				DeSpawn();
			}
			else
			{
				HideThis();
			}
		}
	}

	public virtual System.Collections.IEnumerator OnSpawned()
	{
		// Player references are cleared on despawn, so each spawn looks them up again.
		if (playerObj == null)
		{
			playerObj = GameObject.FindWithTag("Player");
		}
		if (playerTrans == null && playerObj != null)
		{
			playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
		}
		if (playerTrans == null && playerObj == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
		// The index runs from 1 to 10. For example, 7 selects sprite Food7 and the 15-20 tier in
		// Update.
		spriteIndex = UnityEngine.Random.Range(1, 11);
		thisSprite.spriteId = thisSprite.GetSpriteIdByName(RuntimeServices.op_Addition("Food", spriteIndex.ToString()));
		itemRender.enabled = true;
		itemAnim.Play("itemBounce");
		// Layer 14 keeps Update from awarding food during the first 0.52 s.
		itemAnim.gameObject.layer = 14;
		yield return new WaitForSeconds(0.52f);
		itemAnim.gameObject.layer = 16;
		yield return new WaitForSeconds(20f);
		// An item left uncollected blinks after a further 20 s, then despawns.
		StartCoroutine(Twink());
	}

	public virtual void OnDespawned()
	{
		// Cleared so that a reused instance does not keep a stale player.
		playerObj = null;
		playerTrans = null;
	}

	public virtual void OnDestroy()
	{
		playerObj = null;
		playerTrans = null;
	}

	public virtual void DeSpawn()
	{
		// Spec items go to GamePool and others to PublicPool; Twink makes the same choice.
		if (spec)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
		else
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thisTrans);
		}
	}

	public virtual void HideThis()
	{
		this.gameObject.SetActiveRecursively(false);
	}

	public virtual void DespawnShadow()
	{
	}

	public virtual System.Collections.IEnumerator Twink()
	{
		// Ten off/on cycles with 0.05 s per step last 1 s before the item is despawned.
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		if (spec)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
		else
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thisTrans);
		}
	}

	public virtual void Main()
	{
	}
}
