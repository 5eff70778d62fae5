using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public partial class PlayerCtrl_Touch : MonoBehaviour {
	IEnumerator ChargeAttack01()
	{
		// Charge time is 0.8 s plus a bonus for skill03 levels 1 to 3, so level 2 gives 0.8 +
		// skill03Lv2Time. Any other level, including 0, gets only the 0.8 s base.
		comboChargeDurTime = 0.8f;
		if(skill03Lv == 1)
			comboChargeDurTime+= skill03Lv1Time;
		else if(skill03Lv == 2)
			comboChargeDurTime+= skill03Lv2Time;
		else if(skill03Lv == 3)
			comboChargeDurTime+= skill03Lv3Time;
		
		spLogic.FireExpSp();	//expsp burnning
		
		AtkFlip();
		
		// Clearing the queued combo flags and atkCurTime makes any input buffered before this
		// attack start counting again from zero.
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		
		// The effect is parented to thisTransform so it follows the player while spawned.
		chargeSpinEfxInstance = PoolManager.Pools["PublicPool"].Spawn(chargeSpinEfxPrefab,
		                                                            thisTransform.position + new Vector3(0.0f, 0.1045f, 0.0614f),
		                                                            Quaternion.Euler (35, 0, 0),
		                                                            thisTransform);
		
		// The sign of the animation's x scale gives the facing. The effect's x scale is set to
		// +0.09 or -0.09 to mirror it, and its other axes keep their spawned values.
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
		
		// ChargeAttack02 runs alongside this coroutine, so its hits land while the charge waits
		// below are still counting down. It is started by name so it can later be stopped by name.
		StartCoroutine("ChargeAttack02");		// アタック
		
		yield return new WaitForSeconds(comboChargeDurTime);
		
		thisAnimation.Play("ComboChargeBuffer");
		
		yield return new WaitForSeconds(thisAnimation["ComboChargeBuffer"].length);
		
		thisAnimation.Play("Combo01toIdle");
	}
	
	IEnumerator Combo01()
	{
		AtkFlip();
		
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0;
		canLack = true;
		
		SetAtkPower();
		
		// StopCoroutine with a string only stops coroutines that were started with that same
		// string.
		StopCoroutine("Dodge");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		
		// putTime is zeroed and PutWeapon is stopped so the weapon is not sheathed in the middle
		// of the combo.
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		
		if(isGround)
			thisAnimation.Play(anim[2]);	//WeaponR
		else
			thisAnimation.Play("Combo01rAir");
		
		// The wait always uses the length of "Combo01r", even when "Combo01rAir" was played.
		yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
		
		// weaponState is checked before it is set to 1 further down, so "TakeWeapons" plays only
		// when the weapon was sheathed.
		if(weaponState == 0) AudioController.Play("TakeWeapons");
		
		WeaponHand();
		
		if(isGround)
			thisAnimation.Play("Combo01");
		else
			thisAnimation.Play("Combo01Air");
		
		AudioController.Play("Swish");
		
		if(skill11Lv != 0) MagicSword();
		
		if(isGround)
		{
			if(canRunSmoke) StartCoroutine(RunSmoke());
			if(canRunWater) gameObject.SendMessage ("RunWater",SendMessageOptions.DontRequireReceiver);
		}
		
		// The sweep starts atkPointX behind the player and runs forward for atkDist, so targets
		// overlapping the player are also caught. The ground origin is raised by 0.08.
		if(isGround)
			if(thisAnimTrans.localScale.x > 0)
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			else
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value );
		
		if(!isGround)
			if(thisAnimTrans.localScale.x > 0)
				
			{
				// The air sweep starts at the player's own height and uses a radius 0.01 larger
				// than the ground sweep.
				hits = Physics.SphereCastAll (thisTransform.position + new Vector3( -atkPointX, 0, 0.005f), atkRange + 0.01f, Vector3.right, atkDist, hitMask.value);
				
				// This single SphereCast only checks whether anything lies in the sweep. While
				// airborne, func[4] is stopped and started again, so repeated hits restart it
				// instead of running two copies.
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
		
		if(isGround)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				
				// Shake and zoom happen at most once per swing and depend only on the first
				// element of hits. An empty result gives no shake, no damage and no rewards.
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
				
				// DontRequireReceiver lets colliders without these handlers be hit without raising
				// an error.
				hit.collider.SendMessage ("ProcessHp",atkPower,SendMessageOptions.DontRequireReceiver);		//atkPower
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				// An orb is granted for every collider hit. Experience skips layers 15 and 28 and
				// stops once playerLevel reaches limitLevel.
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
				
				// Airborne swings send "ProcessHpAir" in place of "ProcessHp". "StageAtk" is sent
				// in both cases.
				hit.collider.SendMessage ("ProcessHpAir",  atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage ("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28)	//崖の場合も。
					if(eL.playerLevel < eL.limitLevel)
						IncreaseExp();
			}
		}
		
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		putTime = 0;
		
		// The wait uses the length of "Combo01", even when the air clip was played. Afterwards the
		// player returns to idle on the ground or to "Jump02" in the air.
		yield return new WaitForSeconds(thisAnimation["Combo01"].length);
		
		if(isGround) thisAnimation.Play("Combo01toIdle");
		else thisAnimation.Play("Jump02");
	}
	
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
  
  		// A sheathed weapon is put in hand before the wind-up. WeaponHand is called again after
  		// the wind-up regardless.
  		if(weaponState == 0) WeaponHand();
	
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		
		if(isGround)
			thisAnimation.Play(anim[4]);	//WeaponR
		else
			thisAnimation.Play("Combo02rAir");
		
		// Cutting 0.01 s from the wind-up wait lets the swing clip start just before "Combo02r"
		// ends.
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
		
		// Unlike Combo01, the ground and air swings here share one sweep with the 0.08 height and
		// the base atkRange. The air branch only adds the func[4] restart.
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
		
		// putTime is zeroed again after the hits so the time spent on the swing does not count
		// toward sheathing.
		putTime = 0;
		
		yield return new WaitForSeconds(thisAnimation["Combo02"].length);
		
		if(isGround)
			thisAnimation.Play("Combo02toIdle");
		else
			thisAnimation.Play("Jump02");
	}
	
	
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
		
		// The wind-up clip anim[6] is played both on the ground and in the air. Only the swing
		// clip differs.
		thisAnimation.Play(anim[6]);	//WeaponR
		
		// As in Combo02, the wait is 0.01 s shorter than "Combo03r" so the swing follows without a
		// gap.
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
		
		// The finisher returns to idle through "Combo01toIdle", the same clip Combo01 uses.
		if(isGround)
			thisAnimation.Play("Combo01toIdle");
		else
			thisAnimation.Play("Jump02");
	}
}
