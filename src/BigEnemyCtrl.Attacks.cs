/*
 * Runs a large enemy's attacks and knockdowns as Unity coroutines and plain methods that share hit
 * buffers (hits, hit, hitsC, hitC), movement flags, the pooled dash effect and a set of fall
 * fields. Each attack clears the dash and attack flags, stops the hurt clips and plays a wind-up
 * clip. It then plays the strike clip, sweeps a sphere ahead on the side given by the sign of
 * thisAnimTrans.localScale.x, sends damage messages by collider layer and sets state back to
 * "Wander". The Test methods start attacks by string name, which lets the fall routines cancel
 * them with StopCoroutine by the same names. The fall routines set fallCount, fallX and the fall
 * flags and move the layer to 14; Fall moves the body, and AllowAtk later restores ai and layer 9.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BigEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Wind-up, then one sweep; no damage is dealt until the wind-up clip has been waited out. Ends
    /// in "Wander" and leaves movement to whatever reads state.
    /// </summary>
    public virtual IEnumerator Attack03()
    {
        // Clearing the dash and mode flags first keeps movement logic from pushing the enemy while
        // the attack clips play.
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        thisAnim.Play("Attack03R", PlayMode.StopAll);
        // Wait scales with attack speed: a 0.9 s clip with atkAnimSpeed 1.5 waits 0.6 s;
        // atkAnimSpeed must not be zero.
        yield return new WaitForSeconds(thisAnim["Attack03R"].length / atkAnimSpeed);
        float f = UnityEngine.Random.value;
        // Random.value is in [0,1], so the attack voice plays on about 70% of swings, while the
        // Dodge sound always plays.
        if (f > 0.3f)
        {
            AudioController.Play("BigEnemyAttack");
        }
        AudioController.Play("Dodge");
        thisAnim.Play("Attack03", PlayMode.StopAll);
        // A non-negative x scale starts the sweep 0.15 to the right and casts leftward 0.6, so it
        // covers roughly x+0.15 down to x-0.45 with a 0.1 radius; the else branch mirrors this.
        if (thisAnimTrans.localScale.x >= 0)
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0f), 0.1f, Vector3.left, 0.6f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                // Layer 10 colliders take the "R" cutter damage plus StageAtk; layer 24 colliders
                // are flipped and take ProcessHpFall instead. Other layers in hitMask are ignored.
                if (hit.collider.gameObject.layer == 10)
                {
                    // DontRequireReceiver lets the message reach colliders lacking the handler
                    // without raising an error.
                    hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0f), 0.1f, Vector3.right, 0.6f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    // Mirror of the left-casting branch: the "L" variants are sent when the sweep
                    // runs rightward.
                    hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        state = "Wander";
    }

    /// <summary>
    /// Grab attempt: any layer 10 collider in a short 0.4 sweep receives CatchTrue with this
    /// enemy's GameObject, so the receiver knows who caught it. Deals no damage itself.
    /// </summary>
    public virtual IEnumerator Catch()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        thisAnim.Play("CatchR", PlayMode.StopAll);
        // Unlike the other attacks, the wind-up uses a fixed divisor of 1.5 rather than
        // atkAnimSpeed, so a 0.9 s clip always waits 0.6 s.
        yield return new WaitForSeconds(thisAnim["CatchR"].length / 1.5f);
        AudioController.Play("BigEnemyAttack");
        AudioController.Play("Dodge");
        thisAnim.Play("Catch", PlayMode.StopAll);
        if (thisAnimTrans.localScale.x >= 0)
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0f), 0.1f, Vector3.left, 0.4f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("CatchTrue", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0f), 0.1f, Vector3.right, 0.4f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("CatchTrue", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        state = "Wander";
    }

    /// <summary>
    /// Throws a caught target: flags catching for the whole hold, orients the target, plays the
    /// throw, releases it behind the enemy with damage, then may roar. It relies on targetObj and
    /// targetTrans already pointing at the caught object.
    /// </summary>
    public virtual IEnumerator Throw()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        // catching stays true from here until the release below, which spans 0.25 s plus the
        // ThrowR clip length.
        catching = true;
        if (thisAnimTrans.localScale.x >= 0)
        {
            // The target's orientation follows this enemy's facing so the held pose matches.
            targetObj.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            targetObj.SendMessage("ScaleL", SendMessageOptions.DontRequireReceiver);
        }
        yield return new WaitForSeconds(0.25f);
        thisAnim.Stop("Catch");
        thisAnim.Play("ThrowR", PlayMode.StopAll);
        // Full clip length, not divided by atkAnimSpeed, so throw timing ignores attack speed.
        yield return new WaitForSeconds(thisAnim["ThrowR"].length);
        AudioController.Play("BigEnemyRoar");
        AudioController.Play("Dodge");
        thisAnim.Play("Throw", PlayMode.StopAll);
        catching = false;
        // CatchFalse is sent before the target is moved and damaged, so the target is released
        // before it takes the hit.
        targetObj.SendMessage("CatchFalse", SendMessageOptions.DontRequireReceiver);
        if (thisAnimTrans.localScale.x >= 0)
        {
            // Target lands 0.3 on the side opposite the cast direction used elsewhere for this
            // facing: x scale >= 0 places it at x-0.3 and sends the "R" cutter damage.
            targetTrans.position = thisTransform.position + new Vector3(-0.3f, 0.1f, 0f);
            targetObj.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            targetTrans.position = thisTransform.position + new Vector3(0.3f, 0.1f, 0f);
            targetObj.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
        }
        // state returns to "Wander" before the follow-up steps, so the AI can act while the rest
        // of this coroutine finishes.
        state = "Wander";
        // One frame is waited so the damage message is handled before FallSpeedUp is sent.
        yield return null;
        // Random.Range with floats is inclusive, so the target's fall speed multiplier is between
        // 1.1 and 1.4.
        targetObj.SendMessage("FallSpeedUp", UnityEngine.Random.Range(1.1f, 1.4f), SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.4f);
        float i = UnityEngine.Random.value;
        // About an 80% chance to chain into Roar, started by name so it can be stopped by name
        // elsewhere.
        if (i >= 0.2f)
        {
            StartCoroutine("Roar");
        }
    }

    /// <summary>
    /// Charging attack: wind-up, then rushAtk is true for the 0.6 s Rush clip plus the 0.07 s
    /// buffer, with a pooled dash effect attached to the animation transform. The flag is cleared
    /// before state returns to "Wander".
    /// </summary>
    public virtual IEnumerator Rush()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        thisAnim.Play("Attack01R", PlayMode.StopAll);
        yield return new WaitForSeconds(thisAnim["Attack01R"].length / atkAnimSpeed);
        rushAtk = true;
        if (thisAnimTrans.localScale.x >= 0)
        {
            // The effect is parented to thisAnimTrans so it follows the enemy; the x offset sign
            // flips with facing, and y and z are fixed.
            dashEfxInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(dashEfxPrefab, thisTransform.position + new Vector3(-0.1385357f, 0.1223526f, 0.0671043f), Quaternion.Euler(35f, 0f, 0f), thisAnimTrans);
        }
        else
        {
            dashEfxInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(dashEfxPrefab, thisTransform.position + new Vector3(0.1385357f, 0.1223526f, 0.0671043f), Quaternion.Euler(35f, 0f, 0f), thisAnimTrans);
        }
        // Scale is set through a copy because Transform.localScale returns a struct; x and y are
        // written in two read-modify-write steps.
        Vector3 dashScale = dashEfxInstance.localScale;
        dashScale.x = -1.227542f;
        dashEfxInstance.localScale = dashScale;
        dashScale = dashEfxInstance.localScale;
        dashScale.y = 1.327542f;
        dashEfxInstance.localScale = dashScale;
        cameraCtrl.Shake04();
        thisAnim.Play("Rush");
        AudioController.Play("BigEnemyRoar");
        yield return new WaitForSeconds(0.6f);
        thisAnim.Stop("Rush");
        thisAnim.Play("RushBuffer");
        yield return new WaitForSeconds(0.07f);
        rushAtk = false;
        state = "Wander";
        // The effect outlives the attack by 0.02 s before it goes back to the pool.
        yield return new WaitForSeconds(0.02f);
        // The null check matters because the fall routines also despawn this instance and null the
        // field; despawning is skipped when the instance is missing or already inactive.
        if (dashEfxInstance != null)
        {
            if (dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
        }
    }

    /// <summary>
    /// Damage sweep used while rushing, shorter than the other attacks at 0.3. It does not change
    /// state or flags. Damage to layer 10 depends on the layer of targetTrans, not of the collider
    /// hit.
    /// </summary>
    public virtual IEnumerator RushCast()
    {
        if (thisAnimTrans.localScale.x >= 0)
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0f), 0.1f, Vector3.left, 0.3f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    // Target on layer 10 takes full atk; target on layer 31 takes 70%, so atk 10
                    // gives 7. A target on any other layer takes nothing.
                    if (targetTrans.gameObject.layer == 10)
                    {
                        hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        if (targetTrans.gameObject.layer == 31)
                        {
                            hit.collider.SendMessage("ProcessHpCutterR", (float)atk * 0.7f, SendMessageOptions.DontRequireReceiver);
                            // The coroutine pauses one frame between the cutter damage and
                            // RideFall, so the rest of the hits loop resumes next frame.
                            yield return null;
                            hit.collider.SendMessage("RideFall", (float)atk * 0.7f, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else
                {
                    // Layer 24 handling matches Attack03: flip, fall damage and StageAtk
                    // regardless of the target's layer.
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0f), 0.1f, Vector3.right, 0.3f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    if (targetTrans.gameObject.layer == 10)
                    {
                        hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        if (targetTrans.gameObject.layer == 31)
                        {
                            hit.collider.SendMessage("ProcessHpCutterL", (float)atk * 0.7f, SendMessageOptions.DontRequireReceiver);
                            yield return null;
                            hit.collider.SendMessage("RideFall", (float)atk * 0.7f, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else
                {
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Immediate ground slam with no wind-up or waits: shakes the camera, spawns smoke on a random
    /// side, and sweeps a slightly narrower sphere (0.09 radius, 0.4 distance). Returns state to
    /// "Wander" in the same call.
    /// </summary>
    public virtual void Smash()
    {
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Stop("Hurt");
        thisAnim.Stop("Hurt02");
        cameraCtrl.Shake04();
        float b = UnityEngine.Random.value;
        // 50/50 choice between the left- and right-mirrored smoke.
        if (b >= 0.5f)
        {
            FallSmashSmokeL();
        }
        else
        {
            FallSmashSmokeR();
        }
        AudioController.Play("BigEnemyAttack");
        AudioController.Play("BigEnemySmash");
        AudioController.Play("Dodge");
        thisAnim.Play("Smash", PlayMode.StopAll);
        if (thisAnimTrans.localScale.x >= 0)
        {
            // A while loop does the same job as the for loops elsewhere; j must advance at the end
            // of every pass or the loop never ends.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0f), 0.09f, Vector3.left, 0.4f, hitMask.value);
            int j = 0;
            while (j < hits.Length)
            {
                hit = hits[j];
                if (hit.collider.gameObject.layer == 10)
                {
                    // Layer 10 colliders take 1.2 times atk (atk 10 gives 12); layer 24 colliders
                    // take plain atk as fall damage.
                    hit.collider.SendMessage("ProcessHpCutterR", (float)atk * 1.2f, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
                j++;
            }
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0f), 0.09f, Vector3.right, 0.4f, hitMask.value);
            int j = 0;
            while (j < hits.Length)
            {
                hit = hits[j];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpCutterL", (float)atk * 1.2f, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (hit.collider.gameObject.layer == 24)
                    {
                        hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                    }
                }
                j++;
            }
        }
        state = "Wander";
    }

    /// <summary>
    /// Getting-up strike after a knockdown, called by AllowAtk when the target is within 0.15. It
    /// flashes, shakes the camera, throws smoke and hits everything inside a 0.15 sphere around the
    /// enemy's centre, with no sweep direction.
    /// </summary>
    public virtual void FallDownRush()
    {
        gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.Shake02_2();
        float b = UnityEngine.Random.value;
        if (b >= 0.5f)
        {
            FallSmashSmokeL();
        }
        else
        {
            FallSmashSmokeR();
        }
        thisAnim.Play("FallDownRush", PlayMode.StopAll);
        AudioController.Play("BigEnemyRoar");
        AudioController.Play("Dodge");
        // OverlapSphere returns Collider[], so hitC is already a collider;
        // GetComponent<Collider>() on it resolves to a collider on the same GameObject.
        hitsC = Physics.OverlapSphere(thisTransform.position, 0.15f, hitMask.value);
        for (int i = 0; i < hitsC.Length; i++)
        {
            hitC = hitsC[i];
            if (hitC.gameObject.layer == 10)
            {
                // Side is taken from where the target stands, not from facing: a target to the
                // right of the enemy receives the "L" cutter damage, otherwise "R".
                if (targetTrans.position.x > thisTransform.position.x)
                {
                    hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
                }
                hitC.GetComponent<Collider>().SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (hitC.gameObject.layer == 24)
                {
                    // Layer 24 colliders are always sent FlipR here, whatever side they are on.
                    hitC.GetComponent<Collider>().SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hitC.GetComponent<Collider>().SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
                    hitC.GetComponent<Collider>().SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the smoke from PublicPool just below the feet (-0.003 on y) at 1.3 scale, and queues
    /// its return to the pool after 0.6 s. The field is nulled at once, so this class never holds
    /// the instance afterwards.
    /// </summary>
    public virtual void FallSmashSmokeR()
    {
        fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTransform.position + new Vector3(0f, -0.003f, 0f), Quaternion.Euler(0f, 0f, 0f));
        fallSmashSmokeInstance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
        fallSmashSmokeInstance = null;
    }

    public virtual void FallSmashSmokeL()
    {
        fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTransform.position + new Vector3(0f, -0.003f, 0f), Quaternion.Euler(0f, 0f, 0f));
        // Same as FallSmashSmokeR, except the negative x scale mirrors the smoke.
        fallSmashSmokeInstance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
        fallSmashSmokeInstance = null;
    }

    /// <summary>
    /// Picks one of five attacks at random unless an attack or jump attack is running. A running
    /// Dash clip and the dash coroutines are stopped first so they don't move the enemy during the
    /// attack.
    /// </summary>
    public virtual void AttackTest()
    {
        if (thisAnim.IsPlaying("Dash"))
        {
            thisAnim.Stop("Dash");
            StopCoroutine("DashStart");
            StopCoroutine("DashDirStart");
        }
        if (!isAttack && !jumpAtk)
        {
            // Integer Random.Range excludes the maximum, so num is 0 to 4, each about 20%.
            int num = UnityEngine.Random.Range(0, 5);
            if (num == 0)
            {
                StartCoroutine("Attack01");
            }
            else
            {
                if (num == 1)
                {
                    StartCoroutine("Attack02");
                }
                else
                {
                    if (num == 2)
                    {
                        StartCoroutine("Attack03");
                    }
                    else
                    {
                        // Rolls 3 and 4 depend on the target's layer: layer 10 gets Rush or Catch,
                        // layer 31 falls back to Attack02 or Attack01, and any other layer starts
                        // nothing.
                        if (num == 3)
                        {
                            if (targetTrans.gameObject.layer == 10)
                            {
                                StartCoroutine("Rush");
                            }
                            else
                            {
                                if (targetTrans.gameObject.layer == 31)
                                {
                                    StartCoroutine("Attack02");
                                }
                            }
                        }
                        else
                        {
                            if (num == 4)
                            {
                                if (targetTrans.gameObject.layer == 10)
                                {
                                    StartCoroutine("Catch");
                                }
                                else
                                {
                                    if (targetTrans.gameObject.layer == 31)
                                    {
                                        StartCoroutine("Attack01");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same guard as AttackTest, but every roll of 0 to 2 starts Rush, so this always rushes when
    /// allowed.
    /// </summary>
    public virtual void RushTest()
    {
        if (thisAnim.IsPlaying("Dash"))
        {
            thisAnim.Stop("Dash");
            StopCoroutine("DashStart");
            StopCoroutine("DashDirStart");
        }
        if (!isAttack && !jumpAtk)
        {
            int num = UnityEngine.Random.Range(0, 3);
            if (num == 0)
            {
                StartCoroutine("Rush");
            }
            else
            {
                if (num == 1)
                {
                    StartCoroutine("Rush");
                }
                else
                {
                    if (num == 2)
                    {
                        StartCoroutine("Rush");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same guard as AttackTest, but every roll of 0 to 2 starts Catch, so this always tries a grab
    /// when allowed.
    /// </summary>
    public virtual void CatchTest()
    {
        if (thisAnim.IsPlaying("Dash"))
        {
            thisAnim.Stop("Dash");
            StopCoroutine("DashStart");
            StopCoroutine("DashDirStart");
        }
        if (!isAttack && !jumpAtk)
        {
            int num = UnityEngine.Random.Range(0, 3);
            if (num == 0)
            {
                StartCoroutine("Catch");
            }
            else
            {
                if (num == 1)
                {
                    StartCoroutine("Catch");
                }
                else
                {
                    if (num == 2)
                    {
                        StartCoroutine("Catch");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty handlers for the FlipL and FlipR messages, so receiving them has no effect on this
    /// enemy.
    /// </summary>
    public virtual void FlipL()
    {
    }

    public virtual void FlipR()
    {
    }

    /// <summary>
    /// Light hit reaction: always bursts the particle system, but switches to a hurt clip only when
    /// the enemy is not attacking and is idling, moving or running. Attacks and falls therefore are
    /// not interrupted by this reaction.
    /// </summary>
    public virtual void ApplyDamage(float damage)
    {
        par.emissionRate = 30f;
        // Float Random.Range is inclusive, giving particle sizes from 0.04 to 0.05.
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        if (!isAttack && (thisAnim.IsPlaying("Idle") || thisAnim.IsPlaying("Move") || thisAnim.IsPlaying("Run")))
        {
            // Both hurt clips are stopped first, so restarting either one plays it from the
            // beginning.
            thisAnim.Stop("Hurt");
            thisAnim.Stop("Hurt02");
            float f = UnityEngine.Random.value;
            if (f > 0.5f)
            {
                thisAnim.Play("Hurt02");
            }
            else
            {
                thisAnim.Play("Hurt");
            }
        }
    }

    /// <summary>
    /// Knockdown that the enemy survives: disables the AI, sets the fall flags and bounce count,
    /// sets the horizontal fall speed away from the target, cancels every running attack and the
    /// dash effect, and after 0.8 s moves to layer 14. Fall drives the motion from these fields
    /// afterwards.
    /// </summary>
    public virtual IEnumerator ApplyDamageFall(float damage)
    {
        if (jumpAtk) jumpAtk = false;
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        // Float range: fall speed is 0.15 to 0.3 units per second before its sign is chosen below.
        fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
        f = UnityEngine.Random.Range(0, 3);
        // Every branch sets fallCount to 2, so this knockdown always gets two bounces whether
        // grounded or airborne.
        if (isGround)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 2;
            if (f == 2) fallCount = 2;
        }
        if (isGround == false)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 2;
            if (f == 2) fallCount = 2;
        }
        // FirstJumpSpeed is called after fallCount is set and before jumpAir is set.
        FirstJumpSpeed();
        if (isGround == false) jumpAir = true;
        fallAnim = true;
        // An enemy at or right of the target gets a positive fallX (flying to +x, away from it)
        // and a positive x scale; otherwise both are negated. The magnitude 0.00089301 is kept as
        // written.
        if (thisAnimTrans.position.x >= targetTrans.position.x)
        {
            fallX = fallSpeedx;
            Vector3 animScale = thisAnimTrans.localScale;
            animScale.x = 0.00089301f;
            thisAnimTrans.localScale = animScale;
        }
        else
        {
            fallX = -fallSpeedx;
            Vector3 animScale = thisAnimTrans.localScale;
            animScale.x = -0.00089301f;
            thisAnimTrans.localScale = animScale;
        }
        par.emissionRate = 40f;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        // These stops only work because the attacks were started with StartCoroutine by string
        // name.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Rush");
        rushAtk = false;
        // Same guarded despawn as the end of Rush, needed here because stopping Rush skips its own
        // cleanup.
        if (dashEfxInstance != null)
        {
            if (dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
        }
        StopCoroutine("Catch");
        // Layer 14 is set only after 0.8 s, so for that time the enemy stays on its previous
        // layer.
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Thrown variant of the surviving knockdown: the same setup as ApplyDamageFall, but it keeps
    /// the current facing and emits no particles.
    /// </summary>
    public virtual IEnumerator FallThrow()
    {
        if (jumpAtk) jumpAtk = false;
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
        f = UnityEngine.Random.Range(0, 3);
        // Grounded: rolls 0 and 1 give 3 bounces and roll 2 gives 2, about a two-in-three chance
        // of 3. Airborne always gives 2.
        if (isGround)
        {
            if (f == 0) fallCount = 3;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        if (isGround == false)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 2;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeed();
        if (isGround == false) jumpAir = true;
        fallAnim = true;
        // Only fallX's sign follows the target side here; the animation scale is left unchanged.
        if (thisAnimTrans.position.x >= targetTrans.position.x)
        {
            fallX = fallSpeedx;
        }
        else
        {
            fallX = -fallSpeedx;
        }
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Rush");
        rushAtk = false;
        if (dashEfxInstance != null)
        {
            if (dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
        }
        StopCoroutine("Catch");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Fatal thrown knockdown: fallDead is set instead of fallAlive. The horizontal and depth
    /// speeds depend on behead. It otherwise matches FallThrow's bounce roll and cancels attacks
    /// the same way.
    /// </summary>
    public virtual IEnumerator FallThrowDead()
    {
        if (jumpAtk) jumpAtk = false;
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;
        // With behead the body flies faster, 0.3 to 0.32, and drifts in depth by up to ±0.05.
        // Without it, depth speed is zeroed so Fall moves only in x and y.
        if (behead)
        {
            fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
            fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
        }
        else
        {
            fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
            fallSpeedz = 0;
        }
        f = UnityEngine.Random.Range(0, 3);
        if (isGround)
        {
            if (f == 0) fallCount = 3;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        if (isGround == false)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 2;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeed();
        if (isGround == false) jumpAir = true;
        fallAnim = true;
        if (thisAnimTrans.position.x >= targetTrans.position.x)
        {
            fallX = fallSpeedx;
        }
        else
        {
            fallX = -fallSpeedx;
        }
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Rush");
        rushAtk = false;
        if (dashEfxInstance != null)
        {
            if (dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
        }
        StopCoroutine("Catch");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Runs one step of knockdown motion, scaled by Time.deltaTime, so it has to be started once
    /// per frame while fall is true. When grounded with no bounces left it plays the landing,
    /// starts AllowAtk and waits 0.1 s before moving.
    /// </summary>
    public virtual IEnumerator Fall()
    {
        gravity = 9;
        // Landing with bounces remaining sets fallCounting and jump; how fallCount is decremented
        // is left to the code that reads these flags.
        if (isGround && fallCount > 0) fallCounting = true;
        if (isGround && fallCount > 0) jump = true;
        // fallAnim picks Fall01, otherwise Fall02. Every knockdown routine sets fallAnim true.
        if (fallAnim) thisAnim.Play("Fall01", PlayMode.StopAll);
        if (fallAnim == false) thisAnim.Play("Fall02", PlayMode.StopAll);
        // Final landing: fallAlive is cleared here, so a surviving knockdown only becomes
        // recoverable through AllowAtk.
        if (isGround && fallCount == 0)
        {
            AudioController.Play("FallDown");
            thisAnim.Play("FallDown", PlayMode.StopAll);
            fallAlive = false;
            StartCoroutine("AllowAtk");
            yield return new WaitForSeconds(0.1f);
        }
        fallMove.x = fallX;
        fallMove.y = verticalSpeed;
        fallMove.z = fallSpeedz;
        // Translate moves in the transform's local space. Example: fallX 0.2, verticalSpeed -1,
        // fallSpeedz 0 and deltaTime 0.02 move it (0.004, -0.02, 0).
        thisTransform.Translate(fallMove * Time.deltaTime);
    }

    /// <summary>
    /// Recovery after landing: waits 1.16 s, then counterattacks with FallDownRush if the target is
    /// within 0.15, otherwise plays the buffer clip. After another 0.2 s it hands control back by
    /// clearing fall, enabling ai and restoring layer 9.
    /// </summary>
    public virtual IEnumerator AllowAtk()
    {
        yield return new WaitForSeconds(1.16f);
        // Exactly 0.15 counts as close, because only a greater distance plays FallDownBuffer.
        if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0.15f)
        {
            thisAnim.Play("FallDownBuffer");
        }
        else
        {
            FallDownRush();
        }
        yield return new WaitForSeconds(0.2f);
        fall = false;
        ai = true;
        gameObject.layer = 9;
    }

    /// <summary>
    /// Fatal knockdown from a damaging hit: the layer changes to 28 at once, before any other step,
    /// and to 14 after 0.8 s. Otherwise it combines FallThrowDead's speeds and bounce roll with
    /// ApplyDamageFall's facing flip and particle burst.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDead(float damage)
    {
        gameObject.layer = 28;
        if (jumpAtk) jumpAtk = false;
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;
        if (behead)
        {
            fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
            fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
        }
        else
        {
            fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
            fallSpeedz = 0;
        }
        f = UnityEngine.Random.Range(0, 3);
        // Same bounce roll as FallThrow: grounded gives 3 bounces with about a two-in-three
        // chance, otherwise 2; airborne always gives 2.
        if (isGround)
        {
            if (f == 0) fallCount = 3;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        if (isGround == false)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 2;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeed();
        if (isGround == false) jumpAir = true;
        fallAnim = true;
        // Faces away from the target the same way as ApplyDamageFall, so the corpse flies to +x
        // when it is at or right of the target.
        if (thisAnimTrans.position.x >= targetTrans.position.x)
        {
            fallX = fallSpeedx;
            Vector3 animScale = thisAnimTrans.localScale;
            animScale.x = 0.00089301f;
            thisAnimTrans.localScale = animScale;
        }
        else
        {
            fallX = -fallSpeedx;
            Vector3 animScale = thisAnimTrans.localScale;
            animScale.x = -0.00089301f;
            thisAnimTrans.localScale = animScale;
        }
        par.emissionRate = 40f;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Rush");
        rushAtk = false;
        if (dashEfxInstance != null)
        {
            if (dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
        }
        StopCoroutine("Catch");
        // The layer moves from 28 to 14 after 0.8 s unless this coroutine is stopped first.
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }
}
