/*
 * Runs one pooled melee enemy in a side-scrolling brawl scene, covering roaming and attack AI, hit
 * reactions, bouncing knock-downs, status effects (burn, shock, freeze), HP bar display, item
 * drops and death. Update handles per-frame effects and the knock-down motion; LateUpdate then
 * applies gravity, facing, animation choice, the AI state machine and the bounce landings, so
 * values such as verticalSpeed, movement and isAttack pass from one phase to the next. Hits arrive
 * through the public damage methods, which roll a critical, subtract hp and restart a knock-down
 * coroutine by its string name, so a later hit can stop it by the same name. A knocked-down enemy
 * bounces fallCount times and then either recovers through AllowAtk or, when dead, blinks in Twink
 * and returns to the "Enemy" pool with a drop. GameLogic is shared state: its five-slot enemys
 * array, enemy counts, friends array, skill levels and rates all feed into this class.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]

public class WildEnemyCtrl : MonoBehaviour
{
	public bool cutThru;
	/// <summary>
	/// Set by AtkStart; while true the attack timer in ProcessAI runs, and a hit or death may hand
	/// the attacker role back to GameLogic through the "Select" message.
	/// </summary>
	public bool atkStart;

	/// <summary>
	/// Replaced in Awake by a fixed value; Update treats any y within 0.01 above it as standing and
	/// snaps the body onto it.
	/// </summary>
	public float groundHeight;
	public float shadowRot;

	/// <summary>
	/// Current health, filled by Difficulty on each spawn; subtraction only happens while it is
	/// above zero, so one killing blow can leave it negative.
	/// </summary>
	public  int hp;
	public  int maxHp;
	/// <summary>
	/// Last hp value pushed to the front bar; HpBarCtrl recomputes the bar only when hp differs
	/// from this.
	/// </summary>
	public  int oldHp;

	public string headName;
	public bool headUseBloody;

	public LayerMask hitMask;
	public LayerMask throwHitMask;

	public Renderer electricRender;

	public  GameObject parObj;
	public  GameObject parObjFall;

	public  GameObject targetObj;
	private ShareAttr shareAttr;
	
	public  GameObject gl;
	public  GameObject cameraObj;

	private CameraCtrl cameraCtrl;
	private CameraShake cameraShake;
	private ModifyColor modifyColor;

	public Renderer faceRenderer;

	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;

	/// <summary>
	/// Turned off by ThrowBody for 0.19 s so the thrown body hangs beside the thrower before
	/// gravity resumes.
	/// </summary>
	private bool useGrav=true;
	/// <summary>
	/// One-shot switch for ReBound: a boundary contact during a knock-down reverses fallX once and
	/// clears it, and every damage-text method arms it again.
	/// </summary>
	public bool  reBound=true;

	private Transform enemyHeadPrefab;
	private Transform enemyHeadInstance;
	
	/// <summary>
	/// Horizontal knock-back speed rolled by each knock-down coroutine; fallX holds it with a sign
	/// that picks the direction.
	/// </summary>
	private float  fallSpeedx;
	/// <summary>
	/// Depth drift during a death fall; only the behead branches give it a nonzero value, and
	/// Fall/FallDead apply it as the z of fallMove.
	/// </summary>
	private float  fallSpeedz;
	private float  fallX;
	
	public float gravity;

	/// <summary>
	/// Kept in step with height at the end of every Update; LateUpdate reads it for gravity and
	/// bounce landings.
	/// </summary>
	public bool isGround;
	/// <summary>
	/// Knocked down but alive: Update starts Fall each frame while it is true.
	/// </summary>
	public bool fallAlive;
	/// <summary>
	/// Knocked down and dead: Update starts FallDead each frame while it is true.
	/// </summary>
	public bool fall;
	/// <summary>
	/// Any knock-down in progress; LateUpdate skips flipping, animation choice and AI while it is
	/// set, and only AllowAtk, OnSpawned or the electric stun clear it.
	/// </summary>
	public bool fallDead;
	public bool fallAnim;
	private bool jumped;

	public bool ai=true;
	public float testTime;

	/// <summary>
	/// Bounces left in the current knock-down; each counted landing in LateUpdate takes one off,
	/// and reaching zero on the ground ends the fall.
	/// </summary>
	public int fallCount;

	/// <summary>
	/// jump and jumpAir are one-frame launch requests that LateUpdate turns into verticalSpeed and
	/// clears; fallCounting marks that the next landing should take one off fallCount.
	/// </summary>
	private bool jump;
	private bool jumpAir;
	private bool fallCounting;

	/// <summary>
	/// Shared vertical velocity: gravity lowers it in LateUpdate, every movement method feeds it in
	/// as the y of the vector passed to Translate, and landing resets it to zero.
	/// </summary>
	public float verticalSpeed;
	
	/// <summary>
	/// Distance bands read by ProcessAI: under limitRange it jinks away, between dodgeRange and
	/// followStopRange it wanders, beyond followRange it follows; distances in no band keep the
	/// previous state.
	/// </summary>
	public float limitRange;
	public float dodgeRange;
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

	private int atkRandom;
	
	private float zPosInterval;
	private float moveInterval;

	private float posInterval;
	private float switchInterval;

	/// <summary>
	/// Four wander offsets with no zero entry, so a moving Wander step is never zero on either axis
	/// before normalizing.
	/// </summary>
	private float[] posArray;

	/// <summary>
	/// Time the attack timers must reach before atkMode or nearMode switch on; Difficulty rerolls
	/// both on each spawn.
	/// </summary>
	private float atkTimeInterval;
	private float atkTimeInterval2;
	
	private  bool  firstDead=true;
	private  bool  behead;
	
	/// <summary>
	/// When true, ProcessAI drops idle movement and siege steering and closes in with FollowAttack;
	/// Attack01 clears it.
	/// </summary>
	public bool  atkMode;

    /// <summary>
    /// Each siege flag steers the enemy toward the matching SiegeLogic point in ProcessAI; hits,
    /// boundary contact and atkMode clear all four.
    /// </summary>
    public bool  siegeLeft01;
    public bool  siegeLeft02;
    public bool  siegeRight01;
    public bool  siegeRight02;

	private  string  state_Jink="Jink";
	private  string  state_Wander="Wander";
	private  string  state_Follow="Follow";
	
	/// <summary>
	/// Holds one of the three state strings above, or "Attack" while FollowAttack runs, which
	/// suppresses siege steering until Attack01 sets "Wander".
	/// </summary>
	public string state;
	
	public bool canMove=true;

	/// <summary>
	/// True plays Run at speed 0.204, false plays Move at 0.078 (see ProcessAnimation).
	/// </summary>
	private bool runOrMove;

	/// <summary>
	/// Recomputed each Update from the animations playing; while true the AI movement methods skip
	/// their Translate, FlipCharacter keeps the facing, and AnimMove drives the body instead.
	/// </summary>
	private bool isAttack;

	public float atkTime;
	public float atkTime2;

	private float moveSwitchTime;
	private float moveTime;
	private float zPosTime;
	private float zPos;
	private float posTime;
	private int wanderX;
	private int wanderZ;
	
	/// <summary>
	/// rolling is true for the length of Roll or DodgeRoll; rollX is the direction, +1 or -1, taken
	/// from the facing sign when the roll starts.
	/// </summary>
	private bool rolling;
	
	private int rollX;
	
	/// <summary>
	/// Copy of the Attack01r clip speed, used to turn the clip length into real seconds in
	/// Attack01.
	/// </summary>
	private float atkAnimSpeed;

	private AudioController publicAudio;

	/// <summary>
	/// Target-switch requests consumed in Update: selectPlayer retargets the player, selectFriend
	/// picks a random friend slot.
	/// </summary>
	private bool selectPlayer;
	private bool selectFriend;
	
	private float rollTime;

	/// <summary>
	/// burn is the damaging fire effect, burn02 the smoke-only aftermath of a shock; each clears
	/// the other and both share burnTime and burnDur.
	/// </summary>
	private bool burn;
	private bool burn02;

	private float burnTime;
	private float burnDur;
	
	private float fireTime;
	/// <summary>
	/// Start values only; each spawn of a flame or smoke sprite rolls a new interval.
	/// </summary>
	private float fireInterval=0.3f;
	private float smokeTime;
	private float smokeInterval=0.06f;
	
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	
	private Transform smokePrefab;
	private Transform smokeInstance;

	private float burnHurtTime;

	private float sfxTime;
	/// <summary>
	/// Seconds until the next chance of an idle call sound; rerolled after each check.
	/// </summary>
	private float sfxTimeInterval=5;

	private AudioObject sfxCall;
	
	private float dodgeRollTime;
	
	/// <summary>
	/// Enables ProcessDodge; dodgeTimeInterval is the minimum gap between dodge checks and
	/// dodgeRate the chance to roll when one fires.
	/// </summary>
	public bool canDodge;
	public float dodgeTimeInterval;
	public float dodgeRate;

	private Transform boundryLeft;
	private Transform boundryRight;
	
	public bool nearMode;

	/// <summary>
	/// Facing is stored in the sign of thisAnimTrans x scale; FlipCharacter sets +flipScale when
	/// the target has the greater x and -flipScale when it has the smaller.
	/// </summary>
	public float flipScale;
	
	private RaycastHit[] hits;
	private RaycastHit hit;
	
	private int atk;
	
	private Transform damagePrefab;
	private Transform damageInstance;

	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	private ParticleSystem par;
	private ParticleSystem parFall;

	/// <summary>
	/// Random case index 0 to 2 that the knock-down coroutines use to choose fallCount.
	/// </summary>
	private int f;
	
	private Vector3 fallMove;
	
	public float defRate;
	public float rollRate;
	
	/// <summary>
	/// Critical multiplier: a 7-point hit that rolls a critical becomes (int)(7*2) = 14.
	/// </summary>
	private float criBuffer=2;
	private float cri;
	
	private  int dmg;

	/// <summary>
	/// Steal attempts left this life: stealNum comes from GameLogic on spawn and stealNumOutfit
	/// starts at 2.
	/// </summary>
	private int stealNum;
	private int stealNumOutfit;

	tk2dTextMesh textMesh;

	private Transform bloodPrefab;
	private Transform bloodInstance;
	
	/// <summary>
	/// Makes the first frame of a shock cancel attack and knock-down coroutines once; reset when
	/// the shock ends.
	/// </summary>
	private bool firstElectric=true;
	private bool electric;
	private float electricTime;
	
	public bool hpBar_enable=true;
	public Transform hpBarTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	private bool showBar;
	/// <summary>
	/// Cleared for 0.35 s by YieldHp after each hit so the trailing HP bar pauses before draining.
	/// </summary>
	private bool canHp02=true;
	
	/// <summary>
	/// While true, Update sweeps for colliders the thrown body passes through; set by
	/// ProcessHpFallThrow and cleared when the fall ends.
	/// </summary>
	private bool canThrowHit;
	
	private Renderer  animRender;
	
	private  Transform deadSmokePrefab;
	private  Transform deadSmokeInstance;

	private Transform coinPrefab;
	private Transform coinInstance;
	private Transform bijouPrefab;
	private Transform bijouInstance;
	private Transform foodPrefab;
	private Transform foodInstance;

	private  SpawnShadow spawnShadow;

	private Transform iceFreezePrefab;
	private Transform iceFreezeInstance;
	/// <summary>
	/// True for the first 0.25 s of a freeze; IceHurt uses it to decide between freeze damage and
	/// shattering.
	/// </summary>
	private bool firstFreeze=true;

	private Transform queryPrefab;
	private Transform angryPrefab;
	
	/// <summary>
	/// Caches scene objects and child components; Start and every later method depend on these
	/// lookups, so the child "EnemyAnim" and its "Root/MoveCtrl" bone must exist.
	/// </summary>
	public virtual void  Awake ()
	{
		
		publicAudio=GameObject.FindWithTag ("PublicAudio").GetComponent (typeof(AudioController)) as AudioController;

		par=parObj.GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		parFall=parObjFall.GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		
		gl=GameObject.FindWithTag ("GameLogic");
		gameLogic=gl.GetComponent (typeof(GameLogic)) as GameLogic;
		// Overrides any inspector value, so every enemy of this class shares the same floor
		// height.
		groundHeight=0.1981766f;
		
		cameraObj=GameObject.FindWithTag ("CameraRoot");
		
		thisTransform=gameObject.GetComponent (typeof(Transform)) as Transform;

		thisAnimTrans=transform.Find ("EnemyAnim");
		
		spawnShadow=GetComponent (typeof(SpawnShadow)) as SpawnShadow;
		moveCtrl=transform.Find ("EnemyAnim/Root/MoveCtrl");
		
		animRender=thisAnimTrans.GetComponent (typeof(Renderer)) as Renderer;
		
		thisAnim=thisAnimTrans.GetComponent (typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;
		
		modifyColor=GetComponent (typeof(ModifyColor)) as ModifyColor;
		
		sL=gameObject.GetComponent (typeof(SiegeLogic)) as SiegeLogic;
		
		// Integer Random.Range excludes its upper bound, so this is a 50/50 choice between 0 and 1
		// for the first gait.
		int randomNum=Random.Range (0 , 2);
		if (randomNum==0)
		runOrMove=true;
		else
		runOrMove=false;
	}

	/// <summary>
	/// Finds the player, the level boundaries and pooled prefabs by name; each key here must match
	/// a prefab registered in the "PublicPool" or "Enemy" pools.
	/// </summary>
	public virtual void  Start (){
	
	//空間掛載
		targetObj=GameObject.FindWithTag ("Player") as GameObject;
		playerCtrl=targetObj.GetComponent (typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		
		shareAttr=targetObj.GetComponent (typeof(ShareAttr)) as ShareAttr;
		
		targetTrans=GameObject.FindWithTag ("Player").GetComponent (typeof(Transform)) as Transform;
		
		boundryLeft=GameObject.Find ("BoundryLeft").GetComponent (typeof(Transform)) as Transform;
		boundryRight=GameObject.Find ("BoundryRight").GetComponent (typeof(Transform)) as Transform;
		
		coinPrefab=PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab=PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab=PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		deadSmokePrefab=PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab=PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab=PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew=PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab=PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		iceFreezePrefab=PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];
		smallFirePrefab=PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab=PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		enemyHeadPrefab=PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		queryPrefab=PoolManager.Pools["PublicPool"].prefabs["Query"];
		angryPrefab=PoolManager.Pools["PublicPool"].prefabs["Angry"];
		//空間掛載	
		cameraCtrl=cameraObj.GetComponent (typeof(CameraCtrl)) as CameraCtrl;
		
		// Attack01 is given the windup's speed, and atkAnimSpeed keeps it so Attack01 can wait
		// length/speed seconds, e.g. a 0.6 s windup clip at 1.2 lasts 0.5 s.
		thisAnim["FallDown"].speed=1.2f;
		thisAnim["Roll"].speed=1.5f;
		thisAnim["Attack01r"].speed=1.2f;
		thisAnim["Attack01"].speed=thisAnim["Attack01r"].speed;
		atkAnimSpeed=thisAnim["Attack01r"].speed;
		
		// Starting timer intervals for the first cycle; Jink, Wander and ProcessAnimation reroll
		// theirs, and Difficulty replaces the two attack intervals on spawn.
		zPosInterval=0.5f;
		moveInterval=1.5f;
		posInterval=1;
		switchInterval=2;
		atkTimeInterval=1;
		atkTimeInterval2=1;
		
		atkRandom=Random.Range (0 , 2);
		
		// Random indices 0 to 3 into posArray for the first Wander direction.
		wanderX=Random.Range (0 , 4);
		wanderZ=Random.Range (0 , 4);
		
		posArray=new float[]{-1,-0.5f,0.5f,1};
	}
	
	
	
	/// <summary>
	/// Starts a roll in the facing direction for a random 0.4 to 0.65 s; the actual movement is
	/// done by Update while rolling is true, at 0.7 units per second, so a 0.5 s roll covers about
	/// 0.35 units.
	/// </summary>
	public  virtual  IEnumerator Roll (){
		
		if (thisAnimTrans.localScale.x<0)
		rollX=-1;
		else
		rollX=1;
		
		rollTime=Random.Range (0.4f,0.65f);
		
		rolling=true;
		
		yield return new WaitForSeconds(rollTime);
		
		rolling=false;
		
		thisAnim.Stop ("Roll");
	}
	
	
	
	
	/// <summary>
	/// Same roll as Roll but moves the object to layer 14 for its duration and back to layer 9, the
	/// layer OnSpawned and AllowAtk also restore.
	/// </summary>
	public  virtual  IEnumerator DodgeRoll (){
		
		gameObject.layer=14;
		
		if (thisAnimTrans.localScale.x<0)
		rollX=-1;
		else
		rollX=1;
		
		rollTime=Random.Range (0.4f,0.65f);
		
		rolling=true;
		
		yield return new WaitForSeconds(rollTime);
		
		rolling=false;
		
		thisAnim.Stop ("Roll");
		
		gameObject.layer=9;
		
	}
	
	
	
	
	
	
	
	
	// --------------------------------  Update is called once per frame ---------------------------------------------------
	
	public virtual void  Update (){
	
	//音效
		if (hp>0 && !fall && !fallDead){
			// Idle calls only while alive and upright; integer Random.Range(5,8) gives 5, 6 or 7
			// seconds until the next 50% chance.
			sfxTime+=Time.deltaTime;
			if (sfxTime>=sfxTimeInterval){
				sfxTime=0;
				var sfxControl=Random.value;
				if (sfxControl>=0.5f){
						sfxCall=AudioController.Play("WildCall");
				}
				sfxTimeInterval=Random.Range (5,8);
			}
		}
	
	//HPBar
		if (hpBar_enable)
		HpBarCtrl();
	
	//閃避
		if (canDodge)
		ProcessDodge();
	
	//火燒
		if (burn){
			burnTime+=Time.deltaTime;
			fireTime+=Time.deltaTime;
			smokeTime+=Time.deltaTime;
			burnHurtTime+=Time.deltaTime;
			// Burn damage ticks once a second and only at skill13Lv 3 or more; it never takes hp
			// below 5 by itself, e.g. burnPower 8 with hp 6 subtracts 1 and leaves 5, and hp at 5
			// or less takes nothing.
			if (burnHurtTime>=1){
				if (gameLogic.skill13Lv>2){
					burnHurtTime=0;
					if (hp>gameLogic.burnPower)
					ProcessHpAdd(gameLogic.burnPower);
					else if (hp>5 && hp<=gameLogic.burnPower)
					ProcessHpAdd(hp-5);
				}
			}
			// Burn ends after burnDur seconds and restores the normal tint.
			if (burnTime>=burnDur){
				burn=false;
				burnTime=0;
				modifyColor.ColorRecover();
			}
			// Drops a short-lived flame sprite every 0.15 to 0.2 s, mirrored at random and
			// jittered around the body, returned to the pool after 0.466 s.
			if (fireTime>=fireInterval){
				smallFireInstance=PoolManager.Pools["PublicPool"].Spawn (smallFirePrefab, thisTransform.position+new Vector3(Random.Range (-0.05f,0.05f),Random.Range (-0.04f,0.04f),0), Quaternion.Euler (0,0,0));
				if (smallFireInstance!=null){
					var fireRandomNum=Random.Range (0 , 2);
					if (fireRandomNum==0){
						var newScaleR = 1;
						smallFireInstance.localScale=new Vector3(newScaleR,smallFireInstance.localScale.y,smallFireInstance.localScale.z);
					}
					else{
						var newScaleL = -1;
						smallFireInstance.localScale=new Vector3(newScaleL,smallFireInstance.localScale.y,smallFireInstance.localScale.z);	
					}
					PoolManager.Pools["PublicPool"].Despawn (smallFireInstance,0.466f);	
					smallFireInstance=null;
				}
				fireInterval=Random.Range (0.15f,0.2f);
				fireTime=0;
			}
			// Smoke puffs every 0.06 to 0.08 s, shrunk to 50 to 80% of the prefab scale and
			// mirrored half the time.
			if (smokeTime>=smokeInterval){
				smokeInstance=PoolManager.Pools["PublicPool"].Spawn (smokePrefab, thisTransform.position+new Vector3(Random.Range (-0.02f,0.02f),0.05f,0.1f), Quaternion.Euler (35,0,0));
				if (smokeInstance!=null){
					var smokeScale=smokeInstance.localScale.x;
					var newSmokeScale=smokeScale*Random.Range (0.5f,0.8f);
					smokeInstance.localScale=new Vector3(newSmokeScale,newSmokeScale,newSmokeScale);
					var smokeFireRandomNum=Random.Range (0 , 2);
					if (smokeFireRandomNum==0){
						var newSmokeScaleX = -smokeInstance.localScale.x;
						smokeInstance.localScale=new Vector3(newSmokeScaleX,smokeInstance.localScale.y,smokeInstance.localScale.z);
					}
					smokeInstance=null;
				}
				smokeInterval=Random.Range (0.06f,0.08f);
				smokeTime=0;				
			}
		}
		// Shock aftermath: smoke only, no damage ticks, and it hides the electric overlay when
		// burnDur runs out.
		if (burn02){
			burnTime+=Time.deltaTime;
			smokeTime+=Time.deltaTime;
			if (burnTime>=burnDur){
				electricRender.enabled=false;
				burn02=false;
				burnTime=0;
				modifyColor.ColorRecover();
			}
			if (smokeTime>=smokeInterval){
				smokeInstance=PoolManager.Pools["PublicPool"].Spawn (smokePrefab, thisTransform.position+new Vector3(Random.Range (-0.02f,0.02f),0.05f,0.1f), Quaternion.Euler (35,0,0));
				if (smokeInstance!=null){
					var smokeScale=smokeInstance.localScale.x;
					var newSmokeScale=smokeScale*Random.Range (0.5f,0.8f);
					smokeInstance.localScale=new Vector3(newSmokeScale,newSmokeScale,newSmokeScale);
					var smokeFireRandomNum=Random.Range (0 , 2);
					if (smokeFireRandomNum==0){
						var newSmokeScaleX = -smokeInstance.localScale.x;
						smokeInstance.localScale=new Vector3(newSmokeScaleX,smokeInstance.localScale.y,smokeInstance.localScale.z);
					}
					smokeInstance=null;
				}
				smokeInterval=Random.Range (0.06f,0.08f);
				smokeTime=0;				
			}		
		}
	
	//雷擊
		if (electric){
			if (firstElectric){
				modifyColor.ColorRecover();
				// StopCoroutine with a string only stops coroutines started with StartCoroutine
				// and the same string, which is why these routines are always started by name in
				// this class.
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
				firstElectric=false;
			}
			fall=false;
			fallAlive=false;
			fallDead=false;
			verticalSpeed=0;
			thisAnim.Play ("Electric");
			electricTime+=Time.deltaTime;
			if (electricTime>=0.2f){
				electricTime=0;
				electric=false;
				if (hp>0)
				StartCoroutine("FallThrow");
				else
				StartCoroutine("FallThrowDead");
				thisAnim.Play ("Fall",PlayMode.StopAll);
				firstElectric=true;
				Burn02(2.5f);
			}
		}
	
	//滾動
		if (fallAlive==false && fallDead==false && rolling){
			thisTransform.Translate (new Vector3(rollX,verticalSpeed,0)*Time.deltaTime*0.7f);
			thisAnim.Play ("Roll");
		}
	 
	//更換目標
		if (shareAttr!=null){
			if (shareAttr.hp<=0)
			selectPlayer=true;
		}
		if (gameLogic.friendCount<=0)
		selectPlayer=true;
		
		if (selectPlayer){
			targetTrans=GameObject.FindWithTag ("Player").GetComponent (typeof(Transform)) as Transform;
			shareAttr=targetTrans.gameObject.GetComponent (typeof(ShareAttr)) as ShareAttr;
			selectPlayer=false;
		}
		
		// Picks a random slot 0 to 4 of gameLogic.friends; an empty slot leaves selectFriend set
		// so another slot is tried next frame.
		if (selectFriend && gameLogic.friendCount>0){
			var temp=Random.Range (0,5);	
			if (gameLogic.friends[temp]!=null){
				targetTrans=gameLogic.friends[temp].gameObject.GetComponent(typeof(Transform)) as Transform;
				shareAttr=targetTrans.gameObject.GetComponent (typeof(ShareAttr)) as ShareAttr;
				selectFriend=false;
			}
		}
	
	//吐舌rayCast
		if (canThrowHit){
			if (thisAnimTrans.localScale.x>0){
				hits = Physics.SphereCastAll(thisTransform.position,0.04f,Vector3.left,0.02f,throwHitMask.value);
				Debug.DrawLine(thisTransform.position,thisTransform.position+new Vector3(-0.1f,0,0),Color.green,1);
				for (var i = 0;i < hits.Length; i++){
					hit = hits[i];
					hit.collider.SendMessage ("ProcessHpThrowHit" ,1,SendMessageOptions.DontRequireReceiver);
				}
			}
			else{
				hits = Physics.SphereCastAll(thisTransform.position,0.04f,Vector3.right,0.02f,throwHitMask.value);
				Debug.DrawLine(thisTransform.position,thisTransform.position+new Vector3(0.1f,0,0),Color.green,1);
				for (var i = 0;i < hits.Length; i++){
					hit = hits[i];
					hit.collider.SendMessage ("ProcessHpThrowHit" ,1,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	
	//碰撞槽
		if (fallAlive || fallDead){
			if (!isGround)
			jumped=true;
			if (gameObject.layer==9)
			gameObject.layer=22;
		}
	
	//查看動畫
		if (thisAnim.IsPlaying ("Roll") || 
		    thisAnim.IsPlaying ("Defense") || thisAnim.IsPlaying ("DefenseR")||
		    thisAnim.IsPlaying ("Attack01r") || thisAnim.IsPlaying ("Attack01")||thisAnim.IsPlaying ("Hurt01")||
		    thisAnim.IsPlaying ("Hurt02")||thisAnim.IsPlaying ("Hurt03") ||thisAnim.IsPlaying ("Electric") ||
		    thisAnim.IsPlaying ("Freeze01") || thisAnim.IsPlaying ("Freeze02")||
		    
		    thisAnim.IsPlaying ("HurtR") || thisAnim.IsPlaying ("HurtRR") ||
		    thisAnim.IsPlaying ("FallDown") || thisAnim.IsPlaying ("FallDownDead") ||
		    thisAnim.IsPlaying ("Fall01") || thisAnim.IsPlaying ("Fall02")||
		    thisAnim.IsPlaying ("throwR") || thisAnim.IsPlaying ("throw")||thisAnim.IsPlaying ("laugh")){
			isAttack=true;
		}
		else{
			isAttack=false;
		}
		
		if (!fallAlive && !fallDead && !fall)
		AnimMove();
	
		// Fall and FallDead have no yield before their movement step, so starting them each frame
		// runs them at once as a per-frame step; only their landing branch waits.
		if (fallAlive){
			StartCoroutine(Fall());
		}
			
		if (fallDead){
			StartCoroutine(FallDead());
		}
		if (fallAlive || fallDead){
			testTime+=Time.deltaTime;
		}
		
		// Snaps to the floor within 0.01 of groundHeight, e.g. y 0.205 with the floor at 0.198
		// counts as grounded and is set to 0.198 with verticalSpeed zeroed.
		if (thisTransform.position.y<=groundHeight+0.01f){
			isGround=true;
			verticalSpeed=0;
			thisTransform.position=new Vector3(thisTransform.position.x,groundHeight,thisTransform.position.z);
		}
		
		if (thisTransform.position.y>groundHeight+0.01f){
			isGround=false;
		}
	}
	
	
	
	
	
	
	
	// ------------------------------ LateUpdate is called once per frame -------------------------------------
	
	public virtual void  LateUpdate (){
	
	//Gravity
		if (!isGround && useGrav)
		verticalSpeed -= gravity * Time.deltaTime;
		
	
	//動作切換
		if (!fall){
			// ProcessAnimation reads movement before ProcessAI rewrites it, so the animation
			// follows the previous frame's movement.
			FlipCharacter();
			ProcessAnimation();
			if (ai && hp>0 && shareAttr!=null)
			ProcessAI();
		}
	
	//跳躍運算
		if (isGround){
			verticalSpeed=0;
			// A counted landing takes one bounce off and sets the next launch speed from the new
			// count; e.g. a grounded knock-down with fallCount 5 launches at 1.7 to 1.9, then 1.4
			// to 1.5, 1.3 to 1.4, 1.1 to 1.2 and 1.0 to 1.1, and the landing at zero ends the fall
			// in Fall or FallDead.
			if (jumped && fallCounting){
				AudioController.Play ("fall");
				fallCount-=1;
				jumped=false;
				SecondJumpSpeed();
				FallAnim();
				var randomNum=Random.Range(0 , 2);
				if (randomNum==0)
				parFall.Play();
				fallCounting=false;	
			}
			
			// jump is raised by Fall/FallDead while bounces remain; since it is applied after the
			// landing block, the launch uses the speed SecondJumpSpeed just chose.
			if (jump){
				verticalSpeed=jumpSpeed;
				jump=false;
			}
		}
		
		// Air hits launch with the fixed jumpSpeed2 rather than the rolled jumpSpeed, whether or
		// not the body is grounded.
		if (jumpAir){
			verticalSpeed=jumpSpeed2;
			jumpAir=false;
		}
	
	//邊界
		if (thisTransform.position.x<=boundryLeft.position.x || thisTransform.position.x>=boundryRight.position.x)
		ReBound();
	}
	
	
	
	
	
	/// <summary>
	/// Considers a dodge only when the timer has passed dodgeTimeInterval, the enemy is not busy,
	/// fallen or frozen, and the target is within 0.3 in x and 0.03 in z.
	/// </summary>
	public virtual void  ProcessDodge (){
	
		dodgeRollTime+=Time.deltaTime;
		
		if (dodgeRollTime>dodgeTimeInterval && !isAttack && !fall && !thisAnim.IsPlaying ("Freeze01") && !thisAnim.IsPlaying ("Freeze02") &&Mathf.Abs(thisTransform.position.x-targetTrans.position.x)<=0.3f && Mathf.Abs(thisTransform.position.z-targetTrans.position.z)<0.03f){
		//方向判定
			if (!(playerCtrl.thisAnimTrans.localScale.x>0 && thisAnimTrans.localScale.x<0) && !(playerCtrl.thisAnimTrans.localScale.x<0 && thisAnimTrans.localScale.x>0))
			return;
			
		//閃避動作
			if (playerCtrl.attacking){
				
				// The timer restarts whether or not the roll fires, so a failed roll waits a full
				// interval before the next try.
				var dodgeRate=Random.value;
				if (dodgeRate<this.dodgeRate){
					StartCoroutine(DodgeRoll());
					dodgeRollTime=0;
				}
				else{
					dodgeRollTime=0;
				}
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Every armed boundary contact cancels siege steering; during a knock-down it also reverses
	/// fallX once, e.g. 0.25 becomes -0.25, and disarms so staying past the edge does not flip it
	/// back on the next frame.
	/// </summary>
	public virtual void  ReBound (){
		if (reBound){
			siegeLeft01=false;
			siegeLeft02=false;
			siegeRight01=false;
			siegeRight02=false;
			if (fallAlive || fallDead){
			var tempSpeedx=fallX;
				fallX=-tempSpeedx;
				reBound=false;
			}
		}
	}
		

	
	/// <summary>
	/// Backs away from the target: the direction is this position minus the target's, with a depth
	/// offset zPos of -1, 0 or 1 rerolled every 0.3 to 1 s.
	/// </summary>
	public virtual void  Jink (){
		
		zPosTime+=Time.deltaTime;
		moveTime+=Time.deltaTime;
		
		if (zPosTime>=zPosInterval){
			zPos=Random.Range (-1,2);
			zPosTime=0;
			zPosInterval=Random.Range (0.3f,1);
		}
		
		// Every 0.5 to 1 s there is a 1 in 10 chance (0 out of 0 to 9) to stand still; moveTime
		// and moveInterval are shared with Wander.
		if (moveTime>=moveInterval){
			var canMoveControl=Random.Range (0 , 10);
			moveTime=0;
			moveInterval=Random.Range (0.5f,1);
				if (canMoveControl==0)
				canMove=false;
				else
				canMove=true;
		}
		
		if (canMove)
		movement = thisTransform.TransformDirection(thisTransform.position.x-targetTrans.position.x, 0, thisTransform.position.z-targetTrans.position.z+zPos);
		
		else if (!canMove)
		movement = thisTransform.TransformDirection(0,0,0);
		
		// The direction is normalized before verticalSpeed is added, so only x and z are scaled by
		// moveSpeed; e.g. offset (0.1, 0, 1) normalizes to about (0.0995, 0, 0.995), mostly a
		// depth sidestep.
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
	}
	
	
	/// <summary>
	/// Heads toward SiegeLogic's left01 point at moveSpeed; arrival is judged on x only, within
	/// 0.01, after which it stands and clears its flag. The three methods below work the same way,
	/// the right-hand ones testing x from the other side.
	/// </summary>
	public virtual void  SiegeLeft01 (){
		
		movement = thisTransform.TransformDirection(sL.left01.x-thisTransform.position.x, 0, sL.left01.z-thisTransform.position.z);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
		
		if (thisTransform.position.x<=sL.left01.x+0.01f){
		canMove=false;
		siegeLeft01=false;
		}
	}
	
	public virtual void  SiegeLeft02 (){
		
		movement = thisTransform.TransformDirection(sL.left02.x-thisTransform.position.x, 0, sL.left02.z-thisTransform.position.z);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
		
		if (thisTransform.position.x<=sL.left02.x+0.01f){
		canMove=false;
		siegeLeft02=false;
		}
	}
	
	public virtual void  SiegeRight01 (){
		
		movement = thisTransform.TransformDirection(sL.right01.x-thisTransform.position.x, 0, sL.right01.z-thisTransform.position.z);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
		
		if (thisTransform.position.x>=sL.right01.x-0.01f){
		canMove=false;
		siegeRight01=false;
		}
	}
	
	public virtual void  SiegeRight02 (){
		
		movement = thisTransform.TransformDirection(sL.right02.x-thisTransform.position.x, 0, sL.right02.z-thisTransform.position.z);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
		
		if (thisTransform.position.x>=sL.right02.x-0.01f){
		canMove=false;
		siegeRight02=false;
		}
	}
		

	
	/// <summary>
	/// Every 1.5 s (1 s the first time) draws a new direction from posArray, e.g. indices 0 and 3
	/// give (-1, 0, 1), normalized to about (-0.707, 0, 0.707).
	/// </summary>
	public virtual void  Wander (){
		
		moveTime+=Time.deltaTime;
		posTime+=Time.deltaTime;
			
		if (posTime>=posInterval){
			wanderX=Random.Range (0 , 4);
			wanderZ=Random.Range (0 , 4);
			posTime=0;
			posInterval=1.5f;
		}
		
		// Every 2 s there is a 50/50 chance to stand still; this sets moveInterval to 2, which
		// Jink shortens again when it runs.
		if (moveTime>=moveInterval){
			var canMoveControl=Random.Range (0 , 2);
			moveTime=0;
			moveInterval=2;
			if (canMoveControl==0)
			canMove=false;
			else
			canMove=true;
		}

		if (canMove){
			movement = thisTransform.TransformDirection(posArray[wanderX], 0, posArray[wanderZ]);
		}
		
		if (!canMove)
		movement = thisTransform.TransformDirection(0,0,0);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
	}
	


	/// <summary>
	/// Chases the target at the run gait, with the same rerolled depth offset as Jink so approaches
	/// come in at an angle.
	/// </summary>
	public virtual void  Follow (){
		
		canMove=true;
		runOrMove=true;
		
		zPosTime+=Time.deltaTime;
		if (zPosTime>=zPosInterval){
			zPos=Random.Range (-1,2);
			zPosTime=0;
			zPosInterval=Random.Range (0.3f,1);
		}
		
		if (canMove){

			movement = thisTransform.TransformDirection(targetTrans.position.x-thisTransform.position.x, 0, targetTrans.position.z-thisTransform.position.z+zPos);
		}
		
		else if (!canMove)
		movement = thisTransform.TransformDirection(0,0,0);
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);
	}
	
	
	
	/// <summary>
	/// Moves toward a spot 0.22 units beside the target on this enemy's side, e.g. at x 1.0 with
	/// the target at 0.5 the x offset is -0.5+0.22 = -0.28, aiming at x 0.72; the aim is only
	/// updated while the target's shareAttr reports it grounded.
	/// </summary>
	public virtual void  FollowAttack (){
		
		state="Attack";

		if (Vector3.Distance(thisTransform.position,targetTrans.position)>0){
			if (thisTransform.position.x>targetTrans.position.x && shareAttr.isGround)
			movement = thisTransform.TransformDirection(targetTrans.position.x-thisTransform.position.x+0.22f, 0, targetTrans.position.z-thisTransform.position.z);
			else if (thisTransform.position.x<targetTrans.position.x && shareAttr.isGround)
			movement = thisTransform.TransformDirection(targetTrans.position.x-thisTransform.position.x-0.22f, 0, targetTrans.position.z-thisTransform.position.z);
		}
		
		// Within 0.23 in x and 0.02 in z, a target on layer 10 or 31 is attacked; any other layer
		// makes the enemy stop and wait beside it.
		if (thisTransform.position.x>targetTrans.position.x){
			if ((Mathf.Abs(thisTransform.position.x-targetTrans.position.x)<=0.23f) && (Mathf.Abs(thisTransform.position.z-targetTrans.position.z)<0.02f)){
					if(targetTrans.gameObject.layer==10 || targetTrans.gameObject.layer==31)
						AttackTest();
					else{
						movement.x=0;
						movement.z=0;
					}
			}
		}
		
		else if (thisTransform.position.x<targetTrans.position.x){
			if ((Mathf.Abs(thisTransform.position.x-targetTrans.position.x)<=0.23f) && (Mathf.Abs(thisTransform.position.z-targetTrans.position.z)<0.02f)){
					if(targetTrans.gameObject.layer==10 || targetTrans.gameObject.layer==31)
						AttackTest();
					else{
						movement.x=0;
						movement.z=0;
					}
			}
		}
		
		
		movement.Normalize();
		movement.y=movement.y+verticalSpeed;
		movement.x=movement.x*moveSpeed;
		movement.z=movement.z*moveSpeed;
		movement *= Time.deltaTime;
		
		if (!isAttack)
		thisTransform.Translate (movement);

	}
	
	
	
	/// <summary>
	/// Two timers drive aggression: atkTime runs only for the attacker (atkStart) while not busy
	/// and turns on atkMode; atkTime2 runs for the others and turns on nearMode; reaching either
	/// also rerolls atkRandom.
	/// </summary>
	public virtual void  ProcessAI (){
		
		if (!atkMode && !isAttack && atkStart)
		atkTime+=Time.deltaTime;
		if (!nearMode && !atkStart)
		atkTime2+=Time.deltaTime;
		
		if (atkTime>=atkTimeInterval){
	   		atkMode=true;
	    	atkTime=0;
	    	atkRandom=Random.Range (0 , 2);
	   	}
	   	
	   	if (atkTime2>=atkTimeInterval2){
	   		if (!atkStart)
	   		nearMode=true;
	    	atkTime2=0;
	    	atkRandom=Random.Range (0 , 2);
	   	}
		
		if (!atkMode || !siegeLeft01 || !siegeLeft02 || !siegeRight01 || !siegeRight02){
			// State is chosen by distance bands; the Jink/Wander/Follow step only runs below when
			// atkMode is off and no siege flag is set.
			if (Vector3.Distance(thisTransform.position,targetTrans.position)<limitRange){  
	    		state=state_Jink;
	   		}
			else if (Vector3.Distance(thisTransform.position,targetTrans.position)>dodgeRange && Vector3.Distance(thisTransform.position,targetTrans.position)<followStopRange){  
	    		state=state_Wander;
	   		}
			else if (Vector3.Distance(thisTransform.position,targetTrans.position)>followRange){
	   			state=state_Follow;
	   		}
	   	}
	 
	   	
	   	// nearMode enemies within dodgeRange close in and attack without needing atkMode, unless a
	   	// siege move is in progress.
	   	if (Vector3.Distance(thisTransform.position,targetTrans.position)<dodgeRange && nearMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02){
	   		FollowAttack();
	   	}
		
		
		if (!atkMode && !siegeLeft01 && !siegeLeft02 && !siegeRight01 && !siegeRight02){
			if (state==state_Jink)
				Jink();
			else if (state==state_Wander)
				Wander();
			else if (state==state_Follow)
				Follow();
		}
		
		// atkMode overrides siege steering and closes in on the target.
		if (atkMode){
			siegeLeft01=false;
			siegeLeft02=false;
			siegeRight01=false;
			siegeRight02=false;
			if (atkRandom==0)
			FollowAttack();
			
			if (atkRandom==1)
			FollowAttack();
		}
		
        // Siege steering runs only outside the "Attack" state; more than one flag can be set, in
        // which case each method moves the body this frame.
        if (state != "Attack"){	
        	if (siegeLeft01){
				SiegeLeft01();
        	}
        	
        	if (siegeLeft02){
				SiegeLeft02();
        	}
        	
        	if (siegeRight01){
				SiegeRight01();
        	}
        	
        	if (siegeRight02){
				SiegeRight02();
        	}
        }
    }
	
	
	
	public virtual void  ProcessAnimation (){
		
		// Outside atkMode the gait is rerolled 50/50; integer Random.Range(2,3) can only return 2,
		// so the reroll comes every 2 s.
		if (!atkMode){
			moveSwitchTime+=Time.deltaTime;
			if (moveSwitchTime>=switchInterval){
				var canSwitchControl=Random.Range (0 , 2);
				moveSwitchTime=0;
				switchInterval=Random.Range (2,3);
				if (canSwitchControl==0)
				runOrMove=true;
				else
				runOrMove=false;
			}
		}
		
		
		// Attacking or sieging always uses the run gait.
		if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02)
		runOrMove=true;
		
		if (movement.x!=0 ||  movement.z!=0){
			if (runOrMove){
				thisAnim.CrossFade ("Run" ,0.2f);
				moveSpeed=0.204f;
			}
			else if (!runOrMove){
				thisAnim.CrossFade ("Move" ,0.2f);
				moveSpeed=0.078f;
			}
		}
		
		else if (movement.x==0 && movement.z==0)
		thisAnim.CrossFade ("Idle", 0.2f);
		
		// The cycle plays forward at 1.2 when movement.x has the same sign as the facing and at
		// -1.2 when opposite, so backing away plays the walk in reverse; zero movement.x leaves
		// the last speed.
		if (thisAnimTrans.localScale.x>0){
			if (movement.x>0){
				thisAnim["Run"].speed=1.2f;
				thisAnim["Move"].speed=1.2f;
			}
			else if (movement.x<0){
				thisAnim["Run"].speed=-1.2f;
				thisAnim["Move"].speed=-1.2f;
			}
		}
		
		if (thisAnimTrans.localScale.x<0){
			if (movement.x>0){
				thisAnim["Run"].speed=-1.2f;
				thisAnim["Move"].speed=-1.2f;
			}
			else if (movement.x<0){
				thisAnim["Run"].speed=1.2f;
				thisAnim["Move"].speed=1.2f;
			}
		}
	}
	
	
	
	/// <summary>
	/// Turns to face the target unless busy; equal x positions leave the facing as it is.
	/// </summary>
	public virtual void  FlipCharacter (){
		if (!isAttack){
			if (thisTransform.position.x<targetTrans.position.x){	
				if (thisAnimTrans.localScale.x<0){
					thisAnimTrans.localScale=new Vector3(flipScale,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
					return;
				}
			}
			if (thisTransform.position.x>targetTrans.position.x){	
				if (thisAnimTrans.localScale.x>0){
					thisAnimTrans.localScale=new Vector3(-flipScale,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// While busy on the ground, the x scale of the MoveCtrl bone acts as root motion, moving the
	/// body 0.7 times that value per second in the facing-dependent direction; in the air only
	/// vertical speed moves it.
	/// </summary>
	public virtual void  AnimMove (){
		
		if (isGround && isAttack){
			if (thisAnimTrans.localScale.x>0)
			animMove.x=-moveCtrl.localScale.x*0.7f;
			else
			animMove.x=moveCtrl.localScale.x*0.7f;
			
			animMove.y=verticalSpeed;
			
			thisTransform.Translate (animMove*Time.deltaTime);
		}
		
		if (!isGround && isAttack){
			animMove.x=0;
			animMove.y=verticalSpeed;
			animMove.z=0;
			
			thisTransform.Translate (animMove*Time.deltaTime);
		}
	}
	
	
	
	
	/// <summary>
	/// Clears atkMode and nearMode so both attack timers start over, plays the windup, waits its
	/// real length, then plays the strike and hits everything on hitMask in a 0.09-radius sphere
	/// cast 0.4 units from 0.15 behind the body toward the facing side.
	/// </summary>
	public virtual  IEnumerator Attack01 (){
		
		atkMode=false;
		nearMode=false;
		
		thisAnim.Play ("Attack01r" ,PlayMode.StopAll);
		AudioController.Play ("WildAttackR");
		
		yield return new WaitForSeconds(thisAnim["Attack01r"].length/atkAnimSpeed);
		
		AudioController.Play ("WildAttack");
		
		thisAnim.Play ("Attack01" ,PlayMode.StopAll);
		
		
		if (thisAnimTrans.localScale.x>0){
			hits =Physics.SphereCastAll(thisTransform.position+new Vector3(-0.15f,0.1f,0), 0.09f, Vector3.right, 0.4f,hitMask.value);
		
			for(var i=0;i<hits.Length;i++) {
				hit=hits[i];
				// Layer 10 hits get ProcessHpL or ProcessHpR by facing; layer 24 hits are turned
				// to face the enemy and get ProcessHp, and the first cast result on that layer
				// also gets SoundFX02, sent without DontRequireReceiver so it needs a receiver.
				if (hit.collider.gameObject.layer==10){
					hit.collider.SendMessage ("ProcessHpL" ,atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("StageAtk" ,1 ,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer==24){
				    if (i==0)
				    hit.collider.SendMessage ("SoundFX02");
					hit.collider.SendMessage ("FlipL" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("ProcessHp" ,atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("StageAtk" ,1 ,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else{
			hits =Physics.SphereCastAll(thisTransform.position+new Vector3(0.15f,0.1f,0), 0.09f, Vector3.left, 0.4f,hitMask.value);
			for(var i=0;i<hits.Length;i++) {
				hit=hits[i];
				if (hit.collider.gameObject.layer==10){
					hit.collider.SendMessage ("ProcessHpR" ,atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("StageAtk" ,1 ,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer==24){
					if (i==0)
				    hit.collider.SendMessage ("SoundFX02");
					hit.collider.SendMessage ("FlipR" ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("ProcessHp" ,atk ,SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage ("StageAtk" ,1 ,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// Returning to "Wander" lets siege steering resume in ProcessAI.
		state="Wander";
	}
	
	
	
	/// <summary>
	/// Starts Attack01 by name so hits, freezes and shocks can cancel it with
	/// StopCoroutine("Attack01").
	/// </summary>
	public virtual void  AttackTest (){
		
		if (!isAttack){
			var atkRate=Random.Range (0 , 3);
			
			if (atkRate==0)
			StartCoroutine("Attack01");
			
			else if (atkRate==1)
			StartCoroutine("Attack01");
			
			else if (atkRate==2)
			StartCoroutine("Attack01");
		}
	}
	
	
	
	/// <summary>
	/// Forces facing left or right, and sets isAttack so FlipCharacter leaves the facing alone
	/// until the next Update recomputes it.
	/// </summary>
	public virtual void  FlipL (){
		isAttack=true;
		thisAnimTrans.localScale=new Vector3(-flipScale,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
	}
	
	public virtual void  FlipR (){
		isAttack=true;
		thisAnimTrans.localScale=new Vector3(flipScale,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
	}
	
	
	
	/// <summary>
	/// Standing hit reaction: a particle burst, the current attack cancelled, any hurt clip
	/// restarted with one of three picked at random (integer Random.Range(1,4) gives 1 to 3), and
	/// HurtR queued at speed 150 to snap back.
	/// </summary>
	public virtual void  ApplyDamage (float damage){
		par.emissionRate=30;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		StopCoroutine("Attack01");
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		
		var hurtRandomStart=Random.Range (1,4);
		
		if (hurtRandomStart==1)
		thisAnim.Play ("Hurt01");
			
		else if (hurtRandomStart==2)
		thisAnim.Play ("Hurt02");
			
		else if (hurtRandomStart==3)
		thisAnim.Play ("Hurt03");
		
		thisAnim.PlayQueued ("HurtR").speed=150;
	}
	
	
	
	/// <summary>
	/// Knock-down setup shared, with small changes, by the coroutines below: AI off, fallAlive and
	/// fall on, a bounce count of 5/3/4 from the ground or 2/3/2 in the air, the first launch
	/// speed, and fallX pointing away from the target (positive when at or right of it).
	/// </summary>
	public virtual  IEnumerator ApplyDamageFall (float damage){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;
		fallSpeedx=Random.Range (0.15f , 0.3f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeed();
		
		// An airborne hit launches at jumpSpeed2 at once through jumpAir; a grounded one waits for
		// Fall to raise jump on the next frame.
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.position.x>=targetTrans.position.x) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		// After 1.5 s the object moves to layer 14 unless this coroutine was stopped by a newer
		// hit first.
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Knock-down for a throw: faster knock-back (0.3 to 0.4), the higher throw launch speeds, and
	/// direction from the enemy's own facing sign instead of the target's position.
	/// </summary>
	public virtual  IEnumerator ThrowOut (){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;
		fallSpeedx=Random.Range (0.3f , 0.4f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeedThrow();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.localScale.x>=0) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Thrown-body knock-down with the fastest knock-back (0.5 to 0.6) and a plain damage number.
	/// </summary>
	public virtual  IEnumerator ApplyDamageFallThrow (float damage){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;
		fallSpeedx=Random.Range (0.5f , 0.6f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeedThrow();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.localScale.x>=0) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		DamageTextThrow((int)damage);
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Knock-down after being struck by a thrown body: 2 or 3 bounces from the ground as well, and
	/// fallX set against the facing sign.
	/// </summary>
	public virtual  IEnumerator ApplyDamageFallThrowHit (int damage){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;
		fallSpeedx=Random.Range (0.2f , 0.3f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeedThrow();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.localScale.x>0) 
		fallX=-fallSpeedx;
		else 
		fallX=fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Knock-down that ends a shock; it shows no particle burst and launches with the regular
	/// speeds.
	/// </summary>
	public virtual  IEnumerator FallThrow (){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;
		fallSpeedx=Random.Range (0.2f , 0.3f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeed();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.position.x>=targetTrans.position.x) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Dead version of the shock knock-down: fallDead instead of fallAlive, two bounces when
	/// airborne, and a depth drift when behead is set.
	/// </summary>
	public virtual  IEnumerator FallThrowDead (){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		
		if (behead){
			fallSpeedx=Random.Range (0.3f,0.32f);
			fallSpeedz=Random.Range (-0.05f,0.05f);
		}
		
		else{
			fallSpeedx=Random.Range (0.15f , 0.3f);
			fallSpeedz=0;
		}
		
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=2;
			if (f==2)
			fallCount=2;
		}
			
		FirstJumpSpeed();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.position.x>=targetTrans.position.x) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Per-frame knock-down step: requests a bounce while count remains, holds the Fall clip and
	/// moves the body by fallX, verticalSpeed and fallSpeedz.
	/// </summary>
	public virtual  IEnumerator Fall (){
		if (isGround && fallCount>0)
		fallCounting=true;
		
		if (isGround && fallCount>0)
		jump=true;
		
		if (fallAnim)
		thisAnim.Play ("Fall" ,PlayMode.StopAll);
		if (!fallAnim)
		thisAnim.Play ("Fall" ,PlayMode.StopAll);
		
		// Landing with no bounces left ends the fall: the get-up clip plays, HurtRR is queued,
		// fallAlive clears so Update stops starting Fall, and AllowAtk handles the recovery; fall
		// stays set, so AI remains off until then.
		if (isGround && fallCount==0){
			AudioController.Play ("FallDown");
			thisAnim.Play ("FallDown" ,PlayMode.StopAll);
			thisAnim.PlayQueued ("HurtRR").speed=150;
			fallAlive=false;
			canThrowHit=false;
			StartCoroutine("AllowAtk");
			yield return new WaitForSeconds(0.1f);
		}
		
		fallMove.x=fallX;
		fallMove.y=verticalSpeed;
		fallMove.z=fallSpeedz;
		
		thisTransform.Translate (fallMove*Time.deltaTime);
	}
	
	
	
	/// <summary>
	/// Recovery after a knock-down: after 0.9 s a rollRate chance to roll, then 0.46 s more before
	/// AI and layer 9 return, 1.36 s in all; a new hit stops it by name so the recovery starts
	/// over.
	/// </summary>
	public virtual  IEnumerator AllowAtk (){
	
		yield return new WaitForSeconds(0.9f);
		
		var defRoll=Random.value;
		
		if (defRoll<rollRate)
		StartCoroutine(Roll());

		yield return new WaitForSeconds(0.46f);
		
		fall=false;
		ai=true;
		gameObject.layer=9;
	}
	
	
	
	/// <summary>
	/// Death knock-down: the object moves to layer 28 straight away, and the fall ends in FallDead
	/// rather than Fall.
	/// </summary>
	public virtual  IEnumerator ApplyDamageFallDead (float damage){
		
		gameObject.layer=28;
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		
		if (behead){
			fallSpeedx=Random.Range (0.3f,0.32f);
			fallSpeedz=Random.Range (-0.05f,0.05f);
		}
		
		else{
			fallSpeedx=Random.Range (0.15f , 0.3f);
			fallSpeedz=0;
		}
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=2;
			if (f==2)
			fallCount=2;
		}
		
		FirstJumpSpeed();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.position.x>=targetTrans.position.x) 
		fallX=fallSpeedx;
		else 
		fallX=-fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Dead version of the thrown-body knock-down, with the same fast knock-back and damage number.
	/// </summary>
	public virtual  IEnumerator ApplyDamageFallDeadThrow (float damage){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		fallSpeedx=Random.Range (0.5f , 0.6f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=5;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=4;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=2;
			if (f==2)
			fallCount=2;
		}
		
		FirstJumpSpeedThrow();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.localScale.x>0) 
		fallX=-fallSpeedx;
		else 
		fallX=fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		DamageTextThrow((int)damage);
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Dead version of the thrown-body-strike knock-down.
	/// </summary>
	public virtual  IEnumerator ApplyDamageFallDeadThrowHit (float damage){
		
		fallCount=0;
		testTime=0;
		ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		fallSpeedx=Random.Range (0.2f , 0.3f);
		
		f=Random.Range (0,3);
		
		if (isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
		
		if (!isGround){
			if (f==0)
			fallCount=2;
			if (f==1)
			fallCount=3;
			if (f==2)
			fallCount=2;
		}
		
		FirstJumpSpeedThrow();
		
		if (!isGround)
		jumpAir=true;
		
		fallAnim=true;
		
		if (thisAnimTrans.localScale.x>0) 
		fallX=-fallSpeedx;
		else 
		fallX=fallSpeedx;
		
		if (thisAnim.IsPlaying ("Hurt01"))
		thisAnim.Stop ("Hurt01");
		else if (thisAnim.IsPlaying ("Hurt02"))
		thisAnim.Stop ("Hurt02");
		else if (thisAnim.IsPlaying ("Hurt03"))
		thisAnim.Stop ("Hurt03");
		if (thisAnim.IsPlaying ("HurtR"))
		thisAnim.Stop ("HurtR");
		
		par.emissionRate=40;
		par.startSize=Random.Range (0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.layer=14;
	}
	
	
	
	/// <summary>
	/// Per-frame death fall: the same bounce steps as Fall, and the final landing plays
	/// FallDownDead, clears fallDead and starts Twink after 0.15 s, which removes the body.
	/// </summary>
	public virtual  IEnumerator FallDead (){
		if (isGround && fallCount>0)
		fallCounting=true;
		
		if (isGround && fallCount>0)
		jump=true;
		
		if (fallAnim)
		thisAnim.Play ("Fall" ,PlayMode.StopAll);
		if (!fallAnim)
		thisAnim.Play ("Fall" ,PlayMode.StopAll);
		
		if (isGround && fallCount==0){
			AudioController.Play ("FallDown");
			thisAnim.Play ("FallDownDead" ,PlayMode.StopAll);
			gameObject.layer=14;
			fallDead=false;
			canThrowHit=false;
			yield return new WaitForSeconds(0.15f);
			StartCoroutine(Twink());
		}
		
		fallMove.x=fallX;
		fallMove.y=verticalSpeed;
		fallMove.z=fallSpeedz;
		
		thisTransform.Translate (fallMove*Time.deltaTime);
	}
	
	
	
	/// <summary>
	/// Maps the starting bounce count to the first launch speed; every count the knock-downs choose
	/// (2 to 5) is covered.
	/// </summary>
	public virtual void  FirstJumpSpeed (){
		if (fallCount==5)
		jumpSpeed=Random.Range (1.7f,1.9f);
		if (fallCount==4)
		jumpSpeed=Random.Range (1.6f,1.7f);
		if (fallCount==3)
		jumpSpeed=Random.Range (1.5f,1.6f);
		if (fallCount==2)
		jumpSpeed=Random.Range (1.5f,1.6f);
	}
	
	/// <summary>
	/// Launch speeds for later bounces, read after the count has dropped; higher counts bounce
	/// higher, and at 0 nothing is set because no jump follows.
	/// </summary>
	public virtual void  SecondJumpSpeed (){
		if (fallCount==5)
		jumpSpeed=Random.Range (1.5f,1.6f);
		if (fallCount==4)
		jumpSpeed=Random.Range (1.4f,1.5f);
		if (fallCount==3)
		jumpSpeed=Random.Range (1.3f,1.4f);
		if (fallCount==2)
		jumpSpeed=Random.Range (1.1f,1.2f);
		if (fallCount==1)
		jumpSpeed=Random.Range (1f,1.1f);
	}
	
	/// <summary>
	/// Throw versions of the launch tables, higher at counts 4 and 5 so thrown bodies fly further.
	/// </summary>
	public virtual void  FirstJumpSpeedThrow (){
		if (fallCount==5)
		jumpSpeed=Random.Range (2f,2.2f);
		if (fallCount==4)
		jumpSpeed=Random.Range (1.9f,2f);
		if (fallCount==3)
		jumpSpeed=Random.Range (1.5f,1.6f);
		if (fallCount==2)
		jumpSpeed=Random.Range (1.5f,1.6f);
	}
	
	public virtual void  SecondJumpSpeedThrow (){
		if (fallCount==5)
		jumpSpeed=Random.Range (1.9f,2f);
		if (fallCount==4)
		jumpSpeed=Random.Range (1.7f,1.8f);
		if (fallCount==3)
		jumpSpeed=Random.Range (1.6f,1.7f);
		if (fallCount==2)
		jumpSpeed=Random.Range (1.1f,1.2f);
		if (fallCount==1)
		jumpSpeed=Random.Range (1f,1.1f);
	}
	
	
	
	/// <summary>
	/// Sets fallAnim from which fall clip is playing; Fall and FallDead play "Fall" either way.
	/// </summary>
	public virtual void  FallAnim (){
		if (thisAnim.IsPlaying ("Fall01"))
		fallAnim=false;
		if (thisAnim.IsPlaying ("Fall02"))
		fallAnim=true;
	}
	
	
	
	
	/// <summary>
	/// One-time death effects, guarded by firstDead so later hits on the body repeat none of them:
	/// frees the enemys slot, despawns the locator, shakes the camera, hands off the attack role,
	/// credits the kill to the player and plays the death sound.
	/// </summary>
	public virtual void  FirstDeadDo (){
	
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator" ,SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		if (atkStart)
		gl.SendMessage ("Select" ,SendMessageOptions.DontRequireReceiver);
		playerCtrl.EnemyKill();
		AudioController.Play ("WildDead");
		firstDead=false;
	}
	
	/// <summary>
	/// Same as FirstDeadDo without the player kill credit or death sound; the throw, burn, freeze
	/// and shock death paths use this one.
	/// </summary>
	public virtual void  FirstDeadDoNoBehead (){
	
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator" ,SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		if (atkStart)
		gl.SendMessage ("Select" ,SendMessageOptions.DontRequireReceiver);
		firstDead=false;
	}
	
	
	
	/// <summary>
	/// Standard hit: breaks any freeze, restarts GameLogic's HitIncrease, then rolls a critical
	/// against criRate; a critical doubles and truncates, e.g. 7 becomes 14.
	/// </summary>
	public virtual void  ProcessHp (int damage){
	
		FreezeBreak();
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease" ,1);
		
		cri=Random.value;
		
		if (cri<gameLogic.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		
		else{
			dmg=damage;
			this.DamageText (dmg);
		}
		
		// Subtraction stops once hp is not positive, e.g. hp 5 hit for 14 ends at -9 and later
		// hits leave it there.
		if (hp>0)
		hp-=dmg;
		
		if (hp>0){
			
				// A grounded, upright enemy only staggers; an airborne or fallen one has every
				// knock-down stopped by name and is relaunched, which lets hits keep a body
				// bouncing.
				if (isGround && !fall){
					StopCoroutine("ApplyDamage");
					StartCoroutine("ApplyDamage" ,damage);
				}
				
				if (!isGround || fall){
				StopCoroutine("AllowAtk");	
					StopCoroutine("ApplyDamageFall");
					StopCoroutine("ApplyDamageFallThrow");
					StopCoroutine("ApplyDamageFallThrowHit");
					StopCoroutine("ApplyDamageFallDead");
					StopCoroutine("ApplyDamageFallDeadThrow");
					StopCoroutine("ApplyDamageFallDeadThrowHit");
					StopCoroutine("FallThrow");
					StopCoroutine("FallThrowDead");
					StartCoroutine("ApplyDamageFall" ,damage);
				}
		}
		
		// The death branch runs on every hit while hp is not positive, restarting the death fall
		// each time; firstDead keeps the death effects to once.
		if (hp<=0){
			if (firstDead)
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
			
			StartCoroutine("ApplyDamageFallDead" ,damage);
		}
		
		SoundFX();
	}
	
	
	
	/// <summary>
	/// Launching hit: the same steps as ProcessHp, but the live branch always starts a knock-down,
	/// grounded or not.
	/// </summary>
	public virtual void  ProcessHpAir (int damage){
		
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease" ,1);
		
		FreezeBreak();
		
		cri=Random.value;
		
		if (cri<gameLogic.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		
		else{
			dmg=damage;
			this.DamageText (dmg);
		}
			
		if (hp>0)
		hp-=dmg;
		
		if (hp>0){
			
				StopCoroutine("AllowAtk");	
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFall" ,damage);
		}
		
		if (hp<=0){
			if (firstDead)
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
			
			StartCoroutine("ApplyDamageFallDead" ,damage);
		}
		
		SoundFX();
	}
	
	
	/// <summary>
	/// Hit from a thrown body: no freeze break, combo counter or hit sounds, and the ThrowHit
	/// knock-downs instead.
	/// </summary>
	public virtual void  ProcessHpThrowHit (int damage){
		cri=Random.value;
		
		if (cri<gameLogic.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		
		else{
			dmg=damage;
			this.DamageText (dmg);
		}
		
		if (hp>0)
		hp-=dmg;
		
		if (hp>0){
			
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallThrowHit" ,damage);

		}
		
		if (hp<=0){
			if (firstDead)
			FirstDeadDoNoBehead();
			
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			
			StartCoroutine("ApplyDamageFallDeadThrowHit" ,damage);
		}
	}
	
	
	/// <summary>
	/// Hit on a fallen enemy; it behaves like ProcessHpAir.
	/// </summary>
	public virtual void  ProcessHpFall (int damage){
		
		FreezeBreak();
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease" ,1);
		
		cri=Random.value;
		
		if (cri<gameLogic.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		
		else{
			dmg=damage;
			this.DamageText (dmg);
		}
		
		if (hp>0)
		hp-=dmg;
		
		if (hp>0){
			StopCoroutine("AllowAtk");
			
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFall" ,damage);
		}
		
		if (hp<=0){
			if (firstDead)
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
			
			StartCoroutine("ApplyDamageFallDead" ,damage);
		}
		
		SoundFX();
	}
	
	
	/// <summary>
	/// Final step of ThrowBody: only AllowAtk is stopped before the throw knock-down starts, and
	/// canThrowHit turns the flying body into a weapon until it lands.
	/// </summary>
	public virtual void  ProcessHpFallThrow (int damage){
		cri=Random.value;
		
		if (cri<gameLogic.criRate){
			dmg=(int)(damage*criBuffer);
			DamageTextCri(dmg);
		}
		
		else{
			dmg=damage;
			this.DamageText (dmg);
		}
		
		if (hp>0)
		hp-=dmg;
		
		if (hp>0){
				
			StopCoroutine("AllowAtk");	
			StartCoroutine("ApplyDamageFallThrow" ,damage);
		}
		
		if (hp<=0){
			if (firstDead)
			FirstDeadDoNoBehead();
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallDeadThrow" ,damage);
		}
		
			canThrowHit=true;
	}
	
	
	/// <summary>
	/// Coin stealing per hit: with skill09Lv above 0 and attempts left, a stealRate chance drops
	/// one coin below level 3, or two or three (50/50) from level 3; each success uses one attempt.
	/// </summary>
	public virtual void  Steal (){
		if (gameLogic.skill09Lv>0 && stealNum>0){
			var stealControl=Random.value;
			if (stealControl<gameLogic.stealRate){
				if (gameLogic.skill09Lv<3){
					coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
				}
				else{
				var upgradeStealControl=Random.value;
					if (upgradeStealControl<0.5f){
						coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
						coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
					}
					else{
						coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
						coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
						coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
					}
				}
				stealNum-=1;
			}
		}
		
		// Outfit 7 allows two extra coin steals per life (stealNumOutfit starts at 2), 80% one
		// coin, else two.
		if (gameLogic.outfit==7 && stealNumOutfit>0){
			var stealOutfit=Random.value;
			if (stealOutfit<gameLogic.stealRateOutfit){
				var upgradeStealControl=Random.value;
				if (upgradeStealControl<0.8f){
					coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
				}
				else{
					coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
					coinInstance=PoolManager.Pools["PublicPool"].Spawn (coinPrefab, thisTransform.position+new Vector3(0,Random.Range (0f,0.15f),0), Quaternion.Euler (0,0,0));
				}
				coinInstance=null;
				stealNumOutfit-=1;
			}
		}
		
		// Outfit 1 needs stealNumOutfit above 1, so at most one food drop per life, at half of
		// stealRateOutfit.
		if (gameLogic.outfit==1 && stealNumOutfit>1){
			var stealOutfit=Random.value;
			if (stealOutfit<gameLogic.stealRateOutfit*0.5f){
				foodInstance=PoolManager.Pools["PublicPool"].Spawn (foodPrefab, thisTransform.position+new Vector3(0,0,0), Quaternion.Euler (0,0,0));
				foodInstance.SendMessage ("Outfit" ,SendMessageOptions.DontRequireReceiver); 
				foodInstance=null;
				stealNumOutfit-=1;
			}
		}
	}
	
	
	
	/// <summary>
	/// Plain hit feedback: a number above the body that despawns after 0.7 s, two flash sprites, a
	/// 40% blood splash, a steal roll, the HP bar shown and its trailing bar paused, a 20% chance
	/// to give up the attacker role, and siege steering cancelled.
	/// </summary>
	public virtual void  DamageText (int damage){
		
		reBound=true;

		damageInstance=PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position+thisAnimTrans.rotation*new Vector3(0,0.2f,-0.01f), thisAnimTrans.rotation);
		
		if (damageInstance!=null){
			gameObject.SendMessage("CoolFlash" ,SendMessageOptions.DontRequireReceiver);
			
			textMesh=damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text=damage.ToString();
			textMesh.Commit ();
			PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);
		}
		
		flashInstance=PoolManager.Pools["PublicPool"].Spawn (flashPrefab, thisTransform.position+new Vector3(0,0.1f,0), Quaternion.Euler (0,0,0));
		flashInstanceNew=PoolManager.Pools["PublicPool"].Spawn (flashPrefabNew, thisTransform.position+new Vector3(0,0.1f,0), Quaternion.Euler (0,0,0));
		
		if (flashInstance!=null)
		PoolManager.Pools["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		if (flashInstanceNew!=null)
		PoolManager.Pools["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		
		flashInstance=null;
		flashInstanceNew=null;		
		
		DamageBlood ();
		
		Steal();

		if (hpBar_enable){
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
		
		if (atkStart){
			var changeOtherRate=Random.value;
			if (changeOtherRate>0.8f){
				gl.SendMessage ("Select" ,SendMessageOptions.DontRequireReceiver);
				atkStart=false;
			}
		}
		
		siegeLeft01=false;
        siegeLeft02=false;
        siegeRight01=false;
        siegeRight02=false;
	}
	
	
	
	/// <summary>
	/// Critical feedback: like DamageText plus a camera shake, a "Cri" message to the number, which
	/// sits higher and nearer and stays 2.2 s, and a bloodier splash.
	/// </summary>
	public virtual void  DamageTextCri (int damage){
		
		reBound=true;
		
		cameraCtrl.Shake04();

		damageInstance=PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position+thisAnimTrans.rotation*new Vector3(0,Random.Range (0.13f , 0.2f),-0.2f), thisAnimTrans.rotation);
		
		if (damageInstance!=null){
			damageInstance.gameObject.SendMessage("Cri" ,SendMessageOptions.DontRequireReceiver);
			
			gameObject.SendMessage ("CoolFlash" ,SendMessageOptions.DontRequireReceiver);
			textMesh=damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text=damage.ToString();
			textMesh.Commit ();
			PoolManager.Pools["PublicPool"].Despawn (damageInstance, 2.2f);
		}
		
		flashInstance=PoolManager.Pools["PublicPool"].Spawn (flashPrefab, thisTransform.position+new Vector3(0,0.1f,0), Quaternion.Euler (0,0,0));
		flashInstanceNew=PoolManager.Pools["PublicPool"].Spawn (flashPrefabNew, thisTransform.position+new Vector3(0,0.1f,0), Quaternion.Euler (0,0,0));
		
		if (flashInstance!=null)
		PoolManager.Pools["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		if (flashInstanceNew!=null)
		PoolManager.Pools["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		
		flashInstance=null;
		flashInstanceNew=null;		
		
		DamageBloodCri ();
		
		Steal();

		if (hpBar_enable){
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
		
		if (atkStart){
			var changeOtherRate=Random.value;
			if (changeOtherRate>0.8f){
				gl.SendMessage ("Select" ,SendMessageOptions.DontRequireReceiver);
				atkStart=false;
			}
		}
		
		siegeLeft01=false;
        siegeLeft02=false;
        siegeRight01=false;
        siegeRight02=false;
	}
	
	
	
	public virtual void  DamageBlood (){
		var damageBlood=Random.value;
		if (damageBlood>0.6f)
		DamageBlood01 ();
	}
	
	/// <summary>
	/// Criticals always bleed: half the time one splash, otherwise three in a row.
	/// </summary>
	public virtual void  DamageBloodCri (){
		var damageBlood=Random.value;
		if (damageBlood>0.5f)
		DamageBlood01 ();
		else
		StartCoroutine(DamageBlood02 ());

	}
	
	
	
	public virtual void  DamageBlood01 (){
		// One splash at a random height and tilt, mirrored half the time, returned to the pool
		// after 0.4 s.
		bloodInstance=PoolManager.Pools["PublicPool"].Spawn (bloodPrefab, thisTransform.position+new Vector3(0,Random.Range (0.038f,0.12f),0.0167f), Quaternion.Euler (35,0,Random.Range (130 , -130)));
		if (bloodInstance!=null){
			var bloodRandomNum=Random.Range (1,3);
			
			if (bloodRandomNum==1)
			bloodInstance.localScale=new Vector3(0.58f,0.58f,0.58f);
			
			else
			bloodInstance.localScale=new Vector3(-0.58f,0.58f,0.58f);
			
			if (bloodInstance!=null)
			PoolManager.Pools["PublicPool"].Despawn (bloodInstance, 0.4f);
			
			bloodInstance=null;
		}
	}

    /// <summary>
    /// The loop runs for i = 0, 1 and 2, so three splashes 0.1 s apart.
    /// </summary>
    public virtual IEnumerator DamageBlood02 (){
       for (var i=0;i<=2;i++){
            DamageBlood01();
            yield return new WaitForSeconds(0.1f);
       }
   }

	
	/// <summary>
	/// Damage with no hit reaction, used by the burn tick: a 20% chance to bump the combo,
	/// HitTimeIncrease restarted every time, freeze ended, and a death fall only if hp drops to
	/// zero or below.
	/// </summary>
	public virtual void  ProcessHpAdd (int damage){
		var canHitInc=Random.value;
		if (canHitInc>0.8f){
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease" ,1);
		}
		
		gameLogic.StopCoroutine("HitTimeIncrease");
		gameLogic.StartCoroutine("HitTimeIncrease");
		FreezeBreak();
		if (thisAnim.IsPlaying ("Freeze01"))
		thisAnim.Stop ("Freeze01");
		if (thisAnim.IsPlaying ("Freeze02"))
		thisAnim.Stop ("Freeze02");
		
		DamageTextThrow (damage);
		
		if (hp>0)
		hp-=damage;

		if (hp<=0){

			if (firstDead)
			FirstDeadDoNoBehead();
			
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			
			StartCoroutine("ApplyDamageFallDead" ,damage);
		}
	}
	
	
	/// <summary>
	/// Damage to a frozen enemy: no reaction while alive, and the ice is only broken if it dies.
	/// </summary>
	public virtual void  ProcessHpFreeze (int damage){
		
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease" ,1);
		
		DamageTextThrow (damage);
		
		if (hp>0)
		hp-=damage;

		if (hp<=0){

			if (firstDead)
			FirstDeadDoNoBehead();
			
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
			
			StartCoroutine("ApplyDamageFallDead" ,damage);
		}
	}
	
	
	/// <summary>
	/// Shock damage only handles hp and first-death effects; the stun and knock-down come from the
	/// electric handling in Update, so a zero-hp enemy still falls from there.
	/// </summary>
	public virtual void  ProcessHpElectric (int damage){
		
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease" ,1);
		
		DamageTextThrow (damage);
		
		if (hp>0)
		hp-=damage;

		if (hp<=0){
			if (firstDead)
			FirstDeadDoNoBehead();
		}
	}
	
	/// <summary>
	/// Starts a 0.2 s shock with the electric overlay, then applies the damage.
	/// </summary>
	public virtual void  Electric (int damage){
		
		FreezeBreak();
		electric=true;
		electricRender.enabled=true;
		electricTime=0;
		ProcessHpElectric(damage);	
	}
	
	
	/// <summary>
	/// Minimal damage number for throws, burns and freezes: no flash, blood, steal or role
	/// hand-off, but it re-arms ReBound, shows the HP bar and cancels siege steering.
	/// </summary>
	public virtual void  DamageTextThrow (int damage){
		
		reBound=true;
		

		damageInstance=PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTransform.position+thisAnimTrans.rotation*new Vector3(0,0.22f,-0.01f), thisAnimTrans.rotation);
		
		if (damageInstance!=null){
			textMesh=damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text=damage.ToString();
			textMesh.Commit ();

			PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);
		}

		if (hpBar_enable){
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}


		siegeLeft01=false;
        siegeLeft02=false;
        siegeRight01=false;
        siegeRight02=false;
	}
	
	
	
	/// <summary>
	/// Loads stats for difficulty 1 to 15 from EnemyAttr; from level 2 the attack is integer
	/// Random.Range(P-1, P+1), i.e. P-1 or P, and both attack intervals fall between the base value
	/// and base+0.5 s; any other level leaves the stats unchanged.
	/// </summary>
	public virtual void  Difficulty (){
		if (gameLogic.difficulty==1){
			atk=EnemyAttr.enemy_Power_Lv1;
			hp=EnemyAttr.enemy_Hp_Lv1;
			maxHp=EnemyAttr.enemy_Hp_Lv1;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
		}
		if (gameLogic.difficulty==2){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv2-1, EnemyAttr.enemy_Power_Lv2+1);
			hp=EnemyAttr.enemy_Hp_Lv2;
			maxHp=EnemyAttr.enemy_Hp_Lv2;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
		}
		if (gameLogic.difficulty==3){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv3-1, EnemyAttr.enemy_Power_Lv3+1);
			hp=EnemyAttr.enemy_Hp_Lv3;
			maxHp=EnemyAttr.enemy_Hp_Lv3;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
		}
		if (gameLogic.difficulty==4){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv4-1, EnemyAttr.enemy_Power_Lv4+1);
			hp=EnemyAttr.enemy_Hp_Lv4;
			maxHp=EnemyAttr.enemy_Hp_Lv4;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
		}
		if (gameLogic.difficulty==5){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv5-1, EnemyAttr.enemy_Power_Lv5+1);
			hp=EnemyAttr.enemy_Hp_Lv5;
			maxHp=EnemyAttr.enemy_Hp_Lv5;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
		}
		if (gameLogic.difficulty==6){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv6-1, EnemyAttr.enemy_Power_Lv6+1);
			hp=EnemyAttr.enemy_Hp_Lv6;
			maxHp=EnemyAttr.enemy_Hp_Lv6;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
		}
		if (gameLogic.difficulty==7){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv7-1, EnemyAttr.enemy_Power_Lv7+1);
			hp=EnemyAttr.enemy_Hp_Lv7;
			maxHp=EnemyAttr.enemy_Hp_Lv7;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
		}
		if (gameLogic.difficulty==8){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv8-1, EnemyAttr.enemy_Power_Lv8+1);
			hp=EnemyAttr.enemy_Hp_Lv8;
			maxHp=EnemyAttr.enemy_Hp_Lv8;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
		}
		if (gameLogic.difficulty==9){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv9-1, EnemyAttr.enemy_Power_Lv9+1);
			hp=EnemyAttr.enemy_Hp_Lv9;
			maxHp=EnemyAttr.enemy_Hp_Lv9;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
		}
		if (gameLogic.difficulty==10){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv10-1, EnemyAttr.enemy_Power_Lv10+1);
			hp=EnemyAttr.enemy_Hp_Lv10;
			maxHp=EnemyAttr.enemy_Hp_Lv10;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
		}
		if (gameLogic.difficulty==11){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv11-1, EnemyAttr.enemy_Power_Lv11+1);
			hp=EnemyAttr.enemy_Hp_Lv11;
			maxHp=EnemyAttr.enemy_Hp_Lv11;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
		}
		if (gameLogic.difficulty==12){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv12-1, EnemyAttr.enemy_Power_Lv12+1);
			hp=EnemyAttr.enemy_Hp_Lv12;
			maxHp=EnemyAttr.enemy_Hp_Lv12;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
		}
		if (gameLogic.difficulty==13){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv13-1, EnemyAttr.enemy_Power_Lv13+1);
			hp=EnemyAttr.enemy_Hp_Lv13;
			maxHp=EnemyAttr.enemy_Hp_Lv13;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
		}
		if (gameLogic.difficulty==14){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv14-1, EnemyAttr.enemy_Power_Lv14+1);
			hp=EnemyAttr.enemy_Hp_Lv14;
			maxHp=EnemyAttr.enemy_Hp_Lv14;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
		}
		if (gameLogic.difficulty==15){
			atk=Random.Range (EnemyAttr.enemy_Power_Lv15-1, EnemyAttr.enemy_Power_Lv15+1);
			hp=EnemyAttr.enemy_Hp_Lv15;
			maxHp=EnemyAttr.enemy_Hp_Lv15;
			atkTimeInterval=Random.Range (EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
			atkTimeInterval2=Random.Range (EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
		}
	}
	
	
	
	
	public virtual void  HpBarCtrl (){
		
		if (hp!=oldHp){
			// Front bar is the hp fraction, e.g. 30 of 40 gives 0.75; it is only recomputed when
			// hp changes.
			hpBar01.Value= hp*1.0f / maxHp*1.0f ;
			oldHp = hp;
		}
		
		// The back bar eases down to just below the front bar at rate 5.5 per second, paused while
		// canHp02 is off, which leaves a lagging strip showing recent damage.
		if (hpBar02.Value>hpBar01.Value && canHp02){hpBar02.Value = Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime*5.5f);}
		
		// Bar height grows or shrinks at 8 per second and is clamped to 0 to 0.873, so opening
		// fully takes about 0.11 s.
		if(showBar){
			if (hpBarTrans.localScale.y<0.873f){hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,hpBarTrans.localScale.y+Time.deltaTime*8,hpBarTrans.localScale.z);}
			if (hpBarTrans.localScale.y>0.873f){hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,0.873f,hpBarTrans.localScale.z);}
		}
		
		if(!showBar){
			if (hpBarTrans.localScale.y>0){hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,hpBarTrans.localScale.y-Time.deltaTime*8,hpBarTrans.localScale.z);}
			if (hpBarTrans.localScale.y<0){hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,0,hpBarTrans.localScale.z);}
		}
		
	}
	
	
	
	/// <summary>
	/// Restarted on each hit, so the back bar only drains 0.35 s after the last hit.
	/// </summary>
	public virtual  IEnumerator YieldHp (){
		canHp02=false;
		yield return new WaitForSeconds(0.35f);
		canHp02=true;
	}
	
	
	/// <summary>
	/// Restarted on each hit, so the bar stays open until 2.5 s after the last one.
	/// </summary>
	public virtual  IEnumerator ShowHpBar (){
		showBar=true;
		yield return new WaitForSeconds(2.5f);
		showBar=false;
	}
	
	
	/// <summary>
	/// Pool spawn hook that resets everything a previous life may have changed; Difficulty must run
	/// here because it sets hp and maxHp, which the bar and AI read.
	/// </summary>
	public virtual void  OnSpawned (){
		
		stealNum=gameLogic.stealNum;
		stealNumOutfit=2;
		
		thisAnim.HideBone ("Head" ,false);
        thisAnim.HideBone ("Eye01",false);
        thisAnim.HideBone ("Eye02",false);
        
        electricRender.enabled=false;
		electric=false;
		electricTime=0;
		
		// Aims at the player on the next Update.
		selectPlayer=true;
		
		ArrayAdd();
		
		gameLogic.enemyCount+=1;
		gameLogic.totleCount+=1;
		
		Difficulty();
		
		if (hpBar_enable){
			hpBar02.Value=1;
			var showHpBarScale=0;
			hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,showHpBarScale,hpBarTrans.localScale.z);
			showBar=false;
		}
		
		else{
			var showHpBarScale=0;
			hpBarTrans.localScale=new Vector3(hpBarTrans.localScale.x,showHpBarScale,hpBarTrans.localScale.z);
		}

		ai=true;
		atkMode=false;
		fall=false;
		fallDead=false;
		// Ends every running coroutine, string-started or not, so knock-downs, freezes or Twink
		// left over from the last life cannot continue.
		StopAllCoroutines();
		
		firstDead=true;
		behead=false;
		
		burn=false;
		burn02=false;
		burnTime=0;
		modifyColor.ColorRecover();
		
		gameObject.layer=9;
	}
	
	
	/// <summary>
	/// Takes the first empty slot of the five-entry enemys array; with all five taken the enemy is
	/// not registered.
	/// </summary>
	public virtual void  ArrayAdd (){
		if (gameLogic.enemys[0]==null)
		gameLogic.enemys[0]=gameObject;
		
		else if (gameLogic.enemys[1]==null)
		gameLogic.enemys[1]=gameObject;
		
		else if (gameLogic.enemys[2]==null)
		gameLogic.enemys[2]=gameObject;
		
		else if (gameLogic.enemys[3]==null)
		gameLogic.enemys[3]=gameObject;

		else if (gameLogic.enemys[4]==null)
		gameLogic.enemys[4]=gameObject;
	}
	
	
	/// <summary>
	/// Clears the first slot that holds this enemy; FirstDeadDo and SelectTarget call it.
	/// </summary>
	public virtual void  ArrayRemove (){
		if (gameLogic.enemys[0]==gameObject)
		gameLogic.enemys[0]=null;
		
		else if (gameLogic.enemys[1]==gameObject)
		gameLogic.enemys[1]=null;
		
		else if (gameLogic.enemys[2]==gameObject)
		gameLogic.enemys[2]=null;
		
		else if (gameLogic.enemys[3]==gameObject)
		gameLogic.enemys[3]=null;

		else if (gameLogic.enemys[4]==gameObject)
		gameLogic.enemys[4]=null;
	}
	
	
	
	public virtual void  AtkStart (){
		atkStart=true;
	}
	
	/// <summary>
	/// Pool despawn hook: lowers the live count, reports a kill and drops the attacker role.
	/// </summary>
	public virtual void  OnDespawned (){
		
		gameLogic.enemyCount-=1;
		gameLogic.KillCountAdd();
		
		atkStart=false;
	}

	public virtual void  SelectPlayer (){
		selectPlayer=true;
	}


	public virtual void  SelectFriend (){
		selectFriend=true;
	}

	/// <summary>
	/// Retargets to the given transform; an attacker also leaves the enemys array and asks
	/// GameLogic to pick again.
	/// </summary>
	public virtual void  SelectTarget (Transform target){
		
		targetTrans=target;
		shareAttr=target.gameObject.GetComponent(typeof(ShareAttr)) as ShareAttr;
		if (atkStart){
			ArrayRemove();
			gl.SendMessage ("Select" ,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Held and thrown: with gravity off the body is set 0.08 above and 0.01 beside the thrower on
	/// the side set by the thrower's facing, waits 0.19 s, flips facing, then ProcessHpFallThrow
	/// launches it; the fixed 0.000992 scale replaces flipScale here.
	/// </summary>
	public virtual  IEnumerator ThrowBody (int damege){
		
		StopCoroutine("Attack01");
		thisAnim.Play ("Fall");
		useGrav=false;
		
		if (shareAttr.thisAnimTrans.localScale.x<0){
			
			thisTransform.position=targetTrans.position+new Vector3(-0.01f,0.08f,0);
			
			var animScaleR = -0.000992f*1;
			thisAnimTrans.localScale=new Vector3(animScaleR,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			
			yield return new WaitForSeconds(0.19f);
			
			useGrav=true;
			var animScaleL = 0.000992f*1;
			thisAnimTrans.localScale=new Vector3(animScaleL,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			
			ProcessHpFallThrow(damege);
		}
		
		else{
		
			thisTransform.position=targetTrans.position+new Vector3(0.01f,0.08f,0);
			
			var animScaleL = 0.000992f*1;
			thisAnimTrans.localScale=new Vector3(animScaleL,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			
			yield return new WaitForSeconds(0.19f);
			
			useGrav=true;
			var animScaleR = -0.000992f*1;
			
			thisAnimTrans.localScale=new Vector3(animScaleR,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			
			ProcessHpFallThrow(damege);
		}
	}
	
	
	
	
	/// <summary>
	/// Death blink: the renderer toggles with gaps shrinking from 0.11 s to 0.03 s, about 0.89 s in
	/// all, and ends visible.
	/// </summary>
	public virtual  IEnumerator Twink (){
		
		animRender.enabled=false;
		yield return new WaitForSeconds(0.11f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.093f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.08f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.07f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.06f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.04f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled=true;
		yield return new WaitForSeconds(0.03f);
		
		// Returns the body to the "Enemy" pool, which fires OnDespawned, removes the shadow and
		// leaves a smoke puff; the drop is food 1 time in 6 (integer 0 to 5) and a jewel
		// otherwise.
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		deadSmokeInstance=PoolManager.Pools["PublicPool"].Spawn (deadSmokePrefab, thisTransform.position+new Vector3(0,0,-0.02f), Quaternion.Euler (0,0,0));
		PoolManager.Pools["PublicPool"].Despawn (deadSmokeInstance, 1);
		var randomDropItem=Random.Range (0,6);
		if (randomDropItem==0)
		foodInstance=PoolManager.Pools["PublicPool"].Spawn (foodPrefab, thisTransform.position+new Vector3(0,0,0), Quaternion.Euler (0,0,0));
		
		else
		bijouInstance=PoolManager.Pools["PublicPool"].Spawn (bijouPrefab, thisTransform.position+new Vector3(0,0,0), Quaternion.Euler (0,0,0));
	}
	
	
	
	/// <summary>
	/// Freeze: opens the 0.25 s FirstFreeze window, puts out burns, cancels the attack, plays one
	/// of two freeze clips and spawns ice; after 6 s the clips stop and the ice shatters unless
	/// FreezeBreak did it first.
	/// </summary>
	public virtual  IEnumerator Freeze (){
		
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");
		
		burn=false;
		burn02=false;
		modifyColor.ColorRecover();
		
		StopCoroutine("Attack01");
		
		var freezeControl=Random.Range (1,3);
		if (freezeControl==1)
			thisAnim.Play ("Freeze01");
		else
			thisAnim.Play ("Freeze02");
		
		iceFreezeInstance=PoolManager.Pools["PublicPool"].Spawn (iceFreezePrefab, thisTransform.position+new Vector3(0,0,-0.02f), Quaternion.Euler (0,0,0));
		
		AudioController.Play ("IceFreeze");
		
		yield return new WaitForSeconds(6);
		
		thisAnim.Stop ("Freeze01");
		thisAnim.Stop ("Freeze02");
		
		if (iceFreezeInstance!=null){
		iceFreezeInstance.SendMessage ("Break" ,SendMessageOptions.DontRequireReceiver);
		AudioController.Play ("FreezeBreak");
		iceFreezeInstance=null;
		}
	}
	
	
	public virtual IEnumerator FirstFreeze (){
		firstFreeze=true;
		yield return new WaitForSeconds(0.25f);
		firstFreeze=false;
	}
	
	
	/// <summary>
	/// Stops a running Freeze and shatters its ice; the freeze clips themselves are stopped by the
	/// callers that need it.
	/// </summary>
	public virtual void  FreezeBreak (){
		
		StopCoroutine("Freeze");
		
		if (iceFreezeInstance!=null){
		iceFreezeInstance.SendMessage ("Break" ,SendMessageOptions.DontRequireReceiver);
		AudioController.Play ("FreezeBreak");
		iceFreezeInstance=null;
		}
	}
	
	
	
	/// <summary>
	/// Ice hit: on a grounded, upright enemy a frozen target inside the first 0.25 s takes freeze
	/// damage, a later hit shatters it into an air knock-down, and an unfrozen one has a 10% chance
	/// of a knock-down and is frozen otherwise; airborne or fallen targets are always knocked down.
	/// </summary>
	public virtual void  IceHurt (int damage){
	StopCoroutine("Attack01");
	if (!fallAlive && !fallDead && !fall){
		if (thisAnim.IsPlaying ("Freeze01") || thisAnim.IsPlaying ("Freeze02")){
			if (firstFreeze){//is freeze
				StartCoroutine("ProcessHpFreeze" ,damage);
			}
			else{
				StopCoroutine("Freeze");
				thisAnim.Stop ("Freeze01");
				thisAnim.Stop ("Freeze02");
				
				if (iceFreezeInstance!=null){
				iceFreezeInstance.SendMessage ("Break" ,SendMessageOptions.DontRequireReceiver);
				AudioController.Play ("FreezeBreak");
				iceFreezeInstance=null;
				}
				
				StartCoroutine("ProcessHpAir" ,damage);
				FreezeBreak();
			}
		}
		else{
			FreezeBreak();
			var iceRand=Random.value;
			if (iceRand>0.9f){
				StartCoroutine("ProcessHpAir" ,damage);
			}
			else
				StartCoroutine("Freeze");
		}
	}
	else{//is in air
		FreezeBreak();
		StartCoroutine("ProcessHpAir" ,damage);
	}
	
	}
	
	
	/// <summary>
	/// Starts or restarts the damaging burn for dur seconds, replacing any shock aftermath and its
	/// overlay.
	/// </summary>
	public virtual void  Burn (float dur){
		
		electricRender.enabled=false;
		burn02=false;
		
		burnTime=0;
		burnDur=dur;
		burn=true;
		modifyColor.BurnColor();					//Burn Color
	}
	
	/// <summary>
	/// Starts the smoke-only aftermath for dur seconds with the electric overlay on, replacing any
	/// damaging burn.
	/// </summary>
	public virtual void  Burn02 (float dur){
		
		electricRender.enabled=true;
		
		burn=false;

		burnTime=0;
		burnDur=dur;
		burn02=true;
		modifyColor.BurnColor();
	}


	/// <summary>
	/// Spawns the "?" emote parented to the enemy on its facing side, scaled 1.3 and returned to
	/// the pool after 1 s.
	/// </summary>
	public virtual void  Query (){
		if (thisAnimTrans.localScale.x>0){
			var queryInstance=PoolManager.Pools["PublicPool"].Spawn (queryPrefab, thisTransform.position+new Vector3(0.07f,0.15f,0.07f), Quaternion.identity, thisTransform);
			queryInstance.localScale=new Vector3 (1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn (queryInstance, 1f, PoolManager.Pools["PublicPool"].group);
		}
		else if (thisAnimTrans.localScale.x<0){
			var queryInstance=PoolManager.Pools["PublicPool"].Spawn (queryPrefab, thisTransform.position+new Vector3(-0.07f,0.15f,0.07f), Quaternion.identity, thisTransform);
			queryInstance.localScale=new Vector3 (1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn (queryInstance, 1f, PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// Delays Query by a random 0.5 to 1 s.
	/// </summary>
	public virtual  IEnumerator Query02 (){
		var queryTime=Random.Range (0.5f,1f);
		yield return new WaitForSeconds(queryTime);
		Query();
	}


	/// <summary>
	/// 0.4 s after a dodge, shows a question or angry emote with even odds.
	/// </summary>
	public virtual  IEnumerator DodgeFace (){
		yield return new WaitForSeconds(0.4f);
		var rand=Random.value;
		if (rand<=0.5f)
			Query();
		else
			Angry();
	}

	/// <summary>
	/// Angry emote on the facing side, mirrored when facing left.
	/// </summary>
	public virtual void  Angry (){
		if (thisAnimTrans.localScale.x>0){
			var angryInstance=PoolManager.Pools["PublicPool"].Spawn (angryPrefab, thisTransform.position+new Vector3(-0.02f,0.15f,0.07f), Quaternion.identity, thisTransform);
			angryInstance.localScale=new Vector3 (1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn (angryInstance, 1f, PoolManager.Pools["PublicPool"].group);
		}
		else if (thisAnimTrans.localScale.x<0){
			var angryInstance=PoolManager.Pools["PublicPool"].Spawn (angryPrefab, thisTransform.position+new Vector3(0.02f,0.15f,0.07f), Quaternion.identity, thisTransform);
			angryInstance.localScale=new Vector3 (-1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn (angryInstance, 1f, PoolManager.Pools["PublicPool"].group);
		}
	}
	
	
	
	/// <summary>
	/// Lets other objects put the enemy on the floor at once instead of waiting for the Update
	/// ground check.
	/// </summary>
	public virtual void  IsGround (){
		thisTransform.position=new Vector3(thisTransform.position.x,groundHeight,thisTransform.position.z);
		isGround=true;
	}
	
	
	
	/// <summary>
	/// Hit sounds: cuts off any idle call, 50% hurt cry while hp is not negative, then a 15% heavy
	/// impact or a normal hit, plus the fresh-hit layer every time.
	/// </summary>
	public virtual void  SoundFX (){
		if (sfxCall!=null)
		sfxCall.Stop();
		
		var hurtCall=Random.value;
		if (hurtCall>0.5f){
			if (hp>=0)
			AudioController.Play ("WildHurt");
		}
		
		var sfxGruntRand=Random.value;
		if (sfxGruntRand>0.85f)
		AudioController.Play ("HitGround");
		
		else
		AudioController.Play ("Hit");
		
		AudioController.Play ("HitFresh");

	}
}
