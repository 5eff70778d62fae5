/*
 * Drives one enemy each frame. Awake and Start cache scene objects, components, pool prefabs and
 * clip speeds. Update then runs the burn and electric status effects, picks a target, casts throw
 * hits and sets the isAttack busy flag from the playing clips. It also snaps the enemy to the
 * ground and rolls random dash and jump attacks. The Roll and DodgeRoll coroutines only set the
 * rolling flag for a random time, and Update turns that flag into movement. Shared flags such as
 * rolling, fallAlive, fallDead, isGround and jumpAtk connect Update with the coroutines it starts.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;
[System.Serializable]
public partial class MagicEnemyCtrl01 : MonoBehaviour
{
    public bool stageSFX = false;
    public bool cutThru = false;
    public bool atkStart = false;
    //ground height
    public float groundHeight;
    //expose shadow rotation to be modified
    public float shadowRot = 0.0f;
    //monster hp var
    public int hp;
    public int maxHp;
    public int oldHp;
    public string headName;
    public bool headUseBloody = false;
    //monster's hit mask
    public LayerMask hitMask;
    public LayerMask throwHitMask;
    public Renderer electricRender;
    public GameObject parObj;
    public GameObject parObjFall;
    public GameObject targetObj;
    private ShareAttr shareAttr;
    public GameObject gl;
    public GameObject cameraObj;
    private CameraCtrl cameraCtrl;
    private CameraShake cameraShake;
    //ModifyColor control
    private ModifyColor modifyColor;
    public Renderer faceRenderer;
    //monster move speed
    public float moveSpeed;
    //monster shoot height
    public float jumpSpeed;
    public float jumpSpeed2;
    //monster gravity switch
    private bool useGrav = true;
    //monster rebound switch
    public bool reBound = true;
    //enemyHeadPrefab
    private Transform enemyHeadPrefab;
    private Transform enemyHeadInstance;
    //fall speed x,y
    private float fallSpeedx;
    private float fallSpeedz;
    private float fallX;
    //gravity
    public float gravity;
    public bool isGround;
    /// <summary>
    /// When true, Update starts the Fall coroutine on every frame the flag stays set, and it also
    /// stops roll movement and AnimMove.
    /// </summary>
    public bool fallAlive;
    public bool fall;
    /// <summary>
    /// The dead counterpart of fallAlive: Update starts FallDead each frame while it is set.
    /// </summary>
    public bool fallDead;
    public bool fallAnim;
    /// <summary>
    /// Set by Update whenever the enemy is airborne while fallAlive or fallDead is set.
    /// </summary>
    private bool jumped = false;
    public bool ai = true;
    /// <summary>
    /// Grows by the frame time while fallAlive or fallDead is set; it is not reset in Update.
    /// </summary>
    public float testTime;
    public int fallCount;
    private bool jump;
    private bool jumpAir;
    private bool fallCounting = false;
    /// <summary>
    /// Used as the y component of the roll and jump translations, and zeroed on ground contact and
    /// during an electric shock.
    /// </summary>
    public float verticalSpeed;
    public float limitRange;
    public float dodgeRange;
    public float followStopRange;
    public float followRange;
    public Transform targetTrans;
    private PlayerCtrl_Touch playerCtrl;
    public Transform thisTransform;
    public Transform moveCtrl;
    //gamelogic
    private GameLogic gameLogic;
    private Renderer thisRender;
    private BoneAnimation thisAnim;
    public Transform thisAnimTrans;
    private Vector3 movement;
    private Vector3 animMove;
    private SiegeLogic sL;
    private int atkRandom;
    private float zPosInterval;
    private float moveInterval;
    private float posInterval;
    private float switchInterval;
    /// <summary>
    /// Filled in Start with -1, -0.5, 0.5 and 1; wanderX and wanderZ are drawn from 0 to 3, so they
    /// always fall inside it.
    /// </summary>
    private UnityScript.Lang.Array posArray;
    private float atkTimeInterval;
    private float atkTimeInterval2;
    //firstDead determine 1.play fallDown 2.create newHead 3.one time
    private bool firstDead = true;
    private bool behead = false;
    //attack control
    public bool atkMode;
    public bool siegeLeft01;
    public bool siegeLeft02;
    public bool siegeRight01;
    public bool siegeRight02;
    //AI string
    string state_Jink = "Jink";
    string state_Wander = "Wander";
    string state_Follow = "Follow";
    //current status
    public string state;
    //set enemy can move or not
    public bool canMove = true;
    //enemy run or move
    private bool runOrMove;
    //isAttack
    private bool isAttack;
    //attack time settings
    public float atkTime;
    public float atkTime2;
    //moveSwitchTime rand
    private float moveSwitchTime;
    //moveAnimation continue time
    private float moveTime;
    //zRnage switch time interval
    private float zPosTime;
    //zRange switch from posArray
    private float zPos;
    //x range switch time interval
    private float posTime;
    //x range switch from posArray
    private int wanderX;
    //z range switch from posArray
    private int wanderZ;
    //dodge roll control
    //enemy roll or not
    private bool rolling = false;
    //check horizontal direction
    private int rollX;
    //attack animate speed
    private float atkAnimSpeed;
    private float jumpX;
    private float jumpZ;
    private AudioController publicAudio;
    /// <summary>
    /// When set, Update points targetTrans and shareAttr back at the Player and clears the flag in
    /// the same frame.
    /// </summary>
    private bool selectPlayer;
    /// <summary>
    /// While set and friends exist, Update tries one random friend slot each frame until it finds a
    /// non-null one.
    /// </summary>
    private bool selectFriend;
    private float rollTime;
    //burn duration
    private bool burn;
    private bool burn02;
    /// <summary>
    /// Shared by burn and burn02, so both effects count against the same timer and the same
    /// burnDur.
    /// </summary>
    private float burnTime;
    private float burnDur;
    private float fireTime;
    /// <summary>
    /// The first flame waits 0.3 s, and each later gap is redrawn between 0.15 and 0.2 s.
    /// </summary>
    private float fireInterval = 0.3f;
    private float smokeTime;
    /// <summary>
    /// Redrawn between 0.06 and 0.08 s after each puff, and shared by burn and burn02.
    /// </summary>
    private float smokeInterval = 0.06f;
    private Transform smallFirePrefab;
    private Transform smallFireInstance;
    private Transform smokePrefab;
    private Transform smokeInstance;
    /// <summary>
    /// Only reset when a burn damage tick fires, which needs gameLogic.skill13Lv above 2.
    /// </summary>
    private float burnHurtTime;
    public bool canRunSmoke = true;
    public bool canRunWater = false;
    private bool canDodgeRoll;
    private float dodgeRollTime;
    private float runSmokeTime;
    //call dodgeroll function
    public bool canDodge = false;
    public float dodgeTimeInterval;
    public float dodgeRate;
    private Transform boundryLeft;
    private Transform boundryRight;
    /// <summary>
    /// Grows only while the target is within 0.5 on x and no dash is running; it is compared with
    /// jumpInterval.
    /// </summary>
    private float jumpTime;
    private float jumpInterval;
    /// <summary>
    /// Set to mark a pending jump attack, which Update turns into Attack04 the next time the enemy
    /// touches the ground.
    /// </summary>
    private bool jumpAtk = false;
    private int i;
    private bool dash = false;
    /// <summary>
    /// Grows only while the enemy is not falling, not busy, not dashing and has no pending jump
    /// attack.
    /// </summary>
    private float dashTime;
    private float dashInterval;
    private bool dashDir = false;
    private Vector3 dashPos;
    private float followMagicRange;
    public bool nearMode;
    public bool nearModeMagic = false;
    private int atk;
    private int a;
    /// <summary>
    /// Holds the results of the throw-hit sphere cast; hit holds the element being processed.
    /// </summary>
    RaycastHit[] hits;
    RaycastHit hit;
    private Transform magicPrefab;
    private Transform magicInstance;
    private Transform magicGlowPrefab;
    private Transform magicGlowInstance;
    public enemyMagicType magicType;
    private Transform damagePrefab;
    private Transform damageInstance;
    private Transform flashPrefab;
    private Transform flashInstance;
    private Transform flashPrefabNew;
    private Transform flashInstanceNew;
    private ParticleSystem par;
    private ParticleSystem parFall;
    private Transform flashNoBloodPrefab;
    private bool startDefense = false;
    private bool startHurt = false;
    //hit flicker char counter
    private int f;
    private Vector3 fallMove;
    private Transform piecePrefab;
    private Transform pieceInstance;
    //critical dmg control
    public float defRate;
    public float rollRate;
    private float criBuffer = 2;
    private float cri;
    //damage num control
    private int dmg;
    private int stealNum;
    private int stealNumOutfit;
    private tk2dTextMesh textMesh;
    //auto catch
    private float autoCatchRate = 0.7f;
    private float autoCatchRangeX = 0.3f;
    private float autoCatchRangeZ = 0.05f;
    //electric affect (if hurt by skill02)
    private bool firstElectric = true;
    /// <summary>
    /// Each frame while set, Update plays the Electric clip; after 0.2 s it clears the flag and
    /// knocks the enemy down.
    /// </summary>
    private bool electric;
    private float electricTime;
    public bool hpBar_enable = true;
    public Transform hpBarTrans;
    public tk2dUIProgressBar hpBar01;
    public tk2dUIProgressBar hpBar02;
    private bool showBar;
    private bool canHp02 = true;
    /// <summary>
    /// While set, Update sphere-casts every frame in front of the enemy and sends ProcessHpThrowHit
    /// to each collider it hits.
    /// </summary>
    private bool canThrowHit;
    //aniamation renderer
    private Renderer animRender;
    private Transform deadSmokePrefab;
    private Transform deadSmokeInstance;
    private Transform coinPrefab;
    private Transform coinInstance;
    private Transform bijouPrefab;
    private Transform bijouInstance;
    private Transform foodPrefab;
    private Transform foodInstance;
    private SpawnShadow spawnShadow;
    private Transform weaponsItemPrefab;
    private Transform weaponsItemInstance;
    private EnemyWeapons enemyWeapons;
    private Transform iceFreezePrefab;
    private Transform iceFreezeInstance;
    private bool firstFreeze;
    private Transform queryPrefab;
    private Transform angryPrefab;
    private Transform angerEfxPrefab;
    private float roarTime;
    private AudioObject sfxRoar;
    private AudioObject sfxLaugh;
    private Transform runSmokePrefab;
    private Transform runSmokeInstance;
    private Transform runSmokeInstance02;
    private Transform runSmokeInstance03;
    //kill mode object
    public Transform killIconTrans;
    public Animation killIconAnim;
    private bool killMode;
    private bool canKillMode = true;
    private Transform bloodPrefab;
    private Transform bloodInstance;
    private bool killThrow;

    /// <summary>
    /// Drops the cached pool prefabs, pooled-instance handles and scene references when the
    /// component is destroyed. Nothing here despawns or destroys the objects themselves.
    /// </summary>
    void OnDestroy()
    {
        coinPrefab = null;
        bijouPrefab = null;
        foodPrefab = null;
        deadSmokePrefab = null;
        damagePrefab = null;
        flashPrefab = null;
        flashPrefabNew = null;
        iceFreezePrefab = null;
        magicPrefab = null;
        magicGlowPrefab = null;
        smallFirePrefab = null;
        smokePrefab = null;
        weaponsItemPrefab = null;
        enemyHeadPrefab = null;
        queryPrefab = null;
        angryPrefab = null;
        angerEfxPrefab = null;
        runSmokePrefab = null;
        smallFireInstance = null;
        smokeInstance = null;
        magicInstance = null;
        magicGlowInstance = null;
        flashInstance = null;
        flashInstanceNew = null;
        enemyHeadInstance = null;
        coinInstance = null;
        damageInstance = null;
        deadSmokeInstance = null;
        foodInstance = null;
        bijouInstance = null;
        weaponsItemInstance = null;
        iceFreezeInstance = null;
        runSmokeInstance = null;
        runSmokeInstance02 = null;
        runSmokeInstance03 = null;
        gl = null;
        gameLogic = null;
        cameraObj = null;
        cameraCtrl = null;
        cameraShake = null;
        targetObj = null;
        targetTrans = null;
        playerCtrl = null;
        publicAudio = null;
        shareAttr = null;
        boundryLeft = null;
        boundryRight = null;
    }

    void Awake()
    {
        // Needs an object tagged PublicAudio that carries an AudioController, and the result is
        // cast directly.
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
        par = parObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        parFall = parObjFall.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        gl = GameObject.FindWithTag("GameLogic");
        gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));
        // Hard-set here, so it replaces any value from the inspector; Update clamps y to this
        // height.
        groundHeight = 0.1981766f;
        cameraObj = GameObject.FindWithTag("CameraRoot");
        //find intial components
        thisTransform = (Transform)this.gameObject.GetComponent(typeof(Transform));
        // The child EnemyAnim carries the renderer and the BoneAnimation. Its localScale.x sign is
        // read elsewhere as the facing direction.
        thisAnimTrans = transform.Find("EnemyAnim");
        spawnShadow = this.GetComponent<SpawnShadow>();
        moveCtrl = transform.Find("EnemyAnim/Root/MoveCtrl");
        animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
        thisAnim = (BoneAnimation)thisAnimTrans.GetComponent(typeof(BoneAnimation));
        modifyColor = (ModifyColor)this.GetComponent(typeof(ModifyColor));
        sL = (SiegeLogic)this.gameObject.GetComponent(typeof(SiegeLogic));
        enemyWeapons = (EnemyWeapons)this.GetComponent(typeof(EnemyWeapons));
        // With int arguments Random.Range leaves out the upper bound, so r is 0 or 1 and runOrMove
        // is an even coin flip.
        int r = Random.Range(0, 2);
        if (r == 0)
        {
            runOrMove = true;
        }
        else
        {
            runOrMove = false;
        }
    }

    void Start()
    {
        // Target lookups happen in Start, after Awake has cached this object's own components. An
        // object tagged Player must exist, or the GetComponent calls below fail.
        targetObj = GameObject.FindWithTag("Player");
        playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
        shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
        // The Player starts out as the target. Update can later move targetTrans to a friend or
        // back to the Player, and it moves shareAttr with it each time.
        targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        // The scene must hold objects named exactly BoundryLeft and BoundryRight.
        boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
        //spawn object
        coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
        bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
        foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
        deadSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
        damagePrefab = PoolManager.Pools["PublicPool"].prefabs["DamageText"];
        flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        flashNoBloodPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
        bloodPrefab = PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
        piecePrefab = PoolManager.Pools["PublicPool"].prefabs["EnemyHeadPiece"];
        iceFreezePrefab = PoolManager.Pools["PublicPool"].prefabs["IceFreeze"];
        magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
        smallFirePrefab = PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
        smokePrefab = PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];
        weaponsItemPrefab = PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
        enemyHeadPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
        queryPrefab = PoolManager.Pools["PublicPool"].prefabs["Query"];
        angryPrefab = PoolManager.Pools["PublicPool"].prefabs["Angry"];
        angerEfxPrefab = PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
        runSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
        cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));

        // animation settings
        thisAnim["FallDown"].speed = 1.2f;
        thisAnim["Roll"].speed = 1.5f;
        thisAnim["JumpBuffter"].speed = 1.5f;
        // The five other attack clips copy this 1.2, so changing it retimes all six. atkAnimSpeed
        // caches the same value.
        thisAnim["Attack01r"].speed = 1.2f;
        thisAnim["Attack02r"].speed = thisAnim["Attack01r"].speed;
        thisAnim["Attack03r"].speed = thisAnim["Attack01r"].speed;
        thisAnim["Attack01"].speed = thisAnim["Attack01r"].speed;
        thisAnim["Attack02"].speed = thisAnim["Attack01r"].speed;
        thisAnim["Attack03"].speed = thisAnim["Attack01r"].speed;
        atkAnimSpeed = thisAnim["Attack01r"].speed;
        zPosInterval = 0.5f;
        moveInterval = 1.5f;
        posInterval = 1f;
        switchInterval = 2f;
        atkTimeInterval = 1f;
        atkTimeInterval2 = 1f;
        // Random.Range(0, 4) yields 0 to 3, which matches the four entries of posArray.
        atkRandom = Random.Range(0, 4);
        wanderX = Random.Range(0, 4);
        wanderZ = Random.Range(0, 4);
        posArray = new UnityScript.Lang.Array(new object[] { -1, -0.5f, 0.5f, 1 });
    }

    //fall roll
    public virtual System.Collections.IEnumerator Roll()
    {
        // A scale of zero or more maps to +1 and a negative scale to -1; Update multiplies rollX
        // into the roll translation.
        if (thisAnimTrans.localScale.x >= 0)
        { rollX = 1; }
        else
        { rollX = -1; }
        rollTime = Random.Range(0.4f, 0.65f);
        rolling = true;
        yield return new WaitForSeconds(rollTime); //seconds before stop
        rolling = false;
        thisAnim.Stop("Roll");
        thisAnim["JumpBuffter"].speed = 2.5f;
        thisAnim.Play("JumpBuffter");
    }

    
    //dodge roll
    public virtual System.Collections.IEnumerator DodgeRoll()
    {
        // StopCoroutine with a string only stops coroutines that were started through
        // StartCoroutine with that same name.
        StopCoroutine("Attack01");
        StopCoroutine("Attack02");
        StopCoroutine("Attack03");
        StopCoroutine("Magic");
        //set roll to invincible layer
        this.gameObject.layer = 14;
        if (thisAnimTrans.localScale.x >= 0)
        { rollX = 1; }
        else
        { rollX = -1; }
        rollTime = Random.Range(0.4f, 0.65f);
        rolling = true;
        yield return new WaitForSeconds(rollTime); //seconds before stop
        rolling = false;
        thisAnim.Stop("Roll");
        thisAnim["JumpBuffter"].speed = 2.5f;
        thisAnim.Play("JumpBuffter");
        // The layer goes back to 12 in kill mode and to 9 otherwise, whatever layer the object had
        // before the roll.
        if (killMode)
        {
            this.gameObject.layer = 12;
        }
        else
        {
            this.gameObject.layer = 9;
        }
    }

    /// <summary>
    /// Runs the frame in a fixed order: status effects, targeting, throw hits, the isAttack flag,
    /// falling, ground snapping, then the random dash and jump rolls. The dash check reads the
    /// isAttack value computed earlier in the same frame.
    /// </summary>
    void Update()
    {
        if (hpBar_enable) HpBarCtrl();
        // A run-smoke puff fires after each 0.2 s of grounded Dash time. The timer is not cleared
        // when the dash ends, so the next dash may puff sooner.
        if (isGround && thisAnim.IsPlaying("Dash") && canRunSmoke)
        {
            runSmokeTime += Time.deltaTime;
            if (runSmokeTime >= 0.2f)
            {
                runSmokeTime = 0;
                StartCoroutine(RunSmoke());
            }
        }
        if (canDodge) ProcessDodge();


        if (burn)
        {
            burnTime += Time.deltaTime;
            fireTime += Time.deltaTime;
            smokeTime += Time.deltaTime;
            burnHurtTime += Time.deltaTime;
            // Deals one burn tick per second of burning. When hp is above 5 but no more than
            // burnPower, the amount is cut to hp - 5; for example, with burnPower 10 and hp 8 it
            // passes 3. At hp 5 or below nothing is passed.
            if (burnHurtTime >= 1 && gameLogic.skill13Lv > 2)
            {
                burnHurtTime = 0;
                if (hp > gameLogic.burnPower) ProcessHpAdd(gameLogic.burnPower);
                else if (hp > 5 && hp <= gameLogic.burnPower) ProcessHpAdd(hp - 5);
            }


            // Ending the burn clears the timer and restores the tint through ModifyColor.
            if (burnTime >= burnDur)
            {
                burn = false;
                burnTime = 0;
                modifyColor.ColorRecover();
            }
            if (fireTime >= fireInterval)
            {
                // A flame spawns at a small random offset around the body, within ±0.05 on x and
                // ±0.04 on y.
                smallFireInstance = PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.04f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
                if (smallFireInstance != null)
                {
                    // Sets x scale to exactly +1 or -1, which mirrors the flame half the time and
                    // replaces any x scale the pooled instance kept.
                    int r = Random.Range(0, 2);
                    if (r == 0)
                    {
                        int s = 1;
                        Vector3 scale = smallFireInstance.localScale;
                        scale.x = s;
                        smallFireInstance.localScale = scale;
                    }
                    else
                    {
                        int s = -1;
                        Vector3 scale = smallFireInstance.localScale;
                        scale.x = s;
                        smallFireInstance.localScale = scale;
                    }
                    // The flame returns to the pool after 0.466 s, and the local handle is dropped
                    // once it is scheduled.
                    PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);
                    // At 60 fps a gap of 0.15–0.2 s means a new flame about every 9 to 12 frames.
                    fireInterval = Random.Range(0.150f, 0.2f);
                    fireTime = 0;
                    smallFireInstance = null;
                }
            }
            if (smokeTime >= smokeInterval)
            {
                // Smoke spawns slightly above and behind the body, tilted 35 degrees about x.
                smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
                if (smokeInstance != null)
                {
                    float s = smokeInstance.localScale.x;
                    // Scales the puff evenly from its current x scale by a factor of 0.5–0.8. For
                    // example, 1.0 times 0.6 gives 0.6 on every axis, and half the time x is then
                    // negated to mirror it.
                    float n = s * Random.Range(0.5f, 0.8f);
                    smokeInstance.localScale = new Vector3(n, n, n);
                    //random horizontal direction  1.right,2.left
                    int r = Random.Range(0, 2); //0>=r>=1
                    if (r == 0)
                    {
                        float ss = -smokeInstance.localScale.x;
                        Vector3 scale = smokeInstance.localScale;
                        scale.x = ss;
                        smokeInstance.localScale = scale;
                    }
                }
                smokeInterval = (Random.Range(0.06f, 0.08f));
                smokeTime = 0;
                smokeInstance = null;
            }
        }
        // A smoke-only variant with no flames and no damage tick. Its end also hides
        // electricRender.
        if (burn02)
        {
            burnTime += Time.deltaTime;
            smokeTime += Time.deltaTime;

            if (burnTime >= burnDur)
            {
                electricRender.enabled = false;
                burn02 = false;
                burnTime = 0;
                modifyColor.ColorRecover();
            }

            if (smokeTime >= smokeInterval)
            {
                smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
                if (smokeInstance != null)
                {
                    float s = smokeInstance.localScale.x;
                    float n = s * Random.Range(0.5f, 0.8f);
                    smokeInstance.localScale = new Vector3(n, n, n);
                    //random horizontal direction  1.right,2.left
                    int r = Random.Range(0, 2); //0>=r>=1
                    if (r == 0)
                    {
                        float ss = -smokeInstance.localScale.x;
                        Vector3 scale = smokeInstance.localScale;
                        scale.x = ss;
                        smokeInstance.localScale = scale;
                    }
                }
                smokeInterval = (Random.Range(0.06f, 0.08f));
                smokeTime = 0;
                smokeInstance = null;
            }
        }
       

        if (electric)
        {
            // firstElectric makes this setup run once per shock: it cancels attack, throw, fall
            // and kill coroutines, stops jump movement and plays a hurt or death cry.
            if (firstElectric)
            {
                modifyColor.ColorRecover();
                StopCoroutine("Attack01");
                StopCoroutine("Attack02");
                StopCoroutine("Attack03");
                StopCoroutine("Magic");
                StopCoroutine("Throw");
                StopCoroutine("AllowAtk");
                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallThrow");
                StopCoroutine("ApplyDamageFallThrowHit");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("ApplyDamageFallDeadThrow");
                StopCoroutine("ApplyDamageFallDeadThrowHit");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");
                StopCoroutine("KillFallDead");
                // Both jump components are set to zero, so a shock cancels any sideways jump
                // motion.
                JumpMoveX(0);
                JumpMoveZ(0);
                // Random.value lies between 0 and 1, so each of the two cries plays about half the
                // time, in its stage variant when stageSFX is set.
                float randomR = Random.value;
                if (randomR >= 0.5f)
                {
                    if (stageSFX)
                        AudioController.Play("StageEnemyHurt");
                    else
                        AudioController.Play("EnemyHurt");
                }
                else
                {
                    if (stageSFX)
                        AudioController.Play("StageEnemyDead");
                    else
                        AudioController.Play("EnemyDead");
                }
                firstElectric = false;
            }
            // These flags are cleared on every shocked frame, so the Fall and FallDead coroutines
            // further down are not started while the shock lasts.
            fall = false;
            fallAlive = false;
            fallDead = false;
            verticalSpeed = 0;
            thisAnim.Play("Electric");
            electricTime += Time.deltaTime;

            // A shock lasts 0.2 s of accumulated time, about 12 frames at 60 fps.
            if (electricTime >= 0.2f)
            {
                electricTime = 0;
                electric = false;
                // The knockdown coroutine is skipped while a Cought clip is playing. Otherwise
                // remaining hp decides between FallThrow and FallThrowDead.
                if (!(thisAnim.IsPlaying("Cought") || thisAnim.IsPlaying("Cought02")))
                {
                    if (hp > 0)
                        StartCoroutine(FallThrow());
                    else
                        StartCoroutine(FallThrowDead());
                }
                // Fall02 plays with StopAll in either case. Burn02 is then called with 4, and
                // firstElectric is re-armed so the next shock repeats the setup.
                thisAnim.Play("Fall02", PlayMode.StopAll);
                firstElectric = true;
                Burn02(4); ;
            }
        }

        // Roll speed is rollX times 0.7 units per second. At 60 fps with rollX = 1, that moves the
        // enemy about 0.0117 on x each frame.
        if (!fallAlive && !fallDead && rolling)
        {
            thisTransform.Translate(new Vector3(rollX, verticalSpeed, 0) * Time.deltaTime * 0.7f);
            thisAnim.Play("Roll");
        }
        // While the Jump clip plays, the enemy moves by jumpX, verticalSpeed and jumpZ scaled by
        // 0.2 per second.
        if (thisAnim.IsPlaying("Jump"))
            thisTransform.Translate(new Vector3(jumpX, verticalSpeed, jumpZ) * Time.deltaTime * 0.2f);

        if (Input.GetKeyDown("1"))
            KillModeTrue();

        // If the current target has no hp left, or no friends remain, the target goes back to the
        // Player.
        if (shareAttr != null && shareAttr.hp <= 0)
        {
            selectPlayer = true;
        }

        //if oldfriend joined, the friend be killed,
        if (gameLogic.friendCount <= 0)
        {
            selectPlayer = true;
        }

        if (selectPlayer)
        {
            targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
            shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
            selectPlayer = false;
        }

        if (selectFriend && gameLogic.friendCount > 0)
        {
            // Picks a slot from 0 to 4 in gameLogic.friends. An empty slot leaves selectFriend
            // set, so another slot is tried on the next frame.
            int r = Random.Range(0, 5);
            if (gameLogic.friends[r] != null)
            {
                targetTrans = (Transform)gameLogic.friends[r].gameObject.GetComponent(typeof(Transform));
                shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));
                selectFriend = false;
            }
        }

        if (canThrowHit)
        {
            // A positive x scale casts toward -x and any other scale toward +x. The cast is a
            // sphere of radius 0.04 swept 0.02, with a 0.1 green debug line for the editor.
            if (thisAnimTrans.localScale.x > 0)
            {
                hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.left, 0.02f, throwHitMask.value);
                Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(-0.1f, 0, 0), Color.green, 1);
                for (int i = 0; i < hits.Length; i++)
                {
                    hit = hits[i];
                    // DontRequireReceiver lets colliders without a ProcessHpThrowHit handler be
                    // skipped without an error.
                    hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                hits = Physics.SphereCastAll(thisTransform.position, 0.04f, Vector3.right, 0.02f, throwHitMask.value);
                Debug.DrawLine(thisTransform.position, thisTransform.position + new Vector3(0.1f, 0, 0), Color.green, 1);
                for (int i = 0; i < hits.Length; i++)
                {
                    hit = hits[i];
                    hit.collider.SendMessage("ProcessHpThrowHit", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // While knocked down, leaving the ground sets jumped, and an object on layer 9 is moved to
        // layer 22.
        if (fallAlive || fallDead)
        {
            if (!isGround)
                jumped = true;
            if (gameObject.layer == 9)
                gameObject.layer = 22;
        }

        // Any of these clips counts as busy. isAttack then blocks the dash timer below.
        if (thisAnim.IsPlaying("Roll") || thisAnim.IsPlaying("Defense") || thisAnim.IsPlaying("DefenseR") ||
            thisAnim.IsPlaying("Attack01r") || thisAnim.IsPlaying("Attack01") || thisAnim.IsPlaying("Attack02r") || thisAnim.IsPlaying("Attack02") || thisAnim.IsPlaying("Attack03r") || thisAnim.IsPlaying("Attack03") || thisAnim.IsPlaying("Attack04") ||
            thisAnim.IsPlaying("Hurt01") || thisAnim.IsPlaying("Hurt02") || thisAnim.IsPlaying("Hurt03") || thisAnim.IsPlaying("Hurt04") ||
            thisAnim.IsPlaying("Jump") || thisAnim.IsPlaying("JumpBuffter") ||
            thisAnim.IsPlaying("Electric") || thisAnim.IsPlaying("Freeze01") || thisAnim.IsPlaying("Freeze02") ||
            thisAnim.IsPlaying("HurtR") || thisAnim.IsPlaying("HurtRR") || thisAnim.IsPlaying("FallDown") || thisAnim.IsPlaying("FallDownDead") || thisAnim.IsPlaying("Fall01") || thisAnim.IsPlaying("Fall02") ||
            thisAnim.IsPlaying("throwR") || thisAnim.IsPlaying("throw") || thisAnim.IsPlaying("Laugh") || thisAnim.IsPlaying("Roar") || thisAnim.IsPlaying("Scare") ||
            thisAnim.IsPlaying("MagicR") || thisAnim.IsPlaying("Magic") || thisAnim.IsPlaying("Cought") || thisAnim.IsPlaying("Cought02") ||
            thisAnim.IsPlaying("KillShake") || thisAnim.IsPlaying("KillShake02") || thisAnim.IsPlaying("KillDead") || thisAnim.IsPlaying("KillFall") || thisAnim.IsPlaying("Kill04"))
        {
            isAttack = true;
        }
        else
        {
            isAttack = false;
        }

        //Animation Move
        if (!fallAlive && !fallDead && !fall)
            AnimMove();


        // StartCoroutine runs on each frame the flag holds, so a new Fall or FallDead coroutine
        // begins every frame until the flag is cleared.
        if (fallAlive)
            StartCoroutine(Fall());

        if (fallDead)
            StartCoroutine(FallDead());

        if (fallAlive || fallDead)
            testTime += Time.deltaTime;

        // At or below groundHeight the enemy is clamped to that height and loses its vertical
        // speed. If it was jumping, it plays the landing clip at 1.5 speed with the fall and
        // footstep sounds.
        if (thisTransform.position.y <= groundHeight)
        {
            isGround = true;
            verticalSpeed = 0;
            var fTT = groundHeight;
            var fT = thisTransform.position;
            fT.y = fTT;
            thisTransform.position = fT;
            if (thisAnim.IsPlaying("Jump"))
            {
                thisAnim["JumpBuffter"].speed = 1.5f;
                thisAnim.Play("JumpBuffter");
                AudioController.Play("FallGround");
                AudioController.Play("FootStep");
            }
            // A pending jump attack resolves on landing through Attack04 and is cleared first so
            // it fires once.
            if (jumpAtk)
            {
                jumpAtk = false;
                Attack04();
            }
        }
        if (thisTransform.position.y > groundHeight)
        {
            isGround = false;
        }

        // The dash timer only runs while the enemy is idle: not falling, not busy, not dashing and
        // with no pending jump attack.
        if (!fall && !isAttack && !dash && !dashDir && !jumpAtk)
        {
            dashTime += Time.deltaTime;
            if (dashTime >= dashInterval)
            {
                // Each time the timer is checked it has a 70% chance to act, split evenly between
                // the two dashes. dashTime is reset only when it acts, so a miss rolls again on
                // the next frame. A straight dash also needs an x gap of at least 0.25 and a z gap
                // under 0.25 to the target.
                float s = Random.value;
                if (s > 0.3f)
                {
                    int r = Random.Range(0, 2);
                    if (r == 0)
                        if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) >= 0.25f &&
                        Mathf.Abs(thisTransform.position.z - targetTrans.position.z) < 0.25f)
                            StartCoroutine(DashStart());

                    if (r == 1)
                        StartCoroutine(DashDirStart());
                    dashTime = 0;
                }
            }
        }

        //distance specifically leave enough space for dash
        if (!dash && !dashDir)
            if (Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.5f)
            {
                // The jump timer only runs while the enemy is within 0.5 of the target on x and
                // not dashing.
                jumpTime += Time.deltaTime;
                if (jumpTime >= jumpInterval)
                {
                    // 80% of checks pass, and half of those call JumpAttack, about 40% in all. The
                    // timer resets on any pass, even when no jump is made, while a failed roll
                    // retries on the next frame.
                    float s = Random.value;
                    if (s <= 0.8f)
                    {
                        int r = Random.Range(0, 2);
                        if (r == 0)
                            JumpAttack();
                        jumpTime = 0;
                    }
                }
            }


    }
}
