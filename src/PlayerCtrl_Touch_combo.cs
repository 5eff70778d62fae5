/*
 * Runs a two-part super attack for the player as coroutines on this partial class. SuperCombo01
 * halts the other combo, dash, magic and dodge coroutines and clears movement and slow-motion
 * flags. It then holds the scene at a time scale of 0.11 while a pooled effect, screen flashes and
 * camera shake play, and afterwards restores normal time and returns to idle. It sets
 * superComboPower, safeMode and isSuperCombo, and SuperCombo01Sub02 relies on them: it reads
 * superComboPower as its damage and is the only one here that clears isSuperCombo and safeMode.
 * Sub02 makes three timed sphere-cast strikes in the facing direction, messaging each hit collider
 * to flip, take damage and burn, and granting orbs and possibly experience per hit.
 */
using UnityEngine;
using System.Collections;

//使用Pool防止記憶體漏洞
public partial class PlayerCtrl_Touch : MonoBehaviour {
	
	IEnumerator SuperCombo01() {
		AudioController.Play("SuperLaunch");
		// Summed once here and read again by SuperCombo01Sub02 as its atkPower. For example, power
		// 30 plus fireMagicPower 20 stores 50, which becomes the base damage of every Sub02
		// strike.
		superComboPower = power + fireMagicPower;
		
		comboFall = false;
		magicRush = false;
		floating = false;
		didJump = false;
		jumping = false;
		hurtLimit = false;
		// safeMode is not cleared anywhere in SuperCombo01; it stays true until the last step of
		// SuperCombo01Sub02. isSuperCombo behaves the same way.
		safeMode = true;
		
		isSuperCombo = true;
		
		// Cancels any slow motion in progress and forces Time.timeScale back to 1. Otherwise the
		// 0.01 s wait below and the scaled waits later on would start from a leftover time scale.
		// canSlowMotion stays false until SuperCombo01 ends.
		canSlowMotion = false;
		StopCoroutine("SlowMotionTest");
		StopCoroutine("SlowMotion");
		slowMotion = false;
		canSlowOut = false;
		canSlowIn = true;
		slowAnim.Stop("start");
		slowMotionObj.SetActiveRecursively(false);
		Time.timeScale = 1;
		cameraCtrl.smooth = 5;
		
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		comboFall = false;
		magicRush = false;
		if(thunderKeep == true)
		{
			thunderKeep = false;
		}
		if(rushKeep == true)
		{
			rushKeep = false;
		}
		rushKeepTime = 0;
		
		// StopCoroutine with a string halts only coroutines that were started with StartCoroutine
		// under that same string. The func entries are used here purely as such names.
		StopCoroutine(func[13]);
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
		StopCoroutine("ComboUp");
		StopCoroutine("ComboUp02");
		StopCoroutine("ComboWhirl");
		StopCoroutine("WhirlAttack");
		StopCoroutine("ComboFall");
		StopCoroutine("MagicRush");
		StopCoroutine("MagicRushFire");
		StopCoroutine("MagicRushElectric");
		StopCoroutine("MagicRushG");
		StopCoroutine("ChargeKeep");
		StopCoroutine("ComboCharge");
		StopCoroutine("JumpBuffer");
		StopCoroutine("Dodge");
		StopCoroutine("DodgeLayer");
		StopCoroutine("PutWeapon");
		// The pooled charge-spin effect is returned only while its object is active. If it is
		// inactive, the field keeps its reference.
		if(chargeSpinEfxInstance != null )
		{
			if(chargeSpinEfxInstance.gameObject.active == true )
			{
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
		}

		
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		
		darkBG.changeSpeed = 7;
		darkBG.FadeIn();
		gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
		// A 0.01 s pause at time scale 1 lets the background fade and DarkObjectIn begin before
		// the flash and the freeze.
		yield return new WaitForSeconds(0.01f);
			
		gl.ScreenFlash05();
		
		slowMotionObj.SetActiveRecursively(true);
		slowAnim.Play("start");
		
		WeaponHand();
		
		StartCoroutine("DodgeLimit");
		
		thisAnimation.Play("SuperCombo01");
		// From here until the restore below, scaled time runs at 0.11 of real time. The animation,
		// camera and pooled effect play in that slowed state.
		Time.timeScale = 0.11f;
		
		cameraCtrl.SuperShake();
		cameraCtrl.smooth = 200;
		
		cameraCtrl.CameraIn02();
		
		superComboEfxInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo02EfxPrefab, thisTransform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(35, 0, 0));
		superComboEfxInstance.localScale = new Vector3(0.0006f, 0.0006f, 0.0006f);
		
		// WaitForSeconds counts scaled time, so multiplying by the current scale keeps the pause
		// fixed in real time. At scale 0.11 this waits 0.1562 scaled seconds, which is 1.42 real
		// seconds.
		yield return new WaitForSeconds(1.42f * Time.timeScale);

		gl.ScreenFlash08();
		
		// The same technique applies here: 0.05 × 0.11 = 0.0055 scaled seconds, about 0.05 real
		// seconds, before the freeze is lifted.
		yield return new WaitForSeconds(0.05f * Time.timeScale);
		slowAnim.Stop("start");
		slowMotionObj.SetActiveRecursively(false);
		thisAnimation.Stop("SuperCombo01");
		cameraCtrl.StopShake();
		// The freeze effect goes back to its pool and the field is cleared. Time scale and camera
		// smoothing then return to 1 and 5, the values set at the start.
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(superComboEfxInstance);
		superComboEfxInstance = null;
		Time.timeScale = 1;
		cameraCtrl.smooth = 5;
		StartCoroutine(cameraCtrl.CameraOut());
		cameraCtrl.SuperIceTimeEfx();
		AudioController.Play("FreezeBreak");
		StartCoroutine("SuperIceTime");
		
		thisAnimation.Play("Magic01");
		
		// This wait runs at time scale 1, so it lasts the length of the Magic01 clip. Slow motion
		// becomes possible again only after this wait and the switch to Combo01toIdle.
		yield return new WaitForSeconds(thisAnimation["Magic01"].length);
		thisAnimation.Play("Combo01toIdle");
		canSlowMotion = true;
	}
	
