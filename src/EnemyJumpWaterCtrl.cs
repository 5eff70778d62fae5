/// <summary>
/// Plays a pooled one-shot scene in which an enemy jumps into water, splashes, comes back up
/// drifting left, is eaten by a fish, shows its bones and sinks, then returns itself to the
/// "GamePool" pool. OnSpawned drives the whole timeline as a coroutine. It sets the move flag that
/// Update reads each frame and starts FallWaterSfx and EatWaterEfx alongside itself. Splashes come
/// from the cached "WaterEfx" prefab and are despawned on a timer. Awake, Start and OnSpawned each
/// fill any missing reference, so whichever runs first caches it.
/// </summary>
[System.Serializable]
public class EnemyJumpWaterCtrl : UnityEngine.MonoBehaviour
{
	public EnemyJumpWaterCtrl() {}
	private UnityEngine.Transform thisTrans;

	private UnityEngine.Animation thisAnim;
	public UnityEngine.Transform enemyAnimTrans;
	public SmoothMoves.BoneAnimation enemyAnim;
	public UnityEngine.Renderer enemyRender;
	public UnityEngine.Animation waterEnemyRootAnim;
	public SmoothMoves.BoneAnimation waterEnemyAnim;
	public SmoothMoves.BoneAnimation fishAnim;
	private UnityEngine.Transform waterEfxPrefab;
	/// <summary>
	/// Holds only the latest splash; each spawn overwrites it, and its despawn is scheduled at
	/// once, so earlier splashes need no tracking.
	/// </summary>
	private UnityEngine.Transform waterEfxInstance;
	/// <summary>
	/// Cleared at the start of each spawn so a reused instance stays still until the enemy
	/// resurfaces.
	/// </summary>
	private bool move;

	public virtual void Awake()
	{
		if (this.thisTrans == null) 
		{
			this.thisTrans = (UnityEngine.Transform)this.GetComponent(typeof(UnityEngine.Transform));
		}
		if (this.thisAnim == null) 
		{
			this.thisAnim = (UnityEngine.Animation)this.GetComponent(typeof(UnityEngine.Animation));
		}
	}
	
	public virtual void Start()
	{
		if (this.waterEfxPrefab == null) 
		{
			this.waterEfxPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WaterEfx"];
		}
	}
	
