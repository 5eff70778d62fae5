/*
 * A pooled sea-floor enemy that sends damage to whatever is just ahead of it and dies after five
 * hits. Awake caches its transforms and the camera controller by tag, and Start looks up the flash
 * and coin prefabs by name in the pools. Each frame, Update checks the despawn cutoff, applies
 * drift and probes for contact. Hits arrive through ProcessHp, which restarts the Hurt coroutine.
 * On the last hit, Hurt picks Front or Back, which spawn a coin and despawn the object after a
 * delay. OnSpawned resets hp, flags and animations because pooled instances keep their old field
 * values.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class SeaFloorEnemy01 : MonoBehaviour
{
    private Transform moveStageTrans;
    private Transform thisTrans;
    private Animation thisAnim;
    private CameraCtrl cameraCtrl;
    public Renderer enemyRender;
    public Transform enemyTrans;
    public SmoothMoves.BoneAnimation enemyAnim;
    private Transform flashPrefab;
    private Transform flashInstance;
    private Transform flashPrefabNew;
    private Transform flashInstanceNew;
    /// <summary>
    /// Per-second drift that Update applies only while move is true. It stays zero until the death
    /// branch of Hurt randomizes x.
    /// </summary>
    private Vector3 movement;
    private float moveSpeed = 1f;
    private bool move;
    /// <summary>
    /// Cleared on death so the dying body stops sending damage, and set again by OnSpawned.
    /// </summary>
    private bool canAtk;
    private int hp = 5;
    private Transform coinPrefab;
    private Transform coinInstance;
    private RaycastHit hit;
    public LayerMask hitMask = -1;

    public void Awake()
    {
        thisTrans = (Transform)GetComponent(typeof(Transform));
        thisAnim = (Animation)GetComponent(typeof(Animation));
        moveStageTrans = (Transform)GameObject.FindWithTag("MoveStage").GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
    }

    public void Start()
    {
        flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        coinPrefab = PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
    }

    public void Update()
    {
        // Compares the child's local x, not its world x. At -1.96 or less, the whole object
        // returns to the Enemy pool.
        if (enemyTrans.localPosition.x <= -1.96f)
        {
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
        }

        if (move)
        {
            thisTrans.Translate(movement*Time.deltaTime*moveSpeed);
        }

        // No contact probe while the Hurt clip plays or after death.
        if (!enemyAnim.IsPlaying("Hurt") && canAtk)
        {
            RayCast();
        }
    }

    /// <summary>
    /// Started by name from ProcessHp so a later hit can cancel it mid-wait. Example: from hp 5,
    /// each of the first four hits pauses the path clip for 0.4 s, and the fifth drops hp to 0 and
    /// takes the death branch.
    /// </summary>
    public IEnumerator Hurt()
    {
        enemyAnim.Stop("Hurt");
        AudioController.Play("Stab");
        AudioController.Play("SlimeHurt");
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
            AudioController.Play("EnemyCall");
            canAtk = false;
            movement.x = UnityEngine.Random.Range(-0.5f, 0.5f);
            float i = UnityEngine.Random.value;
            // A value of 0.7 or less sends about 70% of deaths to Front and the rest to Back.
            if (i <= 0.7f)
            {
                StartCoroutine(Front());
            }
            else
            {
                StartCoroutine(Back());
            }

            // Update starts translating the body by the random x from the next frame.
            move = true;
        }
    }

    public void ProcessHp()
    {
        Shake();
        // StopCoroutine with a string only stops coroutines started with that string, so
        // restarting here cancels a pending 0.4 s resume from an earlier hit.
        StopCoroutine("Hurt");
        StartCoroutine("Hurt");
        // Both flashes are parented to the move stage and despawned after their own delays, 0.41 s
        // and 0.16 s.
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab,
            enemyTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f), moveStageTrans);
        PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41f);
        flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,
            enemyTrans.position + new Vector3(0f, 0.035f, 0f), Quaternion.Euler(0f, 0f, 0f), moveStageTrans);
        PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        enemyTrans.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
    }

    public void Dead()
    {
    }

    public IEnumerator Front()
    {
        coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab, enemyTrans.position, Quaternion.Euler(0f, 0f, 0f));
        enemyRender.sortingLayerName = "Front";
        enemyTrans.gameObject.layer = 14;
        // Integer Random.Range excludes the maximum, so i is 1 or 2, an even pick between the two
        // clips.
        int i = UnityEngine.Random.Range(1, 3);
        if (i == 1)
        {
            enemyAnim.Play("Front01");
        }
        else
        {
            enemyAnim.Play("Front02");
        }

        // Freezing the path clip stops the body following its swim route while the death clip
        // plays. The object returns to the pool one second later.
        thisAnim["Enemy01"].speed = 0f;
        yield return new WaitForSeconds(1f);
        PoolManager.Pools["Enemy"].Despawn(thisTrans);
    }

    public IEnumerator Back()
    {
        coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab, enemyTrans.position, Quaternion.Euler(0f, 0f, 0f));
        enemyTrans.gameObject.layer = 14;
        int i = UnityEngine.Random.Range(1, 3);
        if (i == 1)
        {
            enemyAnim.Play("Back01");
        }
        else
        {
            enemyAnim.Play("Back02");
        }

        thisAnim["Enemy01"].speed = 0f;
        yield return new WaitForSeconds(0.8f);
        PoolManager.Pools["Enemy"].Despawn(thisTrans);
    }

    public void EnemyWaveSfx()
    {
        AudioController.Play("EnemyWave");
    }

    public IEnumerator OnSpawned()
    {
        // Restores every field Hurt changes. The collider sits on layer 14 for the first 0.6 s,
        // then moves to layer 9.
        canAtk = true;
        move = false;
        hp = 5;
        enemyTrans.gameObject.layer = 14;
        enemyRender.sortingLayerName = "Default";
        thisAnim.Play("Enemy01");
        thisAnim["Enemy01"].speed = 1f;
        enemyAnim.Play("Swim");
        yield return new WaitForSeconds(0.6f);
        enemyTrans.gameObject.layer = 9;
    }

    public void OnDespawned()
    {
        thisAnim.Stop("Enemy01");
        enemyAnim.Stop();
    }

    public void RayCast()
    {
        Debug.DrawLine(enemyTrans.position, enemyTrans.position + new Vector3(-0.1f, 0f, 0f), Color.red, 0.01f);
        // A sphere of radius 0.05 is swept 0.1 units left, matching the debug line above. Only the
        // first collider hit gets ProcessHp with 10 and ProcessPos with this enemy's position, and
        // receivers without those methods are ignored.
        if (Physics.SphereCast(enemyTrans.position, 0.05f, Vector3.left, out hit, 0.1f, hitMask.value))
        {
            hit.collider.gameObject.SendMessage("ProcessHp", 10, SendMessageOptions.DontRequireReceiver);
            hit.collider.gameObject.SendMessage("ProcessPos", enemyTrans.position, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Shake()
    {
        // About 40% of hits shake the camera (a in [0.3, 0.7)), and b splits those roughly evenly
        // between the two shake variants.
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
