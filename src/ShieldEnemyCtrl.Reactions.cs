/*
 * Reactions of the shield enemy to being thrown, killed, frozen, burned, dodged or angered, plus
 * its roar timer, shield shattering, run smoke and landing. Most of it runs as coroutines that are
 * started and stopped by their string names, so a renamed method will silently stop matching those
 * calls. The parts share flags on this class: firstFreeze links Freeze to IceHurt, burn and burn02
 * exclude each other, and defenseMode, fall and isAttack pick or block animations. Visual effects
 * come from PoolManager pools and are despawned on timers or left to the spawned object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

public partial class ShieldEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Pins the enemy beside the thrower's target, holds it there for 0.19 s, then flips its facing
    /// and applies the throw damage. The side comes from the sign of
    /// shareAttr.thisAnimTrans.localScale.x, and zero counts as positive. For example, at +1 the
    /// enemy is placed 0.01 left of and 0.08 above targetTrans, faces with x = -0.000992 during the
    /// hold, then ends at +0.000992.
    /// </summary>
    public virtual IEnumerator ThrowBody(int damege)
    {
        // Only coroutines started by these same string names are stopped, so no attack or throw
        // can move or animate the enemy during the hold.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");

        thisAnim.Play("Fall01");
        // Gravity stays off for the whole 0.19 s hold so the pinned offset above the target is
        // kept, and it is switched back on just before the flip.
        useGrav = false;

        if (shareAttr.thisAnimTrans.localScale.x >= 0)
        {
            thisTransform.position = targetTrans.position + new Vector3(-0.01f, 0.08f, 0);
            Vector3 scale = thisAnimTrans.localScale;
            scale.x = -0.000992f;
            thisAnimTrans.localScale = scale;
            yield return new WaitForSeconds(0.19f);
            useGrav = true;
            scale = thisAnimTrans.localScale;
            scale.x = 0.000992f;
            thisAnimTrans.localScale = scale;

            // Damage is applied only after the hold and the facing flip, so it lands once the body
            // is already turned.
            ProcessHpFallThrow(damege);
        }
        else
        {
            thisTransform.position = targetTrans.position + new Vector3(0.01f, 0.08f, 0);
            Vector3 scale = thisAnimTrans.localScale;
            scale.x = 0.000992f;
            thisAnimTrans.localScale = scale;
            yield return new WaitForSeconds(0.19f);
            useGrav = true;
            scale = thisAnimTrans.localScale;
            scale.x = -0.000992f;
            thisAnimTrans.localScale = scale;

            ProcessHpFallThrow(damege);
        }
    }


    /// <summary>
    /// Death sequence: blinks the renderer with gaps that shrink from 0.11 s to a steady 0.03 s,
    /// about 0.89 s in all, then despawns the enemy and spawns smoke and one pickup. The last
    /// toggle leaves the renderer enabled, so the object goes back to the pool visible.
    /// </summary>
    public virtual IEnumerator Twink()
    {
        animRender.enabled = false;
        yield return new WaitForSeconds(0.11f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.093f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.08f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.07f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.06f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.05f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.04f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        // No yield follows this despawn, so the rest of the method still runs in the same step and
        // reads the enemy's last position for the smoke and the drops.
        PoolManager.Pools["Enemy"].Despawn(thisTransform);
        spawnShadow.DeSpawn();
        deadSmokeInstance =
            PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab,
                thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
        // The smoke instance is handed back to the pool after 1 second.
        PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);

        // The integer Range excludes 6, so f is 0 to 5: food on 0 (1 in 6), bijou on 1 (1 in 6),
        // coin otherwise (4 in 6). Every death spawns exactly one of the three.
        int f = UnityEngine.Random.Range(0, 6);

        if (f == 0)
            foodInstance =
                PoolManager.Pools["PublicPool"].Spawn(foodPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        else if (f == 1)
            bijouInstance =
                PoolManager.Pools["PublicPool"].Spawn(bijouPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

        else
            coinInstance =
                PoolManager.Pools["PublicPool"].Spawn(coinPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

        if (gameLogic.canDropWeapons)
        {
            // About 5 percent of deaths drop a weapon while drops are enabled. The weapon matches
            // the index of this enemy's weapon.
            float fl = UnityEngine.Random.value;
            if (fl > 0.95f)
            {
                // The weapon comes from PrePool, not PublicPool, and no despawn is scheduled for
                // it here.
                weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab,
                    new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z),
                    Quaternion.Euler(0, 0, 0));
                // DontRequireReceiver means nothing is reported if no component on the spawned
                // item handles SetWeaponsIndex.
                weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Freezes the enemy for 6 s. It clears both burn states, restores the colour, stops attacks,
    /// and plays one of two freeze clips, using the _Def variant while defenseMode is set. It then
    /// spawns the ice effect. Range(1, 3) yields 1 or 2, so each clip has even odds.
    /// </summary>
    public virtual IEnumerator Freeze()
    {
        // Stopping before starting restarts the 0.25 s window on a repeat freeze, so an older copy
        // cannot clear firstFreeze early.
        StopCoroutine("FirstFreeze");
        StartCoroutine("FirstFreeze");
        burn = false;
        burn02 = false;
        modifyColor.ColorRecover();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");

        int f = UnityEngine.Random.Range(1, 3);

        if (defenseMode)
        {
            if (f == 1)
                thisAnim.Play("Freeze01_Def");
            else
                thisAnim.Play("Freeze02_Def");
        }
        else
        {
            if (f == 1)
                thisAnim.Play("Freeze01");
            else
                thisAnim.Play("Freeze02");
        }

        // Only the newest ice instance is kept, and FreezeBreak and IceHurt send Break to whatever
        // this field holds.
        iceFreezeInstance =
            PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab,
                thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));

        // When the 6 s end normally, all four clip names are stopped because which one was picked
        // is not stored. If Freeze is stopped early, these lines never run, so the callers that
        // stop it send Break themselves.
        yield return new WaitForSeconds(6);
        thisAnim.Stop("Freeze01_Def");
        thisAnim.Stop("Freeze02_Def");
        thisAnim.Stop("Freeze01");
        thisAnim.Stop("Freeze02");
        iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Keeps firstFreeze true for the first 0.25 s of a freeze. IceHurt reads it to let hits in
    /// that window deal damage without shattering the ice.
    /// </summary>
    public virtual IEnumerator FirstFreeze()
    {
        firstFreeze = true;
        yield return new WaitForSeconds(0.25f);
        firstFreeze = false;
    }

    /// <summary>
    /// Ends a freeze early, but only while one of the four freeze clips is playing. Stopping the
    /// Freeze coroutine cancels its 6 s ending, so Break has to be sent here instead.
    /// </summary>
    public virtual void FreezeBreak()
    {
        if (thisAnim.IsPlaying("Freeze01") ||
            thisAnim.IsPlaying("Freeze02") ||
            thisAnim.IsPlaying("Freeze01_Def") ||
            thisAnim.IsPlaying("Freeze02_Def"))
        {
            StopCoroutine("Freeze");
            iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Routes an ice hit. Freezing can only happen when the enemy is grounded and neither falling,
    /// fall-dead nor fall-alive; every other case breaks any freeze and uses ProcessHpAir.
    /// </summary>
    public virtual void IceHurt(int damage)
    {
        // Any running throw is cancelled on every ice hit, whichever branch follows.
        StopCoroutine("Throw");
        if (!fallAlive)
        {
            if (!fallDead)
            {
                if (!fall)
                {
                    if (isGround)
                    {
                        if (thisAnim.IsPlaying("Freeze01") ||
                            thisAnim.IsPlaying("Freeze02") ||
                            thisAnim.IsPlaying("Freeze01_Def") ||
                            thisAnim.IsPlaying("Freeze02_Def"))
                        {
                            // Hits within 0.25 s of a freeze, including later hits of the same
                            // attack that froze it, go through ProcessHpFreeze and leave the ice
                            // intact. Hits after that shatter it.
                            if (firstFreeze)
                                StartCoroutine("ProcessHpFreeze", damage);
                            else
                            {
                                StopCoroutine("Freeze");
                                thisAnim.Stop("Freeze01_Def");
                                thisAnim.Stop("Freeze02_Def");
                                thisAnim.Stop("Freeze01");
                                thisAnim.Stop("Freeze02");
                                iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
                                // The freeze is fully torn down first, with coroutine, clips and
                                // ice all stopped, so ProcessHpAir starts from an unfrozen state.
                                StartCoroutine("ProcessHpAir", damage);
                            }
                        }
                        else
                        {
                            FreezeBreak();

                            float f = UnityEngine.Random.value;

                            // Random.value at or below 0.9 means about 9 in 10 grounded ice hits
                            // only deal damage. For example, 0.93 freezes the enemy and 0.4 does
                            // not.
                            if (f <= 0.9f)
                            {
                                StartCoroutine("ProcessHpAir", damage);
                            }
                            else
                            {
                                StartCoroutine("Freeze");
                            }
                        }
                    }
                    else
                    {
                        FreezeBreak();
                        StartCoroutine("ProcessHpAir", damage);
                    }
                }
                else
                {
                    FreezeBreak();
                    StartCoroutine("ProcessHpAir", damage);
                }
            }
            else
            {
                FreezeBreak();
                StartCoroutine("ProcessHpAir", damage);
            }
        }
        else
        {
            FreezeBreak();
            StartCoroutine("ProcessHpAir", damage);
        }
    }

    /// <summary>
    /// Starts the plain burn. It resets burnTime to 0 and replaces burnDur, so a repeat burn
    /// restarts the timer rather than adding to it. It also turns burn02 off, which keeps the two
    /// burn states exclusive.
    /// </summary>
    public virtual void Burn(float dur)
    {
        electricRender.enabled = false;
        burn02 = false;
        burnTime = 0;
        burnDur = dur;
        burn = true;
        modifyColor.BurnColor();
    }

    /// <summary>
    /// Same as Burn, but it shows the electric renderer and sets burn02 in place of burn.
    /// </summary>
    public virtual void Burn02(float dur)
    {
        electricRender.enabled = true;
        burn = false;
        burnTime = 0;
        burnDur = dur;
        burn02 = true;
        modifyColor.BurnColor();
    }

    /// <summary>
    /// Shows a question popup as a child of the enemy, 0.15 up and 0.07 toward the side given by
    /// the sign of the facing, at 1.3 scale, for 1 s. When the facing scale is exactly 0, nothing
    /// is spawned.
    /// </summary>
    public virtual void Query()
    {
        if (thisAnimTrans.localScale.x > 0)
        {
            var instance = PoolManager.Pools["PublicPool"].Spawn(queryPrefab,
                thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            instance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            // The pool's group is passed with the timed despawn because the popup was spawned as a
            // child of this enemy.
            PoolManager.Pools["PublicPool"].Despawn(instance, 1f, PoolManager.Pools["PublicPool"].group);
        }
        else if (thisAnimTrans.localScale.x < 0)
        {
            var instance = PoolManager.Pools["PublicPool"].Spawn(queryPrefab,
                thisTransform.position + new Vector3(-0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            instance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            PoolManager.Pools["PublicPool"].Despawn(instance, 1f, PoolManager.Pools["PublicPool"].group);
        }
    }

    /// <summary>
    /// After 0.4 s the enemy reacts to a dodge with either a question popup (Random.value above
    /// 0.5) or an angry popup, at even odds.
    /// </summary>
    public virtual IEnumerator DodgeFace()
    {
        yield return new WaitForSeconds(0.4f);
        float f = UnityEngine.Random.value;
        if (f > 0.5f)
            Query();
        else
            Angry();
    }


    /// <summary>
    /// Like Query, but offset 0.02 to the side opposite the facing sign. When facing negative it
    /// mirrors the popup with x scale -1.3.
    /// </summary>
    public virtual void Angry()
    {
        if (thisAnimTrans.localScale.x > 0)
        {
            var instance = PoolManager.Pools["PublicPool"].Spawn(angryPrefab,
                thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            instance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            PoolManager.Pools["PublicPool"].Despawn(instance, 1f, PoolManager.Pools["PublicPool"].group);
        }
        else if (thisAnimTrans.localScale.x < 0)
        {
            var instance = PoolManager.Pools["PublicPool"].Spawn(angryPrefab,
                thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            instance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
            PoolManager.Pools["PublicPool"].Despawn(instance, 1f, PoolManager.Pools["PublicPool"].group);
        }
    }

    /// <summary>
    /// Four anger bursts 0.22 s apart, spanning 0.66 s. The side is checked again before each
    /// burst, so turning mid-sequence moves the later bursts. A burst is skipped while the facing
    /// scale is 0.
    /// </summary>
    public virtual IEnumerator AngerEfx()
    {
        if (thisAnimTrans.localScale.x > 0)
            SpawnAngerEfxR();
        else if (thisAnimTrans.localScale.x < 0)
            SpawnAngerEfxL();
        yield return new WaitForSeconds(0.22f);
        if (thisAnimTrans.localScale.x > 0)
            SpawnAngerEfxR();
        else if (thisAnimTrans.localScale.x < 0)
            SpawnAngerEfxL();
        yield return new WaitForSeconds(0.22f);
        if (thisAnimTrans.localScale.x > 0)
            SpawnAngerEfxR();
        else if (thisAnimTrans.localScale.x < 0)
            SpawnAngerEfxL();
        yield return new WaitForSeconds(0.22f);
        if (thisAnimTrans.localScale.x > 0)
            SpawnAngerEfxR();
        else if (thisAnimTrans.localScale.x < 0)
            SpawnAngerEfxL();
    }

    /// <summary>
    /// Spawns one anger mark on the right, 0.015 across and 0.09 up, tilted 35 degrees and rolled
    /// by a random angle. It lives 0.53 s, longer than the 0.22 s spacing, so up to three marks
    /// from AngerEfx are visible at once.
    /// </summary>
    public virtual void SpawnAngerEfxR()
    {
        var instance = PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,
            thisTransform.position + new Vector3(0.015f, 0.09f, 0.03f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(-37, -70)),
            thisTransform);
        Vector3 scale = instance.localScale;
        scale.x = 1;
        instance.localScale = scale;
        PoolManager.Pools["PublicPool"].Despawn(instance, 0.53f, PoolManager.Pools["PublicPool"].group);
    }

    /// <summary>
    /// Mirror of SpawnAngerEfxR: negative x offset, positive roll range and x scale -1.
    /// </summary>
    public virtual void SpawnAngerEfxL()
    {
        var instance = PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,
            thisTransform.position + new Vector3(-0.015f, 0.09f, 0.03f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(37, 70)),
            thisTransform);
        Vector3 scale = instance.localScale;
        scale.x = -1;
        instance.localScale = scale;
        PoolManager.Pools["PublicPool"].Despawn(instance, 0.53f, PoolManager.Pools["PublicPool"].group);
    }

    /// <summary>
    /// Call once per frame. roarTime grows only while the enemy is neither falling nor attacking.
    /// The threshold is drawn again on every call from the integer Range(10, 15), which gives 10 to
    /// 14, so a roar check always fires by 14 s and may fire from 10 s.
    /// </summary>
    public virtual void DoRoar()
    {
        if (!fall && !isAttack)
            roarTime += Time.deltaTime;
        if (!(roarTime < UnityEngine.Random.Range(10, 15)))
        {
            roarTime = 0;
            // Every time the threshold is reached, the timer resets and gameLogic is told, but
            // only 1 in 5 of these checks (f below 0.2) actually starts Roar.
            gameLogic.EnemyRoarRecover();
            float f = UnityEngine.Random.value;

            if (f < 0.2f)
                StartCoroutine("Roar");
        }
    }

    /// <summary>
    /// Restarts the roar count from zero, so the next check is again 10 to 14 s of idle time away.
    /// </summary>
    public virtual void RoarRecover()
    {
        roarTime = 0;
    }

    /// <summary>
    /// Plays the roar clip and, 0.37 s later, the anger bursts. isAttack and fall are checked only
    /// at the start, so state changes during the wait do not cancel the bursts.
    /// </summary>
    public virtual IEnumerator Roar()
    {
        if (!isAttack)
        {
            if (!fall)
            {
                if (defenseMode)
                {
                    thisAnim.Play("Roar_Def");
                }
                else
                {
                    thisAnim.Play("Roar");
                }
                yield return new WaitForSeconds(0.37f);
                StartCoroutine("AngerEfx");
            }
        }
    }

    /// <summary>
    /// Plays the laugh clip, picking the _Def variant in defense mode, and only while neither
    /// attacking nor falling. It adds no effects.
    /// </summary>
    public virtual void Laugh()
    {
        if (!isAttack)
        {
            if (!fall)
            {
                if (defenseMode)
                {
                    thisAnim.Play("Laugh_Def");
                }
                else
                {
                    thisAnim.Play("Laugh");
                }
            }
        }
    }


    /// <summary>
    /// Drops the shield. defenseMode is cleared first, so later Freeze, Roar and Laugh calls pick
    /// the clips without _Def. It then scatters 11 pieces: 6 at once and 5 more after 0.05 s. Each
    /// piece is placed within 0.03 across and 0.1 to 0.3 above the enemy.
    /// </summary>
    public virtual IEnumerator ShieldBreak()
    {
        defenseMode = false;
        // Each spawn overwrites shieldPieceInstance, so the field ends up holding only the last
        // piece, and no piece is despawned here.
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));

        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.05f);

        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
        shieldPieceInstance = PoolManager.Pools["GamePool"].Spawn(shieldPiecePrefab,
            new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.03f, 0.03f),
                thisTransform.position.y + UnityEngine.Random.Range(0.1f, 0.3f),
                thisTransform.position.z),
            Quaternion.Euler(0, 0, 0));
    }


    /// <summary>
    /// Kicks up three smoke puffs at the enemy's feet, sized 0.28 first and then 0.25 and 0.15
    /// after 0.03 s. Positive facing nudges them up to 0.01 left and sends MoveL; any other facing,
    /// zero included, nudges them right and sends MoveR.
    /// </summary>
    public virtual IEnumerator RunSmoke()
    {
        if (thisAnimTrans.localScale.x > 0)
        {
            runSmokeInstance =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, -0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance.localScale = new Vector3(0.28f, 0.28f, 0.28f);
            runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(0.03f);
            runSmokeInstance02 =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, -0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance02.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);

            runSmokeInstance03 =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, -0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            runSmokeInstance =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, 0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance.localScale = new Vector3(0.28f, 0.28f, 0.28f);
            runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(0.03f);
            runSmokeInstance02 =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, 0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance02.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);

            runSmokeInstance03 =
                PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,
                    thisTransform.position + new Vector3(UnityEngine.Random.Range(0, 0.01f),
                        UnityEngine.Random.Range(-0.04f, -0.02f), UnityEngine.Random.Range(0.07f, 0.09f)),
                    Quaternion.Euler(35, 0, 0));
            runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Snaps the enemy's height to groundHeight and marks it grounded, which IceHurt requires
    /// before an ice hit can freeze.
    /// </summary>
    public virtual void IsGround()
    {
        Vector3 position = thisTransform.position;
        position.y = groundHeight;
        thisTransform.position = position;

        isGround = true;
    }

    /// <summary>
    /// Only raises the startHurt flag.
    /// </summary>
    public virtual void StartHurt()
    {
        startHurt = true;
    }

    public virtual void Main()
    {
    }

}
