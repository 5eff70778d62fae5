/*
 * Controls one pooled ranged enemy that walks on the x/z plane and jumps or gets knocked along y
 * under its own gravity. Update runs burn and shock effects, the dodge check, target choice,
 * thrown-body hit sweeps and per-frame fall steps, then snaps the body to groundHeight. LateUpdate
 * applies gravity, faces the target, picks the walk clip, runs ProcessAI, turns landings into
 * further bounces and checks the x limits. ProcessAI picks Jink, Wander or Follow from distance
 * bands, and once its attack timers fire FollowShoot closes to a fixed x offset and starts the
 * Attack01 coroutine, which sphere-casts the shot and messages what it hits. Damage arrives
 * through the ProcessHp* methods, which lower hp and start knockback coroutines that set the
 * shared fall flags; Fall and FallDead bounce the body fallCount times, then AllowAtk restores the
 * AI or Twink despawns the body.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

/// <summary>
/// Behaviour is keyed off shared boolean flags rather than one state value. fall, fallAlive and
/// fallDead mark knockback, isAttack mirrors whether a blocking clip is playing, atkMode and
/// nearMode trigger shooting, and the four siege flags hand movement to the siege approach methods.
/// </summary>
[System.Serializable]
public class ShooterEnemyCtrl : MonoBehaviour
{
	public bool cutThru;
	/// <summary>
	/// Chooses which attack timer ProcessAI advances: with atkStart set, atkTime builds toward
	/// atkMode; without it, atkTime2 builds toward nearMode. AtkStart sets it, about 20% of hits in
	/// DamageText clear it, and despawn clears it.
	/// </summary>
	public bool atkStart;
	/// <summary>
	/// Floor height for the body. Awake overwrites any inspector value, and Update snaps the
	/// transform up to it whenever y is at or below it.
	/// </summary>
	public float groundHeight;
	public float shadowRot;
	/// <summary>
	/// Current hit points. The damage paths subtract only while hp is still positive, so once it
	/// reaches zero or below, later hits leave it where it is.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp value pushed to hpBar01; HpBarCtrl refreshes the bar only when hp differs from it.
	/// </summary>
	public int oldHp;
	/// <summary>
	/// Sprite name looked up on the spawned head object in FirstDeadDo.
	/// </summary>
	public string headName;
	/// <summary>
	/// Passed to the spawned head object as its usePar flag.
	/// </summary>
	public bool headUseBloody;
	/// <summary>
	/// Layers swept by the sphere cast when Attack01 fires.
	/// </summary>
	public LayerMask hitMask;
	/// <summary>
	/// Layers swept each frame while canThrowHit is set, so a thrown body damages what it touches.
	/// </summary>
	public LayerMask throwHitMask;
	/// <summary>
	/// Overlay shown by Electric and Burn02, and hidden by Burn and at the end of Burn02.
	/// </summary>
	public Renderer electricRender;
	public GameObject parObj;
	public GameObject parObjFall;
	public GameObject targetObj;
	/// <summary>
	/// ShareAttr of the current target. Its hp and isGround drive retargeting and FollowAttack, and
	/// LateUpdate skips the AI while it is null.
	/// </summary>
	private ShareAttr shareAttr;
	public GameObject gl;
	public GameObject cameraObj;
	private CameraCtrl cameraCtrl;
	private CameraShake cameraShake;
	private ModifyColor modifyColor;
	public Renderer faceRenderer;
	public float moveSpeed;
	public float jumpSpeed;
	public float jumpSpeed2;
	/// <summary>
	/// Gravity switch. ThrowBody turns it off for the 0.19 s the body is held above the target.
	/// </summary>
	private bool useGrav;
	/// <summary>
	/// One-shot permission for ReBound. A boundary hit during a fall flips fallX and clears it, and
	/// each DamageText* call sets it again, so the body bounces off a boundary at most once per
	/// hit.
	/// </summary>
	public bool reBound;
	private Transform enemyHeadPrefab;
	private Transform enemyHeadInstance;
	/// <summary>
	/// Sideways knockback speed rolled by each knockback coroutine; fallX is this value with the
	/// sign that sets the direction.
	/// </summary>
	private float fallSpeedx;
	/// <summary>
	/// Depth drift during a fall. Only the dead launches with behead set give it a nonzero value;
	/// the other launches do not assign it.
	/// </summary>
	private float fallSpeedz;
	/// <summary>
	/// Signed sideways speed that Fall and FallDead apply every frame; ReBound negates it.
	/// </summary>
	private float fallX;
	public float gravity;
	/// <summary>
	/// True while y is at or below groundHeight; recomputed at the end of every Update, so
	/// LateUpdate sees this frame's value.
	/// </summary>
	public bool isGround;
	/// <summary>
	/// Set by the live knockback coroutines. While it is true, Update starts a Fall step every
	/// frame and AnimMove is skipped.
	/// </summary>
	public bool fallAlive;
	/// <summary>
	/// Blocks AI, facing, clip choice, dodging and new jumps during knockback, until AllowAtk or
	/// OnSpawned clears it.
	/// </summary>
	public bool fall;
	/// <summary>
	/// Dead counterpart of fallAlive: while it is true, Update starts a FallDead step every frame.
	/// </summary>
	public bool fallDead;
	/// <summary>
	/// Chooses Fall01 or Fall02 in the fall steps. FallAnim toggles it at each counted landing, so
	/// the pose alternates between bounces.
	/// </summary>
	public bool fallAnim;
	/// <summary>
	/// Marks that the body left the ground during a knockback, so the next grounded LateUpdate
	/// counts a landing.
	/// </summary>
	private bool jumped;
	/// <summary>
	/// Gates ProcessAI. Knockback clears it, and AllowAtk or OnSpawned sets it again.
	/// </summary>
	public bool ai;
	public float testTime;
	/// <summary>
	/// Bounces left in the current knockback. Each counted landing decrements it, and the fall step
	/// ends the knockback when it is zero on the ground.
	/// </summary>
	public int fallCount;
	/// <summary>
	/// Requests a launch at jumpSpeed in the next grounded LateUpdate.
	/// </summary>
	private bool jump;
	/// <summary>
	/// Requests a launch at jumpSpeed2 in the next LateUpdate, grounded or not; knockbacks taken in
	/// the air set it.
	/// </summary>
	private bool jumpAir;
	/// <summary>
	/// Set by a fall step that requests a bounce, so the landing that follows is counted once.
	/// </summary>
	private bool fallCounting;
	/// <summary>
	/// Vertical velocity shared by every movement path. Gravity lowers it in LateUpdate, and
	/// landings and shocks zero it.
	/// </summary>
	public float verticalSpeed;
	/// <summary>
	/// Distance bands for ProcessAI: closer than limitRange gives Jink, between dodgeRange and
	/// followStopRange gives Wander, beyond followRange gives Follow. dodgeRange also bounds
	/// nearMode shooting.
	/// </summary>
	public float limitRange;
	public float dodgeRange;
	public float followStopRange;
	public float followRange;
	public Transform targetTrans;
	private PlayerCtrl_Touch playerCtrl;
	/// <summary>
	/// Root transform moved by every movement path. The facing flip is applied to thisAnimTrans,
	/// not to this transform.
	/// </summary>
	public Transform thisTransform;
	/// <summary>
	/// Animated MoveCtrl bone; AnimMove reads its localScale.x as a displacement speed during
	/// blocking clips.
	/// </summary>
	public Transform moveCtrl;
	private GameLogic gameLogic;
	private Renderer thisRender;
	private SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	/// <summary>
	/// Last movement vector the AI wrote. ProcessAnimation reads it in the next LateUpdate to
	/// choose Run, Move or Idle.
	/// </summary>
	private Vector3 movement;
	private Vector3 animMove;
	private SiegeLogic sL;
	/// <summary>
	/// Rolled to 0 or 1 when an attack timer fires; ProcessAI sends both values to FollowShoot.
	/// </summary>
	private int atkRandom;
	private float zPosInterval;
	/// <summary>
	/// Timers and periods for Jink and Wander (depth re-roll, stand-still roll, wander direction)
	/// and for ProcessAnimation's run or walk switch.
	/// </summary>
	private float moveInterval;
	private float posInterval;
	private float switchInterval;
	/// <summary>
	/// Per-axis direction values Wander picks from by index wanderX and wanderZ.
	/// </summary>
	private UnityScript.Lang.Array posArray;
	private float atkTimeInterval;
	private float atkTimeInterval2;
	private bool firstDead;
	private bool behead;
	public bool atkMode;
	public bool siegeLeft01;
	public bool siegeLeft02;
	public bool siegeRight01;
	public bool siegeRight02;
	/// <summary>
	/// Names compared with state in ProcessAI's dispatch. FollowShoot, FollowAttack and Attack01
	/// also write the strings Throw, Attack and Wander into state.
	/// </summary>
	private string state_Jink;
	private string state_Wander;
	private string state_Follow;
	public string state;
	/// <summary>
	/// Cleared by the stand-still rolls and on arrival in the siege methods. Follow sets it again
	/// every call.
	/// </summary>
	public bool canMove;
	/// <summary>
	/// True selects the Run clip at moveSpeed 0.204; false selects Move at 0.078.
	/// </summary>
	private bool runOrMove;
	/// <summary>
	/// Recomputed each Update from the list of blocking clips. While true, the AI paths do not
	/// translate, FlipCharacter keeps the facing, and AnimMove applies clip displacement.
	/// </summary>
	private bool isAttack;
	public float atkTime;
	public float atkTime2;
	private float moveSwitchTime;
	private float moveTime;
	private float zPosTime;
	/// <summary>
	/// Depth offset of -1, 0 or 1 added to the Jink and Follow heading, so the enemy drifts in z
	/// while it closes or backs off.
	/// </summary>
	private float zPos;
	private float posTime;
	private int wanderX;
	private int wanderZ;
	/// <summary>
	/// While set, Update slides the body by rollX and plays Roll, unless a knockback is active.
	/// </summary>
	private bool rolling;
	private int rollX;
	/// <summary>
	/// Playback speed of Attack01r, used to turn the clip length into the wind-up wait in Attack01.
	/// </summary>
	private float atkAnimSpeed;
	private float jumpX;
	private float jumpZ;
	private AudioController publicAudio;
	/// <summary>
	/// Retarget requests handled in Update: selectPlayer switches to the Player-tagged object,
	/// selectFriend to a random GameLogic friend.
	/// </summary>
	private bool selectPlayer;
	private bool selectFriend;
	private float rollTime;
	/// <summary>
	/// Burn runs flames, smoke and damage ticks; burn02 runs smoke with the electric overlay. Burn
	/// and Burn02 each clear the other, and both share burnTime and burnDur.
	/// </summary>
	private bool burn;
	private bool burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	private float fireInterval;
	private float smokeTime;
	private float smokeInterval;
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private float burnHurtTime;
	private float dodgeRollTime;
	/// <summary>
	/// Dodge settings read by ProcessDodge: the minimum seconds between checks and the chance to
	/// roll when a check passes.
	/// </summary>
	public bool canDodge;
	public float dodgeTimeInterval;
	public float dodgeRate;
	/// <summary>
	/// X limits checked in LateUpdate; reaching or passing either one calls ReBound.
	/// </summary>
	private Transform boundryLeft;
	private Transform boundryRight;
	private int i;
	/// <summary>
	/// Set when atkTime2 fires without atkStart. It lets ProcessAI shoot through FollowShoot inside
	/// dodgeRange, and Attack01 clears it.
	/// </summary>
	public bool nearMode;
	private int a;
	/// <summary>
	/// Result buffer reused by the sphere casts in Update and Attack01.
	/// </summary>
	private RaycastHit[] hits;
	private RaycastHit hit;
	/// <summary>
	/// Shot damage sent with hit messages. OnSpawned rolls 5 to 9, and Difficulty then replaces and
	/// scales it.
	/// </summary>
	private int atk;
	private Transform shootTrailPrefab;
	private Transform shootTrailInstance;
	private Transform shootArrowPrefab;
	private Transform shootArrowInstance;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private ParticleSystem par;
	private ParticleSystem parFall;
	private bool startHurt;
	private int f;
	private Vector3 fallMove;
	private Transform piecePrefab;
	private Transform pieceInstance;
	public float defRate;
	/// <summary>
	/// Chance that AllowAtk starts a Roll while the enemy gets up.
	/// </summary>
	public float rollRate;
	/// <summary>
	/// Crit multiplier. With the default 2, a crit on 7 damage deals (int)(7 * 2) = 14.
	/// </summary>
	private float criBuffer;
	private float cri;
	private int dmg;
	/// <summary>
	/// Steal attempts left this life, copied from GameLogic on spawn.
	/// </summary>
	private int stealNum;
	private tk2dTextMesh textMesh;
	private Transform bloodPrefab;
	private Transform bloodInstance;
	/// <summary>
	/// firstElectric marks the first frame of a shock so its one-time setup runs once; electricTime
	/// counts the 0.2 s shock.
	/// </summary>
	private bool firstElectric;
	private bool electric;
	private float electricTime;
	/// <summary>
	/// Enables HpBarCtrl and the bar coroutines. hpBar01 shows current hp and hpBar02 trails behind
	/// it.
	/// </summary>
	public bool hpBar_enable;
	public Transform hpBarTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Visibility request for the bar; ShowHpBar holds it true until 2.5 s after the latest hit.
	/// </summary>
	private bool showBar;
	/// <summary>
	/// YieldHp clears it for 0.35 s after each hit, so the trailing bar waits before it catches up.
	/// </summary>
	private bool canHp02;
	/// <summary>
	/// Set by ProcessHpFallThrow and cleared at the landing that ends the knockback. While set,
	/// Update sweeps the body for ProcessHpThrowHit targets.
	/// </summary>
	private bool canThrowHit;
	private Renderer animRender;
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	private Transform coinPrefab;
	private Transform coinInstance;
	private Transform bijouPrefab;
	private Transform bijouInstance;
	private Transform foodPrefab;
	private Transform foodInstance;
	private SpawnShadow spawnShadow;
	private Transform iceFreezePrefab;
	private Transform iceFreezeInstance;
	/// <summary>
	/// True for 0.25 s after a freeze starts. IceHurt in that window deals freeze damage without
	/// shattering the ice.
	/// </summary>
	private bool firstFreeze;
	private Transform queryPrefab;
	private Transform angryPrefab;
	
	/// <summary>
	/// Defaults for fields that need a nonzero start. Unity applies serialized inspector values for
	/// the public fields after construction, so those may replace these.
	/// </summary>
	public ShooterEnemyCtrl ()
	{
		this.useGrav = true;
		this.reBound = true;
		this.ai = true;
		this.firstDead = true;
		// The three state names used by ProcessAI's string dispatch.
		this.state_Jink = "Jink";
		this.state_Wander = "Wander";
		this.state_Follow = "Follow";
		this.canMove = true;
		this.fireInterval = 0.3f;
		this.smokeInterval = 0.06f;
		this.criBuffer = 2;
		this.firstElectric = true;
		this.hpBar_enable = true;
		this.canHp02 = true;
	}
	
	/// <summary>
	/// Caches scene and child components. The tagged objects PublicAudio, GameLogic and CameraRoot
	/// and the child paths EnemyAnim and EnemyAnim/Root/MoveCtrl must exist, or the lookups fail on
	/// null.
	/// </summary>
	public virtual void  Awake ()
	{
		this.publicAudio = ((AudioController)(GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController))));
		this.par = ((ParticleSystem)(this.parObj.GetComponent(typeof(ParticleSystem))));
		this.parFall = ((ParticleSystem)(this.parObjFall.GetComponent(typeof(ParticleSystem))));
		this.gl = GameObject.FindWithTag("GameLogic");
		this.gameLogic = ((GameLogic)(this.gl.GetComponent(typeof(GameLogic))));
		// Fixed floor height, set here so it replaces any inspector value.
		this.groundHeight = 0.1981766f;
		this.cameraObj = GameObject.FindWithTag("CameraRoot");
		this.thisTransform = ((Transform)(((Component)(this)).gameObject.GetComponent(typeof(Transform))));
		this.thisAnimTrans = ((Component)(((Component)(this)).transform.Find("EnemyAnim"))).transform;
		this.spawnShadow = ((SpawnShadow)(((Component)(this)).GetComponent(typeof(SpawnShadow))));
		this.moveCtrl = ((Component)(((Component)(this)).transform.Find("EnemyAnim/Root/MoveCtrl"))).transform;
		this.animRender = ((Renderer)(((Component)(this.thisAnimTrans)).GetComponent(typeof(Renderer))));
		this.thisAnim = ((SmoothMoves.BoneAnimation)(((Component)(this.thisAnimTrans)).GetComponent(typeof(SmoothMoves.BoneAnimation))));
		this.modifyColor = ((ModifyColor)(((Component)(this)).GetComponent(typeof(ModifyColor))));
		this.sL = ((SiegeLogic)(((Component)(this)).gameObject.GetComponent(typeof(SiegeLogic))));
		// Coin flip between running and walking for the first moves; ProcessAnimation re-rolls it
		// later.
		int i = UnityEngine.Random.Range(0, 2);
		if (i == 0) {
			this.runOrMove = true;
		} else {
			this.runOrMove = false;
		}
	}
	
	/// <summary>
	/// Resolves the player target, the two x boundaries and the pooled prefabs by name. The pools
	/// GamePool, PublicPool and Enemy must hold these keys. It also sets clip speeds and the first
	/// timer periods.
	/// </summary>
	public virtual void  Start ()
	{
		this.targetObj = GameObject.FindWithTag("Player");
		this.playerCtrl = ((PlayerCtrl_Touch)(this.targetObj.GetComponent(typeof(PlayerCtrl_Touch))));
		this.shareAttr = ((ShareAttr)(this.targetObj.GetComponent(typeof(ShareAttr))));
		this.targetTrans = ((Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform))));
		this.boundryLeft = ((Transform)(GameObject.Find("BoundryLeft").GetComponent(typeof(Transform))));
		this.boundryRight = ((Transform)(GameObject.Find("BoundryRight").GetComponent(typeof(Transform))));
		this.shootTrailPrefab =  PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShootTrail"];
		this.shootArrowPrefab =  PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShootArrow"];
		this.coinPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		this.bijouPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		this.foodPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		this.deadSmokePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		this.damagePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		this.flashPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		this.flashPrefabNew =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		this.bloodPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		this.piecePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["EnemyHeadPiece"];
		this.iceFreezePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];
		this.smallFirePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		this.smokePrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		this.enemyHeadPrefab =  PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		this.queryPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
		this.angryPrefab =  PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];
		this.cameraCtrl = ((CameraCtrl)(this.cameraObj.GetComponent(typeof(CameraCtrl))));
		// Clip playback speeds. Roll and DodgeRoll later raise JumpBuffter to 2.5.
		this.thisAnim["FallDown"].speed = 1.2f;
		this.thisAnim["Roll"].speed = 1.5f;
		this.thisAnim["JumpBuffter"].speed = 1.5f;
		this.thisAnim["Attack01r"].speed = 1.02f;
		// Attack01 plays at the speed of its wind-up, and atkAnimSpeed keeps that value for
		// Attack01's wait.
		this.thisAnim["Attack01"].speed = this.thisAnim["Attack01r"].speed;
		this.atkAnimSpeed = this.thisAnim["Attack01r"].speed;
		// First periods for the movement and attack timers; each one is replaced when its timer
		// first fires.
		this.zPosInterval = 0.5f;
		this.moveInterval = 1.5f;
		this.posInterval = 1;
		this.switchInterval = 2;
		this.atkTimeInterval = 0.5f;
		this.atkTimeInterval2 = 2;
		// Random.Range with int arguments excludes the maximum, so these give 0 to 1 and 0 to 3,
		// matching posArray's four entries.
		this.atkRandom = UnityEngine.Random.Range(0, 2);
		this.wanderX = UnityEngine.Random.Range(0, 4);
		this.wanderZ = UnityEngine.Random.Range(0, 4);
		this.posArray = new UnityScript.Lang.Array (new object[]{-1, -0.5f, 0.5f, 1});
	}
	
	/// <summary>
	/// Get-up roll started by AllowAtk. It takes its direction from facing, lets Update slide the
	/// body for 0.4 to 0.65 s, then plays JumpBuffter at speed 2.5 as the recovery.
	/// </summary>
	public virtual System.Collections.IEnumerator  Roll ()
	{
		// A non-negative scale rolls with rollX 1 and a negative one with rollX -1; Update
		// multiplies rollX by 0.7 units per second.
		if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
			this.rollX = -1;
		}
		else {
			this.rollX = 1;
		}
		this.rollTime = UnityEngine.Random.Range(0.4f, 0.65f);
		this.rolling = true;
		{
			yield return new UnityEngine.WaitForSeconds(this.rollTime);
		}
		this.rolling = false;
		this.thisAnim.Stop("Roll");
		this.thisAnim["JumpBuffter"].speed = 2.5f;
		this.thisAnim.Play("JumpBuffter");
	}
	
	/// <summary>
	/// Same roll as Roll, started by ProcessDodge. It first cancels a pending shot and puts the
	/// object on layer 14 for the roll, then back on layer 9 at the end.
	/// </summary>
	public virtual System.Collections.IEnumerator  DodgeRoll ()
	{
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		((Component)(this)).gameObject.layer = 14;
		if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
			this.rollX = -1;
		}
		else {
			this.rollX = 1;
		}
		this.rollTime = UnityEngine.Random.Range(0.4f, 0.65f);
		this.rolling = true;
		{
			yield return new UnityEngine.WaitForSeconds(this.rollTime);
		}
		this.rolling = false;
		this.thisAnim.Stop("Roll");
		this.thisAnim["JumpBuffter"].speed = 2.5f;
		this.thisAnim.Play("JumpBuffter");
		((Component)(this)).gameObject.layer = 9;
	}
	
	/// <summary>
	/// Per-frame effects in a fixed order: status effects, roll and jump drift, target choice,
	/// thrown-body hits, the isAttack refresh, fall steps, and last the ground clamp. Because the
	/// clamp runs last, the fall steps' movement is already clamped by the time LateUpdate reads
	/// isGround.
	/// </summary>
	public virtual void  Update ()
	{
		if (this.hpBar_enable) {
			this.HpBarCtrl();
		}
		if (this.canDodge) {
			this.ProcessDodge();
		}
		// Burn counters advance every frame while burning; damage ticks also need skill13Lv above
		// 2.
		if (this.burn) {
			this.burnTime += Time.deltaTime;
			this.fireTime += Time.deltaTime;
			this.smokeTime += Time.deltaTime;
			this.burnHurtTime += Time.deltaTime;
			// Once per second the burn deals burnPower but never brings hp to zero. Example with
			// burnPower 8: hp 20 takes 8 and keeps 12; hp 7 takes 2 and keeps 5; hp 5 or less
			// takes nothing.
			if ((((this.burnHurtTime >= 1) ? 1 : 0) != 0) && this.gameLogic.skill13Lv > 2) {
				this.burnHurtTime = 0;
				if (this.hp > this.gameLogic.burnPower) {
					this.ProcessHpAdd(this.gameLogic.burnPower);
				}
				else {
					if (this.hp > 5 && this.hp <= this.gameLogic.burnPower) {
						this.ProcessHpAdd(this.hp - 5);
					}
				}
			}
			// When the burn expires, the normal tint returns. burnTime is shared with Burn02.
			if ((((this.burnTime >= this.burnDur) ? 1 : 0) != 0)) {
				this.burn = false;
				this.burnTime = 0;
				this.modifyColor.ColorRecover();
			}
			// Spawns a flame at a small random offset, mirrored half the time and despawned after
			// 0.466 s. fireTime resets only when the spawn succeeds, so a failed spawn is retried
			// on the next frame.
			if ((((this.fireTime >= this.fireInterval) ? 1 : 0) != 0)) {
				this.smallFireInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.smallFirePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.05f, 0.05f), UnityEngine.Random.Range(- 0.04f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
				if ((((UnityEngine.Object)this.smallFireInstance != (UnityEngine.Object)null) ? 1 : 0) != 0) {
					int i = UnityEngine.Random.Range(0, 2);
					if (i == 0) {
						int a = 1;
						Vector3 b = this.smallFireInstance.localScale;
						b.x = a;
						this.smallFireInstance.localScale = b;
					}
					else {
						int a = -1;
						Vector3 b = this.smallFireInstance.localScale;
						b.x = a;
						this.smallFireInstance.localScale = b;
					}
					 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.smallFireInstance, 0.466f);
					this.fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
					this.fireTime = 0;
					this.smallFireInstance = null;
				}
			}
			// Spawns a smoke puff scaled to 50 to 80% of its prefab size and mirrored half the
			// time. The timer resets whether or not the spawn succeeded.
			if ((((this.smokeTime >= this.smokeInterval) ? 1 : 0) != 0)) {
				this.smokeInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.smokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				if ((((UnityEngine.Object)this.smokeInstance != (UnityEngine.Object)null) ? 1 : 0) != 0) {
					float smokeScaleX = this.smokeInstance.localScale.x;
					float newScale = smokeScaleX * UnityEngine.Random.Range(0.5f, 0.8f);
					this.smokeInstance.localScale = new Vector3(newScale, newScale, newScale);
					int i = UnityEngine.Random.Range(0, 2);
					if (i == 0) {
						float a = - this.smokeInstance.localScale.x;
						Vector3 b = this.smokeInstance.localScale;
						b.x = a;
						this.smokeInstance.localScale = b;
					}
					this.smokeInstance = null;
				}
				this.smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				this.smokeTime = 0;
			}
		}
		// Electric afterglow from the end of a shock: smoke only, then after burnDur it hides
		// electricRender and restores the tint.
		if (this.burn02) {
			this.burnTime += Time.deltaTime;
			this.smokeTime += Time.deltaTime;
			if ((((this.burnTime >= this.burnDur) ? 1 : 0) != 0)) {
				this.electricRender.enabled = false;
				this.burn02 = false;
				this.burnTime = 0;
				this.modifyColor.ColorRecover();
			}
			if ((((this.smokeTime >= this.smokeInterval) ? 1 : 0) != 0)) {
				this.smokeInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.smokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				if ((((UnityEngine.Object)this.smokeInstance != (UnityEngine.Object)null) ? 1 : 0) != 0) {
					float smokeScaleX = this.smokeInstance.localScale.x;
					float newScale = smokeScaleX * UnityEngine.Random.Range(0.5f, 0.8f);
					this.smokeInstance.localScale = new Vector3(newScale, newScale, newScale);
					int i = UnityEngine.Random.Range(0, 2);
					if (i == 0) {
						float a = - this.smokeInstance.localScale.x;
						Vector3 b = this.smokeInstance.localScale;
						b.x = a;
						this.smokeInstance.localScale = b;
					}
					this.smokeInstance = null;
				}
				this.smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				this.smokeTime = 0;
			}
		}
		// Shock handling. The first frame cancels attacks and every knockback coroutine and plays
		// a random cry. Every frame clears the fall flags, holds vertical speed at zero and plays
		// Electric. After 0.2 s a knockback starts, live or dead depending on hp, followed by a
		// 2.5 s Burn02 afterglow.
		if (this.electric) {
			if (this.firstElectric) {
				this.modifyColor.ColorRecover();
				this.StopCoroutine("Attack01");
				this.StopCoroutine("Attack02");
				this.StopCoroutine("Attack03");
				this.StopCoroutine("Throw");
				this.StopCoroutine("AllowAtk");
				this.StopCoroutine("ApplyDamageFall");
				this.StopCoroutine("ApplyDamageFallThrow");
				this.StopCoroutine("ApplyDamageFallThrowHit");
				this.StopCoroutine("ApplyDamageFallDead");
				this.StopCoroutine("ApplyDamageFallDeadThrow");
				this.StopCoroutine("ApplyDamageFallDeadThrowHit");
				this.StopCoroutine("FallThrow");
				this.StopCoroutine("FallThrowDead");
				float i = UnityEngine.Random.value;
				// Random.value below 0.5 plays the hurt cry, otherwise the death cry.
				if (!(((i >= 0.5f) ? 1 : 0) != 0)) {
					AudioController.Play("EnemyHurt");
				}
				else {
					AudioController.Play("EnemyDead");
				}
				this.firstElectric = false;
			}
			this.fall = false;
			this.fallAlive = false;
			this.fallDead = false;
			this.verticalSpeed = 0;
			this.thisAnim.Play("Electric");
			this.electricTime += Time.deltaTime;
			if ((((this.electricTime >= 0.2f) ? 1 : 0) != 0)) {
				this.electricTime = 0;
				this.electric = false;
				if (!(((this.hp <= 0) ? 1 : 0) != 0)) {
					this.StartCoroutine("FallThrow");
				}
				else {
					this.StartCoroutine("FallThrowDead");
				}
				this.thisAnim.Play("Fall02", UnityEngine.PlayMode.StopAll);
				this.firstElectric = true;
				this.Burn02(2.5f);
			}
		}
		// Roll slide at rollX times 0.7 units per second plus vertical speed, skipped during
		// knockback.
		if (!(((((this.fallAlive == false && this.fallDead == false) && this.rolling == true) ? 1 : 0) != 0))) {
		}
		else {
			this.thisTransform.Translate(new Vector3(this.rollX, this.verticalSpeed, 0) * Time.deltaTime * 0.7f);
			this.thisAnim.Play("Roll");
		}
		// While the Jump clip plays, the body drifts by jumpX, jumpZ and vertical speed, scaled by
		// 0.2.
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisTransform.Translate(new Vector3(this.jumpX, this.verticalSpeed, this.jumpZ) * Time.deltaTime * 0.2f);
		}
		// Retargets to the player when the current target is out of hp or GameLogic reports no
		// friends left.
		if (((((UnityEngine.Object)this.shareAttr != (UnityEngine.Object)null) && this.shareAttr.hp <= 0) ? 1 : 0) != 0) {
			this.selectPlayer = true;
		}
		if (((this.gameLogic.friendCount <= 0) ? 1 : 0) != 0) {
			this.selectPlayer = true;
		}
		if (((((this.selectPlayer == true) ? 1 : 0) != 0))) {
			this.targetTrans = ((Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform))));
			this.shareAttr = ((ShareAttr)(this.targetTrans.gameObject.GetComponent(typeof(ShareAttr))));
			this.selectPlayer = false;
		}
		// Tries a random friend slot from 0 to 4. An empty slot leaves selectFriend set, so the
		// pick retries every frame until it draws a filled slot.
		if (((((this.selectFriend == true && this.gameLogic.friendCount > 0) ? 1 : 0) != 0))) {
			int j = UnityEngine.Random.Range(0, 5);
			if ((UnityEngine.Object)this.gameLogic.friends[j] != (UnityEngine.Object)null) {
				this.targetTrans = ((Transform)(((Component)(this.gameLogic.friends[j])).gameObject.GetComponent(typeof(Transform))));
				this.shareAttr = ((ShareAttr)(this.targetTrans.gameObject.GetComponent(typeof(ShareAttr))));
				this.selectFriend = false;
			}
		}
		// Thrown-body sweep. A sphere of radius 0.04 is cast 0.02 toward -x when the scale is
		// positive, or toward +x otherwise, and ProcessHpThrowHit with 1 goes to every collider
		// hit on throwHitMask. The debug line stays visible for 1 s in the editor views.
		if ((((this.canThrowHit == true) ? 1 : 0) != 0)) {
			if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
				hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position, 0.04f, Vector3.left, 0.02f, this.throwHitMask.value);
				UnityEngine.Debug.DrawLine(this.thisTransform.position, this.thisTransform.position + new Vector3(- 0.1f, 0, 0), Color.green, 1);
				int i = 0;
				while (i < (((System.Array)hits).Length)) {
					RaycastHit hit = hits[i];
					((Component)(hit.collider)).SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
					i++;
				}
			}
			else {
				hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position, 0.04f, Vector3.right, 0.02f, this.throwHitMask.value);
				UnityEngine.Debug.DrawLine(this.thisTransform.position, this.thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);
				int i = 0;
				while (i < (((System.Array)hits).Length)) {
					RaycastHit hit = hits[i];
					((Component)(hit.collider)).SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
					i++;
				}
			}
		}
		// During any knockback, leaving the ground arms the landing count, and an object on layer
		// 9 moves to layer 22.
		if (((((this.fallAlive != false || this.fallDead != false)) ? 1 : 0) != 0)) {
			if (!(((this.isGround != false) ? 1 : 0) != 0)) {
				this.jumped = true;
			}
			if ((((this.gameObject.layer == 9) != false) ? 1 : 0) != 0) {
				this.gameObject.layer = 22;
			}
		}
		// Every clip that should block walking, AI movement and turning is listed here. A new clip
		// that must not be interrupted by movement has to be added to this list.
		if (this.thisAnim.IsPlaying("Roll") || this.thisAnim.IsPlaying("Attack01r") || this.thisAnim.IsPlaying("Attack01") || this.thisAnim.IsPlaying("Attack02r") || this.thisAnim.IsPlaying("Attack02") || this.thisAnim.IsPlaying("Attack03r") || this.thisAnim.IsPlaying("Attack03") || this.thisAnim.IsPlaying("Hurt01") || this.thisAnim.IsPlaying("Hurt02") || this.thisAnim.IsPlaying("Hurt03") || this.thisAnim.IsPlaying("Hurt04") || this.thisAnim.IsPlaying("Jump") || this.thisAnim.IsPlaying("JumpBuffter") || this.thisAnim.IsPlaying("Electric") || this.thisAnim.IsPlaying("Freeze01") || this.thisAnim.IsPlaying("Freeze02") || this.thisAnim.IsPlaying("HurtR") || this.thisAnim.IsPlaying("HurtRR") || this.thisAnim.IsPlaying("FallDown") || this.thisAnim.IsPlaying("FallDownDead") || this.thisAnim.IsPlaying("Fall01") || this.thisAnim.IsPlaying("Fall02") || this.thisAnim.IsPlaying("ThrowR") || this.thisAnim.IsPlaying("Throw") || this.thisAnim.IsPlaying("laugh")) {
			this.isAttack = true;
		}
		else {
			this.isAttack = false;
		}
		// Clip-driven displacement applies only outside knockback.
		if ((((((this.fallAlive == false && this.fallDead == false)) ? 1 : 0) != 0)) && this.fall == false) {
			this.AnimMove();
		}
		// Fall and FallDead are started again every frame while their flag holds. Each call runs
		// through within this Update except its landing branch, which waits before its last step.
		if ((((this.fallAlive == true) ? 1 : 0) != 0)) {
			this.StartCoroutine(this.Fall());
		}
		if ((((this.fallDead == true) ? 1 : 0) != 0)) {
			this.StartCoroutine(this.FallDead());
		}
		if (((((this.fallAlive == true || this.fallDead == true)) ? 1 : 0) != 0)) {
			// testTime measures how long the knockback has lasted; each knockback coroutine resets
			// it.
			this.testTime += Time.deltaTime;
		}
		// Ground clamp: snaps y to groundHeight, zeroes vertical speed and turns a landing Jump
		// clip into JumpBuffter.
		if ((((this.thisTransform.position.y <= this.groundHeight) ? 1 : 0) != 0)) {
			this.isGround = true;
			this.verticalSpeed = 0;
			Vector3 groundPos = this.thisTransform.position;
			groundPos.y = this.groundHeight;
			this.thisTransform.position = groundPos;
			if (((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0) {
				this.thisAnim.Play("JumpBuffter");
			}
		}
		if ((((this.thisTransform.position.y > this.groundHeight) ? 1 : 0) != 0)) {
			this.isGround = false;
		}
		// Pressing the n key starts JumpAir.
		if ((((UnityEngine.Input.GetKeyDown("n") == true) ? 1 : 0) != 0)) {
			this.StartCoroutine(JumpAir());
		}
	}
	
	/// <summary>
	/// Runs after Update, so it sees this frame's isGround and flags. It integrates gravity, runs
	/// facing, clip choice and AI unless knocked down, turns grounded landings into the next
	/// bounce, applies queued launches, and checks the x boundaries.
	/// </summary>
	public virtual void  LateUpdate ()
	{
		if ((((this.isGround == false && this.useGrav == true) ? 1 : 0) != 0)) {
			// Gravity lowers verticalSpeed by gravity per second while airborne. Knockback steps
			// use 9, Jump and JumpAir use 4.5, and Jump02 uses 5.5.
			this.verticalSpeed -= this.gravity * Time.deltaTime;
		}
		if (((!(((this.fall == true) ? 1 : 0) != 0)) ? 1 : 0) != 0) {
			this.FlipCharacter();
			this.ProcessAnimation();
			// The AI runs only while enabled, alive and holding a target ShareAttr.
			if (((((this.ai == true && this.hp > 0) && (UnityEngine.Object)this.shareAttr != (UnityEngine.Object)null)) ? 1 : 0) != 0) {
				this.ProcessAI();
			}
		}
		// A landing during a counted knockback decrements fallCount and picks the next, smaller
		// launch speed; the next fall step then requests the jump that uses it. Example: a ground
		// hit with fallCount 5 launches at 1.7 to 1.9, the first landing leaves 4 and picks 1.4 to
		// 1.5, and so on, giving five launches before the count reaches 0.
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			this.verticalSpeed = 0;
			if (((((this.jumped == true && this.fallCounting == true)) ? 1 : 0) != 0)) {
				AudioController.Play("fall");
				this.fallCount--;
				this.jumped = false;
				this.SecondJumpSpeed();
				FallAnim();
				int i = UnityEngine.Random.Range(0, 2);
				if (i == 0) {
					// Dust particles on about half of the landings.
					this.parFall.Play();
				}
				this.fallCounting = false;
			}
			// Ground launch queued by Jump, Jump02 or a fall step.
			if ((((this.jump == true) ? 1 : 0) != 0)) {
				this.verticalSpeed = this.jumpSpeed;
				this.jump = false;
			}
		}
		// Air launch at jumpSpeed2, applied grounded or not; knockbacks taken in the air request
		// it.
		if ((((this.jumpAir == true) ? 1 : 0) != 0)) {
			this.verticalSpeed = this.jumpSpeed2;
			this.jumpAir = false;
		}
		// Inside the limits the method returns here. At or beyond either x limit, ReBound runs
		// every frame until the body is back inside.
		if (!(((this.thisTransform.position.x <= this.boundryLeft.position.x) ? 1 : 0) != 0)) {
			if ((((this.thisTransform.position.x < this.boundryRight.position.x) ? 1 : 0) != 0)) {
				return ;
			}
		}
		this.ReBound();
	}
	
	/// <summary>
	/// Runs from Update while canDodge is set. Once dodgeTimeInterval has passed with no blocking
	/// clip and no knockback, a target within 0.3 in x and 0.03 in z, with a facing sign opposite
	/// to this enemy's and attacking, triggers DodgeRoll with probability dodgeRate. The timer
	/// resets only when the attacking-player case is reached, rolled or not. Until then the check
	/// repeats every frame.
	/// </summary>
	public virtual void  ProcessDodge ()
	{
		this.dodgeRollTime += Time.deltaTime;
		if ((((this.dodgeRollTime > this.dodgeTimeInterval) ? 1 : 0) != 0) && this.isAttack == false && this.fall == false) {
			if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.x - this.targetTrans.position.x) > 0.3f) ? 1 : 0) != 0)) {
				if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.z - this.targetTrans.position.z) >= 0.03f) ? 1 : 0) != 0)) {
					if (((this.playerCtrl.thisAnimTrans.localScale.x > 0) && this.thisAnimTrans.localScale.x < 0) || ((this.playerCtrl.thisAnimTrans.localScale.x < 0) && this.thisAnimTrans.localScale.x > 0)) {
						if ((((this.playerCtrl.attacking == true) ? 1 : 0) != 0)) {
							float randomNum = UnityEngine.Random.value;
							if (!(((randomNum >= this.dodgeRate) ? 1 : 0) != 0)) {
								this.StartCoroutine(this.DodgeRoll());
								this.dodgeRollTime = 0;
							}
							else {
								this.dodgeRollTime = 0;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Boundary response called from LateUpdate while outside the x limits. It clears the siege
	/// flags and, during a knockback, negates fallX once. reBound then stays false until the next
	/// DamageText* call, so a body that lingers outside does not flip back and forth every frame.
	/// </summary>
	public virtual void  ReBound ()
	{
		if ((((this.reBound == true) ? 1 : 0) != 0)) {
			this.siegeLeft01 = false;
			this.siegeLeft02 = false;
			this.siegeRight01 = false;
			this.siegeRight02 = false;
			if (((((this.fallAlive == true || this.fallDead == true)) ? 1 : 0) != 0)) {
				float x = this.fallX;
				this.fallX = -x;
				this.reBound = false;
			}
		}
	}
	
	/// <summary>
	/// Ground hop toward -z. It is refused while knocked down, airborne or still in JumpBuffter. It
	/// cancels pending attacks, sets the drift to (0, -1) and queues a launch at 1.6 with gravity
	/// 4.5, which rises 1.6² / 9 ≈ 0.28 units.
	/// </summary>
	public virtual void  Jump ()
	{
		if (((((this.fall == false && this.isGround == true) && this.thisAnim.IsPlaying("JumpBuffter") == false)) ? 1 : 0) != 0) {
			this.StopCoroutine("Attack01");
			this.StopCoroutine("Attack02");
			this.StopCoroutine("Attack03");
			this.StopCoroutine("Throw");
			this.JumpMoveX(0);
			this.JumpMoveZ(- 1);
			this.thisAnim["Jump"].speed = 1;
			this.thisAnim.Play("Jump");
			this.jumpSpeed = 1.6f;
			this.gravity = 4.5f;
			this.jump = true;
		}
	}
	
	/// <summary>
	/// Sideways variant of Jump: drift -1.5 in x, Jump clip at speed 1.3, and gravity 5.5, so the
	/// same 1.6 launch peaks lower, at 1.6² / 11 ≈ 0.23 units.
	/// </summary>
	public virtual void  Jump02 ()
	{
		if (((((this.fall == false && this.isGround == true) && this.thisAnim.IsPlaying("JumpBuffter") == false)) ? 1 : 0) != 0) {
			this.StopCoroutine("Attack01");
			this.StopCoroutine("Attack02");
			this.StopCoroutine("Attack03");
			this.StopCoroutine("Throw");
			this.JumpMoveX(- 1.5f);
			this.JumpMoveZ(0);
			this.thisAnim["Jump"].speed = 1.3f;
			this.thisAnim.Play("Jump");
			this.jumpSpeed = 1.6f;
			this.gravity = 5.5f;
			this.jump = true;
		}
	}
	
	/// <summary>
	/// Hop that works off the ground. It queues a launch at 0.8 for the next LateUpdate, then one
	/// frame later sets jumpSpeed2 to 1.3, the value later air launches from knockback use.
	/// </summary>
	public virtual System.Collections.IEnumerator  JumpAir ()
	{
		if (((((this.fall == false && this.thisAnim.IsPlaying("JumpBuffter") == false)) ? 1 : 0) != 0)) {
			this.StopCoroutine("Attack01");
			this.StopCoroutine("Attack02");
			this.StopCoroutine("Attack03");
			this.StopCoroutine("Throw");
			this.JumpMoveX(0);
			this.JumpMoveZ(- 1);
			this.thisAnim["Jump"].speed = 1.3f;
			this.thisAnim.Play("Jump");
			this.jumpSpeed2 = 0.8f;
			this.gravity = 4.5f;
			this.jumpAir = true;
			{
				yield return null;
			}
			this.jumpSpeed2 = 1.3f;
		}
	}
	
	public virtual void  JumpMoveX (float xSpeed)
	{
		this.jumpX = xSpeed;
	}
	
	public virtual void  JumpMoveZ (float zSpeed)
	{
		this.jumpZ = zSpeed;
	}
	
	/// <summary>
	/// Close-range evasion: heads straight away from the target with a depth drift. zPos is
	/// re-rolled to -1, 0 or 1 every 0.3 to 1 s, and every 0.5 to 1 s a 1-in-10 roll of i stops the
	/// enemy until the next roll.
	/// </summary>
	public virtual void  Jink ()
	{
		this.zPosTime += Time.deltaTime;
		this.moveTime += Time.deltaTime;
		if ((((this.zPosTime >= this.zPosInterval) ? 1 : 0) != 0)) {
			this.zPos = UnityEngine.Random.Range(- 1, 2);
			this.zPosTime = 0;
			this.zPosInterval = UnityEngine.Random.Range(0.3f, 1);
		}
		if ((((this.moveTime >= this.moveInterval) ? 1 : 0) != 0)) {
			this.i = UnityEngine.Random.Range(0, 10);
			this.moveTime = 0;
			this.moveInterval = UnityEngine.Random.Range(0.5f, 1);
			if (this.i == 0) {
				this.canMove = false;
			}
			else {
				this.canMove = true;
			}
		}
		if ((((this.canMove == true) ? 1 : 0) != 0)) {
			// Away vector is own position minus target plus zPos. The shared tail normalizes it,
			// adds verticalSpeed after normalizing so moveSpeed does not scale it, scales x and z
			// by moveSpeed and frame time, and translates unless a blocking clip plays. Example:
			// offset (1, 0, 0) with zPos 1 gives (0.707, 0, 0.707), or about 0.144 per second on
			// each axis at Run speed 0.204.
			this.movement = this.thisTransform.TransformDirection(this.thisTransform.position.x - this.targetTrans.position.x, 0, (this.thisTransform.position.z - this.targetTrans.position.z) + this.zPos);
		}
		else {
			if ((((this.canMove == false) ? 1 : 0) != 0)) {
				this.movement = this.thisTransform.TransformDirection(0, 0, 0);
			}
		}
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
	}
	
	/// <summary>
	/// Moves toward the x and z of sL.left01 with the shared movement tail. The arrival test uses x
	/// alone and passes once x is at or below left01.x + 0.01; it then clears canMove and
	/// siegeLeft01, so an enemy already left of that point stops on the first call.
	/// </summary>
	public virtual void  SiegeLeft01 ()
	{
		this.movement = this.thisTransform.TransformDirection(this.sL.left01.x - this.thisTransform.position.x, 0, this.sL.left01.z - this.thisTransform.position.z);
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
		if ((((this.thisTransform.position.x <= this.sL.left01.x + 0.01f) ? 1 : 0) != 0)) {
			this.canMove = false;
			this.siegeLeft01 = false;
		}
	}
	
	/// <summary>
	/// Same approach toward sL.left02, arriving at or below its x plus 0.01.
	/// </summary>
	public virtual void  SiegeLeft02 ()
	{
		this.movement = this.thisTransform.TransformDirection(this.sL.left02.x - this.thisTransform.position.x, 0, this.sL.left02.z - this.thisTransform.position.z);
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
		if ((((this.thisTransform.position.x <= this.sL.left02.x + 0.01f) ? 1 : 0) != 0)) {
			this.canMove = false;
			this.siegeLeft02 = false;
		}
	}
	
	/// <summary>
	/// Approach toward sL.right01. Arrival is at or above its x minus 0.01, so an enemy already
	/// right of that point stops on the first call.
	/// </summary>
	public virtual void  SiegeRight01 ()
	{
		this.movement = this.thisTransform.TransformDirection(this.sL.right01.x - this.thisTransform.position.x, 0, this.sL.right01.z - this.thisTransform.position.z);
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
		if ((((this.thisTransform.position.x >= this.sL.right01.x - 0.01f) ? 1 : 0) != 0)) {
			this.canMove = false;
			this.siegeRight01 = false;
		}
	}
	
	/// <summary>
	/// Same approach toward sL.right02, arriving at or above its x minus 0.01.
	/// </summary>
	public virtual void  SiegeRight02 ()
	{
		this.movement = this.thisTransform.TransformDirection(this.sL.right02.x - this.thisTransform.position.x, 0, this.sL.right02.z - this.thisTransform.position.z);
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
		if ((((this.thisTransform.position.x >= this.sL.right02.x - 0.01f) ? 1 : 0) != 0)) {
			this.canMove = false;
			this.siegeRight02 = false;
		}
	}
	
	/// <summary>
	/// Mid-range drift. Every posInterval (1 s first, then 1.5 s) it picks a direction per axis
	/// from posArray; for example, wanderX 0 and wanderZ 3 give (-1, 0, 1), normalized to a
	/// diagonal. Every moveInterval (1.5 s first, then 2 s) a coin flip chooses walking or
	/// standing.
	/// </summary>
	public virtual void  Wander ()
	{
		this.moveTime += Time.deltaTime;
		this.posTime += Time.deltaTime;
		if ((((this.posTime >= this.posInterval) ? 1 : 0) != 0)) {
			this.wanderX = UnityEngine.Random.Range(0, 4);
			this.wanderZ = UnityEngine.Random.Range(0, 4);
			this.posTime = 0;
			this.posInterval = 1.5f;
		}
		if ((((this.moveTime >= this.moveInterval) ? 1 : 0) != 0)) {
			this.i = UnityEngine.Random.Range(0, 2);
			this.moveTime = 0;
			this.moveInterval = 2;
			if (this.i == 0) {
				this.canMove = false;
			}
			else {
				this.canMove = true;
			}
		}
		if ((((this.canMove == true) ? 1 : 0) != 0)) {
			this.movement = this.thisTransform.TransformDirection(RuntimeServices.UnboxSingle(this.posArray[this.wanderX]), 0, RuntimeServices.UnboxSingle(this.posArray[this.wanderZ]));
		}
		if ((((this.canMove == false) ? 1 : 0) != 0)) {
			this.movement = this.thisTransform.TransformDirection(0, 0, 0);
		}
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
	}
	
	/// <summary>
	/// Long-range chase. It forces walking on and the running clip, and heads for the target plus
	/// the zPos depth drift shared with Jink.
	/// </summary>
	public virtual void  Follow ()
	{
		this.canMove = true;
		this.runOrMove = true;
		this.zPosTime += Time.deltaTime;
		if ((((this.zPosTime >= this.zPosInterval) ? 1 : 0) != 0)) {
			this.zPos = UnityEngine.Random.Range(- 1, 2);
			this.zPosTime = 0;
			this.zPosInterval = UnityEngine.Random.Range(0.3f, 1);
		}
		if ((((this.canMove == true) ? 1 : 0) != 0)) {
			this.movement = this.thisTransform.TransformDirection(this.targetTrans.position.x - this.thisTransform.position.x, 0, (this.targetTrans.position.z - this.thisTransform.position.z) + this.zPos);
		}
		else {
			if ((((this.canMove == false) ? 1 : 0) != 0)) {
				this.movement = this.thisTransform.TransformDirection(0, 0, 0);
			}
		}
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
	}
	
	/// <summary>
	/// Close approach: sets state to Attack and, while the target is grounded, aims 0.22 in x from
	/// the target on the enemy's current side. Within 0.23 in x and 0.02 in z it shoots if the
	/// target is on layer 10 or 31, and otherwise stops in x and z.
	/// </summary>
	public virtual void  FollowAttack ()
	{
		this.state = "Attack";
		// At zero distance the aim step is skipped and movement keeps its previous value.
		if (!(((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) <= 0) ? 1 : 0) != 0)) {
			if (!(((this.thisTransform.position.x <= this.targetTrans.position.x) ? 1 : 0) != 0) && this.shareAttr.isGround == true) {
				this.movement = this.thisTransform.TransformDirection((this.targetTrans.position.x - this.thisTransform.position.x) + 0.22f, 0, this.targetTrans.position.z - this.thisTransform.position.z);
			}
			else {
				if (!(((this.thisTransform.position.x >= this.targetTrans.position.x) ? 1 : 0) != 0) && this.shareAttr.isGround == true) {
					this.movement = this.thisTransform.TransformDirection((this.targetTrans.position.x - this.thisTransform.position.x) - 0.22f, 0, this.targetTrans.position.z - this.thisTransform.position.z);
				}
			}
		}
		if (!(((this.thisTransform.position.x <= this.targetTrans.position.x) ? 1 : 0) != 0)) {
			if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.x - this.targetTrans.position.x) > 0.23f) ? 1 : 0) != 0)) {
				if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.z - this.targetTrans.position.z) >= 0.02f) ? 1 : 0) != 0)) {
					if ((((((Component)(this.targetTrans)).gameObject.layer == 10) ? 1 : 0) != 0) || (((((Component)(this.targetTrans)).gameObject.layer == 31) ? 1 : 0) != 0)) {
						this.ShootTest();
					}
					else {
						this.movement.x = 0;
						this.movement.z = 0;
					}
				}
			}
		}
		else {
			if (!(((this.thisTransform.position.x >= this.targetTrans.position.x) ? 1 : 0) != 0)) {
				if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.x - this.targetTrans.position.x) > 0.23f) ? 1 : 0) != 0)) {
					if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.z - this.targetTrans.position.z) >= 0.02f) ? 1 : 0) != 0)) {
						if ((((((Component)(this.targetTrans)).gameObject.layer == 10) ? 1 : 0) != 0) || (((((Component)(this.targetTrans)).gameObject.layer == 31) ? 1 : 0) != 0)) {
							this.ShootTest();
						}
						else {
							this.movement.x = 0;
							this.movement.z = 0;
						}
					}
				}
			}
		}
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
	}
	
	/// <summary>
	/// Ranged approach: sets state to Throw and heads for the point 0.42 from the target in x on
	/// the enemy's current side, matching z. Example: target at x 1, enemy at 1.8 gives a raw x of
	/// (1 − 1.8) + 0.42 = −0.38, so the enemy moves left toward 1.42; within 0.43 in x and 0.01 in
	/// z, ShootTest starts the shot. At exactly equal x, neither side branch runs.
	/// </summary>
	public virtual void  FollowShoot ()
	{
		this.state = "Throw";
		if (!(((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) <= 0) ? 1 : 0) != 0)) {
			if (!(((this.thisTransform.position.x <= this.targetTrans.position.x) ? 1 : 0) != 0)) {
				this.movement = this.thisTransform.TransformDirection((this.targetTrans.position.x - this.thisTransform.position.x) + 0.42f, 0, this.targetTrans.position.z - this.thisTransform.position.z);
			}
			else {
				if (!(((this.thisTransform.position.x >= this.targetTrans.position.x) ? 1 : 0) != 0)) {
					this.movement = this.thisTransform.TransformDirection((this.targetTrans.position.x - this.thisTransform.position.x) - 0.42f, 0, this.targetTrans.position.z - this.thisTransform.position.z);
				}
			}
		}
		if (!(((this.thisTransform.position.x <= this.targetTrans.position.x) ? 1 : 0) != 0)) {
			if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.x - this.targetTrans.position.x) > 0.43f) ? 1 : 0) != 0)) {
				if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.z - this.targetTrans.position.z) >= 0.01f) ? 1 : 0) != 0)) {
					this.ShootTest();
				}
			}
		}
		else {
			if (!(((this.thisTransform.position.x >= this.targetTrans.position.x) ? 1 : 0) != 0)) {
				if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.x - this.targetTrans.position.x) > 0.43f) ? 1 : 0) != 0)) {
					if (!(((UnityEngine.Mathf.Abs(this.thisTransform.position.z - this.targetTrans.position.z) >= 0.01f) ? 1 : 0) != 0)) {
						this.ShootTest();
					}
				}
			}
		}
		this.movement.Normalize();
		this.movement.y = this.movement.y + this.verticalSpeed;
		this.movement.x = this.movement.x * this.moveSpeed;
		this.movement.z = this.movement.z * this.moveSpeed;
		this.movement *= Time.deltaTime;
		if (this.isAttack == false) {
			this.thisTransform.Translate(this.movement);
		}
	}
	
	/// <summary>
	/// Per-frame AI, called from LateUpdate while ai is on, hp is positive and a target exists. Two
	/// timers arm attacks, distance bands choose a movement state, and then FollowShoot, the state
	/// method or a siege approach moves the enemy. Each of these translates on its own, so two that
	/// run in one frame both move the body.
	/// </summary>
	public virtual void  ProcessAI ()
	{
		// atkTime counts only while atkStart is set and the enemy is neither in atkMode nor in a
		// blocking clip.
		if (!(((this.atkMode != false) ? 1 : 0) != 0) && !(((this.isAttack != false) ? 1 : 0) != 0) && this.atkStart == true) {
			this.atkTime += Time.deltaTime;
		}
		// atkTime2 counts while atkStart is clear and nearMode is not yet set.
		if (!(((this.nearMode != false) ? 1 : 0) != 0) && this.atkStart == false) {
			this.atkTime2 += Time.deltaTime;
		}
		// atkMode arms after 0.5 s the first time, then after a fresh 0.1 to 0.9 s period;
		// Attack01 clears it when the shot starts.
		if ((((this.atkTime >= this.atkTimeInterval) ? 1 : 0) != 0)) {
			this.atkMode = true;
			this.atkTime = 0;
			this.atkTimeInterval = UnityEngine.Random.Range(0.1f, 0.9f);
			this.atkRandom = UnityEngine.Random.Range(0, 2);
		}
		// Random.Range(1, 3) with int arguments gives a next period of 1 or 2 seconds.
		if ((((this.atkTime2 >= this.atkTimeInterval2) ? 1 : 0) != 0)) {
			if (this.atkStart == false) {
				this.nearMode = true;
			}
			this.atkTime2 = 0;
			this.atkTimeInterval2 = UnityEngine.Random.Range(1, 3);
			this.atkRandom = UnityEngine.Random.Range(0, 2);
		}
		// The guard passes unless atkMode and all four siege flags are set together. A distance
		// that falls in no band leaves state unchanged, including the Throw and Attack values
		// written by FollowShoot and FollowAttack.
		if (this.atkMode == false || this.siegeLeft01 == false || this.siegeLeft02 == false || this.siegeRight01 == false || this.siegeRight02 == false) {
			if ((((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) < this.limitRange) ? 1 : 0) != 0)) {
				this.state = this.state_Jink;
			}
			else {
				if ((((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) > this.dodgeRange) ? 1 : 0) != 0) && (((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) < this.followStopRange) ? 1 : 0) != 0)) {
					this.state = this.state_Wander;
				}
				else {
					if ((((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) > this.followRange) ? 1 : 0) != 0)) {
						this.state = this.state_Follow;
					}
				}
			}
		}
		// nearMode shooting inside dodgeRange, held back while any siege approach is active.
		if ((((Vector3.Distance(this.thisTransform.position, this.targetTrans.position) < this.dodgeRange) ? 1 : 0) != 0) && this.nearMode == true && this.siegeLeft01 == false && this.siegeLeft02 == false && this.siegeRight01 == false && this.siegeRight02 == false) {
			this.FollowShoot();
		}
		// String dispatch to the movement state. Throw and Attack match none of the names, so
		// nothing moves here until the bands reassign state.
		if ((((((((this.atkMode == false && this.siegeLeft01 == false)) ? 1 : 0) != 0 && this.siegeLeft02 == false)) ? 1 : 0) != 0 && this.siegeRight01 == false) && this.siegeRight02 == false) {
			string dynamicvarname = this.state;
			if (((dynamicvarname == this.state_Jink) ? 1 : 0) != 0) {
				this.Jink();
			}
			else {
				if (((dynamicvarname == this.state_Wander) ? 1 : 0) != 0) {
					this.Wander();
				}
				else {
					if (((dynamicvarname == this.state_Follow) ? 1 : 0) != 0) {
						this.Follow();
					}
				}
			}
		}
		// In atkMode the siege approach is dropped, and both atkRandom values lead to FollowShoot.
		if ((((this.atkMode == true) ? 1 : 0) != 0)) {
			this.siegeLeft01 = false;
			this.siegeLeft02 = false;
			this.siegeRight01 = false;
			this.siegeRight02 = false;
			if (((this.atkRandom == 0) ? 1 : 0) != 0) {
				this.FollowShoot();
			}
			else {
				if (((this.atkRandom == 1) ? 1 : 0) != 0) {
					this.FollowShoot();
				}
			}
		}
		// Siege approaches run while state is not Attack; FollowAttack is what writes that value.
		if (this.state != "Attack") {
			if ((((this.siegeLeft01 == true) ? 1 : 0) != 0)) {
				this.SiegeLeft01();
			}
			if ((((this.siegeLeft02 == true) ? 1 : 0) != 0)) {
				this.SiegeLeft02();
			}
			if ((((this.siegeRight01 == true) ? 1 : 0) != 0)) {
				this.SiegeRight01();
			}
			if ((((this.siegeRight02 == true) ? 1 : 0) != 0)) {
				this.SiegeRight02();
			}
		}
	}
	
	/// <summary>
	/// Picks the walking clip from the movement vector written by the previous AI step, because it
	/// runs before ProcessAI in LateUpdate. It also sets the moveSpeed the next AI step uses.
	/// </summary>
	public virtual void  ProcessAnimation ()
	{
		if ((((this.atkMode == false) ? 1 : 0) != 0)) {
			// Outside atkMode, running or walking is re-rolled every switchInterval.
			// Random.Range(2, 3) with int arguments always returns 2.
			this.moveSwitchTime += Time.deltaTime;
			if ((((this.moveSwitchTime >= this.switchInterval) ? 1 : 0) != 0)) {
				int i = UnityEngine.Random.Range(0, 2);
				this.moveSwitchTime = 0;
				this.switchInterval = UnityEngine.Random.Range(2, 3);
				if (i == 0) {
					this.runOrMove = true;
				}
				else {
					this.runOrMove = false;
				}
			}
		}
		// Shooting and siege approaches force running.
		if ((((((((this.atkMode == true || this.siegeLeft01 == true)) ? 1 : 0) != 0 || this.siegeLeft02 == true)) ? 1 : 0) != 0 || this.siegeRight01 == true) || this.siegeRight02 == true) {
			this.runOrMove = true;
		}
		// Any x or z movement crossfades over 0.2 s to Run at 0.204 or Move at 0.078. No movement
		// crossfades to Idle.
		if (this.movement.x != 0 || this.movement.z != 0) {
			if ((((this.runOrMove == true) ? 1 : 0) != 0)) {
				this.thisAnim.CrossFade("Run", 0.2f);
				this.moveSpeed = 0.204f;
			}
			else {
				if ((((this.runOrMove == false) ? 1 : 0) != 0)) {
					this.thisAnim.CrossFade("Move", 0.2f);
					this.moveSpeed = 0.078f;
				}
			}
		}
		else {
			if (this.movement.x == 0 && this.movement.z == 0 || this.canMove == false) {
				this.thisAnim.CrossFade("Idle", 0.2f);
			}
		}
		// Moving against the facing plays the walk clips backwards. Example: facing +x (positive
		// scale) while Jink moves toward -x sets Run and Move to -1.2. Zero x movement leaves the
		// speeds as they were.
		if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			if (!(((this.movement.x <= 0) ? 1 : 0) != 0)) {
				this.thisAnim["Run"].speed = 1.2f;
				this.thisAnim["Move"].speed = 1.2f;
			}
			else {
				if (!(((this.movement.x >= 0) ? 1 : 0) != 0)) {
					this.thisAnim["Run"].speed = -1.2f;
					this.thisAnim["Move"].speed = -1.2f;
				}
			}
		}
		if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
			if (!(((this.movement.x <= 0) ? 1 : 0) != 0)) {
				this.thisAnim["Run"].speed = -1.2f;
				this.thisAnim["Move"].speed = -1.2f;
			}
			else {
				if (!(((this.movement.x >= 0) ? 1 : 0) != 0)) {
					this.thisAnim["Run"].speed = 1.2f;
					this.thisAnim["Move"].speed = 1.2f;
				}
			}
		}
	}
	
	/// <summary>
	/// Turns thisAnimTrans toward the target by setting the sign of its x scale: positive when the
	/// target has greater x, negative when it has smaller x. Equal x or a blocking clip leaves the
	/// facing unchanged. Only the sign changes, between ±0.000992, and other methods read that sign
	/// as the facing.
	/// </summary>
	public virtual void  FlipCharacter ()
	{
		if ((((this.isAttack == false) ? 1 : 0) != 0)) {
			if (!(((this.thisTransform.position.x >= this.targetTrans.position.x) ? 1 : 0) != 0)) {
				if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
					Vector3 flipScale = this.thisAnimTrans.localScale;
					flipScale.x = 0.000992f;
					this.thisAnimTrans.localScale = flipScale;
				}
			}
			if (!(((this.thisTransform.position.x <= this.targetTrans.position.x) ? 1 : 0) != 0)) {
				if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
					Vector3 flipScale = this.thisAnimTrans.localScale;
					flipScale.x = - 0.000992f;
					this.thisAnimTrans.localScale = flipScale;
				}
			}
		}
	}
	
	/// <summary>
	/// During blocking clips, applies clip-driven motion. On the ground, the MoveCtrl bone's
	/// localScale.x times 0.7 becomes the x speed, negated when the facing is positive, plus
	/// vertical speed. In the air only vertical speed applies. Outside blocking clips it does
	/// nothing, since the AI paths move the body then.
	/// </summary>
	public virtual void  AnimMove ()
	{
		if ((((this.isGround == true && this.isAttack == true) ? 1 : 0) != 0)) {
			if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
				this.animMove.x = - this.moveCtrl.localScale.x * 0.7f;
			}
			else {
				this.animMove.x = this.moveCtrl.localScale.x * 0.7f;
			}
			this.animMove.y = this.verticalSpeed;
			this.thisTransform.Translate(this.animMove * Time.deltaTime);
		}
		if ((((this.isGround == false && this.isAttack == true) ? 1 : 0) != 0)) {
			this.animMove.x = 0;
			this.animMove.y = this.verticalSpeed;
			this.animMove.z = 0;
			this.thisTransform.Translate(this.animMove * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// The shot. ShootTest starts it by name, so StopCoroutine("Attack01") elsewhere cancels it
	/// during the wind-up. It clears atkMode and nearMode, plays Attack01r for its clip length
	/// divided by atkAnimSpeed, then fires to the facing side and sets state back to Wander.
	/// </summary>
	public virtual System.Collections.IEnumerator  Attack01 ()
	{
		this.atkMode = false;
		this.nearMode = false;
		this.thisAnim.Play("Attack01r", UnityEngine.PlayMode.StopAll);
		AudioController.Play("CrossbowR");
		{
			yield return new UnityEngine.WaitForSeconds(this.thisAnim["Attack01r"].length / this.atkAnimSpeed);
		}
		AudioController.Play("CrossbowShoot");
		this.thisAnim.Play("Attack01", UnityEngine.PlayMode.StopAll);
		// Facing +x: the trail spawns 0.65 to the right and the arrow 0.15 to the right. The hit
		// cast sweeps a 0.05 sphere one unit toward +x, starting 0.15 behind the body and 0.1 up.
		if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			this.shootTrailInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.shootTrailPrefab, this.thisTransform.position + new Vector3(0.65f, 0.115f, 0), Quaternion.Euler(35, 0, 0));
			float a = 0.002104349f;
			Vector3 b = this.shootTrailInstance.localScale;
			b.x = a;
			this.shootTrailInstance.localScale = b;
			this.shootArrowInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.shootArrowPrefab, this.thisTransform.position + new Vector3(0.15f, 0.115f, 0), Quaternion.Euler(35, 0, 0));
			float inverseSX = -13.38342f;
			Vector3 oldScale = this.shootArrowInstance.localScale;
			oldScale.x = inverseSX;
			this.shootArrowInstance.localScale = oldScale;
			((Component)(this.shootArrowInstance)).SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3(- 0.15f, 0.1f, 0), 0.05f, Vector3.right, 1, this.hitMask.value);
			int i = 0;
			while (i < (((System.Array)hits).Length)) {
				RaycastHit hit = hits[i];
				// Layer 10 hits get ProcessHpL with atk. Layer 24 hits are turned with FlipL
				// before ProcessHp. Both get StageAtk 1, and other layers in hitMask get no
				// message.
				if ((((((Component)(hit.collider)).gameObject.layer == 10) ? 1 : 0) != 0)) {
					((Component)(hit.collider)).SendMessage("ProcessHpL", atk, SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if ((((((Component)(hit.collider)).gameObject.layer == 24) ? 1 : 0) != 0)) {
					((Component)(hit.collider)).SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				i++;
			}
		}
		else {
			// Mirror of the branch above for a non-positive facing: spawns on the left, casts
			// toward -x, and sends the R messages.
			this.shootTrailInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.shootTrailPrefab, this.thisTransform.position + new Vector3(- 0.65f, 0.115f, 0), Quaternion.Euler(35, 0, 0));
			float a = - 0.002104349f;
			Vector3 b = this.shootTrailInstance.localScale;
			b.x = a;
			this.shootTrailInstance.localScale = b;
			this.shootArrowInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.shootArrowPrefab, this.thisTransform.position + new Vector3(- 0.15f, 0.115f, 0), Quaternion.Euler(35, 0, 0));
			float oX = 13.38342f;
			Vector3 oldScale = this.shootArrowInstance.localScale;
			oldScale.x = oX;
			this.shootArrowInstance.localScale = oldScale;
			((Component)(this.shootArrowInstance)).SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3(0.15f, 0.1f, 0), 0.05f, Vector3.left, 1, this.hitMask.value);
			int i = 0;
			while (i < (((System.Array)hits).Length)) {
				RaycastHit hit = hits[i];
				if ((((((Component)(hit.collider)).gameObject.layer == 10) ? 1 : 0) != 0)) {
					((Component)(hit.collider)).SendMessage("ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if ((((((Component)(hit.collider)).gameObject.layer == 24) ? 1 : 0) != 0)) {
					((Component)(hit.collider)).SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
					((Component)(hit.collider)).SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				i++;
			}
		}
		// Returning to Wander lets ProcessAI's dispatch move the enemy again until the distance
		// bands reassign state.
		this.state = "Wander";
	}
	
	/// <summary>
	/// Starts the shot by name only outside blocking clips. Once Attack01r plays, isAttack turns
	/// true, so repeated calls from FollowShoot do not restart the wind-up.
	/// </summary>
	public virtual void  ShootTest ()
	{
		if (this.isAttack == false) {
			this.StartCoroutine("Attack01");
		}
	}
	
	/// <summary>
	/// Message handler that turns the enemy to face -x and sets isAttack, so FlipCharacter does not
	/// turn it back before the next Update recomputes that flag.
	/// </summary>
	public virtual void  FlipL ()
	{
		this.isAttack = true;
		float inverseSX = -0.000992f;
		Vector3 oldScale = this.thisAnimTrans.localScale;
		oldScale.x = inverseSX;
		this.thisAnimTrans.localScale = oldScale;
	}
	
	/// <summary>
	/// Message handler that turns the enemy to face +x, with the same isAttack hold as FlipL.
	/// </summary>
	public virtual void  FlipR ()
	{
		this.isAttack = true;
		float oX = 0.000992f;
		Vector3 oldScale = this.thisAnimTrans.localScale;
		oldScale.x = oX;
		this.thisAnimTrans.localScale = oldScale;
	}
	
	/// <summary>
	/// Grounded flinch started by ProcessHp. It bursts 30 hit particles, cancels pending shots,
	/// stops the running hurt or jump clip, plays one of Hurt01 to Hurt04 (Random.Range(1, 5) gives
	/// 1 to 4), queues HurtR at speed 150, and keeps startHurt set for 0.62 s.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamage (float damage)
	{
		this.startHurt = true;
		this.par.emissionRate = 30;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		// Hurt01 and Jump are stopped independently. JumpBuffter, Hurt02, Hurt03 and Hurt04 form
		// one chain, so at most one of those four stops per call.
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		int i = UnityEngine.Random.Range(1, 5);
		if (((i == 1) ? 1 : 0) != 0) {
			this.thisAnim.Play("Hurt01");
		}
		else {
			if (((i == 2) ? 1 : 0) != 0) {
				this.thisAnim.Play("Hurt02");
			}
			else {
				if (((i == 3) ? 1 : 0) != 0) {
					this.thisAnim.Play("Hurt03");
				}
				else {
					if (((i == 4) ? 1 : 0) != 0) {
						this.thisAnim.Play("Hurt04");
					}
				}
			}
		}
		this.thisAnim.PlayQueued("HurtR").speed = 150;
		{
			yield return new UnityEngine.WaitForSeconds(0.62f);
		}
		this.startHurt = false;
	}
	
	/// <summary>
	/// Live knockback. It turns the AI off, sets fallAlive and fall, rolls a sideways speed of 0.15
	/// to 0.3 and a bounce count, and launches away from the target. For f = 0, 1, 2 the count is
	/// 5, 3 or 4 on the ground and 2, 3 or 2 in the air. After 1.5 s the layer becomes 14, unless a
	/// later hit stops this coroutine first.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFall (float damage)
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallDead = false;
		this.fallAlive = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		// First launch speed comes from FirstJumpSpeed. A grounded body launches through the fall
		// step's jump request; an airborne one also gets the jumpAir kick.
		this.FirstJumpSpeed();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		// Away from the target: an enemy left of the target gets a negative fallX, otherwise a
		// positive one.
		if ((((this.thisAnimTrans.position.x < this.targetTrans.position.x) ? 1 : 0) != 0)) {
			this.fallX = - this.fallSpeedx;
		}
		else {
			this.fallX = this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Knockback for a thrown body. It moves faster sideways (0.5 to 0.6), takes launch speeds from
	/// FirstJumpSpeedThrow, sets direction from facing rather than target position (non-negative
	/// scale gives a positive fallX), and shows the number through DamageTextThrow.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFallThrow (float damage)
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallDead = false;
		this.fallAlive = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeedThrow();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
			this.fallX = this.fallSpeedx;
		}
		else {
			this.fallX = - this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.DamageTextThrow((int)damage);
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Knockback from being struck by a thrown body: 0.2 to 0.3 sideways, bounce counts 2, 3 or 2
	/// both grounded and airborne, and a positive fallX when the scale is zero or negative.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFallThrowHit (int damage)
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallDead = false;
		this.fallAlive = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeedThrow();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			this.fallX = this.fallSpeedx;
		}
		else {
			this.fallX = - this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Live knockback used when a shock ends. It uses the same count table, launch speeds and
	/// direction as ApplyDamageFall, with 0.2 to 0.3 sideways and no particles.
	/// </summary>
	public virtual System.Collections.IEnumerator  FallThrow ()
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallDead = false;
		this.fallAlive = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeed();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.position.x < this.targetTrans.position.x) ? 1 : 0) != 0)) {
			this.fallX = - this.fallSpeedx;
		}
		else {
			this.fallX = this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Dead knockback used when a shock ends, setting fallDead. A beheaded body flies 0.3 to 0.32
	/// with ±0.05 depth drift, others 0.15 to 0.3 with none. Airborne counts are 2 for every f.
	/// </summary>
	public virtual System.Collections.IEnumerator  FallThrowDead ()
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallAlive = false;
		this.fallDead = true;
		this.fall = true;
		if ((((this.behead == true) ? 1 : 0) != 0)) {
			this.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
			this.fallSpeedz = UnityEngine.Random.Range(- 0.05f, 0.05f);
		}
		else {
			this.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
			this.fallSpeedz = 0;
		}
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeed();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.position.x < this.targetTrans.position.x) ? 1 : 0) != 0)) {
			this.fallX = - this.fallSpeedx;
		}
		else {
			this.fallX = this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Per-frame fall step for a live knockback, started from Update while fallAlive holds. On the
	/// ground with bounces left, it requests the next launch and arms the landing count. On the
	/// ground with none left, it plays FallDown, ends the knockback, stops thrown-body hits and
	/// starts AllowAtk.
	/// </summary>
	public virtual System.Collections.IEnumerator  Fall ()
	{
		this.gravity = 9;
		if ((((this.isGround == true && this.fallCount > 0) ? 1 : 0) != 0)) {
			this.fallCounting = true;
		}
		if ((((this.isGround == true && this.fallCount > 0) ? 1 : 0) != 0)) {
			this.jump = true;
		}
		if ((((this.fallAnim == true) ? 1 : 0) != 0)) {
			this.thisAnim.Play("Fall01", UnityEngine.PlayMode.StopAll);
		}
		if ((((this.fallAnim == false) ? 1 : 0) != 0)) {
			this.thisAnim.Play("Fall02", UnityEngine.PlayMode.StopAll);
		}
		if ((((this.isGround == true && this.fallCount == 0) ? 1 : 0) != 0)) {
			AudioController.Play("FallDown");
			this.thisAnim.Play("FallDown", UnityEngine.PlayMode.StopAll);
			this.thisAnim.PlayQueued("HurtRR").speed = 150;
			this.fallAlive = false;
			this.canThrowHit = false;
			this.StartCoroutine("AllowAtk");
			{
				// Only this landing branch yields, so the final slide below runs 0.1 s later in
				// that case; in every other frame the step finishes inside the Update call.
				yield return new UnityEngine.WaitForSeconds(0.1f);
			}
		}
		// Slides by fallX, fallSpeedz and the current vertical speed for this frame.
		this.fallMove.x = this.fallX;
		this.fallMove.y = this.verticalSpeed;
		this.fallMove.z = this.fallSpeedz;
		this.thisTransform.Translate(this.fallMove * Time.deltaTime);
	}
	
	/// <summary>
	/// Get-up after a live knockback: 0.9 s down, a Roll with probability rollRate, then 0.46 s
	/// more before fall, ai and layer 9 return, 1.36 s in all. The ProcessHp* methods stop it by
	/// name when a new hit arrives.
	/// </summary>
	public virtual System.Collections.IEnumerator  AllowAtk ()
	{
		{
			yield return new UnityEngine.WaitForSeconds(0.9f);
		}
		float r = UnityEngine.Random.value;
		if (!(((r >= this.rollRate) ? 1 : 0) != 0)) {
			this.StartCoroutine(this.Roll());
		}
		{
			yield return new UnityEngine.WaitForSeconds(0.46f);
		}
		this.fall = false;
		this.ai = true;
		((Component)(this)).gameObject.layer = 9;
	}
	
	/// <summary>
	/// Death knockback for normal hits. It moves to layer 28 at once, sets fallDead, picks speeds
	/// by behead as FallThrowDead does, uses counts 5, 3 or 4 on the ground and 2 in the air, and
	/// sets layer 14 after 1.5 s.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFallDead (float damage)
	{
		((Component)(this)).gameObject.layer = 28;
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallAlive = false;
		this.fallDead = true;
		this.fall = true;
		if ((((this.behead == true) ? 1 : 0) != 0)) {
			this.fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
			this.fallSpeedz = UnityEngine.Random.Range(- 0.05f, 0.05f);
		}
		else {
			this.fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
			this.fallSpeedz = 0;
		}
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeed();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.position.x < this.targetTrans.position.x) ? 1 : 0) != 0)) {
			this.fallX = - this.fallSpeedx;
		}
		else {
			this.fallX = this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Death knockback for a thrown body: 0.5 to 0.6 sideways with throw launch speeds, direction
	/// from facing (non-positive scale gives a positive fallX), and a damage number through
	/// DamageTextThrow.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFallDeadThrow (float damage)
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallAlive = false;
		this.fallDead = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 5;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 4;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeedThrow();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			this.fallX = this.fallSpeedx;
		}
		else {
			this.fallX = - this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.DamageTextThrow((int)damage);
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Death knockback from being struck by a thrown body: 0.2 to 0.3 sideways, counts 2, 3 or 2,
	/// and direction from facing as in ApplyDamageFallThrowHit.
	/// </summary>
	public virtual System.Collections.IEnumerator  ApplyDamageFallDeadThrowHit (float damage)
	{
		this.fallCount = 0;
		this.testTime = 0;
		this.ai = false;
		this.fallAlive = false;
		this.fallDead = true;
		this.fall = true;
		this.fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		this.f = UnityEngine.Random.Range(0, 3);
		if ((((this.isGround == true) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			if (((this.f == 0) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
			if (((this.f == 1) ? 1 : 0) != 0) {
				this.fallCount = 3;
			}
			if (((this.f == 2) ? 1 : 0) != 0) {
				this.fallCount = 2;
			}
		}
		this.FirstJumpSpeedThrow();
		if ((((this.isGround == false) ? 1 : 0) != 0)) {
			this.jumpAir = true;
		}
		this.fallAnim = true;
		if ((((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			this.fallX = this.fallSpeedx;
		}
		else {
			this.fallX = - this.fallSpeedx;
		}
		if ((((this.thisAnim.IsPlaying("Hurt01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Hurt01");
		}
		if ((((this.thisAnim.IsPlaying("Jump") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Jump");
		}
		if ((((this.thisAnim.IsPlaying("JumpBuffter") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("JumpBuffter");
		}
		else {
			if ((((this.thisAnim.IsPlaying("Hurt02") == true) ? 1 : 0) != 0)) {
				this.thisAnim.Stop("Hurt02");
			}
			else {
				if ((((this.thisAnim.IsPlaying("Hurt03") == true) ? 1 : 0) != 0)) {
					this.thisAnim.Stop("Hurt03");
				}
				else {
					if ((((this.thisAnim.IsPlaying("Hurt04") == true) ? 1 : 0) != 0)) {
						this.thisAnim.Stop("Hurt04");
					}
				}
			}
		}
		if ((((this.thisAnim.IsPlaying("HurtR") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("HurtR");
		}
		this.par.emissionRate = 40;
		this.par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		this.par.Play();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
		((Component)(this)).gameObject.layer = 14;
	}
	
	/// <summary>
	/// Per-frame step for a dead knockback, mirroring Fall. The final landing plays FallDownDead,
	/// moves to layer 14, clears fallDead so no further steps start, and 0.15 s later starts Twink,
	/// which despawns the body.
	/// </summary>
	public virtual System.Collections.IEnumerator  FallDead ()
	{
		this.gravity = 9;
		if ((((this.isGround == true && this.fallCount > 0) ? 1 : 0) != 0)) {
			this.fallCounting = true;
		}
		if ((((this.isGround == true && this.fallCount > 0) ? 1 : 0) != 0)) {
			this.jump = true;
		}
		if ((((this.fallAnim == true) ? 1 : 0) != 0)) {
			this.thisAnim.Play("Fall01", UnityEngine.PlayMode.StopAll);
		}
		if ((((this.fallAnim == false) ? 1 : 0) != 0)) {
			this.thisAnim.Play("Fall02", UnityEngine.PlayMode.StopAll);
		}
		if ((((this.isGround == true && this.fallCount == 0) ? 1 : 0) != 0)) {
			AudioController.Play("FallDown");
			this.thisAnim.Play("FallDownDead", UnityEngine.PlayMode.StopAll);
			((Component)(this)).gameObject.layer = 14;
			this.fallDead = false;
			this.canThrowHit = false;
			{
				yield return new UnityEngine.WaitForSeconds(0.15f);
			}
			this.StartCoroutine(this.Twink());
		}
		this.fallMove.x = this.fallX;
		this.fallMove.y = this.verticalSpeed;
		this.fallMove.z = this.fallSpeedz;
		this.thisTransform.Translate(this.fallMove * Time.deltaTime);
	}
	
	/// <summary>
	/// First launch speed by bounce count: 5 gives 1.7 to 1.9, 4 gives 1.6 to 1.7, and 3 or 2 give
	/// 1.5 to 1.6. Other counts leave jumpSpeed unchanged.
	/// </summary>
	public virtual void  FirstJumpSpeed ()
	{
		if ((((this.fallCount == 5) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.7f, 1.9f);
		}
		if ((((this.fallCount == 4) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		}
		if ((((this.fallCount == 3) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if ((((this.fallCount == 2) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
	}
	
	/// <summary>
	/// Launch speed after a landing, read with the already decremented count: from 1.5 to 1.6 at 5
	/// down to 1.0 to 1.1 at 1. At 0 it leaves jumpSpeed alone because the fall step ends the
	/// knockback. With 1.45 and the fall gravity of 9, a bounce rises about 1.45² / 18 ≈ 0.12
	/// units.
	/// </summary>
	public virtual void  SecondJumpSpeed ()
	{
		if ((((this.fallCount == 5) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if ((((this.fallCount == 4) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.4f, 1.5f);
		}
		if ((((this.fallCount == 3) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
		}
		if ((((this.fallCount == 2) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		}
		if ((((this.fallCount == 1) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1, 1.1f);
		}
	}
	
	/// <summary>
	/// Stronger first launch for thrown bodies: 2.0 to 2.2 at 5, 1.9 to 2.0 at 4, and 1.5 to 1.6 at
	/// 3 and 2.
	/// </summary>
	public virtual void  FirstJumpSpeedThrow ()
	{
		if ((((this.fallCount == 5) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(2, 2.2f);
		}
		if ((((this.fallCount == 4) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.9f, 2);
		}
		if ((((this.fallCount == 3) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if ((((this.fallCount == 2) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
	}
	
	/// <summary>
	/// Throw table for later bounces: 1.9 to 2.0 at 5, 1.7 to 1.8 at 4, 1.6 to 1.7 at 3, 1.1 to 1.2
	/// at 2, and 1.0 to 1.1 at 1.
	/// </summary>
	public virtual void  SecondJumpSpeedThrow ()
	{
		if ((((this.fallCount == 5) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.9f, 2);
		}
		if ((((this.fallCount == 4) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.7f, 1.8f);
		}
		if ((((this.fallCount == 3) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		}
		if ((((this.fallCount == 2) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		}
		if ((((this.fallCount == 1) ? 1 : 0) != 0)) {
			this.jumpSpeed = UnityEngine.Random.Range(1, 1.1f);
		}
	}
	
	/// <summary>
	/// Swaps the pose for the next bounce: a landing in Fall01 selects Fall02, and a landing in
	/// Fall02 selects Fall01.
	/// </summary>
	public virtual void  FallAnim ()
	{
		if ((((this.thisAnim.IsPlaying("Fall01") == true) ? 1 : 0) != 0)) {
			this.fallAnim = false;
		}
		if ((((this.thisAnim.IsPlaying("Fall02") == true) ? 1 : 0) != 0)) {
			this.fallAnim = true;
		}
	}
	
	/// <summary>
	/// One-time death work for normal hits, run while firstDead is true. It frees the enemys slot,
	/// sends DespawnLocator, shakes the camera, sends GameLogic Select if this enemy held atkStart,
	/// rolls the behead, may play the death cry, and reports the kill to the player.
	/// </summary>
	public virtual void  FirstDeadDo ()
	{
		this.ArrayRemove();
		this.gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		this.cameraCtrl.Shake04();
		if ((((this.atkStart == true) ? 1 : 0) != 0)) {
			this.gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		}
		float r = UnityEngine.Random.value;
		// About 40% of deaths (r above 0.6) behead: the head and eye bones hide and the layer
		// becomes 14. Of those, about 60% burst into pieces and the rest spawn one head object.
		if (!(((r <= 0.6f) ? 1 : 0) != 0)) {
			this.thisAnim.HideBone("Head", true);
			this.thisAnim.HideBone("Eye", true);
			((Component)(this)).gameObject.layer = 14;
			this.behead = true;
			float r1 = UnityEngine.Random.value;
			if (!(((r1 <= 0.4f) ? 1 : 0) != 0)) {
				this.SpawnPiece();
			}
			else {
				// Head spawned 0.2 above the body, with its sprite chosen by headName and its x
				// scale matching the facing sign.
				this.enemyHeadInstance =  PathologicalGames.PoolManager.Pools["Enemy"].Spawn(this.enemyHeadPrefab, this.thisTransform.position + new Vector3(0, 0.2f, 0), Quaternion.Euler(0, 0, 0));
				Behead b = ((Behead)(((Component)(this.enemyHeadInstance)).gameObject.GetComponent(typeof(Behead))));
				((tk2dBaseSprite)b.headSprite).spriteId = ((tk2dBaseSprite)b.headSprite).GetSpriteIdByName(this.headName);
				if ((((this.headUseBloody == true) ? 1 : 0) != 0)) {
					b.usePar = true;
				}
				else {
					b.usePar = false;
				}
				if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
					int a = 1;
					Vector3 b1 = this.enemyHeadInstance.localScale;
					b1.x = a;
					this.enemyHeadInstance.localScale = b1;
				}
				else {
					int a = - 1;
					Vector3 b1 = this.enemyHeadInstance.localScale;
					b1.x = a;
					this.enemyHeadInstance.localScale = b1;
				}
				this.enemyHeadInstance = null;
				int i = UnityEngine.Random.Range(1, 3);
				if (((i == 1) ? 1 : 0) != 0) {
					AudioController.Play("Bleed2");
				}
				else {
					AudioController.Play("Bleed");
				}
			}
		}
		// Death cry on about half of deaths.
		float randomNum = UnityEngine.Random.value;
		if (!(((randomNum <= 0.5f) ? 1 : 0) != 0)) {
			AudioController.Play("EnemyDead");
		}
		this.playerCtrl.EnemyKill();
		this.firstDead = false;
	}
	
	/// <summary>
	/// Spawns ten head pieces 0.15 above the body and tells each one, by message, which gravity and
	/// sprite variant to use.
	/// </summary>
	public virtual void  SpawnPiece ()
	{
		AudioController.Play("Behead");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite01");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite01");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite02");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity02");
		((Component)(this.pieceInstance)).SendMessage("Sprite04");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite03");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite03");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity02");
		((Component)(this.pieceInstance)).SendMessage("Sprite03");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity03");
		((Component)(this.pieceInstance)).SendMessage("Sprite05");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity02");
		((Component)(this.pieceInstance)).SendMessage("Sprite05");
		this.pieceInstance =  PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.piecePrefab, new Vector3(this.thisTransform.position.x, this.thisTransform.position.y + 0.15f, this.thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		((Component)(this.pieceInstance)).SendMessage("Gravity01");
		((Component)(this.pieceInstance)).SendMessage("Sprite05");
	}
	
	/// <summary>
	/// Death work for hits that never behead: the same slot, locator, shake and Select steps as
	/// FirstDeadDo, without behead, cry or kill report.
	/// </summary>
	public virtual void  FirstDeadDoNoBehead ()
	{
		this.ArrayRemove();
		this.gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		this.cameraCtrl.Shake04();
		if ((((this.atkStart == true) ? 1 : 0) != 0)) {
			this.gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		}
		this.firstDead = false;
	}
	
	/// <summary>
	/// Main damage entry. It breaks any freeze, restarts GameLogic's HitIncrease, rolls a crit
	/// (Random.value below criRate multiplies by criBuffer), shows the number and subtracts while
	/// hp is positive. A standing, grounded survivor flinches; an airborne or falling one is
	/// knocked down again; a dead one runs FirstDeadDo once and starts the death knockback.
	/// </summary>
	public virtual void  ProcessHp (int damage)
	{
		this.FreezeBreak();
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		this.cri = UnityEngine.Random.value;
		if (!(((this.cri >= this.gameLogic.criRate) ? 1 : 0) != 0)) {
			// Crit example: 7 damage with criBuffer 2 subtracts 14, while the reaction coroutine
			// is still passed the unscaled 7.
			this.dmg = (int)(damage * this.criBuffer);
			this.DamageTextCri(this.dmg);
		}
		else {
			this.dmg = damage;
			this.DamageText(this.dmg);
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= this.dmg;
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			if (((((this.isGround == true && this.fall == false)) ? 1 : 0) != 0)) {
				this.StopCoroutine("ApplyDamage");
				this.StartCoroutine("ApplyDamage", damage);
			}
			if (((((this.isGround == false || this.fall == true)) ? 1 : 0) != 0)) {
				// Every knockback coroutine is stopped by name before the new one starts, so the
				// delayed layer change and flag writes left from an earlier hit do not land on top
				// of the new knockback.
				this.StopCoroutine("AllowAtk");
				this.StopCoroutine("ApplyDamageFall");
				this.StopCoroutine("ApplyDamageFallThrow");
				this.StopCoroutine("ApplyDamageFallThrowHit");
				this.StopCoroutine("ApplyDamageFallDead");
				this.StopCoroutine("ApplyDamageFallDeadThrow");
				this.StopCoroutine("ApplyDamageFallDeadThrowHit");
				this.StopCoroutine("FallThrow");
				this.StopCoroutine("FallThrowDead");
				this.StartCoroutine("ApplyDamageFall", damage);
			}
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDo();
			}
			// The death knockback replaces any live one the same way, whether or not this hit was
			// the first death.
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallDead", damage);
		}
		this.SoundFX();
	}
	
	/// <summary>
	/// Same as ProcessHp, except that a survivor always gets ApplyDamageFall, even when standing on
	/// the ground.
	/// </summary>
	public virtual void  ProcessHpAir (int damage)
	{
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		this.FreezeBreak();
		this.cri = UnityEngine.Random.value;
		if (!(((this.cri >= this.gameLogic.criRate) ? 1 : 0) != 0)) {
			this.dmg = (int)(damage * this.criBuffer);
			this.DamageTextCri(this.dmg);
		}
		else {
			this.dmg = damage;
			this.DamageText(this.dmg);
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= this.dmg;
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFall", damage);
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDo();
			}
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallDead", damage);
		}
		this.SoundFX();
	}
	
	/// <summary>
	/// Handles the ProcessHpThrowHit message sent by the thrown-body sweep. It rolls crit and shows
	/// the number as usual, but skips the freeze break, hit counter and sound. Survivors get
	/// ApplyDamageFallThrowHit; the dead get the no-behead death work and
	/// ApplyDamageFallDeadThrowHit.
	/// </summary>
	public virtual void  ProcessHpThrowHit (int damage)
	{
		this.cri = UnityEngine.Random.value;
		if (!(((this.cri >= this.gameLogic.criRate) ? 1 : 0) != 0)) {
			this.dmg = (int)(damage * this.criBuffer);
			this.DamageTextCri(this.dmg);
		}
		else {
			this.dmg = damage;
			this.DamageText(this.dmg);
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= this.dmg;
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallThrowHit", damage);
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDoNoBehead();
			}
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallDeadThrowHit", damage);
		}
	}
	
	/// <summary>
	/// Same sequence as ProcessHpAir: freeze break, hit counter, crit, then a live or dead
	/// knockback and hit sounds.
	/// </summary>
	public virtual void  ProcessHpFall (int damage)
	{
		this.FreezeBreak();
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		this.cri = UnityEngine.Random.value;
		if (!(((this.cri >= this.gameLogic.criRate) ? 1 : 0) != 0)) {
			this.dmg = (int)(damage * this.criBuffer);
			this.DamageTextCri(this.dmg);
		}
		else {
			this.dmg = damage;
			this.DamageText(this.dmg);
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= this.dmg;
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFall", damage);
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDo();
			}
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallDead", damage);
		}
		this.SoundFX();
	}
	
	/// <summary>
	/// Damage applied as ThrowBody drops the enemy. It stops only AllowAtk before starting the
	/// throw knockback, then sets canThrowHit so the flying body damages others until its knockback
	/// lands.
	/// </summary>
	public virtual void  ProcessHpFallThrow (int damage)
	{
		this.cri = UnityEngine.Random.value;
		if (!(((this.cri >= this.gameLogic.criRate) ? 1 : 0) != 0)) {
			this.dmg = (int)(damage * this.criBuffer);
			this.DamageTextCri(this.dmg);
		}
		else {
			this.dmg = damage;
			this.DamageText(this.dmg);
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= this.dmg;
		}
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.StopCoroutine("AllowAtk");
			this.StartCoroutine("ApplyDamageFallThrow", damage);
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDoNoBehead();
			}
			this.StopCoroutine("AllowAtk");
			this.StartCoroutine("ApplyDamageFallDeadThrow", damage);
		}
		this.canThrowHit = true;
	}
	
	/// <summary>
	/// On a hit with skill09Lv above 0 and steals left, a Random.value below stealRate drops coins
	/// 0 to 0.15 above the body. Levels 1 and 2 drop one coin; level 3 and up drop two or three at
	/// even odds. Each success uses up one of stealNum.
	/// </summary>
	public virtual void  Steal ()
	{
		if ((((this.gameLogic.skill09Lv > 0) ? 1 : 0) != 0) && this.stealNum > 0) {
			float r = UnityEngine.Random.value;
			if (!(((r >= this.gameLogic.stealRate) ? 1 : 0) != 0)) {
				if ((((this.gameLogic.skill09Lv < 3) ? 1 : 0) != 0)) {
					this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
				}
				else {
					float r1 = UnityEngine.Random.value;
					if (!(((r1 >= 0.5f) ? 1 : 0) != 0)) {
						this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
					}
					else {
						this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
						this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
					}
				}
				this.stealNum--;
			}
		}
	}
	
	/// <summary>
	/// Feedback for a normal hit. It re-arms reBound, shows the number 0.2 above for 0.7 s, and
	/// flashes two sprites for 5/12 s (≈0.42) and 4/25 s (0.16). It may spray blood, tries a steal,
	/// and restarts the bar show and trailing pause. An atkStart holder gives up atkStart on about
	/// 20% of hits, and GameLogic gets Select. Any siege approach is cancelled.
	/// </summary>
	public virtual void  DamageText (int damage)
	{
		this.reBound = true;
		this.damageInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.damagePrefab, this.thisTransform.position + this.thisAnimTrans.rotation * new Vector3(0, 0.2f, - 0.01f), this.thisAnimTrans.rotation);
		if ((((this.damageInstance != (UnityEngine.Object)null) ? 1 : 0) != 0)) {
			((Component)(this)).gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			this.textMesh = ((tk2dTextMesh)(((Component)(this.damageInstance)).gameObject.GetComponent(typeof(tk2dTextMesh))));
			this.textMesh.text = damage.ToString();
			this.textMesh.Commit();
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.damageInstance, 0.7f);
		}
		this.flashInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.flashPrefab, this.thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		this.flashInstanceNew =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.flashPrefabNew, this.thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (this.flashInstance != (UnityEngine.Object)null) {
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.flashInstance, 5.0f / 12.0f);
		}
		if (this.flashInstanceNew != (UnityEngine.Object)null) {
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.flashInstanceNew, 4.0f / 25.0f);
		}
		this.flashInstance = null;
		this.flashInstanceNew = null;
		this.DamageBlood();
		this.Steal();
		if ((((this.hpBar_enable == true) ? 1 : 0) != 0)) {
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}
		if ((((this.atkStart == true) ? 1 : 0) != 0)) {
			float r = UnityEngine.Random.value;
			if (!(((r <= 0.8f) ? 1 : 0) != 0)) {
				this.gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				this.atkStart = false;
			}
		}
		this.siegeLeft01 = false;
		this.siegeLeft02 = false;
		this.siegeRight01 = false;
		this.siegeRight02 = false;
	}
	
	/// <summary>
	/// Crit variant of DamageText. It adds a camera shake, places the number 0.13 to 0.2 up and 0.2
	/// along -z, sends the text object Cri, keeps it for 2.2 s, and uses DamageBloodCri.
	/// </summary>
	public virtual void  DamageTextCri (int damage)
	{
		this.reBound = true;
		this.cameraCtrl.Shake04();
		this.damageInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.damagePrefab, this.thisTransform.position + this.thisAnimTrans.rotation * new Vector3(0, UnityEngine.Random.Range(0.13f, 0.2f), - 0.2f), this.thisAnimTrans.rotation);
		if ((((this.damageInstance != (UnityEngine.Object)null) ? 1 : 0) != 0)) {
			((Component)(this.damageInstance)).gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			((Component)(this)).gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			this.textMesh = ((tk2dTextMesh)(((Component)(this.damageInstance)).gameObject.GetComponent(typeof(tk2dTextMesh))));
			this.textMesh.text = damage.ToString();
			this.textMesh.Commit();
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.damageInstance, 2.2f);
		}
		this.flashInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.flashPrefab, this.thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		this.flashInstanceNew =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.flashPrefabNew, this.thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (this.flashInstance != (UnityEngine.Object)null) {
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.flashInstance, 5.0f / 12.0f);
		}
		if (this.flashInstanceNew != (UnityEngine.Object)null) {
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.flashInstanceNew, 4.0f / 25.0f);
		}
		this.flashInstance = null;
		this.flashInstanceNew = null;
		this.DamageBloodCri();
		this.Steal();
		if ((((this.hpBar_enable == true) ? 1 : 0) != 0)) {
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}
		if ((((this.atkStart == true) ? 1 : 0) != 0)) {
			float r = UnityEngine.Random.value;
			if (!(((r <= 0.8f) ? 1 : 0) != 0)) {
				this.gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				this.atkStart = false;
			}
		}
		this.siegeLeft01 = false;
		this.siegeLeft02 = false;
		this.siegeRight01 = false;
		this.siegeRight02 = false;
	}
	
	/// <summary>
	/// About 40% of normal hits spray one blood splash.
	/// </summary>
	public virtual void  DamageBlood ()
	{
		float r = UnityEngine.Random.value;
		if (!(((r <= 0.6f) ? 1 : 0) != 0)) {
			this.DamageBlood01();
		}
	}
	
	/// <summary>
	/// Crits always call for blood: half the time one splash, otherwise three splashes 0.1 s apart
	/// through DamageBlood02.
	/// </summary>
	public virtual void  DamageBloodCri ()
	{
		float r = UnityEngine.Random.value;
		if (!(((r <= 0.5f) ? 1 : 0) != 0)) {
			this.DamageBlood01();
		}
		else {
			this.StartCoroutine(this.DamageBlood02());
		}
	}
	
	/// <summary>
	/// One blood splash 0.038 to 0.12 above the body, with a random z rotation, mirrored half the
	/// time and despawned after 0.4 s.
	/// </summary>
	public virtual void  DamageBlood01 ()
	{
		this.bloodInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.bloodPrefab, this.thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(130, -130)));
		if ((((this.bloodInstance != (UnityEngine.Object)null) ? 1 : 0) != 0)) {
			int i = UnityEngine.Random.Range(1, 3);
			if (((i == 1) ? 1 : 0) != 0) {
				this.bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
			}
			else {
				this.bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
			}
			if ((((this.bloodInstance != (UnityEngine.Object)null) ? 1 : 0) != 0)) {
				 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.bloodInstance, 0.4f);
			}
			this.bloodInstance = null;
		}
	}
	
	/// <summary>
	/// The loop runs for i = 0, 1 and 2, giving three splashes.
	/// </summary>
	public virtual System.Collections.IEnumerator  DamageBlood02 ()
	{
		int i = 0;
		while (i <= 2) {
			this.DamageBlood01();
			{
				yield return new UnityEngine.WaitForSeconds(0.1f);
			}
			i++;
		}
	}
	
	/// <summary>
	/// Fixed damage with no crit roll and no knockback for survivors; the burn tick in Update calls
	/// it. It bumps GameLogic's hit counter on about 20% of calls, restarts HitTimeIncrease every
	/// call, breaks and stops any freeze, and starts the death knockback once hp is gone.
	/// </summary>
	public virtual void  ProcessHpAdd (int damage)
	{
		float r = UnityEngine.Random.value;
		if (!(((r <= 0.8f) ? 1 : 0) != 0)) {
			this.gameLogic.StopCoroutine("HitIncrease");
			this.gameLogic.StartCoroutine("HitIncrease", 1);
		}
		this.gameLogic.StopCoroutine("HitTimeIncrease");
		this.gameLogic.StartCoroutine("HitTimeIncrease");
		this.FreezeBreak();
		if ((((this.thisAnim.IsPlaying("Freeze01") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Freeze01");
		}
		if ((((this.thisAnim.IsPlaying("Freeze02") == true) ? 1 : 0) != 0)) {
			this.thisAnim.Stop("Freeze02");
		}
		this.DamageTextThrow(damage);
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= damage;
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDoNoBehead();
			}
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.StartCoroutine("ApplyDamageFallDead", damage);
		}
	}
	
	/// <summary>
	/// Damage taken inside the FirstFreeze window, with no crit and no knockback, so the ice holds.
	/// A killing blow breaks the ice and starts the death knockback.
	/// </summary>
	public virtual void  ProcessHpFreeze (int damage)
	{
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		this.DamageTextThrow(damage);
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= damage;
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0)) {
			if ((((this.firstDead == true) ? 1 : 0) != 0)) {
				this.FirstDeadDoNoBehead();
			}
			this.StopCoroutine("AllowAtk");
			this.StopCoroutine("ApplyDamageFall");
			this.StopCoroutine("ApplyDamageFallThrow");
			this.StopCoroutine("ApplyDamageFallThrowHit");
			this.StopCoroutine("ApplyDamageFallDead");
			this.StopCoroutine("ApplyDamageFallDeadThrow");
			this.StopCoroutine("ApplyDamageFallDeadThrowHit");
			this.StopCoroutine("FallThrow");
			this.StopCoroutine("FallThrowDead");
			this.FreezeBreak();
			this.StartCoroutine("ApplyDamageFallDead", damage);
		}
	}
	
	/// <summary>
	/// Shock damage with no crit or knockback. A killing shock only runs the death work here; the
	/// dead knockback starts from Update when the shock ends, because hp is then 0 or below.
	/// </summary>
	public virtual void  ProcessHpElectric (int damage)
	{
		this.gameLogic.StopCoroutine("HitIncrease");
		this.gameLogic.StartCoroutine("HitIncrease", 1);
		this.DamageTextThrow(damage);
		if ((((this.hp > 0) ? 1 : 0) != 0)) {
			this.hp -= damage;
		}
		if ((((this.hp <= 0) ? 1 : 0) != 0) && ((((this.firstDead == true) ? 1 : 0) != 0))) {
			this.FirstDeadDoNoBehead();
		}
	}
	
	/// <summary>
	/// Entry point for a shock. It breaks any freeze, starts the 0.2 s shock handled in Update with
	/// the overlay shown, and applies the damage at once.
	/// </summary>
	public virtual void  Electric (int damage)
	{
		this.FreezeBreak();
		this.electric = true;
		this.electricRender.enabled = true;
		this.electricTime = 0;
		this.ProcessHpElectric(damage);
	}
	
	/// <summary>
	/// Plain damage number 0.22 above the body for the paths without crits. It re-arms reBound,
	/// shows the bar and cancels siege approaches, but adds no flash, blood or steal.
	/// </summary>
	public virtual void  DamageTextThrow (int damage)
	{
		this.reBound = true;
		this.damageInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.damagePrefab, this.thisTransform.position + this.thisAnimTrans.rotation * new Vector3(0, 0.22f, - 0.01f), this.thisAnimTrans.rotation);
		if ((((this.damageInstance != (UnityEngine.Object)null) ? 1 : 0) != 0)) {
			this.textMesh = ((tk2dTextMesh)(((Component)(this.damageInstance)).gameObject.GetComponent(typeof(tk2dTextMesh))));
			this.textMesh.text = damage.ToString();
			this.textMesh.Commit();
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.damageInstance, 0.7f);
		}
		if ((((this.hpBar_enable == true) ? 1 : 0) != 0)) {
			this.StopCoroutine("ShowHpBar");
			this.StartCoroutine("ShowHpBar");
			this.StopCoroutine("YieldHp");
			this.StartCoroutine("YieldHp");
		}
		this.siegeLeft01 = false;
		this.siegeLeft02 = false;
		this.siegeRight01 = false;
		this.siegeRight02 = false;
	}
	
	/// <summary>
	/// Sets atk, hp and maxHp from EnemyAttr for GameLogic's difficulty 1 to 15. Above level 1, atk
	/// is Random.Range(P − 1, P + 1) with int arguments, so P − 1 or P. The scaling below then
	/// applies; for example, P = 6 gives atk 5 or 6, which becomes 7 or 9.
	/// </summary>
	public virtual void  Difficulty ()
	{
		if ((((this.gameLogic.difficulty == 1) ? 1 : 0) != 0)) {
			this.atk = EnemyAttr.enemy_Power_Lv1;
			this.hp = EnemyAttr.enemy_Hp_Lv1;
			this.maxHp = EnemyAttr.enemy_Hp_Lv1;
		}
		if ((((this.gameLogic.difficulty == 2) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv2 - 1, EnemyAttr.enemy_Power_Lv2 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv2;
			this.maxHp = EnemyAttr.enemy_Hp_Lv2;
		}
		if ((((this.gameLogic.difficulty == 3) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv3 - 1, EnemyAttr.enemy_Power_Lv3 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv3;
			this.maxHp = EnemyAttr.enemy_Hp_Lv3;
		}
		if ((((this.gameLogic.difficulty == 4) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv4 - 1, EnemyAttr.enemy_Power_Lv4 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv4;
			this.maxHp = EnemyAttr.enemy_Hp_Lv4;
		}
		if ((((this.gameLogic.difficulty == 5) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv5 - 1, EnemyAttr.enemy_Power_Lv5 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv5;
			this.maxHp = EnemyAttr.enemy_Hp_Lv5;
		}
		if ((((this.gameLogic.difficulty == 6) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv6 - 1, EnemyAttr.enemy_Power_Lv6 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv6;
			this.maxHp = EnemyAttr.enemy_Hp_Lv6;
		}
		if ((((this.gameLogic.difficulty == 7) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv7 - 1, EnemyAttr.enemy_Power_Lv7 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv7;
			this.maxHp = EnemyAttr.enemy_Hp_Lv7;
		}
		if ((((this.gameLogic.difficulty == 8) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv8 - 1, EnemyAttr.enemy_Power_Lv8 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv8;
			this.maxHp = EnemyAttr.enemy_Hp_Lv8;
		}
		if ((((this.gameLogic.difficulty == 9) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv9 - 1, EnemyAttr.enemy_Power_Lv9 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv9;
			this.maxHp = EnemyAttr.enemy_Hp_Lv9;
		}
		if ((((this.gameLogic.difficulty == 10) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv10 - 1, EnemyAttr.enemy_Power_Lv10 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv10;
			this.maxHp = EnemyAttr.enemy_Hp_Lv10;
		}
		if ((((this.gameLogic.difficulty == 11) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv11 - 1, EnemyAttr.enemy_Power_Lv11 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv11;
			this.maxHp = EnemyAttr.enemy_Hp_Lv11;
		}
		if ((((this.gameLogic.difficulty == 12) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv12 - 1, EnemyAttr.enemy_Power_Lv12 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv12;
			this.maxHp = EnemyAttr.enemy_Hp_Lv12;
		}
		if ((((this.gameLogic.difficulty == 13) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv13 - 1, EnemyAttr.enemy_Power_Lv13 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv13;
			this.maxHp = EnemyAttr.enemy_Hp_Lv13;
		}
		if ((((this.gameLogic.difficulty == 14) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv14 - 1, EnemyAttr.enemy_Power_Lv14 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv14;
			this.maxHp = EnemyAttr.enemy_Hp_Lv14;
		}
		if ((((this.gameLogic.difficulty == 15) ? 1 : 0) != 0)) {
			this.atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv15 - 1, EnemyAttr.enemy_Power_Lv15 + 1);
			this.hp = EnemyAttr.enemy_Hp_Lv15;
			this.maxHp = EnemyAttr.enemy_Hp_Lv15;
		}
		// For a level outside 1 to 15, no branch matches, so atk and hp keep their values from
		// before the call and still go through this scaling: atk times 1.5, truncated, and hp and
		// maxHp doubled.
		this.atk = (int)(this.atk * 1.5f);
		this.hp *= 2;
		this.maxHp *= 2;
	}
	
	/// <summary>
	/// Runs each Update while the bar is enabled. hpBar01 jumps to hp/maxHp when hp changes.
	/// hpBar02 eases toward 0.003 below it at a rate of 5.5 per second unless YieldHp has paused
	/// it. The bar's y scale grows or shrinks at 8 per second between 0 and 0.873. Example: hp 30
	/// of 60 sets hpBar01 to 0.5, and a hidden bar takes about 0.11 s to open fully.
	/// </summary>
	public virtual void  HpBarCtrl ()
	{
		if ((((this.hp != this.oldHp) ? 1 : 0) != 0)) {
			// Multiplying by 1.0f makes the division floating point; integer division would give 0
			// for any hp below maxHp.
			this.hpBar01.Value = this.hp * 1.0f / this.maxHp;
			this.oldHp = this.hp;
		}
		if ((((this.hpBar02.Value > this.hpBar01.Value && this.canHp02 == true) ? 1 : 0) != 0)) {
			this.hpBar02.Value = Mathf.Lerp(this.hpBar02.Value, this.hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		}
		if ((((this.showBar == true) ? 1 : 0) != 0)) {
			if (!(((this.hpBarTrans.localScale.y >= 0.873f) ? 1 : 0) != 0)) {
				float a = this.hpBarTrans.localScale.y + Time.deltaTime * 8;
				Vector3 b = this.hpBarTrans.localScale;
				b.y = a;
				this.hpBarTrans.localScale = b;
			}
			if ((((this.hpBarTrans.localScale.y > 0.873f) ? 1 : 0) != 0)) {
				float a = 0.873f;
				Vector3 b = this.hpBarTrans.localScale;
				b.y = a;
				this.hpBarTrans.localScale = b;
			}
		}
		else {
			if ((((this.hpBarTrans.localScale.y > 0) ? 1 : 0) != 0)) {
				float a = this.hpBarTrans.localScale.y - Time.deltaTime * 8;
				Vector3 b = this.hpBarTrans.localScale;
				b.y = a;
				this.hpBarTrans.localScale = b;
			}
			if ((((this.hpBarTrans.localScale.y < 0) ? 1 : 0) != 0)) {
				int a = 0;
				Vector3 b = this.hpBarTrans.localScale;
				b.y = a;
				this.hpBarTrans.localScale = b;
			}
		}
	}
	
	/// <summary>
	/// Restarted by name on every hit, so the trailing bar resumes 0.35 s after the latest hit.
	/// </summary>
	public virtual System.Collections.IEnumerator  YieldHp ()
	{
		this.canHp02 = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.35f);
		}
		this.canHp02 = true;
	}
	
	/// <summary>
	/// Restarted by name on every hit, so the bar stays open until 2.5 s after the latest hit.
	/// </summary>
	public virtual System.Collections.IEnumerator  ShowHpBar ()
	{
		this.showBar = true;
		{
			yield return new UnityEngine.WaitForSeconds(2.5f);
		}
		this.showBar = false;
	}
	
	/// <summary>
	/// Pool spawn callback that readies a reused instance. It restores steals, head bones and shock
	/// state, registers with GameLogic, rolls stats by difficulty and hides the bar. It also clears
	/// knockback, attack, burn and tint state, stops coroutines left from the last life, and
	/// returns to layer 9.
	/// </summary>
	public virtual void  OnSpawned ()
	{
		this.stealNum = this.gameLogic.stealNum;
		// Provisional damage of 5 to 9 (the int Range excludes 10), which Difficulty replaces when
		// the level is 1 to 15.
		this.atk = UnityEngine.Random.Range(5, 10);
		this.thisAnim.HideBone("Head", false);
		this.thisAnim.HideBone("Eye", false);
		this.electricRender.enabled = false;
		this.electric = false;
		this.electricTime = 0;
		this.selectPlayer = true;
		this.ArrayAdd();
		this.gameLogic.enemyCount = this.gameLogic.enemyCount + 1;
		this.gameLogic.totleCount = this.gameLogic.totleCount + 1;
		this.Difficulty();
		if ((((this.hpBar_enable == true) ? 1 : 0) != 0)) {
			this.hpBar02.Value = 1;
			int a = 0;
			Vector3 b = this.hpBarTrans.localScale;
			b.y = a;
			this.hpBarTrans.localScale = b;
			this.showBar = false;
		}
		else {
			int a = 0;
			Vector3 b = this.hpBarTrans.localScale;
			b.y = a;
			this.hpBarTrans.localScale = b;
		}
		this.ai = true;
		this.atkMode = false;
		this.fall = false;
		this.fallDead = false;
		// Stopping every coroutine here ends timers from the previous life, such as AllowAtk, the
		// knockback layer changes or the hp bar timers.
		this.StopAllCoroutines();
		this.firstDead = true;
		this.behead = false;
		this.burn = false;
		this.burn02 = false;
		this.burnTime = 0;
		this.modifyColor.ColorRecover();
		((Component)(this)).gameObject.layer = 9;
	}
	
	/// <summary>
	/// Takes the first empty slot of GameLogic's five enemys entries; with all five taken, the
	/// enemy is not registered.
	/// </summary>
	public virtual void  ArrayAdd ()
	{
		if (((this.gameLogic.enemys[0] == (UnityEngine.Object)null) ? 1 : 0) != 0) {
			this.gameLogic.enemys[0] = ((Component)(this)).gameObject;
		}
		else {
			if (((this.gameLogic.enemys[1] == (UnityEngine.Object)null) ? 1 : 0) != 0) {
				this.gameLogic.enemys[1] = ((Component)(this)).gameObject;
			}
			else {
				if (((this.gameLogic.enemys[2] == (UnityEngine.Object)null) ? 1 : 0) != 0) {
					this.gameLogic.enemys[2] = ((Component)(this)).gameObject;
				}
				else {
					if (((this.gameLogic.enemys[3] == (UnityEngine.Object)null) ? 1 : 0) != 0) {
						this.gameLogic.enemys[3] = ((Component)(this)).gameObject;
					}
					else {
						if (((this.gameLogic.enemys[4] == (UnityEngine.Object)null) ? 1 : 0) != 0) {
							this.gameLogic.enemys[4] = ((Component)(this)).gameObject;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the first slot holding this enemy; with no match, the array is left unchanged.
	/// </summary>
	public virtual void  ArrayRemove ()
	{
		if (((this.gameLogic.enemys[0] == (UnityEngine.Object)((Component)(this)).gameObject) ? 1 : 0) != 0) {
			this.gameLogic.enemys[0] = null;
		}
		else {
			if (((this.gameLogic.enemys[1] == (UnityEngine.Object)((Component)(this)).gameObject) ? 1 : 0) != 0) {
				this.gameLogic.enemys[1] = null;
			}
			else {
				if (((this.gameLogic.enemys[2] == (UnityEngine.Object)((Component)(this)).gameObject) ? 1 : 0) != 0) {
					this.gameLogic.enemys[2] = null;
				}
				else {
					if (((this.gameLogic.enemys[3] == (UnityEngine.Object)((Component)(this)).gameObject) ? 1 : 0) != 0) {
						this.gameLogic.enemys[3] = null;
					}
					else {
						if (((this.gameLogic.enemys[4] == (UnityEngine.Object)((Component)(this)).gameObject) ? 1 : 0) != 0) {
							this.gameLogic.enemys[4] = null;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Message handler that switches ProcessAI to the atkTime timer.
	/// </summary>
	public virtual void  AtkStart ()
	{
		this.atkStart = true;
	}
	
	/// <summary>
	/// Pool despawn callback: lowers GameLogic's live count, credits a kill and drops atkStart.
	/// </summary>
	public virtual void  OnDespawned ()
	{
		this.gameLogic.enemyCount = this.gameLogic.enemyCount - 1;
		this.gameLogic.KillCountAdd();
		this.atkStart = false;
	}
	
	/// <summary>
	/// Hit sounds: the hurt cry on about 25% of hits while hp is not negative, HitGround on about
	/// 15% and Hit otherwise, and HitFresh every time.
	/// </summary>
	public virtual void  SoundFX ()
	{
		float r = UnityEngine.Random.value;
		if (!(((r <= 0.75f) ? 1 : 0) != 0) && this.hp >= 0) {
			AudioController.Play("EnemyHurt");
		}
		float w = UnityEngine.Random.value;
		if (!(((w <= 0.85f) ? 1 : 0) != 0)) {
			AudioController.Play("HitGround");
		}
		else {
			AudioController.Play("Hit");
		}
		AudioController.Play("HitFresh");
	}
	
	/// <summary>
	/// Message handler that queues a retarget to the player for the next Update.
	/// </summary>
	public virtual void  SelectPlayer ()
	{
		this.selectPlayer = true;
	}
	
	/// <summary>
	/// Message handler that queues a retarget to a random friend for the next Update.
	/// </summary>
	public virtual void  SelectFriend ()
	{
		this.selectFriend = true;
	}
	
	/// <summary>
	/// Direct retarget. An enemy holding atkStart also leaves its enemys slot, and GameLogic gets
	/// Select; atkStart itself stays set.
	/// </summary>
	public virtual void  SelectTarget (Transform target)
	{
		this.targetTrans = target;
		this.shareAttr = ((ShareAttr)(((Component)(target)).gameObject.GetComponent(typeof(ShareAttr))));
		if ((((this.atkStart == true) ? 1 : 0) != 0)) {
			this.ArrayRemove();
			this.gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Throw sequence. It cancels attacks, plays Fall01, turns off gravity, and places the body
	/// 0.08 above the target, 0.01 toward the side the target faces, facing that same way. After
	/// 0.19 s gravity returns, the enemy turns around, and ProcessHpFallThrow applies the damage
	/// and the throw knockback.
	/// </summary>
	public virtual System.Collections.IEnumerator  ThrowBody (int damege)
	{
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		this.thisAnim.Play("Fall01");
		this.useGrav = false;
		if (!(((this.shareAttr.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
			this.thisTransform.position = this.targetTrans.position + new Vector3(- 0.01f, 0.08f, 0);
			float a = - 0.000992f;
			Vector3 b = this.thisAnimTrans.localScale;
			b.x = a;
			this.thisAnimTrans.localScale = b;
			{
				yield return new UnityEngine.WaitForSeconds(0.19f);
			}
			this.useGrav = true;
			float a1 = 0.000992f;
			Vector3 b1 = this.thisAnimTrans.localScale;
			b1.x = a1;
			this.thisAnimTrans.localScale = b1;
			this.ProcessHpFallThrow(damege);
		}
		else {
			this.thisTransform.position = this.targetTrans.position + new Vector3(0.01f, 0.08f, 0);
			float a = 0.000992f;
			Vector3 b = this.thisAnimTrans.localScale;
			b.x = a;
			this.thisAnimTrans.localScale = b;
			{
				yield return new UnityEngine.WaitForSeconds(0.19f);
			}
			this.useGrav = true;
			float a1 = - 0.000992f;
			Vector3 b1 = this.thisAnimTrans.localScale;
			b1.x = a1;
			this.thisAnimTrans.localScale = b1;
			this.ProcessHpFallThrow(damege);
		}
	}
	
	/// <summary>
	/// Death blink that toggles the renderer with gaps shrinking from 0.11 s to 0.03 s, about 0.89
	/// s in all. It then despawns the body and its shadow, leaves smoke for 1 s, and drops food or
	/// bijou one time in six each and a coin otherwise.
	/// </summary>
	public virtual System.Collections.IEnumerator  Twink ()
	{
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.11f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.093f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.08f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.07f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.06f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.04f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = false;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		this.animRender.enabled = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.03f);
		}
		 // The lines after Despawn still run in this coroutine step, using the transform's
		 // position at that moment for the smoke and the drop.
		 PathologicalGames.PoolManager.Pools["Enemy"].Despawn(this.thisTransform);
		this.spawnShadow.DeSpawn();
		this.deadSmokeInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.deadSmokePrefab, this.thisTransform.position + new Vector3(0, 0, - 0.02f), Quaternion.Euler(0, 0, 0));
		 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.deadSmokeInstance, 1);
		int i = UnityEngine.Random.Range(0, 6);
		if (((i == 0) ? 1 : 0) != 0) {
			this.foodInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
		}
		else {
			if (((i == 1) ? 1 : 0) != 0) {
				this.bijouInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.bijouPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			else {
				this.coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			}
		}
	}
	
	/// <summary>
	/// Freeze started by name from IceHurt, so FreezeBreak can stop it. It opens the 0.25 s
	/// FirstFreeze window, cancels burns and attacks, plays a freeze clip, and spawns the ice.
	/// After 6 s it stops the clips and shatters the ice if the ice is still held.
	/// </summary>
	public virtual System.Collections.IEnumerator  Freeze ()
	{
		this.StopCoroutine("FirstFreeze");
		this.StartCoroutine("FirstFreeze");
		this.burn = false;
		this.burn02 = false;
		this.modifyColor.ColorRecover();
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		// Random.Range(1, 3) with int arguments gives 1 or 2, an even pick between Freeze01 and
		// Freeze02.
		int r = UnityEngine.Random.Range(1, 3);
		if (((r == 1) ? 1 : 0) != 0) {
			this.thisAnim.Play("Freeze01");
		}
		else {
			this.thisAnim.Play("Freeze02");
		}
		this.iceFreezeInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.iceFreezePrefab, this.thisTransform.position + new Vector3(0, 0, - 0.02f), Quaternion.Euler(0, 0, 0));
		AudioController.Play("IceFreeze");
		{
			yield return new UnityEngine.WaitForSeconds(6);
		}
		this.thisAnim.Stop("Freeze01");
		this.thisAnim.Stop("Freeze02");
		if (this.iceFreezeInstance != (UnityEngine.Object)null) {
			((Component)(this.iceFreezeInstance)).SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			this.iceFreezeInstance = null;
		}
	}
	
	/// <summary>
	/// Keeps firstFreeze true for the first 0.25 s of a freeze.
	/// </summary>
	public virtual System.Collections.IEnumerator  FirstFreeze ()
	{
		this.firstFreeze = true;
		{
			yield return new UnityEngine.WaitForSeconds(0.25f);
		}
		this.firstFreeze = false;
	}
	
	/// <summary>
	/// Ends a freeze early. It stops the Freeze coroutine and shatters the held ice; the freeze
	/// clip is left to the caller to stop.
	/// </summary>
	public virtual void  FreezeBreak ()
	{
		this.StopCoroutine("Freeze");
		if (this.iceFreezeInstance != (UnityEngine.Object)null) {
			((Component)(this.iceFreezeInstance)).SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			this.iceFreezeInstance = null;
		}
	}
	
	/// <summary>
	/// Routes ice damage. Standing and frozen: in the first 0.25 s the hit deals freeze damage and
	/// keeps the ice; later it shatters the ice and launches the enemy. Standing and not frozen:
	/// 10% launch, 90% freeze. Knocked down: shatter any ice and launch.
	/// </summary>
	public virtual void  IceHurt (int damage)
	{
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Throw");
		if (this.fallAlive == false && this.fallDead == false) {
			if (this.thisAnim.IsPlaying("Freeze01") == true || this.thisAnim.IsPlaying("Freeze02") == true) {
				if ((((this.firstFreeze == true) ? 1 : 0) != 0)) {
					this.StartCoroutine("ProcessHpFreeze", damage);
				}
				else {
					this.StopCoroutine("Freeze");
					this.thisAnim.Stop("Freeze01");
					this.thisAnim.Stop("Freeze02");
					((Component)(this.iceFreezeInstance)).SendMessage("Break", SendMessageOptions.DontRequireReceiver);
					this.StartCoroutine("ProcessHpAir", damage);
				}
			}
			else {
				this.FreezeBreak();
				float r = UnityEngine.Random.value;
				if (!(((r <= 0.9f) ? 1 : 0) != 0)) {
					this.StartCoroutine("ProcessHpAir", damage);
				}
				else {
					this.StartCoroutine("Freeze");
				}
			}
		}
		else {
			this.FreezeBreak();
			this.StartCoroutine("ProcessHpAir", damage);
		}
	}
	
	/// <summary>
	/// Starts or restarts fire for dur seconds with the burn tint, replacing any electric
	/// afterglow.
	/// </summary>
	public virtual void  Burn (float dur)
	{
		this.electricRender.enabled = false;
		this.burn02 = false;
		this.burnTime = 0;
		this.burnDur = dur;
		this.burn = true;
		this.modifyColor.BurnColor();
	}
	
	/// <summary>
	/// Starts or restarts the electric afterglow for dur seconds with the overlay shown, replacing
	/// any fire.
	/// </summary>
	public virtual void  Burn02 (float dur)
	{
		this.electricRender.enabled = true;
		this.burn = false;
		this.burnTime = 0;
		this.burnDur = dur;
		this.burn02 = true;
		this.modifyColor.BurnColor();
	}
	
	/// <summary>
	/// Shows a Query marker 0.15 above on the facing side, parented to the body so it follows, at
	/// scale 1.3 for 1 s. An x scale of exactly zero shows nothing.
	/// </summary>
	public virtual void  Query ()
	{
		Transform queryInstance01;
		Transform queryInstance02;
		if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			queryInstance01 =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.queryPrefab, this.thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), Quaternion.identity, this.thisTransform);
			queryInstance01.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance01, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
		}
		else {
			if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
				queryInstance02 =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.queryPrefab, this.thisTransform.position + new Vector3(-0.07f, 0.15f, 0.07f), Quaternion.identity, this.thisTransform);
				queryInstance02.localScale = new Vector3(1.3f, 1.3f, 1.3f);
				 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance02, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
			}
		}
	}
	
	/// <summary>
	/// Query after a random 0.5 to 1 s delay.
	/// </summary>
	public virtual System.Collections.IEnumerator  Query02 ()
	{
		float r = UnityEngine.Random.Range(0.5f, 1);
		{
			yield return new UnityEngine.WaitForSeconds(r);
		}
		this.Query();
	}
	
	/// <summary>
	/// After 0.4 s, shows Query when Random.value is at or below 0.5, and Angry otherwise.
	/// </summary>
	public virtual System.Collections.IEnumerator  DodgeFace ()
	{
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
		}
		float r = UnityEngine.Random.value;
		if (!(((r > 0.5f) ? 1 : 0) != 0)) {
			this.Query();
		}
		else {
			this.Angry();
		}
	}
	
	/// <summary>
	/// Angry marker placed like Query. When the facing is negative, its x scale is negated so it
	/// mirrors with the body.
	/// </summary>
	public virtual void  Angry ()
	{
		Transform angryInstance01;
		Transform angryInstance02;
		if (!(((this.thisAnimTrans.localScale.x <= 0) ? 1 : 0) != 0)) {
			angryInstance01 =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.angryPrefab, this.thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), Quaternion.identity, this.thisTransform);
			angryInstance01.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance01, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
		}
		else {
			if (!(((this.thisAnimTrans.localScale.x >= 0) ? 1 : 0) != 0)) {
				angryInstance02 =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.angryPrefab, this.thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), Quaternion.identity, this.thisTransform);
				angryInstance02.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
				 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance02, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
			}
		}
	}
	
	/// <summary>
	/// Message handler that snaps the body to the floor and marks it grounded at once, without
	/// waiting for Update's clamp.
	/// </summary>
	public virtual void  IsGround ()
	{
		Vector3 groundPos = this.thisTransform.position;
		groundPos.y = this.groundHeight;
		this.thisTransform.position = groundPos;
		this.isGround = true;
	}
	
	public virtual void  StartHurt ()
	{
		this.startHurt = true;
	}
	
	public virtual void  Main ()
	{
	}
	
}
