/*
 * Drives one shielded enemy each frame, covering status effects, target choice, movement, landing
 * and random dash or jump attacks. Awake caches scene objects found by tag and components on this
 * object. Start, which runs after every Awake, looks up pooled prefabs and sets animation speeds
 * and timer intervals. Update advances timers, effects, the busy flag isAttack and the grounded
 * flag isGround. LateUpdate then reads those flags to apply gravity, dashes, flipping, animation,
 * AI, landing bounces and boundary rebound. Most shared state lives in flags such as fall,
 * fallAlive, fallDead, rolling, dash, dashDir and verticalSpeed, which the coroutines and both
 * update methods set and read.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PathologicalGames;

[Serializable]
public partial class ShieldEnemyCtrl : MonoBehaviour 
{
	public bool cutThru;
	public bool atkStart;
	public float groundHeight;
	public float shadowRot;
	public int dpSet;
	public int dp;
	public int hpSet;
	public int hp;
	public string headName;
	public bool headUseBloody;
	public LayerMask hitMask;
	public LayerMask throwHitMask;
	public Renderer electricRender;
	public GameObject parObj;
	public GameObject parObjFall;
	public GameObject targetObj;
	/// <summary>
	/// Stats of the current target; Update switches back to the player when this target's hp drops
	/// to zero or below.
	/// </summary>
	ShareAttr shareAttr;
	public GameObject gl;
	public GameObject cameraObj;
	CameraCtrl cameraCtrl;
	CameraShake cameraShake;
	ModifyColor modifyColor;
	AudioController publicAudio;
	public Renderer faceRenderer;
	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;
	bool useGrav;
	public bool reBound;
	Transform enemyHeadPrefab;
	Transform enemyHeadInstance;
	float fallSpeedx;
	float fallSpeedz;
	float fallX;
	public float gravity;
	public bool isGround;
	public bool fallAlive;
	public bool fall; 
	public bool fallDead; 
	public bool fallAnim; 
	bool jumped;
	public bool ai;
	public float testTime;
	public int fallCount;
	bool jump; 
	bool jumpAir; 
	bool fallCounting; 
	ParticleSystem par;
	ParticleSystem parFall;
	/// <summary>
	/// Per-second y velocity. Rolls and jumps pass it to Translate, LateUpdate lowers it by gravity
	/// while airborne, and the ground clamp sets it to zero.
	/// </summary>
	public float verticalSpeed;
	public float limitRange;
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
	Vector3 movement;
	Vector3 animMove;
	SiegeLogic sL;
	int atkRandom;
	float zPosInterval;
	float moveInterval;
	float posInterval;
	float switchInterval; 
	UnityScript.Lang.Array posArray;
	float atkTimeInterval;
	float atkTimeInterval2;
	bool startDefense;
	bool defenseMode;
	float defStartTime;
	bool startHurt;
	bool firstDead;
	bool behead;
	public bool atkMode;
	public bool siegeLeft01;
	public bool siegeLeft02;
	public bool siegeRight01;
	public bool siegeRight02;
	string state_Jink;
	string state_Wander;
	string state_Follow;
	public string state;
	public bool canMove;
	bool runOrMove;
	/// <summary>
	/// Recomputed every Update from the set of playing animations; while true, the random dash
	/// timer does not advance.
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
	bool rolling;
	int rollX;
	int f; 
	float atkAnimSpeed;
	float jumpX;
	float jumpZ;
	float defAtkTime;
	bool selectPlayer;
	bool selectFriend;
	float rollTime;
	bool burn;
	bool burn02;
	float burnTime;
	float burnDur;
	float fireTime;
	float fireInterval;
	float smokeTime;
	float smokeInterval;
	Transform smallFirePrefab;
	Transform smallFireInstance;
	Transform smokePrefab;
	Transform smokeInstance;
	bool canDodgeRoll;
	float dodgeRollTime;
	float runSmokeTime;
	public bool canDodge;
	public float dodgeTimeInterval;
	public float dodgeRate;
	Transform boundryLeft;
	Transform boundryRight;
	float jumpTime;
	float jumpInterval;
	bool jumpAtk;
	int i;
	bool dash;
	float dashTime;
	float dashInterval;
	bool dashDir;
	Vector3 dashPos;
	public bool nearMode;
	int a;
	RaycastHit[] hits;
	RaycastHit hit;
	int atk;
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform hitPrefab;
	Transform hitInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	Vector3 fallMove;
	public float defRate;
	public float rollRate;
	float criBuffer;
	float cri;
	int dmg;
	int stealNum;
	tk2dTextMesh textMesh;
	bool firstElectric;
	bool electric;
	float electricTime;
	public int enemyIndex;
	bool canThrowHit;
	Renderer animRender;
	//Prefab
	Transform deadSmokePrefab;
	Transform deadSmokeInstance;
	Transform coinPrefab;
	Transform coinInstance;
	Transform walletPrefab;
	Transform walletInstance;
	Transform bijouPrefab;
	Transform bijouInstance;
	Transform foodPrefab;
	Transform foodInstance;
	SpawnShadow spawnShadow;
	Transform weaponsItemPrefab;
	Transform weaponsItemInstance;
	EnemyWeapons enemyWeapons;
	Transform iceFreezePrefab;
	Transform iceFreezeInstance;
	bool firstFreeze;
	Transform queryPrefab;
	Transform angryPrefab;
	Transform angerEfxPrefab;
	float roarTime;
	Transform shieldPiecePrefab;
	Transform shieldPieceInstance;
	Transform runSmokePrefab;
	Transform runSmokeInstance;
	Transform runSmokeInstance02;
	Transform runSmokeInstance03;

	/// <summary>
	/// Private flags keep these defaults; public fields such as reBound, ai and canMove can be
	/// replaced by serialized values after construction.
	/// </summary>
	public ShieldEnemyCtrl () {
		useGrav = true;
		reBound = true;
		ai = true;
		firstDead = true;
		state_Jink = "Jink";
		state_Wander = "Wander";
		state_Follow = "Follow";
		canMove = true;
		fireInterval = 0.3f;
		smokeInterval = 0.06f;
		defenseMode = true;
		criBuffer = 2;
		firstElectric = true;
	}
	
	public virtual void Awake () {
		// Needs objects tagged PublicAudio, GameLogic and CameraRoot in the scene, because
		// FindWithTag returns null when none exists and the next member access would throw.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		parFall = (ParticleSystem)parObjFall.GetComponent(typeof(ParticleSystem));
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
		groundHeight = 0.1981766f;
		cameraObj = GameObject.FindWithTag("CameraRoot");
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		thisAnimTrans = transform.Find("EnemyAnim");
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		moveCtrl = transform.Find("EnemyAnim/Root/MoveCtrl");
		animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		sL = (SiegeLogic)gameObject.GetComponent(typeof(SiegeLogic));
		enemyWeapons = (EnemyWeapons)GetComponent(typeof(EnemyWeapons));
		
		int i;
		// Integer Random.Range excludes its upper bound, so i is 0 or 1 and runOrMove is a 50/50
		// pick.
		i = UnityEngine.Random.Range(0, 2);
		if (i == 0) runOrMove = true;
		else runOrMove = false;
	}
	
	public virtual void Start () {
		//init
		targetObj = GameObject.FindWithTag("Player");
		playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
		shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		// Every pool and prefab key must exist; indexing an unknown key fails here, before the
		// first frame.
		coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		walletPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemWallet"];
		deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		hitPrefab = PoolManager.Pools["PublicPool"].prefabs["HitFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		iceFreezePrefab = PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];
		smallFirePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		weaponsItemPrefab = PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
		enemyHeadPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		queryPrefab = PoolManager.Pools["PublicPool"].prefabs["Query"];
		angryPrefab = PoolManager.Pools["PublicPool"].prefabs["Angry"];
		angerEfxPrefab = PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
		shieldPiecePrefab = PoolManager.Pools["GamePool"].prefabs["ShieldEnemyPiece"];
		runSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		thisAnim["FallDown"].speed = 1.2f;
		thisAnim["Roll"].speed = 1.5f;
		thisAnim["Roll_Def"].speed = 1.5f;
		thisAnim["JumpBuffter"].speed = 1.5f;
		thisAnim["JumpBuffter_Def"].speed = 1.5f;
		// Every plain and _Def attack clip copies this speed, so changing 1.2 changes them all;
		// atkAnimSpeed keeps the value for later restoring.
		thisAnim["Attack01r"].speed = 1.2f;
		thisAnim["Attack02r"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03r"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack01"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack02"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack01r_Def"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack02r_Def"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03r_Def"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack01_Def"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack02_Def"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03_Def"].speed = thisAnim["Attack01r"].speed;
		// The two _Def02 attacks alone run slower, at 0.65.
		thisAnim["Attack01r_Def02"].speed = 0.65f;
		thisAnim["Attack02r_Def02"].speed = 0.65f;
		atkAnimSpeed = thisAnim["Attack01r"].speed;
		
		zPosInterval = 0.5f;
		moveInterval = 1.5f;
		posInterval = 1;
		switchInterval = 2;
		atkTimeInterval = 1;
		atkTimeInterval2 = 1;
		atkRandom = UnityEngine.Random.Range(0, 2);
		// Each wander index is 0 to 3.
		wanderX = UnityEngine.Random.Range(0, 4);
		wanderZ = UnityEngine.Random.Range(0, 4);
		// Offsets kept as boxed objects, so readers must cast them back to float or int.
		posArray = new UnityScript.Lang.Array (new object[] {-1, -0.5f, 0.5f, 1} );
	}
	
	/// <summary>
	/// The roll direction follows the sprite's facing: localScale.x of 0 or more counts as right.
	/// While rolling is true, Update moves the enemy each frame; afterwards the landing buffer clip
	/// plays at 2.5 speed instead of the usual 1.5.
	/// </summary>
	public virtual IEnumerator Roll () {
		// if scale.x >= 0 (right) rollX = 1 else rollX = -1
		if (thisAnimTrans.localScale.x >= 0) rollX = 1;
		else rollX = -1;
		// The float overload includes both ends, so the roll lasts 0.4 to 0.65 seconds.
		rollTime = UnityEngine.Random.Range(0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll_Def");
		thisAnim.Stop("Roll");
		if (defenseMode) {
			thisAnim["JumpBuffter_Def"].speed = 2.5f;
			thisAnim.Play("JumpBuffter_Def");
		}
		else {
			thisAnim["JumpBuffter"].speed = 2.5f;
			thisAnim.Play("JumpBuffter");
		}
	}

	/// <summary>
	/// Same as Roll, but it first stops the three attack coroutines by name and keeps the object on
	/// the dodge layer for the length of the roll. StopCoroutine with a string only stops
	/// coroutines that were started with that string.
	/// </summary>
	public virtual IEnumerator DodgeRoll () {
		StopCoroutine("Attack01");	
		StopCoroutine("Attack02");	
		StopCoroutine("Attack03");
		gameObject.layer = 14; //dodge
		// if scale.x >= 0 (right) rollX = 1 else rollX = -1
		if (thisAnimTrans.localScale.x >= 0) rollX = 1;
		else rollX = -1;
		rollTime = UnityEngine.Random.Range(0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll_Def");
		thisAnim.Stop("Roll");
		if (defenseMode) {
			thisAnim["JumpBuffter_Def"].speed = 2.5f;
			thisAnim.Play("JumpBuffter_Def");
		}
		else {
			thisAnim["JumpBuffter"].speed = 2.5f;
			thisAnim.Play("JumpBuffter");
		}
		// Returns to layer 9 only when the coroutine runs to the end.
		gameObject.layer = 9;
	}
	
	public virtual void Update () {
		if (isGround) {
			// While dashing on the ground, a run-smoke puff starts every 0.2 s; at 60 fps that is
			// about one puff every 12 frames.
			if (thisAnim.IsPlaying("Dash") || thisAnim.IsPlaying("Dash_Def")) {
				runSmokeTime += Time.deltaTime;
				if (runSmokeTime >= 0.2f) {
					runSmokeTime = 0;
					StartCoroutine(RunSmoke());
				}
			}
		}
		// Both timers grow only in defense mode. A counterattack needs 4 s since the last one, the
		// Defense clip playing, the target within 0.3 on x and under 0.03 on z, no _Def attack
		// clip already running, and defStartTime of at least 0.11.
		if (defenseMode) {
			defAtkTime += Time.deltaTime;
			defStartTime += Time.deltaTime;
			if (defAtkTime >= 4) {
				if (thisAnim.IsPlaying("Defense")) {
					if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.3f) {
						if (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.03f) {
							if ((!thisAnim.IsPlaying("Attack01r_Def")) && (!thisAnim.IsPlaying("Attack02r_Def")) && (!thisAnim.IsPlaying("Attack01_Def")) && (!thisAnim.IsPlaying("Attack02_Def"))  && (!thisAnim.IsPlaying("Attack03r_Def"))  && (!thisAnim.IsPlaying("Attack03_Def"))) {
								if (defStartTime >= 0.11f) {
									// The timer resets before the call, so the next counterattack
									// again waits 4 s.
									this.defAtkTime = 0;
									this.AttackTest_Def();
								}
							}
						}
					}
				}
			}
		}
		if (canDodge) ProcessDodge();
		if (burn) {
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			// The burn lasts burnDur seconds; then the tint is restored and the timer cleared for
			// the next burn.
			if (burnTime >= burnDur) {
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			// Flames spawn near the body every 0.15 to 0.2 s, are mirrored at random, and return
			// to the pool after 0.466 s.
			if (fireTime >= fireInterval) {
				smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.04f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
				int i;
				i = UnityEngine.Random.Range(0, 2);
				if (i == 0) smallFireInstance.localScale = new Vector3(1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
				else smallFireInstance.localScale = new Vector3(-1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
				fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
				fireTime = 0;
			}
			if (smokeTime >= smokeInterval) {
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				// Spawn can return null, so the smoke is scaled only when an instance came back.
				if (smokeInstance != null) {
					float scale = smokeInstance.localScale.x;
					// The shrink works from the instance's current scale; for example, scale 1
					// with a roll of 0.6 gives 0.6 on all axes, and half the time x is negated to
					// mirror it.
					float scaleTarget = scale * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(scaleTarget, scaleTarget, scaleTarget);
					int i;
					i = UnityEngine.Random.Range(0, 2);
					if (i == 0) smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		// Like burn but without flames; it also hides electricRender when it ends. burnTime and
		// smokeTime are shared with burn, so when both flags are set, both blocks advance the same
		// timers.
		if (burn02) {
			burnTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			if (burnTime >= burnDur) {
				electricRender.enabled = false;
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			if (smokeTime >= smokeInterval) {
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				if (smokeInstance != null) {
					float scale = smokeInstance.localScale.x;
					float scaleTarget = scale * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(scaleTarget, scaleTarget, scaleTarget);
					int i;
					i = UnityEngine.Random.Range(0, 2);
					if (i == 0) smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		if (electric) {
			// On the first electric frame only, the tint is reset and every running attack, throw
			// and fall coroutine is stopped by name, so none of them can move the enemy during the
			// shock.
			if (firstElectric) {
				modifyColor.ColorRecover();
				StopCoroutine("Attack01");
				StopCoroutine("Attack02");
				StopCoroutine("Attack03");
				StopCoroutine("Throw");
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

			// Each shocked frame clears the fall flags and vertical speed, which holds the enemy
			// in the air in the Electric clip.
			fall = false;
			fallAlive = false;
			fallDead = false;
			verticalSpeed = 0;
			thisAnim.Play("Electric");
			electricTime += Time.deltaTime;
			// After 0.2 s the shock ends with a throw fall: FallThrowDead when hp is 0 or less,
			// FallThrow otherwise. A 2.5 s burn02 follows, and firstElectric is re-armed for the
			// next shock.
			if (electricTime >= 0.2f) {
				electricTime = 0;
				electric = false;
				if (hp > 0) StartCoroutine("FallThrow");
				else StartCoroutine("FallThrowDead");
				thisAnim.Play("Fall02", PlayMode.StopAll);
				firstElectric = true;
				Burn02(2.5f);
			}
			
		}
		if (!fallAlive) if (!fallDead) if (rolling) {
				// A roll covers 0.7 units per second along x in the facing direction, and vertical
				// speed is scaled the same way.
				thisTransform.Translate(new Vector3(rollX, verticalSpeed, 0) * Time.deltaTime * 0.7f);
				if (defenseMode) thisAnim.Play ("Roll_Def");
				else thisAnim.Play ("Roll");
			}
		
		if (thisAnim.IsPlaying("Jump")) {
			// The jump uses jumpX and jumpZ scaled by 0.2, so a jumpX of 1 moves 0.2 units per
			// second.
			thisTransform.Translate(new Vector3(jumpX, verticalSpeed, jumpZ) * Time.deltaTime * 0.2f);
		}
		if (shareAttr != null) if (shareAttr.hp <= 0)
				selectPlayer = true;
		// With no friends left, the player is chosen again every frame.
		if (gameLogic.friendCount <= 0) selectPlayer = true;
		if (selectPlayer) {
			targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
			shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
			selectPlayer = false;
		}
		if (selectFriend) {
			if (gameLogic.friendCount > 0) {
				// Reselection is retried every frame until the random slot holds a friend.
				var i = UnityEngine.Random.Range(0, 5);
				if (gameLogic.friends[i] != null) {
					targetTrans = (Transform)gameLogic.friends[i].gameObject.GetComponent(typeof(Transform));
					shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
					selectFriend = false;
				}
			}
		}
		// While canThrowHit is set, a 0.04-radius sphere sweeps 0.02 units toward -x when
		// localScale.x is positive and toward +x otherwise. Every collider it meets on
		// throwHitMask receives ProcessHpThrowHit with 1, once per frame.
		if (canThrowHit) {
			if (thisAnimTrans.localScale.x > 0) {
				hits = Physics.SphereCastAll (thisTransform.position, 0.04f, -Vector3.right, 0.02f, throwHitMask.value);
				Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3(-0.1f, 0, 0), Color.green, 1);
				for (var i = 0; i < hits.Length; i++) {
					hit = hits[i];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else {
				hits = Physics.SphereCastAll (thisTransform.position, 0.04f, Vector3.right, 0.02f, throwHitMask.value);
				Debug.DrawLine (thisTransform.position, thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);
				for (var i = 0; i < hits.Length; i++) {
					hit = hits[i];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// Leaving the ground during a fall marks jumped, which LateUpdate needs for its landing
		// branch; the object also moves from layer 9 to 22.
		if (fallAlive || fallDead) {
			if (!isGround) jumped = true;
			if (gameObject.layer == 9) gameObject.layer = 22;
		}
		// Any listed clip, whether attack, hurt, roll, jump, freeze, fall or emote, counts as
		// busy.
		if (thisAnim.IsPlaying("Roll") || thisAnim.IsPlaying("Roll_Def") || thisAnim.IsPlaying("Defense") || thisAnim.IsPlaying("DefenseR") || thisAnim.IsPlaying("Attack01r")|| thisAnim.IsPlaying("Attack01")|| thisAnim.IsPlaying("Attack02r") || thisAnim.IsPlaying("Attack02") || thisAnim.IsPlaying("Attack03r") || thisAnim.IsPlaying("Attack03") || thisAnim.IsPlaying("Attack01r_Def") || thisAnim.IsPlaying("Attack01r_Def02") || thisAnim.IsPlaying("Attack01_Def") || thisAnim.IsPlaying("Attack02r_Def") || thisAnim.IsPlaying("Attack02r_Def02") || thisAnim.IsPlaying("Attack02_Def") || thisAnim.IsPlaying("Attack03r_Def") || thisAnim.IsPlaying("Attack03_Def") || thisAnim.IsPlaying("Attack04") || thisAnim.IsPlaying("Hurt01")|| thisAnim.IsPlaying("Hurt02")|| thisAnim.IsPlaying("Hurt03") || thisAnim.IsPlaying("Hurt04") || thisAnim.IsPlaying("Jump") || thisAnim.IsPlaying("JumpBuffter") || thisAnim.IsPlaying("JumpBuffter_Def") || thisAnim.IsPlaying("Electric") || thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02") || thisAnim.IsPlaying("Freeze01_Def") || thisAnim.IsPlaying("Freeze02_Def") || thisAnim.IsPlaying("HurtR") || thisAnim.IsPlaying("HurtRR") || thisAnim.IsPlaying("FallDown") || thisAnim.IsPlaying("FallDownDead") || thisAnim.IsPlaying("Fall01")|| thisAnim.IsPlaying("Fall02") || thisAnim.IsPlaying("throwR") || thisAnim.IsPlaying("throw") || thisAnim.IsPlaying("Laugh") || thisAnim.IsPlaying("Roar") || thisAnim.IsPlaying("Laugh_Def") || thisAnim.IsPlaying("Roar_Def") || thisAnim.IsPlaying("Scare") || thisAnim.IsPlaying("MagicR") || thisAnim.IsPlaying("Magic") || thisAnim.IsPlaying("Dizzy") || thisAnim.IsPlaying("Harry") || thisAnim.IsPlaying("Harry_Def"))
			isAttack = true;
		else isAttack = false;
		if (!fallAlive) if (!fallDead) if (!fall)
					AnimMove(); //角色移動
		// Fall and FallDead are started again in every frame their flag stays set.
		if (fallAlive) {
			StartCoroutine(Fall());
		}
		if (fallDead) {
			StartCoroutine(FallDead());
		}
		if (fallAlive || fallDead) testTime += Time.deltaTime;
		// Clamps to ground height and zeroes vertical speed. A jump clip still playing at this
		// point is replaced by the landing buffer clip at 1.5 speed.
		if (thisTransform.position.y <= groundHeight) {
			isGround = true;
			verticalSpeed = 0;
			thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
			//Landing
			if (thisAnim.IsPlaying("Jump")) if (defenseMode) {
					thisAnim["JumpBuffter_Def"].speed = 1.5f;
					thisAnim.Play("JumpBuffter_Def");
				}
				else {
					thisAnim["JumpBuffter"].speed = 1.5f;
					thisAnim.Play("JumpBuffter");
				}
			// A jump attack resolves on touchdown into Attack04, and the flag is cleared first so
			// it fires once.
			if (jumpAtk) {
				jumpAtk = false;
				Attack04();
			}
		}
		if (thisTransform.position.y > groundHeight) isGround = false;
		// The dash timer runs only when the enemy is idle. After dashInterval, each frame has a
		// 50% chance to try; DashStart also needs the target at least 0.25 away on x or z. The
		// timer resets only when the coin flip succeeds.
		if (!fall) if (!isAttack) if (!dash) if (!dashDir) {
					dashTime += Time.deltaTime;
					if (dashTime >= dashInterval) {
						var f = UnityEngine.Random.value;
						if (f > 0.5f) {
							var g = UnityEngine.Random.Range(0, 1);
							if (g == 0) if ((Mathf.Abs(thisTransform.position.x - targetTrans.position.x) >= 0.25f) || (Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.25f)) StartCoroutine("DashStart");
							if (g == 1) StartCoroutine("DashDirStart");
							dashTime = 0;
						}
					}
				}
		// Outside defense mode and within 0.5 on x of the target, once jumpInterval has passed,
		// each frame has a 20% chance of JumpAttack, and the timer resets on success.
		if (!dash) if (!dashDir) if (!defenseMode) if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.5f) {
						jumpTime += Time.deltaTime;
						if (jumpTime >= jumpInterval) {
							var f = UnityEngine.Random.value;
							if (f > 0.8f) {
								var g = UnityEngine.Random.Range(0, 1);
								if (g == 0) JumpAttack();
								jumpTime = 0;
							}
						}
					}
		
	}
	
	
	public virtual void LateUpdate () {
		DoRoar();
		if (!fall) {
			// Dash movement runs after Update, and only when no fall is in progress.
			if (dash) Dash();
			if (dashDir) DashDir();
		}
		// Gravity applies only while airborne and useGrav is set; for example, a gravity of 9.8 at
		// a frame time of 0.02 s takes 0.196 from verticalSpeed.
		if (!isGround) if (useGrav)
					verticalSpeed -= gravity * Time.deltaTime; //gravity
		if (!fall) {
			FlipCharacter(); //正反面物件
			// ProcessAnimation is skipped during dashes so the dash clips are not overwritten.
			if ((!dash) && (!dashDir)) ProcessAnimation(); //animaiton判斷
			// The AI runs only while alive, with a target, and not dashing.
			if (ai)
				if (hp > 0)
					if (shareAttr != null)
						if ((!dash) && (!dashDir))
							ProcessAI();
		}
		if (isGround) {
			verticalSpeed = 0;
			// Landing after a fall knocks the enemy out: it plays the sound, takes one from
			// fallCount, starts the next bounce through SecondJumpSpeed, updates the fall clip and
			// shows dust half the time. fallCounting is cleared so one landing counts once.
			if (jumped) if (fallCounting) { //落地
					AudioController.Play("fall");
					fallCount--;
					jumped = false;
					SecondJumpSpeed();
					FallAnim();
					var i = UnityEngine.Random.Range(0, 2);
					if (i == 0) parFall.Play();
					fallCounting = false;
				}
			if (jump) { //jump
				// A ground jump is consumed on the first grounded LateUpdate after jump is set.
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		// The air jump needs no ground contact and replaces the current vertical speed outright.
		if (jumpAir) {
			verticalSpeed = jumpSpeed2;
			jumpAir = false;
		}
		// ReBound runs on every frame the enemy is at or beyond either boundary marker's x.
		if ((thisTransform.position.x <= boundryLeft.position.x) || (thisTransform.position.x >= boundryRight.position.x)) ReBound(); //reBound
	}
}
