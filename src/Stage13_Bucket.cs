/*
 * Moves a pooled bucket left at moveSpeed and removes it 3 s after it spawns. In every frame,
 * RayCast sweeps a small sphere ahead and sends Dead to whatever it touches.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;

[Serializable]
public class Stage13_Bucket : MonoBehaviour
{
	
	public Animation bucketAnim;
	public Animation shadowAnim;
	public float moveSpeed;
	/// <summary>
	/// -1 sets every bit, so by default every layer is tested.
	/// </summary>
	public LayerMask hitMask = -1;
	private Transform thisTrans;
	private RaycastHit hit;
	
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent (typeof(Transform));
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
		bucketAnim.Stop ();
		bucketAnim.Play ("BucketBounce");
		shadowAnim.Stop ();
		shadowAnim.Play ("BucketShadow");
		yield return new WaitForSeconds (3);
		PoolManager.Pools ["GamePool"].Despawn (thisTrans);
	}
	
	
	
	//處理碰撞
	public virtual void RayCast ()
	{
		// This is a sphere of radius 0.05 swept 0.03 units to the left. Only the first collider it
		// hits gets Dead, and it can get it again on later frames.
		if (Physics.SphereCast(thisTrans.position+new Vector3(0,0,0), 0.05f,Vector3.left,out hit,0.03f, hitMask.value)) {
			hit.collider.gameObject.SendMessage ("Dead", 	SendMessageOptions.DontRequireReceiver);
		}
	}
}
