/*
 * Drives several timed player actions as coroutine state machines: a held magic cast, the dodge
 * roll, a downward air attack, three kinds of knock-down fall, and the victory pose. Each
 * generator class keeps the PlayerCtrl_Touch it was built with and hands it to a fresh enumerator
 * in GetEnumerator. Each enumerator's MoveNext switches on _state, runs one stretch of work, and
 * returns Yield with the next state and a WaitForSeconds for Unity to wait on. All of them read
 * and write the player's shared flags, timers and animation directly. Most begin by stopping other
 * coroutines, by name or through player.func, so those actions stop driving the player while this
 * one runs. Finished paths mostly record state 1 with YieldDefault, and that case only returns
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;
using Boo.Lang.Runtime;
using Boo.Lang;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    internal sealed partial class Magic01Combo03Generator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal sealed partial class Magic01Combo03Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Runs one step of the cast per call. The first call does the set-up and waits through
            /// 60% of the stretched Magic01r length. The second may end early on an Ice barrier, or
            /// waits the remaining 40%. The third picks the spell from gl.skillType and how long
            /// holdTime is, then either ends at once or waits for Magic01 so a later call can play
            /// Combo01toIdle.
            /// </summary>
            public override bool MoveNext()
            {
                // A fresh enumerator's _state matches no case label, so the first MoveNext runs
                // the default block; Yield then moves it on to 2 and later states.
                switch (_state)
                {
                    default:
                        {
                            // Clears the three auto-combo flags and the attack timer, so whatever
                            // combo was in progress doesn't carry over into the cast.
                            player.SetMagicPower();
                            player.AtkFlip();
                            player.autoCombo = false;
                            player.autoComboUp = false;
                            player.autoComboDown = false;
                            player.atkCurTime = 0;
                            player.SetAtkPower();
                            player.thisAnimation.RestoreBoneTexture("Head");
                            // Stops the melee combo, rush and charge coroutines, plus PutWeapon,
                            // by name. StopCoroutine with a string only halts coroutines that were
                            // started with that same string name.
                            player.StopCoroutine("Combo01");
                            player.StopCoroutine("Combo02");
                            player.StopCoroutine("Combo03");
                            player.StopCoroutine("Combo04");
                            player.StopCoroutine("Combo05");
                            player.StopCoroutine("Combo01Plus");
                            player.StopCoroutine("Combo02Plus");
                            player.StopCoroutine("Combo02Plus02");
                            player.StopCoroutine("ComboUp");
                            player.StopCoroutine("ComboUp02");
                            player.StopCoroutine("Combo02Plus02");
                            player.StopCoroutine("RushAttack");
                            player.StopCoroutine("JumpBuffer");
                            player.StopCoroutine("ComboCharge");
                            player.StopCoroutine("MagicRush");
                            player.StopCoroutine("MagicRushFire");
                            player.StopCoroutine("MagicRushElectric");
                            player.StopCoroutine("MagicRushG");
                            player.StopCoroutine("PutWeapon");
                            // Cancels the put-away sequence and resets the weapon timers and hand
                            // texture: the PutWeapon clip stops, WeaponBack runs, putWeaponTime
                            // goes back to 5, weaponState and putTime to 0, and the Hand_b bone
                            // gets the Elf_Hand_01_02 texture.
                            player.thisAnimation.Stop("PutWeapon");
                            player.WeaponBack();
                            player.putWeaponTime = 5;
                            player.weaponState = 0;
                            player.thisAnimation.SwapBoneTexture("Hand_b", player.atlasName, "Elf_Hand_01", player.atlasName, "Elf_Hand_01_02");
                            player.putTime = 0;
                            // The charge-spin effect is returned to PublicPool only while its
                            // object is still active. Clearing the field after the despawn keeps a
                            // later entry from despawning the same instance again.
                            if (player.chargeSpinEfxInstance != null && player.chargeSpinEfxInstance.gameObject.active)
                            {
                                global::PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.chargeSpinEfxInstance);
                                player.chargeSpinEfxInstance = null;
                            }
                            // Movement input is sampled once, before any wait, so turning the
                            // stick during the wind-up doesn't change the choice. dirTap later
                            // decides between the moving MagicRushG and a standing thunder cast.
                            // Any non-zero pad position, axis hv[0], or the A/D keys counts as
                            // moving.
                            if (player.movePad.padTouchPosition.x != 0 || player.movePad.padTouchPosition.y != 0 || UnityEngine.Input.GetAxis(player.hv[0]) != 0 || UnityEngine.Input.GetKey("a") || UnityEngine.Input.GetKey("d"))
                                dirTap = true;
                            else
                                dirTap = false;
                            // Magic02r's length divided by 0.8 is also the hold threshold used in
                            // case 3; the waits below use the same 0.8 divisor on Magic01r.
                            player.thisAnimation["Magic02r"].speed = 0.8f;
                            // Airborne casts use MagicAirR and grounded ones Magic01r; both share
                            // the timing below, which is taken from Magic01r.
                            if (!player.isGround)
                                player.thisAnimation.Play("MagicAirR");
                            else
                                player.thisAnimation.Play("Magic01r");
                            // Waits 60% of Magic01r's length stretched by 1/0.8. For a 1.0 s clip:
                            // 1.0 / 0.8 = 1.25 s, times 0.6 gives 0.75 s; the next step waits the
                            // other 0.5 s.
                            return Yield(2, new WaitForSeconds(player.thisAnimation["Magic01r"].length / 0.8f * 0.6f));
                        }
                    // Terminal state: finished paths park here through YieldDefault(1), so any
                    // further MoveNext reports the coroutine done.
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // Early Ice barrier. It is taken only when gl.skillType is "Ice",
                            // holdTime has reached the same 60% mark just waited (0.75 s in the
                            // example above), skill14Lv is above 1, and sp is at least iceStoneSp.
                            // It casts IceBarrier and ends without the case 3 animation or Swish.
                            if (player.gl.skillType == "Ice" && !(player.holdTime < player.thisAnimation["Magic01r"].length / 0.8f * 0.6f) && player.skill14Lv > 1 && !(player.spLogic.sp < player.spLogic.iceStoneSp))
                            {
                                player.magicLogic.IceBarrier();
                                return false;
                            }
                            // Otherwise waits the remaining 40% of the stretched length, which is
                            // 0.5 s for a 1.0 s clip, before the spell is chosen.
                            return Yield(3, new WaitForSeconds(player.thisAnimation["Magic01r"].length / 0.8f * 0.4f));
                        }
                    case 3:
                        {
                            // Each element branch compares holdTime against Magic02r's length /
                            // 0.8; an 0.8 s clip gives 1.0 s. Shorter holds cast the quick spell,
                            // and holds at or past the threshold cast the charged one. A skillType
                            // that matches none of the three branches casts nothing and ends.
                            if (player.gl.skillType == "Fire")
                            {
                                // A short hold starts FireExp as a coroutine. A long hold casts
                                // FireRain unless magicLogic.isFireRain is already true, in which
                                // case it falls back to FireExp.
                                if (!(player.holdTime >= player.thisAnimation["Magic02r"].length / 0.8f))
                                    player.StartCoroutine(player.magicLogic.FireExp());
                                else if (!(player.holdTime < player.thisAnimation["Magic02r"].length / 0.8f))
                                    if (!player.magicLogic.isFireRain)
                                        player.magicLogic.FireRain();
                                    else
                                        player.StartCoroutine(player.magicLogic.FireExp());
                                // With thunderKeep set, the Magic01Keep clip plays instead of
                                // Magic01. The branch then skips the wait, so the coroutine ends
                                // with that clip left playing.
                                if (player.thunderKeep)
                                    player.thisAnimation.Play("Magic01Keep");
                                else if (!player.thunderKeep)
                                    player.thisAnimation.Play("Magic01");
                                // Swish plays for Fire and Ice casts only; none of the Thunder
                                // paths play a sound here.
                                AudioController.Play("Swish");
                                // Only a non-keep cast waits out Magic01 and then returns to idle
                                // in case 4.
                                if (!player.thunderKeep)
                                    return Yield(4, new WaitForSeconds(player.thisAnimation["Magic01"].length));
                            }
                            else if (player.gl.skillType == "Ice")
                            {
                                // A short hold starts the IceStone coroutine; a long hold casts
                                // IceBarrier directly.
                                if (!(player.holdTime >= player.thisAnimation["Magic02r"].length / 0.8f))
                                    player.StartCoroutine(player.magicLogic.IceStone());
                                else if (!(player.holdTime < player.thisAnimation["Magic02r"].length / 0.8f))
                                    player.magicLogic.IceBarrier();
                                // Airborne non-keep casts play MagicAir and grounded ones play
                                // Magic01; thunderKeep plays Magic01Keep either way.
                                if (!player.isGround)
                                {
                                    if (player.thunderKeep)
                                        player.thisAnimation.Play("Magic01Keep");
                                    else if (!player.thunderKeep)
                                        player.thisAnimation.Play("MagicAir");
                                }
                                else if (player.thunderKeep)
                                    player.thisAnimation.Play("Magic01Keep");
                                else if (!player.thunderKeep)
                                    player.thisAnimation.Play("Magic01");
                                AudioController.Play("Swish");
                                // The idle return in case 5 is skipped while thunderKeep or
                                // barrierMode is set, so the coroutine ends without touching the
                                // animation.
                                if (!player.thunderKeep && !player.barrierMode)
                                    return Yield(5, new WaitForSeconds(player.thisAnimation["Magic01"].length));
                            }
                            else if (player.gl.skillType == "Electric")
                            {
                                // Short hold, with the sp check using fireExpSp here too. With
                                // enough sp, a moving input (dirTap) starts MagicRushG and falls
                                // through to the end, while standing still casts Thunder and waits
                                // out Magic01 in state 6. Too little sp always gives the standing
                                // Thunder in state 7, whatever dirTap was.
                                if (!(player.holdTime >= player.thisAnimation["Magic02r"].length / 0.8f))
                                {
                                    if (!(player.spLogic.sp < player.spLogic.fireExpSp))
                                    {
                                        if (dirTap)
                                            player.StartCoroutine("MagicRushG");
                                        else
                                        {
                                            player.magicLogic.Thunder();
                                            player.thisAnimation.Play("Magic01");
                                            return Yield(6, new WaitForSeconds(player.thisAnimation["Magic01"].length));
                                        }
                                    }
                                    else
                                    {
                                        player.magicLogic.Thunder();
                                        player.thisAnimation.Play("Magic01");
                                        return Yield(7, new WaitForSeconds(player.thisAnimation["Magic01"].length));
                                    }
                                }
                                else if (!(player.holdTime < player.thisAnimation["Magic02r"].length / 0.8f))
                                {
                                    // Long hold. With enough sp, dirTap again starts MagicRushG;
                                    // otherwise ThunderKeep is cast and execution falls to the
                                    // thunderKeep check below. Too little sp downgrades to a plain
                                    // Thunder waiting in state 8.
                                    if (!(player.spLogic.sp < player.spLogic.fireExpSp))
                                    {
                                        if (dirTap)
                                            player.StartCoroutine("MagicRushG");
                                        else
                                            player.magicLogic.ThunderKeep();
                                    }
                                    else
                                    {
                                        player.magicLogic.Thunder();
                                        player.thisAnimation.Play("Magic01");
                                        return Yield(8, new WaitForSeconds(player.thisAnimation["Magic01"].length));
                                    }
                                }
                                // Reached only by the Electric MagicRushG and ThunderKeep paths;
                                // Magic01Keep plays only if thunderKeep is true at this point.
                                if (player.thunderKeep)
                                    player.thisAnimation.Play("Magic01Keep");
                            }
                            // Common end for paths that didn't return a wait: state 1 is recorded,
                            // so later calls stop in case 1.
                            YieldDefault(1);
                            return false;
                        }
                    // Fire casts (4) and Ice casts (5) land here after Magic01 has played out, and
                    // blend back to idle.
                    case 4:
                    case 5:
                        {
                            player.thisAnimation.Play("Combo01toIdle");
                            YieldDefault(1);
                            return false;
                        }
                    // Thunder casts (6, 7, 8) blend to idle the same way, but Magic01Keep is
                    // played over it when thunderKeep is true by then.
                    case 6:
                    case 7:
                    case 8:
                        {
                            player.thisAnimation.Play("Combo01toIdle");
                            if (player.thunderKeep)
                                player.thisAnimation.Play("Magic01Keep");
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Dodge roll: checks the cooldown and blocking states, cancels other actions, plays Dodge with
    /// smoke on the facing side, and finishes with a JumpBuffer02 landing. The generator only
    /// stores the player, so each GetEnumerator call starts a fresh run.
    /// </summary>
    [Serializable]
    internal sealed class DodgeGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Player whose state the dodge reads and writes; it is passed unchanged to each
        /// enumerator.
        /// </summary>
        internal PlayerCtrl_Touch player;

        public DodgeGenerator(PlayerCtrl_Touch self_) => player = self_;

        /// <summary>
        /// Each call builds a new Enumerator, so the generator can be started again without
        /// carrying state over.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal PlayerCtrl_Touch player;

            public Enumerator(PlayerCtrl_Touch self_) => player = self_;

            /// <summary>
            /// Timeline for a Dodge clip of length L: set-up, wait L - 0.3, dodge bonus off, wait
            /// 0.2, landing smoke, wait 0.1, landing clip. The three waits add up to exactly L; for
            /// L = 0.9 s the steps fall at 0.6, 0.8 and 0.9 s.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // skill05Lv picks the cooldown. Levels 1 to 3 use their own times, and
                            // any other value, 0 or otherwise, uses skill05Lv0Time.
                            if (player.skill05Lv == 1)
                                player.dodgeTimeInterval = player.skill05Lv1Time;
                            else if (player.skill05Lv == 2)
                                player.dodgeTimeInterval = player.skill05Lv2Time;
                            else if (player.skill05Lv == 3)
                                player.dodgeTimeInterval = player.skill05Lv3Time;
                            else
                                player.dodgeTimeInterval = player.skill05Lv0Time;
                            // A dodge is refused while airborne, already dodging, falling, under
                            // hurtLimit, in the JumpBuffer01 landing, in super combo or kill mode,
                            // or while dodgeTime is still below the interval. A refused dodge ends
                            // at once, having changed nothing beyond dodgeTimeInterval.
                            if (!player.isGround || player.isDodge || player.fall || player.hurtLimit || player.thisAnimation.IsPlaying("JumpBuffer01") || player.dodgeTime < player.dodgeTimeInterval || player.isSuperCombo || player.killMode)
                            {
                                YieldDefault(1);
                                return false;
                            }
                            // Shows the cooldown on the dodge button for the same interval that
                            // gates the next dodge.
                            player.dodgeButton.MaskAnim(player.dodgeTimeInterval);
                            if (player.canMagicRushG)
                                player.canMagicRushG = false;
                            if (!player.canHitBonus)
                                player.canHitBonus = true;
                            // canDodgeBonus stays true from here until case 2, which covers the
                            // first L - 0.3 s of the roll. canHitBonus and canCatch are only
                            // switched on in this coroutine, not off.
                            player.canDodgeBonus = true;
                            player.AtkFlip();
                            player.thisAnimation.RestoreBoneTexture("Head");
                            // Held thunder and rush states are dropped and rushKeepTime is zeroed,
                            // so neither resumes after the roll.
                            if (player.thunderKeep)
                                player.thunderKeep = false;
                            if (player.rushKeep)
                                player.rushKeep = false;
                            player.rushKeepTime = 0;
                            // func entries 13, 4 and 0 to 3 are stopped alongside the named
                            // coroutines, which include the Magic01Combo03 cast and both
                            // ChargeAttack variants. A dodge therefore interrupts any of these
                            // attack, magic or charge coroutines in progress.
                            player.StopCoroutine(player.func[13]);
                            player.StopCoroutine(player.func[4]);
                            player.StopCoroutine(player.func[0]);
                            player.StopCoroutine(player.func[1]);
                            player.StopCoroutine(player.func[2]);
                            player.StopCoroutine(player.func[3]);
                            player.StopCoroutine("Combo01Plus");
                            player.StopCoroutine("Combo02Plus");
                            player.StopCoroutine("Combo02Plus02");
                            player.StopCoroutine("RushAttack");
                            player.StopCoroutine("ChargeAttack");
                            player.StopCoroutine("ChargeAttack02");
                            player.StopCoroutine("Magic01");
                            player.StopCoroutine("StopKeep");
                            player.StopCoroutine("Magic01Combo03");
                            player.StopCoroutine("Magic02");
                            player.StopCoroutine("ComboUp");
                            player.StopCoroutine("ComboUp02");
                            player.StopCoroutine("ComboWhirl");
                            player.StopCoroutine("WhirlAttack");
                            player.StopCoroutine("ComboFall");
                            player.StopCoroutine("MagicRush");
                            player.StopCoroutine("MagicRushFire");
                            player.StopCoroutine("MagicRushElectric");
                            player.StopCoroutine("MagicRushG");
                            player.StopCoroutine("ChargeKeep");
                            player.StopCoroutine("ComboCharge");
                            player.StopCoroutine("JumpBuffer");
                            player.StopCoroutine("BarrierModeFalse");
                            player.StopCoroutine("PutWeapon");
                            // Snap state is cleared only in the half-finished case where
                            // snappingTap is set but snapping isn't; an active snap, with snapping
                            // true, is left running.
                            if (!player.snapping && player.snappingTap)
                            {
                                player.StopCoroutine("SnapFalse");
                                player.snapping = false;
                                player.snappingTap = false;
                                player.snappingTapCount = 0;
                                player.snapEnemyObj = null;
                            }
                            // Same pooled-effect cleanup as the cast: despawn only while the
                            // effect is active, then drop the reference.
                            if (player.chargeSpinEfxInstance != null && player.chargeSpinEfxInstance.gameObject.active)
                            {
                                global::PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.chargeSpinEfxInstance);
                                player.chargeSpinEfxInstance = null;
                            }
                            // Resets the weapon timers and hand texture the same way as the magic
                            // cast, with no PutWeapon animation left running.
                            player.thisAnimation.Stop("PutWeapon");
                            player.WeaponBack();
                            player.putWeaponTime = 5;
                            player.weaponState = 0;
                            player.thisAnimation.SwapBoneTexture("Hand_b", player.atlasName, "Elf_Hand_01", player.atlasName, "Elf_Hand_01_02");
                            player.putTime = 0;
                            if (!player.canCatch)
                                player.canCatch = true;
                            // DodgeLimit and DodgeLayer run as separate coroutines beside this
                            // one. dodgeTime is then zeroed, so the check above rejects another
                            // dodge until dodgeTime climbs back to dodgeTimeInterval.
                            player.StartCoroutine("DodgeLimit");
                            player.StartCoroutine("DodgeLayer");
                            player.dodgeTime = 0;
                            player.thisAnimation.Play("Dodge");
                            AudioController.Play("Dodge");
                            // A positive localScale.x sends DodgeSmokeR, and zero or negative
                            // sends DodgeSmokeL. DontRequireReceiver lets the message go unhandled
                            // without an error.
                            if (!(player.thisAnimTrans.localScale.x <= 0))
                                player.gameObject.SendMessage("DodgeSmokeR", UnityEngine.SendMessageOptions.DontRequireReceiver);
                            else
                                player.gameObject.SendMessage("DodgeSmokeL", UnityEngine.SendMessageOptions.DontRequireReceiver);
                            // Stops 0.3 s before the clip ends, so the bonus window and the
                            // landing smoke fit inside the Dodge clip.
                            return Yield(2, new WaitForSeconds(player.thisAnimation["Dodge"].length - 0.3f));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // Ends the dodge bonus window.
                            player.canDodgeBonus = false;
                            return Yield(3, new WaitForSeconds(0.2f));
                        }
                    case 3:
                        {
                            // The landing smoke uses the same scale-sign rule as the start smoke,
                            // read again at this moment.
                            if (!(player.thisAnimTrans.localScale.x <= 0))
                                player.gameObject.SendMessage("DodgeFallDownSmokeR", UnityEngine.SendMessageOptions.DontRequireReceiver);
                            else
                                player.gameObject.SendMessage("DodgeFallDownSmokeL", UnityEngine.SendMessageOptions.DontRequireReceiver);
                            return Yield(4, new WaitForSeconds(0.1f));
                        }
                    case 4:
                        {
                            // JumpBuffer02 plays at 0.8 speed for the landing, then DodgeFlip runs
                            // and the coroutine finishes.
                            player.thisAnimation["JumpBuffer02"].speed = 0.8f;
                            player.thisAnimation.Play("JumpBuffer02");
                            player.DodgeFlip();
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Downward air attack: started only mid-jump, it cancels ground and magic actions and plays
    /// ComboFallR02 with the weapon in hand. After 0.1 s it sets verticalSpeed to -2.7.
    /// </summary>
    [Serializable]
    internal sealed class ComboFallGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;

        /// <summary>
        /// Stores the player for each enumerator created by GetEnumerator.
        /// </summary>
        public ComboFallGenerator(PlayerCtrl_Touch self_) => player = self_;

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal PlayerCtrl_Touch player;

            public Enumerator(PlayerCtrl_Touch self_) => player = self_;

            /// <summary>
            /// Two steps: set-up with a 0.1 s pause, then the vertical speed change and the end.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Refused when grounded, not in a jump, dodging, falling, already
                            // combo-falling, magic-rushing, playing MagicAirR or JumpBuffer01, or
                            // under hurtLimit. A refused call ends at once with no state changed.
                            if (player.isGround || !player.jumping || player.isDodge || player.fall || player.isComboFall || player.isMagicRush || player.thisAnimation.IsPlaying("MagicAirR") || player.hurtLimit || player.thisAnimation.IsPlaying("JumpBuffer01"))
                            {
                                YieldDefault(1);
                                return false;
                            }
                            // Clears the auto-combo flags, the attack timer and any held thunder
                            // or rush, so none of them resumes after the fall attack.
                            player.autoCombo = false;
                            player.autoComboUp = false;
                            player.autoComboDown = false;
                            player.atkCurTime = 0;
                            if (player.thunderKeep)
                                player.thunderKeep = false;
                            if (player.rushKeep)
                                player.rushKeep = false;
                            player.rushKeepTime = 0;
                            // Stops the same func entries and named coroutines as the dodge, but
                            // leaves the MagicRush family and BarrierModeFalse running and does no
                            // snap cleanup.
                            player.StopCoroutine(player.func[13]);
                            player.StopCoroutine(player.func[4]);
                            player.StopCoroutine(player.func[0]);
                            player.StopCoroutine(player.func[1]);
                            player.StopCoroutine(player.func[2]);
                            player.StopCoroutine(player.func[3]);
                            player.StopCoroutine("Combo01Plus");
                            player.StopCoroutine("Combo02Plus");
                            player.StopCoroutine("Combo02Plus02");
                            player.StopCoroutine("RushAttack");
                            player.StopCoroutine("ChargeAttack");
                            player.StopCoroutine("ChargeAttack02");
                            player.StopCoroutine("Magic01");
                            player.StopCoroutine("StopKeep");
                            player.StopCoroutine("Magic01Combo03");
                            player.StopCoroutine("Magic02");
                            player.StopCoroutine("ComboUp");
                            player.StopCoroutine("ComboUp02");
                            player.StopCoroutine("ComboWhirl");
                            player.StopCoroutine("WhirlAttack");
                            player.StopCoroutine("ChargeKeep");
                            player.StopCoroutine("ComboCharge");
                            player.StopCoroutine("JumpBuffer");
                            player.StopCoroutine("PutWeapon");
                            if (player.chargeSpinEfxInstance != null && player.chargeSpinEfxInstance.gameObject.active)
                            {
                                global::PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.chargeSpinEfxInstance);
                                player.chargeSpinEfxInstance = null;
                            }
                            // Unlike the dodge and the cast, the weapon goes to the hand through
                            // WeaponHand; putWeaponTime and weaponState are not touched here.
                            player.putTime = 0;
                            player.thisAnimation.Stop("PutWeapon");
                            player.WeaponHand();
                            // Sets up movement for a fresh descent: floating off, comboFall on,
                            // verticalSpeed zeroed, isGround false with jumpAir set, and jumpSpeed
                            // 0.7.
                            player.floating = false;
                            AudioController.Play("SwishWhirl");
                            player.thisAnimation.Play("ComboFallR02");
                            player.comboFall = true;
                            player.verticalSpeed = 0;
                            player.isGround = false;
                            player.jumpAir = true;
                            player.jumpSpeed = 0.7f;
                            // Sets dodgeTime 0.45 s short of the current level's cooldown, so the
                            // dodge check unlocks once dodgeTime has gained 0.45. With
                            // skill05Lv1Time at 1.2 s, dodgeTime becomes 0.75. Levels outside 1 to
                            // 3 use skill05Lv0Time, as in the dodge.
                            if (player.skill05Lv == 1)
                                player.dodgeTime = player.skill05Lv1Time - 0.45f;
                            else if (player.skill05Lv == 2)
                                player.dodgeTime = player.skill05Lv2Time - 0.45f;
                            else if (player.skill05Lv == 3)
                                player.dodgeTime = player.skill05Lv3Time - 0.45f;
                            else
                                player.dodgeTime = player.skill05Lv0Time - 0.45f;
                            // Holds verticalSpeed at 0 for 0.1 s before the next step changes it.
                            return Yield(2, new WaitForSeconds(0.1f));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // Switches to a fixed verticalSpeed of -2.7 and ends.
                            player.verticalSpeed = -2.7f;
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Knock-down that the player survives. damage is stored on the generator and copied into each
    /// enumerator, which shows it with DamageText.
    /// </summary>
    [Serializable]
    internal sealed class FallDownGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float damage;

        internal PlayerCtrl_Touch player;

        /// <summary>
        /// Keeps the damage value and the player so every enumerator built later gets the same
        /// pair.
        /// </summary>
        public FallDownGenerator(float damage, PlayerCtrl_Touch self_)
        {
            this.damage = damage;
            player = self_;
        }

        /// <summary>
        /// Every enumerator gets the same damage value the generator was built with.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(damage, player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Holds the random roll for the current run; Random.Range(0, 3) with int arguments
            /// excludes the upper bound and gives 0, 1 or 2.
            /// </summary>
            internal int fallRoll;

            internal float damage;

            internal PlayerCtrl_Touch player;

            public Enumerator(float damage, PlayerCtrl_Touch self_)
            {
                this.damage = damage;
                player = self_;
            }

            /// <summary>
            /// The set-up runs in one call; after 0.8 s the object moves to layer 14 and the
            /// coroutine ends.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            player.gl.EnemyLaugh();
                            // An active or tapped snap is torn down. The pending SnapFalse is
                            // stopped, gl.snap is set, the snapped enemy is told SnapFalse, the
                            // finger effect goes back to GamePool, the snap fields are cleared,
                            // and killZoom is turned off with the camera sent to MaxZoomPos01.
                            if (player.snapping || player.snappingTap)
                            {
                                player.StopCoroutine("SnapFalse");
                                player.gl.snap = true;
                                if (player.snapEnemyObj != null)
                                    player.snapEnemyObj.SendMessage("SnapFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                if (player.snapFingerInstance != null)
                                {
                                    global::PathologicalGames.PoolManager.Pools["GamePool"].Despawn(player.snapFingerInstance);
                                    player.snapFingerInstance = null;
                                }
                                player.thisAnimation.Stop("Snap");
                                player.snapping = false;
                                player.snappingTap = false;
                                player.snappingTapCount = 0;
                                player.snapEnemyObj = null;
                                player.killZoom = false;
                                player.cameraCtrl.MaxZoomPos01();
                            }
                            player.hL.ProgressHp02();
                            // fallCount is zeroed and then set from the roll. Each roll on the
                            // ground or in the air gives 3, so fallCount ends at 3 here; roll 2
                            // while airborne, for example, still yields 3.
                            player.fallCount = 0;
                            player.fallCounting = true;
                            player.fallAlive = true;
                            player.fall = true;
                            // Horizontal fall speed is drawn fresh for each knock-down from the
                            // float range 0.3 to 0.4.
                            player.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.4f);
                            fallRoll = UnityEngine.Random.Range(0, 3);
                            if (player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 3;
                                if (fallRoll == 1)
                                    player.fallCount = 3;
                                if (fallRoll == 2)
                                    player.fallCount = 3;
                            }
                            if (!player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 3;
                                if (fallRoll == 1)
                                    player.fallCount = 3;
                                if (fallRoll == 2)
                                    player.fallCount = 3;
                            }
                            // FirstJumpSpeed starts the knock-back; jumpAir is set only when the
                            // player is already airborne.
                            player.FirstJumpSpeed();
                            if (!player.isGround)
                                player.jumpAir = true;
                            // anim[12] is stopped and the damage number shown before func entries
                            // 10 to 12 are stopped.
                            player.fallAnim = true;
                            player.thisAnimation.Stop(player.anim[12]);
                            player.DamageText(damage);
                            player.StopCoroutine(player.func[10]);
                            player.StopCoroutine(player.func[11]);
                            player.StopCoroutine(player.func[12]);
                            return Yield(2, new WaitForSeconds(0.8f));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // After 0.8 s the object is put on layer 14, overwriting any layer set
                            // during the wait.
                            player.gameObject.layer = 14;
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Same knock-down as FallDownGenerator, but it marks the fall as fatal.
    /// </summary>
    [Serializable]
    internal sealed class FallDeadGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float damage;

        internal PlayerCtrl_Touch player;

        /// <summary>
        /// Keeps the damage value and the player for each enumerator built later.
        /// </summary>
        public FallDeadGenerator(float damage, PlayerCtrl_Touch self_)
        {
            this.damage = damage;
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(damage, player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int fallRoll;

            internal float damage;

            internal PlayerCtrl_Touch player;

            public Enumerator(float damage, PlayerCtrl_Touch self_)
            {
                this.damage = damage;
                player = self_;
            }

            /// <summary>
            /// Mirrors FallDown step for step; the differences are the fatal flags and the extra
            /// stop of anim[18].
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            player.gl.EnemyLaugh();
                            // Same snap teardown as the survivable fall, run when either snapping
                            // or snappingTap is set.
                            if (player.snapping || player.snappingTap)
                            {
                                player.StopCoroutine("SnapFalse");
                                player.gl.snap = true;
                                if (player.snapEnemyObj != null)
                                    player.snapEnemyObj.SendMessage("SnapFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                if (player.snapFingerInstance != null)
                                {
                                    global::PathologicalGames.PoolManager.Pools["GamePool"].Despawn(player.snapFingerInstance);
                                    player.snapFingerInstance = null;
                                }
                                player.thisAnimation.Stop("Snap");
                                player.snapping = false;
                                player.snappingTap = false;
                                player.snappingTapCount = 0;
                                player.snapEnemyObj = null;
                                player.killZoom = false;
                                player.cameraCtrl.MaxZoomPos01();
                            }
                            player.hL.ProgressHp02();
                            player.fallCount = 0;
                            player.fallCounting = true;
                            // fallAlive false together with fallDead true is what separates this
                            // from the survivable fall.
                            player.fallAlive = false;
                            player.fallDead = true;
                            player.fall = true;
                            player.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.4f);
                            // As in the survivable fall, every roll leaves fallCount at 3.
                            fallRoll = UnityEngine.Random.Range(0, 3);
                            if (player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 3;
                                if (fallRoll == 1)
                                    player.fallCount = 3;
                                if (fallRoll == 2)
                                    player.fallCount = 3;
                            }
                            if (!player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 3;
                                if (fallRoll == 1)
                                    player.fallCount = 3;
                                if (fallRoll == 2)
                                    player.fallCount = 3;
                            }
                            player.FirstJumpSpeed();
                            if (!player.isGround)
                                player.jumpAir = true;
                            player.fallAnim = true;
                            player.thisAnimation.Stop(player.anim[12]);
                            // Also stops anim[18], which the survivable fall doesn't stop.
                            player.thisAnimation.Stop(player.anim[18]);
                            player.DamageText(damage);
                            player.StopCoroutine(player.func[10]);
                            player.StopCoroutine(player.func[11]);
                            player.StopCoroutine(player.func[12]);
                            return Yield(2, new WaitForSeconds(0.8f));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // Same 0.8 s delay and change to layer 14 as the survivable fall.
                            player.gameObject.layer = 14;
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Fatal fall while riding. It has no damage value, enemy laugh, snap cleanup or hL call. It
    /// sets the riding flags, calls ScaleR, and uses a faster horizontal speed and a larger
    /// fallCount than the other falls.
    /// </summary>
    [Serializable]
    internal sealed class RideFallDeadGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;

        public RideFallDeadGenerator(PlayerCtrl_Touch self_) => player = self_;

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int fallRoll;

            internal PlayerCtrl_Touch player;

            public Enumerator(PlayerCtrl_Touch self_) => player = self_;

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // cut is cleared and rideMove set before the fall flags, and ScaleR
                            // runs before the knock-back starts.
                            player.cut = false;
                            player.rideMove = true;
                            player.ScaleR();
                            player.fallCount = 0;
                            player.fallAlive = false;
                            player.fallDead = true;
                            player.fall = true;
                            // Horizontal speed comes from 0.4 to 0.5, above the 0.3 to 0.4 of the
                            // other falls.
                            player.fallSpeedx = UnityEngine.Random.Range(0.4f, 0.5f);
                            // Every roll, grounded or not, sets fallCount to 5 instead of the 3
                            // used by the other falls.
                            fallRoll = UnityEngine.Random.Range(0, 3);
                            if (player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 5;
                                if (fallRoll == 1)
                                    player.fallCount = 5;
                                if (fallRoll == 2)
                                    player.fallCount = 5;
                            }
                            if (!player.isGround)
                            {
                                if (fallRoll == 0)
                                    player.fallCount = 5;
                                if (fallRoll == 1)
                                    player.fallCount = 5;
                                if (fallRoll == 2)
                                    player.fallCount = 5;
                            }
                            player.FirstJumpSpeed();
                            if (!player.isGround)
                                player.jumpAir = true;
                            player.fallAnim = true;
                            // Stops the same two animations and three func entries as FallDead,
                            // without showing damage.
                            player.thisAnimation.Stop(player.anim[12]);
                            player.thisAnimation.Stop(player.anim[18]);
                            player.StopCoroutine(player.func[10]);
                            player.StopCoroutine(player.func[11]);
                            player.StopCoroutine(player.func[12]);
                            return Yield(2, new WaitForSeconds(0.8f));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // Layer 14 after 0.8 s, matching the other falls.
                            player.gameObject.layer = 14;
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Victory pose: cancels attacks and the put-away and sends VictoryMusic to gl's object. It
    /// plays VictoryR to the end, then Victory with the weapon in hand.
    /// </summary>
    [Serializable]
    internal sealed class VictoryGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;

        public VictoryGenerator(PlayerCtrl_Touch self_) => player = self_;

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new Enumerator(player);

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal PlayerCtrl_Touch player;

            public Enumerator(PlayerCtrl_Touch self_) => player = self_;

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Clears auto-combo and the attack timer, and stops Dodge, the Combo02
                            // to Combo04 coroutines and PutWeapon by name; other named coroutines
                            // are not stopped here.
                            player.autoCombo = false;
                            player.autoComboUp = false;
                            player.autoComboDown = false;
                            player.atkCurTime = 0;
                            player.StopCoroutine("Dodge");
                            player.StopCoroutine("Combo02");
                            player.StopCoroutine("Combo03");
                            player.StopCoroutine("Combo04");
                            player.StopCoroutine("PutWeapon");
                            player.putTime = 0;
                            player.thisAnimation.Stop("PutWeapon");
                            // VictoryMusic goes to gl's game object with DontRequireReceiver, so
                            // nothing fails if no component there handles it.
                            player.gl.gameObject.SendMessage("VictoryMusic", UnityEngine.SendMessageOptions.DontRequireReceiver);
                            player.thisAnimation.Play("VictoryR");
                            // Waits the full VictoryR length before switching to the Victory clip.
                            return Yield(2, new WaitForSeconds(player.thisAnimation["VictoryR"].length));
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // The weapon goes to the hand and Victory plays with a Swish.
                            // weaponState returns to 0, the Hand_b texture is restored and putTime
                            // is zeroed before the coroutine ends.
                            player.WeaponHand();
                            player.thisAnimation.Play("Victory");
                            AudioController.Play("Swish");
                            player.weaponState = 0;
                            player.thisAnimation.RestoreBoneTexture("Hand_b");
                            player.putTime = 0;
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }

    [Serializable]
    internal sealed partial class bjd : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Player handed to each bje built by GetEnumerator.
        /// </summary>
        internal PlayerCtrl_Touch player;

        public bjd(PlayerCtrl_Touch self_) => player = self_;

        /// <summary>
        /// Like the other generators, each call makes a new bje bound to the same player.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new bje(player);

        [Serializable]
        internal sealed partial class bje : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal PlayerCtrl_Touch player;

            /// <summary>
            /// Stores the player passed in by bjd.GetEnumerator.
            /// </summary>
            public bje(PlayerCtrl_Touch self_) => player = self_;
        }
    }
}
