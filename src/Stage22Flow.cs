/*
 * Runs one side-scrolling stage from player spawn to the next scene. Awake creates the player.
 * Start sets camera limits and arena walls for the current screen aspect, then plays a scripted
 * trap scene before handing control back to the player. Update closes the arena each time the
 * player passes a trigger and spawns enemies from the edge opposite the player until GameLogic's
 * counters reach a target. It then reopens the stage, and once the player walks past the end,
 * NextStage saves progress and loads the next scene. Shared state is a set of wave flags, one-shot
 * start flags, a spawn timer and GameLogic's counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class Stage22Flow : MonoBehaviour
{
    /// <summary>
    /// Copied from GameLogic in Start; the exact strings "3/2", "4/3", "16/9" and "19.5/9" pick the
    /// camera and wall offsets used across the class, and any other value leaves the scene's values
    /// in place.
    /// </summary>
    private string screenRatio;

    /// <summary>
    /// Scene name stored by LoadLevel under the "LoadLevel" key before the "Loading" scene is
    /// opened.
    /// </summary>
    public string nextLevelName;

    public bool cutStart;

    /// <summary>
    /// True while the first wave is active; set by PaperCut and cleared in Update once eight
    /// enemies have been spawned and killed.
    /// </summary>
    public bool wave0;

    /// <summary>
    /// True while the second wave is active; set in Update when the player reaches wave01_Trigger
    /// and cleared once both enemy counters reach their targets.
    /// </summary>
    public bool wave01;

    public bool wave02;

    public bool wave03;

    private bool nextStage;

    /// <summary>
    /// One-shot flags: each *_start stays true until its wave's arena setup has run, so the setup
    /// and its cutscene happen once per scene load.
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

    private Transform enemyInstance;

    private Transform enemy07Prefab;

    private Transform flyGunEnemyPrefab;

    private Transform marvelPrefab;

    private Transform marvelInstance;

    private CameraCtrl cameraCtrl;

    private GameLogic gl;

    private MovePad movePad;

    /// <summary>
    /// Seconds since the last spawn attempt; the active wave resets it to zero after each attempt,
    /// so spawns are tried at most once per interval.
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

    private Collider wave01R_Collider;

    private Collider wave02L_Collider;

    private Collider wave02R_Collider;

    public Transform waveLocation;

    public Transform waveSpawnL;

    public Transform waveSpawnR;

    public Transform cameraPoint01;

    public Transform bg01Trans;

    public Transform bg02Trans;

    public DoorEnemy doorEnemy01;

    /// <summary>
    /// While true, Update widens the camera limits back toward defaultPosMinX/defaultPosMaxX; set
    /// by Default/Default02 and cleared as soon as a wave is active.
    /// </summary>
    private bool toDefault;

    private float defaultPosMinX;

    private float defaultPosMaxX;

    /// <summary>
    /// Full-stage camera limits for the current aspect, written by Default/Default02 and used as
    /// the end point of the easing in Update.
    /// </summary>
    private bool spEnemy;

    private bool passiveEnemy;

    /// <summary>
    /// Becomes true 20.2 seconds after Door01 starts; until then the first wave spawns nothing and
    /// cannot finish.
    /// </summary>
    private bool door01;

    private AudioController thisAudio;

    private int laserTrophy;

    /// <summary>
    /// Cleared by LaserTrophyFalse; NextStage awards the trophy only while this is still true.
    /// </summary>
    private bool canLaserTrophy = true;

    /// <summary>
    /// Enables the background leapfrog in LateUpdate; NextStage's trigger turns it off so the tiles
    /// stop moving during the exit walk.
    /// </summary>
    private bool bgLoop = true;

    public SmoothMoves.BoneAnimation triggerEnemyAnim;

    public SmoothMoves.BoneAnimation paperEnemyAnim;

    public Renderer triggerEnemyShadowRender;

    public ElectricTrapRoot electricTrapRoot01;

    public ElectricTrapRoot electricTrapRoot02;

    public ElectricTrapRoot electricTrapRoot03;

    public Renderer cutSpriteRender;

    private bool loadLevel;

    /// <summary>
    /// Saved "Stage" value read in Start; LoadLevel writes 23 only when this is lower, so later
    /// progress is never lowered.
    /// </summary>
    private int stageProgress;

    /// <summary>
    /// Looks up shared components by tag and name, picks the player prefab by GameLogic.outfit and
    /// instantiates the player at a fixed start point. It must run before Start, which finds that
    /// player by its "Player" tag.
    /// </summary>
    public virtual void Awake()
    {
        thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic)GetComponent(typeof(GameLogic));
        // Outfit 0 loads the default player prefab; any other value appends the number to the
        // outfit path, so outfit 3 loads "Players/Outfit/Player_O3".
        if (gl.outfit == 0)
            playerPrefabObj = (GameObject)Resources.Load("Players/Player");
        else
            playerPrefabObj = (GameObject)Resources.Load(("Players/Outfit/Player_O" + gl.outfit));
        playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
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
        // The player is created here and not in Start so that Start's FindWithTag("Player")
        // already finds it.
        UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }

    /// <summary>
    /// Everything before the first yield runs before the first Update, so the player, camera and
    /// pool references used every frame are set by then. After that, the coroutine plays the entry
    /// sequence and starts TrapCut.
    /// </summary>
    public virtual IEnumerator Start()
    {
        stageProgress = ES2.Load<int>("Stage");
        screenRatio = gl.screenRatio;
        playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        // Prefabs are fetched from the named pools once and reused by every spawn method.
        enemy07Prefab = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy07"];
        flyGunEnemyPrefab = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].prefabs["FlyGunEnemy"];
        marvelPrefab = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        // Each branch sets the camera's x range and places the side walls 0.5285 outside it. For
        // "3/2" the walls come 0.083 further in: left = 0.19 - 0.5285 + 0.083 = -0.2555, and right
        // = 10.9 + 0.5285 - 0.083 = 11.3455.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = 10.9f;
            float a = cameraCtrl.minPos.x - 0.5285f + 0.083f;
            Vector3 b = boundryLeft.position;
            b.x = a;
            boundryLeft.position = b;
            float c = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
            Vector3 d = boundryRight.position;
            d.x = c;
            boundryRight.position = d;
        }
        else if (screenRatio == "4/3")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = 10.9f;
            float e = cameraCtrl.minPos.x - 0.5285f;
            Vector3 f = boundryLeft.position;
            f.x = e;
            boundryLeft.position = f;
            float g = cameraCtrl.maxPos.x + 0.5285f;
            Vector3 h = boundryRight.position;
            h.x = g;
            boundryRight.position = h;
        }
        else if (screenRatio == "16/9")
        {
            cameraCtrl.minPos.x = 0.19f;
            cameraCtrl.maxPos.x = 10.9f;
            float i = cameraCtrl.minPos.x - 0.5285f;
            Vector3 j = boundryLeft.position;
            j.x = i;
            boundryLeft.position = j;
            float k = cameraCtrl.maxPos.x + 0.5285f;
            Vector3 l = boundryRight.position;
            l.x = k;
            boundryRight.position = l;
        }
        else if (screenRatio == "19.5/9")
        {
            // For "19.5/9" the camera range shrinks by 0.157 on each side, but the walls land
            // where "4/3" puts them: 0.347 - 0.157 - 0.5285 = -0.3385, and 10.743 + 0.157 + 0.5285
            // = 11.4285. The camera root is shifted right by the same 0.157.
            cameraCtrl.minPos.x = 0.347f;
            cameraCtrl.maxPos.x = 10.743f;
            float m = cameraCtrl.minPos.x - 0.157f - 0.5285f;
            Vector3 n = boundryLeft.position;
            n.x = m;
            boundryLeft.position = n;
            float o = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
            Vector3 p = boundryRight.position;
            p.x = o;
            boundryRight.position = p;
            cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0, 0);
        }
        // Music and ambience start only if they are enabled in GameLogic and not already playing,
        // so reloading the scene does not restart a running track.
        if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Robot"))
            AudioController.PlayMusic("Robot", 1, 0, 0);
        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
            AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
        // The camera is held still while the UI slides out. After 0.4 s the player walks in and
        // gets its shadow, and the camera follows again; 1.3 s later the trap scene begins.
        cameraCtrl.enable = false;
        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.4f);
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        cameraCtrl.enable = true;
        yield return new WaitForSeconds(1.3f);
        StartCoroutine(TrapCut());
    }

    /// <summary>
    /// Runs the stage's state machine each frame. It eases the camera limits back after a wave,
    /// closes the arena and starts the matching wave when the player passes a trigger, spawns and
    /// counts enemies while a wave is active, and starts the exit once the last wave is done.
    /// </summary>
    public virtual void Update()
    {
        // The limits widen by 0.8 units per second only while the player is moving, then clamp to
        // the defaults. Going from minPos.x 5.0 to 0.19 takes about (5 - 0.19) / 0.8 ≈ 6 s of
        // movement.
        if (toDefault != false && playerCtrl.movement.x != 0)
        {
            if (!(cameraCtrl.minPos.x <= defaultPosMinX))
                cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
            if (!(cameraCtrl.maxPos.x >= defaultPosMaxX))
                cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
            if (!(cameraCtrl.minPos.x > defaultPosMinX))
                cameraCtrl.minPos.x = defaultPosMinX;
            if (!(cameraCtrl.maxPos.x < defaultPosMaxX))
                cameraCtrl.maxPos.x = defaultPosMaxX;
        }
        // The trigger fires only while no wave is active and the first wave has not been set up;
        // reaching or passing the trigger's x closes the arena.
        if ((wave0 == false && wave01 == false && wave02 == false && wave03 == false) && wave0_start == true)
        {
            if (!(playerTrans.position.x < wave0_Trigger.position.x))
            {
                // Walls are set in local space around the trigger: left = trigger - 0.519717 and
                // right = trigger + 1.044381, each 0.083 further in for "3/2". The camera limits
                // are then taken from the walls' world x, inset 0.5285 (0.68 and 0.655 for
                // "19.5/9").
                if (screenRatio == "3/2")
                {
                    {
                        float a = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
                        Vector3 b = boundryLeft.localPosition;
                        b.x = a;
                        boundryLeft.localPosition = b;
                    }
                    {
                        float c = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
                        Vector3 d = boundryRight.localPosition;
                        d.x = c;
                        boundryRight.localPosition = d;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    {
                        float e = wave0_Trigger.localPosition.x - 0.519717f;
                        Vector3 f = boundryLeft.localPosition;
                        f.x = e;
                        boundryLeft.localPosition = f;
                    }
                    {
                        float g = wave0_Trigger.localPosition.x + 1.044381f;
                        Vector3 h = boundryRight.localPosition;
                        h.x = g;
                        boundryRight.localPosition = h;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    {
                        float i = wave0_Trigger.localPosition.x - 0.519717f;
                        Vector3 j = boundryLeft.localPosition;
                        j.x = i;
                        boundryLeft.localPosition = j;
                    }
                    {
                        float k = wave0_Trigger.localPosition.x + 1.044381f;
                        Vector3 l = boundryRight.localPosition;
                        l.x = k;
                        boundryRight.localPosition = l;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    {
                        float m = wave0_Trigger.localPosition.x - 0.519717f;
                        Vector3 n = boundryLeft.localPosition;
                        n.x = m;
                        boundryLeft.localPosition = n;
                    }
                    {
                        float o = wave0_Trigger.localPosition.x + 1.044381f;
                        Vector3 p = boundryRight.localPosition;
                        p.x = o;
                        boundryRight.localPosition = p;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                // waveLocation is moved to the midpoint between the walls; the spawn methods
                // compare the player's x with it to pick the far wall. With walls at 4.480283 and
                // 6.044381: (6.044381 - 4.480283) / 2 + 4.480283 = 5.262332.
                float q = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 r = waveLocation.position;
                r.x = q;
                waveLocation.position = r;
                // PaperCut sets wave0 only after its own delays, and wave0_start is cleared at
                // once so this setup cannot run again during that wait.
                StartCoroutine(PaperCut());
                wave0_start = false;
            }
        }
        if (wave0 != false)
        {
            // Clearing toDefault here stops the easing, so it cannot undo the arena limits just
            // set.
            if (toDefault != false)
                toDefault = false;
            time += Time.deltaTime;
            if (!(time < 0.35f))
            {
                // Spawning every 0.35 s waits for door01, stops at 8 spawned in total, and never
                // keeps more than 3 enemies alive.
                if (door01 != false && gl.totleCount < 8 && gl.enemyCount < 3)
                    SpawnEnemy_W01();
                time = 0;
            }
            // The wave ends only when 8 have been spawned and 8 killed. Default02 then resets the
            // counters, so the next wave's thresholds count from zero.
            if (door01 != false && gl.totleCount >= 8 && gl.killCount >= 8)
            {
                wave0 = false;
                Default02();
            }
        }
        // The second wave starts only while no other wave flag is set and its setup has not yet
        // run.
        if ((wave0 == false && wave01 == false && wave02 == false && wave03 == false) && wave01_start == true)
        {
            if (!(playerTrans.position.x < wave01_Trigger.position.x))
                wave01 = true;
        }
        if (wave01 != false)
        {
            toDefault = false;
            // The arena setup is the same as for the first wave, but it is centred on
            // wave01_Trigger and runs in the first frame of the wave.
            if (wave01_start == true)
            {
                if (screenRatio == "3/2")
                {
                    {
                        float a = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
                        Vector3 b = boundryLeft.localPosition;
                        b.x = a;
                        boundryLeft.localPosition = b;
                    }
                    {
                        float c = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
                        Vector3 d = boundryRight.localPosition;
                        d.x = c;
                        boundryRight.localPosition = d;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3")
                {
                    {
                        float e = wave01_Trigger.localPosition.x - 0.519717f;
                        Vector3 f = boundryLeft.localPosition;
                        f.x = e;
                        boundryLeft.localPosition = f;
                    }
                    {
                        float g = wave01_Trigger.localPosition.x + 1.044381f;
                        Vector3 h = boundryRight.localPosition;
                        h.x = g;
                        boundryRight.localPosition = h;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9")
                {
                    {
                        float i = wave01_Trigger.localPosition.x - 0.519717f;
                        Vector3 j = boundryLeft.localPosition;
                        j.x = i;
                        boundryLeft.localPosition = j;
                    }
                    {
                        float k = wave01_Trigger.localPosition.x + 1.044381f;
                        Vector3 l = boundryRight.localPosition;
                        l.x = k;
                        boundryRight.localPosition = l;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9")
                {
                    {
                        float m = wave01_Trigger.localPosition.x - 0.519717f;
                        Vector3 n = boundryLeft.localPosition;
                        n.x = m;
                        boundryLeft.localPosition = n;
                    }
                    {
                        float o = wave01_Trigger.localPosition.x + 1.044381f;
                        Vector3 p = boundryRight.localPosition;
                        p.x = o;
                        boundryRight.localPosition = p;
                    }
                    cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                float q = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
                Vector3 r = waveLocation.position;
                r.x = q;
                waveLocation.position = r;
                wave01_start = false;
            }
            time += Time.deltaTime;
            if (!(time < 0.3f))
            {
                // Every 0.3 s up to two spawns can happen: ground enemies (12 in total, 3 alive at
                // once) and flying enemies (4 in total, 2 alive at once), each counted in its own
                // GameLogic counters.
                if (gl.totleCount < 12 && gl.enemyCount < 3)
                    SpawnEnemy_W01();
                if (gl.totleCountAdd < 4 && gl.enemyCountAdd < 2)
                    SpawnFlyEnemy();
                time = 0;
            }
            // All four counts must reach their targets before the arena reopens and nextStage is
            // armed.
            if (gl.totleCount >= 12 && gl.killCount >= 12 && gl.totleCountAdd >= 4 && gl.killCountAdd >= 4)
            {
                wave01 = false;
                Default02();
                nextStage = true;
            }
        }
        if (nextStage != false)
        {
            // The exit starts when the player reaches x 10.9, the right camera limit for most
            // aspects. Clearing nextStage makes NextStage start only once.
            if (!(playerTrans.position.x < 10.9f))
            {
                StartCoroutine(NextStage());
                bgLoop = false;
                nextStage = false;
            }
        }
    }

    /// <summary>
    /// Keeps two background tiles 2.169 apart, leapfrogging them around the player in either
    /// direction. With bg01 at 0 and bg02 at 2.169, a player past 1.939 moves bg01 to 2.169 and
    /// bg02 to 4.338.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (bgLoop != false)
        {
            if (!(playerTrans.position.x <= bg02Trans.position.x - 0.23f))
            {
                float a = bg02Trans.position.x;
                Vector3 b = bg01Trans.position;
                b.x = a;
                bg01Trans.position = b;
                float c = bg02Trans.position.x + 2.169f;
                Vector3 d = bg02Trans.position;
                d.x = c;
                bg02Trans.position = d;
            }
            // Mirror case for walking left: bg02 takes bg01's spot and bg01 moves 2.169 further
            // left, so the spacing stays the same.
            if (!(playerTrans.position.x >= bg01Trans.position.x - 0.23f))
            {
                float e = bg01Trans.position.x;
                Vector3 f = bg02Trans.position;
                f.x = e;
                bg02Trans.position = f;
                float g = bg01Trans.position.x - 2.169f;
                Vector3 h = bg01Trans.position;
                h.x = g;
                bg01Trans.position = h;
            }
        }
    }

    /// <summary>
    /// Timed trap scene: the camera moves to cameraPoint01, the trigger enemy laughs and throws the
    /// switch, the first trap fires while ElectricEnemy runs, and then the camera, UI and player
    /// control return and all three traps turn on. It lasts about 0.7 + 1.19 + 0.71 + 2.2 + 0.5 =
    /// 5.3 s.
    /// </summary>
    public virtual IEnumerator TrapCut()
    {
        ChangeCameraTarget01();
        yield return new WaitForSeconds(0.7f);
        triggerEnemyAnim.Play("Laugh");
        AudioController.Play("EnemyLaugh");
        yield return new WaitForSeconds(1.19f);
        AudioController.Play("Switch");
        yield return new WaitForSeconds(0.71f);
        triggerEnemyAnim.Stop("Laugh");
        triggerEnemyAnim.Play("TriggerDown");
        // Started as separate coroutines so the trap and the electrified enemy play alongside the
        // remaining timeline.
        StartCoroutine(electricTrapRoot01.Cut());
        triggerEnemyShadowRender.enabled = false;
        StartCoroutine(ElectricEnemy());
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(RecoverCameraTarget());
        UIAnim.Play("UIIn");
        // The trigger enemy is moved to a fixed local position once the camera has left the scene
        // point.
        Transform enemyTransform = (Transform)triggerEnemyAnim.gameObject.GetComponent(typeof(Transform));
        enemyTransform.localPosition = new Vector3(0.926f, 0.1697f, -0.1373f);
        yield return new WaitForSeconds(0.5f);
        // Player control returns only after the camera is back on the player and the UI is sliding
        // in.
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        electricTrapRoot01.On();
        electricTrapRoot02.On();
        electricTrapRoot03.On();
        cutSpriteRender.enabled = true;
    }

    /// <summary>
    /// Spawns a pooled enemy at the trigger enemy's x and z, on the ground height used for the
    /// player. After one frame it sends "Electric" with 99 nine times, 0.18 s apart (about 1.6 s),
    /// then plays the death sound.
    /// </summary>
    public virtual IEnumerator ElectricEnemy()
    {
        Transform enemyTransform = (Transform)triggerEnemyAnim.gameObject.GetComponent(typeof(Transform));
        // enemyInstance is shared by every spawn method and holds whichever enemy was spawned
        // last.
        enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(enemyTransform.position.x, 0.1981766f, enemyTransform.position.z), Quaternion.identity);
        yield return null;
        int i = 0;
        while (i < 9)
        {
            enemyInstance.gameObject.SendMessage("Electric", 99, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.18f);
            i++;
        }
        AudioController.Play("EnemyDead");
    }

    /// <summary>
    /// Scene that opens the first wave: the paper enemy looks up and sounds play for about 1.55 s.
    /// Then one enemy spawns at a fixed point, the door sequence starts and wave0 is set, which
    /// starts the spawning in Update.
    /// </summary>
    public virtual IEnumerator PaperCut()
    {
        paperEnemyAnim.Stop("Idle");
        paperEnemyAnim.Play("Look");
        yield return new WaitForSeconds(0.2f);
        AudioController.Play("Paper");
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("Marvel");
        yield return new WaitForSeconds(0.85f);
        AudioController.Play("Paper");
        enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(5.108465f, 0.1981766f, -0.2141f), Quaternion.identity);
        StartCoroutine(Door01());
        wave0 = true;
    }

    /// <summary>
    /// Opens the door three times, 3, 9 and 19 s after starting, and sets door01 at 20.2 s. That
    /// flag gates both spawning and completion of the first wave.
    /// </summary>
    public virtual IEnumerator Door01()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(doorEnemy01.DoorOpen());
        yield return new WaitForSeconds(6);
        StartCoroutine(doorEnemy01.DoorOpen());
        yield return new WaitForSeconds(10);
        StartCoroutine(doorEnemy01.DoorOpen());
        yield return new WaitForSeconds(1.2f);
        door01 = true;
    }

    /// <summary>
    /// Spawns a flying enemy at the right wall when the player is at or left of waveLocation,
    /// otherwise at the left wall. Its z is random between the up and down walls, so it always
    /// appears inside the arena's depth.
    /// </summary>
    public virtual void SpawnFlyEnemy()
    {
        if (!(playerTrans.position.x > waveLocation.position.x))
            enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyGunEnemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        else
            enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyGunEnemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
    }

    /// <summary>
    /// Places a ground enemy on the wall on the far side of waveLocation from the player, at a
    /// random depth between the up and down walls. The random value is drawn once and shared by
    /// both sides.
    /// </summary>
    public virtual void SpawnEnemy_W01()
    {
        float a = UnityEngine.Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x))
        {
            if (!(a >= 0.9f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
        if (!(playerTrans.position.x < waveLocation.position.x))
        {
            if (!(a >= 0.9f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
    }

    /// <summary>
    /// Follows the same far-wall placement as SpawnEnemy_W01, using one random draw checked against
    /// quarter bands.
    /// </summary>
    public virtual void SpawnEnemy_W02()
    {
        float a = UnityEngine.Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x))
        {
            if (!(a >= 0.25f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.25f) && !(a >= 0.5f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.5f) && !(a >= 0.75f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
        if (!(playerTrans.position.x < waveLocation.position.x))
        {
            if (!(a >= 0.25f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.25f) && !(a >= 0.5f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.5f) && !(a >= 0.75f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
    }

    /// <summary>
    /// Same placement and quarter-band checks as SpawnEnemy_W02.
    /// </summary>
    public virtual void SpawnEnemy_W03()
    {
        float a = UnityEngine.Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x))
        {
            if (!(a >= 0.25f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.25f) && !(a >= 0.5f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.5f) && !(a >= 0.75f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
        if (!(playerTrans.position.x < waveLocation.position.x))
        {
            if (!(a >= 0.25f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.25f) && !(a >= 0.5f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else if (!(a < 0.5f) && !(a >= 0.75f))
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
            else
                enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
        }
    }

    /// <summary>
    /// Fades out, raises the saved stage to 23 if it is lower, and stores nextLevelName. It waits
    /// 0.3 s for the fade, despawns the shared pool, and then switches to the "Loading" scene.
    /// </summary>
    public virtual IEnumerator LoadLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        if (stageProgress < 23)
            ES2.Save(23, "Stage");
        ES2.Save(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.3f);
        // PublicPool is emptied before the scene switch so its pooled objects are not left active
        // when the next scene starts.
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Same fade and pool cleanup as LoadLevel, but it reloads scene "22" and saves nothing.
    /// </summary>
    public virtual IEnumerator RestartLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("22");
    }

    /// <summary>
    /// Setting wave02 stops both triggers in Update from firing, since each needs all four wave
    /// flags to be false.
    /// </summary>
    public virtual void Wave02()
    {
        wave02 = true;
    }

    /// <summary>
    /// Reopens the stage after a wave. It shows the finger and arrow hints, moves the walls to the
    /// full-stage positions for the aspect, stores the default camera limits for Update to ease
    /// toward, and resets GameLogic's wave counters.
    /// </summary>
    public virtual void Default()
    {
        spEnemy = false;
        ((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        // Walls jump to their full-stage places at once, while the camera limits only widen
        // gradually in Update through toDefault.
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float a = defaultPosMinX - 0.5285f + 0.083f;
            Vector3 b = boundryLeft.position;
            b.x = a;
            boundryLeft.position = b;
            float c = defaultPosMaxX + 0.5285f - 0.083f;
            Vector3 d = boundryRight.position;
            d.x = c;
            boundryRight.position = d;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float e = defaultPosMinX - 0.5285f;
            Vector3 f = boundryLeft.position;
            f.x = e;
            boundryLeft.position = f;
            float g = defaultPosMaxX + 0.5285f;
            Vector3 h = boundryRight.position;
            h.x = g;
            boundryRight.position = h;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float i = defaultPosMinX - 0.5285f;
            Vector3 j = boundryLeft.position;
            j.x = i;
            boundryLeft.position = j;
            float k = defaultPosMaxX + 0.5285f;
            Vector3 l = boundryRight.position;
            l.x = k;
            boundryRight.position = l;
        }
        else if (screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.347f;
            defaultPosMaxX = 10.743f;
            float m = defaultPosMinX - 0.157f - 0.5285f;
            Vector3 n = boundryLeft.position;
            n.x = m;
            boundryLeft.position = n;
            float o = defaultPosMaxX + 0.157f + 0.5285f;
            Vector3 p = boundryRight.position;
            p.x = o;
            boundryRight.position = p;
        }
        // Resetting the counters is required because each wave compares totals against its own
        // target; without it, the first wave's 8 kills would count toward the second wave's 12.
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Called from Update when a wave completes. Its steps match Default: hints, walls, default
    /// limits and counter reset.
    /// </summary>
    public virtual void Default02()
    {
        spEnemy = false;
        ((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
        ((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        toDefault = true;
        if (screenRatio == "3/2")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float a = defaultPosMinX - 0.5285f + 0.083f;
            Vector3 b = boundryLeft.position;
            b.x = a;
            boundryLeft.position = b;
            float c = defaultPosMaxX + 0.5285f - 0.083f;
            Vector3 d = boundryRight.position;
            d.x = c;
            boundryRight.position = d;
        }
        else if (screenRatio == "4/3")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float e = defaultPosMinX - 0.5285f;
            Vector3 f = boundryLeft.position;
            f.x = e;
            boundryLeft.position = f;
            float g = defaultPosMaxX + 0.5285f;
            Vector3 h = boundryRight.position;
            h.x = g;
            boundryRight.position = h;
        }
        else if (screenRatio == "16/9")
        {
            defaultPosMinX = 0.19f;
            defaultPosMaxX = 10.9f;
            float i = defaultPosMinX - 0.5285f;
            Vector3 j = boundryLeft.position;
            j.x = i;
            boundryLeft.position = j;
            float k = defaultPosMaxX + 0.5285f;
            Vector3 l = boundryRight.position;
            l.x = k;
            boundryRight.position = l;
        }
        else if (screenRatio == "19.5/9")
        {
            defaultPosMinX = 0.347f;
            defaultPosMaxX = 10.743f;
            float m = defaultPosMinX - 0.157f - 0.5285f;
            Vector3 n = boundryLeft.position;
            n.x = m;
            boundryLeft.position = n;
            float o = defaultPosMaxX + 0.157f + 0.5285f;
            Vector3 p = boundryRight.position;
            p.x = o;
            boundryRight.position = p;
        }
        // Counters go back to zero here so the next wave, or the nextStage check, starts from a
        // clean count.
        gl.totleCount = 0;
        gl.killCount = 0;
        gl.totleCountAdd = 0;
        gl.killCountAdd = 0;
    }

    /// <summary>
    /// Sends the player an auto-walk target near the start point. The false flag goes to the
    /// player's AutoMoveTargetDir handler.
    /// </summary>
    public virtual void PlayerAutoMove01()
    {
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Exit sequence: control is taken from the player, who walks off to the right (x 99, same
    /// depth), and HP is saved. When canLaserTrophy is set and the saved "LaserTrophy" is not 1,
    /// the trophy is saved, hint 7 is shown and the wait is 2.5 s; otherwise the wait is 1 s.
    /// LoadLevel follows.
    /// </summary>
    public virtual IEnumerator NextStage()
    {
        // A missing "LaserTrophy" key counts as 0, that is, not earned.
        if (ES2.Exists("LaserTrophy"))
            laserTrophy = ES2.Load<int>("LaserTrophy");
        else
            laserTrophy = 0;
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        if (canLaserTrophy != false)
        {
            if (!(laserTrophy == 1))
            {
                laserTrophy = 1;
                ES2.Save(1, "LaserTrophy");
                gl.ShowTrophyHint(7);
                yield return new WaitForSeconds(2.5f);
                StartCoroutine(LoadLevel());
            }
            else
            {
                yield return new WaitForSeconds(1);
                StartCoroutine(LoadLevel());
            }
        }
        else
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(LoadLevel());
        }
    }

    /// <summary>
    /// Message target that withdraws the laser trophy for this run; once called, NextStage takes
    /// the 1 s path.
    /// </summary>
    public virtual void LaserTrophyFalse()
    {
        canLaserTrophy = false;
    }

    /// <summary>
    /// Points the camera at cameraPoint01 with clamping and offset off, so it can reach a point
    /// outside the player-based limits, and uses a smoothing of 4 for the move.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 4;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    /// <summary>
    /// Returns the camera to the player with clamping and offset on, and restores smoothing to 5
    /// one second later so the return keeps the slower cutscene smoothing.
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

    public virtual void Main()
    {
    }
    public Stage22Flow()
    {
        wave0_start = true;
        wave01_start = true;
        wave02_start = true;
        wave03_start = true;
        cut01_start = true;
        canLaserTrophy = true;
        bgLoop = true;
    }
}
