/*
 * Drives a character that trails the player and fights enemies it finds near it. Each Update first
 * checks whether an attack clip is playing. It then either wanders to random points near the
 * player (FollowPlayer) or closes in on the target picked by FindEnemy (FollowAttack). Both steer
 * a pooled marker object, and the body eases toward that marker. Shared state is movement (read
 * afterwards by Flip and ProcessAnim), atkMode (armed by a timer in Update, cleared by the attack
 * coroutines) and the enemy target fields (set by FindEnemy, cleared in LateUpdate). Despawn stops
 * the AI and destroys the object.
 */
using System;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;

[Serializable]
public class IceGodCtrl : MonoBehaviour
{
	/// <summary>
	/// Every clip name that Update checks, and every clip the attack coroutines and Despawn play,
	/// must exist on this animation.
	/// </summary>
	public BoneAnimation thisAnim;
	/// <summary>
	/// The sign of its local x scale is the facing. Flip and Flip02 write ±0.000922; ProcessAnim
	/// and the projectile coroutines read the sign.
	/// </summary>
	public Transform thisAnimTrans;
	public float smokeInterval;
	/// <summary>
	/// Gates all of Update. Start sets it true as its last step and Despawn sets it false, after
	/// which no movement, attack or smoke logic runs.
	/// </summary>
	private bool ai;
	private Transform thisTrans;
	private Transform smokePos;
	private float smokeTime;
	private Transform smokePrefab;
	private Transform smokeInstance;
	private Transform smokeInstance02;
	private Transform smokeInstance03;
	/// <summary>
	/// Recomputed at the top of every Update from the playing clip. FollowAttack also sets it
	/// mid-frame, and the marker is not translated while it is true.
	/// </summary>
	private bool isAttack;

	private Transform playerTrans;

	private HpLogic playerHp;

	/// <summary>
	/// Per-frame step for the marker, written by FollowPlayer or FollowAttack. Flip and ProcessAnim
	/// read its sign later in the same Update, so they must run after the follow call.
	/// </summary>
	private Vector3 movement;

	/// <summary>
	/// Starts at 0 and is assigned only inside FollowPlayer, so FollowAttack moves at whatever
	/// value FollowPlayer last set.
	/// </summary>
	private float moveSpeed;

	private Transform boundaryUp;

	private Transform boundaryDown;

	public float followPlayerRange;

	private float followPosTime;

	/// <summary>
	/// The first wander point is picked after this default 2 seconds. Each later wait is drawn
	/// between followPosIntervalMin and followPosIntervalMax.
	/// </summary>
	private float followPosInterval = 2f;

	/// <summary>
	/// Stays at the zero vector until the first pick. Until then the marker heads toward world x =
	/// 0, z = 0, unless the player-distance check in FollowPlayer re-picks it sooner.
	/// </summary>
	private Vector3 followPos;

	public float followPosIntervalMin;

	public float followPosIntervalMax;

	private Transform moveTargetPrefab;

	/// <summary>
	/// The marker that FollowPlayer and FollowAttack translate. The body never translates itself;
	/// it lerps its x and z toward this marker and leaves y untouched.
	/// </summary>
	private Transform moveTargetInstance;

	private float atkTime;

	/// <summary>
	/// The first attack is armed after 1 second of engagement. Update replaces this with a random 1
	/// to 2.5 seconds after each arming.
	/// </summary>
	private float atkInterval = 1f;

	/// <summary>
	/// Armed by the timer in Update and cleared only at the end of an Attack coroutine. While it is
	/// false, FollowAttack holds position instead of attacking.
	/// </summary>
	private bool atkMode;

	private Transform superIce01Prefab;

	private Transform superIceInstance;

	/// <summary>
	/// One accumulator serves both search cadences: findEnemyInterval while following the player,
	/// and 5 seconds while engaged.
	/// </summary>
	private float findEnemyTime;

	public float findEnemyInterval;

	public GameObject enemyTargetObj;

	/// <summary>
	/// A non-null value is what Update treats as engaged. LateUpdate clears it again when the
	/// target's ShareAttr is missing, its hp is at or below 0, or its object is inactive.
	/// </summary>
	public Transform enemyTargetTrans;

	private Collider[] hitsC;

	private Collider hitC;

	private ShareAttr shareAttr;

	public float findRange;

