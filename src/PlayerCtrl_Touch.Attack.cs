/*
 * Turns touch-pad and axis input into facing, melee combos, magic, the held charge attack and
 * experience or orb gains for the touch-controlled player. Facing is the sign of
 * thisAnimTrans.localScale.x: the flip methods write it, and the effect spawners read it to mirror
 * their effects. A press goes through AttackBase to Attack, AttackUp or AttackDown. Those either
 * start a combo coroutine by name at once or, early in the current step, only set autoCombo,
 * autoComboUp or autoComboDown. AutoAttack later checks those flags against atkCurTime and starts
 * the buffered step. Holding goes through ComboHold into ChargeKeep, and StopChargeKeep decides
 * between cancelling and ComboCharge.
 */
using System.Collections;
using UnityEngine;
public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Turns the character toward the current input, but only when nothing blocks it. On the ground
    /// no combo, hurt, magic, dodge or get-up state may be active. In the air only ComboFall,
    /// MagicRush and the two air magic animations block it. The two outer blocks can't both run,
    /// since one needs isGround and the other !isGround.
    /// </summary>
    public virtual void FlipCharacter()
    {
        // Branches are tried in order: pad right, axis hv[0] right, pad left, axis left, and the
        // first match wins. Each one also needs the current sign to be the opposite one, so the
        // scale is only written on a real turn. Input within ±0.001 counts as none, so releasing
        // the pad keeps the last facing.
        if (isGround && !isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isCombo02Plus && !isCombo05 && !isHurt && !isMagic && !isDodge && !isComboUp && !isComboWhirl && !isComboCharge && !isComboFall && !isMagicRush && !thisAnimation.IsPlaying("GetUp"))
        {
            // Example: pad x 0.4 while scale x is -0.000897 sets it to +0.000897. The same pad x
            // with an already positive scale skips this branch, and the later branches are tried.
            if (movePad.padTouchPosition.x > 0.001f && thisAnimTrans.localScale.x < 0)
            {
                // Only the sign of the written x scale changes between branches; its size is the
                // same in every flip branch, and the y and z scale are kept as they were.
                float facingX = 0.000897f;
                Vector3 scale = this.thisAnimTrans.localScale;
                scale.x = facingX;
                this.thisAnimTrans.localScale = scale;
            }
            else
            {
                // The axis only counts while movePad.canMove is true; the pad position is read
                // without that flag.
                if (this.movePad.canMove && Input.GetAxis(this.hv[0]) > 0.001f && this.thisAnimTrans.localScale.x < 0)
                {
                    float facingX = 0.000897f;
                    Vector3 scale = this.thisAnimTrans.localScale;
                    scale.x = facingX;
                    this.thisAnimTrans.localScale = scale;
                }
                else
                {
                    if (this.movePad.padTouchPosition.x < -0.001f && this.thisAnimTrans.localScale.x > 0)
                    {
                        float facingX = -0.000897f;
                        Vector3 scale = this.thisAnimTrans.localScale;
                        scale.x = facingX;
                        this.thisAnimTrans.localScale = scale;
                    }
                    else
                    {
                        if (this.movePad.canMove && Input.GetAxis(this.hv[0]) < -0.001f && this.thisAnimTrans.localScale.x > 0)
                        {
                            float facingX = -0.000897f;
                            Vector3 scale = this.thisAnimTrans.localScale;
                            scale.x = facingX;
                            this.thisAnimTrans.localScale = scale;
                        }
                    }
                }
            }
        }
        // Air case with the same four checks in the same order. Most combo flags are not tested
        // here, so the character can still turn during air combos other than ComboFall and
        // MagicRush, unless MagicAir or MagicAirR is playing.
        if (!this.isGround && !this.isComboFall && !this.isMagicRush && !this.thisAnimation.IsPlaying("MagicAirR") && !this.thisAnimation.IsPlaying("MagicAir"))
        {
            if (this.movePad.padTouchPosition.x > 0.001f && this.thisAnimTrans.localScale.x < 0)
            {
                float facingX = 0.000897f;
                Vector3 scale = this.thisAnimTrans.localScale;
                scale.x = facingX;
                this.thisAnimTrans.localScale = scale;
            }
            else
            {
                if (this.movePad.canMove && Input.GetAxis(this.hv[0]) > 0.001f && this.thisAnimTrans.localScale.x < 0)
                {
                    float facingX = 0.000897f;
                    Vector3 scale = this.thisAnimTrans.localScale;
                    scale.x = facingX;
                    this.thisAnimTrans.localScale = scale;
                }
                else
                {
                    if (this.movePad.padTouchPosition.x < -0.001f && this.thisAnimTrans.localScale.x > 0)
                    {
                        float facingX = -0.000897f;
                        Vector3 scale = this.thisAnimTrans.localScale;
                        scale.x = facingX;
                        this.thisAnimTrans.localScale = scale;
                    }
                    else
                    {
                        if (this.movePad.canMove && Input.GetAxis(this.hv[0]) < -0.001f && this.thisAnimTrans.localScale.x > 0)
                        {
                            float facingX = -0.000897f;
                            Vector3 scale = this.thisAnimTrans.localScale;
                            scale.x = facingX;
                            this.thisAnimTrans.localScale = scale;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets facing from input with no state guard and without reading the current sign, so it may
    /// rewrite a scale that already matches. ComboCharge calls it before spawning its spin effect,
    /// so the effect mirrors the new facing. With no input beyond ±0.001 the facing stays as it
    /// was.
    /// </summary>
    public virtual void AtkFlip()
    {
        // The pad wins over the axis, and right is checked before left.
        if (this.movePad.padTouchPosition.x > 0.001f)
        {
            float facingX = 0.000897f;
            Vector3 scale = this.thisAnimTrans.localScale;
            scale.x = facingX;
            this.thisAnimTrans.localScale = scale;
        }
        else
        {
            if (this.movePad.canMove && Input.GetAxis(this.hv[0]) > 0.001f)
            {
                float facingX = 0.000897f;
                Vector3 scale = this.thisAnimTrans.localScale;
                scale.x = facingX;
                this.thisAnimTrans.localScale = scale;
            }
            else
            {
                if (this.movePad.padTouchPosition.x < -0.001f)
                {
                    float facingX = -0.000897f;
                    Vector3 scale = this.thisAnimTrans.localScale;
                    scale.x = facingX;
                    this.thisAnimTrans.localScale = scale;
                }
                else
                {
                    if (this.movePad.canMove && Input.GetAxis(this.hv[0]) < -0.001f)
                    {
                        float facingX = -0.000897f;
                        Vector3 scale = this.thisAnimTrans.localScale;
                        scale.x = facingX;
                        this.thisAnimTrans.localScale = scale;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows the same rules as AtkFlip. The pad comes first, then the axis if canMove is set,
    /// right before left, and nothing changes when both are within ±0.001.
    /// </summary>
    public virtual void DodgeFlip()
    {
        if (this.movePad.padTouchPosition.x > 0.001f)
        {
            float facingX = 0.000897f;
            Vector3 scale = this.thisAnimTrans.localScale;
            scale.x = facingX;
            this.thisAnimTrans.localScale = scale;
        }
        else
        {
            if (this.movePad.canMove && Input.GetAxis(this.hv[0]) > 0.001f)
            {
                float facingX = 0.000897f;
                Vector3 scale = this.thisAnimTrans.localScale;
                scale.x = facingX;
                this.thisAnimTrans.localScale = scale;
            }
            else
            {
                if (this.movePad.padTouchPosition.x < -0.001f)
                {
                    float facingX = -0.000897f;
                    Vector3 scale = this.thisAnimTrans.localScale;
                    scale.x = facingX;
                    this.thisAnimTrans.localScale = scale;
                }
                else
                {
                    if (this.movePad.canMove && Input.GetAxis(this.hv[0]) < -0.001f)
                    {
                        float facingX = -0.000897f;
                        Vector3 scale = this.thisAnimTrans.localScale;
                        scale.x = facingX;
                        this.thisAnimTrans.localScale = scale;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets moveSpeed from the two axes hv[0] and hv[1]. The factor is 0.44 when both are beyond
    /// ±0.001 and 0.46 otherwise, scaled by cutSpeed and moveSpeedModify. Example: cutSpeed 1 and
    /// moveSpeedModify 0.5 give 0.22 with both axes held and 0.23 otherwise. The touch pad plays no
    /// part here.
    /// </summary>
    public virtual void ChangeMoveSpeed()
    {
        if (Mathf.Abs(Input.GetAxis(this.hv[0])) > 0.001f && Mathf.Abs(Input.GetAxis(this.hv[1])) > 0.001f)
        {
            this.moveSpeed = 0.44f * this.cutSpeed * this.moveSpeedModify;
        }
        else
        {
            this.moveSpeed = 0.46f * this.cutSpeed * this.moveSpeedModify;
        }
    }

    /// <summary>
    /// Entry point for an attack press. While no snapping, snappingTap or catching is active, it
    /// picks a direction and forwards the press. Otherwise the press only counts toward breaking a
    /// snap.
    /// </summary>
    public virtual void AttackBase()
    {
        if (!this.snapping && !this.snappingTap && !this.catching)
        {
            // Dragon, fist or barrier mode drop the press entirely, both on the ground and in the
            // air.
            if (this.isGround && !this.dragonMode && !this.fistMode && !this.barrierMode)
            {
                // The press goes up when the pad angle lies in [-32.5, 32.5) while the pad is
                // touched, or when axis hv[1] exceeds 0.5. The angle only counts with a non-zero
                // pad position. Example: angle 10 with the pad held goes to AttackUp, while angle
                // 90 falls through to Attack.
                if ((this.movePad.angle >= -32.5f && this.movePad.angle < 32.5f && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) > 0.5f)
                {
                    this.AttackUp();
                }
                else
                {
                    // Down covers angles of 147.5 and over or below -147.5, an arc of 32.5 degrees
                    // on each side of 180 that mirrors the up arc. For example, angle -170 goes to
                    // AttackDown. Axis hv[1] below -0.5 also counts.
                    if (((this.movePad.angle >= 147.5f || this.movePad.angle < -147.5f) && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) < -0.5f)
                    {
                        this.AttackDown();
                    }
                    else
                    {
                        this.Attack();
                    }
                }
            }
            else
            {
                // In the air the direction is ignored, and every allowed press goes to Attack.
                if (!this.isGround && !this.dragonMode && !this.fistMode && !this.barrierMode)
                {
                    this.Attack();
                }
            }
            // Returning here keeps a normal press from also counting as a snap tap.
            return;
        }
        // Each press while both snapping and snappingTap are set adds one tap. Snapping without
        // snappingTap, or catching alone, drops the press.
        if (this.snapping && this.snappingTap)
        {
            this.snappingTapCount++;
            // With snappingTapCountMax at, say, 5, the fifth press starts SnapFalse. The count is
            // not reset here, so later presses start it again while both flags stay set.
            if (this.snappingTapCount >= this.snappingTapCountMax)
            {
                base.StartCoroutine("SnapFalse");
            }
        }
    }

    /// <summary>
    /// Handles a plain attack press. Nothing happens while falling, in a jump-buffer, rush-buffer
    /// or get-up animation, or during dodgeLimit, a super combo or killMode. Otherwise the current
    /// combo step picks the next one: early in a step the press is only buffered in autoCombo, and
    /// later it starts the next coroutine at once. autoCatch on the ground replaces any such start
    /// with DodgeButton.
    /// </summary>
    public virtual void Attack()
    {
        if (!this.fall && !this.thisAnimation.IsPlaying("JumpBuffer01") && !this.thisAnimation.IsPlaying("MagicRushBuffer") && !this.thisAnimation.IsPlaying("GetUp") && !this.dodgeLimit && !this.isSuperCombo && !this.killMode)
        {
            // The jump animations are stopped even when the press ends up buffered or matches no
            // branch.
            this.thisAnimation.Stop("Jump");
            this.thisAnimation.Stop("Jump02");
            // Idle means none of these flags is set, and the first hit is the coroutine named in
            // func[0]. func holds coroutine and pool names, since its entries are passed to
            // StartCoroutine and used as a pool key.
            if (!this.isCombo01 && !this.isCombo02 && !this.isCombo03 && !this.isCombo04 && !this.isCombo02Plus && !this.isCombo05 && !this.isHurt && !this.isMagic && !this.isComboUp && !this.isComboWhirl && !this.isComboCharge && !this.isComboFall && !this.isMagicRush)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine(this.func[0]);
                }
            }
            else
            {
                // In Combo01, a press in (0, 0.17] only sets autoCombo, and AutoAttack starts the
                // next step once atkCurTime reaches 0.19. At atkCurTime 0 neither Combo01 branch
                // matches.
                if (this.isCombo01 && this.atkCurTime > 0f && this.atkCurTime <= 0.17f)
                {
                    this.autoCombo = true;
                }
                else
                {
                    // Past 0.17 the press starts func[1] at once instead of buffering.
                    if (this.isCombo01 && this.atkCurTime > 0.17f)
                    {
                        if (this.autoCatch && this.isGround)
                        {
                            this.DodgeButton();
                        }
                        else
                        {
                            base.StartCoroutine(this.func[1]);
                        }
                    }
                    else
                    {
                        // Combo02 and Combo03 work the same way with a 0.2 limit, leading to
                        // func[2] and func[3].
                        if (this.isCombo02 && this.atkCurTime > 0f && this.atkCurTime <= 0.2f)
                        {
                            this.autoCombo = true;
                        }
                        else
                        {
                            if (this.isCombo02 && this.atkCurTime > 0.2f)
                            {
                                if (this.autoCatch && this.isGround)
                                {
                                    this.DodgeButton();
                                }
                                else
                                {
                                    base.StartCoroutine(this.func[2]);
                                }
                            }
                            else
                            {
                                if (this.isCombo03 && this.atkCurTime > 0f && this.atkCurTime <= 0.2f)
                                {
                                    this.autoCombo = true;
                                }
                                else
                                {
                                    if (this.isCombo03 && this.atkCurTime > 0.2f)
                                    {
                                        if (this.autoCatch && this.isGround)
                                        {
                                            this.DodgeButton();
                                        }
                                        else
                                        {
                                            base.StartCoroutine(this.func[3]);
                                        }
                                    }
                                    else
                                    {
                                        // Combo02Plus buffers below 0.42 and repeats Combo02Plus
                                        // above it. At exactly 0.42 neither branch matches and the
                                        // press has no effect.
                                        if (this.isCombo02Plus && this.atkCurTime > 0f && this.atkCurTime < 0.42f)
                                        {
                                            this.autoCombo = true;
                                        }
                                        else
                                        {
                                            if (this.isCombo02Plus && this.atkCurTime > 0.42f)
                                            {
                                                if (this.autoCatch && this.isGround)
                                                {
                                                    this.DodgeButton();
                                                }
                                                else
                                                {
                                                    base.StartCoroutine("Combo02Plus");
                                                }
                                            }
                                            else
                                            {
                                                // During ComboFall either window ends in a coin
                                                // flip. Random.Range(0, 2) on ints gives 0 or 1, so
                                                // AttackUp and AttackDown each get about half the
                                                // presses. Those methods then apply their own
                                                // ComboFall windows.
                                                if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0f && this.atkCurTime < 0.1f)
                                                {
                                                    if (this.autoCatch && this.isGround)
                                                    {
                                                        this.DodgeButton();
                                                    }
                                                    else
                                                    {
                                                        int roll = 0;
                                                        roll = UnityEngine.Random.Range(0, 2);
                                                        if (roll == 0)
                                                        {
                                                            this.AttackUp();
                                                        }
                                                        else
                                                        {
                                                            this.AttackDown();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0.1f)
                                                    {
                                                        if (this.autoCatch && this.isGround)
                                                        {
                                                            this.DodgeButton();
                                                        }
                                                        else
                                                        {
                                                            int roll = UnityEngine.Random.Range(0, 2);
                                                            if (roll == 0)
                                                            {
                                                                this.AttackUp();
                                                            }
                                                            else
                                                            {
                                                                this.AttackDown();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Combo04 is handled after the chain, which has no Combo04 case, so this part runs for
            // every press that passes the outer guards. On the ground both windows flip the same
            // coin. Example: isCombo04 at atkCurTime 0.2 rolls 0, AttackUp sees Combo04 below 0.38
            // and sets autoComboUp.
            if (this.isGround)
            {
                if (this.isCombo04 && this.atkCurTime > 0f && this.atkCurTime < 0.38f)
                {
                    if (this.autoCatch && this.isGround)
                    {
                        this.DodgeButton();
                    }
                    else
                    {
                        int roll = UnityEngine.Random.Range(0, 2);
                        if (roll == 0)
                        {
                            this.AttackUp();
                        }
                        else
                        {
                            this.AttackDown();
                        }
                    }
                }
                // These are separate ifs, but the ranges (0, 0.38) and above 0.38 don't overlap,
                // so at most one runs. At exactly 0.38 neither runs.
                if (this.isCombo04 && this.atkCurTime > 0.38f)
                {
                    if (this.autoCatch && this.isGround)
                    {
                        this.DodgeButton();
                    }
                    else
                    {
                        int roll = UnityEngine.Random.Range(0, 2);
                        if (roll == 0)
                        {
                            this.AttackUp();
                        }
                        else
                        {
                            this.AttackDown();
                        }
                    }
                }
            }
            else
            {
                // In the air, a press before 0.38 buffers autoCombo, which AutoAttack turns into
                // ComboFall once atkCurTime reaches 0.38. A later press starts ComboFall at once.
                if (this.isCombo04 && this.atkCurTime > 0f && this.atkCurTime < 0.38f)
                {
                    this.autoCombo = true;
                }
                if (this.isCombo04 && this.atkCurTime > 0.38f)
                {
                    if (this.autoCatch && this.isGround)
                    {
                        this.DodgeButton();
                    }
                    else
                    {
                        base.StartCoroutine("ComboFall");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Upward press: idle starts ComboUp, and each combo step either buffers autoComboUp early or
    /// starts ComboUp later. Unlike Attack, it does not check the GetUp or MagicRushBuffer
    /// animations. The buffer limits are 0.17 for Combo01, 0.2 for Combo02 and Combo03, 0.38 for
    /// Combo04, 0.48 for Combo02Plus and Combo05, and 0.1 for ComboFall.
    /// </summary>
    public virtual void AttackUp()
    {
        if (!this.fall && !this.thisAnimation.IsPlaying("JumpBuffer01") && !this.dodgeLimit && !this.isSuperCombo && !this.killMode)
        {
            this.thisAnimation.Stop("Jump");
            this.thisAnimation.Stop("Jump02");
            if (!this.isCombo01 && !this.isCombo02 && !this.isCombo03 && !this.isCombo04 && !this.isCombo02Plus && !this.isCombo05 && !this.isHurt && !this.isMagic && !this.isComboUp && !this.isComboWhirl && !this.isComboCharge && !this.isComboFall && !this.isMagicRush)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            else
            {
                if (this.isCombo01 && this.atkCurTime > 0f && this.atkCurTime <= 0.17f)
                {
                    this.autoComboUp = true;
                }
                else
                {
                    if (this.isCombo01 && this.atkCurTime > 0.17f)
                    {
                        if (this.autoCatch && this.isGround)
                        {
                            this.DodgeButton();
                        }
                        else
                        {
                            base.StartCoroutine("ComboUp");
                        }
                    }
                    else
                    {
                        // Combo02 buffers only below 0.2 here, so a press at exactly 0.2 matches
                        // neither branch. Combo03 below includes 0.2 in its buffer window.
                        if (this.isCombo02 && this.atkCurTime > 0f && this.atkCurTime < 0.2f)
                        {
                            this.autoComboUp = true;
                        }
                        else
                        {
                            if (this.isCombo02 && this.atkCurTime > 0.2f)
                            {
                                if (this.autoCatch && this.isGround)
                                {
                                    this.DodgeButton();
                                }
                                else
                                {
                                    base.StartCoroutine("ComboUp");
                                }
                            }
                            else
                            {
                                if (this.isCombo03 && this.atkCurTime > 0f && this.atkCurTime <= 0.2f)
                                {
                                    this.autoComboUp = true;
                                }
                                else
                                {
                                    if (this.isCombo03 && this.atkCurTime > 0.2f)
                                    {
                                        if (this.autoCatch && this.isGround)
                                        {
                                            this.DodgeButton();
                                        }
                                        else
                                        {
                                            base.StartCoroutine("ComboUp");
                                        }
                                    }
                                    else
                                    {
                                        // Unlike Attack, Combo04 sits in the chain here and is
                                        // handled the same way on the ground and in the air.
                                        if (this.isCombo04 && this.atkCurTime > 0f && this.atkCurTime < 0.38f)
                                        {
                                            this.autoComboUp = true;
                                        }
                                        else
                                        {
                                            if (this.isCombo04 && this.atkCurTime > 0.38f)
                                            {
                                                if (this.autoCatch && this.isGround)
                                                {
                                                    this.DodgeButton();
                                                }
                                                else
                                                {
                                                    base.StartCoroutine("ComboUp");
                                                }
                                            }
                                            else
                                            {
                                                if (this.isCombo02Plus && this.atkCurTime > 0f && this.atkCurTime < 0.48f)
                                                {
                                                    this.autoComboUp = true;
                                                }
                                                else
                                                {
                                                    if (this.isCombo02Plus && this.atkCurTime > 0.48f)
                                                    {
                                                        if (this.autoCatch && this.isGround)
                                                        {
                                                            this.DodgeButton();
                                                        }
                                                        else
                                                        {
                                                            base.StartCoroutine("ComboUp");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Of Attack, AttackUp and AttackDown, only this
                                                        // method reacts to Combo05.
                                                        if (this.isCombo05 && this.atkCurTime > 0f && this.atkCurTime < 0.48f)
                                                        {
                                                            this.autoComboUp = true;
                                                        }
                                                        else
                                                        {
                                                            if (this.isCombo05 && this.atkCurTime > 0.48f)
                                                            {
                                                                if (this.autoCatch && this.isGround)
                                                                {
                                                                    this.DodgeButton();
                                                                }
                                                                else
                                                                {
                                                                    base.StartCoroutine("ComboUp");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0f && this.atkCurTime < 0.1f)
                                                                {
                                                                    this.autoComboUp = true;
                                                                }
                                                                else
                                                                {
                                                                    if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0.1f)
                                                                    {
                                                                        if (this.autoCatch && this.isGround)
                                                                        {
                                                                            this.DodgeButton();
                                                                        }
                                                                        else
                                                                        {
                                                                            base.StartCoroutine("ComboUp");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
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
    /// Downward press: idle starts Combo01Plus. Combo01 to Combo03 follow Attack exactly, buffering
    /// autoCombo and leading to func[1] to func[3]. The later steps buffer autoComboDown and lead
    /// to Combo02Plus or, from ComboFall, to Combo02Plus02. Combo05 has no case, so a down press
    /// during it does nothing.
    /// </summary>
    public virtual void AttackDown()
    {
        if (!this.fall && !this.thisAnimation.IsPlaying("JumpBuffer01") && !this.dodgeLimit && !this.isSuperCombo && !this.killMode)
        {
            this.thisAnimation.Stop("Jump");
            this.thisAnimation.Stop("Jump02");
            if (!this.isCombo01 && !this.isCombo02 && !this.isCombo03 && !this.isCombo04 && !this.isCombo02Plus && !this.isCombo05 && !this.isHurt && !this.isMagic && !this.isComboUp && !this.isComboWhirl && !this.isComboCharge && !this.isComboFall && !this.isMagicRush)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("Combo01Plus");
                }
            }
            else
            {
                // This part sets Attack's flag, autoCombo. AutoAttack replays that flag and can
                // turn the press into ComboUp if the pad is held up at that moment.
                if (this.isCombo01 && this.atkCurTime > 0f && this.atkCurTime <= 0.17f)
                {
                    this.autoCombo = true;
                }
                else
                {
                    if (this.isCombo01 && this.atkCurTime > 0.17f)
                    {
                        if (this.autoCatch && this.isGround)
                        {
                            this.DodgeButton();
                        }
                        else
                        {
                            base.StartCoroutine(this.func[1]);
                        }
                    }
                    else
                    {
                        if (this.isCombo02 && this.atkCurTime > 0f && this.atkCurTime <= 0.2f)
                        {
                            this.autoCombo = true;
                        }
                        else
                        {
                            if (this.isCombo02 && this.atkCurTime > 0.2f)
                            {
                                if (this.autoCatch && this.isGround)
                                {
                                    this.DodgeButton();
                                }
                                else
                                {
                                    base.StartCoroutine(this.func[2]);
                                }
                            }
                            else
                            {
                                if (this.isCombo03 && this.atkCurTime > 0f && this.atkCurTime <= 0.2f)
                                {
                                    this.autoCombo = true;
                                }
                                else
                                {
                                    if (this.isCombo03 && this.atkCurTime > 0.2f)
                                    {
                                        if (this.autoCatch && this.isGround)
                                        {
                                            this.DodgeButton();
                                        }
                                        else
                                        {
                                            base.StartCoroutine(this.func[3]);
                                        }
                                    }
                                    else
                                    {
                                        if (this.isCombo02Plus && this.atkCurTime > 0f && this.atkCurTime < 0.42f)
                                        {
                                            this.autoComboDown = true;
                                        }
                                        else
                                        {
                                            if (this.isCombo02Plus && this.atkCurTime > 0.42f)
                                            {
                                                if (this.autoCatch && this.isGround)
                                                {
                                                    this.DodgeButton();
                                                }
                                                else
                                                {
                                                    base.StartCoroutine("Combo02Plus");
                                                }
                                            }
                                            else
                                            {
                                                // Both Combo04 windows lead to Combo02Plus, in the
                                                // air as well, since no isGround check is made here.
                                                if (this.isCombo04 && this.atkCurTime > 0f && this.atkCurTime < 0.38f)
                                                {
                                                    this.autoComboDown = true;
                                                }
                                                else
                                                {
                                                    if (this.isCombo04 && this.atkCurTime > 0.38f)
                                                    {
                                                        if (this.autoCatch && this.isGround)
                                                        {
                                                            this.DodgeButton();
                                                        }
                                                        else
                                                        {
                                                            base.StartCoroutine("Combo02Plus");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0f && this.atkCurTime < 0.1f)
                                                        {
                                                            this.autoComboDown = true;
                                                        }
                                                        else
                                                        {
                                                            if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0.1f)
                                                            {
                                                                if (this.autoCatch && this.isGround)
                                                                {
                                                                    this.DodgeButton();
                                                                }
                                                                else
                                                                {
                                                                    base.StartCoroutine("Combo02Plus02");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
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
    /// Replays a buffered press once the current step has run long enough. It reads autoCombo,
    /// autoComboUp and autoComboDown independently and does not clear them. Every check is a
    /// separate if, so one call can start more than one coroutine when several flags and steps are
    /// true together. Example: a Combo01 press buffered at 0.1 fires here once atkCurTime reaches
    /// 0.19.
    /// </summary>
    public virtual void AutoAttack()
    {
        if (this.autoCombo)
        {
            if (this.isCombo01 && this.atkCurTime >= 0.19f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    // The direction is read at replay time, not at the time of the press. On the
                    // ground, a pad angle in [-32.5, 32.5) with the pad touched, or hv[1] above
                    // 0.5, turns the buffered hit into ComboUp.
                    if (this.isGround && ((this.movePad.angle >= -32.5f && this.movePad.angle < 32.5f && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) > 0.5f))
                    {
                        base.StartCoroutine("ComboUp");
                    }
                    else
                    {
                        base.StartCoroutine(this.func[1]);
                    }
                }
            }
            // Example: in Combo02, a press at 0.1 set autoCombo. At 0.2 this branch starts ComboUp
            // if the pad points up, otherwise func[2].
            if (this.isCombo02 && this.atkCurTime >= 0.2f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    if (this.isGround && ((this.movePad.angle >= -32.5f && this.movePad.angle < 32.5f && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) > 0.5f))
                    {
                        base.StartCoroutine("ComboUp");
                    }
                    else
                    {
                        base.StartCoroutine(this.func[2]);
                    }
                }
            }
            if (this.isCombo03 && this.atkCurTime >= 0.2f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    if (this.isGround && ((this.movePad.angle >= -32.5f && this.movePad.angle < 32.5f && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) > 0.5f))
                    {
                        base.StartCoroutine("ComboUp");
                    }
                    else
                    {
                        base.StartCoroutine(this.func[3]);
                    }
                }
            }
            // Combo02Plus needs strictly more than 0.42 here, so it waits until atkCurTime passes
            // that value.
            if (this.isCombo02Plus && this.atkCurTime > 0.42f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    if (this.isGround && ((this.movePad.angle >= -32.5f && this.movePad.angle < 32.5f && (this.movePad.padTouchPosition.x != 0f || this.movePad.padTouchPosition.y != 0f)) || Input.GetAxis(this.hv[1]) > 0.5f))
                    {
                        base.StartCoroutine("ComboUp");
                    }
                    else
                    {
                        base.StartCoroutine("Combo02Plus");
                    }
                }
            }
            // A buffered plain press during ComboFall becomes Combo02Plus02 after 0.1.
            if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime > 0.1f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("Combo02Plus02");
                }
            }
            // Combo04 only continues in the air, into ComboFall. On the ground without autoCatch
            // nothing starts.
            if (this.isCombo04 && this.atkCurTime >= 0.38f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    if (!this.isGround)
                    {
                        base.StartCoroutine("ComboFall");
                    }
                }
            }
        }
        // Up buffer: every step leads to ComboUp once its threshold is met, using the same limits
        // as AttackUp.
        if (this.autoComboUp)
        {
            if (this.isCombo01 && this.atkCurTime >= 0.19f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.isCombo02 && this.atkCurTime >= 0.2f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.isCombo03 && this.atkCurTime >= 0.2f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.isCombo04 && this.atkCurTime >= 0.38f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.isCombo05 && this.atkCurTime >= 0.48f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.isCombo02Plus && this.atkCurTime >= 0.48f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
            if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime >= 0.1f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("ComboUp");
                }
            }
        }
        // The down buffer covers only the steps that AttackDown buffers into autoComboDown.
        // Combo02Plus and Combo04 lead to Combo02Plus, and ComboFall leads to Combo02Plus02.
        if (this.autoComboDown)
        {
            if (this.isCombo02Plus && this.atkCurTime > 0.42f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("Combo02Plus");
                }
            }
            if (this.isCombo04 && this.atkCurTime >= 0.38f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("Combo02Plus");
                }
            }
            if (this.thisAnimation.IsPlaying("ComboFall") && this.atkCurTime >= 0.1f)
            {
                if (this.autoCatch && this.isGround)
                {
                    this.DodgeButton();
                }
                else
                {
                    base.StartCoroutine("Combo02Plus02");
                }
            }
        }
    }

    /// <summary>
    /// Starts the charge hold when all of these hold: holdAtkTime is at least 0.2, playerLevel has
    /// reached gl.lv_Charge, the player is on the ground and Combo01 is active. SP is only compared
    /// here; ComboCharge is the step that calls FireExpSp.
    /// </summary>
    public virtual void ComboHold()
    {
        if (this.holdAtkTime >= 0.2f && this.eL.playerLevel >= this.gl.lv_Charge && this.isGround && this.isCombo01)
        {
            if (this.spLogic.sp >= this.spLogic.fireExpSp)
            {
                base.StartCoroutine("ChargeKeep");
            }
            else
            {
                // Without enough SP the smoke plays once and canLack is cleared, so repeated calls
                // while still short don't replay it. This method never sets canLack back to true.
                if (this.canLack)
                {
                    this.LackSpSmoke();
                    this.canLack = false;
                }
            }
        }
    }

    /// <summary>
    /// Signals missing SP by shaking the camera and playing the LackSmoke sound. It then spawns a
    /// pooled smoke 0.12 in front of the character and 0.06 above it, tilted 35 degrees about x.
    /// </summary>
    public virtual void LackSpSmoke()
    {
        this.cameraCtrl.Shake04();
        AudioController.Play("LackSmoke");
        // A positive localScale.x means facing right, so the smoke goes to +x with a positive
        // scale. Otherwise it goes to -x with its scale mirrored.
        if (this.thisAnimTrans.localScale.x > 0f)
        {
            this.lackInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.lackPrefab, new Vector3(this.thisTransform.position.x + 0.12f, this.thisTransform.position.y + 0.06f, this.thisTransform.position.z), Quaternion.Euler(35f, 0f, 0f));
            float smokeX = 0.0009f;
            Vector3 smokeScale = this.lackInstance.localScale;
            smokeScale.x = smokeX;
            this.lackInstance.localScale = smokeScale;
            // The pool despawns the smoke after 0.62 s on its own, so the field can be cleared at
            // once without losing track of it.
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.lackInstance, 0.62f);
            this.lackInstance = null;
        }
        else
        {
            this.lackInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.lackPrefab, new Vector3(this.thisTransform.position.x - 0.12f, this.thisTransform.position.y + 0.06f, this.thisTransform.position.z), Quaternion.Euler(35f, 0f, 0f));
            float smokeX = -0.0009f;
            Vector3 smokeScale = this.lackInstance.localScale;
            smokeScale.x = smokeX;
            this.lackInstance.localScale = smokeScale;
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.lackInstance, 0.62f);
            this.lackInstance = null;
        }
    }

    /// <summary>
    /// Begins the hold pose. It stops Combo01, plays ComboChargeR, and after 0.16 s moves to
    /// ComboChargeR2 with a shake, a sound, a charge effect and a glow. StopChargeKeep uses
    /// whichever of the two animations is playing to tell a short hold from a full one.
    /// </summary>
    public virtual IEnumerator ChargeKeep()
    {
        // Stopping by name only affects a Combo01 coroutine that was started by its string name.
        base.StopCoroutine("Combo01");
        this.thisAnimation.Play("ComboChargeR");
        // The 0.16 s wait is the window in which StopChargeKeep can still cancel the charge.
        yield return new WaitForSeconds(0.16f);
        this.thisAnimation.Play("ComboChargeR2");
        this.Shake();
        AudioController.Play("ChargeEFX");
        // The charge effect comes from the pool whose name is stored in func[16], and that pool
        // takes it back after 0.44 s.
        this.chargeInstance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.chargePrefab, this.thisTransform.position + new Vector3(0f, 0.08f, 0f), Quaternion.Euler(0f, 0f, 0f));
        PathologicalGames.PoolManager.Pools[this.func[16]].Despawn(this.chargeInstance, 0.44f);
        this.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.magicGlowPrefab, this.thisTransform.position + new Vector3(0f, 0.08f, 0f), Quaternion.Euler(35f, 0f, 0f));
        // DontRequireReceiver lets ChargeColor be sent even when no component on the glow handles
        // it.
        if (this.magicGlowInstance != null)
        {
            this.magicGlowInstance.SendMessage("ChargeColor", SendMessageOptions.DontRequireReceiver);
        }
        this.chargeInstance = null;
        this.magicGlowInstance = null;
    }

    /// <summary>
    /// Ends the hold, but only during isComboCharge without rushKeep. If ComboChargeR is still
    /// playing, ChargeKeep is stopped before it can switch to ComboChargeR2, and the pose returns
    /// through Combo01toIdle. Once ComboChargeR2 plays, the charged spin ComboCharge starts.
    /// </summary>
    public virtual void StopChargeKeep()
    {
        if (this.isComboCharge && !this.rushKeep)
        {
            if (this.thisAnimation.IsPlaying("ComboChargeR"))
            {
                // ChargeKeep must be stopped first. Otherwise its pending 0.16 s wait would still
                // end, play ComboChargeR2 and spawn the effects after the cancel.
                base.StopCoroutine("ChargeKeep");
                this.thisAnimation.Stop("ComboChargeR");
                this.thisAnimation.Play("Combo01toIdle");
            }
            if (this.thisAnimation.IsPlaying("ComboChargeR2"))
            {
                base.StartCoroutine("ComboCharge");
            }
        }
    }

    /// <summary>
    /// Runs the charged spin. Its length is 0.8 s plus a bonus picked by skill03Lv; levels other
    /// than 1, 2 or 3 get no bonus. Example: skill03Lv 2 with skill03Lv2Time 0.4 gives 1.2 s. After
    /// that, ComboChargeBuffer plays for its own length before Combo01toIdle.
    /// </summary>
    public virtual IEnumerator ComboCharge()
    {
        this.comboChargeDurTime = 0.8f;
        if (this.skill03Lv == 1)
        {
            this.comboChargeDurTime += this.skill03Lv1Time;
        }
        else
        {
            if (this.skill03Lv == 2)
            {
                this.comboChargeDurTime += this.skill03Lv2Time;
            }
            else
            {
                if (this.skill03Lv == 3)
                {
                    this.comboChargeDurTime += this.skill03Lv3Time;
                }
            }
        }
        // FireExpSp is called once per spin, at its start.
        this.spLogic.FireExpSp();
        // Facing is taken from the current input before the spin effect reads it for mirroring.
        this.AtkFlip();
        // Clearing all three buffers and atkCurTime stops AutoAttack from replaying a press
        // buffered before the charge.
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.atkCurTime = 0f;
        // The spin effect is spawned as a child of thisTransform, so it moves with the player. Its
        // x scale is set to ±0.09 to match facing, with zero counting as left.
        this.chargeSpinEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.chargeSpinEfxPrefab, this.thisTransform.position + new Vector3(0f, 0.1045f, 0.0614f), Quaternion.Euler(35f, 0f, 0f), this.thisTransform);
        if (this.thisAnimTrans.localScale.x <= 0f)
        {
            Vector3 spinScale = this.chargeSpinEfxInstance.localScale;
            spinScale.x = -0.09f;
            this.chargeSpinEfxInstance.localScale = spinScale;
        }
        else
        {
            Vector3 spinScale = this.chargeSpinEfxInstance.localScale;
            spinScale.x = 0.09f;
            this.chargeSpinEfxInstance.localScale = spinScale;
        }
        this.thisAnimation.Play("ComboCharge");
        AudioController.Play("SwishWhirl");
        // ChargeAttack02 runs alongside this coroutine, not after it.
        base.StartCoroutine("ChargeAttack02");
        yield return new WaitForSeconds(this.comboChargeDurTime);
        this.thisAnimation.Play("ComboChargeBuffer");
        // The wait uses the clip's length, so swapping the ComboChargeBuffer clip changes this
        // delay.
        yield return new WaitForSeconds(this.thisAnimation["ComboChargeBuffer"].length);
        this.thisAnimation.Play("Combo01toIdle");
        yield break;
    }

    /// <summary>
    /// Magic press. It shares AttackBase's snap gate, and barrierMode also drops it. On the ground,
    /// an idle player starts Magic01 and each listed combo state cancels into Magic01Combo03. In
    /// the air, any state that passes the guards starts MagicRush.
    /// </summary>
    public virtual void Magic()
    {
        if (!this.snapping && !this.snappingTap && !this.catching && !this.barrierMode)
        {
            if (!this.fall && !this.thisAnimation.IsPlaying("JumpBuffer01") && !this.thisAnimation.IsPlaying("GetUp") && !this.dodgeLimit && !this.isSuperCombo && !this.killMode)
            {
                if (this.isGround)
                {
                    // States outside both lists start nothing. Examples are isHurt, isMagic,
                    // isComboWhirl, isComboCharge or isMagicRush when no listed flag is also set.
                    if (!this.isCombo01 && !this.isCombo02 && !this.isCombo03 && !this.isCombo04 && !this.isCombo02Plus && !this.isCombo05 && !this.isHurt && !this.isMagic && !this.isComboUp && !this.isComboWhirl && !this.isComboCharge && !this.isComboFall && !this.isMagicRush)
                    {
                        base.StartCoroutine("Magic01");
                    }
                    // These are separate ifs, so when two listed states are true at once,
                    // Magic01Combo03 is started once for each true check.
                    if (this.isCombo01)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isCombo02)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isCombo03)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isCombo04)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isCombo02Plus)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isCombo05)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.isComboUp)
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.thisAnimation.IsPlaying("ComboFall"))
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                    if (this.thisAnimation.IsPlaying("MagicRushBuffer"))
                    {
                        base.StartCoroutine("Magic01Combo03");
                    }
                }
                else
                {
                    // In the air, magic starts MagicRush whatever the combo state, as long as the
                    // outer guards pass.
                    base.StartCoroutine("MagicRush");
                }
            }
            return;
        }
        // Counts snap taps exactly as AttackBase does, so magic and attack presses add to the same
        // snappingTapCount.
        if (this.snapping && this.snappingTap)
        {
            this.snappingTapCount++;
            if (this.snappingTapCount >= this.snappingTapCountMax)
            {
                base.StartCoroutine("SnapFalse");
            }
        }
    }

    /// <summary>
    /// A narrower magic path with no snap gate, no ground check and no GetUp check. Idle starts
    /// Magic01, and only Combo02 and Combo02Plus chain into Magic01Combo03.
    /// </summary>
    public virtual void MagicSub()
    {
        if (!this.fall && !this.thisAnimation.IsPlaying("JumpBuffer01") && !this.dodgeLimit && !this.isSuperCombo && !this.killMode)
        {
            if (!this.isCombo01 && !this.isCombo02 && !this.isCombo03 && !this.isCombo04 && !this.isCombo02Plus && !this.isCombo05 && !this.isHurt && !this.isMagic && !this.isComboUp && !this.isComboWhirl && !this.isComboCharge && !this.isComboFall && !this.isMagicRush)
            {
                base.StartCoroutine("Magic01");
            }
            if (this.isCombo02)
            {
                base.StartCoroutine("Magic01Combo03");
            }
            if (this.isCombo02Plus)
            {
                base.StartCoroutine("Magic01Combo03");
            }
        }
    }

    /// <summary>
    /// Adds exp to both totleExp and curExp. Random.Range(1, 4) on ints yields 1, 2 or 3, so one
    /// roll in three doubles the gain. Example: exp 10 adds 20 on a 3 and 10 otherwise.
    /// </summary>
    public virtual void IncreaseExp()
    {
        int roll = UnityEngine.Random.Range(1, 4);
        if (roll == 3)
        {
            this.eL.totleExp += this.exp * 2;
            this.eL.curExp += this.exp * 2;
        }
        else
        {
            this.eL.totleExp += this.exp;
            this.eL.curExp += this.exp;
        }
    }

    /// <summary>
    /// Grants experience only while playerLevel is below limitLevel; at or above it the call does
    /// nothing.
    /// </summary>
    public virtual void IncreaseExpDragon()
    {
        if (this.eL.playerLevel < this.eL.limitLevel)
        {
            this.IncreaseExp();
        }
    }

    /// <summary>
    /// Fills the orb gauge only once playerLevel has reached gl.lv_Super and while neither
    /// isSuperCombo nor isSuperIce is set. This method does not clamp orbValue to orbValueMax.
    /// </summary>
    public virtual void IncreaseOrb()
    {
        if (this.eL.playerLevel >= this.gl.lv_Super && !this.isSuperCombo && !this.isSuperIce)
        {
            this.orbValue += this.orbIncreaseValue;
        }
    }

    /// <summary>
    /// Sets the gauge straight to orbValueMax, without the level or state checks of IncreaseOrb.
    /// </summary>
    public virtual void OrbValueMax()
    {
        this.orbValue = this.orbValueMax;
    }
}
