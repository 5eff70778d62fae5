/*
 * Runs one swimming stage from intro to boss. Awake loads and spawns the walking and swimming
 * player prefabs for the current outfit, then caches scene objects found by tag or name. Start, a
 * coroutine, plays the intro, starts the scrolling move-stage, and then hands off to Follow01.
 * Follow01 is a fixed timeline of pooled enemy, coin and volcano waves that ends in LaunchBoss.
 * Update moves the player's move target, leapfrogs the two background pieces ahead of the
 * move-stage, and ticks the frame-timed boss and bucket waves while their flags are set. Layout
 * code compares the screenRatio string that Start copies from GameLogic, so methods that read it
 * must run after Start has begun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


//_/_/_/_/_/_/_/_/_/_/_/
//_/_/_/	Class	_/_/_/
//_/_/_/_/_/_/_/_/_/_/_/
[Serializable]
public partial class Stage42Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start. It is compared against the exact strings "3/2", "4/3",
	/// "16/9" and "19.5/9", so any other value matches none of the branches and leaves positions
	/// unchanged.
	/// </summary>
	private string screenRatio;

	public string nextLevelName;

	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;

	private bool nextStage = false;

	private bool wave0_start = true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;

	//UI
	private Animation UIAnim;

	public GameObject arrowObj;
	public GameObject fingerObj;

	//fadeinout pan
	public GameObject fadeObj;

	//Player - Prefab
	private GameObject playerPrefabObj;
	/// <summary>
	/// Transform of the loaded player prefab, used only as the Instantiate source in Awake.
	/// </summary>
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;

	//PlayerSwim - Prefab
	private GameObject playerSwimPrefabObj;
	/// <summary>
	/// Swim-player counterpart of playerPrefab.
	/// </summary>
	private Transform playerSwimPrefab;
	private Transform playerSwimTrans;
	private PlayerSwimCtrl playerSwimCtrl;

	//Enemy - Prefab
	private Transform marvelPrefab;
	private Transform marvelInstance;

	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private ItemPanel itemPanel;
	private MovePad movePad;

	//camera movement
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

	/// <summary>
	/// Set true by Default and Default02; nothing in this class clears it.
	/// </summary>
	private bool toDefault;

	/// <summary>
	/// X range that Default and Default02 place the side boundaries around, each boundary sitting
	/// 0.5285 beyond it (less 0.083 on 3/2 screens).
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;

	/// <summary>
	/// spEnemy is cleared by Default and Default02; passiveEnemy is set only by PassiveEnemy.
	/// </summary>
	private bool spEnemy = false;
	private bool passiveEnemy = false;

	//movestage transform
	public Transform moveStageTrans;

	public Transform bossCutTrans;
	public SeaFloorBossCtrl bossCtrl;
	public SmoothMoves.BoneAnimation bossCutAnim;

	public Transform bossBarTrans;

	//dynamic camera target
	public Transform cameraPoint01;
	//<boss>
	public Transform coinSpawnPoint01;
	public Transform coinSpawnPoint02;

	//disable item button during sequence
	public AtkButton_tk2d shootButton;

	public GameObject itemButton01;
	public GameObject itemButton02;
	public GameObject itemButton03;
	public GameObject itemButton04;
	public GameObject itemButton05;

	public Transform playerMoveTarget;

	/// <summary>
	/// While true, Update slides playerMoveTarget along its local x axis. Start raises it for about
	/// 2.2 seconds of the intro.
	/// </summary>
	private bool playerMoveTargetMove = false;

	//SFX Audio
	private AudioController thisAudio;

	//bg
	public Transform bg01Trans;
	public Transform bg02Trans;

	/// <summary>
	/// Set true by LoadLevel and RestartLevel before the fade begins.
	/// </summary>
	private bool loadLevel;

	//Enemy - Prefab
	private Transform enemy01Prefab;
	/// <summary>
	/// Each enemy instance field holds only the most recent spawn of that type; every spawn call
	/// overwrites it.
	/// </summary>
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

	private Transform volcanoPrefab;
	/// <summary>
	/// Filled by SpawnVolcanoWave01, where each volcano is placed relative to the previous one, so
	/// the order of assignment matters.
	/// </summary>
	private Transform volcanoInstance01;
	private Transform volcanoInstance02;
	private Transform volcanoInstance03;
	private Transform volcanoInstance04;
	private Transform volcanoInstance05;
	private Transform volcanoInstance06;
	private Transform volcanoInstance07;

	/// <summary>
	/// While true, Update calls BossWaveAttack every frame.
	/// </summary>
	private bool bossWave = false;
	/// <summary>
	/// Initial count only; LaunchBossWave resets it to 15 before each wave.
	/// </summary>
	private int bossWaveNum = 20;
	/// <summary>
	/// Starts at the 0.3 threshold, so the first BossWaveAttack call spawns at once instead of
	/// waiting 0.3 seconds.
	/// </summary>
	private float bossWaveTime = 0.3f; 

	private Transform bucketPrefab;
	private Transform bucketInstance;

	private bool bucketWave = false;
	/// <summary>
	/// Same scheme as the boss wave: LaunchBucketWave resets the count to 7, and a start of 1.2
	/// makes the first bucket appear on the first tick.
	/// </summary>
	private int bucketNum = 7;
	private float bucketTime = 1.2f;

	//KO BG
	public GameObject BG1Obj;
	public GameObject BG2Obj;
	public GameObject KOObj;
	public Animation KOAnim;
	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;
	public Renderer flashRender;
	public tk2dSprite flashSprite;
	public Transform KOBGTrans;
}




//_/_/_/_/_/_/_/_/_/_/_/
//_/_/_/	Awake	_/_/_/
//_/_/_/_/_/_/_/_/_/_/_/
public partial class Stage42Flow : MonoBehaviour
{
	/// <summary>
	/// Runs before Start, so every reference Start uses is resolved here. Outfit 0 loads the
	/// default prefab; any other value builds a path from the number, e.g. outfit 3 gives
	/// "Players/Outfit/Player_O3".
	/// </summary>
	public void Awake()
	{
		//Audio
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));

		//find game object
		gl = (GameLogic)GetComponent(typeof(GameLogic));

		//assigne character
		if(gl.outfit==0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");

		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);

		// Resources.Load returns null for a missing path, so an outfit without a prefab throws
		// here.
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
			
		//playerswim - Prefab
		if(gl.outfit==0)
			playerSwimPrefabObj = (GameObject)Resources.Load("Players/PlayerSwim/PlayerSwim");

		else
			playerSwimPrefabObj = (GameObject)Resources.Load("Players/PlayerSwim/Outfit/PlayerSwim_O"+gl.outfit);

		// Same outfit rule as the walking player, under the PlayerSwim folder.
		playerSwimPrefab = (Transform)playerSwimPrefabObj.GetComponent(typeof(Transform));

		//spawn player
		Instantiate(playerPrefab, new Vector3(-100, 100, -0.2959051f), Quaternion.identity);
		// The Instantiate result is not kept. The player is found again by tag, which returns one
		// tagged object, so this relies on a single active "Player" in the scene.
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		// Set before Start, which later deactivates this walking player for the swim section.
		playerCtrl.ignoreMoney = true;

		//spawn playerswim
		Instantiate(playerSwimPrefab, new Vector3(0.04070023f, 0.1981766f, -0.1638511f), Quaternion.identity);
		playerSwimTrans = (Transform)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform));
		// Parenting to the move-stage makes the swimmer scroll with it. The local position is set
		// after parenting, so the world position given to Instantiate is replaced.
		playerSwimTrans.parent = moveStageTrans;
		playerSwimTrans.localPosition = new Vector3(-0.728f, 0, 0.05882895f);
		playerSwimCtrl = (PlayerSwimCtrl)playerSwimTrans.gameObject.GetComponent(typeof(PlayerSwimCtrl));

		//otherobject main camera
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		//otherobject item panel
		itemPanel = (ItemPanel)GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel));
		//otherobject move pad
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		//ui camera
		UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));

		// boundry
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));

		// GameObject.Find returns null for a missing name, so each lookup needs an active object
		// with exactly this name, or GetComponent throws.
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));

		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));

		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));

		boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));

		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));

		// The four wave trigger transforms are cached here; this class does not read them again.
		wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));

		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));

		wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));

		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
	}
}



//_/_/_/_/_/_/_/_/_/_/_/
//_/_/_/	Start 	_/_/_/
//_/_/_/_/_/_/_/_/_/_/_/
public partial class Stage42Flow : MonoBehaviour
{
	// INITIALIZATION : statements to be executed immediately after the script was loaded.
	public IEnumerator Start()
	{
		// Blocks cutting during setup; NotCut re-enables it once the move-stage is running.
		playerSwimCtrl.IsCut();
		itemPanel.swimMode = true;

		// Must be copied before any boundary or bar layout that compares it.
		screenRatio = gl.screenRatio;

		//Player Setting(for moveTarget)
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		// Fetched again by tag although Awake already cached these; the values come from the same
		// lookups.
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		playerSwimTrans = (Transform)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform));

		//Enemy - Prefab
		enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy01"];
		// All prefabs come from named PathologicalGames pools, so the "Enemy", "PublicPool" and
		// "GamePool" pools must already exist when Start runs.
		enemy02Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy02"];
		enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy03"];
		enemy04Prefab = PoolManager.Pools["Enemy"].prefabs["SeaFloor_Enemy04"];
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];

		//Coin - Prefab
		coinPrefab = PoolManager.Pools["GamePool"].prefabs["ItemCoin_SeaFloor"];
		coinSpinPrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloor_CoinSpin"];

		//EnemySpin - Prefab
		enemySpinPrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloor_EnemySpin"];

		//Volcano - Prefab
		volcanoPrefab = PoolManager.Pools["GamePool"].prefabs["Volcano"];

		//Bucket - Prefab
		bucketPrefab = PoolManager.Pools["GamePool"].prefabs["SeaFloorBombBucket"];

		//write down screen ratio
		if(screenRatio=="19.5/9")
		{
			// Wider 19.5/9 screens push each side boundary 0.05 outward, e.g. a left boundary at x
			// = -0.3 moves to -0.35.
			boundryLeft.position = boundryLeft.position + new Vector3(-0.05f, 0, 0);
			boundryRight.position = boundryRight.position + new Vector3(0.05f, 0, 0);
		}

		//HP
		playerSwimCtrl.gameObject.SendMessage("HpMax", SendMessageOptions.DontRequireReceiver);

		//bg music
		if(gl.musicTrigger==1&&AudioController.IsPlaying("Ocean")==false)
		{
			// Started only when music is on and the track is not already playing, so reloading the
			// scene does not restart it.
			AudioController.PlayMusic("Ocean", 1, 0, 0);
		}

		//Aquarium sfx
		if(gl.sfxTrigger==1&&AudioController.IsPlaying("Amb")==false)
		{
			AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
		}

		//UI out
		UIAnim.Play("UIOut");
		//wait for ui
		yield return new WaitForSeconds(0.1f);


		//////*************** INITIAL *************////

		//camera initialization
		cameraCtrl.SendMessage("DontOffset", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.SendMessage("DontClamp", SendMessageOptions.DontRequireReceiver);
		// Camera setup happens after the 0.1 second UI wait. Offset and clamping are turned off so
		// the camera follows the move-stage instead of the player.
		cameraCtrl.SendMessage("MoveStageTarget", SendMessageOptions.DontRequireReceiver);

		//Player inactive
		playerTrans.gameObject.SetActiveRecursively(false);

		//stop attack
		shootButton.PlayerSwim();

		// Scrolling must begin before the move target is released, or the swimmer would drift
		// ahead of the stage.
		StartMoveStage();

		//lock sfx
		playerSwimCtrl.GetGun();

		//playerSwim move forward
		playerMoveTargetMove = true;

		//can cut
		playerSwimCtrl.NotCut();

		// During this wait plus the next 0.2 seconds, the move target travels about 0.16 × 2.2 ≈
		// 0.35 units.
		yield return new WaitForSeconds(2);

		//UI belt in
		UIAnim.Play("UIIn");

		yield return new WaitForSeconds(0.2f);

		// Stopping the target before handing control to the move pad keeps the scripted motion and
		// player input from overlapping.
		playerMoveTargetMove = false;
		playerMoveTarget.gameObject.SendMessage("AllThruFalse", SendMessageOptions.DontRequireReceiver);

		//can ctrl
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);

		//can't tap items
		itemButton01.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		// All five item buttons are locked for the swim section; no code in this class unlocks
		// them.
		itemButton02.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		itemButton03.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		itemButton04.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		itemButton05.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);

		// The wave timeline starts about 2.3 seconds after Start begins (0.1 + 2 + 0.2).
		StartCoroutine(Follow01());
	}
}



