/*
 * Drives one allied fighter. It registers in GameLogic's friends slots and picks a target from its
 * enemys slots. It then steers with a few movement states, swings melee attacks that reach enemies
 * through sphere casts and SendMessage, and reacts to hits with a knock-up bounce sequence that
 * ends in recovery or death. Update handles targeting, throw-hit sweeps, starting the fall
 * coroutines and snapping to the ground. LateUpdate applies gravity, runs facing, animation and
 * AI, and turns queued jump flags into vertical speed. Coroutines are started and stopped by
 * string name, so those strings must match the method names exactly.
 */
using PathologicalGames;
using System;
using UnityEngine;

[Serializable]
public class FriendCtrl : MonoBehaviour
{
	/// <summary>
	/// When true, the first collider struck by the next melee swing always receives SelectTarget,
	/// and the flag is then cleared; otherwise that collider gets it only on a 30% roll.
	/// </summary>
	public bool hate;

	/// <summary>
	/// Set by FirstGo once no enemies remain. While true, Update calls GoAway every frame and
	/// LateUpdate skips facing, animation and AI; OnDespawned clears it.
	/// </summary>
	public bool cutThru;

	/// <summary>
	/// Lets FirstGo set cutThru; cleared when the first FirstGo run finishes and re-armed by
	/// OnSpawned.
	/// </summary>
	private bool firstGo;

	/// <summary>
	/// Set on spawn and cleared on despawn. While set, ProcessAI advances atkTime toward melee
	/// mode; while clear, it advances atkTime2 toward nearMode instead.
	/// </summary>
	public bool atkStart;

	/// <summary>
	/// Overwritten in Awake. Update snaps the body to this height whenever it sits at or below it
	/// plus 0.01.
	/// </summary>
	public float groundHeight;

	/// <summary>
	/// Starting hit points, copied into hp by OnSpawned.
	/// </summary>
	public int hpSet;

	public int hp;

	/// <summary>
	/// Sprite name looked up on the spawned head object when a death rolls a behead.
	/// </summary>
	public string headName;

	public bool headUseBloody;

	/// <summary>
	/// Layers hit by the melee sphere casts in Attack01 and Attack02; throwHitMask is used only by
	/// the sweep in Update while canThrowHit is set.
	/// </summary>
	public LayerMask hitMask;

	public LayerMask throwHitMask;

	public GameObject animObj;

	public GameObject parObj;

	public GameObject parObjFall;

	public GameObject playerObj;

	private ShareAttr shareAttr;

	public GameObject gl;

	public GameObject cameraObj;

	private CameraCtrl cameraCtrl;

	private CameraShake cameraShake;

	public Renderer faceRenderer;

	public float moveSpeed;

	public float jumpSpeed;

	/// <summary>
	/// Vertical speed applied once by LateUpdate when a knock-down starts while the body is already
	/// airborne, in place of jumpSpeed.
	/// </summary>
	public float jumpSpeed2;

	/// <summary>
	/// Gates gravity in LateUpdate; the constructor sets it true and nothing in this class clears
	/// it.
	/// </summary>
	private bool useGrav;

	/// <summary>
	/// One-shot switch for ReBound: the first boundary touch during a fall reverses fallX and
	/// clears it, so a body that keeps overlapping the edge is not flipped back every frame.
	/// DamageText and DamageTextThrow re-arm it on each hit.
	/// </summary>
	public bool reBound;

	private Transform enemyHeadPrefab;

	private Transform enemyHeadInstance;

	/// <summary>
	/// Horizontal knock-back magnitude rolled by each ApplyDamage coroutine; fallX carries it with
	/// a sign, and fallSpeedz gives sideways drift only for beheaded deaths.
	/// </summary>
	private float fallSpeedx;

	private float fallSpeedz;

	private float fallX;

	/// <summary>
	/// Subtracted from verticalSpeed once per second of airtime in LateUpdate.
	/// </summary>
	public float gravity;

	public bool isGround;

	/// <summary>
	/// fallAlive marks a survivable knock-down and fallDead a fatal one; while either is set,
	/// Update runs Fall or FallDead each frame. fall stays true until AllowAtk finishes and blocks
	/// AI, facing and normal animation in LateUpdate.
	/// </summary>
	public bool fallAlive;

	public bool fall;

	public bool fallDead;

	/// <summary>
	/// Picks fall01 or fall02 in Fall and FallDead; FallAnim flips it at each bounce so the two
	/// clips alternate.
	/// </summary>
	public bool fallAnim;

	/// <summary>
	/// Set by Update while falling and airborne, and consumed by LateUpdate on landing to count one
	/// bounce.
	/// </summary>
	private bool jumped;

	public bool ai;

	public float testTime;

	/// <summary>
	/// Rebounds left in the current knock-down. The ApplyDamage coroutines set it to 2 to 5, and it
	/// drops by one on each landing that finds it above zero.
	/// </summary>
	public int fallCount;

	/// <summary>
	/// jump is queued by Fall or FallDead on a grounded frame and launches in LateUpdate; jumpAir
	/// launches with jumpSpeed2 at once, even in midair.
	/// </summary>
	private bool jump;

	private bool jumpAir;

	/// <summary>
	/// Set by Fall or FallDead when a grounded bounce is still due, so the next landing in
	/// LateUpdate decrements fallCount only once.
	/// </summary>
	private bool fallCounting;

	/// <summary>
	/// Per-second vertical velocity. It is added into every movement vector and zeroed while
	/// grounded.
	/// </summary>
	public float verticalSpeed;

	/// <summary>
	/// Distance thresholds read in ProcessAI: below limitRange the state becomes Jink, between
	/// dodgeRange and followStopRange it becomes Wander, beyond followRange it becomes Follow, and
	/// below dodgeRange nearMode may trigger FollowAttack.
	/// </summary>
	public float limitRange;

	public float dodgeRange;

	public float followStopRange;

	public float followRange;

	private Transform targetTrans;

	public Transform thisTransform;

	public Transform moveCtrl;

	private GameLogic gameLogic;

	private Renderer thisRender;

	private Animation thisAnim;

	public Transform thisAnimTrans;

	/// <summary>
	/// Per-frame displacement built by the movement methods. ProcessAnimation reads its x and z to
	/// choose the run, move or idle clip and playback direction.
	/// </summary>
	public Vector3 movement;

	/// <summary>
	/// Displacement used by AnimMove while an attack or hurt clip plays.
	/// </summary>
	private Vector3 animMove;

	private SiegeLogic sL;

	/// <summary>
	/// Rolled as 0 or 1 by ProcessAI; both values currently lead to FollowAttack.
	/// </summary>
	private int atkRandom;

	/// <summary>
	/// Current durations for the random re-rolls: zPos drift, the canMove toggle, the wander
	/// direction and the run/move gait switch.
	/// </summary>
	private float zPosInterval;

	private float moveInterval;

	private float posInterval;

	private float switchInterval;

	/// <summary>
	/// Direction components for Wander. wanderX and wanderZ index it, giving -1, -0.5, 0.5 or 1 on
	/// each axis, never 0.
	/// </summary>
	private UnityScript.Lang.Array posArray;

	private float atkTimeInterval;

	private float atkTimeInterval2;

	/// <summary>
	/// Guards the once-per-life death bookkeeping in the ProcessHp family; OnSpawned resets it.
	/// </summary>
	private bool firstDead;

	/// <summary>
	/// Set by FirstDeadDo on a behead roll. It makes ApplyDamageFallDead use a faster knock-back
	/// with z drift and makes FallDead send TwinkBehead.
	/// </summary>
	private bool behead;

