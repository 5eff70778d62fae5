/*
 * A pooled projectile that, once told to fly up or down by UpMode or DownMode, moves along that
 * direction each frame and trails bursts of smoke puffs. Every smokeInterval seconds Update starts
 * a coroutine that spawns three puffs from the public pool. Going up, it returns itself to the
 * game pool once it passes height 1. Going down, it explodes at height 0.235 with a sound, a
 * randomly mirrored blast and a glow, then despawns. OnSpawned caches the transform and prefabs
 * that Update and the coroutines use, so it must run before either mode is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RobotBullet : MonoBehaviour
{
	private Transform thisTrans;
	/// <summary>
	/// At most one of upMode and downMode is true, since each setter clears the other; with both
	/// false the bullet stays put and makes no smoke.
	/// </summary>
	private bool upMode;

	private bool downMode;

	public Transform thisSpriteTrans;

	public float moveUpSpeed;

	public float moveDownSpeed;

	public float scale;

	public float smokeInterval;

	private float smokeTime;

	private Transform bombExpPrefab;

	private Transform bombExpInstance;

	private Transform magicGlowPrefab;

	private Transform magicGlowInstance;

	private AudioController thisAudio;

	private Transform smokePrefab;

	private Transform smokeInstance;

	private Transform smokeInstance02;

	private Transform smokeInstance03;

	public virtual void  Start ()
	{
		// Starting the timer 0.01 below the interval makes the first burst come almost at once.
		// Start runs only once per object, so a reused bullet keeps whatever timer value it had
		// left.
		smokeTime = smokeInterval - 0.01f;
	}

	public virtual void  Update ()
	{
		if (upMode) {
			smokeTime += Time.deltaTime;
			if (smokeTime >= smokeInterval) {
				smokeTime = (float)0;
				// StartCoroutine cannot run on an inactive object, so the burst is skipped rather
				// than started there.
				if (gameObject.active)
					StartCoroutine ("SmokeDown");
			}
			thisTrans.Translate (Vector3.up * Time.deltaTime * moveUpSpeed);
			// Rising bullets leave without any effect once they reach height 1.
			if (thisTrans.position.y >= (float)1) 
				PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (thisTrans);
		}
		if (downMode) {
			smokeTime += Time.deltaTime;
			if (smokeTime >= smokeInterval) {
				smokeTime = (float)0;
				if (gameObject.active)
					StartCoroutine ("SmokeUp");
			}
			thisTrans.Translate (Vector3.down * Time.deltaTime * moveDownSpeed);
			if (thisTrans.position.y <= (float)0.235f) {
				AudioController.Play ("BombExp");
				// The blast is placed slightly below the bullet and 0.09 further along z, and the
				// glow 0.14 above and 0.05 back along z, with the same 35 degree x tilt the sprite
				// uses.
				bombExpInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (bombExpPrefab, new Vector3 (thisTrans.position.x, thisTrans.position.y - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler (0, 0, 0));
				magicGlowInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (magicGlowPrefab, new Vector3 (thisTrans.position.x, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler (35, 0, 0));
				if (magicGlowInstance != null)
					magicGlowInstance.SendMessage ("FireColor", SendMessageOptions.DontRequireReceiver);
				// Range with int arguments excludes the maximum, so rndIndex is 0 or 1 and the
				// blast's x scale is set to exactly 1 or -1, mirroring it half the time.
				int rndIndex = UnityEngine.Random.Range (0, 2);
				if (rndIndex == 0) {
					int tempX = 1;
					Vector3 temp1 = bombExpInstance.localScale;
					temp1.x = tempX;
					bombExpInstance.localScale = temp1;
				} else {
					int tempX = -1;
					Vector3 temp1 = bombExpInstance.localScale;
					temp1.x = tempX;
					bombExpInstance.localScale = temp1;
				}
		
				// The blast is handed back to the pool after 1.11 seconds, while the bullet itself
				// is despawned at once.
				PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (bombExpInstance, 1.11f);
				PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (thisTrans);
			}
		}
	}

	/// <summary>
	/// Spawns one puff, waits 0.05 seconds, then spawns two more in the same frame. Each is offset
	/// at random by x in [-0.01, 0], y in [0, 0.02] and z in [0.02, 0.04], scaled uniformly to
	/// scale, and sent MoveDown and BulletColor. Update starts it while the bullet rises.
	/// </summary>
	public virtual IEnumerator SmokeDown ()
	{
		smokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance != null) {
			smokeInstance.localScale = new Vector3 (scale, scale, scale);
			smokeInstance.gameObject.SendMessage ("MoveDown", SendMessageOptions.DontRequireReceiver);
			smokeInstance.gameObject.SendMessage ("BulletColor", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.05f);
		smokeInstance02 = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance02 != null) {
			smokeInstance02.localScale = new Vector3 (scale, scale, scale);
			smokeInstance02.gameObject.SendMessage ("MoveDown",SendMessageOptions.DontRequireReceiver );
			smokeInstance02.gameObject.SendMessage ("BulletColor", SendMessageOptions.DontRequireReceiver);
		}	
		smokeInstance03 = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance03 != null) {
			smokeInstance03.localScale = new Vector3 (scale, scale, scale);
			smokeInstance03.gameObject.SendMessage ("MoveDown",SendMessageOptions.DontRequireReceiver );
			smokeInstance03.gameObject.SendMessage ("BulletColor",SendMessageOptions.DontRequireReceiver );
		}
		// Clearing the shared fields leaves no reference to pooled puffs once the burst is over.
		smokeInstance = null;
		smokeInstance02 = null;
		smokeInstance03 = null;
	}

	/// <summary>
	/// Same three-puff burst as SmokeDown but sends MoveUp; Update starts it while the bullet
	/// falls.
	/// </summary>
	public virtual IEnumerator  SmokeUp ()
	{
		smokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance != null) {
			smokeInstance.localScale = new Vector3 (scale, scale, scale);
			smokeInstance.gameObject.SendMessage ("MoveUp", SendMessageOptions.DontRequireReceiver);
			smokeInstance.gameObject.SendMessage("BulletColor",SendMessageOptions.DontRequireReceiver );
		}
		yield return new WaitForSeconds(0.05f);
		smokeInstance02 = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance02 != null) {
			smokeInstance02.localScale = new Vector3 (scale, scale, scale);
			smokeInstance02.gameObject.SendMessage ("MoveUp", SendMessageOptions.DontRequireReceiver);	
			smokeInstance02.gameObject.SendMessage ("BulletColor", SendMessageOptions.DontRequireReceiver);
		}
		smokeInstance03 = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (UnityEngine.Random.Range (0, -0.01f), UnityEngine.Random.Range (0, 0.02f), UnityEngine.Random.Range (0.02f, 0.04f)), Quaternion.Euler (35, 0, 0));
		if (smokeInstance03 != null) {
			smokeInstance03.localScale = new Vector3 (scale, scale, scale);
			smokeInstance03.gameObject.SendMessage ("MoveUp", SendMessageOptions.DontRequireReceiver);	
			smokeInstance03.gameObject.SendMessage ("BulletColor", SendMessageOptions.DontRequireReceiver);
		}
		smokeInstance = null;
		smokeInstance02 = null;
		smokeInstance03 = null;
	}

	public virtual void  UpMode ()
	{
		thisSpriteTrans.localRotation = Quaternion.Euler (35, 0, 0);
		upMode = true;
		downMode = false;
	}

	public virtual void  DownMode ()
	{
		// The extra 180 degrees around z turns the sprite to face downward; UpMode and OnDespawned
		// restore the upward pose.
		thisSpriteTrans.localRotation = Quaternion.Euler (35, 0, 180);
		downMode = true;
		upMode = false;
		AudioController.Play ("BossBulletFall");
	}

	public virtual void  OnSpawned ()
	{	
		// OnSpawned runs on every reuse from the pool, so each lookup happens only while its field
		// is still empty. The audio lookup needs an object tagged "Audio" to exist.
		if (thisTrans == null)
			thisTrans = (Transform)GetComponent (typeof(Transform));
		if (thisAudio == null)
			thisAudio = (AudioController)GameObject.FindWithTag ("Audio").GetComponent (typeof(AudioController));
		if (smokePrefab == null)
			smokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["RunSmoke"];
		if (bombExpPrefab == null)
			bombExpPrefab = PathologicalGames.PoolManager.Pools ["GamePool"].prefabs ["BombExp"];
		if (magicGlowPrefab == null)
			magicGlowPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["MagicGlow"];
	}

	public virtual void  OnDespawned ()
	{
		// Clearing both modes keeps a reused bullet still until UpMode or DownMode is called
		// again.
		upMode = false;
		downMode = false;
		thisSpriteTrans.localRotation = Quaternion.Euler (35, 0, 0);
	}

	public virtual void  Main ()
	{
	}
}
