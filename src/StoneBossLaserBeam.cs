/*
 * A pooled laser beam. On each spawn it restarts its animation, and 0.08 s later it spawns a
 * randomly mirrored spark and sends Hurt to colliders near its position. It despawns itself 0.46 s
 * after spawning.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoneBossLaserBeam : MonoBehaviour
{

	private Transform thisTrans;

	private Transform sparkPrefab;

	private Transform sparkInstance;

	public Animation thisAnim;

	public LayerMask hitMask;

	private Collider[] hitsC;

	private Collider hitC;

	public virtual void Awake()
	{
		thisTrans = ((Transform)GetComponent(typeof(Transform)));
	}

	public virtual void Start()
	{
		sparkPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["LaserSpark"];
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnSpawned()
	{
		// Stop before Play restarts the clip from the start for a reused instance.
		thisAnim.Stop("LaserBeam");
		thisAnim.Play("LaserBeam");
		yield return new WaitForSeconds(0.08f);
		LaserSpark();
		yield return new WaitForSeconds(0.38f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual void LaserSpark()
	{
		// Integer Range excludes 3, so rnd is 1 or 2 and one of the two branches always sets the
		// scale; the spark despawns itself after 0.6 s.
		int rnd = UnityEngine.Random.Range(1, 3);
		sparkInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(sparkPrefab, thisTrans.position, Quaternion.Euler(0, 0, 0));
		if ((rnd == 1))
		{
			sparkInstance.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			if ((rnd == 2))
			{
				sparkInstance.localScale = new Vector3(- 1, 1, 1);
			}
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(sparkInstance, 0.6f);
		Cast();
	}

	public virtual void Cast()
	{
		// The sphere has radius 0.15 and is centred 0.1 above the beam and 0.05 toward negative z,
		// filtered by hitMask. Every hit collider's object gets a Hurt message, ignored if nothing
		// handles it.
		hitsC = Physics.OverlapSphere(thisTrans.position + new Vector3(0,0.1f,- 0.05f), 0.15f, hitMask.value);
		for (int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			hitC.GetComponent<Collider>().SendMessage("Hurt", SendMessageOptions.DontRequireReceiver);
		}
	}

}
