/*
 * Coroutines for the player's melee combo steps, the held charge attack, sheathing and drawing the
 * weapon, releasing held poses, the charge wind-up and the landing sequence after a jump. The
 * combo steps share a lot of state: the auto-combo flags, atkCurTime, putTime, weaponState and the
 * hits, hit and hitFloat cast fields. Each step stops the other steps by name, so only one runs at
 * a time. StopCoroutine(string) only stops coroutines that were started with a string name, so
 * callers must start these that way. Each step has the same shape: reset the flags, set the attack
 * power, play a ready clip and wait for it, play the strike, sphere-cast in the facing direction,
 * send damage messages to every collider hit, then return to idle on the ground or to Jump02 in
 * the air.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public partial class PlayerCtrl_Touch : MonoBehaviour {
	/// <summary>
	/// Charge time is a base 0.8 seconds plus a bonus for skill03Lv levels 1 to 3; any other level,
	/// such as 0, adds nothing. For example, at level 2 the time is 0.8 + skill03Lv2Time.
	/// ChargeAttack02 runs alongside this coroutine, which only sequences the animations and the
	/// effect.
	/// </summary>
	IEnumerator ChargeAttack01()
	{
		// The base is reassigned on every call, so bonuses from earlier charges never add up.
		comboChargeDurTime = 0.8f;
		if(skill03Lv == 1)
			comboChargeDurTime+= skill03Lv1Time;
		else if(skill03Lv == 2)
			comboChargeDurTime+= skill03Lv2Time;
		else if(skill03Lv == 3)
			comboChargeDurTime+= skill03Lv3Time;
		
		spLogic.FireExpSp();	//expsp burnning
		
		AtkFlip();
		
		// Clearing the auto-combo flags and atkCurTime stops a queued follow-up step from firing
		// on top of the charge.
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		
		// The effect is parented to thisTransform, so it moves with the player; it is raised,
		// pushed back and tilted 35 degrees about X.
		chargeSpinEfxInstance = PoolManager.Pools["PublicPool"].Spawn(chargeSpinEfxPrefab,
		                                                            thisTransform.position + new Vector3(0.0f, 0.1045f, 0.0614f),
		                                                            Quaternion.Euler (35, 0, 0),
		                                                            thisTransform);
		
		// Mirrors the spin effect to match the facing: a positive animation X scale gives +0.09,
		// otherwise -0.09. localScale is read, changed and written back because a Vector3 property
		// returns a copy, so setting .x on it directly would not compile.
		if(thisAnimTrans.localScale.x > 0)
		{
			float chargeSpinScaleX =  0.09f;
			Vector3 chargeSpinScale = chargeSpinEfxInstance.localScale;	//workaround
			chargeSpinScale.x = chargeSpinScaleX;
			chargeSpinEfxInstance.localScale = chargeSpinScale;
		}
		else
		{
			float chargeSpinScaleX =  - 0.09f;
			Vector3 chargeSpinScale = chargeSpinEfxInstance.localScale;	//workaround
			chargeSpinScale.x = chargeSpinScaleX;
			chargeSpinEfxInstance.localScale = chargeSpinScale;
		}
		
		thisAnimation.Play("ComboCharge");
		
		AudioController.Play("SwishWhirl");
		
		// Started by string name so it can later be stopped by name.
		StartCoroutine("ChargeAttack02");		// アタック
		
		// The ComboCharge clip stays on screen for the whole computed charge time, not for its own
		// clip length.
		yield return new WaitForSeconds(comboChargeDurTime);
		
		thisAnimation.Play("ComboChargeBuffer");
		
		yield return new WaitForSeconds(thisAnimation["ComboChargeBuffer"].length);
		
		thisAnimation.Play("Combo01toIdle");
	}
	
	/// <summary>
	/// First combo step. It is the only step that sets canLack and also stops Dodge, so starting it
	/// cancels a dodge in progress.
	/// </summary>
	IEnumerator Combo01()
	{
		AtkFlip();
		
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		canLack = true;
		
		SetAtkPower();
		
		// These stops only take effect on coroutines that were started with a string name.
		StopCoroutine("Dodge");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		
		// Clearing putTime and stopping the PutWeapon clip cancels any sheathe in progress, so the
		// weapon stays drawn for the attack.
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		
		if(isGround)
			thisAnimation.Play(anim[2]);	//WeaponR
		else
			thisAnimation.Play("Combo01rAir");
		
		// The wait always uses the ground wind-up length (Combo01r), even when the air clip
		// played, so both variants share the same timing.
		yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
		
		// weaponState is still 0 here only if the weapon was sheathed, because this step sets it
		// to 1 only after the strike.
		if(weaponState == 0) AudioController.Play("TakeWeapons");
		
		WeaponHand();
		
		if(isGround)
			thisAnimation.Play("Combo01");
		else
			thisAnimation.Play("Combo01Air");
		
		AudioController.Play("Swish");
		
		if(skill11Lv != 0) MagicSword();
		
		// Smoke and water effects are ground-only, so air strikes never trigger them.
		if(isGround)
		{
			if(canRunSmoke) StartCoroutine(RunSmoke());
			if(canRunWater) gameObject.SendMessage ("RunWater",SendMessageOptions.DontRequireReceiver);
		}
		
		// The cast starts atkPointX behind the player and sweeps atkDist toward the facing side.
		// For example, with a positive X scale and atkPointX = 0.1, the origin is x - 0.1 and the
		// sweep moves right. Because of the trailing if/else pairing, a cast runs only on the
		// branch matching isGround.
		if(isGround)
			if(thisAnimTrans.localScale.x > 0)
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			else
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value );
		
		// The air cast starts 0.08 lower than the ground cast and its radius is 0.01 larger. A
		// second SphereCast records the nearest hit in hitFloat, and each time it touches
		// something func[4] is stopped and started again.
		if(!isGround)
			if(thisAnimTrans.localScale.x > 0)
				
			{
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0, 0.005f), atkRange + 0.01f, Vector3.right, atkDist, hitMask.value);
				
				if (Physics.SphereCast(thisTransform.position + new Vector3( -atkPointX, 0, 0.005f), atkRange + 0.01f, Vector3.right, out hitFloat, atkDist, hitMask.value))
				{
					if(!isGround && hitFloat.collider != null)
					{
						StopCoroutine(func[4]);
						StartCoroutine(func[4]);
					}
				}
			}
			else
			{
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3(atkPointX, 0, 0.005f), atkRange + 0.01f, Vector3.left, atkDist, hitMask.value );
				
				if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0, 0.005f), atkRange + 0.01f, Vector3.left, out hitFloat, atkDist, hitMask.value ))
				{
					if(!isGround && hitFloat.collider != null)
					{
						StopCoroutine(func[4]);
						StartCoroutine(func[4]);
					}
				}
			}
		
		// Only the first entry (i == 0) can shake the camera and zoom, and only when its layer is
		// not 15. If the first hit is on layer 15, no shake happens even if later hits are on
		// other layers. An empty hits array skips the loop entirely.
		if(isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				
				// With a positive X scale the target receives FlipL, otherwise FlipR.
				// DontRequireReceiver lets colliders without these handlers pass silently.
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage ("ProcessHp",atkPower,SendMessageOptions.DontRequireReceiver);		//atkPower
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				// Every hit grants an orb. Experience is granted only for layers other than 15 and
				// 28, and only while playerLevel is below limitLevel.
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		
		//air attack
		if(!isGround)
		{
			// Same as the ground loop, except damage goes through ProcessHpAir.
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage ("ProcessHpAir",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		// Marks the weapon as drawn and undoes the hand texture swap made by SheatheWeapon.
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		putTime = 0;
		
		yield return new WaitForSeconds(thisAnimation["Combo01"].length);
		
		// A ground strike returns to idle; an air strike falls back into the Jump02 clip.
		if(isGround) thisAnimation.Play("Combo01toIdle");
		else thisAnimation.Play("Jump02");
	}
	
	/// <summary>
	/// Second step. Unlike Combo01, it does not stop Dodge or touch canLack. It draws the weapon
	/// and sets weaponState before the wind-up, so the TakeWeapons sound never plays here.
	/// </summary>
	IEnumerator Combo02()
	{
		AtkFlip();
		
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		
		SetAtkPower();
  
		StopCoroutine("Combo01");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
  
  		if(weaponState == 0) WeaponHand();
	
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		
		if(isGround)
			thisAnimation.Play(anim[4]);	//WeaponR
		else
			thisAnimation.Play("Combo02rAir");
		
		// Waiting 0.01 s less than the clip lets the strike begin just before the wind-up clip
		// ends; the air variant also uses this ground length.
		yield return new WaitForSeconds(thisAnimation["Combo02r"].length-0.01f);
		
		
		WeaponHand();
		
		
		if(isGround)
			thisAnimation.Play(anim[5]);
		else
			thisAnimation.Play("Combo02Air");
		
		AudioController.Play("Swish");
		
		if(skill11Lv != 0) MagicSword();
		
		if(isGround)
		{
			if(canRunSmoke) StartCoroutine(RunSmoke());
			if(canRunWater) gameObject.SendMessage ("RunWater",SendMessageOptions.DontRequireReceiver);
		}
		
		// Ground and air share the same cast origin and radius here; only the hitFloat response
		// depends on isGround.
		if(thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value );
			
			if (Physics.SphereCast(thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value))
			{
				if(!isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value );
			
			if ( Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value ))
			{
				if(!isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		
		if(isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				// Both loops run the same per-hit steps except the damage message: ProcessHp on
				// the ground, ProcessHpAir in the air.
				hit.collider.SendMessage ("ProcessHp",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		//air attack
		if(!isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage ("ProcessHpAir",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		putTime = 0;
		
		yield return new WaitForSeconds(thisAnimation["Combo02"].length);
		
		// A ground finish goes through Combo02toIdle; an air finish goes to Jump02.
		if(isGround)
			thisAnimation.Play("Combo02toIdle");
		else
			thisAnimation.Play("Jump02");
	}
	
	
	/// <summary>
	/// Third step. Its wind-up clip anim[6] plays both on the ground and in the air; only the
	/// strike clip depends on isGround.
	/// </summary>
	IEnumerator Combo03()
	{
		AtkFlip();
		
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		
		SetAtkPower();
		
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		
		if(weaponState == 0) WeaponHand();

		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		thisAnimation.Play(anim[6]);	//WeaponR
		
		// Same early start as Combo02: the strike begins 0.01 s before the Combo03r length has
		// elapsed.
		yield return new WaitForSeconds(thisAnimation["Combo03r"].length - 0.01f);
		
		WeaponHand();
		
		
		if(isGround)
			thisAnimation.Play(anim[7]);
		else
			thisAnimation.Play("Combo03Air");
		
		AudioController.Play("Swish");
		
		if(skill11Lv != 0) MagicSword();
		
		if(isGround)
		{
			if(canRunSmoke) StartCoroutine(RunSmoke());
			if(canRunWater) gameObject.SendMessage ("RunWater",SendMessageOptions.DontRequireReceiver);
		}
		
		if(thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			
			if ( Physics.SphereCast(thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value))
			{
				if(!isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value );
			
			if ( Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value ))
			{
				if(!isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		
		if(isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage ("ProcessHp",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		//air attack
		if(!isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				if(i == 0)
					if(hit.collider.gameObject.layer != 15)
					{
						Shake();
						cameraCtrl.Zoom();
					}
				
				if(thisAnimTrans.localScale.x > 0)
					hit.collider.SendMessage ("FlipL",SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage ("FlipR",SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage ("ProcessHpAir",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		putTime = 0;
		
		yield return new WaitForSeconds(thisAnimation["Combo03"].length);
		
		// The ground finish reuses Combo01toIdle; there is no separate idle transition for this
		// step.
		if(isGround)
			thisAnimation.Play("Combo01toIdle");
		else
			thisAnimation.Play("Jump02");
	}

	// Moved here from PlayerCtrl_Touch.JumpBuffer.cs: repeats of StopKeep (PlayerCtrl_Touch.Update.cs), PutWeapon, TakeWeapon, ShowWeapon (PlayerCtrl_Touch.Update.cs) and ChargeKeep (PlayerCtrl_Touch.Attack.cs).
	public IEnumerator StopKeep(){
		// Releases the held poses. Each check runs in turn, so when both keep clips are playing
		// the second check happens only after the first 0.1 s wait.
		if (thunderKeep) thunderKeep=false;
		if (thisAnimation.IsPlaying("Magic01Keep")) {
			yield return new WaitForSeconds(0.1f);
			thisAnimation.Stop("Magic01Keep");
			thisAnimation.Play("Combo01toIdle");
		}
		// Releasing a held rush also resets rushKeepTime, so the next hold counts from zero.
		if (thisAnimation.IsPlaying("ComboChargeR2")) {
			yield return new WaitForSeconds(0.1f);
			thisAnimation.Stop("ComboChargeR2");
			thisAnimation.Play("Combo01toIdle");
			if (rushKeep) rushKeep=false;
			rushKeepTime=0;
		}
		// The barrier ends only after it has lasted at least barrierMinTime. For example, with a
		// minimum of 0.5 and barrierTime 0.3, the barrier stays on.
		if (barrierMode && barrierTime>=barrierMinTime) {
			barrierTime=0;
			BarrierModeFalse();
		}
	}

	/// <summary>
	/// The weapon moves to the back 0.25 s into the PutWeapon clip. weaponState becomes 0, which
	/// later lets Combo01 play the TakeWeapons sound. The hand texture swap here is undone by
	/// RestoreBoneTexture in the combo steps.
	/// </summary>
	public IEnumerator SheatheWeapon(){
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponBack();
		AudioController.Play("PutWeapons");
		putWeaponTime=5;
		weaponState=0;
		thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
		putTime=0;
	}

	public IEnumerator DrawWeapon(){
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponHand();
		weaponState=1;
		// 1e+10 is far above the 5 set by SheatheWeapon.
		putWeaponTime=1e+10f;
		putTime=0;
	}

	/// <summary>
	/// Only moves the weapon to the hand, after 0.1 s; it changes neither weaponState nor the
	/// timers.
	/// </summary>
	public IEnumerator DrawWeaponDelayed(){
		yield return new WaitForSeconds(0.1f);
		WeaponHand();
	}

	/// <summary>
	/// Cancels Combo01, then after a 0.16 s lead-in switches to the ComboChargeR2 loop that
	/// StopKeep watches for release.
	/// </summary>
	public IEnumerator ChargeRStart(){
		StopCoroutine("Combo01");
		thisAnimation.Play("ComboChargeR");
		yield return new WaitForSeconds(0.16f);
		thisAnimation.Play("ComboChargeR2");
		Shake();
		AudioController.Play("ChargeEFX");
		// The charge effect is taken from the pool named by func[16] and returned to it after 0.44
		// s. The glow comes from PublicPool and is told to take the charge color if it has a
		// handler.
		chargeInstance=PoolManager.Pools[func[16]].Spawn(chargePrefab, thisTransform.position+new Vector3(0, 0.08f, 0), Quaternion.Euler(0, 0, 0));
		PoolManager.Pools[func[16]].Despawn(chargeInstance, 0.44f);
		magicGlowInstance=PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position+new Vector3(0, 0.08f, 0), Quaternion.Euler(35, 0, 0));
		if (magicGlowInstance!=null) magicGlowInstance.SendMessage("ChargeColor", SendMessageOptions.DontRequireReceiver);
		// Clearing the fields only drops the references; the spawned objects stay with their
		// pools.
		chargeInstance=null;
		magicGlowInstance=null;
	}

	// Moved here from PlayerCtrl_Touch.Update.cs: a landing routine of another character controller (its members are declared nowhere); the JumpBuffer built is in PlayerCtrl_Touch.JumpBuffer.cs.
		//★※跳躍慣性流程
		public virtual IEnumerator JumpBuffer ()
		{
				// The whole landing sequence is skipped during comboFall or magicRush.
				if (!comboFall && !magicRush) {
			//如果還沒落到地上 ( 腳色Y軸大於地面高度 ) 的時候，不讓腳色繼續往下掉
						while (thisTransform.position.y > groundHeight) {
								// Each pass pins the player to groundHeight and cancels vertical
								// speed before yielding a frame; isGround becomes true only after
								// that frame.
								verticalSpeed = 0;
								var landPos = thisTransform.position;
								landPos.y = groundHeight;
								thisTransform.position = landPos;
								yield return null;
								isGround = true;
						}
						//----------
			
			//為了不讓player落得奇怪的地方，直接指定成那個地面高度
						
			//鎖住落地彈跳判定
						canJump = false;
						//--------------
			
			//跳躍著地的慣性動畫效果
						if (!dragonMode && !fistMode) {
								// Alternating between the two buffer clips means a landing during
								// the first one switches to the second instead of replaying the
								// same clip.
								if (thisAnimation.IsPlaying ("JumpBuffer01")) {
										CrossComboAnimation ("JumpBuffer02");
								} else {
										CrossComboAnimation ("JumpBuffer01");
								}
						}
						//-----------
			
			//跳躍著地的慣性煙霧效果
						if (isGround) {
								// Landing smoke needs isGround, which the loop above sets; if the
								// loop never ran, isGround must already have been true.
								if (alive) {
										string _name = momName.ToString ();
										// Contains "MomWeaponJump" picks the ground-hit smoke,
										// placed 0.03 below the player; any other name gets the
										// fall smoke, 0.02 below. Both are scaled to 1.1 and
										// despawned after fallSmokeTime.
										if (_name.IndexOf ("MomWeaponJump") != -1) {
												newFallSmoke = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (hitGroundSmokePrefab, thisTransform.position + new Vector3 (0, -0.03f, 0), Quaternion.Euler (0, 0, 0)) as Transform;
												newFallSmoke.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
												PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (newFallSmoke, fallSmokeTime);
										} else {
												newFallSmoke = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (fallSmokePrefab, thisTransform.position + new Vector3 (0, -0.02f, 0), Quaternion.Euler (0, 0, 0)) as Transform;
												newFallSmoke.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
												PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (newFallSmoke, fallSmokeTime);
										}
										
										newFallSmoke = null;
								}
						}
						//-----------
			
			//直立動畫後續流程支援
						justStandT = 0;
						// justStand turns on 0.05 s after landing, and canJump returns 0.05 s
						// after that, giving a 0.1 s lockout in total.
						yield return new WaitForSeconds (0.05f);
						justStand = true;
						//--------------
			
			//跳躍著地的慣性流程
						yield return new WaitForSeconds (0.05f);
			
						canJump = true;				//解除落地彈跳判定
			
						// The routine then waits here each frame until the player leaves the
						// ground (above groundHeight + 0.01), a grab, knock, cut, snap, catch or
						// sickle flag is raised, or hp drops to zero.
						if (!fall) {					//當掉落沒有發生以後可以進迴圈
								while (thisTransform.position.y <= groundHeight + 0.01f && !ledgeCatched && !knockUp && !knockDown && !cut && !snapping && !snappingTap && !catching && hL.hp > 0 && !touchSickleLeft && !touchSickleRight) {
										yield return null;	//一直確認角色狀態，直到角色不是在地板上，或是角色不是被打退的。
								}
						}
						
						//停止跳躍慣性流程
						if (!thisAnimation.IsPlaying ("Jump") && !thisAnimation.IsPlaying ("Jump02") && !thisAnimation.IsPlaying ("JumpBuffer01") && !thisAnimation.IsPlaying ("JumpBuffer02") && !thisAnimation.IsPlaying ("Hurt01") && !thisAnimation.IsPlaying ("Hurt02") && !thisAnimation.IsPlaying ("Hurt03") && !thisAnimation.IsPlaying ("Hurt04")) {
								canJump = true;
						}	
				}
		}
}
