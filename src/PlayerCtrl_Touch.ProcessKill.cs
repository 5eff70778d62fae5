/*
 * Coroutines on the player controller that run finisher sequences against a given enemy.
 * ProcessKill and ProcessDirectionKill enter a "snap" state: they cancel running skills, ground
 * the player, zoom the camera, tell the target SnapTrue and spawn a tap-prompt finger.
 * ProcessCatch starts a catch pose and tells the target to Throw. ProcessKill01 plays a timed kill
 * on a Transform, and ProcessKill01Again lands ten spaced hits. The snap and catch entries are
 * gated by the flags snapping, snappingTap, catching, killMode and safeMode. ProcessKill01 sets
 * killMode and safeMode and the physics layer, so those entries do nothing until it clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour {
	
	IEnumerator ProcessKill(GameObject target) {
		// Runs only once the dodge timer has reached dodgeSafeTime and no other special state is
		// active. Because snapping is set before the first yield, a second call during the
		// sequence fails this check and the coroutine ends at once.
		if (dodgeTime >= dodgeSafeTime && !isSuperCombo && !killMode && !safeMode && !snapping && !snappingTap && !catching && !fall && !fallAlive && !fallDead && !barrierMode) {

			//SuperCombo Overwrite skill
			if (canMagicRushG) canMagicRushG = false;
			if (thunderKeep) thunderKeep = false;
			if (rushKeep) rushKeep = false;
			rushKeepTime = 0;
			// Stopping entry 13 of func before starting it again makes it begin from the start
			// rather than run as a second copy.
			StopCoroutine(func[13]); StartCoroutine(func[13]);
			StopCoroutine(func[4]); StopCoroutine(func[0]); StopCoroutine(func[1]); StopCoroutine(func[2]); StopCoroutine(func[3]);
			// Stopping by name only affects coroutines that were started by the same name string,
			// so this list has to match how those skills were launched.
			StopCoroutine("Combo01Plus");
			StopCoroutine("Combo02Plus"); StopCoroutine("Combo02Plus02");
			StopCoroutine("RushAttack"); StopCoroutine("ChargeAttack"); StopCoroutine("ChargeAttack02");
			StopCoroutine("Magic01"); StopCoroutine("StopKeep"); StopCoroutine("Magic01Combo03"); StopCoroutine("Magic02");
			StopCoroutine("Dodge");	StopCoroutine("ComboUp"); StopCoroutine("ComboUp02");
			StopCoroutine("ComboWhirl"); StopCoroutine("WhirlAttack");	StopCoroutine("ComboFall");
			StopCoroutine("MagicRush"); StopCoroutine("MagicRushFire"); StopCoroutine("MagicRushElectric"); StopCoroutine("MagicRushG");
			StopCoroutine("JumpBuffer"); StopCoroutine("ChargeKeep"); StopCoroutine("ComboCharge");
			// The spin effect is returned to PublicPool only while its object is active, and the
			// reference is cleared so later code does not despawn it again.
			if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) { PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance); chargeSpinEfxInstance = null; }
			comboFall = false; magicRush = false; floating = false;
			didJump = false; jumping = false;

			AudioController.Play("SnapOut");
			snapping = true; snapEnemyObj = target;
			// Clears the shared gl snap flag and its timer so the snap trigger does not fire again
			// while this one runs.
			gl.snap = false; gl.snapTime = 0; 
			WeaponBack(); putWeaponTime = 5; weaponState = 0;
			thisAnimation.SwapBoneTexture("Hand_b", atlasName,"Elf_Hand_01", atlasName,"Elf_Hand_01_02");
			putTime = 0;
			verticalSpeed = 0;
			
			float floorVal = 0.1981766f;
			// Forces y to the floor height and zeroes verticalSpeed (set above), so a snap started
			// mid-air plays on the ground instead of falling.
			var pos = thisTransform.position; pos.y = floorVal; thisTransform.position = pos;
			
			// Stop comes before Play so that no earlier clip keeps blending into the Snap pose.
			thisAnimation.Stop();
			thisAnimation.Play("Snap");

			//killZoom for PC Camera
			killZoom = true;
			cameraCtrl.MaxZoomPos02();
			
			yield return new WaitForSeconds(0.1f);
			
			// DontRequireReceiver lets this go through even if the target has no SnapTrue handler,
			// rather than raising an error.
			target.SendMessage("SnapTrue", SendMessageOptions.DontRequireReceiver);

			//Generate finger
			if (snapFingerPrefab == null) snapFingerPrefab = PoolManager.Pools["GamePool"].prefabs["UI_Finger"];
			snapFingerInstance = PoolManager.Pools["GamePool"].Spawn(
					snapFingerPrefab,
					new Vector3(1.765f, 1.863f, -0.249f),
					Quaternion.Euler(0,0,0)
				);
			// Only on a 4/3 screen are the spawn scale and local position replaced; other ratios
			// keep the spawn position passed above.
			if (gl.screenRatio == "4/3") {
				snapFingerInstance.localScale = new Vector3(0.0019f, 0.0019f, 0.0019f);
				snapFingerInstance.localPosition = new Vector3(14.5f, 1.43f, 0.14f);
			}
			
			// snappingTap is set last, after the finger exists. Until then the snapping flag alone
			// keeps the entry guard closed.
			snappingTap = true;
		}
	}
	
	/// <summary>
	/// Same snap sequence as ProcessKill, with three differences: the guard does not check
	/// barrierMode, the wait is 0.01s, and the player turns toward the target.
	/// </summary>
	IEnumerator ProcessDirectionKill(GameObject target) {
		if (dodgeTime >= dodgeSafeTime && !isSuperCombo && !killMode && !safeMode && !snapping && !snappingTap && !catching && !fall && !fallAlive && !fallDead) {
			
			//SuperCombo Overwrite skill
			if (canMagicRushG) canMagicRushG = false;
			if (thunderKeep) thunderKeep = false;
			if (rushKeep) rushKeep = false;
			rushKeepTime = 0;
			StopCoroutine(func[13]); StartCoroutine(func[13]);
			StopCoroutine(func[4]); StopCoroutine(func[0]); StopCoroutine(func[1]); StopCoroutine(func[2]); StopCoroutine(func[3]);
			StopCoroutine("Combo01Plus");
			StopCoroutine("Combo02Plus"); StopCoroutine("Combo02Plus02");
			StopCoroutine("RushAttack"); StopCoroutine("ChargeAttack"); StopCoroutine("ChargeAttack02");
			StopCoroutine("Magic01"); StopCoroutine("StopKeep"); StopCoroutine("Magic01Combo03"); StopCoroutine("Magic02");
			StopCoroutine("Dodge");	StopCoroutine("ComboUp"); StopCoroutine("ComboUp02");
			StopCoroutine("ComboWhirl"); StopCoroutine("WhirlAttack");	StopCoroutine("ComboFall");
			StopCoroutine("MagicRush"); StopCoroutine("MagicRushFire"); StopCoroutine("MagicRushElectric"); StopCoroutine("MagicRushG");
			StopCoroutine("JumpBuffer"); StopCoroutine("ChargeKeep"); StopCoroutine("ComboCharge");
			if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) { PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance); chargeSpinEfxInstance = null; }
			comboFall = false; magicRush = false; floating = false;
			didJump = false; jumping = false;
			
			AudioController.Play("SnapOut");
			snapping = true; snapEnemyObj = target;
			gl.snap = false; gl.snapTime = 0;
			WeaponBack(); putWeaponTime = 5; weaponState = 0;
			thisAnimation.SwapBoneTexture("Hand_b", atlasName,"Elf_Hand_01", atlasName,"Elf_Hand_01_02");
			putTime = 0;
			verticalSpeed = 0;
			
			float floorVal = 0.1981766f;
			var pos = thisTransform.position; pos.y = floorVal; thisTransform.position = pos;
			
			thisAnimation.Stop();
			thisAnimation.Play("Snap");
			
			//killZoom for PC Camera
			killZoom = true;
			cameraCtrl.MaxZoomPos02();
			
			yield return new WaitForSeconds(0.01f);
			
			target.SendMessage("SnapTrue", SendMessageOptions.DontRequireReceiver);
			
			// The player faces the target by x position. A target at exactly the same x counts as
			// on the right, so ScaleR is used.
			if (target.GetComponent<Transform>().position.x >= thisTransform.position.x) ScaleR(); else ScaleL();
			
			//Generate finger
			if (snapFingerPrefab == null) snapFingerPrefab = PoolManager.Pools["GamePool"].prefabs["UI_Finger"];
			snapFingerInstance = PoolManager.Pools["GamePool"].Spawn(
				snapFingerPrefab,
				new Vector3(1.765f, 1.863f, -0.249f),
				Quaternion.Euler(0,0,0)
				);
			if (gl.screenRatio == "4/3") {
				snapFingerInstance.localScale = new Vector3(0.0019f, 0.0019f, 0.0019f);
				snapFingerInstance.localPosition = new Vector3(14.5f, 1.43f, 0.14f);
			}
			
			snappingTap = true;
		}
	}
	
	
	IEnumerator ProcessCatch(GameObject target) {
		// Unlike the snap entries, this guard ignores the fall flags but does check barrierMode.
		// It sets catching rather than snapping.
		if (dodgeTime >= dodgeSafeTime && !isSuperCombo && !killMode && !safeMode && !snapping && !snappingTap && !catching && !barrierMode) {
			
			//SuperCombo Overwrite skill
			if (canMagicRushG) canMagicRushG = false;
			if (thunderKeep) thunderKeep = false; 	
			if (rushKeep) rushKeep = false;
			rushKeepTime = 0;
			StopCoroutine(func[13]); StartCoroutine(func[13]);
			StopCoroutine(func[4]); StopCoroutine(func[0]); StopCoroutine(func[1]); StopCoroutine(func[2]); StopCoroutine(func[3]);
			StopCoroutine("Combo01Plus");
			StopCoroutine("Combo02Plus"); StopCoroutine("Combo02Plus02");
			StopCoroutine("RushAttack"); StopCoroutine("ChargeAttack"); StopCoroutine("ChargeAttack02");
			StopCoroutine("Magic01"); StopCoroutine("StopKeep"); StopCoroutine("Magic01Combo03"); StopCoroutine("Magic02");
			StopCoroutine("Dodge");	StopCoroutine("ComboUp"); StopCoroutine("ComboUp02");
			StopCoroutine("ComboWhirl"); StopCoroutine("WhirlAttack");	StopCoroutine("ComboFall");
			StopCoroutine("MagicRush"); StopCoroutine("MagicRushFire"); StopCoroutine("MagicRushElectric"); StopCoroutine("MagicRushG");
			StopCoroutine("JumpBuffer"); StopCoroutine("ChargeKeep"); StopCoroutine("ComboCharge");
			if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) { PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance); chargeSpinEfxInstance = null; }
			comboFall = false; magicRush = false; floating = false;
			didJump = false; jumping = false;

			AudioController.Play("Hit", 0.6f, 0, 0);
			WeaponBack(); putWeaponTime = 5; weaponState = 0;
			thisAnimation.SwapBoneTexture("Hand_b", atlasName,"Elf_Hand_01", atlasName,"Elf_Hand_01_02");
			putTime = 0;
			// Layer 14 is also used by ProcessKill01 during its kill; that routine restores layer
			// 10 at its end, while this one leaves catching and the layer as set.
			catching = true; this.gameObject.layer = 14;
			thisAnimation.Stop();
			thisAnimation.Play("Cought");
			// Throw is sent before the wait, so the target reacts while Cought plays; after 0.25s
			// the pose switches to Cought02.
			target.SendMessage("Throw", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.25f);
			thisAnimation.Stop("Cought");
			thisAnimation.Play("Cought02");
		}
	}
	
	IEnumerator ProcessKill01(Transform t) {
		
		//Cancel Skill
		Cancel();
		KillShock(); KillTrophy();
		
		safeMode = true; killMode = true; this.gameObject.layer = 14;
		
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		// The sign of the animation scale gives the facing. The player is kept at least 0.2 inside
		// the boundary, so the enemy placed 0.16 ahead stays in bounds. For example, with
		// boundaryRight at 5 and the player at 4.9, the player moves to 4.8 and the enemy to 4.96.
		if (thisAnimTrans.localScale.x > 0) {
			if (thisTransform.position.x >= boundaryRight.position.x - 0.2f) { var pos = thisTransform.position; pos.x = boundaryRight.position.x-0.2f; thisTransform.position = pos; }
			t.position = thisTransform.position + new Vector3(0.16f, 0, 0);
		} else {
			if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f) {var pos = thisTransform.position; pos.x = boundaryLeft.position.x+0.2f; thisTransform.position = pos; }
			t.position = thisTransform.position + new Vector3(-0.16f, 0, 0);
		}
		
		thisAnimation.Play("Catch");
		
		//killZoom
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds(0.3f);
		
		//Hold Enemy
		t.position = new Vector3(t.position.x, t.position.y, t.position.z+0.005f);
		
		thisAnimation.Stop("Catch"); thisAnimation.Play("ComboQuickR");
		WeaponHand(); weaponState = 1; putWeaponTime = 5; putTime = 0;
		
		yield return new WaitForSeconds(0.11f);
		
		//anima movie
		t.SendMessage("HideHpBar", SendMessageOptions.DontRequireReceiver);
		thisAnimation.Play("Kill01");
		// Started by name so it can later be stopped with the string form of StopCoroutine.
		StartCoroutine("Kill01Cast", t);
		yield return new WaitForSeconds(1.5f);
		
		//to QuickR
		thisAnimation.Stop("Kill01");
		StartCoroutine("ComboUp02");	
		yield return new WaitForSeconds(0.12f);
		
		//Lift
		t.SendMessage("ProcessHpKillDead", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Bleed2");
		Shake();
		yield return new WaitForSeconds(0.42f);
		
		//behead
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);

		Shake();
		// Random.value lies in [0,1], so slow motion starts on roughly half of the kills.
		var f = Random.value;
		if (f > 0.5f) StartCoroutine(SlowMotionTest());
		// The zoom is released before the last wait, so the camera returns while the player is
		// still locked.
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
		
		yield return new WaitForSeconds(0.42f);
		
		// The total time before the flags and layer 10 are restored is 0.3+0.11+1.5+0.12+0.42+0.42
		// = 2.87s.
		safeMode = false;
		killMode = false; this.gameObject.layer = 10;
	}
	
	// Catch Again >>
	IEnumerator ProcessKill01Again(Transform t) {
		
		// Touches none of the mode flags or the layer; it only moves the target and sends hits.
		yield return new WaitForSeconds(0.1f);
		
		// Hp Negative
		if (thisAnimTrans.localScale.x > 0) { var pos = t.position; pos.x += 0.07f; t.position = pos; }
		else { var pos = t.position; pos.x -= 0.07f; t.position = pos; }
		// Ten ProcessHpKill hits follow, each with swish and stab sounds, a Kill01Cast02 call and
		// a shake. Most gaps are 0.15s, but the seventh-to-eighth gap is 0.1s, so the run lasts
		// 0.1 + 8×0.15 + 0.1 = 1.4s.
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.1f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
		
		yield return new WaitForSeconds(0.15f);
		
		// Hp Negative
		t.SendMessage("ProcessHpKill", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Swish");
		AudioController.Play("Stab");
		Kill01Cast02();
		Shake();
	}
}
