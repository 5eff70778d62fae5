/*
 * Runs a robot boss enemy. Each frame Update refreshes a two-layer health bar, walks the boss
 * toward a stand-off point beside the player, turns it to face the player, plays footstep and
 * machinery sounds from one bone's height, and counts four timers that arm attack modes. Follow
 * turns an armed mode into one of four named attack coroutines, which spawn pooled effects and
 * projectiles. While an attack, fly or landing animation plays, isAttack is set, which pauses
 * walking, facing and new attacks. Hits arrive through the ProcessHp family, which rolls a
 * critical multiplier, shows pooled damage text and lowers hp, and Update starts Dead once hp
 * reaches zero. Per-frame behaviour waits until Launch, ShowBoss or CanMove sets canMove.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RobotBossCtrl : MonoBehaviour
{
	private Transform thisTrans;
	private Transform thisAnimTrans;
	/// <summary>
	/// Bone-animation component on the "BossAnim" child. Its playing clips decide isAttack, and its
	/// localScale.x sign records which way the boss faces.
	/// </summary>
	private SmoothMoves.BoneAnimation thisAnim;
	private Transform targetTrans;
	private bool isAttack;
	private ShareAttr shareAttr;
	private GameLogic gl;
	/// <summary>
	/// Last movement vector from Follow or FollowFly, already scaled by speed and deltaTime.
	/// ProcessAnimation reads it on the next frame to pick Walk or Idle.
	/// </summary>
	private Vector3 movement;
	private Vector3 animMove;
	private bool isGround;
	private float verticalSpeed;
	/// <summary>
	/// Cleared by FirstDeadDo, so the locator despawn and the extra shake run only on the first hit
	/// that takes hp to zero or below.
	/// </summary>
	private bool firstDead = true;
	private CameraCtrl cameraCtrl;
	private ScorePanel scorePanel;
	/// <summary>
	/// Each atkNNMode is armed by Update when its timer passes its interval. It is cleared by its
	/// own attack coroutine or, for modes 1 to 3, by the two-second expiry in Update.
	/// </summary>
	private bool atk01Mode;
	private float atk01Time;
	private bool atk02Mode;
	private float atk02Time;
	private bool atk03Mode;
	private float atk03Time;
	private bool atk04Mode;
	private float atk04Time;
	/// <summary>
	/// Counts while any of modes 1 to 3 is armed but not yet fired. At 2 seconds every armed mode
	/// among them is dropped and its timer zeroed.
	/// </summary>
	private float atkWaitTime;
	private ModifyColor modifyColor;
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private SkinnedMeshRenderer render;
	public Renderer shadowRender;
	public bool canMove;
	public Transform boundryTrans;
	public float moveSpeed;
	/// <summary>
	/// Interval values set in the inspector apply to the first arming only. Update then rerolls
	/// them: 0.8 to 1.2 s for modes 1 and 2, and a whole 5 to 9 s for modes 3 and 4.
	/// </summary>
	public float atk01TimeInterval;
	public float atk02TimeInterval;
	public float atk03TimeInterval;
	public float atk04TimeInterval;
	public LayerMask hitMask;
	/// <summary>
	/// Start copies hp into maxHp, so the inspector value of hp is the starting health. oldHp lets
	/// HpBarCtrl write the bar only when hp has changed.
	/// </summary>
	public int hp;
	public int maxHp;
	public int oldHp;
	public Renderer fireRender;
	public Transform fireTrans;
	public Transform jetTrans;
	public Transform gunTrans01;
	public Transform gunTrans02;
	public Transform handTrans;
	public Animation cameraShakeAnim;
	public Transform sfxBoneTrans;
	/// <summary>
	/// Edge latches on the height of sfxBoneTrans around 67. Each sound fires once per crossing,
	/// not on every frame the bone stays past the line.
	/// </summary>
	private bool footStepTrigger = true;
	private bool sfxTrigger = true;
	private AudioController publicAudio;
	private AudioController thisAudio;
	public Transform elecTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Cleared for 0.35 s by YieldHp after each displayed hit, so the trailing bar holds at the old
	/// value briefly before easing down.
	/// </summary>
	private bool canHp02 = true;
	private Transform bombPrefab;
	private Transform bombInstance;
	private Transform gunFlashPrefab;
	private Transform gunFlashInstance;
	private Transform gunFlashInstance02;
	private RaycastHit[] hits;
	private RaycastHit hit;
	private int atk = 10;
	private Transform bulletPrefab;
	private Transform bulletInstance;
	private Transform bulletInstance02;
	private Transform robotBulletPrefab;
	private Transform robotBulletInstance;
	private Transform targetPrefab;
	private Transform targetInstance;
	/// <summary>
	/// fly makes Update call FollowFly during the airborne part of Attack04. fly02 stays true for
	/// the whole attack up to landing, which keeps FlipCharacter from turning the boss.
	/// </summary>
	private bool fly, fly02;
	private Collider[] hits02;
	private Collider hit02;
	private AudioObject flySfx;
	private Transform fallSmashSmokePrefab;
	private Transform fallSmashSmokeInstance;
	/// <summary>
	/// Critical multiplier. With damage 7 a critical hit gives (int)(7*2) = 14.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	private int dmg;
	private bool dead;
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab, flashPrefabNew;
	private Transform flashInstance, flashInstanceNew;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// burn and burn02 are exclusive: each setter clears the other. Both share burnTime, burnDur
	/// and smokeTime.
	/// </summary>
	private bool burn, burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	/// <summary>
	/// Starting delay before the first fire sprite. After each spawn SpawnBurn rerolls it to 0.15
	/// to 0.2 s.
	/// </summary>
	private float fireInterval = 0.3f;
	private float smokeTime;
	private float smokeInterval = 0.06f;
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private float burnHurtTime;
	
	/// <summary>
	/// Front bar snaps to the hp fraction. The back bar eases toward it for a trailing damage
	/// effect, and it only moves downward.
	/// </summary>
	public virtual void HpBarCtrl()
	{
		if(hp != oldHp)
		{
			// The 1.0f factor makes the division float. With hp 150 and maxHp 200 this gives 0.75,
			// where integer division would give 0.
			hpBar01.Value = (float)(hp*1.0f/maxHp);
			oldHp = hp;
		}
		// The Lerp aims 0.003 below the front bar, so the back bar crosses it and the > test then
		// stops it. At 60 fps the factor is about 0.092, so roughly 9% of the gap closes each
		// frame.
		if((hpBar02.Value > hpBar01.Value) && (canHp02))
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime*5.5f);
	}
	
	/// <summary>
	/// Holds the trailing health bar still for 0.35 s. DamageText stops and restarts it by name, so
	/// a stream of hits keeps extending the hold.
	/// </summary>
	public virtual IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	
	/// <summary>
	/// Caches scene objects by tag and by name, so the scene must contain the tagged audio, camera,
	/// logic and score objects and the four boundary objects. FindWithTag returns null when no
	/// object has the tag, and the chained GetComponent then throws.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnimTrans = transform.Find("BossAnim");
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		render = (SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(SkinnedMeshRenderer));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
	}
	
	/// <summary>
	/// Prefabs are looked up by key in the "PublicPool" and "GamePool" pools, which must already
	/// exist and contain those keys when Start runs.
	/// </summary>
	public virtual void Start()
	{
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
		deadSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		gunFlashPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["GunFlash"];
		bulletPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlyGunBullet"];
		targetPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RobotBulletTarget"];
		robotBulletPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RobotBullet"];
		fallSmashSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		bombPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Bomb"];
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		smallFirePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		// Jet fire stays hidden until the take-off phase of Attack04 turns it on.
		fireRender.enabled = false;
		// Faces the player once at start. isAttack is still false here, so the guard in
		// FlipCharacter passes.
		FlipCharacter();
		// Starting health becomes the bar's full value, so HpBarCtrl reports hp as a fraction of
		// this.
		maxHp = hp;
	}
	
	public virtual void Update()
	{
		HpBarCtrl();
		// Checked before the canMove gate, so death starts even while the boss is frozen. The dead
		// flag keeps Dead from restarting every frame.
		if(hp <= 0 && !dead)
		{
			StartCoroutine("Dead");
			dead = true;
		}
		if(canMove == true)
		{
			// Skipped during attacks so the Walk or Idle cross-fade cannot replace a playing
			// attack clip. isAttack here is the value computed near the end of the previous frame.
			if(isAttack == false)
			{
				ProcessAnimation();
			}
			// While fly02 is set the boss keeps the facing it had at take-off until Attack04 turns
			// it on landing.
			if(fly02 == false)
			{
				FlipCharacter();
			}
			if(isAttack == false)
			{
				Follow();
			}
			if(footStepTrigger == true)
			{
				// Footstep shake and sound fire when the bone drops to 67 or below after being
				// above. For heights 70, 68, 66 the step fires at 66 and re-arms once the bone
				// rises above 67.
				if(!(sfxBoneTrans.localPosition.y > 67))
				{
					cameraShakeAnim.Stop("FistStepShake");
					cameraShakeAnim.Play("FistStepShake");
					AudioController.Play("FistFootstep");
					footStepTrigger = false;
				}
			}
			else
			{
				if(sfxBoneTrans.localPosition.y > 67)
				{footStepTrigger = true;}				
			}
			if(sfxTrigger == true)
			{
				// The move sounds use the opposite edge: they fire when the bone reaches 67 or
				// more after being below.
				if(!(sfxBoneTrans.localPosition.y < 67))
				{
					AudioController.Play("FistMove");
					AudioController.Play("FistWork");
					sfxTrigger = false;
				}
			}
			else
			{
				if(sfxBoneTrans.localPosition.y < 67)
				{sfxTrigger = true;}				
			}
			// Timers advance only while nothing is armed and no attack plays, so at most one
			// arming round waits at a time.
			if(atk01Mode == false && atk02Mode == false && atk03Mode == false && atk04Mode == false && isAttack == false)
			{
				atk01Time += Time.deltaTime;
				atk02Time += Time.deltaTime;
				atk03Time += Time.deltaTime;
				atk04Time += Time.deltaTime;
			}
			// Expiry covers modes 1 to 3 only. An armed mode 4 stays armed until Attack04 runs.
			if(atk01Mode == true || atk02Mode == true || atk03Mode == true)
			{
				atkWaitTime += Time.deltaTime;
				if(atkWaitTime >= 2)
				{
					atkWaitTime = 0;
					if(atk01Mode == true)
					{
						atk01Mode = false;
						atk01Time = 0;
					}
					if(atk02Mode == true)
					{
						atk02Mode = false;
						atk02Time = 0;
					}
					if(atk03Mode == true)
					{
						atk03Mode = false;
						atk03Time = 0;
					}
				}
			}		
			// Arming zeroes the timer and rolls a new interval with the float overload of
			// Random.Range, which can return either end of 0.8 to 1.2.
			if(atk01Time >= atk01TimeInterval && isAttack == false)
			{
				atk01Mode = true;
				atk01Time = 0;
				atk01TimeInterval = Random.Range(0.8f,1.2f);
			}
			if(atk02Time >= atk01TimeInterval && isAttack == false)
			{
				atk02Mode = true;
				atk02Time = 0;
				atk02TimeInterval = Random.Range(0.8f,1.2f);
			}
			// Modes 3 and 4 can arm on the same frame; Follow then tries both.
			if(atk03Time >= atk03TimeInterval && isAttack == false)
			{
				atk03Mode = true;
				atk03Time = 0;
				// The int overload of Random.Range excludes its upper bound, so the interval is a
				// whole number of seconds from 5 to 9.
				atk03TimeInterval = Random.Range(5,10);
			}
			if(atk04Time >= atk04TimeInterval && isAttack == false)
			{
				atk04Mode = true;
				atk04Time = 0;
				atk04TimeInterval = Random.Range(5,10);
			}
			// FollowFly runs in addition to the Follow gate above, since isAttack is true while
			// "Fly" plays.
			if(fly == true)
			{
				FollowFly();
			}
			// isAttack is derived only from these five clips. "Hurt" and the death clips are not
			// in the list, so they never block walking or attacks.
			if(thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Attack02") || thisAnim.IsPlaying("Attack03") || thisAnim.IsPlaying("Fly") || thisAnim.IsPlaying("Down"))
			{
				isAttack = true;
			}
			else
			{
				isAttack = false;
			}	
			// Pins the jet fire to the jet bone every frame, one axis at a time, with z nudged by
			// 0.0029.
			Vector3 firePos = fireTrans.position;
			firePos.x = jetTrans.position.x;
			fireTrans.position = firePos;
			firePos = fireTrans.position;
			firePos.y = jetTrans.position.y;
			fireTrans.position = firePos;
			firePos = fireTrans.position;
			firePos.z = jetTrans.position.z + 0.0029f;
			fireTrans.position = firePos;
			// Burn effects and burn damage tick only while canMove is true.
			SpawnBurn();
			SpawnBurn02();
		}
	}

	/// <summary>
	/// Makes the boss visible and active and puts it on layer 9, the layer Attack04 restores on
	/// landing. Attack04 and Dead use layer 14.
	/// </summary>
	public virtual void Launch()
	{
		render.enabled = true;
		shadowRender.enabled = true;
		canMove = true;
		gameObject.layer = 9;
	}
	
	/// <summary>
	/// Facing rule: a negative anim scale means the player is to the right, and a positive scale
	/// means the player is to the left. Equal x changes nothing. The guard keeps the boss from
	/// turning mid-attack.
	/// </summary>
	public virtual void FlipCharacter()
	{		
		if(isAttack == false)
		{
			if(thisTrans.position.x < targetTrans.position.x)
			{
				if(!(thisAnimTrans.localScale.x <= 0))
				{
					Vector3 scale = thisAnimTrans.localScale;
					scale.x = -1;
					thisAnimTrans.localScale = scale;
				}
				// The boundary offset is set only if it is not already negative, so it is written
				// once per side change rather than every frame.
				if(!(boundryTrans.localPosition.x <= 0))
				{
					Vector3 boundryPos = boundryTrans.localPosition;
					boundryPos.x = -0.0931159f;
					boundryTrans.localPosition = boundryPos;
				}			
			}
			else if(thisTrans.position.x > targetTrans.position.x)
			{
				if(!(thisAnimTrans.localScale.x >= 0))
				{
					Vector3 scale = thisAnimTrans.localScale;
					scale.x = 1;
					thisAnimTrans.localScale = scale;
				}
				if(!(boundryTrans.localPosition.x >= 0))
				{
					Vector3 boundryPos = boundryTrans.localPosition;
					boundryPos.x = 0.0367863f;
					boundryTrans.localPosition = boundryPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Same facing and boundary rule as FlipCharacter but without the isAttack guard, so it turns
	/// the boss even while an attack clip plays.
	/// </summary>
	public virtual void Flip()
	{
		if(thisTrans.position.x < targetTrans.position.x)
		{
			if(!(thisAnimTrans.localScale.x <= 0))
			{
				Vector3 scale = thisAnimTrans.localScale;
				scale.x = -1;
				thisAnimTrans.localScale = scale;
			}
			if(!(boundryTrans.localPosition.x <= 0))
			{
				Vector3 boundryPos = boundryTrans.localPosition;
				boundryPos.x = -0.0931159f;
				boundryTrans.localPosition = boundryPos;
			}			
		}
		else if(thisTrans.position.x > targetTrans.position.x)
		{
			if(!(thisAnimTrans.localScale.x >= 0))
			{
				Vector3 scale = thisAnimTrans.localScale;
				scale.x = 1;
				thisAnimTrans.localScale = scale;
			}
			if(!(boundryTrans.localPosition.x >= 0))
			{
				Vector3 boundryPos = boundryTrans.localPosition;
				boundryPos.x = 0.0367863f;
				boundryTrans.localPosition = boundryPos;
			}
		}
	}
	/// <summary>
	/// Picks Walk or Idle from last frame's movement. Any nonzero movement also resets moveSpeed to
	/// 0.11, undoing the 0.35 that FollowFly sets.
	/// </summary>
	public virtual void ProcessAnimation()
	{		
		if((movement.x != 0 || movement.z != 0))
		{
			thisAnim.CrossFade("Walk", 0.1f);
			moveSpeed = 0.11f;
		}
		else if(movement.x == 0 && movement.z == 0)
		{
			thisAnim.CrossFade("Idle", 0.1f);
		}
		// Walk playback direction: moving the way the boss faces plays Walk forward (speed 1), and
		// moving away plays it backward (speed -1). Zero x movement leaves the last speed in
		// place.
		if(!(thisAnimTrans.localScale.x <= 0))
		{
			if(!(movement.x >= 0))
			{thisAnim["Walk"].speed = 1;}
			if(!(movement.x <= 0))
			{thisAnim["Walk"].speed = -1;}
		}
		if(!(thisAnimTrans.localScale.x >= 0))
		{
			if(!(movement.x >= 0))
			{thisAnim["Walk"].speed = -1;}
			if(!(movement.x <= 0))
			{thisAnim["Walk"].speed = 1;}
		}
	}
	/// <summary>
	/// Walks toward a point 0.27 beside the player on the boss's current side and stops when the
	/// horizontal gap is 0.1 to 0.28 and the z gap is within 0.02. Attack modes fire from here.
	/// </summary>
	public virtual void Follow()
	{
		// A boss too close also moves. With the boss at 0.55 and the player at 0.5, x becomes
		// -0.05 + 0.27 = 0.22, so it backs off. With the boss at 1.0, x is -0.5 + 0.27 = -0.23 and
		// it closes in.
		if((Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.28f) || (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.1f) || (Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.02f))
		{
			if(thisTrans.position.x > targetTrans.position.x)
			{movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x + 0.27f,0,targetTrans.position.z - thisTrans.position.z);}
			else if(thisTrans.position.x < targetTrans.position.x)
			{movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x - 0.27f,0,targetTrans.position.z - thisTrans.position.z);}
		}
		else
		{movement = new Vector3(0,0,0);}
		// Modes 1 and 2 need a horizontal gap of at most 0.42 and a z gap under 0.02. Modes 3 and
		// 4 fire at any distance. All four need the player on layer 10. With equal x neither side
		// branch runs, so no attack starts that frame.
		if(thisTrans.position.x > targetTrans.position.x)
		{
			if(!(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.42f))
			{
				if(!(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) >= 0.02f))
				{
					if(atk01Mode == true && targetTrans.gameObject.layer == 10)
					{
						Attack01Test();
					}
					if(atk02Mode == true && targetTrans.gameObject.layer == 10)
					{
						Attack02Test();
					}
				}
			}
			if(atk03Mode == true && targetTrans.gameObject.layer == 10)
			{
				Attack03Test();
			}
			if(atk04Mode == true && targetTrans.gameObject.layer == 10)
			{
				Attack04Test();
			}
		}
		else if(thisTrans.position.x < targetTrans.position.x)
		{
			if(!(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.42f))
			{
				if(!(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) >= 0.02f))
				{
					if(atk01Mode == true && targetTrans.gameObject.layer == 10)
					{
						Attack01Test();
					}
					if(atk02Mode == true && targetTrans.gameObject.layer == 10)
					{
						Attack02Test();
					}
				}
			}
			if(atk03Mode == true && targetTrans.gameObject.layer == 10)
			{
				Attack03Test();
			}
			if(atk04Mode == true && targetTrans.gameObject.layer == 10)
			{
				Attack04Test();
			}
		}
		// Normalizing makes speed independent of distance. With moveSpeed 0.11 the boss covers
		// 0.11 units per second whatever the gap. If no branch above set movement, last frame's
		// vector is normalized again.
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x*moveSpeed;
		movement.z = movement.z*moveSpeed;
		movement *= Time.deltaTime;
		if(isAttack == false)
		{
			thisTrans.Translate(movement);
		}
	}
	
	/// <summary>
	/// Flying chase aims at the player's exact x and z with no stand-off, at 0.35 units per second.
	/// Runs each frame while fly is true.
	/// </summary>
	public virtual void FollowFly()
	{
		if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0 || (Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.02f))
		{
			if(thisTrans.position.x > targetTrans.position.x)
			{movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x, 0, targetTrans.position.z - thisTrans.position.z);}
			else
			{
				if(thisTrans.position.x < targetTrans.position.x)
				{movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x,0, targetTrans.position.z - thisTrans.position.z);}
			}
		}
		// The new speed persists after landing until ProcessAnimation sees walking and resets it
		// to 0.11.
		moveSpeed = 0.35f;
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x*moveSpeed;
		movement.z = movement.z*moveSpeed;
		movement *= Time.deltaTime;
		thisTrans.Translate(movement);		
	}
	
	/// <summary>
	/// Ground blast: after 0.91 s five explosions walk outward along the facing side, 0.15 s apart,
	/// at 0.18, 0.28, 0.38, 0.48 and 0.58 from the boss. The whole coroutine lasts about 2.07 s.
	/// </summary>
	public virtual IEnumerator Attack01()
	{
		// Mode and timers are cleared first so Update does not re-arm Attack01 while it plays.
		atk01Mode = false;
		atkWaitTime = 0;
		atk01Time = 0;
		thisAnim.Play("Attack01", PlayMode.StopAll);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(0.42f);
		AudioController.Play("BossSteam");
		AudioController.Play("BossVoice");
		yield return new WaitForSeconds(0.49f);
		cameraCtrl.Shake02();
		// Negative anim scale means the boss faces a player to its right, so the blast line runs
		// toward +x. The else branch mirrors it toward -x, and a zero scale also lands there.
		if(thisAnimTrans.localScale.x < 0)
		{
			gunFlashInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(gunFlashPrefab, handTrans.position + new Vector3(0,0,-0.03f), Quaternion.Euler(0,0,0));
			Vector3 flashScale = gunFlashInstance.localScale;
			flashScale.x = -1;
			gunFlashInstance.localScale = flashScale;
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(gunFlashInstance, 0.415f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x + 0.18f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x + 0.18f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			// The pool may return null, so the glow is tinted only when it spawned.
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			// Each explosion sprite is mirrored at random (0 or 1 from the int range) so repeated
			// blasts look different.
			int rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			// Explosions despawn after 1/0.9, about 1.11 s.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x + 0.28f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x + 0.28f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x + 0.38f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x + 0.38f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x + 0.48f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x + 0.48f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x + 0.58f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x + 0.58f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
		}
		else
		{
			gunFlashInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(gunFlashPrefab, handTrans.position + new Vector3(0,0,-0.03f), Quaternion.Euler(0,0,0));
			Vector3 flashScale = gunFlashInstance.localScale;
			flashScale.x = 1;
			gunFlashInstance.localScale = flashScale;
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(gunFlashInstance, 0.415f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x - 0.18f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x - 0.18f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			int rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x - 0.28f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x - 0.28f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x - 0.38f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x - 0.38f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x - 0.48f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x - 0.48f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
			yield return new WaitForSeconds(0.15f);
			AudioController.Play("BombExp");
			bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTrans.position.x - 0.58f,thisTrans.position.y - 0.015f,thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x - 0.58f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35, 0,0));
			if(magicGlowInstance != null)
			{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
			rand = Random.Range(0,2);
			if(rand == 0)
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}
			else
			{
				Vector3 scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
		}
		yield return new WaitForSeconds(0.56f);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}
	
	/// <summary>
	/// Cancels a running Attack01, started by name, so the two sequences never overlap. Gunfire
	/// starts 0.93 s in, and the coroutine ends 1.6 s later with sounds.
	/// </summary>
	public virtual IEnumerator Attack02()
	{
		StopCoroutine("Attack01");
		atk02Mode = false;
		atkWaitTime = 0;
		atk02Time = 0;
		thisAnim.Play("Attack02", PlayMode.StopAll);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(0.42f);
		AudioController.Play("BossSteam");
		AudioController.Play("BossVoice");
		yield return new WaitForSeconds(0.51f);
		cameraCtrl.Shake04();
		// Bullet is started from an IEnumerator rather than by name, so StopCoroutine("Bullet")
		// would not stop it, and Dead does not stop it either.
		StartCoroutine(Bullet());
		yield return new WaitForSeconds(1.6f);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}
	
	/// <summary>
	/// Fires eleven shots 0.1 s apart, alternating gunTrans01 and gunTrans02: six from the first
	/// gun and five from the second, over 1.0 s. Each bullet gets a BossModeTrue message.
	/// </summary>
	public virtual IEnumerator Bullet()
	{
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans02.position, Quaternion.Euler(0,0,0));
		bulletInstance02.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans02.position, Quaternion.Euler(0,0,0));
		bulletInstance02.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans02.position, Quaternion.Euler(0,0,0));
		bulletInstance02.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans02.position, Quaternion.Euler(0,0,0));
		bulletInstance02.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans02.position, Quaternion.Euler(0,0,0));
		bulletInstance02.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
		yield return new WaitForSeconds(0.1f);
		bulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bulletPrefab, gunTrans01.position, Quaternion.Euler(0,0,0));
		bulletInstance.gameObject.SendMessage("BossModeTrue", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("LaserBullet");
	}
	
	/// <summary>
	/// Starts the RobotBullet volley 0.89 s in and finishes 2.31 s later. The volley lasts 4.96 s,
	/// so it keeps firing about 2.65 s after Attack03 ends.
	/// </summary>
	public virtual IEnumerator Attack03()
	{
		atk03Mode = false;
		atkWaitTime = 0;
		atk03Time = 0;
		thisAnim.Play("Attack03", PlayMode.StopAll);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(0.42f);
		AudioController.Play("BossSteam");
		AudioController.Play("BossVoice");
		yield return new WaitForSeconds(0.47f);
		// Started by name so Dead can stop the volley with StopCoroutine("RobotBullet").
		StartCoroutine("RobotBullet");
		yield return new WaitForSeconds(2.31f);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}
	
	/// <summary>
	/// Ten upward shots alternate between the two guns 0.22 s apart. After a 1.0 s pause, ten
	/// downward shots land on the player, also 0.22 s apart. Total 4.96 s.
	/// </summary>
	public virtual IEnumerator RobotBullet()
	{
		RobotBulletUp01();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp02();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp01();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp02();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp01();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp02();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp01();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp02();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp01();
		yield return new WaitForSeconds(0.22f);
		RobotBulletUp02();
		yield return new WaitForSeconds(1.0f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
		yield return new WaitForSeconds(0.22f);
		RobotBulletDown();
	}
	
	/// <summary>
	/// Spawns one projectile at the first gun and switches it to upward flight with the UpMode
	/// message.
	/// </summary>
	public virtual void RobotBulletUp01()
	{
		robotBulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(robotBulletPrefab, gunTrans01.position, Quaternion.identity);
		robotBulletInstance.gameObject.SendMessage("UpMode", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("BossBullet");
	}
	
	public virtual void RobotBulletUp02()
	{
		robotBulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(robotBulletPrefab, gunTrans02.position, Quaternion.identity);
		robotBulletInstance.gameObject.SendMessage("UpMode", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("BossBullet");
	}
	
	/// <summary>
	/// Reads the player's position at the moment of each shot, so a moving player can step out of
	/// later strikes. A flat marker at a fixed height shows the spot for 0.5 s, and the bullet
	/// starts at y = 1 above the same spot.
	/// </summary>
	public virtual void RobotBulletDown()
	{
		float targetX = targetTrans.position.x;
		targetInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetX,0.1981766f,targetTrans.position.z), Quaternion.Euler(90, 0,0));
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(targetInstance, 0.5f);
		robotBulletInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(robotBulletPrefab, new Vector3(targetX,1,targetTrans.position.z), Quaternion.identity);
		robotBulletInstance.gameObject.SendMessage("DownMode", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Fly and slam. Cancels attacks 1 and 2, takes off after 0.82 s, chases the player in the air
	/// for 3.0 s, then lands and hits everything in a 0.25 radius. About 6.19 s in all.
	/// </summary>
	public virtual IEnumerator Attack04()
	{
		atk04Time = 0;
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		atk01Mode = false;
		atk02Mode = false;
		atkWaitTime = 0;
		// fly02 freezes facing. The boundary object is parked far away at world x = -100, and the
		// boss moves to layer 14 until landing.
		fly02 = true;
		thisAnim.Play("Fly", PlayMode.StopAll);
		Vector3 boundryPos = boundryTrans.position;
		boundryPos.x = -100;
		boundryTrans.position = boundryPos;
		gameObject.layer = 14;
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(0.44f);
		AudioController.Play("BossSteam");
		AudioController.Play("BossVoice");
		yield return new WaitForSeconds(0.38f);
		// Jet fire shows only during the 1.39 s before the air chase. The returned fly sound is
		// kept so it can be stopped on landing.
		fireRender.enabled = true;
		AudioController.Play("BossFlyStart");
		flySfx = AudioController.Play("BossFly");
		yield return new WaitForSeconds(1.39f);
		fireRender.enabled = false;
		fly = true;
		yield return new WaitForSeconds(3.0f);
		fly = false;
		yield return new WaitForSeconds(0.2f);
		// The landing clip starts, and the boss turns toward the player here because fly02 still
		// blocks FlipCharacter.
		thisAnim.Play("Down", PlayMode.StopAll);
		if(thisTrans.position.x < targetTrans.position.x)
		{
			if(!(thisAnimTrans.localScale.x <= 0))
			{
				Vector3 scale = thisAnimTrans.localScale;
				scale.x = -1;
				thisAnimTrans.localScale = scale;
			}
		}
		else
		{
			if(thisTrans.position.x > targetTrans.position.x)
			{
				if(!(thisAnimTrans.localScale.x >= 0))
				{
					Vector3 scale = thisAnimTrans.localScale;
					scale.x = 1;
					thisAnimTrans.localScale = scale;
				}
			}
		}
		// Mode 4 is cleared only here, so the Update timers stay frozen for the whole attack.
		atk04Mode = false;
		
		if(flySfx != null)
		{
			flySfx.Stop();
		}
		yield return new WaitForSeconds(0.2f);
		fly02 = false;
		gameObject.layer = 9;
		cameraCtrl.Shake04();
		AudioController.Play("FallGround");
		AudioController.Play("FallGround2");
		// Every collider on hitMask inside the sphere gets the cutter message with 10. The L or R
		// variant is chosen by the player's side of the boss, with equal x counting as L.
		hits02 = Physics.OverlapSphere(thisTrans.position + new Vector3(0,0,0), 0.25f, hitMask.value);
		for (int i = 0; i < hits02.Length; i ++)
		{
			hit02 = hits02[i];
			if(targetTrans.position.x >= thisTrans.position.x)
			{hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterL", 10, SendMessageOptions.DontRequireReceiver);}
			else
			{hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterR", 10, SendMessageOptions.DontRequireReceiver);}
		}
		if(thisTrans.position.x < targetTrans.position.x)
		{
			// The boundary offset goes back to the side value only if it does not hold that value yet.
			// With equal x neither branch runs.
			if(boundryTrans.localPosition.x != -0.0931159f)
			{
				Vector3 boundryLocal = boundryTrans.localPosition;
				boundryLocal.x = -0.0931159f;
				boundryTrans.localPosition = boundryLocal;
			}			
		}
		else
		{
			if(thisTrans.position.x > targetTrans.position.x)
			{
				if(boundryTrans.localPosition.x != 0.0367863f)
				{
					Vector3 boundryLocal = boundryTrans.localPosition;
					boundryLocal.x = 0.0367863f;
					boundryTrans.localPosition = boundryLocal;
				}
			}
		}
		// Int range 1 to 2. Both smoke puffs use the same side.
		int whichSide=Random.Range(1,3);
		if(whichSide == 1)
		{FallSmashSmokeR();}
		else
		{FallSmashSmokeL();}
		yield return new WaitForSeconds(0.10f);
		if(whichSide == 1)
		{FallSmashSmokeR();}
		else
		{FallSmashSmokeL();}
		yield return new WaitForSeconds(0.48f);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}
	/// <summary>
	/// Spawns landing smoke at normal facing, scaled to 1.4 and despawned after 0.6 s.
	/// FallSmashSmokeL is the same with x mirrored.
	/// </summary>
	public virtual void FallSmashSmokeR()
	{
		fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0,-0.003f,0), Quaternion.Euler(0,0,0));
		fallSmashSmokeInstance.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
		fallSmashSmokeInstance = null;
	}
	
	public virtual void FallSmashSmokeL()
	{
		fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0,-0.003f,0), Quaternion.Euler(0,0,0));
		fallSmashSmokeInstance.localScale = new Vector3(-1.4f, 1.4f, 1.4f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance, 0.6f);
		fallSmashSmokeInstance = null;
	}
	
	/// <summary>
	/// Each AttackNNTest starts its coroutine by name only when no attack clip plays. Using names
	/// lets Attack02, Attack04 and Dead stop them with StopCoroutine.
	/// </summary>
	public virtual void Attack01Test()
	{
		if(isAttack == false)
		{StartCoroutine("Attack01");}
	}
	
	public virtual void Attack02Test()
	{
		if(isAttack == false)
		{StartCoroutine("Attack02");}
	}
	
	public virtual void Attack03Test()
	{
		if(isAttack == false)
		{StartCoroutine("Attack03");}
	}
	
	public virtual void Attack04Test()
	{
		if(isAttack == false)
		{StartCoroutine("Attack04");}
	}
	
	/// <summary>
	/// Random.value lies in 0 to 1, so about 40% of hits play HitGround and the rest play Hit.
	/// About 10% also play the boss voice.
	/// </summary>
	public virtual void SoundFX()
	{
		float hitRand = Random.value;
		if(hitRand >= 0.6f)
		{AudioController.Play("HitGround");}
		else
		{AudioController.Play("Hit");}
		AudioController.Play("HitFresh");
		AudioController.Play("HitMetal");
		float voiceRand = Random.value;
		if(voiceRand >= 0.9f)
		{AudioController.Play("BossVoice");}
	}
	
	/// <summary>
	/// Ground hit entry. Restarts the hit counter coroutine on gl, rolls a critical against
	/// gl.criRate, shows the text, and subtracts only while hp is still above zero. The killing hit
	/// can push hp negative: hp 5 and dmg 14 leave -9.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if(cri < gl.criRate)
		{
			// Critical damage is displayed and subtracted, but the reaction coroutines below
			// receive the unscaled damage argument.
			dmg = (int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		if(hp > 0)
		{hp -= dmg;}
		if(hp > 0)
		{
			// isGround picks a plain hurt reaction or an air-fall reaction. Before the air
			// reaction, every pending fall and throw reaction is stopped by name.
			if(isGround == true)
			{
				StopCoroutine("ApplyDamage");
				StartCoroutine("ApplyDamage", damage);
			}
			if(isGround == false)
			{
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFall", damage);
			}
		}
		// Runs on every hit at zero hp or below, including hits after death. firstDead keeps
		// FirstDeadDo to once.
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// Same as ProcessHp except the live reaction is always the air-fall one, whatever isGround
	/// holds.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		if(hp > 0)
		{hp -= dmg;}
		if(hp > 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFall", damage);
		}
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
		SoundFX();
	}
		
	/// <summary>
	/// Throw-impact entry. It does not touch gl's hit counter or play SoundFX, and it uses the
	/// throw-hit reaction names.
	/// </summary>
	public virtual void ProcessHpThrowHit(int damage)
	{
		cri = Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		if(hp > 0)
		{hp -= dmg;}
		if(hp > 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallThrowHit", damage);
		}
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDeadThrowHit", damage);
		}
	}
	
	/// <summary>
	/// Fall-damage entry. It behaves the same as ProcessHpAir.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		if(hp > 0)
		{hp -= dmg;}
		if(hp > 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFall", damage);
		}
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// No critical roll: the raw damage is shown and subtracted. SpawnBurn uses it for burn ticks,
	/// and it also stops AllowAtk on death. It plays no hit sounds.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if(hp > 0)
		{hp -= damage;}
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}
	
	/// <summary>
	/// Ice entry. It behaves like ProcessHpAdd but also plays SoundFX.
	/// </summary>
	public virtual void ProcessHpFreeze(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if(hp > 0)
		{hp -= damage;}
		if(hp <= 0)
		{
			if(firstDead == true)
			{FirstDeadDo();}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// Electric entry. It starts no death reaction coroutine; death is left to Update starting
	/// Dead.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if(hp > 0)
		{hp -= damage;}
		if(hp <= 0 && firstDead == true)
		{FirstDeadDo();}
	}
	
	/// <summary>
	/// Message-style entry point that forwards to ProcessHpElectric. IceHurt does the same for
	/// ProcessHpFreeze.
	/// </summary>
	public virtual void Electric(int damage)
	{
		ProcessHpElectric(damage);
	}
	
	public virtual void IceHurt(int damage)
	{
		ProcessHpFreeze(damage);
	}
	
	/// <summary>
	/// Restarts the Hurt clip unless an attack clip plays. Hurt is not in the isAttack list, so it
	/// never blocks movement.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}
	
	public virtual void ApplyDamageFall(float damage)
	{
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}
	
	public virtual void ApplyDamageFallDead(float damage)
	{
		
	}
	
	/// <summary>
	/// Death sequence. Both boss and player move to layer 14, canMove stops Update's behaviour, and
	/// the named attack coroutines are cancelled. Then come about 3.7 s of explosions, the crash,
	/// three more blasts, and the player auto-move message at about 6.8 s.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		gameObject.layer = 14;
		gl.gameObject.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("CtrlRoomEnemyDead", SendMessageOptions.DontRequireReceiver);
		// bossIndex is set before TotleScore runs.
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();
		gl.SendMessage("ChangeBossTarget", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		targetTrans.gameObject.layer = 14;
		canMove = false;
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("RobotBullet");
		StopCoroutine("Attack04");
		fireRender.enabled = false;
		thisAnim.Stop();
		// PlayerFlip and BossTrophy are started from IEnumerators, so they cannot be stopped by
		// name.
		StartCoroutine(PlayerFlip());
		gl.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KO");
		StartCoroutine(BossTrophy());
		BombExp();
		RandomDeadAnim();
		AudioController.Play("BossVoice");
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
		AudioController.Play("BossVoice");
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
		AudioController.Play("BossVoice");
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
		AudioController.Play("BossVoice");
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
		AudioController.Play("BossVoice");
		gl.DeadFlash();
		gl.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ClearEnemy", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("Wave0False", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("BossCrash");
		BombExp();
		gameObject.layer = 14;
		render.enabled = false;
		shadowRender.enabled = false;
		// The boundary object is moved far away, and the boss is hidden but stays in the scene.
		boundryTrans.position = new Vector3(100,100,100);
		// The electric pickup is placed only while gl.getSkillIndex is below 3. It is set under
		// the boss, then clamped 0.01 inside each boundary. With the boss at x = 5.0 and the right
		// boundary at 4.8, it lands at 4.79.
		if(gl.getSkillIndex < 3)
		{
			gl.SendMessage("CanGetElec", SendMessageOptions.DontRequireReceiver);
			Vector3 elecPos = elecTrans.position;
			elecPos.x = thisTrans.position.x;
			elecTrans.position = elecPos;
			elecPos = elecTrans.position;
			elecPos.z = thisTrans.position.z;
			elecTrans.position = elecPos;
			if(elecTrans.position.x <= boundryLeft.position.x)
			{
				elecPos = elecTrans.position;
				elecPos.x = boundryLeft.position.x + 0.01f;
				elecTrans.position = elecPos;
			}
			if(elecTrans.position.x >= boundryRight.position.x)
			{
				elecPos = elecTrans.position;
				elecPos.x = boundryRight.position.x - 0.01f;
				elecTrans.position = elecPos;
			}
			if(elecTrans.position.z >= boundryUp.position.z)
			{
				elecPos = elecTrans.position;
				elecPos.z = boundryUp.position.z - 0.01f;
				elecTrans.position = elecPos;
			}
			if(elecTrans.position.z <= boundryDown.position.z)
			{
				elecPos = elecTrans.position;
				elecPos.z = boundryDown.position.z + 0.01f;
				elecTrans.position = elecPos;
			}
		}
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds(2.5f);
		gl.SendMessage("PlayerAutoMoveElec", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Waits 1.5 s and then, only if gl.usedProps is false, stores 1 under the "RobotBossTrophy"
	/// key and shows hint 39. A key that already holds 1 shows nothing again.
	/// </summary>
	public virtual IEnumerator BossTrophy()
	{
		yield return new WaitForSeconds(1.5f);
		if(!gl.usedProps)
		{
			int trophy;
			if(ES2.Exists("RobotBossTrophy"))
			{trophy = ES2.Load<int>("RobotBossTrophy");}
			else
			{trophy = 0;}
			if(trophy != 1)
			{
				ES2.Save<int>(1,"RobotBossTrophy");
				gl.ShowTrophyHint(39);
			}
		}
	}
	
	/// <summary>
	/// The int range 1 to 3 picks one of three death clips with equal chance.
	/// </summary>
	public virtual void RandomDeadAnim()
	{
		int animIndex = Random.Range(1,4);
		if(animIndex == 1)
		{thisAnim.Play("Dead01");}
		else if(animIndex == 2)
		{thisAnim.Play("Dead02");}
		else
		{thisAnim.Play("Dead03");}
	}
	
	/// <summary>
	/// One random explosion near the boss: x offset -0.2 to 0.2 and y offset -0.2 to 0.1. Each call
	/// also forces the player onto layer 14 and shakes the camera.
	/// </summary>
	public virtual void BombExp()
	{
		if(targetTrans.gameObject.layer != 14)
		{targetTrans.gameObject.layer = 14;}
		float posX = thisTrans.position.x + Random.Range(-0.2f,0.2f);
		float posY = thisTrans.position.y + Random.Range(-0.2f, 0.1f);
		float posZ = thisTrans.position.z;
		AudioController.Play("BombExp");
		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(posX,posY- 0.015f,posZ+0.09f), Quaternion.Euler(0,0,0));
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(posX,posY + 0.14f,posZ - 0.05f), Quaternion.Euler(35, 0,0));
		if(magicGlowInstance != null)
		{magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);}
		int rand=Random.Range(0,2);
		if(rand == 0)
		{
			Vector3 scale = bombExpInstance.localScale;
			scale.x = 1;
			bombExpInstance.localScale = scale;
		}
		else
		{
			Vector3 scale = bombExpInstance.localScale;
			scale.x = -1;
			bombExpInstance.localScale = scale;
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, (float)(1/0.9f));
		cameraCtrl.Shake04();
	}
	
	/// <summary>
	/// After 2 s the player is turned to face the boss: ScaleR when the boss is to the right,
	/// ScaleL otherwise, including equal x.
	/// </summary>
	public virtual IEnumerator PlayerFlip()
	{
		yield return new WaitForSeconds(2);
		if(thisTrans.position.x > targetTrans.position.x)
		{targetTrans.gameObject.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);}
		else
		{targetTrans.gameObject.SendMessage("ScaleL", SendMessageOptions.DontRequireReceiver);}
	}
	
	/// <summary>
	/// Plays the same Hurt restart as ApplyDamage for throw impacts.
	/// </summary>
	public virtual void ApplyDamageFallThrowHit(int damage)
	{
		if(isAttack == false)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}
	
	/// <summary>
	/// Floating damage number 0.2 above the boss, rotated with the anim child, despawned after 0.7
	/// s. It also restarts the health-bar hold and spawns two short hit flashes. CoolFlash goes to
	/// this object.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation*new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0,0.1f,0), Quaternion.Euler(0, 0,0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0,0.1f,0), Quaternion.Euler(0, 0,0));
		if(flashInstance != null)
		{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);}
		if(flashInstanceNew != null)
		{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);}
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// Critical variant. The text gets a Cri message and stays 2.2 s, and CoolFlash goes to the
	/// anim child rather than this object.
	/// </summary>
	public virtual void DamageTextCri(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation*new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
			damageInstance = null;
		}
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0,0.1f,0), Quaternion.Euler(0, 0,0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0,0.1f,0), Quaternion.Euler(0, 0,0));
		if(flashInstance != null)
		{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);}
		if(flashInstanceNew != null)
		{PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);}
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// One-time reaction to reaching zero hp. It clears firstDead so later hits skip it.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		firstDead = false;
	}
	
	/// <summary>
	/// Calling again restarts the full duration: Burn(3) received 2 s into an earlier Burn(3) burns
	/// 3 more seconds. burnHurtTime is not reset, so the next damage tick keeps its old phase.
	/// </summary>
	public virtual void Burn(float dur)
	{
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		modifyColor.BurnColor();
	}
	
	public virtual void Burn02(float dur)
	{
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor();
	}
	
	public virtual void SpawnBurn()
	{
		if(burn)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			// Burn damage applies once per second only when gl.skill13Lv is above 2. With
			// burnPower 20, hp 12 takes 7 and stops at 5, and hp of 5 or less takes nothing. Hp
			// above burnPower takes the full 20, so hp 21 drops to 1.
			if(burnHurtTime >= 1 && gl.skill13Lv > 2)
			{
				burnHurtTime = 0;
				if(hp > gl.burnPower)
				{ProcessHpAdd(gl.burnPower);}
				else if(hp > 5 && hp <= gl.burnPower)
				{ProcessHpAdd(hp - 5);}
			}
			if(burnTime >= burnDur)
			{
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			// The fire interval and timer reset only when a sprite spawned, so a null spawn
			// retries on the next frame.
			if(fireTime >= fireInterval)
			{
				smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTrans.position + new Vector3(Random.Range(-0.08f, 0.08f), Random.Range(-0.08f, 0.04f), 0), Quaternion.Euler(0,0,0));
				if(smallFireInstance != null)
				{
					int side = Random.Range(0,2);
					if(side == 0)
					{
						Vector3 scale = smallFireInstance.localScale;
						scale.x = 1;
						smallFireInstance.localScale = scale;
					}
					else
					{
						Vector3 scale = smallFireInstance.localScale;
						scale.x = -1;
						smallFireInstance.localScale = scale;
					}
					PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					fireInterval = Random.Range(0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
			if(smokeTime >= smokeInterval)
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0,0));
				if(smokeInstance != null)
				{
					// Smoke is shrunk to 50 to 80% of the spawned instance's scale and mirrored
					// about half the time.
					float baseScale = smokeInstance.localScale.x;
					float newScale = baseScale*Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(newScale, newScale, newScale);
					int side = Random.Range(0,2);
					if(side == 0)
					{
						float flippedX = -smokeInstance.localScale.x;
						Vector3 scale = smokeInstance.localScale;
						scale.x = flippedX;
						smokeInstance.localScale = scale;
					}
					smokeInstance = null;
				}
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Lighter burn: it spawns smoke only, with no fire sprites and no damage, and ends on the same
	/// shared duration.
	/// </summary>
	public virtual void SpawnBurn02()
	{
		if(burn02)
		{
			burnTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			if(burnTime >= burnDur)
			{
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			if(smokeTime >= smokeInterval)
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0,0));
				if(smokeInstance != null)
				{
					float baseScale = smokeInstance.localScale.x;
					float newScale = baseScale*Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(newScale, newScale, newScale);
					int side = Random.Range(0,2);
					if(side == 0)
					{
						float flippedX = -smokeInstance.localScale.x;
						Vector3 scale = smokeInstance.localScale;
						scale.x = flippedX;
						smokeInstance.localScale = scale;
					}
					smokeInstance = null;
				}
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	public virtual void Anger()
	{
		thisAnim.Play("Anger");
	}
	
	public virtual void JumpDown()
	{
		thisAnim.Play("JumpDown");
	}
	
	public virtual void Idle()
	{
		thisAnim.Play("Idle");
	}
	
	/// <summary>
	/// Entrance: shows the boss, plays JumpDown, then Anger after 1.0 s, and enables movement 2.46
	/// s in. Unlike Launch it leaves the layer unchanged.
	/// </summary>
	public virtual IEnumerator ShowBoss()
	{
		render.enabled = true;
		shadowRender.enabled = true;
		thisAnim.Play("JumpDown");
		yield return new WaitForSeconds(1.0f);
		thisAnim.Play("Anger");
		yield return new WaitForSeconds(1.46f);
		canMove = true;
	}
	
	/// <summary>
	/// Enables movement only. Renderers and layer are left as they are.
	/// </summary>
	public virtual void CanMove()
	{
		canMove = true;
	}
}
