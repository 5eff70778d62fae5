/*
 * Runs a pooled projectile with a ground shadow and an impact flash, all drawn from PoolManager
 * pools. OnSpawned spawns the shadow, and Update keeps it under the projectile. The flight ends
 * when the projectile drops to y 0.23 or collides with a layer-10 object.
 */
using System;
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class FlyCutter : MonoBehaviour
{
	private Transform thisTrans ;
	private Rigidbody thisRigid ;
	private Transform hitFlashPrefab ;
	private Transform hitFlashInstance ;
	private Transform shadowPrefab ;
	private Transform shadowInstance ;
	private Transform trans ;

	public virtual void Awake (){
		thisTrans = (Transform) this.GetComponent (typeof(Transform));
		thisRigid = (Rigidbody) this.GetComponent (typeof(Rigidbody));
	}

	public virtual void Start (){
		hitFlashPrefab = PoolManager.Pools["PublicPool"].prefabs["HitFlash"];
	}

	public virtual void OnSpawned (){
		shadowPrefab =  PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		// The shadow lies flat, rotated 90 degrees about x, at height 0.2 and offset 0.025 on z.
		// Update changes only its x afterwards.
		shadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab ,new Vector3(thisTrans.position.x ,0.2f ,thisTrans.position.z -0.025f), Quaternion.Euler(90, 0, 0));
	}

	public virtual void Update (){
		Vector3 shadowPos = shadowInstance.position;
		shadowPos.x = (thisTrans.position.x -  0.004f);

		shadowInstance.position = shadowPos;
		shadowInstance.localScale = new Vector3 (0.5f ,0.6f ,1);

		if (thisTrans.position.y <= 0.23f){
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			PoolManager.Pools["PublicPool"].Despawn(shadowInstance);
			hitFlashInstance = PoolManager.Pools["PublicPool"].Spawn(hitFlashPrefab ,thisTrans.position ,Quaternion.Euler(35 ,0 , UnityEngine.Random.Range (0, 360)));
			
			// The flash is returned to the pool after 0.165 seconds.
			PoolManager.Pools["PublicPool"].Despawn(hitFlashInstance  ,0.165f );
		}
	}
	
	public virtual void OnCollisionEnter (Collision collision){
		if (collision.gameObject.layer == 10){
			trans = (Transform) collision.gameObject.GetComponent (typeof(Transform));
			
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			PoolManager.Pools["PublicPool"].Despawn(shadowInstance);
			
			// If the projectile's x is greater than the target's, ProcessHpR is sent with 5,
			// otherwise ProcessHpL. DontRequireReceiver lets targets lack these methods without an
			// error.
			if (thisTrans.position.x > trans.position.x){
				collision.gameObject.SendMessage ("ProcessHpR", 5, SendMessageOptions.DontRequireReceiver );
			}else{
				collision.gameObject.SendMessage ("ProcessHpL", 5 , SendMessageOptions.DontRequireReceiver );
			}
		}
	}
	
	public virtual void OnDespawned (){}
}