//_/_/_/_/_/_/_/_/_/_/_/
//_/_/_/	Update 	_/_/_/
//_/_/_/_/_/_/_/_/_/_/_/
public partial class Stage42Flow : MonoBehaviour
{
	// LIFETIME : execute methods of the script's object (and their children) at every frame beginning from the moment of instantiation.
	public void Update()
	{
		//playerSwim move target
		if(playerMoveTargetMove==true)
			playerMoveTarget.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.16f);

		// Leapfrogs the two backgrounds. Once the stage passes 0.7 beyond one piece, the other
		// piece jumps to 5.35 past it. For example, with bg02 at x = 10 and the stage at 10.8,
		// bg01 moves to 15.35, which keeps a piece ahead of the camera.
		if(moveStageTrans.position.x > bg02Trans.position.x + 0.7f)
		{
			float tempX = bg02Trans.position.x;
			Vector3 tempPos = bg01Trans.position; tempPos.x = tempX + 5.35f; bg01Trans.position = tempPos;
		}

		// Mirror of the check above. Both can fire in the same frame only if the pieces overlap.
		if(moveStageTrans.position.x > bg01Trans.position.x + 0.7f)
		{
			float tempX = bg01Trans.position.x;
			Vector3 tempPos = bg02Trans.position; tempPos.x = tempX + 5.35f; bg02Trans.position = tempPos;
		}

