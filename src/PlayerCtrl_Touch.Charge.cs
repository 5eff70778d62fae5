/*
 * Implements the player's charged sweeping attacks, short slow-motion and hit-pause effects,
 * random camera shake, and the tap-or-hold magic cast. Each attack step sweeps a sphere along the
 * facing direction into the shared hits array. It then walks that array to send flip, damage and
 * stage messages to each struck collider and to grant orbs and experience. The ChargeAttack
 * coroutines schedule those steps at fixed intervals, pairing a forward sweep with a backward one
 * and ending with a fall variant. Facing comes from the sign of thisAnimTrans.localScale.x
 * throughout, and since hits, hit and hitFloat are shared fields, each sweep's results must be
 * used before the next sweep overwrites them.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Sweeps a sphere from behind the player through the facing direction for atkDist and deals a
    /// third of atkPower to everything it touches. Grounded hits get ProcessHpFall and airborne
    /// hits get ProcessHpAir. Because the division is integer, an atkPower of 10 gives each target
    /// 3.
    /// </summary>
    public virtual void WhirlCastFall()
    {
        int addHpAir = atkPower/3;
		// A positive x scale means facing right: the origin starts atkPointX to the left, raised
		// 0.08 and pushed 0.005 in z, and the sphere moves right, so the swept span runs from
		// behind the player to atkDist ahead.
		if(thisAnimTrans.localScale.x>0){
			hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f)), atkRange, Vector3.right, atkDist, (int)hitMask.value);
			if(Physics.SphereCast ((thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f)), atkRange, Vector3.right, out hitFloat, atkDist, (int)hitMask.value)){
				if(!isGround){
					if(hitFloat.collider != null){
					}
				}
			}
		}else{
			hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(atkPointX,0.08f,0.005f)), atkRange, Vector3.left, atkDist, (int)hitMask.value);
			if(Physics.SphereCast ((thisTransform.position + new Vector3(atkPointX,0.08f,0.005f)), atkRange, Vector3.left, out hitFloat, atkDist, (int)hitMask.value)){
				if(!isGround){
					if(hitFloat.collider != null){
					}
				}
			}
	    }

            // isGround only decides which damage message the targets receive; otherwise both loops
            // do the same work for every entry of hits.
            if(isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					// Shake and Zoom fire at most once per sweep, keyed to entry 0. SphereCastAll
					// does not sort its results, so this is whichever collider Unity returned
					// first, not the nearest. If that collider is on layer 15, the sweep makes no
					// shake even when other targets were struck.
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					// Facing right sends FlipL to each target and facing left sends FlipR; the
					// backward sweeps further down use the reverse pairing.
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                    }else{
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpFall", addHpAir, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", addHpAir, SendMessageOptions.DontRequireReceiver);
                    // IncreaseOrb runs for every hit, layers 15 and 28 included. IncreaseExp is
                    // skipped for those two layers and once eL.playerLevel has reached
                    // eL.limitLevel.
                    IncreaseOrb();
                    if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)IncreaseExp();
				}
			}
			if(!isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}else{
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpAir", addHpAir, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", addHpAir, SendMessageOptions.DontRequireReceiver);
	                IncreaseOrb();
	                if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
				}
			}
            // canHitBonus ends up true after every call, whether or not anything was hit.
            if (canHitBonus == false) canHitBonus = true;
	}

    /// <summary>
    /// Runs four rounds 0.12 seconds apart, each a forward ChargeCast01, a backward ChargeCast02
    /// and smoke, then a fifth round with the fall variants at 0.48 seconds of scaled time.
    /// StartCoroutine runs ChargeCast01 up to its first yield before returning, so its forward hits
    /// are processed before ChargeCast02 overwrites hits. ChargeCast01 then calls ChargeCast02
    /// again on the next frame.
    /// </summary>
    public virtual IEnumerator ChargeAttack()
    {
        StartCoroutine(ChargeCast01());
        ChargeCast02();
        ChargeSmoke();
        yield return new WaitForSeconds(0.12f);
        StartCoroutine(ChargeCast01());
        ChargeCast02();
        ChargeSmoke();
        yield return new WaitForSeconds(0.12f);
        StartCoroutine(ChargeCast01());
        ChargeCast02();
        ChargeSmoke();
        yield return new WaitForSeconds(0.12f);
        StartCoroutine(ChargeCast01());
        ChargeCast02();
        ChargeSmoke();
        yield return new WaitForSeconds(0.12f);
        StartCoroutine(ChargeCastFall01());
        ChargeCastFall02();
        ChargeSmoke();
    }

    /// <summary>
    /// Repeats ChargeCast01 with smoke every 0.12 seconds and finishes with one ChargeCastFall01.
    /// The loop bound includes its last index, so skill03Lv 1 gives 8 casts plus the fall (9
    /// rounds). Levels 2 and 3 give 10 plus the fall (11 rounds), and any other level gives 6 plus
    /// the fall (7 rounds). Each round waits after its cast, so level 1 lasts about 1.08 seconds.
    /// </summary>
    public virtual IEnumerator ChargeAttack02()
    {
        if(skill03Lv == 1){
                for (int i = 0; i <= 8; i += 1) {
                    if(i < 8){
                        StartCoroutine(ChargeCast01());
                        ChargeSmoke();
                    }else{
                        StartCoroutine(ChargeCastFall01());
                        ChargeSmoke();
                    }
                    yield return new WaitForSeconds(0.12f);
                }
        }else if(skill03Lv == 2){
                    for (int i = 0; i <= 10; i += 1) {
                    if(i < 10){
                        StartCoroutine(ChargeCast01());
                        ChargeSmoke();
                    }else{
                        StartCoroutine(ChargeCastFall01());
                        ChargeSmoke();
                    }
                    yield return new WaitForSeconds(0.12f);
                }
        }else if(skill03Lv == 3){
                for (int i = 0; i <= 10; i += 1) {
                if(i < 10){
                    StartCoroutine(ChargeCast01());
                    ChargeSmoke();
                }else{
                    StartCoroutine(ChargeCastFall01());
                    ChargeSmoke();
                }
                yield return new WaitForSeconds(0.12f);
            }
        }else{
                for (int i = 0; i <= 6; i += 1) {
                    if(i < 6){
                        StartCoroutine(ChargeCast01());
                        ChargeSmoke();
                    }else{
                        StartCoroutine(ChargeCastFall01());
                        ChargeSmoke();
                    }
                    yield return new WaitForSeconds(0.12f);
                }
            }
    }

    /// <summary>
    /// A shorter burst with no smoke: two ChargeCast01 calls 0.1 seconds apart, then
    /// ChargeCastFall01 0.1 seconds after the second. Each of these still runs its own backward
    /// sweep a frame later.
    /// </summary>
    public virtual IEnumerator ChargeAttack03()
    {
        StartCoroutine(ChargeCast01());
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ChargeCast01());
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ChargeCastFall01());
    }

    /// <summary>
    /// ChargeSmokeR goes out for a positive x scale and ChargeSmokeL otherwise. The message is sent
    /// to this object's own components, and nothing happens if none of them handles it.
    /// </summary>
    public virtual void ChargeSmoke()
    {
        if(thisAnimTrans.localScale.x>0){
            gameObject.SendMessage ("ChargeSmokeR", SendMessageOptions.DontRequireReceiver);
        }else{
            gameObject.SendMessage ("ChargeSmokeL", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Forward half of a charge step: a sphere 1.5 times atkRange starts 0.05 behind the player and
    /// sweeps 0.3 in the facing direction. Each target receives half of atkPower, integer-divided,
    /// so 7 becomes 3. One frame later the backward sweep runs and the combined count is checked
    /// for the trophy.
    /// </summary>
    public virtual IEnumerator ChargeCast01()
    {
        if(thisAnimTrans.localScale.x>0){
            hits = Physics.SphereCastAll ((thisTransform.position - new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, 0.3f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position - new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, out hitFloat, 0.3f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }else{
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, 0.3f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, out hitFloat, 0.3f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }
        // While ComboCharge or ComboChargeBuffer plays, both counters restart for this step and
        // the forward count is recorded. Outside those animations, chargeCast01HitsNum keeps
        // whatever an earlier step left in it.
        if(thisAnimation.IsPlaying("ComboCharge")||thisAnimation.IsPlaying("ComboChargeBuffer")){
            chargeCast01HitsNum = 0;
            chargeCast02HitsNum = 0;
            chargeCast01HitsNum = hits.Length;
        }
        // Grounded targets get ProcessHp here, in contrast to the fall variant's ProcessHpFall;
        // airborne ones get ProcessHpAir below.
        if(isGround){
                for (int i=0;i<hits.Length;i++){
                    hit= hits[i];
                    if(i==0&&hit.collider.gameObject.layer!=15){
                        Shake();
                        cameraCtrl.Zoom();
                    }
                    if(thisAnimTrans.localScale.x>0){
                        hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                    }else{
                        hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
                    }
                    hit.collider.SendMessage("ProcessHp",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    IncreaseOrb();
                    if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
                }
            }
            if(!isGround){
                for (int i=0;i<hits.Length;i++){
                    hit= hits[i];
                    if(i==0&&hit.collider.gameObject.layer!=15){
                        Shake();
                        cameraCtrl.Zoom();
                    }
                    if(thisAnimTrans.localScale.x>0){
                        hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                    }else{
                        hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
                    }
                    hit.collider.SendMessage("ProcessHpAir",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    IncreaseOrb();
                    if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
                }
            }
        // The one-frame wait splits the step: everything above runs inside the caller's
        // StartCoroutine call, and the backward sweep and trophy check run on the following frame.
        yield return null;
        ChargeCast02();
        // The trophy needs at least three colliders across the forward and backward sweeps of one
        // step, with the combo animation still playing; for example, 2 forward plus 1 backward
        // gives 3. chargeTrophy is set to 1 before the ES2 save, so later steps skip both the save
        // and hint 26.
        if(thisAnimation.IsPlaying("ComboCharge")||thisAnimation.IsPlaying("ComboChargeBuffer")){
            int total = chargeCast01HitsNum + chargeCast02HitsNum;
            if(total >=3&&chargeTrophy !=1){
            chargeTrophy = 1;
            ES2.Save(1,"ChargeTrophy");
            gl.ShowTrophyHint(26);
            }
        }
    }

    /// <summary>
    /// Backward half of a charge step: the sphere starts at the player and sweeps 0.2 opposite the
    /// facing, so the flips are the reverse of ChargeCast01's (FlipR when facing right).
    /// chargeCast02HitsNum is always overwritten, including when ChargeAttack calls this directly
    /// outside the combo animation.
    /// </summary>
    public virtual void ChargeCast02()
    {
        if(thisAnimTrans.localScale.x>0){
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, 0.2f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, out hitFloat, 0.2f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }else{
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, 0.2f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, out hitFloat, 0.2f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }
            chargeCast02HitsNum = hits.Length;
            if(isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}else{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					// Grounded targets get ProcessHp and airborne ones ProcessHpAir, each with
					// atkPower/2.
					hit.collider.SendMessage("ProcessHp",atkPower/2,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
	                IncreaseOrb();
	                if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
				}
			}
			if(!isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}else{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpAir",atkPower/2,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
	                IncreaseOrb();
	                if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
				}
			}
    }

    /// <summary>
    /// Same forward sweep, counters and trophy check as ChargeCast01. The differences: grounded
    /// targets receive ProcessHpFall instead of ProcessHp, and the next-frame follow-up is
    /// ChargeCastFall02.
    /// </summary>
    public virtual IEnumerator ChargeCastFall01()
    {
        if(thisAnimTrans.localScale.x>0){
            hits = Physics.SphereCastAll ((thisTransform.position - new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, 0.3f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position - new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.right, out hitFloat, 0.3f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }else{
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, 0.3f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0.05f,0,0) + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, out hitFloat, 0.3f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }
        if(thisAnimation.IsPlaying("ComboCharge")||thisAnimation.IsPlaying("ComboChargeBuffer")){
            chargeCast01HitsNum = 0;
            chargeCast02HitsNum = 0;
            chargeCast01HitsNum = hits.Length;
        }
        if(isGround){
                for (int i=0;i<hits.Length;i++){
                    hit= hits[i];
                    if(i==0&&hit.collider.gameObject.layer!=15){
                        Shake();
                        cameraCtrl.Zoom();
                    }
                    if(thisAnimTrans.localScale.x>0){
                        hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                    }else{
                        hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
                    }
                    hit.collider.SendMessage("ProcessHpFall",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    IncreaseOrb();
                    if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
                }
            }
            if(!isGround){
                for (int i=0;i<hits.Length;i++){
                    hit= hits[i];
                    if(i==0&&hit.collider.gameObject.layer!=15){
                        Shake();
                        cameraCtrl.Zoom();
                    }
                    if(thisAnimTrans.localScale.x>0){
                        hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                    }else{
                        hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
                    }
                    hit.collider.SendMessage("ProcessHpAir",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
                    IncreaseOrb();
                    if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
                }
            }
        yield return null;
        ChargeCastFall02();
        if(thisAnimation.IsPlaying("ComboCharge")||thisAnimation.IsPlaying("ComboChargeBuffer")){
            int total = chargeCast01HitsNum + chargeCast02HitsNum;
            if(total >=3&&chargeTrophy !=1){
            chargeTrophy = 1;
            ES2.Save(1,"ChargeTrophy");
            gl.ShowTrophyHint(26);
            }
        }
    }

    /// <summary>
    /// Backward half of the fall step, mirroring ChargeCast02 but with ProcessHpFall for grounded
    /// targets. When facing left the radius is plain atkRange rather than atkRange times 1.5, so
    /// the backward reach is smaller on that side.
    /// </summary>
    public virtual void ChargeCastFall02()
    {
        if(thisAnimTrans.localScale.x>0){
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, 0.2f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange*1.5f, Vector3.left, out hitFloat, 0.2f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }else{
            hits = Physics.SphereCastAll ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange, Vector3.right, 0.2f, (int)hitMask.value);
            if(Physics.SphereCast ((thisTransform.position + new Vector3(0,0.08f,0.005f)), atkRange, Vector3.right, out hitFloat, 0.2f, (int)hitMask.value)){
                if(!isGround){
                    if(hitFloat.collider != null){
                    }
                }
            }
        }
            chargeCast02HitsNum = hits.Length;
            if(isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}else{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpFall",atkPower/2,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
	                IncreaseOrb();
	                if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
				}
			}
			if(!isGround){
				for (int i=0;i<hits.Length;i++){
					hit= hits[i];
					if(i==0&&hit.collider.gameObject.layer!=15){
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x>0){
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}else{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpAir",atkPower/2,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",atkPower/2,SendMessageOptions.DontRequireReceiver);
	                IncreaseOrb();
	                if(hit.collider.gameObject.layer!=15&&hit.collider.gameObject.layer!=28&&eL.playerLevel<eL.limitLevel)IncreaseExp();
				}
			}
    }

    /// <summary>
    /// These two setters open or close the gate that SlowMotionTest checks.
    /// </summary>
    public virtual void canSlowMotionFalse()
    {
        canSlowMotion = false;
    }

    public virtual void canSlowMotionTrue()
    {
        canSlowMotion = true;
    }

    /// <summary>
    /// Starts SlowMotion only while canSlowMotion is true, then closes the gate for 0.2 seconds, so
    /// triggers within that window are ignored. The string form of StopCoroutine only stops
    /// coroutines started by name, which is why SlowMotion is started by name. A running instance
    /// is therefore restarted rather than stacked.
    /// </summary>
    public virtual IEnumerator SlowMotionTest()
    {
        if(canSlowMotion == true){
            StopCoroutine("SlowMotion");
            StartCoroutine("SlowMotion");
            canSlowMotion = false;
            yield return new WaitForSeconds(0.2f);
            canSlowMotion = true;
        }
    }

    /// <summary>
    /// Darkens the background at speed 7, signals DarkObjectIn and zooms the camera in, then sets
    /// slowMotion after 0.05 seconds. The exit sound plays 0.11 later and slowMotion clears 0.02
    /// after that, so the flag is held for 0.13 of 0.18 scaled seconds. The darkness stays while
    /// isSuperCombo is true; the camera zoom-out runs in every case.
    /// </summary>
    public virtual IEnumerator SlowMotion()
    {
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.11f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        if(isSuperCombo==false){
            darkBG.Recover();
            darkBG.changeSpeed = 4;
            gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        }
        StartCoroutine(cameraCtrl.CameraOut());
    }

    /// <summary>
    /// Death version: it takes control from the move pad, stops a name-started SuperIceTime and
    /// calls IceGodDespawn. It then runs the darken, zoom and slowMotion sequence with a 0.12
    /// second hold and always restores the background. The dead panel is requested 1.4 seconds
    /// after the zoom-out starts, 1.59 seconds after the call.
    /// </summary>
    public virtual IEnumerator SlowMotionDead()
    {
        movePad.CtrlFalse();
        StopCoroutine("SuperIceTime");
        IceGodDespawn();
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.12f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        StartCoroutine(cameraCtrl.CameraOut());
        yield return new WaitForSeconds(1.4f);
        gl.gameObject.SendMessage("ShowDeadPanel",SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Cut version: it stops SuperIceTime but leaves the move pad alone, and holds slowMotion for
    /// 0.18 seconds (0.25 in total). It always restores the background, whatever isSuperCombo is.
    /// </summary>
    public virtual IEnumerator SlowMotionCut()
    {
        StopCoroutine("SuperIceTime");
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.18f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        StartCoroutine(cameraCtrl.CameraOut());
    }

    /// <summary>
    /// Nearly freezes the game for a moment, then sets the time scale to exactly 1, so any other
    /// scale that was in effect before the call is not kept.
    /// </summary>
    public virtual IEnumerator HitPause()
    {
        Time.timeScale = 0.01f;
        // WaitForSeconds counts scaled time, so at a scale of 0.01 the wait is 0.0005 scaled
        // seconds, which takes about 0.05 real seconds.
        yield return new WaitForSeconds(0.05f * Time.timeScale);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Picks one of four camera shakes from Random.value, which lies in 0 to 1 inclusive. Below 0.2
    /// gives Shake; 0.2 to 0.6 gives Shake02 across two bands (40 percent); 0.6 to 0.98 gives
    /// Shake03; 0.98 or more gives Shake04, about 2 percent. A value of exactly 0 matches no band,
    /// so no shake plays.
    /// </summary>
    public virtual void Shake()
    {
        float f = Random.value;
        if(f>=0.98f){
            cameraCtrl.Shake04();
        }else if(f>0&&f<0.2f){
            cameraCtrl.Shake();
        }else if(f>=0.2f&&f<0.3f){
            cameraCtrl.Shake02();
        }else if(f>=0.3f&&f<0.6f){
            cameraCtrl.Shake02();
        }else if(f>=0.6f&&f<0.98f){
            cameraCtrl.Shake03();
        }
    }

    public virtual void FireExpSmallSFX()
    {
        AudioController.Play("FireExpSmall");
    }

    public virtual void FireRainSFX()
    {
        AudioController.Play("FireRain");
    }

    public virtual void IceStoneSFX()
    {
        AudioController.Play("IceStone");
    }

    /// <summary>
    /// Casts the current skill type. It cancels combos, dodge and weapon stowing, puts the weapon
    /// back in hand and plays the wind-up. It then picks the tap or hold version by comparing
    /// holdTime with the wind-up's real length. Magic02r runs at 0.8 speed, so a 1 second clip
    /// takes 1.25 seconds: the first check comes at 60 percent (0.75 s) and the main branch after
    /// the remaining 40 percent (0.5 s).
    /// </summary>
    public virtual IEnumerator Magic01()
    {
        SetMagicPower();
        AtkFlip();
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        atkCurTime = 0;
        SetAtkPower();
        thisAnimation.RestoreBoneTexture("Head");
        StopCoroutine("Combo01");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("Dodge");
        StopCoroutine("PutWeapon");
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        putWeaponTime = 5f;
        weaponState = 0;
        thisAnimation.SwapBoneTexture ("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
        putTime = 0;
        bool dirTap;
        // dirTap is true when padTouchPosition is nonzero, the horizontal axis is nonzero, or A or
        // D is held. It turns an Electric cast into MagicRushG.
        if(movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0 || Input.GetAxis ("Horizontal") != 0 || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)){
            dirTap = true;
        }else{
            dirTap = false;
        }
        // The speed is set before playing, and the waits below always use Magic02r's length, even
        // in the air where MagicAirR plays instead.
        thisAnimation["Magic02r"].speed = 0.8f;
        if(isGround == true){
            thisAnimation.Play("Magic02r");
        }else{
            thisAnimation.Play("MagicAirR");
        }
        yield return new WaitForSeconds((thisAnimation["Magic02r"].length/0.8f)*0.6f);
        // Early ice barrier: this needs Ice selected, the button held through the first 60 percent
        // of the wind-up, skill14Lv above 1 and sp of at least iceStoneSp. The barrier is then
        // raised and the coroutine ends without a follow-up animation.
        if(gl.skillType == "Ice" && holdTime >= (thisAnimation["Magic02r"].length/0.8f)*0.6f && skill14Lv > 1 && spLogic.sp >= spLogic.iceStoneSp){
            magicLogic.IceBarrier();
            yield break;
        }
        yield return new WaitForSeconds((thisAnimation["Magic02r"].length/0.8f)*0.4f);
        if(gl.skillType == "Fire"){
            // A hold shorter than the full wind-up casts FireExp. A longer hold casts FireRain
            // unless a rain is already active, in which case it falls back to FireExp.
            if(holdTime < (thisAnimation["Magic02r"].length/0.8f)){
                StartCoroutine(magicLogic.FireExp());
            }else if(holdTime >= (thisAnimation["Magic02r"].length/0.8f)){
                if(magicLogic.isFireRain == false){
                    magicLogic.FireRain();
                }else{
                    StartCoroutine(magicLogic.FireExp());
                }
            }
            if(isGround == true){
                if(thunderKeep){
                    thisAnimation.Play("Magic01Keep");
                }else{
                    if(!thunderKeep)thisAnimation.Play("Magic01");
                }
            }else{
                if(thunderKeep){
                    thisAnimation.Play("Magic01Keep");
                }else{
                    if(!thunderKeep)thisAnimation.Play("MagicAir");
                }
            }
            // Without thunderKeep, the cast waits Magic01's length even after MagicAir played,
            // then returns to idle through Combo01toIdle.
            if(!thunderKeep){
                yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                thisAnimation.Play("Combo01toIdle");
            }
        }else if(gl.skillType == "Ice"){
            // A tap casts IceStone and a full hold raises IceBarrier. When barrierMode is true on
            // the ground, both Magic01 and the return to idle are skipped.
            if(holdTime < (thisAnimation["Magic02r"].length/0.8f)){
                StartCoroutine(magicLogic.IceStone());
            }else if(holdTime >= (thisAnimation["Magic02r"].length/0.8f)){
                magicLogic.IceBarrier();
            }
            if(isGround == true){
                if(thunderKeep){
                    thisAnimation.Play("Magic01Keep");
                }else{
                    if(!thunderKeep && !barrierMode)thisAnimation.Play("Magic01");
                }
            }else{
                if(thunderKeep){
                    thisAnimation.Play("Magic01Keep");
                }else{
                    if(!thunderKeep)thisAnimation.Play("MagicAir");
                }
            }
            if(!thunderKeep && !barrierMode){
                yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                thisAnimation.Play("Combo01toIdle");
            }
        }else if(gl.skillType == "Electric"){
            // With sp of at least fireExpSp, a direction input starts MagicRushG by name for
            // either a tap or a hold. Without direction, a tap plays Thunder with Magic01 and a
            // hold starts ThunderKeep. With too little sp, both tap and hold fall back to Thunder
            // and Magic01, followed by Combo01toIdle.
            if(holdTime < (thisAnimation["Magic02r"].length/0.8f)){
                if(spLogic.sp >= spLogic.fireExpSp){
                    if(dirTap){
                        StartCoroutine("MagicRushG");
                    }else{
                        magicLogic.Thunder();
                        thisAnimation.Play("Magic01");
                        yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                        thisAnimation.Play("Combo01toIdle");
                    }
                }else{
                    magicLogic.Thunder();
                    thisAnimation.Play("Magic01");
                    yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                    thisAnimation.Play("Combo01toIdle");
                }
            }else if(holdTime >= (thisAnimation["Magic02r"].length/0.8f)){
                if(spLogic.sp >= spLogic.fireExpSp){
                    if(dirTap){
                        StartCoroutine("MagicRushG");
                    }else{
                        magicLogic.ThunderKeep();
                    }
                }else{
                    magicLogic.Thunder();
                    thisAnimation.Play("Magic01");
                    yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                    thisAnimation.Play("Combo01toIdle");
                }
            }
            // Checked after all the branches, so if thunderKeep is true by now, the keep animation
            // replaces whatever played above.
            if(thunderKeep){
                thisAnimation.Play("Magic01Keep");
            }
        }
    }
}
