/*
 * Runs one side-scrolling stage. It spawns the player, fits the side walls and camera clamps to
 * the screen ratio, plays a scripted intro, then drives enemy waves from Update until the player
 * walks off the right side into the loading scene. Each wave flag starts once the player passes a
 * trigger's x. On its first frame it narrows boundryLeft, boundryRight and the camera clamps
 * around that trigger, spawns from pools every 0.3 s, and ends when GameLogic's counters reach a
 * threshold, calling Default or Default02 to reopen the area. The spawn timer, the gl counters and
 * the wall transforms are shared by every wave. Coroutines run the timed parts (intro, snores, the
 * shower cutscene with its dialogs, level load), and small public methods switch camera, UI and
 * pad control.
 */
using System;
using System.Collections;
using UnityEngine;
using SmoothMoves;
using WellFired;

[Serializable]
public class Stage11Flow : MonoBehaviour
{
    /// <summary>
    /// Copied from gl.screenRatio in Start and compared with "3/2", "4/3", "16/9" and "19.5/9"; any
    /// other string skips every ratio-specific block, so walls and clamps keep whatever values they
    /// already had.
    /// </summary>
    private string screenRatio;

    public string nextLevelName;

    /// <summary>
    /// Public wave flags. Update checks for them but never sets wave0 or wave03 to true, so wave0
    /// runs only when set from outside, and wave03 is read only as a guard in the trigger checks.
    /// </summary>
    public bool cutStart, wave0, wave01, wave02, wave03;
    /// <summary>
    /// Set when wave02 finishes; Update then watches the player's x for the exit point and clears
    /// it once NextStage starts.
    /// </summary>
    private bool nextStage;
    /// <summary>
    /// Each stays true until the first frame of its wave, where the one-time wall and clamp setup
    /// runs. wave01_start and wave02_start also gate their triggers, so each wave can fire only
    /// once per scene.
    /// </summary>
    private bool wave0_start = true, wave01_start = true, wave02_start = true, wave03_start = true, cut01_start = true;

    Animation UIAnim;
    public GameObject arrowObj, fingerObj, fadeObj;

    GameObject playerPrefabObj;
    Transform playerPrefab, playerTrans, enemyInstance, enemy03_2Prefab, enemy03_3Prefab, marvelPrefab,
        marvelInstance;
    PlayerCtrl_Touch playerCtrl;
    CameraCtrl cameraCtrl;
    GameLogic gl;
    MovePad movePad;

    /// <summary>
    /// Spawn timer shared by all waves. It is reset only after a tick, so up to 0.3 s left over
    /// from one wave carries into the next, and that wave's first spawn check can come early.
    /// </summary>
    public float time;

    /// <summary>
    /// Left and right walls are moved to fence each wave; boundryUp and boundryDown are only read
    /// to give the z range for enemy spawns.
    /// </summary>
    Transform boundryLeft, boundryRight, boundryUp, boundryDown, boundry01, boundry02;
    Transform wave0_Trigger, wave01_Trigger, wave02_Trigger, wave03_Trigger;
    Collider wave01R_Collider, wave02L_Collider, wave02R_Collider;
    public Transform waveLocation, waveSpawnL, waveSpawnR;

    public USSequencer cut01;

    public Transform cameraPoint01, cameraPoint02;

    /// <summary>
    /// toDefault and the two default limits are set by Default and Default02; Update then widens
    /// the camera clamps toward these limits while the player moves.
    /// </summary>
    bool toDefault;
    float defaultPosMinX, defaultPosMaxX;

    bool spEnemy, passiveEnemy;

    public BoneAnimation showerAnim;
    public BoneAnimation SleepEnemyAnim01;
    public BoneAnimation SleepEnemyAnim02;
    public BoneAnimation SleepEnemyAnim03;
    public BoneAnimation SleepEnemyAnim04;
    public BoneAnimation SleepEnemyAnim05;
    public BoneAnimation SleepEnemyAnim06;

    public SleepEnemy sleepEnemy04, sleepEnemy05, sleepEnemy06;

