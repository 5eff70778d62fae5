/*
 * Runs one scripted stage: the opening cut, two enemy waves fought inside movable boundaries, a
 * boss intro, a post-fight ride scene, and the move to the next scene. Awake loads the player and
 * hero-cut prefabs for the current outfit and caches scene objects by tag and name. Start sets the
 * camera limits and side boundaries for the screen ratio and starts the first sequencer cut.
 * Update handles the per-frame work: speeding up the ride, easing the camera limits toward
 * defaults, and spawning enemies while a wave flag is set. Coroutines and public methods chain the
 * timed steps, and they share the boundary transforms, the cameraCtrl limits and GameLogic's
 * counters.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Stage14Flow : MonoBehaviour
{
    /// <summary>
    /// Copied from GameLogic in Start and compared against "3/2", "4/3", "16/9" and "19.5/9"
    /// throughout. For any other value, every ratio branch is skipped and the limits and boundaries
    /// stay where they were.
    /// </summary>
    private string screenRatio;

    public string nextLevelName;
    public bool cutStart;

    /// <summary>
    /// While true, Update runs the first wave. Update clears it once GameLogic reports at least 10
    /// spawned and 10 killed, then calls Default02.
    /// </summary>
    public bool wave0;
    /// <summary>
    /// While true, Update runs the second wave with a target of 15. BossShow sets it, and Update or
    /// Wave01Stop clear it.
    /// </summary>
    public bool wave01;
    public bool wave02;
    public bool wave03;

    private bool nextStage;
    /// <summary>
    /// Each *_start flag stays true until the first Update frame of its wave has placed the
    /// boundaries, so placement happens once per wave rather than every frame.
    /// </summary>
    private bool wave0_start = true;
    private bool wave01_start = true;
    private bool wave02_start = true;
    private bool wave03_start = true;
    private bool cut01_start = true;

    private Animation UIAnim;

    public GameObject arrowObj;
    public GameObject fingerObj;
    public GameObject fadeObj;

    private GameObject playerPrefabObj;
    private Transform playerPrefab;
    private Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;

    private GameObject heroCutPrefabObj;
    private Transform heroCutPrefab;
    private Transform heroCutTrans;
    private SmoothMoves.BoneAnimation heroCutAnim;

    private Transform enemyInstance;
    private Transform enemy03Prefab;
    private Transform enemy03_2Prefab;

    private Transform marvelPrefab;
    private Transform marvelInstance;

    private CameraCtrl cameraCtrl;
    private MovePad movePad;

    /// <summary>
    /// Spawn timer shared by both wave blocks. Each active wave adds deltaTime and resets it at 0.3
    /// s, so if both waves run together the timer advances twice per frame.
    /// </summary>
    public float time;
    private Transform boundryLeft;
    private Transform boundryRight;
    private Transform boundryUp;
    private Transform boundryDown;

    private Transform boundry01;
    private Transform boundry02;

    private Transform wave0_Trigger;
    private Transform wave01_Trigger;
    private Transform wave02_Trigger;
    private Transform wave03_Trigger;

    public Transform waveLocation;
    public Transform waveSpawnL;
    public Transform waveSpawnR;

    public WellFired.USSequencer cut01;
    public WellFired.USSequencer cut02;

    public Transform cameraPoint01;
    public Transform cameraPoint02;
    public Transform cameraPoint03;
    public Transform cameraPoint04;
    public Transform cameraPoint05;
    public Transform bossPoint;

    public GameObject danceEnemy;

    public GameObject bossCut;
    public SmoothMoves.BoneAnimation bossCutAnim;
    public GoblinBossCtrl boss;

    public Transform bossBarTrans;

    /// <summary>
    /// When toDefault is true, Update widens cameraCtrl.minPos.x/maxPos.x toward these two targets
    /// while the player moves. Default, Default02 and ScoreFinish set the targets, and a wave start
    /// clears the flag.
    /// </summary>
    private bool toDefault;
    private float defaultPosMinX;
    private float defaultPosMaxX;

    private bool spEnemy;
    private bool passiveEnemy;

    public Transform rideEnemyTrans01;
    public SkinnedMeshRenderer rideEnemyRender01;
    public Renderer shadowRender01;
    public SmoothMoves.BoneAnimation rideEnemyAnim01;
    public Transform rideEnemyTrans02;
    public SkinnedMeshRenderer rideEnemyRender02;
    public Renderer shadowRender02;
    public SmoothMoves.BoneAnimation rideEnemyAnim02;
    public Transform rideEnemyTrans03;
    public SkinnedMeshRenderer rideEnemyRender03;
    public Renderer shadowRender03;
    public SmoothMoves.BoneAnimation rideEnemyAnim03;
    public Transform rideEnemyTrans;
    public Transform rideTrans;
    public SmoothMoves.BoneAnimation rideAnim;
    public SmoothMoves.BoneAnimation wheelAnim01;
    public SmoothMoves.BoneAnimation wheelAnim02;
    public SmoothMoves.BoneAnimation horseAnim01;
    public SmoothMoves.BoneAnimation horseAnim02;
    public tk2dSpriteAnimator rideDoorAnim;
    public Transform heroCutPos;

    /// <summary>
    /// Starts at 0 and is only raised in Update while rideRun is true. It multiplies the ride's
    /// per-second translation.
    /// </summary>
    private float rideMoveSpeed;
    private GameLogic gl;
    private AudioController thisAudio;
    private bool loadLevel;
    /// <summary>
    /// Saved "Stage" value read in Start. It is compared with 15 so that saving only raises
    /// progress and never lowers it.
    /// </summary>
    private int stageProgress;

    /// <summary>
    /// Set by RideRun. From then on Update accelerates and moves the ride and moves the enemy ride
    /// every frame.
    /// </summary>
    private bool rideRun;
    private bool rideEnemyRun;

    public GameObject BGObj;
    public GameObject KOObj;
    public Animation KOAnim;
    public Renderer text01Render;
    public Renderer text02Render;
    public Transform text01Trans;
    public Transform text02Trans;
    public Renderer flashRender;
    public tk2dSprite flashSprite;
    public Transform KOBGTrans;

    private Transform dialogPrefab;
    private Transform dialogInstance;

    public virtual void Awake()
    {
        // If an object with any of the tags or names used below is missing, GetComponent is called
        // on null and Awake throws, leaving the rest of the references unset.
        thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        // Outfit 0 uses the base prefab. Any other value builds the path from the number, so
        // outfit 3 loads "Players/Outfit/Player_O3", and the hero cut below follows the same rule.
        if (gl.outfit == 0)
            playerPrefabObj = (GameObject)Resources.Load("Players/Player");
        else
            playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
        playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
        if (gl.outfit == 0)
            heroCutPrefabObj = (GameObject)Resources.Load("Stage_GoblinBoss/Hero/HeroCut");
        else
            heroCutPrefabObj = (GameObject)Resources.Load("Stage_GoblinBoss/Outfit/HeroCut_O" + gl.outfit);
        heroCutPrefab = (Transform)heroCutPrefabObj.GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
        UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
        boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
        boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
        boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
        boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
        boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
        wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
        wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
        wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
        wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
        // The player is created here, before Start runs, because Start looks it up by the "Player"
        // tag.
        Instantiate(playerPrefab, new Vector3(-0.637036538124085f, 0.198176562786102f, -0.2959050536155701f), Quaternion.identity);
        // The hero cut is placed at x = -100, out of view. It stays there until RideJumpShake
        // parents it under heroCutPos at a fixed local offset.
        heroCutTrans = (Transform)((Transform)Instantiate(heroCutPrefab, new Vector3(-100f, 0.2612000107765198f, -0.330100017786026f), Quaternion.Euler(35f, 0f, 0f))).GetComponent(typeof(Transform));
        heroCutAnim = (SmoothMoves.BoneAnimation)heroCutTrans.gameObject.GetComponent(typeof(SmoothMoves.BoneAnimation));
        return;
    }

    public virtual void Start()
    {
        // Progress is cached once. LoadLevel and SaveStageProgress compare this cached value, not
        // a fresh load.
        stageProgress = ES2.Load<int>("Stage");
        screenRatio = gl.screenRatio;
        playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        // The prefabs are looked up by name in PoolManager pools, so the "Enemy" and "PublicPool"
        // pools must already hold these entries when Start runs.
        enemy03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03"];
        enemy03_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
        marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];
        // The boundaries sit 0.5285 outside the camera limits, and 3/2 pulls each one 0.083
        // inward. For 3/2, left = 0.29 - 0.5285 + 0.083 = -0.1555 and right = 7.01 + 0.5285 -
        // 0.083 = 7.4555. For 4/3 and 16/9 they are -0.2385 and 7.5385.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.29f;
            cameraCtrl.maxPos.x = 7.01f;
            float leftX = cameraCtrl.minPos.x - 0.5285f + 0.083f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;
            float rightX = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                cameraCtrl.minPos.x = 0.29f;
                cameraCtrl.maxPos.x = 7.01f;
                float leftX = cameraCtrl.minPos.x - 0.5285f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = leftX;
                boundryLeft.position = leftPos;
                float rightX = cameraCtrl.maxPos.x + 0.5285f;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = rightX;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    cameraCtrl.minPos.x = 0.29f;
                    cameraCtrl.maxPos.x = 7.01f;
                    float leftX = cameraCtrl.minPos.x - 0.5285f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = leftX;
                    boundryLeft.position = leftPos;
                    float rightX = cameraCtrl.maxPos.x + 0.5285f;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = rightX;
                    boundryRight.position = rightPos;
                }
                else
                {
                    // This ratio narrows the camera limits by 0.157 on each side, then adds 0.157
                    // back for the boundaries. Left = 0.447 - 0.157 - 0.5285 = -0.2385, so the
                    // walkable strip matches 4/3 while the camera travels less.
                    if (screenRatio == "19.5/9")
                    {
                        cameraCtrl.minPos.x = 0.447f;
                        cameraCtrl.maxPos.x = 6.853f;
                        float leftX = cameraCtrl.minPos.x - 0.157f - 0.5285f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = leftX;
                        boundryLeft.position = leftPos;
                        float rightX = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = rightX;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        // The ride enemies, their shadows and the ride itself stay hidden until ScoreFinish
        // reveals them.
        rideEnemyRender01.enabled = false;
        rideEnemyRender02.enabled = false;
        rideEnemyRender03.enabled = false;
        shadowRender01.enabled = false;
        shadowRender02.enabled = false;
        shadowRender03.enabled = false;
        rideTrans.gameObject.SetActiveRecursively(false);
        // Music and ambience start only when their GameLogic switches equal 1. Ambience is skipped
        // if it is already playing, so an ongoing loop is not restarted.
        if (gl.musicTrigger == 1)
        {
            AudioController.PlayMusic("Funny", 1f, 0f, 0f);
        }
        if (gl.sfxTrigger == 1)
        {
            if (!AudioController.IsPlaying("Amb"))
            {
                AudioController.PlayAmbienceSound("Amb", 1f, 0f, 0f);
            }
        }
        // The opening cut plays with camera following switched off and the UI sliding out.
        // ChangeCameraTarget* and RecoverCameraTarget set cameraCtrl.enable back to true.
        cut01.Play();
        cameraCtrl.enable = false;
        UIAnim.Play("UIOut");
        return;
    }

    public virtual void Update()
    {
        if (rideRun)
        {
            // RideRun starts these clips at speed 0. Each frame adds deltaTime until the speed
            // reaches 1, so they reach normal speed in about one second. The last step can
            // overshoot slightly past 1 because there is no clamp.
            if (rideAnim["Run02"].speed < 1)
            {
                rideAnim["Run02"].speed = rideAnim["Run02"].speed + Time.deltaTime;
                wheelAnim01["Rotate"].speed = wheelAnim01["Rotate"].speed + Time.deltaTime;
                wheelAnim02["Rotate"].speed = wheelAnim02["Rotate"].speed + Time.deltaTime;
                horseAnim01["Run"].speed = horseAnim01["Run"].speed + Time.deltaTime;
                horseAnim02["Run"].speed = horseAnim02["Run"].speed + Time.deltaTime;
            }
            // Sin of a small angle is close to the angle, so each frame adds about deltaTime *
            // 0.8. At 60 fps that is about 0.0133 per frame, reaching 1 after about 75 frames
            // (about 1.25 s), and it may end slightly above 1.
            if (rideMoveSpeed < 1)
                rideMoveSpeed += Mathf.Sin((Time.deltaTime * 0.8f));
            rideTrans.Translate(new Vector3(1f, 0f, 0f) * Time.deltaTime * rideMoveSpeed);
        }
        if (rideEnemyRun)
            rideEnemyTrans.Translate(new Vector3(0.9f, 0f, 0f) * Time.deltaTime);
        // The limits widen only on frames where the player has horizontal input, at 0.8 units per
        // second on each side. Once past a default they snap to it exactly. The check is one-way,
        // so a limit already beyond its default is not pulled back.
        if (toDefault && playerCtrl.movement.x != 0)
        {
            if (cameraCtrl.minPos.x > defaultPosMinX)
                cameraCtrl.minPos.x -= (Time.deltaTime * 0.8f);
            if (cameraCtrl.maxPos.x < defaultPosMaxX)
                cameraCtrl.maxPos.x += (Time.deltaTime * 0.8f);
            if (cameraCtrl.minPos.x <= defaultPosMinX)
                cameraCtrl.minPos.x = defaultPosMinX;
            if (cameraCtrl.maxPos.x >= defaultPosMaxX)
                cameraCtrl.maxPos.x = defaultPosMaxX;
        };
        if (wave0)
        {
            // Clearing toDefault stops Update from widening the camera limits while the wave's
            // arena is in force.
            toDefault = false;
            if (wave0_start)
            {
                // The boundaries are placed in local space around the trigger's local x, but the
                // camera limits are read back from world positions. A parent offset therefore
                // moves both together.
                if (screenRatio == "3/2")
                {
                    float leftX = wave0_Trigger.localPosition.x - 0.55f + 0.083f;
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;
                    float rightX = wave0_Trigger.localPosition.x + 1 - 0.083f;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                    cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                }
                else
                {
                    if (screenRatio == "4/3")
                    {
                        // Example for 4/3 with trigger local x = 2 under an unmoved parent: left =
                        // 1.45 and right = 3. The camera is then held between 1.9785 and 2.4715.
                        float leftX = wave0_Trigger.localPosition.x - 0.55f;
                        Vector3 leftPos = boundryLeft.localPosition;
                        leftPos.x = leftX;
                        boundryLeft.localPosition = leftPos;
                        float rightX = wave0_Trigger.localPosition.x + 1;
                        Vector3 rightPos = boundryRight.localPosition;
                        rightPos.x = rightX;
                        boundryRight.localPosition = rightPos;
                        cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                        cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                    }
                    else
                    {
                        if (screenRatio == "16/9")
                        {
                            float leftX = wave0_Trigger.localPosition.x - 0.55f;
                            Vector3 leftPos = boundryLeft.localPosition;
                            leftPos.x = leftX;
                            boundryLeft.localPosition = leftPos;
                            float rightX = wave0_Trigger.localPosition.x + 1;
                            Vector3 rightPos = boundryRight.localPosition;
                            rightPos.x = rightX;
                            boundryRight.localPosition = rightPos;
                            cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                            cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                        }
                        else
                        {
                            if (screenRatio == "19.5/9")
                            {
                                float leftX = wave0_Trigger.localPosition.x - 0.55f;
                                Vector3 leftPos = boundryLeft.localPosition;
                                leftPos.x = leftX;
                                boundryLeft.localPosition = leftPos;
                                float rightX = wave0_Trigger.localPosition.x + 1;
                                Vector3 rightPos = boundryRight.localPosition;
                                rightPos.x = rightX;
                                boundryRight.localPosition = rightPos;
                                // For 19.5/9 the camera is inset 0.68 from the left and 0.655 from
                                // the right, instead of the symmetric 0.5285 used for the other
                                // ratios.
                                cameraCtrl.minPos.x = (boundryLeft.position.x + 0.68f);
                                cameraCtrl.maxPos.x = (boundryRight.position.x - 0.655f);
                            }
                        }
                    }
                }
                // The wave centre is the midpoint of the boundaries. With left 1.45 and right 3 it
                // is 0.775 + 1.45 = 2.225. The spawn methods compare the player's x with it to
                // choose which side enemies enter from.
                float centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                wave0_start = false;
            }
            time += Time.deltaTime;
            // At most one spawn attempt is made every 0.3 s. A spawn happens only while fewer than
            // 10 enemies have been counted in total and fewer than 2 are alive. These GameLogic
            // counters are only reset here, in Default and Default02.
            if (time >= 0.3f)
            {
                if (gl.totleCount < 10 && gl.enemyCount < 2)
                    SpawnEnemy_W01();
                time = 0;
            }
            // Both the spawned and killed totals must reach 10. Default02 then reopens the arena
            // and resets the counters, so the next wave counts from zero.
            if (gl.totleCount >= 10 && gl.killCount >= 10)
            {
                wave0 = false;
                Default02();
            }
        }
        if (wave01)
        {
            toDefault = false;
            if (wave01_start)
            {
                if (screenRatio == "3/2")
                {
                    // Same placement as the first wave, but the left boundary sits 0.7 rather than
                    // 0.55 before this wave's trigger.
                    float leftX = wave01_Trigger.localPosition.x - 0.7f + 0.083f;
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;
                    float rightX = wave01_Trigger.localPosition.x + 1 - 0.083f;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                    cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                }
                else
                {
                    if (screenRatio == "4/3")
                    {
                        float leftX = wave01_Trigger.localPosition.x - 0.7f;
                        Vector3 leftPos = boundryLeft.localPosition;
                        leftPos.x = leftX;
                        boundryLeft.localPosition = leftPos;
                        float rightX = wave01_Trigger.localPosition.x + 1;
                        Vector3 rightPos = boundryRight.localPosition;
                        rightPos.x = rightX;
                        boundryRight.localPosition = rightPos;
                        cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                        cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                    }
                    else
                    {
                        if (screenRatio == "16/9")
                        {
                            float leftX = wave01_Trigger.localPosition.x - 0.7f;
                            Vector3 leftPos = boundryLeft.localPosition;
                            leftPos.x = leftX;
                            boundryLeft.localPosition = leftPos;
                            float rightX = wave01_Trigger.localPosition.x + 1;
                            Vector3 rightPos = boundryRight.localPosition;
                            rightPos.x = rightX;
                            boundryRight.localPosition = rightPos;
                            cameraCtrl.minPos.x = (boundryLeft.position.x + 0.5285f);
                            cameraCtrl.maxPos.x = (boundryRight.position.x - 0.5285f);
                        }
                        else
                        {
                            if (screenRatio == "19.5/9")
                            {
                                float leftX = wave01_Trigger.localPosition.x - 0.7f;
                                Vector3 leftPos = boundryLeft.localPosition;
                                leftPos.x = leftX;
                                boundryLeft.localPosition = leftPos;
                                float rightX = wave01_Trigger.localPosition.x + 1;
                                Vector3 rightPos = boundryRight.localPosition;
                                rightPos.x = rightX;
                                boundryRight.localPosition = rightPos;
                                cameraCtrl.minPos.x = (boundryLeft.position.x + 0.68f);
                                cameraCtrl.maxPos.x = (boundryRight.position.x - 0.655f);
                            }
                        }
                    }
                }
                float centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                wave01_start = false;
            }
            time += Time.deltaTime;
            if (time >= 0.3f)
            {
                if (gl.totleCount < 15 && gl.enemyCount < 2)
                    SpawnEnemy_W01();
                time = 0;
            }
            // This wave ends by clearing its flag only. It does not reset boundaries or counters,
            // so the arena stays closed until another call changes it.
            if (gl.totleCount >= 15 && gl.killCount >= 15)
            {
                wave01 = false;
            }
        };
        // Once the player passes x = 3.7523, NextStage starts. The flag is cleared in the same
        // frame so the coroutine starts only once.
        if (nextStage)
            if (playerTrans.position.x >= 3.752260208129883f)
            {
                StartCoroutine(NextStage());
                nextStage = false;
            }
        return;
    }

    /// <summary>
    /// Draws one roll per call and spawns one pooled enemy: Enemy03_2 when the roll is below 0.9,
    /// Enemy03 otherwise. The enemy enters at the boundary on the side away from the player, at the
    /// player's ground height and a random z between the up and down boundaries.
    /// </summary>
    public virtual void SpawnEnemy_W01()
    {
        float roll = UnityEngine.Random.value;
        // A player left of, or exactly on, the wave centre gets enemies from the right boundary.
        if (playerTrans.position.x <= waveLocation.position.x)
        {
            if (roll < 0.9f)
            {
                Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
            };
        }
        // This is a separate check, not an else. If the player's x equals the centre exactly, both
        // blocks run and one enemy spawns on each side from the same roll.
        if (playerTrans.position.x >= waveLocation.position.x)
        {
            if (roll < 0.9f)
            {
                Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
            };
        }
        return;
    }

    /// <summary>
    /// Splits the roll into four quarter bands, but the first two both spawn Enemy03_2 and the last
    /// two both spawn Enemy03, so the result is an even split. A roll of 0.6 falls in the third
    /// band and spawns Enemy03. Side selection works as in SpawnEnemy_W01.
    /// </summary>
    public virtual void SpawnEnemy_W02()
    {
        float roll = UnityEngine.Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
        {
            if (roll < 0.25f)
            {
                Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                if (roll >= 0.25f && roll < 0.5f)
                {
                    Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                    enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
                }
                else
                {
                    if (roll >= 0.5f && roll < 0.75f)
                    {
                        Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                    else
                    {
                        Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                }
            };
        }
        if (playerTrans.position.x >= waveLocation.position.x)
        {
            if (roll < 0.25f)
            {
                Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                if (roll >= 0.25f && roll < 0.5f)
                {
                    Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                    enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
                }
                else
                {
                    if (roll >= 0.5f && roll < 0.75f)
                    {
                        Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                    else
                    {
                        Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                }
            };
        }
        return;
    }

    /// <summary>
    /// Same rule as SpawnEnemy_W02: roll below 0.5 gives Enemy03_2 and 0.5 or above gives Enemy03,
    /// entering from the boundary away from the player.
    /// </summary>
    public virtual void SpawnEnemy_W03()
    {
        float roll = UnityEngine.Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
        {
            if (roll < 0.25f)
            {
                Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                if (roll >= 0.25f && roll < 0.5f)
                {
                    Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                    enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
                }
                else
                {
                    if (roll >= 0.5f && roll < 0.75f)
                    {
                        Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                    else
                    {
                        Vector3 spawnPos = new Vector3(boundryRight.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                }
            };
        }
        if (playerTrans.position.x >= waveLocation.position.x)
        {
            if (roll < 0.25f)
            {
                Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
            }
            else
            {
                if (roll >= 0.25f && roll < 0.5f)
                {
                    Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                    enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, spawnPos, Quaternion.identity);
                }
                else
                {
                    if (roll >= 0.5f && roll < 0.75f)
                    {
                        Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                    else
                    {
                        Vector3 spawnPos = new Vector3(boundryLeft.position.x, 0.198176562786102f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
                        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, spawnPos, Quaternion.identity);
                    }
                }
            };
        }
        return;
    }

    public virtual IEnumerator LoadLevel()
    {
        // Starts the fade before any saving so the screen darkens while ES2 writes.
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        // The section marker is written only the first time. Stage progress is raised to 15 only
        // if the cached value is lower.
        if (!ES2.Exists("Section03Done"))
            ES2.Save<int>(1, "Section03Done");
        if (stageProgress < 15)
            ES2.Save<int>(15, "Stage");
        // Bonus levels alternate between runs. With no saved value, Random.Range(1, 3) returns 1
        // or 2 because the integer maximum is exclusive. A value of 1 stores 2 and writes "Bonus2"
        // under the key "LoadLevel", and any other value stores 1 and writes "Bonus1", so the next
        // completion picks the other one.
        int bonusLevel = 0;
        if (!ES2.Exists("BonusLevel"))
            bonusLevel = UnityEngine.Random.Range(1, 3);
        else
            bonusLevel = ES2.Load<int>("BonusLevel");
        if (bonusLevel == 1)
        {
            ES2.Save<int>(2, "BonusLevel");
            ES2.Save<string>("Bonus2", "LoadLevel");
        }
        else
        {
            ES2.Save<int>(1, "BonusLevel");
            ES2.Save<string>("Bonus1", "LoadLevel");
        }
        // Waits 0.3 s for the fade, despawns everything in the public pool, including open
        // dialogs, then waits 0.1 s before switching to the "Loading" scene.
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
        yield break;
    }

    /// <summary>
    /// Applies the same raise-only progress rule as LoadLevel, without leaving the scene.
    /// </summary>
    public virtual void SaveStageProgress()
    {
        if (stageProgress < 15)
            ES2.Save<int>(15, "Stage");
        return;
    }
    /// <summary>
    /// Reloads scene "14" after the same fade and pool clean-up as LoadLevel, but writes no save
    /// keys.
    /// </summary>
    public virtual IEnumerator RestartLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("14");
        yield break;
    }

    /// <summary>
    /// Stopping first makes the cut start again from its beginning rather than continue from where
    /// it was.
    /// </summary>
    public virtual void PlayCut()
    {
        cut01.Stop();
        cut01.Play();
        return;
    }

    public virtual void StopCut()
    {
        cut01.Stop();
        return;
    }

    /// <summary>
    /// Clearing wave01_start as well means that if wave01 is raised again later, Update skips
    /// boundary placement and reuses the current arena.
    /// </summary>
    public virtual void Wave01Stop()
    {
        wave01_start = false;
        wave01 = false;
        return;
    }

    public virtual void Wave02()
    {
        wave02 = true;
        return;
    }

    /// <summary>
    /// Shows the finger and arrow hints, then moves the boundaries immediately while Update eases
    /// the camera limits to 0.25 and 1.8. For 4/3 the boundaries land at -0.31 and 2.28, and for
    /// 3/2 both move 0.083 inward to -0.227 and 2.197.
    /// </summary>
    public virtual void Default()
    {
        spEnemy = false;
        ((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.25f;
            defaultPosMaxX = 1.8f;
            float leftX = defaultPosMinX - 0.56f + 0.083f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;
            float rightX = defaultPosMaxX + 0.48f - 0.083f;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                defaultPosMinX = 0.25f;
                defaultPosMaxX = 1.8f;
                float leftX = defaultPosMinX - 0.56f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = leftX;
                boundryLeft.position = leftPos;
                float rightX = defaultPosMaxX + 0.48f;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = rightX;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    defaultPosMinX = 0.25f;
                    defaultPosMaxX = 1.8f;
                    float leftX = defaultPosMinX - 0.56f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = leftX;
                    boundryLeft.position = leftPos;
                    float rightX = defaultPosMaxX + 0.48f;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = rightX;
                    boundryRight.position = rightPos;
                }
                else
                {
                    // For this ratio the boundaries use the symmetric 0.5285 offset instead of
                    // 0.56 and 0.48, giving -0.2785 and 2.3285.
                    if (screenRatio == "19.5/9")
                    {
                        defaultPosMinX = 0.25f;
                        defaultPosMaxX = 1.8f;
                        float leftX = defaultPosMinX - 0.5285f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = leftX;
                        boundryLeft.position = leftPos;
                        float rightX = defaultPosMaxX + 0.5285f;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = rightX;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        // Counter reset so the next wave's totals start from zero.
        gl.totleCount = 0;
        gl.killCount = 0;
        return;
    }

    /// <summary>
    /// Same as Default, except the default camera maximum is 7.05, which opens the arena far to the
    /// right.
    /// </summary>
    public virtual void Default02()
    {
        spEnemy = false;
        ((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        // The boundary arithmetic matches Default. With a maximum of 7.05, the 4/3 and 16/9 right
        // boundary lands at 7.53 and the 3/2 one at 7.447.
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.25f;
            defaultPosMaxX = 7.05f;
            float leftX = defaultPosMinX - 0.56f + 0.083f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;
            float rightX = defaultPosMaxX + 0.48f - 0.083f;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                defaultPosMinX = 0.25f;
                defaultPosMaxX = 7.05f;
                float leftX = defaultPosMinX - 0.56f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = leftX;
                boundryLeft.position = leftPos;
                float rightX = defaultPosMaxX + 0.48f;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = rightX;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    defaultPosMinX = 0.25f;
                    defaultPosMaxX = 7.05f;
                    float leftX = defaultPosMinX - 0.56f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = leftX;
                    boundryLeft.position = leftPos;
                    float rightX = defaultPosMaxX + 0.48f;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = rightX;
                    boundryRight.position = rightPos;
                }
                else
                {
                    if (screenRatio == "19.5/9")
                    {
                        defaultPosMinX = 0.25f;
                        defaultPosMaxX = 7.05f;
                        float leftX = defaultPosMinX - 0.5285f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = leftX;
                        boundryLeft.position = leftPos;
                        float rightX = defaultPosMaxX + 0.5285f;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = rightX;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        gl.totleCount = 0;
        gl.killCount = 0;
        return;
    }

    public virtual void PlayerAutoMove01()
    {
        // Walks the player to a fixed point near the stage start at its original depth and height,
        // using the same y and z the player was spawned with in Awake.
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385287165642f, 0.198176562786102f, -0.2959050536155701f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
        return;
    }

    public virtual IEnumerator NextStage()
    {
        // Input is cut first so the scripted walk cannot be overridden. The target x of 99 keeps
        // the player walking right until the scene changes.
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99f, 0.198176562786102f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
        // Hit points are saved before the one-second wait and the LoadLevel call, so they are
        // stored before the scene unloads.
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1);
        StartCoroutine(LoadLevel());
        yield break;
    }

    /// <summary>
    /// Each ChangeCameraTarget01 to 04 turns following on, drops clamping and offset, sets
    /// smoothing to 4 and points the camera at its fixed point. Unclamped, the camera can leave the
    /// stage limits to frame cut content.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
        cameraCtrl.enable = true;
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint01;
        return;
    }

    public virtual void ChangeCameraTarget02()
    {
        cameraCtrl.enable = true;
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint02;
        return;
    }

    public virtual void ChangeCameraTarget03()
    {
        cameraCtrl.enable = true;
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint03;
        return;
    }

    public virtual void ChangeCameraTarget04()
    {
        cameraCtrl.enable = true;
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint04;
        return;
    }

    /// <summary>
    /// Unlike 01 to 04, this leaves smoothing unchanged, so it uses whatever the caller set.
    /// ScoreFinish sets 15 just before calling it.
    /// </summary>
    public virtual void ChangeCameraTarget05()
    {
        cameraCtrl.enable = true;
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.targetTrans = cameraPoint05;
        return;
    }

    /// <summary>
    /// The camera returns to the player with clamping and offset back on. It keeps the previous
    /// smoothing (4 after a cut target) for one second and only then switches to 5.
    /// </summary>
    public virtual IEnumerator RecoverCameraTarget()
    {
        cameraCtrl.enable = true;
        cameraCtrl.targetTrans = playerTrans;
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds(1);
        cameraCtrl.smooth = 5;
        yield break;
    }

    /// <summary>
    /// Clamping is left as it was, so the boss view is clamped or not depending on the earlier
    /// camera state.
    /// </summary>
    public virtual void ChangeBossTarget()
    {
        cameraCtrl.enable = true;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = bossPoint;
        return;
    }

    /// <summary>
    /// Timeline: the walk and shadow start at 0 s, the camera moves to point 01 at 0.5 s, and the
    /// cut states on the player are cleared at 1.5 s.
    /// </summary>
    public virtual IEnumerator LookHero()
    {
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.5f);
        ChangeCameraTarget01();
        yield return new WaitForSeconds(1);
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    public virtual void UIIn()
    {
        UIAnim.Play("UIIn");
        return;
    }

    public virtual void UIOut()
    {
        UIAnim.Play("UIOut");
        return;
    }

    /// <summary>
    /// Input is toggled by message, so a pad without the receiver simply ignores it.
    /// </summary>
    public virtual void CtrlTrue()
    {
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        return;
    }

    public virtual void CtrlFalse()
    {
        movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
        return;
    }

    public virtual void PassiveEnemy()
    {
        passiveEnemy = true;
        return;
    }

    /// <summary>
    /// SetActiveRecursively(false) deactivates the dancer and all of its children.
    /// </summary>
    public virtual void HideDanceEnemy()
    {
        danceEnemy.SetActiveRecursively(false);
        return;
    }

    /// <summary>
    /// Timeline: at 0 s the boss show animation, sounds and first dialog start. At 3.2 s the cut is
    /// hidden, the boss appears and the health bar slides in. At 5.5 s the camera returns to the
    /// player, the UI comes in and wave01 starts. At 6.0 s input is restored.
    /// </summary>
    public virtual IEnumerator BossShow()
    {
        bossCutAnim.Play("Show");
        StartCoroutine(BossShowSfx());
        Dialog50();
        yield return new WaitForSeconds(3.2f);
        bossCut.SetActiveRecursively(false);
        StartCoroutine(boss.ShowBoss());
        BossBarIn();
        yield return new WaitForSeconds(2.3f);
        StartCoroutine(RecoverCameraTarget());
        UIAnim.Play("UIIn");
        wave01 = true;
        yield return new WaitForSeconds(0.5f);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        yield break;
    }

    /// <summary>
    /// Sound timeline: breath at 0 s, marvel at 0.75 s, freeze break at 1.75 s, then another breath
    /// and the music fade at 3.2 s, matching the boss appearing in BossShow. The roar and boss
    /// music follow at 4.2 s.
    /// </summary>
    public virtual IEnumerator BossShowSfx()
    {
        AudioController.Play("GoblinBossBreath");
        yield return new WaitForSeconds(0.75f);
        AudioController.Play("GoblinBossMarvel");
        yield return new WaitForSeconds(1);
        AudioController.Play("FreezeBreak");
        yield return new WaitForSeconds(1.45f);
        AudioController.Play("GoblinBossBreath");
        // The music is stopped and restarted only when music is switched on, so players with music
        // off never get boss music started.
        if (gl.musicTrigger == 1)
            AudioController.StopMusic(1);
        yield return new WaitForSeconds(1);
        AudioController.Play("GoblinBossRoar");
        if (gl.musicTrigger == 1)
            AudioController.PlayMusic("Boss", 1f, 0f, 0f);
        yield break;
    }

    public virtual void BossLaughSfx()
    {
        AudioController.Play("GoblinBossLaugh");
        return;
    }

    public virtual void DancerMarvelSfx()
    {
        AudioController.Play("DancerMarvel");
        return;
    }

    public virtual void DancerCallSfx()
    {
        AudioController.Play("DancerCall");
        return;
    }

    public virtual IEnumerator ScoreFinish()
    {
        // The player is repositioned while the screen is faded in, so the jump to the fixed spot
        // is hidden.
        playerTrans.SendMessage("StopVictory", SendMessageOptions.DontRequireReceiver);
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.2f);
        // High smoothing lets the camera reach point 05 quickly during the fade. It drops back to
        // 5 after 1.5 s.
        cameraCtrl.smooth = 15;
        ChangeCameraTarget05();
        float playerX = 1.065220236778259f;
        Vector3 playerPos = playerTrans.position;
        playerPos.x = playerX;
        playerTrans.position = playerPos;
        float playerZ = -0.3060897290706635f;
        Vector3 playerPos2 = playerTrans.position;
        playerPos2.z = playerZ;
        playerTrans.position = playerPos2;
        playerCtrl.ScaleR();
        fadeObj.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        cameraCtrl.smooth = 5;
        playerCtrl.ScaleL();
        yield return new WaitForSeconds(0.6f);
        // Each ride enemy starts its idle clip at a random normalized time so the loops are not in
        // step.
        rideEnemyRender01.enabled = true;
        rideEnemyAnim01["Idle02"].normalizedTime = UnityEngine.Random.value;
        rideEnemyAnim01.Play("Idle02");
        shadowRender01.enabled = true;
        rideEnemyRender02.enabled = true;
        rideEnemyAnim02["Idle"].normalizedTime = UnityEngine.Random.value;
        rideEnemyAnim02.Play("Idle");
        shadowRender02.enabled = true;
        rideEnemyRender03.enabled = true;
        rideEnemyAnim03["Idle"].normalizedTime = UnityEngine.Random.value;
        rideEnemyAnim03.Play("Idle");
        shadowRender03.enabled = true;
        ChangeCameraTarget01();
        yield return new WaitForSeconds(1);
        rideEnemyAnim01.Play("Roar");
        // The ride object is reactivated here, having been deactivated in Start.
        rideTrans.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.57f);
        Dialog53();
        AudioController.Play("StageEnemyRoar");
        yield return new WaitForSeconds(1.13f);
        ChangeCameraTarget04();
        yield return new WaitForSeconds(1);
        // cut02 starts and the limits are set to ease back toward 0.25 and 1.8. The boundaries
        // here use 0.5285 on both sides: for 4/3 -0.2785 and 2.3285, and for 3/2 -0.1955 and
        // 2.2455.
        cut02.Play();
        toDefault = true;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.25f;
            defaultPosMaxX = 1.8f;
            float leftX = defaultPosMinX - 0.5285f + 0.083f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;
            float rightX = defaultPosMaxX + 0.5285f - 0.083f;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                defaultPosMinX = 0.25f;
                defaultPosMaxX = 1.8f;
                float leftX = defaultPosMinX - 0.5285f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = leftX;
                boundryLeft.position = leftPos;
                float rightX = defaultPosMaxX + 0.5285f;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = rightX;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    defaultPosMinX = 0.25f;
                    defaultPosMaxX = 1.8f;
                    float leftX = defaultPosMinX - 0.5285f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = leftX;
                    boundryLeft.position = leftPos;
                    float rightX = defaultPosMaxX + 0.5285f;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = rightX;
                    boundryRight.position = rightPos;
                }
                else
                {
                    if (screenRatio == "19.5/9")
                    {
                        defaultPosMinX = 0.25f;
                        defaultPosMaxX = 1.8f;
                        float leftX = defaultPosMinX - 0.5285f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = leftX;
                        boundryLeft.position = leftPos;
                        float rightX = defaultPosMaxX + 0.5285f;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = rightX;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        yield break;
    }

    public virtual void RideCall()
    {
        rideAnim.Play("Call");
        AudioController.Play("RideCall");
        return;
    }

    public virtual IEnumerator RideJumpShake()
    {
        // Parenting to heroCutPos brings the hero cut from x = -100 into view at a fixed local
        // offset on the ride.
        heroCutTrans.parent = heroCutPos;
        Vector3 heroCutLocalPos = new Vector3(0.30917930603027344f, -1.490241885185242f, -21.80864143371582f);
        heroCutTrans.localPosition = heroCutLocalPos;
        rideAnim.Play("JumpShake");
        heroCutAnim.Play("JumpShake");
        AudioController.Play("RideJumpShake");
        // The player's own renderers are switched off and the player is parented to the ride, so
        // the ride's Update translation carries the player while the hero cut is what is shown.
        playerCtrl.RenderOff();
        playerCtrl.gameObject.transform.parent = rideTrans;
        yield return new WaitForSeconds(0.1f);
        rideDoorAnim.Play("RideDoorAnim02");
        // The scene changes 3.6 s after the jump starts, through LoadLevel with all of its save
        // writes.
        yield return new WaitForSeconds(3.5f);
        StartCoroutine(LoadLevel());
        yield break;
    }

    public virtual IEnumerator RideRun()
    {
        // Each clip starts at speed 0. Update raises the speeds while rideRun is true, so the ride
        // pulls away gradually.
        rideAnim.Play("Run02");
        rideAnim["Run02"].speed = 0;
        wheelAnim01.Play("Rotate");
        wheelAnim01["Rotate"].speed = 0;
        wheelAnim02.Play("Rotate");
        wheelAnim02["Rotate"].speed = 0;
        horseAnim01.Play("Run");
        horseAnim01["Run"].speed = 0;
        horseAnim02.Play("Run");
        horseAnim02["Run"].speed = 0;
        rideRun = true;
        rideEnemyRun = true;
        // Random start times keep the three enemy run cycles out of step.
        rideEnemyAnim01.Play("Run");
        rideEnemyAnim01["Run"].normalizedTime = UnityEngine.Random.value;
        rideEnemyAnim02.Play("Run");
        rideEnemyAnim02["Run"].normalizedTime = UnityEngine.Random.value;
        rideEnemyAnim03.Play("Run");
        rideEnemyAnim03["Run"].normalizedTime = UnityEngine.Random.value;
        AudioController.Play("RideRun");
        yield return new WaitForSeconds(1.1f);
        AudioController.Play("StageEnemyRoar");
        yield break;
    }

    public virtual IEnumerator PlayerToRide()
    {
        // The player walks to the ride's position and jumps after 0.8 s. Jump is a coroutine on
        // the player controller, so it runs on its own after this coroutine ends.
        playerCtrl.AutoMoveTarget(new Vector3(1.792042851448059f, 0.198176562786102f, -0.3060897290706635f));
        playerCtrl.AutoMoveTargetDir(false);
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(playerCtrl.Jump());
        yield break;
    }

    public virtual void BossBarIn()
    {
        // Only 4/3 rescales the bar and uses its own position. Every other ratio shares one
        // position and keeps the current scale.
        if (screenRatio == "4/3")
        {
            bossBarTrans.localScale = new Vector3(0.2259999960660934f, 0.2259999960660934f, 0.2259999960660934f);
            Vector3 barPos = new Vector3(0.44999998807907104f, 3.7590000629425049f, 0.03099999949336052f);
            bossBarTrans.position = barPos;
        }
        else
        {
            Vector3 barPos = new Vector3(0.647000014781952f, 3.7259998321533203f, 0.03099999949336052f);
            bossBarTrans.position = barPos;
        };
        return;
    }

    public virtual void BossBarOut()
    {
        // Moves the bar 10 units up out of view. Repeated calls keep stacking the offset, and
        // BossBarIn restores it because it sets an absolute position.
        bossBarTrans.position = bossBarTrans.position + new Vector3(0f, 10f, 0f);
        return;
    }

    public virtual IEnumerator KOBG()
    {
        // Slow motion is stopped, then disabled only after one frame so its stop takes effect
        // first. It is re-enabled one frame after time scale is restored at the end.
        playerCtrl.SlowMotionStop();
        yield return null;
        playerCtrl.canSlowMotionFalse();
        BGObj.SetActive(false);
        KOObj.SetActiveRecursively(true);
        // The KO backdrop is stretched per ratio: wider in x for 19.5/9 and taller in y for 4/3.
        // An unmatched ratio keeps its current scale.
        if (gl.screenRatio == "16/9" || gl.screenRatio == "3/2")
        {
            Vector3 koScale = new Vector3(0.18165800273418427f, 0.18165800273418427f, 0.18165800273418427f);
            KOBGTrans.localScale = koScale;
        }
        else
        {
            if (gl.screenRatio == "19.5/9")
            {
                Vector3 koScale = new Vector3(0.2199999988079071f, 0.18165800273418427f, 0.18165800273418427f);
                KOBGTrans.localScale = koScale;
            }
            else
            {
                if (gl.screenRatio == "4/3")
                {
                    Vector3 koScale = new Vector3(0.18165800273418427f, 0.22268100082874298f, 0.18165800273418427f);
                    KOBGTrans.localScale = koScale;
                }
            }
        }
        // At a time scale of 0.15 each scaled WaitForSeconds lasts about 6.7 times longer in real
        // time. The scaled waits below add up to 0.51 s, about 3.4 s real. The UIOut clip is sped
        // up 7 times so it still plays quickly under the slowed clock.
        Time.timeScale = 0.15f;
        UIAnim["UIOut"].speed = 7;
        flashRender.enabled = true;
        Color flashBlack01 = new Color(0f, 0f, 0f, 1f);
        flashSprite.color = flashBlack01;
        yield return new WaitForSeconds(0.01f);
        Color flashWhite01 = new Color(1f, 1f, 1f, 1f);
        flashSprite.color = flashWhite01;
        yield return new WaitForSeconds(0.01f);
        Color flashBlack02 = new Color(0f, 0f, 0f, 1f);
        flashSprite.color = flashBlack02;
        yield return new WaitForSeconds(0.01f);
        flashRender.enabled = false;
        text01Render.enabled = true;
        text02Render.enabled = true;
        // All three text clips are stopped before KOTextIn so a repeat KO starts the sequence from
        // the beginning.
        KOAnim.Stop("KOTextIn");
        KOAnim.Stop("KOTextShake");
        KOAnim.Stop("KOTextOut");
        KOAnim.Play("KOTextIn");
        Vector3 text01Pos = new Vector3(-0.10199999809265137f, -0.01600000075995922f, -0.028999999165534973f);
        text01Trans.localPosition = text01Pos;
        Vector3 text02Pos = new Vector3(0.10000000149011612f, 0.04899999871850014f, -0.028999999165534973f);
        text02Trans.localPosition = text02Pos;
        yield return new WaitForSeconds(0.04f);
        KOAnim.Stop("KOTextIn");
        KOAnim.Play("KOTextShake");
        yield return new WaitForSeconds(0.4f);
        KOAnim.Stop("KOTextShake");
        KOAnim.Play("KOTextOut");
        yield return new WaitForSeconds(0.02f);
        flashRender.enabled = true;
        Color flashBlack03 = new Color(0f, 0f, 0f, 1f);
        flashSprite.color = flashBlack03;
        yield return new WaitForSeconds(0.01f);
        Color flashWhite02 = new Color(1f, 1f, 1f, 1f);
        flashSprite.color = flashWhite02;
        yield return new WaitForSeconds(0.01f);
        flashRender.enabled = false;
        KOAnim.Stop("KOTextIn");
        KOAnim.Stop("KOTextOut");
        KOObj.SetActiveRecursively(false);
        BGObj.SetActive(true);
        // Time scale and the UIOut clip speed are put back to 1 before slow motion is allowed
        // again.
        Time.timeScale = 1;
        UIAnim["UIOut"].speed = 1;
        yield return null;
        playerCtrl.canSlowMotionTrue();
        yield break;
    }

    public virtual void Dialog50()
    {
        // Each dialog method follows the same pattern: only when GameLogic allows dialogs, spawn a
        // pooled bubble at a fixed world point with the same 35 degree x tilt as the hero cut,
        // send it the message number and a zoom side, and schedule its despawn. dialogInstance is
        // overwritten by each call, so it only refers to the latest bubble.
        if (gl.canDialog)
        {
            Vector3 dialogPos = new Vector3(0.853498518466949f, 0.4356008279323578f, 0.02121276035904884f);
            dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialogPos, Quaternion.Euler(35f, 0f, 0f));
            dialogInstance.SendMessage("Msg", 50, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            // The despawn is scheduled at spawn time, so the bubble goes back to the pool after
            // 1.5 s even if another dialog has replaced dialogInstance.
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 1.5f);
        }
        return;
    }

    public virtual void Dialog51()
    {
        if (gl.canDialog)
        {
            Vector3 dialogPos = new Vector3(0.8215999603271484f, 0.43760001752525568f, -0.03090000033378601f);
            dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialogPos, Quaternion.Euler(35f, 0f, 0f));
            dialogInstance.SendMessage("Msg", 51, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 1.45f);
        }
        return;
    }

    public virtual void Dialog53()
    {
        if (gl.canDialog)
        {
            Vector3 dialogPos = new Vector3(0.3054980933666229f, 0.39150080084800725f, -0.23558720946311951f);
            dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialogPos, Quaternion.Euler(35f, 0f, 0f));
            dialogInstance.SendMessage("Msg", 53, SendMessageOptions.DontRequireReceiver);
            // This bubble zooms from the left, unlike the others, and stays up 2 s.
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2);
        }
        return;
    }

    public virtual void Dialog54()
    {
        if (gl.canDialog)
        {
            Vector3 dialogPos = new Vector3(1.8359999656677246f, 0.47200000286102295f, -0.2800000011920929f);
            dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialogPos, Quaternion.Euler(35f, 0f, 0f));
            dialogInstance.SendMessage("Msg", 54, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
        }
        return;
    }

    /// <summary>
    /// Has no effect when called.
    /// </summary>
    public virtual void Main()
    {
        return;
    }
}
