/*
 * Runs one stage as a sequence of scripted events. Awake caches scene objects and spawns the
 * player, and Start applies screen-ratio bounds and plays an intro auto-move. Update then acts as
 * a state machine driven by the player's x position: crossing the first trigger narrows the arena
 * and plays a cutscene that enables wave 1, whose small and big pooled enemies spawn until
 * GameLogic's counters show them killed. Default then widens the arena and zeroes the counters,
 * and the second trigger starts wave 2 in the same way. After that, walking past a fixed x
 * auto-moves the player out and loads the next level.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class Stage04Flow : MonoBehaviour {

	/// <summary>
	/// Copied from GameLogic in Start and compared with "3/2", "4/3", "16/9" and "19.5/9"; any
	/// other value leaves the camera clamps and boundaries untouched.
	/// </summary>
	private string screenRatio;
	
	// Level Info
	public string nextLevelName;
	/// <summary>
	/// Update acts when this is 1 or 2, and sets it to 0 once wave 2 is done.
	/// </summary>
	public int wave;
	/// <summary>
	/// True only while wave 1 is spawning; Cut01 or Wave01 sets it.
	/// </summary>
	public bool wave01;
	/// <summary>
	/// True while wave 2 is set up and spawning; set when the player crosses the wave 2 trigger.
	/// </summary>
	public bool wave02;
	private bool nextStage;
	/// <summary>
	/// These one-shot guards keep each wave's setup from running twice.
	/// </summary>
	private bool wave01_start = true;
	private bool wave02_start = true;

	private Animation UIAnim;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	// Prefabs
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private Transform enemy01Prefab;
	private Transform enemyBigPrefab;
	private Transform enemyInstance;
	private Transform friendPrefab;
	private Transform friendInstance01;
	private Transform friendInstance02;
	private Transform birdPrefab;
	private Transform birdInstance;
	private Transform birdSpawnPoint;
	private int birdNum;
	/// <summary>
	/// spawnBird starts one burst: Update spawns a bird every birdTimeInterval seconds until
	/// birdNum reaches 6.
	/// </summary>
	private bool spawnBird = false;
	private float birdTime;
	private float birdTimeInterval = 0.1f;
	
	// Controller
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	
	// Instance
	public float time = 0;

	public Transform cameraPoint01;
	/// <summary>
	/// The left and right local x values are moved to resize the arena; up and down give the z
	/// range for random spawn depth.
	/// </summary>
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	
	/// <summary>
	/// A wave begins once the player's world x reaches its trigger's x.
	/// </summary>
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	/// <summary>
	/// Its x is recentred to the arena midpoint and used to pick the side enemies spawn on.
	/// </summary>
	public Transform wave01Location;
	public Transform wave02Location;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	public SmoothMoves.BoneAnimation cutEnemyAnim;
	private AudioController thisAudio;

	private bool levelStart = true;
	/// <summary>
	/// Saved "Stage" value read in Start; LoadLevel raises it to at least 5.
	/// </summary>
	private int stageProgress;
	/// <summary>
	/// One-shot flag, so only the first wave 1 small enemy gets the dialog bubble.
	/// </summary>
	private bool dialog01 = true;
	private Transform dialog01Trans;
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	/// <summary>
	/// Runs before Start, so the player exists by the time Start looks it up by tag.
	/// </summary>
	public void Awake() {
		thisAudio = GameObject.FindWithTag("Audio").GetComponent<AudioController>();
		gl = GetComponent<GameLogic>();
		
		// Outfit 0 uses the base prefab; any other outfit builds a path, e.g. outfit 3 gives
		// "Players/Outfit/Player_O3".
		if (gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player"); 
		else 
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit); 
		playerPrefab = playerPrefabObj.GetComponent<Transform>();

		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent<CameraCtrl>();
		movePad = GameObject.FindWithTag("MovePad").GetComponent<MovePad>();
		UIAnim = GameObject.FindWithTag("UICamera").GetComponent<Animation>();
		
		boundryLeft = GameObject.Find("BoundryLeft").GetComponent<Transform>();
		boundryRight = GameObject.Find("BoundryRight").GetComponent<Transform>();
		boundryUp = GameObject.Find("BoundryUp").GetComponent<Transform>();
		boundryDown = GameObject.Find("BoundryDown").GetComponent<Transform>();
		
		birdSpawnPoint = GameObject.Find("BirdSpawnPoint").GetComponent<Transform>();
		
		boundry01 = GameObject.Find("Boundry01").GetComponent<Transform>();
		boundry02 = GameObject.Find("Boundry02").GetComponent<Transform>();
		wave01_Trigger = GameObject.Find("Wave01_Trigger").GetComponent<Transform>();
		wave02_Trigger = GameObject.Find("Wave02_Trigger").GetComponent<Transform>();

		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.3698469f), Quaternion.identity);	
	}
	
	public IEnumerator Start () {

		// Wave progress is read here so LoadLevel only ever raises it.
		stageProgress = ES2.Load<int>("Stage");

		screenRatio = gl.screenRatio;
		playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
		enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy01"];
		enemyBigPrefab = PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
		birdPrefab = PoolManager.Pools["GamePool"].prefabs["Bird"];
		
		dialogPrefab = PoolManager.Pools["PublicPool"].prefabs["Dialog"];

		// Full-stage camera clamps and boundaries; 19.5/9 gets a narrower camera range (0.457 to
		// 3.133) than the other ratios.
		if (screenRatio == "3/2") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.67974f);
			SetLocalX(boundryRight, -9.73418f);
		}
		else if (screenRatio == "4/3") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;		
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "16/9") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "19.5/9") {
			cameraCtrl.minPos.x = 0.457f;
			cameraCtrl.maxPos.x = 3.133f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}		
		
		// Level Start

		AudioController.PlayMusic("BG", 1, 0, 0);
		// Intro: hide the UI, wait, auto-move the player in, wait, then show the UI. Control
		// returns later in WhenAutoMoveOver.
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		yield return new WaitForSeconds(0.4f);
		UIAnim.Play("UIIn");
		cutEnemyAnim.Play("Idle");
		
	}
	
	public void WhenAutoMoveOver() {
		// levelStart limits this to the first call. NextStage's later auto-move therefore does not
		// give control back.
		if (levelStart) {
			playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			levelStart = false;
		}
	}
	
	public void Update () {
	
		// The check after spawning caps the burst at 6 birds.
		if (spawnBird) {
			birdTime += Time.deltaTime;
			if (birdTime >= birdTimeInterval) {
				birdInstance = PoolManager.Pools["GamePool"].Spawn(birdPrefab, 
																	birdSpawnPoint.position + new Vector3(Random.Range(-0.3f, 0.3f), 0, 0), 
																	Quaternion.identity);
				// Each bird returns to the pool 3 seconds after spawning.
				PoolManager.Pools["GamePool"].Despawn(birdInstance, 3);
				birdNum += 1;	
				// The next gap is rerolled between 0.1 and 0.2 seconds.
				birdTimeInterval = Random.Range(0.1f, 0.2f);
				birdTime = 0;
			}
			if (birdNum >= 6) {
				spawnBird = false;
			}
		}
	
		// Start Spawn
		if (wave == 1 && !wave01 && !wave02 && wave01_start) {
			if (playerTrans.position.x >= wave01_Trigger.position.x) {
				wave02 = false;
				if (screenRatio == "3/2") {
					cameraCtrl.minPos.x = 0.3430722f;
					cameraCtrl.maxPos.x = 1.297857f;
					SetLocalX(boundryLeft, -13.58939f);
					SetLocalX(boundryRight, -11.77151f);
				}
				else if (screenRatio == "4/3") {
					cameraCtrl.minPos.x = 0.3430722f;
					cameraCtrl.maxPos.x = 1.297857f;
					SetLocalX(boundryLeft, -13.67239f);
					SetLocalX(boundryRight, -11.68851f);
				}
				else if (screenRatio == "16/9") {
					cameraCtrl.minPos.x = 0.3430722f;
					cameraCtrl.maxPos.x = 1.297857f;
					SetLocalX(boundryLeft, -13.67239f);
					SetLocalX(boundryRight, -11.68851f);
				}
				else if (screenRatio == "19.5/9") {
					cameraCtrl.minPos.x = 0.5000722f;
					cameraCtrl.maxPos.x = 1.140857f;
					SetLocalX(boundryLeft, -13.67239f);
					SetLocalX(boundryRight, -11.68851f);
				}
				
				Vector3 wave01Pos = wave01Location.position;
				// Midpoint of the narrowed arena, e.g. left at -2 and right at 0 gives (0 - -2)/2
				// + -2 = -1.
				wave01Pos.x = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				wave01Location.position = wave01Pos;
				
				// wave01 is not set here; Cut01 sets it at its end, so no enemies spawn during the
				// cutscene.
				StartCoroutine(SpawnBirds());
				wave01_start = false;
				StartCoroutine(Cut01());
			}
		}			

		if (wave01) {
			time += Time.deltaTime;
			
			// Every 0.3 seconds, one small enemy spawns while fewer than 4 have spawned and fewer
			// than 2 are alive, plus one big enemy if none has spawned.
			if (time >= 0.3f) {
				if (gl.totleCount < 4 && gl.enemyCount < 2)
					SpawnEnemy_W01();
				if (gl.totleCountBig < 1 && gl.enemyCountBig < 1)
					SpawnEnemyBig();
				time = 0;
			}
			
			// Wave01 Over
			if (gl.totleCount >= 4 &&  gl.killCount >= 4 && gl.totleCountBig >= 1 && gl.killCountBig >= 1) {
				if (wave01 && wave == 1)
					wave = 2;
				wave01 = false;
				Default();
			}
		}
				
		if (wave == 2 && !wave01 && !wave02 && wave02_start) {
			if (playerTrans.position.x >= wave02_Trigger.position.x) {
				wave02 = true;
			}
		}

		if (wave02) {
			// One-time wave 2 setup runs on the first frame wave02 is true, then the guard is
			// cleared.
			if (wave02_start) {
				if (screenRatio == "3/2") {
					cameraCtrl.minPos.x = 2.171468f;
					cameraCtrl.maxPos.x = 2.670677f;
					SetLocalX(boundryLeft, -11.74472f);
					SetLocalX(boundryRight, -10.39006f);
				}
				else if (screenRatio == "4/3") {
					cameraCtrl.minPos.x = 2.171468f;
					cameraCtrl.maxPos.x = 2.670677f;
					SetLocalX(boundryLeft, -11.82772f);
					SetLocalX(boundryRight, -10.30706f);
				}
				else if (screenRatio == "16/9") {
					cameraCtrl.minPos.x = 2.171468f;
					cameraCtrl.maxPos.x = 2.670677f;
					SetLocalX(boundryLeft, -11.82772f);
					SetLocalX(boundryRight, -10.30706f);
				}
				else if (screenRatio == "19.5/9") {
					cameraCtrl.minPos.x = 2.328468f;
					cameraCtrl.maxPos.x = 2.513677f;
					SetLocalX(boundryLeft, -11.82772f);
					SetLocalX(boundryRight, -10.30706f);
				}				
				
				Vector3 wave02Pos = wave02Location.position;
				wave02Pos.x = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				wave02Location.position = wave02Pos;
				wave02_start = false;
			}
			
			time += Time.deltaTime;
			
			if (time >= 0.3f) {
				if (gl.totleCount < 4 && gl.enemyCount < 2)
					SpawnEnemy_W02();
				time = 0;
			}
			
			// Wave Over
			if (gl.totleCount >= 4 &&  gl.killCount >= 4) {
				if (wave02 && wave == 2)
					wave = 0;
				wave02 = false;
				nextStage = true;
				Default();
			}
		}
		
		if (nextStage) {
			// nextStage is cleared right away, so NextStage starts only once.
			if (playerTrans.position.x >= 3.696381f) {
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
		
			
	}
	
	/// <summary>
	/// Spawns on the side away from the player relative to the midpoint. Standing left of it gives
	/// a spawn at the right boundary's x, at fixed height, with random z between the up and down
	/// boundaries.
	/// </summary>
	public void SpawnEnemy_W01() {

		if (playerTrans.position.x <= wave01Location.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
																new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);

		if (playerTrans.position.x >= wave01Location.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
																new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
		
		// The first spawned enemy is kept so Dialog19 can attach a bubble to it.
		if (dialog01) {
			dialog01Trans = enemyInstance;
			dialog01 = false;
			StartCoroutine(Dialog19());
		}
	}

	public void SpawnEnemyBig() {

		if (playerTrans.position.x <= wave01Location.position.x) {
			// Right
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, 
																new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
		}
		else {
			// left
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, 
																new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
		}
		// Big enemies get 120 hp through a message.
		enemyInstance.SendMessage("SetHp", 120, SendMessageOptions.DontRequireReceiver);																	
																	
	}

	/// <summary>
	/// Same side choice as SpawnEnemyBig but measured against wave02Location, and it sends no hp.
	/// </summary>
	public void SpawnEnemyBig02() {

		if (playerTrans.position.x <= wave02Location.position.x) {
			// Right
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, 
																new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
		}
		else {
			// left
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, 
																new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
		}
																	
	}

	/// <summary>
	/// Wave 2 version of SpawnEnemy_W01, measured against wave02Location.
	/// </summary>
	public void SpawnEnemy_W02() {

		if (playerTrans.position.x <= wave02Location.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
																new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);

		if (playerTrans.position.x >= wave02Location.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
																new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), 
																Quaternion.identity);
	}
	
	/// <summary>
	/// Fades out and saves progress, e.g. a stored 3 becomes 5 while a stored 7 stays. It then
	/// stores the next level name under "LoadLevel" and opens the "Loading" scene after 0.4
	/// seconds.
	/// </summary>
	public IEnumerator LoadLevel () {
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		if (stageProgress < 5) {
			ES2.Save<int>(5, "Stage");
		}
		ES2.Save<string>(nextLevelName, "LoadLevel");
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Fades out, then reloads the scene named "4".
	/// </summary>
	public IEnumerator RestartLevel () {
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel("4");
	}
	
	/// <summary>
	/// Shows the finger prompt and restores the full-stage bounds used in Start. It also zeroes
	/// spawn and kill counters, though not the alive counts.
	/// </summary>
	public void Default() {

		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		if (screenRatio == "3/2") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.67974f);
			SetLocalX(boundryRight, -9.73418f);
		}
		else if (screenRatio == "4/3") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;		
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "16/9") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "19.5/9") {
			cameraCtrl.minPos.x = 0.457f;
			cameraCtrl.maxPos.x = 3.133f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
				
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountBig = 0;
		gl.killCountBig = 0;
	}
	
	/// <summary>
	/// Same steps as Default.
	/// </summary>
	public void Default02() {
	
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		if (screenRatio == "3/2") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.67974f);
			SetLocalX(boundryRight, -9.73418f);
		}
		else if (screenRatio == "4/3") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;		
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "16/9") {
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.29f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		else if (screenRatio == "19.5/9") {
			cameraCtrl.minPos.x = 0.457f;
			cameraCtrl.maxPos.x = 3.133f;			
			SetLocalX(boundryLeft, -13.76274f);
			SetLocalX(boundryRight, -9.65118f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountBig = 0;
		gl.killCountBig = 0;
	}
	
	// Frequent Functions -----
	public void Wave01() {
		wave01 = true;
	}
	
	public void Wave02() {
		wave02 = true;
	}
	
	public IEnumerator SpawnBirds() {
		// This local shadows the field, so the 1 to 2.5 second delay before the burst leaves the
		// per-bird interval alone.
		float birdTimeInterval = Random.Range(1f, 2.5f);
		yield return new WaitForSeconds(birdTimeInterval);
		spawnBird = true;
	}
	
	/// <summary>
	/// Timeline: disable control and UI, pan to cameraPoint01, roar, pan back after 2 seconds, then
	/// destroy the cutscene enemy. Control returns and wave 1 starts about 3.9 seconds in.
	/// </summary>
	public IEnumerator Cut01() {
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget01();
		yield return new WaitForSeconds(0.9f);
		cutEnemyAnim.Stop();
		cutEnemyAnim.Play("Roar");
		cutEnemyAnim.PlayQueued("Idle");
		yield return new WaitForSeconds(2);
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.5f);
		Destroy(cutEnemyAnim.gameObject);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		wave01 = true;
	}
	
	/// <summary>
	/// Target is to the right of the Awake spawn point at the same height and depth.
	/// </summary>
	public void PlayerAutoMove01() {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(-0.07127604f, 0.1981766f, -0.3698469f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator NextStage() {
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// The x=5 target lies past the 3.696381 exit threshold, so the player walks off-stage
		// before loading.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(5, 0.1981766f, -0.3698469f), SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// Thin wrappers so other objects can toggle control and UI by message.
	/// </summary>
	public void CtrlFalse() {
		movePad.SendMessage("CtrlFalse");
	}
	
	public void CtrlTrue() {
		movePad.SendMessage("CtrlTrue");
	}
	
	public void UIOut() {
		UIAnim.Play("UIOut");
	}
	
	public void UIIn() {
		UIAnim.Play("UIIn");
	}
	
	/// <summary>
	/// Clamping is off so the camera can leave the player bounds to reach cameraPoint01.
	/// </summary>
	public void ChangeCameraTarget01 () {
		cameraCtrl.enable = true;
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	public IEnumerator RecoverCameraTarget () {
		cameraCtrl.enable = true;
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		// Smoothing stays at 4 for the first second of the return pan, then goes to 5.
		cameraCtrl.smooth = 5;
	}
	
	public void Wave02False () {
		wave02 = false;
	}
	
	/// <summary>
	/// Waits 2.5 seconds, then shows bubble 19 only if the tracked enemy is still active with hp
	/// above 0. The bubble sits left of the enemy when it is right of the player, otherwise right;
	/// it is parented to the enemy and despawned after 2.5 seconds.
	/// </summary>
	public IEnumerator Dialog19 () {
		if (gl.canDialog) {
			yield return new WaitForSeconds(2.5f);
			if (dialog01Trans.gameObject.active && dialog01Trans.gameObject.GetComponent<ShareAttr>().hp > 0) {
				if (dialog01Trans.position.x > playerTrans.position.x) {
					dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, 
																		dialog01Trans.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), 			                                			
																		Quaternion.Euler(35, 0, 0),
																		dialog01Trans);
					dialogInstance.SendMessage("Msg", 19, SendMessageOptions.DontRequireReceiver);
					dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
					PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
				}
				else {
					dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, 
																		dialog01Trans.position + new Vector3(0.05f, 0.146823f, 0.0635786f), 			                                			
																		Quaternion.Euler(35, 0, 0),
																		dialog01Trans);
					dialogInstance.SendMessage("Msg", 19, SendMessageOptions.DontRequireReceiver);
					dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
					PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
				}
			}
		}
	}
	
	private static void SetLocalX(Transform target, float x) {
		// localPosition returns a copy, so the changed vector must be assigned back.
		Vector3 pos = target.localPosition;
		pos.x = x;
		target.localPosition = pos;
	}
	
}
