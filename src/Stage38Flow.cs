/*
 * Drives this stage as a scripted sequence: an intro cutscene in Start, then four combat waves
 * that Update advances as the player walks right, then a hand-off to the Loading scene. Start
 * plays the intro with timed yields and ends by setting wave0. Each later wave switches on when
 * the player's x passes its trigger transform, and ends when the spawn and kill counters in the
 * shared GameLogic reach its quota. On entry a wave moves the left and right boundary transforms
 * around its trigger, clamps the camera between them and centres waveLocation; Default or
 * Default02 later widen the area again. From the third wave on, coroutines sway the camera rig and
 * roll enemies and objects across the screen, drawing each kind from a refillable bag so no kind
 * repeats until all have come up.
 */
using System.Collections;                                 
using UnityEngine;                                             
using System.Collections.Generic;                              
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Stage38Flow : MonoBehaviour{
	/// <summary>
	/// Copied from gl in Start. Every layout branch compares it to "3/2", "4/3", "16/9" or
	/// "19.5/9", and any other value leaves the camera clamp and boundaries where they were.
	/// </summary>
	private string screenRatio;
	
	public string nextLevelName;
	
	/// <summary>
	/// Phase flags. wave0 is set at the end of Start and the others by Update when the player
	/// crosses a trigger; each is cleared when its wave's quota is met.
	/// </summary>
	public bool cutStart;
	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;
	
	private bool nextStage;

	/// <summary>
	/// One-shot guards. Each stays true until its wave's first Update frame has laid out the
	/// boundaries, and once false it also keeps a finished wave's trigger from firing again.
	/// </summary>
	private bool wave0_start = true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;
	
	private bool cut01_start = true;
	

	
	private Animation UIAnim;
	
	public GameObject arrowObj;
	public GameObject fingerObj;
	
	public GameObject fadeObj;

	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	private Transform enemyPrefab;
	private Transform bigEnemyPrefab;
	
	private Transform enemyInstance;
	
	private CameraCtrl cameraCtrl;
	private Transform cameraTrans;
	
	private GameLogic gl;	
	private MovePad movePad;

	/// <summary>
	/// Spawn timer shared by every wave. It is not reset when a wave ends, so the next wave's first
	/// spawn check inherits whatever time had built up.
	/// </summary>
	public float time;
	/// <summary>
	/// Seconds between spawn checks; it starts at 1, then each check redraws it between 0.5 and 2.
	/// </summary>
	private float timeInterval = 1;
	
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
	
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	private bool cutEnemyMove;
	
  	/// <summary>
  	/// While toDefault is set, Update eases the camera clamp toward defaultPosMinX and
  	/// defaultPosMaxX, which Default and Default02 fill in.
  	/// </summary>
  	private bool toDefault; 
  	private float defaultPosMinX; 
 	private float defaultPosMaxX; 
	
	public Animation cameraWave02Anim;
	public Transform cameraWave02Trans;

	public Transform bg01Trans;
	public Transform bg02Trans;	
	
	public AnimationClip animClip;
		
	public Transform bucketEnemyTrans;
	/// <summary>
	/// LateUpdate drifts the bucket enemy left until the cutscene clears this.
	/// </summary>
	private bool bucketEnemyRun = true;
	
	public Animation pieceAnim;
	
	public GameObject mopEnemy;
	
	/// <summary>
	/// True for the 2 seconds of the flying shot in Start, during which LateUpdate pushes the
	/// player right.
	/// </summary>
	private bool playerFlyMove;
	
	private AudioController publicAudio;
	private AudioController thisAudio;
	private AudioObject singSfx;
	private AudioObject flySfx;
	
	/// <summary>
	/// Bags of numbers for the rolling spawns: objArr01 holds sprites 1 to 5 for big objects,
	/// objArr02 sprites 6 to 14 for small ones, and objArr03 picks one of three rolling enemy
	/// prefabs. Each draw removes its entry and an empty bag is refilled, so every entry comes up
	/// once per round. The left and right spawners draw from the same bag.
	/// </summary>
	public Array objArr01 = new Array();
	public Array objArr02 = new Array();
	public Array objArr03 = new Array();
	
	/// <summary>
	/// Turns on background leapfrogging in LateUpdate after the crash in Start; cleared when
	/// NextStage starts.
	/// </summary>
	private bool loop;
	/// <summary>
	/// Enables ShipCreak from LateUpdate. creakTimeItv starts at 0, so the first creak plays on the
	/// first call.
	/// </summary>
	private bool canCreakSfx;
	private float creakTime;
	private float creakTimeItv;
	
	/// <summary>
	/// Set only through Wave01EnemyTrue. Until then wave01 lays out its area but spawns nothing.
	/// </summary>
	private bool wave01Enemy;
	/// <summary>
	/// While set, Update adds to bigWaveTime and replays a sway clip every bigWaveInterval seconds.
	/// </summary>
	private bool bigWave;
	private float bigWaveTime;
	/// <summary>
	/// The wave02 and wave03 end checks need bigWaveTime to reach 8, and Update resets bigWaveTime
	/// to 0 once it reaches this interval, so those checks can pass only when this value is above
	/// 8.
	/// </summary>
	public float bigWaveInterval;
	/// <summary>
	/// While set, BigWave02 runs every frame, from the end of wave02 until wave03 starts.
	/// </summary>
	private bool bigWave02;
	private float bigWave02Time;
    /// <summary>
    /// Starts at 0, so the first BigWave02 call launches a volley at once. Later gaps are drawn
    /// between bigWave02IntervalMin and bigWave02IntervalMax.
    /// </summary>
    private float bigWave02Interval;
	public float bigWave02IntervalMin;
	public float bigWave02IntervalMax;
	
	private Transform rollEnemy01Prefab;
	private Transform rollEnemy02Prefab;
	private Transform rollEnemy03Prefab;
	private Transform rollObjPrefab;
	
	private bool loadLevel;
	
	/// <summary>
	/// Saved stage number read in Start. LoadLevel raises it to 39 only when it is 38 or below.
	/// </summary>
	private int stageProgress;


	/// <summary>
	/// Caches scene objects found by tag or name, then creates the player. Each lookup dereferences
	/// its result straight away, so a missing tagged or named object fails here with a null
	/// reference.
	/// </summary>
	public virtual void Awake() {
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));	
		
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		// outfit 0 loads the base player; any other value n loads Players/Outfit/Player_On, so 2
		// gives Player_O2.
		if(gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));	
		cameraTrans = (Transform)cameraCtrl.gameObject.GetComponent(typeof(Transform));
		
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
		
	
		// Uses the same y, 0.1981766, as the enemy spawns and auto-move targets below. Start looks
		// the player up by the "Player" tag, so the spawned prefab must carry it.
		Instantiate(playerPrefab, new Vector3(-0.81f,0.1981766f,-0.2959051f), Quaternion.identity);		
		
	}
	
	/// <summary>
	/// Lays out the stage for the screen ratio, then plays the intro as a coroutine. It waits 1 +
	/// 1.8 + 2 + 2.7 + 0.3 + 1.3 + 0.5 = 9.6 s after the first frame, and ends by giving control
	/// back and setting wave0.
	/// </summary>
	public virtual IEnumerator Start() {
		
		
		// ES2 returns the int saved under "Stage". LoadLevel checks this value before it saves.
		stageProgress = ES2.Load<int>("Stage");
		
		screenRatio = gl.screenRatio;
		
		// Start runs after every Awake, so the player created in Awake is already in the scene.
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch));		
		
		// The added Animation gets the "Strike" clip, which the cutscene plays on the player at
		// the crash.
		playerTrans.gameObject.AddComponent(typeof(Animation));
		var playerAnim = (Animation)playerTrans.gameObject.GetComponent(typeof(Animation));
		playerAnim.AddClip(animClip, "Strike");
		
		
		// Prefabs are fetched from the PoolManager pools once here; the spawners pass them back to
		// Spawn.
		enemyPrefab = (PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy11"] as Transform);
		bigEnemyPrefab = (PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigEnemy01"] as Transform);
		
        rollEnemy01Prefab = (PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShipRollEnemy01"] as Transform);
        rollEnemy02Prefab = (PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShipRollEnemy02"] as Transform);
        rollEnemy03Prefab = (PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShipRollEnemy03"] as Transform);
        rollObjPrefab = (PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShipRollObj"] as Transform);
		
		
		// Initial bag fill. The spawners restore these same values whenever they empty a bag.
		objArr01.length = 5;
		objArr01[0] = 1;
		objArr01[1] = 2;
		objArr01[2] = 3;
		objArr01[3] = 4;
		objArr01[4] = 5;
		
		objArr02.length = 9;
		objArr02[0] = 6;
		objArr02[1] = 7;
		objArr02[2] = 8;
		objArr02[3] = 9;
		objArr02[4] = 10;
		objArr02[5] = 11;
		objArr02[6] = 12;
		objArr02[7] = 13;
		objArr02[8] = 14;
		
		objArr03.length = 3;
		objArr03[0] = 1;
		objArr03[1] = 2;
		objArr03[2] = 3;
		
		// Sets the camera's x clamp for the whole stage and places the outer boundaries just
		// outside it. For 16/9 with wave03_Trigger at x 10, maxPos.x is 11.31, boundryRight
		// 11.8385, and boundryLeft 0.19 - 0.5285 = -0.3385. The 3/2 branch pulls each boundary
		// 0.083 further in.
		if(screenRatio == "3/2"){
		
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			
			//boundryLeft
			var smLeft = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "4/3"){
			
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			
			//boundryLeft
			var smLeft = cameraCtrl.minPos.x - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = cameraCtrl.maxPos.x + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "16/9"){
		
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			
			//boundryLeft
			var smLeft = cameraCtrl.minPos.x - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = cameraCtrl.maxPos.x + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "19.5/9"){
		
			// Raises the left clamp to 0.347 and lowers the right by 0.157, but adds 0.157 back to
			// the boundary offsets. The boundaries therefore land exactly where the 16/9 branch
			// puts them (left at 0.347 - 0.157 - 0.5285 = -0.3385), and only the camera range is
			// narrower.
			cameraCtrl.minPos.x = 0.347f;
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f - 0.157f;
			
			//boundryLeft
			var smLeft = cameraCtrl.minPos.x - 0.157f - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;			

			// Shifts the camera root and cameraPoint01 right by the same 0.157 that the clamp
			// moved at its left end.
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f,0,0);
			cameraPoint01.position = cameraPoint01.position + new Vector3(0.157f,0,0);			
			
		}
		
		
		// Music starts only when it is enabled and not already playing, so a running "Mission"
		// track is not restarted.
		if(gl.musicTrigger == 1 && !AudioController.IsPlaying ("Mission"))
            AudioController.PlayMusic("Mission", 1, 0, 0.0f);
		
		if(gl.sfxTrigger == 1)
			AudioController.PlayAmbienceSound("Amb", 1);
		
		// singSfx is kept so the cutscene can pause, resume and stop this one sound.
		singSfx = AudioController.Play("Sing");
		cameraCtrl.enable = true;
		
		// The first cutscene step runs one frame after Start begins.
		yield return null;
		
		//Change Camera Target
		ChangeCameraTargetBucket();
		
		UIAnim.Play("UIOut");
		
		AudioController.Play("ShipCreak");
		
		yield return new WaitForSeconds(1);
		
		playerTrans.gameObject.SendMessage("PlayStrike",SendMessageOptions.DontRequireReceiver);
		playerTrans.position = new Vector3(-5.2f,0.1981766f,-0.275f);
		
		yield return new WaitForSeconds(1.8f);
		
		//Change Camera Target
		ChangeCameraTarget02();

		// The camera jumps straight to this shot instead of easing there.
		cameraTrans.position = new Vector3(-5.035326f,21.19821f,-30.11461f);
		
		// For the next 2 s LateUpdate moves the player right at 0.08 units per second, 0.16 units
		// in all.
		playerFlyMove = true;
		
		AudioController.PauseAmbienceSound(0);
		singSfx.Pause();
		
		flySfx = AudioController.Play("HeroFly");
		
		yield return new WaitForSeconds(2);
		
		//Change Camera Target
		ChangeCameraTarget01();
		
		cameraTrans.position = new Vector3(0.1579977f,21.19821f,-30.11461f);		
		
		// The 19.5/9 layout keeps its 0.157 camera offset here too.
		if(screenRatio == "19.5/9")
			cameraTrans.position = cameraTrans.position + new Vector3(0.157f,0,0);
		
		playerFlyMove = false;
		
		flySfx.Stop();
		
		AudioController.UnpauseAmbienceSound(0);
		singSfx.Play(0);
		
		// Random creaks start here and continue while canCreakSfx stays set.
		canCreakSfx = true;
		
		yield return new WaitForSeconds(2.7f);
		
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		playerAnim.Play("Strike");
		pieceAnim.Play("FallPiece");
		
		// From here LateUpdate leapfrogs the two backgrounds around the player.
		loop = true;
				
		cameraCtrl.ShakeCut();
		AudioController.Play("Crash");
		
		yield return new WaitForSeconds(0.3f);
		
		// Stops the bucket enemy's drift from LateUpdate before it gets its CutAnim message.
		bucketEnemyRun = false;
		
		bucketEnemyTrans.gameObject.SendMessage("CutAnim",SendMessageOptions.DontRequireReceiver);
		
		singSfx.Stop();
		
		AudioController.Play("CutMarvel");
		
		yield return new WaitForSeconds(1.3f);
		
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
		
		UIAnim.Play("UIIn");
				
		// Hands the camera back to the player with clamping on.
		StartCoroutine(RecoverCameraTarget());
		
		cameraCtrl.enable = true;
		
		yield return new WaitForSeconds(0.5f);
		
		// Control returns 0.5 s after the UI slides in, and wave0 starts in the same frame.
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
		
		wave0 = true;

	}
	
	/// <summary>
	/// Runs the wave state machine each frame. Each wave block may clear its flag before the next
	/// trigger check, so a following wave can start in the same frame. The bigWave and bigWave02
	/// timers run between the wave02 and wave03 blocks.
	/// </summary>
	public virtual void Update() {
		
		// Eases the clamp outward at 0.8 units per second, but only while the player's movement.x
		// is nonzero: moving minPos.x from 2.0 to 0.19 takes about 2.26 s of walking. A value that
		// is already past its target is snapped onto the target by the checks below.
		if(toDefault){
			if(playerCtrl.movement.x != 0){
			
				if(cameraCtrl.minPos.x > defaultPosMinX)
					cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
				if(cameraCtrl.maxPos.x < defaultPosMaxX)
					cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
	
				
				if(cameraCtrl.minPos.x <= defaultPosMinX)
					cameraCtrl.minPos.x = defaultPosMinX;
				if(cameraCtrl.maxPos.x >= defaultPosMaxX)
					cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
	
		// The wave0 block spawns nothing itself; its end test only reads gl's counters.
		if(wave0){
			toDefault = false;
			if(wave0_start){
			
		// Places the boundaries around the trigger's local x and clamps the camera inside them.
		// For 16/9 with a trigger local x of 5 and an untransformed parent, boundryLeft is
		// 4.480283, boundryRight 6.044381, minPos.x 5.008783 and maxPos.x 5.515881. The 3/2 branch
		// pulls both boundaries 0.083 in; 19.5/9 keeps the 16/9 boundaries but clamps with 0.68
		// and 0.655.
		if(screenRatio == "3/2"){
					//boundryLeft
					var smLeft = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "4/3"){
					
					//boundryLeft
					var smLeft = wave0_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave0_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "16/9"){
					
					//boundryLeft
					var smLeft = wave0_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave0_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "19.5/9"){
					
					//boundryLeft
					var smLeft = wave0_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave0_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				
				}
		
				// Centres waveLocation between the boundaries, so left 4.48 and right 6.04 give
				// 5.26. The spawners compare the player's x against this point to pick a side.
				var waveLocationSm = ((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x;
				var pos = waveLocation.position;
				pos.x = waveLocationSm;
				waveLocation.position = pos;

				// Clearing the guard makes this layout run only once per wave.
				wave0_start = false;

			}
			
			// wave0 ends once gl counts at least one spawn and one kill.
			if(gl.totleCount >= 1 && gl.killCount >= 1){
				wave0 = false;
				
				Default02();
			}
				
		}
		
		
		// Unlike the later trigger checks, this one also waits for wave0 to finish.
		if(!wave0 && !wave01 && !wave02 && !wave03)
		if(wave01_start)
			if(playerTrans.position.x >= wave01_Trigger.position.x)
				wave01 = true;
		
		if(wave01){
			toDefault = false;
			
			if(wave01_start){
				
				if(screenRatio == "3/2"){
					//boundryLeft
					var smLeft = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "4/3"){
					
					//boundryLeft
					var smLeft = wave01_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave01_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "16/9"){
					
					//boundryLeft
					var smLeft = wave01_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave01_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "19.5/9"){
					
					//boundryLeft
					var smLeft = wave01_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave01_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				
				}
				
				var waveLocationSm = ((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x;
				var pos = waveLocation.position;
				pos.x = waveLocationSm;
				waveLocation.position = pos;
				
				wave01_start = false;
				
				// The mop enemy gets CutAnim on the wave's first frame.
				mopEnemy.SendMessage("CutAnim",SendMessageOptions.DontRequireReceiver);
				
			}
				
			// Every timeInterval seconds, tops the field up to 3 live normal enemies out of 12 in
			// total, and 1 live big enemy out of 2.
			if(wave01Enemy){
			time += Time.deltaTime;
			if(time >= timeInterval){

			if(gl.totleCount < 12 && gl.enemyCount < 3)
				SpawnEnemy();
			
			if(gl.totleCountBig < 2 && gl.enemyCountBig < 1)
				SpawnBigEnemy();
				
			time = 0;
				
			timeInterval = Random.Range(0.5f,2);
			}
			}
			
			
			// wave01 ends when all 12 normal enemies and both big enemies have been spawned and
			// killed; Default then reopens the stage.
			if(gl.totleCount >= 12 && gl.killCount >= 12 && gl.totleCountBig >= 2 && gl.killCountBig >= 2){
				
				wave01Enemy = false;
				wave01 = false;
				
				Default();
				
			}
			
		}
		
		
		if(!wave01 && !wave02 && !wave03)
		if(wave02_start)
			if(playerTrans.position.x >= wave02_Trigger.position.x)
				wave02 = true;
		
		if(wave02){
			toDefault = false;
			
			if(wave02_start){
			
				if(screenRatio == "3/2"){
					//boundryLeft
					var smLeft = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "4/3"){
					
					//boundryLeft
					var smLeft = wave02_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave02_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "16/9"){
					
					//boundryLeft
					var smLeft = wave02_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave02_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "19.5/9"){
					
					//boundryLeft
					var smLeft = wave02_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave02_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				
				}
				
				var waveLocationSm = ((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x;
				var pos = waveLocation.position;
				pos.x = waveLocationSm;
				waveLocation.position = pos;
				
				wave02_start = false;
				
				// BigWave01Start turns on the camera sway and volleys 1.9 s from now.
				StartCoroutine(BigWave01Start());
				
			}
			
				// wave02 spawns without waiting for wave01Enemy: at most 2 live and 8 total normal
				// enemies, and no big ones.
				time += Time.deltaTime;
				if(time >= timeInterval){
			
		
				if(gl.totleCount < 8 && gl.enemyCount < 2)
					SpawnEnemy();
				
				time = 0;
					
				timeInterval = Random.Range(0.5f,2);
				}
				
			
			// After all 8 are killed, the wave still waits for bigWaveTime to reach 8. Clearing
			// bigWave and zeroing bigWaveTime stops that timer, so BigWave01End is started only
			// once.
			if(gl.totleCount >= 8 && gl.killCount >= 8){
				if(bigWaveTime >= 8){
					
					bigWave = false;
					bigWaveTime = 0;
					
					StartCoroutine(BigWave01End());
					
				}
			}
			
		}
		
		
		// Alternates the sway. A positive z on the rig's rotation quaternion plays BigWave03 and
		// sends objects from the right; otherwise BigWave02 plays and objects come from the left.
		// Only the sign of that component is used.
		if(bigWave){
			bigWaveTime += Time.deltaTime;
			
			if(bigWaveTime >= bigWaveInterval){
				 bigWaveTime = 0;
				if(cameraWave02Trans.rotation.z > 0){
				cameraWave02Anim.Play("BigWave03");
				AudioController.Play("ShipCreakBig");
				StartCoroutine(ObjWave01_R());
				}else{
				cameraWave02Anim.Play("BigWave02");
				AudioController.Play("ShipCreakBig");
				StartCoroutine(ObjWave01_L());
				}
			}
		}
		
		
		// Runs the steady right-side volleys in the gap between wave02 and wave03.
		if(bigWave02)
			BigWave02();
	
		
		if(!wave01 && !wave02 && !wave03)
		if(wave03_start)
			if(playerTrans.position.x >= wave03_Trigger.position.x)
				wave03 = true;
		
		if(wave03){
			toDefault = false;
			
			if(wave03_start){
			
				if(screenRatio == "3/2"){
					//boundryLeft
					var smLeft = wave03_Trigger.localPosition.x - 0.519717f + 0.083f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave03_Trigger.localPosition.x + 1.044381f - 0.083f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "4/3"){
					
					//boundryLeft
					var smLeft = wave03_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave03_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "16/9"){
					
					//boundryLeft
					var smLeft = wave03_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave03_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				
				}else if(screenRatio == "19.5/9"){
					
					//boundryLeft
					var smLeft = wave03_Trigger.localPosition.x - 0.519717f;
					var posLeft = boundryLeft.localPosition;
					posLeft.x = smLeft;
					boundryLeft.localPosition = posLeft;
					
					//boundryRight
					var maxRight = wave03_Trigger.localPosition.x + 1.044381f;
					var posRight = boundryRight.localPosition;
					posRight.x = maxRight;
					boundryRight.localPosition = posRight;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				
				}
				
				var waveLocationSm = ((boundryRight.position.x - boundryLeft.position.x) / 2) + boundryLeft.position.x;
				var pos = waveLocation.position;
				pos.x = waveLocationSm;
				waveLocation.position = pos;
				
				// Entering wave03 stops the steady volleys and restarts the swaying big wave.
				bigWave02 = false;
				bigWave02Time = 0;

				bigWave = true;
				
				wave03_start = false;
			}
			
				time += Time.deltaTime;
				if(time >= timeInterval){
			
		
				// Every timeInterval seconds, tops up to 3 live of 10 normal enemies and 1 live of
				// 2 big ones.
				if(gl.totleCount < 10 && gl.enemyCount < 3)
					SpawnEnemy();
				
				if(gl.totleCountBig < 2 && gl.enemyCountBig < 1)
					SpawnBigEnemy();
					
				time = 0;
					
				timeInterval = Random.Range(0.5f,2);
				}
			
			// Uses the same hold as wave02: the quota must be met and bigWaveTime must reach 8.
			// BigWave03End then sets nextStage.
			if(gl.totleCount >= 10 && gl.killCount >= 10 && gl.totleCountBig >= 2 && gl.killCountBig >= 2){
				if(bigWaveTime >= 8){
				
					bigWave = false;
					bigWaveTime = 0;
					
					StartCoroutine(BigWave03End());
					
				}
			}
			
		}
		
		
		// Fires once, when the player is 1.56 past the last trigger. It starts NextStage, then
		// clears nextStage and the background loop.
		if(nextStage)
			if(playerTrans.position.x >= wave03_Trigger.position.x + 1.56f){
				
				StartCoroutine(NextStage());
				
				loop = false;
				
				nextStage = false;
			}
		
	}

	/// <summary>
	/// Runs after each frame's Update. It leapfrogs the backgrounds, drifts the bucket enemy,
	/// pushes the flying player and plays random creaks.
	/// </summary>
	public virtual void LateUpdate() {
		if(loop){
			// bg01 and bg02 sit 3.0130737 apart, with bg02 on the right. When the player passes
			// bg02, bg01 moves to bg02's x and bg02 moves one step right: bg01 0, bg02 3.013 and
			// player 3.1 give bg01 3.013 and bg02 6.026. Going left of bg01 does the reverse. Each
			// frame moves the pair only one step.
			if(playerTrans.position.x > bg02Trans.position.x){
				var bgLsm = bg02Trans.position.x;
				var bgLpos = bg01Trans.position;
				bgLpos.x = bgLsm;
				bg01Trans.position = bgLpos;

				var bgRsm = bg02Trans.position.x + 3.0130737f;
				var bgRpos = bg02Trans.position;
				bgRpos.x = bgRsm;
				bg02Trans.position = bgRpos;
			
			}
			
			if(playerTrans.position.x < bg01Trans.position.x){
				var bgRsm = bg01Trans.position.x;
				var bgRpos = bg02Trans.position;
				bgRpos.x = bgRsm;
				bg02Trans.position = bgRpos;
				
				var bgLsm = bg01Trans.position.x - 3.0130737f;
				var bgLpos = bg01Trans.position;
				bgLpos.x = bgLsm;
				bg01Trans.position = bgLpos;
			}
			
		}
		
		// Translate works in local space by default, so this drifts the bucket 0.12 units per
		// second along its own left axis; the player push below works the same way.
		if(bucketEnemyRun)
		bucketEnemyTrans.Translate(Vector3.left * Time.deltaTime * 0.12f);
		
		if(playerFlyMove)
		playerTrans.Translate(Vector3.right * Time.deltaTime * 0.08f);
		
		if(canCreakSfx)
			ShipCreak();
	}
	
	
	
	
	
	/// <summary>
	/// Plays "ShipCreak" each time creakTime passes creakTimeItv, then draws the next gap from 3.5
	/// to 5 s.
	/// </summary>
	public virtual void ShipCreak() {
		
		creakTime += Time.deltaTime;
		
		if(creakTime >= creakTimeItv){
			creakTime = 0;
			AudioController.Play("ShipCreak");
		
			creakTimeItv = Random.Range(3.5f,5);
		}
	}
	
	/// <summary>
	/// Public hook, and the only place that sets wave01Enemy true, so wave01's spawning depends on
	/// something calling it.
	/// </summary>
	public virtual void Wave01EnemyTrue() {
		wave01Enemy = true;
	}
	
	/// <summary>
	/// Opens the big wave with two shakes 0.4 s apart. After 1.5 s it turns on the sway timer and
	/// plays the first sway with a volley from the right. bigWaveTime resumes from whatever value
	/// it held.
	/// </summary>
	public virtual IEnumerator BigWave01Start() {
		
		cameraCtrl.Shake04();
		AudioController.Play("ShipCrash1");
		yield return new WaitForSeconds(0.4f);
		cameraCtrl.ShakeCut();
		AudioController.Play("ShipCrash2");
		yield return new WaitForSeconds(1.5f);
		
		bigWave = true;
		
		cameraWave02Anim.Play("BigWave01");
		AudioController.Play("ShipCreakBig");
		StartCoroutine(ObjWave01_R());
		
	}
	
	/// <summary>
	/// With a positive rotation z it plays BigWave03 and waits 2.4 s; otherwise it only waits 1 s
	/// and plays no clip. Either way it then clears wave02, runs Default and starts the steady
	/// volleys.
	/// </summary>
	public virtual IEnumerator BigWave01End() {
		
			if(cameraWave02Trans.rotation.z > 0){
				cameraWave02Anim.Play("BigWave03");
				AudioController.Play("ShipCreakBig");
				
				yield return new WaitForSeconds(2.4f);
				
				wave02 = false;
				
				Default();
				
				bigWave02 = true;
			}else{
				
				yield return new WaitForSeconds(1);
				
				wave02 = false;
				
				Default();
				
				bigWave02 = true;
			}
	
	}
	
	/// <summary>
	/// Per-frame timer for the volleys between waves. Each volley draws a new gap between the two
	/// public limits, and float Random.Range can return either limit.
	/// </summary>
	public virtual void BigWave02() {
		bigWave02Time += Time.deltaTime;
		
		if(bigWave02Time >= bigWave02Interval){
			bigWave02Time = 0;
			
			bigWave02Interval = Random.Range(bigWave02IntervalMin,bigWave02IntervalMax);
			
			StartCoroutine(ObjWave02_R());
		}
	
	}
	
	/// <summary>
	/// Plays BigWave05 or BigWave04 depending on the sign of the rig's rotation z and waits 2.4 s.
	/// It then ends wave03, reopens the stage and arms nextStage.
	/// </summary>
	public virtual IEnumerator BigWave03End() {
		
		if(cameraWave02Trans.rotation.z > 0){
				cameraWave02Anim.Play("BigWave05");
				AudioController.Play("ShipCreakBig");
				
				yield return new WaitForSeconds(2.4f);
				
				wave03 = false;
				
				Default();
	
				nextStage = true;
				
			}else{
				cameraWave02Anim.Play("BigWave04");
				AudioController.Play("ShipCreakBig");
				
				yield return new WaitForSeconds(2.4f);
				
				wave03 = false;
				
				Default();
				
				nextStage = true;
			}
	}
	
	/// <summary>
	/// Waits 2.6 s, shakes the camera, then makes seven spawns from the right 0.2 to 0.5 s apart.
	/// The order is a roll enemy (70%) or big object, two small objects, a big object (70%) or
	/// small object, a roll enemy (70%) or big object, and two more small objects.
	/// </summary>
	public virtual IEnumerator ObjWave01_R() {
		
	yield return new WaitForSeconds(2.6f);
		
	cameraCtrl.Shake04();
	
	yield return new WaitForSeconds(0.2f);	
		
	// Random.value lies in [0,1], so ii < 0.7 takes the first branch about 70% of the time.
	var ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_R();
	}else{
		BigObj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		BigObj_R();
	}else{
		Obj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_R();
	}else{
		BigObj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
}

	/// <summary>
	/// Mirror of ObjWave01_R that uses the left spawners, which send objects rightward.
	/// </summary>
	public virtual IEnumerator ObjWave01_L() {
		
	yield return new WaitForSeconds(2.6f);
		
	cameraCtrl.Shake04();
	
	yield return new WaitForSeconds(0.2f);	
		
	var ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_L();
	}else{
		BigObj_L();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_L();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_L();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		BigObj_L();
	}else{
		Obj_L();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_L();
	}else{
		BigObj_L();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_L();
	
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_L();
	
}
	
/// <summary>
/// Same seven-spawn sequence as ObjWave01_R, but it starts at once with no wait or shake.
/// </summary>
public virtual IEnumerator ObjWave02_R() {
	
	var ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_R();
	}else{
		BigObj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		BigObj_R();
	}else{
		Obj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	ii = Random.value;
	
	if(ii < 0.7f){
		RollEnemy_R();
	}else{
		BigObj_R();
	}
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
	
	yield return new WaitForSeconds(Random.Range(0.2f,0.5f));
	
	Obj_R();
	
}

	/// <summary>
	/// Spawns one rolling enemy 0.3 right of waveSpawnR, at a random z between the up and down
	/// boundaries, and sends it left.
	/// </summary>
	public virtual void RollEnemy_R() {

		// Refills an empty bag so every call has an entry to draw.
		if(objArr03.length <= 0){
			objArr03.length = 3;
			objArr03[0] = 1;
			objArr03[1] = 2;
			objArr03[2] = 3;

		}
		
		// Integer Random.Range excludes its upper bound, so arrInt is a valid index from 0 to
		// length-1; with two entries left it is 0 or 1.
		var arrInt = Random.Range(0,objArr03.length);
		
		Transform enemyRollPrefab;
		
		// Entries 1 and 2 pick the first two prefabs, and any other value, here 3, picks the
		// third.
		if((int)objArr03[arrInt] == 1){
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy01Prefab, new Vector3(waveSpawnR.position.x + 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}else if((int)objArr03[arrInt] == 2){
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy02Prefab, new Vector3(waveSpawnR.position.x + 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}else{
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy03Prefab, new Vector3(waveSpawnR.position.x + 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
		
		enemyRollPrefab.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
		
		// Removing the drawn entry keeps a kind from repeating before the other two have come up.
		// After drawing 2 and then 1, the next call must spawn 3, and the call after that refills
		// the bag.
		objArr03.RemoveAt(arrInt);
		
	}
	
	/// <summary>
	/// Left-side twin of RollEnemy_R. It spawns 0.3 left of waveSpawnL, sends MoveR and draws from
	/// the same objArr03 bag.
	/// </summary>
	public virtual void RollEnemy_L() {

		if(objArr03.length <= 0){
			objArr03.length = 3;
			objArr03[0] = 1;
			objArr03[1] = 2;
			objArr03[2] = 3;

		}
		
		var arrInt = Random.Range(0,objArr03.length);
		
		Transform enemyRollPrefab;
		
		if((int)objArr03[arrInt] == 1){
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy01Prefab, new Vector3(waveSpawnL.position.x - 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}else if((int)objArr03[arrInt] == 2){
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy02Prefab, new Vector3(waveSpawnL.position.x - 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}else{
			enemyRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollEnemy03Prefab, new Vector3(waveSpawnL.position.x - 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
		
		enemyRollPrefab.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
		
		objArr03.RemoveAt(arrInt);
		
	}
	
	/// <summary>
	/// Spawns a pooled rolling object on the right, tells it which of sprites 1 to 5 to show, then
	/// sends it left.
	/// </summary>
	public virtual void BigObj_R() {
	
	// The object is spawned before the bag is checked; the refill only changes which sprite it
	// gets.
	var objRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollObjPrefab, new Vector3(waveSpawnR.position.x + 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	
	if(objArr01.length <= 0){
		objArr01.length = 5;
		objArr01[0] = 1;
		objArr01[1] = 2;
		objArr01[2] = 3;
		objArr01[3] = 4;
		objArr01[4] = 5;
	}
	
	var arrInt = Random.Range(0,objArr01.length);
	
	// The message name is "Sprite" plus the drawn number, for example "Sprite4".
	objRollPrefab.SendMessage("Sprite" + objArr01[arrInt].ToString(),SendMessageOptions.DontRequireReceiver);
	objRollPrefab.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
	
	objArr01.RemoveAt(arrInt);
	
}

	/// <summary>
	/// Left-side twin of BigObj_R; it shares objArr01.
	/// </summary>
	public virtual void BigObj_L() {
	
	var objRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollObjPrefab, new Vector3(waveSpawnL.position.x - 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	
	if(objArr01.length <= 0){
		objArr01.length = 5;
		objArr01[0] = 1;
		objArr01[1] = 2;
		objArr01[2] = 3;
		objArr01[3] = 4;
		objArr01[4] = 5;
	}
	
	var arrInt = Random.Range(0,objArr01.length);
	
	objRollPrefab.SendMessage("Sprite" + objArr01[arrInt].ToString(),SendMessageOptions.DontRequireReceiver);
	objRollPrefab.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
	
	objArr01.RemoveAt(arrInt);
	
}
	
	/// <summary>
	/// Spawns a small rolling object on the right with one of sprites 6 to 14 and picks its motion
	/// message by sprite number.
	/// </summary>
	public virtual void Obj_R() {
	
	var objRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollObjPrefab, new Vector3(waveSpawnR.position.x + 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	
	if(objArr02.length <= 0){
		objArr02.length = 9;
		objArr02[0] = 6;
		objArr02[1] = 7;
		objArr02[2] = 8;
		objArr02[3] = 9;
		objArr02[4] = 10;
		objArr02[5] = 11;
		objArr02[6] = 12;
		objArr02[7] = 13;
		objArr02[8] = 14;
	}
	
	var arrInt = Random.Range(0,objArr02.length);
	
	objRollPrefab.SendMessage("Sprite" + objArr02[arrInt].ToString(),SendMessageOptions.DontRequireReceiver);
	
	if((int)objArr02[arrInt] == 6 || (int)objArr02[arrInt] == 7 || (int)objArr02[arrInt] == 12 || (int)objArr02[arrInt] == 13 || (int)objArr02[arrInt] == 14){
		var ran = Random.value;
		if(ran > 8){
			objRollPrefab.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
		}else{
			objRollPrefab.SendMessage("BounceRollL",SendMessageOptions.DontRequireReceiver);
		}
	}else if((int)objArr02[arrInt] == 9){
			// Sprite 9 only bounces. The remaining numbers, 8, 10 and 11, fall to the last branch
			// and bounce-roll.
			objRollPrefab.SendMessage("BounceL",SendMessageOptions.DontRequireReceiver);
	}else{
		objRollPrefab.SendMessage("BounceRollL",SendMessageOptions.DontRequireReceiver);
	}
	
	// The drawn sprite leaves the bag, so all nine appear before any repeats.
	objArr02.RemoveAt(arrInt);
	
}
	
	/// <summary>
	/// Left-side twin of Obj_R that sends the mirrored R messages; it shares objArr02.
	/// </summary>
	public virtual void Obj_L() {
	
	var objRollPrefab = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rollObjPrefab, new Vector3(waveSpawnL.position.x - 0.3f,0.283f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	
	if(objArr02.length <= 0){
		objArr02.length = 9;
		objArr02[0] = 6;
		objArr02[1] = 7;
		objArr02[2] = 8;
		objArr02[3] = 9;
		objArr02[4] = 10;
		objArr02[5] = 11;
		objArr02[6] = 12;
		objArr02[7] = 13;
		objArr02[8] = 14;
	}
	
	var arrInt = Random.Range(0,objArr02.length);
	
	objRollPrefab.SendMessage("Sprite" + objArr02[arrInt].ToString(),SendMessageOptions.DontRequireReceiver);
	
	if((int)objArr02[arrInt] == 6 || (int)objArr02[arrInt] == 7 || (int)objArr02[arrInt] == 12 || (int)objArr02[arrInt] == 13 || (int)objArr02[arrInt] == 14){
		var ran = Random.value;
		if(ran > 8){
			objRollPrefab.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
		}else{
			objRollPrefab.SendMessage("BounceRollR",SendMessageOptions.DontRequireReceiver);
		}
	}else if((int)objArr02[arrInt] == 9){
			objRollPrefab.SendMessage("BounceR",SendMessageOptions.DontRequireReceiver);
	}else{
		objRollPrefab.SendMessage("BounceRollR",SendMessageOptions.DontRequireReceiver);
	}
	
	objArr02.RemoveAt(arrInt);
	
}
	
	/// <summary>
	/// Spawns a normal enemy at the boundary on the side away from the player. A player at or left
	/// of waveLocation gets it from boundryRight, otherwise from boundryLeft, at a random z between
	/// the up and down boundaries. enemyInstance keeps only the latest spawn.
	/// </summary>
	public virtual void SpawnEnemy() {
	
		if(playerTrans.position.x <= waveLocation.position.x)
			enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			 
		else
			enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}

	/// <summary>
	/// Same side rule as SpawnEnemy, but with the big enemy prefab.
	/// </summary>
	public virtual void SpawnBigEnemy() {
	
		if(playerTrans.position.x <= waveLocation.position.x)
			enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			 
		else
			enemyInstance = (Transform)PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}
	
	
	/// <summary>
	/// Fades out, saves progress and nextLevelName, empties PublicPool, then loads the Loading
	/// scene 0.4 s after the fade starts.
	/// </summary>
	public virtual IEnumerator LoadLevel() {
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		// Writes 39 only when the saved stage is 38 or lower, so progress already past this stage
		// is kept.
		if(stageProgress <= 38)
		    ES2.Save<int>(39, "Stage");
		
		ES2.Save<string>(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Same fade and pool cleanup as LoadLevel, but it saves nothing and reloads scene "38".
	/// </summary>
	public virtual IEnumerator RestartLevel() {
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("38");
	}
	
	/// <summary>
	/// Reopens the full stage after a wave. It shows the finger and arrow hint, moves the
	/// boundaries out at once and sets the clamp targets that Update eases toward. For 16/9 with
	/// wave03_Trigger at x 10, defaultPosMaxX is 11.06 and boundryRight 11.5885; these targets use
	/// +1.06 where Start's clamp used +1.31.
	/// </summary>
	public virtual void Default() {
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
      	// The wave blocks clear toDefault every frame while they run, so the easing only begins
      	// once the wave flag is also cleared.
      	toDefault = true;
      	
		if(screenRatio == "3/2"){
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
		
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f + 0.083f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f - 0.083f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "4/3"){
			
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "16/9"){
		
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "19.5/9"){
		
		   	defaultPosMinX = 0.347f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.157f - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.157f + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;						
			
		}
      	
      	// The per-wave counters reset so the next wave counts from zero. The big-enemy counters
      	// are reset here too.
      	gl.totleCount = 0;
     	gl.killCount = 0;
     	gl.totleCountBig = 0;
     	gl.killCountBig = 0;

     	gl.totleCountAdd = 0;
     	gl.killCountAdd = 0;
      	
  
	}
	
	/// <summary>
	/// Same steps as Default, except the big-enemy counters, which the opening wave leaves at 0. Only
	/// the end of the opening wave calls it.
	/// </summary>
	public virtual void Default02() {
		
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
      	toDefault = true;
      	
		if(screenRatio == "3/2"){
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
		
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f + 0.083f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f - 0.083f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "4/3"){
			
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "16/9"){
		
		   	defaultPosMinX = 0.19f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;
			
		}else if(screenRatio == "19.5/9"){
		
		   	defaultPosMinX = 0.347f; 
      		defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f; 
			
			//boundryLeft
			var smLeft = defaultPosMinX - 0.157f - 0.5285f;
			var posLeft = boundryLeft.position;
			posLeft.x = smLeft;
			boundryLeft.position = posLeft;
			
			//boundryRight
			var maxRight = defaultPosMaxX + 0.157f + 0.5285f;
			var posRight = boundryRight.position;
			posRight.x = maxRight;
			boundryRight.position = posRight;						
			
		}
      	
      	gl.totleCount = 0;
     	gl.killCount = 0;

     	gl.totleCountAdd = 0;
     	gl.killCountAdd = 0;
      	
  
	}
	
	/// <summary>
	/// Sends the player an auto-move target to the right of its spawn point, with false as the
	/// direction argument.
	/// </summary>
	public virtual void PlayerAutoMove01() {
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Takes input away, sends the player toward x 99 and asks it to save its HP, then starts
	/// LoadLevel after 1.2 s.
	/// </summary>
	public virtual IEnumerator NextStage() {
		
		// Unlike the other messages here, this one is sent without DontRequireReceiver, so Unity
		// reports an error if movePad has no CtrlFalse receiver.
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,-0.2666858f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
		
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.2f);
		
		StartCoroutine(LoadLevel());
		
	}
	
	/// <summary>
	/// The three target switches share one setup (no clamp, no offset, smooth 3); only the followed
	/// transform differs.
	/// </summary>
	public virtual void ChangeCameraTargetBucket() {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = bucketEnemyTrans;
	}
	
	public virtual void ChangeCameraTarget01() {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	public virtual void ChangeCameraTarget02() {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	
	/// <summary>
	/// Restores player following with clamp and offset on, using smooth 4 for the first second and
	/// 5 after that.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget() {
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		
		cameraCtrl.enableOffset = true;
				
		yield return new WaitForSeconds(1);
	
		cameraCtrl.smooth = 5;
	}
	
	/// <summary>
	/// Public wrappers that play the UI camera's clips and forward control messages to the move
	/// pad.
	/// </summary>
	public virtual void UIIn() {
		UIAnim.Play("UIIn");
	}
	
	public virtual void UIOut() {
		UIAnim.Play("UIOut");
	}
	
	public virtual void CtrlTrue() {
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void CtrlFalse() {
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}

}