	/// <summary>
	/// -1 sets every bit, so by default the search in FindEnemy covers all layers.
	/// </summary>
	public LayerMask findMask = -1;

	/// <summary>
	/// Only acted on inside Update while ai is on and no attack clip plays, so a request made
	/// mid-attack waits until the attack ends.
	/// </summary>
	public bool canDespawn;

	/// <summary>
	/// Each reference is fetched only if it is still null, which keeps values set beforehand. Any
	/// missing "Player" tag, boundary object, child path or pool prefab throws here.
	/// </summary>
	public virtual void Start()
	{
		if (thisTrans == null)
		{
			thisTrans = (Transform)gameObject.GetComponent(typeof(Transform));
		}

		if (playerTrans == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}

		if (playerHp == null)
		{
			playerHp = (HpLogic)playerTrans.gameObject.GetComponent(typeof(HpLogic));
		}

		if (boundaryUp == null)
		{
			boundaryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		}

		if (boundaryDown == null)
		{
			boundaryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		}

		if (smokePos == null)
		{
			smokePos = transform.Find("FloatAnim/IceGodAnim/Root/Pos/Body/SmokePos");
		}

		if (smokePrefab == null)
		{
			smokePrefab = PoolManager.Pools["PublicPool"].prefabs["IceGodSmoke"];
		}

		if (superIce01Prefab == null)
		{
			superIce01Prefab = PoolManager.Pools["PublicPool"].prefabs["SuperIce01"];
		}

		if (moveTargetPrefab == null)
		{
			moveTargetPrefab = PoolManager.Pools["PublicPool"].prefabs["IceGodTarget"];
		}

		if (moveTargetInstance == null)
		{
			// The marker starts at the body's own position, so the first lerp in FollowPlayer or
			// FollowAttack has no gap to close.
			moveTargetInstance = PoolManager.Pools["PublicPool"].Spawn(moveTargetPrefab, thisTrans.position, Quaternion.Euler(0f, 0f, 0f));
		}

		ai = true;
	}

	public virtual void Update()
	{
		// Any of these clips, including the Wink played by Despawn, marks the character as busy
		// for this frame.
		if (thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Attack02") || thisAnim.IsPlaying("Attack03")
		    || thisAnim.IsPlaying("Attack2Combo01") || thisAnim.IsPlaying("Attack3Combo01")
		    || thisAnim.IsPlaying("Attack2Combo02") || thisAnim.IsPlaying("Attack3Combo02") || thisAnim.IsPlaying("Wink"))
		{
			isAttack = true;
		}
		else
		{
			isAttack = false;
		}

		if (ai)
		{
			if (!isAttack)
			{
				// No target: wander near the player and search every findEnemyInterval. A search
				// that finds nothing leaves the target null, so wandering continues.
				if (enemyTargetTrans == null)
				{
					FollowPlayer();
					ProcessAnim();
					Flip();
					findEnemyTime += Time.deltaTime;
					if (findEnemyTime >= findEnemyInterval)
					{
						findEnemyTime = 0f;
						FindEnemy();
					}
				}
				else
				{
					// atkTime only advances while no attack is armed. Example: with atkInterval
					// 1.7, atkMode turns on 1.7 seconds after the previous attack cleared it.
					if (!atkMode)
					{
						atkTime += Time.deltaTime;

						if (atkTime >= atkInterval)
						{
							atkTime = 0f;

							atkMode = true;

							atkInterval = UnityEngine.Random.Range(1f, 2.5f);
						}
					}

					FollowAttack();
					// FollowAttack may have set isAttack while starting an attack. Skipping
					// ProcessAnim then keeps a cross-fade from replacing the attack clip in the
					// same frame.
					if (!isAttack)
					{
						ProcessAnim();
					}
					Flip02();
					findEnemyTime += Time.deltaTime;
					// While engaged, FindEnemy runs every 5 seconds and may switch to whichever
					// collider the overlap query returns first.
					if (findEnemyTime >= 5f)
					{
						findEnemyTime = 0f;
						FindEnemy();
					}
				}

				if (canDespawn)
				{
					canDespawn = false;
					StartCoroutine(Despawn());
				}
			}
			else
			{
				// Runs on every frame that an attack clip plays.
				thisAnim.Stop("Idle");
			}

			// The smoke timer keeps running during attacks, and only stops once ai is false.
			smokeTime += Time.deltaTime;
			if (smokeTime >= smokeInterval)
			{
				smokeTime = 0f;
				StartCoroutine("Smoke");
			}
		}
	}

