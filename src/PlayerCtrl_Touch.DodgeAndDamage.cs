/*
 * Handles the player's actions and reactions outside the basic combo chain: a charged magic cast
 * that branches on gl.skillType and on how long the button was held, the dodge with its cooldown
 * and timed layer change, a mid-air drop attack, and taking hits, knock-downs and death. Nearly
 * every entry point first cancels running attack routines by name, clears the keep and auto-combo
 * flags and returns any charge-spin effect to its pool, so whatever starts next begins from a
 * neutral state. Damage enters through ProcessHpL or ProcessHpForceL. It then goes to ApplyDamageL
 * for grounded hits, or to routines named in func for airborne hits and death. Fall, FallDead,
 * FallAnim and the jump-speed helpers share fallCount, fallX, fallAnim and jumpSpeed with the
 * knock-down routines.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Charged magic release. It cancels melee and rush routines, puts the weapon back, waits out
    /// the cast wind-up, then uses gl.skillType and holdTime to pick the spell. A short hold gives
    /// the basic spell. A hold at least as long as Magic02r's length divided by 0.8 gives the
    /// stronger one; e.g. a 1.2 s clip puts that threshold at 1.5 s.
    /// </summary>
    public virtual IEnumerator Magic01Combo03()
    {
        SetMagicPower();
        AtkFlip();

        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        // Clearing the auto-combo flags and atkCurTime keeps a queued follow-up attack from firing
        // after the spell.
        atkCurTime = 0;
        SetAtkPower();

        thisAnimation.RestoreBoneTexture("Head");
        // StopCoroutine with a string only halts routines that were started under that same name
        // on this behaviour, so any attack routine that must not overlap the cast has to appear in
        // this list.
        StopCoroutine("Combo01");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("Combo05");
        StopCoroutine("Combo01Plus");
        StopCoroutine("Combo02Plus");
        StopCoroutine("Combo02Plus02");
        StopCoroutine("ComboUp");
        StopCoroutine("ComboUp02");
        StopCoroutine("Combo02Plus02");
        StopCoroutine("RushAttack");
        StopCoroutine("JumpBuffer");
        StopCoroutine("ComboCharge");
        StopCoroutine("MagicRush");
        StopCoroutine("MagicRushFire");
        StopCoroutine("MagicRushElectric");
        StopCoroutine("MagicRushG");

        // Puts the weapon away at once: it cancels the stow routine and its clip, moves the weapon
        // back, and resets the weapon timers and the hand texture. Dodge repeats the same steps.
        StopCoroutine("PutWeapon");
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        putWeaponTime = 5;
        weaponState = 0;
        thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
        putTime = 0;

        // The charge-spin effect is returned to the shared pool only while its object is active;
        // an inactive instance keeps its reference and is left alone.
        if (chargeSpinEfxInstance != null)
        {
            if (chargeSpinEfxInstance.gameObject.active)
            {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
        }

        
        // dirTap is true when any directional input is held, from the on-screen pad or the
        // keyboard; the Electric branch uses it to choose a directional rush over a stationary
        // cast.
        bool dirTap;
        if (movePad.padTouchPosition.x != 0
            || movePad.padTouchPosition.y != 0
            || Input.GetAxis(hv[0]) != 0
            || Input.GetKey("a")
            || Input.GetKey("d"))
            dirTap = true;
        else
            dirTap = false;

        thisAnimation["Magic02r"].speed = 0.8f;
        // Airborne casts use the air clip and grounded casts the ground clip, but both waits below
        // are sized from Magic01r.
        if (!(isGround))
            thisAnimation.Play("MagicAirR");
        else
            thisAnimation.Play("Magic01r");
        // The wind-up is split 60/40 around an early check. With a 1.0 s Magic01r the first wait
        // is 0.75 s and the second 0.5 s, together 1.25 s, which is the clip length at 0.8 speed.
        yield return new WaitForSeconds(thisAnimation["Magic01r"].length / 0.8f * 0.6f);
        // Ice early exit: if the hold already covers the first part of the wind-up, the skill is
        // above level 1 and there is enough sp, the barrier goes up now and the routine ends,
        // skipping the rest of the wind-up and the Ice branch below.
        if (gl.skillType == "Ice" && holdTime >= thisAnimation["Magic01r"].length/0.8f * 0.6f && skill14Lv > 1 && spLogic.sp >= spLogic.iceStoneSp)  
        {
            magicLogic.IceBarrier();
            yield break;
        }
        yield return new WaitForSeconds(thisAnimation["Magic01r"].length / 0.8f * 0.4f);

        // holdTime is read only after both waits, so its value at that moment decides which spell
        // the branches below pick.
        if (gl.skillType == "Fire")
        {
            if (holdTime < thisAnimation["Magic02r"].length / 0.8f)
                StartCoroutine(magicLogic.FireExp());

            else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f)
            {
                // A long hold starts FireRain unless isFireRain is already set, in which case it
                // falls back to FireExp.
                if (magicLogic.isFireRain == false)
                    magicLogic.FireRain();
                else
                    StartCoroutine(magicLogic.FireExp());
            }

            if (thunderKeep)
                thisAnimation.Play("Magic01Keep");
            else if (!(thunderKeep))
                thisAnimation.Play("Magic01");
            AudioController.Play("Swish");

            // Without a sustained cast the pose plays once and returns to idle; with thunderKeep
            // set the idle transition is skipped and the keep clip is left playing.
            if (!(thunderKeep))
            {
                yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                thisAnimation.Play("Combo01toIdle");
            }


        }
        else if (gl.skillType == "Ice")
        {
            if (holdTime < thisAnimation["Magic02r"].length / 0.8f)
                StartCoroutine(magicLogic.IceStone());
            
            else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f)
                magicLogic.IceBarrier();

            // The Ice pose follows the same thunderKeep choice as Fire, but picks the air clip
            // when off the ground.
            if (!(isGround))
            {
                if (thunderKeep)
                    thisAnimation.Play("Magic01Keep");
                else if (!(thunderKeep))
                    thisAnimation.Play("MagicAir");
            }
            else
            {
                if (thunderKeep)
                    thisAnimation.Play("Magic01Keep");
                else if (!(thunderKeep))
                    thisAnimation.Play("Magic01");
            }

            AudioController.Play("Swish");

            // barrierMode also suppresses the return to idle, so Combo01toIdle does not replace
            // the barrier pose.
            if (!(thunderKeep) && !(barrierMode))
            {
                yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                thisAnimation.Play("Combo01toIdle");
            }
        }
        else if (gl.skillType == "Electric")
        {
            // Electric only uses the stronger options when sp reaches fireExpSp; otherwise both
            // hold lengths fall back to a plain Thunder cast followed by the return to idle.
            if (holdTime < thisAnimation["Magic02r"].length / 0.8f)
            {
                if (spLogic.sp >= spLogic.fireExpSp)
                {
                    if (dirTap == true)
                    {
                        // Started by name so the string StopCoroutine calls in this class can
                        // cancel it.
                        StartCoroutine("MagicRushG");
                    }
                    else
                    {
                        magicLogic.Thunder();
                        thisAnimation.Play("Magic01");
                        yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                        thisAnimation.Play("Combo01toIdle");
                    }
                }
                else
                {
                    magicLogic.Thunder();
                    thisAnimation.Play("Magic01");
                    yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                    thisAnimation.Play("Combo01toIdle");
                }
            }
            else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f)
            {
                if (spLogic.sp >= spLogic.fireExpSp)
                {
                    if (dirTap == true)
                    {
                        StartCoroutine("MagicRushG");
                    }
                    else
                        magicLogic.ThunderKeep();
                }
                else
                {
                    magicLogic.Thunder();
                    thisAnimation.Play("Magic01");
                    yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                    thisAnimation.Play("Combo01toIdle");
                }
            }

            // Once the branch above has run, a set thunderKeep switches the pose to the keep clip.
            if (thunderKeep)
                thisAnimation.Play("Magic01Keep");
           
        }
    }

    /// <summary>
    /// Dodge roll. The cooldown comes from skill05Lv, and any level other than 1 to 3 uses the
    /// level 0 time. The dodge runs only when grounded and not already dodging, falling,
    /// hurt-locked, landing, in a super combo or in kill mode, and only once dodgeTime has reached
    /// that cooldown.
    /// </summary>
    public virtual IEnumerator Dodge()
    {
        if (skill05Lv == 1)
            dodgeTimeInterval = skill05Lv1Time;
        else if (skill05Lv == 2)
            dodgeTimeInterval = skill05Lv2Time;
        else if (skill05Lv == 3)
            dodgeTimeInterval = skill05Lv3Time;
        else 
            dodgeTimeInterval = skill05Lv0Time;


        if (isGround == true && isDodge == false && fall == false && hurtLimit == false
            && thisAnimation.IsPlaying("JumpBuffer01") == false
            && dodgeTime >= dodgeTimeInterval
            && isSuperCombo == false
            && killMode == false)
        {
            // Starts the button's cooldown mask with the same interval the gate just used.
            dodgeButton.MaskAnim(dodgeTimeInterval);
            if (canMagicRushG == true)
                canMagicRushG = false;
            if (canHitBonus == false)
                canHitBonus = true;

            // canDodgeBonus stays true for the first part of the dodge and is cleared 0.3 s before
            // the clip ends.
            canDodgeBonus = true;
            AtkFlip();
            thisAnimation.RestoreBoneTexture("Head");
            if (thunderKeep == true)
                thunderKeep = false;
            if (rushKeep == true)
                rushKeep = false;
            rushKeepTime = 0;
            // func entries are used as coroutine names and are cancelled here alongside the named
            // attack, magic and charge routines.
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
            StopCoroutine("PutWeapon");

            // A snap that was tapped but is no longer in progress is cleared, including its tap
            // counter and target, so the next snap starts fresh.
            if (snapping == false && snappingTap == true)
            {
                StopCoroutine("SnapFalse");
                snapping = false;
                snappingTap = false;
                snappingTapCount = 0;
                snapEnemyObj = null;
            }

            if (chargeSpinEfxInstance != null)
            {
                if (chargeSpinEfxInstance.gameObject.active)
                {
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
            }

            thisAnimation.Stop("PutWeapon");
            WeaponBack();
            putWeaponTime = 5;
            weaponState = 0;
            thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
            putTime = 0;
            if (canCatch == false)
                canCatch = true;
            // DodgeLimit and DodgeLayer run alongside this routine and end on their own timers;
            // none of these methods stops them when Dodge is restarted.
            StartCoroutine("DodgeLimit");
            StartCoroutine("DodgeLayer");
            // Resetting dodgeTime closes the cooldown gate until dodgeTime reaches
            // dodgeTimeInterval again. ProcessHpL also ignores hits until it reaches
            // dodgeSafeTime.
            dodgeTime = 0;
            thisAnimation.Play("Dodge");
            AudioController.Play("Dodge");

            // The sign of the x scale picks the R or L smoke message; the message needs no
            // receiver.
            if (thisAnimTrans.localScale.x > 0)
                this.gameObject.SendMessage("DodgeSmokeR", SendMessageOptions.DontRequireReceiver);
            else
                this.gameObject.SendMessage("DodgeSmokeL", SendMessageOptions.DontRequireReceiver);
            // The three waits add up to the clip length. With a 0.8 s Dodge clip they are 0.5, 0.2
            // and 0.1 s, and the landing smoke comes 0.1 s before the end.
            yield return new WaitForSeconds(thisAnimation["Dodge"].length - 0.3f);
            canDodgeBonus = false;
            yield return new WaitForSeconds(0.2f);

            if (thisAnimTrans.localScale.x > 0)
                this.gameObject.SendMessage("DodgeFallDownSmokeR", SendMessageOptions.DontRequireReceiver);
            else
                this.gameObject.SendMessage("DodgeFallDownSmokeL", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.1f);
            // The landing buffer plays at 0.8 speed, and DodgeFlip runs as the last step.
            thisAnimation["JumpBuffer02"].speed = 0.8f;
            thisAnimation.Play("JumpBuffer02");
            DodgeFlip();
        }

    }

    /// <summary>
    /// Restarts Dodge, cancelling any running instance first. autoCatch skips the cooldown check
    /// here, but Dodge still checks dodgeTime itself. The check here uses the interval stored by
    /// the last Dodge run.
    /// </summary>
    public virtual void ProcessDodge()
    {
        if (autoCatch == true)
        {
            StopCoroutine("Dodge");
            StartCoroutine("Dodge");
            // autoCatch is used once and then cleared, so the next press goes through the cooldown
            // check.
            autoCatch = false;
        }
        else
        {

            if (dodgeTime >= dodgeTimeInterval)
            {
                StopCoroutine("Dodge");
                StartCoroutine("Dodge");
            }
        }
    }

    /// <summary>
    /// Dodge input. Dragon, fist and barrier modes ignore it. When not snapping or catching, it
    /// dodges on the ground (except during GetUp) and tries the mid-air drop otherwise. During a
    /// tapped snap, each press counts toward breaking free.
    /// </summary>
    public virtual void DodgeButton()
    {
        if (dragonMode == false && fistMode == false && barrierMode == false)
        {
            if (snapping == false && catching == false)
            {
                if (isGround == true && thisAnimation.IsPlaying("GetUp") == false)
                    ProcessDodge();
                else
                    StartCoroutine("ComboFall");
            }
            else if (snapping == true && snappingTap == true)
            {
                // The check is >=, so once the count reaches snappingTapCountMax, every later
                // press starts SnapFalse again; e.g. with a max of 5, the fifth press and each one
                // after it start it.
                snappingTapCount = snappingTapCount + 1;

                if (snappingTapCount >= snappingTapCountMax)
                    StartCoroutine("SnapFalse");
            }
        }
    }

    /// <summary>
    /// Holds dodgeLimit true for the first 0.19 s after it starts.
    /// </summary>
    public virtual IEnumerator DodgeLimit()
    {
        dodgeLimit = true;
        yield return new WaitForSeconds(0.19f);
        dodgeLimit = false;
    }

    /// <summary>
    /// Moves the player to another collision layer for dodgeSafeTime, then puts it on layer 10.
    /// </summary>
    public virtual IEnumerator DodgeLayer()
    {
        this.gameObject.layer = 31;// ignorecollision
        yield return new WaitForSeconds(dodgeSafeTime);
        this.gameObject.layer = 10;
    }

    /// <summary>
    /// Mid-air drop attack. It runs only from a jump that is not a dodge, fall, earlier drop, magic
    /// rush, air cast, hurt lock or landing. It cancels attacks as Dodge does, zeroes vertical
    /// speed for 0.1 s, then sets it to -2.7.
    /// </summary>
    public virtual IEnumerator ComboFall()
    {
        if (isGround == false && jumping == true && isDodge == false && fall == false && isComboFall == false && isMagicRush == false
            && thisAnimation.IsPlaying("MagicAirR") == false && hurtLimit == false
            && thisAnimation.IsPlaying("JumpBuffer01") == false)
        {
            autoCombo = false;
            autoComboUp = false;
            autoComboDown = false;
            atkCurTime = 0;
            if (thunderKeep == true)
                thunderKeep = false;
            if (rushKeep == true)
                rushKeep = false;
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
            StopCoroutine("ComboUp");
            StopCoroutine("ComboUp02");
            StopCoroutine("ComboWhirl");
            StopCoroutine("WhirlAttack");
            StopCoroutine("ChargeKeep");
            StopCoroutine("ComboCharge");
            StopCoroutine("JumpBuffer");
            StopCoroutine("PutWeapon");

            if (chargeSpinEfxInstance != null)
            {
                if (chargeSpinEfxInstance.gameObject.active)
                {
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
            }
            putTime = 0;
            thisAnimation.Stop("PutWeapon");
            // Unlike Dodge, this path draws the weapon into the hand instead of putting it away.
            WeaponHand();
            floating = false;
            AudioController.Play("SwishWhirl");
            thisAnimation.Play("ComboFallR02");
            comboFall = true;
            verticalSpeed = 0;
            isGround = false;
            jumpAir = true;
            jumpSpeed = 0.7f;

            // The drop costs part of the dodge cooldown: dodgeTime becomes the level's interval
            // minus 0.45, e.g. 0.55 for a 1.0 s interval. Dodge's dodgeTime >= interval check then
            // fails until dodgeTime has gained another 0.45.
            if (skill05Lv == 1)
                dodgeTime = skill05Lv1Time - 0.45f;
            else if (skill05Lv == 2)
                dodgeTime = skill05Lv2Time - 0.45f;
            else if (skill05Lv == 3)
                dodgeTime = skill05Lv3Time - 0.45f;
            else
                dodgeTime = skill05Lv0Time - 0.45f;

            // The 0.1 s at zero vertical speed gives a short hang before the downward speed of
            // -2.7 is applied.
            yield return new WaitForSeconds(0.1f);
            verticalSpeed = -2.7f;
        }
    }

    /// <summary>
    /// Plays anim[10], then queues anim[11]. The speed is set on the queued state, so only the
    /// second clip runs at double speed.
    /// </summary>
    public virtual void ComboTest()
    {
        thisAnimation.Play(anim[10]);
        thisAnimation.PlayQueued(anim[11]).speed = 2F;
    }

    /// <summary>
    /// Grounded hit reaction. Half the time gl.EnemyLaugh runs (Random.value above 0.5). The damage
    /// number is shown, auto-combo and keep states end, and the attack and magic routines are
    /// cancelled, including any running Dodge or ComboFall.
    /// </summary>
    public virtual void ApplyDamageR(float damage)
    {
        hL.ProgressHp02();

        float num = UnityEngine.Random.value;
        if (num > 0.5f)
            gl.EnemyLaugh();

        DamageText(damage);

        //add stop code
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;

        if (thunderKeep == true)
            thunderKeep = false;
        if (rushKeep == true)
            rushKeep = false;
        rushKeepTime = 0;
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



        // Both hit clips are stopped so the chosen one restarts from its beginning. While
        // snapping, tapping a snap or catching, no hit clip plays. Otherwise the sign of the x
        // scale picks anim[12] or anim[13], and a scale of exactly 0 plays neither.
        thisAnimation.Stop(anim[12]);
        thisAnimation.Stop(anim[13]);
        if (snapping == true || snappingTap == true || catching == true)
        {

        }
        else
        {
            if (thisAnimTrans.localScale.x > 0)
                thisAnimation.Play(anim[12]);

            if (thisAnimTrans.localScale.x < 0)
                thisAnimation.Play(anim[13]);
        }	
    }

    /// <summary>
    /// Mirror of ApplyDamageR with the hit clips swapped: anim[13] plays for a positive x scale and
    /// anim[12] for a negative one.
    /// </summary>
    public virtual void ApplyDamageL(float damage)
    {
        hL.ProgressHp02();

        float num = UnityEngine.Random.value;
        if (num > 0.5f)
            gl.EnemyLaugh();

        DamageText(damage);
        //add stop code
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;

        if (thunderKeep == true)
            thunderKeep = false;
        if (rushKeep == true)
            rushKeep = false;
        rushKeepTime = 0;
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


        thisAnimation.Stop(anim[12]);
        thisAnimation.Stop(anim[13]);
        if (snapping == true || snappingTap == true || catching == true)
        {
        }
        else
        {
            if (thisAnimTrans.localScale.x > 0)
                thisAnimation.Play(anim[13]);

            if (thisAnimTrans.localScale.x < 0)
                thisAnimation.Play(anim[12]);
        }
	}

    /// <summary>
    /// Knock-down hit. It breaks an active snap, sets the fall flags, rolls the horizontal fall
    /// speed, and sets the bounce count and its first jump speed. After 0.8 s it moves the player
    /// to layer 14, which stays until Fall's landing sequence puts it back on layer 10.
    /// </summary>
    public virtual IEnumerator ApplyDamageFall(float damage)
    {
        gl.EnemyLaugh();
        if (snapping == true || snappingTap == true) 
        {
            // Breaking the snap tells the held enemy to release, returns the finger effect to
            // GamePool and resets the camera zoom; ApplyDamageFallDead and ProcessHpForceL do the
            // same.
            StopCoroutine("SnapFalse");

            gl.snap = true;
            if (snapEnemyObj != null)
                snapEnemyObj.SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
            if (snapFingerInstance != null)
            {
                PoolManager.Pools["GamePool"].Despawn(snapFingerInstance);
                snapFingerInstance = null;
            }
            thisAnimation.Stop("Snap");
            snapping = false;
            snappingTap = false;
            snappingTapCount = 0;
            snapEnemyObj = null;
            killZoom = false;
            cameraCtrl.MaxZoomPos01();
        }

        hL.ProgressHp02();

        fallCount = 0;
        fallCounting = true;
        fallAlive = true;
        fall = true;

        // The ProcessHp methods copy fallSpeedx into fallX right after starting func[14].
        // StartCoroutine runs a routine up to its first yield before returning, so a value set
        // before the first wait is already in place when that copy happens.
        fallSpeedx = UnityEngine.Random.Range(0.3f, 0.4f);
       
        // Whichever rand value comes up, and whether grounded or airborne, fallCount ends at 3, so
        // FirstJumpSpeed picks a jumpSpeed between 1.5 and 1.6.
        int rand = UnityEngine.Random.Range(0, 3);
        if (isGround == true)
        {		
			if(rand==0)
				fallCount = 3;
			if(rand==1)
				fallCount = 3;
			if(rand==2)
				fallCount = 3; 
        }
        if (isGround == false)
        {
			if(rand==0)
				fallCount = 3;
			if(rand==1)
				fallCount = 3;
			if(rand==2)
				fallCount = 3; 	
        }


        FirstJumpSpeed();
        if (isGround == false)
            jumpAir = true;

        // fallAnim true makes the next Fall step play Fall01.
        fallAnim = true;
        thisAnimation.Stop(anim[12]);
        DamageText(damage);
		
		StopCoroutine(func[10]);
		StopCoroutine(func[11]);
		StopCoroutine(func[12]);
		
		// The layer change comes 0.8 s after the launch values above are set.
		yield return new WaitForSeconds(0.8f);
		this.gameObject.layer = 14;
    }

    /// <summary>
    /// Scales the current fall drift; e.g. fallX 0.35 with r 1.5 becomes 0.525. It has no effect
    /// once landing has set fallX to 0.
    /// </summary>
    public virtual void FallSpeedUp(float r)
    {
        fallX *= r;
    }

    /// <summary>
    /// Only updates the display and shows the number; unlike the other ApplyDamage methods, it
    /// cancels nothing and plays no reaction clip.
    /// </summary>
    public virtual void ApplyDamageP(float damage)
    {
        hL.ProgressHp02();
        DamageTextP(damage);
    }

    /// <summary>
    /// One step of the knock-down. While grounded with bounces left, it sets fallCounting and jump.
    /// It chooses Fall01 or Fall02 from fallAnim, which FallAnim flips, and moves the player by
    /// fallX and fallSpeedz scaled by deltaTime.
    /// </summary>
    public virtual IEnumerator Fall()
    {
        if (isGround == true && fallCount > 0)
            fallCounting = true;

        if (isGround == true && fallCount > 0)
            jump = true;

        if (fallAnim == true)
        {
            thisAnimation.Stop("Fall02");
            thisAnimation.Play("Fall01", PlayMode.StopAll);
        }
        if (fallAnim == false)
        {
            thisAnimation.Stop("Fall01");
            thisAnimation.Play("Fall02", PlayMode.StopAll);
        }

        // Landing with no bounces left: the player goes down and gets up after 0.48 s with fall
        // cleared. JumpBuffer starts 0.4 s later, and the player returns to layer 10 another 0.7 s
        // later, 1.58 s in all. The move below then runs with fallX at 0.
        if (isGround == true && fallCount == 0)
        {
            putTime = 0;
            AudioController.Play("FallDown");
            thisAnimation.Play(anim[16], PlayMode.StopAll);
            fallAlive = false;
            fallX = 0;


            yield return new WaitForSeconds(0.48f);
            thisAnimation.Stop("FallDown");
            thisAnimation.Play("GetUp");
            fall = false;
            putTime = 0;
            yield return new WaitForSeconds(0.4f);
            StartCoroutine("JumpBuffer");
            yield return new WaitForSeconds(0.7f);
            this.gameObject.layer = 10;
        }
        thisTransform.Translate(new Vector3(fallX, 0, fallSpeedz) * Time.deltaTime);
    }



    /// <summary>
    /// Fatal version of ApplyDamageFall: the same snap break, launch and layer change, but
    /// fallAlive is false and fallDead true, and anim[18] is stopped as well.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDead(float damage)
    {
        gl.EnemyLaugh();
        if (snapping == true || snappingTap == true) 
        {
            StopCoroutine("SnapFalse");

            gl.snap = true;
            if (snapEnemyObj != null)
                snapEnemyObj.SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
            if (snapFingerInstance != null)
            {
                PoolManager.Pools["GamePool"].Despawn(snapFingerInstance);
                snapFingerInstance = null;
            }
            thisAnimation.Stop("Snap");
            snapping = false;
            snappingTap = false;
            snappingTapCount = 0;
            snapEnemyObj = null;
            killZoom = false;
            cameraCtrl.MaxZoomPos01();
        }

        hL.ProgressHp02();

        fallCount = 0;
        fallCounting = true;

        fallAlive = false;
        fallDead = true;
        fall = true;

        fallSpeedx = UnityEngine.Random.Range(0.3f, 0.4f);

        int rand = UnityEngine.Random.Range(0, 3);
        if (isGround == true)
        {		
			if(rand==0)
				fallCount = 3;
			if(rand==1)
				fallCount = 3;
			if(rand==2)
				fallCount = 3; 
        }
        if (isGround == false)
        {
			if(rand==0)
				fallCount = 3;
			if(rand==1)
				fallCount = 3;
			if(rand==2)
				fallCount = 3; 	
        }


        FirstJumpSpeed();
        if (isGround == false)
            jumpAir = true;

        fallAnim = true;
        thisAnimation.Stop(anim[12]);
        thisAnimation.Stop(anim[18]);
        DamageText(damage);

        StopCoroutine(func[10]);
		StopCoroutine(func[11]);
		StopCoroutine(func[12]);
		
		yield return new WaitForSeconds(0.8f);
		this.gameObject.layer = 14;
    }

    /// <summary>
    /// Per-step counterpart of Fall for a fatal knock-down, with no get-up. On landing with no
    /// bounces left, it plays anim[17], clears fallDead and zeroes fallX, and nothing here moves
    /// the player off layer 14.
    /// </summary>
    public virtual void FallDead()
    {

        if (isGround == true && fallCount > 0)
            fallCounting = true;

        if (isGround == true && fallCount > 0)
            jump = true;

        if (fallAnim == true)
            thisAnimation.Play("Fall01", PlayMode.StopAll);
        if (fallAnim == false)
            thisAnimation.Play("Fall02", PlayMode.StopAll);

        if (isGround == true && fallCount == 0)
        {
            AudioController.Play("FallDown");
            thisAnimation.Play(anim[17], PlayMode.StopAll);
            fallDead = false;
            fallX = 0;
        }
        thisTransform.Translate(new Vector3(fallX, 0, fallSpeedz) * Time.deltaTime);

    }

    /// <summary>
    /// Sets the launch speed from fallCount, with higher counts launching higher. Only counts 2 to
    /// 5 are handled, so any other value leaves jumpSpeed unchanged.
    /// </summary>
    public virtual void FirstJumpSpeed()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(1.7f, 1.9f);//1.7~1.9 
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);//1.6~1.7
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);//1.5~1.6
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);//1.5~1.6
    }

    /// <summary>
    /// Speed for each later bounce, dropping as fallCount drops: e.g. 1.5 to 1.6 at 3 and 1.2 to
    /// 1.3 at 1. Counts of 0 or above 5 leave jumpSpeed unchanged.
    /// </summary>
    public virtual void SecondJumpSpeed()
    {
        if (fallCount == 5)
            jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);//1.6~1.7
        if (fallCount == 4)
            jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);//1.6~1.7
        if (fallCount == 3)
            jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);//1.5~1.6
        if (fallCount == 2)
            jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);//1.3~1.4
        if (fallCount == 1)
            jumpSpeed = UnityEngine.Random.Range(1.2f, 1.3f);//1.2~1.3
    }

    /// <summary>
    /// Sets fallAnim opposite to the fall clip now playing, so the next Fall step switches clips.
    /// If both clips were playing, the second check wins and fallAnim ends true.
    /// </summary>
    public virtual void FallAnim()
    {
        if (thisAnimation.IsPlaying("Fall01") == true)
        {
            fallAnim = false;
        }
        if (thisAnimation.IsPlaying("Fall02") == true)
        {
            fallAnim = true;
        }
    }

    /// <summary>
    /// Unconditional hit. Unlike ProcessHpL, it ignores the dodge window and every invincibility
    /// flag, and it breaks an active snap. It cancels attacks, restarts func[13], subtracts damage,
    /// and chooses the reaction from the remaining hp and whether the player is grounded.
    /// </summary>
    public virtual void ProcessHpForceL(int damage)
    {
        //Skill stop
        if (canMagicRushG == true)
            canMagicRushG = false;
        if (thunderKeep == true)
            thunderKeep = false;
        if (rushKeep == true)
            rushKeep = false;
        rushKeepTime = 0;
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        // func[13] is stopped and started again so it begins anew on every hit.
        StopCoroutine(func[13]);
        StartCoroutine(func[13]);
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
        StopCoroutine("Dodge");
        if (chargeSpinEfxInstance != null)
        {
            if (chargeSpinEfxInstance.gameObject.active)
            {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
        }
        //bool
        comboFall = false;
        magicRush = false;
        floating = false;
        didJump = false;
        jumping = false;

        if (snapping == true || snappingTap == true)
        {
            StopCoroutine("SnapFalse");
            gl.snap = true;
            if (snapEnemyObj != null)
                snapEnemyObj.SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
            if (snapFingerInstance != null)
            {
                PoolManager.Pools["GamePool"].Despawn(snapFingerInstance);
                snapFingerInstance = null;
            }
            thisAnimation.Stop("Snap");
            snapping = false;
            snappingTap = false;
            snappingTapCount = 0;
            snapEnemyObj = null;
            killZoom = false;
            cameraCtrl.MaxZoomPos01();
        }

        //ef
        AudioController.Play("Hit");
        AudioController.Play("HitFresh");

        // Damage is taken only while hp is positive, so hp already at or below 0 is left
        // unchanged. E.g. hp 10 with damage 12 goes to -2 and takes the death branch, while hp 10
        // with damage 4 leaves 6 and a hit reaction.
        if (hL.hp > 0)
            hL.hp = hL.hp - damage;            

        if (hL.hp > 0)
        {
            // Alive on the ground gives the ApplyDamageL reaction. Alive in the air starts
            // func[14] with the damage, sets fallX from fallSpeedx and runs ScaleL.
            if (isGround == true)
            {
                ApplyDamageL((float)damage);
            }
            if (isGround == false)
            {
                StopCoroutine(func[14]);
                StartCoroutine(func[14], damage);

                // StartCoroutine runs the started routine up to its first yield before returning,
                // so any fallSpeedx it sets before waiting is the value fallX receives here.
                fallX = fallSpeedx;
                ScaleL();
            }
        }

        // At 0 or below, the player goes to layer 14, the airborne-hit routine is cancelled,
        // func[15] is restarted with the damage, and SlowMotionDead is restarted. This branch also
        // runs again on later hits while hp stays at or below 0.
        if (hL.hp <= 0)
        {
            this.gameObject.layer = 14;
            StopCoroutine(func[14]);
            StopCoroutine(func[15]);
            StartCoroutine(func[15], damage);

            fallX = fallSpeedx;
            ScaleL();

            StopCoroutine("SlowMotionDead");
            StartCoroutine("SlowMotionDead");
        }
    }
    /// <summary>
    /// Normal hit entry. The hit is ignored in several cases: while dodgeTime is below
    /// dodgeSafeTime; in super combo, kill, safe, catching or barrier modes; when movePad.canMove
    /// is false; or while MagicRush or MagicRushBuffer plays. E.g. with dodgeSafeTime 0.5, a hit at
    /// dodgeTime 0.3 after a dodge does nothing. Otherwise it follows ProcessHpForceL, minus the
    /// snap break.
    /// </summary>
    public virtual void ProcessHpL(int damage)
    {
        //Invincible Process
        if (dodgeTime >= dodgeSafeTime && isSuperCombo == false && killMode == false && safeMode == false
            && catching == false && barrierMode == false && movePad.canMove == true
            && thisAnimation.IsPlaying("MagicRush") == false && thisAnimation.IsPlaying("MagicRushBuffer") == false)
        {
            //Skill stop
            if (canMagicRushG == true)
                canMagicRushG = false;
            if (thunderKeep == true)
                thunderKeep = false;
            if (rushKeep == true)
                rushKeep = false;
            rushKeepTime = 0;
            StopCoroutine(func[13]);
            StartCoroutine(func[13]);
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

            StopCoroutine("JumpBuffer");
            StopCoroutine("ChargeKeep");
            StopCoroutine("ComboCharge");
            if (chargeSpinEfxInstance != null)
            {
                if (chargeSpinEfxInstance.gameObject.active)
                {
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
            }
            //bool
            comboFall = false;
            magicRush = false;
            floating = false;
            didJump = false;
            jumping = false;
            //ef
            AudioController.Play("Hit");
            AudioController.Play("HitFresh");

            // Same hp rule as ProcessHpForceL: damage is subtracted only while hp is positive, and
            // the result picks the hit, airborne or death branch.
            if (hL.hp > 0)
                hL.hp = hL.hp - damage;

            if (hL.hp > 0)
            {
                if (isGround == true)
                {
                    ApplyDamageL((float)damage);
                }
                if (isGround == false)
                {
                    StopCoroutine(func[14]);
                    StartCoroutine(func[14], damage);

                    fallX = fallSpeedx;
                    ScaleL();
                }
            }

            if (hL.hp <= 0)
            {
                this.gameObject.layer = 14;
                StopCoroutine(func[14]);
                StopCoroutine(func[15]);
                StartCoroutine(func[15], damage);

                fallX = fallSpeedx;
                ScaleL();

                StopCoroutine("SlowMotionDead");
                StartCoroutine("SlowMotionDead");
            }
        }

    }
}
