/*
 * Runs one side-scrolling stage from start to finish: an opening cutscene, four arena waves fought
 * inside movable walls, and an exit sequence that saves progress and loads the next scene. Awake
 * picks the player and ride prefabs by outfit, instantiates them and caches scene objects found by
 * tag or name. Start then plays the timed cutscene and hands control back. Update watches the
 * player's x against trigger transforms; when one is passed it closes the walls and the camera
 * clamp around that trigger, spawns pooled enemies every 0.3 s under caps read from GameLogic, and
 * once enough are killed it calls Default or Default02 to reopen the area and zero the counters.
 * After the last wave, reaching x 6.794642 starts NextStage, which chains into LoadLevel, while
 * LateUpdate leapfrogs two background tiles to keep the scenery looping.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class Stage20Flow : MonoBehaviour {
    /// <summary>
    /// Copied from GameLogic in Start and compared against "3/2", "4/3", "16/9" and "19.5/9"; any
    /// other value matches no branch, so walls and camera limits keep whatever they already hold.
    /// </summary>
    private string screenRatio;
    public string nextLevelName;
    
    public bool cutStart = false;
    /// <summary>
    /// Each wave flag stays true from the frame the player crosses that wave's trigger until its
    /// kill target is met; Update runs the spawning block of every flag that is true.
    /// </summary>
    public bool wave0 = false;
    public bool wave01 = false;
    public bool wave02 = false;
    public bool wave03 = false;

    /// <summary>
    /// Animation on the object tagged "UICamera"; its "UIOut" and "UIIn" clips are played around
    /// the cutscene and the exit.
    /// </summary>
    private Animation UIAnim;

    /// <summary>
    /// The finger and arrow renderers are switched on by Default and Default02 once a wave is
    /// cleared; fadeObj gets "FadeIn" just before any scene change.
    /// </summary>
    public GameObject arrowObj;
    public GameObject fingerObj;
    public GameObject fadeObj;
    
    private GameObject playerPrefabObj;
    /// <summary>
    /// The player and ride prefabs come from Resources in Awake; playerTrans and playerCtrl are
    /// looked up by the "Player" tag in Start, after Awake has instantiated the player.
    /// </summary>
    private Transform playerPrefab;
    private Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;

    private Transform enemyInstance;
    /// <summary>
    /// Both enemy prefabs are fetched from the "Enemy" pool in Start, and every spawn in this
    /// script goes through that pool.
    /// </summary>
    private Transform enemy06Prefab;
    private Transform wildEnemy02Prefab;
    private Transform wildEnemyInstance;
    
    private Transform marvelPrefab;
    private Transform marvelInstance;
    
    /// <summary>
    /// This script writes the camera's x clamp range (minPos, maxPos), clamp, enableOffset, smooth,
    /// targetTrans and enable, so those fields change both during waves and in the cutscenes.
    /// </summary>
    private CameraCtrl cameraCtrl;
    
    /// <summary>
    /// GameLogic on the same GameObject supplies outfit, screenRatio, the music and sfx switches
    /// and the enemy counters totleCount, enemyCount and killCount; this script reads the counters
    /// and zeroes totleCount and killCount after each wave.
    /// </summary>
    private GameLogic gl;
    
    private MovePad movePad;

    /// <summary>
    /// One spawn timer shared by every wave; it grows by Time.deltaTime each frame a wave runs and
    /// returns to 0 on each 0.3 s tick.
    /// </summary>
    public float time = 0;
    
    /// <summary>
    /// Left and right walls are moved in and out per wave; the up and down walls only give the z
    /// range for random spawn depth.
    /// </summary>
    private Transform boundryLeft;
    private Transform boundryRight;
    private Transform boundryUp;
    private Transform boundryDown;
    private Transform boundry01;
    private Transform boundry02;
    
    /// <summary>
    /// Set when the last wave ends; Update starts NextStage once the player reaches x 6.794642 and
    /// clears this in the same frame, so the coroutine starts once.
    /// </summary>
    private bool nextStage = false;

    /// <summary>
    /// The x of each trigger is where its wave begins, and its local x also anchors that wave's
    /// walls.
    /// </summary>
    private Transform wave0_Trigger;
    private Transform wave01_Trigger;
    private Transform wave02_Trigger;
    private Transform wave03_Trigger;

    /// <summary>
    /// Each stays true until its wave's first frame sets up the arena, and each is part of that
    /// wave's start condition, so every wave can run at most once.
    /// </summary>
    private bool wave0_start = true;
    private bool wave01_start = true;
    private bool wave02_start = true;
    private bool wave03_start = true;

    private bool cut01_start = true;

    private Collider wave01R_Collider;

    private Collider wave02L_Collider;
    private Collider wave02R_Collider;
    
    /// <summary>
    /// Moved to the midpoint between the walls when a wave starts; the spawn methods compare the
    /// player's x with it to choose the opposite wall.
    /// </summary>
    public Transform waveLocation;
    public Transform waveSpawnL;
    public Transform waveSpawnR;
    
    /// <summary>
    /// Camera targets for the scripted shots: 02 and 03 are used in the opening cutscene and 01 in
    /// NextStage; cameraPoint01 is moved for the 19.5/9 ratio.
    /// </summary>
    public Transform cameraPoint01;
    public Transform cameraPoint02;
    public Transform cameraPoint03;
    
    public Transform cameraTrans;
    /// <summary>
    /// Two background tiles, bg01 on the left and bg02 on the right, that LateUpdate keeps
    /// 2.6661625 apart around cameraTrans.
    /// </summary>
    public Transform bg01Trans;
    public Transform bg02Trans;
    
    public Animation doorAnim;
    /// <summary>
    /// Clips on these bone animations are played by name ("0" to "6" and "00" to "04" for the cut
    /// enemies, "Look" for the monitor).
    /// </summary>
    public SmoothMoves.BoneAnimation monitorAnim;
    public SmoothMoves.BoneAnimation cutEnemy01Anim;
    public SmoothMoves.BoneAnimation cutEnemy02Anim;
    public Renderer cutShadow01;
    public Renderer appleRender;
    
    private GameObject playerRidePrefabObj;
    private Transform playerRidePrefab;
    /// <summary>
    /// The ride prefab is instantiated at this point in Awake, next to the player.
    /// </summary>
    public Transform playerRidePos;
    
    /// <summary>
    /// While toDefault is true, Update widens the camera clamp toward defaultPosMinX and
    /// defaultPosMaxX; Default and Default02 set all three, and any wave start sets toDefault back
    /// to false.
    /// </summary>
    private bool toDefault = false;
    private float defaultPosMinX;
    private float defaultPosMaxX;
    
    private bool spEnemy = false;

    private bool passiveEnemy = false;
    
    private AudioController thisAudio;
    
    private bool levelStart = true;
    /// <summary>
    /// levelStart is cleared by WhenAutoMoveOver; bgLoop is cleared by NextStage to freeze the
    /// background loop during the exit.
    /// </summary>
    private bool bgLoop = true;
    
    private bool loadLevel = false;
    
    /// <summary>
    /// Saved stage index read in Start; LoadLevel only writes 21 when this value is lower, so
    /// progress never goes down.
    /// </summary>
    private int stageProgress;

    public Stage20Flow() {
    }

    /// <summary>
    /// Each lookup here needs its tagged or named object to be in the scene; a missing one leaves a
    /// null reference, and the GetComponent call on it throws.
    /// </summary>
    public virtual void Awake() {
        thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic) GetComponent(typeof(GameLogic));
        // Outfit 0 loads the default player; any other value n loads "Player_O" + n, so outfit 3
        // gives "Players/Outfit/Player_O3". The ride prefab follows the same rule.
        if (gl.outfit == 0) {
            playerPrefabObj = (GameObject) Resources.Load("Players/Player");
        }
        else {
            playerPrefabObj = (GameObject) Resources.Load("Players/Outfit/Player_O" + gl.outfit);
        }
        playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));
        if (gl.outfit == 0) {
            playerRidePrefabObj = (GameObject) Resources.Load("Players/PlayerDragon/Hero/PlayerDragon");
        }
        else {
            playerRidePrefabObj = (GameObject) Resources.Load("Players/PlayerDragon/Outfit/PlayerDragon_O" + gl.outfit);
        }
        playerRidePrefab = (Transform) playerRidePrefabObj.GetComponent(typeof(Transform));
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
        // The player is placed at a fixed start point whose z (-0.2959051) matches the auto-move
        // target used in PlayerAutoMove01, so the cutscene walk runs straight along x.
        Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
        Instantiate(playerRidePrefab, playerRidePos.position, Quaternion.identity);
    }

    /// <summary>
    /// Coroutine that sets up the screen-ratio layout and audio, then plays the opening cutscene.
    /// Its waits add up to about 17.77 s before the first real enemy is spawned, and Update runs
    /// alongside it the whole time.
    /// </summary>
    public virtual IEnumerator Start() {
        // Read once here and used later by LoadLevel to decide whether to raise the saved stage.
        stageProgress = ES2.Load<int>("Stage");
        this.screenRatio = gl.screenRatio;
        playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
        playerCtrl = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
        enemy06Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy06"];
        wildEnemy02Prefab = PoolManager.Pools["Enemy"].prefabs["WildEnemy02"];
        marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        // For each ratio the camera clamp is set and the walls sit 0.5285 outside its edges. With
        // 4/3 the walls land at 0.25 - 0.5285 = -0.2785 and 7.31 + 0.5285 = 7.8385; 3/2 moves each
        // wall 0.083 inward, to -0.1955 and 7.7555.
        if (this.screenRatio == "3/2") {
            this.cameraCtrl.minPos.x = 0.25f;
            this.cameraCtrl.maxPos.x = 7.31f;
            boundryLeft.position = (boundryLeft.position = new Vector3(
                (float) (cameraCtrl.minPos.x - 0.5285f + 0.083f),
                boundryLeft.position.y,
                boundryLeft.position.z));
            boundryRight.position = (boundryRight.position = new Vector3(
                (float) (cameraCtrl.maxPos.x + 0.5285f - 0.083f),
                boundryRight.position.y,
                boundryRight.position.z));
        }
        else if (this.screenRatio == "4/3") {
            this.cameraCtrl.minPos.x = 0.25f;
            this.cameraCtrl.maxPos.x = 7.31f;
            boundryLeft.position = (boundryLeft.position = new Vector3(
                (float) (cameraCtrl.minPos.x - 0.5285f),
                boundryLeft.position.y,
                boundryLeft.position.z));
            boundryRight.position = (boundryRight.position = new Vector3(
                (float) (cameraCtrl.maxPos.x + 0.5285f),
                boundryRight.position.y,
                boundryRight.position.z));
        }
        else if (this.screenRatio == "16/9") {
            this.cameraCtrl.minPos.x = 0.25f;
            this.cameraCtrl.maxPos.x = 7.31f;
            boundryLeft.position = (boundryLeft.position = new Vector3(
                (float) (cameraCtrl.minPos.x - 0.5285f),
                boundryLeft.position.y,
                boundryLeft.position.z));
            boundryRight.position = (boundryRight.position = new Vector3(
                (float) (cameraCtrl.maxPos.x + 0.5285f),
                boundryRight.position.y,
                boundryRight.position.z));
        }
        else if (this.screenRatio == "19.5/9") {
            // The widest ratio narrows the camera range by 0.157 on each side but moves the walls
            // outward by the same amount, so they land where 4/3 puts them: 0.407 - 0.157 - 0.5285
            // = -0.2785.
            this.cameraCtrl.minPos.x = 0.407f;
            this.cameraCtrl.maxPos.x = 7.153f;
            boundryLeft.position = new Vector3(
                (float) (cameraCtrl.minPos.x - 0.157f - 0.5285f),
                boundryLeft.position.y,
                boundryLeft.position.z);
            boundryRight.position = new Vector3(
                (float) (cameraCtrl.maxPos.x + 0.157f + 0.5285f),
                boundryRight.position.y,
                boundryRight.position.z);
            cameraPoint01.localPosition = new Vector3(7.261f, 0.26f, -0.27f);
        }
        // Music plays only when musicTrigger is 1; ambience starts only when sfxTrigger is 1 and
        // "Amb" is not already playing, so ambience that is already running is not restarted.
        if (gl.musicTrigger == 1) {
            AudioController.PlayMusic("Funny", 1.0f, 0.0f, 0.0f);
        }
        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb")) {
            AudioController.PlayAmbienceSound("Amb", 1.0f, 0.0f, 0.0f);
        }
        this.cutEnemy01Anim.Play("0");
        this.cutEnemy02Anim.Play("00");
        // The camera controller is switched off for the first part of the cutscene and turned back
        // on just before the camera is aimed at cameraPoint02.
        this.cameraCtrl.enable = false;
        this.UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.1f);
        this.appleRender.enabled = false;
        // SendMessage with DontRequireReceiver does nothing if the apple's parent has no
        // DespawnShadow handler, which is why the shadow calls here do not fail.
        this.appleRender.gameObject.transform.parent.gameObject.SendMessage("DespawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);
        this.cutEnemy02Anim.Play("01");
        AudioController.Play("Cut1");
        yield return new WaitForSeconds(0.98f);
        AudioController.Play("EnemyLaugh");
        yield return new WaitForSeconds(0.54f);
        this.cutEnemy01Anim.Play("1");
        yield return new WaitForSeconds(0.3f);
        AudioController.Play("EnemyLaugh");
        yield return new WaitForSeconds(1.2f);
        this.cutEnemy01Anim.Play("2");
        yield return new WaitForSeconds(0.11f);
        AudioController.Play("Cut2");
        yield return new WaitForSeconds(0.35f);
        this.cutEnemy01Anim.Play("3");
        yield return new WaitForSeconds(1.5f);
        this.cutEnemy02Anim.Play("02");
        AudioController.Play("Cut3");
        yield return new WaitForSeconds(0.6f);
        // The player starts its auto-walk to the cutscene mark and the camera is re-enabled 0.2 s
        // later; it then holds cameraPoint02 for 2 s before moving on to cameraPoint03.
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.2f);
        this.cameraCtrl.enable = true;
        ChangeCameraTarget02();
        yield return new WaitForSeconds(2.0f);
        ChangeCameraTarget03();
        yield return new WaitForSeconds(1.0f);
        this.cutEnemy01Anim.Play("4");
        yield return new WaitForSeconds(0.3f);
        AudioController.Play("Cut4");
        yield return new WaitForSeconds(1.5f);
        AudioController.Play("Cut5");
        yield return new WaitForSeconds(0.6f);
        AudioController.Play("Cut6");
        yield return new WaitForSeconds(0.15f);
        this.cutEnemy02Anim.Play("03");
        AudioController.Play("EnemyDead");
        AudioController.Play("Cut7");
        yield return new WaitForSeconds(1.24f);
        this.appleRender.enabled = true;
        this.cutEnemy02Anim.Play("04");
        yield return new WaitForSeconds(0.53f);
        AudioController.Play("Cut8");
        yield return new WaitForSeconds(0.27f);
        this.cutEnemy01Anim.Play("5");
        AudioController.Play("Cut9");
        yield return new WaitForSeconds(1.0f);
        this.cutEnemy01Anim.Play("6");
        AudioController.Play("Cut10");
        // The music is stopped only if it was started, that is when musicTrigger is 1.
        if (gl.musicTrigger == 1) {
            AudioController.StopMusic(3.0f);
        }
        yield return new WaitForSeconds(1.0f);
        // Started as a separate coroutine so the cutscene keeps going while RecoverCameraTarget
        // waits out its own 1 s before it restores smoothing.
        StartCoroutine(RecoverCameraTarget());
        yield return new WaitForSeconds(0.3f);
        UIAnim.Play("UIIn");
        yield return new WaitForSeconds(0.5f);
        // Control goes back to the player: the cut-state messages to the player and "CtrlTrue" to
        // the move pad are sent together after the UI comes back in.
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        // The cut enemy's transform is read before its renderer is hidden; 0.5 s later a pooled
        // Enemy06 takes its place at the same x and z, on the fixed ground height 0.1981766 used
        // by every spawn here.
        var pos = cutEnemy01Anim.gameObject.GetComponent(typeof(Transform)) as Transform;
        (cutEnemy01Anim.gameObject.GetComponent(typeof(Renderer)) as Renderer).enabled = false;
        cutShadow01.enabled = false;
        if (gl.musicTrigger == 1) {
            AudioController.PlayMusic("Forest2", 1.0f, 0.0f, 0.0f);
        }
        yield return new WaitForSeconds(0.5f);
        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab, new Vector3(pos.position.x, 0.1981766f, pos.position.z), Quaternion.identity);
    }

    /// <summary>
    /// Only the first call changes anything; later calls find levelStart already false.
    /// </summary>
    public void WhenAutoMoveOver() {
        if (levelStart) {
            levelStart = false;
        }
    }

    /// <summary>
    /// Handles, in order, the camera clamp easing after a wave, then the start, spawning and end of
    /// each wave in turn, then the exit check. Each wave arms only while no other wave flag it
    /// checks is set and its own start flag is still true.
    /// </summary>
    public virtual void Update() {
        // Eases only while the player has a nonzero horizontal movement, at 0.8 units per second
        // on each edge. For example, a min of 3.0 reaching a default of 0.25 takes (3.0 - 0.25) /
        // 0.8 ≈ 3.44 s of walking, and the two snap checks below stop it from passing the default.
        if (toDefault == true && playerCtrl.movement.x != 0) {
            if (!(cameraCtrl.minPos.x <= defaultPosMinX)) {
                cameraCtrl.minPos.x = cameraCtrl.minPos.x - (Time.deltaTime * 0.8f);
            }
            if (!(this.cameraCtrl.maxPos.x >= defaultPosMaxX)) {
                this.cameraCtrl.maxPos.x = this.cameraCtrl.maxPos.x + (Time.deltaTime * 0.8f);
            }
            if (!(this.cameraCtrl.minPos.x > defaultPosMinX)) {
                this.cameraCtrl.minPos.x = defaultPosMinX;
            }
            if (!(this.cameraCtrl.maxPos.x < defaultPosMaxX)) {
                this.cameraCtrl.maxPos.x = defaultPosMaxX;
            }
        }
        // Wave0 arms only while every wave flag is false and it has not run yet.
        if (wave0 == false && wave01 == false && wave02 == false && wave03 == false && wave0_start == true) {
            if (playerTrans.position.x >= wave0_Trigger.position.x) {
                wave0 = true;
            }
        }
        // Any active wave cancels the easing, so the clamp stays on the arena for the whole fight.
        if (wave0 == true) {
            toDefault = false;
            // First frame only: the walls are placed around the trigger's local x at -0.519717 and
            // +1.044381, which makes an arena 1.564098 wide, or 1.398098 with the 3/2 inset of
            // 0.083 per side. The camera range is then read back from the walls' world x, so the
            // walls and the trigger must share the same parent space for these offsets to match in
            // world units.
            if (wave0_start == true) {
                if (screenRatio == "3/2") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x - 0.519717f + 0.083f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x + 1.044381f - 0.083f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9") {
                    boundryLeft.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3(
                        (float) (wave0_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y, boundryRight.localPosition.z);
                    // On 19.5/9 the camera edges sit 0.68 inside the left wall and 0.655 inside
                    // the right one, instead of 0.5285 on both sides.
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                // Midpoint of the walls; for example, walls at 4.0 and 5.564098 put waveLocation
                // at 4.782049.
                waveLocation.position = (waveLocation.position = new Vector3(
                    (float) ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x),
                    waveLocation.position.y,
                    waveLocation.position.z));
                wave0_start = false;
            }
            // At most one spawn call per 0.3 s, and only while fewer than 10 have been spawned in
            // total and fewer than 4 are alive; the timer resets even when the caps skip the
            // spawn.
            time += Time.deltaTime;
            if (!(time < 0.3f)) {
                if (gl.totleCount < 10 && gl.enemyCount < 4) {
                    SpawnEnemy_W01();
                }
                time = 0;
            }
            // The wave ends when both the spawn total and the kill count reach 10. Wave0 then
            // calls Default02, whose default left camera edge is 0.19, while later waves use
            // Default and its 0.25.
            if (gl.totleCount >= 10 && gl.killCount >= 10) {
                wave0 = false;
                StartCoroutine(Default02());
            }
        }
        // Wave01 waits for wave0 to finish and for its own trigger to be crossed.
        if (wave0 == false && wave01 == false && wave02 == false && wave03 == false && wave01_start == true) {
            if (playerTrans.position.x >= wave01_Trigger.position.x) {
                wave01 = true;
            }
        }
        // Same arena setup as wave0, anchored on wave01's trigger.
        if (wave01 == true) {
            toDefault = false;
            if (wave01_start == true) {
                if (screenRatio == "3/2") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x - 0.519717f + 0.083f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x + 1.044381f - 0.083f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9") {
                    boundryLeft.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3(
                        (float) (wave01_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y, boundryRight.localPosition.z);
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                waveLocation.position = (waveLocation.position = new Vector3(
                    (float) (((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x),
                    waveLocation.position.y, waveLocation.position.z));
                wave01_start = false;
            }
            // Wave01 spawns through the same method as wave0, with a total cap of 12 and still 4
            // alive at once.
            time += Time.deltaTime;
            if (!(time < 0.3f)) {
                if (gl.totleCount < 12 && gl.enemyCount < 4) {
                    SpawnEnemy_W01();
                }
                time = 0;
            }
            // Ends at 12 spawned and 12 killed; the counters are zeroed 0.5 s later inside
            // Default.
            if (gl.totleCount >= 12 && gl.killCount >= 12) {
                wave01 = false;
                StartCoroutine(Default());
            }
        }
        // Arms when wave01, wave02 and wave03 are all false and wave02 has not run; Wave02() can
        // also start it directly from outside.
        if (wave01 == false && wave02 == false && wave03 == false && wave02_start == true) {
            if (playerTrans.position.x >= wave02_Trigger.position.x) {
                wave02 = true;
            }
        }
        // Same arena setup, anchored on wave02's trigger.
        if (wave02 == true) {
            toDefault = false;
            if (wave02_start == true) {
                if (screenRatio == "3/2") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x - 0.519717f + 0.083f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x + 1.044381f - 0.083f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9") {
                    boundryLeft.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3(
                        (float) (wave02_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y, boundryRight.localPosition.z);
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                waveLocation.position = (waveLocation.position = new Vector3(
                    (float) (((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x),
                    waveLocation.position.y, waveLocation.position.z));
                wave02_start = false;
            }
            // Wave02 uses SpawnEnemy_W02, with 20 in total and up to 5 alive at once.
            time += Time.deltaTime;
            if (!(time < 0.3f)) {
                if (gl.totleCount < 20 && gl.enemyCount < 5) {
                    SpawnEnemy_W02();
                }
                time = 0;
            }
            if (gl.totleCount >= 20 && gl.killCount >= 20) {
                wave02 = false;
                StartCoroutine(Default());
            }
        }
        // The final wave arms the same way, at its own trigger.
        if (wave01 == false && wave02 == false && wave03 == false && wave03_start == true) {
            if (playerTrans.position.x >= wave03_Trigger.position.x) {
                wave03 = true;
            }
        }
        // Same arena setup, anchored on wave03's trigger.
        if (wave03 == true) {
            toDefault = false;
            if (wave03_start == true) {
                if (screenRatio == "3/2") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x - 0.519717f + 0.083f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x + 1.044381f - 0.083f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "4/3") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "16/9") {
                    boundryLeft.localPosition = (boundryLeft.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y,
                        boundryLeft.localPosition.z));
                    boundryRight.localPosition = (boundryRight.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y,
                        boundryRight.localPosition.z));
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
                }
                else if (screenRatio == "19.5/9") {
                    boundryLeft.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x - 0.519717f),
                        boundryLeft.localPosition.y, boundryLeft.localPosition.z);
                    boundryRight.localPosition = new Vector3(
                        (float) (wave03_Trigger.localPosition.x + 1.044381f),
                        boundryRight.localPosition.y, boundryRight.localPosition.z);
                    this.cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
                    this.cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
                }
                waveLocation.position = (waveLocation.position = new Vector3(
                    (float) (((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x),
                    waveLocation.position.y, waveLocation.position.z));
                wave03_start = false;
            }
            // The last wave is small: SpawnEnemy_W03 with 3 in total and up to 3 alive at once.
            time += Time.deltaTime;
            if (!(time < 0.3f)) {
                if (gl.totleCount < 3 && gl.enemyCount < 3) {
                    SpawnEnemy_W03();
                }
                time = 0;
            }
            // Finishing this wave reopens the area and arms the exit check below.
            if (gl.totleCount >= 3 && gl.killCount >= 3) {
                wave03 = false;
                StartCoroutine(Default());
                nextStage = true;
            }
        }
        // 6.794642 is the x the player must reach; NextStage then takes over input, the camera and
        // the scene change.
        if (nextStage) {
            if (!(playerTrans.position.x < 6.794642f)) {
                StartCoroutine(NextStage());
                nextStage = false;
            }
        }
    }

    /// <summary>
    /// Runs after every Update call of the frame and moves at most one tile per check, so bg01
    /// stays one tile left of bg02. For example, with tiles at 0 and 2.6661625 and the camera at
    /// 2.75 (past 2.7261625), bg01 jumps to 2.6661625 and bg02 to 5.332325.
    /// </summary>
    public virtual void LateUpdate() {
        if (bgLoop) {
            if (!(cameraTrans.position.x <= bg02Trans.position.x + 0.06f)) {
                bg01Trans.position = (bg01Trans.position = new Vector3(
                    bg02Trans.position.x,
                    bg01Trans.position.y,
                    bg01Trans.position.z));
                bg02Trans.position = (bg02Trans.position = new Vector3(
                    bg02Trans.position.x + 2.6661625f,
                    bg02Trans.position.y,
                    bg02Trans.position.z));
            }
            // Mirror case for a camera moving left: bg02 takes bg01's place and bg01 steps one
            // tile further left.
            if (!(cameraTrans.position.x >= bg01Trans.position.x + 0.06f)) {
                bg02Trans.position = (bg02Trans.position = new Vector3(
                    bg01Trans.position.x,
                    bg02Trans.position.y,
                    bg02Trans.position.z));
                bg01Trans.position = (bg01Trans.position = new Vector3(
                    bg01Trans.position.x - 2.6661625f,
                    bg01Trans.position.y,
                    bg01Trans.position.z));
            }
        }
    }

    /// <summary>
    /// Spawns at the wall on the far side from the player relative to waveLocation, at a random z
    /// between the up and down walls. When the player's x equals waveLocation exactly, both side
    /// checks pass and two enemies spawn.
    /// </summary>
    public virtual void SpawnEnemy_W01() {
        var rate = Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x)) {
            // Whichever branch rate picks, the spawned prefab is Enemy06; rate only decides
            // whether the reference is kept in wildEnemyInstance (rate below 0.9) or in
            // enemyInstance.
            if (!(rate >= 0.9f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
        }
        if (!(playerTrans.position.x < waveLocation.position.x)) {
            if (!(rate >= 0.9f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Side and depth are chosen the same way as in SpawnEnemy_W01. All four quarter-bands of rate
    /// spawn WildEnemy02, so in this wave only the side changes from call to call.
    /// </summary>
    public virtual void SpawnEnemy_W02() {
        var rate = Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x)) {
            if (!(rate >= 0.25f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                if (!(rate < 0.25f) && !(rate >= 0.5f)) {
                    wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                        new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                        Quaternion.identity);
                }
                else {
                    if (!(rate < 0.5f) && !(rate >= 0.75f)) {
                        wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                            new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                    else {
                        wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                            new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                }
            }
        }
        if (!(playerTrans.position.x < waveLocation.position.x)) {
            if (!(rate >= 0.25f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                if (!(rate < 0.25f) && !(rate >= 0.5f)) {
                    wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                        new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                        Quaternion.identity);
                }
                else {
                    if (!(rate < 0.5f) && !(rate >= 0.75f)) {
                        wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                            new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                    else {
                        wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                            new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Side and depth are chosen as in the other spawners; rate below 0.25 spawns WildEnemy02 and
    /// anything else spawns Enemy06. For example, rate 0.6 falls in the 0.5 to 0.75 band and gives
    /// Enemy06.
    /// </summary>
    public virtual void SpawnEnemy_W03() {
        var rate = Random.value;
        if (!(playerTrans.position.x > waveLocation.position.x)) {
            if (!(rate >= 0.25f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                    new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                if (!(rate < 0.25f) && !(rate >= 0.5f)) {
                    enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                        new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                        Quaternion.identity);
                }
                else {
                    if (!(rate < 0.5f) && !(rate >= 0.75f)) {
                        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                            new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                    else {
                        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                            new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                }
            }
        }
        if (!(playerTrans.position.x < waveLocation.position.x)) {
            if (!(rate >= 0.25f)) {
                wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,
                    new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                    Quaternion.identity);
            }
            else {
                if (!(rate < 0.25f) && !(rate >= 0.5f)) {
                    enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                        new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                        Quaternion.identity);
                }
                else {
                    if (!(rate < 0.5f) && !(rate >= 0.75f)) {
                        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                            new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                    else {
                        enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,
                            new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)),
                            Quaternion.identity);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Saves progress, then fades out and loads the "Loading" scene. Section05Done and Stage1002
    /// are only written the first time, and Stage is raised to 21 only if the loaded value was
    /// lower.
    /// </summary>
    public virtual IEnumerator LoadLevel() {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        if (!ES2.Exists("Section05Done")) {
            ES2.Save<int>(1, "Section05Done");
        }
        if (stageProgress < 21) {
            ES2.Save<int>(21, "Stage");
        }
        if(!ES2.Exists("Stage1002")) {
            ES2.Save<int>(1, "Stage1002");
        }
        int select;
        // With no saved choice, Random.Range(1, 3) on ints returns 1 or 2. Each run then stores
        // the other number, so the bonus alternates: a stored 1 gives "Bonus2" and stores 2, and
        // the next run gives "Bonus1" and stores 1.
        if (!ES2.Exists("BonusLevel")) {
            select = Random.Range(1, 3);
        }
        else {
            select = ES2.Load<int>("BonusLevel");
        }
        if (select == 1) {
            ES2.Save<int>(2, "BonusLevel");
            ES2.Save<string>("Bonus2", "LoadLevel");
        }
        else {
            ES2.Save<int>(1, "BonusLevel");
            ES2.Save<string>("Bonus1", "LoadLevel");
        }
        // The fade gets 0.3 s before the public pool is cleared, and 0.1 s more passes before the
        // scene switches.
        yield return new WaitForSeconds(0.3f);
        PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }
    
    /// <summary>
    /// Reloads scene "20" with the same fade and pool-clearing timing as LoadLevel, but saves
    /// nothing.
    /// </summary>
    public virtual IEnumerator RestartLevel() {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("20");
    }

    /// <summary>
    /// Starts wave02 from outside without its trigger check; wave02_start is still true, so its
    /// arena setup runs normally on the next Update.
    /// </summary>
    public virtual void Wave02() {
        wave02 = true;
    }

    /// <summary>
    /// Called after waves 01 to 03. After 0.5 s it shows the finger hint, sets the default camera
    /// limits that Update eases toward, moves the walls straight back out and zeroes the counters
    /// so the next wave's caps count from zero.
    /// </summary>
    public virtual IEnumerator Default() {
        yield return new WaitForSeconds(0.5f);
        this.spEnemy = false;
        fingerObj.GetComponent<Renderer>().enabled = true;
        arrowObj.GetComponent<Renderer>().enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        this.toDefault = true;
        // The walls jump at once to 0.5285 outside the default range (0.083 less on 3/2), while
        // the camera clamp catches up gradually in Update; with 16/9 the walls return to -0.2785
        // and 7.8385.
        if (string.Equals(this.screenRatio, "3/2")) {
            this.defaultPosMinX = 0.25f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f + 0.083f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f - 0.083f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "4/3")) {
            this.defaultPosMinX = 0.25f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "16/9")) {
            this.defaultPosMinX = 0.25f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "19.5/9")) {
            this.defaultPosMinX = 0.407f;
            this.defaultPosMaxX = 7.153f;
            this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.157f - 0.5285f), this.boundryLeft.position.y, this.boundryLeft.position.z);
            this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.157f + 0.5285f), this.boundryRight.position.y, this.boundryRight.position.z);
        }
        // Zeroing both counters is what lets the next wave's spawn caps and end check start fresh.
        gl.totleCount = 0;
        gl.killCount = 0;
    }

    /// <summary>
    /// Same as Default except that the first three ratios use a left default of 0.19, so after
    /// wave0 the left wall sits at 0.19 - 0.5285 = -0.3385 on 4/3.
    /// </summary>
    public virtual IEnumerator Default02() {
        yield return new WaitForSeconds(0.5f);
        this.spEnemy = false;
        fingerObj.GetComponent<Renderer>().enabled = true;
        arrowObj.GetComponent<Renderer>().enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        this.toDefault = true;
        if (string.Equals(this.screenRatio, "3/2")) {
            this.defaultPosMinX = 0.19f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f + 0.083f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f - 0.083f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "4/3")) {
            this.defaultPosMinX = 0.19f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "16/9")) {
            this.defaultPosMinX = 0.19f;
            this.defaultPosMaxX = 7.31f;
            this.boundryLeft.position = (this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.5285f),
                this.boundryLeft.position.y,
                this.boundryLeft.position.z));
            this.boundryRight.position = (this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.5285f),
                this.boundryRight.position.y,
                this.boundryRight.position.z));
        }
        else if (string.Equals(this.screenRatio, "19.5/9")) {
            this.defaultPosMinX = 0.407f;
            this.defaultPosMaxX = 7.153f;
            this.boundryLeft.position = new Vector3(
                (float) (defaultPosMinX - 0.157f - 0.5285f), this.boundryLeft.position.y, this.boundryLeft.position.z);
            this.boundryRight.position = new Vector3(
                (float) (defaultPosMaxX + 0.157f + 0.5285f), this.boundryRight.position.y, this.boundryRight.position.z);
        }
        gl.totleCount = 0;
        gl.killCount = 0;
    }

    /// <summary>
    /// Sends the player to x 0.07369385 on its own spawn z; the second message passes false as the
    /// direction flag for the auto-move.
    /// </summary>
    public virtual void PlayerAutoMove01() {
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f),
            SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Exit sequence, about 6.7 s long before LoadLevel adds its own 0.4 s: the background loop
    /// stops, input and UI are removed, the camera cuts to cameraPoint01, the monitor plays, the
    /// player is sent far right to x 99, HP is saved and the door opens.
    /// </summary>
    public virtual IEnumerator NextStage() {
        bgLoop = false;
        // Sent without DontRequireReceiver, so Unity logs an error if the move pad has no
        // CtrlFalse handler.
        movePad.SendMessage("CtrlFalse");
        this.UIOut();
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.4f);
        ChangeCameraTarget01();
        yield return new WaitForSeconds(0.8f);
        monitorAnim.Play("Look");
        AudioController.Play("Monitor");
        yield return new WaitForSeconds(2.0f);
        playerTrans.gameObject.SendMessage("DragonJump", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z),
            SendMessageOptions.DontRequireReceiver);
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);
        doorAnim.Play("DoorOpen");
        AudioController.Play("Door1");
        yield return new WaitForSeconds(1.5f);
        AudioController.Play("Door2");
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// The three ChangeCameraTarget methods free the camera from its clamp and offset, set
    /// smoothing to 4 and aim it at one fixed point.
    /// </summary>
    public virtual void ChangeCameraTarget01() {
        this.cameraCtrl.clamp = false;
        this.cameraCtrl.enableOffset = false;
        this.cameraCtrl.smooth = 4;
        this.cameraCtrl.targetTrans = cameraPoint01;
    }

    public virtual void ChangeCameraTarget02() {
        this.cameraCtrl.clamp = false;
        this.cameraCtrl.enableOffset = false;
        this.cameraCtrl.smooth = 4;
        this.cameraCtrl.targetTrans = cameraPoint02;
    }

    public virtual void ChangeCameraTarget03() {
        this.cameraCtrl.clamp = false;
        this.cameraCtrl.enableOffset = false;
        this.cameraCtrl.smooth = 4;
        this.cameraCtrl.targetTrans = cameraPoint03;
    }

    /// <summary>
    /// The camera follows the player again with the clamp and offset restored; smoothing stays at 4
    /// for the first second and then becomes 5.
    /// </summary>
    public virtual IEnumerator RecoverCameraTarget() {
        this.cameraCtrl.targetTrans = playerTrans;
        this.cameraCtrl.clamp = true;
        this.cameraCtrl.enableOffset = true;
        yield return new WaitForSeconds(1.0f);
        this.cameraCtrl.smooth = 5;
    }

    /// <summary>
    /// Public entry point that plays the UI's "UIIn" clip.
    /// </summary>
    public virtual void UIIn() {
        UIAnim.Play("UIIn");
    }

    /// <summary>
    /// Public entry point that plays the UI's "UIOut" clip.
    /// </summary>
    public virtual void UIOut() {
        UIAnim.Play("UIOut");
    }

    /// <summary>
    /// Passes "CtrlTrue" on to the move pad, doing nothing if the pad has no handler.
    /// </summary>
    public virtual void CtrlTrue() {
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Passes "CtrlFalse" on to the move pad, doing nothing if the pad has no handler.
    /// </summary>
    public virtual void CtrlFalse() {
        movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void PassiveEnemy() {
        passiveEnemy = true;
    }

    public virtual void Main() {
    }
}
