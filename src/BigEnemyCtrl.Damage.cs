/*
 * Applies damage to a large enemy and runs its death and loot effects. The ProcessHp variants roll
 * a critical hit against gameLogic.criRate, show the number through DamageText or DamageTextCri
 * (which also spawn flashes and blood and call Steal), lower hp, then restart a hit-reaction
 * coroutine by name: ApplyDamage on the ground, ApplyDamageFall in the air or while falling,
 * ApplyDamageFallDead once hp is at or below zero. The firstDead flag lets the one-time death work
 * (FirstDeadDo or FirstDeadDoNoBehead) run only once. The skill paths ProcessHpAdd and
 * ProcessHpElectric skip the crit roll and use DamageTextThrow. Coroutines are started with string
 * names because StopCoroutine(string) only stops coroutines started that way.
 */
using UnityEngine;
using System.Collections;

public partial class BigEnemyCtrl : MonoBehaviour
{
	#region FallDead
	/// <summary>
	/// Has no loop, so each run moves the body by a single frame's step of fallMove. It also
	/// restarts whichever fall clip fallAnim selects. The landing branch is the only place it
	/// yields.
	/// </summary>
	public virtual IEnumerator FallDead()
	{
		gravity = 9f;

		// While landing with bounces left in fallCount, sets both fallCounting and jump.
		if(isGround && fallCount > 0)	{fallCounting = true;}
		if(isGround && fallCount > 0)	{jump = true;}
		// Exactly one of these two plays, since fallAnim is either true or false; FallAnim flips
		// the flag to alternate the clips.
		if(fallAnim)	{thisAnim.Play("Fall01", PlayMode.StopAll);}
		if(!fallAnim)	{thisAnim.Play("Fall02", PlayMode.StopAll);}

		// Landing with no bounces left ends the fall: the death clip plays, the object moves to
		// layer 14 and fallDead is cleared. After the 0.15 s wait, Twink starts and the translate
		// below still runs once.
		if(isGround && fallCount == 0)
		{
			AudioController.Play("FallDown");
			thisAnim.Play("FallDownDead", PlayMode.StopAll);
			gameObject.layer = 14;
			fallDead = false;
			yield return new WaitForSeconds(0.15f);
			StartCoroutine(Twink());
		}

		// The speeds are per second; multiplying by Time.deltaTime turns them into this frame's
		// displacement.
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz;
		thisTransform.Translate(fallMove * Time.deltaTime);
	}

	/// <summary>
	/// Picks jumpSpeed from the remaining bounce count, so fewer bounces give lower jumps. Any
	/// fallCount other than 3 or 2 leaves jumpSpeed as it was.
	/// </summary>
	public virtual void FirstJumpSpeed()
	{
		if(fallCount == 3)	{jumpSpeed = Random.Range(1f, 1.1f);}
		if(fallCount == 2) 	{jumpSpeed = Random.Range(0.9f, 1f);}
	}

	/// <summary>
	/// Same as FirstJumpSpeed but also covers fallCount 1 with the lowest range, 0.8 to 0.9.
	/// </summary>
	public virtual void SecondJumpSpeed()
	{
		if(fallCount == 3)	{jumpSpeed = Random.Range(1f, 1.1f);}
		if(fallCount == 2)	{jumpSpeed = Random.Range(0.9f, 1f);}
		if(fallCount == 1)	{jumpSpeed = Random.Range(0.8f, 0.9f);}
	}

	/// <summary>
	/// If neither fall clip is playing, fallAnim keeps its value.
	/// </summary>
	public virtual void FallAnim()
	{
		if(thisAnim.IsPlaying("Fall01"))	{fallAnim = false;}
		if(thisAnim.IsPlaying("Fall02"))	{fallAnim = true;}
	}

	/// <summary>
	/// Runs the one-time death work: removes the enemy from the tracked array, despawns its
	/// locator, shakes the camera, may behead it, plays the death sound and credits the kill.
	/// Clearing firstDead at the end keeps later hits from repeating it.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);

		cameraCtrl.Shake04();
		if(atkStart)	{gl.SendMessage("SelectBig", SendMessageOptions.DontRequireReceiver);}
		
