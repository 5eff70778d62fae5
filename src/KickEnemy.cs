/*
 * Stands in for an enemy waiting in its idle pose. While idle it plays timed taunts and hit sounds
 * driven by an animated bone, and any damage message it receives swaps it for a live enemy spawned
 * from the "Enemy" pool. Awake must run before Start, because Start's opening dialog reads the
 * GameLogic found in Awake. Every damage entry point runs the same sequence: change layer, play
 * Idle02, hide the shadow, spawn and seed the enemy, notify GameLogic, then after a short wait
 * forward the hit to the spawned enemy. Dialog bubbles come from "PublicPool": one at start, and
 * random ones on animation user triggers tagged Dialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KickEnemy : MonoBehaviour {
	
	/// <summary>
	/// Cached in Awake; its position is where the replacement enemy spawns.
	/// </summary>
	private Transform thisTrans;
	/// <summary>
	/// Found through the GameLogic tag in Awake. It receives PassiveEnemy and Wave02, and its
	/// canDialog flag gates every dialog spawn and despawn here.
	/// </summary>
	private GameLogic gl;
	
	/// <summary>
	/// Resolved in Start from the "Enemy" pool by enemyPrefabName, so that name must match a prefab
	/// registered in that pool.
	/// </summary>
	private Transform enemyPrefab;
	/// <summary>
	/// Holds the most recently spawned enemy; each hit method overwrites it before forwarding
	/// messages to it.
	/// </summary>
	private Transform enemyInstance;
	
	/// <summary>
	/// Copy of the incoming damage, read after the yield when it is forwarded to the spawned enemy.
	/// </summary>
	private int damage;
	/// <summary>
	/// Set by FlipL/FlipR and never cleared here; if both were set, the spawned enemy gets FlipL
	/// and then FlipR.
	/// </summary>
	private bool flipL = false;
	private bool flipR = false;
	
	public SmoothMoves.BoneAnimation thisAnim;
	public Transform sfxBoneTrans;
	/// <summary>
	/// Edge latch: it re-arms while the bone is at or below zero and fires once when the bone goes
	/// above zero, so one swing plays one hit sound instead of one per frame.
	/// </summary>
	private bool sfxTrigger = true;
	public MeshRenderer shadowRender;
	public string enemyPrefabName;

	/// <summary>
	/// Selects the goblin branch in Update and skips the delayed laugh in Start.
	/// </summary>
	public bool goblin = false;
	/// <summary>
	/// The goblin sound loop stays off until GoblinSfxStart runs; every hit method clears it again.
	/// </summary>
	private bool goblinSfxStart = false;

	/// <summary>
	/// Idle time accumulated toward the next taunt; with the starting interval of 3 the first taunt
	/// comes after 3 s of idling.
	/// </summary>
	private float sfxTime = 0;
	private float sfxInterval = 3; 
	
	private Transform dialogPrefab; 	
	/// <summary>
	/// dialogInstance is the opening bubble, despawned when the enemy is hit; dialogInstance02 is
	/// the random bubble, despawned by its own timer.
	/// </summary>
	private Transform dialogInstance, dialogInstance02;
	
	public void Awake () {
		// Routes user triggers from the bone animation to UserTrigger, which spawns the random
		// dialog.
		thisAnim.RegisterUserTriggerDelegate (UserTrigger);
		thisTrans = GetComponent(typeof(Transform)) as Transform;
		gl = GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic)) as GameLogic;
	}
	
	public IEnumerator Start () {
		
		// Pool lookups by name, so both pools and their prefabs must already exist when Start
		// runs.
		enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs[enemyPrefabName]; 
		
		dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		Dialog30();
		
		if(!goblin){
			// The laugh plays only if the pose is still Idle after 1.5 s; if a hit has already
			// switched to Idle02, nothing plays.
			yield return new WaitForSeconds(1.5f);
			if(thisAnim.IsPlaying("Idle")) AudioController.Play("EnemyLaugh");
		}
	}
	
	public void Update () {
		
		if(!goblin){
			if(thisAnim.IsPlaying("Idle")){
				
				// Time accumulates only while Idle plays; leaving Idle pauses the count without
				// resetting it.
				sfxTime += Time.deltaTime;
				if(sfxTime >= sfxInterval){
					sfxTime = 0;
					AudioController.Play("EnemyLaugh");
					// The integer overload of Random.Range excludes its maximum, so the next
					// interval is 2, 3 or 4 seconds.
					sfxInterval = Random.Range(2,5);
				}
				
				if(sfxTrigger){
					// Reads the sign of the bone's x scale; the latch below turns the crossing
					// above zero into a single hit sound.
					if(sfxBoneTrans.localScale.x > 0){
						float value = Random.value;
						// About 90% of hits play EnemyHurt; for example, Random.value 0.95 plays
						// EnemyDead instead.
						if(value < 0.9f) AudioController.Play("EnemyHurt");else AudioController.Play("EnemyDead");
						AudioController.Play("Hit");
						sfxTrigger = false;		
					}
				}else{
					if(sfxBoneTrans.localScale.x <= 0) sfxTrigger = true;
				}	
				
			}
		}else{
			if(goblinSfxStart && thisAnim.IsPlaying("Idle")){
				
				sfxTime += Time.deltaTime;
				if(sfxTime >= sfxInterval){
					sfxTime = 0;
					AudioController.Play("StageEnemyRoar");
					sfxInterval = Random.Range(2,5);
				}
				
				if(sfxTrigger){
					// The goblin reads the z component of the bone's local rotation quaternion,
					// not an Euler angle, with the same latch as the scale check.
					if(sfxBoneTrans.localRotation.z > 0){
						float value = Random.value;
						if(value < 0.9f) AudioController.Play("EnemyHurt");else AudioController.Play("EnemyDead");
						AudioController.Play("Hit");
						sfxTrigger = false;		
					}
				}else{
					if(sfxBoneTrans.localRotation.z <= 0) sfxTrigger = true;
				}	
				
			}
		}
	}
	
	/// <summary>
	/// Enables the goblin sound loop and roars once after 0.6 s if the pose is still Idle. It does
	/// not reset sfxTime, so idle time counted before this carries over.
	/// </summary>
	public IEnumerator GoblinSfxStart(){ 
		
		goblinSfxStart = true;
		
		yield return new WaitForSeconds(0.6f);
		
		if(thisAnim.IsPlaying("Idle")) AudioController.Play("StageEnemyRoar");
		
	}
	
	public void FlipL(){
		flipL = true;	
	}
	
	public void FlipR(){
		flipR = true;	
	}
	
	public void SoundFX(){ 
		
		AudioController.Play("Hit");
	}
	
	/// <summary>
	/// Each of the seven hit entry points runs this same sequence; they differ only in which
	/// message is forwarded to the spawned enemy.
	/// </summary>
	public IEnumerator ProcessHp(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		// Yields so that the messages below reach the spawned enemy on a later frame than its
		// spawn.
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		// The damage arrives last, after the grounding, hurt and facing messages.
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		// Despawns only under canDialog, the same condition under which Dialog30 spawned the
		// bubble.
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	/// <summary>
	/// Same sequence as ProcessHp, but forwards ProcessHpFall.
	/// </summary>
	public IEnumerator ProcessHpFall(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHpFall", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	/// <summary>
	/// Same sequence as ProcessHp, but forwards ProcessHpAir.
	/// </summary>
	public IEnumerator ProcessHpAir(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	/// <summary>
	/// ProcessHpAdd, ProcessHpFreeze, Electric and IceHurt all run the same sequence and forward
	/// plain ProcessHp with the same damage.
	/// </summary>
	public IEnumerator ProcessHpAdd(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	public IEnumerator ProcessHpFreeze(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	public IEnumerator Electric(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	public IEnumerator IceHurt(int dmg){
		
		damage = dmg;
		
		gameObject.layer = 14;
		thisAnim.Play("Idle02");
		shadowRender.enabled = false;
		
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 50;
		gl.gameObject.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(0.001f);
		
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ProcessHp", damage, SendMessageOptions.DontRequireReceiver);
		
		gl.gameObject.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
		
		goblinSfxStart = false;
		
		if(gl.canDialog) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance);
	}
	
	/// <summary>
	/// Spawns the opening bubble with message 30 at a fixed position, tilted 35 degrees about x,
	/// and tells it ZoomR.
	/// </summary>
	public void Dialog30(){ if(gl.canDialog){
		dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, new Vector3(6.5047f,0.3402f,-0.1795f), Quaternion.Euler(35,0,0));
		dialogInstance.SendMessage("Msg", 30, SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
	}}
	
	public void DialogRandom(){ if(gl.canDialog){
	
		// Integer range with an exclusive maximum, so the message index is one of 31 to 35.
		int dialogRandomIndex= Random.Range(31,36);	
		
		dialogInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, new Vector3(6.849231f,0.2738008f,-0.2252872f), Quaternion.Euler(35,0,0));
		dialogInstance02.SendMessage("Msg", dialogRandomIndex, SendMessageOptions.DontRequireReceiver);
		dialogInstance02.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
		
		// Schedules the despawn 0.65 s after the spawn. A later trigger overwrites
		// dialogInstance02, but each bubble's despawn has already been scheduled.
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance02, 0.65f);
	}}
	
	/// <summary>
	/// Only user triggers tagged "Dialog" act; all other tags are ignored.
	/// </summary>
	public void UserTrigger(SmoothMoves.UserTriggerEvent userTriggerEvent){ if (userTriggerEvent.tag == "Dialog"){
      
		DialogRandom();
    }}
}
