using UnityEngine;

// A flying enemy. Only the state that ShareAttr, EnemyLocator and SpawnShadow read is kept: hp,
// fall and ground state, the animated body and the shadow's ground height and turn.
[System.Serializable]
public class FlyEnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public bool fall;

	public bool isGround;

	public float groundHeight;

	public float shadowRot;

	public Transform thisAnimTrans;
}
