/*
 * Stores an exp value on this object; its methods are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetExp : MonoBehaviour
{
	public float exp;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
