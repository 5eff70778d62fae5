/*
 * Runs one stage from intro to exit. Awake loads a player prefab chosen by GameLogic.outfit and
 * spawns it, and Start sets the camera range and side walls for the screen ratio and plays an
 * intro. Update then watches the player's x against two wave triggers, closes the arena around
 * each trigger, and spawns pooled enemies on a timer until GameLogic's spawn and kill counters
 * reach their targets. Default then reopens the arena and zeroes the normal-enemy counters. After
 * the second wave, walking past x 2.69 starts the NextStage cutscene, which runs the cut-enemy and
 * snow-slide coroutines and ends in LoadLevel.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;
using PathologicalGames;

[System.Serializable]
public class Stage26Flow : MonoBehaviour {
	/// <summary>
	/// Copied from GameLogic in Start. Only "3/2", "4/3", "16/9" and "19.5/9" are handled; any
	/// other value leaves the camera range and walls as the scene sets them.
	/// </summary>
	private string screenRatio;
	public string nextLevelName;
	/// <summary>
	/// Set when the player crosses a wave trigger, or from outside through Wave01/Wave02. While a
	/// flag is true, Update runs that wave's spawning every frame.
	/// </summary>
	public bool wave01;
	public bool wave02;
	/// <summary>
	/// Raised when wave two is finished; Update clears it as soon as it starts NextStage, so the
	/// cutscene starts once.
	/// </summary>
	private bool nextStage;
	/// <summary>
	/// One-shot guards: while true, the next frame of the matching wave closes the arena, and after
	/// that they stay false. The constructor arms both.
	/// </summary>
	private bool wave01_start;
	private bool wave02_start;
	
	private Animation UIAnim;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private Transform playerAnimTrans;
	private PlayerCtrl_Touch playerCtrl;
	private Transform enemy01Prefab;
	private Transform enemyInstance;
	private Transform bigEnemyPrefab;
	private Transform bigEnemyInstance;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	/// <summary>
	/// Spawn timer shared by both waves; each wave clears it whenever it fires.
	/// </summary>
	public float time;
	
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	/// <summary>
	/// While true, Update eases the camera range back out to the default range. Default sets it,
	/// and any active wave clears it.
	/// </summary>
	private bool toDefault;
	
  	/// <summary>
  	/// Camera x range outside waves. Start and Default set it from the screen ratio, and Update
  	/// eases toward it.
  	/// </summary>
  	private float defaultPosMinX;
  	private float defaultPosMaxX;
  	
  	/// <summary>
  	/// Moved to the arena's midpoint when a wave begins. Spawn methods compare the player with it
  	/// to pick which wall an enemy enters from.
  	/// </summary>
  	public Transform waveLocation;
  	public Transform waveSpawnL;
  	public Transform waveSpawnR;
  	
  	public Animation cameraShakeAnim;
  	public Transform cameraPoint01;
  	
  	public SkinnedMeshRenderer cutEnemyRender;
  	public Renderer cutEnemyShadowRender;
  	public BoneAnimation cutEnemyAnim;
  	public Transform cutEnemy01Trans;
  	public SkinnedMeshRenderer cutEnemy01Render;
  	public Renderer cutEnemy01ShadowRender;
  	public BoneAnimation cutEnemy01Anim;
  	public Transform cutEnemy02Trans;
  	public SkinnedMeshRenderer cutEnemy02Render;
  	public Renderer cutEnemy02ShadowRender;
  	public BoneAnimation cutEnemy02Anim;
  	public Transform cutEnemy03Trans;
  	public SkinnedMeshRenderer cutEnemy03Render;
  	public Renderer cutEnemy03ShadowRender;
  	public BoneAnimation cutEnemy03Anim;
  	public float cutEnemyMoveSpeed;
  	
  	public Transform snowSlideTrans;
  	public tk2dSpriteAnimator snowSprite01Anim;
  	public Animation snow01Anim;
  	public tk2dSpriteAnimator snowSprite02Anim;
  	public Animation snow02Anim;
  	public tk2dSpriteAnimator snowSprite03Anim;
  	public Animation snow03Anim;
  	public float snowSlideSpeed;
  	/// <summary>
  	/// Range from which the delay to the next snowball is drawn after each spawn.
  	/// </summary>
  	public float snowBallTimeMin;
  	public float snowBallTimeMax;
  	
  	private bool snowBall;
  	private Transform snowBallPrefab;
  	private Transform snowBallInstance;
  	/// <summary>
  	/// Seconds since the last snowball. Because the interval starts at 0, the first snowball comes
  	/// on the first frame snowBall is true.
  	/// </summary>
  	private float snowBallTime;
  	private float snowBallTimeInterval;

	/// <summary>
	/// Saved "Stage" value read in Start; LoadLevel compares it so saved progress is raised to 27
	/// but never lowered.
	/// </summary>
	int stageProgress;
	
	private bool cutEnemy01Run;
	private bool cutEnemy02Run;
	private bool cutEnemy03Run;
	
	private bool snowSlide;
	
	/// <summary>
	/// Arms both one-shot wave setups before any Unity callback runs.
	/// </summary>
	public Stage26Flow(){
		wave01_start = true;
		wave02_start = true;
	}

    public virtual void Awake () {
    	// GameLogic must sit on this same GameObject; its outfit, screenRatio, audio switches and
    	// enemy counters are used throughout.
    	gl = (GameLogic)GetComponent(typeof(GameLogic));

        // Outfit 0 loads the default prefab; any other value loads the numbered outfit, e.g.
        // outfit 2 gives "Players/Outfit/Player_O2".
        if(gl.outfit == 0)
        playerPrefabObj = (GameObject)Resources.Load("Players/Player");
        else
        playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
		playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));
		cameraCtrl = (CameraCtrl) GameObject.FindWithTag("CameraRoot").GetComponent (typeof(CameraCtrl));
		movePad = (MovePad) GameObject.FindWithTag("MovePad").GetComponent (typeof(MovePad));
		UIAnim = (Animation) GameObject.FindWithTag("UICamera").GetComponent (typeof(Animation));
		boundryLeft = (Transform) GameObject.Find ("BoundryLeft").GetComponent (typeof(Transform));
		boundryRight = (Transform) GameObject.Find ("BoundryRight").GetComponent (typeof(Transform));
		boundryUp = (Transform) GameObject.Find ("BoundryUp").GetComponent (typeof(Transform));
		boundryDown = (Transform) GameObject.Find ("BoundryDown").GetComponent (typeof(Transform));
		boundry01 = (Transform) GameObject.Find ("Boundry01").GetComponent (typeof(Transform));
		boundry02 = (Transform) GameObject.Find ("Boundry02").GetComponent (typeof(Transform));
		wave01_Trigger = (Transform) GameObject.Find ("Wave01_Trigger").GetComponent (typeof(Transform));
		wave02_Trigger = (Transform) GameObject.Find ("Wave02_Trigger").GetComponent (typeof(Transform));
		// Fixed spawn point. The same y (0.1981766) is used below as the ground height for enemy
		// spawns and auto-move targets.
		Instantiate (playerPrefab, new Vector3(-0.6370365f,0.1981766f,-0.2959051f), Quaternion.identity);
	}
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the yields below pace the intro without
	/// blocking Update.
	/// </summary>
	public virtual IEnumerator Start () {
		
		// Start expects an object tagged Player to exist by now, such as the instance Awake
		// created, and reads its HeroAnim child and controller.
		stageProgress = ES2.Load<int>("Stage");
		
        screenRatio = gl.screenRatio;

		playerTrans = (Transform) GameObject.FindWithTag("Player").GetComponent (typeof(Transform));
		playerAnimTrans = (Transform) playerTrans.Find("HeroAnim").GetComponent (typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch) playerTrans.gameObject.GetComponent (typeof(PlayerCtrl_Touch));
		enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy08"];
		bigEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["BigEnemy03"];
		snowBallPrefab = PoolManager.Pools["GamePool"].prefabs["SnowBall"];
		
		// The first three ratios share one setup. Walls sit 0.5285 outside the camera range: 0.31
		// - 0.5285 = -0.2185 and 3.63 + 0.5285 = 4.1585.
		if(screenRatio == "3/2"){
        	cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 3.63f;
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.63f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "4/3"){
        	cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 3.63f;
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.63f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "16/9"){
        	cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 3.63f;
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.63f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
        }else if(screenRatio == "19.5/9"){
        	cameraCtrl.minPos.x = 0.467f;
			cameraCtrl.maxPos.x = 3.473f;
			defaultPosMinX = 0.467f;
			defaultPosMaxX = 3.473f;
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f,0,0);
			// Also moves the cutscene camera target, used by ChangeCameraTarget01, to suit the
			// narrower view.
			cameraPoint01.position = new Vector3(1.74f,0.1981766f,-0.2959051f);
        }
        
        // Music and ambience start only if their switch is 1 and the track is not already playing,
        // so a playing track is not restarted.
        if(gl.musicTrigger == 1 && !AudioController.IsPlaying("Cold"))
			AudioController.PlayMusic("Cold", 1,0,0);
        if(gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
			AudioController.PlayAmbienceSound("Amb", 1,0,0);
		UIAnim.Play("UIOut");
		
		// Intro: the UI plays out, the hero's model is turned, and the player walks in. After 1.7
		// s more, cut-through ends and the move pad takes input.
		yield return new WaitForSeconds(0.4f);	
		
	    playerAnimTrans.rotation = Quaternion.Euler(35,0,352.5f);
	    // GameLogic shares this GameObject, so this message also reaches this class's own
	    // PlayerAutoMove01.
	    gl.SendMessage("PlayerAutoMove01",SendMessageOptions.DontRequireReceiver);
	    UIAnim.Play("UIIn");
	    yield return new WaitForSeconds(1.7f);
	    playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
	    movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Update () {
		// Eases only while the player is moving on x, widening each bound by 0.8 units per second
		// and then snapping to the default. For example, a left bound at 1.09 reaches 0.31 after
		// about 0.98 s of movement.
		if(toDefault && playerCtrl.movement.x != 0){
			if(cameraCtrl.minPos.x > defaultPosMinX)
			cameraCtrl.minPos.x -= Time.deltaTime*0.8f;
			
			if(cameraCtrl.maxPos.x < defaultPosMaxX)
			cameraCtrl.maxPos.x += Time.deltaTime*0.8f;
			
			if(cameraCtrl.minPos.x <= defaultPosMinX)
			cameraCtrl.minPos.x = defaultPosMinX;
			
			if(cameraCtrl.maxPos.x >= defaultPosMaxX)
			cameraCtrl.maxPos.x = defaultPosMaxX;
		}
				
		// Snowballs fall only while snowBall is set. It is raised when wave one begins and cleared
		// when wave two ends, so the gap between the waves has snowballs too.
		if(snowBall){
			snowBallTime += Time.deltaTime;
			
			if(snowBallTime >= snowBallTimeInterval){
				snowBallTime = 0;
				SpawnSnowBall();
				snowBallTimeInterval = Random.Range(snowBallTimeMin,snowBallTimeMax);
			}
		}
		
		
		// A wave can start only when no wave is active and its setup has not yet run, so each
		// trigger fires once.
		if(!wave01 && !wave02 && wave01_start){
		if(playerTrans.position.x >= wave01_Trigger.position.x)
		wave01 = true;
		}	
			
		if(wave01){
			
		toDefault = false;
			
		if(wave01_start){
			
		// Keeps one wave active at a time when wave one is forced through Wave01.
		wave02 = false;	
			
		// Closes the arena around the trigger in local space: left at trigger - 0.436717 and right
		// at trigger + 0.961381, about 1.398 wide. The camera range is then inset from these world
		// positions.
		if(screenRatio == "3/2"){
		boundryLeft.localPosition = (new Vector3((wave01_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave01_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "4/3"){
		boundryLeft.localPosition = (new Vector3((wave01_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave01_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "16/9"){
		boundryLeft.localPosition = (new Vector3((wave01_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave01_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "19.5/9"){
		boundryLeft.localPosition = (new Vector3((wave01_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave01_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
		}
		
		// Midpoint of the closed arena: left + (right - left) / 2. SpawnEnemy and SpawnBigEnemy
		// compare the player against it.
		waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
		wave01_start = false;
		snowBall = true;
		}
		
			// Every 0.8 s an enemy spawns if fewer than 8 have been counted in total and fewer
			// than 2 are alive. This class reads these GameLogic counters but never increments
			// them.
			time += Time.deltaTime;
			if(time >= 0.8f){
				if(gl.totleCount < 8  && gl.enemyCount < 2)
				SpawnEnemy();
				time = 0;
			}
			
			// Wave one ends at 8 spawned and 8 killed. Default then zeroes both counters so wave
			// two counts from zero.
			if(gl.totleCount >= 8 && gl.killCount >=8){
				wave01 = false;
				Default();
			}
		}
		
		
		
		if(!wave01 && !wave02 && wave02_start){
		if(playerTrans.position.x >= wave02_Trigger.position.x)
		wave02 = true;
		}	
		
		// Wave two has the same arena setup as wave one but spawns more slowly and adds big
		// enemies.
		if(wave02){
		toDefault = false;
			
		if(wave02_start){
		if(screenRatio == "3/2"){
		boundryLeft.localPosition = (new Vector3((wave02_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave02_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "4/3"){
		boundryLeft.localPosition = (new Vector3((wave02_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave02_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "16/9"){
		boundryLeft.localPosition = (new Vector3((wave02_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave02_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "19.5/9"){
		boundryLeft.localPosition = (new Vector3((wave02_Trigger.localPosition.x - 0.519717f) + 0.083f, 
													boundryLeft.localPosition.y,
													boundryLeft.localPosition.z));
		boundryRight.localPosition = (new Vector3((wave02_Trigger.localPosition.x + 1.044381f) - 0.083f, 
													boundryRight.localPosition.y,
													boundryRight.localPosition.z));
		cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
		cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
		}
		
		waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
		wave02_start = false;
		}
		
			time += Time.deltaTime;
			// Every 2 s a normal enemy may spawn under the same 8-total, 2-alive limits. A big
			// enemy may spawn once at least 5 normal enemies have been counted, with at most 2 big
			// ones in total and 1 alive.
			if(time >= 2){
				if(gl.totleCount < 8 && gl.enemyCount < 2)
				SpawnEnemy();
				
				if(gl.totleCount >= 5 && gl.totleCountBig < 2 && gl.enemyCountBig < 1)
				SpawnBigEnemy();
				
				time = 0;
			}
			
			// Wave two ends only when both kinds are cleared. Default does not reset the big-enemy
			// counters.
			if(gl.totleCount >= 8 && gl.killCount >= 8 && gl.totleCountBig >= 2 && gl.killCountBig >= 2){
				wave02 = false;
				Default();
				nextStage = true;
				snowBall = false;
			}
		}
		
		
			
		// After wave two, the player must walk to x 2.69 or beyond. Control is then removed and
		// the exit cutscene starts.
		if(nextStage)
		if(playerTrans.position.x >= 2.69f){
			UIAnim.Play("UIOut");
			movePad.SendMessage("CtrlFalse");
			StartCoroutine(NextStage());
			nextStage = false;
		}
		
		// Each cut enemy moves along its local +x axis at cutEnemyMoveSpeed units per second from
		// the moment its Run coroutine sets its flag.
		if(cutEnemy01Run)
			cutEnemy01Trans.Translate(new Vector3(1, 0,0) * Time.deltaTime * cutEnemyMoveSpeed);
			
		if(cutEnemy02Run)
			cutEnemy02Trans.Translate(new Vector3(1, 0,0) * Time.deltaTime * cutEnemyMoveSpeed);
		
		if(cutEnemy03Run)
			cutEnemy03Trans.Translate(new Vector3(1, 0,0) * Time.deltaTime * cutEnemyMoveSpeed);
			
		if(snowSlide)
			snowSlideTrans.Translate(new Vector3(1, 0,0) * Time.deltaTime * snowSlideSpeed);
	}
	
	/// <summary>
	/// An enemy enters from the wall on the far side of the arena midpoint from the player. Its
	/// depth is random between the up and down boundaries.
	/// </summary>
	public virtual void SpawnEnemy(){
		if(playerTrans.position.x <= waveLocation.position.x)
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		if(playerTrans.position.x >= waveLocation.position.x)
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}
	
	public virtual void SpawnBigEnemy(){
		if(playerTrans.position.x <= waveLocation.position.x)
		bigEnemyInstance = PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		if(playerTrans.position.x >= waveLocation.position.x)
		bigEnemyInstance = PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}
	
	/// <summary>
	/// Snowballs always come from the right, 0.3 beyond the right wall and a little above enemy
	/// ground height.
	/// </summary>
	public virtual void SpawnSnowBall(){
		snowBallInstance = PoolManager.Pools["GamePool"].Spawn(snowBallPrefab, new Vector3(boundryRight.position.x + 0.3f, 0.283f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}
	
	
    /// <summary>
    /// Fades out and saves progress. The next scene's name is stored under "LoadLevel", and after
    /// 0.4 s the "Loading" scene is opened.
    /// </summary>
    public virtual IEnumerator LoadLevel() {
    	fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		if(stageProgress<27)
		ES2.Save(27, "Stage");
		ES2.Save(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.4f);	
		
        Application.LoadLevel ("Loading");
    }
	
	/// <summary>
	/// Fades out and reloads this stage's scene "26" after 0.4 s.
	/// </summary>
	public virtual IEnumerator RestartLevel() {
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);	
		
        Application.LoadLevel ("26");
    }
	
	/// <summary>
	/// Points the camera at the fixed cutscene point, unclamped and without offset, with smooth
	/// raised to 30 for a fast move.
	/// </summary>
	public virtual void ChangeCameraTarget01(){
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 30;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	/// <summary>
	/// Clamping and offset return at once, but smooth stays at 30 for 1 s before dropping back to
	/// 5, so the camera catches up to the player quickly.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget(){
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds (1);
		cameraCtrl.smooth = 5;
	}
	
	/// <summary>
	/// Moves the walls to the default positions at once, while the camera range eases out in Update
	/// through toDefault. It also zeroes the normal-enemy counters for the next wave.
	/// </summary>
	public virtual void Default(){
	
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		
		if(screenRatio == "3/2"){
		defaultPosMinX = 0.31f;
		defaultPosMaxX = 3.63f;
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "4/3"){
		defaultPosMinX = 0.31f;
		defaultPosMaxX = 3.63f;
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "16/9"){
		defaultPosMinX = 0.31f;
		defaultPosMaxX = 3.63f;
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "19.5/9"){
		defaultPosMinX = 0.467f;
		defaultPosMaxX = 3.473f;
		boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}


	/// <summary>
	/// Forcing a wave on still runs its one-shot arena setup if that setup has not run yet.
	/// </summary>
	public virtual void Wave01(){
		wave01 = true;
	}

	public virtual void Wave02(){
		wave02 = true;
	}

    /// <summary>
    /// Walks the player to a fixed point near the stage start, with the direction flag set to
    /// false.
    /// </summary>
    public virtual void PlayerAutoMove01(){
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.09202867f, 0.1981766f, -0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);	
    }

    /// <summary>
    /// The exit cutscene takes about 14.18 s of waits in total
    /// (1+1+0.5+1.7+0.38+0.5+1+0.6+0.9+1+0.3+0.2+1.5+1+0.3+0.1+0.2+2) before LoadLevel adds its own
    /// 0.4 s.
    /// </summary>
    public virtual IEnumerator NextStage(){
    	
    	playerTrans.gameObject.layer = 14;
    	
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(3.5f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
		
		// The camera's offset is dropped 1 s into the walk-out, and the player turns left 1 s
		// after that, as the big cut enemy appears idle.
		yield return new WaitForSeconds (1);
		
		cameraCtrl.enableOffset = false;

		yield return new WaitForSeconds (1);
		
		playerTrans.gameObject.SendMessage("ScaleL",SendMessageOptions.DontRequireReceiver);
		
		cutEnemyRender.enabled = true;
		cutEnemyShadowRender.enabled = true;
		cutEnemyAnim.Play("Idle");
		
		yield return new WaitForSeconds (0.5f);

		ChangeCameraTarget01();
		
		yield return new WaitForSeconds (1.7f);
		
		cutEnemyAnim.Play("RoarR");
		
		yield return new WaitForSeconds (0.38f);
		
		// The roar brings the camera shake and the slide sound together; if music is on, it fades
		// out over 3 s.
		cutEnemyAnim.Play("Roar");
		AudioController.Play("BigEnemyRoar");
		cameraShakeAnim.Play("SnowCutShake");
		AudioController.Play("SnowSlide");
		if(gl.musicTrigger == 1)
		AudioController.StopMusic(3);
		
		yield return new WaitForSeconds (0.5f);
		
		// The three fleeing enemies start in the order 03, 01, 02, spaced 1 s and 0.6 s apart. The
		// "Run" music follows 0.9 s later.
		StartCoroutine(CutEnemy03Run());
		
		yield return new WaitForSeconds (1);
		
		StartCoroutine(CutEnemy01Run());
		
		yield return new WaitForSeconds (0.6f);
		
		StartCoroutine(CutEnemy02Run());
		
		yield return new WaitForSeconds (0.9f);
		
		if(gl.musicTrigger == 1)
		AudioController.PlayMusic("Run", 1,0,0);
		cutEnemyAnim.Play("Marvel01");
		
		yield return new WaitForSeconds (1);
		
		cutEnemyAnim.Play("Marvel02");
		// The snow slide starts with the second reaction animation; the two waits after it add up
		// to 0.5 s before the third.
		StartCoroutine(SnowSlide());
		
		yield return new WaitForSeconds (0.3f);	
		
		yield return new WaitForSeconds (0.2f);
		
		cutEnemyAnim.Play("Marvel03");

		yield return new WaitForSeconds (1.5f);
		
		// The camera returns to the player, who then turns right and walks to x 4.
		StartCoroutine(RecoverCameraTarget());
	
		yield return new WaitForSeconds (1);
		
		playerTrans.gameObject.SendMessage("ScaleR",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds (0.3f);
		
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(4,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds (0.1f);
		// The jump comes 0.1 s after the walk target is set. 0.2 s later the controller's
		// groundHeight is lowered to -1, and the level load starts 2 s after that.
		playerTrans.gameObject.SendMessage("Jump",SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds (0.2f);

		playerCtrl.groundHeight = -1;
				
		yield return new WaitForSeconds (2);
		StartCoroutine(LoadLevel());
	}
	
	
	
 	/// <summary>
 	/// Shows cut enemy 01, plays its run and starts it moving, then hides it after 2.5 s. Its run
 	/// flag stays set, so Update keeps translating the hidden transform.
 	/// </summary>
 	public virtual IEnumerator CutEnemy01Run(){
 		cutEnemy01Render.enabled = true;
 		cutEnemy01ShadowRender.enabled = true;
 		cutEnemy01Anim.Play("RunAway");
 		cutEnemy01Run = true;
		AudioController.Play("EnemyDead");
 		yield return new WaitForSeconds (2.5f);
 		cutEnemy01Render.enabled = false;
 		cutEnemy01ShadowRender.enabled = false;
 	}
 	
 	/// <summary>
 	/// Same as CutEnemy01Run, but for the second cut enemy, using the "RunAway02" clip.
 	/// </summary>
 	public virtual IEnumerator CutEnemy02Run(){
 		cutEnemy02Render.enabled = true;
 		cutEnemy02ShadowRender.enabled = true;
 		cutEnemy02Anim.Play("RunAway02");
 		cutEnemy02Run = true;
		AudioController.Play("EnemyDead");
 		yield return new WaitForSeconds (2.5f);
 		cutEnemy02Render.enabled = false;
 		cutEnemy02ShadowRender.enabled = false;
 	}
 	
  	/// <summary>
  	/// Same as CutEnemy01Run, for the third cut enemy.
  	/// </summary>
  	public virtual IEnumerator CutEnemy03Run(){
 		cutEnemy03Render.enabled = true;
 		cutEnemy03ShadowRender.enabled = true;
 		cutEnemy03Anim.Play("RunAway");
 		cutEnemy03Run = true;
		AudioController.Play("EnemyDead");
 		yield return new WaitForSeconds (2.5f);
 		cutEnemy03Render.enabled = false;
 		cutEnemy03ShadowRender.enabled = false;
 	}
 	
 	/// <summary>
 	/// Activates the slide and moves it for 3 s, then deactivates it. Each of the three layers
 	/// starts at a random sprite frame (1 to 5) and a random point in its shake clip, so the layers
 	/// are out of step.
 	/// </summary>
 	public virtual IEnumerator SnowSlide(){
 		snowSlideTrans.gameObject.SetActiveRecursively(true);
 		snowSlide = true;
 		snowSprite01Anim.PlayFromFrame("SnowSlide",Random.Range(1,6));
 		snow01Anim.Play("SnowSlideShake02");
 		snow01Anim["SnowSlideShake02"].normalizedTime = Random.value;
 		snowSprite02Anim.PlayFromFrame("SnowSlide",Random.Range(1,6));
 		snow02Anim.Play("SnowSlideShake02");
 		snow02Anim["SnowSlideShake02"].normalizedTime = Random.value;
 		snowSprite03Anim.PlayFromFrame("SnowSlide",Random.Range(1,6));
 		snow03Anim.Play("SnowSlideShake");
 		snow03Anim["SnowSlideShake"].normalizedTime = Random.value;
 		yield return new WaitForSeconds (3);
 		snowSlide = false;
 		snowSlideTrans.gameObject.SetActiveRecursively(false);
 	}
}
