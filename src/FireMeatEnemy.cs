using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Serializable attribute on a MonoBehaviour that stands in for an enemy until first hit: once
/// struck, it hides itself and hands the hit to a freshly spawned pooled "Enemy01".
/// </summary>
[Serializable]
public class FireMeatEnemy : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake and used as the spawn position for the replacement enemy.
	/// </summary>
	private Transform thisTrans;

	private GameLogic gl;

	private Transform enemyPrefab;

	private Transform enemyInstance;

	private int damage;

	/// <summary>
	/// Set by FlipL and FlipR and only read later, when a hit arrives. Each is forwarded to the
	/// spawned enemy. Nothing clears them, so if both were set, both messages are sent, FlipL
	/// first.
	/// </summary>
	private bool flipL;

	private bool flipR;

	private AudioController publicAudio;

	/// <summary>
	/// Assigned in the Inspector. Both renderers are turned off on the first hit, so this object
	/// stays in the scene but is no longer drawn.
	/// </summary>
	public SkinnedMeshRenderer enemyRender;

	public MeshRenderer shadowRender;

	private Transform dialogPrefab;

	/// <summary>
	/// Holds the dialog from Dialog27 until Dialog28 despawns it back to the "PublicPool" and
	/// reuses the field for the next dialog.
	/// </summary>
	private Transform dialogInstance;

	public virtual void Awake()
	{
		// Requires objects tagged "PublicAudio" and "GameLogic" to exist when Awake runs. The
		// GameLogic reference is later read for canDialog and messaged with PassiveEnemy.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
	}

	public virtual void Start()
	{
		// Pool lookups happen in Start rather than Awake. Both pools and their "Enemy01" and
		// "Dialog" prefabs must already be registered at that point.
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy01"];
		dialogPrefab = PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		Dialog27();
	}

	public virtual void Update()
	{
	}

	public virtual void FlipL()
	{
		flipL = true;
	}

	public virtual void FlipR()
	{
		flipR = true;
	}

	/// <summary>
	/// Fires two audio clips by name through the AudioController static API. The publicAudio field
	/// cached in Awake is not used for this.
	/// </summary>
	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitMetal");
	}

	/// <summary>
	/// Each hit coroutine runs the same sequence. It moves this object to layer 14, hides it,
	/// spawns an "Enemy01" here with hp 50, and tells GameLogic "PassiveEnemy". After a short wait
	/// it grounds the new enemy, starts its hurt state, copies the flip flags and forwards the
	/// damage. Every call spawns another enemy and overwrites enemyInstance.
	/// </summary>
	public virtual IEnumerator ProcessHp(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		// 0.001 seconds ends the wait no sooner than the next frame. This gives the spawned enemy
		// its own initialisation before it receives the messages below.
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		// The enemy's hp is set to 50 before the damage arrives. For example, dmg 20 is applied to
		// that fresh 50.
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator ProcessHpFall(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		// Unlike most variants, the fall hit forwards its own message name, so the enemy runs its
		// falling-damage handling.
		enemyInstance.SendMessage("ProcessHpFall", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator ProcessHpAir(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		// The air hit likewise forwards "ProcessHpAir" rather than plain "ProcessHp".
		enemyInstance.SendMessage("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator ProcessHpAdd(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		// The add, freeze, electric and ice variants all forward plain "ProcessHp". Only the entry
		// point differs.
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator ProcessHpFreeze(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator Electric(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual IEnumerator IceHurt(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Dialog28());
	}

	public virtual void OnDestroy()
	{
		enemyRender = null;
		shadowRender = null;
	}

	public virtual void Dialog27()
	{
		// The dialog is skipped entirely while GameLogic's canDialog is false. In that case
		// dialogInstance stays unset.
		if (gl.canDialog)
		{
			// The position and the 35-degree X tilt are world-space values, independent of where
			// this object sits.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, new Vector3(5.4492f, 0.2531f, 0.0043f), Quaternion.Euler(35f, 0f, 0f));
			dialogInstance.SendMessage("Msg", 27, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator Dialog28()
	{
		if (gl.canDialog)
		{
			// Returns the message-27 dialog to the pool and waits one frame before spawning the
			// next one.
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
			yield return null;
			// The dialog is parented to the spawned enemy, so it follows that enemy. With the
			// enemy at (1, 0, 0), it appears at (0.848751, 0.146823, 0.0635786).
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, enemyInstance.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), Quaternion.Euler(35f, 0f, 0f), enemyInstance);
			dialogInstance.SendMessage("Msg", 28, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
			// Schedules message 28 to return to the pool after 2 seconds.
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2f);
		}
	}

	public virtual void Main()
	{
	}
}
