/*
 * A trigger that awards 1 or 2 coins to an entering layer-10 object and despawns its parent.
 */
using System;
using UnityEngine;

[Serializable]
public class itemTriger : MonoBehaviour
{
	private Transform thisTrans;

	private int coin;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 10)
		{
			// Range(0, 2) yields 0 or 1 with equal chance, mapped to 1 or 2 coins.
			int num = UnityEngine.Random.Range(0, 2);
			if (num == 0)
			{
				coin = 1;
			}
			else
			{
				coin = 2;
			}
			((Component)thisTrans.parent).gameObject.SendMessage("DeSpawn", SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage("Gain", coin, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
