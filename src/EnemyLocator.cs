/*
 * Shows an edge marker for an enemy that has left the screen. Update projects the enemy's position
 * through the game camera into the UI camera's space. LateUpdate checks each enemy controller
 * found on the object: while its hp is above 0, LocatorCtrl spawns a marker from the PublicPool
 * when the enemy leaves the screen horizontally and despawns it when the enemy returns. Once hp
 * falls to 0 or below, the marker goes back to the pool. isIn and isOut make spawning and
 * despawning happen only when the enemy changes side, not on every frame.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class EnemyLocator : MonoBehaviour
{
    private Transform thisTrans;
    private Transform targetTrans;
    private EnemyCtrl enemyCtrl;
    private MagicEnemyCtrl01 magicEnemyCtrl;
    private ShooterEnemyCtrl shooterEnemyCtrl;
    private BigEnemyCtrl bigEnemyCtrl;
    private WildEnemyCtrl wildEnemyCtrl;
    private FlyEnemyCtrl flyEnemyCtrl;
    private SpiderEnemyCtrl spiderEnemyCtrl;
    private Camera gameCamera;
    private Camera uiCamera;
    private Vector3 screenPos;
    private Vector3 uiPos;
    private int screenX;
    private bool isIn;
    private bool isOut;
    private Transform locatorPrefabR;
    private Transform locatorPrefabL;
    private Transform locatorInstance;
    private GameLogic gl;
    private string screenRatio;

    public virtual void Awake()
    {
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic");
        // Screen width is read once here, so the off-screen test does not see later resolution
        // changes.
        screenX = Screen.width;
        gameCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
        uiCamera = (Camera)GameObject.FindWithTag("UICamera").GetComponent(typeof(Camera));
        // Any of these may be null; LateUpdate only looks at the ones present on this object.
        enemyCtrl = (EnemyCtrl)gameObject.GetComponent(typeof(EnemyCtrl));
        magicEnemyCtrl = (MagicEnemyCtrl01)gameObject.GetComponent(typeof(MagicEnemyCtrl01));
        shooterEnemyCtrl = (ShooterEnemyCtrl)gameObject.GetComponent(typeof(ShooterEnemyCtrl));
        bigEnemyCtrl = (BigEnemyCtrl)gameObject.GetComponent(typeof(BigEnemyCtrl));
        wildEnemyCtrl = (WildEnemyCtrl)gameObject.GetComponent(typeof(WildEnemyCtrl));
        flyEnemyCtrl = (FlyEnemyCtrl)gameObject.GetComponent(typeof(FlyEnemyCtrl));
        spiderEnemyCtrl = (SpiderEnemyCtrl)gameObject.GetComponent(typeof(SpiderEnemyCtrl));
    }

    public virtual void Start()
    {
        screenRatio = gl.screenRatio;
        locatorPrefabR = (Transform)PoolManager.Pools["PublicPool"].prefabs["EnemyLocatorR"];
        locatorPrefabL = (Transform)PoolManager.Pools["PublicPool"].prefabs["EnemyLocatorL"];
        thisTrans = (Transform)GetComponent(typeof(Transform));
        targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
    }

    public virtual void Update()
    {
        // The marker's height uses uiPos from the previous frame, because the new value is
        // computed just below.
        if (locatorInstance != null)
        {
            float num = uiPos.y;
            Vector3 position = locatorInstance.position;
            position.y = num;
            locatorInstance.position = position;
        }
        // The 0.1 upward offset projects a point slightly above the enemy's origin.
        screenPos = gameCamera.WorldToScreenPoint(thisTrans.position + new Vector3(0,0.1f,0));
        uiPos = uiCamera.ScreenToWorldPoint(screenPos);
    }

    public virtual void LateUpdate()
    {
        if (enemyCtrl != null)
            if (enemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (magicEnemyCtrl != null)
            if (magicEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (shooterEnemyCtrl != null)
            if (shooterEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (bigEnemyCtrl != null)
            if (bigEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (wildEnemyCtrl != null)
            if (wildEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (flyEnemyCtrl != null)
            if (flyEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
        if (spiderEnemyCtrl != null)
            if (spiderEnemyCtrl.hp > 0)
                LocatorCtrl();
            else
                DespawnLocator();
    }

    public virtual void LocatorCtrl()
    {
        // Off screen means x is past the width or below 0; the negated test also treats a NaN x as
        // off screen.
        if (screenPos.x > screenX || !(screenPos.x >= 0))
        {
            if (!isOut)
            {
                if (locatorInstance == null)
                {
                    // Each aspect ratio has its own edge x. The marker goes on the left when the
                    // enemy is left of the player, and on the right otherwise; the spawn y of 10
                    // is replaced by uiPos on the next Update.
                    if (screenRatio == "3/2")
                        if (!(thisTrans.position.x >= targetTrans.position.x))
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabL,new Vector3(-1.318566f,10,0.015f),Quaternion.identity);
                        else
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabR,new Vector3(1.311053f,10,0.015f),Quaternion.identity);
                    if (screenRatio == "16/9")
                        if (!(thisTrans.position.x >= targetTrans.position.x))
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabL,new Vector3(-1.596085f,10,0.015f),Quaternion.identity);
                        else
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabR,new Vector3(1.592086f,10,0.015f),Quaternion.identity);
                    if (screenRatio == "4/3")
                    {
                        if (!(thisTrans.position.x >= targetTrans.position.x))
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabL,new Vector3(-1.218f,10,0.015f),Quaternion.identity);
                        else
                            locatorInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(locatorPrefabR,new Vector3(1.218f,10,0.015f),Quaternion.identity);
                        // Only the 4/3 marker is scaled down, to about 0.706.
                        locatorInstance.localScale = new Vector3(0.7058579f,0.7058579f,0.7058579f);
                    }
                }
                // isOut is set even when no ratio matched and nothing spawned, so no spawn is
                // tried again until the enemy has come back on screen.
                isOut = true;
            }
            if (isIn)
                isIn = false;
        }
        else
        {
            // Coming back on screen returns the marker to the pool once.
            if (!isIn)
            {
                if (locatorInstance != null)
                {
                    PoolManager.Pools["PublicPool"].Despawn(locatorInstance);
                    locatorInstance = null;
                }
                isIn = true;
            }
            if (isOut)
                isOut = false;
        }
    }

    public virtual void DespawnLocator()
    {
        if (locatorInstance != null)
        {
            PoolManager.Pools["PublicPool"].Despawn(locatorInstance);
            locatorInstance = null;
            // The flags are cleared only when a marker existed, so the next LocatorCtrl call
            // treats the enemy as newly in or out.
            isIn = false;
            isOut = false;
        }
    }
}
