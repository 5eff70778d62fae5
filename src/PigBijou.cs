/*
 * A pooled pickup that rewards the player pig when it comes close, then sends itself and its
 * shadow back to their pools. OnSpawned picks a random Bijou sprite, spawns a shadow from
 * PublicPool, sets the sprite's layer to 16 and despawns the pickup after three seconds. Update
 * keeps the shadow under the pickup. When the pig is within reach and the layer is 16, Update
 * sends Gain and despawns. DeSpawn releases both pooled objects together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PigBijou : MonoBehaviour
{
	public tk2dSprite thisSprite;
	
	private Transform playerTrans;
	private Transform thisTrans;
	private GameObject playerObj;
	
	private Vector3 movement;
	
	Transform shadowPrefab;
	Transform shadowInstance;
	
	public virtual void Awake ()
	{
		// Awake runs once per object, not on each reuse from the pool, so only per-object
		// references are cached here.
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
	}

	public virtual void Start ()
	{
		// This throws if no object tagged PlayerPig exists. OnSpawned repeats the lookup as a
		// fallback.
		playerObj = GameObject.FindWithTag("PlayerPig");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
	}

	public virtual void Update ()
	{
		if (this.shadowInstance != null)
		{
			// Only x and z follow the pickup. y stays at 0.198, the height the shadow was spawned
			// at, so the shadow stays on the ground while the pickup is higher.
			float xN = this.thisTrans.position.x;
			Vector3 posN = this.shadowInstance.position;
			posN.x = xN;
			this.shadowInstance.position = posN;
			float yN = 0.198f;
			posN = this.shadowInstance.position;
			posN.y = yN;
			this.shadowInstance.position = posN;
			float zN = this.thisTrans.position.z;
			posN = this.shadowInstance.position;
			posN.z = zN;
			this.shadowInstance.position = posN;
		}
		// Reach is 0.08 world units, measured in 3D between the two positions.
		if ((Vector3.Distance(this.thisTrans.position, this.playerTrans.position) < 0.08f))
		{
			if (this.thisSprite.gameObject.layer == 16)
			{
				// Integer Random.Range excludes its upper bound, so Gain receives 1, 2 or 3.
				this.playerObj.SendMessage("Gain", UnityEngine.Random.Range(1, 4), SendMessageOptions.DontRequireReceiver);
				this.DeSpawn();
			}
		}
	}

	public virtual IEnumerator OnSpawned ()
	{
		this.shadowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		this.shadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.shadowPrefab, new Vector3(this.thisTrans.position.x, 0.198f, this.thisTrans.position.z), Quaternion.Euler(90, 0, 0));
		this.shadowInstance.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Vector3 scale = this.thisTrans.localScale;
		scale.x = 1;
		this.thisTrans.localScale = scale;
		scale = this.thisTrans.localScale;
		scale.y = 1;
		this.thisTrans.localScale = scale;
		if (this.playerObj == null)
		{
			this.playerObj = GameObject.FindWithTag("PlayerPig");
		}
		if (this.playerTrans == null && this.playerObj != null)
		{
			this.playerTrans = (Transform)this.playerObj.GetComponent(typeof(Transform));
		}
		if (this.playerTrans == null && this.playerObj == null)
		{
			this.playerTrans = (Transform)GameObject.FindWithTag("PlayerPig").GetComponent(typeof(Transform));
		}
		// Range(1, 13) gives 1 to 12, so the sprite is one of Bijou1 to Bijou12.
		this.thisSprite.spriteId = this.thisSprite.GetSpriteIdByName("Bijou" + UnityEngine.Random.Range(1, 13));
		this.thisSprite.gameObject.layer = 16;
		// The wait only takes effect when this runs as a coroutine. The pickup then despawns
		// whether or not it was collected.
		yield return new UnityEngine.WaitForSeconds(3);
		this.DeSpawn();
	}

	public virtual void OnDespawned ()
	{
		this.shadowPrefab = null;
	}

	public virtual void OnDestroy ()
	{
		this.playerObj = null;
		this.playerTrans = null;
		this.shadowPrefab = null;
		this.shadowInstance = null;
	}

	public virtual void DeSpawn ()
	{
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.thisTrans);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.shadowInstance);
	}

	public virtual void Main ()
	{
	}
}
