/*
 * Runs one river stage as a timed script. Awake spawns the chosen player outfit and caches scene
 * objects, and Start plays the intro and then raises fishWave01. Update drives the phases through
 * flags: the first fish wave hands over to the rope-enemy wave via Wave01, that wave can switch on
 * a second fish wave, and clearing every enemy starts the BossCut cutscene and the boss fight.
 * Other objects move the stage along through BossCallTrue/BossCallFalse, BossBoxClearAdd and the
 * public camera, UI and control helpers, and three box clears lead to NextStage and LoadLevel. The
 * fish phases and the boss fish share one timer pair, time02 and interval02, and every rope-enemy
 * spawn writes the shared ropeEnemyInstance field.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System;

using SmoothMoves;

[Serializable]
public class Stage17Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start and compared against the exact strings "3/2", "4/3", "16/9"
	/// and "19.5/9". Any other value matches none of the ratio branches in Start, Default and
	/// Default02, so the camera and boundary settings there keep their earlier values.
	/// </summary>
	private string screenRatio;

	public string nextLevelName;

	public bool cutStart;
	/// <summary>
	/// Phase flags polled by Update. Start raises fishWave01, Wave01 raises wave01, and the wave01
	/// branch raises fishWave02. Update lowers each one when its phase ends.
	/// </summary>
	public bool wave01;
	public bool fishWave01;
	public bool fishWave02;
	private bool nextStage;
	private bool cut01_start = true;

	private Animation UIAnim;

	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;

	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	private Transform ropeEnemyPrefab01;
	private Transform ropeEnemyPrefab02;
	private Transform ropeEnemyInstance;
	
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	
	private MovePad movePad;
	
	/// <summary>
	/// Rope-enemy spawn timer. time counts up on each wave01 frame. When it reaches interval, it is
	/// reset and interval is drawn again.
	/// </summary>
	private float time;
	private float interval = 1;
	
	/// <summary>
	/// Shared by the fishWave01, fishWave02 and bossCall branches. Whichever of them runs advances
	/// and resets the same clock, and each draws interval02 from its own range.
	/// </summary>
	private float time02;
	private float interval02 = 1;

	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;

	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	public Transform cameraPoint01;
	public Transform cameraTarget;
	public Animation cameraTargetAnim;
	
	public Transform bg01Trans;
	public Transform bg02Trans;
	
	public float bgMoveSpeed;
	
	public Transform floatTrans;
	public Animation boatAnim;
	public BoneAnimation traderAnim;
	
	/// <summary>
	/// The rope wave ends once both gl.totleCount and gl.killCount reach maxEnemyCount. When both
	/// reach triggerEnemyCount, the second fish wave starts.
	/// </summary>
	public int maxEnemyCount;
	public int triggerEnemyCount;
	
	/// <summary>
	/// This class only reads fishCount and fishCountTotle and resets fishCountTotle. The first fish
	/// wave stops when fishCountTotle reaches maxFishCount01. Both fish waves only spawn while
	/// fishCount is below 2.
	/// </summary>
	public int maxFishCount01;
	/// <summary>
	/// Delay between the marker spawn and the fish spawn at the same x, used in SpawnFish and
	/// SpawnFish_Boss.
	/// </summary>
	public float fishMarvelTime;
	public int fishCount;
	public int fishCountTotle;

	public Transform enemyCutTrans;
	public Animation enemyCutMoveAnim;
	public BoneAnimation enemyCutAnim;
	
	public Transform cutSwordTrans;
	public Animation cutSwordAnim;
	
	public Transform bossBarTrans;
	public FishBossCtrl bossCtrl;
	private bool bossCall;
	
	/// <summary>
	/// BossBoxClearAdd counts this up. Update starts NextStage when it reaches 3 and sets it back
	/// to 0 in the same frame, so one NextStage runs per three clears.
	/// </summary>
	private int bossBoxClearNum;
	
	/// <summary>
	/// Set by Default and Default02. While it is true, Update widens the camera clamp toward
	/// defaultPosMinX and defaultPosMaxX, but only on frames when the player moves horizontally.
	/// </summary>
	private bool toDefault;
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	private bool spEnemy;
	private bool passiveEnemy;

	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	private Transform eaterFishPrefab;
	private Transform eaterFishInstance;
	
	/// <summary>
	/// Marks which water-enemy threshold is next. Values 1 to 4 wait for gl.totleCount to reach 3,
	/// 9, 15 and 21, and 5 means all four have fired.
	/// </summary>
	private int waterEnemyIndex = 1;
	
	private Transform waterEfxPrefab;
	private Transform waterEfxInstance;
	
	private ScorePanel scorePanel;
	
	private AudioController thisAudio;
	
	/// <summary>
	/// killFishCount is not saved and starts at 0 in each scene. killFishTrophy mirrors the saved
	/// "KillFishTrophy" key, so the trophy is saved and announced once.
	/// </summary>
	private int killFishCount;
	private int killFishTrophy;
	
	public BossBoxRoot bossBoxRoot;
	
	private bool loadLevel;
	
	/// <summary>
	/// The saved "Stage" value, read in Start. LoadLevel and SaveStageProgress raise it to 18 but
	/// never lower it.
	/// </summary>
	private int stageProgress;
	
	public GameObject BGObj;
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
	
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	void Awake()
	{
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		// An outfit of 0 loads the plain player; any other value loads the
		// "Players/Outfit/Player_O" resource with that number appended.
		if(gl.outfit == 0)
		playerPrefabObj = (GameObject)Resources.Load("Players/Player"); else
		playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		boundry01 = (Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02 = (Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		
		// Start finds the player by the "Player" tag. This works because Start runs only after the
		// Awake calls of the scene's objects.
		Instantiate(playerPrefab, new Vector3(0.4670033f, 0.1981766f, -0.325f), Quaternion.identity);
	}
	
	/// <summary>
	/// Loads saved progress and pooled prefabs, and sets the camera's horizontal clamp for the
	/// screen ratio. Then it plays the intro on a timer: UI out, float height and shadow for the
	/// player, camera and UI back, control on, dialog 67, and finally the first fish wave.
	/// fishWave01 is raised 5.4 seconds after Start begins (0.4 + 1.0 + 0.5 + 1.0 + 2.5).
	/// </summary>
	IEnumerator Start ()
	{
		stageProgress = ES2.Load<int>("Stage");
		
		// A missing key counts as trophy not yet earned.
		if(ES2.Exists("KillFishTrophy")) killFishTrophy = ES2.Load<int>("KillFishTrophy"); else killFishTrophy = 0;
		
		screenRatio = gl.screenRatio;
	
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		ropeEnemyPrefab01 = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RopeEnemy01"];
		ropeEnemyPrefab02 = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RopeEnemy02"];
		eaterFishPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["EaterFishEnemy"];
		waterEfxPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WaterEfx"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EaterFishMarvel"];
		dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		// The first three ratios share a clamp of 0.28 to 0.64, and 19.5/9 narrows it to 0.437 to
		// 0.483. Default and Default02 later widen these through Update.
		if(screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.280f;
			cameraCtrl.maxPos.x = 0.640f;
		}
		else if(screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.280f;
			cameraCtrl.maxPos.x = 0.640f;
		}
		else if(screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.280f;
			cameraCtrl.maxPos.x = 0.640f;
		}
		else if(screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x = 0.437f;
			cameraCtrl.maxPos.x = 0.483f;
		}
		
		// River starts only when music is on and it is not already playing, so a River track still
		// playing continues uninterrupted.
		if(gl.musicTrigger == 1)
		if(!AudioController.IsPlaying("River"))
		AudioController.PlayMusic("River");
		if(gl.sfxTrigger == 1)
		AudioController.PlayAmbienceSound("Amb");
		
		// Camera following stays off until after the float and shadow messages, 1.4 seconds later.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		
		traderAnim.Play("Idle");
		
		yield return new WaitForSeconds(0.4f);
		
		playerTrans.gameObject.SendMessage("FloatHeight", floatTrans, SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.0f);
		
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.enable = true;
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.0f);
		Dialog67();
		
		yield return new WaitForSeconds(2.5f);
		fishWave01 = true;
		
		yield return new WaitForSeconds(2.5f);
		traderAnim.Play("Marvel");
		yield return new WaitForSeconds(2.0f);
		traderAnim.Play("Scare");
	}
	
	/// <summary>
	/// Switches to the Victory track and returns to River after 31 seconds. Both switches happen
	/// only when musicTrigger is 1.
	/// </summary>
	IEnumerator VictoryMusic()
	{
		if(gl.musicTrigger == 1)
		AudioController.PlayMusic("Victory");
		
		yield return new WaitForSeconds(31);
		
		if(gl.musicTrigger == 1)
		AudioController.PlayMusic("River");
	}
	
	void Update () 
	{
		// The two background tiles leapfrog. Once the camera point passes a tile's x, the other
		// tile is placed 3.035825 units ahead of it, so as LateUpdate scrolls both left, the tile
		// left behind reappears in front.
		if(cameraPoint01.position.x > bg01Trans.position.x)
		{
			Vector3 bg02Pos = bg02Trans.position;
			bg02Pos.x = bg01Trans.position.x + 3.035825f;
			bg02Trans.position = bg02Pos;
		}
		if(cameraPoint01.position.x > bg02Trans.position.x)
		{
			Vector3 bg01Pos = bg01Trans.position;
			bg01Pos.x = bg02Trans.position.x + 3.035825f;
			bg01Trans.position = bg01Pos;
		}
		
		// minPos.x drops and maxPos.x rises at 0.8 units per second until each meets its default,
		// and is then clamped there. With the 3/2 values, maxPos.x goes from 0.64 to 3.25 in about
		// 3.26 seconds of movement ((3.25 - 0.64) / 0.8). minPos.x at 0.28 is already below 0.31,
		// so it is not lowered and the later check snaps it to 0.31.
		if(toDefault && playerCtrl.movement.x != 0)
		{
			if(cameraCtrl.minPos.x > defaultPosMinX)
			cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			
			if(cameraCtrl.maxPos.x < defaultPosMaxX)
			cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			
			if(cameraCtrl.minPos.x <= defaultPosMinX)
			cameraCtrl.minPos.x = defaultPosMinX;
			
			if(cameraCtrl.maxPos.x >= defaultPosMaxX)
			cameraCtrl.maxPos.x = defaultPosMaxX;
		}
		
		if(wave01)
		{
			time += Time.deltaTime;
			// A spawn is tried once per interval. It is skipped when the quota is reached or
			// gl.enemyCount is 2 or more, and the timer resets either way, so a skipped slot waits
			// a full new interval.
			if(time >= interval)
			{
				if((gl.totleCount < maxEnemyCount) && gl.enemyCount < 2)
				{
					SpawnEnemy();
				}
				
				time = 0;
				// The int overload of Random.Range excludes its maximum, so the next interval is
				// 3, 4 or 5 seconds.
				interval = UnityEngine.Random.Range(3, 6);
			}
			
			if((gl.totleCount >= triggerEnemyCount) && (gl.killCount >= triggerEnemyCount) 
			&& !fishWave02)
			{
				fishWave02 = true;
			}
			
			// Clearing the full quota starts BossCut once. Lowering wave01 also ends fishWave02
			// later in this same frame.
			if((gl.totleCount >= maxEnemyCount) && (gl.killCount >= maxEnemyCount))
			{
				StartCoroutine(BossCut());
				wave01 = false;
			}
			
			// The checks run in order within one frame. If gl.totleCount has already passed
			// several thresholds, each of them fires in that frame, and each starts its own
			// delayed water spawn.
			if(gl.totleCount >= 3 && waterEnemyIndex == 1)
			{
				StartCoroutine(SpawnEnemyWater());
				waterEnemyIndex = 2;
			}
			if(gl.totleCount >= 9 && waterEnemyIndex == 2)
			{
				StartCoroutine(SpawnEnemyWater());
				waterEnemyIndex = 3;
			}
			if(gl.totleCount >= 15 && waterEnemyIndex == 3)
			{
				StartCoroutine(SpawnEnemyWater());
				waterEnemyIndex = 4;
			}
			if(gl.totleCount >= 21 && waterEnemyIndex == 4)
			{
				StartCoroutine(SpawnEnemyWater());
				waterEnemyIndex = 5;
			}
		}
		
		if(fishWave01)
		{
			time02 += Time.deltaTime;
			if(time02 >= interval02)
			{
				// The next interval is an int from 1 to 3 seconds.
				if(fishCountTotle < maxFishCount01 && fishCount < 2)
				{
					StartCoroutine(SpawnFish());
				}
				
				time02 = 0;
				interval02 = UnityEngine.Random.Range(1, 4);
			}
			
			// Once the quota is reached, the rope wave begins after Wave01's 2.5-second delay, and
			// fishCountTotle goes back to 0.
			if(fishCountTotle >= maxFishCount01)
			{
				fishWave01 = false;
				StartCoroutine(Wave01());
				
				fishCountTotle = 0;
			}
		}
		
		// The second fish wave has no quota, only the limit on fishCount. It tries a spawn every
		// 2.5 to 4 seconds until wave01 ends.
		if(fishWave02)
		{
			time02 += Time.deltaTime;
			if(time02 >= interval02)
			{
				if(fishCount < 2)
				{
					StartCoroutine(SpawnFish());
				}
				
				time02 = 0;
				interval02 = UnityEngine.Random.Range(2.5f, 4.0f);
			}
			
			if(!wave01) fishWave02 = false;
		}
		
		// While bossCall is true, a boss fish spawns every 0.4 to 0.7 seconds, with no count or
		// alive limit.
		if(bossCall)
		{
			time02 += Time.deltaTime;
			if(time02 >= interval02)
			{
				StartCoroutine(SpawnFish_Boss());
				
				time02 = 0;
				interval02 = UnityEngine.Random.Range(0.4f, 0.7f);
			}
		}
		
		if(bossBoxClearNum >= 3)
		{
			bossBoxClearNum = 0;
			
			StartCoroutine(NextStage());
		}
	}
	
	public void BossBoxClearAdd()
	{
		bossBoxClearNum += 1;
	}
	
	/// <summary>
	/// Moves both tiles left at bgMoveSpeed units per second. Update's leapfrog check sees these
	/// new positions on the next frame.
	/// </summary>
	void LateUpdate()
	{
		bg01Trans.Translate(Vector3.left * Time.deltaTime * bgMoveSpeed);
		bg02Trans.Translate(Vector3.left * Time.deltaTime * bgMoveSpeed);
	}
	
	/// <summary>
	/// Cutscene between the rope wave and the boss fight. Control and UI are removed, the camera
	/// follows cameraTarget's animation while the player walks to a set point, and the music fades
	/// out. The boss CutJump starts 5.33 seconds in (1.0 + 0.6 + 3.73). BossStart runs 8.32 seconds
	/// after the coroutine starts.
	/// </summary>
	IEnumerator BossCut()
	{
		yield return new WaitForSeconds(1.0f);
		
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		UIOut();
		
		ChangeCameraTarget();
		PlayerAutoMove();
		
		yield return new WaitForSeconds(0.6f);
		
		cameraTargetAnim.Play("TargetMove01");
		StartCoroutine(SpawnEnemyCut());
		
		if(gl.musicTrigger == 1)
		AudioController.StopMusic(3.5f);
		
		yield return new WaitForSeconds(3.73f);
		
		StartCoroutine(bossCtrl.CutJump());

		
		cameraTargetAnim.Play("TargetMove02");
		
		if(gl.musicTrigger == 1)
		AudioController.PlayMusic("Boss");
		
		yield return new WaitForSeconds(0.68f);
		
		// Only x is changed, so the cut enemy and the sword keep their y and z. The sword's x of
		// 0.5923 matches the water effect spawned 0.81 seconds later.
		Vector3 pos = enemyCutTrans.position;
		pos.x = 2f;
		enemyCutTrans.position = pos;
		
		float posX = 0.5923f;
		Vector3 pos2 = cutSwordTrans.position;
		pos2.x = posX;
		cutSwordTrans.position = pos2;
		cutSwordAnim.Play("Fall");
		
		AudioController.Play("EnemyDead");
		
		yield return new WaitForSeconds(0.81f);
		
		waterEfxInstance = PoolManager.Pools["GamePool"].Spawn(waterEfxPrefab,
		new Vector3(0.5923f, 0.318f, -0.673f), Quaternion.Euler(35, 0, 0));
		
		// Range(1, 3) returns 1 or 2, so the effect is mirrored on x half the time. The pool
		// despawns it 0.84 seconds after spawning.
		int randomInt = UnityEngine.Random.Range(1, 3);
		if(randomInt == 1)
		{
			Vector3 efxScale = waterEfxInstance.localScale;
			efxScale.x = -efxScale.x;
			waterEfxInstance.localScale = efxScale;
		}
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(waterEfxInstance, 0.84f);
		
		AudioController.Play("Water");
		
		yield return new WaitForSeconds(0.7f);
		
		// Only the x of obj02Sp is used; the sword keeps its current y and z.
		Vector3 obj02Sp = new Vector3(2f, 0.1907642f, -0.6557771f);
		Vector3 obj02Pos = cutSwordTrans.position;
		obj02Pos.x = obj02Sp.x;
		cutSwordTrans.position = obj02Pos;
		
		StartCoroutine(RecoverCameraTarget());
		
		BossBarIn();
		
		UIIn();
		
		yield return new WaitForSeconds(0.4f);
		
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);
		
		StartCoroutine(bossCtrl.BossStart());
	}
	
	public void Score()
	{
		// The index must be set before TotleScore runs.
		scorePanel.bossIndex = 3;
		
		scorePanel.TotleScore();
	}
	
	/// <summary>
	/// Returns the camera to the player, starts the player's victory 1 second later and the score
	/// panel 1.5 seconds after that. The panel coroutine is started on scorePanel, so its lifetime
	/// follows that object rather than this one.
	/// </summary>
	IEnumerator ScoreStart()
	{
		StartCoroutine(RecoverCameraTarget());
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(playerCtrl.Victory());
		
		yield return new WaitForSeconds(1.5f);
		
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	
	/// <summary>
	/// Ends the victory pose, shows the boss boxes, and gives back UI and control 0.84 and 1.14
	/// seconds later.
	/// </summary>
	IEnumerator ScoreFinish()
	{
		yield return new WaitForSeconds(0.4f);
		
		playerCtrl.StopVictory();
		
		StartCoroutine(bossBoxRoot.ShowBox());
		
		yield return new WaitForSeconds(0.84f);
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.3f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.5f);
	}
	
	
	public void BossCallTrue()
	{
		bossCall = true;
	}

	public void BossCallFalse()
	{
		bossCall = false;
	}


	/// <summary>
	/// 4/3 screens get a smaller scale and a further-left position, while every other ratio only
	/// sets the position. Because these positions are absolute, they also undo BossBarOut's upward
	/// shift.
	/// </summary>
	public void BossBarIn()
	{
		if(screenRatio == "4/3")
		{
			bossBarTrans.localScale = new Vector3(0.226f, 0.226f, 0.226f);
			bossBarTrans.position = new Vector3(0.450f, 3.759f, 0.031f);
		}
		else
		{
			bossBarTrans.position = new Vector3(0.647f, 3.726f, 0.031f);
		}
	}
	
	public void BossBarOut()
	{
		bossBarTrans.position += new Vector3(0f, 10f, 0f);
	}
	
	/// <summary>
	/// Both shake clips are stopped first, so the chosen shake restarts from its beginning even
	/// while either shake is playing.
	/// </summary>
	public void BoatShake01()
	{
		boatAnim.Stop("BoatShake01");
		boatAnim.Stop("BoatShake02");
		boatAnim.Play("BoatShake01");
	}


	public void BoatShake02()
	{
		boatAnim.Stop("BoatShake01");
		boatAnim.Stop("BoatShake02");
		boatAnim.Play("BoatShake02");
	}
	
	/// <summary>
	/// Places a marker at a random x inside the boundaries, inset by 0.05, and spawns the fish at
	/// the same x after fishMarvelTime. marvelInstance and eaterFishInstance hold only the latest
	/// spawn.
	/// </summary>
	IEnumerator SpawnFish()
	{
		float posX = UnityEngine.Random.Range(boundryLeft.position.x + 0.05f, boundryRight.position.x - 0.05f);
		marvelInstance = PoolManager.Pools["GamePool"].Spawn(marvelPrefab,
		new Vector3(posX, 0.266f, -0.455f), Quaternion.Euler(35, 0, 0));
		
		yield return new WaitForSeconds (fishMarvelTime);
		
		eaterFishInstance = PoolManager.Pools["Enemy"].Spawn(eaterFishPrefab,
		new Vector3(posX, -0.0210f, -0.320493f), Quaternion.identity);
		
	}
	
	/// <summary>
	/// Same as SpawnFish, plus a ChangeAtkLayer message sent one frame after the fish spawns.
	/// </summary>
	IEnumerator SpawnFish_Boss()
	{
		float posX = UnityEngine.Random.Range(boundryLeft.position.x + 0.05f, boundryRight.position.x - 0.05f);
		marvelInstance = PoolManager.Pools["GamePool"].Spawn(marvelPrefab,
		new Vector3(posX, 0.266f, -0.455f), Quaternion.Euler(35, 0, 0));
		
		yield return new WaitForSeconds (fishMarvelTime);
		
		eaterFishInstance = PoolManager.Pools["Enemy"].Spawn(eaterFishPrefab,
		new Vector3(posX, -0.0210f, -0.320493f), Quaternion.identity);
		
		yield return null;
		
		eaterFishInstance.gameObject.SendMessage("ChangeAtkLayer", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Changes only the x scale of the latest rope enemy, so it must be called right after the
	/// spawn that set ropeEnemyInstance. Every spawn here uses either -0.1360063 or 0.1360063.
	/// </summary>
	private void SetRopeEnemyScaleX(float scaleX)
	{
		Vector3 scale = ropeEnemyInstance.localScale;
		scale.x = scaleX;
		ropeEnemyInstance.localScale = scale;
	}
	
	/// <summary>
	/// Picks prefab 01 or 02 with equal chance. Within 0.2 of the left boundary the scale is
	/// negative, within 0.2 of the right it is positive, and between them a coin flip decides. With
	/// 4/3 Default boundaries of -0.2185 and 3.7785, x is drawn from -0.1685 to 3.7285. x up to
	/// -0.0185 gets the negative scale, and x from 3.5785 gets the positive one.
	/// </summary>
	public void SpawnEnemy()
	{
		float num = UnityEngine.Random.value;
		if(num < 0.5f)
		{
			float posX = UnityEngine.Random.Range(boundryLeft.position.x + 0.05f, boundryRight.position.x - 0.05f);
			ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab01, 
			new Vector3(posX, 0.9088596f, 0.1132165f), Quaternion.identity);
			if(posX <= boundryLeft.position.x + 0.2f)
			{
				SetRopeEnemyScaleX(-0.1360063f);
			}
			else if(posX >= boundryRight.position.x - 0.2f)
			{
				SetRopeEnemyScaleX(0.1360063f);
			}
			else
			{
				float num2 = UnityEngine.Random.value;
				if(num2 < 0.5f)
				{
					SetRopeEnemyScaleX(-0.1360063f);
				}
				else
				{
					SetRopeEnemyScaleX(0.1360063f);
				}
			}
		}
		else
		{
			float posX = UnityEngine.Random.Range(boundryLeft.position.x + 0.05f, boundryRight.position.x - 0.05f);
			ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab02, 
			new Vector3(posX, 0.9088596f, 0.1132165f), Quaternion.identity);
			if(posX <= boundryLeft.position.x + 0.2f)
			{
				SetRopeEnemyScaleX(-0.1360063f);
			}
			else if(posX >= boundryRight.position.x - 0.2f)
			{
				SetRopeEnemyScaleX(0.1360063f);
			}
			else
			{
				float num2 = UnityEngine.Random.value;
				if(num2 < 0.5f)
				{
					SetRopeEnemyScaleX(-0.1360063f);
				}
				else
				{
					SetRopeEnemyScaleX(0.1360063f);
				}
			}
		}
	}
	
	/// <summary>
	/// Waits 1 second and always uses prefab 01 with SpawnEnemy's edge rule. It sends Water one
	/// frame after the spawn, to whatever ropeEnemyInstance holds by then.
	/// </summary>
	IEnumerator SpawnEnemyWater()
	{
		yield return new WaitForSeconds (1);
		
		float posX = UnityEngine.Random.Range(boundryLeft.position.x + 0.05f, boundryRight.position.x - 0.05f);
		ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab01, 
		new Vector3(posX, 0.9088596f, 0.1132165f), Quaternion.identity);
		if(posX <= boundryLeft.position.x + 0.2f)
		{
			SetRopeEnemyScaleX(-0.1360063f);
		}
		else if(posX >= boundryRight.position.x - 0.2f)
		{
			SetRopeEnemyScaleX(0.1360063f);
		}
		else
		{
			float num2 = UnityEngine.Random.value;
			if(num2 < 0.5f)
			{
				SetRopeEnemyScaleX(-0.1360063f);
			}
			else
			{
				SetRopeEnemyScaleX(0.1360063f);
			}
		}
		
		yield return null;
		
		ropeEnemyInstance.gameObject.SendMessage("Water", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Fixed x of 0.778, the same x at which ShowEnemyCut places the cut enemy. Cut is sent one
	/// frame after the spawn.
	/// </summary>
	IEnumerator SpawnEnemyCut()
	{
		ropeEnemyInstance = PoolManager.Pools["GamePool"].Spawn(ropeEnemyPrefab01, 
		new Vector3(0.778f, 0.9088596f, 0.1132165f), Quaternion.identity);
		
		SetRopeEnemyScaleX(0.1360063f);
		
		yield return null;
		
		ropeEnemyInstance.gameObject.SendMessage("Cut", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Jump, landing and roar on a timer. The landing sound comes at 0.61 seconds and the roar
	/// sound at 1.69 seconds (0.61 + 0.7 + 0.38).
	/// </summary>
	IEnumerator ShowEnemyCut()
	{
		Vector3 pos = enemyCutTrans.position;
		pos.x = 0.778f;
		enemyCutTrans.position = pos;
		
		enemyCutMoveAnim.Play("Jump");
		enemyCutAnim.Play("Jump");
		AudioController.Play("EnemyJump");
		
		yield return new WaitForSeconds (0.61f);
		
		enemyCutAnim.Play("JumpBuffter");
		AudioController.Play("FallGround");
		
		yield return new WaitForSeconds (0.7f);
		
		enemyCutAnim.Play("Roar");
		
		yield return new WaitForSeconds (0.38f);
		
		AudioController.Play("EnemyRoar");
	}
	
	/// <summary>
	/// Delay between the end of the first fish wave and the rope wave.
	/// </summary>
	IEnumerator Wave01()
	{
		yield return new WaitForSeconds (2.5f);
		
		wave01 = true;
	}
	
	/// <summary>
	/// The 30th kill saves the trophy and shows hint 5. Later kills skip this because
	/// killFishTrophy is then 1, and so do all kills in any scene where the saved key was already
	/// 1.
	/// </summary>
	public void KillFishCountAdd()
	{
		killFishCount += 1;
		
		if(killFishCount >= 30 && killFishTrophy != 1)
		{
			killFishTrophy = 1;
			ES2.Save<int>(killFishTrophy, "KillFishTrophy");
			gl.ShowTrophyHint(5);
		}
	}
	
	/// <summary>
	/// Marks loadLevel, starts the fade, saves section and stage progress, picks the bonus scene
	/// name, clears PublicPool and loads the "Loading" scene. The whole coroutine takes 0.4
	/// seconds.
	/// </summary>
	IEnumerator LoadLevel()
	{
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		if(!ES2.Exists("Section04Done")) ES2.Save<int>(1, "Section04Done");
		
		if(stageProgress < 18) ES2.Save<int>(18, "Stage");
		
		int randomNum;
		
		// The first time, the bonus is picked at random as 1 or 2. After that, the stored value
		// flips each call: a stored 1 writes "Bonus2" and stores 2, and a stored 2 writes "Bonus1"
		// and stores 1.
		if(!ES2.Exists("BonusLevel")) randomNum = UnityEngine.Random.Range(1 , 3); else randomNum = ES2.Load<int>("BonusLevel");
		
		if(randomNum == 1)
		{
			ES2.Save<int>(2, "BonusLevel");
			ES2.Save<string>("Bonus2", "LoadLevel");
		}
		else
		{
			ES2.Save<int>(1, "BonusLevel");
			ES2.Save<string>("Bonus1", "LoadLevel");
		}
		
		yield return new WaitForSeconds (0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds (0.1f);
		
		
		Application.LoadLevel("Loading");
	}
	
	public void SaveStageProgress()
	{
		if(stageProgress < 18) ES2.Save<int>(18, "Stage");
	}
	
	/// <summary>
	/// Reloads scene "17" with the same fade and pool clearing as LoadLevel, but saves no progress.
	/// </summary>
	IEnumerator RestartLevel()
	{
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds (0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds (0.1f);
		
		
		Application.LoadLevel("17");
	}
	
	/// <summary>
	/// Shows the finger and arrow hints, sets the camera's target limits for the ratio and starts
	/// Update's widening. It moves the side boundaries 0.5285 outside those limits, pulled 0.083
	/// back inward on 3/2.
	/// </summary>
	public void Default()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
	
		toDefault = true;
		
		if(screenRatio == "3/2")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.25f;
			
			// With 3/2 values, the left boundary is 0.31 - 0.5285 + 0.083 = -0.1355 and the right
			// is 3.25 + 0.5285 - 0.083 = 3.6955.
			float posX = defaultPosMinX - 0.5285f + 0.083f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "4/3")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.25f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "16/9")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 3.25f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.467f;
			defaultPosMaxX = 3.093f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		
		// Zeroing GameLogic's counters restarts the wave01 quota from this call. waterEnemyIndex
		// is not reset, so thresholds that already fired do not fire again.
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	/// <summary>
	/// Same as Default, but the right limit goes out to 7, giving a right boundary of 7.5285, or
	/// 7.4455 on 3/2. On 19.5/9 the right limit stays at 3.093.
	/// </summary>
	public void Default02()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
	
		toDefault = true;
		
		if(screenRatio == "3/2")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 7f;
			
			float posX = defaultPosMinX - 0.5285f + 0.083f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "4/3")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 7f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "16/9")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 7f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		else if(screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.467f;
			defaultPosMaxX = 3.093f;
			
			float posX = defaultPosMinX - 0.5285f;
			Vector3 pos = boundryLeft.position;
			pos.x = posX;
			boundryLeft.position = pos;
			
			float posX02 = defaultPosMaxX + 0.5285f;
			Vector3 pos02 = boundryRight.position;
			pos02.x = posX02;
			boundryRight.position = pos02;
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	public void PlayerAutoMove()
	{
		// The target's y and z equal the player's spawn point in Awake, and false is sent as the
		// direction flag.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.1909474f, 0.1981766f, -0.325f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Waits 8 seconds after the third box clear, removes UI and control, sends CutThruTrue and
	/// SaveHp to the player, and starts LoadLevel 2.5 seconds later.
	/// </summary>
	IEnumerator NextStage()
	{
		yield return new WaitForSeconds(8.0f);
		
		UIOut();
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(2.5f);
		
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Drops clamp and offset and sets smoothing to 4 so the camera follows the given target
	/// outside the player's limits. RecoverCameraTarget undoes all three.
	/// </summary>
	public void ChangeCameraTarget()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraTarget;
	}
	
	public void ChangeCameraTargetBoss()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = (Transform)((GameObject)bossCtrl.gameObject).GetComponent(typeof(Transform));
	}
	
	/// <summary>
	/// Clamp and offset come back at once, but smoothing stays at 4 for one more second before
	/// returning to 5.
	/// </summary>
	IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;

		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;

		yield return new WaitForSeconds(1.0f);

		cameraCtrl.smooth = 5;
	}
	
	public void UIIn()
	{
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
	
	public void PassiveEnemy()
	{
		passiveEnemy = true;
	}
	
	/// <summary>
	/// KO effect with slow motion: BG2 and BG3 are hidden, the KO overlay is scaled for the ratio,
	/// and the game runs at 0.15 speed while the text flashes in, shakes and leaves. Everything is
	/// then restored, and slow motion is allowed again one frame later.
	/// </summary>
	IEnumerator KOBG()
	{
		playerCtrl.SlowMotionStop();
		yield return null;
		
		playerCtrl.canSlowMotionFalse();
		
		BG2Obj.SetActive(false);
		BG3Obj.SetActive(false);
		
		KOObj.SetActiveRecursively(true);
		
		if(gl.screenRatio == "16/9" || gl.screenRatio == "3/2")
		KOBGTrans.localScale = new Vector3(0.181658f, 0.181658f, 0.181658f); else
		if(gl.screenRatio == "19.5/9")
		KOBGTrans.localScale = new Vector3(0.22f, 0.181658f, 0.181658f); else
		if(gl.screenRatio == "4/3")
		KOBGTrans.localScale = new Vector3(0.181658f, 0.222681f, 0.181658f);
		
		// At a timeScale of 0.15, each WaitForSeconds below is stretched: 0.01 lasts about 0.067
		// seconds of real time and 0.4 about 2.7 seconds. Raising UIOut's speed to 7 makes it play
		// at 1.05 times its normal real-time pace.
		Time.timeScale = 0.15f;
		UIAnim["UIOut"].speed = 7f;
		
		flashRender.enabled = true;
		flashSprite.color = new Color(0f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(0f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		
		text01Render.enabled = true;
		text02Render.enabled = true;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		
		text01Trans.localPosition = new Vector3(-0.102f, -0.016f, -0.029f);
		text02Trans.localPosition = new Vector3(0.100f, 0.049f, -0.029f);
		
		yield return new WaitForSeconds(0.04f);
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		
		yield return new WaitForSeconds(0.4f);
		
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		
		yield return new WaitForSeconds(0.02f);
		
		flashRender.enabled = true;
		flashSprite.color = new Color(0f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		
		KOObj.SetActiveRecursively(false);
		BG2Obj.SetActive(true);
		BG3Obj.SetActive(true);
		
		// Both values must go back to 1 here, or the rest of the game would stay slowed and UIOut
		// sped up.
		Time.timeScale = 1f;
		UIAnim["UIOut"].speed = 1f;
		
		yield return null;
		
		playerCtrl.canSlowMotionTrue();
	}
	
	/// <summary>
	/// Only when gl.canDialog is set: spawns the dialog at a fixed point, sends message 67 and
	/// ZoomR, and has the pool despawn it after 5 seconds.
	/// </summary>
	void Dialog67()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,
			new Vector3(0.7039986f, 0.3245008f, -0.2441872f), Quaternion.Euler(35, 0, 0));
			
			dialogInstance.SendMessage("Msg", 67, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 5f);
		}
	}
}
