/*
 * Runs one stage: it creates the player, fences the playable area per screen ratio, and advances
 * through phases as the player walks right. Crossing the first trigger plays a roar cutscene and
 * then a wave of regular enemies plus one big enemy. Crossing the second trigger plays a boss
 * intro and then a second enemy wave. After ScoreFinish, the player walks to an exit x and the
 * next level loads. Update reads the wave flags and the GameLogic counters every frame, and the
 * coroutines flip those flags when each scripted sequence ends. Awake must create the player
 * before Start looks it up by tag.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class Stage05Flow : MonoBehaviour {

	/// <summary>
	/// Copied from gl in Start and compared against exactly "3/2", "4/3", "16/9" and "19.5/9". Any
	/// other string matches no branch, so the camera clamp and boundaries keep whatever values they
	/// had.
	/// </summary>
	private string		screenRatio;
	
	public string			nextLevelName;
	/// <summary>
	/// Phase counter polled by Update: 1 arms the first trigger and 2 arms the boss trigger. It
	/// becomes 0 once wave two is cleared. Nothing here gives it a starting value, so that comes
	/// from the Inspector.
	/// </summary>
	public int				wave;
	/// <summary>
	/// True while that wave's enemies are being spawned. Set by Cut01, ShowBoss or the
	/// Wave01/Wave02 entry points, and cleared by Update when the kill targets are met.
	/// </summary>
	public bool				wave01				=	false;
	public bool				wave02				=	false;
	/// <summary>
	/// Armed by ScoreFinish. Update then waits for the player to reach the exit x, starts NextStage
	/// and clears the flag so the exit runs once.
	/// </summary>
	private bool			nextStage			=	false;
	/// <summary>
	/// One-shot guard: cleared the first time the wave is set up, so the arena resize and cutscene
	/// are not repeated on later frames.
	/// </summary>
	private bool			wave01_start		=	true;
	private bool			wave02_start		=	true;
	
	private Animation		UIAnim;
	
	public GameObject		fingerObj;
	public GameObject		fadeObj;
	
	//player
	private GameObject		playerPrefabObj;
	private Transform		playerPrefab;
	private Transform		playerTrans;
	private PlayerCtrl_Touch		playerCtrl;
	
	//enemy
	private Transform		enemy01Prefab;
	private Transform		enemyBigPrefab;
	private Transform		enemyInstance;

	//friend
	private Transform		friendPrefab;
	private Transform		friendInstance01;
	private Transform		friendInstance02;
	
	//bird
	private Transform		birdPrefab;
	private Transform		birdInstance;
	private Transform		birdSpawnPoint;
	/// <summary>
	/// Update stops the burst at 6 birds. The count is never reset, so the burst happens once per
	/// scene.
	/// </summary>
	private int				birdNum;
	private bool			spawnBird			=	false;
	private float			birdTime;
	/// <summary>
	/// The first bird appears 0.1 s after spawning is enabled; after each bird the gap is re-rolled
	/// between 0.1 and 0.2 s.
	/// </summary>
	private float			birdTimeInterval	=	0.1f;
	
	private CameraCtrl		cameraCtrl;
	private GameLogic		gl;
	private MovePad			movePad;
	
	/// <summary>
	/// Shared spawn-tick accumulator for both waves; enemies are considered every 0.3 s rather than
	/// every frame.
	/// </summary>
	public float			time;
	
	public Transform		cameraPoint00;
	public Transform		cameraPoint01;
	public AutoBossCtrl		autoBossCtrl;
	public Transform		bossTrans;
	public Transform		bossBarTrans;
	private Transform		boundryLeft;
	private Transform		boundryRight;
	private Transform		boundryUp;
	private Transform		boundryDown;
	private Transform		boundry01;
	private Transform		boundry02;
	private Transform		wave01_Trigger;
	private Transform		wave02_Trigger;
	private Collider		wave01R_Collider;
	private Collider		wave02L_Collider;
	private Collider		wave02R_Collider;
	public Transform		wave01Location;
	public Transform		wave02Location;
	public Transform		waveSpawnL;
	public Transform		waveSpawnR;
	public BoneAnimation	cutEnemyAnim;
	
	
	private AudioController		thisAudio;
	
	/// <summary>
	/// Makes WhenAutoMoveOver hand back control only for the opening walk-in; later calls do
	/// nothing.
	/// </summary>
	private bool			levelStart			=	true;
	/// <summary>
	/// Cleared inside ShowBoss before its first yield, so the boss intro is not started again on
	/// the next frame while the player stays past the trigger.
	/// </summary>
	private bool			showBoss			=	true;
	
	//dialog
	private Transform		dialogPrefab;
	private Transform		dialogInstance;
	/// <summary>
	/// The first regular enemy of wave one becomes the speaker for Dialog20.
	/// </summary>
	private bool			dialog01			=	true;
	private Transform		dialog01Trans;
	
	/// <summary>
	/// Saved progress read in Start; LoadLevel and SaveStageProgress only ever raise it to 6, never
	/// lower it.
	/// </summary>
	private int				stageProgress;
	
	public BossBoxRoot		bossBoxRoot;
	
	//KO
	public GameObject		BGObj;
	public GameObject		KOObj;
	public Animation		KOAnim;
	public Renderer			text01Render;
	public Renderer			text02Render;
	public Transform		text01Trans;
	public Transform		text02Trans;
	public Renderer			flashRender;
	public tk2dSprite		flashSprite;
	public Transform		KOBGTrans;

	// Use this for initialization
	public void Awake () {
		// The audio controller is found by the "Audio" tag, so a tagged object must exist in the
		// scene.
		thisAudio 	=	(AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		
		// GameLogic must sit on this same GameObject. Outfit 0 loads the default player; any other
		// value builds the path, e.g. outfit 3 loads "Players/Outfit/Player_O3".
		gl 			= 	(GameLogic)GetComponent(typeof(GameLogic));
		if (gl.outfit == 0)
			playerPrefabObj 	= 	(GameObject)Resources.Load("Players/Player");	
		else
			playerPrefabObj 	= 	(GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
			
		playerPrefab						=	(Transform)playerPrefabObj.GetComponent(typeof(Transform));

		cameraCtrl							=	(CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		movePad								=	(MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		UIAnim								=	(Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		// The boundary objects are found by name. Their localPosition x is rewritten for every
		// phase to fence the fight area, and spawns use their world positions.
		boundryLeft							=	(Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight						=	(Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp							=	(Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown							=	(Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		birdSpawnPoint						=	(Transform)GameObject.Find("BirdSpawnPoint").GetComponent(typeof(Transform));
	

		boundry01							=	(Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02							=	(Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		wave01_Trigger						=	(Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger						=	(Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		
		// The player is created here so that Start, which runs later, can find it through the
		// "Player" tag.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.3698469f), Quaternion.identity);
		
	}
	
	public IEnumerator Start () 
	{
		// ES2 reads the saved "Stage" value used by the progress checks in LoadLevel and
		// SaveStageProgress.
		stageProgress						= 	ES2.Load<int>("Stage");
		
		screenRatio							=	gl.screenRatio;
		
		playerTrans							=	(Transform)	GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl							=	(PlayerCtrl_Touch)	playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch));

		enemy01Prefab						=	(Transform)PoolManager.Pools["Enemy"].prefabs["Enemy01"];
		enemyBigPrefab						=	(Transform)PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
		
		birdPrefab							=	(Transform)PoolManager.Pools["GamePool"].prefabs["Bird"];
		
		dialogPrefab						=	(Transform)PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		
		
		// Opening arena for the whole walk. For 19.5/9 the camera clamp is narrower (0.457 to
		// 3.133, a width of 2.676 against 2.99 for the others), and the camera root is also
		// shifted 0.157 right.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.67974f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.73418f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x				=	0.457f;
			cameraCtrl.maxPos.x				=	3.133f;
			boundryLeft.localPosition		=	new Vector3(-13.686f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
			cameraCtrl.gameObject.transform.position	+= new Vector3(0.157f, 0f, 0);
		}
		
		
		if (gl.musicTrigger == 1)
			AudioController.PlayMusic("Wall");

		// Ambience starts only when sound effects are on and it is not already playing, so a
		// running loop is not restarted.
		if (gl.sfxTrigger == 1 && AudioController.IsPlaying("Amb") == false)
			AudioController.PlayAmbienceSound("Amb");		

		AudioController.Play("FireAmbLoop");		
		
		// UI slides out, the player is sent walking 0.4 s later, and the UI returns after another
		// 0.4 s.
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		yield return new WaitForSeconds(0.4f);
		
		UIAnim.Play("UIIn");
		
		// The cutscene enemy idles until Cut01 plays its roar.
		cutEnemyAnim.Play("Idle");
	}

	public IEnumerator VictoryMusic () 
	{
		// Victory music lasts 31 s before the stage track returns. musicTrigger is checked again
		// after the wait, so music switched off meanwhile stays off.
		if (gl.musicTrigger == 1)
	    	AudioController.PlayMusic("Victory");

		yield return new WaitForSeconds(31f);
	    
	    if (gl.musicTrigger == 1)
			AudioController.PlayMusic("Wall");		
	}
	
	public void WhenAutoMoveOver ()
	{
		if (levelStart)
		{
			// The cut-through state ends and the move pad is enabled once the opening walk
			// finishes.
			playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			
			levelStart	=	false;
		}
	}
	
	public void Update () 
	{
		// Bird burst: each bird spawns at the spawn point with up to ±0.3 random x and returns to
		// the pool after 3 s.
		if (spawnBird)
		{
			birdTime += Time.deltaTime;
			
			if (birdTime >= birdTimeInterval)
			{
				birdInstance = (Transform)PoolManager.Pools["GamePool"].Spawn(birdPrefab, 
				                   birdSpawnPoint.position + new Vector3(Random.Range(-0.3f, 0.3f), 0,0), 
				                   Quaternion.identity);
				
				PoolManager.Pools["GamePool"].Despawn(birdInstance, 3);
				birdNum++;
				
				birdTimeInterval	=	Random.Range(0.1f, 0.2f);
				
				birdTime	=	0;
			}
			
			if (birdNum >= 6)
				spawnBird	=	false;
		}
		
		//wave01
		if (wave == 1 && wave01 == false && wave02 == false && wave01_start == true)
		{
			// Fires once: it needs wave 1, no active wave and wave01_start still set. Passing the
			// trigger's x starts the first encounter.
			if (playerTrans.position.x >= wave01_Trigger.position.x)
			{
				wave02								=	false;
				// The arena shrinks for the fight; for 3/2 the camera x clamp becomes 0.343 to
				// 1.298.
				if (screenRatio == "3/2")
				{
					cameraCtrl.minPos.x				=	0.3430722f;
					cameraCtrl.maxPos.x				=	1.297857f;
					boundryLeft.localPosition		=	new Vector3(-13.58939f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-11.77151f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "4/3")
				{
					cameraCtrl.minPos.x				=	0.3430722f;
					cameraCtrl.maxPos.x				=	1.297857f;
					boundryLeft.localPosition		=	new Vector3(-13.67239f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-11.68851f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "16/9")
				{
					cameraCtrl.minPos.x				=	0.3430722f;
					cameraCtrl.maxPos.x				=	1.297857f;
					boundryLeft.localPosition		=	new Vector3(-13.67239f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-11.68851f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "19.5/9")
				{
					cameraCtrl.minPos.x				=	0.5000722f;
					cameraCtrl.maxPos.x				=	1.140857f;
					boundryLeft.localPosition		=	new Vector3(-13.67239f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-11.68851f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				// The wave centre is the midpoint of the two boundaries. With left at 1.0 and
				// right at 3.0: (3.0 - 1.0) / 2 + 1.0 = 2.0. The spawn methods compare the
				// player's x to this point to pick a side.
				wave01Location.position			=	new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, wave01Location.position.y, wave01Location.position.z);
				
				StartCoroutine(SpawnBirds());
				
				wave01_start	=	false;
				// Enemies wait: wave01 is only set true at the end of Cut01, so nothing spawns
				// during the cutscene.
				StartCoroutine(Cut01());
			}
		}

		if (wave01 == true)
		{
			time	+= Time.deltaTime;
			// Each 0.3 s tick can add one regular enemy, capped at 4 spawned in total and fewer
			// than 2 per enemyCount. It can also add the single big enemy.
			if (time >= 0.3f)
			{
				if (gl.totleCount < 4 && gl.enemyCount < 2)
					SpawnEnemy_W01();
				
				if (gl.totleCountBig < 1 && gl.enemyCountBig < 1)
					SpawnEnemyBig();
					
				time = 0;
			}
	
			// The wave is cleared only when all 4 regular enemies and the big one are both spawned
			// and killed. The phase then moves to 2, and Default reopens the arena and zeroes the
			// regular counters for wave two.
			if (gl.totleCount >= 4 && gl.killCount >= 4 && gl.totleCountBig >= 1 && gl.killCountBig >= 1)
			{
				if (wave01 == true && wave == 1)
					wave = 2;
					
				wave01		=	false;
				
				Default();
			}		
		}
		
		
		//wave02
		if (wave == 2 && wave01 == false && wave02 == false && wave02_start == true 
			&& showBoss == true)
		{
			// Boss trigger: it needs wave 2, no active wave and showBoss still set. The coroutine
			// clears showBoss synchronously.
			if (playerTrans.position.x >= wave02_Trigger.position.x)
				StartCoroutine(ShowBoss());
		}
		
		if (wave02 == true)
		{
			// One-time arena setup on the first frame that wave02 is true (set at the end of
			// ShowBoss). It narrows the camera to 2.171 to 2.671 for most ratios.
			if (wave02_start == true)
			{
				if (screenRatio == "3/2")
				{
					cameraCtrl.minPos.x				=	2.171468f;
					cameraCtrl.maxPos.x				=	2.670677f;
					boundryLeft.localPosition		=	new Vector3(-11.74472f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-10.39006f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "4/3")
				{
					cameraCtrl.minPos.x				=	2.171468f;
					cameraCtrl.maxPos.x				=	2.670677f;
					boundryLeft.localPosition		=	new Vector3(-11.82772f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-10.30706f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "16/9")
				{
					cameraCtrl.minPos.x				=	2.171468f;
					cameraCtrl.maxPos.x				=	2.670677f;
					boundryLeft.localPosition		=	new Vector3(-11.82772f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-10.30706f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				else
				if (screenRatio == "19.5/9")
				{
					cameraCtrl.minPos.x				=	2.328468f;
					cameraCtrl.maxPos.x				=	2.513677f;
					boundryLeft.localPosition		=	new Vector3(-11.82772f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
					boundryRight.localPosition		=	new Vector3(-10.30706f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				}
				wave02Location.position			=	new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, wave02Location.position.y, wave02Location.position.z);
				
				wave02_start		=	false;
			}
			
			time	+= Time.deltaTime;
			if (time >= 0.3f)
			{
				// Wave two uses regular enemies only: 5 in total, fewer than 2 at a time.
				if (gl.totleCount < 5 && gl.enemyCount < 2)
					SpawnEnemy_W02();
					
				time = 0;
			}
								
			// Once 5 regular enemies are killed, wave becomes 0, and none of the Update branches
			// that read the phase fire again.
			if (gl.totleCount >= 5 && gl.killCount >= 5)
			{
				if (wave02 == true && wave == 2)
					wave = 0;
					
				wave02		=	false;
			}		
		}
		
		if (nextStage == true)
		{
			// Exit x. Once passed, NextStage auto-walks the player off and loads the next level.
			if (playerTrans.position.x >= 3.696381f)
			{
				StartCoroutine(NextStage());
				nextStage	=	false;
			}
		}
	}
		
	
	/// <summary>
	/// Boss intro timeline: the boss launch starts at once. At 0.5 s the camera moves to
	/// cameraPoint01, at 1.0 s the boss line appears, and at 4.0 s the health bar comes in, the
	/// camera returns, UI and input come back, and wave two begins.
	/// </summary>
	public virtual IEnumerator ShowBoss () 
	{
		StartCoroutine(autoBossCtrl.Launch());

		UIOut();
		CtrlFalse();

		showBoss				=	false;
		
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget01();

		yield return new WaitForSeconds(0.5f);
		Dialog21();
		
		yield return new WaitForSeconds(3f);
		BossBarIn();
		StartCoroutine(RecoverCameraTarget());
			
	    UIIn();
		
		CtrlTrue();
		
		wave02							= true;
	}
	
	
	public void Dialog21 () 
	{
		// The boss line (message 21) is parented to the boss so it follows it, and it is pooled
		// back after 2.5 s. It is skipped entirely when dialogs are turned off.
		if (gl.canDialog == true)
		{
			dialogInstance						=	(Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, bossTrans.position + new Vector3(-0.008227f, 0.1841657f, 0.0519191f), Quaternion.Euler(35f,0,0), bossTrans);
			dialogInstance.SendMessage("Msg", 21, SendMessageOptions.DontRequireReceiver);
			dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
		}
	}
													
	public virtual IEnumerator Dialog20 () 
	{
		if (gl.canDialog == true)
		{
			yield return new WaitForSeconds(2f);
			
			if (dialog01Trans.gameObject.active == true && ((ShareAttr)dialog01Trans.gameObject.GetComponent(typeof(ShareAttr))).hp > 0)
			{
				// The bubble is offset left (-0.151) when the speaker stands right of the player,
				// and slightly right (+0.05) otherwise.
				if (dialog01Trans.position.x > playerTrans.position.x)
				{
					dialogInstance						=	(Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialog01Trans.position + new Vector3(-0.151249f, 0.146823f, 0.0635786f), Quaternion.Euler(35f,0,0), dialog01Trans);
					dialogInstance.SendMessage("Msg", 20, SendMessageOptions.DontRequireReceiver);
					dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
					
					PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
				}
				else
				{
					dialogInstance						=	(Transform)PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, dialog01Trans.position + new Vector3(0.05f, 0.146823f, 0.0635786f), Quaternion.Euler(35f,0,0), dialog01Trans);
					dialogInstance.SendMessage("Msg", 20, SendMessageOptions.DontRequireReceiver);
					dialogInstance.SendMessage("ZoomR", SendMessageOptions.DontRequireReceiver);
					
					PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 2.5f);
				}
			}
			
		}
	}
			
			
						
	
	
	/// <summary>
	/// Enemies enter from the side away from the player: a player at or left of the wave centre
	/// gets a spawn on the right boundary. Depth z is random between the up and down boundaries,
	/// and y is the fixed ground height.
	/// </summary>
	public void SpawnEnemy_W01 ()
	{
		//sepearte two side
		if (playerTrans.position.x <= wave01Location.position.x)
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		
		if (playerTrans.position.x >= wave01Location.position.x)
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			
		// Only the first spawned enemy becomes the speaker; the flag is cleared so later spawns do
		// not start Dialog20.
		if (dialog01 == true)
		{
			dialog01Trans 	=	enemyInstance;
			dialog01		=	false;
			StartCoroutine(Dialog20());
		}			
	}

	/// <summary>
	/// Same side rule as the regular spawn. The spawned enemy is then given 120 hp through a SetHp
	/// message.
	/// </summary>
	public void SpawnEnemyBig ()
	{
		if (playerTrans.position.x <= wave01Location.position.x)
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		else
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemyBigPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);	
		
		enemyInstance.SendMessage("SetHp", 120 ,SendMessageOptions.DontRequireReceiver);
	}
	
	public void SpawnEnemy_W02 () 
	{
		if (playerTrans.position.x <= wave02Location.position.x)
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		
		if (playerTrans.position.x >= wave02Location.position.x)
			enemyInstance	=	(Transform)PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);			
	}
	
	/// <summary>
	/// Fades out, raises saved progress to 6 if lower, and stores nextLevelName under "LoadLevel".
	/// After 0.4 s it opens the "Loading" scene, which can read that key.
	/// </summary>
	public IEnumerator LoadLevel () 
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		if (stageProgress < 6)
			ES2.Save(6, "Stage");

		ES2.Save(nextLevelName, "LoadLevel");

	yield return new WaitForSeconds(0.4f);

		Application.LoadLevel("Loading");
	}
	
	
	public void SaveStageProgress ()
	{
		if (stageProgress < 6)
			ES2.Save(6, "Stage");
	}
			
	/// <summary>
	/// Reloads the scene named "5" after the same 0.4 s fade.
	/// </summary>
	public IEnumerator RestartLevel () 
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel("5");
	}
		
		
	
    /// <summary>
    /// Restores the opening arena values (without the 19.5/9 camera shift, since that was already
    /// applied in Start), plays the finger hint, and zeroes the regular enemy counters for the next
    /// wave.
    /// </summary>
    public virtual void Default() 
    { 
    	fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
    	
    	if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.67974f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.73418f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x				=	0.457f;
			cameraCtrl.maxPos.x				=	3.133f;
			boundryLeft.localPosition		=	new Vector3(-13.686f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		
		
		//set
		gl.totleCount	=	0;
		gl.killCount	=	0;
    }
    
    
    /// <summary>
    /// Same reset as Default but after a 1 s delay; ScoreFinish starts it without waiting for it.
    /// </summary>
    public IEnumerator Default02()
    {
		yield return new WaitForSeconds(1f);
		
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
    	if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.67974f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.73418f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x				=	0.3f;
			cameraCtrl.maxPos.x				=	3.29f;
			boundryLeft.localPosition		=	new Vector3(-13.76274f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		else
		if (screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x				=	0.457f;
			cameraCtrl.maxPos.x				=	3.133f;
			boundryLeft.localPosition		=	new Vector3(-13.686f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
			boundryRight.localPosition		=	new Vector3(-9.65118f, boundryRight.localPosition.y, boundryRight.localPosition.z);
		}
		
		//set
		gl.totleCount	=	0;
		gl.killCount	=	0;
    }    


	
	
    /// <summary>
    /// Entry points that start a wave's spawning directly, skipping the trigger and cutscene.
    /// </summary>
    public void Wave01 () { wave01 = true; }
    public void Wave02 () { wave02 = true; }
	
	public IEnumerator SpawnBirds()
	{
		// The bird burst starts 1 to 2.5 s after the first trigger.
		float delay						=	Random.Range(1f,2.5f);
		yield return new WaitForSeconds(delay);
		
		spawnBird						=	true;
	}	
	
	
	
	/// <summary>
	/// Cutscene timeline: input and UI go off at once, and the camera moves to cameraPoint00 at 0.5
	/// s. The roar plays at 1.4 s and its sound at 1.77 s. The camera returns at 3.4 s, and at 3.9
	/// s the cutscene enemy is destroyed and wave one begins.
	/// </summary>
	public IEnumerator Cut01 () 
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget00();
		
		//wait for leaf disappear
		yield return new WaitForSeconds(0.9f);
		
		cutEnemyAnim.Stop();
		cutEnemyAnim.Play("Roar");
		// The idle loop is queued so it resumes after the roar.
		cutEnemyAnim.PlayQueued("Idle");
		
		yield return new WaitForSeconds(0.37f);
		AudioController.Play("BigEnemyRoar");
		
		yield return new WaitForSeconds(1.63f);
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		
		
		Destroy(cutEnemyAnim.gameObject);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		wave01			=	true;
	}
	
	
	public void PlayerAutoMove01 ()
	{
		// Walk-in target just right of the spawn point, with the same y and z, so the player only
		// moves along x.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(-0.07127604f, 0.1981766f, -0.3698469f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}	
	
	public IEnumerator NextStage () 
	{
		// Input off and cut-through on, then the player auto-walks to x 5 while the level loads 1
		// s later.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(5f, 0.1981766f, -0.3698469f), SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// These sends omit DontRequireReceiver, so Unity logs an error if the move pad has no matching
	/// handler.
	/// </summary>
	public void CtrlFalse () { movePad.SendMessage("CtrlFalse"); }
	public void CtrlTrue () { movePad.SendMessage("CtrlTrue"); }
	
	public void UIOut () { UIAnim.Play("UIOut"); }
	public void UIIn () { UIAnim.Play("UIIn"); }
	
	/// <summary>
	/// After the score: 0.3 s later the victory pose stops and the box shows, the UI returns at 1.1
	/// s, and at 1.7 s the arena reset starts and control returns. The player is moved to layer 10,
	/// and the exit check is armed.
	/// </summary>
	public IEnumerator ScoreFinish () 
	{
		yield return new WaitForSeconds(0.3f);

		playerTrans.SendMessage("StopVictory", SendMessageOptions.DontRequireReceiver);
		StartCoroutine(bossBoxRoot.ShowBox());
	
		yield return new WaitForSeconds(0.8f);
		UIIn();
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(Default02());
				
		CtrlTrue();
	    playerTrans.gameObject.layer = 10;
	    nextStage = true;
	}    
    
    
    
    public void ChangeCameraTarget00 ()
  	{
		// Clamp and offset are turned off so the camera can frame a scripted point outside the
		// normal clamp; smoothing is 4.
		cameraCtrl.enable 			=	true;
  		cameraCtrl.clamp			=	false;
		cameraCtrl.enableOffset		=	false;
		cameraCtrl.smooth			=	4;
		cameraCtrl.targetTrans		=	cameraPoint00;
	}
	
    public void ChangeCameraTarget01 ()
  	{
  		cameraCtrl.enable 			=	true;
		cameraCtrl.clamp			=	false;
		cameraCtrl.enableOffset		=	false;
		cameraCtrl.smooth			=	4;
		cameraCtrl.targetTrans		=	cameraPoint01;
	}

    public IEnumerator RecoverCameraTarget ()
  	{
  		// The camera follows the player again with clamp and offset on; smoothing goes back to 5
  		// only after 1 s.
  		cameraCtrl.enable 			=	true;
  		cameraCtrl.targetTrans		=	playerTrans;
		cameraCtrl.clamp			=	true;
		cameraCtrl.enableOffset		=	true;
		yield return new WaitForSeconds(1f);
				
		cameraCtrl.smooth			=	5;		
	}
	
	
	public void Wave02False () { wave02 = false; }

	
	public void BossBarIn () 
	{
		// Only 4/3 rescales the boss bar (0.226) and uses its own position; other ratios keep the
		// current scale.
		if (screenRatio == "4/3")
		{
			bossBarTrans.localScale	=	new Vector3(0.226f, 0.226f, 0.226f);
			bossBarTrans.position	=	new Vector3(0.45f, 3.759f, 0.031f);
		}
		else
			bossBarTrans.position	=	new Vector3(0.647f, 3.726f, 0.031f);
	}
	
	public void BossBarOut () 
	{
		// The bar is hidden by moving it up 10 units, so calling this twice moves it 20.
		bossBarTrans.position	+=	new Vector3(0,10,0);
	}
	
	
	//KO
	public IEnumerator KOBG () 
	{
		// Slow motion is stopped, and one frame is allowed to pass before disabling it so the stop
		// can take effect first.
		playerCtrl.SlowMotionStop();
		yield return null;
		
		playerCtrl.canSlowMotionFalse();
		
		BGObj.SetActive(false);
		KOObj.SetActiveRecursively(true);
		
		// The KO backdrop is stretched per ratio: x to 0.22 for 19.5/9 and y to 0.222681 for 4/3.
		// Any other ratio keeps the current scale.
		if (gl.screenRatio == "16/9" || gl.screenRatio == "3/2")
			KOBGTrans.localScale		=	new Vector3(0.181658f, 0.181658f, 0.181658f);
		else
		if (gl.screenRatio == "19.5/9")
			KOBGTrans.localScale		=	new Vector3(0.22f, 0.181658f, 0.181658f);
		else
		if (gl.screenRatio == "4/3")
			KOBGTrans.localScale		=	new Vector3(0.181658f, 0.222681f, 0.181658f);
		
		// With timeScale at 0.15, the scaled waits below run longer in real time; e.g. 0.01 s
		// lasts about 0.067 s and the 0.4 s shake about 2.67 s.
		Time.timeScale				=	0.15f;
		
		// Quick black-white-black flash before the text appears.
		flashRender.enabled			=	 true;
		flashSprite.color			=	new Color(0,0,0,1);
		
		yield return new WaitForSeconds(0.01f);
		
		flashSprite.color			=	new Color(1,1,1,1);
		
		yield return new WaitForSeconds(0.01f);

		flashSprite.color			=	new Color(0,0,0,1);
		
		yield return new WaitForSeconds(0.01f);
		
		flashRender.enabled			=	false;
		
		text01Render.enabled		=	true;
		text02Render.enabled		=	true;

		// All KO clips are stopped and the text positions reset, so a repeated KO starts from the
		// same pose.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		text01Trans.localPosition	=	new Vector3(-0.102f, -0.016f, -0.029f);
		text02Trans.localPosition	=	new Vector3(0.1f, 0.049f, -0.029f);
		
		yield return new WaitForSeconds(0.04f);
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");

		yield return new WaitForSeconds(0.4f);
		
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");

		yield return new WaitForSeconds(0.02f);

		flashRender.enabled			=	 true;
		flashSprite.color			=	new Color(0,0,0,1);
		
		yield return new WaitForSeconds(0.01f);
		
		flashSprite.color			=	new Color(1,1,1,1);
		
		yield return new WaitForSeconds(0.01f);
		
		flashRender.enabled			=	false;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");

		KOObj.SetActiveRecursively(false);
		BGObj.SetActive(true);

		// Normal time returns, and slow motion is re-allowed only after one more frame.
		Time.timeScale				=	1;
		
		yield return null;

		playerCtrl.canSlowMotionTrue();
	}

}
