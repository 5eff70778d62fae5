/*
 * Plays the Barrel audio entry at each call to BarrelSfx.
 */
using System;
using UnityEngine;

[Serializable]
public class Stage13_BucketSfx : MonoBehaviour
{
	
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void BarrelSfx ()
	{
		AudioController.Play ("Barrel", 1, 0, 0);
	}
}
