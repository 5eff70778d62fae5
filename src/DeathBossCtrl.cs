/*
 * Drives a boss enemy that chases the player, picks among melee, sickle-throw, ground-marker magic
 * and minion-summon attacks on timers, takes several kinds of damage and plays a long scripted
 * death. Update is the hub: it refreshes the health bars, starts Dead once hp reaches zero,
 * advances the mode timers, lets Follow move the boss and call the matching *Test method when the
 * player is in range, then recomputes isAttack from the playing animation. Each attack coroutine
 * holds attacking true while it runs, so the *Test guards refuse overlapping attacks. The body
 * stays hidden until ShowBoss, and the AI idles until canMove is set.
 */
using System.Collections;
using UnityEngine;
using SmoothMoves;
using PathologicalGames;

[System.Serializable]
public class DeathBossCtrl : MonoBehaviour
{
	private Transform thisTrans;
	private Transform thisAnimTrans;
	private BoneAnimation thisAnim;
	private Transform targetTrans;
	
	/// <summary>
	/// True while any attack, magic, death or change animation is playing; Update recomputes it at
	/// the end of every frame, so the movement and attack checks see last frame's value.
	/// </summary>
	private bool isAttack;
	public bool canMove;
	private ShareAttr shareAttr;
	
	private GameLogic gl;
	
	private Vector3 movement;
	
	private Vector3 animMove;
	private bool isGround;
	
	private CameraCtrl cameraCtrl;
	private ScorePanel scorePanel;
	
	public Transform boundryTrans;
	
	public float moveSpeed;
	
	private float verticalSpeed;
	private bool firstDead = true;
	
	/// <summary>
	/// The four *Mode flags mean "an attack of this kind is wanted"; Follow turns a set flag into
	/// an actual attack only when the player is in range, and Update clears any flag that waits 2
	/// seconds without firing.
	/// </summary>
	private bool atkMode;
	public float atkTimeInterval;
	private float atkTime;

	private bool throwMode;
	public float throwTimeInterval;
	private float throwTime;
	
	private bool magicMode;
	public float magicTimeInterval;
	private float magicTime;
	
	private bool callMode;
	public float callTimeInterval;
	private float callTime;
	
	/// <summary>
	/// Set by each attack coroutine for its whole run, longer than its animation, so the *Test
	/// methods cannot start a new attack until the previous one has finished.
	/// </summary>
	private bool attacking;

	/// <summary>
	/// Seconds spent with at least one mode flag raised; once it reaches 2, every pending flag is
	/// dropped and its timer restarted.
	/// </summary>
	private float atkWaitTime;
	
	private Transform moveCtrl;
	
	private ModifyColor modifyColor;
	
	private SkinnedMeshRenderer render;
	
	public Renderer shadowRender;
	
	public LayerMask hitMask;
	
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp pushed to the front health bar, so the bar is only rewritten when hp changes.
	/// </summary>
	public int oldHp;

	private Transform sicklePrefab;
	private Transform sickleInstance;
	
	private AudioController publicAudio;
	private AudioController thisAudio;
	
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	
	/// <summary>
	/// Cleared for 0.35 seconds after each hit by YieldHp, so the trailing bar holds still briefly
	/// before it slides down.
	/// </summary>
	private bool canHp02 = true;
	
	private Transform flySkullEfxPrefab;
	private Transform flySkullEfxInstance;
	
	/// <summary>
	/// Results of the melee sphere cast, reused between attacks.
	/// </summary>
	RaycastHit[] hits;
	RaycastHit hit;
	/// <summary>
	/// Base melee damage; each hit deals a random whole number from atk - 3 up to atk, so 9 to 12
	/// at the default of 12.
	/// </summary>
	private int atk = 12;
	
	private Transform targetPrefab;
	private Transform targetInstance;
	
	private Transform crackPrefab;
	private Transform crackInstance;
	
	private Transform crackPiecePrefab;
	private Transform crackPieceInstance;	
	
	private Transform enemyPrefab;
	private Transform enemyInstance;
	
	/// <summary>
	/// Critical multiplier: a crit of 7 damage becomes (int)(7 * 2) = 14.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	private int dmg;
	
	/// <summary>
	/// Latches after Dead starts, so Update does not start it again on later frames while hp stays
	/// at or below zero.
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
	/// burn and burn02 are two exclusive burning states that share burnTime and burnDur; burn deals
	/// damage and spawns flames and smoke, burn02 only spawns smoke.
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
	/// Accumulates while burn is on; each full second may apply one tick of burn damage.
	/// </summary>
	private float burnHurtTime;

	private Transform breakSmokePrefab;
	private Transform breakSmokeInstance;
	
	/// <summary>
	/// Keeps two progress bars in step with hp: the front bar jumps to hp / maxHp as soon as hp
	/// changes (hp 150 of maxHp 300 gives 0.5), while the back bar eases toward it each frame.
	/// </summary>
	public virtual void HpBarCtrl()
	{
		if(hp != oldHp)
		{
			hpBar01.Value = hp * 1.0f / maxHp;
			oldHp = hp;
		}
		// The back bar aims 0.003 below the front bar, so the lerp actually passes it and stops,
		// instead of creeping toward it forever.
		if(hpBar02.Value > hpBar01.Value)
		{
			if(canHp02)
				hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		}
	}

	/// <summary>
	/// Pauses the back bar for 0.35 seconds; DamageText restarts it on every hit, so a rapid combo
	/// keeps the back bar frozen until the hits stop.
	/// </summary>
	public virtual IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	
	/// <summary>
	/// Caches the scene objects it needs by tag and its own child parts; a missing tag or child
	/// makes the GetComponent calls throw here.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnimTrans = transform.Find("BossAnim");
		thisAnim = (BoneAnimation)thisAnimTrans.GetComponent(typeof(BoneAnimation));
		
		render = (SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(SkinnedMeshRenderer));	
		
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		
		// The body and its shadow start hidden; ShowBoss turns them on.
		render.enabled = false;
		
