/*
 * Drives a rideable dragon. While canCtrl is set, it turns move-pad and keyboard axis input into
 * movement, Run/Idle animation and left-right facing, and LateUpdate then drags the player's
 * transform and facing along with it. CtrlTrue mounts by handing this object to the four UI
 * buttons, and CtrlFalse dismounts by unbinding them. Each attack is a coroutine: it waits on its
 * animation, sphere-casts toward the facing side, and sends flip, damage and experience messages
 * to whatever it hits. Facing is the sign of thisAnimTrans.localScale.x, with positive meaning
 * right, and every directional choice reads that sign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using PathologicalGames;
using SmoothMoves;
[Serializable]
public class PlayerDragonCtrl : MonoBehaviour
{
    /// <summary>
    /// True only between CtrlTrue and CtrlFalse. It gates input, animation switching, movement and
    /// the player-follow in LateUpdate. While it is false, Update plays Default every frame.
    /// </summary>
    public bool canCtrl;
    /// <summary>
    /// This class only writes this flag. CtrlTrue clears it, CtrlFalse sets it, and
    /// CutThruTrue/CutThruFalse toggle it.
    /// </summary>
    public bool cutThru;
    private GameLogic gl;
    private CameraCtrl cameraCtrl;
    public int hp;
    private ExpLogic eL;
    /// <summary>
    /// Base damage for every attack, set through SetPower. Bites and fire send power times a random
    /// factor in [0.6, 1], and dash hits send power times [0.5, 0.7].
    /// </summary>
    private int power;
    /// <summary>
    /// ChangeMoveSpeed overwrites this every controlled frame, so an Inspector value only lasts
    /// until the first Update with canCtrl set.
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// Sphere radius for the bite cast. Fire uses 1.3 times this value, and so does the dash.
    /// </summary>
    public float atkRange;
    /// <summary>
    /// Sweep length for the bite cast. Fire uses 1.7 times this value and the dash uses 0.8 times.
    /// </summary>
    public float atkDist;
    public LayerMask hitMask;
    public int exp;
    public PlayerDragonCtrl()
    {
        // -1 sets every bit of the mask, so by default the attack casts hit all layers.
        hitMask = -1;
        // Axis names passed to Input.GetAxis: index 0 is horizontal and index 1 is vertical.
        hv = new string[] { "Horizontal", "Vertical" };
        // Starts armed so that the foot bone's first downward crossing plays a step sound.
        footStepTrigger = true;
    }
    /// <summary>
    /// Resolves scene references by tag and by child path. A missing tag or a renamed child makes a
    /// lookup return null, and the cast or member access then throws, either here or at first use.
    /// </summary>
    public virtual void Awake()
    {
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent( typeof(AudioController) ); 
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic");
        atkBtn = (AtkButton_tk2d)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/ATK Button").GetComponent( typeof(AtkButton_tk2d) );
        jumpBtn = (JumpButton_tk2d)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Jump Button").GetComponent( typeof(JumpButton_tk2d) );
        dodgeBtn = (DodgeButton_tk2d)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Dodge Button").GetComponent( typeof(DodgeButton_tk2d) );
        skillBtn = (Skill01Button_tk2d)GameObject.FindWithTag("UICamera").transform.Find("Button/ButtonRoot/Skill01 Button").GetComponent( typeof(Skill01Button_tk2d) );
        eL = (ExpLogic)GetComponent( typeof(ExpLogic) );
        characterObj = transform.Find("HeroDragonAnim").gameObject;
        atkMoveCtrl = transform.Find("HeroDragonAnim/Root/AtkMoveCtrl");
        footStepBoneTrans = transform.Find("HeroDragonAnim/Root/RootBone/PosBone");
        thisTransform = (Transform)gameObject.GetComponent( typeof(Transform) );
        thisAnimation = (BoneAnimation)characterObj.GetComponent( typeof(BoneAnimation) );
        thisAnimTrans = (Transform)characterObj.GetComponent( typeof(Transform) );
        boundary = (Boundary)GetComponent( typeof(Boundary) );
        ObjectPoolController.Preload(audioObj);
        biteFlashTrans = transform.Find("HeroDragonAnim/BiteFlashTrans");
        dashEfxTrans = transform.Find("HeroDragonAnim/DashEfxTrans");
    }
    /// <summary>
    /// Runs as a coroutine so it can wait 0.1 s before turning the Boundary off. Everything before
    /// the yield happens in the first frame.
    /// </summary>
    public virtual IEnumerator Start()
    {
        arrowPrefab = PoolManager.Pools["GamePool"].prefabs["RideArrow"];
        shadowPrefab = PoolManager.Pools["PublicPool"].prefabs["Shadow"];
        runSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
        biteFlashPrefab = PoolManager.Pools["GamePool"].prefabs["BiteFlash"];
        dashEfxPrefab = PoolManager.Pools["GamePool"].prefabs["DragonDashEfx"];
        firePrefab = PoolManager.Pools["GamePool"].prefabs["DragonFire"];
        magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
        movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent( typeof(MovePad) );
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent( typeof(PlayerCtrl_Touch) );
        playerTrans = (Transform)playerCtrl.gameObject.GetComponent( typeof(Transform) );
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent( typeof(CameraCtrl) );
        damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
        flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        hurtScreenPrefab = PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];
        // Speeds up the run and dash clips. The dash timings in DashAttack are waits in seconds,
        // so they do not scale with these values.
        thisAnimation["Run"].speed = 1.2f;
        thisAnimation["DashR"].speed = 1.5f;
        thisAnimation["Dash"].speed = 1.2f;
        // Hands the dragon's transform to the player controller before any mounting can happen.
        playerCtrl.GetDragonTrans(thisTransform);
        // The shadow is rotated 90 degrees about x so it lies flat. Update later re-applies the
        // same x/z offsets but never changes its height.
        shadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab, thisTransform.position + new Vector3(-0.004f, (float)0, 0.008f), Quaternion.Euler((float)90, (float)0, (float)0));
        shadowInstance.localScale = new Vector3(1.4f, 1.2f, (float)1);
        // The arrow marker shows while the dragon is unmounted. Its x offset mirrors with facing:
        // -0.027 when facing right and +0.027 when facing left.
        if (arrowInstance == null)
        {
            if (!(thisAnimTrans.localScale.x <= 0))
            {
                arrowInstance = PoolManager.Pools["GamePool"].Spawn(arrowPrefab, thisTransform.position + new Vector3(-0.027f, 0.153f, 0.105f), Quaternion.Euler((float)0, (float)0, (float)0));
            }
            else
            {
                arrowInstance = PoolManager.Pools["GamePool"].Spawn(arrowPrefab, thisTransform.position + new Vector3(0.027f, 0.153f, 0.105f), Quaternion.Euler((float)0, (float)0, (float)0));
            }
        }
        yield return new WaitForSeconds(0.1f);
        // The boundary stays off until CtrlTrue enables it again.
        boundary.enabled = false;
    }
    public virtual void Update()
    {
        // While running, smoke spawns once the accumulated time passes a threshold that is redrawn
        // every frame in 0.19–0.25 s, so puffs come at irregular intervals.
        if (thisAnimation.IsPlaying("Run"))
        {
            runSmokeTime += Time.deltaTime;
            if (runSmokeTime >= UnityEngine.Random.Range(0.19f, 0.25f))
            {
                runSmokeTime = 0;
                StartCoroutine(RunSmoke());
            }
            // Edge detector on the animated foot bone. The step sound plays once when the bone's
            // local y drops to -20 or lower. The trigger re-arms only after the bone rises above
            // -20, so a foot resting low does not repeat the sound.
            if (footStepTrigger)
            {
                if (footStepBoneTrans.localPosition.y <= -20)
                {
                    AudioController.Play("DragonFootstep");
                    footStepTrigger = false;
                }
            }
            else
            {
                if (!(footStepBoneTrans.localPosition.y <= -20))
                {
                    footStepTrigger = true;
                }
            }
        }
        // Dashing reuses the smoke and footstep logic with a shorter 0.1–0.15 s threshold.
        // runSmokeTime is shared with the running branch.
        if (thisAnimation.IsPlaying("Dash") || thisAnimation.IsPlaying("DashBuffer"))
        {
            runSmokeTime += Time.deltaTime;
            if (runSmokeTime >= UnityEngine.Random.Range(0.1f, 0.15f))
            {
                runSmokeTime = 0;
                StartCoroutine(RunSmoke());
            }
            if (footStepTrigger)
            {
                if (footStepBoneTrans.localPosition.y <= -20)
                {
                    AudioController.Play("DragonFootstep");
                    footStepTrigger = false;
                }
            }
            else
            {
                if (!(footStepBoneTrans.localPosition.y <= -20))
                {
                    footStepTrigger = true;
                }
            }
        }
        // DashAttack holds dashAtk true during the lunge, and a cast every 0.1 s of accumulated
        // time lets one dash hit several times. dashAtkTime is not reset when dashAtk goes false,
        // so leftover time carries into the first cast of the next dash.
        if (dashAtk)
        {
            dashAtkTime += Time.deltaTime;
            if (dashAtkTime >= 0.1f)
            {
                dashAtkTime = 0;
                DashCast();
            }
        }
        // biteTime counts up from 0 after each Attack and stops growing once it reaches 0.35. That
        // is past every threshold tested against it (0.2, 0.3 and 0.32).
        if (biteTime < 0.35f)
        {
            biteTime += Time.deltaTime;
        }
        // Runs every frame even while not controlled. Only a pending autoBite flag, cleared by
        // Attack and CtrlFalse, makes it act.
        AutoBite();
        // Public flag for other scripts: true during fire breath and any dash clip, but not during
        // a bite.
        if (thisAnimation.IsPlaying("Spurt") || thisAnimation.IsPlaying("Dash") || thisAnimation.IsPlaying("DashR") || thisAnimation.IsPlaying("DashBuffer"))
        {
            isAttack = true;
        }
        else
        {
            isAttack = false;
        }
        if (canCtrl)
        {
            ChangeMoveSpeed();
            // While Spurt, Ride or a dash clip plays, that clip owns the animation and facing.
            // Run/Idle crossfades and flipping resume only after it ends.
            if (!thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
            {
                ProcessAnimation();
            }
            if (!thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
            {
                FlipCharacter();
            }
            // Keeps the player controller's idle state in step with the dragon's clip.
            if (thisAnimation.IsPlaying("Idle"))
            {
                playerCtrl.isIdle = true;
            }
            else
            {
                playerCtrl.isIdle = false;
            }
        }
        else
        {
            thisAnimation.Play("Default");
        }
        // The shadow follows x/z with fixed offsets of -0.004 and +0.008 and keeps its spawn
        // height.
        Vector3 shadowPos = shadowInstance.position;
        shadowPos.x = thisTransform.position.x - 0.004f;
        shadowInstance.position = shadowPos;
        shadowPos = shadowInstance.position;
        shadowPos.z = thisTransform.position.z + 0.008f;
        shadowInstance.position = shadowPos;
    }
    /// <summary>
    /// Movement runs here, after Update has picked the animation. The player's x/z and facing are
    /// copied from the dragon in the same step, so the rider sits on it in the rendered frame. The
    /// player's y is left as it was.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (canCtrl)
        {
            ProcessMovement();
            Vector3 playerPos = playerTrans.position;
            playerPos.x = thisTransform.position.x;
            playerTrans.position = playerPos;
            playerPos = playerTrans.position;
            playerPos.z = thisTransform.position.z;
            playerTrans.position = playerPos;
            Vector3 playerScale = playerCtrl.thisAnimTrans.localScale;
            playerScale.x = thisAnimTrans.localScale.x;
            playerCtrl.thisAnimTrans.localScale = playerScale;
        }
    }
    /// <summary>
    /// Mounts: binds this dragon to the four buttons, removes the arrow marker, moves to layer 10
    /// and turns the boundary on. Ride is played right after Idle, so Ride is what shows. While
    /// Ride plays, Update and ProcessMovement ignore input.
    /// </summary>
    public virtual void CtrlTrue()
    {
        atkBtn.PlayerDragon(this);
        jumpBtn.PlayerDragon(this);
        dodgeBtn.PlayerDragon(this);
        skillBtn.PlayerDragon(this);
        cutThru = false;
        if (arrowInstance != null)
        {
            PoolManager.Pools["GamePool"].Despawn(arrowInstance);
            arrowInstance = null;
        }
        canCtrl = true;
        thisAnimation.Play("Idle");
        thisAnimation.Play("Ride");
        gameObject.layer = 10;
        boundary.enabled = true;
        AudioController.Play("DragonCall1");
    }
    /// <summary>
    /// Dismounts and undoes CtrlTrue. StopCoroutine with a string only stops coroutines started by
    /// that same name, which is how Attack, Fire, FireAttack and DashAttack are started. RunSmoke
    /// and the sfx coroutines keep running. dashAtk is cleared here because DashAttack is stopped
    /// before it can clear the flag itself.
    /// </summary>
    public virtual void CtrlFalse()
    {
        gameObject.layer = 31;
        atkBtn.PlayerDragonNull();
        jumpBtn.PlayerDragonNull();
        dodgeBtn.PlayerDragonNull();
        skillBtn.PlayerDragonNull();
        cutThru = true;
        autoBite = false;
        StopCoroutine("Attack");
        thisAnimation.Stop("Run");
        thisAnimation.Stop("Bite");
        thisAnimation.Stop("Ride");
        thisAnimation.Stop("Hurt");
        thisAnimation.Stop("Spurt");
        StopCoroutine("Fire");
        StopCoroutine("FireAttack");
        StopCoroutine("DashAttack");
        thisAnimation.Stop("Dash");
        dashAtk = false;
        canCtrl = false;
        thisAnimation.Play("Ride02");
        gameObject.layer = 31;
        boundary.enabled = false;
        AudioController.Play("DragonCall2");
        // Puts the arrow marker back at the same facing-mirrored offsets that Start uses.
        if (arrowInstance == null)
        {
            if (!(thisAnimTrans.localScale.x <= 0))
            {
                arrowInstance = PoolManager.Pools["GamePool"].Spawn(arrowPrefab, thisTransform.position + new Vector3(-0.027f, 0.153f, 0.105f), Quaternion.Euler((float)0, (float)0, (float)0));
            }
            else
            {
                arrowInstance = PoolManager.Pools["GamePool"].Spawn(arrowPrefab, thisTransform.position + new Vector3(0.027f, 0.153f, 0.105f), Quaternion.Euler((float)0, (float)0, (float)0));
            }
        }
    }
    /// <summary>
    /// Builds a per-frame displacement from pad, keyboard, door walking and auto-move, normalizes
    /// it, then scales it by moveSpeed and deltaTime. Example at 60 fps with the pad fully right
    /// and no keyboard: (1,0,0) stays (1,0,0), and times 0.484 and 1/60 gives about 0.0081 units
    /// per frame along x.
    /// </summary>
    public virtual void ProcessMovement()
    {
        if (!thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
        {
            padMove.x = movePad.padTouchPosition.x;
            // For either nonzero facing, pad y is copied into z. The facing tests do not change
            // the value copied.
            if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0)
            {
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    padMove.z = movePad.padTouchPosition.y;
                }
                if (!(thisAnimTrans.localScale.x >= 0))
                {
                    padMove.z = movePad.padTouchPosition.y;
                }
            }
            else
            {
                padMove.z = movePad.padTouchPosition.y;
            }
            // Maps the pad vector from the dragon's local axes to world axes.
            movement = thisTransform.TransformDirection(padMove);
            // Keyboard axes add on top of the pad only while movePad.canMove is set. Both sources
            // can be active in the same frame.
            if (movePad.canMove)
            {
                movement.x += Input.GetAxis(hv[0]);
                if (Input.GetAxis(hv[0]) > 0.5f || Input.GetAxis(hv[0]) < -0.5f)
                {
                    if (!(thisAnimTrans.localScale.x <= 0))
                    {
                        movement.z += Input.GetAxis(hv[1]);
                    }
                    if (!(thisAnimTrans.localScale.x >= 0))
                    {
                        movement.z += Input.GetAxis(hv[1]);
                    }
                }
                else
                {
                    movement.z += Input.GetAxis(hv[1]);
                }
            }
            // A constant +1 on x which normalization later turns into full-speed walking to the
            // right.
            if (doorMove)
            {
                movement.x += 1;
            }
            // Adds the raw offset to the target, and normalization later makes its length
            // irrelevant, so the dragon walks straight at full speed. Example: a target 0.3 right
            // and 0.1 forward gives (0.3,0,0.1), which normalizes to about (0.949,0,0.316). On
            // arrival within 0.01 on both x and z it stops, then faces left if l_or_R is true and
            // right otherwise.
            if (autoMove)
            {
                autoTargetPos.x = targetPos.x - thisTransform.position.x;
                autoTargetPos.z = targetPos.z - thisTransform.position.z;
                if (targetPos.x > thisTransform.position.x)
                {
                    ScaleR();
                }
                else
                {
                    ScaleL();
                }
                movement += autoTargetPos;
                if (Mathf.Abs(thisTransform.position.x - targetPos.x) < 0.01f)
                {
                    if (Mathf.Abs(thisTransform.position.z - targetPos.z) < 0.01f)
                    {
                        autoMove = false;
                        if (l_or_R)
                        {
                            ScaleL();
                        }
                        else
                        {
                            ScaleR();
                        }
                    }
                }
            }
            // Caps the combined input at length 1, so pad plus keyboard do not add speed. A zero
            // vector stays zero.
            movement.Normalize();
            movement.x = movement.x * moveSpeed;
            movement.z = movement.z * moveSpeed;
            movement *= Time.deltaTime;
        }
        else
        {
            // Spurt, Ride and DashR stop the dragon in place. During Dash and DashBuffer, movement
            // keeps last frame's value so the block below can overwrite x.
            if (!thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashBuffer"))
            {
                movement.x = 0;
                movement.z = 0;
            }
        }
        // Lunge speed follows the animated x scale of atkMoveCtrl, so the clip's curve shapes the
        // dash, and the sign comes from facing. z keeps its previous value and is multiplied by
        // deltaTime again each frame, which shrinks it toward zero over the dash.
        if (thisAnimation.IsPlaying("Dash") || thisAnimation.IsPlaying("DashBuffer"))
        {
            if (!(thisAnimTrans.localScale.x <= 0))
            {
                movement.x = atkMoveCtrl.localScale.x * 0.8f;
            }
            else
            {
                movement.x = -atkMoveCtrl.localScale.x * 0.8f;
            }
            movement *= Time.deltaTime;
        }
        // Translate with a plain vector moves in the transform's local space.
        thisTransform.Translate(movement);
    }
    /// <summary>
    /// Plays Run when the pad is off centre by more than 0.001 on either axis, when door or
    /// auto-move is active, or when keyboard axes move while movePad.canMove is set. Otherwise it
    /// plays Idle. The 0.1 s crossfades smooth each switch.
    /// </summary>
    public virtual void ProcessAnimation()
    {
        if (Mathf.Abs(movePad.padTouchPosition.x) > 0.001f || Mathf.Abs(movePad.padTouchPosition.y) > 0.001f || doorMove || autoMove)
        {
            thisAnimation.CrossFade("Run", 0.1f);
        }
        else
        {
            if (movePad.canMove)
            {
                if (Mathf.Abs(Input.GetAxis(hv[0])) > 0.001f || Mathf.Abs(Input.GetAxis(hv[1])) > 0.001f)
                {
                    thisAnimation.CrossFade("Run", 0.1f);
                    return;
                }
            }
            thisAnimation.CrossFade("Idle", 0.1f);
        }
    }
    /// <summary>
    /// Checks four inputs in a fixed order: pad right, keyboard right, pad left, keyboard left. The
    /// first one that would change facing wins and returns. The 0.001 dead zone stops tiny axis
    /// noise from flipping the dragon. The 0.000897 magnitude must match FlipR, FlipL, ScaleR and
    /// ScaleL, since they all write the same x scale.
    /// </summary>
    public virtual void FlipCharacter()
    {
        if (!(movePad.padTouchPosition.x <= 0.001f))
        {
            if (!(thisAnimTrans.localScale.x >= 0))
            {
                Vector3 scale = thisAnimTrans.localScale;
                scale.x = 0.000897f;
                thisAnimTrans.localScale = scale;
                return;
            }
        }
        if (movePad.canMove)
        {
            if (!(Input.GetAxis(hv[0]) <= 0.001f))
            {
                if (!(thisAnimTrans.localScale.x >= 0))
                {
                    Vector3 scale = thisAnimTrans.localScale;
                    scale.x = 0.000897f;
                    thisAnimTrans.localScale = scale;
                    return;
                }
            }
        }
        if (!(movePad.padTouchPosition.x >= -0.001f))
        {
            if (!(thisAnimTrans.localScale.x <= 0))
            {
                Vector3 scale = thisAnimTrans.localScale;
                scale.x = -0.000897f;
                thisAnimTrans.localScale = scale;
                return;
            }
        }
        if (movePad.canMove)
        {
            if (!(Input.GetAxis(hv[0]) >= -0.001f))
            {
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    Vector3 scale = thisAnimTrans.localScale;
                    scale.x = -0.000897f;
                    thisAnimTrans.localScale = scale;
                }
            }
        }
    }
    /// <summary>
    /// Faces right; performs the same write as ScaleR.
    /// </summary>
    public virtual void FlipR()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = 0.000897f;
        thisAnimTrans.localScale = scale;
    }
    /// <summary>
    /// Faces left; performs the same write as ScaleL.
    /// </summary>
    public virtual void FlipL()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = -0.000897f;
        thisAnimTrans.localScale = scale;
    }
    /// <summary>
    /// Gives 0.462 when both keyboard axes are beyond 0.001 (diagonal input) and 0.484 otherwise.
    /// Only keyboard axes are checked, not the pad.
    /// </summary>
    public virtual void ChangeMoveSpeed()
    {
        if (!(Mathf.Abs(Input.GetAxis(hv[0])) <= 0.001f) && !(Mathf.Abs(Input.GetAxis(hv[1])) <= 0.001f))
        {
            moveSpeed = 0.462f;
        }
        else
        {
            moveSpeed = 0.484f;
        }
    }
    /// <summary>
    /// Fires a queued bite once biteTime reaches 0.32. Attack clears autoBite and biteTime, so each
    /// queued bite fires once.
    /// </summary>
    public virtual void AutoBite()
    {
        if (autoBite)
        {
            if (!(biteTime < 0.32f))
            {
                StopCoroutine("Attack");
                StartCoroutine("Attack");
            }
        }
    }
    /// <summary>
    /// A press between 0.2 and 0.3 s after the last bite queues the next bite for AutoBite. From
    /// 0.3 s on it bites at once, and before 0.2 s the press is dropped. Example: a press at 0.25 s
    /// sets autoBite, and Update starts Attack when biteTime reaches 0.32.
    /// </summary>
    public virtual void Bite()
    {
        if (!thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
        {
            if (biteTime > 0.2f)
            {
                if (biteTime < 0.3f)
                {
                    autoBite = true;
                }
            }
            if (!(biteTime < 0.3f))
            {
                StopCoroutine("Attack");
                StartCoroutine("Attack");
            }
        }
    }
    /// <summary>
    /// Bite sequence: restarts the clip and sound, waits 0.2 s for the strike, shows a flash, then
    /// sweeps a sphere forward and applies hits.
    /// </summary>
    public virtual IEnumerator Attack()
    {
        // Resetting here starts the cooldown that Bite, Spurt and Dash test.
        biteTime = 0;
        autoBite = false;
        if (thisAnimation.IsPlaying("Bite"))
        {
            thisAnimation.Stop("Bite");
        }
        thisAnimation.Play("Bite");
        AudioController.Play("DragonBite");
        yield return new WaitForSeconds(0.2f);
        AudioController.Play("DragonBiteHit");
        // Parented to the animation transform, so the flash moves with the dragon for its 0.1 s
        // life.
        biteFlashInstance = PoolManager.Pools["GamePool"].Spawn(biteFlashPrefab, biteFlashTrans.position, Quaternion.Euler((float)35, (float)0, (float)0), thisAnimTrans);
        biteFlashInstance.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        PoolManager.Pools["GamePool"].Despawn(biteFlashInstance, 0.1f);
        // The cast starts 0.1 behind the dragon and sweeps atkDist toward the facing side with
        // radius atkRange. Results go into the shared hits field, which FireAttack and DashCast
        // also overwrite.
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.1f, 0.08f, 0.005f), atkRange, Vector3.right, atkDist, hitMask.value);
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.1f, 0.08f, 0.005f), atkRange, Vector3.left, atkDist, hitMask.value);
        }
        {
            // Only the first hit can shake and zoom the camera, and only when its object is not on
            // layer 15, so one bite gives at most one camera effect.
            var i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    if (hit.collider.gameObject.layer != 15)
                    {
                        Shake();
                        cameraCtrl.Zoom();
                    }
                }
                // Each target is told to face back toward the dragon: FlipL when the dragon faces
                // right.
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                }
                // The damage is a float. Example: power 50 gives a value between 30 and 50.
                hit.collider.SendMessage("ProcessHpAir", power * UnityEngine.Random.Range(0.6f, (float)1), SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
                // Experience is granted per collider hit outside layers 15 and 28, so one bite
                // that catches three targets awards it three times.
                if (hit.collider.gameObject.layer != 15)
                {
                    if (hit.collider.gameObject.layer != 28)
                    {
                        playerCtrl.IncreaseExpDragon();
                    }
                }
                i++;
            }
        }
    }
    /// <summary>
    /// Stores the base damage that every later attack reads.
    /// </summary>
    public virtual void SetPower(int p)
    {
        power = p;
    }
    /// <summary>
    /// Chooses a shake from one uniform random value. 0.98 or more gives Shake04; above 0 and below
    /// 0.2 gives Shake; 0.2 up to 0.6 gives Shake02; 0.6 up to 0.98 gives Shake03. A value of
    /// exactly 0 matches no branch and gives no shake.
    /// </summary>
    public virtual void Shake()
    {
        float value = UnityEngine.Random.value;
        if (value >= 0.98f)
        {
            cameraCtrl.Shake04();
        }
        else
        {
            if (value > 0 && value < 0.2f)
            {
                cameraCtrl.Shake();
            }
            else
            {
                if (value >= 0.2f && value < 0.3f)
                {
                    cameraCtrl.Shake02();
                }
                else
                {
                    if (value >= 0.3f && value < 0.6f)
                    {
                        cameraCtrl.Shake02();
                    }
                    else
                    {
                        if (value >= 0.6f && value < 0.98f)
                        {
                            cameraCtrl.Shake03();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fire breath needs 0.3 s or more since the last bite and no attack or Ride clip playing.
    /// Stopping the other clips lets Spurt play alone, and its animation then blocks movement and
    /// flipping until it ends.
    /// </summary>
    public virtual void Spurt()
    {
        if (!(biteTime < 0.3f) && !thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
        {
            thisAnimation.Stop("Idle");
            thisAnimation.Stop("Run");
            thisAnimation.Stop("Bite");
            thisAnimation.Stop("Ride");
            thisAnimation.Stop("Hurt");
            thisAnimation.Play("Spurt");
            StartCoroutine("Fire");
        }
    }
    /// <summary>
    /// Two sounds 0.31 s apart, matching the moment Fire starts its damage ticks.
    /// </summary>
    public virtual IEnumerator DragonSpitSfx()
    {
        AudioController.Play("DragonSpitR");
        yield return new WaitForSeconds(0.31f);
        AudioController.Play("DragonSpit");
    }
    /// <summary>
    /// Timeline: at 0 s the spit sound; at 0.31 s damage ticks start, with a heavy shake and a glow
    /// in front; at 0.70 s the fire sprite spawns and is despawned 0.36 s later. It is started by
    /// name so that CtrlFalse and Dead can stop it.
    /// </summary>
    public virtual IEnumerator Fire()
    {
        StartCoroutine(DragonSpitSfx());
        yield return new WaitForSeconds(0.31f);
        StartCoroutine("FireAttack");
        cameraCtrl.Shake04();
        // The glow's x offset mirrors with facing. Facing is read after the wait, so a flip during
        // the wind-up changes the side.
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.2938156f, 0.345f, -0.29886f), Quaternion.Euler((float)35, (float)0, (float)0));
            magicGlowInstance.localScale = new Vector3(247.4469f, 116.5196f, 146.6842f);
            magicGlowInstance.SendMessage("DragonFireColor", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.2938156f, 0.345f, -0.29886f), Quaternion.Euler((float)35, (float)0, (float)0));
            magicGlowInstance.localScale = new Vector3(247.4469f, 116.5196f, 146.6842f);
            magicGlowInstance.SendMessage("DragonFireColor", SendMessageOptions.DontRequireReceiver);
        }
        yield return new WaitForSeconds(0.39f);
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            // An x scale of +1 or -1 mirrors the fire sprite to match facing.
            fireInstance = PoolManager.Pools["GamePool"].Spawn(firePrefab, thisTransform.position + new Vector3(0.3376f, 0.0818f, 0.0496f), Quaternion.Euler((float)35, (float)0, (float)0));
            Vector3 fireScale = fireInstance.localScale;
            fireScale.x = 1;
            fireInstance.localScale = fireScale;
            PoolManager.Pools["GamePool"].Despawn(fireInstance, 0.36f);
        }
        else
        {
            fireInstance = PoolManager.Pools["GamePool"].Spawn(firePrefab, thisTransform.position + new Vector3(-0.3376f, 0.0818f, 0.0496f), Quaternion.Euler((float)35, (float)0, (float)0));
            Vector3 fireScale = fireInstance.localScale;
            fireScale.x = -1;
            fireInstance.localScale = fireScale;
            PoolManager.Pools["GamePool"].Despawn(fireInstance, 0.36f);
        }
    }
    /// <summary>
    /// Three damage ticks 0.15 s apart, so a target in range for all three is hit three times. Each
    /// tick is a wider, longer cast than a bite and also sends Burn 4. Example: atkRange 0.1 and
    /// atkDist 0.2 give radius 0.13 and length 0.34.
    /// </summary>
    public virtual IEnumerator FireAttack()
    {
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.right, atkDist * 1.7f, hitMask.value);
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.left, atkDist * 1.7f, hitMask.value);
        }
        {
            var i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    if (hit.collider.gameObject.layer != 15)
                    {
                        Shake();
                        cameraCtrl.Zoom();
                    }
                }
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHpAir", power * UnityEngine.Random.Range(0.6f, (float)1), SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
                if (hit.collider.gameObject.layer != 15)
                {
                    if (hit.collider.gameObject.layer != 28)
                    {
                        playerCtrl.IncreaseExpDragon();
                    }
                }
                i++;
            }
        }
        // The second tick re-reads position and facing, so a dragon pushed during the breath casts
        // from its new spot.
        yield return new WaitForSeconds(0.15f);
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.right, atkDist * 1.7f, hitMask.value);
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.left, atkDist * 1.7f, hitMask.value);
        }
        {
            var i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    if (hit.collider.gameObject.layer != 15)
                    {
                        Shake();
                        cameraCtrl.Zoom();
                    }
                }
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHpAir", power * UnityEngine.Random.Range(0.6f, (float)1), SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
                if (hit.collider.gameObject.layer != 15)
                {
                    if (hit.collider.gameObject.layer != 28)
                    {
                        playerCtrl.IncreaseExpDragon();
                    }
                }
                i++;
            }
        }
        // The third and last tick works the same way.
        yield return new WaitForSeconds(0.15f);
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.right, atkDist * 1.7f, hitMask.value);
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.1f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.left, atkDist * 1.7f, hitMask.value);
        }
        {
            var i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    if (hit.collider.gameObject.layer != 15)
                    {
                        Shake();
                        cameraCtrl.Zoom();
                    }
                }
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHpAir", power * UnityEngine.Random.Range(0.6f, (float)1), SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
                if (hit.collider.gameObject.layer != 15)
                {
                    if (hit.collider.gameObject.layer != 28)
                    {
                        playerCtrl.IncreaseExpDragon();
                    }
                }
                i++;
            }
        }
    }
    /// <summary>
    /// Cancels fire and dash coroutines and their clips, and clears dashAtk so DashCast stops. It
    /// does not touch Attack, canCtrl or the layer.
    /// </summary>
    public virtual void Dead()
    {
        StopCoroutine("Fire");
        StopCoroutine("FireAttack");
        StopCoroutine("DashAttack");
        dashAtk = false;
        thisAnimation.Stop("Bite");
        thisAnimation.Stop("Spurt");
        thisAnimation.Stop("DashR");
        thisAnimation.Stop("Dash");
        thisAnimation.Stop("DashBuffer");
    }
    /// <summary>
    /// Uses the same gate as Spurt. The restart makes DashAttack begin cleanly from the wind-up.
    /// </summary>
    public virtual void Dash()
    {
        if (!(biteTime < 0.3f) && !thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
        {
            StopCoroutine("DashAttack");
            StartCoroutine("DashAttack");
        }
    }
    /// <summary>
    /// Sound pair timed to the 0.286 s wind-up in DashAttack.
    /// </summary>
    public virtual IEnumerator DragonDashSfx()
    {
        AudioController.Play("DragonDashR");
        yield return new WaitForSeconds(0.286f);
        AudioController.Play("DragonDash");
    }
    /// <summary>
    /// Timeline: DashR wind-up for 0.286 s, during which movement is zeroed, then dashAtk on with
    /// the 0.45 s Dash lunge, then 0.07 s of DashBuffer. dashAtk drops at about 0.806 s. With
    /// Update casting every 0.1 s, that gives roughly five DashCast hits per dash.
    /// </summary>
    public virtual IEnumerator DashAttack()
    {
        thisAnimation.Stop("Idle");
        thisAnimation.Stop("Run");
        thisAnimation.Play("DashR");
        StartCoroutine(DragonDashSfx());
        yield return new WaitForSeconds(0.286f);
        dashAtk = true;
        // Parented to the animation transform so the effect travels with the lunge. It is
        // despawned after 0.69 s.
        dashEfxInstance = PoolManager.Pools["GamePool"].Spawn(dashEfxPrefab, dashEfxTrans.position, Quaternion.Euler((float)35, (float)0, (float)0), thisAnimTrans);
        Vector3 dashEfxScale = dashEfxInstance.localScale;
        dashEfxScale.x = 1.227542f;
        dashEfxInstance.localScale = dashEfxScale;
        PoolManager.Pools["GamePool"].Despawn(dashEfxInstance, 0.69f);
        cameraCtrl.Shake04();
        thisAnimation.Play("Dash");
        yield return new WaitForSeconds(0.45f);
        thisAnimation.Stop("Dash");
        thisAnimation.Play("DashBuffer");
        yield return new WaitForSeconds(0.07f);
        dashAtk = false;
    }
    /// <summary>
    /// A dash hit starts 0.16 behind the dragon with radius atkRange × 1.3 and length atkDist ×
    /// 0.8. It deals power × [0.5, 0.7] and sends neither Burn nor StageAtk.
    /// </summary>
    public virtual void DashCast()
    {
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.16f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.right, atkDist * 0.8f, hitMask.value);
        }
        else
        {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.16f, 0.08f, 0.005f), atkRange * 1.3f, Vector3.left, atkDist * 0.8f, hitMask.value);
        }
        {
            var i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    if (hit.collider.gameObject.layer != 15)
                    {
                        Shake();
                        cameraCtrl.Zoom();
                    }
                }
                if (!(thisAnimTrans.localScale.x <= 0))
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHpAir", power * UnityEngine.Random.Range(0.5f, 0.7f), SendMessageOptions.DontRequireReceiver);
                if (hit.collider.gameObject.layer != 15)
                {
                    if (hit.collider.gameObject.layer != 28)
                    {
                        playerCtrl.IncreaseExpDragon();
                    }
                }
                i++;
            }
        }
    }
    /// <summary>
    /// Dismounts only when no attack, bite or Ride clip is playing. The player leaves dragon mode
    /// first, then CtrlFalse unbinds and resets the dragon.
    /// </summary>
    public virtual void Jump()
    {
        if (!thisAnimation.IsPlaying("Spurt") && !thisAnimation.IsPlaying("Bite") && !thisAnimation.IsPlaying("Ride") && !thisAnimation.IsPlaying("Dash") && !thisAnimation.IsPlaying("DashR") && !thisAnimation.IsPlaying("DashBuffer"))
        {
            playerCtrl.DragonModeFalse();
            CtrlFalse();
        }
    }
    /// <summary>
    /// Fire breath is never interrupted by a hurt. Otherwise Stop then Play restarts the Hurt clip
    /// from its beginning.
    /// </summary>
    public virtual void Hurt()
    {
        if (!thisAnimation.IsPlaying("Spurt"))
        {
            thisAnimation.Stop("Hurt");
            thisAnimation.Play("Hurt");
        }
    }
    /// <summary>
    /// Ignored while Ride plays, so damage during mounting is dropped. R variants call
    /// RideFlip(false) and L variants RideFlip(true). Damage reaches the player one frame after the
    /// hurt clip starts. The Cutter and Once variants below have the same body.
    /// </summary>
    public virtual IEnumerator ProcessHpR(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(false);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    public virtual IEnumerator ProcessHpL(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(true);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    public virtual IEnumerator ProcessHpCutterR(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(false);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    public virtual IEnumerator ProcessHpCutterL(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(true);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    public virtual IEnumerator ProcessHpOnceR(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(false);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    public virtual IEnumerator ProcessHpOnceL(int damage)
    {
        if (!thisAnimation.IsPlaying("Ride"))
        {
            Hurt();
            playerCtrl.RideFlip(true);
            yield return null;
            playerCtrl.ProcessHpDragon(damage);
        }
    }
    /// <summary>
    /// Passes the fall damage straight to the player controller.
    /// </summary>
    public virtual void RideFall(int damage)
    {
        playerCtrl.RideFall(damage);
    }
    /// <summary>
    /// Spawns the number 0.22 along the animation transform's up axis and 0.01 back along its
    /// forward axis, rotated to match it. Commit makes tk2dTextMesh rebuild with the new text. The
    /// text lasts 0.7 s and the hit flash 0.4166667 s.
    /// </summary>
    public virtual void DamageText(float damage)
    {
        damageInstance = PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * Vector3.up * 0.22f + thisAnimTrans.rotation * Vector3.forward * -0.01f, thisAnimTrans.rotation);
        tk2dTextMesh tk2dtext = (tk2dTextMesh)damageInstance.gameObject.GetComponent( typeof(tk2dTextMesh) );
        tk2dtext.text = damage.ToString();
        tk2dtext.Commit();
        PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
        flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
    }
    /// <summary>
    /// Teleports the dragon. The player catches up in the next controlled LateUpdate.
    /// </summary>
    public virtual void Position(Vector3 p)
    {
        thisTransform.position = p;
    }
    /// <summary>
    /// Faces right. Used by auto-move and door walking.
    /// </summary>
    public virtual void ScaleR()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = 0.000897f;
        thisAnimTrans.localScale = scale;
    }
    /// <summary>
    /// Faces left. Used by auto-move.
    /// </summary>
    public virtual void ScaleL()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = -0.000897f;
        thisAnimTrans.localScale = scale;
    }
    /// <summary>
    /// Faces right and adds a constant +x push each frame until DoorMoveStop. The push only applies
    /// while canCtrl is set and no attack clip plays.
    /// </summary>
    public virtual void DoorMove()
    {
        doorMove = true;
        ScaleR();
    }
    public virtual void DoorMoveStop()
    {
        doorMove = false;
    }
    public virtual void CutThruTrue()
    {
        cutThru = true;
    }
    public virtual void CutThruFalse()
    {
        cutThru = false;
    }
    /// <summary>
    /// ProcessMovement clears autoMove itself on arrival, so nothing needs to cancel it.
    /// </summary>
    public virtual void AutoMoveTarget(Vector3 pos)
    {
        autoMove = true;
        targetPos = pos;
    }
    /// <summary>
    /// Sets the facing applied on arrival: true faces left and false faces right. It must be set
    /// before arrival to take effect.
    /// </summary>
    public virtual void AutoMoveTargetDir(bool b)
    {
        l_or_R = b;
    }
    /// <summary>
    /// Spawns three puffs: one now and two more 0.05 s later, each with random jitter. Behind a
    /// right-facing dragon, x jitter falls between -0.01 and 0; Random.Range accepts the reversed
    /// bounds. Each puff gets MoveL when the dragon faces right and MoveR when it faces left. The
    /// null checks cover a pool spawn that returns nothing.
    /// </summary>
    public virtual IEnumerator RunSmoke()
    {
        if (!(thisAnimTrans.localScale.x <= 0))
        {
            runSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, -0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance != null)
            {
                runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
                runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(0.05f);
            runSmokeInstance02 = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, -0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance02 != null)
            {
                runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
                runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
            runSmokeInstance03 = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, -0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance03 != null)
            {
                runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            runSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, 0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance != null)
            {
                runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
                runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(0.05f);
            runSmokeInstance02 = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, 0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance02 != null)
            {
                runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
                runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
            runSmokeInstance03 = PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + new Vector3(UnityEngine.Random.Range((float)0, 0.01f), UnityEngine.Random.Range((float)0, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)), Quaternion.Euler((float)35, (float)0, (float)0));
            if (runSmokeInstance03 != null)
            {
                runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public virtual void Main()
    {
    }
    /// <summary>
    /// The animated child object; its transform is thisAnimTrans.
    /// </summary>
    private GameObject characterObj;
    public MovePad movePad;
    public bool doorMove;
    private PlayerCtrl_Touch playerCtrl;
    private Transform playerTrans;
    private Boundary boundary;
    private Transform thisTransform;
    private BoneAnimation thisAnimation;
    /// <summary>
    /// The sign of this transform's x scale is the dragon's facing, read by every attack and
    /// effect.
    /// </summary>
    public Transform thisAnimTrans;
    /// <summary>
    /// Persists across frames. Dash frames reuse its previous z, so it is a field rather than a
    /// local.
    /// </summary>
    private Vector3 movement;
    private Vector3 atkMove;
    /// <summary>
    /// An animated helper transform whose x scale sets lunge speed during Dash and DashBuffer.
    /// </summary>
    public Transform atkMoveCtrl;
    public GameObject audioObj;
    private AudioController publicAudio;
    private string[] hv;
    private Transform arrowPrefab;
    private Transform arrowInstance;
    private Transform shadowPrefab;
    private Transform shadowInstance;
    /// <summary>
    /// Seconds since the last Attack, capped near 0.35 by Update.
    /// </summary>
    private float biteTime;
    private Transform biteFlashPrefab;
    private Transform biteFlashInstance;
    private Transform dashEfxPrefab;
    private Transform dashEfxInstance;
    private Transform firePrefab;
    private Transform fireInstance;
    private Transform magicGlowPrefab;
    private Transform magicGlowInstance;
    /// <summary>
    /// Accumulates only while dashAtk is set and is never reset when a dash ends.
    /// </summary>
    private float dashAtkTime;
    private bool dashAtk;
    private Transform footStepBoneTrans;
    /// <summary>
    /// Armed means the next foot-bone drop to -20 or lower plays a step.
    /// </summary>
    private bool footStepTrigger;
    public bool isAttack;
    private AtkButton_tk2d atkBtn;
    private JumpButton_tk2d jumpBtn;
    private DodgeButton_tk2d dodgeBtn;
    private Skill01Button_tk2d skillBtn;
    private Transform biteFlashTrans;
    private Transform dashEfxTrans;
    private Vector3 padMove;
    private bool autoBite;
    /// <summary>
    /// Shared cast result buffer. Attack, FireAttack and DashCast each overwrite it before looping
    /// over it.
    /// </summary>
    private RaycastHit[] hits;
    private RaycastHit hit;
    private Transform damagePrefab;
    private Transform damageInstance;
    private Transform flashPrefab;
    private Transform flashInstance;
    private Transform hurtScreenPrefab;
    private Transform hurtScreenInstance;
    /// <summary>
    /// Offset from the dragon to targetPos, rebuilt every auto-move frame.
    /// </summary>
    private Vector3 autoTargetPos;
    private bool autoMove;
    private Vector3 targetPos;
    /// <summary>
    /// Arrival facing for auto-move: true means left.
    /// </summary>
    private bool l_or_R;
    /// <summary>
    /// Timer shared by the run and dash smoke spawners.
    /// </summary>
    private float runSmokeTime;
    private Transform runSmokePrefab;
    private Transform runSmokeInstance;
    private Transform runSmokeInstance02;
    private Transform runSmokeInstance03;
}
