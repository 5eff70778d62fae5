/*
 * Runs a shield enemy's per-frame movement, AI state choice, animation choice, facing and first
 * melee strike, all measured against targetTrans. ProcessAI picks a movement routine (Jink,
 * Wander, Follow, a siege approach or FollowAttack) from distance bands and timer-driven flags.
 * Each routine fills the shared movement field, normalizes it, scales x and z by moveSpeed and the
 * frame time, and translates unless isAttack is set. ProcessAnimation then reads that same
 * movement to pick run, move or idle clips and to set moveSpeed for the next frame. The jump
 * methods only store jump speeds, gravity and flags and play the Jump clip; none of them moves the
 * transform.
 */
using Boo.Lang.Runtime;
using UnityEngine;

public partial class ShieldEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Adds the frame time to dodgeRollTime; once the interval has passed and the enemy is not
    /// attacking, falling or dashing, it may start DodgeRoll. The timer is only reset when the
    /// player is attacking, so until then the check repeats every frame.
    /// </summary>
    public virtual void ProcessDodge()
    {
        dodgeRollTime += Time.deltaTime;

        // The target counts as close only when the x gap is at most 0.3 and the z gap is under
        // 0.03.
        if(!(dodgeRollTime <= dodgeTimeInterval) && !isAttack && !fall && !dash && !dashDir)
        {
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.3f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.03f))
                {
                    // Returns unless the two animation scales have strictly opposite signs. The
                    // dodge continues only for player > 0 with self < 0, or player < 0 with self >
                    // 0; a zero scale on either side always returns.
                    if((playerCtrl.thisAnimTrans.localScale.x <= 0 || !(thisAnimTrans.localScale.x < 0))
                        && (playerCtrl.thisAnimTrans.localScale.x >= 0 || thisAnimTrans.localScale.x <= 0))
                        return;
                    if(playerCtrl.attacking)
                    {
                        float randomValue = UnityEngine.Random.value;

                        // The dodge fires when the random value in [0,1] is below dodgeRate, so a
                        // dodgeRate of 0.3 dodges on about 30% of checks. Both branches zero the
                        // timer, so a failed roll also waits a full interval.
                        if(!(randomValue >= dodgeRate))
                        {
                            StartCoroutine(DodgeRoll());

                            dodgeRollTime = 0;
                        }
                        else dodgeRollTime = 0;
                    }
                }
        }
    }

    /// <summary>
    /// While reBound is set, every siege approach is cancelled. When the enemy is also falling,
    /// alive or dead, fallX is mirrored once (2 becomes -2) and the flag is cleared. If not
    /// falling, reBound stays set and the siege flags are cleared on each call.
    /// </summary>
    public virtual void ReBound()
    {
        if(reBound)
        {
            siegeLeft01 = false;
            siegeLeft02 = false;
            siegeRight01 = false;
            siegeRight02 = false;

            if(fallAlive || fallDead)
            {
                float xFloat = fallX;
                fallX = -xFloat;
                reBound = false;
            }
        }
    }

    /// <summary>
    /// Only starts from the ground, when not falling, not in a JumpBuffter clip and not already
    /// attacking. It cancels any dash and the attack coroutines before jumping toward the target.
    /// </summary>
    public virtual void JumpAttack()
    {
        if(!fall && isGround)
        {
            if(!thisAnim.IsPlaying("JumpBuffter") && !thisAnim.IsPlaying("JumpBuffter_Def"))
            {
                if(!isAttack)
                {
                    jumpAtk = true;
                    dash = false;

                    if(thisAnim.IsPlaying("Dash")) thisAnim.Stop("Dash");
                    if(thisAnim.IsPlaying("Dash_Def")) thisAnim.Stop("Dash_Def");

                    dashDir = false;

                    // StopCoroutine with a string only stops coroutines started with the same
                    // string name.
                    StopCoroutine("DashStart");
                    StopCoroutine("Attack01");
                    StopCoroutine("Attack02");
                    StopCoroutine("Attack03");
                    StopCoroutine("Throw");

                    // Horizontal jump speed is the signed gap to the target times 4.2: self x 1.0
                    // and target 0.5 give -2.1. When the x values are equal neither call runs, and
                    // jumpX keeps its previous value.
                    if(!(thisTransform.position.x <= targetTrans.position.x))
                        JumpMoveX(-((thisTransform.position.x - targetTrans.position.x) * 4.2f));
                    else if(!(thisTransform.position.x >= targetTrans.position.x))
                        JumpMoveX((targetTrans.position.x - thisTransform.position.x) * 4.2f);

                    // Depth jump speed uses factor 7: self z 0.2 and target 0.1 give -0.7. Equal z
                    // leaves jumpZ unchanged.
                    if(!(thisTransform.position.z <= targetTrans.position.z))
                        JumpMoveZ(-((thisTransform.position.z - targetTrans.position.z) * 7));
                    else if(!(thisTransform.position.z >= targetTrans.position.z))
                        JumpMoveZ((targetTrans.position.z - thisTransform.position.z) * 7);

                    thisAnim["Jump"].speed = 1.3f;
                    thisAnim.Play("Jump");

                    // JumpAttack and Jump02 use gravity 5.5, heavier than Jump's 4.5, with the
                    // same jumpSpeed of 1.6.
                    jumpSpeed = 1.6f;
                    gravity = 5.5f;
                    jump = true;
                }
            }
        }
    }

    /// <summary>
    /// A plain ground jump with no x drift and jumpZ -1. Unlike JumpAttack, it does not check
    /// isAttack and does not stop the dash coroutine or the dash flags.
    /// </summary>
    public virtual void Jump()
    {
        if(!fall && isGround)
        {
            if(!thisAnim.IsPlaying("JumpBuffter") && !thisAnim.IsPlaying("JumpBuffter_Def"))
            {
                StopCoroutine("Attack01");
                StopCoroutine("Attack02");
                StopCoroutine("Attack03");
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
    }

    /// <summary>
    /// A ground jump backward along x (jumpX -1.5) with no depth drift, using a faster clip and
    /// heavier gravity.
    /// </summary>
    public virtual void Jump02()
    {
        if(!fall && isGround)
        {
            if(!thisAnim.IsPlaying("JumpBuffter") && !thisAnim.IsPlaying("JumpBuffter_Def"))
            {
                StopCoroutine("Attack01");
                StopCoroutine("Attack02");
                StopCoroutine("Attack03");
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
    }

    /// <summary>
    /// An air jump with no isGround check, so it can start mid-air. It sets jumpAir and jumpSpeed2
    /// instead of jump and jumpSpeed.
    /// </summary>
    public virtual System.Collections.IEnumerator JumpAir()
    {
        if(!fall)
        {
            if(!thisAnim.IsPlaying("JumpBuffter") && !thisAnim.IsPlaying("JumpBuffter_Def"))
            {
                StopCoroutine("Attack01");
                StopCoroutine("Attack02");
                StopCoroutine("Attack03");
                StopCoroutine("Throw");

                JumpMoveX(0);
                JumpMoveZ(-1);

                thisAnim["Jump"].speed = 1.3f;
                thisAnim.Play("Jump");

                jumpSpeed2 = 0.8f;
                gravity = 4.5f;
                jumpAir = true;

                // Waits exactly one frame, so jumpSpeed2 is 0.8 for the first frame of the air
                // jump and 1.3 afterward.
                yield return null;

                jumpSpeed2 = 1.3f;
            }
        }
    }

    /// <summary>
    /// Only stores the value. The jump methods call this and JumpMoveZ to set drift, and nothing
    /// here applies it.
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
    /// Moves away from the target with a random depth offset, pausing at random. Its timers share
    /// moveTime, moveInterval and zPos with Wander and Follow.
    /// </summary>
    public virtual void Jink()
    {
        zPosTime += Time.deltaTime;
        moveTime += Time.deltaTime;

        if(!(zPosTime < zPosInterval))
        {
            // The integer overload of Random.Range excludes its maximum, so zPos is -1, 0 or 1.
            // The float overload on the next lines picks an interval between 0.3 and 1 seconds.
            zPos = UnityEngine.Random.Range(-1, 2);
            zPosTime = 0;
            zPosInterval = UnityEngine.Random.Range(0.3f, 1);
        }

        if(!(moveTime < moveInterval))
        {
            // i is 0 to 9, so the enemy pauses on about one decision in ten, each lasting 0.5 to 1
            // second.
            i = UnityEngine.Random.Range(0, 10);
            moveTime = 0;
            moveInterval = UnityEngine.Random.Range(0.5f, 1);

            if(i == 0) canMove = false;
            else canMove = true;
        }

        // The vector points from the target to self, i.e. away. For self (2,0,0), target (0,0,0)
        // and zPos 1, the vector is (2,0,1), which normalizes to about (0.894,0,0.447).
        if(canMove) movement = thisTransform.TransformDirection(thisTransform.position.x - targetTrans.position.x, 0, thisTransform.position.z - targetTrans.position.z + zPos);
        else if(!canMove) movement = thisTransform.TransformDirection(0, 0, 0);

        // Normalizing a zero vector leaves it zero, so a paused enemy gets only the vertical
        // component below.
        movement.Normalize();
        // verticalSpeed is added after normalizing and is not scaled by moveSpeed, only by the
        // frame time.
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        // movement is still computed during an attack, so ProcessAnimation sees it even though the
        // transform does not move.
        if(!isAttack) thisTransform.Translate(movement);
    }

    public virtual void SiegeLeft01()
    {
        // Heads for the first left siege point. Arrival is judged on x alone, so z may still
        // differ when the approach ends.
        movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);

        // With left01.x at -1.0, the approach ends once x is at most -0.99. If the enemy already
        // stands left of that point, it ends after a single step.
        if(!(thisTransform.position.x > sL.left01.x + 0.01f))
        {
            canMove = false;
            siegeLeft01 = false;
        }
    }

    public virtual void SiegeLeft02()
    {
        // Same as SiegeLeft01, toward the second left point.
        movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);

        if(!(thisTransform.position.x > sL.left02.x + 0.01f))
        {
            canMove = false;
            siegeLeft02 = false;
        }
    }

    public virtual void SiegeRight01()
    {
        // Mirror of the left approach: it ends once x is at least right01.x - 0.01.
        movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);

        if(!(thisTransform.position.x < sL.right01.x - 0.01f))
        {
            canMove = false;
            siegeRight01 = false;
        }
    }

    public virtual void SiegeRight02()
    {
        // Same as SiegeRight01, toward the second right point.
        movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);

        if(!(thisTransform.position.x < sL.right02.x - 0.01f))
        {
            canMove = false;
            siegeRight02 = false;
        }
    }
    

    /// <summary>
    /// Wanders in directions taken from posArray, choosing a new direction every 1.5 seconds and a
    /// move-or-pause choice every 2 seconds.
    /// </summary>
    public virtual void Wander()
    {
        moveTime += Time.deltaTime;
        posTime += Time.deltaTime;

        if(!(posTime < posInterval))
        {
            // Indexes 0 to 3, so posArray needs at least four entries, each a boxed float.
            wanderX = UnityEngine.Random.Range(0, 4);
            wanderZ = UnityEngine.Random.Range(0, 4);
            posTime = 0;
            posInterval = 1.5f;
        }

        if(!(moveTime < moveInterval))
        {
            // i is 0 or 1, giving an even chance to pause or move for the next 2 seconds.
            i = UnityEngine.Random.Range(0, 2);
            moveTime = 0;
            moveInterval = 2;

            if(i == 0) canMove = false;
            else canMove = true;
        }

        // Because the vector is normalized next, only the ratio of the two picked entries sets the
        // direction. If both entries are 0, the enemy stays still.
        if(canMove) movement = thisTransform.TransformDirection(RuntimeServices.UnboxSingle(posArray[wanderX]), 0, RuntimeServices.UnboxSingle(posArray[wanderZ]));
        if(!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Chases the target with the same random depth jitter as Jink, but points toward the target.
    /// It forces canMove and requests running through runOrMove.
    /// </summary>
    public virtual void Follow()
    {
        canMove = true;
        runOrMove = true;
        zPosTime += Time.deltaTime;

        if(!(zPosTime < zPosInterval))
        {
            zPos = UnityEngine.Random.Range(-1, 2);
            zPosTime = 0;
            zPosInterval = UnityEngine.Random.Range(0.3f, 1);
        }

        // For self (0,0,0), target (3,0,0) and zPos -1, the vector is (3,0,-1), giving a mostly
        // rightward heading.
        if(canMove) movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z + zPos);
        else if(!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Holds dash true for one second, then clears it and stops both dash clips. Dash or JumpAttack
    /// may clear the flag sooner.
    /// </summary>
    public virtual System.Collections.IEnumerator DashStart()
    {
        dash = true;

        yield return new WaitForSeconds(1);

        dash = false;

        thisAnim.Stop("Dash_Def");
        thisAnim.Stop("Dash");
    }

    /// <summary>
    /// Runs at 0.35 toward a point 0.22 along x short of the target, on the side the enemy
    /// approaches from. The clip plays backward when the motion opposes the facing.
    /// </summary>
    public virtual void Dash()
    {
        if(defenseMode) thisAnim.Play("Dash_Def");
        else thisAnim.Play("Dash");

        moveSpeed = 0.35f;

        // movement is only recomputed on the ground and when x differs. Otherwise last frame's
        // scaled vector is reused, and normalizing restores its direction. For self x 1 and target
        // x 0, the x part is -0.78, aiming at x 0.22.
        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
            if(!(thisTransform.position.x <= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if(!(thisTransform.position.x >= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);

        // The dash ends within 0.23 of the target's x (just 0.01 past the 0.22 goal) and under
        // 0.02 in z. This frame's step is still applied below.
        if(!(thisTransform.position.x <= targetTrans.position.x))
        {
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
            {
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                {
                    dash = false;

                    thisAnim.Stop("Dash_Def");
                    thisAnim.Stop("Dash");
                }
            }
        }
        else if(!(thisTransform.position.x >= targetTrans.position.x))
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                {
                    dash = false;

                    thisAnim.Stop("Dash_Def");
                    thisAnim.Stop("Dash");
                }

        // With a positive facing scale, moving +x plays forward and moving -x plays in reverse.
        // When movement.x is exactly 0, the speeds are left as they were.
        if(!(thisAnimTrans.localScale.x <= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Dash_Def"].speed = 1;
                thisAnim["Dash"].speed = 1;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Dash_Def"].speed = -1;
                thisAnim["Dash"].speed = -1;
            }
        }

        // A negative facing scale mirrors the mapping above.
        if(!(thisAnimTrans.localScale.x >= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Dash_Def"].speed = -1;
                thisAnim["Dash"].speed = -1;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Dash_Def"].speed = 1;
                thisAnim["Dash"].speed = 1;
            }
        }
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Copies the target position into dashPos once, so DashDir heads for where the target was when
    /// the dash began, not where it moves to.
    /// </summary>
    public virtual System.Collections.IEnumerator DashDirStart()
    {
        dashPos = targetTrans.position;
        dashDir = true;

        yield return new WaitForSeconds(1);

        dashDir = false;

        thisAnim.Stop("Dash_Def");
        thisAnim.Stop("Dash");
    }

    /// <summary>
    /// Like Dash, but moves along x only, toward the stored dashPos. The side of the 0.22 offset is
    /// still chosen from the target's current x.
    /// </summary>
    public virtual void DashDir()
    {
        if(defenseMode) thisAnim.Play("Dash_Def");
        else thisAnim.Play("Dash");

        moveSpeed = 0.35f;

        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
            if(!(thisTransform.position.x <= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x + 0.22f, 0, 0);
            else if(!(thisTransform.position.x >= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x - 0.22f, 0, 0);

        // The stop test checks only the x distance to dashPos (0.23) and ignores depth.
        if(!(thisTransform.position.x <= targetTrans.position.x))
        {
            if(!(Mathf.Abs(thisTransform.position.x - dashPos.x) > 0.23f))
            {
                dashDir = false;

                thisAnim.Stop("Dash_Def");
                thisAnim.Stop("Dash");
            }
        }
        else if(!(thisTransform.position.x >= targetTrans.position.x))
            if(!(Mathf.Abs(thisTransform.position.x - dashPos.x) > 0.23f))
            {
                dashDir = false;

                thisAnim.Stop("Dash_Def");
                thisAnim.Stop("Dash");
            }

        if(!(thisAnimTrans.localScale.x <= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Dash_Def"].speed = 1;
                thisAnim["Dash"].speed = 1;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Dash_Def"].speed = -1;
                thisAnim["Dash"].speed = -1;
            }
        }

        if(!(thisAnimTrans.localScale.x >= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Dash_Def"].speed = -1;
                thisAnim["Dash"].speed = -1;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Dash_Def"].speed = 1;
                thisAnim["Dash"].speed = 1;
            }
        }
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Closes in on the 0.22 offset point beside the target and sets state to "Attack". When
    /// aligned (x gap at most 0.23, z gap under 0.02), it calls AttackTest if the target is on
    /// layer 10 or 31. Otherwise it stands still.
    /// </summary>
    public virtual void FollowAttack()
    {
        state = "Attack";

        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
            if(!(thisTransform.position.x <= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if(!(thisTransform.position.x >= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);

        if(!(thisTransform.position.x <= targetTrans.position.x))
        {
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                    if(targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) AttackTest();
                    else
                    {
                        // Zeroing x and z makes ProcessAnimation pick an idle clip while the enemy
                        // waits beside the target.
                        movement.x = 0;
                        movement.z = 0;
                    }
        }
        else if(!(thisTransform.position.x >= targetTrans.position.x))
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                    if(targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) AttackTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Same approach as FollowAttack, but the strike depends on the enemy being grounded rather
    /// than on the target's layer.
    /// </summary>
    public virtual void FollowAttack02()
    {
        state = "Attack";

        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
            if(!(thisTransform.position.x <= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if(!(thisTransform.position.x >= targetTrans.position.x) && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);

        if(!(thisTransform.position.x <= targetTrans.position.x))
        {
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                    if(shareAttr.isGround) AttackTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
        }
        else if(!(thisTransform.position.x >= targetTrans.position.x))
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.23f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.02f))
                    if(shareAttr.isGround) AttackTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Keeps a wider 0.48 gap for throwing. It steers whether or not the enemy is grounded, and it
    /// needs tighter depth alignment (under 0.01) before calling ThrowTest.
    /// </summary>
    public virtual void FollowThrow()
    {
        state = "Throw";

        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
            if(!(thisTransform.position.x <= targetTrans.position.x))
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.48f, 0, targetTrans.position.z - thisTransform.position.z);
            else if(!(thisTransform.position.x >= targetTrans.position.x))
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.48f, 0, targetTrans.position.z - thisTransform.position.z);

        if(!(thisTransform.position.x <= targetTrans.position.x))
        {
            // The x gap may be at most 0.49, so aligned means within 0.01 of the 0.48 goal.
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
                    ThrowTest();
        }
        else if(!(thisTransform.position.x >= targetTrans.position.x))
            if(!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f))
                if(!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
                    ThrowTest();
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;

        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;

        movement *= Time.deltaTime;

        if(!isAttack) thisTransform.Translate(movement);
    }

    /// <summary>
    /// Runs the per-frame decision: it advances the two attack timers, picks a movement state from
    /// distance, and then runs either the state's movement, an attack approach or the pending siege
    /// approaches.
    /// </summary>
    public virtual void ProcessAI()
    {
        // atkTime runs only while atkStart is set and no attack is pending or running. atkTime2
        // runs only while atkStart is clear and nearMode is off.
        if(!atkMode && !isAttack && atkStart)
            atkTime += Time.deltaTime;

        if(!nearMode && !atkStart)
            atkTime2 += Time.deltaTime;

        if(!(atkTime < atkTimeInterval))
        {
            atkMode = true;
            atkTime = 0;
            // The integer range gives 0 or 1.
            atkRandom = UnityEngine.Random.Range(0, 2);
        }

        if(!(atkTime2 < atkTimeInterval2))
        {
            // nearMode arms an attack that fires once the target is within dodgeRange (see the
            // FollowAttack call below).
            if(!atkStart) nearMode = true;
            atkTime2 = 0;
            atkRandom = UnityEngine.Random.Range(0, 2);
        }

        // This guard is skipped only when atkMode and all four siege flags are set at once. The
        // bands are: nearer than limitRange gives Jink; strictly between dodgeRange and
        // followStopRange gives Wander; beyond followRange gives Follow. Distances outside all
        // three bands keep the previous state.
        if(!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02)
            if(!(Vector3.Distance(thisTransform.position, targetTrans.position) >= limitRange))
                state = state_Jink;
            else if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= dodgeRange)
                && !(Vector3.Distance(thisTransform.position, targetTrans.position) >= followStopRange))
                state = state_Wander;
            else if(!(Vector3.Distance(thisTransform.position, targetTrans.position) <= followRange))
                state = state_Follow;

        // FollowAttack sets state to "Attack", which stops the siege approaches at the end of this
        // method from running this frame.
        if(!(Vector3.Distance(thisTransform.position, targetTrans.position) >= dodgeRange) && nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02) FollowAttack();

        if(!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
        {
            string str = state;

            // Strings are compared by value.
            if(str == state_Jink) Jink();
            else if(str == state_Wander) Wander();
            else if(str == state_Follow) Follow();
        }

        // An attack cancels every siege approach. Both atkRandom values currently lead to
        // FollowAttack.
        if(atkMode)
        {
            siegeLeft01 = false;
            siegeLeft02 = false;
            siegeRight01 = false;
            siegeRight02 = false;

            if(atkRandom == 0)
            {
                FollowAttack();
            }

            if(atkRandom == 1)
            {
                FollowAttack();
            }
        }

        // More than one siege flag can be set, and each approach translates the enemy in the same
        // frame.
        if(state != "Attack")
        {
            if(siegeLeft01) SiegeLeft01();
            if(siegeLeft02) SiegeLeft02();
            if(siegeRight01) SiegeRight01();
            if(siegeRight02) SiegeRight02();
        }
    }

    /// <summary>
    /// Chooses the movement clip and sets moveSpeed from the movement vector left by the movement
    /// routines. It also sets playback direction from the facing.
    /// </summary>
    public virtual void ProcessAnimation()
    {
        if(!atkMode)
        {
            moveSwitchTime += Time.deltaTime;

            if(!(moveSwitchTime < switchInterval))
            {
                // The integer ranges give i as 0 or 1, and switchInterval always equals 2, so walk
                // and run swap at random every 2 seconds outside attack mode.
                int i = UnityEngine.Random.Range(0, 2);
                moveSwitchTime = 0;
                switchInterval = UnityEngine.Random.Range(2, 3);

                if(i == 0) runOrMove = true;
                else runOrMove = false;
            }
        }

        // Attacks and siege approaches always run.
        if(atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02) runOrMove = true;

        // Only x and z count; vertical motion alone plays idle. The moveSpeed set here takes
        // effect on the next movement call: 0.204 running, 0.12 running with the shield, and 0.078
        // walking either way.
        if(movement.x != 0 || movement.z != 0)
        {
            if(runOrMove)
            {
                if(defenseMode)
                {
                    thisAnim.CrossFade("Run_Def", 0.2f);
                    moveSpeed = 0.12f;
                }
                else
                {
                    thisAnim.CrossFade("Run", 0.2f);
                    moveSpeed = 0.204f;
                }
            }
            else if(!runOrMove)
            {
                if(defenseMode)
                {
                    thisAnim.CrossFade("Move_Def", 0.2f);
                    moveSpeed = 0.078f;
                }
                else
                {
                    thisAnim.CrossFade("Move", 0.2f);
                    moveSpeed = 0.078f;
                }
            }
        }
        else if(movement.x == 0 && movement.z == 0 || !canMove)
        {
            if(defenseMode) thisAnim.CrossFade("Idle_Def", 0.2f);
            else thisAnim.CrossFade("Idle", 0.2f);
        }

        // Same sign mapping as in Dash, at speed 1.2, so walk and run cycles play backward when
        // moving against the facing.
        if(!(thisAnimTrans.localScale.x <= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Run"].speed = 1.2f;
                thisAnim["Move"].speed = 1.2f;
                thisAnim["Run_Def"].speed = 1.2f;
                thisAnim["Move_Def"].speed = 1.2f;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Run"].speed = -1.2f;
                thisAnim["Move"].speed = -1.2f;
                thisAnim["Run_Def"].speed = -1.2f;
                thisAnim["Move_Def"].speed = -1.2f;
            }
        }

        if(!(thisAnimTrans.localScale.x >= 0))
        {
            if(!(movement.x <= 0))
            {
                thisAnim["Run"].speed = -1.2f;
                thisAnim["Move"].speed = -1.2f;
                thisAnim["Run_Def"].speed = -1.2f;
                thisAnim["Move_Def"].speed = -1.2f;
            }
            else if(!(movement.x >= 0))
            {
                thisAnim["Run"].speed = 1.2f;
                thisAnim["Move"].speed = 1.2f;
                thisAnim["Run_Def"].speed = 1.2f;
                thisAnim["Move_Def"].speed = 1.2f;
            }
        }
    }

    /// <summary>
    /// Turns the animation root toward the target by setting scale x to +0.000992 when the target
    /// is to the right and -0.000992 when it is to the left. It writes only when the sign must
    /// change, and never during an attack. Equal x positions leave the facing unchanged.
    /// </summary>
    public virtual void FlipCharacter()
    {
        if(!isAttack)
        {
            if(!(thisTransform.position.x >= targetTrans.position.x))
                if(!(thisAnimTrans.localScale.x >= 0))
                {
                    float xFloat = 0.000992f;
                    Vector3 localScale = thisAnimTrans.localScale;
                    float xFloat01;
                    Vector3 vector01;
                    localScale.x = xFloat01 = xFloat;
                    thisAnimTrans.localScale = vector01 = localScale;
                }

            if(!(thisTransform.position.x <= targetTrans.position.x))
                if(!(thisAnimTrans.localScale.x <= 0))
                {
                    float xFloat02 = -0.000992f;
                    Vector3 vector = thisAnimTrans.localScale;
                    float xFloat03;
                    Vector3 vector02;
                    vector.x = xFloat03 = xFloat02;
                    thisAnimTrans.localScale = vector02 = vector;
                }
        }
    }

    /// <summary>
    /// Moves the enemy during an attack. On the ground, the x speed comes from moveCtrl's local
    /// scale x with a sign set by facing: facing positive with moveCtrl.x 0.5 gives -0.5. In the
    /// air only vertical speed applies. animMove.z is not reset on the ground.
    /// </summary>
    public virtual void AnimMove()
    {
        if(isGround && isAttack)
        {
            if(!(thisAnimTrans.localScale.x <= 0)) animMove.x = -moveCtrl.localScale.x * 1;
            else animMove.x = moveCtrl.localScale.x * 1;

            animMove.y = verticalSpeed;

            thisTransform.Translate(animMove * Time.deltaTime);
        }

        if(!isGround && isAttack)
        {
            animMove.x = 0;
            animMove.y = verticalSpeed;
            animMove.z = 0;

            thisTransform.Translate(animMove * Time.deltaTime);
        }
    }

    /// <summary>
    /// Clears dash and attack flags, plays the windup, then strikes once with a sphere cast on the
    /// side set by facing and notifies each hit object. The windup wait always uses the Attack01r
    /// length: a 0.4-second clip at atkAnimSpeed 2 waits 0.2 seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator Attack01()
    {
        dash = false;
        dashDir = false;

        atkMode = false;
        nearMode = false;

        if(defenseMode) thisAnim.Play("Attack01r_Def", PlayMode.StopAll);
        else thisAnim.Play("Attack01r", PlayMode.StopAll);

        yield return new WaitForSeconds(thisAnim["Attack01r"].length / atkAnimSpeed);

        AudioController.Play("Swish");

        if(defenseMode) thisAnim.Play("Attack01_Def", PlayMode.StopAll);
        else thisAnim.Play("Attack01", PlayMode.StopAll);

        if(!(thisAnimTrans.localScale.x <= 0))
        {
            // The cast starts 0.15 to the left and 0.1 up, with radius 0.09 and length 0.4 toward
            // +x. The else branch mirrors it.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);

            for(int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];

                // Layer 10 hits get a directional ProcessHpL plus StageAtk. Layer 24 hits get
                // FlipL, ProcessHp and StageAtk.
                if(hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if(hit.collider.gameObject.layer == 24)
                {
                    // SoundFX02 goes only to the first entry in the hit array and is sent without
                    // DontRequireReceiver, so Unity reports an error if that object has no
                    // receiver.
                    if(i == 0) hit.collider.SendMessage("SoundFX02");

                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);

            for(int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];

                // Mirror of the branch above, using the R message variants.
                if(hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if(hit.collider.gameObject.layer == 24)
                {
                    if(i == 0) hit.collider.SendMessage("SoundFX02");

                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Resets state right after the strike without waiting for the strike clip to finish.
        state = "Wander";
    }
}
