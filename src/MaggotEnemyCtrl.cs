/*
 * Drives one pooled maggot enemy from spawn to death. When the pool spawns it, OnSpawned resolves
 * references, registers the object in a 15-slot shared array on GameLogic, plays a show animation
 * and enables the AI after 0.79 seconds. Each frame Update either wanders toward random points or
 * lunges while an attack animation plays, and a randomized timer starts a melee attack when the
 * player is close. Damage messages lower hp, show a pooled damage number and flashes, and reaching
 * zero unregisters the object, notifies GameLogic and returns it to the pool.
 */
using System.Collections;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;

[System.Serializable]
public class MaggotEnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// The cached references are looked up in OnSpawned only while null, so a pooled instance keeps
	/// them across reuse.
	/// </summary>
	Transform thisTrans;
	BoneAnimation thisAnim;
	Transform thisAnimTrans;
	Transform playerTrans;
	GameLogic gameLogic;
	Transform boundaryUp;
	Transform boundaryDown;
	/// <summary>
	/// Set by Attack, then re-synced every frame from whether an attack animation is playing.
	/// </summary>
	bool isAttack = false;
	float atkTime = 0f;
	float atkTimeInterval;
	public float atkTimeIntervalMin;
	public float atkTimeIntervalMax;
	AudioController publicAudio;
	AudioController thisAudio;
	/// <summary>
	/// Stays false during the spawn animation, so Update does nothing until OnSpawned's delay ends.
	/// </summary>
	bool ai;
	public LayerMask hitMask;
	public float moveSpeed;
	public int hpSet;
	public int hp;
	public float moveRange;
	Vector3 movePos;
	/// <summary>
	/// Both start at zero, so the first ProcessMovement call picks a target at once.
	/// </summary>
	float movePosTime = 0f;
	float movePosInterval = 0f;
	Vector3 movement;
	public float movePosIntervalMin;
	public float movePosIntervalMax;
	RaycastHit[] hits;
	RaycastHit hit;
	/// <summary>
	/// Rolled on each spawn by Random.Range(4, 6), giving 4 or 5.
	/// </summary>
	int power;
	//dmg
	Transform damagePrefab;
	Transform damageInstance;
	Transform flashPrefab;
	Transform flashInstance;
	Transform flashPrefabNew;
	Transform flashInstanceNew;
	tk2dTextMesh textMesh;
	Transform sparkPrefab;
	Transform sparkInstance;
	public void Awake()
	{
	}

	public void Start()
	{


	}

	public void Update()
	{

		if (ai)
		{
			if (!isAttack)
				ProcessMovement();
			else
			{

				// While attacking, the maggot lunges the way it faces: a non-negative x scale
				// means it moves toward -x. The speed is tripled, so moveSpeed 0.5 gives 1.5 units
				// per second, or 0.025 per frame at 60 fps.
				if (thisAnimTrans.localScale.x >= 0)
					movement = new Vector3(-1, 0, 0);
				else
					movement = new Vector3(1, 0, 0);

				movement.Normalize();

				movement.x = movement.x * (moveSpeed * 3);
				movement.z = movement.z * (moveSpeed * 3);

				movement *= Time.deltaTime;

				thisTrans.Translate(movement);

			}
			// if isAttacking

			if (thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Attack02"))
			{
				// This keeps isAttack true for as long as either attack clip runs and clears it
				// when the clip ends, which returns the maggot to wandering.
				if (!isAttack)
					isAttack = true;
			}
			else if (isAttack)
				isAttack = false;


			// real attack
			if (!isAttack)
			{
				// The attack timer only advances while not attacking.
				atkTime += Time.deltaTime;

				if (atkTime >= atkTimeInterval)
				{
					atkTime = 0;
					// The player must be within 0.2 on x and 0.1 on z. atkTime is reset even when
					// this test fails, so the next range check waits a whole new interval.
					if (Mathf.Abs((playerTrans.position.x - thisTrans.position.x)) <= 0.2f && Mathf.Abs((playerTrans.position.z - thisTrans.position.z)) <= 0.1f)
					{
						Attack();
					}

					atkTimeInterval = Random.Range(atkTimeIntervalMin, atkTimeIntervalMax);
				}
			}
		}
	}

	public void ProcessMovement()
	{
		movePosTime += Time.deltaTime;

		if (movePosTime >= movePosInterval)
		{
			movePosTime = 0;
			// Each elapsed interval picks a new wait and a target offset drawn uniformly from
			// ±moveRange on x and z, with a fixed height.
			movePosInterval = Random.Range(movePosIntervalMin, movePosIntervalMax);
			movePos = new Vector3(thisTrans.position.x + Random.Range(-moveRange, moveRange), .1981766f, thisTrans.position.z + Random.Range(-moveRange, moveRange));

			// The sprite is flipped to face the target: negative x scale for targets at larger x,
			// positive for smaller x. An equal x leaves the facing unchanged.
			if (movePos.x > thisTrans.position.x)
			{
				if (thisAnimTrans.localScale.x > 0)
				{
					Vector3 scal = thisAnimTrans.localScale;
					scal.x = -0.001021114f;
					thisAnimTrans.localScale = scal;
				}

			}
			else if (movePos.x < thisTrans.position.x)
			{
				if (thisAnimTrans.localScale.x < 0)
				{
					Vector3 scal = thisAnimTrans.localScale;
					scal.x = 0.001021114f;
					thisAnimTrans.localScale = scal;
				}
			}
		}

		movement = thisTrans.TransformDirection(movePos.x - thisTrans.position.x, 0, movePos.z - thisTrans.position.z);
		// Normalizing makes the speed independent of how far away the target is.
		movement.Normalize();

		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;

		movement *= Time.deltaTime;

		// Movement stops within 0.01 units of the target, and the maggot then waits until the next
		// interval picks a new point.
		if (Vector3.Distance(thisTrans.position, movePos) > 0.01f)
			thisTrans.Translate(movement);
	}

	public void Attack()
	{
		// The int overload excludes its upper bound, so this yields 1 or 2.
		int i = Random.Range(1, 3);

		if (i == 1)
			thisAnim.Play("Attack01");
		else
			thisAnim.Play("Attack02");

		AudioController.Play("SlimeCall");

		isAttack = true;

		// The maggot turns to face the player. The sphere (radius 0.09) starts 0.1 behind it and
		// sweeps 0.25 toward the player, so its center travels from x-0.1 to x+0.15.
		if (playerTrans.position.x > thisTrans.position.x)
		{
			Vector3 scal = thisAnimTrans.localScale;
			scal.x = -0.001021114f;
			thisAnimTrans.localScale = scal;

			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-.1f, 0, 0), .09f, Vector3.right, .25f, hitMask.value);

			for (int i1 = 0; i1 < hits.Length; i1++)
			{
				hit = hits[i1];

				// Hits are routed by layer: one layer gets a side-specific hp message, the other a
				// flip plus ProcessHp. With DontRequireReceiver, a collider that has no such
				// handler is skipped silently.
				if (hit.collider.gameObject.layer == 10)
					hit.collider.SendMessage("ProcessHpL", power, SendMessageOptions.DontRequireReceiver);
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", power, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			Vector3 scal = thisAnimTrans.localScale;
			scal.x = 0.001021114f;
			thisAnimTrans.localScale = scal;

			hits = Physics.SphereCastAll(thisTrans.position + new Vector3(.1f, 0, 0), .09f, Vector3.left, .25f, hitMask.value);

			for (int i1 = 0; i1 < hits.Length; i1++)
			{
				hit = hits[i1];

				if (hit.collider.gameObject.layer == 10)
					hit.collider.SendMessage("ProcessHpR", power, SendMessageOptions.DontRequireReceiver);
				else if (hit.collider.gameObject.layer == 24)
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", power, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// Shows the number, subtracts, and dies at zero or below. For example, hpSet 10 and hits of 4
	/// leave 6, then 2, then -2, which calls Dead.
	/// </summary>
	public void ProcessHp(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	/// <summary>
	/// Same effect as ProcessHp under another message name.
	/// </summary>
	public void ProcessHpFall(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	/// <summary>
	/// Same effect as ProcessHp.
	/// </summary>
	public void ProcessHpAir(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	/// <summary>
	/// Same effect as ProcessHp.
	/// </summary>
	public void ProcessHpAdd(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	/// <summary>
	/// Same effect as ProcessHp.
	/// </summary>
	public void ProcessHpFreeze(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}


	/// <summary>
	/// Same effect as ProcessHp.
	/// </summary>
	public void Electric(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	/// <summary>
	/// Same effect as ProcessHp.
	/// </summary>
	public void IceHurt(int dmg)
	{
		this.DamageText(dmg);

		hp -= dmg;

		if (hp <= 0)
		{
			Dead();
		}
	}

	public void DamageText(int damage)
	{
		// The text spawns 0.1 above and 0.01 in front of the body, offset by the animation's
		// rotation.
		damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position + thisAnimTrans.rotation * new Vector3(0.0f, 0.1f, -.01f), thisAnimTrans.rotation);

		if (damageInstance != null)
		{
			// Reaches any CoolFlash handler on this object's own components.
			gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);


			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			// A tk2dTextMesh rebuilds its mesh from the new text only after Commit.
			textMesh.Commit();

			// Pooled instances are returned on a timer instead of destroyed: the text after 0.7 s
			// and the two flashes after 0.4166667 s and 0.16 s.
			PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);

			damageInstance = null;
		}


		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 00, 0));
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 00, 0));

		if (flashInstance != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);

		if (flashInstanceNew != null)
			PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);

		flashInstance = null;
		flashInstanceNew = null;

	}

	public void SoundFX()
	{
		// This gives a 30% chance of HitGround instead of Hit and a 20% chance of an extra
		// SlimeCall, and SlimeHurt plays every time.
		float k = Random.value;

		if (k >= 0.7f)
			AudioController.Play("HitGround");
		else
			AudioController.Play("Hit");

		float l = Random.value;

		if (l >= 0.8f)
			AudioController.Play("SlimeCall");

		AudioController.Play("SlimeHurt");

	}

	public void Dead()
	{
		//set layer to dead
		gameObject.layer = 14;
		//check array
		ArrayRemove();

		gameLogic.gameObject.SendMessage("KillMaggot", SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["Enemy"].Despawn(thisTrans);

		// spawn spark
		sparkInstance = PoolManager.Pools["GamePool"].Spawn(sparkPrefab, thisTrans.position, Quaternion.Euler(0, 0, 0));
		// The spark is mirrored on x half the time for visual variety.
		float sparkScaleX = sparkInstance.localScale.x;
		float k = Random.value;

		if (k > 0.5f)
		{
			Vector3 scal = sparkInstance.localScale;
			scal.x = -sparkScaleX;
			sparkInstance.localScale = scal;
		}

		PoolManager.Pools["GamePool"].Despawn(sparkInstance, 0.6f);
		AudioController.Play("SlimeCall");


	}


	/// <summary>
	/// Fills the first empty slot from 0 to 14. If all 15 are occupied, this object is not
	/// registered.
	/// </summary>
	public void ArrayAdd()
	{
		if (gameLogic.enemysSub[0] == null)
			gameLogic.enemysSub[0] = gameObject;
		else if (gameLogic.enemysSub[1] == null)
			gameLogic.enemysSub[1] = gameObject;
		else if (gameLogic.enemysSub[2] == null)
			gameLogic.enemysSub[2] = gameObject;
		else if (gameLogic.enemysSub[3] == null)
			gameLogic.enemysSub[3] = gameObject;
		else if (gameLogic.enemysSub[4] == null)
			gameLogic.enemysSub[4] = gameObject;
		else if (gameLogic.enemysSub[5] == null)
			gameLogic.enemysSub[5] = gameObject;
		else if (gameLogic.enemysSub[6] == null)
			gameLogic.enemysSub[6] = gameObject;
		else if (gameLogic.enemysSub[7] == null)
			gameLogic.enemysSub[7] = gameObject;
		else if (gameLogic.enemysSub[8] == null)
			gameLogic.enemysSub[8] = gameObject;
		else if (gameLogic.enemysSub[9] == null)
			gameLogic.enemysSub[9] = gameObject;
		else if (gameLogic.enemysSub[10] == null)
			gameLogic.enemysSub[10] = gameObject;
		else if (gameLogic.enemysSub[11] == null)
			gameLogic.enemysSub[11] = gameObject;
		else if (gameLogic.enemysSub[12] == null)
			gameLogic.enemysSub[12] = gameObject;
		else if (gameLogic.enemysSub[13] == null)
			gameLogic.enemysSub[13] = gameObject;
		else if (gameLogic.enemysSub[14] == null)
			gameLogic.enemysSub[14] = gameObject;
	}

	/// <summary>
	/// Clears only the first slot that holds this object.
	/// </summary>
	public void ArrayRemove()
	{
		if (gameLogic.enemysSub[0] == gameObject)
			gameLogic.enemysSub[0] = null;
		else if (gameLogic.enemysSub[1] == gameObject)
			gameLogic.enemysSub[1] = null;
		else if (gameLogic.enemysSub[2] == gameObject)
			gameLogic.enemysSub[2]=null;
		else if (gameLogic.enemysSub[3] == gameObject)
			gameLogic.enemysSub[3] = null;
		else if (gameLogic.enemysSub[4] == gameObject)
			gameLogic.enemysSub[4] = null;
		else if (gameLogic.enemysSub[5] == gameObject)
			gameLogic.enemysSub[5] = null;
		else if (gameLogic.enemysSub[6] == gameObject)
			gameLogic.enemysSub[6] = null;
		else if (gameLogic.enemysSub[7] == gameObject)
			gameLogic.enemysSub[7] = null;
		else if (gameLogic.enemysSub[8] == gameObject)
			gameLogic.enemysSub[8] = null;
		else if (gameLogic.enemysSub[9] == gameObject)
			gameLogic.enemysSub[9] = null;
		else if (gameLogic.enemysSub[10] == gameObject)
			gameLogic.enemysSub[10] = null;
		else if (gameLogic.enemysSub[11] == gameObject)
			gameLogic.enemysSub[11] = null;
		else if (gameLogic.enemysSub[12] == gameObject)
			gameLogic.enemysSub[12] = null;
		else if (gameLogic.enemysSub[13] == gameObject)
			gameLogic.enemysSub[13] = null;
		else if (gameLogic.enemysSub[14] == gameObject)
			gameLogic.enemysSub[14] = null;
	}

	/// <summary>
	/// PoolManager sends this message on each spawn. Everything here runs again for every reuse, so
	/// hp, power and the attack interval are reset.
	/// </summary>
	public IEnumerator OnSpawned()
	{
		if (gameLogic == null)
			gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		if (thisTrans == null)
			thisTrans = (Transform)GetComponent(typeof(Transform));
		if (thisAnim == null)
			thisAnim = (BoneAnimation)transform.Find("MaggotAnim").GetComponent(typeof(BoneAnimation));
		if (thisAnimTrans == null)
			thisAnimTrans = (Transform)thisAnim.gameObject.GetComponent(typeof(Transform));
		if (playerTrans == null)
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		if (damagePrefab == null)
			damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		if (flashPrefab == null)
			flashPrefab = PoolManager.Pools["GamePool"].prefabs["AtkFlashNoBlood"];
		if (flashPrefabNew == null)
			flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		if (sparkPrefab == null)
			sparkPrefab = PoolManager.Pools["GamePool"].prefabs["MaggotSpark"];
		if (boundaryUp == null)
			boundaryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		if (boundaryDown == null)
			boundaryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		if (publicAudio == null)
			publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		if (thisAudio == null)
			thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		// add array
		ArrayAdd();
		// enemyCountAdd is decremented again in OnDespawned, while totleCountAdd only grows.
		gameLogic.enemyCountAdd += 1;
		gameLogic.totleCountAdd += 1;
		// set hp
		hp = hpSet;

		// set power
		power = Random.Range(4, 6);
		atkTimeInterval = Random.Range(atkTimeIntervalMin, atkTimeIntervalMax);

		int i = Random.Range(1, 3);

		if (i == 1)
			thisAnim.Play("Show01");
		else
			thisAnim.Play("Show02");

		StartCoroutine(CallSfx());

		// During the show animation the object sits on the same layer Dead uses and the AI is off.
		// After 0.79 s it switches to layer 9 and the AI starts.
		ai = false;
		gameObject.layer = 14;

		yield return new WaitForSeconds(0.79f);

		gameObject.layer = 9;
		ai = true;
	}

	public IEnumerator CallSfx()
	{
		// The spawn call sound is delayed a random 0.1 to 1 s.
		float f = Random.Range(0.1f, 1f);
		yield return new WaitForSeconds(f);

		AudioController.Play("SlimeCall");
	}

	public void OnDespawned()
	{
		// Undoes OnSpawned's enemyCountAdd increment and reports the removal to GameLogic.
		gameLogic.enemyCountAdd -= 1;
		gameLogic.KillCountAddAdd();
	}

}
