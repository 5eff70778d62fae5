/*
 * Turns a door into a breakable obstacle that takes a fixed number of hits before it opens.
 * StageAtk is the entry point for damage: while doorNum is above zero it restarts the door's shake
 * animation, plays a hit sound, spawns a short-lived hit flash and debris from the "GamePool"
 * pool, then lowers doorNum by one. Update reads doorNum every frame to pick the door's sprite. At
 * zero it switches the door from blocking colliders to a trigger. Awake caches the components, and
 * Start looks up the player and the pooled prefabs, so both must run before any hit.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class DoorShake : MonoBehaviour
{
    public Transform doorTrans;

    public BoxCollider doorBoundary;

    public BoxCollider doorTrigger;

    private Transform playerTrans;

    private Transform thisTrans;

    private bool firstTrigger = true;

    private tk2dSprite doorSprite;

    private Collider doorCollider;

    /// <summary>
    /// Hits left before the door opens. With the default of 12, the twelfth StageAtk call brings it
    /// to 0.
    /// </summary>
    public int doorNum = 12;

    private Animation doorAnim;

    private Transform hitFlashPrefab;

    private Transform hitFlashInstance;

    private Transform doorPiecePrefab;

    private Transform doorPieceInstance;

    private Transform doorPieceInstance2;

    private Transform doorPieceInstance3;

    /// <summary>
    /// doorTrans must be set before Awake runs. This object also needs a BoxCollider, because the
    /// cached collider is cast to that type.
    /// </summary>
    public virtual void Awake()
    {
        thisTrans = (Transform)GetComponent(typeof(Transform));
        doorAnim = (Animation)doorTrans.gameObject.GetComponent(typeof(Animation));
        doorSprite = (tk2dSprite)doorTrans.gameObject.GetComponent(typeof(tk2dSprite));
        doorCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
    }

    public virtual void Start()
    {
        // Needs an object tagged "Player". Debris is placed at that object's z.
        playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        doorAnim["doorShake"].speed = 4;
        doorPiecePrefab = PoolManager.Pools["GamePool"].prefabs["DoorPiece"];
        hitFlashPrefab = PoolManager.Pools["GamePool"].prefabs["HitFlash"];
    }

    public virtual void Update()
    {
        bool enabledState = true;
        // From a start of 12: after 4 hits (8) the sprite becomes door_R_02, and after 8 hits (4)
        // it becomes door_R_03. For 9 to 11 no branch matches, so the sprite set earlier stays.
        if (doorNum >= 12)
            doorSprite.spriteId = doorSprite.GetSpriteIdByName("door_R_01");
        if (doorNum <= 8 && doorNum > 4)
            doorSprite.spriteId = doorSprite.GetSpriteIdByName("door_R_02");
        if (doorNum <= 4 && doorNum > 0)
            doorSprite.spriteId = doorSprite.GetSpriteIdByName("door_R_03");
        if (doorNum == 0)
        {
            doorSprite.spriteId = doorSprite.GetSpriteIdByName("door_R_04");
            // The checks mean the enabled flags are written only once, not on every frame at zero.
            if (doorCollider.enabled == enabledState)
                doorCollider.enabled = false;
            if (doorBoundary.enabled == enabledState)
                doorBoundary.enabled = false;
            if (!doorTrigger.enabled)
                doorTrigger.enabled = true;
        }
    }

    /// <summary>
    /// The damage value is not read. Every call while doorNum &gt; 0 counts as exactly one hit.
    /// </summary>
    public virtual void StageAtk(float damage)
    {
        if (doorNum > 0)
        {
            // Stopping first restarts the shake from its beginning even when a hit lands
            // mid-shake.
            doorAnim.Stop("doorShake");
            doorAnim.Play("doorShake");
            AudioController.Play("Hit");
            hitFlashInstance = PoolManager.Pools["GamePool"].Spawn(hitFlashPrefab, doorTrans.position + new Vector3(0, UnityEngine.Random.Range(0.3f, 0.4f), -0.5f), Quaternion.Euler(35, 0, UnityEngine.Random.Range(0, 360)));
            hitFlashInstance.localScale = new Vector3(0.52f, 0.52f, 0.52f);
            // The flash returns to the pool after 0.165 seconds.
            PoolManager.Pools["GamePool"].Despawn(hitFlashInstance, 0.165f);
            // The integer Range excludes its maximum, so roll is 1 or 2. Both branches spawn the
            // same two pieces.
            int roll = UnityEngine.Random.Range(1, 3);
            if (roll == 1)
            {
                // Each piece is returned to the pool after 1.2 seconds. The second piece is shrunk
                // to 0.7 in x and y.
                doorPieceInstance = PoolManager.Pools["GamePool"].Spawn(doorPiecePrefab, new Vector3(thisTrans.position.x - 0.2f, thisTrans.position.y + UnityEngine.Random.Range(0, 0.05f), playerTrans.position.z + 0.12f), Quaternion.Euler(35, 0, 0));
                PoolManager.Pools["GamePool"].Despawn(doorPieceInstance, 1.2f);
                doorPieceInstance2 = PoolManager.Pools["GamePool"].Spawn(doorPiecePrefab, new Vector3(thisTrans.position.x - 0.2f, thisTrans.position.y + UnityEngine.Random.Range(0, 0.05f), playerTrans.position.z + 0.12f), Quaternion.Euler(35, 0, 0));
                Vector3 pieceScale = doorPieceInstance2.localScale;
                pieceScale.x = 0.7f;
                doorPieceInstance2.localScale = pieceScale;
                pieceScale = doorPieceInstance2.localScale;
                pieceScale.y = 0.7f;
                doorPieceInstance2.localScale = pieceScale;
                PoolManager.Pools["GamePool"].Despawn(doorPieceInstance2, 1.2f);
            }
            if (roll == 2)
            {
                doorPieceInstance = PoolManager.Pools["GamePool"].Spawn(doorPiecePrefab, new Vector3(thisTrans.position.x - 0.2f, thisTrans.position.y + UnityEngine.Random.Range(0, 0.05f), playerTrans.position.z + 0.12f), Quaternion.Euler(35, 0, 0));
                PoolManager.Pools["GamePool"].Despawn(doorPieceInstance, 1.2f);
                doorPieceInstance2 = PoolManager.Pools["GamePool"].Spawn(doorPiecePrefab, new Vector3(thisTrans.position.x - 0.2f, thisTrans.position.y + UnityEngine.Random.Range(0, 0.05f), playerTrans.position.z + 0.12f), Quaternion.Euler(35, 0, 0));
                Vector3 pieceScale = doorPieceInstance2.localScale;
                pieceScale.x = 0.7f;
                doorPieceInstance2.localScale = pieceScale;
                pieceScale = doorPieceInstance2.localScale;
                pieceScale.y = 0.7f;
                doorPieceInstance2.localScale = pieceScale;
                PoolManager.Pools["GamePool"].Despawn(doorPieceInstance2, 1.2f);
            }
            doorNum--;
        }
    }

    /// <summary>
    /// Plays only the hit sound, without the shake, flash, debris or hit count.
    /// </summary>
    public virtual void SoundFX() => AudioController.Play("Hit");
}
