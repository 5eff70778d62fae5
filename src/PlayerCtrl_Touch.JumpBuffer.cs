/*
 * Handles what the touch-controlled player does on landing and on a throw. JumpBuffer runs as a
 * coroutine on landing and picks one of four branches from state flags: a falling combo strike, a
 * barrier impact, a magic rush finish, or a plain landing. Every branch calls
 * StopAttackCoroutines, which also clears didJump and jumping, so landing cuts off any attack
 * still in progress. ThrowNearest throws the closest throwable collider near the player, and falls
 * back to starting func[0] when the player is airborne or nothing is in reach.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour {
	/// <summary>
	/// These names go to the string overload of StopCoroutine, which only stops coroutines that
	/// were started by the same string name.
	/// </summary>
	private static readonly string[] attackCoroutineNames = {
		"Combo01Plus", "Combo02Plus", "Combo02Plus02", "RushAttack", "ChargeAttack", "ChargeAttack02",
		"Magic01", "StopKeep", "Magic01Combo03", "Magic02", "ComboUp", "ComboUp02", "ComboWhirl",
		"WhirlAttack", "ComboFall", "MagicRush", "MagicRushFire", "MagicRushElectric", "MagicRushG"
	};

	/// <summary>
	/// Stops the func entries first, then each named attack coroutine, and clears both jump flags
	/// last.
	/// </summary>
	void StopAttackCoroutines(){
		StopCoroutine(func[13]);
		StopCoroutine(func[4]);
		StopCoroutine(func[0]);
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		foreach (string coroutineName in attackCoroutineNames) {
			StopCoroutine(coroutineName);
		}
		didJump=false;
		jumping=false;
	}

	public IEnumerator JumpBuffer(){
		AudioController.Play("FootStep");
		// comboFall is cleared at once, so this strike runs once per landing that has the flag
		// set.
		if (comboFall) {
			comboFall=false;
			SetAtkPower();
			float radius=0.27f;
			// Critical rate is (dexPoint + 5 + weapon slot 4 + pet slot 4) times dexCalRate; with
			// dexPoint 10, weapon 2 and pet 3 that is 20 times dexCalRate.
			gl.criRate=(dexPoint+5+weaponsAttr[4]+petsAttr[4])*dexCalRate;
			thisAnimation["ComboFall"].speed=0.6f;
			thisAnimation.Stop("ComboFallR02");
			thisAnimation.Play("ComboFall");
			atkCurTime=0;
			cameraCtrl.Shake02_2();
			FallDownSmoke();
			if (thunderKeep) thunderKeep=false;
			if (rushKeep) rushKeep=false;
			rushKeepTime=0;
			StopAttackCoroutines();
			if (skill11Lv!=0) MagicSword02();
			FallSmashSmoke();
			AudioController.Play("HitGround");
			AudioController.Play("Swish");
			if (isGround) {
				if (canRunSmoke) StartCoroutine(RunSmoke());
				if (canRunWater) gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
			// Collects every collider on hitMask within 0.27 of the player; each one gets both
			// damage messages below, and a missing receiver is ignored.
			hitsC=Physics.OverlapSphere(thisTransform.position, radius, hitMask.value);
			// Random.value lies in the range 0 to 1, so slow motion starts on roughly one landing
			// in five, and only when something was hit.
			if (hitsC.Length!=0 && UnityEngine.Random.value>=0.8f) {
				StartCoroutine(SlowMotionTest());
			}
			for (int i=0; i<hitsC.Length; i++) {
				hitC=hitsC[i];
				hitC.GetComponent<Collider>().SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hitC.GetComponent<Collider>().SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.4f);
			thisAnimation.Play("Combo01toIdle");
		}else if (barrierMode) {
			SetAtkPower();
			float radius=0.2f;
			gl.criRate=(dexPoint+5+weaponsAttr[4]+petsAttr[4])*dexCalRate;
			atkCurTime=0;
			cameraCtrl.Shake02_2();
			if (thunderKeep) thunderKeep=false;
			if (rushKeep) rushKeep=false;
			rushKeepTime=0;
			StopAttackCoroutines();
			if (barrierInstance!=null) barrierInstance.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			// A non-positive x scale on the animation transform is treated as facing left, which
			// picks the smoke side.
			if (thisAnimTrans.localScale.x<=0) {
				magicLogic.BarrierSmokeL();
			}else{
				magicLogic.BarrierSmokeR();
			}
			AudioController.Play("IceStone");
			if (isGround) {
				if (canRunSmoke) StartCoroutine(RunSmoke());
				if (canRunWater) gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
			hitsC=Physics.OverlapSphere(thisTransform.position, radius, hitMask.value);
			if (hitsC.Length!=0 && UnityEngine.Random.value>=0.8f) {
				StartCoroutine(SlowMotionTest());
			}
			for (int i=0; i<hitsC.Length; i++) {
				hitC=hitsC[i];
				hitC.GetComponent<Collider>().SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hitC.GetComponent<Collider>().SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				// Only with the Fire skill type does each hit collider also get Burn with 4.
				if (gl.skillType=="Fire") hitC.GetComponent<Collider>().SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
			}
			thisAnimation.Play("JumpBuffer01");
			yield return new WaitForSeconds(thisAnimation["JumpBuffer01"].length);
			thisAnimation.Play("JumpBuffer02");
		}else if (magicRush) {
			// Unlike the other strikes, this branch uses SetMagicPower and sends no damage
			// messages itself; impact effects come from magicLogic.
			SetMagicPower();
			if (gl.skillType=="Fire") {
				// side is -1 when facing left and 1 otherwise. The spawn point is offset 0.06
				// along the facing and 0.1 up, so facing left at x=2 gives x=1.94.
				float side=thisAnimTrans.localScale.x<=0 ? -1f : 1f;
				Vector3 spawnPos=thisTransform.position+new Vector3(0.06f*side, 0.1f, 0);
				magicTrailInstance04=PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail04Prefab, spawnPos, Quaternion.Euler(35, 0, 0));
				Vector3 trailScale=magicTrailInstance04.localScale;
				// Only the x scale is replaced with side, which mirrors the trail to the facing
				// and keeps its y and z scale.
				trailScale.x=side;
				magicTrailInstance04.localScale=trailScale;
				magicGlowInstance=PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, spawnPos, Quaternion.Euler(35, 0, 0));
				if (magicGlowInstance!=null) magicGlowInstance.SendMessage("FireRushColor", SendMessageOptions.DontRequireReceiver);
				// The pool removes the trail after 0.6 seconds; the fields are nulled right away
				// so they stop referring to the pooled object.
				PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance04, 0.6f);
				magicTrailInstance04=null;
				magicGlowInstance=null;
				AudioController.Play("HitGround");
				AudioController.Play("FireExp2");
				magicLogic.FireRushExp();
			}else if (gl.skillType=="Electric") {
				float side=thisAnimTrans.localScale.x<=0 ? -1f : 1f;
				Vector3 spawnPos=thisTransform.position+new Vector3(0.06f*side, 0.1f, 0);
				magicTrailInstance04=PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail04Prefab, spawnPos, Quaternion.Euler(35, 0, 0));
				Vector3 trailScale=magicTrailInstance04.localScale;
				trailScale.x=side;
				magicTrailInstance04.localScale=trailScale;
				magicGlowInstance=PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, spawnPos, Quaternion.Euler(35, 0, 0));
				if (magicGlowInstance!=null) magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
				PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance04, 0.6f);
				magicTrailInstance04=null;
				magicGlowInstance=null;
				AudioController.Play("HitGround");
				if (rushKeep) {
					magicLogic.ThunderRushKeep();
				}else{
					magicLogic.ThunderRushExp();
				}
			}
			FallSmashSmoke();
			magicRush=false;
			thisAnimation.Stop("MagicRush");
			isMagicRush=false;
			movement.x=0;
			// With thunderKeep set, the charge pose is played and the coroutine ends without
			// returning to idle.
			if (thunderKeep) {
				thisAnimation.Play("ComboChargeR2");
			}else{
				thisAnimation.Play("MagicRushBuffer");
			}
			if (!dragonMode && !fistMode) FallDownSmoke();
			StopAttackCoroutines();
			if (!thunderKeep) {
				yield return new WaitForSeconds(thisAnimation["MagicRushBuffer"].length);
				thisAnimation.Play("Combo01toIdle");
			}
		}else{
			thisAnimation.Play("JumpBuffer01");
			if (!dragonMode && !fistMode) FallDownSmoke();
			if (thunderKeep) thunderKeep=false;
			if (rushKeep) rushKeep=false;
			rushKeepTime=0;
			StopAttackCoroutines();
			yield return new WaitForSeconds(thisAnimation["JumpBuffer01"].length);
			thisAnimation.Play("JumpBuffer02");
		}
	}

	public IEnumerator ThrowNearest(){
		if (isGround) {
			// Only throwable colliders within 0.06 of the player on throwMask count.
			throwHits=Physics.OverlapSphere(thisTransform.position, 0.06f, throwMask.value);
			if (throwHits.Length==0) {
				StartCoroutine(func[0]);
			}else{
				// Linear scan for the closest hit; strict less-than keeps the earliest index on
				// ties.
				int nearest=0;
				float nearestDistance=Vector3.Distance(thisTransform.position, throwHits[nearest].gameObject.transform.position);
				for (int i=1; i<throwHits.Length; i++) {
					float distance=Vector3.Distance(thisTransform.position, throwHits[i].gameObject.transform.position);
					if (distance<nearestDistance) {
						nearest=i;
						nearestDistance=distance;
					}
				}
				throwHits[nearest].gameObject.SendMessage("ThrowBody", 8, SendMessageOptions.DontRequireReceiver);
				// The layer is set to 14 before the throw animation and to 10 after the 0.22
				// second wait.
				gameObject.layer=14;
				thisAnimation.Play("magic01r");
				// PlayQueued returns the state of the queued clip, so the 2.3 speed applies only
				// to that queued magic01.
				thisAnimation.PlayQueued("magic01").speed=2.3f;
				yield return new WaitForSeconds(0.22f);
				AudioController.Play("Swish");
				gameObject.layer=10;
			}
		}else{
			StartCoroutine(func[0]);
		}
	}

}
