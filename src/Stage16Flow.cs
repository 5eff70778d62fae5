/*
 * Runs one stage's scripted flow from a component that sits beside a GameLogic component. Awake
 * creates the outfit-specific player, and Start plays a timed intro before it hands control to the
 * move pad. Update then drives three enemy waves as the player walks past trigger markers. Each
 * wave closes the walls and camera limits around a small arena and spawns from object pools on a
 * shared timer until counters on GameLogic reach a target. Default then reopens the full stage,
 * and the camera limits ease back out. After the third wave, reaching x 5.5 starts NextStage,
 * which saves progress with ES2 and loads the Loading scene, while LateUpdate leapfrogs two
 * background tiles to follow the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Stage16Flow : MonoBehaviour
{
    /// <summary>
    /// Copied from GameLogic in Start and compared against the literals "3/2", "4/3", "16/9" and
    /// "19.5/9". Any other value skips every ratio-specific block, so walls and limits keep their
    /// scene values and the default limits stay 0.
    /// </summary>
    string screenRatio;
    /// <summary>
    /// Scene name that LoadLevel saves under the "LoadLevel" key just before it switches to the
    /// Loading scene.
    /// </summary>
    public string nextLevelName;

    public bool cutStart;

    /// <summary>
    /// Public wave flags that show in the Inspector. Update sets wave01, wave02 and wave03 when the
    /// player crosses their trigger and clears each one once its counters reach the wave's target.
    /// </summary>
    public bool wave0;
    public bool wave01;
    public bool wave02;
    public bool wave03;
    /// <summary>
    /// Raised when wave 3 ends. Update then waits for the player to reach x 5.5 and clears this
    /// flag as it starts NextStage, so the exit coroutine runs once.
    /// </summary>
    bool nextStage;
    /// <summary>
    /// One-shot guards. Each stays true until its wave's first frame, so the arena setup runs once
    /// and the trigger test cannot arm the same wave again afterwards.
    /// </summary>
    bool wave0_start = true;
    bool wave01_start = true;
    bool wave02_start = true;
    bool wave03_start = true;

    Animation UIAnim;

    /// <summary>
    /// Shown again by Default after each wave, and the finger also gets PlayFingerAnim.
    /// </summary>
    public GameObject arrowObj;
    public GameObject fingerObj;

    /// <summary>
    /// Receives FadeIn at the start of both LoadLevel and RestartLevel, before the pool is emptied
    /// and the scene changes.
    /// </summary>
    public GameObject fadeObj;

    GameObject playerPrefabObj;
    Transform playerPrefab;
    Transform playerTrans;
    PlayerCtrl_Touch playerCtrl;

    Transform enemyInstance;
    Transform enemy03Prefab;
    Transform enemy03_2Prefab;
    Transform enemy01Prefab;
    Transform enemy01_2Prefab;

    Transform spiderPrefab;
    Transform spiderInstance;
    Transform beeEnemyPrefab;
    Transform beeEnemyInstance;
    Transform marvelPrefab;
    Transform marvelInstance;

    CameraCtrl cameraCtrl;
    GameLogic gl;
    MovePad movePad;

    /// <summary>
    /// Spawn timer shared by all three waves. It is reset at each spawn tick but not when a wave
    /// ends, so leftover time carries into the next wave's first tick.
    /// </summary>
    public float time = 0;

    /// <summary>
    /// Walls that Awake finds by name. Their x positions open the whole stage or close it around a
    /// wave arena, and the spawners use Left and Right as spawn lines and the z of Up and Down as
    /// the depth range.
    /// </summary>
    Transform boundryLeft;
    Transform boundryRight;
    Transform boundryUp;
    Transform boundryDown;
    Transform boundry01;
    Transform boundry02;
    /// <summary>
    /// Markers for the waves. Crossing a marker's world x starts its wave, and its local x anchors
    /// that wave's arena walls.
    /// </summary>
    Transform wave0_Trigger;
    Transform wave01_Trigger;
    Transform wave02_Trigger;
    Transform wave03_Trigger;

    Collider wave01R_Collider;

    Collider wave02L_Collider;
    Collider wave02R_Collider;

    /// <summary>
    /// Moved to the arena's centre when each wave starts. The spawners compare the player's x with
    /// it to choose the wall farther from the player.
    /// </summary>
    public Transform waveLocation;
    public Transform waveSpawnL;
    public Transform waveSpawnR;
    public Transform cameraPoint01;
    public Transform cameraPoint02;
    public Transform cameraTrans;

    /// <summary>
    /// Two background tiles kept 1.23 apart, which LateUpdate leapfrogs after the camera.
    /// </summary>
    public Transform bg01Trans;
    public Transform bg02Trans;

    /// <summary>
    /// Set by Default after a wave. While it is true, Update widens the camera limits back toward
    /// the defaults, and the next wave start clears it.
    /// </summary>
    bool toDefault;

    /// <summary>
    /// Full-stage camera limits for the current ratio, set in Start and again in Default. They stay
    /// 0 when the ratio is not one of the four known strings.
    /// </summary>
    float defaultPosMinX;
    float defaultPosMaxX;

    bool spEnemy;
    bool passiveEnemy;

    public Transform rideRootTrans;
    public RideStopCtrl rideStopCtrl;

    AudioController thisAudio;
    bool loadLevel;

    /// <summary>
    /// Saved progress read in Start. LoadLevel compares the next stage number against it so that it
    /// only ever raises the saved value.
    /// </summary>
    int stageProgress;

    Transform dialogPrefab;
    Transform dialogInstance;
    public Material darkMat;
    /// <summary>
    /// Tint endpoints for darkMat: DarkObjectIn tweens from color1 to color2, and DarkObjectOut
    /// sets color1 at once.
    /// </summary>
    public Color color1, color2;
    Color changeColor;

    /// <summary>
    /// Finds scene objects by tag or name and creates the player. Start later looks up the player
    /// by the "Player" tag, so the instance made here must exist before that lookup.
    /// </summary>
    void Awake () {
        thisAudio = (AudioController)GameObject.FindWithTag ("Audio").GetComponent (typeof(AudioController));
        gl = (GameLogic)GetComponent (typeof(GameLogic));

        // Outfit 0 loads the default player. Any other value n loads "Players/Outfit/Player_O"
        // followed by n, so outfit 2 loads Player_O2. If the resource does not load,
        // playerPrefabObj is null and the GetComponent call below throws.
        if(gl.outfit == 0)
            playerPrefabObj = (GameObject)Resources.Load ("Players/Player");
        else
            playerPrefabObj = (GameObject)Resources.Load ("Players/Outfit/Player_O"+gl.outfit);
        
        playerPrefab = (Transform)playerPrefabObj.GetComponent (typeof(Transform));

        cameraCtrl = (CameraCtrl)GameObject.FindWithTag ("CameraRoot").GetComponent (typeof(CameraCtrl));
        movePad = (MovePad)GameObject.FindWithTag ("MovePad").GetComponent (typeof(MovePad));
        UIAnim = (Animation)GameObject.FindWithTag ("UICamera").GetComponent (typeof(Animation));

        // GameObject.Find only matches active objects by name. Each of these objects must be
        // present and active, or GetComponent is called on null and throws.
        boundryLeft = (Transform)GameObject.Find ("BoundryLeft").GetComponent (typeof(Transform));
        boundryRight = (Transform)GameObject.Find ("BoundryRight").GetComponent (typeof(Transform));
        boundryUp = (Transform)GameObject.Find ("BoundryUp").GetComponent (typeof(Transform));
        boundryDown = (Transform)GameObject.Find ("BoundryDown").GetComponent (typeof(Transform));

        boundry01 = (Transform)GameObject.Find ("Boundry01").GetComponent (typeof(Transform));
        boundry02 = (Transform)GameObject.Find ("Boundry02").GetComponent (typeof(Transform));

        wave0_Trigger = (Transform)GameObject.Find ("Wave0_Trigger").GetComponent (typeof(Transform));
        wave01_Trigger = (Transform)GameObject.Find ("Wave01_Trigger").GetComponent (typeof(Transform));
        wave02_Trigger = (Transform)GameObject.Find ("Wave02_Trigger").GetComponent (typeof(Transform));
        wave03_Trigger = (Transform)GameObject.Find ("Wave03_Trigger").GetComponent (typeof(Transform));

        // Spawns the player at a fixed start point. Its y of 0.1981766 is the same ground height
        // that every spawner below uses.
        Instantiate (playerPrefab, new Vector3 (-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }

    /// <summary>
    /// Runs as a coroutine. Pool lookups and ratio limits are set at once, and then the intro plays
    /// out over about 8.9 s (0.4 + 0.5 + 2 + 4.6 + 0.2 + 0.2 + 1) before the move pad is enabled.
    /// </summary>
    IEnumerator Start () {
        // ES2 reads the saved "Stage" value. LoadLevel needs it to decide whether to write the
        // next stage number.
        stageProgress = ES2.Load<int> ("Stage");

        screenRatio = gl.screenRatio;
        playerTrans = (Transform)GameObject.FindWithTag ("Player").GetComponent (typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag ("Player").GetComponent (typeof(PlayerCtrl_Touch));

        // Prefabs are looked up by name in pools registered with PoolManager. Later spawns go
        // through the same pools, so instances are reused.
        enemy03Prefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["Enemy03"];
        enemy03_2Prefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["Enemy03_2"];
        enemy01Prefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["Enemy01"];
        enemy01_2Prefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["Enemy01_2"];

        spiderPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["SpiderEnemy"];
        beeEnemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["BeeEnemy01"];
        marvelPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Marvel"];
        dialogPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Dialog"];

        // Sets the full-stage camera limits and places each wall 0.5285 outside them. For 16/9 the
        // walls land at 0.3 - 0.5285 = -0.2285 and 6.06 + 0.5285 = 6.5885. For 3/2 each wall moves
        // 0.083 inward, to -0.1455 and 6.5055.
        if(screenRatio == "3/2")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            cameraCtrl.minPos.x = 0.3f;
            cameraCtrl.maxPos.x = 6.06f;

            boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "4/3")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            cameraCtrl.minPos.x = 0.3f;
            cameraCtrl.maxPos.x = 6.06f;
            boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "16/9")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            cameraCtrl.minPos.x = 0.3f;
            cameraCtrl.maxPos.x = 6.06f;

            boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "19.5/9")
        {
            // The widest ratio narrows the camera range by 0.157 on each side but pushes the walls
            // out by the same amount. The walls end up at 0.457 - 0.157 - 0.5285 = -0.2285 and
            // 6.5885, the same as 16/9.
            defaultPosMinX = 0.457f;
            defaultPosMaxX = 5.903f;

            cameraCtrl.minPos.x = 0.457f;
            cameraCtrl.maxPos.x = 5.903f;
            boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }

        // Music and ambience start only when the matching GameLogic toggle equals 1.
        if (gl.musicTrigger == 1)
            AudioController.PlayMusic ("River", 1, 0f, 0f);

        if (gl.sfxTrigger == 1)
            AudioController.PlayAmbienceSound ("Amb", 1.0f, 0, 0);

        // Camera follow stays off for the first 2.9 s of the intro and is turned back on only
        // after the target has been switched to cameraPoint01.
        cameraCtrl.enable = false;
        playerTrans.gameObject.SendMessage("HpMax",SendMessageOptions.DontRequireReceiver);
        UIAnim.Play ("UIOut");

        // The shadow is spawned 0.4 s after the UI slides out. The laugh plays 0.5 s later, and a
        // further 2 s passes before the ride stop begins.
        yield return new WaitForSeconds (0.4f);
        playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.5f);

        AudioController.Play ("EnemyLaugh");

        yield return new WaitForSeconds (2f);
        // The target is switched before following is re-enabled, so the camera heads for
        // cameraPoint01 with the slow 0.5 smoothing.
        ChangeCameraTarget01 ();
        cameraCtrl.enable = true;
        // Starts the ride's stop routine and snaps the ride root's x. The 4.6 s wait runs until
        // the player's jump.
        StartCoroutine (rideStopCtrl.Stop ());
        rideRootTrans.position = new Vector3 (0.09121805f, rideRootTrans.position.y, rideRootTrans.position.z);
        AudioController.Play ("RideStop");
        yield return new WaitForSeconds (4.6f);
        playerTrans.gameObject.SendMessage ("Jump", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.2f);
        // The shake runs 0.2 s after the jump. The player is then placed at a fixed x and z beside
        // the ride, and the camera goes back to following the player.
        rideStopCtrl.JumpShake ();
        playerTrans.position = new Vector3 (0.03125846f, playerTrans.position.y, playerTrans.position.z);
        playerTrans.position = new Vector3 (playerTrans.position.x, playerTrans.position.y, -0.4225117f);
        StartCoroutine (RecoverCameraTarget ());
        yield return new WaitForSeconds (0.2f);
        // Cutting is reset on the player 0.2 s after landing, and the UI slides in. Input returns
        // one second later.
        playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
        UIAnim.Play("UIIn");

        yield return new WaitForSeconds (1);
        movePad.SendMessage ("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs the wave state machine once per frame. The checks go in order 1, 2, 3, so a wave that
    /// ends this frame lets a later trigger be tested in the same frame.
    /// </summary>
    void Update () {
        // Widens the camera limits only while the player is moving horizontally. Each edge moves
        // 0.8 units per second and is then clamped to the default. At 60 fps each frame moves an
        // edge about 0.0133, so going from a wave limit of 2.0 back to 0.3 takes about 2.1 s of
        // movement.
        if(toDefault && playerCtrl.movement.x != 0)
        {
            if(cameraCtrl.minPos.x > defaultPosMinX)
                cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
            if(cameraCtrl.maxPos.x < defaultPosMaxX)
                cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;

            if(cameraCtrl.minPos.x <= defaultPosMinX)
                cameraCtrl.minPos.x = defaultPosMinX;
            if(cameraCtrl.maxPos.x >= defaultPosMaxX)
                cameraCtrl.maxPos.x = defaultPosMaxX;
        }

        // Wave 1 can only arm while no wave is running and wave01_start is still true, so it
        // cannot start again once it has run.
        if(!wave0 && !wave01 && !wave02 && !wave03 && wave01_start)
            if(playerTrans.position.x >= wave01_Trigger.position.x)
                wave01 = true;

        if (wave01) {
            toDefault = false;
            // Builds the arena on the wave's first frame. The walls sit relative to the trigger's
            // local x, 0.519717 to the left and 1.044381 to the right, 1.564098 apart. The camera
            // limits sit 0.5285 inside the walls' world x, leaving 0.507098 of camera travel. 3/2
            // pulls both walls in by 0.083, and 19.5/9 keeps the walls but uses insets of 0.68 and
            // 0.655.
            if (wave01_start) {
                if(screenRatio == "3/2")
                {
                    boundryLeft.localPosition = new Vector3 (wave01_Trigger.localPosition.x - 0.519717f+0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave01_Trigger.localPosition.x + 1.044381f-0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "4/3")
                {
                    boundryLeft.localPosition = new Vector3 (wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "16/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "19.5/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
                }

                // Midpoint of the two walls. Walls at 2.0 and 3.564098 put waveLocation at
                // 2.782049.
                waveLocation.position = new Vector3 ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);

                wave01_start = false;
            }
            // Ticks every 0.3 s. A tick spawns only while GameLogic's totleCount is under 8 and
            // enemyCount is under 4, and the timer resets whether or not it spawned.
            time += Time.deltaTime;
            if (time >= 0.3f) {
                if (gl.totleCount < 8 && gl.enemyCount < 4)
                    SpawnEnemy ();
                time = 0;
            }
            // Ends when both totleCount and killCount reach 8. Default then reopens the stage and
            // zeroes the counters before the next wave.
            if (gl.totleCount >= 8 && gl.killCount >= 8) {
                wave01 = false;
                Default ();
            }
        }

        // Wave 2 arms the same way as wave 1, guarded by its own start flag and trigger.
        if(!wave01 && !wave02 && !wave03 && wave02_start)
            if(playerTrans.position.x >= wave02_Trigger.position.x)
                wave02 = true;

        if (wave02) {
            toDefault = false;
            if (wave02_start) 
            {
                if(screenRatio == "3/2")
                {
                    boundryLeft.localPosition = new Vector3 (wave02_Trigger.localPosition.x - 0.519717f+0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave02_Trigger.localPosition.x + 1.044381f-0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "4/3")
                {
                    boundryLeft.localPosition = new Vector3 (wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "16/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "19.5/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
                }

                waveLocation.position = new Vector3 ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);

                wave02_start = false;
            }
            // Ticks every 2 s. A spider spawns while totleCountAdd is under 10 and enemyCountAdd
            // is under 2. These Add counters are separate from the ones wave 1 reads.
            time += Time.deltaTime;
            if (time >= 2) {
                if (gl.totleCountAdd < 10 && gl.enemyCountAdd < 2)
                    SpawnSpider ();
                time = 0;
            }
            // Ends when totleCountAdd and killCountAdd both reach 10.
            if (gl.totleCountAdd >= 10 && gl.killCountAdd >= 10) {
                wave02 = false;
                Default ();
            }
        }

        // Wave 3 arms the same way as the others, guarded by its own start flag and trigger.
        if(!wave01 && !wave02 && !wave03 && wave03_start)
            if(playerTrans.position.x >= wave03_Trigger.position.x)
                wave03 = true;

        if (wave03) {
            toDefault = false;
            if (wave03_start) 
            {
                if(screenRatio == "3/2")
                {
                    boundryLeft.localPosition = new Vector3 (wave03_Trigger.localPosition.x - 0.519717f+0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave03_Trigger.localPosition.x + 1.044381f-0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "4/3")
                {
                    boundryLeft.localPosition = new Vector3 (wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "16/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
                }
                else if(screenRatio == "19.5/9")
                {
                    boundryLeft.localPosition = new Vector3 (wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3 (wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
                    cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
                }
                
                waveLocation.position = new Vector3 ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);

                wave03_start = false;
            }
            // Ticks every 0.8 s and tries both spawners independently. Ground enemies go on the
            // main counters and bees on the Add counters, each capped at 8 in total and under 2 at
            // once.
            time += Time.deltaTime;
            if (time >= 0.8f) {
                if (gl.totleCount < 8 && gl.enemyCount < 2)
                    SpawnEnemy02 ();

                if (gl.totleCountAdd < 8 && gl.enemyCountAdd < 2)
                    SpawnBee ();
                
                time = 0;
            }
            // Needs all four counters to reach 8. The walls then reopen, and nextStage arms the
            // exit at x 5.5.
            if (gl.totleCount >= 8 && gl.killCount >= 8 && gl.totleCountAdd >= 8 && gl.killCountAdd >= 8) {
                wave03 = false;
                Default ();
                nextStage = true;
            }
        }

        // The flag is cleared as the coroutine starts, so NextStage runs only once.
        if (nextStage)
            if (playerTrans.position.x >= 5.5f)
            {
                StartCoroutine (NextStage ());
                nextStage = false;
            }
    }

    /// <summary>
    /// Leapfrogs the two background tiles only while the camera x is between 0.932 and 4.3. With
    /// bg01 at 1.0 and bg02 at 2.23, a camera at 2.3 is past 2.29, so bg01 moves to 2.23 and bg02
    /// to 3.46. Dropping below bg01 + 0.06 reverses the step, and each branch shifts at most one
    /// tile per frame.
    /// </summary>
    void LateUpdate () {
        if (cameraTrans.position.x > 0.932f)
            if (cameraTrans.position.x < 4.3f)
            {
                if (cameraTrans.position.x > (bg02Trans.position.x + 0.06f))
                {
                    bg01Trans.position = new Vector3 (bg02Trans.position.x, bg01Trans.position.y, bg01Trans.position.z);
                    bg02Trans.position = new Vector3 (bg02Trans.position.x + 1.23f, bg02Trans.position.y, bg02Trans.position.z);
                }
                if (cameraTrans.position.x < (bg01Trans.position.x + 0.06f))
                {
                    bg02Trans.position = new Vector3 (bg01Trans.position.x, bg02Trans.position.y, bg02Trans.position.z);
                    bg01Trans.position = new Vector3 (bg01Trans.position.x - 1.23f, bg01Trans.position.y, bg01Trans.position.z);
                }
            }
    }


    /// <summary>
    /// Spawns a ground enemy on the wall farther from the player: the right wall when the player is
    /// left of the arena centre, the left wall when right of it. Depth is random between the Up and
    /// Down walls. One Random.value picks the prefab: below 0.9 (90%) Enemy03_2, otherwise Enemy03.
    /// </summary>
    void SpawnEnemy () {
        float rate = Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
            if (rate < 0.9f)
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy03_2Prefab, new Vector3 (boundryRight.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy03Prefab, new Vector3 (boundryRight.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        
        if (playerTrans.position.x >= waveLocation.position.x)
            if (rate < 0.9f)
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy03_2Prefab, new Vector3 (boundryLeft.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy03Prefab, new Vector3 (boundryLeft.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Spawns a spider near the arena centre, within 0.6 of waveLocation in x. Its depth is drawn
    /// between boundryUp z - 0.08 and boundryDown z + 0.06.
    /// </summary>
    void SpawnSpider () {
        float rePosX = waveLocation.position.x + Random.Range (-0.6f, 0.6f);

        spiderInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (spiderPrefab, new Vector3 (rePosX, 0.1981766f, Random.Range (boundryUp.position.z - 0.08f, boundryDown.position.z + 0.06f)), Quaternion.identity);
    }

    /// <summary>
    /// Uses the same far-wall rule as SpawnEnemy with a single bee prefab.
    /// </summary>
    void SpawnBee () {
        if (playerTrans.position.x <= waveLocation.position.x)
            beeEnemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (beeEnemyPrefab, new Vector3 (boundryRight.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        
        if (playerTrans.position.x >= waveLocation.position.x)
            beeEnemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (beeEnemyPrefab, new Vector3 (boundryLeft.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Wave 3's ground spawner follows the same far-wall rule, with Enemy01 at 90% and Enemy01_2 at
    /// 10%.
    /// </summary>
    void SpawnEnemy02 () {
        float rate = Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
            if (rate < 0.9f)
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy01Prefab, new Vector3 (boundryRight.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy01_2Prefab, new Vector3 (boundryRight.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        
        if (playerTrans.position.x >= waveLocation.position.x)
            if (rate < 0.9f)
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy01Prefab, new Vector3 (boundryLeft.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemy01_2Prefab, new Vector3 (boundryLeft.position.x, 0.1981766f, Random.Range (boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Starts the fade and saves progress and the next scene name with ES2. After 0.3 s it empties
    /// PublicPool, which holds the dialog, and after another 0.1 s it loads the Loading scene.
    /// </summary>
    IEnumerator LoadLevel() {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

        // Progress is raised to 17 but never lowered, so a saved 20 stays 20.
        if (stageProgress < 17)
            ES2.Save (17, "Stage");
        ES2.Save (nextLevelName, "LoadLevel");

        yield return new WaitForSeconds (0.3f);
        PathologicalGames.PoolManager.Pools ["PublicPool"].DespawnAll ();
        yield return new WaitForSeconds (0.1f);
        Application.LoadLevel ("Loading");
    }

    /// <summary>
    /// Uses the same fade and pool cleanup as LoadLevel, but saves nothing and reloads scene "16".
    /// </summary>
    IEnumerator RestartLevel() {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds (0.3f);
        PathologicalGames.PoolManager.Pools ["PublicPool"].DespawnAll ();
        yield return new WaitForSeconds (0.1f);
        Application.LoadLevel ("16");
    }

    /// <summary>
    /// Forces wave 2 on. While wave02_start is still true, Update builds the arena on the next
    /// frame as usual.
    /// </summary>
    void Wave02 () {
        wave02 = true;
    }

    /// <summary>
    /// Reopens the full stage after a wave. It shows the finger and arrow again and lets Update
    /// ease the camera limits out. It also puts the walls back at their Start positions for the
    /// current ratio.
    /// </summary>
    void Default () {
        spEnemy = false;

        fingerObj.GetComponent<Renderer> ().enabled = true;
        arrowObj.GetComponent<Renderer> ().enabled = true;
        fingerObj.SendMessage ("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
    
        // The camera limits are not snapped here. Update widens them gradually toward the defaults
        // set below.
        toDefault = true;

        if(screenRatio == "3/2")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "4/3")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "16/9")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.457f;
            defaultPosMaxX = 5.903f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }

        // Zeroing is needed because wave 3's end test reads both counter pairs. Counts left from
        // waves 1 and 2 would otherwise already meet its targets.
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Performs exactly the same steps as Default, including the counter reset.
    /// </summary>
    void Default02 () {
        spEnemy = false;

        fingerObj.GetComponent<Renderer> ().enabled = true;
        arrowObj.GetComponent<Renderer> ().enabled = true;
        fingerObj.SendMessage ("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;

        if(screenRatio == "3/2")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "4/3")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "16/9")
        {
            defaultPosMinX = 0.3f;
            defaultPosMaxX = 6.06f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }
        else if(screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.457f;
            defaultPosMaxX = 5.903f;

            boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f,boundryLeft.position.y,boundryLeft.position.z);
            boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f,boundryRight.position.y,boundryRight.position.z);
        }

        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Sends the player a fixed auto-move target at ground height and a false direction flag.
    /// </summary>
    void PlayerAutoMove01 () {
        playerTrans.gameObject.SendMessage ("AutoMoveTarget",new Vector3 (0.07369385f, 0.1981766f, -0.2959051f),SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage ("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Takes away input and UI, sends CutThruTrue and SaveHp to the player, and turns the camera to
    /// cameraPoint02. After 0.4 s it plays the laugh and dialog 66, and 1.5 s later it starts
    /// LoadLevel, so the scene changes about 2.3 s after the exit is reached.
    /// </summary>
    IEnumerator NextStage () {
        movePad.SendMessage ("CtrlFalse");
        UIOut ();

        playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage ("SaveHp", SendMessageOptions.DontRequireReceiver);
        ChangeCameraTarget02 ();
        yield return new WaitForSeconds (0.4f);
        AudioController.Play ("TraderLaugh");
        Dialog66 ();
        yield return new WaitForSeconds (1.5f);
        StartCoroutine (LoadLevel());
    }

    /// <summary>
    /// Intro framing: clamped, no offset, and slow 0.5 smoothing toward cameraPoint01.
    /// </summary>
    void ChangeCameraTarget01 () {
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 0.5f;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    /// <summary>
    /// Exit framing: clamp off, no offset, and smoothing 2 toward cameraPoint02.
    /// </summary>
    void ChangeCameraTarget02 () {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 2;
        cameraCtrl.targetTrans = cameraPoint02;
    }

    /// <summary>
    /// Switches back to the player at once but keeps the previous smoothing for one second before
    /// setting 5. The move back from cameraPoint01 therefore uses the slower 0.5 value.
    /// </summary>
    IEnumerator RecoverCameraTarget () {
        cameraCtrl.targetTrans = playerTrans;
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds (1);
        cameraCtrl.smooth = 5;
    }

    /// <summary>
    /// Wraps the UI slide-in clip. It is paired with UIOut, and CtrlTrue and CtrlFalse wrap the
    /// move-pad messages the same way.
    /// </summary>
    void UIIn () {
        UIAnim.Play ("UIIn");
    }

    void UIOut () {
        UIAnim.Play ("UIOut");
    }

    void CtrlTrue () {
        movePad.SendMessage ("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    void CtrlFalse () {
        movePad.SendMessage ("CtrlFalse" ,SendMessageOptions.DontRequireReceiver);
    }

    void PassiveEnemy () {
        passiveEnemy = true;
    }

    /// <summary>
    /// Runs only when GameLogic allows dialogs. It spawns a pooled dialog at a fixed point near the
    /// exit, tilted 35 degrees about x, and sends it message 66 and ZoomR.
    /// </summary>
    void Dialog66 () {
        if (gl.canDialog) {
            dialogInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (dialogPrefab, new Vector3 (6.006f, 0.412f, -0.073f), Quaternion.Euler (35, 0, 0));
            dialogInstance.SendMessage ("Msg", 66, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage ("ZoomR", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Stops any iTween already running on this object so tweens do not stack. It then tweens
    /// linearly from color1 to color2 over 0.05 s, and iTween calls UpdateColor by name at each
    /// step.
    /// </summary>
    void DarkObjectIn () {
        iTween.Stop (gameObject);
        iTween.ValueTo (gameObject, iTween.Hash ("from", color1, "to", color2, "time", 0.05f, "onupdate", "UpdateColor", "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Sets the tint straight to color1 without a tween.
    /// </summary>
    void DarkObjectOut () {
        darkMat.SetColor ("_Tint", color1);
    }

    /// <summary>
    /// Writes each tweened value into darkMat's _Tint. Every renderer that uses this material
    /// object changes along with it.
    /// </summary>
    void UpdateColor (Color newColor) {
        changeColor = newColor;
        darkMat.SetColor ("_Tint", changeColor);
    }
}
