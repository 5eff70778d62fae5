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
    /// Any running attack or throw is stopped first, so it cannot move the body during the throw.
    /// </summary>
    public virtual IEnumerator ThrowBody(int damege)
    {
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");

        thisAnim.Play("Fall01");
        useGrav = false;

        // The enemy is placed just behind and 0.08 above the target, facing the opposite way.
        // After 0.19 s it is flipped back and gravity is restored before damage is applied.
        if (shareAttr.thisAnimTrans.localScale.x >= 0)
        {
            thisTransform.position = targetTrans.position + new Vector3(-0.01f, 0.08f, 0);
            Vector3 scale = thisAnimTrans.localScale;
            // 0.000992 is the sprite's normal x scale, so only the sign changes here.
            scale.x = -0.000992f;
            thisAnimTrans.localScale = scale;
            yield return new WaitForSeconds(0.19f);
            useGrav = true;
            scale = thisAnimTrans.localScale;
            scale.x = 0.000992f;
            thisAnimTrans.localScale = scale;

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
    /// A flicker that speeds up from 0.11 s to a steady 0.03 s and ends with the renderer on, just
    /// before the enemy is despawned.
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
        // The enemy and its shadow are despawned before the drops are spawned. The drops still use
        // thisTransform.position, which stays readable after the despawn.
        PoolManager.Pools["Enemy"].Despawn(thisTransform);
        spawnShadow.DeSpawn();
        deadSmokeInstance =
            PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab,
                thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
        // The death smoke returns to the pool after 1 s.
        PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);

        // Six outcomes: food on 0 and a gem on 1, each 1/6. Coins cover the other 4/6.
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
            // Random.value can reach 1.0, so about 95 percent of deaths drop a weapon while drops
            // are enabled. The weapon matches the index of this enemy's weapon.
            float fl = UnityEngine.Random.value;
            if (fl <= 0.95f)
            {
                weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab,
                    new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z),
                    Quaternion.Euler(0, 0, 0));
                weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual IEnumerator Freeze()
    {
        // FirstFreeze is restarted so that every new freeze opens a fresh 0.25 s window.
        StopCoroutine("FirstFreeze");
        StartCoroutine("FirstFreeze");
        // Freezing ends both burn states and restores the tint, so the ice look does not mix with
        // the burn colour.
        burn = false;
        burn02 = false;
        modifyColor.ColorRecover();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");

        // The int range excludes 3, so f is 1 or 2 and the two freeze poses are equally likely.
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

        iceFreezeInstance =
            PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab,
                thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));

        // The freeze lasts 6 s unless FreezeBreak or IceHurt stops this coroutine first. Those
        // paths send Break to the ice themselves.
        yield return new WaitForSeconds(6);
        thisAnim.Stop("Freeze01_Def");
        thisAnim.Stop("Freeze02_Def");
        thisAnim.Stop("Freeze01");
        thisAnim.Stop("Freeze02");
        iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
    }


    public virtual IEnumerator FirstFreeze()
    {
        firstFreeze = true;
        yield return new WaitForSeconds(0.25f);
        firstFreeze = false;
    }

    public virtual void FreezeBreak()
    {
        if (thisAnim.IsPlaying("Freeze01") ||
            thisAnim.IsPlaying("Freeze02") ||
            thisAnim.IsPlaying("Freeze01_Def") ||
            thisAnim.IsPlaying("Freeze02_Def"))
        {
            // The coroutine is stopped by name, so Freeze must have been started by name for this
            // to cancel it.
            StopCoroutine("Freeze");
            iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void IceHurt(int damage)
    {
        StopCoroutine("Throw");
        // In every state except on the ground and not falling, any active freeze is broken and the
        // hit is handled as a normal hurt.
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
                            // Within the first 0.25 s of a freeze, a hit only takes damage through
                            // ProcessHpFreeze and the freeze stays. Later hits shatter the ice and
                            // use the normal air-hurt path.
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
                                StartCoroutine("ProcessHpAir", damage);
                            }
                        }
                        else
                        {
                            // An ice hit on a standing enemy that is not frozen freezes it in
                            // about 1 of 10 cases, since Random.value is in [0,1] and values up to
                            // 0.9 hurt instead.
                            FreezeBreak();

                            float f = UnityEngine.Random.value;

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

    public virtual void Burn(float dur)
    {
        // The two burn modes cancel each other. Burn02 also shows the electric renderer. Both
        // reset burnTime, so a new burn restarts the timer.
        electricRender.enabled = false;
        burn02 = false;
        burnTime = 0;
        burnDur = dur;
        burn = true;
        modifyColor.BurnColor();
    }

    public virtual void Burn02(float dur)
    {
        electricRender.enabled = true;
        burn = false;
        burnTime = 0;
        burnDur = dur;
        burn02 = true;
        modifyColor.BurnColor();
    }

    public virtual void Query()
    {
        // No face is spawned when the x scale is exactly 0. The icon is offset to the side the
        // enemy faces and is parented to it, so it follows the enemy.
        if (thisAnimTrans.localScale.x > 0)
        {
            var instance = PoolManager.Pools["PublicPool"].Spawn(queryPrefab,
                thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            instance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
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

    public virtual IEnumerator DodgeFace()
    {
        // After a 0.4 s delay, it shows a puzzled or an angry face with equal odds.
        yield return new WaitForSeconds(0.4f);
        float f = UnityEngine.Random.value;
        if (f > 0.5f)
            Query();
        else
            Angry();
    }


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
            // The angry icon is mirrored when the enemy faces left.
            instance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
            PoolManager.Pools["PublicPool"].Despawn(instance, 1f, PoolManager.Pools["PublicPool"].group);
        }
    }

    /// <summary>
    /// Four anger puffs 0.22 s apart. The facing is checked again before each one, so a turn
    /// mid-roar is followed.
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

    public virtual void SpawnAngerEfxR()
    {
        // The tilt is random within 37 to 70 degrees and mirrored per side. Each puff returns to
        // the pool after 0.53 s.
        var instance = PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,
            thisTransform.position + new Vector3(0.015f, 0.09f, 0.03f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(-37, -70)),
            thisTransform);
        Vector3 scale = instance.localScale;
        scale.x = 1;
        instance.localScale = scale;
        PoolManager.Pools["PublicPool"].Despawn(instance, 0.53f, PoolManager.Pools["PublicPool"].group);
    }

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

    public virtual void DoRoar()
    {
        // Time only builds up while the enemy is neither falling nor attacking. The check below
        // still runs in those states.
        if (!fall && !isAttack)
            roarTime += Time.deltaTime;
        // The threshold is rolled again on every call, as an int from 10 to 14, so the actual wait
        // varies around that span.
        if (!(roarTime < UnityEngine.Random.Range(10, 15)))
        {
            roarTime = 0;
            // Each time the threshold is passed, the shared roar timers are reset, and only 1 in 5
            // of those times plays a roar.
            gameLogic.EnemyRoarRecover();
            float f = UnityEngine.Random.value;

            if (f < 0.2f)
                StartCoroutine("Roar");
        }
    }

    public virtual void RoarRecover()
    {
        roarTime = 0;
    }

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
                // The anger effects start 0.37 s into the roar animation.
                yield return new WaitForSeconds(0.37f);
                StartCoroutine("AngerEfx");
            }
        }
    }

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
    /// Defense mode ends before the pieces spawn. Six pieces are spawned, then five more after 0.05
    /// s, each placed at random within ±0.03 in x and 0.1 to 0.3 above the enemy.
    /// </summary>
    public virtual IEnumerator ShieldBreak()
    {
        defenseMode = false;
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


    public virtual IEnumerator RunSmoke()
    {
        // Dust is thrown behind the direction of facing. The scales 0.28, 0.25 and 0.15 make the
        // puffs shrink in size, and the last two appear 0.03 s after the first.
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
    /// The enemy is snapped to groundHeight so that landing leaves no gap or overlap.
    /// </summary>
    public virtual void IsGround()
    {
        Vector3 position = thisTransform.position;
        position.y = groundHeight;
        thisTransform.position = position;

        isGround = true;
    }

    public virtual void StartHurt()
    {
        startHurt = true;
    }

    public virtual void Main()
    {
    }

    [Serializable]
    internal sealed class akj : GenericGenerator<object>
    {
        internal ShieldEnemyCtrl owner;

        public akj(ShieldEnemyCtrl self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new akk(owner);
        }

        [Serializable]
        internal sealed class akk : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal ShieldEnemyCtrl owner;

            public akk(ShieldEnemyCtrl self_)
            {
                owner = self_;
            }

            public override bool MoveNext()
            {
                // State 1 means finished. State 2 is reached after the one yield and only lowers
                // jumpSpeed2 before ending.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.jumpSpeed2 = 1.3f;
                        break;
                    default:
                        // The jump is skipped while falling or while a JumpBuffter animation
                        // plays. In that case the generator ends without yielding.
                        if (!owner.fall && !owner.thisAnim.IsPlaying("JumpBuffter") && !owner.thisAnim.IsPlaying("JumpBuffter_Def"))
                        {
                            owner.StopCoroutine("Attack01");
                            owner.StopCoroutine("Attack02");
                            owner.StopCoroutine("Attack03");
                            owner.StopCoroutine("Throw");
                            // No sideways motion and a pull back along z. The animation speed and
                            // jumpSpeed2 both use 1.3, and jumpSpeed2 is set to 0.8 only until the
                            // next step.
                            owner.JumpMoveX(0);
                            owner.JumpMoveZ(-1f);
                            owner.thisAnim["Jump"].speed = 1.3f;
                            owner.thisAnim.Play("Jump");
                            owner.jumpSpeed2 = 0.8f;
                            owner.gravity = 4.5f;
                            owner.jumpAir = true;

                            // Yields once so that jumpSpeed2 is raised to 1.3 on the following
                            // step, one frame after the jump starts.
                            return YieldDefault(2);
                        }
                        break;
                }

                // Marks the generator as finished so further MoveNext calls return false through
                // case 1.
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class ald : GenericGenerator<WaitForSeconds>
    {
        internal ShieldEnemyCtrl owner;

        public ald(ShieldEnemyCtrl self_)
        {
            owner = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ale(owner);
        }

        [Serializable]
        internal sealed class ale : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal ShieldEnemyCtrl owner;

            public ale(ShieldEnemyCtrl self_)
            {
                owner = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Layer 14 is set only after the 0.8 second wait, so the layer change
                        // trails the start of the fall.
                        owner.gameObject.layer = 14;
                        YieldDefault(1);
                        return false;
                }

                // Starts a fall. fallCount and testTime are reset first so values from an earlier
                // fall cannot carry over.
                owner.fallCount = 0;
                owner.testTime = 0;
                owner.ai = false;
                owner.fallDead = false;
                owner.fallAlive = true;
                owner.fall = true;
                owner.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);

                // Random.Range with ints excludes the upper bound, so f is 0, 1 or 2, giving one
                // of three bounce counts per branch.
                owner.f = UnityEngine.Random.Range(0, 3);

                // On the ground the fall bounces 3 to 5 times. In the air the two checks below
                // give 2 or 3, with 2 twice as likely.
                if (owner.isGround)
                {
                    if (owner.f == 0)
                        owner.fallCount = 5;
                    if (owner.f == 1)
                        owner.fallCount = 3;
                    if (owner.f == 2)
                        owner.fallCount = 4;
                }

                if (!owner.isGround)
                {
                    if (owner.f == 0)
                        owner.fallCount = 2;
                    if (owner.f == 1)
                        owner.fallCount = 3;
                    if (owner.f == 2)
                        owner.fallCount = 2;
                }

                owner.FirstJumpSpeed();
                if (!owner.isGround)
                    owner.jumpAir = true;

                owner.fallAnim = true;

                // The body is pushed away from the target. If this body is left of the target,
                // fallX is positive and it slides right.
                if (owner.thisAnimTrans.position.x < owner.targetTrans.position.x)
                    owner.fallX = owner.fallSpeedx;
                else
                    owner.fallX = -owner.fallSpeedx;

                if (owner.thisAnim.IsPlaying("Defense"))
                    owner.thisAnim.Stop("Defense");

                if (owner.thisAnim.IsPlaying("Hurt01"))
                    owner.thisAnim.Stop("Hurt01");
                if (owner.thisAnim.IsPlaying("Jump"))
                    owner.thisAnim.Stop("Jump");
                if (owner.thisAnim.IsPlaying("JumpBuffter"))
                    owner.thisAnim.Stop("JumpBuffter");
                // Only the JumpBuffter_Def check opens the else chain. When JumpBuffter_Def is not
                // playing, at most one of Hurt02 to Hurt04 is stopped, the first one found
                // playing.
                if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
                    owner.thisAnim.Stop("JumpBuffter_Def");
                else if (owner.thisAnim.IsPlaying("Hurt02")) owner.thisAnim.Stop("Hurt02");
                else if (owner.thisAnim.IsPlaying("Hurt03")) owner.thisAnim.Stop("Hurt03");
                else if (owner.thisAnim.IsPlaying("Hurt04")) owner.thisAnim.Stop("Hurt04");
                if (owner.thisAnim.IsPlaying("HurtR"))
                    owner.thisAnim.Stop("HurtR");

                // The particle emitter is restarted with a fresh random start size for each fall.
                owner.par.emissionRate = 40;
                owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
                owner.par.Play();

                // Attack and throw coroutines are stopped last, after the fall flags are set.
                owner.StopCoroutine("Attack01");
                owner.StopCoroutine("Attack02");
                owner.StopCoroutine("Attack03");
                owner.StopCoroutine("Throw");

                // Yields a 0.8 second wait and records state 2; the next step only moves the
                // object to layer 14 and then finishes.
                return Yield(2, new WaitForSeconds(0.8f));
            }
        }
    }

    [Serializable]
    internal sealed partial class alf : GenericGenerator<WaitForSeconds>
    {
        internal float damage;

        internal ShieldEnemyCtrl owner;

        public alf(float damage, ShieldEnemyCtrl self_)
        {
            this.damage = damage;
            owner = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new alg(damage, owner);
        }

        [Serializable]
        internal sealed partial class alg : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Holds the damage passed to the outer generator. The value is kept as a float.
            /// </summary>
            internal float ged;

            internal ShieldEnemyCtrl gee;

            public alg(float damage, ShieldEnemyCtrl self_)
            {
                ged = damage;
                gee = self_;
            }
        }
    }
}
