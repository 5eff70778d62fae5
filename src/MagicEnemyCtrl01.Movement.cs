/*
 * Controls this enemy's movement, jumps, dashes and decisions each frame, with facing along x and
 * z as the depth axis. LateUpdate is the frame entry. It applies gravity to verticalSpeed, runs
 * any dash, flips the sprite, picks animations, runs ProcessAI, then handles landings, jump
 * launches, boundary rebounds and freeze cleanup. ProcessAI uses timers and the distance to
 * targetTrans to choose among Jink, Wander, Follow, the siege walks and the Follow* approaches.
 * Those methods share one movement vector: each normalizes a direction, adds verticalSpeed, scales
 * by moveSpeed and deltaTime, then translates unless attacking. The jump methods only arm flags
 * and speeds, which take effect when LateUpdate consumes them.
 */
using System.Collections;
using UnityEngine;

public partial class MagicEnemyCtrl01
{

	/// <summary>
	/// The order of steps matters. Gravity is applied before ProcessAI, so the AI movement adds
	/// this frame's verticalSpeed. ProcessAnimation runs before ProcessAI, so it reads the movement
	/// vector left by the previous frame. The landing block zeroes verticalSpeed before a pending
	/// jump sets it, so the launch is not lost.
	/// </summary>
	public virtual void LateUpdate()
	{
		DoRoar();
		// While fall is set, dashes, facing, animation and AI are all skipped; only gravity,
		// landing, jump launches, boundary checks and freeze cleanup still run.
		if (!fall)
		{
			if (dash)
			{
				Dash();
			}
			if (dashDir)
			{
				DashDir();
			}
		}
		if (!isGround && useGrav)
		{
			// Gravity integrates into verticalSpeed on each airborne frame. With gravity 4.5 and a
			// 0.02 s frame it drops by 0.09, so a 1.6 launch stops rising after about 0.36 s.
			verticalSpeed -= gravity * Time.deltaTime;
		}
		if (!fall)
		{
			FlipCharacter();
			// A dash drives its own clip and sets moveSpeed to 0.35, so normal clip selection,
			// which would overwrite moveSpeed, is held off while dashing.
			if (!dash && !dashDir)
			{
				ProcessAnimation();
			}
			// The AI needs hp above zero and a live shareAttr, whose isGround the approach methods
			// read.
			if (ai && hp > 0 && (bool)shareAttr && !dash && !dashDir)
			{
				ProcessAI();
			}
		}
		if (isGround)
		{
			verticalSpeed = 0;
			// A landing is handled once: jumped and fallCounting are both cleared below, so later
			// grounded frames skip this block until they are set again.
			if (jumped && fallCounting)
			{
				if (killThrow)
				{
					killThrow = false;
				}
				AudioController.Play("fall");
				fallCount--;
				if (canRunWater)
				{
					SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
				}
				jumped = false;
				SecondJumpSpeed();
				FallAnim();
				// The integer Random.Range(0, 2) yields only 0 or 1, so the dust particles play on
				// about half of landings.
				int num = Random.Range(0, 2);
				if (num == 0)
				{
					parFall.Play();
				}
				fallCounting = false;
			}
			// This runs after verticalSpeed is zeroed above, so a jump armed by Jump, Jump02 or
			// JumpAttack launches on this grounded frame.
			if (jump)
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		// An air jump needs no ground; it overwrites verticalSpeed with jumpSpeed2 as set by
		// JumpAir or JumpAirMoveX.
		if (jumpAir)
		{
			verticalSpeed = jumpSpeed2;
			jumpAir = false;
		}
		// Reaching or passing either boundary on x calls ReBound every such frame; ReBound only
		// acts while reBound is set.
		if (thisTransform.position.x <= boundryLeft.position.x || thisTransform.position.x >= boundryRight.position.x)
		{
			ReBound();
		}
		// Once neither freeze clip is playing, the ice instance is told to break and the reference
		// is dropped, so the message goes out only once per freeze.
		if ((bool)iceFreezeInstance && !thisAnim.IsPlaying("Freeze01") && !thisAnim.IsPlaying("Freeze02"))
		{
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			iceFreezeInstance = null;
		}
	}

	public virtual void ProcessDodge()
	{
		dodgeRollTime += Time.deltaTime;
		// The guard returns until dodgeRollTime exceeds dodgeTimeInterval, while busy or frozen,
		// and unless the player is attacking within 0.3 on x and under 0.03 on z. The scale test
		// passes only when the two localScale.x values have strictly opposite signs, e.g. 0.5 and
		// -0.000992; a zero or shared sign returns.
		if (dodgeRollTime <= dodgeTimeInterval || isAttack || fall || dash || dashDir || thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02") || Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.3f || !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.03f) || ((playerCtrl.thisAnimTrans.localScale.x <= 0 || thisAnimTrans.localScale.x >= 0) && (playerCtrl.thisAnimTrans.localScale.x >= 0 || thisAnimTrans.localScale.x <= 0)) || !playerCtrl.attacking)
		{
			return;
		}
		// The timer resets whether or not the roll fires, so each qualifying window gives one
		// chance. With dodgeRate 0.3, a roll of 0.2 starts DodgeRoll and a roll of 0.5 does not.
		float num = Random.value;
		if (num < dodgeRate)
		{
			StartCoroutine(DodgeRoll());
			dodgeRollTime = 0f;
		}
		else
		{
			dodgeRollTime = 0f;
		}
	}

	/// <summary>
	/// Clears every siege flag whenever reBound is set. During a fallAlive or fallDead knockback it
	/// also reverses fallX, e.g. 0.8 becomes -0.8. It then clears reBound, so the reversal happens
	/// once rather than on every frame spent past the boundary.
	/// </summary>
	public virtual void ReBound()
	{
		if (reBound)
		{
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			if (fallAlive || fallDead)
			{
				float num = fallX;
				fallX = 0f - num;
				reBound = false;
			}
		}
	}

	public virtual void JumpAttack()
	{
		// Refuses while falling, airborne, mid-attack or during the JumpBuffter clip; the actual
		// launch happens in LateUpdate through the jump flag.
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter") && !isAttack)
		{
			jumpAtk = true;
			dash = false;
			thisAnim.Stop("Dash");
			thisAnim.Stop("Dash_Def");
			dashDir = false;
			// These string-based stops affect only coroutines that were started by name; here they
			// cancel any dash or attack sequence in progress.
			StopCoroutine("DashStart");
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			// The x drift is the gap times 4.2 toward the target: self at 2.0 and target at 1.5
			// gives JumpMoveX(-2.1). Equal x leaves jumpX at its previous value.
			if (thisTransform.position.x > targetTrans.position.x)
			{
				JumpMoveX(0f - (thisTransform.position.x - targetTrans.position.x) * 4.2f);
			}
			else if (thisTransform.position.x < targetTrans.position.x)
			{
				JumpMoveX((targetTrans.position.x - thisTransform.position.x) * 4.2f);
			}
			// Depth uses a larger factor of 7: self at z 0.2 and target at 0.1 gives
			// JumpMoveZ(-0.7).
			if (thisTransform.position.z > targetTrans.position.z)
			{
				JumpMoveZ(0f - (thisTransform.position.z - targetTrans.position.z) * 7f);
			}
			else if (thisTransform.position.z < targetTrans.position.z)
			{
				JumpMoveZ((targetTrans.position.z - thisTransform.position.z) * 7f);
			}
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
			// Gravity 5.5 with the same 1.6 launch gives a shorter airtime than Jump's 4.5.
			jumpSpeed = 1.6f;
			gravity = 5.5f;
			jump = true;
			if (stageSFX)
			{
				AudioController.Play("StageEnemyJump");
			}
			else
			{
				AudioController.Play("EnemyJump");
			}
		}
	}

	/// <summary>
	/// A plain jump with no x drift and a depth speed of -1; like the other jumps, it only arms
	/// values that LateUpdate applies on a grounded frame.
	/// </summary>
	public virtual void Jump()
	{
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter"))
		{
			dash = false;
			dashDir = false;
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			JumpMoveX(0f);
			JumpMoveZ(-1f);
			thisAnim["Jump"].speed = 1f;
			thisAnim.Play("Jump");
			jumpSpeed = 1.6f;
			gravity = 4.5f;
			jump = true;
		}
	}

	/// <summary>
	/// Jumps with -1.5 x drift and no depth drift, using the faster clip and heavier gravity that
	/// JumpAttack uses.
	/// </summary>
	public virtual void Jump02()
	{
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter"))
		{
			dash = false;
			dashDir = false;
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			JumpMoveX(-1.5f);
			JumpMoveZ(0f);
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
			jumpSpeed = 1.6f;
			gravity = 5.5f;
			jump = true;
		}
	}

	/// <summary>
	/// An air jump usable without ground; LateUpdate consumes jumpAir and copies jumpSpeed2 into
	/// verticalSpeed.
	/// </summary>
	public virtual IEnumerator JumpAir()
	{
		if (!fall && !thisAnim.IsPlaying("JumpBuffter"))
		{
			dash = false;
			dashDir = false;
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			JumpMoveX(0f);
			JumpMoveZ(-1f);
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
			jumpSpeed2 = 0.8f;
			gravity = 4.5f;
			jumpAir = true;
			// jumpSpeed2 holds 0.8 until the coroutine resumes on the next frame, then becomes 1.3
			// and keeps that stored value afterwards.
			yield return null;
			jumpSpeed2 = 1.3f;
		}
	}

	/// <summary>
	/// The same as JumpAir, except that the caller chooses the x drift passed to JumpMoveX.
	/// </summary>
	public virtual IEnumerator JumpAirMoveX(float x)
	{
		if (!fall && !thisAnim.IsPlaying("JumpBuffter"))
		{
			dash = false;
			dashDir = false;
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			JumpMoveX(x);
			JumpMoveZ(-1f);
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
			jumpSpeed2 = 0.8f;
			gravity = 4.5f;
			jumpAir = true;
			yield return null;
			jumpSpeed2 = 1.3f;
		}
	}

	/// <summary>
	/// Only stores the value; nothing in this method moves the enemy.
	/// </summary>
	public virtual void JumpMoveX(float xSpeed)
	{
		jumpX = xSpeed;
	}

	public virtual void JumpMoveZ(float zSpeed)
	{
		jumpZ = zSpeed;
	}

	/// <summary>
	/// Keeps the enemy backing away: the direction is self minus target, plus a depth offset of -1,
	/// 0 or 1 that is renewed every 0.3 to 1 s.
	/// </summary>
	public virtual void Jink()
	{
		zPosTime += Time.deltaTime;
		moveTime += Time.deltaTime;
		if (zPosTime >= zPosInterval)
		{
			zPos = Random.Range(-1, 2);
			zPosTime = 0f;
			zPosInterval = Random.Range(0.3f, 1f);
		}
		if (moveTime >= moveInterval)
		{
			// The integer Random.Range(0, 10) gives 0 to 9, so about one pick in ten stands still
			// for the next 0.5 to 1 s.
			i = Random.Range(0, 10);
			moveTime = 0f;
			moveInterval = Random.Range(0.5f, 1f);
			if (i == 0)
			{
				canMove = false;
			}
			else
			{
				canMove = true;
			}
		}
		if (canMove)
		{
			// Example: self at x 1, z 0 and target at x 0, z 0 with zPos 1 gives the raw direction
			// (1, 0, 1), which normalizes to about (0.71, 0, 0.71) before scaling.
			movement = thisTransform.TransformDirection(thisTransform.position.x - targetTrans.position.x, 0f, thisTransform.position.z - targetTrans.position.z + zPos);
		}
		else if (!canMove)
		{
			movement = thisTransform.TransformDirection(0f, 0f, 0f);
		}
		// Normalizing before verticalSpeed is added keeps gravity from being scaled by moveSpeed.
		// Unity's Normalize leaves a near-zero vector at zero, so standing still stays still.
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		// Translate without a Space argument moves along the enemy's own axes.
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void SiegeLeft01()
	{
		// Walks toward the sL.left01 point.
		movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0f, sL.left01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		// Arrival is judged on x only: with a point at x 1.0, the walk ends once position x is
		// 1.01 or less, whatever z gap remains.
		if (!(thisTransform.position.x > sL.left01.x + 0.01f))
		{
			canMove = false;
			siegeLeft01 = false;
		}
	}

	public virtual void SiegeLeft02()
	{
		movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0f, sL.left02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x > sL.left02.x + 0.01f))
		{
			canMove = false;
			siegeLeft02 = false;
		}
	}

	public virtual void SiegeRight01()
	{
		// Mirrors the left walks: the walk ends when x is at least the point's x minus 0.01, so
		// starting at or past the point ends it at once.
		movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0f, sL.right01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x < sL.right01.x - 0.01f))
		{
			canMove = false;
			siegeRight01 = false;
		}
	}

	public virtual void SiegeRight02()
	{
		movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0f, sL.right02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x < sL.right02.x - 0.01f))
		{
			canMove = false;
			siegeRight02 = false;
		}
	}

	/// <summary>
	/// Roams using posArray entries chosen by wanderX and wanderZ, each 0 to 3, renewed every 1.5
	/// s. Every 2 s a coin flip chooses between moving and standing.
	/// </summary>
	public virtual void Wander()
	{
		moveTime += Time.deltaTime;
		posTime += Time.deltaTime;
		if (posTime >= posInterval)
		{
			wanderX = Random.Range(0, 4);
			wanderZ = Random.Range(0, 4);
			posTime = 0f;
			posInterval = 1.5f;
		}
		if (moveTime >= moveInterval)
		{
			i = Random.Range(0, 2);
			moveTime = 0f;
			moveInterval = 2f;
			if (i == 0)
			{
				canMove = false;
			}
			else
			{
				canMove = true;
			}
		}
		if (canMove)
		{
			// The boxed posArray entries are read as float through Boo's UnboxSingle.
			movement = thisTransform.TransformDirection(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderX]), 0f, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderZ]));
		}
		if (!canMove)
		{
			movement = thisTransform.TransformDirection(0f, 0f, 0f);
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Chases the target. canMove and runOrMove are forced true, so the direction is always target
	/// minus self plus a depth offset of -1, 0 or 1.
	/// </summary>
	public virtual void Follow()
	{
		canMove = true;
		runOrMove = true;
		zPosTime += Time.deltaTime;
		if (zPosTime >= zPosInterval)
		{
			zPos = Random.Range(-1, 2);
			zPosTime = 0f;
			zPosInterval = Random.Range(0.3f, 1f);
		}
		if (canMove)
		{
			movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0f, targetTrans.position.z - thisTransform.position.z + zPos);
		}
		else if (!canMove)
		{
			movement = thisTransform.TransformDirection(0f, 0f, 0f);
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual IEnumerator DashStart()
	{
		// Roars on about 30% of dashes (Random.value above 0.7), then dashes for at most 1 s; Dash
		// can end the dash sooner on arrival.
		float num = Random.value;
		if (num > 0.7f)
		{
			if (stageSFX)
			{
				sfxRoar = AudioController.Play("StageEnemyRoar");
			}
			else
			{
				sfxRoar = AudioController.Play("EnemyRoar");
			}
		}
		dash = true;
		yield return new WaitForSeconds(1f);
		dash = false;
		thisAnim.Stop("Dash");
	}

	/// <summary>
	/// Runs on every frame while dash is set, at a fixed moveSpeed of 0.35, aiming 0.22 short of
	/// the target on x on the enemy's own side.
	/// </summary>
	public virtual void Dash()
	{
		thisAnim.Play("Dash");
		moveSpeed = 0.35f;
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0f)
		{
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
			{
				// Example: self x 1.0 and target x 0.5 gives 0.5 - 1.0 + 0.22 = -0.28, aiming at x
				// 0.72. When shareAttr is not grounded, movement keeps last frame's value.
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
			else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
		}
		if (thisTransform.position.x > targetTrans.position.x)
		{
			// The dash ends once the x gap is at most 0.23 and the z gap is under 0.02; in the
			// example above, that is at x 0.73 or less. At exactly equal x, neither branch stops
			// it.
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
			{
				dash = false;
				thisAnim.Stop("Dash");
			}
		}
		else if (thisTransform.position.x < targetTrans.position.x && !(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
		{
			dash = false;
			thisAnim.Stop("Dash");
		}
		// The Dash clip plays forward when movement.x has the same sign as localScale.x and
		// backward otherwise; a zero movement.x leaves the clip speeds as they were.
		if (thisAnimTrans.localScale.x > 0f)
		{
			if (movement.x > 0f)
			{
				thisAnim["Dash"].speed = 1f;
			}
			else if (movement.x < 0f)
			{
				thisAnim["Dash"].speed = -1f;
			}
		}
		if (thisAnimTrans.localScale.x < 0f)
		{
			if (movement.x > 0f)
			{
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
				thisAnim["Dash"].speed = -1f;
			}
			else if (movement.x < 0f)
			{
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
				thisAnim["Dash"].speed = 1f;
			}
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual IEnumerator DashDirStart()
	{
		float num = Random.value;
		if (num > 0.7f)
		{
			if (stageSFX)
			{
				sfxRoar = AudioController.Play("StageEnemyRoar");
			}
			else
			{
				sfxRoar = AudioController.Play("EnemyRoar");
			}
		}
		// Snapshots the target's position into dashPos, so the dash heads for where the target
		// was, not where it moves next.
		dashPos = targetTrans.position;
		dashDir = true;
		yield return new WaitForSeconds(1f);
		dashDir = false;
		thisAnim.Stop("Dash");
	}

	public virtual void DashDir()
	{
		thisAnim.Play("Dash");
		moveSpeed = 0.35f;
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0f)
		{
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
			{
				// Only x is used, so this dash runs straight along x with no depth correction.
				movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x + 0.22f, 0f, 0f);
			}
			else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x - 0.22f, 0f, 0f);
			}
		}
		if (thisTransform.position.x > targetTrans.position.x)
		{
			// Arrival is measured against dashPos.x, while the branch is still chosen by the live
			// target's side.
			if (!(Mathf.Abs(thisTransform.position.x - dashPos.x) > 0.23f))
			{
				dashDir = false;
				thisAnim.Stop("Dash");
			}
		}
		else if (thisTransform.position.x < targetTrans.position.x && !(Mathf.Abs(thisTransform.position.x - dashPos.x) > 0.23f))
		{
			dashDir = false;
			thisAnim.Stop("Dash");
		}
		if (thisAnimTrans.localScale.x > 0f)
		{
			if (movement.x > 0f)
			{
				thisAnim["Dash"].speed = 1f;
			}
			else if (movement.x < 0f)
			{
				thisAnim["Dash"].speed = -1f;
			}
		}
		if (thisAnimTrans.localScale.x < 0f)
		{
			if (movement.x > 0f)
			{
				thisAnim["Dash"].speed = -1f;
			}
			else if (movement.x < 0f)
			{
				thisAnim["Dash"].speed = 1f;
			}
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void FollowAttack()
	{
		// Setting state to Attack blocks the siege walks in ProcessAI; the approach closes to 0.22
		// off the target on x.
		state = "Attack";
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0f)
		{
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
			else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
		}
		if (thisTransform.position.x > targetTrans.position.x)
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
			{
				// Within 0.23 on x and under 0.02 on z, a target on layer 10 or 31 triggers
				// AttackTest; on any other layer, horizontal movement just stops.
				if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
				{
					AttackTest();
				}
				else
				{
					movement.x = 0f;
					movement.z = 0f;
				}
			}
		}
		else if (thisTransform.position.x < targetTrans.position.x && !(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
		{
			if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
			{
				AttackTest();
			}
			else
			{
				movement.x = 0f;
				movement.z = 0f;
			}
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void FollowMagic()
	{
		// The same approach as FollowAttack, but the standoff is followMagicRange: 0.5 for ice and
		// 0.37 for the other types.
		state = "Attack";
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0f)
		{
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + followMagicRange, 0f, targetTrans.position.z - thisTransform.position.z);
			}
			else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - followMagicRange, 0f, targetTrans.position.z - thisTransform.position.z);
			}
		}
		if (thisTransform.position.x > targetTrans.position.x)
		{
			// Ice example: self x 2.0 and target x 1.0 aims at x 1.5. MagicTest runs once the x
			// gap is 0.51 or less and the z gap is under 0.03.
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > followMagicRange + 0.01f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.03f))
			{
				if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
				{
					MagicTest();
				}
				else
				{
					movement.x = 0f;
					movement.z = 0f;
				}
			}
		}
		else if (thisTransform.position.x < targetTrans.position.x && !(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > followMagicRange + 0.01f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.03f))
		{
			if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
			{
				MagicTest();
			}
			else
			{
				movement.x = 0f;
				movement.z = 0f;
			}
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void FollowThrow()
	{
		// Keeps a 0.48 gap on x and, unlike the other approaches, does not wait for shareAttr to
		// be grounded. The trigger window is 0.49 on x and under 0.01 on z, and ThrowTest is
		// called with no layer check.
		state = "Throw";
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0f)
		{
			if (thisTransform.position.x > targetTrans.position.x)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.48f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
			else if (thisTransform.position.x < targetTrans.position.x)
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.48f, 0f, targetTrans.position.z - thisTransform.position.z);
			}
		}
		if (thisTransform.position.x > targetTrans.position.x)
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
			{
				ThrowTest();
			}
		}
		else if (thisTransform.position.x < targetTrans.position.x && !(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
		{
			ThrowTest();
		}
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void ProcessAI()
	{
		// atkTime runs only when atkStart is set and no attack is active; atkTime2 runs only
		// before atkStart. The two timers therefore never advance in the same frame.
		if (!atkMode && !isAttack && atkStart)
		{
			atkTime += Time.deltaTime;
		}
		if (!nearMode && !atkStart)
		{
			atkTime2 += Time.deltaTime;
		}
		if (atkTime >= atkTimeInterval)
		{
			atkMode = true;
			atkTime = 0f;
			// atkRandom is 0 to 3. For ice and death, three of the four values choose FollowMagic;
			// for other, two of the four do.
			atkRandom = Random.Range(0, 4);
			switch (magicType)
			{
			case enemyMagicType.ice:
				followMagicRange = 0.5f;
				break;
			case enemyMagicType.death:
				followMagicRange = 0.37f;
				break;
			case enemyMagicType.other:
				followMagicRange = 0.37f;
				break;
			}
		}
		if (atkTime2 >= atkTimeInterval2)
		{
			if (!atkStart)
			{
				// A Random.value above 0.4 enables nearMode about 60% of the time, and magic is
				// then chosen about 60% of the time.
				float num = Random.value;
				if (num > 0.4f)
				{
					nearMode = true;
					num = Random.value;
					if (num > 0.4f)
					{
						nearModeMagic = true;
					}
					else
					{
						nearModeMagic = false;
					}
				}
			}
			atkTime2 = 0f;
			atkRandom = Random.Range(0, 4);
		}
		if (!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02)
		{
			// Distance picks the movement state: under limitRange gives Jink, between dodgeRange
			// and followStopRange gives Wander, and beyond followRange gives Follow. A distance
			// outside all of these bands keeps the previous state.
			if (Vector3.Distance(thisTransform.position, targetTrans.position) < limitRange)
			{
				state = state_Jink;
			}
			else if (Vector3.Distance(thisTransform.position, targetTrans.position) > dodgeRange && Vector3.Distance(thisTransform.position, targetTrans.position) < followStopRange)
			{
				state = state_Wander;
			}
			else if (Vector3.Distance(thisTransform.position, targetTrans.position) > followRange)
			{
				state = state_Follow;
			}
		}
		// The near-mode approach runs on top of the state step below, so both can translate in the
		// same frame.
		if (nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
		{
			switch (magicType)
			{
			case enemyMagicType.ice:
				NearModeIce();
				break;
			case enemyMagicType.death:
				NearModeDeath();
				break;
			case enemyMagicType.other:
				NearModeOther();
				break;
			}
		}
		if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
		{
			string text = state;
			if (text == state_Jink)
			{
				Jink();
			}
			else if (text == state_Wander)
			{
				Wander();
			}
			else if (text == state_Follow)
			{
				Follow();
			}
		}
		if (atkMode)
		{
			// Attack mode cancels any siege walk before choosing an approach.
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			if (atkRandom == 0)
			{
				FollowMagic();
			}
			if (atkRandom == 1)
			{
				FollowMagic();
			}
			if (atkRandom == 2)
			{
				switch (magicType)
				{
				case enemyMagicType.ice:
					FollowMagic();
					break;
				case enemyMagicType.death:
					FollowMagic();
					break;
				case enemyMagicType.other:
					FollowAttack();
					break;
				}
			}
			if (atkRandom == 3)
			{
				FollowAttack();
			}
		}
		// Siege walks run only while no approach has set state to Attack; FollowThrow's Throw
		// state does not block them.
		if (state != "Attack")
		{
			if (siegeLeft01)
			{
				SiegeLeft01();
			}
			if (siegeLeft02)
			{
				SiegeLeft02();
			}
			if (siegeRight01)
			{
				SiegeRight01();
			}
			if (siegeRight02)
			{
				SiegeRight02();
			}
		}
	}

	public virtual void NearModeIce()
	{
		// Acts only inside dodgeRange, where nearModeMagic chooses between the magic and melee
		// approaches; beyond that range nothing happens.
		followMagicRange = 0.5f;
		if (!nearModeMagic)
		{
			if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
			{
				FollowAttack();
			}
		}
		else if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
		{
			FollowMagic();
		}
	}

	public virtual void NearModeDeath()
	{
		// Same as NearModeIce, but with a 0.37 magic standoff.
		followMagicRange = 0.37f;
		if (!nearModeMagic)
		{
			if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
			{
				FollowAttack();
			}
		}
		else if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
		{
			FollowMagic();
		}
	}

	public virtual void NearModeOther()
	{
		followMagicRange = 0.37f;
		if (!nearModeMagic)
		{
			if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
			{
				FollowAttack();
			}
		}
		else if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
		{
			FollowMagic();
		}
	}

	public virtual void ProcessAnimation()
	{
		// While not in attack mode, the choice between running and walking is re-rolled on a
		// timer.
		if (!atkMode)
		{
			moveSwitchTime += Time.deltaTime;
			if (moveSwitchTime >= switchInterval)
			{
				int num = Random.Range(0, 2);
				moveSwitchTime = 0f;
				// The integer overload of Random.Range excludes its maximum, so switchInterval is
				// always 2.
				switchInterval = Random.Range(2, 3);
				if (num == 0)
				{
					runOrMove = true;
				}
				else
				{
					runOrMove = false;
				}
			}
		}
		// Attack mode and siege walks always run.
		if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02)
		{
			runOrMove = true;
		}
		if (movement.x != 0f || movement.z != 0f)
		{
			if (runOrMove)
			{
				thisAnim.CrossFade("Run", 0.2f);
				// moveSpeed is in units per second before deltaTime scaling: Run uses 0.204 and
				// Move uses 0.078, while a dash overrides both with 0.35.
				moveSpeed = 0.204f;
			}
			else if (!runOrMove)
			{
				thisAnim.CrossFade("Move", 0.2f);
				moveSpeed = 0.078f;
			}
		}
		else if ((movement.x == 0f && movement.z == 0f) || !canMove)
		{
			thisAnim.CrossFade("Idle", 0.2f);
		}
		// The clip speed sign follows facing. With a positive scale, moving +x plays forward at
		// 1.2; with a negative scale the signs swap, so moving against facing plays the clip in
		// reverse.
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			if (!(movement.x <= 0f))
			{
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
				thisAnim["Dash"].speed = 1f;
			}
			else if (!(movement.x >= 0f))
			{
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
				thisAnim["Dash"].speed = -1f;
			}
		}
		if (thisAnimTrans.localScale.x >= 0f)
		{
			return;
		}
		if (!(movement.x <= 0f))
		{
			thisAnim["Run"].speed = -1.2f;
			thisAnim["Move"].speed = -1.2f;
			thisAnim["Dash"].speed = -1f;
		}
		else if (!(movement.x >= 0f))
		{
			thisAnim["Run"].speed = 1.2f;
			thisAnim["Move"].speed = 1.2f;
			thisAnim["Dash"].speed = 1f;
		}
	}

	public virtual void FlipCharacter()
	{
		if (isAttack)
		{
			return;
		}
		// Faces the target by setting the sign of localScale.x: positive when the target lies at
		// greater x, negative when it lies at lower x. Equal x or an ongoing attack leaves the
		// scale unchanged. The 0.000992 magnitude is written directly.
		if (!(thisTransform.position.x >= targetTrans.position.x))
		{
			if (!(thisAnimTrans.localScale.x >= 0f))
			{
				float num = 0.000992f;
				Vector3 localScale = thisAnimTrans.localScale;
				localScale.x = num;
				thisAnimTrans.localScale = localScale;
			}
		}
		else
		{
			if (!(thisTransform.position.x > targetTrans.position.x) || !(thisAnimTrans.localScale.x > 0f))
			{
				return;
			}
			float num = -0.000992f;
			Vector3 localScale = thisAnimTrans.localScale;
			localScale.x = num;
			thisAnimTrans.localScale = localScale;
		}
	}

	public virtual void AnimMove()
	{
		if (isGround && isAttack)
		{
			// Except on layer 14, a grounded attack slides at 0.7 times moveCtrl.localScale.x,
			// signed opposite to this enemy's scale. For example, a moveCtrl scale of 0.5 with
			// positive facing gives -0.35 per second. On layer 14 the factor is 1.2, and the slide
			// applies only while Cought02 plays.
			if (gameObject.layer != 14)
			{
				if (thisAnimTrans.localScale.x > 0f)
				{
					animMove.x = (0f - moveCtrl.localScale.x) * 0.7f;
				}
				else
				{
					animMove.x = moveCtrl.localScale.x * 0.7f;
				}
				animMove.y = verticalSpeed;
				thisTransform.Translate(animMove * Time.deltaTime);
			}
			else if (gameObject.layer == 14 && thisAnim.IsPlaying("Cought02"))
			{
				if (thisAnimTrans.localScale.x > 0f)
				{
					animMove.x = (0f - moveCtrl.localScale.x) * 1.2f;
				}
				else
				{
					animMove.x = moveCtrl.localScale.x * 1.2f;
				}
				animMove.y = verticalSpeed;
				thisTransform.Translate(animMove * Time.deltaTime);
			}
		}
		else if (!isAttack)
		{
			// Outside attacks, only verticalSpeed is applied here.
			animMove.x = 0f;
			animMove.y = verticalSpeed;
			animMove.z = 0f;
			thisTransform.Translate(animMove * Time.deltaTime);
		}
		// An airborne attack reaches only this branch; it drops the horizontal slide and keeps
		// only verticalSpeed.
		if (!isGround && isAttack)
		{
			animMove.x = 0f;
			animMove.y = verticalSpeed;
			animMove.z = 0f;
			thisTransform.Translate(animMove * Time.deltaTime);
		}
	}
}
