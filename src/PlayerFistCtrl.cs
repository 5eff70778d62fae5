/*
 * Controls a rideable fist-fighter body that the player can take over. While canCtrl is set, it
 * reads the touch pad and keyboard axes, runs a four-step punch combo plus dash and laser
 * specials, and sweeps sphere casts that send damage and flip messages to whatever they hit.
 * Update works out isAttack and the per-step combo flags from the SmoothMoves clip that is
 * playing; LateUpdate then moves the body and copies its x/z position and facing onto the rider.
 * Facing is stored only in the sign of thisAnimTrans.localScale.x, so casts, flips and spawn
 * offsets all branch on that sign. Attacks are coroutines started by name so that CtrlFalse, Dead
 * and the other attacks can cancel them, and atkCurTime, reset by each combo step, decides when
 * the next step or a queued special may start.
 */
using UnityEngine;
using System;
using Boo.Lang;
using System.Collections;
[System.Serializable]
public class PlayerFistCtrl : MonoBehaviour
{
	/// <summary>
	/// Set by BoundaryCtrl. Once true, CtrlTrue re-enables the Boundary component and CtrlFalse
	/// disables it; while false, both leave it alone.
	/// </summary>
	public bool boundaryCtrl;
	public bool canCtrl;
	public bool cutThru;
	private GameLogic gl;
	private CameraCtrl cameraCtrl;
	private ExpLogic eL;
	/// <summary>
	/// Base damage set through SetPower; each cast multiplies it by a random factor before sending
	/// it to targets.
	/// </summary>
	private int power;
	/// <summary>
	/// Speed used this frame. ChangeMoveSpeed picks it each Update from moveSpeed01 (straight) or
	/// moveSpeed02 (both keyboard axes held).
	/// </summary>
	private float moveSpeed;
	public float moveSpeed01;
	public float moveSpeed02;
	/// <summary>
	/// Sphere radius and sweep distance of the basic punch; DashCast and LaserCast scale both.
	/// </summary>
	public float atkRange;
	public float atkDist;
	/// <summary>
	/// Layers the casts test. The constructor sets it to -1, with every bit set, so all layers are
	/// tested unless the inspector narrows it.
	/// </summary>
	public LayerMask hitMask;
	public int exp;
	public MovePad movePad;
	/// <summary>
	/// While true, ProcessMovement adds a constant +1 on x and ProcessAnimation keeps Run playing.
	/// DoorMove sets it and DoorMoveStop clears it.
	/// </summary>
	public bool doorMove;
	private PlayerCtrl_Touch playerCtrl;
	private Transform playerTrans;
	private Boundary boundary;
	public Animation cameraShakeAnim;
	public AnimationClip stepShakeAnimClip;
	private Transform thisTransform;
	public SmoothMoves.BoneAnimation thisAnimation;
	public Transform thisAnimTrans;
	public GameObject dashFire;
	public GameObject laser;
	public Animation laserAnim;
	private Vector3 movement;
	private Vector3 atkMove;
	/// <summary>
	/// Child bone whose animated localScale.x drives the forward lunge during attack and dash
	/// clips; ProcessMovement reads it.
	/// </summary>
	private Transform atkMoveCtrl;
	/// <summary>
	/// Animated marker bone: when its localScale.x reaches 2 a footstep fires, and canTrigger
	/// latches so the step fires once until the scale returns to 0.
	/// </summary>
	private Transform triggerCtrl;
	private bool canTrigger;
	/// <summary>
	/// Body bone whose local y rising above 115 plays the move sounds once per rise; sfxTrigger
	/// re-arms when it falls back.
	/// </summary>
	private Transform sfxBoneTrans;
	private bool sfxTrigger;
	public GameObject audioObj;
	private AudioController publicAudio;
	private AudioController thisAudio;
	/// <summary>
	/// Input axis names: index 0 is horizontal and 1 is vertical.
	/// </summary>
	private string[] hv;
	private Transform shadowPrefab;
	/// <summary>
	/// Spawned once in Start and moved under the body each Update; its y stays at the spawn height.
	/// </summary>
	private Transform shadowInstance;
	private Transform arrowPrefab;
	/// <summary>
	/// Marker shown while the fist is not ridden. Start and CtrlFalse spawn it if absent, and
	/// CtrlTrue returns it to the pool.
	/// </summary>
	private Transform arrowInstance;
	/// <summary>
	/// While dashAtk or laserAtk is true, Update adds to these timers and fires DashCast every 0.1
	/// s or LaserCast every 0.18 s.
	/// </summary>
	private float dashAtkTime;
	private bool dashAtk;
	private float laserAtkTime;
	private bool laserAtk;
	/// <summary>
	/// Recomputed each Update from the playing clip; it blocks movement input, flipping, Hurt and
	/// Jump.
	/// </summary>
	public bool isAttack;
	public AtkButton_tk2d atkBtn;
	public JumpButton_tk2d jumpBtn;
	public DodgeButton_tk2d dodgeBtn;
	public Skill01Button_tk2d skillBtn;
	private Vector3 padMove;
	/// <summary>
	/// Seconds since the last combo step began. It grows every Update and only Combo01 to Combo04
	/// set it back to zero.
	/// </summary>
	private float atkCurTime;
	/// <summary>
	/// Queued attack press: Attack sets it when a press comes within 0.55 s of the current step,
	/// and AutoAttack consumes it.
	/// </summary>
	private bool autoCombo;
	/// <summary>
	/// Each flag is true while its step's wind-up (R) or hit clip plays; the ToIdle recovery clips
	/// do not count.
	/// </summary>
	private bool isCombo01;
	private bool isCombo02;
	private bool isCombo03;
	private bool isCombo04;
	/// <summary>
	/// Shared by all three casts; the loop copies each element into hit.
	/// </summary>
	private RaycastHit[] hits;
	private RaycastHit hit;
	/// <summary>
	/// Queued specials that wait for atkCurTime to reach 0.55 s.
	/// </summary>
	private bool autoDash;
	private bool autoLaser;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform hurtScreenPrefab;
	private Transform hurtScreenInstance;
	/// <summary>
	/// Auto-walk state: AutoMoveTarget sets targetPos and autoMove, and on arrival l_or_R picks the
	/// final facing, true meaning left.
	/// </summary>
	private Vector3 autoTargetPos;
	private bool autoMove;
	private Vector3 targetPos;
	private bool l_or_R;
	/// <summary>
	/// A single accumulator shared by run and dash smoke, so switching between the two keeps the
	/// elapsed time.
	/// </summary>
	private float runSmokeTime;
	private Transform runSmokePrefab;
	/// <summary>
	/// Each RunSmoke call overwrites these, so overlapping calls share them.
	/// </summary>
	private Transform runSmokeInstance;
	private Transform runSmokeInstance02;
	private Transform runSmokeInstance03;
	/// <summary>
	/// Field defaults: hitMask -1 selects every layer, both animation-driven sound latches start
	/// armed, and hv holds the axis names that all input code reads.
	/// </summary>
	public PlayerFistCtrl()
	{
		this.hitMask = (LayerMask)(-1);
		this.canTrigger = true;
		this.sfxTrigger = true;
		this.hv = new string[]{ "Horizontal", "Vertical" };
	}

