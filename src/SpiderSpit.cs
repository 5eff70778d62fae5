/*
 * A pooled spit projectile. On spawn it finds the boundary markers, the pooled smoke and spark
 * prefabs and the Player-tagged object, then flies flat toward where that player stood at that
 * moment. Each live frame Update checks for overlapping colliders, damaging them and dying on a
 * hit, and at uneven intervals starts a coroutine that drops three smoke puffs. Dead is the only
 * exit: it spawns a spark and returns the spit to its pool. The dead flag makes later calls from
 * the hit loop, the boundary check or the four-second timer do nothing until the next spawn clears
 * it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class SpiderSpit : MonoBehaviour {
	private Transform thisTrans;
	private Transform boundryUp;
	private Transform boundryDown;
	/// <summary>
	/// Unit direction on the XZ plane, set once in OnSpawned with y forced to zero.
	/// </summary>
	private Vector3 movement;
	/// <summary>
	/// Set by Dead and cleared only in OnSpawned, so each spawn dies at most once.
	/// </summary>
	private bool dead;
	private Transform sparkPrefab;
	private Transform sparkInstance;
	private Transform targetTrans;
	private float smokeTime;
	/// <summary>
	/// Starts at 0.15 and is then redrawn after every puff so the trail spacing varies.
	/// </summary>
	private float smokeInterval = 0.15f;
	public float moveSpeed;
	private Collider[] hitsC;
	private Collider hitC;
	public LayerMask hitMask;
	/// <summary>
	/// Radius of the overlap sphere in Cast, with hitMask limiting which layers count.
	/// </summary>
	public float atkRange;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private Transform smokeInstance02 ;
	private Transform smokeInstance03 ;

	// Use this for initialization
	public virtual  void Start () {}

	// Update is called once per frame
	public virtual  void Update () {
		
		// Hit checks and smoke only run while alive; the boundary check and movement below run
		// either way.
		if (!dead) {
			Cast ();
			smokeTime += Time.deltaTime;
	
			if (smokeTime >= smokeInterval) {
				smokeTime = 0;
				smokeInterval = UnityEngine.Random.Range(0.15f,0.2f);
				// StartCoroutine cannot run on an inactive object, so the puff is skipped once the
				// spit has been despawned.
				if (gameObject.active) {
					StartCoroutine("Smoke");
				}
			}
	
		}
	
	
	
	
		// Leaving the band between the BoundryDown and BoundryUp markers on z ends the spit and
		// stops any running smoke coroutine by name.
		if (thisTrans.position.z > boundryUp.position.z || thisTrans.position.z < boundryDown.position.z) {
			smokeTime = 0;
			StopCoroutine("Smoke");
			if (gameObject.active) {
				Dead();
			}
		}
	
		// Example: movement (0.6, 0, 0.8), moveSpeed 2 and a 0.02 s frame give a step of (0.024,
		// 0, 0.032) in world space.
		thisTrans.Translate (movement*Time.deltaTime*moveSpeed, Space.World);
	}

	/// <summary>
	/// Travelling toward +x sends ProcessHpL, otherwise ProcessHpR, each with 5, so the receiver
	/// can tell which side was hit.
	/// </summary>
	public virtual  void Cast () {
		if(movement.x > 0){
			hitsC = Physics.OverlapSphere (thisTrans.position, atkRange, hitMask.value);
		    for (var i = 0; i < (hitsC).Length; i ++) {
				hitC = hitsC[i];
				(hitC.GetComponent<Collider>()).SendMessage ("ProcessHpL", 5, SendMessageOptions.DontRequireReceiver);
			// Dead runs on the first hit, but the loop goes on, so every collider overlapping in
			// that frame gets the message; the repeat Dead calls return at once. With no overlap
			// nothing happens.
			Dead ();
			}
		}
		
		else{
			hitsC = Physics.OverlapSphere (thisTrans.position, atkRange, hitMask.value);
		    for (var j = 0; j < (hitsC).Length; j ++) {
				hitC = hitsC[j];
				(hitC.GetComponent<Collider>()).SendMessage ("ProcessHpR", 5, SendMessageOptions.DontRequireReceiver);
			Dead ();
							}
		}
		
	}	
	
	public virtual  IEnumerator Smoke () {
	
		// The sign of localScale.x, set in OnSpawned from the travel side, picks MoveL or MoveR
		// for the puffs.
		if (thisTrans.localScale.x > 0) {
			// Each puff is placed up to 0.02 below and 0.02–0.04 ahead on z, tilted 35 degrees
			// about x.
			smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance != null) {
				smokeInstance.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
				smokeInstance.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
			
			// One puff now and two together 0.05 s later give a short clustered trail.
			yield return new  WaitForSeconds(0.05f);
			
			smokeInstance02  = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance02 != null) {
				smokeInstance02.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
				smokeInstance02.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
			
			smokeInstance03  = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance03 != null) {
				smokeInstance03.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
				smokeInstance03.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
	
			smokeInstance=null;smokeInstance02=null;smokeInstance03=null;
		}
		else {
			smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance != null) {
				smokeInstance.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
				smokeInstance.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
			
			yield return new  WaitForSeconds(0.05f);
			
			smokeInstance02  = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance02 != null) {
				smokeInstance02.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
				smokeInstance02.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
			
			smokeInstance03  = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position+new Vector3(0,UnityEngine.Random.Range(0,-0.02f),UnityEngine.Random.Range(0.02f,0.04f)), Quaternion.Euler(35,0,0));
			if (smokeInstance03 != null) {
				smokeInstance03.localScale = new Vector3(0.45f,0.45f,0.28f);

				smokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
				smokeInstance03.gameObject.SendMessage("SpiderColor", SendMessageOptions.DontRequireReceiver);
			}
	
			smokeInstance=null;smokeInstance02=null;smokeInstance03=null;
		}						
		}

	public virtual  void Dead () {	
	
		if (!dead) {
			dead = true;
			sparkInstance = PoolManager.Pools["GamePool"].Spawn(sparkPrefab, thisTrans.position+new Vector3(0,-0.01f,0), Quaternion.Euler(0,0,0));
			// The spark is scheduled back into GamePool after 0.5 s, independent of this spit.
			PoolManager.Pools["GamePool"].Despawn(sparkInstance,0.5f);
			
			// The integer Random.Range excludes its maximum, so this is 1 or 2, an even choice of
			// facing for the spark.
			var randomRange = UnityEngine.Random.Range(1,3);
			
			if (randomRange == 1) {
				sparkInstance.localScale = new Vector3(1, sparkInstance.localScale.y, sparkInstance.localScale.z);
			}
			else {
				sparkInstance.localScale = new Vector3(-1, sparkInstance.localScale.y, sparkInstance.localScale.z);
			}
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
		
	}

	/// <summary>
	/// Lookups are cached across reuses and done only when still null; the state below is reset on
	/// every spawn.
	/// </summary>
	public virtual  IEnumerator OnSpawned () {	
	
		if (thisTrans == null) {
			thisTrans = (Transform)GetComponent(typeof(Transform));
		}
		if (boundryUp == null) {
			boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		}
		if (boundryDown == null) {
			boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		}			
			
			
		if (smokePrefab == null) {
			smokePrefab = PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		}
			
			
		if (sparkPrefab == null) {
			sparkPrefab = PoolManager.Pools["GamePool"].prefabs["MaggotSpark"];
		}
			
			


		if(targetTrans == null){
				targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
						
		dead = false;
		// Only the horizontal offset is kept, e.g. a target 3 right and 4 ahead on z gives (3, 0,
		// 4), normalized to (0.6, 0, 0.8).
		movement = new Vector3(targetTrans.position.x-thisTrans.position.x, 0, targetTrans.position.z-thisTrans.position.z);
		movement.Normalize();
	
		// The absolute size is kept and only the sign is flipped, e.g. -0.5 becomes 0.5 when the
		// player is to the right.
		var scale = Mathf.Abs(thisTrans.localScale.x);
		if(targetTrans.position.x > thisTrans.position.x){
			thisTrans.localScale = new Vector3(scale, thisTrans.localScale.y, thisTrans.localScale.z);
		}else{
			thisTrans.localScale = new Vector3(-scale, thisTrans.localScale.y, thisTrans.localScale.z);
		}
		// Lifetime cap: after four seconds Dead is called, which does nothing if a hit or the
		// boundary already ended this spawn.
		yield return new WaitForSeconds(4f);
		Dead();	
	
	}

	public virtual  void OnDespawned () {}

	public virtual  void Main () {}
	
}
