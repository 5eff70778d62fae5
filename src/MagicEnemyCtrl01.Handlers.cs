/*
 * Turns each hit message on a magic enemy into damage: a handler cancels dash and jump attacks,
 * may roll a critical against GameLogic.criRate, shows the number with flash, blood and stolen
 * coins, cuts hp and restarts the matching hurt, fall or death coroutine. OnSpawned resets each
 * pooled life, lists the enemy in GameLogic.enemys for the attack turn and rolls its stats through
 * Difficulty. Freeze, burn and electric status, the hp bar, emotes, roars, the death blink with
 * its loot and the kill-mode finisher all share hp, firstDead, the facing sign of thisAnimTrans
 * and the coroutines started by name.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

// Written for this build: the members of MagicEnemyCtrl01 that src calls or sends it and that no
// piece defines: those MagicEnemyCtrl01.cs, .Movement.cs, .Attacks.cs and .Falls.cs call, the hits and messages of the player, his magic, pets,
// traps and GameLogic, the pool's OnSpawned/OnDespawned, the player's dodge-catch Kill and his
// finishers' messages, and the helpers these call (damage text, blood, steal, stats, hp bar,
// freeze, query, roar). Each follows its sibling: BombEnemyCtrl (.Falls.cs, .Damage.cs, .Spawn.cs, .Reactions.cs) for the handlers, the
// stats and the counters, ShieldEnemyCtrl.Reactions.cs for the blink and the loot at death.
public partial class MagicEnemyCtrl01 : MonoBehaviour
{
	/// <summary>
	/// The ordinary ground hit. An enemy neither hurt nor defending rolls against defRate: a roll
	/// under it makes a grounded, standing, unfrozen enemy guard, and in every other case the hit
	/// lands. An enemy already hurt always takes the hit, and one already defending only restarts
	/// its guard. Example with defRate 0.3: a roll of 0.2 guards a standing enemy, a roll of 0.5
	/// lands.
	/// </summary>
	public virtual void ProcessHp ( int damage  )  {
		if (jumpAtk)
			this.jumpAtk = false;
		if (dash)
			this.dash = false;
		if (dashDir)
			this.dashDir = false;
		this.thisAnim.Stop("Dash");
		// FreezeBreak ends the Freeze coroutine and the ice shell but leaves the Freeze01 and
		// Freeze02 clips playing, so the IsPlaying checks below still see a frozen enemy and let
		// the hit land instead of a guard.
		FreezeBreak();
		if (startHurt == false && startDefense == false)
		{
			float i = UnityEngine.Random.value;
			if (i < defRate)
			{
				// The two position blocks are complementary (isGround and not fall, against not
				// isGround or fall), so exactly one of them runs for a low roll.
				if (isGround)
					if (fall == false)
					{
						if (this.thisAnim.IsPlaying("Freeze01") == false && this.thisAnim.IsPlaying("Freeze02") == false)
							{
								// Defense is stopped before it starts again so only one guard
								// runs; StopCoroutine with a name only reaches coroutines started
								// with that name, which is why every coroutine here is started
								// with a string.
								this.StopCoroutine("Defense");
								StartCoroutine ( "Defense" ) ;
							}
							else
							{
								// The combo coroutine on GameLogic is stopped and started again
								// rather than run beside the old one, so the count rises by one
								// and its 2 s timer starts over.
								this.gameLogic.StopCoroutine("HitIncrease");
								this.gameLogic.StartCoroutine("HitIncrease", 1);
								// Critical roll: with criRate 0.1, a roll under 0.1 deals damage
								// times criBuffer cut to an int (were criBuffer 1.5, damage 7
								// gives 10) and shows the critical number; otherwise the plain
								// damage is shown.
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
								// hp is only cut while above zero, so it can drop below zero once
								// (hp 5, dmg 8 leaves -3) but is not cut again on a dead body. The
								// follow-up coroutines are given the raw damage, not the critical
								// dmg.
								if (hp > 0)
									hp -= dmg;
								if (hp > 0)
								{
									// A living grounded enemy plays the hurt reaction; an airborne
									// or fallen one is knocked along its fall instead.
									if (isGround && fall == false)
									{
										StopCoroutine("ApplyDamage");
										StartCoroutine ( "ApplyDamage", damage ) ;
									}
									if (!isGround || fall == true)
									{
										// Every fall, throw and death sequence and AllowAtk are
										// stopped first, so the newly started sequence is the only
										// one of them running.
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
									// firstDead gates FirstDeadDo on a lethal hit; OnSpawned sets
									// it true again for each life.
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
				// An airborne or fallen enemy cannot guard even on a low roll: the hit lands and
				// always goes to the fall sequences.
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
			// A roll at or above defRate lands the hit wherever the enemy is; the two roll tests
			// are separate ifs but exclude each other.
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
			// An enemy already in its hurt reaction gets no defense roll, so a quick chain of hits
			// keeps landing.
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
			// A defending enemy takes no damage and no combo step: the guard restarts and SoundFX
			// plays only the shield sound.
			StopCoroutine("Defense");
			StartCoroutine ( "Defense" ) ;
		}
		// SoundFX runs on every path, guard or hit, after hp is cut, so its hp check sees the new
		// value.
		SoundFX ( ) ;
	}

	/// <summary>
	/// Air hit: no defense roll and no position check; the enemy is always knocked into
	/// ApplyDamageFall, or into the dead fall once hp is gone. GameLogic.ClearEnemy sends it with
	/// 9999 to every listed enemy so each one dies at once.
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
	/// Hit by a thrown body: no combo step and no FreezeBreak, and the throw-hit variants of the
	/// fall and death sequences run; a kill uses FirstDeadDoNoBehead instead of FirstDeadDo.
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
			StartCoroutine ( "ApplyDamageFallDeadThrowHit", damage ) ;

		}

		SoundFX ( ) ;
	}

	/// <summary>
	/// Same decision tree as ProcessHp, but a landed hit on a living enemy goes to ApplyDamageFall
	/// whether or not it stands, except the frozen standing case, which still plays ApplyDamage.
	/// Only the guard branch keeps the grounded check.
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
			float rand = UnityEngine.Random.value;

			//With a chance equal to the defend rate, the enemy tries to defend
			if(rand < defRate)
			{
				if(isGround == true && fall == false)
				{
					// Here too the freeze clips outlive FreezeBreak above, so a frozen enemy takes
					// the hit instead of guarding.
					if(thisAnim.IsPlaying("Freeze01") == false && thisAnim.IsPlaying("Freeze02") == false)
					{
						StopCoroutine("Defense");
						StartCoroutine("Defense");
					}
					else if(thisAnim.IsPlaying("Freeze01") == true || thisAnim.IsPlaying("Freeze02") == true)
					{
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
							if(isGround == true && fall == false)
							{
								StopCoroutine("ApplyDamage");
								StartCoroutine("ApplyDamage",damage);
							}
							if(isGround == false || fall == true)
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
				else if(isGround == false || fall == true)
				{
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
				// Unlike ProcessHp, a standing enemy hit here is knocked into the fall too.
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
			// An enemy already hurt skips the roll and is knocked into the fall as well.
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
			StopCoroutine("Defense");
			StartCoroutine("Defense");
		}

		SoundFX();
	}

	/// <summary>
	/// The landing of ThrowBody, 0.19 s after the throw: the thrown enemy takes its damage here.
	/// Only AllowAtk is stopped before the throw fall starts, a kill uses FirstDeadDoNoBehead, and
	/// canThrowHit is set at the end whatever hp is left.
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
	/// The coin skill's chance per hit is GameLogic.stealRate, which is skill09Lv times 0.1 (level
	/// 2 gives 0.2). stealNum, copied from GameLogic.stealNum on spawn, caps how many hits per life
	/// can drop skill coins; each success uses one, however many coins fall.
	/// </summary>
	public virtual void Steal()
	{
		float rand;
		float randNumTwo;

		//Stealing a coin
		if(gameLogic.skill09Lv > 0 && stealNum > 0)
		{
			rand = UnityEngine.Random.value;
			if(rand < gameLogic.stealRate)
			{
				//Below level 3 of the Steal skill, a coin will be generated. From level 3 on, there is a 50% chance that 2 or 3 coins will be generated.
				if(gameLogic.skill09Lv < 3)
				{
					// Each coin gets its own random height of 0 to 0.15 above the enemy.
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
			// Outfit 7 has its own budget, stealNumOutfit, set to 2 on spawn: a roll under
			// GameLogic.stealRateOutfit (0.2 by default) drops one coin 80 percent of the time and
			// two otherwise.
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
			// Outfit 1 drops a steak at half the outfit rate (0.1 with the default 0.2), and only
			// while stealNumOutfit is above 1, so with the 2 set on spawn at most one steak falls
			// per life.
			rand = UnityEngine.Random.value;
			
			if(rand < gameLogic.stealRateOutfit * 0.5f)
			{
				//steak generated
				foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0, 0f, 0f), Quaternion.Euler(0, 0, 0));
				foodInstance.SendMessage("Outfit", SendMessageOptions.DontRequireReceiver);
				foodInstance = null;

				stealNumOutfit -= 1;
			}
		}
	}

	public virtual void DamageText(int damage)
	{
		// A hit cuts off a running roar or laugh, so the voice stops with the hurt.
		if(sfxRoar != null)
		{
			sfxRoar.Stop();
		}
		if(sfxLaugh != null)
		{
			sfxLaugh.Stop();
		}

		reBound = true;

		// The number's offset is turned by the body's rotation, so it sits 0.2 above and slightly
		// in front of the body whichever way it faces; the pool takes it back after 0.7 s.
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

		// Two sparks 0.1 above the enemy, each returned to the pool after its own time, 0.4166667
		// s and 0.16 s; the fields are cleared right after.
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

		//If there is no critical shot, there is a 40% chance blood will be displayed
		this.DamageBlood();
		
		//A player has a chance to get "SILVER" after the enemy is hit
		this.Steal();

		// Each hit restarts both bar coroutines, so the bar stays shown 2.5 s after the last hit
		// and the trailing bar waits 0.35 s before it drains.
		if(hpBar_enable == true)
		{
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}

		// The enemy holding the attack turn gives it up on 20 percent of hits (a roll above 0.8):
		// it sends Select to gl and clears atkStart.
		if(atkStart == true)
		{
			float rand = UnityEngine.Random.value;

			if(rand > 0.8f)
			{
				gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				atkStart = false;
			}
		}

		// Every shown hit clears the four siege slot flags, so a hit enemy holds none of them.
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}

	/// <summary>
	/// The critical form of DamageText: it also shakes the camera, marks the number with Cri, keeps
	/// it 2.2 s instead of 0.7 s, and uses the critical blood roll.
	/// </summary>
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

		cameraCtrl.Shake04();

		// Critical numbers start at a random height of 0.13 to 0.2 and at -0.2 in z, where normal
		// ones sit at 0.2 and -0.01.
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

	public virtual void DamageBlood()
	{
		float rand = UnityEngine.Random.value;
		
		if (rand > 0.60f)
		{
			this.DamageBlood01();
		}
	}

	/// <summary>
	/// Half of critical hits spill one splash; the other half start DamageBlood02 for three.
	/// </summary>
	public virtual void DamageBloodCri()
	{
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

	/// <summary>
	/// One splash from 0.038 to 0.12 above the enemy, tilted 35 degrees with a random turn about z;
	/// the pool takes it back after 0.4 s.
	/// </summary>
	public virtual void DamageBlood01()
	{		
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTransform.position + new Vector3(0 ,UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(130, -130)));

		if (bloodInstance != null)
		{
			// Int bounds give 1 or 2, so half the splashes are mirrored by a negative x scale.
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

	/// <summary>
	/// i runs 0, 1 and 2: three splashes with 0.1 s between them.
	/// </summary>
	public virtual IEnumerator DamageBlood02()
	{
		for (int i = 0; i <= 2; i++)
		{
			this.DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// A hit that adds to the combo only on a 20 percent roll, while HitTimeIncrease keeps the
	/// running combo alive either way. It ends any freeze, shows the number without flash, blood or
	/// steal, and acts only on a kill; a living enemy gets no hurt reaction.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		if(jumpAtk)
		{
			jumpAtk = false;
		}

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

		// Unlike FreezeBreak alone, the freeze clips are stopped here too, so the enemy leaves its
		// frozen pose.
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

	/// <summary>
	/// Damage while frozen: one combo step, no critical roll and no reaction while alive. On a kill
	/// the ice breaks only after the sequences are stopped, just before the dead fall starts.
	/// </summary>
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

			FreezeBreak();

			StartCoroutine("ApplyDamageFallDead",damage);
		}
	}

	/// <summary>
	/// Electric damage: a combo step and the number, no critical roll; a kill only runs
	/// FirstDeadDoNoBehead and starts no fall or death sequence here.
	/// </summary>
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

	/// <summary>
	/// The electric state, its renderer and a fresh electricTime are set before the damage is
	/// applied.
	/// </summary>
	public virtual void Electric(int damage)
	{
		FreezeBreak();
		electric = true;
		electricRender.enabled = true;
		electricTime = 0;
		this.ProcessHpElectric(damage);
	}

	/// <summary>
	/// The number for thrown, added, frozen and electric damage: 0.22 above the body, with no
	/// flash, blood, steal, sound cut or attack-turn roll, though it still restarts the hp bar and
	/// clears the siege flags.
	/// </summary>
	public virtual void DamageTextThrow(int damage)
	{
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

	 /// <summary>
	 /// Sets the stats for GameLogic.difficulty 1 to 15 from EnemyAttr's values for that level. hp
	 /// equals maxHp so the bar starts full; the dash interval is rolled from the level value up to
	 /// 2.2 more, the jump interval up to 12.2 more and both attack intervals up to 0.5 more, so
	 /// each spawn gets its own timing. From level 2 on, atk is a roll around the level's power;
	 /// level 1 uses it exactly. Any other difficulty leaves every stat as it was.
	 /// </summary>
	 public virtual  void  Difficulty (){
		//simple
		if(gameLogic.difficulty == 1){
			atk = EnemyAttr.enemy_Power_Lv1;
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv1 ,EnemyAttr.enemy_Dash_Lv1+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv1 ,EnemyAttr.enemy_Jump_Lv1+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 ,EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 ,EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
			
		}
		//normal
		if(gameLogic.difficulty == 2){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv2-1 ,EnemyAttr.enemy_Power_Lv2+1);
			hp = EnemyAttr.enemy_Hp_Lv2;
			maxHp = EnemyAttr.enemy_Hp_Lv2;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv2 ,EnemyAttr.enemy_Dash_Lv2+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv2 ,EnemyAttr.enemy_Jump_Lv2+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 ,EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 ,EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
			
		
		}
		//hard
		if(gameLogic.difficulty == 3){		
			atk = Random.Range(EnemyAttr.enemy_Power_Lv3-1 ,EnemyAttr.enemy_Power_Lv3+1);
			hp = EnemyAttr.enemy_Hp_Lv3;
			maxHp = EnemyAttr.enemy_Hp_Lv3;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv3 ,EnemyAttr.enemy_Dash_Lv3+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv3 ,EnemyAttr.enemy_Jump_Lv3+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 ,EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 ,EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
			
		
		}
		//extra
		if(gameLogic.difficulty == 4){
	
			atk = Random.Range(EnemyAttr.enemy_Power_Lv4-1 ,EnemyAttr.enemy_Power_Lv4+1);
			hp = EnemyAttr.enemy_Hp_Lv4;
			maxHp = EnemyAttr.enemy_Hp_Lv4;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv4 ,EnemyAttr.enemy_Dash_Lv4+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv4 ,EnemyAttr.enemy_Jump_Lv4+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 ,EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 ,EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
			
		
		}
		//master
		if(gameLogic.difficulty == 5){
			
			atk = Random.Range(EnemyAttr.enemy_Power_Lv5-1 ,EnemyAttr.enemy_Power_Lv5+1);
			hp = EnemyAttr.enemy_Hp_Lv5;
			maxHp = EnemyAttr.enemy_Hp_Lv5;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv5 ,EnemyAttr.enemy_Dash_Lv5+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv5 ,EnemyAttr.enemy_Jump_Lv5+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 ,EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 ,EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
			
			
		
		}
		//over
		if(gameLogic.difficulty == 6){
			
			atk = Random.Range(EnemyAttr.enemy_Power_Lv6-1 ,EnemyAttr.enemy_Power_Lv6+1);
			hp = EnemyAttr.enemy_Hp_Lv6;
			maxHp = EnemyAttr.enemy_Hp_Lv6;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv6 ,EnemyAttr.enemy_Dash_Lv6+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv6 ,EnemyAttr.enemy_Jump_Lv6+12.2f);
		atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 ,EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 ,EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
			
			
		
		}
		//lv1-7
		if(gameLogic.difficulty == 7){		
			atk = Random.Range(EnemyAttr.enemy_Power_Lv7-1 ,EnemyAttr.enemy_Power_Lv7+1);
			hp = EnemyAttr.enemy_Hp_Lv7;
			maxHp = EnemyAttr.enemy_Hp_Lv7;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv7 ,EnemyAttr.enemy_Dash_Lv7+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv7 ,EnemyAttr.enemy_Jump_Lv7+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 ,EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 ,EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
			
			
		
		}
		//lv1-8
		if(gameLogic.difficulty == 8){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv8-1 ,EnemyAttr.enemy_Power_Lv8+1);
			hp = EnemyAttr.enemy_Hp_Lv8;
			maxHp = EnemyAttr.enemy_Hp_Lv8;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv8 ,EnemyAttr.enemy_Dash_Lv8+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv8 ,EnemyAttr.enemy_Jump_Lv8+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 ,EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 ,EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
			
			
		}
		//lv1-9
		if(gameLogic.difficulty == 9){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv9-1 ,EnemyAttr.enemy_Power_Lv9+1);
			hp = EnemyAttr.enemy_Hp_Lv9;
			maxHp = EnemyAttr.enemy_Hp_Lv9;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv9 ,EnemyAttr.enemy_Dash_Lv9+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv9 ,EnemyAttr.enemy_Jump_Lv9+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 ,EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 ,EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
			
			
		}
		//lv1-10
		if(gameLogic.difficulty == 10){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv10-1 ,EnemyAttr.enemy_Power_Lv10+1);
			hp = EnemyAttr.enemy_Hp_Lv10;
			maxHp = EnemyAttr.enemy_Hp_Lv10;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv10 ,EnemyAttr.enemy_Dash_Lv10+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv10 ,EnemyAttr.enemy_Jump_Lv10+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 ,EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 ,EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
			
			
		}
		//lv1-11
		if(gameLogic.difficulty == 11){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv11-1 ,EnemyAttr.enemy_Power_Lv11+1);
			hp = EnemyAttr.enemy_Hp_Lv11;
			maxHp = EnemyAttr.enemy_Hp_Lv11;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv11 ,EnemyAttr.enemy_Dash_Lv11+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv11 ,EnemyAttr.enemy_Jump_Lv11+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 ,EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 ,EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
			
			
		}	
		//lv1-12
		if(gameLogic.difficulty == 12){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv12-1 ,EnemyAttr.enemy_Power_Lv12+1);
			hp = EnemyAttr.enemy_Hp_Lv12;
			maxHp = EnemyAttr.enemy_Hp_Lv12;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv12 ,EnemyAttr.enemy_Dash_Lv12+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv12 ,EnemyAttr.enemy_Jump_Lv12+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 ,EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 ,EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
			
			
		}
		//lv1-13
		if(gameLogic.difficulty == 13){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv13-1 ,EnemyAttr.enemy_Power_Lv13+1);
			hp = EnemyAttr.enemy_Hp_Lv13;
			maxHp = EnemyAttr.enemy_Hp_Lv13;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv13 ,EnemyAttr.enemy_Dash_Lv13+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv13 ,EnemyAttr.enemy_Jump_Lv13+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 ,EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 ,EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
			
		}
		//lv1-14
		if(gameLogic.difficulty == 14){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv14-1 ,EnemyAttr.enemy_Power_Lv14+1);
			hp = EnemyAttr.enemy_Hp_Lv14;
			maxHp = EnemyAttr.enemy_Hp_Lv14;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv14 ,EnemyAttr.enemy_Dash_Lv14+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv14 ,EnemyAttr.enemy_Jump_Lv14+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 ,EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 ,EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
			
			
		}
		//lv1-15
		if(gameLogic.difficulty == 15){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv15-1 ,EnemyAttr.enemy_Power_Lv15+1);
			hp = EnemyAttr.enemy_Hp_Lv15;
			maxHp = EnemyAttr.enemy_Hp_Lv15;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv15 ,EnemyAttr.enemy_Dash_Lv15+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv15 ,EnemyAttr.enemy_Jump_Lv15+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 ,EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 ,EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
			
		}
	}

	/// <summary>
	/// hpBar01 jumps to hp over maxHp whenever hp changes (30 of 120 gives 0.25). hpBar02 falls
	/// toward it, aiming 0.003 below so it passes hpBar01 and the test stops, unless YieldHp is
	/// holding it.
	/// </summary>
	public virtual  void  HpBarCtrl (){
		if(hp!= oldHp){
			hpBar01.Value = hp*1f/maxHp;
			oldHp = hp;
		}
		// With Time.deltaTime times 5.5 as the step, at 60 frames per second about 9 percent of
		// the gap closes each frame.
		if(hpBar02.Value > hpBar01.Value && canHp02)
		hpBar02.Value = Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime*5.5f);
		
		// The bar's height grows or shrinks by 8 per second and is clamped to 0 to 0.873, so
		// opening from 0 takes about 0.11 s.
		if(showBar){
			if(hpBarTrans.localScale.y < 0.873f){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y += Time.deltaTime*8;
				hpBarTrans.localScale = barScale;
			}
			if(hpBarTrans.localScale.y > 0.873f){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0.873f;
				hpBarTrans.localScale = barScale;
			}
			
			
		}else{
			if(hpBarTrans.localScale.y > 0){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y -= Time.deltaTime*8;
				hpBarTrans.localScale = barScale;
			}
			if(hpBarTrans.localScale.y < 0){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0;
				hpBarTrans.localScale = barScale;
			}
		}
	}

	 /// <summary>
	 /// Holds the trailing bar still for 0.35 s after a hit, so the lost part stays visible before
	 /// it drains.
	 /// </summary>
	 public virtual  IEnumerator  YieldHp (){
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}

	 /// <summary>
	 /// Shows the bar for 2.5 s; restarted on each hit, it closes 2.5 s after the last one.
	 /// </summary>
	 public virtual  IEnumerator  ShowHpBar (){
		showBar = true;
		yield return new WaitForSeconds(2.5f);
		showBar = false;
	}

	 /// <summary>
	 /// Pool callback on each reuse: resets what a past life changed. StopAllCoroutines ends any
	 /// blink, fall or freeze the last life left running, then firstDead, the burn state, the color
	 /// and layer 9 (after kill mode's 12 or the finisher's 14) are restored.
	 /// </summary>
	 public virtual  void  OnSpawned (){
		
				
		// The skill budget comes from GameLogic.stealNum; the outfit budget is fixed at 2, which
		// allows at most one steak (see Steal).
		stealNum = gameLogic.stealNum;
		stealNumOutfit = 2;
		
		// Int bounds, so each is a whole number from 5 to 14.
		dashTime = Random.Range(5 ,15);
		jumpTime = Random.Range(5 ,15);
		thisAnim.HideBone("Head",false);
		thisAnim.HideBone("Eye",false);
		electricRender.enabled = false;
		electric = false;
		electricTime = 0;
		
		selectPlayer = true;
		
		
		
		// ArrayAdd takes the first free of GameLogic.enemys' five slots; a sixth enemy alive at
		// the same time stays unlisted and so never gets the attack turn from GameLogic.Select.
		ArrayAdd();
		
		gameLogic.enemyCount =gameLogic.enemyCount+1;
		gameLogic.totleCount =gameLogic.totleCount+1;
		
		Difficulty();
		
		// Both branches close the bar; only an enabled bar also refills the trailing bar and
		// clears showBar.
		if(hpBar_enable){
			hpBar02.Value = 1;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}else{
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			
		}
		
		
		ai = true;
		atkMode = false;
		fall =false;
		fallDead = false;
		
		StopAllCoroutines();
		
		firstDead = true;
		behead = false;
		burn = false;
		burn02 = false;
		burnTime = 0;
		modifyColor.ColorRecover();
		thisTransform.gameObject.layer = 9;
		
		
	}

	 /// <summary>
	 /// Puts the enemy in the first empty slot from 0 to 4 and stops; with all five full nothing
	 /// changes.
	 /// </summary>
	 public virtual  void  ArrayAdd (){
		
		if(gameLogic.enemys[0]==null){
			gameLogic.enemys[0]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[1]==null){
			gameLogic.enemys[1]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[2]==null){
			gameLogic.enemys[2]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[3]==null){
			gameLogic.enemys[3]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[4]==null){
			gameLogic.enemys[4]=thisTransform.gameObject;
		}
	}

	 /// <summary>
	 /// Clears the first slot holding this enemy. If it held the attack turn, GameLogic.Update then
	 /// finds its attacker unlisted and passes the turn on.
	 /// </summary>
	 public virtual  void  ArrayRemove (){
		if(gameLogic.enemys[0]==thisTransform.gameObject){
			gameLogic.enemys[0]=null;
		}
		else if(gameLogic.enemys[1]==thisTransform.gameObject){
			gameLogic.enemys[1]=null;
		}
		else if(gameLogic.enemys[2]==thisTransform.gameObject){
			gameLogic.enemys[2]=null;
		}
		else if(gameLogic.enemys[3]==thisTransform.gameObject){
			gameLogic.enemys[3]=null;
		}
		else if(gameLogic.enemys[4]==thisTransform.gameObject){
			gameLogic.enemys[4]=null;
		}
	}

	 /// <summary>
	 /// Pool callback on despawn: the live count drops, a kill is counted and the attack and dash
	 /// flags are cleared.
	 /// </summary>
	 public virtual  void  OnDespawned (){
		gameLogic.enemyCount=gameLogic.enemyCount-1;
		gameLogic.KillCountAdd();
		atkStart =false;
		dash = false;
		dashDir = false;
		
		
	}

	 /// <summary>
	 /// Takes a new target and its ShareAttr, which ThrowBody reads for the target's facing. An
	 /// enemy holding the attack turn leaves the slots and sends Select to gl.
	 /// </summary>
	 public virtual  void  SelectTarget ( Transform  target  ){
		targetTrans =target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
		if(atkStart){
			ArrayRemove();
			gl.SendMessage("Select",SendMessageOptions.DontRequireReceiver);
		}
		
	}

	 /// <summary>
	 /// The enemy is carried and thrown: attacks stop, gravity is off and it is placed 0.08 above
	 /// the target and 0.01 toward the side the target's x scale sign points, with the same sign;
	 /// after 0.19 s gravity returns, the body turns the other way and ProcessHpFallThrow applies
	 /// the damage.
	 /// </summary>
	 public virtual  IEnumerator  ThrowBody (int damege){
		
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		thisAnim.Play("Fall01");
		useGrav = false;
		if(shareAttr.thisAnimTrans.localScale.x < 0){
			thisTransform.position = targetTrans.position + new Vector3(-0.01f,0.08f,0);
			thisAnimTrans.localScale = thisAnimTrans.localScale.WithX(-0.000992f);
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			thisAnimTrans.localScale = thisAnimTrans.localScale.WithX(0.000992f);
			ProcessHpFallThrow(damege);
		}else{
			thisTransform.position = targetTrans.position + new Vector3(0.01f,0.08f,0);
			thisAnimTrans.localScale = thisAnimTrans.localScale.WithX(0.000992f);
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			thisAnimTrans.localScale = thisAnimTrans.localScale.WithX(-0.000992f);
			ProcessHpFallThrow(damege);
		}
	}

	 /// <summary>
	 /// Freezes the enemy for 6 s: a dash ends, FirstFreeze opens its 0.25 s window, burning and
	 /// attacks stop, one of two freeze clips plays and the ice shell appears. After the wait the
	 /// clips stop and the shell breaks, unless FreezeBreak already stopped this coroutine and took
	 /// the shell.
	 /// </summary>
	 public virtual  IEnumerator  Freeze (){
		if(dash){
			dash = false;
			thisAnim.Stop("Dash");
		}
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");
		burn = false;
		burn02 = false;
		modifyColor.ColorRecover();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		// Int bounds give 1 or 2, an even choice between the clips.
		var i = Random.Range(1, 3);
		 
		if(i == 1)
		thisAnim.Play("Freeze01");
		else 
		thisAnim.Play("Freeze02");
		
		iceFreezeInstance = PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab,thisTransform.position + new Vector3(0,0,-0.02f),Quaternion.Euler(0,0,0));
		AudioController.Play("IceFreeze");
		yield return new WaitForSeconds(6);
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		if(iceFreezeInstance != null){
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			iceFreezeInstance = null;
			}
			
		
	}

	 /// <summary>
	 /// The first 0.25 s of a freeze; IceHurt reads the flag to tell those instants from later
	 /// hits.
	 /// </summary>
	 public virtual  IEnumerator  FirstFreeze (){
		firstFreeze = true;
		yield return new WaitForSeconds(0.25f);
		firstFreeze = false;
	}

    /// <summary>
    /// The death blink: the renderer switches 20 times with waits shrinking from 0.11 s to 0.03 s,
    /// about 0.89 s in all, and it ends enabled so the pooled body comes back visible. Then the
    /// enemy and its shadow are despawned, smoke stays 1 s and loot drops.
    /// </summary>
    public virtual IEnumerator Twink()
    {
        animRender.enabled = false;
        yield return new WaitForSeconds(0.11f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.093f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.08f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.07f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.06f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.05f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.04f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = false;
        yield return new WaitForSeconds(0.03f);
        animRender.enabled = true;
        yield return new WaitForSeconds(0.03f);
        PoolManager.Pools["Enemy"].Despawn(thisTransform);
        spawnShadow.DeSpawn();
        deadSmokeInstance =
            PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab,
                thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
        PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);

        // f is 0 to 5: 0 drops food and 1 a bijou, 1 in 6 each, and 2 to 5 a coin, 4 in 6.
        int f = UnityEngine.Random.Range(0, 6);

        if (f == 0)
            foodInstance =
                PoolManager.Pools["PublicPool"].Spawn(foodPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        else if (f == 1)
            bijouInstance =
                PoolManager.Pools["PublicPool"].Spawn(bijouPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

        else
            coinInstance =
                PoolManager.Pools["PublicPool"].Spawn(coinPrefab,
                    thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

        if (gameLogic.canDropWeapons)
        {
            // About 5 percent of deaths drop a weapon while drops are enabled. The weapon matches
            // the index of this enemy's weapon.
            float fl = UnityEngine.Random.value;
            if (fl > 0.95f)
            {
                weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab,
                    new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z),
                    Quaternion.Euler(0, 0, 0));
                weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

	/// <summary>
	/// Stops the Freeze coroutine and breaks the ice shell with its sound; the field is cleared, so
	/// a second call finds nothing to break. The freeze clips keep playing.
	/// </summary>
	public virtual void FreezeBreak ()
	{
		StopCoroutine("Freeze");
		if(iceFreezeInstance!=null)
		{
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			iceFreezeInstance=null;
		}
	}

	/// <summary>
	/// Attacks stop first. The else branches pair with the nearest if. A standing enemy already
	/// frozen is passed by name to ProcessHpFreeze inside FirstFreeze's 0.25 s, and after that has
	/// its freeze ended and is passed to ProcessHpAir. A standing enemy not frozen is frozen on 90
	/// percent of ice hits (a roll up to 0.9) and passed to ProcessHpAir otherwise. A falling or
	/// fallen enemy always goes to ProcessHpAir.
	/// </summary>
	public virtual void IceHurt (int damage)
	{
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		if(!fallAlive&&!fallDead&&!fall)
		if(thisAnim.IsPlaying("Freeze01")||thisAnim.IsPlaying("Freeze02"))
		if(firstFreeze)
		{
			StartCoroutine("ProcessHpFreeze",damage);
		}
		else
		{
			StopCoroutine("Freeze");
			thisAnim.Stop("Freeze01");
			thisAnim.Stop("Freeze02");
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			StartCoroutine("ProcessHpAir",damage);
			FreezeBreak();
		}
		else
		{
			FreezeBreak();
			float  col=Random.value;
			if(col >0.9f)
			{
				StartCoroutine("ProcessHpAir",damage);
			}
			else
				StartCoroutine("Freeze");
		}
		else
		{
			FreezeBreak();
			StartCoroutine("ProcessHpAir",damage);
		}
	}

	/// <summary>
	/// Burn and Burn02 each restart burnTime at 0 with a new duration and switch the other off, so
	/// only one burn runs; Burn hides the electric renderer, Burn02 shows it. Freeze clears both.
	/// </summary>
	public virtual void Burn (float dur)
	{
		electricRender.enabled=false;
		burn02=false;
		burnTime=0;
		burnDur = dur;
		burn=true;
		modifyColor.BurnColor();
	}

	public virtual void Burn02 (float dur)
	{
		electricRender.enabled=true;
		burn=false;
		burnTime=0;
		burnDur = dur;
		burn02=true;
		modifyColor.BurnColor();
	}

	/// <summary>
	/// Spawns queryPrefab as a child 0.07 toward the x scale's side and 0.15 up, scaled 1.3, and
	/// returns it to the pool's group after 1 s; a zero x scale spawns nothing.
	/// </summary>
	public virtual void Query ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			Transform queryInstance=PoolManager.Pools["PublicPool"].Spawn(queryPrefab,thisTransform.position+ new Vector3(0.07f,0.15f,0.07f), Quaternion.identity,thisTransform);
			queryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			Transform queryInstance=PoolManager.Pools["PublicPool"].Spawn(queryPrefab,thisTransform.position+ new Vector3(-0.07f,0.15f,0.07f), Quaternion.identity,thisTransform);
			queryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// After 0.5 to 1 s, 70 percent Query and 30 percent Angry; then on a roll of 0.7 or more (30
	/// percent), after another 0.5 to 1.5 s, 70 percent Laugh and 30 percent Roar. Roar is started
	/// by reference here, so StopCoroutine with its name cannot end it.
	/// </summary>
	public virtual IEnumerator Query02 ()
	{
		float  a=Random.Range(0.5f,1);
		yield return new WaitForSeconds(a);
		
		float b = Random.value;
		if(b <= 0.7f)
			Query();
		else Angry();
		
		float c = Random.value;
		if(c>=0.7f)
		{
			a=Random.Range(0.5f,1.5f);
			yield return new WaitForSeconds(a);
			
			float d = Random.value;
			if(d<=0.7f)
				Laugh();
			else StartCoroutine(Roar());
		}
	}

	/// <summary>
	/// Like Query with angryPrefab, but 0.02 toward the side opposite Query's offset, and mirrored
	/// (x scale -1.3) while the x scale is negative.
	/// </summary>
	public virtual void Angry ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			Transform angryInstance=PoolManager.Pools["PublicPool"].Spawn(angryPrefab,thisTransform.position+ new Vector3(-0.02f,0.15f,0.07f), Quaternion.identity,thisTransform);
			angryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			Transform angryInstance=PoolManager.Pools["PublicPool"].Spawn(angryPrefab,thisTransform.position+ new Vector3(0.02f,0.15f,0.07f), Quaternion.identity,thisTransform);
			angryInstance.localScale = new Vector3(-1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// Four anger bursts 0.22 s apart, about 0.66 s in all; each reads the facing again, so a turn
	/// midway moves the later bursts.
	/// </summary>
	public virtual IEnumerator AngerEfx ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
	}

	public virtual void SpawnAngerEfxR() { SpawnAngerEfx(1, -37, -70); }

	public virtual void SpawnAngerEfxL() { SpawnAngerEfx(-1, 37, 70); }

	/// <summary>
	/// One anger burst on the side given by side (1 right, -1 left), tilted by a roll from
	/// tiltFrom to tiltTo.
	/// </summary>
	public virtual void SpawnAngerEfx(int side, int tiltFrom, int tiltTo)
	{
		// The burst sits 0.015 toward the given side and takes that side as its x scale, then
		// returns to the pool after 0.53 s.
		Transform angerEfx=PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,thisTransform.position+ new Vector3(0.015f*side,0.09f,0.03f), Quaternion.Euler(35,0, Random.Range(tiltFrom, tiltTo)),thisTransform);
		angerEfx.localScale = angerEfx.localScale.WithX(side);
		PoolManager.Pools["PublicPool"].Despawn(angerEfx, 0.53f, PoolManager.Pools["PublicPool"].group);
	}

	/// <summary>
	/// roarTime counts only while the enemy stands and does not attack. The threshold is rolled
	/// each call from 10 to 14 (int bounds), so past 10 each call has a growing chance and from 14
	/// it is certain. GameLogic.EnemyRoarRecover then resets roarTime on every listed enemy, this
	/// one included when listed, and a roll of 0.2 or more (80 percent) starts the roar.
	/// </summary>
	public virtual void DoRoar()
	{
		if(!fall && !isAttack)
			roarTime += Time.deltaTime;
		if(roarTime >= Random.Range(10,15))
		{
			roarTime = 0;
			gameLogic.EnemyRoarRecover();
			
			float ctn1 = Random.value;
			if (ctn1 >= 0.200f)
			{
				StartCoroutine("Roar");
			}  
		}
	}

	/// <summary>
	/// Only a standing enemy that is not attacking roars; the anger bursts follow the clip by 0.37
	/// s and the sound is kept in sfxRoar so a hit can cut it off.
	/// </summary>
	public virtual IEnumerator Roar()
	{
		if(!isAttack && !fall)
		{
			thisAnim.Play ("Roar");
			yield return new WaitForSeconds(0.37f);
			StartCoroutine("AngerEfx");
			sfxRoar=AudioController.Play ("EnemyRoar");
		}
	}

	/// <summary>
	/// Same guard as Roar; the laugh sound is not kept here.
	/// </summary>
	public virtual void Laugh ()
	{
		if(!isAttack && !fall)
		{
			thisAnim.Play ("Laugh");
			AudioController.Play ("EnemyLaugh");
		}
	}

	/// <summary>
	/// Three puffs scaled 0.28, 0.25 and 0.15, the last two 0.03 s after the first; with a positive
	/// x scale they are placed up to 0.01 left and sent MoveL, otherwise up to 0.01 right and sent
	/// MoveR.
	/// </summary>
	public virtual IEnumerator RunSmoke ()
	{
		if(thisAnimTrans.localScale.x >0)
		{
			runSmokeInstance=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance!=null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f,0.28f,0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
			yield return new  WaitForSeconds(0.03f);
			runSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance02!=null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f,0.25f,0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance03=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance03!=null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f,0.15f,0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			runSmokeInstance=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance!=null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f,0.28f,0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
			yield return new  WaitForSeconds(0.03f);
			runSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance02!=null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f,0.25f,0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance03=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance03!=null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f,0.15f,0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
		}
		runSmokeInstance=null;
		runSmokeInstance02=null;
		runSmokeInstance03=null;
	}

	/// <summary>
	/// Snaps the body to groundHeight and marks it grounded; after FallGround that height is -2.
	/// </summary>
	public virtual void IsGround ()
	{
		thisTransform.position = new Vector3(thisTransform.position.x,groundHeight,thisTransform.position.z);
		isGround=true;
	}

	/// <summary>
	/// Read by ProcessHp and ProcessHpFall: while set, hits skip the defense roll.
	/// </summary>
	public virtual void StartHurt ()
	{
		startHurt=true;
	}

	/// <summary>
	/// A guard plays only the shield sound. A hit plays the hurt voice on 25 percent of hits while
	/// hp is 0 or more, HitGround on 15 percent and Hit otherwise, and HitFresh every time.
	/// </summary>
	public virtual void SoundFX ()
	{
		if(startDefense) AudioController.Play("HitShield");
		else
		{
			float a = Random.value;
			if(a > 0.75f && hp>=0)
			AudioController.Play("EnemyHurt");
			
			float b = Random.value;
			if(b > 0.85f)
			AudioController.Play("HitGround");
			else AudioController.Play ("Hit");
			
			AudioController.Play ("HitFresh");
		}
	}

	/// <summary>
	/// Sent by GameLogic.Select to the enemy given the attack turn.
	/// </summary>
	public virtual void AtkStart()
	{
		atkStart = true;
	}

	/// <summary>
	/// Sent by GameLogic.EnemyRoarRecover when one enemy is about to roar, so the others start
	/// their wait over.
	/// </summary>
	public virtual void RoarRecover()
	{
		roarTime = 0;
	}

	/// <summary>
	/// Sent by GameLogic.EnemyFall; IsGround then lands the body at -2.
	/// </summary>
	public virtual void FallGround()
	{
		groundHeight = -2;
	}

	/// <summary>
	/// Kill mode (sent by the stage flow on a spawned enemy): the enemy goes to layer 12 and shows
	/// its kill icon until it dies.
	/// </summary>
	public virtual void KillModeTrue()
	{
		if(canKillMode)
		{
			killMode = true;
			gameObject.layer = 12;
			killIconTrans.gameObject.SetActive(true);
			killIconAnim.Play();
		}
	}

	/// <summary>
	/// The layer is left as it is; OnSpawned sets layer 9 again on the next life.
	/// </summary>
	public virtual void KillModeFalse()
	{
		killMode = false;
		killIconTrans.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sent by the player's dodge-catch (PlayerCtrl_Touch.CatchCast), which reaches only an enemy
	/// on the kill-mode layer 12: the player finishes it with one of his finishers Kill01 to Kill04.
	/// </summary>
	public virtual void Kill()
	{
		// Int bounds give 1 to 4, so one of Kill01 to Kill04 runs on the player, started by name
		// with this enemy's transform.
		playerCtrl.StartCoroutine("Kill0" + Random.Range(1, 5), thisTransform);
	}

	// The finisher's messages to the held enemy: Hp0 first, the strikes (the clips that Update
	// counts as busy), then the behead ends it with the death and the dead fall.
	public virtual void Hp0()
	{
		// The finisher's hold: hp 0, ai off, layer 14, all attacks stopped, and Cought replaces
		// every clip.
		hp = 0;
		ai = false;
		gameObject.layer = 14;
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		thisAnim.Play("Cought", PlayMode.StopAll);
	}

	/// <summary>
	/// Each strike replaces every clip with its own; ProcessHpKill plays KillShake and
	/// ProcessHpKillDead02 does what ProcessHpKillDead does.
	/// </summary>
	public virtual void ProcessHpKill() { KillShake(); }

	public virtual void KillShake() { thisAnim.Play("KillShake", PlayMode.StopAll); }

	public virtual void KillShake02() { thisAnim.Play("KillShake02", PlayMode.StopAll); }

	public virtual void KillFall() { thisAnim.Play("KillFall", PlayMode.StopAll); }

	public virtual void ProcessHpKillDead() { thisAnim.Play("KillDead", PlayMode.StopAll); }

	public virtual void ProcessHpKillDead02() { ProcessHpKillDead(); }

	/// <summary>
	/// The behead ends the finisher: FirstDeadDo, not the NoBehead form, on the first death, then
	/// the dead fall restarted with zero damage.
	/// </summary>
	public virtual void ProcessHpKillDeadBehead()
	{
		if(firstDead)
			FirstDeadDo();
		StopCoroutine("ApplyDamageFallDead");
		StartCoroutine("ApplyDamageFallDead", 0f);
	}
}
