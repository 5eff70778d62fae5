/*
 * Runs the player's melee combo steps as coroutines: each one resets the attack state, stops rival
 * attack coroutines, puts the weapon in hand, plays a windup clip, waits, then plays the strike
 * clip. At that moment it sweeps a sphere along the facing direction given by the sign of
 * thisAnimTrans.localScale.x, and sends damage messages to every collider it finds. The hits, hit
 * and hitFloat fields are shared scratch space that every swing overwrites. Each swing ends by
 * waiting out the strike and playing a recovery clip; ComboUp instead chains into ComboUp02.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections.Generic;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
	/// <summary>
	/// First step of the chain. Damage is applied once, in the single frame after the windup wait,
	/// not spread over the strike animation.
	/// </summary>
	public virtual IEnumerator Combo01()
	{
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0f;
		canLack = true;
		SetAtkPower();
		// Unity's StopCoroutine(string) only stops coroutines that were started with the string
		// overload of StartCoroutine, so these calls only cancel swings launched by name.
		StopCoroutine("Dodge");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		putTime = 0f;
		thisAnimation.Stop("PutWeapon");
		// The windup clip depends on isGround: anim[2] on the ground, Combo01rAir in the air.
		if (isGround)
		{
			thisAnimation.Play(anim[2]);
		}
		else
		{
			thisAnimation.Play("Combo01rAir");
		}
		// The wait uses the Combo01r clip's length whichever windup clip was played, so the air
		// windup is timed by the ground clip.
		yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
		// At this point weaponState 0 only triggers the draw sound; weaponState is not set to 1
		// until after the hits are processed further down.
		if (weaponState == 0)
		{
			AudioController.Play("TakeWeapons");
		}
		WeaponHand();
		if (isGround)
		{
			thisAnimation.Play("Combo01");
		}
		else
		{
			thisAnimation.Play("Combo01Air");
		}
		AudioController.Play("Swish");
		// The extra MagicSword effect is tied to the swing only while skill11Lv is nonzero.
		if (skill11Lv != 0)
		{
			MagicSword();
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
		// Ground sweep, raised 0.08 above the transform. With a positive scale it starts atkPointX
		// behind and sweeps right. Example: position x 2 and atkPointX 0.1 give an origin at x
		// 1.9, sweeping atkDist to the right. A zero or negative scale mirrors this to x 2.1,
		// sweeping left.
		if (isGround)
		{
			if (!(thisAnimTrans.localScale.x <= 0f))
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			}
			else
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			}
		}
		// Air sweep, at the transform's own height with a radius 0.01 larger. A second single
		// SphereCast into hitFloat restarts the routine held in func[4] whenever it touches
		// anything while airborne.
		if (!isGround)
		{
			if (!(thisAnimTrans.localScale.x <= 0f))
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.right, atkDist, hitMask.value);
				if (Physics.SphereCast(thisTransform.position + new Vector3(0f - atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.right, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
			else
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.left, atkDist, hitMask.value);
				if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.left, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		// The player's grounded state, not the target's, selects ProcessHp here and ProcessHpAir
		// below. An empty hits array skips the loop, so a miss gives no shake, orb or experience.
		if (isGround)
		{
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				// Shake and zoom fire at most once per swing, and only when the array's first
				// entry is not on layer 15. A later entry on another layer does not trigger them.
				if (i == 0 && hit.collider.gameObject.layer != 15)
				{
					Shake();
					cameraCtrl.Zoom();
				}
				if (!(thisAnimTrans.localScale.x <= 0f))
				{
					// The target is sent the same flip message for every hit in the swing, FlipL
					// when facing right and FlipR otherwise.
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				}
				// DontRequireReceiver lets colliders without these handlers be hit silently.
				// StageAtk receives the same atkPower value as the health message.
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				// Orbs are granted for every collider hit, including those on layers 15 and 28,
				// which give no experience.
				IncreaseOrb();
				// Experience also stops once eL.playerLevel reaches eL.limitLevel.
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (int j = 0; j < hits.Length; j++)
			{
				hit = hits[j];
				if (j == 0 && hit.collider.gameObject.layer != 15)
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
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		// Marking the weapon as drawn here lets Combo02 and later steps skip their own draw check
		// on the next swing.
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		// putTime is zeroed again after the strike, so its count restarts from the end of the
		// swing and not from its start.
		putTime = 0f;
		// After the strike clip ends, the player returns to Combo01toIdle on the ground or to
		// Jump02 in the air.
		yield return new WaitForSeconds(thisAnimation["Combo01"].length);
		if (isGround)
		{
			thisAnimation.Play("Combo01toIdle");
		}
		else
		{
			thisAnimation.Play("Jump02");
		}
	}

	/// <summary>
	/// Second step. Unlike Combo01, it draws the weapon and sets weaponState before the windup,
	/// then calls WeaponHand again when the strike starts.
	/// </summary>
	public virtual IEnumerator Combo02()
	{
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0f;
		SetAtkPower();
		StopCoroutine("Combo01");
		StopCoroutine("Combo03");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		putTime = 0f;
		thisAnimation.Stop("PutWeapon");
		if (weaponState == 0)
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		if (isGround)
		{
			thisAnimation.Play(anim[4]);
		}
		else
		{
			thisAnimation.Play("Combo02rAir");
		}
		// The wait is 0.01 shorter than the windup clip, so the strike clip is started just before
		// the windup finishes.
		yield return new WaitForSeconds(thisAnimation["Combo02r"].length - 0.01f);
		WeaponHand();
		if (isGround)
		{
			thisAnimation.Play(anim[5]);
		}
		else
		{
			thisAnimation.Play("Combo02Air");
		}
		AudioController.Play("Swish");
		if (skill11Lv != 0)
		{
			MagicSword();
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
		// This sweep always uses the raised 0.08 offset and the plain atkRange, whether grounded
		// or airborne. Only the hitFloat check differs, because it requires !isGround.
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
			{
				StopCoroutine(func[4]);
				StartCoroutine(func[4]);
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
			{
				StopCoroutine(func[4]);
				StartCoroutine(func[4]);
			}
		}
		if (isGround)
		{
			for (int i = 0; i < hits.Length; i++)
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
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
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
			for (int j = 0; j < hits.Length; j++)
			{
				hit = hits[j];
				if (j == 0 && hit.collider.gameObject.layer != 15)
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
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		yield return new WaitForSeconds(thisAnimation["Combo02"].length);
		if (isGround)
		{
			thisAnimation.Play("Combo02toIdle");
		}
		else
		{
			thisAnimation.Play("Jump02");
		}
	}

	/// <summary>
	/// Third step. It has the same structure as Combo02, but the windup clip anim[6] is used both
	/// on the ground and in the air.
	/// </summary>
	public virtual IEnumerator Combo03()
	{
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0f;
		SetAtkPower();
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo04");
		StopCoroutine("PutWeapon");
		putTime = 0f;
		thisAnimation.Stop("PutWeapon");
		if (weaponState == 0)
		{
			WeaponHand();
		}
		weaponState = 1;
		thisAnimation.RestoreBoneTexture("Hand_b");
		thisAnimation.Play(anim[6]);
		// As in Combo02, the wait is 0.01 short of the Combo03r clip's length.
		yield return new WaitForSeconds(thisAnimation["Combo03r"].length - 0.01f);
		WeaponHand();
		if (isGround)
		{
			thisAnimation.Play(anim[7]);
		}
		else
		{
			thisAnimation.Play("Combo03Air");
		}
		AudioController.Play("Swish");
		if (skill11Lv != 0)
		{
			MagicSword();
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
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
			{
				StopCoroutine(func[4]);
				StartCoroutine(func[4]);
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
			if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
			{
				StopCoroutine(func[4]);
				StartCoroutine(func[4]);
			}
		}
		if (isGround)
		{
			for (int i = 0; i < hits.Length; i++)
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
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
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
			for (int j = 0; j < hits.Length; j++)
			{
				hit = hits[j];
				if (j == 0 && hit.collider.gameObject.layer != 15)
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
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		yield return new WaitForSeconds(thisAnimation["Combo03"].length);
		if (isGround)
		{
			// The grounded recovery reuses the Combo01toIdle clip, not a Combo03-specific one.
			thisAnimation.Play("Combo01toIdle");
		}
		else
		{
			thisAnimation.Play("Jump02");
		}
	}

	/// <summary>
	/// Final step. There is no separate windup clip: the strike clip starts at once, and the hit is
	/// taken after a fixed 0.25 seconds.
	/// </summary>
	public virtual IEnumerator Combo04()
	{
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0f;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
		StopCoroutine("Combo01");
		StopCoroutine("Combo02");
		StopCoroutine("Combo03");
		// It also cancels ComboUp02 and Magic01Combo03_2, so this finisher can cut into those
		// routines when they were started by name.
		StopCoroutine("ComboUp02");
		StopCoroutine("Magic01Combo03_2");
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
		if (isGround)
		{
			thisAnimation.Play("Combo04");
		}
		else
		{
			thisAnimation.Play("Combo04Air");
		}
		yield return new WaitForSeconds(0.25f);
		AudioController.Play("Swish");
		if (skill11Lv != 0)
		{
			MagicSword();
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
		// The airborne sweep here serves the hitFloat check that restarts func[4].
		if (!isGround)
		{
			if (!(thisAnimTrans.localScale.x <= 0f))
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.right, atkDist, hitMask.value);
				if (Physics.SphereCast(thisTransform.position + new Vector3(0f - atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.right, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
			else
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.left, atkDist, hitMask.value);
				if (Physics.SphereCast(thisTransform.position + new Vector3(atkPointX, 0f, 0.005f), atkRange + 0.01f, Vector3.left, out hitFloat, atkDist, hitMask.value) && !isGround && hitFloat.collider != null)
				{
					StopCoroutine(func[4]);
					StartCoroutine(func[4]);
				}
			}
		}
		// This sweep runs in both states and reassigns hits, so both loops below always use the
		// raised, atkRange-sized sweep.
		if (!(thisAnimTrans.localScale.x <= 0f))
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		if (isGround)
		{
			for (int i = 0; i < hits.Length; i++)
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
				hit.collider.SendMessage("ProcessHp", atkPower, SendMessageOptions.DontRequireReceiver);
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
			for (int j = 0; j < hits.Length; j++)
			{
				hit = hits[j];
				if (j == 0 && hit.collider.gameObject.layer != 15)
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
				hit.collider.SendMessage("StageAtk", atkPower, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		// Fixed 0.3-second recovery wait before the idle or Jump02 clip, independent of any clip
		// length.
		yield return new WaitForSeconds(0.3f);
		if (isGround)
		{
			thisAnimation.Play("Combo01toIdle");
		}
		else
		{
			thisAnimation.Play("Jump02");
		}
	}

	/// <summary>
	/// Upward launcher. It stops a wider set of attack, magic, dodge and jump routines, including
	/// the four held in func[0] to func[3]. It hits after a fixed 0.24 seconds and then hands off
	/// to ComboUp02.
	/// </summary>
	public virtual IEnumerator ComboUp()
	{
		// canHitBonus is only ever raised here, never cleared.
		if (!canHitBonus)
		{
			canHitBonus = true;
		}
		AtkFlip();
		autoCombo = false;
		autoComboUp = false;
		autoComboDown = false;
		atkCurTime = 0f;
		SetAtkPower();
		thisAnimation.RestoreBoneTexture("Head");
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
		yield return new WaitForSeconds(0.24f);
		AudioController.Play("Swish");
		if (skill11Lv != 0)
		{
			MagicSword();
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
			// The sweep is raised to 0.12 above the transform, higher than the 0.08 used by the
			// regular combo steps.
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0f - atkPointX, 0.12f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		if (isGround)
		{
			for (int i = 0; i < hits.Length; i++)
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
				// Damage is scaled by 1.2: an atkPower of 50 sends 60. Grounded hits use
				// ProcessHpFall instead of ProcessHp.
				hit.collider.SendMessage("ProcessHpFall", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		if (!isGround)
		{
			for (int j = 0; j < hits.Length; j++)
			{
				hit = hits[j];
				if (j == 0 && hit.collider.gameObject.layer != 15)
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
				// Airborne hits get the same 1.2 scaling, sent through ProcessHpAir.
				hit.collider.SendMessage("ProcessHpAir", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", atkPower * 1.2f, SendMessageOptions.DontRequireReceiver);
				IncreaseOrb();
				if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel)
				{
					IncreaseExp();
				}
			}
		}
		putTime = 0f;
		yield return new WaitForSeconds(0.09f);
		// Starting the follow-up by name is what lets Combo04's StopCoroutine("ComboUp02") cancel
		// it.
		StartCoroutine("ComboUp02");
	}
}
