using UnityEngine;
using System.Collections;
using PathologicalGames;

// The swimmer's shot: the "SeaFloorArrow" prefab of the "GamePool", which PlayerSwimCtrl.PlayShoot
// spawns before the swimmer. It flies on to the right from where it was spawned; the first thing
// it reaches on the enemies' layer (hitMask) gets ProcessHp(), the no-argument hit of the sea-floor
// enemies and the sea-floor boss, whose scripts sit above their colliders. The shot then goes back
// to the pool, as it does after a second when it reaches nothing.
[System.Serializable]
public class SeaFloorArrow : MonoBehaviour
{
	public float moveSpeed = 2;

	public LayerMask hitMask = -1;

	private Transform thisTrans;

	public virtual void Awake()
	{
		thisTrans = transform;
	}

	public virtual void Update()
	{
		thisTrans.Translate(Vector3.right * moveSpeed * Time.deltaTime);
		Collider[] hitColliders = Physics.OverlapSphere(thisTrans.position, 0.05f, hitMask.value);
		if(hitColliders.Length > 0)
		{
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			// Up from the collider to the script that takes the hit, as SendMessageUpwards.
			for(Transform t = hitColliders[0].transform; t != null; t = t.parent)
				t.SendMessage("ProcessHp", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator OnSpawned()
	{
		yield return new WaitForSeconds(1f);
		PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
}
