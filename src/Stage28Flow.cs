/*
 * Runs level 28 from its opening to its exit: a scripted intro where the player bursts out of a
 * snow hill, a boss cutscene, four enemy waves, the cane pickup and score sequence, and the
 * walk-off that saves progress and loads the "Loading" scene. Awake spawns the player model for
 * the current outfit and caches scene objects by tag and name. Start fits the camera limits and
 * edge colliders to the screen ratio, then plays the intro before handing control back. Update
 * works as a flag-driven state machine: a position check starts the boss cutscene, wave flags run
 * timed spawning until their kill targets are met, and Default/Default02 then ease the camera back
 * to its wide limits. The other public methods are entry points for coroutines and messages; they
 * share the GameLogic counters, the CameraCtrl limits and the boundary transforms.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


//*********************************
//This a Class for Level 28.
//*********************************

[System.Serializable]
public class Stage28Flow : MonoBehaviour{
	
	//For Device Compatibility
	private string screenRatio;

	//The level you want to redirect to when finish this level.
	public string nextLevelName;

	//Trigger of CutScene in Level Start.
	public bool cutStart= false;

	//These bools identify each wave, when "true", correspoding wave will be triggered.
	public bool wave0= false;
	/// <summary>
	/// Within this class, only Wave02() raises one of these flags. Update lowers each one on the
	/// frame its wave's total and kill counts both reach the target.
	/// </summary>
	public bool wave01= false;
	public bool wave02= false;
	public bool wave03= false;
	
	//Identify Level End, direct to next level
	private bool nextStage= false;
	
	//*********************************
	//These "_start" identify if this wave "has" been triggered, determines if the inital of corresponding wave can be trigger again.
	private bool wave0_start= true;
	/// <summary>
	/// Each flag lets its wave's boundary and camera layout run only on the first frame that wave
	/// is active. Nothing here sets them back to true, so each layout is computed once per scene
	/// load.
	/// </summary>
	private bool wave01_start= true;
	private bool wave02_start= true;
	private bool wave03_start= true;
	private bool cut01_start= true;
	//*********************************

	//Camera's UI ** Special case for this level.
	private Animation UIAnim;
	
	/// <summary>
	/// Default and Default02 enable the renderers of arrowObj and fingerObj after a wave is cleared
	/// and send PlayFingerAnim to fingerObj.
	/// </summary>
	public GameObject arrowObj;
	

	public GameObject fingerObj;


	//Fade Transition Black Screen ** Special case for this level.
	public GameObject fadeObj;

	//Current selecting Player Model by local Gamerecord.
	private GameObject playerPrefabObj;

	//Transform of Current selecting Player Model.
	private Transform playerPrefab;

	//Transform of current using player in this scene.
	private Transform playerTrans;

	//Player's control and movements script from current player.
	private PlayerCtrl_Touch playerCtrl;


	//Transform of current using enemy in this scene.
	private Transform enemyInstance;

	//The enemy type of current level Inquire spawn system. Check "_PoolSystem" on scene.
	private Transform enemy07Prefab;
	
	//Put "Marvel" effect in "PublicPool" as prefab, and throw to call.
	private Transform marvelPrefab;

	//Current using "Marvel" effect transform for this level.
	private Transform marvelInstance;


	//The camera control script.
	private CameraCtrl cameraCtrl;

	//Game Manager Script on scene.
	private GameLogic gl;

	//ScorePanel script on scene.
	private ScorePanel scorePanel;


	//On screen Move Pad Script.
	private MovePad movePad;
	
//---------------------
	public float time= 0;
//---------------------	

	//*********************************	
	//Boundry GameObjects on scene, contains BoxCollider.
	//"boundryLeft/boundryRight" used as left and right screen edge collider.
	//"boundryUp/boundryDown" used as spawn area of enemy sometimes.
	//"Boundry01/Boundry02" used as these area of currently camera movement.
	private Transform boundryLeft;
	/// <summary>
	/// Start, every wave's first frame, BossCut and Default/Default02 all move boundryLeft and
	/// boundryRight. boundryUp and boundryDown are only read, as the z range for enemy spawns.
	/// </summary>
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	
	//*********************************
	//GameObject with trigger BoxCollider on scene. 
	//Player's enter the trigger will start corresponding wave.
	private Transform wave0_Trigger;
	/// <summary>
	/// Only each trigger's localPosition.x is read here. It anchors where that wave's arena
	/// boundaries are placed.
	/// </summary>
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	
	//*********************************
	//Collider that player could not wondering behind the waveLocation or sides, to keeping challenge. 
	//"R" mean right side, "L" mean left side. For Camera limitation when there.
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	//*********************************
	//GameObject on scene, identify the center of camera limitation.
	public Transform waveLocation;
	
	//*********************************	
	//GameObject to spawn current wave enemy.
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	//The Location that boss appear.
	public Transform cameraPoint01;
	
	//*********************************	
	private bool bossCut= true;
	/// <summary>
	/// BossCut sends "Launch" to this object, and ChangeBossTarget can make it the camera target.
	/// </summary>
	public Transform bossPoint;
	/*********************************/

	//The boss bar(Sprite)
	public Transform bossBarTrans;
	
	//The cane obj to get after defeat boss.
	public Transform caneTrans;
	
	/// <summary>
	/// BossCut uses these. The flare plays first, the statue shakes three times with snow bursts,
	/// and then the statue is deactivated when the boss appears.
	/// </summary>
	public GameObject statue;
	public Animation statueAnim;
	public Animation flareAnim01;
	public Animation flareAnim02;
	
	
	/// <summary>
	/// KOBG hides BG1Obj and shows KOObj for the knockout overlay, then restores both at the end.
	/// </summary>
	public GameObject BG1Obj;
	public GameObject KOObj;
	public Animation KOAnim;
	
	//*********************************		
	public Renderer text01Render;
	public Renderer text02Render;
	
	public Transform text01Trans;
	public Transform text02Trans;

	public Renderer flashRender;
	public tk2dSprite flashSprite;

	public Transform KOBGTrans;
	//*********************************		
	
	
	//*********************************

	
	public Animation cutEnemyAnim;
