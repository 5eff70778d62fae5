/*
 * A pooled spinning enemy that sends damage to anything overlapping it and bursts into eight
 * spikes after five hits. Awake caches transforms and the camera controller, and Start fetches the
 * flash, smoke, coin and eight spike prefabs from the pools. Each frame, Update spins the visual
 * child, despawns the object once it falls far enough behind the move stage, and checks for
 * overlaps. ProcessHp handles each hit directly without a coroutine. On death it spawns spikes,
 * smoke and a coin around the despawn. OnSpawned resets hp, scale, tilt and spin direction for
 * reuse.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class SeaFloorEnemy02 : MonoBehaviour
{
    private Transform moveStageTrans;
    private Transform thisTrans;
    private Animation thisAnim;
    /// <summary>
    /// Spin rate in degrees per second around world Z. OnSpawned sets it to +15 or -15 at random.
    /// </summary>
    private float speed = 15f;
    private int hp = 5;
    private CameraCtrl cameraCtrl;
    public GameObject colliderObj;
    public Transform thisAnimTrans;
    public Transform stab01Pos;
    public Transform stab02Pos;
    public Transform stab03Pos;
    public Transform stab04Pos;
    public Transform stab05Pos;
    public Transform stab06Pos;
    public Transform stab07Pos;
    public Transform stab08Pos;
    private Transform coinPrefab;
    private Transform coinInstance;
    private Transform flashPrefab;
    private Transform flashInstance;
    private Transform flashPrefabNew;
    private Transform flashInstanceNew;
    private Transform deadSmokePrefab;
    private Transform deadSmokeInstance;
    private Transform stab01Prefab;
    private Transform stab02Prefab;
    private Transform stab03Prefab;
    private Transform stab04Prefab;
    private Transform stab05Prefab;
    private Transform stab06Prefab;
    private Transform stab07Prefab;
    private Transform stab08Prefab;
    public LayerMask hitMask = -1;

    public void Awake()
    {
        moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
        thisTrans = (Transform)GetComponent(typeof(Transform));
        thisAnim = (Animation)GetComponent(typeof(Animation));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
    }

    public void Start()
    {
        flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        coinPrefab = PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
        deadSmokePrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloorDeadSmoke"];
        stab01Prefab = PoolManager.Pools["GamePool"].prefabs["Stab01"];
        stab02Prefab = PoolManager.Pools["GamePool"].prefabs["Stab02"];
        stab03Prefab = PoolManager.Pools["GamePool"].prefabs["Stab03"];
        stab04Prefab = PoolManager.Pools["GamePool"].prefabs["Stab04"];
        stab05Prefab = PoolManager.Pools["GamePool"].prefabs["Stab05"];
        stab06Prefab = PoolManager.Pools["GamePool"].prefabs["Stab06"];
        stab07Prefab = PoolManager.Pools["GamePool"].prefabs["Stab07"];
        stab08Prefab = PoolManager.Pools["GamePool"].prefabs["Stab08"];
        // The hurt clip runs at 1.5 times normal speed for every hit.
        thisAnim["Enemy02Hurt"].speed = 1.5f;
    }

    public void Update()
    {
        thisAnimTrans.Rotate(new Vector3(0f, 0f, 1f)*Time.deltaTime*speed, Space.World);
        // Despawns once the move stage is 0.94 units or more to the right of this object in world
        // x.
        if (moveStageTrans.position.x - thisTrans.position.x >= 0.94f)
        {
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
        }

        // Contact checks run every frame, with no hp or hurt-clip condition.
        RayCast();
    }

    public void ProcessHp()
    {
        Shake();
        AudioController.Play("Stab");
        AudioController.Play("SlimeHurt");
        --hp;
        // Stopping first makes Play restart the hurt clip from its beginning when hits come close
        // together.
        thisAnim.Stop("Enemy02Hurt");
        thisAnim.Play("Enemy02Hurt");
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,
            thisTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f));
        PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41f);
        flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,
            thisTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f));
        PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        thisAnimTrans.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
        // hp starts at 5, so the fifth hit (5 to 0) triggers the death sequence.
        if (hp <= 0)
        {
            // Death order: eight spikes, two sounds, smoke removed after 0.8 s, return to the
            // Enemy pool, then a coin at this position.
            SpawnStab();
            AudioController.Play("EnemyCall");
            AudioController.Play("Exp");
            deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab,
                thisTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f));
            PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 0.8f);
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
            coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab, thisTrans.position, Quaternion.Euler(0f, 0f, 0f));
        }
    }

    public IEnumerator OnSpawned()
    {
        colliderObj.layer = 14;
        // Restores the visual child's scale and gives it a 35-degree X tilt with a random start
        // angle of 0 to 359 around Z.
        thisAnimTrans.localScale = new Vector3(0.001034586f, 0.001034586f, 0.001034586f);
        hp = 5;
        thisAnimTrans.rotation = Quaternion.Euler(35f, 0f, UnityEngine.Random.Range(0, 360));
        // i is 1 or 2, so both spin directions are equally likely.
        int i = UnityEngine.Random.Range(1, 3);
        if (i == 1)
        {
            speed = 15f;
        }
        else
        {
            speed = -15f;
        }

        // The collider stays on layer 14 for one second after spawn, then moves to layer 9.
        yield return new WaitForSeconds(1f);
        colliderObj.layer = 9;
    }

    /// <summary>
    /// Eight spikes at 45-degree steps around Z (0, 45, ..., 315). Each has the body's 35-degree X
    /// tilt and is placed at its matching stab position.
    /// </summary>
    public void SpawnStab()
    {
        Transform stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab01Prefab, stab01Pos.position, Quaternion.Euler(35f, 0f, 0f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab02Prefab, stab02Pos.position, Quaternion.Euler(35f, 0f, 45f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab03Prefab, stab03Pos.position, Quaternion.Euler(35f, 0f, 90f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab04Prefab, stab04Pos.position, Quaternion.Euler(35f, 0f, 135f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab05Prefab, stab05Pos.position, Quaternion.Euler(35f, 0f, 180f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab06Prefab, stab06Pos.position, Quaternion.Euler(35f, 0f, 225f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab07Prefab, stab07Pos.position, Quaternion.Euler(35f, 0f, 270f));
        stab01Instance = PoolManager.Pools["GamePool"].Spawn(stab08Prefab, stab08Pos.position, Quaternion.Euler(35f, 0f, 315f));
    }

    public void RayCast()
    {
        // A sphere of radius 0.1 centred 0.05 units forward in z. Every overlapping collider in
        // hitMask gets ProcessHp with 10 and ProcessPos with this position.
        Collider[] hits = Physics.OverlapSphere(thisTrans.position + new Vector3(0f, 0f, 0.05f), 0.1f, hitMask.value);
        for (int i = 0; i < hits.Length; ++i)
        {
            hits[i].SendMessage("ProcessHp", 10, SendMessageOptions.DontRequireReceiver);
            hits[i].SendMessage("ProcessPos", thisTrans.position, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Shake()
    {
        // About 40% of hits shake the camera, with each variant taking roughly half of those.
        float a = UnityEngine.Random.value;
        if (a >= 0.3f && a < 0.7f)
        {
            float b = UnityEngine.Random.value;
            if (b > 0f && b < 0.5f)
            {
                cameraCtrl.Shake02();
            }
            else
            {
                cameraCtrl.Shake02_2();
            }
        }
    }

    public void Main()
    {
    }
}
