using System;
using PathologicalGames;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MagicFireRainEmitter : MonoBehaviour
{
	/// <summary>
	/// The height at which every rain piece is spawned.
	/// </summary>
	private float targetHeight = 0.1981766f;

	private GameLogic gl;

	private MagicLogic magicLogic;

	private Transform thisTrans;

	/// <summary>
	/// The emission length in seconds, 3 by default. RainDur can replace it.
	/// </summary>
	private float dur = 3f;

	private float time;

	private float rainTime;

	private float rainInterval = 0.25f;

	private Transform rainPrefab01;

	private Transform rainPrefab02;

	private Transform rainInstance;

	private bool right;

	public virtual void Awake()
	{
		gl = (GameLogic)((GameObject)GameObject.FindWithTag("GameLogic")).GetComponent(typeof(GameLogic));
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
		rainPrefab01 = PoolManager.Pools["PublicPool"].prefabs["FireRain01"];
		rainPrefab02 = PoolManager.Pools["PublicPool"].prefabs["FireRain02"];
	}

	public virtual void Update()
	{
		time += Time.deltaTime;
		// While the elapsed time is within the duration, one piece spawns each time rainTime
		// reaches the interval. With the defaults that gives roughly 12 pieces, depending on frame
		// timing.
		if (!(time > dur))
		{
			rainTime += Time.deltaTime;
			if (!(rainTime < rainInterval))
			{
				// The x position is jittered by up to 0.2 on each side of the emitter. The same x
				// is sent as CalPos to this object's components before the piece spawns.
				float randTarget = thisTrans.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject.SendMessage("CalPos", randTarget, SendMessageOptions.DontRequireReceiver);
				// Range(1, 3) yields 1 or 2, choosing between the two rain prefabs with equal
				// odds.
				int art = UnityEngine.Random.Range(1, 3);
				if (art == 1)
				{
					rainInstance = PoolManager.Pools["PublicPool"].Spawn(rainPrefab01, new Vector3(randTarget, targetHeight, thisTrans.position.z + UnityEngine.Random.Range(-0.2f, 0.2f)), Quaternion.Euler(0f, 0f, 0f));
					// The piece's x scale becomes 1 when the right flag is set and -1 otherwise,
					// mirroring it toward the current direction.
					if (right)
					{
						int value = 1;
						Vector3 scale = rainInstance.localScale;
						scale.x = value;
						rainInstance.localScale = scale;
					}
					else
					{
						int value_0 = -1;
						Vector3 scale_0 = rainInstance.localScale;
						scale_0.x = value_0;
						rainInstance.localScale = scale_0;
					}
				}
				else
				{
					rainInstance = PoolManager.Pools["PublicPool"].Spawn(rainPrefab02, new Vector3(randTarget, targetHeight, thisTrans.position.z + UnityEngine.Random.Range(-0.2f, 0.2f)), Quaternion.Euler(0f, 0f, 0f));
					if (right)
					{
						int value_1 = 1;
						Vector3 scale_1 = rainInstance.localScale;
						scale_1.x = value_1;
						rainInstance.localScale = scale_1;
					}
					else
					{
						int value_2 = -1;
						Vector3 scale_2 = rainInstance.localScale;
						scale_2.x = value_2;
						rainInstance.localScale = scale_2;
					}
				}
				// Resetting to zero discards any time past the interval, so pieces are spaced at
				// least 0.25 seconds apart.
				rainTime = 0f;
			}
		}
		// Relies on magicLogic having been set in OnSpawned. This emitter is despawned into
		// "PrePool", not "PublicPool".
		if (time > dur)
		{
			PoolManager.Pools["PrePool"].Despawn(thisTrans);
			magicLogic.IsFireRainFalse();
		}
	}

	public virtual void RainDur(float time)
	{
		dur = time;
	}

	public virtual void OnSpawned()
	{
		if (gl == null)
		{
			gl = (GameLogic)((GameObject)GameObject.FindWithTag("GameLogic")).GetComponent(typeof(GameLogic));
		}
		if (magicLogic == null)
		{
			magicLogic = (MagicLogic)((GameObject)GameObject.FindWithTag("Player")).GetComponent(typeof(MagicLogic));
		}
		if (rainPrefab01 == null)
		{
			rainPrefab01 = PoolManager.Pools["PublicPool"].prefabs["FireRain01"];
		}
		if (rainPrefab02 == null)
		{
			rainPrefab02 = PoolManager.Pools["PublicPool"].prefabs["FireRain02"];
		}
		time = 0f;
		rainTime = 0f;
	}

	public virtual void OnDespawned()
	{
		// magicLogic is kept, so it is looked up only once per instance.
		gl = null;
		rainPrefab01 = null;
		rainPrefab02 = null;
		rainInstance = null;
	}

	public virtual void OnDestroy()
	{
		gl = null;
		rainPrefab01 = null;
		rainPrefab02 = null;
		rainInstance = null;
	}

	public virtual void Right()
	{
		right = true;
	}

	public virtual void Left()
	{
		right = false;
	}

	public virtual void Main()
	{
	}
}
