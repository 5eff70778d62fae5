/*
 * Spawned sickle that, every 0.2 seconds, finds colliders on hitMask within 0.2 units of
 * sickleTrans and sends them damage messages chosen by its facing, then despawns itself to the
 * pool 2.03 seconds after each spawn.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Sickle:MonoBehaviour {
	Transform thisTrans;
	Transform targetTrans;
	private float atkTime;
	public Transform sickleTrans;
	public LayerMask  hitMask;
	private Collider[] hitsC ;
	private Collider hitC ;
	private int atkPower =5;
	public virtual void Awake (){
				thisTrans =(Transform)GetComponent(typeof(Transform));
	}
	public virtual void Start (){
		targetTrans=(Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
	}
	public virtual void Update (){
		atkTime+=Time.deltaTime;
		if(atkTime>=0.2f){
			// Resetting to zero drops any overshoot past 0.2.
			atkTime=0;
			Cast();
		}
	}
	public virtual void Cast (){
		hitsC = Physics.OverlapSphere (sickleTrans.position,0.2f,hitMask.value);
		for( int i =0;i< hitsC.Length;i++){
					hitC=hitsC[i];
					// Only the first collider gets SoundFX, so one sound plays per cast.
					if(i==0){
						hitC.GetComponent<Collider>().SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
					}
					if(thisTrans.localScale.x>0){
					hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR",atkPower, SendMessageOptions.DontRequireReceiver);
					}else{
					// Integer Random.Range excludes the maximum, so with atkPower 5 this sends 4
					// or 5.
					hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL",Random.Range(atkPower-1,atkPower+1), SendMessageOptions.DontRequireReceiver);
					}
				}

	}
	public virtual IEnumerator OnSpawned (){

					// Clears the timer left from an earlier pooled use.
					atkTime =0;
			yield return new WaitForSeconds(2.03f);
					PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
}
