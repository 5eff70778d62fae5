/*
 * Drives one tentacle of a sea-monster boss. It scales its health from saved player stats, waits
 * for the player to stand inside a box around targetPos, then randomly slams or grabs, using
 * coroutines timed against its animations. A landed grab leads into Throw, which sets the shared
 * catching flag so LateUpdate pins the player to catchingPos until the throw ends. The ProcessHp
 * family of message handlers takes damage, forwards each hit to bossHeadCtrl and spawns pooled
 * effects. Dead stops the AI, releases any held player and keeps spilling blood from Update.
 */
using System;

[Serializable]
public class SeaMonsterJointCtrl : UnityEngine.MonoBehaviour
{
	public UnityEngine.SkinnedMeshRenderer tipRender;

	public UnityEngine.Animation tipAnim;

	public UnityEngine.Transform bloodPos;

	private UnityEngine.Transform thisTrans;

	public UnityEngine.Animation thisAnim;

	private UnityEngine.Transform playerTrans;

	private bool isAttack;

	private GameLogic gl;

	private CameraCtrl cameraCtrl;

	public ModifyColor modifyColorBase;

	public ModifyColor modifyColorTip;

	public UnityEngine.Renderer renderTip;

	public UnityEngine.Texture[] tex;

	/// <summary>
	/// Centre of the strike sphere, of the AI trigger box and of the spots where the player is
	/// dropped and smoke appears.
	/// </summary>
	public UnityEngine.Transform targetPos;

	/// <summary>
	/// Radius of the OverlapSphere in AttackCast and CatchCast.
	/// </summary>
	public float atkRange;

	public UnityEngine.LayerMask mask;

	public UnityEngine.Transform catchingPos;

	public UnityEngine.Transform tentCatchTrans;

	/// <summary>
	/// True while Throw holds the player. LateUpdate pins the player, and every ProcessHp handler
	/// ignores damage while it is set.
	/// </summary>
	private bool catching;

	/// <summary>
	/// Health before scaling. Awake multiplies it by hpRate once, and hits then subtract from it.
	/// </summary>
	public int hp;

	public SeaMonsterHeadCtrl bossHeadCtrl;

	private bool ai;

	private UnityEngine.Transform tentTargetPrefab;

	private UnityEngine.Transform tentTargetInstance;

	private UnityEngine.Transform smashSmokePrefab;

	private UnityEngine.Transform smashSmokeInstance;

	private AudioController publicAudio;

	private AudioController thisAudio;

	/// <summary>
	/// Values 1 and 2 pick the left-side player messages and mirroring; every other value picks the
	/// right side.
	/// </summary>
	public int tentIndex;

	private int atkPoint;

	private int magicPoint;

	private float hpRate;

	private float atkTime;

	private float atkTimeInterval;

	/// <summary>
	/// Scratch results shared by AttackCast and CatchCast, overwritten on each cast.
	/// </summary>
	private UnityEngine.Collider[] hits;

	private UnityEngine.Collider hit;

	private UnityEngine.Transform bloodPrefab;

	private UnityEngine.Transform bloodInstance;

	private UnityEngine.Transform bloodInstance02;

	private UnityEngine.Transform bloodInstance03;

	private UnityEngine.Transform bloodInstance04;

	private UnityEngine.Transform bloodInstance05;

	private UnityEngine.Transform bloodInstance06;

	private bool dead;

	private float deadBloodTime;

	private UnityEngine.Transform damagePrefab;

	private UnityEngine.Transform damageInstance;

	private UnityEngine.Transform flashPrefab;

	private UnityEngine.Transform flashInstance;

	private UnityEngine.Transform flashPrefabNew;

	private UnityEngine.Transform flashInstanceNew;

	private tk2dTextMesh textMesh;

	public SeaMonsterJointCtrl()
	{
		// A LayerMask of -1 has every bit set, so by default the overlap casts test all layers.
		mask = -1;
		hp = 1200;
		hpRate = 1f;
		atkTimeInterval = 3;
	}

