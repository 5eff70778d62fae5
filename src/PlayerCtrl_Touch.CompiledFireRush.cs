public partial class PlayerCtrl_Touch : UnityEngine.MonoBehaviour
{
	internal sealed partial class blb : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class blc : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Runs a timed fire-rush move as a resumable state machine, with each call advancing
			/// one step and `_state` naming the step to resume at. The first step cancels the
			/// player's other attack coroutines, resets keep flags and weapon state, and plays a
			/// windup clip. The middle steps spawn pooled trail and glow effects in short bursts on
			/// the side the character faces and start falling casts. The last active step sets off
			/// the explosion and smoke, clears rush and jump state, cancels coroutines again and
			/// waits out a buffer clip. The final step then returns to idle and ends the sequence.
			/// All state lives on `player`, so every step reads and writes fields that other
			/// coroutines share.
			/// </summary>
			public override bool MoveNext()
			{
				// `_state` picks which block runs on this call; each `Yield(n, ...)` stores n, so
				// the next call resumes at case n once the returned wait has elapsed.
				switch (_state)
				{
					// Entry step: every state value not listed below lands here, including the
					// starting one.
					default:
						{
							// Clears both keep flags so no held action carries over into the rush;
							// the checks only skip a write when the flag is already false.
							if (player.thunderKeep)
							{
								player.thunderKeep = false;
							}
							if (player.rushKeep)
							{
								player.rushKeep = false;
							}
							// The keep timer is zeroed with the flags, so a later keep restarts
							// its count from zero.
							player.rushKeepTime = 0;
							// Stops the coroutines held in `func` by reference; the indexes are
							// used as they stand, and the same six are stopped again in case 8.
							player.StopCoroutine(player.func[13]);
							player.StopCoroutine(player.func[4]);
							player.StopCoroutine(player.func[0]);
							player.StopCoroutine(player.func[1]);
							player.StopCoroutine(player.func[2]);
							player.StopCoroutine(player.func[3]);
							// The string forms of StopCoroutine only stop coroutines that were
							// started by name; any started through an enumerator are left running.
							player.StopCoroutine("Combo01Plus");
							player.StopCoroutine("Combo02Plus");
							player.StopCoroutine("Combo02Plus02");
							player.StopCoroutine("RushAttack");
							player.StopCoroutine("ChargeAttack");
							player.StopCoroutine("ChargeAttack02");
							player.StopCoroutine("Magic01");
							player.StopCoroutine("StopKeep");
							player.StopCoroutine("Magic01Combo03");
							player.StopCoroutine("Magic02");
							player.StopCoroutine("ComboUp");
							player.StopCoroutine("ComboUp02");
							player.StopCoroutine("ComboWhirl");
							player.StopCoroutine("WhirlAttack");
							player.StopCoroutine("ChargeKeep");
							player.StopCoroutine("ComboCharge");
							player.StopCoroutine("JumpBuffer");
							player.StopCoroutine("PutWeapon");
							// The spin effect is despawned only when it exists and its object is
							// active; if it is inactive, the reference is left in place.
							if (player.chargeSpinEfxInstance != null && player.chargeSpinEfxInstance.gameObject.active)
							{
								PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.chargeSpinEfxInstance);
								player.chargeSpinEfxInstance = null;
							}
							// Resets the put-weapon timer and stops that clip, since the PutWeapon
							// coroutine was just cancelled and would otherwise leave the animation
							// mid-play.
							player.putTime = 0;
							player.thisAnimation.Stop("PutWeapon");
							// Returns the weapon to the hand and zeroes horizontal movement and
							// floating, so the windup plays in place.
							player.WeaponHand();
							player.floating = false;
							player.movement.x = 0;
							// Sets Magic02r to 0.7 speed before either clip is played; the air
							// clip MagicAirR keeps its own speed.
							player.thisAnimation["Magic02r"].speed = 0.7f;
							// In the air the MagicAirR clip plays instead, but the wait below is
							// still taken from Magic02r in both cases.
							if (!player.isGround)
							{
								player.thisAnimation.Play("MagicAirR");
							}
							else
							{
								player.thisAnimation.Play("Magic02r");
							}
							// The clip runs at 0.7 speed, so its real duration is length / 0.7;
							// for example, a 1.4 s clip waits 2.0 s before case 2.
							return Yield(2, new UnityEngine.WaitForSeconds(player.thisAnimation["Magic02r"].length / 0.7f));
						}
					// Rush start: from here until case 8 the controller is marked as rushing and
					// airborne.
					case 2:
						{
							player.thisAnimation.Play("MagicRush");
							// Zeroing vertical speed and forcing `isGround` false stops gravity
							// from carrying over from the windup.
							player.verticalSpeed = 0;
							player.isGround = false;
							player.magicRush = true;
							// EatFlash is sent without options, so it goes to any component on the
							// player that defines a method of that name.
							player.gameObject.SendMessage("EatFlash");
							AudioController.Play("FireRush");
							// Facing test used by every burst: a positive x scale counts as facing
							// right, while zero or negative counts as facing left.
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								// The trail spawns 0.06 units ahead on the facing side and 0.1
								// units up, with no rotation.
								player.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail01Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								// The x scale is overwritten with +1 or -1 to mirror the trail
								// toward the facing side; y and z keep the prefab's values.
								side1 = 1;
								scale1 = player.magicTrailInstance01.localScale;
								scale1.x = side1;
								player.magicTrailInstance01.localScale = scale1;
								// The glow spawns at the same offset but tilted 35 degrees about
								// x.
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									// DontRequireReceiver lets a glow prefab without a
									// FireRushColor02 handler pass silently.
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail01Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side2 = -1;
								scale2 = player.magicTrailInstance01.localScale;
								scale2.x = side2;
								player.magicTrailInstance01.localScale = scale2;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// The pool despawns the trail after 0.55 s, so several trails overlap
							// across the quick bursts that follow.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance01, 0.55f);
							// Both references are dropped at once; the pool now owns the
							// instances, and the next burst assigns fresh ones to the same fields.
							player.magicTrailInstance01 = null;
							player.magicGlowInstance = null;
							// First of three falling casts (cases 2, 5 and 7), each starting the
							// coroutine and calling the plain method together.
							player.StartCoroutine(player.ChargeCastFall01());
							player.ChargeCastFall02();
							// The burst waits are 0.0195, 0.0195, 0.039, 0.0195, 0.0195 and 0.039
							// s, so cases 2 through 8 span about 0.156 s in total.
							return Yield(3, new UnityEngine.WaitForSeconds(0.0195f));
						}
					// Second burst: same pattern with the trail03 prefab, which lingers 0.7 s.
					case 3:
						{
							// Facing is read again at each burst, so a flip during the rush
							// changes the side of later effects.
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side3 = 1;
								scale3 = player.magicTrailInstance03.localScale;
								scale3.x = side3;
								player.magicTrailInstance03.localScale = scale3;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side4 = -1;
								scale4 = player.magicTrailInstance03.localScale;
								scale4.x = side4;
								player.magicTrailInstance03.localScale = scale4;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// Trail03 is despawned after 0.7 s, the longest of the three trail
							// delays used in the bursts.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance03, 0.7f);
							player.magicTrailInstance03 = null;
							player.magicGlowInstance = null;
							// Short wait before the trail02 burst.
							return Yield(4, new UnityEngine.WaitForSeconds(0.0195f));
						}
					// Third burst, using the trail02 prefab with a 0.6 s despawn delay.
					case 4:
						{
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail02Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side5 = 1;
								scale5 = player.magicTrailInstance02.localScale;
								scale5.x = side5;
								player.magicTrailInstance02.localScale = scale5;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail02Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side6 = -1;
								scale6 = player.magicTrailInstance02.localScale;
								scale6.x = side6;
								player.magicTrailInstance02.localScale = scale6;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// The 0.6 s delay matches the one used for trail02 again in case 7.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance02, 0.6f);
							player.magicTrailInstance02 = null;
							player.magicGlowInstance = null;
							// Double-length gap of 0.039 s before the combined burst in case 5.
							return Yield(5, new UnityEngine.WaitForSeconds(0.039f));
						}
					// Combined step: a trail03 burst, a second falling cast, then a trail01 burst,
					// all within one frame.
					case 5:
						{
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side7 = 1;
								scale7 = player.magicTrailInstance03.localScale;
								scale7.x = side7;
								player.magicTrailInstance03.localScale = scale7;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side8 = -1;
								scale8 = player.magicTrailInstance03.localScale;
								scale8.x = side8;
								player.magicTrailInstance03.localScale = scale8;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// `magicTrailInstance03` is cleared before the trail01 burst below, so
							// no burst reuses a reference already handed back to the pool.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance03, 0.7f);
							player.magicTrailInstance03 = null;
							player.magicGlowInstance = null;
							// Second falling cast, placed between the two bursts of this step.
							player.StartCoroutine(player.ChargeCastFall01());
							player.ChargeCastFall02();
							// Facing is read again for the trail01 burst in this same step.
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail01Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side9 = 1;
								scale9 = player.magicTrailInstance01.localScale;
								scale9.x = side9;
								player.magicTrailInstance01.localScale = scale9;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail01Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side10 = -1;
								scale10 = player.magicTrailInstance01.localScale;
								scale10.x = side10;
								player.magicTrailInstance01.localScale = scale10;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// Same 0.55 s lifetime as the first trail01 burst in case 2.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance01, 0.55f);
							player.magicTrailInstance01 = null;
							player.magicGlowInstance = null;
							// Short wait before the next trail03 burst.
							return Yield(6, new UnityEngine.WaitForSeconds(0.0195f));
						}
					// Fourth trail03 burst, identical to case 3.
					case 6:
						{
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side11 = 1;
								scale11 = player.magicTrailInstance03.localScale;
								scale11.x = side11;
								player.magicTrailInstance03.localScale = scale11;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side12 = -1;
								scale12 = player.magicTrailInstance03.localScale;
								scale12.x = side12;
								player.magicTrailInstance03.localScale = scale12;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// Trail03 again despawns after 0.7 s.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance03, 0.7f);
							player.magicTrailInstance03 = null;
							player.magicGlowInstance = null;
							// Short wait before the trail02 burst in case 7.
							return Yield(7, new UnityEngine.WaitForSeconds(0.0195f));
						}
					// Trail02 burst followed by the third and last falling cast.
					case 7:
						{
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail02Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side13 = 1;
								scale13 = player.magicTrailInstance02.localScale;
								scale13.x = side13;
								player.magicTrailInstance02.localScale = scale13;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail02Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side14 = -1;
								scale14 = player.magicTrailInstance02.localScale;
								scale14.x = side14;
								player.magicTrailInstance02.localScale = scale14;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance02, 0.6f);
							player.magicTrailInstance02 = null;
							player.magicGlowInstance = null;
							// Third falling cast, started only after this step's trail has been
							// spawned.
							player.StartCoroutine(player.ChargeCastFall01());
							player.ChargeCastFall02();
							// Last double-length gap before the finishing step.
							return Yield(8, new UnityEngine.WaitForSeconds(0.039f));
						}
					// Finishing step: a trail03 burst, then magic power is set, then a trail04
					// burst with the other glow colour, then the explosion, smoke and state reset.
					case 8:
						{
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side15 = 1;
								scale15 = player.magicTrailInstance03.localScale;
								scale15.x = side15;
								player.magicTrailInstance03.localScale = scale15;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail03Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								side16 = -1;
								scale16 = player.magicTrailInstance03.localScale;
								scale16.x = side16;
								player.magicTrailInstance03.localScale = scale16;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// Trail03 despawns after 0.7 s, as in cases 3 and 6.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance03, 0.7f);
							player.magicTrailInstance03 = null;
							player.magicGlowInstance = null;
							// SetMagicPower runs between the trail03 and trail04 bursts, before
							// FireRushExp.
							player.SetMagicPower();
							if (!(player.thisAnimTrans.localScale.x <= 0))
							{
								// Unlike the other trails, trail04 spawns tilted 35 degrees about
								// x, the same tilt as the glow.
								player.magicTrailInstance04 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail04Prefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								side17 = 1;
								scale17 = player.magicTrailInstance04.localScale;
								scale17.x = side17;
								player.magicTrailInstance04.localScale = scale17;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									// Only the trail04 glow gets FireRushColor; every earlier glow
									// gets FireRushColor02.
									player.magicGlowInstance.SendMessage("FireRushColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								player.magicTrailInstance04 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.fireMagicTrail04Prefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								side18 = -1;
								scale18 = player.magicTrailInstance04.localScale;
								scale18.x = side18;
								player.magicTrailInstance04.localScale = scale18;
								player.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(player.magicGlowPrefab, player.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (player.magicGlowInstance != null)
								{
									player.magicGlowInstance.SendMessage("FireRushColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// Trail04 is despawned after 0.6 s and both references are dropped, as
							// in the earlier bursts.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(player.magicTrailInstance04, 0.6f);
							player.magicTrailInstance04 = null;
							player.magicGlowInstance = null;
							// The explosion and the smash smoke fire once, at the end of the
							// bursts.
							player.magicLogic.FireRushExp();
							player.FallSmashSmoke();
							// Rush flags are cleared and the rush clip is stopped before the
							// buffer clip plays, so the two clips don't blend.
							player.magicRush = false;
							player.thisAnimation.Stop("MagicRush");
							player.isMagicRush = false;
							player.movement.x = 0;
							player.thisAnimation.Play("MagicRushBuffer");
							// Landing smoke is skipped while dragon or fist mode is on; the smash
							// smoke above plays in every mode.
							if (!player.dragonMode && !player.fistMode)
							{
								player.FallDownSmoke();
							}
							// The keep flags and timer are cleared a second time, so any keep set
							// during the rush is also dropped.
							if (player.thunderKeep)
							{
								player.thunderKeep = false;
							}
							if (player.rushKeep)
							{
								player.rushKeep = false;
							}
							// This stop list is not the same as the one in the entry step:
							// ChargeKeep, ComboCharge, JumpBuffer and PutWeapon are not stopped
							// here.
							player.rushKeepTime = 0;
							player.StopCoroutine(player.func[13]);
							player.StopCoroutine(player.func[4]);
							player.StopCoroutine(player.func[0]);
							player.StopCoroutine(player.func[1]);
							player.StopCoroutine(player.func[2]);
							player.StopCoroutine(player.func[3]);
							player.StopCoroutine("Combo01Plus");
							player.StopCoroutine("Combo02Plus");
							player.StopCoroutine("Combo02Plus02");
							player.StopCoroutine("RushAttack");
							player.StopCoroutine("ChargeAttack");
							player.StopCoroutine("ChargeAttack02");
							player.StopCoroutine("Magic01");
							player.StopCoroutine("StopKeep");
							player.StopCoroutine("Magic01Combo03");
							player.StopCoroutine("Magic02");
							player.StopCoroutine("ComboUp");
							player.StopCoroutine("ComboUp02");
							player.StopCoroutine("ComboWhirl");
							player.StopCoroutine("WhirlAttack");
							// These five names appear only in this list, so running rush
							// coroutines are also cancelled by name at the end of the move.
							player.StopCoroutine("ComboFall");
							player.StopCoroutine("MagicRush");
							player.StopCoroutine("MagicRushFire");
							player.StopCoroutine("MagicRushElectric");
							player.StopCoroutine("MagicRushG");
							// Jump flags are cleared so the character leaves the rush without a
							// pending or active jump.
							player.didJump = false;
							player.jumping = false;
							// Waits the buffer clip's full length at its current speed before
							// idling.
							return Yield(9, new UnityEngine.WaitForSeconds(player.thisAnimation["MagicRushBuffer"].length));
						}
					// End step: plays the idle transition and restores the combat flags.
					case 9:
						{
							player.thisAnimation.Play("Combo01toIdle");
							// Safe and kill modes are both turned off; none of the earlier steps
							// sets either one.
							player.safeMode = false;
							player.killMode = false;
							// The player's GameObject is put back on layer 10 at the end of the
							// move.
							player.gameObject.layer = 10;
							// Parks the state at 1 and returns false, so the sequence reports it
							// is done.
							YieldDefault(1);
							return false;
						}
					// Finished state: any further MoveNext keeps returning false with no side
					// effects.
					case 1:
						{
							return false;
						}
				}
			}
		}
	}

	[System.Serializable]
	internal sealed partial class bld : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Transform passed in through the constructor.
		/// </summary>
		internal UnityEngine.Transform t;

		/// <summary>
		/// Controller reference, taken from the constructor's self_ argument.
		/// </summary>
		internal PlayerCtrl_Touch player;

		/// <summary>
		/// Stores both arguments as they are; neither is checked for null.
		/// </summary>
		public bld(UnityEngine.Transform t, PlayerCtrl_Touch self_)
		{
			this.t = t;
			player = self_;
		}
	}
}
