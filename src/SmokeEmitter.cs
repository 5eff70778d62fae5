/*
 * Keeps a column of WarSmoke puffs rising from this object, using the GamePool pool. Start first
 * spawns thirteen puffs along a diagonal above the emitter, with lifetimes falling from 10 to 4
 * seconds. This way the column begins already filled, and its farthest puffs vanish first. Update
 * then adds a new puff at the emitter every interval seconds, each living 10 seconds. Every puff
 * has the same 35-degree x tilt.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class SmokeEmitter : MonoBehaviour {
	Transform smokePrefab, smokeInstance;
	Transform thisTrans;
	float time;
	float interval;
	/// <summary>
	/// Multiplies each z offset in Start; with 6, each puff sits 0.03 further along z than the one
	/// before.
	/// </summary>
	float zPos;
	
	public SmokeEmitter () {
		zPos = 6;
	}

	void Awake () {
		thisTrans = (GetComponent(typeof(Transform))) as Transform;
	}
	
	void Start () {
		smokePrefab = PoolManager.Pools["GamePool"].prefabs["WarSmoke"];
		// Update reads this only after Start has run, so setting it here rather than in the
		// constructor is enough.
		interval = 0.5F;

		// The first puff sits a tenth of a step from the emitter. Each later one adds (0.015,
		// 0.035, 0.005 * zPos) and lives 0.5 seconds less.
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.0015F, 0.0035F, 0.0005F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 10.0F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.015F, 0.035F, 0.005F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 9.5F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.03F, 0.07F, 0.01F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 9);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.045F, 0.105F, 0.015F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 8.5F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.06F, 0.14F, 0.02F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 8);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.075F, 0.175F, 0.025F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 7.5F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.09F, 0.21F, 0.03F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 7);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.105F, 0.245F, 0.035F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 6.5F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.12F, 0.28F, 0.04F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 6);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.135F, 0.315F, 0.045F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 5.5F);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.15F, 0.35F, 0.05F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 5);
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.165F, 0.385F, 0.055F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 4.5F);
		// The last puff, at (0.18, 0.42, 0.36) from the emitter, lives 4 seconds.
		smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position + new Vector3(0.18F, 0.42F, 0.06F * zPos), Quaternion.Euler(35, 0, 0));
		PoolManager.Pools["GamePool"].Despawn(smokeInstance, 4);


	}
	
	void Update () {
		time = time + Time.deltaTime;
		
		if(time >= interval){
			// smokeInstance only keeps the latest puff; the pool despawns each one on its own
			// timer.
			smokeInstance = PoolManager.Pools["GamePool"].Spawn(smokePrefab, thisTrans.position, Quaternion.Euler(35, 0, 0));
			PoolManager.Pools["GamePool"].Despawn(smokeInstance, 10.0F);
			// Resetting to 0 drops any overshoot, so puffs come slightly more than 0.5 seconds
			// apart, and with 10-second lifetimes about twenty are alive at once.
			time = 0;
		}
	}
	
	public void Main () {
	}
}
