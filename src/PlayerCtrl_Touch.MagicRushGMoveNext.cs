/*
 * Plays a short magic rush for the player as a hand-written coroutine state machine: each MoveNext
 * call either starts a rush or resumes one after the WaitForSeconds it last returned. A new rush
 * reads gl.skillType, clears the player's running attacks and keeps through ResetForRush, then
 * walks states 2–7 for fire or 8–13 for electric. Each state spawns one or two trails through
 * FlashTrail and waits a fraction of a second. The last state sets magicRush and starts
 * JumpBuffer, then Finish parks the enumerator at state 1. All shared state lives on the owning
 * controller idg.
 */
using UnityEngine;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    internal sealed partial class MagicRushGGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class MagicRushGEnumerator
            : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>,
              System.Collections.IEnumerator
        {
            public override bool MoveNext()
            {
                // States 1–13 resume a rush in progress; any other value skips the switch and
                // reaches the setup code below, which chooses and starts a rush.
                switch (_state)
                {
                case 1:
                    // Finish leaves the enumerator here, so later resumes end at once and never
                    // replay effects.
                    return false;

                // Fire rush
                case 2:
                    FlashTrail(ref idg.magicTrailInstance03, idg.fireMagicTrail03Prefab, "FireRushColor02", 0.7f);
                    // Yield records the next state, so after this 0.0195 s wait the next call
                    // lands in case 3.
                    return Yield(3, new WaitForSeconds(0.0195f));
                case 3:
                    FlashTrail(ref idg.magicTrailInstance02, idg.fireMagicTrail02Prefab, "FireRushColor02", 0.6f);
                    return Yield(4, new WaitForSeconds(0.039f));
                case 4:
                    FlashTrail(ref idg.magicTrailInstance03, idg.fireMagicTrail03Prefab, "FireRushColor02", 0.7f);
                    // The ChargeCastFall pair runs at the start, here and in case 6, three times
                    // in all for a fire rush.
                    idg.StartCoroutine(idg.ChargeCastFall01());
                    idg.ChargeCastFall02();
                    FlashTrail(ref idg.magicTrailInstance01, idg.fireMagicTrail01Prefab, "FireRushColor02", 0.55f);
                    return Yield(5, new WaitForSeconds(0.0195f));
                case 5:
                    FlashTrail(ref idg.magicTrailInstance03, idg.fireMagicTrail03Prefab, "FireRushColor02", 0.7f);
                    return Yield(6, new WaitForSeconds(0.0195f));
                case 6:
                    FlashTrail(ref idg.magicTrailInstance02, idg.fireMagicTrail02Prefab, "FireRushColor02", 0.6f);
                    idg.StartCoroutine(idg.ChargeCastFall01());
                    idg.ChargeCastFall02();
                    return Yield(7, new WaitForSeconds(0.039f));
                case 7:
                    FlashTrail(ref idg.magicTrailInstance03, idg.fireMagicTrail03Prefab, "FireRushColor02", 0.7f);
                    // Fire waits add up to 0.0195 × 4 + 0.039 × 2 = 0.156 s from start to this
                    // point, with eight trails spawned.
                    idg.magicRush = true;
                    // Started by name so that ResetForRush's StopCoroutine("JumpBuffer") can
                    // cancel it if another rush begins.
                    idg.StartCoroutine("JumpBuffer");
                    return Finish();

                // Electric rush
                case 8:
                    FlashTrail(ref idg.magicTrailInstance03, idg.thunderMagicTrail03Prefab, "ThunderRushColor", 0.7f);
                    return Yield(9, new WaitForSeconds(0.0195f));
                case 9:
                    FlashTrail(ref idg.magicTrailInstance02, idg.thunderMagicTrail02Prefab, "ThunderRushColor", 0.6f);
                    return Yield(10, new WaitForSeconds(0.039f));
                case 10:
                    FlashTrail(ref idg.magicTrailInstance03, idg.thunderMagicTrail03Prefab, "ThunderRushColor", 0.7f);
                    // rushKeep is read at this moment, so a held rush skips the ChargeCastFall
                    // pair here and in case 12.
                    if (!idg.rushKeep)
                    {
                        idg.StartCoroutine(idg.ChargeCastFall01());
                        idg.ChargeCastFall02();
                    }
                    FlashTrail(ref idg.magicTrailInstance01, idg.thunderMagicTrail01Prefab, "ThunderRushColor", 0.55f);
                    return Yield(11, new WaitForSeconds(0.0195f));
                case 11:
                    FlashTrail(ref idg.magicTrailInstance03, idg.thunderMagicTrail03Prefab, "ThunderRushColor", 0.7f);
                    return Yield(12, new WaitForSeconds(0.0195f));
                case 12:
                    FlashTrail(ref idg.magicTrailInstance02, idg.thunderMagicTrail02Prefab, "ThunderRushColor", 0.6f);
                    if (!idg.rushKeep)
                    {
                        idg.StartCoroutine(idg.ChargeCastFall01());
                        idg.ChargeCastFall02();
                    }
                    // The electric sequence uses a shorter last wait, so its waits total 0.0195 ×
                    // 4 + 0.039 + 0.015 = 0.132 s.
                    return Yield(13, new WaitForSeconds(0.015f));
                case 13:
                    FlashTrail(ref idg.magicTrailInstance03, idg.thunderMagicTrail03Prefab, "ThunderRushColor", 0.7f);
                    idg.magicRush = true;
                    idg.StartCoroutine("JumpBuffer");
                    return Finish();
                }

                // Ordinal, case-sensitive string comparison: only the exact text "Fire" takes this
                // branch.
                if (idg.gl.skillType == "Fire")
                {
                    ResetForRush();
                    idg.thisAnimation.Play("MagicRush");
                    idg.spLogic.FireExpSp();
                    idg.verticalSpeed = 0;
                    idg.isGround = false;
                    idg.gameObject.SendMessage("EatFlash");
                    AudioController.Play("FireRush");
                    FlashTrail(ref idg.magicTrailInstance01, idg.fireMagicTrail01Prefab, "FireRushColor02", 0.55f);
                    idg.StartCoroutine(idg.ChargeCastFall01());
                    idg.ChargeCastFall02();
                    return Yield(2, new WaitForSeconds(0.0195f));
                }

                // Only "Electric" gets past this test; Ice, null or any other string ends at once,
                // before ResetForRush, so nothing is stopped or spawned.
                if (idg.gl.skillType == "Ice" || !(idg.gl.skillType == "Electric"))
                {
                    return Finish();
                }

                ResetForRush();
                // ResetForRush has just cleared rushKeep, so it ends up true only when holdButton
                // is set at this moment; it then suppresses FireExpSp and the ChargeCastFall
                // calls.
                if (idg.holdButton)
                {
                    idg.rushKeep = true;
                }
                idg.thisAnimation.Play("MagicRush");
                idg.verticalSpeed = 0;
                idg.isGround = false;
                idg.gameObject.SendMessage("CoolFlash");
                AudioController.Play("ElecRush");
                if (!idg.rushKeep)
                {
                    idg.spLogic.FireExpSp();
                }
                FlashTrail(ref idg.magicTrailInstance01, idg.thunderMagicTrail01Prefab, "ThunderRushColor", 0.55f);
                if (!idg.rushKeep)
                {
                    idg.StartCoroutine(idg.ChargeCastFall01());
                    idg.ChargeCastFall02();
                }
                return Yield(8, new WaitForSeconds(0.0195f));
            }

            /// <summary>
            /// Moves to state 1, and returning false tells Unity's coroutine runner the sequence is
            /// over.
            /// </summary>
            private bool Finish()
            {
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Clears the keep flags and the keep timer, stops every coroutine that could fight the
            /// rush, removes the charge spin effect, and puts the weapon back in hand with
            /// horizontal movement zeroed.
            /// </summary>
            private void ResetForRush()
            {
                if (idg.thunderKeep)
                {
                    idg.thunderKeep = false;
                }
                // Writing false unconditionally would have the same effect; the flag is false
                // after this either way.
                if (idg.rushKeep)
                {
                    idg.rushKeep = false;
                }
                idg.rushKeepTime = 0;
                idg.StopCoroutine(idg.func[13]);
                idg.StopCoroutine(idg.func[4]);
                idg.StopCoroutine(idg.func[0]);
                idg.StopCoroutine(idg.func[1]);
                idg.StopCoroutine(idg.func[2]);
                idg.StopCoroutine(idg.func[3]);
                // Stopping by string only halts coroutines that were started with that same name
                // string; ones started from an enumerator need the func entries above.
                idg.StopCoroutine("Combo01Plus");
                idg.StopCoroutine("Combo02Plus");
                idg.StopCoroutine("Combo02Plus02");
                idg.StopCoroutine("RushAttack");
                idg.StopCoroutine("ChargeAttack");
                idg.StopCoroutine("ChargeAttack02");
                idg.StopCoroutine("Magic01");
                idg.StopCoroutine("StopKeep");
                idg.StopCoroutine("Magic01Combo03");
                idg.StopCoroutine("Magic02");
                idg.StopCoroutine("ComboUp");
                idg.StopCoroutine("ComboUp02");
                idg.StopCoroutine("ComboWhirl");
                idg.StopCoroutine("WhirlAttack");
                idg.StopCoroutine("ChargeKeep");
                idg.StopCoroutine("ComboCharge");
                idg.StopCoroutine("JumpBuffer");
                idg.StopCoroutine("PutWeapon");
                // Despawns only an effect that exists and is active; nulling the field keeps a
                // later reset from despawning it a second time.
                if (idg.chargeSpinEfxInstance != null && idg.chargeSpinEfxInstance.gameObject.active)
                {
                    PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(idg.chargeSpinEfxInstance);
                    idg.chargeSpinEfxInstance = null;
                }
                idg.putTime = 0;
                // putTime is zeroed and the PutWeapon clip stopped together with the PutWeapon
                // coroutine, so no part of the put-away keeps running.
                idg.thisAnimation.Stop("PutWeapon");
                idg.WeaponHand();
                idg.floating = false;
                idg.movement.x = 0;
            }

            // Spawns a trail and a glow on the side the player faces, mirrors the trail,
            // schedules the trail's despawn and clears both references.
            private void FlashTrail(ref Transform trailInstance, Transform trailPrefab, string glowMessage, float despawnDelay)
            {
                // A scale of exactly zero counts as facing left. For example, x = -1 gives an
                // offset of (-0.06, 0.1, 0) and a trail scale.x of -1.
                float side = idg.thisAnimTrans.localScale.x <= 0 ? -1f : 1f;
                trailInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(trailPrefab, idg.thisTransform.position + new Vector3(0.06f * side, 0.1f, 0), Quaternion.Euler(0, 0, 0));
                Vector3 scale = trailInstance.localScale;
                // Replaces the prefab's x scale rather than multiplying it, so the trail's x
                // magnitude is always 1.
                scale.x = side;
                trailInstance.localScale = scale;
                // The glow uses the same offset as the trail, tilted 35° about x, and is not
                // despawned here.
                idg.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(idg.magicGlowPrefab, idg.thisTransform.position + new Vector3(0.06f * side, 0.1f, 0), Quaternion.Euler(35, 0, 0));
                if (idg.magicGlowInstance != null)
                {
                    idg.magicGlowInstance.SendMessage(glowMessage, SendMessageOptions.DontRequireReceiver);
                }
                // The 0.55–0.7 s delays far exceed the 0.015–0.039 s waits between states, so
                // several trails stay visible together; the pool still despawns each one after the
                // references are cleared.
                PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(trailInstance, despawnDelay);
                trailInstance = null;
                idg.magicGlowInstance = null;
            }
        }
    }
}
