/*
 * Drives one boss enemy in a side-on fight. Awake caches shared scene objects and hides the boss;
 * Launch reveals it and sets canMove; from then on Update steers it toward the player, turns it to
 * face them, and every few seconds picks a bomb volley or a dash. Incoming hits arrive through the
 * public ProcessHp* methods, which roll a critical, lower hp, spawn pooled damage text and
 * flashes, and restart the named reaction coroutines. hp and maxHp feed two progress bars: a front
 * one that is set at once and a rear one that trails behind. When hp reaches zero, Update starts
 * Dead once, which stops the fight and runs the explosion and victory sequence.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

/// <summary>
/// Public fields are filled in the Inspector. The hp given there is the starting health, because
/// Start copies it into maxHp.
/// </summary>
[System.Serializable]
public class AutoBossCtrl : MonoBehaviour
{
	public SkinnedMeshRenderer bossRender;
	public SkinnedMeshRenderer driverRender;
	public GameObject dirver;
	public BoneAnimation bossAnim;
	public Transform smokePos;
	public Transform shootPos;
	public Transform atkMoveCtrl;
	private CameraCtrl cameraCtrl;
	private AudioController thisAudio;
	private AudioController publicAudio;
	private ScorePanel scorePanel;
	private Transform bombPrefab;
	private Transform bombInstance;
	private Transform bombInstance02;
	private Transform bombInstance03;
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private float smokeTime;
	/// <summary>
	/// Wait before the first smoke puff. Smoke re-rolls it to between 0.1 and 0.15 seconds after
	/// each puff.
	/// </summary>
	private float smokeInterval = 0.1f;
	public Transform thisAnimTrans;
	public Transform boundryTrans;
	/// <summary>
	/// Current health. Damage is subtracted whole, so the killing blow can push it below zero, e.g.
	/// hp 3 hit for 10 becomes -7.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp written to hpBar01. It starts at 0, so the first HpBarCtrl call after Start sets the
	/// bar.
	/// </summary>
	public int oldHp;
	private Transform thisTrans;
	private bool isGround;
	private GameLogic gl;
	private Transform targetTrans;
	private bool canMove;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Lets the rear bar catch up. YieldHp clears it for 0.35 seconds after each damage text.
	/// </summary>
	private bool canHp02 = true;
	/// <summary>
	/// Critical multiplier: a 5-point hit that rolls critical deals (int)(5 * 2) = 10.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	private int dmg;
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// True while the Attack01, Attack02 or Rush animation plays. It is recomputed every Update and
	/// blocks both walking and turning.
	/// </summary>
	private bool isAttack;
	/// <summary>
	/// Kept between frames, so when Follow picks no new direction the previous one is normalized
	/// and reused.
	/// </summary>
	private Vector3 movement;
	public float moveSpeed;
	/// <summary>
	/// Idle seconds counted by ProcessAttack; an attack is chosen once the count reaches 4.
	/// </summary>
	private float atkTime;
	/// <summary>
	/// Set by ProcessAttack when a ranged choice is pending, and cleared by whichever attack
	/// coroutine starts.
	/// </summary>
	private bool atkMode;
	/// <summary>
	/// Set by ProcessAttack when the player is very close, and cleared when Dash starts.
	/// </summary>
	private bool dashMode;
	/// <summary>
	/// True only inside Dash's 0.15-second strike window; while it is set, Update calls DashAttack
	/// every frame.
	/// </summary>
	private bool dashAtk;
	public LayerMask hitMask;
	/// <summary>
	/// Reused by every sphere cast in this class, so its contents are valid only right after the
	/// cast that filled it.
	/// </summary>
	private RaycastHit[] hits;
	private RaycastHit hit;
	private float dashAtkTime;
	private Transform shootSmokePrefab;
	private Transform shootSmokeInstance;
	private AudioObject sfxLoop;
	private AudioObject sfxLoop02;
	/// <summary>
	/// Guards Update so Dead starts once, even though hp stays at or below zero on every later
	/// frame.
	/// </summary>
	private bool dead;
	
	
	/// <summary>
	/// Looks up shared objects by tag, so each tagged object must exist when this runs; otherwise
	/// GetComponent is called on a null result and throws. Both renderers stay hidden until Launch.
	/// The boundary is parked at x = 100, the same far value Dash uses during its strike, until
	/// Launch moves it beside the body.
	/// </summary>
	public void Awake ()
	{
		publicAudio = (AudioController) GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		thisTrans = (Transform) GetComponent(typeof(Transform));
		gl = (GameLogic) GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		cameraCtrl = (CameraCtrl) GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		scorePanel = (ScorePanel) GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		bossRender.enabled = false;
		driverRender.enabled = false;
		int _x = 100;
		Vector3 _v3 = boundryTrans.localPosition;
		_v3.x = _x;
		boundryTrans.localPosition = _v3;
	}
	
	/// <summary>
	/// The prefab lookups expect the pools PublicPool and GamePool to hold these names by now.
	/// maxHp is taken from the inspector hp, e.g. 300 gives maxHp 300 and a full bar.
	/// </summary>
	public void Start ()
	{
		targetTrans = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		shootSmokePrefab = PoolManager.Pools["GamePool"].prefabs["BossShootSmoke"];
		bombPrefab = PoolManager.Pools["GamePool"].prefabs["Bomb"];
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		bossAnim.Play("Shake");
		maxHp = hp;
	}
	
	/// <summary>
	/// The health bar and the death check run every frame. Until Launch sets canMove, nothing else
	/// here runs.
	/// </summary>
	public void Update ()
	{
		HpBarCtrl();
		// hp <= 0 alone would start Dead again on every frame; the dead flag limits it to one
		// start.
		if (hp <= 0 && !dead)
		{
			StartCoroutine("Dead");
			dead = true;
		}
		if (canMove)
		{
			Smoke();
			Follow();
			// Taken from animation state rather than coroutine state, so it stays true for the
			// whole clip after the coroutine has finished.
			if (bossAnim.IsPlaying("Attack01") || bossAnim.IsPlaying("Attack02") || bossAnim.IsPlaying("Rush"))
				isAttack = true;
			else
				isAttack = false;
			// Facing is locked during an attack, so a volley or a dash keeps the direction it
			// started with.
			if (!isAttack)
				Flip();
			if (dashAtk)
				DashAttack();
			ProcessAttack();
		}
	}
	
	/// <summary>
	/// Timer-driven exhaust puffs. Once smokeTime passes smokeInterval, a puff spawns at smokePos,
	/// tilted 35 degrees on x, scaled to 50–80% of its current x scale, and mirrored on x half of
	/// the time.
	/// </summary>
	public void Smoke ()
	{
		smokeTime += Time.deltaTime;
		if (smokeTime >= smokeInterval)
		{
			if (smokeInstance == null)
			{
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab,smokePos.position,Quaternion.Euler(35,0,0));
				float smokeX = smokeInstance.localScale.x;
				float scaleX = smokeX * UnityEngine.Random.Range(0.5f,0.8f);
				smokeInstance.localScale = new Vector3(scaleX,scaleX,scaleX);
				int ranDir = UnityEngine.Random.Range(0,2);
				if (ranDir == 0)
				{
					
					Vector3 _v3 = smokeInstance.localScale;
					_v3.x = -smokeInstance.localScale.x;
					smokeInstance.localScale = _v3;
				}
				// Cleared right after setup, so the null check above passes on every interval and
				// successive puffs overlap.
				smokeInstance = null;
			}
			smokeInterval = UnityEngine.Random.Range(0.1f,0.15f);
			smokeTime = 0;
		}
	}
	
	/// <summary>
	/// The front bar is set to hp/maxHp only when hp changes, e.g. hp 60 of 100 gives 0.6. The rear
	/// bar eases toward 0.003 below the front value at a rate of deltaTime * 5.5 while it is higher
	/// and canHp02 holds. Aiming just under the target lets it cross the front value and then stop.
	/// </summary>
	public void HpBarCtrl ()
	{
		if (hp != oldHp)
		{
			hpBar01.Value = hp*1.0f/(maxHp*1.0f);
			oldHp = hp;
		}
		if (hpBar02.Value > hpBar01.Value && canHp02)
			hpBar02.Value = Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime * 5.5f);
	}
	
	/// <summary>
	/// Holds the rear bar still for 0.35 seconds. Both damage text methods stop and restart this
	/// coroutine on every hit, so a rapid combo keeps the rear bar frozen until the hits pause.
	/// </summary>
	public IEnumerator YieldHp ()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	
	/// <summary>
	/// Each hit restarts gl's HitIncrease with 1 and rolls a critical against gl.criRate;
	/// Random.value lies in [0,1], so a criRate of 0.2 crits about one hit in five. dmg is
	/// subtracted only while hp is positive. The reaction coroutines receive the raw damage, not
	/// the critical amount.
	/// </summary>
	public void ProcessHp (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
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
		// While alive, isGround chooses between the ground reaction and the fall reaction. The
		// fall path first stops every fall-related coroutine so that only the new one runs.
		if (hp > 0)
		{
			if (isGround)
			{
				StopCoroutine("ApplyDamage");
				StartCoroutine("ApplyDamage",damage);
			}
			if (!isGround)
			{
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
				StartCoroutine("ApplyDamageFall",damage);
			}
		}
		// On the killing blow, the same coroutines are stopped and the dead-fall reaction is
		// started. Update then starts Dead the next time it runs.
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead",damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// Same critical roll and subtraction as ProcessHp, but it goes straight to the fall reactions
	/// without checking isGround.
	/// </summary>
	public void ProcessHpAir (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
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
			StartCoroutine("ApplyDamageFall",damage);
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead",damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// Same flow as ProcessHpAir, under another message name.
	/// </summary>
	public void ProcessHpFall (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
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
			StartCoroutine("ApplyDamageFall",damage);
		}
		if (hp <= 0)
		{
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead",damage);
		}
		SoundFX();
	}
	
	/// <summary>
	/// No critical roll and no hit sounds: the damage is shown and subtracted as given. Only a
	/// killing blow starts a reaction, and it also stops AllowAtk first.
	/// </summary>
	public void ProcessHpAdd (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		DamageText(damage);
		if (hp > 0)
			hp -= damage;
		if (hp <= 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead",damage);
		}
	}
	
	/// <summary>
	/// Same flow as ProcessHpAdd; it is reached through IceHurt.
	/// </summary>
	public void ProcessHpFreeze (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		DamageText(damage);
		if (hp > 0)
			hp -= damage;
		if (hp <= 0)
		{
			StopCoroutine("AllowAtk");
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallThrow");
			StopCoroutine("ApplyDamageFallThrowHit");
			StopCoroutine("ApplyDamageFallDead");
			StopCoroutine("ApplyDamageFallDeadThrow");
			StopCoroutine("ApplyDamageFallDeadThrowHit");
			StopCoroutine("FallThrow");
			StopCoroutine("FallThrowDead");
			StartCoroutine("ApplyDamageFallDead",damage);
		}
	}
	
	/// <summary>
	/// Only shows the damage and lowers hp. No reaction coroutine starts even on a killing blow, so
	/// death here is handled by Update's Dead start alone.
	/// </summary>
	public void ProcessHpElectric (int damage)
	{
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease",1);
		DamageText(damage);
		if (hp > 0)
			hp -= damage;
	}
	
	/// <summary>
	/// Message entry point that forwards to ProcessHpElectric.
	/// </summary>
	public void Electric (int damage)
	{
		ProcessHpElectric(damage);
	}
	
	/// <summary>
	/// Message entry point that forwards to ProcessHpFreeze.
	/// </summary>
	public void IceHurt (int damage)
	{
		ProcessHpFreeze(damage);
	}
	
	public void ApplyDamage (float damage)
	{
	}
	
	public void ApplyDamageFall (float damage)
	{
	}
	
	public void ApplyDamageFallDead (float damage)
	{
	}
	
	/// <summary>
	/// The number spawns 0.2 above the body and slightly nearer the camera. The offset is rotated
	/// by thisAnimTrans, so the number follows the sprite's rotation, and it despawns after 0.7
	/// seconds. The body and the driver both receive CoolFlash. Two hit flashes spawn 0.1 above the
	/// body and despawn after 0.4166667 and 0.16 seconds.
	/// </summary>
	public void DamageText (int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab,thisTrans.position + (thisAnimTrans.rotation * new Vector3(0,0.2f,-0.01f)),thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			thisAnimTrans.gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
			dirver.gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh) damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance,0.7f);
		}
		// Restarting YieldHp here freezes the rear bar for every hit that is routed through the
		// ProcessHp variants.
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,thisTrans.position + new Vector3(0,0.1f,0),Quaternion.Euler(0,0,0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,thisTrans.position + new Vector3(0,0.1f,0),Quaternion.Euler(0,0,0));
		if (flashInstance != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		if (flashInstanceNew != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// Same as DamageText, except that the number is sent Cri and stays for 2.2 seconds.
	/// </summary>
	public void DamageTextCri (int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab,thisTrans.position + (thisAnimTrans.rotation * new Vector3(0,0.2f,-0.01f)),thisAnimTrans.rotation);
		if (damageInstance != null)
		{
			damageInstance.gameObject.SendMessage("Cri",SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
			dirver.gameObject.SendMessage("CoolFlash",SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh) damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance,2.2f);
			damageInstance = null;
		}
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,thisTrans.position + new Vector3(0,0.1f,0),Quaternion.Euler(0,0,0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,thisTrans.position + new Vector3(0,0.1f,0),Quaternion.Euler(0,0,0));
		if (flashInstance != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.4166667f);
		if (flashInstanceNew != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		flashInstance = null;
		flashInstanceNew = null;
	}
	
	/// <summary>
	/// Every call plays three hit sounds. HitGround is added only when Random.value exceeds 0.5, so
	/// on about half of the calls.
	/// </summary>
	public void SoundFX ()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		AudioController.Play("HitShield");
		float ran = UnityEngine.Random.value;
		if (ran > 0.5f)
			AudioController.Play("HitGround");
	}
	
	/// <summary>
	/// Walks only when the x gap to the player lies outside the band from 0.25 to 0.35. The Rush
	/// push below is applied even while isAttack blocks walking.
	/// </summary>
	public void Follow ()
	{
		// Outside the band, the direction aims at a point 0.34 beside the player on the boss's
		// side. With the boss at 1.0 and the player at 0.5: -0.5 + 0.34 = -0.16, so the boss moves
		// left. With the boss at 0.65: the gap is 0.15, which gives -0.15 + 0.34 = 0.19, so it
		// backs off to the right.
		if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.35f || Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.25f)
		{
			if (thisTrans.position.x > targetTrans.position.x + 0.1f)
				movement = thisTrans.TransformDirection((targetTrans.position.x - thisTrans.position.x) + 0.34f,0,0); //移動距離
			else if (thisTrans.position.x < targetTrans.position.x - 0.1f)
				movement = thisTrans.TransformDirection((targetTrans.position.x - thisTrans.position.x) - 0.34f,0,0);
		}
		else
		{
			// Inside the band, horizontal motion stops.
			if (movement.x != 0)
				movement.x = 0;
		}
		// Normalizing makes the speed depend only on moveSpeed, not on distance; a zero vector
		// stays zero.
		movement.Normalize();
		movement.x = movement.x * moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
			thisTrans.Translate(movement);
		
		// During Rush, the boss is pushed each frame by a tenth of atkMoveCtrl's x scale. A
		// positive facing scale gives a negative step. This step is fixed per frame and is not
		// scaled by deltaTime.
		if (bossAnim.IsPlaying("Rush"))
		{
			if (thisAnimTrans.localScale.x > 0)
				movement.x = -atkMoveCtrl.localScale.x * 0.1f;
			else
				movement.x = atkMoveCtrl.localScale.x * 0.1f;
			thisTrans.Translate(movement);
		}
	}
	
	/// <summary>
	/// Turns toward the player, with a 0.1 dead zone, and writes only when the sign disagrees.
	/// Player to the right: negative scale, boundary at +0.04561678. Player to the left: positive
	/// scale, boundary at -0.04561678. Dash's restore uses the same pairing.
	/// </summary>
	public void Flip ()
	{
		if (thisTrans.position.x < targetTrans.position.x - 0.1f)
		{	if (thisAnimTrans.localScale.x > 0)
			{
				Vector3 _v3 = thisAnimTrans.localScale;
				_v3.x = -0.0009538573f;
				thisAnimTrans.localScale = _v3;
				Vector3 _v32 = boundryTrans.localPosition;
				_v32.x = 0.04561678f;
				boundryTrans.localPosition = _v32;
			}
		}
		else if (thisTrans.position.x > targetTrans.position.x + 0.1f)
		{
			if (thisAnimTrans.localScale.x < 0)
			{
				Vector3 _v33 = thisAnimTrans.localScale;
				_v33.x = 0.0009538573f;
				thisAnimTrans.localScale = _v33;
				Vector3 _v34 = boundryTrans.localPosition;
				_v34.x = -0.04561678f;
				boundryTrans.localPosition = _v34;
			}
		}
	}
	
	/// <summary>
	/// Idle time grows only while no attack is playing and no mode is pending. After 4 seconds the
	/// x gap picks the mode: under 0.25 sets dashMode, and any other gap sets atkMode. A gap of
	/// exactly 0.25 or 0.45 matches none of the tests, so the timer stays above 4 and is checked
	/// again next frame.
	/// </summary>
	public void ProcessAttack ()
	{
		if (!isAttack && !atkMode && !dashMode)
			atkTime += Time.deltaTime;
		if (atkTime >= 4)
		{
			if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.45f && Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.25f)
			{
				atkMode = true;
				atkTime = 0;
			}
			if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.25f)
			{
				dashMode = true;
				atkTime = 0;
			}
			if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) > 0.45f)
			{
				atkMode = true;
				atkTime = 0;
			}
		}
		// atkMode acts only within 0.45. Farther away, the flag stays set and the timer stays
		// paused while Follow walks the boss in. Random.Range(1,3) yields 1 or 2: 1 starts
		// Attack02 and 2 starts Dash, an even split.
		if (atkMode)
		{
			if (Mathf.Abs(thisTrans.position.x - targetTrans.position.x) < 0.45f)
			{
				int ran = UnityEngine.Random.Range(1,3);
				if (ran == 1)
				{
					StopCoroutine("Attack01");
					StopCoroutine("Attack02");
					StopCoroutine("Dash");
					StartCoroutine("Attack02");
				}
				else
				{
					StopCoroutine("Attack01");
					StopCoroutine("Attack02");
					StopCoroutine("Dash");
					StartCoroutine("Dash");
				}
			}
		}
		// The started coroutine clears both flags before its first yield, inside this same call,
		// so the attack is not restarted on the next frame.
		if (dashMode)
		{
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Dash");
			StartCoroutine("Dash");
		}
	}
	
	/// <summary>
	/// Plays Rush and waits 0.68 seconds for the wind-up. It then opens the strike window for 0.15
	/// seconds with the boundary parked at x = 100. Dead clears dashAtk itself, because stopping
	/// this coroutine mid-window would leave it set.
	/// </summary>
	public IEnumerator Dash ()
	{
		atkMode = false;
		dashMode = false;
		bossAnim.Stop("Attack01");
		bossAnim.Stop("Attack02");
		bossAnim.Stop("Rush");
		bossAnim.Play("Rush");
		AudioController.Play("AutoBossRush");
		yield return new WaitForSeconds(0.68f);
		dashAtk = true;
		int _x = 100;
		Vector3 _v3 = boundryTrans.localPosition;
		_v3.x = _x;
		boundryTrans.localPosition = _v3;
		yield return new WaitForSeconds(0.15f);
		dashAtk = false;
		// Puts the hit boundary back beside the body on its current facing side.
		_v3 = boundryTrans.localPosition;
		_v3.x = thisAnimTrans.localScale.x < 0 ? 0.04561678f : -0.04561678f;
		boundryTrans.localPosition = _v3;
	}
	
	/// <summary>
	/// Casts once per 0.03 seconds of accumulated time, so the 0.15-second window gives about five
	/// casts, and a target still in reach is hit each time. When the scale is negative (facing
	/// right), a 0.4-radius sphere starts 0.2 left of the body and sweeps 0.32 toward +x and
	/// slightly up. Layer 10 gets ProcessHpOnceL; layer 24 gets FlipL, then ProcessHpFall; layer 9
	/// gets FlipL, then ProcessHpThrowHit. Other layers are ignored. Damage is Random.Range(4,6),
	/// so 4 or 5.
	/// </summary>
	public void DashAttack ()
	{
		dashAtkTime += Time.deltaTime;
		if (dashAtkTime >= 0.03f)
		{
			int i;
			if (thisAnimTrans.localScale.x < 0)
			{
				hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.2f,0,0),0.4f,new Vector3(1,0.3f,0),0.32f,hitMask.value);
				for (i=0; i<hits.Length; i++)
				{
					hit = hits[i];
					if (hit.collider.gameObject.layer == 10)
						hit.collider.SendMessage("ProcessHpOnceL",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					else if (hit.collider.gameObject.layer == 24)
					{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHpFall",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.gameObject.layer == 9)
					{
						hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHpThrowHit",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			else
			{
				hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.2f,0,0),0.4f,new Vector3(-1,0.3f,0),0.32f,hitMask.value);
				for (i=0; i<hits.Length; i++)
				{
					hit = hits[i];
					if (hit.collider.gameObject.layer == 10)
						hit.collider.SendMessage("ProcessHpOnceR",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					else if (hit.collider.gameObject.layer == 24)
					{
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHp",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.gameObject.layer == 9)
					{
						hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
						hit.collider.SendMessage("ProcessHpThrowHit",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			dashAtkTime = 0;
		}
	}
	
	/// <summary>
	/// Uses the same layer dispatch as DashAttack, but casts once, 0.9 seconds after the animation
	/// starts, with a shorter 0.25 sweep. Every hit also receives StageAtk 1.
	/// </summary>
	public IEnumerator Attack01 ()
	{
		atkMode = false;
		dashMode = false;
		bossAnim.Stop("Attack01");
		bossAnim.Stop("Attack02");
		bossAnim.Stop("Rush");
		bossAnim.Play("Attack01");
		yield return new WaitForSeconds(0.9f);
		int i;
		if (thisAnimTrans.localScale.x < 0)
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.2f,0,0),0.4f,new Vector3(1,0.3f,0),0.25f,hitMask.value);
			for (i=0; i<hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpOnceL",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHpFall",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 9)
				{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHpThrowHit",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.2f,0,0),0.4f,new Vector3(-1,0.3f,0),0.25f,hitMask.value);
			for (i=0; i<hits.Length; i++)
			{
				hit = hits[i];
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpOnceR",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.layer == 9)
				{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHpThrowHit",UnityEngine.Random.Range(4,6),SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// After a 0.76-second wind-up, it shakes the camera, spawns muzzle smoke at shootPos and fires
	/// three bombs. Their travel value is the x gap times 0.9, 0.6 and 0.3, and they get fall
	/// counts 0, 1 and 2. For example, a gap of 0.5 gives 0.45, 0.3 and 0.15.
	/// </summary>
	public IEnumerator Attack02 ()
	{
		atkMode = false;
		dashMode = false;
		bossAnim.Stop("Attack01");
		bossAnim.Stop("Attack02");
		bossAnim.Stop("Rush");
		bossAnim.Play("Attack02");
		AudioController.Play("AutoBossFireR");
		yield return new WaitForSeconds(0.76f);
		AudioController.Play("AutoBossFire");
		cameraCtrl.Shake02();
		shootSmokeInstance = PoolManager.Pools["GamePool"].Spawn(shootSmokePrefab,shootPos.position,Quaternion.Euler(35,0,0));
		float speed = Mathf.Abs(thisTrans.position.x - targetTrans.position.x);
		// A negative scale means facing right (see Flip), so the bombs get MoveRightTarget and the
		// smoke gets a positive x scale.
		if (thisAnimTrans.localScale.x < 0)
		{
			float shootX = 0.0009820091f;
			Vector3 _v3 = shootSmokeInstance.localScale;
			_v3.x = shootX;
			shootSmokeInstance.localScale = _v3;
			bombInstance = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance.gameObject.SendMessage("MoveRightTarget",speed * 0.9f,SendMessageOptions.DontRequireReceiver);
			bombInstance.gameObject.SendMessage("SetExpFallCount",0,SendMessageOptions.DontRequireReceiver);
			bombInstance.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
			bombInstance02 = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance02.gameObject.SendMessage("MoveRightTarget",speed * 0.6f,SendMessageOptions.DontRequireReceiver);
			bombInstance02.gameObject.SendMessage("SetExpFallCount",1,SendMessageOptions.DontRequireReceiver);
			bombInstance02.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
			bombInstance03 = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance03.gameObject.SendMessage("MoveRightTarget",speed * 0.3f,SendMessageOptions.DontRequireReceiver);
			bombInstance03.gameObject.SendMessage("SetExpFallCount",2,SendMessageOptions.DontRequireReceiver);
			bombInstance03.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			float shootX2 = -0.0009820091f;
			Vector3 _v32 = shootSmokeInstance.localScale;
			_v32.x = shootX2;
			shootSmokeInstance.localScale = _v32;
			bombInstance = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance.gameObject.SendMessage("MoveLeftTarget",speed * 0.9f,SendMessageOptions.DontRequireReceiver);
			bombInstance.gameObject.SendMessage("SetExpFallCount",0,SendMessageOptions.DontRequireReceiver);
			bombInstance.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
			bombInstance02 = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance02.gameObject.SendMessage("MoveLeftTarget",speed * 0.6f,SendMessageOptions.DontRequireReceiver);
			bombInstance02.gameObject.SendMessage("SetExpFallCount",1,SendMessageOptions.DontRequireReceiver);
			bombInstance02.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
			bombInstance03 = PoolManager.Pools["GamePool"].Spawn(bombPrefab,shootPos.position,Quaternion.Euler(0,0,0));
			bombInstance03.gameObject.SendMessage("MoveLeftTarget",speed * 0.3f,SendMessageOptions.DontRequireReceiver);
			bombInstance03.gameObject.SendMessage("SetExpFallCount",2,SendMessageOptions.DontRequireReceiver);
			bombInstance03.gameObject.SendMessage("SetYieldTime",0.01f,SendMessageOptions.DontRequireReceiver);
		}
		// The muzzle smoke despawns 1.36 seconds after the shot.
		PoolManager.Pools["GamePool"].Despawn(shootSmokeInstance,1.36f);
	}
	
	/// <summary>
	/// Starts the fight: it shows both renderers, puts the boss on layer 9, and sets canMove so
	/// Update runs movement and attacks. It places the boundary on the side Flip pairs with a
	/// positive scale. The loop sounds are kept in fields so Dead can stop them, and the laugh
	/// plays 1.5 seconds later.
	/// </summary>
	public IEnumerator Launch ()
	{
		bossRender.enabled = true;
		driverRender.enabled = true;
		gameObject.layer = 9;
		canMove = true;
		float _x = -0.04561678f;
		Vector3 _v3 = boundryTrans.localPosition;
		_v3.x = _x;
		boundryTrans.localPosition = _v3;
		sfxLoop = AudioController.Play("AutoBossLoop");
		sfxLoop02 = AudioController.Play("AutoBossDriver");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("EnemyLaugh");
	}
	
	/// <summary>
	/// Shuts the fight down first. It stops the loop sounds, sets bossIndex to 3 and calls
	/// TotleScore, and messages gl to save and wind down. It moves the player and the boss to layer
	/// 14, clears canMove, and stops the attack coroutines and dashAtk so that no sweep or new
	/// attack fires during the sequence. PlayerFlip and BossTrophy then run alongside the explosion
	/// bursts.
	/// </summary>
	public IEnumerator Dead ()
	{
		if (sfxLoop != null)
			sfxLoop.Stop();
		if (sfxLoop02 != null)
			sfxLoop02.Stop();
		AudioController.Play("KO");
		AudioController.Play("EnemyDead");
		AudioController.Play("AutoBossExp");
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();
		gl.SendMessage("SaveStageProgress",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("Wave02False",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("ClearEnemy",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("UIOut",SendMessageOptions.DontRequireReceiver);
		gl.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
		targetTrans.gameObject.layer = 14;
		canMove = false;
		gameObject.layer = 14;
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Dash");
		dashAtk = false;
		bossAnim.Stop();
		((BoneAnimation) driverRender.GetComponent(typeof(BoneAnimation))).Stop();
		StartCoroutine(PlayerFlip());
		gl.SendMessage("KOBG",SendMessageOptions.DontRequireReceiver);
		StartCoroutine(BossTrophy());
		BombExp();
		// Each burst restarts the Dead clip from its start with Stop and then Play. Bursts come
		// 0.3 seconds apart at first, then 0.2 seconds apart, with ScreenFlash04 every few bursts.
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.3f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.3f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.3f);
		gl.ScreenFlash04();
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		bossAnim.Stop("Dead");
		bossAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		// Final blast: DeadFlash, the driver is hidden, the boundary moves to world (100,100,100),
		// and Broke replaces Dead.
		gl.DeadFlash();
		BombExp();
		AudioController.Play("BossFinalExp");
		AudioController.Play("EnemyDead");
		gameObject.layer = 14;
		driverRender.enabled = false;
		boundryTrans.position = new Vector3(100,100,100);
		bossAnim.Stop("Dead");
		bossAnim.Play("Broke");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		AudioController.Play("AutoBossCrash");
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		// Tail of the sequence: the boss bar leaves; after 1 second the camera target is restored;
		// after 1 more second the player gets Victory; 1.5 seconds later the score panel starts.
		gl.SendMessage("BossBarOut",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.0f);
		gl.SendMessage("RecoverCameraTarget",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.0f);
		targetTrans.SendMessage("Victory",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.5f);
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// Runs 1.5 seconds after death, and only if gl.usedProps is false. It reads the ES2 key
	/// AutoBossTrophy, treating a missing key as 0. Unless the stored value is already 1, it saves
	/// 1 and shows hint 33, so the hint appears only on the first qualifying win.
	/// </summary>
	public IEnumerator BossTrophy ()
	{
		yield return new WaitForSeconds(1.5f);
		if (!gl.usedProps)
		{
			int trophyObtained;
			if (ES2.Exists("AutoBossTrophy"))
				trophyObtained = ES2.Load<int>("AutoBossTrophy");
			else
				trophyObtained = 0;
			if (trophyObtained != 1)
			{
				ES2.Save<int>(1,"AutoBossTrophy");
				gl.ShowTrophyHint(33);
			}
		}
	}
	
	/// <summary>
	/// After 2 seconds the player is told to face the boss: ScaleR when the boss has the larger x,
	/// otherwise ScaleL, including when the two x values are equal.
	/// </summary>
	public IEnumerator PlayerFlip ()
	{
		yield return new WaitForSeconds(2.0f);
		if (thisTrans.position.x > targetTrans.position.x)
			targetTrans.gameObject.SendMessage("ScaleR",SendMessageOptions.DontRequireReceiver);
		else
			targetTrans.gameObject.SendMessage("ScaleL",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Places one blast at a random point within ±0.2 in x and -0.2 to +0.1 in y of the body. The
	/// explosion sits 0.015 lower and 0.09 further along z; the glow sits 0.14 higher and 0.05
	/// nearer along -z and is tinted through FireColor.
	/// </summary>
	public void BombExp ()
	{
		float expX = thisTrans.position.x + UnityEngine.Random.Range(-0.2f,0.2f);
		float expY = thisTrans.position.y + UnityEngine.Random.Range(-0.2f,0.1f);
		float expZ = thisTrans.position.z;
		AudioController.Play("BombExp");
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab,new Vector3(expX,expY-0.015f,expZ+0.09f),Quaternion.Euler(0,0,0));
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,new Vector3(expX,expY+0.14f,expZ-0.05f),Quaternion.Euler(35,0,0));
		if (magicGlowInstance != null)
			magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
		int ranScale = UnityEngine.Random.Range(0,2);
		// The x scale is set to exactly 1 or -1, so the mirror replaces any prefab x scale instead
		// of flipping it. Each blast despawns after 1.111111 seconds and shakes the camera once.
		if (ranScale == 0)
		{
			
			Vector3 _v3 = bombExpInstance.localScale;
			_v3.x = 1;
			bombExpInstance.localScale = _v3;
		}
		else
		{
			
			Vector3 _v32 = bombExpInstance.localScale;
			_v32.x = -1;
			bombExpInstance.localScale = _v32;
		}
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		cameraCtrl.Shake04();
	}
}
