/*
 * Marker that waits 0.7 s after being spawned from the GamePool, places a crack, four crack pieces
 * and a DeathHand at its position, then despawns itself. Start caches the three prefabs, OnSpawned
 * waits and calls DeathHand, and DeathHand does all the spawning. Two separate coin flips pick the
 * crack's facing and the hand's facing. DeathHand.Cast later reads the sign of the hand's x scale
 * to choose the left or right damage message.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class DeathHandTarget : MonoBehaviour
{
	private Transform thisTrans;
	/// <summary>
	/// The instance fields keep only the latest spawn, so earlier crack pieces are not tracked.
	/// </summary>
	private Transform crackPrefab;
	private Transform crackInstance;
	private Transform crackPiecePrefab;
	private Transform crackPieceInstance;
	private Transform handPrefab;
	private Transform handInstance;

	public DeathHandTarget()
	{
	}

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
		// OnSpawned's 0.7 s wait lets Start fill these before DeathHand uses them.
		crackPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["DeathCrack"];
		crackPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["DeathCrackPiece"];
		handPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["DeathHand"];
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnSpawned()
	{
		yield return new WaitForSeconds(0.7f);
		DeathHand();
		// Despawns right after spawning, so each use of this target yields one hand and one crack
		// set.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual void DeathHand()
	{
		Vector3 position = thisTrans.position;
		// A result of 1 keeps the crack at the target's x with a positive scale. A result of 2
		// shifts every spawn by -0.0225157 in x and mirrors the crack with a negative scale.
		int num = UnityEngine.Random.Range(1, 3);
		int num2;
		float x;
		Vector3 localScale;
		float x2;
		Vector3 localScale2;
		float x3;
		Vector3 localScale3;
		if (num == 1)
		{
			// Y is fixed at 0.1849 whatever the target's height; only x and z follow the target.
			crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(position.x, 0.1849f, position.z - 0.01f), Quaternion.Euler(35f, 0f, 0f));
			x = 0.0009809104f;
			localScale = crackInstance.localScale;
			localScale.x = x;
			crackInstance.localScale = localScale;
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			// All four pieces start at one point and differ only in the gravity and sprite
			// variants sent right after each spawn.
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");
		}
		else
		{
			crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(position.x - 0.0225157f, 0.1849f, position.z - 0.01f), Quaternion.Euler(35f, 0f, 0f));
			x2 = -0.0009809104f;
			localScale2 = crackInstance.localScale;
			localScale2.x = x2;
			crackInstance.localScale = localScale2;
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x - 0.0225157f, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x - 0.0225157f, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x - 0.0225157f, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(position.x - 0.0225157f, 0.1849f, position.z - 0.0151912f), Quaternion.Euler(0f, 0f, 0f));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");
		}
		// Drawn separately from num, so the hand can face either way regardless of the crack.
		num2 = UnityEngine.Random.Range(1, 3);
		// The hand's offset is fixed in y and z and ignores the crack's x shift.
		handInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(handPrefab, position + new Vector3(0f, -0.0086766f, -0.0060566f), Quaternion.Euler(35f, 0f, 0f));
		// Both branches keep magnitude 0.0008164865 and set only its sign. Since num2 is 1 or 2,
		// one of them always runs.
		if (num2 == 1)
		{
			x3 = 0.0008164865f;
			localScale3 = handInstance.localScale;
			localScale3.x = x3;
			handInstance.localScale = localScale3;
		}
		else if (num2 == 2)
		{
			Vector3 localScale4 = handInstance.localScale;
			localScale4.x = -0.0008164865f;
			handInstance.localScale = localScale4;
		}
	}
}
