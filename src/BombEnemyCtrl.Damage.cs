/*
 * Damage handling for the bomb enemy. Each ProcessHp* entry point clears dash and jump-attack
 * state, works out the damage (optionally rolling a critical), subtracts hp, and hands the
 * reaction to coroutines started by name, such as ApplyDamage, ApplyDamageFall and
 * ApplyDamageFallDead. The DamageText* helpers spawn pooled damage numbers and flash or blood
 * effects, call Steal for coin and food drops, refresh the hp bar and clear the siege flags.
 * Coroutines are stopped by the same string before they are started, so a new hit restarts them
 * instead of running a second copy. The fields hp, dmg, cri, firstDead, startHurt and startDefense
 * are shared across these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

// This script is used for the enemy object called "BombEnemy"

public partial class BombEnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// Chooses one of three paths. When the enemy is neither hurt nor defending, it rolls a defence
	/// chance. When it is already hurt, it always takes the hit. When it is defending, it only
	/// restarts Defense. SoundFX runs after whichever path was taken.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}
		if(dash)
		{
			dash = false;
		}
		if(dashDir)
		{
			dashDir = false;
		}
		thisAnim.Stop("Dash");

		FreezeBreak();

		//Enemy gets hurt
		if(startHurt == false && startDefense == false)
		{
			// The roll is drawn only once, so the two checks `rand < defRate` and `rand >=
			// defRate` below are mutually exclusive. For example, with defRate 0.3, a rand of 0.25
			// enters the defend branch and a rand of 0.3 takes the hit.
			float rand = UnityEngine.Random.value;

			//With a chance equal to the defend rate, the enemy tries to defend
			if(rand < defRate)
			{
				if(isGround == true && fall == false)
				{
					// A successful defence roll blocks the hit only when the enemy is on the
					// ground, not falling, and not playing a freeze animation. In that case
					// Defense is restarted and hp is untouched.
					if(thisAnim.IsPlaying("Freeze01") == false && thisAnim.IsPlaying("Freeze02") == false)
					{
						StopCoroutine("Defense");
						StartCoroutine("Defense");
					}
					else if(thisAnim.IsPlaying("Freeze01") == true || thisAnim.IsPlaying("Freeze02") == true)
					{
						// HitIncrease runs on gameLogic, not on this enemy, and gets 1 as its
						// argument. Stopping it first keeps only one copy running.
						gameLogic.StopCoroutine("HitIncrease");
						gameLogic.StartCoroutine("HitIncrease", 1);
							
						cri = UnityEngine.Random.value;

						if(cri < gameLogic.criRate)
						{
							// The critical damage is truncated to an int. With damage 10 and
							// criBuffer 1.55, dmg becomes 15, not 15.5. The reaction coroutines
							// below are passed the raw damage, not dmg.
							dmg = (int)(damage * criBuffer);
							this.DamageTextCri(dmg);
						}
						else
						{
							dmg = damage;
							this.DamageText(dmg);
						}
			
						// Hp is reduced only while it is positive, so it does not keep dropping
						// once at or below zero. The `hp <= 0` block further down still runs on
						// every later hit, restarting ApplyDamageFallDead.
						if (this.hp > 0)
						{
							this.hp -= dmg;
						}

						// These are two separate ifs rather than an if/else. After the subtraction
						// exactly one of them is true, choosing between the hurt reaction and the
						// death reaction.
						if (this.hp > 0)
						{
							// A frozen enemy on the ground gets the plain ApplyDamage reaction.
							// This is the only place in this file that starts ApplyDamage.
							if(isGround == true && fall == false)
							{
								StopCoroutine("ApplyDamage");
								StartCoroutine("ApplyDamage",damage);
							}
							if(isGround == false || fall == true)
							{
								// The whole family of fall, throw and dead coroutines is stopped
								// before ApplyDamageFall starts, so only one airborne reaction
								// coroutine is alive at a time.
								StopCoroutine("AllowAtk");
								StopCoroutine("ApplyDamageFall");
								StopCoroutine("ApplyDamageFallThrow");
								StopCoroutine("ApplyDamageFallThrowHit");
								
								StopCoroutine("ApplyDamageFallDead");
								StopCoroutine("ApplyDamageFallDeadThrow");
								StopCoroutine("ApplyDamageFallDeadThrowHit");
								
								StopCoroutine("FallThrow");
								StopCoroutine("FallThrowDead");
								
								StartCoroutine("ApplyDamageFall",damage);
							}
						}
			
						if (this.hp <= 0)
						{
							// FirstDeadDo runs only while firstDead is true. The fall-dead
							// coroutine is restarted whether or not it ran.
							if(firstDead == true)
							{
								this.FirstDeadDo();
							}
							
							StopCoroutine("AllowAtk");
							StopCoroutine("ApplyDamageFall");
							StopCoroutine("ApplyDamageFallThrow");
							StopCoroutine("ApplyDamageFallThrowHit");
							
							StopCoroutine("ApplyDamageFallDead");
							StopCoroutine("ApplyDamageFallDeadThrow");
							StopCoroutine("ApplyDamageFallDeadThrowHit");
							
							StopCoroutine("FallThrow");
							StopCoroutine("FallThrowDead");
							
							StartCoroutine("ApplyDamageFallDead",damage);
						}
					}
				}
				else if(isGround == false || fall == true)
				{
					// Even when the defence roll succeeds, an enemy in the air or falling cannot
					// defend and takes the hit like any other.
					gameLogic.StopCoroutine("HitIncrease");
					gameLogic.StartCoroutine("HitIncrease", 1);

					cri = UnityEngine.Random.value;
					
					if(cri < gameLogic.criRate)
					{
						dmg = (int)(damage * criBuffer);
						this.DamageTextCri(dmg);
					}
					else
					{
						dmg = damage;
						this.DamageText(dmg);
					}
		
					if (this.hp > 0)
					{
						this.hp -= dmg;
					}
					
					if (this.hp > 0)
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
						
						StartCoroutine("ApplyDamageFall",damage);
					}
		
					if (this.hp <= 0)
					{
						if(firstDead == true)
						{
							this.FirstDeadDo();
						}
						
						StopCoroutine("AllowAtk");
						StopCoroutine("ApplyDamageFall");
						StopCoroutine("ApplyDamageFallThrow");
						StopCoroutine("ApplyDamageFallThrowHit");
						
						StopCoroutine("ApplyDamageFallDead");
						StopCoroutine("ApplyDamageFallDeadThrow");
						StopCoroutine("ApplyDamageFallDeadThrowHit");
						
						StopCoroutine("FallThrow");
						StopCoroutine("FallThrowDead");
						
						StartCoroutine("ApplyDamageFallDead",damage);
					}
				}
			}

			//Otherwise the enemy does not defend and takes the hit
			if(rand >= defRate)
			{
				// This undefended path always starts ApplyDamageFall, even when the enemy is on
				// the ground. This differs from the frozen branch, which uses ApplyDamage on the
				// ground.
				gameLogic.StopCoroutine("HitIncrease");
				gameLogic.StartCoroutine("HitIncrease", 1);

				cri = UnityEngine.Random.value;
				
				if(cri < gameLogic.criRate)
				{
					dmg = (int)(damage * criBuffer);
					this.DamageTextCri(dmg);
				}
				else
				{
					dmg = damage;
					this.DamageText(dmg);
				}
	
				if (this.hp > 0)
				{
					this.hp -= dmg;
				}
				
				if (this.hp > 0)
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
					
					StartCoroutine("ApplyDamageFall",damage);
				}
	
				if (this.hp <= 0)
				{
					if(firstDead == true)
					{
						this.FirstDeadDo();
					}
					
					StopCoroutine("AllowAtk");
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallThrow");
					StopCoroutine("ApplyDamageFallThrowHit");
					
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("ApplyDamageFallDeadThrow");
					StopCoroutine("ApplyDamageFallDeadThrowHit");
					
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					
					StartCoroutine("ApplyDamageFallDead",damage);
				}
			}
		}
		//When the enemy is getting hurt
		else if(startHurt == true)
		{
			// While startHurt is true, no defence roll is made, so consecutive hits during the
			// hurt reaction always land.
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease", 1);
							
			cri = UnityEngine.Random.value;

			if(cri < gameLogic.criRate)
			{
				dmg = (int)(damage * criBuffer);
				this.DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				this.DamageText(dmg);
			}
			
			if (this.hp > 0)
			{
				this.hp -= dmg;
			}

			if (this.hp > 0)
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
		
				StartCoroutine("ApplyDamageFall",damage);
			}
			
			if (this.hp <= 0)
			{
				if(firstDead == true)
				{
					this.FirstDeadDo();
				}
				
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
		
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");

				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");

				StartCoroutine("ApplyDamageFallDead",damage);
			}
				
		}
		//When the enemy is defending
		else if(startDefense == true)
		{
			// While startDefense is true, the hit is absorbed. Defense restarts, and hp, the
			// damage text and HitIncrease are all skipped.
			StopCoroutine("Defense");
			StartCoroutine("Defense");
		}

		SoundFX();
	}
	
	/// <summary>
	/// This is the thrown-hit variant. It has no defence roll, no HitIncrease and no FreezeBreak.
	/// Before starting the throw reaction it stops only AllowAtk, not the other fall coroutines. On
	/// death it uses FirstDeadDoNoBehead, and it sets canThrowHit to true on every call, whether
	/// the enemy lived or died.
	/// </summary>
	public virtual void ProcessHpFallThrow(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}
		if(dash)
		{
			dash = false;
		}
		if(dashDir)
		{
			dashDir = false;
		}
		thisAnim.Stop("Dash");

		cri = UnityEngine.Random.value;

		if(cri < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			this.DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			this.DamageText(dmg);
		}
		
		if (this.hp > 0)
		{
			this.hp -= dmg;
		}
		
		if (this.hp > 0)
		{
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallThrow",damage);
		}
		
		if (this.hp <= 0)
		{
			if(firstDead == true)
			{
				this.FirstDeadDoNoBehead();
			}
			
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallDeadThrow",damage);
		}

		canThrowHit = true;
	}
	
	/// <summary>
	/// Three independent drop checks run, and more than one can succeed on the same hit. The skill
	/// steal is limited by stealNum. The coin and steak outfit steals share the stealNumOutfit
	/// counter.
	/// </summary>
	public virtual void Steal()
	{
		float rand;
		float randNumTwo;

		//Stealing a coin
		if(gameLogic.skill09Lv > 0 && stealNum > 0)
		{
			rand = UnityEngine.Random.value;
			// stealNum drops by exactly one per successful steal, however many coins are spawned.
			// Each coin gets its own random height offset between 0 and 0.15.
			if(rand < gameLogic.stealRate)
			{
				//Below level 3 of the Steal skill, a coin will be generated. From level 3 on, there is a 50% chance that 2 or 3 coins will be generated.
				if(gameLogic.skill09Lv < 3)
				{
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
				}
				
				else
				{
					randNumTwo = UnityEngine.Random.value;
					//50% chance for 2 coins
					if(randNumTwo < 0.5f)
					{
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
					}
					//50% chance for 3 coins
					else
					{
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
					}
				}

				stealNum -= 1;
			}

		}

		//Stealing a coin from Outfit
		if(gameLogic.outfit == 7 && stealNumOutfit > 0)
		{
			// With outfit 7, a successful roll gives 1 coin when randNumTwo is below 0.8 and 2
			// coins otherwise. That is an 80/20 split.
			rand = UnityEngine.Random.value;
			if(rand < gameLogic.stealRateOutfit)
			{
				randNumTwo = UnityEngine.Random.value;

				if(randNumTwo < 0.8f)
				{
					//1 coin generated
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					//2 coins generated
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0f, 0.15f), 0f), Quaternion.Euler(0, 0, 0));
				}

				coinInstance = null;
				stealNumOutfit -= 1;
			}
		}

		//Stealing a steak from the Outfit
		if(gameLogic.outfit == 1 && stealNumOutfit > 1)
		{
			// The steak requires at least 2 remaining outfit steals, so it stops while one is
			// still left. It uses half the outfit rate: a stealRateOutfit of 0.4 gives a 0.2
			// chance.
			rand = UnityEngine.Random.value;
			
			if(rand < gameLogic.stealRateOutfit * 0.5f)
			{
				//steak generated
				foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0, 0f, 0f), Quaternion.Euler(0, 0, 0));
				// The spawned food is told "Outfit" by message. DontRequireReceiver keeps this
				// from raising an error if the prefab has no handler.
				foodInstance.SendMessage("Outfit", SendMessageOptions.DontRequireReceiver);
				foodInstance = null;

				stealNumOutfit -= 1;
			}
		}
	}

	/// <summary>
	/// This is the non-critical hit feedback. It stops the roar and laugh sounds, sets reBound,
	/// shows the number for 0.7 seconds, spawns two flash effects, rolls blood and steals, and
	/// refreshes the hp bar.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		if(sfxRoar != null)
		{
			sfxRoar.Stop();
		}
		if(sfxLaugh != null)
		{
			sfxLaugh.Stop();
		}

		reBound = true;

		// The text offset is rotated by thisAnimTrans, so the number sits above the sprite on
		// whichever side it faces. The slight negative z places it in front.
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * (new Vector3(0, 0.2f, -0.01f)), thisAnimTrans.rotation);

		if (damageInstance != null)
		{
			//Make the sprite flashing in red
			this.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, (float)0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, (float)0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			// The two flash effects live 0.4166667 and 0.16 seconds. The references are cleared
			// immediately afterwards, because the pool owns the despawn.
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;

		//If there is no critical shot, there is a 40% chance blood will be displayed
		this.DamageBlood();
		
		//A player has a chance to get "SILVER" after the enemy is hit
		this.Steal();

		if(hpBar_enable == true)
		{
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}

		if(atkStart == true)
		{
			// While atkStart is set, each hit has a 20% chance (rand > 0.8) to send "Select" to gl
			// and clear atkStart. After that, later hits skip this check.
			float rand = UnityEngine.Random.value;

			if(rand > 0.8f)
			{
				gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				atkStart = false;
			}
		}

		// Every hit clears all four siege flags.
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}

	//Highlight the damage text if it's a critical shot
	public virtual void DamageTextCri(int damage)
	{
		if(sfxRoar != null)
		{
			sfxRoar.Stop();
		}
		if(sfxLaugh != null)
		{
			sfxLaugh.Stop();
		}

		reBound = true;

		// Unlike DamageText, a critical hit also shakes the camera. It spawns the number at a
		// random height between 0.13 and 0.2, further forward in z, and tells it "Cri". The number
		// stays 2.2 seconds instead of 0.7.
		cameraCtrl.Shake04();

		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * (new Vector3(0, UnityEngine.Random.Range(0.13f, 0.2f), -0.2f)), thisAnimTrans.rotation);

		if (damageInstance != null)
		{
			//Make the text to be highlighted
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);

			//Make the sprite flashing in red
			this.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);			
		}

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, (float)0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, (float)0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;

		//Blood is always displayed on a critical shot
		this.DamageBloodCri();

		//A player has a chance to get "SILVER" after the enemy is hit
		this.Steal();

		if(hpBar_enable == true)
		{
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}
		
		if(atkStart == true)
		{
			float rand = UnityEngine.Random.value;
			
			if(rand > 0.8f)
			{
				gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				atkStart = false;
			}
		}

		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}

	//Let blood have certain chance to display when the enemy is hit
	public virtual void DamageBlood()
	{
		// rand > 0.60 succeeds for values in (0.6, 1), about 40% of hits. A draw of exactly 0.6
		// does not spawn blood.
		float rand = UnityEngine.Random.value;
		
		if (rand > 0.60f)
		{
			this.DamageBlood01();
		}
	}

	//Blood always displays, either once or three times with some delay
	public virtual void DamageBloodCri()
	{
		// Above 0.5, a single splash is spawned. Otherwise DamageBlood02 spawns three. Either way
		// at least one splash appears.
		float rand = UnityEngine.Random.value;

		if(rand > 0.50f)
		{
			DamageBlood01();
		}
		else
		{
			StartCoroutine(DamageBlood02());
		}
	}
	
	public virtual void DamageBlood01()
	{		
		// Each splash gets a random height between 0.038 and 0.12, a fixed 35-degree x tilt and a
		// random z roll.
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTransform.position + new Vector3(0 ,UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(130, -130)));

		if (bloodInstance != null)
		{
			// The integer Range excludes its upper bound, so this yields 1 or 2. On 2 the splash
			// is mirrored horizontally by a negative x scale, making it a 50/50 flip.
			int randomInt2 = UnityEngine.Random.Range(1,3);
			
			if (randomInt2 == 1)
			{
				bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
			}
			else 
			{
				bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
			}
			
			if (bloodInstance != null)
			{
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			}
			bloodInstance = null;
		}
	}
	
	public virtual IEnumerator DamageBlood02()
	{
		// The loop runs for i = 0, 1 and 2, which is three splashes 0.1 seconds apart. A final
		// wait follows the third splash before the coroutine ends.
		for (int i = 0; i <= 2; i++)
		{
			this.DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}

	//Beheading phase
	public virtual void ProcessHpAdd(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}

		// This path has only a 20% chance to bump HitIncrease, but it always restarts
		// HitTimeIncrease. It has no critical roll, and damage is applied unchanged.
		float rand = UnityEngine.Random.value;
		//20% chance for HitIncrease to add
		if(rand > 0.8f)
		{
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease", 1);
		}

		gameLogic.StopCoroutine("HitTimeIncrease");
		gameLogic.StartCoroutine("HitTimeIncrease");

		FreezeBreak();

		// Any playing freeze animation is stopped explicitly, so the damage reaction is not left
		// on a frozen pose.
		if(thisAnim.IsPlaying("Freeze01") == true)
		{
			thisAnim.Stop("Freeze01");
		}
		if(thisAnim.IsPlaying("Freeze02") == true)
		{
			thisAnim.Stop("Freeze02");
		}

		this.DamageTextThrow(damage);
		
		if (this.hp > 0)
		{
			this.hp -= damage;
		}
		
		// A surviving enemy gets no reaction coroutine here. Only death starts
		// ApplyDamageFallDead, using the no-behead variant of the first-death call.
		if (this.hp <= 0)
		{
			if(firstDead == true)
			{
				this.FirstDeadDoNoBehead();
			}
			
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			
			StartCoroutine("ApplyDamageFallDead",damage);
		}
	}

	public virtual void ProcessHpFreeze(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}
		if(dash)
		{
			dash = false;
		}
		if(dashDir)
		{
			dashDir = false;
		}
		thisAnim.Stop("Dash");

		// A freeze hit always bumps HitIncrease and never crits. It shows the throw-style number
		// through DamageTextThrow.
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		
		this.DamageTextThrow(damage);
		
		if (this.hp > 0)
		{
			this.hp -= damage;
		}
		
		if (this.hp <= 0)
		{
			if(firstDead == true)
			{
				this.FirstDeadDoNoBehead();
			}
			
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");

			// FreezeBreak is called only when this hit kills the enemy, after the fall coroutines
			// are stopped. A frozen enemy that survives stays frozen.
			FreezeBreak();

			StartCoroutine("ApplyDamageFallDead",damage);
		}
	}

	public virtual void ProcessHpElectric(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}
		if(dash)
		{
			dash = false;
		}
		if(dashDir)
		{
			dashDir = false;
		}
		thisAnim.Stop("Dash");

		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);

		// An electric hit changes hp and may call FirstDeadDoNoBehead, but it starts and stops no
		// coroutines, even when hp reaches zero.
		this.DamageTextThrow(damage);
		
		if (this.hp > 0)
		{
			this.hp -= damage;
		}

		if (this.hp <= 0 && firstDead == true)
		{
			this.FirstDeadDoNoBehead();
		}
	}

	public virtual void Electric(int damage)
	{
		// Before the damage is applied, the freeze is broken, the electric state and its renderer
		// are switched on, and electricTime is reset to 0.
		FreezeBreak();
		electric = true;
		electricRender.enabled = true;
		electricTime = 0;
		this.ProcessHpElectric(damage);
	}

	public virtual void DamageTextThrow(int damage)
	{
		// This is the plain number used by throw, freeze, electric and beheading hits. It has no
		// sound stop, flash, blood, steal or atkStart roll. It only places the number slightly
		// higher, at 0.22, for 0.7 seconds, refreshes the hp bar and clears the siege flags.
		reBound = true;
		
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * (new Vector3(0, 0.22f, -0.01f)), thisAnimTrans.rotation);
		
		if (damageInstance != null)
		{
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		
		if(hpBar_enable == true)
		{
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}
		
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
}
