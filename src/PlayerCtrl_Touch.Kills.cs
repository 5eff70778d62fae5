/*
 * Scripted finishing moves for the player. Kill01 to Kill04 are coroutines that run on fixed
 * scaled-time delays: they lock the player into safeMode and killMode on layer 14, pin the target
 * transform beside the player inside boundaryLeft and boundaryRight, play animation clips and
 * drive camera zoom and shake. They also play audio, spawn pooled blood or smoke, and send named
 * messages to the target. Facing is read from the sign of thisAnimTrans.localScale.x at each step,
 * so each left/right choice follows the scale at that moment. KillCastL and KillCastR sweep a
 * sphere and damage, flip and reward each collider hit, KillSmokeL and KillSmokeR spawn pooled
 * smoke, and KillShock hits colliders around the player. The remaining methods switch single
 * animation states, reset the orb gauge, record a float target and undo slow motion, while hits,
 * hit, hitsC and killBloodInstance are scratch fields overwritten on each use.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour 
{
	/// <summary>
	/// Runs about 2.87 s of scaled time: 0.3 s catch, 0.11 s weapon out, 1.5 s stabbing, then death
	/// at 2.03 s, behead at 2.45 s and a 0.42 s tail. safeMode, killMode and layer 14 are cleared
	/// only in the last step, so stopping this coroutine early leaves them set.
	/// </summary>
	public virtual IEnumerator Kill01(Transform t)
	{
		// Cancel, KillShock and KillTrophy run before any kill state is set, so KillShock reaches
		// colliders within 0.2 units while the player is still on its normal layer.
		Cancel();
		KillShock();
		KillTrophy();
		
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		// Facing right, the player is clamped to at most boundaryRight minus 0.2 before the target
		// is placed 0.16 ahead. Example: boundary at 5.0, player at 4.9, player moves to 4.8 and
		// target lands at 4.96, still inside. The left branch mirrors this.
		if (thisAnimTrans.localScale.x > 0)
		{
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f)
			{
				thisTransform.position = new Vector3(boundaryRight.position.x - 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(0.16f, 0.0f, 0.0f);
		}
		else
		{
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f)
			{
				thisTransform.position = new Vector3(boundaryLeft.position.x + 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(-0.16f, 0.0f, 0.0f);
		}
		
		thisAnimation.Play("Catch");
		// killZoom stays true until the behead step below, where it is cleared together with the
		// switch back to MaxZoomPos01.
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds(0.3f);
		
		// Only the depth of the target changes here; its x and y from the catch placement are
		// kept.
		t.position = new Vector3(t.position.x, t.position.y, t.position.z + 0.005f);
		
		thisAnimation.Stop("Catch");
		thisAnimation.Play("ComboQuickR");
		
		//SHOW WEAPON
		WeaponHand();
		
		// The same three weapon values are set in Kill02 right after WeaponHand.
		weaponState = 1;
		putWeaponTime = 5;
		putTime = 0;
		
		yield return new WaitForSeconds(0.11f);
		t.SendMessage("HideHpBar", SendMessageOptions.DontRequireReceiver);
		thisAnimation.Play("Kill01");
		// Started by name, so StopCoroutine("Kill01Cast") can end it. Its ten strikes take 1.4 s,
		// ending 0.1 s before the 1.5 s wait below runs out and the Kill01 clip is stopped.
		StartCoroutine("Kill01Cast", t);
		
		yield return new WaitForSeconds(1.5f);
		
		thisAnimation.Stop("Kill01");
		StartCoroutine("ComboUp02");
		
		yield return new WaitForSeconds(0.12f);
		// Reached 2.03 s after the start; the behead message follows 0.42 s later.
		t.SendMessage("ProcessHpKillDead", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Bleed2");
		Shake();
		
		yield return new WaitForSeconds(0.42f);
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		Shake();
		
		// Random.value lies in 0 to 1, so SlowMotionTest starts in about half of these kills.
		float rand = Random.value;
		if(rand > 0.5f) StartCoroutine(SlowMotionTest());
		
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
		
		yield return new WaitForSeconds(0.42f);
		// Restored 2.87 s after the start, after the camera has already returned to MaxZoomPos01.
		safeMode = false;
		killMode = false;
		gameObject.layer = 10;
	}
	
	/// <summary>
	/// Delivers ten ProcessHpKill messages to t, each with swish and stab audio, a facing-side
	/// sweep and a shake. The gaps are 0.1 s, six of 0.15 s, 0.1 s and two of 0.15 s, 1.4 s in all.
	/// </summary>
	public virtual IEnumerator Kill01Cast(Transform t)
	{
		yield return new WaitForSeconds(0.1f);
		
		// Facing is read after the first wait, not when Kill01 started; the target moves 0.07
		// units once, before the first hit.
		if (thisAnimTrans.localScale.x > 0)
		{
			t.position = t.position + new Vector3(0.07f, 0.0f, 0.0f);
		}
		else
		{
			t.position = t.position - new Vector3(0.07f, 0.0f, 0.0f);
		}
		
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		// Each beat also sweeps with KillCastR or KillCastL, so other colliders in range take
		// ProcessHpAir and add orb and exp on every one of the ten beats.
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();

		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();

		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.1f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
	}
	
	/// <summary>
	/// A positive x scale means facing right and picks KillCastR; zero or negative picks KillCastL.
	/// </summary>
	public virtual void Kill01Cast02()
	{
		if (thisAnimTrans.localScale.x > 0)
		{
			KillCastR();
		}
		else
		{
			KillCastL();
		}
	}
	
	/// <summary>
	/// Runs about 2.96 s. Unlike Kill01 and Kill03 it records t in killTrans, and it neither clamps
	/// the player to the boundaries nor moves the target in x or y.
	/// </summary>
	public virtual IEnumerator Kill02(Transform t)
	{
		Cancel();
		KillShock();
		KillTrophy();
		
		killTrans = t;
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		// The target is shifted 0.01 in depth once, before Catch02 plays, and stays there.
		t.position = new Vector3(t.position.x, t.position.y, t.position.z - 0.01f);
		thisAnimation.Play("Catch02");
		AudioController.Play("DragGround");
		AudioController.Play("FallDown");
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds(0.46f);
		
		thisAnimation.Stop("Catch02");
		thisAnimation.Play("Kill02");
		AudioController.Play("Dodge");
		
		//SHOW WEAPON
		WeaponHand();
		
		weaponState = 1;
		putWeaponTime = 5;
		putTime = 0;
		
		yield return new WaitForSeconds(0.44f);
		t.SendMessage("KillShake", SendMessageOptions.DontRequireReceiver);
		Shake();
		// Blood from killBlood03Prefab spawns four times, at 0.9, 1.0, 1.46 and 1.61 s, 0.08 units
		// ahead at a 35 degree tilt, with x scale set to 1 or -1 to match facing.
		if (thisAnimTrans.localScale.x > 0)
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		else
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(-0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		// The despawn is scheduled at once with a 0.48 s delay, so overwriting killBloodInstance
		// at the next spawn still lets the pool reclaim the earlier instance.
		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance, 0.48f);
		AudioController.Play("HitFresh");
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Stab");
		
		yield return new WaitForSeconds(0.1f);
		if (thisAnimTrans.localScale.x > 0)
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		else
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(-0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance, 0.48f);
		
		yield return new WaitForSeconds(0.46f);
		t.SendMessage("KillShake02", SendMessageOptions.DontRequireReceiver);
		Shake();
		AudioController.Play("HitFresh");
		AudioController.Play("Bleed");
		t.SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0)
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		else
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(-0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance, 0.48f);
		
		yield return new WaitForSeconds(0.15f);
		Shake();
		if (thisAnimTrans.localScale.x > 0)
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		else
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, 
			thisTransform.position + new Vector3(-0.08f, 0.001f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance, 0.48f);
		
		yield return new WaitForSeconds(0.15f);
		Shake();
		
		yield return new WaitForSeconds(0.53f);
		
		thisAnimation.Stop("Kill02");
		thisAnimation.Play("Kill02_2");
		AudioController.Play("Dodge");
		
		// The final burst uses killBlood01Prefab at 2.29 s, closer in (0.02) and higher (0.008),
		// and lasts 0.57 s instead of 0.48 s.
		if (thisAnimTrans.localScale.x > 0)
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood01Prefab, 
			thisTransform.position + new Vector3(0.02f, 0.008f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
			
		}
		else
		{
			killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood01Prefab, 
			thisTransform.position + new Vector3(-0.02f, 0.008f, -0.027f), Quaternion.Euler(35, 0, 0));
			killBloodInstance.localScale = new Vector3(-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
		}
		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance, 0.57f);
		
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Bleed2");
		cameraCtrl.Shake04();
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
		
		yield return new WaitForSeconds(0.37f);
		// JumpBuffer is started by name at 2.66 s, 0.3 s before the kill state is cleared below.
		StartCoroutine("JumpBuffer");
		
		yield return new WaitForSeconds(0.3f);
		safeMode = false;
		killMode = false;
		gameObject.layer = 10;
	}
	
	/// <summary>
	/// Same sequence as Kill04, except it does not call KillShock or set killTrans. Kill state is
	/// cleared by KillRush, not here: KillRush starts at 1.32 s and finishes at 2.32 s, 0.6 s after
	/// this coroutine returns at 1.72 s.
	/// </summary>
	public virtual IEnumerator Kill03(Transform t)
	{
		Cancel();
		KillTrophy();
		
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		// Same boundary clamp as Kill01: the target ends 0.16 units ahead of a player kept at
		// least 0.2 inside the facing-side boundary.
		if (thisAnimTrans.localScale.x > 0)
		{
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f)
			{
				thisTransform.position = new Vector3(boundaryRight.position.x - 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(0.16f, 0.0f, 0.0f);
		}
		else
		{
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f)
			{
				thisTransform.position = new Vector3(boundaryLeft.position.x + 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(-0.16f, 0.0f, 0.0f);
		}
		
		thisAnimation.Play("Catch");
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds(0.3f);
		
		// After the catch, the target is pushed 0.01 in depth and moved to the player's own x, so
		// the slams below start from directly under the player.
		t.position = new Vector3(t.position.x, t.position.y, t.position.z + 0.01f);
		t.position = new Vector3(thisTransform.position.x, t.position.y, t.position.z);
		
		thisAnimation.Stop("Catch");
		thisAnimation.Play("Kill03");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		// The first slam flips the target against the facing and the second flips it back, so it
		// is thrown to alternate sides.
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KillFallGround");
		
		yield return new WaitForSeconds(0.19f);
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		// Facing right, the first slam lands on the left with KillSmokeL and KillCastL, and the
		// second at 392 lands on the right; facing left mirrors both.
		if (thisAnimTrans.localScale.x > 0)
		{
			KillSmokeL();
			KillCastL();
		}
		else
		{
			KillSmokeR();
			KillCastR();
		}
		
		yield return new WaitForSeconds(0.13f);
		
		thisAnimation.Stop("Kill03");
		thisAnimation.Play("Kill03_2");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KillFallGround");
		
		yield return new WaitForSeconds(0.19f);
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0)
		{
			KillSmokeR();
			KillCastR();
		}
		else
		{
			KillSmokeL();
			KillCastL();
		}
		
		yield return new WaitForSeconds(0.13f);
		
		// The facing tests after this call read whatever scale ScaleL or ScaleR leaves on
		// thisAnimTrans, so they can take the opposite branch from the tests above.
		if (thisAnimTrans.localScale.x > 0) ScaleL();
		else ScaleR();
		
		thisAnimation.Stop("Kill03_2");
		thisAnimation.Play("Kill03_3");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.18f);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		
		// The target is set 0.16 ahead and 0.15 up from the clamped player before the
		// ProcessHpKillDead02 message.
		if (thisAnimTrans.localScale.x > 0)
		{
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f)
			{
				thisTransform.position = new Vector3(boundaryRight.position.x - 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(0.16f, 0.15f, 0.0f);
		}
		else
		{
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f)
			{
				thisTransform.position = new Vector3(boundaryLeft.position.x + 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(-0.16f, 0.15f, 0.0f);
		}
		t.SendMessage("ProcessHpKillDead02", SendMessageOptions.DontRequireReceiver);
		t.SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.2f);
		
		thisAnimation.Stop("Kill03_3");
		// KillRush owns the end of the kill state; killZoom is cleared at 1.72 s, 0.6 s before
		// safeMode, killMode and the layer are restored.
		StartCoroutine(KillRush());
		
		yield return new WaitForSeconds(0.3f);
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		
		yield return new WaitForSeconds(0.1f);
		
		// Same 50 percent slow-motion roll as in Kill01, made 0.4 s after KillRush starts.
		float rand = Random.value;
		if(rand > 0.5f) StartCoroutine(SlowMotionTest());
		
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
	}
	
	/// <summary>
	/// Smoke spawns 0.16 units to the left and 0.003 below the player. Random.Range with ints
	/// excludes the upper bound, so it returns 1 or 2 and mirrors the smoke half the time. Because
	/// the despawn is scheduled immediately, the field is cleared and the pool keeps the instance.
	/// </summary>
	public virtual void KillSmokeL()
	{
		fallSmashSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTransform.position
		+ new Vector3(-0.16f, -0.003f, 0.0f), Quaternion.Euler(0, 0, 0));
		
		int rand = Random.Range(1, 3);
		if(rand==1) fallSmashSmokeInstance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		else fallSmashSmokeInstance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
		
		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
		fallSmashSmokeInstance = null;
	}
	
	/// <summary>
	/// Mirror of KillSmokeL, 0.16 units to the right.
	/// </summary>
	public virtual void KillSmokeR()
	{
		fallSmashSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTransform.position
		+ new Vector3(0.16f, -0.003f, 0.0f), Quaternion.Euler(0, 0, 0));
		
		int rand = Random.Range(1, 3);
		if(rand==1) fallSmashSmokeInstance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		else fallSmashSmokeInstance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
		
		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
		fallSmashSmokeInstance = null;
	}
	
	/// <summary>
	/// Sweeps a sphere of radius atkRange times 1.5 leftward for atkDist, starting atkPointX right
	/// of and 0.08 above the player, against hitMask. Each collider hit gets ProcessHpAir with
	/// atkPower and one IncreaseOrb call; exp is added only below the level limit and outside
	/// layers 15 and 28.
	/// </summary>
	public virtual void KillCastL()
	{
		hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange*1.5f, Vector3.left, 
		atkDist, hitMask.value);
			
		for (int i = 0; i < hits.Length; i++)
		{
			hit = hits[i];
			// Index 0 is the first entry of the returned array, which Unity does not sort by
			// distance; shake and zoom fire at most once per sweep, and not if that entry is on
			// layer 15.
			if (i == 0 && hit.collider.gameObject.layer != 15)
			{
				Shake();
				cameraCtrl.Zoom();
			}
			
			if (thisAnimTrans.localScale.x > 0)
			{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			}
			
			hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
			IncreaseOrb();
			if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28
			&& eL.playerLevel < eL.limitLevel)
			{
				IncreaseExp();
			}
		}
	}
	
	/// <summary>
	/// Mirror of KillCastL: the origin is atkPointX to the left and the sweep goes right; the
	/// per-hit rules are the same.
	/// </summary>
	public virtual void KillCastR()
	{
		hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.08f, 0.005f), atkRange*1.5f, Vector3.right,
		atkDist, hitMask.value);
		
		for (int i = 0; i < hits.Length; i++)
		{
			hit = hits[i];
			if (i == 0 && hit.collider.gameObject.layer != 15)
			{
				Shake();
				cameraCtrl.Zoom();
			}
			
			if (thisAnimTrans.localScale.x > 0)
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			}
			
			hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
			IncreaseOrb();
			if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28
			&& eL.playerLevel < eL.limitLevel)
			{
				IncreaseExp();
			}
		}
	}
	
	/// <summary>
	/// Waits 1.0 s in total before it clears safeMode and killMode and restores layer 10, ending
	/// the kill state for Kill03 and Kill04.
	/// </summary>
	public virtual IEnumerator KillRush()
	{
		yield return new WaitForSeconds(0.6f);
		yield return new WaitForSeconds(0.4f);
		safeMode = false;
		killMode = false;
		gameObject.layer = 10;
	}
	
	/// <summary>
	/// Identical to Kill03 except that it first calls KillShock and stores t in killTrans; its
	/// state is also cleared by KillRush, 2.32 s after the start.
	/// </summary>
	public virtual IEnumerator Kill04(Transform t)
	{
		Cancel();
		KillShock();
		KillTrophy();
		
		killTrans = t;
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		if (thisAnimTrans.localScale.x > 0)
		{
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f)
			{
				thisTransform.position = new Vector3(boundaryRight.position.x - 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(0.16f, 0.0f, 0.0f);
		}
		else
		{
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f)
			{
				thisTransform.position = new Vector3(boundaryLeft.position.x + 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(-0.16f, 0.0f, 0.0f);
		}
		
		thisAnimation.Play("Catch");
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds(0.3f);
		
		t.position = new Vector3(t.position.x, t.position.y, t.position.z + 0.01f);
		t.position = new Vector3(thisTransform.position.x, t.position.y, t.position.z);
		
		thisAnimation.Stop("Catch");
		thisAnimation.Play("Kill03");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KillFallGround");
		
		yield return new WaitForSeconds(0.19f);
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0)
		{
			KillSmokeL();
			KillCastL();
		}
		else
		{
			KillSmokeR();
			KillCastR();
		}
		
		yield return new WaitForSeconds(0.13f);
		
		thisAnimation.Stop("Kill03");
		thisAnimation.Play("Kill03_2");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KillFallGround");
		
		yield return new WaitForSeconds(0.19f);
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0)
		{
			KillSmokeR();
			KillCastR();
		}
		else
		{
			KillSmokeL();
			KillCastL();
		}
		
		yield return new WaitForSeconds(0.13f);
		
		if (thisAnimTrans.localScale.x > 0) ScaleL();
		else ScaleR();
		
		thisAnimation.Stop("Kill03_2");
		thisAnimation.Play("Kill03_3");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.18f);
		if (thisAnimTrans.localScale.x > 0) t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		else t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		
		if (thisAnimTrans.localScale.x > 0)
		{
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f)
			{
				thisTransform.position = new Vector3(boundaryRight.position.x - 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(0.16f, 0.15f, 0.0f);
		}
		else
		{
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f)
			{
				thisTransform.position = new Vector3(boundaryLeft.position.x + 0.2f, thisTransform.position.y, thisTransform.position.z);
			}
			t.position = thisTransform.position + new Vector3(-0.16f, 0.15f, 0.0f);
		}
		t.SendMessage("ProcessHpKillDead02", SendMessageOptions.DontRequireReceiver);
		t.SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.2f);
		
		thisAnimation.Stop("Kill03_3");
		StartCoroutine(KillRush());
		
		yield return new WaitForSeconds(0.3f);
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		
		yield return new WaitForSeconds(0.1f);
		
		float rand = Random.value;
		if(rand > 0.5f) StartCoroutine(SlowMotionTest());
		
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
	}
	
	/// <summary>
	/// Finds every collider on hitMask within 0.2 units of the player and sends each one
	/// FreezeBreak and then FallThrow with atkPower; with none in range it does nothing.
	/// </summary>
	public virtual void KillShock()
	{
		hitsC = Physics.OverlapSphere(thisTransform.position, 0.2f, hitMask.value);

		for (int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			hitC.GetComponent<Collider>().SendMessage("FreezeBreak", SendMessageOptions.DontRequireReceiver);
			hitC.GetComponent<Collider>().SendMessage("FallThrow", atkPower, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Must be called once per frame to work. Time.deltaTime is scaled, so slow motion stretches
	/// the interval. At 60 fps, 8 frames give about 0.133 s and fire Zoom03; the overshoot past
	/// 0.12 is dropped because the timer resets to 0.
	/// </summary>
	public virtual void KillZoom()
	{
		killZoomTime += Time.deltaTime;
		
		if (killZoomTime >= 0.12f)
		{
			killZoomTime = 0;
			cameraCtrl.Zoom03();
		}
	}
	
	/// <summary>
	/// Stopping every clip first means Snap plays alone instead of blending with whatever was
	/// running.
	/// </summary>
	public virtual void CutSnapTrue()
	{
		thisAnimation.Stop();
		thisAnimation.Play("Snap");
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so with a lower timeScale the switch to Combo01toIdle comes
	/// later in real time than the clip length.
	/// </summary>
	public virtual IEnumerator CutSnapFalse()
	{
		thisAnimation.Stop("Snap");
		thisAnimation.Play("SnapOut");
		yield return new WaitForSeconds(thisAnimation["SnapOut"].length);
		thisAnimation.Play("Combo01toIdle");
	}
	
	public virtual void PlayHeadOut()
	{
		thisAnimation.Play("HeadOut");
	}
	
	public virtual void StopHeadOut()
	{
		thisAnimation.Stop("HeadOut");
	}

	public virtual void PlayGunHead()
	{
		// StopAllCoroutines ends every coroutine on this component, including any running Kill
		// sequence, which then leaves safeMode, killMode and layer 14 in place.
		StopAllCoroutines();
		thisAnimation.Stop();
		thisAnimation.Play("GunHead");
	}
	
	public virtual void StopGunHead()
	{
		thisAnimation.Stop("GunHead");
	}
	
	public virtual void PlayGunFly()
	{
		thisAnimation.Stop();
		thisAnimation.Play("ComboWhirl");
	}
	
	public virtual void StopGunFly()
	{
		thisAnimation.Stop("ComboWhirl");
	}
	
	/// <summary>
	/// PlayStrike sets cut to false and StrikeFallGround sets it back to true, so the pair brackets
	/// the whirl.
	/// </summary>
	public virtual void PlayStrike()
	{
		cut = false;
		WeaponHand();
		
		thisAnimation.Stop();
		thisAnimation.Play("ComboWhirl");
	}
	
	public virtual IEnumerator StrikeFallGround()
	{
		thisAnimation.Stop();
		thisAnimation.Play("MagicRushBuffer");
		cut = true;
		yield return new WaitForSeconds(thisAnimation["MagicRushBuffer"].length);
		thisAnimation.Play("Combo01toIdle");
	}
	
	/// <summary>
	/// The mask height scales linearly as 0.7 times orbValue over orbValueMax; with orbValue 0 it
	/// goes to 0, and both orb renderers are turned off if they are on.
	/// </summary>
	public virtual void OrbDefault()
	{
		orbValue = 0;
		orbMaskTrans.localPosition = new Vector3(orbMaskTrans.localPosition.x, (0.7f / orbValueMax) * orbValue, orbMaskTrans.localPosition.z);
		if (orbAnimRender.enabled) orbAnimRender.enabled = false;
		if (orbGlowRender.enabled) orbGlowRender.enabled = false;
	}
	
	/// <summary>
	/// Only records the transform and raises floatHeight; nothing here moves anything.
	/// </summary>
	public virtual void FloatHeight(Transform trans)
	{
		floatTrans = trans;
		floatHeight = true;
	}
	
	/// <summary>
	/// StopCoroutine with a string only stops coroutines started through the string overload of
	/// StartCoroutine. The coroutines are stopped before the reset so that, if running, they do not
	/// resume over it; timeScale returns to 1 and camera smoothing to 5 last.
	/// </summary>
	public virtual void SlowMotionStop()
	{
		StopCoroutine("SlowMotionTest");
		StopCoroutine("SlowMotion");
		
		darkBG.Recover();
		darkBG.changeSpeed = 4;
		
		gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
		
		slowMotion = false;
		canSlowOut = false;
		canSlowIn = true;
		
		slowAnim.Stop("start");
		slowMotionObj.SetActiveRecursively(false);
		
		Time.timeScale = 1;
		cameraCtrl.smooth = 5;
	}
}
