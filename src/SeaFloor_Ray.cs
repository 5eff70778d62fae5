/*
 * A pooled projectile that moves along its local -X axis at one unit per second and damages the
 * first collider in hitMask that it touches. It is despawned either on that hit or 1.5 s after
 * spawning.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SeaFloor_Ray : MonoBehaviour {
	private Transform thisTrans;
	private Vector3 movement = new Vector3(-1, 0,0);
	private float moveSpeed = 1;
	/// <summary>
	/// Set again on every spawn and cleared on the first hit, so each use of the ray deals damage
	/// only once.
	/// </summary>
	private bool canAtk = false;
	
	
	public LayerMask hitMask = -1;
	
	public virtual void Awake (){
		thisTrans = (Transform)(GetComponent(typeof(Transform)));
	}
	
	public virtual void Start (){
		
	}
	
	
	public virtual void Update (){
		thisTrans.Translate(movement * Time.deltaTime * moveSpeed);
		RayCast();
	}
	
	public virtual void RayCast (){
		// Radius 0.1, half the contact radius of the boss.
		Collider[] hitColliders = Physics.OverlapSphere(thisTrans.position + new Vector3(0,0,0),0.1f , hitMask.value);
		for (int i = 0;i < hitColliders.Length;i++){
			if (canAtk){
				canAtk = false;
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
				hitColliders[i].SendMessage("ProcessHp",10, SendMessageOptions.DontRequireReceiver );
				hitColliders[i].SendMessage("ProcessPos",thisTrans.position, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
	
	
	public virtual IEnumerator OnSpawned (){
		canAtk = true;
		yield return new WaitForSeconds(1.5f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual void Main (){}
}
