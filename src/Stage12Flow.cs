/*
 * Runs one side-scrolling stage. It spawns the player, fits the camera limits and the boundary
 * walls to the screen ratio, plays a short intro, and then locks the player into three walled
 * enemy waves in turn as they walk right. Awake loads the player prefab for the chosen outfit and
 * caches scene objects. The Start coroutine reads the saved stage number, sets limits for the
 * screen ratio and drives the intro. Update checks the wave triggers each frame, reshapes the
 * walls and camera limits when a wave begins, spawns pooled enemies on a 0.3-second timer and
 * calls Default when a wave's counts are met. After the last wave, reaching the right edge starts
 * NextStage, which walks the player off, saves progress and loads the Loading scene.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class Stage12Flow : MonoBehaviour{
	
	/// <summary>
	/// Ratio key copied from GameLogic in Start. Only "3/2", "4/3", "16/9" and "19.5/9" have
	/// branches; any other value leaves the camera limits and walls as the scene set them.
	/// </summary>
	private string screenRatio;
	/// <summary>
	/// Set when the third wave is cleared. Update then waits for the player to reach the exit x,
	/// starts NextStage and clears this flag so the coroutine starts only once.
	/// </summary>
	private bool nextStage;
	
	/// <summary>
	/// Scene name that LoadLevel saves under the "LoadLevel" key before it switches to the Loading
	/// scene.
	/// </summary>
	public string nextLevelName;
	
	public bool cutStart;
	
	/// <summary>
	/// A flag is true while its wave runs. Update sets wave01 to wave03 when the player passes each
	/// trigger and clears them when the wave's counts are met; Wave02 can also set wave02 from
	/// outside.
	/// </summary>
	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;
	/// <summary>
	/// One-shot flags. Each stays true until its wave's first frame, so the wall and camera setup
	/// runs once per wave, and a wave's trigger check can't fire again after it has run.
	/// </summary>
	private bool wave0_start=true;
	private bool wave01_start=true;
	private bool wave02_start=true;
	private bool wave03_start=true;
	
	private bool cut01_start=true;
	
	//=== UIAnim
	private Animation UIAnim;
	
	//=== ArrowFinger
	public GameObject arrowObj;
	public GameObject fingerObj;
	
	//=== fade
	public GameObject fadeObj;
	
	//=== Player
	private GameObject playerPrefabObj;
	/// <summary>
	/// Transform of the loaded prefab asset. Awake instantiates a copy of it, and Start finds that
	/// copy through its Player tag.
	/// </summary>
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	//=== Enemy
	private Transform enemyInstance; 
	/// <summary>
	/// Prefab references taken from PoolManager pools in Start; the spawn methods spawn enemies
	/// through the pool rather than instantiating them.
	/// </summary>
	private Transform enemy03Prefab;
	private Transform enemy03_2Prefab;
	private Transform flyEnemyPrefab;
	private Transform slimeEnemyPrefab;
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	//=== cameraCtrl
	private CameraCtrl cameraCtrl;
	
	//=== outfit
	private GameLogic gl;
	
	//=== movePad
	private MovePad movePad;
	
	/// <summary>
	/// Spawn timer shared by all three waves. It is reset only at each 0.3-second check and not
	/// when a wave ends, so time left over carries into the next wave.
	/// </summary>
	public float time;
	
	//=== boundry
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	
	private Transform boundry01;
	private Transform boundry02;
	
	//=== trigger
	private Transform wave0_Trigger;
	/// <summary>
	/// Scene markers found by name in Awake. A wave starts when the player's world x reaches its
	/// trigger's world x, and the trigger's local x anchors that wave's walls.
	/// </summary>
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	
	/// <summary>
	/// Moved to the midpoint between the left and right walls when a wave starts. The edge spawners
	/// compare the player's x with it to choose the far wall.
	/// </summary>
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	//=== USSequencer ====
	public WellFired.USSequencer cut01;
	
	/// <summary>
	/// Targets the camera follows after ChangeCameraTarget01 and ChangeCameraTarget02, while
	/// clamping is off.
	/// </summary>
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	//=== To Default
	private bool toDefault;
	/// <summary>
	/// Default camera limits that Update eases back toward while toDefault is true; Default sets
	/// them for each screen ratio.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	//=== Event Trigger
	private bool spEnemy;
	private bool passiveEnemy;
	
	//=== Enemy
	public GameObject pissEnemyObj;
	/// <summary>
	/// Scripted enemy that appears at wave one. Whether its renderer is enabled gates each visual
	/// step of PissEnemyStart.
	/// </summary>
	public BoneAnimation pissEnemyAnim;
	private Renderer pissEnemyRender;
	private Transform pissEnemyTrans;
	
	//=== Audio
	private AudioController thisAudio;
	/// <summary>
	/// Handles to the two sounds started in Start. PissEnemyStart and StopPissSfx stop or fade
	/// them, and check for null before each use.
	/// </summary>
	private AudioObject pissSfx;
	private AudioObject singSfx;
	
	//=== Data Management
	private bool levelStart=true;
	private bool loadLevel;
	
	//=== Save Game
	private int stageProgress;
	
	/// <summary>
	/// Unity runs this before any Start, so the player copy it creates is already in the scene when
	/// Start looks it up by tag. Every lookup here uses a tag or an exact object name. If one is
	/// missing, Find returns null and the GetComponent call throws a NullReferenceException.
	/// </summary>
	public virtual void Awake(){
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		// Outfit 0 uses the base prefab. Any other value n loads "Players/Outfit/Player_O"
		// followed by n; for example, outfit 2 loads "Players/Outfit/Player_O2".
		if(gl.outfit == 0){
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		}else{
			playerPrefabObj = (GameObject)Resources.Load ("Players/Outfit/Player_O"+gl.outfit);
		}
		
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		
		//=== UI
		UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		//=== Boundry
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		
		boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		
		//=== Trigger
		wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
		
		//=== Enemy
		pissEnemyRender = (Renderer)pissEnemyAnim.gameObject.GetComponent(typeof(Renderer));
		pissEnemyTrans = (Transform)pissEnemyAnim.gameObject.GetComponent(typeof(Transform));
		
		//=== newInstance
		Instantiate(playerPrefab,new Vector3(-0.6370365f,0.1981766f,-0.2959051f),Quaternion.identity);
	}
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		
		//=== Save Game
		stageProgress = ES2.Load<int>("Stage");
		
		//=== getScreenRatio
		screenRatio = gl.screenRatio;
		
		//=== get player component
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		// Both components come from the tagged copy that Awake instantiated.
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		//=== Enemy
		enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		// Marvel is taken from the PublicPool pool; the other prefabs come from the Enemy pool.
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		flyEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["FlyEnemy01"];
		slimeEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["SlimeEnemy01"];
		
		//===== 3:2
		if(screenRatio == "3/2"){
			
			//=== Camera
			cameraCtrl.minPos.x = 0.29f;
			// For 3:2 the camera range is the same as for 4:3 and 16:9, but the walls below are
			// pulled 0.083 further in.
			cameraCtrl.maxPos.x = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((cameraCtrl.minPos.x-0.5285f)+0.083f,boundryLeft.position.y,boundryLeft.position.z);
			// Worked example: left wall = (0.29 - 0.5285) + 0.083 = -0.1555 and right wall = (3.25
			// + 0.5285) - 0.083 = 3.6955, each 0.083 inside the 4:3 walls.
			boundryRight.position = new Vector3((cameraCtrl.maxPos.x+0.5285f)-0.083f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//===== 4:3
		else if(screenRatio == "4/3"){
			
			//=== Camera
			cameraCtrl.minPos.x = 0.29f;
			cameraCtrl.maxPos.x = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			// The walls sit 0.5285 outside the camera limits: 0.29 - 0.5285 = -0.2385 and 3.25 +
			// 0.5285 = 3.7785.
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//===== 16:9
		else if(screenRatio == "16/9"){
			
			//=== Camera
			cameraCtrl.minPos.x = 0.29f;
			cameraCtrl.maxPos.x = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//===== 19.5:9
		else if(screenRatio == "19.5/9"){
			
			//=== Camera
			cameraCtrl.minPos.x = 0.447f;
			// The 19.5:9 camera range is 0.157 narrower on each side: 0.447 = 0.29 + 0.157 and
			// 3.093 = 3.25 - 0.157.
			cameraCtrl.maxPos.x = 3.093f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((cameraCtrl.minPos.x-0.157f)-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			// Adding the 0.157 back before the 0.5285 offset puts the walls at -0.2385 and 3.7785,
			// the same as for 4:3.
			boundryRight.position = new Vector3((cameraCtrl.maxPos.x+0.157f)+0.5285f,boundryRight.position.y,boundryRight.position.z);
			// Shifts the camera root right by the same 0.157 that narrowed the left limit.
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f,0f,0f);
			
		}
		
		//=== Music
		if(gl.musicTrigger == 1){AudioController.PlayMusic("Cave2", 1.0f, 0.0f, 0);}
		// Ambience starts only when "Amb" is not already playing, so a track that is already
		// running is left alone; the music has no such check.
		if(gl.sfxTrigger == 1 && AudioController.IsPlaying("Amb")==false){AudioController.PlayAmbienceSound("Amb", 1.0f, 0.0f, 0);}
		
		// Both sounds start whatever gl.sfxTrigger is set to. The returned handles are kept for
		// PissEnemyStart and StopPissSfx.
		pissSfx = AudioController.Play("Piss");
		singSfx = AudioController.Play("Sing");
		
		// Camera following is off and the UI is hidden for the intro. Both come back after the two
		// 0.4-second waits, at 0.8 seconds.
		cameraCtrl.enable = false;
		
		UIAnim.Play("UIOut");

        yield return new WaitForSeconds(0.4f);
		
		// Sends the player from its spawn x of -0.637 toward x 0.0737. WhenAutoMoveOver handles
		// the end of this move.
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);
		
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.enable = true;
		
		UIAnim.Play("UIIn");
		
	}
	
	/// <summary>
	/// Only the first call acts. It sends CutThruFalse to the player and CtrlTrue to the move pad,
	/// then clears levelStart, so later auto moves such as the one in NextStage leave the controls
	/// unchanged.
	/// </summary>
	public virtual void WhenAutoMoveOver (){
		
		if(levelStart){
			playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
			levelStart=false;
		}
		
	}
	
	/// <summary>
	/// Each frame this eases the camera limits back after a wave, starts each wave when its trigger
	/// is passed, runs that wave's spawns and end check, and after the last wave waits for the
	/// player to reach the exit.
	/// </summary>
	public virtual void Update (){
		
		//=== camera Smooth
		if(toDefault == true && playerCtrl.movement.x != 0){
			
			// Limits widen only while the player is moving horizontally, by 0.8 units per second
			// on each side. Going from a wave limit of 1.0 back to 0.29 takes about 0.89 seconds
			// of movement.
			if(cameraCtrl.minPos.x > defaultPosMinX){
				cameraCtrl.minPos.x -= Time.deltaTime*0.8f;
			}
			if(cameraCtrl.maxPos.x < defaultPosMaxX){
				cameraCtrl.maxPos.x += Time.deltaTime*0.8f;
			}
			
			// Clamps any overshoot from the last step so the limits land exactly on the defaults.
			if(cameraCtrl.minPos.x < defaultPosMinX){
				cameraCtrl.minPos.x = defaultPosMinX;
			}
			if(cameraCtrl.maxPos.x > defaultPosMaxX){
				cameraCtrl.maxPos.x = defaultPosMaxX;
			}
			
		}
		
		//=== Trigger
		if(wave0 == false && wave01 == false && wave02 == false && wave03 == false && wave01_start == true){
			// Wave one starts only when no wave is active and it has not run before.
			if(playerTrans.position.x >= wave01_Trigger.position.x){
				wave01 = true;
			}
		}
		
		//=== Wave 01
		if(wave01 == true){
			
			// A running wave turns off the camera easing, so the limits stay where the wave put
			// them.
			toDefault = false;
			
			if(wave01_start == true){
				
				//===== 3:2
				if(screenRatio == "3/2"){
				
					// Same placement as the 4:3 branch, but each wall sits 0.083 further in.
					boundryLeft.localPosition = new Vector3((wave01_Trigger.localPosition.x-0.519717f)+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3((wave01_Trigger.localPosition.x+1.044381f)-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					// Camera limits go 0.5285 inside the walls' world x, which keeps the view
					// within the arena.
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
		
				}
				//===== 4:3
				else if(screenRatio == "4/3"){
					
					// With the trigger at local x 1.0, the walls go to local 0.480283 and
					// 2.044381, an arena 1.564098 wide.
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
				//===== 16:9
				else if(screenRatio == "16/9"){
					
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
					//===== 19.5:9
				else if(screenRatio == "19.5/9"){
					
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					// 19.5:9 uses different insets here: 0.68 on the left and 0.655 on the right,
					// instead of 0.5285 on both sides.
					cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
					
				}
				
				//=== waveLocation
				waveLocation.position = new Vector3((((boundryRight.position.x - boundryLeft.position.x)/2)+boundryLeft.position.x),waveLocation.position.y,waveLocation.position.z);
				
				// Cleared after setup so later frames of this wave skip it. The midpoint above
				// uses the walls just moved; with walls at world x 0.48 and 2.04, waveLocation
				// goes to 1.26.
				wave01_start = false;
				
				// The scripted enemy sequence starts only if its renderer is still enabled when
				// the wave begins.
				if(pissEnemyRender.enabled == true){
					StartCoroutine(PissEnemyStart());
				}
				
			}
			
			time += Time.deltaTime;
			
			// One slime may spawn at each 0.3-second check. That needs gl.totleCount and
			// gl.killCount of at least 1, gl.totleCountAdd below 6 and gl.enemyCountAdd below 3.
			// The timer resets whether or not a slime spawns.
			if(time >= 0.3f){
				if(gl.totleCount >= 1 && gl.killCount >= 1 && gl.totleCountAdd < 6 && gl.enemyCountAdd < 3){
					SpawnSlimeEnemy();
				}
				time = 0;
			}
			
			// The wave ends when both totleCountAdd and killCountAdd reach 6. Default then reopens
			// the walls and zeroes the counters, so the next wave counts from 0.
			if(gl.totleCount >= 1 && gl.killCount >= 1 && gl.totleCountAdd >= 6 && gl.killCountAdd >= 6){
				
				wave01 = false;
				
				Default();
				
			}
			
		}
		
		//=== Wave 02
		if(wave01 == false && wave02 == false && wave03 == false && wave02_start == true){
			// Wave two can start only when no wave from one to three is running and wave two has
			// not run before.
			if(playerTrans.position.x >= wave02_Trigger.position.x){
				wave02 = true;
			}
		}
		
		if(wave02 == true){
			
			toDefault = false;
			
			if(wave02_start == true){
				
				//===== 3:2
				if(screenRatio == "3/2"){
				
					boundryLeft.localPosition = new Vector3((wave02_Trigger.localPosition.x-0.519717f)+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3((wave02_Trigger.localPosition.x+1.044381f)-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
		
				}
				//===== 4:3
				else if(screenRatio == "4/3"){
					
					boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
				//===== 16:9
				else if(screenRatio == "16/9"){
					
					boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
					//===== 19.5:9
				else if(screenRatio == "19.5/9"){
					
					boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
					
				}
				
				//=== waveLocation
				waveLocation.position = new Vector3((((boundryRight.position.x - boundryLeft.position.x)/2)+boundryLeft.position.x),waveLocation.position.y,waveLocation.position.z);
				
				wave02_start = false;
				
			}
			
			time += Time.deltaTime;
			
			if(time >= 0.3f){
				// Up to 12 fliers spawn, one at most per check, while gl.enemyCountAdd stays below
				// 4.
				if(gl.totleCountAdd < 12 && gl.enemyCountAdd < 4){
					SpawnFlyEnemy();
				}
				time = 0;
			}
			
			// Wave two ends when both counters reach 12.
			if(gl.totleCountAdd >= 12 && gl.killCountAdd >= 12){
				
				wave02 = false;
				
				Default();
				
			}
			
		}
		
		//=== Wave 03
		if(wave01 == false && wave02 == false && wave03 == false && wave03_start == true){
			// Same trigger rule as wave two, using wave three's marker and flag.
			if(playerTrans.position.x >= wave03_Trigger.position.x){
				wave03 = true;
			}
		}
		
		if(wave03 == true){
			
			toDefault = false;
			
			if(wave03_start == true){
				
				//===== 3:2
				if(screenRatio == "3/2"){
				
					boundryLeft.localPosition = new Vector3((wave03_Trigger.localPosition.x-0.519717f)+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3((wave03_Trigger.localPosition.x+1.044381f)-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
		
				}
				//===== 4:3
				else if(screenRatio == "4/3"){
					
					boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
				//===== 16:9
				else if(screenRatio == "16/9"){
					
					boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285f;
					
				}
					//===== 19.5:9
				else if(screenRatio == "19.5/9"){
					
					boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x = boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.655f;
					
				}
				
				//=== waveLocation
				waveLocation.position = new Vector3((((boundryRight.position.x - boundryLeft.position.x)/2)+boundryLeft.position.x),waveLocation.position.y,waveLocation.position.z);
				
				wave03_start = false;
				
			}
			
			time += Time.deltaTime;
			
			if(time >= 0.3f){
				// Up to 7 slimes spawn, while gl.enemyCountAdd stays below 4.
				if(gl.totleCountAdd < 7 && gl.enemyCountAdd < 4){
					SpawnSlimeEnemy();
				}
				time = 0;
			}
			
			if(gl.totleCountAdd >= 7 && gl.killCountAdd >= 7){
				
				wave03 = false;
				
				Default();
				
				// Only clearing wave three arms the exit check below.
				nextStage = true;
				
			}
			
		}
		
		if(nextStage == true){
			
			// The exit x is 3.75226, or 3.66926 for 3:2. That lies just inside the default right
			// wall, which is 3.7785, or 3.6955 for 3:2.
			if(playerTrans.position.x >= (screenRatio == "3/2" ? 3.75226f - 0.083f : 3.75226f)){
				
				StartCoroutine(NextStage());
				nextStage = false;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Timed sequence counted from wave one's start. Show plays at 0.2 s; sing stops and CutMarvel
	/// plays at 0.75 s; the piss sound fades over 0.65 s from 1.15 s; at 1.55 s a pooled enemy03_2
	/// spawns at the scripted enemy's x and z and its object is switched off. The visual steps each
	/// recheck the renderer, while the sound stop and fade run regardless.
	/// </summary>
	public virtual IEnumerator PissEnemyStart()
    {
        yield return new WaitForSeconds(0.2f);
		
		if(pissEnemyRender.enabled == true){
			pissEnemyAnim.Play("Show");
		}
		
		yield return new WaitForSeconds(0.55f);
		
		if(singSfx != null){singSfx.Stop();}
		
		if(pissEnemyRender.enabled == true){
			
			AudioController.Play("CutMarvel");
		
		}
		
		yield return new WaitForSeconds(0.4f);
		
		if(pissSfx != null){pissSfx.FadeOut(0.65f);}
		
		yield return new WaitForSeconds(0.4f);
		
		if(pissEnemyRender.enabled == true){
			
			// The y value 0.1981766 is the ground height used for the player and the other ground
			// spawns.
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(pissEnemyTrans.position.x,0.1981766f,pissEnemyTrans.position.z), Quaternion.identity);
			
			pissEnemyObj.SetActiveRecursively (false);
			
		}
		
    }
	
	/// <summary>
	/// Stops both sounds at once. The null checks let this run even before Start has stored the
	/// handles.
	/// </summary>
	public virtual void StopPissSfx (){
		
		if(singSfx != null){singSfx.Stop();}
		if(pissSfx != null){pissSfx.Stop();}
		
	}
	
	/// <summary>
	/// Spawns at the wall on the far side of waveLocation from the player, at a random z between
	/// BoundryUp and BoundryDown. A value below 0.9 gives enemy03 (90%), otherwise enemy03_2. Both
	/// checks are inclusive, so at exactly the midpoint both walls spawn.
	/// </summary>
	public virtual void SpawnEnemy_W01 (){
		
		float value = Random.value;
		
		if(playerTrans.position.x <= waveLocation.position.x){
			if(value < 0.9f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(value < 0.9f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		
	}
	
	/// <summary>
	/// The four branches give a 50/50 split. A value below 0.5 spawns enemy03_2 and 0.5 or above
	/// spawns enemy03; for example, 0.6 falls in the third branch.
	/// </summary>
	public virtual void SpawnEnemy_W02 (){
		
		float value = Random.value;
		
		if(playerTrans.position.x <= waveLocation.position.x){
			if(value < 0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			}else if(value >= 0.25f && value < 0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else if(value >= 0.5f && value < 0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(value < 0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			}else if(value >= 0.25f && value < 0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else if(value >= 0.5f && value < 0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		
	}
	
	/// <summary>
	/// Uses the same wall choice and 50/50 split as SpawnEnemy_W02.
	/// </summary>
	public virtual void SpawnEnemy_W03 (){
		
		float value = Random.value;
		
		if(playerTrans.position.x <= waveLocation.position.x){
			if(value < 0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			}else if(value >= 0.25f && value < 0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else if(value >= 0.5f && value < 0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			if(value < 0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			}else if(value >= 0.25f && value < 0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else if(value >= 0.5f && value < 0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
			}
		}
		
	}
	
	/// <summary>
	/// Fliers spawn at height 0.3981766, 0.2 above the ground spawns, on the wall away from the
	/// player.
	/// </summary>
	public virtual void SpawnFlyEnemy (){
		
		if(playerTrans.position.x <= waveLocation.position.x){
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, new Vector3(boundryRight.position.x,0.3981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
		}
		if(playerTrans.position.x >= waveLocation.position.x){
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, new Vector3(boundryLeft.position.x,0.3981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity); 
		}
		
	}
	
	/// <summary>
	/// Slimes appear within ±0.5 of the player in x and z. When the player is within 0.5 of a wall,
	/// the x center moves 0.5 inside that wall; with the left wall at 0.48, spawns land between
	/// 0.48 and 1.48.
	/// </summary>
	public virtual void SpawnSlimeEnemy (){
		
		if(playerTrans.position.x < boundryLeft.position.x+0.5f){
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(boundryLeft.position.x + 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,playerTrans.position.z + Random.Range(-0.5f,0.5f)), Quaternion.identity); 
		}else if(playerTrans.position.x > boundryRight.position.x-0.5f){
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(boundryRight.position.x - 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,playerTrans.position.z + Random.Range(-0.5f,0.5f)), Quaternion.identity);
		}else{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(slimeEnemyPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.5f,0.5f),0.1981766f,playerTrans.position.z + Random.Range(-0.5f,0.5f)), Quaternion.identity); 
		}
		
	}
	
	/// <summary>
	/// Fades out, saves progress and the next scene name, waits 0.4 s in total, despawns PublicPool
	/// and loads the Loading scene.
	/// </summary>
	public virtual IEnumerator LoadLevel (){
		
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		// Progress is raised to 13 only when the saved value is 12 or lower, so a later stage
		// already reached is kept.
		if(stageProgress <= 12){ES2.Save<int>(13,"Stage");}
		
		ES2.Save<string>(nextLevelName,"LoadLevel");
		
		yield return new WaitForSeconds(0.3f);
		
		// Only PublicPool instances are despawned before the scene change; the Enemy pool is not
		// touched here.
		PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Loading");
		
	}
	
	/// <summary>
	/// Same fade and despawn as LoadLevel, but it saves nothing and reloads the scene named "12".
	/// </summary>
	public virtual IEnumerator RestartLevel (){
		
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);
		
		PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("12");
		
	}
	
	public virtual void PlayCut (){
		cut01.Stop();
		cut01.Play();
	}
	
	public virtual void StopCut (){
		cut01.Stop();
	}
	
	/// <summary>
	/// Starts wave two from outside. Its wall setup still runs on the next Update only if
	/// wave02_start is still true.
	/// </summary>
	public virtual void Wave02 (){
		wave02 = true;
	}
	
	/// <summary>
	/// Reopens the stage after a wave. It shows the finger and arrow hint, turns on camera easing,
	/// sets the default limits and moves the walls back for the current ratio, then zeroes four
	/// counters. Camera limits are not set directly here; Update eases them toward the defaults.
	/// </summary>
	public virtual void Default (){
		
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		//=== 3:2
		if(screenRatio == "3/2"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((defaultPosMinX-0.5285f)+0.083f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3((defaultPosMaxX+0.5285f)-0.083f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 4:3
		else if(screenRatio == "4/3"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 16:9
		else if(screenRatio == "16/9"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 19.5:9
		else if(screenRatio == "19.5/9"){
			
			//=== Camera
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 3.093f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((defaultPosMinX-0.157f)-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3((defaultPosMaxX+0.157f)+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		
		// This zeroing lets the next wave's counts start fresh. Wave one's spawn check also needs
		// totleCount and killCount to rise to 1 or more again.
		gl.totleCount = 0;
		gl.killCount = 0;
		
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	  
	}
	
	/// <summary>
	/// Performs the same steps as Default.
	/// </summary>
	public virtual void Default02 (){
	
		spEnemy = false;
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		//=== 3:2
		if(screenRatio == "3/2"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((defaultPosMinX-0.5285f)+0.083f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3((defaultPosMaxX+0.5285f)-0.083f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 4:3
		else if(screenRatio == "4/3"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 16:9
		else if(screenRatio == "16/9"){
			
			//=== Camera
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 3.25f;
			
			//=== Boundry
			boundryLeft.position = new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		//=== 19.5:9
		else if(screenRatio == "19.5/9"){
			
			//=== Camera
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 3.093f;
			
			//=== Boundry
			boundryLeft.position = new Vector3((defaultPosMinX-0.157f)-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new Vector3((defaultPosMaxX+0.157f)+0.5285f,boundryRight.position.y,boundryRight.position.z);
			
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	  
	}
	
	/// <summary>
	/// Gives the intro walk its target; AutoMoveTargetDir is sent as false alongside it.
	/// </summary>
	public virtual void PlayerAutoMove01 (){
		
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
		
	}
	
	/// <summary>
	/// Takes input away, walks the player toward x 99, well past every wall, sends SaveHp, and
	/// after 1 s starts LoadLevel.
	/// </summary>
	public virtual IEnumerator NextStage (){
		
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		// WhenAutoMoveOver will not send CutThruFalse after this move, because levelStart is
		// already false.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
		
	}
	
	/// <summary>
	/// Frees the camera from clamping and offset and aims it at cameraPoint01 with smooth 4;
	/// RecoverCameraTarget undoes this.
	/// </summary>
	public virtual void ChangeCameraTarget01 (){
		
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		
		cameraCtrl.smooth = 4;
		
		cameraCtrl.targetTrans = cameraPoint01;
		
	}
	
	public virtual void ChangeCameraTarget02 (){
		
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		
		cameraCtrl.smooth = 4;
		
		cameraCtrl.targetTrans = cameraPoint02;
		
	}
	
	/// <summary>
	/// Points the camera back at the player with clamping and offset on. Smooth stays at 4 from the
	/// change methods for the first second, then rises to 5.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget (){
		
		cameraCtrl.targetTrans = playerTrans;
		
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
		
	}
	
	public virtual void UIIn (){
		UIAnim.Play("UIIn");
	}
	
	public virtual void UIOut (){
		UIAnim.Play("UIOut");
	}
	
	/// <summary>
	/// Passes CtrlTrue and CtrlFalse on to the move pad; nothing happens if the pad has no
	/// receiver.
	/// </summary>
	public virtual void CtrlTrue (){
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void CtrlFalse (){
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void PassiveEnemy (){
		passiveEnemy = true;
	}
	
}
