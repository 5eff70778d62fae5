/*
 * Runs one stage as a series of arena waves that start when the player's x position passes trigger
 * objects. Awake spawns the player prefab picked by gl.outfit and caches scene objects, and Start
 * finds that player by tag, sets camera limits for the screen ratio and plays an intro auto-move.
 * Each Update a trigger fires only when no wave is active; the wave then locks the boundries and
 * camera limits around its trigger and waits on counters kept in gl. Default02 (after wave0 and
 * wave01) or Default (from ScoreFinish) resets those counters and lets the camera limits ease back
 * out. After the boss, nextStage lets the player walk off the right edge, which saves progress and
 * loads the next scene.
 */
using System.Collections;
using UnityEngine;

public class Stage19Flow : MonoBehaviour 
{
	/// <summary>
	/// Copied from gl in Start and compared against the literals "3/2", "4/3", "16/9" and "19.5/9";
	/// any other value leaves camera limits and boundries as they are in every ratio switch below.
	/// </summary>
	private string screenRatio;
	public string nextLevelName;
	public bool  cutStart;
	public bool  wave0;
	public bool  wave01;
	public bool  wave02;
	public bool  wave02Enemy=false;
	private bool  nextStage=false;

	/// <summary>
	/// One-shot flags: each is cleared on the first frame its wave runs, so a wave's setup and its
	/// trigger can only fire once per scene load.
	/// </summary>
	private bool  wave0_start=true;
	private bool  wave01_start=true;
	private bool  wave02_start=true;
	private bool  cut01_start=true;

	Animation UIAnim;
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;

	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;

	private Transform enemyInstance;
	private Transform enemy06Prefab;
	private Transform enemyBigPrefab;
	private Transform spiderPrefab;
	private Transform spiderInstance;
	private Transform bombEnemy01Prefab;
	private Transform wildEnemy02Prefab;
	private Transform wildEnemyInstance;
	private Transform marvelPrefab;
	private Transform marvelInstance;

	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	
	/// <summary>
	/// Shared spawn timer: wave0 and the boss spawner both add to it and reset it, and nothing
	/// resets it when a wave starts, so leftover time carries over.
	/// </summary>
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

	private Collider wave01R_Collider;

	private Collider wave02L_Collider;
	private Collider wave02R_Collider;

	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;

	public Transform cameraPoint01;

	public Transform bg01Trans;
	public Transform bg02Trans;

	/// <summary>
	/// While true, Update widens the camera limits back toward defaultPosMinX/defaultPosMaxX; every
	/// wave clears it so its own tighter limits hold.
	/// </summary>
	private bool toDefault;
	private float defaultPosMinX;
	private float defaultPosMaxX;

	private bool spEnemy;
	private bool passiveEnemy;

	public GameObject webEnemy01;
	public GameObject webEnemy02;
	public GameObject webEnemy03;
	public GameObject webEnemy04;
	public GameObject webEnemy05;
	public GameObject webEnemy06;
	public GameObject webEnemy07;
	public GameObject webEnemy08;

	public GameObject bossObj;
	public Transform bossBarTrans;

	private ScorePanel scorePanel;
	private AudioController thisAudio;

	private bool  levelStart=true;
	public BossBoxRoot bossBoxRoot;

	/// <summary>
	/// Cleared by NextStage so the background stops leapfrogging while the player auto-walks out.
	/// </summary>
	private bool bgLoop=true;

	private bool loadLevel;

	/// <summary>
	/// Saved stage value read in Start; LoadLevel and SaveStageProgress only write 20 when it is
	/// lower, so progress never goes down.
	/// </summary>
	private int stageProgress;

	public GameObject BG1Obj;
	public GameObject BG2Obj;
	public GameObject BG3Obj;

	public GameObject KOObj;
	public Animation KOAnim;

	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;

	public Renderer flashRender;
	public tk2dSprite flashSprite;

