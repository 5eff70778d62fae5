using System;
using UnityEngine;

/// <summary>
/// Keeps the actor it sits on inside the stage, between the objects named "BoundryLeft" and
/// "BoundryRight". Off while the actor is mounted (disabled) or cutting through (cutThru).
/// </summary>
[Serializable]
public class Boundary : MonoBehaviour
{
	public bool cutThru;
	public Transform boundaryLeft;
	public Transform boundaryRight;

	private Transform thisTransform;

	public virtual void Start()
	{
		thisTransform = (Transform)GetComponent(typeof(Transform));
		boundaryLeft = GameObject.Find("BoundryLeft").transform;
		boundaryRight = GameObject.Find("BoundryRight").transform;
	}

	public virtual void LateUpdate()
	{
		if (cutThru)
			return;
		Vector3 pos = thisTransform.position;
		if (pos.x < boundaryLeft.position.x) pos.x = boundaryLeft.position.x;
		if (pos.x > boundaryRight.position.x) pos.x = boundaryRight.position.x;
		thisTransform.position = pos;
	}
}
