/*
 * An enemy caught in a web breaks free on any damage message and is replaced by a pooled free
 * enemy, normal or big. The new enemy carries over the stored facing and the incoming damage.
 * While the trapped enemy is visible, Update plays a random shake every few seconds and a cry when
 * the player is near. FlipL and FlipR only set flags that SpawnEnemy reads later. On and Off move
 * the object between layers 9 and 14 while the enemy is still visible.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class WebEnemy : MonoBehaviour
{

	public bool big;
	public int enemyHp;
	public Animation rootAnim;
	public Renderer webRender;
	public SkinnedMeshRenderer enemyRender;
	public BoneAnimation enemyAnim;
	public MeshRenderer shadowRender;
	private Transform thisTrans;
	private Transform playerTrans;
	private GameLogic gl;
	private float shakeTime;
	/// <summary>
	/// The first shake comes after 2 seconds; later intervals are redrawn in Update.
	/// </summary>
	private float shakeTimeInterval = 2f;
	private Transform enemyPrefab;
	private Transform bigEnemyPrefab;
	private Transform enemyInstance;
	private Transform webBrokePrefab;
	private Transform webBrokeInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private int damage;
	private bool flipL;
	private bool flipR;
	private AudioController publicAudio;

	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
	}

	public virtual void Start()
	{
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy06"];
		bigEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
		webBrokePrefab = PoolManager.Pools["GamePool"].prefabs["WebBroke"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		rootAnim.Play("Wave");
		// A random start point keeps separate webs from swaying in step.
		rootAnim["Wave"].normalizedTime = UnityEngine.Random.value;
		enemyAnim.Play("Cry");
	}

	public virtual void Update()
	{
		if(enemyRender.enabled)
		{
			shakeTime = shakeTime + Time.deltaTime;
			if(!(shakeTime < shakeTimeInterval))
			{
				shakeTime = 0f;
				// Integer Random.Range excludes 6, so the next interval is 2 to 5 seconds; i is 1
				// or 2, choosing between the two shakes.
				shakeTimeInterval = UnityEngine.Random.Range(2, 6);
				int i = UnityEngine.Random.Range(1, 3);
				if(i == 1) enemyAnim.Play("Shake01");
				else enemyAnim.Play("Shake02");
				// The else belongs to the inner if, so both cries play only when the player is
				// within 0.5 on x.
				if(!(Mathf.Abs(thisTrans.position.x - playerTrans.position.x) > 0.5f)) if(!big) AudioController.Play("CutEnemyCry");
				else AudioController.Play("CutEnemyCryBig");
			}
		}
	}

	public virtual void FlipL()
	{
		flipL = true;
	}

	public virtual void FlipR()
	{
		flipR = true;
	}

	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitMetal");
	}

	public virtual void ProcessHp(int dmg)
	{
		// All seven damage handlers act the same: they store the amount and start SpawnEnemy.
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void ProcessHpFall(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void ProcessHpAir(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void ProcessHpAdd(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void ProcessHpFreeze(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void Electric(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual void IceHurt(int dmg)
	{
		damage = dmg;
		StartCoroutine(SpawnEnemy());
	}

	public virtual System.Collections.IEnumerator SpawnEnemy()
	{
		// Moving to layer 14 and hiding enemyRender turns off the shakes in Update and makes On
		// and Off do nothing from then on.
		gameObject.layer = 14;
		webRender.enabled = false;
		enemyRender.enabled = false;
		shadowRender.enabled = false;
		rootAnim.Stop();
		enemyAnim.Stop();
		AudioController.Play("SnapOut");
		if(!big)
		{
			// Each pooled web-break effect is despawned by the pool after 0.66 seconds.
			webBrokeInstance = PoolManager.Pools["GamePool"].Spawn(webBrokePrefab, thisTrans.position + new Vector3(0.0038717f, -0.0165761f, -0.0579714f), Quaternion.identity);
			// Scale is set on every spawn because the same pooled prefab serves both sizes, at 1
			// and 1.5.
			webBrokeInstance.localScale = new Vector3(1f, 1f, 1f);
			PoolManager.Pools["GamePool"].Despawn(webBrokeInstance, 0.66f);
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position + new Vector3(0f, 0f, -0.0762677f), Quaternion.identity);
			// When enemyHp is 0, the spawned enemy keeps the hp it already has.
			if(enemyHp != 0)
			{
				MagicEnemyCtrl01 magicEnemyCtrl01 = (MagicEnemyCtrl01)enemyInstance.GetComponent(typeof(MagicEnemyCtrl01));
				magicEnemyCtrl01.hp = enemyHp;
				magicEnemyCtrl01.maxHp = enemyHp;
			}
			// The damage messages reach the new enemy 0.02 seconds after it spawns.
			yield return new WaitForSeconds(0.02f);
			enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
			if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			// A normal enemy gets StartHurt and ProcessHpAir, while a big one gets no StartHurt
			// and receives ProcessHpAirForce.
			enemyInstance.SendMessage("ProcessHpAir", damage, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			webBrokeInstance = PoolManager.Pools["GamePool"].Spawn(webBrokePrefab, thisTrans.position + new Vector3(0.0038717f, -0.0165761f, -0.0579714f), Quaternion.identity);
			webBrokeInstance.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			PoolManager.Pools["GamePool"].Despawn(webBrokeInstance, 0.66f);
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, thisTrans.position + new Vector3(0f, 0f, -0.0762677f), Quaternion.identity);
			if(enemyHp != 0)
			{
				BigEnemyCtrl bigEnemyCtrl = (BigEnemyCtrl)enemyInstance.GetComponent(typeof(BigEnemyCtrl));
				bigEnemyCtrl.hp = enemyHp;
				bigEnemyCtrl.maxHp = enemyHp;
			}
			yield return new WaitForSeconds(0.02f);
			enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
			if(flipL) enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
			if(flipR) enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
			enemyInstance.SendMessage("ProcessHpAirForce", damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void On()
	{
		// Layers switch only while the trapped enemy is still shown, never after it has broken
		// out.
		if(enemyRender.enabled) gameObject.layer = 9;
	}

	public virtual void Off()
	{
		if(enemyRender.enabled) gameObject.layer = 14;
	}

	public virtual void OnDestroy()
	{
		enemyRender = null;
		shadowRender = null;
	}
	public virtual void Main()
	{
	}
}
