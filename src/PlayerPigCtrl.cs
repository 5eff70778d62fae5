/*
 * Controls a side-scrolling pig character that runs on its own, jumps, and gets hurt by two
 * hazards: the left edge of the play area and a strip just past the Bar01 object. Update checks
 * the hazards, switches slow motion on or off, sets speed and plays the run animation. LateUpdate
 * then moves the pig from pad and keyboard input, applies gravity and snaps it to the ground.
 * Hitting the strip sets an impact state that pushes the pig left until it crosses the left edge,
 * where Hurt takes health and clears the impact. Effects come from the "PublicPool" pool, and
 * other objects drive the pig by calling its public methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerPigCtrl : MonoBehaviour
{
	/// <summary>
	/// While true, LateUpdate applies neither horizontal movement nor vertical motion. IsCut and
	/// NotCut set it.
	/// </summary>
	public bool cut;

	/// <summary>
	/// Multiplier applied to both base speeds in ChangeMoveSpeed; the constructor sets it to 1.
	/// </summary>
	public float cutSpeed;

	/// <summary>
	/// CutThruTrue and CutThruFalse copy this flag to the Boundary component. Hurt sets only this
	/// field, not Boundary's, when the pig dies.
	/// </summary>
	public bool cutThru;

	public GameObject cameraObj;

	/// <summary>
	/// Found by name in Awake. Update uses its local x to place the strip that triggers Impact.
	/// </summary>
	public Transform bar01;

	/// <summary>
	/// Awake overwrites any inspector value. LateUpdate clamps the pig to this height.
	/// </summary>
	public float groundHeight;

	private Transform moveStageTrans;

	/// <summary>
	/// Set by Impact and cleared only by Hurt. While true, horizontal movement becomes -1 per
	/// second, Jump is refused, and the run animation is not played.
	/// </summary>
	private bool impact;

	private GameLogic gl;

	private CameraCtrl cameraCtrl;

	private GameObject playerObj;

	public HpLogic hL;

	private ExpLogic eL;

	/// <summary>
	/// Loaded from saved data in Awake.
	/// </summary>
	private int power;

	public int exp;

	public int limitLevel;

	/// <summary>
	/// Recomputed every Update by ChangeMoveSpeed, so inspector values do not last.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Set by Jump and copied into verticalSpeed by the next LateUpdate.
	/// </summary>
	private float jumpSpeed;

	/// <summary>
	/// Starts at 0. The first LateUpdate sets it to 10, and it drops to 4.5 while jumping.
	/// </summary>
	private float gravity;

	public float atkRange;

	public LayerMask hitMask;

	public LayerMask throwMask;

	public GameObject characterObj;

	public MovePad movePad;

	private float atkCurTime;

	private bool hurtLimit;

	public bool holdButton;

	public float holdTime;

	public bool cutRun;

	public bool doorMove;

	private float fallSpeedx;

	private float fallSpeedz;

	private float fallX;

	public bool fallAlive;

	public bool fall;

	public bool fallDead;

	private bool fallAnim;

	private bool jumped;

	private int fallCount;

	private bool jumpAir;

	private bool fallCounting;

	private Transform thisTransform;

	private BoneAnimation thisAnimation;

	public Transform thisAnimTrans;

	/// <summary>
	/// Translated every LateUpdate. It keeps its last value when no block of ProcessMovement
	/// rewrites it.
	/// </summary>
	private Vector3 movement;

	private Vector3 movementGravity;

	private Vector3 keyMovement;

	public bool isGround;

	public float verticalSpeed;

	/// <summary>
	/// One-shot request from Jump; LateUpdate reads it once and clears it.
	/// </summary>
	private bool jump;

	/// <summary>
	/// While true and airborne, vertical speed is held at zero, so the pig hovers.
	/// </summary>
	private bool floating;

	/// <summary>
	/// Becomes true in LateUpdate once a jump has left the ground. JumpBuffer clears it on landing.
	/// </summary>
	public bool jumping;

	private bool didJump;

	private string comboTest;

	public bool autoCombo;

	/// <summary>
	/// While any of these four flags is true, ProcessMovement ignores ground input.
	/// </summary>
	private bool isCombo01;

	private bool isCombo02;

	private bool isCombo03;

	private bool isCombo04;

	/// <summary>
	/// Copies whether the "Hurt" clip is playing. Update refreshes it after the hazard checks, so
	/// those checks see the previous frame's value.
	/// </summary>
	private bool isHurt;

	private bool isMagic;

	private Vector3 atkMove;

	public Transform atkMoveCtrl;

	/// <summary>
	/// Update compares this with canSlowIn and canSlowOut. Changing time scale and camera smoothing
	/// happens once per switch, not every frame.
	/// </summary>
	private bool slowMotion;

	public GameObject audioObj;

	public bool angry;

	public bool query;

	public bool sweat02;

	private GameObject slowMotionObj;

	private Animation slowAnim;

	private bool canSlowIn;

	private bool canSlowOut;

	private DarkBG darkBG;

	private AudioController publicAudio;

	private Boundary boundary;

	/// <summary>
	/// Animation names looked up by index; indices 2, 3, 12 and 13 are used here.
	/// </summary>
	private string[] anim;

	/// <summary>
	/// Coroutine names used with the string forms of StartCoroutine and StopCoroutine. Index 16 is
	/// used as the pool name.
	/// </summary>
	private string[] func;

	private string[] hv;

	/// <summary>
	/// Set to 0 when the weapon goes to the back bones and to 1 when it goes to the hand.
	/// </summary>
	private int weaponState;

	private float putTime;

	private bool putWeapon;

	public float putWeaponTime;

	private Vector3 padMove;

	private Transform jumpSmokePrefab;

	private Transform jumpSmokeInstance;

	private float runSmokeTime;

	/// <summary>
	/// Next gap between run-smoke bursts. ProcessAnimation draws a new value from 0.12 to 0.2 after
	/// each burst.
	/// </summary>
	private float runSmokeInterval;

	private Transform runSmokePrefab;

	private Transform runSmokeInstance;

	private Transform runSmokeInstance02;

	private Transform runSmokeInstance03;

	private Transform coinTextPrefab;

	private Transform damagePrefab;

	private Transform damageInstance;

	private Transform flashPrefab;

	private Transform flashInstance;

	private Vector3 autoTargetPos;

	/// <summary>
	/// While true, ProcessMovement steers toward targetPos until within 0.01 on both x and z.
	/// </summary>
	private bool autoMove;

	private Vector3 targetPos;

	/// <summary>
	/// Facing to take on arrival: true faces left, false faces right.
	/// </summary>
	private bool l_or_R;

	private Transform angryPrefab;

	private Transform angryInstance;

	private Transform queryPrefab;

	private Transform queryInstance;

	private Transform sweat02Prefab;

	private Transform sweat02Instance;

	/// <summary>
	/// False for 0.3 seconds after a survivable Hurt and for good after a fatal one. While false,
	/// neither hazard check in Update runs.
	/// </summary>
	private bool canHurt;

	private Transform hurtScreenPrefab;

	private Transform hurtScreenInstance;

	/// <summary>
	/// Cleared by any Hurt that runs before End was called.
	/// </summary>
	public bool pigTrophy;

	/// <summary>
	/// Once End sets it, Hurt and Impact do nothing.
	/// </summary>
	private bool end;

	/// <summary>
	/// Default values. Setting a LayerMask to -1 sets every bit, so it selects all layers.
	/// </summary>
	public PlayerPigCtrl()
	{
		cutSpeed = 1f;
		hitMask = -1;
		throwMask = -1;
		anim = new string[19]
		{
			"Idle", "Run", "Combo01r", "Combo01", "Combo02r", "Combo02", "Combo03r", "Combo03", "combo04r", "combo04",
			"combo05r", "combo05", "Hurt01", "Hurt02", "Fall01", "Fall02", "FallDown", "FallDownDead", "hurtR"
		};
		func = new string[17]
		{
			"Combo01", "Combo02", "Combo03", "Combo04", "Floating", "ProcessHp", "StageAtk", "ProcessHpAir", "ProcessHpFall", "HpFlash",
			"Attack01", "Attack02", "Throw", "HurtLimit", "ApplyDamageFall", "ApplyDamageFallDead", "PublicPool"
		};
		hv = new string[2] { "Horizontal", "Vertical" };
		runSmokeInterval = 0.12f;
		canHurt = true;
		pigTrophy = true;
	}

	/// <summary>
	/// Caches components found by tag or name. A missing tagged object makes the chained
	/// GetComponent call throw.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		// Power defaults to 0 when nothing has been saved under the "AtkPoint" key.
		power = (ES2.Exists("AtkPoint") ? ES2.Load<int>("AtkPoint") : 0);
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic");
		slowMotionObj = GameObject.FindWithTag("SlowMotionAnim");
		slowAnim = (Animation)slowMotionObj.GetComponent(typeof(Animation));
		groundHeight = 0.1981766f;
		hL = (HpLogic)GetComponent(typeof(HpLogic));
		eL = (ExpLogic)GetComponent(typeof(ExpLogic));
		characterObj = transform.Find("HeroPigAnim").gameObject;
		// Resets the animated child to the root's origin so that the offsets used by effects
		// measure from the character.
		characterObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		atkMoveCtrl = transform.Find("HeroPigAnim/Root/AtkMoveCtrl");
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		boundary = (Boundary)gameObject.GetComponent(typeof(Boundary));
		thisAnimation = (BoneAnimation)characterObj.GetComponent(typeof(BoneAnimation));
		thisAnimTrans = (Transform)characterObj.GetComponent(typeof(Transform));
		bar01 = (Transform)GameObject.Find("Bar01").GetComponent(typeof(Transform));
		ObjectPoolController.Preload(audioObj);
	}

	/// <summary>
	/// Runs as a coroutine so it can wait before touching health and the Player object.
	/// </summary>
	public virtual IEnumerator Start()
	{
		moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
		cameraObj = GameObject.FindWithTag("CameraRoot");
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		darkBG = (DarkBG)GameObject.FindWithTag("DarkBG").GetComponent(typeof(DarkBG));
		// The overlay's "start" clip plays at 10x speed. The overlay stays inactive until Update
		// enters slow motion.
		slowAnim["start"].speed = 10f;
		slowMotionObj.SetActiveRecursively(false);
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		coinTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["CoinText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		jumpSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["JumpSmoke"];
		runSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		hurtScreenPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];
		// The emote prefabs are loaded only when their flags are set. Angry, Query and Sweat02
		// spawn from these fields.
		if (angry)
		{
			angryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];
		}
		if (query)
		{
			queryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
		}
		if (sweat02)
		{
			sweat02Prefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Sweat02"];
		}
		// Hides the hand copy of the weapon so that only the back copy shows at start.
		thisAnimation.HideBone("Weapon", true);
		thisAnimation.HideBone("Handguard", true);
		thisAnimation.HideBone("Handle", true);
		// Health is refilled, and playerObj is assigned, only after this half-second wait. Gain
		// relies on playerObj.
		yield return new WaitForSeconds(0.5f);
		hL.hp = hL.maxHp;
		playerObj = GameObject.FindWithTag("Player");
	}

	public virtual void Update()
	{
		if (!isHurt && canHurt)
		{
			// Left limit: any local x at or below -0.3820452 starts Hurt.
			if (!((double)thisTransform.localPosition.x > -0.3820452))
			{
				StartCoroutine(Hurt());
			}
			// Impact strip: with bar01 at x = 1.0, a grounded pig with x from 1.25 to 1.45,
			// inclusive, triggers Impact. The impact flag stops it from firing again.
			if (isGround && !((double)thisTransform.localPosition.x < (double)bar01.localPosition.x + 0.25) && !((double)thisTransform.localPosition.x > (double)bar01.localPosition.x + 0.45) && canHurt && !impact)
			{
				Impact();
			}
		}
		if (thisAnimation.IsPlaying("Hurt"))
		{
			isHurt = true;
		}
		else
		{
			isHurt = false;
		}
		if (slowMotion)
		{
			canSlowOut = true;
			// Enter step, run once per switch: shows the overlay, slows time to 0.15 and stiffens
			// camera smoothing.
			if (canSlowIn)
			{
				slowMotionObj.SetActiveRecursively(true);
				slowAnim.Play("start");
				Time.timeScale = 0.15f;
				cameraCtrl.smooth = 200f;
				canSlowIn = false;
			}
		}
		if (!slowMotion)
		{
			canSlowIn = true;
			// Exit step, run once per switch: restores normal time and camera smoothing.
			if (canSlowOut)
			{
				slowAnim.Stop("start");
				slowMotionObj.SetActiveRecursively(false);
				Time.timeScale = 1f;
				cameraCtrl.smooth = 5f;
				canSlowOut = false;
			}
		}
		ChangeMoveSpeed();
		ProcessAnimation();
	}

	/// <summary>
	/// Order matters here. Horizontal movement comes first, then the vertical speed is chosen, then
	/// jump impulses override it, then gravity is chosen, and last the pig is moved vertically and
	/// clamped to the ground.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!fall && !cut)
		{
			ProcessMovement();
		}
		if (!isGround && floating)
		{
			// The product is always 0, so both branches zero the vertical speed.
			verticalSpeed = 0f * Time.deltaTime;
		}
		else if (isGround)
		{
			verticalSpeed = 0f * Time.deltaTime;
		}
		else
		{
			verticalSpeed -= gravity * Time.deltaTime;
		}
		// Comes after the gravity step so that the impulse replaces the speed computed this frame.
		if (jump)
		{
			verticalSpeed = jumpSpeed;
			jump = false;
		}
		if (jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		if (didJump && !isGround)
		{
			jumping = true;
		}
		if (jumping)
		{
			gravity = 4.5f;
			// A jump cancels a weapon-stowing animation in progress. It leaves the same bones and
			// hand texture that PutWeapon would leave when it finishes.
			if (thisAnimation.IsPlaying("PutWeapon"))
			{
				StopCoroutine("PutWeapon");
				thisAnimation.Stop("PutWeapon");
				WeaponBack();
				weaponState = 0;
				thisAnimation.SwapBoneTexture("Hand_b", "Hero", "Elf_Hand_01", "Hero", "Elf_Hand_01_02");
				putTime = 0f;
			}
		}
		// Runs every grounded frame, so jump state never carries over a landing.
		if (isGround)
		{
			JumpBuffer();
		}
		if (!jumping)
		{
			gravity = 10f;
		}
		if (!cut)
		{
			thisTransform.Translate(new Vector3(0f, verticalSpeed, 0f) * Time.deltaTime);
			// Any height within 0.01 of the ground snaps down. If the first frame of a jump rises
			// less than 0.01, the jump is undone.
			if (!((double)thisTransform.position.y > (double)groundHeight + 0.01))
			{
				isGround = true;
				verticalSpeed = 0f;
				float num = groundHeight;
				Vector3 vector = default(Vector3);
				Vector3 position = thisTransform.position;
				vector.x = position.x;
				vector.y = num;
				vector.z = position.z;
				thisTransform.position = vector;
			}
			if (!((double)thisTransform.position.y <= (double)groundHeight + 0.01))
			{
				isGround = false;
			}
		}
	}

	/// <summary>
	/// Resets both jump flags and stops the Jump clip. LateUpdate calls it every frame the pig is
	/// grounded.
	/// </summary>
	public virtual void JumpBuffer()
	{
		didJump = false;
		jumping = false;
		thisAnimation.Stop("Jump");
	}

	/// <summary>
	/// Plays the clip, then moves the weapon to the back bones after 0.25 seconds and restores the
	/// hand texture.
	/// </summary>
	public virtual IEnumerator PutWeapon()
	{
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponBack();
		putWeaponTime = 1f;
		weaponState = 0;
		thisAnimation.SwapBoneTexture("Hand_b", "Hero", "Elf_Hand_01", "Hero", "Elf_Hand_01_02");
		putTime = 0f;
	}

	/// <summary>
	/// Reuses the "PutWeapon" clip and then moves the weapon into the hand after 0.25 seconds.
	/// </summary>
	public virtual IEnumerator TakeWeapon()
	{
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponHand();
		weaponState = 1;
		putWeaponTime = 1E+10f;
		putTime = 0f;
	}

	/// <summary>
	/// Shows the hand weapon after 0.1 seconds and leaves weaponState unchanged.
	/// </summary>
	public virtual IEnumerator ShowWeapon()
	{
		yield return new WaitForSeconds(0.1f);
		WeaponHand();
	}

	/// <summary>
	/// This method and WeaponHand are exact opposites: each shows one set of three weapon bones and
	/// hides the other.
	/// </summary>
	public virtual void WeaponBack()
	{
		thisAnimation.HideBone("Weapon", true);
		thisAnimation.HideBone("Handguard", true);
		thisAnimation.HideBone("Handle", true);
		thisAnimation.HideBone("Weapon_b", false);
		thisAnimation.HideBone("Handguard_b", false);
		thisAnimation.HideBone("Handle_b", false);
	}

	public virtual void WeaponHand()
	{
		thisAnimation.HideBone("Weapon", false);
		thisAnimation.HideBone("Handguard", false);
		thisAnimation.HideBone("Handle", false);
		thisAnimation.HideBone("Weapon_b", true);
		thisAnimation.HideBone("Handguard_b", true);
		thisAnimation.HideBone("Handle_b", true);
	}

	/// <summary>
	/// Builds this frame's horizontal step. The airborne block near the end rebuilds it from
	/// scratch, so in the air it replaces the ground and hurt results.
	/// </summary>
	public virtual void ProcessMovement()
	{
		if (!isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isMagic && !thisAnimation.IsPlaying("JumpBuffer01"))
		{
			padMove.x = movePad.padTouchPosition.x;
			// Both facing branches assign the same value. padMove.z keeps its old value only when
			// the facing scale is exactly 0.
			if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0)
			{
				if (!((double)thisAnimTrans.localScale.x <= 0.0))
				{
					padMove.z = movePad.padTouchPosition.y;
				}
				if (!((double)thisAnimTrans.localScale.x >= 0.0))
				{
					padMove.z = movePad.padTouchPosition.y;
				}
			}
			else
			{
				padMove.z = movePad.padTouchPosition.y;
			}
			// Turns the pad direction into a world direction using the pig's rotation.
			movement = thisTransform.TransformDirection(padMove);
			if (movePad.canMove)
			{
				// Keyboard axes add to the pad input. Vertical input is dropped only when the
				// horizontal axis passes ±0.5 and the facing scale is exactly 0.
				movement.x += Input.GetAxis(hv[0]);
				if ((double)Input.GetAxis(hv[0]) > 0.5 || !((double)Input.GetAxis(hv[0]) >= -0.5))
				{
					if (!((double)thisAnimTrans.localScale.x <= 0.0))
					{
						movement.z += Input.GetAxis(hv[1]);
					}
					if (!((double)thisAnimTrans.localScale.x >= 0.0))
					{
						movement.z += Input.GetAxis(hv[1]);
					}
				}
				else
				{
					movement.z += Input.GetAxis(hv[1]);
				}
			}
			if (doorMove)
			{
				// During door movement, a constant +1 is added to x.
				movement.x++;
			}
			if (autoMove)
			{
				// Adds the offset to the target and faces toward it. Normalizing below keeps the
				// speed constant: at 0.44 and 60 fps a step is about 0.0073, smaller than the
				// 0.02-wide arrival window.
				autoTargetPos.x = targetPos.x - thisTransform.position.x;
				autoTargetPos.z = targetPos.z - thisTransform.position.z;
				if (!((double)targetPos.x <= (double)thisTransform.position.x))
				{
					ScaleR();
				}
				else
				{
					ScaleL();
				}
				movement += autoTargetPos;
				if (!(Mathf.Abs(thisTransform.position.x - targetPos.x) >= 0.01f) && !(Mathf.Abs(thisTransform.position.z - targetPos.z) >= 0.01f))
				{
					autoMove = false;
					if (l_or_R)
					{
						ScaleL();
					}
					else
					{
						ScaleR();
					}
				}
			}
			// Normalizing stops diagonal input from moving faster. A zero vector stays zero, so
			// with no input the pig stays still.
			movement.Normalize();
			movement.x *= moveSpeed;
			movement.z *= moveSpeed;
			movement *= Time.deltaTime;
		}
		if (isHurt)
		{
			// Knockback x follows the animated scale of the AtkMoveCtrl bone, negated when the pig
			// faces left.
			if (!((double)thisAnimTrans.localScale.x <= 0.0))
			{
				movement.x = atkMoveCtrl.localScale.x * 1f;
			}
			else
			{
				movement.x = 0f - atkMoveCtrl.localScale.x * 1f;
			}
			movement *= Time.deltaTime;
		}
		if (impact)
		{
			// During an impact the pig drifts left, toward the left limit that calls Hurt.
			movement.x = -1f;
			movement *= Time.deltaTime;
		}
		// Air control ignores the combo flags, and its result replaces any knockback set above.
		if (!isGround && !impact)
		{
			padMove.x = movePad.padTouchPosition.x;
			if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0)
			{
				if (!((double)thisAnimTrans.localScale.x <= 0.0))
				{
					padMove.z = movePad.padTouchPosition.y;
				}
				if (!((double)thisAnimTrans.localScale.x >= 0.0))
				{
					padMove.z = movePad.padTouchPosition.y;
				}
			}
			else
			{
				padMove.z = movePad.padTouchPosition.y;
			}
			movement = thisTransform.TransformDirection(padMove);
			if (movePad.canMove)
			{
				movement.x += Input.GetAxis(hv[0]);
				if ((double)Input.GetAxis(hv[0]) > 0.5 || !((double)Input.GetAxis(hv[0]) >= -0.5))
				{
					if (!((double)thisAnimTrans.localScale.x <= 0.0))
					{
						movement.z += Input.GetAxis(hv[1]);
					}
					if (!((double)thisAnimTrans.localScale.x >= 0.0))
					{
						movement.z += Input.GetAxis(hv[1]);
					}
				}
				else
				{
					movement.z += Input.GetAxis(hv[1]);
				}
			}
			if (doorMove)
			{
				movement.x++;
			}
			if (autoMove)
			{
				autoTargetPos.x = targetPos.x - thisTransform.position.x;
				autoTargetPos.z = targetPos.z - thisTransform.position.z;
				if (!((double)targetPos.x <= (double)thisTransform.position.x))
				{
					ScaleR();
				}
				else
				{
					ScaleL();
				}
				movement += autoTargetPos;
				if (!(Mathf.Abs(thisTransform.position.x - targetPos.x) >= 0.01f) && !(Mathf.Abs(thisTransform.position.z - targetPos.z) >= 0.01f))
				{
					autoMove = false;
					if (l_or_R)
					{
						ScaleL();
					}
					else
					{
						ScaleR();
					}
				}
			}
			movement.Normalize();
			movement.x *= moveSpeed;
			movement.z *= moveSpeed;
			movement *= Time.deltaTime;
		}
		thisTransform.Translate(movement);
	}

	/// <summary>
	/// Allowed only when grounded, at rest vertically, not hurt and not in an impact. The smoke's x
	/// scale of ±1 matches the facing.
	/// </summary>
	public virtual void Jump()
	{
		if (isGround && verticalSpeed == 0f && !isHurt && !impact)
		{
			thisAnimation.Play("Jump");
			AudioController.Play("PigCall02");
			if (!((double)thisAnimTrans.localScale.x <= 0.0))
			{
				jumpSmokeInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(jumpSmokePrefab, thisTransform.position + new Vector3(0f, 0.084f, 0f), Quaternion.Euler(0f, 0f, 0f));
				float num = 1f;
				Vector3 vector = default(Vector3);
				Vector3 localScale = jumpSmokeInstance.localScale;
				vector.x = num;
				vector.y = localScale.y;
				vector.z = localScale.z;
				jumpSmokeInstance.localScale = vector;
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(jumpSmokeInstance, 0.56f);
			}
			else
			{
				jumpSmokeInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(jumpSmokePrefab, thisTransform.position + new Vector3(0f, 0.084f, 0f), Quaternion.Euler(0f, 0f, 0f));
				float num2 = -1f;
				Vector3 vector2 = default(Vector3);
				Vector3 localScale2 = jumpSmokeInstance.localScale;
				vector2.x = num2;
				vector2.y = localScale2.y;
				vector2.z = localScale2.z;
				jumpSmokeInstance.localScale = vector2;
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(jumpSmokeInstance, 0.56f);
			}
			isGround = false;
			jump = true;
			didJump = true;
			// Uses the gravity in force at the call, normally 10, giving about 1.58. LateUpdate
			// then switches gravity to 4.5, so the peak is about 1.58²/9 ≈ 0.28 rather than 0.125.
			jumpSpeed = CalculateJumpVerticalSpeed(0.125f);
		}
	}

	/// <summary>
	/// From v² = 2gh: with h = 0.125 and g = 10, v = √2.5 ≈ 1.58.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2f * targetJumpHeight * gravity);
	}

	/// <summary>
	/// Restarts the Run clip each grounded frame and builds up time until the next smoke burst.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		if (isGround && !isHurt && !impact)
		{
			thisAnimation.Play("Run");
			runSmokeTime += Time.deltaTime;
			if (!(runSmokeTime < runSmokeInterval))
			{
				runSmokeTime = 0f;
				runSmokeInterval = UnityEngine.Random.Range(0.12f, 0.2f);
				StartCoroutine(RunSmoke());
			}
		}
	}

	/// <summary>
	/// Spawns one puff, then two more after 0.05 seconds. The puffs appear slightly behind the pig
	/// and are told to drift opposite its facing. Null checks skip any puff the pool did not
	/// return.
	/// </summary>
	public virtual IEnumerator RunSmoke()
	{
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, -0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
			if (runSmokeInstance != null)
			{
				runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.05f);
			runSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, -0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
			if (runSmokeInstance02 != null)
			{
				runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
				runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, -0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
			if (runSmokeInstance03 != null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance = null;
			runSmokeInstance02 = null;
			runSmokeInstance03 = null;
			yield break;
		}
		runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, 0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
		if (runSmokeInstance != null)
		{
			runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
			runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.05f);
		runSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, 0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
		if (runSmokeInstance02 != null)
		{
			runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
			runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
		}
		runSmokeInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(0f, 0.01f), UnityEngine.Random.Range(0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler(35f, 0f, 0f));
		if (runSmokeInstance03 != null)
		{
			runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
			runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
		}
		runSmokeInstance = null;
		runSmokeInstance02 = null;
		runSmokeInstance03 = null;
	}

	/// <summary>
	/// Reads only the keyboard axes. Both axes beyond 0.001 give 0.42 × cutSpeed; anything else
	/// gives 0.44 × cutSpeed.
	/// </summary>
	public virtual void ChangeMoveSpeed()
	{
		if (!(Mathf.Abs(Input.GetAxis(hv[0])) <= 0.001f) && !(Mathf.Abs(Input.GetAxis(hv[1])) <= 0.001f))
		{
			moveSpeed = 0.42f * cutSpeed;
		}
		else
		{
			moveSpeed = 0.44f * cutSpeed;
		}
	}

	/// <summary>
	/// Passes the coin count to the Player-tagged object and sends EatFlash to this object. It then
	/// shows the amount in floating text parented to the moving stage, which despawns after 0.7
	/// seconds.
	/// </summary>
	public virtual void Gain(int coinNum)
	{
		playerObj.SendMessage("Gain", coinNum, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("EatFlash");
		Transform transform = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinTextPrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0f, 0.22f, -0.01f), thisAnimTrans.rotation, moveStageTrans);
		tk2dTextMesh tk2dTextMesh2 = (tk2dTextMesh)transform.gameObject.GetComponent(typeof(tk2dTextMesh));
		tk2dTextMesh2.text = coinNum.ToString();
		tk2dTextMesh2.Commit();
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(transform, 0.7f);
		transform = null;
	}

	/// <summary>
	/// Shows the damage, stops every combo coroutine and restarts a hurt clip chosen by facing.
	/// ApplyDamageL picks the opposite clip for each facing.
	/// </summary>
	public virtual void ApplyDamageR(float damage)
	{
		DamageText(damage);
		autoCombo = false;
		StopCoroutine(func[0]);
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		thisAnimation.Stop(anim[12]);
		thisAnimation.Stop(anim[13]);
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			thisAnimation.Play(anim[12]);
		}
		if (!((double)thisAnimTrans.localScale.x >= 0.0))
		{
			thisAnimation.Play(anim[13]);
		}
	}

	public virtual void ApplyDamageL(float damage)
	{
		DamageText(damage);
		autoCombo = false;
		StopCoroutine(func[0]);
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		thisAnimation.Stop(anim[12]);
		thisAnimation.Stop(anim[13]);
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			thisAnimation.Play(anim[13]);
		}
		if (!((double)thisAnimTrans.localScale.x >= 0.0))
		{
			thisAnimation.Play(anim[12]);
		}
	}

	/// <summary>
	/// Restarts HurtLimit, stops combos and floating, and clears jump state. Health drops only
	/// while positive, so it can go below zero: hp 10 and damage 12 leaves -2, which takes the
	/// fatal branch.
	/// </summary>
	public virtual void ProcessHpR(int damage)
	{
		StopCoroutine(func[13]);
		StartCoroutine(func[13]);
		StopCoroutine(func[4]);
		StopCoroutine(func[0]);
		StopCoroutine(func[1]);
		StopCoroutine(func[2]);
		StopCoroutine(func[3]);
		floating = false;
		didJump = false;
		jumping = false;
		AudioController.Play("Hit", 0.6f, 0f, 0f);
		if (hL.hp > 0)
		{
			hL.hp -= damage;
		}
		if (hL.hp > 0)
		{
			if (isGround)
			{
				ApplyDamageR(damage);
			}
			if (!isGround)
			{
				// Hits in the air start the falling damage coroutine instead of the ground hurt
				// clips. The pig is also turned to face right.
				StopCoroutine(func[14]);
				StartCoroutine(func[14], damage);
				fallX = 0f - fallSpeedx;
				ScaleR();
			}
		}
		if (hL.hp <= 0)
		{
			StopCoroutine(func[14]);
			StopCoroutine(func[15]);
			StartCoroutine(func[15], damage);
			fallX = 0f - fallSpeedx;
			ScaleR();
		}
	}

	/// <summary>
	/// Floating number from damage.ToString(), so 12.5 shows "12.5". It lasts 0.7 seconds, and a
	/// flash of about 0.42 seconds plays at the pig.
	/// </summary>
	public virtual void DamageText(float damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0f, 0.22f, -0.01f), thisAnimTrans.rotation);
		tk2dTextMesh tk2dTextMesh2 = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
		tk2dTextMesh2.text = damage.ToString();
		tk2dTextMesh2.Commit();
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
		flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f));
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(flashInstance, 0.4166667f);
	}

	public virtual void Position(Vector3 p)
	{
		thisTransform.position = p;
	}

	/// <summary>
	/// The sign of this scale is the facing that every other method reads: positive means right,
	/// negative means left. y and z are kept.
	/// </summary>
	public virtual void ScaleR()
	{
		float num = 0.000897f;
		Vector3 vector = default(Vector3);
		Vector3 localScale = thisAnimTrans.localScale;
		vector.x = num;
		vector.y = localScale.y;
		vector.z = localScale.z;
		thisAnimTrans.localScale = vector;
	}

	public virtual void ScaleL()
	{
		float num = -0.000897f;
		Vector3 vector = default(Vector3);
		Vector3 localScale = thisAnimTrans.localScale;
		vector.x = num;
		vector.y = localScale.y;
		vector.z = localScale.z;
		thisAnimTrans.localScale = vector;
	}

	public virtual void Run()
	{
		cutRun = true;
	}

	public virtual void DontRun()
	{
		cutRun = false;
	}

	/// <summary>
	/// Pushes right every movement frame until DoorMoveStop.
	/// </summary>
	public virtual void DoorMove()
	{
		doorMove = true;
		ScaleR();
	}

	public virtual void DoorMoveStop()
	{
		doorMove = false;
	}

	public virtual void CutThruTrue()
	{
		cutThru = true;
		boundary.cutThru = true;
	}

	public virtual void CutThruFalse()
	{
		cutThru = false;
		boundary.cutThru = false;
	}

	/// <summary>
	/// Starts auto-walking. The facing set by AutoMoveTargetDir is applied on arrival, so it must
	/// be set before then.
	/// </summary>
	public virtual void AutoMoveTarget(Vector3 pos)
	{
		autoMove = true;
		targetPos = pos;
	}

	public virtual void AutoMoveTargetDir(bool b)
	{
		l_or_R = b;
	}

	/// <summary>
	/// Plays the wind-up clip, waits for its length, then plays the strike and its sound.
	/// </summary>
	public virtual IEnumerator CutAtk01()
	{
		thisAnimation.Play(anim[2]);
		yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
		thisAnimation.Play(anim[3]);
		AudioController.Play("Swish");
	}

	/// <summary>
	/// The bubble is parented to the pig so it follows, with its offset and x scale mirrored to the
	/// facing. A facing scale of exactly 0 spawns nothing.
	/// </summary>
	public virtual void Angry()
	{
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			float num = 1f;
			Vector3 vector = default(Vector3);
			Vector3 localScale = angryInstance.localScale;
			vector.x = num;
			vector.y = localScale.y;
			vector.z = localScale.z;
			angryInstance.localScale = vector;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f);
		}
		else if (!((double)thisAnimTrans.localScale.x >= 0.0))
		{
			angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			float num2 = -1f;
			Vector3 vector2 = default(Vector3);
			Vector3 localScale2 = angryInstance.localScale;
			vector2.x = num2;
			vector2.y = localScale2.y;
			vector2.z = localScale2.z;
			angryInstance.localScale = vector2;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f);
		}
	}

	public virtual void Query()
	{
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			queryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1f);
		}
		else if (!((double)thisAnimTrans.localScale.x >= 0.0))
		{
			queryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(-0.07f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1f);
		}
	}

	public virtual void Sweat02()
	{
		if (!((double)thisAnimTrans.localScale.x <= 0.0))
		{
			sweat02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(sweat02Prefab, thisTransform.position + new Vector3(-0.03f, 0.11f, 0.07f), Quaternion.identity, thisTransform);
			float num = 1f;
			Vector3 vector = default(Vector3);
			Vector3 localScale = sweat02Instance.localScale;
			vector.x = num;
			vector.y = localScale.y;
			vector.z = localScale.z;
			sweat02Instance.localScale = vector;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(sweat02Instance, 1.3f);
		}
		else if (!((double)thisAnimTrans.localScale.x >= 0.0))
		{
			sweat02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(sweat02Prefab, thisTransform.position + new Vector3(0.03f, 0.11f, 0.07f), Quaternion.identity, thisTransform);
			float num2 = -1f;
			Vector3 vector2 = default(Vector3);
			Vector3 localScale2 = sweat02Instance.localScale;
			vector2.x = num2;
			vector2.y = localScale2.y;
			vector2.z = localScale2.z;
			sweat02Instance.localScale = vector2;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(sweat02Instance, 1.3f);
		}
	}

	public virtual void End()
	{
		end = true;
	}

	/// <summary>
	/// Takes 5% of max health and truncates the result. For example, maxHp 30 and hp 30 give
	/// int(28.5) = 28. Survivable hits block further hazards for 0.3 seconds. A fatal hit plays
	/// slow motion, waits one Hurt clip, and asks GameLogic to restart the level.
	/// </summary>
	public virtual IEnumerator Hurt()
	{
		if (!end)
		{
			hL.hp = (int)(hL.hp - hL.maxHp * 0.05f);
			hL.ProgressHp02();
			AudioController.Play("PigCall");
			if (hL.hp > 0)
			{
				canHurt = false;
				impact = false;
				cameraCtrl.ShakeClimb();
				flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f));
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(flashInstance, 0.4166667f);
				thisAnimation.Play("Hurt");
				hurtScreenInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(hurtScreenPrefab, new Vector3(-0.0008997321f, 2.865494f, 0.1492181f), Quaternion.Euler(0f, 0f, 0f));
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(hurtScreenInstance, 0.2f);
				yield return new WaitForSeconds(0.3f);
				canHurt = true;
			}
			else
			{
				cutThru = true;
				canHurt = false;
				canHurt = false;
				impact = false;
				cameraCtrl.ShakeClimb();
				flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f));
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(flashInstance, 0.4166667f);
				thisAnimation.Play("Hurt");
				hurtScreenInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(hurtScreenPrefab, new Vector3(-0.0008997321f, 2.865494f, 0.1492181f), Quaternion.Euler(0f, 0f, 0f));
				PathologicalGames.PoolManager.Pools[func[16]].Despawn(hurtScreenInstance, 0.2f);
				StopCoroutine("SlowMotionDead");
				StartCoroutine("SlowMotionDead");
				yield return new WaitForSeconds(thisAnimation["Hurt"].length);
				Impact();
				gl.gameObject.SendMessage("RestartLevel", SendMessageOptions.DontRequireReceiver);
			}
			// Cleared only after the wait above finishes.
			pigTrophy = false;
		}
	}

	/// <summary>
	/// Any grounded LateUpdate resets verticalSpeed to 0, so the -1 drop only matters in the air.
	/// The flash is parented to the pig.
	/// </summary>
	public virtual void Impact()
	{
		if (!end)
		{
			impact = true;
			verticalSpeed = -1f;
			flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f), thisTransform);
			PathologicalGames.PoolManager.Pools[func[16]].Despawn(flashInstance, 0.4166667f);
			thisAnimation.Play("Impact");
			AudioController.Play("PigCall");
		}
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time. Once Update applies the 0.15 time scale, the 0.12-second
	/// wait lasts about 0.8 seconds of real time.
	/// </summary>
	public virtual IEnumerator SlowMotionDead()
	{
		AudioController.Play("SlowIn");
		darkBG.changeSpeed = 7f;
		darkBG.FadeIn();
		yield return new WaitForSeconds(0.05f);
		slowMotion = true;
		cameraCtrl.CameraIn();
		yield return new WaitForSeconds(0.12f);
		AudioController.Play("SlowOut");
		yield return new WaitForSeconds(0.02f);
		slowMotion = false;
		darkBG.Recover();
		darkBG.changeSpeed = 4f;
		StartCoroutine(cameraCtrl.CameraOut());
	}

	public virtual void IsCut()
	{
		cut = true;
	}

	public virtual void NotCut()
	{
		cut = false;
	}

	public virtual void Main()
	{
	}
}
