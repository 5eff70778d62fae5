/*
 * Runs the BombEnemyCtrl's fall reactions, a recovery, a burst of DamageBlood01 calls and a pinned
 * two-step hit as state-machine coroutines that Unity's StartCoroutine can drive. Each Routine
 * holds the owning BombEnemyCtrl and any arguments, and GetEnumerator returns a fresh Enumerator,
 * so the same routine object can be started again with a clean _state. Each MoveNext switches on
 * _state. State 0 runs the first step, and Yield(n, wait) stores the next state and hands Unity a
 * WaitForSeconds. YieldDefault(1) followed by false ends the run, after which state 1 keeps
 * returning false. The fall routines write the shared fall fields (fall, fallX, fallSpeedz,
 * fallCount, fallAnim, jumpAir) that FallCharacter reads to move and land the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class BombEnemyCtrl : MonoBehaviour
{
	internal sealed partial class BreakEnemyRoutine : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class BreakEnemyEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// This has the same fall setup as RushDamEnumerator, but it acts on eei, leaves the
			/// layer alone at the start and fires nothing on par. State 0 does the setup and waits
			/// 0.8 s, and state 2 moves eei to layer 14 and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					eei.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				// Resets the fall bookkeeping and switches from AI to the fall state before a new
				// trajectory is rolled.
				eei.fallCount = 0;
				eei.testTime = 0;
				eei.ai = false;
				eei.fallAlive = false;
				eei.fallDead = true;
				eei.fall = true;
				// With behead set, the push is faster, 0.3–0.32 per second once FallCharacter
				// applies it, plus a small random z drift. Otherwise the push is 0.15–0.3 with no
				// z drift.
				if (eei.behead)
				{
					eei.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					eei.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					eei.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					eei.fallSpeedz = 0;
				}
				// The integer Random.Range excludes its maximum, so f is 0, 1 or 2. On the ground
				// this gives fallCount 5, 3 or 4 (for example, f = 1 gives 3). In the air every f
				// gives 2.
				eei.f = UnityEngine.Random.Range(0, 3);
				if (eei.isGround)
				{
					if (eei.f == 0)
					{
						eei.fallCount = 5;
					}
					if (eei.f == 1)
					{
						eei.fallCount = 3;
					}
					if (eei.f == 2)
					{
						eei.fallCount = 4;
					}
				}
				if (!eei.isGround)
				{
					if (eei.f == 0)
					{
						eei.fallCount = 2;
					}
					if (eei.f == 1)
					{
						eei.fallCount = 2;
					}
					if (eei.f == 2)
					{
						eei.fallCount = 2;
					}
				}
				// Called only after fallCount and fallSpeedx are set. jumpAir then marks a fall
				// that began off the ground.
				eei.FirstJumpSpeed();
				if (!eei.isGround)
				{
					eei.jumpAir = true;
				}
				eei.fallAnim = true;
				// Pushes away from the target along x. With the body at x = 1 and the target at x
				// = 2, fallX becomes -fallSpeedx.
				if (eei.thisAnimTrans.position.x < eei.targetTrans.position.x)
				{
					eei.fallX = -eei.fallSpeedx;
				}
				else
				{
					eei.fallX = eei.fallSpeedx;
				}
				// Clears hit, defense and jump clips. Because JumpBuffter, Hurt02, Hurt03 and
				// Hurt04 are tested with else, only the first of those four found playing is
				// stopped.
				if (eei.thisAnim.IsPlaying("Defense"))
				{
					eei.thisAnim.Stop("Defense");
				}
				if (eei.thisAnim.IsPlaying("Hurt01"))
				{
					eei.thisAnim.Stop("Hurt01");
				}
				if (eei.thisAnim.IsPlaying("Jump"))
				{
					eei.thisAnim.Stop("Jump");
				}
				if (eei.thisAnim.IsPlaying("JumpBuffter"))
				{
					eei.thisAnim.Stop("JumpBuffter");
				}
				else if (eei.thisAnim.IsPlaying("Hurt02"))
				{
					eei.thisAnim.Stop("Hurt02");
				}
				else if (eei.thisAnim.IsPlaying("Hurt03"))
				{
					eei.thisAnim.Stop("Hurt03");
				}
				else if (eei.thisAnim.IsPlaying("Hurt04"))
				{
					eei.thisAnim.Stop("Hurt04");
				}
				if (eei.thisAnim.IsPlaying("HurtR"))
				{
					eei.thisAnim.Stop("HurtR");
				}
				// Cancels attack, magic and throw routines by name so they stop acting once the
				// fall begins.
				eei.StopCoroutine("Attack01");
				eei.StopCoroutine("Attack02");
				eei.StopCoroutine("Attack03");
				eei.StopCoroutine("Magic");
				eei.StopCoroutine("Throw");
				// After 0.8 s the next MoveNext takes case 2, puts eei on layer 14 and ends.
				return Yield(2, new WaitForSeconds(0.8f));
			}
		}
	}

	/// <summary>
	/// Waits out a fall, may start a roll, then hands the enemy back to its AI. The waits are 0.9 s
	/// plus 0.46 s, so about 1.36 s pass from start to layer 9.
	/// </summary>
	[Serializable]
	internal sealed class RushDamRecoverRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public RushDamRecoverRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		/// <summary>
		/// A new enumerator per call keeps each run's _state and rushDamRate apart.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RushDamRecoverEnumerator(self);
		}

		[Serializable]
		internal sealed class RushDamRecoverEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float rushDamRate;

			internal BombEnemyCtrl self;

			public RushDamRecoverEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Random.value lies in [0, 1], so with rollRate 0.3 the roll starts in about
					// 30% of runs, and rollRate 0 never rolls.
					rushDamRate = UnityEngine.Random.value;
					if (rushDamRate < self.rollRate)
					{
						// Roll runs as its own coroutine beside this one; this routine does not
						// wait for it to finish.
						self.StartCoroutine(self.Roll());
					}
					return Yield(3, new WaitForSeconds(0.46f));
				// Clears fall, restores ai and sets layer 9 only 0.46 s after the roll check.
				case 3:
					self.fall = false;
					self.ai = true;
					self.gameObject.layer = 9;
					YieldDefault(1);
					return false;
				}
				// The first step only waits 0.9 s before the roll check.
				return Yield(2, new WaitForSeconds(0.9f));
			}
		}
	}

	/// <summary>
	/// Knocks the enemy down from a hit. It moves the enemy to layer 28, rolls a fall trajectory
	/// away from the target, stops its clips and attack routines and fires par. After 0.8 s it
	/// moves the enemy to layer 14.
	/// </summary>
	[Serializable]
	internal sealed class RushDamRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public RushDamRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RushDamEnumerator(self);
		}

		[Serializable]
		internal sealed class RushDamEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal BombEnemyCtrl self;

			public RushDamEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				// Layer 28 holds only through the 0.8 s wait, because case 2 replaces it with 14.
				self.gameObject.layer = 28;
				self.fallCount = 0;
				self.testTime = 0;
				self.ai = false;
				self.fallAlive = false;
				self.fallDead = true;
				self.fall = true;
				if (self.behead)
				{
					self.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					self.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					self.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					self.fallSpeedz = 0;
				}
				self.f = UnityEngine.Random.Range(0, 3);
				if (self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 5;
					}
					if (self.f == 1)
					{
						self.fallCount = 3;
					}
					if (self.f == 2)
					{
						self.fallCount = 4;
					}
				}
				if (!self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 2;
					}
					if (self.f == 1)
					{
						self.fallCount = 2;
					}
					if (self.f == 2)
					{
						self.fallCount = 2;
					}
				}
				self.FirstJumpSpeed();
				if (!self.isGround)
				{
					self.jumpAir = true;
				}
				self.fallAnim = true;
				if (self.thisAnimTrans.position.x < self.targetTrans.position.x)
				{
					self.fallX = -self.fallSpeedx;
				}
				else
				{
					self.fallX = self.fallSpeedx;
				}
				if (self.thisAnim.IsPlaying("Defense"))
				{
					self.thisAnim.Stop("Defense");
				}
				if (self.thisAnim.IsPlaying("Hurt01"))
				{
					self.thisAnim.Stop("Hurt01");
				}
				if (self.thisAnim.IsPlaying("Jump"))
				{
					self.thisAnim.Stop("Jump");
				}
				if (self.thisAnim.IsPlaying("JumpBuffter"))
				{
					self.thisAnim.Stop("JumpBuffter");
				}
				else if (self.thisAnim.IsPlaying("Hurt02"))
				{
					self.thisAnim.Stop("Hurt02");
				}
				else if (self.thisAnim.IsPlaying("Hurt03"))
				{
					self.thisAnim.Stop("Hurt03");
				}
				else if (self.thisAnim.IsPlaying("Hurt04"))
				{
					self.thisAnim.Stop("Hurt04");
				}
				if (self.thisAnim.IsPlaying("HurtR"))
				{
					self.thisAnim.Stop("HurtR");
				}
				// Fires a burst from par at emission rate 40 with a random start size of
				// 0.04–0.05.
				self.par.emissionRate = 40;
				self.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				self.par.Play();
				self.StopCoroutine("Attack01");
				self.StopCoroutine("Attack02");
				self.StopCoroutine("Attack03");
				self.StopCoroutine("Magic");
				self.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(0.8f));
			}
		}
	}

	/// <summary>
	/// Like RushDamRoutine, but the layer is untouched at the start and the push direction comes
	/// from the body's own facing rather than from the target's position.
	/// </summary>
	[Serializable]
	internal sealed class RushDamFacingRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public RushDamFacingRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RushDamFacingEnumerator(self);
		}

		[Serializable]
		internal sealed class RushDamFacingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal BombEnemyCtrl self;

			public RushDamFacingEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				self.fallCount = 0;
				self.testTime = 0;
				self.ai = false;
				self.fallAlive = false;
				self.fallDead = true;
				self.fall = true;
				if (self.behead)
				{
					self.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					self.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					self.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					self.fallSpeedz = 0;
				}
				self.f = UnityEngine.Random.Range(0, 3);
				if (self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 5;
					}
					if (self.f == 1)
					{
						self.fallCount = 3;
					}
					if (self.f == 2)
					{
						self.fallCount = 4;
					}
				}
				if (!self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 2;
					}
					if (self.f == 1)
					{
						self.fallCount = 2;
					}
					if (self.f == 2)
					{
						self.fallCount = 2;
					}
				}
				self.FirstJumpSpeed();
				if (!self.isGround)
				{
					self.jumpAir = true;
				}
				self.fallAnim = true;
				// Pushes opposite to the sign of localScale.x. A scale of -0.000992 or 0 gives
				// +fallSpeedx, and a positive scale gives -fallSpeedx.
				if (self.thisAnimTrans.localScale.x <= 0)
				{
					self.fallX = self.fallSpeedx;
				}
				else
				{
					self.fallX = -self.fallSpeedx;
				}
				if (self.thisAnim.IsPlaying("Defense"))
				{
					self.thisAnim.Stop("Defense");
				}
				if (self.thisAnim.IsPlaying("Hurt01"))
				{
					self.thisAnim.Stop("Hurt01");
				}
				if (self.thisAnim.IsPlaying("Jump"))
				{
					self.thisAnim.Stop("Jump");
				}
				if (self.thisAnim.IsPlaying("JumpBuffter"))
				{
					self.thisAnim.Stop("JumpBuffter");
				}
				else if (self.thisAnim.IsPlaying("Hurt02"))
				{
					self.thisAnim.Stop("Hurt02");
				}
				else if (self.thisAnim.IsPlaying("Hurt03"))
				{
					self.thisAnim.Stop("Hurt03");
				}
				else if (self.thisAnim.IsPlaying("Hurt04"))
				{
					self.thisAnim.Stop("Hurt04");
				}
				if (self.thisAnim.IsPlaying("HurtR"))
				{
					self.thisAnim.Stop("HurtR");
				}
				self.par.emissionRate = 40;
				self.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				self.par.Play();
				self.StopCoroutine("Attack01");
				self.StopCoroutine("Attack02");
				self.StopCoroutine("Attack03");
				self.StopCoroutine("Magic");
				self.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(0.8f));
			}
		}
	}

	/// <summary>
	/// Fall reaction for a thrown hit that carries a damage amount. It uses a faster push, launches
	/// with FirstJumpSpeedThrow, and shows the amount through DamageTextThrow.
	/// </summary>
	[Serializable]
	internal sealed class RushDamThrowRoutine : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Passed to each new enumerator, so every run shows the amount given at construction.
		/// </summary>
		internal float damage;

		internal BombEnemyCtrl self;

		public RushDamThrowRoutine(float damage, BombEnemyCtrl self_)
		{
			this.damage = damage;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RushDamThrowEnumerator(damage, self);
		}

		[Serializable]
		internal sealed class RushDamThrowEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float damage;

			internal BombEnemyCtrl self;

			public RushDamThrowEnumerator(float damage, BombEnemyCtrl self_)
			{
				this.damage = damage;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				self.fallCount = 0;
				self.testTime = 0;
				self.ai = false;
				self.fallAlive = false;
				self.fallDead = true;
				self.fall = true;
				// Sets a push of 0.5–0.6, the fastest here. fallSpeedz is not set, so it keeps
				// whatever value it already had.
				self.fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
				self.f = UnityEngine.Random.Range(0, 3);
				if (self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 5;
					}
					if (self.f == 1)
					{
						self.fallCount = 3;
					}
					if (self.f == 2)
					{
						self.fallCount = 4;
					}
				}
				if (!self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 2;
					}
					if (self.f == 1)
					{
						self.fallCount = 2;
					}
					if (self.f == 2)
					{
						self.fallCount = 2;
					}
				}
				self.FirstJumpSpeedThrow();
				if (!self.isGround)
				{
					self.jumpAir = true;
				}
				self.fallAnim = true;
				if (self.thisAnimTrans.localScale.x <= 0)
				{
					self.fallX = self.fallSpeedx;
				}
				else
				{
					self.fallX = -self.fallSpeedx;
				}
				if (self.thisAnim.IsPlaying("Defense"))
				{
					self.thisAnim.Stop("Defense");
				}
				if (self.thisAnim.IsPlaying("Hurt01"))
				{
					self.thisAnim.Stop("Hurt01");
				}
				if (self.thisAnim.IsPlaying("Jump"))
				{
					self.thisAnim.Stop("Jump");
				}
				if (self.thisAnim.IsPlaying("JumpBuffter"))
				{
					self.thisAnim.Stop("JumpBuffter");
				}
				else if (self.thisAnim.IsPlaying("Hurt02"))
				{
					self.thisAnim.Stop("Hurt02");
				}
				else if (self.thisAnim.IsPlaying("Hurt03"))
				{
					self.thisAnim.Stop("Hurt03");
				}
				else if (self.thisAnim.IsPlaying("Hurt04"))
				{
					self.thisAnim.Stop("Hurt04");
				}
				if (self.thisAnim.IsPlaying("HurtR"))
				{
					self.thisAnim.Stop("HurtR");
				}
				// The cast truncates toward zero, so a damage of 12.9 is shown as 12.
				self.DamageTextThrow((int)damage);
				self.par.emissionRate = 40;
				self.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				self.par.Play();
				self.StopCoroutine("Attack01");
				self.StopCoroutine("Attack02");
				self.StopCoroutine("Attack03");
				self.StopCoroutine("Magic");
				self.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(0.8f));
			}
		}
	}

	/// <summary>
	/// Lighter thrown-hit fall: a push of 0.2–0.3, the throw launch, the par burst and no damage
	/// text.
	/// </summary>
	[Serializable]
	internal sealed class RushDamThrowLightRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public RushDamThrowLightRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RushDamThrowLightEnumerator(self);
		}

		[Serializable]
		internal sealed class RushDamThrowLightEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal BombEnemyCtrl self;

			public RushDamThrowLightEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				self.fallCount = 0;
				self.testTime = 0;
				self.ai = false;
				self.fallAlive = false;
				self.fallDead = true;
				self.fall = true;
				self.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
				self.f = UnityEngine.Random.Range(0, 3);
				// Both branches give the same fallCount, so isGround makes no difference here: f =
				// 1 gives 3, and f = 0 or 2 gives 2.
				if (self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 2;
					}
					if (self.f == 1)
					{
						self.fallCount = 3;
					}
					if (self.f == 2)
					{
						self.fallCount = 2;
					}
				}
				if (!self.isGround)
				{
					if (self.f == 0)
					{
						self.fallCount = 2;
					}
					if (self.f == 1)
					{
						self.fallCount = 3;
					}
					if (self.f == 2)
					{
						self.fallCount = 2;
					}
				}
				self.FirstJumpSpeedThrow();
				if (!self.isGround)
				{
					self.jumpAir = true;
				}
				self.fallAnim = true;
				if (self.thisAnimTrans.localScale.x <= 0)
				{
					self.fallX = self.fallSpeedx;
				}
				else
				{
					self.fallX = -self.fallSpeedx;
				}
				if (self.thisAnim.IsPlaying("Defense"))
				{
					self.thisAnim.Stop("Defense");
				}
				if (self.thisAnim.IsPlaying("Hurt01"))
				{
					self.thisAnim.Stop("Hurt01");
				}
				if (self.thisAnim.IsPlaying("Jump"))
				{
					self.thisAnim.Stop("Jump");
				}
				if (self.thisAnim.IsPlaying("JumpBuffter"))
				{
					self.thisAnim.Stop("JumpBuffter");
				}
				else if (self.thisAnim.IsPlaying("Hurt02"))
				{
					self.thisAnim.Stop("Hurt02");
				}
				else if (self.thisAnim.IsPlaying("Hurt03"))
				{
					self.thisAnim.Stop("Hurt03");
				}
				else if (self.thisAnim.IsPlaying("Hurt04"))
				{
					self.thisAnim.Stop("Hurt04");
				}
				if (self.thisAnim.IsPlaying("HurtR"))
				{
					self.thisAnim.Stop("HurtR");
				}
				self.par.emissionRate = 40;
				self.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				self.par.Play();
				self.StopCoroutine("Attack01");
				self.StopCoroutine("Attack02");
				self.StopCoroutine("Attack03");
				self.StopCoroutine("Magic");
				self.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(0.8f));
			}
		}
	}

	/// <summary>
	/// Applies fall motion to the owner's transform and detects the final landing.
	/// </summary>
	[Serializable]
	internal sealed class FallCharacterRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public FallCharacterRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FallCharacterEnumerator(self);
		}

		[Serializable]
		internal sealed class FallCharacterEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal BombEnemyCtrl self;

			public FallCharacterEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			/// <summary>
			/// A run usually ends on its first MoveNext after one Translate step. If the body is
			/// grounded with fallCount 0, it instead plays the landing, waits 0.15 s, starts Twink,
			/// and applies one more step before ending.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.StartCoroutine(self.Twink());
					break;
				default:
					// gravity is set to 9 on every first step.
					self.gravity = 9;
					// Grounded with bounces still left in fallCount: flags counting and a jump.
					if (self.isGround && self.fallCount > 0)
					{
						self.fallCounting = true;
					}
					if (self.isGround && self.fallCount > 0)
					{
						self.jump = true;
					}
					// fallAnim picks Fall01 and its absence picks Fall02, each stopping all other
					// clips.
					if (self.fallAnim)
					{
						self.thisAnim.Play("Fall01", PlayMode.StopAll);
					}
					if (!self.fallAnim)
					{
						self.thisAnim.Play("Fall02", PlayMode.StopAll);
					}
					// Grounded with no bounces left ends the fall. It plays the FallDown sound and
					// the FallDownDead clip, moves to layer 14, and clears fallDead and
					// canThrowHit.
					if (self.isGround && self.fallCount == 0)
					{
						AudioController.Play("FallDown");
						self.thisAnim.Play("FallDownDead", PlayMode.StopAll);
						self.gameObject.layer = 14;
						self.fallDead = false;
						self.canThrowHit = false;
						return Yield(2, new WaitForSeconds(0.15f));
					}
					break;
				}
				// Velocity is in units per second: x from fallX, y from verticalSpeed and z from
				// fallSpeedz. Translate moves in the transform's own space. It is scaled by
				// Time.deltaTime, so at fallX 0.2 and 0.02 s per frame the body moves 0.004 along
				// x.
				self.fallMove.x = self.fallX;
				self.fallMove.y = self.verticalSpeed;
				self.fallMove.z = self.fallSpeedz;
				self.thisTransform.Translate(self.fallMove * Time.deltaTime);
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Calls DamageBlood01 three times, 0.1 s apart.
	/// </summary>
	[Serializable]
	internal sealed class DamageBloodRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public DamageBloodRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DamageBloodEnumerator(self);
		}

		[Serializable]
		internal sealed class DamageBloodEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Loop counter, kept on the enumerator so it survives each wait.
			/// </summary>
			internal int i;

			internal BombEnemyCtrl self;

			public DamageBloodEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					i++;
					break;
				default:
					i = 0;
					break;
				}
				// i takes 0, 1 and 2, giving calls at 0 s, 0.1 s and 0.2 s. At i = 3 the run ends,
				// at 0.3 s.
				if (i <= 2)
				{
					self.DamageBlood01();
					return Yield(2, new WaitForSeconds(0.1f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Pins the enemy to the target with gravity off. After 0.19 s it flips the enemy's facing,
	/// turns gravity back on and applies the damage through ProcessHpFallThrow.
	/// </summary>
	[Serializable]
	internal sealed class XDam3SecRoutine : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Integer damage, passed unchanged to ProcessHpFallThrow.
		/// </summary>
		internal int damage;

		internal BombEnemyCtrl self;

		public XDam3SecRoutine(int damege, BombEnemyCtrl self_)
		{
			damage = damege;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new XDam3SecEnumerator(damage, self);
		}

		[Serializable]
		internal sealed class XDam3SecEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Each branch edits its own copy, because localScale returns a Vector3 value: x is
			/// changed on the copy and then written back.
			/// </summary>
			internal float scaleX1;

			internal Vector3 scale1;

			internal float scaleX2;

			internal Vector3 scale2;

			internal float scaleX3;

			internal Vector3 scale3;

			internal float scaleX4;

			internal Vector3 scale4;

			internal int damage;

			internal BombEnemyCtrl self;

			public XDam3SecEnumerator(int damege, BombEnemyCtrl self_)
			{
				damage = damege;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Turns gravity back on and reverses the facing set in the first step before
					// the damage is applied.
					self.useGrav = true;
					scaleX2 = 0.000992f;
					scale2 = self.thisAnimTrans.localScale;
					scale2.x = scaleX2;
					self.thisAnimTrans.localScale = scale2;
					self.ProcessHpFallThrow(damage);
					YieldDefault(1);
					return false;
				case 3:
					self.useGrav = true;
					scaleX4 = -0.000992f;
					scale4 = self.thisAnimTrans.localScale;
					scale4.x = scaleX4;
					self.thisAnimTrans.localScale = scale4;
					self.ProcessHpFallThrow(damage);
					YieldDefault(1);
					return false;
				}
				// Stops the attack routines before moving the body so none of them act from the
				// pinned position.
				self.StopCoroutine("Attack01");
				self.StopCoroutine("Attack02");
				self.StopCoroutine("Attack03");
				self.StopCoroutine("Magic");
				self.StopCoroutine("Throw");
				self.thisAnim.Play("Fall01");
				self.useGrav = false;
				// The side comes from the sign of shareAttr's x scale. If negative, the body sits
				// 0.01 left of and 0.08 above the target, faces -0.000992 and resumes in state 2,
				// which flips to +0.000992. Otherwise the mirror case resumes in state 3 and flips
				// to -0.000992.
				if (self.shareAttr.thisAnimTrans.localScale.x < 0)
				{
					self.thisTransform.position = self.targetTrans.position + new Vector3(-0.01f, 0.08f, 0f);
					scaleX1 = -0.000992f;
					scale1 = self.thisAnimTrans.localScale;
					scale1.x = scaleX1;
					self.thisAnimTrans.localScale = scale1;
					return Yield(2, new WaitForSeconds(0.19f));
				}
				self.thisTransform.position = self.targetTrans.position + new Vector3(0.01f, 0.08f, 0f);
				scaleX3 = 0.000992f;
				scale3 = self.thisAnimTrans.localScale;
				scale3.x = scaleX3;
				self.thisAnimTrans.localScale = scale3;
				return Yield(3, new WaitForSeconds(0.19f));
			}
		}
	}

	[Serializable]
	internal sealed partial class XDam3SecPoisonRoutine : GenericGenerator<WaitForSeconds>
	{
		internal BombEnemyCtrl self;

		public XDam3SecPoisonRoutine(BombEnemyCtrl self_)
		{
			self = self_;
		}

		/// <summary>
		/// Each start gets a fresh XDam3SecPoisonEnumerator that holds only the owner, with all its
		/// counters at their default values.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new XDam3SecPoisonEnumerator(self);
		}

		[Serializable]
		internal sealed partial class XDam3SecPoisonEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// These per-run values are kept on the enumerator, so they last across waits and are
			/// not shared between runs.
			/// </summary>
			internal int poisonTimes;

			internal int i;

			/// <summary>
			/// This is separate from the owner's testTime, which the fall routines reset to 0.
			/// </summary>
			internal float testTime;

			internal int shiftTime;

			internal Vector3 j;

			internal int shiftTime2;

			internal Vector3 p;

			internal BombEnemyCtrl self;

			public XDam3SecPoisonEnumerator(BombEnemyCtrl self_)
			{
				self = self_;
			}
		}
	}
}
