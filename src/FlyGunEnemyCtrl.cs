using UnityEngine;

// A flying gunner. Only the state that ShareAttr, SiegeLogic and SpawnShadow read is kept: hp, fall
// and ground state, the animated body, the siege slots and the shadow's ground height and turn.
[System.Serializable]
public class FlyGunEnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public bool fall;

	public bool isGround;

	public float groundHeight;

	public float shadowRot;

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
