/*
 * Runs the melee, throw, block and hit reactions of a shield enemy, as one part of a MonoBehaviour
 * partial class whose fields (thisAnim, hits, atk, state, the fall flags) it shares. AttackTest,
 * AttackTest_Def, AttackDash and ThrowTest start attack coroutines by string name, so Defense and
 * the ApplyDamage family can cancel them with StopCoroutine using the same names. An attack clears
 * movement flags, plays a windup clip, waits, plays the strike clip, sweeps a sphere sideways by
 * the sign of thisAnimTrans.localScale.x, messages what it hit, then sets state to "Wander".
 */
using System.Collections;

using System.Collections.Generic;




using System;

using UnityEngine;

using Boo.Lang;

using UnityScript.Lang;





public partial class ShieldEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Defensive-stance first attack, started only from AttackTest_Def. The windup lasts the
    /// Attack01r_Def02 clip length divided by 0.65, so a 0.52 s clip gives a 0.8 s wait. The sweep
    /// and the return to Wander only run if the coroutine is still alive after that wait.
    /// </summary>
    public virtual IEnumerator Attack01_Def()
    {
        // Dash and mode flags are cleared before the windup, so they are already false for the
        // whole attack, including its wait.
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Play("Attack01r_Def02", PlayMode.StopAll); // squash stretch
        yield return new WaitForSeconds((thisAnim["Attack01r_Def02"].length / 0.65f)); // def start end time
        AudioController.Play("Swish");
        thisAnim.Play("Attack01_Def", PlayMode.StopAll); // squash stretch
        // Facing is read from the sign of the x scale. With a positive scale the sphere (radius
        // 0.09) starts 0.15 left of the body and 0.1 up, then travels 0.4 to the right. Its centre
        // moves from x-0.15 to x+0.25, so with the radius the reach spans about x-0.24 to x+0.34.
        // Only layers in hitMask are returned.
        if (thisAnimTrans.localScale.x > 0)
        {
            // hits and hit are fields, not locals. Each sweep overwrites the previous attack's
            // results, and anything else reading them sees the latest cast.
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(-0.15f, 0.1f, 0)), 0.09f, Vector3.right, 0.4f, hitMask.value);
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                // Layer 10 and layer 24 colliders get different message sets. Layer 10 receives
                // the side-specific ProcessHpL plus StageAtk, while layer 24 is also turned with
                // FlipL and receives plain ProcessHp. Colliders on other layers in the mask get
                // nothing.
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if (hit.collider.gameObject.layer == 24)
                {
                    // SoundFX02 is sent only when the layer 24 collider is the first entry in
                    // hits. A multi-hit sweep therefore plays it at most once, and not at all if
                    // the first entry is on another layer.
                    if (i == 0) hit.collider.SendMessage("SoundFX02");
                    // FlipL goes out before ProcessHp. If the receiver is another instance of this
                    // class, FlipL sets its isAttack flag and a negative x scale, as shown further
                    // down.
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // Mirror of the right-facing case, taken for a zero or negative scale: the sweep
            // starts 0.15 right of the body, travels left, and sends the R variants of the
            // messages.
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(0.15f, 0.1f, 0)), 0.09f, Vector3.left, 0.4f, hitMask.value);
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
        // Reached only when the coroutine runs to the end. A coroutine stopped during its wait
        // leaves state as it was.
        state = "Wander";
    }



    /// <summary>
    /// The stance picks the plain or _Def clips, but the wait always uses the Attack02r clip length
    /// divided by atkAnimSpeed. For example, a 0.6 s clip at speed 1.5 waits 0.4 s.
    /// </summary>
    public virtual IEnumerator Attack02()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        if (defenseMode) thisAnim.Play("Attack02r_Def", PlayMode.StopAll); // squash stretch
        else thisAnim.Play("Attack02r", PlayMode.StopAll); // squash stretch
        yield return new WaitForSeconds((thisAnim["Attack02r"].length / atkAnimSpeed));
        AudioController.Play("Swish");
        if (defenseMode) thisAnim.Play("Attack02_Def", PlayMode.StopAll); // squash stretch
        else thisAnim.Play("Attack02", PlayMode.StopAll); // squash stretch
        if (thisAnimTrans.localScale.x > 0)
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(-0.15f, 0.1f, 0)), 0.09f, Vector3.right, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1); // size range (x)                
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
        else
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(0.15f, 0.1f, 0)), 0.09f, Vector3.left, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1); // size range (x)                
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
    /// Same timing rule as Attack01_Def (clip length over 0.65), using the Attack02 defensive
    /// clips. Like Attack01_Def, it is started only by AttackTest_Def.
    /// </summary>
    public virtual IEnumerator Attack02_Def()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        thisAnim.Play("Attack02r_Def02", PlayMode.StopAll); // squash stretch
        yield return new WaitForSeconds((thisAnim["Attack02r_Def02"].length / 0.65f)); // def start end time
        AudioController.Play("Swish");
        thisAnim.Play("Attack02_Def", PlayMode.StopAll); // squash stretch
        if (thisAnimTrans.localScale.x > 0)
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(-0.15f, 0.1f, 0)), 0.09f, Vector3.right, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1); // size range (x)                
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
        else
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(0.15f, 0.1f, 0)), 0.09f, Vector3.left, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1); // size range (x)                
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
    /// Started by both AttackTest and AttackDash. As in Attack02, the wait uses the Attack03r clip
    /// length over atkAnimSpeed in either stance.
    /// </summary>
    public virtual IEnumerator Attack03()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        if (defenseMode) thisAnim.Play("Attack03r_Def", PlayMode.StopAll); // squash stretch
        else thisAnim.Play("Attack03r", PlayMode.StopAll); // squash stretch
        yield return new WaitForSeconds((thisAnim["Attack03r"].length / atkAnimSpeed));
        AudioController.Play("Swish");
        if (defenseMode) thisAnim.Play("Attack03_Def", PlayMode.StopAll); // squash stretch
        else thisAnim.Play("Attack03", PlayMode.StopAll); // squash stretch
        if (thisAnimTrans.localScale.x > 0)
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(-0.15f, 0.1f, 0)), 0.09f, Vector3.right, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1); // size range (x)                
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
        else
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(0.15f, 0.1f, 0)), 0.09f, Vector3.left, 0.4f, hitMask.value);
            Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1); // size range (x)                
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
    /// A plain method, not a coroutine. There is no windup clip or wait, so Swish, the strike clip
    /// and the sweep all happen in the calling frame, and no StopCoroutine call can cancel it.
    /// </summary>
    public virtual void Attack04()
    {
        dash = false;
        dashDir = false;
        atkMode = false;
        nearMode = false;
        AudioController.Play("Swish");
        thisAnim.Play("Attack04", PlayMode.StopAll); // squash stretch
        if (thisAnimTrans.localScale.x > 0)
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(-0.15f, 0.1f, 0)), 0.09f, Vector3.right, 0.4f, hitMask.value);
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
        else
        {
            hits = Physics.SphereCastAll((thisTransform.position + new Vector3(0.15f, 0.1f, 0)), 0.09f, Vector3.left, 0.4f, hitMask.value);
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
    /// Winds up for a fixed 0.48 s instead of a clip length, then plays the throw clip. It leaves
    /// dash, dashDir and nearMode untouched and clears only atkMode.
    /// </summary>
    public virtual IEnumerator Throw()
    {
        thisAnim.Play("throwR", PlayMode.StopAll); // squash stretch
        yield return new WaitForSeconds(0.48f); // def start end time
        AudioController.Play("Swish");
        thisAnim.Play("throw", PlayMode.StopAll); // squash stretch            
        atkMode = false;
    }



    public virtual void AttackTest() // check attack
    {
        // Dash clips are stopped in the calling frame, before the chosen coroutine starts its
        // windup.
        if (thisAnim.IsPlaying("Dash")) thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def")) thisAnim.Stop("Dash_Def");
        // No attack starts while isAttack or jumpAtk is set. isAttack is set by FlipL and FlipR
        // below, and nothing in this file clears it.
        if (!isAttack && !jumpAtk)
        {
            int rand;
            // Random.Range with int arguments excludes the maximum, so rand is 0, 1 or 2, each
            // with a one-third chance.
            rand = UnityEngine.Random.Range(0, 3);
            // Starting by string name is what lets StopCoroutine("Attack01") in Defense and
            // ApplyDamage cancel it. The string form of StopCoroutine does not stop coroutines
            // started from an IEnumerator.
            if (rand == 0) StartCoroutine("Attack01");
            else if (rand == 1) StartCoroutine("Attack02");
            else if (rand == 2) StartCoroutine("Attack03");
        }
    }



    /// <summary>
    /// The counterattack from the block checks only jumpAtk, not isAttack, so it can start even
    /// after FlipL or FlipR has set isAttack.
    /// </summary>
    public virtual void AttackTest_Def() // check attack
    {
        if (thisAnim.IsPlaying("Dash")) thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def")) thisAnim.Stop("Dash_Def");
        // Stops any coroutine started under the name Defense, before the counterattack begins.
        StopCoroutine("Defense");
        // RedFlash is sent to this enemy's own components. DontRequireReceiver keeps it silent if
        // none handles it.
        this.gameObject.SendMessage("RedFlash", SendMessageOptions.DontRequireReceiver);
        if (!jumpAtk)
        {
            int rand;
            // Range(0, 2) yields 0 or 1, so the two defensive attacks are equally likely. Angry
            // and AngerEfx then run in the same frame, whichever attack started.
            rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0) StartCoroutine("Attack01_Def");
            else if (rand == 1) StartCoroutine("Attack02_Def");
            Angry();
            StartCoroutine(AngerEfx());
        }
    }



    /// <summary>
    /// Always chooses Attack03, but only while isAttack is clear. jumpAtk is not checked here,
    /// unlike in AttackTest.
    /// </summary>
    public virtual void AttackDash() // check attack
    {
        if (thisAnim.IsPlaying("Dash")) thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def")) thisAnim.Stop("Dash_Def");
        if (!isAttack) StartCoroutine("Attack03");
    }



    public virtual void ThrowTest() // check attack
    {
        // Guarded only by isAttack, like AttackDash.
        if (!isAttack) StartCoroutine("Throw");
    }



    /// <summary>
    /// A SendMessage receiver that attacks send to layer 24 colliders they hit. It sets isAttack,
    /// which then blocks AttackTest, AttackDash and ThrowTest, and writes a fixed x scale of
    /// -0.000992 while keeping y and z. Because the value is fixed rather than negated, repeated
    /// calls keep the scale negative, so this enemy's next sweep goes left.
    /// </summary>
    public virtual void FlipL()
    {
        isAttack = true;
        Vector3 scale;
        float scaleX;
        float flipX;
        flipX = -0.000992f;
        // localScale returns a struct copy, so the edited copy has to be assigned back for the
        // flip to show.
        scale = thisAnimTrans.localScale;
        flipX = scaleX = ((-0.000992f));
        scale.x = scaleX;
        scale = (thisAnimTrans.localScale = scale);
    }



    /// <summary>
    /// Mirror of FlipL: it also sets isAttack, but writes +0.000992, so this enemy's next sweep
    /// goes right.
    /// </summary>
    public virtual void FlipR()
    {
        isAttack = true;
        Vector3 scale;
        float scaleX;
        float flipX;
        flipX = 0.000992f;
        scale = thisAnimTrans.localScale;
        flipX = scaleX = ((0.000992f));
        scale.x = scaleX;
        scale = (thisAnimTrans.localScale = scale);
    }



    /// <summary>
    /// Block reaction. It resets defStartTime and restarts HitTimeIncrease on gameLogic. Stopping
    /// first means that name is not run twice on gameLogic.
    /// </summary>
    public virtual void Defense()
    {
        defStartTime = 0;
        gameLogic.StopCoroutine("HitTimeIncrease");
        gameLogic.StartCoroutine("HitTimeIncrease");
        // Two flash effects are taken from the PublicPool 0.1 above the body. The delayed Despawn
        // calls return them after 0.4167 s and 0.16 s without a coroutine here.
        flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, (thisTransform.position + new Vector3(0, 0.1f, 0)), Quaternion.Euler(0, 0, 0));
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, (thisTransform.position + new Vector3(0, 0.1f, 0)), Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41666666f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        // Cancels the named attacks mid-windup, so their sweep and the reset to Wander never run.
        // Attack01_Def, Attack02_Def and Attack04 are not in this list.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw"); // stop attack
        // Each clip is stopped only if it is playing. Because the last links are else-if, Hurt02
        // to Hurt04 are checked only when JumpBuffter_Def was not playing.
        if (thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
        if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
        if (thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
        if (thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
        if (thisAnim.IsPlaying("JumpBuffter_Def")) thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
        // Play with its default mode stops other clips on the same layer before Defense starts.
        thisAnim.Play("Defense");
    }



    /// <summary>
    /// Hurt reaction without knockback. startHurt is true from the first line until 0.62 s later,
    /// whatever the clip lengths.
    /// </summary>
    public virtual IEnumerator ApplyDamage(float damage)
    {
        startHurt = true; // play
        // Particle burst of rate 30 with a random start size between 0.04 and 0.05. The fall
        // variants use rate 40.
        par.emissionRate = 30;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f); // size random
        par.Play(); // hit x
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw"); // stop attack

        // check anima
        if (thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
        if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
        if (thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
        if (thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
        if (thisAnim.IsPlaying("JumpBuffter_Def")) thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
        int rand; // hit efx
        // Int Range(1, 5) gives 1 to 4, one value per hurt clip, so exactly one of the four plays.
        rand = UnityEngine.Random.Range(1, 5); // load hit efx
        if (rand == 1) thisAnim.Play("Hurt01");
        else if (rand == 2) thisAnim.Play("Hurt02");
        else if (rand == 3) thisAnim.Play("Hurt03");
        else if (rand == 4) thisAnim.Play("Hurt04");
        // HurtR is queued to start after the hurt clip ends. Its speed of 150 makes it almost
        // instant; a 1.5 s clip would last 0.01 s.
        thisAnim.PlayQueued("HurtR").speed = 150f;
        yield return new WaitForSeconds(0.62f);
        startHurt = false; // stop
    }



    /// <summary>
    /// Knockback launch. It turns ai off, sets the fall flags, picks a sideways speed of 0.15 to
    /// 0.3 and a fall count, and calls FirstJumpSpeed. After 0.8 s it moves the object to layer 14.
    /// </summary>
    public virtual IEnumerator ApplyDamageFall(float damage)
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
        // f is 0, 1 or 2. On the ground fallCount becomes 5, 3 or 4; in the air it becomes 2, 3 or
        // 2, so an airborne hit gives 2 twice as often as 3.
        f = UnityEngine.Random.Range(0, (int)3);
        if (isGround)
        {
            if (f == 0) fallCount = 5;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeed();
        // jumpAir marks a launch that began off the ground. This file sets it but never clears it.
        if (!isGround) jumpAir = true;
        fallAnim = true;
        // Pushes the enemy away from the target along x. At x 2.0 with the target at 1.5, fallX is
        // +fallSpeedx; equal positions also give the positive value.
        if (thisAnimTrans.position.x >= targetTrans.position.x) fallX = fallSpeedx;
        else fallX = -(fallSpeedx);
        // check anima
        if (thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
        if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
        if (thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
        if (thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
        if (thisAnim.IsPlaying("JumpBuffter_Def")) thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
        par.emissionRate = 40f;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f); // size random
        par.Play(); // hit x
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw"); // stop attack
        yield return new WaitForSeconds(0.8f);
        // The layer changes only if the coroutine survives the 0.8 s wait.
        this.gameObject.layer = 14;
    }



    /// <summary>
    /// Throw-launch variant. The sideways speed is faster (0.5 to 0.6), the direction comes from
    /// this enemy's own x scale instead of the target's position, and the damage is shown with
    /// DamageTextThrow.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallThrow(float damage)
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
        f = UnityEngine.Random.Range(0, (int)3);
        if (isGround)
        {
            if (f == 0) fallCount = 5;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 4;
        }
        if (!isGround)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeedThrow();
        if (!isGround) jumpAir = true;
        fallAnim = true;
        // After FlipR (scale +0.000992) fallX is -fallSpeedx, so the enemy slides left. A zero
        // scale also counts as non-negative here.
        if (thisAnimTrans.localScale.x >= 0) fallX = -(fallSpeedx);
        else fallX = (fallSpeedx);
        // check anima
        if (thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
        if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
        if (thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
        if (thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
        if (thisAnim.IsPlaying("JumpBuffter_Def")) thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
        // The float damage is truncated, so 12.9 shows as 12.
        DamageTextThrow((int)damage);
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f); // size random
        par.Play(); // hit x
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw"); // stop attack
        yield return new WaitForSeconds(0.8f);
        this.gameObject.layer = 14; // layer enemy
    }



    /// <summary>
    /// Throw-hit variant with a slower 0.2 to 0.3 speed. It spawns a hit effect and plays ThrowHit
    /// before the shared particle burst.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallThrowHit(int damage)
    {
        fallCount = 0;
        testTime = 0;
        ai = false;
        fallDead = false;
        fallAlive = true;
        fall = true;
        fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
        f = UnityEngine.Random.Range(0, (int)3);
        // Both branches set the same values, so isGround does not affect fallCount here: f of 0 or
        // 2 gives 2, and 1 gives 3.
        if (isGround)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        if (!isGround)
        {
            if (f == 0) fallCount = 2;
            if (f == 1) fallCount = 3;
            if (f == 2) fallCount = 2;
        }
        FirstJumpSpeedThrow();
        if (!isGround) jumpAir = true;
        fallAnim = true;
        // The sign rule is the reverse of ApplyDamageFallThrow: a positive scale gives
        // +fallSpeedx, and zero or negative gives -fallSpeedx. At scale 0 both variants push left.
        if (thisAnimTrans.localScale.x <= 0) fallX = -(fallSpeedx);
        else fallX = (fallSpeedx);
        // check anima
        if (thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
        if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
        if (thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
        if (thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
        if (thisAnim.IsPlaying("JumpBuffter_Def")) thisAnim.Stop("JumpBuffter_Def");
        else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
        else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
        else if (thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
        if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
        hitInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(hitPrefab, (thisTransform.position + new Vector3(0, 0.1f, 0)), Quaternion.Euler(0, 0, 0));
        // The scale is written right after every Spawn, so the effect is at 0.52 here whatever the
        // prefab's own scale is. It is returned to the pool 0.165 s later.
        hitInstance.localScale = new Vector3(0.52f, 0.52f, 0.52f);
        AudioController.Play("ThrowHit");
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(hitInstance, 0.165f);
        DamageTextThrow((int)damage);
        par.emissionRate = 40;
        par.startSize = UnityEngine.Random.Range(0.04f, 0.05f); // size random
        par.Play(); // hit x
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Throw"); // stop attack
        // The same 0.8 s delay before layer 14 applies in all three fall variants. Stopping the
        // coroutine earlier leaves the layer unchanged.
        yield return new WaitForSeconds(0.8f);
        this.gameObject.layer = 14; // layer enemy            
    }
}
