/*
 * Controls the player character in a skiing stage. Each frame, pad and keyboard input moves a
 * separate target transform, and the player eases toward it inside four boundary markers. The
 * class runs its own vertical physics for jumps and for the bouncing fall after death. It compares
 * the player's position against four hit bars and a snowball bar to deal damage, break a bar or
 * start a snowball roll, and it also drives slow motion, a ground shadow, ski trail effects and
 * pooled floating texts. Jump, ProcessJump and JumpBuffer share the ground and jump flags. Dead
 * seeds the fall counters that Update and FallDead then use. Gravity and boundary clamping stay
 * off until LevelStartJump or the inspector turns them on.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
[System.Serializable]
public class PlayerSkeeCtrl : MonoBehaviour
{
    /// <summary>
    /// Base speed for sideways (x) movement; ProcessMovement uses 1.5 times this value for forward
    /// and back (z) movement.
    /// </summary>
    public float moveSpeed = 0.0f;
    public Transform thisAnimTrans = null;
    public SmoothMoves.BoneAnimation thisAnim = null;
    public Transform boundryUp = null;
    public Transform boundryDown = null;
    public Transform boundryLeft = null;
    public Transform boundryRight = null;
    public MovePad movePad = null;
    public HpLogic hL = null;
    private GameLogic gl = null;
    private Transform thisTrans = null;
    private AudioController thisAudio = null;
    private AudioController publicAudio = null;
    /// <summary>
    /// Point the player steers toward. Input and knockback move this transform, and the player's
    /// own x and z follow it with a lerp.
    /// </summary>
    public Transform moveTargetTrans = null;
    private Transform shadowPrefab = null;
    private Transform shadowInstance = null;
    private GameObject playerObj = null;
    private CameraCtrl cameraCtrl = null;
    private GameObject slowMotionObj = null;
    private Animation slowAnim = null;
    private bool slowMotion = false;
    private bool canSlowIn = false;
    private bool canSlowOut = false;
    private DarkBG darkBG = null;
    private Transform skeeEfxPrefab = null;
    /// <summary>
    /// Seconds of ground contact since the last trail effect. It only grows while isGround is true,
    /// so no trail effects spawn in the air.
    /// </summary>
    private float efxTime = 0.0f;
    public float efxTimeInterval = 0.0f;
    public bool gravityEnabled = false;
    public Transform bar01 = null;
    public Transform bar02 = null;
    public Transform bar03 = null;
    public Transform bar04 = null;
    public Transform snowBallBar = null;
    private bool canShake = false;
    public float efxPosX = 0.0f;
    public float efxPosZ = 0.0f;
    private bool isHurt = false;
    private bool fallDead = false;
    private bool fallCounting = false;
    /// <summary>
    /// Bounces left in the death fall. Dead sets it to 5, each landing takes one away, and at 0 the
    /// fall ends.
    /// </summary>
    private int fallCount = 0;
    private bool fallAnim = false;
    /// <summary>
    /// Sideways speed in units per second given to the move target during the death fall. Dead sets
    /// it to -0.6, so the body drifts to the left.
    /// </summary>
    private float fallX = 0.0f;
    private AudioObject skiSfx = null;
    private AudioObject snowBallSfx = null;
    private bool snowBallMode = false;
    private bool canSnowBall = true;
    private RaycastHit[] hits;
    private RaycastHit hit;
    private RaycastHit[] hits02;
    private RaycastHit hit02;
    /// <summary>
    /// A mask of -1 has every bit set, so SnowBallCast hits every layer unless the inspector
    /// narrows it.
    /// </summary>
    public LayerMask hitMask = (LayerMask)(-1);
    private bool isGround = false;
    /// <summary>
    /// Upward speed in units per second. ProcessJump adds it to the transform's y every frame and
    /// sets it to 0 on landing.
    /// </summary>
    private float verticalSpeed = 0.0f;
    public float gravity = 0.0f;
    private bool jump = false;
    private bool jumpAir = false;
    private bool didJump = false;
    private bool jumping = false;
    /// <summary>
    /// Seconds since the last landing (canJumpTime01) and since the last crouch (canJumpTime02).
    /// Jump needs each to reach its interval, so both act as cooldowns.
    /// </summary>
    private float canJumpTime01 = 0.0f;
    private float canJumpTime02 = 0.0f;
    public float canJumpTime01Interval = 0.0f;
    public float canJumpTime02Interval = 0.0f;
    private bool jumped = false;
    private float jumpSpeed = 0.0f;
    /// <summary>
    /// World y of the snow surface. The player is snapped to it on landing, the shadow stays on it,
    /// and the bar02 test and the shadow scale are measured from it.
    /// </summary>
    public float groundHeight = 0.0f;
    public float jumpSpeed01 = 0.0f;
    public float gravity01 = 0.0f;
    public float gravity02 = 0.0f;
    private Transform damagePrefab = null;
    private Transform damageInstance = null;
    private tk2dTextMesh textMesh = null;
    private Transform hurtScreenPrefab = null;
    private Transform hurtScreenInstance = null;
    /// <summary>
    /// Cleared for one second by CanHurt after a hit, and for good on death. While it is false, the
    /// bar tests in Update deal no damage.
    /// </summary>
    private bool canHurt = true;
    private Vector3 padMove = new Vector3();
    private Vector3 movement = new Vector3();
    /// <summary>
    /// Turns on clamping of the move target to the boundary markers. LevelStartJump sets it and
    /// Dead clears it, so the death drift can leave the track area.
    /// </summary>
    private bool boundry = false;
    private Transform coinTextPrefab = null;
    private Transform foodTextPrefab = null;
    /// <summary>
    /// Seeds both jump timers from the interval fields as they hold at construction. Update then
    /// advances the timers every frame.
    /// </summary>
    public PlayerSkeeCtrl()
    {
        canJumpTime01 = canJumpTime01Interval;
        canJumpTime02 = canJumpTime02Interval;
    }
    /// <summary>
    /// Caches scene references by tag and by object name. GameObject.Find and FindWithTag return
    /// null when nothing matches, so a missing object makes the chained GetComponent call throw
    /// here.
    /// </summary>
    public void Awake()
    {
        thisAudio = (AudioController)((GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))) as AudioController);
        publicAudio = (AudioController)((GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController))) as AudioController);
        gl = (GameLogic)((GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic))) as GameLogic);
        cameraCtrl = (CameraCtrl)((GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl))) as CameraCtrl);
        boundryUp = (Transform)((GameObject.Find("BoundryUp").GetComponent(typeof(Transform))) as Transform);
        boundryDown = (Transform)((GameObject.Find("BoundryDown").GetComponent(typeof(Transform))) as Transform);
        boundryLeft = (Transform)((GameObject.Find("BoundryLeft").GetComponent(typeof(Transform))) as Transform);
        boundryRight = (Transform)((GameObject.Find("BoundryRight").GetComponent(typeof(Transform))) as Transform);
        moveTargetTrans = (Transform)((GameObject.Find("MoveTarget").GetComponent(typeof(Transform))) as Transform);
        bar01 = (Transform)((GameObject.Find("HitBar01").GetComponent(typeof(Transform))) as Transform);
        bar02 = (Transform)((GameObject.Find("HitBar02").GetComponent(typeof(Transform))) as Transform);
        bar03 = (Transform)((GameObject.Find("HitBar03").GetComponent(typeof(Transform))) as Transform);
        bar04 = (Transform)((GameObject.Find("HitBar04").GetComponent(typeof(Transform))) as Transform);
        snowBallBar = (Transform)((GameObject.Find("SnowBallBar").GetComponent(typeof(Transform))) as Transform);
        thisTrans = (Transform)((GetComponent(typeof(Transform))) as Transform);
        hL = (HpLogic)((GetComponent(typeof(HpLogic))) as HpLogic);
    }
    /// <summary>
    /// Looks up the tagged objects and pooled prefabs that later methods spawn from, then starts
    /// the idle and shake animations. The pools "PublicPool" and "GamePool" must already hold these
    /// prefab names.
    /// </summary>
    public void Start()
    {
        playerObj = GameObject.FindWithTag("Player");
        slowMotionObj = GameObject.FindWithTag("SlowMotionAnim");
        slowAnim = (Animation)((slowMotionObj.GetComponent(typeof(Animation))) as Animation);
        darkBG = (DarkBG)((GameObject.FindWithTag("DarkBG").GetComponent(typeof(DarkBG))) as DarkBG);
        shadowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Shadow"];
        damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
        foodTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FoodText"];
        coinTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["CoinText"];
        hurtScreenPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];
        skeeEfxPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SkeeEfx"];
        movePad = (MovePad)((GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad))) as MovePad);
        thisAnim.Play("Idle");
        thisAnim.Play("Shake");
        // The shadow is spawned once, rotated 90 degrees on x so it lies flat. Update keeps
        // repositioning and rescaling it from then on.
        Vector3 shadowPos = thisTrans.position + new Vector3(-0.004f, -0.002f, 0.008f);
        shadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(shadowPrefab, shadowPos, Quaternion.Euler(90, 0, 0));
    }
    /// <summary>
    /// Per-frame driver. It advances the jump timers, runs vertical physics, resolves death-fall
    /// landings and trail effects, tests the bars, steps movement, switches slow motion on or off,
    /// and places the shadow. Vertical physics runs before the landing check, so isGround already
    /// reflects this frame's move.
    /// </summary>
    public void Update()
    {
        canJumpTime01 += Time.deltaTime;
        canJumpTime02 += Time.deltaTime;
        if (gravityEnabled)
        {
            ProcessJump();
        }
        // During the death fall, every airborne frame marks that a bounce is in progress. The
        // landing block below then counts exactly one bounce per touchdown.
        if (fallDead && !isGround)
        {
            jumped = true;
        }
        // On a death-fall landing, one bounce is used up and the next, weaker jump speed is
        // picked. FallAnim switches between the two fall animations, and fallCounting stays false
        // until FallDead sees the ground again.
        if (isGround)
        {
            if (jumped)
            {
                if (fallCounting)
                {
                    fallCount--;
                    jumped = false;
                    JumpSpeed();
                    FallAnim();
                    fallCounting = false;
                }
            }
            // With efxTimeInterval at 0.2, a grounded player spawns one trail effect about every
            // 0.2 seconds. An interval of 0 spawns one every grounded frame.
            efxTime += Time.deltaTime;
            if (!(efxTime < efxTimeInterval))
            {
                efxTime = 0;
                SkeeEfx();
            }
        }
        // Unless the Roll animation plays, touching a bar costs 15 hp and is gated by canHurt.
        // While rolling, the bars are broken or jumped instead.
        if (!thisAnim.IsPlaying("Roll"))
        {
            if (canHurt)
            {
                if (!thisAnim.IsPlaying("Crouch"))
                {
                    // Bar01 hits when the player's x is within 0.1 of the bar's x and the Crouch
                    // animation is not playing, so crouching passes under it.
                    if (!(thisTrans.position.x < bar01.position.x - 0.1f))
                    {
                        if (!(thisTrans.position.x > bar01.position.x + 0.1f))
                        {
                            StartCoroutine(ProcessHp(15));
                            AudioController.Play("HitBar");
                        }
                    }
                }
                // Bar02 only hurts when the player is within 0.1 above groundHeight, so jumping
                // clears it.
                if (!(thisTrans.position.y > groundHeight + 0.1f))
                {
                    if (!(thisTrans.position.x < bar02.position.x - 0.1f))
                    {
                        if (!(thisTrans.position.x > bar02.position.x + 0.1f))
                        {
                            StartCoroutine(ProcessHp(15));
                        }
                    }
                }
                // The z value -0.293 splits the track into two lanes: bar03 counts from that value
                // upward and bar04 from it downward. Both bars test a window from 0.1 before to
                // 0.2 past the bar's x.
                if (!(thisTrans.position.z < -0.293f))
                {
                    if (!(thisTrans.position.x < bar03.position.x - 0.1f))
                    {
                        if (!(thisTrans.position.x > bar03.position.x + 0.2f))
                        {
                            StartCoroutine(ProcessHp(15));
                            AudioController.Play("HitWood");
                            AudioController.Play("HitGrass");
                        }
                    }
                }
                if (!(thisTrans.position.z > -0.293f))
                {
                    if (!(thisTrans.position.x < bar04.position.x - 0.1f))
                    {
                        if (!(thisTrans.position.x > bar04.position.x + 0.2f))
                        {
                            StartCoroutine(ProcessHp(15));
                            AudioController.Play("HitWood");
                            AudioController.Play("HitGrass");
                        }
                    }
                }
            }
        }
        else
        {
            // While rolling, passing bar01 tells GameLogic to break it. Passing bar02 starts the
            // RollJump sound sequence.
            if (!(thisTrans.position.x < bar01.position.x - 0.1f))
            {
                if (!(thisTrans.position.x > bar01.position.x + 0.1f))
                {
                    gl.gameObject.SendMessage("Bar01Break", SendMessageOptions.DontRequireReceiver);
                    AudioController.Play("BreakBar");
                }
            }
            if (!(thisTrans.position.x < bar02.position.x - 0.1f))
            {
                if (!(thisTrans.position.x > bar02.position.x + 0.1f))
                {
                    StartCoroutine(RollJump());
                }
            }
        }
        // The snowball roll starts once, the first time the player's x reaches within 0.01 of the
        // snowball bar after SnowBallMode was called. Clearing canSnowBall stops it from starting
        // again.
        if (canSnowBall)
        {
            if (snowBallMode)
            {
                if (!(thisTrans.position.x < snowBallBar.position.x - 0.01f))
                {
                    canSnowBall = false;
                    StartCoroutine(this.SnowBall());
                }
            }
        }
        // FallDead runs each frame after death. It queues the bounces and picks the fall
        // animation.
        if (fallDead)
        {
            FallDead();
        }
        ProcessMovement();
        // canSlowIn and canSlowOut make these blocks fire once per change of slowMotion, not every
        // frame. Entering sets timeScale to 0.15 and camera smoothing to 200. Leaving restores
        // timeScale to 1 and smoothing to 5.
        if (slowMotion)
        {
            canSlowOut = true;
            if (canSlowIn)
            {
                slowMotionObj.SetActiveRecursively(true);
                slowAnim.Play("start");
                Time.timeScale = 0.15f;
                cameraCtrl.smooth = 200;
                canSlowIn = false;
            }
        }
        if (!slowMotion)
        {
            canSlowIn = true;
            if (canSlowOut)
            {
                slowAnim.Stop("start");
                slowMotionObj.SetActiveRecursively(false);
                Time.timeScale = 1;
                cameraCtrl.smooth = 5;
                canSlowOut = false;
            }
        }
        // The sphere casts that knock targets over run only while the snowball animations Dodge02
        // or Roll play.
        if (thisAnim.IsPlaying("Dodge02") || thisAnim.IsPlaying("Roll"))
        {
            SnowBallCast();
        }
        // The shadow sits slightly left of and behind the player, always at ground height,
        // whatever the player's height.
        float shadowX = thisTrans.position.x - 0.008f;
        Vector3 shadowPosX = shadowInstance.position;
        shadowPosX.x = shadowX;
        shadowInstance.position = shadowPosX;
        float shadowZ = thisTrans.position.z + 0.002f;
        Vector3 shadowPosZ = shadowInstance.position;
        shadowPosZ.z = shadowZ;
        shadowInstance.position = shadowPosZ;
        float shadowY = groundHeight;
        Vector3 shadowPosY = shadowInstance.position;
        shadowPosY.y = shadowY;
        shadowInstance.position = shadowPosY;
        // The divisor is always 0.3, so the scale falls from 1.2 on the ground to 0.83 at 0.3
        // above it. For example, at groundHeight + 0.15 the scale is 0.83 + 0.5 × 0.37 = 1.015.
        // Heights above 0.3 go on shrinking it.
        float shadowScaleX = 0.83f + ((groundHeight + 0.3f - thisTrans.position.y) / (groundHeight + 0.3f - groundHeight)) * 0.37f;
        Vector3 scaleX = shadowInstance.localScale;
        scaleX.x = shadowScaleX;
        shadowInstance.localScale = scaleX;
        float shadowScaleY = 0.83f + ((groundHeight + 0.3f - thisTrans.position.y) / (groundHeight + 0.3f - groundHeight)) * 0.37f;
        Vector3 scaleY = shadowInstance.localScale;
        scaleY.y = shadowScaleY;
        shadowInstance.localScale = scaleY;
    }
    /// <summary>
    /// Sets canShake to false while any jump or fall animation plays and to true otherwise.
    /// </summary>
    public void CanShake()
    {
        if (thisAnim.IsPlaying("Jump") || thisAnim.IsPlaying("Fall01") || thisAnim.IsPlaying("Fall02") || thisAnim.IsPlaying("FallDown"))
        {
            canShake = false;
        }
        else
        {
            canShake = true;
        }
    }
    /// <summary>
    /// Spawns one trail effect beside the skis at a fixed height of 0.2105 and returns it to
    /// GamePool after 0.4 seconds.
    /// </summary>
    public void SkeeEfx()
    {
        Vector3 efxPos = new Vector3(thisTrans.position.x + efxPosX, 0.2105f, thisTrans.position.z + efxPosZ);
        Transform efx = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(skeeEfxPrefab, efxPos, Quaternion.Euler(35, 0, 0));
        PathologicalGames.PoolManager.Pools["GamePool"].Despawn(efx, 0.4f);
    }
    /// <summary>
    /// Called every frame while fallDead is true. On the ground with bounces left, it arms both the
    /// bounce count (fallCounting) and the next jump, which ProcessJump applies in the following
    /// frame.
    /// </summary>
    public void FallDead()
    {
        if (isGround)
        {
            if (fallCount > 0)
            {
                fallCounting = true;
            }
        }
        if (isGround)
        {
            if (fallCount > 0)
            {
                jump = true;
            }
        }
        // fallAnim chooses Fall01 or Fall02. On the ground with no bounces left, FallDown is
        // played last, so it takes over.
        if (fallAnim)
        {
            thisAnim.Play("Fall01", PlayMode.StopAll);
        }
        if (!fallAnim)
        {
            thisAnim.Play("Fall02", PlayMode.StopAll);
        }
        if (isGround)
        {
            if (fallCount == 0)
            {
                thisAnim.Play("FallDown", PlayMode.StopAll);
            }
        }
        // Moves the target and not the player. ProcessMovement's lerp then carries the body
        // sideways during the fall.
        moveTargetTrans.Translate(new Vector3(fallX, 0, 0) * Time.deltaTime);
    }
    /// <summary>
    /// Chooses a bounce strength from the bounces left. For example, 5 gives 1.7 to 1.8 and 1 gives
    /// 1.3 to 1.4. At 0 the method leaves jumpSpeed as it was, but no further bounce is queued
    /// then.
    /// </summary>
    public void JumpSpeed()
    {
        if (fallCount == 5)
        {
            jumpSpeed = Random.Range(1.7f, 1.8f);
        }
        if (fallCount == 4)
        {
            jumpSpeed = Random.Range(1.6f, 1.7f);
        }
        if (fallCount == 3)
        {
            jumpSpeed = Random.Range(1.6f, 1.7f);
        }
        if (fallCount == 2)
        {
            jumpSpeed = Random.Range(1.4f, 1.5f);
        }
        if (fallCount == 1)
        {
            jumpSpeed = Random.Range(1.3f, 1.4f);
        }
    }
    /// <summary>
    /// Swaps to the other fall animation on each landing, so the bounces alternate between Fall01
    /// and Fall02.
    /// </summary>
    public void FallAnim()
    {
        if (thisAnim.IsPlaying("Fall01"))
        {
            fallAnim = false;
        }
        if (thisAnim.IsPlaying("Fall02"))
        {
            fallAnim = true;
        }
    }
    /// <summary>
    /// Allowed only while standing still on the ground, not hurt, not dead and not in snowball
    /// mode. Resetting canJumpTime02 blocks Jump for canJumpTime02Interval seconds.
    /// </summary>
    public void Crouch()
    {
        if (!snowBallMode)
        {
            if (isGround)
            {
                if (verticalSpeed == 0)
                {
                    if (!isHurt)
                    {
                        if (!fallDead)
                        {
                            thisAnim.Play("Crouch");
                            canJumpTime02 = 0;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts a player jump when both cooldowns have run out and the player stands unhurt on the
    /// ground outside snowball mode. It only sets flags; ProcessJump applies jumpSpeed01 on its
    /// next run, and JumpBuffer handles the landing.
    /// </summary>
    public void Jump()
    {
        if (!snowBallMode)
        {
            // Example: with canJumpTime01Interval at 0.3, a jump is refused until 0.3 seconds
            // after the last landing, because JumpBuffer resets canJumpTime01.
            if (!(canJumpTime01 < canJumpTime01Interval))
            {
                if (!(canJumpTime02 < canJumpTime02Interval))
                {
                    if (isGround)
                    {
                        if (verticalSpeed == 0)
                        {
                            if (!isHurt)
                            {
                                if (!fallDead)
                                {
                                    thisAnim.Stop("Shake");
                                    thisAnim.Stop("Crouch");
                                    thisAnim.Play("Jump");
                                    if (skiSfx != null)
                                    {
                                        skiSfx.Stop();
                                    }
                                    skiSfx = null;
                                    AudioController.Play("Dodge");
                                    isGround = false;
                                    jump = true;
                                    didJump = true;
                                    jumpSpeed = jumpSpeed01;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays the roll jump and times its impact sounds over about one second. The SnowBall loop
    /// restarts only if nothing else has set snowBallSfx by then.
    /// </summary>
    public IEnumerator RollJump()
    {
        thisAnim.Play("RollJump");
        AudioController.Play("SmashGround");
        if (snowBallSfx != null)
        {
            snowBallSfx.Stop();
        }
        snowBallSfx = null;
        yield return new WaitForSeconds(0.4f);
        AudioController.Play("SmashGround");
        yield return new WaitForSeconds(0.36f);
        AudioController.Play("SmashGround");
        if (snowBallSfx == null)
        {
            snowBallSfx = AudioController.Play("SnowBall");
        }
        yield return new WaitForSeconds(0.28f);
        AudioController.Play("SmashGround");
        yield break;
    }
    /// <summary>
    /// Enables the position test in Update that starts the snowball roll at the snowball bar.
    /// </summary>
    public void SnowBallMode()
    {
        snowBallMode = true;
    }
    /// <summary>
    /// Runs only while hp is above 0. It flashes the hurt screen, shakes the camera, speeds up the
    /// background, plays Dodge02 for 3 seconds, then switches to Roll and tells GameLogic to enter
    /// break-bar mode.
    /// </summary>
    public IEnumerator SnowBall()
    {
        if (hL.hp > 0)
        {
            Vector3 hurtScreenPos = new Vector3(-0.0008997321f, 2.865494f, 0.1492181f);
            hurtScreenInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(hurtScreenPrefab, hurtScreenPos, Quaternion.Euler(0, 0, 0));
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(hurtScreenInstance, 0.2f);
            gl.gameObject.SendMessage("Shake04", SendMessageOptions.DontRequireReceiver);
            // Stopping every animation first means nothing else is playing when Dodge02 starts.
            thisAnim.Stop();
            gl.gameObject.SendMessage("BgSpeedUp", SendMessageOptions.DontRequireReceiver);
            thisAnim.Play("Dodge02");
            StartCoroutine(SnowBallStartSfx());
            yield return new WaitForSeconds(3);
            thisAnim.Stop("Dodge02");
            thisAnim.Play("Roll");
            gl.gameObject.SendMessage("BreakBarMode", SendMessageOptions.DontRequireReceiver);
        }
        yield break;
    }
    /// <summary>
    /// Stops the ski loop and plays body-fall sounds timed to the start of the snowball. The
    /// SnowBallStart loop is kept in snowBallSfx, so StopSfx and RollJump can later stop it.
    /// </summary>
    public IEnumerator SnowBallStartSfx()
    {
        if (skiSfx != null)
        {
            skiSfx.Stop();
        }
        skiSfx = null;
        AudioController.Play("BodyFall");
        yield return new WaitForSeconds(0.46f);
        AudioController.Play("BodyFall");
        yield return new WaitForSeconds(0.43f);
        AudioController.Play("BodyFall");
        if (snowBallSfx == null)
        {
            snowBallSfx = AudioController.Play("SnowBallStart");
        }
        yield return new WaitForSeconds(0.32f);
        AudioController.Play("BodyFall");
        yield break;
    }
    /// <summary>
    /// Stops the current snowball loop, if any, and clears the handle so a later check can start a
    /// new one.
    /// </summary>
    public void StopSfx()
    {
        if (snowBallSfx != null)
        {
            snowBallSfx.Stop();
        }
        snowBallSfx = null;
    }
    /// <summary>
    /// Sweeps a sphere of radius 0.07 by 0.1 units to the right and to the left. Every collider hit
    /// is sent Fall. The first entry in each result array also gets SoundFX plus one camera shake,
    /// so one frame shakes at most twice.
    /// </summary>
    public void SnowBallCast()
    {
        Vector3 castOriginRight = thisTrans.position + new Vector3(0, 0, 0.005f);
        hits = Physics.SphereCastAll(castOriginRight, 0.07f, Vector3.right, 0.1f, hitMask.value);
        {
            int i = 0;
            while (i < hits.Length)
            {
                hit = hits[i];
                if (i == 0)
                {
                    hit.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
                    gl.gameObject.SendMessage("Shake04", SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("Fall", SendMessageOptions.DontRequireReceiver);
                i++;
            }
        }
        Vector3 castOriginLeft = thisTrans.position + new Vector3(0, 0, 0.005f);
        hits02 = Physics.SphereCastAll(castOriginLeft, 0.07f, Vector3.left, 0.1f, hitMask.value);
        {
            int i = 0;
            while (i < hits02.Length)
            {
                hit02 = hits02[i];
                if (i == 0)
                {
                    hit02.collider.SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
                    gl.gameObject.SendMessage("Shake04", SendMessageOptions.DontRequireReceiver);
                }
                hit02.collider.SendMessage("Fall", SendMessageOptions.DontRequireReceiver);
                i++;
            }
        }
    }
    /// <summary>
    /// Applies this class's own gravity: the speed decays by gravity each second in the air and
    /// resets on the ground. A queued jump or air bounce overrides the speed. The player is then
    /// moved and snapped to groundHeight when at or below 0.01 above it.
    /// </summary>
    public void ProcessJump()
    {
        if (isGround)
        {
            // Always zero; the multiplication by deltaTime has no effect.
            verticalSpeed = 0 * Time.deltaTime;
        }
        else
        {
            verticalSpeed -= gravity * Time.deltaTime;
        }
        if (jump)
        {
            verticalSpeed = jumpSpeed;
            jump = false;
        }
        if (jumpAir)
        {
            verticalSpeed = jumpSpeed;
            jumpAir = false;
        }
        if (didJump)
        {
            if (!isGround)
            {
                jumping = true;
            }
        }
        // The gravity chosen here takes effect from the next frame, because this frame's speed is
        // already computed. Dead players fall with gravity02 and never reach JumpBuffer.
        if (!fallDead)
        {
            gravity = gravity01;
            if (jumping)
            {
                if (isGround)
                {
                    StartCoroutine("JumpBuffer");
                }
            }
        }
        else
        {
            gravity = gravity02;
        }
        thisTrans.Translate(new Vector3(0, verticalSpeed, 0) * Time.deltaTime);
        // Snapping and zeroing the speed keeps isGround steady. Without it, small leftover speeds
        // would leave the player just above the threshold.
        if (!(thisTrans.position.y > groundHeight + 0.01f))
        {
            isGround = true;
            verticalSpeed = 0;
            float groundY = groundHeight;
            Vector3 groundPos = thisTrans.position;
            groundPos.y = groundY;
            thisTrans.position = groundPos;
        }
        if (!(thisTrans.position.y <= groundHeight + 0.01f))
        {
            isGround = false;
        }
    }
    /// <summary>
    /// Landing step after a player jump. It clears the jump flags, restarts the landing cooldown
    /// and resumes the ski loop if it had been stopped.
    /// </summary>
    public void JumpBuffer()
    {
        thisAnim.Play("JumpBuffer");
        thisAnim.Play("Shake");
        didJump = false;
        jumping = false;
        canJumpTime01 = 0;
        if (skiSfx == null)
        {
            skiSfx = AudioController.Play("Ski");
        }
    }
    /// <summary>
    /// Applies damage. It shows floating damage text and a hurt-screen flash and shakes the camera.
    /// While hp stays above 0, the player gets one second of immunity, a 0.15 knockback to the left
    /// and, on the ground, the Hurt animation. At 0 or below it runs Dead and restarts the level
    /// after 2 seconds.
    /// </summary>
    public IEnumerator ProcessHp(int damage)
    {
        thisAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
        // The offset is rotated by the sprite's rotation, so the text stays beside the head
        // whichever way the sprite faces.
        Vector3 damagePos = thisTrans.position + thisAnimTrans.rotation * new Vector3(-0.08f, 0.23f, -0.01f);
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, damagePos, thisAnimTrans.rotation);
        textMesh = (tk2dTextMesh)(damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh);
        textMesh.text = damage.ToString();
        textMesh.Commit();
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
        Vector3 hurtScreenPos = new Vector3(-0.0008997321f, 2.865494f, 0.1492181f);
        hurtScreenInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(hurtScreenPrefab, hurtScreenPos, Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(hurtScreenInstance, 0.2f);
        gl.gameObject.SendMessage("Shake04", SendMessageOptions.DontRequireReceiver);
        // Example: with 20 hp, one hit leaves 5 and the player lives. A second hit gives -10, and
        // the else branch runs.
        if (hL.hp > 0)
        {
            hL.hp = hL.hp - damage;
        }
        if (hL.hp > 0)
        {
            StopCoroutine("CanHurt");
            StartCoroutine("CanHurt");
            // Knockback moves the target and not the player, so the body slides back smoothly
            // through ProcessMovement's lerp.
            float knockbackX = moveTargetTrans.position.x - 0.15f;
            Vector3 knockbackPos = moveTargetTrans.position;
            knockbackPos.x = knockbackX;
            moveTargetTrans.position = knockbackPos;
            if (isGround)
            {
                thisAnim.Stop("Crouch");
                thisAnim.Stop("Hurt");
                thisAnim.Play("Hurt");
            }
        }
        else
        {
            canHurt = false;
            Dead();
            // On the death path, the hp display update, the hit sounds and the trophy message
            // below run only after this 2-second wait.
            yield return new WaitForSeconds(2);
            gl.gameObject.SendMessage("RestartLevel", SendMessageOptions.DontRequireReceiver);
        }
        hL.ProgressHp02();
        AudioController.Play("Hit");
        AudioController.Play("HitFresh");
        gl.gameObject.SendMessage("SkeeTrophyFalse");
        yield break;
    }
    /// <summary>
    /// Keeps canHurt false for one second. ProcessHp stops and restarts it, so each hit restarts
    /// the full second.
    /// </summary>
    public IEnumerator CanHurt()
    {
        canHurt = false;
        yield return new WaitForSeconds(1);
        canHurt = true;
        yield break;
    }
    /// <summary>
    /// Switches to the death fall. It seeds five bounces, a leftward drift and the first bounce
    /// speed, turns off boundary clamping and jump landing, and starts the slow-motion sequence. An
    /// airborne player gets the bounce at once through jumpAir; a grounded one gets it from
    /// FallDead's jump flag.
    /// </summary>
    public void Dead()
    {
        hL.ProgressHp02();
        jumping = false;
        boundry = false;
        gameObject.layer = 14;
        // The later assignment of 5 replaces this 0, and JumpSpeed then reads 5, so the first
        // bounce speed is 1.7 to 1.8.
        fallCount = 0;
        fallCounting = true;
        fallDead = true;
        fallX = -0.6f;
        fallCount = 5;
        JumpSpeed();
        if (!isGround)
        {
            jumpAir = true;
        }
        fallAnim = true;
        thisAnim.Stop("Shake");
        StopCoroutine("SlowMotionDead");
        StartCoroutine("SlowMotionDead");
        AudioController.Play("Hit");
        AudioController.Play("HitFresh");
    }
    /// <summary>
    /// Turns input into movement of the target and eases the player toward it. While Hurt plays,
    /// the input is not read and the previous frame's movement vector is applied again.
    /// </summary>
    public void ProcessMovement()
    {
        if (!thisAnim.IsPlaying("Hurt"))
        {
            padMove.x = movePad.padTouchPosition.x;
            if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0)
            {
                padMove.z = movePad.padTouchPosition.y;
            }
            else
            {
                padMove.z = movePad.padTouchPosition.y;
            }
            // The pad vector is turned from local into world space with the player's rotation.
            // Keyboard axes are then added when the pad allows control.
            movement = thisTrans.TransformDirection(padMove);
            if (movePad.canMove)
            {
                movement.x = movement.x + Input.GetAxis("Horizontal");
                if (Input.GetAxis("Horizontal") > 0.5f || !(Input.GetAxis("Horizontal") >= -0.5f))
                {
                    movement.z = movement.z + Input.GetAxis("Vertical");
                }
                else
                {
                    movement.z = movement.z + Input.GetAxis("Vertical");
                }
            }
            // Normalizing makes the combined pad and keyboard input length 1, or leaves it 0.
            // Example: a full diagonal with moveSpeed 0.4 gives about (0.28, 0, 0.42) per second
            // before deltaTime.
            movement.Normalize();
            movement.x = movement.x * moveSpeed;
            movement.z = movement.z * (moveSpeed * 1.5f);
            movement *= Time.deltaTime;
        }
        moveTargetTrans.Translate(movement);
        // The clamps include the edges: a target exactly on a marker is set to the marker's
        // coordinate.
        if (boundry)
        {
            if (!(moveTargetTrans.position.x > boundryLeft.position.x))
            {
                float leftX = boundryLeft.position.x;
                Vector3 leftPos = moveTargetTrans.position;
                leftPos.x = leftX;
                moveTargetTrans.position = leftPos;
            }
            if (!(moveTargetTrans.position.x < boundryRight.position.x))
            {
                float rightX = boundryRight.position.x;
                Vector3 rightPos = moveTargetTrans.position;
                rightPos.x = rightX;
                moveTargetTrans.position = rightPos;
            }
            if (!(moveTargetTrans.position.z < boundryUp.position.z))
            {
                float upZ = boundryUp.position.z;
                Vector3 upPos = moveTargetTrans.position;
                upPos.z = upZ;
                moveTargetTrans.position = upPos;
            }
            if (!(moveTargetTrans.position.z > boundryDown.position.z))
            {
                float downZ = boundryDown.position.z;
                Vector3 downPos = moveTargetTrans.position;
                downPos.z = downZ;
                moveTargetTrans.position = downPos;
            }
        }
        // With t = deltaTime × 8, at 60 fps the player closes about 13% of the remaining gap each
        // frame on x and on z. A t of 1 or more snaps straight to the target.
        float lerpX = Mathf.Lerp(thisTrans.position.x, moveTargetTrans.position.x, Time.deltaTime * 8);
        Vector3 posX = thisTrans.position;
        posX.x = lerpX;
        thisTrans.position = posX;
        float lerpZ = Mathf.Lerp(thisTrans.position.z, moveTargetTrans.position.z, Time.deltaTime * 8);
        Vector3 posZ = thisTrans.position;
        posZ.z = lerpZ;
        thisTrans.position = posZ;
    }
    public void Next()
    {
    }
    /// <summary>
    /// Plays the coin sound and flash and shows the amount as floating text for 0.7 seconds. The
    /// coin count itself goes to the object tagged Player.
    /// </summary>
    public void Gain(int coinNum)
    {
        AudioController.Play("Gold");
        thisAnim.gameObject.SendMessage("EatFlash");
        Vector3 coinTextPos = thisTrans.position + thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f);
        Transform coinText = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinTextPrefab, coinTextPos, thisAnimTrans.rotation);
        tk2dTextMesh textMesh = (tk2dTextMesh)(coinText.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh);
        textMesh.text = coinNum.ToString();
        textMesh.Commit();
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(coinText, 0.7f);
        coinText = null;
        playerObj.SendMessage("Gain", coinNum);
    }
    /// <summary>
    /// Shows the healed amount and restarts HpLogic's potion effect. It adds foodNum straight to hp
    /// and saves it, with no bound applied here.
    /// </summary>
    public void HealthPotion(int foodNum)
    {
        AudioController.Play("Gold");
        thisAnim.gameObject.SendMessage("HealthPotionFlash", SendMessageOptions.DontRequireReceiver);
        Vector3 foodTextPos = thisTrans.position + new Vector3(-0.07f, 0.25f, -0.01f);
        Transform foodText = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodTextPrefab, foodTextPos, thisAnimTrans.rotation);
        tk2dTextMesh textMesh = (tk2dTextMesh)(foodText.gameObject.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh);
        textMesh.text = foodNum.ToString();
        textMesh.Commit();
        hL.StopCoroutine("SpawnHealthPotionEfx");
        hL.StartCoroutine("SpawnHealthPotionEfx");
        hL.hp = hL.hp + foodNum;
        hL.SaveHp();
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(foodText, 0.7f);
    }
    /// <summary>
    /// Brief slow motion on death. Update reacts to the slowMotion flag. WaitForSeconds counts
    /// scaled time, so at timeScale 0.15 the 0.12-second wait lasts about 0.8 real seconds and the
    /// 0.02-second wait about 0.13.
    /// </summary>
    public IEnumerator SlowMotionDead()
    {
        movePad.CtrlFalse();
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.12f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        StartCoroutine(cameraCtrl.CameraOut());
        yield break;
    }
    /// <summary>
    /// Opening jump of the level. The jump flags are set now, but ProcessJump only runs when
    /// gravityEnabled is true. If it starts false, the jump takes effect after the 0.8-second wait,
    /// together with boundary clamping.
    /// </summary>
    public IEnumerator LevelStartJump()
    {
        thisAnim.Stop("Shake");
        thisAnim.Stop("Crouch");
        thisAnim.Play("Jump");
        isGround = false;
        jump = true;
        didJump = true;
        jumpSpeed = jumpSpeed01;
        yield return new WaitForSeconds(0.8f);
        boundry = true;
        gravityEnabled = true;
        yield break;
    }
}
