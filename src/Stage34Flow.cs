/*
 * Runs one scrolling stage, from the player's spawn to the scene change. Awake gathers scene
 * objects and instantiates the player prefab chosen by the outfit. Start needs that player: it
 * sets camera limits for the screen ratio and plays a timed intro before enabling the move pad.
 * Each frame, Update compares the player's x with trigger transforms to open waves in turn. An
 * open wave walls in the arena by moving boundaries and camera clamps, spawns pooled enemies on a
 * random timer against GameLogic counters, and calls Default to reopen the stage. After
 * NextStageTrue, passing the last trigger runs NextStage and then LoadLevel, which saves progress
 * and loads the Loading scene.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Stage34Flow : MonoBehaviour {
    /// <summary>
    /// Copied from GameLogic in Start and compared against exactly "3/2", "4/3", "16/9" and
    /// "19.5/9". Any other string matches no branch, so boundaries and camera clamps keep their
    /// scene values.
    /// </summary>
    private string screenRatio = null;
    public string nextLevelName = null;
    /// <summary>
    /// Update sets wave0, wave01 and wave02 when the player crosses a trigger, Wave02() sets wave02
    /// directly, and Default and Default02 clear the first three. wave03 is only ever read in this
    /// class.
    /// </summary>
    public bool cutStart = false;
    public bool wave0 = false;
    public bool wave01 = false;
    public bool wave02 = false;
    public bool wave03 = false;
    private bool nextStage = false;
    /// <summary>
    /// One-shot guards, each cleared after its wave's arena setup runs, so a trigger can open its
    /// wave only once per scene load.
    /// </summary>
    private bool wave0_start = true;
    private bool wave01_start = true;
    private bool wave02_start = true;
    private bool wave03_start = true;
    private bool cut01_start = true;
    private Animation UIAnim = null;
    public GameObject arrowObj = null;
    public GameObject fingerObj = null;
    public GameObject fadeObj = null;
    private GameObject playerPrefabObj = null;
    private Transform playerPrefab = null;
    private Transform playerTrans = null;
    private PlayerCtrl_Touch playerCtrl = null;
    private Transform enemyInstance = null;
    private CameraCtrl cameraCtrl = null;
    private GameLogic gl = null;
    private MovePad movePad = null;
    /// <summary>
    /// Seconds since the last spawn check. It is shared by wave0 and wave01 and is not reset when a
    /// wave starts, so time left over from one wave carries into the next.
    /// </summary>
    public float time = 0;
    /// <summary>
    /// Delay before the next spawn check. It starts at 1 s and is re-rolled after each check:
    /// 0.5–1.5 s in wave0, 0.7–2.5 s in wave01.
    /// </summary>
    private float timeInterval = 1;
    private Transform boundryLeft = null;
    private Transform boundryRight = null;
    private Transform boundryUp = null;
    private Transform boundryDown = null;
    private Transform boundry01 = null;
    private Transform boundry02 = null;
    private Transform wave0_Trigger = null;
    private Transform wave01_Trigger = null;
    private Transform wave02_Trigger = null;
    private Transform wave03_Trigger = null;
    private Collider wave01R_Collider = null;
    private Collider wave02L_Collider = null;
    private Collider wave02R_Collider = null;
    public Transform waveLocation = null;
    public Transform waveSpawnL = null;
    public Transform waveSpawnR = null;
    public Transform cameraPoint01 = null;
    public Transform bg01Trans = null;
    public Transform bg02Trans = null;
    public Transform bossBarTrans = null;
    public SlimeBossCtrl bossCtrl = null;
    /// <summary>
    /// Set by Default and cleared when any wave runs. While set, Update eases the camera clamps out
    /// toward defaultPosMinX and defaultPosMaxX.
    /// </summary>
    private bool toDefault = false;
    private float defaultPosMinX = 0f;
    private float defaultPosMaxX = 0f;
    private AudioController thisAudio = null;
    /// <summary>
    /// Enables the background leapfrog in LateUpdate. It is cleared for good once the exit sequence
    /// starts.
    /// </summary>
    private bool loop = true;
    private Transform slimeEnemyPrefab = null;
    private Transform crackPrefab = null;
    private Transform crackInstance = null;
    private Transform crackPiecePrefab = null;
    private Transform crackPieceInstance = null;
    private Transform zombie01Prefab = null;
    private Transform zombie02Prefab = null;
    private Transform zombie03Prefab = null;
    private Transform zombieInstance = null;
    private Transform bigZombiePrefab = null;
    private Transform bigZombieInstance = null;
    private bool loadLevel = false;
    /// <summary>
    /// Saved stage index read in Start. LoadLevel writes 35 only when this is lower, so this class
    /// never lowers the stored progress.
    /// </summary>
    private int stageProgress = 0;

    public Stage34Flow()
    {
    }

    public void Awake()
    {
        // Awake only collects references and creates the player. Start, which Unity runs after
        // Awake, relies on the player object this leaves in the scene.
        thisAudio = ((AudioController)(GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))));
        gl = ((GameLogic)(GetComponent(typeof(GameLogic))));
        // Outfit 0 uses the base player prefab. Any other value builds the resource path from the
        // number, so outfit 2 loads "Players/Outfit/Player_O2".
        if (gl.outfit == 0)
        {
            playerPrefabObj = ((GameObject)(Resources.Load("Players/Player")));
        }
        else
        {
            playerPrefabObj = ((GameObject)(Resources.Load("Players/Outfit/Player_O" + gl.outfit)));
        }
        // Taking the prefab's Transform means the Instantiate below is given a Transform and
        // returns the clone's Transform.
        playerPrefab = ((Transform)(playerPrefabObj.GetComponent(typeof(Transform))));
        cameraCtrl = ((CameraCtrl)(GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl))));
        movePad = ((MovePad)(GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad))));
        UIAnim = ((Animation)(GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation))));
        boundryLeft = ((Transform)(GameObject.Find("BoundryLeft").GetComponent(typeof(Transform))));
        boundryRight = ((Transform)(GameObject.Find("BoundryRight").GetComponent(typeof(Transform))));
        boundryUp = ((Transform)(GameObject.Find("BoundryUp").GetComponent(typeof(Transform))));
        boundryDown = ((Transform)(GameObject.Find("BoundryDown").GetComponent(typeof(Transform))));
        boundry01 = ((Transform)(GameObject.Find("Boundry01").GetComponent(typeof(Transform))));
        boundry02 = ((Transform)(GameObject.Find("Boundry02").GetComponent(typeof(Transform))));
        wave0_Trigger = ((Transform)(GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform))));
        wave01_Trigger = ((Transform)(GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform))));
        wave02_Trigger = ((Transform)(GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform))));
        wave03_Trigger = ((Transform)(GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform))));
        // The player appears at a fixed point. PlayerAutoMove01 later walks it to x 0.07369385 at
        // the same height and depth, and the enemy spawners reuse the height 0.1981766.
        Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }

    public IEnumerator Start()
    {
        // Reads the saved stage index under the key "Stage" so that LoadLevel can compare against
        // it.
        stageProgress = ES2.Load<int>("Stage");
        screenRatio = gl.screenRatio;
        // Looks up the player created in Awake by its Player tag. Both the transform and the
        // PlayerCtrl_Touch are taken from the object that lookup returns.
        playerTrans = ((Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform))));
        playerCtrl = ((PlayerCtrl_Touch)(GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch))));
        // Each prefab is looked up once by name in the GamePool or Enemy pool, then reused by
        // every spawn call.
        crackPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["HoleCrack"];
        crackPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["CrackPiece"];
        zombie01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie01"];
        zombie02Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie02"];
        zombie03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie03"];
        bigZombiePrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigZombie"];
        slimeEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["SlimeEnemy01"];
        // Sets the camera's x clamp for the open stage and places the side walls 0.5285 beyond it.
        // For 4/3 and 16/9 with wave02_Trigger at x 5, maxPos.x is 6.31 and the right wall lands
        // at 6.8385. For 3/2 each wall is pulled 0.083 inward, putting the right wall at 6.7555.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = wave02_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = cameraCtrl.minPos.x - 0.5285f + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                cameraCtrl.minPos.x = 0.19f;
                cameraCtrl.maxPos.x = wave02_Trigger.position.x + 1.31f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = cameraCtrl.minPos.x - 0.5285f;
                boundryLeft.position = leftPos;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    cameraCtrl.minPos.x = 0.19f;
                    cameraCtrl.maxPos.x = wave02_Trigger.position.x + 1.31f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = cameraCtrl.minPos.x - 0.5285f;
                    boundryLeft.position = leftPos;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
                    boundryRight.position = rightPos;
                }
                else
                {
                    // The wider ratio narrows the clamp by 0.157 on each side but pushes the walls
                    // back out by the same 0.157. The walls therefore land where 4/3 puts them:
                    // the left one at 0.347 - 0.157 - 0.5285 = -0.3385, the same as 0.19 - 0.5285.
                    // The camera root also shifts 0.157 to the right.
                    if (screenRatio == "19.5/9")
                    {
                        cameraCtrl.minPos.x = 0.347f;
                        cameraCtrl.maxPos.x = (wave02_Trigger.position.x + 1.31f) - 0.157f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = (cameraCtrl.minPos.x - 0.157f) - 0.5285f;
                        boundryLeft.position = leftPos;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = (cameraCtrl.maxPos.x + 0.157f) + 0.5285f;
                        boundryRight.position = rightPos;
                        cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0, 0);
                    }
                }
            }
        }
        // Music and ambience start only when the matching GameLogic toggle equals 1.
        if (gl.musicTrigger == 1)
        {
            AudioController.PlayMusic("Horror2", 1, 0, 0);
        }
        if (gl.sfxTrigger == 1)
        {
            AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
        }
        // Intro timing: camera follow off and UI hidden; after 0.4 s the player auto-walks in;
        // after 1 s more the camera and UI return; 0.5 s later the move pad is enabled. Control
        // arrives 1.9 s after Start begins.
        cameraCtrl.enable = false;
        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.4f);
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1);
        // These player messages use DontRequireReceiver, so a missing handler is skipped silently.
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.enable = true;
        UIAnim.Play("UIIn");
        yield return new WaitForSeconds(0.5f);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public void Update()
    {
        // While the stage is open again, the clamps widen by 0.8 units per second, but only on
        // frames where the player moves horizontally. Taking minPos.x from 2.0 down to 0.19 needs
        // about 2.26 s of walking.
        if (toDefault && playerCtrl.movement.x != 0)
        {
            if (!(cameraCtrl.minPos.x <= defaultPosMinX))
            {
                cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
            }
            if (!(cameraCtrl.maxPos.x >= defaultPosMaxX))
            {
                cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
            }
            // These two checks catch the frame that steps past a default and write the exact
            // value, so after this block the clamps never lie beyond defaultPosMinX or
            // defaultPosMaxX.
            if (!(cameraCtrl.minPos.x > defaultPosMinX))
            {
                cameraCtrl.minPos.x = defaultPosMinX;
            }
            if (!(cameraCtrl.maxPos.x < defaultPosMaxX))
            {
                cameraCtrl.maxPos.x = defaultPosMaxX;
            }
        }
        // A wave opens only when no wave is running, its one-shot flag is still set and the
        // player's x has reached its trigger. Because the checks run in order, one frame can set
        // wave0 and also run its setup in the block below.
        if (!wave0 && !wave01 && !wave02 && !wave03 && wave0_start && !(playerTrans.position.x < wave0_Trigger.position.x))
        {
            wave0 = true;
        }
        if (wave0)
        {
            // Any running wave cancels the camera easing that Default started.
            toDefault = false;
            if (wave0_start)
            {
                // Walls in the arena around the trigger: left wall at trigger - 0.519717, right
                // wall at trigger + 1.044381 (1.564098 apart), each pulled 0.083 inward for 3/2.
                // The clamps sit 0.5285 inside the walls, or 0.68 and 0.655 inside for 19.5/9.
                // With the trigger at local x 2.0 on 16/9, the walls are 1.480283 and 3.044381,
                // and the clamps 2.008783 and 2.515881 when local matches world.
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = (wave0_Trigger.localPosition.x - 0.519717f) + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = (wave0_Trigger.localPosition.x + 1.044381f) - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else
                {
                    if (screenRatio == "4/3")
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
                    else
                    {
                        if (screenRatio == "16/9")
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
                        else
                        {
                            if (screenRatio == "19.5/9")
                            {
                                Vector3 leftPos = boundryLeft.localPosition;
                                leftPos.x = wave0_Trigger.localPosition.x - 0.519717f;
                                boundryLeft.localPosition = leftPos;
                                Vector3 rightPos = boundryRight.localPosition;
                                rightPos.x = wave0_Trigger.localPosition.x + 1.044381f;
                                boundryRight.localPosition = rightPos;
                                cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                                cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                            }
                        }
                    }
                }
                // Centres waveLocation between the walls, so this has to follow the wall moves
                // above. For walls at 1.480283 and 3.044381 the centre is 0.782049 + 1.480283 =
                // 2.262332.
                Vector3 wavePos = waveLocation.position;
                wavePos.x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                waveLocation.position = wavePos;
                // Clearing the flag limits the setup to one frame, while the spawning below keeps
                // running every frame.
                wave0_start = false;
            }

            // When the timer passes the interval, one slime spawns if totleCountAdd is below 15
            // and enemyCountAdd below 4. The timer resets and the interval is re-rolled whether or
            // not a slime spawned.
            time += Time.deltaTime;
            if (!(time < timeInterval))
            {
                if (gl.totleCountAdd < 15 && gl.enemyCountAdd < 4)
                {
                    SpawnSlimeEnemy();
                }
                time = 0;
                timeInterval = Random.Range(0.5f, 1.5f);
            }
            // The wave ends when both add counters reach 15. This class only reads them and zeroes
            // them in Default; it never increments them itself.
            if (gl.totleCountAdd >= 15 && gl.killCountAdd >= 15)
            {
                wave0 = false;
                Default();
            }
        }
        // Wave01 opens on the same rule as wave0, against its own trigger, and only while wave0 is
        // not running.
        if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start && !(playerTrans.position.x < wave01_Trigger.position.x))
        {
            wave01 = true;
        }
        if (wave01)
        {
            toDefault = false;
            if (wave01_start)
            {
                // Same arena setup as wave0, measured from wave01_Trigger.
                if (screenRatio == "3/2")
                {
                    Vector3 leftPos = boundryLeft.localPosition;
                    leftPos.x = (wave01_Trigger.localPosition.x - 0.519717f) + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = (wave01_Trigger.localPosition.x + 1.044381f) - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else
                {
                    if (screenRatio == "4/3")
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
                    else
                    {
                        if (screenRatio == "16/9")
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
                        else
                        {
                            if (screenRatio == "19.5/9")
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
                        }
                    }
                }
                Vector3 wavePos = waveLocation.position;
                wavePos.x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                waveLocation.position = wavePos;
                wave01_start = false;
            }

            // While totleCountAdd is below 15, each check starts one zombie spawn if enemyCountAdd
            // is below 4. In the else branch totleCountAdd is already at least 15, so only the big
            // zombie check there can lead to a spawn, and only while totleCountBig and
            // enemyCountBig are both below 1.
            time += Time.deltaTime;
            if (!(time < timeInterval))
            {
                if (gl.totleCountAdd < 15)
                {
                    if (gl.enemyCountAdd < 4)
                    {
                        // Spawns run as coroutines because each one waits a frame and then 0.15 s
                        // before the enemy appears. Several can be in flight at once.
                        StartCoroutine(SpawnZombie());
                    }
                }
                else
                {
                    if (gl.totleCountAdd < 15 && gl.enemyCountAdd < 3)
                    {
                        StartCoroutine(SpawnZombie());
                    }
                    if (gl.totleCountBig < 1 && gl.enemyCountBig < 1)
                    {
                        StartCoroutine(SpawnBigZombie());
                    }
                }
                time = 0;
                timeInterval = Random.Range(0.7f, 2.5f);
            }
            // Default reopens the stage only once 15 adds have been counted as spawned and killed
            // and at least one big zombie has been counted both ways.
            if (gl.totleCountAdd >= 15 && gl.killCountAdd >= 15 && gl.totleCountBig >= 1 && gl.killCountBig >= 1)
            {
                wave01 = false;
                Default();
            }
        }
        // This check omits wave0. Wave02() can also set the flag directly, bypassing the trigger.
        if (!wave01 && !wave02 && !wave03 && wave02_start && !(playerTrans.position.x < wave02_Trigger.position.x))
        {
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
                    leftPos.x = (wave02_Trigger.localPosition.x - 0.519717f) + 0.083f;
                    boundryLeft.localPosition = leftPos;
                    Vector3 rightPos = boundryRight.localPosition;
                    rightPos.x = (wave02_Trigger.localPosition.x + 1.044381f) - 0.083f;
                    boundryRight.localPosition = rightPos;
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else
                {
                    if (screenRatio == "4/3")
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
                    else
                    {
                        if (screenRatio == "16/9")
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
                        else
                        {
                            if (screenRatio == "19.5/9")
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
                        }
                    }
                }
                // After the wave point is centred, the boss intro coroutine starts once, since
                // wave02_start is cleared alongside it. Wave02 has no spawn timer or end test here
                // and stays set until Default or Default02 clears it.
                Vector3 wavePos = waveLocation.position;
                wavePos.x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                waveLocation.position = wavePos;
                wave02_start = false;
                StartCoroutine(bossCtrl.ShowBoss());
            }
        }
        // The exit needs both NextStageTrue and the player at least 1.8 units past wave02_Trigger.
        // Clearing nextStage keeps NextStage from starting twice, and clearing loop freezes the
        // backgrounds.
        if (nextStage && !(playerTrans.position.x < wave02_Trigger.position.x + 1.8f))
        {
            StartCoroutine(NextStage());
            loop = false;
            nextStage = false;
        }
    }

    public void LateUpdate()
    {
        // Two background tiles 2.881606 apart leapfrog the player. Passing bg02's x moves bg01
        // onto bg02 and bg02 one tile ahead; dropping behind bg01 does the mirror image. With bg01
        // at 0, bg02 at 2.881606 and the player at 2.9, the tiles become 2.881606 and 5.763212.
        if (loop)
        {
            if (!(playerTrans.position.x <= bg02Trans.position.x))
            {
                Vector3 bg01Pos = bg01Trans.position;
                bg01Pos.x = bg02Trans.position.x;
                bg01Trans.position = bg01Pos;
                Vector3 bg02Pos = bg02Trans.position;
                bg02Pos.x = bg02Trans.position.x + 2.881606f;
                bg02Trans.position = bg02Pos;
            }
            if (!(playerTrans.position.x >= bg01Trans.position.x))
            {
                Vector3 bg02Pos = bg02Trans.position;
                bg02Pos.x = bg01Trans.position.x;
                bg02Trans.position = bg02Pos;
                Vector3 bg01Pos = bg01Trans.position;
                bg01Pos.x = bg01Trans.position.x - 2.881606f;
                bg01Trans.position = bg01Pos;
            }
        }
    }

    /// <summary>
    /// Drops one pooled slime within 0.5 of a point on x and z. Near the left wall the point is 0.5
    /// inside that wall, near the right wall likewise, otherwise it is the player's x. With the
    /// left wall at 1.48 and the player at 1.7 (below 1.98), x falls between 1.48 and 2.48.
    /// enemyInstance holds only the latest slime.
    /// </summary>
    public void SpawnSlimeEnemy()
    {
        if (!(playerTrans.position.x >= boundryLeft.position.x + 0.5f))
        {
            enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(boundryLeft.position.x + 0.5f + Random.Range(-0.5f, 0.5f), 0.1981766f, playerTrans.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.identity);
        }
        else
        {
            if (!(playerTrans.position.x <= boundryRight.position.x - 0.5f))
            {
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(boundryRight.position.x - 0.5f + Random.Range(-0.5f, 0.5f), 0.1981766f, playerTrans.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            }
            else
            {
                enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.5f, 0.5f), 0.1981766f, playerTrans.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Picks x within 0.9 of the player and z between boundryUp.z - 0.05 and boundryDown.z + 0.05,
    /// then clamps x to 0.05 inside the side walls. It waits one frame before showing the crack.
    /// </summary>
    public IEnumerator SpawnZombie()
    {
        Vector3 zombiePos = new Vector3(playerTrans.position.x + Random.Range(-0.9f, 0.9f), 0.1981766f, Random.Range(boundryUp.position.z - 0.05f, boundryDown.position.z + 0.05f));
        if (!(zombiePos.x >= boundryLeft.position.x + 0.05f))
        {
            zombiePos.x = boundryLeft.position.x + 0.05f;
        }
        if (!(zombiePos.x <= boundryRight.position.x - 0.05f))
        {
            zombiePos.x = boundryRight.position.x - 0.05f;
        }
        yield return null;
        // Random.Range with ints excludes the upper bound, so crackRandom is 1 or 2 at even odds.
        // Case 1 draws the crack as is; case 2 mirrors it with a negative x scale and shifts the
        // crack and its pieces 0.0225 left.
        int crackRandom = Random.Range(1, 3);
        if (crackRandom == 1)
        {
            crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(35, 0, 0));
            crackInstance.localScale = new Vector3(0.00098f, 0.00098f, 0.00098f);
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            // Four pieces spawn on the crack's spot, each told a gravity and a sprite variant.
            // These SendMessage calls omit DontRequireReceiver, so Unity logs an error if the
            // piece has no matching handler.
            crackPieceInstance.SendMessage("Gravity02");
            crackPieceInstance.SendMessage("Sprite01");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite03");
        }
        else
        {
            crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(35, 0, 0));
            crackInstance.localScale = new Vector3(-0.00098f, 0.00098f, 0.00098f);
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity02");
            crackPieceInstance.SendMessage("Sprite01");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite03");
        }
        // The zombie appears 0.15 s after its crack. Random.Range(1, 4) yields 1, 2 or 3, picking
        // Zombie01, Zombie02 or Zombie03 with equal odds.
        yield return new WaitForSeconds(0.15f);
        int zombieRandom = Random.Range(1, 4);
        if (zombieRandom == 1)
        {
            zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie01Prefab, zombiePos, Quaternion.Euler(0, 0, 0));
        }
        else
        {
            if (zombieRandom == 2)
            {
                zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie02Prefab, zombiePos, Quaternion.Euler(0, 0, 0));
            }
            else
            {
                zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie03Prefab, zombiePos, Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Same placement and crack sequence as SpawnZombie, but with a larger crack scale of 0.0012.
    /// In the mirrored case only the pieces move 0.0225 left, not the crack itself.
    /// </summary>
    public IEnumerator SpawnBigZombie()
    {
        Vector3 zombiePos = new Vector3(playerTrans.position.x + Random.Range(-0.9f, 0.9f), 0.1981766f, Random.Range(boundryUp.position.z - 0.05f, boundryDown.position.z + 0.05f));
        if (!(zombiePos.x >= boundryLeft.position.x + 0.05f))
        {
            zombiePos.x = boundryLeft.position.x + 0.05f;
        }
        if (!(zombiePos.x <= boundryRight.position.x - 0.05f))
        {
            zombiePos.x = boundryRight.position.x - 0.05f;
        }
        yield return null;
        int crackRandom = Random.Range(1, 3);
        if (crackRandom == 1)
        {
            crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(35, 0, 0));
            crackInstance.localScale = new Vector3(0.0012f, 0.0012f, 0.0012f);
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity02");
            crackPieceInstance.SendMessage("Sprite01");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite03");
        }
        else
        {
            crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(35, 0, 0));
            crackInstance.localScale = new Vector3(-0.0012f, 0.0012f, 0.0012f);
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity02");
            crackPieceInstance.SendMessage("Sprite01");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite02");
            crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), Quaternion.Euler(0, 0, 0));
            crackPieceInstance.SendMessage("Gravity03");
            crackPieceInstance.SendMessage("Sprite03");
        }
        yield return new WaitForSeconds(0.15f);
        // The big zombie is nudged by the sign of crackInstance's x scale and by which side of the
        // spawn point the player stands on. Unmirrored: -0.0097 when the player is to the right,
        // -0.017 otherwise. Mirrored: 0.01618 and 0.0107 respectively.
        if (!(crackInstance.localScale.x <= 0))
        {
            if (!(playerTrans.position.x <= zombiePos.x))
            {
                bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new Vector3(-0.0097f, 0, 0), Quaternion.Euler(0, 0, 0));
            }
            else
            {
                bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new Vector3(-0.017f, 0, 0), Quaternion.Euler(0, 0, 0));
            }
        }
        else
        {
            if (!(playerTrans.position.x <= zombiePos.x))
            {
                bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new Vector3(0.01618f, 0, 0), Quaternion.Euler(0, 0, 0));
            }
            else
            {
                bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new Vector3(0.0107f, 0, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Only y changes: BossBarIn sets the bar to 3.726, and BossBarOut parks it higher, at 10.
    /// </summary>
    public void BossBarIn()
    {
        Vector3 barPos = bossBarTrans.position;
        barPos.y = 3.726f;
        bossBarTrans.position = barPos;
    }

    public void BossBarOut()
    {
        Vector3 barPos = bossBarTrans.position;
        barPos.y = 10;
        bossBarTrans.position = barPos;
    }

    /// <summary>
    /// Fades, saves, then switches scene. Progress is raised to 35 when lower, and nextLevelName is
    /// stored under the key "LoadLevel". PublicPool is emptied 0.3 s in, and the Loading scene
    /// opens 0.1 s after that.
    /// </summary>
    public IEnumerator LoadLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        if (stageProgress < 35)
        {
            ES2.Save<int>(35, "Stage");
        }
        ES2.Save<string>(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Reloads scene "34" with the same fade and pool clear as LoadLevel, but saves nothing.
    /// </summary>
    public IEnumerator RestartLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("34");
    }

    /// <summary>
    /// Opens wave02 without its trigger. Update then runs the wave02 setup on its next pass if
    /// wave02_start is still set.
    /// </summary>
    public void Wave02()
    {
        wave02 = true;
    }

    /// <summary>
    /// Reopens the stage after a wave. It shows the finger and arrow hint and clears wave0 to
    /// wave02, but not wave03. The side walls move out at once to the same open-stage spots Start
    /// uses, while the camera clamps ease out in Update through toDefault.
    /// </summary>
    public void Default()
    {
        ((Renderer)(fingerObj.GetComponent(typeof(Renderer)))).enabled = true;
        ((Renderer)(arrowObj.GetComponent(typeof(Renderer)))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        wave0 = false;
        wave01 = false;
        wave02 = false;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = (defaultPosMinX - 0.5285f) + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = (defaultPosMaxX + 0.5285f) - 0.083f;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                defaultPosMinX = 0.19f;
                defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = defaultPosMinX - 0.5285f;
                boundryLeft.position = leftPos;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = defaultPosMaxX + 0.5285f;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    defaultPosMinX = 0.19f;
                    defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = defaultPosMinX - 0.5285f;
                    boundryLeft.position = leftPos;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = defaultPosMaxX + 0.5285f;
                    boundryRight.position = rightPos;
                }
                else
                {
                    if (screenRatio == "19.5/9")
                    {
                        defaultPosMinX = 0.347f;
                        defaultPosMaxX = (wave02_Trigger.position.x + 1.31f) - 0.157f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = (defaultPosMinX - 0.157f) - 0.5285f;
                        boundryLeft.position = leftPos;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = (defaultPosMaxX + 0.157f) + 0.5285f;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        // Zeroing the counters lets each wave count from 0. Without it, wave01 would begin with
        // totleCountAdd already at 15 and go straight to its big zombie branch.
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Repeats Default step for step: the same hint, walls, default clamps and counter reset.
    /// </summary>
    public void Default02()
    {
        ((Renderer)(fingerObj.GetComponent(typeof(Renderer)))).enabled = true;
        ((Renderer)(arrowObj.GetComponent(typeof(Renderer)))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        wave0 = false;
        wave01 = false;
        wave02 = false;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
            Vector3 leftPos = boundryLeft.position;
            leftPos.x = (defaultPosMinX - 0.5285f) + 0.083f;
            boundryLeft.position = leftPos;
            Vector3 rightPos = boundryRight.position;
            rightPos.x = (defaultPosMaxX + 0.5285f) - 0.083f;
            boundryRight.position = rightPos;
        }
        else
        {
            if (screenRatio == "4/3")
            {
                defaultPosMinX = 0.19f;
                defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
                Vector3 leftPos = boundryLeft.position;
                leftPos.x = defaultPosMinX - 0.5285f;
                boundryLeft.position = leftPos;
                Vector3 rightPos = boundryRight.position;
                rightPos.x = defaultPosMaxX + 0.5285f;
                boundryRight.position = rightPos;
            }
            else
            {
                if (screenRatio == "16/9")
                {
                    defaultPosMinX = 0.19f;
                    defaultPosMaxX = wave02_Trigger.position.x + 1.31f;
                    Vector3 leftPos = boundryLeft.position;
                    leftPos.x = defaultPosMinX - 0.5285f;
                    boundryLeft.position = leftPos;
                    Vector3 rightPos = boundryRight.position;
                    rightPos.x = defaultPosMaxX + 0.5285f;
                    boundryRight.position = rightPos;
                }
                else
                {
                    if (screenRatio == "19.5/9")
                    {
                        defaultPosMinX = 0.347f;
                        defaultPosMaxX = (wave02_Trigger.position.x + 1.31f) - 0.157f;
                        Vector3 leftPos = boundryLeft.position;
                        leftPos.x = (defaultPosMinX - 0.157f) - 0.5285f;
                        boundryLeft.position = leftPos;
                        Vector3 rightPos = boundryRight.position;
                        rightPos.x = (defaultPosMaxX + 0.157f) + 0.5285f;
                        boundryRight.position = rightPos;
                    }
                }
            }
        }
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Arms the exit; Update starts NextStage once the player is 1.8 units past wave02_Trigger.
    /// </summary>
    public void NextStageTrue()
    {
        nextStage = true;
    }

    /// <summary>
    /// Sends the player an auto-move target at x 0.07369385 with its spawn height and depth, then
    /// passes false to AutoMoveTargetDir.
    /// </summary>
    public void PlayerAutoMove01()
    {
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Takes control away, sends the player walking toward x 99 with CutThruTrue, asks it to
    /// SaveHp, and starts LoadLevel after 1.2 s. The CtrlFalse message here requires a receiver on
    /// the move pad.
    /// </summary>
    public IEnumerator NextStage()
    {
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, -0.2666858f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.2f);
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Hands the camera to cameraPoint01 with clamping and offset off and smoothing at 4.
    /// RecoverCameraTarget reverses these settings.
    /// </summary>
    public void ChangeCameraTarget01()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    /// <summary>
    /// Restores the player as the camera target with clamp and offset back on, keeping smoothing at
    /// 4 for one more second before setting it to 5.
    /// </summary>
    public IEnumerator RecoverCameraTarget()
    {
        cameraCtrl.targetTrans = playerTrans;
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds(1);
        cameraCtrl.smooth = 5;
    }

    /// <summary>
    /// UIIn and UIOut each play the clip of that name on the UI camera's Animation.
    /// </summary>
    public void UIIn()
    {
        UIAnim.Play("UIIn");
    }

    public void UIOut()
    {
        UIAnim.Play("UIOut");
    }

    /// <summary>
    /// CtrlTrue and CtrlFalse forward the message of the same name to the move pad; a missing
    /// handler is ignored.
    /// </summary>
    public void CtrlTrue()
    {
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public void CtrlFalse()
    {
        movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
    }

}