	/// <summary>
	/// True while a melee approach is under way. It suppresses state selection and siege moves in
	/// ProcessAI, and Attack01, Attack02 and Throw clear it when they finish.
	/// </summary>
	public bool atkMode;

	/// <summary>
	/// Siege move requests. Each one makes ProcessAI call the matching Siege method until the
	/// target x is reached; ProcessAI clears all of them in attack mode, and ReBound clears them at
	/// the stage edges.
	/// </summary>
	public bool siegeLeft01;

	public bool siegeLeft02;

	public bool siegeRight01;

	public bool siegeRight02;

	/// <summary>
	/// Labels compared with state; the comparison is by string content, so the Wander value written
	/// by the attack coroutines matches state_Wander.
	/// </summary>
	private string state_Jink;

	private string state_Wander;

	private string state_Follow;

	/// <summary>
	/// Current AI mode label. FollowAttack and FollowThrow write Attack or Throw, which blocks the
	/// siege calls at the end of ProcessAI.
	/// </summary>
	public string state;

	/// <summary>
	/// When false, Jink and Wander build a zero movement, which ProcessAnimation shows as idle.
	/// </summary>
	public bool canMove;

	/// <summary>
	/// Gait choice: true selects the run clip at speed 0.204, false the move clip at 0.078.
	/// </summary>
	private bool runOrMove;

	/// <summary>
	/// Recomputed every Update from the clips playing. It blocks translation in the movement
	/// methods and FlipCharacter, and it enables AnimMove.
	/// </summary>
	private bool isAttack;

	public float atkTime;

	public float atkTime2;

	/// <summary>
	/// Elapsed-time counters compared against the matching interval fields and reset to zero when
	/// they fire.
	/// </summary>
	private float moveSwitchTime;

	private float moveTime;

	private float zPosTime;

	private float zPos;

	private float posTime;

	/// <summary>
	/// Indexes 0 to 3 into posArray, re-rolled by Wander every 1.5 seconds after the first.
	/// </summary>
	private int wanderX;

	private int wanderZ;

	/// <summary>
	/// Requests a new target; Update keeps retrying random enemy slots each frame until it hits a
	/// filled slot.
	/// </summary>
	private bool select;

	private AudioController publicAudio;

	private Transform boundryLeft;

	private Transform boundryRight;

	private int i;

	/// <summary>
	/// Set after atkTime2 fires while atkStart is clear and enemies remain. It makes ProcessAI call
	/// FollowAttack whenever the target is inside dodgeRange; a finished melee swing clears it.
	/// </summary>
	public bool nearMode;

	private int a;

	/// <summary>
	/// Shared result buffers for every sphere cast in this class. Each cast overwrites them, so
	/// they hold nothing between calls.
	/// </summary>
	private RaycastHit[] hits;

	private RaycastHit hit;

	private Transform damagePrefab;

	private Transform damageInstance;

	private Transform flashPrefab;

	private Transform flashInstance;

	private Transform flashPrefabNew;

	private Transform flashInstanceNew;

	private ParticleSystem par;

	private ParticleSystem parFall;

	private int f;

	private Vector3 fallMove;

	private tk2dTextMesh textMesh;

	private Transform cutterPrefab;

	private Transform cutterInstance;

	/// <summary>
	/// Set by ProcessHpFallThrow and cleared at the final landing. While set, Update sweeps ahead
	/// of the body and sends one point of ProcessHpThrowHit to anything on throwHitMask.
	/// </summary>
	private bool canThrowHit;

	/// <summary>
	/// Unity runs this before serialized values load, so inspector values for public fields such as
	/// reBound, ai and canMove replace these defaults.
	/// </summary>
	public FriendCtrl()
	{
		firstGo = true;
		useGrav = true;
		reBound = true;
		ai = true;
		firstDead = true;
		state_Jink = "Jink";
		state_Wander = "Wander";
		state_Follow = "Follow";
		canMove = true;
	}

	public virtual void Awake()
	{
		// Caches the shared scene objects and this object's own components by tag or type.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		parFall = (ParticleSystem)parObjFall.GetComponent(typeof(ParticleSystem));
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
		// Replaces any inspector value, so every instance uses the same floor height.
		groundHeight = 0.1981766f;
		cameraObj = GameObject.FindWithTag("CameraRoot");
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		thisRender = (Renderer)GetComponent(typeof(Renderer));
		thisAnim = (Animation)animObj.GetComponent(typeof(Animation));
		thisAnimTrans = (Transform)thisAnim.GetComponent(typeof(Transform));
		sL = (SiegeLogic)gameObject.GetComponent(typeof(SiegeLogic));
		// Random.Range with int bounds excludes the maximum, so pick is 0 or 1, an even coin flip
		// for the starting gait.
		int pick = UnityEngine.Random.Range(0, 2);
		if (pick == 0)
		{
			runOrMove = true;
		}
		else
		{
			runOrMove = false;
		}
	}

	public virtual void Start()
	{
		// The Player is only a placeholder target: shareAttr stays null until Update selects an
		// enemy, and ProcessAI does not run before that.
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		enemyHeadPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		// Locomotion clips sit on layer 1, attacks and throws on 2, and hurt, fall and laugh on 4.
		// Unity's Animation component gives higher layers priority, so reactions override attacks
		// and attacks override walking.
		thisAnim["idle"].speed = 1;
		thisAnim["idle"].layer = 1;
		thisAnim["run"].speed = 4;
		thisAnim["run"].layer = 1;
		thisAnim["move"].speed = 5;
		thisAnim["move"].layer = 1;
		thisAnim["runAway01"].speed = 5;
		thisAnim["runAway01"].layer = 1;
		thisAnim["runAway02"].speed = 5;
		thisAnim["runAway02"].layer = 1;
		thisAnim["runAway03"].speed = 5;
		thisAnim["runAway03"].layer = 1;
		thisAnim["attack01r"].speed = 4.5f;
		thisAnim["attack01r"].layer = 2;
		thisAnim["attack01"].speed = 4.5f;
		thisAnim["attack01"].layer = 2;
		thisAnim["attack02r"].speed = 4.5f;
		thisAnim["attack02r"].layer = 2;
		thisAnim["attack02"].speed = 4.5f;
		thisAnim["attack02"].layer = 2;
		thisAnim["throwR"].speed = 3;
		thisAnim["throwR"].layer = 2;
		thisAnim["throw"].speed = 3;
		thisAnim["throw"].layer = 2;
		thisAnim["hurt01"].speed = 4;
		thisAnim["hurt01"].layer = 4;
		thisAnim["hurtR"].layer = 4;
		thisAnim["hurtRR"].layer = 4;
		thisAnim["fall01"].layer = 4;
		thisAnim["fall02"].layer = 4;
		thisAnim["fallDown"].layer = 4;
		thisAnim["fallDown"].speed = 2.2f;
		thisAnim["fallDownDead"].layer = 4;
		thisAnim["fallDownDead"].speed = 2.2f;
		thisAnim["laugh"].layer = 4;
		thisAnim["laugh"].speed = 1.2f;
		// Initial re-roll periods; the behaviour methods replace them with random values after
		// each firing.
		zPosInterval = 0.5f;
		moveInterval = 1.5f;
		posInterval = 1;
		switchInterval = 2;
		atkTimeInterval = 0.5f;
		atkTimeInterval2 = 0.5f;
		// Starting random picks: atkRandom is 0 or 1, and wanderX and wanderZ are 0 to 3, matching
		// posArray's four entries.
		atkRandom = UnityEngine.Random.Range(0, 2);
		wanderX = UnityEngine.Random.Range(0, 4);
		wanderZ = UnityEngine.Random.Range(0, 4);
		posArray = new UnityScript.Lang.Array(new object[] { -1, -0.5f, 0.5f, 1 });
	}

