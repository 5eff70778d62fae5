/*
 * Spawns a friendly soldier, coin or wallet from named pools next to the object tagged Player.
 * Start caches the prefabs and player transform, so the spawn methods rely on it having run first;
 * Update spawns a soldier on each press of the O key.
 */
using UnityEngine;

[System.Serializable]
public class FriendPool : MonoBehaviour
{
	private Transform friendPrefab;
	private Transform friendInstance;
	private Transform coinPrefab;
	private Transform coinInstance;
	private Transform walletPrefab;

	private Transform targetTrans;

	private Transform walletInstance;

	public void Start ()
	{
		friendPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Friend_Soldier"];
		coinPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ItemCoin"];
		walletPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ItemWallet"];
		targetTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
	}

	public void Update()
	{
		if(Input.GetKeyDown("o"))
			SpawnFriend();
	}

	public void SpawnFriend()
	{
		// The soldier appears within 0.3 units of the player on x and 0.2 on z, at the same
		// height.
		friendInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(friendPrefab, targetTrans.position + new Vector3(Random.Range(-0.3f, 0.3f), 0, Random.Range(-0.2f, 0.2f)), Quaternion.identity);
	}

	public void SpawnCoin()
	{
		// Offset 0.04 units back on z from the player, with no rotation.
		coinInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, targetTrans.position + new Vector3(0, 0, -0.04f), Quaternion.Euler(0,0,0));
	}


	public void SpawnWallet()
	{
		coinInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(walletPrefab, targetTrans.position + new Vector3(0, 0, -0.04f), Quaternion.Euler(0,0,0));
	}

}
