/*
 * Runs one pooled spider enemy from spawn to death. Update counts down the spit attacks and
 * teleports the spider to the far side of the player when the player stays within 0.5 units. It
 * also fades the shadow and drives a two-layer HP bar. Every damage entry point goes through
 * DamageText, lowers hp and starts SpiderDead at zero or below. SpiderDead swaps this object for a
 * pooled dead-spider instance and despawns itself. The game object layer switches between 9 and
 * 14: attacks start only on 9, and hiding, spawning and death set 14.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class SpiderEnemyCtrl : MonoBehaviour
{
	public int hp;
	public int maxHp;
	/// <summary>
	/// Last hp value HpBarCtrl turned into a bar fraction, so the fraction is only recomputed when
	/// hp changes.
	/// </summary>
	public int oldHp;
	public Animation waveAnim;
	public GameObject waveAnimObj;
	public SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	public SkinnedMeshRenderer thisAnimRender;
	public tk2dSprite shadowSprite;
	/// <summary>
	/// shadowIn and shadowOut ask Update to fade the shadow alpha up or down; each flag clears
	/// itself once alpha reaches its end.
	/// </summary>
	bool shadowIn;
	bool shadowOut;
	Transform thisTrans;
	GameLogic gl;
	Transform playerTrans;
	PlayerCtrl_Touch playerCtrl;
	Transform boundryUp;
	Transform boundryDown;
	Transform boundryLeft;
	Transform boundryRight;
	/// <summary>
	/// False until 0.3 s after OnSpawned and again after death; while false, Update neither
	/// advances timers nor starts attacks or winks.
	/// </summary>
	bool canAtk;
	/// <summary>
	/// Recomputed every frame from the Attack, Show and Hide animations; it pauses both timers and
	/// blocks the Hurt animation in DamageText.
	/// </summary>
	bool isAttack;
	Transform enemyPrefab;
	Transform enemyInstance;
	Transform webBrokePrefab;
	Transform webBrokeInstance;
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	/// <summary>
	/// Set by FlipL and FlipR, and only read in SpiderDead to pass the facing on to the dead
	/// instance.
	/// </summary>
	bool flipL;
	bool flipR;
	AudioController publicAudio;
	public float winkRange; 
	float winkTime;
	float atkTime;
	float atkTimeInterval;
	Transform sparkPrefab;
	Transform sparkInstance;
	Transform spitPrefab;
	Transform spitInstance;
	tk2dTextMesh textMesh;
	Transform bloodPrefab;
	Transform bloodInstance;
	bool bossMode;
	public bool hpBar_enable;
	public Transform hpBarTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	bool showBar;
	/// <summary>
	/// While false (0.35 s after each hit, via YieldHp), the trailing bar hpBar02 holds still
	/// instead of sliding down.
	/// </summary>
	bool canHp02 = true;
	/// <summary>
	/// Guards SpiderDead, because every damage call at hp &lt;= 0 starts it again.
	/// </summary>
	bool isDead;
	
	public void Awake ()
	{
		// Cached in Awake so references exist before OnSpawned runs for a pooled instance.
		publicAudio = ((GameObject)GameObject.FindWithTag ("PublicAudio")).GetComponent (typeof(AudioController)) as AudioController;
		thisTrans = base.GetComponent (typeof(Transform)) as Transform;
		gl = GameObject.FindWithTag ("GameLogic").GetComponent (typeof(GameLogic)) as GameLogic;
	}
	
	public void Start ()
	{
		
		// Spark and spit prefabs are not looked up here; only OnSpawned fills them, so Attack
		// depends on OnSpawned having run.
		if (enemyPrefab == null)
			enemyPrefab = PoolManager.Pools ["Enemy"].prefabs ["SpiderEnemyDead"];
		if (webBrokePrefab == null)
			webBrokePrefab = PoolManager.Pools ["GamePool"].prefabs ["WebBroke"];
		if (flashPrefab == null)
			flashPrefab = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
		if (flashPrefabNew == null)
			flashPrefabNew = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
		if (bloodPrefab == null)
			bloodPrefab = PoolManager.Pools ["PublicPool"].prefabs ["BloodAnim"];
		if (damagePrefab == null)
			damagePrefab = PoolManager.Pools ["PublicPool"].prefabs ["DamageText"];
		
		// Wink reads the x of the left and right boundaries and the z of the up and down
		// boundaries to keep the teleport target inside the arena.
		boundryUp = ((GameObject)GameObject.Find ("BoundryUp")).GetComponent (typeof(Transform)) as Transform;
		boundryDown = ((GameObject)GameObject.Find ("BoundryDown")).GetComponent (typeof(Transform)) as Transform;
		boundryLeft = ((GameObject)GameObject.Find ("BoundryLeft")).GetComponent (typeof(Transform)) as Transform;
		boundryRight = ((GameObject)GameObject.Find ("BoundryRight")).GetComponent (typeof(Transform)) as Transform;
		
		playerTrans = ((GameObject)GameObject.FindWithTag ("Player")).GetComponent (typeof(Transform)) as Transform;
		playerCtrl = ((PlayerCtrl_Touch)playerTrans.gameObject.GetComponent (typeof(PlayerCtrl_Touch)));

	}
	
	public void Update ()
	{
		if (hpBar_enable)
			HpBarCtrl ();
		Flip ();
		
		if (thisAnim.IsPlaying ("Attack") || thisAnim.IsPlaying ("Show") || thisAnim.IsPlaying ("Hide"))
			isAttack = true;
		else
			isAttack = false;
				
		if (canAtk) {
			if (!isAttack) {
				winkTime += Time.deltaTime;
				atkTime += Time.deltaTime;	
			}
			// Wink needs at least 2 s since the last wink, at least 0.7 s since the last attack
			// and the player within 0.5 units. Stopping it first keeps only one Wink coroutine
			// running under that name.
			if (winkTime >= 2 && atkTime >= 0.7f && !isAttack && Vector3.Distance (thisTrans.position, playerTrans.position) < 0.5f) {
				StopCoroutine ("Wink");
				StartCoroutine ("Wink");
			}
		
			// The layer check blocks attacks while hidden mid-wink. With the int overload of
			// Random.Range the max is exclusive, so the next interval is 3, 4 or 5 seconds.
			if (atkTime >= atkTimeInterval && !isAttack && gameObject.layer == 9) {
				atkTime = 0;
				if (bossMode)
					atkTimeInterval = Random.Range (3, 6);
				else 
					atkTimeInterval = Random.Range (3, 6);
				StartCoroutine ("Attack");
			}
		}

		if (shadowIn) {
			if (shadowSprite.color.a < 1) {
				// At 2.5 alpha per second a full fade takes 0.4 s. The last step can overshoot
				// past 1 or 0 before the flag clears.
				float tempA = shadowSprite.color.a + Time.deltaTime * 2.5f;
				Color tempC = shadowSprite.color;
				tempC.a = tempA;
				shadowSprite.color = tempC;
			} else
				shadowIn = false;
		}
		
		if (shadowOut) {
			if (shadowSprite.color.a > 0) {
				float tempA = shadowSprite.color.a - Time.deltaTime * 2.5f;
				Color tempC = shadowSprite.color;
				tempC.a = tempA;
				shadowSprite.color = tempC;
			} else
				shadowOut = false;
		}
	}
	
	public void Flip ()
	{
		// Only the sign of the x scale changes, mirroring the model toward the player. Attack
		// reads that sign to choose the side its spark and spit spawn on.
		if (playerTrans.position.x < thisTrans.position.x) {
			Vector3 tempS = thisAnimTrans.localScale;
			tempS.x = -0.0009872289f;
			thisAnimTrans.localScale = tempS;
		} else {
			Vector3 tempS = thisAnimTrans.localScale;
			tempS.x = 0.0009872289f;
			thisAnimTrans.localScale = tempS;
		}
	}
	
	public IEnumerator Wink ()
	{
		// Timeline: Hide plays, after 0.5 s the spider drops to layer 14 and fades out, after 1 s
		// more it moves, then Show plays and it returns to layer 9 after 0.3 s, about 1.8 s in
		// all.
		winkTime = 0;
		thisAnim.Stop ("Hurt");
		thisAnim.Stop ("Attack");
		thisAnim.Stop ("Idle");
		thisAnim.Play ("Hide");
		
		float ran = Random.value;
		if (ran >= 0.5f)
			AudioController.Play ("SpiderShow");
		yield return new WaitForSeconds (0.5f);
		
		gameObject.layer = 14;
		shadowOut = true;
		HideHpBar ();
		
		yield return new WaitForSeconds (1);
		
		// The spider crosses to the player's other side at a distance of winkRange-0.3 to
		// winkRange, unless that side has too little room. Example: winkRange 1, player x 2, right
		// boundary x 2.5 gives 0.5 <= 1, so x lands between 1.0 and 1.3, still left of the player.
		if (thisTrans.position.x < playerTrans.position.x) {
			Vector3 tempP = thisTrans.position;
			if (boundryRight.position.x - playerTrans.position.x <= winkRange)
				tempP.x = playerTrans.position.x - Random.Range (winkRange-0.3f, winkRange);
			else
				tempP.x = playerTrans.position.x + Random.Range (winkRange-0.3f, winkRange);
			// Depth is random between just inside the up boundary and just past the down boundary.
			tempP.z = Random.Range (boundryUp.position.z - 0.08f, boundryDown.position.z + 0.06f);
			thisTrans.position = tempP;
		} else {
			Vector3 tempP = thisTrans.position;
			if (playerTrans.position.x - boundryLeft.position.x <= winkRange)
				tempP.x = playerTrans.position.x + Random.Range (winkRange-0.3f, winkRange);
			else 
				tempP.x = playerTrans.position.x - Random.Range (winkRange-0.3f, winkRange);
			tempP.z = Random.Range (boundryUp.position.z - 0.08f, boundryDown.position.z + 0.06f);
			thisTrans.position = tempP;
		}
		
		yield return null;
		
		thisAnim.Play ("Show");
		thisAnim.PlayQueued ("Idle");
		
		shadowIn = true;
		
		ran = Random.value;
		if (ran >= 0.5f)
			AudioController.Play ("SpiderShow");
		
		yield return new WaitForSeconds (0.3f);
		gameObject.layer = 9;
	}
	
	public IEnumerator Attack ()
	{
		// Resetting here, not only in Update, stops Update from re-triggering the attack on the
		// next frame.
		atkTime = 0;
		thisAnim.Stop ("Hurt");
		thisAnim.Play ("Attack");
		AudioController.Play ("SpiderAttack");
		
		if (thisAnimTrans.localScale.x < 0) {
			// The negative x scale means the model faces left, so the spark and spit spawn at
			// negative x offsets. The spark is despawned 0.5 s later.
			sparkInstance = PoolManager.Pools ["GamePool"].Spawn (sparkPrefab,
				thisTrans.position + new Vector3 (-0.068f, 0.063f, 0.03f),
				Quaternion.Euler (35, 0, 0));
			PoolManager.Pools ["GamePool"].Despawn (sparkInstance, 0.5f);
			
			yield return null;
			spitInstance = PoolManager.Pools ["GamePool"].Spawn (spitPrefab,
				thisTrans.position + new Vector3 (-0.068f, 0.075f, 0.052f),
				Quaternion.Euler (35, 0, 0));
		} else {
			sparkInstance = PoolManager.Pools ["GamePool"].Spawn (sparkPrefab,
				thisTrans.position + new Vector3 (0.068f, 0.063f, 0.03f),
				Quaternion.Euler (35, 0, 0));
			PoolManager.Pools ["GamePool"].Despawn (sparkInstance, 0.5f);
			
			yield return null;
			spitInstance = PoolManager.Pools ["GamePool"].Spawn (spitPrefab,
				thisTrans.position + new Vector3 (0.068f, 0.075f, 0.052f),
				Quaternion.Euler (35, 0, 0));
		}
		
		// rr is 1 or 2, so the spark is mirrored or not at even odds. The spark still exists here
		// because its despawn is 0.5 s away.
		int rr = Random.Range (1, 3);
		if (rr == 1) {
			Vector3 tempS = sparkInstance.localScale;
			tempS.x = 1;
			sparkInstance.localScale = tempS;
		} else {
			Vector3 tempS = sparkInstance.localScale;
			tempS.x = -1;
			sparkInstance.localScale = tempS;
		}
		
		yield return new WaitForSeconds (0.75f);
		
		// After the attack, a player still within 0.5 units triggers an immediate wink, ignoring
		// the winkTime cooldown.
		if (Vector3.Distance (thisTrans.position, playerTrans.position) < 0.5f) {
			StopCoroutine ("Wink");
			StartCoroutine ("Wink");
		}
	}
	
	public void SoundFX ()
	{
		
		// Hit and HitFresh always play; SpiderHurt plays when ran is at least 0.6, about 40% of
		// hits.
		AudioController.Play ("Hit");
		AudioController.Play ("HitFresh");
		float ran = Random.value;
		if (ran >= 0.6f)
			AudioController.Play ("SpiderHurt");
	}
	
	/// <summary>
	/// DamageText runs before hp drops, so the number shown is the incoming damage. hp may go
	/// negative; the isDead guard in SpiderDead absorbs repeated calls.
	/// </summary>
	public void ProcessHp (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
		
		SoundFX ();
	}
	
	public void ProcessHpFall (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
		
		SoundFX ();
	}

	public void ProcessHpAir (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
		
		SoundFX ();
	}
	
	/// <summary>
	/// Same as ProcessHp but without SoundFX, as is Electric.
	/// </summary>
	public void ProcessHpAdd (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
	}
	
	public void ProcessHpFreeze (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
		
		SoundFX ();
	}

	public void Electric (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
	}
	
	
	public void IceHurt (int dmg)
	{
		DamageText (dmg);
		hp -= dmg;
		if (hp <= 0)
			StartCoroutine (SpiderDead (dmg));
		
		SoundFX ();
	}
	
	public void DamageText (int damage)
	{
		// Hurt is skipped during Attack, Show and Hide so those animations are not cut off.
		if (!isAttack) {
			thisAnim.Stop ("Hurt");
			thisAnim.Play ("Hurt");
		}
		
		// The offset is rotated by the model's rotation, so the number sits 0.2 above the model in
		// its own frame; it despawns after 0.7 s.
		damageInstance = PoolManager.Pools ["PublicPool"].Spawn (damagePrefab,
			thisAnimTrans.position + thisAnimTrans.rotation * new Vector3 (0, 0.2f, -0.01f),
			thisAnimTrans.rotation);
		
		if (damageInstance != null) {
			
			waveAnimObj.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			
			textMesh = damageInstance.gameObject.GetComponent (typeof(tk2dTextMesh)) as tk2dTextMesh;
			textMesh.text = damage.ToString ();
			
			textMesh.Commit ();
			
			PoolManager.Pools ["PublicPool"].Despawn (damageInstance, 0.7f);
			damageInstance = null;
		}
		
		flashInstance = PoolManager.Pools ["PublicPool"].Spawn (flashPrefab,
			thisAnimTrans.position + new Vector3 (0, 0.1f, 0),
			Quaternion.Euler (0, 0, 0));
		
		flashInstanceNew = PoolManager.Pools ["PublicPool"].Spawn (flashPrefabNew,
			thisAnimTrans.position + new Vector3 (0, 0.1f, 0),
			Quaternion.Euler (0, 0, 0));
		
		if (flashInstance != null)
			PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		if (flashInstanceNew != null)
			PoolManager.Pools ["PublicPool"].Despawn (flashInstanceNew, 0.16f);
			
		flashInstance = null;
		flashInstanceNew = null;
		DamageBlood ();
		
		// Restarting both coroutines on each hit keeps the bar visible 2.5 s after the latest hit
		// and freezes the trailing bar for 0.35 s.
		if (hpBar_enable) {
			StopCoroutine ("ShowHpBar");
			StartCoroutine ("ShowHpBar");
			StopCoroutine ("YieldHp");
			StartCoroutine ("YieldHp");
		}
	}
	
	public void DamageBlood ()
	{
		float ran = Random.value;
		// The blood effect spawns only when ran exceeds 0.6, about 40% of hits.
		if (ran > 0.6f)
			DamageBlood01 ();
	}
	
	public void DamageBlood01 ()
	{
		bloodInstance = PoolManager.Pools ["PublicPool"].Spawn (bloodPrefab,
			thisAnimTrans.position + new Vector3 (0, Random.Range (0.038f, 0.12f), 0.0167f),
			Quaternion.Euler (35, 0, Random.Range (130, -130)));
		
		if (bloodInstance != null) {
			// num is 1 or 2, choosing between a normal and an x-mirrored blood effect at even
			// odds.
			int num = Random.Range (1, 3);
			if (num == 1)
				
				bloodInstance.localScale = new Vector3 (0.58f, 0.58f, 0.58f);
			else
				bloodInstance.localScale = new Vector3 (-0.58f, 0.58f, 0.58f);
			
			if (bloodInstance != null)
				PoolManager.Pools ["PublicPool"].Despawn (bloodInstance, 0.4f);
			bloodInstance = null;
		}
	}
	
	public void FlipL ()
	{
		// FlipL and FlipR are exclusive: each clears the other.
		flipL = true;
		flipR = false;
	}
	
	public void FlipR ()
	{
		flipR = true;
		flipL = false;
	}
	
	public IEnumerator SpiderDead (int damage)
	{
		if (isDead)
			yield break;
		isDead = true;
		// The slot in gl.enemysSub is freed before anything else, so other code reading that array
		// stops seeing this spider at once.
		ArrayRemove ();
		gameObject.layer = 14;
		
		webBrokeInstance = PoolManager.Pools ["GamePool"].Spawn (webBrokePrefab,
			thisAnimTrans.position + new Vector3 (0, 0.3f, 0),
			Quaternion.identity);
		PoolManager.Pools ["GamePool"].Despawn (webBrokeInstance, 0.66f);
		thisAnimRender.enabled = false;
		
		canAtk = false;
		playerCtrl.EnemyKill ();
		
		AudioController.Play ("SpiderHurt");
		
		// The dead-spider instance starts with hp 1. The ProcessHpAir message below passes on the
		// killing damage.
		enemyInstance = PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, thisTrans.position + new Vector3 (0, 0, 0), Quaternion.identity);
		((SpiderEnemyDeadCtrl)enemyInstance.GetComponent (typeof(SpiderEnemyDeadCtrl))).hp = 1;
		
		yield return null;
		
		// These messages go out one frame after the spawn.
		enemyInstance.SendMessage ("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage ("StartHurt", SendMessageOptions.DontRequireReceiver);
		if (flipL)
			enemyInstance.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
		if (flipR)
			enemyInstance.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage ("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		
		yield return null;
		
		// Returning this object to the Enemy pool leads to OnDespawned, which undoes the counters
		// added in OnSpawned.
		PoolManager.Pools ["Enemy"].Despawn (thisTrans);
	}
	
	
	public IEnumerator OnSpawned ()
	{
		// Runs on every spawn from the pool, so all per-life state is reset here rather than in
		// Start.
		ArrayAdd (); 
		gameObject.layer = 14;
		
		atkTime = 0;
		winkTime = 0;
		isDead = false;
		thisAnimRender.enabled = false;
		
		canAtk = false;
		
		if (enemyPrefab == null)
		enemyPrefab = PoolManager.Pools ["Enemy"].prefabs ["SpiderEnemyDead"];
		if (webBrokePrefab == null)
		webBrokePrefab = PoolManager.Pools ["GamePool"].prefabs ["WebBroke"];
		if (flashPrefab == null)
		flashPrefab = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
		if (flashPrefabNew == null)
		flashPrefabNew = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
		if (damagePrefab == null)
		damagePrefab = PoolManager.Pools ["PublicPool"].prefabs ["DamageText"];
		if (sparkPrefab == null)
		sparkPrefab = PoolManager.Pools ["GamePool"].prefabs ["MaggotSpark"];
		if (spitPrefab == null)
		spitPrefab = PoolManager.Pools ["GamePool"].prefabs ["SpiderSpit"];
		
		gl.enemyCountAdd += 1;	
		gl.totleCountAdd += 1;
		// Spawned spiders always start with 60 hp; Difficulty is not called on this path.
		hp = 60;
		maxHp = 60;
		// The bar starts collapsed either way; only an enabled bar also refills its trailing
		// layer.
		if (hpBar_enable) {
			hpBar02.Value = 1.0f;
			Vector3 tempS = hpBarTrans.localScale;
			tempS.y = 0;
			hpBarTrans.localScale = tempS;
			showBar = false;
		} else {
			Vector3 tempS = hpBarTrans.localScale;
			tempS.y = 0;
			hpBarTrans.localScale = tempS;
		}
		
		// The int overload always returns 2 here, so the first attack comes after 2 s of
		// non-attacking time.
		atkTimeInterval = Random.Range (2, 3);
		waveAnim.Play ("Wave");
		// Starts the Wave animation at a random point in its cycle.
		waveAnim ["Wave"].normalizedTime = Random.value;
		Color tempC = shadowSprite.color;
		tempC.a = 0;
		shadowSprite.color = tempC;
		thisAnim.Play ("Show");
		
		thisAnimRender.enabled = true;
		
		shadowIn = true;
		AudioController.Play ("SpiderShow");
		// The spider stays on layer 14 and cannot attack for 0.3 s after appearing, then switches
		// to Idle 0.85 s later.
		yield return new WaitForSeconds (0.3f);
		
		canAtk = true;
		gameObject.layer = 9;
		
		yield return new WaitForSeconds (0.85f);
		thisAnim.Play ("Idle");
	}
	
	public void OnDespawned ()
	{
		bossMode = false;
		// Reverses the enemyCountAdd increment from OnSpawned; totleCountAdd is not decremented.
		gl.enemyCountAdd -= 1;
		gl.KillCountAddAdd ();
	}
	
	public void BossMode ()
	{
		bossMode = true;
	}
	
	public void ArrayAdd ()
	{
		// Takes the first empty of the five slots; if all five are full, this spider is not
		// registered.
		if (gl.enemysSub[0] == null)
			gl.enemysSub [0] = gameObject;
		else if (gl.enemysSub[1] == null)
			gl.enemysSub [1] = gameObject;
		else if (gl.enemysSub[2] == null)
			gl.enemysSub [2] = gameObject;
		else if (gl.enemysSub[3] == null)
			gl.enemysSub [3] = gameObject;
		else if (gl.enemysSub[4] == null)
			gl.enemysSub [4] = gameObject;
	}
	
	public void ArrayRemove ()
	{
		// Clears only the first slot holding this object.
		if (gl.enemysSub[0] == gameObject)
			gl.enemysSub [0] = null;
		else if (gl.enemysSub[1] == gameObject)
			gl.enemysSub [1] = null;
		else if (gl.enemysSub[2] == gameObject)
			gl.enemysSub [2] = null;
		else if (gl.enemysSub[3] == gameObject)
			gl.enemysSub [3] = null;
		else if (gl.enemysSub[4] == gameObject)
			gl.enemysSub [4] = null;
	}
	
	public void Difficulty ()
	{
		// Levels 1 and 2 share the Lv1 value; from level 3 on, level n uses Lv(n-1). Any other
		// level leaves hp and maxHp unchanged.
		if (gl.difficulty == 1) {
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
		}
		
		if (gl.difficulty == 2) {
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
		}
		
		if (gl.difficulty == 3) {
			hp = EnemyAttr.enemy_Hp_Lv2;
			maxHp = EnemyAttr.enemy_Hp_Lv2;
		}
		
		if (gl.difficulty == 4) {
			hp = EnemyAttr.enemy_Hp_Lv3;
			maxHp = EnemyAttr.enemy_Hp_Lv3;
		}
		
		if (gl.difficulty == 5) {
			hp = EnemyAttr.enemy_Hp_Lv4;
			maxHp = EnemyAttr.enemy_Hp_Lv4;
		}
		
		if (gl.difficulty == 6) {
			hp = EnemyAttr.enemy_Hp_Lv5;
			maxHp = EnemyAttr.enemy_Hp_Lv5;
		}
		
		if (gl.difficulty == 7) {
			hp = EnemyAttr.enemy_Hp_Lv6;
			maxHp = EnemyAttr.enemy_Hp_Lv6;
		}
		
		if (gl.difficulty == 8) {
			hp = EnemyAttr.enemy_Hp_Lv7;
			maxHp = EnemyAttr.enemy_Hp_Lv7;
		}
		
		if (gl.difficulty == 9) {
			hp = EnemyAttr.enemy_Hp_Lv8;
			maxHp = EnemyAttr.enemy_Hp_Lv8;
		}
		
		if (gl.difficulty == 10) {
			hp = EnemyAttr.enemy_Hp_Lv9;
			maxHp = EnemyAttr.enemy_Hp_Lv9;
		}

		if (gl.difficulty == 11) {
			hp = EnemyAttr.enemy_Hp_Lv10;
			maxHp = EnemyAttr.enemy_Hp_Lv10;
		}
		
		if (gl.difficulty == 12) {
			hp = EnemyAttr.enemy_Hp_Lv11;
			maxHp = EnemyAttr.enemy_Hp_Lv11;
		}

		if (gl.difficulty == 13) {
			hp = EnemyAttr.enemy_Hp_Lv12;
			maxHp = EnemyAttr.enemy_Hp_Lv12;
		}

		if (gl.difficulty == 14) {
			hp = EnemyAttr.enemy_Hp_Lv13;
			maxHp = EnemyAttr.enemy_Hp_Lv13;
		}

		if (gl.difficulty == 15) {
			hp = EnemyAttr.enemy_Hp_Lv14;
			maxHp = EnemyAttr.enemy_Hp_Lv14;
		}
	}
	
	public void OnDestroy ()
	{
		
	}
	
	public void HpBarCtrl ()
	{
		if (hp != oldHp) {
			// Example: hp 45 with maxHp 60 sets the front bar to 0.75.
			hpBar01.Value = (float)hp / (float)maxHp;
			oldHp = hp;
		}
		
		// The trailing bar eases toward 0.003 below the front bar, so it crosses it and stops
		// instead of approaching forever. At 60 fps, from 1.0 toward 0.747 it moves to about 0.977
		// in one frame.
		if (hpBar02.Value > hpBar01.Value && canHp02)
			hpBar02.Value = Mathf.Lerp (hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		
		if (showBar) {
			// The bar opens or collapses at 8 units per second, clamped to 0.873 or 0, about 0.11
			// s each way.
			if (hpBarTrans.localScale.y < 0.873f) {
				Vector3 tempS = hpBarTrans.localScale;
				tempS.y += Time.deltaTime * 8;
				hpBarTrans.localScale = tempS;
			}
			if (hpBarTrans.localScale.y > 0.873f) {
				Vector3 tempS = hpBarTrans.localScale;
				tempS.y = 0.873f;
				hpBarTrans.localScale = tempS;
			}
		} else {
			if (hpBarTrans.localScale.y > 0f) {
				Vector3 tempS = hpBarTrans.localScale;
				tempS.y -= Time.deltaTime * 8;
				hpBarTrans.localScale = tempS;
			}
			if (hpBarTrans.localScale.y < 0f) {
				Vector3 tempS = hpBarTrans.localScale;
				tempS.y = 0f;
				hpBarTrans.localScale = tempS;
			}
		}
		
		Vector3 tempP = hpBarTrans.position;
		// Only x follows the model; the bar keeps its own y and z.
		tempP.x = thisAnimTrans.position.x;
		hpBarTrans.position = tempP;
	}
	
	public IEnumerator YieldHp ()
	{
		canHp02 = false;
		yield return new WaitForSeconds (0.35f);
		canHp02 = true;
	}
	
	public IEnumerator ShowHpBar ()
	{
		showBar = true;
		yield return new WaitForSeconds (2.5f);
		showBar = false;
	}
	
	public void HideHpBar ()
	{
		// ShowHpBar is stopped first, or it would keep the bar open while the spider is hidden;
		// the bar then collapses at once instead of animating.
		StopCoroutine ("ShowHpBar");
		showBar = false;
		Vector3 tempS = hpBarTrans.localScale;
		tempS.y = 0;
		hpBarTrans.localScale = tempS;
	}
}
