/*
 * Runs one side-scrolling level from spawn to exit. Awake loads and places the player. Start reads
 * saved progress, sets the level-wide camera limits and invisible boundaries for the current
 * screen ratio, and plays the intro. Update turns the player's x position into events: two enemy
 * waves that each close the arena, a dark-stage sequence that leads to the trap box and boss, and
 * the exit once scoring is done. The other public methods are steps in these sequences, called
 * from coroutines here or by message. The boundary transforms, cameraCtrl.minPos/maxPos and
 * GameLogic's wave counters are state shared by all of them.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class Stage35Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start and compared as an exact string. Only "3/2", "4/3", "16/9"
	/// and "19.5/9" have branches, so any other value leaves boundaries and camera limits as the
	/// scene set them.
	/// </summary>
	private string screenRatio;
	public string nextLevelName;
	
	/// <summary>
	/// Set by ScoreFinish. Update then waits for the player to come within 0.15 of the right
	/// boundary before starting NextStage, and clears it so the exit runs once.
	/// </summary>
	private bool nextStage;
	
	//trigger judgement
	public bool wave0;
	/// <summary>
	/// One-shot guard for the first wave. Cleared after the arena is set up, so neither the setup
	/// nor the trigger can run a second time.
	/// </summary>
	private bool wave0_start = true;
	public bool wave01;
	private bool wave01_start = true;
	
	private Animation UIAnim;
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	//Player
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	//Camera
	private CameraCtrl cameraCtrl;
	
	//GameController
	private GameLogic gl;
	private MovePad movePad;
	
	//Boundries
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	
	//Trigger
	private Transform wave0_Trigger;
	private Transform wave01_Trigger;
	private Transform darkStage_Triger;
	
	//Time judgement
	private float time = 0;
	/// <summary>
	/// Shared by both waves together with `time`. After each spawn tick it is re-rolled between 0.5
	/// and 1.5 seconds, so spawns are irregular.
	/// </summary>
	private float timeInterval = 1;
	
	//WaveLocation
	public Transform waveLocation;
	
	//Camera target
	public Transform cameraPoint01;
	
	//Scene background
	public Transform bg01Trans;
	public Transform bg02Trans;
	
	//To Default camera
	private bool toDefault;
	/// <summary>
	/// Targets that Update eases the camera limits toward while toDefault is true. They are set by
	/// Default, Default02 and ScoreFinish.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	//DarkStage
	private bool darkStage = true;
	/// <summary>
	/// While true, LateUpdate copies the animated x scale of darkStageCtrlTrans into the dark
	/// sprite's alpha and fades the foreground.
	/// </summary>
	private bool canDarkStageCtrl = false;
	private bool darkStageFade = false;
	public tk2dSprite darkStageSprite;
	public Transform darkStageCtrlTrans;
	public Animation darkStageCtrlAnim;
	public Transform darkBgTrans;
	public Renderer fg01Render;
	public Renderer fg02Render;
	public Renderer fg01C01Render;
	public Renderer fg01C02Render;
	public Renderer fg01C03Render;
	public Renderer fg02C01Render;
	public Renderer fg02C02Render;
	public Renderer fg02C03Render;
	public float fgAlphaSpeed;
	public float darkStagefadeSpeed;
	/// <summary>
	/// One tint shared by all eight foreground renderers. Nothing clamps its alpha at zero: it
	/// falls by fgAlphaSpeed per second for as long as canDarkStageCtrl stays true, about 3.6 s of
	/// DarkStage. DarkStageRecover puts it back to 1.
	/// </summary>
	private Color fgColor = new Color(1,1,1,1);
	
	//Boss Intro
	public Transform skullBossTrans;
	public Transform darkSoulsTrans;
	public Transform trapBoxTrans;
	public tk2dSprite trapBoxSprite;
	private bool showTrapBox;
	public Transform bossBarTrans;
	
	//Loop BG
	private AudioController thisAudio;
	/// <summary>
	/// Enables the background leapfrog in LateUpdate. NextStage turns it off, so the tiles stay put
	/// during the exit walk.
	/// </summary>
	private bool loop = true;
	
	//Prefab placeholder
	private Transform crackPrefab;
	private Transform crackInstance;
	private Transform crackPiecePrefab;
	private Transform crackPieceInstance;
	private Transform enemyPrefab;
	private Transform enemyInstance;
	private Transform maggotPrefab;
	private Transform maggotInstance;

	/// <summary>
	/// Counts KillMaggot calls. The 30th call unlocks the trophy.
	/// </summary>
	public int killMaggotNum = 0;
	/// <summary>
	/// Cached copy of the saved trophy flag, so the save and the hint happen only the first time
	/// the threshold is crossed.
	/// </summary>
	private int maggotTrophy;

	public ScorePanel scorePanel;
	public BossBoxRoot bossBoxRoot;
	
	private bool loadLevel = false;
	/// <summary>
	/// Saved stage index read in Start. LoadLevel and SaveStageProgress only ever raise it to 36.
	/// </summary>
	private int stageProgress;
	
	//Soul
	private Transform soulPrefab;
	private Transform soulInstance;
	
	//KOBG
	public GameObject KOObj;
	public Animation KOAnim;
	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;
	public Renderer flashRender;
	public tk2dSprite flashSprite;
	public Transform KOBGTrans;
	
	/// <summary>
	/// Instantiation happens here, before any Start runs, so the player exists by the time Start
	/// searches for the Player tag.
	/// </summary>
	void Awake()
	{
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		// Outfit 0 uses the base prefab. Any other number builds the path, e.g. outfit 2 gives
		// "Players/Outfit/Player_O2"; a path with no prefab makes the cast give null and the next
		// line throw.
		if(gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
	
		
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		// Scene objects are found by exact name. If a name is absent, GameObject.Find returns null
		// and the GetComponent call throws a NullReferenceException.
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		darkStage_Triger = (Transform)GameObject.Find("DarkStage_Trigger").GetComponent(typeof(Transform));
		
		// Same y as every enemy spawn and auto-move target in this class.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}
	
	public IEnumerator Start()
	{
		// A missing MaggotTrophy key just below means the trophy has not been earned yet, so it
		// defaults to 0.
		stageProgress = ES2.Load<int>("Stage");
		
		if(ES2.Exists("MaggotTrophy"))
			maggotTrophy = ES2.Load<int>("MaggotTrophy");
		else
			maggotTrophy = 0;
		
		screenRatio = gl.screenRatio;
		
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		// The pools "Enemy" and "GamePool" and these prefab names must already be registered in
		// PoolManager when Start runs.
		maggotPrefab = PoolManager.Pools["Enemy"].prefabs["MaggotEnemy"];
		crackPrefab = PoolManager.Pools["GamePool"].prefabs["DeathCrack"];
		crackPiecePrefab = PoolManager.Pools["GamePool"].prefabs["DeathCrackPiece"];
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["DeathEnemy"];
		
		soulPrefab = PoolManager.Pools["GamePool"].prefabs["Soul"];
		
		// Level-wide limits: camera min is fixed and camera max is 2.31 past the dark-stage
		// trigger, with each boundary 0.5285 outside its limit. With the trigger at x 10 on 4/3,
		// maxPos is 12.31 and the right boundary 12.8385. On 3/2 both boundaries are pulled in by
		// 0.083, giving 12.7555.
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "4/3"){
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "19.5/9"){
			// On 19.5/9 the camera limits move inward by 0.157 and the boundaries outward by the
			// same 0.157. The boundaries therefore match 4/3: left is 0.347 - 0.157 - 0.5285 =
			// -0.3385, the same as 0.19 - 0.5285.
			cameraCtrl.minPos.x = 0.347f;
			cameraCtrl.maxPos.x = darkStage_Triger.position.x + 2.31f - 0.157f;
		
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
			
			// The camera root is shifted by the same 0.157 so it starts inside the narrowed
			// limits.
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f,0,0);
		}
		
		// The IsPlaying checks leave an already playing track running instead of restarting it.
		if(gl.musicTrigger == 1)
			if(!AudioController.IsPlaying("Horror2"))
				AudioController.PlayMusic("Horror2", 1.0f,0.0f,0.0f);
		
		if(gl.sfxTrigger == 1)
			if(!AudioController.IsPlaying("Amb"))
				AudioController.PlayAmbienceSound("Amb", 1.0f,0.0f,0.0f);
		
		//Intro
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Each PlayMusic call checks musicTrigger again at the moment it runs. After 31 s the track
	/// returns to Horror2 if music is on at that point.
	/// </summary>
	public IEnumerator VictoryMusic()
	{
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Victory", 1.0f,0.0f,0.0f);
		yield return new WaitForSeconds(31);
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Horror2", 1.0f,0.0f,0.0f);
	}
	
	/// <summary>
	/// Order matters within a frame: camera easing, first wave, second wave, dark-stage trigger,
	/// exit check. A block can react in the same frame to a flag cleared by an earlier block.
	/// </summary>
	public void Update()
	{
		// Widens the limits at 0.8 units per second, only while the player moves horizontally,
		// then clamps to the targets. From minPos 2.0 toward 0.19 at 60 fps, each frame subtracts
		// about 0.0133, which takes about 2.26 s of walking.
		if(toDefault == true){
			
			if(playerCtrl.movement.x != 0){//Player is moving
			
				if(cameraCtrl.minPos.x > defaultPosMinX)
					cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
				
				if(cameraCtrl.maxPos.x < defaultPosMaxX)
					cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
				
				if(cameraCtrl.minPos.x < defaultPosMinX)
					cameraCtrl.minPos.x = defaultPosMinX;
				if(cameraCtrl.maxPos.x > defaultPosMaxX)
					cameraCtrl.maxPos.x = defaultPosMaxX;			

			}
		}
		
		// A wave can only trigger while neither wave is running and its start flag is still set.
		if(wave0 == false && wave01 == false){
			if(wave0_start == true){
				if(playerTrans.position.x >= wave0_Trigger.position.x)
					wave0 = true;
			}
		}
		
		if(wave0 == true){
			toDefault = false;
			// Arena setup: the boundaries are set in local space from the trigger's local x, at
			// -0.519717 and +1.044381. The camera limits are then read back from the boundaries'
			// world positions, 0.5285 inside them, or 0.68 and 0.655 on 19.5/9.
			if(wave0_start == true){
				
				if(screenRatio == "3/2"){
					boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f ;
				}else if(screenRatio == "4/3"){
					boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}else if(screenRatio == "16/9"){
					boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}else if(screenRatio == "19.5/9"){
					boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x =boundryRight.position.x - 0.655f;
				}
				
				// waveLocation is centred between the boundaries, e.g. left 4.48 and right 6.04
				// give 5.26. The trap box and the boss use it later.
				waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave0_start = false;
			}
			
			// Every tick resets the timer, but an enemy spawns only while gl.totleCountAdd is
			// below 10 and gl.enemyCountAdd below 4. Skipped ticks still re-roll the interval.
			time += Time.deltaTime;
			if(time >= timeInterval){
				if(gl.totleCountAdd < 10 && gl.enemyCountAdd < 4)
					StartCoroutine(SpawnEnemy());
				time = 0;
				timeInterval = Random.Range(0.5f,1.5f);
			}
			
			// The wave ends when both counters reach 10. Default02 zeroes them, so the next wave
			// starts counting from nothing.
			if(gl.totleCountAdd >= 10 && gl.killCountAdd >= 10){
				wave0 = false;
				Default02();
			}
		}
		
		// Checked after the first wave's block, so the second wave can start in the same frame the
		// first ends if the player is already past its trigger.
		if(wave01 == false && wave0 == false){
			if(wave01_start == true){
				if(playerTrans.position.x >= wave01_Trigger.position.x)
					wave01 = true;
			}
		}
		
		// Same arena setup and spawning as the first wave, centred on the second trigger.
		if(wave01 == true){
			toDefault = false;
			if(wave01_start == true){
				if(screenRatio == "3/2"){
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f ;
				}else if(screenRatio == "4/3"){
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}else if(screenRatio == "16/9"){
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}else if(screenRatio == "19.5/9"){
					boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x =boundryRight.position.x - 0.655f;
				}
				
				waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
				wave01_start = false;
			}
			
			time += Time.deltaTime;
			if(time >= timeInterval){
				if(gl.totleCountAdd < 10 && gl.enemyCountAdd < 4)
					StartCoroutine(SpawnEnemy());
				time = 0;
				timeInterval = Random.Range(0.5f,1.5f);
			}
			
			if(gl.totleCountAdd >= 10 && gl.killCountAdd >= 10){
				wave01 = false;
				Default02();
			}
		}
		
		// Runs once. It is started by name so that DarkStageRecover can stop it with
		// StopCoroutine("DarkStage").
		if(darkStage == true){
			if(playerTrans.position.x >= darkStage_Triger.position.x){
				darkStage = false;
				StartCoroutine("DarkStage");
			}
		}
		
		// Turning loop off freezes the background tiles where they are for the walk out.
		if(nextStage == true){
			if(playerTrans.position.x >= boundryRight.position.x - 0.15f){
				StartCoroutine(NextStage());
				loop = false;
				
				nextStage = false;
			}
		}
	}
	
	/// <summary>
	/// Runs after Update has moved the player, so the background and fades use this frame's
	/// positions.
	/// </summary>
	public void LateUpdate()
	{
		// Two tiles 2.881606 apart leapfrog each other. With bg01 at 0 and bg02 at 2.88, a player
		// at 2.9 moves bg01 to 2.88 and bg02 to about 5.76. Walking left does the mirror step.
		if(loop == true){
			if(playerTrans.position.x > bg02Trans.position.x){
				bg01Trans.position = new Vector3(bg02Trans.position.x, bg01Trans.position.y, bg01Trans.position.z);
				bg02Trans.position = new Vector3(bg02Trans.position.x + 2.881606f, bg02Trans.position.y, bg02Trans.position.z);
			}
		
			if(playerTrans.position.x < bg01Trans.position.x){
				bg02Trans.position = new Vector3(bg01Trans.position.x, bg02Trans.position.y, bg02Trans.position.z);
				bg01Trans.position = new Vector3(bg01Trans.position.x - 2.881606f, bg01Trans.position.y, bg01Trans.position.z);
			}
		}
		
		if(canDarkStageCtrl == true){
			// The FadeIn animation drives localScale.x, which is used here as the alpha value.
			if(darkStageSprite.color.a != darkStageCtrlTrans.localScale.x){
				Color darkColor = darkStageSprite.color;
				darkColor.a = darkStageCtrlTrans.localScale.x;
				darkStageSprite.color = darkColor;
			}
			
			// Reading Renderer.material gives each renderer its own material instance, so every
			// renderer has to be tinted separately.
			fgColor.a -= Time.deltaTime * fgAlphaSpeed;
			fg01Render.material.SetColor("_Tint",fgColor);
			fg02Render.material.SetColor("_Tint",fgColor);
			fg01C01Render.material.SetColor("_Tint",fgColor);
			fg01C02Render.material.SetColor("_Tint",fgColor);
			fg01C03Render.material.SetColor("_Tint",fgColor);
			fg02C01Render.material.SetColor("_Tint",fgColor);
			fg02C02Render.material.SetColor("_Tint",fgColor);
			fg02C03Render.material.SetColor("_Tint",fgColor);
		}
		// Started by ShowBoss. It fades at darkStagefadeSpeed until alpha reaches 0 or less, and
		// ShowBoss forces alpha to 0 after 2 s whatever the fade has reached.
		if(darkStageFade == true){
			if(darkStageSprite.color.a > 0){
				Color fadeColor = darkStageSprite.color;
				fadeColor.a -= Time.deltaTime * darkStagefadeSpeed;
				darkStageSprite.color = fadeColor;
			}else{
				darkStageFade = false;
			}
			
		}
		
		// The trap box fades in at 1 alpha per second and only moves to layer 15 once it is fully
		// opaque.
		if(showTrapBox == true){
			if(trapBoxSprite.color.a < 1){
				Color trapBoxColor = trapBoxSprite.color;
				trapBoxColor.a += Time.deltaTime;
				trapBoxSprite.color = trapBoxColor;
			}else{
				trapBoxTrans.gameObject.layer = 15;
				showTrapBox = false;
			}
		}
	}
	
	/// <summary>
	/// Picks a spawn point, shows a crack with four pieces there, and spawns the enemy 0.15 s
	/// later.
	/// </summary>
	public IEnumerator SpawnEnemy()
	{
		Vector3 zombiePos;
		// x follows the player but stays at least 0.5 inside each boundary. With the left boundary
		// at 4.48 and the player at 4.7 (below 4.98), x is drawn from 4.48 to 5.48. z is random
		// between the up and down boundaries.
		if(playerTrans.position.x < boundryLeft.position.x + 0.5f){
			zombiePos = new Vector3(boundryLeft.position.x + 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z));
		}else if(playerTrans.position.x > boundryRight.position.x - 0.5f){
			zombiePos = new Vector3(boundryRight.position.x - 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z));
		}else{
			zombiePos = new Vector3(playerTrans.position.x + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z));
		}
		
		// The int overload of Random.Range excludes its maximum, so this is 1 or 2 with equal
		// odds. Case 2 mirrors the crack with a negative x scale and shifts it by -0.0225157.
		int CrackGenerateSwitch = Random.Range(1,3);
		
		if(CrackGenerateSwitch == 1){
			crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab,new Vector3(zombiePos.x,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(35,0,0));
			crackInstance.localScale = new Vector3(0.0009809104f, crackInstance.localScale.y, crackInstance.localScale.z);
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			// SendMessage without DontRequireReceiver makes Unity log an error if the piece has no
			// matching method.
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");
		}else{
			crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab,new Vector3(zombiePos.x - 0.0225157f,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(35,0,0));

			crackInstance.localScale = new Vector3(-0.0009809104f, crackInstance.localScale.y, crackInstance.localScale.z);
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x - 0.0225157f,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x - 0.0225157f,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x - 0.0225157f,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab,new Vector3(zombiePos.x - 0.0225157f,0.1849f,zombiePos.z - 0.0151912f),
															Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");
		}

		// Overwritten on every call, so only the latest spawn is held.
		yield return new WaitForSeconds(0.15f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab,zombiePos,
															Quaternion.Euler(0,0,0));
	}
	
	/// <summary>
	/// Uses the same position rule as SpawnEnemy, without the crack and without the delay.
	/// </summary>
	public void SpawnMaggot()
	{
		if(playerTrans.position.x < boundryLeft.position.x + 0.5f){
			maggotInstance = PoolManager.Pools["Enemy"].Spawn(maggotPrefab,new Vector3(boundryLeft.position.x + 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),
															Quaternion.identity);
		}else if(playerTrans.position.x > boundryRight.position.x - 0.5f){
			maggotInstance = PoolManager.Pools["Enemy"].Spawn(maggotPrefab,new Vector3(boundryRight.position.x - 0.5f + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),
															Quaternion.identity);
		}else{
			maggotInstance = PoolManager.Pools["Enemy"].Spawn(maggotPrefab,new Vector3(playerTrans.position.x + Random.Range(-0.5f,0.5f),0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),
															Quaternion.identity);
		}
	}
	
	/// <summary>
	/// The count keeps rising past 30. Later calls skip the save because maggotTrophy is already 1.
	/// </summary>
	public void KillMaggot()
	{
		killMaggotNum += 1;
		if(killMaggotNum >= 30){
			if(maggotTrophy != 1){
				maggotTrophy = 1;	
				ES2.Save(1, "MaggotTrophy");
				gl.ShowTrophyHint(11);
			}
		}
	}
	
	/// <summary>
	/// Fades in the darkness, then 3.6 s later lifts both background tiles to y 10. After two more
	/// frames it closes an arena around the player and shows the trap box 2 s later.
	/// </summary>
	public IEnumerator DarkStage()
	{
		darkStageSprite.GetComponent<Renderer>().enabled = true;
		
		darkStageCtrlAnim.Play("FadeIn");
		canDarkStageCtrl = true;
		
		// Raised to y 5. DarkStageRecover puts it back at 0.126.
		darkSoulsTrans.localPosition = new Vector3(darkSoulsTrans.localPosition.x, 5, darkSoulsTrans.localPosition.z);
		
		yield return new WaitForSeconds(3.6f);
		
		bg01Trans.position = new Vector3(bg01Trans.position.x, 10, bg01Trans.position.z);
		bg02Trans.position = new Vector3(bg02Trans.position.x, 10, bg02Trans.position.z);
		
		// The frame yields give LateUpdate one more pass with canDarkStageCtrl still true before
		// it is turned off.
		yield return null;
		
		canDarkStageCtrl = false;
		darkStageCtrlAnim.Stop("FadeIn");
		
		yield return null;
		
		// Keeps Update's easing from widening the limits that are set just below.
		toDefault = false;

		// The arena is taken from the player's world x: left at -0.519717, right at +0.7. With the
		// player at 20 on 4/3, the boundaries are 19.480283 and 20.7, the camera limits 20.008783
		// and 20.1715, and waveLocation 20.0901415.
		if(screenRatio == "3/2"){
			boundryLeft.position = new Vector3(playerTrans.position.x - 0.519717f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(playerTrans.position.x + 0.7f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f ;
		}else if(screenRatio == "4/3"){
			boundryLeft.position = new Vector3(playerTrans.position.x - 0.519717f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(playerTrans.position.x + 0.7f, boundryRight.position.y, boundryRight.position.z);
		
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "16/9"){
			boundryLeft.position = new Vector3(playerTrans.position.x - 0.519717f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(playerTrans.position.x + 0.7f, boundryRight.position.y, boundryRight.position.z);
		
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "19.5/9"){
			boundryLeft.position = new Vector3(playerTrans.position.x - 0.519717f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(playerTrans.position.x + 0.7f, boundryRight.position.y, boundryRight.position.z);
		
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
			cameraCtrl.maxPos.x =boundryRight.position.x - 0.655f;
		}
				
		waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
		
		yield return new WaitForSeconds(2);
		ShowTrapBox();
	}
	
	/// <summary>
	/// Resets what DarkStage and ShowBoss changed: darkness, foreground tint, background heights,
	/// camera offsets and the positions of the boss and dark souls.
	/// </summary>
	public void DarkStageRecover()
	{
		// StopCoroutine by name only stops coroutines that were started by name; DarkStage is
		// started with StartCoroutine("DarkStage"), so this call stops it.
		StopCoroutine("DarkStage");
		canDarkStageCtrl = false;
		darkStageCtrlAnim.Stop("FadeIn");
		
		Color darkColor = darkStageSprite.color;
		darkColor.a = 0;
		darkStageSprite.color = darkColor;
		darkStageSprite.GetComponent<Renderer>().enabled = false;
		
		fgColor.a = 1;
		fg01Render.material.SetColor("_Tint",fgColor);
		fg02Render.material.SetColor("_Tint",fgColor);
		fg01C01Render.material.SetColor("_Tint",fgColor);
		fg01C02Render.material.SetColor("_Tint",fgColor);
		fg01C03Render.material.SetColor("_Tint",fgColor);
		fg02C01Render.material.SetColor("_Tint",fgColor);
		fg02C02Render.material.SetColor("_Tint",fgColor);
		fg02C03Render.material.SetColor("_Tint",fgColor);

		
		bg01Trans.position = new Vector3(bg01Trans.position.x, 0.5462562f, bg01Trans.position.z);
		bg02Trans.position = new Vector3(bg02Trans.position.x, 0.5462562f, bg02Trans.position.z);
		
		darkBgTrans.localPosition = new Vector3(darkBgTrans.localPosition.x, 1.221f, darkBgTrans.localPosition.z);
		
		// Offsets 21 and -29.82. ShowBoss sets 21.02 and -29.65.
		cameraCtrl.offset.y = 21;
		cameraCtrl.offset.z = -29.82f;
		
		skullBossTrans.position = new Vector3(-5, skullBossTrans.position.y, skullBossTrans.position.z);
		
		darkSoulsTrans.localPosition = new Vector3(darkSoulsTrans.localPosition.x, 0.126f, darkSoulsTrans.localPosition.z);
	}
	
	public void Score()
	{
		// bossIndex must be set before TotleScore runs.
		scorePanel.bossIndex = 3;
		scorePanel.TotleScore();	
	}
	
	public IEnumerator ScoreStart()
	{
		yield return new WaitForSeconds(1);
		StartCoroutine(playerCtrl.Victory());
		yield return new WaitForSeconds(1.5f);
		// Started by name on the panel, so the coroutine belongs to the panel rather than to this
		// component.
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// Hands control back after scoring. The right boundary is widened 2.04 s in (0.4 + 0.84 + 0.3
	/// + 0.5).
	/// </summary>
	public IEnumerator ScoreFinish()
	{
		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopVictory();
		
		StartCoroutine(bossBoxRoot.ShowBox());

		yield return new WaitForSeconds(0.84f);
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.3f);
		
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);
		toDefault = true;
		
		// The right boundary moves 0.517 further on 3/2 and 0.6 on the other ratios, and the left
		// limit stays where it is. On 4/3, a right boundary at 20.7 becomes 21.3 with a target max
		// of 20.7715, reached by Update's easing.
		if(screenRatio == "3/2"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.517f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "4/3"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "16/9"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "19.5/9"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.655f;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
		
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		// Set last, so the exit check in Update only starts after the boundary has moved.
		nextStage = true;
	}

	public void ShowTrapBox()
	{
		// Placed at the arena centre; LateUpdate then fades it in.
		trapBoxTrans.position = new Vector3(waveLocation.position.x, trapBoxTrans.position.y, trapBoxTrans.position.z);
		showTrapBox = true;
	}
	
	/// <summary>
	/// After 0.5 s the boss gets a Show message, and the next frame the boss sequence starts.
	/// </summary>
	public IEnumerator TrapBoxBreak()
	{
		yield return new WaitForSeconds(0.5f);
		skullBossTrans.gameObject.SendMessage("Show");
	
		yield return null;
		StartCoroutine(ShowBoss());
	}
	
	public IEnumerator ShowBoss()
	{
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Boss", 1.0f,0.0f,0.0f);
	
		// The boss and the box root share waveLocation's x, so both appear at the arena centre.
		skullBossTrans.position = new Vector3(waveLocation.position.x, skullBossTrans.position.y, skullBossTrans.position.z);
		Transform bossBoxTrans = bossBoxRoot.GetComponent<Transform>();
		bossBoxTrans.position = new Vector3(waveLocation.position.x, bossBoxTrans.position.y, bossBoxTrans.position.z);
		
		cameraCtrl.offset.y = 21.02f;
		cameraCtrl.offset.z = -29.65f;
		
		darkStageFade = true;
		
		// Gives the fade 2 s, then forces the dark sprite fully off and raises the dark background
		// to y 10.
		yield return new WaitForSeconds(2);
		
		darkBgTrans.localPosition = new Vector3(darkBgTrans.localPosition.x, 10, darkBgTrans.localPosition.z);
		Color darkColor = darkStageSprite.color;
		darkColor.a = 0;
		darkStageSprite.color = darkColor;
		darkStageSprite.GetComponent<Renderer>().enabled = false;
	}
	
	public void BossBarIn()
	{
		// Only 4/3 also changes the scale. Other ratios keep the scale they already have.
		if(screenRatio == "4/3"){
			bossBarTrans.localScale = new Vector3(0.226f,0.226f,0.226f);
			bossBarTrans.position = new Vector3(0.45f ,3.759f * 1,0.031f);
		}else{
			bossBarTrans.position = new Vector3(0.647f ,3.726f * 1,0.031f);
		}
	}
	
	public void BossBarOut()
	{
		// Relative move: two calls shift the bar 20. BossBarIn sets an absolute position, so it
		// puts the bar back.
		bossBarTrans.position += new Vector3(0,10,0);	
	}
	
	/// <summary>
	/// The next scene name is saved under "LoadLevel" before the "Loading" scene is opened.
	/// PublicPool is despawned before the scene changes.
	/// </summary>
	public IEnumerator LoadLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		// Only raises progress. A save already past 36 is kept.
		if(stageProgress < 36)
			ES2.Save(36,"Stage");
		
		ES2.Save(nextLevelName,"LoadLevel");
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}
	
	public void SaveStageProgress()
	{
		// Same rule as LoadLevel, without changing scene.
		if(stageProgress < 36)
			ES2.Save(36,"Stage");
	}
	
	public IEnumerator RestartLevel()
	{
		// Same fade and despawn timing as LoadLevel, but it reloads scene "35" and saves nothing.
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("35");
	}
	
	//UI
	public void Default()
	{
		// Keeps the current left limit and widens the right boundary from wherever it is now, so
		// each call adds the width again.
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		wave0 = false;
		wave01 = false;
		
		if(screenRatio == "3/2"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.517f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "4/3"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "16/9"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.5285f;
		}else if(screenRatio == "19.5/9"){
			boundryRight.position = new Vector3(boundryRight.position.x + 0.6f, boundryRight.position.y, boundryRight.position.z);
		
			defaultPosMinX = cameraCtrl.minPos.x;
			defaultPosMaxX = boundryRight.position.x - 0.655f;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	
	public void Default02()
	{
		// Unlike Default, this restores the level-wide limits used by Start. It sets them as
		// easing targets rather than directly on the camera, while the boundaries jump at once.
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		wave0 = false;
		wave01 = false;
		
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.19f;
			defaultPosMaxX = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "4/3"){
			defaultPosMinX = 0.19f;
			defaultPosMaxX = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "16/9"){
			defaultPosMinX = 0.19f;
			defaultPosMaxX = darkStage_Triger.position.x + 2.31f;
		
			boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}else if(screenRatio == "19.5/9"){
			defaultPosMinX = 0.347f;
			defaultPosMaxX = darkStage_Triger.position.x + 2.31f - 0.157f;
		
			boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		
		// The counters are zeroed here, so a wave's end condition cannot fire again right away.
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	
	//Player
	public void PlayerAutoMove01()
	{	
		// Walks the player to x 0.0282. The false flag is passed to AutoMoveTargetDir as it
		// stands.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.0282f, 0.1981766f, -0.2959051f),
		 SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}
	
	//NextStage
	public IEnumerator NextStage()
	{
		// This SendMessage requires a receiver, unlike the others on movePad.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		// x 99 lies far to the right, so the player keeps walking until LoadLevel starts 1.2 s
		// later.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f, -0.2666858f),
		 SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(LoadLevel());
	}
	
	//Camera
	public void ChangeCameraTarget01()
	{
		// The camera follows cameraPoint01 freely: no clamp, no offset, smoothing 4.
		// RecoverCameraTarget undoes these settings.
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
		
		// Smoothing stays at 4 for one second after the target switch and only then returns to 5.
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}
	
	//Message
	public void UIIn()
	{
		// Message relays let other objects drive the UI animation and the move pad without holding
		// references to them.
		UIAnim.Play("UIIn");
	}
	
	public void UIOut()
	{
		UIAnim.Play("UIOut");
	}
	
	public void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SpawnSoul()
	{
		// Both bounds are ints, so the roll is a whole number from 30 to 149.
		soulInstance = PoolManager.Pools["GamePool"].Spawn(soulPrefab,new Vector3(0.238f ,0.535f,-0.167f),
															Quaternion.Euler(35,0,Random.Range(30,150)));
	}
	
	public IEnumerator KOBG()
	{
		// SlowMotionStop first, then one frame later slow motion is blocked until the end of the
		// sequence.
		playerCtrl.SlowMotionStop();
		yield return null;
		playerCtrl.canSlowMotionFalse();
		KOObj.SetActiveRecursively(true);
		
		// 19.5/9 widens only x to 0.22, 4/3 enlarges only y to 0.222681, and 16/9 and 3/2 keep a
		// uniform scale.
		if(gl.screenRatio == "16/9" || gl.screenRatio == "3/2")
			KOBGTrans.localScale = new Vector3(0.181658f,0.181658f,0.181658f);
		else if(gl.screenRatio == "19.5/9")
			KOBGTrans.localScale = new Vector3(0.22f,0.181658f,0.181658f);
		else if(gl.screenRatio == "4/3")
			KOBGTrans.localScale = new Vector3(0.181658f,0.222681f,0.181658f);
		
		// WaitForSeconds counts scaled time, so at 0.15 each 0.01 s wait lasts about 0.067 real
		// seconds. The waits sum to 0.51 s, about 3.4 real seconds. Speed 7 makes UIOut run near
		// normal pace (7 × 0.15 = 1.05).
		Time.timeScale = 0.15f;
		UIAnim["UIOut"].speed = 7;
		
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
		
		// Stopping all three clips first makes KOTextIn start clean if an earlier run left one
		// playing.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		
		KOAnim.Play("KOTextIn");
		
		// The text positions are reset each time, since the clips move them.
		text01Trans.localPosition = new Vector3(-0.102f,-0.016f,-0.029f);
		text02Trans.localPosition = new Vector3(0.100f,0.049f,-0.029f);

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
		
		KOObj.SetActiveRecursively(false);
		// Time scale and UI speed are restored before control goes back.
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
		
		yield return null;
		// Re-enabled one frame after time scale returns to 1.
		playerCtrl.canSlowMotionTrue();
	}
}
