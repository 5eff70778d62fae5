/*
 * Runs a stage in which layered background, foreground and chain animations scroll while rope
 * enemies are spawned, then the scroll stops and the player is walked off to the right into the
 * next scene. Awake creates the player and Start sets up pools, camera limits, audio and the intro
 * walk-in; WhenAutoMoveOver then hands over control and starts the scroll. Update spawns enemies
 * once a second until GameLogic's counters show every enemy spawned and killed, then calls BgStop.
 * LateUpdate eases bgMoveSpeed, moves every layer by it, and opens the right boundary once the
 * speed is back to zero. Update then starts NextStage when the player passes x 0.61, and NextStage
 * ends in LoadLevel.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Stage03Flow : MonoBehaviour
{
    private string screenRatio;
    public string nextLevelName;
    public bool cutStart;
    public bool wave0;
    /// <summary>
    /// Set by BgStop after its delay; LateUpdate acts on it only once bgMoveSpeed has eased back to
    /// zero, then clears it.
    /// </summary>
    private bool canNextStage;
    /// <summary>
    /// Armed by LateUpdate when the exit opens and cleared by Update on the same frame it starts
    /// NextStage, so NextStage runs once.
    /// </summary>
    private bool nextStage;
    /// <summary>
    /// One-shot guard so Wave0True is started only the first time totleCount reaches 1.
    /// </summary>
    private bool wave0_start = true;

    private Animation UIAnim;

    //camera의 각도를 수정해도 Touch좌표는 변하지 않았기때문에 별도의 화살표와
    //손가락을 만들어 실시간으로 수정
    public GameObject arrowObj;
    public GameObject fingerObj;

    public GameObject fadeObj;

    //Player
    private GameObject playerPrefabObj;
    private Transform playerPrefab;
    private Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;

    private Transform ropeEnemyPrefab01;
    private Transform ropeEnemyPrefab02;
    private Transform ropeEnemyInstance;

    private Transform marvelPrefab;
    private Transform marvelInstance;

    private CameraCtrl cameraCtrl;
    private GameLogic gl;

    private MovePad movePad;


    /// <summary>
    /// Seconds since the last spawn check; Update resets it to 0 at each one-second tick.
    /// </summary>
    public float time;

    //Boundry
    private Transform boundryLeft;
    private Transform boundryRight;
    private Transform boundryUp;
    private Transform boundryDown;
    private Transform boundry01;
    private Transform boundry02;
    //Wave
    private Transform wave0_Trigger;
    private Transform wave01_Trigger;
    private Transform wave02_Trigger;
    private Transform wave03_Trigger;
    public Transform waveLocation;
    public Transform waveSpawnL;
    public Transform waveSpawnR;
    //bgLoop
    public Transform bg01Trans;
    public Transform bg02Trans;
    public Transform bg03Trans;
    //Fg
    public Transform fg01Trans;
    public Transform fg02Trans;
    public Transform fg03Trans;
    public Transform group01Trans;
    public Transform group02Trans;
    public Transform group03Trans;
    public Transform group04Trans;
    public Transform doorLTrans;
    public Transform doorRTrans;


    //Chain
    public SmoothMoves.BoneAnimation chain01Anim;
    public SmoothMoves.BoneAnimation chain02Anim;
    public SmoothMoves.BoneAnimation chain03Anim;
    public SmoothMoves.BoneAnimation chain04Anim;
    //SpawnEnemy
    public int enemyMaxNum;
    private AudioController thisAudio;
    //다른 레벨과 다르게 게임시작이유를 위해서 따로 파일을 만들지 않음
    private bool levelStart = true;
    /// <summary>
    /// Current scroll speed, used by every layer and the chains. It is 0 when still and eases
    /// toward maxBgMoveSpeed while bgMove is set; with a negative maximum the layers move down.
    /// </summary>
    public float bgMoveSpeed;
    /// <summary>
    /// Local y below which a background piece is moved back above the piece that precedes it in the
    /// loop.
    /// </summary>
    public float bgLoopPos;
    public float fgLoopPos;
    public float maxBgMoveSpeed;
    /// <summary>
    /// Rate per second at which bgMoveSpeed eases toward its target, both when starting and when
    /// stopping.
    /// </summary>
    public float bgMoveBuffer;
    /// <summary>
    /// Delay in BgStop between the wave ending and the scroll beginning to slow.
    /// </summary>
    public float bgStopYiledTime;
    /// <summary>
    /// Scale from scroll speed to chain animation time, so the chains move in step with the layers.
    /// </summary>
    public float chainSpeed;
    private bool group;
    /// <summary>
    /// Seconds since a prop group was last placed at the top; compared with groupTimeInterval.
    /// </summary>
    private float groupTime;
    public float groupTimeInterval;
    private bool bgMove;
    private AudioObject gearLoopSFX;
    private bool loadLevel;
    /// <summary>
    /// Saved tutorial progress read in Start; LoadLevel only raises it to 4, never lowers it.
    /// </summary>
    private int stageProgress;

    public virtual void Awake()
    {
        // Fetched in Awake because Start and the coroutines read these references first.
        thisAudio = (AudioController)(GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)));
        gl = (GameLogic)(GetComponent(typeof(GameLogic)));
        //맵단위로 씬들의 조명 위치가 달라 Prefab이 미리 가지고있으면 불편하기 때문에
        //Player를 Resource로부터 불러옴.
        if (gl.outfit == 0)
        {
            playerPrefabObj = (GameObject)(Resources.Load("Players/Player"));
        }
        else
        {
            playerPrefabObj = (GameObject)(Resources.Load("Players/Outfit/Player_O" + gl.outfit));
        }
        playerPrefab = (Transform)(playerPrefabObj.GetComponent(typeof(Transform)));
        cameraCtrl = (CameraCtrl)(GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)));
        movePad = (MovePad)(GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)));
        UIAnim = (Animation)(GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)));
        boundryLeft = (Transform)(GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)));
        boundryRight = (Transform)(GameObject.Find("BoundryRight").GetComponent(typeof(Transform)));
        boundryUp = (Transform)(GameObject.Find("BoundryUp").GetComponent(typeof(Transform)));
        boundryDown = (Transform)(GameObject.Find("BoundryDown").GetComponent(typeof(Transform)));
        boundry01 = (Transform)(GameObject.Find("Boundry01").GetComponent(typeof(Transform)));
        boundry02 = (Transform)(GameObject.Find("Boundry02").GetComponent(typeof(Transform)));
        //Wave
        wave0_Trigger = (Transform)(GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform)));
        wave01_Trigger = (Transform)(GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform)));
        wave02_Trigger = (Transform)(GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform)));
        wave03_Trigger = (Transform)(GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform)));
        // The player is spawned here so that Start can find it by the "Player" tag.
        Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }


    public virtual IEnumerator Start()
    {
        //720x1280 720x1920 (3/2) 1024x1280 1920x1080(16/9) 1136x640(16/9)
        stageProgress = ES2.Load<int>("Stage");
        screenRatio = gl.screenRatio;
        playerTrans = (Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform)));
        playerCtrl = (PlayerCtrl_Touch)(GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)));
        ropeEnemyPrefab01 = PoolManager.Pools["GamePool"].prefabs["RopeEnemy01"];
        ropeEnemyPrefab02 = PoolManager.Pools["GamePool"].prefabs["RopeEnemy02"];
        marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        // Every listed ratio sets the same camera limits; any other ratio keeps the CameraCtrl
        // values as they are.
        if (screenRatio == "3/2")
        {
            cameraCtrl.minPos.x = 0.25f;
            cameraCtrl.maxPos.x = 0.205f;
        }
        if (screenRatio == "4/3")
        {
            cameraCtrl.minPos.x = 0.25f;
            cameraCtrl.maxPos.x = 0.205f;
        }
        if (screenRatio == "16/9")
        {
            cameraCtrl.minPos.x = 0.25f;
            cameraCtrl.maxPos.x = 0.205f;
        }
        if (screenRatio == "19.5/9")
        {
            cameraCtrl.minPos.x = 0.25f;
            cameraCtrl.maxPos.x = 0.205f;

        }
        //Music
        if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Sudden")) AudioController.PlayMusic("Sudden", 1, 0, 0);
        //SFX
        if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb")) AudioController.PlayAmbienceSound("Amb", 1, 0, 0);

        // Each chain plays "Drive" at speed 0 so the clip never runs by itself; LateUpdate moves
        // its time by the scroll speed instead.
        chain01Anim.Play("Drive");
        chain01Anim["Drive"].speed = 0f;
        chain02Anim.Play("Drive");
        chain02Anim["Drive"].speed = 0f;
        chain03Anim.Play("Drive");
        chain03Anim["Drive"].speed = 0f;
        chain04Anim.Play("Drive");
        chain04Anim["Drive"].speed = 0f;
        // The UI leaves, the player walks in, and after 0.8 seconds in all the UI comes back.
        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.4f);
        PlayerAutoMove01();
        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.4f);
        playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
        UIAnim.Play("UIIn");
    }


    public virtual IEnumerator WhenAutoMoveOver()
    {
        // Gives the player control, starts the scroll 1 second later and begins placing prop
        // groups 3 seconds after that.
        if (levelStart)
        {
            playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
            movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
            levelStart = false;
            yield return new WaitForSeconds(1);
            BgStart();
            yield return new WaitForSeconds(3);
            group = true;
        }
    }


    public virtual void Update()
    {
        // Waits for GameLogic's total count to reach 1 before arming the wave.
        if (wave0_start && gl.totleCount >= 1)
        {
            wave0_start = false;
            StartCoroutine(Wave0True());
        }
        if (wave0)
        {
            time += Time.deltaTime;
            if (time >= 1)
            {
                // At most one spawn per second, and only while fewer than enemyMaxNum have spawned
                // and fewer than 2 are alive.
                if (gl.totleCount < enemyMaxNum && gl.enemyCount < 2) SpawnEnemy();
                time = 0;
            }
            // The wave ends only when both counts reach enemyMaxNum, e.g. with 10 that is 10
            // spawned and 10 killed, and then the scroll begins to stop.
            if (gl.totleCount >= enemyMaxNum && gl.killCount >= enemyMaxNum)
            {
                wave0 = false;
                StartCoroutine(BgStop());
            }
        }
        // 0.61 is the x the player must pass after the right boundary has been moved out to x 3.
        if (nextStage) if (playerTrans.position.x >= 0.61f)
            {
                StartCoroutine(NextStage());
                nextStage = false;
            }
    }


    public virtual IEnumerator Wave0True()
    {
        //Delay탄 또는 Delay장애물로 인해 벽을 등지는 경우가 생기기 때문에 살짝 딜레이
        yield return new WaitForSeconds(2);
        wave0 = true;
    }


    public virtual void LateUpdate()
    {
        // While moving, speed drops by dt*bgMoveBuffer until it reaches maxBgMoveSpeed and is
        // clamped there; e.g. a maximum of -0.3 with a buffer of 0.6 takes 0.5 s. When stopping, a
        // negative speed climbs back the same way, and once it is no longer negative it is set to
        // exactly 0.
        if (bgMove) if (bgMoveSpeed > maxBgMoveSpeed) bgMoveSpeed -= Time.deltaTime * bgMoveBuffer;
            else bgMoveSpeed = maxBgMoveSpeed;
        else if (bgMoveSpeed < 0) if (bgMoveSpeed < maxBgMoveSpeed) bgMoveSpeed = maxBgMoveSpeed;
                else bgMoveSpeed += Time.deltaTime * bgMoveBuffer;
            else bgMoveSpeed = 0;
        // All six layers move by the same speed, so they stay lined up.
        bg01Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        bg02Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        bg03Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        fg01Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        fg02Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        fg03Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        // Each piece is recycled to sit 0.421 above and 0.296 behind the piece before it in the
        // cycle 3, 1, 2, so the three pieces keep forming one strip.
        if (bg01Trans.localPosition.y < bgLoopPos) bg01Trans.localPosition = new Vector3(0, bg03Trans.localPosition.y + 0.421f, bg03Trans.localPosition.z + 0.296f);
        if (bg02Trans.localPosition.y < bgLoopPos) bg02Trans.localPosition = new Vector3(0, bg01Trans.localPosition.y + 0.421f, bg01Trans.localPosition.z + 0.296f);
        if (bg03Trans.localPosition.y < bgLoopPos) bg03Trans.localPosition = new Vector3(0, bg02Trans.localPosition.y + 0.421f, bg02Trans.localPosition.z + 0.296f);
        // The foreground uses its own loop point and offsets, 0.437 and 0.306, with x held at
        // 0.0045.
        if (fg01Trans.localPosition.y < fgLoopPos) fg01Trans.localPosition = new Vector3(0.0045f, fg03Trans.localPosition.y + 0.437f, fg03Trans.localPosition.z + 0.306f);
        if (fg02Trans.localPosition.y < fgLoopPos) fg02Trans.localPosition = new Vector3(0.0045f, fg01Trans.localPosition.y + 0.437f, fg01Trans.localPosition.z + 0.306f);
        if (fg03Trans.localPosition.y < fgLoopPos) fg03Trans.localPosition = new Vector3(0.0045f, fg02Trans.localPosition.y + 0.437f, fg02Trans.localPosition.z + 0.306f);
        // Chains 1 and 4 run with the sign reversed and chains 3 and 4 at 85 percent, so the pairs
        // turn in opposite directions.
        chain01Anim["Drive"].time += Time.deltaTime * -bgMoveSpeed * chainSpeed;
        chain02Anim["Drive"].time += Time.deltaTime * bgMoveSpeed * chainSpeed;
        chain03Anim["Drive"].time += Time.deltaTime * bgMoveSpeed * chainSpeed * 0.85f;
        chain04Anim["Drive"].time += Time.deltaTime * -bgMoveSpeed * chainSpeed * 0.85f;
        int randomInt;
        if (group)
        {
            groupTime += Time.deltaTime;
            if (groupTime >= groupTimeInterval)
            {
                groupTime = 0;
                // Range with int bounds excludes the top value, giving 1 to 4, so each of the four
                // groups has an equal chance of being placed back at the top.
                randomInt = UnityEngine.Random.Range(1, 5);
                if (randomInt == 1) group01Trans.localPosition = new Vector3(-0.0031f, 0.566f, 0.297f);
                else if (randomInt == 2) group02Trans.localPosition = new Vector3(-0.0031f, 0.566f, 0.297f);
                else if (randomInt == 3) group03Trans.localPosition = new Vector3(-0.0031f, 0.566f, 0.297f);
                else group04Trans.localPosition = new Vector3(-0.0031f, 0.566f, 0.297f);
            }
        }
        // Groups and doors scroll only until they drop below their stop heights, -0.73 and -0.55,
        // then stay where they are.
        if (group01Trans.localPosition.y > -0.73f) group01Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        if (group02Trans.localPosition.y > -0.73f) group02Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        if (group03Trans.localPosition.y > -0.73f) group03Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        if (group04Trans.localPosition.y > -0.73f) group04Trans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        if (doorLTrans.localPosition.y > -0.55f) doorLTrans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        if (doorRTrans.localPosition.y > -0.55f) doorRTrans.Translate(Vector3.up * Time.deltaTime * bgMoveSpeed, Space.Self);
        // Waits for speed to reach zero so the exit opens only after the scroll has fully stopped.
        // Moving both right boundaries to x 3 lets the player walk out, and Default brings back
        // the arrow and finger hint.
        if (canNextStage && bgMoveSpeed >= 0)
        {
            nextStage = true;
            boundry02.position = new Vector3(3, boundry02.position.y, boundry02.position.z);
            boundryRight.position = new Vector3(3, boundryRight.position.y, boundryRight.position.z);
            Default();
            canNextStage = false;
            StartCoroutine(StopSFX());
        }
    }
    public virtual IEnumerator StopSFX()
    {
        // Plays the start sound, then stops the loop that BgStart stored after 1 second; it relies
        // on BgStart having run first.
        AudioController.Play("GearStart");
        yield return new WaitForSeconds(1);
        gearLoopSFX.Stop();
    }
    public virtual void BgStart()
    {
        bgMove = true;
        AudioController.Play("GearStart");
        // The loop handle is kept so StopSFX can stop that same sound.
        gearLoopSFX = AudioController.Play("GearLoop");
    }
    public virtual IEnumerator BgStop()
    {
        // Stops new prop groups and puts the right door back at the top so it scrolls down while
        // the layers slow.
        group = false;
        doorRTrans.localPosition = new Vector3(0.422f, 0.508f, 0.26f);
        yield return new WaitForSeconds(bgStopYiledTime);
        bgMove = false;
        // Scroll easing starts now; the exit opens later in LateUpdate.
        canNextStage = true;
    }
    public virtual void SpawnEnemy()
    {
        float randomFloat = UnityEngine.Random.value;
        // Half the time prefab 01 is used and half the time prefab 02; both branches place and
        // mirror the enemy the same way.
        if (randomFloat < 0.5f)
        {
            // x stays 0.05 inside the boundaries and z is within 0.09 of 0, with a fixed spawn
            // height of 1.075.
            float randomPos_x = UnityEngine.Random.Range((boundryLeft.position.x + 0.05f), (boundryRight.position.x - 0.05f));
            float randomPos_z = UnityEngine.Random.Range(-0.09f, 0.09f);
            ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab01, new Vector3(randomPos_x, 1.075f, randomPos_z), Quaternion.identity);
            // Within 0.2 of the left boundary the x scale is made negative and within 0.2 of the
            // right it is made positive; in between the sign is random. E.g. with boundaries -0.5
            // and 0.5, x at -0.35 gives the negative scale.
            if (randomPos_x <= boundryLeft.position.x + 0.2f)
            {
                ropeEnemyInstance.localScale = new Vector3(-0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
            }
            else if (randomPos_x >= boundryRight.position.x - 0.2f)
            {
                ropeEnemyInstance.localScale = new Vector3(0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
            }
            else
            {
                randomFloat = UnityEngine.Random.value;
                if (randomFloat < 0.5f)
                {
                    ropeEnemyInstance.localScale = new Vector3(-0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
                }
                else
                {
                    ropeEnemyInstance.localScale = new Vector3(0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
                }
            }
        }
        else
        {
            float randomPos_x = UnityEngine.Random.Range((boundryLeft.position.x + 0.05f), (boundryRight.position.x - 0.05f));
            float randomPos_z = UnityEngine.Random.Range(-0.09f, 0.09f);
            ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab02, new Vector3(randomPos_x, 1.075f, randomPos_z), Quaternion.identity);
            if (randomPos_x <= boundryLeft.position.x + 0.2f)
            {
                ropeEnemyInstance.localScale = new Vector3(-0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
            }
            else if (randomPos_x >= boundryRight.position.x - 0.2f)
            {
                ropeEnemyInstance.localScale = new Vector3(0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
            }
            else
            {
                randomFloat = UnityEngine.Random.value;
                if (randomFloat < 0.5f)
                {
                    ropeEnemyInstance.localScale = new Vector3(-0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
                }
                else
                {
                    ropeEnemyInstance.localScale = new Vector3(0.1360063f, ropeEnemyInstance.localScale.y, ropeEnemyInstance.localScale.z);
                }
            }
        }
    }
    public virtual IEnumerator LoadLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        //튜토리얼 진행요소
        if (stageProgress < 4) ES2.Save(4, "Stage");
        // The target scene name is saved before switching to the "Loading" scene.
        ES2.Save(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.3f);
        // The public pool is emptied after the fade has begun and before the scene changes.
        PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Loading");
    }
    public virtual IEnumerator RestartLevel()
    {
        loadLevel = true;
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.3f);
        PoolManager.Pools["PublicPool"].DespawnAll();
        yield return new WaitForSeconds(0.1f);
        // Reloads this stage by its scene name "3" after the same fade and despawn steps as
        // LoadLevel.
        Application.LoadLevel("3");
    }
    public virtual void Default()
    {
        // Brings back the finger and arrow hint and zeroes GameLogic's total and kill counts.
        fingerObj.GetComponent<Renderer>().enabled = true;
        arrowObj.GetComponent<Renderer>().enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        gl.totleCount = 0;
        gl.killCount = 0;
    }

    public virtual void Default02()
    {
        fingerObj.GetComponent<Renderer>().enabled = true;
        arrowObj.GetComponent<Renderer>().enabled = true;
        fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
        gl.totleCount = 0;
        gl.killCount = 0;
    }
    public virtual void PlayerAutoMove01()
    {
        // Sends the player to a fixed x at its spawn height and depth; the second message passes
        // false for the move direction.
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator NextStage()
    {
        // Takes control away from the player, then walks it toward x 99, keeping its height and
        // current depth.
        movePad.SendMessage("CtrlFalse");
        playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
        playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
        // Asks the player to keep its HP, then waits 1 second before LoadLevel starts the fade and
        // scene change.
        playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1);
        StartCoroutine(LoadLevel());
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

    public virtual void Main()
    {
    }
}
