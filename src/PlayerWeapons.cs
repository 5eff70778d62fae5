using UnityEngine;

/// <summary>
/// The player's weapon offer. A shop shelf or a dropped weapon in reach claims checkWeapon (one
/// offer at a time) and sets weaponsIndex to the weapon on offer, 0 when none is; a dropped weapon
/// also leaves its own transform, so that taking it can remove it from the ground.
/// </summary>
[System.Serializable]
public class PlayerWeapons : MonoBehaviour
{
	public bool checkWeapon;
	public int weaponsIndex;
	public Transform weaponsItemInstance;

	public virtual void SetWeaponsIndex(int index)
	{
		weaponsIndex = index;
	}

	public virtual void SetWeaponsItemInstance(Transform item)
	{
		weaponsItemInstance = item;
	}
}
