/*
 * A pooled sea-floor enemy that drifts left, sends damage to what it overlaps and dies on its
 * first hit. Awake and Start cache transforms, the camera controller and the pooled flash and coin
 * prefabs. Update moves it, despawns it once it falls far enough behind the move stage, and checks
 * overlaps while hp is above zero. ProcessHp restarts the Hurt coroutine, whose death branch picks
 * Front or Back to play a death clip, optionally drop a coin and despawn. Outside calls can change
 * its wave clip, speed and coin drop until OnSpawned resets them.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class SeaFloorEnemy03 : MonoBehaviour
{
    public Transform colliderTrans;
    public Renderer enemyRender;
    public GameObject enemyObj;
    public SmoothMoves.BoneAnimation enemyAnim;
    private CameraCtrl cameraCtrl;
    private Transform moveStageTrans;
    private Transform thisTrans;
    private Animation thisAnim;
    private float moveSpeed = 1f;
    private int hp = 1;
    private Vector3 movement;
    private Transform flashPrefab;
    private Transform flashInstance;
    private Transform flashPrefabNew;
    private Transform flashInstanceNew;
    private Transform coinPrefab;
    private Transform coinInstance;
    /// <summary>
    /// Set by Coin and cleared by OnSpawned. Front and Back drop a coin only when it is true.
    /// </summary>
    private bool canCoin;
    public LayerMask hitMask = -1;

    public void Awake()
    {
        moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        thisTrans = (Transform)GetComponent(typeof(Transform));
        thisAnim = (Animation)GetComponent(typeof(Animation));
    }

    public void Start()
    {
        flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        coinPrefab = PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
    }

    public void Update()
    {
        // Moves every frame, alive or dying. movement.x is -0.2 after spawn, -0.3 after SpeedUp
        // and a random value in [-0.5, 0.5] after death.
        thisTrans.Translate(movement*Time.deltaTime*moveSpeed);
        if (moveStageTrans.position.x - thisTrans.position.x >= 0.94f)
        {
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
        }

        // hp reaches 0 on the killing hit, which stops contact checks for the rest of the death
        // clip.
        if (hp > 0)
        {
            RayCast();
        }
    }

    public IEnumerator Hurt()
    {
        enemyAnim.Stop("Hurt");
        AudioController.Play("Stab");
        AudioController.Play("SlimeHurt");
        // With hp reset to 1 on spawn, the first hit brings it to 0 and takes the else branch.
        --hp;
        if (hp > 0)
        {
            thisAnim["Enemy01"].speed = 0f;
            enemyAnim.Play("Hurt");
            yield return new WaitForSeconds(0.4f);
            thisAnim["Enemy01"].speed = 1f;
            enemyAnim.Play("Swim");
        }
        else
        {
            float i = UnityEngine.Random.value;
            // Only about 40% of deaths (value 0.6 or more) play the call sound.
            if (i >= 0.6f)
            {
                AudioController.Play("EnemyCall");
            }

            movement.x = UnityEngine.Random.Range(-0.5f, 0.5f);
            float j = UnityEngine.Random.value;
            // About 70% of deaths go to Front and the rest to Back.
            if (j <= 0.7f)
            {
                StartCoroutine(Front());
            }
            else
            {
                StartCoroutine(Back());
            }
        }
    }

    public void ProcessHp()
    {
        Shake();
        // Hurt must be started by name so this string-based StopCoroutine can cancel it.
        StopCoroutine("Hurt");
        StartCoroutine("Hurt");
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,
            colliderTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f));
        PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41f);
        flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,
            colliderTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f));
        PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        enemyObj.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
    }

    public IEnumerator Front()
    {
        if (canCoin)
        {
            coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab, colliderTrans.position, Quaternion.Euler(0f, 0f, 0f));
        }

        // Front also moves the body to the Front sorting layer and waits 1 s. Back keeps the
        // sorting layer and waits 0.8 s.
        enemyRender.sortingLayerName = "Front";
        colliderTrans.gameObject.layer = 14;
        int i = UnityEngine.Random.Range(1, 3);
        if (i == 1)
        {
            enemyAnim.Play("Front01");
        }
        else
        {
            enemyAnim.Play("Front02");
        }

        yield return new WaitForSeconds(1f);
        PoolManager.Pools["Enemy"].Despawn(thisTrans);
    }

    public IEnumerator Back()
    {
        if (canCoin)
        {
            coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab, colliderTrans.position, Quaternion.Euler(0f, 0f, 0f));
        }

        colliderTrans.gameObject.layer = 14;
        int i = UnityEngine.Random.Range(1, 3);
        if (i == 1)
        {
            enemyAnim.Play("Back01");
        }
        else
        {
            enemyAnim.Play("Back02");
        }

        yield return new WaitForSeconds(0.8f);
        PoolManager.Pools["Enemy"].Despawn(thisTrans);
    }

    public void Shake()
    {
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

    public void RayCast()
    {
        // Radius 0.1 around the collider child, not the root. Each overlapping collider gets
        // ProcessHp with 10 and ProcessPos with the root position.
        Collider[] hits = Physics.OverlapSphere(colliderTrans.position, 0.1f, hitMask.value);
        for (int i = 0; i < hits.Length; ++i)
        {
            hits[i].SendMessage("ProcessHp", 10, SendMessageOptions.DontRequireReceiver);
            hits[i].SendMessage("ProcessPos", thisTrans.position, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Clears canCoin and restores hp and leftward drift for a reused instance. The collider is on
    /// layer 14 for 0.6 s, then on layer 9.
    /// </summary>
    public IEnumerator OnSpawned()
    {
        canCoin = false;
        hp = 1;
        movement.x = -0.2f;
        colliderTrans.gameObject.layer = 14;
        enemyRender.sortingLayerName = "Default";
        enemyAnim.Play("Swim");
        yield return new WaitForSeconds(0.6f);
        colliderTrans.gameObject.layer = 9;
    }

    public void OnDespawned()
    {
        thisAnim.Stop();
        enemyAnim.Stop();
    }

    public void PlayWave01()
    {
        thisAnim.Play("EnemyWave01");
    }

    public void PlayWave02()
    {
        thisAnim.Play("EnemyWave02");
    }

    /// <summary>
    /// Raises leftward drift from 0.2 to 0.3 units per second until the next death or spawn.
    /// </summary>
    public void SpeedUp()
    {
        movement.x = -0.3f;
    }

    public void Coin()
    {
        canCoin = true;
    }

    public void Main()
    {
    }
}
