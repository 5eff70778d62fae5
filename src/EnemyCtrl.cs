using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

// The common enemy of the "Enemy" pool ("Enemy06", "Enemy07", "Enemy11", ...), which the decoys
// and the stage flows spawn and then hit through messages. Only what src reads and sends is
// here: hp and the state that ShareAttr, SiegeLogic, SpawnShadow and EnemyLocator read, and the
// messages IsGround, FlipL/R, KillModeTrue, ThrowOutDead, the ProcessHp family, and
// Kill with the messages of the player's finishers (PlayerCtrl_Touch.Kills.cs).
// It fights as its siblings do (BombEnemyCtrl, MagicEnemyCtrl01): on its attack turn (AtkStart) it
// walks up beside the hero and strikes him in reach with its level's power; otherwise it walks to
// the siege place that SiegeLogic flags; it laughs and roars with the others, drops from a rope
// (JumpAirMoveX) and lands on its ground, which FallGround lowers.
// A hit follows its siblings (BombEnemyCtrl, ShieldEnemyCtrl): a critical by criRate, hp falls,
// a hurt or a fall; at 0 hp the death is counted once, the body falls, blinks and goes back to
// the pool with its loot.
[System.Serializable]
public class EnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public float groundHeight = 0.1981766f;

	public float shadowRot;

	public bool fall;

	public bool isGround = true;

	public Transform thisAnimTrans;

	private BoneAnimation thisAnim;

	private Renderer animRender;

	public Transform targetTrans;

	public Transform thisTransform;

	public bool siegeLeft01;

	public bool siegeLeft02;

	public bool siegeRight01;

	public bool siegeRight02;

	public bool atkStart;

	public LayerMask hitMask = -1;

	public float moveSpeed = 0.204f;

	private int atk;

	private float atkTime;

	private float atkTimeInterval;

	private bool isAttack;

	private float roarTime;

	private float gravity = 4.5f;

	private float verticalSpeed;

	private float jumpX;

	private float jumpZ;

	private Vector3 movement;

	private SiegeLogic sL;

	private GameLogic gameLogic;

	private CameraCtrl cameraCtrl;

	private PlayerCtrl_Touch playerCtrl;

	private SpawnShadow spawnShadow;

	private EnemyWeapons enemyWeapons;

	private bool firstDead = true;

	private bool killMode;

	private float criBuffer = 2;

	private int dmg;

	private Transform damagePrefab;

	private Transform deadSmokePrefab;

	private Transform coinPrefab;

	private Transform bijouPrefab;

	private Transform foodPrefab;

	private Transform weaponsItemPrefab;

	public virtual void Awake()
	{
		thisTransform = transform;
		thisAnimTrans = transform.Find("EnemyAnim");
		thisAnim = (BoneAnimation)thisAnimTrans.GetComponent(typeof(BoneAnimation));
		animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		enemyWeapons = (EnemyWeapons)GetComponent(typeof(EnemyWeapons));
		sL = (SiegeLogic)GetComponent(typeof(SiegeLogic));
	}

	public virtual void Start()
	{
		targetTrans = GameObject.FindWithTag("Player").transform;
		playerCtrl = (PlayerCtrl_Touch)targetTrans.GetComponent(typeof(PlayerCtrl_Touch));
		damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		weaponsItemPrefab = PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
	}

	/// <summary>
	/// Stats for the level as the siblings take them; a decoy or a stage flow may set hp after the
	/// spawn.
	/// </summary>
	public virtual void Difficulty()
	{
		switch(gameLogic.difficulty)
		{
			case 1: SetAttr(EnemyAttr.enemy_Hp_Lv1, EnemyAttr.enemy_Power_Lv1, EnemyAttr.enemy_AtkInterval_Lv1); break;
			case 2: SetAttr(EnemyAttr.enemy_Hp_Lv2, EnemyAttr.enemy_Power_Lv2, EnemyAttr.enemy_AtkInterval_Lv2); break;
			case 3: SetAttr(EnemyAttr.enemy_Hp_Lv3, EnemyAttr.enemy_Power_Lv3, EnemyAttr.enemy_AtkInterval_Lv3); break;
			case 4: SetAttr(EnemyAttr.enemy_Hp_Lv4, EnemyAttr.enemy_Power_Lv4, EnemyAttr.enemy_AtkInterval_Lv4); break;
			case 5: SetAttr(EnemyAttr.enemy_Hp_Lv5, EnemyAttr.enemy_Power_Lv5, EnemyAttr.enemy_AtkInterval_Lv5); break;
			case 6: SetAttr(EnemyAttr.enemy_Hp_Lv6, EnemyAttr.enemy_Power_Lv6, EnemyAttr.enemy_AtkInterval_Lv6); break;
			case 7: SetAttr(EnemyAttr.enemy_Hp_Lv7, EnemyAttr.enemy_Power_Lv7, EnemyAttr.enemy_AtkInterval_Lv7); break;
			case 8: SetAttr(EnemyAttr.enemy_Hp_Lv8, EnemyAttr.enemy_Power_Lv8, EnemyAttr.enemy_AtkInterval_Lv8); break;
			case 9: SetAttr(EnemyAttr.enemy_Hp_Lv9, EnemyAttr.enemy_Power_Lv9, EnemyAttr.enemy_AtkInterval_Lv9); break;
			case 10: SetAttr(EnemyAttr.enemy_Hp_Lv10, EnemyAttr.enemy_Power_Lv10, EnemyAttr.enemy_AtkInterval_Lv10); break;
			case 11: SetAttr(EnemyAttr.enemy_Hp_Lv11, EnemyAttr.enemy_Power_Lv11, EnemyAttr.enemy_AtkInterval_Lv11); break;
			case 12: SetAttr(EnemyAttr.enemy_Hp_Lv12, EnemyAttr.enemy_Power_Lv12, EnemyAttr.enemy_AtkInterval_Lv12); break;
			case 13: SetAttr(EnemyAttr.enemy_Hp_Lv13, EnemyAttr.enemy_Power_Lv13, EnemyAttr.enemy_AtkInterval_Lv13); break;
			case 14: SetAttr(EnemyAttr.enemy_Hp_Lv14, EnemyAttr.enemy_Power_Lv14, EnemyAttr.enemy_AtkInterval_Lv14); break;
			case 15: SetAttr(EnemyAttr.enemy_Hp_Lv15, EnemyAttr.enemy_Power_Lv15, EnemyAttr.enemy_AtkInterval_Lv15); break;
		}
	}

	public virtual void SetAttr(int life, int power, float interval)
	{
		hp = life;
		maxHp = life;
		atk = Random.Range(power - 1, power + 1);
		atkTimeInterval = Random.Range(interval, interval + 0.5f);
	}

	public virtual void OnSpawned()
	{
		StopAllCoroutines();
		Difficulty();
		ArrayAdd();
		gameLogic.enemyCount = gameLogic.enemyCount + 1;
		gameLogic.totleCount = gameLogic.totleCount + 1;
		firstDead = true;
		fall = false;
		killMode = false;
		atkTime = 0;
		roarTime = 0;
		verticalSpeed = 0;
		jumpX = 0;
		jumpZ = 0;
		animRender.enabled = true;
		thisTransform.gameObject.layer = 9;
	}

	public virtual void OnDespawned()
	{
		gameLogic.enemyCount = gameLogic.enemyCount - 1;
		gameLogic.KillCountAdd();
		atkStart = false;
	}

	public virtual void ArrayAdd()
	{
		for(int i = 0; i < 5; i++)
		{
			if(gameLogic.enemys[i] == null)
			{
				gameLogic.enemys[i] = thisTransform.gameObject;
				break;
			}
		}
	}

	public virtual void ArrayRemove()
	{
		for(int i = 0; i < 5; i++)
		{
			if(gameLogic.enemys[i] == thisTransform.gameObject)
			{
				gameLogic.enemys[i] = null;
				break;
			}
		}
	}

	/// <summary>
	/// In the air it falls on (drifting as it jumped) until it lands on groundHeight; on the ground,
	/// while it stands and lives, it faces its target, waits to roar and walks as ProcessAI says.
	/// </summary>
	public virtual void Update()
	{
		isAttack = thisAnim.IsPlaying("Attack01r") || thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Hurt01")
			|| thisAnim.IsPlaying("Laugh") || thisAnim.IsPlaying("Roar") || thisAnim.IsPlaying("JumpBuffter");
		if(!isGround)
		{
			verticalSpeed -= gravity * Time.deltaTime;
			thisTransform.Translate(new Vector3(jumpX, verticalSpeed, jumpZ) * Time.deltaTime * 0.2f);
		}
		if(thisTransform.position.y <= groundHeight)
		{
			if(!isGround && thisAnim.IsPlaying("Jump"))
			{
				thisAnim["JumpBuffter"].speed = 1.5f;
				thisAnim.Play("JumpBuffter");
				AudioController.Play("FootStep");
			}
			IsGround();
			verticalSpeed = 0;
			jumpX = 0;
			jumpZ = 0;
		}
		else
			isGround = false;
		if(isGround && !fall && hp > 0)
		{
			DoRoar();
			FlipCharacter();
			ProcessAI();
		}
	}

	/// <summary>
	/// On its attack turn it runs to stand 0.22 beside the hero and strikes once in reach (0.23 in x,
	/// 0.02 in z) when its attack interval has passed; else it runs to the siege place flagged.
	/// </summary>
	public virtual void ProcessAI()
	{
		movement = Vector3.zero;
		if(atkStart)
		{
			if(!isAttack)
				atkTime += Time.deltaTime;
			float side = thisTransform.position.x <= targetTrans.position.x ? -0.22f : 0.22f;
			if(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.23f && Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.02f)
			{
				if(atkTime >= atkTimeInterval && !isAttack && (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31))
					StartCoroutine("Attack01");
			}
			else
				movement = new Vector3(targetTrans.position.x + side - thisTransform.position.x, 0, targetTrans.position.z - thisTransform.position.z);
		}
		else if(siegeLeft01)
		{
			movement = new Vector3(sL.left01.x - thisTransform.position.x, 0, sL.left01.z - thisTransform.position.z);
			if(thisTransform.position.x <= sL.left01.x + 0.01f) siegeLeft01 = false;
		}
		else if(siegeLeft02)
		{
			movement = new Vector3(sL.left02.x - thisTransform.position.x, 0, sL.left02.z - thisTransform.position.z);
			if(thisTransform.position.x <= sL.left02.x + 0.01f) siegeLeft02 = false;
		}
		else if(siegeRight01)
		{
			movement = new Vector3(sL.right01.x - thisTransform.position.x, 0, sL.right01.z - thisTransform.position.z);
			if(thisTransform.position.x >= sL.right01.x - 0.01f) siegeRight01 = false;
		}
		else if(siegeRight02)
		{
			movement = new Vector3(sL.right02.x - thisTransform.position.x, 0, sL.right02.z - thisTransform.position.z);
			if(thisTransform.position.x >= sL.right02.x - 0.01f) siegeRight02 = false;
		}
		if(isAttack)
			return;
		if(movement != Vector3.zero)
		{
			thisTransform.position += movement.normalized * moveSpeed * Time.deltaTime;
			thisAnim.CrossFade("Run", 0.2f);
		}
		else
			thisAnim.CrossFade("Idle", 0.2f);
	}

	/// <summary>
	/// Faces its target while not attacking: a positive x scale faces right.
	/// </summary>
	public virtual void FlipCharacter()
	{
		if(isAttack)
			return;
		if(thisTransform.position.x < targetTrans.position.x)
			FlipR();
		else if(thisTransform.position.x > targetTrans.position.x)
			FlipL();
	}

	/// <summary>
	/// The swing, as BombEnemyCtrl.Attack01: the wind-up, then a sphere swept 0.4 across the body
	/// toward its facing; the hero in it is hit from that side with atk.
	/// </summary>
	public virtual IEnumerator Attack01()
	{
		atkTime = 0;
		thisAnim.Play("Attack01r", PlayMode.StopAll);
		yield return new WaitForSeconds(thisAnim["Attack01r"].length);
		AudioController.Play("Swish");
		thisAnim.Play("Attack01", PlayMode.StopAll);
		bool right = thisAnimTrans.localScale.x > 0;
		RaycastHit[] hits = Physics.SphereCastAll(thisTransform.position + new Vector3(right ? -0.15f : 0.15f, 0.1f, 0), 0.09f, right ? Vector3.right : Vector3.left, 0.4f, hitMask.value);
		for(int i = 0; i < hits.Length; i++)
		{
			if(hits[i].collider.gameObject.layer == 10)
			{
				hits[i].collider.SendMessage(right ? "ProcessHpL" : "ProcessHpR", atk, SendMessageOptions.DontRequireReceiver);
				hits[i].collider.SendMessage("StageAtk", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void AtkStart()
	{
		atkStart = true;
	}

	/// <summary>
	/// Idle for 10 to 14 s, it roars four times in five; every listed enemy then starts its wait
	/// again (RoarRecover), so no two roar together.
	/// </summary>
	public virtual void DoRoar()
	{
		if(!isAttack)
			roarTime += Time.deltaTime;
		if(roarTime >= Random.Range(10, 15))
		{
			roarTime = 0;
			gameLogic.EnemyRoarRecover();
			if(Random.value >= 0.2f)
			{
				thisAnim.Play("Roar");
				AudioController.Play("EnemyRoar");
			}
		}
	}

	public virtual void RoarRecover()
	{
		roarTime = 0;
	}

	public virtual void Laugh()
	{
		if(!isAttack && !fall)
		{
			thisAnim.Play("Laugh");
			AudioController.Play("EnemyLaugh");
		}
	}

	/// <summary>
	/// The floor gave way: it lands on the ground below from now on.
	/// </summary>
	public virtual void FallGround()
	{
		groundHeight = -2;
	}

	/// <summary>
	/// Dropped from a rope (RopeEnemy): it leaps off with x drift and toward the front, as
	/// MagicEnemyCtrl01.JumpAirMoveX, and falls to its ground.
	/// </summary>
	public virtual void JumpAirMoveX(float x)
	{
		if(!fall && !thisAnim.IsPlaying("JumpBuffter"))
		{
			StopCoroutine("Attack01");
			jumpX = x;
			jumpZ = -1f;
			thisAnim["Jump"].speed = 1.3f;
			thisAnim.Play("Jump");
			verticalSpeed = 0.8f;
			isGround = false;
		}
	}

	public virtual void IsGround()
	{
		thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		isGround = true;
	}

	public virtual void FlipL()
	{
		thisAnimTrans.localScale = new Vector3(-Mathf.Abs(thisAnimTrans.localScale.x), thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
	}

	public virtual void FlipR()
	{
		thisAnimTrans.localScale = new Vector3(Mathf.Abs(thisAnimTrans.localScale.x), thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
	}

	/// <summary>
	/// Sent by the stage flow on a fresh spawn: layer 12, as MagicEnemyCtrl01 uses while killMode
	/// is on.
	/// </summary>
	public virtual void KillModeTrue()
	{
		killMode = true;
		gameObject.layer = 12;
	}

	/// <summary>
	/// Sent by the player's dodge-catch (PlayerCtrl_Touch.CatchCast), which reaches only an enemy
	/// on the kill-mode layer: the player finishes it with one of his finishers Kill01 to Kill04.
	/// </summary>
	public virtual void Kill()
	{
		StopAllCoroutines();
		playerCtrl.StartCoroutine("Kill0" + Random.Range(1, 5), thisTransform);
	}

	// The finisher's messages to the held enemy: Hp0 first, the strikes, then the behead ends it.
	public virtual void Hp0()
	{
		hp = 0;
		gameObject.layer = 14;
		thisAnim.Play("Cought", PlayMode.StopAll);
	}

	public virtual void ProcessHpKill() { thisAnim.Play("KillShake", PlayMode.StopAll); }

	public virtual void KillShake() { thisAnim.Play("KillShake", PlayMode.StopAll); }

	public virtual void KillShake02() { thisAnim.Play("KillShake02", PlayMode.StopAll); }

	public virtual void KillFall() { thisAnim.Play("KillFall", PlayMode.StopAll); }

	public virtual void ProcessHpKillDead() { thisAnim.Play("KillDead", PlayMode.StopAll); }

	public virtual void ProcessHpKillDead02() { thisAnim.Play("KillDead", PlayMode.StopAll); }

	public virtual void ProcessHpKillDeadBehead()
	{
		if(firstDead)
			FirstDeadDo(true);
		StopCoroutine("ApplyDamageFallDead");
		StartCoroutine("ApplyDamageFallDead");
	}

	public virtual void ProcessHp(int damage)
	{
		TakeHit(damage, false);
	}

	public virtual void ProcessHpAir(int damage)
	{
		TakeHit(damage, true);
	}

	public virtual void ProcessHpAirForce(int damage)
	{
		TakeHit(damage, true);
	}

	public virtual void ProcessHpFall(int damage)
	{
		TakeHit(damage, true);
	}

	/// <summary>
	/// The common path of the ProcessHp family, as in BombEnemyCtrl.ProcessHp: a critical when
	/// Random.value &lt; criRate, hp falls only while it is above 0, the death is counted once.
	/// </summary>
	public virtual void TakeHit(int damage, bool knockDown)
	{
		gameLogic.StopCoroutine("HitIncrease");
		gameLogic.StartCoroutine("HitIncrease", 1);
		if(Random.value < gameLogic.criRate)
		{
			dmg = (int)(damage * criBuffer);
			DamageText(dmg, true);
		}
		else
		{
			dmg = damage;
			DamageText(dmg, false);
		}
		if(hp > 0)
			hp -= dmg;
		if(hp > 0)
		{
			if(knockDown || !isGround)
			{
				StopCoroutine("ApplyDamageFall");
				StartCoroutine("ApplyDamageFall");
			}
			else
				thisAnim.Play("Hurt01", PlayMode.StopAll);
		}
		else
		{
			if(firstDead)
				FirstDeadDo(true);
			StopCoroutine("ApplyDamageFall");
			StopCoroutine("ApplyDamageFallDead");
			StartCoroutine("ApplyDamageFallDead");
		}
	}

	/// <summary>
	/// Thrown out dead by a cut scene (Stage09Flow sets hp to 0 first): no beheading, no kill
	/// trophy.
	/// </summary>
	public virtual void ThrowOutDead(int damage)
	{
		DamageText(damage, false);
		if(hp > 0)
			hp -= damage;
		if(firstDead)
			FirstDeadDo(false);
		StopCoroutine("ApplyDamageFall");
		StopCoroutine("ApplyDamageFallDead");
		StartCoroutine("ApplyDamageFallDead");
	}

	public virtual void DamageText(int damage, bool cri)
	{
		Transform damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + new Vector3(0, 0.2f, -0.01f), Quaternion.identity);
		if(damageInstance != null)
		{
			if(cri)
			{
				damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
				cameraCtrl.Shake04();
			}
			tk2dTextMesh textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, cri ? 2.2f : 0.7f);
		}
		siegeLeft01 = false;
		siegeLeft02 = false;
		siegeRight01 = false;
		siegeRight02 = false;
	}

	/// <summary>
	/// Once per death, as the siblings do it: leave the slot, drop the locator, shake, and count
	/// the kill for the player.
	/// </summary>
	public virtual void FirstDeadDo(bool byPlayer)
	{
		ArrayRemove();
		gameObject.SendMessage("DespawnLocator", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		if(byPlayer)
			playerCtrl.EnemyKill();
		firstDead = false;
	}

	public virtual IEnumerator ApplyDamageFall()
	{
		fall = true;
		thisAnim.Play("Fall01", PlayMode.StopAll);
		yield return new WaitForSeconds(0.8f);
		thisAnim.Play("FallDown", PlayMode.StopAll);
		yield return new WaitForSeconds(0.5f);
		fall = false;
		gameObject.layer = killMode ? 12 : 9;
	}

	public virtual IEnumerator ApplyDamageFallDead()
	{
		fall = true;
		gameObject.layer = 14;
		thisAnim.Play("Fall01", PlayMode.StopAll);
		yield return new WaitForSeconds(0.8f);
		thisAnim.Play("FallDownDead", PlayMode.StopAll);
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(Twink());
	}

	/// <summary>
	/// Blinks, goes back to the "Enemy" pool with its shadow, and leaves dead smoke and its loot:
	/// food 1/6, a bijou 1/6, a coin 4/6, and a weapon one time in twenty while gl allows drops.
	/// </summary>
	public virtual IEnumerator Twink()
	{
		for(int i = 0; i < 8; i++)
		{
			animRender.enabled = !animRender.enabled;
			yield return new WaitForSeconds(0.06f);
		}
		animRender.enabled = true;
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		Transform deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.identity);
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);
		int f = Random.Range(0, 6);
		if(f == 0)
			PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position, Quaternion.identity);
		else if(f == 1)
			PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position, Quaternion.identity);
		else
			PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position, Quaternion.identity);
		if(gameLogic.canDropWeapons && Random.value > 0.95f)
		{
			Transform weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, thisTransform.position, Quaternion.identity);
			weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
		}
	}
}
