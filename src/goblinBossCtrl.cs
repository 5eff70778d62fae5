/*
 * Runs a boss enemy as a Unity component. It stays hidden until ShowBoss shows it and sets
 * canMove; after that, each Update follows the player, turns to face it, and advances idle timers
 * that arm one of four attack modes. The melee and smash modes fire only when the player is close
 * on both x and z, and bombs fire at a wider range. A timed rush sequence takes over from the
 * other three, and the moves run as coroutines started by name so that they can be stopped by the
 * same name. The busy flag isAttack is rebuilt every frame from which animation clip is playing,
 * and it gates movement, facing and new attacks. Damage handlers such as ProcessHp roll criticals,
 * lower hp, spawn damage text and restart hurt clips, and Update starts the Dead coroutine once hp
 * reaches zero to run the explosion finale, trophy save and score panel.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

/// <summary>
/// The sign of thisAnimTrans.localScale.x stores facing: positive when turned toward a player on
/// the right, negative toward one on the left. Attack offsets, bomb direction, smoke placement and
/// anger effects all mirror themselves by reading that sign.
/// </summary>
[System.Serializable]

public class GoblinBossCtrl : MonoBehaviour {
	
	/// <summary>
	/// thisTrans is the root that Follow moves. thisAnimTrans is the "BossAnim" child whose x scale
	/// is flipped, so mirroring the art never changes the root's transform.
	/// </summary>
	private Transform thisTrans;
	private Transform thisAnimTrans;
	private BoneAnimation thisAnim;
	private Transform targetTrans;
	
	/// <summary>
	/// Rebuilt at the end of every Update from the clips currently playing, and never set directly
	/// by the attack coroutines. While it is true, Follow, ProcessAnimation, FlipCharacter, the
	/// attack starters and the hurt-clip restarts all hold off.
	/// </summary>
	private bool isAttack=false;
	private ShareAttr shareAttr;
	
	private GameLogic gl;
	
	/// <summary>
	/// Per-frame displacement built by Follow. It is a field, so on a frame where the boss and
	/// player share exactly the same x, Follow assigns nothing and normalizes the previous frame's
	/// direction again.
	/// </summary>
	private Vector3 movement;
	private Vector3 animMove;
	private bool isGround=false;
	/// <summary>
	/// Added to movement.y in Follow before the deltaTime scaling; it starts at 0.
	/// </summary>
	private float verticalSpeed=0;
	
	public Animation cameraShakeAnim;
	
	public Renderer shadowRender;
	public Renderer shadowRender02;
	
	//—---------------------------------Ai value------------------------------------------
	public bool canMove;
	/// <summary>
	/// Follows facing: local x 0.0931159 when turned right and -0.0367863 when turned left. Rush
	/// pushes it to local x 5, and Dead moves it to world (100,100,100).
	/// </summary>
	public Transform boundryTrans;
	/// <summary>
	/// ProcessAnimation overwrites this whenever the boss moves, with 0.13 for walking and 0.34 for
	/// rushing, so the inspector value only applies until the first move.
	/// </summary>
	public float moveSpeed;
	
	/// <summary>
	/// Lets FirstDeadDo run just once, even though several damage handlers can each see hp at or
	/// below zero.
	/// </summary>
	private bool firstDead=true;
	private CameraCtrl cameraCtrl;
	private ScorePanel scorePanel;
	
	/// <summary>
	/// Each mode has a flag, an elapsed timer and an interval. The timers grow only while no mode
	/// is armed, the boss is not busy and hp is above zero. Reaching an interval arms the mode, and
	/// Follow turns it into an attack once the player is in range.
	/// </summary>
	private bool atkMode=false;
	private float atkTime=0;
	private float atkTimeInterval=1;
	
	private bool smashMode=false;
	private float smashTime=0;
	private float smashTimeInterval=1;
	
	private bool bombMode=false;
	private float bombTime=0;
	/// <summary>
	/// The first bomb window opens after 5 s of idle time; later ones use the rerolled interval.
	/// </summary>
	private float bombTimeInterval=5;
	
	private bool rushMode=false;
	private float rushTime=0;
	/// <summary>
	/// The first rush comes after 8 s of idle time. Later intervals come from the integer
	/// Random.Range(5,8), so they are 5, 6 or 7 s.
	/// </summary>
	private float rushTimeInterval=8;
	
	/// <summary>
	/// Used only while rushMode is set: AngerFlash is sent every 0.4 s and an anger effect is
	/// spawned every 0.2 s.
	/// </summary>
	private float angerFlashTime=0;
	private float angerEfxTime=0;
	
	private Transform moveCtrl;
	
	public LayerMask hitMask;
	public LayerMask smashMask;
	
	
	/// <summary>
	/// How long an armed melee or smash mode has waited for the player to come in range. At 1 s the
	/// mode is dropped and its timer restarts.
	/// </summary>
	private float atkWaitTime=0;
	
	private ModifyColor modifyColor;
	private SkinnedMeshRenderer render;
	/// <summary>
	/// The "BossAnim/Root/Trigger" child, whose x scale is read as a footstep signal. Update treats
	/// exactly 2 as a footfall and exactly 0 as re-arming canTrigger, so each step shakes the
	/// camera and plays its sounds once.
	/// </summary>
	private Transform triggerCtrl;
	private bool canTrigger;
	
	//-------------------------------BossAttr-------------------------------------
	public float smashRange=0.1f;
	/// <summary>
	/// Set in the inspector, and Start copies it into maxHp, so the starting value is the full bar.
	/// Handlers subtract only while hp is above 0, so a single blow can drive it below zero.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// The last hp written to hpBar01. HpBarCtrl rewrites that bar only when hp differs from this
	/// value.
	/// </summary>
	public int oldHp;
	
	private AudioController publicAudio;
	private AudioController thisAudio;
	
	/// <summary>
	/// hpBar01 jumps straight to current hp; hpBar02 trails it so recent damage stays visible for a
	/// moment.
	/// </summary>
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Cleared for 0.35 s by YieldHp after each hit, which holds the trailing bar still before it
	/// starts to slide.
	/// </summary>
	private bool canHp02=true;
	
	private Transform bombPrefab;
	private Transform bombInstance;
	
	private Transform angerEfxPrefab;
	
	private RaycastHit[] hits;
	private RaycastHit hit;
	/// <summary>
	/// Damage value sent with every hit message from Attack, Smash and RushAttackCast.
	/// </summary>
	private int atk=8;
	private Collider[] hitsC;
	private Collider hitC;
	
	private Transform fallSmashSmokePrefab;
	private Transform fallSmashSmokeInstance01;
	private Transform fallSmashSmokeInstance02;
	
	private AudioObject tireSfx;
	
	/// <summary>
	/// Critical multiplier. A critical hit of 7 becomes (int)(7*2) = 14, and odd products are
	/// truncated by the int cast.
	/// </summary>
	private float criBuffer=2;
	private float cri;
	private int dmg;
	/// <summary>
	/// Set in the same frame that Dead is started, so Update launches the death sequence only once.
	/// </summary>
	private bool dead;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	private Transform bloodPrefab;
	private Transform bloodInstance;
	
	/// <summary>
	/// Two mutually exclusive burning states that share burnTime and burnDur. burn spawns fire and
	/// smoke and can deal damage ticks; burn02 only spawns smoke.
	/// </summary>
	private bool burn;
	private bool burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	/// <summary>
	/// The first fire puff comes after 0.3 s of burning, and each later interval is rerolled to
	/// 0.15–0.2 s.
	/// </summary>
	private float fireInterval=0.3f;
	private float smokeTime;
	private float smokeInterval=0.06f;
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	/// <summary>
	/// Counts toward the once-per-second burn damage tick in SpawnBurn.
	/// </summary>
	private float burnHurtTime;
	
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	/// <summary>
	/// hpBar01 is set to hp/maxHp only when hp changes; for example, hp 450 of 500 gives 0.9.
	/// hpBar02 then eases down to meet it.
	/// </summary>
	void HpBarCtrl(){
		if(hp!=oldHp){
			hpBar01.Value=(hp*1f/maxHp);
			oldHp=hp;
		}
		// The trailing bar lerps toward a target 0.003 below the real bar, so it crosses it and
		// stops instead of creeping toward it forever. With bar01 0.9, bar02 1.0 and a 60 fps
		// frame, t ≈ 0.092 and bar02 moves to about 0.9906.
		if(hpBar02.Value>hpBar01.Value){
			if(canHp02){
				hpBar02.Value=Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime*5.5f);
			}
		}
	}
	
	/// <summary>
	/// Restarted by DamageText and DamageTextCri on every hit, so during a flurry the trailing bar
	/// stays frozen until 0.35 s after the last hit.
	/// </summary>
	IEnumerator YieldHp(){
		canHp02=false;
		yield return new WaitForSeconds(0.35f);
		canHp02=true;
	}
	
	/// <summary>
	/// Looks up shared scene objects by tag, so every tag used here must exist before Awake runs;
	/// FindWithTag returns null otherwise, and the GetComponent call that follows would throw.
	/// </summary>
	void Awake(){
		
		publicAudio=(AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio=(AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		thisTrans=(Transform)GetComponent(typeof(Transform));
		
		thisAnimTrans=transform.Find("BossAnim");
		thisAnim=(BoneAnimation)thisAnimTrans.GetComponent(typeof(BoneAnimation));
		triggerCtrl=transform.Find("BossAnim/Root/Trigger");
		render=(SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(SkinnedMeshRenderer));
		
		cameraCtrl=(CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl=(GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		scorePanel=(ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		
		modifyColor=(ModifyColor)GetComponent(typeof(ModifyColor));
		
		// The body and both shadows stay hidden until ShowBoss enables these same three renderers.
		render.enabled=false;
		shadowRender.enabled=false;
		shadowRender02.enabled=false;
	}
	// Use this for initialization
	void Start () {
		
		// The player is looked up in Start rather than Awake. Every later distance, facing and
		// hit-direction check reads targetTrans.
		targetTrans=(Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		shareAttr=(ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
		
		// Prefabs are fetched by key from the "PublicPool" and "GamePool" pools. Each key must be
		// registered in its pool before Start runs.
		deadSmokePrefab=PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab=PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab=PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew=PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab=PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		bombPrefab=PoolManager.Pools["GamePool"].prefabs["Bomb"];
		
		bombExpPrefab=PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab=PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		smallFirePrefab=PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab=PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		
		fallSmashSmokePrefab=PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		
		angerEfxPrefab=PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
		
		dialogPrefab=PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		// Faces the player before the first frame. maxHp then captures the inspector hp as the
		// full value that HpBarCtrl divides by.
		FlipCharacter();
		maxHp=hp;
	}
	// Update is called once per frame
	void Update () {
		
		// Runs ahead of the canMove check, so the bars keep easing while the boss is hidden or
		// dying.
		HpBarCtrl();
		
		// The death check sits outside canMove and uses the dead flag, so any handler that leaves
		// hp at or below zero leads to exactly one Dead run.
		if(hp<=0&&!dead){
			StartCoroutine("Dead");
			dead=true;
		}
		
		// Everything below is AI and stops when canMove is false: before ShowBoss finishes, and
		// from the start of Dead onward.
		if(canMove){
			// Locomotion clips are chosen only when no attack clip is playing, so Walk and Idle
			// never cut an attack short.
			if(!isAttack){
				ProcessAnimation();
			}
			
			FlipCharacter();
			
			// Footstep feedback is tied to the walk and rush clips only. Stopping the shake before
			// playing it restarts the shake from its start on every step.
			if(thisAnim.IsPlaying("Walk")||thisAnim.IsPlaying("Rush")){
				if(canTrigger){
					// These are exact float comparisons, so the clips must set the trigger's x
					// scale to exactly 2 and 0.
					if(triggerCtrl.localScale.x==2){
						cameraShakeAnim.Stop("FistStepShake");
						cameraShakeAnim.Play("FistStepShake");
						AudioController.Play("BossFootstep");
						AudioController.Play("GoblinBossBreath");
						canTrigger=false;
					}
					
				}else{
					if(triggerCtrl.localScale.x==0){
						canTrigger=true;
					}
				}
			}
			if(!isAttack){
				Follow();
			}
			
			// All four timers freeze while any mode is armed or an attack plays, so an armed
			// attack or a running rush or bomb sequence does not stack up further modes.
			if(!atkMode&&!smashMode&&!bombMode&&!isAttack&&!rushMode&&hp>0){
				atkTime+=Time.deltaTime;
				smashTime+=Time.deltaTime;
				bombTime+=Time.deltaTime;
				rushTime+=Time.deltaTime;
			}
			
			// Outside a rush, an armed melee or smash mode that Follow has not used within 1 s is
			// dropped and its timer reset. This stops the boss from keeping a stale attack while
			// it walks toward the player.
			if(!rushMode){
				if(atkMode||smashMode){
					atkWaitTime+=Time.deltaTime;
					if(atkWaitTime>=1){
						atkWaitTime=0;
						if(atkMode){
							atkMode=false;
							atkTime=0;
						}
						if(smashMode){
							smashMode=false;
							smashTime=0;
						}
					}
				}
			}
			
			
			// Modes are armed only outside a rush, and only when the boss is not busy.
			if(!rushMode){
				if(atkTime>=atkTimeInterval&&!isAttack){
					atkMode=true;
					atkTime=0;
					// The next melee threshold is rerolled to 0.5–1.5 s.
					atkTimeInterval=Random.Range(0.5f,1.5f);
				}
				// The smash threshold compares smashTime against atkTimeInterval, which may have
				// just been rerolled above in the same frame.
				if(smashTime>=atkTimeInterval&&!isAttack){
					smashMode=true;
					smashTime=0;
					smashTimeInterval=Random.Range(0.5f,1.5f);
				}
				if(bombTime>=bombTimeInterval&&!isAttack){
					bombMode=true;
					bombTime=0;
					// The integer overload of Random.Range excludes its upper bound, so this sets
					// 3.
					bombTimeInterval=Random.Range(3,4);
				}
			}
			
			// Rush can start even while a melee or smash mode is armed, as long as no attack clip
			// is playing. rushTime itself stops growing once rushMode is set.
			if(rushTime>=rushTimeInterval&&!isAttack){
				StartCoroutine("Rush");
				rushTime=0;
				rushTimeInterval=Random.Range(5,8);
			}
			
			if(rushMode){
				angerFlashTime+=Time.deltaTime;
				if(angerFlashTime>=0.4f){
					gameObject.SendMessage("AngerFlash",SendMessageOptions.DontRequireReceiver);
					angerFlashTime=0;
				}
				
				angerEfxTime+=Time.deltaTime;
				if(angerEfxTime>=0.2f){
					angerEfxTime=0;
					// A negative x scale means facing left, so the left-mirrored anger effect is
					// used.
					if(thisAnimTrans.localScale.x<0){
						SpawnAngerEfxL();
					}else{
						SpawnAngerEfxR();
					}
				}
			}
			
			// Lists every clip that blocks new actions. Hurt, HurtRush, Walk, Rush, Idle and
			// IdleRush are not listed, so a hurt reaction does not count as busy. Because this
			// runs last, a clip started earlier in the frame by a coroutine is already counted as
			// busy on the next frame.
			if(thisAnim.IsPlaying("Attack01")||thisAnim.IsPlaying("Attack02")||
				thisAnim.IsPlaying("Throw")||thisAnim.IsPlaying("Throw02")||thisAnim.IsPlaying("Tire")||
				thisAnim.IsPlaying("Anger")||thisAnim.IsPlaying("JumpDown")||
				thisAnim.IsPlaying("AttackRush")){
				isAttack=true;	
			}else{
				isAttack=false;
			}
			
			// Both burn effects are ticked every movable frame; each returns at once unless its
			// own flag is set.
			SpawnBurn();
			SpawnBurn02();
		}
		
		
	}
	
	/// <summary>
	/// Turns the boss toward the player unless an attack clip is playing. Equal x leaves facing
	/// unchanged. During a rush the boundary child stays wherever Rush put it.
	/// </summary>
	void FlipCharacter(){
		if(!isAttack){
			if(thisTrans.position.x<targetTrans.position.x){
				if(thisAnimTrans.localScale.x<0){
					Vector3 scale=thisAnimTrans.localScale;
					// The scale magnitude is fixed, so only its sign changes with facing.
					scale.x=0.00101222f;
					thisAnimTrans.localScale=scale;
				}
				if(!rushMode){
					// The boundary is written only when its sign disagrees with the facing. A
					// boundary pushed to x 5 by Rush is positive, so only the left-facing branch
					// below pulls it back.
					if(boundryTrans.localPosition.x<0f){
						Vector3 pos=boundryTrans.localPosition;
						pos.x=0.0931159f;
						boundryTrans.localPosition=pos;
					}
				}
			}else{
				if(thisTrans.position.x>targetTrans.position.x){
					if(thisAnimTrans.localScale.x>0){
						Vector3 scale=thisAnimTrans.localScale;
						scale.x=-0.00101222f;
						thisAnimTrans.localScale=scale;
					}
					if(!rushMode){
						if(boundryTrans.localPosition.x>0f){
							Vector3 pos=boundryTrans.localPosition;
							pos.x=-0.0367863f;
							boundryTrans.localPosition=pos;
						}
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same facing logic as FlipCharacter but without the isAttack and rushMode guards. Bomb calls
	/// it between throws because FlipCharacter refuses to turn while the throw clips keep isAttack
	/// true.
	/// </summary>
	void Flip(){
		if(thisTrans.position.x<targetTrans.position.x){
			if(thisAnimTrans.localScale.x<0){
				Vector3 scale=thisAnimTrans.localScale;
				scale.x=0.00101222f;
				thisAnimTrans.localScale=scale;
			}
			
			if(boundryTrans.localPosition.x<0f){
				Vector3 pos=boundryTrans.localPosition;
				pos.x=0.0931159f;
				boundryTrans.localPosition=pos;
			}
		}else{
			if(thisTrans.position.x>targetTrans.position.x){
				if(thisAnimTrans.localScale.x>0){
					Vector3 scale=thisAnimTrans.localScale;
					scale.x=-0.00101222f;
					thisAnimTrans.localScale=scale;
				}
				
				if(boundryTrans.localPosition.x>0f){
					Vector3 pos=boundryTrans.localPosition;
					pos.x=-0.0367863f;
					boundryTrans.localPosition=pos;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Spawns a bomb 0.15 ahead and 0.15 above the boss on its facing side, then tells it which way
	/// to fly.
	/// </summary>
	void ThrowBomb(){
		if(thisAnimTrans.localScale.x>0){
			bombInstance=PoolManager.Pools["GamePool"].Spawn(bombPrefab,thisTrans.position+new Vector3(0.15f,0.15f,0),Quaternion.Euler(0,0,0));
			bombInstance.gameObject.SendMessage("MoveRightRandom",SendMessageOptions.DontRequireReceiver);
		}else{
			bombInstance=PoolManager.Pools["GamePool"].Spawn(bombPrefab,thisTrans.position+new Vector3(-0.15f,0.15f,0),Quaternion.Euler(0,0,0));
			bombInstance.gameObject.SendMessage("MoveLeftRandom",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Chooses Walk or Idle, or Rush or IdleRush during a rush, from whether Follow produced any x
	/// or z motion. The same check also sets moveSpeed, so the speed change takes effect on the
	/// next Follow call.
	/// </summary>
	void ProcessAnimation () {
		if(movement.x!=0||movement.z!=0){
			if(!rushMode){
				thisAnim.CrossFade("Walk",0.1f);
				moveSpeed=0.13f;
			}else{
				thisAnim.CrossFade("Rush",0.1f);
				moveSpeed=0.34f;
			}
		}else{
			if(movement.x==0&&movement.z==0){
				if(!rushMode){
					thisAnim.CrossFade("Idle",0.1f);	
				}else{
					thisAnim.CrossFade("IdleRush",0.1f);	
				}
				
			}
		}
		
		// When facing right, the clip plays backward while moving left: movement.x < 0 sets Walk
		// to -1.1. A movement.x of exactly 0 keeps the previous speed.
		if(thisAnimTrans.localScale.x>0){
			if(!rushMode){
				if(movement.x<0){
					thisAnim["Walk"].speed=-1.1f;
				}
				if(movement.x>0){
					thisAnim["Walk"].speed=1.1f;
				}
			}else{
				if(movement.x<0){
					thisAnim["Rush"].speed=-1.2f;
				}
				if(movement.x>0){
					thisAnim["Rush"].speed=1.2f;
				}
			}
			
			
		}
		
		// When facing left the signs swap, so moving right plays the clip backward.
		if(thisAnimTrans.localScale.x<0){
			if(!rushMode){
				if(movement.x<0){
					thisAnim["Walk"].speed=1.1f;
				}
				if(movement.x>0){
					thisAnim["Walk"].speed=-1.1f;
				}
			}else{
				if(movement.x<0){
					thisAnim["Rush"].speed=1.2f;
				}
				if(movement.x>0){
					thisAnim["Rush"].speed=-1.2f;
				}
			}
			
		}
	}
	
	
	
	/// <summary>
	/// Steers toward a point 0.27 in x to the near side of the player. If the boss sits at x 1.0
	/// and the player at 0.5, dx is 0.5, above 0.28, so movement.x = 0.5 - 1.0 + 0.27 = -0.23. If
	/// the boss is only 0.05 away, |dx| &lt; 0.1 triggers the same formula and gives +0.22, which
	/// backs it off. It stops only when |dx| is between 0.1 and 0.28 and |dz| is at most 0.04.
	/// </summary>
	void Follow () {
		
		if(Mathf.Abs(thisTrans.position.x-targetTrans.position.x)>0.28f||Mathf.Abs(thisTrans.position.x-targetTrans.position.x)<0.1f
			||Mathf.Abs(thisTrans.position.z-targetTrans.position.z)>0.04f){
			if(thisTrans.position.x>targetTrans.position.x){
				movement = thisTrans.TransformDirection(targetTrans.position.x- thisTrans.position.x + 0.27f, 0, targetTrans.position.z- thisTrans.position.z);
			}else{
				if(thisTrans.position.x<targetTrans.position.x){
					movement = thisTrans.TransformDirection(targetTrans.position.x- thisTrans.position.x - 0.27f, 0, targetTrans.position.z- thisTrans.position.z);
				}
			}
		}else{
			movement=new Vector3(0,0,0);
		}
		
		// Melee and smash need |dx| ≤ 0.3 and |dz| < 0.05. Bombs need |dx| ≤ 0.6 and |dz| < 0.06.
		// All of them also need the player on layer 10, and none are tried when both x values are
		// equal.
		if(thisTrans.position.x>targetTrans.position.x){
			if(Mathf.Abs(thisTrans.position.x-targetTrans.position.x)<=0.3f){
				if(Mathf.Abs(thisTrans.position.z-targetTrans.position.z)<0.05f){
					if(atkMode&&targetTrans.gameObject.layer==10){
						AttackTest();
					}
					if(smashMode&&targetTrans.gameObject.layer==10){
						SmashTest();
					}
				}
			}
			if(Mathf.Abs(thisTrans.position.x-targetTrans.position.x)<=0.6f){
				if(Mathf.Abs(thisTrans.position.z-targetTrans.position.z)<0.06f){
					if(bombMode&&targetTrans.gameObject.layer==10){
						BombTest();
					}
				}
			}
		}else{
			if(thisTrans.position.x<targetTrans.position.x){
				if(Mathf.Abs(thisTrans.position.x-targetTrans.position.x)<=0.3f){
					if(Mathf.Abs(thisTrans.position.z-targetTrans.position.z)<0.05f){
						if(atkMode&&targetTrans.gameObject.layer==10){
							AttackTest();
						}
						if(smashMode&&targetTrans.gameObject.layer==10){
							SmashTest();
						}
					}
				}
				if(Mathf.Abs(thisTrans.position.x-targetTrans.position.x)<=0.6f){
					if(Mathf.Abs(thisTrans.position.z-targetTrans.position.z)<0.06f){
						if(bombMode&&targetTrans.gameObject.layer==10){
							BombTest();
						}
					}
				}
			}
		}
		
		
		
		// Normalizing makes speed independent of distance. At moveSpeed 0.13 and 60 fps, a unit
		// direction moves about 0.0022 per frame. y gets verticalSpeed before the deltaTime
		// scaling.
		movement.Normalize();
		movement.y= movement.y+verticalSpeed;
		movement.x*=moveSpeed;
		movement.z*=moveSpeed;
		movement*=Time.deltaTime;
		if(!isAttack){
			thisTrans.Translate(movement);
		}
	}
	
	/// <summary>
	/// The rush timeline is a 1.3 s Anger roar, a 1 s pause, then five RushAttack bursts 3.24 s
	/// apart (each burst lasts 1.55 s). At 18.5 s rushMode clears, and a 2.5 s Tire follows before
	/// ToIdle. Any armed bomb window is cancelled at the start.
	/// </summary>
	IEnumerator Rush(){
		rushMode=true;
		bombMode=false;
		bombTime=0;
		// Moves the boundary child to local x 5 for the whole rush; FlipCharacter leaves it there
		// while rushMode is set.
		Vector3 pos=boundryTrans.localPosition;
		pos.x=5;
		boundryTrans.localPosition=pos;
		
		thisAnim.Play("Anger");
		AudioController.Play("GoblinBossRoar");
		yield return new WaitForSeconds(1.3f);
		thisAnim.Stop("Anger");
		yield return new WaitForSeconds(1);
		StartCoroutine("RushAttack");
		yield return new WaitForSeconds(2.24f);
		yield return new WaitForSeconds(1);
		StartCoroutine("RushAttack");
		yield return new WaitForSeconds(2.24f);
		yield return new WaitForSeconds(1);
		StartCoroutine("RushAttack");
		yield return new WaitForSeconds(2.24f);
		yield return new WaitForSeconds(1);
		StartCoroutine("RushAttack");
		yield return new WaitForSeconds(2.24f);
		yield return new WaitForSeconds(1);
		StartCoroutine("RushAttack");
		yield return new WaitForSeconds(2.24f);
		// rushMode clears before Tire plays. Tire is in the busy list, so the idle timers still
		// stay frozen until ToIdle.
		rushMode=false;
		thisAnim.Stop("Hurt");
		thisAnim.Stop("HurtRush");
		thisAnim.Play("Tire");
		// The handle is kept so Dead can stop the tire sound if the boss dies while tired.
		tireSfx=AudioController.Play("GoblinBossTire");
		yield return new WaitForSeconds(2.5f);
		thisAnim.Stop("Tire");
		thisAnim.Play("ToIdle");
	}
	
	/// <summary>
	/// Three slams 0.61 s apart, each followed by a RushAttackCast 0.33 s into the clip. AttackRush
	/// is stopped before it is played again so each slam restarts the clip from its start, and
	/// clearing Hurt and HurtRush first stops a hurt reaction from masking it.
	/// </summary>
	IEnumerator RushAttack(){
		thisAnim.Stop("Hurt");
		thisAnim.Stop("HurtRush");
		thisAnim.Play("AttackRush");
		AudioController.Play("GoblinBossBreath");
		yield return new WaitForSeconds(0.33f);
		AudioController.Play("GoblinBossAttack");
		RushAttackCast();
		yield return new WaitForSeconds(0.28f);
		thisAnim.Stop("Hurt");
		thisAnim.Stop("HurtRush");
		thisAnim.Stop("AttackRush");
		thisAnim.Play("AttackRush");
		AudioController.Play("GoblinBossBreath");
		yield return new WaitForSeconds(0.33f);
		AudioController.Play("GoblinBossAttack");
		RushAttackCast();
		yield return new WaitForSeconds(0.28f);
		thisAnim.Stop("Hurt");
		thisAnim.Stop("HurtRush");
		thisAnim.Stop("AttackRush");
		thisAnim.Play("AttackRush");
		AudioController.Play("GoblinBossBreath");
		yield return new WaitForSeconds(0.33f);
		AudioController.Play("GoblinBossAttack");
		RushAttackCast();
	}
	
	/// <summary>
	/// Hits every collider in smashMask within smashRange of the animated body. Hit direction comes
	/// from which side the player is on, not from facing: a player at equal or greater x gets
	/// ProcessHpOnceL.
	/// </summary>
	void RushAttackCast(){
		AudioController.Play("SmashGround");
		cameraCtrl.Shake04();
		StartCoroutine(SmashSmoke());
		
		hitsC=Physics.OverlapSphere(thisAnimTrans.position,smashRange,smashMask.value);
		for(int i=0;i<hitsC.Length;i++){
			hitC=hitsC[i];
		
			if(targetTrans.position.x>=thisTrans.position.x){
				hitC.GetComponent<Collider>().SendMessage("ProcessHpOnceL",atk,SendMessageOptions.DontRequireReceiver);
			}else{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpOnceR",atk,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// The effect is parented to thisTrans so it rides along with the charging boss. It gets a
	/// random tilt and is despawned after 0.53 s.
	/// </summary>
	void SpawnAngerEfxR(){
		Transform efxTrans=PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,
			thisTrans.position+new Vector3(0.048f,0.065f,0.114f),Quaternion.Euler(35,0,Random.Range(-47,20)),thisTrans);
		Vector3 scale=efxTrans.localScale;
		scale.x=1;
		efxTrans.localScale=scale;
		PoolManager.Pools["PublicPool"].Despawn(efxTrans,0.53f,PoolManager.Pools["PublicPool"].group);	
		efxTrans=null;
	}
	
	/// <summary>
	/// The left-facing copy of SpawnAngerEfxR, with the offset and tilt range mirrored and x scale
	/// -1.
	/// </summary>
	void SpawnAngerEfxL(){
		Transform efxTrans=PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,
			thisTrans.position+new Vector3(-0.026f,0.065f,0.114f),Quaternion.Euler(35,0,Random.Range(-20,47)),thisTrans);
		Vector3 scale=efxTrans.localScale;
		scale.x=-1;
		efxTrans.localScale=scale;
		PoolManager.Pools["PublicPool"].Despawn(efxTrans,0.53f,PoolManager.Pools["PublicPool"].group);	
		efxTrans=null;
	}
	
	/// <summary>
	/// atkMode and its timers are cleared at once so Update neither expires nor re-arms the mode
	/// during the swing. The hit lands 0.44 s into Attack01.
	/// </summary>
	IEnumerator Attack(){
		atkMode=false;
		atkWaitTime=0;
		atkTime=0;
		
		thisAnim.Play("Attack01",PlayMode.StopAll);
		AudioController.Play("GoblinBossBreath");
		yield return new WaitForSeconds(0.44f);
		AudioController.Play("GoblinBossAttack");
		cameraCtrl.Shake02();
		
		// Facing right, a sphere of radius 0.15 starts 0.15 behind the boss and sweeps 0.6 along a
		// slightly upward direction, reaching about 0.6 in front once the radius is counted.
		if(thisAnimTrans.localScale.x>0){
			hits = Physics.SphereCastAll(thisTrans.position+new Vector3(-0.15f,0,0), 0.15f, new Vector3(1,0.1f,0), 0.6f, hitMask.value );
			
			for (var i=0;i<hits.Length;i++){
				hit=hits[i];
				
				// Colliders on layer 10 receive the cutter hit and StageAtk. Colliders on layer 24
				// are turned to face the blow, take ProcessHp and StageAtk, and play SoundFX02
				// only when they are the first entry in the hits array.
				if(hit.collider.gameObject.layer==10){
					hit.collider.SendMessage("ProcessHpCutterL",atk,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}else if(hit.collider.gameObject.layer==24){
					if(i==0){
						hit.collider.SendMessage("SoundFX02");
					}
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp",atk,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
			}
			
		}else{
			hits = Physics.SphereCastAll(thisTrans.position+new Vector3(0.15f,0,0), 0.15f, new Vector3(-1,0.1f,0), 0.6f, hitMask.value );
			
			for (var i=0;i<hits.Length;i++){
				hit=hits[i];
				
				if(hit.collider.gameObject.layer==10){
					hit.collider.SendMessage("ProcessHpCutterR",atk,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}else if(hit.collider.gameObject.layer==24){
					if(i==0){
						hit.collider.SendMessage("SoundFX02");
					}
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp",atk,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Cancels a pending melee swing so the two blows cannot both land, then drops the slam 0.46 s
	/// into Attack02. Like RushAttackCast, it picks the hit direction from the player's side.
	/// </summary>
	IEnumerator Smash(){
		
		StopCoroutine("Attack");
		smashMode=false;
		atkWaitTime=0;
		smashTime=0;
		
		thisAnim.Play("Attack02",PlayMode.StopAll);
		AudioController.Play("GoblinBossBreath");
		yield return new WaitForSeconds(0.46f);
		AudioController.Play("GoblinBossAttack");
		AudioController.Play("SmashGround");
		cameraCtrl.Shake04();
		
		StartCoroutine(SmashSmoke());
		
		hitsC=Physics.OverlapSphere(thisAnimTrans.position,smashRange,smashMask.value);
		for(int i=0;i<hitsC.Length;i++){
			hitC=hitsC[i];
			
			if(targetTrans.position.x>=thisTrans.position.x){
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL",atk,SendMessageOptions.DontRequireReceiver);
			}else{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR",atk,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Spawns two puffs 0.05 s apart. The first sits at +0.029 x when facing left and the second at
	/// +0.029 x when facing right, so they land on opposite sides. Both share one mirror roll r of
	/// 1 or 2.
	/// </summary>
	IEnumerator SmashSmoke(){
		if(thisAnimTrans.localScale.x<0){
			fallSmashSmokeInstance01=PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab,thisTrans.position+new Vector3(0.029f,-0.136f,0.051f),Quaternion.Euler(0,0,0));	
		}else{
			fallSmashSmokeInstance01=PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab,thisTrans.position+new Vector3(-0.029f,-0.136f,0.051f),Quaternion.Euler(0,0,0));	
		}
		int r=Random.Range(1,3);
		if(r==1){
			fallSmashSmokeInstance01.localScale=new Vector3(1.75f,1.75f,1.75f);
		}else{
			fallSmashSmokeInstance01.localScale=new Vector3(-1.75f,1.75f,1.75f);
		}
		
		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance01,0.6f);
		fallSmashSmokeInstance01=null;
		yield return new WaitForSeconds(0.05f);
		
		if(thisAnimTrans.localScale.x>0){
			fallSmashSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab,thisTrans.position+new Vector3(0.029f,-0.136f,0.051f),Quaternion.Euler(0,0,0));	
		}else{
			fallSmashSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab,thisTrans.position+new Vector3(-0.029f,-0.136f,0.051f),Quaternion.Euler(0,0,0));	
		}
		if(r==1){
			fallSmashSmokeInstance02.localScale=new Vector3(1.75f,1.75f,1.75f);
		}else{
			fallSmashSmokeInstance02.localScale=new Vector3(-1.75f,1.75f,1.75f);
		}
		
		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance02,0.6f);
		fallSmashSmokeInstance02=null;
	}
	
	/// <summary>
	/// Cancels any melee or smash, roars for 1.3 s, then throws 8 bombs: the first at 1.7 s, the
	/// second 0.73 s later, and the rest every 0.6 s. Flip between throws keeps aiming at the
	/// player. bombMode stays set, which keeps the idle timers frozen, until it clears at the end
	/// of the 2.5 s Tire.
	/// </summary>
	IEnumerator Bomb(){
		StopCoroutine("Attack");
		StopCoroutine("Smash");
		atkMode=false;
		smashMode=false;
		atkWaitTime=0;
		bombTime=0;
		thisAnim.Play("Anger");
		AudioController.Play("GoblinBossRoar");
		yield return new WaitForSeconds(1.3f);
		thisAnim.Stop("Anger");
		thisAnim.Play("Throw",PlayMode.StopAll);
		yield return new WaitForSeconds(0.4f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.44f);
		thisAnim.Stop("Throw");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Stop("Throw02");
		thisAnim.Play("Throw02");
		Flip();
		yield return new WaitForSeconds(0.29f);
		AudioController.Play("GoblinBossHurt");
		ThrowBomb();
		yield return new WaitForSeconds(0.31f);
		thisAnim.Play("Tire");
		tireSfx=AudioController.Play("GoblinBossTire");
		yield return new WaitForSeconds(2.5f);
		thisAnim.Stop("Tire");
		thisAnim.Play("ToIdle");
		bombMode=false;
	}
	
	/// <summary>
	/// Started by name so Smash, Bomb and Dead can stop it by the same name. The isAttack guard
	/// blocks a second swing while a busy clip plays.
	/// </summary>
	void AttackTest(){
		if(!isAttack){
			StartCoroutine("Attack");
		}
	}
	
	void SmashTest(){
		if(!isAttack){
			StartCoroutine("Smash");
		}
	}
	
	void BombTest(){
		if(!isAttack){
			StartCoroutine("Bomb");
		}
	}
	
	void SoundFX(){
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
	}
	
	/// <summary>
	/// Rolls a critical against gl.criRate, shows the matching damage text, and subtracts the
	/// possibly doubled dmg while hp is above 0. It then restarts a hurt coroutine chosen by
	/// isGround, or takes the death path, and always plays the hit sounds.
	/// </summary>
	void ProcessHp(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		cri=Random.value;
		
		if(cri<gl.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}else{
			dmg=damage;
			DamageText(dmg);
		}
		if(hp>0){
			hp-=dmg;
		}
		
		if(hp>0){
			if(isGround){
				StopCoroutine("ApplyDamage");
				// The hurt coroutines receive the original damage, not the crit-scaled dmg.
				StartCoroutine("ApplyDamage",damage);
			}
			// Stops every fall and throw variant by name before starting one, so only one hurt
			// reaction runs at a time.
			if(!isGround){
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
		// FirstDeadDo runs only on the first lethal hit. The death animation coroutine restarts on
		// every later hit that finds hp at or below zero.
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
			}
			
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
		
		SoundFX();
		
	}
	
	/// <summary>
	/// Same roll and bookkeeping as ProcessHp, but it always takes the airborne ApplyDamageFall
	/// path whatever isGround holds.
	/// </summary>
	void ProcessHpAir(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		cri=Random.value;
		
		if(cri<gl.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}else{
			dmg=damage;
			DamageText(dmg);
		}
		if(hp>0){
			hp-=dmg;
		}
		
		if(hp>0){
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
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
			}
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
		
		SoundFX();
		
	}
	
	/// <summary>
	/// Like ProcessHpAir, but it skips the gl HitIncrease restart and the hit sounds, and it starts
	/// the ThrowHit hurt and death variants.
	/// </summary>
	void ProcessHpThrowHit(int damage){
		
		cri=Random.value;
		
		if(cri<gl.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}else{
			dmg=damage;
			DamageText(dmg);
		}
		if(hp>0){
			hp-=dmg;
		}
		
		if(hp>0){
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallThrowHit",damage);
			
		}
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
			}
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDeadThrowHit",damage);
			
		}
	}
	
	/// <summary>
	/// Same sequence as ProcessHpAir.
	/// </summary>
	void ProcessHpFall(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		cri=Random.value;
		
		if(cri<gl.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}else{
			dmg=damage;
			DamageText(dmg);
		}
		if(hp>0){
			hp-=dmg;
		}
		
		if(hp>0){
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
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
			}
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
		SoundFX();
	}
	
	/// <summary>
	/// Applies a flat amount with no critical roll and plays the hurt clip directly instead of
	/// through a coroutine. SpawnBurn uses it for burn ticks, and it plays no hit sound.
	/// </summary>
	void ProcessHpAdd(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		DamageText(damage);
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
			
		}
		if(hp>0){
			hp-=damage;
		}
		
		
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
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
	/// Same flat-damage path as ProcessHpAdd, with the hit sounds added.
	/// </summary>
	void ProcessHpFreeze(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		DamageText(damage);
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
		}
		if(hp>0){
			hp-=damage;
		}
		
		
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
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
		SoundFX();
	}
	
	/// <summary>
	/// Flat damage with a direct hurt clip. On a lethal hit it runs only FirstDeadDo; Update's hp
	/// check still starts Dead on the next frame.
	/// </summary>
	void ProcessHpElectric(int damage){
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
			DamageText(damage);
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
		}
		
		if(hp>0){
			hp-=damage;
		}
		if(hp<=0){
			if(firstDead){
				FirstDeadDo();
			}
		}
	}
	
	void Electric(int damage){
		ProcessHpElectric(damage);
	}
	
	void IceHurt(int damage){
		ProcessHpFreeze(damage);
	}
	
	/// <summary>
	/// Restarts Hurt or HurtRush from their starts unless an attack clip is playing, so a hit never
	/// interrupts an attack animation. The amount does not change the reaction.
	/// </summary>
	void ApplyDamage(float damage){
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
		}
	}
	
	/// <summary>
	/// The airborne path, with the same hurt-clip restart as ApplyDamage.
	/// </summary>
	void ApplyDamageFall(float damage){
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
		}
	}
	
	void ApplyDamageFallDead(float damage){
		
	}
	
	/// <summary>
	/// Locks the fight first: it scores, messages gl, moves both the player and the boss to layer
	/// 14, clears canMove and stops every attack coroutine. It then runs about 3.7 s of explosions
	/// with random death poses, hides the boss, and brings up the score panel 7.8 s after starting.
	/// </summary>
	IEnumerator Dead(){
		
		scorePanel.bossIndex=3;
		scorePanel.TotleScore();
		gl.SendMessage("SaveStageProgress",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("Wave01Stop",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ChangeBossTarget",SendMessageOptions.DontRequireReceiver);
			
		gl.SendMessage("UIOut",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
		targetTrans.gameObject.layer=14;
		canMove=false;
		gameObject.layer=14;
	
		// These stops work only because each of these coroutines was started by its string name.
		StopCoroutine("Attack");
		StopCoroutine("Smash");
		StopCoroutine("Bomb");
		StopCoroutine("Rush");
		StopCoroutine("RushAttack");
		rushMode=false;
		// Stopping every clip empties the busy list, so nothing from the fight stays playing under
		// the death poses.
		thisAnim.Stop();
		if(tireSfx!=null){
			tireSfx.Stop();
		}
		
		StartCoroutine(PlayerFlip());
		
		Dialog52();
		gl.gameObject.SendMessage("KOBG",SendMessageOptions.DontRequireReceiver);
		StartCoroutine(BossTrophy());
		
		AudioController.Play("KO");
		
		// Seventeen explosion-and-pose pairs: three 0.3 s apart, then fourteen 0.2 s apart, with
		// screen flashes at the 4th, 7th, 11th and 14th.
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.3f);
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		gl.SendMessage("BossBarOut",SendMessageOptions.DontRequireReceiver);
		gl.ScreenFlash03();
		gl.SendMessage("ClearEnemy",SendMessageOptions.DontRequireReceiver);
		BombExp();
		gameObject.layer=14;
		
		render.enabled=false;
		shadowRender.enabled=false;
		shadowRender02.enabled=false;
		// The boundary child is sent far from the arena once the body is hidden.
		boundryTrans.position=new Vector3(100,100,100);
		
		AudioController.Play("GoblinBossDead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(1);
		gl.SendMessage("RecoverCameraTarget",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		targetTrans.SendMessage("Victory",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.5f);
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// Waits 1.5 s, then grants the trophy only if gl.usedProps is false. A missing ES2 key counts
	/// as 0, so the key is saved as 1 and the hint for 36 is shown just once.
	/// </summary>
	IEnumerator BossTrophy(){
		yield return new WaitForSeconds(1.5f);
		if(!gl.usedProps){
			int trophyValue;
			if(ES2.Exists("GoblinBossTrophy")==true){
				trophyValue=ES2.Load<int>("GoblinBossTrophy");
			}else{
				trophyValue=0;
			}
			
			if(trophyValue!=1){
				ES2.Save(1,"GoblinBossTrophy");
				gl.ShowTrophyHint(36);
			}
			
		}
	}
	
	/// <summary>
	/// The integer Random.Range(1,4) gives 1, 2 or 3, so each of the three death poses has a
	/// one-in-three chance.
	/// </summary>
	void RandomDeadAnim(){
		int r=Random.Range(1,4);
	 	if(r==1){
			thisAnim.Play("Dead01");
		}else if(r==2){
			thisAnim.Play("Dead02");
		}else{
			thisAnim.Play("Dead03");
		}
		AudioController.Play("GoblinBossHurt");
	}
	
	/// <summary>
	/// Places an explosion within ±0.2 in x and -0.2 to +0.1 in y of the boss, puts a glow above
	/// it, mirrors the explosion at random, and shakes the camera each time.
	/// </summary>
	void BombExp(){
		float randomX=thisTrans.position.x+Random.Range(-0.2f,0.2f);
		float randomY=thisTrans.position.y+Random.Range(-0.2f,0.1f);
		float randomZ=thisTrans.position.z;
		
		AudioController.Play("BombExp");
		bombExpInstance=PoolManager.Pools["GamePool"].Spawn(bombExpPrefab,
			new Vector3(randomX,randomY-0.015f,randomZ+0.09f),Quaternion.Euler(0,0,0));
		
		magicGlowInstance=PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,new Vector3(randomX,randomY+0.14f,randomZ-0.05f),
			Quaternion.Euler(35,0,0));
		
		magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
		
		// The integer Random.Range(0,2) gives 0 or 1, a 50/50 mirror.
		int r=Random.Range(0,2);
		
		Vector3 scale=bombExpInstance.localScale;
		if(r==0){
			scale.x=1;
		}else{
			scale.x=-1;
		}
		bombExpInstance.localScale=scale;
		
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		cameraCtrl.Shake04();
	}
	
	/// <summary>
	/// After 2 s, turns the player toward the boss: ScaleR when the boss is to the player's right,
	/// otherwise ScaleL.
	/// </summary>
	IEnumerator PlayerFlip(){
		yield return new WaitForSeconds(2);
		if(thisTrans.position.x>targetTrans.position.x){
			targetTrans.gameObject.SendMessage("ScaleR",SendMessageOptions.DontRequireReceiver);
		}else{
			targetTrans.gameObject.SendMessage("ScaleL",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// The hurt-clip restart used by ProcessHpThrowHit; it follows the same rules as ApplyDamage.
	/// </summary>
	void ApplyDamageFallThrowHit(int damage){
		if(!isAttack){
			if(!rushMode){
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("Hurt");
			}else{
				thisAnim.Stop("Hurt");
				thisAnim.Stop("HurtRush");
				thisAnim.Play("HurtRush");
			}
		}
		
	}
	
	/// <summary>
	/// Spawns the number 0.2 above the boss along the animated body's rotation, despawns it after
	/// 0.7 s, and restarts YieldHp to pause the trailing bar. It also spawns two hit flashes and
	/// has a 40% chance of blood.
	/// </summary>
	void DamageText(int damage){
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab,thisTrans.position+thisAnimTrans.rotation*new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance!=null){
			gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
	
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text=damage.ToString();
			textMesh.Commit();
			
			PoolManager.Pools["PublicPool"].Despawn(damageInstance,0.7f);	
		}
		
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,thisTrans.position+new Vector3(0, 0.1f, 0), Quaternion.Euler(0,0,0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,thisTrans.position+new Vector3(0, 0.1f, 0), Quaternion.Euler(0,0,0));
		
		if(flashInstance!=null){
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		}
		if(flashInstanceNew!=null){
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		}
		
		flashInstance=null;
		flashInstanceNew=null;
		
		DamageBlood();
	}
	
	/// <summary>
	/// The critical version: the text gets a Cri message and stays 2.2 s, CoolFlash goes to the
	/// animated child instead of the root, and blood is guaranteed.
	/// </summary>
	void DamageTextCri(int damage){
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab,thisTrans.position+thisAnimTrans.rotation*new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance!=null){
			damageInstance.gameObject.SendMessage("Cri",SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
	
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text=damage.ToString();
			textMesh.Commit();

			PoolManager.Pools["PublicPool"].Despawn(damageInstance,2.2f);	
		}
		
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,thisTrans.position+new Vector3(0, 0.1f, 0), Quaternion.Euler(0,0,0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,thisTrans.position+new Vector3(0, 0.1f, 0), Quaternion.Euler(0,0,0));
		
		if(flashInstance!=null){
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		}
		if(flashInstanceNew!=null){
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		}
		
		flashInstance=null;
		flashInstanceNew=null;
		
		DamageBloodCri();
	}
	
	/// <summary>
	/// Random.value above 0.6 gives a single splash about 40% of the time.
	/// </summary>
	void DamageBlood(){
		float r=Random.value;
		if(r>0.6f){
			DamageBlood01();
		}
	}
	
	/// <summary>
	/// A critical hit always bleeds: half the time one splash, otherwise three in a row through
	/// DamageBlood02.
	/// </summary>
	void DamageBloodCri(){
		float r=Random.value;
		
		if(r>0.5f){
			DamageBlood01();
		}else{
			StartCoroutine(DamageBlood02());
		}
	}
	
	/// <summary>
	/// Places a splash at a random height on the body with a random roll, mirrors it half the time,
	/// and despawns it after 0.4 s.
	/// </summary>
	void DamageBlood01(){
		bloodInstance=PoolManager.Pools["PublicPool"].Spawn(bloodPrefab,
			thisTrans.position+new Vector3(0.0f,Random.Range(0.038f,0.12f),0.0167f),Quaternion.Euler(35,0,Random.Range(130,-130)));
		if(bloodInstance!=null){
			int r=Random.Range(1,3);
		if(r==1){
			bloodInstance.localScale=new Vector3(0.58f,0.58f,0.58f);
		}else{
			bloodInstance.localScale=new Vector3(-0.58f,0.58f,0.58f);
		}
			if(bloodInstance!=null){
				PoolManager.Pools["PublicPool"].Despawn(bloodInstance,0.4f);	
			}
			bloodInstance=null;	
		}
	}
	
	/// <summary>
	/// The loop runs for i = 0, 1 and 2, giving three splashes 0.1 s apart.
	/// </summary>
	IEnumerator DamageBlood02(){
		for(int i=0;i<=2;i++){
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Runs once on the first lethal hit; clearing firstDead stops later hits from repeating it.
	/// </summary>
	void FirstDeadDo(){
		gameObject.SendMessage("DespawnLocator",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		
		firstDead=false;
		
	}
	
	/// <summary>
	/// Starting burn cancels burn02 and restarts the shared burn timer with the new duration.
	/// </summary>
	void Burn(float dur){
		burn02=false;
		burnTime=0;
		burnDur=dur;
		burn=true;
		
		modifyColor.BurnColor();
	}
	
	/// <summary>
	/// The smoke-only mirror of Burn; it cancels burn and restarts the same timer.
	/// </summary>
	void Burn02(float dur){
		burn=false;
		burnTime=0;
		burnDur=dur;
		burn02=true;
		
		modifyColor.BurnColor();
	}
	
	/// <summary>
	/// Advances the burn, fire, smoke and damage timers every movable frame and clears burn once
	/// burnTime reaches burnDur.
	/// </summary>
	void SpawnBurn(){
		if(burn){
			burnTime+=Time.deltaTime;
			fireTime+=Time.deltaTime;
			smokeTime+=Time.deltaTime;
			
			burnHurtTime+=Time.deltaTime;
			
			// Once a second, and only when gl.skill13Lv is above 2, this deals a burn tick. The
			// tick cannot bring hp to zero on its own: with burnPower 20, hp 21 drops to 1, hp 12
			// drops to 5, and hp at 5 or below takes nothing.
			if(burnHurtTime>=1&&gl.skill13Lv>2){
				burnHurtTime=0;
				if(hp>gl.burnPower){
					ProcessHpAdd(gl.burnPower);
				}else{
					if(hp>5&&hp<=gl.burnPower){
						ProcessHpAdd(hp-5);
					}
				}
			}
			
			if(burnTime>=burnDur){
				burn=false;
				burnTime=0;
				modifyColor.ColorRecover();	
			}
			
			// Fire puffs spawn within ±0.08 in x, are mirrored at random and last 0.466 s; the
			// next interval is rerolled after each one.
			if(fireTime>=fireInterval){
				smallFireInstance=PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab,
					thisTrans.position+new Vector3(Random.Range(-0.08f,0.08f),Random.Range(-0.08f,0.04f),0),Quaternion.Euler(0,0,0));
				
				if(smallFireInstance!=null){
					int r=Random.Range(0,2);
		
					Vector3 fireScale=smallFireInstance.localScale;
					if(r==0){
						fireScale.x=1;
					}else{
						fireScale.x=-1;
					}
					smallFireInstance.localScale=fireScale;
					
					
					PoolManager.Pools["PublicPool"].Despawn(smallFireInstance,0.466f);
					fireInterval=Random.Range(0.15f,0.2f);
					fireTime=0;
					
					smallFireInstance=null;	
				}
				
			}
			
			if(smokeTime>=smokeInterval){
				
				smokeInstance=PoolManager.Pools["PublicPool"].Spawn(smokePrefab,
					thisTrans.position+new Vector3(Random.Range(-0.02f,0.02f),0.05f,0.1f),Quaternion.Euler(35,0,0));
				
				if(smokeInstance!=null){
					Vector3 scale;
					scale.x=smokeInstance.localScale.x;
					float s;
					
					// The pooled instance's current x scale is shrunk to 50–80% and applied to all
					// three axes; the random flip then mirrors x only.
					s=scale.x*Random.Range(0.5f,0.8f);
					
					smokeInstance.localScale=new Vector3(s,s,s);
					
					int r=Random.Range(0,2);
		
					if(r==0){
						Vector3 flipped=smokeInstance.localScale;
						flipped.x=-smokeInstance.localScale.x;
						smokeInstance.localScale=flipped;
					}
					
					smokeInstance=null;	
				}
				
				smokeInterval=Random.Range(0.06f,0.08f);
				smokeTime=0;
			}
			
		}
	}
	
	/// <summary>
	/// Like SpawnBurn but without fire and damage ticks, and it shares the same burnTime, so it
	/// ends after burnDur.
	/// </summary>
	void SpawnBurn02(){
		if(burn02){
			burnTime+=Time.deltaTime;
			smokeTime+=Time.deltaTime;
			
			if(burnTime>=burnDur){
				burn02=false;
				burnTime=0;
				modifyColor.ColorRecover();		
			}
			

			if(smokeTime>=smokeInterval){
				
				smokeInstance=PoolManager.Pools["PublicPool"].Spawn(smokePrefab,
					thisTrans.position+new Vector3(Random.Range(-0.02f,0.02f),0.05f,0.1f),Quaternion.Euler(35,0,0));
				
				if(smokeInstance!=null){
					Vector3 scale;
					scale.x=smokeInstance.localScale.x;
					float s;
					
					s=scale.x*Random.Range(0.5f,0.8f);
					
					smokeInstance.localScale=new Vector3(s,s,s);
					
					int r=Random.Range(0,2);
		
					if(r==0){
						Vector3 flipped=smokeInstance.localScale;
						flipped.x=-smokeInstance.localScale.x;
						smokeInstance.localScale=flipped;
					}
					
				}
				
				smokeInterval=Random.Range(0.06f,0.08f);
				smokeTime=0;
			}
			
		}
	}
	
	/// <summary>
	/// Anger and JumpDown are in the busy list, so playing them also blocks movement and attacks
	/// for as long as they run.
	/// </summary>
	void Anger(){
		thisAnim.Play("Anger");
	}
	
	void JumpDown(){
		thisAnim.Play("JumpDown");
	}
	
	/// <summary>
	/// Idle is not a busy clip, so ProcessAnimation can replace it on the next movable frame.
	/// </summary>
	void Idle(){
		thisAnim.Play("Idle");
	}
	
	/// <summary>
	/// Must be started as a coroutine. It shows the boss, plays JumpDown, and after 1 s switches to
	/// Anger and sends Dialog51; canMove is set 2.46 s in, which starts the AI in Update.
	/// </summary>
	public IEnumerator ShowBoss(){
		render.enabled=true;
		shadowRender.enabled=true;
		shadowRender02.enabled=true;
		thisAnim.Play("JumpDown");
		
		yield return new WaitForSeconds(1);
		thisAnim.Play("Anger");
		
		gl.gameObject.SendMessage("Dialog51",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.46f);
		canMove=true;
	}
	
	/// <summary>
	/// Turns the AI on directly, without the ShowBoss entrance.
	/// </summary>
	void CanMove(){
		canMove=true;
	}
	
	/// <summary>
	/// Runs only when gl.canDialog is set. The bubble for message 52 spawns on the player's side of
	/// the boss (left with ZoomR, right with ZoomL) and is despawned after 3 s.
	/// </summary>
	void Dialog52(){
		if(gl.canDialog){
			if(targetTrans.position.x<thisTrans.position.x){
				dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,transform.position+new Vector3(-0.1528411f,0.1413576f,0.0595912f), Quaternion.Euler(35,0,0));
                
                dialogInstance.SendMessage("Msg",52,SendMessageOptions.DontRequireReceiver);
                dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
				PoolManager.Pools["PublicPool"].Despawn(dialogInstance,3);
                
			}else{
				dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,transform.position+new Vector3(0.1116613f,0.1413576f,0.0595912f), Quaternion.Euler(35,0,0));
                
                dialogInstance.SendMessage("Msg",52,SendMessageOptions.DontRequireReceiver);
                dialogInstance.SendMessage("ZoomL",SendMessageOptions.DontRequireReceiver);
				PoolManager.Pools["PublicPool"].Despawn(dialogInstance,3);
			}
		}
	}
	
	void Main () {
	}
	
	
	
}
