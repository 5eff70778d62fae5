/*
 * Runs a shield enemy's knock-down, bounce and death sequences. The ProcessHp handlers take
 * incoming damage into the shield (dp) or into health (hp), roll a critical hit and show damage
 * text. They then stop any running fall coroutine and start a fresh setup coroutine such as
 * ApplyDamageFall or ApplyDamageFallDead. Each setup stops animations and attack coroutines, and
 * picks a bounce count (fallCount), a starting jumpSpeed and a signed horizontal drift (fallX).
 * After 0.8 s it moves the object to layer 14. Fall and FallDead then read those shared fields
 * each time they are called, playing the fall clips and translating the object. A setup must run
 * first so that fallX and fallCount hold values for this fall.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public partial class ShieldEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Prepares a knock-down the enemy survives: it sets fallAlive and clears fallDead and ai, then
    /// fills the fields Fall reads. fallCount is picked before FirstJumpSpeed, because that method
    /// chooses jumpSpeed from fallCount.
    /// </summary>
    public virtual IEnumerator FallThrow()
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
        // The integer overload of Random.Range excludes the upper bound, so f is 0, 1 or 2. On the
        // ground the bounce count is 5, 3 or 4. In the air it is 2, 3 or 2, so an airborne fall
        // gets 2 bounces two times in three.
        f = UnityEngine.Random.Range(0, 3);
        if (isGround)
        {
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 2;
        }
        // FirstJumpSpeed has cases only for counts 2 to 5, and every count picked above falls in
        // that range, so jumpSpeed is always set here.
        FirstJumpSpeed();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
        // The sign depends only on x positions. For example, an enemy at x=5 with its target at
        // x=3 gets fallX = +fallSpeedx, and an enemy at x=2 gets -fallSpeedx. Equal positions
        // count as positive.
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
        // This is an else-if chain, so only the first playing clip among JumpBuffter_Def and
        // Hurt02 to Hurt04 is stopped on a call.
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        // The string form of StopCoroutine only halts coroutines that were started with the
        // matching string form of StartCoroutine.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        // If a new hit stops this coroutine by name during the wait, the layer change below never
        // happens for this fall.
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Prepares a fatal knock-down: fallDead is set and fallAlive is cleared. An airborne fall
    /// always gets exactly 2 bounces here, instead of the 2 or 3 used by FallThrow.
    /// </summary>
    public virtual IEnumerator FallThrowDead()
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;
        // A beheaded body is thrown a little faster and drifts sideways along z by up to 0.05
        // either way. Otherwise z drift is zeroed, so the body stays in its lane.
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
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 2;
            if (f == 2)
                fallCount = 2;
        }
        FirstJumpSpeed();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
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
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Advances a surviving fall by one step. Starting a coroutine runs it synchronously up to its
    /// first yield, so unless the enemy has landed with no bounces left, all of this runs in the
    /// same call. The step ends with one frame's translation.
    /// </summary>
    public virtual IEnumerator Fall()
    {
        gravity = 9;
        // These flags are set only while grounded with bounces left. They are set on every call
        // that meets this condition.
        if (isGround && fallCount > 0)
            fallCounting = true;
        if (isGround && fallCount > 0)
            jump = true;
        // fallAnim is chosen between the two fall clips. FallAnim flips it according to whichever
        // clip is playing.
        if (fallAnim)
            thisAnim.Play("Fall01", PlayMode.StopAll);
        if (!fallAnim)
            thisAnim.Play("Fall02", PlayMode.StopAll);
        // Final landing. HurtRR is queued after FallDown at speed 150, fallAlive is cleared, and
        // AllowAtk starts the get-up timer. AllowAtk is started by name so the ProcessHp handlers
        // can cancel it with StopCoroutine("AllowAtk").
        if (isGround && fallCount == 0)
        {
            AudioController.Play("FallDown");
            thisAnim.Play("FallDown", PlayMode.StopAll);
            thisAnim.PlayQueued("HurtRR").speed = 150;
            fallAlive = false;
            canThrowHit = false;
            StartCoroutine("AllowAtk");
            yield return new WaitForSeconds(0.1f);
        }
        // The movement is per second, scaled by the frame time. For example, fallX 0.25 with a
        // 0.02 s frame moves the object 0.005 units along x, in the transform's own axes.
        fallMove.x = fallX;
        fallMove.y = verticalSpeed;
        fallMove.z = fallSpeedz;
        thisTransform.Translate(fallMove * Time.deltaTime);
    }

    /// <summary>
    /// Gets the enemy up again after a surviving fall. After 0.9 s it may roll: Random.value falls
    /// below rollRate with probability rollRate, for example 30% when rollRate is 0.3. After
    /// another 0.46 s (1.36 s in all) it clears fall, restores ai and moves the object to layer 9.
    /// </summary>
    public virtual IEnumerator AllowAtk()
    {
        yield return new WaitForSeconds(0.9f);
        float s = UnityEngine.Random.value;
        if (s < rollRate)
            StartCoroutine(Roll());
        yield return new WaitForSeconds(0.46f);
        fall = false;
        ai = true;
        gameObject.layer = 9;
    }

    /// <summary>
    /// This is the fatal-fall setup started by ProcessHp, ProcessHpAir and ProcessHpFall. It
    /// switches to layer 28 at once, then moves to layer 14 after 0.8 s, and it also fires a blood
    /// particle burst. Those handlers call FirstDeadDo before starting it, so behead is already
    /// decided when it is read here.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDead(float damage)
    {
        gameObject.layer = 28;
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
        if (isGround)
        {
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 2;
            if (f == 2)
                fallCount = 2;
        }
        FirstJumpSpeed();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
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
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        // The burst uses emission rate 40 and a random start size between 0.04 and 0.05.
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Same as ApplyDamageFallDead, but the direction comes from the facing scale, not from the
    /// target's position. With localScale.x = 1 the drift is -fallSpeedx, and with -1 it is
    /// +fallSpeedx.
    /// </summary>
    public virtual IEnumerator ThrowOutDead(float damage)
    {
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
        if (isGround)
        {
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 2;
            if (f == 2)
                fallCount = 2;
        }
        FirstJumpSpeed();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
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
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Fatal setup for a thrown enemy. Its drift is the fastest in this class (0.5 to 0.6), and it
    /// uses the Throw jump table, so counts 5 and 4 launch higher. Direction follows facing, like
    /// ThrowOutDead.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDeadThrow(float damage)
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;
        // fallSpeedz is not assigned on this path.
        fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
        f = UnityEngine.Random.Range(0, 3);
        if (isGround)
        {
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 2;
            if (f == 2)
                fallCount = 2;
        }
        FirstJumpSpeedThrow();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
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
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        DamageTextThrow((int)damage);
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// Fatal setup for a throw impact. Even on the ground the bounce count is only 2 or 3 (2 with
    /// chance two in three), so the body bounces less than on the other grounded paths.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDeadThrowHit(float damage)
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
        f = UnityEngine.Random.Range(0, 3);
        if (isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 2;
        }
        if (!isGround)
        {
            if (f == 0)
                fallCount = 2;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 2;
        }
        FirstJumpSpeedThrow();
        if (!isGround)
            jumpAir = true;
        fallAnim = true;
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
        if (thisAnim.IsPlaying("JumpBuffter_Def"))
            thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02"))
            thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03"))
            thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04"))
            thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");
        // A hit effect is spawned from the shared pool 0.1 units above the enemy at scale 0.52. It
        // is handed back to the pool after 0.165 s, so it exists only briefly.
        hitInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(hitPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        hitInstance.localScale = new Vector3(0.52f, 0.52f, 0.52f);
        AudioController.Play("ThrowHit");
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(hitInstance, 0.165f);
        DamageTextThrow((int)damage);
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
        par.Play();
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw");
        yield return new WaitForSeconds(0.8f);
        gameObject.layer = 14;
    }

    /// <summary>
    /// The dying counterpart of Fall. On the final landing it plays FallDownDead, moves to layer 14
    /// and clears fallDead. After 0.15 s it starts Twink, and it never starts AllowAtk, so the
    /// enemy stays down.
    /// </summary>
    public virtual IEnumerator FallDead()
    {
        gravity = 9;
        if (isGround && fallCount > 0)
            fallCounting = true;
        if (isGround && fallCount > 0)
            jump = true;
        if (fallAnim)
            thisAnim.Play("Fall01", PlayMode.StopAll);
        if (!fallAnim)
            thisAnim.Play("Fall02", PlayMode.StopAll);
        if (isGround && fallCount == 0)
        {
            AudioController.Play("FallDown");
            thisAnim.Play("FallDownDead", PlayMode.StopAll);
            gameObject.layer = 14;
            fallDead = false;
            canThrowHit = false;
            yield return new WaitForSeconds(0.15f);
            StartCoroutine(Twink());
        }
        fallMove.x = fallX;
        fallMove.y = verticalSpeed;
        fallMove.z = fallSpeedz;
        thisTransform.Translate(fallMove * Time.deltaTime);
    }

    /// <summary>
    /// Maps the bounce count to a launch speed. More bounces give a higher first jump, for example
    /// 5 gives 1.7 to 1.9 and 2 gives 1.5 to 1.6. Any other count, such as 0 or 1, leaves jumpSpeed
    /// at its previous value.
    /// </summary>
    public virtual void FirstJumpSpeed()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(1.7f, 1.9f);
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
    }

    /// <summary>
    /// This table, unlike the first-jump table, also covers count 1. The speed falls as the count
    /// drops: 5 gives 1.5 to 1.6, down to 1 giving 1.0 to 1.1.
    /// </summary>
    public virtual void SecondJumpSpeed()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.4f, 1.5f);
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
        if (fallCount == 1)
            jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
    }

    /// <summary>
    /// The throw version of the first-jump table. Counts 5 and 4 launch higher than in
    /// FirstJumpSpeed, while 3 and 2 are the same.
    /// </summary>
    public virtual void FirstJumpSpeedThrow()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(2f, 2.2f);
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
    }

    /// <summary>
    /// The throw version of the later-jump table. Only counts 5, 4 and 3 differ from
    /// SecondJumpSpeed.
    /// </summary>
    public virtual void SecondJumpSpeedThrow()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.7f, 1.8f);
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
        if (fallCount == 1)
            jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
    }

    /// <summary>
    /// Flips fallAnim so the next Fall or FallDead call plays the other clip. For example, while
    /// Fall01 plays it becomes false, so Fall02 is chosen next. If neither clip is playing, the
    /// flag keeps its value.
    /// </summary>
    public virtual void FallAnim()
    {
        if (thisAnim.IsPlaying("Fall01"))
            fallAnim = false;
        if (thisAnim.IsPlaying("Fall02"))
            fallAnim = true;
    }

    /// <summary>
    /// One-time death work, guarded by the caller checking firstDead, which is cleared at the end.
    /// It shakes the camera and sends the messages. Random.value above 0.93 beheads the enemy,
    /// about 7% of deaths: the head and eye bones are hidden and a head object is spawned from the
    /// Enemy pool.
    /// </summary>
    public virtual void FirstDeadDo()
    {
        ArrayRemove();
        gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.Shake04();
        if (atkStart)
            gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
        float b = UnityEngine.Random.value;
        if (b > 0.93f)
        {
            thisAnim.HideBone("Head", true);
            thisAnim.HideBone("Eye", true);
            gameObject.layer = 14;
            behead = true;
            enemyHeadInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyHeadPrefab, thisTransform.position + new Vector3(0, 0.2f, 0), Quaternion.Euler(0, 0, 0));
            Behead head = (Behead)enemyHeadInstance.gameObject.GetComponent(typeof(Behead));
            // The spawned head shows the sprite named by headName, and uses blood particles only
            // when headUseBloody is set.
            head.headSprite.spriteId = head.headSprite.GetSpriteIdByName(headName);
            if (headUseBloody)
                head.usePar = true;
            else
                head.usePar = false;
            // The head's x scale is set to +1 or -1 to match the body's facing, with any other x
            // scale value replaced.
            if (thisAnimTrans.localScale.x > 0)
            {
                int temp = 1;
                Vector3 tempx = enemyHeadInstance.localScale;
                tempx.x = temp;
                enemyHeadInstance.localScale = tempx;
            }
            else
            {
                int temp = -1;
                Vector3 tempx = enemyHeadInstance.localScale;
                tempx.x = temp;
                enemyHeadInstance.localScale = tempx;
            }
        }
        firstDead = false;
    }

    /// <summary>
    /// The same one-time death work as FirstDeadDo, without the beheading roll. The throw damage
    /// paths use it, so a thrown enemy keeps its head.
    /// </summary>
    public virtual void FirstDeadDoNoBehead()
    {
        ArrayRemove();
        gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.Shake04();
        if (atkStart)
            gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
        firstDead = false;
    }

    /// <summary>
    /// Main damage handler. A hit cancels jump attacks and dashes, and calls FreezeBreak. In
    /// defense mode the damage goes to dp, and the Defense coroutine restarts unless a Def02
    /// counter clip is playing. Otherwise hp takes the damage, and the enemy either flinches, is
    /// knocked into a fall or dies.
    /// </summary>
    public virtual void ProcessHp(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;
        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");
        FreezeBreak();
        if (defenseMode)
        {
            // At dp <= 0 ShieldBreak starts. dp is not clamped, so later blocked hits start
            // ShieldBreak again.
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        if (defenseMode)
        {
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");
            }
        }
        else
        {
            StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            gameLogic.StopCoroutine("HitIncrease");
            gameLogic.StartCoroutine("HitIncrease", 1);
            // A critical hit happens when Random.value falls below criRate. The scaled damage is
            // truncated, for example 7 * 1.5 = 10.5 becomes 10.
            cri = UnityEngine.Random.value;
            if (cri < gameLogic.criRate)
            {
                dmg = (int)(damage * criBuffer);
                DamageTextCri(dmg);
            }
            else
            {
                dmg = damage;
                DamageText(dmg);
            }
            // hp is reduced only while positive, so it can go below zero at most once. The
            // coroutines started below receive the raw damage, not the critical-adjusted dmg.
            if (hp > 0)
                hp -= dmg;
            if (hp > 0)
            {
                // A grounded enemy that is not already falling only plays the ApplyDamage
                // reaction. An enemy in the air or mid-fall is knocked into a new fall.
                if (isGround && !fall)
                {
                    StopCoroutine("ApplyDamage");
                    StartCoroutine("ApplyDamage", damage);
                }
                if (!isGround || fall)
                {
                    // Every fall-related coroutine is stopped before a new one starts, so two
                    // setups never overwrite fallX and fallCount or both change the layer later.
                    StopCoroutine("AllowAtk");
                    StopCoroutine("ApplyDamageFall");
                    StopCoroutine("ApplyDamageFallThrow");
                    StopCoroutine("ApplyDamageFallThrowHit");
                    StopCoroutine("ApplyDamageFallDead");
                    StopCoroutine("ApplyDamageFallDeadThrow");
                    StopCoroutine("ApplyDamageFallDeadThrowHit");
                    StopCoroutine("FallThrow");
                    StopCoroutine("FallThrowDead");
                    StartCoroutine("ApplyDamageFall", damage);
                }
            }
            if (hp <= 0)
            {
                // FirstDeadDo runs before the death fall starts, so the behead roll has already
                // been decided when ApplyDamageFallDead reads it.
                if (firstDead)
                    FirstDeadDo();
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFallDead", damage);
            }
        }
    }

    /// <summary>
    /// An air version of ProcessHp: a surviving hit always knocks the enemy into ApplyDamageFall,
    /// grounded or not. HitIncrease is restarted before the defense check too, so the hit counter
    /// also advances on a blocked hit.
    /// </summary>
    public virtual void ProcessHpAir(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;
        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");
        gameLogic.StopCoroutine("HitIncrease");
        gameLogic.StartCoroutine("HitIncrease", 1);
        FreezeBreak();
        if (defenseMode)
        {
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        if (defenseMode)
        {
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");
            }
        }
        else
        {
            StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            gameLogic.StopCoroutine("HitIncrease");
            gameLogic.StartCoroutine("HitIncrease", 1);
            cri = UnityEngine.Random.value;
            if (cri < gameLogic.criRate)
            {
                dmg = (int)(damage * criBuffer);
                DamageTextCri(dmg);
            }
            else
            {
                dmg = damage;
                DamageText(dmg);
            }
            if (hp > 0)
                hp -= dmg;
            if (hp > 0)
            {
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFall", damage);
            }
            if (hp <= 0)
            {
                if (firstDead)
                    FirstDeadDo();
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFallDead", damage);
            }
        }
    }

    /// <summary>
    /// Damage handler for a throw impact. It skips FreezeBreak and HitIncrease, and it uses the
    /// ThrowHit setup coroutines. On death it uses FirstDeadDoNoBehead, so a throw impact never
    /// beheads.
    /// </summary>
    public virtual void ProcessHpThrowHit(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;
        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");
        if (defenseMode)
        {
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        if (defenseMode)
        {
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");
            }
        }
        else
        {
            StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            cri = UnityEngine.Random.value;
            if (cri < gameLogic.criRate)
            {
                dmg = (int)(damage * criBuffer);
                DamageTextCri(dmg);
            }
            else
            {
                dmg = damage;
                DamageText(dmg);
            }
            if (hp > 0)
                hp -= dmg;
            if (hp > 0)
            {
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFallThrowHit", damage);
            }
            if (hp <= 0)
            {
                if (firstDead)
                    FirstDeadDoNoBehead();
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFallDeadThrowHit", damage);
            }
        }
    }

    /// <summary>
    /// Matches ProcessHpAir except that HitIncrease is restarted only on unblocked hits. A
    /// surviving hit always starts a new ApplyDamageFall.
    /// </summary>
    public virtual void ProcessHpFall(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;
        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");
        FreezeBreak();
        if (defenseMode)
        {
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        if (defenseMode)
        {
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");
            }
        }
        else
        {
            StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            gameLogic.StopCoroutine("HitIncrease");
            gameLogic.StartCoroutine("HitIncrease", 1);
            cri = UnityEngine.Random.value;
            if (cri < gameLogic.criRate)
            {
                dmg = (int)(damage * criBuffer);
                DamageTextCri(dmg);
            }
            else
            {
                dmg = damage;
                DamageText(dmg);
            }
            if (hp > 0)
                hp -= dmg;
            if (hp > 0)
            {
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFall", damage);
            }
            if (hp <= 0)
            {
                if (firstDead)
                    FirstDeadDo();
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StartCoroutine("ApplyDamageFallDead", damage);
            }
        }
    }

    /// <summary>
    /// Damage handler for a thrown enemy. It ignores defenseMode and dp, so the full damage always
    /// reaches hp. Of the fall coroutines, it stops only AllowAtk before starting the throw setup.
    /// </summary>
    public virtual void ProcessHpFallThrow(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;
        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");
        cri = UnityEngine.Random.value;
        if (cri < gameLogic.criRate)
        {
            dmg = (int)(damage * criBuffer);
            DamageTextCri(dmg);
        }
        else
        {
            dmg = damage;
            DamageText(dmg);
        }
        if (hp > 0)
            hp -= dmg;
        if (hp > 0)
        {
            StopCoroutine("AllowAtk");
            StartCoroutine("ApplyDamageFallThrow", damage);
        }
        if (hp <= 0)
        {
            if (firstDead)
                FirstDeadDoNoBehead();
            StopCoroutine("AllowAtk");
            StartCoroutine("ApplyDamageFallDeadThrow", damage);
        }
        // canThrowHit is set on every call here, whether the enemy lives or dies. Fall and
        // FallDead clear it when the enemy finally lands.
        canThrowHit = true;
    }
}