	/// <summary>
	/// Runs after every Update, so an invalid target is dropped before the next frame's
	/// FollowAttack or Flip02 reads enemyTargetTrans. The null-ShareAttr branch also covers a hit
	/// that has no such component.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (enemyTargetTrans != null)
		{
			if (shareAttr == null)
			{
				enemyTargetTrans = null;
				enemyTargetObj = null;
				shareAttr = null;
			}
			else if (shareAttr.hp <= 0 || !enemyTargetObj.active)
			{
				enemyTargetTrans = null;
				enemyTargetObj = null;
				shareAttr = null;
			}
		}
	}

	/// <summary>
	/// Picks a wander point near the player on a random timer, steps the marker toward it, then
	/// eases the body toward the marker.
	/// </summary>
	public virtual void FollowPlayer()
	{
		followPosTime += Time.deltaTime;
		if (followPosTime >= followPosInterval)
		{
			followPosTime = 0f;

			followPosInterval = UnityEngine.Random.Range(followPosIntervalMin, followPosIntervalMax);

			// x is within ±followPlayerRange of the player and z lies between the two boundary
			// objects, so the point stays inside the play band. y is a fixed height, and the
			// movement steps ignore y.
			followPos = new Vector3(playerTrans.position.x + UnityEngine.Random.Range(-followPlayerRange, followPlayerRange), 0.2583f, UnityEngine.Random.Range(boundaryDown.position.z, boundaryUp.position.z));
		}

		// Within 0.1 units of the point the step is zeroed, which makes ProcessAnim choose Idle.
		if (Vector3.Distance(moveTargetInstance.position, followPos) > 0.1f)
		{
			movement = moveTargetInstance.TransformDirection(followPos.x - moveTargetInstance.position.x, 0f, followPos.z - moveTargetInstance.position.z);
		}
		else
		{
			movement = new Vector3(0f, 0f, 0f);
		}

		// When the marker is farther than followPlayerRange from the player, the point is re-drawn
		// if it too has drifted out of range in x. The speed is 0.3 outside that range and 0.21
		// inside it.
		if (Vector3.Distance(moveTargetInstance.position, playerTrans.position) > followPlayerRange)
		{
			if (Mathf.Abs(followPos.x - playerTrans.position.x) > followPlayerRange)
			{
				followPos = new Vector3(playerTrans.position.x + UnityEngine.Random.Range(-followPlayerRange, followPlayerRange), 0.2583f, UnityEngine.Random.Range(boundaryDown.position.z, boundaryUp.position.z));
			}

			if (moveSpeed != 2.6f)
			{
				moveSpeed = 0.3f;
			}
		}
		else if (moveSpeed != 2.1f)
		{
			moveSpeed = 0.21f;
		}

		// Normalizing before scaling gives a constant speed whatever the distance. Example: speed
		// 0.3 at deltaTime 0.02 moves the marker 0.006 units this frame.
		movement.Normalize();
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;

		if (!isAttack)
		{
			moveTargetInstance.Translate(movement);
		}

		// The body closes a fraction deltaTime × 3 of the gap each frame. Example: at deltaTime
		// 0.02 that is 6% of the remaining distance on each of x and z.
		float x = Mathf.Lerp(thisTrans.position.x, moveTargetInstance.position.x, Time.deltaTime * 3f);
		Vector3 vector = thisTrans.position;
		float x2 = (vector.x = x);
		Vector3 position = (thisTrans.position = vector);
		float z = Mathf.Lerp(thisTrans.position.z, moveTargetInstance.position.z, Time.deltaTime * 3f);
		Vector3 vector2 = thisTrans.position;
		float z2 = (vector2.z = z);
		Vector3 position2 = (thisTrans.position = vector2);
	}

	/// <summary>
	/// Faces the direction of horizontal travel. When movement.x is exactly 0, the previous facing
	/// is kept.
	/// </summary>
	public virtual void Flip()
	{
		if (movement.x > 0f)
		{
			float x = 0.000922f;
			Vector3 vector = thisAnimTrans.localScale;
			float x2 = (vector.x = x);
			Vector3 localScale = (thisAnimTrans.localScale = vector);
		}
		else if (movement.x < 0f)
		{
			float x3 = -0.000922f;
			Vector3 vector2 = thisAnimTrans.localScale;
			float x4 = (vector2.x = x3);
			Vector3 localScale2 = (thisAnimTrans.localScale = vector2);
		}
	}

	/// <summary>
	/// Plays "Run" when travel matches the facing and "Back" when it opposes it. Movement only
	/// along z, with x exactly 0, starts no new cross-fade.
	/// </summary>
	public virtual void ProcessAnim()
	{
		if (movement.x != 0f || movement.z != 0f)
		{
			if (movement.x > 0f)
			{
				if (thisAnimTrans.localScale.x > 0f)
				{
					thisAnim.CrossFade("Run", 0.4f);
				}
				else
				{
					thisAnim.CrossFade("Back", 0.4f);
				}
			}
			else if (movement.x < 0f)
			{
				if (thisAnimTrans.localScale.x < 0f)
				{
					thisAnim.CrossFade("Run", 0.4f);
				}
				else
				{
					thisAnim.CrossFade("Back", 0.4f);
				}
			}
		}
		else
		{
			thisAnim.CrossFade("Idle", 0.4f);
		}
	}

	/// <summary>
	/// Approaches a point 0.52 units to whichever side of the enemy the marker is on. Example:
	/// marker x 2, enemy x 1, so the step's x is 1 − 2 + 0.52 = −0.48, heading toward x 1.52.
	/// </summary>
	public virtual void FollowAttack()
	{
		if (Vector3.Distance(moveTargetInstance.position, enemyTargetTrans.position) > 0f)
		{
			if (moveTargetInstance.position.x > enemyTargetTrans.position.x)
			{
				// An attack can start only when the marker is within 0.53 in x and 0.05 in z of
				// the enemy. The mirrored branch below uses 0.04 for z.
				if (Mathf.Abs(moveTargetInstance.position.x - enemyTargetTrans.position.x) > 0.53f
				    || Mathf.Abs(moveTargetInstance.position.z - enemyTargetTrans.position.z) > 0.05f)
				{
					movement = moveTargetInstance.TransformDirection(enemyTargetTrans.position.x - moveTargetInstance.position.x + 0.52f, 0f, enemyTargetTrans.position.z - moveTargetInstance.position.z);
				}
				else if (atkMode)
				{
					// AttackRandom starts its coroutine synchronously, and that coroutine calls
					// Play before its first yield. isAttack is set at once so ProcessAnim does not
					// cross-fade over the clip, and the clip keeps it true on the next Updates, so
					// this is reached only once per armed atkMode.
					AttackRandom();
					isAttack = true;
				}
				else if (Mathf.Abs(moveTargetInstance.position.x - enemyTargetTrans.position.x) > 0.3f)
				{
					movement = moveTargetInstance.TransformDirection(enemyTargetTrans.position.x - moveTargetInstance.position.x + 0.52f, 0f, enemyTargetTrans.position.z - moveTargetInstance.position.z);
				}
				else
				{
					movement.x = 0f;
					movement.z = 0f;
				}
			}
			else if (moveTargetInstance.position.x < enemyTargetTrans.position.x)
			{
				if (Mathf.Abs(moveTargetInstance.position.x - enemyTargetTrans.position.x) > 0.53f
				    || Mathf.Abs(moveTargetInstance.position.z - enemyTargetTrans.position.z) > 0.04f)
				{
					movement = moveTargetInstance.TransformDirection(enemyTargetTrans.position.x - moveTargetInstance.position.x - 0.52f, 0f, enemyTargetTrans.position.z - moveTargetInstance.position.z);
				}
				else if (atkMode)
				{
					AttackRandom();
					isAttack = true;
				}
				else if (Mathf.Abs(moveTargetInstance.position.x - enemyTargetTrans.position.x) > 0.3f)
				{
					movement = moveTargetInstance.TransformDirection(enemyTargetTrans.position.x - moveTargetInstance.position.x - 0.52f, 0f, enemyTargetTrans.position.z - moveTargetInstance.position.z);
				}
				else
				{
					movement.x = 0f;
					movement.z = 0f;
				}
			}
		}

		movement.Normalize();
		movement.x *= moveSpeed;
		movement.z *= moveSpeed;
		movement *= Time.deltaTime;
		if (!isAttack)
		{
			moveTargetInstance.Translate(movement);
		}

		float x = Mathf.Lerp(thisTrans.position.x, moveTargetInstance.position.x, Time.deltaTime * 3f);
		Vector3 vector = thisTrans.position;
		float x2 = (vector.x = x);
		Vector3 position = (thisTrans.position = vector);
		float z = Mathf.Lerp(thisTrans.position.z, moveTargetInstance.position.z, Time.deltaTime * 3f);
		Vector3 vector2 = thisTrans.position;
		float z2 = (vector2.z = z);
		Vector3 position2 = (thisTrans.position = vector2);
	}

	/// <summary>
	/// Fires four ice pieces 0.12 seconds apart on the facing side, reading the facing only once at
	/// the start. If the x scale is exactly 0, nothing spawns.
	/// </summary>
	public virtual System.Collections.IEnumerator SuperIce01()
	{
		if (thisAnimTrans.localScale.x > 0f)
		{
			// The x chain starts 0.1 units ahead and is fixed from the body's position at the
			// start. Each z is read again at spawn time and jittered.
			float num = (thisTrans.position.x + 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x = 1;
			Vector3 vector = superIceInstance.localScale;
			float x2 = (vector.x = x);
			Vector3 localScale = (superIceInstance.localScale = vector);
			// Scale x of ±1 mirrors the piece. The message carries 0.1981766, and
			// DontRequireReceiver avoids an error if the piece has no handler.
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num2 = (num + 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num2, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x3 = 1;
			Vector3 vector2 = superIceInstance.localScale;
			float x4 = (vector2.x = x3);
			Vector3 localScale2 = (superIceInstance.localScale = vector2);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			// The third piece jitters ±0.07 around base + 0.14, and the fourth reuses that same x.
			float num3 = (num2 +UnityEngine.Random.Range(-0.07f, 0.07f));
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num3, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x5 = 1;
			Vector3 vector3 = superIceInstance.localScale;
			float x6 = (vector3.x = x5);
			Vector3 localScale3 = (superIceInstance.localScale = vector3);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num3, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x7 = 1;
			Vector3 vector4 = superIceInstance.localScale;
			float x8 = (vector4.x = x7);
			Vector3 localScale4 = (superIceInstance.localScale = vector4);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);
		}
		else if (thisAnimTrans.localScale.x < 0f)
		{
			float num5 = (thisTrans.position.x - 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num5, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x9 = -1;
			Vector3 vector5 = superIceInstance.localScale;
			float x10 = (vector5.x = x9);
			Vector3 localScale5 = (superIceInstance.localScale = vector5);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num6 = (num5 - 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num6, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x11 = -1;
			Vector3 vector6 = superIceInstance.localScale;
			float x12 = (vector6.x = x11);
			Vector3 localScale6 = (superIceInstance.localScale = vector6);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num7 = (num6 + UnityEngine.Random.Range(-0.07f, 0.07f));
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num7, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x13 = -1;
			Vector3 vector7 = superIceInstance.localScale;
			float x14 = (vector7.x = x13);
			Vector3 localScale7 = (superIceInstance.localScale = vector7);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num7, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x15 = -1;
			Vector3 vector8 = superIceInstance.localScale;
			float x16 = (vector8.x = x15);
			Vector3 localScale8 = (superIceInstance.localScale = vector8);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Spawns six pieces as three pairs, 0.12 seconds apart. One piece of each pair advances from
	/// body x ± 0.1 in steps of 0.14. The other sits near the body's current x, with z offsets of
	/// −0.05, 0 and +0.05.
	/// </summary>
	public virtual System.Collections.IEnumerator SuperIce02()
	{
		if (thisAnimTrans.localScale.x > 0f)
		{
			float num = (thisTrans.position.x + 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x = 1;
			Vector3 vector = superIceInstance.localScale;
			float x2 = (vector.x = x);
			Vector3 localScale = (superIceInstance.localScale = vector);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			float xA = thisTrans.position.x;
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xA, 0.9981766f, (thisTrans.position.z - 0.05f)), Quaternion.Euler(0f, 0f, 0f));
			int x3 = 1;
			Vector3 vector2 = superIceInstance.localScale;
			float x4 = (vector2.x = x3);
			Vector3 localScale2 = (superIceInstance.localScale = vector2);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num2 = (num + 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num2, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x5 = 1;
			Vector3 vector3 = superIceInstance.localScale;
			float x6 = (vector3.x = x5);
			Vector3 localScale3 = (superIceInstance.localScale = vector3);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			// Unlike the forward chain, this second column re-reads the body position at every
			// spawn.
			float xB = (thisTrans.position.x - 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xB, 0.9981766f, (thisTrans.position.z + 0f)), Quaternion.Euler(0f, 0f, 0f));
			int x7 = 1;
			Vector3 vector4 = superIceInstance.localScale;
			float x8 = (vector4.x = x7);
			Vector3 localScale4 = (superIceInstance.localScale = vector4);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num3 = (num2 + 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num3, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x9 = 1;
			Vector3 vector5 = superIceInstance.localScale;
			float x10 = (vector5.x = x9);
			Vector3 localScale5 = (superIceInstance.localScale = vector5);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			float xC = thisTrans.position.x;
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xC, 0.9981766f, (thisTrans.position.z + 0.05f)), Quaternion.Euler(0f, 0f, 0f));
			int x11 = 1;
			Vector3 vector6 = superIceInstance.localScale;
			float x12 = (vector6.x = x11);
			Vector3 localScale6 = (superIceInstance.localScale = vector6);
			superIceInstance.SendMessage("Right", 0.1981766f, SendMessageOptions.DontRequireReceiver);
		}
		else if (thisAnimTrans.localScale.x < 0f)
		{
			float num4 = (thisTrans.position.x - 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num4, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x13 = -1;
			Vector3 vector7 = superIceInstance.localScale;
			float x14 = (vector7.x = x13);
			Vector3 localScale7 = (superIceInstance.localScale = vector7);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			float xD = thisTrans.position.x;
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xD, 0.9981766f, (thisTrans.position.z - 0.05f)), Quaternion.Euler(0f, 0f, 0f));
			int x15 = -1;
			Vector3 vector8 = superIceInstance.localScale;
			float x16 = (vector8.x = x15);
			Vector3 localScale8 = (superIceInstance.localScale = vector8);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num5 = (num4 - 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num5, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.08f, -0.08f))), Quaternion.Euler(0f, 0f, 0f));
			int x17 = -1;
			Vector3 vector9 = superIceInstance.localScale;
			float x18 = (vector9.x = x17);
			Vector3 localScale9 = (superIceInstance.localScale = vector9);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			float xE = (thisTrans.position.x + 0.1f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xE, 0.9981766f, (thisTrans.position.z + 0f)), Quaternion.Euler(0f, 0f, 0f));
			int x19 = -1;
			Vector3 vector10 = superIceInstance.localScale;
			float x20 = (vector10.x = x19);
			Vector3 localScale10 = (superIceInstance.localScale = vector10);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(0.12f);

			float num6 = (num5 - 0.14f);
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(num6, 0.9981766f, (thisTrans.position.z + UnityEngine.Random.Range(0.05f, -0.05f))), Quaternion.Euler(0f, 0f, 0f));
			int x21 = -1;
			Vector3 vector11 = superIceInstance.localScale;
			float x22 = (vector11.x = x21);
			Vector3 localScale11 = (superIceInstance.localScale = vector11);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);

			float xF = thisTrans.position.x;
			superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(xF, 0.9981766f, (thisTrans.position.z + 0.05f)), Quaternion.Euler(0f, 0f, 0f));
			int x23 = -1;
			Vector3 vector12 = superIceInstance.localScale;
			float x24 = (vector12.x = x23);
			Vector3 localScale12 = (superIceInstance.localScale = vector12);
			superIceInstance.SendMessage("Left", 0.1981766f, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Each Attack coroutine plays its clip with StopAll and fires SuperIce at 0.45 seconds. It
	/// clears atkMode 0.8 seconds after the last volley, so a single attack re-opens the timer at
	/// 1.25 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator Attack01()
	{
		thisAnim.Play("Attack01", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	public virtual System.Collections.IEnumerator Attack02()
	{
		thisAnim.Play("Attack02", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	public virtual System.Collections.IEnumerator Attack03()
	{
		thisAnim.Play("Attack03", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce02());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	/// <summary>
	/// Two volleys 0.95 seconds apart, so atkMode clears at 0.45 + 0.95 + 0.8 = 2.2 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator Attack2Combo01()
	{
		thisAnim.Play("Attack2Combo01", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	public virtual System.Collections.IEnumerator Attack2Combo02()
	{
		thisAnim.Play("Attack2Combo02", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	/// <summary>
	/// Three volleys with a SuperIce02 finisher, so atkMode clears at 3.15 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator Attack3Combo01()
	{
		thisAnim.Play("Attack3Combo01", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce02());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	public virtual System.Collections.IEnumerator Attack3Combo02()
	{
		thisAnim.Play("Attack3Combo02", PlayMode.StopAll);

		yield return new WaitForSeconds(0.45f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce01());

		yield return new WaitForSeconds(0.95f);

		StartCoroutine(SuperIce02());

		yield return new WaitForSeconds(0.8f);

		atkMode = false;
	}

	/// <summary>
	/// Overall odds: Attack01 20%, Attack02 17.5%, Attack03 12.5%, each two-hit combo 15%, and each
	/// three-hit combo 10%. Example: value 0.3 followed by value2 0.6 starts Attack02.
	/// </summary>
	public virtual void AttackRandom()
	{
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			float value2 = UnityEngine.Random.value;
			if (value2 < 0.4f)
			{
				StartCoroutine("Attack01");
			}
			else if (value2 >= 0.4f && value2 < 0.75f)
			{
				StartCoroutine("Attack02");
			}
			else
			{
				StartCoroutine("Attack03");
			}
		}
		else if (value >= 0.5f && value < 0.8f)
		{
			float value3 = UnityEngine.Random.value;
			if (value3 < 0.5f)
			{
				StartCoroutine("Attack2Combo01");
			}
			else
			{
				StartCoroutine("Attack2Combo02");
			}
		}
		else
		{
			float value4 = UnityEngine.Random.value;
			if (value4 < 0.5f)
			{
				StartCoroutine("Attack3Combo01");
			}
			else
			{
				StartCoroutine("Attack3Combo02");
			}
		}
	}

	/// <summary>
	/// Faces the enemy rather than the direction of travel. Equal x values count as facing left.
	/// </summary>
	public virtual void Flip02()
	{
		if (thisTrans.position.x < enemyTargetTrans.position.x)
		{
			float x = 0.000922f;
			Vector3 vector = thisAnimTrans.localScale;
			float x2 = (vector.x = x);
			Vector3 localScale = (thisAnimTrans.localScale = vector);
		}
		else
		{
			float x3 = -0.000922f;
			Vector3 vector2 = thisAnimTrans.localScale;
			float x4 = (vector2.x = x3);
			Vector3 localScale2 = (thisAnimTrans.localScale = vector2);
		}
	}

	/// <summary>
	/// Only the first collider the overlap query returns is kept; the loop assigns nothing for the
	/// rest. With no hits, the current target fields are left as they are.
	/// </summary>
	public virtual void FindEnemy()
	{
		hitsC = Physics.OverlapSphere(thisTrans.position, findRange, findMask.value);
		for (int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			if (i == 0)
			{
				enemyTargetObj = hitC.gameObject;
				enemyTargetTrans = (Transform)enemyTargetObj.GetComponent(typeof(Transform));
				shareAttr = (ShareAttr)enemyTargetTrans.gameObject.GetComponent(typeof(ShareAttr));
			}
		}
	}

	/// <summary>
	/// Three puffs around the smoke anchor: one at once and two after 0.05 seconds, each with ±0.05
	/// x jitter, offset +0.01 in z and tilted 35° about x. The instance fields end up holding only
	/// the latest spawns.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke()
	{
		smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, smokePos.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0f, 0.01f), Quaternion.Euler(35f, 0f, 0f));

		yield return new WaitForSeconds(0.05f);

		smokeInstance02 = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, smokePos.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0f, 0.01f), Quaternion.Euler(35f, 0f, 0f));
		smokeInstance03 = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, smokePos.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0f, 0.01f), Quaternion.Euler(35f, 0f, 0f));
	}

	/// <summary>
	/// Sets only the request flag. Update starts Despawn on a later frame, once ai is on and no
	/// attack clip is playing.
	/// </summary>
	public virtual void CanDespawnTrue()
	{
		canDespawn = true;
	}

	/// <summary>
	/// Clearing ai first stops all Update logic. The Wink clip then has 0.66 seconds to play before
	/// the whole GameObject is destroyed.
	/// </summary>
	public virtual System.Collections.IEnumerator Despawn()
	{
		ai = false;
		thisAnim.Play("Wink", PlayMode.StopAll);

		yield return new WaitForSeconds(0.66f);

		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