		// The boss and bucket waves are timed per frame with Time.deltaTime, not with coroutines,
		// so they can be started and stopped just by their flags.
		if(bossWave)
			BossWaveAttack();

		if(bucketWave)
			BucketWave();
	}
}






///////////////////////////
/////*****LoadLevel*****//
//.....................//
public partial class Stage42Flow : MonoBehaviour
{
	public IEnumerator LoadLevel()
	{
		// Fade first, and despawn the pool later, so pooled objects vanish under the fade.
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		// Saved only the first time, so an existing value is never overwritten.
		if(!ES2.Exists("Section11Done"))
			ES2.Save(1, "Section11Done");

		// The "Loading" scene reads the next scene's name from this key; nextLevelName is written
		// as it stands, empty or not.
		ES2.Save(nextLevelName , "LoadLevel");
		yield return new WaitForSeconds(0.3f);

		// Despawns everything in "PublicPool" before the scene change, so pooled instances are
		// returned to the pool before the next scene loads.
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);

		// Loads the intermediate "Loading" scene rather than nextLevelName directly.
		Application.LoadLevel("Loading");
	}
}
//.....................//
/////*****LoadLevel*****//
///////////////////////////



//////////////////////////
///////*****Other*****//
//........................//
public partial class Stage42Flow : MonoBehaviour
{
	/// <summary>
	/// Same fade-and-despawn sequence as LoadLevel, but it saves nothing and reloads scene "42"
	/// directly.
	/// </summary>
	public IEnumerator RestartLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.3f);

		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);

		Application.LoadLevel("42"); 
	}

	/// <summary>
	/// Resets boundaries to a 0.25–3.31 range and clears the kill counters. On 3/2 the left
	/// boundary goes to 0.25 - 0.5285 + 0.083 = -0.1955 and the right to 3.7555. On 4/3 and 16/9
	/// they go to -0.2785 and 3.8385. A 19.5/9 or unknown ratio leaves both boundaries where they
	/// are.
	/// </summary>
	public void Default()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);

		toDefault = true;

		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f+0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f-0.083f, boundryRight.position.y, boundryRight.position.z);
		}

		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f, boundryRight.position.y, boundryRight.position.z);
		}

		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f, boundryRight.position.y, boundryRight.position.z);
		}

        // Both counters are zeroed after the boundary change, whichever ratio branch ran.
        gl.totleCount = 0;
        gl.killCount = 0;
	}

	/// <summary>
	/// Same as Default but with a wider right edge of 7.05, giving 7.4955 on 3/2 and 7.5785 on 4/3
	/// and 16/9.
	/// </summary>
	public void Default02()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);

		toDefault = true;

		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f+0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f-0.083f, boundryRight.position.y, boundryRight.position.z);
		}

		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f, boundryRight.position.y, boundryRight.position.z);
		}

		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;

			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f, boundryRight.position.y, boundryRight.position.z);
		}

        gl.totleCount = 0;
        gl.killCount = 0;
	}

	public void PlayerAutoMove01()
	{
		// Both messages go to the walking player, which Start deactivates; SendMessage does not
		// reach a script on an inactive object.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator NextStage()
	{
		// This send omits DontRequireReceiver, so Unity logs an error if the move pad has no
		// CtrlFalse handler.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// An x of 99 lies far past the stage, so the player keeps walking right until the 1 second
		// wait ends and LoadLevel takes over.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}
}
//........................//
///////*****Other*****//
//////////////////////////




///////////////////////////
/////*****Camera*****//
//.....................//
public partial class Stage42Flow : MonoBehaviour
{
	public void ChangeCameraTarget01()
	{
		// The camera stops clamping and offsetting and follows cameraPoint01 with smooth 4;
		// RecoverCameraTarget reverses this.
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	public IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		// Smooth returns to 5 only after a second, so the move back to the player uses the value
		// of 4 set by ChangeCameraTarget01.
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}

	//////////////
	//***UI***//
	//..........//
	public void UIIn()
	{
		UIAnim.Play("UIIn");
	}

	public void UIOut()
	{
		UIAnim.Play("UIOut");
	}
	//..........//
	//***UI***//
	//////////////


	///////////////////
	//***movestage***//
	//...................//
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

	public void StartMoveStage()
	{
		// Starts the move-stage scroll that Update's background leapfrog and the stage-parented
		// spawns depend on.
		moveStageTrans.gameObject.SendMessage("Move", SendMessageOptions.DontRequireReceiver);
	}

	//Wave Spawn - Begin
	public IEnumerator SpawnWave01()
	{
		// Four enemies at the same stage-relative x and y, 0.1 seconds apart, with z stepping down
		// by 0.25 from 0.41 to -0.34. Parenting to moveStageTrans makes them scroll with the
		// stage.
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, 0.41f), Quaternion.Euler(0,0,0), moveStageTrans);

		yield return new WaitForSeconds(0.1f);

		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, 0.16f), Quaternion.Euler(0,0,0), moveStageTrans);

		yield return new WaitForSeconds(0.1f);

		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, -0.09f), Quaternion.Euler(0,0,0), moveStageTrans);

		yield return new WaitForSeconds(0.1f);

		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, -0.34f), Quaternion.Euler(0,0,0), moveStageTrans);
	}

	public IEnumerator SpawnWave02()
	{
		// Only the two middle lanes of SpawnWave01 (z 0.16 and -0.09).
		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, 0.16f), Quaternion.Euler(0,0,0), moveStageTrans);

		yield return new WaitForSeconds(0.1f);

		enemy01Instance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, moveStageTrans.position + new Vector3(0.9639488f, 0.06943876f, -0.09f), Quaternion.Euler(0,0,0), moveStageTrans);
	}

	public void SpawnEnemy02Up()
	{
		// The upper band is z in [-0.25, 0] and the lower band is z in [-0.5, -0.25]. Spawns use
		// world positions at coinSpawnPoint01's x and are not parented to the stage.
		float rand = UnityEngine.Random.Range(-0.25f, 0f);

		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public void SpawnEnemy02Down()
	{
		float rand = UnityEngine.Random.Range(-0.5f, -0.25f);

		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public void SpawnEnemy02UpCoin()
	{
		float rand = UnityEngine.Random.Range(-0.25f, 0f);

		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));

		// The spinning coin shares the enemy's exact position, reusing the same random z.
		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public void SpawnEnemy02DownCoin()
	{
		float rand = UnityEngine.Random.Range(-0.5f, -0.25f);

		enemy02Instance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));

		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public void SpawnEnemy03Up()
	{
		// Up variants start at coinSpawnPoint01 with PlayWave01; Down variants start at
		// coinSpawnPoint02 with PlayWave02.
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, coinSpawnPoint01.position, Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemy03Down()
	{
		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, coinSpawnPoint02.position, Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemy03Random()
	{
		// Picks a z in [-0.32, -0.15], speeds the enemy up, chooses either wave path with equal
		// odds, and adds a coin about 10% of the time (rand3 above 0.9).
		float rand = UnityEngine.Random.Range(-0.32f, -0.15f);

		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(coinSpawnPoint01.position.x, coinSpawnPoint01.position.y, rand), Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("SpeedUp", SendMessageOptions.DontRequireReceiver);

		float rand2 = UnityEngine.Random.value;

		if(rand2<=0.5f)
			enemy03Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);

		else
			enemy03Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);

		float rand3 = UnityEngine.Random.value;

		if(rand3>0.9f)
			enemy03Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator SpawnEnemy03WaveUp()
	{
		// Four plain enemies 0.3 seconds apart, then a fifth at 1.2 seconds that carries a coin.
		// The fifth is spawned inline rather than through SpawnEnemy03Up so it can also receive
		// Coin.
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Up();
		yield return new WaitForSeconds(0.3f);

		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, coinSpawnPoint01.position, Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);
		enemy03Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator SpawnEnemy03WaveDown()
	{
		// Lower-lane mirror of SpawnEnemy03WaveUp.
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy03Down();
		yield return new WaitForSeconds(0.3f);

		enemy03Instance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, coinSpawnPoint02.position, Quaternion.Euler(0,0,0));
		enemy03Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);
		enemy03Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemy04Up()
	{
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab, coinSpawnPoint01.position, Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemy04Down()
	{
		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab, coinSpawnPoint02.position, Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemy04Random()
	{
		// Same random scheme as SpawnEnemy03Random, using the enemy04 prefab.
		float rand = UnityEngine.Random.Range(-0.32f, -0.15f);

		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab, new Vector3(coinSpawnPoint01.position.x, coinSpawnPoint01.position.y, rand), Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("SpeedUp", SendMessageOptions.DontRequireReceiver);

		float rand2 = UnityEngine.Random.value;

		if(rand2<=0.5f)
			enemy04Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);

		else
			enemy04Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);

		float rand3 = UnityEngine.Random.value;

		if(rand3>0.9f)
			enemy04Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator SpawnEnemy04WaveUp()
	{
		// Same five-spawn pattern as the enemy03 waves, with the enemy04 prefab.
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Up();
		yield return new WaitForSeconds(0.3f);

		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab, coinSpawnPoint01.position, Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave01", SendMessageOptions.DontRequireReceiver);
		enemy04Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator SpawnEnemy04WaveDown()
	{
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);
		SpawnEnemy04Down();
		yield return new WaitForSeconds(0.3f);

		enemy04Instance = PoolManager.Pools["Enemy"].Spawn(enemy04Prefab, coinSpawnPoint02.position, Quaternion.Euler(0,0,0));
		enemy04Instance.SendMessage("PlayWave02", SendMessageOptions.DontRequireReceiver);
		enemy04Instance.SendMessage("Coin", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnEnemySpin()
	{
		float rand = UnityEngine.Random.Range(-0.4f, -0.1f);
		// Spawned from GamePool rather than the Enemy pool, at a fixed y and a random z in [-0.4,
		// -0.1].
		enemySpinInstance = PoolManager.Pools["GamePool"].Spawn(enemySpinPrefab, new Vector3(coinSpawnPoint01.position.x, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public IEnumerator SpawnEnemySpinWave()
	{
		// Five spins at 0, 4, 8, 12 and 16 seconds.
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

	//Wave Spawn - End
	public void SpawnCoin01()
	{
		Transform tempCoin = PoolManager.Pools["GamePool"].Spawn(coinPrefab, coinSpawnPoint01.position, Quaternion.Euler(0,0,0));
		// Coins from point 01 play Wave01 and coins from point 02 play Wave02, matching the enemy
		// lanes.
		tempCoin.SendMessage("Wave01", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnCoin02()
	{
		Transform tempCoin = PoolManager.Pools["GamePool"].Spawn(coinPrefab, coinSpawnPoint02.position, Quaternion.Euler(0,0,0));
		tempCoin.SendMessage("Wave02", SendMessageOptions.DontRequireReceiver);
	}

	public void SpawnCoinSpin()
	{
		float rand = UnityEngine.Random.Range(-0.4f, -0.1f);
		// Offset 0.1 ahead of coinSpawnPoint01 on x, with the same z range as the spin enemy.
		coinSpinInstance = PoolManager.Pools["GamePool"].Spawn(coinSpinPrefab, new Vector3(coinSpawnPoint01.position.x + 0.1f, 0.2826085f, rand), Quaternion.Euler(0,0,0));
	}

	public void SpawnVolcano()
	{
		Transform tempVolcano = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(coinSpawnPoint01.position.x, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
	}
	//***movestage***//
	//...................//
	/////////////////////////



	///////////////
	///////Follow01
	///////////////
	public IEnumerator SpawnWave03()
	{
		// Six enemy02 spawns 2 seconds apart, alternating bands, with coins on the first, fourth
		// and sixth.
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

	public IEnumerator SpawnWave03_2()
	{
		// Twelve enemy02 spawns 1 second apart over 11 seconds; Follow01 waits 13 seconds after
		// starting it.
		SpawnEnemy02Down();
		yield return new WaitForSeconds(1);
		SpawnEnemy02UpCoin();
		yield return new WaitForSeconds(1);
		SpawnEnemy02Down();
		yield return new WaitForSeconds(1);
		SpawnEnemy02Up();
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
		SpawnEnemy02Up();
		yield return new WaitForSeconds(1);
		SpawnEnemy02Down();
		yield return new WaitForSeconds(1);
		SpawnEnemy02UpCoin();
	}

	public IEnumerator SpawnCoinWave01()
	{
		// Five coins 0.7 seconds apart, the last at 2.8 seconds.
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

	public IEnumerator SpawnCoinWave02()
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

	public void SpawnVolcanoWave01()
	{
		// Seven volcanoes in a row, each 0.25 right of the previous one, so they span 1.5 units
		// from coinSpawnPoint01. Idle times alternate 0 and 1.35, which staggers neighbouring
		// vents.
		volcanoInstance01 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(coinSpawnPoint01.position.x, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance01.SendMessage("SetIdleTime", 0, SendMessageOptions.DontRequireReceiver);

		volcanoInstance02 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance01.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance02.SendMessage("SetIdleTime", 1.35f, SendMessageOptions.DontRequireReceiver);

		volcanoInstance03 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance02.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance03.SendMessage("SetIdleTime", 0, SendMessageOptions.DontRequireReceiver);

		volcanoInstance04 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance03.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance04.SendMessage("SetIdleTime", 1.35f, SendMessageOptions.DontRequireReceiver);

		volcanoInstance05 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance04.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance05.SendMessage("SetIdleTime", 0, SendMessageOptions.DontRequireReceiver);

		volcanoInstance06 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance05.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance06.SendMessage("SetIdleTime", 1.35f, SendMessageOptions.DontRequireReceiver);

		volcanoInstance07 = PoolManager.Pools["GamePool"].Spawn(volcanoPrefab, new Vector3(volcanoInstance06.position.x + 0.25f, 0.2710632f, -0.6649823f), Quaternion.Euler(0,0,0));
		volcanoInstance07.SendMessage("SetIdleTime", 0, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Timeline measured from when Follow01 starts: volcanoes at 2 s, coins at 4 s, enemy03/04
	/// waves from 12 s, spins from 16.5 s, SpawnWave01/02 from 38.5 s, more enemy03/04 waves from
	/// 44.5 s, SpawnWave03_2 at 50 s, SpawnWave01 at 63 s and 65 s, and LaunchBoss at 69 s.
	/// </summary>
	public IEnumerator Follow01()
	{
		yield return new WaitForSeconds(2);

		SpawnVolcanoWave01();
		yield return new WaitForSeconds(2);
		StartCoroutine(SpawnCoinWave01());
		yield return new WaitForSeconds(3);
		// Two consecutive waits add up to an 8 second gap after the coin wave starts.
		yield return new WaitForSeconds(5);

		StartCoroutine(SpawnEnemy03WaveUp());
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(SpawnEnemy04WaveDown());
		yield return new WaitForSeconds(3);
		StartCoroutine(SpawnEnemySpinWave());
		// The spin wave's last spawn comes at 16 seconds, well inside this 22 second gap.
		yield return new WaitForSeconds(22);

		StartCoroutine(SpawnWave01());
		yield return new WaitForSeconds(2);
		StartCoroutine(SpawnWave02());
		yield return new WaitForSeconds(2);
		StartCoroutine(SpawnWave01());
		yield return new WaitForSeconds(2);

		StartCoroutine(SpawnEnemy03WaveUp());
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(SpawnEnemy04WaveDown());
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(SpawnEnemy03WaveUp());
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(SpawnEnemy04WaveDown());
		yield return new WaitForSeconds(1);

		// The waits here are shorter than the sub-waves, so up to four enemy03/04 waves overlap
		// before SpawnWave03_2 starts.
		StartCoroutine(SpawnWave03_2());
		yield return new WaitForSeconds(13);

		StartCoroutine(SpawnWave01());
		yield return new WaitForSeconds(2);
		StartCoroutine(SpawnWave01());
		yield return new WaitForSeconds(4);

		// Started as its own coroutine, so Follow01 ends here while the boss sequence runs on.
		StartCoroutine(LaunchBoss());
	}



	//boss
	public void BossBarIn()
	{
		if(screenRatio=="4/3")
		{
			// 4/3 screens also shrink the bar to 0.226. Every other ratio only moves it, keeping
			// its scale.
			bossBarTrans.localScale = new Vector3(0.226f, 0.226f, 0.226f);
			bossBarTrans.position = new Vector3(0.45f, 3.759f, 0.031f);
		}

		else
			bossBarTrans.position = new Vector3(0.647f, 3.726f, 0.031f);
	}

	public void BossBarOut()
	{
		// Hides the bar by shifting it 10 units up. Calling it twice shifts it 20.
		bossBarTrans.position = bossBarTrans.position + new Vector3(0, 10, 0);
	}


	public IEnumerator LaunchBoss()
	{
        // Like NextStage, this send requires a receiver.
        movePad.SendMessage("CtrlFalse");
		UIOut();

		if(gl.musicTrigger==1)
			AudioController.StopMusic(1);

		yield return new WaitForSeconds(0.8f);

		if(gl.musicTrigger==1)
			AudioController.PlayMusic("Funny", 1, 0, 0);

		// The cut-in is placed 2.1 units ahead of the current stage position, where
		// ChangeCameraTarget01 is expected to look.
		float cutX = moveStageTrans.position.x + 2.1f;
		Vector3 cutTempPos = bossCutTrans.position; cutTempPos.x = cutX; bossCutTrans.position = cutTempPos;
		bossCutAnim.Play("Draw");

		ChangeCameraTarget01();
		// Zeroing bgLoopSpeed freezes the looping background during the cut-in, and 0.15 restores
		// it afterwards.
		gl.bgLoopSpeed = 0;
		
		StartCoroutine(CutSfx());
		// CutSfx's last sound plays at 13.56 seconds, inside this 16 second hold.
		yield return new WaitForSeconds(16);

		cameraCtrl.SendMessage("MoveStageTarget02", SendMessageOptions.DontRequireReceiver);
		gl.bgLoopSpeed = 0.15f;
		BossBarIn();

		UIIn();

		if(gl.musicTrigger==1)
			AudioController.PlayMusic("Boss", 1, 0, 0);

		yield return new WaitForSeconds(0.3f);
		bossCutAnim.Stop("Draw");
		bossCutAnim.Play("Idle");

		// Control returns 0.3 seconds after the boss music starts, and the boss itself launches
		// 2.5 seconds later.
		movePad.SendMessage("CtrlTrue");

		yield return new WaitForSeconds(2.5f);

		StartCoroutine(bossCtrl.Launch());
	}

	/// <summary>
	/// Each wait is relative to the previous sound. The cumulative times are 0.5, 1.84, 2.52, 2.76,
	/// 3.0, 3.44, 4.0, 5.6, 7.76, 8.4, 8.68, 8.92, 9.6, 10.72, 11.64, 12.92 and 13.56 seconds.
	/// </summary>
	public IEnumerator CutSfx()
	{
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("Cut1");

		yield return new WaitForSeconds(1.34f);
		AudioController.Play("CutSwish");

		yield return new WaitForSeconds(0.68f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.24f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.24f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.44f);
		AudioController.Play("CutSwish");

		yield return new WaitForSeconds(0.56f);
		AudioController.Play("Cut2");

		yield return new WaitForSeconds(1.6f);
		AudioController.Play("Cut3");

		yield return new WaitForSeconds(2.16f);
		AudioController.Play("CutSwish");

		yield return new WaitForSeconds(0.64f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.28f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.24f);
		AudioController.Play("CutDraw");

		yield return new WaitForSeconds(0.68f);
		AudioController.Play("Cut4");

		yield return new WaitForSeconds(1.12f);
		AudioController.Play("Cut5");

		yield return new WaitForSeconds(0.92f);
		AudioController.Play("Cut6");

		yield return new WaitForSeconds(1.28f);
		AudioController.Play("Cut7");

		yield return new WaitForSeconds(0.64f);
		AudioController.Play("Cut8");
	}




	///////////////
	///////boss
	///////////////
	
	public void BossWaveAttack()
	{
		// Called from Update each frame while bossWave is set. Time accumulates until it reaches
		// 0.3, then one random enemy spawns and the timer resets. Each gap is therefore at least
		// 0.3 seconds and rounded up to whole frames, so 15 enemies take a little over 4.5
		// seconds.
		bossWaveTime += Time.deltaTime;

		if(bossWaveTime<0.3f)
			return;
		
		if(bossWaveNum>0)
		{
			float rand = UnityEngine.Random.value;
			
			// Even odds between the enemy03 and enemy04 random spawns.
			if(rand<0.5f)
				SpawnEnemy03Random();
			
			else
				SpawnEnemy04Random();
			
			bossWaveNum--;
			// When the count reaches zero the flag clears without resetting the timer, so it stays
			// at 0.3 or more and the next LaunchBossWave spawns on its first tick.
			bossWaveTime = 0;
		}
		
		else
			bossWave = false;
	}
	
	public void LaunchBossWave()
	{
		// Resetting the count is enough to restart; a call while a wave is running simply extends
		// it to 15 more spawns.
		bossWaveNum = 15;
		bossWave = true;
	}
	
	public void SpawnBucket()
	{
        // Buckets are parented to the move-stage at a random x offset in [-0.49, 0.164] from it,
        // tilted 35 degrees about x.
        PoolManager.Pools["GamePool"].Spawn(bucketPrefab, new Vector3(moveStageTrans.position.x + UnityEngine.Random.Range(-0.49f,0.164f), 0.2816886f, 0.7016935f), Quaternion.Euler(35,0,0), moveStageTrans);
    }
	
	/// <summary>
	/// Same accumulator pattern as BossWaveAttack with a 1.2 second gap, so 7 buckets take about
	/// 8.4 seconds.
	/// </summary>
	public void BucketWave()
	{
		bucketTime += Time.deltaTime;
		
		if(bucketTime<1.2f)
			return;
		
		if(bucketNum>0)
		{
			SpawnBucket();
			
			bucketNum--;
			bucketTime = 0;
		}
		
		else
			bucketWave = false;
	}
	
	public void LaunchBucketWave()
	{
		bucketNum = 7;
		bucketWave = true;
	}

	/// <summary>
	/// Swaps the backgrounds for the KO scene, plays a black-white-black flash and the KO text
	/// animation, then restores everything. The ratio branch picks the KO background scale, and any
	/// other ratio keeps the current scale.
	/// </summary>
	public IEnumerator KOBG()
	{
		BG1Obj.SetActive(false);
		BG2Obj.SetActive(false);
		KOObj.SetActiveRecursively(true);

		if(gl.screenRatio=="16/9"||gl.screenRatio=="3/2")
			KOBGTrans.localScale = new Vector3(0.181658f, 0.181658f, 0.181658f);

		else if(gl.screenRatio=="19.5/9")
			KOBGTrans.localScale = new Vector3(0.22f, 0.181658f, 0.181658f);

		else if(gl.screenRatio=="4/3")
			KOBGTrans.localScale = new Vector3(0.181658f, 0.222681f, 0.181658f);

		// WaitForSeconds uses scaled time, so at 0.15 each 0.01 second wait lasts about 0.067 real
		// seconds and the 0.4 second shake about 2.7.
		Time.timeScale = 0.15f;
		// Animations also follow timeScale, so speed 7 makes the UIOut clip run at about 7 × 0.15
		// = 1.05 of normal.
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
		// Stops any earlier run of the three clips so each KO starts from KOTextIn.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");

		KOAnim.Play("KOTextIn");
		// The text positions are reset after Play, so each run starts from the same place whatever
		// an earlier run left behind.
		text01Trans.localPosition = new Vector3(-0.102f, -0.016f, -0.029f);
		text02Trans.localPosition = new Vector3(0.1f, 0.049f, -0.029f);

		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		yield return new WaitForSeconds(0.4f);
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
		BG1Obj.SetActive(true);
		BG2Obj.SetActive(true);
		// Time scale and clip speed are restored only here; if the coroutine is stopped before
		// this line, the game stays at 0.15 speed.
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
	}

	public void Main()
	{
	}
}
//.....................//
/////*****Camera*****//
///////////////////////////
