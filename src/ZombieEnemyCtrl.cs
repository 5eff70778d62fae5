using UnityEngine;

// A zombie enemy. Only the state that ShareAttr reads is kept: hp and the animated body
// (SpawnShadow only checks that it is there).
[System.Serializable]
public class ZombieEnemyCtrl : MonoBehaviour
{
	public int hp;

	public int maxHp;

	public Transform thisAnimTrans;
}
