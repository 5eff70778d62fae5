/*
 * Drives a large enemy each frame: choosing a behaviour, moving toward or around a target
 * Transform, picking locomotion animations and running melee attacks. ProcessAI reads the distance
 * to targetTrans and two attack timers, then calls one of the movement methods. Each movement
 * method writes the shared movement field and applies it with Translate, but only while isAttack
 * is false. ProcessAnimation then reads that same movement vector to choose Idle, Run or Move and
 * their playback direction, and the moveSpeed it sets is what the next movement step uses. The
 * Attack coroutines play a wind-up clip, sphere-cast for hits, send damage messages and clear
 * atkMode and nearMode so the AI timers can run again.
 */
using System;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

public partial class BigEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Starts an air jump with horizontal speed x and a fixed jumpZ of -1. It first cancels any
    /// dash, attack, rush or catch that is running. Calls StopCoroutine(string), which only stops
    /// coroutines that were started by name.
    /// </summary>
    public virtual System.Collections.IEnumerator JumpAirMoveX(float x)
    {
        // Nothing happens while falling or while the JumpBuffter clip plays, so a second jump
        // cannot restart the sequence mid-jump.
        if (!fall && !thisAnim.IsPlaying("JumpBuffter"))
        {
            dash = false;
            dashDir = false;

            StopCoroutine("Attack01");
            StopCoroutine("Attack02");
            StopCoroutine("Attack03");
            StopCoroutine("Rush");
            rushAtk = false;

            // Returns the dash effect to the GamePool pool and clears the reference, so a later
            // call does not despawn the same instance again.
            if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
            {
                PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
            StopCoroutine("Catch");

            this.JumpMoveX(x);
            this.JumpMoveZ(-1f);
            thisAnim["Jump"].speed = 1.3f;
            thisAnim.Play("Jump");
            // jumpSpeed2 is 0.8 for exactly one frame (the yield null below) and then becomes 1.3
            // for the rest of the jump.
            jumpSpeed2 = 0.8f;
            gravity = 4.5f;
            jumpAir = true;
            yield return null;
            jumpSpeed2 = 1.3f;
        }
    }

    /// <summary>
    /// Only stores the horizontal jump speed. Other code reads jumpX.
    /// </summary>
    public virtual void JumpMoveX(float xSpeed)
    {
        jumpX = xSpeed;
    }

    /// <summary>
    /// Only stores the depth jump speed. JumpAirMoveX always passes -1.
    /// </summary>
    public virtual void JumpMoveZ(float zSpeed)
    {
        jumpZ = zSpeed;
    }

    /// <summary>
    /// Close-range evasion. It moves along the vector from the target toward this enemy, with a
    /// random depth jitter, and stops now and then for a whole interval.
    /// </summary>
    public virtual void Jink()
    {
        zPosTime += Time.deltaTime;
        moveTime += Time.deltaTime;
        if (zPosTime >= zPosInterval)
        {
            // The integer Range excludes its upper bound, so zPos is -1, 0 or 1. That value is
            // added to the z difference, nudging the path in depth.
            zPos = UnityEngine.Random.Range(-1, 2);
            zPosTime = 0;
            zPosInterval = UnityEngine.Random.Range(0.3f, 1f);
        }
        if (moveTime >= moveInterval)
        {
            // The value runs from 0 to 9, so only 0 stops movement. That is a 1-in-10 chance,
            // rerolled every 0.5 to 1 seconds.
            i = UnityEngine.Random.Range(0, 10);
            moveTime = 0;
            moveInterval = UnityEngine.Random.Range(0.5f, 1f);
            if (i == 0)
                canMove = false;
            else
                canMove = true;
        }
        if (canMove == true)
            movement = thisTransform.TransformDirection(thisTransform.position.x - targetTrans.position.x, 0, thisTransform.position.z - targetTrans.position.z + zPos);
        else if (canMove == false)
            movement = thisTransform.TransformDirection(0, 0, 0);

        // This normalize-scale-translate tail is shared by every movement method. Only x and z are
        // scaled by moveSpeed; verticalSpeed is added after normalizing and is only multiplied by
        // deltaTime. Example: a target 3 units away on x normalizes to (1,0,0), and with moveSpeed
        // 0.204 and deltaTime 0.02 the step is 0.00408.
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Walks toward the siege point sL.left01 and clears siegeLeft01 once x reaches it. ProcessAI
    /// then stops calling this method.
    /// </summary>
    public virtual void SiegeLeft01()
    {
        movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
        // Arrival checks x only, within 0.01, because this point is approached from the right. The
        // z coordinate may still differ when the flag clears.
        if (thisTransform.position.x <= sL.left01.x + 0.01f)
        {
            canMove = false;
            siegeLeft01 = false;
        }
    }

    /// <summary>
    /// Same pattern as SiegeLeft01, aimed at sL.left02 and clearing siegeLeft02.
    /// </summary>
    public virtual void SiegeLeft02()
    {
        movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
        if (thisTransform.position.x <= sL.left02.x + 0.01f)
        {
            canMove = false;
            siegeLeft02 = false;
        }
    }

    /// <summary>
    /// Same pattern as the left variants, but approaching from the left. Arrival therefore checks
    /// that x has reached right01.x minus 0.01.
    /// </summary>
    public virtual void SiegeRight01()
    {
        movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
        if (thisTransform.position.x >= sL.right01.x - 0.01f)
        {
            canMove = false;
            siegeRight01 = false;
        }
    }

    /// <summary>
    /// Same as SiegeRight01 for sL.right02, clearing siegeRight02.
    /// </summary>
    public virtual void SiegeRight02()
    {
        movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
        if (thisTransform.position.x >= sL.right02.x - 0.01f)
        {
            canMove = false;
            siegeRight02 = false;
        }
    }

    /// <summary>
    /// Mid-range idling. It moves in a direction built from two random picks in posArray and
    /// alternates between moving and standing still.
    /// </summary>
    public virtual void Wander()
    {
        moveTime += Time.deltaTime;
        posTime += Time.deltaTime;
        if (posTime >= posInterval)
        {
            // Integer Range gives indices 0 to 3, so posArray must hold at least four entries. The
            // direction is rerolled every 1.5 seconds.
            wanderX = UnityEngine.Random.Range(0, 4);
            wanderZ = UnityEngine.Random.Range(0, 4);
            posTime = 0;
            posInterval = 1.5f;
        }
        if (moveTime >= moveInterval)
        {
            // A 50/50 choice between moving and standing, rerolled every 2 seconds.
            i = UnityEngine.Random.Range(0, 2);
            moveTime = 0;
            moveInterval = 2;
            if (i == 0)
                canMove = false;
            else
                canMove = true;
        }
        if (canMove == true)
            movement = thisTransform.TransformDirection(Convert.ToSingle(posArray[wanderX]), 0, Convert.ToSingle(posArray[wanderZ]));
        if (canMove == false)
            movement = thisTransform.TransformDirection(0, 0, 0);

        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Chases the target with the same depth jitter as Jink. It forces canMove and running, so the
    /// else branch below does not run here.
    /// </summary>
    public virtual void Follow()
    {
        canMove = true;
        runOrMove = true;
        zPosTime += Time.deltaTime;
        if (zPosTime >= zPosInterval)
        {
            zPos = UnityEngine.Random.Range(-1, 2);
            zPosTime = 0;
            zPosInterval = UnityEngine.Random.Range(0.3f, 1f);
        }

        if (canMove == true)
            movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z + zPos);
        else if (canMove == false)
            movement = thisTransform.TransformDirection(0, 0, 0);

        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Enables Dash for one second, then ends the dash and switches to the Run clip, whether or not
    /// Dash has already cleared the flag.
    /// </summary>
    public virtual System.Collections.IEnumerator DashStart()
    {
        dash = true;
        yield return new WaitForSeconds(1f);
        dash = false;
        thisAnim.Stop("Dash");
        thisAnim.Play("Run");
    }

    /// <summary>
    /// Per-frame dash toward the target at a fixed moveSpeed of 0.35. It ends early with Idle once
    /// close enough.
    /// </summary>
    public virtual void Dash()
    {
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        moveSpeed = 0.35f;
        // Aims at a point 0.22 to this side of the target on x. Example: this.x 5 and target.x 3
        // give dx -2+0.22 = -1.78, which aims at x 3.22. When not grounded, or when x is equal,
        // movement is not reassigned, so last frame's vector is renormalized and reused.
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0)
        {
            if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
        }

        // The arrival window is 0.23 on x and 0.02 on z. Because 0.23 is larger than the 0.22
        // offset, the aim point falls inside the window. In the example above, the dash stops once
        // x is at or below 3.23. When the x values are exactly equal, neither branch runs.
        if (thisTransform.position.x > targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    dash = false;
                    thisAnim.Stop("Dash");
                    thisAnim.Play("Idle");
                }
            }
        }
        else if (thisTransform.position.x < targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    dash = false;
                    thisAnim.Stop("Dash");
                    thisAnim.Play("Idle");
                }
            }
        }

        // Sets the sign of the Dash clip speed: it plays forward when movement.x and the sprite
        // scale have opposite signs, and in reverse when they match. With a positive scale, Run
        // and Move are also set, at ±1.2.
        if (thisAnimTrans.localScale.x < 0)
        {
            if (movement.x > 0)
                thisAnim["Dash"].speed = 1;
            else if (movement.x < 0)
                thisAnim["Dash"].speed = -1;
        }
        if (thisAnimTrans.localScale.x > 0)
        {
            if (movement.x > 0)
            {
                thisAnim["Run"].speed = -1.2f;
                thisAnim["Move"].speed = -1.2f;
                thisAnim["Dash"].speed = -1;
            }
            else if (movement.x < 0)
            {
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
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Like DashStart, but it first captures the target position. DashDir then heads for that fixed
    /// point even if the target moves.
    /// </summary>
    public virtual System.Collections.IEnumerator DashDirStart()
    {
        dashPos = targetTrans.position;
        dashDir = true;
        yield return new WaitForSeconds(1f);
        dashDir = false;
        thisAnim.Stop("Dash");
        thisAnim.Play("Idle");
    }

    /// <summary>
    /// Per-frame dash along x only, toward the x stored in dashPos, with the same 0.22 and 0.23
    /// figures as Dash. The z component is always 0.
    /// </summary>
    public virtual void DashDir()
    {
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        moveSpeed = 0.35f;
        // The side test uses the live target, but the aim uses the frozen dashPos.x. If the target
        // crosses to the other side, the offset sign flips while the goal stays fixed.
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0)
        {
            if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x + 0.22f, 0, 0);
            else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(dashPos.x - thisTransform.position.x - 0.22f, 0, 0);
        }

        // Arrival needs only x within 0.23 of dashPos. There is no z check because this dash never
        // moves in z.
        if (thisTransform.position.x > targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - dashPos.x) <= 0.23f)
            {
                dashDir = false;
                thisAnim.Stop("Dash");
                thisAnim.Play("Idle");
            }
        }
        else if (thisTransform.position.x < targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - dashPos.x) <= 0.23f)
            {
                dashDir = false;
                thisAnim.Stop("Dash");
                thisAnim.Play("Idle");
            }
        }

        if (thisAnimTrans.localScale.x < 0)
        {
            if (movement.x > 0)
                thisAnim["Dash"].speed = 1;
            else if (movement.x < 0)
                thisAnim["Dash"].speed = -1;
        }
        if (thisAnimTrans.localScale.x > 0)
        {
            if (movement.x > 0)
                thisAnim["Dash"].speed = -1;
            else if (movement.x < 0)
                thisAnim["Dash"].speed = 1;
        }
        movement.Normalize();
        movement.y = movement.y + verticalSpeed;
        movement.x = movement.x * moveSpeed;
        movement.z = movement.z * moveSpeed;
        movement *= Time.deltaTime;
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Approaches the target to strike, marking state as Attack. That value keeps ProcessAI from
    /// running the siege movers this frame.
    /// </summary>
    public virtual void FollowAttack()
    {
        state = "Attack";
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0)
        {
            if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
        }

        // Inside the 0.23 x and 0.02 z window, it calls AttackTest when the target's layer is 10
        // or 31. For any other layer it zeroes x and z, so it stands still; normalizing a zero
        // vector leaves it zero, and only verticalSpeed remains.
        if (thisTransform.position.x > targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
                        AttackTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
                }
            }
        }
        else if (thisTransform.position.x < targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
                        AttackTest();
                    else
                    {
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
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Same approach as FollowAttack, but the offset is 0.37 and the window 0.38, so the rush
    /// starts from further away. It calls RushTest instead of AttackTest.
    /// </summary>
    public virtual void FollowRush()
    {
        state = "Attack";
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0)
        {
            if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.37f, 0, targetTrans.position.z - thisTransform.position.z);
            else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.37f, 0, targetTrans.position.z - thisTransform.position.z);
        }

        if (thisTransform.position.x > targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.38f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
                        RushTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
                }
            }
        }
        else if (thisTransform.position.x < targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.38f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
                        RushTest();
                    else
                    {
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
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Same approach and window as FollowAttack. The result depends on the target layer: layer 10
    /// calls CatchTest, layer 31 falls back to AttackTest, and any other layer stops movement.
    /// </summary>
    public virtual void FollowCatch()
    {
        state = "Attack";
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0)
        {
            if (thisTransform.position.x > targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
            else if (thisTransform.position.x < targetTrans.position.x && shareAttr.isGround)
                movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
        }

        if (thisTransform.position.x > targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10)
                        CatchTest();
                    else if (targetTrans.gameObject.layer == 31)
                        AttackTest();
                    else
                    {
                        movement.x = 0;
                        movement.z = 0;
                    }
                }
            }
        }
        else if (thisTransform.position.x < targetTrans.position.x)
        {
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f)
            {
                if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
                {
                    if (targetTrans.gameObject.layer == 10)
                        CatchTest();
                    else if (targetTrans.gameObject.layer == 31)
                        AttackTest();
                    else
                    {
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
        if (!isAttack)
            thisTransform.Translate(movement);
    }

    /// <summary>
    /// Per-frame decision step. It advances the attack timers, picks a distance band, runs the
    /// matching movement, and then handles attack and siege movement.
    /// </summary>
    public virtual void ProcessAI()
    {
        // atkTime runs only when not in attack mode, not mid-attack and atkStart is set. Reaching
        // atkTimeInterval enters attack mode with atkRandom 0 or 1, which means FollowAttack or
        // FollowCatch.
        if (!atkMode && !isAttack && atkStart)
            atkTime += Time.deltaTime;
        // atkTime2 runs only while atkStart is false and nearMode is off. Each time it fills,
        // there is a 50% chance to enable nearMode. It also always rerolls atkRandom over 0 to 3,
        // overwriting any earlier pick.
        if (!nearMode && !atkStart)
            atkTime2 += Time.deltaTime;
        if (atkTime >= atkTimeInterval)
        {
            atkMode = true;
            atkTime = 0;
            atkRandom = UnityEngine.Random.Range(0, 2);
        }
        if (atkTime2 >= atkTimeInterval2)
        {
            if (!atkStart)
            {
                float r = UnityEngine.Random.value;
                if (r > 0.5f)
                    nearMode = true;
            }
            atkTime2 = 0;
            atkRandom = UnityEngine.Random.Range(0, 4);
        }
        // Distance bands: under limitRange gives Jink, between dodgeRange and followStopRange
        // gives Wander, and beyond followRange gives Follow. A distance that fits no band leaves
        // state unchanged. Any active siege flag skips this choice.
        if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
        {
            if (Vector3.Distance(thisTransform.position, targetTrans.position) < limitRange)
                state = state_Jink;
            else if (Vector3.Distance(thisTransform.position, targetTrans.position) > dodgeRange && Vector3.Distance(thisTransform.position, targetTrans.position) < followStopRange)
                state = state_Wander;
            else if (Vector3.Distance(thisTransform.position, targetTrans.position) > followRange)
                state = state_Follow;
        }
        // In nearMode, a target within dodgeRange triggers FollowAttack regardless of the band.
        // That call sets state to Attack, so the band movement below matches none of its cases.
        if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange && nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
            this.FollowAttack();
        if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
        {
            if (state == state_Jink)
                this.Jink();
            else if (state == state_Wander)
                this.Wander();
            else if (state == state_Follow)
                this.Follow();
        }
        // Attack mode cancels every siege. atkRandom values 1 and 3 both lead to FollowCatch, so
        // from the 0 to 3 roll the catch is twice as likely as the others.
        if (atkMode)
        {
            siegeLeft01 = false;
            siegeLeft02 = false;
            siegeRight01 = false;
            siegeRight02 = false;
            if (atkRandom == 0)
                this.FollowAttack();
            if (atkRandom == 1)
                this.FollowCatch();
            if (atkRandom == 2)
                this.FollowRush();
            if (atkRandom == 3)
                this.FollowCatch();
        }
        // The siege movers run only when state is not Attack. More than one can run in the same
        // frame if several flags are set.
        if (state != "Attack")
        {
            if (siegeLeft01)
                this.SiegeLeft01();
            if (siegeLeft02)
                this.SiegeLeft02();
            if (siegeRight01)
                this.SiegeRight01();
            if (siegeRight02)
                this.SiegeRight02();
        }
    }

    /// <summary>
    /// Picks the locomotion clip and moveSpeed from the current movement vector, and sets clip
    /// playback direction from the sprite's facing.
    /// </summary>
    public virtual void ProcessAnimation()
    {
        if (!atkMode)
        {
            moveSwitchTime += Time.deltaTime;
            if (moveSwitchTime >= switchInterval)
            {
                // The value is 0, 1 or 2, so running is chosen 1 time in 3. Integer Range(2,3)
                // always returns 2, so the choice is rerolled every 2 seconds.
                int i = UnityEngine.Random.Range(0, 3);
                moveSwitchTime = 0;
                switchInterval = UnityEngine.Random.Range(2, 3);
                if (i == 0)
                    runOrMove = true;
                else
                    runOrMove = false;
            }
        }
        // Attack mode and siege movement always run, overriding the random choice above.
        if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02)
            runOrMove = true;

        if (!isAttack)
        {
            // Run sets moveSpeed to 0.204 and Move to 0.078. The next frame's movement methods
            // multiply by this value, except Dash and DashDir, which set 0.35 themselves.
            if (movement.x != 0 || movement.z != 0)
            {
                if (runOrMove)
                {
                    if (thisAnim.IsPlaying("Dash"))
                        thisAnim.Stop("Dash");
                    thisAnim.CrossFade("Run", 0.2f);
                    moveSpeed = 0.204f;
                }
                else if (!runOrMove)
                {
                    if (thisAnim.IsPlaying("Dash"))
                        thisAnim.Stop("Dash");
                    thisAnim.CrossFade("Move", 0.2f);
                    moveSpeed = 0.078f;
                }
            }
            else if ((movement.x == 0 && movement.z == 0) || (!canMove))
                thisAnim.CrossFade("Idle", 0.2f);
        }
        else
        {
            // During an attack, the locomotion clips are stopped so they do not blend over the
            // attack clips.
            if (thisAnim.IsPlaying("Idle"))
                thisAnim.Stop("Idle");
            if (thisAnim.IsPlaying("Run"))
                thisAnim.Stop("Run");
            if (thisAnim.IsPlaying("Move"))
                thisAnim.Stop("Move");
        }
        // Playback sign rule: when movement.x has the opposite sign to the sprite's x scale, the
        // clips play forward at 1.2 (Dash at 1). When the signs match, they play in reverse. When
        // movement.x is 0, the speeds are left as they were.
        if (thisAnimTrans.localScale.x < 0)
        {
            if (movement.x > 0)
            {
                thisAnim["Run"].speed = 1.2f;
                thisAnim["Move"].speed = 1.2f;
                thisAnim["Dash"].speed = 1;
            }
            else if (movement.x < 0)
            {
                thisAnim["Run"].speed = -1.2f;
                thisAnim["Move"].speed = -1.2f;
                thisAnim["Dash"].speed = -1;
            }
        }
        if (thisAnimTrans.localScale.x > 0)
        {
            if (movement.x > 0)
            {
                thisAnim["Run"].speed = -1.2f;
                thisAnim["Move"].speed = -1.2f;
                thisAnim["Dash"].speed = -1;
            }
            else if (movement.x < 0)
            {
                thisAnim["Run"].speed = 1.2f;
                thisAnim["Move"].speed = 1.2f;
                thisAnim["Dash"].speed = 1;
            }
        }
    }

    /// <summary>
    /// Faces the sprite toward the target by setting only the sign of the animation transform's x
    /// scale, keeping y and z. It is skipped during attacks, so facing stays locked while a strike
    /// plays.
    /// </summary>
    public virtual void FlipCharacter()
    {
        if (!isAttack)
        {
            // Target to the right gives a negative scale, target to the left a positive one. The
            // magnitude is always written as 0.00089301. Equal x values leave the scale unchanged.
            if (thisTransform.position.x < targetTrans.position.x)
            {
                if (thisAnimTrans.localScale.x > 0)
                {
                    float _temp1 = -0.00089301f;
                    Vector3 _temp2 = thisAnimTrans.localScale;
                    _temp2.x = _temp1;
                    thisAnimTrans.localScale = _temp2;
                }
            }
            if (thisTransform.position.x > targetTrans.position.x)
            {
                if (thisAnimTrans.localScale.x < 0)
                {
                    float _temp1 = 0.00089301f;
                    Vector3 _temp2 = thisAnimTrans.localScale;
                    _temp2.x = _temp1;
                    thisAnimTrans.localScale = _temp2;
                }
            }
        }
    }

    /// <summary>
    /// Moves the enemy during attacks, which the movement methods skip. Uses isGround, not
    /// shareAttr.isGround.
    /// </summary>
    public virtual void AnimMove()
    {
        if (isGround && isAttack)
        {
            // On the ground, the x drift is moveCtrl's x scale times 0.7, and its sign is flipped
            // when the sprite scale is positive. animMove.z is not reset on this path, so it keeps
            // whatever value it last held.
            if (thisAnimTrans.localScale.x > 0)
                animMove.x = -moveCtrl.localScale.x * 0.7f;
            else
                animMove.x = moveCtrl.localScale.x * 0.7f;
            animMove.y = verticalSpeed;
            thisTransform.Translate(animMove * Time.deltaTime);
        }
        // In the air, horizontal drift is cleared and only verticalSpeed moves the enemy.
        if (!isGround && isAttack)
        {
            animMove.x = 0;
            animMove.y = verticalSpeed;
            animMove.z = 0;
            thisTransform.Translate(animMove * Time.deltaTime);
        }
    }

    /// <summary>
    /// First melee attack. It clears dash, atkMode and nearMode so ProcessAI's timers can run
    /// again. It plays the wind-up, then performs one instant hit check as the Attack01 clip
    /// starts.
    /// </summary>
    public virtual System.Collections.IEnumerator Attack01()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        thisAnim.Play("Attack01R", PlayMode.StopAll);
        // Waits for the wind-up clip's length scaled by atkAnimSpeed. For example, a 0.6-second
        // clip at atkAnimSpeed 1.5 waits 0.4 seconds.
        yield return new WaitForSeconds(thisAnim["Attack01R"].length / atkAnimSpeed);

        // Random.value above 0.3 plays the attack voice about 70% of the time. The Dodge sound
        // always plays.
        float _audioR = UnityEngine.Random.value;
        if (_audioR > 0.3f)
            AudioController.Play("BigEnemyAttack");

        thisAnim.Play("Attack01", PlayMode.StopAll);
        AudioController.Play("Dodge");

        if (thisAnimTrans.localScale.x < 0)
        {
            // The cast sphere has radius 0.1 and starts 0.15 left of and 0.1 above the origin,
            // sweeping 0.6 to the right. Its centre therefore travels from -0.15 to 0.45 on x. The
            // results go into the shared hits and hit fields.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f), 0.1f, Vector3.right, 0.6f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                // Layer 10 receives one of two damage messages, chosen 50/50, plus StageAtk. Layer
                // 24 receives FlipL, ProcessHpFall and StageAtk. Other layers in hitMask are
                // ignored. DontRequireReceiver means a collider with no matching handler raises no
                // error.
                if (hit.collider.gameObject.layer == 10)
                {
                    float _r = UnityEngine.Random.value;
                    if (_r > 0.5f)
                        hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
                    else
                        hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // Mirror of the branch above for a positive scale: it starts 0.15 to the right and
            // sweeps left, sending the R variants and FlipR.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f), 0.1f, Vector3.left, 0.6f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    float _r = UnityEngine.Random.value;
                    if (_r > 0.5f)
                        hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
                    else
                        hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Sets state to Wander once the hit messages are sent, without waiting for the Attack01
        // clip to finish.
        state = "Wander";
    }

    /// <summary>
    /// Same wind-up, cast and reset sequence as Attack01. The difference is that layer 10 always
    /// receives the Cutter damage message rather than a random choice.
    /// </summary>
    public virtual System.Collections.IEnumerator Attack02()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        thisAnim.Play("Attack02R", PlayMode.StopAll);
        yield return new WaitForSeconds(thisAnim["Attack02R"].length / atkAnimSpeed);

        float _audioR = UnityEngine.Random.value;
        if (_audioR > 0.3f)
            AudioController.Play("BigEnemyAttack");

        AudioController.Play("Dodge");
        thisAnim.Play("Attack02", PlayMode.StopAll);
        if (thisAnimTrans.localScale.x < 0)
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f), 0.1f, Vector3.right, 0.6f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1f);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // Mirror of the branch above for a positive scale: it starts 0.15 to the right, sweeps
            // left and sends ProcessHpCutterR and FlipR.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f), 0.1f, Vector3.left, 0.6f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1f);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // As in Attack01, state returns to Wander immediately after the single hit check.
        state = "Wander";
    }
}
