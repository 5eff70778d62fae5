/*
 * Stands in as a dormant bucket-shaped enemy that, once hit, hands the fight over to a pooled live
 * enemy spawned at its position. Update plays a cry sound in step with animation "03". CutAnim
 * moves the idle animation along, and FlipL and FlipR record a facing. Each damage coroutine
 * switches this object to layer 14, plays the burst-out animation, and spawns an "Enemy11"
 * instance with 200 hp. It then tells GameLogic and, a moment later, forwards the facing and the
 * damage to the new enemy. Awake must run before any hit, because the damage coroutines use gl.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class BucketEnemy : MonoBehaviour
{
	public Transform thisAnimTrans;
	public Animation thisAnim;
	public Renderer shadowRender;
	/// <summary>
	/// Found once in Awake and reused by every damage coroutine to send "PassiveEnemy".
	/// </summary>
	private GameLogic gl;
	private Transform enemyPrefab;
	private Transform enemyInstance;
	private AudioController publicAudio;
	public Transform sfxBoneTrans;
	/// <summary>
	/// Armed when true, so the cry plays only once for each time the sound bone crosses the
	/// threshold.
	/// </summary>
	private bool sfxTrigger = true;
	/// <summary>
	/// Facing flags set by FlipL and FlipR, and nothing here clears them. Once set, they are passed
	/// to every enemy spawned afterwards, and both can be true at the same time.
	/// </summary>
	private bool flipL;
	private bool flipR;

	public virtual void Awake()
	{
		// FindWithTag returns null when no object has the tag, so a missing "PublicAudio" or
		// "GameLogic" object makes Awake throw here.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
	}

	public virtual void Start()
	{
		// Looked up in Start rather than Awake, then used as the prefab for every spawn in the
		// damage coroutines.
		enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy11"];
	}

	public virtual void Update()
	{
		// The cry is only tracked while clip "03" plays; in any other clip sfxTrigger keeps
		// whatever state it had.
		if (thisAnim.IsPlaying("03"))
		{
			if (sfxTrigger)
			{
				// Edge trigger on the bone's local x. For example, with x moving through 20, 26,
				// 30, 22 and 27, the cry plays at 26 and again at 27, but not at 30.
				if (sfxBoneTrans.localPosition.x >= 25)
				{
					AudioController.Play("EnemyCry");
					sfxTrigger = false;
				}
			}
			else if (sfxBoneTrans.localPosition.x < 25)
			{
				// Re-arms the trigger once the bone drops back below 25.
				sfxTrigger = true;
			}
		}
	}

	/// <summary>
	/// Restarts clip "02" and, after 1.78 seconds, switches to "03". If SpawnEnemy has started "04"
	/// in the meantime, the switch is skipped so the burst-out clip is not cut off.
	/// </summary>
	public virtual System.Collections.IEnumerator CutAnim()
	{
		thisAnim.Stop();
		thisAnim.Play("02");
		yield return new WaitForSeconds(1.78f);
		if (!thisAnim.IsPlaying("04"))
		{
			thisAnim.Stop();
			thisAnim.Play("03");
		}
	}

	/// <summary>
	/// Hides the shadow and plays clip "04" with a cry. Every damage coroutine calls this before
	/// spawning the live enemy.
	/// </summary>
	public virtual void SpawnEnemy()
	{
		shadowRender.enabled = false;
		thisAnim.Stop();
		thisAnim.Play("04");
		AudioController.Play("EnemyCry");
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
	/// Plays both hit sounds together on each call.
	/// </summary>
	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitMetal");
	}

	/// <summary>
	/// Damage entry point. It spawns a fresh enemy on each call, so two hits start two coroutines
	/// and spawn two enemies.
	/// </summary>
	public virtual System.Collections.IEnumerator ProcessHp(int dmg)
	{
		// Layer 14 is set first, before the spawn, and is never reset in this class.
		gameObject.layer = 14;
		SpawnEnemy();
		// Spawned at the animated body's position rather than this object's transform.
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
		// Sent without a receiver check, so nothing happens if GameLogic lacks a handler.
		gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		// Yields so the messages below reach the spawned enemy on a later frame, not the frame it
		// was spawned in.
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
		// The damage value is passed through unchanged, as the message's single argument.
		enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same sequence as ProcessHp, but it ends by forwarding "ProcessHpFall".
	/// </summary>
	public virtual System.Collections.IEnumerator ProcessHpFall(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		enemyInstance.SendMessage("ProcessHpFall", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same sequence as ProcessHp, but it ends by forwarding "ProcessHpAir".
	/// </summary>
	public virtual System.Collections.IEnumerator ProcessHpAir(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		enemyInstance.SendMessage("ProcessHpAir", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same spawn sequence as ProcessHp.
	/// </summary>
	public virtual System.Collections.IEnumerator ProcessHpAdd(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		// Forwards plain "ProcessHp" rather than a message matching this method's name.
		enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same sequence as ProcessHp, and it also forwards plain "ProcessHp".
	/// </summary>
	public virtual System.Collections.IEnumerator ProcessHpFreeze(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same sequence as ProcessHp; the damage reaches the spawned enemy as "ProcessHp".
	/// </summary>
	public virtual System.Collections.IEnumerator Electric(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same sequence as ProcessHp; the damage reaches the spawned enemy as "ProcessHp".
	/// </summary>
	public virtual System.Collections.IEnumerator IceHurt(int dmg)
	{
		gameObject.layer = 14;
		SpawnEnemy();
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
		((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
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
		enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
