/*
 * Handles hits on the player. Most ProcessHp variants first check whether the player can be hurt
 * right now, then cancel the running attack, magic, dodge, jump and charge coroutines, clear the
 * related flags, play hit sounds and subtract damage from hL.hp. The hp left over picks the
 * reaction: a coroutine for surviving hits (func[14], ApplyDamageR or ApplyDamageFall) while hp
 * stays above zero, or a death coroutine plus SlowMotionDead once hp is zero or below. The L
 * variants call ScaleL with a positive fallX, and the R variants call ScaleR with a negative
 * fallX. The Dragon and Fist variants, together with RideFall and the rideFlip flag set by
 * RideFlip, also end dragonMode or fistMode before the fall.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class PlayerCtrl_Touch : MonoBehaviour 
{
	/// <summary>
	/// Hit from the right: every branch uses ScaleR with a negative fallX. Unlike the Cutter and
	/// Once variants, surviving hits split on isGround, calling ApplyDamageR on the ground and
	/// restarting func[14] in the air.
	/// </summary>
	public virtual void ProcessHpR (int damage) {
		// The whole hit is ignored, with no hp lost, while dodgeTime is below dodgeSafeTime (for
		// example 0.1 against 0.3), during super combo, kill, safe, catching or barrier modes,
		// when movePad.canMove is false, or while either MagicRush animation plays.
		if (((((((((!(dodgeTime < dodgeSafeTime) && !isSuperCombo) && !killMode) && !safeMode) && !catching) && !barrierMode) && movePad.canMove) && !thisAnimation.IsPlaying("MagicRush")) && !thisAnimation.IsPlaying("MagicRushBuffer"))) {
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
			// func holds coroutine method names, since StartCoroutine is also called with a name
			// plus an argument. Stopping before starting restarts func[13] from its first step, so
			// repeated hits never leave two copies running.
			StopCoroutine(func[13]);
			StartCoroutine(func[13]);
			// Coroutines are stopped by name, so any coroutine left off this list keeps running
			// through the hit reaction. The same list is repeated in the other variants.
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
			// The pooled effect is despawned only when it exists and is active. The reference is
			// then nulled, so the next hit skips this step.
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			// Damage is subtracted only while hp is positive, so hp sinks no further once it is at
			// or below zero. With hp 3 and damage 5, hp becomes -2. A later hit leaves it at -2
			// but still reaches the death branch below.
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			// This is checked again after subtracting, so a hit taking hp from 4 to 0 with damage
			// 4 goes to the death branch, not the surviving one.
			if ((hL.hp > 0)) {
				if (isGround) {
					ApplyDamageR(damage);
				}
				if (!isGround) {
					StopCoroutine(func[14]);
					StartCoroutine(func[14], damage);
					fallX = -fallSpeedx;
					ScaleR();
				}
			}
			// Both reaction coroutines are stopped before func[15] starts, and SlowMotionDead is
			// restarted. This runs whenever the guard passes with hp at or below zero, including
			// hits after hp has already reached zero.
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine(func[14]);
				StopCoroutine(func[15]);
				StartCoroutine(func[15], damage);
				fallX = -fallSpeedx;
				ScaleR();
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Hit while riding the dragon. There is no guard, so every call cancels actions and subtracts
	/// damage while hp is positive. Surviving hits call hL.ProgressHp02 and DamageText, and may
	/// throw the player off.
	/// </summary>
	public virtual void ProcessHpDragon (int damage) {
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
		if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
			chargeSpinEfxInstance = null;
		}
		comboFall = false;
		magicRush = false;
		floating = false;
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		if ((hL.hp > 0)) {
			hL.hp = (hL.hp - damage);
		}
		if ((hL.hp > 0)) {
			hL.ProgressHp02();
			// Random.value lies in [0, 1], so gl.EnemyLaugh runs only for rolls above 0.5, about
			// half of surviving hits.
			var laughRoll = UnityEngine.Random.value;
			if (!(laughRoll <= 0.5f)) {
				gl.EnemyLaugh();
			}
			DamageText(damage);
			// The three autoCombo flags are cleared on every surviving hit, whether or not a
			// dismount follows.
			autoCombo = false;
			autoComboUp = false;
			autoComboDown = false;
			// A dismount needs a roll above 0.8, roughly one surviving hit in five, and dragonMode
			// still set. A roll of 0.85 throws the player off; a roll of exactly 0.8 does not.
			var dismountRoll = UnityEngine.Random.value;
			if (!(dismountRoll <= 0.8f)) {
				// Dismount sends CtrlFalse to the dragon, re-enables the character mesh, spawns
				// its shadow, switches to layer 10 and starts func[14]. rideFlip picks the side:
				// ScaleL with a positive fallX when true, ScaleR with a negative fallX otherwise.
				if (dragonMode) {
					dragonTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
					dragonMode = false;
					gameObject.layer = 10;
					((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
					gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
					StopCoroutine(func[14]);
					StopCoroutine(func[15]);
					StartCoroutine(func[14], damage);
					if (rideFlip) {
						ScaleL();
						fallX = fallSpeedx;
					} else {
						ScaleR();
						fallX = -fallSpeedx;
					}
				}
			}
		}
		// Death is handled only while dragonMode is set; the dragon also receives Dead. If
		// dragonMode is already false, reaching zero here only lowers hp and starts no death
		// reaction.
		if ((hL.hp <= 0)) {
			if (dragonMode) {
				dragonTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
				dragonTrans.gameObject.SendMessage("Dead", SendMessageOptions.DontRequireReceiver);
				dragonMode = false;
				((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
				gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
				gameObject.layer = 14;
				StopCoroutine(func[14]);
				StopCoroutine(func[15]);
				StartCoroutine(func[15], damage);
				if (rideFlip) {
					ScaleL();
					fallX = fallSpeedx;
				} else {
					ScaleR();
					fallX = -fallSpeedx;
				}
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Forced dismount that leaves hp unchanged and acts only while hp is positive. It repeats the
	/// dismount steps of ProcessHpDragon for the dragon, then for the fist. If both modes are set,
	/// both blocks run, and the second stop-and-start of func[14] restarts the first.
	/// </summary>
	public virtual void RideFall (int damage) {
		if ((dragonMode && (hL.hp > 0))) {
			dragonTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
			dragonMode = false;
			gameObject.layer = 10;
			((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
			gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
			StopCoroutine(func[14]);
			StopCoroutine(func[15]);
			StartCoroutine(func[14], damage);
			if (rideFlip) {
				ScaleL();
				fallX = fallSpeedx;
			} else {
				ScaleR();
				fallX = -fallSpeedx;
			}
		}
		if ((fistMode && (hL.hp > 0))) {
			fistTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
			fistMode = false;
			gameObject.layer = 10;
			((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
			gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
			StopCoroutine(func[14]);
			StopCoroutine(func[15]);
			StartCoroutine(func[14], damage);
			if (rideFlip) {
				ScaleL();
				fallX = fallSpeedx;
			} else {
				ScaleR();
				fallX = -fallSpeedx;
			}
		}
	}

	/// <summary>
	/// Stores the side flag that every dismount and ridden-death branch in this class reads to
	/// choose between ScaleL with a positive fallX and ScaleR with a negative fallX.
	/// </summary>
	public virtual void RideFlip (bool b) {
		rideFlip = b;
	}

	/// <summary>
	/// Same flow as ProcessHpDragon for the fist ride: no guard, damage applied while hp is
	/// positive, and CtrlFalse plus Dead sent to fistTrans on death.
	/// </summary>
	public virtual void ProcessHpFist (int damage) {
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
		if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
			chargeSpinEfxInstance = null;
		}
		comboFall = false;
		magicRush = false;
		floating = false;
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		if ((hL.hp > 0)) {
			hL.hp = (hL.hp - damage);
		}
		if ((hL.hp > 0)) {
			hL.ProgressHp02();
			var laughRoll = UnityEngine.Random.value;
			if (!(laughRoll <= 0.5f)) {
				gl.EnemyLaugh();
			}
			DamageText(damage);
			autoCombo = false;
			autoComboUp = false;
			autoComboDown = false;
			var dismountRoll = UnityEngine.Random.value;
			// The throw-off chance is lower than on the dragon: only rolls above 0.9, about one
			// surviving hit in ten.
			if (!(dismountRoll <= 0.9f)) {
				if (fistMode) {
					fistTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
					fistMode = false;
					gameObject.layer = 10;
					((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
					gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
					StopCoroutine(func[14]);
					StopCoroutine(func[15]);
					StartCoroutine(func[14], damage);
					if (rideFlip) {
						ScaleL();
						fallX = fallSpeedx;
					} else {
						ScaleR();
						fallX = -fallSpeedx;
					}
				}
			}
		}
		// As with the dragon, the death reaction runs only while fistMode is still set.
		if ((hL.hp <= 0)) {
			if (fistMode) {
				fistTrans.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
				fistTrans.gameObject.SendMessage("Dead", SendMessageOptions.DontRequireReceiver);
				fistMode = false;
				((SkinnedMeshRenderer) characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
				gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
				gameObject.layer = 14;
				StopCoroutine(func[14]);
				StopCoroutine(func[15]);
				StartCoroutine(func[15], damage);
				if (rideFlip) {
					ScaleL();
					fallX = fallSpeedx;
				} else {
					ScaleR();
					fallX = -fallSpeedx;
				}
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Holds hurtLimit true for 0.2 seconds of scaled time and then clears it. Starting it again
	/// while one copy is waiting gives two copies, and the earlier copy clears the flag first.
	/// </summary>
	public virtual IEnumerator HurtLimit () {
		hurtLimit = true;
		yield return new WaitForSeconds(0.2f);
		hurtLimit = false;
	}

	/// <summary>
	/// Lighter hit with no dodge check, no cancelling and no sound. Damage applies only while hp is
	/// above 5, and then ApplyDamageP runs.
	/// </summary>
	public virtual void ProcessHpP (int damage) {
		if (!isSuperCombo && !killMode && !safeMode && !catching && !barrierMode && movePad.canMove && !thisAnimation.IsPlaying("MagicRush") && !thisAnimation.IsPlaying("MagicRushBuffer") && (hL.hp > 5)) {
			// hp is not floored here: hp 6 with damage 10 becomes -4. Because the guard needs hp
			// above 5, later calls then do nothing.
			hL.hp = (hL.hp - damage);
			ApplyDamageP(damage);
		}
	}

	/// <summary>
	/// Hit from the left with a camera shake. Both ground and air restart ApplyDamageFall by name
	/// and face the player with ScaleL and a positive fallX.
	/// </summary>
	public virtual void ProcessHpCutterL (int damage) {
		if (((((((((!(dodgeTime < dodgeSafeTime) && !isSuperCombo) && !killMode) && !safeMode) && !catching) && !barrierMode) && movePad.canMove) && !thisAnimation.IsPlaying("MagicRush")) && !thisAnimation.IsPlaying("MagicRushBuffer"))) {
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
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			// The shake sits inside the guard, so ignored hits do not shake the camera.
			cameraCtrl.Shake04();
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			if ((hL.hp > 0)) {
				if (isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					ScaleL();
					fallX = fallSpeedx;
				}
				if (!isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					ScaleL();
					fallX = fallSpeedx;
				}
			}
			// Both ApplyDamageFall and ApplyDamageFallDead are stopped by name before the dead
			// variant restarts, so a pending surviving reaction cannot run alongside it.
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StartCoroutine("ApplyDamageFallDead", damage);
				ScaleL();
				fallX = fallSpeedx;
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Mirror of ProcessHpCutterL: every branch uses ScaleR with a negative fallX.
	/// </summary>
	public virtual void ProcessHpCutterR (int damage) {
		if (((((((((!(dodgeTime < dodgeSafeTime) && !isSuperCombo) && !killMode) && !safeMode) && !catching) && !barrierMode) && movePad.canMove) && !thisAnimation.IsPlaying("MagicRush")) && !thisAnimation.IsPlaying("MagicRushBuffer"))) {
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
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			cameraCtrl.Shake04();
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			if ((hL.hp > 0)) {
				if (isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					ScaleR();
					fallX = -fallSpeedx;
				}
				if (!isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					ScaleR();
					fallX = -fallSpeedx;
				}
			}
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StartCoroutine("ApplyDamageFallDead", damage);
				ScaleR();
				fallX = -fallSpeedx;
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Hit from the left that cannot stack: the guard also refuses it while any of fall, fallAlive
	/// or fallDead is set, so it takes no hp from a player who is already falling.
	/// </summary>
	public virtual void ProcessHpOnceL (int damage) {
		if (!(dodgeTime < dodgeSafeTime) && !isSuperCombo && !killMode && !safeMode && !catching && !barrierMode && movePad.canMove && !thisAnimation.IsPlaying("MagicRush") && !thisAnimation.IsPlaying("MagicRushBuffer") && !fall && !fallAlive && !fallDead) {
			// The shake comes first, but only after the guard passes.
			cameraCtrl.Shake04();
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
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			if ((hL.hp > 0)) {
				if (isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					fallX = fallSpeedx;
					ScaleL();
				}
				if (!isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					fallX = fallSpeedx;
					ScaleL();
				}
			}
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StartCoroutine("ApplyDamageFallDead", damage);
				fallX = fallSpeedx;
				ScaleL();
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Mirror of ProcessHpOnceL toward the right: every branch ends with ScaleR and a negative
	/// fallX.
	/// </summary>
	public virtual void ProcessHpOnceR (int damage) {
		if (!(dodgeTime < dodgeSafeTime) && !isSuperCombo && !killMode && !safeMode && !catching && !barrierMode && movePad.canMove && !thisAnimation.IsPlaying("MagicRush") && !thisAnimation.IsPlaying("MagicRushBuffer") && !fall && !fallAlive && !fallDead) {
			cameraCtrl.Shake04();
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
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			if ((hL.hp > 0)) {
				if (isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					ScaleR();
					fallX = -fallSpeedx;
				}
				if (!isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					fallX = -fallSpeedx;
					ScaleR();
				}
			}
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StartCoroutine("ApplyDamageFallDead", damage);
				fallX = -fallSpeedx;
				ScaleR();
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

	/// <summary>
	/// Trap hit from the left. The guard has no dodge window and no MagicRush animation check, so
	/// it lands during a dodge or MagicRush. Like the Once variants, it is refused while any fall
	/// flag is set.
	/// </summary>
	public virtual void ProcessHpHardL (int damage) {
		if (!isSuperCombo && !killMode && !safeMode && !catching && !barrierMode && movePad.canMove && !fall && !fallAlive && !fallDead) {
			// TrapHit plays in addition to the Hit and HitFresh sounds played below.
			AudioController.Play("TrapHit");
			cameraCtrl.Shake04();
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
			// Only this variant also stops DodgeLayer, since its guard lets it hit during a dodge.
			StopCoroutine("DodgeLayer");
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
			if ((chargeSpinEfxInstance != null) && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			comboFall = false;
			magicRush = false;
			floating = false;
			didJump = false;
			jumping = false;
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
			if ((hL.hp > 0)) {
				hL.hp = (hL.hp - damage);
			}
			if ((hL.hp > 0)) {
				if (isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					fallX = fallSpeedx;
					ScaleL();
				}
				if (!isGround) {
					StopCoroutine("ApplyDamageFall");
					StartCoroutine("ApplyDamageFall", damage);
					fallX = fallSpeedx;
					ScaleL();
				}
			}
			if ((hL.hp <= 0)) {
				gameObject.layer = 14;
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StartCoroutine("ApplyDamageFallDead", damage);
				fallX = fallSpeedx;
				ScaleL();
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
			}
		}
	}

}
