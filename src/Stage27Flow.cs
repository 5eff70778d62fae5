/*
 * Runs one side-scrolling ski stage from intro to scene change. Awake loads and spawns the player
 * objects for the saved outfit. Start plays a timed intro that ends by setting the `bar` and
 * `spawnEnemy` flags (`coin` is set a little earlier). Update polls those flags every frame to
 * spawn obstacles, coins and enemies from object pools, while LateUpdate scrolls the backgrounds
 * and bars left at `bgMoveSpeed`. When `barNum` reaches `maxBarNum`, the flow switches to a
 * snowball phase; a separate break-bar phase is switched on through BreakBarMode. When that phase
 * hits `maxBreakBarNum`, NextLevel plays a cutscene, saves progress and loads the "Loading" scene.
 */
using UnityEngine;

[System.Serializable]
public class Stage27Flow : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Copied from GameLogic in Start; the layout branch in Start reads `gl.screenRatio` directly.
    /// </summary>
    private string screenRatio;
    public string nextLevelName;
    private UnityEngine.Animation UIAnim;
    public UnityEngine.GameObject fadeObj;
    private UnityEngine.GameObject playerPrefabObj;
    private UnityEngine.Transform playerPrefab;
    private UnityEngine.Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;
    private CameraCtrl cameraCtrl;
    private GameLogic gl;
    private MovePad movePad;
    public UnityEngine.Transform cameraPoint01;
    public UnityEngine.Animation cameraPointAnim;
    public UnityEngine.Transform bg01Trans;
    public UnityEngine.Transform bg02Trans;
    /// <summary>
    /// Speed shared by the background, bar and snowball scrolling in LateUpdate; coins and enemies
    /// get it at spawn time through their MoveSpeed message. BgSpeedUp tweens it, so it can change
    /// mid-stage.
    /// </summary>
    public float bgMoveSpeed;
    public UnityEngine.Animation cameraShakeAnim;
    public UnityEngine.GameObject itemButton01;
    public UnityEngine.GameObject itemButton02;
    public UnityEngine.GameObject itemButton03;
    public UnityEngine.GameObject itemButton04;
    public UnityEngine.GameObject itemButton05;
    private UnityEngine.GameObject playerSkeePrefabObj;
    private UnityEngine.Transform playerSkeePrefab;
    private UnityEngine.Transform playerSkeeTrans;
    private UnityEngine.GameObject playerSkeeObj;
    public UnityEngine.Transform bar01;
    public UnityEngine.Transform bar02;
    public UnityEngine.Transform bar03;
    public UnityEngine.Transform bar04;
    public UnityEngine.Renderer bar01Render01;
    public UnityEngine.Renderer bar01Render02;
    public UnityEngine.Renderer bar01Render03;
    public UnityEngine.Renderer bar01Render04;
    public UnityEngine.Renderer bar01Render05;
    public UnityEngine.Renderer bar01Render06;
    public UnityEngine.Transform piecePos1_1;
    public UnityEngine.Transform piecePos1_2;
    public UnityEngine.Transform piecePos1_3;
    public UnityEngine.Transform piecePos1_4;
    public UnityEngine.Transform piecePos1_5;
    public UnityEngine.Transform piecePos2_1;
    public UnityEngine.Transform piecePos2_2;
    public UnityEngine.Transform piecePos2_3;
    public UnityEngine.Transform piecePos2_4;
    public UnityEngine.Transform piecePos2_5;
    public UnityEngine.Transform piecePos3_1;
    public UnityEngine.Transform piecePos3_2;
    public UnityEngine.Transform piecePos3_3;
    public UnityEngine.Transform piecePos3_4;
    public UnityEngine.Transform piecePos3_5;
    public UnityEngine.Transform marvelPos01;
    public UnityEngine.Transform marvelPos02;
    public UnityEngine.Transform marvelPos03;
    /// <summary>
    /// Number of regular bar spawns that ends the bar phase. SpawnBar and SpawnEnemy both compare
    /// `barNum` against it.
    /// </summary>
    public int maxBarNum;
    /// <summary>
    /// Number of break-bar spawns that ends the stage and starts NextLevel.
    /// </summary>
    public int maxBreakBarNum;
    /// <summary>
    /// Scrolled by LateUpdate only while its x is between -1 and 2.3. Parking it outside that band
    /// keeps it still until SnowBallBar moves it to 2.2.
    /// </summary>
    public UnityEngine.Transform snowBallBar;
    public AtkButton_tk2d atkButton;
    public JumpButton_tk2d jumpButton;
    public UnityEngine.Transform mainCameraTrans;
    public SmoothMoves.BoneAnimation cutWolfAnim;
    public UnityEngine.Animation cutWolfAnimRoot;
    public SmoothMoves.BoneAnimation cutSnowBallAnim;
    public UnityEngine.Animation cutSnowBallAnimRoot;
    public AudioController thisAudio;
    /// <summary>
    /// Cleared by SkeeTrophyFalse. NextLevel awards the trophy only if this is still true when the
    /// stage ends.
    /// </summary>
    private bool canSkeeTrophy;
    /// <summary>
    /// Saved trophy state; 1 means already earned, so NextLevel will not save it or show the hint
    /// again.
    /// </summary>
    private int skeeTrophy;
    private UnityEngine.Transform marvelPrefab;
    private UnityEngine.Transform marvelInstance;
    private UnityEngine.Transform barPiecePrefab;
    /// <summary>
    /// Seconds accumulated by SpawnBar since the last bar. It is compared against
    /// `barTimeInterval`, which is re-rolled after each spawn.
    /// </summary>
    private float barTime;
    private float barTimeInterval;
    /// <summary>
    /// Counts completed bar placements. Each Bar0N coroutine increments it only after its 1.6 s
    /// warning delay, so it lags the spawn decision.
    /// </summary>
    private int barNum;
    /// <summary>
    /// Polled by Update; while true a SpawnBar coroutine is started every frame.
    /// </summary>
    private bool bar;
    /// <summary>
    /// Set by BreakBarMode and cleared by SpawnBreakBar once `maxBreakBarNum` is reached.
    /// </summary>
    private bool breakBar;
    private float breakBarTime;
    private float breakBarTimeInterval;
    private int breakBarNum;
    private UnityEngine.Transform coinPrefab;
    private UnityEngine.Transform bijouPrefab;
    /// <summary>
    /// Delay between consecutive coins inside one wave; it sets the spacing of a coin pattern along
    /// the track.
    /// </summary>
    public float coinPosInterval;
    private bool coin;
    private float coinTime;
    private float coinTimeInterval;
    /// <summary>
    /// Together with `maxCoinInterval`, bounds the random pause between coin waves. It uses the
    /// float Range overload, so any value in between can come up.
    /// </summary>
    public float minCoinInterval;
    public float maxCoinInterval;
    private UnityEngine.Transform enemyPrefab;
    private UnityEngine.Transform enemyInstance;
    private float enemyTime;
    private float enemyTimeInterval;
    private bool spawnEnemy;
    private UnityEngine.Transform flashPrefab;
    private UnityEngine.Transform flashPrefabNew;
    private UnityEngine.Transform flashInstance;
    private UnityEngine.Transform flashInstanceNew;
    private UnityEngine.Transform queryPrefab;
    private UnityEngine.Transform queryInstance;
    public UnityEngine.Transform cutBgTrans;
    public UnityEngine.Transform wolfTrans;
    private AudioObject snowBallSfx;
    /// <summary>
    /// Highest stage reached, loaded in Start. LoadLevel raises it to 28 if it is lower.
    /// </summary>
    private int stageProgress;

    /// <summary>
    /// Field defaults. The first bar and break-bar are due after 1 s of accumulated time, and the
    /// first enemy wave after 5 s once enemy spawning is on.
    /// </summary>
    public Stage27Flow()
    {
        canSkeeTrophy = true;
        barTimeInterval = 1;
        breakBarTimeInterval = 1;
        enemyTimeInterval = 5;
    }

    /// <summary>
    /// Resolves scene singletons by tag and spawns the players before any Start runs. Start relies
    /// on `gl`, `playerSkeeObj` and the Player-tagged object existing.
    /// </summary>
    public virtual void Awake()
    {
        thisAudio = (AudioController)UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic)GetComponent(typeof(GameLogic));
        // Outfit 0 uses the base prefab. Any other value appends the number to the path: outfit 3
        // loads "Players/Outfit/Player_O3". The skee prefab below follows the same rule.
        if (gl.outfit == 0)
        {
            playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Player");
        }
        else
        {
            playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Outfit/Player_O" + gl.outfit);
        }

        playerPrefab = (UnityEngine.Transform)playerPrefabObj.GetComponent(typeof(UnityEngine.Transform));
        if (gl.outfit == 0)
        {
            playerSkeePrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/PlayerSkee/PlayerSkee");
        }
        else
        {
            playerSkeePrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/PlayerSkee/Outfit/PlayerSkee_O" + gl.outfit);
        }

        playerSkeePrefab = (UnityEngine.Transform)playerSkeePrefabObj.GetComponent(typeof(UnityEngine.Transform));
        // The skee player is placed at a fixed start point. Its GameObject is kept in
        // `playerSkeeObj` for all later SendMessage calls.
        playerSkeeTrans =
            (UnityEngine.Transform)
            ((UnityEngine.Transform)
                UnityEngine.Object.Instantiate(playerSkeePrefab, new UnityEngine.Vector3(0.181f, 0.728f, -0.2688946f),
                    UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent(typeof(UnityEngine.Transform));
        playerSkeeObj = playerSkeeTrans.gameObject;
        cameraCtrl = (CameraCtrl)UnityEngine.GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        movePad = (MovePad)UnityEngine.GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
        UIAnim =
            (UnityEngine.Animation)
            UnityEngine.GameObject.FindWithTag("UICamera").GetComponent(typeof(UnityEngine.Animation));
        // The regular player prefab is spawned far to the left at x = -100 without keeping a
        // reference. Start finds a Player-tagged object by tag and works with that.
        UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(-100, 0.1981766f, -0.2959051f),
            UnityEngine.Quaternion.identity);
    }

    /// <summary>
    /// Runs as a coroutine, so the intro is a timeline. Loading and setup come first; then, after
    /// 0.2 s, the camera retargets and the skee jumps in. After 1 s more the UI slides in and the
    /// camera is enabled. After 0.8 s controls unlock and coins start; after 1 s three enemies
    /// appear; after 4 s bars and enemy waves begin.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        stageProgress = ES2.Load<int>("Stage");
        // Without a saved key the trophy counts as not earned (0), so NextLevel can award it.
        if (ES2.Exists("SkeeTrophy"))
        {
            skeeTrophy = ES2.Load<int>("SkeeTrophy");
        }
        else
        {
            skeeTrophy = 0;
        }

        // Prefabs are cached from named pools once. Every spawn and despawn later in this class
        // goes through the same pools by name.
        flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        queryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
        marvelPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SkeeMarvel"];
        coinPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SkeeCoin"];
        bijouPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SkeeBijou"];
        enemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["SkeeEnemy"];
        barPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SkeeBarPiece"];
        // RideDeadShake is set up as a fast additive clip on layer 3, so it can play on top of the
        // looping RideShake instead of replacing it.
        cameraShakeAnim["RideDeadShake"].layer = 3;
        cameraShakeAnim["RideDeadShake"].speed = 4;
        cameraShakeAnim["RideDeadShake"].blendMode = UnityEngine.AnimationBlendMode.Additive;
        cameraShakeAnim["RideShake"].speed = 1.4f;
        cameraShakeAnim.Play("RideShake");
        screenRatio = gl.screenRatio;
        playerTrans =
            (UnityEngine.Transform)
            UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform));
        playerCtrl = playerTrans.gameObject.GetComponent<PlayerCtrl_Touch>();
        // Only the exact string "19.5/9" rescales and moves the cutscene background and wolf;
        // other ratios keep their scene values.
        if (gl.screenRatio == "19.5/9")
        {
            cutBgTrans.localScale = new UnityEngine.Vector3(0.1220429f, 0.1220429f, 0.1220429f);
            cutBgTrans.position = new UnityEngine.Vector3(11, 0.282f, -0.142f);
            wolfTrans.localScale = new UnityEngine.Vector3(0.895f, 0.895f, 0.895f);
        }

        // Music and ambience start only if enabled and not already playing. This avoids restarting
        // a track carried over from an earlier scene.
        if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Run"))
        {
            AudioController.PlayMusic("Run", 1, 0, 0);
        }

        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
        {
            AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
        }

        // The messages use DontRequireReceiver, so missing handlers are ignored rather than
        // reported.
        playerTrans.gameObject.SendMessage("IsCut", SendMessageOptions.DontRequireReceiver);
        UIAnim.Play("UIOut");
        playerSkeeObj.SendMessage("HpMax", SendMessageOptions.DontRequireReceiver);
        yield return new UnityEngine.WaitForSeconds(0.2f);
        ChangeCameraTarget01();
        atkButton.PlayerSkee();
        jumpButton.PlayerSkee();
        playerSkeeObj.SendMessage("LevelStartJump", SendMessageOptions.DontRequireReceiver);
        yield return new UnityEngine.WaitForSeconds(1);
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        UIAnim.Play("UIIn");
        cameraCtrl.enable = true;
        yield return new UnityEngine.WaitForSeconds(0.8f);
        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        // All five item buttons are made untappable for this stage.
        itemButton01.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton02.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton03.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton04.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton05.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        // The first coin wave comes after a random `minCoinInterval`–`maxCoinInterval` wait,
        // because `coinTime` starts at 0.
        coinTimeInterval = UnityEngine.Random.Range(minCoinInterval, maxCoinInterval);
        coin = true;
        yield return new UnityEngine.WaitForSeconds(1);
        // Three opening enemies, each followed by a random 0.2–0.7 s gap.
        for (int i = 0; i < 3; i++)
        {
            SpawnEnemyRandom();
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.7f));
        }

        yield return new UnityEngine.WaitForSeconds(4);
        // Both flags are set together, so regular bars and timed enemy waves start on the same
        // frame.
        bar = true;
        spawnEnemy = true;
    }

    /// <summary>
    /// Keeps two background tiles leapfrogging. Per-frame spawning is then driven by the phase
    /// flags.
    /// </summary>
    public virtual void Update()
    {
        // Once the camera point passes 0.465 beyond a tile's x, the other tile jumps 3.808 ahead
        // of it. With bg01 at 0 and the camera point at 0.5, bg02 moves to x = 3.808. The second
        // check does the mirror case.
        if (cameraPoint01.position.x > bg01Trans.position.x + 0.465f)
        {
            float newX = bg01Trans.position.x + 3.808f;
            UnityEngine.Vector3 bgPos = bg02Trans.position;
            bgPos.x = newX;
            bg02Trans.position = bgPos;
        }

        if (cameraPoint01.position.x > bg02Trans.position.x + 0.465f)
        {
            float newX = bg02Trans.position.x + 3.808f;
            UnityEngine.Vector3 bgPos = bg01Trans.position;
            bgPos.x = newX;
            bg01Trans.position = bgPos;
        }

        // SpawnBar is a coroutine started each frame. It runs synchronously until its first yield,
        // so time still accumulates once per frame. Only the final-bar branch yields, after
        // clearing `bar`, so no further copies start.
        if (bar)
        {
            StartCoroutine(SpawnBar());
        }

        if (breakBar)
        {
            StartCoroutine(SpawnBreakBar());
        }

        if (coin)
        {
            SpawnCoinWave();
        }

        if (spawnEnemy)
        {
            SpawnEnemy();
        }
    }

    /// <summary>
    /// Scrolling happens after Update so spawns and repositioning from this frame are already
    /// applied. All parts move left by `bgMoveSpeed` units per second.
    /// </summary>
    public virtual void LateUpdate()
    {
        bg01Trans.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        bg02Trans.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        // A bar stops once it is past x = -1 and waits there until a Bar0N or BreakBar0N method
        // puts it back at x = 2.2.
        if (!(bar01.position.x < -1))
        {
            bar01.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        }

        if (!(bar02.position.x < -1))
        {
            bar02.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        }

        if (!(bar03.position.x < -1))
        {
            bar03.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        }

        if (!(bar04.position.x < -1))
        {
            bar04.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
        }

        // Both bounds must hold. Above 2.3 the snowball bar stays parked; at 2.2 it scrolls; below
        // -1 it stops.
        if (!(snowBallBar.position.x < -1))
        {
            if (!(snowBallBar.position.x > 2.3f))
            {
                snowBallBar.Translate(new UnityEngine.Vector3(-1, 0, 0) * UnityEngine.Time.deltaTime * bgMoveSpeed);
            }
        }
    }

    /// <summary>
    /// Shows markers at all three `marvelPos` points, waits 1.6 s, then resets bar01 to x = 2.2 for
    /// LateUpdate to scroll in. `marvelInstance` ends up holding only the last marker spawned.
    /// </summary>
    public virtual System.Collections.IEnumerator Bar01()
    {
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos01.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos02.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos03.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        yield return new UnityEngine.WaitForSeconds(1.6f);
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar01.position;
        barPos.x = startX;
        bar01.position = barPos;
        // Turns back on any of the six renderers that Bar01Break hid, so a reused bar01 is whole
        // again.
        if (!bar01Render01.enabled)
        {
            bar01Render01.enabled = true;
        }

        if (!bar01Render02.enabled)
        {
            bar01Render02.enabled = true;
        }

        if (!bar01Render03.enabled)
        {
            bar01Render03.enabled = true;
        }

        if (!bar01Render04.enabled)
        {
            bar01Render04.enabled = true;
        }

        if (!bar01Render05.enabled)
        {
            bar01Render05.enabled = true;
        }

        if (!bar01Render06.enabled)
        {
            bar01Render06.enabled = true;
        }

        // Counted only after placement. A SpawnBar check during the 1.6 s delay still sees the old
        // count.
        barNum++;
    }

    /// <summary>
    /// Same timing as Bar01 with all three markers, but bar02 has no renderers to restore.
    /// </summary>
    public virtual System.Collections.IEnumerator Bar02()
    {
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos01.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos02.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos03.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        yield return new UnityEngine.WaitForSeconds(1.6f);
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar02.position;
        barPos.x = startX;
        bar02.position = barPos;
        barNum++;
    }

    /// <summary>
    /// Warns only at `marvelPos01` before placing bar03.
    /// </summary>
    public virtual System.Collections.IEnumerator Bar03()
    {
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos01.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        yield return new UnityEngine.WaitForSeconds(1.6f);
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar03.position;
        barPos.x = startX;
        bar03.position = barPos;
        barNum++;
    }

    /// <summary>
    /// Warns only at `marvelPos03` before placing bar04.
    /// </summary>
    public virtual System.Collections.IEnumerator Bar04()
    {
        marvelInstance =
            PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab, marvelPos03.position,
                UnityEngine.Quaternion.Euler(35, 0, 0));
        yield return new UnityEngine.WaitForSeconds(1.6f);
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar04.position;
        barPos.x = startX;
        bar04.position = barPos;
        barNum++;
    }

    /// <summary>
    /// Hides bar01 and throws out fifteen pieces, one at each `piecePos` point. Each piece gets a
    /// sprite and a rotation through messages.
    /// </summary>
    public virtual void Bar01Break()
    {
        // Testing the first renderer guards the whole break. A second call before bar01 is
        // restored spawns no more pieces.
        if (bar01Render01.enabled)
        {
            bar01Render01.enabled = false;
            bar01Render02.enabled = false;
            bar01Render03.enabled = false;
            bar01Render04.enabled = false;
            bar01Render05.enabled = false;
            bar01Render06.enabled = false;
            UnityEngine.Transform piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos1_1.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -332.5f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos1_2.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", 17.5f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos1_3.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite06", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -203.6f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos1_4.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -355.6f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos1_5.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -134.4f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos2_1.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -1.7f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos2_2.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite06", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -159.1f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos2_3.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite06", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", 277.53f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos2_4.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -202.9f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos2_5.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite07", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -19.29f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos3_1.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", 27.2f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos3_2.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -356.4f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos3_3.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite07", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -82.47f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos3_4.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", 348.1f, SendMessageOptions.DontRequireReceiver);
            piece =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(barPiecePrefab, piecePos3_5.position,
                    UnityEngine.Quaternion.Euler(0, 0, 0));
            piece.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
            piece.gameObject.SendMessage("Rotate", -19.29f, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Break-bar version of bar01 placement. It is immediate, with no markers or delay, and counts
    /// toward `breakBarNum` instead of `barNum`.
    /// </summary>
    public virtual void BreakBar01()
    {
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar01.position;
        barPos.x = startX;
        bar01.position = barPos;
        if (!bar01Render01.enabled)
        {
            bar01Render01.enabled = true;
        }

        if (!bar01Render02.enabled)
        {
            bar01Render02.enabled = true;
        }

        if (!bar01Render03.enabled)
        {
            bar01Render03.enabled = true;
        }

        if (!bar01Render04.enabled)
        {
            bar01Render04.enabled = true;
        }

        if (!bar01Render05.enabled)
        {
            bar01Render05.enabled = true;
        }

        if (!bar01Render06.enabled)
        {
            bar01Render06.enabled = true;
        }

        breakBarNum++;
    }

    /// <summary>
    /// Immediate bar02 placement counted as a break bar.
    /// </summary>
    public virtual void BreakBar02()
    {
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = bar02.position;
        barPos.x = startX;
        bar02.position = barPos;
        breakBarNum++;
    }

    /// <summary>
    /// Timer-driven bar spawner, advanced by the once-per-frame start from Update.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnBar()
    {
        barTime += UnityEngine.Time.deltaTime;
        if (!(barTime < barTimeInterval))
        {
            barTime = 0;
            // Integer Range excludes the upper bound: from bar 15 on the next gap is 2 s, before
            // that 3 s. Timing starts only when `barTime` reaches the interval.
            if (barNum >= 15)
            {
                barTimeInterval = UnityEngine.Random.Range(2, 3);
            }
            else
            {
                barTimeInterval = UnityEngine.Random.Range(3, 4);
            }

            if (barNum < maxBarNum)
            {
                // Range(1, 5) on integers gives 1–4, one value per bar coroutine, each equally
                // likely.
                int barType = UnityEngine.Random.Range(1, 5);
                if (barType == 1)
                {
                    StartCoroutine(Bar01());
                }
                else if (barType == 2)
                {
                    StartCoroutine(Bar02());
                }
                else if (barType == 3)
                {
                    StartCoroutine(Bar03());
                }
                else
                {
                    if (barType == 4)
                    {
                        StartCoroutine(Bar04());
                    }
                }
            }

            // Checked after the spawn because `barNum` may already be at the limit from earlier
            // placements. The flag is cleared before yielding so later frames stop starting this
            // coroutine. After 1.5 s the skee player gets SnowBallMode and the snowball bar is
            // placed.
            if (barNum >= maxBarNum)
            {
                bar = false;
                yield return new UnityEngine.WaitForSeconds(1.5f);
                playerSkeeObj.SendMessage("SnowBallMode", SendMessageOptions.DontRequireReceiver);
                StartCoroutine(SnowBallBar());
            }
        }
    }

    /// <summary>
    /// Starts the break-bar phase by setting the flag polled in Update; it has no effect on the
    /// regular bar flag.
    /// </summary>
    public virtual void BreakBarMode()
    {
        breakBar = true;
    }

    /// <summary>
    /// Mirrors SpawnBar for break bars. Range(1, 3) picks bar01 or bar02 with equal odds, using the
    /// same 3 s / 2 s gap rule around 15 spawns.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnBreakBar()
    {
        breakBarTime += UnityEngine.Time.deltaTime;
        if (!(breakBarTime < breakBarTimeInterval))
        {
            breakBarTime = 0;
            if (breakBarNum >= 15)
            {
                breakBarTimeInterval = UnityEngine.Random.Range(2, 3);
            }
            else
            {
                breakBarTimeInterval = UnityEngine.Random.Range(3, 4);
            }

            if (breakBarNum < maxBreakBarNum)
            {
                int barType = UnityEngine.Random.Range(1, 3);
                if (barType == 1)
                {
                    BreakBar01();
                }
                else
                {
                    BreakBar02();
                }
            }

            // Ending the break-bar phase also stops enemy waves. NextLevel starts 3 s later.
            if (breakBarNum >= maxBreakBarNum)
            {
                breakBar = false;
                spawnEnemy = false;
                yield return new UnityEngine.WaitForSeconds(3);
                StartCoroutine(NextLevel());
            }
        }
    }

    /// <summary>
    /// After 1 s the snowball bar moves to x = 2.2, inside the band where LateUpdate scrolls it.
    /// </summary>
    public virtual System.Collections.IEnumerator SnowBallBar()
    {
        yield return new UnityEngine.WaitForSeconds(1);
        float startX = 2.2f;
        UnityEngine.Vector3 barPos = snowBallBar.position;
        barPos.x = startX;
        snowBallBar.position = barPos;
    }

    /// <summary>
    /// Stops any running tween on this object, then drives `bgMoveSpeed` linearly from 0.9 to 1.4
    /// over 3 s through UpdateBgSpeed. It starts at 0.9 whatever the current speed is.
    /// </summary>
    public virtual void BgSpeedUp()
    {
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject,
            new Boo.Lang.Hash
            {
                {"from", 0.9f},
                {"to", 1.4f},
                {"time", 3},
                {"onupdate", "UpdateBgSpeed"},
                {"easetype", iTween.EaseType.linear}
            });
    }

    /// <summary>
    /// Per-frame callback from the iTween value tween.
    /// </summary>
    public virtual void UpdateBgSpeed(float spd)
    {
        bgMoveSpeed = spd;
    }

    /// <summary>
    /// A 20% chance (value ≥ 0.8) spawns a bijou, otherwise a coin, at x = 2 with z picked within
    /// the lane span of -0.12 to -0.448.
    /// </summary>
    public virtual void SpawnCoinRandom()
    {
        float rand = UnityEngine.Random.value;
        UnityEngine.Transform coinTrans;
        if (!(rand < 0.8f))
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bijouPrefab,
                    new UnityEngine.Vector3(2, 0.198f, UnityEngine.Random.Range(-0.12f, -0.448f)),
                    UnityEngine.Quaternion.Euler(0, 0, 0));
        }
        else
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab,
                    new UnityEngine.Vector3(2, 0.198f, UnityEngine.Random.Range(-0.12f, -0.448f)),
                    UnityEngine.Quaternion.Euler(0, 0, 0));
        }

        // Sent without DontRequireReceiver, so the spawned object is expected to handle MoveSpeed.
        // It gets the speed current at spawn and does not follow later tween changes.
        coinTrans.gameObject.SendMessage("MoveSpeed", bgMoveSpeed);
    }

    /// <summary>
    /// Fixed-lane spawns: 01, 02 and 03 use z = -0.12, -0.283 and -0.448. Each uses the same 20%
    /// bijou chance as SpawnCoinRandom.
    /// </summary>
    public virtual void SpawnCoin01()
    {
        float rand = UnityEngine.Random.value;
        UnityEngine.Transform coinTrans;
        if (!(rand < 0.8f))
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bijouPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.12f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }
        else
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.12f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }

        coinTrans.gameObject.SendMessage("MoveSpeed", bgMoveSpeed);
    }

    public virtual void SpawnCoin02()
    {
        float rand = UnityEngine.Random.value;
        UnityEngine.Transform coinTrans;
        if (!(rand < 0.8f))
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bijouPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.283f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }
        else
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.283f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }

        coinTrans.gameObject.SendMessage("MoveSpeed", bgMoveSpeed);
    }

    public virtual void SpawnCoin03()
    {
        float rand = UnityEngine.Random.value;
        UnityEngine.Transform coinTrans;
        if (!(rand < 0.8f))
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bijouPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.448f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }
        else
        {
            coinTrans =
                PathologicalGames.PoolManager.Pools["GamePool"].Spawn(coinPrefab,
                    new UnityEngine.Vector3(2, 0.198f, -0.448f), UnityEngine.Quaternion.Euler(0, 0, 0));
        }

        coinTrans.gameObject.SendMessage("MoveSpeed", bgMoveSpeed);
    }

    /// <summary>
    /// Fills all three lanes almost at once, 0.03 s apart, forming a line across the track.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnCoinRow()
    {
        SpawnCoin01();
        yield return new UnityEngine.WaitForSeconds(0.03f);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(0.03f);
        SpawnCoin03();
    }

    /// <summary>
    /// Zigzag of seven coins across lanes 1-2-3-2-1-2-3, each `coinPosInterval` apart.
    /// </summary>
    public virtual System.Collections.IEnumerator CoinWave01()
    {
        SpawnCoin01();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin03();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin01();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin03();
    }

    /// <summary>
    /// The reverse zigzag, lanes 3-2-1-2-3-2-1.
    /// </summary>
    public virtual System.Collections.IEnumerator CoinWave02()
    {
        SpawnCoin03();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin01();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin03();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin02();
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        SpawnCoin01();
    }

    /// <summary>
    /// Three full-width rows, `coinPosInterval` apart. Each row runs as its own coroutine so the
    /// waits do not add up.
    /// </summary>
    public virtual System.Collections.IEnumerator CoinWave03()
    {
        StartCoroutine(SpawnCoinRow());
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        StartCoroutine(SpawnCoinRow());
        yield return new UnityEngine.WaitForSeconds(coinPosInterval);
        StartCoroutine(SpawnCoinRow());
    }

    /// <summary>
    /// Random-lane run whose length depends on one roll. A value of 0.25 or below gives five coins.
    /// Above 0.75 the inner test passes and gives four. Between 0.25 and 0.75 gives three.
    /// </summary>
    public virtual System.Collections.IEnumerator CoinWave04()
    {
        float rand = UnityEngine.Random.value;
        if (rand > 0.25f)
        {
            if (rand <= 0.25f || rand > 0.75f)
            {
                for (int i = 0; i < 4; i++)
                {
                    SpawnCoinRandom();
                    yield return new UnityEngine.WaitForSeconds(coinPosInterval);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    SpawnCoinRandom();
                    yield return new UnityEngine.WaitForSeconds(coinPosInterval);
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                SpawnCoinRandom();
                yield return new UnityEngine.WaitForSeconds(coinPosInterval);
            }
        }
    }

    /// <summary>
    /// Starts one of four coin patterns each time `coinTime` reaches the current interval, then
    /// rolls a new interval.
    /// </summary>
    public virtual void SpawnCoinWave()
    {
        coinTime += UnityEngine.Time.deltaTime;
        if (!(coinTime < coinTimeInterval))
        {
            coinTime = 0;
            coinTimeInterval = UnityEngine.Random.Range(minCoinInterval, maxCoinInterval);
            float rand = UnityEngine.Random.value;
            // The roll is split into quarters: below 0.25 wave 1, 0.25–0.5 wave 2, 0.5–0.75 wave
            // 3, otherwise wave 4. For example, 0.6 starts CoinWave03.
            if (!(rand >= 0.25f))
            {
                StartCoroutine(CoinWave01());
            }
            else if (!(rand < 0.25f) && !(rand >= 0.5f))
            {
                StartCoroutine(CoinWave02());
            }
            else if (!(rand < 0.5f) && !(rand >= 0.75f))
            {
                StartCoroutine(CoinWave03());
            }
            else
            {
                StartCoroutine(CoinWave04());
            }
        }
    }

    /// <summary>
    /// Enemies enter at x = 2.2 in a random lane position. Their speed is 20–40% of the background
    /// speed at spawn; at 1.4 that is 0.28–0.56.
    /// </summary>
    public virtual void SpawnEnemyRandom()
    {
        enemyInstance =
            PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab,
                new UnityEngine.Vector3(2.2f, 0.198f, UnityEngine.Random.Range(-0.12f, -0.448f)),
                UnityEngine.Quaternion.Euler(0, 0, 0));
        enemyInstance.gameObject.SendMessage("MoveSpeed", bgMoveSpeed * UnityEngine.Random.Range(0.2f, 0.4f));
    }

    /// <summary>
    /// Timed enemy waves. The gap after each wave depends on the phase: 7–14 s while regular bars
    /// remain, then 3–5 s (integer Range, upper bound excluded).
    /// </summary>
    public virtual void SpawnEnemy()
    {
        enemyTime += UnityEngine.Time.deltaTime;
        if (!(enemyTime < enemyTimeInterval))
        {
            enemyTime = 0;
            if (barNum < maxBarNum)
            {
                enemyTimeInterval = UnityEngine.Random.Range(7, 15);
            }
            else
            {
                enemyTimeInterval = UnityEngine.Random.Range(3, 6);
            }

            // Below 0.33 one enemy, 0.33 up to 0.66 two, otherwise three.
            float rand = UnityEngine.Random.value;
            if (!(rand >= 0.33f))
            {
                StartCoroutine(EnemyWave01());
            }
            else if (!(rand < 0.33f) && !(rand >= 0.66f))
            {
                StartCoroutine(EnemyWave02());
            }
            else
            {
                StartCoroutine(EnemyWave03());
            }
        }
    }

    /// <summary>
    /// Each wave spawns its enemies with a random 0.2–1 s gap after each one; the waves differ only
    /// in count.
    /// </summary>
    public virtual System.Collections.IEnumerator EnemyWave01()
    {
        for (int i = 0; i < 1; i++)
        {
            SpawnEnemyRandom();
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.2f, 1));
        }
    }

    public virtual System.Collections.IEnumerator EnemyWave02()
    {
        for (int i = 0; i < 2; i++)
        {
            SpawnEnemyRandom();
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.2f, 1));
        }
    }

    public virtual System.Collections.IEnumerator EnemyWave03()
    {
        for (int i = 0; i < 3; i++)
        {
            SpawnEnemyRandom();
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.2f, 1));
        }
    }

    /// <summary>
    /// Once cleared, nothing in this class sets it back, so the trophy is lost for the rest of this
    /// run.
    /// </summary>
    public virtual void SkeeTrophyFalse()
    {
        canSkeeTrophy = false;
    }

    /// <summary>
    /// End-of-stage cutscene. It hides the UI, locks input and may award the trophy. After 2 s it
    /// stops riding effects and moves the camera to x = 11, where the wolf and snowball animations
    /// play. It finishes by starting LoadLevel.
    /// </summary>
    public virtual System.Collections.IEnumerator NextLevel()
    {
        UIOut();
        CtrlFalse();
        // Awards trophy 9 once. The save and the hint happen only if nothing cleared
        // `canSkeeTrophy` and it was not already earned.
        if (canSkeeTrophy && skeeTrophy != 1)
        {
            skeeTrophy = 1;
            ES2.Save<int>(1, "SkeeTrophy");
            gl.ShowTrophyHint(9);
        }

        yield return new UnityEngine.WaitForSeconds(2);
        playerSkeeObj.SendMessage("StopSfx", SendMessageOptions.DontRequireReceiver);
        cameraShakeAnim.Stop("RideShake");
        // The camera controller is disabled before the camera is moved, so the manual x = 11
        // placement is not overridden.
        cameraCtrl.enable = false;
        float rotZ = 0;
        UnityEngine.Quaternion cameraRot = mainCameraTrans.localRotation;
        cameraRot.z = rotZ;
        mainCameraTrans.localRotation = cameraRot;
        float cutX = 11;
        UnityEngine.Vector3 cameraPos =
            ((UnityEngine.Transform)
                cameraCtrl.gameObject.GetComponent(typeof(UnityEngine.Transform))).position;
        cameraPos.x = cutX;
        ((UnityEngine.Transform)
            cameraCtrl.gameObject.GetComponent(typeof(UnityEngine.Transform))).position = cameraPos;
        cutWolfAnim.Play("01");
        cutSnowBallAnim.Play("Roll");
        if (gl.sfxTrigger == 1)
        {
            AudioController.PlayAmbienceSound("Amb2", 1, 0, 0);
        }

        yield return new UnityEngine.WaitForSeconds(1.3f);
        cutWolfAnim.Play("02");
        AudioController.Play("Wolf");
        yield return new UnityEngine.WaitForSeconds(2);
        cameraShakeAnim.Play("SkeeCutShake");
        // The handle is kept so the rolling sound can be stopped 0.3 s after the impact below.
        snowBallSfx = AudioController.Play("SnowBallCut");
        yield return new UnityEngine.WaitForSeconds(1.5f);
        cutWolfAnim.Play("03");
        UnityEngine.Transform cutWolfTrans =
            (UnityEngine.Transform)
            cutWolfAnim.gameObject.GetComponent(typeof(UnityEngine.Transform));
        // A marker pops up above the wolf and is returned to the pool after 1 s; the field is
        // cleared because the pool now owns it.
        queryInstance =
            PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab,
                cutWolfTrans.position + new UnityEngine.Vector3(0.07f, 0.1f, 0.07f), UnityEngine.Quaternion.identity);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1);
        queryInstance = null;
        AudioController.Play("WolfMarvel");
        yield return new UnityEngine.WaitForSeconds(1.6f);
        cutSnowBallAnimRoot.Play("SnowBallFall");
        yield return new UnityEngine.WaitForSeconds(0.55f);
        flashInstance =
            PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab,
                cutWolfTrans.position + new UnityEngine.Vector3(0, 0.1f, 0), UnityEngine.Quaternion.Euler(0, 0, 0));
        flashInstanceNew =
            PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew,
                cutWolfTrans.position + new UnityEngine.Vector3(0, 0.1f, 0), UnityEngine.Quaternion.Euler(0, 0, 0));
        // The two flash effects despawn on different delays, 0.4166667 s and 0.16 s. The
        // references are cleared after despawn is scheduled.
        if (flashInstance != null)
        {
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
        }

        if (flashInstanceNew != null)
        {
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        }

        flashInstance = null;
        flashInstanceNew = null;
        cutWolfAnim.Play("04");
        cutWolfAnimRoot.Play("WolfFall");
        cameraShakeAnim.Stop("SkeeCutShake");
        cameraCtrl.Shake04();
        AudioController.Play("Hit");
        AudioController.Play("WolfHurt");
        yield return new UnityEngine.WaitForSeconds(0.3f);
        snowBallSfx.Stop();
        yield return new UnityEngine.WaitForSeconds(2.7f);
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Fades out and records where to go. The "Loading" scene is loaded after 0.4 s and is expected
    /// to read the saved "LoadLevel" name.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadLevel()
    {
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        // Progress only moves forward: a stored 20 becomes 28, but a stored 30 is left alone.
        if (stageProgress < 28)
        {
            ES2.Save<int>(28, "Stage");
        }

        ES2.Save<string>(nextLevelName, "LoadLevel");
        yield return new UnityEngine.WaitForSeconds(0.4f);
        UnityEngine.Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Reloads scene "27" after the fade without touching saved progress.
    /// </summary>
    public virtual System.Collections.IEnumerator RestartLevel()
    {
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new UnityEngine.WaitForSeconds(0.4f);
        UnityEngine.Application.LoadLevel("27");
    }

    /// <summary>
    /// The camera follows `cameraPoint01` closely, with clamping and offset off, so the view tracks
    /// that point during the ride.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 30;
        cameraCtrl.targetTrans = cameraPoint01;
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

    /// <summary>
    /// Stopping first makes Play restart the clip from its start even if it is still running.
    /// </summary>
    public virtual void Shake04()
    {
        cameraShakeAnim.Stop("shake04");
        cameraShakeAnim.Play("shake04");
    }

    public virtual void Main()
    {
    }
}
