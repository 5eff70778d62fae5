// Stands in for PathologicalGames' PoolManager and SpawnPool: real pools. PoolManager.Pools[name] makes a
// pool on demand (a group object in the scene, gone with the scene); prefabs[name] is the object the host
// put under that name, else a blank placeholder named after it (Host.Resource). Spawn copies a prefab or
// reuses a despawned copy, activates it and sends OnSpawned; Despawn (at once or after a delay on the
// clock) deactivates it and sends OnDespawned; DespawnAll despawns every spawned copy.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				// A pool whose group went with its scene (or with a reset world) is made again.
				if (!pools.TryGetValue(poolName, out pool) || pool == null || pool.group == null)
				{
					GameObject go = new GameObject(poolName);
					pool = (SpawnPool)go.AddComponent(typeof(SpawnPool));
					pool.poolName = poolName;
					pools[poolName] = pool;
				}
				return pool;
			}
		}
	}

	public class PrefabsDict
	{
		public Transform this[string prefabName]
		{
			get { return ((GameObject)Host.Resource(prefabName, typeof(GameObject))).transform; }
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public readonly PrefabsDict prefabs = new PrefabsDict();

		// (Keyed by reference: a destroyed object equals null in Unity's terms.)
		// prefab -> its copies lying despawned; copy -> its prefab, for the copies spawned now.
		private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);
		private readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
		private readonly List<Transform> spawnOrder = new List<Transform>();
		// copy -> how many times it was spawned, so that a delayed despawn ends only the spawn it was asked for.
		private readonly Dictionary<Transform, int> spawnCount = new Dictionary<Transform, int>(ReferenceEqualityComparer.Instance);

		public Transform group
		{
			get { return transform; }
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab, pos, rot, group);
		}

		// The copy goes under the parent given (the pool's group by default) and back under the group
		// when despawned.
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform inst = null;
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
			{
				while (free.Count > 0 && inst == null)
				{
					inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (inst == null)
			{
				inst = (Transform)Object.Instantiate(prefab, pos, rot);
			}
			inst.parent = parent;
			inst.position = pos;
			inst.rotation = rot;
			spawned[inst] = prefab;
			int count;
			spawnCount.TryGetValue(inst, out count);
			spawnCount[inst] = count + 1;
			spawnOrder.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			Transform prefab;
			if ((object)instance == null || !spawned.TryGetValue(instance, out prefab))
			{
				Debug.LogError("SpawnPool " + poolName + ": " + ((object)instance == null ? "null" : instance.name) + " was not spawned by this pool.");
				return;
			}
			spawned.Remove(instance);
			spawnOrder.Remove(instance);
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
			{
				free = new List<Transform>();
				despawned[prefab] = free;
			}
			free.Add(instance);
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = group;
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnLater(instance, seconds));
		}

		public void Despawn(Transform instance, float seconds, Transform parent)
		{
			StartCoroutine(DespawnLater(instance, seconds));
		}

		private IEnumerator DespawnLater(Transform instance, float seconds)
		{
			int count = 0;
			if ((object)instance != null)
			{
				spawnCount.TryGetValue(instance, out count);
			}
			yield return new WaitForSeconds(seconds);
			// Despawned (and maybe spawned again) or gone meanwhile: nothing left to do.
			int now;
			if (instance != null && spawned.ContainsKey(instance) && spawnCount.TryGetValue(instance, out now) && now == count)
			{
				Despawn(instance);
			}
		}

		public void DespawnAll()
		{
			foreach (Transform inst in spawnOrder.ToArray())
			{
				if (inst != null)
				{
					Despawn(inst);
				}
			}
			spawnOrder.Clear();
			spawned.Clear();
		}
	}
}
