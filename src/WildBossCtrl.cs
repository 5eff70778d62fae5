/*
 * Runs a boss enemy. Awake and Start cache scene objects and pooled prefabs, and Start then
 * deactivates the whole object until it is reactivated and CanMove sets canMove. Each Update while
 * canMove is set, Follow steers to a spot beside the player, and timers arm attack modes. Named
 * coroutines (Attack, Rush, Spit, Jump, Roll) play animations and hit targets through sphere casts
 * and SendMessage. The isAttack and rollMode flags are rebuilt every frame from the animations
 * that are playing, and most steps check them so actions do not overlap. Damage arrives through
 * the ProcessHp family of message handlers, which lower hp and show numbers and effects; Update
 * starts Dead once hp reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class WildBossCtrl : MonoBehaviour
{
	/// <summary>
	/// Cleared by FirstDeadDo, so the death shake and the DespawnLocator message happen on the
	/// first lethal hit only, even though several handlers can each see hp at or below zero.
	/// </summary>
	bool firstDead = true;
	private Transform thisTrans;
	private Transform thisAnimTrans;
	private SmoothMoves.BoneAnimation thisAnim;
	public GameObject parObj;
	private ParticleSystem par;
	private Transform targetTrans;
	/// <summary>
	/// Rebuilt each Update from the attack, rush, roll and jump animations that are playing. It
	/// gates walking, flipping and the start of new attacks.
	/// </summary>
	private bool isAttack;
	private ShareAttr shareAttr;
	private GameLogic gl;
	private Vector3 movement;
	private Vector3 animMove;
	private bool isGround;
	private float verticalSpeed;
	
	private CameraCtrl cameraCtrl;
	public Animation cameraShakeAnim;
	//attack attr
	private bool atkMode;
	/// <summary>
	/// Random 0..1, drawn when atkMode is armed. Below 0.4 Follow uses the close melee Attack,
	/// otherwise Rush, so about 40% of armed attacks are melee.
	/// </summary>
	private float atkType;
	private float atkTime;
	private float atkTimeInterval;
	//attack02 attr
	private bool spitMode;
	private float spitTime;
	private float spitTimeInterval;
	//jump atk
	private float jumpTime;
	private float jumpTimeInterval;
	//roll atk
	private bool rollMode;
	private bool rolling;
	private float rollTime;
	private float rollTimeInterval;
	private float rollAtkTime;
	private float rollSmokeTime;
	private float rollShakeTime;
	//reset atk wait
	private float atkWaitTime;

	private Transform moveCtrl;
	private ModifyColor modifyColor;
	private SpawnShadow spawnShadow;

	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;

	private SkinnedMeshRenderer render;

	/// <summary>
	/// Gates all of Update except the hp bar and the death check. It is set by CanMove and cleared
	/// by Dead.
	/// </summary>
	public bool canMove;
	/// <summary>
	/// Moved to a local x offset that matches the side the boss faces whenever it turns, and sent
	/// far away on death.
	/// </summary>
	public Transform boundryTrans;
	public float moveSpeed = 0;
	public LayerMask hitMask;
	/// <summary>
	/// Set in the inspector. Start copies it into maxHp, so the inspector value counts as the full
	/// bar.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// The last hp pushed to hpBar01. HpBarCtrl recomputes the bar only when hp differs from it.
	/// </summary>
	public int oldHp;

	private AudioController publicAudio;
	public Transform footStepBoneTrans;
	/// <summary>
	/// Armed flag for the footstep edge detector, so each dip of the foot bone gives one step.
	/// </summary>
	private bool footStepTrigger = true;

	public Transform iceTrans;
	private ScorePanel scorePanel;

	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// False for 0.35 s after each damage number (see YieldHp), so the trailing bar holds before it
	/// catches up.
	/// </summary>
	private bool canHp02 = true;

	/// <summary>
	/// Shared result buffers for the casts. Each cast overwrites them and its loop reads them
	/// straight away.
	/// </summary>
	private RaycastHit[] hits;
	private RaycastHit hit;
	/// <summary>
	/// Base damage. Melee, jump and roll hits send 6 and rush casts send (int)(6 / 2) = 3. Spit
	/// sends 6 to layer 10 and 6 * 1.5 = 9.0 as a float to layer 24.
	/// </summary>
	private int atk = 6;
	private Transform enemyInstance;
	private Transform enemyPrefab;
	private Collider[] hits02;
	private Collider hit02;
	private Transform fallSmashSmokePrefab;
	private Transform fallSmashSmokeInstance01;
	private Transform fallSmashSmokeInstance02;
	/// <summary>
	/// Critical multiplier. A 7-point critical hit becomes (int)(7 * 2) = 14.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	private int dmg;
	private bool dead;
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	private Transform bloodPrefab;
	private Transform bloodInstance;
	private Transform smallFirePrefab;
	private Transform smallFireInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;

	/// <summary>
	/// Drives a two-bar health display. hpBar01 jumps straight to hp / maxHp, while hpBar02 eases
	/// down toward it. Example: maxHp 200 and hp 150 give 0.75, and hpBar02 then lerps each frame
	/// toward 0.747 at 5.5 times deltaTime. It stops as soon as it is no longer above hpBar01. The
	/// 0.003 undershoot lets the lerp cross the target instead of approaching it forever.
	/// </summary>
	public virtual void HpBarCtrl()
	{
		if (hp != oldHp)
		{
			// The 1.0f factor forces float division. With integers, 150 / 200 would give 0.
			hpBar01.Value = hp * 1.0f / maxHp;
			oldHp = hp;
		}
		
		if (hpBar02.Value > hpBar01.Value && canHp02)
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
	}
	
	/// <summary>
	/// DamageText and DamageTextCri restart this on every hit, so rapid hits keep extending the
	/// pause of the trailing bar.
	/// </summary>
	public virtual IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}

	/// <summary>
	/// Caches components by tag and by name. Each FindWithTag or Find target must exist in the
	/// scene when Awake runs, or the chained GetComponent call throws.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));

		thisTrans = (Transform)GetComponent(typeof(Transform));
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		//boss trans
		thisAnimTrans = transform.Find("BossAnim");
		// MoveCtrl is a bone whose animated localScale.x is read by AnimMove as forward speed.
		moveCtrl = transform.Find("BossAnim/Root/MoveCtrl");

		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		render = (SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(SkinnedMeshRenderer));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));

		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));

		// These four transforms bound the arena. Roll turns, the roll stop point, roll camera
		// shake and the dropped ice pickup all read their positions.
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
	}

	/// <summary>
	/// Runs after Awake. It looks up the player and the pooled prefabs, then after 0.1 s
	/// deactivates the whole boss hierarchy, which also halts its Update and coroutines until the
	/// object is activated again.
	/// </summary>
	public virtual IEnumerator Start()
	{
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));

		// Prefabs are fetched by name from PoolManager pools. The PublicPool and Enemy pools must
		// already exist when Start runs.
		deadSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		fallSmashSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		smallFirePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WildEnemy01"];

		// FlipCharacter reads targetTrans, so it can only run after the player lookup above.
		FlipCharacter();
		maxHp = hp;
		// Random.Range with int arguments excludes the maximum. These first intervals are
		// therefore 1, then 5 or 6, then 4 or 5, then 7 to 9 seconds.
		atkTimeInterval = UnityEngine.Random.Range(1, 2);
		spitTimeInterval = UnityEngine.Random.Range(5, 7);
		jumpTimeInterval = UnityEngine.Random.Range(4, 6);
		rollTimeInterval = UnityEngine.Random.Range(7, 10);
		yield return new WaitForSeconds(0.1f);
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Order matters. The timers and triggers below read isAttack and rollMode from the previous
	/// frame, because both flags are rebuilt from the animation state only after them.
	/// </summary>
	public virtual void Update()
	{
		HpBarCtrl();
		//dead ctrl
		if (hp <= 0 && dead == false)
		{
			StartCoroutine("Dead");
			dead = true;
		}

		if (canMove)
		{
			//animation ctrl
			if(!isAttack)
				ProcessAnimation();
			AnimMove();
			FlipCharacter();
			//Follow ctrl
			if(!isAttack)
				Follow();
			// Rolling and Jumping run every frame. Each does nothing unless its own flag (rolling
			// or jump) has been set by the Roll or Jump coroutine.
			Rolling();

			Jumping();

			//attack ctrl
			if (!atkMode && !spitMode && !rollMode && !isAttack)
			{
				atkTime += Time.deltaTime;
				spitTime += Time.deltaTime;
				rollTime += Time.deltaTime;
				jumpTime += Time.deltaTime;
			}
			//reset atk
			if (atkMode == true || spitMode == true)
			{
				atkWaitTime += Time.deltaTime;
				if (atkWaitTime >= 3)
				{
					if (atkMode)
					{
						atkMode = false;
						atkTime = 0;
					}
					if (spitMode)
					{
						spitMode = false;
						spitTime = 0;
					}
					atkWaitTime = 0;
				}
			}

			// Arming atkMode does not attack by itself; Follow fires Attack or Rush once the boss
			// is close enough. The new interval is 1 or 2 seconds, because the int Range excludes
			// 3.
			if (atkTime >= atkTimeInterval && !isAttack)
			{
				atkMode = true;
				atkTime = 0;
				atkType = UnityEngine.Random.value;
				atkTimeInterval = UnityEngine.Random.Range(1, 3);
			}
			if (spitTime >= spitTimeInterval && !isAttack)
			{
				// Spit is skipped when gl reports four or more enemies, but spitTime still resets,
				// so the next chance waits a full interval.
				if(gl.enemyCount < 4)
					spitMode = true;
				spitTime = 0;
				spitTimeInterval = UnityEngine.Random.Range(5, 7);
			}
			// Jump is gated only by its timer here, not by isAttack.
			if (jumpTime >= jumpTimeInterval)
			{
				StartCoroutine("Jump");
				jumpTime = 0;
				jumpTimeInterval = UnityEngine.Random.Range(4, 6);
			}
			if (rollTime >= rollTimeInterval && !isAttack)
			{
				StartCoroutine("Roll");
				rollTime = 0;
				rollTimeInterval = UnityEngine.Random.Range(7, 10);
			}

			//isAttack flag
			if (thisAnim.IsPlaying("Attack") || thisAnim.IsPlaying("Spit") || 
				thisAnim.IsPlaying("RollR") || thisAnim.IsPlaying("Roll") || thisAnim.IsPlaying("RollDown") || thisAnim.IsPlaying("GetUp") ||
				thisAnim.IsPlaying("Jump") || thisAnim.IsPlaying("RushR") || thisAnim.IsPlaying("Rush") || thisAnim.IsPlaying("RushBuffer") || thisAnim.IsPlaying("RushDown"))
				isAttack = true;
			else
				isAttack = false;
			// rollMode spans the whole roll sequence, from wind-up to getting up. Jumping reads it
			// to suppress jump movement.
			if (thisAnim.IsPlaying("RollR") ||  thisAnim.IsPlaying("Roll") || thisAnim.IsPlaying("RollDown") || thisAnim.IsPlaying("GetUp"))
				rollMode = true;
			else
				rollMode = false;

			//footstep
			if (thisAnim.IsPlaying("Walk") || thisAnim.IsPlaying("Rush"))
			{
				if (footStepTrigger)
				{
					if (footStepBoneTrans.localRotation.z <= -0.06f)
					{
						AudioController.Play("WildBossFootstep");
						cameraShakeAnim.Stop("FistStepShake");
						cameraShakeAnim.Play("FistStepShake");
						footStepTrigger = false;
					}
				}
				else
				{
					if (footStepBoneTrans.localRotation.z > -0.06f)
						footStepTrigger = true;
				}
			}

			//burn spawn
			SpawnBurn();
			SpawnBurn02();
		}
	}

	/// <summary>
	/// Faces the player through the sign of the animation root's x scale (+1.2 for right, -1.2 for
	/// left) and moves boundryTrans to the matching offset. It is skipped while attacking, so
	/// facing is locked during attacks, and equal x positions leave facing unchanged. Most attack
	/// code reads facing only from the sign of thisAnimTrans.localScale.x.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if (!isAttack)
		{
			if (thisTrans.position.x < targetTrans.position.x)
			{
				if (thisAnimTrans.localScale.x < 0)
				{
					thisAnimTrans.localScale = new Vector3(1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				if (boundryTrans.localPosition.x < 0)
				{
					boundryTrans.localPosition = new Vector3 (0.1002778f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
			}
			else if (thisTrans.position.x > targetTrans.position.x)
			{
				if (thisAnimTrans.localScale.x > 0)
				{
					thisAnimTrans.localScale = new Vector3(-1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
				}
				if (boundryTrans.localPosition.x > 0)
				{
					boundryTrans.localPosition = new Vector3 (-0.1145959f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
				}
			}
		}
	}
	/// <summary>
	/// Chooses Walk or Idle from the movement left by the previous frame's Follow, Jumping or
	/// Rolling; only whether it is zero matters. The walk speed sign plays the cycle backwards when
	/// the boss moves away from its facing. Facing right (scale &gt; 0) while moving left (x &lt;
	/// 0) gives -1.1.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		if (movement.x != 0 || movement.z != 0)
		{
			thisAnim.CrossFade("Walk", 0.1f);
			// Follow multiplies its normalized direction by this speed.
			moveSpeed = 0.15f;
		}
		else if (movement.x == 0 && movement.z == 0)
		{
			thisAnim.CrossFade("Idle", 0.1f);
		}

		if (thisAnimTrans.localScale.x > 0)
		{
			if (movement.x < 0)
				thisAnim["Walk"].speed = -1.1f;
			if (movement.x > 0)
				thisAnim["Walk"].speed = 1.1f;
		}
		if (thisAnimTrans.localScale.x < 0)
		{
			if (movement.x < 0)
				thisAnim["Walk"].speed = 1.1f;
			if (movement.x > 0)
				thisAnim["Walk"].speed = -1.1f;
		}
		
	}

	/// <summary>
	/// Root motion. The MoveCtrl bone's animated x scale times 0.7 becomes forward speed, mirrored
	/// by facing, so animations such as Rush carry the boss without Follow. It runs even while
	/// attacking.
	/// </summary>
	public virtual void AnimMove()
	{
		if (thisAnimTrans.localScale.x > 0)
			animMove.x = moveCtrl.localScale.x * 0.7f;
		else
			animMove.x = -moveCtrl.localScale.x * 0.7f;
		animMove.y = verticalSpeed;
		thisTrans.Translate(animMove * Time.deltaTime);
	}

	/// <summary>
	/// Steers toward a standing spot 0.27 to the player's side in x and level with them in z. The
	/// boss moves while the x gap is above 0.28 or below 0.1, or the z gap exceeds 0.02. It stands
	/// still only inside the 0.1 to 0.28 band with z aligned. Example: boss x 1.0 and player x 0.5
	/// give a local x of -0.5 + 0.27 = -0.23, heading left toward x 0.77.
	/// </summary>
	public virtual void Follow()
	{
		if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) >0.28f
			|| (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <0.1f || Mathf.Abs(thisTrans.position.z - targetTrans.position.z) >0.02f))
		{
			if (thisTrans.position.x > targetTrans.position.x)
				movement = thisTrans.TransformDirection(new Vector3(targetTrans.position.x - thisTrans.position.x + 0.27f, 0, targetTrans.position.z - thisTrans.position.z));
			else if (thisTrans.position.x < targetTrans.position.x)
				movement = thisTrans.TransformDirection(new Vector3(targetTrans.position.x - thisTrans.position.x - 0.27f, 0, targetTrans.position.z - thisTrans.position.z));
		}
		else
			movement = new Vector3(0f, 0f, 0f);
		//attack trigger
		if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <=0.28f)
		{
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.03f)
			{
				if(atkMode)
				{
					if(atkType < 0.4f)
						AttackTest();
					else
						RushTest();
				}
			}
		}
		// The wider 0.45 band lets Rush and Spit start from farther away. Attack only fires from
		// the closer band above.
		if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.45f)
		{
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.03f)
			{
				if (atkMode && atkType >= 0.4f)
					RushTest();
				if (spitMode)
					SpitTest();
			}
		}

		// Normalizing first makes speed independent of distance, so each step is moveSpeed per
		// second in x and z. At 0.15 and 60 fps one step is 0.0025.
		movement.Normalize();
		movement.y = movement.y + verticalSpeed;
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= Time.deltaTime;
		// Translation is suppressed while attacking, even though the steering and attack triggers
		// above have already run.
		if(!isAttack)
			thisTrans.Translate(movement);
	}

	//attack skill
	public virtual IEnumerator Attack()
	{
		atkMode = false;
		atkWaitTime = 0;
		StopCoroutine("Rush");

		thisAnim.Play("Attack", PlayMode.StopAll);
		AudioController.Play("WildBossAttackR");
		yield return new WaitForSeconds(0.69f);
		AudioController.Play("WildBossAttack");
		cameraCtrl.Shake02();
		//atk casting
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.15f, 0.15f, 0), 0.1f, new Vector3(1, 0.3f, 0), 0.6f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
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
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.15f, 0.1f, 0), 0.1f, new Vector3(-1, 0.3f, 0), 0.6f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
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
	}

	/// <summary>
	/// Charge. After a 0.66 s RushR wind-up it plays Rush with camera shakes every 0.17 s, and
	/// half-damage casts land at about 0.74 s and 1.08 s from the start. At 1.42 s it ends in
	/// RushBuffer when r is above 0.5; otherwise it plays RushDown for 0.84 s, then GetUp. Both
	/// endings keep isAttack true through the recovery.
	/// </summary>
	public virtual IEnumerator Rush()
	{
		atkMode = false;
		atkWaitTime = 0;
		StopCoroutine("Attack");
		//rush
		thisAnim.Stop("Walk");
		thisAnim.Stop("Idle");
		thisAnim.Play("RushR", PlayMode.StopAll);
		AudioController.Play("WildBossCall");
		yield return new WaitForSeconds(0.66f);
		cameraCtrl.Shake02();
		thisAnim.Stop("Walk");
		thisAnim.Stop("Idle");
		thisAnim.Play("Rush", PlayMode.StopAll);
		yield return new WaitForSeconds(0.08f);
		cameraCtrl.Shake02();
		RushCast();
		yield return new WaitForSeconds(0.17f);
		cameraCtrl.Shake02();
		yield return new WaitForSeconds(0.17f);
		cameraCtrl.Shake02();
		RushCast();
		yield return new WaitForSeconds(0.17f);
		cameraCtrl.Shake02();
		yield return new WaitForSeconds(0.17f);
		AudioController.Play("WildBossAttack");
		AudioController.Play("Shake");
		cameraCtrl.Shake04();
		float r = UnityEngine.Random.value;
		if (r > 0.5f)//buffer
		{
			thisAnim.Play("RushBuffer", PlayMode.StopAll);
		}
		else//hurt
		{
			thisAnim.Play("RushDown");
			yield return new WaitForSeconds(0.84f);
			thisAnim.Stop("RushDown");
			thisAnim.Play("GetUp");
			AudioController.Play("WildBossAttackR");
		}
	}
	/// <summary>
	/// A shorter cast than Attack (0.4 units) that deals (int)(atk / 2), which is 3 for atk 6.
	/// Facing is read from the animation scale at the moment of each cast.
	/// </summary>
	public virtual void RushCast()
	{
		//atk casting
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.15f, 0.15f, 0), 0.1f, new Vector3(1, 0.3f, 0), 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterL", (int)(atk/2), SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", (int)(atk/2), SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.15f, 0.1f, 0), 0.1f, new Vector3(-1, 0.3f, 0), 0.4f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterR", (int)(atk/2), SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", (int)(atk/2), SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// Stops Attack and Rush, then plays Spit for 1.16 s. It then spawns a minion through SpitEnemy
	/// and hits in front with the same sweep as Attack. After another 0.95 s it returns to Idle and
	/// restores the Head bone texture.
	/// </summary>
	public virtual IEnumerator Spit()
	{
		spitMode = false;
		atkWaitTime = 0;

		StopCoroutine("Attack");
		StopCoroutine("Rush");
		thisAnim.Play("Spit", PlayMode.StopAll);
		AudioController.Play("WildBossAttackR");
		yield return new WaitForSeconds(1.16f);
		AudioController.Play("WildBossAttack");
		cameraCtrl.Shake04();
		StartCoroutine(SpitEnemy());
		//atk casting
		if (thisAnimTrans.localScale.x > 0)
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.15f, 0.15f, 0), 0.1f, new Vector3(1, 0.3f, 0), 0.6f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					// Layer 24 receives atk * 1.5, passed as the float 9.0 for atk 6.
					hit.collider.SendMessage("ProcessHp", atk * 1.5f, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.15f, 0.1f, 0), 0.1f, new Vector3(-1, 0.3f, 0), 0.6f, hitMask.value);
			for (int i = 0; i < hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", atk * 1.5f, SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		yield return new WaitForSeconds(0.95f);
		thisAnim.Stop("Spit");
		thisAnim.Play("Idle");
		thisAnim.RestoreBoneTexture("Head");
	}

	/// <summary>
	/// Spawns one WildEnemy01 from the Enemy pool on the facing side and sets its hp to 30 on each
	/// spawn. The tiny wait defers the IsGround, StartHurt, Flip and ThrowOut messages to a later
	/// frame than the spawn. Facing right sends FlipR and facing left sends FlipL.
	/// </summary>
	public virtual IEnumerator SpitEnemy()
	{
		if (thisAnimTrans.localScale.x > 0)
		{
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
			((WildEnemyCtrl)enemyInstance.GetComponent(typeof(WildEnemyCtrl))).hp = 30;
			yield return new WaitForSeconds(0.001f);
			enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("ThrowOut", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position - new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
			((WildEnemyCtrl)enemyInstance.GetComponent(typeof(WildEnemyCtrl))).hp = 30;
			yield return new WaitForSeconds(0.001f);
			enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("ThrowOut", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Follow calls these three Test methods. The isAttack guard keeps a second attack from
	/// starting while an attack animation plays.
	/// </summary>
	public virtual void AttackTest()
	{
		if(!isAttack)
			StartCoroutine("Attack");
	}

	public virtual void RushTest()
	{
		if(!isAttack)
			StartCoroutine("Rush");
	}

	public virtual void SpitTest()
	{
		if(!isAttack)
			StartCoroutine("Spit");
	}

	/// <summary>
	/// True during the 1.23 s flight. Jumping moves the boss only while it is set.
	/// </summary>
	bool jump = false;
	/// <summary>
	/// The player position captured as the flight begins. The boss lands there even if the player
	/// moves away.
	/// </summary>
	Vector3 targetPos;
	float jumpMoveSpeed;
	/// <summary>
	/// Leap onto the player. After a 0.67 s crouch it records the player position and sets
	/// jumpMoveSpeed = distance / 1.23, so Jumping covers the gap in the 1.23 s flight; a 0.6 gap
	/// gives about 0.49 per second. During the flight the boss is on layer 14 and the player is
	/// told BossBoundryOff, and both are restored 0.6 s after landing. On landing it hits every
	/// hitMask collider within 0.3 and spawns two smoke puffs 0.1 s apart.
	/// </summary>
	public virtual IEnumerator Jump()
	{
		thisAnim.Play("Jump");
		AudioController.Play("WildBossAttackR");
		yield return new WaitForSeconds(0.67f);
		AudioController.Play("WildBossCall");
		//jump to target pos
		targetPos = targetTrans.position;
		jumpMoveSpeed = Vector3.Distance(targetPos, thisTrans.position) / 1.23f;
		//boundry control
		gameObject.layer = 14;
		targetTrans.gameObject.SendMessage("BossBoundryOff");
		//recover burn
		if (burn)
        {
            burn = false;
            burnTime = 0;
            modifyColor.ColorRecover();
        }
        if (burn02)
        {
            burn02 = false;
            burnTime = 0;
            modifyColor.ColorRecover();
        }
		jump = true;

		//turn test
		if (thisTrans.position.x < targetTrans.position.x)
		{
			if (thisAnimTrans.localScale.x < 0)
			{
				thisAnimTrans.localScale = new Vector3(1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			}
			if (boundryTrans.localPosition.x < 0)
			{
				boundryTrans.localPosition = new Vector3 (0.1002778f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
			}
		}
		else if (thisTrans.position.x > targetTrans.position.x)
		{
			if (thisAnimTrans.localScale.x > 0)
				thisAnimTrans.localScale = new Vector3(-1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			if (boundryTrans.localPosition.x > 0)
			{
				boundryTrans.localPosition = new Vector3 (-0.1145959f, boundryTrans.localPosition.y, boundryTrans.localPosition.z);
			}
		}

		yield return new WaitForSeconds(1.23f);
		jump = false;
		//atk
		cameraCtrl.Shake04();
		AudioController.Play("WildBossAttack");
		AudioController.Play("Shake");
		hits02 = Physics.OverlapSphere(thisTrans.position, 0.3f, hitMask.value);
		for (var i = 0; i < hits02.Length; i++)
		{
			hit02 = hits02[i];
			// Int Range(0, 2) yields 0 or 1, a coin flip for the knock direction.
			int a = UnityEngine.Random.Range(0, 2);
			if (a == 0)
			{
				hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterL", atk, SendMessageOptions.DontRequireReceiver);
			}
			if (a == 1)
			{
				hit02.GetComponent<Collider>().SendMessage("ProcessHpCutterR", atk, SendMessageOptions.DontRequireReceiver);
			}
		}
		//smoke
		if (thisAnimTrans.localScale.x > 0)
			fallSmashSmokeInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0.026f, -0.0156f, 0.038f), Quaternion.Euler(0, 0, 0));
		else
			fallSmashSmokeInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(-0.026f, -0.0156f, 0.038f), Quaternion.Euler(0, 0, 0));
		// smokeDir (1 or 2) is drawn once, so both puffs share the same mirroring.
		int smokeDir = UnityEngine.Random.Range(1, 3);
		if (smokeDir == 1)
			fallSmashSmokeInstance01.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		else
			fallSmashSmokeInstance01.localScale = new Vector3(-1.4f, 1.4f, 1.4f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance01, 0.6f);
		fallSmashSmokeInstance01 = null;
		yield return new WaitForSeconds(0.1f);
		//smoke02
		if (thisAnimTrans.localScale.x > 0)
			fallSmashSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(0.026f, -0.0156f, 0.038f), Quaternion.Euler(0, 0, 0));
		else
			fallSmashSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fallSmashSmokePrefab, thisTrans.position + new Vector3(-0.026f, -0.0156f, 0.038f), Quaternion.Euler(0, 0, 0));
		
		if (smokeDir == 1)
			fallSmashSmokeInstance02.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		else
			fallSmashSmokeInstance02.localScale = new Vector3(-1.4f, 1.4f, 1.4f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(fallSmashSmokeInstance02, 0.6f);
		fallSmashSmokeInstance02 = null;
		yield return new WaitForSeconds(0.5f);
		//boundry control
		gameObject.layer = 9;
		targetTrans.gameObject.SendMessage("BossBoundryOn");
	}

	/// <summary>
	/// Each frame of the flight moves jumpMoveSpeed * deltaTime straight toward targetPos in x and
	/// z. rollMode suspends it.
	/// </summary>
	public virtual void Jumping()
	{
		if (jump && !rollMode)
		{
			movement = thisTrans.TransformDirection(new Vector3(targetPos.x - thisTrans.position.x, 0, targetPos.z - thisTrans.position.z));
			movement.Normalize();
			movement.x = movement.x * jumpMoveSpeed;
			movement.z = movement.z * jumpMoveSpeed;
			movement *= Time.deltaTime;
			thisTrans.Translate(movement);
		}
	}

	/// <summary>
	/// Counts the RollTurn wrap-arounds in the current roll. RollTurn stops scheduling itself at 5,
	/// and only from then on may Rolling start RollStop.
	/// </summary>
	private int rollNum;
	/// <summary>
	/// The last rush sound started, faded out by RollStop.
	/// </summary>
	AudioObject rushSfx;
	/// <summary>
	/// Roll attack. After 1.79 s of RollR wind-up with sounds, the boss switches to layer 14, tells
	/// the player BossBoundryOff and sets rolling so that Rolling drives it. After 2.3 s of
	/// rolling, RollTurn starts the chain of screen-crossing passes.
	/// </summary>
	public virtual IEnumerator Roll()
	{
		thisAnim.Play("RollR");
		AudioController.Play("WildBossCall");
		yield return new WaitForSeconds(0.6f);
		AudioController.Play("Shake");
		AudioController.Play("WildBossRush2");
		yield return new WaitForSeconds(0.32f);
		AudioController.Play("Shake");
		yield return new WaitForSeconds(0.87f);
		//boundry control
		gameObject.layer = 14;
		targetTrans.gameObject.SendMessage("BossBoundryOff");

		rolling = true;
		AudioController.Play("WildBossAttack");
		yield return new WaitForSeconds(2.3f);
		StartCoroutine("RollTurn");
		if(rolling)
			rushSfx = AudioController.Play("WildBossRush");
	}
	/// <summary>
	/// Per-frame roll: smoke every 0.07 s and a camera shake every 0.12 s while the boss is between
	/// the left and right boundaries. It moves 1 unit per second in the facing direction and casts
	/// a hit every 0.06 s, so a target that stays in the sphere is hit again on each cast.
	/// </summary>
	public virtual void Rolling()
	{
		if (rolling)
		{
			//charge smoke
			rollSmokeTime += Time.deltaTime;
			if (rollSmokeTime >= 0.07f)
			{
				if (thisAnimTrans.localScale.x > 0)
					gameObject.SendMessage("ChargeSmokeR", SendMessageOptions.DontRequireReceiver);
				else
					gameObject.SendMessage("ChargeSmokeL", SendMessageOptions.DontRequireReceiver);
				rollSmokeTime = 0;
			}
			//tremor
			rollShakeTime += Time.deltaTime;
			if (rollShakeTime >= 0.12f)
			{
				if (thisTrans.position.x > boundryLeft.position.x && thisTrans.position.x < boundryRight.position.x)
					cameraCtrl.Shake();
				rollShakeTime = 0;
			}
			thisAnim.Play("Roll");
			if (thisAnimTrans.localScale.x > 0)
				movement = new Vector3(1, 0, 0);
			if (thisAnimTrans.localScale.x < 0)
				movement = new Vector3(-1, 0, 0);
			movement.Normalize();
			movement.y = movement.y + verticalSpeed;
			movement.x = movement.x * 1;
			movement.z = movement.z * 1;
			movement *= Time.deltaTime;
			thisTrans.Translate(movement);
			//atk
			rollAtkTime += Time.deltaTime;
			if (rollAtkTime >= 0.06f)
			{
				if(thisAnimTrans.localScale.x > 0)
				{
					hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.2f, 0.15f, -0.02f), 0.11f, new Vector3(1, 0.3f, 0), 0.32f, hitMask.value);
					for(int i = 0; i < hits.Length; i++)
					{
						hit = hits[i];
						if (hit.collider.gameObject.layer == 10)
						{
							hit.collider.SendMessage("ProcessHpOnceL", atk, SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
						}
						else if(hit.collider.gameObject.layer == 24)
						{
							hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("ProcessHpFall", atk, SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
						}
						else if (hit.collider.gameObject.layer == 9)
						{
							hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
							// Layer 9 targets take half damage through ProcessHpAir.
							hit.collider.SendMessage("ProcessHpAir", (int)(atk / 2), SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else
				{
					hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.2f, 0.15f, -0.02f), 0.11f, new Vector3(-1, 0.3f, 0), 0.32f, hitMask.value);
					for(int i = 0; i < hits.Length; i++)
					{
						hit = hits[i];
						if (hit.collider.gameObject.layer == 10)
						{
							hit.collider.SendMessage("ProcessHpOnceR", atk, SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
						}
						else if(hit.collider.gameObject.layer == 24)
						{
							hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("ProcessHp", atk, SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
						}
						else if (hit.collider.gameObject.layer == 9)
						{
							hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
							hit.collider.SendMessage("ProcessHpAir", (int)(atk / 2), SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				rollAtkTime = 0;
			}

			//env detect
			if (rollNum >= 5)//auto stop
			{
				if (thisAnimTrans.localScale.x > 0)
				{
					if (thisTrans.position.x >= boundryLeft.position.x + (boundryRight.position.x - boundryLeft.position.x) / 3)
					{
						// RollStop clears rolling at once, so it is started only on the first
						// frame that qualifies.
						StartCoroutine("RollStop");
					}
				}
				//right detect
				else if (thisAnimTrans.localScale.x < 0)
				{
					if (thisTrans.position.x <= boundryRight.position.x - (boundryRight.position.x - boundryLeft.position.x) / 3)
					{
						StartCoroutine("RollStop");
					}
				}
			}
		}
	}
	/// <summary>
	/// Wraps the roll around. A boss moving right reappears 0.2 past the right boundary facing
	/// left, and the reverse for a left-moving boss. It is lined up with the player's z, so each
	/// pass crosses the player's lane. This repeats every 2.3 s until rollNum reaches 5.
	/// </summary>
	public virtual IEnumerator RollTurn()
	{
		rollNum++;
		if(thisAnimTrans.localScale.x > 0)
        {
			thisAnimTrans.localScale = new Vector3(-1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			thisTrans.position = new Vector3(boundryRight.position.x + 0.2f, thisTrans.position.y, thisTrans.position.z);
			thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y, targetTrans.position.z);
		}
		else if(thisAnimTrans.localScale.x < 0)
        {
			thisAnimTrans.localScale = new Vector3(1.2f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
			thisTrans.position = new Vector3(boundryLeft.position.x - 0.2f, thisTrans.position.y, thisTrans.position.z);
			thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y, targetTrans.position.z);
		}
		StartCoroutine(RushSfx());
		if (rollNum < 5)
		{
			yield return new WaitForSeconds(2.3f);
			StartCoroutine("RollTurn");
		}
	}
	/// <summary>
	/// Plays the rush sound 1.5 s into each pass and skips it if the roll has already stopped.
	/// </summary>
	public virtual IEnumerator RushSfx()
	{
		yield return new WaitForSeconds(1.5f);
		if(rolling)
			rushSfx = AudioController.Play("WildBossRush");
	}
	/// <summary>
	/// Ends the roll by resetting rolling and rollNum, returning to layer 9 with BossBoundryOn and
	/// fading rushSfx over 1 s. It then plays RollDown for 1.4 s, then GetUp; rollMode stays true
	/// through both.
	/// </summary>
	public virtual IEnumerator RollStop()
	{
		rolling = false;
		rollNum = 0;
		gameObject.layer = 9;
		targetTrans.gameObject.SendMessage("BossBoundryOn");
		thisAnim.Stop("Roll");
		thisAnim.Play("RollDown");
		if (rushSfx != null)
			rushSfx.FadeOut(1);
		AudioController.Play("WildBossCall");
		AudioController.Play("Shake");
		cameraCtrl.Shake04();
		yield return new WaitForSeconds(1.4f);
		thisAnim.Stop("RollDown");
		thisAnim.Play("GetUp");
		AudioController.Play("WildBossAttackR");
	}

	/// <summary>
	/// Hit sounds: a hurt voice about 25% of the time while hp is not negative, HitGround 15% of
	/// the time or else Hit, and HitFresh on each call.
	/// </summary>
	public virtual void SoundFX()
	{
		float r;
		r = UnityEngine.Random.value;
		if (r > 0.75f && hp >= 0)
		{
			AudioController.Play("WildBossHurt");
		}

		float r02;
		r02 = UnityEngine.Random.value;

		if (r02 > 0.85f)
			AudioController.Play("HitGround");
		else
			AudioController.Play("Hit");
		AudioController.Play("HitFresh");
	}

	/// <summary>
	/// Main damage message. It restarts gl's HitIncrease, rolls a critical against gl.criRate
	/// (doubled through criBuffer) and shows the matching damage text. hp drops only while
	/// positive, so one hit can push it below zero, for example 4 - 6 = -2. A surviving hit
	/// requests a hurt reaction chosen by isGround. A lethal hit runs FirstDeadDo once and requests
	/// ApplyDamageFallDead, and Update then starts Dead.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);

		cri = UnityEngine.Random.value;
		if (cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0)
			hp -= dmg;

		if (hp > 0)
		{
			if (isGround)
			{
				StopCoroutine("ApplyDamage");
				// The reaction receives the damage before the critical multiplier, not dmg.
				StartCoroutine("ApplyDamage", damage);
			}
			if (!isGround)
			{
				// Every hurt and fall routine is stopped by name first, so only the newly
				// requested reaction runs.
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
			if (firstDead)
				FirstDeadDo();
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
	/// Same as ProcessHp, but it always requests the falling reaction. While rolling is true it
	/// deals no damage at all, and only SoundFX plays.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		if (!rolling)
		{
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);

			cri = UnityEngine.Random.value;
			if (cri < gl.criRate)
			{
				dmg = (int)(damage * criBuffer);
				DamageTextCri(dmg);
			}
			else
			{
				dmg = damage;
				DamageText(dmg);
			}

			if (hp > 0)
				hp -= dmg;

			if (hp > 0)
			{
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
				if (firstDead)
					FirstDeadDo();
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

		SoundFX();
	}

	/// <summary>
	/// A variant without the HitIncrease restart or SoundFX that requests the ThrowHit reactions.
	/// </summary>
	public virtual void ProcessHpThrowHit(int damage)
	{
		
		cri = UnityEngine.Random.value;
		if (cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0)
			hp -= dmg;

		if (hp > 0)
		{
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
			if (firstDead)
				FirstDeadDo();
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
	}

	/// <summary>
	/// Like ProcessHp, but it skips the isGround choice and always requests ApplyDamageFall on a
	/// surviving hit.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);

		cri = UnityEngine.Random.value;
		if (cri < gl.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageTextCri(dmg);
		}
		else
		{
			dmg = damage;
			DamageText(dmg);
		}

		if (hp > 0)
			hp -= dmg;

		if (hp > 0)
		{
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
			if (firstDead)
				FirstDeadDo();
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
	/// Damage without a critical roll: the amount is shown and subtracted as given, and Hurt plays
	/// unless the boss is attacking. SpawnBurn uses it for burn ticks. Unlike ProcessHpFreeze, it
	/// plays no SoundFX.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if (hp > 0)
			hp -= damage;

		if (hp <= 0)
		{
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
			StartCoroutine("ApplyDamageFallDead", damage);
		}
	}
	/// <summary>
	/// Same as ProcessHpAdd plus SoundFX. IceHurt forwards here.
	/// </summary>
	public virtual void ProcessHpFreeze(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if (hp > 0)
			hp -= damage;

		if (hp <= 0)
		{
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
			StartCoroutine("ApplyDamageFallDead", damage);
		}

		SoundFX();
	}
	/// <summary>
	/// Lowers hp and runs FirstDeadDo on a lethal hit but requests no fall-dead reaction. Update's
	/// hp check still starts Dead.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
		DamageText(damage);
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
		if (hp > 0)
			hp -= damage;
		if (hp <= 0)
		{
			if (firstDead)
				FirstDeadDo();
		}
	}

	/// <summary>
	/// Message-name alias for ProcessHpElectric.
	/// </summary>
	public virtual void Electric(int damage)
	{
		ProcessHpElectric(damage);
	}

	public virtual void IceHurt(int damage)
	{
		ProcessHpFreeze(damage);
	}

	/// <summary>
	/// Hurt reaction. It bursts the hit particles at emission 30 with a random size from 0.04 to
	/// 0.05 and replays Hurt from the start unless an attack animation is playing.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		par.emissionRate = 30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}

	public virtual void ApplyDamageFall(float damage)
	{
		par.emissionRate = 30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}

	/// <summary>
	/// Lethal variant with particles only, so the Dead animation is not overridden by Hurt.
	/// </summary>
	public virtual void ApplyDamageFallDead(float damage)
	{
		par.emissionRate = 30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
	}

	/// <summary>
	/// Death sequence. It disables movement, moves to layer 14, scores the fight, and stops every
	/// attack coroutine and clears the attack flags so nothing resumes. It then plays Dead and
	/// notifies gl. Sounds play at 1.48, 3.24 and 5.70 s. At 5.70 s it hides the renderer and
	/// shadow, moves boundryTrans to (100, 100, 100) and puffs smoke. Then it either drops the ice
	/// pickup or just waits before telling gl PlayerAutoMoveIce.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		canMove = false;
		gameObject.layer = 14;
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();

		StopCoroutine("Attack");
		StopCoroutine("Spit");
		StopCoroutine("Rush");
		StopCoroutine("Roll");
		StopCoroutine("RollTurn");
		StopCoroutine("Jump");
		jump = false;
		atkMode = false;
		spitMode = false;
		rollMode = false;
		rolling = false;
		atkTime = 0;
		atkWaitTime = 0;
		thisAnim.Stop();
		thisAnim.Play("Dead");

		gl.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);

		gl.SendMessage("Wave02False", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ClearEnemy", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ChangeBossTarget", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		StartCoroutine(BossTrophy());
		AudioController.Play("KO");
		AudioController.Play("WildBossRoar3", 0.5f, 0, 0);
		yield return new WaitForSeconds(1.48f);
		AudioController.Play("Shake");
		yield return new WaitForSeconds(1.76f);
		AudioController.Play("WildBossFade");
		yield return new WaitForSeconds(2.46f);
		AudioController.Play("BoxSmoke");
		gameObject.layer = 14;
		ShadowDespawn();
		gl.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		render.enabled = false;
		boundryTrans.position = new Vector3(100, 100, 100);
		deadSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTrans.position + new Vector3 (0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		deadSmokeInstance.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);
		// Below skill index 2, the ice pickup is placed at the boss position and clamped 0.01
		// inside all four boundaries. A boss at x 1.6 with the right boundary at 1.5 puts the ice
		// at 1.49.
		if (gl.getSkillIndex < 2)
		{
			AudioController.Play("ShowTreasure");
			gl.SendMessage("CanGetIce", SendMessageOptions.DontRequireReceiver);
			iceTrans.position = new Vector3(thisTrans.position.x, iceTrans.position.y, iceTrans.position.z);
			iceTrans.position = new Vector3(iceTrans.position.x, iceTrans.position.y, thisTrans.position.z);
			if (iceTrans.position.x <= boundryLeft.position.x)
				iceTrans.position = new Vector3(boundryLeft.position.x + 0.01f, iceTrans.position.y, iceTrans.position.z);
			if (iceTrans.position.x >= boundryRight.position.x)
				iceTrans.position = new Vector3(boundryRight.position.x - 0.01f, iceTrans.position.y, iceTrans.position.z);
			if (iceTrans.position.z >= boundryUp.position.z)
				iceTrans.position = new Vector3(iceTrans.position.x, iceTrans.position.y, boundryUp.position.z - 0.01f);
			if (iceTrans.position.z <= boundryDown.position.z)
				iceTrans.position = new Vector3(iceTrans.position.x, iceTrans.position.y, boundryDown.position.z + 0.01f);
			yield return new WaitForSeconds(2.5f);
			gl.SendMessage("PlayerAutoMoveIce", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
			gl.SendMessage("PlayerAutoMoveIce", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// 1.5 s after death, unless gl.usedProps is set, shows the trophy hint on the first kill only.
	/// The WildBossTrophy key in ES2 storage is saved as 1 and checked on later kills.
	/// </summary>
	public virtual IEnumerator BossTrophy()
	{
		yield return new WaitForSeconds(1.5f);
		if(!gl.usedProps)
        {
            int isFirstOpenTrophy;
            if (ES2.Exists("WildBossTrophy"))
                isFirstOpenTrophy = ES2.Load<int>("WildBossTrophy");
            else
                isFirstOpenTrophy = 0;
            if (isFirstOpenTrophy != 1)
			{
				ES2.Save<int>(1, "WildBossTrophy");
				gl.ShowTrophyHint(34);
			}
        }
	}

	/// <summary>
	/// Waits 2 s, then sends ScaleR to the player object.
	/// </summary>
	public virtual IEnumerator PlayerFlip()
	{
		yield return new WaitForSeconds(2);
		if (thisTrans.position.x > targetTrans.position.x)
			targetTrans.gameObject.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);
		else
			targetTrans.gameObject.SendMessage("ScaleR", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The hurt reaction for ProcessHpThrowHit survivors, matching ApplyDamage.
	/// </summary>
	public virtual void ApplyDamageFallThrowHit(int damage)
	{
		par.emissionRate = 30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		if (!isAttack)
		{
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
		}
	}

	/// <summary>
	/// Spawns a pooled damage number above the boss, rotated with the animation root, and despawns
	/// it after 0.7 s. It restarts YieldHp to pause the trailing hp bar, shows two hit flashes
	/// lasting 0.42 s and 0.16 s, and may add blood.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0.0f, 0.2f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}
		//hp02
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41666666f);
		if (flashInstanceNew != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		flashInstance = null;
		flashInstanceNew = null;

		DamageBlood();
	}
	/// <summary>
	/// The critical version. The number receives Cri, CoolFlash goes to the animation child, the
	/// number lasts 2.2 s and blood is more likely.
	/// </summary>
	public virtual void DamageTextCri(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0.0f, 0.2f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
			damageInstance = null;
		}
		//hp02
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41666666f);
		if (flashInstanceNew != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		flashInstance = null;
		flashInstanceNew = null;

		DamageBloodCri();
	}
	/// <summary>
	/// A 40% chance (r above 0.6) of one blood splat.
	/// </summary>
	public virtual void DamageBlood()
	{
		float r;
		r = UnityEngine.Random.value;
		if (r > 0.6f)
			DamageBlood01();
	}
	/// <summary>
	/// Critical blood: half the time one splat, otherwise three splats 0.1 s apart through
	/// DamageBlood02.
	/// </summary>
	public virtual void DamageBloodCri()
	{
		float r;
		r = UnityEngine.Random.value;
		if (r > 0.5f)
			DamageBlood01();
		else
			StartCoroutine(DamageBlood02());
	}
	/// <summary>
	/// Places a splat at a random height from 0.038 to 0.12 above the boss, randomly mirrored, for
	/// 0.4 s.
	/// </summary>
	public virtual void DamageBlood01()
	{
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTrans.position + new Vector3 (0.0f, UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler (35, 0, UnityEngine.Random.Range(130, -130)));
		if (bloodInstance != null)
		{
			int a = UnityEngine.Random.Range(1, 3);
			if (a == 1)
				bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
			else
				bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
			if (bloodInstance != null)
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			bloodInstance = null;
		}
	}
	public virtual IEnumerator DamageBlood02()
	{
		// i runs 0, 1, 2, giving three splats.
		for (int i = 0; i <= 2; i++)
		{
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Called by every damage handler on the first lethal hit. Clearing firstDead keeps it from
	/// repeating.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		firstDead = false;
	}
	/// <summary>
	/// burn is the damaging fire state and burn02 the smoke-only one. They share burnTime, burnDur
	/// and smokeTime, and Burn or Burn02 clears the other, so only one runs at a time.
	/// </summary>
	bool burn = false;
	bool burn02 = false;
	float burnTime;
	float burnDur;
	float burnHurtTime;

	float fireTime;
	float fireInterval = 0.3f;
	float smokeTime;
	float smokeInterval = 0.06f;
	/// <summary>
	/// Starts or restarts the fire state for dur seconds. A repeat call resets the clock rather
	/// than adding time.
	/// </summary>
	public virtual void Burn(float dur)
	{
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		modifyColor.BurnColor();
	}

	public virtual void Burn02(float dur)
	{
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor();
	}

	/// <summary>
	/// While burning it ticks damage every second, but only when gl.skill13Lv is above 2. It spawns
	/// fire sprites every 0.15 to 0.2 s (0.3 s for the first) and smoke every 0.06 to 0.08 s. The
	/// tint is restored after burnDur.
	/// </summary>
	public virtual void SpawnBurn()
	{
		if (burn == true)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			if(burnHurtTime >= 1 && gl.skill13Lv > 2)
			{
				burnHurtTime = 0;
				// The tick never kills. It deals burnPower while hp is above it, otherwise brings
				// hp down to 5, and does nothing at 5 or less. With burnPower 8, hp 10 takes 5 and
				// stops at 5.
				if(hp > gl.burnPower)
					ProcessHpAdd(gl.burnPower);
				else if(hp > 5 && hp <= gl.burnPower)
					ProcessHpAdd(hp-5);
			}
			if (burnTime >= burnDur)
			{
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			if (fireTime >= fireInterval)
			{
				smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), UnityEngine.Random.Range(-0.08f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
				if (smallFireInstance != null)
				{
					int a = UnityEngine.Random.Range(0, 2);
					if (a == 0)
						smallFireInstance.localScale = new Vector3(1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
					else
						smallFireInstance.localScale = new Vector3(-1, smallFireInstance.localScale.y, smallFireInstance.localScale.z);
					PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					smallFireInstance = null;
				}
				fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
				fireTime = 0;
			}
			if (smokeTime >= smokeInterval)
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				if (smokeInstance != null)
				{
					float x = smokeInstance.localScale.x;
					// Smoke is shrunk to 0.5 to 0.8 of its current scale and randomly mirrored.
					float y = x * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(y, y, y);
					int a = UnityEngine.Random.Range(0, 2);
					if (a == 0)
						smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}

	/// <summary>
	/// Smoke-only burn with the same timers and smoke as SpawnBurn, but no damage tick and no fire.
	/// </summary>
	public virtual void SpawnBurn02()
	{
		if (burn02 == true)
		{
			burnTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			if (burnTime >= burnDur)
			{
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			if (smokeTime >= smokeInterval)
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
				if (smokeInstance != null)
				{
					float x = smokeInstance.localScale.x;
					float y = x * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(y, y, y);
					int a = UnityEngine.Random.Range(0, 2);
					if (a == 0)
						smokeInstance.localScale = new Vector3(-smokeInstance.localScale.x, smokeInstance.localScale.y, smokeInstance.localScale.z);
					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}

	/// <summary>
	/// Animation hooks for CutFall, Call and Idle that can be reached by message name.
	/// </summary>
	public virtual void CutFall()
	{
		thisAnim.Play("CutFall");
	}
	public virtual void CutCall()
	{
		thisAnim.Play("Call");
	}
	public virtual void Idle()
	{
		thisAnim.Play("Idle");
	}

	/// <summary>
	/// Shadow hooks that forward to SpawnShadow. Dead calls ShadowDespawn as the body vanishes.
	/// </summary>
	public virtual void ShadowDespawn()
	{
		spawnShadow.DeSpawn();
	}
	public virtual void ShadowSpawn()
	{
		spawnShadow.Spawn();
	}
	/// <summary>
	/// Turns on the Update behaviour gated by canMove.
	/// </summary>
	public virtual void CanMove()
	{
		canMove = true;
	}

	public virtual void Main() {
	}
}
