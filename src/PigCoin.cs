/*
 * A pooled coin that pays one unit to the player pig on contact, or despawns by itself after three
 * seconds. OnSpawned spawns a shadow from PublicPool and starts a randomly chosen animation at a
 * random frame. It then resolves the player and sets layer 16 on the animated object. Update moves
 * the shadow to stay under the coin and checks for contact. Collection happens only once that
 * layer is set. DeSpawn returns the coin to GamePool and the shadow to PublicPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PigCoin : MonoBehaviour
{
	public tk2dSpriteAnimator coinAnim;
	
	private Transform playerTrans;
	private Transform thisTrans;
	private GameObject playerObj;
	
	private Vector3 movement;
	
	Transform shadowPrefab;
	Transform shadowInstance;
	
	public virtual void Awake ()
	{
		// Cached here because a reused pooled instance does not run Awake again.
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
	}

	public virtual void Start ()
	{
		playerObj = GameObject.FindWithTag("PlayerPig");
		playerTrans = (Transform)playerObj.GetComponent(typeof(Transform));
	}

	public virtual void Update ()
	{
		if (this.shadowInstance != null)
		{
			// The shadow copies the coin's x and z but keeps y at 0.198, the height used when it
			// was spawned.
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
		// The contact test is a 3D distance under 0.08 between the coin and the player pig.
		if ((Vector3.Distance(this.thisTrans.position, this.playerTrans.position) < 0.08f))
		{
			// Layer 16 is set near the end of OnSpawned, so no payout happens before spawning has
			// finished.
			if (this.coinAnim.gameObject.layer == 16)
			{
				this.playerObj.SendMessage("Gain", 1, SendMessageOptions.DontRequireReceiver);
				this.DeSpawn();
			}
		}
	}

	public virtual IEnumerator OnSpawned ()
	{
		this.shadowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		this.shadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.shadowPrefab, new Vector3(this.thisTrans.position.x, 0.198f, this.thisTrans.position.z), Quaternion.Euler(90, 0, 0));
		this.shadowInstance.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		float randomValue = UnityEngine.Random.value;
		// A uniform value in [0, 1] picks each animation about half the time.
		if (randomValue <= 0.5f)
		{
			// The start frame is 1 to 17, because the integer upper bound is exclusive. This stops
			// all coins from animating in step.
			this.coinAnim.PlayFromFrame("Coin02", UnityEngine.Random.Range(1, 18));
		}
		else
		{
			this.coinAnim.PlayFromFrame("Coin", UnityEngine.Random.Range(1, 18));
		}
		Vector3 scale = this.thisTrans.localScale;
		scale.x = 1;
		this.thisTrans.localScale = scale;
		scale = this.thisTrans.localScale;
		scale.y = 1;
		this.thisTrans.localScale = scale;
		// If the fields are still null, Start has not run yet, so the player is looked up here
		// before Update needs it.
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
		this.coinAnim.gameObject.layer = 16;
		// The coin despawns after three seconds unless it was collected first.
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
