/*
 * A sleeping enemy that snores at random intervals until hit, then hides its own mesh and shadow
 * and spawns a live enemy from the "Enemy" pool in its place. Each of the seven hit handlers
 * follows the same path: record the damage, hide, spawn with hp 50, wait a frame, replay facing
 * and forward the damage, then notify gl, despawn any speech bubble and play hit sounds. Start
 * caches the prefab and, when both gl.canDialog and dialog are true, invokes dialogFunc by name so
 * Dialog46 or Dialog47 can spawn the bubble. FlipL and FlipR only record flags that the handlers
 * later apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using PathologicalGames;

[Serializable]
public class SleepEnemy : MonoBehaviour
{
	private Transform thisTrans;

	private GameLogic gl;

	/// <summary>
	/// Looked up once in Start by enemyPrefabName; every hit handler spawns this same prefab.
	/// </summary>
	private Transform enemyPrefab;

	/// <summary>
	/// Overwritten by each hit handler, so it holds only the most recently spawned enemy.
	/// </summary>
	private Transform enemyInstance;

	private int damage;

	/// <summary>
	/// Set by FlipL and never cleared here; if both flags are set, the spawned enemy receives FlipL
	/// and then FlipR.
	/// </summary>
	private bool flipL;

	private bool flipR;

	public string enemyPrefabName;

	public SkinnedMeshRenderer enemyRender;

	public MeshRenderer shadowRender;

	public bool dialog;

	public string dialogFunc;

	/// <summary>
	/// Both bounds feed UnityEngine.Random.Range with floats, so each snore gap is drawn between
	/// them inclusive.
	/// </summary>
	public float sfxIntervalMin;

	public float sfxIntervalMax;

	public bool sleepSfx;

	/// <summary>
	/// Seconds since the last snore, compared against sleepSfxTimeInterval.
	/// </summary>
	private float sleepSfxTime;

	private float sleepSfxTimeInterval;

	/// <summary>
	/// Handle to the latest snore clip so SoundFX can cut it off when the enemy is hit.
	/// </summary>
	private AudioObject sfxObj;

	public bool pissSfx;

	private Transform dialogPrefab;

	/// <summary>
	/// Assigned only by Dialog46 or Dialog47, and only when gl.canDialog is true.
	/// </summary>
	private Transform dialogInstance;

	public SleepEnemy()
	{
		// Starting above zero shortens the first wait: with an interval drawn as 4, the first
		// snore comes after about 1 second of sleeping, and with an interval of 3 or less it plays
		// on the first frame.
		sleepSfxTime = 3f;
	}

	public virtual void Awake()
	{
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
		// Requires an object tagged GameLogic with a GameLogic component in the scene when this
		// object wakes.
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
	}

	public virtual void Start()
	{
		enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs[enemyPrefabName];
		if (gl.canDialog && dialog)
		{
			// dialogPrefab must be set before the SendMessage below, because the dialog method it
			// reaches spawns this prefab.
			dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];
			// Dispatches by string name; with DontRequireReceiver a dialogFunc that matches no
			// method does nothing.
			this.gameObject.SendMessage(dialogFunc, SendMessageOptions.DontRequireReceiver);
		}
		sleepSfxTimeInterval = UnityEngine.Random.Range(sfxIntervalMin, sfxIntervalMax);
	}

	public virtual void Update()
	{
		if (sleepSfx)
		{
			SleepSfx();
		}
	}

	public virtual void FlipL()
	{
		flipL = true;
	}

	public virtual void FlipR()
	{
		flipR = true;
	}

	public virtual void SleepSfx()
	{
		sleepSfxTime += Time.deltaTime;
		// Written as not-less-than, so an elapsed time equal to the interval also fires. Resetting
		// to zero drops any overshoot rather than carrying it into the next gap.
		if (!(sleepSfxTime < sleepSfxTimeInterval))
		{
			sleepSfxTime = 0f;
			sfxObj = AudioController.Play("Snore");
			// A fresh interval is drawn after each snore, so gaps vary from one to the next.
			sleepSfxTimeInterval = UnityEngine.Random.Range(sfxIntervalMin, sfxIntervalMax);
		}
	}

	/// <summary>
	/// Snoring is enabled only while the mesh is visible; after a hit hides it, this call no longer
	/// restarts the snore.
	/// </summary>
	public virtual void SleepSfxTrue()
	{
		if (enemyRender.enabled)
		{
			sleepSfx = true;
		}
	}

	/// <summary>
	/// Stops any pending snore, plays the three hit clips, and clears sleepSfx so Update stops
	/// scheduling snores.
	/// </summary>
	public virtual void SoundFX()
	{
		if (pissSfx)
		{
			gl.SendMessage("StopPissSfx", SendMessageOptions.DontRequireReceiver);
		}
		if (sfxObj != null)
		{
			sfxObj.Stop();
		}
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		AudioController.Play("StageEnemyDead");
		sleepSfx = false;
	}

	/// <summary>
	/// Hiding both renderers before spawning leaves only the spawned enemy visible at this
	/// position.
	/// </summary>
	public virtual IEnumerator ProcessHp(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 50;
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		// The coroutine resumes on a later frame, so the spawned enemy has a frame to initialise
		// before it receives the messages below.
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		// Facing is applied before the damage message so the hurt reaction plays in the recorded
		// direction.
		if (flipL)
		{
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		}
		if (flipR)
		{
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		}
		// Forwards the stored damage under the same message name this handler was called by.
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			// Removes the bubble that Dialog46 or Dialog47 spawned; the condition matches the one
			// in Start that triggered it.
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp, but the spawned enemy receives ProcessHpFall.
	/// </summary>
	public virtual IEnumerator ProcessHpFall(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		enemyInstance.SendMessage("ProcessHpFall", damage, SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp, but the spawned enemy receives ProcessHpAir.
	/// </summary>
	public virtual IEnumerator ProcessHpAir(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		enemyInstance.SendMessage("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp; the damage reaches the spawned enemy as a plain ProcessHp.
	/// </summary>
	public virtual IEnumerator ProcessHpAdd(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp; a freezing hit reaches the spawned enemy as a plain ProcessHp.
	/// </summary>
	public virtual IEnumerator ProcessHpFreeze(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp; an electric hit reaches the spawned enemy as a plain ProcessHp.
	/// </summary>
	public virtual IEnumerator Electric(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Same sequence as ProcessHp; an ice hit reaches the spawned enemy as a plain ProcessHp.
	/// </summary>
	public virtual IEnumerator IceHurt(int dmg)
	{
		damage = dmg;
		gameObject.layer = 14;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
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
		gl.SendMessage("SleepEnemyTrophy", SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog && dialog)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
		}
		SoundFX();
	}

	/// <summary>
	/// Reached through dialogFunc from Start, after dialogPrefab is set there.
	/// </summary>
	public virtual void Dialog46()
	{
		if (gl.canDialog)
		{
			// The bubble is placed at a fixed world position rather than relative to this enemy,
			// tilted 35 degrees about the X axis.
			dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, new Vector3(1.3472f, 0.2644f, -0.3829f), Quaternion.Euler(35f, 0f, 0f));
			// Message 46 is shown with ZoomL; Dialog47 uses message 47 with ZoomR.
			dialogInstance.SendMessage("Msg", 46, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Mirrors Dialog46 with its own fixed position, message 47 and ZoomR.
	/// </summary>
	public virtual void Dialog47()
	{
		if (gl.canDialog)
		{
			dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, new Vector3(2.8354f, 0.2775f, -0.1806f), Quaternion.Euler(35f, 0f, 0f));
			dialogInstance.SendMessage("Msg", 47, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
