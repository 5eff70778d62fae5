/*
 * Drives one pooled slime enemy spawned during a boss fight: Awake and Start cache scene objects
 * and pooled effect prefabs, and Update runs the HP bar and the fire or electric status effects.
 * Hits arrive through the ProcessHp family, which lower hp, spawn floating damage text and trigger
 * death once per spawn through FirstDeadDo and the Dead coroutine. StartJump must run before
 * StartMove, because StartMove reads the jump variant that StartJump picks. Both coroutines stop
 * once firstDead turns false. Burn and Burn02 share one timer and duration, so only one status
 * effect runs at a time. OnSpawned resets this state each time the pool reuses the object.
 */
using System;
using System.Collections;
using Boo.Lang;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SlimeBossEnemyCtrl : MonoBehaviour
{
	public bool cutThru;

	/// <summary>
	/// Height of the ground surface.
	/// </summary>
	public float groundHeight;

	/// <summary>
	/// Starting hp for each spawn; OnSpawned copies it into hp and maxHp.
	/// </summary>
	public int hpSet;

	public int hp;

	public int maxHp;

	/// <summary>
	/// Last hp value HpBarCtrl drew, so the front bar is only recomputed when hp changes.
	/// </summary>
	public int oldHp;

	public Renderer electricRender;

	public GameObject parObj;

	public GameObject parObjFall;

	public GameObject targetObj;

	private ShareAttr shareAttr;

	public GameObject gl;

	public GameObject cameraObj;

	private CameraCtrl cameraCtrl;

	private CameraShake cameraShake;

	private ModifyColor modifyColor;

	public Renderer faceRenderer;

	public float moveSpeed;

	public Transform targetTrans;

	private PlayerCtrl_Touch playerCtrl;

	public Transform thisTransform;

	private GameLogic gameLogic;

	private Renderer thisRender;

	private BoneAnimation thisAnim;

	public Transform thisAnimTrans;

	/// <summary>
	/// True until the first lethal hit of the current spawn; FirstDeadDo clears it and OnSpawned
	/// sets it again. StartJump also checks it to abort once the slime is dying.
	/// </summary>
	private bool firstDead = true;

	private AudioController publicAudio;

	/// <summary>
	/// Fire status; burn02 is the electric status. Burn and Burn02 each clear the other flag, so
	/// they never run together.
	/// </summary>
	private bool burn;

	private bool burn02;

	/// <summary>
	/// Shared by both status effects: elapsed time of whichever one is active, compared against
	/// burnDur.
	/// </summary>
	private float burnTime;

	private float burnDur;

	private float fireTime;

	/// <summary>
	/// The first fire puff waits 0.3 s; after each puff the interval is re-rolled between 0.15 and
	/// 0.2 s.
	/// </summary>
	private float fireInterval = 0.3f;

	private float smokeTime;

	private float smokeInterval = 0.06f;

	private Transform smallFirePrefab;

	private Transform smallFireInstance;

	private Transform smokePrefab;

	private Transform smokeInstance;

	private float burnHurtTime;

	private Transform damagePrefab;

	private Transform damageInstance;

	private Transform flashPrefab;

	private Transform flashInstance;

	private Transform flashPrefabNew;

	private Transform flashInstanceNew;

	private ParticleSystem par;

	private ParticleSystem parFall;

	private tk2dTextMesh textMesh;

	/// <summary>
	/// Jump variant 1 to 3 chosen by StartJump; StartMove reads it to match its wait and tween
	/// time.
	/// </summary>
	private int jumpAnimIndex;

	public float moveTime;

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

	private SlimeBossCtrl bossCtrl;

	public bool hpBar_enable;

	public Transform hpBarTrans;

	public tk2dUIProgressBar hpBar01;

	public tk2dUIProgressBar hpBar02;

	private bool showBar;

	/// <summary>
	/// False for 0.35 s after each hit (YieldHp), which freezes the trailing back bar so the drop
	/// is visible before it catches up.
	/// </summary>
	private bool canHp02 = true;

	public virtual void Awake()
	{
		// Every tag lookup here must find an object, or the GetComponent call fails during Awake.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
		parFall = (ParticleSystem)parObjFall.GetComponent(typeof(ParticleSystem));
		gl = GameObject.FindWithTag("GameLogic");
		gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
		cameraObj = GameObject.FindWithTag("CameraRoot");
		bossCtrl = (SlimeBossCtrl)GameObject.FindWithTag("Boss").GetComponent(typeof(SlimeBossCtrl));
		thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		thisAnimTrans = transform.Find("EnemyAnim");
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
		thisAnim = (BoneAnimation)thisAnimTrans.GetComponent(typeof(BoneAnimation));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
	}

	public virtual void Start()
	{
		targetObj = GameObject.FindWithTag("Player");
		playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
		shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		// All effect and drop prefabs come from the shared "PublicPool"; the enemy itself is
		// returned to the "Enemy" pool.
		coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
	}

	public virtual void Update()
	{
		if (hpBar_enable)
		{
			HpBarCtrl();
		}
		if (burn)
		{
			burnTime += Time.deltaTime;
			fireTime += Time.deltaTime;
			smokeTime += Time.deltaTime;
			burnHurtTime += Time.deltaTime;
			// Burn damage ticks once per second, only when skill13Lv is above 2. burnHurtTime is
			// reset only when a tick fires.
			if (burnHurtTime >= 1f && gameLogic.skill13Lv > 2)
			{
				burnHurtTime = 0f;
				// Burn never kills: with burnPower 20 and hp 12 the tick deals 7 and leaves hp at
				// 5; at hp 5 or less no tick damage is dealt.
				if (hp > gameLogic.burnPower)
				{
					ProcessHpAdd(gameLogic.burnPower);
				}
				else if (hp > 5 && hp <= gameLogic.burnPower)
				{
					ProcessHpAdd(hp - 5);
				}
			}
			// The fire status ends once burnTime reaches burnDur, and the tint from ModifyColor is
			// reverted.
			if (burnTime >= burnDur)
			{
				burn = false;
				burnTime = 0f;
				modifyColor.ColorRecover();
			}
			if (fireTime >= fireInterval)
			{
				smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.1f, -0.02f), 0f), Quaternion.Euler(0f, 0f, 0f));
				// fireTime resets only after a successful spawn, so a failed spawn retries on the
				// next frame.
				if (smallFireInstance != null)
				{
					// Random.Range with ints excludes the upper bound, so side is 0 or 1, giving
					// even odds of a mirrored flame.
					int side = Random.Range(0, 2);
					if (side == 0)
					{
						Vector3 fireScale = smallFireInstance.localScale;
						fireScale.x = 1f;
						smallFireInstance.localScale = fireScale;
					}
					else
					{
						Vector3 fireScale = smallFireInstance.localScale;
						fireScale.x = -1f;
						smallFireInstance.localScale = fireScale;
					}
					// Each flame returns to the pool after 0.466 s.
					PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					fireInterval = Random.Range(0.15f, 0.2f);
					fireTime = 0f;
					smallFireInstance = null;
				}
			}
			if (smokeTime >= smokeInterval)
			{
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0f, 0.1f), Quaternion.Euler(35f, 0f, 0f));
				if (smokeInstance != null)
				{
					float baseScale = smokeInstance.localScale.x;
					// Smoke is shrunk to 50–80% of the prefab's current x scale and applied
					// uniformly on all axes; half the puffs are then mirrored on x.
					float smokeScale = baseScale * Random.Range(0.5f, 0.8f);
					smokeInstance.localScale = new Vector3(smokeScale, smokeScale, smokeScale);
					int side = Random.Range(0, 2);
					if (side == 0)
					{
						float flippedX = 0f - smokeInstance.localScale.x;
						Vector3 flippedScale = smokeInstance.localScale;
						flippedScale.x = flippedX;
						smokeInstance.localScale = flippedScale;
					}
					smokeInstance = null;
				}
				smokeInterval = Random.Range(0.06f, 0.08f);
				smokeTime = 0f;
			}
		}
		// Electric status: it shares burnTime and the smoke timers with fire but deals no periodic
		// damage here.
		if (!burn02)
		{
			return;
		}
		burnTime += Time.deltaTime;
		smokeTime += Time.deltaTime;
		if (burnTime >= burnDur)
		{
			// Hiding electricRender also re-arms Burn02, which only starts when that renderer is
			// disabled.
			electricRender.enabled = false;
			burn02 = false;
			burnTime = 0f;
			modifyColor.ColorRecover();
		}
		if (!(smokeTime >= smokeInterval))
		{
			return;
		}
		smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0f, 0.1f), Quaternion.Euler(35f, 0f, 0f));
		if (smokeInstance != null)
		{
			float baseScale = smokeInstance.localScale.x;
			float smokeScale = baseScale * Random.Range(0.5f, 0.8f);
			smokeInstance.localScale = new Vector3(smokeScale, smokeScale, smokeScale);
			int side = Random.Range(0, 2);
			if (side == 0)
			{
				float flippedX = 0f - smokeInstance.localScale.x;
				Vector3 flippedScale = smokeInstance.localScale;
				flippedScale.x = flippedX;
				smokeInstance.localScale = flippedScale;
			}
			smokeInstance = null;
		}
		smokeInterval = Random.Range(0.06f, 0.08f);
		smokeTime = 0f;
	}

	/// <summary>
	/// Pulls the slime down to the floor height at 0.4 units per second and clamps it there, so it
	/// settles after jump tweens. For example, from y 0.3 with a 0.02 s frame it drops to 0.292.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!(thisTransform.position.y <= 0.1981766f))
		{
			float newY = thisTransform.position.y - Time.deltaTime * 0.4f;
			Vector3 position = thisTransform.position;
			position.y = newY;
			thisTransform.position = position;
		}
		if (!(thisTransform.position.y >= 0.1981766f))
		{
			Vector3 groundPosition = thisTransform.position;
			groundPosition.y = 0.1981766f;
			thisTransform.position = groundPosition;
		}
	}

	public virtual void ProcessAnimation()
	{
		thisAnim.Play("Move");
	}

	public virtual void FlipL()
	{
	}

	public virtual void FlipR()
	{
	}

	/// <summary>
	/// Called by name from the ProcessHp family with the hit's damage. It shows the number and
	/// flash, bursts hit particles and restarts the Hurt animation from the beginning.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		DamageText((int)damage);
		par.emissionRate = 30f;
		par.startSize = Random.Range(0.04f, 0.05f);
		par.Play();
		thisAnim.Stop("Hurt");
		thisAnim.Play("Hurt");
	}

	/// <summary>
	/// Must run only once per spawn: clearing firstDead blocks later calls and ends any pending
	/// StartJump steps.
	/// </summary>
	public virtual void FirstDeadDo()
	{
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		firstDead = false;
		StartCoroutine(Dead());
		AudioController.Play("SlimeDead");
	}

	/// <summary>
	/// hp is only reduced while positive, so one killing blow can push it below zero. Later hits
	/// still show damage and play sounds, but death runs once.
	/// </summary>
	public virtual void ProcessHp(int damage)
	{
		// Restarting HitIncrease each hit lets GameLogic count one more combo hit.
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
			if (firstDead)
			{
				FirstDeadDo();
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Same flow as ProcessHp; IceHurt routes here.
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
			if (firstDead)
			{
				FirstDeadDo();
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Same flow as ProcessHp, kept as a separate entry point.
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
			if (firstDead)
			{
				FirstDeadDo();
			}
		}
		SoundFX();
	}

	public virtual void DamageText(int damage)
	{
		// The text offset is rotated by the animation transform's rotation, so it stays above the
		// sprite when the sprite is turned.
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0f, 0.15f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f));
		if (flashInstance != null)
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		// Restarting both coroutines on each hit extends the 2.5 s bar display and re-pauses the
		// trailing bar.
		if (hpBar_enable)
		{
			StopCoroutine("ShowHpBar");
			StartCoroutine("ShowHpBar");
			StopCoroutine("YieldHp");
			StartCoroutine("YieldHp");
		}
	}

	/// <summary>
	/// Damage-over-time path used by burn ticks. It shows plain text without the flash or Hurt
	/// animation, and it only starts ApplyDamage on a lethal hit.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		float chance = Random.value;
		// Random.value above 0.8 adds a combo hit, about one tick in five; the hit timer is
		// refreshed every time.
		if (!(chance <= 0.8f))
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
			if (firstDead)
			{
				FirstDeadDo();
			}
		}
	}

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
			if (firstDead)
			{
				FirstDeadDo();
			}
		}
		AudioController.Play("SlimeHurt");
		AudioController.Play("SlimeCall");
	}

	/// <summary>
	/// Burn02(4f) does nothing while the electric renderer is already on, so repeated shocks do not
	/// extend the 4 s effect, but each still deals damage.
	/// </summary>
	public virtual void Electric(int damage)
	{
		Burn02(4f);
		ProcessHpElectric(damage);
	}

	public virtual void DamageTextThrow(int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0f, 0.15f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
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
	/// Called when the pool reuses this object: it stops old coroutines, refills hp from hpSet,
	/// collapses the bar and clears both status effects and the death guard.
	/// </summary>
	public virtual void OnSpawned()
	{
		electricRender.enabled = false;
		StopAllCoroutines();
		// Layer 14 is the same layer Dead sets; StartJump later switches to layer 9.
		gameObject.layer = 14;
		hp = hpSet;
		maxHp = hpSet;
		if (hpBar_enable)
		{
			hpBar02.Value = 1f;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0f;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}
		else
		{
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0f;
			hpBarTrans.localScale = barScale;
		}
		firstDead = true;
		burn = false;
		burn02 = false;
		burnTime = 0f;
		modifyColor.ColorRecover();
	}

	/// <summary>
	/// Overrides hp and maxHp for this spawn; the bar is collapsed so it reads full on the next
	/// hit.
	/// </summary>
	public virtual void SetHp(int s)
	{
		hp = s;
		maxHp = s;
		if (hpBar_enable)
		{
			hpBar02.Value = 1f;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0f;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}
	}

	/// <summary>
	/// Picks one of three jump animations (Random.Range(1, 4) yields 1–3). Each tweens to pos over
	/// the same time as its first wait, then switches layer, waits for the landing and resumes Move
	/// at a random phase so slimes don't move in lockstep.
	/// </summary>
	public virtual IEnumerator StartJump(Vector3 pos)
	{
		jumpAnimIndex = Random.Range(1, 4);
		if (jumpAnimIndex == 1)
		{
			thisAnim.Play("Jump01");
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", 0.4f }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.4f);
			// Stops if the slime died during the wait, so a dead slime does not switch layers or
			// replay Move.
			if (!firstDead)
			{
				yield break;
			}
			AudioController.Play("SlimeMove");
			gameObject.layer = 9;
			yield return new WaitForSeconds(0.4f);
			if (!firstDead)
			{
				yield break;
			}
			thisAnim.Stop("Jump01");
			thisAnim.Play("Move");
			thisAnim["Move"].normalizedTime = Random.value;
		}
		else if (jumpAnimIndex == 2)
		{
			thisAnim.Play("Jump02");
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", 0.5f }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.5f);
			if (!firstDead)
			{
				yield break;
			}
			AudioController.Play("SlimeMove");
			gameObject.layer = 9;
			yield return new WaitForSeconds(0.39f);
			if (!firstDead)
			{
				yield break;
			}
			thisAnim.Stop("Jump02");
			thisAnim.Play("Move");
			thisAnim["Move"].normalizedTime = Random.value;
		}
		else if (jumpAnimIndex == 3)
		{
			thisAnim.Play("Jump03");
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", 0.58f }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.58f);
			if (!firstDead)
			{
				yield break;
			}
			AudioController.Play("SlimeMove");
			gameObject.layer = 9;
			yield return new WaitForSeconds(0.39f);
			if (!firstDead)
			{
				yield break;
			}
			thisAnim.Stop("Jump03");
			thisAnim.Play("Move");
			thisAnim["Move"].normalizedTime = Random.value;
		}
	}

	public virtual void SetMoveTime(float t)
	{
		moveTime = t;
	}

	/// <summary>
	/// Must follow StartJump, since it reuses jumpAnimIndex. It waits out that jump's tween, then
	/// tweens on to pos with moveTime adjusted per variant: with moveTime 1 that is 1.1, 1 or 0.92
	/// s. Before any jump the index is 0 and nothing happens.
	/// </summary>
	public virtual IEnumerator StartMove(Vector3 pos)
	{
		if (jumpAnimIndex == 1)
		{
			yield return new WaitForSeconds(0.4f);
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", moveTime + 0.1f }, { "easetype", iTween.EaseType.linear } });
		}
		else if (jumpAnimIndex == 2)
		{
			yield return new WaitForSeconds(0.5f);
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", moveTime }, { "easetype", iTween.EaseType.linear } });
		}
		else if (jumpAnimIndex == 3)
		{
			yield return new WaitForSeconds(0.58f);
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, new Hash { { "position", pos }, { "time", moveTime - 0.08f }, { "easetype", iTween.EaseType.linear } });
		}
	}

	public virtual void OnDespawned()
	{
	}

	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		AudioController.Play("SlimeHurt");
		AudioController.Play("SlimeCall");
	}

	/// <summary>
	/// Notifies the boss, plays Dead, then after 2.16 s returns the slime and its shadow to their
	/// pools, leaves a 1 s smoke puff and drops an item.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		bossCtrl.AddKillSepNum();
		gameObject.layer = 14;
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(2.16f);
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0f, 0f, -0.02f), Quaternion.Euler(0f, 0f, 0f));
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1f);
		// drop is 0–5: food on 0 (1 in 6), otherwise a bijou (5 in 6).
		int drop = Random.Range(0, 6);
		if (drop == 0)
		{
			foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
	}

	public virtual void Despawn()
	{
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
	}

	/// <summary>
	/// Routes ice damage into ProcessHpAir by method name.
	/// </summary>
	public virtual void IceHurt(int damage)
	{
		StartCoroutine("ProcessHpAir", damage);
	}

	/// <summary>
	/// Starts or restarts the fire status for dur seconds, cancelling any electric status and
	/// resetting the shared timer.
	/// </summary>
	public virtual void Burn(float dur)
	{
		electricRender.enabled = false;
		burn02 = false;
		burnTime = 0f;
		burnDur = dur;
		burn = true;
	}

	public virtual void Burn02(float dur)
	{
		if (!electricRender.enabled)
		{
			electricRender.enabled = true;
			burn = false;
			burnTime = 0f;
			burnDur = dur;
			burn02 = true;
		}
	}

	/// <summary>
	/// Picks a camera shake by a random roll: 0.98 and up gives Shake04, (0, 0.2) gives Shake,
	/// [0.2, 0.6) gives Shake02 through two branches, and [0.6, 0.98) gives Shake03. A roll of
	/// exactly 0 shakes nothing.
	/// </summary>
	public virtual void Shake()
	{
		float roll = Random.value;
		if (roll >= 0.98f)
		{
			cameraCtrl.Shake04();
		}
		else if (roll > 0f && roll < 0.2f)
		{
			cameraCtrl.Shake();
		}
		else if (roll >= 0.2f && roll < 0.3f)
		{
			cameraCtrl.Shake02();
		}
		else if (roll >= 0.3f && roll < 0.6f)
		{
			cameraCtrl.Shake02();
		}
		else if (roll >= 0.6f && roll < 0.98f)
		{
			cameraCtrl.Shake03();
		}
	}

	public virtual void HpBarCtrl()
	{
		if (hp != oldHp)
		{
			// Front bar is the hp fraction, e.g. hp 30 of maxHp 120 gives 0.25.
			hpBar01.Value = (float)hp * 1f / (float)maxHp;
			oldHp = hp;
		}
		if (hpBar02.Value > hpBar01.Value && canHp02)
		{
			// The back bar eases toward a point just under the front bar at a rate of deltaTime ×
			// 5.5. The small offset lets it pass the front value, ending the lerp instead of
			// approaching forever.
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		}
		if (showBar)
		{
			// While shown, the bar grows at 8 scale units per second up to 0.873, about 0.11 s
			// from zero; when hidden it shrinks at the same rate and clamps at 0.
			if (!(hpBarTrans.localScale.y >= 0.873f))
			{
				float grownY = hpBarTrans.localScale.y + Time.deltaTime * 8f;
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = grownY;
				hpBarTrans.localScale = barScale;
			}
			if (!(hpBarTrans.localScale.y <= 0.873f))
			{
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0.873f;
				hpBarTrans.localScale = barScale;
			}
		}
		else
		{
			if (!(hpBarTrans.localScale.y <= 0f))
			{
				float shrunkY = hpBarTrans.localScale.y - Time.deltaTime * 8f;
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = shrunkY;
				hpBarTrans.localScale = barScale;
			}
			if (!(hpBarTrans.localScale.y >= 0f))
			{
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0f;
				hpBarTrans.localScale = barScale;
			}
		}
	}

	/// <summary>
	/// Restarted on every hit, so the back bar stays frozen until 0.35 s after the latest hit.
	/// </summary>
	public virtual IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}

	/// <summary>
	/// Keeps the bar visible for 2.5 s after the latest hit; HpBarCtrl then animates it closed.
	/// </summary>
	public virtual IEnumerator ShowHpBar()
	{
		showBar = true;
		yield return new WaitForSeconds(2.5f);
		showBar = false;
	}

	/// <summary>
	/// Closes the bar at once with no shrink animation and cancels any pending display timer.
	/// </summary>
	public virtual void HideHpBar()
	{
		StopCoroutine("ShowHpBar");
		showBar = false;
		Vector3 barScale = hpBarTrans.localScale;
		barScale.y = 0f;
		hpBarTrans.localScale = barScale;
	}

	public virtual void Main()
	{
	}
}
