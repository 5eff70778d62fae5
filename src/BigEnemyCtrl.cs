/*
 * Drives one large enemy through its scene lifetime: Awake and Start cache scene objects, pooled
 * effect prefabs and animation speeds, then Update and LateUpdate run its per-frame behaviour.
 * Update handles the health bar, run smoke, burn and electric effects, target choice, the isAttack
 * flag from the playing clip, ground clamping and the random dash and jump-attack timers.
 * LateUpdate pins a caught target to a bone, runs dashes and rushes, applies gravity and landings,
 * then checks the stage bounds. The two passes share flags such as fall, fallAlive, fallDead,
 * dash, dashDir, jumpAtk and jump, and the jump methods only set speeds and request flags that
 * LateUpdate consumes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]

public partial class BigEnemyCtrl : MonoBehaviour
{
	
	public bool cutThru = false;
	
	public bool atkStart = false;
	
	/// <summary>
	/// Floor height on Y. Awake sets it, and Update snaps the enemy back to it and marks isGround
	/// whenever position.y drops to or below it.
	/// </summary>
	public float groundHeight;
	
	public float shadowRot;
	
	public  int hp;
	
	public  int maxHp;
	
	public  int oldHp;
	
	public  string headName;
	
	public  bool headUseBloody;
	
	public  LayerMask hitMask;
	
	public  Renderer electricRender;
	

	public  GameObject parObj;
	
	public  GameObject parObjFall;
	
	public  GameObject targetObj;
	
	   ShareAttr shareAttr;
	
	public GameObject gl;
	
	public  GameObject cameraObj;                  
	 CameraCtrl cameraCtrl;
	  CameraShake cameraShake;
	  ModifyColor modifyColor;
	
	public Renderer faceRenderer;
	
	                    
	
	public  float moveSpeed;
	
	public float jumpSpeed;
	
	public float jumpSpeed2;
	
	    /// <summary>
	    /// LateUpdate subtracts gravity from verticalSpeed only while this is true and the enemy is
	    /// airborne.
	    /// </summary>
	    bool useGrav = true;
	
	/// <summary>
	/// ReBound acts only while this is true, and it clears the flag after reversing fallX once
	/// during a fall.
	/// </summary>
	public bool reBound = true;
	
	    Transform enemyHeadPrefab;
	
	    Transform enemyHeadInstance;
	
	    float fallSpeedx;
	
	    float fallSpeedz;
	
	    /// <summary>
	    /// Horizontal fall drift; ReBound negates it when a falling enemy crosses a stage boundary.
	    /// </summary>
	    float fallX;
	
	public  float gravity;
	
	public  bool isGround;                      //是否位于地面
	
	public  bool fallAlive;                   
	
	public  bool fall;
	
	public  bool fallDead;
	
	public  bool fallAnim;
	
	    /// <summary>
	    /// Set while falling and airborne; LateUpdate pairs it with fallCounting to handle a
	    /// landing once per bounce.
	    /// </summary>
	    bool jumped;
	
	public bool ai = true;
	
	public float testTime;

	
	/// <summary>
	/// LateUpdate decrements this on each counted landing.
	/// </summary>
	public int fallCount;
	
	     /// <summary>
	     /// One-shot requests read by LateUpdate: jump only takes effect on the ground, jumpAir
	     /// takes effect anywhere, and both are cleared once used.
	     /// </summary>
	     bool jump, jumpAir;
	 bool fallCounting;
	     
	/// <summary>
	/// Shared by the Jump-clip translation in Update and the gravity step in LateUpdate; grounding
	/// resets it to zero.
	/// </summary>
	public float verticalSpeed;
	
	public float limitRange;
	
	public float dodgeRange;
	
	public float followStopRange;
	
	public float followRange;
	
    public Transform targetTrans;                    
	    PlayerCtrl_Touch playerCtrl;
	
	public Transform thisTransform;
	
	public Transform moveCtrl;
	
	GameLogic gameLogic;
    Renderer thisRender;
    SmoothMoves.BoneAnimation thisAnim;
    public Transform thisAnimTrans;
	
	Vector3 movement, animMove;
	                  
	 SiegeLogic sL;

	int atkRandom;

	float zPosInterval, moveInterval, posInterval, switchInterval;
	
	  /// <summary>
	  /// Holds the four offsets -1, -0.5, 0.5 and 1, filled in Start.
	  /// </summary>
	  UnityScript.Lang.Array posArray;
	 float atkTimeInterval, atkTimeInterval2;
	
	 bool firstDead = true;

	
	   bool behead;

	
	public  bool atkMode;
	public  bool siegeLeft01;
	public  bool siegeLeft02;
	public  bool siegeRight01;
	public  bool siegeRight02;
	
	
	
	
	
	
	 string state_Jink = "Jink", state_Wander = "Wander", state_Follow = "Follow";
	public  string state;
	
	public bool canMove = true;
	 bool runOrMove;
	
	 /// <summary>
	 /// Recomputed every Update from the list of playing clips; while true, LateUpdate skips
	 /// ProcessAnimation and Update skips the dash timer.
	 /// </summary>
	 bool isAttack = false;                                                       //是否攻击中
	public float atkTime = 0, atkTime2 = 0;                                 

	 
	    float moveSwitchTime;
	 float moveTime, zPosTime, zPos, posTime;
	   int wanderX, wanderZ;
	 float atkAnimSpeed;

    float jumpX,jumpZ;
    AudioController publicAudio;
    AudioController thisAudio;



    bool selectPlayer;
    bool selectFriend;




    [System.NonSerialized]
    bool burn;
    /// <summary>
    /// Afterburn state that shares burnTime, burnDur and smokeTime with burn but spawns only smoke;
    /// when it ends it also hides electricRender.
    /// </summary>
    bool burn02;
    float burnTime;
    float burnDur;
    float fireTime;
    /// <summary>
    /// Seconds between fire sprites; rerolled to 0.15–0.2 after each spawn.
    /// </summary>
    float fireInterval = 0.3f;
    float smokeTime;
    /// <summary>
    /// Seconds between smoke puffs; rerolled to 0.06–0.08 after each spawn.
    /// </summary>
    float smokeInterval = 0.06f;

    Transform smallFirePrefab;
    Transform smallFireInstance;
    Transform smokePrefab;
    Transform smokeInstance;

     float burnHurtTime;


     float runSmokeTime;
    public bool canRunSmoke = true;
    public bool canRunWater;

     Transform boundryLeft;
     Transform boundryRight;

     #region jump
     /// <summary>
     /// Accumulates while the enemy is within 0.5 of its target on X, and is compared against
     /// jumpInterval.
     /// </summary>
     float jumpTime;
     float jumpInterval;
     /// <summary>
     /// Set by JumpAttack; the first grounded Update after it clears the flag and calls Smash, and
     /// it also blocks the dash timer while set.
     /// </summary>
     bool jumpAtk;
    #endregion

    #region catch
    int i;
    #endregion

    #region dash
    bool dash;
    /// <summary>
    /// Grows while the enemy is idle and is compared with dashInterval to decide when to roll for a
    /// dash.
    /// </summary>
    float dashTime;
    float dashInterval;
    bool dashDir;
    Vector3 dashPos;



    #endregion

    #region nearMode
    public bool nearMode;
    #endregion
    

    #region Atk

     int a;
     RaycastHit[] hits;
     RaycastHit hit;
     int atk;
    #endregion

    #region catching
    /// <summary>
    /// While true, LateUpdate moves targetTrans so it follows catchingTrans.
    /// </summary>
    bool catching;
    public Transform catchingTrans;
    #endregion

    #region FallThrow
    /// <summary>
    /// While true, LateUpdate starts a RushCast coroutine every 0.15 seconds.
    /// </summary>
    bool rushAtk;
    float rushAtkTime;

     Transform dashEfxPrefab;
     Transform dashEfxInstance;

    #endregion
    #region Fall
     Collider[] hitsC;
     Collider hitC;
    #endregion


     Transform fallSmashSmokePrefab;
     Transform fallSmashSmokeInstance;


    
    Transform damagePrefab;
    Transform damageInstance;
    Transform flashPrefab;
    Transform flashInstance;

    Transform flashPrefabNew;
    Transform flashInstanceNew;

    
     ParticleSystem par;
     ParticleSystem parFall;

    #region Fall
     int f;
     Vector3 fallMove;
    #endregion





    Transform piecePrefab;
    Transform pieceInstance;
    public float defRate;
    float criBuffer = 2;


     float cri;
     int dmg;
     int stealNum;
     int stealNumOutfit;
    tk2dTextMesh textMesh;
    Transform bloodPrefab;
    Transform bloodInstance;

    #region electric
    /// <summary>
    /// Makes the cancellation of attack, rush, catch and fall coroutines run only on the first
    /// frame of the electric state; it is set back to true when that state ends.
    /// </summary>
    [System.NonSerialized]
    bool firstElectric = true;
    [System.NonSerialized]
    bool electric;

    float electricTime;
    #endregion


    #region Hp

    /// <summary>
    /// Update calls HpBarCtrl each frame only while this is true.
    /// </summary>
    bool hpBar_enable = true;


    public Transform hpBarTrans;
    
    public tk2dUIProgressBar hpBar01;
    public tk2dUIProgressBar hpBar02;
    
    bool showBar;
    bool canHp02 = true;
    #endregion
    
    
    
    

    
    

    Renderer animRender;
    Transform deadSmokePrefab;
    Transform deadSmokeInstance;
    Transform coinPrefab;
    Transform coinInstance;
    Transform bijouPrefab;
    Transform bijouInstance;
    Transform foodPrefab;
    Transform foodInstance;
    SpawnShadow spawnShadow;

    Transform  weaponsItemPrefab;
    Transform weaponsItemInstance;

    EnemyWeapons enemyWeapons;

    Transform queryPrefab;
    Transform angryPrefab;
    Transform angerEfxPrefab;
    float roarTime;

    Transform runSmokePrefab;
    Transform runSmokeInstance;
    Transform runSmokeInstance02;
    Transform runSmokeInstance03;

    /// <summary>
    /// Needs objects tagged PublicAudio, Audio, GameLogic and CameraRoot, plus a child named
    /// EnemyAnim holding a Renderer and a BoneAnimation, and assigned parObj and parObjFall holding
    /// ParticleSystems.
    /// </summary>
    public void Awake()
    {
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
        thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));



        par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem));
        parFall = (ParticleSystem)parObjFall.GetComponent(typeof(ParticleSystem));

        gl = GameObject.FindWithTag("GameLogic");
        gameLogic = (GameLogic)gl.GetComponent(typeof(GameLogic));

        groundHeight = 0.1981766f;

        cameraObj = GameObject.FindWithTag("CameraRoot");
        thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
        thisAnimTrans = transform.Find("EnemyAnim");

        spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));

        moveCtrl = transform.Find("EnemyAnim/Root/MoveCtrl");

        animRender = (Renderer)thisAnimTrans.GetComponent(typeof(Renderer));
        thisAnim = (SmoothMoves.BoneAnimation)thisAnimTrans.GetComponent(typeof(SmoothMoves.BoneAnimation));
        modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));
        sL = (SiegeLogic)gameObject.GetComponent(typeof(SiegeLogic));
        enemyWeapons = (EnemyWeapons)GetComponent(typeof(EnemyWeapons));

        // The integer overload of Random.Range excludes its maximum, so num is 0 or 1 and
        // runOrMove gets an even chance of each value.
        int num = Random.Range(0, 2);
        if (num == 0)
            runOrMove = true;
        else
            runOrMove = false;

    }

    /// <summary>
    /// Runs after Awake, so it can use cameraObj and thisAnim cached there; the player object must
    /// carry PlayerCtrl_Touch and ShareAttr.
    /// </summary>
    public void Start()
    {
        targetObj = GameObject.FindWithTag("Player");
        playerCtrl = (PlayerCtrl_Touch)targetObj.GetComponent(typeof(PlayerCtrl_Touch));
        shareAttr = (ShareAttr)targetObj.GetComponent(typeof(ShareAttr));
        targetTrans = (Transform)targetObj.GetComponent(typeof(Transform));

        // LateUpdate compares position.x against these two objects every frame, so both must exist
        // in the scene.
        boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		
		// Prefabs are looked up by name in the PoolManager pools and later spawned and despawned
		// through the same pools.
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
        bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
        foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
        deadSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];

		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
        flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        bloodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
        piecePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["EnemyHeadPiece"];


        smallFirePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["SmallFire"];
        smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FireMagicSmoke"];



        weaponsItemPrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
        queryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
        angryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];

        angerEfxPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];


        runSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["RunSmoke"];
		fallSmashSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		
        
        
        
        
        
        
        

        cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));

        // All six attack clips copy Attack01R's speed, so changing that one value retunes every
        // attack; atkAnimSpeed keeps a copy of it.
        thisAnim["FallDown"].speed = 1;
        thisAnim["CatchR"].speed = 1.5f;

		thisAnim["Attack01R"].speed = 1;
        thisAnim["Attack02R"].speed = thisAnim["Attack01R"].speed;
        thisAnim["Attack03R"].speed = thisAnim["Attack01R"].speed;

        thisAnim["Attack01"].speed = thisAnim["Attack01R"].speed;
        thisAnim["Attack02"].speed = thisAnim["Attack01R"].speed;
        thisAnim["Attack03"].speed = thisAnim["Attack01R"].speed;



        atkAnimSpeed = thisAnim["Attack01R"].speed;
        

        
        zPosInterval = 0.5f; moveInterval = 1.5f; posInterval = 1; switchInterval = 2;

        atkTimeInterval = 1;
        atkTimeInterval2 = 1;

        // Each roll is 0 to 3 inclusive, since the integer range excludes 4.
        atkRandom =Random.Range(0,4);
        wanderX =Random.Range(0,4);
        wanderZ = Random.Range(0, 4);

        posArray = new UnityScript.Lang.Array(new object[] { -1, -0.5f, 0.5f, 1 });
        
        
    }

    /// <summary>
    /// Order matters here: the grounded check runs after the fall coroutines and before the dash
    /// and jump-attack timers, so those timers see this frame's isGround.
    /// </summary>
    public void Update()
    {
        

		if (hpBar_enable)
			HpBarCtrl();

        

        // While dashing on the ground, a RunSmoke coroutine starts every 0.2 seconds.
        if(isGround && thisAnim.IsPlaying("Dash") && canRunSmoke)
        {
            runSmokeTime += Time.deltaTime;

            if(runSmokeTime >= 0.2f)
            {
                runSmokeTime = 0;
                StartCoroutine(RunSmoke());
            }

        }

        if (burn)
        {
            burnTime += Time.deltaTime;

            fireTime += Time.deltaTime;
            smokeTime += Time.deltaTime;

            burnHurtTime += Time.deltaTime;
            // Burn damage is applied once per second only when skill13Lv is above 2. ProcessHpAdd
            // gets burnPower while hp exceeds it, otherwise hp − 5 while hp is above 5; for
            // example hp 8 with burnPower 10 passes 3, and at hp 5 or below nothing is passed.
            if (burnHurtTime >= 1 && gameLogic.skill13Lv > 2)
            {
                burnHurtTime = 0;

                if (hp > gameLogic.burnPower)
                    ProcessHpAdd(gameLogic.burnPower);
                else if (hp > 5 && hp <= gameLogic.burnPower)
                    ProcessHpAdd(hp - 5);
            }



            // The burn ends once burnTime reaches burnDur, and ColorRecover restores the tint.
            if( burnTime >= burnDur)
            {
                burn = false;
                burnTime = 0;
                modifyColor.ColorRecover();

            }

            if(fireTime >= fireInterval)
            {
                // A fire sprite is spawned within ±0.05 on X and ±0.04 on Y of the enemy, mirrored
                // at random, and handed back to the pool after 0.466 seconds.
                smallFireInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smallFirePrefab, thisTransform.position + new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.04f, 0.04f), 0), Quaternion.Euler(0, 0, 0));
                if (smallFireInstance != null)
                {
                    int num = Random.Range(0, 2);
                    if (num == 0)
                    {
                        int i_dir = 1;
                        Vector3 scaleDir = smallFireInstance.localScale;
                        scaleDir.x = i_dir;
                        smallFireInstance.localScale = scaleDir;
                    }
                    else
                    {
                        int i_dir = -1;
                        Vector3 scaleDir = smallFireInstance.localScale;
                        scaleDir.x = i_dir;
                        smallFireInstance.localScale = scaleDir;
                    }


                    PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smallFireInstance, 0.466f);

                    fireInterval = Random.Range(0.15f, 0.2f);
                    fireTime = 0;

                    // The reference is dropped because the pool now owns the instance.
                    smallFireInstance = null;
                }
                
            }

            if(smokeTime >= smokeInterval)
            {
                // Each smoke puff is scaled to 0.5–0.8 of its current X scale on all axes, and
                // half of them are mirrored on X.
                smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f,0.1f), Quaternion.Euler(35, 0, 0));
                if(smokeInstance != null)
                {
                    float i = smokeInstance.localScale.x;
                    float j = i * Random.Range(0.5f, 0.8f);

                    smokeInstance.localScale = new Vector3(j, j, j);

                    int num = Random.Range(0, 2);
                    if(num == 0)
                    {
                        float a = - smokeInstance.localScale.x;
                        Vector3 scale = smokeInstance.localScale;
                        scale.x = a;
                        smokeInstance.localScale = scale;
                    }

                    smokeInstance = null;
                }

                smokeInterval = Random.Range(0.06f, 0.08f);
                smokeTime = 0;
            }


        }

        
        if(burn02)
        {
            burnTime += Time.deltaTime;
            smokeTime += Time.deltaTime;

            if (burnTime >= burnDur)
            {
                // When the afterburn times out, the electric overlay renderer is hidden along with
                // the colour reset.
                electricRender.enabled = false;
                burn02 = false;
                burnTime = 0;
                modifyColor.ColorRecover();
            }

            if (smokeTime >= smokeInterval)
            {
                smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, thisTransform.position + new Vector3(Random.Range(-0.02f, 0.02f), 0.05f, 0.1f), Quaternion.Euler(35, 0, 0));
                if (smokeInstance != null)
                {
                    float i = smokeInstance.localScale.x;
                    float j = i * Random.Range(0.5f, 0.8f);

                    smokeInstance.localScale = new Vector3(j, j, j);

                    int num = Random.Range(0, 2);
                    if (num == 0)
                    {
                        float a = -smokeInstance.localScale.x;
                        Vector3 scale = smokeInstance.localScale;
                        scale.x = a;
                        smokeInstance.localScale = scale;
                    }

                    smokeInstance = null;
                }

                smokeInterval = Random.Range(0.06f, 0.08f);
                smokeTime = 0;
            }
        }


        // Electric stun: on its first frame it cancels attacks, rush, catch and fall coroutines by
        // name. StopCoroutine with a string only stops coroutines that were started with that
        // string.
        if ((electric))
        {

            if (firstElectric)
            {
                modifyColor.ColorRecover();



                StopCoroutine("Attack01");
                StopCoroutine("Attack02");
                StopCoroutine("Attack03");

                StopCoroutine("Rush");
                rushAtk = false;

                if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
                {
                    PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                    dashEfxInstance = null;
                }

                StopCoroutine("Catch");

                
                StopCoroutine("AllowAtk");

                StopCoroutine("ApplyDamageFall");
                StopCoroutine("ApplyDamageFallDead");
                StopCoroutine("FallThrow");
                StopCoroutine("FallThrowDead");

                firstElectric = false;
            }

            // Each frame of the stun clears the fall flags and vertical speed, so the enemy hangs
            // in place playing Electric.
            fall = false;


            fallAlive = false;
            fallDead = false;
            verticalSpeed = 0;

            thisAnim.Play("Electric");

            electricTime += Time.deltaTime;

            // After 0.2 seconds the stun ends with a knock-down, FallThrow if hp remains or
            // FallThrowDead otherwise, then starts a 2.5 second afterburn through Burn02.
            if (electricTime >= 0.2f)
            {
                electricTime = 0;
                electric = false;

                if(hp>0)
                StartCoroutine("FallThrow");
                else
                StartCoroutine("FallThrowDead");



                thisAnim.Play("Fall02",PlayMode.StopAll);
                firstElectric = true;


                Burn02(2.5f);
            }

            
        }




        // Jump arc: while the Jump clip plays, the enemy moves by (jumpX, verticalSpeed, jumpZ)
        // scaled by 0.2 each second. With verticalSpeed 1.6 and a 0.02 s frame, it rises 0.0064.
        if (thisAnim.IsPlaying("Jump")) //跳跃曲线
            thisTransform.Translate(new Vector3(jumpX, verticalSpeed, jumpZ) * Time.deltaTime * 0.2f);



        // Falls back to the player when the current target's hp is gone or no friends remain.
        if (shareAttr != null && shareAttr.hp <= 0)
            selectPlayer = true;



        if (gameLogic.friendCount <= 0)
            selectPlayer = true;


        if (selectPlayer)
        {
            targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
            shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));

            selectPlayer = false;
        }






        // Picks a random slot 0–4 of gameLogic.friends and keeps retrying on later frames until it
        // hits a non-null entry.
        if (selectFriend && gameLogic.friendCount>0)
        {
            int a = Random.Range(0, 5);

            if (gameLogic.friends[a] != null)
            {
                targetTrans = (Transform)gameLogic.friends[a].gameObject.GetComponent(typeof(Transform));
                shareAttr = (ShareAttr)targetTrans.gameObject.GetComponent(typeof(ShareAttr));

                selectFriend = false;
            }
        }




        if (fallAlive || fallDead)
        {
            if (!isGround)
                jumped = true;


            // A falling enemy moves from layer 9 to layer 22.
            if (gameObject.layer == 9)
                gameObject.layer = 22;
        }

        //动画状态
        if (thisAnim.IsPlaying("Attack01R") || thisAnim.IsPlaying("Attack01") ||
			
            thisAnim.IsPlaying("Attack02R") || thisAnim.IsPlaying("Attack02") ||
            thisAnim.IsPlaying("Attack03R") || thisAnim.IsPlaying("Attack03") ||
			
			thisAnim.IsPlaying("JumpR") || thisAnim.IsPlaying("Jump") ||
			thisAnim.IsPlaying("Smash") || 
			
            thisAnim.IsPlaying("FallDown") ||
            thisAnim.IsPlaying("FallDownBuffer") || thisAnim.IsPlaying("FallDownRush") ||
            thisAnim.IsPlaying("FallDownDead") ||
            thisAnim.IsPlaying("Fall01") || thisAnim.IsPlaying("Fall02") ||
			
			thisAnim.IsPlaying("CatchR") || thisAnim.IsPlaying("Catch") ||
			thisAnim.IsPlaying("ThrowR") || thisAnim.IsPlaying("Throw") ||
			
            thisAnim.IsPlaying("Rush") || thisAnim.IsPlaying("RushBuffer")||

        thisAnim.IsPlaying("Roar")||
        thisAnim.IsPlaying("Electric"))
			
            
            
        {
            isAttack = true;
        }
        else
        {
            isAttack = false;
        }



        // Normal movement is skipped while any fall state is active.
        if (!fallAlive && !fallDead && !fall)
            AnimMove();

        // A new Fall or FallDead coroutine is started on every frame that its flag stays set.
        if (fallAlive)
            StartCoroutine(Fall());

        if (fallDead)
            StartCoroutine(FallDead());


        if(fallAlive || fallDead)
        testTime += Time.deltaTime;


        if(thisTransform.position.y <= groundHeight)
        {
            isGround = true;
            verticalSpeed = 0;

            Vector3 pos = thisTransform.position;
            pos.y = groundHeight;
            thisTransform.position = pos;

            // Landing after a jump attack triggers the Smash follow-up exactly once, because
            // jumpAtk is cleared first.
            if (jumpAtk)
            {
                jumpAtk = false;
                Smash();
            }
        }

        if (thisTransform.position.y > groundHeight)
        isGround = false;



        // Dash timer for an idle enemy. When it reaches dashInterval, a 70% roll (Random.value >
        // 0.3) picks between DashStart, which needs a gap of at least 0.25 on X or Z, and
        // DashDirStart. The timer resets only when the roll succeeds, so a failed roll is retried
        // on the next frame.
        if (!fall && !isAttack && !dash && !dashDir && !jumpAtk)
        {
            dashTime += Time.deltaTime;

            if (dashTime >= dashInterval)
            {
                float i = Random.value;
                if (i > 0.3f)
                {
                    int num = Random.Range(0, 2);

                    if (num == 0)
						if(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) >= 0.25f || Mathf.Abs(thisTransform.position.z - targetTrans.position.z) >= 0.25f)
                        StartCoroutine("DashStart");

                    if (num == 1)
                        StartCoroutine("DashDirStart");


                    dashTime = 0;
                }
            }
        }

        

        
        // Jump-attack timer, running only when the enemy is within 0.5 of the target on X and not
        // dashing. Once jumpInterval is reached, a 20% roll and then a coin flip give a 10% chance
        // per frame of calling JumpAttack. The timer resets after the 20% roll even if the coin
        // flip fails.
        if (!dash && !dashDir)
			if(Mathf.Abs(thisTransform.position.x - targetTrans.position.x) <= 0.5f)
        {
            jumpTime += Time.deltaTime;

            if (jumpTime >= jumpInterval)
            {
                float j = Random.value;

                if (j > 0.8f)
                {
                    int num = Random.Range(0, 2);

                    if (num == 0)
                        JumpAttack();

                    jumpTime = 0;
                }
            }
        }

        

    }

    /// <summary>
    /// Runs after every Update, so positions written here override the movement done earlier in the
    /// frame.
    /// </summary>
    public void LateUpdate()
    {
        if (catching)
        {
            // The caught target copies the bone's X and sits 0.0551478 below it; its Z matches the
            // enemy below a height of 0.25 and is pushed 0.093813 further when higher.
            Vector3 pos = targetTrans.position;
            pos.x = catchingTrans.position.x;
            targetTrans.position = pos;

            float a = catchingTrans.position.y - 0.0551478f;
            pos = targetTrans.position;
            pos.y = a;
            targetTrans.position = pos;

            if (targetTrans.position.y < 0.25f)
            {
                pos = targetTrans.position;
                pos.z = thisTransform.position.z;
                targetTrans.position = pos;
            }
            else
            {
                pos = targetTrans.position;
                pos.z = thisTransform.position.z + 0.093813f;
                targetTrans.position = pos;
            }
        }


        // DoRoar is called every frame, whatever the state.
        DoRoar();


        // Dashes replay the Dash clip and advance movement each frame unless the enemy is in a
        // fall.
        if (!fall)
        {
            if (dash ) 
            {
                thisAnim.Play("Dash",PlayMode.StopAll);
                Dash();

            }

            if (dashDir)
            {
                DashDir();
                thisAnim.Play("Dash", PlayMode.StopAll);

            }
        }

        if(rushAtk)
        {
            rushAtkTime += Time.deltaTime;
            if(rushAtkTime >=0.15f)
            {
                rushAtkTime = 0;
                StartCoroutine(RushCast());

            }


        }
        



        // Example: with gravity 5.5 from JumpAttack and a 0.02 s frame, 0.11 is removed per frame,
        // so a 1.6 launch speed reaches zero after about 0.29 seconds.
        if (!isGround && useGrav)
            verticalSpeed -= gravity * Time.deltaTime;	//要是未在地面上，垂直速度减少
        if (!fall)
        {
            FlipCharacter();                //旋转
            if (!dash && !dashDir && !isAttack)
                ProcessAnimation();     //动画处理

            // AI runs only for a living enemy with a target ShareAttr, and not during either kind
            // of dash.
            if (ai && hp > 0 && shareAttr != null && !dash && !dashDir)
                ProcessAI();            //AI处理

        }



        if (isGround)		//在地面上
        {
            verticalSpeed = 0;

            // A fall landing is handled once: fall sound, fallCount decrement, optional RunWater
            // message, the second bounce speed, the fall animation and a 50% chance of the dust
            // particles.
            if(jumped && fallCounting)
            {
                AudioController.Play("fall");

                fallCount--;

                if(canRunWater)
                gameObject.SendMessage("RunWater",SendMessageOptions.DontRequireReceiver);

                jumped = false;

                SecondJumpSpeed();

                FallAnim();

                int num = Random.Range(0, 2);
                if (num == 0)
                    parFall.Play();

                fallCounting = false;
            }

            // A pending ground jump becomes the launch speed here and is cleared, so it fires only
            // once.
            if (jump)		//跳跃则垂直速度置为jumpSpeed
            {
                verticalSpeed = jumpSpeed;
                jump = false;
            }
        }


        if (jumpAir)		//跳跃则垂直速度置为jumpSpeed2
        {
            verticalSpeed = jumpSpeed2;
            jumpAir = false;
        }



        // Inside the open interval between the two boundaries nothing more happens; touching or
        // passing either one calls ReBound.
        if (thisTransform.position.x > boundryLeft.position.x && thisTransform.position.x < boundryRight.position.x)
            return;
        else
            ReBound();

       
    }

    /// <summary>
    /// Cancels all four siege slot flags and, during a fall, reverses the horizontal drift once by
    /// negating fallX.
    /// </summary>
    public void ReBound()
    {
        if (reBound)
        {
            siegeLeft01 = false;
            siegeLeft02 = false;

            siegeRight01 = false;
            siegeRight02 = false;

            if (fallAlive || fallDead)
            {
				float a = fallX;
				fallX = -a;
                

                reBound = false;
            }
        }
    }


    #region JumpAttack
    /// <summary>
    /// Leaps toward the target. It only starts when the enemy is not falling, is grounded, is not
    /// playing JumpBuffter and is not busy, and it cancels dashes, attacks, rush and catch first.
    /// </summary>
    public void JumpAttack()
    {
        if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter") && !isAttack)
        {
            jumpAtk = true;

            dash = false;
            dashDir = false;
            thisAnim.Stop("Dash");
            StopCoroutine("DashStart");
            StopCoroutine("DashDirStart");

            StopCoroutine("Attack01");
            StopCoroutine("Attack02");
            StopCoroutine("Attack03");


            StopCoroutine("Rush");
            rushAtk = false;

            if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }

            StopCoroutine("Catch");

            // Horizontal jump speed grows with the gap: X uses 4.2 times the distance and Z uses 7
            // times. For example, the enemy at x 1.0 and the target at x 0.6 gives
            // JumpMoveX(-1.68). When an axis is equal, no call is made for it.
            if (thisTransform.position.x > targetTrans.position.x)
                JumpMoveX(-((thisTransform.position.x - targetTrans.position.x) * 4.2f));
            else  if (thisTransform.position.x < targetTrans.position.x)
                JumpMoveX((targetTrans.position.x - thisTransform.position.x) * 4.2f);

            if (thisTransform.position.z > targetTrans.position.z)
                JumpMoveZ(-((thisTransform.position.z - targetTrans.position.z) * 7));
            else  if (thisTransform.position.z < targetTrans.position.z)
                JumpMoveZ((targetTrans.position.z - thisTransform.position.z) * 7);

            thisAnim["Jump"].speed = 1.3f;
            thisAnim.Play("Jump");
			
			AudioController.Play("");
			
            // Launch speed 1.6 with gravity 5.5; the jump flag is turned into vertical speed by
            // the next grounded LateUpdate.
            jumpSpeed = 1.6f;
            gravity = 5.5f;

            jump = true;
            AudioController.Play("BigEnemyJump");
            AudioController.Play("Dodge");
        }
    }

    /// <summary>
    /// Hop straight back along Z at -1 with no X movement. The lower gravity of 4.5 keeps it in the
    /// air longer than JumpAttack, and unlike JumpAttack it does not check isAttack.
    /// </summary>
    public void Jump()
    {
        if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter"))
        {
            dash = false;
            dashDir = false;

            StopCoroutine("Attack01");
            StopCoroutine("Attack02");
            StopCoroutine("Attack03");


            StopCoroutine("Rush");
            rushAtk = false;

            if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }
            StopCoroutine("Catch");

            JumpMoveX(0);
            JumpMoveZ(-1);

            thisAnim["Jump"].speed =1;
            thisAnim.Play("Jump");

            jumpSpeed = 1.6f;
            gravity = 4.5f;

            jump = true;
        }
    }

    /// <summary>
    /// Backward hop along X at -1.5 with no Z movement, using the same 1.6 launch speed and 5.5
    /// gravity as JumpAttack.
    /// </summary>
    public void Jump02()
    {
        if (!fall && isGround && !thisAnim.IsPlaying("JumpBuffter"))
        {
            dash = false;
            dashDir = false;

            StopCoroutine("Attack01");
            StopCoroutine("Attack02");
            StopCoroutine("Attack03");


            StopCoroutine("Rush");
            rushAtk = false;

            if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }

            StopCoroutine("Catch");

            JumpMoveX(-1.5f);
            JumpMoveZ(0);

            thisAnim["Jump"].speed = 1.3f;
            thisAnim.Play("Jump");

            jumpSpeed = 1.6f;
            gravity = 5.5f;

            jump = true;
            AudioController.Play("BigEnemyJump");
        }
    }

    /// <summary>
    /// Air jump with no ground check. It uses the jumpAir request, which LateUpdate applies even
    /// while airborne, and the lower launch speed of 0.8.
    /// </summary>
    public IEnumerator JumpAir()
    {
        if (!fall && !thisAnim.IsPlaying("JumpBuffter"))
        {
            dash = false;
            dashDir = false;

            StopCoroutine("Attack01");
            StopCoroutine("Attack02");
            StopCoroutine("Attack03");


            StopCoroutine("Rush");
            rushAtk = false;

            if (dashEfxInstance != null && dashEfxInstance.gameObject.active)
            {
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
                dashEfxInstance = null;
            }

            StopCoroutine("Catch");

            JumpMoveX(0);
            JumpMoveZ(-1);

            thisAnim["Jump"].speed = 1.3f;
            thisAnim.Play("Jump");

            jumpSpeed2 = 0.8f;
            gravity = 4.5f;

            jumpAir = true;

            // Waits one frame before restoring jumpSpeed2 to 1.3, so a LateUpdate that runs before
            // the coroutine resumes launches with 0.8.
            yield return null;
            jumpSpeed2 = 1.3f;
        }
    }
    #endregion

}
