/*
 * Computes the player's magic, attack and critical values from base stats, equipped weapon and pet
 * attributes and the current outfit. It also turns the set of playing animations into per-frame
 * action flags and uses them to move the character and pick its run or idle animation. IsAttack
 * writes flags such as isCombo01, isMagic and isDodge, and ProcessMovement, ProcessAnimation and
 * the jump coroutines read them, so calling IsAttack first in a frame keeps the others from acting
 * on stale state. Movement is built into the shared movement vector and applied once with
 * Translate. The jump coroutines cancel running attack coroutines by name before launching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
	/// <summary>
	/// Each magic value has a boosted branch for one outfit number and a plain branch for the rest;
	/// the boost multiplies the whole sum by 1.3 (or by 1.2 for thunderKeepPower) before the int
	/// cast truncates. All results are clamped to at least 1 at the end, so negative attributes can
	/// never produce zero or negative damage.
	/// </summary>
	public virtual void SetMagicPower() // 魔法系攻撃力
	{
	    // Worked example with magicPower 10, weaponsAttr[3] 4 and petsAttr[3] 2: outfit 0 gives
	    // fireMagicPower (5+10+4+2)*1.3 = 27.3, truncated to 27, and any other outfit gives 21.
	    if (outfit == 0)
	    {
            fireMagicPower = (int)((5 + magicPower + weaponsAttr[3] + petsAttr[3]) * 1.3f); // ボムの攻撃力
            // Same inputs: magicPower/5 is 2, Mathf.Round(0.8) is 1 and Mathf.Round(0.4) is 0, so
            // the sum is 5; times 1.3 is 6.5, truncated to 6 for outfit 0, or 5 otherwise.
            fireRainPower = (int)((2 + ((int)(magicPower/5)) + Mathf.Round(weaponsAttr[3] * 0.2f) + Mathf.Round(petsAttr[3] * 0.2f)) * 1.3f); // 炎の雨の攻撃力
	    }
	    else
	    {
            fireMagicPower = 5 + magicPower+ weaponsAttr[3] + petsAttr[3]; // ボムの攻撃力
            fireRainPower = (int)(2 + ((int)(magicPower / 5)) + Mathf.Round(weaponsAttr[3] * 0.2f) + Mathf.Round(petsAttr[3] * 0.2f)); // 炎の雨の攻撃力
	    }

	    // Thunder scales magicPower by /2 and attributes by 0.3 for the keep value, so it grows
	    // faster with magic than the fire rain value does.
	    if (outfit == 9)
	    {
	        thunderPower = (int)((5 + magicPower + weaponsAttr[3] + petsAttr[3]) * 1.3f); // サンダーの攻撃力
	        // With the same inputs: 2 + 5 + Mathf.Round(1.2)=1 + Mathf.Round(0.6)=1 is 9, times
	        // 1.2 is 10.8, truncated to 10.
	        thunderKeepPower = (int)((2 + ((int)(magicPower / 2)) + Mathf.Round(weaponsAttr[3] * 0.3f) + Mathf.Round(petsAttr[3] * 0.3f)) * 1.2f); // サンダーキープの攻撃力
	    }
	    else
	    {
            thunderPower = 5 + magicPower + weaponsAttr[3] + petsAttr[3]; // サンダーの攻撃力
            thunderKeepPower = (int)(2 + ((int)(magicPower / 2)) + Mathf.Round(weaponsAttr[3] * 0.3f) + Mathf.Round(petsAttr[3] * 0.3f)); // サンダーキープの攻撃力
	    }

	    // Ice stone has no secondary value; only its direct power depends on the outfit.
	    if (outfit == 5)
	        iceStonePower = (int)((5 + magicPower + weaponsAttr[3] + petsAttr[3]) * 1.3f); // アイスストーンの攻撃力
	    else
            iceStonePower = 5 + magicPower + weaponsAttr[3] + petsAttr[3]; // アイスストーンの攻撃力

        // Copied before the clamps below run, so gl.burnPower needs its own clamp at the end
        // rather than inheriting the one on fireRainPower.
        gl.burnPower = fireRainPower; // 炎の雨ではなく、炎（残り火用）

        // Clamping last means the floor of 1 applies after the outfit multipliers, never before
        // them.
        if (fireMagicPower < 1) fireMagicPower = 1;
        if (fireRainPower < 1) fireRainPower = 1;
        if (thunderPower < 1) thunderPower = 1;
        if (thunderKeepPower < 1) thunderKeepPower = 1;
        if (iceStonePower < 1) iceStonePower = 1;
        if (gl.burnPower < 1) gl.burnPower = 1; // 炎の雨ではなく、炎（残り火用）
	}
	
	/// <summary>
	/// Order matters here: the powerMode ratio is applied to the raw sum, then the outfit 11 bonus
	/// to that result, then the floor of 1. Example: power 10, weaponsAttr[1] 3, petsAttr[1] 2
	/// gives 20; with powerRatio 1.5 that is 30, and outfit 11 makes it 36.
	/// </summary>
	public virtual void SetAtkPower() // 攻撃力
	{
        if (itemEfxLogic.powerMode) atkPower = (int)((power + 5 + weaponsAttr[1] + petsAttr[1]) * powerRatio);
        else atkPower = power + 5 + weaponsAttr[1] + petsAttr[1];
        // The int cast truncates, so a value of 1 stays 1 (1.2 becomes 1) and small values gain
        // nothing from the bonus.
        if (outfit == 11) atkPower = (int)(atkPower * 1.2f);
        if (atkPower < 1) atkPower = 1;

        // The critical rate is kept as a float with no lower clamp, unlike atkPower; outfit 12
        // scales it by 1.3 after dexCalRate is applied.
        gl.criRate = (dexPoint + 5 + weaponsAttr[4] + petsAttr[4]) * dexCalRate;
        if (outfit == 12) gl.criRate = gl.criRate * 1.3f;
	}
	
	/// <summary>
	/// Every flag is rewritten on each call from the animations playing right now, so a flag is
	/// only as current as the last IsAttack call. Nothing here is latched between frames.
	/// </summary>
	public virtual void IsAttack() // 攻撃中判定
	{
	    // Each combo flag covers both the "r" variant and the airborne variant of the same step,
	    // so movement and jump code treat them alike.
	    if (thisAnimation.IsPlaying("Combo01r") || thisAnimation.IsPlaying("Combo01") 
	        || thisAnimation.IsPlaying("Combo01rAir") || thisAnimation.IsPlaying("Combo01Air")) isCombo01 = true;
	    else isCombo01 = false;
		
	    // Entries of the anim array are read by index here and elsewhere in the file, so
	    // reordering that array changes which flags they feed.
	    if (thisAnimation.IsPlaying(anim[4]) || thisAnimation.IsPlaying(anim[5])
            || thisAnimation.IsPlaying("Combo02rAir") || thisAnimation.IsPlaying("Combo02Air")) isCombo02 = true;
	    else isCombo02 = false;
		
	    if (thisAnimation.IsPlaying("Combo02Plus")) isCombo02Plus = true;
	    else isCombo02Plus = false;
		
	    if (thisAnimation.IsPlaying(anim[6]) || thisAnimation.IsPlaying(anim[7]) || thisAnimation.IsPlaying("Combo03Air")) isCombo03 = true;
	    else isCombo03 = false;
		
	    if (thisAnimation.IsPlaying("Combo04") || thisAnimation.IsPlaying("Combo04Air")) isCombo04 = true;
	    else isCombo04 = false;
		
	    if (thisAnimation.IsPlaying("Combo05r") || thisAnimation.IsPlaying("Combo05")) isCombo05 = true;
	    else isCombo05 = false;
		
	    // isHurt comes only from the two anim entries; the GetUp animation is checked separately
	    // where it matters.
	    if (thisAnimation.IsPlaying(anim[12]) || thisAnimation.IsPlaying(anim[13])) isHurt = true;
	    else isHurt = false;
		
	    // isMagic groups many non-combo actions together, including item use, victory, catches and
	    // the Kill animations, so all of them block free movement and jumping the same way as a
	    // spell.
	    if (thisAnimation.IsPlaying("Magic01r") || thisAnimation.IsPlaying("Magic02r")
            || thisAnimation.IsPlaying("Magic01") || thisAnimation.IsPlaying("Magic01Keep")
            || thisAnimation.IsPlaying("MagicAirR") || thisAnimation.IsPlaying("MagicAir")
            || thisAnimation.IsPlaying("ItemR") || thisAnimation.IsPlaying("Item")
            || thisAnimation.IsPlaying("VictoryR") || thisAnimation.IsPlaying("Victory")
            || thisAnimation.IsPlaying("SnapOut") || thisAnimation.IsPlaying("Catch")
            || thisAnimation.IsPlaying("Catch02") || thisAnimation.IsPlaying("ComboQuickR")
            || thisAnimation.IsPlaying("Kill01") || thisAnimation.IsPlaying("Kill02")
            || thisAnimation.IsPlaying("Kill02_2") || thisAnimation.IsPlaying("Kill03")
            || thisAnimation.IsPlaying("Kill03_2") || thisAnimation.IsPlaying("Kill03_3")
            || thisAnimation.IsPlaying("Kill04") || thisAnimation.IsPlaying("Kill05R")) isMagic = true;
	    else isMagic = false;
		
	    // isDodge is also forced on by isSuperCombo or killMode, even with no dodge animation
	    // playing, which blocks free ground movement and switches attack drift to the dodge
	    // factor.
	    if (thisAnimation.IsPlaying("Dodge") || thisAnimation.IsPlaying("SuperCombo01") || isSuperCombo || killMode) isDodge = true;
	    else isDodge = false;
		
	    if (thisAnimation.IsPlaying("ComboUp") || thisAnimation.IsPlaying("ComboUp02_Trail")
            || thisAnimation.IsPlaying("ComboUp02")) isComboUp = true;
	    else isComboUp = false;
		
	    if (thisAnimation.IsPlaying("ComboWhirl")) isComboWhirl = true;
	    else isComboWhirl = false;
		
	    if (thisAnimation.IsPlaying("ComboFallR02") || thisAnimation.IsPlaying("ComboFall") || thisAnimation.IsPlaying("SuperCombo01Sub02R")) isComboFall = true;
	    else isComboFall = false;
		
	    if (thisAnimation.IsPlaying("MagicRush")) isMagicRush = true;
	    else isMagicRush = false;
		
	    if (thisAnimation.IsPlaying("ComboChargeR") || thisAnimation.IsPlaying("ComboChargeR2")
            || thisAnimation.IsPlaying("ComboCharge") || thisAnimation.IsPlaying("ComboChargeBuffer")
            || thisAnimation.IsPlaying("MagicRushBuffer")) isComboCharge = true;
	    else isComboCharge = false;

	    // The charge colour follows only the second charge animation, not every state that sets
	    // isComboCharge.
	    if (thisAnimation.IsPlaying("ComboChargeR2")) modifyColor.charge = true;
	    else modifyColor.charge = false;
	}
	
	/// <summary>
	/// Builds this frame's displacement in the shared movement vector and applies it once at the
	/// end. Several blocks can run in one call: a ground block for free movement, a ground block
	/// for forced drift during actions, then one branch of an airborne chain. Each branch
	/// multiplies by Time.deltaTime so the result is per frame, except the MagicAirR branch, which
	/// sets zero.
	/// </summary>
	public virtual void ProcessMovement() // 移動制御
	{
	    // 陸上
        if (isGround
	        && !isCombo01
	        && !isCombo02
	        && !isCombo03
	        && !isCombo04
	        && !isCombo02Plus
	        && !isCombo05
	        && !isMagic
	        && !isDodge
	        && !isComboUp
	        && !isComboCharge
	        && !isComboFall
	        && !isMagicRush
	        && !thisAnimation.IsPlaying("JumpBuffer01")
	        )
	    {
	        // Clearing airMoveX on the ground stops the airborne horizontal latch from carrying
	        // into the next jump.
	        airMoveX = 0;
	        padMove.x = movePad.padTouchPosition.x;
	        padMove.z = movePad.padTouchPosition.y;
	        // Pad y goes to z, so vertical pad input moves the character in depth rather than up.
	        movement = thisTransform.TransformDirection(padMove);
	        
	        // Keyboard or controller axes are added on top of the pad, and only while the pad
	        // allows movement.
	        if (movePad.canMove)
	        {
	            movement.x += Input.GetAxis(hv[0]);
	            movement.z += Input.GetAxis(hv[1]);	            
	        }
	        
	        // doorMove pushes right by a fixed unit on top of player input.
	        if (doorMove) movement.x += 1;

	        // Auto movement adds the raw offset to the target and faces the character toward it;
	        // because the vector is normalized below, distance only sets direction and speed stays
	        // moveSpeed.
	        if (autoMove)
	        {
	            autoTargetPos.x = targetPos.x - thisTransform.position.x;
	            autoTargetPos.z = targetPos.z - thisTransform.position.z;	            
	            if (targetPos.x > thisTransform.position.x)
	                ScaleR();
	            else if (targetPos.x <= thisTransform.position.x)
	                ScaleL();
	            movement += autoTargetPos;
	            // Arrival needs both x and z within 0.01, measured before this frame's Translate.
	            if (Mathf.Abs(thisTransform.position.x - targetPos.x) < 0.01f) {
	                if (Mathf.Abs(thisTransform.position.z - targetPos.z) < 0.01f) {
	                    autoMove = false;
                        // Only this ground branch notifies gl's GameObject on arrival; the
                        // airborne auto-move branch stops without sending the message.
                        gl.gameObject.SendMessage("WhenAutoMoveOver", SendMessageOptions.DontRequireReceiver);
	                    
                        // When enabled, a final facing is applied on arrival: l_or_R true faces
                        // left. The switch is then cleared so the facing is applied once.
                        if (autoMoveDirEnable) {
                            if (l_or_R) ScaleL();
                            else ScaleR();
                            
                            autoMoveDirEnable = false;
                        }
	                }
                }
	        }
	        
	        // Normalizing stops diagonal or combined pad plus axis input from moving faster than
	        // one input alone, and a zero vector stays zero.
	        movement.Normalize();
	        
	        movement.x *= moveSpeed;
            movement.z *= moveSpeed;

	        movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
	    }
	    // 陸上判定入り
	    if (isGround && !isSuperThunder02) {
	        // During any action or the GetUp animation, player input is replaced by forced
	        // horizontal drift, unless isSuperThunder02 is set.
	        if (isCombo01 || isCombo02 || isCombo03 || isCombo04 || isCombo02Plus || isCombo05
	            || isHurt || isMagic || isDodge || isComboUp || isComboCharge || isComboFall
	            || thisAnimation.IsPlaying("JumpBuffer01") || thisAnimation.IsPlaying("GetUp")
	            )
	        {
	            airMoveX = 0;
	            
	            // Facing comes from the sign of thisAnimTrans x scale, and the drift speed is read
	            // from atkMoveCtrl's x scale. For example, a scale of 2 while facing right and not
	            // dodging gives 1.4 units per second; dodging gives 1.64.
	            if (thisAnimTrans.localScale.x > 0) {
                    if (isDodge) movement.x = atkMoveCtrl.localScale.x * 0.82f;
	                else movement.x = atkMoveCtrl.localScale.x * 0.7f;
	            }
	            else {
	                if (isDodge) movement.x = -atkMoveCtrl.localScale.x * 0.82f;
	                else movement.x = -atkMoveCtrl.localScale.x * 0.7f;
	            }
	                
	            
	            movement *= Time.deltaTime;
	        }
	    }

	    // 空中
	    if (!isGround && !isComboFall && !isMagicRush
	        && !thisAnimation.IsPlaying("MagicAirR") && !thisAnimation.IsPlaying("MagicAir")
	        ) {
            // airMoveX latches the last nonzero pad x, so releasing the pad mid-air keeps the
            // drift.
            if (movePad.padTouchPosition.x != 0)
                airMoveX = movePad.padTouchPosition.x;
            padMove.x = airMoveX;

            if (isCombo01 || isCombo02 || isCombo03 || isCombo04 || isCombo02Plus || isCombo05
	            || isHurt || isMagic || isDodge || isComboUp || isComboCharge || isComboFall
                || isMagicRush || thisAnimation.IsPlaying("JumpBuffer01")
	            )
            {
                // Air speed is 0.46 * cutSpeed * moveSpeedModify times 0.7 during an action or
                // 0.85 otherwise; with both modifiers at 1 that is 0.322 or 0.391. During actions
                // depth input is dropped.
                moveSpeed = 0.46f * cutSpeed * 0.7f * moveSpeedModify;
                padMove.z = 0;
            }
            else
            {
                moveSpeed = 0.46f * cutSpeed * 0.85f * moveSpeedModify;
                padMove.z = movePad.padTouchPosition.y;
            }
            
	        // This overwrites the whole vector, so nothing from the ground blocks survives into
	        // airborne movement.
	        movement = thisTransform.TransformDirection(padMove);

            if (movePad.canMove)
            {
                // Axis input also latches airMoveX, but only its sign is kept, so analog strength
                // is lost in the air.
                if (Input.GetAxis(hv[0]) > 0) airMoveX = 1;
                else if (Input.GetAxis(hv[0]) < 0) airMoveX = -1;

                movement.x += airMoveX;

                if (isCombo01 || isCombo02 || isCombo03 || isCombo04 || isCombo02Plus || isCombo05
                    || isHurt || isMagic || isDodge || isComboUp || isComboCharge || isComboFall
                    || isMagicRush || thisAnimation.IsPlaying("JumpBuffer01")
                    )
                {
                    moveSpeed = 0.46f * cutSpeed * 0.7f * moveSpeedModify;
                    movement.z += 0;
                }
                else
                {
                    moveSpeed = 0.46f * cutSpeed * 0.85f * moveSpeedModify;
                    movement.z += Input.GetAxis(hv[1]);
                }
            }

            // Door and auto movement work in the air just as on the ground.
            if (doorMove) movement.x += 1;
            
            if (autoMove)
            {
                autoTargetPos.x = targetPos.x - thisTransform.position.x;
                autoTargetPos.z = targetPos.z - thisTransform.position.z;
                
                if (targetPos.x > thisTransform.position.x)
                    ScaleR();
                else if (targetPos.x <= thisTransform.position.x)
                    ScaleL();

                movement += autoTargetPos;
                if (Mathf.Abs(thisTransform.position.x - targetPos.x) < 0.01f) {
                    if (Mathf.Abs(thisTransform.position.z - targetPos.z) < 0.01f) {
                        autoMove = false;
                        
                        if (autoMoveDirEnable) {
                            if (l_or_R) ScaleL();
                            else ScaleR();
                            
                            autoMoveDirEnable = false;
                        }
                    }
                }
            }

            // The same normalize, speed and deltaTime steps as on the ground, but moveSpeed here
            // is the air value set above.
            movement.Normalize();

            movement.x *= moveSpeed;
            movement.z *= moveSpeed;

            movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
	    }
	    // 落下時Dush
	    else if (!isGround && isMagicRush) {
	        // Airborne MagicRush dashes at a fixed 2.15 units per second toward the facing side,
	        // slightly faster than the ground dash below, with no depth movement.
	        airMoveX = 0;
	        
            if (thisAnimTrans.localScale.x > 0) movement.x = 2.15f;
            else movement.x = -2.15f;
            movement.z = 0;

            movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
	    }
	    // 地上Dush
        else if (isGround && isMagicRush)
        {
            airMoveX = 0;

            // A ground rush is handled only here, because both ground blocks above skip
            // isMagicRush.
            if (thisAnimTrans.localScale.x > 0) movement.x = 2;
            else movement.x = -2;
            movement.z = 0;

            movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
        }
	    // 落下時ComboFall
        else if (!isGround && isComboFall)
        {
            // ComboFall halves whatever x the movement vector still holds and drops z, so the fall
            // slows any horizontal carry instead of taking new input.
            airMoveX = 0;

            movement.x *= 0.5f;
            movement.z = 0;

            movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
        }
	    // 空中バフキック
	    else if (!isGround && thisAnimation.IsPlaying("MagicAir")) {
	        airMoveX = 0;
	        
            // The sign is opposite to facing, so this airborne kick drifts the character slightly
            // backward.
            if (thisAnimTrans.localScale.x > 0) movement.x = -0.3f;
	        else movement.x = 0.3f;
            movement.z = 0;

            movement *= Time.deltaTime; // システムにより挙動が異なるのを防ぐ
	    }
	    // 空中カウンター吸着
	    else if (!isGround && thisAnimation.IsPlaying("MagicAirR")) {
	        airMoveX = 0;
	        
	        // Holds the character in place horizontally during the airborne counter; no deltaTime
	        // scaling is needed for zero.
	        movement.x = 0;
	        movement.z = 0;
	    }
	    
	    // The single point where the computed vector is applied; every branch above only prepares
	    // movement.
	    thisTransform.Translate(movement);
	}

	/// <summary>
	/// Jump input handler. Its early exits, the airborne whirl and the ground jump are checked in
	/// that order. A ground jump is refused during the opening window of each attack, for example
	/// the first 0.42 of atkCurTime in Combo04, and otherwise cancels every attack coroutine and
	/// launches the character.
	/// </summary>
	public virtual IEnumerator Jump()
	{
	    // These three modes return at once and never jump here.
	    if (dragonMode || fistMode || barrierMode) yield break;
	    // While snapping, catching or tap-snapping, jump input does not jump. Taps count only when
	    // both snapping flags are set, and once the count reaches snappingTapCountMax every
	    // further tap starts SnapFalse again.
	    if (snapping || snappingTap || catching) {
	        if (snapping && snappingTap) {
	            snappingTapCount++;
	            if (snappingTapCount >= snappingTapCountMax)
	                StartCoroutine("SnapFalse");
	        }
	        
	        yield break;
	    }
	
	    if (!isGround && !fall && !thisAnimation.IsPlaying("JumpBuffer01") && !thisAnimation.IsPlaying("GetUp")
	        && !thisAnimation.IsPlaying("MagicAirR") && !dodgeLimit && !isComboWhirl && !isComboFall
	        && !isMagicRush && !isSuperCombo && !killMode)
	    { // 空中 
	        // The airborne whirl needs height above 0.3 and a player level of at least
	        // gl.lv_Whirl. The unbraced else belongs to the MagicAir check, so outside MagicAir
	        // the whirl starts at once, and during MagicAir only after atkCurTime passes 0.4.
	        if (!(thisTransform.position.y <= 0.3f) && eL.playerLevel >= gl.lv_Whirl)
                if (thisAnimation.IsPlaying("MagicAir")) {
                    if (atkCurTime > 0.4f)
                        StartCoroutine("ComboWhirl");
                }
                else StartCoroutine("ComboWhirl");
	    }

	    // verticalSpeed must be exactly zero, so a jump is refused until the vertical motion has
	    // fully settled.
	    if (isGround && verticalSpeed == 0 && !isHurt && !fall && !hurtLimit && !isComboFall && !isMagicRush 
	        && !thisAnimation.IsPlaying("JumpBuffer01") && !thisAnimation.IsPlaying("GetUp") && !slowMotion 
	        && !thunderKeep && !dodgeLimit && !isSuperCombo && !killMode)
	    {
	        if (!canHitBonus) canHitBonus = true;
	            
	        // Each attack has its own cancel threshold on atkCurTime: 0.15 for Combo01, 0.22 for
	        // Combo02, Combo03 and Combo05, 0.3 for ComboUp, 0.26 for magic, and 0.42 for Combo04
	        // and Combo02Plus.
	        if (!((isCombo01 && atkCurTime < 0.15f) || (isCombo02 && atkCurTime < 0.22f) || (isCombo03 && atkCurTime < 0.22f)
	            || (isCombo04 && atkCurTime < 0.42f) || (isCombo02Plus && atkCurTime < 0.42f)
	            || (isCombo05 && atkCurTime < 0.22f) || (isComboUp && atkCurTime < 0.3f) || (isMagic && atkCurTime < 0.26f)))
	        {
	            // jumpFixed stays true for the 0.1 second wait at the end.
	            jumpFixed = true;
	            
	            thisAnimation.Play("Jump");
	            // Resets the buffer animation speed so a speed changed elsewhere does not carry
	            // into this jump.
	            thisAnimation["JumpBuffer02"].speed = 1;
	            AudioController.Play("Dodge");
	            
	            // The smoke message is picked by the facing sign and is ignored if no receiver
	            // exists.
	            if (thisAnimTrans.localScale.x > 0)
	                gameObject.SendMessage("JumpSmokeR", SendMessageOptions.DontRequireReceiver);
	            else
	                gameObject.SendMessage("JumpSmokeL", SendMessageOptions.DontRequireReceiver);
	            
	            if (thunderKeep) thunderKeep = false;
	            if (rushKeep) rushKeep = false;
	            rushKeepTime = 0;
	            
	            // StopCoroutine with a name only stops coroutines started by that name, so the
	            // func entries and the literals must match the StartCoroutine calls exactly.
	            // Unlike JumpFall, this list also stops JumpBuffer and BarrierModeFalse.
	            StopCoroutine(func[13]);
	            StopCoroutine(func[4]);
	            StopCoroutine(func[0]);
	            StopCoroutine(func[1]);
	            StopCoroutine(func[2]);
	            StopCoroutine(func[3]);
	            StopCoroutine("Combo01Plus");
	            StopCoroutine("Combo02Plus");
	            StopCoroutine("Combo02Plus02");
	            StopCoroutine("RushAttack");
	            StopCoroutine("ChargeAttack");
	            StopCoroutine("ChargeAttack02");
	            StopCoroutine("Magic01");
	            StopCoroutine("StopKeep");
	            StopCoroutine("Magic01Combo03");
	            StopCoroutine("Magic02");
	            StopCoroutine("Dodge");
	            StopCoroutine("ComboUp");
	            StopCoroutine("ComboUp02");
	            StopCoroutine("ComboWhirl");
	            StopCoroutine("WhirlAttack");
	            StopCoroutine("ComboFall");
	            StopCoroutine("MagicRush");
	            StopCoroutine("MagicRushFire");
	            StopCoroutine("MagicRushElectric");
	            StopCoroutine("MagicRushG");
	            StopCoroutine("ChargeKeep");
	            StopCoroutine("ComboCharge");
	            StopCoroutine("JumpBuffer");
	            StopCoroutine("BarrierModeFalse");
	
	            // A charge spin effect that is still active goes back to PublicPool and the
	            // reference is cleared, so it is not despawned twice.
	            if (chargeSpinEfxInstance != null) {
	                if (chargeSpinEfxInstance.gameObject.active) {    
	                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
	                    chargeSpinEfxInstance = null;
	                }
	            }
	            
	            if (canMagicRushG) canMagicRushG = false;
	
	            // Setting these flags hands the launch to other code; jumpSpeed sets its strength,
	            // 1.6 here against 1.4 for the dragon and fist jumps and 0.5 for JumpFall.
	            isGround = false;
	            jump = true;
	            didJump = true;
	            jumpSpeed = 1.6f;
	            
	            // The wait keeps jumpFixed set for 0.1 seconds after launch.
	            yield return new WaitForSeconds(0.1f);
	            jumpFixed = false;
	        }
	    }
	}

    /// <summary>
    /// Dragon-mode jump, which Jump itself refuses. It has no ground, hurt or fall checks and no
    /// sound or smoke, but it keeps the attack cancel windows and cancels the same coroutines.
    /// </summary>
    public virtual IEnumerator JumpDragon()
    {
        if (!canHitBonus) canHitBonus = true;
            
        if (!((isCombo01 && atkCurTime < 0.15f) || (isCombo02 && atkCurTime < 0.22f) || (isCombo03 && atkCurTime < 0.22f)
            || (isCombo04 && atkCurTime < 0.42f) || (isCombo02Plus && atkCurTime < 0.42f)
            || (isCombo05 && atkCurTime < 0.22f) || (isComboUp && atkCurTime < 0.3f) || (isMagic && atkCurTime < 0.26f)))
        {
            jumpFixed = true;
            
            thisAnimation.Play("Jump");
            thisAnimation["JumpBuffer02"].speed = 1;
            
            if (thunderKeep) thunderKeep = false;
            if (rushKeep) rushKeep = false;
            rushKeepTime = 0;
            
            StopCoroutine(func[13]);
            StopCoroutine(func[4]);
            StopCoroutine(func[0]);
            StopCoroutine(func[1]);
            StopCoroutine(func[2]);
            StopCoroutine(func[3]);
            StopCoroutine("Combo01Plus");
            StopCoroutine("Combo02Plus");
            StopCoroutine("Combo02Plus02");
            StopCoroutine("RushAttack");
            StopCoroutine("ChargeAttack");
            StopCoroutine("ChargeAttack02");
            StopCoroutine("Magic01");
            StopCoroutine("StopKeep");
            StopCoroutine("Magic01Combo03");
            StopCoroutine("Magic02");
            StopCoroutine("Dodge");
            StopCoroutine("ComboUp");
            StopCoroutine("ComboUp02");
            StopCoroutine("ComboWhirl");
            StopCoroutine("WhirlAttack");
            StopCoroutine("ComboFall");
            StopCoroutine("MagicRush");
            StopCoroutine("MagicRushFire");
            StopCoroutine("MagicRushElectric");
            StopCoroutine("MagicRushG");
            StopCoroutine("ChargeKeep");
            StopCoroutine("ComboCharge");
            StopCoroutine("JumpBuffer");

            if (chargeSpinEfxInstance != null) {
                if (chargeSpinEfxInstance.gameObject.active) {    
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
            }
            
            isGround = false;
            jump = true;
            didJump = true;
            jumpSpeed = 1.4f;
            
            // Lifts the character to a height of 0.3 at launch. Jump's airborne whirl needs a
            // height strictly above 0.3, so this exact height does not yet qualify.
            thisTransform.position = new Vector3(thisTransform.position.x, 0.3f, thisTransform.position.z);
            
            yield return new WaitForSeconds(0.1f);
            jumpFixed = false;
        }
    }

    /// <summary>
    /// Fist-mode version of JumpDragon. It differs only in lifting the character to 0.35 instead of
    /// 0.3.
    /// </summary>
    public virtual IEnumerator JumpFist()
    {
        if (!canHitBonus) canHitBonus = true;
            
        if (!((isCombo01 && atkCurTime < 0.15f) || (isCombo02 && atkCurTime < 0.22f) || (isCombo03 && atkCurTime < 0.22f)
            || (isCombo04 && atkCurTime < 0.42f) || (isCombo02Plus && atkCurTime < 0.42f)
            || (isCombo05 && atkCurTime < 0.22f) || (isComboUp && atkCurTime < 0.3f) || (isMagic && atkCurTime < 0.26f)))
        {
            jumpFixed = true;
            
            thisAnimation.Play("Jump");
            thisAnimation["JumpBuffer02"].speed = 1;
            
            if (thunderKeep) thunderKeep = false;
            if (rushKeep) rushKeep = false;
            rushKeepTime = 0;
            
            StopCoroutine(func[13]);
            StopCoroutine(func[4]);
            StopCoroutine(func[0]);
            StopCoroutine(func[1]);
            StopCoroutine(func[2]);
            StopCoroutine(func[3]);
            StopCoroutine("Combo01Plus");
            StopCoroutine("Combo02Plus");
            StopCoroutine("Combo02Plus02");
            StopCoroutine("RushAttack");
            StopCoroutine("ChargeAttack");
            StopCoroutine("ChargeAttack02");
            StopCoroutine("Magic01");
            StopCoroutine("StopKeep");
            StopCoroutine("Magic01Combo03");
            StopCoroutine("Magic02");
            StopCoroutine("Dodge");
            StopCoroutine("ComboUp");
            StopCoroutine("ComboUp02");
            StopCoroutine("ComboWhirl");
            StopCoroutine("WhirlAttack");
            StopCoroutine("ComboFall");
            StopCoroutine("MagicRush");
            StopCoroutine("MagicRushFire");
            StopCoroutine("MagicRushElectric");
            StopCoroutine("MagicRushG");
            StopCoroutine("ChargeKeep");
            StopCoroutine("ComboCharge");
            StopCoroutine("JumpBuffer");

            if (chargeSpinEfxInstance != null) {
                if (chargeSpinEfxInstance.gameObject.active) {    
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
            }
            
            isGround = false;
            jump = true;
            didJump = true;
            jumpSpeed = 1.4f;
            
            thisTransform.position = new Vector3(thisTransform.position.x, 0.35f, thisTransform.position.z);
            
            yield return new WaitForSeconds(0.1f);
            jumpFixed = false;
        }
    }
	
	/// <summary>
	/// A lower-strength jump with jumpSpeed 0.5. Its airborne whirl has no level or height
	/// requirement and ignores most of the states Jump checks.
	/// </summary>
	public virtual IEnumerator JumpFall()
	{
	    // The whirl is gated only by ground, fall, JumpBuffer01, dodgeLimit and an already running
	    // whirl.
	    if (!isGround && !fall && !thisAnimation.IsPlaying("JumpBuffer01") && !dodgeLimit && !isComboWhirl)
	        StartCoroutine("ComboWhirl");

	    // Compared with Jump, this ground check does not look at isComboFall, isMagicRush, GetUp,
	    // isSuperCombo or killMode.
	    if (isGround && verticalSpeed == 0 && !isHurt && !fall && !hurtLimit 
	        && !thisAnimation.IsPlaying("JumpBuffer01") && !slowMotion && !thunderKeep && !dodgeLimit)
	    {
	        if (!canHitBonus) canHitBonus = true;

	        if (!((isCombo01 && atkCurTime < 0.15f) || (isCombo02 && atkCurTime < 0.22f) || (isCombo03 && atkCurTime < 0.22f)
	            || (isCombo04 && atkCurTime < 0.42f) || (isCombo02Plus && atkCurTime < 0.42f)
	            || (isCombo05 && atkCurTime < 0.22f) || (isComboUp && atkCurTime < 0.3f) || (isMagic && atkCurTime < 0.26f)))
	        {
	            jumpFixed = true;
	            
	            thisAnimation.Play("Jump");
	            thisAnimation["JumpBuffer02"].speed = 1;
	             
	            if (thunderKeep) thunderKeep = false;
	            if (rushKeep) rushKeep = false;
	            rushKeepTime = 0;
	                                                    
	            // Unlike Jump, this list stops neither JumpBuffer nor BarrierModeFalse.
	            StopCoroutine(func[13]);
	            StopCoroutine(func[4]);
	            StopCoroutine(func[0]);
	            StopCoroutine(func[1]);
	            StopCoroutine(func[2]);
	            StopCoroutine(func[3]);
	            StopCoroutine("Combo01Plus");
	            StopCoroutine("Combo02Plus");
	            StopCoroutine("Combo02Plus02");
	            StopCoroutine("RushAttack");
	            StopCoroutine("ChargeAttack");
	            StopCoroutine("ChargeAttack02");
	            StopCoroutine("Magic01");
	            StopCoroutine("StopKeep");
	            StopCoroutine("Magic01Combo03");
	            StopCoroutine("Magic02");
	            StopCoroutine("Dodge");
	            StopCoroutine("ComboUp");
	            StopCoroutine("ComboUp02");
	            StopCoroutine("ComboWhirl");
	            StopCoroutine("WhirlAttack");
	            StopCoroutine("ComboFall");
	            StopCoroutine("MagicRush");
	            StopCoroutine("MagicRushFire");
	            StopCoroutine("MagicRushElectric");
	            StopCoroutine("MagicRushG");
	            StopCoroutine("ChargeKeep");
	            StopCoroutine("ComboCharge");
	
	            if (chargeSpinEfxInstance != null) {
	                if (chargeSpinEfxInstance.gameObject.active) {    
	                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
	                    chargeSpinEfxInstance = null;
	                }
	            }
	            
	            isGround = false;
	            jump = true;
	            didJump = true;
	            jumpSpeed = 0.5f;
	            
	            yield return new WaitForSeconds(0.1f);
	            jumpFixed = false;
	        }
	    }
	}
	
	/// <summary>
	/// Standard launch-speed relation v = sqrt(2gh): a height of 2 with gravity 9.8 gives
	/// sqrt(39.2), about 6.26. A negative product makes Mathf.Sqrt return NaN, so gravity must be
	/// positive here.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}
	
	/// <summary>
	/// Sets floating for 0.28 seconds. Overlapping runs are not cancelled, so an earlier run can
	/// clear the flag before a later one ends.
	/// </summary>
	public virtual IEnumerator Floating()
	{
		floating = true;
		
		yield return new WaitForSeconds(0.28f);
		
		floating = false;
	}
	
	/// <summary>
	/// Chooses between the run clip anim[1] and the idle clip anim[0] each frame and keeps isIdle
	/// in sync with the Idle animation.
	/// </summary>
	public virtual void ProcessAnimation()
	{
	    bool isRunning = false;

	    // Pad input above a 0.001 dead zone, or the cutRun, doorMove or autoMove flags, request
	    // running, but only when no action, jump or dodge animation is playing.
	    if (Mathf.Abs(movePad.padTouchPosition.x) > 0.001f || Mathf.Abs(movePad.padTouchPosition.y) > 0.001f || cutRun || doorMove || autoMove) {
	        if (!isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isCombo02Plus
	            && !isCombo05 && !isMagic && !isDodge && !isHurt && !isComboUp && !isComboWhirl && !isComboCharge && !isComboFall && !isMagicRush && !thisAnimation.IsPlaying("Jump")
	            && !thisAnimation.IsPlaying("Jump02") && !thisAnimation.IsPlaying("JumpBuffer01") && !thisAnimation.IsPlaying("Dodge"))
	        {
	            thisAnimation.CrossFade(anim[1], 0.1f);
	            isRunning = true;
	        }
	    }

	    // Axis input is consulted only if the pad did not already start running and the pad allows
	    // movement.
	    if (!isRunning && movePad.canMove) {
	        if (Mathf.Abs(Input.GetAxis(hv[0])) > 0.001f || Mathf.Abs(Input.GetAxis(hv[1])) > 0.001f) {
	            if (!isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isCombo02Plus
	                && !isCombo05 && !isMagic && !isDodge && !isHurt && !isComboUp && !isComboWhirl && !isComboCharge && !isComboFall && !isMagicRush && !thisAnimation.IsPlaying("Jump")
	                && !thisAnimation.IsPlaying("Jump02") && !thisAnimation.IsPlaying("JumpBuffer01") && !thisAnimation.IsPlaying("Dodge"))
	            {
	                thisAnimation.CrossFade(anim[1], 0.1f);
	                isRunning = true;
	            }
	        }
	    }
	
        // Idle is blended in only when nothing else is playing, including the combo-to-idle
        // transitions and all three jump buffers, so those clips finish before idle takes over.
        if (!isRunning
            && !isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isCombo02Plus
            && !isCombo05 && !isMagic && !isDodge && !isHurt && !isComboUp && !isComboWhirl && !isComboCharge && !isComboFall && !isMagicRush && !thisAnimation.IsPlaying("Combo01toIdle")
            && !thisAnimation.IsPlaying("Combo02toIdle")
            && !thisAnimation.IsPlaying("Jump") && !thisAnimation.IsPlaying("Jump02") 
            && !thisAnimation.IsPlaying("JumpBuffer01")
            && !thisAnimation.IsPlaying("JumpBuffer02") && !thisAnimation.IsPlaying("JumpBuffer03") && !thisAnimation.IsPlaying("Dodge"))
            thisAnimation.CrossFade(anim[0], 0.1f);
    
	    // isIdle tracks the clip named "Idle" directly, not anim[0], and is written only when it
	    // changes.
	    if (thisAnimation.IsPlaying("Idle")) {
	        if (!isIdle) isIdle = true;
	    }
	    else {
	        if (isIdle) isIdle = false;
	    }
	}
}
