/*
 * Runs a gun target that, once FireTrue is called, fires a pooled bullet with smoke every
 * fireInterval seconds. It counts StageAtk hits down from maxHitNum. The state field moves from 1
 * to 2 to 3. At half the hits, the sprites switch to damaged frames and debris and an explosion
 * appear. At zero, the Dead coroutine stops firing, swaps the sprites again, tilts two barrels,
 * notifies the GameLogic object and sets off two explosions. Start must run before any hit or
 * shot, because it caches the prefabs, transforms and controllers that every other method uses.
 */
using System.Collections;
using System;
[Serializable]
public class Stage18_BaseGun : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The number of StageAtk calls absorbed before death. Half of it, compared as a float, marks
	/// the damaged state.
	/// </summary>
	public int maxHitNum;
	public UnityEngine.Animation fireAnim;
	UnityEngine.Animation thisAnim;
	int hitNum;
	/// <summary>
	/// 1 is intact, 2 is damaged and 3 is dead. It only ever rises, so each transition's effects
	/// run at most once.
	/// </summary>
	int state;
	public tk2dSprite gun01Sprite;
	public tk2dSprite gun02Sprite;
	public tk2dSprite gun03Sprite;
	/// <summary>
	/// Each prefab and instance pair serves one hit flash. The instances are held only between the
	/// spawn and the scheduled despawn in StageAtk.
	/// </summary>
	UnityEngine.Transform flashPrefab;
	UnityEngine.Transform flashInstance;
	UnityEngine.Transform flashPrefabNew;
	UnityEngine.Transform flashInstanceNew;
	UnityEngine.Transform thisTrans;
	CameraCtrl cameraCtrl;
	UnityEngine.GameObject gl;
	AudioController publicAudio;
	AudioController thisAudio;
	bool fire;
	float fireTime;
	public float fireInterval;
	UnityEngine.Transform smokePrefab;
	UnityEngine.Transform bulletPrefab;
	UnityEngine.Transform bombExpPrefab;
	UnityEngine.Transform bombExpInstance;
	UnityEngine.Transform magicGlowPrefab;
	UnityEngine.Transform magicGlowInstance;
	UnityEngine.Transform piecePrefab;
	UnityEngine.Transform pieceInstance;
	public Stage18_BaseGun()
	{
		// Starting at 1 lets both the below-2 and below-3 checks in StageAtk pass when their
		// thresholds are first reached.
		state = 1;
	}

	public virtual void Start()
	{
		// These are tag lookups. FindWithTag returns null when no object carries the tag, and the
		// chained GetComponent call then throws, which aborts Start.
		publicAudio = (((AudioController)(UnityEngine.GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)))) as AudioController);
		thisAudio = (((AudioController)(UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)))) as AudioController);
		gl = UnityEngine.GameObject.FindWithTag("GameLogic");
		cameraCtrl = (((CameraCtrl)(UnityEngine.GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)))) as CameraCtrl);
		thisTrans = (((UnityEngine.Transform)(this).GetComponent(typeof(UnityEngine.Transform))) as UnityEngine.Transform);
		thisAnim = (((UnityEngine.Animation)(this).GetComponent(typeof(UnityEngine.Animation))) as UnityEngine.Animation);
		// Prefabs are fetched by name from two pools. Each later Spawn and Despawn uses the same
		// pool the prefab came from.
		flashPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExpNoHit"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombPiece"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		bulletPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BaseGunBullet"];
		// The counter is reset from the inspector value on each Start.
		hitNum = maxHitNum;
		// Seeding at fireInterval minus 0.1 makes the first shot come about 0.1 s after FireTrue
		// instead of a full interval later.
		fireTime = fireInterval - 0.1f;
	}

	public virtual void Update()
	{
		if (fire)
		{
			fireTime += UnityEngine.Time.deltaTime;
			if (fireTime >= fireInterval)
			{
				// Resetting to 0 rather than subtracting the interval drops any overshoot from a
				// long frame, so at most one shot fires per frame.
				fireTime = 0;
				Fire();
			}
		}
	}

	public virtual void Fire()
	{
		// Smoke and bullet spawn at fixed offsets from this transform, about 0.14 units toward
		// negative x.
		fireAnim.Play("Fire");
		AudioController.Play("Cannon");
		UnityEngine.Transform smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new UnityEngine.Vector3(-(0.1371f), 0.095f, 0.06f), UnityEngine.Quaternion.Euler(35, 0, 0));
		smokeInstance.localScale = new UnityEngine.Vector3(0.00072f, 0.00072f, 0.00072f);
		// Neither instance is stored or despawned here.
		UnityEngine.Transform bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, thisTrans.position + new UnityEngine.Vector3(-(0.149f), 0.091f, 0.051f), UnityEngine.Quaternion.Euler(0, 0, 0));
	}

	public virtual void FireTrue()
	{
		// This is the only place firing is switched on, and Dead is the only place it is switched
		// off.
		fire = true;
	}

	public virtual void StageAtk(int dmg)
	{
		// One random offset (x within ±0.05, y from 0.05 to 0.15, z −0.01) is shared by both
		// flashes, so they appear on the same spot.
		UnityEngine.Vector3 expPos = new UnityEngine.Vector3(UnityEngine.Random.Range(-(0.05f), 0.05f), UnityEngine.Random.Range(0.05f, 0.15f), -(0.01f));
		flashInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(flashPrefab, thisTrans.position + expPos, UnityEngine.Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			// The despawn is scheduled right away, and each pool returns its own instance after
			// its delay: 0.4167 s for this flash and 0.16 s for the other.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(flashInstance, 0.4166667f);
		}
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + expPos, UnityEngine.Quaternion.Euler(0, 0, 0));
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		// These are cleared because the pools now own the instances.
		flashInstance = null;
		flashInstanceNew = null;
		Shake();
		cameraCtrl.Zoom();
		// Example with maxHitNum 4: the hits leave hitNum at 3, 2, 1 and 0. The second hit meets 2
		// <= 2.0 and enters state 2. The fourth reaches 0 and starts Dead. With maxHitNum 1, the
		// first hit runs State2 and Dead together. Later hits keep lowering hitNum below zero but
		// change no state.
		hitNum--;
		if (hitNum <= maxHitNum * 0.5f && state < 2)
		{
			state = 2;
			State2();
		}
		if (hitNum <= 0 && state < 3)
		{
			state = 3;
			StartCoroutine(Dead());
		}
		// Stopping before playing restarts the hurt animation from its beginning, even when it is
		// still playing.
		thisAnim.Stop("Hurt");
		thisAnim.Play("Hurt");
		SoundFX();
	}

	/// <summary>
	/// Sets all three sprites to their "_2" frames by name, then shakes the camera, throws debris
	/// and sets off one explosion.
	/// </summary>
	public virtual void State2()
	{
		((tk2dBaseSprite)gun01Sprite).spriteId = ((tk2dBaseSprite)gun01Sprite).GetSpriteIdByName("BaseGun01_2");
		((tk2dBaseSprite)gun02Sprite).spriteId = ((tk2dBaseSprite)gun02Sprite).GetSpriteIdByName("BaseGun02_2");
		((tk2dBaseSprite)gun03Sprite).spriteId = ((tk2dBaseSprite)gun03Sprite).GetSpriteIdByName("BaseGun03_2");
		cameraCtrl.Shake04();
		BreakPiece();
		BombExp();
	}

	/// <summary>
	/// The work before the yield happens in the same frame as the killing hit. The coroutine exists
	/// only so the second explosion can follow 0.3 s later.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		fire = false;
		fireTime = 0;
		fireAnim.Stop("Fire");
		this.gameObject.layer = 14;
		((tk2dBaseSprite)gun01Sprite).spriteId = ((tk2dBaseSprite)gun01Sprite).GetSpriteIdByName("BaseGun01_3");
		((tk2dBaseSprite)gun02Sprite).spriteId = ((tk2dBaseSprite)gun02Sprite).GetSpriteIdByName("BaseGun02_3");
		((tk2dBaseSprite)gun03Sprite).spriteId = ((tk2dBaseSprite)gun03Sprite).GetSpriteIdByName("BaseGun03_2");
		// Only the first two barrels are repositioned. The third keeps its place and its "_2"
		// frame.
		UnityEngine.Transform gun01Trans = (((UnityEngine.Transform)(gun01Sprite.gameObject.GetComponent(typeof(UnityEngine.Transform)))) as UnityEngine.Transform);
		UnityEngine.Transform gun02Trans = (((UnityEngine.Transform)(gun02Sprite.gameObject.GetComponent(typeof(UnityEngine.Transform)))) as UnityEngine.Transform);
		gun01Trans.localPosition = new UnityEngine.Vector3(0.0283f, 0.0806f, 0.051f);
		// Rotation is set in world space while position is local, so the tilt ignores any parent
		// rotation.
		gun01Trans.rotation = UnityEngine.Quaternion.Euler(35, 0, 340.82f);
		gun02Trans.localPosition = new UnityEngine.Vector3(-(0.742f), -(0.385f), 0.022f);
		gun02Trans.rotation = UnityEngine.Quaternion.Euler(35, 0, 43.87f);
		cameraCtrl.Shake04();
		BreakPiece();
		BombExp();
		// DontRequireReceiver avoids an error when no BaseGunBroke handler exists, but gl itself
		// must be non-null.
		gl.gameObject.SendMessage("BaseGunBroke", UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds(0.3f);
		BombExp();
	}

	public virtual void BombExp()
	{
		// Example: at position (1, 0, 0), the explosion lands at x from 0.9 to 1.1 and y from
		// −0.015 to 0.135. The glow sits 0.155 higher than the explosion in y, with the explosion
		// at z +0.08 and the glow at z −0.06.
		float expPosX = thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.1f);
		float expPosY = thisTrans.position.y + UnityEngine.Random.Range(0, 0.15f);
		float expPosZ = thisTrans.position.z - 0.01f;
		AudioController.Play("BombExp");
		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new UnityEngine.Vector3(expPosX, expPosY - 0.015f, expPosZ + 0.09f), UnityEngine.Quaternion.Euler(0, 0, 0));
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new UnityEngine.Vector3(expPosX, expPosY + 0.14f, expPosZ - 0.05f), UnityEngine.Quaternion.Euler(35, 0, 0));
		if (magicGlowInstance != null)
		{
			magicGlowInstance.SendMessage("FireColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (bombExpInstance != null)
		{
			// Integer Random.Range excludes its maximum, so dir is 0 or 1 with equal chance.
			// Setting localScale.x to ±1 mirrors the explosion and overwrites any x scale the
			// pooled instance kept.
			int dir = UnityEngine.Random.Range(0, 2);
			if (dir == 0)
			{
				int _scaleX_9 = 1;
				UnityEngine.Vector3 _scale_3 = bombExpInstance.localScale;
				float _UnityScript_TempAssignment_1;
				_scale_3.x = (_UnityScript_TempAssignment_1 = _scaleX_9);
				UnityEngine.Vector3 _UnityScript_TempAssignment_2;
				bombExpInstance.localScale = (_UnityScript_TempAssignment_2 = _scale_3);
			}
			else
			{
				int _scaleX_10 = -1;
				UnityEngine.Vector3 _scale_4 = bombExpInstance.localScale;
				float _UnityScript_TempAssignment_3;
				_scale_4.x = (_UnityScript_TempAssignment_3 = _scaleX_10);
				UnityEngine.Vector3 _UnityScript_TempAssignment_4;
				bombExpInstance.localScale = (_UnityScript_TempAssignment_4 = _scale_4);
			}
			// The explosion returns to the pool after 1.111111 s. The glow is not despawned here.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);
		}
		cameraCtrl.Shake04();
	}

	public virtual void BreakPiece()
	{
		// Spawns eight pieces from one prefab, each at its own random offset around this
		// transform. Messages tell each piece which sprite and gravity variant to use. The pieces
		// are not despawned here.
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite01", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite02", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity02", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite03", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity03", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite04", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity02", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite05", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite06", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite02", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(-(0.1f), 0.05f), thisTrans.position.y + UnityEngine.Random.Range(0.05f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.05f, -(0.05f))), UnityEngine.Quaternion.Euler(0, 0, 0));
		if (pieceInstance != null)
		{
			pieceInstance.gameObject.SendMessage("Sprite08", UnityEngine.SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity03", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void SoundFX()
	{
		// Both clips start together on every hit.
		AudioController.Play("Hit");
		AudioController.Play("HitMetal");
	}

	public virtual void Shake()
	{
		// Random.value is in [0, 1]. Values of 0.98 or more give Shake04, (0, 0.2) gives Shake,
		// [0.2, 0.6) gives Shake02 and [0.6, 0.98) gives Shake03. Exactly 0 matches no branch, so
		// that hit shakes nothing.
		float hitRandom = UnityEngine.Random.value;
		if (hitRandom >= 0.98f)
		{
			cameraCtrl.Shake04();
		}
		else
		{
			if (hitRandom > 0 && hitRandom < 0.2f)
			{
				cameraCtrl.Shake();
			}
			else
			{
				if (hitRandom >= 0.2f && hitRandom < 0.3f)
				{
					cameraCtrl.Shake02();
				}
				else
				{
					if (hitRandom >= 0.3f && hitRandom < 0.6f)
					{
						cameraCtrl.Shake02();
					}
					else
					{
						if (hitRandom >= 0.6f && hitRandom < 0.98f)
						{
							cameraCtrl.Shake03();
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
		
	}
}
