/*
 * Runs the enemy's melee, magic, throw, block and hit reactions as Unity coroutines and methods
 * that share its animation, facing and state fields. AttackTest, MagicTest, AttackDash and
 * ThrowTest start an attack coroutine by its string name when isAttack is false. Each attack
 * clears the dash and mode flags, plays a wind-up clip, waits, then plays the strike clip and
 * either sphere-casts in the facing direction or spawns pooled magic. Defense, ApplyDamage and the
 * three fall reactions stop those same named coroutines, which works only because the attacks were
 * started by name. Facing is read from the sign of thisAnimTrans.localScale.x.
 */
using UnityEngine;
using System.Collections;

public partial class MagicEnemyCtrl01
{
	/// <summary>
	/// Melee swing: wind-up, strike, one sphere-cast for hits, then hands control back by setting
	/// state to "Wander". If Defense or a damage reaction stops the coroutine during the wait, no
	/// cast runs and state is left unchanged.
	/// </summary>
	public virtual IEnumerator Attack01()
	{
		// Cleared before the wind-up so no dash or approach logic keeps driving the enemy while it
		// attacks.
		dash = false;
		dashDir = false;
		atkMode = false;
		nearMode = false;

		thisAnim.Play("Attack01r", PlayMode.StopAll);
		// The wait is the wind-up clip's length scaled by atkAnimSpeed. For example, a 0.6 s clip
		// with atkAnimSpeed 2 gives 0.3 s. An atkAnimSpeed of 0 would make the wait infinite.
		yield return new WaitForSeconds(thisAnim["Attack01r"].length/atkAnimSpeed);
		AudioController.Play("Swish");

		// The roar plays only when r > 0.5, about half the time. The else belongs to the inner if,
		// so it picks between the stage roar and the normal roar and does not run when r <= 0.5.
		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");

		thisAnim.Play("Attack01", PlayMode.StopAll);
		// A positive x scale means facing right. The cast starts 0.15 behind the body and 0.1 up,
		// then sweeps a 0.09 radius sphere 0.4 to the right. Its reach is about x-0.15 to x+0.25,
		// plus the radius.
		if (thisAnimTrans.localScale.x > 0)
		{
			// hits and hit are shared fields, so every attack method overwrites them. Only
			// colliders on layers in hitMask are returned.
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(-0.15f,0.1f,0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            // Only layers 10 and 24 react. A collider on layer 10 gets the side-specific HP
	            // message, while layer 24 is first turned with FlipL or FlipR and then gets the
	            // plain ProcessHp. Both also get StageAtk with 1. DontRequireReceiver keeps
	            // targets without these methods from logging errors.
	            if (hit.collider.gameObject.layer == 10)
	            {

					hit.collider.SendMessage("ProcessHpL", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		else
		{
			// Mirror of the right-facing cast: it starts 0.15 to the right and sweeps left,
			// sending the R variants of the messages.
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(0.15f,0.1f,0), 0.09f, Vector3.left, 0.4f, hitMask.value);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpR", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		
		// This line is reached only if the coroutine ran to the end.
		state = "Wander";
	}
	
	public virtual IEnumerator Attack02()
	{
		dash = false;
		dashDir = false;
		atkMode = false;
		nearMode = false;

		thisAnim.Play("Attack02r", PlayMode.StopAll);
		yield return new WaitForSeconds(thisAnim["Attack02r"].length/atkAnimSpeed);

		AudioController.Play("Swish");

		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");

		thisAnim.Play("Attack02", PlayMode.StopAll);
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(-0.15f,0.1f,0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position+new Vector3(0.22f,0,0),Color.green, 1);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpL", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(0.15f,0.1f,0), 0.09f, Vector3.left, 0.4f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position+new Vector3(-0.22f,0,0),Color.green, 1);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpR", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		
		state = "Wander";
	}
	
	/// <summary>
	/// Same sequence as Attack02 with the Attack03 clips. AttackDash also starts this coroutine.
	/// </summary>
	public virtual IEnumerator Attack03()
	{
		dash = false;
		dashDir = false;
		atkMode = false;
		nearMode = false;

		thisAnim.Play("Attack03r", PlayMode.StopAll);
		yield return new WaitForSeconds(thisAnim["Attack03r"].length/atkAnimSpeed);

		AudioController.Play("Swish");

		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");

		thisAnim.Play("Attack03", PlayMode.StopAll);
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(-0.15f,0.1f,0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position+new Vector3(0.22f,0,0),Color.green, 1);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpL", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(0.15f,0.1f,0), 0.09f, Vector3.left, 0.4f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position+new Vector3(-0.22f,0,0),Color.green, 1);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpR", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		
		state = "Wander";
	}

	/// <summary>
	/// Unlike the other attacks this is a plain method with no wind-up wait. The sound, strike clip
	/// and sphere-cast all happen in the same frame it is called, and it also plays the HitGround
	/// sound.
	/// </summary>
	public virtual void Attack04()
	{
		dash = false;
		dashDir = false;
		atkMode = false;
		nearMode = false;
		AudioController.Play("Swish");

		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");
		AudioController.Play("HitGround");


		thisAnim.Play("Attack04", PlayMode.StopAll);


		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(-0.15f,0.1f,0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpL", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position+new Vector3(0.15f,0.1f,0), 0.09f, Vector3.left, 0.4f, hitMask.value);

			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
	            if (hit.collider.gameObject.layer == 10)
	            {

															hit.collider.SendMessage("ProcessHpR", atk ,SendMessageOptions.DontRequireReceiver);
															hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				} else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1 ,SendMessageOptions.DontRequireReceiver);

				}
			}
		}

		state = "Wander";
	}

	/// <summary>
	/// Magic attack: wind-up, then it spawns whichever projectile magicType selects. A magicType
	/// value with no case spawns nothing, but state still returns to "Wander".
	/// </summary>
	public virtual IEnumerator Magic()
	{
		dash = false;
		dashDir = false;
		atkMode = false;
		nearMode = false;

		thisAnim.Play("MagicR", PlayMode.StopAll);

		yield return new WaitForSeconds(thisAnim["MagicR"].length/atkAnimSpeed);

		AudioController.Play("Swish");

		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");

		thisAnim.Play("Magic", PlayMode.StopAll);

		switch (magicType)
		{
		case enemyMagicType.ice:
			IceMagic();
			break;
		case enemyMagicType.death:
			DeathMagic();
			break;
		case enemyMagicType.other:
			OtherMagic();
			break;
		}
		state = "Wander";
	}

	/// <summary>
	/// magicPrefab is filled lazily from the GamePool prefab table. The field is shared with
	/// DeathMagic and OtherMagic, so whichever of the three fills it first sets the prefab the
	/// others reuse.
	/// </summary>
	public virtual void IceMagic()
	{
		if (magicPrefab == null)
			magicPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EnemyMagicIce"];

		if (thisAnimTrans.localScale.x > 0)
		{
			// Spawned ahead of the body, 0.1 to the facing side, raised 0.065 and tilted 35
			// degrees about x. IceR or IceL then tells the instance which way to travel. The local
			// reference is cleared right away because the pool keeps owning the instance.
			magicInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicPrefab, thisTransform.position + new Vector3(0.1f,0.065f,0.0384f), Quaternion.Euler(35,0,0));
			magicInstance.SendMessage("IceR",SendMessageOptions.DontRequireReceiver);
			magicInstance = null;
		}
		else
		{
			magicInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicPrefab, thisTransform.position + new Vector3(-0.1f,0.065f,0.0384f), Quaternion.Euler(35,0,0));
			magicInstance.SendMessage("IceL",SendMessageOptions.DontRequireReceiver);
			magicInstance = null;
		}
	}

	/// <summary>
	/// Spawns at the target's current x, at a fixed height, on this enemy's z, and turned 90
	/// degrees about x. Nothing is sent to the instance and it is not despawned here.
	/// </summary>
	public virtual void DeathMagic()
	{
		if (magicPrefab == null)
			magicPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["DeathHandTarget"];
		// targetTrans must be set, because its position is read with no null check.
		magicInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicPrefab, new Vector3(targetTrans.position.x, 0.1981766f, thisTransform.position.z), Quaternion.Euler(90,0,0));
		magicInstance = null;
	}

	/// <summary>
	/// Spawns the projectile 0.3 ahead of the body and a glow effect from PublicPool 0.29 ahead.
	/// The projectile is returned to GamePool after 0.88 s.
	/// </summary>
	public virtual void OtherMagic()
	{
		if (magicPrefab == null)
			magicPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EnemyMagic01"];
		if (thisAnimTrans.localScale.x > 0)
		{
			var pos = thisTransform.position.x + 0.3f;
			magicInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicPrefab, new Vector3(pos, 0.1831766f, thisTransform.position.z+0.09f), Quaternion.Euler(0,0,0));
			// A left-facing enemy (positive scale) sends AtkL here, and the else branch sends
			// AtkR. This matches the L/R naming the melee hits use.
			if (magicInstance != null)
				magicInstance.SendMessage("AtkL",SendMessageOptions.DontRequireReceiver);

			var posGlow = thisTransform.position.x + 0.29f;
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(posGlow, 0.3381766f, thisTransform.position.z - 0.05f),Quaternion.Euler(35,0,0));
			if (magicGlowInstance != null)
			{
				magicGlowInstance.SendMessage("GreenColor",SendMessageOptions.DontRequireReceiver);
				// Runs only when the glow spawned, but what it changes is the projectile's x
				// scale: +1 on this side and -1 in the mirrored branch.
				var scale = 1;
				var artScale = magicInstance.localScale;
				artScale.x = scale;
				magicInstance.localScale = artScale;
			}

			// A delayed despawn: the pool reclaims the projectile 0.88 s later, so clearing the
			// fields right after does not cut the effect short. The glow is not despawned here.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(magicInstance, 0.88f);
			magicInstance = null;
			magicGlowInstance = null;
		}
		else
		{
			var pos = thisTransform.position.x - 0.3f;
			magicInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicPrefab, new Vector3(pos, 0.1831766f, thisTransform.position.z+0.09f), Quaternion.Euler(0,0,0));
			if (magicInstance != null)
				magicInstance.SendMessage("AtkR",SendMessageOptions.DontRequireReceiver);

			var posGlow = thisTransform.position.x - 0.29f;
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(posGlow, 0.3381766f, thisTransform.position.z - 0.05f),Quaternion.Euler(35,0,0));
			if (magicGlowInstance != null)
			{
				magicGlowInstance.SendMessage("GreenColor",SendMessageOptions.DontRequireReceiver);
				var scale = -1;
				var artScale = magicInstance.localScale;
				artScale.x = scale;
				magicInstance.localScale = artScale;
			}

			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(magicInstance, 0.88f);
			magicInstance = null;
			magicGlowInstance = null;
		}
	}

	/// <summary>
	/// The throw wind-up uses a fixed 0.48 s wait that ignores atkAnimSpeed. Afterwards only
	/// atkMode is cleared; no cast is made and state is not reset.
	/// </summary>
	public virtual IEnumerator Throw()
	{
		thisAnim.Play("throwR", PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.48f);

		AudioController.Play("Swish");

		float r = Random.value;
		if (r > 0.5f)
			if (stageSFX)
				sfxRoar = AudioController.Play("StageEnemyRoar");
			else
				sfxRoar = AudioController.Play("EnemyRoar");

		thisAnim.Play("throw", PlayMode.StopAll);
		
		atkMode = false;
	}
	
	/// <summary>
	/// Picks one of the three melee coroutines evenly, since Random.Range(0,3) returns 0, 1 or 2.
	/// Any Dash clip is stopped first so the attack clip is not mixed with it.
	/// </summary>
	public virtual void AttackTest()
	{
		if (thisAnim.IsPlaying("Dash"))
			thisAnim.Stop("Dash");
		// No attack starts while isAttack or jumpAtk is true.
		if (!isAttack && !jumpAtk)
		{
			int r = Random.Range(0,3);
			if (r == 0)
				StartCoroutine("Attack01");
			else if (r == 1)
				StartCoroutine("Attack02");
			else if (r == 2)
				StartCoroutine("Attack03");
		}
	}
	
	public virtual void MagicTest()
	{
		if (thisAnim.IsPlaying("Dash"))
			thisAnim.Stop("Dash");
		if (!isAttack && !jumpAtk)
		{
			// Random.Range(0,2) gives 0 or 1, and both values start Magic.
			int r = Random.Range(0,2);
			if (r == 0)
				StartCoroutine("Magic");
			else if (r == 1)
				StartCoroutine("Magic");
		}
	}
	
	public virtual void AttackDash()
	{
		if (thisAnim.IsPlaying("Dash"))
			thisAnim.Stop("Dash");
		// This guard checks only isAttack, not jumpAtk, and always uses Attack03.
		if (!isAttack)
		{
			StartCoroutine("Attack03");
		}
	}
	
	public virtual void ThrowTest()
	{
		if (!isAttack)
		{
			StartCoroutine("Throw");
		}
	}
	
	/// <summary>
	/// Sets isAttack and turns the art to face left by making the x scale negative. The magnitude
	/// 0.000992 is fixed here, whatever the scale was before. These are the same message names the
	/// melee hits send to layer-24 colliders.
	/// </summary>
	public virtual void FlipL()
	{
		isAttack = true;
		var sX = -0.000992f;
		var artScale = thisAnimTrans.localScale;
		artScale.x = sX;
		thisAnimTrans.localScale = artScale;
		
	}
	
	public virtual void FlipR()
	{
		isAttack = true;
		var sX = 0.000992f;
		var artScale = thisAnimTrans.localScale;
		artScale.x = sX;
		thisAnimTrans.localScale = artScale;
	}
	
	/// <summary>
	/// Block reaction: for about 0.3 s startDefense is true while the Defense clip plays over any
	/// attack.
	/// </summary>
	public virtual IEnumerator Defense()
	{
		startDefense = true;

		// Stopping and then starting restarts gameLogic's HitTimeIncrease coroutine, so a second
		// block does not leave two copies of it running.
		gameLogic.StopCoroutine("HitTimeIncrease");
		gameLogic.StartCoroutine("HitTimeIncrease");

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashNoBloodPrefab, thisTransform.position + new Vector3(0,0.1f,0),Quaternion.Euler(0,0,0));
		// The flash is returned to the pool after 25/60 s, about 0.417 s.
		if (flashInstance != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 25.0f/60.0f);
		flashInstance = null;

		// String StopCoroutine only stops coroutines that were started by the same string name,
		// which is how the *Test entry points start them.
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		// These checks form one else-if chain. When JumpBuffter is playing, the Hurt02 to Hurt04
		// checks are skipped, and at most one of those four clips is stopped.
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");

		thisAnim.Play("Defense");
		yield return new WaitForSeconds(0.3f);
		startDefense = false;
	}
	
	/// <summary>
	/// Hit reaction: it interrupts attacks, plays a random hurt clip, and holds startHurt for 0.62
	/// s. The damage argument is not read here.
	/// </summary>
	public virtual IEnumerator ApplyDamage(float damage)
	{
		startHurt = true;

		// Turns on the hit particles with a rate of 30 and a start size picked from 0.04 to 0.05.
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f,0.05f);
		par.Play();

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		// The int Random.Range excludes its upper bound, so a is 1 to 4 and exactly one hurt clip
		// plays.
		var a = Random.Range(1,5);
		if (a == 1)
			thisAnim.Play("Hurt01");
		else if (a==2)
			thisAnim.Play("Hurt02");
		else if (a==3)
			thisAnim.Play("Hurt03");
		else if (a==4)
			thisAnim.Play("Hurt04");
		// HurtR is queued to follow the hurt clip and its state speed is set to 150, so it plays
		// through almost at once.
		thisAnim.PlayQueued("HurtR").speed = 150;
		yield return new WaitForSeconds(0.62f);
		startHurt = false;
	}
	
	/// <summary>
	/// Knockdown: AI is turned off and the fall flags and speeds are set; the movement itself is
	/// left to whatever reads these fields. After 1.5 s the object is moved to layer 14.
	/// </summary>
	public virtual IEnumerator ApplyDamageFall(float damage)
	{
		fallCount = 0;
		testTime = 0;

		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;

		fallSpeedx = Random.Range(0.15f,0.3f);

		// fallCount depends on f and on whether the enemy is grounded. On the ground f 0, 1, 2
		// give 5, 3, 4. In the air they give 2, 3, 2, so an airborne fall gets 2 with chance 2/3.
		f = Random.Range(0,3);
		if (isGround)
		{
			if (f==0)
				fallCount = 5;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 4;
		}
		if (!isGround)
		{
			if (f==0)
				fallCount = 2;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 2;
		}

		// Called after fallCount is set, and before jumpAir is flagged for an airborne hit.
		FirstJumpSpeed();


		if (!isGround)
			jumpAir = true;
		
		fallAnim = true;
		// Knocked away from the target: fallX is positive when the enemy is at or to the right of
		// targetTrans. For example, with fallSpeedx 0.2 and the enemy right of the target, fallX
		// is 0.2.
		if (thisAnimTrans.position.x >= targetTrans.position.x)
			fallX = fallSpeedx;
		else
			fallX = -fallSpeedx;
			

		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		// HurtR is also stopped here, so a queued fast HurtR from ApplyDamage cannot play over the
		// fall.
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");

		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f,0.05f);
		par.Play();

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		// Coroutines are stopped before this wait, so they cannot change state during the 1.5 s
		// before the layer changes.
		yield return new WaitForSeconds (1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Like ApplyDamageFall, but with a faster horizontal speed from 0.5 to 0.6, the throw version
	/// of the initial jump speed, and a damage number shown through DamageTextThrow.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallThrow(float damage)
	{
		fallCount = 0;
		testTime = 0;

		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;

		fallSpeedx = Random.Range(0.5f,0.6f);

		f = Random.Range(0,3);
		if (isGround)
		{
			if (f==0)
				fallCount = 5;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 4;
		}
		if (!isGround)
		{
			if (f==0)
				fallCount = 2;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 2;
		}

		FirstJumpSpeedThrow();

		if (!isGround)
			jumpAir = true;
		fallAnim = true;
		// Here the direction comes from the enemy's own facing, not the target: negative scale
		// gives negative fallX.
		if (thisAnimTrans.localScale.x < 0)
			fallX = -fallSpeedx;
		else
			fallX = fallSpeedx;
			

		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");

		// The damage is cut to an int for display, so 12.9 shows as 12.
		DamageTextThrow((int)damage);

		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f,0.05f);
		par.Play();

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds (1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// The throw-hit knockdown uses a speed from 0.2 to 0.3, and grounded counts 3, 3, 4 for f 0 to
	/// 2.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallThrowHit(int damage)
    {
		fallCount = 0;
		testTime = 0;

		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;

		fallSpeedx = Random.Range(0.2f,0.3f);

		f = Random.Range(0,3);
		if (isGround)
		{
			if (f==0)
				fallCount = 3;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 4;
		}
		if (!isGround)
		{
			if (f==0)
				fallCount = 2;
			if (f==1)
				fallCount = 3;
			if (f==2)
				fallCount = 2;
		}

		FirstJumpSpeedThrow();

		if (!isGround)
			jumpAir = true;
		fallAnim = true;
		// This sign is the reverse of ApplyDamageFallThrow: facing right with positive scale sends
		// the enemy toward negative x.
		if (thisAnimTrans.localScale.x > 0)
			fallX = -fallSpeedx;
		else
			fallX = fallSpeedx;
			

		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");

		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f,0.05f);
		par.Play();

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds (1.5f);
		// Reached only if this coroutine is not stopped during its 1.5 s wait.
		gameObject.layer = 14;
	}
}
