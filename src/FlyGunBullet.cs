/*
 * A pooled projectile that, on spawn, aims at the object tagged "Player" and flies that way each
 * frame, checking a sphere around itself for colliders on hitMask. Each overlapping collider gets
 * a ProcessHpL or ProcessHpR message, chosen by the sign of the x movement, and the bullet then
 * dies. Dying shows a randomly flipped spark from the "GamePool" pool and returns the bullet to
 * it. The bullet also dies below a fixed height or four seconds after spawning, and boss mode,
 * which widens the hit radius, is cleared on despawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class FlyGunBullet : MonoBehaviour
{
	private Transform thisTrans;

	private Vector3 movement;

	private bool dead;

	private Transform sparkPrefab;

	private Transform sparkInstance;

	private Transform targetTrans;

	public float moveSpeed;

	private bool bossMode;

	private Collider[] hitsC;

	private Collider hitC;

	public LayerMask hitMask;

	public float atkRange;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!dead)
		{
			Cast();
		}
		// Dead is guarded by the dead flag, so calling it on every frame below this height has no
		// further effect.
		if ((double)thisTrans.position.y <= 0.198176652193069)
		{
			Dead();
		}
		// Normalizing first makes speed independent of distance to the player; for example,
		// moveSpeed 5 at 60 fps moves about 0.083 units per frame.
		movement.Normalize();
		movement.y *= moveSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		thisTrans.Translate(movement);
	}

	public virtual void Cast()
	{
		if (!bossMode)
		{
			// Positive x sends ProcessHpL; zero or negative x sends ProcessHpR.
			if (!(movement.x <= 0f))
			{
				hitsC = Physics.OverlapSphere(thisTrans.position, atkRange, hitMask.value);
				for (int i = 0; i < hitsC.Length; i++)
				{
					hitC = hitsC[i];
					// The integer Range excludes its upper bound, so damage is 2 or 3. Every
					// overlapping collider is still messaged, because later calls to Dead do
					// nothing.
					hitC.GetComponent<Collider>().SendMessage("ProcessHpL", UnityEngine.Random.Range(2, 4), SendMessageOptions.DontRequireReceiver);
					Dead();
				}
			}
			else
			{
				hitsC = Physics.OverlapSphere(thisTrans.position, atkRange, hitMask.value);
				for (int j = 0; j < hitsC.Length; j++)
				{
					hitC = hitsC[j];
					hitC.GetComponent<Collider>().SendMessage("ProcessHpR", UnityEngine.Random.Range(2, 4), SendMessageOptions.DontRequireReceiver);
					Dead();
				}
			}
		}
		else if (!(movement.x <= 0f))
		{
			// Boss mode uses 1.2 times atkRange, so a range of 0.5 becomes 0.6.
			hitsC = Physics.OverlapSphere(thisTrans.position, atkRange * 1.2f, hitMask.value);
			for (int k = 0; k < hitsC.Length; k++)
			{
				hitC = hitsC[k];
				hitC.GetComponent<Collider>().SendMessage("ProcessHpL", UnityEngine.Random.Range(2, 4), SendMessageOptions.DontRequireReceiver);
				Dead();
			}
		}
		else
		{
			hitsC = Physics.OverlapSphere(thisTrans.position, atkRange * 1.2f, hitMask.value);
			for (int l = 0; l < hitsC.Length; l++)
			{
				hitC = hitsC[l];
				hitC.GetComponent<Collider>().SendMessage("ProcessHpR", UnityEngine.Random.Range(2, 4), SendMessageOptions.DontRequireReceiver);
				Dead();
			}
		}
	}

	public virtual void BossModeTrue()
	{
		bossMode = true;
	}

	public virtual void Dead()
	{
		if (!dead)
		{
			dead = true;
			sparkInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(sparkPrefab, thisTrans.position, Quaternion.Euler(0f, 0f, 0f));
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(sparkInstance, 0.5f);
			// The roll yields 1 or 2, giving an even chance of a mirrored spark.
			int flipRoll = UnityEngine.Random.Range(1, 3);
			if (flipRoll == 1)
			{
				Vector3 scale = sparkInstance.localScale;
				scale.x = 1f;
				sparkInstance.localScale = scale;
			}
			else
			{
				Vector3 flippedScale = sparkInstance.localScale;
				flippedScale.x = -1f;
				sparkInstance.localScale = flippedScale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
	}

	public virtual IEnumerator OnSpawned()
	{
		if (thisTrans == null)
		{
			thisTrans = GetComponent(typeof(Transform)) as Transform;
		}
		if (sparkPrefab == null)
		{
			sparkPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlyGunBulletSpark"];
		}
		if (targetTrans == null)
		{
			targetTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		}
		dead = false;
		// Direction is computed once here, so the bullet flies straight and does not follow the
		// player.
		movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x, targetTrans.position.y - thisTrans.position.y, targetTrans.position.z - thisTrans.position.z);
		// Capping y at -0.1 keeps the bullet descending, so it eventually reaches the height check
		// in Update.
		if (!(movement.y <= -0.1f))
		{
			movement.y = -0.1f;
		}
		yield return new WaitForSeconds(4f);
		Dead();
	}

	public virtual void OnDespawned()
	{
		// Pooled instances are reused, so boss mode must not carry over to the next spawn.
		bossMode = false;
	}

	public virtual void Main()
	{
	}
}
