/*
 * Runs a multi-room stage: it spawns the player, fits the camera limits and walk boundaries to the
 * screen ratio, and in Update runs a spawn-and-clear wave for whichever of five rooms is current.
 * Clearing a wave zeroes the six counters read through gl and starts ShowPortal. ChangeRoom then
 * picks the next room from the player's side and a per-room coin flip, tears down the pools and
 * background, and a BG coroutine loads the new room. Rooms 1 to 4 alternate between two enemy
 * variants, with a smaller quota on later visits, and loading a room already seen counts toward a
 * saved trophy flag. Clearing room 5 calls Default and sets nextStage, which loads the next level
 * once the player walks past x 1.1.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake expects a GameLogic component on this object, objects tagged Audio, CameraRoot, MovePad
/// and UICamera, and objects named BoundryLeft, BoundryRight, BoundryUp, BoundryDown, Boundry01,
/// Boundry02 and Wave0_Trigger in the scene.
/// </summary>
public class Stage31Flow : MonoBehaviour {

	/// <summary>
	/// Copied from gl in Start; "3/2", "4/3", "16/9" and "19.5/9" select camera limits and
	/// boundaries, and any other value leaves both as they were.
	/// </summary>
	string screenRatio;
	public string nextLevelName;
	public bool cutStart;
	public bool wave0;
	/// <summary>
	/// Set when room 5 is cleared; Update then waits for the player to reach x 1.1 and clears it as
	/// soon as NextStage starts, so the level load starts once.
	/// </summary>
	bool nextStage;
	/// <summary>
	/// Gate for the wave trigger: while true, reaching wave0_Trigger starts a wave. The first wave
	/// frame centres waveLocation and clears it, and ChangeRoom sets it again at its end, so a
	/// room's wave cannot restart while its portals are up.
	/// </summary>
	bool wave0_start=true;
	private Animation UIAnim;

	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	GameObject playerPrefabObj;
	Transform playerPrefab;
	Transform playerTrans;
	PlayerCtrl_Touch playerCtrl;
	Transform enemy01Prefab;
	Transform enemy02Prefab;
	Transform bigEnemyPrefab;
	Transform flyEnemyPrefab;
	Transform witchPrefab;
	Transform ghostPrefab;
	Transform bigZombiePrefab;
	/// <summary>
	/// Holds only the most recent pooled spawn; every Spawn method overwrites it.
	/// </summary>
	Transform enemyInstance;

	Transform marvelPrefab;
	Transform marvelInstance;

	CameraCtrl cameraCtrl;
	Transform cameraTrans;

	GameLogic gl;
	MovePad movePad;

	public float time;
	Transform boundryLeft;
	Transform boundryRight;
	Transform boundryUp;
	Transform boundryDown;
	Transform boundry01;
	Transform boundry02;

	Transform wave0_Trigger;

	/// <summary>
	/// Its x is set to the midpoint of the left and right boundaries when a wave starts;
	/// SpawnEnemy, SpawnBigEnemy and SpawnFlyEnemy compare the player's x with it to spawn on the
	/// other side.
	/// </summary>
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	public Transform cameraPoint01;

	/// <summary>
	/// Set by Default and Default02; while true and the player moves horizontally, Update eases the
	/// camera's minPos.x and maxPos.x toward defaultPosMinX and defaultPosMaxX. A starting wave
	/// clears it.
	/// </summary>
	bool toDefault;
	float defaultPosMinX;
	float defaultPosMaxX;

	GameObject bgPrefabObj;
	Transform bgPrefab;
	public Transform bgTrans;

	Renderer doorRenderL;
	Renderer doorRenderR;

	GameObject enemyPoolPrefabObj;
	Transform enemyPoolPrefab;
	public Transform enemyPoolTrans;
	GameObject gamePoolPrefabObj;
	Transform gamePoolPrefab;
	public Transform gamePoolTrans;

	public Transform portal01Trans;
	public Transform portal02Trans;

	public GameObject thunderScreenObj;
	public ThunderScreenFlash thunderScreenFlash;

	AudioController thisAudio;
	/// <summary>
	/// Elapsed time for the two looping ambience cues in LateUpdate, each compared with its own
	/// interval.
	/// </summary>
	float sfxTime01=0;
	float sfxTime02=0;
	/// <summary>
	/// Initial delays: the first Horror cue plays after 35 s and the first HorrorPiano after 2 s;
	/// LateUpdate rerolls each interval after it fires.
	/// </summary>
	float sfxTimeInterval01=35;
	float sfxTimeInterval02=2;
	/// <summary>
	/// Saved trophy flag; 1 means already earned, and BG01 to BG04 save it only while it is not 1.
	/// </summary>
	int ghostRoomTrophy;
	/// <summary>
	/// Each roomNNCheck records that the room's BG coroutine has run once; every later load of that
	/// room adds one to wrongCount. Start does not run BG01, so the first return to room 1 only
	/// sets room01Check.
	/// </summary>
	bool room01Check;
	bool room02Check;
	bool room03Check;
	bool room04Check;
	int wrongCountSet=4;
	/// <summary>
	/// Public, so a value set in the Inspector is where the count starts.
	/// </summary>
	public int wrongCount;

	Transform flySkullEfxPrefab;
	Transform flySkullEfxInstance;

	/// <summary>
	/// Current room, 1 to 5. ChangeRoom links 1 with 2 and 3, 2 with 3, 3 with 4 and 4 with 5; room
	/// 5 has no exit there.
	/// </summary>
	int roomIndex=1;
	/// <summary>
	/// Which of two enemy variants each room runs on its next visit; ChangeRoom flips the departing
	/// room's value between 1 and 2.
	/// </summary>
	int room01EnemyIndex=1;
	int room02EnemyIndex=1;
	int room03EnemyIndex=1;
	int room04EnemyIndex=1;
	/// <summary>
	/// Set to 1 or 2 in Start and kept for the whole stage; it decides which portal of that room
	/// leads to which neighbour.
	/// </summary>
	int room01ChangeIndex;
	int room02ChangeIndex;
	int room03ChangeIndex;
	int room04ChangeIndex;
	/// <summary>
	/// Set by ChangeRoom when a room is left after running the matching variant; a set flag lowers
	/// the quota on later visits, e.g. room 1 variant 2 needs 8 kills the first time and 4
	/// afterwards.
	/// </summary>
	bool room01EnemyIndex01Done;
	bool room01EnemyIndex02Done;
	bool room02EnemyIndex01Done;
	bool room02EnemyIndex02Done;
	bool room03EnemyIndex01Done;
	bool room03EnemyIndex02Done;
	bool room04EnemyIndex01Done;
	bool room04EnemyIndex02Done;

	Transform crackPrefab;
	Transform crackInstance;
	Transform crackPiecePrefab;
	Transform crackPieceInstance;

	/// <summary>
	/// Room 3 variant 1 props; GhostItemShow indexes 0 to 6 directly, so at least seven entries are
	/// needed.
	/// </summary>
	public GameObject[] ghostItem;
	public MoneyBox[] box;
	/// <summary>
	/// Number of boxes BoxShow marks as enemy boxes, and the spawn and kill quota of room 1 variant
	/// 1.
	/// </summary>
	public int ghostBoxMaxNum;
	/// <summary>
	/// Marks still to place while BoxShow runs.
	/// </summary>
	int ghostBoxNum;
	/// <summary>
	/// Raised by BoxBreak; room 1 variant 1 needs at least 8 before its portals open.
	/// </summary>
	int boxBreakNum;

	bool loadLevel;
	/// <summary>
	/// Saved stage progress read in Start; LoadLevel raises the saved value to 32 only when this is
	/// lower.
	/// </summary>
	int stageProgress;

	/// <summary>
	/// Resolves scene references and spawns the player before any Start runs, which Start depends
	/// on when it finds the player by the Player tag. gl.outfit 0 loads the default player prefab;
	/// any other value is appended to the outfit path, e.g. 3 gives Players/Outfit/Player_O3.
	/// </summary>
	void Awake(){
		thisAudio=GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;
		gl=GetComponent(typeof(GameLogic)) as GameLogic;

		if(gl.outfit==0)playerPrefabObj=Resources.Load("Players/Player") as GameObject;
		else playerPrefabObj=Resources.Load("Players/Outfit/Player_O"+gl.outfit) as GameObject;
		playerPrefab=playerPrefabObj.GetComponent(typeof(Transform)) as Transform;

		cameraCtrl=GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl;
		cameraTrans=cameraCtrl.gameObject.GetComponent(typeof(Transform)) as Transform;

		movePad=GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad;

		UIAnim=GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)) as Animation;

		boundryLeft=GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)) as Transform;
		boundryRight=GameObject.Find("BoundryRight").GetComponent(typeof(Transform)) as Transform;
		boundryUp=GameObject.Find("BoundryUp").GetComponent(typeof(Transform)) as Transform;
		boundryDown=GameObject.Find("BoundryDown").GetComponent(typeof(Transform)) as Transform;
		boundry01=GameObject.Find("Boundry01").GetComponent(typeof(Transform)) as Transform;
		boundry02=GameObject.Find("Boundry02").GetComponent(typeof(Transform)) as Transform;

		wave0_Trigger=GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform)) as Transform;

		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}

	// Use this for initialization
	IEnumerator Start () {
		// Start runs as a coroutine: it reads saved values, fits the camera to the screen ratio,
		// hides the UI and camera follow while the player walks in, and returns control after
		// about 1.9 s (0.4 + 1 + 0.5). GhostRoomTrophy is checked for existence first and falls
		// back to 0.
		stageProgress=ES2.Load<int>("Stage");

		if(ES2.Exists("GhostRoomTrophy"))ghostRoomTrophy=ES2.Load<int>("GhostRoomTrophy");
		else ghostRoomTrophy=0;

		screenRatio=gl.screenRatio;
		
		// Finds the player instantiated by Awake; both lookups use the Player tag.
		playerTrans=GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		playerCtrl=GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;

		marvelPrefab=PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];

		// flySkullEfxPrefab is fetched again in every BG coroutine, because ChangeRoom destroys
		// and recreates the GamePool object.
		flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];

		// Each case sets the camera's x range and places the boundaries from it. For 4/3 and 16/9,
		// left = 0.23 - 0.5285 = -0.2985 and right = 0.85 + 0.5285 = 1.3785; 3/2 pulls both in by
		// 0.083 to -0.2155 and 1.2955; 19.5/9 narrows the camera range to 0.387..0.693, but its
		// 0.157 terms give the same boundaries as 4/3. All four cases put the midpoint of the
		// boundaries at 0.54.
		if(screenRatio=="3/2"){
			//2048 * 1365
			cameraCtrl.minPos.x=0.23f;
			cameraCtrl.maxPos.x=0.85f;
			float upDist=cameraCtrl.minPos.x-0.5285f+0.083f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;

			float downDist=cameraCtrl.maxPos.x+0.5285f-0.083f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;

		}else if(screenRatio=="4/3"){
			//1024 * 768
			cameraCtrl.minPos.x=0.23f;
			cameraCtrl.maxPos.x=0.85f;
			float upDist=cameraCtrl.minPos.x-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;

			float downDist=cameraCtrl.maxPos.x+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="16/9"){
			//1280 x 720
			cameraCtrl.minPos.x=0.23f;
			cameraCtrl.maxPos.x=0.85f;
			float upDist=cameraCtrl.minPos.x-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;

			float downDist=cameraCtrl.maxPos.x+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="19.5/9"){
			cameraCtrl.minPos.x=0.387f;
			cameraCtrl.maxPos.x=0.693f;
			//2340 * 1080
			float upDist=cameraCtrl.minPos.x-0.157f-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;

			float downDist=cameraCtrl.maxPos.x+0.157f+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;

			// Only the 19.5/9 case moves the camera root itself, by +0.157 on x, the amount its
			// camera range was narrowed at each end.
			cameraCtrl.gameObject.transform.position=cameraCtrl.gameObject.transform.position+new Vector3(0.157f,0,0);
		}
		
		AudioController.StopMusic();
		// Any music is stopped; the ambience loop starts only when gl.sfxTrigger equals 1.
		if(gl.sfxTrigger==1)AudioController.PlayAmbienceSound("Amb",1,0,0);

		cameraCtrl.enable=false;
		UIAnim.Play("UIOut");

		// Room 1 starts on variant 1, so its boxes are set up here instead of by ChangeRoom.
		BoxShow();

		// Random.Range with int bounds excludes the maximum, so each value is 1 or 2. For room 1,
		// 1 sends the left portal to room 2 and the right to room 3; 2 swaps them.
		room01ChangeIndex=Random.Range(1,3);
		room02ChangeIndex=Random.Range(1,3);
		room03ChangeIndex=Random.Range(1,3);
		room04ChangeIndex=Random.Range(1,3);

		yield return new WaitForSeconds(0.4f);

		// The player walks to a set point while the camera is off; the camera and UI return one
		// second later, and movement input half a second after that.
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(1);

		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);

		cameraCtrl.enable=true;
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () {
		// Eases the camera limits toward their defaults at 0.8 units per second, only on frames
		// with horizontal movement, so a 0.16 gap closes after 0.2 s of movement. A limit already
		// past its default on the other side is snapped onto it by the clamp lines.
		if(toDefault && playerCtrl.movement.x!=0){
			if(cameraCtrl.minPos.x>defaultPosMinX)cameraCtrl.minPos.x-=Time.deltaTime*0.8f;
			if(cameraCtrl.maxPos.x<defaultPosMaxX)cameraCtrl.maxPos.x+=Time.deltaTime*0.8f;
			if(cameraCtrl.minPos.x<=defaultPosMinX)cameraCtrl.minPos.x=defaultPosMinX;
			if(cameraCtrl.maxPos.x>=defaultPosMaxX)cameraCtrl.maxPos.x=defaultPosMaxX;
		}

		// A wave starts only while wave0_start is set and the player's x has reached the trigger's
		// x.
		if(!wave0 && wave0_start)if(playerTrans.position.x>=wave0_Trigger.position.x)wave0=true;

		// Wave frames stop the camera easing, then run the current room's spawn timer and
		// completion check; each completion zeroes the six counters read through gl before
		// ShowPortal, so the next room starts from zero.
		if(wave0){
			toDefault=false;

			if(wave0_start){
				// Midpoint of the boundaries, e.g. (-0.2985 + 1.3785) / 2 = 0.54, computed once
				// per wave.
				float sPos=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				Vector3 newPos=waveLocation.position;
				newPos.x=sPos;
				waveLocation.position=newPos;

				wave0_start=false;
			}

			if(roomIndex==1){
				if(room01EnemyIndex==1){
					// Room 1 variant 1 spawns nothing here; it ends when both Add counters reach
					// ghostBoxMaxNum and at least 8 boxes are broken.
					if(gl.totleCountAdd>=ghostBoxMaxNum && gl.killCountAdd>=ghostBoxMaxNum && boxBreakNum>=8){
						wave0=false;
						gl.totleCount=0;
						gl.killCount=0;
						gl.totleCountAdd=0;
						gl.killCountAdd=0;
						gl.totleCountBig=0;
						gl.killCountBig=0;
						
						StartCoroutine(ShowPortal());
					}
				}else if(room01EnemyIndex==2){
					// Variant 2 tries a spawn every 0.5 s while fewer than 4 are alive by
					// enemyCount; spawning stops once totleCount reaches the quota, and the wave
					// ends when killCount reaches it too.
					time+=Time.deltaTime;
					if(!room01EnemyIndex02Done){
						if(time>=0.5f){
							if(gl.totleCount<8 && gl.enemyCount<4)SpawnEnemy();
							time=0;
						}
						
						if(gl.totleCount>=8 && gl.killCount>=8){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}else{
						// Once variant 2 has been cleared before, revisits use a quota of 4.
						if(time>=0.5f){
							if(gl.totleCount<4 && gl.enemyCount<4)SpawnEnemy();
							time=0;
						}
						
						if(gl.totleCount>=4 && gl.killCount>=4){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}
				}
			}

			if(roomIndex==2){
				// Room 2 runs ghosts on either variant, with a spawn try every 0.4 s and at most 4
				// alive by the Add counters. The first visit needs 10; once either done flag is
				// set the quota drops to 6.
				time+=Time.deltaTime;
				if(!room02EnemyIndex01Done && !room02EnemyIndex02Done){
					if(time>=0.4f){
						if(gl.totleCountAdd<10 && gl.enemyCountAdd<4)SpawnGhost();
						time=0;
					}
					
					if(gl.totleCountAdd>=10 && gl.killCountAdd>=10){
						wave0=false;

						gl.totleCount=0;
						gl.killCount=0;
						gl.totleCountAdd=0;
						gl.killCountAdd=0;
						gl.totleCountBig=0;
						gl.killCountBig=0;

						StartCoroutine(ShowPortal());
					}
				}else{
					if(time>=0.4f){
						if(gl.totleCountAdd<6 && gl.enemyCountAdd<4)SpawnGhost();
						time=0;
					}
					
					if(gl.totleCountAdd>=6 && gl.killCountAdd>=6){
						wave0=false;

						gl.totleCount=0;
						gl.killCount=0;
						gl.totleCountAdd=0;
						gl.killCountAdd=0;
						gl.totleCountBig=0;
						gl.killCountBig=0;

						StartCoroutine(ShowPortal());
					}
				}
			}

			if(roomIndex==3){
				// Variant 1 spawns witches with the plain counters (at most 3 alive, quota 10 then
				// 6); variant 2 spawns flying enemies with the Add counters (at most 4 alive,
				// quota 10 then 6).
				if(room03EnemyIndex==1){
					if(!room03EnemyIndex01Done){
						time+=Time.deltaTime;
						if(time>=0.4f){
							if(gl.totleCount<10 && gl.enemyCount<3)SpawnWitch();
							time=0;
						}
						
						if(gl.totleCount>=10 && gl.killCount>=10){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}else{
						time+=Time.deltaTime;
						if(time>=0.4f){
							if(gl.totleCount<6 && gl.enemyCount<3)SpawnWitch();
							time=0;
						}
						
						if(gl.totleCount>=6 && gl.killCount>=6){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}
				}else if(room03EnemyIndex==2){
					if(!room03EnemyIndex02Done){
						time+=Time.deltaTime;
						if(time>=0.4f){
							if(gl.totleCountAdd<10 && gl.enemyCountAdd<4)SpawnFlyEnemy();
							time=0;
						}
						
						if(gl.totleCountAdd>=10 && gl.killCountAdd>=10){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}else{
						time+=Time.deltaTime;
						if(time>=0.4f){
							if(gl.totleCountAdd<6 && gl.enemyCountAdd<4)SpawnFlyEnemy();
							time=0;
						}
						
						if(gl.totleCountAdd>=6 && gl.killCountAdd>=6){
							wave0=false;
							
							gl.totleCount=0;
							gl.killCount=0;
							gl.totleCountAdd=0;
							gl.killCountAdd=0;
							gl.totleCountBig=0;
							gl.killCountBig=0;
							
							StartCoroutine(ShowPortal());
						}
					}
				}
			}
				
			if(roomIndex==4){
				// Room 4 starts a big-zombie sequence every 2.5 s while fewer than 2 are alive by
				// enemyCountBig; the quota is 3 on the first visit and 2 afterwards.
				if(!room04EnemyIndex01Done && !room04EnemyIndex02Done){
					time+=Time.deltaTime;
					if(time>=2.5f){
						if(gl.totleCountBig<3 && gl.enemyCountBig<2)StartCoroutine(SpawnBigZombie());
						time=0;
					}
					
					if(gl.totleCountBig>=3 && gl.killCountBig>=3){
						wave0=false;

						gl.totleCount=0;
						gl.killCount=0;
						gl.totleCountAdd=0;
						gl.killCountAdd=0;
						gl.totleCountBig=0;
						gl.killCountBig=0;

						StartCoroutine(ShowPortal());
					}
				}else{
					time+=Time.deltaTime;
					if(time>=2.5f){
						if(gl.totleCountBig<2 && gl.enemyCountBig<2)StartCoroutine(SpawnBigZombie());
						time=0;
					}
					
					if(gl.totleCountBig>=2 && gl.killCountBig>=2){
						wave0=false;

						gl.totleCount=0;
						gl.killCount=0;
						gl.totleCountAdd=0;
						gl.killCountAdd=0;
						gl.totleCountBig=0;
						gl.killCountBig=0;

						StartCoroutine(ShowPortal());
					}
				}
			}

			if(roomIndex==5){
				// Room 5 is the last room: each second it tries one regular enemy (quota 8, at
				// most 3 alive) and one big enemy (quota 2, at most 1 alive). Both quotas must be
				// met; Default then restores the hint and camera limits, and nextStage waits for
				// the exit.
				time+=Time.deltaTime;
				if(time>=1){
					if(gl.totleCount<8 && gl.enemyCount<3)SpawnEnemy();
					if(gl.totleCountBig<2 && gl.enemyCountBig<1)SpawnBigEnemy();
					time=0;
				}
				
				if(gl.totleCount>=8 && gl.killCount>=8 && gl.totleCountBig>=2 && gl.killCountBig>=2){
					wave0=false;

					gl.totleCount=0;
					gl.killCount=0;
					gl.totleCountAdd=0;
					gl.killCountAdd=0;
					gl.totleCountBig=0;
					gl.killCountBig=0;
					
					Default();
					
					nextStage=true;
				}
			}
		}
		
		if(nextStage){
			// Checked every frame until the player's x reaches 1.1.
			if(playerTrans.position.x>=1.1f){
				StartCoroutine(NextStage());
				nextStage=false;
			}
		}
		
	}

	/// <summary>
	/// Two independent ambience timers. Random.Range with int bounds excludes the maximum, so
	/// Horror then repeats every 18 to 24 whole seconds and HorrorPiano every 40 to 49.
	/// </summary>
	void LateUpdate(){
		sfxTime01+=Time.deltaTime;
		sfxTime02+=Time.deltaTime;

		if(sfxTime01>=sfxTimeInterval01){
			sfxTime01=0;
			AudioController.Play("Horror");
			sfxTimeInterval01=Random.Range(18,25);
		}
		if(sfxTime02>=sfxTimeInterval02){
			sfxTime02=0;
			AudioController.Play("HorrorPiano");
			sfxTimeInterval02=Random.Range(40,50);
		}
	}

	/// <summary>
	/// Moves the player to layer 14 at once (ChangeRoom returns it to 10), then after 0.8 s shows
	/// both portals at x 0.229 and 0.868, on either side of the 0.54 split ChangeRoom uses to tell
	/// which one was taken. The log lines name each portal's destination with the same mapping as
	/// ChangeRoom.
	/// </summary>
	IEnumerator ShowPortal () {
		playerTrans.gameObject.layer=14;

		yield return new WaitForSeconds(0.8f);
		portal01Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		portal02Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);

		float newXP01=0.229f;
		Vector3 newPortal01=portal01Trans.position;
		newPortal01.x=newXP01;
		portal01Trans.position=newPortal01;

		float newXP02=0.868f;
		Vector3 newPortal02=portal02Trans.position;
		newPortal02.x=newXP02;
		portal02Trans.position=newPortal02;

		AudioController.Play("Portal");

		if(roomIndex==1){
			if(room01ChangeIndex==1)Debug.Log("Left to 2, Right to 3");
			else Debug.Log("Left to 3, Right to 2");
		}

		if(roomIndex==2){
			if(room02ChangeIndex==1)Debug.Log("Left to 1, Right to 3");
			else Debug.Log("Left to 3, Right to 1");
		}

		if(roomIndex==3){
			if(room03ChangeIndex==1)Debug.Log("Left to 2, Right to 4");
			else Debug.Log("Left to 4, Right to 2");
		}

		if(roomIndex==4){
			if(room04ChangeIndex==1)Debug.Log("Left to 3, Right to 5");
			else Debug.Log("Left to 5, Right to 3");
		}
	}

	/// <summary>
	/// First flips the departing room's variant and marks the finished variant done, then a frame
	/// later picks the destination from the player's x, where below 0.54 counts as the left portal.
	/// Example: in room 3 with room03ChangeIndex 2, a player at x 0.3 goes to room 4 and one at x
	/// 0.8 to room 2. Room 5 matches no branch, so roomIndex stays 5 there.
	/// </summary>
	IEnumerator ChangeRoom () {

		if(roomIndex==1){
			if(room01EnemyIndex==1){
				room01EnemyIndex=2;
				room01EnemyIndex01Done=true;
			}else{
				room01EnemyIndex=1;
				room01EnemyIndex02Done=true;
			}
		}else if(roomIndex==2){
			if(room02EnemyIndex==1){
				room02EnemyIndex=2;
				room02EnemyIndex01Done=true;
			}else{
				room02EnemyIndex=1;
				room02EnemyIndex02Done=true;
			}
		}else if(roomIndex==3){
			if(room03EnemyIndex==1){
				room03EnemyIndex=2;
				room03EnemyIndex01Done=true;
			}else{
				room03EnemyIndex=1;
				room03EnemyIndex02Done=true;
			}
		}else if(roomIndex==4){
			if(room04EnemyIndex==1){
				room04EnemyIndex=2;
				room04EnemyIndex01Done=true;
			}else{
				room04EnemyIndex=1;
				room04EnemyIndex02Done=true;
			}
		}

		yield return null;

		if(playerTrans.position.x<0.54f){
			if(roomIndex==1){
				if(room01ChangeIndex==1)roomIndex=2;
				else roomIndex=3;
			}else if(roomIndex==2){
				if(room02ChangeIndex==1)roomIndex=1;
				else roomIndex=3;
			}else if(roomIndex==3){
				if(room03ChangeIndex==1)roomIndex=2;
				else roomIndex=4;
			}else if(roomIndex==4){
				if(room04ChangeIndex==1)roomIndex=3;
				else roomIndex=5;
			}
		}else{
			if(roomIndex==1){
				if(room01ChangeIndex==1)roomIndex=3;
				else roomIndex=2;
			}else if(roomIndex==2){
				if(room02ChangeIndex==1)roomIndex=3;
				else roomIndex=1;
			}else if(roomIndex==3){
				if(room03ChangeIndex==1)roomIndex=4;
				else roomIndex=2;
			}else if(roomIndex==4){
				if(room04ChangeIndex==1)roomIndex=5;
				else roomIndex=3;
			}
		}

		Debug.Log("RoomIndex : "+roomIndex);

		// The camera stops following and the player, after IsCut and CutThruTrue, is moved from a
		// flash and skull effect at its old spot to x -2, outside the boundaries, before
		// SuperIceTimeStop and the fade.
		playerTrans.gameObject.SendMessage("IsCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.enable=false;

		yield return null;

		gl.ScreenFlash04();

		flySkullEfxInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(flySkullEfxPrefab, new Vector3(playerTrans.position.x,playerTrans.position.y-0.0175f,playerTrans.position.z-0.0353671f), Quaternion.Euler(35,0,0));
		flySkullEfxInstance.localScale=new Vector3(0.0008f,0.0008f,0.0008f);
		flySkullEfxInstance.gameObject.SendMessage("Wink",  SendMessageOptions.DontRequireReceiver);

		int newX=-2;
		Vector3 newPos=playerTrans.position;
		newPos.x=newX;
		playerTrans.position=newPos;

		AudioController.Play("WitchMagic");

		playerCtrl.SuperIceTimeStop();

		yield return new WaitForSeconds(1);

		// Teardown runs behind the fade: after 0.5 s all three pools are despawned, then on later
		// frames the pool objects and the background are destroyed, a frame apart, before the new
		// room's BG coroutine instantiates replacements.
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);

		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		PathologicalGames.PoolManager.Pools["GamePool"].DespawnAll();
		PathologicalGames.PoolManager.Pools["PrePool"].DespawnAll();
		
		yield return null;
		
		Destroy(enemyPoolTrans.gameObject);
		Destroy(gamePoolTrans.gameObject);
		
		yield return null;
		
		Destroy(bgTrans.gameObject);

		// The BG coroutine re-reads flySkullEfxPrefab from the new GamePool a frame after creating
		// it; the skull effect further down, after several more yields, uses that refreshed
		// reference.
		if(roomIndex==1)StartCoroutine(BG01());
		else if(roomIndex==2)StartCoroutine(BG02());
		else if(roomIndex==3)StartCoroutine(BG03());
		else if(roomIndex==4)StartCoroutine(BG04());
		else if(roomIndex==5)StartCoroutine(BG05());

		// The camera goes back to a fixed position and the portals are parked at x -1 and 2,
		// outside the boundary range (-0.2985 to 1.3785 for 4/3).
		cameraTrans.position=new Vector3(0.5451786f,21.19823f,-30.11591f);

		int x01=-1;
		Vector3 port01=portal01Trans.position;
		port01.x=x01;
		portal01Trans.position=port01;

		int x02=2;
		Vector3 port02=portal02Trans.position;
		port02.x=x02;
		portal02Trans.position=port02;

		// Boxes show only for room 1 variant 1 and ghost props only for room 3 variant 1; every
		// other case hides them.
		if(roomIndex==1){
			if(room01EnemyIndex==1)BoxShow();
			else BoxHide();
		}else BoxHide();

		if(roomIndex==3){
			if(room03EnemyIndex==1)StartCoroutine(GhostItemShow());
			else GhostItemHide();
		}else GhostItemHide();

		yield return null;

		fadeObj.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.7f);

		// The doors are looked up by name after the new background exists; in room 5 only the left
		// door renders.
		doorRenderL=GameObject.Find ("DoorL").GetComponent(typeof(Renderer)) as Renderer;
		doorRenderR=GameObject.Find ("DoorR").GetComponent(typeof(Renderer)) as Renderer;

		if(roomIndex==5){
			doorRenderL.enabled=true;
			doorRenderR.enabled=false;
		}else{
			doorRenderL.enabled=true;
			doorRenderR.enabled=true;
		}

		// The player reappears at the room's entry point with a second skull effect and returns to
		// the uncut state.
		flySkullEfxInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(flySkullEfxPrefab, new Vector3(0.5447462f,0.1806766f,-0.3312722f), Quaternion.Euler(35,0,0));
		flySkullEfxInstance.localScale=new Vector3(0.0008f,0.0008f,0.0008f);
		flySkullEfxInstance.gameObject.SendMessage("Wink",  SendMessageOptions.DontRequireReceiver);

		AudioController.Play("WitchMagic");

		yield return new WaitForSeconds(0.03f);

		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		playerTrans.position= new Vector3(0.5447462f,0.1981766f,-0.2959051f);
		
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.2f);

		UIIn();
		
		yield return new WaitForSeconds(0.4f);
		
		cameraCtrl.enable=true;
		CtrlTrue();

		// Back on layer 10 once control is returned.
		playerTrans.gameObject.layer=10;

		// In room 3 variant 1 the props run first and the wave gate reopens 12 s later; with seven
		// props the last Ghost message goes out at 9 s. Otherwise it reopens after 0.5 s.
		if(roomIndex==3 && room03EnemyIndex==1){
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(GhostItem());
			
			yield return new WaitForSeconds(12);
			wave0_start=true;
		}else{
			yield return new WaitForSeconds(0.5f);
			wave0_start=true;
		}
	}

	/// <summary>
	/// Each BG coroutine instantiates the room's background, then an enemy pool and a game pool,
	/// waits a frame and fetches its prefabs from those pools by name. Room 1 variant 1 loads the
	/// box pools and needs only the skull effect; variant 2 loads the Enemy09 pair used by
	/// SpawnEnemy.
	/// </summary>
	IEnumerator BG01 () {
		bgPrefabObj=Resources.Load("BG/GhostHouse/BG01") as GameObject;
		bgPrefab=bgPrefabObj.GetComponent(typeof(Transform)) as Transform;
		bgTrans=Instantiate(bgPrefab, new Vector3(0.504f, 0.5462562f, -0.3747559f), Quaternion.identity) as Transform;
		
		if(room01EnemyIndex==1){
			enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolBox") as GameObject;
			enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolBox") as GameObject;
			gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			
			yield return null;
			
			flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
		}else if(room01EnemyIndex==2){
			enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPool") as GameObject;
			enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePool") as GameObject;
			gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			
			yield return null;
			
			flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
			enemy01Prefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09"];
			enemy02Prefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09_2"];
		}

		// The thunder screen is switched off here; only BG03 turns it on.
		thunderScreenObj.SetActiveRecursively(false);

		// A repeat load adds to wrongCount; at wrongCountSet, if the trophy is not yet saved, it
		// is saved as 1 and gl.ShowTrophyHint(10) is called after 2 s. Example from room 1: the
		// path 2, 1, 3, 2, 1, 2, 1 counts the last four moves and reaches 4 on the final return to
		// room 1.
		if(!room01Check)room01Check=true;
		else wrongCount++;

		if(wrongCount>=wrongCountSet){
			if(ghostRoomTrophy!=1){
				ghostRoomTrophy=1;
				ES2.Save<int>(1,"GhostRoomTrophy");
				
				yield return new WaitForSeconds(2);
				gl.ShowTrophyHint(10);
			}
		}
	}

	/// <summary>
	/// Room 2 uses the ghost pools on both variants and fetches GhostEnemy for SpawnGhost. Its
	/// trophy check matches BG01, but after the 2 s wait it writes a log line instead of calling
	/// ShowTrophyHint.
	/// </summary>
	IEnumerator BG02 () {
		bgPrefabObj=Resources.Load("BG/GhostHouse/BG02") as GameObject;
		bgPrefab=bgPrefabObj.GetComponent(typeof(Transform)) as Transform;
		bgTrans=Instantiate(bgPrefab, new Vector3(0.504f, 0.5462562f, -0.3747559f), Quaternion.identity) as Transform;
		
		enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolGhost") as GameObject;
		enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolGhost") as GameObject;
		gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		
		yield return null;
		
		flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
		ghostPrefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["GhostEnemy"];

		thunderScreenObj.SetActiveRecursively(false);

		if(!room02Check)room02Check=true;
		else wrongCount++;
		
		if(wrongCount>=wrongCountSet){
			if(ghostRoomTrophy!=1){
				ghostRoomTrophy=1;
				ES2.Save<int>(1,"GhostRoomTrophy");
				
				yield return new WaitForSeconds(2);
				Debug.Log("GhostRoomTrophy");
			}
		}
	}

	/// <summary>
	/// Variant 1 loads witch pools, variant 2 flying-enemy pools. It then turns the thunder screen
	/// on and hands the screen flash the two window sprites found by name after the background is
	/// instantiated.
	/// </summary>
	IEnumerator BG03 () {
		bgPrefabObj=Resources.Load("BG/GhostHouse/BG03") as GameObject;
		bgPrefab=bgPrefabObj.GetComponent(typeof(Transform)) as Transform;
		bgTrans=Instantiate(bgPrefab, new Vector3(0.504f, 0.5462562f, -0.3747559f), Quaternion.identity) as Transform;
		
		if(room03EnemyIndex==1){
			enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolWitch") as GameObject;
			enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolWitch") as GameObject;
			gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			
			yield return null;
			
			flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
			witchPrefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WitchEnemy"];
		}else if(room03EnemyIndex==2){
			enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolFly") as GameObject;
			enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolFly") as GameObject;
			gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
			gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
			
			yield return null;
			
			flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
			flyEnemyPrefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["FlyEnemy01"];
		}

		thunderScreenObj.SetActiveRecursively(true);
		thunderScreenFlash.wSprite01=GameObject.Find ("WindowFlash01").GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		thunderScreenFlash.wSprite02=GameObject.Find ("WindowFlash02").GetComponent(typeof(tk2dSprite)) as tk2dSprite;

		if(!room03Check)room03Check=true;
		else wrongCount++;
		
		if(wrongCount>=wrongCountSet){
			if(ghostRoomTrophy!=1){
				ghostRoomTrophy=1;
				ES2.Save<int>(1,"GhostRoomTrophy");
				
				yield return new WaitForSeconds(2);
				Debug.Log("GhostRoomTrophy");
			}
		}
	}

	/// <summary>
	/// Room 4 also fetches the crack and crack-piece prefabs that SpawnBigZombie places before each
	/// zombie.
	/// </summary>
	IEnumerator BG04 () {
		bgPrefabObj=Resources.Load("BG/GhostHouse/BG04") as GameObject;
		bgPrefab=bgPrefabObj.GetComponent(typeof(Transform)) as Transform;
		bgTrans=Instantiate(bgPrefab, new Vector3(0.504f, 0.5462562f, -0.3747559f), Quaternion.identity) as Transform;
		
		enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolBigZombie") as GameObject;
		enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolBigZombie") as GameObject;
		gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		
		yield return null;
		
		flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
		bigZombiePrefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigZombie"];
		crackPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["HoleCrack"];
		crackPiecePrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["CrackPiece"];

		thunderScreenObj.SetActiveRecursively(false);

		if(!room04Check)room04Check=true;
		else wrongCount++;
		
		if(wrongCount>=wrongCountSet){
			if(ghostRoomTrophy!=1){
				ghostRoomTrophy=1;
				ES2.Save<int>(1,"GhostRoomTrophy");
				
				yield return new WaitForSeconds(2);
				Debug.Log("GhostRoomTrophy");
			}
		}
	}

	/// <summary>
	/// Room 5 fetches the regular pair and BigEnemy01 for its mixed wave and has no revisit check,
	/// since ChangeRoom gives room 5 no exit.
	/// </summary>
	IEnumerator BG05 () {
		bgPrefabObj=Resources.Load("BG/GhostHouse/BG05") as GameObject;
		bgPrefab=bgPrefabObj.GetComponent(typeof(Transform)) as Transform;
		bgTrans=Instantiate(bgPrefab, new Vector3(0.504f, 0.5462562f, -0.3747559f), Quaternion.identity) as Transform;
		
		enemyPoolPrefabObj=Resources.Load("Pool/GhostHouse/EnemyPoolBig") as GameObject;
		enemyPoolPrefab=enemyPoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		enemyPoolTrans=Instantiate(enemyPoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		gamePoolPrefabObj=Resources.Load("Pool/GhostHouse/GamePoolBig") as GameObject;
		gamePoolPrefab=gamePoolPrefabObj.GetComponent(typeof(Transform)) as Transform;
		gamePoolTrans=Instantiate(gamePoolPrefab, new Vector3(-11.54074f, 0.4317474f, -0.3894043f), Quaternion.identity) as Transform;
		
		yield return null;
		
		flySkullEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["FlySkullEfx"];
		enemy01Prefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09"];
		enemy02Prefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09_2"];
		bigEnemyPrefab=PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];

		thunderScreenObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// Spawns at the boundary opposite the player relative to waveLocation: a player at or left of
	/// it gets the right boundary, otherwise the left. Random.value below 0.5 picks enemy01Prefab,
	/// else enemy02Prefab, and z is random between the up and down boundaries.
	/// </summary>
	void SpawnEnemy () {
		float ranNum=Random.value;
		if(playerTrans.position.x<=waveLocation.position.x){
			if(ranNum<0.5f){
				enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else{
				enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}else{
			if(ranNum<0.5f){
				enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else{
				enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Same side rule as SpawnEnemy with the single big-enemy prefab.
	/// </summary>
	void SpawnBigEnemy () {
		if(playerTrans.position.x<=waveLocation.position.x){
			enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		else{
			enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/// <summary>
	/// Same side rule as SpawnEnemy with the flying-enemy prefab.
	/// </summary>
	void SpawnFlyEnemy () {
		if(playerTrans.position.x<=waveLocation.position.x){
			enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		else{
			enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/// <summary>
	/// Ghosts appear near the player instead of at an edge: x is the player's x plus up to 0.45
	/// either way, and z is random between the boundaries.
	/// </summary>
	void SpawnGhost () {
		enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(ghostPrefab, new Vector3(playerTrans.position.x+Random.Range(-0.45f, 0.45f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
	}

	/// <summary>
	/// Witches use the same placement as ghosts.
	/// </summary>
	void SpawnWitch () {
		enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(witchPrefab, new Vector3(playerTrans.position.x+Random.Range(-0.45f, 0.45f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
	}
	
	/// <summary>
	/// Picks a spot within 0.5 of the player's x, kept 0.05 inside each side boundary, e.g. player
	/// at 1.35 with +0.4 gives 1.75, clamped to 1.3785 - 0.05 = 1.3285. After a frame it lays a
	/// crack, mirrored when Random.Range(1,3) gives 2, with four pieces, and 0.15 s later spawns
	/// the zombie.
	/// </summary>
	IEnumerator SpawnBigZombie () {
		Vector3 zombiePos=new Vector3(playerTrans.position.x+Random.Range(-0.5f, 0.5f), 0.1981766f, Random.Range(boundryUp.position.z-0.05f, boundryDown.position.z+0.05f));

		if(zombiePos.x<boundryLeft.position.x+0.05f)zombiePos.x=boundryLeft.position.x+0.05f;
		if(zombiePos.x>boundryRight.position.x-0.05f)zombiePos.x=boundryRight.position.x-0.05f;

		yield return null;

		int crackNum=Random.Range(1,3);

		if(crackNum==1){

			crackInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(35,0,0));
			crackInstance.localScale=new Vector3(0.001222544f,0.001222544f,0.001222544f);
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			// These SendMessage calls pass no options, so Unity reports an error if a piece has no
			// receiver for them.
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");

		}else{

			crackInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(35,0,0));
			// Negative x scale mirrors the crack, and its pieces start 0.0225157 further left.
			crackInstance.localScale=new Vector3(-0.001222544f,0.001222544f,0.001222544f);
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x-0.0225157f,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity02");
			crackPieceInstance.SendMessage("Sprite01");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x-0.0225157f,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x-0.0225157f,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite02");
			
			crackPieceInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x-0.0225157f,0.1944f,zombiePos.z-0.027f), Quaternion.Euler(0,0,0));
			crackPieceInstance.SendMessage("Gravity03");
			crackPieceInstance.SendMessage("Sprite03");
		}

		yield return new WaitForSeconds(0.15f);

		// The crack's scale sign, read back after the wait, picks the zombie's offset, and the
		// player's side picks between two offsets, e.g. an unmirrored crack with the player to the
		// right gives zombiePos.x - 0.00971317.
		if(crackInstance.localScale.x>0){

			if(playerTrans.position.x>zombiePos.x)enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos+new Vector3(-0.00971317f,0,0), Quaternion.Euler(0,0,0));
			else enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos+new Vector3(-0.01701317f,0,0), Quaternion.Euler(0,0,0));
		}else{ 

			if(playerTrans.position.x>zombiePos.x)enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos+new Vector3(0.01618683f,0,0), Quaternion.Euler(0,0,0));
			else enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos+new Vector3(0.01078683f,0,0), Quaternion.Euler(0,0,0));
		}

	}
	
	/// <summary>
	/// Sends Ghost to each prop in array order, 1.5 s apart.
	/// </summary>
	IEnumerator GhostItem () {
		for (int i=0; i<ghostItem.Length; i++){
			ghostItem[i].SendMessage("Ghost", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	public void GhostItemHide () {
		for (int i=0; i<ghostItem.Length; i++){
			ghostItem[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Activates and resets every prop, then a frame later places the first seven at fixed spots;
	/// entries past index 6 keep their own positions.
	/// </summary>
	IEnumerator GhostItemShow () {
		for (int i=0; i<ghostItem.Length; i++){
			ghostItem[i].SetActiveRecursively(true);
			ghostItem[i].SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
		yield return null;
		ghostItem[0].transform.position=new Vector3(0.38f,0.198f,-0.152f);
		ghostItem[1].transform.position=new Vector3(0.696f,0.198f,-0.152f);
		ghostItem[2].transform.position=new Vector3(0.97f,0.198f,-0.2574f);
		ghostItem[3].transform.position=new Vector3(0.697f,0.198f,-0.626f);
		ghostItem[4].transform.position=new Vector3(0.164f,0.198f,-0.3887f);
		ghostItem[5].transform.position=new Vector3(0.321f,0.198f,-0.626f);
		ghostItem[6].transform.position=new Vector3(0.92f,0.198f,-0.626f);

	}

	/// <summary>
	/// Hides every box and clears its enemy mark, so the next BoxShow starts from unmarked boxes.
	/// </summary>
	public void BoxHide () {
		for (int i = 0; i < box.Length; i ++) {
			box[i].Hide();
			box[i].enemyBox=false;
		}
	}

	/// <summary>
	/// Resets the break count, shows all boxes, then marks ghostBoxMaxNum distinct boxes by random
	/// draws; a draw on a marked box is skipped, and the loop stops after 99 draws, so fewer may be
	/// marked when too few free boxes exist. Existing marks are not cleared here. Example: 10 boxes
	/// and a max of 3 end with 3 distinct marked boxes.
	/// </summary>
	public void BoxShow () {
		ghostBoxNum=ghostBoxMaxNum;
		boxBreakNum=0;

		for (int i = 0; i < box.Length; i ++) {
			box[i].ShowNoSmoke();
		}

		for (int i = 0; i < 99; i ++) {
			if(ghostBoxNum>0){
				int ranNum=Random.Range(0, box.Length);
				
				if(box[ranNum].enemyBox==false){
					box[ranNum].enemyBox=true;
					ghostBoxNum--;
				}
			}else{
				break;
			}
		}
	}

	/// <summary>
	/// Counts broken boxes toward room 1 variant 1's threshold of 8; BoxShow resets it.
	/// </summary>
	public void BoxBreak () {
		boxBreakNum++;
	}

	/// <summary>
	/// Fades, raises saved progress to 32 only if lower, saves nextLevelName under the LoadLevel
	/// key, then after 0.4 s in total despawns the public pool and loads the Loading scene.
	/// </summary>
	IEnumerator LoadLevel () {

		loadLevel=true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		if(stageProgress<32)ES2.Save<int>(32,"Stage");
		ES2.Save<string>(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Same fade and despawn as LoadLevel without saving, then reloads scene 31.
	/// </summary>
	IEnumerator RestartLevel () {
		loadLevel=true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("31");		
	}

	/// <summary>
	/// Shows the finger and arrow hint and starts the camera easing in Update. Unlike Start, it
	/// sets the boundaries at once but stores the camera limits only as targets for Update to
	/// approach. An unrecognised screenRatio leaves the targets at their previous values, 0 before
	/// the first call. It ends by zeroing the six counters read through gl.
	/// </summary>
	public void Default () {
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault=true;
		
		if(screenRatio=="3/2"){
			//2048 * 1365
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f+0.083f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f-0.083f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
			
		}else if(screenRatio=="4/3"){
			//1024 * 768
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="16/9"){
			//1280 x 720
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="19.5/9"){
			//2340 * 1080
			defaultPosMinX=0.387f;
			defaultPosMaxX=0.693f;
			float upDist=defaultPosMinX-0.157f-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.157f+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}

		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
		gl.totleCountBig=0;
		gl.killCountBig=0;
	}

	/// <summary>
	/// Runs the same steps as Default.
	/// </summary>
	public void Default02 () {
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault=true;
		
		if(screenRatio=="3/2"){
			//2048 * 1365
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f+0.083f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f-0.083f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
			
		}else if(screenRatio=="4/3"){
			//1024 * 768
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="16/9"){
			//1280 x 720
			defaultPosMinX=0.23f;
			defaultPosMaxX=0.85f;
			float upDist=defaultPosMinX-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}else if(screenRatio=="19.5/9"){
			//2340 * 1080
			defaultPosMinX=0.387f;
			defaultPosMaxX=0.693f;
			float upDist=defaultPosMinX-0.157f-0.5285f;
			Vector3 pos=boundryLeft.position;
			pos.x=upDist;
			boundryLeft.position=pos;
			
			float downDist=defaultPosMaxX+0.157f+0.5285f;
			pos=boundryRight.position;
			pos.x=downDist;
			boundryRight.position=pos;
		}
		
		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
		gl.totleCountBig=0;
		gl.killCountBig=0;
	}
	
	/// <summary>
	/// Sends the player an auto-move target and a false direction flag; Start calls it during the
	/// intro.
	/// </summary>
	public void PlayerAutoMove01 () {
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f,0.1981766f,-0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Disables input (this message has no options, so MovePad must handle CtrlFalse), aims the
	/// player's auto-move at x 99, asks it to save HP, and starts LoadLevel after 1 s.
	/// </summary>
	IEnumerator NextStage () {
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99,0.1981766f,playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// Points the camera at cameraPoint01 with clamping and offset off and smoothing 4;
	/// RecoverCameraTarget reverses this and restores smoothing 5 one second after retargeting.
	/// </summary>
	public void ChangeCameraTarget01 () {
		cameraCtrl.clamp=false;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=cameraPoint01;
	}

	IEnumerator RecoverCameraTarget () {
		cameraCtrl.targetTrans=playerTrans;
		cameraCtrl.clamp=true;
		cameraCtrl.enableOffset=true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth=5;
	}
	
	/// <summary>
	/// Public wrappers that let other objects toggle the UI animation, movement input and camera
	/// follow; ChangeRoom itself calls UIIn and CtrlTrue.
	/// </summary>
	public void UIIn () {
		UIAnim.Play("UIIn");
	}
	
	public void UIOut () {
		UIAnim.Play("UIOut");
	}

	public void CtrlTrue () {
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}

	public void CtrlFalse () {
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}

	public void CameraTrue () {
		cameraCtrl.enable=true;
	}
	
	public void CameraFalse () {
		cameraCtrl.enable=false;
	}

	public void Main () {
	}
}