	public virtual void Update()
	{
		if (this.move) 
		{
			// Drifts left at 0.06 units per second; at 60 fps that is about 0.001 units per frame.
			this.thisTrans.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * 0.06f);
		}
	}

	/// <summary>
	/// The waits add up to 0.2+0.545+0.6+1+1.53+1+1.75 = 6.625 seconds from spawn to self-despawn.
	/// </summary>
	public virtual System.Collections.IEnumerator OnSpawned()
	{
		this.move = false;
		if (this.thisTrans == null) 
		{
			this.thisTrans = (UnityEngine.Transform)this.GetComponent(typeof(UnityEngine.Transform));
		}
		if (this.thisAnim == null) 
		{
			this.thisAnim = (UnityEngine.Animation)this.GetComponent(typeof(UnityEngine.Animation));
		}
		if (this.waterEfxPrefab == null) 
		{
			this.waterEfxPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WaterEfx"];
		}
		// A previous run hid the renderer, so a reused instance would stay invisible without this.
		this.enemyRender.enabled = true;
		// Stopping first makes the clip restart from its start even if it is still playing.
		this.thisAnim.Stop("EnemyJumpWater");
		this.thisAnim.Play("EnemyJumpWater");
		this.enemyAnim.Stop("Jump");
		this.enemyAnim.Play("Jump");
		yield return new UnityEngine.WaitForSeconds(0.2f);
		AudioController.Play("EnemyDead");
		yield return new UnityEngine.WaitForSeconds(0.545f);
		// The splash sits at the enemy's current x with a fixed y and z, tilted 35 degrees about
		// x.
		this.waterEfxInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.waterEfxPrefab, new UnityEngine.Vector3(this.enemyAnimTrans.position.x, 0.371f, -0.636f), UnityEngine.Quaternion.Euler(35, 0, 0));
		// The integer Range excludes its upper bound, giving 1 or 2, so the splash is mirrored
		// half the time by negating its x scale.
		int r = UnityEngine.Random.Range(1, 3);
		if (r == 1) 
		{
			float scaleX;
			UnityEngine.Vector3 newscale;
			newscale = this.waterEfxInstance.localScale;
			scaleX = -this.waterEfxInstance.localScale.x;
			newscale.x = scaleX;
			this.waterEfxInstance.localScale = newscale;
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.waterEfxInstance, 0.84f);
		this.enemyRender.enabled = false;
		this.StartCoroutine(this.FallWaterSfx());
		AudioController.Play("EnemyDead");
		yield return new UnityEngine.WaitForSeconds(0.6f);
		this.waterEfxInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.waterEfxPrefab, new UnityEngine.Vector3(this.enemyAnimTrans.position.x, 0.371f, -0.636f), UnityEngine.Quaternion.Euler(35, 0, 0));
		r = UnityEngine.Random.Range(1, 3);
		if (r == 1) 
		{
			float scaleX2;
			UnityEngine.Vector3 newscale2;
			newscale2 = this.waterEfxInstance.localScale;
			scaleX2 = -this.waterEfxInstance.localScale.x;
			newscale2.x = scaleX2;
			this.waterEfxInstance.localScale = newscale2;
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.waterEfxInstance, 0.84f);
		this.waterEnemyRootAnim.Play("Out");
		this.waterEnemyAnim.Play("Enemy");
		this.move = true;
		yield return new UnityEngine.WaitForSeconds(1);
		this.fishAnim.Play("Eat");
		// Runs alongside this timeline and overwrites waterEfxInstance while it does.
		this.StartCoroutine(this.EatWaterEfx());
		AudioController.Play("EnemyDead");
		yield return new UnityEngine.WaitForSeconds(1.53f);
		this.waterEnemyAnim.Play("Bone");
		yield return new UnityEngine.WaitForSeconds(1);
		this.waterEnemyRootAnim.Play("In");
		yield return new UnityEngine.WaitForSeconds(1.75f);
		// OnDespawned does nothing, so all state resets happen at the next OnSpawned.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.thisTrans);
	}

	public virtual System.Collections.IEnumerator FallWaterSfx()
	{
		// Six splash sounds 0.15 seconds apart span 0.75 seconds.
		AudioController.Play("Water");
		yield return new UnityEngine.WaitForSeconds(0.15f);
		AudioController.Play("Water");
		yield return new UnityEngine.WaitForSeconds(0.15f);
		AudioController.Play("Water");
		yield return new UnityEngine.WaitForSeconds(0.15f);
		AudioController.Play("Water");
		yield return new UnityEngine.WaitForSeconds(0.15f);
		AudioController.Play("Water");
		yield return new UnityEngine.WaitForSeconds(0.15f);
		AudioController.Play("Water");
	}

	public virtual System.Collections.IEnumerator EatWaterEfx()
	{
		int i = 0;
		// Eleven splashes 0.15 seconds apart put the last one at 1.5 seconds, inside the
		// 1.53-second wait before the bone clip.
		while (i < 11) 
		{
			// The x is jittered by up to 0.08 either way so the splashes do not stack exactly.
			this.waterEfxInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(this.waterEfxPrefab, new UnityEngine.Vector3(this.enemyAnimTrans.position.x + UnityEngine.Random.Range(-0.08f, 0.08f), 0.318f, -0.673f), UnityEngine.Quaternion.Euler(35, 0, 0));
			int r = UnityEngine.Random.Range(1, 3);
			if (r == 1) 
			{
				float scaleX;
				UnityEngine.Vector3 newscale;
				newscale = this.waterEfxInstance.localScale;
				scaleX = -this.waterEfxInstance.localScale.x;
				newscale.x = scaleX;
				this.waterEfxInstance.localScale = newscale;
			}
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(this.waterEfxInstance, 0.84f);
			AudioController.Play("Water");
			yield return new UnityEngine.WaitForSeconds(0.15f);
			++i;
		}
	}

	public virtual void OnDespawned()
	{
	}

	public virtual void Main()
	{
	}

}
