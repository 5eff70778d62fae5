/*
 * Runs one pooled ghost enemy. It never steers the ghost directly: OnSpawned spawns a separate
 * GhostTarget transform, the movement and AI methods push that target around, and Update lerps the
 * ghost's x and z after it. LateUpdate turns the ghost to face its victim and, once SpawnedYield
 * has set ai, runs ProcessAI. ProcessAI chooses Jink, Wander, Follow, a siege route or an approach
 * attack from distance bands and two timers. The incoming damage handlers deal damage or only
 * bounce depending on magicMode, which Switch flips every 15 to 19 seconds. The first time hp
 * reaches zero, a death routine despawns both transforms and drops pickups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo;

[System.Serializable]
public class GhostEnemyCtrl : MonoBehaviour
{
	
	public bool cutThru;
	/// <summary>
	/// Set by AtkStart. While true, ProcessAI counts atkTime toward atkMode; while false, it counts
	/// atkTime2 toward nearMode instead. A hit clears it with 80% chance, and OnDespawned always
	/// clears it.
	/// </summary>
	public bool atkStart;
		
	public float groundHeight;
	
	public float shadowRot;
	
	/// <summary>
	/// Filled by Difficulty on every spawn. The damage handlers subtract only while it is above
	/// zero, so overkill can leave it negative, for example hp 5 hit for 10 ends at -5.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp value pushed to the bar, so HpBarCtrl writes hpBar01 only on frames where hp has
	/// changed.
	/// </summary>
	public int oldHp;
	
	public String headName;
	public bool headUseBloody;
	
	public LayerMask hitMask;
	public LayerMask throwHitMask;
	
	public GameObject targetObj;
	ShareAttr shareAttr;
	public GameObject gl;
	public GameObject cameraObj;
	CameraCtrl cameraCtrl;
	CameraShake cameraShake;
	ModifyColor modifyColor;
	public Renderer faceRenderer;
	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;
	
	Transform enemyHeadPrefab;
	Transform enemyHeadInstance;
	
	/// <summary>
	/// Off from OnDespawned until SpawnedYield turns it on half a second after spawning. While off,
	/// Update does not follow the target transform and LateUpdate does not run ProcessAI.
	/// </summary>
	bool ai;
	
	/// <summary>
	/// Distance bands for ProcessAI, measured from the ghost target to the victim. At or beyond
	/// limitRange the state is Jink, between followStopRange and dodgeRange it is Wander, and
	/// within followRange it is Follow. A distance in none of these bands keeps the previous state.
	/// </summary>
	public float limitRange;

	
	/// <summary>
	/// Also gates the nearMode approach, which runs FollowAttack only while the victim is at least
	/// this far away.
	/// </summary>
	public float dodgeRange;
	
	public float followStopRange;
	
	public float followRange;

	
	public Transform targetTrans;
	PlayerCtrl_Touch playerCtrl;
	public Transform thisTransform;
	public Transform moveCtrl;
	GameLogic gameLogic;
	Renderer thisRender;
	SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	/// <summary>
	/// Shared scratch vector written by every movement method. FollowAttack relies on it keeping
	/// last frame's value when the victim is airborne.
	/// </summary>
	Vector3 movement;
	Vector3 animMove;
	SiegeLogic sL;
	int atkRandom;
	float zPosInterval;
	float posInterval;
	float switchInterval;
	
	/// <summary>
	/// Four wander offsets indexed by wanderX and wanderZ. None is zero, so each wander step has
	/// both an x and a z part.
	/// </summary>
	UnityScript.Lang.Array posArray;
	float atkTimeInterval;
	float atkTimeInterval2;
	
	/// <summary>
	/// Guards the death routines so they run once per spawn; OnSpawned sets it back to true.
	/// </summary>
	bool firstDead = true;
	bool behead;

	/// <summary>
	/// Raised by ProcessAI when atkTime reaches atkTimeInterval. While set, it drives FollowAttack
	/// and clears the siege flags. Each attack routine lowers it again.
	/// </summary>
	public bool atkMode;

	/// <summary>
	/// Each flag, while true, sends the target toward the matching SiegeLogic point. It clears
	/// itself once the point's x is reached, and every damage text call clears all four.
	/// </summary>
	public bool siegeLeft01;
	public bool siegeLeft02;
	public bool siegeRight01;
	public bool siegeRight02;

	string state_Jink = "Jink";
	string state_Wander = "Wander";
	string state_Follow = "Follow";
	/// <summary>
	/// Holds Jink, Wander or Follow from the distance bands, or Attack or Throw while an approach
	/// method runs. The attack routines reset it to Wander when they finish.
	/// </summary>
	public string state;
	
	/// <summary>
	/// Mirrors whether the clip named Attack is playing, refreshed at the end of each Update. While
	/// true, movement methods skip Translate, FlipCharacter holds the facing, and Switch does not
	/// advance its timer.
	/// </summary>
	bool isAttack;
	public float atkTime;
	public float atkTime2;
	
	float moveSwitchTime;
	
	float moveTime;
	float zPosTime;
	float zPos;
	float posTime;
	int wanderX;
	int wanderZ;
	
	float atkAnimSpeed;
	
	Transform moveTargetTrans;
	
	AudioController publicAudio;
	
	/// <summary>
	/// Request flags consumed in Update. selectPlayer is acted on at once; selectFriend stays
	/// raised until a random friend slot turns out non-null.
	/// </summary>
	bool selectPlayer;
	bool selectFriend;

	bool canDodgeRoll;
	float dodgeRollTime;
	
	public bool canRunWater;
	
	/// <summary>
	/// Picks which damage handlers hurt the ghost. ProcessHp, ProcessHpAir and ProcessHpFall hurt
	/// only when it is false; ProcessHpAdd, ProcessHpFire and ProcessHpElectric hurt only when it
	/// is true. Every other case just bounces the ghost.
	/// </summary>
	bool magicMode;
	float switchModeTime;
	/// <summary>
	/// First toggle interval of a spawn is overwritten by OnSpawned with 15 to 19, so this 6
	/// applies only if Switch runs before any spawn.
	/// </summary>
	float switchModeInterval = 6;
	
	Transform boundryLeft;
	Transform boundryRight;
	
	/// <summary>
	/// Shared field index, reused by Update's friend pick and by every attack hit loop.
	/// </summary>
	int i=0;
	
	public bool nearMode;
	
	int a=0;
	
	/// <summary>
	/// Results of the last sphere cast, kept in fields and overwritten by each attack.
	/// </summary>
	RaycastHit[] hits;
	RaycastHit hit;
	
	int atk;
	
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	Transform smokePrefab;
	Transform smokeInstance;
	Transform coinPrefab;
	Transform coinInstance;
	Transform bijouPrefab;
	Transform bijouInstance;
	Transform foodPrefab;
	Transform foodInstance;
	
	SpawnShadow spawnShadow;
	
	public float defRate;
	/// <summary>
	/// Crit multiplier: a crit deals damage times 2, truncated to int.
	/// </summary>
	float criBuffer = 2;
	float cri;
	int dmg;
	
	/// <summary>
	/// Per-spawn budget of skill-based steals, copied from GameLogic in OnSpawned and decremented
	/// by Steal.
	/// </summary>
	int stealNum;
	int stealNumOutfit;
	
	tk2dTextMesh textMesh;
	
	/// <summary>
	/// Required for ProcessHpAir to deal damage. ProcessHpFire in non-magic mode drops it for 0.05
	/// s through CanHurtAir, and the damage text methods and Switch turn it back on.
	/// </summary>
	bool canHurtAir = true;
	
	public bool hpBar_enable = true;
	public Transform hpBarTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// showBar is true for 2.5 s after each hit via ShowHpBar. canHp02 pauses the trailing bar for
	/// 0.35 s via YieldHp.
	/// </summary>
	bool showBar;
	bool canHp02 = true;
	
	Transform ghostTargetPrefab;
	/// <summary>
	/// The pooled transform the AI actually moves. Spawned in OnSpawned at the ghost's position
	/// with zero rotation, and despawned by the death routines.
	/// </summary>
	Transform ghostTargetInstance;
	
	public virtual void Awake ()
	{
		// Requires objects tagged PublicAudio, GameLogic and CameraRoot to exist when this
		// component wakes, since each lookup is dereferenced at once.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		gl= GameObject.FindWithTag ("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent (typeof(GameLogic));
		groundHeight = 0.1981766f;
		cameraObj = GameObject.FindWithTag ("CameraRoot");
		thisTransform = (Transform)gameObject.GetComponent (typeof(Transform));
		// Child paths EnemyAnim and EnemyAnim/Root/MoveCtrl must exist under this object. thisAnim
		// is read from the first, and the sprite flip is applied to its scale.
		thisAnimTrans = transform.Find ("EnemyAnim");
		spawnShadow = (SpawnShadow)GetComponent (typeof(SpawnShadow));
		moveCtrl = transform.Find ("EnemyAnim/Root/MoveCtrl");
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent (typeof(SmoothMoves.BoneAnimation));
		sL = (SiegeLogic)gameObject.GetComponent (typeof(SiegeLogic));
	}
	
	public virtual void Start ()
	{
		// Target, player controller and ShareAttr all start as the object tagged Player. Update
		// later switches to a friend on request.
		targetObj = GameObject.FindWithTag ("Player");
		playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent (typeof(PlayerCtrl_Touch));
		shareAttr = (ShareAttr)targetObj.GetComponent (typeof(ShareAttr));
		targetTrans = (Transform)GameObject.FindWithTag ("Player").GetComponent (typeof(Transform));
		boundryLeft = (Transform)GameObject.Find ("BoundryLeft").GetComponent (typeof(Transform));
		boundryRight = (Transform)GameObject.Find ("BoundryRight").GetComponent (typeof(Transform));
		
		// Guarded because OnSpawned fills the same prefab reference, and either may run first.
		if (ghostTargetPrefab == null)
			ghostTargetPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["GhostTarget"];
		
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent (typeof(CameraCtrl));
		// Playback speed of the Attack02r windup. Attack02 and Attack03 divide their windup clip
		// lengths by it to get their wait time.
		atkAnimSpeed = thisAnim["Attack02r"].speed;
		
		zPosInterval = 0.5f;
		posInterval = 1;
		switchInterval = 2;
		atkTimeInterval = 2;
		atkTimeInterval2 = 2;
		
		// 0 or 1; the int overload excludes the upper bound.
		atkRandom = UnityEngine.Random.Range (0, 2);
		
		wanderX = UnityEngine.Random.Range(0,4);
		wanderZ = UnityEngine.Random.Range(0,4);
		
		// Values -1, -0.5, 0.5 and 1 are boxed into a UnityScript array, so Wander converts each
		// entry back with Convert.ToSingle.
		posArray = new UnityScript.Lang.Array(new object[]{
			-1,
			-0.5f,
			0.5f,
			1
		});
	}

	
	public virtual void Update ()
	{
		if(hpBar_enable)
			HpBarCtrl ();
	
		// Eases the ghost's x and z toward the AI target, closing about 5% of the gap per frame at
		// 60 fps (3 × 1/60). y is left to the ghost's own position.
		if(ai)
		{
			Vector3 pos = thisTransform.position;
			pos.x = Mathf.Lerp(thisTransform.position.x,ghostTargetInstance.position.x, Time.deltaTime *3);
			thisTransform.position = pos;
			pos = thisTransform.position;
			pos.z = Mathf.Lerp(thisTransform.position.z, ghostTargetInstance.position.z, Time.deltaTime *3);
			thisTransform.position = pos;
		}
	
		// Switch runs only while not attacking, so the mode timer pauses during the Attack clip.
		if (!isAttack)
			Switch ();
		
		// Falls back to the player when the current victim's ShareAttr reports hp at or below
		// zero, or when GameLogic counts no friends.
		if(shareAttr != null && shareAttr.hp <= 0)
		selectPlayer = true;
		
		if(gameLogic.friendCount <= 0)
		selectPlayer = true;
		
		if(selectPlayer)
		{
			targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
			shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
			selectPlayer = false;			
		}
		
		// Picks a random friend slot 0 to 4, so gameLogic.friends needs at least five entries. An
		// empty slot leaves selectFriend raised, and another slot is tried next frame.
		if(selectFriend && gameLogic.friendCount >0)
		{
			i = UnityEngine.Random.Range(0,5);
			if(gameLogic.friends[i] != null)
			{
			targetTrans = (Transform)gameLogic.friends[i].gameObject.GetComponent(typeof(Transform));
			shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
			selectFriend = false;	
			}
		}
		
		// Only the clip named Attack counts; the Attack02 to Attack04 clips do not set this flag.
		if (thisAnim.IsPlaying ("Attack"))
			isAttack = true;
		else
			isAttack = false;
	}
	
	public virtual void LateUpdate ()
	{
		// Facing is settled before Idle is requested and before ProcessAI moves the target.
		// ProcessAI also needs a ShareAttr, because the approach methods read isGround from it.
		FlipCharacter();
		ProcessAnimation();
		
		if (ai && hp >0 && shareAttr != null)
		ProcessAI();
	}
	

	public virtual void Switch ()
	{
		// Counts up to switchModeInterval, then flips magicMode and rolls a new interval.
		switchModeTime += Time.deltaTime;
		
		if(switchModeTime >= switchModeInterval)
		{
			switchModeTime =0;
			// Leaving magic mode swaps the head and glow bones to the red textures and re-enables
			// air damage. Hurt is replayed around the swap as a visual flash.
			if(magicMode)
			{
				if(thisAnim.IsPlaying("Hurt"))
					thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
				
				magicMode = false;
				canHurtAir = true;
				
				thisAnim.SwapBoneTexture("Body","Ghost","Head01","Ghost","HeadRed");
				thisAnim.SwapBoneTexture("Body","Ghost","Head02","Ghost","HeadRed02");
				thisAnim.SwapBoneTexture("Body","Ghost","Head03","Ghost","HeadRed03");
				
				thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow","GhostGlow","GlowRed");
				thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow02","GhostGlow","GlowRed02");
				thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow03","GhostGlow","GlowRed03");
				
				if(thisAnim.IsPlaying("Hurt"))
					thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
			else
			{
				// Entering magic mode restores the original Body and Glow textures.
				if(thisAnim.IsPlaying("Hurt"))
					thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
				
				magicMode = true;
				
				thisAnim.RestoreBoneTexture("Body");
				thisAnim.RestoreBoneTexture("Glow");
			}
			
			// Int overload: 15 to 19 whole seconds.
			switchModeInterval = UnityEngine.Random.Range(15,20);
		}
	}
	

	/// <summary>
	/// Moves the target straight toward the current victim on x, with a random z bias of -1, 0
	/// or 1 that is re-drawn every 0.3 to 1 s, so the approach wobbles in depth.
	/// </summary>
	public virtual void Jink ()
	{
		zPosTime +=Time.deltaTime;
		moveTime +=Time.deltaTime;
		
		if(zPosTime >= zPosInterval)
		{
			zPos = UnityEngine.Random.Range(-1,2);
			zPosTime = 0;
			zPosInterval = UnityEngine.Random.Range(0.3f,1);			
		}
		// The target is spawned with zero rotation, so TransformDirection and the self-space
		// Translate leave the direction unchanged. After normalising and scaling, the step is
		// moveSpeed units per second in x and z combined.
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x, 0, targetTrans.position.z - ghostTargetInstance.position.z + zPos);
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
	}
	
	/// <summary>
	/// Runs the target toward SiegeLogic's left01 point at moveSpeed. The three sibling routes do
	/// the same for left02, right01 and right02.
	/// </summary>
	public virtual void SiegeLeft01 ()
	{
		movement = ghostTargetInstance.TransformDirection (sL.left01.x - ghostTargetInstance.position.x, 0, sL.left01.z - ghostTargetInstance.position.z);
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
		
		// Only x is checked: a left route ends once x is within 0.01 of the point or past it on
		// the left, even if z has not arrived.
		if(ghostTargetInstance.position.x <= sL.left01.x +0.01f)
			siegeLeft01 = false;
	}
	
	public virtual void SiegeLeft02 ()
	{
		movement = ghostTargetInstance.TransformDirection (sL.left02.x - ghostTargetInstance.position.x, 0, sL.left02.z - ghostTargetInstance.position.z);
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
		
		if(ghostTargetInstance.position.x <= sL.left02.x +0.01f)
			siegeLeft02 = false;
	}
	
	public virtual void SiegeRight01 ()
	{
		movement = ghostTargetInstance.TransformDirection (sL.right01.x - ghostTargetInstance.position.x, 0, sL.right01.z - ghostTargetInstance.position.z);
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
		
		// Right routes end once x reaches 0.01 short of the point or goes beyond it.
		if(ghostTargetInstance.position.x >= sL.right01.x -0.01f)
			siegeRight01 = false;
	}
	
	public virtual void SiegeRight02 ()
	{
		movement = ghostTargetInstance.TransformDirection (sL.right02.x - ghostTargetInstance.position.x, 0, sL.right02.z - ghostTargetInstance.position.z);
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
		
		if(ghostTargetInstance.position.x >= sL.right02.x -0.01f)
			siegeRight02 = false;
	}
	
	public virtual void Wander ()
	{
		moveTime +=Time.deltaTime;
		posTime +=Time.deltaTime;
		
		// First change comes after 1 s from Start; after that, a new random direction is drawn
		// every 1.5 s.
		if(posTime >= posInterval)
		{
			wanderX = UnityEngine.Random.Range(0,4);
			wanderZ = UnityEngine.Random.Range(0,4);
			
			posTime = 0;
			posInterval = 1.5f;
		}
		// Example: wanderX 0 and wanderZ 3 give (-1, 0, 1), which normalises to about (-0.707, 0,
		// 0.707). The ghost drifts diagonally at moveSpeed.
		movement = ghostTargetInstance.TransformDirection (Convert.ToSingle(posArray[wanderX]),0,Convert.ToSingle(posArray[wanderZ]));
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;

		
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
	}
	
	/// <summary>
	/// Same approach and z wobble as Jink, but without advancing moveTime.
	/// </summary>
	public virtual void Follow ()
	{
		zPosTime +=Time.deltaTime;
		
		if(zPosTime >= zPosInterval)
		{
			zPos = UnityEngine.Random.Range(-1,2);
			zPosTime = 0;
			zPosInterval = UnityEngine.Random.Range(0.3f,1);			
		}
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x, 0, targetTrans.position.z - ghostTargetInstance.position.z + zPos);//靠近玩家
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
		
	}
	
	/// <summary>
	/// Steers the target toward the victim and starts Attack01 once it is lined up. Along x it aims
	/// at victim.x + 0.16 when at or left of the victim, and victim.x − 0.16 otherwise.
	/// </summary>
	public virtual void FollowAttack ()
	{

		state = "Attack";		
			
		if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) > 0)
			{
				// The aim is recomputed only while the victim is grounded. Otherwise movement
				// keeps last frame's value, which is normalised and applied again below.
				if(ghostTargetInstance.position.x <= targetTrans.position.x && shareAttr.isGround)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x + 0.16f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
				else if (ghostTargetInstance.position.x >= targetTrans.position.x && shareAttr.isGround)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x-0.16f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
			}
		
		if (ghostTargetInstance.position.x <= targetTrans.position.x)
		{
		// Lined up means within 0.17 in x and under 0.02 in z. Only victims on layers 10 and 31
		// trigger an attack; any other layer makes the ghost hold still this frame.
		if (Mathf.Abs(ghostTargetInstance.position.x - targetTrans.position.x)<=0.17f)
			if( Mathf.Abs(ghostTargetInstance.position.z - targetTrans.position.z)<0.02f)
				{
					if(targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
					{
					AttackTest();
					}
					else
					{
					movement.x = 0;
					movement.z = 0;
					}
				}
		}
		
		else if (ghostTargetInstance.position.x >= targetTrans.position.x)
		{
		if (Mathf.Abs(ghostTargetInstance.position.x - targetTrans.position.x)<=0.17f)
			if( Mathf.Abs(ghostTargetInstance.position.z - targetTrans.position.z)<0.02f)
				{
					if(targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
					{
					AttackTest();
					}
					else
					{
					movement.x = 0;
					movement.z = 0;
					}
				}
		}
		
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
	}
	
	/// <summary>
	/// Same approach as FollowAttack, but the attack gate is the victim being grounded instead of
	/// the victim's layer.
	/// </summary>
	public virtual void FollowAttack02 ()
	{

		state = "Attack";		
			
		if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) > 0)
			{
				if(ghostTargetInstance.position.x <= targetTrans.position.x && shareAttr.isGround)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x + 0.16f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
				else if (ghostTargetInstance.position.x >= targetTrans.position.x && shareAttr.isGround)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x-0.16f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
			}
		
		if (ghostTargetInstance.position.x <= targetTrans.position.x)
		{
		if (Mathf.Abs(ghostTargetInstance.position.x - targetTrans.position.x)<=0.17f)
			if( Mathf.Abs(ghostTargetInstance.position.z - targetTrans.position.z)<0.02f)
				{

					if(shareAttr.isGround)
					{
					AttackTest();
					}
					else
					{
					movement.x = 0;
					movement.z = 0;
					}
					
				}
		}
		
		else if (ghostTargetInstance.position.x >= targetTrans.position.x)
		{
		if (Mathf.Abs(ghostTargetInstance.position.x - targetTrans.position.x)<=0.17f)
			if( Mathf.Abs(ghostTargetInstance.position.z - targetTrans.position.z)<0.02f)
				{
					if(shareAttr.isGround)
					{
					AttackTest();
					}
					else
					{
					movement.x = 0;
					movement.z = 0;
					}
				}
		}
		
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
	}

	
	/// <summary>
	/// Holds off the victim along x, aiming 0.48 from it on the ghost's own side. With exactly
	/// equal x, movement keeps its previous value.
	/// </summary>
	public virtual void FollowThrow ()
	{
		
		state = "Throw";		
			
		if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) > 0)
			{
				if(ghostTargetInstance.position.x > targetTrans.position.x)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x + 0.48f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
				else if (ghostTargetInstance.position.x < targetTrans.position.x)
		movement = ghostTargetInstance.TransformDirection (targetTrans.position.x - ghostTargetInstance.position.x-0.48f, 0, targetTrans.position.z - ghostTargetInstance.position.z);
			}
		
		movement.Normalize ();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
				
		movement *= Time.deltaTime;
		
		if(!isAttack)
		ghostTargetInstance.Translate (movement);
	}
	
	public virtual void ProcessAI ()
	{
		// Attack timer: runs only after AtkStart, and only while not already in atkMode or
		// attacking.
		if (!atkMode && !isAttack && atkStart)
			atkTime += Time.deltaTime;
		
		// Approach timer: runs only before AtkStart, and only while nearMode is off.
		if (!nearMode && !atkStart)
			atkTime2 += Time.deltaTime;
		
		if (atkTime >= atkTimeInterval) 
		{
			atkMode = true;
			atkTime = 0;
			atkRandom = UnityEngine.Random.Range (0, 2);
		}
		
		// When the approach timer expires, nearMode turns on with 50% chance, but only if AtkStart
		// has not happened since.
		if(atkTime2 >= atkTimeInterval2)
		{
			if(!atkStart)
			{
				var rate = UnityEngine.Random.value;
				if(rate <= 0.5f)
				nearMode = true;
			}
			
			atkTime2 = 0;
			atkRandom = UnityEngine.Random.Range (0, 2);
		}
		
		if(!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02)
		{
		// Bands are checked in order. Example: limitRange 2, dodgeRange 1, followStopRange 0.5,
		// followRange 0.4. A distance of 2.5 gives Jink, 0.7 gives Wander, 0.3 gives Follow, and
		// 0.45 keeps the old state.
		if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) >= limitRange)
			state = state_Jink;
		
		else if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) <= dodgeRange &&  Vector3.Distance (ghostTargetInstance.position, targetTrans.position) >= followStopRange )
			state = state_Wander;
		
		else if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) <= followRange)
			state = state_Follow;
		}
		
		// nearMode approach: runs only while no siege route is active.
		if (Vector3.Distance (ghostTargetInstance.position, targetTrans.position) >= dodgeRange && nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
			FollowAttack ();

		// Band movement runs only when neither atkMode nor any siege route is active.
		if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02) {
			switch (state) {
			case "Jink":
				Jink ();
			break;
			
			case "Wander":
				Wander ();
			break;

			
			case "Follow":
				Follow ();
			break;
			}
		}
		
		// atkMode cancels every siege route and keeps calling FollowAttack until an attack routine
		// clears it.
		if (atkMode) 
		{
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			
			if (atkRandom == 0)
				FollowAttack ();
			if (atkRandom == 1)
				FollowAttack ();
		}
		
		// FollowAttack sets state to Attack earlier in the same frame, so siege routes are skipped
		// on any frame where an approach ran.
		if(state != "Attack")
		{
			if(siegeLeft01)
			SiegeLeft01 ();
			
			if(siegeLeft02)
			SiegeLeft02 ();
			
			if(siegeRight01)
			SiegeRight01 ();
			
			if(siegeRight02)
			SiegeRight02 ();
		}
	}
	
	
	public virtual void ProcessAnimation ()
	{
		thisAnim.CrossFade ("Idle", 0.2f);
	}

	/// <summary>
	/// Turns the sprite by the sign of the EnemyAnim x scale: negative when the victim is to the
	/// right, positive when to the left. Equal x, or attacking, leaves the facing as it is.
	/// </summary>
	public virtual void FlipCharacter ()
	{
		if (!isAttack) {
			if (thisTransform.position.x < targetTrans.position.x) {
				if (thisAnimTrans.localScale.x > 0) 
				{
					Vector3 vec3 = thisAnimTrans.localScale;
					vec3.x = -0.000878771f;
					thisAnimTrans.localScale = vec3;
				}
			} else if (thisTransform.position.x > targetTrans.position.x) {
				if (thisAnimTrans.localScale.x < 0) 
				{
					Vector3 vec3 = thisAnimTrans.localScale;
					vec3.x = 0.000878771f;
					thisAnimTrans.localScale = vec3;
				}
			}
		}
	}
	
	public virtual void AnimMove ()
	{
		if (isAttack) {
			if (thisAnimTrans.localScale.x > 0)
				animMove.x = -moveCtrl.localScale.x*0.7f;

			else
				animMove.x = moveCtrl.localScale.x*0.7f;
			
				ghostTargetInstance.Translate (animMove * Time.deltaTime);
		}
		if (isAttack) {
			animMove.x = 0;
			animMove.z = 0;
			
			ghostTargetInstance.Translate (animMove * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Melee attack started by AttackTest. It clears atkMode and nearMode, plays Attack, and hits
	/// once after 0.37 s.
	/// </summary>
	public virtual IEnumerator Attack01 ()
	{
		atkMode = false;
		nearMode =false;
		
		thisAnim.Play("Attack", PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.37f);
		AudioController.Play ("GhostHurt");
		
		// With negative x scale, the sweep starts 0.15 left of and 0.1 above the ghost and runs
		// 0.25 to the right with radius 0.07. The else branch mirrors it.
		if (thisAnimTrans.localScale.x < 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (-0.15f, 0.1f, 0),
						                            0.07f, Vector3.right, 0.25f, hitMask.value);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				// Layer-10 colliders get ProcessHpL or ProcessHpR, and layer-24 colliders get
				// FlipL or FlipR and then ProcessHp, all with atk. Every hit also gets StageAtk 1.
				// DontRequireReceiver lets colliders without these handlers pass silently.
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (0.15f, 0.1f, 0),
						                            0.07f, Vector3.left, 0.25f, hitMask.value);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// Back to Wander, so ProcessAI resumes band movement on its next pass.
		state ="Wander";

	}
	

	/// <summary>
	/// Two-stage attack: plays the Attack02r windup and waits its length scaled by atkAnimSpeed,
	/// then plays Attack02 and sweeps once. Example: a 0.6 s clip at speed 1.5 waits 0.4 s.
	/// </summary>
	public virtual IEnumerator Attack02 ()
	{
		atkMode = false;
		nearMode = false;
		
		thisAnim.Play("Attack02r", PlayMode.StopAll);
		
		yield return new WaitForSeconds(thisAnim["Attack02r"].length/atkAnimSpeed);
		
		AudioController.Play ("Swish");
		thisAnim.Play("Attack02", PlayMode.StopAll);

		// This branch is taken for a positive x scale. The green debug line lasts one second in
		// the Scene view.
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (-0.15f, 0.1f, 0),
						                            0.07f, Vector3.right, 0.25f, hitMask.value);
			Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3 (0.22f, 0, 0), Color.green, 1.0f);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (0.15f, 0.1f, 0),
						                            0.07f, Vector3.left, 0.25f, hitMask.value);
			Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3 (-0.22f, 0, 0), Color.green, 1.0f);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		state ="Wander";
	}
	
	/// <summary>
	/// Same two-stage pattern as Attack02 with the Attack03r and Attack03 clips. The wait is still
	/// divided by the Attack02r speed read in Start.
	/// </summary>
	public virtual IEnumerator Attack03 ()
	{
		atkMode = false;
		nearMode = false;
		
		thisAnim.Play("Attack03r", PlayMode.StopAll);
		
		yield return new WaitForSeconds(thisAnim["Attack03r"].length/atkAnimSpeed);
		
		AudioController.Play ("Swish");
		thisAnim.Play("Attack03", PlayMode.StopAll);

		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (-0.15f, 0.1f, 0),
						                            0.07f, Vector3.right, 0.25f, hitMask.value);
			Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3 (0.22f, 0, 0), Color.green, 1.0f);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (0.15f, 0.1f, 0),
						                            0.07f, Vector3.left, 0.25f, hitMask.value);
			Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3 (-0.22f, 0, 0), Color.green, 1.0f);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		state ="Wander";
	}
	
	/// <summary>
	/// Single-stage attack: no windup and no wait, so the sweep happens in the same frame as the
	/// clip starts.
	/// </summary>
	public virtual void Attack04 ()
	{
		atkMode = false;
		nearMode = false;
		
		AudioController.Play ("Swish");
		thisAnim.Play("Attack04", PlayMode.StopAll);

		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (-0.15f, 0.1f, 0),
						                            0.07f, Vector3.right, 0.25f, hitMask.value);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		else
		{
			hits = Physics.SphereCastAll (thisTransform.position + new Vector3 (0.15f, 0.1f, 0),
						                            0.07f, Vector3.left, 0.25f, hitMask.value);
			for (i=0;i<hits.Length;i++)
			{
			hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
				hit.collider.SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if (hit.collider.gameObject.layer == 24)
				{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk",1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		state ="Wander";
	}
	
		/// <summary>
		/// Starts Attack01 by name, and only when the Attack clip is not already playing.
		/// </summary>
		public virtual void AttackTest ()
	{
		if(!isAttack)
		StartCoroutine("Attack01");
	}
		
		/// <summary>
		/// Death routine for the damage-dealing handlers. It unregisters the ghost, despawns the
		/// target and ghost, leaves smoke, drops one pickup and credits the kill to the player.
		/// </summary>
		public virtual void FirstDeadDo ()
	{
		ArrayRemove();
		
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.Shake04();
		
		// If this ghost had been told to attack, GameLogic is asked to Select, which the rest of
		// the game handles.
		if(atkStart)
		gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		
		firstDead = false;
		AudioController.Play("LackSmoke");
		
		// GhostDead plays 30% of the time, otherwise GhostHurt.
		var rand = UnityEngine.Random.value;
		if(rand < 0.3f)
		AudioController.Play ("GhostDead");
	    else
		AudioController.Play("GhostHurt");
		
		// The target despawns first; the ghost's position is still read afterwards for the smoke
		// and the drop.
		PathologicalGames.PoolManager.Pools["Enemy"].Despawn(ghostTargetInstance);

	    PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTransform);
		
		spawnShadow.DeSpawn();
		
		smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (smokePrefab, thisTransform.position + new Vector3(0,0.088f,0.0234f), Quaternion.Euler (35, 0, 0));
		smokeInstance.localScale = new Vector3(0.0012f,0.0012f,0.0012f);
		
		// 0 to 5: a roll of 0 drops food (1 in 6), 1 drops a bijou (1 in 6), and 2 to 5 drop one
		// coin (4 in 6) at a random height up to 0.15.
		var randItem = UnityEngine.Random.Range (0, 6);
		if (randItem == 0) 
		{
			foodInstance = (Transform)PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (foodPrefab, thisTransform.position + new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));			
		} 
		
		else if(randItem == 1)
		{
			bijouInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (bijouPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler (0, 0, 0));		
		}
		
		else
		{
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
		}
		
		
		
		playerCtrl.EnemyKill();
	}
	
	/// <summary>
	/// Death routine for ProcessHpAdd and ProcessHpElectric. Unlike FirstDeadDo, it plays no death
	/// sounds, does not call EnemyKill, and adds extra coins to each drop.
	/// </summary>
	public virtual void FirstDeadDoNoBehead ()
	{
		ArrayRemove();
		
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.Shake04();
		
		if(atkStart)
		gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		
		firstDead = false;
		
		PathologicalGames.PoolManager.Pools["Enemy"].Despawn(ghostTargetInstance);

	    PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTransform);
		
		spawnShadow.DeSpawn();
		
		smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (smokePrefab, thisTransform.position + new Vector3(0,0.088f,0.0234f), Quaternion.Euler (35, 0, 0));
		smokeInstance.localScale = new Vector3(0.0012f,0.0012f,0.0012f);
		
		// Same 1-in-6 rolls: food or bijou come with two coins, and the other four results give
		// three coins.
		var randItem = UnityEngine.Random.Range (0, 6);
		if (randItem == 0) 
		{
			foodInstance = (Transform)PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (foodPrefab, thisTransform.position + new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
		} 
		
		else if(randItem == 1)
		{
			bijouInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (bijouPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
		}
		
		else
		{
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
		}
		
	}
	
	/// <summary>
	/// Normal hit. It deals damage only outside magic mode; in magic mode the ghost only flinches,
	/// is knocked back and plays GhostBounce.
	/// </summary>
	public virtual void ProcessHp (int damage)
	{	
		if(!magicMode)
		{
				// Restarts GameLogic's HitIncrease coroutine by name with argument 1, so a running
				// one is cancelled rather than stacked.
				gameLogic.StopCoroutine("HitIncrease");
		    	gameLogic.StartCoroutine("HitIncrease",1);
		
		cri = UnityEngine.Random.value;
		// A crit happens when the roll is below criRate. With criRate 0.2 that is 20%, and 10
		// damage becomes 20 (criBuffer 2).
		if(cri < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		
		else
		{
			dmg = damage;
			this.DamageText(dmg);
		}
		
		if(hp >0)
		hp = hp - dmg;
		
		
		if(hp > 0)
		{
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			// Positive x scale means the victim is to the left, so +0.08 pushes the target away
			// from it, and the negative case mirrors this. All handlers use the same knockback.
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		}
		
		// Only the first hit that brings hp to zero or below triggers the death routine; firstDead
		// blocks repeats until the next spawn.
		if (hp <=0 && firstDead)
			FirstDeadDo();
			
		}
		
		else if(magicMode)
		{
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	/// <summary>
	/// Same as ProcessHp, but damage also requires canHurtAir. With the flag down, a non-magic
	/// ghost ignores the hit entirely, with no flinch.
	/// </summary>
	public virtual void ProcessHpAir (int damage)
	{
		if(!magicMode)
		{
			if(canHurtAir)
			{
			gameLogic.StopCoroutine("HitIncrease");
		    gameLogic.StartCoroutine("HitIncrease",1);
		
		cri = UnityEngine.Random.value;
		if(cri < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		
		else
		{
			dmg = damage;
			this.DamageText(dmg);
		}
		
		if(hp >0)
		hp = hp - dmg;
		
		
		if(hp > 0)
		{
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		}
		
		if (hp <=0 && firstDead)
			FirstDeadDo();
			}
		
		}
		
		else if(magicMode)
		{
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	/// <summary>
	/// Identical in behaviour to ProcessHp.
	/// </summary>
	public virtual void ProcessHpFall (int damage)
	{
		if(!magicMode)
		{
		    	gameLogic.StopCoroutine("HitIncrease");
		    	gameLogic.StartCoroutine("HitIncrease",1);
		
		cri = UnityEngine.Random.value;
		if(cri < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		
		else
		{
			dmg = damage;
			this.DamageText(dmg);
		}
		
		if(hp >0)
		hp = hp - dmg;
		
		
		if(hp > 0)
		{
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		}
		
		if (hp <=0 && firstDead)
			FirstDeadDo();
			
		}
		
		else if(magicMode)
		{
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	/// <summary>
	/// Rolls extra coin or food drops on every hit, from two separate budgets: a per-spawn skill
	/// budget and an outfit budget that starts at 2.
	/// </summary>
	public virtual void Steal ()
	{
		// Skill steal: on a roll under stealRate, levels 1 to 2 drop one coin and level 3 or
		// higher drops two or three coins with even odds. Each success spends one stealNum.
		if(gameLogic.skill09Lv > 0 && stealNum >0)
		{
			var rate = UnityEngine.Random.value;
			if(rate < gameLogic.stealRate)
			{
				if(gameLogic.skill09Lv < 3)
				{
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
					
				}
				
				else
				{
			    var randNum =UnityEngine.Random.value;
					
				if(randNum < 0.5f)
				{
				coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));	
				coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
				}
				
				else
				{
				coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));	
				coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
				coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));
				}
				}
				
				stealNum -= 1;
			}
		}
		
		// Outfit 7: on a roll under stealRateOutfit, one coin drops 80% of the time and two coins
		// 20% of the time, each success spending one outfit charge.
		if(gameLogic.outfit == 7 && stealNumOutfit >0)
		{
			var rate = UnityEngine.Random.value;
			if(rate < gameLogic.stealRateOutfit)
			{
				var rand = UnityEngine.Random.value;
				
				if(rand < 0.8f)
				{
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));		
				}
				
				else
				{
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));		
			coinInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position + new Vector3(0,UnityEngine.Random.Range(0,0.15f),0), Quaternion.Euler (0, 0, 0));				
				}
				
				coinInstance = null;
				stealNumOutfit -= 1;
			}
		}
		
		// Outfit 1 needs more than one charge left, so from the starting 2 it drops at most one
		// food per spawn, at half the outfit rate.
		if(gameLogic.outfit == 1 && stealNumOutfit >1)
		{
			var rate = UnityEngine.Random.value;
			if(rate < gameLogic.stealRateOutfit * 0.5f)
			{
				foodInstance = (Transform)PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (foodPrefab, thisTransform.position + new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));				
				foodInstance.SendMessage ("Outfit",SendMessageOptions.DontRequireReceiver);
				foodInstance = null;
				stealNumOutfit -= 1;
			}
		}
	}
	
	/// <summary>
	/// Feedback for a normal hit: floating damage number, hit flashes, steal rolls, sounds and hp
	/// bar.
	/// </summary>
	public virtual void DamageText (int damage)
	{
	// The text is offset 0.2 up and 0.01 toward the camera in EnemyAnim's rotated frame, and
	// shares that rotation.
	damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3 (0, 0.2f, -0.01f)), thisAnimTrans.rotation);

		if (damageInstance != null) 
		{	
			gameObject.SendMessage ("CoolFlash",SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh));
			textMesh.text = damage.ToString ();
			textMesh.Commit ();

			// Pool despawns are delayed: the text lasts 0.7 s, and the two flashes 0.4166667 s and
			// 0.16 s.
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (damageInstance, 0.7f);
		}

		flashInstance = (Transform)PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTransform.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		flashInstanceNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (flashPrefabNew, thisTransform.position + new Vector3(0,0.1f,0), Quaternion.Euler (0, 0, 0));
		
		if (flashInstance != null) 
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		if(flashInstanceNew != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);

		if(canHurtAir == false)
		canHurtAir = true;
		
		Steal();
		SoundFX ();
		
		if(hpBar_enable)
		{
		// Both bar coroutines are restarted by name, so each hit extends the 2.5 s display and the
		// 0.35 s trailing pause from this moment.
		StopCoroutine("ShowHpBar");
		StartCoroutine("ShowHpBar");
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");		
		}
		
		// After AtkStart, a hit has an 80% chance (roll above 0.2) to make GameLogic re-Select and
		// to clear atkStart.
		if (atkStart) 
		{
			var rand = UnityEngine.Random.value;
			if(rand > 0.2f)
			{
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
			atkStart = false;	
			}
		}
		
		// Any hit cancels all siege routes.
		siegeLeft01 =false;
		siegeLeft02 =false;
		siegeRight01 =false;
		siegeRight02 =false;
	}
	
	/// <summary>
	/// Crit version of DamageText. It adds a camera shake and sends Cri to the text, which spawns
	/// at a random height from 0.13 to 0.2, 0.2 toward the camera, and stays 2.2 s.
	/// </summary>
	public virtual void DamageTextCri (int damage)
	{
		cameraCtrl.Shake04();
		damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3 (0, UnityEngine.Random.Range(0.13f,0.2f), -0.2f)), thisAnimTrans.rotation);

		if (damageInstance != null) 
		{	
			damageInstance.gameObject.SendMessage ("Cri",SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage ("CoolFlash",SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh));
			textMesh.text = damage.ToString ();
			textMesh.Commit ();

			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (damageInstance, 2.2f);
		}

		flashInstance = (Transform)PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTransform.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		flashInstanceNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (flashPrefabNew, thisTransform.position + new Vector3(0,0.1f,0), Quaternion.Euler (0, 0, 0));
		
		if (flashInstance != null) 
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		if(flashInstanceNew != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);

		if(canHurtAir == false)
		canHurtAir = true;
		
		Steal();
		SoundFX ();
		
		if(hpBar_enable)
		{
		StopCoroutine("ShowHpBar");
		StartCoroutine("ShowHpBar");
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");	
		}
		
		if (atkStart) 
		{
			var rand = UnityEngine.Random.value;
			if(rand > 0.2f)
			{
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
			atkStart = false;	
			}
		}
		
		siegeLeft01 =false;
		siegeLeft02 =false;
		siegeRight01 =false;
		siegeRight02 =false;
	}
	
	/// <summary>
	/// Deals damage only in magic mode, with no crit roll. The number is shown before hp is
	/// reduced.
	/// </summary>
	public virtual void ProcessHpAdd (int damage)
	{
		if(magicMode)
		{
		    // HitIncrease is restarted with 80% probability, while HitTimeIncrease is always
		    // restarted.
		    var rate = UnityEngine.Random.value;
			if(rate <= 0.8f)
		    {
				gameLogic.StopCoroutine("HitIncrease");
			    gameLogic.StartCoroutine("HitIncrease",1);
			}

			gameLogic.StopCoroutine("HitTimeIncrease");
			gameLogic.StartCoroutine("HitTimeIncrease");
		
			DamageTextThrow(damage);
		
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		
			if(hp > 0)
			hp = hp - damage;
		
			// Uses the richer-drop death routine.
			if (hp <=0 && firstDead)
			FirstDeadDoNoBehead();
			
		}
		
		else if(!magicMode)
		{
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	/// <summary>
	/// Blocks air damage for 0.05 s; restarting it by name resets the window.
	/// </summary>
	public virtual IEnumerator CanHurtAir ()
	{
		canHurtAir = false;
		
		yield return new WaitForSeconds(0.05f);
		canHurtAir = true;
	}
	
	/// <summary>
	/// Deals damage, with the crit roll, only in magic mode. In normal mode it bounces and also
	/// starts the 0.05 s CanHurtAir block.
	/// </summary>
	public virtual void ProcessHpFire (int damage)
	{	
		if(magicMode)
		{
				gameLogic.StopCoroutine("HitIncrease");
		    	gameLogic.StartCoroutine("HitIncrease",1);
		
		cri = UnityEngine.Random.value;
		if(cri < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		
		else
		{
			dmg = damage;
			this.DamageText(dmg);
		}
		
		if(hp >0)
		hp = hp - dmg;
		
		
		if(hp > 0)
		{
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		}
		
		if (hp <=0 && firstDead)
			FirstDeadDo();
			
		}
		
		else if(!magicMode)
		{
			StopCoroutine("CanHurtAir");
			StartCoroutine("CanHurtAir");
			
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	public virtual void IceHurt (int damage)
	{
		StartCoroutine("ProcessHpFire",damage);
	}
	
	/// <summary>
	/// Deals damage only in magic mode, with no crit roll. Unlike ProcessHpAdd, it always restarts
	/// HitIncrease and never HitTimeIncrease.
	/// </summary>
	public virtual void ProcessHpElectric (int damage)
	{
		if(magicMode)
		{
			{
		    gameLogic.StopCoroutine("HitIncrease");
		    gameLogic.StartCoroutine("HitIncrease",1);
			}

			DamageTextThrow(damage);
		
			if(!isAttack)
			{
				if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
		
			if(hp > 0)
			hp = hp - damage;
		
			if (hp <=0 && firstDead)
			FirstDeadDoNoBehead();
			
		}
		
		else if(!magicMode)
		{
			if(!isAttack)
			{
			if(thisAnim.IsPlaying("Hurt"))
				thisAnim.Stop("Hurt");
				
				thisAnim.Play("Hurt");
			}
		
			if(thisAnimTrans.localScale.x > 0)
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x + 0.08f;
			ghostTargetInstance.position = pos;
			}
			else
			{
			Vector3 pos = ghostTargetInstance.position;
			pos.x = pos.x - 0.08f;
			ghostTargetInstance.position = pos;
			}
			
			AudioController.Play ("GhostBounce");
		}
	}
	
	public virtual void Electric (int damage)
	{
		ProcessHpElectric(damage);
	}
	
	/// <summary>
	/// Number-only feedback for ProcessHpAdd and ProcessHpElectric: no flash, steal, sound or
	/// atkStart handling, but the bar coroutines restart and siege routes are cleared.
	/// </summary>
	public virtual void DamageTextThrow (int damage)
	{
	damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3 (0, 0.22f, -0.01f)), thisAnimTrans.rotation);
		if (damageInstance != null) 
		{	
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh));
			textMesh.text = damage.ToString ();
			textMesh.Commit ();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);
		}
		
		if(hpBar_enable)
		{
		StopCoroutine("ShowHpBar");
		StartCoroutine("ShowHpBar");
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");	
		}
		
		siegeLeft01 =false;
		siegeLeft02 =false;
		siegeRight01 =false;
		siegeRight02 =false;
	}
	
	/// <summary>
	/// Sets attack power, hp and the two timer intervals from the EnemyAttr table for difficulty
	/// levels 1 to 15. Any other level leaves these values as they were.
	/// </summary>
	public virtual void Difficulty ()
	{
		if(gameLogic.difficulty == 1)
		{
			// Values are scaled and truncated. Example: a base hp of 100 gives 66, and a level-1
			// power of 9 gives (int)4.5 = 4. Level 1 uses 0.5 on power, while levels 2 to 15 use
			// 0.6 on a random pick around the base.
			atk = (int)(EnemyAttr.enemy_Power_Lv1 * 0.5f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv1 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv1 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 +1,EnemyAttr.enemy_AtkInterval_Lv1 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 +1,EnemyAttr.enemy_AtkInterval_Lv1 +3);
		}
		
		if(gameLogic.difficulty == 2)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv2-1,EnemyAttr.enemy_Power_Lv2+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv2 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv2 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 +1,EnemyAttr.enemy_AtkInterval_Lv2 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 +1,EnemyAttr.enemy_AtkInterval_Lv2 +3);
		}
		
		if(gameLogic.difficulty == 3)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv3-1,EnemyAttr.enemy_Power_Lv3+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv3 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv3 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 +1,EnemyAttr.enemy_AtkInterval_Lv3 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 +1,EnemyAttr.enemy_AtkInterval_Lv3 +3);
		}
		
		if(gameLogic.difficulty == 4)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv4-1,EnemyAttr.enemy_Power_Lv4+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv4 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv4 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 +1,EnemyAttr.enemy_AtkInterval_Lv4 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 +1,EnemyAttr.enemy_AtkInterval_Lv4 +3);
		}
		
		if(gameLogic.difficulty == 5)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv5-1,EnemyAttr.enemy_Power_Lv5+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv5 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv5 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 +1,EnemyAttr.enemy_AtkInterval_Lv5 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 +1,EnemyAttr.enemy_AtkInterval_Lv5 +3);
		}
		
		if(gameLogic.difficulty == 6)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv6-1,EnemyAttr.enemy_Power_Lv6+1)* 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv6 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv6 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 +1,EnemyAttr.enemy_AtkInterval_Lv6 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 +1,EnemyAttr.enemy_AtkInterval_Lv6 +3);
		}
		
		if(gameLogic.difficulty == 7)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv7-1,EnemyAttr.enemy_Power_Lv7+1)* 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv7 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv7 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 +1,EnemyAttr.enemy_AtkInterval_Lv7 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 +1,EnemyAttr.enemy_AtkInterval_Lv7 +3);
		}
		
		if(gameLogic.difficulty == 8)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv8-1,EnemyAttr.enemy_Power_Lv8+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv8 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv8 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 +1,EnemyAttr.enemy_AtkInterval_Lv8 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 +1,EnemyAttr.enemy_AtkInterval_Lv8 +3);
		}
		
		if(gameLogic.difficulty == 9)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv9-1,EnemyAttr.enemy_Power_Lv9+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv9 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv9 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 +1,EnemyAttr.enemy_AtkInterval_Lv9 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 +1,EnemyAttr.enemy_AtkInterval_Lv9 +3);
		}
		
		if(gameLogic.difficulty == 10)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv10-1,EnemyAttr.enemy_Power_Lv10+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv10 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv10 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 +1,EnemyAttr.enemy_AtkInterval_Lv10 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 +1,EnemyAttr.enemy_AtkInterval_Lv10 +3);
		}
		
		if(gameLogic.difficulty == 11)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv11-1,EnemyAttr.enemy_Power_Lv11+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv11 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv11 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 +1,EnemyAttr.enemy_AtkInterval_Lv11 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 +1,EnemyAttr.enemy_AtkInterval_Lv11 +3);
		}
		
		if(gameLogic.difficulty == 12)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv12-1,EnemyAttr.enemy_Power_Lv12+1)* 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv12 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv12 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 +1,EnemyAttr.enemy_AtkInterval_Lv12 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 +1,EnemyAttr.enemy_AtkInterval_Lv12 +3);
		}
		
		if(gameLogic.difficulty == 13)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv13-1,EnemyAttr.enemy_Power_Lv13+1)* 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv13 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv13 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 +1,EnemyAttr.enemy_AtkInterval_Lv13 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 +1,EnemyAttr.enemy_AtkInterval_Lv13 +3);
		}
		
		if(gameLogic.difficulty == 14)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv14-1,EnemyAttr.enemy_Power_Lv14+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv14 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv14 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 +1,EnemyAttr.enemy_AtkInterval_Lv14 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 +1,EnemyAttr.enemy_AtkInterval_Lv14 +3);
		}
		
		if(gameLogic.difficulty == 15)
		{
			atk = (int)(UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv15-1,EnemyAttr.enemy_Power_Lv15+1) * 0.6f);
			hp = (int)(EnemyAttr.enemy_Hp_Lv15 * 0.66f);
			maxHp = (int)(EnemyAttr.enemy_Hp_Lv15 * 0.66f);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 +1,EnemyAttr.enemy_AtkInterval_Lv15 +3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 +1,EnemyAttr.enemy_AtkInterval_Lv15 +3);
		}
	}
	
	public virtual void HpBarCtrl ()
	{
		// Fill ratio. Example: 33 of 66 hp sets hpBar01 to 0.5.
		if(hp != oldHp)
			{
				hpBar01.Value = (hp)*1f/maxHp;
				oldHp = hp;
			}
			
			// The second bar trails the first only while it is higher and no hit happened in the
			// last 0.35 s.
			if(hpBar02.Value > hpBar01.Value && canHp02)
			{
			// Aiming 0.003 below the real value lets the trail drop past it, so the comparison
			// above turns false and the lerp stops. Example: 0.8 toward 0.497 at dt 0.02 (t 0.11)
			// moves to about 0.767.
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime*5.5f);
			}
				
				if(showBar)
				{
					// Grows at 8 units per second and is clamped at 0.873, so it opens in about
					// 0.11 s; the else branch shrinks it and clamps at 0.
					if(hpBarTrans.localScale.y < 0.873f)
					{
						Vector3 scale = hpBarTrans.localScale;
						scale.y += Time.deltaTime * 8;
						hpBarTrans.localScale = scale;
					}
				
					if(hpBarTrans.localScale.y > 0.873f)
					{
					Vector3 scale = hpBarTrans.localScale;
					scale.y = 0.873f;
					hpBarTrans.localScale = scale;
					}
				}
				else
				{
					if(hpBarTrans.localScale.y > 0)
					{
						Vector3 scale = hpBarTrans.localScale;
						scale.y -= Time.deltaTime * 8;
						hpBarTrans.localScale = scale;
					}
				
					if(hpBarTrans.localScale.y < 0)
					{
					Vector3 scale = hpBarTrans.localScale;
					scale.y = 0;
					hpBarTrans.localScale = scale;
					}
				}
	}
	
	public virtual IEnumerator YieldHp ()
	{
		canHp02 = false;
		
		yield return new WaitForSeconds(0.35f);
		
		canHp02 = true;
	}
	
	public virtual IEnumerator ShowHpBar ()
	{
		showBar = true;
		yield return new WaitForSeconds(2.5f);
		
		showBar = false;
	}
	
	/// <summary>
	/// Pool entry point, run on every spawn from the Enemy pool. It resets per-life state,
	/// registers with GameLogic, spawns the AI target and schedules AI start-up.
	/// </summary>
	public virtual void OnSpawned ()
	{
		// Each lookup fills only a reference that Start has not already set.
		if(ghostTargetPrefab == null)
			ghostTargetPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["GhostTarget"];
		
		if(targetTrans == null)
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		
		if(flashPrefab == null)
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		
		if(flashPrefabNew == null)
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		
		if(damagePrefab == null)
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		
		if(smokePrefab == null)
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		
		// The steering target starts on the ghost with zero rotation. The movement methods depend
		// on that rotation to keep their directions unchanged.
		ghostTargetInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(ghostTargetPrefab, thisTransform.position, Quaternion.Euler(0,0,0));

		smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (smokePrefab, thisTransform.position + new Vector3(0,0.088f,0.0234f), Quaternion.Euler (35, 0, 0));
		smokeInstance.localScale = new Vector3(0.0012f,0.0012f,0.0012f);

		stealNum = gameLogic.stealNum;
		// Outfit budget starts at 2 on every spawn.
		stealNumOutfit = 2;
		selectPlayer =true;
		// Takes the first empty slot of GameLogic's 15-entry enemy list, and bumps the live and
		// total counters.
		ArrayAdd();
		gameLogic.enemyCountAdd = gameLogic.enemyCountAdd + 1;
		
		gameLogic.totleCountAdd = gameLogic.totleCountAdd + 1;
		
		// hp is set here, before the bar reset, so HpBarCtrl sees the new hp on its next frame.
		Difficulty();
		
		if(hpBar_enable)
		{
			hpBar02.Value = 1;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}
		
		else
		{
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
		}
		atkMode = false;

		// Cancels attacks, bar timers and mode coroutines left from a previous life. It runs
		// before SpawnedYield is started, so that start-up coroutine survives.
		StopAllCoroutines();
		firstDead = true;
		behead = false;
		
		// Int overload returns 1 or 2, so each spawn starts in magic mode with 50% odds.
		var randMode = UnityEngine.Random.Range(1,3);
		
		if(randMode == 1)
		magicMode = true;
		
		else
		magicMode = false;
		
		// Non-magic spawns wear the red textures, matching what Switch applies when leaving magic
		// mode.
		if(!magicMode)
		{
					thisAnim.SwapBoneTexture("Body","Ghost","Head01","Ghost","HeadRed");
					thisAnim.SwapBoneTexture("Body","Ghost","Head02","Ghost","HeadRed02");
					thisAnim.SwapBoneTexture("Body","Ghost","Head03","Ghost","HeadRed03");
				
					thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow","GhostGlow","GlowRed");
					thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow02","GhostGlow","GlowRed02");
					thisAnim.SwapBoneTexture("Glow","GhostGlow","Glow03","GhostGlow","GlowRed03");
			
			canHurtAir = true;
		}
		
		else
		{
			thisAnim.RestoreBoneTexture("Body");
			thisAnim.RestoreBoneTexture("Glow");
		}
		
		// First mode switch comes 15 to 19 seconds after spawning.
		switchModeInterval = UnityEngine.Random.Range(15,20);
		switchModeTime = 0;
		
		StartCoroutine(SpawnedYield());
		AudioController.Play ("GhostLaugh");
	}
	
	/// <summary>
	/// Keeps the ghost inert for 0.5 s after spawning, then turns the AI on and moves the object to
	/// layer 19.
	/// </summary>
	public virtual IEnumerator SpawnedYield ()
	{
		yield return new WaitForSeconds(0.5f);
		ai = true;
		gameObject.layer = 19;
	}
	
	/// <summary>
	/// Registers in the first null slot. If all 15 slots are taken, the ghost is not listed.
	/// </summary>
	public virtual void ArrayAdd ()
	{
		if (gameLogic.enemysSub[0] == null)
			gameLogic.enemysSub[0] = gameObject;
		else if (gameLogic.enemysSub[1] == null)
			gameLogic.enemysSub[1] = gameObject;
		else if (gameLogic.enemysSub[2] == null)
			gameLogic.enemysSub[2] = gameObject;
		else if (gameLogic.enemysSub[3] == null)
			gameLogic.enemysSub[3] = gameObject;
		else if (gameLogic.enemysSub[4] == null)
			gameLogic.enemysSub[4] = gameObject;
		else if (gameLogic.enemysSub[5] == null)
			gameLogic.enemysSub[5] = gameObject;
		else if (gameLogic.enemysSub[6] == null)
			gameLogic.enemysSub[6] = gameObject;
		else if (gameLogic.enemysSub[7] == null)
			gameLogic.enemysSub[7] = gameObject;
		else if (gameLogic.enemysSub[8] == null)
			gameLogic.enemysSub[8] = gameObject;
		else if (gameLogic.enemysSub[9] == null)
			gameLogic.enemysSub[9] = gameObject;
		else if (gameLogic.enemysSub[10] == null)
			gameLogic.enemysSub[10] = gameObject;
		else if (gameLogic.enemysSub[11] == null)
			gameLogic.enemysSub[11] = gameObject;
		else if (gameLogic.enemysSub[12] == null)
			gameLogic.enemysSub[12] = gameObject;
		else if (gameLogic.enemysSub[13] == null)
			gameLogic.enemysSub[13] = gameObject;
		else if (gameLogic.enemysSub[14] == null)
			gameLogic.enemysSub[14] = gameObject;
	}
	
	/// <summary>
	/// Clears only the first slot that holds this object.
	/// </summary>
	public virtual void ArrayRemove ()
	{
		if (gameLogic.enemysSub[0] == gameObject)
			gameLogic.enemysSub[0] = null;
		else if(gameLogic.enemysSub[1] == gameObject)
			gameLogic.enemysSub[1] = null;
		else if(gameLogic.enemysSub[2] == gameObject)
			gameLogic.enemysSub[2] = null;
		else if(gameLogic.enemysSub[3] == gameObject)
			gameLogic.enemysSub[3] = null;
		else if(gameLogic.enemysSub[4] == gameObject)
			gameLogic.enemysSub[4] = null;
		else if(gameLogic.enemysSub[5] == gameObject)
			gameLogic.enemysSub[5] = null;
		else if(gameLogic.enemysSub[6] == gameObject)
			gameLogic.enemysSub[6] = null;
		else if(gameLogic.enemysSub[7] == gameObject)
			gameLogic.enemysSub[7] = null;
		else if(gameLogic.enemysSub[8] == gameObject)
			gameLogic.enemysSub[8] = null;
		else if(gameLogic.enemysSub[9] == gameObject)
			gameLogic.enemysSub[9] = null;
		else if(gameLogic.enemysSub[10] == gameObject)
			gameLogic.enemysSub[10] = null;
		else if(gameLogic.enemysSub[11] == gameObject)
			gameLogic.enemysSub[11] = null;
		else if(gameLogic.enemysSub[12] == gameObject)
			gameLogic.enemysSub[12] = null;
		else if(gameLogic.enemysSub[13] == gameObject)
			gameLogic.enemysSub[13] = null;
		else if(gameLogic.enemysSub[14] == gameObject)
			gameLogic.enemysSub[14] = null;
	}
	
	/// <summary>
	/// Switches ProcessAI from the approach timer to the attack timer.
	/// </summary>
	public virtual void AtkStart ()
	{
		atkStart = true;
	}
	
	/// <summary>
	/// Undoes the live count, reports a kill to GameLogic, and stops the AI until the next spawn's
	/// SpawnedYield.
	/// </summary>
	public virtual void OnDespawned ()
	{
		gameLogic.enemyCountAdd = gameLogic.enemyCountAdd - 1;
		gameLogic.KillCountAddAdd();
		atkStart = false;
		ai = false;
	}
	
	/// <summary>
	/// HitFresh always plays; then HitGround (30%) or Hit (70%), plus GhostHurt 15% of the time.
	/// </summary>
	public virtual void SoundFX ()
	{
		AudioController.Play("HitFresh");
		var rate = UnityEngine.Random.value;
		if(rate >= 0.7f)
		AudioController.Play("HitGround");
		else
		AudioController.Play("Hit");
		
		var randv = UnityEngine.Random.value;
		if(randv >= 0.85f)
		AudioController.Play("GhostHurt");

	}
	
	public virtual void SelectPlayer ()
	{
		selectPlayer = true;
	}
	
	public virtual void SelectFriend ()
	{
		selectFriend = true;
	}
	
	/// <summary>
	/// Retargets at once, without waiting for Update. If this ghost was attacking, it leaves
	/// GameLogic's enemy list and asks GameLogic to Select.
	/// </summary>
	public virtual void SelectTarget (Transform target)
	{
		targetTrans = target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
		
		if(atkStart)
		{
			ArrayRemove ();
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void Main ()
	{
		
	}
}
