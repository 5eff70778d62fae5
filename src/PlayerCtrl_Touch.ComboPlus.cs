/*
 * Adds extra melee combo moves for the touch-controlled player, written mostly as Unity coroutines
 * that pace an attack with timed waits. Each entry point clears the auto-combo flags and the
 * attack timer, recomputes attack power, stops other attack coroutines, and forces the weapon into
 * the hand before it plays its animation. A strike sweeps a sphere cast from behind the player
 * toward the facing side, then sends flip, damage and stage messages to each collider it returns,
 * grants orbs, and grants experience below the level cap. The shared fields hits, hit and hitFloat
 * are overwritten by every sweep, so only the newest cast's results remain. ComboWhirl and
 * Combo02Plus hand their repeated sweeps to WhirlAttack and RushAttack, which space the cast
 * methods 0.12 s apart.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
	/// <summary>
	/// Two-strike combo that takes 0.96 s in total: 0.12 s to the first sweep, 0.42 s to the
	/// second, and 0.42 s to the idle animation. The first strike deals 1.3x atkPower and the
	/// second 1.5x, so an atkPower of 10 sends 13 and then 15 to each collider hit. On the ground
	/// the damage goes out as ProcessHpFall and in the air as ProcessHpAir. The second strike also
	/// adds the ground-hit sound, smash smoke and a stronger camera shake.
	/// </summary>
	public virtual IEnumerator ComboUp02()
	{
		// Leaves canHitBonus true whatever its earlier value was.
		if(canHitBonus == false) {
			canHitBonus = true;
		}
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		// Restarts the attack timer so this move counts as a fresh attack.
		atkCurTime = 0;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
		//Arraying the coroutine
		StopCoroutine(func[0]);
		// StopCoroutine with a string only stops coroutines that were started with that same
		// string, so these names must match how the other moves are launched.
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		StopCoroutine("Combo01Plus");
		StopCoroutine("Combo02Plus");
		StopCoroutine("Combo02Plus02");
		StopCoroutine("ComboUp");
		StopCoroutine ("RushAttack");
		StopCoroutine ("ChargeAttack");
		StopCoroutine ("ChargeAttack02");
		StopCoroutine ("Magic01");
		StopCoroutine ("StopKeep");
		StopCoroutine ("Magic01Combo03");
		StopCoroutine ("Magic02");
		StopCoroutine ("Dodge");
		StopCoroutine("PutWeapon");
		// PutWeapon is stopped and putTime zeroed so the sheathing sequence cannot play during the
		// strike.
		putTime = 0.0f;
		thisAnimation.Stop ("PutWeapon");
		// A sheathed weapon (state 0) is drawn before weaponState is forced to 1, and WeaponHand
		// runs again after the hand bone texture is restored.
		if(weaponState == 0) {
			WeaponHand ();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		thisAnimation.Play("ComboUp02_Trail");
		// Delays the first hit by 0.12 s so it lands with the swing in the ComboUp02_Trail
		// animation.
		yield return new WaitForSeconds(0.12f);
		AudioController.Play("Swish");
		// Any nonzero skill11Lv adds the MagicSword effect to the swing.
		if(skill11Lv != 0) {
			MagicSword();
		}
		var sfx = UnityEngine.Random.value;
		// Run smoke and the RunWater message are only sent while grounded, and only if their flags
		// allow it.
		if (isGround == true) {			
			if (canRunSmoke == true) {
				StartCoroutine(RunSmoke());
			}
			if (canRunWater == true) {
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Positive x scale casts right from an origin atkPointX behind the player, otherwise left
		// from atkPointX on the other side, so the sweep also covers colliders overlapping the
		// player. With position x 5 and atkPointX 0.3, a right-facing cast starts at x 4.7 and
		// travels atkDist.
		if (thisAnimTrans.localScale.x > 0) {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.14f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
		} 
		else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.14f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		if(isGround == true) { //Only functioning on Ground
		for(int i = 0; i < hits.Length; i++) {
			hit = hits[i];
			// Index 0 is whichever collider the physics query returned first; it shakes the screen
			// and zooms the camera unless it is on layer 15.
			if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
			}
				// The two checks split every scale value, so each target receives exactly one of
				// FlipL or FlipR, chosen from the player's facing.
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// The same scaled value goes to both the damage message and StageAtk.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				// Experience is only granted for colliders outside layers 15 and 28, and only
				// while playerLevel is below limitLevel. Orbs are granted for every hit.
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		// The airborne loop matches the grounded one except that damage is sent as ProcessHpAir.
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		// The second strike comes 0.42 s after the first sweep.
		yield return new WaitForSeconds(0.42f);
		AudioController.Play("Swish");
		AudioController.Play("HitGround");
		FallSmashSmoke();
		if(skill11Lv != 0) {
			MagicSword02();
		}
		cameraCtrl.Shake02_2();
		sfx = UnityEngine.Random.value;
			if (isGround == true) {			
				if (canRunSmoke == true) {
					StartCoroutine(RunSmoke());
				}
				if (canRunWater == true) {
					gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
				}
			}
			// A fresh sweep replaces hits, so targets from the first strike are only hit again if
			// they are still in range.
			if (thisAnimTrans.localScale.x > 0) {
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.14f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			} 
			else {
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.14f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			}
			if(isGround == true) { //Only functioning on Ground
				for(int i = 0; i < hits.Length; i++) {
					hit = hits[i];
					if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x > 0) {
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					if(thisAnimTrans.localScale.x <= 0) {
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}
					// The second strike deals 1.5x, so an atkPower of 10 sends 15.
					hit.collider.SendMessage("ProcessHpFall", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
					IncreaseOrb();
					if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
						IncreaseExp();
					}
				}
			}
			if(isGround == false) { //Only functioning on Air
				for(int i = 0; i < hits.Length; i++) {
					hit = hits[i];
					if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
						Shake();
						cameraCtrl.Zoom();
					}
					if(thisAnimTrans.localScale.x > 0) {
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					}
					if(thisAnimTrans.localScale.x <= 0) {
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					}
					hit.collider.SendMessage("ProcessHpAir", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
					IncreaseOrb();
					if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
						IncreaseExp();
					}
				}
			}
		putTime = 0.0f;
		yield return new WaitForSeconds(0.42f);
		// Plays the return-to-idle clip once the last 0.42 s wait ends.
		thisAnimation.Play("Combo01toIdle");
	}

	/// <summary>
	/// Starts the whirl move without waiting. The damage comes from the WhirlAttack coroutine
	/// launched at the end, and this method returns at once. Unlike ComboUp02, it does not stop
	/// Dodge or ComboUp.
	/// </summary>
	public virtual void ComboWhirl()
	{
		// Stopping before starting keeps only one Floating coroutine running and restarts it from
		// the beginning.
		StopCoroutine("Floating");
		StartCoroutine("Floating");
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
		//Arraying the coroutine
		StopCoroutine(func[0]);
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		StopCoroutine("Combo01Plus");
		StopCoroutine("Combo02Plus");
		StopCoroutine("Combo02Plus02");
		StopCoroutine ("RushAttack");
		StopCoroutine ("ChargeAttack");
		StopCoroutine ("ChargeAttack02");
		StopCoroutine ("Magic01");
		StopCoroutine ("StopKeep");
		StopCoroutine ("Magic01Combo03");
		StopCoroutine ("Magic02");
		StopCoroutine("PutWeapon");
		putTime = 0.0f;
		thisAnimation.Stop ("PutWeapon");
		if(weaponState == 0) {
			WeaponHand ();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		AudioController.Play("SwishWhirl");
		thisAnimation.Play("ComboWhirl");
		// Started by name, so the StopCoroutine("WhirlAttack") calls made elsewhere with that
		// string can stop it.
		StartCoroutine("WhirlAttack");
	}

	/// <summary>
	/// Starts Combo01 and, 0.15 s later, cuts it off in favour of the Combo02Plus animation. It
	/// then makes one sweep at full atkPower after 0.3 s and returns to idle after another 0.33 s,
	/// 0.78 s in total. Grounded hits are sent as ProcessHp here, not ProcessHpFall.
	/// </summary>
	public virtual IEnumerator Combo01Plus()
	{
		// Combo01 is launched by name so the StopCoroutine("Combo01") after the delay can end it.
		StartCoroutine("Combo01");
		//Delay before activating the ComboPlus combo.
		yield return new WaitForSeconds(0.15f);
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		SetAtkPower();
		// The resets happen after the delay, so the Combo01 opening runs with the state it set up.
		thisAnimation.RestoreBoneTexture("Head");
		//Arraying the coroutine
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine ("Magic01Combo03_2");
		StopCoroutine ("Dodge");
		StopCoroutine("PutWeapon");
		putTime = 0.0f;
		thisAnimation.Stop ("PutWeapon");
		if(weaponState == 0) {
			WeaponHand ();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		thisAnimation.Play("Combo02Plus");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("Swish");
		if(skill11Lv != 0) {
			MagicSword();
		}
		if (isGround == true) {			
			if (canRunSmoke == true) {
				StartCoroutine(RunSmoke());
			}
			if (canRunWater == true) {
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (thisAnimTrans.localScale.x > 0) {
			// The cast origin sits 0.08 above the player, lower than the 0.14 used by ComboUp02.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
		} 
		else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		if(isGround == true) { //Only functioning on Ground
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// Full atkPower, with no multiplier, for this single strike.
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		putTime = 0.0f;
		yield return new WaitForSeconds(0.33f);
		// The clip is stopped before the idle clip plays, so the two never blend.
		thisAnimation.Stop ("Combo02Plus");
		thisAnimation.Play("Combo01toIdle");
	}
	
	/// <summary>
	/// Rush move that does no sweep of its own. It swaps the Combo02Plus clip for Combo05r, waits
	/// 0.16 s, plays Combo05 and starts RushAttack, which deals all the damage. It then waits the
	/// full length of the Combo05 clip before returning to idle.
	/// </summary>
	public virtual IEnumerator Combo02Plus()
	{
		AtkFlip();
		// Stopping Combo02Plus first keeps that clip from blending into Combo05r when this move
		// follows Combo02Plus02 or Combo01Plus.
		thisAnimation.Stop ("Combo02Plus");
		thisAnimation.Play ("Combo05r");
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
		//Arraying the coroutine
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		// Also stops the other Plus combos, so this move overrides them mid-swing.
		StopCoroutine("Combo01Plus");
		StopCoroutine("Combo02Plus02");
		StopCoroutine ("Magic01Combo03_2");
		StopCoroutine ("JumpBuffer");
		StopCoroutine("PutWeapon");
		putTime = 0.0f;
		thisAnimation.Stop ("PutWeapon");
		if(weaponState == 0) {
			WeaponHand ();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		yield return new WaitForSeconds(0.16f);
		AudioController.Play("SwishWhirl");
		if(skill11Lv != 0) {
			MagicSword();
		}
		thisAnimation.Play("Combo05");
		// RushAttack is started by name, so the string-based StopCoroutine("RushAttack") calls
		// elsewhere can end it.
		StartCoroutine ("RushAttack");
		if (isGround == true) {			
			if (canRunSmoke == true) {
				StartCoroutine(RunSmoke());
			}
			if (canRunWater == true) {
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		putTime = 0.0f;
		// The wait uses the clip's own length, so the timing follows the animation asset rather
		// than a fixed number.
		yield return new WaitForSeconds (thisAnimation ["Combo05"].length);
		thisAnimation.Play ("Combo02toIdle");
	}
	
	/// <summary>
	/// Same strike as Combo01Plus without the Combo01 opening: the Combo02Plus clip plays at once,
	/// a full-power sweep follows 0.3 s later, and the idle clip comes after another 0.33 s. It
	/// also cancels Dodge and JumpBuffer.
	/// </summary>
	public virtual IEnumerator Combo02Plus02()
	{
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
		//Arraying the coroutine
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		// This stop list does not include Combo01Plus, so a running Combo01Plus is not ended here.
		StopCoroutine ("Magic01Combo03_2");
		StopCoroutine ("Dodge");
		StopCoroutine ("JumpBuffer");
		StopCoroutine("PutWeapon");
		putTime = 0.0f;
		thisAnimation.Stop ("PutWeapon");
		if(weaponState == 0) {
			WeaponHand ();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		thisAnimation.Play("Combo02Plus");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("Swish");
		if(skill11Lv != 0) {
			MagicSword();
		}
		if (isGround == true) {			
			if (canRunSmoke == true) {
				StartCoroutine(RunSmoke());
			}
			if (canRunWater == true) {
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (thisAnimTrans.localScale.x > 0) {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
		} 
		else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		if(isGround == true) { //Only functioning on Ground
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// Grounded targets get ProcessHp at full atkPower. In the air the same value goes
				// out as ProcessHpAir.
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		putTime = 0.0f;
		yield return new WaitForSeconds(0.33f);
		thisAnimation.Stop ("Combo02Plus");
		thisAnimation.Play("Combo01toIdle");
	}

	//rush is for performing with combo02plus
	public virtual IEnumerator RushAttack()
	{
		// Four sweeps 0.12 s apart, 0.36 s in total: three RushCast at 0.8x, then RushCastFall at
		// 1x. With atkPower 10, a target caught by every sweep receives 8, 8, 8 and 10.
		RushCast();
		yield return new WaitForSeconds(0.12f);
		RushCast();
		yield return new WaitForSeconds(0.12f);
		RushCast();
		yield return new WaitForSeconds(0.12f);
		RushCastFall();
	}
	
	//whirl is for performing with combo whirl
	public virtual IEnumerator WhirlAttack()
	{
		// Four sweeps 0.12 s apart: three WhirlCast calls followed by WhirlCastFall.
		WhirlCast();
		yield return new WaitForSeconds(0.12f);
		WhirlCast();
		yield return new WaitForSeconds(0.12f);
		WhirlCast();
		yield return new WaitForSeconds(0.12f);
		WhirlCastFall();
	}

	/// <summary>
	/// One rush sweep at 0.8x atkPower. It uses the same origin and direction rules as the combo
	/// strikes, with a 0.08 vertical offset. The value is computed when the sweep runs, so a change
	/// to atkPower between sweeps is picked up.
	/// </summary>
	public virtual void RushCast()
	{
		if (thisAnimTrans.localScale.x > 0) {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			// SphereCast along the same path writes the first collider it meets into the field
			// hitFloat. Its bool result has no effect here.
			if (Physics.SphereCast(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value)) {
			}
			
		} else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value)) {
			}
		}
		if(isGround == true) { //Only functioning on Ground
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// An atkPower of 10 sends 8 to both ProcessHp and StageAtk.
				hit.collider.SendMessage("ProcessHp", atkPower * 0.8f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 0.8f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower * 0.8f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 0.8f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
	}
	
	/// <summary>
	/// Closing rush sweep at full atkPower. Grounded targets get ProcessHpFall instead of
	/// ProcessHp, and afterwards canHitBonus is set to true.
	/// </summary>
	public virtual void RushCastFall()
	{
		if (thisAnimTrans.localScale.x > 0) {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value)) {
			}
			
		} else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value)) {
			}
		}
		if(isGround == true) { //Only functioning on Ground
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// ProcessHpFall for grounded targets on this closing strike, while airborne
				// targets still get ProcessHpAir.
				hit.collider.SendMessage("ProcessHpFall", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		// Runs after both loops, so canHitBonus ends up true even when the sweep hit nothing.
		if(canHitBonus == false) {
			canHitBonus = true;
		}
	}

	/// <summary>
	/// One whirl sweep that deals a third of atkPower to each collider. With atkPower 12, each of
	/// the three WhirlCast passes sends 4, for 12 in total across them. It uses the same origin,
	/// direction and message rules as RushCast.
	/// </summary>
	public virtual void WhirlCast()
	{
		// Splitting the power into thirds keeps the three repeated whirl hits from each dealing
		// full damage.
		var thisAtkPower = atkPower/3;
		if (thisAnimTrans.localScale.x > 0) {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(-atkPointX,0.08f,0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value)) {
			}
			
		} else {
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX,0.08f,0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value)) {
			}
		}
		if(isGround == true) { //Only functioning on Ground
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// Grounded targets receive ProcessHp and airborne ones ProcessHpAir, both carrying
				// the reduced thisAtkPower.
				hit.collider.SendMessage("ProcessHp", thisAtkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", thisAtkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
		if(isGround == false) { //Only functioning on Air
			for(int i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15) { //First hit will be shaking and zooming
					Shake();
					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0) {
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				if(thisAnimTrans.localScale.x <= 0) {
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", thisAtkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", thisAtkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
					IncreaseExp();
				}
			}
		}
	}

}