		// Half of deaths (t > 0.5) behead. Of those, 60% (r > 0.4) burst into pieces and 40% drop
		// a head, so overall 30% pieces and 20% head.
		float t = Random.value;
		if(t > 0.5f)
		{
			thisAnim.HideBone("Head", true);
			gameObject.layer = 14;
			behead = true;
			float r = Random.value;
			if(r > 0.4f)
			{
				SpawnPiece();
			}
			else
			{
				// Spawns the head 0.2 above the body and gives its sprite the one named by
				// headName.
				enemyHeadInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyHeadPrefab, thisTransform.position+(new Vector3(0f, 0.2f, 0f)), Quaternion.Euler(0, 0, 0));
				Behead head = (Behead)enemyHeadInstance.gameObject.GetComponent(typeof(Behead));

				head.headSprite.spriteId = head.headSprite.GetSpriteIdByName(headName);
				if(headUseBloody)	{head.usePar = true;}
				else	{head.usePar = false;}

				// Sets the head's x scale to exactly 1 or -1 to match the body's facing, which
				// drops any other x scale the pooled head had.
				if(thisAnimTrans.localScale.x > 0)
				{
					int thisReverse = 1;
					Vector3 thisScale;
					thisScale = enemyHeadInstance.localScale;
					thisScale.x = thisReverse;
					enemyHeadInstance.localScale = thisScale;
				}
				else
				{
					int thisReverse = -1;
					Vector3 thisScale;
					thisScale = enemyHeadInstance.localScale;
					thisScale.x = thisReverse;
					enemyHeadInstance.localScale = thisScale;
				}
				// The head stays spawned. Clearing the field only drops this script's reference.
				enemyHeadInstance = null;

				// Integer Random.Range excludes its upper bound, so s is 1 or 2 and each bleed
				// sound has an even chance.
				int s = Random.Range(1,3);
				if(s == 1)	{AudioController.Play("Bleed2");}
				else	{AudioController.Play("Bleed");}
			}
		}

		AudioController.Play("BigEnemyDead");

		playerCtrl.EnemyKill();
		firstDead = false;
	}

	/// <summary>
	/// Spawns ten pieces from GamePool, all 0.15 above the body. Each gets a Gravity and a Sprite
	/// message that pick its motion and look. These SendMessage calls use the default option, which
	/// logs an error if nothing on the piece receives the message.
	/// </summary>
	public virtual void SpawnPiece()
	{
		AudioController.Play("Behead");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite02");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite04");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite03");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite05");

		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x, thisTransform.position.y+0.15f, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite05");
	}

	/// <summary>
	/// The same bookkeeping as FirstDeadDo without beheading. It plays no death sound and does not
	/// call playerCtrl.EnemyKill.
	/// </summary>
	public virtual void FirstDeadDoNoBehead()
	{
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);

		cameraCtrl.Shake04();
		if(atkStart)	{gl.SendMessage("SelectBig", SendMessageOptions.DontRequireReceiver);}

		firstDead = false;
	}
	#endregion

	#region ProcessHp
	/// <summary>
	/// Main hit path; a catching enemy ignores all of it. It cancels any dash, restarts the combo
	/// counter on gameLogic, rolls a crit, subtracts hp, then picks a reaction from ground state.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		if(!catching)
		{
			// Cancels an in-progress dash so the hit reaction is not overridden by dash movement.
			if(dash)	{dash = false;}
			if(dashDir)	{dashDir = false;}
			thisAnim.Stop("Dash");
			StopCoroutine("DashStart");
			StopCoroutine("DashDirStart");

			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease",1);

			// A crit happens when the roll is below criRate: with criRate 0.2, about one hit in
			// five.
			cri = Random.value;
			if(cri < gameLogic.criRate)
			{	
				// The cast truncates: damage 15 with criBuffer 1.5 gives 22.
				dmg = (int)(damage * criBuffer);
				DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				DamageText(dmg);
			}

			// Only a living enemy loses hp, but one hit can take it below zero (hp 5, dmg 22 gives
			// -17). The reaction coroutines receive the raw damage, not dmg.
			if(hp > 0)	{hp -= dmg;}

			if(hp > 0)
			{
				// Grounded and not already falling uses the standing hit reaction. Otherwise every
				// fall-related coroutine is stopped first so only one ApplyDamageFall runs.
				if(isGround && !fall)
				{
					StopCoroutine("ApplyDamage");
					StartCoroutine("ApplyDamage",damage);
				}
				if(!isGround || fall)
				{
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine("ApplyDamageFall",damage);
				}
			}
			// FirstDeadDo runs only on the killing blow. ApplyDamageFallDead is restarted on this
			// and every later hit while hp stays at or below zero.
			if(hp <= 0)
			{
				if(firstDead)	{FirstDeadDo();}

				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFallDead",damage);
			}

			SoundFX();
		}
	}

	/// <summary>
	/// Follows ProcessHp, except a living enemy has a 10% chance (t &gt; 0.9) of being knocked into
	/// the falling reaction even when grounded.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		if(!catching)
		{
			if(dash)	{dash = false;}
			if(dashDir)	{dashDir = false;}
			thisAnim.Stop("Dash");
			StopCoroutine("DashStart");
			StopCoroutine("DashDirStart");

			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease",1);

			cri = Random.value;
			if(cri < gameLogic.criRate)
			{	
				dmg = (int)(damage * criBuffer);
				DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				DamageText(dmg);
			}

			if(hp > 0)	{hp -= dmg;}

			if(hp > 0)
			{
				float t = Random.value;
				if(t > 0.9f)
				{
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine("ApplyDamageFall",damage);
				}
				else
				{
					if(isGround && !fall)
					{
						StopCoroutine("ApplyDamage");
						StartCoroutine("ApplyDamage",damage);
					}
					if(!isGround || fall)
					{
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						StartCoroutine("ApplyDamageFall",damage);
					}
				}
			}
			if(hp <= 0)
			{
				if(firstDead)	{FirstDeadDo();}

				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFallDead",damage);
			}

			SoundFX();
		}
	}

	/// <summary>
	/// Like ProcessHp but also cancels jumpAtk, and a surviving enemy always gets the falling
	/// reaction whatever its ground state.
	/// </summary>
	public virtual void ProcessHpAirForce(int damage)
	{
		if(!catching)
		{
			if(jumpAtk)	{jumpAtk = false;}
			if(dash)	{dash = false;}
			if(dashDir)	{dashDir = false;}
			thisAnim.Stop("Dash");
			StopCoroutine("DashStart");
			StopCoroutine("DashDirStart");

			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease",1);

			cri = Random.value;
			if(cri < gameLogic.criRate)
			{	
				dmg = (int)(damage * criBuffer);
				DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				DamageText(dmg);
			}

			if(hp > 0)	{hp -= dmg;}

			if(hp > 0)
			{
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFall",damage);
			}
			if(hp <= 0)
			{
				if(firstDead)	{FirstDeadDo();}

				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFallDead",damage);
			}

			SoundFX();
		}
	}

	/// <summary>
	/// Takes the same branches as ProcessHpAir, including the 10% forced fall.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		if(!catching)
		{
			if(dash)	{dash = false;}
			if(dashDir)	{dashDir = false;}
			thisAnim.Stop("Dash");
			StopCoroutine("DashStart");
			StopCoroutine("DashDirStart");

			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease",1);

			cri = Random.value;
			if(cri < gameLogic.criRate)
			{	
				dmg = (int)(damage * criBuffer);
				DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				DamageText(dmg);
			}

			if(hp > 0)	{hp -= dmg;}

			if(hp > 0)
			{
				float t = Random.value;
				if(t > 0.9f)
				{
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine("ApplyDamageFall",damage);
				}
				else
				{
					if(isGround && !fall)
					{
						StopCoroutine("ApplyDamage");
						StartCoroutine("ApplyDamage",damage);
					}
					if(!isGround || fall)
					{
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						StartCoroutine("ApplyDamageFall",damage);
					}
				}
			}
			if(hp <= 0)
			{
				if(firstDead)	{FirstDeadDo();}

				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFallDead",damage);
			}

			SoundFX();
		}
	}
	#endregion

	#region Steal
	/// <summary>
	/// Makes up to three independent loot rolls per hit. Each one is limited by its own charges:
	/// stealNum for the skill, stealNumOutfit for both outfit rolls.
	/// </summary>
	public virtual void Steal()
	{
		if(gameLogic.skill09Lv > 0 && stealNum > 0)
		{
			float t = Random.value;
			if(t < gameLogic.stealRate)
			{
				// Skill levels 1 and 2 drop one coin. Level 3 and above drops two or three coins
				// with even odds, and a success still uses only one charge.
				if(gameLogic.skill09Lv < 3)
				{
					coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					float s = Random.value;
					if(s < 0.5f)
					{
						coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
						coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
					}
					else
					{
						coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
						coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
						coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
					}
				}
				coinInstance = null;
				stealNum--;
			}
		}

		// Outfit 7 drops one coin 80% of the time and two coins otherwise.
		if(gameLogic.outfit == 7 && stealNumOutfit > 0)
		{
			float t = Random.value;
			if(t < gameLogic.stealRateOutfit)
			{
				float s = Random.value;
				if(s < 0.8f)
				{
					coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
					coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0f, 0.15f), 0f)), Quaternion.Euler(0, 0, 0));
				}
				coinInstance = null;
				stealNumOutfit--;
			}
		}
		// Outfit 1 needs at least two charges, so it stops with one left. It rolls at half the
		// outfit rate: 0.3 gives 0.15.
		if(gameLogic.outfit == 1 && stealNumOutfit > 1)
		{
			float t = Random.value;
			if(t < gameLogic.stealRateOutfit * 0.5f)
			{
				foodInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position+(new Vector3(0f, 0f, 0f)), Quaternion.Euler(0, 0, 0));
				// Tells the spawned food it came from an outfit drop; DontRequireReceiver keeps
				// this silent if nothing handles it.
				foodInstance.SendMessage("Outfit", SendMessageOptions.DontRequireReceiver);
				foodInstance = null;
				stealNumOutfit--;
			}
		}
	}
	#endregion

	#region Damage
	/// <summary>
	/// Shows a normal hit. It spawns the damage number at an offset rotated with the sprite so it
	/// sits above the body whichever way it faces, and removes it after 0.7 s. It then spawns two
	/// flashes, rolls blood and loot, refreshes the hp bar and clears the siege flags.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		reBound = true;

		damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0f,0.2f,-0.01f)),thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);

			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();

			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}

		flashInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position+(new Vector3(0f, 0.1f, 0f)), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position+(new Vector3(0f, 0.1f, 0f)), Quaternion.Euler(0, 0, 0));
		// Each flash is despawned only if its spawn returned an instance. Both references are then
		// cleared, because the pool owns the objects.
		if(flashInstance != null)	{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);}
		if(flashInstanceNew != null)	{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);}
		flashInstance = null;
		flashInstanceNew = null;

		DamageBlood();
		Steal();

		// Stopping before starting restarts ShowHpBar and YieldHp, so repeated hits extend the
		// display instead of stacking copies.
		if(hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}

		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}

	/// <summary>
	/// Crit version of DamageText. It adds a camera shake, spawns the number at a random height
	/// (0.13 to 0.2) and nearer the camera (z -0.2), sends it "Cri" and keeps it for 2.2 s instead
	/// of 0.7 s. It uses the crit blood roll.
	/// </summary>
	public virtual void DamageTextCri(int damage)
	{
		reBound = true;
		cameraCtrl.Shake04();

		damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0f,Random.Range(0.13f, 0.2f),-0.2f)),thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);

			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();

			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
			damageInstance = null;
		}

		flashInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position+(new Vector3(0f, 0.1f, 0f)), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position+(new Vector3(0f, 0.1f, 0f)), Quaternion.Euler(0, 0, 0));
		if(flashInstance != null)	{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);}
		if(flashInstanceNew != null)	{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);}
		flashInstance = null;
		flashInstanceNew = null;

		DamageBloodCri();
		Steal();

		if(hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}

		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
	#endregion

	#region Blood
	/// <summary>
	/// Blood appears on about 40% of normal hits (t &gt; 0.6).
	/// </summary>
	public virtual void DamageBlood()
	{
		float t = Random.value;
		if(t > 0.6f)	{DamageBlood01();}
	}

	/// <summary>
	/// Crit hits always bleed: half show one splash, half start a burst of three.
	/// </summary>
	public virtual void DamageBloodCri()
	{
		float t = Random.value;
		if(t > 0.5f)	{DamageBlood01();}
		else	{StartCoroutine(DamageBlood02());}
	}

	/// <summary>
	/// Spawns one blood splash at a random height above the body. It mirrors the splash on x with
	/// even odds and despawns it after 0.4 s.
	/// </summary>
	public virtual void DamageBlood01()
	{
		bloodInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTransform.position+(new Vector3(0f, Random.Range(0.038f, 0.12f), 0.0167f)), Quaternion.Euler(35, 0, Random.Range(130, -130)));
		if(bloodInstance != null)
		{
			int s = Random.Range(1, 3);
			if(s == 1)	{bloodInstance.localScale = new Vector3(0.58f,0.58f,0.58f);}
			else	{bloodInstance.localScale = new Vector3(-0.58f,0.58f,0.58f);}
			
			if(bloodInstance != null)	{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);}
			bloodInstance = null;
		}
	}

	/// <summary>
	/// t takes the values 0, 1 and 2, so the loop gives three splashes 0.1 s apart.
	/// </summary>
	public virtual IEnumerator DamageBlood02()
	{
		int t = 0;
		while(t <= 2)
		{
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
			t++;
		}
	}	
	#endregion

	#region ProcessHpInterSkill
	/// <summary>
	/// Skill damage with no crit roll and no dash cancel. The combo counter rises on only about 20%
	/// of hits (t &gt; 0.8), while HitTimeIncrease restarts on every hit. A surviving enemy gets no
	/// hit reaction and no SoundFX.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		if(!catching)
		{
			float t = Random.value;
			if(t > 0.8f)
			{
				gameLogic.StopCoroutine("HitIncrease");
				gameLogic.StartCoroutine("HitIncrease",1);
			}

			gameLogic.StopCoroutine("HitTimeIncrease");
			gameLogic.StartCoroutine("HitTimeIncrease");

			DamageTextThrow(damage);

			if(hp > 0)	{hp -= damage;}

			// Any hit at or below zero hp restarts the death fall, but the one-time death work
			// runs without beheading.
			if(hp <= 0)
			{
				if(firstDead)	{FirstDeadDoNoBehead();}
				
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFallDead",damage);
			}
		}
	}

	/// <summary>
	/// Cancels attacks and dashes and subtracts hp. On death it runs only the one-time
	/// FirstDeadDoNoBehead work and starts no coroutine.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)
	{
		if(!catching)
		{
			if(jumpAtk)	{jumpAtk = false;}
			if(dash)	{dash = false;}
			if(dashDir)	{dashDir = false;}
			thisAnim.Stop("Dash");
			StopCoroutine("DashStart");
			StopCoroutine("DashDirStart");
			
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease",1);

			DamageTextThrow(damage);
			
			if(hp > 0)	{hp -= damage;}

			if(hp <= 0 && firstDead)	{FirstDeadDoNoBehead();}
		}
	}
	#endregion

	#region Interskill
	/// <summary>
	/// Enables the electric effect and resets electricTime to zero before the damage is applied.
	/// </summary>
	public virtual void Electric(int damage)
	{
		electric = true;
		electricRender.enabled = true;
		electricTime = 0;
		ProcessHpElectric(damage);
	}

	/// <summary>
	/// Lighter variant of DamageText used by skill damage. The number sits a little higher, at
	/// 0.22, and there is no CoolFlash, flash effect, blood or Steal roll.
	/// </summary>
	public virtual void DamageTextThrow(int damage)
	{
		reBound = true;

		damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0f,0.22f,-0.01f)),thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();

			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}

		if(hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}

		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
	#endregion
}
