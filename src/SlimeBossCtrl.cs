/*
 * Runs a boss enemy that stays hidden until ShowBoss reveals it. While canMove is set, each Update
 * chases the player and advances timers that arm a slam (atkMode), a five-leap sequence (jumpMode)
 * or a summon (callMode). An armed move fires only when Follow finds the player close enough and
 * on layer 10. The many ProcessHp* entry points subtract HP, with a random critical multiplier on
 * some of them, and spawn damage numbers and flashes. When HP reaches zero, Update starts Dead,
 * which hides the boss and splits it into sepNum pooled minions; kills reported through
 * AddKillSepNum either end the fight in LateUpdate or, after reliveTime, Relive brings the boss
 * back with fewer splits.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SlimeBossCtrl : MonoBehaviour {
	private Transform thisTrans;
	private Transform thisAnimTrans;
	private SmoothMoves.BoneAnimation thisAnim;
	private Transform targetTrans;
	/// <summary>
	/// Rebuilt at the end of every Update from the animations playing, so checks earlier in the
	/// same frame see last frame's value. It is true during the windup, leap, Dead and Show clips,
	/// and it blocks walking, new moves and Hurt reactions.
	/// </summary>
	private bool isAttack;
	private ShareAttr shareAttr;
	private GameLogic gl;
	private Vector3 movement;
	private Vector3 animMove;
	private bool isGround;
	private float verticalSpeed;
	/// <summary>
	/// Cleared by FirstDeadDo the first time HP reaches zero. Relive does not set it again, so
	/// later deaths skip FirstDeadDo.
	/// </summary>
	private bool firstDead = true;
	private CameraCtrl cameraCtrl;
	/// <summary>
	/// atkMode, jumpMode and callMode mark a move as requested. atkTime, jumpTime and callTime
	/// accumulate toward atkTimeInterval, jumpTimeInterval and callTimeInterval, and each interval
	/// is re-rolled after it triggers.
	/// </summary>
	private bool atkMode;
	private float atkTime;
	private bool jumpMode;
	private float jumpTime;
	private bool callMode;
	private float callTime;
	/// <summary>
	/// True while an Attack, Jump, Call or Relive coroutine is running. AttackTest, JumpTest and
	/// CallTest refuse to start another move while it is set.
	/// </summary>
	private bool attacking;
	private float atkWaitTime;
	private Transform moveCtrl;
	private ModifyColor modifyColor;
	private SkinnedMeshRenderer render;
	public SkinnedMeshRenderer bubbleRender;
	public Renderer shadowRender;
	public bool canMove;
	/// <summary>
	/// This boundary object is switched by local x: 10 moves it aside while the boss is airborne or
	/// hidden, and 0 puts it back.
	/// </summary>
	public Transform boundryTrans;
	public Transform boundryLeft;
	public Transform boundryRight;
	public float moveSpeed;
	public float atkTimeInterval;
	public float jumpTimeInterval;
	public int jumpNum;
	public float callTimeInterval;
	public LayerMask hitMask;
	/// <summary>
	/// Full HP for the current split count, filled in by HpSet from the sepNHp fields that match
	/// sepNum.
	/// </summary>
	public int hpSet;
	public int sepEnemyHpSet;
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last HP pushed to hpBar01, so the bar is written only when hp changes.
	/// </summary>
	public int oldHp;
	private Transform enemyPrefab;
	private Transform enemyInstance;
	private AudioController publicAudio;
	private AudioController thisAudio;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Cleared for 0.35 s by YieldHp after each hit, which holds the trailing bar still.
	/// </summary>
	private bool canHp02 = true;
	/// <summary>
	/// Begins at 2.5 against a first interval of 3, so the first cry plays about 0.5 s after
	/// CallSfx starts running; later gaps are 3 or 4 s.
	/// </summary>
	private float sfxTime = 2.5f;
	private float sfxTimeInterval = 3;
	private AudioObject callSfx;
	/// <summary>
	/// Set once the fight is won, so LateUpdate's ending sequence runs a single time.
	/// </summary>
	private bool over;
	/// <summary>
	/// Damage that AttackCast sends to every collider it hits.
	/// </summary>
	private int atk = 7;
	private Collider[] hitsC;
	private Collider hitC;
	/// <summary>
	/// While true, Update calls JumpMove each frame to carry the boss along jumpMovement.
	/// </summary>
	private bool jumpMove;
	private Vector3 jumpMovement;
	private Transform sepSmokePrefab;
	private Transform sepEnemyPrefab;
	/// <summary>
	/// Six slots hold the minions from the latest split. A split of N fills slots 01 to N, and
	/// higher slots keep references from earlier, larger splits.
	/// </summary>
	private Transform sepEnemyInstance01;
	private Transform sepEnemyInstance02;
	private Transform sepEnemyInstance03;
	private Transform sepEnemyInstance04;
	private Transform sepEnemyInstance05;
	private Transform sepEnemyInstance06;
	public Transform enemyPosRoot6;
	public Transform enemyPosRoot5;
	public Transform enemyPosRoot4;
	public Transform enemyPosRoot3;
	public Transform enemyPosRoot2;
	/// <summary>
	/// Seconds Dead waits after splitting before it tries Relive. Split minions get reliveTime plus
	/// relieveTimeBuffer as their move time.
	/// </summary>
	public float reliveTime;
	public float relieveTimeBuffer;
	/// <summary>
	/// Split count of the first death. It also fixes maxHp for the whole fight.
	/// </summary>
	public int startSepNum;
	public int sep6Hp;
	public int sep5Hp;
	public int sep4Hp;
	public int sep3Hp;
	public int sep2Hp;
	/// <summary>
	/// Number of minions the next death splits into. Relive lowers it to the number still alive,
	/// with a minimum of 2.
	/// </summary>
	private int sepNum;
	/// <summary>
	/// Split minions killed since the last death, counted by AddKillSepNum and reset by Relive.
	/// </summary>
	private int killSepNum;
	/// <summary>
	/// Cleared when the fight is won, so Dead's delayed Relive does not run.
	/// </summary>
	private bool canRelive = true;
	/// <summary>
	/// Set permanently by the first Relive, which then prevents BossTrophy from saving the trophy.
	/// </summary>
	public bool isRelive;
	/// <summary>
	/// Critical multiplier. A 15 damage crit becomes (int)(15 * 2) = 30.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	private int dmg;
	private bool dead;
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// burn and burn02 are two exclusive burn states. Both share burnTime and burnDur, so Burn and
	/// Burn02 each switch the other one off.
	/// </summary>
	private bool burn;
	private bool burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	private float fireInterval = 0.3f;
	private float smokeTime;
	private float smokeInterval = 0.06f;
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	/// <summary>
	/// Seconds since the last burn damage tick. SpawnBurn deals damage each time this reaches 1.
	/// </summary>
	private float burnHurtTime;

	/// <summary>
	/// Drives two HP bars. hpBar01 jumps straight to hp/maxHp whenever hp changes. hpBar02 trails
	/// it by moving a fraction Time.deltaTime*5.5 of the gap each frame. Example: hp 50 of 100 sets
	/// hpBar01 to 0.5, and at 60 fps hpBar02 moves from 1.0 about 9% of the way toward 0.497 per
	/// frame.
	/// </summary>
	public virtual void HpBarCtrl(
	)  {
		if (hp != oldHp) {
			hpBar01.Value = hp * 1.0f / maxHp;
			oldHp = hp;
		}
		// The lerp aims 0.003 below hpBar01, so hpBar02 actually passes it and the condition turns
		// false. Without that margin the bar would only approach hpBar01 and keep lerping forever.
		if (hpBar02.Value > hpBar01.Value && canHp02) {
			hpBar02.Value = Mathf.Lerp (hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		}
	}
	
	/// <summary>
	/// Holds the trailing bar still for 0.35 s. DamageText stops and restarts this by name on every
	/// hit, so a rapid string of hits keeps the bar frozen until the hits stop.
	/// </summary>
	public virtual IEnumerator YieldHp(
	)  {
		canHp02 = false;
		yield return new WaitForSeconds (0.35f);
		canHp02 = true;
	}
	
	/// <summary>
	/// Caches scene objects by tag and child path; each must exist or the lookups that follow
	/// throw. The boss starts invisible with its boundary moved aside, and ShowBoss undoes all of
	/// this.
	/// </summary>
	public virtual void Awake(
	)  {
		publicAudio = GameObject.FindWithTag ("PublicAudio").GetComponent (typeof(AudioController)) as AudioController;
		thisAudio = GameObject.FindWithTag ("Audio").GetComponent (typeof(AudioController)) as AudioController;
		thisTrans = GetComponent (typeof(Transform)) as Transform;
		thisAnimTrans = transform.Find ("BossAnim");
		moveCtrl = transform.Find ("BossAnim/Root/MoveCtrl");
		thisAnim = thisAnimTrans.GetComponent (typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;
		render = thisAnimTrans.GetComponent (typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		cameraCtrl = GameObject.FindWithTag ("CameraRoot").GetComponent (typeof(CameraCtrl)) as CameraCtrl;
		gl = GameObject.FindWithTag ("GameLogic").GetComponent (typeof(GameLogic)) as GameLogic;
		modifyColor = GetComponent (typeof(ModifyColor)) as ModifyColor;
		render.enabled = false;
		bubbleRender.enabled = false;
		shadowRender.enabled = false;
		Vector3 boundryPos = boundryTrans.localPosition;
		boundryPos.x = 10;
		boundryTrans.localPosition = boundryPos;
		// Layer 14 is also the layer Dead sets. ShowBoss and Relive switch to layer 9 when the
		// boss becomes active.
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Finds the player and the pooled prefabs, then sets up HP. maxHp comes from startSepNum and
	/// is never changed by Relive, while hp follows the current sepNum. Example: startSepNum 6,
	/// sep6Hp 600, sep4Hp 400; after a Relive down to 4 splits, hp is 400 against maxHp 600, so the
	/// bar shows 0.667.
	/// </summary>
	public virtual void Start(
	)  {
		targetTrans = GameObject.FindWithTag ("Player").GetComponent (typeof(Transform)) as Transform;
		shareAttr = targetTrans.gameObject.GetComponent (typeof(ShareAttr)) as ShareAttr;
		deadSmokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["DeadSmoke"];
		damagePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
		smallFirePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SmallFire"];
		smokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FireMagicSmoke"];
		enemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["SlimeEnemy01"];
		sepEnemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["SlimeBoss01Enemy"];
		sepSmokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["BreakItemSmoke"];
		// sepNum must be set before HpSet, because HpSet reads it.
		sepNum = startSepNum;
		HpSet (
		);	
		hp = hpSet;
		// A startSepNum outside 2..6 leaves maxHp at its inspector value.
		if (startSepNum == 6) {
			maxHp = sep6Hp;
		} else if (startSepNum == 5) {
			maxHp = sep5Hp;
		} else if (startSepNum == 4) {
			maxHp = sep4Hp;
		} else if (startSepNum == 3) {
			maxHp = sep3Hp;
		} else if (startSepNum == 2) {
			maxHp = sep2Hp;
		}
	}
	
	/// <summary>
	/// Runs once per frame. Order matters: bars first, then the death check, then movement and move
	/// scheduling (only while canMove), then isAttack is recomputed, then burn effects and the
	/// ambient cry.
	/// </summary>
	public virtual void Update(
	)  {
		HpBarCtrl (
		);
	
		// The dead flag makes Dead start only once per death. Relive clears the flag again. Dead
		// is started by name so it can be stopped by name.
		if (hp <= 0 && !dead) {
			StartCoroutine ("Dead");
			dead = true;
		}
		if (canMove) {
			if (!isAttack) {
				ProcessAnimation ();
			}
			if (jumpMove) {
				JumpMove (
				);
			}
			if (!isAttack) {
				Follow ();
			}
			// The slam and leap timers stop while any move is requested or running, so a pending
			// move is not overwritten by a new request.
			if (!atkMode && !jumpMode && !callMode && !isAttack) {
				atkTime += Time.deltaTime;
				jumpTime += Time.deltaTime;
			}
			// The summon timer only advances while gl.enemyCountAdd is below 2. The integer
			// overload of Random.Range excludes its upper bound, so the next interval is a whole
			// number of seconds from 10 to 14.
			if (gl.enemyCountAdd < 2) {
				callTime += Time.deltaTime;
				if (callTime >= callTimeInterval && !isAttack) {
					callMode = true;
					callTime = 0;
					callTimeInterval = Random.Range (10, 15);
				}
			}
            // A requested move that has not fired within 2 s, for example because the player
            // stayed out of range, is dropped and its timer restarts. atkWaitTime is reset here
            // and when Attack, Jump or Call actually begins.
            if (atkMode || jumpMode || callMode) {
                atkWaitTime += Time.deltaTime;
                if (atkWaitTime >= 2) {
                    atkWaitTime = 0;
                    if (atkMode) {
						atkMode = false;
						atkTime = 0;
                    }
                    if (jumpMode) {
						jumpMode = false;
						jumpTime = 0;
                    }
                    if (callMode) {
						callMode = false;
						callTime = 0;
                    }
                }
            }
            // Re-rolls a float interval between 2.8 and 3 s. The float overload of Random.Range
            // includes both ends.
            if (atkTime >= atkTimeInterval && !isAttack) {
                atkMode = true;
                atkTime = 0;
				atkTimeInterval = Random.Range (2.8f, 3);
            }
            // Integer Random.Range(14, 18) gives 14, 15, 16 or 17 s between leap sequences.
            if (jumpTime >= jumpTimeInterval && !isAttack) {
                jumpMode = true;
                jumpTime = 0;
				jumpTimeInterval = Random.Range(14, 18);
			}
		}
		// isAttack is derived from the clips rather than set by the move coroutines. It also
		// covers Dead and Show, so the boss neither walks nor plays Hurt during those clips.
		if (thisAnim.IsPlaying ("AttackR") || thisAnim.IsPlaying ("Attack") || thisAnim.IsPlaying ("Jump01") || thisAnim.IsPlaying ("Jump02") || thisAnim.IsPlaying ("Jump03") || thisAnim.IsPlaying ("Jump04") || thisAnim.IsPlaying ("Dead") || thisAnim.IsPlaying("Show")) {
			isAttack = true;
		} else {
			isAttack = false;	
		}	
		// Burn effects tick even when canMove is false.
		SpawnBurn ();
		SpawnBurn02 ();
		// The cry only plays while the boss is alive and visible.
		if (hp > 0 && render.enabled) {
			CallSfx ();
		}
	}
	
	/// <summary>
	/// Plays the ambient cry on a timer. The returned AudioObject is kept so SepEnemy can cut the
	/// cry off when the boss splits. Integer Random.Range(3, 5) makes later gaps 3 or 4 s.
	/// </summary>
	public virtual void CallSfx(
	)  {
		sfxTime += Time.deltaTime;
		if (sfxTime >= sfxTimeInterval) {
			sfxTime = 0;
			callSfx = AudioController.Play ("SlimeBossCall");
			sfxTimeInterval = Random.Range (3, 5);
		}
	}
	
	/// <summary>
	/// Runs after every Update. Once the boss is dead and kills reach sepNum, the fight ends:
	/// further relives are blocked, gl is told to clear enemies, and the trophy and stage-advance
	/// coroutines start.
	/// </summary>
	public virtual void LateUpdate(
	) {
		if (dead && !over) {	
			if (killSepNum >= sepNum) {
				canRelive = false;
				over = true;
				gl.SendMessage ("ClearEnemySub", SendMessageOptions.DontRequireReceiver);
				StartCoroutine( BossTrophy(
				));
				StartCoroutine( YieldDefault(
				));
			}
		}
	}
	
	/// <summary>
	/// Waits 2.5 s after victory, then sends Default and NextStageTrue to the game logic. Both use
	/// DontRequireReceiver, so a missing handler is ignored.
	/// </summary>
	public virtual IEnumerator YieldDefault(
	)  {
		yield return new WaitForSeconds (2.5f);
		gl.SendMessage ("Default", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("NextStageTrue", SendMessageOptions.DontRequireReceiver);	
	}
	
	/// <summary>
	/// Awards the trophy 1.5 s after victory, but only if the boss was never revived. The value is
	/// stored through ES2 under SlimeBossTrophy. Hint 35 is shown only when the stored value is not
	/// already 1, so it appears once across saves.
	/// </summary>
	public virtual IEnumerator BossTrophy(
	)  {
		yield return new WaitForSeconds (1.5f);
		if (!isRelive) {
			int trophyCheck;
			if (ES2.Exists ("SlimeBossTrophy")) {
				trophyCheck = ES2.Load<int> ("SlimeBossTrophy");
			} else {
				trophyCheck = 0;
			}
			if (trophyCheck != 1) {
				ES2.Save (1, "SlimeBossTrophy");
				gl.ShowTrophyHint (35);
			}
		}
	}
	
	/// <summary>
	/// Called every frame the boss is not in an action. It plays the walk clip.
	/// </summary>
	public virtual void ProcessAnimation(
	)  {
		thisAnim.Play ("Move");	
	}
	
	/// <summary>
	/// Walks toward a spot 0.27 units from the player on the boss's own side in x, while closing
	/// the z gap fully. The boss stays still only when the x gap is between 0.1 and 0.28 and the z
	/// gap is at most 0.02. Example: boss x 1.0, player x 0.5 gives a gap of 0.5 &gt; 0.28, so
	/// movement x = 0.5 - 1.0 + 0.27 = -0.23 and the boss heads for about 0.77. With the boss at
	/// 0.55, x = -0.05 + 0.27 = 0.22, which pushes it back out.
	/// </summary>
	public virtual void Follow(
	)  {
		if (Mathf.Abs (thisTrans.position.x - targetTrans.position.x) > 0.28f || Mathf.Abs (thisTrans.position.x - targetTrans.position.x) < 0.1f || Mathf.Abs (thisTrans.position.z - targetTrans.position.z) > 0.02f) {
			// When both x positions are exactly equal, neither branch runs and movement keeps last
			// frame's value.
			if (thisTrans.position.x > targetTrans.position.x) {
				movement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x + 0.27f, 0, targetTrans.position.z - thisTrans.position.z);
			} else if (thisTrans.position.x < targetTrans.position.x) {
				movement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x - 0.27f, 0, targetTrans.position.z - thisTrans.position.z);
			}
		} else {
			movement = new Vector3 (0, 0, 0);
		}
		
		// A slam or leap fires only when the player is within 0.7 in x and under 0.06 in z, and is
		// on layer 10. A summon needs only the layer check, at any distance. Both sides use the
		// same rules; equal x positions skip every test.
		if (thisTrans.position.x > targetTrans.position.x) {
			if (Mathf.Abs (thisTrans.position.x - targetTrans.position.x) <= 0.7f && Mathf.Abs (thisTrans.position.z - targetTrans.position.z) < 0.06f) {
				if (atkMode && targetTrans.gameObject.layer == 10) {
					AttackTest ();
				}
				if (jumpMode && targetTrans.gameObject.layer == 10) {
					JumpTest ();
				}
			}
			if (callMode && targetTrans.gameObject.layer == 10) {
				CallTest ();
			}
		} else if (thisTrans.position.x < targetTrans.position.x) {
			if (Mathf.Abs (thisTrans.position.x - targetTrans.position.x) <= 0.7f && Mathf.Abs (thisTrans.position.z - targetTrans.position.z) < 0.06f) {
				if (atkMode && targetTrans.gameObject.layer == 10) {
					AttackTest ();
				}
				if (jumpMode && targetTrans.gameObject.layer == 10) {
					JumpTest ();
				}
			}
			if (callMode && targetTrans.gameObject.layer == 10) {
				CallTest ();
			}
		}
		// After normalizing, the horizontal speed is moveSpeed units per second. The y part gets
		// verticalSpeed added before the deltaTime scaling.
		movement.Normalize ();
		movement.y = movement.y + verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime; 
		// Movement is skipped while an action clip plays, even though the triggers above were
		// still checked.
		if (!isAttack) {
			thisTrans.Translate (movement);
		}
	}
	
	/// <summary>
	/// Single slam. It plays a 0.5 s windup, then a 0.5 s leap aimed at where the player is when
	/// the leap starts. On landing it deals damage with AttackCast, then recovers for 0.39 s before
	/// another move can start, about 1.39 s in all. Clearing atkMode and atkWaitTime first keeps
	/// the 2 s expiry in Update from cancelling a move that has already begun.
	/// </summary>
	public virtual IEnumerator Attack(
	)  {
		attacking = true;
		atkMode = false;
		atkWaitTime = 0;
		atkTime = 0;
		thisAnim.Play ("AttackR",PlayMode.StopAll);
		AudioController.Play ("SlimeBossAttackR");
		yield return new WaitForSeconds (0.5f);
		thisAnim.Play ("Jump02",PlayMode.StopAll);
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		// The boundary is moved aside for the airborne part so the leap can carry the boss past
		// it. ShowBoundary puts it back on landing.
		HideBoundary (
		);
		jumpMove = true;
		// The direction is captured once per leap. JumpMove normalizes it each frame, so only the
		// direction matters, not the distance.
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		attacking = false;
	}
	
	/// <summary>
	/// Damages everything on hitMask within 0.26 units of the boss. The hit direction (L or R) is
	/// chosen from the player's side of the boss and applied to every collider hit, not judged per
	/// collider. Each target receives atk (7) through SendMessage, and a target without the handler
	/// is skipped silently.
	/// </summary>
	public virtual void AttackCast(
	)  {
		hitsC = Physics.OverlapSphere (thisTrans.position, 0.26f, hitMask.value);
		for (int i = 0; i < hitsC.Length; i++) {
			hitC = hitsC [i];
			if (thisTrans.position.x < targetTrans.position.x) {
				hitC.gameObject.SendMessage ("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
			} else {
				hitC.gameObject.SendMessage ("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Leap sequence. After the same 0.5 s windup, the boss makes five leaps, each re-aimed at the
	/// player's current position, with 0.5 s airborne and 0.39 s recovery. That totals 0.5 + 5 *
	/// 0.89 = 4.95 s while attacking stays true.
	/// </summary>
	public virtual IEnumerator Jump(
	)  {
		attacking = true;
		jumpMode = false;
		atkWaitTime = 0;
		jumpTime = 0;
		thisAnim.Play ("AttackR",PlayMode.StopAll);
		AudioController.Play ("SlimeBossAttackR");
		yield return new WaitForSeconds (0.5f);
		thisAnim.Play ("Jump02",PlayMode.StopAll);	
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		jumpMove = true;
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		// Stopping Jump02 before playing it again restarts the clip from its first frame for the
		// next leap.
		thisAnim.Stop ("Jump02");
		thisAnim.Play ("Jump02",PlayMode.StopAll);		
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		jumpMove = true;
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);	
		thisAnim.Stop ("Jump02");
		thisAnim.Play ("Jump02",PlayMode.StopAll);	
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		jumpMove = true;
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		thisAnim.Stop ("Jump02");
		thisAnim.Play ("Jump02",PlayMode.StopAll);	
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		jumpMove = true;
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		thisAnim.Stop ("Jump02");
		thisAnim.Play ("Jump02",PlayMode.StopAll);		
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		jumpMove = true;
		jumpMovement = thisTrans.TransformDirection (targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		jumpMove = false;
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		attacking = false;
	}
	
	/// <summary>
	/// Moves the boss along the stored leap direction at 0.5 units per second. For example, one 0.5
	/// s leap covers 0.25 units. jumpMovement has y = 0, so the boss stays at its height. If the
	/// boss already stands on the aimed spot, the vector normalizes to zero and the boss does not
	/// move.
	/// </summary>
	public virtual void JumpMove(
	)  {
		jumpMovement.Normalize ();
		jumpMovement.x *= 0.5f;
		jumpMovement.z *= 0.5f;
		thisTrans.Translate (jumpMovement * Time.deltaTime);
	}
	
	/// <summary>
	/// Summon. It uses the same windup and slam as Attack but does not travel, because jumpMove is
	/// never set. On landing it damages nearby targets and starts SpawnEnemy02 for three more
	/// minions.
	/// </summary>
	public virtual IEnumerator Call(
	)  {
		attacking = true;
		callMode = false; 
		atkWaitTime = 0;
		callTime = 0;
		thisAnim.Play ("AttackR",PlayMode.StopAll);
		AudioController.Play ("SlimeBossAttackR");
		yield return new WaitForSeconds (0.5f);
		thisAnim.Play ("Jump02",PlayMode.StopAll);
		AudioController.Play ("SlimeBossAttack");
		cameraCtrl.Shake02 (
		);
		HideBoundary (
		);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("SmashGround");
		cameraCtrl.Shake04 (
		);
		AttackCast (
		);
		StartCoroutine( SpawnEnemy02(
		));
		ShowBoundary (
		);
		yield return new WaitForSeconds (0.39f);
		attacking = false;
	}
	
	/// <summary>
	/// AttackTest, JumpTest and CallTest start their move only when no action clip is playing and
	/// no move coroutine is running. They start it by name so Dead can stop it by name.
	/// </summary>
	public virtual void AttackTest(
	)  {
		if (!isAttack && !attacking) {
			StartCoroutine ("Attack");
		}
	}
	
	public virtual void JumpTest(
	)  {
		if (!isAttack && !attacking) {
			StartCoroutine ("Jump");
		}
	}
	
	public virtual void CallTest(
	)  {
		if (!isAttack && !attacking) {
			StartCoroutine ("Call");
		}
	}
	
	/// <summary>
	/// Splits the dead boss into sepNum minions. Each minion spawns at the boss, gets StartJump to
	/// a child point "NEnemyPos/PosK", then StartMove to a regroup point, along with a move time
	/// and sepEnemyHpSet HP. After 1 s the hidden boss is moved to that regroup point, where Relive
	/// will show it. Only sepNum values 2 to 6 have a branch; any other value spawns nothing.
	/// </summary>
	public virtual IEnumerator SepEnemy(
	)  {
		Transform sepSmokeInstance;
		sepSmokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (sepSmokePrefab, thisTrans.position + new Vector3 (0, 0.126f, -0.0015f), Quaternion.Euler (35, 0, 0));
		sepSmokeInstance.SendMessage ("Slime", SendMessageOptions.DontRequireReceiver);	
		sepSmokeInstance.localScale = new Vector3 (0.002f, 0.002f, 0.002f);
		PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (sepSmokeInstance, 0.7f);
		cameraCtrl.Shake04 (
		);
		// Stops the ambient cry if one is playing, so it does not overlap the split sound.
		if (callSfx != null) {
			callSfx.Stop (
			);	
		}
		AudioController.Play ("SlimeBossSeparate");
		// The regroup point gets world z -0.37, and its x is kept at least 0.4 inside boundryLeft
		// and boundryRight, measured by the boss's position. Example: boundryLeft x -2 and boss x
		// -1.8, which is below -1.6, so the regroup x becomes -1.6.
		if (sepNum == 6) { 
			Vector3 rootPos;
			rootPos = enemyPosRoot6.position;
			rootPos.z = -0.37f;
			enemyPosRoot6.position = rootPos;
			if (thisTrans.position.x < boundryLeft.position.x + 0.4f) {
				rootPos = enemyPosRoot6.position;
				rootPos.x = boundryLeft.position.x + 0.4f;
				enemyPosRoot6.position = rootPos;
			}
			if (thisTrans.position.x > boundryRight.position.x - 0.4f) {
				rootPos = enemyPosRoot6.position;
				rootPos.x = boundryRight.position.x - 0.4f;
				enemyPosRoot6.position = rootPos;
			}
			Transform jumpPos;
			jumpPos = transform.Find ("6EnemyPos/Pos1");
			sepEnemyInstance01 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance01.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance01.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			
			jumpPos = transform.Find ("6EnemyPos/Pos2");
			sepEnemyInstance02 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance02.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance02.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			jumpPos = transform.Find ("6EnemyPos/Pos3");
			sepEnemyInstance03 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance03.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance03.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			jumpPos = transform.Find ("6EnemyPos/Pos4");
			sepEnemyInstance04 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance04.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance04.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			jumpPos = transform.Find ("6EnemyPos/Pos5");
			sepEnemyInstance05 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance05.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			
			jumpPos = transform.Find ("6EnemyPos/Pos6");
			sepEnemyInstance06 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance06.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance06.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance06.SendMessage ("StartMove", enemyPosRoot6.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance06.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds (1);
			// After the 1 s wait the boss jumps to the regroup point. The root's local x and z are
			// then reset to 0 before any later split.
			thisTrans.position = enemyPosRoot6.position;
			Vector3 rootLocal;
			rootLocal = enemyPosRoot6.localPosition;
			rootLocal.z = 0;
			enemyPosRoot6.localPosition = rootLocal;
			rootLocal = enemyPosRoot6.localPosition;
			rootLocal.x = 0;
			enemyPosRoot6.localPosition = rootLocal;
			
		}
		// Same split with five minions, using enemyPosRoot5 and the 5EnemyPos points.
		if (sepNum == 5) {
			Vector3 rootPos;
			rootPos = enemyPosRoot5.position;
			rootPos.z = -0.37f;
			enemyPosRoot5.position = rootPos;
			if (thisTrans.position.x < boundryLeft.position.x + 0.4f) {
				rootPos = enemyPosRoot5.position;
				rootPos.x = boundryLeft.position.x + 0.4f;
				enemyPosRoot5.position = rootPos;
			}
			if (thisTrans.position.x > boundryRight.position.x - 0.4f) {
				rootPos = enemyPosRoot5.position;
				rootPos.x = boundryRight.position.x - 0.4f;
				enemyPosRoot5.position = rootPos;
			}
			Transform jumpPos;
			jumpPos = transform.Find ("5EnemyPos/Pos1");
			sepEnemyInstance01 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance01.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("StartMove", enemyPosRoot5.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance01.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			jumpPos = transform.Find ("5EnemyPos/Pos2");
			sepEnemyInstance02 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance02.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("StartMove", enemyPosRoot5.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance02.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			jumpPos = transform.Find ("5EnemyPos/Pos3");
			sepEnemyInstance03 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance03.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("StartMove", enemyPosRoot5.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance03.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			jumpPos = transform.Find ("5EnemyPos/Pos4");
			sepEnemyInstance04 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance04.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("StartMove", enemyPosRoot5.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance04.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			jumpPos = transform.Find ("5EnemyPos/Pos5");
			sepEnemyInstance05 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance05.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.SendMessage ("StartMove", enemyPosRoot5.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance05.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			yield return new WaitForSeconds (1);
			thisTrans.position = enemyPosRoot5.position;
			Vector3 rootLocal;
			rootLocal = enemyPosRoot5.localPosition;
			rootLocal.z = 0;
			enemyPosRoot5.localPosition = rootLocal;
			rootLocal = enemyPosRoot5.localPosition;
			rootLocal.x = 0;
			enemyPosRoot5.localPosition = rootLocal;
			
		}
		// Same split with four minions.
		if (sepNum == 4) {
			Vector3 rootPos;
			rootPos = enemyPosRoot4.position;
			rootPos.z = -0.37f;
			enemyPosRoot4.position = rootPos;
			if (thisTrans.position.x < boundryLeft.position.x + 0.4f) {
				rootPos = enemyPosRoot4.position;
				rootPos.x = boundryLeft.position.x + 0.4f;
				enemyPosRoot4.position = rootPos;
			}
			if (thisTrans.position.x > boundryRight.position.x - 0.4f) {
				rootPos = enemyPosRoot4.position;
				rootPos.x = boundryRight.position.x - 0.4f;
				enemyPosRoot4.position = rootPos;
			}
			Transform jumpPos;
			jumpPos = transform.Find ("4EnemyPos/Pos1");
			sepEnemyInstance01 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance01.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("StartMove", enemyPosRoot4.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance01.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			jumpPos = transform.Find ("4EnemyPos/Pos2");
			sepEnemyInstance02 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance02.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("StartMove", enemyPosRoot4.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance02.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			jumpPos = transform.Find ("4EnemyPos/Pos3");
			sepEnemyInstance03 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance03.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("StartMove", enemyPosRoot4.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance03.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			jumpPos = transform.Find ("4EnemyPos/Pos4");
			sepEnemyInstance04 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance04.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance04.SendMessage ("StartMove", enemyPosRoot4.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance04.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (1);
			thisTrans.position = enemyPosRoot4.position;
			Vector3 rootLocal;
			rootLocal = enemyPosRoot4.localPosition;
			rootLocal.z = 0;
			enemyPosRoot4.localPosition = rootLocal;
			rootLocal = enemyPosRoot4.localPosition;
			rootLocal.x = 0;
			enemyPosRoot4.localPosition = rootLocal;
			
		}
		// Same split with three minions.
		if (sepNum == 3) {
			Vector3 rootPos;
			rootPos = enemyPosRoot3.position;
			rootPos.z = -0.37f;
			enemyPosRoot3.position = rootPos;
			if (thisTrans.position.x < boundryLeft.position.x + 0.4f) {
				rootPos = enemyPosRoot3.position;
				rootPos.x = boundryLeft.position.x + 0.4f;
				enemyPosRoot3.position = rootPos;
			}
			if (thisTrans.position.x > boundryRight.position.x - 0.4f) {
				rootPos = enemyPosRoot3.position;
				rootPos.x = boundryRight.position.x - 0.4f;
				enemyPosRoot3.position = rootPos;
			}
			Transform jumpPos;
			jumpPos = transform.Find ("3EnemyPos/Pos1");
			sepEnemyInstance01 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance01.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("StartMove", enemyPosRoot3.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance01.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			jumpPos = transform.Find ("3EnemyPos/Pos2");
			sepEnemyInstance02 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance02.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("StartMove", enemyPosRoot3.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance02.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			jumpPos = transform.Find ("3EnemyPos/Pos3");
			sepEnemyInstance03 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance03.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance03.SendMessage ("StartMove", enemyPosRoot3.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance03.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds (1);
			thisTrans.position = enemyPosRoot3.position;
			Vector3 rootLocal;
			rootLocal = enemyPosRoot3.localPosition;
			rootLocal.z = 0;
			enemyPosRoot3.localPosition = rootLocal;
			rootLocal = enemyPosRoot3.localPosition;
			rootLocal.x = 0;
			enemyPosRoot3.localPosition = rootLocal;
			
		}
		// Same split with two minions, the smallest split Relive allows.
		if (sepNum == 2) {
			Vector3 rootPos;
			rootPos = enemyPosRoot2.position;
			rootPos.z = -0.37f;
			enemyPosRoot2.position = rootPos;
			if (thisTrans.position.x < boundryLeft.position.x + 0.4f) {
				rootPos = enemyPosRoot2.position;
				rootPos.x = boundryLeft.position.x + 0.4f;
				enemyPosRoot2.position = rootPos;
			}
			if (thisTrans.position.x > boundryRight.position.x - 0.4f) {
				rootPos = enemyPosRoot2.position;
				rootPos.x = boundryRight.position.x - 0.4f;
				enemyPosRoot2.position = rootPos;
			}
			Transform jumpPos;
			jumpPos = transform.Find ("2EnemyPos/Pos1");
			sepEnemyInstance01 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance01.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance01.SendMessage ("StartMove", enemyPosRoot2.position, SendMessageOptions.DontRequireReceiver);		
			sepEnemyInstance01.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			jumpPos = transform.Find ("2EnemyPos/Pos2");
			sepEnemyInstance02 = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (sepEnemyPrefab, thisTrans.position, Quaternion.identity);
			sepEnemyInstance02.SendMessage ("StartJump", jumpPos.position, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("SetMoveTime", reliveTime + relieveTimeBuffer, SendMessageOptions.DontRequireReceiver);
			sepEnemyInstance02.SendMessage ("StartMove", enemyPosRoot2.position, SendMessageOptions.DontRequireReceiver);	
			sepEnemyInstance02.gameObject.SendMessage ("SetHp", sepEnemyHpSet, SendMessageOptions.DontRequireReceiver);	
			yield return new WaitForSeconds (1);
			thisTrans.position = enemyPosRoot2.position;
			Vector3 rootLocal;
			rootLocal = enemyPosRoot2.localPosition;
			rootLocal.z = 0;
			enemyPosRoot2.localPosition = rootLocal;
			rootLocal = enemyPosRoot2.localPosition;
			rootLocal.x = 0;
			enemyPosRoot2.localPosition = rootLocal;
		}
	}
	
	
	/// <summary>
	/// Brings the boss back if some split minions are still alive. The next split count becomes the
	/// number alive, with a minimum of 2. Example: sepNum 6 with 2 killed gives 4; with 5 killed
	/// the result would be 1, so it becomes 2. Surviving minions are despawned, HP is refilled for
	/// the new count, and the boss lands with a damaging slam.
	/// </summary>
	public virtual IEnumerator Relive(
	)  {
		if (killSepNum < sepNum) {
			Transform sepSmokeInstance;
			sepSmokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (sepSmokePrefab, thisTrans.position + new Vector3 (0, 0.126f, -0.0015f), Quaternion.Euler (35, 0, 0));
			sepSmokeInstance.SendMessage ("Slime", SendMessageOptions.DontRequireReceiver);
			sepSmokeInstance.localScale = new Vector3 (0.002f, 0.002f, 0.002f);
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (sepSmokeInstance, 0.7f);
			cameraCtrl.Shake04 (
			);	
			isRelive = true;
            if (sepNum - killSepNum > 2) {
                sepNum = sepNum - killSepNum;
            } else {
                sepNum = 2;
            }
			// Every slot is checked, because earlier, larger splits may leave references in the
			// higher slots. The active check skips minions that are already gone.
			if (sepEnemyInstance01 != null && sepEnemyInstance01.gameObject.active) {
				sepEnemyInstance01.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			if (sepEnemyInstance02 != null && sepEnemyInstance02.gameObject.active) {
				sepEnemyInstance02.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			if (sepEnemyInstance03 != null && sepEnemyInstance03.gameObject.active) {
				sepEnemyInstance03.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			if (sepEnemyInstance04 != null && sepEnemyInstance04.gameObject.active) {
				sepEnemyInstance04.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			if (sepEnemyInstance05 != null && sepEnemyInstance05.gameObject.active) {
				sepEnemyInstance05.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			if (sepEnemyInstance06 != null && sepEnemyInstance06.gameObject.active) {
				sepEnemyInstance06.SendMessage ("Despawn", SendMessageOptions.DontRequireReceiver);
			}
			// HpSet must run after sepNum is lowered so hp matches the new split count. maxHp is
			// recomputed from startSepNum, so the bar shows a lower fraction after each relive.
			HpSet (
			);	
			hp = hpSet;
			if (startSepNum == 6) {
				maxHp = sep6Hp;
			} else if (startSepNum == 5) {
				maxHp = sep5Hp;
			} else if (startSepNum == 4) {
				maxHp = sep4Hp;
			} else if (startSepNum == 3) {
				maxHp = sep3Hp;
			} else if (startSepNum == 2) {
				maxHp = sep2Hp;
			}
			// Setting hpBar02 directly makes the trailing bar appear at the new level at once.
			// hpBar01 follows on the next HpBarCtrl, because hp now differs from oldHp.
			hpBar02.Value = hp * 1.0f / maxHp;
			render.enabled = true;
			bubbleRender.enabled = true;	
			shadowRender.enabled = true;
			gl.SendMessage ("BossBarIn", SendMessageOptions.DontRequireReceiver);
			gameObject.layer = 9;
			canMove = true;
			dead = false;
			// Kills are counted from zero again for the next death.
			killSepNum = 0;
			// attacking blocks new moves during the landing slam. The slam damages anything within
			// range of the spot where the boss reappears.
			attacking = true;
			thisAnim.Play ("Jump02", PlayMode.StopAll);
			AudioController.Play ("SlimeBossRoar");
			HideBoundary (
			);
			yield return new WaitForSeconds (0.5f);
			AudioController.Play ("SmashGround");
			cameraCtrl.Shake04 (
			);
			AttackCast (
			);
			ShowBoundary (
			);
			yield return new WaitForSeconds (0.39f);
			attacking = false;
		}
	}
	
	/// <summary>
	/// Maps the split count to its HP value. A sepNum outside 2..6 leaves hpSet unchanged.
	/// </summary>
	public virtual void HpSet(
	)  {
		if (sepNum == 6) {
			hpSet = sep6Hp;
		} else if (sepNum == 5) {
			hpSet = sep5Hp;
		} else if (sepNum == 4) {
			hpSet = sep4Hp;
		} else if (sepNum == 3) {
			hpSet = sep3Hp;
		} else if (sepNum == 2) {
			hpSet = sep2Hp;
		}
	}
	
	/// <summary>
	/// Each call counts one split minion as killed. LateUpdate and Relive compare this count with
	/// sepNum.
	/// </summary>
	public virtual void AddKillSepNum(
	)  {
		killSepNum++;	
	}
	
	/// <summary>
	/// Local x 0 puts the boundary object back in place.
	/// </summary>
	public virtual void ShowBoundary(
	)  {
		Vector3 boundryPos = boundryTrans.localPosition;
		boundryPos.x = 0;
		boundryTrans.localPosition = boundryPos;
	}
	
	/// <summary>
	/// Local x 10 moves the boundary object out of the way.
	/// </summary>
	public virtual void HideBoundary(
	)  {
		Vector3 boundryPos = boundryTrans.localPosition;
		boundryPos.x = 10;
		boundryTrans.localPosition = boundryPos;
	}
	
	public virtual void SoundFX(
	)  {
		AudioController.Play ("Hit");
		AudioController.Play ("HitFresh");
		AudioController.Play ("SlimeHurt");
	}
	
	/// <summary>
	/// Grounded hit. It restarts gl's HitIncrease, rolls a crit against gl.criRate, subtracts the
	/// final damage, then starts a hurt or death reaction. The reaction coroutines receive the raw
	/// damage, not the crit value. Example: damage 7 and a crit subtract 14, so a boss at 10 HP
	/// drops to -4 and takes the death branch.
	/// </summary>
	public virtual void ProcessHp(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if (cri < gl.criRate) {
			dmg = (int)(damage * criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		// HP is reduced only while above zero, so hits on an already dead boss do not push it
		// further negative. A single hit can still overshoot below zero.
		if (hp > 0) {
			hp -= dmg;
		} 
		if (hp > 0) {
			// Every StopCoroutine call is by name, so only reactions started by name are cancelled
			// before the new one starts.
			if (isGround) {
				StopCoroutine("ApplyDamage");
				StartCoroutine("ApplyDamage", damage);
			} 
			if (!isGround) {
				StopCoroutine ("ApplyDamageFall");
				StopCoroutine ("ApplyDamageFallThrow");
				StopCoroutine ("ApplyDamageFallThrowHit");
				StopCoroutine ("ApplyDamageFallDead");
				StopCoroutine ("ApplyDamageFallDeadThrow");
				StopCoroutine ("ApplyDamageFallDeadThrowHit");
				StopCoroutine ("FallThrow");
				StopCoroutine ("FallThrowDead");
				StartCoroutine ("ApplyDamageFall", damage);
			}
		}
		// FirstDeadDo runs on the first zero only. The actual Dead sequence starts from Update on
		// the next frame, when it sees hp <= 0.
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");  
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}
	
	/// <summary>
	/// Airborne hit. It does the same as ProcessHp but always uses the falling reaction.
	/// </summary>
	public virtual void ProcessHpAir(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if (cri < gl.criRate) {
			dmg = (int)(damage * criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		} 
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFall", damage);
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");  
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}
	
	/// <summary>
	/// Hit from a thrown impact. It rolls a crit like the others but leaves gl's HitIncrease alone
	/// and plays no hit sounds.
	/// </summary>
	public virtual void ProcessHpThrowHit(
			int damage)
	             {
		cri = Random.value;
		if (cri < gl.criRate) {
			dmg = (int)(damage * criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		} 
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallThrowHit", damage);
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");  
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDeadThrowHit", damage);
		}
	}
	
	/// <summary>
	/// Hit taken while falling. It is identical to ProcessHpAir.
	/// </summary>
	public virtual void ProcessHpFall(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if (cri < gl.criRate) {
			dmg = (int)(damage * criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		} 
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFall", damage);
		} 
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");  
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}
	
	/// <summary>
	/// Flat damage with no crit roll and no hit sounds. SpawnBurn uses it for burn ticks. The Hurt
	/// clip restarts directly unless an action clip is playing.
	/// </summary>
	public virtual void ProcessHpAdd(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		if (hp > 0) {
			hp -= damage;
		} 
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("AllowAtk");
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");  
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
	}
	
	/// <summary>
	/// Freeze damage. Like ProcessHpAdd, but it also plays the hit sounds. IceHurt forwards here.
	/// </summary>
	public virtual void ProcessHpFreeze(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		if (hp > 0) {
			hp -= damage;
		} 
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("AllowAtk");
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		} 
		SoundFX ();
	}
	
	/// <summary>
	/// Electric damage. It shows the number and plays Hurt, but starts no reaction coroutines and
	/// plays only the SlimeHurt sound. Death is still picked up by Update through hp.
	/// </summary>
	public virtual void ProcessHpElectric(
			int damage)
	             {
		gl.StopCoroutine (
			"HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		if (hp > 0) {
			hp -= damage;
		} 
		if (hp <= 0 && firstDead) {
			FirstDeadDo ();
		}
		AudioController.Play ("SlimeHurt");
	}
	
	/// <summary>
	/// Message entry point that forwards to ProcessHpElectric.
	/// </summary>
	public virtual void Electric(
			int damage)
	             {
		ProcessHpElectric(damage);
	}
	
	/// <summary>
	/// Message entry point that forwards to ProcessHpFreeze.
	/// </summary>
	public virtual void IceHurt(
			int damage)
	             {
		ProcessHpFreeze(damage);
	}
	
	/// <summary>
	/// Restarts the Hurt clip from its start unless an action clip is playing, so hits never
	/// interrupt a windup or leap.
	/// </summary>
	public virtual void ApplyDamage(
			float damage)
	             {
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}
	
	public virtual void ApplyDamageFall(
			float damage)
	             {
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}
	
	/// <summary>
	/// No death animation runs here. The death visuals come from Dead.
	/// </summary>
	public virtual void ApplyDamageFallDead(
			float damage)
	             {
	}
	
	/// <summary>
	/// Death sequence. It moves to layer 14, stops any running move by name, clears movement and
	/// burn state, and hides the boss and its boundary. Then it starts the split and waits
	/// reliveTime. If the fight has not ended by then, it starts Relive.
	/// </summary>
	public virtual IEnumerator Dead(
	)  {
		gameObject.layer = 14;
		StopCoroutine ("Attack");
		StopCoroutine ("Jump");
		StopCoroutine ("Call");
		canMove = false;
		attacking = false;
		jumpMove = false;
		burn = false;
		burn02 = false;
		// After everything is stopped, only Move plays. Move is not an action clip, so isAttack
		// turns false while the boss is hidden.
		thisAnim.Stop (
		);
		thisAnim.Play ("Move");
		render.enabled = false;
		bubbleRender.enabled = false;
		shadowRender.enabled = false;
		HideBoundary (
		);
		gl.SendMessage ("BossBarOut", SendMessageOptions.DontRequireReceiver);
		StartCoroutine( SepEnemy(
		));
		yield return new WaitForSeconds (reliveTime);
		if (canRelive) {
			StartCoroutine( Relive(
			));
		}
	}
	
	public virtual void RandomDeadAnim(
	)  {
	}
	
	/// <summary>
	/// Hurt reaction for thrown hits, with the same isAttack guard as ApplyDamage.
	/// </summary>
	public virtual void ApplyDamageFallThrowHit(
			int damage)
	             {
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}
	
	/// <summary>
	/// Shows a damage number above the boss and two hit flashes. One random x offset in ±0.1 is
	/// shared by the text and both flashes. The text offset is rotated by the animation transform's
	/// rotation, and it despawns after 0.7 s. Every call also restarts YieldHp, which freezes the
	/// trailing HP bar.
	/// </summary>
	public virtual void DamageText(
			int damage)
	             {
		float ran;
		ran = Random.Range (-0.1f, 0.1f);
		damageInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3 (ran, 0.2f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null) {
			gameObject.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text = damage.ToString ();
			textMesh.Commit ();
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (damageInstance, 0.7f);
		} 
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");
		flashInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTrans.position + new Vector3 (ran, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefabNew, thisTrans.position + new Vector3 (ran, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		// The null checks skip the despawn when the pool returned nothing. The fields are cleared
		// afterwards so they never hold stale instances.
		if (flashInstance != null) {
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null) {
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// Critical version of DamageText. It sends Cri to the number, sends CoolFlash to the animation
	/// child rather than this object, and keeps the number for 2.2 s instead of 0.7 s.
	/// </summary>
	public virtual void DamageTextCri(
			int damage)
	             {
		float ran;
		ran = Random.Range (-0.1f, 0.1f);
		damageInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3 (ran, 0.2f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null) {
			damageInstance.gameObject.SendMessage ("Cri", SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text = damage.ToString ();
			textMesh.Commit ();
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (damageInstance, 2.2f);
		} 
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");
		flashInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTrans.position + new Vector3 (ran, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefabNew, thisTrans.position + new Vector3 (ran, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		if (flashInstance != null) {
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null) {
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// Runs once, the first time HP reaches zero. It sends DespawnLocator to this object and shakes
	/// the camera.
	/// </summary>
	public virtual void FirstDeadDo(
	)  {
		gameObject.SendMessage ("DespawnLocator", SendMessageOptions.DontRequireReceiver);	
		cameraCtrl.Shake04 (
		);
		firstDead = false;
	}
	
	/// <summary>
	/// Starts a damaging burn for dur seconds. It cancels burn02 and restarts the shared timer, so
	/// the latest Burn or Burn02 call decides which burn runs and for how long.
	/// </summary>
	public virtual void Burn(
			float dur)
	             {
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		modifyColor.BurnColor (
		);
	}
	
	/// <summary>
	/// Starts the smoke-only burn for dur seconds. It cancels burn and restarts the shared timer.
	/// </summary>
	public virtual void Burn02(
			float dur)
	             {
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor (
		);
	}
	
	/// <summary>
	/// Called every frame. While burn is set, it advances all burn timers, deals periodic damage,
	/// ends the burn after burnDur, and spawns fire and smoke on their own random intervals.
	/// fireTime, smokeTime and burnHurtTime are not cleared when a burn ends, so a new burn may
	/// tick at once.
	/// </summary>
	public virtual void SpawnBurn(
	)  {
		if (burn) {
			burnTime += Time.deltaTime; 
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			// Burn ticks once per second, only when gl.skill13Lv is above 2, and never takes HP
			// below 5. Example: burnPower 20 and hp 12 deal 7, leaving 5; at hp 5 nothing is
			// dealt.
			if (burnHurtTime >= 1 && gl.skill13Lv > 2) {
				burnHurtTime = 0;
				if (hp > gl.burnPower) {
					ProcessHpAdd (gl.burnPower);
				} else if (hp > 5 && hp <= gl.burnPower) {
					ProcessHpAdd (hp - 5);
				}
			}
			if (burnTime >= burnDur) {
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover (
				);	
			}
			// Fire spawns every 0.15 to 0.2 s within a small box around the boss, randomly
			// mirrored by x scale ±1, and despawns after 0.466 s. The timer resets only when the
			// spawn succeeded, so a failed spawn retries next frame.
			if (fireTime >= fireInterval) {
				smallFireInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smallFirePrefab, thisTrans.position + new Vector3 (Random.Range (-0.08f, 0.08f), Random.Range (-0.08f, 0.04f), 0), Quaternion.Euler (0, 0, 0));
				if (smallFireInstance != null) {
					int dir;
					dir = Random.Range (0, 2);
					if (dir == 0) {
						Vector3 fireScale;
						fireScale = smallFireInstance.localScale;
						fireScale.x = 1;
						smallFireInstance.localScale = fireScale;
					} else {
						Vector3 fireScale;
						fireScale = smallFireInstance.localScale;
						fireScale.x = -1;
						smallFireInstance.localScale = fireScale;
					}
					PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (smallFireInstance, 0.466f);
					fireInterval = Random.Range (0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
			// Smoke spawns every 0.06 to 0.08 s at 0.5 to 0.8 of the pooled scale, and half of the
			// puffs are mirrored in x.
			if (smokeTime >= smokeInterval) {
				smokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (Random.Range (-0.02f, 0.02f), 0.05f, 0.2f), Quaternion.Euler (35, 0, 0));
				if (smokeInstance != null) {
					float baseScale;
					baseScale = smokeInstance.localScale.x;
					float newScale;
					newScale = baseScale * Random.Range (0.5f, 0.8f);
					smokeInstance.localScale = new Vector3 (newScale, newScale, newScale);	
					int flip;
					flip = Random.Range (0, 2);
					if (flip == 0) {
						Vector3 smokeScale;
						smokeScale = smokeInstance.localScale;
						smokeScale.x = -smokeInstance.localScale.x;
						smokeInstance.localScale = smokeScale;
					}
					smokeInstance = null;
				}
				smokeInterval = Random.Range (0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Smoke-only burn. It uses the same duration timer and smoke pattern as SpawnBurn, with no
	/// damage and no fire.
	/// </summary>
	public virtual void SpawnBurn02(
	)  {
		if (burn02) {
			burnTime += Time.deltaTime; 
			smokeTime += Time.deltaTime;
			if (burnTime >= burnDur) {
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover (
				);
			}
			if (smokeTime >= smokeInterval) {
				smokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, thisTrans.position + new Vector3 (Random.Range (-0.02f, 0.02f), 0.05f, 0.2f), Quaternion.Euler (35, 0, 0));
				if (smokeInstance != null) {
					float baseScale;
					baseScale = smokeInstance.localScale.x;
					float newScale;
					newScale = baseScale * Random.Range (0.5f, 0.8f);
					smokeInstance.localScale = new Vector3 (newScale, newScale, newScale);	
					int flip;
					flip = Random.Range (0, 2);
					if (flip == 0) {
						Vector3 smokeScale;
						smokeScale = smokeInstance.localScale;
						smokeScale.x = -smokeInstance.localScale.x;
						smokeInstance.localScale = smokeScale;
					}
				}
				smokeInterval = Random.Range (0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Entrance. It reveals the boss with the Show clip, which counts as an action through
	/// isAttack. After 0.34 s it roars, slams, spawns five minions, restores the boundary and shows
	/// the boss bar. After another 0.66 s it switches to layer 9 and enables movement.
	/// </summary>
	public virtual IEnumerator ShowBoss(
	)  {
		thisAnim.Play ("Show");
		render.enabled = true;
		bubbleRender.enabled = true;
		shadowRender.enabled = true;
		yield return new WaitForSeconds (0.34f);
		AudioController.Play ("SlimeBossRoar");
		AudioController.Play ("SmashGround");
		cameraCtrl.Shake04 (
		);
		StartCoroutine( SpawnEnemy01(
		));
		ShowBoundary (
		);
		gl.SendMessage ("BossBarIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.66f);
		gameObject.layer = 9;
		canMove = true;
	}	
	
	/// <summary>
	/// Spawns five minions at a fixed height, each within ±0.5 of the boss in x and z. The gaps are
	/// 0.02 to 0.1 s, and each position is taken from the boss's position at that moment.
	/// enemyInstance keeps only the last one spawned.
	/// </summary>
	public virtual IEnumerator SpawnEnemy01(
	)  {
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
	}
	
	/// <summary>
	/// Summon helper that spawns three minions in the same way.
	/// </summary>
	public virtual IEnumerator SpawnEnemy02(
	)  {
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
		yield return new WaitForSeconds (Random.Range (0.02f, 0.1f));
		enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, new Vector3 (thisTrans.position.x + Random.Range (-0.5f, 0.5f), 0.1981766f, thisTrans.position.z + Random.Range (-0.5f, 0.5f)), Quaternion.identity);
	}
	
	/// <summary>
	/// Sets canMove only, without the renderer and layer changes that ShowBoss makes.
	/// </summary>
	public virtual void CanMove(
	)  {
		canMove = true;
	}
	
	public virtual void Main(
	)  {
	}
}
