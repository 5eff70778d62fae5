/*
 * Each time the pool spawns this effect, it plays a sprite animation once, then returns the effect
 * to "PublicPool" after 0.58 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[Serializable]
public class SuperCombo01Efx : MonoBehaviour
{
	private Transform thisTrans;
	
	public tk2dSpriteAnimator thisAnim;
	
	public string anim;
	
	public virtual void Awake()
	{
		thisTrans = ((Transform)(GetComponent(typeof(Transform))));
	}


	public virtual void Start()
	{

	}


	public virtual void Update()
	{

	}
	
	public virtual IEnumerator OnSpawned()
	{
		// Starts the clip named by anim, set in the inspector, from frame index 1.
		thisAnim.PlayFromFrame(anim, 1);
		yield return new WaitForSeconds(0.58f);
		var pools = PathologicalGames.PoolManager.Pools;
		var publicPool = pools["PublicPool"];
		publicPool.Despawn(thisTrans);
	}
	
	public virtual void Main()
	{
	}
	
}