//---------------------	
	//Animation for validate game screen.
	public Animation cameraShakeAnim;

	/// <summary>
	/// Start plays SnowHillShake twice during the intro and hides snowHill02Render after the second
	/// burst.
	/// </summary>
	public Animation snowHillAnim;
	public Renderer snowHill02Render;
	
	//Put "SnowPiece" and "SnowFall" effect in "GamePool" as prefab, and throw to call.
	//reference them every call. 
	private Transform snowPiecePrefab;

	//Current using "SnowPiece" effect transform for this level.
	private Transform snowPieceInstance;
//---------------------	
	
//---------------------	
	//To recover the camera from these action.
	private bool toDefault= false;
	
	//Current camera boundry of min and max value.
	//These values are different between screen device.
	private float defaultPosMinX;
	/// <summary>
	/// Default/Default02 set these values. Update eases cameraCtrl.minPos.x down to defaultPosMinX
	/// and maxPos.x up to defaultPosMaxX while toDefault is true.
	/// </summary>
	private float defaultPosMaxX;

//---------------------	
	//Only conduct one time.
	private bool spEnemy;


	//Inquire for this cutscene, some scripts need to turn "off/on" individulaly.
	private bool passiveEnemy;

	//Current scene AudioController Script.
	private AudioController thisAudio;

	//Put "snow" effect as prefab, and throw to call.
	private Transform snowPrefab;

	//Current using "snow" effect transform for this level.
	private Transform snowInstance;
	
	//Trigger that loading the level.
	private bool loadLevel= false;
	
	//Current progress of game, using "ES2" plugin instead of PlayerPrefs
	private int stageProgress;

	//Victory Cane Box, where player can get cane to finish this level and get order score.
	//Script on the GameObject of compensation in treasure box, get final score display and actually score give-out.
	public BossBoxRoot bossBoxRoot;
	
	//When level start leaving camera close-up to people overview screen, trigger when first time stand to right in this level.
	private bool levelStart= true;
	
	//When Boss defeat, trigger this bool allow player to get the cane to finish. 
	private bool canGetCane= false;
	//*********************************	
	

	public Stage28Flow() {
		wave0_start= true;
		wave01_start= true;
		wave02_start= true;
		wave03_start= true;
		cut01_start= true;
		bossCut= true;
		levelStart= true;
	}
	
	/// <summary>
	/// Caches scene references and spawns the player. GameLogic must sit on this same GameObject,
	/// since it is taken with GetComponent rather than found by tag.
	/// </summary>
	public virtual void Awake() {
		thisAudio= (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl= (GameLogic)GetComponent(typeof(GameLogic));
		scorePanel= (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		
		// Outfit 0 loads "Players/Player". Any other value is appended to the path, so outfit 3
		// loads "Players/Outfit/Player_O3".
		if(gl.outfit == 0) {
			playerPrefabObj= (GameObject)Resources.Load("Players/Player");
		} else {
			playerPrefabObj= (GameObject)Resources.Load(("Players/Outfit/Player_O" + gl.outfit));
		}
		
		playerPrefab= (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		cameraCtrl= (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		movePad= (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		UIAnim= (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		boundryLeft= (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight= (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp= (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown= (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		boundry01= (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02= (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		
		wave0_Trigger= (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger= (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger= (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		wave03_Trigger= (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
		
		// The player is instantiated in Awake so that Start, which runs after every Awake, can
		// find it by the "Player" tag.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);                                 
	}

	/// <summary>
	/// Intro cutscene. Its waits add up to 0.7 + 1.5 + 1.7 + 1.5 + 1 + 0.5 = 6.9 seconds before the
	/// move pad is re-enabled.
	/// </summary>
	public virtual IEnumerator Start() {
	
		// Read once here. LoadLevel and SaveStageProgress compare against this snapshot, not a
		// fresh load.
		stageProgress= ES2.Load<int>("Stage");
		screenRatio= gl.screenRatio;
		
		playerTrans= (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl= (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		// Prefab references taken from the named PoolManager pools. Spawning and despawning later
		// go through the same pools.
		enemy07Prefab= PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy07"];
		marvelPrefab= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		snowPrefab= PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SnowFall"];
		snowPiecePrefab= PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SnowPiece"];

		playerTrans.gameObject.SendMessage("HpMax", SendMessageOptions.DontRequireReceiver);
		
		// Camera range per ratio, with the edge colliders placed 0.5285 beyond it. For "3/2", left
		// = 0.3 - 0.5285 + 0.083 = -0.1455 and right = 3.0 + 0.5285 - 0.083 = 3.4455. For
		// "19.5/9", left = 0.457 - 0.157 - 0.5285 = -0.2285, the same collider position as "4/3"
		// but with a narrower camera range. Any other ratio string leaves all four values
		// untouched.
		if(screenRatio == "3/2") {
			cameraCtrl.minPos.x= 0.3f;
			cameraCtrl.maxPos.x= 3.0f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "4/3") {
			cameraCtrl.minPos.x= 0.3f;
			cameraCtrl.maxPos.x= 3.0f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "16/9") {
			cameraCtrl.minPos.x= 0.3f;
			cameraCtrl.maxPos.x= 3.0f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "19.5/9") {
			cameraCtrl.minPos.x= 0.457f;
			cameraCtrl.maxPos.x= 2.843f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
			// For "19.5/9" only, the camera root is also shifted 0.157 to the right, matching the
			// 0.157 added to its minimum x.
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f, 0, 0);			
		}
		
		if(gl.musicTrigger == 1) AudioController.PlayMusic("Cave2",1,0,0);
		if(gl.sfxTrigger == 1) AudioController.PlayAmbienceSound("Amb",1,0,0);
		
		// The camera stops following during the burst and is re-enabled once the player has jumped
		// out.
		cameraCtrl.enable= false;
		UIAnim.Play("UIOut");
		playerTrans.gameObject.SendMessage("AllThruTrue", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.7f);
		
		
		AudioController.Play("SmashGround");
		
		yield return new WaitForSeconds(1.5f);
		
		fadeObj.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.7f);
		
		snowHillAnim.Play("SnowHillShake");
		
		AudioController.Play("SnowOut1");
		
		// Places the player at the snow hill for the head-out pose, which the second shake ends.
		playerTrans.position= new Vector3(0.0375f, 0.1981766f, -0.281f);
		playerCtrl.PlayHeadOut();
		
		// The loop runs for i = 1 to 7, spawning seven snow pieces 0.2–0.35 above the player with
		// up to ±0.1 x jitter. This coroutine does not despawn them.
		for(var i= 1; i < 8; i++) {
			snowPieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snowPiecePrefab, (playerTrans.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(0.2f, 0.35f), 0)), Quaternion.identity);                        
		}
		
		yield return new WaitForSeconds(1.5f);
		
		snowHillAnim.Play("SnowHillShake");
		
		AudioController.Play("SnowOut2");
		
		playerCtrl.StopHeadOut();
		
		StartCoroutine(playerCtrl.Jump());
		
		// Lifts the player to y 0.3 for the jump. The 14 pieces below (i = 1 to 14) then spawn
		// relative to this raised position.
		playerTrans.position= new Vector3(playerTrans.position.x, 0.3f, playerTrans.position.z);
		
		for(var i= 1; i < 15; i++) {
				snowPieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snowPiecePrefab, (playerTrans.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(0.2f, 0.35f), 0)), Quaternion.identity);                        
			}
		
		snowHill02Render.enabled= false;
		
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		// Auto-walks the player to x 0.37. The direction flag false is the value this class sends
		// for rightward targets.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.37f, 0.1981766f, -0.281f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable= true;
		
		yield return new WaitForSeconds(1f);
		
		// These three messages go out one second after the walk starts. The move pad is then
		// re-enabled another 0.5 s later.
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AllThruFalse", SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		
		CtrlTrue();

	}

	/// <summary>
	/// Each frame: the boss-cut position check, the camera easing after a wave, the active wave's
	/// spawning and completion, and the exit check.
	/// </summary>
	public virtual void Update() {
	
		//*********************		
		//bossCut
		if(bossCut) {
			// Fires once when the player first reaches x 1.35. bossCut is cleared in the same
			// frame so the coroutine cannot start twice.
			if(playerTrans.position.x >= 1.35f) {
				StartCoroutine(BossCut());
				bossCut= false;
			}		
		}
		//*********************		
		
		if(toDefault && playerCtrl.movement.x != 0) {
			// The limits widen at 0.8 units per second, only on frames where the player is moving,
			// and are then clamped to the defaults. Going from minPos 1.2 down to 0.3 takes 0.9 /
			// 0.8 ≈ 1.1 s of movement.
			if(cameraCtrl.minPos.x > defaultPosMinX)
				cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			if(cameraCtrl.maxPos.x < defaultPosMaxX)
				cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			
			if(cameraCtrl.minPos.x <= defaultPosMinX)
				cameraCtrl.minPos.x= defaultPosMinX;
			if(cameraCtrl.maxPos.x >= defaultPosMaxX)
				cameraCtrl.maxPos.x= defaultPosMaxX;
		}

		//*********************		
		if(wave0) {
			// An active wave cancels the easing on every frame, so the camera limits stay fixed to
			// the arena until the wave ends.
			toDefault= false;
			// Boundaries are set in local space from the trigger's local x, but the camera limits
			// are read back from their world positions.
			if(wave0_start) {
			
				//For Screen Device Reason, multiple boundry in different screen
				if(screenRatio == "3/2") {
					// With a trigger local x of 1.0 on "3/2", left = 1.0 - 0.519717 + 0.083 =
					// 0.563283 and right = 1.0 + 1.044381 - 0.083 = 1.961381 (local). The camera
					// then keeps 0.5285 inside each edge.
					boundryLeft.localPosition= new Vector3(wave0_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave0_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f	;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "4/3") {
					boundryLeft.localPosition= new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "16/9") {
					boundryLeft.localPosition= new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "19.5/9") {
					boundryLeft.localPosition= new Vector3(wave0_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave0_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					// "19.5/9" uses asymmetric margins of 0.68 on the left and 0.655 on the right
					// instead of 0.5285 on both sides.
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.655f;
				}
				// Midpoint of the two edges. Left -0.2 and right 1.4 give (1.4 + 0.2) / 2 - 0.2 =
				// 0.6. SpawnEnemy_W01 compares the player's x with this point.
				waveLocation.position= new Vector3(((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave0_start= false;
			}
			
			// All four waves share this timer. If two wave flags were true in the same frame, both
			// would add deltaTime to it.
			time+= Time.deltaTime;

			if(time >= 0.35f) {
				// Every 0.35 s, one enemy is spawned if fewer than 13 have been counted in total
				// and fewer than 4 are alive. The timer resets whether or not a spawn happens.
				if(gl.totleCount < 13 && gl.enemyCount < 4) SpawnEnemy_W01();
				time= 0;
				
			}		

			// The wave ends only when both counts reach 13. Default02 then resets them to zero, so
			// the next wave counts from scratch.
			if(gl.totleCount >= 13 && gl.killCount >= 13) {
				wave0= false;
				Default02();
			}
		}
		//*********************		
		
		//*********************		
		if(wave01) {
			// Same flow as wave0, with a 0.3 s interval and a target of 16. Completion calls
			// Default.
			toDefault= false;
			if(wave01_start) {
			
				//For Screen Device Reason, multiple boundry in different screen
				if(screenRatio == "3/2") {
					boundryLeft.localPosition= new Vector3(wave01_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave01_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;

				} else if(screenRatio == "4/3") {
					boundryLeft.localPosition= new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "16/9") {
					boundryLeft.localPosition= new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "19.5/9") {
					boundryLeft.localPosition= new Vector3(wave01_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave01_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.655f;
				}
				waveLocation.position= new Vector3(((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave01_start= false;
			}
			
			time+= Time.deltaTime;

			if(time >= 0.3f) {
				if(gl.totleCount < 16 && gl.enemyCount < 4) SpawnEnemy_W01();
				time= 0;
				
			}		

			if(gl.totleCount >= 16 && gl.killCount >= 16) {
				wave01= false;
				Default();
			}
		}
		//*********************		

		//*********************		
		if(wave02) {
			// Same flow with a target of 25. Wave02() is the entry point in this class that raises
			// this flag.
			toDefault= false;
			if(wave02_start) {
			
				//For Screen Device Reason, multiple boundry in different screen
				if(screenRatio == "3/2") {
					boundryLeft.localPosition= new Vector3(wave02_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave02_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;

				} else if(screenRatio == "4/3") {
					boundryLeft.localPosition= new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "16/9") {
					boundryLeft.localPosition= new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "19.5/9") {
					boundryLeft.localPosition= new Vector3(wave02_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave02_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.655f;
				}
				waveLocation.position= new Vector3(((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave02_start= false;
			}
			
			time+= Time.deltaTime;

			if(time >= 0.3f) {
				if(gl.totleCount < 25 && gl.enemyCount < 4) SpawnEnemy_W01();
				time= 0;
				
			}		

			if(gl.totleCount >= 25 && gl.killCount >= 25) {
				wave02= false;
				Default();
			}
		}
		//*********************		
		
		//*********************		
		if(wave03) {
			// Same flow with a target of 21. Completing it also arms nextStage, so the level can
			// be left at the right edge.
			toDefault= false;
			if(wave03_start) {
			
				//For Screen Device Reason, multiple boundry in different screen
				if(screenRatio == "3/2") {
					boundryLeft.localPosition= new Vector3(wave03_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave03_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;

				} else if(screenRatio == "4/3") {
					boundryLeft.localPosition= new Vector3(wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "16/9") {
					boundryLeft.localPosition= new Vector3(wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.5285f;
				} else if(screenRatio == "19.5/9") {
					boundryLeft.localPosition= new Vector3(wave03_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition= new Vector3(wave03_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
					cameraCtrl.minPos.x= boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x= boundryRight.position.x - 0.655f;
				}
				waveLocation.position= new Vector3(((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave03_start= false;
			}
			
			time+= Time.deltaTime;


			if(time >= 0.3f) {
				if(gl.totleCount < 21 && gl.enemyCount < 4) SpawnEnemy_W01();
				time= 0;
				
			}		

			if(gl.totleCount >= 21 && gl.killCount >= 21) {
				wave03= false;
				Default();
				nextStage= true;
			}
		}
		//*********************		
		
		if(nextStage) {
			// The exit threshold is 3.8, or 3.717 on "3/2". The "3/2" threshold stays inside that
			// ratio's default right collider at 3.7455.
			if(playerTrans.position.x >= (screenRatio == "3/2" ? 3.8f - 0.083f : 3.8f)) {
				StartCoroutine(NextStage());
				nextStage= false;
			}
		}		

	}

	public virtual void LateUpdate() {
	}

	/// <summary>
	/// Boss reveal cutscene. It hides the UI and disables the pad, pans the camera, has the player
	/// walk in, shakes the statue three times, launches the boss, and then locks the camera to the
	/// boss arena before restoring control.
	/// </summary>
	public virtual IEnumerator BossCut() {
	
		UIOut();
		
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		
		// Clearing levelStart here means a later WhenAutoMoveOver call can only take its cane
		// branch.
		levelStart= false;
		
		yield return new WaitForSeconds(0.8f);
		
		// The camera unclamps and pans to cameraPoint01. RecoverCameraTarget puts it back on the
		// player near the end.
		ChangeCameraTarget01();
		
		yield return new WaitForSeconds(0.8f);
		
		cutEnemyAnim.Play("EnemyRunAway");
		
		yield return new WaitForSeconds(4.5f);
		
		// Walks the player to x 1.99794 while the music fades out over 3 s, if music is on.
		PlayerAutoMove02();
		
		if(gl.musicTrigger == 1) AudioController.StopMusic(3);
		
		yield return new WaitForSeconds(1);
		
		cutEnemyAnim.gameObject.SetActiveRecursively(false);
		
		yield return new WaitForSeconds(1);
		
		flareAnim01.Play("Flare");
		AudioController.Play("Flare");
		
		yield return new WaitForSeconds(2);
		
		statueAnim.Play("StatueShake");
		
		// Each snow burst is spawned at a fixed spot with a despawn already scheduled after 1.166
		// s. snowInstance is simply overwritten by the next burst.
		snowInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snowPrefab, new Vector3(2.387743f, 0.4242957f, -0.3307638f), Quaternion.identity);                        
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(snowInstance, 1.166f);
		
		AudioController.Play("StoneMove1");
		
		yield return new WaitForSeconds(1.25f);
		
		playerTrans.gameObject.SendMessage("Query", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		statueAnim.Play("StatueShake");
		
		snowInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snowPrefab, new Vector3(2.387743f, 0.4242957f, -0.3307638f), Quaternion.identity);                        
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(snowInstance, 1.166f);
		
		AudioController.Play("StoneMove1");
		
		yield return new WaitForSeconds(2);
		
		statueAnim.Play("StatueShake02");
		
		snowInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snowPrefab, new Vector3(2.387743f, 0.4242957f, -0.3307638f), Quaternion.identity);                        
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(snowInstance, 1.166f);
		
		AudioController.Play("StoneMove2");
		
		yield return new WaitForSeconds(2);
		
		// After the flash, the statue object is turned off and the boss object is sent "Launch".
		// This message has no DontRequireReceiver, so bossPoint needs a receiver for it.
		gl.ScreenFlash03();
		
		statue.SetActiveRecursively(false);
		
		bossPoint.gameObject.SendMessage("Launch");
		AudioController.Play("CutBossShow");
		AudioController.Play("CutBossLaugh");
		
		if(gl.musicTrigger == 1) AudioController.PlayMusic("Boss",1,0,0);
		
		yield return new WaitForSeconds(0.5f);
		
		cameraShakeAnim.Play("shakeMonsterCallShort");
		
		BossBarIn();
		
		yield return new WaitForSeconds(3);
		
		// Boss arena limits. On "3/2", min 2.0 and max 3.05 put the colliders at 1.5545 and
		// 3.4955. On "4/3" and "16/9" they are at 1.4715 and 3.5785, the same as "19.5/9" with its
		// narrower 2.157–2.893 camera range.
		if(screenRatio == "3/2") {
			cameraCtrl.minPos.x= 2.0f;
			cameraCtrl.maxPos.x= 3.05f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "4/3") {
			cameraCtrl.minPos.x= 2.0f;
			cameraCtrl.maxPos.x= 3.05f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "16/9") {
			cameraCtrl.minPos.x= 2.0f;
			cameraCtrl.maxPos.x= 3.05f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		} else if(screenRatio == "19.5/9") {
			cameraCtrl.minPos.x= 2.157f;
			cameraCtrl.maxPos.x= 2.893f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		
		// The camera is back on the player with clamping on, so the new limits above take effect.
		// Control returns 0.5 s later.
		StartCoroutine( RecoverCameraTarget());
		UIIn();
		
		yield return new WaitForSeconds(0.5f);
		
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		
	}

	/// <summary>
	/// Spawns one enemy07 at the arena edge opposite the player, at x = boundryRight.x if the
	/// player is at or left of waveLocation and boundryLeft.x if at or right of it, with z random
	/// between boundryUp and boundryDown. Both random-value branches spawn at the same edge.
	/// </summary>
	public virtual void SpawnEnemy_W01() {
		
		var rX1= UnityEngine.Random.value;

		// Both comparisons are inclusive, so a player standing exactly at waveLocation.x gets two
		// enemies in one call.
		if(playerTrans.position.x <= waveLocation.position.x) {
			if(rX1 < 0.9f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			}		
		}

		if(playerTrans.position.x >= waveLocation.position.x) {
			if(rX1 < 0.9f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			}		
		}
	
	}

	/// <summary>
	/// Uses the same side rule as SpawnEnemy_W01. Each of the four random bands spawns enemy07 at
	/// that side's edge.
	/// </summary>
	public virtual void SpawnEnemy_W02() {
		var rX1= UnityEngine.Random.value;

		if(playerTrans.position.x <= waveLocation.position.x) {
			if(rX1 < 0.25f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.25f && rX1 < 0.5f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.5f && rX1 < 0.75f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			}		
		}

		if(playerTrans.position.x >= waveLocation.position.x) {
			if(rX1 < 0.25f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.25f && rX1 < 0.5f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.5f && rX1 < 0.75f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			}		
		}
	

	}

	/// <summary>
	/// Same side rule and spawn position as SpawnEnemy_W02.
	/// </summary>
	public virtual void SpawnEnemy_W03() {
		var rX1= UnityEngine.Random.value;

		if(playerTrans.position.x <= waveLocation.position.x) {
			if(rX1 < 0.25f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.25f && rX1 < 0.5f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.5f && rX1 < 0.75f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			}		
		}

		if(playerTrans.position.x >= waveLocation.position.x) {
			if(rX1 < 0.25f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.25f && rX1 < 0.5f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        

			} else if(rX1 >= 0.5f && rX1 < 0.75f) {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			
			} else {
				enemyInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);                        
			}		
		}
	}

	/// <summary>
	/// Exit sequence. It fades to black, writes the saved progress keys, records the next bonus
	/// scene name, clears PublicPool, and loads the "Loading" scene 0.4 s later.
	/// </summary>
	public virtual IEnumerator LoadLevel() {
		loadLevel= true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		// These keys are written only if they are absent, so existing saved values are never
		// overwritten.
		if(!ES2.Exists("Section07Done")) ES2.Save<int>(1, "Section07Done");
		
		// Progress only moves forward. A saved stage of 12 becomes 29, while 30 stays 30.
		if(stageProgress < 29) ES2.Save<int>(29, "Stage");

		if(!ES2.Exists("Stage1003")) ES2.Save<int>(1, "Stage1003");

		//Bonus Level section
		int bonus;
		// Random.Range(1, 3) with ints returns 1 or 2. After the first pick, each call saves the
		// other number, so the saved bonus name alternates Bonus2, Bonus1, Bonus2 and so on.
		if(!ES2.Exists("BonusLevel")) {
			bonus= UnityEngine.Random.Range(1, 3);
		} else {
			bonus= ES2.Load<int>("BonusLevel");
		}
		
		if(bonus == 1) {
			ES2.Save<int>(2, "BonusLevel");
			ES2.Save<string>("Bonus2", "LoadLevel");
		} else {
			ES2.Save<int>(1, "BonusLevel");
			ES2.Save<string>("Bonus1", "LoadLevel");
		}
		//~Bonus Level section
		
		yield return new WaitForSeconds(0.3f);

		// Only PublicPool is cleared before the scene change. The other pools used here are not
		// despawned by this call.
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);

		Application.LoadLevel("Loading");	
	}

	/// <summary>
	/// Same forward-only progress rule as LoadLevel, without the scene change.
	/// </summary>
	public virtual void SaveStageProgress() {
		if(stageProgress < 29) ES2.Save<int>(29, "Stage");	
	}

	/// <summary>
	/// Fades out, clears PublicPool and reloads scene "28", so every flag starts over from its
	/// initial value.
	/// </summary>
	public virtual IEnumerator RestartLevel() {
		loadLevel= true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("28");
	}

	/// <summary>
	/// Entry point for another object to start wave02, for example via SendMessage.
	/// </summary>
	public virtual void Wave02() {
		wave02= true;
	}

	/// <summary>
	/// Post-wave reset. It shows the arrow and finger prompt, starts the camera easing in Update,
	/// moves the colliders at once to the wide default layout, and zeroes the wave counters.
	/// </summary>
	public virtual void Default() {
		spEnemy= false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled= true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled= true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault= true;
		// The default layout on "3/2" puts the colliders at 0.3 - 0.5285 + 0.083 = -0.1455 and 3.3
		// + 0.5285 - 0.083 = 3.7455. On "19.5/9" they are at -0.2285 and 3.8285.
		if(screenRatio == "3/2") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);	

		} else if(screenRatio == "4/3") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);	
		} else if(screenRatio == "16/9") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);	
		} else if(screenRatio == "19.5/9") {
			defaultPosMinX= 0.457f;
			defaultPosMaxX= 3.143f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);	

		}
		// Resetting both counters is what lets the next wave's totleCount and killCount checks
		// start from zero.
		gl.totleCount= 0;
		gl.killCount= 0;

	}

	/// <summary>
	/// Same steps and values as Default. This class calls it only after wave0 is cleared.
	/// </summary>
	public virtual void Default02() {
		spEnemy= false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled= true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled= true;
		
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault= true;
		if(screenRatio == "3/2") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);	
		} else if(screenRatio == "4/3") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);	
		} else if(screenRatio == "16/9") {
			defaultPosMinX= 0.3f;
			defaultPosMaxX= 3.3f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);	
		} else if(screenRatio == "19.5/9") {
			defaultPosMinX= 0.457f;
			defaultPosMaxX= 3.143f;
			boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);	

		}
		gl.totleCount= 0;
		gl.killCount= 0;

	}

	/// <summary>
	/// Returns the camera to the player, starts the victory pose after 1 s, and opens the score
	/// panel 1.5 s after that.
	/// </summary>
	public virtual IEnumerator ScoreStart() {
		StartCoroutine( RecoverCameraTarget());
			
		yield return new WaitForSeconds(1);
		
		StartCoroutine(playerCtrl.Victory());
		
		yield return new WaitForSeconds(1.5f);
		
		scorePanel.StartCoroutine("ScorePanelStart");
	}

	/// <summary>
	/// After the score panel, ends the cane and victory poses, shows the reward box, and brings
	/// back the UI and pad about 1.54 s later. At 2.04 s it resets the layout and arms the exit
	/// check.
	/// </summary>
	public virtual IEnumerator ScoreFinish() {
		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopCane();
		playerCtrl.StopVictory();
		StartCoroutine(bossBoxRoot.ShowBox());
		
		yield return new WaitForSeconds(0.84f);
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.3f);
		
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);

		// nextStage lets Update start NextStage once the player walks past the right-edge
		// threshold.
		Default();
		nextStage= true;

	}

	/// <summary>
	/// Handles the end of an auto-walk according to the current state. While levelStart is true it
	/// only returns control. Otherwise, if CanGetCane was called, it runs the pickup sequence.
	/// </summary>
	public virtual IEnumerator WhenAutoMoveOver() {
		if(levelStart) {
		
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			levelStart= false;
		
		} else if(canGetCane) {
		
			// Pickup timing: 0.8 s delay, then the camera returns, the cane is taken and hidden,
			// and the victory music starts. The treasure sound plays 0.31 s later and the score
			// panel 1.69 s after that.
			yield return new WaitForSeconds(0.8f);
			
			StartCoroutine( RecoverCameraTarget());

			playerTrans.gameObject.SendMessage("GetCane", SendMessageOptions.DontRequireReceiver);

			caneTrans.gameObject.SetActiveRecursively(false);
			
			// Cleared before the waits so that a second auto-walk ending cannot repeat the pickup.
			canGetCane= false;

			StartCoroutine(VictoryMusic());

			yield return new WaitForSeconds(0.31f);
			
			AudioController.Play("Treasure");
			
			yield return new WaitForSeconds(1.69f);
			
			scorePanel.StartCoroutine("ScorePanelStart");
		}
	}

	/// <summary>
	/// Plays the victory track, then switches back to "Cave2" 31 s later if music is still on.
	/// </summary>
	public virtual IEnumerator VictoryMusic() {
		if(gl.musicTrigger == 1) AudioController.PlayMusic("Victory",1,0,0);
		
		yield return new WaitForSeconds(31);
		
		if(gl.musicTrigger == 1) AudioController.PlayMusic("Cave2",1,0,0);
	}
	
	/// <summary>
	/// Arms the cane branch of WhenAutoMoveOver. It is usually followed by PlayerAutoMoveCane.
	/// </summary>
	public virtual void CanGetCane() {
		canGetCane= true;
	}

	/// <summary>
	/// Auto-walk to a fixed spot near the intro position, moving rightward.
	/// </summary>
	public virtual void PlayerAutoMove01() {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void PlayerAutoMove02() {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(1.99794f, 0.1981766f, -0.3230628f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Walks to the cane with a small -z offset. Direction false is sent when the cane is at or
	/// right of the player, true when it is to the left.
	/// </summary>
	public virtual void PlayerAutoMoveCane() {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", caneTrans.position + new Vector3(0, 0, -0.0728234f), SendMessageOptions.DontRequireReceiver);
		
		if(caneTrans.position.x >= playerTrans.position.x) {
			playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
		} else {
			playerTrans.gameObject.SendMessage("AutoMoveTargetDir", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Level exit. It locks input, makes the player walk toward x 99, well past any boundary here,
	/// saves HP, and starts LoadLevel after 1 s.
	/// </summary>
	public virtual IEnumerator NextStage() {
		// Sent without DontRequireReceiver, unlike the other CtrlFalse calls.
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine (LoadLevel());
	}

	/// <summary>
	/// Turns off clamping and offset so the camera can follow cameraPoint01 beyond the current
	/// limits, with smooth set to 4.
	/// </summary>
	public virtual void ChangeCameraTarget01() {
		cameraCtrl.clamp= false;
		cameraCtrl.enableOffset= false;
		cameraCtrl.smooth= 4;
		cameraCtrl.targetTrans= cameraPoint01;
	}

	/// <summary>
	/// Points the camera at the boss with offset off. It also re-enables the camera but leaves
	/// clamp unchanged.
	/// </summary>
	public virtual void ChangeBossTarget() {
		cameraCtrl.enable= true;
		cameraCtrl.enableOffset= false;
		cameraCtrl.smooth= 4;
		cameraCtrl.targetTrans= bossPoint;
	}
	
	/// <summary>
	/// Puts the camera back on the player with clamping and offset on. smooth is raised to 5 only
	/// after one second.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget() {
		cameraCtrl.targetTrans= playerTrans;
		cameraCtrl.clamp= true;
		cameraCtrl.enableOffset= true;
		
		yield return new WaitForSeconds(1);
		
		cameraCtrl.smooth= 5;
	}

	public virtual void UIIn() {
		UIAnim.Play("UIIn");
	}
	
	public virtual void UIOut() {
		UIAnim.Play("UIOut");
	}

	public virtual void CtrlTrue() {
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void CtrlFalse() {
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PassiveEnemy() {
		passiveEnemy= true;
	}

	/// <summary>
	/// On "4/3" the boss bar is shrunk to 0.226 scale and placed at x 0.45. Every other ratio keeps
	/// its scale and uses x 0.647.
	/// </summary>
	public virtual void BossBarIn() {
		if(screenRatio == "4/3") {
			bossBarTrans.localScale= new Vector3(0.226f, 0.226f, 0.226f);
			bossBarTrans.position= new Vector3(0.45f, 3.759f, 0.031f);
		} else {
			bossBarTrans.position= new Vector3(0.647f, 3.726f, 0.031f);
		}
		

	}


	/// <summary>
	/// Hides the bar by moving it up 10 units. The shift adds up, so two calls move it 20.
	/// </summary>
	public virtual void BossBarOut() {
		bossBarTrans.position= bossBarTrans.position + new Vector3(0, 10, 0);
	}
	
	/// <summary>
	/// Knockout overlay. It stops slow motion, shows the KO background and text under 0.15 time
	/// scale with flash frames, then restores the scene, time scale and UI speed.
	/// </summary>
	public virtual IEnumerator KOBG() {
		playerCtrl.SlowMotionStop();
		// One frame passes between SlowMotionStop and disabling further slow motion.
		yield return null;
		playerCtrl.canSlowMotionFalse();
		
		BG1Obj.SetActive(false);
		KOObj.SetActiveRecursively(true);
		
		// Background scale per ratio: "19.5/9" is widened on x to 0.22, "4/3" is stretched on y to
		// 0.222681, and "16/9" and "3/2" share the base 0.181658.
		if(gl.screenRatio == "16/9" || gl.screenRatio == "3/2") {
			KOBGTrans.localScale= new Vector3(0.181658f, 0.181658f, 0.181658f);
		} else if(gl.screenRatio == "19.5/9") {
			KOBGTrans.localScale= new Vector3(0.220000f, 0.181658f, 0.181658f);
		} else if(gl.screenRatio == "4/3") {
			KOBGTrans.localScale= new Vector3(0.181658f, 0.222681f, 0.181658f);
		}

		// WaitForSeconds uses scaled time, so from here a 0.01 s wait lasts about 0.067 real
		// seconds and the 0.4 s shake about 2.7. The UIOut speed of 7 gives 0.15 × 7 = 1.05, close
		// to normal playback.
		Time.timeScale= 0.15f;
		UIAnim["UIOut"].speed= 7.0f;
		flashRender.enabled= true;
		// Black, white, black, one short wait each, before the text appears.
		flashSprite.color= new Color(0,0,0,1); yield return new WaitForSeconds(0.01f);
		flashSprite.color= new Color(1,1,1,1); yield return new WaitForSeconds(0.01f);
		flashSprite.color= new Color(0,0,0,1); yield return new WaitForSeconds(0.01f);
		flashRender.enabled= false;
		text01Render.enabled= true;
		text02Render.enabled= true;

		// All three KO clips are stopped first, so KOTextIn starts from the beginning. The text
		// pieces are also placed back at fixed positions.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		text01Trans.localPosition= new Vector3(-0.102f, -0.016f, -0.029f);
		text02Trans.localPosition= new Vector3(0.100f, 0.049f, -0.029f);
		
		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		yield return new WaitForSeconds(0.4f);
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		yield return new WaitForSeconds(0.02f);
		flashRender.enabled= true;
		flashSprite.color= new Color(0,0,0,1); yield return new WaitForSeconds(0.01f);
		flashSprite.color= new Color(1,1,1,1); yield return new WaitForSeconds(0.01f);
		flashRender.enabled= false;
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		KOObj.SetActiveRecursively(false);
		BG1Obj.SetActive(true);
		
		// Normal time and UI speed are restored before slow motion is allowed again one frame
		// later.
		Time.timeScale= 1;
		UIAnim["UIOut"].speed= 1;
		
		yield return null;
		playerCtrl.canSlowMotionTrue();
	}

	
	//*********************************
	public virtual void Main() {
	}
}
