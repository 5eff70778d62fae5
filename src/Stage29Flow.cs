/*
 * Runs one stage scene with a scripted intro, four position-triggered combat waves and exits to
 * the next level or the map. Awake picks the player prefab from the outfit setting and
 * instantiates it, so Start can then find it by the "Player" tag. Start reads saved progress: at
 * 29 or more it plays a long camera and cut-enemy sequence, otherwise a short walk-in that arms a
 * leftward return to the map. Each frame Update compares the player's x with trigger transforms to
 * start a wave, which narrows the boundaries and camera limits, spawns pooled enemies on a shared
 * timer until GameLogic counters reach a threshold, and then calls Default or Default02 to restore
 * the bounds and zero the counters. After the last wave, reaching the right edge runs NextStage
 * and then LoadLevel, while LateUpdate leapfrogs two background pieces.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage29Flow : MonoBehaviour {
	
	/// <summary>
	/// Copied from GameLogic in Start and compared with four literal ratios; any other string
	/// matches no branch, so camera limits, boundaries and default limits stay at their scene
	/// values.
	/// </summary>
	private string screenRatio;
	
	public string nextLevelName;
	/// <summary>
	/// Public, but Start always overwrites it from saved progress, so a value set in the inspector
	/// does not survive into play.
	/// </summary>
	public bool startLevel = false;
	
	/// <summary>
	/// Set only at the end of the short walk-in in Start, and cleared by Update as soon as GoBack
	/// starts, so the map return runs at most once.
	/// </summary>
	private bool goBack = false;
	
	/// <summary>
	/// These two flags alternate, so the "No" text is shown and hidden in turn; noTextIn starts
	/// true, which makes showing the text the first possible action.
	/// </summary>
	private bool noTextIn = true;
	private bool noTextOut = false;
	
	/// <summary>
	/// Grows by frame time up to a cap of 1.6 and resets to 0 at each show or hide, which gives at
	/// least 0.32 s before a show and 1.5 s before a hide.
	/// </summary>
	private float noTextTime = 0;
	
	
	// Wave trigger
	
	public bool wave0 = false;
	/// <summary>
	/// The wave0 and wave01 gates in Update require all four flags to be false, while the wave02
	/// and wave03 gates test only wave01, wave02 and wave03; Wave02() can also set wave02 directly.
	/// </summary>
	public bool wave01 = false;
	public bool wave02 = false;
	public bool wave03 = false;
	
	/// <summary>
	/// Set when wave03 ends; Update then waits for the player to reach the right edge, starts
	/// NextStage and clears the flag.
	/// </summary>
	private bool nextStage = false;
	
	/// <summary>
	/// Each is true until the first frame of its wave, which places the boundaries once and then
	/// sets it false; nothing sets them true again, so each wave can run only once per scene load.
	/// </summary>
	private bool wave0_start = true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;
	
	private bool cut01_start = true;
	
	
	// Private
	
	private Animation UIAnim;
	
	/// <summary>
	/// Update and the Default methods enable the renderers of arrowObj and fingerObj when a wave
	/// ends; fadeObj receives "FadeIn" at the start of each scene change.
	/// </summary>
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	
	// Player
	
	private GameObject playerPrefabObj;
	/// <summary>
	/// Transform of the prefab loaded in Awake; Instantiate on it returns a Transform clone.
	/// </summary>
	private Transform playerPrefab;
	
	/// <summary>
	/// Found by tag in Start, which works only because Awake has already instantiated the player.
	/// </summary>
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	
	// Instance
	
	private Transform enemy01Prefab;
	private Transform enemy02Prefab;
	/// <summary>
	/// Each spawn overwrites this field, so it holds only the most recent instance.
	/// </summary>
	private Transform enemyInstance;
	
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	private Transform magicFlashPrefab;
	private Transform magicFlashInstance;
	
	private Transform deadSmokePrefab;
	private Transform deadSmokeInstance;
	
	
	// Script
	
	private CameraCtrl cameraCtrl;
	/// <summary>
	/// Taken from this same GameObject; its outfit, screen ratio, sound switches and enemy counters
	/// drive most decisions in this class.
	/// </summary>
	private GameLogic gl;
	private MovePad movePad;
	
	/// <summary>
	/// Spawn timer shared by all waves and reset to 0 at each spawn check; it is not cleared when a
	/// wave ends, so leftover time carries into the next wave's first interval.
	/// </summary>
	public float time;
	
	
	// Boundry
	
	private Transform boundryLeft;
	/// <summary>
	/// Located by exact object names in Awake; the left and right x positions are rewritten at
	/// every wave start and by Default, and the up and down z positions bound the random spawn
	/// depth.
	/// </summary>
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;

	
	// Wave Trigger
	
	private Transform wave0_Trigger;
	/// <summary>
	/// Only the x of each trigger is used: the world x to test whether the player has passed it,
	/// and the local x to place the boundaries.
	/// </summary>
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	
	
	// Enemy Collider
	
	private Collider wave01R_Collider;
	
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	
	// Location
	
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;

	
	// Gameobject
	
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	public Transform cameraPoint03;
	
	/// <summary>
	/// Two background pieces that LateUpdate swaps ahead of or behind the player.
	/// </summary>
	public Transform bg01Trans;
	public Transform bg02Trans;
	
	
	// Cut
	
	public GameObject cutEnemy;
	public SmoothMoves.BoneAnimation cutEnemyAnim;
	
	public GameObject cutEnemy02;
	public Animation cutEnemy02Anim;
	
	public GameObject text;
	public Animation textAnim;
	
	public GameObject princess;
	
	
	// Moon
	
	public Transform moonTrans;
	public tk2dSprite moonGlowSprite;
	
	
	// New Var
	
	public ChapterTextCamera chapterTextCam;
	
	
	/// <summary>
	/// True after a wave ends, via Default or Default02, and false while any wave is active; while
	/// it is true, Update eases the camera limits back toward defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private bool toDefault = false;
	
	/// <summary>
	/// Filled by Default and Default02 according to the screen ratio; until one of them runs both
	/// fields are 0.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	private bool spEnemy = false;
	private bool passiveEnemy = false;
	
	private AudioController thisAudio;
	
	
	// Prefab
	
	private Transform ghostPrefab;
	private Transform ghostInstance;
	
	private Transform witchPrefab;
	private Transform witchInstance;
	
	/// <summary>
	/// Set true by each scene-change coroutine.
	/// </summary>
	private bool loadLevel = false;
	/// <summary>
	/// Saved stage number read with ES2 in Start; it decides startLevel and whether LoadLevel
	/// raises the saved value to 30.
	/// </summary>
	private int stageProgress;
	
	
	
	/// <summary>
	/// Runs before Start. Every lookup here is by tag or exact object name, so if an object is
	/// missing, GetComponent is called on a null reference and Awake stops before the player is
	/// instantiated.
	/// </summary>
	public void Awake () {
		
		thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		gl = (GameLogic) GetComponent(typeof(GameLogic));
		
		// Outfit 0 loads the default prefab; any other value builds a path, for example outfit 3
		// gives "Players/Outfit/Player_O3".
		if (gl.outfit == 0) {
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		}
		else {
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
		}
		
		playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));

		cameraCtrl = (CameraCtrl) GameObject.FindWithTag ("CameraRoot").GetComponent (typeof(CameraCtrl));
		movePad = (MovePad) GameObject.FindWithTag ("MovePad").GetComponent (typeof(MovePad));
		UIAnim = (Animation) GameObject.FindWithTag ("UICamera").GetComponent (typeof(Animation));
		
		boundryLeft = (Transform) GameObject.Find ("BoundryLeft").GetComponent (typeof(Transform));
		boundryRight = (Transform) GameObject.Find ("BoundryRight").GetComponent (typeof(Transform));
		boundryUp = (Transform) GameObject.Find ("BoundryUp").GetComponent (typeof(Transform));
		boundryDown = (Transform) GameObject.Find ("BoundryDown").GetComponent (typeof(Transform));
		boundry01 = (Transform) GameObject.Find ("Boundry01").GetComponent (typeof(Transform));
		boundry02 = (Transform) GameObject.Find ("Boundry02").GetComponent (typeof(Transform));
		
		wave0_Trigger = (Transform) GameObject.Find ("Wave0_Trigger").GetComponent (typeof(Transform));
		wave01_Trigger = (Transform) GameObject.Find ("Wave01_Trigger").GetComponent (typeof(Transform));
		wave02_Trigger = (Transform) GameObject.Find ("Wave02_Trigger").GetComponent (typeof(Transform));
		wave03_Trigger = (Transform) GameObject.Find ("Wave03_Trigger").GetComponent (typeof(Transform));
		
		// Fixed start point; the y of 0.1981766 matches every spawn and auto-move target in this
		// class, and the z matches the target in PlayerAutoMove01.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}
	
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so Update and LateUpdate already run every
	/// frame while this sequence waits; wave triggers and the text state machine are live during
	/// the intro.
	/// </summary>
	public IEnumerator Start () {
		
		stageProgress = ES2.Load<int>("Stage");
		// Progress of 29 or more selects the full intro; for example, a saved 28 gives the short
		// walk-in and the "No" text behaviour in Update.
		if (stageProgress >= 29) {
			startLevel = true;
		}
		else {
			startLevel = false;
		}
		
		
		screenRatio = gl.screenRatio;
		
		playerTrans = (Transform) GameObject.FindWithTag ("Player").GetComponent (typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch) GameObject.FindWithTag ("Player").GetComponent (typeof(PlayerCtrl_Touch));
		
		
		// Prefabs are looked up once by name in their pools; the spawn methods reuse these
		// references.
		enemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09"];
		enemy02Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09_2"];
		witchPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WitchEnemy"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		magicFlashPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MagicFlash"];
		deadSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];
		
		ghostPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["GhostEnemy"];
		
		
		// Kept hidden until the intro needs them; the Update text logic turns the text on and off
		// itself.
		cutEnemy02.SetActiveRecursively(false);
		text.SetActiveRecursively(false);
		
		
		// All three of these ratios share camera limits 0.29 to 8.14 and differ only in the 0.083
		// shift. For 3/2 the left boundary lands at 0.29 - 0.5285 + 0.083 = -0.1555, and for 4/3
		// and 16/9 at -0.2385.
		if (screenRatio == "3/2") {
			cameraCtrl.minPos.x = 0.29f;
			cameraCtrl.maxPos.x = 8.14f;
		
			float boundryPosX = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			Vector3 boundryPos = boundryLeft.position;
			boundryPos.x = boundryPosX;
			boundryLeft.position = boundryPos;
		}
		else if (screenRatio == "4/3") {
			cameraCtrl.minPos.x = 0.29f;
			cameraCtrl.maxPos.x = 8.14f;
		
			float boundryPosX1 = cameraCtrl.minPos.x - 0.5285f;
			Vector3 boundryPos1 = boundryLeft.position;
			boundryPos1.x = boundryPosX1;
			boundryLeft.position = boundryPos1;
		}
		else if (screenRatio == "16/9") {
			cameraCtrl.minPos.x = 0.29f;
			cameraCtrl.maxPos.x = 8.14f;
		
			float boundryPosX2 = cameraCtrl.minPos.x - 0.5285f;
			Vector3 boundryPos2 = boundryLeft.position;
			boundryPos2.x = boundryPosX2;
			boundryLeft.position = boundryPos2;
		}
		else if (screenRatio == "19.5/9") {
			// The wider ratio uses tighter limits, and it moves the left boundary only in the full
			// intro: 0.447 - 0.157 - 0.5285 = -0.2385, the same x as 4/3.
			cameraCtrl.minPos.x = 0.447f;
			cameraCtrl.maxPos.x = 7.983f;
		
			if (startLevel == true) {
				float boundryPosX3 = cameraCtrl.minPos.x - 0.157f - 0.5285f;
				Vector3 boundryPos3 = boundryLeft.position;
				boundryPos3.x = boundryPosX3;
				boundryLeft.position = boundryPos3;
			}
		}
		
		// Music
		if (gl.musicTrigger == 1) {
			AudioController.PlayMusic("Ghost");
		}
		
		// Ambience Sound
		if (gl.sfxTrigger == 1) {
			AudioController.PlayAmbienceSound("Amb");
		}
		
		// Hides the UI, then yields one frame before either branch begins.
		UIAnim.Play ("UIOut");
		yield return null;
		
		
		// The full intro pans the camera over points 03, 02 and 01, walks the player in, plays the
		// cut-enemy refusal, flash and break, and then returns control. The waits add up to about
		// 17.3 s plus one frame before CtrlTrue is sent.
		if (startLevel == true) {
			cameraCtrl.enable = true;
		
			ChangeCameraTarget03();
			yield return new WaitForSeconds (1);
			AudioController.Play("FakeLaugh");
			yield return new WaitForSeconds (2.5f);
			
			ChangeCameraTarget02();
			yield return new WaitForSeconds (0.4f);
			
			
			
			// Sends the player to x 0.0737; the princess object is turned off at the same moment.
			PlayerAutoMove01();
			playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
			princess.SetActiveRecursively(false);
			yield return new WaitForSeconds (2);
			
			cameraCtrl.enable = true;
			ChangeCameraTarget01();
			yield return new WaitForSeconds (0.5f);
			
			
			// Cut animation
			cutEnemyAnim.Play("Marvel");
			AudioController.Play("CutMarvel");
			yield return new WaitForSeconds (0.7f);
			
			cutEnemyAnim.Play("No");
			text.SetActiveRecursively(true);
			textAnim.Play("TextAnim");
			AudioController.Play("Error");
			yield return new WaitForSeconds (2);
			
			// Not awaited: after 1 s it sets smooth to 5, which happens about 1.2 s before
			// ChangeCameraTarget01 below sets smooth back to 4 and points the camera away from the
			// player again.
			StartCoroutine(RecoverCameraTarget());
			yield return new WaitForSeconds (0.4f);
			
			text.SetActiveRecursively(false);
			
			playerTrans.gameObject.SendMessage("GetCane", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("Dodge");
			yield return new WaitForSeconds (0.4f);
			
			AudioController.Play("Flare");
			// The flash is despawned after 0.55 s, before the following 0.7 s wait ends.
			magicFlashInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(magicFlashPrefab, new Vector3(0.161765f, 0.4521656f, -0.2892451f), Quaternion.identity);
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(magicFlashInstance, 0.55f);
			yield return new WaitForSeconds (0.7f);
			
			
			gl.ScreenFlash03();
			AudioController.Play("Flare2");
			yield return new WaitForSeconds (0.7f);
			
			ChangeCameraTarget01();
			yield return new WaitForSeconds (1);
			playerTrans.gameObject.SendMessage("StopCane", SendMessageOptions.DontRequireReceiver);
			
			
			
			// Smoke appears where the cut enemy stood, is rescaled after spawning and despawns
			// after 1 s, as the first enemy is swapped for the animated second one.
			deadSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, new Vector3(0.5726886f, 0.2690861f, -0.3006164f), Quaternion.identity);
			deadSmokeInstance.localScale = new Vector3(0.08228412f, 0.08228412f, 0.08228412f);
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);
			AudioController.Play("FakeBreak");
			cutEnemy.SetActiveRecursively(false);
			
			cutEnemy02.SetActiveRecursively(true);
			cutEnemy02Anim.Play("CutEnemy");
			yield return new WaitForSeconds (4.5f);
			
			cutEnemy02.SetActiveRecursively(false);
			
			// Started without waiting; the camera follows the player with clamping while the UI
			// slides in.
			StartCoroutine(RecoverCameraTarget());
			playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			
			UIAnim.Play ("UIIn");
			StartCoroutine(chapterTextCam.Show());
			yield return new WaitForSeconds (0.5f);
			
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			
			
			// The right boundary is placed only once control returns, using maxPos minus 0.083 for
			// every ratio; with maxPos 8.14 it lands at 8.14 + 0.5285 - 0.083 = 8.5855.
			float boundryPosX = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			Vector3 boundryPos = boundryRight.position;
			boundryPos.x = boundryPosX;
			boundryRight.position = boundryPos;
		}
		else {
			// The short walk-in takes about 4.4 s, has no cut scene, and arms goBack only at the
			// end, so walking left cannot reach the map before control returns.
			yield return new WaitForSeconds (2.5f);
			
			cameraCtrl.enable = true;
			
			StartCoroutine(RecoverCameraTarget());
			yield return new WaitForSeconds (0.4f);
			
			
			PlayerAutoMove01();
			playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
			princess.SetActiveRecursively(false);
			
			yield return new WaitForSeconds (1);
			playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			
			
			UIAnim.Play ("UIIn");
			yield return new WaitForSeconds (0.5f);
			
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			
			goBack = true;
		}
	}
	
	
	/// <summary>
	/// The blocks below run in a fixed order each frame: text, moon glow, limit reset, waves 0 to
	/// 03, then the map return and next-stage checks. A wave that ends in a frame calls Default,
	/// which sets toDefault, but the reset block has already run, so easing starts on the next
	/// frame.
	/// </summary>
	public void Update ()
	{
		
		// Trace: the player spawns at x -0.637, below 0.25, and noTextOut is false, so nothing
		// happens. Once x is 0.25 or more with at least 0.32 s on the timer, the text shows and
		// the timer resets. Back below 0.25, it hides after 1.5 s.
		if (startLevel == false) {
			if (!(noTextTime >= 1.6f)) {
				noTextTime = noTextTime + Time.deltaTime;
			}
			
			if (!(playerTrans.position.x < 0.25f)) {
				if (!(noTextTime < 0.32f) && noTextIn == true) {
					noTextTime = 0;
					
					noTextIn = false;
					noTextOut = true;
					
					// Stopping the other clip first makes the new one play from a clean state.
					cutEnemyAnim.Stop("NoToIdle");
					cutEnemyAnim.Play("No");
					text.SetActiveRecursively(true);
					textAnim.Play("TextAnim");
					AudioController.Play("Error");
				}
			}
			else {
				if (!(noTextTime < 1.5f) && noTextOut == true) {
					noTextTime = 0;
					
					noTextOut = false;
					noTextIn = true;
					
					cutEnemyAnim.Stop("No");
					cutEnemyAnim.Play("NoToIdle");
					text.SetActiveRecursively(false);
					textAnim.Stop("TextAnim");
				}
			}
		}
		
		
		// Moon light flash
		if (!(moonTrans.position.x <= 7.78f)) {
			// Fade out
			if (!(moonGlowSprite.color.a <= 0)) {
				float glowAlpha = moonGlowSprite.color.a - Time.deltaTime*2;
				Color glowColor = moonGlowSprite.color;
				glowColor.a = glowAlpha;
				moonGlowSprite.color = glowColor;
			}
		}
		else {
			// Fade in
			if (!(moonGlowSprite.color.a >= 0.525f)) {
				float glowAlpha1 = moonGlowSprite.color.a + Time.deltaTime*2;
				Color glowColor1 = moonGlowSprite.color;
				glowColor1.a = glowAlpha1;
				moonGlowSprite.color = glowColor1;
			}
		}
		
		
		// Reseter
		if (toDefault == true) {
			if (playerCtrl.movement.x != 0) {
				if (!(cameraCtrl.minPos.x <= defaultPosMinX)) {
					cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime*0.8f;
				}
				if (!(cameraCtrl.maxPos.x >= defaultPosMaxX)) {
					cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime*0.8f;
				}
				
				if (!(cameraCtrl.minPos.x > defaultPosMinX)) {
					cameraCtrl.minPos.x = defaultPosMinX;
				}
				if (!(cameraCtrl.maxPos.x < defaultPosMaxX)) {
					cameraCtrl.maxPos.x = defaultPosMaxX;
				}
			}
		}
		
		
		// Wave 0
		if (wave0 == false && wave01 == false && wave02 == false && wave03 == false) {
			if (wave0_start == true) {
				if (!(playerTrans.position.x < wave0_Trigger.position.x)) {
				 	wave0 = true;
				}
			}
		}
		// The arena spans the trigger's local x from -0.519717 to +1.044381, a width of 1.564098,
		// shrunk by 0.083 on each side for 3/2. The camera limits then read the boundaries' world
		// positions just written. For 19.5/9 the inset is 0.68 on the left and 0.655 on the right
		// instead of 0.5285.
		if (wave0 == true) {
			toDefault = false;
			
			// Changer boundry
			if (wave0_start == true) {
				if (screenRatio == "3/2") {
					float local_bdl_X0 = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 boundrYL0 = boundryLeft.localPosition;
					boundrYL0.x = local_bdl_X0;
					boundryLeft.localPosition = boundrYL0;
					
					float local_bdr_X0 = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 boundrYR0 = boundryRight.localPosition;
					boundrYR0.x = local_bdr_X0;
					boundryRight.localPosition = boundrYR0;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3") {
					float local_bdl_X1 = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL1 = boundryLeft.localPosition;
					boundrYL1.x = local_bdl_X1;
					boundryLeft.localPosition = boundrYL1;
					
					float local_bdr_X1 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR1 = boundryRight.localPosition;
					boundrYR1.x = local_bdr_X1;
					boundryRight.localPosition = boundrYR1;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9") {
					float local_bdl_X2 = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL2 = boundryLeft.localPosition;
					boundrYL2.x = local_bdl_X2;
					boundryLeft.localPosition = boundrYL2;
					
					float local_bdr_X2 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR2 = boundryRight.localPosition;
					boundrYR2.x = local_bdr_X2;
					boundryRight.localPosition = boundrYR2;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9") {
					float local_bdl_X3 = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL3 = boundryLeft.localPosition;
					boundrYL3.x = local_bdl_X3;
					boundryLeft.localPosition = boundrYL3;
					
					float local_bdr_X3 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR3 = boundryRight.localPosition;
					boundrYR3.x = local_bdr_X3;
					boundryRight.localPosition = boundrYR3;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
			
				// Midpoint of the arena; for example, boundaries at 2.0 and 3.564 give 2.782.
				float waveLocX0 = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 waveLoc0 = waveLocation.position;
				waveLoc0.x = waveLocX0;
				waveLocation.position = waveLoc0;
			
				wave0_start = false;
			}
			
			// Every 0.5 s a ghost spawns while fewer than 12 have been counted in total and fewer
			// than 5 are counted alive. These waves read the "Add" counters, which are separate
			// from the counters that waves 01 and 03 read.
			time = time + Time.deltaTime;
			if (!(time < 0.5f)) {
				if (!(gl.totleCountAdd >= 12) && !(gl.enemyCountAdd >= 5)) {
					SpawnGhost();
				}
				time = 0;
			}
			
			// Ends only when both the total and the kill counts reach 12; Default02 then zeroes
			// every counter, so the next wave starts from 0.
			if (!(gl.totleCountAdd < 12) && !(gl.killCountAdd < 12)) {
				wave0 = false;
				Default02();
			}
		}
		
		
		// Wave 01
		if (wave0 == false && wave01 == false && wave02 == false && wave03 == false) {
			if (wave01_start == true) {
				if (!(playerTrans.position.x < wave01_Trigger.position.x)) {
				 	wave01 = true;
				}
			}
		}
		if (wave01 == true) {
			toDefault = false;
			
			// Changer boundry
			if (wave01_start == true) {
				if (screenRatio == "3/2") {
					float local_bdl_X = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 boundrYL = boundryLeft.localPosition;
					boundrYL.x = local_bdl_X;
					boundryLeft.localPosition = boundrYL;
					
					float local_bdr_X = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 boundrYR = boundryRight.localPosition;
					boundrYR.x = local_bdr_X;
					boundryRight.localPosition = boundrYR;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3") {
					float local_bdl_X1 = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL1 = boundryLeft.localPosition;
					boundrYL1.x = local_bdl_X1;
					boundryLeft.localPosition = boundrYL1;
					
					float local_bdr_X1 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR1 = boundryRight.localPosition;
					boundrYR1.x = local_bdr_X1;
					boundryRight.localPosition = boundrYR1;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9") {
					float local_bdl_X2 = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL2 = boundryLeft.localPosition;
					boundrYL2.x = local_bdl_X2;
					boundryLeft.localPosition = boundrYL2;
					
					float local_bdr_X2 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR2 = boundryRight.localPosition;
					boundrYR2.x = local_bdr_X2;
					boundryRight.localPosition = boundrYR2;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9") {
					float local_bdl_X3 = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL3 = boundryLeft.localPosition;
					boundrYL3.x = local_bdl_X3;
					boundryLeft.localPosition = boundrYL3;
					
					float local_bdr_X3 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR3 = boundryRight.localPosition;
					boundrYR3.x = local_bdr_X3;
					boundryRight.localPosition = boundrYR3;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				float waveLocX = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 waveLoc = waveLocation.position;
				waveLoc.x = waveLocX;
				waveLocation.position = waveLoc;
				
				wave01_start = false;
			}
			
			// Every 0.3 s a witch spawns while the total is below 10 and fewer than 3 are alive.
			time = time + Time.deltaTime;
			if (!(time < 0.3f)) {
				if (!(gl.totleCount >= 10) && !(gl.enemyCount >= 3)) {
					SpawnWitch();
				}
				
				time = 0;
			}
			
			// Default resets the same four counters as Default02.
			if (!(gl.totleCount < 10) && !(gl.killCount < 10)) {
				wave01 = false;
				Default();
			}
		}
		
		
		// Wave 02
		if (wave01 == false && wave02 == false && wave03 == false) {
			if (wave02_start == true) {
				if (!(playerTrans.position.x < wave02_Trigger.position.x)) {
				 	wave02 = true;
				}
			}
		}
		// Wave02() can set this flag without the trigger check; the boundaries are still placed on
		// the first active frame, because wave02_start is still true.
		if (wave02 == true) {
			toDefault = false;
			
			// Changer boundry
			if (wave02_start == true) {
				if (screenRatio == "3/2") {
					float local_bdl_X = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 boundrYL = boundryLeft.localPosition;
					boundrYL.x = local_bdl_X;
					boundryLeft.localPosition = boundrYL;
					
					float local_bdr_X = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 boundrYR = boundryRight.localPosition;
					boundrYR.x = local_bdr_X;
					boundryRight.localPosition = boundrYR;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3") {
					float local_bdl_X1 = wave02_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL1 = boundryLeft.localPosition;
					boundrYL1.x = local_bdl_X1;
					boundryLeft.localPosition = boundrYL1;
					
					float local_bdr_X1 = wave02_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR1 = boundryRight.localPosition;
					boundrYR1.x = local_bdr_X1;
					boundryRight.localPosition = boundrYR1;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9") {
					float local_bdl_X2 = wave02_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL2 = boundryLeft.localPosition;
					boundrYL2.x = local_bdl_X2;
					boundryLeft.localPosition = boundrYL2;
					
					float local_bdr_X2 = wave02_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR2 = boundryRight.localPosition;
					boundrYR2.x = local_bdr_X2;
					boundryRight.localPosition = boundrYR2;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9") {
					float local_bdl_X3 = wave02_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL3 = boundryLeft.localPosition;
					boundrYL3.x = local_bdl_X3;
					boundryLeft.localPosition = boundrYL3;
					
					float local_bdr_X3 = wave02_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR3 = boundryRight.localPosition;
					boundrYR3.x = local_bdr_X3;
					boundryRight.localPosition = boundrYR3;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				float waveLocX = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 waveLoc = waveLocation.position;
				waveLoc.x = waveLocX;
				waveLocation.position = waveLoc;
				
				wave02_start = false;
			}
			
			time = time + Time.deltaTime;
			// Same ghost timing as wave0, but with a cap of 13.
			if (!(time < 0.5f)) {
				if (!(gl.totleCountAdd >= 13) && !(gl.enemyCountAdd >= 5)) {
					SpawnGhost();
				}
				time = 0;
			}
			
			if (!(gl.totleCountAdd < 13) && !(gl.killCountAdd < 13)) {
				wave02 = false;
				Default02();
			}
		}
		
		
		// Wave 03
		if (wave01 == false && wave02 == false && wave03 == false) {
			if (wave03_start == true) {
				if (!(playerTrans.position.x < wave03_Trigger.position.x)) {
				 	wave03 = true;
				}
			}
		}
		if (wave03 == true) {
			toDefault = false;
			
			// Changer boundry
			if (wave03_start == true) {
				if (screenRatio == "3/2") {
					float local_bdl_X = wave03_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 boundrYL = boundryLeft.localPosition;
					boundrYL.x = local_bdl_X;
					boundryLeft.localPosition = boundrYL;
					
					float local_bdr_X = wave03_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 boundrYR = boundryRight.localPosition;
					boundrYR.x = local_bdr_X;
					boundryRight.localPosition = boundrYR;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3") {
					float local_bdl_X1 = wave03_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL1 = boundryLeft.localPosition;
					boundrYL1.x = local_bdl_X1;
					boundryLeft.localPosition = boundrYL1;
					
					float local_bdr_X1 = wave03_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR1 = boundryRight.localPosition;
					boundrYR1.x = local_bdr_X1;
					boundryRight.localPosition = boundrYR1;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9") {
					float local_bdl_X2 = wave03_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL2 = boundryLeft.localPosition;
					boundrYL2.x = local_bdl_X2;
					boundryLeft.localPosition = boundrYL2;
					
					float local_bdr_X2 = wave03_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR2 = boundryRight.localPosition;
					boundrYR2.x = local_bdr_X2;
					boundryRight.localPosition = boundrYR2;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9") {
					float local_bdl_X3 = wave03_Trigger.localPosition.x - 0.519717f;
					Vector3 boundrYL3 = boundryLeft.localPosition;
					boundrYL3.x = local_bdl_X3;
					boundryLeft.localPosition = boundrYL3;
					
					float local_bdr_X3 = wave03_Trigger.localPosition.x + 1.044381f;
					Vector3 boundrYR3 = boundryRight.localPosition;
					boundrYR3.x = local_bdr_X3;
					boundryRight.localPosition = boundrYR3;
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				float waveLocX = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 waveLoc = waveLocation.position;
				waveLoc.x = waveLocX;
				waveLocation.position = waveLoc;
				
				wave03_start = false;
			}
			
			time = time + Time.deltaTime;
			// Uses the left-or-right spawn method with the same 10 total and 3 alive caps as
			// wave01.
			if (!(time < 0.3f)) {
				if (!(gl.totleCount >= 10) && !(gl.enemyCount >= 3)) {
					SpawnEnemy_W03();
				}
				time = 0;
			}
			
			// Completing this wave is the only place that sets nextStage.
			if (!(gl.totleCount < 10) && !(gl.killCount < 10)) {
				wave03 = false;
				Default();
				nextStage = true;
			}
		}
		
		
		// Go back map
		if (goBack == true) {
			// Only while goBack is armed does walking to x -0.2 or less start the return to the
			// map.
			if (!(playerTrans.position.x > -0.2f)) {
				StartCoroutine(GoBack());
				goBack = false;
			}
		}
		
		// Go to next stage
		if (nextStage == true) {
			// The exit x is 8.6, or 8.517 for 3/2, matching that ratio's 0.083 boundary shift.
			if (!(playerTrans.position.x < (screenRatio == "3/2" ? 8.6f - 0.083f : 8.6f))) {
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
	}
	
	// Loop scenery
	public void LateUpdate () {
		// Runs after Update's movement. Past x 2.295785, if the player is beyond bg02, bg01 jumps
		// to bg02's x and bg02 moves 2.985485 further on. For example, bg01 at 3.0, bg02 at
		// 5.985485 and the player at 6.0 give 5.985485 and 8.97097. The second check mirrors this
		// going left.
		if (!(playerTrans.position.x <= 2.295785f)) {
			if (!(playerTrans.position.x <= bg02Trans.position.x)) {
				float bgPosX01 = bg02Trans.position.x;
				Vector3 bgPos01 = bg01Trans.position;
				bgPos01.x = bgPosX01;
				bg01Trans.position = bgPos01;
				
				float bgPosX02 = bg02Trans.position.x + 2.985485f;
				Vector3 bgPos02 = bg02Trans.position;
				bgPos02.x = bgPosX02;
				bg02Trans.position = bgPos02;
			}
			if (!(playerTrans.position.x >= bg01Trans.position.x)) {
				float bgPosX03 = bg01Trans.position.x;
				Vector3 bgPos03 = bg02Trans.position;
				bgPos03.x = bgPosX03;
				bg02Trans.position = bgPos03;
				
				float bgPosX04 = bg01Trans.position.x - 2.985485f;
				Vector3 bgPos04 = bg01Trans.position;
				bgPos04.x = bgPosX04;
				bg01Trans.position = bgPos04;
			}
		}
	}
	
	
	/// <summary>
	/// x is within ±0.5 of the player, y is fixed, and z is random between the up and down
	/// boundaries; Euler(0, 0, 0) is the identity rotation.
	/// </summary>
	public void SpawnGhost () {
		float pX = playerTrans.position.x + Random.Range(-0.5f, 0.5f);
		float pY = 0.1981766f;
		float pZ = boundryUp.position.z;
		ghostInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(ghostPrefab, new Vector3(pX, pY, Random.Range(pZ, boundryDown.position.z)), Quaternion.Euler(0, 0, 0));
	}
	
	
	/// <summary>
	/// Same placement rule as SpawnGhost but with a ±0.45 x spread.
	/// </summary>
	public void SpawnWitch () {
		witchInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(witchPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.45f, 0.45f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
	}
	
	/// <summary>
	/// A player at or left of the arena midpoint gets an enemy at the right boundary, and one at or
	/// right of it gets an enemy at the left. At exactly the midpoint both blocks run, giving two
	/// spawns that share one random roll. Each prefab has a 50% chance.
	/// </summary>
	public void SpawnEnemy_W01 () {
		float enemySpawn = Random.value;
		
		if (!(playerTrans.position.x > waveLocation.position.x)) {
			if (!(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		
		if (!(playerTrans.position.x < waveLocation.position.x)) {
			if (!(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}
	
	
	/// <summary>
	/// Four 0.25 bands, two for each prefab, so the split stays 50/50; Random.value can return 1.0,
	/// which falls in the last band.
	/// </summary>
	public void SpawnEnemy_W02 () {
		float enemySpawn = Random.value;
		
		if (!(playerTrans.position.x > waveLocation.position.x)) {
			if (!(enemySpawn >= 0.25f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.25f) && !(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.5f) && !(enemySpawn >= 0.75f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		
		if (!(playerTrans.position.x < waveLocation.position.x)) {
			if (!(enemySpawn >= 0.25f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.25f) && !(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.5f) && !(enemySpawn >= 0.75f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Same side rule and bands as SpawnEnemy_W02; wave03 calls it.
	/// </summary>
	public void SpawnEnemy_W03 () {
		float enemySpawn = Random.value;
		if (!(playerTrans.position.x > waveLocation.position.x)) {
			if (!(enemySpawn >= 0.25f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.25f) && !(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.5f) && !(enemySpawn >= 0.75f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		
		if (!(playerTrans.position.x < waveLocation.position.x)) {
			if (!(enemySpawn >= 0.25f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.25f) && !(enemySpawn >= 0.5f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(enemySpawn < 0.5f) && !(enemySpawn >= 0.75f)) {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else {
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}
	
	
	/// <summary>
	/// Fades, raises the saved stage to 30 only if it is lower, so progress never drops, and stores
	/// the target scene name under "LoadLevel". It then waits 0.3 s, clears PublicPool, waits 0.1 s
	/// and opens the "Loading" scene.
	/// </summary>
	public IEnumerator LoadLevel () {
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		if (stageProgress < 30) {
			ES2.Save(30, "Stage");
		}
		ES2.Save(nextLevelName, "LoadLevel");
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Same steps as LoadLevel, but it stores "Map" and leaves the saved stage as it is.
	/// </summary>
	public IEnumerator LoadMap () {
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		ES2.Save("Map", "LoadLevel");
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Reloads scene "29" directly, without writing anything with ES2 and without passing through
	/// "Loading".
	/// </summary>
	public IEnumerator RestartLevel () {
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel ("29");
	}
	
	public void Wave02 () {
		wave02 = true;
	}
	
	
	/// <summary>
	/// Shows the arrow and finger, sets toDefault, and moves the boundaries out at once, while
	/// Update eases the camera limits. 4/3, 16/9 and 19.5/9 all end at -0.2385 and 8.6685; 3/2 ends
	/// at -0.1555 and 8.5855. Zeroing all four counters is required, because the next wave's
	/// thresholds read them.
	/// </summary>
	public void Default () {
		spEnemy = false;
		
		Renderer arrowRenderer = (Renderer) arrowObj.GetComponent(typeof(Renderer));
		arrowRenderer.enabled = true;
		Renderer fingerRenderer = (Renderer) fingerObj.GetComponent(typeof(Renderer));
		fingerRenderer.enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if (screenRatio == "3/2") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX = defaultPosMinX - 0.5285f + 0.083f;
			Vector3 boundryPos = boundryLeft.position;
			boundryPos.x = boundryPosX;
			boundryLeft.position = boundryPos;
			
			float boundryPosX1 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 boundryPos1 = boundryRight.position;
			boundryPos1.x = boundryPosX1;
			boundryRight.position = boundryPos1;
		}
		else if (screenRatio == "4/3") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX2 = defaultPosMinX - 0.5285f;
			Vector3 boundryPos2 = boundryLeft.position;
			boundryPos2.x = boundryPosX2;
			boundryLeft.position = boundryPos2;
			
			float boundryPosX3 = defaultPosMaxX + 0.5285f;
			Vector3 boundryPos3 = boundryRight.position;
			boundryPos3.x = boundryPosX3;
			boundryRight.position = boundryPos3;
		}
		else if (screenRatio == "16/9") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX4 = defaultPosMinX - 0.5285f;
			Vector3 boundryPos4 = boundryLeft.position;
			boundryPos4.x = boundryPosX4;
			boundryLeft.position = boundryPos4;
			
			float boundryPosX5 = defaultPosMaxX + 0.5285f;
			Vector3 boundryPos5 = boundryRight.position;
			boundryPos5.x = boundryPosX5;
			boundryRight.position = boundryPos5;
		}
		else if (screenRatio == "19.5/9") {
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 7.983f;
		
			float boundryPosX6 = defaultPosMinX - 0.157f - 0.5285f;
			Vector3 boundryPos6 = boundryLeft.position;
			boundryPos6.x = boundryPosX6;
			boundryLeft.position = boundryPos6;
			
			float boundryPosX7 = defaultPosMaxX + 0.157f + 0.5285f;
			Vector3 boundryPos7 = boundryRight.position;
			boundryPos7.x = boundryPosX7;
			boundryRight.position = boundryPos7;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	
	/// <summary>
	/// Its body is identical to Default; waves 0 and 02 call it.
	/// </summary>
	public void Default02 () {
		spEnemy = false;
		
		Renderer arrowRenderer = (Renderer) arrowObj.GetComponent(typeof(Renderer));
		arrowRenderer.enabled = true;
		Renderer fingerRenderer = (Renderer) fingerObj.GetComponent(typeof(Renderer));
		fingerRenderer.enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if (screenRatio == "3/2") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX = defaultPosMinX - 0.5285f + 0.083f;
			Vector3 boundryPos = boundryLeft.position;
			boundryPos.x = boundryPosX;
			boundryLeft.position = boundryPos;
			
			float boundryPosX1 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 boundryPos1 = boundryRight.position;
			boundryPos1.x = boundryPosX1;
			boundryRight.position = boundryPos1;
		}
		else if (screenRatio == "4/3") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX2 = defaultPosMinX - 0.5285f;
			Vector3 boundryPos2 = boundryLeft.position;
			boundryPos2.x = boundryPosX2;
			boundryLeft.position = boundryPos2;
			
			float boundryPosX3 = defaultPosMaxX + 0.5285f;
			Vector3 boundryPos3 = boundryRight.position;
			boundryPos3.x = boundryPosX3;
			boundryRight.position = boundryPos3;
		}
		else if (screenRatio == "16/9") {
			defaultPosMinX = 0.29f;
			defaultPosMaxX = 8.14f;
		
			float boundryPosX4 = defaultPosMinX - 0.5285f;
			Vector3 boundryPos4 = boundryLeft.position;
			boundryPos4.x = boundryPosX4;
			boundryLeft.position = boundryPos4;
			
			float boundryPosX5 = defaultPosMaxX + 0.5285f;
			Vector3 boundryPos5 = boundryRight.position;
			boundryPos5.x = boundryPosX5;
			boundryRight.position = boundryPos5;
		}
		else if (screenRatio == "19.5/9") {
			defaultPosMinX = 0.447f;
			defaultPosMaxX = 7.983f;
		
			float boundryPosX6 = defaultPosMinX - 0.157f - 0.5285f;
			Vector3 boundryPos6 = boundryLeft.position;
			boundryPos6.x = boundryPosX6;
			boundryLeft.position = boundryPos6;
			
			float boundryPosX7 = defaultPosMaxX + 0.157f + 0.5285f;
			Vector3 boundryPos7 = boundryRight.position;
			boundryPos7.x = boundryPosX7;
			boundryRight.position = boundryPos7;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	
	
	/// <summary>
	/// Sends the player toward x 0.0737 at the spawn depth; the second message passes false for the
	/// facing direction.
	/// </summary>
	public void PlayerAutoMove01 () {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Takes control away, sends the player toward x 99 so it walks off the right side, asks the
	/// player to save HP, and after 1 s starts LoadLevel.
	/// </summary>
	public IEnumerator NextStage () {
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
	}
	
	
	/// <summary>
	/// The mirror of NextStage: hides the UI, walks the player toward x -99 and after 1 s starts
	/// LoadMap.
	/// </summary>
	public IEnumerator GoBack () {
		UIAnim.Play ("UIOut");
		
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(-99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadMap());
	}
	
	
	/// <summary>
	/// The three ChangeCameraTarget methods differ only in the target; each turns off clamping and
	/// the offset so the camera can leave the player, at smooth 4.
	/// </summary>
	public void ChangeCameraTarget01 () {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	public void ChangeCameraTarget02 () {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	
	public void ChangeCameraTarget03 () {
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint03;
	}
	
	/// <summary>
	/// Returns the camera to the player with clamping and the offset on; smooth stays at its
	/// previous value, 4 after the intro targets, for 1 s and is then set to 5.
	/// </summary>
	public IEnumerator RecoverCameraTarget () {
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		
		yield return new WaitForSeconds(1);
		
		cameraCtrl.smooth = 5;
	}
	
	
	/// <summary>
	/// These four methods are thin public wrappers around the UI animation and the move pad's
	/// control messages.
	/// </summary>
	public void UIIn () {
		UIAnim.Play ("UIIn");
	}
	
	public void UIOut () {
		UIAnim.Play ("UIOut");
	}
	
	public void CtrlTrue () {
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse () {
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Sets passiveEnemy; nothing in this class clears it.
	/// </summary>
	public void PassiveEnemy () {
		passiveEnemy = true;
	}
}
