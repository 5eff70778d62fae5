/*
 * Scripts one underwater stage from intro to exit. Awake instantiates the land and swim player
 * prefabs chosen by gl.outfit and caches scene objects found by tag or by name. Start then runs a
 * timed intro coroutine (fall, splashes, gun pickup), hands control to the swim player, and
 * launches Follow01, the timed spawn script that ends in LaunchBigEnemy. Each frame, Update keeps
 * two backgrounds leapfrogging ahead of moveStageTrans, which also anchors the swim player, the
 * column enemy waves, the background ships and the broken ship. LoadLevel and RestartLevel fade
 * out, empty the "PublicPool" pool and switch scenes, while KOBG plays a slowed flash-and-text
 * effect and restores normal speed afterwards.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;

[Serializable]
public class Stage41Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start and compared with "3/2", "4/3", "16/9" and "19.5/9"; any
	/// other value leaves the ratio-specific boundary and boss bar placements at their scene
	/// values.
	/// </summary>
	private string screenRatio;
	/// <summary>
	/// Saved under the "LoadLevel" key just before LoadLevel switches to the "Loading" scene.
	/// </summary>
	public string nextLevelName;

	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;

	private bool nextStage=false;
	private bool wave0_start=true;
	private bool wave01_start=true;
	private bool wave02_start=true;
	private bool wave03_start=true;
	
	/// <summary>
	/// Animation on the object tagged "UICamera"; only its "UIIn" and "UIOut" clips are played
	/// here, and KOBG temporarily changes the speed of "UIOut".
	/// </summary>
	private Animation UIAnim;
	/// <summary>
	/// Its renderer, like fingerObj's, is re-enabled by Default and Default02, and fingerObj is
	/// also sent "PlayFingerAnim" there.
	/// </summary>
	public GameObject arrowObj;
	public GameObject fingerObj;

	/// <summary>
	/// Receives "FadeIn" at the start of both LoadLevel and RestartLevel.
	/// </summary>
	public GameObject fadeObj;
	
	/// <summary>
	/// Loaded from Resources in Awake. The path depends on gl.outfit, and the spawned instance is
	/// then looked up by its "Player" tag.
	/// </summary>
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;

	/// <summary>
	/// The swim player is the one controlled in this stage; Awake parents its instance under
	/// moveStageTrans so it travels with the stage.
	/// </summary>
	private GameObject playerSwimPrefabObj;
	private Transform playerSwimPrefab;
	private Transform playerSwimTrans;
	private PlayerSwimCtrl playerSwimCtrl;
	
	/// <summary>
	/// Looked up from the "PublicPool" pool in Start.
	/// </summary>
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	/// <summary>
	/// Found by the "CameraRoot" tag. ChangeCameraTarget01 and RecoverCameraTarget set its fields
	/// directly, while Start talks to it through SendMessage.
	/// </summary>
	private CameraCtrl cameraCtrl;
	
	/// <summary>
	/// GameLogic on this same GameObject. It supplies outfit, screenRatio, music and sfx flags and
	/// bgLoopSpeed, and holds the kill counters that Default resets.
	/// </summary>
	private GameLogic gl;
	private ItemPanel itemPanel;
	private MovePad movePad;
	
	public float time;
	
	/// <summary>
	/// Found by name in Awake. Left and right are shifted in Start for "19.5/9" and placed
	/// absolutely by Default and Default02.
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
	
	private Collider wave01R_Collider;
	
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;

	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	/// <summary>
	/// Camera target used by ChangeCameraTarget01; Start overrides its local position on "19.5/9"
	/// screens.
	/// </summary>
	public	Transform cameraPoint01;
		
	/// <summary>
	/// Set by Default and Default02; defaultPosMinX and defaultPosMaxX hold the X range the
	/// boundaries are placed around.
	/// </summary>
	private bool toDefault = false;
	private float defaultPosMinX;
	private float defaultPosMaxX;

	/// <summary>
	/// Cleared by Default and Default02; passiveEnemy is only ever set to true, by PassiveEnemy.
	/// </summary>
	private bool spEnemy=false;
	private bool passiveEnemy=false;


	//problem stage
	public Transform moveStageTrans;
	/// <summary>
	/// Plays "PlayerFall" at the start of the intro.
	/// </summary>
	public Animation moveStageAnim;
	/// <summary>
	/// While moveStageAnimFollow is true, Update snaps the swim player to this point every frame.
	/// </summary>
	public Transform moveStageAnimFollowPos;

	/// <summary>
	/// True from the start of the intro until control returns to the player at the end of Start.
	/// </summary>
	private bool moveStageAnimFollow=false;
	
	/// <summary>
	/// Hidden at the moment the swim player is given the gun in Start.
	/// </summary>
	public GameObject floatGun;

	public	Animation	bg01Anim;
	
	public Animation deadEnemy01Anim;
	public GameObject deadEnemyRoot;
	
	/// <summary>
	/// Each splash animator is started by WaterSpark01 or WaterSpark02, and its GameObject is
	/// deactivated 1.8 seconds later.
	/// </summary>
	public tk2dSpriteAnimator waterSparkAnim01;
	public tk2dSpriteAnimator waterSparkAnim02;

	private Renderer waterSpark01Render;
	private Renderer waterSpark02Render;

	/// <summary>
	/// Sent "Launch" by LaunchBigEnemy, which first moves bossBarTrans into view.
	/// </summary>
	public GameObject bigEnemy;
	public Transform bossBarTrans;

	/// <summary>
	/// Hidden in Awake and shown only by ShowBrokeShip.
	/// </summary>
	public GameObject brokeShip;

	/// <summary>
	/// The X of point 01 is the spawn column for most single enemies, coins and volcanoes; point 02
	/// is the origin of the "Down" enemy03/enemy04 spawns and of SpawnCoin02.
	/// </summary>
	public Transform coinSpawnPoint01;
	public Transform coinSpawnPoint02;
	
	public AtkButton_tk2d shootButton;
	
	/// <summary>
	/// Each of these is sent "CanTapFalse" once the intro ends.
	/// </summary>
	public GameObject itemButton01;
	public GameObject itemButton02;
	public GameObject itemButton03;
	public GameObject itemButton04;
	public GameObject itemButton05;

	private AudioController thisAudio;

	/// <summary>
	/// Two backgrounds that Update keeps leapfrogging over each other 5.06 units apart, following
	/// moveStageTrans.
	/// </summary>
	public Transform bg01Trans;
	public Transform bg02Trans;
	
	/// <summary>
	/// Decorative ships that ShipLoop re-places ahead of the stage at random intervals; KOBG hides
	/// them while it runs.
	/// </summary>
	public Transform ship01Trans;
	public Transform ship02Trans;

	/// <summary>
	/// Seconds since the last ship placement. The first placement comes after 15 seconds, and each
	/// later interval is a whole number from 25 to 39.
	/// </summary>
	private float shipTime=0;
	private float shipTimeInterval=15;
	
	private bool loadLevel=false;

	/// <summary>
	/// Saved stage number, loaded in Start. LoadLevel compares it with 42 so that a higher saved
	/// value is never lowered.
	/// </summary>
	private int stageProgress;
	
	/// <summary>
	/// Each *Instance field only keeps the most recent spawn; the earlier instances of a wave are
	/// not tracked.
	/// </summary>
	private Transform enemy01Prefab;
	private Transform enemy01Instance;
	private Transform enemy02Prefab;
	private Transform enemy02Instance;
	private Transform enemy03Prefab;
	private Transform enemy03Instance;
	private Transform enemy04Prefab;
	private Transform enemy04Instance;
	private Transform enemySpinPrefab;
	private Transform enemySpinInstance;
	
	private Transform coinPrefab;
	private Transform coinSpinPrefab;
	private Transform coinSpinInstance;
	
	/// <summary>
	/// Filled by SpawnVolcanoWave01, where each volcano is placed relative to the position of the
	/// previous one.
	/// </summary>
	private Transform volcanoPrefab;
	private Transform volcanoInstance01;
	private Transform volcanoInstance02;
	private Transform volcanoInstance03;
	private Transform volcanoInstance04;
	private Transform volcanoInstance05;
	private Transform volcanoInstance06;
	private Transform volcanoInstance07;
	
	//KO
	public GameObject BG1Obj;
	/// <summary>
	/// Both backgrounds are deactivated while KOBG shows its own backdrop and are reactivated at
	/// its end.
	/// </summary>
	public GameObject BG2Obj;
	
	public GameObject KOObj;
	public Animation KOAnim;
	
	public Renderer text01Render;
	public Renderer text02Render;

	public Transform text01Trans;
	public Transform text02Trans;

	/// <summary>
	/// Full-screen flash that KOBG toggles between black and white for a few frames before and
	/// after the KO text.
	/// </summary>
	public Renderer flashRender;
	public tk2dSprite flashSprite;


	/// <summary>
	/// Scaled per screen ratio in KOBG; an unmatched ratio keeps the current scale.
	/// </summary>
	public	Transform	KOBGTrans;

	/// <summary>
	/// Runs before Start, which relies on every reference cached here. Each GameObject.Find or
	/// FindWithTag result is used without a null check, so a missing object stops Awake with a
	/// NullReferenceException.
	/// </summary>
	public	void	Awake()
	{
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;

		gl = GetComponent(typeof(GameLogic)) as GameLogic;

		// Outfit 0 loads the base prefab; any other value is appended to the path, e.g. outfit 3
		// loads "Players/Outfit/Player_O3".
		if(gl.outfit==0)
			playerPrefabObj = Resources.Load("Players/Player") as GameObject;
		else
			playerPrefabObj = Resources.Load("Players/Outfit/Player_O"+gl.outfit) as GameObject;

		playerPrefab = playerPrefabObj.GetComponent(typeof(Transform)) as Transform;

		// Same rule for the swim prefab, e.g. outfit 3 loads
		// "Players/PlayerSwim/Outfit/PlayerSwim_O3".
		if(gl.outfit==0)
			playerSwimPrefabObj = Resources.Load("Players/PlayerSwim/PlayerSwim") as GameObject;
		else
			playerSwimPrefabObj = Resources.Load("Players/PlayerSwim/Outfit/PlayerSwim_O"+gl.outfit) as GameObject;

		playerSwimPrefab = playerSwimPrefabObj.GetComponent(typeof(Transform)) as Transform;

		// The returned instance is not kept; the next lines find it again by its "Player" tag.
		// Start deactivates this land player 0.1 seconds into the intro.
		Instantiate(playerPrefab, new Vector3(-100,100,-0.2959051f), Quaternion.identity);
		playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		playerCtrl = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		playerCtrl.	ignoreMoney = true;

		Instantiate(playerSwimPrefab, new Vector3(0.04070023f,0.1981766f,-0.1638511f), Quaternion.identity);
		playerSwimTrans = GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform)) as Transform;
		// Reparenting before setting localPosition places the swim player at a fixed offset inside
		// the moving stage, so it moves along with it.
		playerSwimTrans.parent=moveStageTrans;
		playerSwimTrans.localPosition = new Vector3(-0.1211589f,0,0.05882895f);
		playerSwimCtrl = playerSwimTrans.gameObject.GetComponent(typeof(PlayerSwimCtrl)) as PlayerSwimCtrl;

		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl;
		
		itemPanel = GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel)) as ItemPanel;

		movePad = GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad;
			
		UIAnim = GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)) as Animation;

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
		
		waterSpark01Render = waterSparkAnim01.gameObject.GetComponent(typeof(Renderer)) as Renderer;
		waterSpark02Render = waterSparkAnim02.gameObject.GetComponent(typeof(Renderer)) as Renderer;
		
		// Kept hidden until ShowBrokeShip activates it and positions it ahead of the stage.
		brokeShip.SetActiveRecursively(false);
	}

	/// <summary>
	/// Intro timeline: camera messages and stage movement at 0.1 s, splashes at 0.7 s and 1.3 s,
	/// gun at 5.3 s, UI back at 6.8 s, and control plus Follow01 at 7.0 s. The dead enemy root is
	/// removed 12 s later, about 19 s after Start begins. All waits use scaled time.
	/// </summary>
	public	IEnumerator	Start()
	{
		stageProgress = ES2.Load<int>("Stage");

		// Paired with NotCut near the end of this coroutine, after the intro sequence.
		playerSwimCtrl.IsCut();

		itemPanel.swimMode=true;

		// Must be copied before the ratio checks below and before Default, Default02 or BossBarIn
		// run.
		screenRatio = gl.screenRatio;

		// The spawn helpers below use these cached prefabs, so none of them can run before this
		// point in Start.
		enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy01"];
		enemy02Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy02"];
		enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy03"];
		enemy04Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy04"];
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		coinPrefab = PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
		coinSpinPrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloor_CoinSpin"];
		enemySpinPrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloor_EnemySpin"];
		volcanoPrefab = PoolManager.Pools["GamePool"].prefabs["Volcano"];

		// Only the tallest ratio widens the play area here, by 0.05 on each side, and moves the
		// camera point.
		if(screenRatio=="19.5/9")
		{
			boundryLeft.position+=new Vector3(-0.05f,0,0);
			boundryRight.position+=new Vector3(0.05f,0,0);
			cameraPoint01.localPosition = new Vector3(-0.466f,-0.143606f,-0.2851226f);
		}

		playerSwimCtrl.gameObject.SendMessage("HpMax",SendMessageOptions.DontRequireReceiver);
		
		// A flag value of 1 means on; any other value skips the music or ambience.
		if(gl.musicTrigger==1)
		AudioController.PlayMusic("Ocean", 1, 0, 0);
		if(gl.sfxTrigger==1)
		AudioController.PlayAmbienceSound("Amb", 1, 0, 0);

		// The follow flag makes Update pin the swim player to moveStageAnimFollowPos while the
		// fall animation plays.
		moveStageAnim.Play("PlayerFall");
		moveStageAnimFollow = true;
		
		bg01Anim.Play("BGMove01");
		
		deadEnemy01Anim.Play("DeadEnemyFall01");
		
		// UI is hidden for the intro and brought back with "UIIn" about 6.7 seconds later.
		UIAnim.Play("UIOut");

		yield return new WaitForSeconds(0.1f);
		
		// Sent after a 0.1-second wait rather than immediately.
		cameraCtrl.SendMessage("DontOffset",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.SendMessage("DontClamp",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.SendMessage("MoveStageTarget",SendMessageOptions.DontRequireReceiver);

		// From here on only the swim player is active, so the land player is deactivated.
		playerTrans.gameObject.SetActiveRecursively(false);
		
		shootButton.	PlayerSwim();

		// Sends "Move" to the stage root, which starts the stage moving.
		StartMoveStage();
		
		yield return new WaitForSeconds(0.6f);

		StartCoroutine(WaterSpark01());
		AudioController.Play("FallWater1");
		
		yield return new WaitForSeconds(0.6f);

		StartCoroutine(WaterSpark02());
		AudioController.Play("FallWater2");

		//DeadEnemy
		AudioController.Play("CutCall");
			
		yield return new WaitForSeconds(4);
		
		// The floating gun disappears on the same frame the swim player is given the gun.
		floatGun.SetActiveRecursively(false);
		
		playerSwimCtrl.GetGun();
		AudioController.Play("GetGun");
		
		yield return new WaitForSeconds(1.5f);
		
		UIAnim.Play("UIIn");

		yield return new WaitForSeconds(0.2f);
		
		// Control is handed back in two steps: the swim player's NotCut call, then "CtrlTrue" to
		// the move pad.
		playerSwimCtrl.NotCut();
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);

		// After this, Update stops snapping the swim player to the animation point, so it can move
		// freely inside the stage.
		moveStageAnimFollow = false;

		itemButton01.SendMessage("CanTapFalse",SendMessageOptions.DontRequireReceiver);
		itemButton02.SendMessage("CanTapFalse",SendMessageOptions.DontRequireReceiver);
		itemButton03.SendMessage("CanTapFalse",SendMessageOptions.DontRequireReceiver);
		itemButton04.SendMessage("CanTapFalse",SendMessageOptions.DontRequireReceiver);
		itemButton05.SendMessage("CanTapFalse",SendMessageOptions.DontRequireReceiver);
		
		// Follow01 is started, not awaited, so the 12-second wait below runs alongside the spawn
		// script.
		StartCoroutine(Follow01());
		
		yield return new WaitForSeconds(12);
		
		deadEnemyRoot.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Backgrounds leapfrog over each other. For example, with bg02 at x=5.06, once the stage
	/// passes 5.76 bg01 jumps to 10.12; once the stage passes 10.82, bg02 jumps to 15.18, and so
	/// on. Only x changes; y and z are kept.
	/// </summary>
	public	void	Update()
	{
		//bg01
		if(moveStageTrans.position.x > bg02Trans.position.x+0.7f)
		{
			bg01Trans.position = bg01Trans.position=new Vector3(bg02Trans.position.x+5.06f,bg01Trans.position.y,bg01Trans.position.z);
		}
		
		if(moveStageTrans.position.x > bg01Trans.position.x+0.7f)
		{
			bg02Trans.position = bg02Trans.position=new Vector3(bg01Trans.position.x+5.06f,bg02Trans.position.y,bg02Trans.position.z);
		}
		
		// Active only during the intro (see moveStageAnimFollow).
		if(moveStageAnimFollow)
		playerSwimTrans.position = moveStageAnimFollowPos.position;
		
		ShipLoop();
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so the first roll is 1 to 4. 1 or 2 re-places
	/// one ship 1.5 ahead of the stage; 3 or 4 places both, the second 1.2 beyond the first; a ship
	/// not re-placed keeps its old position.
	/// </summary>
	public	void	ShipLoop()
	{
		shipTime += Time.deltaTime;

		if(shipTime >= shipTimeInterval)
		{
			var randRed = UnityEngine.Random.Range(1,5);

			if(randRed==1)
			ship01Trans.position = new Vector3(moveStageTrans.position.x+1.5f,ship01Trans.position.y,ship01Trans.position.z);
			else if(randRed==2)
			ship02Trans.position = new Vector3(moveStageTrans.position.x+1.5f,ship02Trans.position.y,ship02Trans.position.z);
			else if(randRed==3)
			{
				ship01Trans.position = new Vector3(moveStageTrans.position.x+1.5f,ship01Trans.position.y,ship01Trans.position.z);
				ship02Trans.position = new Vector3(ship01Trans.position.x+1.2f,ship02Trans.position.y,ship02Trans.position.z);
			}
			else
			{
				ship02Trans.position = new Vector3(moveStageTrans.position.x+1.5f,ship02Trans.position.y,ship02Trans.position.z);
				ship01Trans.position = new Vector3(ship02Trans.position.x+1.2f,ship01Trans.position.y,ship01Trans.position.z);
			}

			// Each ship independently faces either way: a roll of 1 or 2 sets its x scale to 1 or
			// -1, and y and z scale are kept.
			randRed = UnityEngine.Random.Range(1,3);

			if(randRed==1)
			ship01Trans.localScale =  new Vector3(1,ship01Trans.localScale.y,ship01Trans.localScale.z);
			else
			ship01Trans.localScale =  new Vector3(-1,ship01Trans.localScale.y,ship01Trans.localScale.z);
			
			randRed = UnityEngine.Random.Range(1,3);

			if(randRed==1)
			ship02Trans.localScale =  new Vector3(1,ship02Trans.localScale.y,ship02Trans.localScale.z);
			else
			ship02Trans.localScale =  new Vector3(-1,ship02Trans.localScale.y,ship02Trans.localScale.z);

			// Resetting to 0 rather than subtracting the interval drops any overshoot. The next
			// interval is a whole number from 25 to 39 seconds.
			shipTime = 0;
			shipTimeInterval = UnityEngine.Random.Range(25,40);
		}

	}

	/// <summary>
	/// Ends the stage. It fades out, raises saved progress to 42 if it was lower, and records
	/// nextLevelName. After 0.3 s it despawns everything in "PublicPool", then loads the "Loading"
	/// scene 0.1 s later.
	/// </summary>
	public IEnumerator LoadLevel()
	{
		loadLevel=true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

		if(stageProgress < 42)
		ES2.Save(42,"Stage");

		ES2.Save(nextLevelName,"LoadLevel");
		yield return new WaitForSeconds(0.3f);

		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Same fade and despawn sequence as LoadLevel, but it saves nothing and reloads scene "41".
	/// </summary>
	public IEnumerator RestartLevel()
	{
		loadLevel=true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);

		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);

		Application.LoadLevel("41");
	}

	/// <summary>
	/// Shows the finger and arrow hints and places the boundaries around X range 0.25 to 3.31. On
	/// "3/2" this gives left -0.1955 and right 3.7555; on "4/3" or "16/9" it gives -0.2785 and
	/// 3.8385. Any other ratio leaves both boundaries where they are. It also resets gl.totleCount
	/// and gl.killCount.
	/// </summary>
	public	void	Default()
	{
		spEnemy=false;
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;

		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f+0.0830f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f-0.0830f,boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}

		gl.totleCount=0;
		gl.killCount=0;
	}
	
	/// <summary>
	/// Same as Default but with the right edge at 7.05. On "3/2" the right boundary ends at 7.4955;
	/// on "4/3" or "16/9" it ends at 7.5785. The left side matches Default.
	/// </summary>
	public	void	Default02()
	{
		spEnemy=false;
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;
		
		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f+0.0830f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f-0.0830f,boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		
		gl.totleCount=0;
		gl.killCount=0;
	}
	
	/// <summary>
	/// Sends a fixed target point and a false direction flag to the land player through
	/// SendMessage; no receiver is required.
	/// </summary>
	public	void	PlayerAutoMove01()
	{
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Switches the move pad off, sends the land player toward x=99 at its current z, and asks it
	/// to save HP. One second later it starts LoadLevel.
	/// </summary>
	public	IEnumerator	NextStage()
	{
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Points the camera at cameraPoint01 with clamping and offset off and smoothing 4.
	/// RecoverCameraTarget undoes this.
	/// </summary>
	public	void	ChangeCameraTarget01()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	/// <summary>
	/// Restores the land player as camera target with clamp and offset on; smoothing returns to 5
	/// only after one more second.
	/// </summary>
	public	IEnumerator	RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		
		yield return new WaitForSeconds(1);
		
		cameraCtrl.smooth = 5;
	}

	public	void	UIIn()
	{
		UIAnim.Play("UIIn");
	}

	public	void	UIOut()
	{
		UIAnim.Play("UIOut");
	}
	
	/// <summary>
	/// CtrlTrue and CtrlFalse forward to the move pad. CtrlFalse also runs inside ShowBrokeShip.
	/// </summary>
	public	void	CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	public	void	CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}

	public	void	PassiveEnemy()
	{
		passiveEnemy=true;
	}
	
	/// <summary>
	/// The stage root reacts to "Move" through SendMessage; nothing happens if it has no receiver.
	/// </summary>
	public void StartMoveStage()
	{
		moveStageTrans.gameObject.SendMessage("Move",SendMessageOptions.DontRequireReceiver);
		
	}
	

	/// <summary>
	/// Enables the renderer explicitly, then deactivates the whole splash object after 1.8 seconds
	/// of scaled time. WaterSpark02 does the same for the second splash.
	/// </summary>
	public	IEnumerator	WaterSpark01()
	{
		waterSparkAnim01.PlayFromFrame("WaterSpark",1);
		waterSpark01Render.enabled =true;
		
		yield return new WaitForSeconds(1.8f);
		
		waterSparkAnim01.gameObject.SetActiveRecursively(false);
	}
	public	IEnumerator	WaterSpark02()
	{
		waterSparkAnim02.PlayFromFrame("WaterSpark",1);
		waterSpark02Render.enabled =true;
		
		yield return new WaitForSeconds(1.8f);
		
		waterSparkAnim02.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Spawns four enemy01 in a column at a fixed offset from the stage, 0.1 s apart, with z steps
	/// of 0.25 (0.41, 0.16, -0.09, -0.34). They are parented to moveStageTrans, so they travel with
	/// the stage.
	/// </summary>
	public	IEnumerator	SpawnWave01()
	{
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,0.41f),Quaternion.Euler(0,0,0),moveStageTrans);
		
		yield return new WaitForSeconds(0.1f);
		
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,0.16f),Quaternion.Euler(0,0,0),moveStageTrans);

		yield return new WaitForSeconds(0.1f);
		
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,-0.09f),Quaternion.Euler(0,0,0),moveStageTrans);

		yield return new WaitForSeconds(0.1f);
		
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,-0.34f),Quaternion.Euler(0,0,0),moveStageTrans);
	}
	
	/// <summary>
	/// Spawns only the two middle slots of SpawnWave01's column, 0.1 s apart.
	/// </summary>
	public	IEnumerator	SpawnWave02()
	{
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,0.16f),Quaternion.Euler(0,0,0),moveStageTrans);
		
		yield return new WaitForSeconds(0.1f);
		
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,moveStageTrans.position+new Vector3(0.9639488f,0.06943876f,-0.09f),Quaternion.Euler(0,0,0),moveStageTrans);

	}
	
	/// <summary>
	/// Up and Down split the depth range at -0.25: Up rolls z in [-0.25, 0] and Down rolls it in
	/// [-0.5, -0.25]. X comes from coinSpawnPoint01 and y is fixed. These enemies are not parented
	/// to the stage.
	/// </summary>
	public	void	SpawnEnemy02Up()
	{
		var ranNum = UnityEngine.Random.Range(-0.25f,0);
		
		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}
	
	public	void	SpawnEnemy02Down()
	{
		var ranNum = UnityEngine.Random.Range(-0.5f,-0.25f);
		
		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}

	
	/// <summary>
	/// The spinning coin uses the same rolled z as the enemy, so both appear at the same point.
	/// </summary>
	public	void	SpawnEnemy02UpCoin()
	{
		var ranNum = UnityEngine.Random.Range(-0.25f,0);
		
		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}
	
	public	void	SpawnEnemy02DownCoin()
	{
		var ranNum = UnityEngine.Random.Range(-0.5f,-0.25f);
		
		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab,new Vector3(coinSpawnPoint01.position.x,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}

	/// <summary>
	/// Up spawns at point 01 and plays "PlayWave01"; Down spawns at point 02 and plays
	/// "PlayWave02".
	/// </summary>
	public	void	SpawnEnemy03Up()
	{
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,coinSpawnPoint01.position,Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave01",SendMessageOptions.DontRequireReceiver);
	}
	
	public	void	SpawnEnemy03Down()
	{
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,coinSpawnPoint02.position,Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave02",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Spawns five enemy03 0.3 s apart, 1.2 s in total. The fifth spawn is written out so that it
	/// can also be sent "Coin".
	/// </summary>
	public	IEnumerator	SpawnEnemy03WaveUp()
	{
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,coinSpawnPoint01.position,Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave01",SendMessageOptions.DontRequireReceiver);
		enemy03Instance.SendMessage("Coin",SendMessageOptions.DontRequireReceiver);
	}
	
	public	IEnumerator	SpawnEnemy03WaveDown()
	{
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,coinSpawnPoint02.position,Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave02",SendMessageOptions.DontRequireReceiver);
		enemy03Instance.SendMessage("Coin",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Enemy04 follows the same Up/Down pattern as enemy03.
	/// </summary>
	public	void	SpawnEnemy04Up()
	{
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,coinSpawnPoint01.position,Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave01",SendMessageOptions.DontRequireReceiver);
	}
	
	public	void	SpawnEnemy04Down()
	{
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,coinSpawnPoint02.position,Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave02",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Same five-spawn pattern as SpawnEnemy03WaveUp; only the last enemy04 gets "Coin".
	/// </summary>
	public	IEnumerator	SpawnEnemy04WaveUp()
	{
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,coinSpawnPoint01.position,Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave01",SendMessageOptions.DontRequireReceiver);
		enemy04Instance.SendMessage("Coin",SendMessageOptions.DontRequireReceiver);
	}
	
	public	IEnumerator	SpawnEnemy04WaveDown()
	{
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,coinSpawnPoint02.position,Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave02",SendMessageOptions.DontRequireReceiver);
		enemy04Instance.SendMessage("Coin",SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Taken from "GamePool", not "Enemy". It spawns 0.157 ahead of point 01 with z rolled in
	/// [-0.4, -0.1].
	/// </summary>
	public	void	SpawnEnemySpin()
	{
		var ranNum = UnityEngine.Random.Range(-0.4f,-0.1f);

		enemySpinInstance = PoolManager.Pools["GamePool"].Spawn(enemySpinPrefab,new Vector3(coinSpawnPoint01.position.x+0.157f,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}

	/// <summary>
	/// Five spin enemies, 4 s apart, over 16 s.
	/// </summary>
	public	IEnumerator	SpawnEnemySpinWave()
	{
		SpawnEnemySpin();
		
		yield return new WaitForSeconds(4);

		SpawnEnemySpin();
		
		yield return new WaitForSeconds(4);
		
		SpawnEnemySpin();
		
		yield return new WaitForSeconds(4);

		SpawnEnemySpin();
		
		yield return new WaitForSeconds(4);
		
		SpawnEnemySpin();
	}
	
	/// <summary>
	/// Each coin is told which path to follow: point 01 coins get "Wave01" and point 02 coins get
	/// "Wave02".
	/// </summary>
	public	void	SpawnCoin01()
	{
		Transform coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab,coinSpawnPoint01.position,Quaternion.Euler(0,0,0));
		coinInstance.SendMessage("Wave01",SendMessageOptions.DontRequireReceiver);
	}
	
	public	void	SpawnCoin02()
	{
		Transform coinInstance = PoolManager.Pools["GamePool"].Spawn(coinPrefab,coinSpawnPoint02.position,Quaternion.Euler(0,0,0));
		coinInstance.SendMessage("Wave02",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Same depth roll as SpawnEnemySpin, but the coin sits 0.1 ahead of point 01.
	/// </summary>
	public	void	SpawnCoinSpin()
	{
		var ranNum = UnityEngine.Random.Range(-0.4f,-0.1f);

		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab,new Vector3(coinSpawnPoint01.position.x+0.1f,0.2826085f,ranNum),Quaternion.Euler(0,0,0));
	}

	public	void	SpawnVolcano()
	{
		var volcanoInstance = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(coinSpawnPoint01.position.x,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
	}

	/// <summary>
	/// Six enemy02 at 2 s intervals, over 10 s. They alternate up and down, and the 1st, 4th and
	/// 6th carry a spinning coin.
	/// </summary>
	public	IEnumerator	SpawnWave03()
	{
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(2);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(2);
		
		SpawnEnemy02Up();
		
		yield return new WaitForSeconds(2);
		
		SpawnEnemy02DownCoin();
		
		yield return new WaitForSeconds(2);
		
		SpawnEnemy02Up();
		
		yield return new WaitForSeconds(2);
		
		SpawnEnemy02DownCoin();
	}
	
	/// <summary>
	/// Twelve enemy02 at 1 s intervals, over 11 s. They alternate down and up, and every up spawn
	/// carries a coin.
	/// </summary>
	public	IEnumerator	SpawnWave03_2()
	{
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02Down();
		
		yield return new WaitForSeconds(1);
		
		SpawnEnemy02UpCoin();
	}
	
	/// <summary>
	/// Five coins 0.7 s apart, over 2.8 s; SpawnCoinWave02 does the same from point 02.
	/// </summary>
	public	IEnumerator	SpawnCoinWave01()
	{
		SpawnCoin01();
		
		yield return new WaitForSeconds(0.7f);

		SpawnCoin01();

		yield return new WaitForSeconds(0.7f);

		SpawnCoin01();
		
		yield return new WaitForSeconds(0.7f);

		SpawnCoin01();

		yield return new WaitForSeconds(0.7f);

		SpawnCoin01();
	}
	
	public	IEnumerator	SpawnCoinWave02()
	{
		SpawnCoin02();
		
		yield return new WaitForSeconds(0.7f);
		
		SpawnCoin02();

		yield return new WaitForSeconds(0.7f);

		SpawnCoin02();
		
		yield return new WaitForSeconds(0.7f);

		SpawnCoin02();

		yield return new WaitForSeconds(0.7f);

		SpawnCoin02();
	}

	/// <summary>
	/// Seven volcanoes in a row, each 0.25 to the right of the one before, so they span 1.5 units
	/// from point 01. Alternate ones are sent "SetIdleTime" with 0 and 1.35.
	/// </summary>
	public	void	SpawnVolcanoWave01()
	{
		volcanoInstance01 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(coinSpawnPoint01.position.x,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance01.SendMessage("SetIdleTime",0,SendMessageOptions.DontRequireReceiver);

		volcanoInstance02 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance01.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance02.SendMessage("SetIdleTime",1.35f,SendMessageOptions.DontRequireReceiver);

		volcanoInstance03 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance02.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance03.SendMessage("SetIdleTime",0,SendMessageOptions.DontRequireReceiver);

		volcanoInstance04 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance03.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance04.SendMessage("SetIdleTime",1.35f,SendMessageOptions.DontRequireReceiver);

		volcanoInstance05 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance04.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance05.SendMessage("SetIdleTime",0,SendMessageOptions.DontRequireReceiver);

		volcanoInstance06 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance05.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance06.SendMessage("SetIdleTime",1.35f,SendMessageOptions.DontRequireReceiver);

		volcanoInstance07 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab,new Vector3(volcanoInstance06.position.x+0.25f,0.2710632f,-0.6649823f),Quaternion.Euler(0,0,0));
		volcanoInstance07.SendMessage("SetIdleTime",0,SendMessageOptions.DontRequireReceiver);

	}
	
	/// <summary>
	/// On "4/3" screens the bar is also rescaled; every other ratio only moves it to a fixed
	/// position.
	/// </summary>
	public	void	BossBarIn()
	{
		if(screenRatio=="4/3")
		{
			bossBarTrans.localScale = new Vector3(0.226f, 0.226f, 0.226f);
			bossBarTrans.position = new Vector3(0.45f, 3.759f, 0.031f);
		}
		else
		{
			bossBarTrans.position = new Vector3(0.647f, 3.726f, 0.031f);
		}
	}
		
	/// <summary>
	/// Lifts the bar 10 units up. Calling BossBarIn again puts it back, because that method sets an
	/// absolute position.
	/// </summary>
	public	void	BossBarOut()
	{
		bossBarTrans.position += new Vector3(0,10,0);
	}
		
	/// <summary>
	/// The boss bar is placed before the big enemy receives "Launch".
	/// </summary>
	public	void	LaunchBigEnemy()
	{
		BossBarIn();
		
		bigEnemy.SendMessage("Launch",SendMessageOptions.DontRequireReceiver);
	}
	
	//Stage Spawn
	public	IEnumerator	Follow01()
	{
		// Follow01 starts each wave as its own coroutine without waiting for it, so its own waits
		// leave room for waves to finish. For example, it waits 17.5 s after the 10-second
		// SpawnWave03, and 25 s after the 16-second spin wave. Its waits add up to 139 s of scaled
		// time before LaunchBigEnemy, about 146 s after Start begins. A lowered Time.timeScale, as
		// in KOBG, stretches the schedule.
		yield return new WaitForSeconds(2);
		StartCoroutine(SpawnCoinWave01());
		
		yield return new WaitForSeconds(4);
		
		StartCoroutine(SpawnCoinWave02());

		yield return new WaitForSeconds(5);
		
		StartCoroutine(SpawnEnemy03WaveUp());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy04WaveDown());

		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy03WaveUp());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy04WaveDown());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnWave02());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy03WaveUp());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy04WaveDown());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy03WaveUp());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnEnemy04WaveDown());

		yield return new WaitForSeconds(2);

		StartCoroutine(SpawnWave03());
		
		yield return new WaitForSeconds(17.5f);

		StartCoroutine(SpawnWave01());

		yield return new WaitForSeconds(3);
		
		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(2);
		
		// Called directly, since volcano placement has no waits.
		SpawnVolcanoWave01();

		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnCoinWave01());

		yield return new WaitForSeconds(3);

		StartCoroutine(SpawnCoinWave02());
		
		yield return new WaitForSeconds(5);
		
		StartCoroutine(SpawnEnemy03WaveUp());

		yield return new WaitForSeconds(3);

		StartCoroutine(SpawnEnemy04WaveDown());
		
		yield return new WaitForSeconds(7);
		
		StartCoroutine(SpawnEnemySpinWave());

		yield return new WaitForSeconds(25);

		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnWave02());
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(2);
				
				StartCoroutine(SpawnEnemy03WaveUp());
				
				yield return new WaitForSeconds(2);
				
				StartCoroutine(SpawnEnemy04WaveDown());
				
				yield return new WaitForSeconds(2);
				
				StartCoroutine(SpawnEnemy03WaveUp());
				
				yield return new WaitForSeconds(2);
				
				StartCoroutine(SpawnEnemy04WaveDown());

		yield return new WaitForSeconds(2);

		StartCoroutine(SpawnWave03_2());

		yield return new WaitForSeconds(17.5f);
		
		StartCoroutine(SpawnWave01());

		yield return new WaitForSeconds(3);
		
		StartCoroutine(SpawnWave01());
		
		yield return new WaitForSeconds(4);

		// Last step of the script: shows the boss bar and launches the big enemy.
		LaunchBigEnemy();
	}
	

	public	IEnumerator	ShowBrokeShip()
	{
		// Hides the UI and turns off the move pad before the scripted exit.
		UIOut();
		CtrlFalse();

		brokeShip.SetActiveRecursively(true);
		
		// The broken ship is placed 2.1 ahead of the current stage position; only its x changes,
		// so the scene's y and z are kept.
		var screenPosX = moveStageTrans.position.x+2.1f;
		
		var tempPos = (brokeShip.GetComponent(typeof(Transform)) as Transform).position;
		tempPos.x = screenPosX;
		(brokeShip.GetComponent(typeof(Transform)) as Transform).position = tempPos;

		yield return new WaitForSeconds(1.5f);

		ChangeCameraTarget01();

		yield return new WaitForSeconds(1);

		// About 2.5 s in, the swim player is moved to a fixed position and gl.bgLoopSpeed is set
		// to 0.35. LoadLevel starts 4.3 s later, about 6.8 s after this coroutine begins.
		playerSwimCtrl.ChangePos(new Vector3(0.4497938f,0,-0.1398995f));

		gl.bgLoopSpeed = 0.35f;

		yield return new WaitForSeconds(4.3f);

		StartCoroutine(LoadLevel());
	}

	
	///////////KO//////////
	
	public	IEnumerator	KOBG()
	{
		// Swaps the stage backdrop and ships for the KO overlay, then runs the flash, text-in,
		// shake and text-out steps. Time.timeScale is 0.15 throughout, and each WaitForSeconds
		// counts scaled time, so the 0.4-second shake lasts about 2.7 real seconds.
		BG1Obj.SetActive(false);
		BG2Obj.SetActive(false);

		ship01Trans.gameObject.SetActive(false);
		ship02Trans.gameObject.SetActive(false);
		
		KOObj.SetActiveRecursively(true);
		
		// An unmatched ratio keeps the current KO backdrop scale.
		if(gl.screenRatio=="16/9" || gl.screenRatio=="3/2")
		KOBGTrans.localScale = new Vector3(0.181658f,0.181658f,0.181658f);
		else if(gl.screenRatio=="19.5/9")
		KOBGTrans.localScale = new Vector3(0.22f,0.181658f,0.181658f);
		else if(gl.screenRatio=="4/3")
		KOBGTrans.localScale = new Vector3(0.181658f,0.222681f,0.181658f);

		Time.timeScale = 0.15f;
		// At time scale 0.15, a speed of 7 makes "UIOut" run at about 1.05 times real-time speed.
		UIAnim["UIOut"].speed = 7;


		// Flashes black, white, black, each step one 0.01-second scaled wait, then hides the
		// flash.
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

		// Stopping all three clips first makes the KO text start from its beginning even if an
		// earlier run left a clip mid-play.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");

		KOAnim.Play("KOTextIn");

		// Text positions are set each time before the shake plays.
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

		// Restores the objects hidden at the start, the normal time scale and the "UIOut" speed,
		// in that order.
		KOObj.SetActiveRecursively(false);
		
		BG1Obj.SetActive(true);
		BG2Obj.SetActive(true);
		
		ship01Trans.gameObject.SetActive(true);
		ship02Trans.gameObject.SetActive(true);
		
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
	}
	
	public	void	Main(){}
}
