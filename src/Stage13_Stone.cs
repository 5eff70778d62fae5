/*
 * Moves a pooled stone left and despawns it 1.5 s after it spawns. In every frame, it collects the
 * colliders in the masked sphere and sends ProcessHp02 with 10 to each one while the PlayerRide
 * object is close on X and Z.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;

[Serializable]
public class Stage13_Stone : MonoBehaviour
{
	
	public float moveSpeed;
	public float range = 0.5f;
	public LayerMask mask = -1;
	private Transform thisTrans;
	private Transform playerTrans;
	private Collider[] hits;
	private Collider hit;
	
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent (typeof(Transform));
		playerTrans = (Transform)GameObject.FindWithTag ("PlayerRide").GetComponent (typeof(Transform));
	}
	
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		//決定移動速度
		thisTrans.Translate (new Vector3 (-1, 0, 0) * Time.deltaTime * moveSpeed);
		//射線
		RayCast ();
	}
	
	public virtual IEnumerator OnSpawned ()
	{
		yield return new WaitForSeconds (1.5f);
		PoolManager.Pools ["GamePool"].Despawn (thisTrans);
	}
	
	//檢查範圍 然後傷害
	public virtual void RayCast ()
	{
		// The sphere is centred 0.015 above the stone and has a radius of range.
		hits = Physics.OverlapSphere (thisTrans.position + new Vector3 (0, 0.015f, 0), range, mask.value);
		for (var i = 0; i < hits.Length; i++) {
			hit = hits [i];
			//hero x軸差0.3以上 or z軸差0.09以上 無反應
			if (!(Mathf.Abs (thisTrans.position.x - playerTrans.position.x) > 0.3f))
				if (!(Mathf.Abs (thisTrans.position.z - playerTrans.position.z) > 0.09f))
					hit.GetComponent<Collider> ().SendMessage ("ProcessHp02", 	10, 	SendMessageOptions.DontRequireReceiver);
		}
	}
}
