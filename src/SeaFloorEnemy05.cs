/*
 * A pooled hazard with no movement of its own. Each frame it sends ProcessHp and ProcessPos to
 * anything within 0.07 units, and it returns to the Enemy pool once the move stage is 0.94 units
 * or more ahead in x.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class SeaFloorEnemy05 : MonoBehaviour
{
    private Transform moveStageTrans;
    private Transform thisTrans;
    public SmoothMoves.BoneAnimation enemyAnim;
    public LayerMask hitMask = -1;

    public void Awake()
    {
        moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
        thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    public void Start()
    {
    }

    public void Update()
    {
        RayCast();
        if (moveStageTrans.position.x - thisTrans.position.x >= 0.94f)
        {
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
        }
    }

    public void RayCast()
    {
        Collider[] hits = Physics.OverlapSphere(thisTrans.position, 0.07f, hitMask.value);
        for (int i = 0; i < hits.Length; ++i)
        {
            hits[i].SendMessage("ProcessHp", 10, SendMessageOptions.DontRequireReceiver);
            hits[i].SendMessage("ProcessPos", thisTrans.position, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnSpawned()
    {
        // Starting Swim at a random point keeps pooled copies from animating in step.
        enemyAnim["Swim"].normalizedTime = UnityEngine.Random.value;
        enemyAnim.Play("Swim");
    }

    public void Main()
    {
    }
}