    /// <summary>
    /// 1 once the sleeping-enemy trophy has been earned, either in this run or in an earlier save.
    /// </summary>
    private int sleepEnemyTrophy;

    AudioController thisAudio;

    private bool levelStart = true;
    /// <summary>
    /// Not saved, so the four hits that earn the trophy must all land during a single run of this
    /// scene.
    /// </summary>
    private int hurtSleepEnemyCount;
    private bool sleepSfxTrigger = true;

    private Transform showEnemyInstance;

    private bool loadLevel;
    /// <summary>
    /// Saved "Stage" value read in Start; LoadLevel only ever raises it to 12 and never lowers it.
    /// </summary>
    private int stageProgress;

    /// <summary>
    /// dialogInstance is the last bubble spawned and is overwritten by each Dialog call;
    /// enemyDialogTrans is the enemy that Dialog45 places and parents its bubble on.
    /// </summary>
    private Transform dialogPrefab, dialogInstance, enemyDialogTrans;

    /// <summary>
    /// Resolves references by tag, object name and component type, then instantiates the player.
    /// GameObject.Find and FindWithTag return null when nothing matches, so each named object and
    /// tag here must exist in the scene or the GetComponent call that follows throws.
    /// </summary>
    public virtual void Awake()
    {
        thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic) GetComponent(typeof(GameLogic));

