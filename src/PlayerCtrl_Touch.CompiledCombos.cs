/*
 * Player melee moves (plus combo swings, rush, whirl and charge attacks) run here as hand-written
 * coroutine state machines, one per move. Each generator holds the PlayerCtrl_Touch it acts on,
 * and GetEnumerator returns a fresh enumerator bound to that player. Unity then calls MoveNext
 * after each WaitForSeconds the enumerator yields. The default case runs first, each Yield names
 * the case for the next call, and case 1 is the finished state. The combo swings write a sphere
 * cast into player.hits and send damage messages to each collider hit, while the other moves
 * repeat a cast method every 0.1 or 0.12 s and end with its fall variant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    internal sealed partial class Combo01PlusGenerator : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class Combo01PlusEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// The default case starts Combo01 by name and waits 0.15 s. Case 2 then stops Combo01
            /// by name, so that swing runs only about 0.15 s before this one takes over. The full
            /// timeline is 0.15 + 0.3 + 0.33 = 0.78 s from the start to the Combo01toIdle
            /// animation.
            /// </summary>
            public override bool MoveNext()
            {
                // The first argument of each Yield is the case that the next MoveNext lands in,
                // and the second is the delay Unity waits before making that call.
                switch (_state)
                {
                    // End state, set by YieldDefault(1) in case 4. Any further call only reports
                    // that the coroutine is finished.
                    case 1:
                        return false;
                    case 2:
                        // Clears the three auto-combo flags and the attack timer, then recomputes
                        // atkPower, which case 3 sends to every collider it hits.
                        player.AtkFlip();
                        player.autoCombo = false;
                        player.autoComboUp = false;
                        player.autoComboDown = false;
                        player.atkCurTime = 0;
                        player.SetAtkPower();
                        player.thisAnimation.RestoreBoneTexture("Head");
                        // StopCoroutine with a string only stops coroutines that were started by
                        // name. Combo01 was started that way in the default case, so this call
                        // ends it.
                        player.StopCoroutine("Combo01");
                        player.StopCoroutine("Combo02");
                        player.StopCoroutine("Combo03");
                        player.StopCoroutine("Combo04");
                        player.StopCoroutine("Magic01Combo03_2");
                        player.StopCoroutine("Dodge");
                        player.StopCoroutine("PutWeapon");
                        // putTime is zeroed here and again at the end of case 3, with the
                        // PutWeapon coroutine and animation stopped beforehand.
                        player.putTime = 0;
                        player.thisAnimation.Stop("PutWeapon");
                        // When weaponState is 0, WeaponHand runs here and again after the Hand_b
                        // texture is restored. Otherwise it runs once. In both paths weaponState
                        // ends at 1.
                        if (player.weaponState == 0) player.WeaponHand();
                        player.weaponState = 1;
                        player.thisAnimation.RestoreBoneTexture("Hand_b");
                        player.WeaponHand();
                        player.thisAnimation.Play("Combo02Plus");
                        // Combo02Plus plays for 0.3 s before case 3 applies the hit.
                        return Yield(3, new WaitForSeconds(0.3f));
                    // The hit step. It plays the swing sound, triggers MagicSword when skill11Lv
                    // is nonzero, adds ground effects, then casts and processes hits.
                    case 3:
                        AudioController.Play("Swish");
                        if (player.skill11Lv != 0) player.MagicSword();
                        if (player.isGround)
                        {
                            if (player.canRunSmoke) player.StartCoroutine(player.RunSmoke());
                            if (player.canRunWater) player.gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
                        }
                        // A positive localScale.x means the player faces right. The sphere then
                        // starts atkPointX behind the player and sweeps right. Example: at x = 10
                        // with atkPointX 0.5 and atkDist 1.2, the centre moves from 9.5 to 10.7,
                        // and atkRange widens it on every side.
                        if (!(player.thisAnimTrans.localScale.x <= 0)) player.hits = Physics.SphereCastAll(player.thisTransform.position + new Vector3(-player.atkPointX, 0.08f, 0.005f), player.atkRange, Vector3.right, player.atkDist, player.hitMask.value);
                        else player.hits = Physics.SphereCastAll(player.thisTransform.position + new Vector3(player.atkPointX, 0.08f, 0.005f), player.atkRange, Vector3.left, player.atkDist, player.hitMask.value);
                        // Ground branch. Each target gets ProcessHp. The airborne branch below is
                        // the same except that it sends ProcessHpAir.
                        if (player.isGround)
                        {
                            i = 0;
                            for (; i < player.hits.Length; )
                            {
                                player.hit = player.hits[i];
                                // Only the first entry in hits can trigger the shake and zoom, so
                                // each swing causes at most one of each. If that first collider is
                                // on layer 15, there is no shake even when later hits are on other
                                // layers. An empty hits array skips the whole loop.
                                if (i == 0 && player.hit.collider.gameObject.layer != 15)
                                {
                                    player.Shake();
                                    player.cameraCtrl.Zoom();
                                }
                                // A target hit while the player faces right gets FlipL, and one
                                // hit while facing left gets FlipR. DontRequireReceiver lets
                                // colliders with no such handler pass silently.
                                if (!(player.thisAnimTrans.localScale.x <= 0)) player.hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                                else player.hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                                // ProcessHp and StageAtk both carry the atkPower computed in case
                                // 2.
                                player.hit.collider.SendMessage("ProcessHp", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.hit.collider.SendMessage("StageAtk", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                // IncreaseOrb runs for every collider hit, including layers 15 and
                                // 28. IncreaseExp skips those two layers and stops once
                                // eL.playerLevel reaches eL.limitLevel.
                                player.IncreaseOrb();
                                if (player.hit.collider.gameObject.layer != 15 && player.hit.collider.gameObject.layer != 28 && player.eL.playerLevel < player.eL.limitLevel) player.IncreaseExp();
                                i++;
                            }
                        }
                        // isGround is read again here after the ground loop, so this airborne loop
                        // runs only if it is false at this point.
                        if (!player.isGround)
                        {
                            i = 0;
                            for (; i < player.hits.Length; )
                            {
                                player.hit = player.hits[i];
                                if (i == 0 && player.hit.collider.gameObject.layer != 15)
                                {
                                    player.Shake();
                                    player.cameraCtrl.Zoom();
                                }
                                if (!(player.thisAnimTrans.localScale.x <= 0)) player.hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                                else player.hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                                // Airborne targets receive ProcessHpAir instead of ProcessHp.
                                // StageAtk is sent in both cases.
                                player.hit.collider.SendMessage("ProcessHpAir", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.hit.collider.SendMessage("StageAtk", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.IncreaseOrb();
                                if (player.hit.collider.gameObject.layer != 15 && player.hit.collider.gameObject.layer != 28 && player.eL.playerLevel < player.eL.limitLevel) player.IncreaseExp();
                                i++;
                            }
                        }
                        player.putTime = 0;
                        // 0.33 s of recovery before the swing animation hands over to idle.
                        return Yield(4, new WaitForSeconds(0.33f));
                    case 4:
                        // Stops Combo02Plus, which was started in case 2, then plays Combo01toIdle
                        // and moves to the end state.
                        player.thisAnimation.Stop("Combo02Plus");
                        player.thisAnimation.Play("Combo01toIdle");
                        YieldDefault(1);
                        return false;
                    // First call. Any state not listed above lands here.
                    default:
                        player.StartCoroutine("Combo01");
                        return Yield(2, new WaitForSeconds(0.15f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps the Combo02Plus move. Each GetEnumerator call builds a new enumerator, so every start
    /// of the coroutine begins at the default case with the same player.
    /// </summary>
    [Serializable]
    internal sealed class Combo02PlusGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public Combo02PlusGenerator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Combo02PlusEnumerator(player);
        }

        [Serializable]
        internal sealed class Combo02PlusEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PlayerCtrl_Touch player;
            public Combo02PlusEnumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// Timeline: 0.16 s of setup, then the Combo05 clip's full length, then Combo02toIdle.
            /// This move makes no sphere cast of its own. Its hits come from the RushAttack
            /// coroutine started in case 2.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Case 2 plays SwishWhirl, triggers MagicSword when skill11Lv is nonzero,
                        // plays Combo05 and starts RushAttack by name, which makes three RushCast
                        // calls and then RushCastFall.
                        AudioController.Play("SwishWhirl");
                        if (player.skill11Lv != 0) player.MagicSword();
                        player.thisAnimation.Play("Combo05");
                        player.StartCoroutine("RushAttack");
                        if (player.isGround)
                        {
                            if (player.canRunSmoke) player.StartCoroutine(player.RunSmoke());
                            if (player.canRunWater) player.gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
                        }
                        player.putTime = 0;
                        // The wait uses the Combo05 clip length read at this moment, so the move
                        // ends when that animation would finish.
                        return Yield(3, new WaitForSeconds(player.thisAnimation["Combo05"].length));
                    case 3:
                        // Switches to the idle transition and moves to the end state.
                        player.thisAnimation.Play("Combo02toIdle");
                        YieldDefault(1);
                        return false;
                    default:
                        // First call. It stops the Combo02Plus animation and plays Combo05r. It
                        // also stops Combo01Plus and Combo02Plus02 by name, so a plus swing
                        // started that way does not reach its hit step during this move.
                        player.AtkFlip();
                        player.thisAnimation.Stop("Combo02Plus");
                        player.thisAnimation.Play("Combo05r");
                        player.autoCombo = false;
                        player.autoComboUp = false;
                        player.autoComboDown = false;
                        player.atkCurTime = 0;
                        player.SetAtkPower();
                        player.thisAnimation.RestoreBoneTexture("Head");
                        player.StopCoroutine("Combo01");
                        player.StopCoroutine("Combo02");
                        player.StopCoroutine("Combo03");
                        player.StopCoroutine("Combo04");
                        player.StopCoroutine("Combo01Plus");
                        player.StopCoroutine("Combo02Plus02");
                        player.StopCoroutine("Magic01Combo03_2");
                        player.StopCoroutine("JumpBuffer");
                        player.StopCoroutine("PutWeapon");
                        player.putTime = 0;
                        player.thisAnimation.Stop("PutWeapon");
                        // Same weapon handling as the other plus swings: two WeaponHand calls when
                        // weaponState was 0, one otherwise, and weaponState ends at 1.
                        if (player.weaponState == 0) player.WeaponHand();
                        player.weaponState = 1;
                        player.thisAnimation.RestoreBoneTexture("Hand_b");
                        player.WeaponHand();
                        // 0.16 s of Combo05r before the attack in case 2.
                        return Yield(2, new WaitForSeconds(0.16f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps the Combo02Plus02 move. Its swing uses the same cast and hit handling as Combo01Plus,
    /// but it does not launch Combo01 first.
    /// </summary>
    [Serializable]
    internal sealed class Combo02Plus02Generator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public Combo02Plus02Generator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Combo02Plus02Enumerator(player);
        }

        [Serializable]
        internal sealed class Combo02Plus02Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int hitIndex;
            internal PlayerCtrl_Touch player;
            public Combo02Plus02Enumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// Timeline: the default case plays Combo02Plus and waits 0.3 s, case 2 applies the hit
            /// and waits 0.33 s, and case 3 plays Combo01toIdle and ends. Total 0.63 s.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        AudioController.Play("Swish");
                        if (player.skill11Lv != 0) player.MagicSword();
                        if (player.isGround)
                        {
                            if (player.canRunSmoke) player.StartCoroutine(player.RunSmoke());
                            if (player.canRunWater) player.gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
                        }
                        // Same facing-dependent sweep as Combo01Plus: it starts atkPointX behind
                        // the player and travels atkDist forward.
                        if (!(player.thisAnimTrans.localScale.x <= 0)) player.hits = Physics.SphereCastAll(player.thisTransform.position + new Vector3(-player.atkPointX, 0.08f, 0.005f), player.atkRange, Vector3.right, player.atkDist, player.hitMask.value);
                        else player.hits = Physics.SphereCastAll(player.thisTransform.position + new Vector3(player.atkPointX, 0.08f, 0.005f), player.atkRange, Vector3.left, player.atkDist, player.hitMask.value);
                        if (player.isGround)
                        {
                            hitIndex = 0;
                            for (; hitIndex < player.hits.Length; )
                            {
                                player.hit = player.hits[hitIndex];
                                // Only the first hit can trigger the shake and zoom, and only if
                                // that collider is not on layer 15.
                                if (hitIndex == 0 && player.hit.collider.gameObject.layer != 15)
                                {
                                    player.Shake();
                                    player.cameraCtrl.Zoom();
                                }
                                if (!(player.thisAnimTrans.localScale.x <= 0)) player.hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                                else player.hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                                // Ground targets get ProcessHp and airborne ones ProcessHpAir
                                // further down. Both get StageAtk with atkPower.
                                player.hit.collider.SendMessage("ProcessHp", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.hit.collider.SendMessage("StageAtk", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.IncreaseOrb();
                                // Experience is skipped for layers 15 and 28 and at the level
                                // limit. Orbs are still added for every hit.
                                if (player.hit.collider.gameObject.layer != 15 && player.hit.collider.gameObject.layer != 28 && player.eL.playerLevel < player.eL.limitLevel) player.IncreaseExp();
                                hitIndex++;
                            }
                        }
                        if (!player.isGround)
                        {
                            hitIndex = 0;
                            for (; hitIndex < player.hits.Length; )
                            {
                                player.hit = player.hits[hitIndex];
                                if (hitIndex == 0 && player.hit.collider.gameObject.layer != 15)
                                {
                                    player.Shake();
                                    player.cameraCtrl.Zoom();
                                }
                                if (!(player.thisAnimTrans.localScale.x <= 0)) player.hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                                else player.hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                                player.hit.collider.SendMessage("ProcessHpAir", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.hit.collider.SendMessage("StageAtk", player.atkPower, SendMessageOptions.DontRequireReceiver);
                                player.IncreaseOrb();
                                if (player.hit.collider.gameObject.layer != 15 && player.hit.collider.gameObject.layer != 28 && player.eL.playerLevel < player.eL.limitLevel) player.IncreaseExp();
                                hitIndex++;
                            }
                        }
                        player.putTime = 0;
                        // 0.33 s of recovery, then case 3 ends the move.
                        return Yield(3, new WaitForSeconds(0.33f));
                    case 3:
                        player.thisAnimation.Stop("Combo02Plus");
                        player.thisAnimation.Play("Combo01toIdle");
                        YieldDefault(1);
                        return false;
                    // First call. This list of named coroutines to stop also includes Dodge and
                    // JumpBuffer, but not Combo01Plus or Combo02Plus.
                    default:
                        player.AtkFlip();
                        player.autoCombo = false;
                        player.autoComboUp = false;
                        player.autoComboDown = false;
                        player.atkCurTime = 0;
                        player.SetAtkPower();
                        player.thisAnimation.RestoreBoneTexture("Head");
                        player.StopCoroutine("Combo01");
                        player.StopCoroutine("Combo02");
                        player.StopCoroutine("Combo03");
                        player.StopCoroutine("Combo04");
                        player.StopCoroutine("Magic01Combo03_2");
                        player.StopCoroutine("Dodge");
                        player.StopCoroutine("JumpBuffer");
                        player.StopCoroutine("PutWeapon");
                        player.putTime = 0;
                        player.thisAnimation.Stop("PutWeapon");
                        if (player.weaponState == 0) player.WeaponHand();
                        player.weaponState = 1;
                        player.thisAnimation.RestoreBoneTexture("Hand_b");
                        player.WeaponHand();
                        player.thisAnimation.Play("Combo02Plus");
                        // 0.3 s of Combo02Plus before the hit in case 2.
                        return Yield(2, new WaitForSeconds(0.3f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps RushAttack, which Combo02Plus starts by name.
    /// </summary>
    [Serializable]
    internal sealed class RushAttackGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public RushAttackGenerator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RushAttackEnumerator(player);
        }

        [Serializable]
        internal sealed class RushAttackEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PlayerCtrl_Touch player;
            public RushAttackEnumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// RushCast runs at 0, 0.12 and 0.24 s, and RushCastFall at 0.36 s, after which the
            /// move ends.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.RushCast();
                        return Yield(3, new WaitForSeconds(0.12f));
                    case 3:
                        player.RushCast();
                        return Yield(4, new WaitForSeconds(0.12f));
                    case 4:
                        player.RushCastFall();
                        YieldDefault(1);
                        return false;
                    default:
                        player.RushCast();
                        return Yield(2, new WaitForSeconds(0.12f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps WhirlAttack, which uses the same three-cast-then-fall pattern as RushAttack.
    /// </summary>
    [Serializable]
    internal sealed class WhirlAttackGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public WhirlAttackGenerator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new WhirlAttackEnumerator(player);
        }

        [Serializable]
        internal sealed class WhirlAttackEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PlayerCtrl_Touch player;
            public WhirlAttackEnumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// WhirlCast runs at 0, 0.12 and 0.24 s, and WhirlCastFall at 0.36 s.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.WhirlCast();
                        return Yield(3, new WaitForSeconds(0.12f));
                    case 3:
                        player.WhirlCast();
                        return Yield(4, new WaitForSeconds(0.12f));
                    case 4:
                        player.WhirlCastFall();
                        YieldDefault(1);
                        return false;
                    default:
                        player.WhirlCast();
                        return Yield(2, new WaitForSeconds(0.12f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps ChargeAttack, a fixed run of four charge casts and one fall cast.
    /// </summary>
    [Serializable]
    internal sealed class ChargeAttackGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public ChargeAttackGenerator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ChargeAttackEnumerator(player);
        }

        [Serializable]
        internal sealed class ChargeAttackEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PlayerCtrl_Touch player;
            public ChargeAttackEnumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// Each round starts ChargeCast01 as its own coroutine, then calls ChargeCast02 and
            /// ChargeSmoke directly. Rounds fall at 0, 0.12, 0.24 and 0.36 s, and the fall round at
            /// 0.48 s.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.StartCoroutine(player.ChargeCast01());
                        player.ChargeCast02();
                        player.ChargeSmoke();
                        return Yield(3, new WaitForSeconds(0.12f));
                    case 3:
                        player.StartCoroutine(player.ChargeCast01());
                        player.ChargeCast02();
                        player.ChargeSmoke();
                        return Yield(4, new WaitForSeconds(0.12f));
                    case 4:
                        player.StartCoroutine(player.ChargeCast01());
                        player.ChargeCast02();
                        player.ChargeSmoke();
                        return Yield(5, new WaitForSeconds(0.12f));
                    case 5:
                        // The last round swaps in the fall versions, ChargeCastFall01 as a
                        // coroutine and ChargeCastFall02 directly, plus smoke.
                        player.StartCoroutine(player.ChargeCastFall01());
                        player.ChargeCastFall02();
                        player.ChargeSmoke();
                        YieldDefault(1);
                        return false;
                    default:
                        player.StartCoroutine(player.ChargeCast01());
                        player.ChargeCast02();
                        player.ChargeSmoke();
                        return Yield(2, new WaitForSeconds(0.12f));
                }
            }
        }
    }

    /// <summary>
    /// Wraps ChargeAttack02. Here the number of casts depends on skill03Lv, read once when the move
    /// starts.
    /// </summary>
    [Serializable]
    internal sealed class ChargeAttack02Generator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public ChargeAttack02Generator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ChargeAttack02Enumerator(player);
        }

        [Serializable]
        internal sealed class ChargeAttack02Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Counts the casts made so far, from 0 on the first call.
            /// </summary>
            internal int castIndex;
            internal PlayerCtrl_Touch player;
            public ChargeAttack02Enumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// The state number stores which skill level was chosen. The first call maps the level
            /// to a state from 2 to 5, and each later call yields back into that same state, so the
            /// level is read only once.
            /// </summary>
            public override bool MoveNext()
            {
                // castState starts as the current state, so on later calls it repeats the state
                // chosen on the first call.
                int castState = _state;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        castIndex++;
                        break;
                    default:
                        // skill03Lv 1 maps to state 2, 2 to 3 and 3 to 4. Any other value,
                        // including 0, maps to 5.
                        if (player.skill03Lv == 1) castState = 2;
                        else if (player.skill03Lv == 2) castState = 3;
                        else if (player.skill03Lv == 3) castState = 4;
                        else castState = 5;
                        // Later calls land in cases 2 to 5 and only increment castIndex.
                        castIndex = 0;
                        break;
                }
                // State 2 has a final cast index of 8, state 5 of 6, and states 3 and 4 of 10.
                // Example at level 1: indices 0 to 7 make normal casts, index 8 makes the fall
                // cast at 0.96 s, and index 9 ends the coroutine.
                int lastCast = castState == 2 ? 8 : (castState == 5 ? 6 : 10);
                if (castIndex <= lastCast)
                {
                    // Only the cast at index lastCast is the fall cast. Every earlier index starts
                    // ChargeCast01. Unlike ChargeAttack, this move never calls ChargeCast02.
                    if (castIndex >= lastCast)
                    {
                        player.StartCoroutine(player.ChargeCastFall01());
                        player.ChargeSmoke();
                    }
                    else
                    {
                        player.StartCoroutine(player.ChargeCast01());
                        player.ChargeSmoke();
                    }
                    // Yielding castState sends the next call back into cases 2 to 5, where
                    // castIndex moves on by one.
                    return Yield(castState, new WaitForSeconds(0.12f));
                }
                // Reached on the call after the fall cast, once castIndex exceeds lastCast.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Wraps ChargeAttack03, the short charge of two casts and one fall.
    /// </summary>
    [Serializable]
    internal sealed class ChargeAttack03Generator : GenericGenerator<WaitForSeconds>
    {
        internal PlayerCtrl_Touch player;
        public ChargeAttack03Generator( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ChargeAttack03Enumerator(player);
        }

        [Serializable]
        internal sealed class ChargeAttack03Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PlayerCtrl_Touch player;
            public ChargeAttack03Enumerator( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
            /// <summary>
            /// ChargeCast01 starts at 0 and 0.1 s and ChargeCastFall01 at 0.2 s. Each runs as its
            /// own coroutine, and this enumerator ends right after the last one is started.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.StartCoroutine(player.ChargeCast01());
                        return Yield(3, new WaitForSeconds(0.1f));
                    case 3:
                        player.StartCoroutine(player.ChargeCastFall01());
                        YieldDefault(1);
                        return false;
                    default:
                        player.StartCoroutine(player.ChargeCast01());
                        return Yield(2, new WaitForSeconds(0.1f));
                }
            }
        }
    }

    [Serializable]
    internal sealed partial class bhk : GenericGenerator<object>
    {
        /// <summary>
        /// The player that each bhl made by GetEnumerator receives.
        /// </summary>
        internal PlayerCtrl_Touch player;
        public bhk( PlayerCtrl_Touch self_ )
        {
            player = self_;
        }
        /// <summary>
        /// Returns a new bhl bound to the same player. It yields plain objects, unlike the
        /// WaitForSeconds generators above.
        /// </summary>
        public override IEnumerator<object> GetEnumerator()
        {
            return new bhl(player);
        }

        [Serializable]
        internal sealed partial class bhl : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int hsu;
            internal int hsv;
            /// <summary>
            /// Set from the constructor argument, as in the other enumerators.
            /// </summary>
            internal PlayerCtrl_Touch player;
            public bhl( PlayerCtrl_Touch self_ )
            {
                player = self_;
            }
        }
    }

}
