/*
 * A trader NPC that turns into a hostile WildEnemy01 when any of its damage coroutines runs. Start
 * shows a dialog bubble if GameLogic allows dialog. After CanSfx is called, Update repeats a call
 * sound every 2.5 seconds. Each damage coroutine stops that sound, drops the trader's shadow and
 * spawns the enemy with hp 50 at the trader's position. It then notifies GameLogic, waits,
 * forwards the facing set through FlipL/FlipR and the damage, and despawns the bubble.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[Serializable]
public class Trader : MonoBehaviour
{
	private Transform thisTrans;
	private GameLogic gl;
	private Transform enemyPrefab;
	private Transform enemyInstance;
	private int damage;
	/// <summary>
	/// Set by FlipL and FlipR and never cleared here. If both are true, the enemy receives FlipL
	/// and then FlipR.
	/// </summary>
	private bool flipL = false;
	private bool flipR = false;
	public SmoothMoves.BoneAnimation thisAnim;
	public MeshRenderer shadowRender;
	private bool canSfx = false;
	/// <summary>
	/// Starting at the full 2.5 s interval makes the first Update after CanSfx play the call at
	/// once instead of a full interval later.
	/// </summary>
	private float sfxTime = 2.5f;
	/// <summary>
	/// Holds the most recent call sound so that the damage coroutines can cut it off mid-play.
	/// </summary>
	private AudioObject sfx;
	private Transform dialogPrefab;
	/// <summary>
	/// Assigned only when Dialog38 spawns a bubble, and despawned by the damage coroutines under
	/// the same gl.canDialog test.
	/// </summary>
	private Transform dialogInstance;
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent (typeof(Transform));
		// Requires an object tagged GameLogic carrying a GameLogic component; canDialog on it
		// gates both the bubble and its removal.
		gl = (GameLogic)(GameObject.FindWithTag ("GameLogic")).GetComponent (typeof(GameLogic));
	}
	
	public virtual void Start ()
	{
		enemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["WildEnemy01"];
		dialogPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Dialog"];
		// Dialog38 must follow the dialogPrefab lookup above, because it spawns that prefab.
		Dialog38 ();
	}
	
	public virtual void Update ()
	{
		// While enabled, deltaTime accumulates and resets to 0 each time it reaches 2.5 s. At 60
		// fps the call repeats roughly every 150 frames.
		if (canSfx) {
			sfxTime += Time.deltaTime;
			if (sfxTime >= 2.5f) {
				sfxTime = 0;
				sfx = AudioController.Play ("WildCall");
			}
		}
	}
	
	//音效
	public virtual void CanSfx ()
	{
		canSfx = true;
	}
	
	public virtual void FlipL ()
	{
		flipL = true;
	}
	
	public virtual void FlipR ()
	{
		flipR = true;
	}
	
	public virtual void SoundFX ()
	{
		AudioController.Play ("Hit");
	}
	
	public virtual IEnumerator ProcessHp (int dmg)
	{
		// Turning canSfx off first stops Update from starting a new call while the trader is being
		// replaced.
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg;
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		// The enemy takes over the trader's exact position with no rotation; its hp is then forced
		// to 50 whatever the prefab holds.
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		// GameLogic is told about the new enemy before the yield, so it is informed in the same
		// frame as the spawn.
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		// Yielding defers the messages below to a later frame, giving the freshly spawned enemy a
		// frame to start up before it receives them.
		yield return new WaitForSeconds (0.001f);
		// The messages are sent in a fixed order: grounding and hurt state first, then facing,
		// then the damage.
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		// The damage value reaches the enemy through the damage field set at the start, and is
		// sent as the same-named ProcessHp message.
		enemyInstance.gameObject.SendMessage ("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		// The bubble is removed only when dialog is enabled, which mirrors the condition under
		// which Dialog38 created it.
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// Same steps as ProcessHp, but the damage is forwarded to the enemy as ProcessHpFall.
	/// </summary>
	public virtual IEnumerator ProcessHpFall (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg; 
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		// Only the message name differs from ProcessHp, so the enemy handles this hit through its
		// ProcessHpFall receiver.
		enemyInstance.gameObject.SendMessage ("ProcessHpFall", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// Same steps as ProcessHp, but the damage is forwarded as ProcessHpAir.
	/// </summary>
	public virtual IEnumerator ProcessHpAir (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg;
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		// The air variant is passed on by name, so the enemy's ProcessHpAir receiver gets the
		// damage.
		enemyInstance.gameObject.SendMessage ("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// ProcessHpAdd, ProcessHpFreeze, Electric and IceHurt all run the ProcessHp steps and forward
	/// plain ProcessHp. The enemy therefore gets no add, freeze, electric or ice variant of the hit
	/// from here.
	/// </summary>
	public virtual IEnumerator ProcessHpAdd (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg; 
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		// This forwards plain ProcessHp, not an Add variant.
		enemyInstance.gameObject.SendMessage ("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// Handled exactly like ProcessHp; the freeze kind is not passed on to the enemy.
	/// </summary>
	public virtual IEnumerator ProcessHpFreeze (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg; 
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// Handled exactly like ProcessHp; no electric-specific message reaches the enemy.
	/// </summary>
	public virtual IEnumerator Electric (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg; 
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	/// <summary>
	/// Handled exactly like ProcessHp; the enemy receives plain ProcessHp damage.
	/// </summary>
	public virtual IEnumerator IceHurt (int dmg)
	{
		canSfx = false;
		if (sfx != null)
			sfx.Stop ();
		damage = dmg; 
		gameObject.layer = 14;
		thisAnim.Play ("Idle");
		shadowRender.enabled = false;
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position, Quaternion.identity);
		((WildEnemyCtrl)((GameObject)(enemyInstance.gameObject)).GetComponent (typeof(WildEnemyCtrl))).hp = 50;
		gl.gameObject.SendMessage ("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.001f);
		enemyInstance.gameObject.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.gameObject.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.gameObject.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.gameObject.SendMessage ("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		if (gl.canDialog)
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
	}
	
	//对话
	public virtual void Dialog38 ()
	{
		// Without dialog enabled nothing is spawned and dialogInstance stays unset.
		if (gl.canDialog) { 
			// The bubble is placed at fixed world coordinates, not relative to the trader. It is
			// tilted 35 degrees about x, the same tilt used for the break smoke.
			dialogInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (dialogPrefab, new Vector3 (9.4761f, 0.2561f, -0.069f), Quaternion.Euler (35, 0, 0));
			// The bubble is set up by messages right after spawning: Msg with 38, then ZoomR.
			// Receivers that are absent are ignored because of DontRequireReceiver.
			dialogInstance.gameObject.SendMessage ("Msg", 38, SendMessageOptions.DontRequireReceiver);
			dialogInstance.gameObject.SendMessage ("ZoomR", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void Main ()
	{
		
	}
	
}
