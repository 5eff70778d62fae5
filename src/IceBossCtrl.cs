/*
 * Runs a boss enemy as a Unity component. Awake caches scene objects by tag, and Start caches
 * pooled prefabs and takes the starting health. Each frame, Update refreshes two health bars,
 * starts the death sequence once when hp reaches zero, turns the boss toward the player and
 * launches a random attack when the attack timer runs out. Attacks are coroutines that play an
 * animation, drop a wave of targets at the player's position, hide the boss off-screen, move it to
 * a random spot and reveal it again. The damage entry points all roll a critical hit, show damage
 * text and effects, subtract hp and restart reaction coroutines by name, so they share the hp,
 * isAttack, canAtk and flySfx state with the attack and death code.
 */
using System;
using Boo.Lang;
using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Boss controller; besides the Unity callbacks, most public methods are called by other objects,
/// directly or through SendMessage, and several private flags coordinate the coroutines below.
/// </summary>
[Serializable]
public class IceBossCtrl : MonoBehaviour
{
	private UnityEngine.Transform thisTrans;
	/// <summary>
	/// Child "BossAnim"; the sign of its localScale.x decides which way the boss faces, so every
	/// flip writes only that component.
	/// </summary>
	private UnityEngine.Transform thisAnimTrans;
	private SmoothMoves.BoneAnimation thisAnim;
	private UnityEngine.Transform targetTrans;
	/// <summary>
	/// Recomputed every Update while canMove; true while Attack01, Attack02 or Appear is playing,
	/// and it blocks facing changes, new attacks and the hurt animation.
	/// </summary>
	private bool isAttack;
	private ShareAttr shareAttr;
	private GameLogic gl;
	private UnityEngine.Vector3 movement;
	private UnityEngine.Vector3 animMove;
	private bool isGround;
	private float verticalSpeed;
	/// <summary>
	/// Cleared by FirstDeadDo so its one-time effects run on the first lethal hit only.
	/// </summary>
	private bool firstDead = true;
	private CameraCtrl cameraCtrl;
	private ScorePanel scorePanel;
	/// <summary>
	/// Only while canAtk is true does atkTime grow; the attack coroutines clear it for their
	/// duration so no second attack is queued.
	/// </summary>
	private bool canAtk;
	private float atkTime;
	/// <summary>
	/// First attack comes after 2 seconds of canAtk time; after each attack roll, Update re-rolls
	/// this to between 0.5 and 1 second.
	/// </summary>
	private float atkTimeInterval = 2f;
	private ModifyColor modifyColor;
	private UnityEngine.SkinnedMeshRenderer render;
	public UnityEngine.Renderer shadowRender;
	public UnityEngine.Transform flashPoint;
	public bool canMove;
	/// <summary>
	/// Moved to local x -10000 to hide the boss and back to -6.172269 to show it during attacks and
	/// death.
	/// </summary>
	public UnityEngine.Transform boundryTrans;
	public float atk01TimeInterval;
	public float atk02TimeInterval;
	/// <summary>
	/// Start copies hp into maxHp, so the value set in the inspector is the starting health.
	/// </summary>
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp written to hpBar01; lets HpBarCtrl skip the bar update when nothing changed.
	/// </summary>
	public int oldHp;
	public UnityEngine.Transform flyEfxTrans;
	public UnityEngine.Transform caneTrans;
	private AudioController publicAudio;
	private AudioController thisAudio;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// Turned off for 0.35 seconds by YieldHp after each hit, so the trailing bar holds still
	/// briefly before draining.
	/// </summary>
	private bool canHp02 = true;
	/// <summary>
	/// Handle of the looping fly sound; null means it is not playing, and callers check it before
	/// playing again so only one copy runs.
	/// </summary>
	private AudioObject flySfx;
	private UnityEngine.Transform magicFlashPrefab;
	private UnityEngine.Transform magicFlashInstance;
	private UnityEngine.Transform targetPrefab;
	private UnityEngine.Transform targetInstance;
	/// <summary>
	/// Critical multiplier: a critical hit deals twice the incoming damage.
	/// </summary>
	private float criBuffer = 2;
	private float cri;
	/// <summary>
	/// Damage after the critical roll, e.g. 15 incoming becomes 30 on a critical, 15 otherwise.
	/// </summary>
	private int dmg;
	private bool dead;
	private UnityEngine.Transform bombExpPrefab;
	private UnityEngine.Transform bombExpInstance;
	private UnityEngine.Transform magicGlowPrefab;
	private UnityEngine.Transform magicGlowInstance;
	private UnityEngine.Transform damagePrefab;
	private UnityEngine.Transform damageInstance;
	private UnityEngine.Transform flashPrefab;
	private UnityEngine.Transform flashInstance;
	private UnityEngine.Transform flashPrefabNew;
	private UnityEngine.Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	private UnityEngine.Transform bloodPrefab;
	private UnityEngine.Transform bloodInstance;
	/// <summary>
	/// Burn state read and advanced each call by SpawnBurn and SpawnBurn02; both effects share
	/// burnTime, burnDur and smokeTime.
	/// </summary>
	private bool burn;
	private bool burn02;
	private float burnTime;
	private float burnDur;
	private float fireTime;
	private float fireInterval = 0.3f;
	private float smokeTime;
	private float smokeInterval = 0.06f;
	private UnityEngine.Transform smallFirePrefab;
	private UnityEngine.Transform smallFireInstance;
	private UnityEngine.Transform smokePrefab;
	private UnityEngine.Transform smokeInstance;
	private float burnHurtTime;
	
