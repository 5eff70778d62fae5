/*
 * Runs one side-scrolling stage as a chain of fenced wave fights. Awake picks the player prefab
 * from the outfit setting, caches tagged and named scene objects and spawns the player. Start
 * sizes the camera range and outer walls for the screen ratio, then plays a short intro walk
 * before handing control to the move pad. Each frame Update checks whether the player has crossed
 * the next wave trigger, pulls the walls and camera limits in around it, and spawns pooled enemies
 * on a random timer. Once GameLogic's spawn and kill counters reach that wave's targets, it calls
 * Default or Default02 to reopen the level and reset those counters. After the last wave, walking
 * past a point beyond its trigger runs NextStage and LoadLevel, while LateUpdate keeps two
 * background tiles leapfrogging under the player and plays ship creaks.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class Stage39Flow : MonoBehaviour
{
    /// <summary>
    /// Aspect label copied from GameLogic in Start; every layout branch compares it against "3/2",
    /// "4/3", "16/9" or "19.5/9", and any other value skips all ratio-specific wall and camera
    /// changes.
    /// </summary>
    private string screenRatio;
    public string nextLevelName;
    public bool cutStart;
    /// <summary>
    /// True while the matching wave is running; Update sets it when the player crosses that wave's
    /// trigger and clears it when the wave's kill targets are met.
    /// </summary>
    public bool wave0;
    public bool wave01;
    public bool wave02;
    public bool wave03;
    private bool nextStage;
    /// <summary>
    /// Stays true until the wave's first running frame has built its fence, so the setup runs once
    /// and crossing the trigger again cannot restart a finished wave.
    /// </summary>
    private bool wave0_start = true;
    private bool wave01_start = true;
    private bool wave02_start = true;
    private bool wave03_start = true;
    private Animation UIAnim;
    public GameObject arrowObj;
    public GameObject fingerObj;
    public GameObject fadeObj;
    private GameObject playerPrefabObj;
    private Transform playerPrefab;
    private Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;
    private Transform enemyPrefab;
    private Transform bigEnemyPrefab;
    private Transform enemyInstance;
    private Transform marvelPrefab;
    private Transform marvelInstance;
    private CameraCtrl cameraCtrl;
    private GameLogic gl;
    private MovePad movePad;
    /// <summary>
    /// Seconds since the last spawn check fired; one counter is shared by every wave and is reset
    /// only when the interval elapses, so a new wave can start with time carried over from the
    /// previous one.
    /// </summary>
    public float time;
    /// <summary>
    /// Starts at 0, so the first frame of the first wave passes the spawn check at once; each reset
    /// afterwards draws a new value from 0.5 to 2 seconds.
    /// </summary>
    private float timeInterval;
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
    public Transform cameraPoint01;
    /// <summary>
    /// Set by Default and Default02 and cleared when a wave starts; while true, Update eases the
    /// camera limits outward toward defaultPosMinX and defaultPosMaxX.
    /// </summary>
    private bool toDefault;
    private float defaultPosMinX;
    private float defaultPosMaxX;
    public Transform bg01Trans;
    public Transform bg02Trans;
    public ShipTentCtrl tent01;
    public Transform tent01Trans;
    /// <summary>
    /// Counts TentDead calls; the tent waves end only once it is at least 1, and Default resets it
    /// to 0.
    /// </summary>
    private int clearTentNum;
    /// <summary>
    /// Lets each tent wave start its tent only once; it is cleared when the tent is started and set
    /// again by Default.
    /// </summary>
    private bool canTent01 = true;
    private AudioController thisAudio;
    /// <summary>
    /// While true, LateUpdate recycles the background tiles; the exit check clears it so the
    /// backgrounds stay put during the exit walk.
    /// </summary>
    private bool loop = true;
    /// <summary>
    /// creakTimeItv starts at 0, so the first creak plays on the first LateUpdate; later gaps are
    /// 3.5 to 5 seconds.
    /// </summary>
    private float creakTime;
    private float creakTimeItv;
    private Transform octopusPrefab;
    private Transform witchPrefab;
    private bool loadLevel;
    /// <summary>
    /// Stage number saved by ES2 under "Stage", read in Start so LoadLevel can avoid lowering it.
    /// </summary>
    private int stageProgress;

    public virtual void Awake()
    {
        // Awake only caches references and spawns the player; Start later finds that player by
        // tag, which relies on Awake running before Start.
        thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic) GetComponent(typeof(GameLogic));
        // Outfit 0 uses the base player prefab; any other value appends its number to the outfit
        // path, e.g. outfit 3 loads "Players/Outfit/Player_O3".
        if (gl.outfit == 0)
            playerPrefabObj = (GameObject) Resources.Load("Players/Player");
        else
            playerPrefabObj = (GameObject) Resources.Load(RuntimeServices.op_Addition("Players/Outfit/Player_O", gl.outfit));
        playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl) GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        movePad = (MovePad) GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
        UIAnim = (Animation) GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
        // These objects are found by exact name, so renaming any of them in the scene makes Find
        // return null and the GetComponent call throw.
        boundryLeft = (Transform) GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
        boundryRight = (Transform) GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
        boundryUp = (Transform) GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
        boundryDown = (Transform) GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
        boundry01 = (Transform) GameObject.Find("Boundry01").GetComponent(typeof(Transform));
        boundry02 = (Transform) GameObject.Find("Boundry02").GetComponent(typeof(Transform));
        wave0_Trigger = (Transform) GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
        wave01_Trigger = (Transform) GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
        wave02_Trigger = (Transform) GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
        wave03_Trigger = (Transform) GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
        // The spawn height 0.1981766 is the same y that every enemy spawn and auto-move target in
        // this class uses.
        UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity); //Instantiate Player
    }

    public virtual IEnumerator Start()
    {
        // Read first so LoadLevel can compare the saved stage against 40.
        stageProgress = ES2.Load<int>("Stage");
        screenRatio = gl.screenRatio;
        // Finds the player instance that Awake spawned; both cached components come from the same
        // tagged object.
        playerTrans = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch) GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        // Prefabs are looked up from the PoolManager pools by name once here so the spawn methods
        // can pass them to Pools["Enemy"].Spawn later.
        enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy11"];
        bigEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
        octopusPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Octopus"];
        witchPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WitchEnemy"];
        marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        // Sets the camera range for walking between waves and places the outer walls 0.5285 beyond
        // it; e.g. on 3/2 minPos.x is 0.19 and the left wall lands at 0.19 - 0.5285 + 0.083 =
        // -0.2555, the extra 0.083 pulling both walls inward on that ratio.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.19f;
            // The right limit is tied to the last wave's trigger, so moving that trigger in the
            // scene moves the end of the walkable area.
            cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = cameraCtrl.minPos.x - 0.5285f + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = cameraCtrl.minPos.x - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = cameraCtrl.minPos.x - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            // On 19.5/9 the camera range is shifted 0.157 inward at both ends and the camera root
            // is nudged 0.157 right to match; the walls sit the extra 0.157 plus 0.5285 outside
            // it, e.g. left = 0.347 - 0.157 - 0.5285 = -0.3385.
            cameraCtrl.minPos.x = 0.347f;
            cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f - 0.157f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = cameraCtrl.minPos.x - 0.157f - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
            boundryRight.position = rightPos;
            cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0, 0);
        }
        // Music and ambience start only when enabled in GameLogic and not already playing, so a
        // track that is still running is not restarted.
        if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Mission"))
            AudioController.PlayMusic("Mission", 1f, 0, 0f); //Play bgm
        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
            AudioController.PlayAmbienceSound("Amb", 1, 0, 0); //Play ambience
        // Intro sequence: camera follow and UI are switched off while the player auto-walks in,
        // after 2 seconds the auto-move is cancelled and UI and camera return, and 0.4 seconds
        // later the move pad accepts input.
        cameraCtrl.enable = false;
        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.4f);
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.6f);
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver); //Player cancel auto move
        playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver); //Player cutThrough false
        UIAnim.Play("UIIn");
        cameraCtrl.enable = true;
        yield return new WaitForSeconds(0.4f);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Update()
    {
        // Eases the camera limits back out after a wave at 0.8 units per second, only while the
        // player is moving horizontally; e.g. at 60 fps each side widens by about 0.013 per frame
        // until the clamps below set it exactly to the default.
        if (toDefault && playerCtrl.movement.x != 0)
        {
            if (!(cameraCtrl.minPos.x <= defaultPosMinX))
                cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
            if (!(cameraCtrl.maxPos.x >= defaultPosMaxX))
                cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
            // The step is added before these checks, so they stop the last step from going past
            // the default values.
            if (!(cameraCtrl.minPos.x > defaultPosMinX))
                cameraCtrl.minPos.x = defaultPosMinX;
            if (!(cameraCtrl.maxPos.x < defaultPosMaxX))
                cameraCtrl.maxPos.x = defaultPosMaxX;
        }
        // A wave can only trigger when no wave is running and it has never started; crossing means
        // the player's x is at or beyond the trigger's x.
        if (!wave0 && !wave01 && !wave02 && !wave03 && wave0_start)
        {
            if (!(playerTrans.position.x < wave0_Trigger.position.x))
                wave0 = true;
        }
        if (wave0)
        {
            // Turning toDefault off stops the post-wave easing so it cannot widen the camera
            // limits set for this fence.
            toDefault = false;
            if (wave0_start)
            {
                // Builds the fence from the trigger's local x: left wall 0.519717 behind it and
                // right wall 1.044381 ahead, 1.564098 apart; on 3/2 both walls move 0.083 inward,
                // leaving 1.398098.
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
                    boundryRight.localPosition = rightPos;
                    // Camera limits are taken from the walls' world positions after they move,
                    // 0.5285 inside each wall, the same gap Start uses between walls and camera
                    // range.
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave0_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave0_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave0_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave0_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave0_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave0_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    // On 19.5/9 the camera insets are 0.68 on the left and 0.655 on the right
                    // instead of 0.5285.
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                float centerX;
                // centerX is the midpoint of the two walls, e.g. walls at 2.0 and 3.5 give (3.5 -
                // 2.0) / 2 + 2.0 = 2.75; waveLocation is moved there so SpawnEnemy and
                // SpawnEnemyBig can tell which side of the arena the player is on.
                centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                // Clearing the start flag makes this setup run only on the wave's first frame and
                // keeps the wave from retriggering later.
                wave0_start = false;
            }
            // Spawn check: once time reaches the random interval, each enemy type may spawn if its
            // caps allow, then the timer restarts with a new interval of 0.5 to 2 seconds.
            time = time + Time.deltaTime;
            if (!(time < timeInterval))
            {
                // Witches: up to 12 in total, only while gl.enemyCount is under 4; big enemies: up
                // to 2 in total, only while gl.enemyCountBig is 0.
                if (gl.totleCount < 12 && gl.enemyCount < 4)
                    SpawnWitch();
                if (gl.totleCountBig < 2 && gl.enemyCountBig < 1)
                    SpawnEnemyBig();
                time = 0;
                timeInterval = Random.Range(0.5f, 2);
            }
            // The wave ends only when all spawn totals are reached and matched by kills, 12
            // regular and 2 big; Default02 then zeros these counters for the next wave.
            if (gl.totleCount >= 12 && gl.killCount >= 12 && gl.totleCountBig >= 2 && gl.killCountBig >= 2)
            {
                wave0 = false;
                Default02();
            }
        }
        // Same trigger rule for the next fence; it cannot fire while wave0 is running because
        // wave0 is part of the condition.
        if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start)
        {
            if (!(playerTrans.position.x < wave01_Trigger.position.x))
                wave01 = true;
        }
        if (wave01)
        {
            toDefault = false;
            if (wave01_start)
            {
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave01_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave01_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave01_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave01_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave01_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave01_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                float centerX;
                centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                wave01_start = false;
            }
            time = time + Time.deltaTime;
            if (!(time < timeInterval))
            {
                // Only octopuses here: up to 20 in total, spawned while gl.enemyCount is under 3.
                if (gl.totleCount < 20 && gl.enemyCount < 3)
                    SpawnOctopus();
                time = 0;
                timeInterval = Random.Range(0.5f, 2);
                // After more than 3 kills, i.e. on the fourth, the tent cutscene starts once;
                // canTent01 blocks repeats until Default sets it again.
                if (gl.killCount > 3 && canTent01)
                {
                    StartCoroutine(CutTent());
                    canTent01 = false;
                }
            }
            // Ending needs all 20 killed and at least one TentDead call, so the wave waits on the
            // tent even after the last octopus falls.
            if (gl.totleCount >= 20 && gl.killCount >= 20 && clearTentNum >= 1)
            {
                wave01 = false;
                Default();
            }
        }
        // This trigger checks wave01, wave02 and wave03 and its own start flag before comparing
        // the player's x with wave02_Trigger.
        if (!wave01 && !wave02 && !wave03 && wave02_start)
        {
            if (!(playerTrans.position.x < wave02_Trigger.position.x))
                wave02 = true;
        }
        if (wave02)
        {
            toDefault = false;
            if (wave02_start)
            {
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave02_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave02_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave02_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave02_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave02_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave02_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                float centerX;
                centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                wave02_start = false;
            }
            time = time + Time.deltaTime;
            if (!(time < timeInterval))
            {
                // Spawn mix: regular enemies while the total is under 12, witches for totals 12 to
                // 19, and big enemies while fewer than 3 have been spawned and gl.enemyCount is 0.
                if (gl.totleCount < 12 && gl.enemyCount < 4)
                    SpawnEnemy();
                if (gl.totleCount >= 12 && gl.totleCount < 20 && gl.enemyCount < 3)
                    SpawnWitch();
                if (gl.totleCountBig < 3 && gl.enemyCount < 1)
                    SpawnEnemyBig();
                time = 0;
                timeInterval = Random.Range(0.5f, 2);
            }
            // Ends when 20 regular and 3 big enemies have all been spawned and killed.
            if (gl.totleCount >= 20 && gl.killCount >= 20 && gl.totleCountBig >= 3 && gl.killCountBig >= 3)
            {
                wave02 = false;
                Default();
            }
        }
        // Last wave trigger; its x also anchors the camera range set in Start and Default and the
        // exit point below.
        if (!wave01 && !wave02 && !wave03 && wave03_start)
        {
            if (!(playerTrans.position.x < wave03_Trigger.position.x))
                wave03 = true;
        }
        if (wave03)
        {
            toDefault = false;
            if (wave03_start)
            {
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave03_Trigger.localPosition.x - 0.519717f + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave03_Trigger.localPosition.x + 1.044381f - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave03_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave03_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave03_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave03_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = wave03_Trigger.localPosition.x - 0.519717f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = wave03_Trigger.localPosition.x + 1.044381f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                float centerX;
                centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 wavePos = waveLocation.position;
                wavePos.x = centerX;
                waveLocation.position = wavePos;
                wave03_start = false;
            }
            time = time + Time.deltaTime;
            if (!(time < timeInterval))
            {
                if (gl.totleCount < 20 && gl.enemyCount < 3)
                    SpawnOctopus();
                time = 0;
                timeInterval = Random.Range(0.5f, 2);
                if (gl.killCount > 3 && canTent01)
                {
                    // The tent is spawned directly here, without the CutTent camera sequence used
                    // in the earlier tent wave.
                    tent01.Spawn();
                    canTent01 = false;
                }
            }
            // Finishing this wave reopens the level and arms the exit check below.
            if (gl.totleCount >= 20 && gl.killCount >= 20 && clearTentNum >= 1)
            {
                wave03 = false;
                Default();
                nextStage = true;
            }
        }
        // The exit fires once the player reaches 1.56 past the last trigger; clearing nextStage
        // keeps NextStage from starting twice, and clearing loop freezes the background tiles.
        if (nextStage)
        {
            if (!(playerTrans.position.x < wave03_Trigger.position.x + 1.56f))
            {
                StartCoroutine(NextStage());
                loop = false;
                nextStage = false;
            }
        }
    }

    public virtual void LateUpdate()
    {
        // Two background tiles leapfrog in steps of 3.0130737: when the player passes bg02, bg01
        // jumps onto bg02's x and bg02 moves one step ahead, e.g. tiles at 0 and 3.013 with the
        // player at 3.1 become 3.013 and 6.026. The second check does the mirror move when the
        // player is left of bg01.
        if (loop)
        {
            if (!(playerTrans.position.x <= bg02Trans.position.x))
            {
                Vector3 bg01Pos = bg01Trans.position;
                bg01Pos.x = bg02Trans.position.x;
                bg01Trans.position = bg01Pos;
                Vector3 bg02Pos = bg02Trans.position;
                bg02Pos.x = bg02Trans.position.x + 3.0130737f;
                bg02Trans.position = bg02Pos;
            }
            if (!(playerTrans.position.x >= bg01Trans.position.x))
            {
                Vector3 bg02Pos = bg02Trans.position;
                bg02Pos.x = bg01Trans.position.x;
                bg02Trans.position = bg02Pos;
                Vector3 bg01Pos = bg01Trans.position;
                bg01Pos.x = bg01Trans.position.x - 3.0130737f;
                bg01Trans.position = bg01Pos;
            }
        }
        // Creaks are timed outside the loop check, so they keep playing after the background tiles
        // are frozen.
        ShipCreak();
    }

    public virtual void ShipCreak()
    {
        // Accumulates frame time and plays one creak each time the random gap is reached, then
        // draws the next gap.
        creakTime = creakTime + Time.deltaTime;
        if (!(creakTime < creakTimeItv))
        {
            creakTime = 0;
            AudioController.Play("ShipCreak"); //Play ShipCreak
            creakTimeItv = Random.Range(3.5f, 5);
        }
    }

    /// <summary>
    /// Tent intro: camera shake, after 1 second a Query message to the player and the tent spawn,
    /// after 1.5 more seconds the camera swings to the tent, then slow motion and the return to the
    /// player 0.2 seconds apart, about 2.9 seconds in all.
    /// </summary>
    public virtual IEnumerator CutTent()
    {
        cameraCtrl.ShakeCut();
        yield return new WaitForSeconds(1);
        playerTrans.gameObject.SendMessage("Query", SendMessageOptions.DontRequireReceiver);
        tent01.Spawn();
        yield return new WaitForSeconds(1.5f);
        ChangeCameraTargetTent();
        yield return new WaitForSeconds(0.2f);
        playerTrans.gameObject.SendMessage("SlowMotionTest", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(RecoverCameraTarget());
    }

    public virtual void SpawnEnemy()
    {
        // Enemies enter at the wall on the far side of waveLocation from the player: at the right
        // wall when the player is at or left of the center, otherwise at the left wall; z is
        // random between the up and down boundaries.
        if (!(playerTrans.position.x > waveLocation.position.x))
            enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        else
            enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    public virtual void SpawnEnemyBig()
    {
        // Same side rule as SpawnEnemy, using the big enemy prefab.
        if (!(playerTrans.position.x > waveLocation.position.x))
            enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        else
            enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    public virtual void SpawnOctopus()
    {
        // Octopuses appear near the player, within 0.6 either side on x, rather than at a wall.
        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(octopusPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.6f, 0.6f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    public virtual void SpawnWitch()
    {
        // Witches appear within 0.45 of the player's x, at a random z between the up and down
        // boundaries.
        enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(witchPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.45f, 0.45f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    public virtual void TentDead()
    {
        // Public hook counted by the tent waves; it must be called at least once for either tent
        // wave to finish.
        clearTentNum++;
    }

    public virtual IEnumerator LoadLevel()
    {
        // Fades out, raises the saved stage to 40 if it is lower so progress never goes backward,
        // stores nextLevelName under "LoadLevel", then after 0.4 seconds in all despawns
        // PublicPool and loads the "Loading" scene.
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        if (stageProgress < 40)
            ES2.Save<int>(40, "Stage");
        ES2.Save<string>(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }

    public virtual IEnumerator RestartLevel()
    {
        // Same fade and pool cleanup as LoadLevel, but it saves nothing and reloads scene "39"
        // directly.
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("39");
    }

    public virtual void Wave02()
    {
        // Starts the second fence without the player crossing its trigger; the fence setup still
        // runs on the next Update as long as wave02_start is true.
        wave02 = true;
    }

    /// <summary>
    /// Ends a wave: shows the finger and arrow hint, sets toDefault so Update eases the camera
    /// limits out, moves the outer walls straight to the default range, and zeros every GameLogic
    /// counter the waves test plus the tent state.
    /// </summary>
    public virtual void Default()
    {
        ((Renderer) fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer) arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            // The default max is the last trigger plus 1.06, less than the 1.31 used in Start;
            // e.g. with the trigger at 10, Start lets the camera reach 11.31 but after a wave it
            // eases only to 11.06.
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            // Walls move at once to 0.5285 outside the default range, while the camera limits
            // reach that range gradually in Update.
            leftPos.x = defaultPosMinX - 0.5285f + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f - 0.083f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.347f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.157f - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.157f + 0.5285f;
            boundryRight.position = rightPos;
        }
        // Counters must be zeroed here, since each wave's end test compares them against fixed
        // totals from zero.
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
        gl.totleCountBig = 0;
        gl.killCountBig = 0;
        clearTentNum = 0;
        canTent01 = true;
    }

    /// <summary>
    /// Performs the same steps as Default; the end of wave0 calls this one.
    /// </summary>
    public virtual void Default02()
    {
        ((Renderer) fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer) arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.5285f + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f - 0.083f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.5285f;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.347f;
            defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = defaultPosMinX - 0.157f - 0.5285f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = defaultPosMaxX + 0.157f + 0.5285f;
            boundryRight.position = rightPos;
        }
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
        gl.totleCountBig = 0;
        gl.killCountBig = 0;
        clearTentNum = 0;
        canTent01 = true;
    }

    public virtual void PlayerAutoMove01()
    {
        // Intro walk target, at the same height and depth where Awake spawned the player.
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator NextStage()
    {
        // Exit: input is taken away, the player auto-walks toward x 99 and its hp is saved, then
        // after 1.2 seconds LoadLevel starts the scene change.
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver); //Player cutThrough true
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, -0.2666858f), SendMessageOptions.DontRequireReceiver); //Player event auto move
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver); //save player hp
        yield return new WaitForSeconds(1.2f);
        StartCoroutine(LoadLevel());
    }

    public virtual void ChangeCameraTarget01()
    {
        // Points the camera at cameraPoint01 with clamping and offset off, so it may leave the
        // current camera range, at smoothing 3.
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 3;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    public virtual void ChangeCameraTargetTent()
    {
        // The camera follows the tent while staying clamped to the current fence limits.
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = tent01Trans;
    }

    public virtual IEnumerator RecoverCameraTarget()
    {
        // Returns the camera to the player with clamp and offset on; smoothing stays at 4 for 1
        // second, then goes to 5.
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = playerTrans;
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds(1);
        cameraCtrl.smooth = 5;
    }

    /// <summary>
    /// These four public wrappers let other objects play the UI animations or toggle the move pad
    /// through this component.
    /// </summary>
    public virtual void UIIn()
    {
        UIAnim.Play("UIIn");
    }

    public virtual void UIOut()
    {
        UIAnim.Play("UIOut");
    }

    public virtual void CtrlTrue()
    {
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void CtrlFalse()
    {
        movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
