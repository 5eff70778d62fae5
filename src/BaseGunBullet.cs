/*
 * Moves a pooled projectile left each frame, tests it for a hit, and returns it to "GamePool"
 * either on impact or once it passes the left wave spawn point. Awake and Start cache the scene
 * objects and effect prefabs that Update, Cast and BombExp rely on, so both must run before the
 * first Update. On a hit, Cast sends a damage message to the overlapping colliders, and BombExp
 * then spawns the effects, plays the sound and shakes the camera.
 */
using UnityEngine;

[System.Serializable]
public class BaseGunBullet : MonoBehaviour {
	
	//FX
	private Transform thisTrans;
	private Transform playerTrans;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	
	private Transform waveSpawnL;
	
	private CameraCtrl cameraCtrl;

	private AudioController publicAudio;
	private AudioController thisAudio;
	
	public float moveSpeed;
	
	private Collider[] hitsC;
	private Collider hitC;

	public LayerMask hitMask;
	public float atkRange;
	
	//=============================================================================== Awake
	public virtual void Awake () {
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}
	
	//=============================================================================== Start
	public virtual void Start () {
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		waveSpawnL = (Transform)GameObject.Find("WaveSpawn_L").GetComponent(typeof(Transform));
		
		//load
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExpNoHit"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
	}
	
	//=============================================================================== Update
	public virtual void Update () {
		// Local-space move along the bullet's own left axis at moveSpeed units per second.
		thisTrans.Translate(Vector3.left*Time.deltaTime*moveSpeed);
		Cast();
		
		// Once it is 0.1 units past the left spawn point, the bullet goes back to the pool.
		if(thisTrans.position.x < waveSpawnL.position.x-0.1f){
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
	}
	
	//=============================================================================== Cast
	public virtual void Cast(){
		hitsC = Physics.OverlapSphere(thisTrans.position, atkRange, hitMask.value);
		
		for(int i=0; i<hitsC.Length; i++){
			hitC = hitsC[i];
			
			// The test uses the player's position, not the collider's: x from 0.13 behind to 0.07
			// ahead, y at most 0.04 above, and z within 0.08. A bullet at x 1.0 accepts a player x
			// from 0.87 to 1.07.
			if(playerTrans.position.x >= thisTrans.position.x-0.13f){
				if(playerTrans.position.x <= thisTrans.position.x+0.07f){
					if(playerTrans.position.y <= thisTrans.position.y+0.04f){
						if(Mathf.Abs(playerTrans.position.z - thisTrans.position.z) <= 0.08f){
			
							// R is sent when the player is left of the bullet. Integer
							// Random.Range excludes its maximum, so damage is 5 to 9.
							if(playerTrans.position.x < thisTrans.position.x){
								hitC.GetComponent<Collider>().SendMessage("ProcessHpHardR", Random.Range(5,10), SendMessageOptions.DontRequireReceiver);
							}else{
								hitC.GetComponent<Collider>().SendMessage("ProcessHpHardL", Random.Range(5,10), SendMessageOptions.DontRequireReceiver);
							}

							BombExp();
							PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
							
						}
					}
				}
			}
			
			
		}
	}
	
	//=============================================================================== BombExp
	public virtual void BombExp(){
		// The explosion spawns just below and behind the bullet, and the glow above and in front
		// of it, tilted 35 degrees.
		float x = thisTrans.position.x;
		float y = thisTrans.position.y;
		float z = thisTrans.position.z;
		
		AudioController.Play("BombExp");

		//instantiate
		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(x, y-0.015f, z+0.09f), Quaternion.Euler(0,0,0));	
		
		//Publicinstantiate
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(x, y+0.14f, z-0.05f), Quaternion.Euler(35,0,0));	
		
		if(magicGlowInstance!=null){
			magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		}
		
		if(bombExpInstance!=null){
			// An even chance of mirroring the explosion, with the x scale forced to exactly 1 or
			// -1.
			int random = Random.Range(0,2);
				
			if(random==0){
				Vector3 tempScale = bombExpInstance.localScale;
				tempScale.x = 1;
				bombExpInstance.localScale = tempScale;
			}else{
				Vector3 tempScale2 = bombExpInstance.localScale;
				tempScale2.x = -1;
				bombExpInstance.localScale = tempScale2;
			}
				
			// The explosion returns to the pool after 1/0.9 seconds, about 1.11 seconds.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1/0.9f);
		}

		cameraCtrl.Shake04();
	}
	
}
