/*
 * A pooled marker that waits yieldTime after each spawn, then sends StoneBossEyeFlash to the
 * GameLogic object, spawns a laser beam with a sound, and despawns itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoneBossLaserTarget : MonoBehaviour
{

	private Transform thisTrans;

	private Transform beamPrefab;

	private Transform beamInstance;

	private GameObject gl;

	public float yieldTime;

	public virtual void Awake()
	{
		gl = GameObject.FindWithTag("GameLogic");
		thisTrans = ((Transform)GetComponent(typeof(Transform)));
	}

	public virtual void Start()
	{
		beamPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["LaserBeam"];
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnSpawned()
	{
		// The beam's position is read from this marker, 0.08 to its right, before the marker
		// despawns, so where the marker was spawned sets where the beam strikes.
		yield return new WaitForSeconds(yieldTime);
		LaserBeam();
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual void LaserBeam()
	{
		gl.SendMessage("StoneBossEyeFlash", SendMessageOptions.DontRequireReceiver);
		beamInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(beamPrefab, thisTrans.position + new Vector3(0.08f,0,0), Quaternion.Euler(0, 0, 0));
		AudioController.Play("LaserBeam");
	}

}
