using System;
using UnityEngine;

/// <summary>
/// A cutscene enemy. Stage01Flow.Freeze calls StopAnim to freeze it where it stands; SpawnShadow
/// keeps its shadow at a fixed height.
/// </summary>
[Serializable]
public class CutEnemyCtrl : MonoBehaviour
{
	public virtual void StopAnim()
	{
		SmoothMoves.BoneAnimation thisAnim = (SmoothMoves.BoneAnimation)GetComponentInChildren(typeof(SmoothMoves.BoneAnimation));
		thisAnim.Stop();
	}
}
