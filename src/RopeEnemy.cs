/*
 * A pooled rope-swinging enemy. OnSpawned resets the Water and Cut flags, plays a wave animation
 * that matches the facing, and shows the renderers. After about 0.67 seconds it acts on whichever
 * flags were set by then: it spawns a pooled enemy, spawns a water-jump object, or hides the
 * figure and sends ShowEnemyCut to the GameLogic object. It then despawns itself.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class RopeEnemy : MonoBehaviour {

	public string enemyName;

	public Renderer ropeRender;
	public Renderer headRender;
	public Renderer bodyRender;
	public Transform bodyTrans;
	public Renderer armRender;

	GameObject gl;
	Transform thisTrans;
	Animation thisAnim;

	Transform enemyPrefab;
	Transform enemyInstance;

	public bool water;
	public bool cut;

	Transform enemyJumpWaterPrefab;
	Transform enemyJumpWaterInstance;

	public virtual void Awake() {
		gl = GameObject.FindWithTag("GameLogic");

		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (Animation)GetComponent(typeof(Animation));
	}

	public virtual void Start () {
	
	}

	public virtual void Update () {
	
	}

	public virtual IEnumerator SpawnEnemy() {
		headRender.enabled = false;
		bodyRender.enabled = false;
		armRender.enabled = false;

		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, bodyTrans.position, Quaternion.identity);
		// This frame-sized wait lets the spawned instance initialise before it receives the
		// messages below.
		yield return new WaitForSeconds(0.001f);

		// A positive x scale flips the enemy left and pushes it -1.5 on x. A zero or negative
		// scale flips it right and pushes it +1.5.
		if(!(thisTrans.localScale.x <= 0)) {
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("JumpAirMoveX", -1.5f, SendMessageOptions.DontRequireReceiver);
		}
		else {
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("JumpAirMoveX", 1.5f, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator OnSpawned()
	{	
		water = false;
		cut = false;
		
		// The prefab is looked up only once. enemyName must be a key in the Enemy pool.
		if(enemyPrefab == null) enemyPrefab = PoolManager.Pools["Enemy"].prefabs[enemyName];
		
		yield return new WaitForSeconds(0.02f);
		
		if(thisTrans.localScale.x <= 0) thisAnim.Play("RopeEnemyWaveL");
		else thisAnim.Play("RopeEnemyWaveR");
		
		yield return new WaitForSeconds(0.02f);
		
		ropeRender.enabled = true;
		headRender.enabled = true;
		bodyRender.enabled = true;
		armRender.enabled = true;		
			
		yield return new WaitForSeconds(0.63f);

		// Cut takes precedence over Water.
		if(!cut) {
			if(!water) StartCoroutine(SpawnEnemy());
			else SpawnEnemyJumpWater();
		}
		else {
			headRender.enabled = false;
			bodyRender.enabled = false;
			armRender.enabled = false;									
			gl.SendMessage("ShowEnemyCut", SendMessageOptions.DontRequireReceiver);
		}

		yield return new WaitForSeconds(0.6f);
		// OnDespawned then hides every renderer, including the rope.
		PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual void OnDespawned()
	{	
		ropeRender.enabled = false;
		headRender.enabled = false;
		bodyRender.enabled = false;
		armRender.enabled = false;
	}

	public virtual void Water()
	{
		water = true;
		
		// This caches the prefab that SpawnEnemyJumpWater needs, so Water must come before it.
		if(enemyJumpWaterPrefab == null) enemyJumpWaterPrefab = PoolManager.Pools["GamePool"].prefabs["EnemyJumpWater"];
	}
	
	public virtual void Cut() {
		cut = true;
	}
	
	public virtual void SpawnEnemyJumpWater() {
		headRender.enabled = false;
		bodyRender.enabled = false;
		armRender.enabled = false;				
			
		enemyJumpWaterInstance = PoolManager.Pools["GamePool"].Spawn(enemyJumpWaterPrefab, new Vector3(bodyTrans.position.x, 0.184f, -0.623f), Quaternion.identity);

		Vector3 scale = enemyJumpWaterInstance.localScale;
		// The x scale is set opposite in sign to this object's facing.
		if(!(thisTrans.localScale.x <= 0)) scale.x = -1;
		else scale.x = 1;
		enemyJumpWaterInstance.localScale = scale;
	}

	public virtual void Main () {
	
	}
}
