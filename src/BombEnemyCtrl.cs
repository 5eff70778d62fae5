/*
 * Runs one enemy character's per-frame behaviour. Awake and Start cache scene objects, components,
 * pooled prefabs and animation speeds. Update advances the burn and electric timers, rolling,
 * target choice, throw-hit casts, ground contact, and the random dash and jump-attack rolls.
 * LateUpdate then applies gravity, landing bounces, dash movement, animation, AI and the boundary
 * rebound. Both passes share flags such as fall, fallAlive, fallDead, rolling, dash, dashDir and
 * isAttack, so values set in Update are read by LateUpdate in the same frame. Many coroutines are
 * started by name so that StopCoroutine with the same string can cancel them.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]

public partial class BombEnemyCtrl : MonoBehaviour {

	public bool cutThru = false;
	public bool atkStart = false;

	/// <summary>
	/// Awake overwrites any inspector value with a fixed height; every ground check in Update
	/// compares against it.
	/// </summary>
	public float groundHeight;
	public float shadowRot = 0;
	
	public int hp;
	public int maxHp;
	public int oldHp;
	public string headName;
	public bool headUseBloody =false;
	
	public LayerMask hitMask;
	public LayerMask throwHitMask;
	
	//References
	public Renderer electricRender;
	
	public GameObject parObj;
	public GameObject parObjFall;
	
	// Reference to internal objects this script depends on
	public GameObject targetObj;
	
	/// <summary>
	/// Holds the attribute component of whichever target is current. It is swapped together with
	/// targetTrans, and ProcessAI is skipped while it is null.
	/// </summary>
	private ShareAttr shareAttr;
	
	public GameObject gl;
	
	public GameObject cameraObj;
	private CameraCtrl cameraCtrl;
	private CameraShake cameraShake;
	
	private ModifyColor modifyColor;
	
	public Renderer faceRenderer;
	
	// Other variables related to player movement
	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;
	/// <summary>
	/// Gravity is applied in LateUpdate only while this is true and the enemy is airborne.
	/// </summary>
	private bool useGrav = true;
	public bool reBound = true;
	
	Transform enemyHeadPrefab;
	Transform enemyHeadInstance;
	
	private float fallSpeedx;
	private float fallSpeedz;
	private float fallX ;
	
	public float gravity;
	public bool isGround;
	public bool fallAlive =false;
	public bool fall =false;
	public bool fallDead = false;
	public bool fallAnim = false;
	/// <summary>
	/// Set while falling in the air, then consumed in LateUpdate on landing to trigger one bounce.
	/// </summary>
	private bool jumped = false;
	public bool ai = true;
	public float testTime;
	
	//AI
	public int fallCount =0;
	/// <summary>
	/// One-shot requests: LateUpdate turns jump into jumpSpeed on the ground and jumpAir into
	/// jumpSpeed2 anywhere, then clears the flag.
	/// </summary>
	private bool jump =false; 
	private bool jumpAir = false;
	private bool fallCounting = false;
	public float verticalSpeed = 0;
	public float limitRange;
	public float dodgeRange = 0;
	public float followStopRange;
	public float followRange;
	public Transform targetTrans;
	private PlayerCtrl_Touch playerCtrl;
	public Transform thisTransform;
	public Transform moveCtrl;
	private GameLogic gameLogic;
	private Renderer thisRender;
	private SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	private Vector3 movement;
	private Vector3 animMove;
	private SiegeLogic sL;
	private float atkRandom;
	private float zPosInterval;
	private float moveInterval;
	private float posInterval;
	private float switchInterval;
	/// <summary>
	/// Filled in Start with four offsets: -1, -0.5, 0.5 and 1.
	/// </summary>
	private UnityScript.Lang.Array posArray;
	private float atkTimeInterval;
	private float atkTimeInterval2;
	private bool firstDead = true;
	private bool behead = false;
	public bool atkMode = false;
	public bool siegeLeft01 = false;
	public bool siegeLeft02 = false;
	public bool siegeRight01 = false;
	public bool siegeRight02 = false;
	string state_Jink = "Jink";
	string state_Wander = "Wander";
	string state_Follow = "Follow";
	public string state;
	public bool canMove = true;
	bool runOrMove = false;
	/// <summary>
	/// Recomputed every Update from the list of playing clips. While true, the random dash timer
	/// does not advance.
	/// </summary>
	private bool isAttack = false;
	public float atkTime = 0;
	public float atkTime2 = 0;
	private float moveSwitchTime = 0;
	private float moveTime = 0;
	private float zPosTime = 0;
	private float zPos;
	private float posTime = 0;
	private int wanderX = 0;
	private int wanderZ = 0;
	private bool rolling = false;
	/// <summary>
	/// -1 or 1 from the facing sign, which sets the direction rolling moves in Update.
	/// </summary>
	private int rollX;
	private float atkAnimSpeed;
	private float jumpX = 0;
	private float jumpZ = 0;

	private AudioController publicAudio;
	private AudioController thisAudio;

	public tk2dSprite rangeSprite;
	
	bool selectPlayer = false;
	bool selectFriend = false;
	float rollTime;
	
	bool burn = false;
	bool burn02 = false;

	float burnTime;
	float burnDur;
	float fireTime;
	/// <summary>
	/// Starts at 0.3 s for the first flame, then is re-rolled to 0.15–0.2 s after each spawned
	/// flame.
	/// </summary>
	float fireInterval = 0.3f;
	float smokeTime;
	/// <summary>
	/// Re-rolled to 0.06–0.08 s after each smoke puff; the burn and burn02 effects share it with
	/// smokeTime.
	/// </summary>
	float smokeInterval = 0.06f;
	
	Transform smallFirePrefab;
	Transform smallFireInstance;
	Transform smokePrefab;
	Transform smokeInstance;

	float burnHurtTime = 0;

	bool canDodgeRoll = false;
	float dodgeRollTime;
	
	float runSmokeTime =0;
	float rangeTime;
	public bool canDodge = false;
	public float dodgeTimeInterval;
	public float dodgeRate;
	
	Transform boundryLeft;
	Transform boundryRight;
	float jumpTime = 0;
	float jumpInterval;
	bool jumpAtk = false;
	
	float criBuffer = 2;
	float cri;
	
	int i;
	bool dash = false;
	float dashTime = 0;
	float dashInterval;
	bool dashDir = false;
	Vector3 dashPos;
	public bool nearMode;
	
	int a;
	/// <summary>
	/// Reused each frame by the throw-hit sphere cast, so no new array field is kept between casts.
	/// </summary>
	RaycastHit[] hits;
	RaycastHit hit;
	int atk;
	
	Transform bombPrefab;
	Transform bombInstance;
	
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	
	ParticleSystem par;
	ParticleSystem parFall;
	
	bool startDefense = false;
	bool startHurt = false;
	int f;
	
	Vector3 fallMove;
	
	Transform piecePrefab;
	Transform pieceInstance;
	
	public float defRate = 0.0f;
	public float rollRate = 0.0f;

	int dmg;
	
	int stealNum;
	int stealNumOutfit;
	
	tk2dTextMesh textMesh;
	
	Transform bloodPrefab;
	Transform bloodInstance;

	/// <summary>
	/// Lets the electric branch run its setup (stopping coroutines, sound) once per shock. It is
	/// re-armed when the shock ends.
	/// </summary>
	bool firstElectric = true;
	bool electric = false;
	float electricTime;

	bool hpBar_enable =true;
	public Transform hpBarTrans;
	
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	bool showBar = false;
	bool canHp02 = true;
	bool canThrowHit = false;

	Renderer animRender;
	
Transform deadSmokePrefab;
Transform deadSmokeInstance;

Transform coinPrefab;
Transform coinInstance;
Transform bijouPrefab;
Transform bijouInstance;
Transform foodPrefab;
Transform foodInstance;

SpawnShadow spawnShadow;

Transform weaponsItemPrefab;
Transform weaponsItemInstance;
EnemyWeapons enemyWeapons;

Renderer rangeRender;
bool range = false;

Transform bombExpPrefab;
Transform bombExpInstance;

Transform magicGlowPrefab;
Transform magicGlowInstance;

Transform iceFreezePrefab;
Transform iceFreezeInstance;
bool firstFreeze;

Transform queryPrefab;
Transform angryPrefab;
Transform angerEfxPrefab;

float roarTime =0;
AudioObject sfxRoar;
AudioObject sfxLaugh;

Transform runSmokePrefab;
Transform runSmokeInstance;
Transform runSmokeInstance02;
Transform runSmokeInstance03;

	/// <summary>
	/// Resolves tagged scene objects and child transforms, then caches components from them. Start
	/// reads cameraObj and thisAnim, so it depends on this having run first. runOrMove is a 50/50
	/// pick, because Random.Range(0, 2) on ints yields 0 or 1.
	/// </summary>
	public virtual void Awake () {
		publicAudio =  GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)) as AudioController;
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;

		rangeRender = rangeSprite.gameObject.GetComponent(typeof(Renderer)) as Renderer;

		par = parObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		parFall = parObjFall.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = gl.GetComponent(typeof(GameLogic)) as GameLogic;
		
		groundHeight = 0.1981766f;
			
		cameraObj = GameObject.FindWithTag("CameraRoot");
		
		thisTransform = gameObject.GetComponent(typeof(Transform)) as Transform;

		thisAnimTrans = transform.Find("EnemyAnim");
		
		spawnShadow = GetComponent(typeof(SpawnShadow)) as SpawnShadow;
			
		moveCtrl = transform.Find("EnemyAnim/Root/MoveCtrl");
		
		animRender = thisAnimTrans.GetComponent(typeof(Renderer)) as Renderer;
		thisAnim = thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;

		modifyColor = GetComponent(typeof(ModifyColor)) as ModifyColor;
		
		sL = gameObject.GetComponent(typeof(SiegeLogic)) as SiegeLogic;
		
		enemyWeapons = GetComponent(typeof(EnemyWeapons)) as EnemyWeapons;		
		
		
		int runOrM = UnityEngine.Random.Range(0, 2);
		if (runOrM == 0) runOrMove = true;
		else runOrMove = false;
	}
	
	//Attack01r,Attack02r,Attack03r,Attack01,Attack02,Attack03,MagicR,Magic,Roll
	//Use this for initialization
	public virtual void Start () {
		targetObj = GameObject.FindWithTag("Player");
		playerCtrl = targetObj.GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		shareAttr = targetObj.GetComponent(typeof(ShareAttr)) as ShareAttr;
		
		targetTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		
		boundryLeft = GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)) as Transform;
		boundryRight = GameObject.Find("BoundryRight").GetComponent(typeof(Transform)) as Transform;
		
		coinPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		//prefab is in pool now
		deadSmokePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];

		damagePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		piecePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["EnemyHeadPiece"];
		iceFreezePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];
		smallFirePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		weaponsItemPrefab = 	PathologicalGames.PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
		enemyHeadPrefab = 	PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		
		queryPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
		angryPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];
		angerEfxPrefab = 	PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
		
		runSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		
		bombPrefab = 	PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Bomb"];
		
		cameraCtrl = cameraObj.GetComponent(typeof(CameraCtrl)) as CameraCtrl;

		thisAnim["FallDown"].speed = 1.2f;
		thisAnim["Roll"].speed = 1.5f;
		thisAnim["JumpBuffter"].speed = 1.5f;
		thisAnim["Attack01r"].speed = 1.2f;
		thisAnim["Attack02r"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03r"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack01"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack02"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Attack03"].speed = thisAnim["Attack01r"].speed;
		thisAnim["MagicR"].speed = thisAnim["Attack01r"].speed;
		thisAnim["Magic"].speed = thisAnim["Attack01r"].speed;
		atkAnimSpeed = thisAnim["Attack01r"].speed;
		zPosInterval = 0.5f;
		moveInterval = 1.5f;
		posInterval = 1;
		switchInterval = 2;
		
		atkTimeInterval = 1;
		atkTimeInterval2 = 1;
		
		atkRandom = UnityEngine.Random.value;
		wanderX = UnityEngine.Random.Range(0, 4);
		wanderZ = UnityEngine.Random.Range(0, 4);

		posArray = new UnityScript.Lang.Array(new object[]{-1, -0.5f, 0.5f, 1});
	}
	
	/// <summary>
	/// Coroutine that sets rolling for a random 0.4–0.65 s, during which Update moves the enemy
	/// along rollX. Afterwards it stops Roll and plays JumpBuffter at 2.5 speed. Update later
	/// resets that speed to 1.5 on a jump landing.
	/// </summary>
	public virtual System.Collections.IEnumerator  Roll (){
		if (thisAnimTrans.localScale.x < 0) rollX = -1;
		else rollX = 1;
	
		rollTime = UnityEngine.Random.Range (0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll");
		thisAnim["JumpBuffter"].speed = 2.5f;
		thisAnim.Play("JumpBuffter");
	}
	
	/// <summary>
	/// Same timing as Roll, but it first cancels the attack and magic coroutines. StopCoroutine
	/// with a string only stops coroutines that were started with the same string. The enemy sits
	/// on layer 14 for the roll and is put back on layer 9 when it ends.
	/// </summary>
	public virtual System.Collections.IEnumerator  DodgeRoll (){
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		gameObject.layer = 14;
		
		if (thisAnimTrans.localScale.x < 0) rollX = -1;
		else rollX = 1;
		
		rollTime = UnityEngine.Random.Range (0.4f, 0.65f);
		rolling = true;
		yield return new WaitForSeconds(rollTime);
		rolling = false;
		thisAnim.Stop("Roll");
		thisAnim["JumpBuffter"].speed = 2.5f;
		thisAnim.Play("JumpBuffter");
		
		gameObject.layer = 9;
	}

	//Update is called once per frame
	public virtual void  Update (){
		if (hpBar_enable) HpBarCtrl();
		
		if(isGround && thisAnim.IsPlaying("Dash")){
			runSmokeTime += Time.deltaTime;
			if(runSmokeTime >= 0.2f){
				runSmokeTime = 0;
				// A dust coroutine is started every 0.2 s while the Dash clip plays on the ground.
				StartCoroutine(RunSmoke());
			}
		}
		
		if(canDodge) ProcessDodge();

			// Burning: four timers advance together. Flames, smoke and burn damage each fire when
			// their own timer passes its threshold, and the burn ends once burnTime reaches
			// burnDur.
			if (burn){
			burnTime = burnTime + Time.deltaTime;
			fireTime = fireTime + Time.deltaTime;
			smokeTime = smokeTime + Time.deltaTime;
			burnHurtTime = burnHurtTime + Time.deltaTime;
			
			// Ticks once per second only when gameLogic.skill13Lv is above 2. If hp exceeds
			// burnPower, burnPower is passed to ProcessHpAdd. Otherwise hp - 5 is passed while hp
			// is 6 or more. For example, hp 8 with burnPower 10 passes 3, and at hp 5 or below
			// nothing is passed.
			if(burnHurtTime >= 1 && gameLogic.skill13Lv > 2){
				burnHurtTime = 0;
				if( hp > (gameLogic.burnPower) ) ProcessHpAdd (gameLogic.burnPower);
				else if(hp > 5 && hp <= gameLogic.burnPower) ProcessHpAdd (hp-5);
			}
			
			if(burnTime >= burnDur){
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			
			if(fireTime >= fireInterval){
				// Spawns a flame within ±0.05 x and ±0.04 y of the body, mirrors it at random, and
				// despawns it after 0.466 s. The timer and interval are reset only when the spawn
				// succeeds, so a failed spawn is retried on the next frame.
				smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
					smallFirePrefab, thisTransform.position + 
					new Vector3(UnityEngine.Random.Range(-0.05f,0.05f), UnityEngine.Random.Range(-0.04f,0.04f), 0),
					Quaternion.Euler(0, 0, 0)
					);
				if(smallFireInstance != null){


					int left = UnityEngine.Random.Range(0, 2);
					if(left == 0){
						smallFireInstance.localScale = new Vector3(1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
					}
					else{
						smallFireInstance.localScale = new Vector3(-1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
					}
					
					PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);

					fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
			
			if(smokeTime >= smokeInterval){
				
				// Each smoke puff is scaled uniformly to 50–80% of its spawned x scale and
				// mirrored on a coin flip. With scale 1 and a roll of 0.6, for example, the result
				// is 0.6 on all axes, or -0.6 on x when mirrored.
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
					smokePrefab, thisTransform.position + 
					new Vector3(UnityEngine.Random.Range(-0.02f,0.02f), 0.05f, 0.1f),
					Quaternion.Euler(35.0f, 0, 0)
					);
				if (smokeInstance != null) {
					float scaleX = smokeInstance.localScale.x;
					float newScaleX = scaleX * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(newScaleX, newScaleX, newScaleX);
					
					int left = UnityEngine.Random.Range(0, 2);
					if(left == 0){
						smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					}

					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		
		// Second burn variant: it shares burnTime and smokeTime with burn and spawns only smoke.
		// When it expires it hides electricRender and restores the colour.
		if(burn02){
			burnTime = burnTime + Time.deltaTime;
			smokeTime = smokeTime + Time.deltaTime;
			
			if(burnTime >= burnDur){
				electricRender.enabled  = false;
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			
			if(smokeTime >= smokeInterval){
				
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
					smokePrefab, thisTransform.position + 
					new Vector3(UnityEngine.Random.Range(-0.02f,0.02f), 0.05f, 0.1f),
					Quaternion.Euler(35.0f, 0, 0)
					);
				if (smokeInstance != null) {
					float scaleX = smokeInstance.localScale.x;
					float newScaleX = scaleX * 		UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(newScaleX, newScaleX, newScaleX);
					
					int left = UnityEngine.Random.Range(0, 2);
					if(left == 0){
						smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					}
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		
		// Electric stun: the first frame cancels every attack and fall coroutine, zeroes jump
		// movement and plays a hurt or dead sound 50/50. Every frame it clears the fall flags and
		// vertical speed so the shock holds the enemy in place.
		if(electric){
			if(firstElectric){
				modifyColor.ColorRecover();
				
				StopCoroutine("Attack01");
				StopCoroutine("Attack02");
				StopCoroutine("Attack03");
				StopCoroutine("Magic");
				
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

				JumpMoveX(0);
				JumpMoveZ(0);
				
				var sound = UnityEngine.Random.value;
				if(sound < 0.5f) AudioController.Play("EnemyHurt");
				else AudioController.Play("EnemyDead");

				firstElectric = false;
			}
			fall = false;
			fallAlive = false;
			fallDead = false;
			verticalSpeed = 0;

			thisAnim.Play("Electric");
			electricTime = electricTime + Time.deltaTime;
			// After 0.2 s of shock, the enemy is thrown into FallThrow, or FallThrowDead when hp
			// is 0 or less. It plays Fall02 over all other clips and starts a 2.5 s Burn02.
			if(electricTime >= 0.2f){
				electricTime = 0;
				electric = false;

				if(hp > 0) StartCoroutine("FallThrow");
				else StartCoroutine("FallThrowDead");
				
				thisAnim.Play("Fall02", PlayMode.StopAll);
				firstElectric = true;
				Burn02(2.5f);
			}
		}
		
		// Rolling only moves the enemy when it is not in a fall. At 0.7 units/s on x, a 0.02 s
		// frame with rollX 1 moves it 0.014 to the right.
		if(!fallAlive && !fallDead&& rolling){

			thisTransform.Translate(new Vector3(rollX,verticalSpeed,0)* Time.deltaTime *0.7f);
			thisAnim.Play("Roll");
		}

		// Jump travel scales jumpX, verticalSpeed and jumpZ by 0.2 per second.
		if(thisAnim.IsPlaying("Jump")) thisTransform.Translate(new Vector3(jumpX,verticalSpeed,jumpZ)* Time.deltaTime *0.2f);
		
		// The player is retargeted when the current target's hp is 0 or less, or when no friends
		// remain.
		if(shareAttr != null && shareAttr.hp <= 0) selectPlayer = true;

		if(gameLogic.friendCount <= 0) selectPlayer = true;
		
		if(selectPlayer){
			targetTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			shareAttr = targetTrans.gameObject.GetComponent(typeof(ShareAttr)) as ShareAttr;
			selectPlayer = false;
		}
		
		// Picks a random index 0–4 in gameLogic.friends. If that slot is null, selectFriend stays
		// set and another index is tried on the next frame.
		if(selectFriend && gameLogic.friendCount > 0){
			var thePick = UnityEngine.Random.Range(0, 5);
			if(gameLogic.friends[thePick] != null){
				targetTrans 	= (gameLogic.friends[thePick].gameObject.GetComponent(typeof(Transform)) as Transform);
				shareAttr 		= (targetTrans.gameObject.GetComponent(typeof(ShareAttr)) as ShareAttr);
				selectFriend = false;
			}
		}
		
		// While thrown, a sphere of radius 0.04 is cast 0.02 behind the facing direction: left
		// when the animation scale x is positive, right otherwise. Every collider hit receives
		// ProcessHpThrowHit with 1, and missing receivers are ignored.
		if(canThrowHit){
			if(thisAnimTrans.localScale.x > 0){
				hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.left, 0.02f,	throwHitMask.value);

				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.1f, 0, 0), Color.green, 1);
				
				for(a=0;a<hits.Length;a++){
					hit = hits[a];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else {
				hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.right, 0.02f,	throwHitMask.value);
				
				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);

				for(a=0;a<hits.Length;a++){
					hit = hits[a];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// An airborne fall marks jumped so the landing in LateUpdate is counted. An enemy on layer
		// 9 is moved to layer 22 for the fall.
		if(fallAlive || fallDead){
			if(isGround == false) jumped = true;
			if(gameObject.layer == 9) gameObject.layer = 22;
		}
		// Any of these clips counts as busy. isAttack gates the random dash roll below.
		if( thisAnim.IsPlaying("Roll")
			||thisAnim.IsPlaying("Defense")
			||thisAnim.IsPlaying("DefenseR")
			||thisAnim.IsPlaying("MagicR")
			||thisAnim.IsPlaying("Magic")
			||thisAnim.IsPlaying("Attack01r")
			||thisAnim.IsPlaying("Attack01")
			||thisAnim.IsPlaying("Attack02r")
			||thisAnim.IsPlaying("Attack02")
			||thisAnim.IsPlaying("Attack03r")
			||thisAnim.IsPlaying("Attack03")
			||thisAnim.IsPlaying("Attack04")
			||thisAnim.IsPlaying("Hurt01")
			||thisAnim.IsPlaying("Hurt02")
			||thisAnim.IsPlaying("Hurt03")
			||thisAnim.IsPlaying("Hurt04")
			||thisAnim.IsPlaying("Jump")
			||thisAnim.IsPlaying("JumpBuffter")
			||thisAnim.IsPlaying("Electric")
			||thisAnim.IsPlaying("Freeze01")
			||thisAnim.IsPlaying("Freeze02")
			||thisAnim.IsPlaying("HurtR")
			||thisAnim.IsPlaying("HurtRR")
			||thisAnim.IsPlaying("FallDown")
			||thisAnim.IsPlaying("FallDownDead")
			||thisAnim.IsPlaying("Fall01")
			||thisAnim.IsPlaying("Fall02")
			||thisAnim.IsPlaying("throwR")
			||thisAnim.IsPlaying("throw")
			||thisAnim.IsPlaying("Laugh")
			||thisAnim.IsPlaying("Roar")
			||thisAnim.IsPlaying("Scare")
			||thisAnim.IsPlaying("MagicR")
			||thisAnim.IsPlaying("Magic")
			||thisAnim.IsPlaying("Dizzy")
			||thisAnim.IsPlaying("Harry")
		) 
		isAttack = true;
		else isAttack = false;	
		
		if(!fallAlive && !fallDead && !fall) AnimMove();

		// The fall coroutines are started every frame in which their flag is set.
		if(fallAlive) StartCoroutine(Fall());
		if(fallDead) StartCoroutine(FallDead());
		if(fallAlive || fallDead) testTime = testTime +  Time.deltaTime;

		// Below or at groundHeight the enemy is snapped to it and vertical speed is cleared. A
		// landing Jump switches to JumpBuffter at 1.5 speed with a footstep, and a pending jump
		// attack becomes Attack04.
		if(thisTransform.position.y <= groundHeight){
			isGround = true;
			verticalSpeed = 0;
			thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);	
			
			if(thisAnim.IsPlaying("Jump")){
				thisAnim["JumpBuffter"].speed = 1.5f;
				thisAnim.Play("JumpBuffter");
				AudioController.Play("FootStep");
			}
			
			if(jumpAtk){
				jumpAtk = false;
				Attack04();
			}
		}
		
		if(thisTransform.position.y > groundHeight) isGround = false;
		
		// Idle enemies accumulate dashTime. Once it passes dashInterval, each frame rolls a 50%
		// chance, and dashTime resets only when the roll succeeds.
		if (!fall && !isAttack &&!dash && !dashDir 
		&& !jumpAtk) {
			dashTime += Time.deltaTime;
			
			if(dashTime >= dashInterval){
				var dashable = UnityEngine.Random.value;
				if(dashable > 0.5f) {
					a = UnityEngine.Random.Range(0, 1);
					// DashStart is skipped when the target is within 0.25 on both x and z, so the
					// enemy does not dash when already on top of it.
					if(a == 0) if(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) < 0.25f 
					&& Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.25f){}else{
						StartCoroutine("DashStart");
					}
					if(a == 1) StartCoroutine("DashDirStart");
					
					dashTime = 0;
				}
				
			}
		}
		
		// Within 0.5 on x of the target, jumpTime accumulates. Past jumpInterval each frame has a
		// 20% chance of JumpAttack, and the timer resets only on success.
		if (!dash && !dashDir && Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.5f
		){
			jumpTime += Time.deltaTime;
			
			if(jumpTime >= jumpInterval){
				var jumpable = UnityEngine.Random.value;
				if(jumpable > 0.8f) {
					a = UnityEngine.Random.Range(0, 1);
					if(a == 0) JumpAttack();
					
					jumpTime = 0;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Runs after every Update, so it sees this frame's flags and ground state.
	/// </summary>
	public virtual void  LateUpdate (){
		if(range){
			rangeTime += Time.deltaTime;
			// The range sprite's alpha toggles between 0 and 0.8 every 0.04 s while range is set,
			// giving a blink.
			if(rangeTime >= 0.04f){
				rangeTime = 0;
				if(rangeSprite.color.a == 0.8f) rangeSprite.color = new Color(rangeSprite.color.r,rangeSprite.color.g,rangeSprite.color.b, 0);
				else rangeSprite.color = new Color(rangeSprite.color.r,rangeSprite.color.g,rangeSprite.color.b, 0.8f);
			}
		}
		DoRoar();
		
		// Dash movement, facing, animation and AI are suspended during a fall. AI also requires hp
		// above 0, a target attribute and no dash in progress.
		if(fall == false){
			if(dash) Dash();
			if(dashDir) DashDir();
		}
		
		// Airborne speed falls by gravity per second. For example, gravity 9 over 0.02 s subtracts
		// 0.18.
		if(!isGround && useGrav == true) verticalSpeed -= gravity * Time.deltaTime;

		if(fall == false){
			FlipCharacter();
					
			if(!dash && !dashDir) ProcessAnimation();
			if(ai && hp > 0 && shareAttr != null && !dash && !dashDir) ProcessAI();
		}
		
		if(isGround){
			verticalSpeed = 0; //this make jumped speed when down to ground to be 0
			
			// A fall that left the ground bounces once on landing: it plays the sound, decrements
			// fallCount, calls SecondJumpSpeed and FallAnim, and plays dust on a coin flip.
			// Clearing fallCounting stops a repeat.
			if(jumped && fallCounting){
				AudioController.Play("fall");
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				FallAnim();
				
				var rdn = UnityEngine.Random.Range (0, 2);
				if(rdn == 0)parFall.Play();
				fallCounting = false;
			}
			
			// This runs after the zeroing above, so a requested jump survives the ground reset.
			if(jump){
				verticalSpeed = jumpSpeed;
				jump = false;
			}
			
		}
		
		
		
		// An air jump applies jumpSpeed2 whether or not the enemy is grounded.
		if(jumpAir){
			verticalSpeed = jumpSpeed2;
			jumpAir = false;
		}
		
		// Reaching or passing either boundary's x triggers ReBound.
		if(thisTransform.position.x <= boundryLeft.position.x ||
		thisTransform.position.x >= boundryRight.position.x
		) ReBound();
	}
}
