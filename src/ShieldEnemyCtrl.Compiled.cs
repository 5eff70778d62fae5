/*
 * Runs the shield enemy's knockdown, death-fall, recovery and air-jump routines as Boo generator
 * state machines that Unity drives as coroutines on the owning ShieldEnemyCtrl. Each generator
 * stores its owner, and where given a damage value, and its GetEnumerator builds a fresh
 * enumerator carrying the same values. MoveNext steps by the _state field: 0 does the work, 2
 * resumes after the yielded wait, and 1 means finished. Every fall routine writes the same owner
 * fields (fall, ai, fallCount, fallX, fallSpeedx, jumpAir, fallAnim, the layer) and stops the
 * named attack coroutines; they differ in speed ranges, fallCount tables, how the push direction
 * is picked, and which particles, damage text or pooled hit effect they add. AllowAtk is the
 * routine here that clears fall, turns ai back on and sets layer 9.
 */
using UnityEngine;
using System.Collections;

public partial class ShieldEnemyCtrl : MonoBehaviour
{
	internal sealed partial class ApplyDamageFallThrowGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class ApplyDamageFallThrowEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Runs the thrown knockdown of a living enemy. State 0 sets up the fall and returns
			/// true with a 0.8 s wait; state 2 then sets layer 14 and ends; state 1 or any other
			/// state returns false, so the coroutine stops. The damage it shows is the enumerator
			/// field set by the constructor further down in this partial class.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						// State 1 is the finished state written by YieldDefault(1), so any later
						// call keeps returning false.
						return false;
					}
					case 2:
					{
						// This runs 0.8 s after the setup below, and only if the coroutine was not
						// stopped during that wait.
						owner.gameObject.layer = 14;
						// YieldDefault(1) records the finished state so later calls land in case
						// 1; the false return is what ends the coroutine for Unity.
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						// Clears the counters so values from an earlier fall do not carry into
						// this one; ai goes off here, and in this file only AllowAtk turns it back
						// on.
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallDead = false;
						owner.fallAlive = true;
						owner.fall = true;
						// Thrown knockback uses the fastest range in this file, 0.5 to 0.6,
						// against 0.15 to 0.3 or 0.2 to 0.3 in the plain falls.
						owner.fallSpeedx = Random.Range(0.5f, 0.6f);
						// The int overload of Random.Range excludes its maximum, so f is 0, 1 or 2
						// and exactly one branch of each table below matches.
						owner.f = Random.Range(0, 3);
						// Ground table: f 0 gives 5, f 1 gives 3, f 2 gives 4. Air table: 2, 3, 2.
						// For example f = 2 gives fallCount 4 on the ground but 2 in the air.
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						// isGround is read again here; only f changes between the two checks, so
						// the ground and air tables never both apply.
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						// Throw variant of the launch, used by the throw routines; the non-throw
						// falls call FirstJumpSpeed instead.
						owner.FirstJumpSpeedThrow();
						// Only an airborne hit sets jumpAir; on the ground jumpAir keeps whatever
						// value it already had.
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// The knockback direction follows the facing sign. Scale x above 0
						// gives -fallSpeedx, for example -0.55; a scale of 0 or less gives 0.55.
						if (!(owner.thisAnimTrans.localScale.x <= 0))
						{
							owner.fallX = -owner.fallSpeedx;
						}
						else
						{
							owner.fallX = owner.fallSpeedx;
						}
						// Defense, Hurt01, Jump and JumpBuffter are each checked on their own, so
						// any of them that is playing gets stopped.
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						// This is an if/else chain: only the first playing clip among
						// JumpBuffter_Def, Hurt02, Hurt03 and Hurt04 is stopped in one pass. If
						// Hurt02 and Hurt04 both play, Hurt02 stops and Hurt04 keeps running.
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						// HurtR is outside the chain, so it is stopped whatever happened above.
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// damage is a float here, and the cast truncates toward zero, so 12.9 is
						// shown as 12.
						owner.DamageTextThrow((int)damage);
						// Sets the owner's particle system to 40 particles per second with a
						// random start size of 0.04 to 0.05, then plays it.
						owner.par.emissionRate = 40;
						owner.par.startSize = Random.Range(0.04f, 0.05f);
						owner.par.Play();
						// Halts the attack and throw routines so none keeps running while the
						// enemy falls; stopping by name reaches only coroutines that were started
						// by name.
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						// Yield(2, wait) stores state 2 and the 0.8 s wait as the current value,
						// and returns true; Unity calls MoveNext again after the wait and lands in
						// case 2.
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				// Reached for any state other than 0, 1 and 2.
				return false;
			}
		}
	}
	
	/// <summary>
	/// Generator for a thrown hit on a living enemy: it keeps the int damage and owner given to its
	/// constructor and builds a new enumerator from them on each GetEnumerator call.
	/// </summary>
	[System.Serializable]
	internal sealed class ApplyDamageFallThrowHitGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Whole-number damage, unlike the float damage of the other throw routines, so it reaches
		/// DamageTextThrow without a cast.
		/// </summary>
		internal int damage;
		
		[System.Serializable]
		internal sealed class ApplyDamageFallThrowHitEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int damage;
			internal ShieldEnemyCtrl owner;
			
			public ApplyDamageFallThrowHitEnumerator(int damage, ShieldEnemyCtrl self_)
			{
				this.damage = damage;
				owner = self_;
			}
			
			/// <summary>
			/// Same steps as the thrown knockdown above (setup in state 0, layer 14 after 0.8 s in
			/// state 2, then finished), with a slower push and a pooled impact effect plus a sound.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallDead = false;
						owner.fallAlive = true;
						owner.fall = true;
						// Slower push than the plain thrown knockdown: 0.2 to 0.3.
						owner.fallSpeedx = Random.Range(0.2f, 0.3f);
						owner.f = Random.Range(0, 3);
						// Both tables are the same here, f 0, 1, 2 giving 2, 3, 2, so isGround
						// does not change fallCount: f = 1 gives 3 either way.
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						// Uses the throw launch, like the other throw routines.
						owner.FirstJumpSpeedThrow();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// The sign matches the routine above. A positive scale gives
						// -fallSpeedx, and a scale of 0 or less gives +fallSpeedx.
						if (!(owner.thisAnimTrans.localScale.x <= 0))
						{
							owner.fallX = -owner.fallSpeedx;
						}
						else
						{
							owner.fallX = owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						// As above, at most one clip of this chain is stopped per call.
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// Takes a hit effect from the pool named PublicPool, placed 0.1 above the
						// body with no rotation, and keeps the reference on the owner for the
						// despawn below.
						owner.hitInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(owner.hitPrefab, owner.thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
						// Gives the pooled instance a uniform 0.52 scale on every spawn.
						owner.hitInstance.localScale = new Vector3(0.52f, 0.52f, 0.52f);
						AudioController.Play("ThrowHit");
						// Schedules the return to the pool 0.165 s later instead of at once, so
						// the effect stays visible that long.
						PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(owner.hitInstance, 0.165f);
						// The int damage goes straight to the damage text.
						owner.DamageTextThrow(damage);
						owner.par.emissionRate = 40;
						owner.par.startSize = Random.Range(0.04f, 0.05f);
						owner.par.Play();
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						// Same 0.8 s wait before layer 14 as the other fall routines.
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// Stores the values each enumerator is built from; GetEnumerator passes both on.
		/// </summary>
		public ApplyDamageFallThrowHitGenerator(int damage, ShieldEnemyCtrl self_)
		{
			this.damage = damage;
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			// A new enumerator per call, so two runs started from one generator never share
			// _state.
			return new ShieldEnemyCtrl.ApplyDamageFallThrowHitGenerator.ApplyDamageFallThrowHitEnumerator(damage, owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Generator for a throw fall that deals no damage: no damage field, no particles and no damage
	/// text, only the fall state, launch and animation reset.
	/// </summary>
	[System.Serializable]
	internal sealed class FallThrowGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class FallThrowEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ShieldEnemyCtrl owner;
			
			public FallThrowEnumerator(ShieldEnemyCtrl self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Same state flow as the other falls; the setup differs in its 0.2 to 0.3 speed, the
			/// plain FirstJumpSpeed launch and the position-based direction.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallDead = false;
						owner.fallAlive = true;
						owner.fall = true;
						// Same 0.2 to 0.3 band as the thrown hit, slower than the 0.5 to 0.6 throw
						// knockdowns.
						owner.fallSpeedx = Random.Range(0.2f, 0.3f);
						owner.f = Random.Range(0, 3);
						// Ground table 5, 3, 4 and air table 2, 3, 2, the same as the living
						// knockdowns from damage.
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						// Plain launch rather than FirstJumpSpeedThrow.
						owner.FirstJumpSpeed();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// Direction comes from positions, not facing: at or right of the target x,
						// fallX is +fallSpeedx, for example 0.25; left of it, -0.25. Equal x
						// pushes right.
						if (!(owner.thisAnimTrans.position.x < owner.targetTrans.position.x))
						{
							owner.fallX = owner.fallSpeedx;
						}
						else
						{
							owner.fallX = -owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// Unlike the ApplyDamage routines, no particle burst or damage text
						// happens before the attacks are stopped.
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		public FallThrowGenerator(ShieldEnemyCtrl self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.FallThrowGenerator.FallThrowEnumerator(owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Generator for a death fall by throw: same flow as FallThrow, but it marks fallDead and picks
	/// its speeds by behead.
	/// </summary>
	[System.Serializable]
	internal sealed class FallThrowDeadGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class FallThrowDeadEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ShieldEnemyCtrl owner;
			
			public FallThrowDeadEnumerator(ShieldEnemyCtrl self_)
			{
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						// In every routine here that sets fall to true, fallAlive and fallDead are
						// set as an opposite pair.
						owner.fallAlive = false;
						owner.fallDead = true;
						owner.fall = true;
						// A beheaded body gets a narrow 0.3 to 0.32 speed and a sideways drift of
						// up to 0.05 either way; otherwise the speed is 0.15 to 0.3 and fallSpeedz
						// is reset to 0 so an old drift is not reused.
						if (owner.behead)
						{
							owner.fallSpeedx = Random.Range(0.3f, 0.32f);
							owner.fallSpeedz = Random.Range(-0.05f, 0.05f);
						}
						else
						{
							owner.fallSpeedx = Random.Range(0.15f, 0.3f);
							owner.fallSpeedz = 0;
						}
						owner.f = Random.Range(0, 3);
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						// In the air every roll gives 2, so f matters only on the ground, where it
						// picks 5, 3 or 4.
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						// Plain launch, as in FallThrow.
						owner.FirstJumpSpeed();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// Pushes away from the target by position, as in FallThrow.
						if (!(owner.thisAnimTrans.position.x < owner.targetTrans.position.x))
						{
							owner.fallX = owner.fallSpeedx;
						}
						else
						{
							owner.fallX = -owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						// Same 0.8 s wait, then layer 14.
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		public FallThrowDeadGenerator(ShieldEnemyCtrl self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.FallThrowDeadGenerator.FallThrowDeadEnumerator(owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Recovery generator: after a delay it may start a roll, then gives control back by clearing
	/// fall, turning ai on and setting layer 9.
	/// </summary>
	[System.Serializable]
	internal sealed class AllowAtkGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class AllowAtkEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// The draw from Random.value, which lies between 0 and 1 inclusive.
			/// </summary>
			internal float rollChance;
			internal ShieldEnemyCtrl owner;
			
			public AllowAtkEnumerator(ShieldEnemyCtrl self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Three steps: wait 0.9 s, roll and maybe start Roll, wait 0.46 s, then restore
			/// control, about 1.36 s in all.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 0:
					{
						// State 0 only waits, so no owner field changes during the first 0.9 s.
						return Yield(2, new UnityEngine.WaitForSeconds(0.9f));
					}
					case 2:
					{
						rollChance = Random.value;
						// A roll starts when rollChance < rollRate. With rollRate 0.3, a draw of
						// 0.25 starts Roll and 0.3 does not; a rollRate of 0 never rolls.
						if (!(rollChance >= owner.rollRate))
						{
							// Roll runs alongside this routine, which does not wait for it to
							// finish.
							owner.StartCoroutine(owner.Roll());
						}
						// The 0.46 s wait happens whether or not a roll started.
						return Yield(3, new UnityEngine.WaitForSeconds(0.46f));
					}
					case 3:
					{
						// The only place in this file where fall goes false, ai goes true and the
						// layer becomes 9.
						owner.fall = false;
						owner.ai = true;
						owner.gameObject.layer = 9;
						YieldDefault(1);
						return false;
					}
				}
				
				return false;
			}
		}
		
		public AllowAtkGenerator(ShieldEnemyCtrl self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.AllowAtkGenerator.AllowAtkEnumerator(owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Generator for a death fall from damage: like FallThrowDead, plus an immediate layer change
	/// and a particle burst.
	/// </summary>
	[System.Serializable]
	internal sealed class ApplyDamageFallDeadGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class ApplyDamageFallDeadEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ShieldEnemyCtrl owner;
			
			public ApplyDamageFallDeadEnumerator(ShieldEnemyCtrl self_)
			{
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						// Layer 28 is set before any other field and is replaced by 14 when state
						// 2 runs 0.8 s later.
						owner.gameObject.layer = 28;
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallAlive = false;
						owner.fallDead = true;
						owner.fall = true;
						// Same behead split as FallThrowDead: 0.3 to 0.32 with drift, or 0.15 to
						// 0.3 with fallSpeedz reset to 0.
						if (owner.behead)
						{
							owner.fallSpeedx = Random.Range(0.3f, 0.32f);
							owner.fallSpeedz = Random.Range(-0.05f, 0.05f);
						}
						else
						{
							owner.fallSpeedx = Random.Range(0.15f, 0.3f);
							owner.fallSpeedz = 0;
						}
						owner.f = Random.Range(0, 3);
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						// All air rolls give 2, as in the other death falls.
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						owner.FirstJumpSpeed();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// Pushed away from the target by position.
						if (!(owner.thisAnimTrans.position.x < owner.targetTrans.position.x))
						{
							owner.fallX = owner.fallSpeedx;
						}
						else
						{
							owner.fallX = -owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// Particle burst but no damage text in this death fall.
						owner.par.emissionRate = 40;
						owner.par.startSize = Random.Range(0.04f, 0.05f);
						owner.par.Play();
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		public ApplyDamageFallDeadGenerator(ShieldEnemyCtrl self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.ApplyDamageFallDeadGenerator.ApplyDamageFallDeadEnumerator(owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Generator for a death fall pushed by facing instead of position, with a particle burst but
	/// no damage text.
	/// </summary>
	[System.Serializable]
	internal sealed class ThrowOutDeadGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class ThrowOutDeadEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ShieldEnemyCtrl owner;
			
			public ThrowOutDeadEnumerator(ShieldEnemyCtrl self_)
			{
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallAlive = false;
						owner.fallDead = true;
						owner.fall = true;
						// Same behead split as the other death falls.
						if (owner.behead)
						{
							owner.fallSpeedx = Random.Range(0.3f, 0.32f);
							owner.fallSpeedz = Random.Range(-0.05f, 0.05f);
						}
						else
						{
							owner.fallSpeedx = Random.Range(0.15f, 0.3f);
							owner.fallSpeedz = 0;
						}
						owner.f = Random.Range(0, 3);
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						// Plain launch even though the direction below follows facing, like the
						// throw routines.
						owner.FirstJumpSpeed();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// A positive scale x, for example 1, gives fallX = -fallSpeedx, so with
						// speed 0.2 the push is -0.2; a scale of 0 or below gives +0.2.
						if (!(owner.thisAnimTrans.localScale.x <= 0))
						{
							owner.fallX = -owner.fallSpeedx;
						}
						else
						{
							owner.fallX = owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// Particles only; this routine has no damage value to show.
						owner.par.emissionRate = 40;
						owner.par.startSize = Random.Range(0.04f, 0.05f);
						owner.par.Play();
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		public ThrowOutDeadGenerator(ShieldEnemyCtrl self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.ThrowOutDeadGenerator.ThrowOutDeadEnumerator(owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	/// <summary>
	/// Generator for a thrown death fall: 0.5 to 0.6 push, throw launch, facing-based direction,
	/// damage text and particles.
	/// </summary>
	[System.Serializable]
	internal sealed class ApplyDamageFallDeadThrowGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Float damage kept for the enumerator; it is truncated to int only where the text is
		/// shown.
		/// </summary>
		internal float damage;
		
		[System.Serializable]
		internal sealed class ApplyDamageFallDeadThrowEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float damage;
			internal ShieldEnemyCtrl owner;
			
			public ApplyDamageFallDeadThrowEnumerator(float damage, ShieldEnemyCtrl self_)
			{
				this.damage = damage;
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						owner.gameObject.layer = 14;
						YieldDefault(1);
						return false;
					}
					case 0:
					{
						owner.fallCount = 0;
						owner.testTime = 0;
						owner.ai = false;
						owner.fallAlive = false;
						owner.fallDead = true;
						owner.fall = true;
						// No behead branch here, so fallSpeedz keeps whatever value it had.
						owner.fallSpeedx = Random.Range(0.5f, 0.6f);
						owner.f = Random.Range(0, 3);
						if (owner.isGround)
						{
							if (owner.f == 0)
							{
								owner.fallCount = 5;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 3;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 4;
							}
						}
						// All air rolls give 2; the ground still picks 5, 3 or 4.
						if (!(owner.isGround))
						{
							if (owner.f == 0)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 1)
							{
								owner.fallCount = 2;
							}
							if (owner.f == 2)
							{
								owner.fallCount = 2;
							}
						}
						owner.FirstJumpSpeedThrow();
						if (!(owner.isGround))
						{
							owner.jumpAir = true;
						}
						owner.fallAnim = true;
						// Facing decides direction, as in ThrowOutDead.
						if (!(owner.thisAnimTrans.localScale.x <= 0))
						{
							owner.fallX = -owner.fallSpeedx;
						}
						else
						{
							owner.fallX = owner.fallSpeedx;
						}
						if (owner.thisAnim.IsPlaying("Defense"))
						{
							owner.thisAnim.Stop("Defense");
						}
						if (owner.thisAnim.IsPlaying("Hurt01"))
						{
							owner.thisAnim.Stop("Hurt01");
						}
						if (owner.thisAnim.IsPlaying("Jump"))
						{
							owner.thisAnim.Stop("Jump");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter"))
						{
							owner.thisAnim.Stop("JumpBuffter");
						}
						if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
						{
							owner.thisAnim.Stop("JumpBuffter_Def");
						}
						else
						{
							if (owner.thisAnim.IsPlaying("Hurt02"))
							{
								owner.thisAnim.Stop("Hurt02");
							}
							else
							{
								if (owner.thisAnim.IsPlaying("Hurt03"))
								{
									owner.thisAnim.Stop("Hurt03");
								}
								else
								{
									if (owner.thisAnim.IsPlaying("Hurt04"))
									{
										owner.thisAnim.Stop("Hurt04");
									}
								}
							}
						}
						if (owner.thisAnim.IsPlaying("HurtR"))
						{
							owner.thisAnim.Stop("HurtR");
						}
						// The cast truncates toward zero: 7.99 shows as 7 and -2.5 as -2.
						owner.DamageTextThrow((int)damage);
						owner.par.emissionRate = 40;
						owner.par.startSize = Random.Range(0.04f, 0.05f);
						owner.par.Play();
						owner.StopCoroutine("Attack01");
						owner.StopCoroutine("Attack02");
						owner.StopCoroutine("Attack03");
						owner.StopCoroutine("Throw");
						// Same 0.8 s wait, then layer 14.
						return Yield(2, new UnityEngine.WaitForSeconds(0.8f));
					}
				}
				
				return false;
			}
		}
		
		public ApplyDamageFallDeadThrowGenerator(float damage, ShieldEnemyCtrl self_)
		{
			this.damage = damage;
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ShieldEnemyCtrl.ApplyDamageFallDeadThrowGenerator.ApplyDamageFallDeadThrowEnumerator(damage, owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
	
	[System.Serializable]
	internal sealed partial class alx : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Float value handed to each aly that GetEnumerator builds.
		/// </summary>
		internal float damage;
		
		[System.Serializable]
		internal sealed partial class aly : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float damage;
			internal ShieldEnemyCtrl owner;
			
			/// <summary>
			/// Copies both constructor arguments onto the enumerator.
			/// </summary>
			public aly(float damage, ShieldEnemyCtrl self_)
			{
				this.damage = damage;
				owner = self_;
			}
		}
		
		/// <summary>
		/// Stores damage and owner for later GetEnumerator calls.
		/// </summary>
		public alx(float damage, ShieldEnemyCtrl self_)
		{
			this.damage = damage;
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			// Each call builds a new aly from the stored damage and owner.
			return new ShieldEnemyCtrl.alx.aly(damage, owner);
		}
		
		internal ShieldEnemyCtrl owner;
	}
    /// <summary>
    /// Air-jump generator: if the enemy is not falling and neither JumpBuffter clip is playing, it
    /// stops attacks, plays Jump at speed 1.3 and sets the jump values, then raises jumpSpeed2 one
    /// frame later.
    /// </summary>
    [Serializable]
    internal sealed class JumpAirGenerator : GenericGenerator<object>
    {
        internal ShieldEnemyCtrl owner;

        public JumpAirGenerator(ShieldEnemyCtrl self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            // Builds a fresh enumerator per call from the stored owner.
            return new JumpAirEnumerator(owner);
        }

        [Serializable]
        internal sealed class JumpAirEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal ShieldEnemyCtrl owner;

            public JumpAirEnumerator(ShieldEnemyCtrl self_)
            {
                owner = self_;
            }

            /// <summary>
            /// The default branch covers state 0. Returning YieldDefault(2) yields null, which
            /// Unity treats as a one-frame wait, and the next call lands in case 2.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // jumpSpeed2 stays 0.8 for one frame after the jump starts, then becomes
                        // 1.3; the break falls through to the shared exit.
                        owner.jumpSpeed2 = 1.3f;
                        break;
                    default:
                        // If the enemy is falling or already in a JumpBuffter clip, nothing
                        // changes and the coroutine ends on its first call without yielding.
                        if (!owner.fall && !owner.thisAnim.IsPlaying("JumpBuffter") && !owner.thisAnim.IsPlaying("JumpBuffter_Def"))
                        {
                            owner.StopCoroutine("Attack01");
                            owner.StopCoroutine("Attack02");
                            owner.StopCoroutine("Attack03");
                            owner.StopCoroutine("Throw");
                            // Sets jump movement of 0 on x and -1 on z before the clip starts.
                            owner.JumpMoveX(0);
                            owner.JumpMoveZ(-1f);
                            // Sets the Jump clip speed to 1.3, then plays it.
                            owner.thisAnim["Jump"].speed = 1.3f;
                            owner.thisAnim.Play("Jump");
                            owner.jumpSpeed2 = 0.8f;
                            // gravity 4.5 and jumpAir are set along with the launch.
                            owner.gravity = 4.5f;
                            owner.jumpAir = true;

                            return YieldDefault(2);
                        }
                        break;
                }

                // Shared exit: records the finished state 1 and returns false.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Generator for a living knockdown from damage: slow push away from the target by position,
    /// plain launch, particle burst, no damage text.
    /// </summary>
    [Serializable]
    internal sealed class ApplyDamageFallGenerator : GenericGenerator<WaitForSeconds>
    {
        internal ShieldEnemyCtrl owner;

        public ApplyDamageFallGenerator(ShieldEnemyCtrl self_)
        {
            owner = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ApplyDamageFallEnumerator(owner);
        }

        [Serializable]
        internal sealed class ApplyDamageFallEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal ShieldEnemyCtrl owner;

            public ApplyDamageFallEnumerator(ShieldEnemyCtrl self_)
            {
                owner = self_;
            }

            /// <summary>
            /// The switch has no case 0, so every state other than 1 and 2, including the initial
            /// 0, runs the setup below.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.gameObject.layer = 14;
                        YieldDefault(1);
                        return false;
                }

                owner.fallCount = 0;
                owner.testTime = 0;
                owner.ai = false;
                owner.fallDead = false;
                owner.fallAlive = true;
                owner.fall = true;
                // Slowest push range in this file, 0.15 to 0.3.
                owner.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);

                owner.f = UnityEngine.Random.Range(0, 3);

                // Ground table 5, 3, 4; air table 2, 3, 2. For example f = 0 gives 5 on the ground
                // and 2 in the air.
                if (owner.isGround)
                {
                    if (owner.f == 0)
                        owner.fallCount = 5;
                    if (owner.f == 1)
                        owner.fallCount = 3;
                    if (owner.f == 2)
                        owner.fallCount = 4;
                }

                if (!owner.isGround)
                {
                    if (owner.f == 0)
                        owner.fallCount = 2;
                    if (owner.f == 1)
                        owner.fallCount = 3;
                    if (owner.f == 2)
                        owner.fallCount = 2;
                }

                // Plain launch, then jumpAir is set only in the air.
                owner.FirstJumpSpeed();
                if (!owner.isGround)
                    owner.jumpAir = true;

                owner.fallAnim = true;

                // The body is pushed away from the target. If this body is left of the target,
                // fallX is negative and it slides left.
                if (owner.thisAnimTrans.position.x < owner.targetTrans.position.x)
                    owner.fallX = -owner.fallSpeedx;
                else
                    owner.fallX = owner.fallSpeedx;

                if (owner.thisAnim.IsPlaying("Defense"))
                    owner.thisAnim.Stop("Defense");

                if (owner.thisAnim.IsPlaying("Hurt01"))
                    owner.thisAnim.Stop("Hurt01");
                if (owner.thisAnim.IsPlaying("Jump"))
                    owner.thisAnim.Stop("Jump");
                if (owner.thisAnim.IsPlaying("JumpBuffter"))
                    owner.thisAnim.Stop("JumpBuffter");
                // As in the other routines, only the first playing clip of this chain is stopped.
                if (owner.thisAnim.IsPlaying("JumpBuffter_Def"))
                    owner.thisAnim.Stop("JumpBuffter_Def");
                else if (owner.thisAnim.IsPlaying("Hurt02")) owner.thisAnim.Stop("Hurt02");
                else if (owner.thisAnim.IsPlaying("Hurt03")) owner.thisAnim.Stop("Hurt03");
                else if (owner.thisAnim.IsPlaying("Hurt04")) owner.thisAnim.Stop("Hurt04");
                if (owner.thisAnim.IsPlaying("HurtR"))
                    owner.thisAnim.Stop("HurtR");

                // Particle burst with the same settings as the other damage routines.
                owner.par.emissionRate = 40;
                owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
                owner.par.Play();

                owner.StopCoroutine("Attack01");
                owner.StopCoroutine("Attack02");
                owner.StopCoroutine("Attack03");
                owner.StopCoroutine("Throw");

                // Stores state 2 and the 0.8 s wait; case 2 then sets layer 14 and ends.
                return Yield(2, new WaitForSeconds(0.8f));
            }
        }
    }

    [Serializable]
    internal sealed partial class ApplyDamageFallThrowGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Stored float damage; GetEnumerator hands it to each new enumerator, whose MoveNext is at
        /// the top of this class.
        /// </summary>
        internal float damage;

        internal ShieldEnemyCtrl owner;

        /// <summary>
        /// Keeps both arguments for later GetEnumerator calls.
        /// </summary>
        public ApplyDamageFallThrowGenerator(float damage, ShieldEnemyCtrl self_)
        {
            this.damage = damage;
            owner = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ApplyDamageFallThrowEnumerator(damage, owner);
        }

        [Serializable]
        internal sealed partial class ApplyDamageFallThrowEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Enumerator copy of the damage that MoveNext casts to int for DamageTextThrow.
            /// </summary>
            internal float damage;

            internal ShieldEnemyCtrl owner;

            /// <summary>
            /// Copies both constructor arguments; MoveNext reads them in its setup step.
            /// </summary>
            public ApplyDamageFallThrowEnumerator(float damage, ShieldEnemyCtrl self_)
            {
                this.damage = damage;
                owner = self_;
            }
        }
    }
}