	public Transform KOBGTrans;


	
	public void Awake (){
		
		thisAudio = (AudioController)GameObject.FindWithTag ("Audio").GetComponent (typeof(AudioController));
		gl = (GameLogic)GetComponent (typeof(GameLogic));

		// An outfit of 0 loads the default prefab; any other value builds a path from the number,
		// e.g. 3 gives "Players/Outfit/Player_O3".
		if (gl.outfit==0)
		playerPrefabObj = (GameObject)Resources.Load ("Players/Player");
		else
		playerPrefabObj = (GameObject)Resources.Load ("Players/Outfit/Player_O"+gl.outfit);

		playerPrefab = (Transform)playerPrefabObj.GetComponent (typeof(Transform));

		cameraCtrl = (CameraCtrl)GameObject.FindWithTag ("CameraRoot").GetComponent (typeof(CameraCtrl));

		movePad = (MovePad)GameObject.FindWithTag ("MovePad").GetComponent (typeof(MovePad));

		UIAnim = (Animation)GameObject.FindWithTag ("UICamera").GetComponent (typeof(Animation));

		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		boundry01= (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));

		wave0_Trigger=(Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger=(Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger=(Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));

		scorePanel = (ScorePanel)GameObject.FindWithTag ("ScorePanel").GetComponent(typeof(ScorePanel));
		// The player is spawned here, in Awake, so that Start can find it with
		// FindWithTag("Player"); moving this later would leave playerTrans null.
		Instantiate (playerPrefab, new Vector3 (-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}
	
	
	
	public IEnumerator Start (){

		stageProgress=ES2.Load<int>("Stage");
		screenRatio=gl.screenRatio;
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		spiderPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["SpiderEnemy"];
		enemy06Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy06"];
		enemyBigPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
		wildEnemy02Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WildEnemy02"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];

		// Sets the camera's free-scroll range and puts the side boundries 0.5285 outside it; e.g.
		// 4/3 gives boundries at 0.19-0.5285 = -0.3385 and 5.5+0.5285 = 6.0285, while 3/2 pulls
		// each in by 0.083 to -0.2555 and 5.9455.
		if (screenRatio=="3/2"){
		cameraCtrl.minPos.x=0.19f;
		cameraCtrl.maxPos.x=5.5f;

		boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
		boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f-0.083f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="4/3"){

		cameraCtrl.minPos.x=0.19f;
		cameraCtrl.maxPos.x=5.5f;

		boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
		boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="16/9"){

		cameraCtrl.minPos.x=0.19f;
		cameraCtrl.maxPos.x=5.5f;

		boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
		boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="19.5/9"){

		cameraCtrl.minPos.x=0.347f;
		cameraCtrl.maxPos.x=5.343f;

		boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.157f-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
		boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.157f+0.5285f,boundryRight.position.y,boundryRight.position.z);
		cameraCtrl.gameObject.transform.position=cameraCtrl.gameObject.transform.position + new Vector3(0.157f,0,0);
		}


		if (gl.musicTrigger==1)//music
		AudioController.PlayMusic("Cave",1,0,0);

		if (gl.sfxTrigger==1 && !AudioController.IsPlaying("Amb"))//sfx
		AudioController.PlayAmbienceSound("Amb",1,0,0);

		// Camera follow is held off during the intro, and web enemies 4 to 8 are switched off
		// until wave01; 1 to 3 stay on until wave0 starts.
		cameraCtrl.enable=false;
		webEnemy04.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
		webEnemy05.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
		webEnemy06.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
		webEnemy07.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
		webEnemy08.SendMessage("Off",SendMessageOptions.DontRequireReceiver);

		// Intro order: hide UI, wait 0.4 s, start the auto-move and shadow, wait 0.4 s, then turn
		// the camera back on and show the UI.
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.4f);
		cameraCtrl.enable=true;
		UIAnim.Play("UIIn");

	}
	
	/// <summary>
	/// Plays the victory track, then after 31 s puts the stage music back; both steps are skipped
	/// when gl.musicTrigger is not 1.
	/// </summary>
	public IEnumerator VictoryMusic(){
		if (gl.musicTrigger==1)//music
		AudioController.PlayMusic("Victory",1,0,0);
		yield return new WaitForSeconds(31);
		
		if (gl.musicTrigger==1)//music
		AudioController.PlayMusic("Cave",1,0,0);

	}

