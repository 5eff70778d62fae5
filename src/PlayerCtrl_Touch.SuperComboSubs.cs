/*
 * Scripted finishing stages of a super combo, run as Unity coroutines on the player controller.
 * Each stage times animation clips with WaitForSeconds, then for each hit window spawns pooled
 * effects, plays sounds and sweeps a sphere cast that sends damage messages to every collider
 * found. Facing comes from the sign of thisAnimTrans.localScale.x, and every offset, rotation and
 * scale is mirrored on that basis. SuperCombo01Sub03 stops SuperCombo01Sub02 by name, runs three
 * hit windows and starts SuperCombo01Sub03Efx alongside itself for staggered visuals. The
 * coroutines share hits, hit, atkPower and the pooled effect fields, and Sub03 ends by clearing
 * isSuperCombo and then safeMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityEngine.iOS;
using Object = UnityEngine.Object;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
	/// <summary>
	/// Plays a wind-up clip, lands a single hit after 0.3 s together with FireMagicTrophy and a
	/// falling clip, and returns to idle 0.4 s later, so the run lasts about 0.7 s of scaled time.
	/// </summary>
	public IEnumerator SuperCombo01Sub02()
	{
		thisAnimation.Stop("Combo02");
		thisAnimation.Play("SuperCombo01Sub02R");
		yield return new WaitForSeconds(0.3f);
		// atkPower is overwritten before the casts below read it, so every damage message in this
		// window sends superComboPower.
		atkPower = superComboPower;
		// The speed is set before ComboFall is played further down, so that clip starts at 0.6
		// times its normal rate.
		thisAnimation["ComboFall"].speed = 0.6f;
		thisAnimation.Stop("SuperCombo01Sub02R");
		magicLogic.FireMagicTrophy();
		gl.ScreenFlash06();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		// This reads as facing right only when localScale.x is strictly positive; zero counts as
		// facing left.
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			cameraCtrl.CameraMoveR();
			// The spawned Transform stays in the field only long enough to set its scale and is
			// cleared right after, so the field is reused as scratch by each later spawn.
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(0.2f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, 35f));
			superCombo01Efx01Instance.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			// The move effect gets the opposite x-scale sign from the main effect: negative when
			// facing right, positive when facing left.
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.26f, 0.26f, 0.26f);
			// DontRequireReceiver lets this pass silently if the spawned object has no MoveR
			// handler.
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			cameraCtrl.CameraMoveL();
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(-0.2f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, -35f));
			superCombo01Efx01Instance.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.26f, 0.26f, 0.26f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		thisAnimation.Play("ComboFall");
		FallDownSmoke();
		AudioController.Play("Swish");
		// Random.Range with integer arguments excludes the upper bound, so se is 1, 2 or 3 with
		// equal chance; the final else covers 3.
		int se = UnityEngine.Random.Range(1, 4);
		if (se == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if (se == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		// Smoke and water are triggered only while grounded, each behind its own flag.
		if (isGround)
		{
			if (canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if (canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			// The sphere starts atkPointX behind the player and sweeps atkDist * 1.5 forward, so
			// it covers targets slightly behind as well as well ahead. The radius is atkRange * 2
			// + 0.04; for example, atkRange 0.1 gives 0.24. hitMask limits which layers can be
			// hit.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.12f, 0.005f), atkRange * 2f + 0.04f, Vector3.right, atkDist * 1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange * 2f + 0.04f, Vector3.left, atkDist * 1.5f, hitMask.value);
		}
		int i;
		// The ground and air loops share every step except the damage message: ProcessHp here and
		// ProcessHpAir below.
		if (isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				// Zoom fires at most once per cast, on the first element returned, and is skipped
				// if that collider is on layer 15; later hits never zoom, even when the first was
				// skipped.
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					// The target is told to flip toward the side opposite the player's facing, so
					// a right-facing player sends FlipL.
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				// With DontRequireReceiver, colliders lacking any of these handlers ignore that
				// message and the loop carries on.
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				// IncreaseOrb runs for every collider hit, whatever its layer, while IncreaseExp
				// below is gated. For example, three hits with one on layer 15 give three orb
				// calls and, below the level cap, two exp calls.
				IncreaseOrb();
				// Experience also stops once playerLevel reaches limitLevel, so a capped player
				// still gains orbs but no exp.
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		// canSlowMotion is raised only after this window's damage has been dealt.
		canSlowMotion = true;
		yield return new WaitForSeconds(0.4f);
		// This coroutine clears neither isSuperCombo nor safeMode; SuperCombo01Sub03 does that at
		// its end.
		thisAnimation.Play("Combo01toIdle");
	}

	/// <summary>
	/// Cancels the falling stage and runs three hit windows at 0.24, 0.45 and 0.87 s after it
	/// starts, the last at 1.5 times power. It then winds down; with every wait added, the run
	/// lasts about 1.49 s of scaled time.
	/// </summary>
	public IEnumerator SuperCombo01Sub03()
	{
		// StopCoroutine with a string affects only a SuperCombo01Sub02 that was started with the
		// same string name.
		StopCoroutine("SuperCombo01Sub02");
		thisAnimation.Stop("ComboFall");
		atkPower = superComboPower;
		thisAnimation.RestoreBoneTexture("Head");
		// Any PutWeapon coroutine and clip are stopped, putTime is cleared, and weaponState is
		// then forced to 1 so the weapon is held for the strike. WeaponHand runs before the forced
		// set only when the state was 0.
		StopCoroutine("PutWeapon");
		putTime = 0f;
		thisAnimation.Stop("PutWeapon");
		if (weaponState == 0)
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		thisAnimation.Play("ComboUp");
		// The first hit window opens 0.24 s into ComboUp.
		yield return new WaitForSeconds(0.24f);
		float sfx = UnityEngine.Random.value;
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		// This is started, not yielded on, so its four staggered spawns run 0.04 s apart in
		// parallel while this coroutine continues to the cast.
		StartCoroutine(SuperCombo01Sub03Efx());
		AudioController.Play("Swish");
		int se = UnityEngine.Random.Range(1, 4);
		if (se == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if (se == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		if (isGround)
		{
			if (canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if (canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			// The radius here has no +0.04 as in SuperCombo01Sub02, so atkRange 0.1 gives 0.2
			// instead of 0.24; origin and sweep length are unchanged.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.right, atkDist * 1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.left, atkDist * 1.5f, hitMask.value);
		}
		int i;
		if (isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					// Unlike SuperCombo01Sub02, the first qualifying hit here also calls Shake
					// before Zoom.
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		yield return new WaitForSeconds(0.09f);
		// The weapon setup from the start is repeated after the 0.09 s pause, so PutWeapon is
		// stopped and weaponState forced again before the second clip.
		atkPower = superComboPower;
		thisAnimation.RestoreBoneTexture("Head");
		StopCoroutine("PutWeapon");
		putTime = 0f;
		thisAnimation.Stop("PutWeapon");
		if (weaponState == 0)
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		WeaponHand();
		thisAnimation.Play("ComboUp02_Trail");
		// The second hit window opens 0.12 s into ComboUp02_Trail.
		yield return new WaitForSeconds(0.12f);
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			cameraCtrl.CameraMoveR();
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			cameraCtrl.CameraMoveL();
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		AudioController.Play("Swish");
		se = UnityEngine.Random.Range(1, 4);
		if (se == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if (se == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		sfx = UnityEngine.Random.value;
		if (isGround)
		{
			if (canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if (canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.right, atkDist * 1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.left, atkDist * 1.5f, hitMask.value);
		}
		if (isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				// In this window and the next, grounded targets receive ProcessHpFall instead of
				// ProcessHp, while airborne ones still get ProcessHpAir.
				hit.collider.SendMessage("ProcessHpFall", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		// The third and final hit window opens 0.42 s after the second; it also spawns the main
		// effect at 0.18689 and adds Shake02_2.
		yield return new WaitForSeconds(0.42f);
		gl.ScreenFlash07();
		cameraCtrl.Shake04();
		StartCoroutine(magicLogic.SuperFireExp());
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			cameraCtrl.CameraMoveR();
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(0.18689f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, 35f));
			superCombo01Efx01Instance.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(-0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		else
		{
			cameraCtrl.CameraMoveL();
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(-0.18689f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, -35f));
			superCombo01Efx01Instance.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
			superCombo01Efx01Instance = null;
			superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01MoveEfx01Instance.localScale = new Vector3(0.24f, 0.24f, 0.24f);
			superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			superCombo01MoveEfx01Instance = null;
		}
		AudioController.Play("Swish");
		cameraCtrl.Shake02_2();
		se = UnityEngine.Random.Range(1, 4);
		if (se == 1)
		{
			AudioController.Play("SuperCombo01Sub01");
		}
		else if (se == 2)
		{
			AudioController.Play("SuperCombo01Sub02");
		}
		else
		{
			AudioController.Play("SuperCombo01Sub03");
		}
		sfx = UnityEngine.Random.value;
		if (isGround)
		{
			if (canRunSmoke)
			{
				StartCoroutine(RunSmoke());
			}
			if (canRunWater)
			{
				gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.right, atkDist * 1.5f, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange * 2f, Vector3.left, atkDist * 1.5f, hitMask.value);
		}
		if (isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				// Damage is scaled by 1.5 for this last window only, without changing atkPower:
				// atkPower 100 sends 150 to both ProcessHpFall and StageAtk.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.5f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		// After a 0.01 s pause, SlowMotionTest is started by its string name, which is the form
		// StopCoroutine with a string can later cancel.
		yield return new WaitForSeconds(0.01f);
		StartCoroutine("SlowMotionTest");
		yield return new WaitForSeconds(0.19f);
		yield return new WaitForSeconds(0.22f);
		// The dark background is restored only when slowMotion is still false after the further
		// 0.41 s wait; changeSpeed is set to 4 right after Recover.
		if (!slowMotion)
		{
			darkBG.Recover();
			darkBG.changeSpeed = 4f;
			gl.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
		}
		// isSuperCombo is cleared before the idle clip, but safeMode stays set for another 0.2 s,
		// so the player leaves the combo before safeMode drops.
		isSuperCombo = false;
		thisAnimation.Play("Combo01toIdle");
		yield return new WaitForSeconds(0.2f);
		safeMode = false;
	}

	/// <summary>
	/// Spawns four pooled effects 0.04 s apart, 0.12 s in all: Efx02 three times at z rotations 0,
	/// 90 and 180 (negated when facing left) around the player, then one Efx01 ahead.
	/// </summary>
	public IEnumerator SuperCombo01Sub03Efx()
	{
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			// Each offset is mirrored in x by facing, and the x scale is set to +1 or -1 to flip
			// the effect the same way.
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(0.189f, 0.01f, -0.02f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01Efx02Instance.localScale = new Vector3(1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		else
		{
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(-0.189f, 0.01f, -0.02f), Quaternion.Euler(35f, 0f, 0f));
			superCombo01Efx02Instance.localScale = new Vector3(-1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		yield return new WaitForSeconds(0.04f);
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(0.222f, 0.196f, 0.082f), Quaternion.Euler(35f, 0f, 90f));
			superCombo01Efx02Instance.localScale = new Vector3(1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		else
		{
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(-0.222f, 0.196f, 0.082f), Quaternion.Euler(35f, 0f, -90f));
			superCombo01Efx02Instance.localScale = new Vector3(-1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		yield return new WaitForSeconds(0.04f);
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			// This spawn sits slightly behind the player in x (-0.038 when facing right) and
			// higher, while the other three are ahead.
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(-0.038f, 0.258f, 0.1066f), Quaternion.Euler(35f, 0f, 180f));
			superCombo01Efx02Instance.localScale = new Vector3(1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		else
		{
			superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx02Prefab, thisTransform.position + new Vector3(0.038f, 0.258f, 0.1066f), Quaternion.Euler(35f, 0f, -180f));
			superCombo01Efx02Instance.localScale = new Vector3(-1f, 1f, 1f);
			superCombo01Efx02Instance = null;
		}
		yield return new WaitForSeconds(0.04f);
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			// The closing Efx01 is placed further out than in the other stages (0.25689 against
			// 0.2 and 0.18689) and at scale 1 instead of 1.1.
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(0.25689f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, 35f));
			superCombo01Efx01Instance.localScale = new Vector3(1f, 1f, 1f);
			superCombo01Efx01Instance = null;
		}
		else
		{
			superCombo01Efx01Instance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(-0.25689f, 0.0708234f, 0f), Quaternion.Euler(35f, 0f, -35f));
			superCombo01Efx01Instance.localScale = new Vector3(-1f, 1f, 1f);
			superCombo01Efx01Instance = null;
		}
	}
}
