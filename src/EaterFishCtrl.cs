/*
 * Runs a pooled fish enemy that leaps out of the water, bites along its path and dies from any
 * single hit. Each spawn from the "Enemy" pool runs OnSpawned, which resets its state, picks one
 * of three jump clips and a direction, and starts a 0.15 s timer. After that timer, Update watches
 * for the splash back down, and while the fish is alive it sphere-casts every frame for targets.
 * Any damage message calls Dead, which makes the fish fall away from the player. Update then drops
 * an hp pickup when the fish lands inside the stage bounds. The shared Stage17Flow fishCount goes
 * up on spawn and down on both despawn paths.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EaterFishCtrl : MonoBehaviour
{
	public Animation	anim01;
	public Animation	anim02;
	public SmoothMoves.BoneAnimation	fishAnim;
	public Transform	rootTrans;
	public Transform	moveTrans;
	public Transform	moveTrans02;
	public Transform	animTrans;
	GameObject	gl;
	Transform	playerTrans;
	float	moveSpeed;
	bool	canAtk;
	bool	dead;
	/// <summary>
	/// Update reads moveL and moveR to choose the drift direction, and every setter clears the
	/// other flag, so at most one is true.
	/// </summary>
	bool	moveL;
	bool	moveR;
	Transform	waterEfxPrefab;
	Transform	waterEfxInstance;
	Transform	hpPrefab;
	Transform	hpInstance;
	/// <summary>
	/// Set by the Jumpping coroutine, so the splash and bite checks in Update stay off for the
	/// first 0.15 s of each jump.
	/// </summary>
	bool	jumpping;
	float	biteTime;
	public float	biteTimeInterval;
	Stage17Flow	flow;
	bool	canEat;
	Transform	boundryLeft;
	Transform	boundryRight;
	AudioObject	sfxObj;
	public float	atkRange;
	public float	atkDist;
	/// <summary>
	/// Layers that the attack cast hits. OnSpawned sets it, ChangeAtkLayer replaces it, and any hit
	/// sets it to 0, after which later casts find nothing.
	/// </summary>
	public LayerMask	hitMask = -1;
	RaycastHit[]	hits;
	RaycastHit	hit;
	Transform	flashPrefab;
	Transform	flashInstance;
	Transform	flashPrefabNew;
	Transform	flashInstanceNew;

	/// <summary>
	/// Caches scene objects. The null checks let OnSpawned repeat the same lookups on pooled reuse
	/// without finding them again.
	/// </summary>
	public virtual void Awake ()
	{
		if (boundryLeft == null)
		{
			boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		}
		if (boundryRight == null)
		{
			boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		}
		if (flow == null)
		{
			flow = (Stage17Flow)GameObject.FindWithTag("GameLogic").GetComponent(typeof(Stage17Flow));
		}
	}

	public virtual void Start ()
	{
		if (playerTrans == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
		if (flashPrefab == null)
		{
			flashPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		}
		if (flashPrefabNew == null)
		{
			flashPrefabNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		}
		if (waterEfxPrefab == null)
		{
			waterEfxPrefab = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WaterEfx"];
		}
		if (hpPrefab == null)
		{
			hpPrefab = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EaterFishHp"];
		}
		// The jump clips play at 1.2 times their authored speed.
		anim01["Jump01"].speed = 1.2f;
		anim01["Jump02"].speed = 1.2f;
		anim01["Jump03"].speed = 1.2f;
	}

	public virtual void Update ()
	{
		// The fish drifts sideways only while a jump clip plays (alive) or while Down01 plays
		// (dead). At any other time it holds its x.
		if (moveL)
		{
			if (!dead)
			{
				if (anim01.IsPlaying("Jump01") || anim01.IsPlaying("Jump02") || anim01.IsPlaying("Jump03"))
				{
					rootTrans.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * moveSpeed);
				}
			}
			else if (anim02.IsPlaying("Down01"))
			{
				rootTrans.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * moveSpeed);
			}
		}
		if (moveR)
		{
			if (!dead)
			{
				if (anim01.IsPlaying("Jump01") || anim01.IsPlaying("Jump02") || anim01.IsPlaying("Jump03"))
				{
					rootTrans.Translate(new Vector3(1, 0, 0) * Time.deltaTime * moveSpeed);
				}
			}
			else if (anim02.IsPlaying("Down01"))
			{
				rootTrans.Translate(new Vector3(1, 0, 0) * Time.deltaTime * moveSpeed);
			}
		}
		if (jumpping)
		{
			// Once the fish drops below y 0.197, it splashes, stops its sound, lowers fishCount
			// and returns itself to the Enemy pool.
			if (animTrans.position.y < 0.197f)
			{
				jumpping = false;
				waterEfxInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(waterEfxPrefab, rootTrans.position + new Vector3(0, 0.392f, -0.315f), Quaternion.Euler(35, 0, 0));
				int	ran;
				// The integer Random.Range excludes its max, so ran is 1 or 2 and the splash is
				// mirrored half the time.
				ran = Random.Range(1, 3);
				if (ran == 1)
				{
					waterEfxInstance.localScale = new Vector3(-waterEfxInstance.localScale.x, waterEfxInstance.localScale.y, waterEfxInstance.localScale.z);
				}
				// The pool takes the splash back after 0.84 s.
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(waterEfxInstance, 0.84f);
				if (sfxObj != null)
				{
					sfxObj.Stop();
				}
				AudioController.Play("Water");
				flow.fishCount--;
				PathologicalGames.PoolManager.Pools["Enemy"].Despawn(rootTrans);
			}
			// Dead clears canAtk, so only a live, jumping fish bites.
			if (canAtk)
			{
				AttackCast();
			}
		}
		if (dead)
		{
			// A dead fish drops its pickup only once it is at or below y 0.4065 and strictly
			// between the two boundary markers. Outside them, nothing happens here that frame.
			if (animTrans.position.y <= 0.4065f)
			{
				if (animTrans.position.x > boundryLeft.position.x)
				{
					if (animTrans.position.x < boundryRight.position.x)
					{
						hpInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(hpPrefab, new Vector3(rootTrans.position.x, 0.1981766f, rootTrans.position.z), Quaternion.Euler(0, 0, 0));
						// The pickup gets the opposite scale sign to moveTrans. For example, a
						// fish at +1 gives a pickup at -1.
						if (moveTrans.localScale.x > 0)
						{
							int	flip1;
							flip1 = -1;
							hpInstance.localScale = new Vector3(flip1, hpInstance.localScale.y, hpInstance.localScale.z);
						}
						else
						{
							int	flip2;
							flip2 = 1;
							hpInstance.localScale = new Vector3(flip2, hpInstance.localScale.y, hpInstance.localScale.z);
						}
						flow.fishCount--;
						// The despawn is skipped if the root is already inactive.
						if (rootTrans.gameObject.active)
						{
							PathologicalGames.PoolManager.Pools["Enemy"].Despawn(rootTrans);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sphere-casts from moveTrans02, with radius atkRange over atkDist, in the direction the fish
	/// is moving: negative scale x casts right and positive casts left. Layer 10 colliders get
	/// ProcessHpR or ProcessHpL with 5 × 0.6–0.9, which is 3 to 4.5 damage. Other colliders get
	/// FlipR or FlipL and then a flat 5. Setting hitMask to 0 does not end the loop, so every
	/// collider found by this cast is hit once.
	/// </summary>
	public virtual void AttackCast ()
	{
		if (moveTrans.localScale.x < 0)
		{
			hits = Physics.SphereCastAll(moveTrans02.position + new Vector3(0, 0, 0), atkRange, Vector3.right, atkDist, hitMask.value);
		}
		else
		{
			hits = Physics.SphereCastAll(moveTrans02.position + new Vector3(0, 0, 0), atkRange, Vector3.left, atkDist, hitMask.value);
		}
		System.Int32 i;
		for (i = 0; i < hits.Length; i++)
		{
			hit = hits[i];
			if (moveTrans.localScale.x > 0)
			{
				if (hit.collider.gameObject.layer == 10)
				{
					hit.collider.SendMessage("ProcessHpR", 5 * Random.Range(0.6f, 0.9f), SendMessageOptions.DontRequireReceiver);
					hitMask = 0;
				}
				else
				{
					hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
					hitMask = 0;
				}
			}
			else if (hit.collider.gameObject.layer == 10)
			{
				hit.collider.SendMessage("ProcessHpL", 5 * Random.Range(0.6f, 0.9f), SendMessageOptions.DontRequireReceiver);
				hitMask = 0;
			}
			else
			{
				hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("ProcessHp", 5, SendMessageOptions.DontRequireReceiver);
				hitMask = 0;
			}
		}
	}

	/// <summary>
	/// The dead flag makes repeat calls return early. Otherwise it stops the bite and the teeth
	/// sound, restarts the fall clip, plays the Dead pose and reports the kill to flow.
	/// </summary>
	public virtual void Dead ()
	{
		if (dead)
		{
			return;
		}
		canAtk = false;
		dead = true;
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		if (sfxObj != null)
		{
			sfxObj.Stop();
		}
		Vector3	jPos;
		// For a hit mid-jump, the world position is saved before the clips stop and written back
		// afterwards, so the fall starts where the fish was hit. The speed is also rerolled to
		// 0.4–0.5.
		if (anim01.IsPlaying("Jump01") || anim01.IsPlaying("Jump02") || anim01.IsPlaying("Jump03"))
		{
			jPos = moveTrans.position;
			anim01.Stop("Jump01");
			anim01.Stop("Jump02");
			anim01.Stop("Jump03");
			anim02.Stop("Down01");
			moveTrans.position = jPos;
			moveTrans02.localPosition = new Vector3(0, 0, 0);
			moveSpeed = Random.Range(0.4f, 0.5f);
		}
		// This runs only when no jump was playing, since the block above already stops Down01. The
		// fall's current offset is moved onto moveTrans, so the restarted Down01 continues from
		// that spot.
		if (anim02.IsPlaying("Down01"))
		{
			jPos = moveTrans02.position;
			anim01.Stop("Jump01");
			anim01.Stop("Jump02");
			anim01.Stop("Jump03");
			anim02.Stop("Down01");
			moveTrans.position = jPos;
			moveTrans02.localPosition = new Vector3(0, 0, 0);
		}
		anim02.Play("Down01");
		fishAnim.Play("Dead");
		// The fish drifts away from the player: a fish left of the player moves left, and one at
		// or right of the player moves right.
		if (moveTrans.position.x < playerTrans.position.x)
		{
			int	flip1;
			flip1 = -1;
			moveTrans.localScale = new Vector3(flip1, moveTrans.localScale.y, moveTrans.localScale.z);
			moveL = true;
			moveR = false;
		}
		else
		{
			int	flip2;
			flip2 = 1;
			moveTrans.localScale = new Vector3(flip2, moveTrans.localScale.y, moveTrans.localScale.z);
			moveR = true;
			moveL = false;
		}
		flow.KillFishCountAdd();
	}

	/// <summary>
	/// Replaces the attack mask, which also re-arms biting after a hit set it to 0.
	/// </summary>
	public virtual void ChangeAtkLayer ()
	{
		hitMask = 268440576;
	}

	/// <summary>
	/// Repeats the Awake and Start lookups, then resets every per-life flag and transform, so a
	/// reused pool instance starts a new jump from scratch.
	/// </summary>
	public virtual void OnSpawned ()
	{
		if (boundryLeft == null)
		{
			boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		}
		if (boundryRight == null)
		{
			boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		}
		if (flow == null)
		{
			flow = (Stage17Flow)GameObject.FindWithTag("GameLogic").GetComponent(typeof(Stage17Flow));
		}
		if (playerTrans == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
		if (flashPrefab == null)
		{
			flashPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		}
		if (flashPrefabNew == null)
		{
			flashPrefabNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		}
		if (waterEfxPrefab == null)
		{
			waterEfxPrefab = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WaterEfx"];
		}
		if (hpPrefab == null)
		{
			hpPrefab = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EaterFishHp"];
		}
		dead = false;
		jumpping = false;
		canAtk = true;
		hitMask = 268441088;
		// Stopping first discards any pending timer from a previous life before the 0.15 s wait
		// begins again.
		StopCoroutine("Jumpping");
		StartCoroutine("Jumpping");
		anim02.Stop("Down01");
		anim01.Stop("Jump01");
		anim01.Stop("Jump02");
		anim01.Stop("Jump03");
		// Zeroing both movers removes the offsets left by the previous life's clips and by Dead's
		// position writes.
		moveTrans.localPosition = new Vector3(0, 0, 0);
		moveTrans02.localPosition = new Vector3(0, 0, 0);
		flow.fishCount++;
		flow.fishCountTotle++;
		System.Int32	ranAtk;
		// Gives 1, 2 or 3, one value per jump clip.
		ranAtk = Random.Range(1, 4);
		if (ranAtk == 1)
		{
			anim01.Play("Jump01");
		}
		else if (ranAtk == 2)
		{
			anim01.Play("Jump02");
		}
		else
		{
			anim01.Play("Jump03");
		}
		System.Single	ranEat;
		ranEat = Random.value;
		// Half of the spawns pick a random direction. The rest head toward the player: a fish left
		// of the player moves right. Negative scale x pairs with moveR, which matches the
		// rightward cast in AttackCast.
		if (ranEat >= 0.5f)
		{
			System.Single	ranMove;
			ranMove = Random.value;
			if (ranMove < 0.5f)
			{
				int	flip1;
				flip1 = -1;
				moveTrans.localScale = new Vector3(flip1, moveTrans.localScale.y, moveTrans.localScale.z);
				moveL = false;
				moveR = true;
			}
			else
			{
				int	flip2;
				flip2 = 1;
				moveTrans.localScale = new Vector3(flip2, moveTrans.localScale.y, moveTrans.localScale.z);
				moveR = false;
				moveL = true;
			}
		}
		else if (moveTrans.position.x < playerTrans.position.x)
		{
			int	flip3;
			flip3 = -1;
			moveTrans.localScale = new Vector3(flip3, moveTrans.localScale.y, moveTrans.localScale.z);
			moveL = false;
			moveR = true;
		}
		else
		{
			int	flip4;
			flip4 = 1;
			moveTrans.localScale = new Vector3(flip4, moveTrans.localScale.y, moveTrans.localScale.z);
			moveR = false;
			moveL = true;
		}
		// Jump speed is 0.3–0.5 units per second along rootTrans's local x.
		moveSpeed = Random.Range(0.3f, 0.5f);
		fishAnim.Play("Bite");
		AudioController.Play("Water");
		// The handle is kept so the teeth sound can be stopped on the splash or on death.
		sfxObj = AudioController.Play("FishTeeth");
		waterEfxInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(waterEfxPrefab, rootTrans.position + new Vector3(0, 0.392f, -0.315f), Quaternion.Euler(35, 0, 0));
		int	ran;
		ran = Random.Range(1, 3);
		if (ran == 1)
		{
			waterEfxInstance.localScale = new Vector3(-waterEfxInstance.localScale.x, waterEfxInstance.localScale.y, waterEfxInstance.localScale.z);
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(waterEfxInstance, 0.84f);
	}

	/// <summary>
	/// Sets positive scale x and drifts left. MoveR is the mirror of this method.
	/// </summary>
	public virtual void MoveL ()
	{
		int	flip;
		flip = 1;
		moveTrans.localScale = new Vector3(flip, moveTrans.localScale.y, moveTrans.localScale.z);
		moveR = false;
		moveL = true;
	}

	public virtual void MoveR ()
	{
		int	flip;
		flip = -1;
		moveTrans.localScale = new Vector3(flip, moveTrans.localScale.y, moveTrans.localScale.z);
		moveL = false;
		moveR = true;
	}

	/// <summary>
	/// Turns on the splash and bite checks in Update after 0.15 s.
	/// </summary>
	public virtual IEnumerator Jumpping()
	{
		yield return new WaitForSeconds(0.15f);
		jumpping = true;
	}

	/// <summary>
	/// Spawns two hit flashes at the fish, which the pool takes back after 0.4166667 s and 0.16 s,
	/// and sends CoolFlash to the animated object.
	/// </summary>
	public virtual void AtkFlash ()
	{
		flashInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, animTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, animTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		flashInstance = null;
		flashInstanceNew = null;
		animTrans.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Every damage handler ignores its amount: any hit flashes and kills. Repeat hits still flash,
	/// but Dead returns early.
	/// </summary>
	public virtual void ProcessHp (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void ProcessHpAir (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void ProcessHpFall (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void ProcessHpAdd (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void Electric (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void IceHurt (System.Int32 damage)
	{
		AtkFlash();
		Dead();
	}

	public virtual void SoundFX ()
	{
	}

	public virtual void Main ()
	{
	}

}
