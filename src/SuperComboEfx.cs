/*
 * Plays the "SuperComboEfx" bone animation at about 9.09 times normal speed whenever the pool
 * spawns this object.
 */
using System;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[Serializable]
public class SuperComboEfx : MonoBehaviour
{
	private BoneAnimation thisAnim;
	
	public virtual void Awake()
	{
		thisAnim = ((BoneAnimation)(GetComponent(typeof(BoneAnimation))));
	}


	public virtual void Start()
	{
		thisAnim["SuperComboEfx"].speed = 9.090909f;
	}


	public virtual void Update()
	{

	}
	
	public virtual void OnSpawned()
	{
		thisAnim.Play("SuperComboEfx");
	}
	
	public virtual void Main()
	{
	}
	
}
