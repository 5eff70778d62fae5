/*
 * Implements a breakable nest that takes hitNum hits. Awake and Start resolve tagged scene objects
 * and pooled prefabs, and Start must finish before any hit. Each StageAtk call spawns hit flashes,
 * restarts the shake animation, shakes the camera at random strength, scatters random debris and
 * plays sounds. The call that brings hitNum to zero or below changes the layer and sprite and
 * starts the Broke coroutine, which releases smoke and pieces over several frames. It also sends
 * "NestFalse" to the game logic object. While hits remain, Update shakes the nest on its own every
 * three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using PathologicalGames;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class Nest : MonoBehaviour
{
	public tk2dSprite nestSprite;
	public Animation nestAnim;
	private Transform thisTrans;
	/// <summary>
	/// These are the remaining hits. StageAtk decrements the value, and the idle shaking in Update
	/// only runs while it is above zero.
	/// </summary>
	public int hitNum;
	/// <summary>
	/// This accumulates seconds between idle shakes and is reset to 0 each time it reaches 3.
	/// </summary>
	private float autoShakeTime;
	private Transform beeEnemyPrefab;
	private Transform beeEnemyInstance;
	private CameraCtrl cameraCtrl;
	private AudioController publicAudio;
	private GameObject gl;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private Transform piece01Prefab;
	private Transform piece02Prefab;
	private Transform piece03Prefab;
	private Transform piece04Prefab;
	private Transform piece05Prefab;
	private Transform pieceInstance;
	/// <summary>
	/// Clears cached references when the object is destroyed.
	/// </summary>
	public virtual void OnDestroy(){
		nestAnim = null;
		flashPrefab = null;
		flashInstance = null;
		flashPrefabNew = null;
		flashInstanceNew = null;
		smokePrefab = null;
		smokeInstance = null;
		publicAudio = null;
		cameraCtrl = null;
	}
	public virtual void Awake() {
		// Each tagged object must exist in the scene, or FindWithTag returns null and Awake
		// throws.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = GameObject.FindWithTag("GameLogic");
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}
	public virtual void Start() {
		// The pools "PublicPool", "GamePool" and "Enemy" must already hold these prefab names, or
		// the lookups fail.
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		piece01Prefab = PoolManager.Pools["GamePool"].prefabs["NestPiece01"];
		piece02Prefab = PoolManager.Pools["GamePool"].prefabs["NestPiece02"];
		piece03Prefab = PoolManager.Pools["GamePool"].prefabs["NestPiece03"];
		piece04Prefab = PoolManager.Pools["GamePool"].prefabs["NestPiece04"];
		piece05Prefab = PoolManager.Pools["GamePool"].prefabs["NestPiece05"];
		beeEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["BeeEnemy01"];
	}
	public virtual void Update() {
		if(hitNum > 0)
		{
			autoShakeTime += Time.deltaTime;
			// The timer resets even when the shake clip is still playing, so a skipped shake waits
			// another full three seconds.
			if(autoShakeTime >= 3)
			{
				autoShakeTime = 0;
				if(!nestAnim.IsPlaying("NestShake"))
				{
					nestAnim.Play("NestShake");
					// DontRequireReceiver lets this message go out even if nothing on the
					// animation object handles CoolFlash.
					nestAnim.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
					SpawnPiece();
					SpawnPiece();
				}
			}
		}
	}
	public virtual void StageAtk(float damage) {
		// The decrement happens before the check. For example, with hitNum 3, the third call runs
		// the break branch.
		hitNum--;
		// Both flashes share one offset, which spans x ±0.07 and y from -0.15 to 0 and sits 0.1
		// toward the camera in z.
		Vector3 atkOffsetPos = new Vector3(Random.Range(-0.07f, 0.07f), Random.Range(-0.15f, 0f), -0.1f);
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + atkOffsetPos, Quaternion.Euler(0, 0, 0));
		// Each flash is handed back to the pool on a timer, 0.4166667 s here and 0.16 s for the
		// second flash.
		if(flashInstance != null) PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + atkOffsetPos, Quaternion.Euler(0, 0, 0));
		if(flashInstanceNew != null) PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		flashInstance = null;
		flashInstanceNew = null;
		// Calling Stop before Play restarts the clip from its start even if it was mid-shake.
		nestAnim.Stop("NestShake");
		nestAnim.Play("NestShake");
		nestAnim.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		Shake();
		SpawnPiece();
		SpawnPiece();
		if(hitNum <= 0)
		{
			// On breaking, the nest moves to layer 14 and shows the "Nest02" sprite, and the
			// camera always uses the Shake04 variant.
			gameObject.layer = 14;
			nestSprite.spriteId = nestSprite.GetSpriteIdByName("Nest02");
			cameraCtrl.Shake04();
			StartCoroutine(Broke());
			gl.SendMessage("NestFalse", SendMessageOptions.DontRequireReceiver);
		}
		SoundFX();
	}
	public virtual void SpawnPiece() {
		// Each call spawns a piece with 30% chance. Random.Range(1, 6) with ints returns 1 to 5,
		// so each prefab is equally likely. Two calls per hit give at least one piece 51% of the
		// time.
		float pieceRate = Random.value;
		if(pieceRate > 0.7f) {
			int pieceNumber = Random.Range(1, 6);
			if (pieceNumber == 1)
				pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
			else if (pieceNumber == 2)
				pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
			else if (pieceNumber == 3)
				pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
			else if (pieceNumber == 4)
				pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
			else if (pieceNumber == 5)
				pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		}
	}
	public virtual IEnumerator Broke() {
		AudioController.Play("NestCrash");
		// Six smoke puffs are spawned about 0.01 s apart. A negative x scale mirrors about half of
		// them at random.
		for(int i = 0;i < 6;i++)
		{
			smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.2f), Quaternion.Euler(35, 0, 0));
			smokeInstance.SendMessage("Nest", SendMessageOptions.DontRequireReceiver);
			float rotateRate = Random.value;
			if(rotateRate > 0.5f) smokeInstance.localScale = new Vector3(0.001f, 0.001f, 0.001f);
			else smokeInstance.localScale = new Vector3(-0.001f, 0.001f, 0.001f);
			smokeInstance = null;
			yield return new WaitForSeconds(0.01f);
		}
		// Five pieces are spawned one per short wait, and then five more are spawned in the same
		// frame.
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.01f);
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.01f);
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.01f);
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.01f);
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.01f);
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		pieceInstance = PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f, 0.12f), thisTrans.position.y + Random.Range(-0.1f, 0.2f), thisTrans.position.z - 0.1f), Quaternion.Euler(0, 0, 0));
		pieceInstance = null;
		yield break;
	}
	public virtual void SoundFX() {
		AudioController.Play("Hit");
		AudioController.Play("HitMus");
		float crackRate = Random.value;
		// The crack sound plays on roughly 30% of hits, on top of the two hit sounds.
		if(crackRate >= 0.7f) AudioController.Play("NestCrack");
	}
	public virtual void Shake() {
		float shakeRate = Random.value;
		// The bands are: 0.98 and above gives Shake04 (2%), 0.2 to 0.6 gives Shake02 (40%), 0.6 to
		// 0.98 gives Shake03 (38%), and values below 0.2 give Shake. A value of exactly 0 matches
		// no band and gives no shake.
		if(shakeRate >= 0.98f) cameraCtrl.Shake04();
		else if(shakeRate > 0 && shakeRate < 0.2f) cameraCtrl.Shake();
		else if(shakeRate >= 0.2f && shakeRate < 0.3f) cameraCtrl.Shake02();
		else if(shakeRate >= 0.3f && shakeRate < 0.6f) cameraCtrl.Shake02();
		else if(shakeRate >= 0.6f && shakeRate < 0.98f) cameraCtrl.Shake03();
	}
}
