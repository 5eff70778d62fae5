/*
 * Runs one pooled enemy in a side-on brawler, driving its AI, knock-back physics, status effects,
 * damage intake, health bar and death from Unity's frame callbacks. Update runs first each frame:
 * it ticks burn and electric effects, retargets, sweeps for thrown-body hits, works out from the
 * playing animation whether the body is locked, steps any knock-back, and snaps to the floor.
 * LateUpdate then applies gravity, facing, animation and the AI state machine, and handles
 * landings, bounce requests and wall rebound. Hits arrive through message entry points such as
 * ProcessHp and its variants, Electric, IceHurt and ThrowBody, which roll criticals, subtract hp
 * and restart a knock-back coroutine; that coroutine sets the fall flags, bounce count and launch
 * speed that the frame callbacks consume. On death FirstDeadDo runs once per spawn, Twink blinks
 * the sprite and despawns it with a drop, and OnSpawned resets the shared flags and registers the
 * enemy in GameLogic's enemys slots.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class OctopusEnemyCtrl : MonoBehaviour {

	// Init Values
	public bool cutThru;
	/// <summary>
	/// Marks this enemy as the current attacker, set by the AtkStart message. In ProcessAI it
	/// decides which timer runs: with it set, atkTime counts toward atkMode; without it, atkTime2
	/// counts toward nearMode. DamageText clears it 80% of the time and hands the role on through a
	/// Select message.
	/// </summary>
	public bool atkStart;
	/// <summary>
	/// Awake overwrites the inspector value. Any y within 0.01 above this counts as grounded and is
	/// snapped to it. FallGround lowers it to -2 so the body can sink below the floor.
	/// </summary>
	public float groundHeight;
	public float shadowRot;

	//Attr
	public int hp;
	/// <summary>
	/// Difficulty sets hp and maxHp on every spawn; the health bar shows hp/maxHp.
	/// </summary>
	public int maxHp;
	/// <summary>
	/// Last hp written into the health bar, so HpBarCtrl only sets the bar's value on frames where
	/// hp has changed.
	/// </summary>
	public int oldHp;

	//Head Attr
	public string headName;
	public bool headUseBloody;

	//Layer Mask
	public LayerMask hitMask;
	/// <summary>
	/// hitMask filters the sphere casts in Attack01; throwHitMask filters the per-frame sweep
	/// Update runs while canThrowHit is set.
	/// </summary>
	public LayerMask throwHitMask;
	
	//Particle Effect
	public Renderer electricRender;
	/// <summary>
	/// Awake reads the ParticleSystem from parObj into par, which bursts on every hit, and from
	/// parObjFall into parFall, which plays on half of the bounce landings.
	/// </summary>
	public GameObject parObj;
	public GameObject parObjFall;
	
	//GO
	public GameObject targetObj;
	/// <summary>
	/// Attributes of the current target. ProcessAI is skipped while this is null, and Update
	/// switches back to the player once its hp is 0 or less.
	/// </summary>
	ShareAttr shareAttr;
	public GameObject gl;
	public GameObject cameraObj;
	CameraCtrl cameraCtrl;
	CameraShake cameraShake;
	ModifyColor modifyColor;
	public Renderer faceRenderer;
	
	//Movement
	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;
	/// <summary>
	/// Cleared by ThrowBody for 0.19 seconds so the grabbed body hangs in place without gravity.
	/// </summary>
	bool useGrav = true;
	/// <summary>
	/// Re-armed by every damage-number call. ReBound uses it up once per knock-back, so a body that
	/// hits a wall reverses only once until it is hit again.
	/// </summary>
	public bool reBound = true;
	float fallSpeedx;
	float fallSpeedz;
	/// <summary>
	/// fallX is the signed horizontal knock-back speed that Fall and FallDead translate by each
	/// frame; fallSpeedx is its unsigned size and fallSpeedz a sideways drift used only for
	/// beheaded deaths.
	/// </summary>
	float fallX;
	/// <summary>
	/// Units per second squared taken off verticalSpeed in LateUpdate while airborne and gravity is
	/// on.
	/// </summary>
	public float gravity;
	public bool isGround;
	
	//Fall
	public bool fallAlive;
	/// <summary>
	/// fallAlive or fallDead makes Update start Fall or FallDead each frame. fall stays true from
	/// the hit until AllowAtk ends, and while set LateUpdate skips facing, animation and AI and
	/// Update skips AnimMove. After a death it is never cleared.
	/// </summary>
	public bool fall;
	public bool fallDead;
	public bool fallAnim;
	/// <summary>
	/// Set by Update on any airborne frame during a knock-back, so LateUpdate can tell a real
	/// landing from the grounded frame the knock-back starts on.
	/// </summary>
	bool jumped;
	
	//Ai
	public bool ai = true;
	public float testTime;
	/// <summary>
	/// Bounces left in the current knock-back. Each counted landing in LateUpdate takes one off,
	/// and Fall or FallDead ends the knock-back when the body is grounded with 0 left.
	/// </summary>
	public int fallCount;
	/// <summary>
	/// jump and jumpAir are one-shot requests that LateUpdate turns into verticalSpeed and then
	/// clears; jump applies only on the ground, jumpAir applies anywhere.
	/// </summary>
	bool jump;
	bool jumpAir;
	/// <summary>
	/// Set by Fall on a grounded frame with bounces left; the next landing that finds it set is
	/// counted and clears it.
	/// </summary>
	bool fallCounting;
	/// <summary>
	/// Single vertical velocity shared by all movement: gravity lowers it, landing zeroes it,
	/// bounce requests set it, and every movement routine adds it to its y step.
	/// </summary>
	public float verticalSpeed;
	/// <summary>
	/// Distance bands used by ProcessAI to pick Jink, Wander or Follow, plus dodgeRange for the
	/// close-attack check; they are compared to the full 3D distance from the target.
	/// </summary>
	public float limitRange;
	public float dodgeRange;
	public float followStopRange;
	public float followRange;
	public Transform targetTrans;
	PlayerCtrl_Touch playerCtrl;
	public Transform thisTransform;
	/// <summary>
	/// Child bone whose x scale, animated by the clips, is turned into root motion by AnimMove
	/// while a locking animation plays.
	/// </summary>
	public Transform moveCtrl;
	GameLogic gameLogic;
	Renderer thisRender;
	SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	/// <summary>
	/// Per-frame step built by the active movement routine. It persists between frames, and
	/// ProcessAnimation reads its x and z to choose the Run, Move or Idle clip and the playback
	/// direction.
	/// </summary>
	Vector3 movement;
	Vector3 animMove;
	SiegeLogic sL;
	/// <summary>
	/// Rolled as 0 or 1 whenever an attack timer fires; both values lead to FollowAttack.
	/// </summary>
	int atkRandom;
	float zPosInterval;
	float moveInterval;
	float posInterval;
	float switchInterval;
	/// <summary>
	/// Four direction components -1, -0.5, 0.5 and 1 that Wander indexes with wanderX and wanderZ.
	/// The entries are boxed objects, so Wander reads them back through Boo's unbox helper.
	/// </summary>
	UnityScript.Lang.Array posArray;
	float atkTimeInterval;
	float atkTimeInterval2;
	/// <summary>
	/// Guards the one-time death side effects; OnSpawned sets it back to true.
	/// </summary>
	bool firstDead = true;
	/// <summary>
	/// When true, dead knock-backs use a faster x speed of 0.3 to 0.32 and a random z drift of
	/// ±0.05.
	/// </summary>
	bool behead = false;
	
	//Team Rule
	public bool atkMode;
	/// <summary>
	/// Siege flags; each one makes ProcessAI steer toward the matching point on SiegeLogic. They
	/// are cleared on arrival, on any damage number, on wall rebound and when atkMode fires.
	/// </summary>
	public bool siegeLeft01;
	public bool siegeLeft02;
	public bool siegeRight01;
	public bool siegeRight02;

	//FSM
	string state_Jink = "Jink";
	string state_Wander = "Wander";
	string state_Follow = "Follow";
	/// <summary>
	/// Current AI state name. Besides the three stored names it can be "Attack", set by
	/// FollowAttack, which blocks siege steering; Attack01 writes "Wander" when its strike is over.
	/// </summary>
	public string state;
	public bool canMove = true;
	/// <summary>
	/// True plays Run and sets moveSpeed to 0.204, false plays Move at 0.078. Awake picks it at
	/// random, ProcessAnimation rerolls it, and attack or siege forces Run.
	/// </summary>
	bool runOrMove;
	/// <summary>
	/// Recomputed every Update from the list of locking animations. While true, AI steps are not
	/// applied, FlipCharacter keeps the current facing, AnimMove applies root motion instead, and
	/// AttackTest will not start a new attack.
	/// </summary>
	bool isAttack;
	/// <summary>
	/// atkTime counts toward atkTimeInterval to start atkMode; atkTime2 counts toward
	/// atkTimeInterval2 to start nearMode. Difficulty sets both intervals.
	/// </summary>
	public float atkTime;
	public float atkTime2;
	float moveSwitchTime;
	float moveTime;
	float zPosTime;
	float zPos;
	float posTime;
	int wanderX;
	int wanderZ;
	
	//Dodge
	bool rolling;
	/// <summary>
	/// Roll direction taken from facing: +1 when the sprite's x scale is non-negative, otherwise
	/// -1.
	/// </summary>
	int rollX;
	/// <summary>
	/// Playback speed of the attack wind-up, so Attack01 can wait the clip's real duration.
	/// </summary>
	float atkAnimSpeed;
	AudioController publicAudio;
	AudioController thisAudio;
	/// <summary>
	/// Requests that Update handles: selectPlayer retargets the player at once, selectFriend keeps
	/// trying random friend slots until one is filled.
	/// </summary>
	bool selectPlayer;
	bool selectFriend;
	float rollTime;
	
	//DmgState
	bool burn;
	/// <summary>
	/// burn and burn02 never run together, because Burn and Burn02 each clear the other. burn
	/// spawns fire and smoke and can deal damage over time; burn02 shows the electric renderer and
	/// smoke only. Both share burnTime and burnDur.
	/// </summary>
	bool burn02;
	float burnTime;
	float burnDur;
	float fireTime;
	/// <summary>
	/// First spawn gaps for fire and smoke; after each spawn they are rerolled to 0.15–0.2 and
	/// 0.06–0.08 seconds.
	/// </summary>
	float fireInterval = 0.3f;
	float smokeTime;
	float smokeInterval = 0.06f;

	Transform smallFirePrefab;
	Transform smallFireInstance;
	Transform smokePrefab;
	Transform smokeInstance;

	/// <summary>
	/// Seconds since the last burn damage tick; the tick fires at 1 second.
	/// </summary>
	float burnHurtTime;
	
	//DodgeRate
	float dodgeRollTime;
	public bool canDodge;
	/// <summary>
	/// Minimum seconds between dodge attempts; the timer resets only when the player is attacking
	/// at the moment of the check.
	/// </summary>
	public float dodgeTimeInterval;
	/// <summary>
	/// ProcessDodge rolls when Random.value is at least this value, so higher values mean fewer
	/// dodges: 0.7 gives a 30% roll chance.
	/// </summary>
	public float dodgeRate;
	Transform boundryLeft;
	Transform boundryRight;
	/// <summary>
	/// Scratch roll shared by Jink and Wander for their stand-still chance.
	/// </summary>
	int i;
	/// <summary>
	/// Set by the atkTime2 timer while this enemy is not the attacker. When within dodgeRange with
	/// no siege flag, it makes ProcessAI close in with FollowAttack; Attack01 clears it.
	/// </summary>
	public bool nearMode;
	int a;
	/// <summary>
	/// Size of the sprite's x scale; its sign gives facing, positive meaning the target is to the
	/// right.
	/// </summary>
	public float flipScale;
	
	//Atk
	RaycastHit[] hits;
	RaycastHit hit;
	/// <summary>
	/// Damage sent with each Attack01 hit, set by Difficulty.
	/// </summary>
	int atk;
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	ParticleSystem par;
	ParticleSystem parFall;
	int f;
	Vector3 fallMove;
	
	//Def
	public float defRate;
	/// <summary>
	/// AllowAtk rolls after getting up when Random.value is at least this value, so 0.8 gives a 20%
	/// chance.
	/// </summary>
	public float rollRate;
	/// <summary>
	/// Critical multiplier; a critical hit of 7 becomes (int)(7 × 2) = 14.
	/// </summary>
	float criBuffer = 2;
	float cri;
	int dmg;

	//Steal
	int stealNum;
	/// <summary>
	/// Outfit-based drops left for this spawn; OnSpawned resets it to 2.
	/// </summary>
	int stealNumOutfit;
	tk2dTextMesh textMesh;
	
	//Special Effect
	Transform bloodPrefab;
	Transform bloodInstance;
	/// <summary>
	/// Makes the electric state cancel the running attack and knock-back coroutines only on its
	/// first frame.
	/// </summary>
	bool firstElectric = true;
	bool electric;
	float electricTime;
	
	//HpBar
	public bool hpBar_enable = true;
	/// <summary>
	/// Bar root whose y scale HpBarCtrl animates between 0 (hidden) and 0.873 (shown).
	/// </summary>
	public Transform hpBarTrans;
	/// <summary>
	/// hpBar01 jumps straight to the new hp fraction; hpBar02 trails behind it.
	/// </summary>
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	bool showBar;
	/// <summary>
	/// Cleared for 0.35 seconds by YieldHp after each hit, holding the trailing bar still before it
	/// slides down.
	/// </summary>
	bool canHp02 = true;
	/// <summary>
	/// Set once a thrown body is hit through ProcessHpFallThrow. While set, Update sweeps in front
	/// of the flying body every frame; the landing in Fall or FallDead clears it.
	/// </summary>
	bool canThrowHit;
	
	//Dead Sfx
	Renderer animRender;
	Transform deadSmokePrefab;
	Transform deadSmokeInstance;
	Transform coinPrefab;
	Transform coinInstance;
	Transform bijouPrefab;
	Transform bijouInstance;
	Transform foodPrefab;
	Transform foodInstance;
	
	//Shadow
	SpawnShadow spawnShadow;
	
	//FreezingEffect
	Transform iceFreezePrefab;
	Transform iceFreezeInstance;
	/// <summary>
	/// True for 0.25 seconds after a freeze starts; IceHurt in that window deals damage without
	/// shattering the ice.
	/// </summary>
	bool firstFreeze;
	
	//Reaction
	Transform queryPrefab;
	Transform angryPrefab;

	/// <summary>
	/// Caches components and scene objects by tag and child path; each lookup expects its object to
	/// be present, since the results are used without null checks.
	/// </summary>
	public virtual void Awake () 
	{	
		// Find Sound Source
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		// Initialize Particle Component
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		parFall = (ParticleSystem)parObjFall.GetComponent(typeof(ParticleSystem));
		
		// Initialize GameObject Component
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
		// Overwrites any inspector value with a fixed floor height for this enemy.
		groundHeight = 0.1981766f;
		cameraObj = GameObject.FindWithTag("CameraRoot");
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		thisAnimTrans = this.transform.Find("EnemyAnim");
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		moveCtrl = this.transform.Find("EnemyAnim/Root/MoveCtrl");
		animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		sL = (SiegeLogic)gameObject.GetComponent(typeof(SiegeLogic));

		// Initialize Runtime States
		int b = Random.Range(0, 2);
		if (b == 0) runOrMove = true;
		if (b == 1) runOrMove = false;
	}

	/// <summary>
	/// Caches the player as the first target, the two boundary transforms and the pooled prefabs by
	/// name, and sets animation speeds and the first AI intervals. The named objects and prefabs
	/// must exist.
	/// </summary>
	public virtual void Start () 
	{
		//Find Target
		targetObj = GameObject.FindWithTag("Player");
		playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
		shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));;
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));;

		//Buffer
		coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		iceFreezePrefab = PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];

		smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		queryPrefab = PoolManager.Pools["PublicPool"].prefabs["Query"];
		angryPrefab = PoolManager.Pools["PublicPool"].prefabs["Angry"];

		// Initialize GameObject Component
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));

		// Initialize Animation Speed
		thisAnim["FallDown"].speed = 1.2f;
		thisAnim["Roll"].speed = 1.5f;
		thisAnim["Attack01r"].speed = 1.2f;
		thisAnim["Attack01"].speed = thisAnim["Attack01r"].speed;
		atkAnimSpeed = thisAnim["Attack01r"].speed;
		
		//Monster Move
		zPosInterval = 0.5f;
		moveInterval = 1.5f;
		posInterval = 1;
		switchInterval = 2;
		
		//Monster Ability
		atkTimeInterval = 1;
		atkTimeInterval2 = 1;
		atkRandom = Random.Range(0, 2);
		wanderX = Random.Range(0, 4); //0 1 2 3
		wanderZ = Random.Range(0, 4); //0 1 2 3
		// Order matters: index 0 is -1 and index 3 is 1, so wanderX 0 with wanderZ 3 aims left and
		// forward.
		posArray = new UnityScript.Lang.Array(new object[]{-1, -0.5f, 0.5f, 1});
	}

	/// <summary>
	/// Sets the roll direction and duration, then holds rolling for 0.4–0.65 seconds; Update moves
	/// the body and plays the Roll clip while the flag is set, and this stops the clip at the end.
	/// </summary>
	public IEnumerator Roll ()
	{
		//Play Animation
		if (thisAnimTrans.localScale.x < 0) rollX = -1;
		else rollX = 1;
		rollTime = Random.Range(0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll");
	}	

	/// <summary>
	/// Same roll as Roll, but the object sits on layer 14 for its length and returns to layer 9
	/// afterwards.
	/// </summary>
	public IEnumerator DodgeRoll ()
	{
		//Reset Player & Monster's State	
		gameObject.layer = 14;
		
		//Play Animation
		if (thisAnimTrans.localScale.x < 0) rollX = -1;
		else rollX = 1;
		rollTime = Random.Range(0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll");
		gameObject.layer = 9;
	}

	/// <summary>
	/// Order inside Update matters: the locking flag isAttack is recomputed before AnimMove and the
	/// knock-back steps use it, and the ground snap comes last so LateUpdate sees this frame's
	/// isGround.
	/// </summary>
	public virtual void Update () 
	{
		//HpBarCtrl
		if (hpBar_enable) HpBarCtrl();

		//Dodge Test
		if (canDodge) ProcessDodge();

		//Fire Effect
		if (burn)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			
			//Burm - Dmg
			if (burnHurtTime >= 1)
			{				
				// Burn damage needs skill13Lv above 2; below that the tick timer keeps counting
				// without dealing damage.
				if (gameLogic.skill13Lv > 2)
				{
					burnHurtTime = 0;
					// Burn never drops hp below 5. With burnPower 8, hp 20 takes 8; hp 7 takes 7 -
					// 5 = 2 and lands on 5; hp 5 or less takes nothing.
					if (hp > gameLogic.burnPower) ProcessHpAdd(gameLogic.burnPower);
					else if (hp > 5 && hp <= gameLogic.burnPower) ProcessHpAdd(hp - 5);
				}
			}

			//Burm - Duration
			if (burnTime >= burnDur)
			{
				// The burn ends after burnDur seconds and the tint goes back to normal.
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}

			//Burm - SmallFire
			if (fireTime >= fireInterval)
			{
				// Small fire jittered a few hundredths around the body and randomly mirrored on x;
				// it despawns itself after 0.466 seconds.
				smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.04f, 0.04f), 0), Quaternion.Euler(0,0,0));
				if (smallFireInstance != null) 
				{
					//Random Position
					int b = Random.Range(0, 2);
					if (b == 0)
					{
						Vector3 fireScale = smallFireInstance.localScale;
						fireScale.x = 1;
						smallFireInstance.localScale = fireScale;
					}
					else 
					{
						int x = -1;
						Vector3 fireScale = smallFireInstance.localScale;
						fireScale.x = x;
						smallFireInstance.localScale = fireScale;
					}
					
					PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					smallFireInstance = null;
				}
				fireInterval = Random.Range(0.15f, 0.2f);
				fireTime = 0;
			}
		
			//Burm - Smoke
			if (smokeTime >= smokeInterval)
			{
				// Smoke puff scaled to 0.5–0.8 of its prefab size and mirrored half the time.
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35,0,0));
				if (smokeInstance != null) 
				{
					float x = smokeInstance.localScale.x;
					float y = x * Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(y,y,y);
					
					//Random Position
					int b = Random.Range(0, 2);
					if (b == 0) 
					{
						float a = -smokeInstance.localScale.x;
						Vector3 smokeScale = smokeInstance.localScale;
						smokeScale.x = a;
						smokeInstance.localScale = smokeScale;
					}
					
					smokeInstance = null;
				}
				
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}

		//Fire Effect
		if (burn02)
		{
			// Same timing as burn but with smoke only and no damage; on expiry it also hides the
			// electric renderer.
			burnTime += Time.deltaTime;
			smokeTime += Time.deltaTime;

			//Burm - Duration
			if (burnTime >= burnDur)
			{
				electricRender.enabled = false;
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
		
			//Burm - Smoke
			if (smokeTime >= smokeInterval)
			{
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35,0,0));
				if (smokeInstance != null) 
				{
					float x = smokeInstance.localScale.x;
					float y = x * Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(y,y,y);
					
					//Random Position
					int b = Random.Range(0, 2);
					if (b == 0) 
					{
						float a = -smokeInstance.localScale.x;
						Vector3 smokeScale = smokeInstance.localScale;
						smokeScale.x = a;
						smokeInstance.localScale = smokeScale;
					}
					
					smokeInstance = null;
				}
				
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		
		//Electric
		if (electric) 
		{
			// First electric frame: restore the tint and cancel the attack and every knock-back
			// coroutine by name, so the shock starts from a clean state.
			if (firstElectric) 
			{
				modifyColor.ColorRecover();
				StopCoroutine("Attack01");
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				firstElectric = false;
			}
			// Every electric frame cancels the fall flags and vertical speed and holds the
			// Electric clip, freezing the body in place.
			fall = false;
			fallAlive = false;
			fallDead = false;
			verticalSpeed = 0;
			thisAnim.Play("Electric");
			electricTime += Time.deltaTime;
			// After 0.2 seconds the shock ends with a knock-back: FallThrow if still alive,
			// FallThrowDead if ProcessHpElectric took hp to 0 or below. Burn02 then adds a
			// 2.5-second electric afterglow.
			if (electricTime >= 0.2f) 
			{
				electricTime = 0;
				electric = false;
				if (hp > 0) StartCoroutine(FallThrow());
				else StartCoroutine(FallThrowDead());
				thisAnim.Play("Fall", PlayMode.StopAll);
				firstElectric = true;
				Burn02(2.5f);
			}
		}

		//Roll
		if (!fallAlive && !fallDead && rolling)
		{
		    // The roll moves rollX along x plus the current vertical speed, scaled by 0.7; it is
		    // skipped during a knock-back.
		    thisTransform.Translate((new Vector3(rollX,verticalSpeed,0))*Time.deltaTime*0.7f);
		    thisAnim.Play("Roll");
		}
		
		//Find Target - Change target when player dead
		if (shareAttr != null && shareAttr.hp <= 0) 
		{
			// Falls back to the player when the current target's hp is gone.
			selectPlayer = true;
		}

		// With no friends left, every frame requests the player as target.
		if (gameLogic.friendCount <= 0) 
		{
			selectPlayer = true;
		}

		// Retargets the player and reloads its attributes, then clears the request.
		if (selectPlayer)
		{
			targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
			shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
			selectPlayer = false;
		}
		
		if (selectFriend) 
		{
			if (gameLogic.friendCount > 0)
			{
				// Tries a random friend slot 0 to 4; if that slot is empty the request stays set
				// and is tried again next frame.
				int b = Random.Range(0, 5);
				if (gameLogic.friends[b] != null)
				{
					targetTrans = (Transform)gameLogic.friends[b].gameObject.GetComponent(typeof(Transform));
					shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
					selectFriend = false;
				}
			}
		}
		
		//ThrowHit
		if (canThrowHit)
		{
			// The sweep runs the way the thrown body is flying: a non-negative scale flies left
			// (see ApplyDamageFallThrow), so a positive scale casts left. Every collider in the
			// 0.04-radius cast gets ProcessHpThrowHit(1) on every frame it stays in range.
			if (thisAnimTrans.localScale.x > 0)
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0, 0, 0), 0.04f, Vector3.left, 0.02f, throwHitMask.value);
				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.1f, 0, 0), Color.green, 1);
				for (int i = 0; i < hits.Length; i++)
				{
					hit = hits[i];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (thisAnimTrans.localScale.x < 0)
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0, 0, 0), 0.04f, Vector3.right, 0.02f, throwHitMask.value);
				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);
				for (int i = 0; i < hits.Length; i++)
				{
					hit = hits[i];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		//Jump & Play Anim
		if (fallAlive || fallDead)
		{
			// Any airborne frame during a knock-back arms the landing count, and layer 9 is
			// switched to 22 for the flight.
			if (!isGround) jumped = true;
			if (gameObject.layer == 9) gameObject.layer = 22; //IgnoreLight
		}

		// Any of these clips counts as a locked state: movement steps and facing wait, and
		// AnimMove handles the motion instead.
		if (thisAnim.IsPlaying("Roll") || thisAnim.IsPlaying("Defense") || thisAnim.IsPlaying("DefenseR") || 
		thisAnim.IsPlaying("Attack01r") || thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Hurt01") || 
		thisAnim.IsPlaying("Hurt02") || thisAnim.IsPlaying("Hurt03") || thisAnim.IsPlaying("Electric") || 
		 thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02") || 
		thisAnim.IsPlaying("HurtR") || thisAnim.IsPlaying("HurtRR") || thisAnim.IsPlaying("FallDown") || 
		thisAnim.IsPlaying("FallDownDead") || thisAnim.IsPlaying("Fall01") || thisAnim.IsPlaying("Fall02") ||
		thisAnim.IsPlaying("throwR") || thisAnim.IsPlaying("throw") || thisAnim.IsPlaying("laugh") ||
		thisAnim.IsPlaying("Show"))
		{
			isAttack = true;
		}
		else
		{
			isAttack = false;
		}

		// AnimMove runs only outside knock-back, since the fall steps do their own translation.
		if (!fallAlive && !fallDead && !fall) AnimMove();
		
		// Fall and FallDead are started afresh every frame while their flag is set. Each run moves
		// the body one frame before its first yield, so together the runs act as a per-frame fall
		// update.
		if(fallAlive) 
		{
			StartCoroutine(Fall());
		}
		if(fallDead) 
		{
			StartCoroutine(FallDead());
		}
		
		//Avoid Fall
		if (fallAlive || fallDead) testTime += Time.deltaTime;
		
		//Is Ground
		if (thisTransform.position.y <= groundHeight + 0.01f) 
		{
			// Landing zeroes vertical speed and clamps y to the floor; with a floor of g, a y of g
			// + 0.005 snaps to g.
			isGround = true;
			verticalSpeed = 0;
			thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		}
		// Above the tolerance band the body counts as airborne, which lets LateUpdate apply
		// gravity.
		if (thisTransform.position.y > groundHeight + 0.01f) isGround = false;
	}

	/// <summary>
	/// Runs after Update, so gravity, landing bounces and wall rebound all work on this frame's
	/// ground state and knock-back step.
	/// </summary>
	public virtual void LateUpdate () 
	{
		//Base Logic		
		if (!isGround && useGrav) verticalSpeed -= gravity * Time.deltaTime;
		
		//Flip&PlayAni
		if (!fall)
		{
			// Facing, animation and AI run only outside knock-back; AI also needs ai on, hp above
			// 0 and a target with attributes.
			FlipCharacter();
			ProcessAnimation();
			if (ai)	if (!(hp <= 0)) if(!(shareAttr == null)) ProcessAI();
	   	}
		
		//GroundMove
		if (isGround)
		{
			// Landing during a knock-back, traced for fallCount 3: the launch uses
			// FirstJumpSpeed(3). The first landing drops the count to 2 and the next bounce is
			// 1.1–1.2, then 1 with 1.0–1.1, then 0, where SecondJumpSpeed leaves the speed as it
			// was. On the next grounded frame Fall sees 0 and ends the knock-back.
			verticalSpeed = 0;
			if (jumped && fallCounting) 
			{
				AudioController.Play("fall");
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				FallAnim();
				
				int b = Random.Range(0, 2);
				if (b == 0) parFall.Play();
				fallCounting = false;
			}
			// The bounce request from Fall is honoured only on the ground; after a counted landing
			// it fires one frame later, using the speed SecondJumpSpeed has just picked.
			if(jump) 
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		
		//AirMove
		if(jumpAir) 
		{
			// An airborne knock-back start launches with jumpSpeed2 rather than the bounce-table
			// speed.
			verticalSpeed = jumpSpeed2;
			jumpAir = false;
		}
		
		//Rebound
		if	(!(thisTransform.position.x <= boundryLeft.position.x) && thisTransform.position.x < boundryRight.position.x) return;
		ReBound();
	}
	
	//Dodge Rate Ctrl
	public virtual void ProcessDodge () 
	{
		// Dodging needs the interval to have passed, no locking clip, no knock-back or freeze, and
		// the target within 0.3 on x and 0.03 on z.
		dodgeRollTime += Time.deltaTime;
		
		if (dodgeRollTime > dodgeTimeInterval) 
		if (!isAttack) 
		if (!fall)
		if (!thisAnim.IsPlaying("Freeze01")) 
		if (!thisAnim.IsPlaying("Freeze02")) 
		if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.3f) 
		if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.03f)
		{
			// Goes on only when the player's and this enemy's x scales have the same sign.
			if (playerCtrl.thisAnimTrans.localScale.x > 0 && thisAnimTrans.localScale.x < 0) return;
			if (playerCtrl.thisAnimTrans.localScale.x < 0 && thisAnimTrans.localScale.x > 0) return;
			
			if (playerCtrl.attacking)
			{	
				// Even when no roll is chosen, the timer resets, so each player attack in range
				// gets a single roll attempt per interval.
				float r = Random.value;
				if (r >= dodgeRate) 
				{
					StartCoroutine(DodgeRoll());
					dodgeRollTime = 0;
				}
				else dodgeRollTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Hitting a boundary always drops any siege plan. During a knock-back it mirrors the
	/// horizontal speed once, for example fallX -0.2 becomes 0.2, and disarms itself until the next
	/// damage number re-arms it.
	/// </summary>
	public virtual void ReBound ()
	{
		if (reBound) 
		{
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			
			if (fallAlive || fallDead)
			{
				float f = fallX;
				fallX = -f;
				reBound = false;
			}
		}
	}
			
	//Controller
	public virtual void Jink () 
	{
		//Zpos Move Logic
		zPosTime += Time.deltaTime;
		// Every 0.3–1 seconds zPos is rerolled to -1, 0 or 1 (the int overload excludes 2), and
		// every 0.5–1 seconds there is a 1-in-10 chance of standing still.
		moveTime += Time.deltaTime;
		if (zPosTime >= zPosInterval) 
		{ 	
			zPos = Random.Range(-1,2);
			zPosTime = 0;
			zPosInterval = Random.Range(0.3f, 1f);
		}
		if (moveTime >= moveInterval) 
		{
			i = Random.Range(0, 10);
			moveTime = 0;
			moveInterval = Random.Range(0.5f, 1f);
			
			if (i == 0) canMove = false;
			else canMove = true;
		}
		
		//Calculate Direction
		if (canMove) movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, ( targetTrans.position.z - thisTransform.position.z ) + zPos);
		else if (!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
		// A zero vector stays zero when normalized, so standing still gives no horizontal step.
		// verticalSpeed is added after normalizing, so only x and z are scaled by moveSpeed.
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game   
		if (!isAttack) thisTransform.Translate(movement); 
	}

	/// <summary>
	/// Heads for SiegeLogic's left01 point. Arrival is tested on x alone, reached once x is within
	/// 0.01 of the point, which expects an approach from the right.
	/// </summary>
	public virtual void SiegeLeft01 ()
	{
		//Calculate Direction
		movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);

		if (thisTransform.position.x <= (sL.left01.x + 0.01f))
		{
			canMove = false;
			siegeLeft01 = false;
		}
	}

	/// <summary>
	/// Same approach as SiegeLeft01, aimed at left02.
	/// </summary>
	public virtual void SiegeLeft02 ()
	{
		//Calculate Direction
		movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);

		if (thisTransform.position.x <= (sL.left02.x + 0.01f))
		{
			canMove = false;
			siegeLeft02 = false;
		}
	}

	/// <summary>
	/// Heads for right01; arrival is x at or past 0.01 short of the point, which expects an
	/// approach from the left.
	/// </summary>
	public virtual void SiegeRight01 ()
	{
		//Calculate Direction
		movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);

		if (thisTransform.position.x >= (sL.right01.x - 0.01f))
		{
			canMove = false;
			siegeRight01 = false;
		}
	}

	/// <summary>
	/// Same approach as SiegeRight01, aimed at right02.
	/// </summary>
	public virtual void SiegeRight02 ()
	{
		//Calculate Direction
		movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);

		if (thisTransform.position.x >= (sL.right02.x - 0.01f))
		{
			canMove = false;
			siegeRight02 = false;
		}
	}

	/// <summary>
	/// Picks a fixed heading from posArray every 1.5 seconds (1 second the first time) and every 2
	/// seconds flips a coin on standing still. For example, wanderX 0 and wanderZ 3 give (-1, 0,
	/// 1), which normalizes to about (-0.71, 0, 0.71).
	/// </summary>
	public virtual void Wander () 
	{
		//Move Logic
		moveTime += Time.deltaTime;
		posTime += Time.deltaTime;
		if (posTime >= posInterval) 
		{ 	
			wanderX = Random.Range(0, 4);
			wanderZ = Random.Range(0, 4);
			posTime = 0;
			posInterval = 1.5f;
		}
		if (moveTime >= moveInterval) 
		{
			i = Random.Range(0, 2);
			moveTime = 0;
			moveInterval = 2;
			
			if (i == 0) canMove = false;
			else canMove = true;
		}

		//Calculate Direction
		if (canMove) movement = thisTransform.TransformDirection(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderX]), 0, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderZ]));
		if (!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);   
	}

	public virtual void Follow () 
	{
		//Move Logic
		canMove = true;
		// Follow always runs: canMove and runOrMove are forced on, and there is no stand-still
		// roll as in Jink.
		runOrMove = true;
		zPosTime += Time.deltaTime;
		
		if (zPosTime >= zPosInterval) 
		{ 	
			zPos = Random.Range(-1,2);
			zPosTime = 0;
			zPosInterval = Random.Range(0.3f, 1f);
		}
		
		//Calculate Direction
		if (canMove) movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, ( targetTrans.position.z - thisTransform.position.z ) + zPos);
		else if (!canMove) movement = thisTransform.TransformDirection(0, 0, 0);
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement); 
	}

	/// <summary>
	/// Closes on the target for a strike. The x gap is widened by 0.22 toward the target's side;
	/// with the enemy at 0 and the target at 0.5, the aim is 0.72. While the target is airborne,
	/// the previous movement is kept.
	/// </summary>
	public virtual void FollowAttack () 
	{
		state = "Attack";
		
		// Calculate Direction
		if (Vector3.Distance(thisTransform.position, targetTrans.position) > 0) 
		if (thisTransform.position.x <= targetTrans.position.x && shareAttr.isGround) movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
		else if (thisTransform.position.x >= targetTrans.position.x && shareAttr.isGround) movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.22f, 0, targetTrans.position.z - thisTransform.position.z);
		// Within 0.23 on x and 0.02 on z, a target on layer 10 or 31 triggers AttackTest. The else
		// belongs to that layer test, so a target in range on any other layer only stops
		// horizontal movement.
		if (thisTransform.position.x <= targetTrans.position.x) 
		{
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) 
			if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
			if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) AttackTest();
			else 
			{
			 	movement.x = 0;
				movement.z = 0;
			}
		}
		else if (thisTransform.position.x >= targetTrans.position.x) 
		{
			if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f) 
			if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
			if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) AttackTest();
			else 
			{
			 	movement.x = 0;
				movement.z = 0;
			}
		}

		//Simulate Hit On The Ground!
		movement.Normalize();
		movement.y += verticalSpeed;
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		// Actual Move In Game
		if (!isAttack) thisTransform.Translate(movement);
	}

	public virtual void ProcessAI()
	{
		//AtkMode
		if (!atkMode && !isAttack && atkStart) atkTime+= Time.deltaTime;
		// atkTime runs only for the current attacker while no attack is live; atkTime2 runs only
		// for non-attackers that are not already in nearMode.
		if (!nearMode && !atkStart) atkTime2+= Time.deltaTime;
		
		//AtkMode - Solved
		if (atkTime >= atkTimeInterval) 
		{
			// Reaching the interval turns on atkMode, which overrides movement states and siege
			// until Attack01 clears it.
			atkMode = true;
			atkTime = 0;
			atkRandom = Random.Range(0, 2);
		}
		
		//NearMode - Solved
		if (atkTime2 >= atkTimeInterval2) 
		{
			// For non-attackers the second timer turns on nearMode, so they only strike when
			// already close.
			if (!atkStart) nearMode = true;
			atkTime2 = 0;
			atkRandom = Random.Range(0, 2);
		}
		
		//Select State
		if (!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02)
		{
			// Bands are tried in order, first match wins: limitRange or farther is Jink; between
			// dodgeRange and followStopRange is Wander; beyond followRange is Follow. A distance
			// that matches none keeps the previous state.
			if (Vector3.Distance(thisTransform.position, targetTrans.position) >= limitRange) state = state_Jink;
			else if (Vector3.Distance(thisTransform.position, targetTrans.position) > dodgeRange 
			&& Vector3.Distance(thisTransform.position, targetTrans.position) < followStopRange) state = state_Wander;
			else if (Vector3.Distance(thisTransform.position, targetTrans.position) > followRange) state = state_Follow;
		}
		
		//Solved - Both Think Near
		if (Vector3.Distance(thisTransform.position, targetTrans.position) < dodgeRange)
		if (nearMode)
		if (!siegeLeft01)
		if (!siegeLeft02)
		if (!siegeRight01)
		if (!siegeRight02) FollowAttack();
		
		//Operate State
		if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02)
		{
			// Ordinary movement runs only with no attack mode and no siege flag set.
			if (state == state_Jink) Jink();
			else if (state == state_Wander) Wander();
			else if (state == state_Follow) Follow();
		}
		
		//Solved
		if (atkMode) 
		{
			// An attack wipes any siege plan before closing in.
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			if (atkRandom == 0) FollowAttack();
			if (atkRandom == 1) FollowAttack();
		}

		// Siege steering is blocked while state is "Attack", which stays in place until Attack01
		// writes "Wander" or the band selection overwrites it.
		if (state != "Attack")
		{
			if (siegeLeft01) SiegeLeft01();
			if (siegeLeft02) SiegeLeft02();
			if (siegeRight01) SiegeRight01();
			if (siegeRight02) SiegeRight02();
		}
	}
	
	public virtual void ProcessAnimation()
	{
		//RunOrMove Swicth Logic
		if (!atkMode)
		{
			// The run/walk coin flip happens only outside attack mode. Random.Range(2, 3) with int
			// bounds always returns 2, so the flip comes every 2 seconds.
			moveSwitchTime += Time.deltaTime;
			if (moveSwitchTime >= switchInterval) 
			{
				int b = Random.Range(0, 2);
				moveSwitchTime = 0;
				switchInterval = Random.Range(2, 3);
				if (b == 0) runOrMove = true;
				if (b == 1) runOrMove = false;
			}
		}
		
		//Set Run If Atk
		if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02) runOrMove = true;
		
		//PlayAni
		if (movement.x != 0 || movement.z != 0)
		{
			// Picking the clip also sets moveSpeed, so any inspector value is replaced once the
			// enemy starts moving.
			if (runOrMove) 
			{
				thisAnim.CrossFade("Run", 0.2f);
				moveSpeed = 0.204f;
			}
			else if (!runOrMove) 
			{
				thisAnim.CrossFade("Move", 0.2f);
				moveSpeed = 0.078f;
			}
		}
		else if (movement.x == 0 && movement.z == 0) thisAnim.CrossFade("Idle", 0.2f);

		// Walking backwards plays the clip in reverse: with a positive scale, moving +x plays at
		// 1.2 and moving -x at -1.2, and the signs swap for a negative scale. With no x movement
		// the last speed is kept.
		if (thisAnimTrans.localScale.x > 0)
		{
			if (movement.x > 0) 
			{
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
			}
			else if (movement.x < 0) 
			{
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
			}
		}

		if (thisAnimTrans.localScale.x < 0)
		{
			if (movement.x > 0) 
			{
				thisAnim["Run"].speed = -1.2f;
				thisAnim["Move"].speed = -1.2f;
			}
			else if (movement.x < 0) 
			{
				thisAnim["Run"].speed = 1.2f;
				thisAnim["Move"].speed = 1.2f;
			}
		}
	}
	
	public virtual void FlipCharacter()
	{
		// Flip - Solved
		if (!isAttack)
		{
			// Faces the target by the sign of the x scale: positive when the target is to the
			// right. The early return keeps it to one flip per frame, and nothing changes while a
			// locking clip plays.
			if (thisTransform.position.x < targetTrans.position.x) if (!(thisAnimTrans.localScale.x >= 0))
			{
				float re = flipScale;
				Vector3 temp = thisAnimTrans.localScale;
				temp.x = re;
				thisAnimTrans.localScale = temp;
				return;
			}
			if (thisTransform.position.x > targetTrans.position.x) if (!(thisAnimTrans.localScale.x <= 0))
			{
				float re = -flipScale;
				Vector3 temp = thisAnimTrans.localScale;
				temp.x = re;
				thisAnimTrans.localScale = temp;
			}
		}
	}

	public virtual void AnimMove()
	{
		if (isGround && isAttack)
		{
			// Root motion on the ground moves opposite the facing sign: a positive scale with
			// moveCtrl x scale 0.1 moves -0.07 units per second on x.
			if (thisAnimTrans.localScale.x > 0) animMove.x = -moveCtrl.localScale.x * 0.7f;
			else animMove.x = moveCtrl.localScale.x * 0.7f;
			animMove.y = verticalSpeed;
			thisTransform.Translate(animMove * Time.deltaTime);
		}
		// In the air only vertical speed applies during a locking clip, so knock-ups are not
		// pushed sideways by the animation.
		if (!isGround && isAttack)
		{
			animMove.x = 0;
			animMove.y = verticalSpeed;
			animMove.z = 0;
			thisTransform.Translate(animMove * Time.deltaTime);
		}
	}

	// Controll Character State
	public virtual IEnumerator Attack01 () 
	{
		//Precess State
		atkMode = false;
		// Clearing both modes first lets the timers start counting toward the next attack while
		// this one plays.
		nearMode = false;
		
		//Play Animation
		thisAnim.Play("Attack01r", PlayMode.StopAll);
		// Waits the wind-up's real time: a 1-second clip at speed 1.2 waits about 0.83 seconds
		// before the strike.
		yield return new WaitForSeconds(thisAnim["Attack01r"].length/atkAnimSpeed);
		AudioController.Play("SlimeCall");
		thisAnim.Play("Attack01", PlayMode.StopAll);

		// The strike sweeps a 0.09-radius sphere 0.4 units toward the facing side, starting 0.15
		// behind the body and 0.1 up. Layer 10 receives a directional ProcessHpL or ProcessHpR,
		// layer 24 is turned to face and given ProcessHp, and both get StageAtk.
		if (thisAnimTrans.localScale.x > 0) 
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.15f, 0.1f, 0), 0.09f, Vector3.right, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++) 
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10) 
				{
					hit.collider.SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24) 
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.09f, Vector3.left, 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];				
				if (hit.collider.gameObject.layer == 10) 
				{
					hit.collider.SendMessage("ProcessHpR", atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24) 
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// Returning to "Wander" lets siege steering and the state bands take over again.
		state = "Wander";
	}

	public virtual void AttackTest () 
	{
		if (!isAttack)
		{
			// All three rolls start Attack01, and they start it by name, so the
			// StopCoroutine("Attack01") calls in the damage and freeze paths can cancel it.
			int b = Random.Range(0, 3);
			if (b == 0) StartCoroutine("Attack01");	
			else if (b == 1) StartCoroutine("Attack01");	
			else if (b == 2) StartCoroutine("Attack01");
		}
	}

	public virtual void FlipL () 
	{
		// Forcing isAttack holds the new facing until the next Update recomputes the flag from the
		// playing clip.
		isAttack = true;
		float re = -flipScale;
		Vector3 temp = thisAnimTrans.localScale;
		temp.x = re;
		thisAnimTrans.localScale = temp;
	}

	/// <summary>
	/// Mirror of FlipL: faces right and holds the facing until the next Update.
	/// </summary>
	public virtual void FlipR () 
	{
		isAttack = true;
		float re = flipScale;
		Vector3 temp = thisAnimTrans.localScale;
		temp.x = re;
		thisAnimTrans.localScale = temp;
	}
	
	public virtual void ApplyDamage (float damage) 
	{	
		// Standing hit: a particle burst, the running attack is cancelled, and a hurt clip starts
		// over.
		par.emissionRate = 30;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();

		StopCoroutine("Attack01");
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");

		// Random.Range(1, 4) gives 1, 2 or 3, one per hurt clip; the queued HurtR at speed 150
		// passes almost at once after it.
		int b = Random.Range(1, 4);
		if (b == 1) thisAnim.Play("Hurt01");
		else if (b == 2) thisAnim.Play("Hurt02");
		else if (b == 3) thisAnim.Play("Hurt03");
		thisAnim.PlayQueued("HurtR").speed = 150;
	}

	public virtual IEnumerator ApplyDamageFall (float damage) 
	{	
		// Starts a knock-back away from the target: AI off, fall flags on, a fresh landing count
		// and a launch speed.
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = Random.Range(0.15f, 0.3f);
		
		// Bounce count: from the ground f = 0, 1, 2 gives 5, 3 or 4 bounces; in the air it gives
		// 2, 3 or 2. FirstJumpSpeed then reads that count.
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeed();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		// The body is knocked away from the target. fallX is negative when the enemy is left of
		// the target, so it flies further left.
		if (thisAnimTrans.position.x < targetTrans.position.x) fallX = -fallSpeedx;
		if (thisAnimTrans.position.x >= targetTrans.position.x) fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();

		StopCoroutine("Attack01");
		// After 1.5 seconds the body moves to layer 14, unless a new hit has stopped this
		// coroutine by name first.
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Knock-back with a faster x speed of 0.3–0.4 and the throw launch table. Its direction comes
	/// from facing rather than position: a non-negative scale flies left.
	/// </summary>
	public virtual IEnumerator ThrowOut () 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = Random.Range(0.3f, 0.4f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeedThrow();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.localScale.x >= 0) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();

		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Knock-back for a body thrown by ThrowBody: fastest x speed, 0.5–0.6, the throw launch table
	/// and direction from facing. It shows its own damage number, since ProcessHpFallThrow's text
	/// covers only the critical roll.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallThrow (float damage) 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = Random.Range(0.5f, 0.6f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeedThrow();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.localScale.x >= 0) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");

		DamageTextThrow((int)damage);
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Knock-back for a body hit by a flying thrown body: 2 or 3 bounces whether grounded or not,
	/// and x speed 0.2–0.3. A scale of exactly 0 flies right here, while ApplyDamageFallThrow sends
	/// it left.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallThrowHit (int damage) 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = Random.Range(0.2f, 0.3f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeedThrow();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.localScale.x > 0) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	public virtual IEnumerator FallThrow () 
	{	
		// Knock-back that closes the electric state: direction away from the target, no particle
		// burst and no damage number.
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = Random.Range(0.2f, 0.3f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeed();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.position.x < targetTrans.position.x) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	public virtual IEnumerator FallThrowDead () 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		// Dead version of FallThrow, used when the electric shock ends with hp at 0 or below; from
		// the air it always gives 2 bounces.
		if (behead) 
		{
			fallSpeedx = Random.Range(0.3f, 0.32f);
			fallSpeedz = Random.Range(-0.05f, 0.05f);
		}
		else 
		{
			fallSpeedx = Random.Range(0.15f, 0.3f);
			fallSpeedz = 0;
		}

		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 2; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeed();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.position.x < targetTrans.position.x) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");

		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	public virtual IEnumerator Fall() 
	{
		//when fall second,third,forth
		if (isGround && fallCount > 0) fallCounting = true;
		// A grounded step with bounces left asks LateUpdate for a bounce and arms the next landing
		// count.
		if (isGround && fallCount > 0) jump = true;
		
		//anim
		if (fallAnim) thisAnim.Play("Fall", PlayMode.StopAll);
		if (!fallAnim) thisAnim.Play("Fall", PlayMode.StopAll);
		
		// With no bounces left on the ground, the body lies down. Clearing fallAlive stops Update
		// from starting more steps, and AllowAtk hands control back later.
		if (isGround && fallCount == 0)
		{
			AudioController.Play("FallDown");
			thisAnim.Play("FallDown", PlayMode.StopAll);
			thisAnim.PlayQueued("HurtRR").speed = 150;
			fallAlive = false;
			canThrowHit = false;
			StartCoroutine("AllowAtk");
			yield return new WaitForSeconds(0.1f);
		}
		
		// One frame of knock-back motion; this also runs after the 0.1-second wait in the landing
		// branch.
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz; 
		thisTransform.Translate(fallMove * Time.deltaTime);
	}
	
	/// <summary>
	/// Recovery after lying down: 0.9 seconds, an optional roll, then 0.46 seconds more before AI,
	/// movement and layer 9 come back, about 1.36 seconds in all.
	/// </summary>
	public virtual IEnumerator AllowAtk ()
	{
		yield return new WaitForSeconds(0.9f);
		float f = Random.value;
		if (f >= rollRate) StartCoroutine(Roll());
		yield return new WaitForSeconds(0.46f);
		fall = false;
		ai = true;
		gameObject.layer = 9;
	}
	
	/// <summary>
	/// Death knock-back from a direct hit. It moves to layer 28 at once; FallDead later puts it on
	/// layer 14 when it settles.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallDead (float damage) 
	{	
		gameObject.layer = 28;
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		
		if (behead) 
		{
			fallSpeedx = Random.Range(0.3f, 0.32f);
			fallSpeedz = Random.Range(-0.05f, 0.05f);
		}
		else 
		{
			fallSpeedx = Random.Range(0.15f, 0.3f);
			fallSpeedz = 0;
		}
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			// An airborne death always gives exactly 2 bounces.
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 2; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeed();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.position.x < targetTrans.position.x) fallX = -fallSpeedx;
		if (thisAnimTrans.position.x >= targetTrans.position.x) fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();

		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Death version of ApplyDamageFallThrow: x speed 0.5–0.6, direction from facing, and its own
	/// damage number.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallDeadThrow (float damage) 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = Random.Range(0.5f, 0.6f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 5; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 4;
		}
		if (!isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 2; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeedThrow();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.localScale.x > 0) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");

		DamageTextThrow((int)damage);
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}
	
	/// <summary>
	/// Death version of ApplyDamageFallThrowHit: 2 or 3 bounces either way and x speed 0.2–0.3.
	/// </summary>
	public virtual IEnumerator ApplyDamageFallDeadThrowHit (float damage) 
	{	
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = Random.Range(0.2f, 0.3f);
		
		f = Random.Range(0, 3);
		if (isGround) 
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		if (!isGround)
		{
			if (f == 0) fallCount = 2; 
			if (f == 1) fallCount = 3; 
			if (f == 2) fallCount = 2;
		}
		
		FirstJumpSpeedThrow();
		if (!isGround) jumpAir = true;
		fallAnim = true;
		
		if (thisAnimTrans.localScale.x > 0) fallX = -fallSpeedx;
		else fallX = fallSpeedx;
		
		if (thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		else if (thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if (thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		
		if (thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		par.emissionRate = 40;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();

		StopCoroutine("Attack01");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Per-frame step for a dying body, started afresh by Update each frame while fallDead is set,
	/// and driving bounces the same way as Fall.
	/// </summary>
	public virtual IEnumerator FallDead () 
	{
		if (isGround && fallCount > 0) fallCounting = true;
		if (isGround && fallCount > 0) jump = true;

		//anim
		if (fallAnim) thisAnim.Play("Fall", PlayMode.StopAll);
		if (!fallAnim) thisAnim.Play("Fall", PlayMode.StopAll);
				
		// Settling: plays the dead fall-down clip and clears fallDead so the steps stop. fall
		// stays true, so facing and AI stay off; Twink starts the blink and despawn 0.15 seconds
		// later.
		if (isGround && fallCount == 0)
		{
			AudioController.Play("FallDown");
			thisAnim.Play("FallDownDead", PlayMode.StopAll);
			gameObject.layer = 14;
			fallDead = false;
			canThrowHit = false;
			yield return new WaitForSeconds(0.15f);
			StartCoroutine(Twink());
		}
		
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz; 
		thisTransform.Translate(fallMove * Time.deltaTime);
	}

	/// <summary>
	/// Launch speed by bounce count, higher for more bounces: 5 gives 1.7–1.9 and 2 gives 1.5–1.6.
	/// Any other count leaves jumpSpeed unchanged.
	/// </summary>
	public virtual void FirstJumpSpeed ()
	{
		if (fallCount == 5) jumpSpeed = Random.Range(1.7f, 1.9f);
		if (fallCount == 4) jumpSpeed = Random.Range(1.6f, 1.7f);
		if (fallCount == 3) jumpSpeed = Random.Range(1.5f, 1.6f);
		if (fallCount == 2) jumpSpeed = Random.Range(1.5f, 1.6f);
	}

	/// <summary>
	/// Speed after a counted landing, read with the count already lowered: 2 left gives 1.1–1.2 and
	/// 1 left gives 1.0–1.1. At 0 the previous speed is kept.
	/// </summary>
	public virtual void SecondJumpSpeed ()
	{
		if (fallCount == 5) jumpSpeed = Random.Range(1.5f, 1.6f);
		if (fallCount == 4) jumpSpeed = Random.Range(1.4f, 1.5f);
		if (fallCount == 3) jumpSpeed = Random.Range(1.3f, 1.4f);
		if (fallCount == 2) jumpSpeed = Random.Range(1.1f, 1.2f);
		if (fallCount == 1) jumpSpeed = Random.Range(1f, 1.1f);
	}
	
	/// <summary>
	/// Throw launch table: 5 and 4 bounces launch harder than FirstJumpSpeed, at 2.0–2.2 and
	/// 1.9–2.0; 3 and 2 match it.
	/// </summary>
	public virtual void FirstJumpSpeedThrow ()
	{
		if (fallCount == 5) jumpSpeed = Random.Range(2f, 2.2f);
		if (fallCount == 4) jumpSpeed = Random.Range(1.9f, 2f);
		if (fallCount == 3) jumpSpeed = Random.Range(1.5f, 1.6f);
		if (fallCount == 2) jumpSpeed = Random.Range(1.5f, 1.6f);
	}

	/// <summary>
	/// Throw bounce table, higher than SecondJumpSpeed for counts 3 to 5 and equal for 2 and 1.
	/// </summary>
	public virtual void SecondJumpSpeedThrow ()
	{
		if (fallCount == 5) jumpSpeed = Random.Range(1.9f, 2f);
		if (fallCount == 4) jumpSpeed = Random.Range(1.7f, 1.8f);
		if (fallCount == 3) jumpSpeed = Random.Range(1.6f, 1.7f);
		if (fallCount == 2) jumpSpeed = Random.Range(1.1f, 1.2f);
		if (fallCount == 1) jumpSpeed = Random.Range(1f, 1.1f);
	}
	
	/// <summary>
	/// Records which fall clip is playing; Fall and FallDead play the same "Fall" clip for both
	/// values of the flag.
	/// </summary>
	public virtual void FallAnim ()
	{
		if (thisAnim.IsPlaying("Fall01")) fallAnim = false;
		if (thisAnim.IsPlaying("Fall02")) fallAnim = true;
	}
	
	public virtual void FirstDeadDo () 
	{	
		// One-time death effects: frees this enemy's enemys slot, drops its head locator and
		// shakes the camera. If it was the attacker, GameLogic is asked to pick another; then the
		// player controller is told of the kill and a cry plays.
		ArrayRemove(); //Reset Array
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver); //Remove Head
		cameraCtrl.Shake04(); //Shake
		if (atkStart) gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		playerCtrl.EnemyKill(); //Align Player To Monster
		firstDead = false;
		AudioController.Play("SlimeCall");
	}
	
	/// <summary>
	/// Same one-time effects without the player kill call or the cry. The burn, freeze, electric
	/// and thrown-body paths use this version.
	/// </summary>
	public virtual void FirstDeadDoNoBehead () 
	{	
		ArrayRemove(); //Reset Array
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver); //Remove Head
		cameraCtrl.Shake04(); //Shake
		if (atkStart) gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		firstDead = false;
	}
	
	public virtual void ProcessHp (int damage) 
	{	
		// A hit breaks any freeze and restarts GameLogic's combo coroutine. These name-based stops
		// and starts only affect coroutines that were started by name, as they are here.
		FreezeBreak();
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		
		cri = Random.value;
		// A hit is critical when the roll is below criRate. A critical multiplies by criBuffer,
		// for example 7 × 2 = 14.
		if (cri < gameLogic.criRate) 
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else 
		{
			dmg = damage;
			DamageText(dmg);
		}

		// hp is only lowered while positive, and criticals count toward it. Example: hp 10 and
		// damage 7 with a critical gives dmg 14 and hp -4, the death branch. The coroutines
		// receive the unmultiplied damage.
		if (hp > 0) hp -= dmg;
		
		if (hp > 0)
		{
			// A grounded enemy outside knock-back only flinches; an airborne or already falling
			// one gets a fresh knock-back after every knock-back coroutine is stopped, so two
			// never run at once.
			if (isGround && !fall) 
			{
				StopCoroutine("ApplyDamage");
				StartCoroutine("ApplyDamage", damage);
			}
			if (!isGround || fall) 
			{
				StopCoroutine("AllowAtk");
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
		
		if (hp <= 0) 
		{
			// Death first cancels every knock-back and the recovery coroutine, then starts the
			// death knock-back; the one-time effects run only on the first lethal hit.
			if (firstDead) FirstDeadDo();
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
	/// Like ProcessHp, but it always knocks the enemy back, even when it is standing.
	/// </summary>
	public virtual void ProcessHpAir (int damage) 
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		FreezeBreak();
		
		cri = Random.value;
		if (cri < gameLogic.criRate) 
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else 
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0) hp -= dmg;
		
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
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
		
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDo();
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
	/// Hit from a flying thrown body, sent by another enemy's sweep. There is no freeze break or
	/// combo count, and it uses the gentler throw-hit knock-back; a lethal hit uses the no-behead
	/// death effects.
	/// </summary>
	public virtual void ProcessHpThrowHit (int damage) 
	{	
		cri = Random.value;
		if (cri < gameLogic.criRate) 
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else 
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0) hp -= dmg;
		
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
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
		
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDoNoBehead();
			StopCoroutine("AllowAtk");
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
	/// Same flow as ProcessHpAir: freeze break, combo count, critical roll, then a knock-back or a
	/// death knock-back.
	/// </summary>
	public virtual void ProcessHpFall (int damage)
	{	
		FreezeBreak();
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		
		// Critical Hit? YES!
		cri = Random.value;
		if (cri < gameLogic.criRate) 
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else 
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0) hp -= dmg;
		
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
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
		
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDo();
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
	/// Damage for a thrown body, reached from ThrowBody. Only the recovery coroutine is cancelled
	/// before the throw knock-back starts.
	/// </summary>
	public virtual void ProcessHpFallThrow (int damage)
	{	
		// Critical Hit? YES!
		cri = Random.value;
		if (cri < gameLogic.criRate) 
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else 
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0) hp -= dmg;
		
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallThrow", damage);
		}
		
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDoNoBehead();
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallDeadThrow", damage);
		}
		
		// Arms the flying-body sweep in Update; the landing in Fall or FallDead clears it.
		canThrowHit = true;
	}

	public virtual void Steal ()
	{
		// Coin theft needs skill09Lv above 0 and theft charges left; each successful roll uses one
		// charge.
		if (gameLogic.skill09Lv > 0)
		if (stealNum > 0)
		{
			float f = Random.value;
			if (f < gameLogic.stealRate)
			{
				// Below skill level 3 a theft drops one coin; from level 3 it drops two or three,
				// evenly.
				if (gameLogic.skill09Lv < 3) coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
				else 
				{
					float r = Random.value;
					if (r < 0.5f) 
					{
						coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
					}
					else 
					{
						coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
					}
				}
				stealNum--;
			}
		}

		//Outfit bonus
		if (gameLogic.outfit == 7)
		if (stealNumOutfit > 0)
		{
			// Outfit 7 bonus: 80% one coin, 20% two, using the outfit charges.
			float f = Random.value;
			if (f < gameLogic.stealRateOutfit)
			{
				float r = Random.value;
				if (r < 0.8f) coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
				else 
				{
					coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
					coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, Random.Range(0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
				}
				coinInstance = null;
				stealNumOutfit--;
			}
		}

		// Outfit 1 food drop at half the outfit rate. It needs more than one charge, so from the 2
		// given per spawn at most one food can drop.
		if (gameLogic.outfit == 1)
		if (stealNumOutfit > 1)
		{	
			float f = Random.value;
			if (f < gameLogic.stealRateOutfit * 0.5f)
			{
				foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0,0, 0), Quaternion.Euler(0, 0, 0));
				foodInstance.SendMessage("Outfit", SendMessageOptions.DontRequireReceiver);
				foodInstance = null;
				stealNumOutfit--;
			}
		}
	}
	
	public virtual void DamageText (int damage) 
	{	
		// Re-arms the wall rebound, then shows the number 0.2 up along the sprite's rotation for
		// 0.7 seconds.
		reBound = true;
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0, 0.2f, -0.01f)), thisAnimTrans.rotation);
		if (damageInstance != null) 
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}

		//Flash
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position +  new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position +  new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null) 
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		}
		if (flashInstanceNew != null) 
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		
		// Normal hits draw blood 60% of the time and may drop stolen coins.
		DamageBlood();
		Steal();
		
		//HpBar
		if (hpBar_enable) 
		{
			// Restarting both by name keeps the bar visible 2.5 seconds after the latest hit and
			// holds the trailing bar 0.35 seconds.
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
		
		//Exchange Player If Hit By Player
		if (atkStart)
		{
			// When the current attacker is hit, there is an 80% chance it gives up the role
			// through a Select message.
			float b = Random.value;
			if (b <= 0.8f)
			{
				gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				atkStart = false;
			}
		}
		
		// Any damage number cancels siege plans.
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
	
	public virtual void DamageTextCri (int damage)
	{	
		reBound = true;
		cameraCtrl.Shake04();
		// Critical version: a camera shake, the number set higher at random and nearer the camera,
		// and kept for 2.2 seconds with the "Cri" message sent to it.
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0, Random.Range(0.13f, 0.2f), -0.2f)), thisAnimTrans.rotation);
		if (damageInstance != null) 
		{ 
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
		}
		
		//Flash
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position +  new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position +  new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null) 
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		}
		if (flashInstanceNew != null) 
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		
		DamageBloodCri();
		Steal();

		//HpBar
		if (hpBar_enable) 
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
		
		//Exchange Player If Hit By Player
		if (atkStart)
		{
			float b = Random.value;
			if (b <= 0.8f)
			{
				gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				atkStart = false;
			}
		}
		
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
	
	/// <summary>
	/// A normal hit draws one blood splash 60% of the time.
	/// </summary>
	public virtual void DamageBlood () 
	{
		float f = Random.value;
		if (f <= 0.6f) DamageBlood01();
	}
	
	/// <summary>
	/// A critical always draws blood: one splash half the time, otherwise a burst of three.
	/// </summary>
	public virtual void DamageBloodCri () 
	{
		float f = Random.value;
		if (f <= 0.5f) DamageBlood01();
		else StartCoroutine(DamageBlood02());
	}
	
	public virtual void DamageBlood01 () 
	{
		bloodInstance = PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTransform.transform.position + new Vector3(0, Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, Random.Range(130, -130)));
		if (bloodInstance != null) 
		{
			// o is 1 or 2, so the splash is mirrored on x half the time; it despawns after 0.4
			// seconds.
			int o = Random.Range(1, 3);
			if (o == 1) bloodInstance.localScale = new Vector3(0.58f, 0.58f ,0.58f);
			else bloodInstance.localScale = new Vector3(-0.58f, 0.58f ,0.58f);
			
			if (bloodInstance != null) //Check If Despawn By External Code
			PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			bloodInstance = null;
		}
	}
	
	/// <summary>
	/// Three splashes 0.1 seconds apart, since the loop runs for i = 0, 1 and 2.
	/// </summary>
	public virtual IEnumerator DamageBlood02 ()
	{
		for (int i = 0; i <= 2; i++) 
		{
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void ProcessHpAdd (int damage) 
	{
		// Burn damage counts toward the combo only 80% of the time but always restarts the hit
		// timer.
		float b = Random.value;
		if (b <= 0.8f)
		{
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease", 1);
		}
		gameLogic.StopCoroutine("HitTimeIncrease");
		gameLogic.StartCoroutine("HitTimeIncrease");

		// Thaws the enemy and stops the freeze clips directly.
		FreezeBreak();
		if (thisAnim.IsPlaying("Freeze01")) thisAnim.Stop("Freeze01");
		if (thisAnim.IsPlaying("Freeze02")) thisAnim.Stop("Freeze02");
		
		DamageTextThrow(damage);
		
		// There is no flinch or knock-back while alive. From the burn tick in Update the amount
		// keeps hp at 5 or above.
		if (hp > 0) hp -= damage;
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDoNoBehead();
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
	/// Damage while in the first 0.25 seconds of a freeze: the ice holds unless the hit is lethal,
	/// in which case it breaks before the death knock-back.
	/// </summary>
	public virtual void ProcessHpFreeze (int damage) 
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		
		DamageTextThrow(damage);
		
		if (hp > 0) hp -= damage;
		if (hp <= 0) 
		{
			if (firstDead) FirstDeadDoNoBehead();
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			FreezeBreak();
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}
	
	/// <summary>
	/// Electric damage only lowers hp. The knock-back comes from Update's electric block 0.2
	/// seconds later, which picks the dead version when hp is 0 or below.
	/// </summary>
	public virtual void ProcessHpElectric (int damage) 
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		
		DamageTextThrow(damage);
		
		if (hp > 0) hp -= damage;
		if (hp <= 0 && firstDead) FirstDeadDoNoBehead();
	}
	
	/// <summary>
	/// Starts the 0.2-second shock held in Update and shows the electric renderer; damage is
	/// applied at once.
	/// </summary>
	public virtual void Electric (int damage)
	{
		FreezeBreak();

		electric = true;
		electricRender.enabled = true;
		electricTime = 0;
		ProcessHpElectric(damage);
	}
	
	/// <summary>
	/// Damage number for damage over time and thrown bodies: set a little higher, with no flash,
	/// blood, theft or attacker hand-off.
	/// </summary>
	public virtual void DamageTextThrow (int damage) 
	{
		reBound = true;
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + (thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f)), thisAnimTrans.rotation);
		if (damageInstance != null) 
		{ 
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		
		//HpBar
		if (hpBar_enable) 
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}

		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}
	
	/// <summary>
	/// Sets attack, hp and both attack intervals from the EnemyAttr table for difficulty levels 1
	/// to 15; any other level leaves the previous values. Intervals are rolled within half a second
	/// above the table value.
	/// </summary>
	public virtual void Difficulty () 
	{	
		if (gameLogic.difficulty == 1) 
		{
			atk = EnemyAttr.enemy_Power_Lv1; 
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1 + 0.5f);
		}
		if (gameLogic.difficulty == 2) 
		{
			// From level 2 up, the int overload with its exclusive maximum gives power P - 1 or P,
			// so a table value of 6 gives 5 or 6; level 1 uses the value as is.
			atk = Random.Range(EnemyAttr.enemy_Power_Lv2 - 1, EnemyAttr.enemy_Power_Lv2 + 1);
			hp = EnemyAttr.enemy_Hp_Lv2; 
			maxHp = EnemyAttr.enemy_Hp_Lv2;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2 + 0.5f);
		}
		if (gameLogic.difficulty == 3) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv3 - 1, EnemyAttr.enemy_Power_Lv3 + 1);
			hp = EnemyAttr.enemy_Hp_Lv3; 
			maxHp = EnemyAttr.enemy_Hp_Lv3;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3 + 0.5f);
		}
		if (gameLogic.difficulty == 4) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv4 - 1, EnemyAttr.enemy_Power_Lv4 + 1);
			hp = EnemyAttr.enemy_Hp_Lv4; 
			maxHp = EnemyAttr.enemy_Hp_Lv4;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4 + 0.5f);
		}
		if (gameLogic.difficulty == 5) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv5 - 1, EnemyAttr.enemy_Power_Lv5 + 1);
			hp = EnemyAttr.enemy_Hp_Lv5; 
			maxHp = EnemyAttr.enemy_Hp_Lv5;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5 + 0.5f);
		}
		if (gameLogic.difficulty == 6) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv6 - 1, EnemyAttr.enemy_Power_Lv6 + 1);
			hp = EnemyAttr.enemy_Hp_Lv6; 
			maxHp = EnemyAttr.enemy_Hp_Lv6;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6 + 0.5f);
		}
		if (gameLogic.difficulty == 7) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv7 - 1, EnemyAttr.enemy_Power_Lv7 + 1);
			hp = EnemyAttr.enemy_Hp_Lv7; 
			maxHp = EnemyAttr.enemy_Hp_Lv7;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7 + 0.5f);
		}
		if (gameLogic.difficulty == 8) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv8 - 1, EnemyAttr.enemy_Power_Lv8 + 1);
			hp = EnemyAttr.enemy_Hp_Lv8; 
			maxHp = EnemyAttr.enemy_Hp_Lv8;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8 + 0.5f);
		}
		if (gameLogic.difficulty == 9) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv9 - 1, EnemyAttr.enemy_Power_Lv9 + 1);
			hp = EnemyAttr.enemy_Hp_Lv9; 
			maxHp = EnemyAttr.enemy_Hp_Lv9;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9 + 0.5f);
		}
		if (gameLogic.difficulty == 10) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv10 - 1, EnemyAttr.enemy_Power_Lv10 + 1);
			hp = EnemyAttr.enemy_Hp_Lv10; 
			maxHp = EnemyAttr.enemy_Hp_Lv10;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10 + 0.5f);
		}
		if (gameLogic.difficulty == 11) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv11 - 1, EnemyAttr.enemy_Power_Lv11 + 1);
			hp = EnemyAttr.enemy_Hp_Lv11; 
			maxHp = EnemyAttr.enemy_Hp_Lv11;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11 + 0.5f);
		}
		if (gameLogic.difficulty == 12) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv12 - 1, EnemyAttr.enemy_Power_Lv12 + 1);
			hp = EnemyAttr.enemy_Hp_Lv12; 
			maxHp = EnemyAttr.enemy_Hp_Lv12;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12 + 0.5f);
		}
		if (gameLogic.difficulty == 13) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv13 - 1, EnemyAttr.enemy_Power_Lv13 + 1);
			hp = EnemyAttr.enemy_Hp_Lv13; 
			maxHp = EnemyAttr.enemy_Hp_Lv13;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13 + 0.5f);
		}
		if (gameLogic.difficulty == 14) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv14 - 1, EnemyAttr.enemy_Power_Lv14 + 1);
			hp = EnemyAttr.enemy_Hp_Lv14; 
			maxHp = EnemyAttr.enemy_Hp_Lv14;
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14 + 0.5f);
		}
		if (gameLogic.difficulty == 15) 
		{
			atk = Random.Range(EnemyAttr.enemy_Power_Lv15 - 1, EnemyAttr.enemy_Power_Lv15 + 1);
			hp = EnemyAttr.enemy_Hp_Lv15; 
			maxHp = EnemyAttr.enemy_Hp_Lv15; 
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15 + 0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15 + 0.5f);
		}
	}

	public virtual void HpBarCtrl ()
	{
		//HpBar01
		if (hp != oldHp)
		{
			// The front bar jumps to the hp fraction, for example hp 30 of maxHp 40 gives 0.75.
			hpBar01.Value = (float)hp/(float)maxHp;
			oldHp = hp;
		}
		//SwitchToNormal	
		if (hpBar02.Value > hpBar01.Value) if (canHp02) hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		//Show Or Hide
		if (showBar) 
		{
			// Showing grows the bar's y scale by 8 per second up to 0.873, taking about 0.11
			// seconds; hiding shrinks it to 0 the same way. The back bar eases toward 0.003 below
			// the front bar whenever canHp02 allows.
			if (hpBarTrans.localScale.y < 0.873f)
			{
				float shb = hpBarTrans.localScale.y + Time.deltaTime * 8;
				Vector3 hbs = hpBarTrans.localScale;
				hbs.y = shb;
				hpBarTrans.localScale = hbs;
			}
			if (hpBarTrans.localScale.y > 0.873f)
			{
				float shb = 0.873f;
				Vector3 hbs = hpBarTrans.localScale;
				hbs.y = shb;
				hpBarTrans.localScale = hbs;
			}
		}
		else 
		{
			if (hpBarTrans.localScale.y > 0)
			{
				float shb = hpBarTrans.localScale.y - Time.deltaTime * 8;
				Vector3 hbs = hpBarTrans.localScale;
				hbs.y = shb;
				hpBarTrans.localScale = hbs;
			}
			if (hpBarTrans.localScale.y < 0)
			{
				int shb = 0;
				Vector3 hbs = hpBarTrans.localScale;
				hbs.y = shb;
				hpBarTrans.localScale = hbs;
			}
		}
	}
	
	/// <summary>
	/// Holds the trailing bar still for 0.35 seconds after a hit.
	/// </summary>
	public virtual IEnumerator YieldHp ()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	
	/// <summary>
	/// Shows the bar for 2.5 seconds; each hit restarts it by name.
	/// </summary>
	public virtual IEnumerator ShowHpBar ()
	{
		showBar = true;
		yield return new WaitForSeconds(2.5f);
		showBar = false;
	}

	// Recycle From PoolManger
	public virtual void OnSpawned()
	{
		// Initialize Steal
		stealNum = gameLogic.stealNum;
		// Pool spawn hook that resets this enemy for a new life: theft charges, electric state, a
		// player target, slot registration and counters, difficulty stats, a hidden bar and
		// cleared combat flags. StopAllCoroutines comes before ShowSfx so it does not cancel the
		// spawn sound.
		stealNumOutfit = 2;
		electricRender.enabled = false;
		electric = false;
		electricTime = 0;
		selectPlayer = true;
		
		ArrayAdd();
		gameLogic.enemyCount = gameLogic.enemyCount + 1;
		gameLogic.totleCount = gameLogic.totleCount + 1;
		Difficulty();

		//HpBar
		if (hpBar_enable) 
		{
			// The trailing bar starts full; the front bar follows on the next frame because the
			// new hp differs from oldHp.
			hpBar02.Value = 1;
			int shb = 0;
			Vector3 hbs = hpBarTrans.localScale;
			hbs.y = shb;
			hpBarTrans.localScale = hbs;
			showBar = false;
		}
		else 
		{
			int shb = 0;
			Vector3 hbs = hpBarTrans.localScale;
			hbs.y = shb;
			hpBarTrans.localScale = hbs;
		}
		
		//RecycleParm Reset
		ai = true;
		atkMode = false;
		fall = false;
		fallDead = false;
		// Cancels leftover knock-back, recovery, freeze and blink coroutines from the previous
		// life before the spawn clip plays.
		StopAllCoroutines();
		firstDead = true;
		behead = false;
		burn = false;
		burn02 = false;
		burnTime = 0;
		modifyColor.ColorRecover();
		gameObject.layer = 9;
		thisAnim.Play("Show");
		
		StartCoroutine(ShowSfx());
	}

	/// <summary>
	/// Plays the spawn cries 0.37 seconds into the Show clip.
	/// </summary>
	public IEnumerator ShowSfx ()
	{
		yield return new WaitForSeconds(0.37f);
		AudioController.Play("SlimeHurt");
		AudioController.Play("SlimeCall");
	}
	
	/// <summary>
	/// Takes the first empty slot from 0 to 4 in GameLogic's enemys; with all five full, this enemy
	/// is not listed.
	/// </summary>
	public virtual void ArrayAdd()
	{
		if (gameLogic.enemys[0] == null) gameLogic.enemys[0] = gameObject;
		else if (gameLogic.enemys[1] == null) gameLogic.enemys[1] = gameObject;
		else if (gameLogic.enemys[2] == null) gameLogic.enemys[2] = gameObject;
		else if (gameLogic.enemys[3] == null) gameLogic.enemys[3] = gameObject;
		else if (gameLogic.enemys[4] == null) gameLogic.enemys[4] = gameObject;
	}
	
	/// <summary>
	/// Clears the slot that holds this object, if any.
	/// </summary>
	public virtual void ArrayRemove()
	{
		if (gameLogic.enemys[0] == gameObject) gameLogic.enemys[0] = null;
		else if (gameLogic.enemys[1] == gameObject) gameLogic.enemys[1] = null;
		else if (gameLogic.enemys[2] == gameObject) gameLogic.enemys[2] = null;
		else if (gameLogic.enemys[3] == gameObject) gameLogic.enemys[3] = null;
		else if (gameLogic.enemys[4] == gameObject) gameLogic.enemys[4] = null;
	}

	/// <summary>
	/// Message handler making this the current attacker.
	/// </summary>
	public virtual void AtkStart() 
	{
		atkStart = true;
	}

	/// <summary>
	/// Pool despawn hook: lowers the live count, adds a kill and drops the attacker role.
	/// </summary>
	public virtual void OnDespawned()
	{
		//Buffer For Reduce Enemy
		gameLogic.enemyCount = gameLogic.enemyCount - 1;
		gameLogic.KillCountAdd();
		atkStart = false;
	}

	/// <summary>
	/// Hit sounds: 30% HitGround otherwise Hit, a 20% cry, and HitFresh every time.
	/// </summary>
	public virtual void SoundFX ()
	{
		float d = Random.value;
		if (d >= 0.7f) AudioController.Play("HitGround");
		else AudioController.Play("Hit");
		
		float f = Random.value;
		if (f >= 0.8f) AudioController.Play("SlimeCall");
			
		AudioController.Play("HitFresh");
	}

	/// <summary>
	/// The request is handled on the next Update.
	/// </summary>
	public virtual void SelectPlayer() 
	{	
		selectPlayer = true;
	}

	/// <summary>
	/// The request stays set until Update finds a filled friend slot.
	/// </summary>
	public virtual void SelectFriend ()
	{
		selectFriend = true;
	}

	/// <summary>
	/// Sets a new target directly; if this was the attacker, it also leaves its enemys slot and
	/// asks GameLogic to pick another.
	/// </summary>
	public virtual void SelectTarget (Transform target)
	{
		targetTrans = target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
		if (atkStart)
		{
			ArrayRemove();
			gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator ThrowBody (int damege)
	{
		StopCoroutine("Attack01");
		thisAnim.Play("Fall");
		// Grabbed and thrown: gravity stops and the body is placed 0.08 above the target, 0.01 to
		// the side opposite the target's facing.
		useGrav = false;
		// With the target's scale non-negative, the body first faces left and, after 0.19 seconds,
		// faces right. ApplyDamageFallThrow then reads the non-negative scale and sends it flying
		// left; the other branch mirrors this.
		if (shareAttr.thisAnimTrans.localScale.x >= 0) 
		{
			thisTransform.position = targetTrans.position + new Vector3(-0.01f, 0.08f, 0);
			float re = -0.000877f;
			Vector3 temp = thisAnimTrans.localScale;
			temp.x = re;
			thisAnimTrans.localScale = temp;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			float re2 = 0.000877f;
			Vector3 temp2 = thisAnimTrans.localScale;
			temp2.x = re2;
			thisAnimTrans.localScale = temp2;
			ProcessHpFallThrow(damege);
		}
		else 
		{
			thisTransform.position = targetTrans.position + new Vector3(0.01f, 0.08f, 0);
			float re = 0.000877f;
			Vector3 temp = thisAnimTrans.localScale;
			temp.x = re;
			thisAnimTrans.localScale = temp;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			float re2 = -0.000877f;
			Vector3 temp2 = thisAnimTrans.localScale;
			temp2.x = re2;
			thisAnimTrans.localScale = temp2;
			ProcessHpFallThrow(damege);
		}
	}
	
	/// <summary>
	/// Death blink: toggles the renderer with gaps shrinking from 0.11 to 0.03 seconds, about 0.89
	/// seconds in all. It then despawns this enemy and its shadow, leaves smoke for 1 second and
	/// drops food with a 1-in-6 chance, otherwise a bijou.
	/// </summary>
	public virtual IEnumerator Twink()
	{
		animRender.enabled = false;
		yield return new WaitForSeconds(0.11f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.093f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.08f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.07f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.06f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.04f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);
		// Random.Range(0, 6) gives 0 to 5, so only 0 spawns food.
		int b = Random.Range(0, 6);
		if (b == 0) foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0,0, 0), Quaternion.Euler(0, 0, 0));
		else bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
	}
	
	public virtual IEnumerator Freeze ()
	{
		// Opens the 0.25-second window that IceHurt checks, and clears burns so the tint does not
		// fight the freeze.
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");
		burn = false;
		burn02 = false;
		modifyColor.ColorRecover();
		StopCoroutine("Attack01");
		//Play Animation
		int d = Random.Range(1, 3);
		if (d == 1) thisAnim.Play("Freeze01");
		else thisAnim.Play("Freeze02");
		
		iceFreezeInstance = PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab, thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		// Left alone, the freeze lasts 6 seconds before the clips stop and the ice breaks;
		// FreezeBreak cancels this by name.
		yield return new WaitForSeconds(6);
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Marks the first 0.25 seconds of a freeze.
	/// </summary>
	public virtual IEnumerator FirstFreeze ()
	{
		firstFreeze = true;
		yield return new WaitForSeconds(0.25f);
		firstFreeze = false;
	}
	
	/// <summary>
	/// Acts only while a freeze clip plays: cancels the Freeze timer and breaks the ice, leaving
	/// the clips for the caller or the next clip to replace.
	/// </summary>
	public virtual void FreezeBreak ()
	{
		if (thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02")) 
		{
			StopCoroutine("Freeze");
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Ice damage, routed by state. This cancels any attack first.
	/// </summary>
	public virtual void IceHurt (int damage)
	{
		
		StopCoroutine("Attack01");
		// The first else belongs to the freeze-clip test and the second to the knock-back test.
		// Frozen and standing: damage without a knock-back in the first 0.25 seconds, otherwise
		// shatter and knock back. Standing and not frozen: 90% knock-back, 10% freeze. Already
		// falling: knock-back.
		if (!fallAlive && !fallDead && !fall)
		if (thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02")) 
		{
			if (firstFreeze)  StartCoroutine("ProcessHpFreeze", damage);
			else
			{
				StopCoroutine("Freeze");
				thisAnim.Stop("Freeze01");
				thisAnim.Stop("Freeze02");
				iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
				StartCoroutine("ProcessHpAir", damage);
				FreezeBreak();
			}
		}
		else 
		{
			FreezeBreak();
			float f = Random.value;
			if (f <= 0.9f) StartCoroutine("ProcessHpAir", damage);
			else StartCoroutine("Freeze");
		}
		else 
		{
			FreezeBreak();
			StartCoroutine("ProcessHpAir", damage);
		}
	}
	
	/// <summary>
	/// Starts a fire burn lasting dur seconds, replacing any electric afterglow and restarting the
	/// shared timer.
	/// </summary>
	public virtual void Burn(float dur) 
	{
		electricRender.enabled = false;
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		modifyColor.BurnColor();
	}

	/// <summary>
	/// Starts the electric afterglow for dur seconds, replacing any fire burn.
	/// </summary>
	public virtual void Burn02(float dur) 
	{
		electricRender.enabled = true;
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor();
	}

	/// <summary>
	/// Spawns the Query prefab as a child, so it follows the body, offset toward the facing side
	/// and despawned after 1 second. A scale of exactly 0 spawns nothing.
	/// </summary>
	public virtual void Query ()
	{
		Transform queryIns;
		Transform queryInsRight;

		if (thisAnimTrans.localScale.x > 0) 
		{
			queryIns = PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			queryIns.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryIns, 1f, PoolManager.Pools["PublicPool"].group);
		}
		else if (thisAnimTrans.localScale.x < 0) 
		{
			queryInsRight = PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(-0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			queryInsRight.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryInsRight, 1f, PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// Shows Query after a random 0.5 to 1 second delay.
	/// </summary>
	public virtual IEnumerator Query02 ()
	{
		float f = Random.Range(0.5f, 1f);
		yield return new WaitForSeconds(f);
		Query();
	}

	/// <summary>
	/// 0.4 seconds after a dodge, shows Query or Angry with even odds.
	/// </summary>
	public virtual IEnumerator DodgeFace ()
	{
		yield return new WaitForSeconds(0.4f);
		float f = Random.value;
		if (f > 0.5f) Query();
		else Angry();
	}

	/// <summary>
	/// Same as Query with the Angry prefab; the right-side copy is mirrored on x.
	/// </summary>
	public virtual void Angry ()
	{
		Transform angryLeft;
		Transform angryRight; 

		if (thisAnimTrans.localScale.x > 0) 
		{
			angryLeft = PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			angryLeft.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryLeft, 1f, PoolManager.Pools["PublicPool"].group);
		}
		else if (thisAnimTrans.localScale.x < 0) 
		{
			angryRight = PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			angryRight.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryRight, 1f, PoolManager.Pools["PublicPool"].group);
		}
	}
	
	/// <summary>
	/// Snaps the body to the floor and marks it grounded right away, without waiting for Update's
	/// check.
	/// </summary>
	public virtual void IsGround ()
	{
		thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		isGround = true;
	}
	
	/// <summary>
	/// Moves the floor far below, so the ground snap stops holding the body and it keeps falling.
	/// </summary>
	public virtual void FallGround ()
	{
		groundHeight = -2;
	}

	public virtual void Main () 
	{
	}
}
