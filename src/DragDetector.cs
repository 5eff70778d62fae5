using UnityEngine;

/// <summary>
/// Tells a drag from a tap on the map: a touch that moves at least minDragDistance pixels is a
/// drag. MapLogic sets 5 while a panel is open and 30 on the plain map.
/// </summary>
[System.Serializable]
public class DragDetector : MonoBehaviour
{
	public float minDragDistance = 30;
}