	/// <summary>
	/// Update starts this every frame while no enemies remain, so several waiting copies may
	/// overlap. Each copy checks firstGo only when it starts and then waits 0.6 to 1.5 seconds. The
	/// first to finish turns on cutThru, and copies that find firstGo already false do nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator FirstGo()
	{
		if (firstGo)
		{
			float seconds = UnityEngine.Random.Range(0.6f, 1.5f);
			yield return new WaitForSeconds(seconds);
			cutThru = true;
			firstGo = false;
		}
	}

	public virtual void Update()
	{
		int enemyIndex;
		// Tries one of five enemy slots per frame; an empty slot leaves select set, so the next
		// frame rolls again.
		if (select && gameLogic.enemyCount > 0)
		{
			enemyIndex = UnityEngine.Random.Range(0, 5);
			if (gameLogic.enemys[enemyIndex] != null)
			{
				targetTrans = (Transform)gameLogic.enemys[enemyIndex].gameObject.GetComponent(typeof(Transform));
				shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
				select = false;
			}
		}
		// Once the chosen enemy's hp drops to zero or below and others remain, a new target is
		// requested.
		if (shareAttr != null && shareAttr.hp <= 0 && gameLogic.enemyCount > 0)
		{
			select = true;
		}
		if (gameLogic.enemyCount <= 0)
		{
			StartCoroutine(FirstGo());
		}
		if (cutThru)
		{
			GoAway();
		}
		int hitIndex;
		// While a throw-launched body flies, a short cast of radius 0.04 and length 0.02 runs the
		// way it travels. Positive scale means fallX is negative, so the cast points left, and
		// each hit gets one point of ProcessHpThrowHit.
		if (canThrowHit)
		{
			if (!(thisAnimTrans.localScale.x <= 0))
			{
				hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.left, 0.02f, throwHitMask.value);
				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.1f, 0, 0), Color.green, 1);
				for (hitIndex = 0; hitIndex < hits.Length; hitIndex++)
				{
					hit = hits[hitIndex];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.right, 0.02f, throwHitMask.value);
				Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);
				for (hitIndex = 0; hitIndex < hits.Length; hitIndex++)
				{
					hit = hits[hitIndex];
					hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// Marks that the body has left the ground during a knock-down, so the next landing counts
		// as a bounce.
		if (fallAlive || fallDead)
		{
			if (!isGround)
			{
				jumped = true;
			}
		}
		// Any of these clips counts as busy: regular movement stops, FlipCharacter holds facing,
		// and AnimMove applies clip-driven drift instead.
		if (thisAnim.IsPlaying("attack01r") || thisAnim.IsPlaying("attack01") || thisAnim.IsPlaying("attack02r") || thisAnim.IsPlaying("attack02") || thisAnim.IsPlaying("hurt01") || thisAnim.IsPlaying("hurtR") || thisAnim.IsPlaying("hurtRR") || thisAnim.IsPlaying("fallDown") || thisAnim.IsPlaying("fallDownDead") || thisAnim.IsPlaying("fall01") || thisAnim.IsPlaying("fall02") || thisAnim.IsPlaying("throwR") || thisAnim.IsPlaying("throw") || thisAnim.IsPlaying("laugh"))
		{
			isAttack = true;
		}
		else
		{
			isAttack = false;
		}
		// AnimMove runs only outside knock-downs, because Fall and FallDead move the body
		// themselves.
		if (!fallAlive && !fallDead && !fall)
		{
			AnimMove();
		}
		// Fall and FallDead are restarted every frame. Each call runs up to its first yield at
		// once, so each frame advances one step of the knock-down.
		if (fallAlive)
		{
			StartCoroutine(Fall());
		}
		if (fallDead)
		{
			StartCoroutine(FallDead());
		}
		if (fallAlive || fallDead)
		{
			testTime += UnityEngine.Time.deltaTime;
		}
		// Snap to the floor. With groundHeight 0.1981766, any y up to 0.2081766 is pulled to
		// 0.1981766, which also zeroes vertical speed.
		if (!(thisTransform.position.y > groundHeight + 0.01f))
		{
			isGround = true;
			verticalSpeed = 0;
			thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		}
		// Runs after the snap, so on a frame that snapped it sees y equal to groundHeight and
		// leaves isGround true.
		if (!(thisTransform.position.y <= groundHeight + 0.01f))
		{
			isGround = false;
		}
	}

	public virtual void LateUpdate()
	{
		if (!isGround && useGrav)
		{
			// Gravity integrates only in the air. Example with gravity 9 at 60 fps: each frame
			// removes 0.15 from verticalSpeed.
			verticalSpeed = verticalSpeed - gravity * UnityEngine.Time.deltaTime;
		}
		// Facing, gait animation and AI are all skipped during a knock-down; AI also needs a live
		// fighter and a selected target's ShareAttr.
		if (!fall)
		{
			if (!cutThru)
			{
				FlipCharacter();
				ProcessAnimation();
			}
			if (ai && hp > 0 && shareAttr != null && !cutThru)
			{
				ProcessAI();
			}
		}
		if (isGround)
		{
			verticalSpeed = 0;
			// Landing bounce. fallCount is decremented before SecondJumpSpeed reads it, so a count
			// of 3 rebounds at 1.1 to 1.2 next. Once it reaches 0, jumpSpeed keeps its last value.
			// A count of 3 therefore gives three rebounds before the landing that ends the fall.
			if (jumped && fallCounting)
			{
				AudioController.Play("fall");
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				FallAnim();
				int pick = UnityEngine.Random.Range(0, 2);
				if (pick == 0)
				{
					parFall.Play();
				}
				fallCounting = false;
			}
			// Fall set jump earlier this frame in Update, so the launch happens on the same frame
			// the body touches down.
			if (jump)
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		if (jumpAir)
		{
			verticalSpeed = jumpSpeed2;
			jumpAir = false;
		}
		// Returns while x lies strictly between the two boundary markers; touching or passing
		// either one calls ReBound every frame until the body is back inside.
		if (!(thisTransform.position.x <= boundryLeft.position.x))
		{
			if (thisTransform.position.x < boundryRight.position.x)
			{
				return;
			}
		}
		ReBound();
	}

	/// <summary>
	/// At a stage edge it drops every siege request. During a knock-down it reverses the horizontal
	/// fall direction once, as the reBound flag allows.
	/// </summary>
	public virtual void ReBound()
	{
		if (reBound)
		{
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			if (fallAlive || fallDead)
			{
				fallX = -fallX;
				reBound = false;
			}
		}
	}

	/// <summary>
	/// Keeps distance: the vector points from the target to this fighter, with z pushed by zPos.
	/// Every 0.5 to 1 seconds there is a 1 in 10 roll to stand still for the period. Example: self
	/// (2,0,0), target (1,0,0), zPos 1 gives (1,0,1), normalized to (0.707,0,0.707) and then scaled
	/// by moveSpeed and deltaTime.
	/// </summary>
	public virtual void Jink()
	{
		zPosTime += UnityEngine.Time.deltaTime;
		moveTime += UnityEngine.Time.deltaTime;
		if (!(zPosTime < zPosInterval))
		{
			// Random.Range with int bounds gives -1, 0 or 1 here, so the sideways offset is one of
			// three lanes.
			zPos = UnityEngine.Random.Range(-1, 2);
			zPosTime = 0;
			zPosInterval = UnityEngine.Random.Range(0.3f, 1);
		}
		if (!(moveTime < moveInterval))
		{
			i = UnityEngine.Random.Range(0, 10);
			moveTime = 0;
			moveInterval = UnityEngine.Random.Range(0.5f, 1);
			if (i == 0)
			{
				canMove = false;
			}
			else
			{
				canMove = true;
			}
		}
		if (canMove)
		{
			// TransformDirection rotates by this object's rotation; with no rotation the vector
			// passes through unchanged.
			movement = thisTransform.TransformDirection(thisTransform.position.x - targetTrans.position.x, 0, thisTransform.position.z - targetTrans.position.z + zPos);
		}
		else if (!canMove)
		{
			movement = thisTransform.TransformDirection(0, 0, 0);
		}
		// Normalizing first makes horizontal speed equal moveSpeed whatever the distance; vertical
		// speed is added after, so it is not scaled by moveSpeed.
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Walks toward the left01 point of sL and stops once x is within 0.01 of it or past it on the
	/// low side, then clears canMove and its request flag. The three methods below follow the same
	/// pattern with their own point.
	/// </summary>
	public virtual void SiegeLeft01()
	{
		movement = thisTransform.TransformDirection(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x > sL.left01.x + 0.01f))
		{
			canMove = false;
			siegeLeft01 = false;
		}
	}

	public virtual void SiegeLeft02()
	{
		movement = thisTransform.TransformDirection(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x > sL.left02.x + 0.01f))
		{
			canMove = false;
			siegeLeft02 = false;
		}
	}

	public virtual void SiegeRight01()
	{
		movement = thisTransform.TransformDirection(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		// The right-side variants finish when x reaches the point minus 0.01 from below.
		if (!(thisTransform.position.x < sL.right01.x - 0.01f))
		{
			canMove = false;
			siegeRight01 = false;
		}
	}

	public virtual void SiegeRight02()
	{
		movement = thisTransform.TransformDirection(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
		if (!(thisTransform.position.x < sL.right02.x - 0.01f))
		{
			canMove = false;
			siegeRight02 = false;
		}
	}

	/// <summary>
	/// Random strolling: a new posArray direction every posInterval (1 second the first time, then
	/// 1.5), and a 50% roll every 2 seconds on whether to move at all. Example: wanderX 0 and
	/// wanderZ 3 give (-1,0,1).
	/// </summary>
	public virtual void Wander()
	{
		moveTime += UnityEngine.Time.deltaTime;
		posTime += UnityEngine.Time.deltaTime;
		if (!(posTime < posInterval))
		{
			wanderX = UnityEngine.Random.Range(0, 4);
			wanderZ = UnityEngine.Random.Range(0, 4);
			posTime = 0;
			posInterval = 1.5f;
		}
		if (!(moveTime < moveInterval))
		{
			i = UnityEngine.Random.Range(0, 2);
			moveTime = 0;
			moveInterval = 2;
			if (i == 0)
			{
				canMove = false;
			}
			else
			{
				canMove = true;
			}
		}
		if (canMove)
		{
			movement = thisTransform.TransformDirection(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderX]), 0, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(posArray[wanderZ]));
		}
		if (!canMove)
		{
			movement = thisTransform.TransformDirection(0, 0, 0);
		}
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Approach: the vector points from this fighter to the target, with z offset by zPos. canMove
	/// is forced true, so the else branch never runs here.
	/// </summary>
	public virtual void Follow()
	{
		canMove = true;
		zPosTime += UnityEngine.Time.deltaTime;
		if (!(zPosTime < zPosInterval))
		{
			zPos = UnityEngine.Random.Range(-1, 2);
			zPosTime = 0;
			zPosInterval = UnityEngine.Random.Range(0.3f, 1);
		}
		if (canMove)
		{
			movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z + zPos);
		}
		else if (!canMove)
		{
			movement = thisTransform.TransformDirection(0, 0, 0);
		}
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Closes in on the target and swings when aligned. It aims 0.17 to the side of the target it
	/// approaches from and attacks when |dx| is at most 0.18 and |dz| under 0.01. Example: self x
	/// 1.5, target x 1.3 gives an aim of 1.47 and |dx| 0.2, so it keeps moving; at 1.46 |dx| is
	/// 0.16 and AttackTest runs.
	/// </summary>
	public virtual void FollowAttack()
	{
		state = "Attack";
		if (!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
		{
			if (!(thisTransform.position.x <= targetTrans.position.x))
			{
				// The approach vector is rebuilt only while the target's ShareAttr reports it
				// grounded; otherwise last frame's movement is reused.
				if (shareAttr.isGround)
				{
					movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.17f, 0, targetTrans.position.z - thisTransform.position.z);
				}
			}
			else if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				if (shareAttr.isGround)
				{
					movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.17f, 0, targetTrans.position.z - thisTransform.position.z);
				}
			}
		}
		if (!(thisTransform.position.x <= targetTrans.position.x))
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.18f))
			{
				if (!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
				{
					// A target that is knocked down is not struck; instead attack mode ends and
					// horizontal motion stops for this frame.
					if (!shareAttr.fall)
					{
						AttackTest();
					}
					else
					{
						atkMode = false;
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
		}
		else if (!(thisTransform.position.x >= targetTrans.position.x))
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.18f))
			{
				if (!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
				{
					if (shareAttr.isGround)
					{
						if (!shareAttr.fall)
						{
							AttackTest();
						}
						else
						{
							atkMode = false;
							movement.x = 0;
							movement.z = 0;
						}
					}
				}
			}
		}
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Same approach pattern as FollowAttack, but it keeps 0.48 away and throws once |dx| is at
	/// most 0.49 and |dz| under 0.01.
	/// </summary>
	public virtual void FollowThrow()
	{
		state = "Throw";
		if (!(Vector3.Distance(thisTransform.position, targetTrans.position) <= 0))
		{
			if (!(thisTransform.position.x <= targetTrans.position.x))
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.48f, 0, targetTrans.position.z - thisTransform.position.z);
			}
			else if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.48f, 0, targetTrans.position.z - thisTransform.position.z);
			}
		}
		if (!(thisTransform.position.x <= targetTrans.position.x))
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f))
			{
				if (!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
				{
					ThrowTest();
				}
			}
		}
		else if (!(thisTransform.position.x >= targetTrans.position.x))
		{
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.49f))
			{
				if (!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.01f))
				{
					ThrowTest();
				}
			}
		}
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// Each frame this runs the attack timers, chooses a distance-based state, then executes
	/// exactly one kind of movement: a move state, siege moves, or FollowAttack. The order matters
	/// because atkMode set here changes which branches run later in the same call.
	/// </summary>
	public virtual void ProcessAI()
	{
		if (!atkMode)
		{
			if (!isAttack)
			{
				if (atkStart)
				{
					atkTime += UnityEngine.Time.deltaTime;
				}
			}
		}
		if (!nearMode)
		{
			if (!atkStart)
			{
				atkTime2 += UnityEngine.Time.deltaTime;
			}
		}
		// When atkTime reaches its interval (0.5 seconds the first time, then 0.5 to 1), melee
		// mode starts and the clock resets.
		if (!(atkTime < atkTimeInterval))
		{
			atkMode = true;
			atkTime = 0;
			atkTimeInterval = UnityEngine.Random.Range(0.5f, 1);
			atkRandom = UnityEngine.Random.Range(0, 2);
		}
		// atkTime2 resets every period, but it switches nearMode on only while atkStart is clear
		// and enemies remain.
		if (!(atkTime2 < atkTimeInterval2))
		{
			if (!atkStart)
			{
				if (gameLogic.enemyCount > 0)
				{
					nearMode = true;
				}
			}
			atkTime2 = 0;
			atkTimeInterval2 = UnityEngine.Random.Range(0.5f, 1);
			atkRandom = UnityEngine.Random.Range(0, 2);
		}
		if (!atkMode)
		{
			if (!siegeLeft01)
			{
				if (!siegeLeft02)
				{
					if (!siegeRight01)
					{
						if (!siegeRight02)
						{
							// Distance bands are checked in order, so Jink wins over the others.
							// Example with limitRange 0.3, dodgeRange 0.5, followStopRange 1 and
							// followRange 1: distance 0.2 gives Jink, 0.7 gives Wander, 1.4 gives
							// Follow, and 0.4 keeps the previous state.
							if (!(Vector3.Distance(thisTransform.position, targetTrans.position) >= limitRange))
							{
								state = state_Jink;
							}
							else if (!(Vector3.Distance(thisTransform.position, targetTrans.position) <= dodgeRange) && !(Vector3.Distance(thisTransform.position, targetTrans.position) >= followStopRange))
							{
								state = state_Wander;
							}
							else if (!(Vector3.Distance(thisTransform.position, targetTrans.position) <= followRange))
							{
								state = state_Follow;
							}
						}
					}
				}
			}
		}
		// Inside dodgeRange with nearMode on, FollowAttack runs even outside attack mode.
		if (!(Vector3.Distance(thisTransform.position, targetTrans.position) >= dodgeRange))
		{
			if (nearMode)
			{
				FollowAttack();
			}
		}
		if (!atkMode)
		{
			if (!siegeLeft01)
			{
				if (!siegeLeft02)
				{
					if (!siegeRight01)
					{
						if (!siegeRight02)
						{
							string text = state;
							if (text == state_Jink)
							{
								Jink();
							}
							else if (text == state_Wander)
							{
								Wander();
							}
							else if (text == state_Follow)
							{
								Follow();
							}
						}
					}
				}
			}
		}
		if (atkMode)
		{
			siegeLeft01 = false;
			siegeLeft02 = false;
			siegeRight01 = false;
			siegeRight02 = false;
			if (atkRandom == 0)
			{
				FollowAttack();
			}
			if (atkRandom == 1)
			{
				FollowAttack();
			}
		}
		// Siege moves run only when the state is not Attack; the state leaves Attack only when an
		// attack coroutine finishes.
		if (!(state == "Attack"))
		{
			if (siegeLeft01)
			{
				SiegeLeft01();
			}
			if (siegeLeft02)
			{
				SiegeLeft02();
			}
			if (siegeRight01)
			{
				SiegeRight01();
			}
			if (siegeRight02)
			{
				SiegeRight02();
			}
		}
	}

	/// <summary>
	/// Picks the locomotion clip and speed from movement and facing. Random.Range with int bounds
	/// (2, 3) returns 2, so gait re-rolls come every 2 seconds outside attack mode. Attack and
	/// siege moves always use run.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		if (!atkMode)
		{
			moveSwitchTime += UnityEngine.Time.deltaTime;
			if (!(moveSwitchTime < switchInterval))
			{
				int pick = UnityEngine.Random.Range(0, 2);
				moveSwitchTime = 0;
				switchInterval = UnityEngine.Random.Range(2, 3);
				if (pick == 0)
				{
					runOrMove = true;
				}
				else
				{
					runOrMove = false;
				}
			}
		}
		if (atkMode || siegeLeft01 || siegeLeft02 || siegeRight01 || siegeRight02)
		{
			runOrMove = true;
		}
		if (movement.x != 0 || movement.z != 0)
		{
			if (runOrMove)
			{
				thisAnim.CrossFade("run", 0.2f);
				moveSpeed = 0.204f;
			}
			else if (!runOrMove)
			{
				thisAnim.CrossFade("move", 0.2f);
				moveSpeed = 0.078f;
			}
		}
		else if (movement.x == 0 && movement.z == 0)
		{
			thisAnim.CrossFade("idle", 0.2f);
		}
		// A negative clip speed plays the cycle backwards. Facing right (positive scale) while
		// moving -x gives run at -4 so the feet match the motion; negative scale mirrors the rule.
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			if (!(movement.x <= 0))
			{
				thisAnim["run"].speed = 4;
				thisAnim["move"].speed = 5;
			}
			else if (!(movement.x >= 0))
			{
				thisAnim["run"].speed = -4;
				thisAnim["move"].speed = -5;
			}
		}
		if (!(thisAnimTrans.localScale.x >= 0))
		{
			if (!(movement.x <= 0))
			{
				thisAnim["run"].speed = -4;
				thisAnim["move"].speed = -5;
			}
			else if (!(movement.x >= 0))
			{
				thisAnim["run"].speed = 4;
				thisAnim["move"].speed = 5;
			}
		}
	}

	/// <summary>
	/// Turns to face the target: positive x scale when left of it, negative when right of it.
	/// Facing holds while busy clips play, and equal x changes nothing.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if (!isAttack)
		{
			if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				if (!(thisAnimTrans.localScale.x >= 0))
				{
					Vector3 localScale = thisAnimTrans.localScale;
					localScale.x = 0.1054331f;
					thisAnimTrans.localScale = localScale;
				}
				return;
			}
			if (!(thisTransform.position.x <= targetTrans.position.x))
			{
				if (!(thisAnimTrans.localScale.x <= 0))
				{
					Vector3 localScale2 = thisAnimTrans.localScale;
					localScale2.x = -0.1054331f;
					thisAnimTrans.localScale = localScale2;
				}
			}
		}
	}

	/// <summary>
	/// While a busy clip plays on the ground, the body drifts along x at 0.7 times moveCtrl's x
	/// scale per second. The sign is negated when the target is to the right. In the air only
	/// vertical speed applies.
	/// </summary>
	public virtual void AnimMove()
	{
		if (isGround && isAttack)
		{
			if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				animMove.x = -moveCtrl.localScale.x * 0.7f;
			}
			else
			{
				animMove.x = moveCtrl.localScale.x * 0.7f;
			}
			animMove.y = verticalSpeed;
			thisTransform.Translate(animMove * UnityEngine.Time.deltaTime);
		}
		if (!isGround && isAttack)
		{
			animMove.x = 0;
			animMove.y = verticalSpeed;
			animMove.z = 0;
			thisTransform.Translate(animMove * UnityEngine.Time.deltaTime);
		}
	}

	/// <summary>
	/// Two-step melee swing: a 0.35 second wind-up clip, then a sphere cast of radius 0.07 and
	/// length 0.22 in the facing direction. Every collider hit gets a flip message, 5 damage
	/// through ProcessHp, and StageAtk 1; only the first array entry gets SoundFX and the
	/// target-selection roll. Stopped early by any hit taken, since ApplyDamage stops it by name.
	/// </summary>
	public virtual System.Collections.IEnumerator Attack01()
	{
		thisAnim.Play("attack01r", PlayMode.StopAll);
		yield return new WaitForSeconds(0.35f);
		AudioController.Play("Swish");
		thisAnim.Play("attack01", PlayMode.StopAll);
		int i;
		float chance;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			hits = Physics.SphereCastAll(thisTransform.position, 0.07f, Vector3.right, 0.22f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1);
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0)
				{
					hit.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
					if (hate)
					{
						hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						hate = false;
					}
					else
					{
						chance = UnityEngine.Random.value;
						// Random.value of 0.7 or more sends SelectTarget, about a 30% chance per
						// swing.
						if (!(chance < 0.7f))
						{
							hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				// Hits to the right get FlipL, which in this class faces left, so the struck
				// fighter turns toward the attacker.
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position, 0.07f, Vector3.left, 0.22f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1);
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0)
				{
					hit.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
					if (hate)
					{
						hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						hate = false;
					}
					else
					{
						chance = UnityEngine.Random.value;
						if (!(chance < 0.7f))
						{
							hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		// Reached only when the swing completes; this returns control to the move states via
		// Wander.
		atkMode = false;
		nearMode = false;
		state = "Wander";
	}

	/// <summary>
	/// Same flow as Attack01, using the attack02 clips.
	/// </summary>
	public virtual System.Collections.IEnumerator Attack02()
	{
		thisAnim.Play("attack02r", PlayMode.StopAll);
		yield return new WaitForSeconds(0.35f);
		AudioController.Play("Swish");
		thisAnim.Play("attack02", PlayMode.StopAll);
		int i;
		float chance;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			hits = Physics.SphereCastAll(thisTransform.position, 0.07f, Vector3.right, 0.22f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.22f, 0, 0), Color.green, 1);
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0)
				{
					hit.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
					if (hate)
					{
						hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						hate = false;
					}
					else
					{
						chance = UnityEngine.Random.value;
						if (!(chance < 0.7f))
						{
							hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTransform.position, 0.07f, Vector3.left, 0.22f, hitMask.value);
			Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.22f, 0, 0), Color.green, 1);
			for (i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (i == 0)
				{
					hit.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
					if (hate)
					{
						hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						hate = false;
					}
					else
					{
						chance = UnityEngine.Random.value;
						if (!(chance < 0.7f))
						{
							hit.collider.SendMessage("SelectTarget", thisTransform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		atkMode = false;
		nearMode = false;
		state = "Wander";
	}

	/// <summary>
	/// Wind-up of 0.48 seconds, then the throw clip and ThrowCutter. Unlike the melee swings,
	/// nearMode and state are left as they were.
	/// </summary>
	public virtual System.Collections.IEnumerator Throw()
	{
		thisAnim.Play("throwR", PlayMode.StopAll);
		yield return new WaitForSeconds(0.48f);
		AudioController.Play("Swish");
		thisAnim.Play("throw", PlayMode.StopAll);
		ThrowCutter();
		atkMode = false;
	}

	/// <summary>
	/// Starts one of the two swings at random, but only when no busy clip is playing. This keeps a
	/// swing from restarting every frame while FollowAttack stays in range.
	/// </summary>
	public virtual void AttackTest()
	{
		if (!isAttack)
		{
			int pick = UnityEngine.Random.Range(0, 2);
			if (pick == 0)
			{
				StartCoroutine("Attack01");
			}
			else
			{
				StartCoroutine("Attack02");
			}
		}
	}

	public virtual void ThrowTest()
	{
		if (!isAttack)
		{
			StartCoroutine("Throw");
		}
	}

	/// <summary>
	/// Message receivers that turn this fighter to face left or right. They mark it busy until
	/// Update recomputes isAttack from the playing clips.
	/// </summary>
	public virtual void FlipL()
	{
		isAttack = true;
		Vector3 localScale = thisAnimTrans.localScale;
		localScale.x = -0.1054331f;
		thisAnimTrans.localScale = localScale;
	}

	public virtual void FlipR()
	{
		isAttack = true;
		Vector3 localScale = thisAnimTrans.localScale;
		localScale.x = 0.1054331f;
		thisAnimTrans.localScale = localScale;
	}

	/// <summary>
	/// Reaction to a non-lethal grounded hit. It cancels any swing or throw in progress by name,
	/// then restarts hurt01 from its start, since it is stopped before playing, and queues hurtR at
	/// speed 6.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		DamageText((int)damage);
		par.emissionRate = 30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		thisAnim.Stop("hurt01");
		thisAnim.Play("hurt01");
		thisAnim.PlayQueued("hurtR").speed = 6;
	}

	/// <summary>
	/// Starts a survivable knock-down. The roll f picks the bounce count, 5, 3 or 4 on the ground
	/// or 2, 3 or 2 in the air, and FirstJumpSpeed sets the launch speed from it. The body is
	/// thrown opposite to its facing. After 0.8 seconds the object moves to layer 14; AllowAtk
	/// later restores 24.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFall(float damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 5;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 4;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		// For counts 2 to 5 this sets jumpSpeed, for example 1.7 to 1.9 for a count of 5. In
		// midair jumpAir overrides it with jumpSpeed2 on the next LateUpdate.
		FirstJumpSpeed();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		// Facing right (positive scale) gives a negative fallX, so the body flies left, away from
		// what it faces.
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageText((int)damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Same as ApplyDamageFall but with faster knock-back (0.5 to 0.6), launch speeds from
	/// FirstJumpSpeedThrow, and a damage number without hit flashes.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFallThrow(float damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 5;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 4;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		FirstJumpSpeedThrow();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageTextThrow((int)damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Knock-down caused by a thrown body: lower bounce counts (2 or 3), knock-back of 0.2 to 0.3,
	/// and the throw launch speeds.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFallThrowHit(int damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallDead = false;
		fallAlive = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		FirstJumpSpeedThrow();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageTextThrow(damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// One frame of a survivable knock-down, restarted by Update each frame. On the ground with
	/// bounces left it queues a launch. On the ground with none left it plays fallDown, ends
	/// fallAlive and throw sweeps, and starts AllowAtk. Every call ends by moving the body by
	/// fallX, verticalSpeed and fallSpeedz times deltaTime.
	/// </summary>
	public virtual System.Collections.IEnumerator Fall()
	{
		if (isGround)
		{
			if (fallCount > 0)
			{
				fallCounting = true;
			}
		}
		if (isGround)
		{
			if (fallCount > 0)
			{
				jump = true;
			}
		}
		if (fallAnim)
		{
			thisAnim.Play("fall01", PlayMode.StopAll);
		}
		if (!fallAnim)
		{
			thisAnim.Play("fall02", PlayMode.StopAll);
		}
		if (isGround)
		{
			if (fallCount == 0)
			{
				AudioController.Play("fallDown");
				thisAnim.Play("fallDown", PlayMode.StopAll);
				thisAnim.PlayQueued("hurtRR").speed = 6;
				fallAlive = false;
				canThrowHit = false;
				StartCoroutine("AllowAtk");
				// Because fallAlive is now false, Update does not restart Fall; this copy resumes
				// once after 0.1 seconds to apply one last move step.
				yield return new WaitForSeconds(0.1f);
			}
		}
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz;
		thisTransform.Translate(fallMove * UnityEngine.Time.deltaTime);
	}

	/// <summary>
	/// Recovery delay of 1.46 seconds after fallDown before AI resumes and the layer returns to 24.
	/// The ProcessHp family stops it by name when a new hit lands during recovery.
	/// </summary>
	public virtual System.Collections.IEnumerator AllowAtk()
	{
		yield return new WaitForSeconds(1.46f);
		fall = false;
		ai = true;
		gameObject.layer = 24;
	}

	/// <summary>
	/// Starts a fatal knock-down. Beheaded bodies fly faster (0.3 to 0.32) with random z drift of
	/// up to 0.05 either way. Airborne deaths always use 2 bounces.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFallDead(float damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		if (behead)
		{
			fallSpeedx = UnityEngine.Random.Range(0.3f, 0.32f);
			fallSpeedz = UnityEngine.Random.Range(-0.05f, 0.05f);
		}
		else
		{
			fallSpeedx = UnityEngine.Random.Range(0.15f, 0.3f);
			fallSpeedz = 0;
		}
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 5;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 4;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 2;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		FirstJumpSpeed();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageText((int)damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Fatal variant for deaths through ProcessHpFallThrow: throw-range knock-back and launch
	/// speed.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFallDeadThrow(float damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.5f, 0.6f);
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 5;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 4;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 2;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		FirstJumpSpeedThrow();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageTextThrow((int)damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Fatal variant for deaths through ProcessHpThrowHit: smaller bounce counts and knock-back.
	/// </summary>
	public virtual System.Collections.IEnumerator ApplyDamageFallDeadThrowHit(float damage)
	{
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		fall = true;
		fallSpeedx = UnityEngine.Random.Range(0.2f, 0.3f);
		f = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		if (!isGround)
		{
			if (f == 0)
			{
				fallCount = 2;
			}
			if (f == 1)
			{
				fallCount = 3;
			}
			if (f == 2)
			{
				fallCount = 2;
			}
		}
		FirstJumpSpeedThrow();
		if (!isGround)
		{
			jumpAir = true;
		}
		fallAnim = true;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			fallX = -fallSpeedx;
		}
		else
		{
			fallX = fallSpeedx;
		}
		thisAnim.Stop("hurt01");
		thisAnim.Stop("hurtR");
		DamageTextThrow((int)damage);
		par.emissionRate = 40;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14;
	}

	/// <summary>
	/// Fatal counterpart of Fall. On the final landing it plays fallDownDead and moves to layer 14,
	/// then after 1.46 seconds sends Twink or TwinkBehead to its own object.
	/// </summary>
	public virtual System.Collections.IEnumerator FallDead()
	{
		if (isGround)
		{
			if (fallCount > 0)
			{
				fallCounting = true;
			}
		}
		if (isGround)
		{
			if (fallCount > 0)
			{
				jump = true;
			}
		}
		if (fallAnim)
		{
			thisAnim.Play("fall01", PlayMode.StopAll);
		}
		if (!fallAnim)
		{
			thisAnim.Play("fall02", PlayMode.StopAll);
		}
		if (isGround)
		{
			if (fallCount == 0)
			{
				AudioController.Play("fallDown");
				thisAnim.Play("fallDownDead", PlayMode.StopAll);
				gameObject.layer = 14;
				fallDead = false;
				canThrowHit = false;
				yield return new WaitForSeconds(1.46f);
				if (!behead)
				{
					gameObject.SendMessage("Twink");
				}
				if (behead)
				{
					gameObject.SendMessage("TwinkBehead");
				}
			}
		}
		fallMove.x = fallX;
		fallMove.y = verticalSpeed;
		fallMove.z = fallSpeedz;
		thisTransform.Translate(fallMove * UnityEngine.Time.deltaTime);
	}

	/// <summary>
	/// Launch speed for the first bounce, chosen by the starting count. Counts below 2 leave
	/// jumpSpeed unchanged, but the callers only set 2 to 5.
	/// </summary>
	public virtual void FirstJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(1.7f, 1.9f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
	}

	/// <summary>
	/// Speed for each rebound, read after LateUpdate has decremented fallCount, so bounces get
	/// lower as the count falls. At 0 no branch matches and the previous speed is reused for the
	/// final hop.
	/// </summary>
	public virtual void SecondJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(1.4f, 1.5f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		}
		if (fallCount == 1)
		{
			jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
		}
	}

	/// <summary>
	/// Throw-launch speeds, higher than FirstJumpSpeed for counts 4 and 5.
	/// </summary>
	public virtual void FirstJumpSpeedThrow()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(2f, 2.2f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
	}

	public virtual void SecondJumpSpeedThrow()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(1.9f, 2f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(1.7f, 1.8f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.6f, 1.7f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		}
		if (fallCount == 1)
		{
			jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
		}
	}

	/// <summary>
	/// Swaps fallAnim to the clip not currently playing, so the next Fall or FallDead call
	/// alternates fall01 and fall02 on each bounce.
	/// </summary>
	public virtual void FallAnim()
	{
		if (thisAnim.IsPlaying("fall01"))
		{
			fallAnim = false;
		}
		if (thisAnim.IsPlaying("fall02"))
		{
			fallAnim = true;
		}
	}

	/// <summary>
	/// Death bookkeeping run once per life: free the friends slot, shake the camera, decrement
	/// friendCount. A Random.value of 0.93 or more (about 7%) beheads: the face is hidden and a
	/// pooled head is spawned 0.2 above, given headName's sprite and mirrored to the body's facing.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		ArrayRemove();
		cameraCtrl.Shake04();
		gameLogic.friendCount--;
		float value = UnityEngine.Random.value;
		if (value >= 0.93f)
		{
			faceRenderer.enabled = false;
			gameObject.layer = 14;
			behead = true;
			enemyHeadInstance = PoolManager.Pools["Enemy"].Spawn(enemyHeadPrefab, thisTransform.position + new Vector3(0, 0.2f, 0), Quaternion.Euler(0, 0, 0));
			Behead headCtrl = (Behead)enemyHeadInstance.gameObject.GetComponent(typeof(Behead));
			headCtrl.headSprite.spriteId = headCtrl.headSprite.GetSpriteIdByName(headName);
			if (headUseBloody)
			{
				headCtrl.usePar = true;
			}
			else
			{
				headCtrl.usePar = false;
			}
			Vector3 headScale;
			if (!(thisAnimTrans.localScale.x <= 0))
			{
				headScale = enemyHeadInstance.localScale;
				headScale.x = 1;
				enemyHeadInstance.localScale = headScale;
			}
			else
			{
				headScale = enemyHeadInstance.localScale;
				headScale.x = -1;
				enemyHeadInstance.localScale = headScale;
			}
			// The local reference is dropped; the spawned head is left to manage itself.
			enemyHeadInstance = null;
			// Random.Range with int bounds (1, 3) gives 1 or 2, choosing between the two bleed
			// sounds evenly.
			int bleedPick = UnityEngine.Random.Range(1, 3);
			if (bleedPick == 1)
			{
				AudioController.Play("Bleed2");
			}
			else
			{
				AudioController.Play("Bleed");
			}
		}
		AudioController.Play("EnemyDead");
		firstDead = false;
	}

	/// <summary>
	/// Same bookkeeping without the behead roll or sounds; used by the throw-related damage paths.
	/// </summary>
	public virtual void FirstDeadDoNoBehead()
	{
		ArrayRemove();
		cameraCtrl.Shake04();
		gameLogic.friendCount--;
		firstDead = false;
	}

	/// <summary>
	/// Main damage entry. hp drops only while still positive, so one lethal hit can push it below
	/// zero. Example: hp 3 and damage 5 give -2, and the death path runs. Grounded, non-falling
	/// survivors just flinch; airborne or falling ones start a new knock-down. Later hits on a dead
	/// body relaunch it without repeating the death bookkeeping.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			if (isGround)
			{
				if (!fall)
				{
					ApplyDamage(damage);
				}
			}
			if (!isGround || fall)
			{
				// Every knock-down coroutine and the recovery timer are stopped by name first, so
				// a pending 0.8 second layer change or AllowAtk from an earlier hit cannot fire
				// during the new one.
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StartCoroutine("ApplyDamageFall", damage);
			}
		}
		if (hp <= 0)
		{
			if (firstDead)
			{
				FirstDeadDo();
			}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}

	/// <summary>
	/// Like ProcessHp, but survivors are always knocked down, even on the ground.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFall", damage);
		}
		if (hp <= 0)
		{
			if (firstDead)
			{
				FirstDeadDo();
			}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}

	/// <summary>
	/// Damage from a thrown body's sweep: survivors get the shorter throw-hit knock-down, and
	/// deaths skip the behead roll.
	/// </summary>
	public virtual void ProcessHpThrowHit(int damage)
	{
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFallThrowHit", damage);
		}
		if (hp <= 0)
		{
			if (firstDead)
			{
				FirstDeadDoNoBehead();
			}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFallDeadThrowHit", damage);
		}
	}

	/// <summary>
	/// Same outcome as ProcessHpAir: any surviving hit starts ApplyDamageFall.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFall", damage);
		}
		if (hp <= 0)
		{
			if (firstDead)
			{
				FirstDeadDo();
			}
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}

	/// <summary>
	/// Throw damage. It starts the throw knock-down or death and then enables canThrowHit, so this
	/// body's flight damages others it passes. Only AllowAtk is stopped before the new coroutine
	/// starts.
	/// </summary>
	public virtual void ProcessHpFallThrow(int damage)
	{
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallThrow", damage);
		}
		if (hp <= 0)
		{
			if (firstDead)
			{
				FirstDeadDoNoBehead();
			}
			StopCoroutine("AllowAtk");
			StartCoroutine("ApplyDamageFallDeadThrow", damage);
		}
		canThrowHit = true;
	}

	/// <summary>
	/// Hit feedback. It re-arms the boundary rebound, spawns the damage number 0.22 above the body
	/// turned by the model's rotation and removes it after 0.7 seconds, and spawns two flash
	/// effects removed after 0.4166667 and 0.165 seconds.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		reBound = true;
		damageInstance = PoolManager.Pools["GamePool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f), thisAnimTrans.rotation);
		textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
		textMesh.text = damage.ToString();
		textMesh.Commit();
		PoolManager.Pools["GamePool"].Despawn(damageInstance, 0.7f);
		flashInstance = PoolManager.Pools["GamePool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PoolManager.Pools["GamePool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			PoolManager.Pools["GamePool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PoolManager.Pools["GamePool"].Despawn(flashInstanceNew, 0.165f);
		}
		flashInstance = null;
		flashInstanceNew = null;
	}

	/// <summary>
	/// Number-only version of DamageText, used by the throw damage paths.
	/// </summary>
	public virtual void DamageTextThrow(int damage)
	{
		reBound = true;
		damageInstance = PoolManager.Pools["GamePool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f), thisAnimTrans.rotation);
		textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
		textMesh.text = damage.ToString();
		textMesh.Commit();
		PoolManager.Pools["GamePool"].Despawn(damageInstance, 0.7f);
	}

	/// <summary>
	/// Spawns the thrown object 0.15 up and 0.035 forward in z. Its x scale is mirrored to the
	/// facing, and a force of (±0.6, 0.4, 0) is applied after zeroing velocity, so the throw starts
	/// from rest whatever velocity the spawned body had.
	/// </summary>
	public virtual void ThrowCutter()
	{
		Rigidbody cutterBody = null;
		Transform cutterTrans = null;
		Vector3 cutterScale;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			cutterInstance = PoolManager.Pools["GamePool"].Spawn(cutterPrefab, thisTransform.position + new Vector3(0, 0.15f, 0.035f), Quaternion.Euler(0, 0, 0));
			cutterBody = (Rigidbody)cutterInstance.gameObject.GetComponent(typeof(Rigidbody));
			cutterTrans = (Transform)cutterInstance.gameObject.GetComponent(typeof(Transform));
			cutterScale = cutterTrans.localScale;
			cutterScale.x = 1;
			cutterTrans.localScale = cutterScale;
			cutterBody.velocity = Vector3.zero;
			cutterBody.AddForce(0.6f, 0.4f, 0);
		}
		else
		{
			cutterInstance = PoolManager.Pools["GamePool"].Spawn(cutterPrefab, thisTransform.position + new Vector3(0, 0.15f, 0.035f), Quaternion.Euler(0, 0, 0));
			cutterBody = (Rigidbody)cutterInstance.gameObject.GetComponent(typeof(Rigidbody));
			cutterTrans = (Transform)cutterInstance.gameObject.GetComponent(typeof(Transform));
			cutterScale = cutterTrans.localScale;
			cutterScale.x = -1;
			cutterTrans.localScale = cutterScale;
			cutterBody.velocity = Vector3.zero;
			cutterBody.AddForce(-0.6f, 0.4f, 0);
		}
	}

	/// <summary>
	/// Pool spawn hook: registers in the friends slots, counts the friend, requests a target, and
	/// resets life state. StopAllCoroutines ends anything left from the previous life, such as a
	/// pending Twink or layer change.
	/// </summary>
	public virtual void OnSpawned()
	{
		ArrayAdd();
		gameLogic.friendCount++;
		select = true;
		atkStart = true;
		ai = true;
		atkMode = false;
		fall = false;
		fallDead = false;
		StopAllCoroutines();
		hp = hpSet;
		firstDead = true;
		firstGo = true;
		behead = false;
		gameObject.layer = 24;
	}

	/// <summary>
	/// Takes the first empty of five friends slots. When all five are taken, the instance is not
	/// registered, but friendCount is still incremented by OnSpawned.
	/// </summary>
	public virtual void ArrayAdd()
	{
		if (gameLogic.friends[0] == null)
		{
			gameLogic.friends[0] = this;
		}
		else if (gameLogic.friends[1] == null)
		{
			gameLogic.friends[1] = this;
		}
		else if (gameLogic.friends[2] == null)
		{
			gameLogic.friends[2] = this;
		}
		else if (gameLogic.friends[3] == null)
		{
			gameLogic.friends[3] = this;
		}
		else if (gameLogic.friends[4] == null)
		{
			gameLogic.friends[4] = this;
		}
	}

	/// <summary>
	/// Clears the first slot that holds this instance; with no match, nothing changes.
	/// </summary>
	public virtual void ArrayRemove()
	{
		if (gameLogic.friends[0] == this)
		{
			gameLogic.friends[0] = null;
		}
		else if (gameLogic.friends[1] == this)
		{
			gameLogic.friends[1] = null;
		}
		else if (gameLogic.friends[2] == this)
		{
			gameLogic.friends[2] = null;
		}
		else if (gameLogic.friends[3] == this)
		{
			gameLogic.friends[3] = null;
		}
		else if (gameLogic.friends[4] == this)
		{
			gameLogic.friends[4] = null;
		}
	}

	/// <summary>
	/// Pool despawn hook: stops the exit run and switches the attack timer back to the atkTime2
	/// path for the next spawn.
	/// </summary>
	public virtual void OnDespawned()
	{
		cutThru = false;
		atkStart = false;
	}

	/// <summary>
	/// Hit sounds, run on the struck fighter through SendMessage from the attacker's first hit.
	/// Random.value above 0.75 (25%) adds EnemyHurt while hp is not negative; above 0.85 (15%) uses
	/// HitGround instead of Hit. HitFresh always plays.
	/// </summary>
	public virtual void SoundFX()
	{
		float value = UnityEngine.Random.value;
		if (!(value <= 0.75f))
		{
			if (hp >= 0)
			{
				AudioController.Play("EnemyHurt");
			}
		}
		float value2 = UnityEngine.Random.value;
		if (!(value2 <= 0.85f))
		{
			AudioController.Play("HitGround");
		}
		else
		{
			AudioController.Play("Hit");
		}
		AudioController.Play("HitFresh");
	}

	/// <summary>
	/// Exit run after the enemies are gone: face right and run toward +x at 0.34 per second. At 60
	/// fps that is about 0.0057 per frame, plus vertical speed, while no busy clip plays.
	/// </summary>
	public virtual void GoAway()
	{
		Vector3 localScale = thisAnimTrans.localScale;
		localScale.x = 0.1054331f;
		thisAnimTrans.localScale = localScale;
		thisAnim.CrossFade("run", 0.2f);
		thisAnim["run"].speed = 4.6f;
		moveSpeed = 0.34f;
		movement = new Vector3(1, 0, 0);
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement *= UnityEngine.Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	public virtual void Main()
	{
	}
}
