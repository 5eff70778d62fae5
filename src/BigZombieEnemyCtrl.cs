/*
 * Drives one pooled large enemy. On spawn it resets its health, registers itself in a five-slot
 * table on the shared game logic and plays an intro. After that, LateUpdate runs a
 * chase-and-attack loop toward a target transform. Update runs the fire and electric status timers
 * and the health bar animation, and it sets isAttack while an attack or intro clip plays, which
 * freezes movement and facing. Damage methods lower hp, show numbers and effects, and raise a dead
 * flag; LateUpdate turns that flag into the Dead coroutine, which bursts the body, hurts nearby
 * colliders and returns the object to its pool.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BigZombieEnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// When set, the enemy is removed from play once it reaches 0.11 past the WaveSpawn_L marker's
	/// x position, without the death sequence.
	/// </summary>
	public bool trapMode;

	public bool cutThru;

	public float groundHeight;

	public int hp;

	public int maxHp;

	/// <summary>
	/// Last hp value written to the front health bar; HpBarCtrl only recomputes the bar fraction
	/// when hp differs from it.
	/// </summary>
	public int oldHp;

	public LayerMask hitMask;

	public Renderer electricRender;

	public GameObject targetObj;

	public GameObject parObj;

	private ShareAttr shareAttr;

	public GameObject gl;

	public GameObject cameraObj;

	private CameraCtrl cameraCtrl;

	private CameraShake cameraShake;

	private ModifyColor modifyColor;

	/// <summary>
	/// Either 0 or 0.065, chosen each frame by AnimMove from the MoveCtrl bone's x scale, so the
	/// body only advances on animation frames that scale that bone.
	/// </summary>
	private float moveSpeed;

	public bool ai;

	/// <summary>
	/// Starting values: the footstep trigger is armed, the first flame comes after 0.3 s, the first
	/// smoke after 0.06 s, the first growl after 3 s, and the trailing health bar may drain.
	/// </summary>
	public BigZombieEnemyCtrl()
	{
		sfxTrigger = true;
		fireInterval = 0.3f;
		smokeInterval = 0.06f;
		callTimeInterval = 3;
		canHp02 = true;
	}

	public float testTime;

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

	/// <summary>
	/// Seconds of AI time without an attack clip that must pass before the next attack; 1 for the
	/// first attack, then 1.5 to 2.5 after each one.
	/// </summary>
	private float atkTimeInterval;

	/// <summary>
	/// Raised by the damage methods when hp reaches 0; LateUpdate reads it once to start Dead and
	/// then clears it.
	/// </summary>
	private bool dead;

	/// <summary>
	/// Marker whose x position sets the trap-mode exit line; looked up by name only when trap mode
	/// is active.
	/// </summary>
	private Transform waveSpawnL;

	/// <summary>
	/// Caches scene objects by tag and child bones by hierarchy path; a missing tagged object or a
	/// renamed EnemyAnim/Root child ends in a null reference here or on first use.
	/// </summary>
	public void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
		cameraObj = GameObject.FindWithTag("CameraRoot");
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		thisAnimTrans = transform.Find("EnemyAnim");
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		moveCtrl = transform.Find("EnemyAnim/Root/MoveCtrl");
		// LateUpdate samples this body bone's local height to time footstep sounds.
		sfxBoneTrans = transform.Find("EnemyAnim/Root/Pos/Body");
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
		// Trap mode may already be set on the prefab; OnSpawned and TrapMode repeat this lookup
		// for instances that get the flag later.
		if (trapMode && waveSpawnL == null)
		{
			waveSpawnL = (Transform)GameObject.Find("WaveSpawn_L").GetComponent(typeof(Transform));
		}
	}

	/// <summary>
	/// Set to Attack on every FollowAttack call and to Wander when an attack sequence ends.
	/// </summary>
	public string state;

	private bool isAttack;

	public float atkTime;

	/// <summary>
	/// Resolves the player and the pooled prefabs by name, so the GamePool and PublicPool pools and
	/// those prefab entries must exist before this runs.
	/// </summary>
	public void Start()
	{
		targetObj = GameObject.FindWithTag("Player");
		playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
		shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		spitPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigZombieSpit"];
		piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigZombiePiece"];
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		smallFirePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		// The first attack needs one second of accumulated AI time; Attack replaces this with a
		// random 1.5 to 2.5 s interval.
		atkTimeInterval = 1;
	}

	public void Update()
	{
		if (hpBar_enable)
		{
			HpBarCtrl();
		}
		AnimMove();
		// Fire status: burnTime ends the effect after burnDur, fireTime and smokeTime pace the
		// flame and smoke sprites, and burnHurtTime paces the damage ticks.
		if (burn)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			if (!(burnHurtTime < 1))
			{
				// Burn damage only applies when the skill level is above 2, and burnHurtTime is
				// only reset inside this branch. A tick never kills. With burnPower 20, hp 50
				// loses 20, while hp 12 loses 7 and ends at 5. An hp of 5 or less is left alone.
				if (gameLogic.skill13Lv > 2)
				{
					burnHurtTime = 0;
					if (hp > gameLogic.burnPower)
					{
						ProcessHpAdd(gameLogic.burnPower);
					}
					else if (hp > 5 && hp <= gameLogic.burnPower)
					{
						ProcessHpAdd(hp - 5);
					}
				}
			}
			// Ending the burn restores the normal tint through ModifyColor.
			if (!(burnTime < burnDur))
			{
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			// Each flame is mirrored at random with an x scale of 1 or -1, lives 0.466 s, and the
			// next one is scheduled 0.15 to 0.2 s later. If the pool returns nothing, the timer is
			// not reset and the spawn is tried again next frame.
			if (!(fireTime < fireInterval))
			{
				smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.05f, 0.05f), UnityEngine.Random.Range(-0.1f, -0.02f), 0), Quaternion.Euler(0, 0, 0));
				if (smallFireInstance != null)
				{
					int num = UnityEngine.Random.Range(0, 2);
					if (num == 0)
					{
						int num2 = 1;
						
						Vector3 vector = smallFireInstance.localScale;
						float x;
						vector.x = x = num2;
						Vector3 vector2;
						smallFireInstance.localScale = vector2 = vector;
					}
					else
					{
						int num3 = -1;
						
						Vector3 vector3 = smallFireInstance.localScale;
						float x2;
						vector3.x = x2 = num3;
						Vector3 vector4;
						smallFireInstance.localScale = vector4 = vector3;
					}
					PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					fireInterval = UnityEngine.Random.Range(0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
			// Smoke puffs come every 0.06 to 0.08 s, scaled on all axes to 50 to 80 percent of the
			// spawned x scale and mirrored half the time. Unlike the flames, the timer resets even
			// when the spawn returns nothing.
			if (!(smokeTime < smokeInterval))
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.02f, 0.02f), 0, 0.1f), Quaternion.Euler(35, 0, 0));
				if (smokeInstance != null)
				{
					float x3 = smokeInstance.localScale.x;
					float num4 = x3 * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(num4, num4, num4);
					int num5 = UnityEngine.Random.Range(0, 2);
					if (num5 == 0)
					{
						float x4 = -smokeInstance.localScale.x;
						Vector3 vector5 = smokeInstance.localScale;
						float num6;
						vector5.x = num6 = x4;
						Vector3 vector6;
						smokeInstance.localScale = vector6 = vector5;
					}
					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		// The electric status shares burnTime and burnDur with the fire status. It hides
		// electricRender when it expires and emits smoke, but deals no timed damage here.
		if (burn02)
		{
			burnTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			if (!(burnTime < burnDur))
			{
				electricRender.enabled = false;
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover();
			}
			if (!(smokeTime < smokeInterval))
			{
				smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range(- 0.02f, 0.02f), 0, 0.1f), Quaternion.Euler(35, 0, 0));
				if (smokeInstance != null)
				{
					float x5 = smokeInstance.localScale.x;
					float num7 = x5 * UnityEngine.Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(num7, num7, num7);
					int num8 = UnityEngine.Random.Range(0, 2);
					if (num8 == 0)
					{
						float x6 = -smokeInstance.localScale.x;
						Vector3 vector7 = smokeInstance.localScale;
						float num9;
						vector7.x = num9 = x6;
						Vector3 vector8;
						smokeInstance.localScale = vector8 = vector7;
					}
					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range(0.06f, 0.08f);
				smokeTime = 0;
			}
		}
		// isAttack also covers the intro Show clip, so movement, facing, growls and death handling
		// all wait during the spawn animation as well as during attacks.
		if (thisAnim.IsPlaying("Attack") || thisAnim.IsPlaying("Show"))
		{
			isAttack = true;
		}
		else
		{
			isAttack = false;
		}
	}

	/// <summary>
	/// Runs after every Update of the frame, so isAttack and moveSpeed are already current when the
	/// AI moves and turns the enemy.
	/// </summary>
	public void LateUpdate()
	{
		if (!dead)
		{
			if (ai)
			{
				ProcessAI();
			}
			FlipCharacter();
		}
		// Death handling waits until no Attack or Show clip plays, so a killing hit during an
		// attack lets that clip finish before Dead starts.
		if (!isAttack)
		{
			if (hp > 0)
			{
				ZombieCall();
			}
			if (thisAnim.IsPlaying("Walk"))
			{
				if (sfxTrigger)
				{
					// Footsteps are edge-triggered on the body bone height. A sound plays when the
					// bone falls to 87.9 or below, and the trigger is only rearmed after it rises
					// above that, so each step plays once.
					if (!(sfxBoneTrans.localPosition.y > 87.9f))
					{
						AudioController.Play("BigZombieFootstep");
						sfxTrigger = false;
					}
				}
				else if (!(sfxBoneTrans.localPosition.y <= 87.9f))
				{
					sfxTrigger = true;
				}
			}
			if (dead)
			{
				// Stopping Attack keeps it from switching ai back on after death; clearing dead
				// ensures Dead is started only once.
				StopCoroutine("Attack");
				StartCoroutine(Dead());
				dead = false;
			}
		}
		if (trapMode)
		{
			// Trap-mode exit: at x at or below the marker's x plus 0.11, the enemy frees its table
			// slot, returns to the Enemy pool and drops its shadow.
			if (!(thisTransform.position.x > waveSpawnL.position.x + 0.11f))
			{
				ArrayRemove();
				PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTransform);
				spawnShadow.DeSpawn();
			}
		}
	}

	/// <summary>
	/// Growls at a random whole-second interval of 3, 4 or 5, since the integer overload of
	/// Random.Range excludes its upper bound.
	/// </summary>
	public virtual void ZombieCall()
	{
		callTime += Time.deltaTime;
		if (!(callTime < callTimeInterval))
		{
			callTime = 0;
			AudioController.Play("BigZombieCall");
			callTimeInterval = UnityEngine.Random.Range(3, 6);
		}
	}

	/// <summary>
	/// When within 0.35 on x and under 0.03 on z of the target, the enemy idles and may attack;
	/// otherwise it walks toward a point 0.2 short of the target on the near side. Example: at x
	/// 1.0 with the target at 0.5, the x component is 0.5 - 1.0 + 0.2 = -0.3, so it closes in from
	/// the right. The vector is then normalized and scaled by moveSpeed and frame time, giving at
	/// most 0.065 units per second.
	/// </summary>
	public virtual void FollowAttack()
	{
		state = "Attack";
		if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.35f) && !(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.03f))
		{
			if (!isAttack)
			{
				thisAnim.CrossFade("Idle", 0.3f);
			}
			// Only targets on layer 10 or 31 trigger AttackTest, and only once atkTime has reached
			// atkTimeInterval; any other target just zeroes the horizontal movement.
			if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31)
			{
				if (!(atkTime < atkTimeInterval))
				{
					AttackTest();
				}
			}
			else
			{
				movement.x = 0;
				movement.z = 0;
			}
		}
		else
		{
			// When both x positions are exactly equal, neither branch runs and the previous
			// movement direction is kept.
			if (!(thisTransform.position.x <= targetTrans.position.x))
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x + 0.2f, 0, targetTrans.position.z - thisTransform.position.z);
			}
			else if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				movement = thisTransform.TransformDirection(targetTrans.position.x - thisTransform.position.x - 0.2f, 0, targetTrans.position.z - thisTransform.position.z);
			}
			thisAnim.CrossFade("Walk", 0.3f);
		}
		movement.Normalize();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			thisTransform.Translate(movement);
		}
	}

	/// <summary>
	/// atkTime only accumulates while the AI runs and no attack or intro clip plays, so the
	/// cooldown counts from the end of the previous attack.
	/// </summary>
	public virtual void ProcessAI()
	{
		if (!isAttack)
		{
			atkTime += Time.deltaTime;
		}
		FollowAttack();
	}

	/// <summary>
	/// Size of the animation root's x scale. A negative scale faces right, toward a target at
	/// larger x, and a positive one faces left.
	/// </summary>
	public float flipScale;

	/// <summary>
	/// Facing is frozen during attacks, so a strike keeps the direction it started with. The return
	/// after turning right skips the opposite test in the same frame.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if (!isAttack)
		{
			if (!(thisTransform.position.x >= targetTrans.position.x))
			{
				if (!(thisAnimTrans.localScale.x <= 0))
				{
					float x = -flipScale;
					
					Vector3 vector = thisAnimTrans.localScale;
					float num;
					vector.x = num = x;
					Vector3 vector2;
					thisAnimTrans.localScale = vector2 = vector;
					return;
				}
			}
			if (!(thisTransform.position.x <= targetTrans.position.x))
			{
				if (!(thisAnimTrans.localScale.x >= 0))
				{
					float x2 = flipScale;
					
					Vector3 vector3 = thisAnimTrans.localScale;
					float num2;
					vector3.x = num2 = x2;
					Vector3 vector4;
					thisAnimTrans.localScale = vector4 = vector3;
				}
			}
		}
	}

	/// <summary>
	/// The MoveCtrl bone's x scale acts as a walk gate from the animation: nonzero means move at
	/// 0.065, zero means stand still.
	/// </summary>
	public virtual void AnimMove()
	{
		if (moveCtrl.localScale.x != 0)
		{
			if (moveSpeed != 0.065f)
			{
				moveSpeed = 0.065f;
			}
		}
		else if (moveSpeed != 0)
		{
			moveSpeed = 0;
		}
	}

	/// <summary>
	/// Timeline from the start: ai turns off and the cooldown is rerolled at 0 s, the spit sound
	/// plays at 0.39 s, the swing sound and AttackCast begin at 1.09 s, and the spit projectile
	/// appears at 1.43 s. ai turns back on at 3.06 s. Because ai is false for the whole sequence,
	/// ProcessAI and its movement stop until it ends.
	/// </summary>
	public virtual IEnumerator Attack()
	{
		ai = false;
		atkTime = 0;
		atkTimeInterval = UnityEngine.Random.Range(1.5f, 2.5f);
		thisAnim.CrossFade("Attack", 0.3f);
		yield return new WaitForSeconds(0.39f);
		AudioController.Play("BigZombieSpit");
		yield return new WaitForSeconds(0.7f);
		AudioController.Play("Swish");
		StartCoroutine(AttackCast());
		yield return new WaitForSeconds(0.34f);
		spitInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(spitPrefab, thisTransform.position, Quaternion.Euler(0, 0, 0));
		Vector3 spitScale = spitInstance.localScale;
		// The projectile's x scale follows the facing: 1 when the animation scale is positive
		// (facing left), -1 when it is negative (facing right).
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			spitScale.x = 1;
		}
		else
		{
			spitScale.x = -1;
		}
		spitInstance.localScale = spitScale;
		spitInstance.gameObject.SendMessage("AttackSpit");
		yield return new WaitForSeconds(1.63f);
		state = "Wander";
		ai = true;
	}

	/// <summary>
	/// Starting 0.2 s after it is launched, four sphere casts 0.17 s apart sweep 0.45 units in the
	/// facing direction with radius 0.09. One collider can therefore be struck up to four times by
	/// a single attack, for 5 to 8 damage each time, since Random.Range(5, 9) excludes 9.
	/// </summary>
	public virtual IEnumerator AttackCast()
	{
		yield return (WaitForSeconds)new WaitForSeconds(0.2f);
		int i = 0;
		while (i < 4)
		{
			// A negative scale means facing right, so the cast starts 0.05 to the left of the body
			// and travels right. Layer 10 gets the sided ProcessHpL message, and layer 24 is
			// flipped and then sent ProcessHp.
			if (!(thisAnimTrans.localScale.x >= 0))
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.05f, -0.1f, 0), 0.09f, Vector3.right, 0.45f, hitMask.value);
				int num = 0;
				while (num < hits.Length)
				{
					hit = hits[num];
					if (hit.collider.gameObject.layer == 10)
					{
						hit.collider.SendMessage("ProcessHpL", UnityEngine.Random.Range(5, 9), SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.gameObject.layer == 24)
					{
						hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHp", UnityEngine.Random.Range(5, 9), SendMessageOptions.DontRequireReceiver);
					}
					num++;
				}
			}
			else
			{
				hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.05f, -0.1f, 0), 0.09f, Vector3.left, 0.45f, hitMask.value);
				int num2 = 0;
				while (num2 < hits.Length)
				{
					hit = hits[num2];
					if (hit.collider.gameObject.layer == 10)
					{
						hit.collider.SendMessage("ProcessHpR", UnityEngine.Random.Range(5, 9), SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.gameObject.layer == 24)
					{
						hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHp", UnityEngine.Random.Range(5, 9), SendMessageOptions.DontRequireReceiver);
					}
					num2++;
				}
			}
			yield return (WaitForSeconds)new WaitForSeconds(0.17f);
			i++;
		}
	}

	/// <summary>
	/// Attack is started by name so that LateUpdate can cancel it with StopCoroutine("Attack") when
	/// death begins.
	/// </summary>
	public virtual void AttackTest()
	{
		if (!isAttack)
		{
			if (!dead)
			{
				StartCoroutine("Attack");
			}
		}
	}

	/// <summary>
	/// Empty receiver so that FlipL and FlipR messages sent to this enemy have a target and do
	/// nothing.
	/// </summary>
	public virtual void FlipL()
	{
	}

	public virtual void FlipR()
	{
	}

	/// <summary>
	/// Shows the number and a particle burst at 30 per second, cancels any running hurt clip and
	/// picks one of four at random, since Random.Range(1, 5) yields 1 to 4. No hurt clip is played
	/// while the Attack clip runs, so a strike is not cut off.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		DamageText((int)damage);
		par.emissionRate = (float)30;
		par.startSize = UnityEngine.Random.Range(0.04f, 0.05f);
		par.Play();
		thisAnim.Stop("Hurt01");
		thisAnim.Stop("Hurt02");
		thisAnim.Stop("Hurt03");
		thisAnim.Stop("Hurt04");
		if (!thisAnim.IsPlaying("Attack"))
		{
			int num = UnityEngine.Random.Range(1, 5);
			if (num == 1)
			{
				thisAnim.Play("Hurt01");
			}
			else if (num == 2)
			{
				thisAnim.Play("Hurt02");
			}
			else if (num == 3)
			{
				thisAnim.Play("Hurt03");
			}
			else
			{
				thisAnim.Play("Hurt04");
			}
		}
	}

	/// <summary>
	/// Restarts GameLogic's HitIncrease routine with argument 1 on every hit. hp is only lowered
	/// while it is positive, so one hit can push it below zero: hp 3 and damage 8 leave -5. Both
	/// the surviving and the killing branch run ApplyDamage; only the killing one raises dead,
	/// which LateUpdate turns into the Dead sequence.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
			if (!dead)
			{
				dead = true;
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Same handling as ProcessHp, under a separate message name.
	/// </summary>
	public virtual void ProcessHpAir(int damage)
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
			if (!dead)
			{
				dead = true;
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Same handling as ProcessHp, under a separate message name.
	/// </summary>
	public virtual void ProcessHpFall(int damage)
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp > 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
			if (!dead)
			{
				dead = true;
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Spawns the damage number 0.25 above the body, rotated with the animation root, and keeps it
	/// for 0.7 s; the two flash sprites live 0.4166667 s and 0.16 s. With the health bar enabled,
	/// restarting ShowHpBar keeps the bar open 2.5 s past the latest hit, and restarting YieldHp
	/// holds the trailing bar still for 0.35 s.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.25f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		DamageBlood();
		if (hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
	}

	/// <summary>
	/// A Random.value above 0.5 adds a blood splash, so about half of the hits show one.
	/// </summary>
	public virtual void DamageBlood()
	{
		float single = UnityEngine.Random.value;
		if (!(single <= 0.5f))
		{
			DamageBlood01();
		}
	}

	public virtual void DamageBlood01()
	{
		// The splash sits 0.038 to 0.12 above the position and is scaled to 0.58. It is mirrored
		// on x for one of the two results of Random.Range(1, 3) and goes back to the pool after
		// 0.4 s.
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(130, -130)));
		if (bloodInstance != null)
		{
			int num = UnityEngine.Random.Range(1, 3);
			if (num == 1)
			{
				bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
			}
			else
			{
				bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
			}
			if (bloodInstance != null)
			{
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			}
			bloodInstance = null;
		}
	}

	/// <summary>
	/// Update's burn ticks use this path. It shows the number without flash or blood and plays no
	/// hit sound. HitIncrease is raised only when Random.value exceeds 0.8, while HitTimeIncrease
	/// always restarts. ApplyDamage runs only on the tick that brings hp to zero or below.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		float single = UnityEngine.Random.value;
		if (!(single <= 0.8f))
		{
			gameLogic.StopCoroutine("HitIncrease");
			gameLogic.StartCoroutine("HitIncrease", 1);
		}
		gameLogic.StopCoroutine("HitTimeIncrease");
		gameLogic.StartCoroutine("HitTimeIncrease");
		DamageTextThrow(damage);
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
			if (!dead)
			{
				dead = true;
			}
		}
	}

	/// <summary>
	/// Like ProcessHpAdd, except that HitIncrease restarts on every call and HitTimeIncrease is
	/// left alone.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		DamageTextThrow(damage);
		if (hp > 0)
		{
			hp -= damage;
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamage");
			StartCoroutine("ApplyDamage", damage);
			if (!dead)
			{
				dead = true;
			}
		}
	}

	/// <summary>
	/// Starts a 4 s electric status before applying the damage. Burn02 ignores the request while
	/// the electric renderer is already on, so repeated shocks do not extend it.
	/// </summary>
	public virtual void Electric(int damage)
	{
		Burn02(4);
		ProcessHpElectric(damage);
	}

	/// <summary>
	/// Number-only variant of DamageText: no flash, blood or CoolFlash message, but it still
	/// reopens the health bar and pauses the trailing bar.
	/// </summary>
	public virtual void DamageTextThrow(int damage)
	{
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.25f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		if (hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
	}

	/// <summary>
	/// The front bar fraction uses float math, so hp 350 of 500 gives 0.7 rather than integer
	/// division's 0. The trailing bar eases toward 0.003 below the front bar at a rate of 5.5 times
	/// frame time, only while canHp02 is true. The bar's y scale opens at 8 per second up to 0.873,
	/// about 0.11 s, and closes at the same rate to 0.
	/// </summary>
	public virtual void HpBarCtrl()
	{
		if (hp != oldHp)
		{
			hpBar01.Value = hp * 1f / maxHp;
			oldHp = hp;
		}
		if (!(hpBar02.Value <= hpBar01.Value))
		{
			if (canHp02)
			{
				hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
			}
		}
		if (showBar)
		{
			if (!(hpBarTrans.localScale.y >= 0.873f))
			{
				float y = hpBarTrans.localScale.y + Time.deltaTime * 8;
				
				Vector3 vector = hpBarTrans.localScale;
				float num;
				vector.y = num = y;
				Vector3 vector2;
				hpBarTrans.localScale = vector2 = vector;
			}
			if (!(hpBarTrans.localScale.y <= 0.873f))
			{
				float y2 = 0.873f;
				
				Vector3 vector3 = hpBarTrans.localScale;
				float num2;
				vector3.y = num2 = y2;
				Vector3 vector4;
				hpBarTrans.localScale = vector4 = vector3;
			}
		}
		else
		{
			if (!(hpBarTrans.localScale.y <= 0))
			{
				float y3 = hpBarTrans.localScale.y - Time.deltaTime * 8;
				
				Vector3 vector5 = hpBarTrans.localScale;
				float num3;
				vector5.y = num3 = y3;
				Vector3 vector6;
				hpBarTrans.localScale = vector6 = vector5;
			}
			if (!(hpBarTrans.localScale.y >= 0))
			{
				int y4 = 0;
				
				Vector3 vector7 = hpBarTrans.localScale;
				float num4;
				vector7.y = num4 = y4;
				Vector3 vector8;
				hpBarTrans.localScale = vector8 = vector7;
			}
		}
	}

	/// <summary>
	/// Holds the trailing bar for 0.35 s after a hit, so the lost chunk stays shown before it
	/// drains.
	/// </summary>
	public virtual IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return (WaitForSeconds)new WaitForSeconds(0.35f);
		canHp02 = true;
	}

	public virtual IEnumerator ShowHpBar()
	{
		showBar = true;
		yield return (WaitForSeconds)new WaitForSeconds(2.5f);
		showBar = false;
	}

	/// <summary>
	/// Closes the bar at once instead of shrinking it, and stops ShowHpBar so a pending timer
	/// cannot reopen it.
	/// </summary>
	public virtual void HideHpBar()
	{
		StopCoroutine("ShowHpBar");
		showBar = false;
		int y = 0;
		
		Vector3 vector = hpBarTrans.localScale;
		float num;
		vector.y = num = y;
		Vector3 vector2;
		hpBarTrans.localScale = vector2 = vector;
	}

	/// <summary>
	/// Runs each time the pool hands this object out. The component instance is reused, so every
	/// per-life value is reset here. The enemy stays on layer 14 with AI off while Show plays, then
	/// EnemyStart moves it to layer 9 and starts AI after 0.8 s. StopAllCoroutines cancels any
	/// Attack, Dead or bar routine left from the last life. The GameLogic counters rise here, and
	/// enemyCountBig falls again in OnDespawned.
	/// </summary>
	public virtual void OnSpawned()
	{
		if (trapMode && waveSpawnL == null)
		{
			waveSpawnL = (Transform)GameObject.Find("WaveSpawn_L").GetComponent(typeof(Transform));
		}
		if (spitPrefab == null)
		{
			spitPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigZombieSpit"];
		}
		if (piecePrefab == null)
		{
			piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigZombiePiece"];
		}
		gameObject.layer = 14;
		electricRender.enabled = false;
		selectPlayer = true;
		ArrayAdd();
		gameLogic.enemyCountBig = gameLogic.enemyCountBig + 1;
		gameLogic.totleCountBig = gameLogic.totleCountBig + 1;
		ai = false;
		StopAllCoroutines();
		// Health is set to 500 on every spawn, whatever the inspector values are.
		hp = 500;
		maxHp = 500;
		if (hpBar_enable)
		{
			hpBar02.Value = 1;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}
		else
		{
			Vector3 barScale2 = hpBarTrans.localScale;
			barScale2.y = 0;
			hpBarTrans.localScale = barScale2;
		}
		burn = false;
		burn02 = false;
		burnTime = 0;
		modifyColor.ColorRecover();
		if (targetTrans == null)
		{
			targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
		// Faces the target right away so the intro plays toward it; the same test reappears in
		// Dead.
		if (!(thisTransform.position.x >= targetTrans.position.x) && !(thisAnimTrans.localScale.x <= 0))
		{
			Vector3 animScale = thisAnimTrans.localScale;
			animScale.x = -flipScale;
			thisAnimTrans.localScale = animScale;
		}
		else if (!(thisTransform.position.x <= targetTrans.position.x) && !(thisAnimTrans.localScale.x >= 0))
		{
			Vector3 animScale2 = thisAnimTrans.localScale;
			animScale2.x = flipScale;
			thisAnimTrans.localScale = animScale2;
		}
		AudioController.Play("ZombieOut");
		AudioController.Play("BigZombieCall");
		thisAnim.Play("Show");
		StartCoroutine(EnemyStart());
	}

	public virtual IEnumerator EnemyStart()
	{
		yield return (WaitForSeconds)new WaitForSeconds(0.8f);
		gameObject.layer = 9;
		ai = true;
		thisAnim.CrossFade("Walk", 0.2f);
	}

	/// <summary>
	/// Takes the first empty slot of the five-entry enemysBig table. If all five slots are full,
	/// the enemy is not registered, and ArrayRemove later finds nothing to clear.
	/// </summary>
	public virtual void ArrayAdd()
	{
		if (gameLogic.enemysBig[0] == null)
		{
			gameLogic.enemysBig[0] = gameObject;
		}
		else if (gameLogic.enemysBig[1] == null)
		{
			gameLogic.enemysBig[1] = gameObject;
		}
		else if (gameLogic.enemysBig[2] == null)
		{
			gameLogic.enemysBig[2] = gameObject;
		}
		else if (gameLogic.enemysBig[3] == null)
		{
			gameLogic.enemysBig[3] = gameObject;
		}
		else if (gameLogic.enemysBig[4] == null)
		{
			gameLogic.enemysBig[4] = gameObject;
		}
	}

	/// <summary>
	/// Clears only the first slot holding this object.
	/// </summary>
	public virtual void ArrayRemove()
	{
		if (gameLogic.enemysBig[0] == gameObject)
		{
			gameLogic.enemysBig[0] = null;
		}
		else if (gameLogic.enemysBig[1] == gameObject)
		{
			gameLogic.enemysBig[1] = null;
		}
		else if (gameLogic.enemysBig[2] == gameObject)
		{
			gameLogic.enemysBig[2] = null;
		}
		else if (gameLogic.enemysBig[3] == gameObject)
		{
			gameLogic.enemysBig[3] = null;
		}
		else if (gameLogic.enemysBig[4] == gameObject)
		{
			gameLogic.enemysBig[4] = null;
		}
	}

	public virtual void OnDespawned()
	{
		gameLogic.enemyCountBig = gameLogic.enemyCountBig - 1;
		gameLogic.KillCountBigAdd();
	}

	/// <summary>
	/// A Random.value of 0.7 or more plays HitGround, otherwise Hit, about 30 to 70. A value of 0.6
	/// or more adds SlimeHurt, about 40 percent. HitFresh always plays.
	/// </summary>
	public virtual void SoundFX()
	{
		float single = UnityEngine.Random.value;
		if (!(single < 0.7f))
		{
			AudioController.Play("HitGround");
		}
		else
		{
			AudioController.Play("Hit");
		}
		float single1 = UnityEngine.Random.value;
		if (!(single1 < 0.6f))
		{
			AudioController.Play("SlimeHurt");
		}
		AudioController.Play("HitFresh");
	}

	public virtual void SelectPlayer()
	{
		selectPlayer = true;
	}

	public virtual void SelectFriend()
	{
		selectFriend = true;
	}

	/// <summary>
	/// Points chasing, facing and the death-burst range test at another transform and caches that
	/// object's ShareAttr.
	/// </summary>
	public virtual void SelectTarget(Transform target)
	{
		targetTrans = target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
	}

	/// <summary>
	/// Death sequence: layer 14, AI off, face the target and play Dead. After 2.17 s it clears the
	/// status effects, shakes the camera, drops the shadow and body pieces, hurts nearby colliders
	/// and launches a DeadSpit projectile. After another 1.21 s it leaves the table and returns to
	/// the Enemy pool.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		gameObject.layer = 14;
		ai = false;
		thisAnim.Stop();
		if (!(thisTransform.position.x >= targetTrans.position.x) && !(thisAnimTrans.localScale.x <= 0))
		{
			Vector3 animScale = thisAnimTrans.localScale;
			animScale.x = -flipScale;
			thisAnimTrans.localScale = animScale;
		}
		else if (!(thisTransform.position.x <= targetTrans.position.x) && !(thisAnimTrans.localScale.x >= 0))
		{
			Vector3 animScale2 = thisAnimTrans.localScale;
			animScale2.x = flipScale;
			thisAnimTrans.localScale = animScale2;
		}
		thisAnim.Play("Dead");
		AudioController.Play("BigZombieDead");
		yield return new WaitForSeconds(2.17f);
		burn = false;
		burn02 = false;
		burnTime = 0;
		electricRender.enabled = false;
		AudioController.Play("BigZombieDeadExp");
		AudioController.Play("Behead");
		cameraCtrl.Shake04();
		spawnShadow.DeSpawn();
		SpawnPiece();
		// Colliders within 0.3 are sent 50 to 59 damage. The range test uses the target's
		// position, not each collider's, so when the target is within 0.3 on x and 0.15 on z every
		// collider found is hit, and otherwise none is. The R message is sent when the target is
		// to the left.
		hitsC = Physics.OverlapSphere(thisTransform.position, 0.3f, hitMask.value);
		int num = 0;
		while (num < hitsC.Length)
		{
			hitC = hitsC[num];
			if (!(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) > 0.3f))
			{
				if (!(Mathf.Abs(thisTransform.position.z - targetTrans.position.z) > 0.15f))
				{
					if (!(targetTrans.position.x >= thisTransform.position.x))
					{
						hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR", UnityEngine.Random.Range(50, 60), SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL", UnityEngine.Random.Range(50, 60), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			num++;
		}
		spitInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(spitPrefab, thisTransform.position, Quaternion.Euler(0, 0, 0));
		Vector3 spitScale = spitInstance.localScale;
		if (!(thisAnimTrans.localScale.x <= 0))
		{
			spitScale.x = 1;
		}
		else
		{
			spitScale.x = -1;
		}
		spitInstance.localScale = spitScale;
		spitInstance.gameObject.SendMessage("DeadSpit");
		playerCtrl.EnemyKill();
		yield return new WaitForSeconds(1.21f);
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTransform);
	}

	/// <summary>
	/// Scatters fourteen pieces within 0.05 on x and 0.03 to 0.17 above the position. Each one is
	/// told its sprite number and one of three gravity settings by message.
	/// </summary>
	public virtual void SpawnPiece()
	{
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite02");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite04");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite06");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite07");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite08");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite09");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite10");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite11");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite12");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite13");
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTransform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), thisTransform.position.y + UnityEngine.Random.Range(0.03f, 0.17f), thisTransform.position.z), Quaternion.Euler(0, 0, 0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite14");
	}

	public virtual void IceHurt(int damage)
	{
		StartCoroutine("ProcessHpAir", damage);
	}

	/// <summary>
	/// Fire replaces any electric status and restarts the shared timer, so a new burn always lasts
	/// the full dur from now.
	/// </summary>
	public virtual void Burn(float dur)
	{
		electricRender.enabled = false;
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
	}

	/// <summary>
	/// Electric status replaces fire only when electricRender is off, which keeps an active shock
	/// from being refreshed.
	/// </summary>
	public virtual void Burn02(float dur)
	{
		if (!electricRender.enabled)
		{
			electricRender.enabled = true;
			burn = false;
			burnTime = 0;
			burnDur = dur;
			burn02 = true;
		}
	}

	/// <summary>
	/// Picks a camera shake from Random.value: below 0.2 Shake (except exactly 0, which shakes
	/// nothing), 0.2 up to 0.6 Shake02, 0.6 up to 0.98 Shake03, and 0.98 or more Shake04. Example:
	/// 0.45 fails the first two tests and returns after Shake02 in the third.
	/// </summary>
	public virtual void Shake()
	{
		float single = UnityEngine.Random.value;
		if (!(single < 0.98f))
		{
			cameraCtrl.Shake04();
		}
		else if (!(single <= 0))
		{
			if (!(single >= 0.2f))
			{
				cameraCtrl.Shake();
				return;
			}
		}
		if (!(single < 0.2f))
		{
			if (!(single >= 0.3f))
			{
				cameraCtrl.Shake02();
				return;
			}
		}
		if (!(single < 0.3f))
		{
			if (!(single >= 0.6f))
			{
				cameraCtrl.Shake02();
				return;
			}
		}
		if (!(single < 0.6f))
		{
			if (!(single >= 0.98f))
			{
				cameraCtrl.Shake03();
			}
		}
	}

	/// <summary>
	/// Switches on the trap-mode exit check in LateUpdate and caches the marker it measures
	/// against.
	/// </summary>
	public virtual void TrapMode()
	{
		trapMode = true;
		if (waveSpawnL == null)
		{
			waveSpawnL = (Transform)GameObject.Find("WaveSpawn_L").GetComponent(typeof(Transform));
		}
	}

	/// <summary>
	/// Seconds since the last growl; compared with callTimeInterval in ZombieCall.
	/// </summary>
	private float callTime;

	private float callTimeInterval;

	private int i;

	private Transform sfxBoneTrans;

	/// <summary>
	/// True while the next footstep may sound; cleared when one plays and set again once the body
	/// bone rises.
	/// </summary>
	private bool sfxTrigger;

	private Transform spitPrefab;

	private Transform spitInstance;

	private AudioController publicAudio;

	private AudioController thisAudio;

	private RaycastHit[] hits;

	private RaycastHit hit;

	private bool selectPlayer;

	private bool selectFriend;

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

	/// <summary>
	/// Seconds since the last burn damage tick; a tick is due at 1.
	/// </summary>
	private float burnHurtTime;

	private Transform damagePrefab;

	private Transform damageInstance;

	private Transform flashPrefab;

	private Transform flashInstance;

	private Transform flashPrefabNew;

	private Transform flashInstanceNew;

	private ParticleSystem par;

	private tk2dTextMesh textMesh;

	private Transform bloodPrefab;

	private Transform bloodInstance;

	public bool hpBar_enable;

	public Transform hpBarTrans;

	public tk2dUIProgressBar hpBar01;

	public tk2dUIProgressBar hpBar02;

	/// <summary>
	/// True while ShowHpBar's 2.5 s window is open; HpBarCtrl grows the bar while it is set and
	/// shrinks it otherwise.
	/// </summary>
	private bool showBar;

	/// <summary>
	/// False during YieldHp's 0.35 s pause, which freezes the trailing health bar.
	/// </summary>
	private bool canHp02;

	private Transform coinPrefab;

	private Transform coinInstance;

	private Transform bijouPrefab;

	private Transform bijouInstance;

	private Transform foodPrefab;

	private Transform foodInstance;

	private SpawnShadow spawnShadow;

	private Collider[] hitsC;

	private Collider hitC;

	private Transform piecePrefab;

	private Transform pieceInstance;
}
