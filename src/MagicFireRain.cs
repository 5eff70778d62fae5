using System;
using PathologicalGames;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MagicFireRain : MonoBehaviour
{
	public float range = 0.1f;

	public LayerMask mask = -1;

	private PlayerCtrl_Touch playerCtrl;

	private Transform thisTrans;

	private Collider[] hits;

	private Collider hit;

	private Transform sparkPrefab;

	private Transform sparkInstance;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
		// OnSpawned repeats this lookup whenever the field is still null.
		sparkPrefab = PoolManager.Pools["PublicPool"].prefabs["FireRainSpark"];
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator OnSpawned()
	{
		if (playerCtrl == null)
		{
			playerCtrl = (PlayerCtrl_Touch)((GameObject)GameObject.FindWithTag("Player")).GetComponent(typeof(PlayerCtrl_Touch));
		}
		if (sparkPrefab == null)
		{
			sparkPrefab = PoolManager.Pools["PublicPool"].prefabs["FireRainSpark"];
		}
		int dmg = playerCtrl.fireRainPower;
		// The integer Random.Range excludes its upper bound, so for a fire rain power of 5 the
		// damage is 4 or 5. For a power of 1 it is 0 or 1, and the clamp below raises 0 to 1.
		int dur = UnityEngine.Random.Range(dmg - 1, dmg + 1);
		if (dur < 1)
		{
			dur = 1;
		}
		playerCtrl.FireRainSFX();
		// The hit test happens 0.43 seconds after the spawn rather than at once.
		yield return new WaitForSeconds(0.43f);
		hits = Physics.OverlapSphere(thisTrans.position, range, mask.value);
		for (int i = 0; i < ((Array)hits).Length; i++)
		{
			hit = (Collider)hits[i];
			int r1 = UnityEngine.Random.Range(1, 4);
			((Component)hit.GetComponent<Collider>()).SendMessage("ProcessHpAdd", dur, SendMessageOptions.DontRequireReceiver);
			((Component)hit.GetComponent<Collider>()).SendMessage("StageAtk", dur, SendMessageOptions.DontRequireReceiver);
			float rand = UnityEngine.Random.value;
			// About a 15% chance per collider of also sending Burn with the value 4.
			if (rand < 0.15f)
			{
				((Component)hit.GetComponent<Collider>()).SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
			}
		}
		// The spark is spawned at the drop's position after all damage is sent. Range(1, 3) yields
		// 1 or 2, so the spark is mirrored on x about half the time.
		sparkInstance = PoolManager.Pools["PublicPool"].Spawn(sparkPrefab, thisTrans.position, Quaternion.Euler(0f, 0f, 0f));
		int art = UnityEngine.Random.Range(1, 3);
		if (art == 1)
		{
			sparkInstance.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			sparkInstance.localScale = new Vector3(-1f, 1f, 1f);
		}
		playerCtrl.FireRainSFX();
		yield return new WaitForSeconds(0.25f);
		// The drop returns itself to the pool about 0.68 seconds after the spawn, the sum of both
		// waits.
		PoolManager.Pools["PublicPool"].Despawn(thisTrans);
	}

	public virtual void OnDespawned()
	{
		// Keeps playerCtrl and sparkPrefab so a reused instance skips its lookups.
		sparkInstance = null;
		hits = null;
		hit = null;
	}

	public virtual void OnDestroy()
	{
		playerCtrl = null;
		sparkPrefab = null;
		sparkInstance = null;
		hits = null;
		hit = null;
	}

	public virtual void Main()
	{
	}
}