	public virtual void Awake()
	{
		publicAudio = (AudioController)UnityEngine.GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		cameraCtrl = (CameraCtrl)UnityEngine.GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = (GameLogic)UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		if (ES2.Exists("AtkPoint"))
		{
			atkPoint = ES2.Load<int>("AtkPoint");
		}
		else
		{
			atkPoint = 0;
		}
		if (ES2.Exists("MagicPoint"))
		{
			magicPoint = ES2.Load<int>("MagicPoint");
		}
		else
		{
			magicPoint = 0;
		}
		// Each five-point tier of saved attack points adds 0.1 to the health multiplier, up to 1.5
		// for 30 to 35. Values below 10, or above 35, leave the constructor's 1.0.
		if (atkPoint < 10)
		{
			hpRate = 1f;
		}
		else if (atkPoint >= 10 && atkPoint < 15)
		{
			hpRate = 1.1f;
		}
		else if (atkPoint >= 15 && atkPoint < 20)
		{
			hpRate = 1.2f;
		}
		else if (atkPoint >= 20 && atkPoint < 25)
		{
			hpRate = 1.3f;
		}
		else if (atkPoint >= 25 && atkPoint < 30)
		{
			hpRate = 1.4f;
		}
		else if (atkPoint >= 30 && atkPoint <= 35)
		{
			hpRate = 1.5f;
		}
		// Magic points use the same tiers but can only raise hpRate, so the higher of the two
		// tiers wins. Example: atkPoint 12 gives 1.1 and magicPoint 31 lifts it to 1.5.
		if (magicPoint >= 10 && magicPoint < 15)
		{
			if (!(hpRate >= 1.1f))
			{
				hpRate = 1.1f;
			}
		}
		else if (magicPoint >= 15 && magicPoint < 20)
		{
			if (!(hpRate >= 1.2f))
			{
				hpRate = 1.2f;
			}
		}
		else if (magicPoint >= 20 && magicPoint < 25)
		{
			if (!(hpRate >= 1.3f))
			{
				hpRate = 1.3f;
			}
		}
		else if (magicPoint >= 25 && magicPoint < 30)
		{
			if (!(hpRate >= 1.4f))
			{
				hpRate = 1.4f;
			}
		}
		else if (magicPoint >= 30 && magicPoint <= 35 && !(hpRate >= 1.5f))
		{
			hpRate = 1.5f;
		}
		// With the example rate of 1.5, 1200 becomes 1800, and the head is given four times that,
		// 7200, as its total.
		hp = (int)(hp * hpRate);
		bossHeadCtrl.hpSet = hp * 4;
	}

