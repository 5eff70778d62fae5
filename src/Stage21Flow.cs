/*
 * Runs one scripted side-scrolling stage from the player's arrival to the hand-off to the next
 * scene. Awake spawns the player, and the Start coroutine plays an intro cutscene, then sets wave0
 * so that Update takes over. Update works as a flag-driven state machine: each wave fences the
 * arena around its trigger, clamps the camera, starts a door coroutine and spawns pooled enemies
 * on a timer until the GameLogic counters reach the wave's quota, then Default restores the wide
 * layout. The wave02 trigger instead runs the BombCut sequence, which BombBroke, BombCutEnd and
 * BaseGunBroke carry on through messages. Reaching the exit x after wave03 starts NextStage and
 * LoadLevel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class Stage21Flow : MonoBehaviour {
	/// <summary>
	/// Copied from gl.screenRatio in Start. Every layout branch compares it against "3/2", "4/3",
	/// "16/9" or "19.5/9". Any other value matches no branch, so fences and camera limits keep
	/// their previous values.
	/// </summary>
	private string screenRatio;
	
	public string nextLevelName;
	public bool cutStart;
	/// <summary>
	/// While one of these is true, Update runs that wave's block every frame. wave02 is set only
	/// through Wave02(), and while it is true it also blocks the wave02 and wave03 trigger checks.
	/// </summary>
	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;
	
	bool nextStage;
	/// <summary>
	/// Each stays true until its wave's first frame runs the one-time setup. They also gate the
	/// trigger checks, so a finished wave cannot start again.
	/// </summary>
	bool wave0_start=true;
	bool wave01_start=true;
	bool wave02_start=true;
	bool wave03_start=true;
	bool cut01_start=true;
	
	Animation UIAnim;
	
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	GameObject playerPrefabObj;
	Transform playerPrefab;
	Transform playerTrans;
	PlayerCtrl_Touch playerCtrl;
	HpLogic hl;
	Transform enemy07Prefab;
	Transform flyGunEnemyPrefab;
	Transform enemyInstance;
	Transform marvelPrefab;
	Transform marvelInstance;
	CameraCtrl cameraCtrl;
	GameLogic gl;
	MovePad movePad;
	
	/// <summary>
	/// Accumulates Time.deltaTime inside the active wave and is zeroed after each spawn check,
	/// which gives a spawn tick of roughly 0.3–0.35 s. All waves share it.
	/// </summary>
	public float time;
	/// <summary>
	/// The left and right fences are moved to enclose each wave and also supply the x where enemies
	/// spawn. The up and down transforms give the z range used for spawning.
	/// </summary>
	Transform boundryLeft;
	Transform boundryRight;
	Transform boundryUp;
	Transform boundryDown;
	Transform boundry01;
	Transform boundry02;
	
	Transform wave0_Trigger;
	Transform wave01_Trigger;
	Transform wave02_Trigger;
	Transform wave03_Trigger;
	
	/// <summary>
	/// Moved to the midpoint between the fences when a wave starts. The spawn methods compare the
	/// player's x against it to decide which fence to use.
	/// </summary>
	public Transform waveLocation;
	
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	Collider wave01R_Collider;
	Collider wave02L_Collider;
	Collider wave02R_Collider;
	
	public Transform	bg01Trans;
	public Transform	bg02Trans;
	
	public BoneAnimation	cutEnemy01Anim;
	public BoneAnimation	cutEnemy02Anim;
	
	public DoorEnemy	doorEnemy01;
	public DoorEnemy	doorEnemy02;
	public DoorEnemy	doorEnemy03;
	public DoorEnemy	doorEnemy04;
	public DoorEnemy	doorEnemy05;
	public DoorEnemy	doorEnemy06;
	public DoorEnemy	doorEnemy07;
	public DoorEnemy	doorEnemy08;
	
	/// <summary>
	/// Set by Default/Default02 and cleared when a wave runs. While true, Update eases the camera
	/// limits back out to defaultPosMinX/MaxX.
	/// </summary>
	bool toDefault;
	float defaultPosMinX;
	float defaultPosMaxX;
	bool spEnemy;
	bool passiveEnemy;
	bool door00;
	bool door01;
	bool door02;
	bool door03;
	
	AudioController thisAudio;
	bool bgLoop;
	
	public GameObject timer;
	
	public BoneAnimation	triggerEnemyAnim;
	public Renderer	triggerEnemyShadowRender;
	
	public Transform bombRootTrans;
	public Animation	postAnim;
	public Animation	bomb01Anim;
	public Animation	bomb02Anim;
	public Animation	bomb03Anim;
	public Animation	bomb04Anim;
	
	public Renderer	shadow01Render;
	public Renderer	shadow02Render;
	public Renderer	shadow03Render;
	public Renderer	shadow04Render;
	
	/// <summary>
	/// Incremented by BombBroke. The fourth break ends the bomb phase.
	/// </summary>
	int bombNum;
	Transform bombExpPrefab;
	Transform bombExpInstance;
	Transform magicGlowPrefab;
	Transform magicGlowInstance;
	
	public GameObject baseGun01;
	public GameObject baseGun02;
	public GameObject baseGun03;
	/// <summary>
	/// Incremented by BaseGunBroke. Wave03 raises its spawn cap and allows completion only once
	/// this reaches 3.
	/// </summary>
	int baseGunNum;
	
	bool loadLevel;
	/// <summary>
	/// The saved "Stage" value read in Start. LoadLevel only ever raises the saved value to 22,
	/// never lowers it.
	/// </summary>
	int stageProgress;
	
	/// <summary>
	/// Runs before Start, which finds the player by the "Player" tag, so the instance must exist by
	/// then. Outfit 0 loads the base prefab; any other value builds a path, e.g. outfit 3 →
	/// "Players/Outfit/Player_O3".
	/// </summary>
	public void Awake () {
		thisAudio=(AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl=(GameLogic)GetComponent(typeof(GameLogic));
		if (gl.outfit==0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		cameraCtrl=(CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		movePad=(MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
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
		
		// The spawn y here is the same 0.1981766 used for auto-move targets and enemy spawns,
		// which keeps everything on one ground height.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}
	
	public IEnumerator Start () {
		
		stageProgress=ES2.Load<int>("Stage");
		screenRatio=gl.screenRatio;
		
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl=(PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		hl=(HpLogic)playerCtrl.gameObject.GetComponent(typeof(HpLogic));
		// These prefab names must be registered in the named pools, because the spawn methods use
		// the cached references directly.
		enemy07Prefab=PoolManager.Pools["Enemy"].prefabs["Enemy07"];
		flyGunEnemyPrefab=PoolManager.Pools["Enemy"].prefabs["FlyGunEnemy"];
		marvelPrefab=PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		bombExpPrefab=PoolManager.Pools["GamePool"].prefabs["BombExpNoHit"];
		magicGlowPrefab=PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		// Fences sit 0.5285 outside the camera limits. For 4/3: left = 0.25 − 0.5285 = −0.2785 and
		// right = 6.94 + 0.5285 = 7.4685. 3/2 pulls each fence in by 0.083.
		if (screenRatio=="3/2"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			SetPosX(boundryLeft, cameraCtrl.minPos.x-0.5285f+0.083f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x+0.5285f-0.083f);
		}else if (screenRatio=="4/3"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			SetPosX(boundryLeft, cameraCtrl.minPos.x-0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x+0.5285f);
		}else if (screenRatio=="16/9"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			SetPosX(boundryLeft, cameraCtrl.minPos.x-0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x+0.5285f);
		}else if (screenRatio=="19.5/9"){
			cameraCtrl.minPos.x=0.407f;
			cameraCtrl.maxPos.x=6.783f;
			SetPosX(boundryLeft, cameraCtrl.minPos.x-0.157f-0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x+0.157f+0.5285f);
			cameraCtrl.gameObject.transform.position=cameraCtrl.gameObject.transform.position+new Vector3(0.157f,0,0);
		}
		
		// Music and ambience start only when their GameLogic toggles equal 1.
		if (gl.musicTrigger==1)
			AudioController.PlayMusic("Robot",1,0,0);
		if (gl.sfxTrigger==1)
			AudioController.PlayAmbienceSound("Amb",1,0,0);
		
		// The camera stays disabled while the UI slides out and is re-enabled once the player's
		// auto-walk has begun.
		cameraCtrl.enable=false;
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);//角色阴影
		cameraCtrl.enable=true;
		yield return new WaitForSeconds(1.7f);
		
		// After 0.4 + 1.7 s the camera pans to cameraPoint01. The waits below place the second cut
		// at 3.4 s after the pan and the camera's return at about 4.25 s.
		ChangeCameraTarget01();
		bgLoop=true;
		yield return new WaitForSeconds(0.1f);
		cutEnemy01Anim.Play("Cut");
		// Runs in parallel with this timeline rather than being awaited.
		StartCoroutine(CutSfx());
		yield return new WaitForSeconds(3.3f);
		cutEnemy02Anim.Play("Cut");
		yield return new WaitForSeconds(0.43f);
		AudioController.Play("Marvel2");
		yield return new WaitForSeconds(0.42f);
		// Started, not awaited, so the following waits keep counting while the camera settles.
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(0.5f);
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("EnemyRoar");
		// The cutscene enemies are destroyed outright only after their animations have played.
		Destroy(cutEnemy01Anim.gameObject);
		Destroy(cutEnemy02Anim.gameObject);
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
		// Setting wave0 hands control to Update; the first wave starts without a positional
		// trigger.
		wave0=true;
	}
	
	/// <summary>
	/// Runs alongside Start. Marvel1 sounds 0.73 + 0.77 + 1.47 = 2.97 s after launch, just before
	/// Start plays cutEnemy02 at 3.3 s.
	/// </summary>
	public IEnumerator CutSfx(){
		AudioController.Play("Breath1");
		yield return new WaitForSeconds(0.73f);
		AudioController.Play("Breath2");
		yield return new WaitForSeconds(0.77f);
		AudioController.Play("Breath3");
		yield return new WaitForSeconds(1.47f);
		AudioController.Play("Marvel1");
	}
	
	/// <summary>
	/// The blocks run in a fixed order each frame: camera easing, then waves 0, 01, the bomb
	/// trigger, 03, and the exit check. A wave finished here lets the next trigger check pass on
	/// the same frame.
	/// </summary>
	public void Update () {
		if (toDefault){
			// The limits widen only while the player moves horizontally, at 0.8 units/s. For
			// example, a minPos of 3.0 returning to 0.25 needs 2.75 / 0.8 ≈ 3.4 s of movement,
			// then the value is clamped exactly.
			if (playerCtrl.movement.x != 0){
				if (cameraCtrl.minPos.x>defaultPosMinX)
					cameraCtrl.minPos.x-=Time.deltaTime*0.8f;
				if (cameraCtrl.maxPos.x<defaultPosMaxX)
					cameraCtrl.maxPos.x+=Time.deltaTime*0.8f;
				
				if (cameraCtrl.minPos.x<=defaultPosMinX)
					cameraCtrl.minPos.x=defaultPosMinX;
				if (cameraCtrl.maxPos.x>=defaultPosMaxX)
					cameraCtrl.maxPos.x=defaultPosMaxX;
			}
		}
			
		if (wave0){
			toDefault=false;
			if (wave0_start){
				// The fences are placed 0.519717 left and 1.044381 right of the trigger's local x.
				// The camera limits are read back from the fences' world positions, so they follow
				// the fences whatever their parent transform.
				if (screenRatio=="3/2"){
					SetLocalPosX(boundryLeft, wave0_Trigger.localPosition.x-0.519717f+0.083f);
					SetLocalPosX(boundryRight, wave0_Trigger.localPosition.x+1.044381f-0.083f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="4/3"){
					SetLocalPosX(boundryLeft, wave0_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave0_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="16/9"){
					SetLocalPosX(boundryLeft, wave0_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave0_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="19.5/9"){
					SetLocalPosX(boundryLeft, wave0_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave0_Trigger.localPosition.x+1.044381f);
					// The 19.5/9 layout uses its own insets of 0.68 and 0.655 instead of 0.5285.
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				// Midpoint example: fences at 1.0 and 2.5 give a waveLocation of 1.75.
				SetPosX(waveLocation, (boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x);
				
				StartCoroutine(Door00());
				wave0_start=false;
			}
			time+=Time.deltaTime;
			// Before Door00 finishes, at most 7 enemies in total with 2 alive at once. After it,
			// up to 10 in total with 4 alive.
			if (time>=0.35f){
				if (!door00){
					if (gl.totleCount<7 && gl.enemyCount<2)
						SpawnEnemy_W01();
				}else{
					if (gl.totleCount<10 && gl.enemyCount<4)
						SpawnEnemy_W01();
				}
				time=0;
			}
			// Completion is checked only after door00, so the wave cannot end during the door
			// sequence even if the early quota is cleared.
			if (door00){
				if (gl.totleCount>=10 && gl.killCount>=10){
					wave0=false;
					Default02();
				}
			}

		}
		
		// Fires only when no wave is active and the player's world x has passed the trigger.
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start){
			if (playerTrans.position.x>=wave01_Trigger.position.x)
				wave01=true;
		}
		if (wave01){
			toDefault=false;
			if (wave01_start){
				if (screenRatio=="3/2"){
					SetLocalPosX(boundryLeft, wave01_Trigger.localPosition.x-0.519717f+0.083f);
					SetLocalPosX(boundryRight, wave01_Trigger.localPosition.x+1.044381f-0.083f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="4/3"){
					SetLocalPosX(boundryLeft, wave01_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave01_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="16/9"){
					SetLocalPosX(boundryLeft, wave01_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave01_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="19.5/9"){
					SetLocalPosX(boundryLeft, wave01_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave01_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				SetPosX(waveLocation, (boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x);
				
				StartCoroutine(Door01());
				wave01_start=false;
			}
			time+=Time.deltaTime;
			if (time>=0.3f){
				// Ground enemies wait for door01, but flying enemies spawn from the first tick (6
				// total, 2 alive). The wave needs both quotas, 10/10 and 6/6, to be met.
				if (door01){
					if (gl.totleCount<10 && gl.enemyCount<2)
						SpawnEnemy_W01();
				}
				if (gl.totleCountAdd<6 && gl.enemyCountAdd<2)
					SpawnFlyEnemy();
				time=0;
			}
			if (door01){
				if (gl.totleCount>=10 && gl.killCount>=10 && gl.totleCountAdd>=6 && gl.killCountAdd>=6){
					wave01=false;
					Default();
				}
			}
		}
		
		// BombCut clears wave02_start before its first yield, so this check fails on the next
		// frame and the coroutine starts only once.
		if (!wave01 && !wave02 && !wave03 && wave02_start){
			if (playerTrans.position.x>=wave02_Trigger.position.x)
				StartCoroutine(BombCut());
		}
		if (!wave01 && !wave02 && !wave03 && wave03_start){
			if (playerTrans.position.x>=wave03_Trigger.position.x)
				wave03=true;
		}
		if (wave03){
			toDefault=false;
			if (wave03_start){
				if (screenRatio=="3/2"){
					SetLocalPosX(boundryLeft, wave03_Trigger.localPosition.x-0.519717f+0.083f);
					SetLocalPosX(boundryRight, wave03_Trigger.localPosition.x+1.044381f-0.083f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="4/3"){
					SetLocalPosX(boundryLeft, wave03_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave03_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="16/9"){
					SetLocalPosX(boundryLeft, wave03_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave03_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if (screenRatio=="19.5/9"){
					SetLocalPosX(boundryLeft, wave03_Trigger.localPosition.x-0.519717f);
					SetLocalPosX(boundryRight, wave03_Trigger.localPosition.x+1.044381f);
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.625f;
				}
				SetPosX(waveLocation, (boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x);
				
				StartCoroutine(Door03());
				wave03_start=false;
			}
			time+=Time.deltaTime;
			if (time>=0.3f){
				// Until three base guns are broken, only one enemy may be alive at a time; after
				// that, up to four. The total stays at 7.
				if (door03){
					if (baseGunNum<3){
						if (gl.totleCount<7 && gl.enemyCount<1)
							SpawnEnemy_W01();
					}else{
						if (gl.totleCount<7 && gl.enemyCount<4)
							SpawnEnemy_W01();
					}
				}
				time=0;
			}
			if (door03){
				if (baseGunNum>=3 && gl.totleCount>=7 && gl.killCount>=7){
					wave03=false;
					Default();
					// Moving boundry02 to x 15 opens the path toward the exit checked below.
					SetPosX(boundry02, 15);
					nextStage=true;
				}
			}
		}
		
		if (nextStage){
			// The exit threshold lies inside the default right fence (7.4685, or 7.3855 on 3/2),
			// so the player can reach it. For 3/2 it is 7.317.
			if (playerTrans.position.x>=(screenRatio=="3/2" ? 7.4f-0.083f : 7.4f)){
				StartCoroutine(NextStage());
				nextStage=false;
			}
		}
		
	}
	
	/// <summary>
	/// Two background tiles leapfrog each other, 2.1545515 apart. With bg01 at 0, bg02 at 2.1545515
	/// and the player at 2.06, bg01 moves to 2.1545515 and bg02 to 4.309103. Moving left mirrors
	/// this.
	/// </summary>
	public void LateUpdate () {
		if (bgLoop){
			if (playerTrans.position.x>bg02Trans.position.x-0.1f){
				SetPosX(bg01Trans, bg02Trans.position.x);//位置重合
				SetPosX(bg02Trans, bg02Trans.position.x+2.1545515f);
			}
			
			if (playerTrans.position.x<bg01Trans.position.x-0.1f){
				SetPosX(bg02Trans, bg01Trans.position.x);
				SetPosX(bg01Trans, bg01Trans.position.x-2.1545515f);
			}
		}
		

	}
	
	/// <summary>
	/// Opens doorEnemy02 at 2, 7 and 15 s, then sets door00 at 16.2 s.
	/// </summary>
	public IEnumerator Door00(){
		yield return new WaitForSeconds(2);
		StartCoroutine(doorEnemy02.DoorOpen());
		yield return new WaitForSeconds(5);
		StartCoroutine(doorEnemy02.DoorOpen());
		yield return new WaitForSeconds(8);
		StartCoroutine(doorEnemy02.DoorOpen());
		yield return new WaitForSeconds(1.2f);
		door00=true;
	}
	
	/// <summary>
	/// Opens doors at 3, 10 and 18 s, then sets door01 at 19.2 s.
	/// </summary>
	public IEnumerator Door01(){
		yield return new WaitForSeconds(3);
		StartCoroutine(doorEnemy04.DoorOpen());
		yield return new WaitForSeconds(7);
		StartCoroutine(doorEnemy03.DoorOpen());
		yield return new WaitForSeconds(8);
		StartCoroutine(doorEnemy04.DoorOpen());
		yield return new WaitForSeconds(1.2f);
		door01=true;
	}
	
	/// <summary>
	/// Opens doors at 3, 9 and 19 s, then sets door02 at 20.2 s.
	/// </summary>
	public IEnumerator Door02(){
		yield return new WaitForSeconds(3);
		StartCoroutine(doorEnemy05.DoorOpen());
		yield return new WaitForSeconds(6);
		StartCoroutine(doorEnemy06.DoorOpen());
		yield return new WaitForSeconds(10);
		StartCoroutine(doorEnemy05.DoorOpen());
		yield return new WaitForSeconds(1.2f);
		door02=true;
	}
	
	/// <summary>
	/// Opens doorEnemy07 at 3, 9 and 19 s, then sets door03 at 20.2 s.
	/// </summary>
	public IEnumerator Door03(){
		yield return new WaitForSeconds(3);
		StartCoroutine(doorEnemy07.DoorOpen());
		yield return new WaitForSeconds(6);
		StartCoroutine(doorEnemy07.DoorOpen());
		yield return new WaitForSeconds(10);
		StartCoroutine(doorEnemy07.DoorOpen());
		yield return new WaitForSeconds(1.2f);
		door03=true;
	}
	
	/// <summary>
	/// Fences the bomb arena with a right offset of 0.674001 (1.044381 on 19.5/9), then scripts the
	/// trap: control off, pan to cameraPoint02, laugh, camera return, post drop, falling bombs,
	/// then control back with the timer shown.
	/// </summary>
	public IEnumerator BombCut(){
		if (screenRatio=="3/2"){
			SetLocalPosX(boundryLeft, wave02_Trigger.localPosition.x-0.519717f+0.083f);
			SetLocalPosX(boundryRight, wave02_Trigger.localPosition.x+0.674001f-0.083f);
			cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
			cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
		}else if (screenRatio=="4/3"){
			SetLocalPosX(boundryLeft, wave02_Trigger.localPosition.x-0.519717f);
			SetLocalPosX(boundryRight, wave02_Trigger.localPosition.x+0.674001f);
			cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
			cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
		}else if (screenRatio=="16/9"){
			SetLocalPosX(boundryLeft, wave02_Trigger.localPosition.x-0.519717f);
			SetLocalPosX(boundryRight, wave02_Trigger.localPosition.x+0.674001f);
			cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
			cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
		}else if (screenRatio=="19.5/9"){
			SetLocalPosX(boundryLeft, wave02_Trigger.localPosition.x-0.519717f);
			SetLocalPosX(boundryRight, wave02_Trigger.localPosition.x+1.044381f);
			cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
			cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
		}
		SetPosX(waveLocation, (boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x);
			
		wave02_start=false;
		CtrlFalse();
		UIOut();
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget02();
		yield return new WaitForSeconds(0.7f);
		triggerEnemyAnim.Play("Laugh");
		AudioController.Play("EnemyLaugh");
		yield return new WaitForSeconds(1.18f);
		AudioController.Play("Switch");
		yield return new WaitForSeconds(0.32f);
		StartCoroutine(RecoverCameraTarget());
		playerCtrl.OrbDefault();
		yield return new WaitForSeconds(0.3f);
		postAnim.Play("PostDown");
		AudioController.Play("BombDoor");
		// These two barriers close the arena while the post is down. BombCutEnd moves them away
		// again.
		SetPosX(boundry01, 3.822f);
		SetPosX(boundry02, 4.586f);
		yield return new WaitForSeconds(0.31f);
		StartCoroutine(BombDown());
		cameraCtrl.Shake04();
		triggerEnemyAnim.Stop("Laugh");
		triggerEnemyAnim.Play("TriggerDown");
		triggerEnemyShadowRender.enabled=false;
		yield return new WaitForSeconds(1);
		UIIn();
		yield return new WaitForSeconds(0.5f);
		// The player stays on layer 14 for the timed bomb phase; BombCutEnd and BombCutExp set it
		// back to 10.
		playerTrans.gameObject.layer=14;
		CtrlTrue();
		timer.SendMessage("TimerShow",SendMessageOptions.DontRequireReceiver);
		timer.SendMessage("TimerTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The four bombs drop 0.4 s apart. Each is snapped to local y 0 with its shadow shown, and its
	/// landing sound plays 0.31 s later.
	/// </summary>
	public IEnumerator BombDown(){
		bomb01Anim.Play("BombDown");
		SetLocalPosY((Transform)bomb01Anim.gameObject.GetComponent(typeof(Transform)), 0);
		shadow01Render.enabled=true;
		yield return new WaitForSeconds(0.31f);
		AudioController.Play("MetalFall1");
		yield return new WaitForSeconds(0.09f);
		bomb02Anim.Play("BombDown");
		SetLocalPosY((Transform)bomb02Anim.gameObject.GetComponent(typeof(Transform)), 0);
		shadow02Render.enabled=true;
		yield return new WaitForSeconds(0.31f);
		AudioController.Play("MetalFall2");
		yield return new WaitForSeconds(0.09f);
		bomb03Anim.Play("BombDown");
		SetLocalPosY((Transform)bomb03Anim.gameObject.GetComponent(typeof(Transform)), 0);
		shadow03Render.enabled=true;
		yield return new WaitForSeconds(0.31f);
		AudioController.Play("MetalFall3");
		yield return new WaitForSeconds(0.09f);
		bomb04Anim.Play("BombDown");
		SetLocalPosY((Transform)bomb04Anim.gameObject.GetComponent(typeof(Transform)), 0);
		shadow04Render.enabled=true;
		yield return new WaitForSeconds(0.31f);
		AudioController.Play("MetalFall4");
    }
	
	/// <summary>
	/// Waits one frame after counting before checking; the fourth break stops the timer, sends the
	/// trophy message and starts BombCutEnd.
	/// </summary>
	public IEnumerator BombBroke(){
		bombNum+=1;
		yield return null;
		if (bombNum>=4){
			timer.SendMessage("TimerFalse",SendMessageOptions.DontRequireReceiver);
			timer.SendMessage("BombTimeTrophy",SendMessageOptions.DontRequireReceiver);
			StartCoroutine(BombCutEnd());
		}
	}
	
	/// <summary>
	/// Deals 70% of max HP, floored; e.g. maxHp 150 → 105. Random.Range(1,3) on ints yields 1 or 2,
	/// which picks the right- or left-side hit.
	/// </summary>
	public IEnumerator BombCutExp(){
		gl.ScreenFlash06();
		AudioController.Play("BombBigExp");
		
		int rr=UnityEngine.Random.Range(1,3);
		playerCtrl.gameObject.SendMessage("StopKeep",SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.layer=10;
		if (rr==1)
			playerCtrl.ProcessHpCutterR(Mathf.FloorToInt(hl.maxHp*0.7f));
		else
			playerCtrl.ProcessHpCutterL(Mathf.FloorToInt(hl.maxHp*0.7f));
		StartCoroutine(playerCtrl.SlowMotionTest());
		bomb01Anim.gameObject.SendMessage("Dead",SendMessageOptions.DontRequireReceiver);
		bomb02Anim.gameObject.SendMessage("Dead",SendMessageOptions.DontRequireReceiver);
		bomb03Anim.gameObject.SendMessage("Dead",SendMessageOptions.DontRequireReceiver);
		bomb04Anim.gameObject.SendMessage("Dead",SendMessageOptions.DontRequireReceiver);
		
		// Two explosions fire at once, then ten more at 0.13 s intervals: twelve in total over
		// about 1.3 s.
		BombExp();//在几个位置同时出现爆炸
		BombExp();
		for (int i=0;i<10;i++){
			BombExp();
			yield return new WaitForSeconds(0.13f);
		}
	}

	public void BombExp(){//Instantiate Explosion Prefab
		// The x offset falls in 0.02–0.62 from the bomb root, y in 0.015–0.1, and z in −0.2 to
		// 0.05.
		float x=bombRootTrans.position.x+0.32f+UnityEngine.Random.Range(-0.3f,0.3f);//范围
		float y=bombRootTrans.position.y+UnityEngine.Random.Range(0.015f,0.1f);//范围
		float z=bombRootTrans.position.z+UnityEngine.Random.Range(-0.2f,0.05f);//范围
		
		AudioController.Play("BombExp");
		
		// Each spawn is null-checked before use. Only the explosion is despawned here, after
		// 1.111111 s.
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab,new Vector3(x,y-0.015f,z+0.09f),Quaternion.Euler(0,0, 0));//生成Obj
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,new Vector3(x,y+0.14f,z-0.05f),Quaternion.Euler(35,0,0));//生成Obj
		if (magicGlowInstance!=null)
			magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
		if (bombExpInstance!=null){
			// Random.Range(0,2) yields 0 or 1, which mirrors the explosion by setting its x scale
			// to ±1.
			int	rnd=UnityEngine.Random.Range(0,2);
			if (rnd==0){
				bombExpInstance.localScale=new Vector3(1,bombExpInstance.localScale.y,bombExpInstance.localScale.z);
			}else{
				bombExpInstance.localScale=new Vector3(-1,bombExpInstance.localScale.y,bombExpInstance.localScale.z);
			}
			PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		}
		cameraCtrl.Shake04();
	}
	
	/// <summary>
	/// Two seconds after the last bomb breaks, the post is raised and both barriers are moved out
	/// of the way. Default then restores the layout and resets counters before the base guns begin
	/// firing.
	/// </summary>
	public IEnumerator BombCutEnd(){
		yield return new WaitForSeconds(2);
		postAnim.Play("PostUp");
		AudioController.Play("BombDoorOpen");
		SetPosX(boundry01, -5);
		SetLocalPosX(boundry02, -7.041f);
		Default();
		StartCoroutine(BaseGunFire());
		yield return new WaitForSeconds(1);
		timer.SendMessage("TimerHide",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.layer=10;
	}
	
	/// <summary>
	/// Guns 1 and 3 fire immediately, and gun 2 joins 2 s later.
	/// </summary>
	public IEnumerator BaseGunFire(){
		baseGun01.SendMessage("FireTrue",SendMessageOptions.DontRequireReceiver);
		baseGun03.SendMessage("FireTrue",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2);
		baseGun02.SendMessage("FireTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	public void BaseGunBroke(){
		baseGunNum+=1;
	}
	
	/// <summary>
	/// Spawns on the fence opposite the player relative to waveLocation, at ground y and a random z
	/// between the up and down fences.
	/// </summary>
	public void SpawnEnemy_W01(){
		float rndEnemy=UnityEngine.Random.value;
		if (playerTrans.position.x<=waveLocation.position.x){
			if (rndEnemy<0.9f)
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);

		}
		if (playerTrans.position.x>=waveLocation.position.x){
			if (rndEnemy<0.9f)
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Uses the same side rule as SpawnEnemy_W01, with the random value split into four quarter
	/// ranges.
	/// </summary>
	public void SpawnEnemy_W02(){
		float rndEnemy=UnityEngine.Random.value;
		if (playerTrans.position.x<=waveLocation.position.x){
			if (rndEnemy<0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.25f && rndEnemy<0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.5f && rndEnemy<0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);	
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		if (playerTrans.position.x>=waveLocation.position.x){
			if (rndEnemy<0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.25f && rndEnemy<0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.5f && rndEnemy<0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Uses the same side rule and quarter ranges as SpawnEnemy_W02.
	/// </summary>
	public void SpawnEnemy_W03(){
		float rndEnemy=UnityEngine.Random.value;
		if (playerTrans.position.x<=waveLocation.position.x){
			if (rndEnemy<0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.25f && rndEnemy<0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.5f && rndEnemy<0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);	
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		if (playerTrans.position.x>=waveLocation.position.x){
			if (rndEnemy<0.25f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.25f && rndEnemy<0.5f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else if (rndEnemy>=0.5f && rndEnemy<0.75f){
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}else{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// The comparison is &lt;=, so a player exactly at waveLocation gets a right-side spawn.
	/// </summary>
	public void SpawnFlyEnemy(){
		if (playerTrans.position.x<=waveLocation.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(flyGunEnemyPrefab,new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		else 
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(flyGunEnemyPrefab,new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
	}
	
	/// <summary>
	/// Saves progress as 22 only if the stored stage is lower, and stores nextLevelName under
	/// "LoadLevel". It despawns the public pool during the fade, then loads the "Loading" scene.
	/// </summary>
	public IEnumerator LoadLevel () {
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		if (stageProgress<22)
			ES2.Save(22,"Stage");
		ES2.Save(nextLevelName,"LoadLevel");
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Reloads scene "21" after the same fade and despawn, without saving anything.
	/// </summary>
	public IEnumerator RestartLevel () {
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("21");
	}
	
	public void Wave02(){
		wave02=true;
	}
	
	/// <summary>
	/// Uses the same per-ratio numbers as Start. The fences jump back at once, while the camera
	/// limits are only stored as targets that Update eases toward. The wave counters are zeroed so
	/// the next wave's quotas start from 0.
	/// </summary>
	public void Default(){
		spEnemy=false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled=true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;
		if (screenRatio=="3/2"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f+0.083f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f-0.083f);
		}else if (screenRatio=="4/3"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f);
		}else if (screenRatio=="16/9"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f);
		}else if (screenRatio=="19.5/9"){
			defaultPosMinX=0.407f;
			defaultPosMaxX=6.783f;
			SetPosX(boundryLeft, defaultPosMinX-0.157f-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.157f+0.5285f);
		}
		
		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
	}
	
	/// <summary>
	/// Runs the same steps as Default; it is the reset called after wave0.
	/// </summary>
	public void Default02(){
		spEnemy=false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled=true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault=true;
		if (screenRatio=="3/2"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f+0.083f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f-0.083f);
		}else if (screenRatio=="4/3"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f);
		}else if (screenRatio=="16/9"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			SetPosX(boundryLeft, defaultPosMinX-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.5285f);
		}else if (screenRatio=="19.5/9"){
			defaultPosMinX=0.407f;
			defaultPosMaxX=6.783f;
			SetPosX(boundryLeft, defaultPosMinX-0.157f-0.5285f);
			SetPosX(boundryRight, defaultPosMaxX+0.157f+0.5285f);
		}
		
		gl.totleCount=0;
		gl.killCount=0;
		gl.totleCountAdd=0;
		gl.killCountAdd=0;
	}
	
	public void PlayerAutoMove01(){
		// Walks the player to a fixed point at ground height. The false direction flag is passed
		// on to the player's own handler.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f, 0.1981766f, -0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Control is removed before the auto-walk to x 99, which lies past every fence position set
	/// here. HP is saved, and the level loads after 1 s.
	/// </summary>
	public IEnumerator NextStage(){
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99, 0.1981766f, playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);//保存一次血量
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Turns off clamping and offset so the camera can pan freely to the cutscene point at smooth
	/// 4.
	/// </summary>
	public void ChangeCameraTarget01(){
		cameraCtrl.clamp=false;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=cameraPoint01;
	}
	
	public void ChangeCameraTarget02(){
		cameraCtrl.clamp=false;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=cameraPoint02;
	}
	
	/// <summary>
	/// Restores the player target, clamping and offset at once, but raises smooth back to 5 only
	/// after 1 s, so the return pan stays gentle.
	/// </summary>
	public IEnumerator RecoverCameraTarget () {
		cameraCtrl.targetTrans=playerTrans;
		cameraCtrl.clamp=true;
		cameraCtrl.enableOffset=true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth=5;
	}
	
	public void UIIn(){
		UIAnim.Play("UIIn");
	}
	
	public void UIOut(){
		UIAnim.Play("UIOut");
	}
	
	public void CtrlTrue(){
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse(){
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}
	
	public void PassiveEnemy(){
		passiveEnemy=true;
	}
	
	/// <summary>
	/// Transform.position returns a Vector3 struct copy, so the modified copy has to be assigned
	/// back.
	/// </summary>
	static void SetPosX(Transform trans, float x){
		Vector3 pos=trans.position;
		pos.x=x;
		trans.position=pos;
	}
	
	static void SetLocalPosX(Transform trans, float x){
		Vector3 pos=trans.localPosition;
		pos.x=x;
		trans.localPosition=pos;
	}
	
	static void SetLocalPosY(Transform trans, float y){
		Vector3 pos=trans.localPosition;
		pos.y=y;
		trans.localPosition=pos;
	}
	
	/// <summary>
	/// Empty; nothing here calls it.
	/// </summary>
	public void Main () {}
}
