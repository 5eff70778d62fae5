/*
 * Runs one scripted stage. Awake spawns the player and caches scene objects found by tag or by
 * name. Start is a coroutine: it fits the camera limits and side walls to the screen ratio, then
 * plays a timed intro that hands off to PrincessCut, which chains into BossStart. DeathBallCut,
 * ScoreFinish and KOBG are other timed sequences, and none of them is started within this class.
 * Update polls three flags those sequences set: toDefault eases the camera range back to its
 * default, deathBallRun slides the ball, and nextStage waits for the player to cross the exit line
 * before NextStage and LoadLevel save progress and change scene. Nearly every step is spaced by
 * WaitForSeconds, so changing one delay shifts everything after it.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class Stage32Flow : MonoBehaviour {
	/// <summary>
	/// Ratio label copied from GameLogic in Start. The layout branches compare it with "3/2",
	/// "4/3", "16/9" and "19.5/9". Any other text leaves the camera limits and walls as the scene
	/// set them; only the cameraPoint03 and boss bar code has an else branch.
	/// </summary>
	private string screenRatio;
	public string nextLevelName;
	public bool cutStart = false;
	public bool wave0 = false;
	public bool wave01 = false;
	public bool wave02 = false;
	public bool wave03 = false;
	/// <summary>
	/// Armed by ScoreFinish and polled by Update. Update clears it on the frame the player crosses
	/// the exit line, so NextStage starts only once.
	/// </summary>
	private bool nextStage = false;
	private bool wave0_start= true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;
	private bool cut01_start = true;

	/// <summary>
	/// Animation on the UI camera; its "UIIn" and "UIOut" clips are played around each scripted
	/// sequence, and KOBG changes the speed of "UIOut".
	/// </summary>
	private Animation UIAnim;

	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	/// <summary>
	/// Holds only the most recent spawn; every spawn call overwrites it.
	/// </summary>
	private Transform enemyInstance;
	private Transform enemy03Prefab;
	private Transform enemy03_2Prefab;
	private Transform marvelPrefab;
	private Transform marvelInstance;
	private CameraCtrl cameraCtrl;
	private MovePad movePad;
	public float time = 0;
	/// <summary>
	/// Side walls found by name in Awake. Start and Default place the left and right walls 0.5285
	/// outside the camera x limits. Up and down are read only as the z range for enemy spawns.
	/// </summary>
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
	/// <summary>
	/// The x of this point decides the spawn side. A player at or left of it gets enemies from the
	/// right wall, and a player at or right of it gets them from the left wall.
	/// </summary>
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	/// <summary>
	/// Fixed camera targets for the intro and the reveal. Only cameraPoint03 is moved by code: its
	/// z is set per ratio in Start.
	/// </summary>
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	public Transform cameraPoint03;
	
	/// <summary>
	/// Boss driven by PrincessCut (ShowBoss) and BossStart (BossStartAnim, CanMove). bossTrans is
	/// what ChangeBossTarget makes the camera follow.
	/// </summary>
	public DeathBossCtrl boss;
	public Transform bossTrans;


	public Renderer deathBallRener;
	public Renderer deathBallShadowRener;
	public SmoothMoves.BoneAnimation deathBallAnim;
	public Transform deathBallTrans;
	/// <summary>
	/// Units per second along x while deathBallRun is set; a positive value moves the ball toward
	/// larger x.
	/// </summary>
	public float deathBallRunSpeed;
	/// <summary>
	/// Boss health bar root. BossBarIn places it and BossBarOut pushes it up out of view.
	/// </summary>
	public Transform bossBarTrans;
	
	/// <summary>
	/// Set by Default or Default02 and never cleared in this class. Once set, Update keeps easing
	/// the camera limits whenever the player moves in x.
	/// </summary>
	private bool toDefault = false;
	/// <summary>
	/// Target camera x limits that Update eases toward. They are 0.3 and 1.7 for every ratio except
	/// 19.5/9, which uses 0.457 and 1.543.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;

	private ScorePanel scorePanel;
	private GameLogic gl;
	private AudioController thisAudio;

	public tk2dSprite princess01Sprite;
	public tk2dSprite princess02Sprite;
	public tk2dSprite shadow01Sprite;
	public tk2dSprite shadow02Sprite;
	public tk2dSprite smileSprite;
	public GameObject princessRoot;

	public Renderer princessTurnRender;
	public Renderer clothPieceRender;
	public Renderer crownRender;
	public SmoothMoves.BoneAnimation princessTurnAnim;

	public Animation blackKnightRootAnim;
	public SmoothMoves.BoneAnimation blackKnightAnim;

	/// <summary>
	/// Camera shake clips used by BossStart and PrincessCut. PrincessCut sets the speed of
	/// "SuperShake" to 0.9 and does not restore it.
	/// </summary>
	public Animation cameraShakeAnim;

	private bool loadLevel = false;
	/// <summary>
	/// Saved stage number read in Start. LoadLevel and SaveStageProgress write 33 only when this
	/// value is lower, so the saved progress never moves backwards.
	/// </summary>
	private int stageProgress;

	/// <summary>
	/// Its ShowBox coroutine is started from ScoreFinish.
	/// </summary>
	public BossBoxRoot bossBoxRoot;

	/// <summary>
	/// Easing and duration shared by all five alpha tweens in PrincessCut.
	/// </summary>
	public iTween.EaseType princessFadeType;
	public float princessFadeTime;

	private Transform magicFlashPrefab;
	private Transform magicFlashInstance;

	/// <summary>
	/// Set and cleared by DeathBallCut; while it is true, Update moves deathBallTrans.
	/// </summary>
	private bool deathBallRun;

	/// <summary>
	/// Runs before any Start in the scene, so the player instantiated at the end is already there
	/// when Start looks it up by the "Player" tag. If a tag or named object is missing, that lookup
	/// throws and the rest of Awake does not run.
	/// </summary>
	public virtual void Awake(){
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		if(gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
			
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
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
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));

		// Start point of the player. 0.1981766 is the ground height reused by the enemy spawns and
		// auto-move targets below.
		Instantiate(playerPrefab,new Vector3(-0.6370365f,0.1981766f,-0.2959051f),Quaternion.identity);
	}

	// Use this for initialization
	public virtual System.Collections.IEnumerator Start () {
		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		// Prefabs are looked up once here, so the spawn methods and PrincessCut spawn from cached
		// references.
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		magicFlashPrefab = PoolManager.Pools["GamePool"].prefabs["MagicFlash"];
		// Every ratio puts the left wall at -0.2285 and the right wall at 2.2285, except 3/2. The
		// 3/2 branch pulls each wall 0.083 inward, to -0.1455 and 2.1455.
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 1.7f;
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			// 3/2 left wall: 0.3 - 0.5285 + 0.083 = -0.1455. The right wall mirrors this at 1.7 +
			// 0.5285 - 0.083 = 2.1455.
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f + 0.083f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f,
			                                                            	boundryRight.position.y,
			                                                            	boundryRight.position.z
			                                                            	);
		}else if (screenRatio == "4/3"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 1.7f;
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "16/9"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 1.7f;
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                          	boundryLeft.position.z
			                                                          	);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "19.5/9"){
			// The wider screen gets a narrower camera range. Its left wall is 0.457 - 0.157 -
			// 0.5285 = -0.2285, which is where the 4/3 and 16/9 branches put it.
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 1.543f;
			cameraCtrl.minPos.x = 0.457f;
			cameraCtrl.maxPos.x = 1.543f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.157f - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                     		boundryLeft.position.z
			                                                     		);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.157f + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                            boundryRight.position.z
			                                                            	);
			// Moves the camera root right by 0.157, the same amount the minimum rose (0.457 -
			// 0.3).
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f,0,0);
		}
		
		// Only the z of cameraPoint03 depends on the ratio: -0.074 for 4/3, and 0.03 for every
		// other value, unknown ones included.
		if(screenRatio == "4/3"){
			cameraPoint03.position = cameraPoint03.position  = new Vector3(	cameraPoint03.position.x,
			                                                             		cameraPoint03.position.y,
			                                                           			-0.074f
			                                                           			);
		}else{
			cameraPoint03.position = cameraPoint03.position  = new Vector3(	cameraPoint03.position.x,
			                                                             		cameraPoint03.position.y,
			                                                            		0.03f
			                                                             		);
		}

		// Ambience starts only when the sfx setting is 1. Music stays stopped until PrincessCut
		// starts the boss track.
		AudioController.StopMusic();
		if(gl.sfxTrigger == 1)
			AudioController.PlayAmbienceSound("Amb",1f,0,0);



		// Camera follow is off while the UI leaves and the walk begins, and it comes back on one
		// second after PlayerAutoMove01.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		deathBallRener.enabled = false;
		deathBallShadowRener.enabled = false;
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		// Sent with DontRequireReceiver, so a player without a SpawnShadow handler is skipped
		// silently. The same holds for every other message sent this way below.
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		playerCtrl.OrbDefault();
		yield return new WaitForSeconds(1f);
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		yield return new WaitForSeconds(1f);
		ChangeCameraTarget01();
		yield return new WaitForSeconds(1f);
		// Snaps the player's x to 0.3, the default camera minimum, while the camera holds
		// cameraPoint01. The second walk then heads to x 0.911.
		playerTrans.position = playerTrans.position  = new Vector3(	0.3f,
		                                                           	playerTrans.position.y,
		                                                          	playerTrans.position.z
		                                                          	);
		yield return new WaitForSeconds(0.7f);
		PlayerAutoMove02();
		yield return new WaitForSeconds(1.8f);
		ChangeCameraTarget02();
		yield return new WaitForSeconds(1.5f);
		// PrincessCut runs as its own coroutine, and Start finishes here.
		StartCoroutine(PrincessCut());
	}

	/// <summary>
	/// Plays the victory track only when the music setting is 1.
	/// </summary>
	public virtual void VictoryMusic(){
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Victory",1f,0,0);
	}

 	// Update is called once per frame
	public virtual void Update () {
		// While the player moves in x, each camera limit steps toward its default at 0.8 units per
		// second. For example, a minimum of 0.9 reaches 0.3 after 0.75 s of movement (0.6 / 0.8).
		// Standing still pauses the easing.
		if(toDefault == true && playerCtrl.movement.x !=0){
			if(cameraCtrl.minPos.x > defaultPosMinX)
				cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			if(cameraCtrl.maxPos.x < defaultPosMaxX)
				cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			// The clamps run after the step, so a one-frame overshoot is undone. A limit that
			// already lies beyond its default is also snapped straight to it.
			if(cameraCtrl.minPos.x <= defaultPosMinX)
				cameraCtrl.minPos.x = defaultPosMinX;
			if(cameraCtrl.maxPos.x >= defaultPosMaxX)
				cameraCtrl.maxPos.x = defaultPosMaxX;
		}

		// Moves the ball along x by deathBallRunSpeed times deltaTime, which keeps the speed
		// independent of frame rate. DeathBallCut clears the flag 4 s after setting it.
		if(deathBallRun){
			deathBallTrans.position = deathBallTrans.position  = new Vector3(	deathBallTrans.position.x + Time.deltaTime * deathBallRunSpeed,
			                                                                	deathBallTrans.position.y,
			                                                                	deathBallTrans.position.z
			                                                                	);
		}

		// The exit line is at x 2.179652, or at 2.096652 for 3/2, where the walls sit 0.083
		// further in.
		if(nextStage == true){
			if(playerTrans.position.x >= (screenRatio == "3/2" ? 2.179652f - 0.083f : 2.179652f)){
				StartCoroutine(NextStage());
				// Cleared right after starting, so the coroutine is started only once even though
				// Update keeps running.
				nextStage = false;
			}
		}
	}

	/// <summary>
	/// Spawns one pooled enemy at the wall away from the player, at a random z between the up and
	/// down walls. About 90% of rolls give "Enemy03_2" and 10% give "Enemy03".
	/// </summary>
	public virtual void SpawnEnemy_W01(){
		float randomForMonster = Random.value;
		// A player at or left of waveLocation gets the enemy at the right wall, and the next block
		// handles at or right. An exact tie passes both tests, so two enemies spawn from the same
		// roll.
		if(playerTrans.position.x <= waveLocation.position.x){
			if(randomForMonster <0.9f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(	enemy03_2Prefab,
			                                                                    		new Vector3(
			                                                                    			boundryRight.position.x,
				                                                              				0.1981766f,
			                                                              				Random.Range(boundryUp.position.z,boundryDown.position.z)),
			                                                              				Quaternion.identity
			                                                              				);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(	enemy03Prefab,
			                                                       	new Vector3(
			                                                       		boundryRight.position.x,
				                                              			0.1981766f,
			                                               				Random.Range(boundryUp.position.z,boundryDown.position.z)),
			                                               				Quaternion.identity
			                                               				);
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(randomForMonster <0.9f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(	enemy03_2Prefab,
			                                                                    		new Vector3(
			                                                                    			boundryLeft.position.x,
				                                                              				0.1981766f,
			                                                              				Random.Range(boundryUp.position.z,boundryDown.position.z)),
			                                                              				Quaternion.identity
			                                                              				);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(	enemy03Prefab,
			                                                       	new Vector3(
			                                                       		boundryLeft.position.x,
				                                              			0.1981766f,
			                                               				Random.Range(boundryUp.position.z,boundryDown.position.z)),
			                                               				Quaternion.identity
			                                               				);
		}
	}

	/// <summary>
	/// The four quarter ranges of the roll pair up. Both ranges below 0.5 spawn Enemy03_2 and both
	/// from 0.5 up spawn Enemy03, an even split. For example, a roll of 0.62 falls in the third
	/// range and spawns Enemy03 at the right wall when the player is left of waveLocation.
	/// </summary>
	public virtual void SpawnEnemy_W02(){
		float randomForMonster = Random.value;
		if(playerTrans.position.x <= waveLocation.position.x){
			if(randomForMonster >= 0f && randomForMonster < 0.25f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.25f && randomForMonster < 0.5f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.5f && randomForMonster < 0.75f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(randomForMonster >= 0f && randomForMonster < 0.25f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.25f && randomForMonster < 0.5f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.5f && randomForMonster < 0.75f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
	}

	/// <summary>
	/// Uses the same selection and side rule as SpawnEnemy_W02, step for step.
	/// </summary>
	public virtual void SpawnEnemy_W03(){
		float randomForMonster = Random.value;
		if(playerTrans.position.x <= waveLocation.position.x){
			if(randomForMonster >= 0f && randomForMonster < 0.25f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.25f && randomForMonster < 0.5f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.5f && randomForMonster < 0.75f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(randomForMonster >= 0f && randomForMonster < 0.25f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.25f && randomForMonster < 0.5f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(randomForMonster >= 0.5f && randomForMonster < 0.75f)enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
	}

	/// <summary>
	/// Ends the stage. It starts the fade, saves progress, stores which bonus scene name goes under
	/// "LoadLevel", then after 0.4 s clears PublicPool and loads the "Loading" scene.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadLevel(){
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		// Marks the section as done only the first time; an existing key is left as it is.
		if(!ES2.Exists("Section08Done"))ES2.Save(1, "Section08Done");
		if(stageProgress < 33)ES2.Save(33, "Stage");
		int num;
		// The bonus choice alternates from run to run. With no saved key, the first pick is
		// random: Random.Range with int bounds 1 and 3 returns 1 or 2. A 1 stores "Bonus2" and
		// saves 2, so the next call takes the else branch, stores "Bonus1" and saves 1 again.
		if(!ES2.Exists("BonusLevel"))num = Random.Range(1,3);
		else num = ES2.Load<int>("BonusLevel");
		if(num == 1){
			ES2.Save(2, "BonusLevel");
			ES2.Save("Bonus2", "LoadLevel");
		}else{
			ES2.Save(1, "BonusLevel");
			ES2.Save("Bonus1", "LoadLevel");
		}
		yield return new WaitForSeconds(0.3f);
		// Empties PublicPool before the scene change, 0.3 s into the fade.
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Applies the same never-backwards rule as LoadLevel without leaving the scene.
	/// </summary>
	public virtual void SaveStageProgress(){
		if(stageProgress < 33)ES2.Save(33, "Stage");
	}

	/// <summary>
	/// Uses the same fade and pool cleanup as LoadLevel, but saves nothing and reloads scene "32".
	/// </summary>
	public virtual System.Collections.IEnumerator RestartLevel(){
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("32");
	}

	public virtual void Wave01Stop(){
		wave01_start = false;
		wave01 = false;
	}
	public virtual void Wave02(){
		wave02 = true;
	}

	/// <summary>
	/// Shows the finger and arrow prompt, arms toDefault and resets the total and kill counters on
	/// GameLogic. For 3/2, 4/3 and 16/9 it sets the camera limits straight back to 0.3 and 1.7,
	/// which leaves Update nothing to ease. For 19.5/9 it sets only the defaults and walls, so
	/// Update widens the camera limits gradually as the player moves.
	/// </summary>
	public virtual void Default(){
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "4/3"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                          	boundryLeft.position.z
			                                                          	);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                          	boundryLeft.position.z
			                                                          	);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                            boundryRight.position.z
			                                                            	);
		}else if (screenRatio == "19.5/9"){
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 1.543f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	defaultPosMinX - 0.157f - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(	defaultPosMaxX + 0.157f + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	/// <summary>
	/// Performs the same steps as Default, in the same order.
	/// </summary>
	public virtual void Default02(){
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "4/3"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                          	boundryLeft.position.z
			                                                          	);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}else if (screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 1.7f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	cameraCtrl.minPos.x - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                          	boundryLeft.position.z
			                                                          	);
			boundryRight.position = boundryRight.position  = new Vector3(	cameraCtrl.maxPos.x + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                            boundryRight.position.z
			                                                            	);
		}else if (screenRatio == "19.5/9"){
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 1.543f;
			boundryLeft.position = boundryLeft.position  = new Vector3(	defaultPosMinX - 0.157f - 0.5285f,
			                                                           	boundryLeft.position.y,
			                                                           	boundryLeft.position.z
			                                                           	);
			boundryRight.position = boundryRight.position  = new Vector3(	defaultPosMaxX + 0.157f + 0.5285f,
			                                                             	boundryRight.position.y,
			                                                             	boundryRight.position.z
			                                                             	);
		}
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	/// <summary>
	/// Walk target at x 0.0737, on the player's start z. Both auto-moves pass false as the
	/// direction argument.
	/// </summary>
	public virtual void PlayerAutoMove01(){
		playerTrans.SendMessage("AutoMoveTarget", new Vector3(0.07369385f,0.1981766f,-0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void PlayerAutoMove02(){
		playerTrans.SendMessage("AutoMoveTarget", new Vector3(0.911f,0.1981766f,-0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Takes control away and sends the player toward x 99, far past the right wall. It then asks
	/// the player to save HP and starts LoadLevel after 1 s.
	/// </summary>
	public virtual System.Collections.IEnumerator NextStage(){
		// Sent without DontRequireReceiver, so Unity logs an error if MovePad has no CtrlFalse
		// handler.
		movePad.SendMessage("CtrlFalse");
		playerTrans.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.SendMessage("AutoMoveTarget", new Vector3(99,0.1981766f,playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1f);
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// The three camera-point methods differ only in the target. Each one turns clamp and offset
	/// off and sets smoothing to 4.
	/// </summary>
	public virtual void ChangeCameraTarget01(){
		cameraCtrl.enable = true;
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	public virtual void ChangeCameraTarget02(){
		cameraCtrl.enable = true;
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	
	public virtual void ChangeCameraTarget03(){
		cameraCtrl.enable = true;
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint03;
	}

	/// <summary>
	/// Unlike the point targets, this keeps clamp on while the camera follows the boss.
	/// </summary>
	public virtual void ChangeBossTarget(){
		cameraCtrl.enable = true;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = bossTrans;
	}
	
	/// <summary>
	/// Returns the camera to the player with clamp and offset back on. Smoothing keeps its previous
	/// value, which is 4 after any of the change methods, for one second and then becomes 5.
	/// </summary>
	public virtual System.Collections.IEnumerator RecoverCameraTarget(){
		cameraCtrl.enable = true;
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1f);
		cameraCtrl.smooth = 5;
	}

	public virtual void UIIn(){
		UIAnim.Play("UIIn");
	}
	public virtual void UIOut(){
		UIAnim.Play("UIOut");
	}

	public virtual void CtrlTrue(){
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void CtrlFalse(){
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Boss intro timeline. At 0.43 s the camera shakes with two sounds. At 2.1 s the boss bar, the
	/// camera return and the UI come in. At 2.4 s the player and the boss are released together.
	/// </summary>
	public virtual System.Collections.IEnumerator BossStart(){

		StartCoroutine(boss.BossStartAnim());

		yield return new WaitForSeconds(0.43f);
		cameraShakeAnim.Play("shakeMonsterCallShort");
		AudioController.Play("WitchMagic");
		AudioController.Play("DeathBossLaugh");
		yield return new WaitForSeconds(1.67f);

		BossBarIn();
		StartCoroutine(RecoverCameraTarget());


		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.3f);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		boss.CanMove();

	}

	/// <summary>
	/// Runs after the score panel. It ends the victory pose, shows the boss box, brings the UI back
	/// and returns control. After 2.04 s of waits it calls Default and arms nextStage, so Update
	/// then waits for the player to walk past the exit line.
	/// </summary>
	public virtual System.Collections.IEnumerator ScoreFinish(){
		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopVictory();
		StartCoroutine(bossBoxRoot.ShowBox());
		yield return new WaitForSeconds(0.84f);
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.3f);
		playerCtrl.StopVictory();
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		Default();
		nextStage = true;
	}

	/// <summary>
	/// For 4/3 the bar is also scaled to 0.226 and placed further left. Every other ratio keeps the
	/// bar's scale and uses a single position.
	/// </summary>
	public virtual void BossBarIn(){
		if(screenRatio == "4/3"){
			bossBarTrans.localScale = new Vector3(0.226f,0.226f,0.226f);
			bossBarTrans.position = new Vector3(0.45f,3.759f,0.031f);
		}else{
			bossBarTrans.position = new Vector3(0.647f,3.726f,0.031f);
		}
	}
	/// <summary>
	/// Moves the bar 10 units up rather than hiding it, and each call adds another 10.
	/// </summary>
	public virtual void BossBarOut(){
		bossBarTrans.position = bossBarTrans.position + new Vector3(0,10,0);
	}

	/// <summary>
	/// Scripted reveal with about 25 s of waits that ends by starting BossStart. Because
	/// princessRoot and the turning object are destroyed along the way, the sequence relies on the
	/// scene as loaded.
	/// </summary>
	public virtual System.Collections.IEnumerator PrincessCut(){
		// Stops tweens on this object first, so an earlier tween cannot keep calling the alpha
		// setters alongside the new ones.
		iTween.Stop(gameObject);
		// Each ValueTo calls the named method on this object with the tweened value as it runs.
		// Princess01 fades from 1 to 0 while princess02 fades from 0 to 1 over princessFadeTime,
		// and the shadows follow 0.2 s later.
		iTween.ValueTo(gameObject,new Hashtable{{"from",1},{"to",0},{"time",princessFadeTime},{"onupdate","UpdatePrincess01Alpha"},{"easetype",princessFadeType}});
		iTween.ValueTo(gameObject,new Hashtable{{"from",0},{"to",1},{"time",princessFadeTime},{"onupdate","UpdatePrincess02Alpha"},{"easetype",princessFadeType}});
		yield return new WaitForSeconds(0.2f);
		iTween.ValueTo(gameObject,new Hashtable{{"from",1},{"to",0},{"time",princessFadeTime},{"onupdate","UpdateShadow01Alpha"},{"easetype",princessFadeType}});
		iTween.ValueTo(gameObject,new Hashtable{{"from",0},{"to",1},{"time",princessFadeTime},{"onupdate","UpdateShadow02Alpha"},{"easetype",princessFadeType}});
		yield return new WaitForSeconds(2f);
		iTween.ValueTo(gameObject,new Hashtable{{"from",0},{"to",1},{"time",princessFadeTime},{"onupdate","UpdateSmileAlpha"},{"easetype",princessFadeType}});
		yield return new WaitForSeconds(1f);
		((Animation)((GameObject)princess02Sprite.gameObject).GetComponent(typeof(Animation))).Play("PrincessLaugh");
		AudioController.Play("FakeLaugh");
		yield return new WaitForSeconds(1.6f);
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(0.2f);
		// Spawns the pooled Marvel effect offset from the player and forces its x scale to 1, so a
		// mirrored pooled instance comes back unmirrored. The pool despawns it after 1 s.
		marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab,playerTrans.position + new Vector3(0.1f,0.15f,0.07f),Quaternion.identity);
		marvelInstance.localScale = marvelInstance.localScale = new Vector3(1,
		                                                                            marvelInstance.localScale.y,
		                                                                            	marvelInstance.localScale.z);
		PoolManager.Pools["PublicPool"].Despawn(marvelInstance,1f);
		yield return new WaitForSeconds(0.6f);
		playerTrans.gameObject.SendMessage("GetCane", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.4f);
		// The magic flash uses a fixed world position rather than the player's, and the pool
		// despawns it after 0.55 s.
		magicFlashInstance = PoolManager.Pools["GamePool"].Spawn(magicFlashPrefab,new Vector3(0.9976206f,0.3887475f,-0.1994043f),Quaternion.identity);
		PoolManager.Pools["GamePool"].Despawn(magicFlashInstance,0.55f);
		AudioController.Play("Flare");
		yield return new WaitForSeconds(0.7f);
		gl.ScreenFlash03();
		AudioController.Play("Flare2");
		yield return new WaitForSeconds(0.7f);
		ChangeCameraTarget02();
		yield return new WaitForSeconds(1f);
		playerTrans.gameObject.SendMessage("StopCane", SendMessageOptions.DontRequireReceiver);
		// Princess02 and the smile are hidden at once rather than tweened, just before the turning
		// animation is shown.
		princess02Sprite.color = princess02Sprite.color = new Color(	princess02Sprite.color.r,
		                                                             	princess02Sprite.color.g,
		                                                             	princess02Sprite.color.b,
		                                                             	0
		                                                             	);
		smileSprite.color = smileSprite.color = new Color(smileSprite.color.r,
		                                                           			smileSprite.color.g,
		                                                           			smileSprite.color.b,
		                                                           			0
		                                                           			);
		princessTurnRender.enabled = true;
		princessTurnAnim.Play("Turn1");
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		AudioController.Play("FakeBreak");
		yield return new WaitForSeconds(3.2f);
		princessTurnAnim.Stop("Turn1");
		princessTurnAnim.Play("Turn2");
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		AudioController.Play("FakeBreak");
		yield return new WaitForSeconds(2.905f);
		// Playing SuperShake at speed 0.9 makes it run about 11% longer than its clip length (1 /
		// 0.9).
		cameraShakeAnim["SuperShake"].speed = 0.9f;
		cameraShakeAnim.Play("SuperShake");
		AudioController.Play("CutCall");
		yield return new WaitForSeconds(1.275f);
		AudioController.Play("Flare2");
		AudioController.Play("DeathBossCall");
		gl.ScreenFlash03();
		Destroy(princessRoot);
		Destroy(princessTurnAnim.gameObject);
		// The boss appears as the princess objects are removed. The boss track starts only when
		// the music setting is 1.
		StartCoroutine(boss.ShowBoss());
		clothPieceRender.enabled = true;
		crownRender.enabled = true;
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Boss",1f,0,0);
		yield return new WaitForSeconds(0.5f);
		cameraShakeAnim.Stop("SuperShake");
		cameraShakeAnim.Play("shakeMonsterCallShort");
		yield return new WaitForSeconds(3f);
		ChangeCameraTarget03();
		yield return new WaitForSeconds(1f);
		blackKnightRootAnim.Play("BlackKnightFly");
		blackKnightAnim.Play("Fly");
		AudioController.Play("Fly");
		yield return new WaitForSeconds(3.3f);
		AudioController.Play("Fly");
		yield return new WaitForSeconds(0.91f);
		// The black knight root is destroyed 4.21 s after its flight starts (3.3 + 0.91).
		Destroy(blackKnightRootAnim.gameObject);
		// The camera moves to the boss, with clamp on, 0.5 s before BossStart.
		ChangeBossTarget();
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(BossStart());
	}

	/// <summary>
	/// Timed defeat sequence with 10.2 s of waits. It fades the music when music is on, shows the
	/// ball and steps through its clips "02" to "05", then runs the ball along x. It then returns
	/// the camera, starts the player's victory and finally the score panel.
	/// </summary>
	public virtual System.Collections.IEnumerator DeathBallCut(){
		if(gl.musicTrigger == 1)
			AudioController.StopMusic(3f);
		deathBallRener.enabled = true;
		deathBallShadowRener.enabled = true;
		yield return new WaitForSeconds(1.5f);
		deathBallAnim.Play("02");
		yield return new WaitForSeconds(2f);
		deathBallAnim.Play("03");
		AudioController.Play("CutMarvel");
		yield return new WaitForSeconds(1f);
		deathBallAnim.Play("04");
		AudioController.Play("CutMarvel2");
		yield return new WaitForSeconds(1.2f);
		AudioController.Play("CutRun");
		deathBallAnim.Play("05");
		// Sets a negative x scale of magnitude 0.0008843597, which mirrors the ball just before
		// deathBallRun starts moving it.
		deathBallTrans.localScale = deathBallTrans.localScale = new Vector3(	-0.0008843597f,
		                                                                   	 	deathBallTrans.localScale.y,
		                                                                    	deathBallTrans.localScale.z
		                                                                    	);
		deathBallRun = true;
		yield return new WaitForSeconds(2f);
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(1f);
		StartCoroutine(playerCtrl.Victory());
		yield return new WaitForSeconds(1f);
		// Hides and stops the ball, and ends the Update movement 4 s after it began.
		deathBallRener.enabled = false;
		deathBallShadowRener.enabled = false;
		deathBallAnim.Stop();
		deathBallRun = false;
		yield return new WaitForSeconds(0.5f);
		// Started by name through the ScorePanel's own StartCoroutine. The coroutine therefore
		// belongs to that component and is unaffected if this one stops its coroutines.
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// iTween callback. It keeps the sprite's rgb and replaces only alpha with the tweened value,
	/// which runs between 0 and 1. The four setters below do the same for their own sprites.
	/// </summary>
	public virtual void UpdatePrincess01Alpha(float alpha){
		princess01Sprite.color = princess01Sprite.color = new Color(princess01Sprite.color.r,
		                                                         	princess01Sprite.color.g,
		                                                         	princess01Sprite.color.b,
		                                                         	alpha
		                                                         	);
	}

	public virtual void UpdatePrincess02Alpha(float alpha){
		princess02Sprite.color = princess02Sprite.color = new Color(	princess02Sprite.color.r,
		                                                             	princess02Sprite.color.g,
		                                                             	princess02Sprite.color.b,
		                                                             	alpha
		                                                             	);
	}

	public virtual void UpdateShadow01Alpha(float alpha){
		shadow01Sprite.color = shadow01Sprite.color = new Color(	shadow01Sprite.color.r,
		                                                        	shadow01Sprite.color.g,
		                                                         	shadow01Sprite.color.b,
		                                                         	alpha
		                                                         	);
	}
	
	public virtual void UpdateShadow02Alpha(float alpha){
		shadow02Sprite.color = shadow02Sprite.color = new Color(shadow02Sprite.color.r,
		                                                           	shadow02Sprite.color.g,
		                                                           	shadow02Sprite.color.b,
		                                                           	alpha
		                                                           	);
	}

	public virtual void UpdateSmileAlpha(float alpha){
		smileSprite.color = smileSprite.color = new Color(	smileSprite.color.r,
		                                                  	smileSprite.color.g,
		                                                  	smileSprite.color.b,
		                                                  	alpha
		                                                  	);
		}

	/// <summary>
	/// Swapped by KOBG: the regular background is switched off while the KO overlay is shown, then
	/// restored.
	/// </summary>
	public GameObject BG1Obj;
	public GameObject KOObj;

	public Animation KOAnim;
	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;
	
	/// <summary>
	/// Full-screen flash that KOBG toggles between black and white for a few scaled hundredths of a
	/// second.
	/// </summary>
	public Renderer flashRender;
	public tk2dSprite flashSprite;
	public Transform KOBGTrans;


	/// <summary>
	/// KO flash played in slow motion. WaitForSeconds counts scaled time, so with Time.timeScale at
	/// 0.15 each 0.01 s flash lasts about 0.067 s of real time. The whole 0.51 s of scaled waits
	/// takes about 3.4 s.
	/// </summary>
	public virtual System.Collections.IEnumerator KOBG(){
		// One frame passes between stopping the player's slow motion and calling
		// canSlowMotionFalse. canSlowMotionTrue at the end pairs with that call, one frame after
		// timeScale is back to 1.
		playerCtrl.SlowMotionStop();
		yield return null;
		playerCtrl.canSlowMotionFalse();
		BG1Obj.SetActive(false);
		KOObj.SetActiveRecursively(true);
		// Background scale per ratio. 19.5/9 stretches x to 0.22, 4/3 stretches y to 0.222681, and
		// 16/9 and 3/2 use 0.181658 on all axes. Any other ratio keeps the current scale.
		if(gl.screenRatio == "16/9" || gl.screenRatio == "3/2")KOBGTrans.localScale = new Vector3(0.181658f,0.181658f,0.181658f);
		else if(gl.screenRatio == "19.5/9")KOBGTrans.localScale = new Vector3(0.22f,0.181658f,0.181658f);
		else if(gl.screenRatio == "4/3")KOBGTrans.localScale = new Vector3(0.181658f,0.222681f,0.181658f);
		
		Time.timeScale = 0.15f;
		// UIOut runs 7 times faster to offset the slowdown: 7 × 0.15 = 1.05, close to its normal
		// real-time pace. Both the time scale and this speed are restored near the end.
		UIAnim["UIOut"].speed = 7;

		flashRender.enabled = true;
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;

		text01Render.enabled = true;
		text02Render.enabled = true;
		// Stopping all three text clips first restarts the KO text cleanly each time KOBG runs.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		// The text positions are reset before the clips play, so each run starts from the same
		// layout.
		text01Trans.localPosition = new Vector3(-0.102f,-0.016f,-0.029f);
		text02Trans.localPosition = new Vector3(0.1f,0.049f,-0.029f);

		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		yield return new WaitForSeconds(0.4f);
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		yield return new WaitForSeconds(0.02f);

		flashRender.enabled = true;
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		
		flashRender.enabled = false;
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		KOObj.SetActiveRecursively(false);
		BG1Obj.SetActive(true);
		// Restores normal time and the UIOut speed before the final frame wait.
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
		yield return null;
		playerCtrl.canSlowMotionTrue();
	}

	public virtual void Main () {}

}