	public virtual void HpBarCtrl ()
	{
		// hpBar01 shows the exact fraction, e.g. hp 150 of maxHp 600 gives 0.25; it is only
		// rewritten when hp differs from the cached oldHp.
		if (hp != oldHp) {
			hpBar01.Value = ((float)hp * 1f / (float)maxHp);
			oldHp = hp;
		}
		// hpBar02 only moves down, toward 0.003 below hpBar01; aiming slightly below lets the
		// asymptotic Lerp actually cross hpBar01 so the condition turns false and the drain stops.
		if (!(hpBar02.Value <= hpBar01.Value) && canHp02) {
			hpBar02.Value = UnityEngine.Mathf.Lerp (hpBar02.Value, hpBar01.Value - 0.003f, UnityEngine.Time.deltaTime * 5.5f);
		}
	}

	public virtual IEnumerator YieldHp ()
	{
		// Started through string StopCoroutine/StartCoroutine by the damage-text methods, so each
		// new hit restarts the 0.35 second pause.
		canHp02 = false;
		yield return new UnityEngine.WaitForSeconds(0.35f);
		canHp02 = true;
	}

	public virtual void Awake ()
	{
		// FindWithTag returns null when no object has the tag, so every tagged object used here
		// must exist in the scene before Awake.
		publicAudio = (AudioController)UnityEngine.GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		// The boss animation, its renderer and its facing all live on this child, not on the root.
		thisAnimTrans = (UnityEngine.Transform)transform.Find("BossAnim");
		thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
		render = (UnityEngine.SkinnedMeshRenderer)thisAnimTrans.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
		cameraCtrl = (CameraCtrl)UnityEngine.GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl = (GameLogic)UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		scorePanel = (ScorePanel)UnityEngine.GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
	}

