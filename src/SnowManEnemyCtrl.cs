using UnityEngine;

// A snowman enemy. Only the state that ShareAttr and SiegeLogic read is kept: its hp, the animated
// body and the siege slots around its target (SpawnShadow only checks that it is there).
[System.Serializable]
public class SnowManEnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public Transform thisAnimTrans;

	public Transform targetTrans;

	public Transform thisTransform;

	public bool siegeLeft01;

	public bool siegeLeft02;

	public bool siegeRight01;

	public bool siegeRight02;

	public virtual void Awake()
	{
		thisTransform = transform;
	}
}
