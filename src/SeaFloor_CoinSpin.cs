/*
 * Spins four pooled coins around a centre point and returns itself to the pool once the stage has
 * moved far enough past it. OnSpawned spawns the coins, and Update rotates centerTrans and then
 * snaps each coin to its orbit marker, so the coins follow the markers as they turn.
 */
using UnityEngine;

[System.Serializable]
public class SeaFloor_CoinSpin : MonoBehaviour {
	private Transform moveStageTrans;
	private Transform thisTrans;
	private Animation thisAnim;
	private float speed;
	
	public Transform centerTrans;
	public Transform pos01;
	public Transform pos02;
	public Transform pos03;
	public Transform pos04;
	
	private Transform coinPrefab;
	private Transform coinInstance01;
	private Transform coinInstance02;
	private Transform coinInstance03;
	private Transform coinInstance04;
	

	
	public virtual void Awake (){
		moveStageTrans = (Transform)(GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform)));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (Animation)GetComponent(typeof(Animation));
		// Set once here, so both Zoom and any later play of this clip run at half speed.
		thisAnim["CoinSpinZoom"].speed = 0.5f;
	}
	
	public virtual void Start (){
		
	}
	
	
	public virtual void Update (){
		// speed is in degrees per second about world Y: 30 after spawning and 50 after Zoom.
		centerTrans.Rotate(new Vector3(0, 1, 0)*Time.deltaTime*speed, Space.World);
		
		// Despawns once the stage is 0.94 or more ahead in X; the coin positions below are still
		// updated on that frame.
		if (moveStageTrans.position.x - thisTrans.position.x < 0.94f){
		
		}else{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
			
		
		coinInstance01.position = pos01.position;
		coinInstance02.position = pos02.position;
		coinInstance03.position = pos03.position;
		coinInstance04.position = pos04.position;
	}
	
	/// <summary>
	/// Update relies on the four coin references set here, so the object has to enter through the
	/// pool's spawn.
	/// </summary>
	public virtual void OnSpawned (){
		speed = 30;
		coinPrefab=(Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
		coinInstance01=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, pos01.position, Quaternion.Euler(0,0,0));
		coinInstance02=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, pos02.position, Quaternion.Euler(0,0,0));
		coinInstance03=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, pos03.position, Quaternion.Euler(0,0,0));
		coinInstance04=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab, pos04.position, Quaternion.Euler(0,0,0));
	}
	
	public virtual void Zoom (){
		speed = 50;
		thisAnim.Play("CoinSpinZoom");
	}
	
	public virtual void Main (){}
}