	public virtual void Start ()
	{
		// The player is looked up in Start, after all Awake calls, and its transform is used for
		// facing, target placement and the death flip.
		targetTrans = (UnityEngine.Transform)UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform));
		shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
		// Prefab lookups come from the "PublicPool" and "GamePool" pools by name; Spawn and
		// Despawn below must use the same pool each prefab came from.
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
		smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
		targetPrefab = PoolManager.Pools["GamePool"].prefabs["IceStoneTarget"];
		magicFlashPrefab = PoolManager.Pools["GamePool"].prefabs["MagicFlash"];
		FlipCharacter ();
		// The boss starts invisible with its fly effect off; Launch or ShowBoss reveals it.
		render.enabled = (false);
		flyEfxTrans.gameObject.SetActiveRecursively(false);
		// Since maxHp is taken from hp here, changing hp before Start changes the bar's full
		// value.
		maxHp = hp;
	}

	public virtual void Update ()
	{
		HpBarCtrl ();
		// The dead flag makes Update start the Dead coroutine exactly once, even though hp stays
		// at or below zero afterwards.
		if (hp <= 0 && !dead) {
			StartCoroutine ("Dead");
			dead = true;
		}
		if (canMove) {
			// Appear is included so the boss does not turn or start another attack while
			// reappearing after a teleport.
			if (thisAnim.IsPlaying ("Attack01") || thisAnim.IsPlaying ("Attack02") || thisAnim.IsPlaying ("Appear")) {
				isAttack = true;
			} else {
				isAttack = false;
			}
			FlipCharacter ();
			if (canAtk) {
				atkTime += UnityEngine.Time.deltaTime;
			}
			// This check runs even while canAtk is false; atkTime simply does not grow then, so no
			// attack fires.
			if (!(atkTime < atkTimeInterval)) {
				atkTime = 0;
				// Integer Random.Range excludes the maximum, so this yields 1 or 2 with equal
				// chance.
				int randomAtk = UnityEngine.Random.Range (1, 3);
				if (randomAtk == 1) {
					Attack01Test ();
				} else {
					// The interval is re-rolled and atkTime reset even when the chosen
					// Attack0xTest skips because an attack is still playing.
					Attack02Test ();
				}
				atkTimeInterval = UnityEngine.Random.Range (0.5f, 1f);
			}
		}
	}

	/// <summary>
	/// Entrance: shows the boss and its shadow, plays Show, starts the fly loop if not already
	/// playing, then after 3.59 seconds switches to Idle, allows movement and attacks, and sets
	/// layer 9.
	/// </summary>
	public virtual IEnumerator Launch ()
	{
		render.enabled = true;
		shadowRender.enabled = true;

		flyEfxTrans.gameObject.SetActiveRecursively(true);
		thisAnim.Play ("Show");
		if (flySfx == null) {
			flySfx = AudioController.Play ("IceBossFly");
		}
		yield return new UnityEngine.WaitForSeconds(3.59f);
		thisAnim.Play ("Idle");
		canMove = true;
		canAtk = true;
		// Layer 9 is used whenever the boss is active; the hide and death code switch it to layer
		// 14.
		gameObject.layer = 9;
	}

	/// <summary>
	/// Faces the player by the sign of the animation scale: boss left of the player gives x
	/// -1.103232, right gives +1.103232, equal x leaves it unchanged. Skipped while isAttack is
	/// true so the attack plays in its original direction.
	/// </summary>
	public virtual void FlipCharacter ()
	{
		if (!isAttack) {
			if (!(thisTrans.position.x >= targetTrans.position.x)) {
				// The magnitude check avoids rewriting the scale every frame once the boss already
				// faces the right way.
				if (!(thisAnimTrans.localScale.x <= 0)) {
					UnityEngine.Vector3 scale = thisAnimTrans.localScale;
					scale.x = -1.103232f;
					thisAnimTrans.localScale = scale;
				}
			} else if (!(thisTrans.position.x <= targetTrans.position.x) && !(thisAnimTrans.localScale.x >= 0)) {
				UnityEngine.Vector3 scale = thisAnimTrans.localScale;
				scale.x = 1.103232f;
				thisAnimTrans.localScale = scale;
			}
		}
	}

	/// <summary>
	/// Same facing rule as FlipCharacter but without the isAttack guard, so the attack coroutines
	/// can turn the boss while Appear counts as attacking.
	/// </summary>
	public virtual void Flip ()
	{
		if (!(thisTrans.position.x >= targetTrans.position.x)) {
			if (!(thisAnimTrans.localScale.x <= 0)) {
				UnityEngine.Vector3 scale = thisAnimTrans.localScale;
				scale.x = -1.103232f;
				thisAnimTrans.localScale = scale;
			}
		} else if (!(thisTrans.position.x <= targetTrans.position.x) && !(thisAnimTrans.localScale.x >= 0)) {
			UnityEngine.Vector3 scale = thisAnimTrans.localScale;
			scale.x = 1.103232f;
			thisAnimTrans.localScale = scale;
		}
	}

	/// <summary>
	/// Attack timeline: 0.6s windup, then a random voice, a muzzle flash and the target wave; 1.32s
	/// later the boss vanishes; 1s later it reappears at a random spot; 0.83s later it is idle and
	/// may attack again, about 3.75s in all.
	/// </summary>
	public virtual IEnumerator Attack01 ()
	{
		// Cleared first so Update's timer stops until this attack finishes at the end.
		canAtk = false;
		thisAnim.Stop ();
		thisAnim.Play ("Attack01");
		yield return new UnityEngine.WaitForSeconds(0.6f);
		float randomSfx = UnityEngine.Random.value;
		// Random.value is in [0,1], so each voice line has about half the chance.
		if (!(randomSfx < 0.5f)) {
			AudioController.Play ("IceBossAttack");
		} else {
			AudioController.Play ("IceBossLaugh");
		}
		magicFlashInstance = PoolManager.Pools["GamePool"].Spawn(magicFlashPrefab, flashPoint.position, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		// The flash is handed back to the pool after 0.55 seconds without further tracking.
		PoolManager.Pools["GamePool"].Despawn(magicFlashInstance, 0.55f);
		// Started as a separate coroutine, so the five targets keep spawning on their own 0.5
		// second rhythm while this sequence continues.
		StartCoroutine (IceStoneWave01 ());
		yield return new UnityEngine.WaitForSeconds(1.32f);
		// While hidden the boss is on layer 14, its fly effect and shadow are off and its boundary
		// is moved to x -10000.
		gameObject.layer = 14;
		flyEfxTrans.gameObject.SetActiveRecursively(false);
		shadowRender.enabled = false;
		UnityEngine.Vector3 hidePos = boundryTrans.localPosition;
		hidePos.x = -10000;
		boundryTrans.localPosition = hidePos;
		AudioController.Play ("IceBossWink");
		// The fly loop is stopped and its handle cleared so the reappear step below plays a fresh
		// one.
		if (flySfx != null) {
			flySfx.Stop ();
		}
		flySfx = null;
		yield return new UnityEngine.WaitForSeconds(1f);
		// Teleport, then face the player with Flip, which works even though Appear makes isAttack
		// true.
		WinkMove ();
		Flip ();
		thisAnim.Play ("Appear");
		flyEfxTrans.gameObject.SetActiveRecursively(true);
		shadowRender.enabled = true;
		UnityEngine.Vector3 showPos = boundryTrans.localPosition;
		showPos.x = -6.172269f;
		boundryTrans.localPosition = showPos;
		// Resetting atkTime here means the next attack interval is counted from the reappearance.
		atkTime = 0;
		AudioController.Play ("IceBossWink");
		if (flySfx == null) {
			flySfx = AudioController.Play ("IceBossFly");
		}
		yield return new UnityEngine.WaitForSeconds(0.83f);
		gameObject.layer = 9;
		thisAnim.Play ("Idle");
		canAtk = true;
	}

	public virtual IEnumerator IceStoneWave01 ()
	{
		// Each target is placed at the player's x and z at that moment, at a fixed height and
		// rotated 90 degrees about x. Five targets spawn 0.5 seconds apart, two seconds in all,
		// and targetInstance holds only the latest.
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new UnityEngine.Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		yield return new UnityEngine.WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new UnityEngine.Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		yield return new UnityEngine.WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new UnityEngine.Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		yield return new UnityEngine.WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new UnityEngine.Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f));
		yield return new UnityEngine.WaitForSeconds(0.5f);
		targetInstance = PoolManager.Pools["GamePool"].Spawn(targetPrefab, new UnityEngine.Vector3(targetTrans.position.x, 0.1981766f, targetTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f));
	}

	/// <summary>
	/// Same timeline, sounds and target wave as Attack01; only the animation name differs.
	/// </summary>
	public virtual IEnumerator Attack02 ()
	{
		canAtk = false;
		thisAnim.Stop ();
		thisAnim.Play ("Attack02");
		yield return new UnityEngine.WaitForSeconds(0.6f);
		float randomSfx = UnityEngine.Random.value;
		if (!(randomSfx < 0.5f)) {
			AudioController.Play ("IceBossAttack");
		} else {
			AudioController.Play ("IceBossLaugh");
		}
		magicFlashInstance = PoolManager.Pools["GamePool"].Spawn(magicFlashPrefab, flashPoint.position, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		PoolManager.Pools["GamePool"].Despawn(magicFlashInstance, 0.55f);
		StartCoroutine (IceStoneWave01 ());
		yield return new UnityEngine.WaitForSeconds(1.32f);
		gameObject.layer = 14;
		flyEfxTrans.gameObject.SetActiveRecursively(false);
		shadowRender.enabled = false;
		UnityEngine.Vector3 hidePos = boundryTrans.localPosition;
		hidePos.x = -10000;
		boundryTrans.localPosition = hidePos;
		AudioController.Play ("IceBossWink");
		if (flySfx != null) {
			flySfx.Stop ();
		}
		flySfx = null;
		yield return new UnityEngine.WaitForSeconds(1f);
		WinkMove ();
		Flip ();
		thisAnim.Play ("Appear");
		flyEfxTrans.gameObject.SetActiveRecursively(true);
		shadowRender.enabled = true;
		UnityEngine.Vector3 showPos = boundryTrans.localPosition;
		showPos.x = -6.172269f;
		boundryTrans.localPosition = showPos;
		atkTime = 0;
		AudioController.Play ("IceBossWink");
		if (flySfx == null) {
			flySfx = AudioController.Play ("IceBossFly");
		}
		yield return new UnityEngine.WaitForSeconds(0.83f);
		gameObject.layer = 9;
		thisAnim.Play ("Idle");
		canAtk = true;
	}

	public virtual void WinkMove ()
	{
		// Picks a random x between 1.68 and 3.3 and a random z from the two given bounds, keeping
		// the height fixed.
		thisTrans.position = new UnityEngine.Vector3(UnityEngine.Random.Range (1.68f, 3.3f), 0.2093343f, UnityEngine.Random.Range (-0.2377314f, -0.4883636f));
	}

	/// <summary>
	/// Entry used by Update; does nothing while an attack or Appear animation is playing.
	/// </summary>
	public virtual void Attack01Test ()
	{
		if (!isAttack) {
			StartCoroutine ("Attack01");
		}
	}

	public virtual void Attack02Test ()
	{
		if (!isAttack) {
			StartCoroutine ("Attack02");
		}
	}

	/// <summary>
	/// Hit sounds: HitFresh always; then HitGround with about 30% chance, otherwise Hit; and an
	/// extra hurt voice with about 30% chance.
	/// </summary>
	public virtual void SoundFX ()
	{
		AudioController.Play ("HitFresh");
		float randomSfx01 = UnityEngine.Random.value;
		if (!(randomSfx01 < 0.7f)) {
			AudioController.Play ("HitGround");
		} else {
			AudioController.Play ("Hit");
		}
		float randomSfx02 = UnityEngine.Random.value;
		if (!(randomSfx02 < 0.7f)) {
			AudioController.Play ("IceBossHurt");
		}
	}

	/// <summary>
	/// Main hit handler. Roll: a critical hit happens when Random.value is below gl.criRate, e.g.
	/// criRate 0.2 gives about a 20% chance; damage 10 then becomes 20 with critical text,
	/// otherwise stays 10 with normal text.
	/// </summary>
	public virtual void ProcessHp (int damage)
	{
		// Stops GameLogic's HitIncrease before starting it again with 1, so only one runs per hit.
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		cri = UnityEngine.Random.value;
		
		if (!(cri >= gl.criRate)) {
			dmg = (int) ((float)damage * (float)criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		// Health is only reduced while positive, so hits after death leave it alone; one hit can
		// still take it below zero, e.g. hp 5 minus 20 gives -15.
		if (hp > 0) {
			hp -= dmg;
		}
		if (hp > 0) {
			// isGround picks between the ground reaction and the fall reaction; the reactions
			// receive the raw damage, not the doubled value.
			if (isGround) {
				StopCoroutine ("ApplyDamage");
				StartCoroutine ("ApplyDamage", damage);
			}
			if (!isGround) {
				// Every fall and death reaction is stopped by name before one is started, so only
				// one of them runs at a time.
				StopCoroutine ("ApplyDamageFall");
				StopCoroutine ("ApplyDamageFallThrow");
				StopCoroutine ("ApplyDamageFallThrowHit");
				StopCoroutine ("ApplyDamageFallDead");
				StopCoroutine ("ApplyDamageFallDeadThrow");
				StopCoroutine ("ApplyDamageFallDeadThrowHit");
				StopCoroutine ("FallThrow");
				StopCoroutine ("FallThrowDead");
				StartCoroutine ("ApplyDamageFall", damage);
			}
		}
		// On the lethal hit FirstDeadDo runs once and the death reaction starts; Update separately
		// sees hp at or below zero and starts Dead.
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}

	/// <summary>
	/// Same as ProcessHp but always uses the fall reaction, with no ground branch.
	/// </summary>
	public virtual void ProcessHpAir (int damage)
	{
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		cri = UnityEngine.Random.value;
		
		if (!(cri >= gl.criRate)) {
			dmg = (int) ((float)damage * (float)criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		}
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFall", damage);
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}
	
	/// <summary>
	/// Like ProcessHpAir but without restarting HitIncrease, and it starts the ThrowHit variants of
	/// the reactions.
	/// </summary>
	public virtual void ProcessHpThrowHit (int damage)
	{
		
		cri = UnityEngine.Random.value;
		
		if (!(cri >= gl.criRate)) {
			dmg = (int) ((float)damage * (float)criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		}
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallThrowHit", damage);
		}
		
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDeadThrowHit", damage);
		}
		SoundFX ();
	}

	/// <summary>
	/// Same steps and reactions as ProcessHpAir.
	/// </summary>
	public virtual void ProcessHpFall (int damage)
	{
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		cri = UnityEngine.Random.value;
		
		if (!(cri >= gl.criRate)) {
			dmg = (int) ((float)damage * (float)criBuffer);
			DamageTextCri (dmg);
		} else {
			dmg = damage;
			DamageText (dmg);
		}
		if (hp > 0) {
			hp -= dmg;
		}
		if (hp > 0) {
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFall", damage);
		}
		
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		SoundFX ();
	}

	/// <summary>
	/// Deals the raw damage with no critical roll and no hit sounds, and plays Hurt directly unless
	/// attacking; SpawnBurn uses it for burn ticks.
	/// </summary>
	public virtual void ProcessHpAdd (int damage)
	{
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		
		if (hp > 0) {
			hp -= damage;
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			
			// AllowAtk is stopped by name before the death reaction starts.
			StopCoroutine ("AllowAtk");
			
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
	}

	/// <summary>
	/// Like ProcessHpAdd but also plays the hit sounds; reached through IceHurt.
	/// </summary>
	public virtual void ProcessHpFreeze (int damage)
	{
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		
		if (hp > 0) {
			hp -= damage;
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
			
			StopCoroutine ("AllowAtk");
			
			StopCoroutine ("ApplyDamageFall");
			StopCoroutine ("ApplyDamageFallThrow");
			StopCoroutine ("ApplyDamageFallThrowHit");
			StopCoroutine ("ApplyDamageFallDead");
			StopCoroutine ("ApplyDamageFallDeadThrow");
			StopCoroutine ("ApplyDamageFallDeadThrowHit");
			StopCoroutine ("FallThrow");
			StopCoroutine ("FallThrowDead");
			StartCoroutine ("ApplyDamageFallDead", damage);
		}
		
		SoundFX ();
	}

	/// <summary>
	/// Raw damage with Hurt and the death check, but without starting any reaction coroutine or
	/// playing sounds; reached through Electric.
	/// </summary>
	public virtual void ProcessHpElectric (int damage)
	{
		gl.StopCoroutine ("HitIncrease");
		gl.StartCoroutine ("HitIncrease", 1);
		
		DamageText (damage);
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		
		if (hp > 0) {
			hp -= damage;
		}
		if (hp <= 0) {
			if (firstDead) {
				FirstDeadDo ();
			}
		}
	}

	public virtual void Electric (int damage)
	{
		ProcessHpElectric(damage);
	}

	public virtual void IceHurt (int damage)
	{
		ProcessHpFreeze(damage);
	}

	/// <summary>
	/// Stop then Play restarts Hurt from its first frame on every hit instead of letting a running
	/// Hurt continue; skipped during attacks so they are not interrupted.
	/// </summary>
	public virtual void ApplyDamage (float damage)
	{
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}

	public virtual void ApplyDamageFall (float damage)
	{
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}

	public virtual void ApplyDamageFallDead (float damage)
	{
	}

	/// <summary>
	/// Death sequence: disables the boss and the player's layer, stops the attacks, reports score
	/// and progress to GameLogic, then plays 17 explosions with random death poses (three 0.3s
	/// gaps, then fourteen 0.2s gaps, about 3.7s) before hiding the boss, placing the cane and
	/// finally moving the player to it about 6.3s after the start.
	/// </summary>
	public virtual IEnumerator Dead ()
	{
		gameObject.layer = 14;
		// Score is totalled as boss 3 before anything else, so the panel gets the result even if
		// later steps are cut short.
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore ();
		// DontRequireReceiver lets each GameLogic message go unhandled without an error.
		gl.SendMessage ("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("Wave01Stop", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("ChangeBossTarget", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("UIOut", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		targetTrans.gameObject.layer = 14;
		canAtk = false;
		canMove = false;
		// Stopping the attacks by name ends any running teleport sequence, so the boss is not
		// moved or re-shown mid-death.
		StopCoroutine ("Attack01");
		StopCoroutine ("Attack02");
		thisAnim.Stop ();
		gl.SendMessage ("KOBG", SendMessageOptions.DontRequireReceiver);
		AudioController.Play ("KO");
		AudioController.Play ("IceBossDead");
		// Trophy and player flip run alongside this sequence on their own timers of 1.5s and 2s.
		StartCoroutine (BossTrophy ());
		StartCoroutine (PlayerFlip ());
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.3f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.3f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.3f);
		
		// The screen flashes on the 4th, 7th, 11th and 15th explosion.
		gl.ScreenFlash04 ();
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		gl.ScreenFlash04 ();
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		gl.ScreenFlash04 ();
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		gl.ScreenFlash04 ();
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		BombExp ();
		RandomDeadAnim ();
		yield return new UnityEngine.WaitForSeconds(0.2f);
		
		gl.DeadFlash ();
		// After the explosion run the boss is hidden the same way as during an attack teleport,
		// and GameLogic is told to clear the enemies.
		UnityEngine.Vector3 hidePos = boundryTrans.localPosition;
		hidePos.x = -10000;
		boundryTrans.localPosition = hidePos;
		gl.SendMessage ("ClearEnemy", SendMessageOptions.DontRequireReceiver);
		gl.SendMessage ("Wave0False", SendMessageOptions.DontRequireReceiver);
		
		BombExp ();
		flyEfxTrans.gameObject.SetActiveRecursively(false);
		gameObject.layer = 14;
		render.enabled = (false);
		shadowRender.enabled = false;
		gl.SendMessage ("BossBarOut", SendMessageOptions.DontRequireReceiver);
		AudioController.Play ("IceBossDead");
		if (flySfx != null) {
			flySfx.Stop ();
		}
		flySfx = null;
		gl.SendMessage ("CanGetCane", SendMessageOptions.DontRequireReceiver);
		// The cane is placed at the boss's x and slightly behind it in z, keeping its own height.
		UnityEngine.Vector3 canePos = caneTrans.position;
		canePos.x = thisTrans.position.x;
		caneTrans.position = canePos;
		canePos = caneTrans.position;
		canePos.z = thisTrans.position.z + 0.066f;
		caneTrans.position = canePos;
		
		yield return new UnityEngine.WaitForSeconds(0.2f);
		BombExp ();
		
		yield return new UnityEngine.WaitForSeconds(0.2f);
		BombExp ();
		
		yield return new UnityEngine.WaitForSeconds(0.2f);
		BombExp ();
		
		yield return new UnityEngine.WaitForSeconds(2f);
		// Sent last, after three more explosions and a 2 second pause.
		gl.SendMessage ("PlayerAutoMoveCane", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Awards the trophy once per save: only when gl.usedProps is false and the saved
	/// "IceBossTrophy" value is not already 1, it saves 1 through ES2 and shows hint 40.
	/// </summary>
	public virtual IEnumerator BossTrophy ()
	{
		yield return new UnityEngine.WaitForSeconds(1.5f);
		if (!gl.usedProps) {
			int trophy;
			if (ES2.Exists ("IceBossTrophy")) {
				trophy = ES2.Load<int> ("IceBossTrophy");
			} else {
				trophy = 0;
			}
			if (trophy != 1) {
				ES2.Save<int> (1, "IceBossTrophy");
				gl.ShowTrophyHint (40);
			}
		}
	}

	public virtual void RandomDeadAnim ()
	{
		// Integer range 1 to 4 excludes 4, giving Dead01, Dead02 or Dead03; all three are stopped
		// first so the chosen one restarts even if it was already playing.
		int randomDead = UnityEngine.Random.Range (1, 4);
		thisAnim.Stop ("Dead01");
		thisAnim.Stop ("Dead02");
		thisAnim.Stop ("Dead03");
		if (randomDead == 1) {
			thisAnim.Play ("Dead01");
		} else if (randomDead == 2) {
			thisAnim.Play ("Dead02");
		} else {
			thisAnim.Play ("Dead03");
		}
		AudioController.Play ("IceBossHurt");
	}

	/// <summary>
	/// Spawns one explosion near the boss: x within ±0.2, y from -0.2 to +0.1, the blast a little
	/// lower and behind, the glow higher and in front, with a random horizontal mirror and a camera
	/// shake.
	/// </summary>
	public virtual void BombExp ()
	{
		float pointX = thisTrans.position.x + UnityEngine.Random.Range (-0.2f, 0.2f);
		float pointY = thisTrans.position.y + UnityEngine.Random.Range (-0.2f, 0.1f);
		float pointZ = thisTrans.position.z;
		AudioController.Play ("BombExp");
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new UnityEngine.Vector3(pointX, pointY - 0.015f, pointZ + 0.09f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new UnityEngine.Vector3(pointX, pointY + 0.14f, pointZ - 0.05f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
		magicGlowInstance.SendMessage ("FireColor", SendMessageOptions.DontRequireReceiver);
		int random = UnityEngine.Random.Range (0, 2);
		if (random == 0) {
			UnityEngine.Vector3 scale = bombExpInstance.localScale;
			scale.x = 1;
			bombExpInstance.localScale = scale;
		} else {
			UnityEngine.Vector3 scale = bombExpInstance.localScale;
			scale.x = -1;
			bombExpInstance.localScale = scale;
		}
		// The explosion returns to the pool after 1.111111 seconds.
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);
		cameraCtrl.Shake04 ();
	}

	/// <summary>
	/// Two seconds into the death, turns the player to face the boss: ScaleR when the boss is to
	/// the player's right, otherwise ScaleL.
	/// </summary>
	public virtual IEnumerator PlayerFlip ()
	{
		yield return new UnityEngine.WaitForSeconds(2f);
		if (!(thisTrans.position.x <= targetTrans.position.x)) {
			targetTrans.gameObject.SendMessage ("ScaleR", SendMessageOptions.DontRequireReceiver);
		} else {
			targetTrans.gameObject.SendMessage ("ScaleL", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ApplyDamageFallThrowHit (int damage)
	{
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
	}

	/// <summary>
	/// Spawns the damage number above the boss, offset by the animation's rotation, writes the
	/// value and commits the mesh, returns it after 0.7s, restarts YieldHp, spawns two hit flashes
	/// and may add blood.
	/// </summary>
	public virtual void DamageText (int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new UnityEngine.Vector3(0f, 0.2f, -0.01f), thisAnimTrans.rotation);
		// The text setup is skipped when the pool returns null, but the flashes and blood still
		// run.
		if (damageInstance != null) {
			gameObject.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString ();
			textMesh.Commit ();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
		}
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		if (flashInstance != null) {
			PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null) {
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		// The flash fields are cleared because the pool now owns those instances.
		flashInstance = null;
		flashInstanceNew = null;
		
		DamageBlood ();
	}

	/// <summary>
	/// Critical variant: the number gets a "Cri" message, stays 2.2 seconds instead of 0.7,
	/// CoolFlash goes to the animation child and blood uses the critical odds.
	/// </summary>
	public virtual void DamageTextCri (int damage)
	{
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new UnityEngine.Vector3(0f, 0.2f, -0.01f), thisAnimTrans.rotation);
		if (damageInstance != null) {
			damageInstance.SendMessage ("Cri", SendMessageOptions.DontRequireReceiver);
			thisAnimTrans.gameObject.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString ();
			textMesh.Commit ();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
		}
		StopCoroutine ("YieldHp");
		StartCoroutine ("YieldHp");
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new UnityEngine.Vector3(0f, 0.1f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		if (flashInstance != null) {
			PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null) {
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		
		DamageBloodCri ();
	}

	/// <summary>
	/// Blood on a normal hit with about 40% chance, when Random.value exceeds 0.6.
	/// </summary>
	public virtual void DamageBlood ()
	{
		float randomBlood = UnityEngine.Random.value;
		if (!(randomBlood <= 0.6f)) {
			DamageBlood01 ();
		}
	}

	/// <summary>
	/// On a critical hit: about half the time one splash, otherwise a burst of three.
	/// </summary>
	public virtual void DamageBloodCri ()
	{
		float randomBlood = UnityEngine.Random.value;
		
		if (!(randomBlood <= 0.5f)) {
			DamageBlood01 ();
		} else {
			StartCoroutine (DamageBlood02 ());
		}
	}

	public virtual void DamageBlood01 ()
	{
		// Blood is offset up by 0.038 to 0.12 with a random tilt about z, then mirrored at random
		// at scale 0.58 and returned after 0.4 seconds.
		bloodInstance = PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, thisTrans.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range (0.038f, 0.12f), 0.0167f), UnityEngine.Quaternion.Euler(35f, 0f, (float)UnityEngine.Random.Range (130, -130)));
		if (bloodInstance != null) {
			int random = UnityEngine.Random.Range (1, 3);
			if (random == 1) {
				bloodInstance.localScale = new UnityEngine.Vector3(0.58f, 0.58f, 0.58f);
			} else {
				bloodInstance.localScale = new UnityEngine.Vector3(-0.58f, 0.58f, 0.58f);
			}
			if (bloodInstance != null) {
				PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
			}
			bloodInstance = null;
		}
	}

	/// <summary>
	/// Count runs 0, 1, 2, so three splashes spawn 0.1 seconds apart.
	/// </summary>
	public virtual IEnumerator DamageBlood02 ()
	{
		int count = 0;
		while (count <= 2) {
			DamageBlood01 ();
			yield return new UnityEngine.WaitForSeconds(0.1f);
			count++;
		}
	}

	/// <summary>
	/// Called from the damage handlers on the first lethal hit; sends DespawnLocator to this object
	/// and shakes the camera, then clears firstDead so it runs once.
	/// </summary>
	public virtual void FirstDeadDo ()
	{
		gameObject.SendMessage ("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04 ();
		
		firstDead = false;
	}

	public virtual void Burn (float dur)
	{
	}

	public virtual void Burn02 (float dur)
	{
	}

	public virtual void SpawnBurn ()
	{
		if (burn) {
			burnTime += UnityEngine.Time.deltaTime;
			fireTime += UnityEngine.Time.deltaTime;
			smokeTime += UnityEngine.Time.deltaTime;
			burnHurtTime += UnityEngine.Time.deltaTime;
			// Once a second, when gl.skill13Lv is above 2, a burn tick deals gl.burnPower if hp is
			// above it; if hp is above 5 but not above burnPower it deals hp - 5, e.g. hp 7 with
			// power 8 takes 2 and stays at 5; at hp 5 or below nothing is dealt.
			if (!(burnHurtTime < 1) && gl.skill13Lv > 2) {
				burnHurtTime = 0;
				if (hp > gl.burnPower) {
					ProcessHpAdd (gl.burnPower);
				} else if (hp > 5 && hp <= gl.burnPower) {
					ProcessHpAdd (hp - 5);
				}
			}
			// When burnTime reaches burnDur the burn ends, its timer resets and ModifyColor
			// restores the normal color.
			if (!(burnTime < burnDur)) {
				burn = false;
				burnTime = 0;
				modifyColor.ColorRecover ();
			}
			// Fire spawns every 0.15 to 0.2 seconds, re-rolled each time; the timer only resets
			// when a spawn succeeds, so a null spawn retries next call.
			if (!(fireTime < fireInterval)) {
				smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range (-0.08f, 0.08f), UnityEngine.Random.Range (-0.08f, 0.04f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
				
				if (smallFireInstance != null) {
					int random = UnityEngine.Random.Range (0, 2);
					if (random == 0) {
						UnityEngine.Vector3 scale = smallFireInstance.localScale;
						scale.x = 1;
						smallFireInstance.localScale = scale;
					} else {
						UnityEngine.Vector3 scale = smallFireInstance.localScale;
						scale.x = -1;
						smallFireInstance.localScale = scale;
					}
					PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
					fireInterval = UnityEngine.Random.Range (0.15f, 0.2f);
					fireTime = 0;
					smallFireInstance = null;
				}
			}
			if (!(smokeTime < smokeInterval)) {
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range (-0.02f, 0.02f), 0.05f, 0.1f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
				
				if (smokeInstance != null) {
					// Smoke is scaled to 0.5 to 0.8 of its current pooled scale and mirrored on x
					// about half the time.
					float randomScale = smokeInstance.localScale.x;
					float finalScale = randomScale * UnityEngine.Random.Range (0.5f, 0.8f);
					smokeInstance.localScale = new UnityEngine.Vector3(finalScale, finalScale, finalScale);
					int random = UnityEngine.Random.Range (0, 2);
					if (random == 0) {
						UnityEngine.Vector3 scale = smokeInstance.localScale;
						scale.x = -smokeInstance.localScale.x;
						smokeInstance.localScale = scale;
					}
					smokeInstance = null;
				}
				// Smoke spawns every 0.06 to 0.08 seconds; this timer resets even when the spawn
				// returned null.
				smokeInterval = UnityEngine.Random.Range (0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}

	/// <summary>
	/// Smoke-only burn: no fire and no damage ticks, ended by the same burnTime and burnDur as
	/// SpawnBurn.
	/// </summary>
	public virtual void SpawnBurn02 ()
	{
		if (burn02) {
			burnTime += UnityEngine.Time.deltaTime;
			smokeTime += UnityEngine.Time.deltaTime;
			if (!(burnTime < burnDur)) {
				burn02 = false;
				burnTime = 0;
				modifyColor.ColorRecover ();
			}
			if (!(smokeTime < smokeInterval)) {
				smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range (-0.02f, 0.02f), 0.05f, 0.1f), UnityEngine.Quaternion.Euler(35f, 0f, 0f));
				
				if (smokeInstance != null) {
					float randomScale = smokeInstance.localScale.x;
					float finalScale = randomScale * UnityEngine.Random.Range (0.5f, 0.8f);
					smokeInstance.localScale = new UnityEngine.Vector3(finalScale, finalScale, finalScale);
					int random = UnityEngine.Random.Range (0, 2);
					if (random == 0) {
						UnityEngine.Vector3 scale = smokeInstance.localScale;
						scale.x = -smokeInstance.localScale.x;
						smokeInstance.localScale = scale;
					}
					smokeInstance = null;
				}
				smokeInterval = UnityEngine.Random.Range (0.06f, 0.08f);
				smokeTime = 0;
			}
		}
	}

	public virtual void Idle ()
	{
		thisAnim.Play ("Idle");
	}

	/// <summary>
	/// Alternate entrance: shows the boss, plays JumpDown, then Anger after 1 second, and allows
	/// movement 1.46 seconds later; it leaves canAtk unchanged, so attacks stay off until something
	/// else sets it.
	/// </summary>
	public virtual IEnumerator ShowBoss ()
	{
		render.enabled = true;
		shadowRender.enabled = true;
		thisAnim.Play ("JumpDown");
		yield return new UnityEngine.WaitForSeconds(1f);
		thisAnim.Play ("Anger");
		yield return new UnityEngine.WaitForSeconds(1.46f);
		canMove = true;
	}

	public virtual void CanMove ()
	{
		canMove = true;
	}

	public virtual void Main ()
	{
	}
}
