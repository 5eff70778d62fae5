/*
 * Drives one stage from intro to exit. Awake loads and creates the player and ride prefabs for the
 * current outfit and caches scene objects. The Start coroutine then plays a timed intro and sets
 * wave0. Update runs up to four enemy waves: on its first frame each wave places the boundary
 * transforms around a trigger and clamps the camera. It then spawns pooled enemies every 0.3
 * seconds under caps read from GameLogic counters, and ends through Default or Default02, which
 * widen the range again and zero those counters. After the last wave the trader and shop sequence
 * plays, and walking past x 10.59 starts NextStage, which saves progress and loads the loading
 * scene.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;
using WellFired;

[System.Serializable]
public class Stage08Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start and compared as exact strings "3/2", "4/3", "16/9" and
	/// "19.5/9". Any other value skips every ratio-specific boundary and camera adjustment in this
	/// class.
	/// </summary>
	public string screenRatio;	

	/// <summary>
	/// Saved under the "LoadLevel" key by LoadLevel just before the "Loading" scene is opened.
	/// </summary>
	public string nextLevelName;
	private AudioController thisAudio;	
	/// <summary>
	/// Set when the last wave ends. Update then waits for the player to reach x 10.59, starts
	/// NextStage once and clears the flag.
	/// </summary>
	private bool nextStage = false;
	
	//WaveControl
	public bool cutStart = false;
	/// <summary>
	/// Each public waveN flag means that wave is running. Its private _start partner stays true
	/// until the wave's one-time setup has run, so setup happens only on the first active frame and
	/// a finished wave can't be triggered again.
	/// </summary>
	public bool wave0 = false;
	private bool wave0_start = true;
	public bool wave01 = false;
	private bool wave01_start = true;
	public bool wave02 = false;
	private bool wave02_start = true;
	public bool wave03 = false;
	private bool wave03_start = true;
	private bool cut01_start = true;
	
	//Animation
	private Animation UIAnim;	
	public GameObject arrowObj;
	public GameObject fingerObj;

	public GameObject fadeObj;
	
	//Prefab control
	private GameObject 	playerPrefabObj;
	private Transform 	playerPrefab;
	private Transform 	playerTrans;
	private PlayerCtrl_Touch playerCtrl;	
	
	private GameObject 	playerRidePrefabObj;
	private Transform	playerRidePrefab;
	
	private Transform 	enemy01Prefab;
	private Transform 	enemyInstance;
	private Transform 	enemy03Prefab;
	private Transform 	enemy03_2Prefab;
	private Transform 	enemy04Prefab;
	private Transform 	bombEnemy01Prefab;
	private Transform 	wildEnemy01Prefab;
	private Transform 	wildEnemyInstance;
	private Transform 	bigEnemy01Prefab;
	private Transform 	bigEnemyInstance;
	
	private Transform 	friendPrefab;
	private Transform 	friendInstance01;
	private Transform 	friendInstance02;
	
	private Transform 	marvelPrefab;
	private Transform 	marvelInstance;	
		
	//Game control	
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	/// <summary>
	/// Spawn timer shared by all waves. Update adds Time.deltaTime while a wave is active and
	/// zeroes it at each 0.3 second check, so time left over from one wave carries into the next.
	/// </summary>
	public float time = 0;

    //Boundry
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	
	private Transform boundry01;
	private Transform boundry02;		
		
	//Trigger control
	private Transform wave0_Trigger;
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	/// <summary>
	/// Moved to the midpoint between the boundary transforms when each wave starts. The spawn
	/// methods compare the player's x to it to choose which boundary to spawn on.
	/// </summary>
	public  Transform waveLocation;
	public  Transform waveSpawnL;
	public  Transform waveSpawnR;	
	
	//Cut control
	public USSequencer cut01;
	
	//Cutscene - Die	
	public BoneAnimation boxEnemy01;
	public BoneAnimation boxEnemy02;
	public MeshRenderer  boxEnemy02_ShadowRender;
	
	private Transform boxEnemy01Trans;
	private Transform boxEnemy02Trans;	
	
	//Cutscene - Jump	
	public BoneAnimation grassEnemy01;
	public BoneAnimation grassEnemy02;
	public BoneAnimation grassEnemy03;
	public BoneAnimation grassEnemy04;
	public BoneAnimation grassEnemy05;
	public BoneAnimation grassEnemy06;
	
	//Camera Transform
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	//Camera control	
	private bool toDefault;	
	/// <summary>
	/// Camera limit targets after a wave, set by Default or Default02. While toDefault is true,
	/// Update eases cameraCtrl.minPos.x and maxPos.x toward them.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	//Enemy wave control	
	private bool spEnemy = false;
	/// <summary>
	/// Set only through PassiveEnemy(). It raises the wave02 cap from 14 to 15 and the wave03 cap
	/// from 19 to 20, and Update clears it when wave02 ends.
	/// </summary>
	private bool passiveEnemy = false;
	
	//Shop Control
	public ShopItems shopItems;
	public ShopItems shopItems02;
	public ShopWeapons	shopWeapons;
	
	//Trader Control	
	private bool traderSfx = true;
	public GameObject trader;
	public BoneAnimation traderAnim;	
	
	//Player Ride Control
	public Transform playerRidePos;
	
	//Enemy sfx control
	private bool query = true;
	/// <summary>
	/// One-shot position triggers: query, goblinSfx and traderSfx each start true and are cleared
	/// the first time the player passes their x threshold in Update, so each message goes out once.
	/// </summary>
	private bool goblinSfx = true;
	public GameObject kickEnemy;

	//Level control
	private bool loadLevel;
	
	//Level progress
	private int stageProgress;
		
	//Dialog
	private Transform dialogPrefab;
	/// <summary>
	/// Holds only the latest dialog bubble. Each Dialog method schedules that bubble's despawn
	/// right after spawning it, so older bubbles don't depend on this field being kept.
	/// </summary>
	private Transform dialogInstance;

	/// <summary>
	/// Transform.position returns a Vector3 copy, so x is changed on a local and the whole vector
	/// is written back. Assigning position.x directly would not compile.
	/// </summary>
	private static void SetPositionX(Transform target, float x)
	{
		Vector3 position = target.position;
		position.x = x;
		target.position = position;
	}

	/// <summary>
	/// Same copy, modify and assign pattern, but in the parent's space. The wave setup uses it
	/// because the trigger offsets are applied to local x values.
	/// </summary>
	private static void SetLocalPositionX(Transform target, float x)
	{
		Vector3 localPosition = target.localPosition;
		localPosition.x = x;
		target.localPosition = localPosition;
	}

	/// <summary>
	/// Awake runs before Start, so the player created at the end of this method already exists when
	/// Start finds it by the Player tag. Outfit 0 loads the default prefabs; any other value is
	/// appended to the path. For example, outfit 3 loads "Players/Outfit/Player_O3" and
	/// "Players/PlayerDragon/Outfit/PlayerDragon_O3".
	/// </summary>
	public void Awake()
	{		
		// Each tagged or named object looked up here must exist in the scene, since GetComponent
		// is called straight on the result of the find.
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		if (gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
			
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		if (gl.outfit == 0)
			playerRidePrefabObj = (GameObject)Resources.Load("Players/PlayerDragon/Hero/PlayerDragon");
		else
			playerRidePrefabObj = (GameObject)Resources.Load("Players/PlayerDragon/Outfit/PlayerDragon_O"+gl.outfit);
			
		playerRidePrefab = (Transform)playerRidePrefabObj.GetComponent(typeof(Transform));
		
		//Camera control
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
				
		//movePad control
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));

		//UI
		UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));		
		
		//Boundry
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));

		boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		
		//Trigger
		wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));

		//Spawn
		Instantiate(playerPrefab,new Vector3 (-0.6370365f,0.1981766f,-0.2959051f),Quaternion.identity);
		// playerRidePos must be assigned in the Inspector before Awake runs, because its position
		// is read here.
		Instantiate(playerRidePrefab,playerRidePos.position,Quaternion.identity);	
	}	

	// Use this for initialization	
    public IEnumerator Start ()
	{
	// The saved "Stage" value is kept so LoadLevel can raise it without ever lowering it. Start is
	// a coroutine: the intro below spreads 6 seconds of waits over many frames.
	stageProgress = ES2.Load<int>("Stage");
	screenRatio = gl.screenRatio;
	//Player
	playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
	playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
	
	//Prefab	
	enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy01"];
	enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03"];
	enemy03_2Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
	enemy04Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy04"];
	bombEnemy01Prefab = PoolManager.Pools["Enemy"].prefabs["BombEnemy01"];
	wildEnemy01Prefab = PoolManager.Pools["Enemy"].prefabs["WildEnemy01"];
	
	marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
	
	dialogPrefab = PoolManager.Pools["PublicPool"].prefabs["Dialog"];
	
	//Cutscene - Die
	boxEnemy01Trans = (Transform)boxEnemy01.GetComponent(typeof(Transform));
	boxEnemy02Trans = (Transform)boxEnemy02.GetComponent(typeof(Transform));
			
	// Worked values: for "4/3" and "16/9" the boundaries land at 0.29 - 0.5285 = -0.2385 and 7.01
	// + 0.5285 = 7.5385. "3/2" pulls each boundary in by 0.083, giving -0.1555 and 7.4555.
	// "19.5/9" narrows the camera range by 0.157 per side and adds it back, so its boundaries
	// match the 4/3 values; it also shifts the camera root 0.157 to the right.
	if (screenRatio == "3/2")
	{	
		//Camera		
		cameraCtrl.minPos.x = 0.29f;
		cameraCtrl.maxPos.x = 7.01f;	
		
		//Boundry
		SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f + 0.083f);
		SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f - 0.083f);
	
	}
	else if (screenRatio == "4/3")
	{		
		//Camera		
		cameraCtrl.minPos.x = 0.29f;
		cameraCtrl.maxPos.x = 7.01f;	
		
		//Boundry
		SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
		SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);			
	}
	else if (screenRatio == "16/9")
	{	
		//Camera		
		cameraCtrl.minPos.x = 0.29f;
		cameraCtrl.maxPos.x = 7.01f;	
		
		//Boundry
		SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
		SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);		
	}
	else if (screenRatio == "19.5/9")
	{
		//Camera		
		cameraCtrl.minPos.x = 0.447f;
		cameraCtrl.maxPos.x = 6.853f;
        
		//Boundry
		SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.157f - 0.5285f);
		SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.157f + 0.5285f);
		
		cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f,0f,0f);
	}

	   	//Music	
		if (gl.musicTrigger == 1)
			if(AudioController.IsPlaying("Forest") == false)
					AudioController.PlayMusic("Forest",1);
		// The forest track starts only if it isn't already playing, so a track that is still
		// running is not restarted. Ambience starts whenever sfxTrigger is 1.
		if (gl.sfxTrigger == 1)
			    AudioController.PlayAmbienceSound("Amb",1);
			
    //Camera
	cameraCtrl.enable = false;
   
	//Cutscene - Jump
	grassEnemy01.Play("Idle");
	grassEnemy02.Play("Idle02");
	grassEnemy03.Play("Idle");
	grassEnemy04.Play("Idle02");
	grassEnemy05.Play("Idle");
	grassEnemy06.Play("Idle02");
	
	//UI
	UIAnim.Play("UIOut");	
		
	// Intro timeline: camera follow stays off and the UI is out while the player auto-walks to a
	// fixed point. The camera then turns to cameraPoint01 for the box-enemy reaction, and the move
	// pad is enabled again at the end.
	yield return new WaitForSeconds(0.4f);
	
	PlayerAutoMove01();
	playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
	
	boxEnemy01.Play("Idle");
	boxEnemy02.Play("Idle02");	

	yield return new WaitForSeconds(2f);
	
	playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
	// Follow is switched back on only after the two second walk, and it is aimed at cameraPoint01
	// until RecoverCameraTarget returns it to the player.
	cameraCtrl.enable = true;
	ChangeCameraTarget01();
	
	yield return new WaitForSeconds(0.2f);	
				
	AudioController.Play("EnemyBox1");
	Dialog29();		
	yield return new WaitForSeconds(1.2f);	
	boxEnemy01.Play("Look");
	boxEnemy02.Play("Look02");	
	yield return new WaitForSeconds(0.7f);
	Marvel();
	Marvel02();
	AudioController.Play("EnemyBox2");
	yield return new WaitForSeconds(0.4f);	

	StartCoroutine(RecoverCameraTarget());
	UIAnim.Play("UIIn");

	// wave0 is set about 4.9 seconds into Start, so Update begins spawning while the box enemies
	// are still animating. Player input returns only 1.1 seconds later.
	wave0 = true;

	yield return new WaitForSeconds(0.5f);
	
	boxEnemy01.Play("Box01");
	boxEnemy02.Play("Box02");
	boxEnemy02_ShadowRender.enabled = false;
	yield return new WaitForSeconds(0.3f);
	AudioController.Play("EnemyRoar");	
	yield return new WaitForSeconds(0.3f);
	movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
    public void Update ()
	{		
	// Eases the camera limits toward the Default or Default02 targets at 0.8 units per second, and
	// only on frames with horizontal player movement. The limits are then clamped so they never
	// overshoot. For example, minPos.x at 3.0 with a target of 0.29 needs about 3.4 seconds of
	// walking. Any active wave sets toDefault back to false.
	if (toDefault == true)
	{
		if (playerCtrl.movement.x != 0)
		{
			if (cameraCtrl.minPos.x > defaultPosMinX)
				cameraCtrl.minPos.x -= Time.deltaTime*0.8f;
			if (cameraCtrl.maxPos.x < defaultPosMaxX)
				cameraCtrl.maxPos.x += Time.deltaTime*0.8f;
				
			if (cameraCtrl.minPos.x <= defaultPosMinX)										
				cameraCtrl.minPos.x = defaultPosMinX;
			if (cameraCtrl.maxPos.x >= defaultPosMaxX)				
				cameraCtrl.maxPos.x = defaultPosMaxX;									
		}
	}
		
		//Wave0 control	
	if (wave0 == true)
	{	
		toDefault = false;
		if (wave0_start == true)
		{
			// Worked example: with wave0_Trigger at local x 3.0 and ratio "4/3", the boundaries go
			// to 2.480283 and 4.044381. If their parent sits at the world origin, the camera is
			// clamped to 3.008783 through 3.515881. "3/2" moves each boundary 0.083 inward.
			// "19.5/9" keeps the boundaries and insets the camera by 0.68 and 0.655 instead.
			if (screenRatio == "3/2")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave0_Trigger.localPosition.x - 0.519717f + 0.083f);
				SetLocalPositionX(boundryRight, wave0_Trigger.localPosition.x + 1.044381f - 0.083f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}	
			else if (screenRatio == "4/3")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave0_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave0_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "16/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave0_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave0_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;		
			}
			else if (screenRatio == "19.5/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave0_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave0_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;		
			}
			
			//Wave Location
			SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2+boundryLeft.position.x);
			
			// The midpoint is (right - left) / 2 + left, so 2.480283 and 4.044381 give 3.262332.
			// Clearing the start flag here keeps this setup from repeating. The roar that follows
			// plays when Random.value is at most 0.5, about half the time.
			wave0_start = false;
			
			float enemyRoar = Random.value;
			if (enemyRoar <= 0.5f)		
			AudioController.Play("EnemyRoar");
		}
		// At most one enemy spawns per 0.3 second check, and only while gl.totleCount is under 10
		// and gl.enemyCount is under 3.
		time += Time.deltaTime;
		//Spawn Enemy
		if (time >= 0.3f)
		{
			if (gl.totleCount < 10 && gl.enemyCount < 3)			
			SpawnEnemy_W01();

			time = 0;
		}

		//Wave Control
		if (gl.totleCount >= 10 && gl.killCount >= 10)
		{
			// The wave ends only after totleCount and killCount have both reached 10. Default02
			// then restores the mid-stage camera range and zeroes both counters, so the next wave
			// counts from 0.
			wave0 = false;	
			Default02();
		}
		
	}

		//Cut scene
	if(cutStart == false)
	{
			// wave01 starts when the player's x reaches wave01_Trigger, but only while no cut
			// scene is flagged, wave01, wave02 and wave03 are all idle, and wave01 has never
			// started. wave0 is not part of this check.
			if(wave01 == false && wave02 == false && wave03 == false && wave01_start == true)	
			if (playerTrans.position.x >= wave01_Trigger.position.x)
			{
				wave01 = true;
			}
	}
		
		//Wave01 Control
	if (wave01 == true)
	{	
		toDefault = false;
		if (wave01_start == true)
		{
			if (screenRatio == "3/2")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f + 0.083f);
				SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f - 0.083f);

		        //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}	
			else if (screenRatio == "4/3")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
						else if (screenRatio == "16/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;		
			}
						else if (screenRatio == "19.5/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;		
			}
			
			//Wave Location
			SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2+boundryLeft.position.x);
		
		// The only grass ambush started during wave01. About 3.4 seconds later it sets spEnemy,
		// which raises the spawn cap below.
		StartCoroutine(GrassEnemy03());
		
		wave01_start = false;
		
		float enemyRoar = Random.value;
		if (enemyRoar <= 0.5f)		
		AudioController.Play("EnemyRoar");		
		
		}
			
		// Caps are 11 total with fewer than 4 present, or 12 once spEnemy is set. The wave ends
		// only when totleCount and killCount both reach 12.
		time += Time.deltaTime;
		//Spawn Enemy
		if (time >= 0.3f)
		{
			if (spEnemy == true)
			{
				if (gl.totleCount < 12 && gl.enemyCount < 4)
				SpawnEnemy_W01();
			}
			else if (gl.totleCount < 11 && gl.enemyCount < 4)
			SpawnEnemy_W01();
			
			time = 0;
		}

		//Wave Control
		if (gl.totleCount >= 12 && gl.killCount >= 12)
		{
			wave01 = false;	
			Default02();							
		}
	}	
		
		//Lock moving direction	
	if (query == true)
	{
		// Fixed world x thresholds along the stage: 5.15892 sends Query to the player, 5.75 starts
		// the goblin sound on kickEnemy and 8.73 sends CanSfx to the trader.
		if (playerTrans.position.x >= 5.15892f)
		{
		query = false;	
		playerTrans.gameObject.SendMessage("Query",SendMessageOptions.DontRequireReceiver);
		}
	}

	if (goblinSfx == true)
	{
		if (playerTrans.position.x >= 5.75f)
		{
		goblinSfx = false;
		kickEnemy.SendMessage("GoblinSfxStart",SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	if (traderSfx == true)
	{
		if (playerTrans.position.x >= 8.73f)
		{
		traderSfx = false;
		trader.SendMessage("CanSfx",SendMessageOptions.DontRequireReceiver);	
		}
	}
	
		//Wave02 Control
    if (wave02 == true)
	{
		// Update has no position check for wave02; it starts only when Wave02() is called. Its
		// first-frame setup then matches the other waves, centred on wave02_Trigger.
		toDefault = false;
		if (wave02_start == true)
		{
			if (screenRatio == "3/2")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f + 0.083f);
				SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f - 0.083f);

		        //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}	
			else if (screenRatio == "4/3")
			{		
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "16/9")
			{		
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;	
			}
			else if (screenRatio == "19.5/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;		
			}
			
			//Wave Location
			SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2+boundryLeft.position.x);
			
			wave02_start = false;
			
			float enemyRoar = Random.value;
			if (enemyRoar <= 0.5f)		
			AudioController.Play("EnemyRoar");				
		}
			
		// Caps are 14 total, or 15 after PassiveEnemy() has been called, with fewer than 4 present
		// in both cases.
		time += Time.deltaTime;
		//Spawn Enemy
		if (time >= 0.3f)
		{
			if (passiveEnemy == true)
			{
				if (gl.totleCount < 15 && gl.enemyCount < 4)
				SpawnEnemy_W02();				
			}
			else if (gl.totleCount < 14 && gl.enemyCount < 4)
			SpawnEnemy_W02();
			
			time = 0;
		}

		//Wave Control
		if (gl.totleCount >= 15 && gl.killCount >= 15)
		{
			// wave02 ends with Default, the full-width range up to x 10.16, rather than Default02.
			// Clearing passiveEnemy means wave03 starts with the lower cap of 19 unless
			// PassiveEnemy() is called again.
			wave02 = false;	
			Default();
		
			StartCoroutine(Dialog36());
			
			passiveEnemy = false;
		}
	}
		
	//Cut scene
	if (cutStart == false)
	{
		// Same gate as wave01, using wave03's own trigger and start flag.
		if (wave01 == false && wave02 == false && wave03 == false && wave03_start == true)	
		if (playerTrans.position.x >= wave03_Trigger.position.x)
		{
			wave03 = true;
		}
	}
			
		//Wave03 Control
	if (wave03 == true)
	{	
		toDefault = false;
		if (wave03_start == true)
		{
			if (screenRatio == "3/2")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f + 0.083f);
				SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f - 0.083f);

		        //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}	
			else if (screenRatio == "4/3")
			{		
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "16/9")
			{		
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;	
			}
			else if (screenRatio == "19.5/9")
			{
				//Boundry Trigger
				SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
				SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);

		          //Camera control
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;				
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;		
			}
			
			//Wave Location
			SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2+boundryLeft.position.x);
			
			wave03_start = false;
			
			float enemyRoar = Random.value;
			if (enemyRoar <= 0.5f)		
			AudioController.Play("EnemyRoar");										
		}
			
		time += Time.deltaTime;
		//Spawn Enemy
		if (time >= 0.3f)
		{
			if (passiveEnemy == true)
			{
				if (gl.totleCount < 20 && gl.enemyCount < 4)
				SpawnEnemy_W03();
			}				
			else if (gl.totleCount < 19 && gl.enemyCount < 4)
			SpawnEnemy_W03();
			
			time = 0;
		}

		//Wave Control
		if (gl.totleCount >= 20 && gl.killCount >= 20)
		{
			// The last wave restores the full range, arms the exit check below and starts the
			// trader sequence. The exit itself waits until the player reaches x 10.59.
			wave03 = false;	
			Default();
			
			nextStage = true;
			StartCoroutine(TraderStand());
		}
	}
		
		//StageClear Cutscene
	if (nextStage == true)
	{
	  if(playerTrans.position.x >= 10.59f)
	  {
	  	StartCoroutine(NextStage());
		nextStage = false;
	  }
	}
		
	} //UpdateEnd	
		
	/// <summary>
	/// Spawns one enemy at the boundary on the far side of waveLocation from the player, at a
	/// random z between boundryUp and boundryDown. Both branches of the 0.9 roll spawn
	/// enemy01Prefab; the roll only decides which field keeps the reference. If the player's x
	/// equals waveLocation exactly, both blocks run and two enemies appear.
	/// </summary>
	public void SpawnEnemy_W01()
	{	
		float className = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{	
		if (className < 0.9f)		
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		}
			
		if (playerTrans.position.x >= waveLocation.position.x)
		{		
		if (className < 0.9f)		
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);			
		}
	}
	
	
	/// <summary>
	/// Uses the same side rule as SpawnEnemy_W01 and splits one random value into four equal bands.
	/// Below 0.25 gives a wild enemy, 0.25 to 0.5 gives enemy03_2, 0.5 to 0.75 gives enemy03, and
	/// the rest a bomb enemy. For example, a roll of 0.6 spawns enemy03.
	/// </summary>
	public void SpawnEnemy_W02()
	{
		float className = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{
		if (className < 0.25f)			
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.25f && className < 0.5f)
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.5f && className < 0.75f)
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(bombEnemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		}
		
		if (playerTrans.position.x >= waveLocation.position.x)
		{	
		if (className < 0.25f)		
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.25f && className < 0.5f)
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.5f && className < 0.75f)		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(bombEnemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		}		
	}
	
	/// <summary>
	/// Same four bands and side rule as SpawnEnemy_W02; only the calling wave and its caps differ.
	/// </summary>
	public void SpawnEnemy_W03()
	{
		float className = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{	
		if (className < 0.25f)			
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.25f && className < 0.5f)		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.5f && className < 0.75f)		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(bombEnemy01Prefab,new Vector3 (boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		}
			
		if (playerTrans.position.x >= waveLocation.position.x)
		{	
		if (className < 0.25f)		
		wildEnemyInstance = PoolManager.Pools["Enemy"].Spawn(wildEnemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else if (className >= 0.25f && className < 0.5f) 
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		else if (className >= 0.5f && className < 0.75f)		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		else
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(bombEnemy01Prefab,new Vector3 (boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);	
		}		
	}	

	/// <summary>
	/// Exit path: starts the fade and raises the saved "Stage" value to 9 only if it is lower, so
	/// replaying an earlier stage never lowers progress. It stores nextLevelName for the loading
	/// scene, then empties the public pool and changes scene 0.4 seconds after the fade starts.
	/// </summary>
	public IEnumerator LoadLevel()
	{			
	    loadLevel = true;	
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
			if (stageProgress < 9)
	   		ES2.Save(9,"Stage");
				
		//Next Level Pass
		ES2.Save(nextLevelName,"LoadLevel");		
	 	
		yield return new WaitForSeconds(0.3f);	
	
		PoolManager.Pools["PublicPool"].DespawnAll();
					
		yield return new WaitForSeconds(0.1f);
		
			//Level Loading	
		Application.LoadLevel("Loading");
	}
	
	
	/// <summary>
	/// Same fade and pool cleanup as LoadLevel, but it saves nothing and reloads the scene named
	/// "8" directly.
	/// </summary>
	public IEnumerator RestartLevel()
	{			
    loadLevel = true;
	fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
	yield return new WaitForSeconds(0.3f);	

	PoolManager.Pools["PublicPool"].DespawnAll();
				
	yield return new WaitForSeconds(0.1f);
		
	//Level Loading	
	Application.LoadLevel("8");
	}
	
		//Cut start control
	public void PlayCut()
	{
		// Stopping first makes the sequence restart from its beginning even when it is already
		// playing.
		cut01.Stop();	
		cut01.Play();			
	}
	
	public void StopCut()
	{
		cut01.Stop();			
	}	

	/// <summary>
	/// Only entry point for wave02; Update runs the wave's setup on its next frame.
	/// </summary>
	public void Wave02()
	{
		wave02 = true;	
	}		
	
		//Camera control
	public void Default()
	{
		// Ends a wave with the full-width range. It shows the finger and arrow prompt and sets
		// toDefault so Update eases the camera outward, while the boundaries jump straight to
		// their final x. For "4/3" the targets are 0.29 and 10.16, putting the boundaries at
		// -0.2385 and 10.6885. "19.5/9" uses 0.447 and 10.003 with a 0.157 margin, which lands on
		// the same boundary x. An unmatched ratio leaves the targets and boundaries as they were
		// but still zeroes the counters.
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;	
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		                 
		toDefault = true;
	
		if (screenRatio == "3/2")
		{	
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 10.16f;		
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 10.16f;		
		
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);		
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 10.16f;		
		
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);		
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 10.003f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}		
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	
	public void Default02()
	{
		// Same as Default but with a mid-stage right limit of 6.88 (6.723 for "19.5/9"), which
		// puts the right boundary at 7.4085 in both cases. Update calls it when wave0 or wave01
		// ends.
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;	
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);

		toDefault = true;
	
		if (screenRatio == "3/2")
		{	
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 6.88f;		
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		
		}
		else if (screenRatio == "4/3")
		{	
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 6.88f;		
		
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);		
		}
		else if (screenRatio == "16/9")
		{	
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 6.88f;		
		
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);		
		}
		else if (screenRatio == "19.5/9")
		{	
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 6.723f;
		
			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;		
	}
	
		//Player move
	public void PlayerAutoMove01()
	{
		// Sends a fixed walk target and a direction flag to the player. Start calls this while
		// camera follow is off.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);																															
	}																							
	
	/// <summary>
	/// Exit cut scene: it takes input away and sends the jump plus an auto-move target at x 99, so
	/// the player keeps moving right. It asks PlayerCtrl_Touch to save hp, then starts LoadLevel
	/// after one second.
	/// </summary>
	public IEnumerator NextStage()
	{
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("DragonJump",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Turns clamping and offset off and sets smooth to 4 while the camera follows cameraPoint01.
	/// RecoverCameraTarget restores the target, clamp and offset.
	/// </summary>
	public void ChangeCameraTarget01()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	/// <summary>
	/// Same settings aimed at cameraPoint02; TraderStand uses this one.
	/// </summary>
	public void ChangeCameraTarget02()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;	
		cameraCtrl.targetTrans = cameraPoint02;
	}	
	
	/// <summary>
	/// Target, clamp and offset are restored at once, but smooth keeps the cut-scene value 4 for
	/// one more second before it returns to 5.
	/// </summary>
	public IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1f);
		cameraCtrl.smooth = 5;
	}
	
	//UI control
	public void UIIn()
	{
		UIAnim.Play("UIIn");	
	}
	
	public void UIOut()
	{
		UIAnim.Play("UIOut");	
	}
	
	public void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);		
	}

	public void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);		
	}
	
	/// <summary>
	/// Grass ambush: the bush plays Look, the leaf sound follows 1.16 seconds later and the jump
	/// 2.24 seconds after that, 3.4 seconds in all. At that point a pooled enemy04 is spawned at
	/// the bush's x and z at a fixed height.
	/// </summary>
	public IEnumerator GrassEnemy()
	{
		grassEnemy01.Play("Look");
		yield return new WaitForSeconds(1.16f);
		
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);		
		grassEnemy01.Play("Jump");
		
		Transform trans = (Transform)((GameObject)grassEnemy01.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");
		
		// Even a 0.001 second wait resumes on a later frame, so FlipL and JumpAir reach the enemy
		// after the frame in which it was spawned.
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);		
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Mirrors GrassEnemy on the second bush with the "02" clips and FlipR, and also sets spEnemy
	/// once its enemy has jumped.
	/// </summary>
	public IEnumerator GrassEnemy02()
	{
		grassEnemy02.Play("Look02");
		yield return new WaitForSeconds(1.16f);
				
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);				
		grassEnemy02.Play("Jump02");
		
		Transform trans = (Transform)((GameObject)grassEnemy02.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");		
	
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);				
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
		spEnemy = true;
	}
	
	/// <summary>
	/// Starts two ambushes one second apart. Each takes 3.4 seconds to jump, so their enemies also
	/// appear one second apart.
	/// </summary>
	public IEnumerator SpawnGrassEnemy()
	{
		StartCoroutine(GrassEnemy());	
		yield return new WaitForSeconds(1f);			
		StartCoroutine(GrassEnemy02());
	}
	
	/// <summary>
	/// Same sequence as GrassEnemy on grassEnemy03. Update starts it when wave01 begins, so spEnemy
	/// becomes true about 3.4 seconds into that wave.
	/// </summary>
	public IEnumerator GrassEnemy03()
	{
		grassEnemy03.Play("Look");
		yield return new WaitForSeconds(1.16f);
		
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);		
		grassEnemy03.Play("Jump");
		
		Transform trans = (Transform)((GameObject)grassEnemy03.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");		
		
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);		
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
		spEnemy = true;
	}

	/// <summary>
	/// Uses the "02" clips and FlipR and, unlike GrassEnemy05 and GrassEnemy06, leaves spEnemy
	/// unchanged.
	/// </summary>
	public IEnumerator GrassEnemy04()
	{
		grassEnemy04.Play("Look02");
		yield return new WaitForSeconds(1.16f);
				
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);				
		grassEnemy04.Play("Jump02");
		
		Transform trans = (Transform)((GameObject)grassEnemy04.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");		
		
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);				
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator GrassEnemy05()
	{
		grassEnemy05.Play("Look");
		yield return new WaitForSeconds(1.16f);
		
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);		
		grassEnemy05.Play("Jump");
		
		Transform trans = (Transform)((GameObject)grassEnemy05.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");
		
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);		
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
		spEnemy = true;
	}

	/// <summary>
	/// Runs GrassEnemy04 and GrassEnemy05 one second apart.
	/// </summary>
	public IEnumerator SpawnGrassEnemy02()
	{
		StartCoroutine(GrassEnemy04());
		yield return new WaitForSeconds(1f);			
		StartCoroutine(GrassEnemy05());
	}
	
	public IEnumerator GrassEnemy06()
	{
		grassEnemy06.Play("Look02");
		yield return new WaitForSeconds(1.16f);
		
		AudioController.Play("CutLeafsOut");
		yield return new WaitForSeconds(2.24f);				
		grassEnemy06.Play("Jump02");
		
		Transform trans = (Transform)((GameObject)grassEnemy06.gameObject).GetComponent(typeof(Transform));
		
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3 (trans.position.x,0.4329335f,trans.position.z), Quaternion.identity);
		AudioController.Play("HitGrass");		
		
		yield return new WaitForSeconds(0.001f);
		enemyInstance.gameObject.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);				
		enemyInstance.gameObject.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
		spEnemy = true;
	} 
	
	/// <summary>
	/// Raises the wave02 and wave03 caps by one; Update clears the flag when wave02 ends.
	/// </summary>
	public void PassiveEnemy()
	{
		passiveEnemy = true;	
	}
	
	/// <summary>
	/// Spawns the pooled reaction effect just above the first box enemy and forces its x scale to
	/// -1 while keeping y and z. Its despawn is scheduled for one second later.
	/// </summary>
	public void Marvel()
	{
		marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab,boxEnemy01Trans.position + new Vector3 (-0.1f,0.15f,0.07f), Quaternion.identity);
		marvelInstance.localScale = new Vector3(-1, marvelInstance.localScale.y, marvelInstance.localScale.z);		
		PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1f);															
	}
	
	/// <summary>
	/// Same as Marvel with a different offset for the second box enemy. Both calls write
	/// marvelInstance, and each despawn is scheduled before the next call overwrites the field.
	/// </summary>
	public void Marvel02()
	{
		marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab,boxEnemy02Trans.position + new Vector3 (-0.05f,0.15f,0.07f), Quaternion.identity);
		marvelInstance.localScale = new Vector3(-1, marvelInstance.localScale.y, marvelInstance.localScale.z);			
		PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1f);															
	}
		
	/// <summary>
	/// Shop reveal after the last wave. The UI goes out and input is turned off; after 0.5 seconds
	/// the camera moves to cameraPoint02. The trader jumps and speaks three lines over about 3.8
	/// seconds, the shop music and shelf animations start, and the camera returns to the player.
	/// Input comes back and the shops accept checks only at the end, 7.4 seconds after the start.
	/// </summary>
	public IEnumerator TraderStand()
	{
		UIAnim.Play("UIOut");
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		
			ChangeCameraTarget02();
		yield return new WaitForSeconds(1.5f);
		
		traderAnim.Play("Jump");
		Dialog39();	
		
		AudioController.Play("Trader1");
				
		yield return new WaitForSeconds(2.44f);
				
		AudioController.Play("Trader2");

		yield return new WaitForSeconds(1.36f);
				
		AudioController.Play("Trader3");		
		AudioController.Play("ShopOpen");
				
		// The shop track replaces the stage music only when music is on; the shop-open sound plays
		// either way.
		if (gl.musicTrigger == 1)
		AudioController.PlayMusic("Shop",1);	
		
		Dialog40();
		StartCoroutine(shopItems.PlayShelfAnim());
		StartCoroutine(shopItems02.PlayShelfAnim());
		StartCoroutine(shopWeapons.PlayShelfAnim());
			
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");		
		
		yield return new WaitForSeconds(0.6f);

		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);		
		shopItems.CanCheck();
		shopItems02.CanCheck();
		shopWeapons.CanCheck();
	}
	
	
	//Dialog System
	public void Dialog29()
	{
	// Each Dialog method does nothing when gl.canDialog is false. Otherwise it spawns the pooled
	// bubble at a fixed world point, tilted 35 degrees about x, and passes it a message number and
	// a zoom direction. It then schedules the despawn, here after 3 seconds.
	if (gl.canDialog)
	{		
		dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3 (1.256132f,0.2985008f,-0.06678724f), Quaternion.Euler(35,0,0));
		dialogInstance.SendMessage("Msg",29,SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3f);
	}		
	}
	
	public IEnumerator Dialog36()
	{
	// The 0.5 second delay is inside the canDialog check, so with dialogs off this coroutine ends
	// at once. The bubble stays for 5 seconds.
	if (gl.canDialog)
	{	
		yield return new WaitForSeconds(0.5f);
		
		dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3 (6.849231f,0.2738008f,-0.2252872f), Quaternion.Euler(35,0,0));
		dialogInstance.SendMessage("Msg",36,SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomL",SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 5f);
	}		
	}
	
	/// <summary>
	/// Shown during TraderStand and despawned after 2 seconds, before Dialog40 appears 3.8 seconds
	/// later.
	/// </summary>
	public void Dialog39()
	{
	if (gl.canDialog)
	{			
		dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3 (9.4663f,0.2432f,-0.1339f), Quaternion.Euler(35,0,0));
		dialogInstance.SendMessage("Msg",39,SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2f);
	}		
	}
	
	/// <summary>
	/// Spawned as the shop opens and despawned after 3 seconds.
	/// </summary>
	public void Dialog40()
	{
	if (gl.canDialog)
	{			
		dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3 (9.618f,0.3279f,-0.0735f), Quaternion.Euler(35,0,0));
		dialogInstance.SendMessage("Msg",40,SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomL",SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3f);
	}		
	}		
}
