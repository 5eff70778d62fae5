/*
 * Runs MagicEnemyCtrl01's knock-down, get-up and fall-movement sequences as hand-written coroutine
 * state machines, where each generator hands Unity a fresh enumerator bound to the same owner. The
 * fall-start enumerators share one path: on the first MoveNext they clear fallCount and testTime,
 * switch ai off, set the fall flags, roll a horizontal speed and a fallCount, pick a direction,
 * stop hurt, defense and jump clips and the named attack coroutines, then yield a 1.5 s wait.
 * Their second MoveNext only moves the object to a new layer and finishes. FallMove applies one
 * step of fall motion from fallX, verticalSpeed and fallSpeedz. GetUp waits, may start Roll, and
 * hands control back to the AI. All shared state lives on the owner, so these routines talk to
 * each other through its fields rather than through return values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class MagicEnemyCtrl01 : MonoBehaviour
{
	internal sealed partial class ApplyDamageFallThrowHitGenerator : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class ApplyDamageFallThrowHitEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// On the first call _state holds its start value, so no case matches and control falls
			/// through to the setup below. Yield(2, ...) at the end makes the next call land in
			/// case 2, after Unity has waited 1.5 s.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// State 1 is the finished state set by YieldDefault(1), so any further MoveNext
				// reports the sequence as over.
				case 1:
					return false;
				case 2:
					// The layer change waits until the 1.5 s pause is over, so during the fall the
					// object keeps the layer it had when the fall began.
					owner.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				owner.fallCount = 0;
				owner.testTime = 0;
				// ai stays off for the whole fall and is only turned back on by GetUp's final
				// step.
				owner.ai = false;
				owner.fallDead = false;
				owner.fallAlive = true;
				owner.fall = true;
				// Unity's float Random.Range includes both ends, so fallSpeedx lies in 0.2 to 0.3.
				// It becomes the horizontal speed that FallMove reads through fallX.
				owner.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
				// The int overload of Random.Range excludes its upper bound, so f is 0, 1 or 2,
				// and each value has a case in both switches below.
				owner.f = UnityEngine.Random.Range(0, 3);
				// On the ground f picks a fallCount of 3, 3 or 4, so 3 is twice as likely as 4.
				// For example, f = 2 while grounded gives 4.
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 3;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				// In the air the table gives 2, 3 or 2 for f = 0, 1, 2.
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				// This calls the throw launch, FirstJumpSpeedThrow, where FallAlive and FallDead
				// call FirstJumpSpeed.
				owner.FirstJumpSpeedThrow();
				// jumpAir is raised only for an airborne start and is not cleared in this routine,
				// so a grounded start leaves it at whatever value it already held.
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				// Direction comes from the sprite's own scale. A scale x of -1 gives fallX =
				// +fallSpeedx, and any positive scale gives a negative fallX, so the body travels
				// opposite to the sign of its scale. A scale of exactly 0 counts as the
				// non-positive case.
				if (owner.thisAnimTrans.localScale.x <= 0)
				{
					owner.fallX = owner.fallSpeedx;
				}
				else
				{
					owner.fallX = -owner.fallSpeedx;
				}
				// Each clip is stopped only if it is playing, which ends it at once, before any
				// later Play call.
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
				// If JumpBuffter is playing, only that clip is stopped. Otherwise at most one of
				// Hurt02, Hurt03 and Hurt04 is stopped: the first one found in that order.
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				// The particle source gets an emission rate of 40 and a size rolled between 0.04
				// and 0.05 before it starts. Every variant here that calls par.Play sets these
				// same values.
				owner.par.emissionRate = 40f;
				owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				owner.par.Play();
				// Unity's string form of StopCoroutine only halts coroutines that were started
				// with the same method-name string. A routine started by passing an IEnumerator is
				// not stopped by these calls.
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				// Yield stores state 2 and hands the WaitForSeconds to Unity's scheduler, which
				// calls MoveNext again after 1.5 s of scaled game time.
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for a fall the enemy survives. GetEnumerator builds a new enumerator on each call,
	/// so starting the routine twice gives two independent state machines that share one owner.
	/// </summary>
	[Serializable]
	internal sealed class FallAliveGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The enemy whose fields every step reads and writes. It is passed on unchanged to each
		/// enumerator.
		/// </summary>
		internal MagicEnemyCtrl01 owner;

		public FallAliveGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FallAliveEnumerator(owner);
		}

		[Serializable]
		internal sealed class FallAliveEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public FallAliveEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

			/// <summary>
			/// This is the same two-step machine as the other fall starters: setup plus a 1.5 s
			/// wait on the first call, then layer 14 and finish on the second.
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
				// fallAlive true with fallDead false marks a survivable fall; the dead variants
				// set the pair the other way round.
				owner.fallAlive = true;
				owner.fall = true;
				// Unlike the dead variants, this routine does not assign fallSpeedz, so FallMove
				// keeps using whatever z speed is already stored.
				owner.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
				owner.f = UnityEngine.Random.Range(0, 3);
				// Grounded counts are 5, 3 or 4 for f = 0, 1, 2, so f = 0 gives 5 here where the
				// throw-hit variant gives 3.
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 5;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				// Airborne counts are 2, 3 or 2.
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				owner.FirstJumpSpeed();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				// Direction depends on where the target stands. If this object's x is at or beyond
				// the target's x, fallX is positive, carrying it further from the target;
				// otherwise fallX is negative. For example, own x 5 and target x 3 gives
				// +fallSpeedx. targetTrans has to be assigned before this line runs.
				if (owner.thisAnimTrans.position.x >= owner.targetTrans.position.x)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				// No particle burst plays in this survivor variant; only the coroutines started by
				// name are halted.
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for a fatal fall whose direction comes from the target's position. It follows the
	/// survivor flow but flips the alive/dead flags and adds beheading speeds.
	/// </summary>
	[Serializable]
	internal sealed class FallDeadGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public FallDeadGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FallDeadEnumerator(owner);
		}

		[Serializable]
		internal sealed class FallDeadEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public FallDeadEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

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
				owner.fallAlive = false;
				owner.fallDead = true;
				owner.fall = true;
				// A beheaded body gets a faster speed of 0.3 to 0.32, plus a z drift of up to 0.05
				// either way. Otherwise the speed is 0.15 to 0.3 and z is forced to 0, so FallMove
				// moves the body only in x and y.
				if (owner.behead)
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					owner.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					owner.fallSpeedz = 0f;
				}
				owner.f = UnityEngine.Random.Range(0, 3);
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 5;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				// In the air every value of f gives 2, so the roll only matters on the ground,
				// where it picks 5, 3 or 4.
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 2;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				owner.FirstJumpSpeed();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				// Same rule as FallAlive: own x at or past the target's x gives a positive fallX,
				// otherwise a negative one.
				if (owner.thisAnimTrans.position.x >= owner.targetTrans.position.x)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for the recovery after a fall. It waits 0.9 s, then 0.46 s, 1.36 s in all, before
	/// AI control returns.
	/// </summary>
	[Serializable]
	internal sealed class GetUpGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public GetUpGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new GetUpEnumerator(owner);
		}

		[Serializable]
		internal sealed class GetUpEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// rollValue is kept on the enumerator so it survives between MoveNext calls.
			/// </summary>
			internal float rollValue;

			internal MagicEnemyCtrl01 owner;

			public GetUpEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

			/// <summary>
			/// The first call only yields a 0.9 s wait. State 2 then decides whether to start Roll
			/// and waits 0.46 s, and state 3 restores control.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Random.value lies in 0 to 1, and Roll starts when rollValue is below
					// rollRate. With rollRate 0.3, a roll of 0.2 starts it and 0.5 does not. A
					// rollRate of 0 never starts it, and one above 1 always does.
					rollValue = UnityEngine.Random.value;
					if (!(rollValue >= owner.rollRate))
					{
						// Roll runs as its own coroutine, so this routine does not wait for it and
						// goes straight on to the 0.46 s pause.
						owner.StartCoroutine(owner.Roll());
					}
					return Yield(3, new WaitForSeconds(0.46f));
				case 3:
					// Clearing fall and raising ai here undoes the flags that the fall starters
					// set at the start of the knock-down.
					owner.fall = false;
					owner.ai = true;
					// The layer restored depends on killMode: 12 when it is set, 9 otherwise. This
					// replaces the layer the fall routines left.
					if (owner.killMode)
					{
						owner.gameObject.layer = 12;
					}
					else
					{
						owner.gameObject.layer = 9;
					}
					YieldDefault(1);
					return false;
				}
				return Yield(2, new WaitForSeconds(0.9f));
			}
		}
	}

	/// <summary>
	/// Generator for a fatal fall in kill mode. It matches FallDead but sets layer 28 at once and
	/// clears kill mode when the 1.5 s wait ends.
	/// </summary>
	[Serializable]
	internal sealed class KillFallGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public KillFallGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new KillFallEnumerator(owner);
		}

		[Serializable]
		internal sealed class KillFallEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public KillFallEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// KillModeFalse runs first and the layer is written after it, so whatever
					// layer that call leaves is replaced by 14.
					owner.KillModeFalse();
					owner.gameObject.layer = 14;
					YieldDefault(1);
					return false;
				}
				// Setting layer 28 before anything else means the whole 1.5 s fall runs on that
				// layer until state 2 swaps it for 14.
				owner.gameObject.layer = 28;
				owner.fallCount = 0;
				owner.testTime = 0;
				owner.ai = false;
				owner.fallAlive = false;
				owner.fallDead = true;
				owner.fall = true;
				if (owner.behead)
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					owner.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					owner.fallSpeedz = 0f;
				}
				owner.f = UnityEngine.Random.Range(0, 3);
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 5;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 2;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				owner.FirstJumpSpeed();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				if (owner.thisAnimTrans.position.x >= owner.targetTrans.position.x)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				// Unlike FallDead, this kill-mode variant also starts the particle burst.
				owner.par.emissionRate = 40f;
				owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				owner.par.Play();
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for a fatal fall whose direction comes from the sprite's own scale rather than the
	/// target's position, so this path never reads targetTrans.
	/// </summary>
	[Serializable]
	internal sealed class FallDeadFacingGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public FallDeadFacingGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FallDeadFacingEnumerator(owner);
		}

		[Serializable]
		internal sealed class FallDeadFacingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public FallDeadFacingEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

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
				owner.fallAlive = false;
				owner.fallDead = true;
				owner.fall = true;
				if (owner.behead)
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
					owner.fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
				}
				else
				{
					owner.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
					owner.fallSpeedz = 0f;
				}
				owner.f = UnityEngine.Random.Range(0, 3);
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 5;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 2;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				owner.FirstJumpSpeed();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				// A scale x of 1 gives fallX = -fallSpeedx; a scale x of -1 gives +fallSpeedx.
				if (owner.thisAnimTrans.localScale.x <= 0)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				owner.par.emissionRate = 40f;
				owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				owner.par.Play();
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for a thrown fall that also shows the damage taken. damage is captured at
	/// construction and copied into each enumerator it creates, so every run shows the same number.
	/// </summary>
	[Serializable]
	internal sealed class ThrowDamageFallGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Stored as a float, but passed on truncated to an int when the text is shown.
		/// </summary>
		internal float damage;

		internal MagicEnemyCtrl01 owner;

		public ThrowDamageFallGenerator(float damage, MagicEnemyCtrl01 self_)
		{
			this.damage = damage;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ThrowDamageFallEnumerator(damage, owner);
		}

		[Serializable]
		internal sealed class ThrowDamageFallEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float damage;

			internal MagicEnemyCtrl01 owner;

			public ThrowDamageFallEnumerator(float damage, MagicEnemyCtrl01 self_)
			{
				this.damage = damage;
				owner = self_;
			}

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
				owner.fallAlive = false;
				owner.fallDead = true;
				owner.fall = true;
				// This is the fastest range here, 0.5 to 0.6, about twice the plain survivor
				// range. fallSpeedz is left as it was.
				owner.fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
				owner.f = UnityEngine.Random.Range(0, 3);
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 5;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 2;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				// This uses the throw launch, like the other throw-driven variants.
				owner.FirstJumpSpeedThrow();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				if (owner.thisAnimTrans.localScale.x <= 0)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				// The cast drops the fraction, so a damage of 12.9 is shown as 12.
				owner.DamageTextThrow((int)damage);
				owner.par.emissionRate = 40f;
				owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				owner.par.Play();
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for a fatal thrown fall with no damage display. Although it sets fallDead, it uses
	/// the 0.2 to 0.3 speed and the same count tables as the throw-hit variant: 3, 3, 4 grounded
	/// and 2, 3, 2 airborne.
	/// </summary>
	[Serializable]
	internal sealed class ThrowDeadFallGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public ThrowDeadFallGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ThrowDeadFallEnumerator(owner);
		}

		[Serializable]
		internal sealed class ThrowDeadFallEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public ThrowDeadFallEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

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
				owner.fallAlive = false;
				owner.fallDead = true;
				owner.fall = true;
				owner.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
				owner.f = UnityEngine.Random.Range(0, 3);
				if (owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 3;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 4;
						break;
					}
				}
				if (!owner.isGround)
				{
					switch (owner.f)
					{
					case 0:
						owner.fallCount = 2;
						break;
					case 1:
						owner.fallCount = 3;
						break;
					case 2:
						owner.fallCount = 2;
						break;
					}
				}
				// This uses the throw launch, followed by the scale-based direction below.
				owner.FirstJumpSpeedThrow();
				if (!owner.isGround)
				{
					owner.jumpAir = true;
				}
				owner.fallAnim = true;
				if (owner.thisAnimTrans.localScale.x <= 0)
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
				if (!owner.thisAnim.IsPlaying("JumpBuffter"))
				{
					if (owner.thisAnim.IsPlaying("Hurt02"))
					{
						owner.thisAnim.Stop("Hurt02");
					}
					else if (owner.thisAnim.IsPlaying("Hurt03"))
					{
						owner.thisAnim.Stop("Hurt03");
					}
					else if (owner.thisAnim.IsPlaying("Hurt04"))
					{
						owner.thisAnim.Stop("Hurt04");
					}
				}
				else
				{
					owner.thisAnim.Stop("JumpBuffter");
				}
				if (owner.thisAnim.IsPlaying("HurtR"))
				{
					owner.thisAnim.Stop("HurtR");
				}
				owner.par.emissionRate = 40f;
				owner.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
				owner.par.Play();
				owner.StopCoroutine("Attack01");
				owner.StopCoroutine("Attack02");
				owner.StopCoroutine("Attack03");
				owner.StopCoroutine("Magic");
				owner.StopCoroutine("Throw");
				return Yield(2, new WaitForSeconds(1.5f));
			}
		}
	}

	/// <summary>
	/// Generator for one step of fall motion. Each run translates the object once and ends; when it
	/// detects the final landing, it first waits 0.15 s.
	/// </summary>
	[Serializable]
	internal sealed class FallMoveGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public FallMoveGenerator(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FallMoveEnumerator(owner);
		}

		[Serializable]
		internal sealed class FallMoveEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MagicEnemyCtrl01 owner;

			public FallMoveEnumerator(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Case 1 ends the run, and case 2 is reached only after the landing wait. Every other
			/// state, including the first call, takes the default branch.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// After the landing wait, Twink starts as a separate coroutine. Execution then
					// breaks out to the movement step, so one more translate happens after
					// landing.
					owner.StartCoroutine(owner.Twink());
					break;
				default:
					// gravity is forced to 9 unless killThrow is set, in which case the value
					// already stored is kept.
					if (!owner.killThrow)
					{
						owner.gravity = 9f;
					}
					// Grounded with fallCount above 0, both fallCounting and jump are raised. A
					// grounded fallCount of 0 is handled instead by the landing case below.
					if (owner.isGround && owner.fallCount > 0)
					{
						owner.fallCounting = true;
					}
					if (owner.isGround && owner.fallCount > 0)
					{
						owner.jump = true;
					}
					// fallAnim picks the clip: Fall01 when it is set, Fall02 when it is not.
					// PlayMode.StopAll stops every other clip on that Animation.
					if (owner.fallAnim)
					{
						owner.thisAnim.Play("Fall01", PlayMode.StopAll);
					}
					if (!owner.fallAnim)
					{
						owner.thisAnim.Play("Fall02", PlayMode.StopAll);
					}
					// Being grounded with fallCount 0 is the final landing. The FallDown sound and
					// FallDownDead clip play, the layer goes to 14, fallDead and canThrowHit are
					// cleared, and the routine waits 0.15 s. Only isGround and fallCount are
					// checked here.
					if (owner.isGround && owner.fallCount == 0)
					{
						AudioController.Play("FallDown");
						owner.thisAnim.Play("FallDownDead", PlayMode.StopAll);
						owner.gameObject.layer = 14;
						owner.fallDead = false;
						owner.canThrowHit = false;
						return Yield(2, new WaitForSeconds(0.15f));
					}
					break;
				}
				// fallMove is rebuilt from owner fields on each run: x from fallX, y from
				// verticalSpeed, z from fallSpeedz.
				owner.fallMove.x = owner.fallX;
				owner.fallMove.y = owner.verticalSpeed;
				owner.fallMove.z = owner.fallSpeedz;
				// Translate defaults to the object's local space, and the velocity is scaled by
				// Time.deltaTime. For example, fallX 0.25 with a 0.02 s frame moves 0.005 units in
				// x.
				owner.thisTransform.Translate(owner.fallMove * Time.deltaTime);
				// YieldDefault(1) puts the machine into its finished state, and returning false
				// tells Unity the coroutine is done.
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class agx : GenericGenerator<WaitForSeconds>
	{
		internal MagicEnemyCtrl01 owner;

		public agx(MagicEnemyCtrl01 self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each call creates a new agy bound to the same owner.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new agy(owner);
		}

		[Serializable]
		internal sealed partial class agy : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// fya and owner are set only by the constructor shown.
			/// </summary>
			internal int fya;

			internal MagicEnemyCtrl01 owner;

			public agy(MagicEnemyCtrl01 self_)
			{
				owner = self_;
			}
		}
	}
}
