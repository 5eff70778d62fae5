/*
 * Spins four pooled enemies around a centre point, spawns one coin at that centre, and despawns
 * itself once the stage has moved past. OnSpawned plays the zoom clip and spawns the enemies and
 * the coin. Update then turns centerTrans at a fixed 50 degrees per second and pins each enemy to
 * its orbit marker. The coin is not tracked after it spawns, so it stays where it was placed.
 */
using UnityEngine;

[System.Serializable]
public class SeaFloor_EnemySpin : MonoBehaviour {
	private Transform moveStageTrans;
	private Transform thisTrans;
	private Animation thisAnim;
	private float speed = 50;
	
	public Transform centerTrans;
	public Transform pos01;
	public Transform pos02;
	public Transform pos03;
	public Transform pos04;
	
	private Transform coinPrefab;
	private Transform coinInstance;
	private Transform enemyPrefab;
	private Transform enemyInstance01;
	private Transform enemyInstance02;
	private Transform enemyInstance03;
	private Transform enemyInstance04;
	
	public virtual void Awake (){
		moveStageTrans = (Transform)(GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform)));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (Animation)GetComponent(typeof(Animation));
		thisAnim["CoinSpinZoom"].speed = 0.5f;
	}
	
	public virtual void Start (){
		
	}
	
	
	public virtual void Update (){
		centerTrans.Rotate(new Vector3(0, 1, 0)*Time.deltaTime*speed, Space.World);
		
		// The threshold here is 0.96, a little more than the coin version's 0.94.
		if (moveStageTrans.position.x - thisTrans.position.x < 0.96f){
		
		}else{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
			
		enemyInstance01.position = pos01.position;
		enemyInstance02.position = pos02.position;
		enemyInstance03.position = pos03.position;
		enemyInstance04.position = pos04.position;

	}
	
	public virtual void OnSpawned (){
		thisAnim.Play("CoinSpinZoom");
		
		// Prefabs are looked up on the first spawn only and reused on later reuses from the pool.
		if (enemyPrefab == null) enemyPrefab=(Transform) PathologicalGames.PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy05"];
		if (coinPrefab == null) coinPrefab=(Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
		enemyInstance01=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, pos01.position, Quaternion.Euler(0,0,0));
		enemyInstance02=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, pos02.position, Quaternion.Euler(0,0,0));
		enemyInstance03=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, pos03.position, Quaternion.Euler(0,0,0));
		enemyInstance04=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, pos04.position, Quaternion.Euler(0,0,0));
		coinInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, centerTrans.position, Quaternion.Euler(0,0,0));
	}
	
	public virtual void Main (){}
}