		shadowRender.enabled = false;
	}
	
	/// <summary>
	/// Runs after every Awake, so the player and the named pool prefabs can be looked up here; the
	/// prefab names must match entries in the PublicPool, GamePool and Enemy pools.
	/// </summary>
	public virtual void Start()
	{
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
		
		deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];	
		
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];	
		
		bloodPrefab = PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs["BombExp"];
		
		sicklePrefab = PoolManager.Pools["GamePool"].prefabs["Sickle"];
		targetPrefab = PoolManager.Pools["GamePool"].prefabs["DeathHandTarget"];
			
		crackPrefab = PoolManager.Pools["GamePool"].prefabs["DeathCrack"];	
		crackPiecePrefab = PoolManager.Pools["GamePool"].prefabs["DeathCrackPiece"];	
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["DeathEnemy"];
		
		flySkullEfxPrefab = PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
		breakSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		
		// Needs targetTrans, so it has to follow the player lookup above.
		FlipCharacter();
		
		// The hp set in the Inspector is taken as full health for the health bar ratio.
		maxHp = hp;
	}
	
	/// <summary>
	/// Per-frame loop: health bars, death check, then (only while canMove) animation, facing,
	/// chasing and attack scheduling, then the isAttack refresh and burn effects, which run even
	/// when canMove is false.
	/// </summary>
	public virtual void Update()
	{
		HpBarCtrl();
		if(hp <= 0)
		{
			if(!dead)
			{
				StartCoroutine("Dead");
				dead = true;
			}
		}
		
		if(canMove)
		{	
			if(!isAttack)
			{
				ProcessAnimation();
			}
			
			FlipCharacter();
			if(!isAttack)
			{
				Follow();
			}
			
			 // The melee, throw and magic timers only advance when no attack, magic or call mode
			 // is pending and no attack animation plays; a pending throw mode does not pause them.
			 if (!atkMode && !magicMode && !callMode && !isAttack)
			 {
			 	atkTime += Time.deltaTime;
			 	throwTime += Time.deltaTime;
			 	magicTime += Time.deltaTime;
			 }
			 
			// Summons are only scheduled while the game logic's enemyCountAdd is below 2; the next
			// interval is a whole number of seconds from 5 to 9, because the integer Range
			// excludes its maximum.
			if(gl.enemyCountAdd < 2)
			{
				callTime += Time.deltaTime;
				if(callTime >= callTimeInterval)
				{
					if (!isAttack)
					{
						callMode = true;
						callTime = 0;
						callTimeInterval = UnityEngine.Random.Range(5, 10);
					}
				}
			}
			 
			 // A mode that Follow could not act on within 2 seconds (the player out of range or
			 // not on layer 10) is abandoned and its timer restarted.
			 if(atkMode || throwMode || magicMode || callMode)
			 {
				 atkWaitTime += Time.deltaTime;
				 if (atkWaitTime >= 2)
				 {
					 atkWaitTime = 0;
					 if(atkMode)
					 {
						 atkMode = false;
						 atkTime = 0;
					 }
					 if(throwMode)
					 {
						 throwMode = false;
						 throwTime = 0;
					 }
					 if(magicMode)
					 {
						 magicMode = false;
						 magicTime = 0;
					 }
					 if(callMode)
					 {
						 callMode = false;
						 callTime = 0;
					 }
				 }
			 }
			
			// When the melee timer fires, the next interval is 1.5 to 2.5 seconds; if the boss is
			// not lined up with the player (more than 0.2 away on x or 0.1 on z) there is an 80%
			// chance it teleports next to them.
			if (atkTime >= atkTimeInterval && !isAttack)
			{
				atkMode = true;
				atkTime = 0;
				atkTimeInterval = UnityEngine.Random.Range(1.5f, 2.5f);
				if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.2f || Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.1f)
				{
					float randomChat01 = UnityEngine.Random.value;
					if(randomChat01 > 0.2f)	
						StartCoroutine("Wink");
				}
			}
			// Throw interval is re-rolled as 2 or 3 seconds (integer Range); the same misalignment
			// test may trigger a teleport.
			if(throwTime >= throwTimeInterval && !isAttack)
			{
				throwMode = true;
				throwTime = 0;
				throwTimeInterval = UnityEngine.Random.Range(2, 4);
				if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.2f || Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.1f)
				{
					float randomChat01 = UnityEngine.Random.value;
					if(randomChat01 > 0.2f)	
						StartCoroutine("Wink");
				}
			}
			// Magic interval is re-rolled as 14 to 17 whole seconds.
			if(magicTime >= magicTimeInterval && !isAttack)
			{
				magicMode = true;
				magicTime = 0;
				magicTimeInterval = UnityEngine.Random.Range(14, 18);
			}
		}
		// Any of these clips counts as busy; while busy the boss neither moves, flips nor starts
		// another attack through the *Test methods.
		if (thisAnim.IsPlaying ("Attack01") || thisAnim.IsPlaying ("Attack02") || thisAnim.IsPlaying ("Attack03") || thisAnim.IsPlaying ("MagicR") || thisAnim.IsPlaying ("Magic01R")	||
		thisAnim.IsPlaying("Magic01") || thisAnim.IsPlaying("Magic02R") || thisAnim.IsPlaying("Magic02") || thisAnim.IsPlaying("MagicToIdle") ||
		thisAnim.IsPlaying ("Dead01") || thisAnim.IsPlaying ("Dead02") || thisAnim.IsPlaying ("Dead03") || thisAnim.IsPlaying ("Change"))
		{
			isAttack = true;
		}
		else
		{
			isAttack = false;	
		}
		
		SpawnBurn();
		SpawnBurn02();
	}
	
	/// <summary>
	/// Teleports the boss beside the player: it switches to layer 14 and stops moving, plays a
	/// skull effect and vanishes, then after about 0.46 seconds reappears 0.24 on x to a random
	/// side of the player at the player's z, and resumes after another 0.26 seconds on layer 9.
	/// Starting a teleport also cancels any burning state.
	/// </summary>
	public virtual IEnumerator Wink()
	{
		gameObject.layer = 14;
		
		canMove = false;
		burn = false;
		burn02 = false;

		flySkullEfxInstance = PoolManager.Pools["GamePool"].Spawn(flySkullEfxPrefab, new Vector3(thisTrans.position.x, (thisTrans.position.y - 0.0712f), (thisTrans.position.z - 0.0715f)), Quaternion.Euler(35, 0, 0));
		flySkullEfxInstance.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		flySkullEfxInstance.gameObject.SendMessage("Wink", SendMessageOptions.DontRequireReceiver);	
		// 40% chance of the call voice line on top of the teleport sound.
		float randomBossCall01 = UnityEngine.Random.value;
		if(randomBossCall01 >= 0.6f)
			AudioController.Play("DeathBossCall");

		AudioController.Play("WitchMagic");
		yield return new WaitForSeconds(0.06f);
		render.enabled = false;
		yield return new WaitForSeconds(0.4f);
		// Integer Range(1, 3) yields 1 or 2, so each side is chosen half the time.
		int newPosY = UnityEngine.Random.Range(1, 3);
		if(newPosY == 1)
			thisTrans.position = new Vector3(targetTrans.position.x + 0.24f, thisTrans.position.y, thisTrans.position.z);
		else
			thisTrans.position = new Vector3(targetTrans.position.x - 0.24f, thisTrans.position.y, thisTrans.position.z);
		thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y, targetTrans.position.z);
		
		flySkullEfxInstance = PoolManager.Pools["GamePool"].Spawn(flySkullEfxPrefab, new Vector3(thisTrans.position.x, (thisTrans.position.y - 0.0712f), (thisTrans.position.z - 0.0715f)), Quaternion.Euler(35, 0, 0));
		flySkullEfxInstance.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		flySkullEfxInstance.gameObject.SendMessage("Wink", SendMessageOptions.DontRequireReceiver);	
		AudioController.Play("WitchMagic");
		yield return new WaitForSeconds(0.06f);
		render.enabled = true;
		yield return new WaitForSeconds(0.2f);
		canMove = true;
		gameObject.layer = 9;
	}
	
	/// <summary>
	/// Faces the body toward the player by the sign of the animation's x scale (negative when the
	/// player is to the right) and moves the boundary child to the matching side; skipped while an
	/// attack animation plays so a swing keeps its direction.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if (!isAttack)
		{
			if (thisTrans.position.x < targetTrans.position.x)
			{
				// Writing only when the sign is wrong keeps the scale from being reassigned every
				// frame.
				if (thisAnimTrans.localScale.x > 0)
				{
					thisAnimTrans.localScale = new Vector3(-0.0008843597f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				if (boundryTrans.localPosition.x < 0)
				{
					boundryTrans.localPosition = new Vector3(0.0931159f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
			}
			else if (thisTrans.position.x > targetTrans.position.x)
			{
				if (thisAnimTrans.localScale.x < 0)
				{
					thisAnimTrans.localScale = new Vector3(0.0008843597f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				if (boundryTrans.localPosition.x > 0)
				{
					boundryTrans.localPosition = new Vector3(-0.0367863f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Same facing change as FlipCharacter but without the isAttack check, so it turns the boss
	/// even mid-attack.
	/// </summary>
	public virtual void Flip()
	{
		if(thisTrans.position.x < targetTrans.position.x)
		{
			if (thisAnimTrans.localScale.x > 0)
    		{
        		thisAnimTrans.localScale = new Vector3(-0.0008843597f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
    		}
    		if (boundryTrans.localPosition.x < 0)
    		{
        		boundryTrans.localPosition = new Vector3(0.0931159f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
    		}
		}
		else if (thisTrans.position.x > targetTrans.position.x)
		{
			if (thisAnimTrans.localScale.x < 0)
    		{
        		thisAnimTrans.localScale = new Vector3(0.0008843597f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
    		}
    		if (boundryTrans.localPosition.x > 0)
    		{
        		boundryTrans.localPosition = new Vector3(-0.0367863f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
    		}
		}
	}
	
	/// <summary>
	/// Chooses Run or Idle from the last movement vector; any run also resets moveSpeed to 0.13,
	/// overriding the Inspector value.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		if (movement.x != 0 || movement.z != 0)
		{
			thisAnim.CrossFade("Run", 0.1f);
			moveSpeed = 0.13f;
		}
		else if (movement.x == 0 && movement.z  == 0)
		{
			thisAnim.CrossFade("Idle", 0.1f);
		}
		
		// A positive x scale faces left: moving left plays Run forward, moving right plays it in
		// reverse so the boss backs away facing the player. A negative scale mirrors this.
		if (thisAnimTrans.localScale.x > 0)
		{
			if (movement.x < 0)
				thisAnim["Run"].speed = 1;
			if (movement.x > 0)
				thisAnim["Run"].speed = -1;
		}
		
		if (thisAnimTrans.localScale.x < 0)
		{
			if (movement.x < 0)
				thisAnim["Run"].speed = -1;
			if (movement.x > 0)
				thisAnim["Run"].speed = 1;
		}
	}
		
	/// <summary>
	/// Steers the boss to a spot 0.27 to the side of the player on x and level with them on z, and
	/// fires pending attacks by range. Example: boss at x 1.0, player at 0.5 gives an x offset of
	/// 0.5 - 1.0 + 0.27 = -0.23, so it walks left toward x 0.77.
	/// </summary>
	public virtual void Follow()
	{
		// It stands still only when already 0.1 to 0.28 away on x and within 0.02 on z; closer
		// than 0.1 also makes it step back out to the 0.27 offset.
		if ((Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.28f || (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.1f || Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.02f)))
		{
			if (thisTrans.position.x > targetTrans.position.x)
			movement =  thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x + 0.27f, 0 , targetTrans.position.z - thisTrans.position.z);
			else if(thisTrans.position.x < targetTrans.position.x)
			movement =  thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x - 0.27f, 0 , targetTrans.position.z - thisTrans.position.z);
		}
		else
		{
			movement = new Vector3(0, 0, 0);
		}
		
		// Two range bands: up to 0.28 on x and under 0.02 on z allows melee and throw; up to 0.7
		// on x and under 0.06 on z allows throw and magic; summons fire at any distance. Every
		// attack also requires the player object to be on layer 10.
		if (thisTrans.position.x > targetTrans.position.x)
		{
			if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.28f)
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.02f)
			{
				if (atkMode && targetTrans.gameObject.layer == 10)
				{
					AttackTest();
				}
				if (throwMode && targetTrans.gameObject.layer == 10)
				{
					ThrowTest();
				}

			}
			
			if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.7f)
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.06f)
			{
				if (throwMode && targetTrans.gameObject.layer == 10)
				{
					ThrowTest();
				}
				if (magicMode && targetTrans.gameObject.layer == 10)
				{
					MagicTest();
				}
			}
			if (callMode && targetTrans.gameObject.layer == 10)
			{
				CallTest();
			}
		}

		else if (thisTrans.position.x < targetTrans.position.x)
		{
			if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.28f)
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.02f)
			{
				if (atkMode && targetTrans.gameObject.layer == 10)
				{
					AttackTest();
				}
				if (throwMode && targetTrans.gameObject.layer == 10)
				{
					ThrowTest();
				}
			}
			if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.7f)
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.06f)
			{
				if (throwMode && targetTrans.gameObject.layer == 10)
				{
					ThrowTest();
				}
				if (magicMode && targetTrans.gameObject.layer == 10)
				{
					MagicTest();
				}
			}
			if (callMode && targetTrans.gameObject.layer == 10)
			{
				CallTest();
			}
		}
		
		// Normalizing first makes the speed independent of how far away the target spot is; the
		// vector is then scaled by moveSpeed and frame time.
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
			thisTrans.Translate(movement);
	}

	/// <summary>
	/// Melee swing: after a 0.47 second wind-up it sphere casts from 0.15 behind the boss toward
	/// its facing (radius 0.15, length 0.6, slightly upward) and hits everything on hitMask, then
	/// holds attacking for 0.69 more seconds.
	/// </summary>
	public virtual IEnumerator Attack()
	{
		attacking = true;
		atkMode = false;
		atkWaitTime = 0;
		atkTime = 0;
		thisAnim.Play("Attack01", PlayMode.StopAll);
		yield return new WaitForSeconds(0.47f);
		AudioController.Play("DeathBossAttack");
		cameraCtrl.Shake02();
		if(thisAnimTrans.localScale.x < 0)
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.15f, 0, 0), 0.15f, new Vector3(1, 0.1f, 0), 0.6f, hitMask.value);
		else
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.15f, 0, 0), 0.15f, new Vector3(-1, 0.1f, 0), 0.6f, hitMask.value);
		for(int i = 0; i < hits.Length; i++)
		{
		    hit = hits[i];
		    // Layer 10 targets get a directional cutter hit matching the facing; layer 24 targets
		    // are flipped by facing and take a plain ProcessHp hit. Both receive a StageAtk of 1.
		    if(hit.collider.gameObject.layer == 10)
		    {
					if(thisAnimTrans.localScale.x < 0)
		    			hit.collider.SendMessage("ProcessHpCutterL", UnityEngine.Random.Range(atk - 3, atk + 1), SendMessageOptions.DontRequireReceiver);
					else
		    			hit.collider.SendMessage("ProcessHpCutterR", UnityEngine.Random.Range(atk - 3, atk + 1), SendMessageOptions.DontRequireReceiver);
		
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
			else if(hit.collider.gameObject.layer == 24)
			{
					if(thisAnimTrans.localScale.x < 0)
						hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					else
						hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		    		hit.collider.SendMessage("ProcessHp", UnityEngine.Random.Range(atk - 3, atk + 1), SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		yield return new WaitForSeconds(0.69f);
		attacking = false;
	}
	
	/// <summary>
	/// Sickle throw: after 0.47 seconds it spawns a sickle at the boss, sets its x scale to +1 or
	/// -1 from the facing so it flies the facing way, and keeps attacking set for 2.6 more seconds.
	/// </summary>
	public virtual IEnumerator Throw01()
	{
		attacking = true;
		atkMode = false;
		atkWaitTime = 0;
		atkTime = 0;
		thisAnim.Play("Attack02", PlayMode.StopAll);
		yield return new WaitForSeconds(0.47f);
		// Half the throws use the attack voice, half the call voice.
		float randomEyeball01 = UnityEngine.Random.value;
		if(randomEyeball01 < 0.5f)
			AudioController.Play("DeathBossAttack");
		else
			AudioController.Play("DeathBossCall");
		AudioController.Play("DeathBossThrow");
		cameraCtrl.Shake02();
		sickleInstance = PoolManager.Pools["GamePool"].Spawn(sicklePrefab, thisTrans.position, Quaternion.Euler(0, 0, 0));
		if(thisAnimTrans.localScale.x > 0)
		{
					int throwDir01 = 1;
		sickleInstance.localScale = new Vector3(throwDir01, sickleInstance.localScale.y, sickleInstance.localScale.z);
		}
		else
		{
					int throwDir02 = -1;
		sickleInstance.localScale = new Vector3(throwDir02, sickleInstance.localScale.y, sickleInstance.localScale.z);
		}
		
		yield return new WaitForSeconds(2.6f);
		attacking = false;
	}
	
	/// <summary>
	/// Identical to Throw01 except it plays the Attack03 clip; ThrowTest picks one of the two at
	/// random.
	/// </summary>
	public virtual IEnumerator Throw02()
	{
		attacking = true;
		atkMode = false;
		atkWaitTime = 0;
		atkTime = 0;
		thisAnim.Play("Attack03", PlayMode.StopAll);
		yield return new WaitForSeconds(0.47f);
		float randomEyeball01 = UnityEngine.Random.value;
		if(randomEyeball01 < 0.5f)
			AudioController.Play("DeathBossAttack");
		else
			AudioController.Play("DeathBossCall");
		AudioController.Play("DeathBossThrow");
		cameraCtrl.Shake02();
		sickleInstance = PoolManager.Pools["GamePool"].Spawn(sicklePrefab, thisTrans.position, Quaternion.Euler(0, 0, 0));
		if(thisAnimTrans.localScale.x > 0)
		{
					int throwDir01 = 1;
		sickleInstance.localScale = new Vector3(throwDir01, sickleInstance.localScale.y, sickleInstance.localScale.z);
		}
		else
		{
					int throwDir02 = -1;
		sickleInstance.localScale = new Vector3(throwDir02, sickleInstance.localScale.y, sickleInstance.localScale.z);
		}
		
		yield return new WaitForSeconds(2.6f);
		attacking = false;
	}
	
	/// <summary>
	/// Casting sequence: MagicR wind-up (0.43 s), Magic01R (0.16 s), held Magic01 (2 s),
	/// MagicToIdle (0.2 s), Idle; DeathHand runs alongside and keeps dropping markers after
	/// attacking clears.
	/// </summary>
	public virtual IEnumerator Magic()
	{
		attacking = true;
		magicMode = false;
		atkWaitTime = 0;
		magicTime = 0;
		thisAnim.Play("MagicR", PlayMode.StopAll);
		yield return new WaitForSeconds(0.43f);
		
		float randomEyeball01 = UnityEngine.Random.value;
		if(randomEyeball01 < 0.5f)
			AudioController.Play("DeathBossLaugh");
		else
			AudioController.Play("DeathBossCall");
		AudioController.Play("WitchMagic");

		thisAnim.Stop("MagicR");
		thisAnim.Play("Magic01R");
		StartCoroutine(DeathHand());
		yield return new WaitForSeconds(0.16f);
		thisAnim.Stop("Magic01R");
		thisAnim.Play("Magic01");
		yield return new WaitForSeconds(2);
		thisAnim.Stop("Magic01");
		thisAnim.Play("MagicToIdle");
		yield return new WaitForSeconds(0.2f);
		thisAnim.Play("Idle");
		attacking = false;
	}
	
	/// <summary>
	/// Drops seven hand markers at the player's current x and z on a fixed floor height: at 0.2
	/// seconds and then every 0.5 seconds, the last at 3.2 seconds, so each lands where the player
	/// stands at that moment.
	/// </summary>
	public virtual IEnumerator DeathHand()
	{
		yield return new WaitForSeconds(0.2f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
		yield return new WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), Quaternion.Euler(90, 0, 0));
	}
	
	/// <summary>
	/// Summon sequence with the Magic02 clips: wind-up 0.43 s, Magic02R 0.32 s, held Magic02 2 s,
	/// MagicToIdle 0.2 s, then Idle; CallEnemy starts just after the wind-up.
	/// </summary>
	public virtual IEnumerator Call()
	{
		attacking = true;
		callMode = false;
		atkWaitTime = 0;
		callTime = 0;
		thisAnim.Play("MagicR", PlayMode.StopAll);
		yield return new WaitForSeconds(0.43f);
		thisAnim.Stop("MagicR");
		thisAnim.Play("Magic02R");
		StartCoroutine(CallEnemy());
		float randomEyeball01 = UnityEngine.Random.value;
		if(randomEyeball01 < 0.5f)
			AudioController.Play("DeathBossLaugh");
		else
			AudioController.Play("DeathBossCall");
		AudioController.Play("WitchMagic");
		yield return new WaitForSeconds(0.32f);
		thisAnim.Stop("Magic02R");
		thisAnim.Play("Magic02");
		yield return new WaitForSeconds(2);
		thisAnim.Stop("Magic02");
		thisAnim.Play("MagicToIdle");
		yield return new WaitForSeconds(0.2f);
		thisAnim.Play("Idle");
		attacking = false;
	}
	
	/// <summary>
	/// Starts four SpawnEnemy runs at 0.2, 0.35, 0.5 and 0.65 seconds; each one chooses its own
	/// random spot.
	/// </summary>
	public virtual IEnumerator CallEnemy()
	{
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(SpawnEnemy());
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(SpawnEnemy());
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(SpawnEnemy());
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(SpawnEnemy());
	}
	
	/// <summary>
	/// Picks a spot within 0.5 of the player on x and inside a fixed z band, opens a ground crack
	/// with four flying pieces there, and 0.15 seconds later spawns the minion from the Enemy pool
	/// at that spot.
	/// </summary>
	public virtual IEnumerator SpawnEnemy()
	{
		Vector3 zombiePos = new Vector3(targetTrans.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), 0.1981766f, UnityEngine.Random.Range(-0.5194521f, -0.1666088f));
		// 1 or 2 chooses between the crack drawn as is and a mirrored crack (negative x scale)
		// shifted slightly left to line up with the spot.
		int crackChoose = UnityEngine.Random.Range(1, 3);
		if(crackChoose == 1)
		{
		crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(35, 0, 0));
		crackInstance.localScale = new Vector3(0.0009809104f, crackInstance.localScale.y, crackInstance.localScale.z);
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity02");
		crackPieceInstance.SendMessage("Sprite01");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite02");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite02");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite03");
		}
		else
		{
		crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(35, 0, 0));
		crackInstance.localScale = new Vector3((-0.0009809104f), crackInstance.localScale.y, crackInstance.localScale.z);
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity02");
		crackPieceInstance.SendMessage("Sprite01");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite02");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite02");
		crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, zombiePos.z - 0.0151912f), Quaternion.Euler(0, 0, 0));
		crackPieceInstance.SendMessage("Gravity03");
		crackPieceInstance.SendMessage("Sprite03");
		}
		yield return new WaitForSeconds(0.15f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, zombiePos, Quaternion.Euler(0, 0, 0));	
	}

	/// <summary>
	/// All four *Test methods refuse to start an attack while an attack clip plays or an attack
	/// coroutine still holds attacking.
	/// </summary>
	public virtual void AttackTest()
	{
		if(!isAttack)
			if(!attacking)
				StartCoroutine("Attack");
	}
	
	public virtual void ThrowTest()
	{
		if(!isAttack)
			if(!attacking)
			{
				float randomThrow01 = UnityEngine.Random.value;
				// Even odds between the two throw variants.
				if(randomThrow01 <= 0.5f)
					StartCoroutine("Throw01");
				else
					StartCoroutine("Throw02");
			}
	}
	
	public virtual void MagicTest()
	{
		if(!isAttack)
			if(!attacking)
				StartCoroutine("Magic");
	}
	
	public virtual void CallTest()
	{
		if(!isAttack)
			if(!attacking)
				StartCoroutine("Call");
	}

	/// <summary>
	/// Hit sounds: 30% ground impact, otherwise the normal hit; 30% chance of the boss hurt voice;
	/// the fresh-hit sound always plays.
	/// </summary>
	public virtual void SoundFX()
	{

		float randomHurtSound01 = UnityEngine.Random.value;
		if(randomHurtSound01 >= 0.7f)
			AudioController.Play("HitGround");
		else
			AudioController.Play("Hit");
		
		float randomHurt01 = UnityEngine.Random.value;
		if(randomHurt01 >= 0.7f)
			AudioController.Play("DeathBossHurt");
		AudioController.Play("HitFresh");
	}
	
	/// <summary>
	/// Main damage entry: restarts the game logic's HitIncrease with 1, rolls a crit against
	/// gl.criRate (crit doubles via criBuffer), shows the number, lowers hp, then starts a hurt
	/// reaction or the death reaction. The reaction coroutines receive the raw damage, not the crit
	/// value.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = UnityEngine.Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		
		// hp is lowered only while positive, so hits after death do not push it further below
		// zero; a final hit can still leave it negative, for example 5 hp minus 12.
		if(hp > 0)
			hp -= dmg;
		if(hp > 0)
		{
			// isGround is private and never assigned in this class, so it stays false and the
			// fall-reaction branch below runs.
			if(isGround)
			{
				StopCoroutine("ApplyDamage");
				StartCoroutine("ApplyDamage", damage);
			}
			if(!isGround)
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

		// The first lethal hit also runs FirstDeadDo once; Update notices hp at or below zero on
		// its next frame and starts Dead.
		if(hp <= 0)
		{
			if(firstDead)
				FirstDeadDo();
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
	/// Same crit and hp handling as ProcessHp but always uses the fall reactions.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = UnityEngine.Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		
		if(hp > 0)
			hp -= dmg;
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
			if(firstDead)
				FirstDeadDo();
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
	/// Hits from thrown objects: no HitIncrease restart, and they use the ThrowHit reaction
	/// variants.
	/// </summary>
	public virtual void ProcessHpThrowHit(int damage)
	{
		cri = UnityEngine.Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}
		
		if(hp > 0)
			hp -= dmg;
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
			if(firstDead)
				FirstDeadDo();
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
		
		SoundFX();
	}

	/// <summary>
	/// Same flow as ProcessHpAir, for hits that arrive while falling.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		cri = UnityEngine.Random.value;
		if(cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}

		if(hp > 0)
			hp -= dmg;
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
			if(firstDead)
				FirstDeadDo();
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
	/// Damage with no crit roll, used here by burn ticks: the number is shown as is and Hurt
	/// replays unless an attack clip is playing.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);

		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		
		if(hp > 0)
			hp -= damage;
		if(hp <= 0)
		{
			if(firstDead)
				FirstDeadDo();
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
	/// Freeze damage follows the same rules as ProcessHpAdd.
	/// </summary>
	public virtual void ProcessHpFreeze(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);

		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		
		if(hp > 0)
			hp -= damage;
		
		if(hp <= 0)
		{
			if(firstDead)
				FirstDeadDo();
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
	/// Electric damage shows the number and plays Hurt, but on death only runs FirstDeadDo,
	/// stopping no reaction coroutines.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);

		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		
		if(hp > 0)
			hp -= damage;
		if(hp <= 0)
		{
			if(firstDead)
				FirstDeadDo();
		}
	}
	
	public virtual void Electric(int damage)
	{
		ProcessHpElectric(damage);
	}
	
	public virtual void IceHurt(int damage)
	{
		ProcessHpFreeze(damage);
	}

	/// <summary>
	/// Hurt reactions: Stop then Play restarts the Hurt clip from the start on every hit, and
	/// attack clips are not interrupted.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}
	public virtual void ApplyDamageFall(float damage)
	{
		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}

	public virtual void ApplyDamageFallDead(float damage)
	{
	}

	/// <summary>
	/// Death sequence: records the score and progress, tells the game logic to stop waves and hide
	/// the UI, freezes both fighters on layer 14, stops the attack coroutines, then plays 17
	/// explosion-and-death-pose bursts over 3.7 seconds (three 0.3 s gaps, then fourteen 0.2 s
	/// gaps) with four screen flashes, before hiding the boss, placing boss and player at fixed
	/// spots and firing three last blasts.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		StopCoroutine("Wink");
		render.enabled = true;
		attacking = false;
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();
		
		gl.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		
		gl.SendMessage("Wave01Stop", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ChangeBossTarget", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		// Moving the player to layer 14 also fails the layer 10 check in Follow, so no further
		// attacks trigger.
		targetTrans.gameObject.layer = 14;
		canMove = false;
		gameObject.layer = 14;
		StopCoroutine("Attack");
		StopCoroutine("Magic");
		StopCoroutine("Call");
		StopCoroutine("Throw01");
		StopCoroutine("Throw02");
		StopCoroutine("DeadHand");
		thisAnim.Stop();
		gl.SendMessage("ClearEnemySub", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KO");
		AudioController.Play("DeathBossCall");
		
		StartCoroutine(BossTrophy());
		
		StartCoroutine(PlayerFlip());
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
		gl.SendMessage("ClearEnemySub", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		gl.ScreenFlash03();
		AudioController.Play("DeathBossDead");
		BombExp();
		// From here the boss is hidden and its boundary moved far away at 100, 100, 100; the boss
		// and player are then set to fixed positions with the player turned right.
		gameObject.layer = 14;
		render.enabled = false;
		shadowRender.enabled = false;
		boundryTrans.position = new Vector3(100, 100, 100);		
		cameraCtrl.smooth = 20;
		thisTrans.position = new Vector3(1.276f, 0.3162432f, -0.2998f);
		float scaleX = 0.0008843597f;
		thisAnimTrans.localScale = new Vector3 (scaleX, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
		targetTrans.position = new Vector3(0.911f, 0.1981766f, -0.2959051f);
		targetTrans.gameObject.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("DeathBallCut", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
	}
	
	/// <summary>
	/// After 1.5 seconds, unless props were used, shows this boss's trophy hint only once: the ES2
	/// key is saved as 1 the first time, so later kills find it and skip.
	/// </summary>
	public virtual IEnumerator BossTrophy()
	{
		yield return new WaitForSeconds(1.5f);
		if(!gl.usedProps)
		{
			int showBossTrophyBuffer;
			if(ES2.Exists("DeathBossTrophy"))
				showBossTrophyBuffer = ES2.Load<int>("DeathBossTrophy");
			else
				showBossTrophyBuffer = 0;
			if(showBossTrophyBuffer != 1)
			{
				ES2.Save(1, "DeathBossTrophy");
				gl.ShowTrophyHint(41);
			}
		}
	}
	
	/// <summary>
	/// Integer Range(1, 4) gives 1, 2 or 3, so each death pose plays a third of the time.
	/// </summary>
	public virtual void RandomDeadAnim()
	{
		int randomDead = UnityEngine.Random.Range(1, 4);
		if(randomDead == 1)
			thisAnim.Play("Dead01");
		else if(randomDead == 2)
			thisAnim.Play("Dead02");
		else
			thisAnim.Play("Dead03");
		AudioController.Play("DeathBossHurt");
	}
	
	/// <summary>
	/// One death blast at a random offset around the boss (x within ±0.15, y from -0.2 to +0.1): an
	/// explosion mirrored at random and despawned after about 1.11 seconds, a fire-coloured glow
	/// above it, a sound and a camera shake.
	/// </summary>
	public virtual void BombExp()
	{
		float randomDoorPosXBomb = thisTrans.position.x + UnityEngine.Random.Range(( - 0.15f), 0.15f);
		float randomDoorPosYBomb = thisTrans.position.y + UnityEngine.Random.Range(( - 0.2f), 0.1f);
		float doorPosZBomb = thisTrans.position.z;
		AudioController.Play("BombExp");
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(randomDoorPosXBomb, randomDoorPosYBomb - 0.015f, doorPosZBomb + 0.09f), Quaternion.Euler(0, 0, 0));
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(randomDoorPosXBomb, randomDoorPosYBomb + 0.14f, doorPosZBomb - 0.05f), Quaternion.Euler(35, 0, 0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		int randomDir01 = UnityEngine.Random.Range(0, 2);
		if(randomDir01 == 0)
		{
					int bombDirEnd01 = 1;
			bombExpInstance.localScale = new Vector3(bombDirEnd01, bombExpInstance.localScale.y, bombExpInstance.localScale.z);
		}
		else
		{
					int bombDirEnd02 = -1;
			bombExpInstance.localScale = new Vector3(bombDirEnd02, bombExpInstance.localScale.y, bombExpInstance.localScale.z);
		}
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);
		cameraCtrl.Shake04();
	}

	/// <summary>
	/// Two seconds into the death, turns the player to face the boss: ScaleR when the boss is to
	/// the right, else ScaleL.
	/// </summary>
	public virtual IEnumerator PlayerFlip()
	{
		yield return new WaitForSeconds(2);
		if(thisTrans.position.x > targetTrans.position.x)
			targetTrans.gameObject.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);
		else
			targetTrans.gameObject.SendMessage("ScaleL", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void ApplyDamageFallThrowHit(int damage)
	{

		if(!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}

	/// <summary>
	/// Hit feedback: a damage number above the boss (despawned after 0.7 s), a restart of YieldHp
	/// so the trailing bar pauses, two short flashes, then a 40% chance of a blood splash.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
			flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
			flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if(flashInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		
		if(flashInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		
		flashInstance = null;
		flashInstanceNew = null;
		
		DamageBlood();
	}
	
	/// <summary>
	/// Crit version: the number gets the Cri message and stays 2.2 seconds, and blood always
	/// appears, as one splash or a burst of three.
	/// </summary>
	public virtual void DamageTextCri(int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
		if(damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
		}
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
			flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
			flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if(flashInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		
		if(flashInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		
		flashInstance = null;
		flashInstanceNew = null;
		
		DamageBloodCri();
	}
	
	/// <summary>
	/// Random.value above 0.6 means roughly a 40% chance of blood on a normal hit.
	/// </summary>
	public virtual void DamageBlood()
	{
		float bloodChance = UnityEngine.Random.value;
		if(bloodChance > 0.6f)
			DamageBlood01();
	}
	
	/// <summary>
	/// Even odds between one splash and three splashes 0.1 seconds apart.
	/// </summary>
	public virtual void DamageBloodCri()
	{
		float bloodChance = UnityEngine.Random.value;
		if(bloodChance > 0.5f)
			DamageBlood01();
		else
			StartCoroutine(DamageBlood02());
	}
	
	/// <summary>
	/// Spawns one splash at a random height on the boss, mirrored half the time, and despawns it
	/// after 0.4 seconds.
	/// </summary>
	public virtual void DamageBlood01()
	{
		bloodInstance = PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(130, -130)));
		if(bloodInstance != null)
		{
			int bloodRandom2 = UnityEngine.Random.Range(1, 3);
			if(bloodRandom2 == 1)
				bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
			else
				bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
			if(bloodInstance != null)
				PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			bloodInstance = null;
		}
	}
	
	public virtual IEnumerator DamageBlood02()
	{
		for(int i = 0; i <= 2; i++)
		{
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Runs once on the first lethal hit: sends DespawnLocator to this object and shakes the
	/// camera; firstDead blocks later calls.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		firstDead = false;
	}

	/// <summary>
	/// Burn and Burn02 each cancel the other, restart the shared timer with the new duration and
	/// tint the body; calling either again while burning only extends the burn.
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

	/// <summary>
	/// Runs every frame from Update; while burn is on it counts down the duration, deals burn
	/// damage and spawns flames and smoke.
	/// </summary>
	public virtual void SpawnBurn()
	{
		if(burn)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			
			burnHurtTime += Time.deltaTime;
			// Damage ticks once per second, only when gl.skill13Lv is above 2. A tick deals
			// gl.burnPower but never takes hp below 5: with hp 8 and burnPower 10 it deals 3,
			// leaving 5; at 5 or less it deals nothing.
			if(burnHurtTime >= 1)
			{
			    if(gl.skill13Lv > 2)
			    {
			    burnHurtTime = 0;		
			    if(hp > gl.burnPower)
			    ProcessHpAdd(gl.burnPower);
			    else if(hp > 5 && hp <= gl.burnPower)
			    ProcessHpAdd(hp - 5);
			    }
			}
			
			// When the duration runs out the burn stops and the body colour is restored.
			if(burnTime >= burnDur)
			{
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			
			// Flames spawn at random spots on the body, are mirrored at random and last 0.466
			// seconds; the next flame comes after 0.15 to 0.2 seconds.
			if(fireTime >= fireInterval)
			{
				smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), UnityEngine.Random.Range(-0.08f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
			if(smallFireInstance != null)
	        {
				int randomFireDir = UnityEngine.Random.Range(0, 2);
				if(randomFireDir == 0)
				{
							int flipDir01 = 1;
					smallFireInstance.localScale = new Vector3(flipDir01, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
				}
				else
				{
							int flipDir02 = -1;
					smallFireInstance.localScale = new Vector3(flipDir02, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
				}
			    PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
			    fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
			    fireTime = 0;
			    smallFireInstance = null;
			    }
		    }
		    
		    // Smoke puffs come every 0.06 to 0.08 seconds, shrunk to 50 to 80% of the instance's
		    // current scale and mirrored half the time.
		    if(smokeTime >= smokeInterval)
			{
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.2f), Quaternion.Euler(35, 0, 0));
				if(smokeInstance != null)
	        	{
	        		float smokeScale = smokeInstance.localScale.x;
	        		float smokeScale02 = smokeScale * UnityEngine.Random.Range(0.5f, 0.8f);
	        		smokeInstance.localScale = new Vector3(smokeScale02, smokeScale02, smokeScale02);
	        		int smokeDirNum = UnityEngine.Random.Range(0, 2);
	        		if(smokeDirNum == 0)
	        			smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
			    	smokeInstance = null;
			    }
			    smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
			    smokeTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Smoke-only burn: same timing and colour restore as SpawnBurn, without damage or flames.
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
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.2f), Quaternion.Euler(35, 0, 0));
				if(smokeInstance != null)
	        	{
	        		float smokeScale = smokeInstance.localScale.x;
	        		float smokeScale02 = smokeScale * UnityEngine.Random.Range(0.5f, 0.8f);
	        		smokeInstance.localScale = new Vector3(smokeScale02, smokeScale02, smokeScale02);
	        		int smokeDirNum = UnityEngine.Random.Range(0, 2);
	        		if(smokeDirNum == 0)
	        			smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
			    }
			    smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
			    smokeTime = 0;
			}
		}
	}

	/// <summary>
	/// Reveals the body and shadow hidden in Awake, then puffs smoke at its feet 0.4 seconds later.
	/// </summary>
	public virtual IEnumerator ShowBoss()
	{
		render.enabled = true;
		shadowRender.enabled = true;
		
		yield return new WaitForSeconds(0.4f);
		breakSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(breakSmokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.01f, thisTrans.position.z), Quaternion.Euler(35, 0, 0));
		breakSmokeInstance.localScale = new Vector3(0.0017f, 0.0017f, 0.0017f);
	}
	
	/// <summary>
	/// Intro cast using the same clip chain as Magic but a 1.5 second hold and no attack effects.
	/// </summary>
	public virtual IEnumerator BossStartAnim()
	{
		thisAnim.Play("MagicR");
		yield return new WaitForSeconds(0.43f);
		thisAnim.Stop("MagicR");
		thisAnim.Play("Magic01R");
		yield return new WaitForSeconds(0.16f);
		thisAnim.Stop("Magic01R");
		thisAnim.Play("Magic01");
		yield return new WaitForSeconds(1.5f);
		thisAnim.Stop("Magic01");
		thisAnim.Play("MagicToIdle");
		yield return new WaitForSeconds(0.2f);
		thisAnim.Play("Idle");
	}
	
	/// <summary>
	/// Turns on the AI loop in Update; until then the boss neither moves nor attacks.
	/// </summary>
	public virtual void CanMove()
	{
		canMove = true;
	}
}
