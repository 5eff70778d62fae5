/*
 * Runs a pooled gem pickup that slides along negative x at the speed set through MoveSpeed and
 * stops once it is past x = -1. It keeps a pooled shadow under it at a fixed height. OnSpawned,
 * called by the pool, sets up the shadow and a random gem sprite, then sets layer 16. Update needs
 * that layer before a player within 0.08 units can collect the gem for a Gain of 1 to 3. DeSpawn
 * returns both the gem and its shadow to their pools, either on pickup or 3 seconds after
 * spawning.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;


[Serializable]
public class SkeeBijou : MonoBehaviour
{
	public tk2dSprite thisSprite;
	private Transform playerTrans;
	private Transform thisTrans;
	private GameObject playerObj;
	private Vector3 movement;
	private Transform shadowPrefab;
	private Transform shadowInstance;
	private GameObject gl;
	/// <summary>
	/// Zero until MoveSpeed is called, so the gem does not move without that call.
	/// </summary>
	private float moveSpeed;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		gl = GameObject.FindWithTag("GameLogic");
	}

	public virtual void Start()
	{
		playerObj = GameObject.FindWithTag("PlayerSkee");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
	}

	public virtual void Update()
	{
		if (shadowInstance != null)
		{
			Vector3 shadowPos = shadowInstance.position;
			shadowPos.x = thisTrans.position.x;
			shadowInstance.position = shadowPos;
			shadowPos = shadowInstance.position;
			// The shadow is pinned to this height whatever the gem's own y is.
			shadowPos.y = 0.198f;
			shadowInstance.position = shadowPos;
			shadowPos = shadowInstance.position;
			shadowPos.z = thisTrans.position.z;
			shadowInstance.position = shadowPos;
		}
		if (!(thisTrans.position.x < -1))
		{
			// Translate moves in local space, so the direction follows the gem's rotation.
			thisTrans.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * moveSpeed);
		}
		if (!(Vector3.Distance(thisTrans.position, playerTrans.position) >= 0.08f))
		{
			if (thisSprite.gameObject.layer == 16)
			{
				// Random.Range with integer bounds excludes the upper one, giving 1, 2 or 3.
				playerObj.SendMessage("Gain", UnityEngine.Random.Range(1, 4), SendMessageOptions.DontRequireReceiver);
				DeSpawn();
			}
		}
	}

	public virtual void MoveSpeed(float s)
	{
		moveSpeed = s;
	}

	public virtual IEnumerator OnSpawned()
	{
		if (gl == null)
		{
			gl = GameObject.FindWithTag("GameLogic");
		}
		shadowPrefab = PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		shadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab, new Vector3(thisTrans.position.x, 0.198f, thisTrans.position.z), Quaternion.Euler(90, 0, 0));
		shadowInstance.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		{
			// Resets x and y scale to 1 on every spawn and leaves z as it was.
			Vector3 scale = thisTrans.localScale;
			scale.x = 1;
			thisTrans.localScale = scale;
		}
		{
			Vector3 scale = thisTrans.localScale;
			scale.y = 1;
			thisTrans.localScale = scale;
		}
		// OnSpawned can run before Start on a new instance, so the player references are fetched
		// here if they are still null.
		if (playerObj == null)
		{
			playerObj = GameObject.FindWithTag("PlayerSkee");
		}
		if (playerTrans == null && playerObj != null)
		{
			playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
		}
		if (playerTrans == null && playerObj == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("PlayerSkee").GetComponent(typeof(Transform));
		}
		// Picks Bijou1 to Bijou12, since the upper bound 13 is excluded.
		int index = UnityEngine.Random.Range(1, 13);
		thisSprite.spriteId = thisSprite.GetSpriteIdByName("Bijou" + index);
		thisSprite.gameObject.layer = 16;
		yield return new WaitForSeconds(3);
		DeSpawn();
		yield break;
	}

	public virtual void OnDespawned()
	{
		gl = null;
		shadowPrefab = null;
	}

	public virtual void OnDestroy()
	{
		playerObj = null;
		playerTrans = null;
		gl = null;
		shadowPrefab = null;
		shadowInstance = null;
	}

	public virtual void DeSpawn()
	{
		// Both pools must exist under these names; the shadow goes back with the gem so it does
		// not stay in the scene.
		PoolManager.Pools["GamePool"].Despawn(thisTrans);
		PoolManager.Pools["PublicPool"].Despawn(shadowInstance);
	}

	public virtual void Main()
	{
	}
}
