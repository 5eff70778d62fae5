/*
 * Drives a pooled enemy that runs back and forth along x between four scene boundary markers,
 * strikes whatever it passes, and on death hands off to a separately spawned enemy. The sign of
 * the animation transform's x scale is the one facing flag: MoveL and MoveR set it, LateUpdate
 * derives movement from it, and Update, RushCast and Trun all branch on it. While hp is positive,
 * Update starts RushCast every 0.15 s as long as canAtk holds; a landed hit clears canAtk, and
 * only Trun sets it again. Every damage entry point goes through DamageText and subtracts from hp,
 * and reaching zero starts Dead. OnSpawned caches references and restores hp and the hidden bones
 * each time the pool reuses the object.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SnowRideEnemyCtrl : MonoBehaviour
{
    private Transform thisTrans;

    private BoneAnimation thisAnim;

    private Transform thisAnimTrans;

    private Transform boundaryLeft;

    private Transform boundaryRight;

    private Transform boundaryUp;

    private Transform boundaryDown;

    /// <summary>
    /// Prefab spawned by Dead at this enemy's position; OnSpawned looks it up as "Enemy08" in the
    /// "Enemy" pool.
    /// </summary>
    private Transform enemyPrefab;

    private Transform enemyInstance;

    /// <summary>
    /// Only x is ever written (±1), so the translation in Update runs purely along local x.
    /// </summary>
    private Vector3 movement;

    /// <summary>
    /// Gate for RushCast: it is cleared after any hit on layer 10 or 24, and set again by Trun and
    /// OnSpawned, so at most one strike lands per pass across the field.
    /// </summary>
    private bool canAtk;

    /// <summary>
    /// Accumulates deltaTime between casts and resets to 0 each time a cast starts.
    /// </summary>
    private float atkTime;

    /// <summary>
    /// Last damage taken; Dead forwards it to the spawned enemy through ProcessHpFall.
    /// </summary>
    private int damage;

    public LayerMask hitMask;

    public float moveSpeed;

    /// <summary>
    /// Starting hp; OnSpawned copies it into hp on each spawn.
    /// </summary>
    public int hpSet;

    public int hp;

    /// <summary>
    /// Results of the latest sphere cast; RushCast loops over this field even after yielding a
    /// frame.
    /// </summary>
    private RaycastHit[] hits;

    private RaycastHit hit;

    /// <summary>
    /// Centre of the outgoing damage roll; RushCast passes Random.Range(atk + 1, atk - 1), i.e.
    /// bounds 8 and 6 with the value set here.
    /// </summary>
    private int atk;

    /// <summary>
    /// Direction of the last FlipL/FlipR message received; Dead relays it to the spawned enemy, and
    /// OnSpawned does not reset it.
    /// </summary>
    private bool flipL;

    private bool flipR;

    private Transform damagePrefab;

    private Transform damageInstance;

    private Transform flashPrefab;

    private Transform flashInstance;

    private Transform flashPrefabNew;

    private Transform flashInstanceNew;

    private tk2dTextMesh textMesh;

    public SnowRideEnemyCtrl()
    {
        atk = 7;
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // Start also runs the spawn setup, so the references are cached on first placement.
        OnSpawned();
    }

    public virtual void Update()
    {
        // movement comes from LateUpdate, so this frame uses the direction chosen at the end of
        // the previous frame. It keeps running after death, which carries the empty ride off the
        // field.
        thisTrans.Translate(movement * moveSpeed * UnityEngine.Time.deltaTime);
        if (hp > 0) {
            if (canAtk) {
                atkTime += UnityEngine.Time.deltaTime;
                // With the 0.15 s threshold, a new RushCast starts roughly every 0.15 s until a
                // hit clears canAtk.
                if (!(atkTime < 0.15f)) {
                    atkTime = 0;
                    StartCoroutine(RushCast());
                }
            }

            // Positive scale means facing left (movement.x = -1), so only the left edge can
            // trigger a turn here.
            if (!(thisAnimTrans.localScale.x <= 0)) {
                if (!(thisTrans.position.x > (boundaryLeft.position.x - 0.6f)))
                    Trun();
                // Layer 9 only inside a band slightly offset from the boundaries, layer 14 outside
                // it. With boundaries at -2 and 2 the band is (-2.104, 1.929327).
                if (
                    !(thisTrans.position.x <= (boundaryLeft.position.x - 0.104f)) &&
                    !(thisTrans.position.x >= (boundaryRight.position.x - 0.070673f))
                ) {
                    if (gameObject.layer != 9)
                        gameObject.layer = 9;
                } else if (gameObject.layer != 14)
                    gameObject.layer = 14;
            } else {
                // Facing right: the turn happens once x reaches boundaryRight + 0.6, and the band
                // moves to (left + 0.06, right + 0.1).
                if (!(thisTrans.position.x < (boundaryRight.position.x + 0.6f)))
                    Trun();
                if (
                    !(thisTrans.position.x <= (boundaryLeft.position.x + 0.06f)) &&
                    !(thisTrans.position.x >= (boundaryRight.position.x + 0.1f))
                ) {
                    if (gameObject.layer != 9)
                        gameObject.layer = 9;
                } else if (gameObject.layer != 14)
                    gameObject.layer = 14;
            }
        } else {
            // After death the object waits until it is at least 0.3 outside either boundary before
            // returning itself to the "Enemy" pool.
            if (!(thisTrans.position.x <= (boundaryLeft.position.x - 0.3f)))
                if (thisTrans.position.x < (boundaryRight.position.x + 0.3f))
                    return;
            PoolManager.Pools["Enemy"].Despawn(thisTrans);
        }
    }

    public virtual void LateUpdate()
    {
        // Reasserts the direction from the scale sign every frame, so movement and facing cannot
        // drift apart even if the scale is changed elsewhere.
        if (!(thisAnimTrans.localScale.x <= 0))
            movement.x = -1;
        else
            movement.x = 1;
    }

    public virtual IEnumerator RushCast()
    {
        int i;
        // Negative scale means facing right, yet the sphere starts 0.15 behind and sweeps 0.3 to
        // the right. The other branch mirrors this, so the 0.09-radius sweep spans the enemy's own
        // position.
        if (!(thisAnimTrans.localScale.x >= 0)) {
            hits = Physics.SphereCastAll(
                thisTrans.position + new Vector3(-0.15f, 0.1f, 0),
                0.09f,
                Vector3.right,
                0.3f,
                hitMask.value
            );
            i = 0;
            while (i < hits.Length) {
                hit = hits[i];
                // Layer 10 targets get the cutter damage, then RideFall one frame later; layer 24
                // targets get a flip, fall damage and StageAtk instead. Any other layer is
                // ignored.
                if (hit.collider.gameObject.layer == 10) {
                    hit.collider.SendMessage(
                        "ProcessHpCutterL",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    // Waits one frame between the damage message and RideFall; the loop then
                    // resumes over the same hits field.
                    yield return (object)null;
                    hit.collider.SendMessage(
                        "RideFall",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    canAtk = false;
                } else if (hit.collider.gameObject.layer == 24) {
                    hit.collider.SendMessage(
                        "FlipL",
                        SendMessageOptions.DontRequireReceiver
                    );
                    hit.collider.SendMessage(
                        "ProcessHpFall",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    hit.collider.SendMessage(
                        "StageAtk",
                        1,
                        SendMessageOptions.DontRequireReceiver
                    );
                    canAtk = false;
                }

                i++;
            }
        } else {
            hits = Physics.SphereCastAll(
                thisTrans.position + new Vector3(0.15f, 0.1f, 0),
                0.09f,
                Vector3.left,
                0.3f,
                hitMask.value
            );
            i = 0;
            while (i < hits.Length) {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10) {
                    hit.collider.SendMessage(
                        "ProcessHpCutterR",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    yield return (object)null;
                    hit.collider.SendMessage(
                        "RideFall",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    canAtk = false;
                } else if (hit.collider.gameObject.layer == 24) {
                    hit.collider.SendMessage(
                        "FlipR",
                        SendMessageOptions.DontRequireReceiver
                    );
                    hit.collider.SendMessage(
                        "ProcessHpFall",
                        UnityEngine.Random.Range(atk + 1, atk - 1),
                        SendMessageOptions.DontRequireReceiver
                    );
                    hit.collider.SendMessage(
                        "StageAtk",
                        1,
                        SendMessageOptions.DontRequireReceiver
                    );
                    canAtk = false;
                }

                i++;
            }
        }
    }

    public virtual void Trun()
    {
        // Called only from Update when the enemy has run 0.6 past the edge it faces. It turns the
        // enemy round and parks it 0.34 outside that same edge, so the next pass re-enters from
        // there. A scale of exactly 0 matches neither branch and only re-arms the attack.
        if (!(thisAnimTrans.localScale.x <= 0)) {
            MoveR();
            Vector3 position = thisTrans.position;
            position.x = boundaryLeft.position.x - 0.34f;
            thisTrans.position = position;
            // New depth is drawn between the up and down markers, widened by 0.01 on each side, so
            // each pass runs on a fresh lane.
            float z = UnityEngine.Random.Range(
                boundaryUp.position.z - 0.01f,
                boundaryDown.position.z + 0.01f
            );
            position = thisTrans.position;
            position.z = z;
            thisTrans.position = position;
        } else if (!(thisAnimTrans.localScale.x >= 0)) {
            MoveL();
            Vector3 position = thisTrans.position;
            position.x = boundaryRight.position.x + 0.34f;
            thisTrans.position = position;
            float z = UnityEngine.Random.Range(
                boundaryUp.position.z - 0.01f,
                boundaryDown.position.z + 0.01f
            );
            position = thisTrans.position;
            position.z = z;
            thisTrans.position = position;
        }

        // Re-arms the attack for the next pass.
        if (!canAtk)
            canAtk = true;
        AudioController.Play("SnowRideRun");
    }

    public virtual void FlipL()
    {
        // Only records the direction; nothing changes until Dead forwards it.
        flipL = true;
        flipR = false;
    }

    public virtual void FlipR()
    {
        flipR = true;
        flipL = false;
    }

    public virtual void SoundFX()
    {
        float roll = UnityEngine.Random.value;
        // Roughly 30% of calls play "HitGround" and 70% play "Hit"; "HitFresh" plays on every
        // call.
        if (!(roll < 0.7f))
            AudioController.Play("HitGround");
        else
            AudioController.Play("Hit");
        AudioController.Play("HitFresh");
    }

    /// <summary>
    /// All damage handlers share this pattern; hp is not clamped, so every call that leaves hp at
    /// or below 0 starts Dead. Example: hpSet 20 and three hits of 7 give 13, 6, then -1, which
    /// starts Dead.
    /// </summary>
    public virtual void ProcessHp(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
        SoundFX();
    }

    public virtual void ProcessHpFall(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
        SoundFX();
    }

    public virtual void ProcessHpAir(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
        SoundFX();
    }

    /// <summary>
    /// Unlike most handlers, this one and Electric play no SoundFX.
    /// </summary>
    public virtual void ProcessHpAdd(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
    }

    public virtual void ProcessHpFreeze(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
        SoundFX();
    }

    public virtual void Electric(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
    }

    public virtual void IceHurt(int dmg)
    {
        damage = dmg;
        this.DamageText(dmg);
        hp -= damage;
        if (hp <= 0)
            StartCoroutine(Dead());
        SoundFX();
    }

    public virtual void DamageText(int damage)
    {

        // Stopping first makes Play restart "Hurt" from its beginning when hits come in quick
        // succession.
        thisAnim.Stop("Hurt");
        thisAnim.Play("Hurt");
        // The text offset is rotated with the animation transform, so it stays above the enemy
        // whichever way the transform is turned.
        damageInstance = PoolManager.Pools["PublicPool"].Spawn(
            damagePrefab,
            thisTrans.position + (thisAnimTrans.rotation * new Vector3(0, 0.2f, -0.01f)),
            thisAnimTrans.rotation
        );
        if (damageInstance != null) {
            gameObject.SendMessage(
                "CoolFlash",
                SendMessageOptions.DontRequireReceiver
            );
            textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
            textMesh.text = damage.ToString();
            textMesh.Commit();
            PoolManager.Pools["PublicPool"].Despawn(
                damageInstance,
                0.7f
            );
            // Cleared so this script keeps no reference to a pooled instance that will be recycled
            // after 0.7 s.
            damageInstance = null;
        }

        // Two flash effects are spawned 0.1 above the enemy and returned to the pool after about
        // 0.42 s and 0.16 s.
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(
            flashPrefab,
            thisTrans.position + new Vector3(0, 0.1f, 0),
            Quaternion.Euler(0, 0, 0)
        );
        flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(
            flashPrefabNew,
            thisTrans.position + new Vector3(0, 0.1f, 0),
            Quaternion.Euler(0, 0, 0)
        );
        if (flashInstance != null)
            PoolManager.Pools["PublicPool"].Despawn(
                flashInstance,
                0.4166667f
            );
        if (flashInstanceNew != null)
            PoolManager.Pools["PublicPool"].Despawn(
                flashInstanceNew,
                0.16f
            );
        flashInstance = null;
        flashInstanceNew = null;
    }

    /// <summary>
    /// Hides the rider bones, spawns a replacement enemy with hp 140, and forwards the recorded
    /// flip direction and last damage to it. This object stays alive with hp ≤ 0 until Update
    /// despawns it off-field.
    /// </summary>
    public virtual IEnumerator Dead()
    {
        thisAnim.HideBone("RideBody", true);
        thisAnim.HideBone("RideHead", true);
        thisAnim.HideBone("Arm01", true);
        thisAnim.HideBone("Arm02", true);
        thisAnim.HideBone("Rope01", true);
        thisAnim.HideBone("Rope02", true);
        // Layer 14 is the same layer Update uses outside the active band; Update no longer updates
        // layers once hp is gone.
        gameObject.layer = 14;
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(
            enemyPrefab,
            thisTrans.position,
            Quaternion.identity
        );
        ((MagicEnemyCtrl01)enemyInstance.GetComponent(typeof(MagicEnemyCtrl01))).hp = 140;
        // The messages below reach the new enemy one frame after it is spawned.
        yield return (object)null;
        enemyInstance.SendMessage(
            "IsGround",
            SendMessageOptions.DontRequireReceiver
        );
        enemyInstance.SendMessage(
            "StartHurt",
            SendMessageOptions.DontRequireReceiver
        );
        // If neither flag was ever set, no flip is sent; the flags persist across pool reuse.
        if (flipL)
            enemyInstance.SendMessage(
                "FlipL",
                SendMessageOptions.DontRequireReceiver
            );
        if (flipR)
            enemyInstance.SendMessage(
                "FlipR",
                SendMessageOptions.DontRequireReceiver
            );
        enemyInstance.SendMessage(
            "ProcessHpFall",
            damage,
            SendMessageOptions.DontRequireReceiver
        );
        AudioController.Play("EnemyDead");
    }

    /// <summary>
    /// Runs on each pool spawn and from Start. The null checks make lookups happen only once per
    /// object, while bones, canAtk and hp are reset every time, undoing what Dead changed.
    /// </summary>
    public virtual void OnSpawned()
    {
        if (thisTrans == null)
            thisTrans = (Transform)GetComponent(typeof(Transform));
        if (thisAnim == null)
            thisAnim = (BoneAnimation)transform
                .Find("EnemyAnim")
                .GetComponent(typeof(BoneAnimation));
        if (thisAnimTrans == null)
            thisAnimTrans = (Transform)thisAnim.gameObject.GetComponent(typeof(Transform));
        if (damagePrefab == null)
            damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
        if (flashPrefab == null)
            flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        if (flashPrefabNew == null)
            flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        if (enemyPrefab == null)
            enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy08"];
        if (boundaryLeft == null)
            boundaryLeft = (Transform)
                GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        if (boundaryRight == null)
            boundaryRight = (Transform)
                GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
        if (boundaryUp == null)
            boundaryUp = (Transform)
                GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
        if (boundaryDown == null)
            boundaryDown = (Transform)
                GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
        // Shows the bones Dead hid, so a reused instance looks whole again.
        thisAnim.HideBone("RideBody", false);
        thisAnim.HideBone("RideHead", false);
        thisAnim.HideBone("Arm01", false);
        thisAnim.HideBone("Arm02", false);
        thisAnim.HideBone("Rope01", false);
        thisAnim.HideBone("Rope02", false);
        canAtk = true;
        hp = hpSet;
        AudioController.Play("SnowRideRun");
    }

    /// <summary>
    /// Positive x scale marks facing left for every other method. Only the sign is read, and the
    /// magnitude is rewritten to the same fixed value each time.
    /// </summary>
    public virtual void MoveL()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = 0.0009354975f;
        thisAnimTrans.localScale = scale;
        movement.x = -1;
    }

    public virtual void MoveR()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = -0.0009354975f;
        thisAnimTrans.localScale = scale;
        movement.x = 1;
    }

    public virtual void Main()
    {
    }
}
