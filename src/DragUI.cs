using UnityEngine;

/// <summary>
/// Drags the card rows of the map's panels. choosePets is set by MapLogic once the pets panel
/// has slid in, so that the row being chosen from is the pets one.
/// </summary>
[System.Serializable]
public class DragUI : MonoBehaviour
{
	public bool choosePets;
}