        // Outfit 0 loads the base player; any other value builds the path from the number, e.g.
        // outfit 2 gives "Players/Outfit/Player_O2".
        if (gl.outfit == 0)
            playerPrefabObj = (GameObject) Resources.Load("Players/Player");
        else
            playerPrefabObj = (GameObject) Resources.Load("Players/Outfit/Player_O" + gl.outfit);
        playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));

        cameraCtrl = (CameraCtrl) GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        movePad = (MovePad) GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));

        UIAnim = (Animation) GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));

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

        // Player spawn point. The same y, 0.1981766, is used for every enemy spawn and auto-move
        // target in this class.
        Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }

    /// <summary>
    /// Runs as a coroutine. It reads the save data, sets up walls and clamps, then plays the intro:
    /// at t=0 the camera is off and UIOut plays, at t=0.5 a snore plays, at t=1.4 the auto-move
    /// begins, and at t=2.4 the camera and UI return.
    /// </summary>
    public virtual IEnumerator Start()
    {
        stageProgress = ES2.Load<int>("Stage");

        // The trophy key may be absent in a fresh save, so its absence counts as not yet earned.
        if (ES2.Exists("SleepEnemyTrophy"))
            sleepEnemyTrophy = ES2.Load<int>("SleepEnemyTrophy");
        else
            sleepEnemyTrophy = 0;

        screenRatio = gl.screenRatio;

        // Start runs after every Awake in the scene, so the player instantiated in Awake already
        // exists when it is searched for here by tag.
        playerTrans = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch) GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));

        // The pools named "Enemy" and "PublicPool" must already hold these prefab names; the
        // lookups index by string.
        enemy03_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
        enemy03_3Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_3"];
        marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];

        // Walls sit 0.5285 outside the camera clamps. For 3/2 each wall is also pulled in by
        // 0.083: left = 0.29 - 0.5285 + 0.083 = -0.1555 and right = 3.25 + 0.5285 - 0.083 =
        // 3.6955.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.29f;
            cameraCtrl.maxPos.x = 3.25f;

            var leftX = cameraCtrl.minPos.x - 0.5285f + 0.083f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            // 4/3 and 16/9 use the same numbers without the 0.083 inset, putting the walls at
            // -0.2385 and 3.7785.
            cameraCtrl.minPos.x = 0.29f;
            cameraCtrl.maxPos.x = 3.25f;

            var leftX = cameraCtrl.minPos.x - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = cameraCtrl.maxPos.x + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            cameraCtrl.minPos.x = 0.29f;
            cameraCtrl.maxPos.x = 3.25f;

            var leftX = cameraCtrl.minPos.x - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = cameraCtrl.maxPos.x + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            // The clamps are narrowed by 0.157 on each side, and the walls move out by the same
            // 0.157. Left = 0.447 - 0.157 - 0.5285 = -0.2385 and right = 3.093 + 0.157 + 0.5285 =
            // 3.7785, so the walls end up where the 4/3 walls are.
            cameraCtrl.minPos.x = 0.447f;
            cameraCtrl.maxPos.x = 3.093f;

            var leftX = cameraCtrl.minPos.x - 0.157f - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;

            // Shifts the camera right by the same 0.157, keeping its start inside the narrowed
            // clamp range.
            cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0, 0);
        }

        // Music and ambience start only when their settings are 1 and the track isn't already
        // playing, so a track carried over from a previous scene is not restarted.
        if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Cave"))
            AudioController.PlayMusic("Cave");

        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
            AudioController.PlayAmbienceSound("Amb");

        // SleepEnemyStart runs alongside the rest of this coroutine rather than delaying the
        // intro.
        showerAnim.Play("Default");
        StartCoroutine(SleepEnemyStart());

        // Camera follow is off and the UI is out while the player is auto-moved in.
        cameraCtrl.enable = false;
        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.5f);

        AudioController.Play("Snore");
        yield return new WaitForSeconds(0.9f);

        // Sets the auto-move target before the shadow is spawned; SendMessage with
        // DontRequireReceiver does nothing if the player has no handler.
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1f);
        // A second after the auto-move starts, the cut state is cleared and camera follow returns.
        // Pad control returns separately, in WhenAutoMoveOver.
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.enable = true;

        UIAnim.Play("UIIn");
    }

    /// <summary>
    /// Only the first call does anything. levelStart is cleared here, so later calls, such as the
    /// one during the exit auto-move, leave the pad disabled.
    /// </summary>
    public virtual void WhenAutoMoveOver()
    {
        if (levelStart)
        {
            playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
            movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
            levelStart = false;
        }
    }

    /// <summary>
    /// Staggers the six sleeping enemies in pairs at t=0, 0.3 and 0.7 s so their animations are out
    /// of phase.
    /// </summary>
    public virtual IEnumerator SleepEnemyStart()
    {
        SleepEnemyAnim01.Play("Sleep03");
        SleepEnemyAnim04.Play("Sleep03");
        yield return new WaitForSeconds(0.3f);
        SleepEnemyAnim02.Play("Sleep02");
        SleepEnemyAnim05.Play("Sleep04");
        yield return new WaitForSeconds(0.4f);
        SleepEnemyAnim03.Play("Sleep03");
        SleepEnemyAnim06.Play("Sleep03");
    }

    /// <summary>
    /// Counts each call. On the fourth call, and only if the trophy isn't already earned, it saves
    /// 1 and shows trophy hint 3. Later calls keep counting but skip the save because
    /// sleepEnemyTrophy is now 1.
    /// </summary>
    public virtual void SleepEnemyTrophy()
    {
        hurtSleepEnemyCount += 1;

        if (hurtSleepEnemyCount >= 4 && sleepEnemyTrophy != 1)
        {
            sleepEnemyTrophy = 1;
            ES2.Save(1, "SleepEnemyTrophy");
            gl.ShowTrophyHint(3);
        }
    }

    /// <summary>
    /// Starts sleep sounds on enemies 04, 05 and 06 one second apart, at t=0, 1 and 2 s, after one
    /// shared snore.
    /// </summary>
    public virtual IEnumerator SleepSfxTrue()
    {
        AudioController.Play("Snore");
        sleepEnemy04.SleepSfxTrue();
        yield return new WaitForSeconds(1f);
        sleepEnemy05.SleepSfxTrue();
        yield return new WaitForSeconds(1f);
        sleepEnemy06.SleepSfxTrue();
    }

    /// <summary>
    /// Sections run top to bottom each frame. Because a trigger section sets its flag just above
    /// that wave's block, the wave's setup runs in the same frame the player crosses the trigger.
    /// </summary>
    public virtual void Update()
    {
        // One-shot: the first frame the player reaches x 1.8 outside wave0, the snore sequence
        // starts and sleepSfxTrigger blocks any repeat.
        if (!wave0)
            if (sleepSfxTrigger)
                if (playerTrans.position.x >= 1.8f)
                {
                    sleepSfxTrigger = false;
                    StartCoroutine(SleepSfxTrue());
                }

        // After a wave, the clamps widen at 0.8 units per second, but only on frames with
        // horizontal input. A minPos.x of 1.09 with a default of 0.29 needs 0.8 / 0.8 = 1 s of
        // movement to open fully.
        if (toDefault)
            if (playerCtrl.movement.x != 0)
            {
                if (cameraCtrl.minPos.x > defaultPosMinX)
                    cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
                if (cameraCtrl.maxPos.x < defaultPosMaxX)
                    cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
                // Snaps to the default once passed, so the last frame's step can't overshoot the
                // limit.
                if (cameraCtrl.minPos.x <= defaultPosMinX)
                    cameraCtrl.minPos.x = defaultPosMinX;
                if (cameraCtrl.maxPos.x >= defaultPosMaxX)
                    cameraCtrl.maxPos.x = defaultPosMaxX;
            }


        /***************************************************************** Wave0 */

        if (wave0)
        {
            // Any active wave stops the widening, so the clamps stay where the wave setup put
            // them.
            toDefault = false;

            // One-time setup. The walls are placed relative to the trigger's local x, from
            // 0.519717 left of it to 1.044381 right of it, and the camera clamps are then read
            // back from the walls' world x.
            if (wave0_start)
            {
                // 3/2 pulls each wall in by 0.083, so the arena is 1.564098 - 0.166 = 1.398098
                // wide instead of 1.564098.
                if (screenRatio == "3/2")
                {
                    var leftX = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    // The clamps sit 0.5285 inside the walls, matching the wall offset used in
                    // Start.
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    // With the trigger at local x 2.0 and walls in the same space, the walls land
                    // at 1.480283 and 3.044381, and the clamps at 2.008783 and 2.515881.
                    var leftX = wave0_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave0_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    var leftX = wave0_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave0_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    var leftX = wave0_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave0_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    // 19.5/9 uses wider, uneven margins. With the same 2.0 trigger, the clamps are
                    // 1.480283 + 0.68 = 2.160283 and 3.044381 - 0.655 = 2.389381.
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }

                // waveLocation moves to the midpoint between the walls. Walls at 1.0 and 2.5 give
                // (2.5 - 1.0) / 2 + 1.0 = 1.75, and SpawnEnemy_W01 compares the player's x with
                // this point.
                var midX = (boundryRight.position.x - boundryLeft.position.x) / 2 +  boundryLeft.position.x;
                var wavePos = waveLocation.position;
                wavePos.x = midX;
                waveLocation.position = wavePos;

                wave0_start = false;
            }

            // One spawn check every 0.3 s of accumulated frame time, not every frame.
            time += Time.deltaTime;

            if (time >= 0.3f)
            {
                // Spawns only while gl.totleCount is below 6 and gl.enemyCount below 4. This class
                // never increments either counter; it only zeroes totleCount and killCount.
                if (gl.totleCount < 6)
                    if (gl.enemyCount < 4)
                        SpawnEnemy_W01();

                time = 0.0f;
            }

            // The wave ends when both counters reach 6. Default02 then zeroes them, so the next
            // wave's thresholds start from 0.
            if (gl.totleCount >= 6 && gl.killCount >= 6)
            {
                wave0 = false;
                Default02();
            }
        }


        /***************************************************************** Wave01 */

        if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start)
            if (playerTrans.position.x >= wave01_Trigger.position.x + 0)
            {
                // Fires once, when no wave flag is set and the player's x passes the Wave01
                // trigger; wave01_start turning false in the setup below stops it firing again.
                wave01 = true;
                // The shower cutscene runs alongside the wave, and its enemy comes from a direct
                // pool spawn rather than SpawnEnemy_W01.
                StartCoroutine(ShowerEnemy());
            }

        if (wave01)
        {
            toDefault = false;

            // Same setup as wave0, centred on wave01_Trigger.
            if (wave01_start)
            {
                if (screenRatio == "3/2")
                {
                    var leftX = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    var leftX = wave01_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave01_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    var leftX = wave01_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave01_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    var leftX = wave01_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave01_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                

                var midX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                var wavePos = waveLocation.position;
                wavePos.x = midX;
                waveLocation.position = wavePos;

                wave01_start = false;
            }

            time += Time.deltaTime;

            if (time >= 0.3f)
            {
                // Spawns only when gl.totleCount is in the range 4 to 7, with at most 3 already
                // counted in gl.enemyCount. Below 4, nothing in this block spawns.
                if (gl.totleCount >= 4 && gl.totleCount < 8)
                    if (gl.enemyCount < 4)
                        SpawnEnemy_W01();

                time = 0.0f;
            }

            // Needs both counters at 8, then Default reopens the area and zeroes them.
            if (gl.totleCount >= 8 && gl.killCount >= 8)
            {
                wave01 = false;
                Default();
            }
        }


        /***************************************************************** Wave02 */

        if (!wave01 && !wave02 && !wave03 && wave02_start)
            if (playerTrans.position.x >= wave02_Trigger.position.x + 0)
            {
                // Unlike the wave01 trigger, this check does not look at wave0, and it fires once
                // because wave02_start turns false on the wave's first frame.
                wave02 = true;
            }

        if (wave02)
        {
            toDefault = false;

            if (wave02_start)
            {
                if (screenRatio == "3/2")
                {
                    var leftX = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    var leftX = wave02_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave02_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    var leftX = wave02_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave02_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    var leftX = wave02_Trigger.localPosition.x - 0.519717f;
                    var leftPos = boundryLeft.localPosition;
                    leftPos.x = leftX;
                    boundryLeft.localPosition = leftPos;

                    var rightX = wave02_Trigger.localPosition.x + 1.044381f;
                    var rightPos = boundryRight.localPosition;
                    rightPos.x = rightX;
                    boundryRight.localPosition = rightPos;

                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                
                var midX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                var wavePos = waveLocation.position;
                wavePos.x = midX;
                waveLocation.position = wavePos;

                wave02_start = false;
            }

            time += Time.deltaTime;

            if (time >= 0.3f)
            {
                // Spawns while gl.totleCount is 3 to 5 and fewer than 3 in gl.enemyCount, a
                // smaller cap than the earlier waves.
                if (gl.totleCount >= 3 && gl.totleCount < 6)
                    if (gl.enemyCount < 3)
                        SpawnEnemy_W01();

                time = 0.0f;
            }

            if (gl.totleCount >= 6 && gl.killCount >= 6)
            {
                wave02 = false;
                Default();
                // Clearing the wave arms the exit check below.
                nextStage = true;
            }
        }


        /***************************************************************** NextStage */

        if (nextStage)
            if (playerTrans.position.x >= (screenRatio == "3/2" ? 3.72f - 0.083f : 3.72f) - 0)
            {
                // The exit point is x 3.72, moved 0.083 left for 3/2 to 3.637, matching the inset
                // right wall. Clearing nextStage keeps NextStage from starting again on later
                // frames.
                StartCoroutine(NextStage());
                nextStage = false;
            }
    }

    /// <summary>
    /// Timeline from the trigger: at t=1 the shower plays "Show" and Dialog43 appears, at t=3.6 the
    /// second sound plays and Dialog44 appears, and at t=5.3 the enemy spawns and Dialog45 shows on
    /// it.
    /// </summary>
    public virtual IEnumerator ShowerEnemy()
    {
        // The Transform is cached before the waits so the spawn point uses the shower's position
        // at spawn time.
        var trans = (Transform) showerAnim.gameObject.GetComponent(typeof(Transform));
        yield return new WaitForSeconds(1f);
        showerAnim.Play("Show");
        AudioController.Play("CutMarvel");
        StartCoroutine(ShowerDialog());
        yield return new WaitForSeconds(2.6f);
        AudioController.Play("CutMarvel2");
        yield return new WaitForSeconds(1.7f);
        // Spawns 0.03 in front of the shower on z, at the shared ground y. The instance is stored
        // so Dialog45 can place and parent its bubble on it.
        showEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab, new Vector3(trans.position.x, 0.1981766f, trans.position.z - 0.03f), Quaternion.identity);
        enemyDialogTrans = showEnemyInstance;
        AudioController.Play("StageEnemyRoar");
        Dialog45();
    }

    /// <summary>
    /// Runs next to ShowerEnemy. Dialog43 lasts 2 s, so it is gone 0.6 s before Dialog44 appears
    /// 2.6 s later.
    /// </summary>
    public virtual IEnumerator ShowerDialog()
    {
        Dialog43();
        yield return new WaitForSeconds(2.6f);
        Dialog44();
    }

    /// <summary>
    /// Spawns one enemy at the wall on the side away from the player: if the player is at or left
    /// of waveLocation, the right wall; if at or right of it, the left wall. One roll picks the
    /// type: below 0.9 gives enemy03_2, and a roll of 0.93 gives enemy03_3.
    /// </summary>
    public virtual void SpawnEnemy_W01()
    {
        var roll = UnityEngine.Random.value;
        // Both ifs test with equality, so a player exactly at waveLocation.x passes both and gets
        // one enemy at each wall.
        if (playerTrans.position.x <= waveLocation.position.x)
            if (roll < 0.9f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);

        if (playerTrans.position.x >= waveLocation.position.x)
            if (roll < 0.9f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Four quarter ranges of the roll, two per type, so each type has a 50% chance. A roll of 0.6
    /// falls in 0.5 to 0.75 and gives enemy03_3, on the same far-side wall rule as SpawnEnemy_W01.
    /// </summary>
    public virtual void SpawnEnemy_W02()
    {
        var roll = UnityEngine.Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
            if (roll < 0.25f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.25f && roll < 0.5f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.5f && roll < 0.75f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);

        if (playerTrans.position.x >= waveLocation.position.x)
            if (roll < 0.25f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.25f && roll < 0.5f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.5f && roll < 0.75f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Same rolls, types and side rule as SpawnEnemy_W02.
    /// </summary>
    public virtual void SpawnEnemy_W03()
    {
        var roll = UnityEngine.Random.value;
        if (playerTrans.position.x <= waveLocation.position.x)
            if (roll < 0.25f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.25f && roll < 0.5f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.5f && roll < 0.75f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);

        if (playerTrans.position.x >= waveLocation.position.x)
            if (roll < 0.25f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.25f && roll < 0.5f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (roll >= 0.5f && roll < 0.75f)
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform) PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_3Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f,
                        UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Fades out, raises the saved stage to 12 if it is lower, and stores nextLevelName under
    /// "LoadLevel" before switching to the "Loading" scene.
    /// </summary>
    public virtual IEnumerator LoadLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

        if (stageProgress < 12)
            ES2.Save(12, "Stage");
        ES2.Save(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.3f);
        // PublicPool instances such as dialogs are despawned before the scene change, 0.3 s into
        // the fade.
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Reloads scene "11" directly, with the same fade and PublicPool cleanup but without touching
    /// any saved values.
    /// </summary>
    public virtual IEnumerator RestartLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("11");
    }

    /// <summary>
    /// Calls Stop before Play, so a running cut01 is stopped before it is played again.
    /// </summary>
    public virtual void PlayCut()
    {
        cut01.Stop();
        cut01.Play();
    }

    public virtual void StopCut()
    {
        cut01.Stop();
    }

    /// <summary>
    /// Starts wave02 directly, bypassing the trigger position check in Update.
    /// </summary>
    public virtual void Wave02()
    {
        wave02 = true;
    }

    /// <summary>
    /// Ends a wave: it shows the finger and arrow hints, sets the default camera limits, moves the
    /// walls out to match them at once, and zeroes the gl counters. The camera clamps themselves
    /// open gradually in Update.
    /// </summary>
    public virtual void Default()
    {
        spEnemy = false;
        ((Renderer) fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer) arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;

        // The walls jump straight to their default x, while Update moves the clamps toward
        // defaultPosMinX and defaultPosMaxX at 0.8 units per second.
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f + 0.083f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f - 0.083f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            // Here the right default is 3.053, not the 3.093 used in Start, so the right wall goes
            // to 3.053 + 0.157 + 0.5285 = 3.7385.
            defaultPosMinX = 0.447f;
            defaultPosMaxX = 3.053f;

            var leftX = defaultPosMinX - 0.157f - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.157f + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }

        // Zeroing both counters lets the next wave's thresholds count from 0.
        gl.totleCount = 0;
        gl.killCount = 0;
    }

    /// <summary>
    /// Runs the same steps with the same numbers as Default; wave0 ends through this method.
    /// </summary>
    public virtual void Default02()
    {
        spEnemy = false;
        ((Renderer) fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer) arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;

        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f + 0.083f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f - 0.083f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.29f;
            defaultPosMaxX = 3.25f;

            var leftX = defaultPosMinX - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }
        else if (screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.447f;
            defaultPosMaxX = 3.053f;

            var leftX = defaultPosMinX - 0.157f - 0.5285f;
            var leftPos = boundryLeft.position;
            leftPos.x = leftX;
            boundryLeft.position = leftPos;

            var rightX = defaultPosMaxX + 0.157f + 0.5285f;
            var rightPos = boundryRight.position;
            rightPos.x = rightX;
            boundryRight.position = rightPos;
        }

        gl.totleCount = 0;
        gl.killCount = 0;
    }

    /// <summary>
    /// Sends the player from its spawn x of about -0.637 to 0.0737, at the same y and z, during the
    /// intro.
    /// </summary>
    public virtual void PlayerAutoMove01()
    {
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f),
            SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Disables the pad, then sends the player toward x 99, far past the right wall, with
    /// cut-through on. It saves HP and waits 1 s before loading the next level.
    /// </summary>
    public virtual IEnumerator NextStage()
    {
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z),
            SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1f);
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Turns off clamping and offset so the camera can move to a fixed point outside the play area,
    /// following it at smooth 4.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    public virtual void ChangeCameraTarget02()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint02;
    }

    /// <summary>
    /// Follows the player again with clamp and offset restored, but keeps smooth at 4 for one
    /// second before setting it to 5.
    /// </summary>
    public virtual IEnumerator RecoverCameraTarget()
    {
        cameraCtrl.targetTrans = playerTrans;
        cameraCtrl.clamp = true;
        cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds(1);
        cameraCtrl.smooth = 5;
    }

    public virtual void UIIn()
    {
        UIAnim.Play("UIIn");
    }

    public virtual void UIOut()
    {
        UIAnim.Play("UIOut");
    }

    /// <summary>
    /// These four methods just forward to the UI animation or the move pad, so other objects can
    /// reach them through this one.
    /// </summary>
    public virtual void CtrlTrue()
    {
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void CtrlFalse()
    {
        movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void PassiveEnemy()
    {
        passiveEnemy = true;
    }

    /// <summary>
    /// Spawns only when gl.canDialog is set. The fixed position and 35-degree tilt place the bubble
    /// in world space, and the pool despawns it after 2 s.
    /// </summary>
    public virtual void Dialog43()
    {
        if (gl.canDialog)
        {
            dialogInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,
                new Vector3(0.9372978f, 0.2832008f, -0.05428723f), Quaternion.Euler(35, 0, 0));
            dialogInstance.SendMessage("Msg", 43, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2);
        }
    }

    /// <summary>
    /// Same as Dialog43 with message 44 and a 1.6 s lifetime.
    /// </summary>
    public virtual void Dialog44()
    {
        if (gl.canDialog)
        {
            dialogInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,
                new Vector3(0.9372978f, 0.2832008f, -0.05428723f), Quaternion.Euler(35, 0, 0));
            dialogInstance.SendMessage("Msg", 44, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 1.6f);
        }
    }

    public virtual void Dialog45()
    {
        if (gl.canDialog)
        {
            // Parented to enemyDialogTrans and offset from it so the bubble follows the enemy.
            // Uses ZoomR rather than ZoomL and a 2.5 s lifetime.
            dialogInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,
                enemyDialogTrans.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), Quaternion.Euler(35, 0, 0),
                enemyDialogTrans);
            dialogInstance.SendMessage("Msg", 45, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
        }
    }
}
