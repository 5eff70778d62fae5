/*
 * Moves and animates one enemy, frame by frame, relative to its target (targetTrans). ProcessAI
 * updates two attack timers and picks a movement mode by distance: Jink, Wander, Follow, an
 * approach for magic or melee, or one of four siege walks. Each mode writes the shared movement
 * field, normalizes it, adds verticalSpeed, scales it by moveSpeed and Time.deltaTime, and
 * translates only while isAttack is false. ProcessAnimation then reads movement to choose Run,
 * Move or Idle and sets the moveSpeed used on the next frame. The jump methods only set jumpX,
 * jumpZ, speeds, gravity and a flag, and the coroutines drive timed states such as dash and
 * Attack01.
 */
using UnityEngine;
using System.Collections;

public partial class BombEnemyCtrl : MonoBehaviour {

	/// <summary>
	/// Rolls a dodge when dodgeRollTime has passed dodgeTimeInterval, the enemy is not attacking,
	/// falling, dashing or frozen, and the target is within 0.3 in x and under 0.03 in z.
	/// </summary>
	public virtual void ProcessDodge () {
		dodgeRollTime += Time.deltaTime;
		
		if (dodgeRollTime > dodgeTimeInterval && !isAttack && !fall && !dash && !dashDir && !thisAnim.IsPlaying("Freeze01") && !thisAnim.IsPlaying("Freeze02")) {
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.3f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.03f) {
					// These two returns skip the roll when the player's and this enemy's scale x
					// have opposite signs, so the roll goes on only when the signs match or one of
					// them is zero.
					if (playerCtrl.thisAnimTrans.localScale.x > 0 && thisAnimTrans.localScale.x < 0) {
						return;
					}

					if (playerCtrl.thisAnimTrans.localScale.x < 0 && thisAnimTrans.localScale.x > 0) {
						return;
					}

					// The timer resets on both outcomes of the roll. If the player is not
					// attacking it is not reset, so the check repeats every frame until the player
					// attacks. With dodgeRate 0.3, Random.value lands below it about 30% of the
					// time.
					if (playerCtrl.attacking) {
						float f = Random.value;
						if (f < dodgeRate) {
							StartCoroutine(DodgeRoll());
							dodgeRollTime = 0;
						} else {
							dodgeRollTime = 0;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// While reBound is set, the siege flags are cleared on every call. fallX flips and reBound
	/// clears only once fallAlive or fallDead is true, so a rebound stays pending until the fall
	/// starts.
	/// </summary>
	public virtual void ReBound() {
		if (reBound) {
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			
			// Negating fallX reverses the horizontal fall direction once. Clearing reBound stops
			// it from flipping back on the next frame.
			if (fallAlive || fallDead) {
				fallX = -fallX;
				reBound = false;
			}
		}
	}

	/// <summary>
	/// Needs the enemy grounded, not falling, not in JumpBuffter and not attacking. It cancels any
	/// dash and attack coroutines before the jump.
	/// </summary>
	public virtual void JumpAttack() {
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter") && !isAttack) {
			jumpAtk = true;
			dash = false;

			thisAnim.Stop("Dash");
			thisAnim.Stop("Dash_Def");

			dashDir = false;

			// The string overload of StopCoroutine stops only coroutines that were started with
			// the same name string.
			StopCoroutine("DashStart");

			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");

			// Jump speed grows with the gap to the target: an x gap of 0.5 gives jumpX ±2.1, and a
			// z gap of 0.1 gives jumpZ ±0.7. When the positions are equal on an axis, neither
			// branch runs and that axis keeps its previous jump value.
			if (thisTransform.position.x > targetTrans.position.x) {
				JumpMoveX(-((thisTransform.position.x - targetTrans.position.x) * 4.2f));
			} else if (thisTransform.position.x < targetTrans.position.x) {
				JumpMoveX((targetTrans.position.x - thisTransform.position.x) * 4.2f);
			}

			if (thisTransform.position.z > targetTrans.position.z) {
				JumpMoveZ(-((thisTransform.position.z - targetTrans.position.z) * 7));
			} else if (thisTransform.position.z < targetTrans.position.z) {
				JumpMoveZ((targetTrans.position.z - thisTransform.position.z) * 7);
			}

			// This jump uses a faster animation and a higher gravity (5.5) than Jump (4.5), with
			// the same jumpSpeed of 1.6.
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
        	jumpSpeed = 1.6f;
        	gravity = 5.5f;
			jump = true;
			AudioController.Play("EnemyJump");

		}
	}
	
	/// <summary>
	/// A fixed jump with x 0 and z -1. Unlike JumpAttack it does not check isAttack and does not
	/// cancel a dash.
	/// </summary>
	public virtual void Jump() {
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter")) { 
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			
			JumpMoveX(0);
			JumpMoveZ(-1);
			
			thisAnim["Jump"].speed = 1;
			thisAnim.Play("Jump");
        	jumpSpeed = 1.6f;
        	gravity = 4.5f;
			jump = true;
		}
	}

	/// <summary>
	/// Same guards as Jump, but with a fixed x speed of -1.5, no z motion and JumpAttack's faster
	/// animation and gravity.
	/// </summary>
	public virtual void Jump02() {
		if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter")) { 
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			
			JumpMoveX(-1.5f);
			JumpMoveZ(0);
			
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
        	jumpSpeed = 1.6f;
        	gravity = 5.5f;
			jump = true;
		}
	}

	/// <summary>
	/// Unlike the other jumps, there is no isGround check, so this can start in the air. It sets
	/// jumpAir rather than jump and uses jumpSpeed2.
	/// </summary>
	public virtual IEnumerator JumpAir() {
		if (!fall && !thisAnim.IsPlaying("JumpBuffter")) {
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");

			JumpMoveX(0);
			JumpMoveZ(-1);
			
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
        	jumpSpeed2 = 0.8f;
        	gravity = 4.5f;
			jumpAir = true;
			// jumpSpeed2 stays at 0.8 for the start frame and becomes 1.3 from the next frame on.
			yield return null;
			jumpSpeed2 = 1.3f;
		
		}
	}


	public virtual void JumpMoveX(float xSpeed) {
		jumpX = xSpeed;
	}

	public virtual void JumpMoveZ(float zSpeed) {
		jumpZ = zSpeed;
	}

	/// <summary>
	/// Runs two independent timers: one re-rolls the depth offset zPos and the other decides
	/// whether to move at all. moveTime and moveInterval are shared with Wander, so switching modes
	/// continues the same timer.
	/// </summary>
	public virtual void Jink() {
		zPosTime += Time.deltaTime;
		moveTime += Time.deltaTime;
		
		if (zPosTime >= zPosInterval) {
			// The int overload excludes the max, so zPos is -1, 0 or 1. The next re-roll comes
			// after a random 0.3 to 1 seconds.
			zPos = Random.Range(-1, 2);
			zPosTime = 0;
			zPosInterval = Random.Range(0.3f, 1f);
		}
		
		if (moveTime >= moveInterval) {
			// i is 0 to 9, so the enemy stands still for the next interval with a chance of 1 in
			// 10.
			i = Random.Range(0, 10);
			moveTime = 0;
			moveInterval = Random.Range(0.5f, 1f);
			if (i == 0) {
				canMove = false;
			} else {
				canMove = true;
			}
		}
		
		if (canMove) {
			// The vector points from this enemy to the target, so Jink closes in, with a random
			// depth offset.
			movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z + zPos);
		} else if (!canMove) {
			movement = thisTransform.TransformDirection(0, 0, 0);
		}
			
		// Normalize keeps the speed the same at any distance. A zero vector stays zero, so a
		// stopped enemy does not move. Example: dx 3, dz 4 gives (0.6, 0, 0.8), then (0.1224,
		// verticalSpeed, 0.1632) per second at moveSpeed 0.204.
		movement.Normalize();
		
		// verticalSpeed is added after normalizing, so it is not scaled down by the horizontal
		// direction. It is then scaled by moveSpeed like the other axes.
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Walks toward the siege point sL.left01. Arrival is judged on x alone, within 0.01 of the
	/// point, so z may still differ when the walk ends. Clearing the flag and canMove ends the
	/// siege. The check runs even on frames when isAttack blocked the move.
	/// </summary>
	public virtual void SiegeLeft01() {
		movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z); 
			
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);

		}
		// Left points are reached from the right, so the test is <= point + 0.01. The right-side
		// methods use >= point - 0.01.
		if (thisTransform.position.x <= sL.left01.x + 0.01f) {
			canMove = false;
			siegeLeft01 = false;
		}
	}
	
	/// <summary>
	/// Same as SiegeLeft01 but toward sL.left02, and it clears siegeLeft02.
	/// </summary>
	public virtual void SiegeLeft02() {
		movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
			
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}

		if (thisTransform.position.x <= sL.left02.x + 0.01f) {
			canMove = false;
			siegeLeft02 = false;
		}
	}
	
	/// <summary>
	/// Approaches sL.right01 from the left and stops once x is within 0.01 of it or past it.
	/// </summary>
	public virtual void SiegeRight01() {
		movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
		
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}

		if (thisTransform.position.x >= sL.right01.x - 0.01f) {
			canMove = false;
			siegeRight01 = false;
		}
	}
	
	/// <summary>
	/// Same as SiegeRight01 but toward sL.right02, and it clears siegeRight02.
	/// </summary>
	public virtual void SiegeRight02() {
		movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
		
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}

		if (thisTransform.position.x >= sL.right02.x - 0.01f) {
			canMove = false;
			siegeRight02 = false;
		}
	}
	
	/// <summary>
	/// Picks random direction components from posArray every 1.5 seconds and a 50% move-or-stand
	/// choice every 2 seconds. After the first expiry the intervals are fixed, unlike Jink's random
	/// ones.
	/// </summary>
	public virtual void Wander() {
		moveTime += Time.deltaTime;
		posTime += Time.deltaTime;
		
		if (posTime >= posInterval) {
			// Indices 0 to 3 are drawn, so posArray needs at least four entries. Its elements are
			// converted to float when the direction is built.
			wanderX = Random.Range(0, 4);
			wanderZ = Random.Range(0, 4);
			posTime = 0;
			posInterval = 1.5f;
		}
		
		if (moveTime >= moveInterval) {
			i = Random.Range(0, 2);
			moveTime = 0;
			moveInterval = 2;
			if (i == 0) {
				canMove = false;
			} else {
				canMove = true;
			}
		}
		
		// If both picked entries are zero, the vector normalizes to zero and the enemy stands
		// still even though canMove is true.
		if (canMove) movement = thisTransform.TransformDirection(System.Convert.ToSingle(posArray[wanderX]), 0, System.Convert.ToSingle(posArray[wanderZ]));
		if (!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
			
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;


		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}
	
	/// <summary>
	/// Sets canMove and runOrMove to true on every call, so Follow always moves toward the target,
	/// offset in depth by zPos, and asks for the Run animation.
	/// </summary>
	public virtual void Follow() {
		canMove = true;
		runOrMove = true;
		
		zPosTime += Time.deltaTime;
		if (zPosTime >= zPosInterval) {
			zPos = Random.Range(-1, 2);
			zPosTime = 0;
			zPosInterval = Random.Range(0.3f, 1f);
		}

		if (canMove) {
			movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z + zPos);
		} else if (!canMove) {
			movement = thisTransform.TransformDirection(0, 0, 0);
		}
			
		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}
	
	/// <summary>
	/// Plays the roar when Random.value is above 0.7, a 30% chance. dash then stays true for one
	/// second unless Dash clears it earlier by reaching the target.
	/// </summary>
	public virtual IEnumerator DashStart() {
		float f = Random.value;
		if (f > 0.7f) {
			sfxRoar = AudioController.Play("EnemyRoar");
		}

		dash = true;
		yield return new WaitForSeconds(1);
		dash = false;
		thisAnim.Stop("Dash");
	}

	/// <summary>
	/// Sets moveSpeed to 0.35 on every call, overriding the value ProcessAnimation chose. The aim
	/// stops 0.22 short on this enemy's side of the target.
	/// </summary>
	public virtual void Dash() {
		thisAnim.Play("Dash");
		
		moveSpeed = 0.35f;
		
		// The distance is zero only when the positions coincide. In that case, or when the enemy
		// is airborne or level in x, movement keeps last frame's value.
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) {
			// Example: enemy x 2, target x 1 gives movement x = 1 - 2 + 0.22 = -0.78, toward the
			// target and stopping short of it.
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z); 
			} else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
			}
		}
		
		// The dash ends early once the enemy is within 0.23 in x and under 0.02 in z of the
		// target.
		if (thisTransform.position.x > targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					dash = false;
					thisAnim.Stop("Dash");
				}
			}
		} else if (thisTransform.position.x < targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					dash = false;
					thisAnim.Stop("Dash");
				}
			}
		}
		
		// The Dash clip plays forward when the motion matches the facing and reversed otherwise. A
		// negative scale mirrors the mapping, and Run and Move get the same treatment there.
		if (thisAnimTrans.localScale.x > 0) {
			if (movement.x > 0) {
				thisAnim["Dash"].speed = 1;
			} else if (movement.x < 0) {
				thisAnim["Dash"].speed = -1;
			}
		}
		
		if (thisAnimTrans.localScale.x < 0) {
			if (movement.x > 0) {
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
				thisAnim["Dash"].speed = -1;
			} else if (movement.x < 0) {
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
				thisAnim["Dash"].speed = 1;
			}
		}
		
		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Same roar chance as DashStart. The target position is recorded once at the start, so DashDir
	/// heads for that spot even if the target moves.
	/// </summary>
	public virtual IEnumerator DashDirStart() {
		float f = Random.value;
		if (f > 0.7f) {
			sfxRoar = AudioController.Play("EnemyRoar");
		}
		
		// dashPos is read by DashDir for the rest of this one-second dash.
		dashPos = targetTrans.position;
		dashDir = true;
		yield return new WaitForSeconds(1);
		dashDir = false;
		thisAnim.Stop("Dash");
	}
	
	/// <summary>
	/// A dash along x only: z is zero, toward the recorded dashPos. The offset side is chosen from
	/// the target's current x, while the distance is measured to dashPos.
	/// </summary>
	public virtual void DashDir() {
		thisAnim.Play("Dash");
		
		moveSpeed = 0.35f;
		
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) {
			if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x + 0.22f, 0, 0); 
			} else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x - 0.22f, 0, 0);
			}
		}
		
		// Ends the dash once x is within 0.23 of dashPos, with no z condition.
		if (thisTransform.position.x > targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - dashPos.x) <= 0.23f) {
				{
					dashDir = false;
					thisAnim.Stop("Dash");
				}
			}
		} else if (thisTransform.position.x < targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - dashPos.x) <= 0.23f) {
				{
					dashDir = false;
					thisAnim.Stop("Dash");
				}
			}
		}
		
		if (thisAnimTrans.localScale.x > 0) {
			if (movement.x > 0) {
				thisAnim["Dash"].speed = 1;
			} else if (movement.x < 0) {
				thisAnim["Dash"].speed = -1;
			}
		}
		
		if (thisAnimTrans.localScale.x < 0) {
			if (movement.x > 0) {
				thisAnim["Dash"].speed = -1;
			} else if (movement.x < 0) {
				thisAnim["Dash"].speed = 1;
			}
		}
		
		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Setting state to "Attack" makes ProcessAI skip the siege walks this frame. The approach aims
	/// 0.22 past the target: enemy x 0 and target x 1 give movement x 1.22.
	/// </summary>
	public virtual void FollowAttack() {
		state = "Attack";
		
		// At equal x both comparisons hold, and the first branch wins because of the else.
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) {
			if (thisTransform.position.x <= targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z); 
			} else if (thisTransform.position.x >= targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
			}
		}
		
		
		if (thisTransform.position.x <= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					// Layer 10 is marked as the player in Attack01. Inside the 0.23 x and 0.02 z
					// window, a target on layer 10 or 31 gets AttackTest, and any other target
					// zeroes x and z so the enemy halts there.
					if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) {
						AttackTest();
					} else {
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
		} else if (thisTransform.position.x >= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) {
						AttackTest();
					} else {
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
		}

		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}
	
	/// <summary>
	/// Same approach as FollowAttack, but the attack is gated on shareAttr.isGround instead of the
	/// target's layer.
	/// </summary>
	public virtual void FollowAttack02() {
		state = "Attack";
		
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) {
			if (thisTransform.position.x <= targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z); 
			} else if (thisTransform.position.x >= targetTrans.position.x && shareAttr.isGround) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
			}
		}
		
		
		if (thisTransform.position.x <= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					// When not grounded, x and z are zeroed, so the enemy waits in place rather
					// than pushing on.
					if (shareAttr.isGround) {
						AttackTest();
					} else {
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
		} else if (thisTransform.position.x >= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f) {
					if (shareAttr.isGround) {
						AttackTest();
					} else {
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
		}

		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}
	
	/// <summary>
	/// Approaches for a ranged attack: 0.42 past the target, fired inside a 0.43 x window and a
	/// tighter 0.01 z window. Unlike the melee approach it does not require shareAttr.isGround to
	/// steer.
	/// </summary>
	public virtual void FollowMagic() {
		// "Throw" is not "Attack", so ProcessAI still runs any active siege walk after this.
		state = "Throw";
		
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) {
			if (thisTransform.position.x <= targetTrans.position.x) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.42f, 0, targetTrans.position.z - thisTransform.position.z); 
			} else if (thisTransform.position.x >= targetTrans.position.x) {  
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.42f, 0, targetTrans.position.z - thisTransform.position.z);
			}
		}
		
		
		if (thisTransform.position.x <= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.43f) {
				// When the layer test fails there is no zeroing, so the enemy keeps moving instead
				// of stopping.
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.01f) {
					if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) {
						MagicTest();
					}
				}
			}
		} else if (thisTransform.position.x >= targetTrans.position.x) {  
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.43f) {
				if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.01f) {
					if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) {
						MagicTest();
					}
				}
			}
		}
		
		movement.Normalize();
		
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		
		movement *= Time.deltaTime;

		if (!isAttack) {
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Starts Magic by name only when not already attacking. Because it is started with a string,
	/// StopCoroutine("Magic") in the jump methods can cancel it.
	/// </summary>
	public virtual void MagicTest() {
		if (!isAttack) {
			StartCoroutine("Magic");
		}
	}
	
	/// <summary>
	/// Runs once per frame as the decision step, and its order matters: timers first, then choosing
	/// the movement state, the near-mode attack, the state movement, the attack mode and finally
	/// the siege walks.
	/// </summary>
	public virtual void ProcessAI() {
		// atkStart decides which timer runs: true feeds atkTime, which leads to atkMode, and false
		// feeds atkTime2, which leads to nearMode. Each timer pauses while its mode is on, and
		// Attack01 turns both modes off.
		if(!atkMode && !isAttack && atkStart) atkTime += Time.deltaTime;
		if(!nearMode && !atkStart) atkTime2 += Time.deltaTime;

		// Each trigger draws a new atkRandom, and that value picks between magic and melee until
		// the next trigger.
		if (atkTime >= atkTimeInterval) {
			atkMode = true;
			atkTime = 0;
			atkRandom = Random.value;
		}
		if (atkTime2 >= atkTimeInterval2) {
			if(!atkStart) nearMode = true;
			atkTime2 = 0;
			atkRandom = Random.value;
		}

		// Distance bands with sample values limitRange 3, dodgeRange 1, followStopRange 2.5 and
		// followRange 1.2: d 4 gives Jink, d 2 gives Wander, d 1.1 gives Follow. At d 2.8 no band
		// matches, so state keeps its previous value.
		if (!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02) { // not atkmode not siege motion
			if (Vector3.Distance(thisTransform.position, targetTrans.position) >= limitRange) { // far from target
				state = state_Jink;
			} else if (Vector3.Distance(thisTransform.position, targetTrans.position) > dodgeRange && Vector3.Distance(thisTransform.position, targetTrans.position) < followStopRange) { // mid range from target
				state = state_Wander;
			} else if (Vector3.Distance(thisTransform.position, targetTrans.position) <= followRange) { // near from target
				state = state_Follow;
			}
		}

		// Near mode attacks only inside dodgeRange with no siege walk active. It can run alongside
		// the state movement below, so two translations may happen in one frame.
		if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange && nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02) { // nearmode not siege motion, attack
			// atkRandom at or below 0.8, 80% of draws, chooses magic, and the rest choose melee.
			if (atkRandom <= 0.8) {
				FollowMagic();
			} else {
				FollowAttack();
			}
		}

		if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02) { // not atkmode not siege motion

			if (state == state_Jink) {
				Jink();
			} else if (state == state_Wander) {
				Wander();
			} else if (state == state_Follow) { // mid sneak toward target
				Follow();
			}
		} 
		
		// Attack mode cancels every siege walk and chases the target until Attack01 clears
		// atkMode.
		if (atkMode) {
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			
			if (atkRandom <= 0.8) {
				FollowMagic();
			} else {
				FollowAttack();
			}
		}
		
		// Each active siege flag moves the enemy separately, so two flags set at once mean two
		// translations this frame.
		if (state != "Attack") {
			if (siegeLeft01) {
				SiegeLeft01();
			}
			if (siegeLeft02) {
				SiegeLeft02();
			}
			if (siegeRight01) {
				SiegeRight01();
			}
			if (siegeRight02) {
				SiegeRight02();
			}
		}
	}
	
	/// <summary>
	/// Only outside attack mode, the enemy switches at random between the Run and Move clips.
	/// </summary>
	public virtual void ProcessAnimation() {
		
		if (!atkMode) {
			moveSwitchTime += Time.deltaTime; // change run and move anim when motion not start
			
			if (moveSwitchTime >= switchInterval) {
				int i = Random.Range(0, 2);
				moveSwitchTime = 0;
				// With int arguments Random.Range excludes the max, so switchInterval is always 2.
				// Random.Range(0, 2) above gives 0 or 1.
				switchInterval = Random.Range(2, 3);
				if (i == 0) {
					runOrMove = true;
				} else {
					runOrMove = false;
				}
			}
		}
		
		if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02) runOrMove = true; // change attack motion and siege anim to run
		
		//play anim
		if (movement.x != 0 || movement.z != 0) {
			// moveSpeed is set here and read by the movement methods on the next frame: 0.204 for
			// running and 0.078 for walking. Only x and z count, so vertical movement alone does
			// not start a walk clip.
			if (runOrMove) {
				thisAnim.CrossFade("Run", 0.2f);
				moveSpeed = 0.204f;
			} else if (!runOrMove) {
				thisAnim.CrossFade("Move", 0.2f);
				moveSpeed = 0.078f;
			}
		} else if (movement.x == 0 && movement.z == 0 || !canMove) {
			// Reached only when x and z are both zero, so Idle plays whenever there is no
			// horizontal movement.
			thisAnim.CrossFade("Idle", 0.2f);
		}
		
		// Clip direction follows the facing, as in Dash. When movement x is zero, the speeds keep
		// their last values.
		if (thisAnimTrans.localScale.x > 0) {
			if (movement.x > 0) {
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
				thisAnim["Dash"].speed = 1;
			} else if (movement.x < 0) {
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
				thisAnim["Dash"].speed = -1;
			}
		}
		
		if (thisAnimTrans.localScale.x < 0) {
			if (movement.x > 0) {
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
				thisAnim["Dash"].speed = -1;
			} else if (movement.x < 0) {
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
				thisAnim["Dash"].speed = 1;
			}
		}
	}
	
	/// <summary>
	/// Turns the sprite toward the target by setting scale x to ±0.000992 while keeping y and z.
	/// The sign is positive when the target lies at larger x. Nothing changes while attacking or
	/// when x is equal.
	/// </summary>
	public virtual void FlipCharacter() {
		if (!isAttack) {
			if (thisTransform.position.x < targetTrans.position.x) {  
				if (thisAnimTrans.localScale.x < 0) {
					float f = 0.000992f;
					Vector3 v = thisAnimTrans.localScale;
					v.x = f;
					thisAnimTrans.localScale = v;
				}
			} else if (thisTransform.position.x > targetTrans.position.x) {  
				if (thisAnimTrans.localScale.x > 0) {
					float f1 = -0.000992f;
					Vector3 v1 = thisAnimTrans.localScale;
					v1.x = f1;
					thisAnimTrans.localScale = v1;
				}
			}
		}
	}
	
	public virtual void AnimMove() {
		// wait anim move
		if (isGround && isAttack) {
			// During a grounded attack, moveCtrl.localScale.x is read as a speed: 0.5 gives 0.35
			// units per second, negated when scale x is positive. animMove.z is not reset here, so
			// it keeps its earlier value.
			if (thisAnimTrans.localScale.x > 0) {
				animMove.x = -moveCtrl.localScale.x * 0.7f;
			} else {
				animMove.x = moveCtrl.localScale.x * 0.7f;
			}
			animMove.y = verticalSpeed;

			thisTransform.Translate(animMove * Time.deltaTime);
		}
		
		// jump anim move
		if (!isGround && isAttack) {
				// In the air only verticalSpeed moves the body. x and z are zeroed so the attack
				// does not drift.
				animMove.x = 0;
				animMove.y = verticalSpeed;
				animMove.z = 0;
				
				thisTransform.Translate(animMove * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Clears the dash flags and both attack modes first, so ProcessAI starts counting toward the
	/// next attack.
	/// </summary>
	public virtual IEnumerator Attack01() {
		dash = false; // false all other motion
		dashDir = false;
		atkMode = false;
        nearMode = false;
		
		thisAnim.Play("Attack01r", PlayMode.StopAll);
		// The wait covers the wind-up clip at the attack speed. A length of 0.6 at atkAnimSpeed
		// 1.5 waits 0.4 seconds, so atkAnimSpeed must be positive.
		yield return new WaitForSeconds(thisAnim["Attack01r"].length / atkAnimSpeed);
		AudioController.Play("Swish");
		thisAnim.Play("Attack01", PlayMode.StopAll);
		
		if (thisAnimTrans.localScale.x > 0) {
			// With positive scale x, the sphere of radius 0.09 starts 0.15 left of the body and
			// sweeps 0.4 to the right, and the mirrored cast handles the other facing. Every hit
			// on layer 10 or 24 takes damage, and all other layers are ignored.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10) { //player
					hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				} else if (hit.collider.gameObject.layer == 24) { //recruit
					// i == 0 means the first element of the hit array, so the sound plays only
					// when that element is a recruit. This call has no DontRequireReceiver option.
					if (i == 0) {
						hit.collider.SendMessage("SoundFX02");
					}
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		} else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10) { //player
					hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				} else if (hit.collider.gameObject.layer == 24) { //recruit
					if (i == 0) {
						hit.collider.SendMessage("SoundFX02");
					}
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// state is set to the literal "Wander", not through state_Wander, once the hits are sent.
		state = "Wander";
	}
}