	/// <summary>
	/// Plays three strikes: ComboUp at 0.24 s, ComboUp02_Trail 0.21 s later, and a third hit 0.42 s
	/// after that. Each strike redoes the effect, sound, smoke and hit steps and differs mainly in
	/// the damage message and multiplier. It ends by undoing the darkening (unless slowMotion is
	/// set), clearing isSuperCombo, and clearing safeMode 0.2 s after returning to idle.
	/// </summary>
	IEnumerator SuperCombo01Sub02() {
		StopCoroutine("SuperCombo01Sub02");
		thisAnimation.Stop("ComboFall");
		// The damage comes from superComboPower as left by SuperCombo01. If that has not run, this
		// is whatever value the field last held.
		atkPower = superComboPower;
		
		thisAnimation.RestoreBoneTexture("Head");
				
		StopCoroutine("PutWeapon");
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		// When weaponState is 0, WeaponHand is called both here and again below, so twice.
		// Otherwise it is called once.
		if( weaponState == 0 )
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		
		thisAnimation.Play("ComboUp");
		
		yield return new WaitForSeconds(0.24f);
		float random = Random.value;
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		StartCoroutine(SuperCombo01Sub03Efx());
		AudioController.Play("Swish");
		// Random.Range with ints excludes the upper bound, so it yields 1, 2 or 3. Each of the
		// three voice clips therefore has a one-in-three chance.
		int random02 = Random.Range(1, 4);
		if(random02 == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if(random02 == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		if(isGround == true)
		{
			if(canRunSmoke == true)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater == true)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// The code treats a positive x scale as facing right. The move effect spawns 0.15 to that
		// side with its x scale negated to mirror it, and gets MoveR. The field is cleared at
		// once, and this method never despawns the instance.
		if(thisAnimTrans.localScale.x > 0)
		{
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		if(thisAnimTrans.localScale.x > 0)
		{
			// The sweep starts atkPointX on the side opposite the facing direction and travels
			// toward the facing side. It uses twice the normal radius and 1.5 times the normal
			// distance. For example, atkRange 0.05 and atkDist 0.2 give a 0.1 radius swept 0.3
			// units, filtered by hitMask.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.right, atkDist*1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.left, atkDist*1.5f, hitMask.value);
		}
		if(isGround == true)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				// Shake and zoom happen at most once per cast and depend only on the first element
				// of hits. If that collider is on layer 15, this cast gives no shake, even when
				// later hits are on other layers.
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// The first strike on the ground sends ProcessHp. In the air, the same strike
				// sends ProcessHpAir instead.
				hit.collider.SendMessage("ProcessHp",atkPower,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				// Every hit grants an orb. Experience is added only for colliders outside layers
				// 15 and 28, and only while playerLevel is below limitLevel.
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		else
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir",atkPower,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		
		// putTime is reset after each strike's hits.
		putTime = 0;
		yield return new WaitForSeconds(0.09f);
		
		// Read again from superComboPower, so the second strike starts from the same base as the
		// first.
		atkPower = superComboPower;
				
		thisAnimation.RestoreBoneTexture("Head");
				
		StopCoroutine("PutWeapon");
		putTime = 0;
		thisAnimation.Stop("PutWeapon");
		if(weaponState == 0)
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		
		// Second strike, 0.09 s after the first hits. Unlike the first strike, it also pans the
		// camera toward the facing side.
		thisAnimation.Play("ComboUp02_Trail");
		
		yield return new WaitForSeconds(0.12f);
		
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		
		if(thisAnimTrans.localScale.x > 0)
		{
			cameraCtrl.CameraMoveR();
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			cameraCtrl.CameraMoveL();
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}

		AudioController.Play("Swish");
		random02 = Random.Range(1, 4);
		if(random02 == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if(random02 == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		random = Random.value;
		if(isGround == true)
		{
			if(canRunSmoke == true)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater == true)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.right, atkDist*1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.left, atkDist*1.5f, hitMask.value);
		}
		if(isGround == true)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// On the ground, the second and third strikes send ProcessHpFall instead of the
				// first strike's ProcessHp.
				hit.collider.SendMessage("ProcessHpFall",atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		else
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir",atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower,SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		
		// A 0.42 s gap precedes the third and strongest strike.
		yield return new WaitForSeconds(0.42f);
		
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		
		if(thisAnimTrans.localScale.x > 0)
		{
			cameraCtrl.CameraMoveR();
			// Only the third strike adds this slash effect. Its rotation and x scale are mirrored
			// for the left side, and the field is cleared right after spawning without a despawn
			// here.
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(0.18689f, 0.0708234f, 0), Quaternion.Euler(35,0,35));
			superCombo01Efx01Instance.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			cameraCtrl.CameraMoveL();
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(-0.18689f, 0.0708234f, 0), Quaternion.Euler(35,0,-35));
			superCombo01Efx01Instance.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35, 0, 0));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		
		AudioController.Play("Swish");
		cameraCtrl.Shake02_2();
		int random02_2 = Random.Range(1, 4);
		if(random02_2 == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if(random02_2 == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		random = Random.value;
		if(isGround == true)
		{
			if(canRunSmoke == true)
			{
				StartCoroutine(RunSmoke());
			}
			if(canRunWater == true)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.right, atkDist*1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange*2, Vector3.left, atkDist*1.5f, hitMask.value);
		}
		if(isGround == true)
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				// The third strike multiplies the damage by 1.5 for both the HP and StageAtk
				// messages. For example, superComboPower 50 sends 75.
				hit.collider.SendMessage("ProcessHpFall",atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower * 1.5f,SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		else
		{
			for(int i = 0; i < hits.Length; i++)
			{
				hit =  hits[i];
				if(i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
		 			cameraCtrl.Zoom();
				}
				if(thisAnimTrans.localScale.x > 0)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir",atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn",4,SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",atkPower * 1.5f,SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();   //升一小階
				}    
			}
		}
		putTime = 0;
		yield return new WaitForSeconds(0.01f);
		
		// SlowMotionTest is started by name, so the string StopCoroutine calls in SuperCombo01 can
		// stop it. The darkness check below runs 0.41 s later, after the two waits.
		StartCoroutine("SlowMotionTest");
		
		yield return new WaitForSeconds(0.19f);
		
		yield return new WaitForSeconds(0.22f);
		// The dark background and dark objects are restored only if slowMotion is still false at
		// this point. Otherwise they are left darkened.
		if(slowMotion == false)
		{
		    darkBG.Recover();
			darkBG.changeSpeed = 4;
			gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
		}
		
		// isSuperCombo drops before the idle transition. safeMode is released 0.2 s later, after
		// the final wait.
		isSuperCombo = false;
		
		thisAnimation.Play("Combo01toIdle");
		yield return new WaitForSeconds(0.2f);
		safeMode = false;
	}	
}
