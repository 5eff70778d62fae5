/*
 * Gives the bomb enemy its melee strikes, bomb cast, throw, guard reaction, hit reaction,
 * knockdown and recovery, all working on fields shared with the rest of the partial class.
 * Attack02 and Attack03 wait out a wind-up clip and Attack04 strikes at once; each then sweeps a
 * sphere toward the side given by the sign of thisAnimTrans.localScale.x, messages every collider
 * hit, and returns state to "Wander". Defense, ApplyDamage and every knockdown handler cancel the
 * Attack01, Attack02, Attack03, Magic and Throw coroutines by name, so those must be started with
 * the string form of StartCoroutine, as AttackTest, AttackDash and ThrowTest do. The knockdown
 * handlers seed fall speed, bounce count and direction. Fall then moves the body, and once it is
 * grounded with no bounces left it starts AllowAtk, which clears fall and restores layer 9 about
 * 1.36 seconds later.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

public partial class BombEnemyCtrl : MonoBehaviour {

    /// <summary>
    /// Two-phase strike: first the Attack02r wind-up, then the swing clip with a single hit check
    /// made on the frame the swing starts, so anything that enters range later in the swing is not
    /// hit.
    /// </summary>
    public virtual IEnumerator Attack02(){
        
        // These flags are cleared before the first yield, so they are already off during the
        // wind-up even if the coroutine is cancelled by name before the swing.
        dash = false;
        dashDir = false;

        atkMode = false;
        nearMode = false;

        thisAnim.Play("Attack02r", PlayMode.StopAll);
        // The wait scales with atkAnimSpeed: a 0.6 s clip at speed 2 waits 0.3 s. atkAnimSpeed
        // must be above zero, because 0 makes the float division infinite and the coroutine never
        // resumes.
        yield return new WaitForSeconds(thisAnim["Attack02r"].length / atkAnimSpeed);

        AudioController.Play("Swish");

        thisAnim.Play("Attack02", PlayMode.StopAll);

        // A positive x scale (FlipR sets +0.000992) means a rightward swing. The cast starts 0.15
        // behind the body and 0.1 up and sweeps 0.4 to the right with radius 0.09, so it covers
        // roughly 0.24 behind to 0.34 ahead.
        if (thisAnimTrans.localScale.x > 0){

            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);

            // Scene-view aid only, shown for one second; it spans just 0.22 and does not match the
            // swept range.
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1);

            // Only layers in hitMask come back from the cast, and the array order is not
            // guaranteed, so index 0 is not necessarily the nearest collider.
            for (int i = 0; i < hits.Length; i++)
            {

                // hit is a shared field, so after the loop it still holds the last result.
                hit = hits[i];

                // Colliders on layer 10 get the directional ProcessHpL with atk. Layer 24
                // colliders are flipped and get ProcessHp instead. Any other layer in hitMask gets
                // nothing.
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);

                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    // Only element 0 triggers SoundFX02, so the sound plays at most once per
                    // swing, and not at all when element 0 is on layer 10. This send omits
                    // DontRequireReceiver, so a layer 24 target without that method makes Unity
                    // log an error.
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    // The flip pairs with the swing side: a rightward swing sends FlipL and a
                    // leftward one sends FlipR.
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }else {

            // Mirror of the rightward branch: the cast starts 0.15 right of the body and sweeps
            // 0.4 to the left, and ProcessHpR and FlipR replace the L messages.
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);

            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1);

            for (int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }

        // Wander is set right after the hit check, not when the Attack02 clip ends, so the state
        // changes while the swing is still playing.
        state = "Wander";

    }

    /// <summary>
    /// Repeats Attack02 step for step with the Attack03r and Attack03 clips. A change to offsets,
    /// range, layers or messages has to be made here, in Attack02 and in Attack04 to keep the
    /// strikes alike.
    /// </summary>
    public virtual IEnumerator Attack03()
    {

        dash = false;
        dashDir = false;

        atkMode = false;
        nearMode = false;

        thisAnim.Play("Attack03r", PlayMode.StopAll);
        yield return new WaitForSeconds(thisAnim["Attack03r"].length / atkAnimSpeed);

        AudioController.Play("Swish");

        thisAnim.Play("Attack03", PlayMode.StopAll);

        if (thisAnimTrans.localScale.x > 0){

            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);

            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1);

            for (int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);

                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }else {

            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);

            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1);

            for (int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }

        state = "Wander";

    }

    /// <summary>
    /// A plain method, not a coroutine: there is no wind-up and no debug line, and the sweep and
    /// messages happen in the same call that starts the Attack04 clip. StopCoroutine cannot
    /// interrupt it.
    /// </summary>
    public virtual void Attack04()
    {

        dash = false;
        dashDir = false;

        atkMode = false;
        nearMode = false;

        AudioController.Play("Swish");

        thisAnim.Play("Attack04", PlayMode.StopAll);

        if (thisAnimTrans.localScale.x > 0)
        {

            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);

            for (int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);

                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }
        else {

            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);

            for (int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24){
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }

            }

        }

        state = "Wander";

    }

    /// <summary>
    /// After the MagicR wind-up, spawns a bomb from the GamePool pool 0.08 above the body and tells
    /// it which way to travel.
    /// </summary>
    public virtual IEnumerator Magic(){

        dash = false;
        dashDir = false;

        atkMode = false;
        nearMode = false;

        thisAnim.Play("MagicR", PlayMode.StopAll);
        yield return new WaitForSeconds(thisAnim["MagicR"].length / atkAnimSpeed);

        AudioController.Play("EnemyLaugh");
        thisAnim.Play("Magic", PlayMode.StopAll);

        // bombInstance is overwritten on each cast, so only the latest bomb is referenced here.
        bombInstance = PoolManager.Pools["GamePool"].Spawn(bombPrefab, thisTransform.position + new Vector3(0, 0.08f, 0), Quaternion.Euler(0, 0, 0));

        // Travel direction comes from the same x-scale sign the melee strikes use.
        if (thisAnimTrans.localScale.x > 0)
            bombInstance.gameObject.SendMessage("MoveRight", SendMessageOptions.DontRequireReceiver);
        else
            bombInstance.gameObject.SendMessage("MoveLeft", SendMessageOptions.DontRequireReceiver);

        state = "Wander";

    }

    /// <summary>
    /// Uses a fixed 0.48 s wind-up instead of a clip length. It leaves dash, nearMode and state
    /// untouched and clears only atkMode once the throw clip starts.
    /// </summary>
    public virtual IEnumerator Throw(){

        thisAnim.Play("throwR", PlayMode.StopAll);
        yield return new WaitForSeconds(0.48f);

        AudioController.Play("Swish");
        thisAnim.Play("throw", PlayMode.StopAll);

        atkMode = false;

    }

    /// <summary>
    /// Stops any Dash clip, then starts one random melee coroutine unless isAttack or jumpAtk is
    /// set. Starting by name lets the StopCoroutine(string) calls elsewhere in the class cancel it.
    /// </summary>
    public virtual void AttackTest()
    {

        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");

        if (!isAttack && !jumpAtk){

            // Integer Random.Range excludes its upper bound, so rnd is 0, 1 or 2 with equal odds,
            // choosing Attack01, Attack02 or Attack03.
            int rnd = Random.Range(0, 3);

            if (rnd == 0)
                StartCoroutine("Attack01");
            else if (rnd == 1)
                StartCoroutine("Attack02");
            else if (rnd == 2)
                StartCoroutine("Attack03");
        }

    }

    /// <summary>
    /// Always uses Attack03 and checks only isAttack, not jumpAtk.
    /// </summary>
    public virtual void AttackDash()
    {

        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");

        if (!isAttack)
            StartCoroutine("Attack03");

    }

    /// <summary>
    /// Blocked by isAttack just like the melee starters.
    /// </summary>
    public virtual void ThrowTest()
    {

        if (!isAttack)
            StartCoroutine("Throw");

    }

    /// <summary>
    /// Setting isAttack makes AttackTest, AttackDash and ThrowTest start nothing while it stays
    /// true; none of the methods here clears it.
    /// </summary>
    public virtual void FlipL()
    {

        isAttack = true;

        // Only the sign matters to the strikes, which test localScale.x > 0. Both flips use the
        // same 0.000992 magnitude and keep y and z.
        thisAnimTrans.localScale = new Vector3(-0.000992f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);  

    }

    public virtual void FlipR()
    {

        isAttack = true;

        thisAnimTrans.localScale = new Vector3(0.000992f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);

    }

    /// <summary>
    /// Holds startDefense true for 0.7 s while the guard reaction plays.
    /// </summary>
    public virtual IEnumerator Defense()
    {

        startDefense = true;

        // Stopping first restarts HitTimeIncrease from its beginning instead of running a second
        // copy. Both calls go through gameLogic, so the stop only finds a copy that gameLogic
        // itself started by name.
        gameLogic.StopCoroutine("HitTimeIncrease");
        gameLogic.StartCoroutine("HitTimeIncrease");

        // Both flashes spawn 0.1 above the body and are scheduled to return to PublicPool after
        // 0.4166667 s and 0.16 s. The null checks skip a spawn that returned nothing. The fields
        // are cleared because the timed despawn needs no further reference.
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));

        if (flashInstance != null)
            PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);

        if (flashInstanceNew != null)
            PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);

        flashInstance = null;
        flashInstanceNew = null;

        // Only coroutines started with the string overload are cancelled this way.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        // Defense, Hurt01 and Jump are each stopped if playing. The JumpBuffter and Hurt02 to
        // Hurt04 checks form an else-if chain, so only the first of those found playing is
        // stopped.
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

        // Play uses its default mode, which stops other clips on the same layer.
        thisAnim.Play("Defense");   
        yield return new WaitForSeconds(0.7f);

        startDefense = false;

    }

    /// <summary>
    /// Light hit reaction: marks startHurt for 0.62 s, bursts particles, cancels attacks and plays
    /// a random hurt clip. It changes no layer and no fall state.
    /// </summary>
    public virtual IEnumerator ApplyDamage(float damage)
    {

        startHurt = true;

        // Emission is 30 here and 40 in the knockdown handlers. Start size is drawn fresh from
        // 0.04 to 0.05 on each hit.
        par.emissionRate = 30;
        par.startSize = Random.Range(0.04f, 0.05f);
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

        // Integer Range(1, 5) yields 1 to 4, one value per Hurt clip.
        int hurt = Random.Range(1, 5);

        if (hurt == 1)
            thisAnim.Play("Hurt01");
        else if (hurt == 2)
            thisAnim.Play("Hurt02");
        else if (hurt == 3)
            thisAnim.Play("Hurt03");
        else if (hurt == 4)
            thisAnim.Play("Hurt04");

        // HurtR is queued to start after the hurt clip and runs at speed 150, so a 1 s HurtR
        // finishes in about 0.007 s.
        thisAnim.PlayQueued("HurtR").speed = 150;

        yield return new WaitForSeconds(0.62f);

        startHurt = false;

    }

    /// <summary>
    /// Knockdown entry: resets the fall bookkeeping, picks a horizontal speed from 0.15 to 0.3 and
    /// a bounce count, sets the first jump speed and cancels attacks. After 0.8 s it moves the
    /// object to layer 14. Fall then reads fallX, fallSpeedz and fallCount.
    /// </summary>
    public virtual IEnumerator ApplyDamageFall(float damage)
    {

        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;

        fallSpeedx = Random.Range(0.15f, 0.3f);

        // The pick is 0, 1 or 2. Grounded it maps to 5, 3 or 4 bounces; airborne to 2, 3 or 2, so
        // an airborne knockdown gets 2 with odds of two in three. Nothing between the two isGround
        // tests changes it, so exactly one table applies.
        f = Random.Range(0, 3);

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

        FirstJumpSpeed();

        if (!isGround)
            jumpAir = true;

        fallAnim = true;

        // Knockback pushes away from the target: when the enemy is left of it, fallX is negative
        // and the body flies further left.
        if (thisAnimTrans.position.x < targetTrans.position.x)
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
        // Unlike Defense and ApplyDamage, the knockdown handlers also stop HurtR, which
        // ApplyDamage queues.
        if (thisAnim.IsPlaying("HurtR"))
            thisAnim.Stop("HurtR");

        par.emissionRate = 40;
        par.startSize = Random.Range(0.04f, 0.05f);
        par.Play();

        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        // The layer switch waits 0.8 s; if the coroutine is stopped or the object disabled first,
        // the layer stays unchanged.
        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

    /// <summary>
    /// Faster knockdown variant: horizontal speed from 0.5 to 0.6, FirstJumpSpeedThrow in place of
    /// FirstJumpSpeed, and direction taken from facing instead of target position.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallThrow(float damage)
    {

        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;

        fallSpeedx = Random.Range(0.5f, 0.6f);

        f = Random.Range(0, 3);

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

        FirstJumpSpeedThrow();

        if (!isGround)
            jumpAir = true;

        fallAnim = true;

        // Negative x scale gives negative fallX: scale -0.000992 with speed 0.55 gives fallX
        // -0.55, and positive scale gives +0.55.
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

        // The int cast truncates, so 12.9 damage is passed as 12.
        DamageTextThrow((int)damage);

        par.emissionRate = 40;
        par.startSize = Random.Range(0.04f, 0.05f);
        par.Play();

        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

    /// <summary>
    /// Takes int damage and uses speed 0.2 to 0.3 with FirstJumpSpeedThrow.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallThrowHit(int damage)
    {

        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;

        fallSpeedx = Random.Range(0.2f, 0.3f);

        // Both bounce tables here are 2, 3 or 2, so being grounded makes no difference to the
        // count.
        f = Random.Range(0, 3);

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

        // The sign rule is the reverse of ApplyDamageFallThrow's: scale +0.000992 with speed 0.25
        // gives fallX -0.25.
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
        par.startSize = Random.Range(0.04f, 0.05f);
        par.Play();

        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

    /// <summary>
    /// Same setup as ApplyDamageFall, with direction relative to the target, but with no particle
    /// burst and no damage value.
    /// </summary>
    public virtual IEnumerator FallThrow()
    {

        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;

        fallSpeedx = Random.Range(0.2f, 0.3f);

        f = Random.Range(0, 3);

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

        FirstJumpSpeed();

        if (!isGround)
            jumpAir = true;

        fallAnim = true;

        // targetTrans must be assigned, because its position decides the push direction here.
        if (thisAnimTrans.position.x < targetTrans.position.x)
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
        
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

    /// <summary>
    /// Death knockdown: sets fallDead instead of fallAlive, and an airborne start always yields 2
    /// bounces whatever the pick.
    /// </summary>
    public virtual IEnumerator FallThrowDead(){

        fallCount = 0;
        testTime = 0;
        ai = false;
        fallAlive = false;
        fallDead = true;
        fall = true;

        // A behead knockdown uses a narrow speed of 0.3 to 0.32 plus a z drift from -0.05 to 0.05,
        // which Fall applies through fallSpeedz. Otherwise the drift is zero.
        if (behead)
        {
            fallSpeedx = Random.Range(0.3f, 0.32f);
            fallSpeedz = Random.Range(-0.05f, 0.05f);
        }
        else
        {
            fallSpeedx = Random.Range(0.15f, 0.3f);
            fallSpeedz = 0;
        }

        f = Random.Range(0, 3);

        if (isGround){
            
            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;
                            
        }

        if (!isGround){
            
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

        if (thisAnimTrans.position.x < targetTrans.position.x)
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
        
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

    /// <summary>
    /// Advances the knockdown motion by one step; each call first forces gravity to 9.
    /// </summary>
    public virtual IEnumerator Fall(){

        gravity = 9;

        // While grounded with bounces left, raises fallCounting and jump so the body leaves the
        // ground again. This method never decrements fallCount.
        if (isGround && fallCount > 0)
            fallCounting = true;

        if (isGround && fallCount > 0)
            jump = true;

        // fallAnim selects Fall01, otherwise Fall02. StopAll ends every other clip.
        if (fallAnim)
            thisAnim.Play("Fall01", PlayMode.StopAll);

        if (!fallAnim)
            thisAnim.Play("Fall02", PlayMode.StopAll);

        // Landing with no bounces left ends the knockdown: FallDown plays with HurtRR queued at
        // speed 150, fallAlive and canThrowHit clear, and AllowAtk starts the recovery timer. The
        // 0.1 s wait delays this call's translate.
        if (isGround && fallCount == 0) {
            
            AudioController.Play("FallDown");
            thisAnim.Play("FallDown", PlayMode.StopAll);
            thisAnim.PlayQueued("HurtRR").speed = 150;          

            fallAlive = false;

            canThrowHit = false;
            StartCoroutine("AllowAtk");

            yield return new WaitForSeconds(0.1f);

        }

        // fallMove is a shared field. The step is scaled by Time.deltaTime and applied in local
        // space, so fallX 0.2 at 0.02 s per frame moves 0.004.
        fallMove.x = fallX;
        fallMove.y = verticalSpeed;
        fallMove.z = fallSpeedz;

        thisTransform.Translate(fallMove * Time.deltaTime);

    }

    /// <summary>
    /// Recovery timer: wait 0.9 s, maybe start Roll, then wait 0.46 s more before fall clears and
    /// layer 9 returns, 1.36 s after it starts.
    /// </summary>
    public virtual IEnumerator AllowAtk(){

        yield return new WaitForSeconds(0.9f);

        // Random.value spans 0 to 1 inclusive, so Roll starts with odds of about 1 - rollRate; a
        // rollRate of 0.7 gives about 30%.
        float rnd = Random.value;
        if (rnd >= rollRate)
            StartCoroutine("Roll");

        yield return new WaitForSeconds(0.46f);

        fall = false;
        ai = true;
        gameObject.layer = 9;

    }

    /// <summary>
    /// Death knockdown from damage: switches to layer 28 before anything else and to layer 14 after
    /// 0.8 s. The non-behead speed range, 0.15 to 0.5, is wider than FallThrowDead's 0.15 to 0.3.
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

        if (behead){
            fallSpeedx = Random.Range(0.3f, 0.32f);
            fallSpeedz = Random.Range(-0.05f, 0.05f);
        }else{
            fallSpeedx = Random.Range(0.15f, 0.5f);
            fallSpeedz = 0;
        }

        f = Random.Range(0, 3);

        if (isGround)
        {

            if (f == 0)
                fallCount = 5;
            if (f == 1)
                fallCount = 3;
            if (f == 2)
                fallCount = 4;

        }

        // As in FallThrowDead, an airborne start always gets 2 bounces.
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

        if (thisAnimTrans.position.x < targetTrans.position.x)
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

        // Unlike FallThrowDead, this path fires the 40-rate particle burst.
        par.emissionRate = 40;
        par.startSize = Random.Range(0.04f, 0.05f);
        par.Play();

        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        StopCoroutine("Throw");

        yield return new WaitForSeconds(0.8f);

        gameObject.layer = 14;

    }

}