	/// <summary>
	/// Hands control back to the player only the first time it runs, because levelStart is cleared;
	/// later calls do nothing.
	/// </summary>
	public void WhenAutoMoveOver (){
		if (levelStart){

			playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
			levelStart=false;
		}
	}

	public void Update (){

		// Eases the limits outward at 0.8 units per second only while the player moves
		// horizontally, then clamps; e.g. a minPos.x of 1.5 needs about (1.5-0.19)/0.8 ≈ 1.64 s of
		// movement to reach 0.19.
		if (toDefault){
			if (playerCtrl.movement.x!=0){
				if (cameraCtrl.minPos.x>defaultPosMinX)
					cameraCtrl.minPos.x=cameraCtrl.minPos.x-Time.deltaTime*0.8f;
				if (cameraCtrl.maxPos.x<defaultPosMaxX)
					cameraCtrl.maxPos.x=cameraCtrl.maxPos.x+Time.deltaTime*0.8f;

				if (cameraCtrl.minPos.x<=defaultPosMinX)
					cameraCtrl.minPos.x=defaultPosMinX;
				if (cameraCtrl.maxPos.x>=defaultPosMaxX)
					cameraCtrl.maxPos.x=defaultPosMaxX;
			}
		}
	
		// Checked before the wave01 and wave02 triggers in the same frame, so once wave0 turns on,
		// the later checks see it and stay off.
		if (wave0==false && wave01==false && wave02==false && wave0_start){
			if (playerTrans.position.x >= wave0_Trigger.position.x) 
				wave0=true;
		}



		if (wave0){//spider
			toDefault=false;

			// Arena setup runs once: boundries are placed relative to the trigger's local x
			// (-0.519717 and +1.044381), and the camera range is set 0.5285 inside them (0.68 and
			// 0.655 for 19.5/9).
			if (wave0_start){

				if (screenRatio=="3/2"){
					boundryLeft.localPosition=new Vector3(wave0_Trigger.localPosition.x-0.519717f+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave0_Trigger.localPosition.x+1.044381f-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);

					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="4/3"){
					boundryLeft.localPosition=new Vector3(wave0_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave0_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="16/9"){
					boundryLeft.localPosition=new Vector3(wave0_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave0_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="19.5/9"){
					boundryLeft.localPosition=new Vector3(wave0_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave0_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				// y holds the arena's midpoint x, e.g. boundries at 1.0 and 2.6 give
				// (2.6-1.0)/2+1.0 = 1.8, and waveLocation is moved there.
				float y=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				waveLocation.position=new Vector3(y,waveLocation.position.y,waveLocation.position.z);

				webEnemy01.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
				webEnemy02.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
				webEnemy03.SendMessage("Off",SendMessageOptions.DontRequireReceiver);

				wave0_start=false;
			}

			




			// Every 0.7 s a spider spawns if fewer than 10 have been counted in totleCountAdd and
			// fewer than 2 are counted in enemyCountAdd; the timer resets whether or not one
			// spawned.
			time+=Time.deltaTime;
			if (time>=0.7f){
				if (gl.totleCountAdd<10 && gl.enemyCountAdd<2){
					SpawnSpider();
				}
				time=0;
			}
		


			// The wave ends once 10 are counted both as spawned and as killed; Default02 then
			// resets those counters and reopens the arena, and web enemies 1 to 3 come back on.
			if (gl.totleCountAdd>=10 && gl.killCountAdd>=10 ){
				wave0=false;
				Default02();

				webEnemy01.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy02.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy03.SendMessage("On",SendMessageOptions.DontRequireReceiver);
			}
		}

		if (wave0==false && wave01==false && wave02==false && wave01_start){
			if (playerTrans.position.x >= wave01_Trigger.position.x) 
				wave01=true;
		}

		if (wave01){

			toDefault=false;
			// Same arena placement as wave0 but around wave01_Trigger; here web enemies 1 to 3 go
			// off and 4 to 8 come on.
			if (wave01_start){
				if (screenRatio=="3/2"){
					boundryLeft.localPosition=new Vector3(wave01_Trigger.localPosition.x-0.519717f+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave01_Trigger.localPosition.x+1.044381f-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);

					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="4/3"){
					boundryLeft.localPosition=new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="16/9"){
					boundryLeft.localPosition=new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="19.5/9"){
					boundryLeft.localPosition=new Vector3(wave01_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave01_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				float y=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				waveLocation.position=new Vector3(y,waveLocation.position.y,waveLocation.position.z);

				webEnemy01.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
				webEnemy02.SendMessage("Off",SendMessageOptions.DontRequireReceiver);
				webEnemy03.SendMessage("Off",SendMessageOptions.DontRequireReceiver);

				webEnemy04.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy05.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy06.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy07.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy08.SendMessage("On",SendMessageOptions.DontRequireReceiver);

		
				wave01_start=false;
			}

			// Wave01 spawns nothing itself; it waits until gl counts at least 4 in totleCount and
			// killCount and at least 1 in totleCountBig and killCountBig, then resets like wave0.
			if (gl.totleCount>=4 && gl.killCount>=4 && gl.totleCountBig>=1 && gl.killCountBig>=1){
				wave01=false;
				Default02();

				webEnemy01.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy02.SendMessage("On",SendMessageOptions.DontRequireReceiver);
				webEnemy03.SendMessage("On",SendMessageOptions.DontRequireReceiver);

			}
		}



		if (wave0==false && wave01==false && wave02==false && wave02_start){
			if (playerTrans.position.x >= wave02_Trigger.position.x) 
				wave02=true;
		}
		


		if (wave02){
			toDefault=false;
			if (wave02_start){

				// The boss cut coroutine starts on the same frame as the arena setup; it disables
				// input and later sets wave02Enemy, which gates the spawning below.
				StartCoroutine(BossCut());



				if (screenRatio=="3/2"){
					boundryLeft.localPosition=new Vector3(wave02_Trigger.localPosition.x-0.519717f+0.083f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
			boundryRight.localPosition=new Vector3(wave02_Trigger.localPosition.x+1.044381f-0.083f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="4/3"){
					boundryLeft.localPosition=new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="16/9"){
					boundryLeft.localPosition=new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}
				else if (screenRatio=="19.5/9"){
					boundryLeft.localPosition=new Vector3(wave02_Trigger.localPosition.x-0.519717f,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition=new Vector3(wave02_Trigger.localPosition.x+1.044381f,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				
				float y=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				waveLocation.position=new Vector3(y,waveLocation.position.y,waveLocation.position.z);
			
				wave02_start=false;
			}

			// Here the timer only runs while under the caps, so a spider spawns after 8 s of time
			// spent below 15 counted and 2 counted in enemyCountAdd, each one in boss mode.
			if (wave02Enemy){
				if (gl.totleCountAdd<15 && gl.enemyCountAdd<2){
					time+=Time.deltaTime;
				}
				if (time>=8){
					if (gl.totleCountAdd<15 && gl.enemyCountAdd<2){
						SpawnSpiderBossMode();
					}
					time=0;
				}
			}

			// Ending the boss wave only clears the flags; the counters and camera limits are reset
			// later when ScoreFinish calls Default.
			if (gl.totleCountAdd>=15 && gl.killCountAdd>=15 ){
				wave02=false;	
				wave02Enemy=false;
			}
		}



		




		if (nextStage){
			// Fires once, when the player reaches x 6, or 5.917 on 3/2 matching that ratio's
			// boundary pulled in by 0.083, and starts the exit sequence.
			if (playerTrans.position.x>=(screenRatio=="3/2" ? 6-0.083f : 6)){
				StartCoroutine(NextStage());
				nextStage=false;
			}
		}

	}


	/// <summary>
	/// Timeline after the cut starts: 0.6 s UI out, camera to cameraPoint01 and boss "Cut", 5 s
	/// later boss bar and camera back to player, 0.5 s to restore input, 1 s more before spiders
	/// may spawn, about 7.1 s in all.
	/// </summary>
	public IEnumerator BossCut(){
		movePad.SendMessage("CtrlFalse");
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.6f);

		ChangeCameraTarget01();
		bossObj.SendMessage("Cut",SendMessageOptions.DontRequireReceiver);
		StartCoroutine(BossCutSfx());
		yield return new WaitForSeconds(5);
		BossBarIn();
		StartCoroutine(RecoverCameraTarget());
		// Set again here in case wave02 was cleared during the 5.6 s of the cut.
		wave02=true;
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue");
		yield return new WaitForSeconds(1);
		wave02Enemy=true;



	}


	/// <summary>
	/// Stops the music, then after 3.07 s plays the boss sound and, when music is on, the boss
	/// track.
	/// </summary>
	public IEnumerator BossCutSfx(){
		if (gl.musicTrigger==1)//music
		AudioController.StopMusic(2);

		yield return new WaitForSeconds(3.07f);
		AudioController.Play("BossMarvel");
		if (gl.musicTrigger==1)//music
		AudioController.PlayMusic("Boss",1,0,0);

	}


	/// <summary>
	/// Returns the camera to the player, waits 1 s, runs the player's victory coroutine, and after
	/// 1.5 s more starts the score panel's coroutine by name.
	/// </summary>
	public IEnumerator ScoreStart(){
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(1);
		StartCoroutine(playerCtrl.Victory());
		yield return new WaitForSeconds(1.5f);
		scorePanel.StartCoroutine("ScorePanelStart");

	}

	/// <summary>
	/// Ends the victory pose, shows the boss box, restores UI and input, then after a total of 2.04
	/// s resets the stage with Default and arms nextStage so the exit check in Update can run.
	/// </summary>
	public IEnumerator ScoreFinish(){

		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopVictory();
		StartCoroutine(bossBoxRoot.ShowBox());
		yield return new WaitForSeconds(0.84f);

		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.3f);
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);

		Default();
	
		nextStage=true;
	}

	/// <summary>
	/// Lets other objects end the boss wave; counters are left for Default to reset.
	/// </summary>
	public void Wave02Stop(){
		wave02=false;
		wave02Enemy=false;
	}

	/// <summary>
	/// Two background pieces leapfrog by a fixed 2.6661625: e.g. bg01 at 0 and bg02 at 2.6661625,
	/// once the player passes 2.7661625 bg01 moves to 2.6661625 and bg02 to 5.332325; walking left
	/// mirrors this.
	/// </summary>
	public void LateUpdate (){

		if (bgLoop){
			if (playerTrans.position.x > bg02Trans.position.x+0.1f){
				bg01Trans.position=new Vector3(bg02Trans.position.x,bg01Trans.position.y,bg01Trans.position.z);
				bg02Trans.position=new Vector3(bg02Trans.position.x+2.6661625f,bg02Trans.position.y,bg02Trans.position.z);
			}
			
			if (playerTrans.position.x < bg01Trans.position.x+0.1f){
				bg02Trans.position=new Vector3(bg01Trans.position.x,bg02Trans.position.y,bg02Trans.position.z);
				bg01Trans.position=new Vector3(bg01Trans.position.x-2.6661625f,bg01Trans.position.y,bg01Trans.position.z);
			}
		}

	}

	/// <summary>
	/// Spawns near the player but keeps the centre at least 0.6 inside a boundary: e.g. left
	/// boundary 1.0 and player 1.3 gives 1.6 ± 0.6, so x falls in 1.0 to 2.2; z is random between
	/// the up and down boundries, y matches the player's spawn height.
	/// </summary>
	public void SpawnSpider (){
		float xSpawn;

		if (playerTrans.position.x-boundryLeft.position.x<0.6f)
			xSpawn=boundryLeft.position.x+0.6f+Random.Range(-0.6f,0.6f);
		else if (boundryRight.position.x-playerTrans.position.x<0.6f)
			xSpawn=boundryRight.position.x-0.6f+Random.Range(-0.6f,0.6f);
		else
			xSpawn=playerTrans.position.x+Random.Range(-0.6f,0.6f);


		spiderInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(
			spiderPrefab, 
			new Vector3(xSpawn,0.1981766f,Random.Range(boundryUp.position.z-0.08f,boundryDown.position.z+0.06f)) ,
			Quaternion.identity) 
			as Transform;

	}

	/// <summary>
	/// Same placement as SpawnSpider, then sends "BossMode" to the new spider so it can switch its
	/// behaviour during the boss wave.
	/// </summary>
	public void SpawnSpiderBossMode (){

		float xSpawn;
		
		if (playerTrans.position.x-boundryLeft.position.x<0.6f)
			xSpawn=boundryLeft.position.x+0.6f+Random.Range(-0.6f,0.6f);
		else if (boundryRight.position.x-playerTrans.position.x<0.6f)
			xSpawn=boundryRight.position.x-0.6f+Random.Range(-0.6f,0.6f);
		else
			xSpawn=playerTrans.position.x+Random.Range(-0.6f,0.6f);
		
		spiderInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(
			spiderPrefab, 
			new Vector3(xSpawn,0.1981766f,Random.Range(boundryUp.position.z-0.08f,boundryDown.position.z+0.06f)) ,
			Quaternion.identity) 
			as Transform;
		spiderInstance.SendMessage("BossMode",SendMessageOptions.DontRequireReceiver);

	}

	/// <summary>
	/// Saves progress and the name of the next level under "LoadLevel", lets the fade run 0.3 s,
	/// despawns the PublicPool and loads the "Loading" scene.
	/// </summary>
	public IEnumerator LoadLevel (){
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		if (stageProgress<20)
			ES2.Save<int>(20,"Stage");
		
		ES2.Save<string>(nextLevelName,"LoadLevel");
		yield return new WaitForSeconds(0.3f);
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}


	public void SaveStageProgress(){
		if (stageProgress<20){
			ES2.Save<int>(20,"Stage");
		}
	}



	/// <summary>
	/// Fades and clears the PublicPool like LoadLevel, but reloads scene "19" directly and saves
	/// nothing.
	/// </summary>
	public IEnumerator RestartLevel (){
		
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("19");
	}



	public void Wave02 (){
		wave02=true;

	}

	/// <summary>
	/// Snaps the boundries back to the full-stage positions from Start at once, while toDefault
	/// lets Update widen the camera limits gradually; the finger and arrow are shown again.
	/// </summary>
	public void Default (){
		spEnemy=false;
		fingerObj.GetComponent<Renderer>().enabled=true;
		arrowObj.GetComponent<Renderer>().enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;

		if (screenRatio=="3/2"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f-0.083f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="4/3"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="16/9"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="19.5/9"){
			defaultPosMinX=0.347f;
			defaultPosMaxX=5.343f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.157f-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.157f+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}

		// All six counters go to zero so the next wave's completion checks start from nothing.
		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
		gl.totleCountBig=0;
		gl.killCountBig=0;
	}


	/// <summary>
	/// Runs the same steps as Default and is what wave0 and wave01 call when they finish.
	/// </summary>
	public void Default02 (){
		spEnemy=false;
		fingerObj.GetComponent<Renderer>().enabled=true;
		arrowObj.GetComponent<Renderer>().enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;

		if (screenRatio=="3/2"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f-0.083f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="4/3"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="16/9"){
			defaultPosMinX=0.19f;
			defaultPosMaxX=5.5f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}
		else if (screenRatio=="19.5/9"){
			defaultPosMinX=0.347f;
			defaultPosMaxX=5.343f;
			
			boundryLeft.position=new Vector3(defaultPosMinX-0.157f-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position=new Vector3(defaultPosMaxX+0.157f+0.5285f,boundryRight.position.y,boundryRight.position.z);
		}


		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
		gl.totleCountBig=0;
		gl.killCountBig=0;
	}

	/// <summary>
	/// Walks the player in to a fixed point at the spawn height; the false direction flag is passed
	/// through as is.
	/// </summary>
	public void PlayerAutoMove01 (){
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Takes input away, sends the player toward x 99, well past the exit check at 6, stores HP,
	/// stops the background loop and after 1 s starts LoadLevel.
	/// </summary>
	public IEnumerator NextStage (){
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		bgLoop=false;
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// Clamp is turned off so the camera can reach cameraPoint01 even outside minPos/maxPos.
	/// </summary>
	public void ChangeCameraTarget01 (){
		cameraCtrl.clamp=false;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=cameraPoint01;
	}

	public void ChangeBossTarget (){
		cameraCtrl.clamp=true;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=(Transform)bossObj.GetComponent(typeof(Transform));
	}

	/// <summary>
	/// The target and clamp switch at once, but smooth stays at its old value, 4 after a cut, for 1
	/// s before going to 5.
	/// </summary>
	public IEnumerator RecoverCameraTarget (){
		cameraCtrl.targetTrans=playerTrans;
		cameraCtrl.clamp=true;
		cameraCtrl.enableOffset=true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth=5;
	}

	public void UIIn (){
		UIAnim.Play("UIIn");
	}

	public void UIOut (){
		UIAnim.Play("UIOut");
	}

	public void CtrlTrue (){
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}

	public void CtrlFalse (){
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}

	public void PassiveEnemy (){
		passiveEnemy=true;
	}

	/// <summary>
	/// 4/3 gets its own scale and position; every other ratio only gets a position and keeps its
	/// current scale.
	/// </summary>
	public void BossBarIn (){
		if (screenRatio=="4/3"){
			bossBarTrans.localScale=Vector3.one*0.226f;
			bossBarTrans.position=new Vector3(0.45f,3.759f,0.031f);
		}
		else
			bossBarTrans.position=new Vector3(0.647f,3.726f,0.031f);
	}

	/// <summary>
	/// Relative move of 10 units up; BossBarIn sets absolute positions, so calling it again brings
	/// the bar back.
	/// </summary>
	public void BossBarOut (){
		bossBarTrans.position=bossBarTrans.position+new Vector3(0,10,0);
	}

	/// <summary>
	/// Stops slow motion and waits a frame before blocking it, so the stop can take effect first;
	/// at the end the block is lifted only one frame after timeScale returns to 1.
	/// </summary>
	public IEnumerator KOBG (){
		playerCtrl.SlowMotionStop();
		yield return null;
		playerCtrl.canSlowMotionFalse();

		BG1Obj.SetActive(false);
		BG2Obj.SetActive(false);
		BG3Obj.SetActive(false);
		KOObj.SetActiveRecursively(true);

		if (gl.screenRatio=="16/9" || gl.screenRatio=="3/2"){
			KOBGTrans.localScale=new Vector3(0.181658f,0.181658f,0.181658f);
		}
		else if (gl.screenRatio=="19.5/9"){
			KOBGTrans.localScale=new Vector3(0.22f,0.181658f,0.181658f);
		}
		else if (gl.screenRatio=="4/3"){
			KOBGTrans.localScale=new Vector3(0.181658f,0.222681f,0.181658f);
		}
		
		// WaitForSeconds uses scaled time, so at 0.15 each 0.01 s wait lasts about 0.067 s of real
		// time and the 0.4 s shake about 2.67 s; the UIOut speed of 7 gives 7 × 0.15 = 1.05, close
		// to normal speed.
		Time.timeScale=0.15f;
		UIAnim["UIOut"].speed=7;
		
		flashRender.enabled=true;
		flashSprite.color=new Color(0.0f,0.0f,0.0f,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color=new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color=new Color(0.0f,0.0f,0.0f,1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled=false;
		
		text01Render.enabled=true;
		text02Render.enabled=true;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		
		KOAnim.Play("KOTextIn");
		text01Trans.localPosition=new Vector3(-0.102f,-0.016f,-0.029f);
		text02Trans.localPosition=new Vector3(0.1f,0.049f,-0.029f);
		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		
		yield return new WaitForSeconds(0.4f);
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		yield return new WaitForSeconds(0.02f);
		flashRender.enabled=true;
		flashSprite.color=new Color(0.0f,0.0f,0.0f,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color=new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		
		flashRender.enabled=false;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		
		KOObj.SetActiveRecursively(false);
		BG1Obj.SetActive(true);
		BG2Obj.SetActive(true);
		BG3Obj.SetActive(true);
		// Both the time scale and the UIOut speed are restored before the final frame wait;
		// skipping either would leave the game slowed or the UI animation running fast.
		Time.timeScale=1;
		UIAnim["UIOut"].speed=1;
		yield return null;
		playerCtrl.canSlowMotionTrue();
	}

}
