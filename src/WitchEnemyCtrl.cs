using UnityEngine;

// A witch enemy. Only the state that ShareAttr reads is kept: hp, fall and ground state and the
// animated body.
[System.Serializable]
public class WitchEnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public bool fall;

	public bool isGround;

	public Transform thisAnimTrans;
}
