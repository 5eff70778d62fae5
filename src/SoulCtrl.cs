/*
 * Steers a pooled homing soul projectile toward the player and damages what it touches. Every so
 * often Update re-aims in screen space at the player, offset by a random, decaying detour. It also
 * rerolls speed on a timer and emits smoke, then turns the soul toward the aim. LateUpdate moves
 * it along its local axis, pulls it toward the player's depth, and runs Cast. A hit, or the
 * durTime timeout started in OnSpawned, returns the soul to GamePool.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SoulCtrl : MonoBehaviour {

	private Camera gameCamera;
	
	private Transform thisTrans;
	private Transform playerTrans;
	private Vector3 thisPos;
	private Vector3 playerPos;
	public float angle;
	private float moveSpeed;
	public float moveSpeedMin;
	public float moveSpeedMax;
	public float moveSpeed02;
	public float rotateSpeed;
	public float modifySpeed;
	private float modifyTime;
	private float modifyInterval;
	public float modifyIntervalMin;
	public float modifyIntervalMax;
	private float modifyerX;
	private float modifyerY;
	private float speedTime;
	private float speedTimeInterval;
	public float speedIntervalMin;
	public float speedIntervalMax;
	private float angleTime;
	private float angleTimeInterval;
	public float intervalMin;
	public float intervalMax;
	private float smokeTime;
	public float smokeInterval;
	public float atkRange;
	/// <summary>
	/// -1 sets every bit, so by default the overlap test checks all layers.
	/// </summary>
	public LayerMask mask = -1;
	public float durTime;
	public int power;
	
	public virtual void Awake () {
		gameCamera = (Camera)GameObject.FindWithTag ("MainCamera").GetComponent (typeof(Camera));
		thisTrans = (Transform)GetComponent (typeof(Transform));
		
	}

	private Collider[] hits;
	private Collider hit;
	
	private Transform smokePrefab;
	private Transform smokeInstance;

	public virtual void Start () {
		
		if (smokePrefab == null) { 
			smokePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs ["SoulSmoke"];
		}
		
		playerTrans = (Transform)GameObject.FindWithTag ("Player").GetComponent(typeof(Transform));
		
		// Sets the first wait, so angle keeps its initial value until that interval passes.
		angleTimeInterval = UnityEngine.Random.Range (intervalMin, intervalMax);
		modifyInterval = UnityEngine.Random.Range (modifyIntervalMin, modifyIntervalMax);
	}

	public virtual void Update () {

		angleTime += Time.deltaTime;

		if (angleTime >= angleTimeInterval) { 
			thisPos = gameCamera.WorldToScreenPoint(thisTrans.position);
			playerPos = gameCamera.WorldToScreenPoint (playerTrans.position);
			// Atan2 takes x first here, so the angle is measured from screen up toward the right:
			// a player 100 px directly right gives Atan2(100, 0) = 90 degrees.
			angle = Mathf.Atan2 (playerPos.x - thisPos.x + modifyerX, playerPos.y - thisPos.y + modifyerY) * Mathf.Rad2Deg;
			angleTime = 0;
			float time = UnityEngine.Random.Range (intervalMin, intervalMax);
			angleTimeInterval = time;
		}

		modifyTime += Time.deltaTime;

		if (modifyTime >= modifyInterval) { 
			// Offsets in screen pixels that bend the aim point sideways and above or below the
			// player.
			modifyerX = UnityEngine.Random.Range (-500, 500);
			int random = UnityEngine.Random.Range(1, 3);
			if (random == 1) { modifyerY = UnityEngine.Random.Range (-600, -1000);} 
			else { modifyerY = UnityEngine.Random.Range(600, 1000); }
			modifyTime = 0;
			modifyInterval = UnityEngine.Random.Range (modifyIntervalMin, modifyIntervalMax);
		}

		// The offsets ease back each frame, x toward 0 and y toward 100, so a detour fades unless
		// it is rerolled.
		modifyerX = Mathf.Lerp (modifyerX, 0, Time.deltaTime * modifySpeed);
		modifyerY = Mathf.Lerp (modifyerY, 100, Time.deltaTime * modifySpeed);

		speedTime += Time.deltaTime;
		
		// speedTimeInterval starts at 0, so on the first frame speedTime >= 0 holds and a real
		// speed is picked.
		if (speedTime >= speedTimeInterval) {
			moveSpeed = UnityEngine.Random.Range (moveSpeedMin, moveSpeedMax);
			speedTime = 0;
			speedTimeInterval = UnityEngine.Random.Range (speedIntervalMin, speedIntervalMax);
		}

		smokeTime += Time.deltaTime;

		if (smokeTime >= smokeInterval) {
			smokeTime = 0;
			StartCoroutine ("Smoke");
		}

		// The -80 offset maps the screen aim angle onto the sprite's rotation, and Slerp keeps the
		// turn gradual at rotateSpeed.
		thisTrans.localRotation = Quaternion.Slerp (thisTrans.localRotation, Quaternion.Euler (35, 0, -angle - 80), Time.deltaTime * rotateSpeed);
	}
	
	public virtual void LateUpdate () {

		// Travel is along local -X, so heading comes entirely from the rotation set in Update.
		thisTrans.Translate (new Vector3 (-1, 0, 0) * Time.deltaTime * moveSpeed, Space.Self);
		// Closes the depth gap to the player plus 0.1, faster when the gap is larger.
		thisTrans.Translate (new Vector3 (0, 0, playerTrans.position.z - thisTrans.position.z + 0.1f) * Time.deltaTime * moveSpeed02, Space.Self);

		Cast ();
	}

	public virtual void Cast () {
		hits = Physics.OverlapSphere (thisTrans.position, atkRange, mask.value);

		for (int i = 0; i < hits.Length; i++) {
			
			hit = hits [i];
			
			// The player's side relative to the soul picks the left- or right-hand cutter damage
			// message.
			if (playerTrans.position.x >= thisTrans.position.x) {
				hit.GetComponent<Collider>().SendMessage ("ProcessHpCutterL", power, SendMessageOptions.DontRequireReceiver);
			}
			
			else { 
				hit.GetComponent<Collider>().SendMessage ("ProcessHpCutterR", power, SendMessageOptions.DontRequireReceiver);
			}

			// Any overlap, not only the player, returns the soul to the pool.
			if (thisTrans.gameObject.activeSelf) { PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans); }
		}

	}

	public virtual void Smoke () {
		smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn (smokePrefab, thisTrans.position, Quaternion.Euler (35, 0, 0));
	}

	public virtual void Despawn () {
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual IEnumerator OnSpawned () {
		// Each spawn starts at a random tilt between 30 and 150 degrees, and the soul expires
		// after durTime unless a hit has already despawned it.
		thisTrans.eulerAngles = new Vector3 (35, 0, UnityEngine.Random.Range(30, 150));
		yield return new WaitForSeconds (durTime);
		if (gameObject.activeSelf) { PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans); }
	}

	public virtual void Main () {
	}
	
}