	public virtual void Start()
	{
		playerTrans = (UnityEngine.Transform)UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform));
		// The severed-tip fall clip plays at 70% speed when Dead triggers it.
		tipAnim["TentFall"].speed = 0.7f;
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BloodAnim"];
		tentTargetPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["TentTarget"];
		smashSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		// The loose tip stays hidden until Dead shows it.
		tipRender.enabled = false;
		// Putting Hurt on a high layer with additive blending overlays the flinch on whatever clip
		// is running, so a hit does not cancel an attack animation.
		thisAnim["Hurt"].layer = 5;
		thisAnim["Hurt"].blendMode = UnityEngine.AnimationBlendMode.Additive;
	}

	public virtual void Update()
	{
		// Refresh isAttack from the current animation first, so Ai never starts a new strike while
		// Attack, Catch or Throw is still playing.
		IsAttack();
		if (ai && !isAttack && hp > 0)
		{
			Ai();
		}
		if (dead)
		{
			DeadBlood();
		}
	}

	public virtual void LateUpdate()
	{
		// Runs after animation each frame, so the held player and the grab mesh follow the
		// animated catchingPos instead of their own movement.
		if (catching)
		{
			playerTrans.position = catchingPos.position;
			tentCatchTrans.position = playerTrans.position + new UnityEngine.Vector3(0f, 0.055f, -0.021f);
		}
	}

	public virtual void IsAttack()
	{
		// isAttack simply mirrors whether any of the three attack clips is playing.
		if (thisAnim.IsPlaying("Attack") || thisAnim.IsPlaying("Catch") || thisAnim.IsPlaying("Throw"))
		{
			if (!isAttack)
			{
				isAttack = true;
			}
		}
		else if (isAttack)
		{
			isAttack = false;
		}
	}

	public virtual void Ai()
	{
		// The player counts as in reach only inside a box of ±0.28 on x and ±0.165 on z around
		// targetPos. The timer advances only while the player is inside it, so time spent outside
		// does not count toward the next strike.
		if (!(UnityEngine.Mathf.Abs(targetPos.position.x - playerTrans.position.x) > 0.28f) && !(UnityEngine.Mathf.Abs(targetPos.position.z - playerTrans.position.z) > 0.165f))
		{
			atkTime += UnityEngine.Time.deltaTime;
			if (!(atkTime < atkTimeInterval))
			{
				float value = UnityEngine.Random.value;
				// 40% slam, 60% grab.
				if (value < 0.4f)
				{
					StartCoroutine("Attack");
				}
				else
				{
					StartCoroutine("Catch");
				}
				atkTime = 0;
				// The new 2.5 to 5 second wait is always longer than the longest 1.5 second
				// wind-up, so the Attack clip has begun, and isAttack is set, before the timer can
				// fire again.
				atkTimeInterval = UnityEngine.Random.Range(2.5f, 5);
			}
		}
	}

	public virtual void AiTrue()
	{
		ai = true;
	}

	public virtual System.Collections.IEnumerator AttackRSfx()
	{
		// Plays the same cue twice, 1.5 seconds apart.
		AudioController.Play("BossAttackR");
		yield return new UnityEngine.WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
	}

	public virtual System.Collections.IEnumerator Attack()
	{
		// Spawns a pooled marker at the strike spot as a warning during the random 0.5 to 1.5
		// second wind-up.
		tentTargetInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(tentTargetPrefab, targetPos.position, UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		tentTargetInstance.localScale = new UnityEngine.Vector3(0.2452132f, 0.153378f, 0.2452132f);
		StartCoroutine(AttackRSfx());
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
		thisAnim.CrossFade("Attack", 0.6f);
		AudioController.Play("BossAttack");
		// 0.64 seconds after the cross-fade starts, the damage cast runs and the marker is
		// removed. The clip then gets 0.38 seconds before Idle.
		yield return new UnityEngine.WaitForSeconds(0.64f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(tentTargetInstance);
		tentTargetInstance = null;
		AttackCast();
		yield return new UnityEngine.WaitForSeconds(0.38f);
		thisAnim.Play("Idle");
	}

	public virtual void AttackCast()
	{
		// Damage depends on the player's position, not on which collider was hit. Every collider
		// found inside the sphere is sent 20 damage only while the player is inside the reach box.
		hits = UnityEngine.Physics.OverlapSphere(targetPos.position, atkRange, mask.value);
		for (int i = 0; i < UnityScript.Lang.Extensions.get_length(hits); i++)
		{
			hit = hits[i];
			if (!(UnityEngine.Mathf.Abs(targetPos.position.x - playerTrans.position.x) > 0.28f) && !(UnityEngine.Mathf.Abs(targetPos.position.z - playerTrans.position.z) > 0.165f))
			{
				if (tentIndex == 1 || tentIndex == 2)
				{
					((UnityEngine.Component)hit.GetComponent<UnityEngine.Collider>()).SendMessage("ProcessHpCutterL", 20, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					((UnityEngine.Component)hit.GetComponent<UnityEngine.Collider>()).SendMessage("ProcessHpCutterR", 20, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// Shake and smoke happen whether or not anything was hit.
		cameraCtrl.Shake04();
		Smoke();
	}

	/// <summary>
	/// Same timing as Attack, but the impact calls CatchCast instead of dealing damage.
	/// </summary>
	public virtual System.Collections.IEnumerator Catch()
	{
		tentTargetInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(tentTargetPrefab, targetPos.position, UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		tentTargetInstance.localScale = new UnityEngine.Vector3(0.2452132f, 0.153378f, 0.2452132f);
		StartCoroutine(AttackRSfx());
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
		thisAnim.CrossFade("Attack", 0.6f);
		AudioController.Play("BossAttack");
		yield return new UnityEngine.WaitForSeconds(0.64f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(tentTargetInstance);
		tentTargetInstance = null;
		CatchCast();
		yield return new UnityEngine.WaitForSeconds(0.38f);
		// If catching has been set by Throw in the meantime, Idle is skipped so the throw
		// animation is not overridden.
		if (!catching)
		{
			thisAnim.Play("Idle");
		}
	}

	public virtual void CatchCast()
	{
		hits = UnityEngine.Physics.OverlapSphere(targetPos.position, atkRange, mask.value);
		for (int i = 0; i < UnityScript.Lang.Extensions.get_length(hits); i++)
		{
			hit = hits[i];
			if (!(UnityEngine.Mathf.Abs(targetPos.position.x - playerTrans.position.x) > 0.28f) && !(UnityEngine.Mathf.Abs(targetPos.position.z - playerTrans.position.z) > 0.165f))
			{
				if (tentIndex == 1 || tentIndex == 2)
				{
					((UnityEngine.Component)hit.GetComponent<UnityEngine.Collider>()).SendMessage("CatchTrue02", gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					((UnityEngine.Component)hit.GetComponent<UnityEngine.Collider>()).SendMessage("CatchTrue02", gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		cameraCtrl.Shake04();
		Smoke();
	}

	public virtual System.Collections.IEnumerator Throw()
	{
		// Layer 14 and catching are both set for the length of the hold. Layer 9 is restored only
		// after the player has been released.
		gameObject.layer = 14;
		catching = true;
		cameraCtrl.DontClamp();
		cameraCtrl.DontLimitPosY();
		playerTrans.gameObject.SendMessage("CutThruTrue", UnityEngine.SendMessageOptions.DontRequireReceiver);
		Tex02();
		// Left tentacles mirror the grab mesh with x scale 0.85 and right ones with -0.85, both
		// tilted 35 degrees.
		if (tentIndex == 1 || tentIndex == 2)
		{
			playerTrans.gameObject.SendMessage("ScaleL", UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.Vector3 catchScale = tentCatchTrans.localScale;
			catchScale.x = 0.85f;
			tentCatchTrans.localScale = catchScale;
			tentCatchTrans.rotation = UnityEngine.Quaternion.Euler(35f, 0f, 0f);
		}
		else
		{
			playerTrans.gameObject.SendMessage("ScaleR", UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.Vector3 catchScale = tentCatchTrans.localScale;
			catchScale.x = -0.85f;
			tentCatchTrans.localScale = catchScale;
			tentCatchTrans.rotation = UnityEngine.Quaternion.Euler(35f, 0f, 0f);
		}
		yield return new UnityEngine.WaitForSeconds(0.38f);
		thisAnim.Play("Throw");
		StartCoroutine(AttackRSfx());
		// The player is held for 2 seconds of the Throw clip before release.
		yield return new UnityEngine.WaitForSeconds(2f);
		AudioController.Play("BossAttack");
		catching = false;
		cameraCtrl.Clamp();
		cameraCtrl.LimitPosY();
		playerTrans.gameObject.SendMessage("CutThruFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
		Tex01();
		UnityEngine.Vector3 catchPos = tentCatchTrans.position;
		// Parks the grab mesh at x = -3 once it is no longer needed.
		catchPos.x = -3;
		tentCatchTrans.position = catchPos;
		playerTrans.gameObject.SendMessage("CatchFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
		if (tentIndex == 1 || tentIndex == 2)
		{
			// The player is dropped at targetPos and takes 30 damage from the side chosen by
			// tentIndex.
			playerTrans.position = targetPos.position + new UnityEngine.Vector3(0f, 0f, 0f);
			playerTrans.gameObject.SendMessage("ProcessHpCutterL", 30, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			playerTrans.position = targetPos.position + new UnityEngine.Vector3(0f, 0f, 0f);
			playerTrans.gameObject.SendMessage("ProcessHpCutterR", 30, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		Smoke();
		// Waits one frame after the drop before FallSpeedUp is sent with a random factor of 1.1 to
		// 1.4.
		yield return null;
		playerTrans.gameObject.SendMessage("FallSpeedUp", UnityEngine.Random.Range(1.1f, 1.4f), UnityEngine.SendMessageOptions.DontRequireReceiver);
		gameObject.layer = 9;
		yield return new UnityEngine.WaitForSeconds(0.47f);
		thisAnim.Play("Idle");
	}

	public virtual void Smoke()
	{
		AudioController.Play("Smash");
		// Spawned 0.003 below targetPos at 1.5 scale. The pool despawns it after 0.6 seconds, so
		// the field is cleared at once.
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, targetPos.position + new UnityEngine.Vector3(0f, -0.003f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		smashSmokeInstance.localScale = new UnityEngine.Vector3(1.5f, 1.5f, 1.5f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
	}

	public virtual void Tex01()
	{
		// tex needs at least two entries: index 0 for normal and index 1 while holding. Assigning
		// through .material changes this renderer's own material instance.
		renderTip.material.mainTexture = tex[0];
	}

	public virtual void Tex02()
	{
		renderTip.material.mainTexture = tex[1];
	}

	public virtual void SoundFX()
	{
		float value = UnityEngine.Random.value;
		// 30% of hits play HitGround and 70% play Hit. The other two cues play on every hit.
		if (value >= 0.7f)
		{
			AudioController.Play("HitGround");
		}
		else
		{
			AudioController.Play("Hit");
		}
		AudioController.Play("HitFresh");
		AudioController.Play("SlimeHurt");
	}

	public virtual void ProcessHp(int damage)
	{
		// Hits during a hold only make a sound. Otherwise the damage text and flinch play, and the
		// HitIncrease coroutine on gl is stopped and restarted so only one copy runs.
		if (!catching)
		{
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);
			// hp only decreases while positive. Dead is called on any hit that leaves hp at or
			// below 0, for example hp 25 and damage 40 gives -15. Because of this, a later hit
			// while hp is already 0 calls Dead again.
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
		SoundFX();
	}

	public virtual void ProcessHpAir(int damage)
	{
		// Same as ProcessHp but without restarting HitIncrease on gl.
		if (!catching)
		{
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
		SoundFX();
	}

	public virtual void ProcessHpThrowHit(int damage)
	{
		// Same as ProcessHpAir: no HitIncrease restart.
		if (!catching)
		{
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
		SoundFX();
	}

	public virtual void ProcessHpFall(int damage)
	{
		if (!catching)
		{
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
		SoundFX();
	}

	/// <summary>
	/// Unlike ProcessHp, this handler and the freeze and electric ones restart HitIncrease first
	/// and never play SoundFX.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
	{
		if (!catching)
		{
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
	}

	public virtual void ProcessHpFreeze(int damage)
	{
		if (!catching)
		{
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
	}

	public virtual void ProcessHpElectric(int damage)
	{
		if (!catching)
		{
			gl.StopCoroutine("HitIncrease");
			gl.StartCoroutine("HitIncrease", 1);
			DamageText(damage);
			thisAnim.Stop("Hurt");
			thisAnim.Play("Hurt");
			if (hp > 0)
			{
				hp -= damage;
			}
			if (hp <= 0)
			{
				Dead();
			}
		}
	}

	/// <summary>
	/// Alias so an Electric message reaches ProcessHpElectric.
	/// </summary>
	public virtual void Electric(int damage)
	{
		ProcessHpElectric(damage);
	}

	/// <summary>
	/// Alias so an IceHurt message reaches ProcessHpFreeze.
	/// </summary>
	public virtual void IceHurt(int damage)
	{
		ProcessHpFreeze(damage);
	}

	public virtual void Dead()
	{
		// Both coroutines were started by name, so they can be stopped by name here. This stops
		// any pending strike or grab.
		StopCoroutine("Attack");
		StopCoroutine("Catch");
		// If the player is being held, runs the same release steps as the end of Throw: camera
		// limits, texture, parked grab mesh, drop at targetPos and 30 damage.
		if (catching)
		{
			catching = false;
			cameraCtrl.Clamp();
			cameraCtrl.LimitPosY();
			Tex01();
			UnityEngine.Vector3 catchPos = tentCatchTrans.position;
			catchPos.x = -3;
			tentCatchTrans.position = catchPos;
			playerTrans.gameObject.SendMessage("CatchFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
			if (tentIndex == 1 || tentIndex == 2)
			{
				playerTrans.position = targetPos.position + new UnityEngine.Vector3(0f, 0f, 0f);
				playerTrans.gameObject.SendMessage("ProcessHpCutterL", 30, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				playerTrans.position = targetPos.position + new UnityEngine.Vector3(0f, 0f, 0f);
				playerTrans.gameObject.SendMessage("ProcessHpCutterR", 30, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
		// The warning marker is despawned only if a cut-short strike left it active.
		if (tentTargetInstance != null && tentTargetInstance.gameObject.active)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(tentTargetInstance);
			tentTargetInstance = null;
		}
		ai = false;
		// Sent without DontRequireReceiver, so Unity reports an error if nothing on the GameLogic
		// object handles BreakJoint.
		gl.gameObject.SendMessage("BreakJoint");
		renderTip.enabled = false;
		// Layer 14 is set permanently. The normal tip renderer is hidden and the separate falling
		// tip is shown and animated.
		gameObject.layer = 14;
		tipRender.enabled = true;
		tipAnim.Play("TentFall");
		// Makes Update call DeadBlood every frame from now on.
		dead = true;
		AudioController.Play("Behead");
		AudioController.Play("Bleed");
		AudioController.Play("BossDead");
	}

	public virtual void DeadBlood()
	{
		deadBloodTime += UnityEngine.Time.deltaTime;
		// Spawns one blood effect every 0.1 seconds, about ten a second. Each lives 0.45 seconds,
		// so four or five are visible at once.
		if (!(deadBloodTime < 0.1f))
		{
			deadBloodTime = 0;
			// Random x offset of -0.055 to 0.065 around bloodPos, pushed 0.01 toward the camera.
			bloodInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bloodPrefab, bloodPos.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.055f, 0.065f), 0f, -0.01f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
			if (bloodInstance != null)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bloodInstance, 0.45f);
			}
		}
	}

	public virtual void DamageText(int damage)
	{
		// Every damage number also goes to the head, which keeps the shared total.
		bossHeadCtrl.Damage(damage);
		// The text is placed 0.2 up along this tentacle's own rotation, so it follows the
		// tentacle's tilt.
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisTrans.rotation * new UnityEngine.Vector3(0f, 0.2f, -0.01f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
		StartCoroutine(modifyColorBase.CoolFlash());
		StartCoroutine(modifyColorTip.CoolFlash());
		if (damageInstance != null)
		{
			// The pooled text mesh is reused, so its text is replaced and committed before the 0.7
			// second despawn.
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}
		// Two flash effects at the same point, despawned after about 0.42 and 0.16 seconds.
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		if (flashInstance != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		DamageBlood();
	}

	public virtual void DamageBlood()
	{
		float value = UnityEngine.Random.value;
		// Half of all hits add a blood splash.
		if (value > 0.5f)
		{
			DamageBlood01();
		}
	}

	public virtual void DamageBlood01()
	{
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTrans.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0.038f, 0.12f), 0.0167f), UnityEngine.Quaternion.Euler(35f, 0f, UnityEngine.Random.Range(130, -130)));
		if (bloodInstance != null)
		{
			// Integer Random.Range excludes its maximum, so this yields 1 or 2, and the splash is
			// mirrored on x half the time.
			int num = UnityEngine.Random.Range(1, 3);
			if (num == 1)
			{
				bloodInstance.localScale = new UnityEngine.Vector3(0.58f, 0.58f, 0.58f);
			}
			else
			{
				bloodInstance.localScale = new UnityEngine.Vector3(-0.58f, 0.58f, 0.58f);
			}
			if (bloodInstance != null)
			{
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			}
			bloodInstance = null;
		}
	}
}
