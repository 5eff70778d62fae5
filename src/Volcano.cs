/*
 * Runs a pooled hazard that idles for two seconds, then fires jets for about 0.7 seconds while
 * sphere-casting forward to hurt whatever it hits, and returns itself to the pool once the stage
 * mover is far enough ahead. Update drives this as a timer state machine, and OnSpawned clears the
 * flags so a reused instance restarts idle.
 */
using System;
using PathologicalGames;
using UnityEngine;

// Type: Volcano
[Serializable]
public class Volcano : MonoBehaviour
{
	public Transform spriteTrans;
	private Transform thisTrans;
	private Transform moveStageTrans;
	private bool fire;
	private bool jetMode;
	private float fireTime;
	private float atkTime;
	private float idleTime;
	private Transform firePrefab;
	private Transform fireInstance;
	private RaycastHit hit;
	public LayerMask hitMask;

	public Volcano()
	{
		// -1 sets every bit, so by default the cast tests all layers.
		hitMask = -1;
	}

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
		firePrefab = PoolManager.Pools["GamePool"].prefabs["FireJet"];
	}

	public virtual void Update()
	{
		if (!fire)
		{
			idleTime += Time.deltaTime;
			if (!(idleTime < 2))
			{
				fire = true;
				idleTime = 0;
			}
		}
		// This is not an else, so the frame that ends the idle wait also starts the fire timers.
		// With a jet every 0.25s inside a 0.7s burst, jets spawn at about 0.25s and 0.5s.
		if (fire)
		{
			fireTime += Time.deltaTime;
			if (!(fireTime < 0.25f))
			{
				jetMode = true;
				fireInstance = PoolManager.Pools["GamePool"].Spawn(firePrefab, spriteTrans.position + new Vector3(0.01f, 0.02f, 0f), Quaternion.Euler(35f, 0f, 0f));
				PoolManager.Pools["GamePool"].Despawn(fireInstance, 0.466f);
				AudioController.Play("Fire");
				fireTime = 0;
			}
			atkTime += Time.deltaTime;
			if (!(atkTime < 0.7f))
			{
				atkTime = 0;
				fireTime = 0;
				fire = false;
				jetMode = false;
			}
		}
		if (jetMode)
		{
			RayCast();
		}
		// Despawns once the stage transform is 0.775 or more ahead on x.
		if (!(moveStageTrans.position.x - thisTrans.position.x < 0.775f))
		{
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
	}

	public virtual void RayCast()
	{
		Debug.DrawLine(thisTrans.position, thisTrans.position + new Vector3(0f, 0f, 1f), Color.red, 0.01f);
		if (Physics.SphereCast(thisTrans.position, 0.1f, Vector3.forward, out hit, 1f, hitMask.value))
		{
			hit.collider.gameObject.SendMessage("ProcessHp", 10, SendMessageOptions.DontRequireReceiver);
			hit.collider.gameObject.SendMessage("ProcessPos", thisTrans.position, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnSpawned()
	{
		fire = false;
		jetMode = false;
		fireTime = 0;
		idleTime = 0;
	}

	public virtual void OnDespawned()
	{
	}

	public virtual void SetIdleTime(float time)
	{
		// A preset of 1.5 makes the first burst start after 0.5s.
		idleTime = time;
	}

	public virtual void Main()
	{
	}
}
