/*
 * Handles a bomb enemy's reaction to hits and its death fall. The ProcessHp family rolls defense
 * and critical damage, lowers hp, and then restarts a hurt, fall or fall-dead coroutine by name.
 * When hp reaches zero it first runs a one-shot death routine. The dead-fall coroutines seed
 * shared fields (fallCount, fallSpeedx, fallX, jumpSpeed, fallAnim, jumpAir), which FallDead and
 * the jump-speed tables read afterwards. FirstDeadDo may behead the enemy, spawning either a head
 * or a burst of pieces, and the behead flag it sets changes ThrowOutDead's launch speeds. Most
 * coroutines are stopped and started by string name, so each stop-then-start pair restarts a
 * single instance rather than stacking copies.
 */
using UnityEngine;
using System.Collections;

public partial class BombEnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// Starts a death fall with no damage text. It resets the fall state and clears ai, then picks
	/// a horizontal speed: 0.3–0.32 with a small random z drift when behead is set, otherwise
	/// 0.15–0.3 with no drift. It picks a fall count, stops hurt clips and attack coroutines, and
	/// emits particles. After 0.8 seconds it moves the object to layer 14.
	/// </summary>
	public virtual IEnumerator ThrowOutDead ( float damage  )  {
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		if (behead)
		{
			fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
			fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);

		}else
		{
			fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
			fallSpeedz = 0;

		}
		// The int overload of Random.Range excludes its upper bound, so f is 0, 1 or 2. On the
		// ground that maps to a fall count of 5, 3 or 4; in the air every value gives 2.
		f = 	UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0) fallCount = 5;
			if (f == 1) fallCount = 3;
			if (f == 2) fallCount = 4;
		}
		if (!isGround)
		{
			if (f == 0) fallCount = 2;
			if (f == 1) fallCount = 2;
			if (f == 2) fallCount = 2;

		}
		// This must follow the fall-count choice because FirstJumpSpeed reads fallCount. With
		// counts 2–5 it always assigns jumpSpeed; for example, count 5 gives 1.7–1.9.
		FirstJumpSpeed ( ) ;
		if (!isGround)
			jumpAir = true;
		fallAnim = true;
		// fallX takes the opposite sign to the sprite's x scale: a positive scale gives fallX =
		// -fallSpeedx, and a zero or negative scale gives +fallSpeedx.
		if (thisAnimTrans.localScale.x > 0)
			fallX = - fallSpeedx;
		else
			this.fallX = this.fallSpeedx;
		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		// Hurt02, Hurt03 and Hurt04 sit in an else-if chain after JumpBuffter, so they are checked
		// only when JumpBuffter is not playing, and at most one clip of this chain is stopped. The
		// Defense, Hurt01, Jump and HurtR checks are independent of the chain.
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else
		if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else
		if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else
		if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		// The particle settings are written on every death before Play, so the emitter restarts at
		// rate 40 with a start size anywhere in 0.04–0.05.
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		// Stopping by name only affects coroutines that were started with the string overload of
		// StartCoroutine.
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		// The layer switch is delayed by 0.8 seconds, so the object keeps its previous layer until
		// then; if this coroutine is stopped during the wait, the switch never happens.
		yield return new WaitForSeconds ( 0.8f ) ;
		gameObject.layer = 14;
	}

	/// <summary>
	/// Uses the same death-fall setup as ThrowOutDead, with four differences: a faster 0.5–0.6
	/// speed range, the throw jump table, a throw-style damage number, and fallSpeedz left at
	/// whatever value it last held.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallDeadThrow ( float damage  )  {
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
		f = 	UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0) fallCount = 5;
			if (f == 1) fallCount = 3;
			if (f == 2) fallCount = 4;
		}
		if (!isGround)
		{
			if (f == 0) fallCount = 2;
			if (f == 1) fallCount = 2;
			if (f == 2) fallCount = 2;

		}
		// FirstJumpSpeedThrow launches higher for large counts: count 5 gives 2–2.2 and count 4
		// gives 1.9–2, versus 1.7–1.9 and 1.6–1.7 in FirstJumpSpeed.
		FirstJumpSpeedThrow ( ) ;
		if (!isGround)
			jumpAir = true;
		fallAnim = true;
		if (thisAnimTrans.localScale.x > 0)
			fallX = - fallSpeedx;
		else
			this.fallX = this.fallSpeedx;
		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else
		if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else
		if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else
		if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		// The cast truncates toward zero, so a damage of 12.9 is shown as 12.
		DamageTextThrow ( (int) damage ) ;
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		yield return new WaitForSeconds ( 0.8f ) ;
		gameObject.layer = 14;
	}

	/// <summary>
	/// Death fall for a thrown-hit kill. It uses a slower 0.2–0.3 speed range and a fall count of 2
	/// or 3 whether grounded or airborne, and it shows no damage text.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallDeadThrowHit ( float damage  )  {
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		// Only f == 1 gives 3 and the other two values give 2, so a count of 3 comes up about one
		// time in three.
		f = 	UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0) fallCount = 2;
			if (f == 1) fallCount = 3;
			if (f == 2) fallCount = 2;
		}
		if (!isGround)
		{
			if (f == 0) fallCount = 2;
			if (f == 1) fallCount = 3;
			if (f == 2) fallCount = 2;

		}
		FirstJumpSpeedThrow ( ) ;
		if (!isGround)
			jumpAir = true;
		fallAnim = true;
		if (thisAnimTrans.localScale.x > 0)
			fallX = - fallSpeedx;
		else
			this.fallX = this.fallSpeedx;
		if (thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		if (thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		if (thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		if (thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else
		if (thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else
		if (thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else
		if (thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		if (thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		yield return new WaitForSeconds ( 0.8f ) ;
		gameObject.layer = 14;
	}

	/// <summary>
	/// Runs one step of the death fall. It sets gravity to 9 and, while grounded with falls left,
	/// sets fallCounting and jump. It then plays Fall01 or Fall02 according to fallAnim and moves
	/// the transform by fallMove scaled by Time.deltaTime. When grounded with a count of zero, it
	/// plays FallDownDead instead and starts Twink after 0.15 seconds; in that case the translation
	/// happens only after the wait.
	/// </summary>
	public virtual IEnumerator FallDead ( )  {
		this.gravity = 9;
		if (isGround)
		{
			if (fallCount > 0)
			{
				this.fallCounting = true;
			}
		}
		if (isGround)
		{
			if (fallCount > 0)
			{
				this.jump = true;
			}
		}
		// Both Play calls use PlayMode.StopAll, so only one fall clip plays. If FallAnim runs
		// between calls, the two clips alternate.
		if (this.fallAnim)
			this.thisAnim.Play("Fall01", PlayMode.StopAll);
		if (fallAnim == false)
			this.thisAnim.Play("Fall02", PlayMode.StopAll);
		// This check comes after the fall clip is chosen, so FallDownDead replaces Fall01 or
		// Fall02 within the same step.
		if (isGround)
		{
			if (fallCount == 0)
			{
				AudioController.Play("FallDown");
				thisAnim.Play("FallDownDead", PlayMode.StopAll);
				gameObject.layer = 14;
				// fallDead and canThrowHit are cleared before the yield, so they are already false
				// during the 0.15-second wait.
				this.fallDead = false;
				this.canThrowHit = false;
				yield return new WaitForSeconds ( 0.15f ) ;
				StartCoroutine (Twink () ) ;
			}
		}
		// fallMove is in units per second. For example, a fallX of -0.2 over a 0.02-second frame
		// moves x by -0.004 in the transform's local space, which is Translate's default.
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz;
		this.thisTransform.Translate(fallMove * Time.deltaTime);
	}

	/// <summary>
	/// Sets the first launch speed from fallCount. Counts 2 and 3 share 1.5–1.6, and any count
	/// outside 2–5 leaves jumpSpeed unchanged.
	/// </summary>
	public virtual void FirstJumpSpeed ( )  {
		if (fallCount == 5)
			this.jumpSpeed = UnityEngine.Random.Range(1.7f, 1.9f);
		if (fallCount == 4)
			this.jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		if (fallCount == 3)
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		if (fallCount == 2)
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
	}

	/// <summary>
	/// Uses lower ranges than FirstJumpSpeed and adds count 1 (1–1.1), so each smaller count gives
	/// a weaker jump. For example, count 4 drops from 1.6–1.7 to 1.4–1.5. Counts of 0 or above 5
	/// leave jumpSpeed unchanged.
	/// </summary>
	public virtual void SecondJumpSpeed ( )  {
		if (fallCount == 5)
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		if (fallCount == 4)
			this.jumpSpeed = UnityEngine.Random.Range(1.4f, 1.5f);
		if (fallCount == 3)
			this.jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
		if (fallCount == 2)
			this.jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		if (fallCount == 1)
			this.jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
	}

	/// <summary>
	/// Counts 3 and 2 match FirstJumpSpeed exactly; only counts 4 and 5 are raised.
	/// </summary>
	public virtual void FirstJumpSpeedThrow ( )  {
		if (fallCount == 5)
			this.jumpSpeed = UnityEngine.Random.Range(2f, 2.2f);
		if (fallCount == 4)
			this.jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
		if (fallCount == 3)
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		if (fallCount == 2)
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
	}

	/// <summary>
	/// Throw version of SecondJumpSpeed. Counts 5 to 3 stay higher (1.9–2, 1.7–1.8, 1.6–1.7), while
	/// counts 2 and 1 match the non-throw table.
	/// </summary>
	public virtual void SecondJumpSpeedThrow ( )  {
		if (fallCount == 5)
			this.jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
		if (fallCount == 4)
			this.jumpSpeed = UnityEngine.Random.Range(1.7f, 1.8f);
		if (fallCount == 3)
			this.jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		if (fallCount == 2)
			this.jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		if (fallCount == 1)
			this.jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
	}

	/// <summary>
	/// Sets fallAnim to the opposite of the fall clip now playing, so the next FallDead picks the
	/// other clip. If neither clip is playing, the flag is left as it is.
	/// </summary>
	public virtual void FallAnim ( )  {
		if (this.thisAnim.IsPlaying("Fall01"))
			this.fallAnim = false;
		if (this.thisAnim.IsPlaying("Fall02"))
			this.fallAnim = true;
	}

	/// <summary>
	/// Performs the death side effects. Callers guard it with firstDead, which is cleared at the
	/// end so a second lethal hit does not repeat them.
	/// </summary>
	public virtual void FirstDeadDo ( )  {
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		// Select is sent to gl only when atkStart is set. DontRequireReceiver means no error is
		// raised if nothing handles the message.
		if (atkStart)
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		float v = UnityEngine.Random.value;
		// Random.value lies in 0–1, so the behead branch runs about 40% of the time. Inside it, n
		// > 0.4 spawns pieces about 60% of the time, and the rest of the time a single head is
		// spawned.
		if (v > 0.6f)
		{
			this.thisAnim.HideBone("Head", true);
			this.thisAnim.HideBone("Eye", true);
			// This layer change is immediate, unlike the delayed switch in the death-fall
			// coroutines.
			gameObject.layer = 14;
			this.behead = true;
			float n = UnityEngine.Random.value;
			if (n > 0.4f)
			{
				this.SpawnPiece ( ) ;
			}else
			{
				// The head comes from the Enemy pool, 0.2 units above the body with no rotation,
				// and its sprite is looked up by headName.
				enemyHeadInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(this.enemyHeadPrefab, thisTransform.position + new Vector3(0f, 0.2f, 0f), Quaternion.Euler(0f, 0f, 0f));
				Behead bh = (Behead) (enemyHeadInstance.gameObject.GetComponent(typeof (Behead)));
				bh.headSprite.spriteId = bh.headSprite.GetSpriteIdByName( headName );
				if (headUseBloody)
					bh.usePar = true;
				else
					bh.usePar = false;
				// The head's x scale is forced to +1 or -1 to follow the sign of the body's scale.
				if (thisAnimTrans.localScale.x > 0)
				{
					Vector3 headScale = enemyHeadInstance.localScale;
					headScale.x = 1;
					enemyHeadInstance.localScale = headScale;
				}else
				{
					Vector3 headScale = enemyHeadInstance.localScale;
					headScale.x = -1;
					enemyHeadInstance.localScale = headScale;
				}
				// The field is cleared once the head is set up, so this object keeps no reference
				// to the pooled head.
				enemyHeadInstance = null;
				// The int overload excludes 3, so pBehead is 1 or 2 and each bleed sound plays
				// about half the time.
				int pBehead = UnityEngine.Random.Range(1, 3);
				if (pBehead == 1)
					AudioController.Play("Bleed2");
				else
					AudioController.Play("Bleed");
			}
		}
		float p = UnityEngine.Random.value;
		if (p > 0.5f)
			AudioController.Play("EnemyDead");
		// EnemyKill is reported on every call, whether or not the enemy was beheaded.
		playerCtrl.EnemyKill();
		firstDead = false;
	}

	/// <summary>
	/// Plays the Behead sound and spawns ten pieces from GamePool, all 0.15 units above the enemy.
	/// Each piece is told by message which gravity and sprite variant to use. pieceInstance is
	/// reassigned each time and ends up holding the last piece. SendMessage without options logs an
	/// error if a piece has no receiver.
	/// </summary>
	public virtual void SpawnPiece ( )  {
		AudioController.Play("Behead");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite02");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite04");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y + 0.15f, thisTransform.position.z), Quaternion.Euler(0f, 0f, 0f));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite05");
	}

	/// <summary>
	/// Death side effects for thrown-hit kills. It does the same removal, locator message, camera
	/// shake and Select call as FirstDeadDo, but has no behead roll, no death sound and no
	/// EnemyKill report.
	/// </summary>
	public virtual void FirstDeadDoNoBehead ( )  {
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		if (atkStart)
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		firstDead = false;
	}

	/// <summary>
	/// Handles a normal hit. It cancels jump attacks and dashes and breaks any freeze, then picks
	/// one of three outcomes. With neither hurt nor defense in progress, it rolls against defRate;
	/// during a hurt, the hit always lands; during defense, it only restarts Defense. SoundFX plays
	/// in every case.
	/// </summary>
	public virtual void ProcessHp ( int damage  )  {
		if (jumpAtk)
			this.jumpAtk = false;
		if (dash)
			this.dash = false;
		if (dashDir)
			this.dashDir = false;
		this.thisAnim.Stop("Dash");
		FreezeBreak();
		if (startHurt == false && startDefense == false)
		{
			// A roll below defRate blocks only when the enemy is grounded, not falling and not in
			// a Freeze clip; otherwise the hit lands. With a defRate of 0.3, about 30% of such
			// grounded hits are blocked.
			float i = UnityEngine.Random.value;
			if (i < defRate)
			{
				if (isGround)
					if (fall == false)
					{
						// The Freeze01 and Freeze02 checks run after FreezeBreak, so they read the
						// clip state FreezeBreak left behind.
						if (this.thisAnim.IsPlaying("Freeze01") == false && this.thisAnim.IsPlaying("Freeze02") == false)
							{
								this.StopCoroutine("Defense");
								StartCoroutine ( "Defense" ) ;
							}
							else
							{
								// HitIncrease is restarted on gameLogic rather than on this
								// object, keeping one instance running there with the argument 1.
								this.gameLogic.StopCoroutine("HitIncrease");
								this.gameLogic.StartCoroutine("HitIncrease", 1);
								// Crit roll: if cri is below gameLogic.criRate, damage is scaled
								// by criBuffer and truncated; for example, damage 7 with a
								// criBuffer of 1.5 gives 10. Otherwise dmg equals damage.
								cri = UnityEngine.Random.value;
								if (cri < this.gameLogic.criRate)
								{
									dmg = (int) (damage * this.criBuffer);
									DamageTextCri ( dmg ) ;
								}else
								{
									dmg = damage;
									DamageText ( dmg ) ;
								}
								// hp is lowered only while positive. A hit on an enemy already at
								// zero or below skips the subtraction and goes straight to the
								// death branch, which restarts ApplyDamageFallDead without
								// repeating FirstDeadDo.
								if (hp > 0)
									hp -= dmg;
								if (hp > 0)
								{
									if (isGround && fall == false)
									{
										StopCoroutine("ApplyDamage");
										// The reaction coroutines receive the raw damage, not the
										// crit-adjusted dmg.
										StartCoroutine ( "ApplyDamage", damage ) ;
									}
									if (!isGround || fall == true)
									{
										// Every fall-related coroutine is stopped by name first,
										// so only the newly started reaction runs.
										StopCoroutine("AllowAtk");
										StopCoroutine("ApplyDamageFall");
										StopCoroutine("ApplyDamageFallThrow");
										StopCoroutine("ApplyDamageFallThrowHit");
										StopCoroutine("ApplyDamageFallDead");
										StopCoroutine("ApplyDamageFallDeadThrow");
										StopCoroutine("ApplyDamageFallDeadThrowHit");
										StopCoroutine("FallThrow");
										StopCoroutine("FallThrowDead");
										StartCoroutine ( "ApplyDamageFall", damage ) ;
									}
								}
								// For example, hp 12 hit for 15 becomes -3. FirstDeadDo then runs
								// if firstDead is still set, and the dead-fall reaction starts.
								if (hp <= 0)
								{
									if (firstDead)
										FirstDeadDo ( ) ;
									StopCoroutine("AllowAtk");
									StopCoroutine("ApplyDamageFall");
									StopCoroutine("ApplyDamageFallThrow");
									StopCoroutine("ApplyDamageFallThrowHit");
									StopCoroutine("ApplyDamageFallDead");
									StopCoroutine("ApplyDamageFallDeadThrow");
									StopCoroutine("ApplyDamageFallDeadThrowHit");
									StopCoroutine("FallThrow");
									StopCoroutine("FallThrowDead");
									StartCoroutine ( "ApplyDamageFallDead", damage ) ;
								}

							}
					}
				// This is a separate check, not the else of the grounded block. It covers a roll
				// below defRate when the enemy is airborne or already falling, and that hit always
				// lands.
				if (!isGround || fall == true)
				{
					this.gameLogic.StopCoroutine("HitIncrease");
					this.gameLogic.StartCoroutine("HitIncrease", 1);
					cri = UnityEngine.Random.value;
					if (cri < this.gameLogic.criRate)
					{
						dmg = (int) (damage * this.criBuffer);
						DamageTextCri ( dmg ) ;
					}else
					{
						dmg = damage;
						DamageText ( dmg ) ;
					}
					if (hp > 0)
						hp -= dmg;
					if (hp > 0)
					{
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallThrow");
						StopCoroutine("ApplyDamageFallThrowHit");
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("ApplyDamageFallDeadThrow");
						StopCoroutine("ApplyDamageFallDeadThrowHit");
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						StartCoroutine ( "ApplyDamageFall", damage ) ;
					}
					if (hp <= 0)
					{
						if (firstDead)
							FirstDeadDo ( ) ;
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallThrow");
						StopCoroutine("ApplyDamageFallThrowHit");
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("ApplyDamageFallDeadThrow");
						StopCoroutine("ApplyDamageFallDeadThrowHit");
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						StartCoroutine ( "ApplyDamageFallDead", damage ) ;
					}

				}
			}
			// i >= defRate is the complement of the block roll, so exactly one of the two branches
			// runs per hit.
			if (i >= defRate)
			{
				this.gameLogic.StopCoroutine("HitIncrease");
				this.gameLogic.StartCoroutine("HitIncrease", 1);
				cri = UnityEngine.Random.value;
				if (cri < this.gameLogic.criRate)
				{
					dmg = (int) (damage * this.criBuffer);
						DamageTextCri ( dmg ) ;
				}else
				{
					dmg = damage;
						DamageText ( dmg ) ;
				}
				if (hp > 0)
					hp -= dmg;
				if (hp > 0)
				{
					if (isGround && fall == false)
					{
						StopCoroutine("ApplyDamage");
						StartCoroutine ( "ApplyDamage", damage ) ;
					}
					if (!isGround || fall == true)
					{
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallThrow");
						StopCoroutine("ApplyDamageFallThrowHit");
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("ApplyDamageFallDeadThrow");
						StopCoroutine("ApplyDamageFallDeadThrowHit");
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						StartCoroutine ( "ApplyDamageFall", damage ) ;
					}
				}
				if (hp <= 0)
				{
					if (firstDead)
						FirstDeadDo ( ) ;
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallThrow");
					StopCoroutine("ApplyDamageFallThrowHit");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("ApplyDamageFallDeadThrow");
					StopCoroutine("ApplyDamageFallDeadThrowHit");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine ( "ApplyDamageFallDead", damage ) ;
				}

			}
		}else
		if (startHurt == true)
		{
			// During a hurt the defense roll is skipped and the hit always lands, with the same
			// crit, hp and reaction steps.
			this.gameLogic.StopCoroutine("HitIncrease");
			this.gameLogic.StartCoroutine("HitIncrease", 1);
			cri = UnityEngine.Random.value;
			if (cri < this.gameLogic.criRate)
			{
				dmg = (int) (damage * this.criBuffer);
						DamageTextCri ( dmg ) ;
			}else
			{
				dmg = damage;
						DamageText ( dmg ) ;
			}
			if (hp > 0)
				hp -= dmg;
			if (hp > 0)
			{
				if (isGround && fall == false)
				{
					StopCoroutine("ApplyDamage");
					StartCoroutine ( "ApplyDamage", damage ) ;
				}
				if (!isGround || fall == true)
				{
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallThrow");
					StopCoroutine("ApplyDamageFallThrowHit");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("ApplyDamageFallDeadThrow");
					StopCoroutine("ApplyDamageFallDeadThrowHit");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine ( "ApplyDamageFall", damage ) ;
				}
			}
			if (hp <= 0)
			{
				if (firstDead)
					FirstDeadDo ( ) ;
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine ( "ApplyDamageFallDead", damage ) ;
			}

		}else
		if (startDefense == true)
		{
			// During a defense the hit deals no damage and shows no number; only Defense is
			// restarted.
			StopCoroutine("Defense");
			StartCoroutine ( "Defense" ) ;
		}
		SoundFX ( ) ;
	}

	/// <summary>
	/// Handles an airborne hit. There is no defense roll and no grounded hurt; after the crit and
	/// hp steps it starts ApplyDamageFall, or ApplyDamageFallDead once hp is at or below zero.
	/// </summary>
	public virtual void ProcessHpAir ( int damage  )  {
		if (jumpAtk)
			this.jumpAtk = false;
		if (dash)
			this.dash = false;
		if (dashDir)
			this.dashDir = false;
		this.thisAnim.Stop("Dash");
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		FreezeBreak();
		cri = UnityEngine.Random.value;
		if (cri < this.gameLogic.criRate)
		{
				dmg = (int) (damage * this.criBuffer);
						DamageTextCri ( dmg ) ;
		}else
		{
				dmg = damage;
						DamageText ( dmg ) ;
		}
		if (hp > 0)
			hp -= dmg;
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine ( "ApplyDamageFall", damage ) ;
		}

		if (hp <= 0)
		{
			if (firstDead)
				FirstDeadDo ( ) ;
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine ( "ApplyDamageFallDead", damage ) ;
		}

		SoundFX ( ) ;
	}

	/// <summary>
	/// Handles a hit from a thrown object. Unlike the other two handlers, it does not restart
	/// HitIncrease or call FreezeBreak. It uses the ThrowHit reaction coroutines, and on death it
	/// runs FirstDeadDoNoBehead instead of FirstDeadDo.
	/// </summary>
	public virtual void ProcessHpThrowHit ( int damage  )  {
		if (jumpAtk)
			this.jumpAtk = false;
		if (dash)
			this.dash = false;
		if (dashDir)
			this.dashDir = false;
		this.thisAnim.Stop("Dash");
		cri = UnityEngine.Random.value;
		if (cri < this.gameLogic.criRate)
		{
				dmg = (int) (damage * this.criBuffer);
						DamageTextCri ( dmg ) ;
		}else
		{
				dmg = damage;
						DamageText ( dmg ) ;
		}
		if (hp > 0)
			hp -= dmg;
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine ( "ApplyDamageFallThrowHit", damage ) ;
		}

		if (hp <= 0)
		{
			if (firstDead)
				FirstDeadDoNoBehead ( ) ;
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			// ApplyDamageFallDeadThrowHit sets up the dead fall with its 2-or-3 fall count and the
			// throw jump table.
			StartCoroutine ( "ApplyDamageFallDeadThrowHit", damage ) ;

		}

		SoundFX ( ) ;
	}
}
