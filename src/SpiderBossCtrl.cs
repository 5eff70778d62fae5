/*
 * Drives a boss enemy in a Unity scene: each frame it refreshes a two-layer HP bar, walks toward
 * the player, and arms one of four attacks on timers. The four are a close strike, a volley of
 * spit projectiles, a leap onto the player's position, and a multi-pass charge across the arena.
 * Attack flags (atkMode, spurtMode, jumpMode) are armed in Update and consumed by Follow, which
 * starts the matching coroutine by name so other code can stop it by name. isAttack and dashMode
 * are derived from which animation clip is playing, not set directly, and they gate movement,
 * facing and new attacks. Incoming damage arrives through ProcessHp* messages, which handle
 * critical hits, reaction particles and the first kill. Update then sees hp at or below zero and
 * runs the scripted Dead sequence. Awake must find the tagged and named scene objects, and Start
 * the pooled prefabs, before Update runs; AI only runs once canMove is set, for example by Cut.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class SpiderBossCtrl : MonoBehaviour
{
	/// <summary>
	/// Cached own transform, used for all position reads and Translate calls.
	/// </summary>
	private	Transform	thisTrans;
	/// <summary>
	/// Child "BossAnim"; the sign of its localScale.x is the facing: positive means facing -x
	/// (left), negative means facing +x (right), as the spit, dash and attack offsets show.
	/// </summary>
	private	Transform	thisAnimTrans;
	/// <summary>
	/// Bone animation component whose clip states (IsPlaying) are the source of truth for isAttack
	/// and dashMode.
	/// </summary>
	private	SmoothMoves.BoneAnimation	thisAnim;
	
	/// <summary>
	/// Object holding the hit-reaction particle system that the ApplyDamage* methods burst.
	/// </summary>
	public	GameObject	parObj;
	private	ParticleSystem	par;
	
	/// <summary>
	/// Player transform, found by tag in Start; every distance, facing and spit target is measured
	/// from it.
	/// </summary>
	private	Transform	targetTrans;
	
	/// <summary>
	/// Recomputed at the end of each active Update from the playing clips; true blocks Follow,
	/// FlipCharacter and the start of new attacks.
	/// </summary>
	private	bool isAttack;
	
	private	ShareAttr	shareAttr;

	
	private	GameLogic	gl;
	private	ScorePanel	scorePanel;
	
	/// <summary>
	/// Per-frame displacement shared by Follow, Jumping and Dashing; each of them overwrites it
	/// before translating.
	/// </summary>
	private	Vector3		movement;
	/// <summary>
	/// Root-motion step taken from the MoveCtrl bone's scale each frame in AnimMove.
	/// </summary>
	private	Vector3		animMove;
	
	private	bool	isGround;
	private	float	verticalSpeed;
	
	/// <summary>
	/// Ensures FirstDeadDo runs only on the first hit that takes hp to zero or below.
	/// </summary>
	private	bool	firstDead = true;
	
	/// <summary>
	/// Master gate for the AI in Update; false until CanMove is called, and cleared again by Dead.
	/// </summary>
	public	bool	canMove;
	
	private	CameraCtrl	cameraCtrl;
	
	/// <summary>
	/// Each attack has an armed flag plus a timer that counts up while the boss is idle; Update
	/// arms a flag when its timer passes a random threshold, and Follow fires it when the player is
	/// in range.
	/// </summary>
	private	bool	atkMode;
	private	float	atkTime;
	private	bool	spurtMode;
	private	float	spurtTime;
	private	bool	jumpMode;
	private	float	jumpTime;
	private	bool	dashMode;
	/// <summary>
	/// True only during the moving phase of a charge, from the end of the DashR windup until
	/// DashStop.
	/// </summary>
	private	bool	dashing;
	private	float	dashTime;
	/// <summary>
	/// Sub-timers inside a charge: hit checks every 0.03 s, smoke every 0.07 s, camera shake every
	/// 0.12 s.
	/// </summary>
	private	float	dashAtkTime;
	private	float	dashSmokeTime;
	private	float	dashShakeTime;
	
	/// <summary>
	/// Counts how long an armed attack has waited for the player to come in range; at 3 s the flag
	/// is dropped and its timer restarted.
	/// </summary>
	private	float	atkWaitTime;
	
	/// <summary>
	/// Bone whose localScale.x is animated to encode forward motion; AnimMove reads it.
	/// </summary>
	private	Transform	moveCtrl;
	
	private ModifyColor	modifyColor;
	private SpawnShadow	spawnShadow;
	
	/// <summary>
	/// Arena edge markers found by name in Awake; spit targeting, dash respawn points and the dash
	/// stop line are all computed from them.
	/// </summary>
	private	Transform	boundryLeft;
	private	Transform	boundryRight;
	private	Transform	boundryUp;
	private	Transform	boundryDown;
	
	private	SkinnedMeshRenderer	render;
	
	/// <summary>
	/// Collision boundary child whose local x is mirrored to ±0.024 whenever the facing changes.
	/// </summary>
	public	Transform	boundryTrans;
	
	public	Renderer	shadowRender;
	public	Transform	shadowTrans;
	
	/// <summary>
	/// Walking speed; ProcessAnimation overwrites it with 0.18 whenever a run starts.
	/// </summary>
	public	float	moveSpeed;
	public	LayerMask	hitMask;
	
	/// <summary>
	/// Starting hp is whatever the inspector sets; Start copies it into maxHp, so an inspector
	/// maxHp is replaced.
	/// </summary>
	public	int hp;
	public	int maxHp;
	/// <summary>
	/// Last hp shown on the bar, so the bar value is only recomputed when hp actually changed.
	/// </summary>
	public	int	oldHp;
	
	public	Animation cameraShakeAnim;
	/// <summary>
	/// Foot bone whose local y is watched to time footstep shakes and sounds while running.
	/// </summary>
	public	Transform footStepBoneTrans;
	/// <summary>
	/// Edge latch for footsteps: cleared when the foot touches down and re-armed when it lifts, so
	/// each step fires once.
	/// </summary>
	private	bool	footStepTrigger = true;
	
	private	AudioController	publicAudio;

	/// <summary>
	/// hpBar01 jumps straight to the current hp fraction; hpBar02 trails behind it to show recent
	/// damage.
	/// </summary>
	public	tk2dUIProgressBar	hpBar01;
	public	tk2dUIProgressBar	hpBar02;
	
	/// <summary>
	/// Cleared for 0.35 s after each damage number by YieldHp, freezing the trailing bar briefly
	/// before it catches up.
	/// </summary>
	private bool canHp02 = true;
	
	/// <summary>
	/// Reused buffer for the sphere-cast results of Attack and the dash hit checks.
	/// </summary>
	private	RaycastHit[]	hits;
	private	RaycastHit	hit;
	/// <summary>
	/// Base damage. Attack deals a random whole value from atk-1 to atk+1 (7 to 9), the landing
	/// smash sends atk*1.2 (9.6), and the dash sends atk, or atk/2 rounded (4) to layer 9.
	/// </summary>
	private	int	atk = 8;
	
	private	Transform	spitPrefab;
	private	Transform	spitInstance;
	
	private	bool	jump;
	/// <summary>
	/// Player position captured at take-off; Jumping steers toward it for the whole airborne phase.
	/// </summary>
	private	Vector3	targetPos;
	/// <summary>
	/// Horizontal speed chosen so the leap covers the take-off distance in exactly the 1.23 s
	/// airborne wait.
	/// </summary>
	private	float	jumpMoveSpeed;
	
	private	Collider[]	hits02;
	private	Collider	hit02;
	
	private	Transform	fallSmashSmokePrefab;
	private	Transform	fallSmashSmokeInstance01;
	private	Transform	fallSmashSmokeInstance02;
	
	/// <summary>
	/// Number of DashTurn passes completed in the current charge; the fifth pass ends the charge.
	/// </summary>
	private	int	dashNum;
	
	/// <summary>
	/// Critical multiplier: on a critical hit, a damage of 8 becomes RoundToInt(16) = 16.
	/// </summary>
	private	float	criBuffer = 2;
	private	float	cri;
	private	int	dmg;
	
	/// <summary>
	/// Set once Dead has been started, so Update does not start it again while hp stays at or below
	/// zero.
	/// </summary>
	private	bool	dead;
	
	private	Transform	bombExpPrefab;
	private	Transform	bombExpInstance;
	private	Transform	magicGlowPrefab;
	private	Transform	magicGlowInstance;
	
	//! HP BAR display -------------------------------------------------------
	public	virtual	void	HpBarCtrl ()
	{
		// Recompute the fill only when hp changes. Example: hp 150 of maxHp 300 gives 0.5;
		// multiplying by 1.0f forces float division.
		if(hp != oldHp)
		{
			hpBar01.Value = hp * 1.0f / maxHp;
			oldHp = hp;
		}
		
		// The trailing bar eases toward a target 0.003 below the main bar, so it actually drops
		// under it and the > test stops further easing. At 60 fps the lerp factor is about 0.092,
		// closing roughly 9% of the gap per frame, unless YieldHp has paused it.
		if(hpBar02.Value > hpBar01.Value && canHp02) hpBar02.Value = Mathf.Lerp(hpBar02.Value , hpBar01.Value - 0.003f , Time.deltaTime * 5.5f);
	}
	
	public	virtual	IEnumerator	YieldHp ()
	{
		// Pauses the trailing bar so each hit shows a short hold before the drain; DamageText
		// restarts this coroutine on every hit, extending the hold.
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	//! HP BAR display -------------------------------------------------------

	
	//!---------------- Common Function -------------------
    public virtual void Awake ()
    {
    	// Every lookup here uses FindWithTag or Find; a missing tag or name makes the chained
    	// GetComponent throw, so the scene must contain all of these objects.
    	publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
    	
    	thisTrans = (Transform)GetComponent(typeof(Transform));
    	
    	par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
    	
    	// The animation child and the MoveCtrl bone are found by path under this object, so
    	// renaming them in the hierarchy breaks AnimMove and every facing check.
    	thisAnimTrans = transform.Find("BossAnim");
    	moveCtrl = transform.Find("BossAnim/Root/MoveCtrl");
        thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
        render = (SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(SkinnedMeshRenderer));
        
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
        
        modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
        spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
        
        // Arena edges are found by object name and must exist before Spit, Dashing or DashTurn
        // run.
        boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
        boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
        boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
    }
    
    public virtual void Start ()
    {
    	// The player must be tagged "Player" by Start, since nearly every method measures against
    	// targetTrans.
    	targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
    	
    	shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
    	
	    // Prefab lookups use string keys into named PoolManager pools; each key must be registered
	    // in its pool, and BombExp and SpiderBossSpit come from "GamePool", the rest from
	    // "PublicPool".
	    deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		fallSmashSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		
		spitPrefab = PoolManager.Pools["GamePool"].prefabs["SpiderBossSpit"];
		
		smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
	
    	// Faces the player immediately, so the boss does not spend its first frame turned the
    	// wrong way.
    	FlipCharacter();
    	
    	maxHp = hp;
    }    
    //!---------------- Common Function -------------------
    
    
    //!---------------- Boss Main Function -------------------
    public virtual void Update ()
    {
    	//! hp bar display ------------
    	HpBarCtrl();

    	//poison fly allow hp drop below 0
        if(hp <= 0 && !dead)
        {
        	// Death is detected here rather than only in the damage handlers, so hp reduced by any
        	// path (including burn or electric damage) still starts the sequence exactly once.
        	StartCoroutine("Dead");
        	dead = true;
        }
        
        if(canMove)
        {
	        // Only picks Run or Idle when no attack clip is playing, so attack clips are not
	        // crossfaded away.
	        if(!isAttack) ProcessAnimation();
	        
	    	//! footStepShake -------------------------------------------------
	    	if(thisAnim.IsPlaying("Run"))
	    	{
		    	if(footStepTrigger)
		    	{
		    		// Fires the shake and footstep sound when the foot bone drops to 0.023 or
		    		// below; Stop before Play restarts the shake clip even if the previous step's
		    		// shake is still playing.
		    		if(footStepBoneTrans.localPosition.y <= 0.023f)
			    	{
				    	cameraShakeAnim.Stop("FistStepShake");   
				   		cameraShakeAnim.Play("FistStepShake");
				   		
				   		AudioController.Play("BossFootstep");
				   		
				   		footStepTrigger = false;
			    	}
		    	}
		    	else
		    	{
		    		if(footStepBoneTrans.localPosition.y > 0.023f)
		    		{
		    			footStepTrigger = true;
		    		}
		    	}
	    	}
	    	//! footStepShake --------------------------------------------------------------------
	        
	        AnimMove();
	        // Root motion, facing, walking and the attack movers all run before the mode logic, so
	        // their flags come from the previous frame's clip checks at the bottom of this block.
	        FlipCharacter();
	        
	        if(!isAttack) Follow();
	        
	        Dashing();
	        Jumping();
	       
	        // Attack timers only advance while the boss is fully idle, so time spent attacking or
	        // with a flag armed does not count toward the next attack.
	        if(!atkMode && !spurtMode && !jumpMode && !dashMode && !isAttack)
   			{
				atkTime += Time.deltaTime;
				spurtTime += Time.deltaTime;
				dashTime += Time.deltaTime;
				jumpTime += Time.deltaTime;
			}
			
			if(atkMode || spurtMode || jumpMode)
			{
				atkWaitTime += Time.deltaTime;
				
				// An armed attack that Follow could not fire within 3 s (player out of range, or
				// not on layer 10) is dropped and its timer restarted, so the boss cycles to other
				// options.
				if(atkWaitTime >= 3)
				{
					atkWaitTime = 0;
					if(atkMode)
					{
						atkMode = false;
						atkTime = 0;
					}
					
					if(spurtMode)
					{
						spurtMode = false;
						spurtTime = 0;
					}
					
					if(jumpMode)
					{
						jumpMode = false;
						jumpTime = 0;
					}
				}
			}
			
			// Only one of these three flags can be armed at a time, and the checks run in order,
			// so on a frame where several timers qualify the close strike wins, then spit, then
			// leap. Thresholds are re-rolled every frame; with integer arguments Random.Range
			// excludes the upper bound.
			if(atkTime >= Random.Range(1,2) && !atkMode && !spurtMode && !jumpMode && !dashMode && !isAttack)
			{
				atkMode = true;
				atkTime = 0;
			}

			if(spurtTime >= Random.Range(3,6) && !atkMode && !spurtMode && !jumpMode && !dashMode && !isAttack)
			{
				spurtMode = true;
				spurtTime = 0;
			}
			
			if(jumpTime >= Random.Range(4,6) && !atkMode && !spurtMode && !jumpMode && !dashMode && !isAttack)
			{
				jumpMode = true;
				jumpTime = 0;
			}
				
			// The charge ignores the other armed flags and only waits for no attack clip to be
			// playing; Dash clears the armed flags itself. With the 10 to 17 threshold re-rolled
			// each frame, once dashTime passes 10 a roll low enough usually comes within a few
			// frames.
			if(dashTime >= Random.Range(10, 18) && !isAttack)
			{
				StartCoroutine("Dash");
				dashTime = 0;
			}
			
			
			// isAttack and dashMode are read from clips rather than set by the coroutines; because
			// Dashing replays the Dash clip every frame, both stay true until DashStop stops it.
			if(thisAnim.IsPlaying("Attack") || thisAnim.IsPlaying("Jump") || thisAnim.IsPlaying("DashR") || thisAnim.IsPlaying("Dash") || thisAnim.IsPlaying("Spurt")) isAttack = true; else isAttack = false;
			if(thisAnim.IsPlaying("DashR") || thisAnim.IsPlaying("Dash")) dashMode = true; else dashMode = false;
	        
	        // Both burn effects tick inside the canMove block, so their durations do not advance
	        // while the AI is off.
	        SpawnBurn();
	        SpawnBurn02();
        }
    }
    
    /// <summary>
    /// Facing is only updated when not attacking, so a committed attack keeps its direction. Each
    /// mirrored part is only rewritten when its sign is wrong, and equal x positions leave
    /// everything unchanged.
    /// </summary>
    public virtual void FlipCharacter ()
    {
    	if(!isAttack)
		{
		    // Player to the right: scale x becomes -1 (facing +x), with the boundary moved to
		    // +0.024 and the shadow to -0.0413.
		    if(thisTrans.position.x < targetTrans.position.x)
		    {
		    	if(thisAnimTrans.localScale.x > 0)
		    	{
					thisAnimTrans.localScale = new Vector3(-1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				
				if(boundryTrans.localPosition.x < 0)
				{
					boundryTrans.localPosition = new Vector3(0.024f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
				
				if(shadowTrans.localPosition.x > 0)
				{
					shadowTrans.localPosition = new Vector3(-0.0413f, shadowTrans.localPosition.y, shadowTrans.localPosition.z);
				}
		    }
		    else if(thisTrans.position.x > targetTrans.position.x)
		    {
		    	if(thisAnimTrans.localScale.x < 0)
		    	{
					thisAnimTrans.localScale = new Vector3(1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				
				if(boundryTrans.localPosition.x > 0)
				{
					boundryTrans.localPosition = new Vector3(-0.024f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
				
				if(shadowTrans.localPosition.x < 0)
				{
					shadowTrans.localPosition = new Vector3(0.0413f, shadowTrans.localPosition.y, shadowTrans.localPosition.z);
				}
		    }
	    }
    }
    
    public virtual void ProcessAnimation ()
    {
    	// Uses the movement left over from the previous frame's Follow, Jumping or Dashing; any
    	// nonzero x or z counts as walking.
    	if(movement.x != 0 || movement.z != 0)
    	{		
    		thisAnim.CrossFade("Run" , 0.1f);
    		moveSpeed = 0.18f;
    	}
    	else if(movement.x == 0 && movement.z == 0)
    	{
    		thisAnim.CrossFade("Idle" , 0.1f);
    	}
		
    	// When the movement opposes the facing the Run clip plays at -1.28, so the boss steps
    	// backward while still facing the player. Example: scale x positive (facing left) and
    	// movement.x > 0 gives speed -1.28.
    	if(thisAnimTrans.localScale.x > 0)
    	{
    		if(movement.x < 0) thisAnim["Run"].speed = 1.28f;
    		if(movement.x > 0) thisAnim["Run"].speed = -1.28f;
    	}
    	
    	if(thisAnimTrans.localScale.x < 0)
    	{
    		if(movement.x < 0) thisAnim["Run"].speed = -1.28f;
    		if(movement.x > 0) thisAnim["Run"].speed = 1.28f;
    	}
    }
    
    public virtual void AnimMove ()
    {
    	// The MoveCtrl bone's x scale becomes a world-space speed at 0.7 units per second per unit
    	// of scale, mirrored by the facing sign. Example: bone scale 0.2 gives 0.14, or -0.14 when
    	// facing right.
    	if(thisAnimTrans.localScale.x > 0) animMove.x = moveCtrl.localScale.x * 0.7f;
    	else animMove.x = -moveCtrl.localScale.x * 0.7f;
	    
	    animMove.y = verticalSpeed;
	    thisTrans.Translate(animMove * Time.deltaTime);
    }
    
    public virtual void Follow ()
	{	
		// The boss moves when it is more than 0.28 away in x, under 0.1 away in x (too close to
		// bite), or more than 0.02 off in z. Otherwise it holds still, which prevents jitter.
		if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.28f || (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.1f || Mathf.Abs(thisTrans.position.z - targetTrans.position.z) > 0.02f))
		{
			// The goal is a point 0.27 from the player on the boss's own side. Example: boss x
			// 1.0, player x 0.5 gives x -0.23, moving in; boss x 0.55 gives +0.22, backing off to
			// the gap.
			if(thisTrans.position.x > targetTrans.position.x) movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x + 0.27f , 0 , targetTrans.position.z - thisTrans.position.z);
			else if(thisTrans.position.x < targetTrans.position.x) movement = thisTrans.TransformDirection(targetTrans.position.x - thisTrans.position.x - 0.27f , 0 , targetTrans.position.z - thisTrans.position.z);
		}
		else
		{
			movement = new Vector3(0 , 0 , 0);
		}
		
		
		// The close strike needs both x within 0.28 and z within 0.02, and the player object on
		// layer 10; AttackTest still refuses while any attack clip plays.
		if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.28f)
		{
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.02f && atkMode)
			{
				if(targetTrans.gameObject.layer == 10)
				{
					AttackTest();
				}
			}
		}
		
		// Spit needs only x within 0.6, and the leap has no range limit; both also require the
		// player on layer 10.
		if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.6f && spurtMode)
		{
			if(targetTrans.gameObject.layer == 10)
			{
				SpurtTest();
			}
		}	
		
		if(jumpMode)
		{
			if(targetTrans.gameObject.layer == 10)
			{
				JumpTest();
			}
		}	
		
		
		// Only the direction is kept, so speed is moveSpeed regardless of distance; a zero vector
		// stays zero after Normalize.
		movement.Normalize();
	    
	    movement.y = movement.y + verticalSpeed;
	    
	    movement.x = movement.x * moveSpeed;
	    movement.z = movement.z * moveSpeed;
	    
	    movement *= Time.deltaTime;
	    
	    // Both ProcessAnimation and the movement here are skipped during attacks, leaving motion
	    // to AnimMove, Jumping or Dashing.
	    if(!isAttack) thisTrans.Translate(movement);
	}	
	
	
	public virtual IEnumerator Attack ()
	{
		// Disarming first stops Follow from starting a second strike while this one winds up.
		atkMode = false;
		atkWaitTime = 0;
		
		thisAnim.Play("Attack" , PlayMode.StopAll);
		AudioController.Play("SpiderShow");
		
		// The hit is resolved 0.69 s into the clip, at the strike frame, not when the attack
		// starts.
		yield return new WaitForSeconds (0.69f);
		
		AudioController.Play("SpiderAttack");   
		AudioController.Play("SpiderBossAttack");
		
		cameraCtrl.Shake02();
		
        // Facing right (scale x <= 0): the cast starts 0.15 behind on the left and sweeps 0.6
        // toward +x with a slight upward tilt; the else branch mirrors it.
        if(thisAnimTrans.localScale.x <= 0)
	    {
		    hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.15f, 0.15f, 0) , 0.1f, new Vector3 (1, 0.3f , 0), 0.6f, hitMask.value);
	        
	        for(int i =0 ; i < hits.Length; i++)
		    {
		        hit = hits[i];
		        
			    // Layer 10 hits receive a side-specific cutter damage message; layer 24 hits are
			    // flipped, damaged and staggered. The damage is rolled separately for each hit.
			    if(hit.collider.gameObject.layer == 10)
			    {
			        hit.collider.SendMessage("ProcessHpCutterL" , Random.Range(atk - 1 , atk + 2) , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
			    }
			    else if(hit.collider.gameObject.layer == 24)
			    {
		    		hit.collider.SendMessage("FlipL" , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("ProcessHp" , Random.Range(atk - 1 , atk + 2) , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
			    }
		    }
	    }
	    else
	    {    	
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.15f, 0.1f, 0) , 0.1f, new Vector3 (-1, 0.3f ,0), 0.6f, hitMask.value);
			
			for(int i =0 ; i < hits.Length; i++)
		    {
		        hit = hits[i];
		        
			    if(hit.collider.gameObject.layer == 10)
			    {
			        hit.collider.SendMessage("ProcessHpCutterR" , Random.Range(atk - 1 , atk + 2) , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
			    }
			    else if(hit.collider.gameObject.layer == 24)
			    {
		    		hit.collider.SendMessage("FlipR" , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("ProcessHp" , Random.Range(atk - 1 , atk + 2) , SendMessageOptions.DontRequireReceiver);
			        hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
			    }
		    }
		}
	}
	
	public virtual IEnumerator Spurt ()
	{
		// A spit volley cancels any pending close strike, so the two never resolve together.
		StopCoroutine("Attack");

		spurtMode = false;
		atkWaitTime = 0;
		
		AudioController.Play("SpiderShow");
		AudioController.Play("SpiderBossLaugh");
		
		thisAnim.Play("Spurt" , PlayMode.StopAll);
		
		// Five spits: the first at 0.83 s, then every 0.33 s, then 0.51 s more before returning to
		// Idle, 2.66 s in all.
		yield return new WaitForSeconds (0.83f);
		
		AudioController.Play("SpiderAttack");   
		cameraCtrl.Shake04();
		Spit();
		
		yield return new WaitForSeconds (0.33f);
		
		AudioController.Play("SpiderAttack");   
		cameraCtrl.Shake04();
		Spit();
		
		yield return new WaitForSeconds (0.33f);
		
		AudioController.Play("SpiderAttack");  
		cameraCtrl.Shake04(); 
		Spit();
		
		yield return new WaitForSeconds (0.33f);
		
		AudioController.Play("SpiderAttack");   
		cameraCtrl.Shake04();
		Spit();
		
		yield return new WaitForSeconds (0.33f);
		
		AudioController.Play("SpiderAttack");   
		cameraCtrl.Shake04();
		Spit();
		
		yield return new WaitForSeconds (0.51f);
		
		// Stopping all clips before playing Idle ends the Spurt clip, which lets Update clear
		// isAttack.
		thisAnim.Stop();
		thisAnim.Stop("Spurt");
		thisAnim.Play("Idle" , PlayMode.StopAll);
	}
	
	
	public virtual void Spit ()
	{
		Vector3 targetPos;
		
		// Near a wall the aim point is pulled 0.6 inside it so the random ±0.6 spread stays in the
		// arena. Example: left edge at -1, player at -0.7: the target x is -0.4 ±0.6, between -1.0
		// and 0.2.
		if(targetTrans.position.x - boundryLeft.position.x < 0.6f)
		{
			// Height is fixed at 0.2 and depth is random across the arena's z band, widened by
			// 0.05 at each end.
			targetPos = new Vector3(boundryLeft.position.x + 0.6f + Random.Range(-0.6f, 0.6f) , 0.2f , Random.Range((boundryUp.position.z - 0.05f) , (boundryDown.position.z + 0.05f)));
		} 
		else if(boundryRight.position.x - targetTrans.position.x < 0.6f)
		{
			targetPos = new Vector3(boundryRight.position.x - 0.6f + Random.Range(-0.6f, 0.6f) , 0.2f , Random.Range((boundryUp.position.z - 0.05f) , (boundryDown.position.z + 0.05f)));
		}
		else
		{
			targetPos = new Vector3(targetTrans.position.x + Random.Range(-0.6f, 0.6f) , 0.2f , Random.Range((boundryUp.position.z - 0.05f) , (boundryDown.position.z + 0.05f)));
		}
		
		// The spit starts 0.16 ahead of the boss on its facing side and 0.098 deeper in z, then
		// receives its landing point through the Move message.
		if(thisAnimTrans.localScale.x > 0) spitInstance = PoolManager.Pools["GamePool"].Spawn(spitPrefab, thisTrans.position + new Vector3(-0.16f , 0 , 0.098f), Quaternion.Euler(0,0,0));
		else spitInstance = PoolManager.Pools["GamePool"].Spawn(spitPrefab, thisTrans.position + new Vector3(0.16f , 0 , 0.098f), Quaternion.Euler(0,0,0));
		
		spitInstance.SendMessage("Move" , targetPos , SendMessageOptions.DontRequireReceiver);
	}
	
	
	public virtual void AttackTest ()
	{
		// These three gates are the only places the attack coroutines start outside Update; they
		// refuse while any attack clip plays, so attacks never overlap.
		if(!isAttack)StartCoroutine("Attack");
	}
	
	public virtual void SpurtTest ()
	{
		if(!isAttack)StartCoroutine("Spurt");
	}
	
	public virtual void JumpTest ()
	{
		if(!isAttack)StartCoroutine("Jump");
	}
	
	public virtual void Jumping ()
	{
		// Runs only between take-off and landing of Jump, and yields to a charge, whose own motion
		// takes over.
		if(jump == true && !dashMode)
		{
			// Re-aims at the fixed take-off target each frame; near the target the normalized
			// direction can swing across it.
			movement = thisTrans.TransformDirection(targetPos.x - thisTrans.position.x , 0 , targetPos.z - thisTrans.position.z);
			movement.Normalize();
				
	    	movement.x = movement.x * jumpMoveSpeed;
		    movement.z = movement.z * jumpMoveSpeed;
		    
		    movement *= Time.deltaTime;
		    
		    thisTrans.Translate(movement);
		}
	}
	
	public virtual IEnumerator Jump ()
	{
		// Disarms immediately so Follow does not restart the leap while the take-off clip plays.
		jumpMode = false;
		jumpTime = 0;
		
		
		thisAnim.Play("Jump");
		
		yield return new WaitForSeconds (0.67f);
		
		AudioController.Play("SpiderBossLaugh");
		
		targetPos = targetTrans.position;
		// Example: a take-off 0.9 away gives 0.9 / 1.23 ≈ 0.73 units per second, landing as the
		// 1.23 s wait ends.
		jumpMoveSpeed = (Vector3.Distance(targetPos , thisTrans.position)/1.23f);
		
		
		// The boss switches to layer 14 and tells the player BossBoundryOff until 0.4 s after
		// landing.
		gameObject.layer = 14;
		targetTrans.gameObject.SendMessage("BossBoundryOff");
		
		// Taking off ends either burn state early and restores the normal color.
		if(burn)
		{
			burn = false;
			burnTime = 0;
			modifyColor.ColorRecover();
		}
		
		if(burn02)
		{
			burn02 = false;
			burnTime = 0;
			modifyColor.ColorRecover();
		}
		
		jump = true;
		
		// Same facing rules as FlipCharacter, repeated here because FlipCharacter does nothing
		// while the Jump clip sets isAttack.
		if(thisTrans.position.x < targetTrans.position.x)
	    {
	    	if(thisAnimTrans.localScale.x > 0)
	    	{
				thisAnimTrans.localScale = new Vector3(-1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			}
			
			if(boundryTrans.localPosition.x < 0)
			{
				boundryTrans.localPosition = new Vector3(0.024f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
			}
			
			if(shadowTrans.localPosition.x > 0)
			{
				shadowTrans.localPosition = new Vector3(-0.0413f, shadowTrans.localPosition.y, shadowTrans.localPosition.z);
			}
	    }
	    else if(thisTrans.position.x > targetTrans.position.x)
	    {
	    	if(thisAnimTrans.localScale.x < 0)
	    	{
				thisAnimTrans.localScale = new Vector3(1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			}
			
			if(boundryTrans.localPosition.x > 0)
			{
				boundryTrans.localPosition = new Vector3(-0.024f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
			}
			
			if(shadowTrans.localPosition.x < 0)
			{
				shadowTrans.localPosition = new Vector3(0.0413f, shadowTrans.localPosition.y, shadowTrans.localPosition.z);
			}
	    }
		
		yield return new WaitForSeconds (1.23f);
		
		jump = false;
		
		cameraCtrl.Shake04();
		AudioController.Play("FallGround");
		AudioController.Play("SpiderBossAttack");
		
		// The landing hits everything in hitMask within 0.25, with no layer check, choosing a
		// random left or right cutter message per collider.
		hits02 = Physics.OverlapSphere(thisTrans.position , 0.25f, hitMask.value);
		    
		for(int i = 0; i < hits02.Length; i ++)
		{
			hit02 = hits02[i];
			int side;
			side = Random.Range(0, 2);
				
			if(side == 0) hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterL" , atk * 1.2f , SendMessageOptions.DontRequireReceiver);
			if(side == 1) hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterR" , atk * 1.2f , SendMessageOptions.DontRequireReceiver);
		    	
		    
		    hit02.GetComponent<Collider>().SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
		}
		
		if(thisAnimTrans.localScale.x > 0) fallSmashSmokeInstance01 = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0.026f, -0.0156f , 0.038f), Quaternion.Euler(0,0,0));
		else fallSmashSmokeInstance01 = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(-0.026f, -0.0156f , 0.038f), Quaternion.Euler(0,0,0));
		
		// One random mirror is shared by both smoke puffs, which spawn 0.1 s apart on the facing
		// side and despawn after 0.6 s.
		int scaleDir = Random.Range(1, 3);
		if(scaleDir == 1) fallSmashSmokeInstance01.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		else fallSmashSmokeInstance01.localScale = new Vector3(-1.4f, 1.4f, 1.4f);
		
		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance01, 0.6f);  
		fallSmashSmokeInstance01 = null;
		
		yield return new WaitForSeconds (0.1f);
		
		if(thisAnimTrans.localScale.x > 0) fallSmashSmokeInstance02 = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0.026f, -0.0156f , 0.038f), Quaternion.Euler(0,0,0));
		else fallSmashSmokeInstance02 = PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(-0.026f, -0.0156f , 0.038f), Quaternion.Euler(0,0,0));
		
		if(scaleDir == 1) fallSmashSmokeInstance02.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		else fallSmashSmokeInstance02.localScale = new Vector3(-1.4f, 1.4f, 1.4f);

		PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance02, 0.6f);  
		fallSmashSmokeInstance02 = null;
		
		yield return new WaitForSeconds (0.4f);
		
		// Restores the normal layer and the player's boundary only after the landing effects
		// finish.
		gameObject.layer = 9;
		targetTrans.gameObject.SendMessage("BossBoundryOn");
	}
	
	public virtual IEnumerator Dash ()
	{
		// A charge overrides everything: pending strikes, volleys and leaps are stopped and all
		// armed flags and timers cleared.
		StopCoroutine("Attack");
		StopCoroutine("Spurt");
		StopCoroutine("Jump");
		
		atkMode = false;
		atkTime = 0;
		spurtMode = false;
		spurtTime = 0;
		jumpMode = false;
		jumpTime = 0;
		atkWaitTime = 0;
		
		thisAnim.Play("DashR");
		AudioController.Play("SpiderShow");
		
		// The DashR windup lasts 1.6 s; the boss only becomes a moving, damaging charge after it.
		yield return new WaitForSeconds (1.6f);
		
		gameObject.layer = 14;
		
		targetTrans.gameObject.SendMessage("BossBoundryOff");
		
		dashing = true;
		
		AudioController.Play("SpiderBossLaugh");
		AudioController.Play("BossRush2");
		
		// The first pass runs 2.3 s before DashTurn moves the boss to the far side and starts the
		// cycle of passes.
		yield return new WaitForSeconds (2.3f);
		
		StartCoroutine("DashTurn");
		if(dashing)AudioController.Play("BossRush");
	}
	
	public virtual	void	Dashing ()
	{
		if(dashing)
		{
			// The smoke and shake timers run only while dashing; shakes happen only while the boss
			// is between the arena edges, not while it runs in from outside.
			dashSmokeTime += Time.deltaTime;
			if(dashSmokeTime >= 0.07f)
			{
				if(thisAnimTrans.localScale.x > 0) gameObject.SendMessage("ChargeSmokeR" , SendMessageOptions.DontRequireReceiver);
				else gameObject.SendMessage("ChargeSmokeL" , SendMessageOptions.DontRequireReceiver);
				dashSmokeTime = 0;
			}
			
			dashShakeTime += Time.deltaTime;
			if(dashShakeTime >= 0.12f)
			{
				if(thisTrans.position.x > boundryLeft.position.x && thisTrans.position.x < boundryRight.position.x) cameraCtrl.Shake();
				dashShakeTime = 0;
			}
		
			thisAnim.Play("Dash");
			
			
			// Charges move at a fixed 1 unit per second along the facing direction and ignore the
			// player's position, apart from the z alignment DashTurn sets.
			if(thisAnimTrans.localScale.x < 0) movement = new Vector3(1 , 0 , 0);
			if(thisAnimTrans.localScale.x > 0) movement = new Vector3(-1 , 0 , 0);
			
			movement.Normalize();
	   
		    movement.y = movement.y + verticalSpeed;
		    
		    movement.x = movement.x * 1;
		    movement.z = movement.z * 1;
		    
		    movement *= Time.deltaTime;
		    
		    thisTrans.Translate(movement);
		    
		    // Hit checks run every 0.03 s, so a target can be reported many times during one pass.
		    dashAtkTime += Time.deltaTime;
		    if(dashAtkTime >= 0.03f)
		    {
		        if(thisAnimTrans.localScale.x < 0)
		        {
		    		// Moving +x: the 0.11-radius cast starts 0.2 behind and sweeps 0.32 forward;
		    		// the else branch mirrors it.
		    		hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.2f, 0.15f, -0.02f) , 0.11f, new Vector3 (1, 0.3f, 0), 0.32f, hitMask.value);
		        	        
				    for(int i =0 ; i < hits.Length; i++)
				    {
				        hit = hits[i];
				           
				        if(hit.collider.gameObject.layer == 10)
				        {
				           	hit.collider.SendMessage("ProcessHpOnceL" , atk , SendMessageOptions.DontRequireReceiver);  
				           	hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
				        }
				        else if(hit.collider.gameObject.layer == 24)
				        {
				    		hit.collider.SendMessage("FlipL" , SendMessageOptions.DontRequireReceiver);
				    		hit.collider.SendMessage("ProcessHpFall" , atk , SendMessageOptions.DontRequireReceiver);
				    		hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
				        }
				        else if(hit.collider.gameObject.layer == 9)
				        {
				    		hit.collider.SendMessage("FlipL" , SendMessageOptions.DontRequireReceiver);
				    		// atk/2 is integer division before rounding, so atk 8 sends 4.
				    		hit.collider.SendMessage("ProcessHpThrowHit" , Mathf.RoundToInt(atk/2) , SendMessageOptions.DontRequireReceiver);
				    		hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
				        }
				    }
			    }
			    else
			    {    	
					hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.2f, 0.15f, -0.02f) , 0.11f, new Vector3 (-1, 0.3f ,0), 0.32f, hitMask.value);
					
					for(int i =0 ; i < hits.Length; i++)
				    {
				        hit = hits[i];
				        
					    if(hit.collider.gameObject.layer == 10)
					    {
					        hit.collider.SendMessage("ProcessHpOnceR" , atk , SendMessageOptions.DontRequireReceiver);  
				           	hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
					    }
					    else if(hit.collider.gameObject.layer == 24)
					    {
					    	hit.collider.SendMessage("FlipR" , SendMessageOptions.DontRequireReceiver);
					        hit.collider.SendMessage("ProcessHp" , atk , SendMessageOptions.DontRequireReceiver);
					        hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
					    }
					    else if(hit.collider.gameObject.layer == 9)
				        {
				    		hit.collider.SendMessage("FlipR" , SendMessageOptions.DontRequireReceiver);
				    		hit.collider.SendMessage("ProcessHpThrowHit" , Mathf.RoundToInt(atk/2) , SendMessageOptions.DontRequireReceiver);
				    		hit.collider.SendMessage("StageAtk" , 1 , SendMessageOptions.DontRequireReceiver);
				        }
				    }
			    }
			    
			    dashAtkTime = 0;
		    }
		    
		    // After the fifth turn the charge ends once the boss is a third of the way into the
		    // arena. Example: edges -1 and 2 (width 3): entering from the left it ends at x >= 0,
		    // from the right at x <= 1.
		    if(dashNum >= 5)
		    {
		    	if(thisAnimTrans.localScale.x < 0)
		    	{
		    		if(thisTrans.position.x >= boundryLeft.position.x + (boundryRight.position.x - boundryLeft.position.x) / 3) StartCoroutine("DashStop");
		    	}
		    	else if(thisAnimTrans.localScale.x > 0)
		    	{
		    		if(thisTrans.position.x <= boundryRight.position.x - (boundryRight.position.x - boundryLeft.position.x) / 3) StartCoroutine("DashStop");
		    	}
		    }
		}
	}
	
	public virtual	IEnumerator DashTurn ()
	{
		// Each call counts a pass, flips the facing and moves the boss 0.2 outside the opposite
		// edge at the player's current depth, so the next pass comes from the other side.
		dashNum += 1;
	
		if(thisAnimTrans.localScale.x < 0)
		{
			thisAnimTrans.localScale = new Vector3(1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			thisTrans.position = new Vector3(boundryRight.position.x + 0.2f, thisTrans.position.y, thisTrans.position.z);
			thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y, targetTrans.position.z);
		}
		else if(thisAnimTrans.localScale.x > 0)
		{
			thisAnimTrans.localScale = new Vector3(-1, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			thisTrans.position = new Vector3(boundryLeft.position.x - 0.2f, thisTrans.position.y, thisTrans.position.z);
			thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y, targetTrans.position.z);
		}

		StartCoroutine(DashSfx());	
		
		// Passes 1 to 4 each schedule another turn 2.3 s later; the fifth does not, leaving the
		// stop check in Dashing to end the charge.
		if(dashNum < 5)
		{
			yield return new WaitForSeconds(2.3f);
			StartCoroutine("DashTurn");
		}

	}
	
	public virtual IEnumerator  DashSfx()
	{
		// The rush sound plays 1.5 s into a pass, and only if the charge is still running.
		yield return new WaitForSeconds(1.5f);
		if(dashing)AudioController.Play("BossRush");
	}
	
	public virtual	void	DashStop ()
	{
		// Resetting dashNum allows a later charge to make all its passes again; the layer and
		// player boundary are restored as at the end of a leap.
		dashing = false;
		dashNum = 0;
				
		gameObject.layer = 9;
		targetTrans.gameObject.SendMessage("BossBoundryOn");
	
		thisAnim.Stop("Dash");
	}
	
	
	
	//!---------------- Common Function -------------------
	public virtual	void	SoundFX ()
	{
		AudioController.Play("HitFresh");
		
		// HitFresh always plays, then HitGround 30% of the time or Hit 70%, and the hurt voice on
		// 10% of hits.
		float randVal01 = Random.value;
		if(randVal01 >= 0.7f) AudioController.Play("HitGround");
		else AudioController.Play("Hit");
		
		float randVal02 = Random.value;
		if(randVal02 >= 0.9f) AudioController.Play("SpiderBossHurt");
	}
	
	public virtual void ProcessHp (int damage)
	{
		// The game logic's hit counter coroutine is restarted, not stacked, on every hit.
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
    	// Critical when a uniform 0..1 roll is below gl.criRate; only the rolled dmg lowers hp,
    	// while the reaction coroutines get the unmultiplied damage.
    	cri = Random.value;
        if(cri < gl.criRate) 
        {
        	dmg = Mathf.RoundToInt(damage * criBuffer);
        	DamageTextCri(dmg);  
        } 
        else 
        {
        	dmg = damage;
        	DamageText(dmg); 
        }
        
        // hp is only lowered while positive, so it can cross zero once and then stays put until
        // Dead hides the boss.
        if(hp > 0) hp -= dmg;
        
        if(hp > 0)
        {
        	// Reaction depends on isGround; any airborne reaction already running is stopped first
        	// so the new hit restarts it.
        	if(isGround)
        	{
        		StopCoroutine("ApplyDamage");
        		StartCoroutine("ApplyDamage" , damage);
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
        		
        		StartCoroutine("ApplyDamageFall" , damage);
        	}
        }
        
        // The killing hit stops every hit reaction and starts the death reaction; Update starts
        // Dead on its next frame.
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
        	StopCoroutine("ApplyDamageFall");
       		StopCoroutine("ApplyDamageFallThrow");
       		StopCoroutine("ApplyDamageFallThrowHit");
       		
       		StopCoroutine("ApplyDamageFallDead");
       		StopCoroutine("ApplyDamageFallDeadThrow");
       		StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
        	StopCoroutine("FallThrowDead");
        	
        	StartCoroutine("ApplyDamageFallDead" , damage);
        }
        
        SoundFX();
	}
	
	
	/// <summary>
	/// Same as ProcessHp except it always uses the airborne reaction.
	/// </summary>
	public virtual void ProcessHpAir (int damage)
	{
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
    	cri = Random.value;
        if(cri < gl.criRate) 
        {
        	dmg = Mathf.RoundToInt(damage * criBuffer);
        	DamageTextCri(dmg);  
        } 
        else 
        {
        	dmg = damage;
        	DamageText(dmg); 
        }
        
        if(hp > 0) hp -= dmg;
        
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
        		
        	StartCoroutine("ApplyDamageFall" , damage);
        }
        
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
        	StopCoroutine("ApplyDamageFall");
       		StopCoroutine("ApplyDamageFallThrow");
       		StopCoroutine("ApplyDamageFallThrowHit");
       		
       		StopCoroutine("ApplyDamageFallDead");
       		StopCoroutine("ApplyDamageFallDeadThrow");
       		StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
        	StopCoroutine("FallThrowDead");
        	
        	StartCoroutine("ApplyDamageFallDead" , damage);
        }
        
        SoundFX();
	}
	
	
	/// <summary>
	/// Unlike the other handlers it neither bumps the hit counter nor plays hit sounds, and it uses
	/// the thrown-hit reactions.
	/// </summary>
	public virtual void ProcessHpThrowHit (int damage)
	{
		cri = Random.value;
        if(cri < gl.criRate) 
        {
        	dmg = Mathf.RoundToInt(damage * criBuffer);
        	DamageTextCri(dmg);  
        } 
        else 
        {
        	dmg = damage;
        	DamageText(dmg); 
        }
        
        if(hp > 0) hp -= dmg;
        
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
        		
        	StartCoroutine("ApplyDamageFallThrowHit" , damage);
        }
        
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
        	StopCoroutine("ApplyDamageFall");
       		StopCoroutine("ApplyDamageFallThrow");
       		StopCoroutine("ApplyDamageFallThrowHit");
       		
       		StopCoroutine("ApplyDamageFallDead");
       		StopCoroutine("ApplyDamageFallDeadThrow");
       		StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
        	StopCoroutine("FallThrowDead");
        	
        	StartCoroutine("ApplyDamageFallDeadThrowHit" , damage);
        }
	}
	
	
	/// <summary>
	/// Same behavior as ProcessHpAir: always the airborne reaction, plus the hit counter and
	/// sounds.
	/// </summary>
	public virtual void ProcessHpFall (int damage)
	{
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
    	cri = Random.value;
        if(cri < gl.criRate) 
        {
        	dmg = Mathf.RoundToInt(damage * criBuffer);
        	DamageTextCri(dmg);  
        } 
        else 
        {
        	dmg = damage;
        	DamageText(dmg); 
        }
        
        if(hp > 0) hp -= dmg;
        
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
	
			StartCoroutine("ApplyDamageFall" , damage);
        }
        
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
        	StopCoroutine("ApplyDamageFall");
       		StopCoroutine("ApplyDamageFallThrow");
       		StopCoroutine("ApplyDamageFallThrowHit");
       		
       		StopCoroutine("ApplyDamageFallDead");
       		StopCoroutine("ApplyDamageFallDeadThrow");
       		StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
        	StopCoroutine("FallThrowDead");
        	
        	StartCoroutine("ApplyDamageFallDead" , damage);
        }
        
        SoundFX();
	}
	
	
	/// <summary>
	/// Flat damage with no critical roll and no hit reaction unless it kills; used by the burn
	/// tick, and silent apart from the damage text.
	/// </summary>
	public virtual void ProcessHpAdd (int damage)
	{
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
        DamageText(damage);

        if(hp > 0) hp -= damage;
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
			StopCoroutine("AllowAtk");        	
			
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
       		
        	StartCoroutine("ApplyDamageFallDead" , damage);
        }
	}
	
	
	/// <summary>
	/// Like ProcessHpAdd but also plays the hit sounds.
	/// </summary>
	public virtual void ProcessHpFreeze (int damage)
	{
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
        DamageText(damage);

        if(hp > 0) hp -= damage;
        if(hp <= 0)
        {
        	if(firstDead) FirstDeadDo();
        	
			StopCoroutine("AllowAtk");        	
			
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");

			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
       		
        	StartCoroutine("ApplyDamageFallDead" , damage);
        }
        
        SoundFX();
	}
	
	
	/// <summary>
	/// Minimal path: damage text and hp loss only; death from it is picked up by Update.
	/// </summary>
	public virtual void ProcessHpElectric (int damage)
	{
		gl.StopCoroutine("HitIncrease");
    	gl.StartCoroutine("HitIncrease" , 1);
    	
        DamageText(damage);

        if(hp > 0) hp -= damage;
        if(hp <= 0 && firstDead) FirstDeadDo();
	}
	
	public virtual void Electric (int damage)
	{
		ProcessHpElectric(damage);
	}
	
	public virtual void IceHurt (int damage)
	{
		ProcessHpFreeze(damage);
	}
	//!---------------- Common Function -------------------
	
	
	//!---------------- Death -------------------
	public virtual void ApplyDamage (float damage)
	{
		// Each reaction restarts the hit particles at 30 per second with a fresh start size
		// between 0.04 and 0.05.
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f , 0.05f);
		par.Play();
	}
	
	public virtual void ApplyDamageFall (float damage)
	{
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f , 0.05f);
		par.Play();
	}
	
	public virtual void ApplyDamageFallDead (float damage)
	{
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f , 0.05f);
		par.Play();
	}
	
	public virtual IEnumerator Dead ()
	{
		// Scoring and game-logic notifications come first, before the visuals begin.
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();
		
		gl.SendMessage("SaveStageProgress" , SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("Wave02Stop" , SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ChangeBossTarget" , SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("UIOut" , SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse" , SendMessageOptions.DontRequireReceiver);
		
		// Moving both the player and the boss to layer 14 and clearing canMove halts the AI and
		// the attacks before the explosions start.
		targetTrans.gameObject.layer = 14;
		canMove = false;
		if(dashing) DashStop();
		gameObject.layer = 14;
		
		// Every attack coroutine is stopped and the leap flag cleared, so no late hit or movement
		// lands during the sequence.
		StopCoroutine("Attack");
		StopCoroutine("Spurt");
		StopCoroutine("Dash");
		StopCoroutine("DashTurn");
		StopCoroutine("Jump");
		jump = false;
		
		thisAnim.Stop();
		
		AudioController.Play("KO");
		gl.SendMessage("KOBG" , SendMessageOptions.DontRequireReceiver);
		
		StartCoroutine(BossTrophy());
		
		StartCoroutine(PlayerFlip());
		
		// Seventeen explosions, each paired with a random death clip, spaced 0.3 s then 0.2 s
		// apart, with a screen flash starting groups of three or four.
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds (0.3f);
		
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.3f);
		BombExp();
		RandomDeadAnim();
		
	    yield return new WaitForSeconds (0.3f);
	    
	    gl.ScreenFlash04();
	    BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds (0.2f);
		
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds (0.2f);
		
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds (0.2f);
		
		gl.ScreenFlash04();
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		yield return new WaitForSeconds (0.2f);
		BombExp();
		RandomDeadAnim();
		
		
		yield return new WaitForSeconds (0.2f);
		
		gl.ScreenFlash03();
		gl.SendMessage("ClearEnemySub" , SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("BossBarOut" , SendMessageOptions.DontRequireReceiver);
		AudioController.Play("SpiderBossDead");
		
		BombExp();
		
		
		
		gameObject.layer = 14;
		// The boss is then hidden and its boundary moved to (100,100,100), so it no longer blocks
		// the player, while four more explosions play at its position.
		render.enabled = false;
		
		shadowRender.enabled = false;
		
		boundryTrans.position = new Vector3(100 , 100 , 100);
		
		yield return new WaitForSeconds (0.2f);
		
		BombExp();
		
		yield return new WaitForSeconds (0.2f);
		
		BombExp();
		
		yield return new WaitForSeconds (0.2f);
		
		BombExp();
	
		
		yield return new WaitForSeconds (2.0f);
		
		// Scoring starts 6.3 s after Dead began, counting every wait in the sequence.
		gl.gameObject.SendMessage("ScoreStart" , SendMessageOptions.DontRequireReceiver);
	}
	
	
	public virtual IEnumerator BossTrophy ()
	{
		// The trophy is granted 1.5 s into the death, and only if gl.usedProps is false.
		yield return new WaitForSeconds(1.5f);
		
		if(!gl.usedProps)
		{
			int value01;
			// A missing save key counts as 0; the hint is shown only the first time the key is
			// written as 1.
			if(ES2.Exists("SpiderBossTrophy")) value01 = ES2.Load<int>("SpiderBossTrophy");
			else value01 = 0;
				
			if(value01 != 1)
			{
				ES2.Save(1 , "SpiderBossTrophy");
				
				gl.ShowTrophyHint(38);
			}
		}
	}
	
	public virtual	void	RandomDeadAnim() 
	{
		// Integer Random.Range excludes the top, giving 1, 2 or 3; stopping all three first lets
		// the same clip restart from its beginning.
		int choice = Random.Range(1, 4);
		
		thisAnim.Stop("Dead01");
		thisAnim.Stop("Dead02");
		thisAnim.Stop("Dead03");
		
		if(choice == 1) thisAnim.Play("Dead01" , PlayMode.StopAll);
		else if(choice == 2) thisAnim.Play("Dead02" , PlayMode.StopAll);
		else thisAnim.Play("Dead03" , PlayMode.StopAll);
		
		AudioController.Play("SpiderBossHurt");
	}
	
	
	public virtual	void	BombExp() 
	{
		// Explosions land randomly within ±0.2 in x and -0.2 to +0.1 in y around the boss; the
		// explosion sits 0.09 deeper in z and the glow 0.14 higher and 0.05 nearer.
		float posX = thisTrans.position.x + Random.Range(-0.2f,0.2f);
		float posY = thisTrans.position.y + Random.Range(-0.2f,0.1f);
		float posZ = thisTrans.position.z;
		
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(posX, posY - 0.015f, posZ + 0.09f), Quaternion.Euler(0,0,0));
	
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(posX , posY + 0.14f , posZ - 0.05f), Quaternion.Euler(35,0,0));
		magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
				
		int	scale;
		scale = Random.Range(0,2);
		
		if(scale == 0) bombExpInstance.localScale = new Vector3(1, bombExpInstance.localScale.y, bombExpInstance.localScale.z);
		else bombExpInstance.localScale = new Vector3(-1, bombExpInstance.localScale.y, bombExpInstance.localScale.z);
				
      
        // The explosion is despawned after 1 + 1/9 ≈ 1.111 s; the glow instance is not despawned
        // here.
        PoolManager.Pools["GamePool"].Despawn(bombExpInstance , 1 + (1f / 9));
        cameraCtrl.Shake04();
		
	}
	
	public virtual IEnumerator PlayerFlip ()
	{
		// After 2 s the player is told to face the boss, ScaleR when the boss is to its right.
		yield return new WaitForSeconds (2.0f);
		
		if(thisTrans.position.x > targetTrans.position.x) targetTrans.gameObject.SendMessage("ScaleR" , SendMessageOptions.DontRequireReceiver);
		else targetTrans.gameObject.SendMessage("ScaleL" , SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual	void	ApplyDamageFallThrowHit (int damage)
	{
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f , 0.05f);
		par.Play();
	}
	
	private	Transform	deadSmokePrefab;
	private	Transform	deadSmokeInstance;
	private	Transform	damagePrefab;
	private	Transform	damageInstance;
	private	Transform	flashPrefab;
	private	Transform	flashInstance;
	
	private	Transform	flashPrefabNew;
	private	Transform	flashInstanceNew;
	
	private	tk2dTextMesh	textMesh;
	
	private	Transform	bloodPrefab;
	private	Transform	bloodInstance;
	
	public	virtual	void	DamageText (int damage)
	{
		// The number spawns 0.2 above the boss, with its offset and rotation following the
		// animation child's rotation.
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0 ,0.2f , -0.01f), thisAnimTrans.rotation);
				
		if(damageInstance != null)
		{	
			gameObject.SendMessage("CoolFlash" , SendMessageOptions.DontRequireReceiver);
			
	        textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
	        textMesh.text = damage.ToString();
	        textMesh.Commit();
	        PoolManager.Pools["PublicPool"].Despawn(damageInstance , 0.7f);
		}
	        
	    // Restarting YieldHp holds the trailing HP bar for another 0.35 s on every hit.
	    StopCoroutine("YieldHp");
	    StartCoroutine("YieldHp");
	    
	    flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0 , 0.1f , 0), Quaternion.Euler(0,0,0));
	    flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0 , 0.1f , 0), Quaternion.Euler(0,0,0));
	    // Both flashes are despawned on their own timers (about 0.417 s and 0.16 s) only if the
	    // pool actually returned an instance.
	    if(flashInstance != null)
	    {
			PoolManager.Pools["PublicPool"].Despawn(flashInstance ,0.4166667f);
	    }
		if(flashInstanceNew != null)
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew , 0.16f);
		}
	    
	    //! blood ------------
		DamageBlood();
	}
	
	/// <summary>
	/// A critical number gets the Cri message and stays 2.2 s instead of 0.7 s; the flash message
	/// goes to the animation child rather than this object.
	/// </summary>
	public	virtual	void	DamageTextCri (int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0 , 0.2f , -0.01f), thisAnimTrans.rotation);
				
		if(damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri"  , SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash"  , SendMessageOptions.DontRequireReceiver);
			
	        textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
	        textMesh.text = damage.ToString();
	        textMesh.Commit();
	        PoolManager.Pools["PublicPool"].Despawn(damageInstance , 2.2f);
		}
	    
	    StopCoroutine("YieldHp");
	    StartCoroutine("YieldHp");
	    
	    flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0 , 0.1f , 0), Quaternion.Euler(0,0,0));
	    flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0 , 0.1f , 0), Quaternion.Euler(0,0,0));
	    if(flashInstance != null)
	    {
			PoolManager.Pools["PublicPool"].Despawn(flashInstance ,0.4166667f);
	    }
		if(flashInstanceNew != null)
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew , 0.16f);
		}
	    
	    //! blood ------------
		DamageBloodCri();
	}
	
	public	virtual	void	DamageBlood ()
	{
		float randVal = Random.value;
		// Normal hits splash blood 40% of the time.
		if(randVal > 0.6f)
		{
			DamageBlood01();
		}
		
	}
	
	public	virtual	void	DamageBloodCri ()
	{
		float randVal = Random.value;
		// Critical hits always bleed: an even chance of one splash or three.
		if(randVal > 0.5f)
		{
			DamageBlood01();
		}
		else
		{
			StartCoroutine (DamageBlood02());
		}
	}
	
	public	virtual	void	DamageBlood01 ()
	{
		// The splash sits 0.038 to 0.12 above the boss, is randomly mirrored at scale 0.58, and is
		// despawned after 0.4 s.
		bloodInstance = PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTrans.position + new Vector3(0, Random.Range(0.038f, 0.12f) , 0.0167f), Quaternion.Euler(35,0,Random.Range(130,-130)));
		
		if(bloodInstance != null)
		{
			int scale;
			scale = Random.Range(1,3);
			
			if(scale == 1) bloodInstance.localScale = new Vector3(0.58f, 0.58f ,0.58f);
			else bloodInstance.localScale = new Vector3(-0.58f, 0.58f ,0.58f);
			
			if (bloodInstance != null) PoolManager.Pools["PublicPool"].Despawn(bloodInstance , 0.4f);  
			bloodInstance = null;
		}
	}
	
	public	virtual	IEnumerator	DamageBlood02 ()
	{
		// The loop runs for i = 0, 1 and 2: three splashes 0.1 s apart.
		for(var i = 0 ; i <= 2 ; i++)
		{
			DamageBlood01();
			yield return new WaitForSeconds (0.1f);
			
		}
	}
	
	
	public	virtual	void	FirstDeadDo ()
	{
		gameObject.SendMessage("DespawnLocator" , SendMessageOptions.DontRequireReceiver);	
		cameraCtrl.Shake04();
		// Clearing the flag makes the locator despawn and the shake happen on the first lethal hit
		// only.
		firstDead = false;
	}
	
	
	/// <summary>
	/// burn (fire, smoke and optional damage) and burn02 (smoke only) are mutually exclusive and
	/// share burnTime and burnDur.
	/// </summary>
	private bool burn;
	private bool burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	/// <summary>
	/// Fire spawns first after 0.3 s, then at random 0.15 to 0.2 s intervals; smoke every 0.06 to
	/// 0.08 s.
	/// </summary>
	private float fireInterval = 0.3f;
	private float smokeTime;
	private float smokeInterval = 0.06f;
	
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	
	private Transform smokePrefab;
	private Transform smokeInstance;
	
	private float burnHurtTime;

	public	virtual	void	Burn (float dur)
	{
		// Switching to this burn cancels burn02 and restarts the duration, so a reapplied burn
		// lasts the full new duration.
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		
		modifyColor.BurnColor();
	}
	
	public	virtual	void	Burn02 (float dur)
	{
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor();
	}
	
	
	public virtual	void	SpawnBurn ()
	{
		if(burn)
		{
			burnTime += Time.deltaTime;
			
			fireTime += Time.deltaTime;
		
			smokeTime += Time.deltaTime;
			
			burnHurtTime += Time.deltaTime;
			// Once a second, and only with gl.skill13Lv above 2, burn deals gl.burnPower, or
			// brings hp down to 5 when hp is between 6 and burnPower. It never takes hp to zero:
			// with burnPower 10, hp 12 drops to 2, hp 8 drops to 5, and hp 5 is untouched.
			if(burnHurtTime >= 1 && gl.skill13Lv > 2)
			{
				burnHurtTime = 0;
				if(hp > gl.burnPower) ProcessHpAdd(gl.burnPower);
				else if(hp > 5 && hp <= gl.burnPower) ProcessHpAdd(hp - 5);
			}
			
			// The color is restored as soon as the shared burnTime reaches the duration given to
			// Burn.
			if(burnTime >= burnDur)
			{
				burn = false;
				burnTime = 0;
				
				modifyColor.ColorRecover();
			}
			
			if(fireTime >= fireInterval)
			{
				// Flames appear at random offsets within ±0.08 in x and -0.08 to +0.04 in y,
				// randomly mirrored, and despawn after 0.466 s. The interval resets only if the
				// spawn succeeded, so a failed spawn is retried next frame.
				smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTrans.position + new Vector3(Random.Range(-0.08f, 0.08f) , Random.Range(-0.08f, 0.04f), 0 ), Quaternion.Euler(0,0,0));
				if(smallFireInstance != null)
				{
					
					int dir;
					dir = Random.Range(0,2);
					
					if(dir == 0) smallFireInstance.localScale = new Vector3(1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
					else smallFireInstance.localScale = new Vector3(-1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
						
					if (smallFireInstance != null) PoolManager.Pools["PublicPool"].Despawn(smallFireInstance , 0.466f);  
					fireInterval = Random.Range(0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
				
			if(smokeTime >= smokeInterval)
			{
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(Random.Range(-0.02f, 0.02f) , 0.05f, 0.1f), Quaternion.Euler(35,0,0));
				
				if(smokeInstance != null)
				{
					// Each puff is shrunk to 50% to 80% of the instance's current scale and
					// mirrored half the time.
					float scaleVal = smokeInstance.localScale.x;
					float rate = scaleVal * Random.Range(0.5f , 0.8f);
					smokeInstance.localScale = new Vector3(rate , rate , rate);
						
					int dir;
					dir = Random.Range(0,2);
					if(dir == 0) smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					
					smokeInstance = null;
				}
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	public virtual	void	SpawnBurn02 ()
	{
		// The smoke-only variant: no flames and no damage, otherwise the same timer and color
		// rules as SpawnBurn.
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
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(Random.Range(-0.02f, 0.02f) , 0.05f, 0.1f), Quaternion.Euler(35,0,0));
				
				if(smokeInstance != null)
				{
					float scaleVal = smokeInstance.localScale.x;
					float rate = scaleVal * Random.Range(0.5f , 0.8f);
					smokeInstance.localScale = new Vector3(rate , rate , rate);
						
					int dir;
					dir = Random.Range(0,2);
					if(dir == 0) smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					
					smokeInstance = null;
				}
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}
	
	
	/// <summary>
	/// CutFall, CutCall, Idle and the shadow methods are single-call hooks that other objects
	/// reach, for example by message.
	/// </summary>
	public virtual	void	CutFall() 
	{
		thisAnim.Play("CutFall");
	}
	
	public virtual	void	CutCall() 
	{
		thisAnim.Play("Call");
	}
	
	public virtual	void	Idle() 
	{
		thisAnim.Play("Idle");
	}
	
	public virtual	void 	ShadowDespawn()
	{
		spawnShadow.DeSpawn();
	}
	
	public virtual	void 	ShadowSpawn()
	{
		spawnShadow.Spawn();
	}
	
	
	
	/// <summary>
	/// Plays the Cut clip for 4.5 s, then turns the AI on; this is a path by which canMove becomes
	/// true.
	/// </summary>
	public virtual	IEnumerator	Cut() 
	{
		thisAnim.Play("Cut");
		
		yield return new WaitForSeconds (4.5f);
		
		thisAnim.Stop("Cut");
		
		CanMove();
		AudioController.Play("SpiderBossLaugh");
	}
	
	public virtual	void	CanMove ()
	{
		canMove = true;
	}
}
