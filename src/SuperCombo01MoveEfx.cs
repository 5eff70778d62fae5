/*
 * Slides a pooled effect sideways at moveSpeed units per second once MoveL or MoveR is called, and
 * despawns it to "PublicPool" 0.5 seconds after each spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[Serializable]
public class SuperCombo01MoveEfx : MonoBehaviour
{
	public float moveSpeed;
	
	private Transform thisTrans;
	
	private bool moveL;
	
	private bool moveR;
	
	public virtual void Awake()
	{
		thisTrans = ((Transform)(GetComponent(typeof(Transform))));
	}


	public virtual void Start()
	{

	}


	public virtual void Update()
	{
		if (moveL)
		{
			thisTrans.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * moveSpeed);
		}
		// If both flags are set, the two moves cancel each other out.
		if (moveR)
		{
			thisTrans.Translate(new Vector3(1, 0, 0) * Time.deltaTime * moveSpeed);
		}
	}
	
	public virtual IEnumerator OnSpawned()
	{
		yield return new WaitForSeconds(0.5f);
		var pools = PathologicalGames.PoolManager.Pools;
		var publicPool = pools["PublicPool"];
		publicPool.Despawn(thisTrans);
	}
	
	/// <summary>
	/// Clears both directions so a reused instance stays still until it is told to move again.
	/// </summary>
	public virtual void OnDespawned()
	{
		moveL = false;
		moveR = false;
	}
	
	public virtual void MoveL()
	{
		moveL = true;
	}
	
	public virtual void MoveR()
	{
		moveR = true;
	}
	
	public virtual void Main()
	{
	}
	
}
