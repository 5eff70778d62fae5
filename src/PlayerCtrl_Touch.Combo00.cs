/*
 * Three coroutines that each run a melee swing for the player. Each one first cancels other attack
 * coroutines, puts the weapon in hand and plays a swing animation. It then waits for the strike
 * moment, sphere-casts sideways from the player and sends messages to every collider it hits.
 * Facing comes from the sign of thisAnimTrans.localScale.x: a positive scale casts rightward from
 * an origin shifted by -atkPointX, and otherwise the cast goes leftward from +atkPointX. Each hit
 * gets a flip message, a damage message picked by isGround, a StageAtk message, an orb increase
 * and, when allowed, experience. The coroutines share the class fields hits, hit, hitFloat,
 * atkPower and putTime.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour 
{
	/// <summary>
	/// Plain swing with no damage multiplier. It plays Combo04 on the ground or Combo04Air in the
	/// air, strikes 0.25 s after starting and plays its exit animation 0.30 s after that.
	/// </summary>
	public IEnumerator Combo00()
	{
		AtkFlip();
		
		// Clears the three auto-combo flags and atkCurTime, then has SetAtkPower compute atkPower,
		// which the damage messages below send unscaled.
		autoCombo = false;
		
		autoComboUp = false;
		
		autoComboDown = false;
		
		atkCurTime = 0;
		
		SetAtkPower();
		
		thisAnimation.RestoreBoneTexture("Head");
		
		// StopCoroutine with a string only halts coroutines that were started with the string
		// overload, so these names must match how those coroutines were launched.
		StopCoroutine("Combo01");
		
		StopCoroutine("Combo02");
		
		StopCoroutine("Combo03");
		
		StopCoroutine("ComboUp02");
		
		StopCoroutine("Magic01Combo03_2");
		
		StopCoroutine("PutWeapon");
		
		putTime = 0;
		
		thisAnimation.Stop("PutWeapon");
		
		// Coming from weaponState 0, WeaponHand runs here and again below, so it is called twice.
		// From any other state it is called once.
		if (weaponState == 0)
		{
			WeaponHand();
		}
		
		// weaponState is forced to 1 whatever its previous value was.
		weaponState = 1;
		
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		WeaponHand();
		
		if(isGround)
		{
			thisAnimation.Play("Combo04");
		}
		else
		{
			thisAnimation.Play("Combo04Air");
		}
		
		// isGround and the facing are read again after this wait. Landing or turning during the
		// 0.25 s therefore changes which branches run next.
		yield return new WaitForSeconds(0.25f);
		
		AudioController.Play("Swish");
		// MagicSword is called only when skill11Lv is non-zero.
		if(skill11Lv != 0) MagicSword();

		if(isGround)
		{
			if(canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}

		// In the air, a slightly wider probe (radius atkRange + 0.01, no vertical offset) checks
		// for any target. If the single SphereCast finds one, the coroutine held in func[4] is
		// stopped and then started again.
		if(!isGround)
		{
			if(thisAnimTrans.localScale.x > 0)
			{
				// Example: with the player at x = 5 and atkPointX = 0.3, the origin is x = 4.7 and
				// the sphere sweeps atkDist units to the right.
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0, 0.005f),
				                             atkRange+0.01f, Vector3.right, atkDist, hitMask.value);
				
				if(Physics.SphereCast(thisTransform.position + new Vector3(-atkPointX, 0, 0.005f),
				                      atkRange+0.01f, Vector3.right, out hitFloat, atkDist, hitMask.value))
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
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0, 0.005f), 
				                             atkRange+0.01f, Vector3.left, atkDist, hitMask.value);
				if(Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0, 0.005f),
				                      atkRange+0.01f, Vector3.left, out hitFloat, atkDist, hitMask.value))
				{
					
					if(!isGround && hitFloat.collider != null)
					{
						StopCoroutine(func[4]);
						StartCoroutine(func[4]);
					}	
				}
				
			}
		}

		// This is the damage cast, raised 0.08 in y. Combo00_2 and Combo00_3 use 0.12 and 0.14 for
		// the same purpose.
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.08f, 0.005f), 
			                             atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange,
			                             Vector3.left, atkDist, hitMask.value);
		}
		
		if (isGround)
		{
			var i = 0;

			while(i < hits.Length)
			{
				hit = hits[i];

				// Only the first array element can trigger Shake and Zoom, and only if its layer
				// is not 15. If that first hit is on layer 15, there is no shake even when later
				// hits are on other layers.
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					
					cameraCtrl.Zoom();
					
				}
				
				
				// Facing right (positive scale) sends FlipL to the target, and facing left sends
				// FlipR.
				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else 
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				// With DontRequireReceiver, a collider that has no matching method ignores the
				// message instead of raising an error.
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower,SendMessageOptions.DontRequireReceiver);
				
				// IncreaseOrb runs for every hit. IncreaseExp is skipped for layers 15 and 28, and
				// once eL.playerLevel has reached eL.limitLevel (for example, level 10 with a
				// limit of 10).
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
					&& hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		
		// The airborne loop matches the grounded one except that damage goes to ProcessHpAir
		// instead of ProcessHp.
		if(!isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
				

					Shake();

					cameraCtrl.Zoom();
				}

				
				if(thisAnimTrans.localScale.x > 0) 
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		// putTime is cleared again after the strike as well as at the start.
		putTime = 0;
		
		// After 0.30 s, the idle transition or Jump02 is chosen by the ground state at that
		// moment.
		yield return new WaitForSeconds(0.30f);
		
		if(isGround)
		{
			thisAnimation.Play("Combo01toIdle");
		}
		else
		{
			thisAnimation.Play("Jump02");
		}
	}
	
	/// <summary>
	/// Upward swing that plays ComboUp, strikes at 0.24 s with 1.2 times atkPower and, 0.09 s
	/// later, chains into ComboUp02.
	/// </summary>
	public IEnumerator Combo00_2()
	{
		// Sets canHitBonus to true if it is not already set.
		if(!canHitBonus)
		{
			canHitBonus = true;
		}
		
		
		AtkFlip();
		
		autoCombo = false;
		
		autoComboUp = false;
		
		autoComboDown = false;
		
		atkCurTime = 0;
		
		SetAtkPower();
		
		thisAnimation.RestoreBoneTexture("Head");
		
		// Stops the coroutines held in func[0] to func[3], then a longer list of named attack,
		// magic, dodge and jump coroutines than Combo00 stops.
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
		
		StopCoroutine("JumpBuffer");
		
		StopCoroutine("Combo02Plus02");
		
		StopCoroutine("PutWeapon");
		
		
		
		putTime = 0;
		
		thisAnimation.Stop("PutWeapon");
		
		if (weaponState == 0)
		{
			WeaponHand();
		}
		
		weaponState = 1;
		
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		WeaponHand();
		
		// Unlike Combo00, this plays the same animation on the ground and in the air.
		thisAnimation.Play("ComboUp");
		
		
		yield return new WaitForSeconds(0.24f);
		
		float rnd = Random.value;
		
		AudioController.Play("Swish");
		if(skill11Lv != 0) MagicSword();
		
		
		if(isGround)
		{
			if(canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		
	
		
		// The damage cast is raised 0.12 in y. There is no separate airborne probe before it.
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.12f, 0.005f),
			                             atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange,
			                             Vector3.left, atkDist, hitMask.value);
		}
		
		if (isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{

					Shake();

					cameraCtrl.Zoom();
				}

				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else 
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				// On the ground the damage goes to ProcessHpFall. Example: atkPower 50 sends 60 to
				// both ProcessHpFall and StageAtk.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.2f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		
		if(!isGround)
		{
			
			var i = 0;

			while(i < hits.Length)
			{
				
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
	
					Shake();

					cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else 
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				
				// In the air the same 1.2 times value goes to ProcessHpAir.
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.2f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		
		
		putTime = 0;
		
		yield return new WaitForSeconds(0.09f);
		
		
		// Started by name, so Combo00's StopCoroutine("ComboUp02") can cancel this follow-up.
		StartCoroutine("ComboUp02");
	}
	
	/// <summary>
	/// Two-strike attack that plays ComboUp02_Trail. It hits at 0.12 s with 1.3 times atkPower,
	/// lands an impact 0.42 s later with 1.5 times, and returns to idle after another 0.42 s.
	/// </summary>
	public IEnumerator Combo00_3()
	{
		if(!canHitBonus)
		{
			canHitBonus = true;
		}
		
		AtkFlip();
		
		autoCombo = false;
		
		autoComboUp = false;
		
		autoComboDown = false;
		
		atkCurTime = 0;
		
		SetAtkPower();
		
		thisAnimation.RestoreBoneTexture("Head");
		
		StopCoroutine(func[0]);
		
		StopCoroutine(func[1]);
		
		StopCoroutine(func[2]);
		
		StopCoroutine(func[3]);
		
		StopCoroutine("Combo01Plus");
		
		StopCoroutine("Combo02Plus");
		
		StopCoroutine("Combo02Plus02");
		
		// Also stops "ComboUp", which Combo00_2 does not.
		StopCoroutine("ComboUp");
		
		StopCoroutine("RushAttack");
		
		StopCoroutine("ChargeAttack");
		
		StopCoroutine("ChargeAttack02");
		
		StopCoroutine("Magic01");
		
		StopCoroutine("StopKeep");
		
		StopCoroutine("Magic01Combo03");
		
		StopCoroutine("Magic02");
		
		StopCoroutine("Dodge");
		
		StopCoroutine("PutWeapon");
		
		putTime = 0;
		
		thisAnimation.Stop("PutWeapon");
		
		if (weaponState == 0)
		{
			WeaponHand();
		}
		
		weaponState = 1;
		
		thisAnimation.RestoreBoneTexture("Hand_b");
		
		WeaponHand();
		
		// This is the only animation started for both strikes. The second strike relies on it
		// still running after the first wait.
		thisAnimation.Play("ComboUp02_Trail");
		
		yield return new WaitForSeconds(0.12f);
		
		AudioController.Play("Swish");
		if(skill11Lv != 0) MagicSword();
		
		
		float rnd = Random.value;
		
		if(isGround)
		{
			if(canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		
		
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.14f, 0.005f), 
			                             atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.14f, 0.005f), 
			                             atkRange, Vector3.left, atkDist, hitMask.value);
		}
		
		if (isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();

					cameraCtrl.Zoom();
				}

				
				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				// Example: atkPower 50 sends 65 to ProcessHpFall and StageAtk.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.3f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		
		if(!isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();

					cameraCtrl.Zoom();
				}

				
				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else 
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.3f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.3f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		// Second strike. The impact sound, FallSmashSmoke and the camera's Shake02_2 run before
		// the hit test, whether or not anything is hit.
		yield return new WaitForSeconds(0.42f);
		
		AudioController.Play("Swish");
		
		AudioController.Play("HitGround");
		FallSmashSmoke();
		
		
		// The skill11Lv check is the same as for the first strike, but it calls MagicSword02
		// instead.
		if(skill11Lv != 0) MagicSword02();
		
		cameraCtrl.Shake02_2();
		
		rnd = Random.value;
		
		if(isGround)
		{
			if(canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		
		
		// The cast is repeated from the player's current position with the same 0.14 height.
		// Targets hit by the first strike can therefore be hit again.
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.14f, 0.005f), 
			                             atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.14f, 0.005f), 
			                             atkRange, Vector3.left, atkDist, hitMask.value);
		}
		
		if (isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{

					Shake();

					cameraCtrl.Zoom();
				}

				
				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else 
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				// Example: atkPower 50 sends 75 here, against 65 for the first strike.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.5f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		
		if(!isGround)
		{
			var i = 0;
			
			while(i < hits.Length)
			{
				hit = hits[i];
				
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();

					cameraCtrl.Zoom();
				}

				
				if(thisAnimTrans.localScale.x > 0) 
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				else 
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessage("StageAtk", atkPower * 1.5f,SendMessageOptions.DontRequireReceiver);
				
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15
				   && hit.collider.gameObject.layer != 28
					&& eL.playerLevel < eL.limitLevel)
				{
					
					IncreaseExp();
				}
				i++;
			}
		}
		
		// putTime is cleared only once at the end, after both strikes.
		putTime = 0;
		
		yield return new WaitForSeconds(0.42f);
		
		// Plays Combo01toIdle without checking isGround, unlike Combo00, which picks Jump02 in the
		// air.
		thisAnimation.Play("Combo01toIdle");
		
	}
}
