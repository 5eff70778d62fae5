/*
 * A pooled barrier that stays on the player and reacts to hits only visually. Each ProcessHp
 * message ends in DamageFlash, which spawns a flash, plays the hurt shake and notifies the
 * player's SpLogic. GetPlayerTrans must run before any hit, because it supplies both the follow
 * target and the SpLogic reference that DamageFlash calls. OnSpawned resets a reused instance with
 * a random sprite and a fresh shake.
 */
using System;
using System.Collections;

[Serializable]
public class IceBarrierCtrl : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform thisTrans;
	private UnityEngine.Transform playerTrans;
	private SpLogic sL;
	private UnityEngine.Animation thisAnim;
	public tk2dSprite thisSprite;
	public UnityEngine.Animation hurtAnim;
	public ModifyColor mc;
	/// <summary>
	/// Cleared for 0.25 seconds by CanHurtYield. Only the Once handlers check it.
	/// </summary>
	private bool canHurt = true;
	private UnityEngine.Transform flashPrefab;
	private UnityEngine.Transform flashInstance;

	public virtual void Awake()
	{
		if (thisTrans == null)
		{
			thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		}
		if (thisAnim == null)
		{
			thisAnim = (UnityEngine.Animation)GetComponent(typeof(UnityEngine.Animation));
		}
	}

	public virtual void Start()
	{
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
	}

	public virtual void Update()
	{
		// Until GetPlayerTrans supplies a target, the barrier stays where it was spawned.
		if (playerTrans != null)
		{
			// The small upward offset keeps the barrier just above the player's position.
			thisTrans.position = playerTrans.position + new UnityEngine.Vector3(0, 0.0038f, 0);
		}
	}

	/// <summary>
	/// The damage value is ignored by every handler. Hits only trigger the visual response.
	/// </summary>
	public virtual void ProcessHpR(int damage)
	{
		DamageFlash();
	}

	public virtual void ProcessHpL(int damage)
	{
		DamageFlash();
	}

	public virtual void ProcessHpCutterR(int damage)
	{
		DamageFlash();
	}

	public virtual void ProcessHpCutterL(int damage)
	{
		DamageFlash();
	}

	/// <summary>
	/// Repeated Once hits within 0.25 seconds of the last accepted one produce no flash.
	/// </summary>
	public virtual void ProcessHpOnceR(int damage)
	{
		if (canHurt)
		{
			DamageFlash();
			StartCoroutine("CanHurtYield");
		}
	}

	public virtual void ProcessHpOnceL(int damage)
	{
		if (canHurt)
		{
			DamageFlash();
			StartCoroutine("CanHurtYield");
		}
	}

	public virtual void ProcessHpHardR(int damage)
	{
		DamageFlash();
	}

	public virtual void ProcessHpHardL(int damage)
	{
		DamageFlash();
	}

	public virtual IEnumerator CanHurtYield()
	{
		canHurt = false;
		yield return new UnityEngine.WaitForSeconds(0.25f);
		canHurt = true;
	}

	public virtual void DamageFlash()
	{
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new UnityEngine.Vector3(0, UnityEngine.Random.Range(0.1f, 0.15f), 0), UnityEngine.Quaternion.Euler(0, 0, 0));
		// The flash is returned to the pool after a fixed delay.
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		CoolFlash();
		// Stopping before playing restarts the shake from its start on every hit.
		hurtAnim.Stop("HurtShake");
		hurtAnim.Play("HurtShake");
		sL.BarrierHurtSp();
	}

	public virtual void GetPlayerTrans(UnityEngine.Transform t)
	{
		playerTrans = t;
		sL = (SpLogic)playerTrans.gameObject.GetComponent(typeof(SpLogic));
	}

	public virtual void CoolFlash()
	{
		StartCoroutine(mc.CoolFlash());
	}

	public virtual void OnSpawned()
	{
		if (thisTrans == null)
		{
			thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		}
		if (thisAnim == null)
		{
			thisAnim = (UnityEngine.Animation)GetComponent(typeof(UnityEngine.Animation));
		}
		// The int overload excludes the upper bound, so this yields 1 to 4, one for each sprite
		// below.
		int _i = UnityEngine.Random.Range(1, 5);
		if (_i == 1)
		{
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("Barrier01");
		}
		else
		{
			if (_i == 2)
			{
				thisSprite.spriteId = thisSprite.GetSpriteIdByName("Barrier02");
			}
			else
			{
				if (_i == 3)
				{
					thisSprite.spriteId = thisSprite.GetSpriteIdByName("Barrier03");
				}
				else
				{
					thisSprite.spriteId = thisSprite.GetSpriteIdByName("Barrier04");
				}
			}
		}
		thisAnim.Stop("BarrierShake");
		thisAnim.Play("BarrierShake");
		CoolFlash();
		// A reused instance may have been despawned while CanHurtYield was running, so the flag is
		// reset here.
		canHurt = true;
	}

	public virtual void Main()
	{
	}
}
