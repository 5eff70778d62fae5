/*
 * Runs one stage as a scripted sequence on a single MonoBehaviour. Awake spawns the player and
 * finds scene objects by tag or name. The Start coroutine then sets the camera limits and boundary
 * walls for the current screen ratio and walks the player in. Update runs position-triggered
 * waves: each wave closes the walls and camera around a trigger point, spawns pooled enemies on a
 * timer against counters kept on GameLogic, and reopens the stage through a Default method when
 * the wave is cleared. Crossing the third trigger plays the PlayCut cutscene, which brings in the
 * boss and later enables wild-enemy spawning. ScoreFinish finally restores the full stage and arms
 * nextStage, so walking past x 5.6 saves progress and loads the next scene. The walls,
 * cameraCtrl.minPos/maxPos, time and the wave flags are shared by every phase, so the order in
 * which these methods run matters.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage09Flow : MonoBehaviour
{

	
	/// <summary>
	/// One-shot guards for each wave's setup block in Update. Each stays true until that block has
	/// moved the walls and camera limits once; after that only the spawning part of the wave runs
	/// each frame.
	/// </summary>
	private bool wave0_start = true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;

	private bool cut01_start = true;
	
	/// <summary>
	/// Animation on the UI camera whose "UIIn" and "UIOut" clips are played to bring the UI in and
	/// out. UICamera's orthographicSize is also set directly by UIIn_Short (1) and UIOut_Short
	/// (0.08), and ScoreFinish reads it.
	/// </summary>
	private Animation UIAnim;
	private Camera UICamera;
	
	/*Finger*/
	public GameObject arrowObj;
	public GameObject fingerObj;
	
	/*Fade*/
	public GameObject fadeObj;
	
	/*Player*/
	private GameObject playerPrefabObj;
	/// <summary>
	/// Transform of the prefab loaded in Awake. It is instantiated once; the live player is found
	/// again by its "Player" tag in Start.
	/// </summary>
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	/*Enemy*/
	private Transform enemyInstance;
	private Transform enemyInstance02;
	private Transform enemyInstance03;	
	private Transform enemy03Prefab;
	private Transform enemy03_2Prefab;
	private Transform bombEnemy01Prefab;	
	
	/*WildEnemy*/
	private Transform wildEnemy01Prefab;
	private Transform wildEnemyInstance;	
	
	/*PublicPool*/
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	/// <summary>
	/// Camera follower whose minPos.x and maxPos.x clamp the view. Waves narrow these limits to the
	/// arena, and Update eases them back out after a wave.
	/// </summary>
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	
	/// <summary>
	/// Single spawn timer shared by all waves. Each wave resets it to 0 when it fires, and any time
	/// left when a wave ends carries into the next one.
	/// </summary>
	public float time = 0.0f;
	/// <summary>
	/// Copied from GameLogic in Start and compared against "3/2", "4/3", "16/9" and "19.5/9". Any
	/// other value skips every ratio branch and leaves the walls and camera limits where the scene
	/// placed them.
	/// </summary>
	private string screenRatio;
	public string nextLevelName;
	
	/*Stage Waves Bool*/
	public bool cutStart = false;
	/// <summary>
	/// Wave flags. Nothing in this class sets wave0 to true. wave01 and wave02 are set by Update
	/// when the player crosses a trigger, and each flag is cleared when its kill target is met.
	/// </summary>
	public bool wave0 = false;
	public bool wave01 = false;
	public bool wave02 = false;
	public bool wave03 = false;
	/// <summary>
	/// Gates wave 02 spawning. PlayCut sets it at its very end, so enemies only appear after the
	/// cutscene; Wave02False clears it.
	/// </summary>
	public bool wave02Enemy = false;
	/// <summary>
	/// Armed by ScoreFinish. Update then waits for the player to pass x 5.6, starts NextStage and
	/// clears this flag, so the exit fires only once.
	/// </summary>
	private bool nextStage = false;
	
	/*Move Boundry*/
	private Transform boundryLeft;
	/// <summary>
	/// Boundary transforms found by name in Awake. The left and right x values are rewritten per
	/// screen ratio and per wave; the up and down z values give the depth range for random spawns.
	/// </summary>
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	
	/*Wave Trigger*/
	private Transform wave0_Trigger;
	/// <summary>
	/// Scene markers found by name. Their x positions decide when each wave starts and where its
	/// arena is built.
	/// </summary>
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	
	/*Wave 02*/
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	/// <summary>
	/// At each wave start, its x is moved to the midpoint between the walls. The spawn methods
	/// compare the player's x with it to choose which wall to spawn from.
	/// </summary>
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	/*Cut01*/
	public WellFired.USSequencer cut01;
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	

	/*Default*/	
	private bool toDefault = false;
	/// <summary>
	/// Target camera limits that Update eases toward while toDefault is set; the Default methods
	/// write them.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	/*Boss*/
	private bool spEnemy = false;
	private bool passiveEnemy = false;

	/// <summary>
	/// Overwritten by the "Boss" tag lookup in Awake. FindWithTag only returns active objects, so
	/// the boss must be active when Awake runs; PlayCut later calls SetActiveRecursively(true) on
	/// it and moves it into place.
	/// </summary>
	public GameObject boss;
	public Transform bossBarTrans;	
	public BossBoxRoot bossBoxRoot;
	public Transform iceTrans;
	
	private ScorePanel scorePanel;
	
	private AudioController thisAudio;
	
	/*Save Level*/
	private int stageProgress;
	
	/*Level Start*/
	private bool levelStart = true;
	
	/// <summary>
	/// Set by CanGetIce. WhenAutoMoveOver runs the ice pickup only while this is true, and clears
	/// it so the pickup happens once.
	/// </summary>
	private bool canGetIce = false;
	
	/* Cut Enemy */
	public GameObject cutEnemy01;
	public GameObject cutEnemy02;
	public GameObject cutEnemy03;
	
	public Transform cutEnemy01Trans;
	public Transform cutEnemy02Trans;
	public Transform cutEnemy03Trans;
	
	/* Dialog */
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	
	//For Screen Ratio
	private float tempNum;	
	/// <summary>
	/// Midpoint x of the two walls, computed at each wave start and written to waveLocation.
	/// </summary>
	private float tempNum_1;
	
	/*KO*/
	
	public GameObject BGObj;
	
	/// <summary>
	/// KO overlay objects; KOBG is the only method that drives them.
	/// </summary>
	public GameObject KOObj;
	public Animation KOAnim;
	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;
	
	public Renderer flashRender;
	public tk2dSprite flashSprite;
		
	/// <summary>
	/// KOBG sets this scale per screen ratio.
	/// </summary>
	public Transform KOBGTrans;
	
	/// <summary>
	/// Awake runs before any Start, so the player instantiated at the end of this method already
	/// exists when Start looks it up by tag.
	/// </summary>
	void Awake()
	{
		boss = GameObject.FindWithTag("Boss");
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;
		gl = this.GetComponent(typeof(GameLogic)) as GameLogic;
		scorePanel = GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel)) as ScorePanel;
		
		// Outfit 0 uses the base prefab. Any other value builds the path from the number, so
		// outfit 3 loads "Players/Outfit/Player_O3". A missing resource leaves playerPrefabObj
		// null, and the next line then throws.
		if (gl.outfit == 0) playerPrefabObj = Resources.Load("Players/Player") as GameObject;
		else playerPrefabObj = Resources.Load("Players/Outfit/Player_O" + gl.outfit) as GameObject;
		
		playerPrefab = playerPrefabObj.GetComponent(typeof(Transform)) as Transform;		
		
		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl;
		movePad = GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad;
		UIAnim = GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)) as Animation;
		UICamera = UIAnim.gameObject.GetComponent(typeof(Camera)) as Camera;
		
		boundryLeft = GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)) as Transform;
		boundryRight = GameObject.Find("BoundryRight").GetComponent(typeof(Transform)) as Transform;
		boundryUp = GameObject.Find("BoundryUp").GetComponent(typeof(Transform)) as Transform;
		boundryDown = GameObject.Find("BoundryDown").GetComponent(typeof(Transform)) as Transform;
		boundry01 = GameObject.Find("Boundry01").GetComponent(typeof(Transform)) as Transform;
		boundry02 = GameObject.Find("Boundry02").GetComponent(typeof(Transform)) as Transform;
		
		wave0_Trigger = GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform)) as Transform;
		wave01_Trigger = GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform)) as Transform;
		wave02_Trigger = GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform)) as Transform;
		wave03_Trigger = GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform)) as Transform;
		
		// Places the player at x -0.637. PlayerAutoMove01 later walks it to x 0.0737 at the same y
		// and z.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);

	}
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so this intro spans several frames while
	/// Update is already running.
	/// </summary>
	IEnumerator Start()
	{
		// Saved stage progress. LoadLevel and SaveStageProgress only ever raise it to 10, never
		// lower it.
		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		
		playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		playerCtrl = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		
		/*Enemy Prefab*/
		enemy03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		bombEnemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BombEnemy01"];
		/*Wild Enemy Prefab*/
		wildEnemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WildEnemy01"];
		
		
		/*PublicPool*/
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		/*Dialog Prefab*/
		dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		// Each ratio sets the camera limits and places the walls just outside them. For "3/2":
		// left wall = 0.35 - 0.5285 + 0.083 = -0.0955 and right wall = 5.11 + 0.5285 - 0.083 =
		// 5.5555. The walls therefore sit 0.4455 outside the camera limits instead of 0.5285.
		if (screenRatio == "3/2")
		{
		cameraCtrl.minPos.x = 0.35f;
		cameraCtrl.maxPos.x = 5.11f;
		
		tempNum = cameraCtrl.minPos.x - 0.5285f + 0.083f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "4/3")
		{
		// For "4/3" and "16/9" the walls sit the full 0.5285 outside the limits: 0.35 - 0.5285 =
		// -0.1785 and 5.11 + 0.5285 = 5.6385.
		cameraCtrl.minPos.x = 0.35f;
		cameraCtrl.maxPos.x = 5.11f;
		
		tempNum = cameraCtrl.minPos.x - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = cameraCtrl.maxPos.x + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "16/9")
		{
		cameraCtrl.minPos.x = 0.35f;
		cameraCtrl.maxPos.x = 5.11f;
		
		tempNum = cameraCtrl.minPos.x - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = cameraCtrl.maxPos.x + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "19.5/9")
		{
		// "19.5/9" pulls each camera limit 0.157 inward and widens the wall margin by the same
		// 0.157. This puts the walls at 0.507 - 0.157 - 0.5285 = -0.1785 and 4.953 + 0.157 +
		// 0.5285 = 5.6385, the same as "4/3". The camera itself is then shifted 0.157 to the
		// right.
		cameraCtrl.minPos.x = 0.507f;
		cameraCtrl.maxPos.x = 4.953f;
		
		tempNum = cameraCtrl.minPos.x - 0.157f - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		
		cameraCtrl.gameObject.transform.position += new Vector3(0.157f, 0, 0);
		}
		
		// Music and ambience only start when GameLogic's toggles are 1. The IsPlaying check keeps
		// an ambience loop that is already playing from restarting.
		if (gl.musicTrigger == 1) AudioController.PlayMusic("Forest", 1, 0, 0);
		if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb")) AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
		
		// Camera following stays off during the intro walk and is switched back on at the end of
		// Start.
		cameraCtrl.enable = false;
		
		UIAnim.Play("UIOut");

		// The first wait lets "UIOut" play before the walk starts; the second gives the walk 0.4 s
		// before the UI returns. Player control is enabled later, by WhenAutoMoveOver when the
		// walk ends.
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage ("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.4f);
		playerTrans.gameObject.SendMessage ("NotCut",SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIIn");
		
		cameraCtrl.enable = true;
	}
	
	/// <summary>
	/// Plays "Victory", then switches back to "Forest" after 31 s. The music toggle is checked at
	/// both points, so turning music off during the wait stops the forest track from starting.
	/// </summary>
	IEnumerator VictoryMusic()
	{
		if (gl.musicTrigger == 1) AudioController.PlayMusic("Victory", 1, 0, 0);
		yield return new WaitForSeconds(31);
		if (gl.musicTrigger == 1) AudioController.PlayMusic("Forest", 1, 0, 0);
	}
	
	/// <summary>
	/// The order of checks matters. A trigger that sets wave01 or wave02 earlier in a frame is
	/// picked up by that wave's block later in the same frame.
	/// </summary>
	void Update()
	{
		/*To Default Camera*/
		if (toDefault && playerCtrl.movement.x != 0)
		{
			// The limits open only while the player moves horizontally, by 0.8 units per second on
			// each side. Widening minPos.x from 1.0 to 0.35 takes about 0.81 s of movement; the
			// next two lines clamp any overshoot to the target.
			if (cameraCtrl.minPos.x > defaultPosMinX) cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			if (cameraCtrl.maxPos.x < defaultPosMaxX) cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			
			if (cameraCtrl.minPos.x <= defaultPosMinX) cameraCtrl.minPos.x = defaultPosMinX;
			if (cameraCtrl.maxPos.x >= defaultPosMaxX) cameraCtrl.maxPos.x = defaultPosMaxX;
		}
		/*To Default Camera*/
		
		/*Wave 0*/
		if (wave0)
		{
			// Clearing toDefault first stops the easing above from fighting the new arena limits.
			if (wave0_start)
			{
			toDefault = false;
			
			// The arena runs from 0.519717 left of the trigger to 1.044381 right of it; "3/2"
			// pulls each wall in by 0.083. With a trigger at local x 2.0 under "4/3", the walls
			// land at 1.480283 and 3.044381. Walls are written in local space but read back in
			// world space for the camera, so any parent offset carries into the limits.
			if (screenRatio == "3/2")
			{
			//Left
			tempNum = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			// Camera limits sit 0.5285 inside each wall, the same margin Start uses.
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "4/3")
			{
			//Left
			tempNum = wave0_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave0_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "16/9")
			{
			//Left
			tempNum = wave0_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave0_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "19.5/9")
			{
			//Left
			tempNum = wave0_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave0_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			// "19.5/9" uses uneven margins of 0.68 on the left and 0.655 on the right.
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
			}
			
			// Midpoint of the walls: walls at 1.48 and 3.04 give 1.56 / 2 + 1.48 = 2.26.
			tempNum_1 = ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x);
			Vector3 newPos1 = waveLocation.position;
			newPos1.x = tempNum_1;
			waveLocation.position = newPos1;
			
			wave0_start = false;
			
			AudioController.Play("StageEnemyRoar");
			}
			
			// Every 0.3 s one spawn is tried while fewer than 8 enemies have been counted in total
			// and fewer than 3 are alive. The timer resets even when nothing spawns.
			time += Time.deltaTime;
			if (time >= 0.3f)
			{
				if (gl.totleCount < 8 && gl.enemyCount < 3)
				{
				SpawnEnemy_W01();
				}
			time = 0;
			}
			
			// The wave ends only when 8 enemies have been counted and 8 killed. Default02 then
			// reopens the stage and zeroes both counters for the next wave.
			if (gl.totleCount >= 8 && gl.killCount >= 8)
			{
			wave0 = false;
			Default02();
			}
		}
		/*Wave 0*/
		
		
		/*Wave 01*/
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start)
		{
			// Checked only while no wave runs and wave 01 has not been set up. After wave 01 is
			// cleared, crossing the trigger again does nothing.
			if (playerTrans.position.x >= wave01_Trigger.position.x) wave01 = true;
		}
		
		if (wave01)
		{
			if (wave01_start)
			{
			toDefault = false;
			
			if (screenRatio == "3/2")
			{
			//Left
			tempNum = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "4/3")
			{
			//Left
			tempNum = wave01_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave01_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "16/9")
			{
			//Left
			tempNum = wave01_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave01_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "19.5/9")
			{
			//Left
			tempNum = wave01_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave01_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
			}
			
			tempNum_1 = ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x);
			Vector3 newPos1 = waveLocation.position;
			newPos1.x = tempNum_1;
			waveLocation.position = newPos1;
			
			wave01_start = false;
			}
			
			time += Time.deltaTime;
			
			// Wave 01 allows up to 10 enemies in total and 4 alive at once, tried every 0.3 s.
			if (time >= 0.3f)
			{
			if (spEnemy)
			{
				if (gl.totleCount < 10 && gl.enemyCount < 4)
				{
				SpawnEnemy_W01();
				}
			}
			
			else
			{
				if (gl.totleCount < 10 && gl.enemyCount < 4)
				{
				SpawnEnemy_W01();
				}
			}
			time = 0;
			}
			
			// Same end rule as wave 0, with a target of 10.
			if (gl.totleCount >= 10 && gl.killCount >= 10)
			{
			wave01 = false;
			Default02();
			}
		}
		/*Wave 01*/
		
		/*Trigger Cut01*/
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave02_start)
		{
			// Fires 0.27 before the trigger. The wave02 block below clears wave02_start in this
			// same frame, so this check cannot start PlayCut a second time.
			if (playerTrans.position.x >= wave02_Trigger.position.x - 0.27f) 
			{
				wave02 = true;
				StartCoroutine(PlayCut());
			}
		}
		
		/*Wave 02*/
		if (wave02)
		{
			if (wave02_start)
			{
			toDefault = false;
			
			if (screenRatio == "3/2")
			{
			//Left
			tempNum = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "4/3")
			{
			//Left
			tempNum = wave02_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "16/9")
			{
			//Left
			tempNum = wave02_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x +0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
			}
			else if (screenRatio == "19.5/9")
			{
			//Left
			tempNum = wave02_Trigger.localPosition.x - 0.519717f;
			Vector3 newPosL = boundryLeft.localPosition;
			newPosL.x = tempNum;
			boundryLeft.localPosition = newPosL;
			//Right
			tempNum = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 newPosR = boundryRight.localPosition;
			newPosR.x = tempNum;
			boundryRight.localPosition = newPosR;
			
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
			}
			
			tempNum_1 = ((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x);
			Vector3 newPos1 = waveLocation.position;
			newPos1.x = tempNum_1;
			waveLocation.position = newPos1;

			wave02_start = false;
			}
			
			// Nothing spawns until PlayCut sets wave02Enemy. After that, one wild enemy is tried
			// every 3 s while fewer than 30 have been counted and fewer than 2 are alive.
			if (wave02Enemy)
			{
			time += Time.deltaTime;
			
			if (time >= 3)
			{

				if (gl.totleCount < 30 && gl.enemyCount < 2)
				{
				SpawnWildEnemy();
				}

			time = 0;
			}
			}

			
			// Unlike waves 0 and 01, reaching 30 here only drops the flag. The stage is reopened
			// later by Default03, called from ScoreFinish.
			if (gl.totleCount >= 30 && gl.killCount >= 30)
			{
			wave02 = false;
			}
		}
		/*Wave 02*/
		
		if (nextStage) 
		{
			if (playerTrans.position.x >= 5.6f) 
			{
			StartCoroutine(NextStage());
			nextStage = false;
			}
		}
	}
	
	/*Wave02*/
	
	public void Wave02False()
	{
	// Stops wild spawning and ends wave 02 whatever the kill counters say.
	wave02Enemy = false;
	wave02 = false;
	}
	
	/*Spawn Wild Enemy*/
	public void SpawnWildEnemy()
	{
		// A player at or left of the arena centre gets the enemy at the right wall; otherwise it
		// comes from the left wall. Depth is random between the up and down walls, and y is the
		// same ground height the player uses.
		if (playerTrans.position.x <= waveLocation.position.x)
		{
		wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
		(wildEnemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		else
		{		
		wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
		(wildEnemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/*Spawn Enemy*/
	public void SpawnEnemy_W01()
	{
		// Random.value in [0, 1] picks the type: below 0.25 a wild enemy, 0.25 to 0.5 Enemy03_2,
		// 0.5 to 0.75 Enemy03, and anything higher Enemy03_2 again. Enemy03_2 therefore gets about
		// half the spawns; a roll of 0.6 gives Enemy03.
		float rndEnemy = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			if (rndEnemy < 0.25f)
			wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(wildEnemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.25f && rndEnemy < 0.5f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.5f && rndEnemy < 0.75f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		
		
		// The tests are <= and >=, so a player exactly at the centre x passes both and gets one
		// spawn from each wall, using the same roll.
		if (playerTrans.position.x >= waveLocation.position.x)
		{
			if (rndEnemy < 0.25f)
			wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(wildEnemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.25f && rndEnemy < 0.5f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.5f && rndEnemy < 0.75f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/*Spawn Enemy*/
	public void SpawnEnemy_W02()
	{
		// Uses the same type roll and wall choice as SpawnEnemy_W01.
		float rndEnemy = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			if (rndEnemy < 0.25f)
			wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(wildEnemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.25f && rndEnemy < 0.5f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.5f && rndEnemy < 0.75f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		
		
		if (playerTrans.position.x >= waveLocation.position.x)
		{
			if (rndEnemy < 0.25f)
			wildEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(wildEnemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.25f && rndEnemy < 0.5f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else if (rndEnemy >= 0.5f && rndEnemy < 0.75f)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
			(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	
	/// <summary>
	/// Fades out, writes completion data, then loads the "Loading" scene after 0.4 s.
	/// </summary>
	IEnumerator LoadLevel()
	{
	fadeObj.SendMessage ("FadeIn", SendMessageOptions.DontRequireReceiver);

	// The flags are written only when absent, and "Stage" is only ever raised to 10.
	if(!ES2.Exists("Section02Done")) ES2.Save<int>(1, "Section02Done");
	if(stageProgress < 10)ES2.Save<int>(10, "Stage");
	if(!ES2.Exists("Stage1001")) ES2.Save<int>(1, "Stage1001");

	int bonusLevelRand;
	
	// Random.Range(1, 3) on ints excludes the upper bound, so it returns 1 or 2. After that the
	// stored value alternates. A stored 1 saves 2 and "Bonus2"; any other value saves 1 and
	// "Bonus1". Each completion therefore switches the bonus stage.
	if(!ES2.Exists("BonusLevel")) bonusLevelRand = Random.Range(1, 3);
	else bonusLevelRand = ES2.Load<int>("BonusLevel");
	
	if(bonusLevelRand == 1)
	{
	ES2.Save<int>(2, "BonusLevel");
	ES2.Save<string>("Bonus2", "LoadLevel");
	}
	else
	{
	ES2.Save<int>(1, "BonusLevel");
	ES2.Save<string>("Bonus1", "LoadLevel");
	}

	yield return new WaitForSeconds (0.4f);
	Application.LoadLevel("Loading");
	
	
	}
	
	/// <summary>
	/// Applies the same raise-only rule as LoadLevel, without leaving the scene.
	/// </summary>
	public void SaveStageProgress()
	{
		if(stageProgress < 10)ES2.Save<int>(10, "Stage");
		
	}

	
	/// <summary>
	/// Reloads the scene named "9" behind the same fade.
	/// </summary>
	IEnumerator RestartLevel()
	{
	fadeObj.SendMessage ("FadeIn", SendMessageOptions.DontRequireReceiver);
	yield return new WaitForSeconds (0.4f);
	Application.LoadLevel("9");
	}
	
	/// <summary>
	/// Starting wave 02 this way skips PlayCut. wave02Enemy stays as it was, so no enemies spawn
	/// until something sets it.
	/// </summary>
	public void Wave02()
	{
		wave02 = true;
	}
	/*Wave02*/
	
	/*Default*/
	public void Default()
	{
		// Called when a wave is cleared. It shows the finger and arrow and sets toDefault so
		// Update eases the camera limits back out. The walls jump straight to their full-stage
		// positions, and the counters are zeroed.
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;

		fingerObj.SendMessage ("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);

		toDefault = true;
		
		if (screenRatio == "3/2")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f + 0.083f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f - 0.083f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "4/3")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "16/9")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "19.5/9")
		{
		defaultPosMinX = 0.507f;
		defaultPosMaxX = 4.953f;
		
		tempNum = defaultPosMinX - 0.157f - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.157f + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	/// <summary>
	/// Same steps as Default; Update calls this one after waves 0 and 01.
	/// </summary>
	public void Default02()
	{
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;

		fingerObj.SendMessage ("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);

		toDefault = true;
		
		if (screenRatio == "3/2")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f + 0.083f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f - 0.083f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "4/3")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "16/9")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "19.5/9")
		{
		defaultPosMinX = 0.507f;
		defaultPosMaxX = 4.953f;
		
		tempNum = defaultPosMinX - 0.157f - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.157f + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	/// <summary>
	/// Also clears wave02. Under "3/2" its right wall is 5.11 + 0.5285 = 5.6385, not the 5.5555
	/// used by Start and the other Default methods.
	/// </summary>
	public void Default03()
	{	
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;

		fingerObj.SendMessage ("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);

		wave02 = false;

		toDefault = true;
		
		if (screenRatio == "3/2")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f + 0.083f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "4/3")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "16/9")
		{
		defaultPosMinX = 0.35f;
		defaultPosMaxX = 5.11f;
		
		tempNum = defaultPosMinX - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		else if (screenRatio == "19.5/9")
		{
		defaultPosMinX = 0.507f;
		defaultPosMaxX = 4.953f;
		
		tempNum = defaultPosMinX - 0.157f - 0.5285f;
		Vector3 newPosL = boundryLeft.position;
		newPosL.x = tempNum;
		boundryLeft.position = newPosL;
		
		tempNum = defaultPosMaxX + 0.157f + 0.5285f;
		Vector3 newPosR = boundryRight.position;
		newPosR.x = tempNum;
		boundryRight.position = newPosR;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}	
	
	/// <summary>
	/// Points the camera back at the player, starts the victory pose after 1 s, and after another
	/// 1.5 s starts ScorePanel's coroutine by name.
	/// </summary>
	IEnumerator ScoreStart()
	{
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(1);
		StartCoroutine(playerCtrl.Victory());
		yield return new WaitForSeconds(1.5f);
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// Timed return to play after the score panel. "UIIn" is played only when orthographicSize is
	/// below 1, which is where UIOut_Short leaves it. Default03 then reopens the stage, and
	/// nextStage arms the exit walk.
	/// </summary>
	IEnumerator ScoreFinish()
	{
		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopCane();
		playerCtrl.StopVictory();
		StartCoroutine(bossBoxRoot.ShowBox());
		yield return new WaitForSeconds(0.84f);
		if (UICamera.orthographicSize < 1)UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.3f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		Default03();
		nextStage = true;
	}
	
	/// <summary>
	/// Handles the end of each scripted walk. The first call, after the intro, hands control to the
	/// player. Later calls run the ice pickup only when canGetIce is set; otherwise they do
	/// nothing.
	/// </summary>
	public IEnumerator WhenAutoMoveOver()
	{
		if (levelStart)
		{
		playerTrans.gameObject.SendMessage ("CutThruFalse",SendMessageOptions.DontRequireReceiver);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		levelStart = false;
		}
		else if (canGetIce)
		{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(RecoverCameraTarget());
		playerTrans.gameObject.SendMessage("GetIce", SendMessageOptions.DontRequireReceiver);
		iceTrans.gameObject.SetActiveRecursively(false);
		canGetIce = false;
		// Saving index 2 and setting it on GameLogic means PlayerAutoMoveIce will skip the pickup
		// walk from now on.
		ES2.Save<int>(2, "GetSkillIndex");
		gl.getSkillIndex = 2;
		gl.SwitchSkillTypeOnce(2);
		gl.SwitchButtonRefresh();
		
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(gl.IceSkillHint());
		yield return new WaitForSeconds(1);
		scorePanel.StartCoroutine("ScorePanelStart");
		}
	}
	
	public void CanGetIce()
	{
		canGetIce = true;
	}
	
	/// <summary>
	/// Walks the player from its spawn x -0.637 to x 0.0737. The false flag goes with this
	/// rightward target.
	/// </summary>
	public void PlayerAutoMove01()
	{
		playerTrans.gameObject.SendMessage ("AutoMoveTarget",new Vector3 (0.07369385f, 0.1981766f, -0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage ("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Walks to the ice only while getSkillIndex is below 2. The direction flag is false when the
	/// ice is right of or level with the player and true otherwise, matching PlayerAutoMove01. Once
	/// the skill is held, it goes straight to ScoreStart.
	/// </summary>
	public void PlayerAutoMoveIce()
	{
		if (gl.getSkillIndex < 2)
		{
		playerTrans.gameObject.SendMessage ("AutoMoveTarget", iceTrans.position, SendMessageOptions.DontRequireReceiver);
		
		if (iceTrans.position.x >= playerTrans.position.x) playerTrans.gameObject.SendMessage ("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
		else playerTrans.gameObject.SendMessage ("AutoMoveTargetDir", true, SendMessageOptions.DontRequireReceiver);
		}
		else StartCoroutine(ScoreStart());
	}
	
	/// <summary>
	/// Disables the move pad, sends "CutThruTrue", walks the player toward x 99 at its current
	/// depth and asks it to save HP. LoadLevel runs after 1 s.
	/// </summary>
	IEnumerator NextStage()
	{
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage ("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage ("AutoMoveTarget",new Vector3 (99, 0.1981766f, playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage ("SaveHp",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}
	
	/*change CameraTarget*/
	public void ChangeCameraTarget01()
	{
		// Cutscene framing: no clamp, no offset, smoothing 4. ChangeCameraTarget02 differs only in
		// its target point.
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	public void ChangeCameraTarget02()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	
	/// <summary>
	/// Follows the boss with clamping on; the smoothing is left as it was.
	/// </summary>
	public void ChangeBossTarget()
	{
		cameraCtrl.targetTrans = boss.GetComponent(typeof(Transform)) as Transform;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = false;
	}
	
	/// <summary>
	/// Returns the camera to the player at once but restores smoothing 5 only after 1 s, so the pan
	/// back uses whatever smoothing the cutscene set.
	/// </summary>
	public IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}
	
	public void UIIn()
	{
		UIAnim.Play("UIIn");
	}
	
	public void UIOut()
	{
		UIAnim.Play("UIOut");
	}
	
	/// <summary>
	/// Stops both UI clips so neither overrides the size, then snaps it to 1. ScoreFinish treats
	/// any size below 1 as UI out.
	/// </summary>
	public void UIIn_Short()
	{
		UIAnim.Stop("UIOut");
		UIAnim.Stop("UIIn");
		UICamera.orthographicSize = 1;
	}
	
	/// <summary>
	/// Same as UIIn_Short, but snaps the UI camera to 0.08.
	/// </summary>
	public void UIOut_Short()
	{
		UIAnim.Stop("UIOut");
		UIAnim.Stop("UIIn");
		UICamera.orthographicSize = 0.08f;
	}
	
	/// <summary>
	/// PlayCut uses this pair to lock and unlock input around the cutscene.
	/// </summary>
	public void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	public void PassiveEnemy()
	{
		passiveEnemy = true;
	}
	
	public IEnumerator PlayCut()
	{
		CtrlFalse();
		UIOut();
		
		ChangeCameraTarget01();
		cut01.Play();
		
		Dialog41();
		AudioController.Play("CutEnemyRoar1");
		yield return new WaitForSeconds(1.3f);
		AudioController.Play("CutEnemyRoar2");
		
		yield return new WaitForSeconds(1.7f);
		cutEnemy02.SendMessage ("CutRoar",SendMessageOptions.DontRequireReceiver);
		AudioController.Play("CutEnemyRoar3");
		if(gl.musicTrigger == 1)AudioController.StopMusic(3);
		yield return new WaitForSeconds(0.3f);
		Dialog42();
		
		yield return new WaitForSeconds(1.35f);
		cameraCtrl.ShakeCut();
		AudioController.Play("WildBossRoar1");
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("StageEnemyHurt");
		
		cutEnemy01.SendMessage ("CutDaze",SendMessageOptions.DontRequireReceiver);
		cutEnemy03.SendMessage ("CutDaze",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.2f);
		
		cutEnemy02.SendMessage ("Query",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.9f);
		
		// The boss is activated and placed at a fixed spot for its fall. Its shadow is despawned
		// before the fall and spawned again after the 0.63 s landing wait.
		boss.SetActiveRecursively(true);
		boss.SendMessage ("ShadowDespawn", SendMessageOptions.DontRequireReceiver);
		boss.SendMessage("CutFall", SendMessageOptions.DontRequireReceiver);
		(boss.GetComponent(typeof(Transform)) as Transform).position = new Vector3(5.052439f, 0.1981766f, -0.3264589f);
		AudioController.Play("WildBossRoar2");
		yield return new WaitForSeconds(0.63f);
		if (gl.musicTrigger == 1) AudioController.PlayMusic("Boss", 1, 0, 0);
		AudioController.Play("StageEnemyDead");
		AudioController.Play("Shake", 1, 0, 0);
		StartCoroutine(playerCtrl.SlowMotionTest());
		cameraCtrl.ShakeCut();
		boss.SendMessage ("ShadowSpawn", SendMessageOptions.DontRequireReceiver);
		
		StartCoroutine(HideCutEnemy01());
		StartCoroutine(HideCutEnemy02());
		StartCoroutine(HideCutEnemy03());
		
		yield return new WaitForSeconds(1.6f);
		boss.SendMessage("CutCall", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("WildBossAttackR");
		yield return new WaitForSeconds(0.69f);
		cameraCtrl.ShakeCallShort();
		AudioController.Play("WildBossRoar3");
		yield return new WaitForSeconds(1.2f);
		boss.SendMessage("CanMove", SendMessageOptions.DontRequireReceiver);
		BossBarIn();
		StartCoroutine(RecoverCameraTarget());
		UIIn();
		CtrlTrue();
		wave02Enemy = true;
	}
	
	/// <summary>
	/// Hides the cutscene body and spawns a pooled Enemy03_2 in its place with hp 0. After a brief
	/// wait it sends the grounded, hurt, left-facing and "ThrowOutDead" messages, so the enemy is
	/// thrown out dead. HideCutEnemy02 does the same with Enemy03 facing right; HideCutEnemy03
	/// matches this one.
	/// </summary>
	public IEnumerator HideCutEnemy01()
	{
		cutEnemy01.SendMessage ("HideBody",SendMessageOptions.DontRequireReceiver);
		enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
		(enemy03_2Prefab, cutEnemy01Trans.position, Quaternion.identity);
		(enemyInstance.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 0;
		yield return new WaitForSeconds(0.001f);
		enemyInstance.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		enemyInstance.SendMessage("ThrowOutDead",999, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator HideCutEnemy02()
	{
		cutEnemy02.SendMessage ("HideBody",SendMessageOptions.DontRequireReceiver);
		enemyInstance02 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
		(enemy03Prefab, cutEnemy02Trans.position, Quaternion.identity);
		(enemyInstance02.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 0;
		yield return new WaitForSeconds(0.001f);
		enemyInstance02.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance02.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		enemyInstance02.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
		enemyInstance02.SendMessage("ThrowOutDead",999, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator HideCutEnemy03()
	{
		cutEnemy03.SendMessage ("HideBody",SendMessageOptions.DontRequireReceiver);
		enemyInstance03 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn
		(enemy03_2Prefab, cutEnemy03Trans.position, Quaternion.identity);
		(enemyInstance03.GetComponent(typeof(EnemyCtrl)) as EnemyCtrl).hp = 0;
		yield return new WaitForSeconds(0.001f);
		enemyInstance03.SendMessage("IsGround", SendMessageOptions.DontRequireReceiver);
		enemyInstance03.SendMessage("StartHurt", SendMessageOptions.DontRequireReceiver);
		enemyInstance03.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
		enemyInstance03.SendMessage("ThrowOutDead",999, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// "4/3" also shrinks the bar to 0.226 and uses its own position; every other ratio keeps the
	/// bar's scale.
	/// </summary>
	public void BossBarIn()
	{
		if (screenRatio == "4/3")
		{
		bossBarTrans.localScale = new Vector3(0.226f, 0.226f, 0.226f);
		bossBarTrans.position = new Vector3(0.45f, 3.759f, 0.031f);
		}
		else bossBarTrans.position = new Vector3(0.647f, 3.726f, 0.031f);
	}
	
	/// <summary>
	/// Each call adds 10 to y, so repeated calls stack.
	/// </summary>
	public void BossBarOut()
	{
		bossBarTrans.position = bossBarTrans.position + new Vector3(0, 10, 0);
	}
	 
	/*Dialog*/
	public void Dialog41()
	{
		// Runs only when GameLogic allows dialog. The bubble is parented to cutEnemy02 at a fixed
		// offset, tilted 35 degrees on x and given message 41, and the pool despawns it after 2.9
		// s. Dialog42 does the same with 42 and 2.4 s.
		if (gl.canDialog)
		{
		dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn
		(dialogPrefab, cutEnemy02.transform.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), Quaternion.Euler(35, 0, 0), cutEnemy02.transform);
		dialogInstance.SendMessage("Msg", 41, SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.9f);
		}
	}

	public void Dialog42()
	{
		if (gl.canDialog)
		{
		dialogInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn
		(dialogPrefab, cutEnemy02.transform.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), Quaternion.Euler(35, 0, 0), cutEnemy02.transform);
		dialogInstance.SendMessage("Msg", 42, SendMessageOptions.DontRequireReceiver);
		dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.4f);
		}
	}

	/// <summary>
	/// Shows a KO overlay while the scene plays in slow time, then restores the normal view, time
	/// scale and slow-motion permission.
	/// </summary>
	public IEnumerator KOBG()
	{
		playerCtrl.SlowMotionStop();
		
		// Waiting one frame separates SlowMotionStop from canSlowMotionFalse.
		yield return null;
		playerCtrl.canSlowMotionFalse();
		
		BGObj.SetActive(false);
		KOObj.SetActiveRecursively(true);
		
		// Any ratio not listed keeps the overlay's current scale.
		if (gl.screenRatio == "16/9" || gl.screenRatio == "3/2") KOBGTrans.localScale = new Vector3(0.181658f, 0.181658f, 0.181658f);
		else if (gl.screenRatio == "19.5/9") KOBGTrans.localScale = new Vector3(0.22f, 0.181658f, 0.181658f);
		else if (gl.screenRatio == "4/3") KOBGTrans.localScale = new Vector3(0.181658f, 0.222681f, 0.181658f);
		
		// A time scale of 0.15 stretches the scaled waits below: 0.01 s lasts about 0.067 s of
		// real time, and 0.40 s about 2.67 s. Setting "UIOut" to speed 7 gives 7 × 0.15 = 1.05,
		// close to its normal rate.
		Time.timeScale = 0.15f;
		
		UIAnim["UIOut"].speed = 7;
		
		flashRender.enabled = true;
		flashSprite.color = new Color(0, 0, 0, 1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1, 1, 1, 1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(0, 0, 0, 1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		
		text01Render.enabled = true;
		text02Render.enabled = true;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		
		text01Trans.localPosition = new Vector3(-0.102f, -0.016f, -0.029f);
		text02Trans.localPosition = new Vector3(0.1f, 0.049f, -0.029f);
		
		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		
		yield return new WaitForSeconds(0.40f);
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		
		yield return new WaitForSeconds(0.02f);
		flashRender.enabled = true;
		flashSprite.color = new Color(0, 0, 0, 1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1, 1, 1, 1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		KOObj.SetActiveRecursively(false);
		BGObj.SetActive(true);
		
		// Restores normal time and UI clip speed before slow motion is allowed again on the next
		// frame.
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
		
		yield return null;
		playerCtrl.canSlowMotionTrue();
		
	}
}
