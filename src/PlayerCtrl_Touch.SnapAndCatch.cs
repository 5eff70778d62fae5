/*
 * Runs the player's reactions outside normal combos: dodge tuning from a skill level, random
 * elemental follow-ups to sword hits, the airborne magic rush for each element, the snap and catch
 * states an enemy can force, a general cancel, and a kill trophy. These methods share many flags
 * (snapping, snappingTap, catching, thunderKeep, rushKeep, floating, jumping) and the func array
 * of coroutine handles. Before a new state starts, each entry point stops the running attack
 * coroutines by handle and by name, despawns the charge spin effect and clears the weapon timers,
 * so that an older coroutine cannot override the new animation. Snap begins in SnapTrue or
 * SnapTrue02 and ends in SnapFalse. Catch begins in CatchTrue or CatchTrue02 and ends in
 * CatchFalse. The element is always read from gl.skillType as "Fire", "Ice" or "Electric".
 */
using PathologicalGames;
using SmoothMoves;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Maps skill05Lv to dodgeTimeInterval. Levels 1 to 3 each have their own time; any other
    /// value, including 0 or a negative number, falls through to the level 0 time.
    /// </summary>
    public virtual void SetSkillEffect() {
        if (skill05Lv == 1) {
            dodgeTimeInterval = skill05Lv1Time;
        } else if (skill05Lv == 2) {
            dodgeTimeInterval = skill05Lv2Time;
        } else if (skill05Lv == 3) {
            dodgeTimeInterval = skill05Lv3Time;
        } else {
            dodgeTimeInterval = skill05Lv0Time;
        }
    }

    /// <summary>
    /// Rolls UnityEngine.Random.value (0 to 1) against the proc rate for the current skill11Lv and
    /// fires one elemental effect on success. For example, at level 2 with a rate of 0.3, a roll of
    /// 0.25 procs and a roll of 0.4 does not. A level outside 1 to 3 never procs. A skill type
    /// other than the three names uses the roll but does nothing.
    /// </summary>
    public virtual void MagicSword() {
        float num;
        if (skill11Lv == 1) {
            num = UnityEngine.Random.value;
            // The negated comparison is the same as num < rate, so a roll exactly equal to the
            // rate does not proc.
            if (!(num >= skill11Lv1Rate)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    // Ice makes a second, separate roll: below 0.65 it plays SuperIce directly,
                    // and otherwise it starts the SuperIce02 coroutine, which splits ice procs
                    // about 65/35.
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        } else if (skill11Lv == 2) {
            num = UnityEngine.Random.value;
            if (!(num >= skill11Lv2Rate)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        } else if (skill11Lv == 3) {
            num = UnityEngine.Random.value;
            if (!(num >= skill11Lv3Rate)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        }
    }

    /// <summary>
    /// Same as MagicSword, but each level's rate is doubled before the roll. A rate of 0.3 becomes
    /// 0.6, and any rate of 0.5 or more becomes 1 or higher, so nearly every roll procs.
    /// </summary>
    public virtual void MagicSword02() {
        float num;
        if (skill11Lv == 1) {
            num = UnityEngine.Random.value;
            if (!(num >= skill11Lv1Rate * 2)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        } else if (skill11Lv == 2) {
            num = UnityEngine.Random.value;
            if (!(num >= skill11Lv2Rate * 2)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        } else if (skill11Lv == 3) {
            num = UnityEngine.Random.value;
            if (!(num >= skill11Lv3Rate * 2)) {
                if (gl.skillType == "Fire") {
                    magicLogic.FireExpSub();
                }
                if (gl.skillType == "Ice") {
                    float num2 = UnityEngine.Random.value;
                    if (!(num2 >= 0.65f)) {
                        magicLogic.SuperIce();
                    } else {
                        StartCoroutine(magicLogic.SuperIce02());
                    }
                }
                if (gl.skillType == "Electric") {
                    magicLogic.ThunderSub();
                }
            }
        }
    }

    /// <summary>
    /// Airborne magic attack. The guard lets it run only while the player is off the ground and
    /// jumping, and not dodging, falling, hurt, already rushing, or playing MagicAirR or
    /// JumpBuffer01. Each element branch also needs either no active isMagic or an atkCurTime above
    /// 0.5. If that check fails, no later branch matches either, so the call ends with nothing done
    /// after SetMagicPower.
    /// </summary>
    public IEnumerator MagicRush() {
        if (!(isGround || !jumping || isDodge || fall || isComboFall || isMagicRush || thisAnimation.IsPlaying("MagicAirR") || hurtLimit || thisAnimation.IsPlaying("JumpBuffer01"))) {
            SetMagicPower();
            if (gl.skillType == "Fire") {
                if (!isMagic || !(atkCurTime <= 0.5f)) {
                    if (thunderKeep) {
                        thunderKeep = false;
                    }
                    if (rushKeep) {
                        rushKeep = false;
                    }
                    rushKeepTime = 0;
                    // Stops the tracked attack handles and the named combo and charge coroutines,
                    // so none of them can play an animation over MagicAirR during the wait below.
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
                    // The effect is despawned and the reference cleared only when its GameObject
                    // is active; an inactive instance is left referenced.
                    if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                        PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                        chargeSpinEfxInstance = null;
                    }
                    atkCurTime = 0;
                    putTime = 0;
                    thisAnimation.Stop("PutWeapon");
                    floating = false;
                    movement.x = 0;
                    // Horizontal movement is zeroed and a fresh airborne jump is armed at speed
                    // 0.6 while the cast animation plays.
                    jumpAir = true;
                    jumpSpeed = 0.6f;
                    thisAnimation.Play("MagicAirR");
                    // Waits the full MagicAirR clip. After that, holdTime compared with the clip
                    // length decides tap or hold.
                    yield return new WaitForSeconds(thisAnimation["MagicAirR"].length * 1);
                    // Tap: with sp at or above fireExpSp it hands off to the MagicRushFire
                    // coroutine. Otherwise it casts FireExp directly and plays MagicAir.
                    if (!(holdTime >= thisAnimation["MagicAirR"].length)) {
                        if (!(spLogic.sp < spLogic.fireExpSp)) {
                            StartCoroutine("MagicRushFire");
                        } else {
                            StopCoroutine(func[4]);
                            floating = false;
                            jumpAir = true;
                            jumpSpeed = 0.6f;
                            StartCoroutine(magicLogic.FireExp());
                            thisAnimation.Play("MagicAir");
                        }
                    } else if (!(spLogic.sp < spLogic.fireExpSp)) {
                        if (!magicLogic.isFireRain) {
                            if (skill13Lv > 1) {
                                StopCoroutine(func[4]);
                                floating = false;
                                jumpAir = true;
                                jumpSpeed = 0.6f;
                                magicLogic.FireRain();
                                thisAnimation.Play("MagicAir");
                            } else {
                                StartCoroutine("MagicRushFire");
                            }
                        } else {
                            StartCoroutine("MagicRushFire");
                        }
                    } else {
                        StopCoroutine(func[4]);
                        floating = false;
                        jumpAir = true;
                        jumpSpeed = 0.6f;
                        magicLogic.FireRain();
                        thisAnimation.Play("MagicAir");
                    }
                    // Ends the coroutine so the Ice and Electric checks are never reached after a
                    // fire cast.
                    yield break;
                }
            }
            // Ice differs from Fire: it also puts the weapon away (timer, state and hand texture
            // swap), and it starts the Floating coroutine instead of arming a jump.
            if (gl.skillType == "Ice" && (!isMagic || !(atkCurTime <= 0.5f))) {
                if (thunderKeep) {
                    thunderKeep = false;
                }
                if (rushKeep) {
                    rushKeep = false;
                }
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
                if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
                atkCurTime = 0;
                putTime = 0;
                thisAnimation.Stop("PutWeapon");
                WeaponBack();
                putWeaponTime = 5;
                weaponState = 0;
                thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
                floating = false;
                movement.x = 0;
                StartCoroutine("Floating");
                thisAnimation.Play("MagicAirR");
                // Checks the hold early, at 75% of the clip. A long enough hold with skill14Lv
                // above 1 and enough sp for iceStoneSp raises IceBarrier without waiting for the
                // rest of the clip.
                yield return new WaitForSeconds(thisAnimation["MagicAirR"].length * 0.75f);
                if (holdTime >= thisAnimation["MagicAirR"].length * 0.75f && skill14Lv > 1 && spLogic.sp >= spLogic.iceStoneSp) {
                    magicLogic.IceBarrier();
                    // When barrierMode is on, gravity is stepped: 10 for 0.27 s, then 140 for 0.15
                    // s, then 170.
                    if (barrierMode) {
                        jumpAir = true;
                        jumpSpeed = 0.6f;
                        gravity = 10;
                        yield return new WaitForSeconds(0.27f);
                        gravity = 140;
                        yield return new WaitForSeconds(0.15f);
                        gravity = 170;
                    }
                    yield break;
                }
                // Waits the remaining 25%, so the total wait matches the full clip; for example, a
                // 0.8 s clip gives 0.6 s plus 0.2 s.
                yield return new WaitForSeconds(thisAnimation["MagicAirR"].length * 0.25f);
                StopCoroutine(func[4]);
                floating = false;
                // A tap shorter than the clip casts IceStone. A hold of at least the clip casts
                // IceBarrier, and this path checks neither skill14Lv nor sp.
                if (!(holdTime >= thisAnimation["MagicAirR"].length)) {
                    StartCoroutine(magicLogic.IceStone());
                } else if (holdTime >= thisAnimation["MagicAirR"].length) {
                    magicLogic.IceBarrier();
                }
                thisAnimation.Play("MagicAir");
                // The same gravity steps as above apply only when the barrier is active after the
                // cast; otherwise only the 0.6 jump is armed.
                if (!barrierMode) {
                    jumpAir = true;
                    jumpSpeed = 0.6f;
                } else {
                    jumpAir = true;
                    jumpSpeed = 0.6f;
                    gravity = 10;
                    yield return new WaitForSeconds(0.27f);
                    gravity = 140;
                    yield return new WaitForSeconds(0.15f);
                    gravity = 170;
                }
                yield break;
            }
            // Electric uses the same reset as Fire, including the jump at 0.6 without putting the
            // weapon away.
            if (gl.skillType == "Electric" && (!isMagic || !(atkCurTime <= 0.5f))) {
                if (thunderKeep) {
                    thunderKeep = false;
                }
                if (rushKeep) {
                    rushKeep = false;
                }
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
                if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                    PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                    chargeSpinEfxInstance = null;
                }
                atkCurTime = 0;
                putTime = 0;
                thisAnimation.Stop("PutWeapon");
                floating = false;
                movement.x = 0;
                jumpAir = true;
                jumpSpeed = 0.6f;
                thisAnimation.Play("MagicAirR");
                yield return new WaitForSeconds(thisAnimation["MagicAirR"].length * 1);
                // The sp test here compares against spLogic.fireExpSp. With enough sp, a hold of
                // at least the clip length sets rushKeep before MagicRushElectric starts.
                if (!(spLogic.sp < spLogic.fireExpSp)) {
                    if (holdTime >= thisAnimation["MagicAirR"].length) {
                        rushKeep = true;
                    }
                    StartCoroutine("MagicRushElectric");
                } else {
                    StopCoroutine(func[4]);
                    floating = false;
                    jumpAir = true;
                    jumpSpeed = 0.6f;
                    // When sp is short, either result of the hold test against Magic02r's length
                    // divided by 0.8 calls Thunder, then MagicAir plays.
                    if (!(holdTime >= thisAnimation["Magic02r"].length / 0.8f)) {
                        magicLogic.Thunder();
                    } else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f) {
                        magicLogic.Thunder();
                    }
                    thisAnimation.Play("MagicAir");
                }
            }
        }
        yield break;
    }

	/// <summary>
	/// Ends a snap. It acts only when both snapping and snappingTap are set, which happens only
	/// after SnapTrue or SnapTrue02 has finished its wait. It sets snapping false at once, so a
	/// second call during the SnapOut wait does nothing. snappingTap stays true until the end, so
	/// the snap and catch guards keep refusing new states until the player is back to idle.
	/// </summary>
	public IEnumerator SnapFalse() {
		if (snapping && snappingTap) {
			gl.snap = true; snapping = false;
			if (snapEnemyObj != null) snapEnemyObj.SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
			
			//Send SnapFalse to Enemy close to Player
			hitsC = Physics.OverlapSphere(thisTransform.position, 0.2f, hitMask.value);
			for (int i=0; i<hitsC.Length; i++) {
				hitC = hitsC[i];
				hitC.GetComponent<Collider>().SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
			}
			
			//Despawn finger
			if (snapFingerInstance != null) { PoolManager.Pools["GamePool"].Despawn(snapFingerInstance); snapFingerInstance = null; }

			// Undoes the snap camera: clears the kill zoom, returns to the first zoom position,
			// then adds a shake and the smash smoke.
			killZoom = false;
			cameraCtrl.MaxZoomPos01();
			cameraCtrl.Shake04();
			FallSmashSmoke();

			thisAnimation.Stop("Snap");
			thisAnimation.Play("SnapOut");
			AudioController.Play("SnapOut");
			// The idle transition and the final flag clears wait for the full SnapOut clip.
			yield return new WaitForSeconds(thisAnimation["SnapOut"].length);
			thisAnimation.Play("Combo01toIdle");
			snappingTap = false; snappingTapCount = 0; snapEnemyObj = null;
		}
	}

    /// <summary>
    /// Starts a snap forced by enemy s. It is refused during the dodge safe window (dodgeTime below
    /// dodgeSafeTime), super combo, kill or safe mode, an existing snap or catch, any fall state,
    /// or barrierMode. snapping is set at once but snappingTap only at the end, so SnapFalse cannot
    /// run during the 0.1 s wait.
    /// </summary>
    public IEnumerator SnapTrue(GameObject s) {
        if (!(dodgeTime < dodgeSafeTime || isSuperCombo || killMode || safeMode || snapping || snappingTap || catching || fall || fallAlive || fallDead || barrierMode)) {
            if (canMagicRushG) {
                canMagicRushG = false;
            }
            if (thunderKeep) {
                thunderKeep = false;
            }
            if (rushKeep) {
                rushKeep = false;
            }
            rushKeepTime = 0;
            StopCoroutine(func[13]);
            // func[13] is the only handle started again here; every other stopped coroutine stays
            // stopped.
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
            // Compared with MagicRush, this also stops Dodge, ComboFall and all magic rush
            // coroutines, so a rush in progress cannot continue after the snap.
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
            if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
            comboFall = false;
            magicRush = false;
            floating = false;
            didJump = false;
            jumping = false;
            AudioController.Play("SnapOut");
            snapping = true;
            snapEnemyObj = s;
            // gl.snap and gl.snapTime are cleared here and gl.snap is set again in SnapFalse, so
            // gl.snap reads false for the whole snap.
            gl.snap = false;
            gl.snapTime = 0;
            WeaponBack();
            putWeaponTime = 5;
            weaponState = 0;
            thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
            putTime = 0;
            verticalSpeed = 0;
            // verticalSpeed is zeroed and y is pinned to a fixed height, so a player caught in the
            // air is placed on the ground plane for the Snap animation.
            Vector3 position = thisTransform.position;
            position.y = 0.1981766f;
            thisTransform.position = position;
            thisAnimation.Stop();
            thisAnimation.Play("Snap");
            killZoom = true;
            cameraCtrl.MaxZoomPos02();
            yield return new WaitForSeconds(0.1f);
            // The enemy is told SnapTrue only after the wait, once the player's Snap animation and
            // zoom have started.
            s.SendMessage("SnapTrue", SendMessageOptions.DontRequireReceiver);
            // The UI_Finger prefab is looked up in GamePool once and then cached in
            // snapFingerPrefab.
            if (snapFingerPrefab == null) {
                snapFingerPrefab = PoolManager.Pools["GamePool"].prefabs["UI_Finger"];
            }
            // The finger spawns at a fixed world position. On a 4/3 screen ratio, its scale and
            // local position are replaced with values for that layout.
            this.snapFingerInstance = PoolManager.Pools["GamePool"].Spawn(this.snapFingerPrefab, new Vector3(1.765f, 1.863f, -0.249f), Quaternion.Euler(0f, 0f, 0f));
            if (gl.screenRatio == "4/3") {
                this.snapFingerInstance.localScale = new Vector3(0.0019f, 0.0019f, 0.0019f);
                this.snapFingerInstance.localPosition = new Vector3(14.5f, 1.43f, 0.14f);
            }
            snappingTap = true;
        }
        yield break;
    }

    /// <summary>
    /// Same as SnapTrue with three differences: barrierMode does not block it, the wait is 0.01 s,
    /// and the player is turned to face s.
    /// </summary>
    public IEnumerator SnapTrue02(GameObject s) {
        if (!(dodgeTime < dodgeSafeTime || isSuperCombo || killMode || safeMode || snapping || snappingTap || catching || fall || fallAlive || fallDead)) {
            if (canMagicRushG) {
                canMagicRushG = false;
            }
            if (thunderKeep) {
                thunderKeep = false;
            }
            if (rushKeep) {
                rushKeep = false;
            }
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
            if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
            comboFall = false;
            magicRush = false;
            floating = false;
            didJump = false;
            jumping = false;
            AudioController.Play("SnapOut");
            snapping = true;
            snapEnemyObj = s;
            gl.snap = false;
            gl.snapTime = 0;
            WeaponBack();
            putWeaponTime = 5;
            weaponState = 0;
            thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
            putTime = 0;
            verticalSpeed = 0;
            Vector3 position = thisTransform.position;
            position.y = 0.1981766f;
            thisTransform.position = position;
            thisAnimation.Stop();
            thisAnimation.Play("Snap");
            killZoom = true;
            cameraCtrl.MaxZoomPos02();
            yield return new WaitForSeconds(0.01f);
            s.SendMessage("SnapTrue", SendMessageOptions.DontRequireReceiver);
            // An enemy with a smaller x is on the left, so ScaleL; equal or greater x gives
            // ScaleR.
            if (s.GetComponent<Transform>().position.x < thisTransform.position.x) {
                ScaleL();
            } else {
                ScaleR();
            }
            if (snapFingerPrefab == null) {
                snapFingerPrefab = PoolManager.Pools["GamePool"].prefabs["UI_Finger"];
            }
            this.snapFingerInstance = PoolManager.Pools["GamePool"].Spawn(this.snapFingerPrefab, new Vector3(1.765f, 1.863f, -0.249f), Quaternion.Euler(0f, 0f, 0f));
            if (gl.screenRatio == "4/3") {
                this.snapFingerInstance.localScale = new Vector3(0.0019f, 0.0019f, 0.0019f);
                this.snapFingerInstance.localPosition = new Vector3(14.5f, 1.43f, 0.14f);
            }
            snappingTap = true;
        }
        yield break;
    }

    /// <summary>
    /// Starts being caught by enemy s. This guard checks barrierMode but not the fall states, so
    /// unlike CatchTrue02 it can begin while falling. catching stays true until CatchFalse runs.
    /// </summary>
    public IEnumerator CatchTrue(GameObject s) {
        if (!(dodgeTime < dodgeSafeTime || isSuperCombo || killMode || safeMode || snapping || snappingTap || catching || barrierMode)) {
            if (canMagicRushG) {
                canMagicRushG = false;
            }
            if (thunderKeep) {
                thunderKeep = false;
            }
            if (rushKeep) {
                rushKeep = false;
            }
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
            if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
            comboFall = false;
            magicRush = false;
            floating = false;
            didJump = false;
            jumping = false;
            AudioController.Play("Hit", 0.6f, 0f, 0f);
            WeaponBack();
            putWeaponTime = 5;
            weaponState = 0;
            thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
            putTime = 0;
            catching = true;
            // Layer 14 holds while caught and CatchFalse restores 10; if one number changes, the
            // other must change to match.
            gameObject.layer = 14;
            thisAnimation.Stop();
            thisAnimation.Play("Cought");
            // The catcher is told Throw right away, and the animation changes from Cought to
            // Cought02 after 0.25 s.
            s.SendMessage("Throw", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.25f);
            thisAnimation.Stop("Cought");
            thisAnimation.Play("Cought02");
        }
        yield break;
    }

    /// <summary>
    /// Has no guard, so a call while not catching still forces layer 10 and stops both catch clips.
    /// </summary>
    public virtual void CatchFalse() {
        catching = false;
        gameObject.layer = 10;
        thisAnimation.Stop("Cought");
        thisAnimation.Stop("Cought02");
    }

    /// <summary>
    /// Version of CatchTrue that is not a coroutine. Its guard also refuses during any fall state.
    /// It plays only Cought, with no timed change to Cought02.
    /// </summary>
    public virtual void CatchTrue02(GameObject s) {
        if (!(dodgeTime < dodgeSafeTime || isSuperCombo || killMode || safeMode || snapping || snappingTap || catching || fall || fallAlive || fallDead || barrierMode)) {
            if (canMagicRushG) {
                canMagicRushG = false;
            }
            if (thunderKeep) {
                thunderKeep = false;
            }
            if (rushKeep) {
                rushKeep = false;
            }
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
            if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
                PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
            comboFall = false;
            magicRush = false;
            floating = false;
            didJump = false;
            jumping = false;
            AudioController.Play("Hit", 0.6f, 0f, 0f);
            WeaponBack();
            putWeaponTime = 5;
            weaponState = 0;
            thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
            putTime = 0;
            catching = true;
            gameObject.layer = 14;
            thisAnimation.Stop();
            thisAnimation.Play("Cought");
            s.SendMessage("Throw", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The sign of thisAnimTrans.localScale.x gives the facing. Above 0, the cast starts at
    /// -atkPointX and goes right; 0 or below, it starts at +atkPointX and goes left. Radius is
    /// atkRange + 0.07 and distance is atkDist * 0.3, on catchMask. The cast runs on every call,
    /// but a hit counts only while canCatch is true. canCatch is then cleared, so at most one hit
    /// counts per call, and later hits count only if canCatch is set true again.
    /// </summary>
    public virtual void CatchCast() {
        if (!(thisAnimTrans.localScale.x <= 0)) {
            if (Physics.SphereCast(thisTransform.position + new Vector3(-atkPointX, 0.08f, 0.005f), atkRange + 0.07f, Vector3.right, out hit, atkDist * 0.3f, catchMask.value) && canCatch) {
                canCatch = false;
                StopCoroutine("Dodge");
                // Kill is sent without DontRequireReceiver, so Unity logs an error if the hit
                // object has no Kill receiver. FlipL or FlipR is optional.
                hit.collider.SendMessage("Kill");
                hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
            }
        } else if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange + 0.07f, Vector3.left, out hit, atkDist * 0.3f, catchMask.value) && canCatch) {
            canCatch = false;
            StopCoroutine("Dodge");
            hit.collider.SendMessage("Kill");
            hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Stopping and then starting by name restarts the 0.5 s window, so repeated calls extend the
    /// window instead of running side by side.
    /// </summary>
    public virtual void AutoCatch() {
        StopCoroutine("AutoCatchTrue");
        StartCoroutine("AutoCatchTrue");
    }

    /// <summary>
    /// Does nothing unless grounded at the moment it starts. A restart in the middle of the wait
    /// leaves autoCatch true, and the new run keeps it true.
    /// </summary>
    public IEnumerator AutoCatchTrue() {
        if (isGround) {
            autoCatch = true;
            yield return new WaitForSeconds(0.5f);
            autoCatch = false;
        }
    }

    /// <summary>
    /// Resets the player to neutral. It clears movement and auto-combo flags, leaves slow motion
    /// (time scale 1, camera smoothing 5, background recovered and DarkObjectOut broadcast) and
    /// stops every attack, rush, dodge and weapon coroutine. It does not restart func[13], and it
    /// leaves snapping and catching as they are.
    /// </summary>
    public virtual void Cancel() {
        comboFall = false;
        magicRush = false;
        floating = false;
        didJump = false;
        jumping = false;
        hurtLimit = false;
        StopCoroutine("SlowMotionTest");
        StopCoroutine("SlowMotion");
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        slowMotion = false;
        canSlowOut = false;
        canSlowIn = true;
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        // Restoring time scale here also brings WaitForSeconds in the coroutines that keep running
        // back to normal speed, since those waits use scaled time.
        Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        comboFall = false;
        magicRush = false;
        if (thunderKeep) {
            thunderKeep = false;
        }
        if (rushKeep) {
            rushKeep = false;
        }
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
        StopCoroutine("ComboFall");
        StopCoroutine("MagicRush");
        StopCoroutine("MagicRushFire");
        StopCoroutine("MagicRushElectric");
        StopCoroutine("MagicRushG");
        StopCoroutine("ChargeKeep");
        StopCoroutine("ComboCharge");
        StopCoroutine("JumpBuffer");
        StopCoroutine("Dodge");
        StopCoroutine("DodgeLayer");
        StopCoroutine("PutWeapon");
        if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
            PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
            chargeSpinEfxInstance = null;
        }
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
    }

    /// <summary>
    /// Counts kills until the trophy is unlocked. At the tenth kill it sets killTrophy to 1, saves
    /// it through ES2 under "KillTrophy" and shows hint 22. After that killCount stops increasing.
    /// killCount itself is not saved here.
    /// </summary>
    public virtual void KillTrophy() {
        if (killTrophy != 1) {
            killCount++;
            if (killCount >= 10) {
                killTrophy = 1;
                ES2.Save<int>(1, "KillTrophy");
                gl.ShowTrophyHint(22);
            }
        }
    }
}
