/*
 * Runs a grass tuft that is cut by a single StageAtk call: it plays a short cut animation,
 * scatters five pieces, moves to layer 14, plays a sound, sometimes drops a pickup and then
 * switches itself off. Awake caches the transform, and Start looks up the prefabs by name in the
 * pools, so both run before the cut.
 */
using System;
using UnityEngine;

[Serializable]
public class StageGrass : MonoBehaviour
{
	public GameObject spriteObj;

	private Transform thisTrans;

	private Transform grassPiecePrefab;

	private Transform grassPieceInstance01;

	private Transform grassPieceInstance02;

	private Transform grassPieceInstance03;

	private Transform grassPieceInstance04;

	private Transform grassPieceInstance05;

	private Transform grassAnimPrefab;

	private Transform grassAnimInstance;

	private AudioController thisAudio;

	private Transform foodPrefab;

	private Transform foodInstance;

	private Transform bijouPrefab;

	private Transform bijouInstance;

	private Transform coinPrefab;

	private Transform coinInstance;

	public virtual void Awake()
	{
		// Found through the Audio tag. The cut sound below goes through the static
		// AudioController.Play.
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;
		thisTrans = GetComponent(typeof(Transform)) as Transform;
	}

	public virtual void Start()
	{
		grassPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["GrassPiece"];
		grassAnimPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["GrassAnim"];
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
	}

	public virtual void Update()
	{
	}

	public virtual void StageAtk(float damage)
	{
		// The animation sits 0.02 further along z, tilted 35 degrees about x, and returns to the
		// pool after 0.4 seconds.
		grassAnimInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassAnimPrefab, thisTrans.position + new Vector3(0, 0, 0.02f), Quaternion.Euler(35, 0, 0));
		if (grassAnimInstance != null)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(grassAnimInstance, 0.4f);
		}
		// All five pieces share one prefab and spawn at the grass position raised by a random 0 to
		// 0.15. They are not despawned here.
		grassPieceInstance01 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassPiecePrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.identity);
		grassPieceInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassPiecePrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.identity);
		grassPieceInstance03 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassPiecePrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.identity);
		grassPieceInstance04 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassPiecePrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.identity);
		grassPieceInstance05 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(grassPiecePrefab, thisTrans.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.identity);
		gameObject.layer = 14;
		AudioController.Play("HitGrass");
		float num = UnityEngine.Random.value;
		// At 0.7 or more, about 30 percent of cuts, one pickup spawns at the grass position.
		// Random.Range(0, 3) returns 0, 1 or 2, choosing food, coin or bijou.
		if (num >= 0.7f)
		{
			int num2 = UnityEngine.Random.Range(0, 3);
			switch (num2)
			{
				case 0:
					foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTrans.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
					break;
				case 1:
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTrans.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
					break;
				default:
					bijouInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTrans.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
					break;
			}
		}
		// Deactivates the object and all its children last, after every spawn has used its
		// position.
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
