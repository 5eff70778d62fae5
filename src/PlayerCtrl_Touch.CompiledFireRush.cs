public partial class PlayerCtrl_Touch : UnityEngine.MonoBehaviour
{
	internal sealed partial class blb : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class blc : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			public override bool MoveNext()
			{
				switch (_state)
				{
					default:
						{
							// Entry state: any held thunder or rush input is cleared first so a
							// held button cannot retrigger a charge while this spell runs.
							if (ihx.thunderKeep)
							{
								ihx.thunderKeep = false;
							}
							if (ihx.rushKeep)
							{
								ihx.rushKeep = false;
							}
							ihx.rushKeepTime = 0;
							// Cancels every attack, combo and weapon-stow coroutine the player may
							// be running, so none of them moves the player or changes its
							// animation during the cast. The indexed entries in func and the named
							// ones are both stopped because each form only stops coroutines
							// started the same way.
							ihx.StopCoroutine(ihx.func[13]);
							ihx.StopCoroutine(ihx.func[4]);
							ihx.StopCoroutine(ihx.func[0]);
							ihx.StopCoroutine(ihx.func[1]);
							ihx.StopCoroutine(ihx.func[2]);
							ihx.StopCoroutine(ihx.func[3]);
							ihx.StopCoroutine("Combo01Plus");
							ihx.StopCoroutine("Combo02Plus");
							ihx.StopCoroutine("Combo02Plus02");
							ihx.StopCoroutine("RushAttack");
							ihx.StopCoroutine("ChargeAttack");
							ihx.StopCoroutine("ChargeAttack02");
							ihx.StopCoroutine("Magic01");
							ihx.StopCoroutine("StopKeep");
							ihx.StopCoroutine("Magic01Combo03");
							ihx.StopCoroutine("Magic02");
							ihx.StopCoroutine("ComboUp");
							ihx.StopCoroutine("ComboUp02");
							ihx.StopCoroutine("ComboWhirl");
							ihx.StopCoroutine("WhirlAttack");
							ihx.StopCoroutine("ChargeKeep");
							ihx.StopCoroutine("ComboCharge");
							ihx.StopCoroutine("JumpBuffer");
							ihx.StopCoroutine("PutWeapon");
							// A charge spin effect is only returned to the pool while its object
							// is active; the reference is cleared either way on success so a later
							// despawn cannot hit an instance the pool has already reused.
							if (ihx.chargeSpinEfxInstance != null && ihx.chargeSpinEfxInstance.gameObject.active)
							{
								PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.chargeSpinEfxInstance);
								ihx.chargeSpinEfxInstance = null;
							}
							ihx.putTime = 0;
							// The weapon-stow animation is stopped and putTime reset so the weapon
							// stays in hand for the spell.
							ihx.thisAnimation.Stop("PutWeapon");
							ihx.WeaponHand();
							ihx.floating = false;
							ihx.movement.x = 0;
							// The wait below divides the clip length by the same 0.7 speed, so the
							// yield lasts exactly one slowed playthrough. Example: a 1.4 s clip at
							// speed 0.7 gives a 2 s wait. Keep both numbers equal when changing
							// either.
							ihx.thisAnimation["Magic02r"].speed = 0.7f;
							// In the air the air variant plays instead, but the wait is still
							// taken from the ground clip's length.
							if (!ihx.isGround)
							{
								ihx.thisAnimation.Play("MagicAirR");
							}
							else
							{
								ihx.thisAnimation.Play("Magic02r");
							}
							return Yield(2, new UnityEngine.WaitForSeconds(ihx.thisAnimation["Magic02r"].length / 0.7f));
						}
					case 2:
						{
							// Dash phase: vertical speed is zeroed and isGround forced false so
							// gravity and ground logic do not pull the player off the rush path
							// while magicRush is set.
							ihx.thisAnimation.Play("MagicRush");
							ihx.verticalSpeed = 0;
							ihx.isGround = false;
							ihx.magicRush = true;
							ihx.gameObject.SendMessage("EatFlash");
							AudioController.Play("FireRush");
							// Facing is read from the sign of the animation transform's x scale;
							// zero counts as facing left. Every spawn below mirrors the 0.06 x
							// offset and sets the trail's x scale to +1 or -1 to match.
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail01Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ign = 1;
								igo = ihx.magicTrailInstance01.localScale;
								igo.x = ign;
								ihx.magicTrailInstance01.localScale = igo;
								// The glow is tinted through SendMessage with DontRequireReceiver,
								// so a glow prefab without a FireRushColor02 handler is ignored
								// instead of logging an error.
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail01Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igp = -1;
								igq = ihx.magicTrailInstance01.localScale;
								igq.x = igp;
								ihx.magicTrailInstance01.localScale = igq;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							// The trail is handed back to the pool with a delay so it keeps
							// playing after the coroutine drops its reference. Every trail and
							// glow field is nulled right after spawning, so these fields never
							// hold an instance between states. Glow instances are never despawned
							// here.
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance01, 0.55f);
							ihx.magicTrailInstance01 = null;
							ihx.magicGlowInstance = null;
							// Each ChargeCastFall pair fires together with a trail burst; it runs
							// here and again in states 5 and 7, three times in all.
							ihx.StartCoroutine(ihx.ChargeCastFall01());
							ihx.ChargeCastFall02();
							// States 3 to 8 spawn trail bursts about 0.0195 s apart, and 0.039 s
							// apart after states 4 and 7. Those waits are shorter than most
							// frames, so each step usually lasts one frame.
							return Yield(3, new UnityEngine.WaitForSeconds(0.0195f));
						}
					case 3:
						{
							// Same burst with the third trail prefab, which stays longer (0.7 s)
							// than the first (0.55 s) and second (0.6 s).
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igr = 1;
								igs = ihx.magicTrailInstance03.localScale;
								igs.x = igr;
								ihx.magicTrailInstance03.localScale = igs;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igt = -1;
								igu = ihx.magicTrailInstance03.localScale;
								igu.x = igt;
								ihx.magicTrailInstance03.localScale = igu;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance03, 0.7f);
							ihx.magicTrailInstance03 = null;
							ihx.magicGlowInstance = null;
							return Yield(4, new UnityEngine.WaitForSeconds(0.0195f));
						}
					case 4:
						{
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail02Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igv = 1;
								igw = ihx.magicTrailInstance02.localScale;
								igw.x = igv;
								ihx.magicTrailInstance02.localScale = igw;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail02Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igx = -1;
								igy = ihx.magicTrailInstance02.localScale;
								igy.x = igx;
								ihx.magicTrailInstance02.localScale = igy;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance02, 0.6f);
							ihx.magicTrailInstance02 = null;
							ihx.magicGlowInstance = null;
							return Yield(5, new UnityEngine.WaitForSeconds(0.039f));
						}
					case 5:
						{
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								igz = 1;
								iha = ihx.magicTrailInstance03.localScale;
								iha.x = igz;
								ihx.magicTrailInstance03.localScale = iha;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihb = -1;
								ihc = ihx.magicTrailInstance03.localScale;
								ihc.x = ihb;
								ihx.magicTrailInstance03.localScale = ihc;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance03, 0.7f);
							ihx.magicTrailInstance03 = null;
							ihx.magicGlowInstance = null;
							// This state fires two bursts in one frame, trail 03 and then trail
							// 01, each with its own glow.
							ihx.StartCoroutine(ihx.ChargeCastFall01());
							ihx.ChargeCastFall02();
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail01Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihd = 1;
								ihe = ihx.magicTrailInstance01.localScale;
								ihe.x = ihd;
								ihx.magicTrailInstance01.localScale = ihe;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail01Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihf = -1;
								ihg = ihx.magicTrailInstance01.localScale;
								ihg.x = ihf;
								ihx.magicTrailInstance01.localScale = ihg;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance01, 0.55f);
							ihx.magicTrailInstance01 = null;
							ihx.magicGlowInstance = null;
							return Yield(6, new UnityEngine.WaitForSeconds(0.0195f));
						}
					case 6:
						{
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihh = 1;
								ihi = ihx.magicTrailInstance03.localScale;
								ihi.x = ihh;
								ihx.magicTrailInstance03.localScale = ihi;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihj = -1;
								ihk = ihx.magicTrailInstance03.localScale;
								ihk.x = ihj;
								ihx.magicTrailInstance03.localScale = ihk;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance03, 0.7f);
							ihx.magicTrailInstance03 = null;
							ihx.magicGlowInstance = null;
							return Yield(7, new UnityEngine.WaitForSeconds(0.0195f));
						}
					case 7:
						{
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail02Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihl = 1;
								ihm = ihx.magicTrailInstance02.localScale;
								ihm.x = ihl;
								ihx.magicTrailInstance02.localScale = ihm;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail02Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihn = -1;
								iho = ihx.magicTrailInstance02.localScale;
								iho.x = ihn;
								ihx.magicTrailInstance02.localScale = iho;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance02, 0.6f);
							ihx.magicTrailInstance02 = null;
							ihx.magicGlowInstance = null;
							ihx.StartCoroutine(ihx.ChargeCastFall01());
							ihx.ChargeCastFall02();
							return Yield(8, new UnityEngine.WaitForSeconds(0.039f));
						}
					case 8:
						{
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihp = 1;
								ihq = ihx.magicTrailInstance03.localScale;
								ihq.x = ihp;
								ihx.magicTrailInstance03.localScale = ihq;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail03Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
								ihr = -1;
								ihs = ihx.magicTrailInstance03.localScale;
								ihs.x = ihr;
								ihx.magicTrailInstance03.localScale = ihs;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor02", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance03, 0.7f);
							ihx.magicTrailInstance03 = null;
							ihx.magicGlowInstance = null;
							// SetMagicPower runs just before the final burst. The fourth trail is
							// the only one spawned already tilted 35 degrees, and its glow gets
							// FireRushColor instead of FireRushColor02.
							ihx.SetMagicPower();
							if (!(ihx.thisAnimTrans.localScale.x <= 0))
							{
								ihx.magicTrailInstance04 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail04Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								iht = 1;
								ihu = ihx.magicTrailInstance04.localScale;
								ihu.x = iht;
								ihx.magicTrailInstance04.localScale = ihu;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								ihx.magicTrailInstance04 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.fireMagicTrail04Prefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								ihv = -1;
								ihw = ihx.magicTrailInstance04.localScale;
								ihw.x = ihv;
								ihx.magicTrailInstance04.localScale = ihw;
								ihx.magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(ihx.magicGlowPrefab, ihx.thisTransform.position + new UnityEngine.Vector3(-0.06f, 0.1f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
								if (ihx.magicGlowInstance != null)
								{
									ihx.magicGlowInstance.SendMessage("FireRushColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
								}
							}
							PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(ihx.magicTrailInstance04, 0.6f);
							ihx.magicTrailInstance04 = null;
							ihx.magicGlowInstance = null;
							// Finishing hit: the explosion and landing smoke play, and magicRush
							// is cleared so ordinary movement code takes over again.
							ihx.magicLogic.FireRushExp();
							ihx.FallSmashSmoke();
							ihx.magicRush = false;
							ihx.thisAnimation.Stop("MagicRush");
							ihx.isMagicRush = false;
							ihx.movement.x = 0;
							ihx.thisAnimation.Play("MagicRushBuffer");
							// The extra fall smoke is skipped in dragon and fist modes.
							if (!ihx.dragonMode && !ihx.fistMode)
							{
								ihx.FallDownSmoke();
							}
							// The cancel list is run again at the end. Anything started during the
							// dash is stopped, and this time the list also covers ComboFall and
							// every MagicRush variant, including this spell's own named coroutine,
							// so a queued rush cannot chain straight after it.
							if (ihx.thunderKeep)
							{
								ihx.thunderKeep = false;
							}
							if (ihx.rushKeep)
							{
								ihx.rushKeep = false;
							}
							ihx.rushKeepTime = 0;
							ihx.StopCoroutine(ihx.func[13]);
							ihx.StopCoroutine(ihx.func[4]);
							ihx.StopCoroutine(ihx.func[0]);
							ihx.StopCoroutine(ihx.func[1]);
							ihx.StopCoroutine(ihx.func[2]);
							ihx.StopCoroutine(ihx.func[3]);
							ihx.StopCoroutine("Combo01Plus");
							ihx.StopCoroutine("Combo02Plus");
							ihx.StopCoroutine("Combo02Plus02");
							ihx.StopCoroutine("RushAttack");
							ihx.StopCoroutine("ChargeAttack");
							ihx.StopCoroutine("ChargeAttack02");
							ihx.StopCoroutine("Magic01");
							ihx.StopCoroutine("StopKeep");
							ihx.StopCoroutine("Magic01Combo03");
							ihx.StopCoroutine("Magic02");
							ihx.StopCoroutine("ComboUp");
							ihx.StopCoroutine("ComboUp02");
							ihx.StopCoroutine("ComboWhirl");
							ihx.StopCoroutine("WhirlAttack");
							ihx.StopCoroutine("ComboFall");
							ihx.StopCoroutine("MagicRush");
							ihx.StopCoroutine("MagicRushFire");
							ihx.StopCoroutine("MagicRushElectric");
							ihx.StopCoroutine("MagicRushG");
							// Jump flags are cleared because the dash forced isGround false.
							// Without this the player could resume a jump that was cut off.
							ihx.didJump = false;
							ihx.jumping = false;
							// The wait lasts exactly one full playthrough of the buffer clip
							// before returning to idle.
							return Yield(9, new UnityEngine.WaitForSeconds(ihx.thisAnimation["MagicRushBuffer"].length));
						}
					case 9:
						{
							ihx.thisAnimation.Play("Combo01toIdle");
							// The safe and kill flags are cleared and the object is put back on
							// layer 10, which ends the states this spell depends on. This step is
							// only reached if the coroutine is not stopped earlier, so stopping it
							// from outside leaves those flags as they were.
							ihx.safeMode = false;
							ihx.killMode = false;
							ihx.gameObject.layer = 10;
							// Marks the enumerator finished, so any later MoveNext lands in state
							// 1 and returns false.
							YieldDefault(1);
							return false;
						}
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
		/// Holds the transform and the owning player passed to the constructor for the generator's
		/// enumerator.
		/// </summary>
		internal UnityEngine.Transform ihy;

		internal PlayerCtrl_Touch ihz;

		public bld(UnityEngine.Transform t, PlayerCtrl_Touch self_)
		{
			ihy = t;
			ihz = self_;
		}
	}
}
