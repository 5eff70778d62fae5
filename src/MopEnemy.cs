/*
 * Turns a disguised idle prop into a real pooled fighter. Start caches the Enemy11 prefab and
 * loops the mop animation. The reveal comes either from CutAnim, which plays a surprised animation
 * and spawns after a delay, or from any of seven hit handlers, which spawn at once and pass the
 * hit on to the new fighter. enemyInstance is the shared state: it stays null until a spawn, and
 * each hit handler returns early once it is set, while CutAnim instead checks that the layer it
 * set is still 9. FlipL and FlipR only record facing, so that a later hit handler can pass it on.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Disguised enemy: it idles with a mop until a cutscene or any hit reveals it. The reveal hides
/// its own sprite and shadow and spawns a pooled Enemy11 fighter at its position. Once a fighter
/// has been spawned, further hit messages that reach this object are ignored.
/// </summary>
[Serializable]
public class MopEnemy : MonoBehaviour
{
    /// <summary>
    /// Plays the mop, surprise and idle clips; it is stopped before each new clip so only one plays
    /// at a time.
    /// </summary>
    public Animation thisAnim;
    /// <summary>
    /// The fighter spawns at this transform's position, not at this object's own transform.
    /// </summary>
    public Transform thisAnimTrans;

    private GameLogic gl;
    private Transform enemyPrefab;
    /// <summary>
    /// Null until the first reveal. The hit handlers test it, and CutAnim's layer check covers the
    /// case of a hit arriving during its wait.
    /// </summary>
    private Transform enemyInstance;
    private AudioController publicAudio;
    public Renderer shadowRender;
    /// <summary>
    /// Set by the FlipL/FlipR messages and never cleared. If both were received, both flips are
    /// forwarded, with FlipR last.
    /// </summary>
    private bool flipL;
    private bool flipR;

    public virtual void Awake()
    {
        // Both tagged objects must exist when Awake runs; otherwise FindWithTag returns null and
        // the GetComponent call on it throws.
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
    }

    public virtual void Start()
    {
        // The prefab comes from the pool named Enemy, so that pool and its Enemy11 entry must be
        // set up before this Start. Every reveal spawns this same prefab.
        enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy11"];
        thisAnim.Play("Mop");
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator CutAnim()
    {
        // Layer 9 also acts as a marker. A hit during the 1.2 s wait switches the layer to 14, and
        // the check after the wait then skips the spawn, so the fighter is not created twice.
        gameObject.layer = 9;
        thisAnim.Stop();
        thisAnim.Play("Marvel");
        // Runs as its own coroutine, so the 0.46 s gap between the two clips does not add to the
        // 1.2 s wait below.
        StartCoroutine(MarvelSfx());
        yield return new WaitForSeconds(1.2f);
        if (gameObject.layer == 9)
        {
            gameObject.layer = 14;
            shadowRender.enabled = false;
            thisAnim.Stop();
            thisAnim.Play("Idle");
            // Spawns with no rotation at the animated child's position; the next line then forces
            // hp to 200, whatever value the pooled instance held before.
            enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
            ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
            yield return new WaitForSeconds(1.5f);
            // Unlike the hit path, no PassiveEnemy message is sent here. The game logic is told
            // 1.5 s after the spawn, about 2.7 s after the cutscene began.
            gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        }
        yield break;
    }

    public virtual IEnumerator MarvelSfx()
    {
        AudioController.Play("CutMarvel1");
        yield return new WaitForSeconds(0.46f);
        AudioController.Play("CutMarvel2");
        yield break;
    }

    public virtual void FlipL()
    {
        // Only records the facing; it takes effect later, when a hit handler spawns the fighter
        // and forwards FlipL to it.
        flipL = true;
    }

    public virtual void FlipR()
    {
        flipR = true;
    }

    public virtual void SoundFX()
    {
        // Both clips start in the same call through the static AudioController.Play, so they play
        // together.
        AudioController.Play("Hit");
        AudioController.Play("HitMetal");
    }

    public virtual IEnumerator ProcessHp(int dmg)
    {
        // enemyInstance is assigned before the first yield, so a second hit arriving in the same
        // frame already sees it set and returns here.
        if (enemyInstance != null)
            yield break;
        // The same reveal as CutAnim's delayed branch, but immediate. Switching the layer also
        // makes a pending CutAnim skip its own spawn.
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        // Sent at once, before the fighter receives anything; Wave01EnemyTrue follows 1.5 s later.
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        // Moves the messages to the fighter to a later frame than the one it was spawned in.
        yield return new WaitForSeconds(0.001f);
        // The fighter gets grounding and hurt state first, then the recorded facing, then the
        // damage. For example, a 30-damage hit reaches a 200 hp fighter as ProcessHp(30).
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    public virtual IEnumerator ProcessHpFall(int dmg)
    {
        // The same reveal as ProcessHp. Only the forwarded message differs: ProcessHpFall,
        // carrying the same damage.
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHpFall", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    public virtual IEnumerator ProcessHpAir(int dmg)
    {
        // The same reveal again, but the fighter receives ProcessHpAir with the unchanged damage.
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHpAir", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    public virtual IEnumerator ProcessHpAdd(int dmg)
    {
        // Unlike the Fall and Air handlers, this one forwards a plain ProcessHp instead of a
        // message with its own name.
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    /// <summary>
    /// Freeze hits also reach the fighter as plain ProcessHp.
    /// </summary>
    public virtual IEnumerator ProcessHpFreeze(int dmg)
    {
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    /// <summary>
    /// An Electric hit reveals the fighter the same way and reaches it as ProcessHp with the same
    /// dmg.
    /// </summary>
    public virtual IEnumerator Electric(int dmg)
    {
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    /// <summary>
    /// IceHurt also forwards plain ProcessHp, so four of the seven handlers end in the same fighter
    /// message.
    /// </summary>
    public virtual IEnumerator IceHurt(int dmg)
    {
        if (enemyInstance != null)
            yield break;
        gameObject.layer = 14;
        shadowRender.enabled = false;
        thisAnim.Stop();
        thisAnim.Play("Idle");
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisAnimTrans.position, Quaternion.identity);
        ((EnemyCtrl)enemyInstance.GetComponent(typeof(EnemyCtrl))).hp = 200;
        gl.SendMessage("PassiveEnemy", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.001f);
        enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
        if (flipL)
            enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
        if (flipR)
            enemyInstance.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
        enemyInstance.SendMessage("ProcessHp", dmg, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        gl.SendMessage("Wave01EnemyTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    public virtual void Main()
    {
    }
}