	/// <summary>
	/// Looks up scene objects by tag and by child path. FindWithTag returns null when no object has
	/// the tag, so a missing tag or a renamed button path fails here with a null reference. The
	/// audio prefab is preloaded into the object pool.
	/// </summary>
	public virtual void Awake()
	{
		this.publicAudio = (AudioController)((AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)));
		this.thisAudio = (AudioController)((AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)));
		this.cameraShakeAnim = (Animation)((Animation)GameObject.FindWithTag("CameraShake").GetComponent(typeof(Animation)));
		this.atkBtn = (AtkButton_tk2d)((AtkButton_tk2d)((Transform)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/ATK Button")).GetComponent(typeof(AtkButton_tk2d)));
		this.jumpBtn = (JumpButton_tk2d)((JumpButton_tk2d)((Transform)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Jump Button")).GetComponent(typeof(JumpButton_tk2d)));
		this.dodgeBtn = (DodgeButton_tk2d)((DodgeButton_tk2d)((Transform)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Dodge Button")).GetComponent(typeof(DodgeButton_tk2d)));
		this.skillBtn = (Skill01Button_tk2d)((Skill01Button_tk2d)((Transform)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Skill01 Button")).GetComponent(typeof(Skill01Button_tk2d)));
		this.gl = (GameLogic)((GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic"));
		// Bone paths inside the HeroFistAnim hierarchy. Update and ProcessMovement read these
		// every frame, so renaming a bone breaks the sound and lunge triggers.
		this.sfxBoneTrans = (Transform)this.transform.Find("HeroFistAnim/Root/Pos/Body");
		this.eL = (ExpLogic)((ExpLogic)this.GetComponent(typeof(ExpLogic)));
		this.atkMoveCtrl = (Transform)this.transform.Find("HeroFistAnim/Root/MoveCtrl");
		this.triggerCtrl = (Transform)this.transform.Find("HeroFistAnim/Root/Trigger");
		this.thisTransform = (Transform)((Transform)this.gameObject.GetComponent(typeof(Transform)));
		this.boundary = (Boundary)((Boundary)this.GetComponent(typeof(Boundary)));
		ObjectPoolController.Preload(this.audioObj);
	}

	/// <summary>
	/// Fetches pooled prefabs and the tagged player, pad and camera, and registers this body with
	/// the rider. It also adds the step-shake clip to the camera animation that Awake found, then
	/// spawns the shadow and the unridden arrow marker.
	/// </summary>
	public virtual void Start()
	{
		this.shadowPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		this.runSmokePrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		this.arrowPrefab = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RideArrow"];
		this.movePad = (MovePad)((MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)));
		this.playerCtrl = (PlayerCtrl_Touch)((PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)));
		this.playerTrans = (Transform)((Transform)this.playerCtrl.gameObject.GetComponent(typeof(Transform)));
		this.cameraCtrl = (CameraCtrl)((CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)));
		this.damagePrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		this.flashPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		this.hurtScreenPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];
		// Registers the clip under the name Update plays on each footstep.
		this.cameraShakeAnim.AddClip((AnimationClip)this.stepShakeAnimClip, "FistStepShake");
		this.playerCtrl.GetFistTrans((Transform)this.thisTransform);
		this.shadowInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.shadowPrefab, this.thisTransform.position + new Vector3((float)-0.004, (float)0, (float)0.008), Quaternion.Euler((float)90, (float)0, (float)0));
		this.shadowInstance.localScale = new Vector3((float)2.34, (float)2.01, (float)1);
		// The arrow's x offset mirrors with facing: -0.0094 when facing right, +0.0094 when facing
		// left.
		if (this.arrowInstance == null)
		{
			if (this.thisAnimTrans.localScale.x > 0)
			{
				this.arrowInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.arrowPrefab, this.thisTransform.position + new Vector3((float)-0.0094, (float)0.2425, (float)0.1612), Quaternion.Euler((float)0, (float)0, (float)0));
			}
			else
			{
				this.arrowInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.arrowPrefab, this.thisTransform.position + new Vector3((float)0.0094, (float)0.2425, (float)0.1612), Quaternion.Euler((float)0, (float)0, (float)0));
			}
		}
	}

	/// <summary>
	/// Order matters here. The run sound and smoke block reads isAttack from the previous frame,
	/// and AutoAttack also sees the previous frame's combo flags, because isAttack and those flags
	/// are refreshed only further down.
	/// </summary>
	public virtual void Update()
	{
		if (!this.isAttack)
		{
			if (this.thisAnimation.IsPlaying("Run"))
			{
				if (this.canTrigger)
				{
					// The footstep fires on the frame the animated scale reads exactly 2.
					// canTrigger then stays false until the scale reads exactly 0, giving one step
					// per cycle.
					if (this.triggerCtrl.localScale.x == 2)
					{
						this.cameraShakeAnim.Stop("FistStepShake");
						this.cameraShakeAnim.Play("FistStepShake");
						AudioController.Play("FistFootstep");
						this.canTrigger = false;
					}
				}
				else
				{
					if (this.triggerCtrl.localScale.x == 0)
					{
						this.canTrigger = true;
					}
				}
				if (this.sfxTrigger)
				{
					// Same latch pattern on height: rising above 115 plays the move sounds once,
					// and dropping to 115 or below re-arms it.
					if (this.sfxBoneTrans.localPosition.y > 115)
					{
						AudioController.Play("FistMove");
						AudioController.Play("FistWork");
						this.sfxTrigger = false;
					}
				}
				else
				{
					if (this.sfxBoneTrans.localPosition.y <= 115)
					{
						this.sfxTrigger = true;
					}
				}
				this.runSmokeTime += Time.deltaTime;
				// The threshold is re-rolled every frame, so a puff spawns once the accumulator
				// passes whatever value between 0.19 and 0.25 s is drawn on that frame.
				if (this.runSmokeTime >= UnityEngine.Random.Range(0.19f, 0.25f))
				{
					this.runSmokeTime = 0;
					this.StartCoroutine(this.RunSmoke());
				}
			}
		}
		// Dash clips spawn smoke faster, every 0.1 to 0.15 s, whatever isAttack says.
		if (this.thisAnimation.IsPlaying("Dash") || this.thisAnimation.IsPlaying("DashBuffer"))
		{
			this.runSmokeTime += Time.deltaTime;
			if (this.runSmokeTime >= UnityEngine.Random.Range(0.1f, 0.15f))
			{
				this.runSmokeTime = 0;
				this.StartCoroutine(this.RunSmoke());
			}
		}
		// One DashCast every 0.1 s while the dash is live; any leftover time in dashAtkTime
		// carries over between dashes.
		if (this.dashAtk)
		{
			this.dashAtkTime += Time.deltaTime;
			if (this.dashAtkTime >= 0.1f)
			{
				this.dashAtkTime = 0;
				this.DashCast();
			}
		}
		// One LaserCast every 0.18 s. LaserAttack keeps laserAtk true for 0.76 s, which gives
		// about four casts, at 0.18, 0.36, 0.54 and 0.72 s.
		if (this.laserAtk)
		{
			this.laserAtkTime += Time.deltaTime;
			if (this.laserAtkTime >= 0.18f)
			{
				this.laserAtkTime = 0;
				this.LaserCast();
			}
		}
		// atkCurTime keeps growing between combos, so once 0.55 s have passed, anything queued for
		// AutoAttack fires on this frame.
		this.atkCurTime += Time.deltaTime;
		this.AutoAttack();
		// isAttack covers every attack, dash and laser clip, including the ToIdle recovery clips
		// the combos play.
		if (this.thisAnimation.IsPlaying("Attack01R") || this.thisAnimation.IsPlaying("Attack01") || this.thisAnimation.IsPlaying("Attack02R") || this.thisAnimation.IsPlaying("Attack02") || this.thisAnimation.IsPlaying("Attack03R") || this.thisAnimation.IsPlaying("Attack03") || this.thisAnimation.IsPlaying("Attack04R") || this.thisAnimation.IsPlaying("Attack04") || this.thisAnimation.IsPlaying("DashR") || this.thisAnimation.IsPlaying("Dash") || this.thisAnimation.IsPlaying("DashBuffer") || this.thisAnimation.IsPlaying("Laser") || this.thisAnimation.IsPlaying("LaserToIdle") || this.thisAnimation.IsPlaying("Attack01ToIdle") || this.thisAnimation.IsPlaying("Attack02ToIdle") || this.thisAnimation.IsPlaying("Attack04ToIdle"))
		{
			if (!this.isAttack)
			{
				this.isAttack = true;
			}
		}
		else
		{
			if (this.isAttack)
			{
				this.isAttack = false;
			}
		}
		// Attack and AutoAttack read these step flags to pick the next combo step. During a ToIdle
		// clip all four are false, so a press there starts Combo01 again.
		if (this.thisAnimation.IsPlaying("Attack01R") || this.thisAnimation.IsPlaying("Attack01"))
		{
			this.isCombo01 = true;
		}
		else
		{
			this.isCombo01 = false;
		}
		if (this.thisAnimation.IsPlaying("Attack02R") || this.thisAnimation.IsPlaying("Attack02"))
		{
			this.isCombo02 = true;
		}
		else
		{
			this.isCombo02 = false;
		}
		if (this.thisAnimation.IsPlaying("Attack03R") || this.thisAnimation.IsPlaying("Attack03"))
		{
			this.isCombo03 = true;
		}
		else
		{
			this.isCombo03 = false;
		}
		if (this.thisAnimation.IsPlaying("Attack04R") || this.thisAnimation.IsPlaying("Attack04"))
		{
			this.isCombo04 = true;
		}
		else
		{
			this.isCombo04 = false;
		}
		// ChangeMoveSpeed runs here so that moveSpeed is current when ProcessMovement uses it in
		// LateUpdate.
		if (this.canCtrl)
		{
			this.ChangeMoveSpeed();
			if (!this.isAttack)
			{
				// Input-driven animation and flipping are paused while attacking or while the Ride
				// clip played by CtrlTrue is running.
				if (!this.thisAnimation.IsPlaying("Ride"))
				{
					this.ProcessAnimation();
				}
			}
			if (!this.isAttack)
			{
				if (!this.thisAnimation.IsPlaying("Ride"))
				{
					this.FlipCharacter();
				}
			}
			// Tells the rider whether the fist is idle.
			if (this.thisAnimation.IsPlaying("Idle"))
			{
				this.playerCtrl.isIdle = true;
			}
			else
			{
				this.playerCtrl.isIdle = false;
			}
			// Shake loops only while no attack, dash, laser or Ride clip plays, and it is stopped
			// as soon as one starts.
			if (this.thisAnimation.IsPlaying("Attack01R") || this.thisAnimation.IsPlaying("Attack01") || this.thisAnimation.IsPlaying("Attack02R") || this.thisAnimation.IsPlaying("Attack02") || this.thisAnimation.IsPlaying("Attack03R") || this.thisAnimation.IsPlaying("Attack03") || this.thisAnimation.IsPlaying("Attack04R") || this.thisAnimation.IsPlaying("Attack04") || this.thisAnimation.IsPlaying("DashR") || this.thisAnimation.IsPlaying("Dash") || this.thisAnimation.IsPlaying("DashBuffer") || this.thisAnimation.IsPlaying("Laser") || this.thisAnimation.IsPlaying("Ride"))
			{
				if (this.thisAnimation.IsPlaying("Shake"))
				{
					this.thisAnimation.Stop("Shake");
				}
			}
			else
			{
				if (!this.thisAnimation.IsPlaying("Shake"))
				{
					this.thisAnimation.Play("Shake");
				}
			}
		}
		else
		{
			// Without control the body holds Default and keeps Shake looping, except while Ride02,
			// which CtrlFalse plays, is running.
			if (!this.thisAnimation.IsPlaying("Default"))
			{
				this.thisAnimation.Play("Default");
			}
			if (!this.thisAnimation.IsPlaying("Ride02") && !this.thisAnimation.IsPlaying("Shake"))
			{
				this.thisAnimation.Play("Shake");
			}
		}
		// The shadow follows x and z with small fixed offsets; its y is never changed here.
		Vector3 shadowPos = this.shadowInstance.position;
		shadowPos.x = this.thisTransform.position.x - 0.004f;
		this.shadowInstance.position = shadowPos;
		shadowPos = this.shadowInstance.position;
		shadowPos.z = this.thisTransform.position.z + 0.014f;
		this.shadowInstance.position = shadowPos;
		return;
	}

	/// <summary>
	/// Movement runs after Update so it sees this frame's isAttack and clip state. The rider is
	/// then snapped to the body's x and z, keeping its own y, and its animation transform gets the
	/// same localScale.x, so it faces the same way.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (this.canCtrl)
		{
			this.ProcessMovement();
			Vector3 playerPos = this.playerTrans.position;
			playerPos.x = this.thisTransform.position.x;
			this.playerTrans.position = playerPos;
			playerPos = this.playerTrans.position;
			playerPos.z = this.thisTransform.position.z;
			this.playerTrans.position = playerPos;
			Vector3 playerScale = this.playerCtrl.thisAnimTrans.localScale;
			playerScale.x = this.thisAnimTrans.localScale.x;
			this.playerCtrl.thisAnimTrans.localScale = playerScale;
		}
		return;
	}

	/// <summary>
	/// Disables the Boundary now and marks that later CtrlTrue and CtrlFalse calls should toggle
	/// it.
	/// </summary>
	public virtual void BoundaryCtrl()
	{
		this.boundary.enabled = false;
		this.boundaryCtrl = true;
		return;
	}

	/// <summary>
	/// Hands control to this body: the four UI buttons are routed to it, the layer becomes 10, Ride
	/// plays and the arrow marker goes back to its pool. Because the arrow reference is nulled, a
	/// second call skips the despawn.
	/// </summary>
	public virtual void CtrlTrue()
	{
		this.atkBtn.PlayerFist(this);
		this.jumpBtn.PlayerFist(this);
		this.dodgeBtn.PlayerFist(this);
		this.skillBtn.PlayerFist(this);
		this.cutThru = false;
		this.canCtrl = true;
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Stop("Shake");
		this.thisAnimation.Play("Ride");
		this.thisAnimation.Play("Idle");
		this.gameObject.layer = 10;
		AudioController.Play("FistTrue");
		if (this.boundaryCtrl)
		{
			this.boundary.enabled = true;
		}
		if (this.arrowInstance != null)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.arrowInstance);
			this.arrowInstance = null;
		}
		return;
	}

	/// <summary>
	/// Releases control. It cancels every named attack coroutine and clears all queued and live
	/// attack flags so nothing keeps casting, unregisters the buttons, moves the body to layer 31,
	/// plays Ride02 and respawns the arrow for the current facing.
	/// </summary>
	public virtual void CtrlFalse()
	{
		this.gameObject.layer = 31;
		this.atkBtn.PlayerFistNull();
		this.jumpBtn.PlayerFistNull();
		this.dodgeBtn.PlayerFistNull();
		this.skillBtn.PlayerFistNull();
		this.cutThru = true;
		// StopCoroutine with a string only stops coroutines started with the same string, which is
		// why every attack is started by name.
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.StopCoroutine("DashAttack");
		this.StopCoroutine("LaserAttack");
		this.autoCombo = false;
		this.autoDash = false;
		this.autoLaser = false;
		this.dashAtk = false;
		this.laserAtk = false;
		this.dashFire.SetActive(false);
		this.canCtrl = false;
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Stop("Shake");
		this.thisAnimation.Stop();
		this.thisAnimation.Play("Ride02");
		this.gameObject.layer = 31;
		AudioController.Play("FistFalse");
		if (this.boundaryCtrl)
		{
			this.boundary.enabled = false;
		}
		if (this.arrowInstance == null)
		{
			if (this.thisAnimTrans.localScale.x > 0)
			{
				this.arrowInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.arrowPrefab, this.thisTransform.position + new Vector3((float)-0.0094, (float)0.2425, (float)0.1612), Quaternion.Euler((float)0, (float)0, (float)0));
			}
			else
			{
				this.arrowInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.arrowPrefab, this.thisTransform.position + new Vector3((float)0.0094, (float)0.2425, (float)0.1612), Quaternion.Euler((float)0, (float)0, (float)0));
			}
		}
		return;
	}

	/// <summary>
	/// Builds this frame's displacement in movement and applies it with Translate. Free movement
	/// adds up pad, keyboard, door and auto-walk input, normalizes the sum and scales it by
	/// moveSpeed and deltaTime. While attacking or riding, input is ignored; attack hit and dash
	/// clips instead set x from the animated lunge bone.
	/// </summary>
	public virtual void ProcessMovement()
	{
		if (this.isAttack == false && !this.thisAnimation.IsPlaying("Ride"))
		{
			// Pad y drives world depth z; every branch below assigns the same value whatever the
			// facing.
			this.padMove.x = this.movePad.padTouchPosition.x;
			if (this.movePad.padTouchPosition.x != 0 || this.movePad.padTouchPosition.y != 0)
			{
				if (this.thisAnimTrans.localScale.x > 0)
				{
					this.padMove.z = this.movePad.padTouchPosition.y;
				}
				if (this.thisAnimTrans.localScale.x < 0)
				{
					this.padMove.z = this.movePad.padTouchPosition.y;
				}
			}
			else
			{
				this.padMove.z = this.movePad.padTouchPosition.y;
			}
			// TransformDirection turns the pad vector from the body's local axes into world space.
			this.movement = this.thisTransform.TransformDirection(this.padMove);
			// Keyboard axes are added on top of the pad only when the pad allows movement.
			if (this.movePad.canMove)
			{
				this.movement.x += Input.GetAxis(this.hv[0]);
				if (Input.GetAxis(this.hv[0]) > 0.5f || Input.GetAxis(this.hv[0]) < -0.5f)
				{
					if (this.thisAnimTrans.localScale.x > 0)
					{
						this.movement.z += Input.GetAxis(this.hv[1]);
					}
					if (this.thisAnimTrans.localScale.x < 0)
					{
						this.movement.z += Input.GetAxis(this.hv[1]);
					}
				}
				else
				{
					this.movement.z += Input.GetAxis(this.hv[1]);
				}
			}
			if (this.doorMove)
			{
				this.movement.x += 1;
			}
			// Auto-walk adds the raw offset to the target and faces toward it. Once both x and z
			// are within 0.01 it stops and applies the requested final facing.
			if (this.autoMove)
			{
				this.autoTargetPos.x = this.targetPos.x - this.thisTransform.position.x;
				this.autoTargetPos.z = this.targetPos.z - this.thisTransform.position.z;
				if (this.targetPos.x > this.thisTransform.position.x)
				{
					this.ScaleR();
				}
				else
				{
					this.ScaleL();
				}
				this.movement += this.autoTargetPos;
				if (Mathf.Abs(this.thisTransform.position.x - this.targetPos.x) < 0.01f)
				{
					if (Mathf.Abs(this.thisTransform.position.z - this.targetPos.z) < 0.01f)
					{
						this.autoMove = false;
						if (this.l_or_R)
						{
							this.ScaleL();
						}
						else
						{
							this.ScaleR();
						}
					}
				}
			}
			// Normalizing after the sum means pad, keys and auto-walk together move at moveSpeed
			// and no faster; a zero vector stays zero.
			this.movement.Normalize();
			this.movement.x *= this.moveSpeed;
			this.movement.z *= this.moveSpeed;
			this.movement *= Time.deltaTime;
		}
		else
		{
			// Outside the lunge clips, an attacking or riding body stands still; during those
			// clips the previous value is left for the block below.
			if (!this.thisAnimation.IsPlaying("Attack01") && !this.thisAnimation.IsPlaying("Attack02") && !this.thisAnimation.IsPlaying("Attack03") && !this.thisAnimation.IsPlaying("Attack04") && !this.thisAnimation.IsPlaying("Dash") && !this.thisAnimation.IsPlaying("DashBuffer"))
			{
				this.movement.x = 0;
				this.movement.z = 0;
			}
		}
		// Lunge: x follows the animated bone's scale, signed by facing. For example, a bone scale
		// of 0.5 while facing left gives -0.4 before the deltaTime factor.
		if (this.thisAnimation.IsPlaying("Attack01") || this.thisAnimation.IsPlaying("Attack02") || this.thisAnimation.IsPlaying("Attack03") || this.thisAnimation.IsPlaying("Attack04") || this.thisAnimation.IsPlaying("Dash") || this.thisAnimation.IsPlaying("DashBuffer"))
		{
			if (this.thisAnimTrans.localScale.x > 0)
			{
				this.movement.x = this.atkMoveCtrl.localScale.x * 0.8f;
			}
			else
			{
				this.movement.x = -this.atkMoveCtrl.localScale.x * 0.8f;
			}
			this.movement *= Time.deltaTime;
		}
		this.thisTransform.Translate(this.movement);
		return;
	}

	/// <summary>
	/// Crossfades to Run over 0.15 s when the pad moves past 0.001 on either axis, door or
	/// auto-walk is active, or, if the pad allows it, a keyboard axis is held; otherwise it
	/// crossfades to Idle.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		if (Mathf.Abs(this.movePad.padTouchPosition.x) > 0.001f || Mathf.Abs(this.movePad.padTouchPosition.y) > 0.001f || this.doorMove || this.autoMove)
		{
			this.thisAnimation.CrossFade("Run", 0.15f);
		}
		else
		{
			if (this.movePad.canMove)
			{
				if (Mathf.Abs(Input.GetAxis(this.hv[0])) > 0.001f || Mathf.Abs(Input.GetAxis(this.hv[1])) > 0.001f)
				{
					this.thisAnimation.CrossFade("Run", 0.15f);
					return;
				}
			}
			this.thisAnimation.CrossFade("Idle", 0.15f);
		}
		return;
	}

	/// <summary>
	/// Turns the body toward the input by setting localScale.x to +0.000897 or -0.000897. Checks
	/// run in the order pad right, keys right, pad left, keys left, and the method returns after
	/// the first one that changes the facing.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if (this.movePad.padTouchPosition.x > 0.001f)
		{
			if (this.thisAnimTrans.localScale.x < 0)
			{
				Vector3 scale = this.thisAnimTrans.localScale;
				scale.x = 0.000897f;
				this.thisAnimTrans.localScale = scale;
				return;
			}
		}
		if (this.movePad.canMove)
		{
			if (Input.GetAxis(this.hv[0]) > 0.001f)
			{
				if (this.thisAnimTrans.localScale.x < 0)
				{
					Vector3 scale = this.thisAnimTrans.localScale;
					scale.x = 0.000897f;
					this.thisAnimTrans.localScale = scale;
					return;
				}
			}
		}
		if (this.movePad.padTouchPosition.x < -0.001f)
		{
			if (this.thisAnimTrans.localScale.x > 0)
			{
				Vector3 scale = this.thisAnimTrans.localScale;
				scale.x = -0.000897f;
				this.thisAnimTrans.localScale = scale;
				return;
			}
		}
		if (this.movePad.canMove)
		{
			if (Input.GetAxis(this.hv[0]) < -0.001f)
			{
				if (this.thisAnimTrans.localScale.x > 0)
				{
					Vector3 scale = this.thisAnimTrans.localScale;
					scale.x = -0.000897f;
					this.thisAnimTrans.localScale = scale;
				}
			}
		}
		return;
	}

	/// <summary>
	/// Faces right unconditionally, using the same magnitude as the other flip methods.
	/// </summary>
	public virtual void FlipR()
	{
		Vector3 scale = this.thisAnimTrans.localScale;
		scale.x = 0.000897f;
		this.thisAnimTrans.localScale = scale;
		return;
	}

	/// <summary>
	/// Faces left unconditionally.
	/// </summary>
	public virtual void FlipL()
	{
		Vector3 scale = this.thisAnimTrans.localScale;
		scale.x = -0.000897f;
		this.thisAnimTrans.localScale = scale;
		return;
	}

	/// <summary>
	/// Picks moveSpeed02 only when both keyboard axes read beyond 0.001, that is a diagonal; pad
	/// input never selects it.
	/// </summary>
	public virtual void ChangeMoveSpeed()
	{
		if (Mathf.Abs(Input.GetAxis(this.hv[0])) > 0.001f && Mathf.Abs(Input.GetAxis(this.hv[1])) > 0.001f)
		{
			this.moveSpeed = this.moveSpeed02;
		}
		else
		{
			this.moveSpeed = this.moveSpeed01;
		}
		return;
	}

	/// <summary>
	/// Entry point for the attack button; ignored during Ride, dash and laser. With no step playing
	/// it starts Combo01. During a step, a press within the first 0.55 s is queued in autoCombo,
	/// while a later press starts the next step at once. Combo04 has no follow-up, so presses
	/// during it do nothing. Example: a press 0.3 s into Attack01 queues, and AutoAttack starts
	/// Combo02 when atkCurTime reaches 0.55.
	/// </summary>
	public virtual void Attack()
	{
		if (!this.thisAnimation.IsPlaying("Ride") && !this.thisAnimation.IsPlaying("DashR") && !this.thisAnimation.IsPlaying("Dash") && !this.thisAnimation.IsPlaying("DashBuffer") && !this.thisAnimation.IsPlaying("Laser"))
		{
			if (this.isCombo01 == false && this.isCombo02 == false && this.isCombo03 == false && this.isCombo04 == false)
			{
				this.StartCoroutine("Combo01");
			}
			else
			{
				if (this.isCombo01 && this.atkCurTime > 0 && this.atkCurTime <= 0.55f)
				{
					this.autoCombo = true;
				}
				else if (this.isCombo01 && this.atkCurTime > 0.55f)
				{
					this.StartCoroutine("Combo02");
				}
				else if (this.isCombo02 && this.atkCurTime > 0 && this.atkCurTime <= 0.55f)
				{
					this.autoCombo = true;
				}
				else if (this.isCombo02 && this.atkCurTime > 0.55f)
				{
					this.StartCoroutine("Combo03");
				}
				else if (this.isCombo03 && this.atkCurTime > 0 && this.atkCurTime <= 0.55f)
				{
					this.autoCombo = true;
				}
				else if (this.isCombo03 && this.atkCurTime > 0.55f)
				{
					this.StartCoroutine("Combo04");
				}
			}
		}
	}

	/// <summary>
	/// Runs every Update and fires whatever is queued once atkCurTime reaches 0.55. The next combo
	/// step resets atkCurTime, so it does not start twice; DashAttack and LaserAttack clear their
	/// own flags instead.
	/// </summary>
	public virtual void AutoAttack()
	{
		if (this.autoCombo)
		{
			if (this.isCombo01)
			{
				if (this.atkCurTime >= 0.55f)
				{
					this.StartCoroutine("Combo02");
				}
			}
			if (this.isCombo02)
			{
				if (this.atkCurTime >= 0.55f)
				{
					this.StartCoroutine("Combo03");
				}
			}
			if (this.isCombo03)
			{
				if (this.atkCurTime >= 0.55f)
				{
					this.StartCoroutine("Combo04");
				}
			}
		}
		if (this.autoDash)
		{
			if (this.atkCurTime >= 0.55f)
			{
				this.StartCoroutine("DashAttack");
			}
		}
		if (this.autoLaser)
		{
			if (this.atkCurTime >= 0.55f)
			{
				this.StartCoroutine("LaserAttack");
			}
		}
		return;
	}

	/// <summary>
	/// Plays the steam sound 0.3 s after a hit. It is started by reference, so the named
	/// StopCoroutine calls do not cancel it.
	/// </summary>
	public virtual IEnumerator SteamSfx()
	{
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("Steam");
	}

	/// <summary>
	/// First step. It faces the input, clears the queue, restarts atkCurTime and cancels the other
	/// steps, then plays the wind-up clip for its full length. Next comes the hit clip with two
	/// AttackCast sweeps 0.15 s apart, and last the recovery clip with Idle queued after it.
	/// </summary>
	public virtual IEnumerator Combo01()
	{
		this.AtkFlip();
		this.autoCombo = false;
		this.atkCurTime = 0;
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Play("Attack01R");
		AudioController.Play("FistFootstep");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(this.thisAnimation["Attack01R"].length);
		this.thisAnimation.Play("Attack01");
		AudioController.Play("FistFootstep");
		AudioController.Play("FistWork");
		// Plays FistAttack about 70% of the time, otherwise FistAttack2.
		float roll = UnityEngine.Random.value;
		if (roll < 0.7f)
		{
			AudioController.Play("FistAttack");
		}
		else
		{
			AudioController.Play("FistAttack2");
		}
		this.StartCoroutine(SteamSfx());
		this.cameraCtrl.Shake04();
		this.AttackCast();
		yield return new WaitForSeconds(0.15f);
		this.AttackCast();
		// Subtracts the 0.15 s already waited so the recovery starts when the hit clip ends.
		yield return new WaitForSeconds(this.thisAnimation["Attack01"].length - 0.15f);
		this.thisAnimation.Play("Attack01ToIdle");
		this.thisAnimation.PlayQueued("Idle");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}

	/// <summary>
	/// Second step, with the same timing as Combo01 but its own clips and no footstep on the
	/// wind-up.
	/// </summary>
	public virtual IEnumerator Combo02()
	{
		this.AtkFlip();
		this.autoCombo = false;
		this.atkCurTime = 0;
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Play("Attack02R");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(this.thisAnimation["Attack02R"].length);
		this.thisAnimation.Play("Attack02");
		AudioController.Play("FistFootstep");
		AudioController.Play("FistWork");
		float roll = UnityEngine.Random.value;
		if (roll < 0.7f)
		{
			AudioController.Play("FistAttack");
		}
		else
		{
			AudioController.Play("FistAttack2");
		}
		this.StartCoroutine(SteamSfx());
		this.cameraCtrl.Shake04();
		this.AttackCast();
		yield return new WaitForSeconds(0.15f);
		this.AttackCast();
		yield return new WaitForSeconds(this.thisAnimation["Attack02"].length - 0.15f);
		this.thisAnimation.Play("Attack02ToIdle");
		this.thisAnimation.PlayQueued("Idle");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}

	/// <summary>
	/// Third step; it recovers through the Attack01ToIdle clip.
	/// </summary>
	public virtual IEnumerator Combo03()
	{
		this.AtkFlip();
		this.autoCombo = false;
		this.atkCurTime = 0;
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo04");
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Play("Attack03R");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(this.thisAnimation["Attack03R"].length);
		this.thisAnimation.Play("Attack03");
		AudioController.Play("FistFootstep");
		AudioController.Play("FistWork");
		float roll = UnityEngine.Random.value;
		if (roll < 0.7f)
		{
			AudioController.Play("FistAttack");
		}
		else
		{
			AudioController.Play("FistAttack2");
		}
		this.StartCoroutine(SteamSfx());
		this.cameraCtrl.Shake04();
		this.AttackCast();
		yield return new WaitForSeconds(0.15f);
		this.AttackCast();
		yield return new WaitForSeconds(this.thisAnimation["Attack03"].length - 0.15f);
		this.thisAnimation.Play("Attack01ToIdle");
		this.thisAnimation.PlayQueued("Idle");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}

	/// <summary>
	/// Final step. The 0.15 s between its two casts is split so a footstep sounds 0.1 s in.
	/// </summary>
	public virtual IEnumerator Combo04()
	{
		this.AtkFlip();
		this.autoCombo = false;
		this.atkCurTime = 0;
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.thisAnimation.Stop("Hurt");
		this.thisAnimation.Play("Attack04R");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds(this.thisAnimation["Attack04R"].length);
		this.thisAnimation.Play("Attack04");
		AudioController.Play("FistWork");
		float roll = UnityEngine.Random.value;
		if (roll < 0.7f)
		{
			AudioController.Play("FistAttack");
		}
		else
		{
			AudioController.Play("FistAttack2");
		}
		this.StartCoroutine(SteamSfx());
		this.cameraCtrl.Shake04();
		this.AttackCast();
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("FistFootstep");
		yield return new WaitForSeconds(0.05f);
		this.AttackCast();
		yield return new WaitForSeconds(this.thisAnimation["Attack04"].length - 0.15f);
		this.thisAnimation.Play("Attack04ToIdle");
		this.thisAnimation.PlayQueued("Idle");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}

	/// <summary>
	/// Sweeps a sphere of radius atkRange over atkDist in the facing direction, starting 0.1 behind
	/// the body and testing hitMask. Every hit gets FlipL when the fist faces right and FlipR when
	/// it faces left, then a damage value and BreakDoor. Each hit also grants the rider experience
	/// unless its layer is 15 or 28.
	/// </summary>
	public virtual void AttackCast()
	{
		if (this.thisAnimTrans.localScale.x > 0)
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)-0.1, 0.08f, (float)0.005), this.atkRange, Vector3.right, this.atkDist, this.hitMask.value);
		}
		else
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)0.1, 0.08f, (float)0.005), this.atkRange, Vector3.left, this.atkDist, this.hitMask.value);
		}
		int i;
		// No hits means an empty array, so no sound, shake or messages.
		for (i = 0; i < ((System.Array)this.hits).Length; i++)
		{
			this.hit = this.hits[i];
			// Only the element at index 0, which is not necessarily the nearest collider, triggers
			// the hit sound, a random shake and a camera zoom.
			if (i == 0)
			{
				// SoundFX is sent without DontRequireReceiver, so the first collider is expected
				// to handle it.
				hit.collider.SendMessage("SoundFX");
				this.Shake();
				this.cameraCtrl.Zoom();
			}
			if (this.thisAnimTrans.localScale.x > 0)
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			}
			// Damage is power times a factor from 1 to 1.5, sent as a float; a power of 20 gives
			// 20 to 30.
			hit.collider.SendMessage("ProcessHpAir", this.power * UnityEngine.Random.Range((float)1, (float)1.5), SendMessageOptions.DontRequireReceiver);
			hit.collider.SendMessage("BreakDoor", SendMessageOptions.DontRequireReceiver);
			if (hit.collider.gameObject.layer != 15)
			{
				if (hit.collider.gameObject.layer != 28)
				{
					playerCtrl.IncreaseExpDragon();
				}
			}
		}
	}

	/// <summary>
	/// Sets the base damage that all three casts scale.
	/// </summary>
	public virtual void SetPower(int p)
	{
		this.power = p;
	}

	/// <summary>
	/// Chooses a camera shake from one Random.value roll: 0.98 and up gives Shake04 (about 2%),
	/// below 0.2 gives Shake (about 20%), 0.2 to 0.6 gives Shake02 (about 40%), and 0.6 to 0.98
	/// gives Shake03 (about 38%). A roll of exactly 0 matches no branch and nothing shakes.
	/// </summary>
	public virtual void Shake()
	{
		float roll = UnityEngine.Random.value;
		if (roll >= 0.98f)
		{
			this.cameraCtrl.Shake04();
		}
		else
		{
			if (roll > 0 && roll < 0.2f)
			{
				this.cameraCtrl.Shake();
			}
			else
			{
				if ((roll >= 0.2f) && roll < 0.3f)
				{
					this.cameraCtrl.Shake02();
				}
				else
				{
					if ((roll >= 0.3f) && roll < 0.6f)
					{
						this.cameraCtrl.Shake02();
					}
					else
					{
						if ((roll >= 0.6f) && roll < 0.98f)
						{
							this.cameraCtrl.Shake03();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops every attack coroutine, clears queued and live attack flags, hides the dash fire and
	/// laser objects, and stops all clips.
	/// </summary>
	public virtual void Dead()
	{
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.StopCoroutine("DashAttack");
		this.StopCoroutine("LaserAttack");
		this.autoCombo = false;
		this.autoDash = false;
		this.autoLaser = false;
		this.dashAtk = false;
		this.dashFire.SetActive(false);
		this.laserAtk = false;
		this.laser.SetActive(false);
		this.thisAnimation.Stop();
	}

	/// <summary>
	/// Dash button; ignored while a dash or laser runs. If more than 0.55 s have passed since the
	/// last combo step it starts DashAttack at once; otherwise it queues autoDash for AutoAttack.
	/// Stopping before starting keeps a single DashAttack running.
	/// </summary>
	public virtual void Dash()
	{
		if (!this.thisAnimation.IsPlaying("DashR") && !this.thisAnimation.IsPlaying("Dash") && !this.thisAnimation.IsPlaying("DashBuffer") && !this.thisAnimation.IsPlaying("Laser"))
		{
			if (this.atkCurTime > 0.55f)
			{
				this.StopCoroutine("DashAttack");
				this.StartCoroutine("DashAttack");
			}
			else
			{
				this.autoDash = true;
			}
		}
	}

	/// <summary>
	/// Plays the DashR wind-up for 0.286 s, then 0.45 s of Dash with the fire shown, then 0.07 s
	/// into DashBuffer before dashAtk ends. dashAtk is therefore true for about 0.52 s, which is
	/// about five DashCast calls. The landing plays the ground sound, steam and rider smoke, then a
	/// last sound 0.23 s later; atkCurTime is left untouched.
	/// </summary>
	public virtual IEnumerator DashAttack()
	{
		this.thisAnimation.Stop("Hurt");
		this.AtkFlip();
		this.autoDash = false;
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.thisAnimation.Stop("Idle");
		this.thisAnimation.Stop("Run");
		this.thisAnimation.Play("DashR");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds((float)0.286);
		this.dashFire.SetActive(true);
		this.dashAtk = true;
		this.cameraCtrl.Shake04();
		this.thisAnimation.Play("Dash");
		AudioController.Play("FistMove2");
		AudioController.Play("FistDash");
		yield return new WaitForSeconds((float)0.45);
		this.dashFire.SetActive(false);
		this.thisAnimation.Stop("Dash");
		this.thisAnimation.Play("DashBuffer");
		this.thisAnimation.PlayQueued("Idle");
		yield return new WaitForSeconds((float)0.07);
		this.dashAtk = false;
		AudioController.Play("FistGround");
		this.StartCoroutine(SteamSfx());
		this.playerTrans.gameObject.SendMessage("FallSmashSmoke", SendMessageOptions.DontRequireReceiver);
		this.cameraCtrl.Shake04();
		yield return new WaitForSeconds((float)0.23);
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
	}

	/// <summary>
	/// Like AttackCast, but it starts 0.16 behind the body, uses 1.3 times the radius and 0.8 times
	/// the distance, and sends 0.6 to 0.9 times power as damage.
	/// </summary>
	public virtual void DashCast()
	{
		if (this.thisAnimTrans.localScale.x > 0)
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)-0.16, 0.08f, (float)0.005), this.atkRange * (float)1.3, Vector3.right, this.atkDist * (float)0.8, this.hitMask.value);
		}
		else
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)0.16, 0.08f, (float)0.005), this.atkRange * (float)1.3, Vector3.left, this.atkDist * (float)0.8, this.hitMask.value);
		}
		int i;
		for (i = 0; i < ((System.Array)this.hits).Length; i++)
		{
			this.hit = this.hits[i];
			if (i == 0)
			{
				hit.collider.SendMessage("SoundFX");
				this.Shake();
				this.cameraCtrl.Zoom();
			}
			if (this.thisAnimTrans.localScale.x > 0)
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			}
			hit.collider.SendMessage("ProcessHpAir", this.power * UnityEngine.Random.Range((float)0.6, (float)0.9), SendMessageOptions.DontRequireReceiver);
			hit.collider.SendMessage("BreakDoor", SendMessageOptions.DontRequireReceiver);
			if (hit.collider.gameObject.layer != 15)
			{
				if (hit.collider.gameObject.layer != 28)
				{
					playerCtrl.IncreaseExpDragon();
				}
			}
		}
	}

	/// <summary>
	/// Same gating as Dash, except that it is also blocked during LaserToIdle.
	/// </summary>
	public virtual void Laser()
	{
		if (!this.thisAnimation.IsPlaying("DashR") && !this.thisAnimation.IsPlaying("Dash") && !this.thisAnimation.IsPlaying("DashBuffer") && !this.thisAnimation.IsPlaying("Laser") && !this.thisAnimation.IsPlaying("LaserToIdle"))
		{
			if (this.atkCurTime > 0.55f)
			{
				this.StopCoroutine("LaserAttack");
				this.StartCoroutine("LaserAttack");
			}
			else
			{
				this.autoLaser = true;
			}
		}
	}

	/// <summary>
	/// Shares the DashR wind-up, then shows the laser object and restarts its Laser clip, keeping
	/// laserAtk true for 0.76 s. After another 0.1 s the body recovers toward Idle and the laser
	/// object is hidden.
	/// </summary>
	public virtual IEnumerator LaserAttack()
	{
		this.thisAnimation.Stop("Hurt");
		this.AtkFlip();
		this.autoLaser = false;
		this.StopCoroutine("Combo01");
		this.StopCoroutine("Combo02");
		this.StopCoroutine("Combo03");
		this.StopCoroutine("Combo04");
		this.thisAnimation.Stop("Idle");
		this.thisAnimation.Stop("Run");
		this.thisAnimation.Play("DashR");
		AudioController.Play("FistWork");
		AudioController.Play("FistMove2");
		yield return new WaitForSeconds((float)0.286);
		this.cameraCtrl.Shake04();
		this.thisAnimation.Play("Laser");
		AudioController.Play("FistMove2");
		AudioController.Play("FistLaser");
		this.laser.SetActive(true);
		this.laserAnim.Stop("Laser");
		this.laserAnim.Play("Laser");
		this.laserAtk = true;
		yield return new WaitForSeconds((float)0.76);
		this.laserAtk = false;
		yield return new WaitForSeconds((float)0.1);
		this.thisAnimation.Stop("Laser");
		this.thisAnimation.Play("LaserToIdle");
		this.thisAnimation.PlayQueued("Idle");
		this.laserAtk = false;
		this.laser.SetActive(false);
		AudioController.Play("FistWork");
	}

	/// <summary>
	/// Same origin and radius as AttackCast but four times the distance. It sends Electric with 0.6
	/// to 1 times power instead of ProcessHpAir.
	/// </summary>
	public virtual void LaserCast()
	{
		if (this.thisAnimTrans.localScale.x > 0)
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)-0.1, 0.08f, (float)0.005), this.atkRange, Vector3.right, this.atkDist * (float)4, this.hitMask.value);
		}
		else
		{
			this.hits = UnityEngine.Physics.SphereCastAll(this.thisTransform.position + new Vector3((float)0.1, 0.08f, (float)0.005), this.atkRange, Vector3.left, this.atkDist * (float)4, this.hitMask.value);
		}
		int i;
		for (i = 0; i < ((System.Array)this.hits).Length; i++)
		{
			this.hit = this.hits[i];
			if (i == 0)
			{
				hit.collider.SendMessage("SoundFX");
				this.Shake();
				this.cameraCtrl.Zoom();
			}
			if (this.thisAnimTrans.localScale.x > 0)
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			}
			hit.collider.SendMessage("Electric", this.power * UnityEngine.Random.Range((float)0.6, (float)1), SendMessageOptions.DontRequireReceiver);
			hit.collider.SendMessage("BreakDoor", SendMessageOptions.DontRequireReceiver);
			if (hit.collider.gameObject.layer != 15)
			{
				if (hit.collider.gameObject.layer != 28)
				{
					playerCtrl.IncreaseExpDragon();
				}
			}
		}
	}

	/// <summary>
	/// Jump button. Unless an attack clip plays, it tells the rider to leave fist mode and then
	/// releases control here.
	/// </summary>
	public virtual void Jump()
	{
		if (!this.isAttack)
		{
			this.playerCtrl.FistModeFalse();
			this.CtrlFalse();
		}
	}

	/// <summary>
	/// Faces the input at the start of an attack, checking pad right, keys right, pad left, keys
	/// left and applying only the first that matches. With no input the facing stays as it was.
	/// </summary>
	public virtual void AtkFlip()
	{
		if (this.movePad.padTouchPosition.x > 0.001f)
		{
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = 0.000897f;
			this.thisAnimTrans.localScale = scale;
		}
		else if (this.movePad.canMove && Input.GetAxis(this.hv[0]) > 0.001f)
		{
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = 0.000897f;
			this.thisAnimTrans.localScale = scale;
		}
		else if (this.movePad.padTouchPosition.x < -0.001f)
		{
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = -0.000897f;
			this.thisAnimTrans.localScale = scale;
		}
		else if (this.movePad.canMove && Input.GetAxis(this.hv[0]) < -0.001f)
		{
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = -0.000897f;
			this.thisAnimTrans.localScale = scale;
		}
		return;
	}

	/// <summary>
	/// Restarts the Hurt clip and sends CoolFlash to this object, but only when no attack clip
	/// plays, so a hit does not cut into an attack animation.
	/// </summary>
	public virtual void Hurt()
	{
		if (!this.isAttack)
		{
			this.thisAnimation.Stop("Hurt");
			this.thisAnimation.Play("Hurt");
			this.gameObject.SendMessage("CoolFlash");
		}
		return;
	}

	/// <summary>
	/// Entry point for damage messages; ignored while Ride plays. Otherwise it plays Hurt and tells
	/// the rider which way to flip (false for the R variants, true for the L ones). It then waits
	/// one frame and passes the damage to the rider's ProcessHpFist.
	/// </summary>
	public virtual IEnumerator ProcessHpR(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(false);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Same as ProcessHpR but flips the rider with true.
	/// </summary>
	public virtual IEnumerator ProcessHpL(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(true);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Same body as ProcessHpR.
	/// </summary>
	public virtual IEnumerator ProcessHpCutterR(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(false);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Same body as ProcessHpL.
	/// </summary>
	public virtual IEnumerator ProcessHpCutterL(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(true);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Same body as ProcessHpR.
	/// </summary>
	public virtual IEnumerator ProcessHpOnceR(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(false);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Same body as ProcessHpL.
	/// </summary>
	public virtual IEnumerator ProcessHpOnceL(int damage)
	{
		if (!this.thisAnimation.IsPlaying("Ride"))
		{
			this.Hurt();
			this.playerCtrl.RideFlip(true);
			yield return null;
			this.playerCtrl.ProcessHpFist(damage);
		}
	}

	/// <summary>
	/// Passes the fall damage on to the rider.
	/// </summary>
	public virtual void RideFall(int damage)
	{
		this.playerCtrl.RideFall(damage);
	}

	/// <summary>
	/// Spawns a pooled text showing the damage, placed 0.22 above the body after rotating that
	/// offset by the animation transform, and also spawns a flash. They go back to the pool after
	/// fixed delays of 0.7 s and 0.4166667 s.
	/// </summary>
	public virtual void DamageText(float damage)
	{
		this.damageInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.damagePrefab, this.thisTransform.position + (this.thisAnimTrans.rotation * new Vector3((float)0, 0.22f, (float)-0.01)), this.thisAnimTrans.rotation);
		tk2dTextMesh textMesh = (tk2dTextMesh)((tk2dTextMesh)this.damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh)));
		// Fractional damage from the random factors shows its decimals.
		textMesh.text = damage.ToString();
		// The tk2d text mesh is rebuilt only after Commit, so the new text appears from here on.
		textMesh.Commit();
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.damageInstance, (float)0.7);
		this.flashInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.flashPrefab, this.thisTransform.position + new Vector3((float)0, (float)0.1, (float)0), Quaternion.Euler((float)0, (float)0, (float)0));
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.flashInstance, (float)0.4166667);
	}

	/// <summary>
	/// Moves the body directly; while it is controlled, the rider follows in the next LateUpdate.
	/// </summary>
	public virtual void Position(Vector3 p)
	{
		this.thisTransform.position = p;
	}

	/// <summary>
	/// Faces right; used by DoorMove and auto-walk.
	/// </summary>
	public virtual void ScaleR()
	{
		Vector3 scale = this.thisAnimTrans.localScale;
		scale.x = 0.000897f;
		this.thisAnimTrans.localScale = scale;
		return;
	}

	/// <summary>
	/// Faces left; used by auto-walk.
	/// </summary>
	public virtual void ScaleL()
	{
		Vector3 scale = this.thisAnimTrans.localScale;
		scale.x = -0.000897f;
		this.thisAnimTrans.localScale = scale;
		return;
	}

	/// <summary>
	/// Starts a scripted walk to the right that lasts until DoorMoveStop.
	/// </summary>
	public virtual void DoorMove()
	{
		this.doorMove = true;
		this.ScaleR();
		return;
	}

	public virtual void DoorMoveStop()
	{
		this.doorMove = false;
		return;
	}

	/// <summary>
	/// Only sets the flag; CtrlTrue clears it and CtrlFalse sets it.
	/// </summary>
	public virtual void CutThruTrue()
	{
		this.cutThru = true;
		return;
	}

	public virtual void CutThruFalse()
	{
		this.cutThru = false;
		return;
	}

	/// <summary>
	/// Starts auto-walk toward pos. l_or_R is read only on arrival, so AutoMoveTargetDir may be
	/// called before or during the walk.
	/// </summary>
	public virtual void AutoMoveTarget(Vector3 pos)
	{
		this.autoMove = true;
		this.targetPos = pos;
		return;
	}

	public virtual void AutoMoveTargetDir(bool b)
	{
		this.l_or_R = b;
		return;
	}

	/// <summary>
	/// Spawns three smoke puffs around the feet with random offsets and scales: the first now and
	/// two more after 0.05 s, the third smaller. Facing right they spawn up to 0.01 to the left and
	/// get MoveL; facing left the offset mirrors and they get MoveR. The null checks skip styling
	/// when a spawn yields nothing.
	/// </summary>
	public virtual IEnumerator RunSmoke()
	{
		if (this.thisAnimTrans.localScale.x > 0)
		{
			this.runSmokeInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)-0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance != null)
			{
				this.runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), (float)0.28);
				this.runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.05f);
			this.runSmokeInstance02 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)-0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance02 != null)
			{
				this.runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), (float)0.27);
				this.runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			this.runSmokeInstance03 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)-0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance03 != null)
			{
				this.runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				this.runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			this.runSmokeInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance != null)
			{
				this.runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), (float)0.28);
				this.runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.05f);
			this.runSmokeInstance02 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance02 != null)
			{
				this.runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), (float)0.27);
				this.runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
			this.runSmokeInstance03 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(this.runSmokePrefab, this.thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, (float)0.01), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
			if (this.runSmokeInstance03 != null)
			{
				this.runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				this.runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
