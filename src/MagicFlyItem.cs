using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class MagicFlyItem : MonoBehaviour
{
	private Transform thisTrans;

	private Vector3 movement = new Vector3(1f, 0f, 0f);

	private float smokeTime;

	private float smokeInterval = 0.15f;

	private Transform smokePrefab;

	private Transform smokeInstance;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// An x scale of exactly -1 moves the item along +x. Any other scale moves it along -x, at
		// 0.95 units per second in local space.
		if (thisTrans.localScale.x == -1)
		{
			movement.x = 1;
		}
		else
		{
			movement.x = -1;
		}
		thisTrans.Translate(movement * Time.deltaTime * 0.95f);
		smokeTime += Time.deltaTime;
		if (!(smokeTime < smokeInterval))
		{
			smokeTime = 0f;
		}
	}

	public virtual void OnSpawned()
	{
		// Each spawn restarts the smoke timer from zero.
		smokeTime = 0f;
	}

	public virtual void Main()
	{
	}
}
