/*
 * Runs a mounted chase level: it sets up the player, camera and UI, then alternates waves of
 * pooled riding enemies with waves of falling stones until the ending plays. Update drives play
 * from per-frame timers: two background tiles leapfrog, enemies spawn into three fixed slots,
 * ready enemies are told to bomb, and stones drop into three lanes. Mode flags and counters are
 * shared between Update, the wave-change coroutines and the Ready/Clear callbacks, and they decide
 * the phase. An enemy wave ends at 15 kills and starts a stone wave of 13 stones; after the second
 * stone wave, NextLevel runs. Dialog bubbles fire at set kill and stone counts, chosen by
 * stoneWaveIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Level controller. Awake must run before Start, because Start looks up the player object that
/// Awake instantiates.
/// </summary>
[Serializable]
public class Stage15Flow : MonoBehaviour
{
    /// <summary>
    /// Copied from GameLogic in Start; the "19.5/9" value is the case that shifts the camera and
    /// the stone spawn points.
    /// </summary>
    private string screenRatio;
    public string nextLevelName;
    private UnityEngine.Animation UIAnim;
    public GameObject fadeObj;
    private UnityEngine.GameObject playerPrefabObj;
    private Transform playerPrefab;
    private Transform playerTrans;
    private PlayerCtrl_Touch playerCtrl;
    private CameraCtrl cameraCtrl;
    private GameLogic gl;
    private HpLogic hL;
    private MovePad movePad;
    /// <summary>
    /// Seconds since the last enemy spawn. It is reset to 0 on each spawn, and spawnInterval is
    /// then rerolled to 1 or 2 seconds.
    /// </summary>
    private float spawnTime;
    private float spawnInterval = 1f;
    /// <summary>
    /// Seconds since the last bomb order; bombInterval is rerolled to between 2.5 and 3.3 seconds
    /// after each one.
    /// </summary>
    private float bombTime;
    private float bombInterval = 1.5f;
    /// <summary>
    /// Gates bomb orders in Update. It is cleared during wave changes and set again one second into
    /// each new enemy wave.
    /// </summary>
    private bool bombMode;
    /// <summary>
    /// Enemies spawned this wave. Update keeps spawning while this is below enemyWaveCount.
    /// </summary>
    private int enemyCount;
    /// <summary>
    /// Enemies cleared this wave, counted by the ClearEnemy callbacks. Reaching enemyWaveCount
    /// while enemyMode is set starts EnemyToStone.
    /// </summary>
    private int enemyKillCount;
    /// <summary>
    /// Stays 0 until Start arms the first wave, so no enemy spawns before then.
    /// </summary>
    private int enemyWaveCount;
    /// <summary>
    /// Stones actually dropped this wave. It is incremented only after the 2.1 s warning delay, not
    /// when the drop starts.
    /// </summary>
    private int stoneCount;
    /// <summary>
    /// Stays 0 until the first stone wave, so Update's stone timer is idle during the opening enemy
    /// wave.
    /// </summary>
    private int stoneWaveCount;
    private float stoneTime;
    private float stoneInterval = 1.5f;
    public RideHorseCtrl rideHorseCtrl;
    public Transform rideTrans;
    public Transform cameraPoint01;
    public UnityEngine.Animation cameraPointAnim;
    public Transform bg01Trans;
    public Transform bg02Trans;
    /// <summary>
    /// Units per second that LateUpdate moves both background tiles toward negative x.
    /// </summary>
    public float bgMoveSpeed;
    public UnityEngine.Animation cameraShakeAnim;
    public Transform cameraTrans;
    public Transform enemySpawnPos01;
    public Transform enemySpawnPos02;
    public Transform enemySpawnPos03;
    /// <summary>
    /// Slot occupancy: null means the slot is free. SpawnEnemy fills a slot and ClearEnemyN empties
    /// it.
    /// </summary>
    public GameObject enemy01;
    public GameObject enemy02;
    public GameObject enemy03;
    /// <summary>
    /// True when the slot's enemy may be picked by SpawnBomb. Set by ReadyEnemyN and cleared by
    /// ClearEnemyN.
    /// </summary>
    public bool enemy01Ready;
    public bool enemy02Ready;
    public bool enemy03Ready;
    public Transform stoneSpawnPos01;
    public Transform stoneSpawnPos02;
    public Transform stoneSpawnPos03;
    /// <summary>
    /// All five buttons get CanTapFalse at the end of Start's intro.
    /// </summary>
    public GameObject itemButton01;
    public GameObject itemButton02;
    public GameObject itemButton03;
    public GameObject itemButton04;
    public GameObject itemButton05;
    private AtkButton_tk2d atkButton;
    private AudioController thisAudio;
    private bool canDialog = true;
    /// <summary>
    /// Arms the enemy-to-stone switch. EnemyToStone clears it before its first yield, so Update
    /// starts the switch only once.
    /// </summary>
    private bool enemyMode;
    /// <summary>
    /// Arms the stone-to-enemy switch. It is cleared the same way by StoneToEnemy.
    /// </summary>
    private bool stoneMode;
    /// <summary>
    /// Number of stone waves started: 0 in the opening enemy wave, 1 in the first stone wave and
    /// the second enemy wave, and 2 in the last stone wave. It selects which dialogs fire and
    /// whether StoneToEnemy ends the level.
    /// </summary>
    private int stoneWaveIndex;
    /// <summary>
    /// Recomputed every LateUpdate: false only while all three enemy slots are occupied.
    /// </summary>
    private bool canSpawn;
    private Transform enemyPrefab;
    /// <summary>
    /// Holds the most recent spawn only; each spawn overwrites it.
    /// </summary>
    private Transform enemyInstance;
    private Transform marvelPrefab;
    private Transform marvelInstance;
    private Transform stonePrefab;
    private Transform stoneInstance;
    /// <summary>
    /// Lane-busy flags. Each is true from the moment the warning marker spawns until 0.5 s after
    /// the stone drops.
    /// </summary>
    private bool stone01;
    private bool stone02;
    private bool stone03;
    /// <summary>
    /// Saved stage progress read in Start. LoadLevel uses it so the save is never lowered.
    /// </summary>
    private int stageProgress;
    private Transform dialogPrefab;
    /// <summary>
    /// Shared by all dialog methods, so overlapping dialogs overwrite it. Each Despawn call is
    /// still given the instance that was just spawned.
    /// </summary>
    private Transform dialogInstance;

    /// <summary>
    /// Gathers scene references and spawns the player prefab that matches the saved outfit.
    /// </summary>
    public virtual void Awake()
    {
        thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        gl = (GameLogic)this.GetComponent(typeof(GameLogic));
        // Outfit 0 loads the default prefab; any other value is added to the path, so outfit 3
        // loads "Players/Outfit/Player_O3".
        if (gl.outfit == 0) playerPrefabObj = (UnityEngine.GameObject)Resources.Load("Players/Player"); else playerPrefabObj = (UnityEngine.GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
        playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
        UIAnim = (UnityEngine.Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(UnityEngine.Animation));
        atkButton = (AtkButton_tk2d)GameObject.FindWithTag("AtkButton").GetComponent(typeof(AtkButton_tk2d));
        // The player is placed far off at x = -100. Start then finds it through the Player tag.
        UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-100f, 0.1981766f, -0.2959051f), Quaternion.identity);
    }
	
	/// <summary>
	/// Unity runs this as a coroutine: the intro sequence takes 0.2 + 0.2 + 1 + 2 + 0.8 = 4.2
	/// seconds before the move pad and bombs are enabled.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
        // ES2 "Stage" key read here and compared against 16 in LoadLevel.
        stageProgress = ES2.Load<int>("Stage");
        // The ride's HpLogic is what the wave-change coroutines check before switching phase.
        hL = (HpLogic)rideTrans.gameObject.GetComponent(typeof(HpLogic));

        enemyPrefab = (Transform)PoolManager.Pools["Enemy"].prefabs["RideEnemy01"];
        marvelPrefab = (Transform)PoolManager.Pools["GamePool"].prefabs["Stage13_Marvel"];
        stonePrefab = (Transform)PoolManager.Pools["GamePool"].prefabs["Stage13_Stone"];
        dialogPrefab = (Transform)PoolManager.Pools["PublicPool"].prefabs["Dialog"];

        // The death shake runs on a higher layer with additive blending, so it adds onto RideShake
        // instead of replacing it.
        cameraShakeAnim["RideDeadShake"].layer = 3;
        cameraShakeAnim["RideDeadShake"].speed = 4;
        cameraShakeAnim["RideDeadShake"].blendMode = AnimationBlendMode.Additive;

        cameraShakeAnim["RideShake"].speed = 1.4f;
        cameraShakeAnim.Play("RideShake");

        screenRatio = gl.screenRatio;
        // On this ratio the camera and all three stone spawn points move +0.1 on x together, so
        // stones keep their lane alignment with the view.
        if (gl.screenRatio == "19.5/9") //HD
        {
            cameraTrans.localPosition = (cameraTrans.localPosition + new Vector3(0.1f, 0f, 0f));
            stoneSpawnPos01.position = (stoneSpawnPos01.position + new Vector3(0.1f, 0f, 0f));
            stoneSpawnPos02.position = (stoneSpawnPos02.position + new Vector3(0.1f, 0f, 0f));
            stoneSpawnPos03.position = (stoneSpawnPos03.position + new Vector3(0.1f, 0f, 0f));
        }

        // This lookup must come after Awake's Instantiate, which is why it sits in Start rather
        // than Awake.
        playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));

        if (gl.musicTrigger == 1) AudioController.PlayMusic("Run", 1, 0f, 0f);
        if (gl.sfxTrigger == 1) AudioController.PlayAmbienceSound("Amb", 1, 0f, 0f);

        playerTrans.gameObject.SendMessage("IsCut", SendMessageOptions.DontRequireReceiver);

        UIAnim.Play("UIOut");
        yield return new WaitForSeconds(0.2f);

        // The camera begins following cameraPoint01 before the intro camera animation starts
        // moving it.
        ChangeCameraTarget01();
        atkButton.PlayerRide();

        yield return new WaitForSeconds(0.2f);

        Dialog55();
        yield return new WaitForSeconds(1f);

        cameraPointAnim.Play("CameraPointStart");
        // Setting enemyWaveCount from 0 to 15 is what actually lets Update begin spawning.
        // enemyMode only arms the switch to stones once 15 kills are reached.
        enemyMode = true;
        enemyWaveCount = 15;
        enemyCount = 0;
        enemyKillCount = 0;

        yield return new WaitForSeconds(2f);

        playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
        UIAnim.Play("UIIn");
        cameraCtrl.enable = true;

        yield return new WaitForSeconds(0.8f);

        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        // Bombs begin here. They also need at least one enemy to have reported ready.
        BombTrue();

        itemButton01.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton02.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton03.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton04.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
        itemButton05.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
    }
	
	/// <summary>
	/// Per-frame driver for background wrap, spawning, bombing and phase switches.
	/// </summary>
	public virtual void Update()
	{
        // Leapfrog wrap: once the camera point passes a tile, the other tile is placed one tile
        // width (3.736741) ahead of it. For example, with bg01 at x 0 and the camera point at 0.1,
        // bg02 moves to 3.736741; this check keeps re-placing it there until the camera passes
        // bg02 and the second block moves bg01.
        if (cameraPoint01.position.x > bg01Trans.position.x)
        {
            float num01 = bg01Trans.position.x + 3.736741f;
            Vector3 vector01 = bg02Trans.position;
            float num02;
            vector01.x = num02 = num01;
            Vector3 vector02;
            bg02Trans.position = vector02 = vector01;

        }
        if (cameraPoint01.position.x > bg02Trans.position.x)
        {
            float num03 = bg02Trans.position.x + 3.736741f;
            Vector3 vector03 = bg01Trans.position;
            float num04;
            vector03.x = num04 = num03;
            Vector3 vector04;
            bg01Trans.position = vector04 = vector03;

        }

        // enemyMode is not checked here: spawning depends only on the count being below the wave
        // size and a slot being free.
        if (enemyCount < enemyWaveCount && canSpawn)
	    {
            spawnTime += Time.deltaTime;
            if (spawnTime >= spawnInterval)
            {
                SpawnEnemy();
                spawnTime = 0;
                // The int overload of Random.Range excludes its maximum, so the next interval is 1
                // or 2 seconds.
                spawnInterval = (float)UnityEngine.Random.Range(1, 3);
            }
	    }

        // The timer runs only while some enemy is ready, so it pauses when none can bomb.
        if (bombMode && (enemy01Ready || enemy02Ready || enemy03Ready))
	    {
	        bombTime += Time.deltaTime;
            if ((float)(bombTime - bombInterval) >= 0f)
            {
                SpawnBomb();
                bombTime = 0;
                bombInterval = UnityEngine.Random.Range(2.5f, 3.3f);
            }
        }

        // Runs whenever fewer stones have dropped than the wave size. stoneMode does not gate it.
        if (stoneCount < stoneWaveCount)
        {
            stoneTime += Time.deltaTime;
            if (stoneTime >= stoneInterval)
            {
                this.StartCoroutine(this.SpawnStone());
                stoneTime = 0;
                // With the int overload, Random.Range(2, 3) always yields 2 seconds.
                stoneInterval = (float)UnityEngine.Random.Range(2, 3);
            }
        }

        // EnemyToStone does nothing while the ride's hp is not positive, so enemyMode stays set in
        // that case.
        if (enemyMode && enemyKillCount >= enemyWaveCount)
        {
            this.StartCoroutine(this.EnemyToStone());
        }

        // Because stoneCount only rises after each 2.1 s delay, this fires once the 13th stone has
        // actually dropped.
        if (stoneMode && stoneCount >= stoneWaveCount)
        {
            this.StartCoroutine(this.StoneToEnemy());
        }
    }

    /// <summary>
    /// Switches from an enemy wave to a stone wave over 3 seconds, and only while the ride is
    /// alive.
    /// </summary>
    public virtual System.Collections.IEnumerator EnemyToStone()
    {
        if (hL.hp > 0)
        {
            // The ride is moved to layer 14 for the 3-second transition and back to layer 10 when
            // stones start.
            rideTrans.gameObject.layer = 14;
            // Both flags are cleared before the first yield, so Update neither starts a second
            // copy nor orders bombs during the transition.
            bombMode = false;
            enemyMode = false;
            yield return new WaitForSeconds(1f);

            cameraPointAnim.Play("CameraPointMove01");
            yield return new WaitForSeconds(2f);

            rideTrans.gameObject.layer = 10;
            rideTrans.gameObject.SendMessage("ExpMode02", SendMessageOptions.DontRequireReceiver);
            stoneMode = true;
            stoneWaveCount = 13;
            stoneCount = 0;
            // The first switch plays Dialog59 and the second plays Dialog60. No third switch
            // happens, because StoneToEnemy ends the level when the index is 2.
            stoneWaveIndex += 1;
            if (stoneWaveIndex == 1)
                this.StartCoroutine(this.Dialog59());
            else if (stoneWaveIndex == 2)
                this.StartCoroutine(this.Dialog60());
        }
    }

    /// <summary>
    /// Either returns to an enemy wave after the first stone wave or starts the ending after the
    /// second.
    /// </summary>
    public virtual System.Collections.IEnumerator StoneToEnemy()
    {
        if (hL.hp > 0)
        {
            stoneMode = false;
            // The wait gives the last dropped stone time to play out before the camera moves.
            yield return new WaitForSeconds(2.5f);
            if (stoneWaveIndex < 2)
            {
                cameraPointAnim.Play("CameraPointMove02");
                rideTrans.gameObject.SendMessage("ExpMode01", SendMessageOptions.DontRequireReceiver);
                enemyMode = true;
                // The counters reset for a fresh 15-enemy wave. Bombs resume 1 second later, after
                // the camera move has started.
                enemyWaveCount = 15;
                enemyCount = 0;
                enemyKillCount = 0;

                yield return new WaitForSeconds(1f);
                bombMode = true;
            }
            else
            {
                // Final path: closing dialog, then NextLevel one second later.
                Dialog106();
                yield return new WaitForSeconds(1f);
                this.StartCoroutine(this.NextLevel());
            }
        }
    }

    /// <summary>
    /// Runs after Update, so the wrap checks use the tile positions from the previous frame's
    /// scroll.
    /// </summary>
    public virtual void LateUpdate()
    {
        // Translate defaults to each tile's own space, so both tiles move by the same amount only
        // while their rotations match.
        bg01Trans.Translate(new Vector3(-1f, 0f, 0f) * Time.deltaTime * bgMoveSpeed);
        bg02Trans.Translate(new Vector3(-1f, 0f, 0f) * Time.deltaTime * bgMoveSpeed);

        // Unity objects test false when null or destroyed, so a slot counts as free if its enemy
        // was destroyed rather than cleared.
        if (enemy01 && enemy02 && enemy03)
        {
            if (canSpawn) canSpawn = false;
        }
        else
        {
            if (!canSpawn) canSpawn = true;
        }
    }

    /// <summary>
    /// Picks random slots until it finds a free one, then spawns a pooled enemy there. canSpawn
    /// guarantees that at least one slot was free at the last LateUpdate.
    /// </summary>
    public virtual void SpawnEnemy()
    {
        bool flag = true;

        if (canSpawn)
        {
            bool flag2 = true;
            // flag never changes, so this loops until a spawn sets flag2 to false.
            while (flag2 == flag)
            {
                // Int Random.Range(1, 4) gives 1, 2 or 3. A roll of an occupied slot just loops
                // again.
                int num = UnityEngine.Random.Range(1, 4);
                if (num == 1)
                {
                    if (enemy01 == null)
                    {
                        flag2 = false;

                        enemyInstance = (Transform)PoolManager.Pools["Enemy"].Spawn(enemyPrefab, enemySpawnPos01.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
                        enemy01 = enemyInstance.gameObject;
                        // The slot message tells the enemy which slot it holds; the matching
                        // ReadyEnemyN and ClearEnemyN callbacks update this controller's flags.
                        enemyInstance.gameObject.SendMessage("IsEnemy01", SendMessageOptions.DontRequireReceiver);

                        enemyCount += 1;
                    }
                }
                else if (num == 2)
                {
                    if (enemy02 == null)
                    {
                        flag2 = false;

                        enemyInstance = (Transform)PoolManager.Pools["Enemy"].Spawn(enemyPrefab, enemySpawnPos02.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
                        enemy02 = enemyInstance.gameObject;
                        enemyInstance.gameObject.SendMessage("IsEnemy02", SendMessageOptions.DontRequireReceiver);

                        enemyCount += 1;

						
                    }
                }
                else
                {
                    if (enemy03 == null)
                    {
                        flag2 = false;

                        enemyInstance = (Transform)PoolManager.Pools["Enemy"].Spawn(enemyPrefab, enemySpawnPos03.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
                        enemy03 = enemyInstance.gameObject;
                        enemyInstance.gameObject.SendMessage("IsEnemy03", SendMessageOptions.DontRequireReceiver);

                        enemyCount += 1;
                    }
                }

                // The 60% roar roll happens on every pass of the loop, including passes that hit
                // an occupied slot.
                float num2 = UnityEngine.Random.value;
                if (num2 >= 0.4f)
                    AudioController.Play("StageEnemyRoar");
            }

        }
    }

    public virtual void ReadyEnemy01() => enemy01Ready = true;

    public virtual void ReadyEnemy02() => enemy02Ready = true;

    public virtual void ReadyEnemy03() => enemy03Ready = true;

    /// <summary>
    /// Frees slot 1, counts the kill and checks for a kill-count dialog. Update reads the count on
    /// the next frame to decide the phase switch.
    /// </summary>
    public virtual void ClearEnemy01()
    {
        enemyKillCount += 1;
        enemy01Ready = false;
        enemy01 = null;

        SpawnDialog();
    }

    public virtual void ClearEnemy02()
    {
        enemyKillCount += 1;
        enemy02Ready = false;
        enemy02 = null;

        SpawnDialog();
    }

    public virtual void ClearEnemy03()
    {
        enemyKillCount += 1;
        enemy03Ready = false;
        enemy03 = null;

        SpawnDialog();
    }

    /// <summary>
    /// Kill milestones per enemy wave: kills 1, 4 and 12 in the opening wave, and kills 3 and 10 in
    /// the second.
    /// </summary>
    public virtual void SpawnDialog()
    {
        if (stoneWaveIndex == 0)
        {
            if (enemyKillCount == 1) this.StartCoroutine(this.Dialog56());
            else if (enemyKillCount == 4) this.StartCoroutine(this.Dialog57());
            else if (enemyKillCount == 12) this.StartCoroutine(this.Dialog58());
        }
        else if (stoneWaveIndex == 1)
        {
            if (enemyKillCount == 3) this.StartCoroutine(this.Dialog61());
            else if (enemyKillCount == 10) this.StartCoroutine(this.Dialog104());
        }
    }

    /// <summary>
    /// Stopping first makes the shake restart from the beginning even if it is already playing.
    /// </summary>
    public virtual void EnemyDeadShake()
    {
        cameraShakeAnim.Stop("RideDeadShake");
        cameraShakeAnim.Play("RideDeadShake");
    }

    public virtual void BombTrue() => bombMode = true;

    public virtual void BombFalse() => bombMode = false;

    /// <summary>
    /// Sends Bomb to one enemy chosen at random from those currently ready.
    /// </summary>
    public virtual void SpawnBomb()
    {
        if (enemy01Ready || enemy02Ready || enemy03Ready)
        {
            UnityScript.Lang.Array array = new UnityScript.Lang.Array();
            if (enemy01Ready) array.Add(enemy01);
            if (enemy02Ready) array.Add(enemy02);
            if (enemy03Ready) array.Add(enemy03);
            // Converts the dynamic list to a typed array so it can be indexed. With enemies 1 and
            // 3 ready, the array holds those two and the index below is 0 or 1.
            GameObject[] array2 = (GameObject[])array.ToBuiltin(typeof(GameObject));

            int index = UnityEngine.Random.Range(0, array2.Length);
            array2[index].SendMessage("Bomb", SendMessageOptions.DontRequireReceiver);
            // Sound odds: a 60% chance of any sound, then a roar with a 60% chance and a jump
            // sound otherwise, about 36% and 24% overall.
            float num = UnityEngine.Random.value;
            if (num >= 0.4f)
            {
                float num2 = UnityEngine.Random.value;
                if (num2 > 0.4f)
                    AudioController.Play("StageEnemyRoar");
                else
                    AudioController.Play("StageEnemyJump");
            }
        }
    }

    /// <summary>
    /// Fallback lane picker used by SpawnStone when the ride's own lane is busy. It chooses among
    /// the free lanes, and among all three when every lane is busy.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnStoneRandom()
    {
        int[] array = null;
        int index = 0;
        // The eight branches cover every combination of the three flags, so array is always set
        // before the lookup.
        if (this.stone01 == false && this.stone02 == false && this.stone03 == false)
        {
            array = new int[3] { 1, 2, 3 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == true && this.stone02 == false && this.stone03 == false)
        {
            // Lane 1 busy: choose lane 2 or 3 with equal odds.
            array = new int[2] { 2, 3 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == false && this.stone02 == true && this.stone03 == false)
        {
            array = new int[2] { 1, 3 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == false && this.stone02 == false && this.stone03 == true)
        {
            array = new int[2] { 1, 2 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == false && this.stone02 == true && this.stone03 == true)
        {
            array = new int[1] { 1 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == true && this.stone02 == false && this.stone03 == true)
        {
            array = new int[1] { 2 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == true && this.stone02 == true && this.stone03 == false)
        {
            array = new int[1] { 3 };
            index = UnityEngine.Random.Range(0, array.Length);
        }
        else if (this.stone01 == true && this.stone02 == true && this.stone03 == true)
        {
            // Every lane busy: any lane may be chosen, so two stone sequences can overlap in one
            // lane.
            array = new int[3] { 1, 2, 3 };
            index = UnityEngine.Random.Range(0, array.Length);
        }

        // Each lane runs the same sequence: a warning marker, then the stone 2.1 s later, offset
        // 0.3 on x. The lane stays flagged busy for another 0.5 s.
        if (array[index] == 1)
        {
            this.stone01 = true;
            this.marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.stoneSpawnPos01.position + new Vector3(0f, 0f, 0.03f), Quaternion.Euler(35f, 0f, 0f));
            yield return new WaitForSeconds(2.1f);
            this.stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.stonePrefab, this.stoneSpawnPos01.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
            this.stoneCount += 1;
            this.SpawnDialog02();
            yield return new WaitForSeconds(0.5f);
            this.stone01 = false;
        }
        else if (array[index] == 2)
        {
            this.stone02 = true;
            this.marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.stoneSpawnPos02.position + new Vector3(0f, 0f, 0.06f), Quaternion.Euler(35f, 0f, 0f));
            yield return new WaitForSeconds(2.1f);
            this.stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.stonePrefab, this.stoneSpawnPos02.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
            this.stoneCount += 1;
            this.SpawnDialog02();
            yield return new WaitForSeconds(0.5f);
            this.stone02 = false;
        }
        else if (array[index] == 3)
        {
            this.stone03 = true;
            this.marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.stoneSpawnPos03.position + new Vector3(0f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
            yield return new WaitForSeconds(2.1f);
            this.stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(this.stonePrefab, this.stoneSpawnPos03.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
            this.stoneCount += 1;
            this.SpawnDialog02();
            yield return new WaitForSeconds(0.5f);
            this.stone03 = false;
        }
    }

    /// <summary>
    /// Drops a stone in the lane matching the ride's z position, or hands off to SpawnStoneRandom
    /// when that lane is busy.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnStone()
    {
        // Lane boundaries on z: above -0.2242429 is lane 1, from -0.2242429 down to -0.3628643
        // inclusive is lane 2, and below that is lane 3. A ride at z = -0.3 gets lane 2.
        if (rideTrans.position.z > -0.2242429f)
        {
            if (!stone01)
            {
                stone01 = true;
                marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(marvelPrefab, stoneSpawnPos01.position + new Vector3(0f, 0f, 0.03f), Quaternion.Euler(35f, 0f, 0f));
                yield return new WaitForSeconds(2.1f);
                stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(stonePrefab, stoneSpawnPos01.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
                stoneCount += 1;

                SpawnDialog02();
                yield return new WaitForSeconds(0.5f);
                stone01 = false;
            }
            else
            {
                // The fallback runs as its own coroutine, so this call returns at once.
                this.StartCoroutine(this.SpawnStoneRandom());
            }
        }
        else if (rideTrans.position.z <= -0.2242429f && rideTrans.position.z >= -0.3628643f)
        {
            if (!stone02)
            {
                stone02 = true;
                marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(marvelPrefab, stoneSpawnPos02.position + new Vector3(0f, 0f, 0.06f), Quaternion.Euler(35f, 0f, 0f));
                yield return new WaitForSeconds(2.1f);
                stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(stonePrefab, stoneSpawnPos02.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
                stoneCount += 1;

                SpawnDialog02();
                yield return new WaitForSeconds(0.5f);
                stone02 = false;
            }
            else
            {
                this.StartCoroutine(this.SpawnStoneRandom());
            }
        }
        else if (rideTrans.position.z < -0.3628643f)
        {
            if (!stone03)
            {
                stone03 = true;
                marvelInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(marvelPrefab, stoneSpawnPos03.position + new Vector3(0f, 0f, 0.03f), Quaternion.Euler(35f, 0f, 0f));
                yield return new WaitForSeconds(2.1f);
                stoneInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(stonePrefab, stoneSpawnPos03.position + new Vector3(0.3f, 0f, 0f), Quaternion.Euler(35f, 0f, 0f));
                stoneCount += 1;

                SpawnDialog02();
                yield return new WaitForSeconds(0.5f);
                stone03 = false;
            }
            else
            {
                this.StartCoroutine(this.SpawnStoneRandom());
            }
        }
    }

    /// <summary>
    /// Stone milestones: 5 and 10 stones in the first stone wave, and 7 in the second.
    /// </summary>
    public virtual void SpawnDialog02()
    {
        if (stoneWaveIndex == 1)
        {
            if (stoneCount == 5) this.StartCoroutine(this.Dialog102());
            else if (stoneCount == 10) this.StartCoroutine(this.Dialog103());
        }
        else if (stoneWaveIndex == 2)
        {
            if (stoneCount == 7) this.StartCoroutine(this.Dialog105());
        }
    }

    /// <summary>
    /// Ending sequence: hides the UI, disables the move pad, plays the camera end animation, grants
    /// the trophy if earned, then shows the closing dialog and sends Next to the ride.
    /// </summary>
    public virtual System.Collections.IEnumerator NextLevel()
    {
        this.UIOut();
        this.CtrlFalse();

        cameraPointAnim.Play("CameraPointEnd");
        yield return new WaitForSeconds(0.5f);

        if (rideHorseCtrl.rideHorseTrophy)
        {
            int num1;
            // A missing key counts as 0, so the trophy is saved and its hint shown only the first
            // time it is earned.
            if (ES2.Exists("RideHorseTrophy")) num1 = ES2.Load<int>("RideHorseTrophy"); else num1 = 0;
            if (num1 != 1)
            {
                ES2.Save(1, "RideHorseTrophy");
                gl.ShowTrophyHint(4);
            }
        }

        yield return new WaitForSeconds(0.5f);

        this.Dialog62();
        rideTrans.gameObject.SendMessage("Next", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Fades out, records progress and the name of the next level, then loads the Loading scene
    /// after 0.4 seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadLevel()
    {
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        // Progress is only raised: a saved stage of 20 stays at 20, while 12 becomes 16.
        if (stageProgress < 16) ES2.Save(16, "Stage");
        ES2.Save(nextLevelName, "LoadLevel");
        yield return new WaitForSeconds(0.4f);

        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Fades out and reloads scene "15" after the same 0.4 s delay used by LoadLevel.
    /// </summary>
    public virtual System.Collections.IEnumerator RestartLevel()
    {
        fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.4f);

        Application.LoadLevel("15");
    }

    /// <summary>
    /// Makes the camera follow cameraPoint01 directly, with no clamping or offset, at smoothing 30.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
        cameraCtrl.clamp = false;
        cameraCtrl.enableOffset = false;
        cameraCtrl.smooth = 30;
        cameraCtrl.targetTrans = cameraPoint01;
    }

    public virtual void UIIn() => UIAnim.Play("UIIn");

    public virtual void UIOut() => UIAnim.Play("UIOut");

    public virtual void CtrlTrue() => movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);

    public virtual void CtrlFalse() => movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);

    /// <summary>
    /// Each dialog method follows one pattern: if GameLogic allows dialogs, it spawns a pooled
    /// bubble parented to the ride, sends it a message id and a zoom direction, and despawns it
    /// after a fixed time.
    /// </summary>
    public virtual void Dialog55()
    {
        if (gl.canDialog)
        {
            // Parenting to rideTrans keeps the bubble over the ride as it moves.
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.006392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 55, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3f);
        }
    }

    /// <summary>
    /// canDialog is checked before the random 0.5 to 1.5 s delay, so a change during the delay does
    /// not stop the bubble.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog56()
    {
        if (gl.canDialog)
        {
            // The random delay keeps the bubble from appearing at the exact moment of the kill
            // that triggered it.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.058392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 56, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR02", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    public virtual System.Collections.IEnumerator Dialog57()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.058392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 57, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR02", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    public virtual System.Collections.IEnumerator Dialog58()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.058392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 58, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR02", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Fired from EnemyToStone at the start of the first stone wave. It uses the left-zoom offset.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog59()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(0.193308f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 59, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Fired at the start of the second stone wave.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog60()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(0.193308f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 60, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    public virtual System.Collections.IEnumerator Dialog61()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.058392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 61, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR02", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Closing bubble from NextLevel, spawned with no delay and kept for 4 seconds.
    /// </summary>
    public virtual void Dialog62()
    {
        if (gl.canDialog)
        {
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.006392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 62, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 4f);
        }
    }

    /// <summary>
    /// Fired at the 5th stone of the first stone wave.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog102()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(0.193308f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 102, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    public virtual System.Collections.IEnumerator Dialog103()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(0.193308f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 103, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Fired at the 10th kill of the second enemy wave.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog104()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.058392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 104, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR02", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Fired at the 7th stone of the last stone wave.
    /// </summary>
    public virtual System.Collections.IEnumerator Dialog105()
    {
        if (gl.canDialog)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(0.193308f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 105, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomL", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3.5f);
        }
    }

    /// <summary>
    /// Spawned with no delay and kept for 1.9 s, just before NextLevel starts one second later.
    /// </summary>
    public virtual void Dialog106()
    {
        if (gl.canDialog)
        {
            dialogInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, rideTrans.position + new Vector3(-0.006392f, 0.1852649f, 0.0805692f), Quaternion.Euler(35f, 0f, 0f), rideTrans);
            dialogInstance.SendMessage("Msg", 106, SendMessageOptions.DontRequireReceiver);
            dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 1.9f);
        }
    }

	public virtual void Main()
	{
	}
}
