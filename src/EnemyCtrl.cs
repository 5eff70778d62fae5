using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

// The common enemy of the "Enemy" pool ("Enemy06", "Enemy07", "Enemy11", ...), which the decoys
// and the stage flows spawn and then hit through messages. Only what src reads and sends is
// here: hp and the state that ShareAttr, SiegeLogic, SpawnShadow and EnemyLocator read, and the
// messages IsGround, FlipL/R, KillModeTrue, ThrowOutDead, the ProcessHp family, and
// Kill with the messages of the player's finishers (PlayerCtrl_Touch.15).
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
			case 1: SetAttr(EnemyAttr.enemy_Hp_Lv1); break;
			case 2: SetAttr(EnemyAttr.enemy_Hp_Lv2); break;
			case 3: SetAttr(EnemyAttr.enemy_Hp_Lv3); break;
			case 4: SetAttr(EnemyAttr.enemy_Hp_Lv4); break;
			case 5: SetAttr(EnemyAttr.enemy_Hp_Lv5); break;
			case 6: SetAttr(EnemyAttr.enemy_Hp_Lv6); break;
			case 7: SetAttr(EnemyAttr.enemy_Hp_Lv7); break;
			case 8: SetAttr(EnemyAttr.enemy_Hp_Lv8); break;
			case 9: SetAttr(EnemyAttr.enemy_Hp_Lv9); break;
			case 10: SetAttr(EnemyAttr.enemy_Hp_Lv10); break;
			case 11: SetAttr(EnemyAttr.enemy_Hp_Lv11); break;
			case 12: SetAttr(EnemyAttr.enemy_Hp_Lv12); break;
			case 13: SetAttr(EnemyAttr.enemy_Hp_Lv13); break;
			case 14: SetAttr(EnemyAttr.enemy_Hp_Lv14); break;
			case 15: SetAttr(EnemyAttr.enemy_Hp_Lv15); break;
		}
	}

	public virtual void SetAttr(int life)
	{
		hp = life;
		maxHp = life;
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
		animRender.enabled = true;
		thisTransform.gameObject.layer = 9;
	}

	public virtual void OnDespawned()
	{
		gameLogic.enemyCount = gameLogic.enemyCount - 1;
		gameLogic.KillCountAdd();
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

	public virtual void IsGround()
	{
		thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		isGround = true;
	}

	public virtual void FlipL()
	{
		thisAnimTrans.localScale = new Vector3(Mathf.Abs(thisAnimTrans.localScale.x), thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
	}

	public virtual void FlipR()
	{
		thisAnimTrans.localScale = new Vector3(-Mathf.Abs(thisAnimTrans.localScale.x), thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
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
