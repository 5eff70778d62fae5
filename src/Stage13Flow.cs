/*
 * Runs the flow of level "13": Awake loads the player prefab for the saved outfit, spawns it and
 * caches scene objects by tag or name, and Start sets the camera limits and boundary walls for the
 * screen ratio, starts audio and plays a short intro walk. Update then compares the player's x
 * against trigger markers. The second trigger locks an arena and starts the boss intro. The third
 * locks another arena and spawns pooled enemies until six have spawned and six are killed. Default
 * then reopens the camera, and the player's walk past an x threshold runs NextStage, which saves
 * progress and loads the "Loading" scene.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using WellFired;

[System.Serializable]
public class Stage13Flow : MonoBehaviour
{
	private string screenRatio;
	public string nextLevelName;	
	public bool cutStart = false;	
	public bool wave01 = false;
	public bool wave02 = false;
	public bool wave03 = false;	
	private bool nextStage = false;
	/// <summary>
	/// One-shot flags that start true and are cleared the first time the matching wave's setup
	/// runs, so arena placement and boss intro happen once.
	/// </summary>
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
	private Transform enemyInstance;
	private Transform enemy03Prefab;
	private Transform enemy03_2Prefab;
	private Transform marvelPrefab;
	private Transform marvelInstance;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	/// <summary>
	/// Public accumulator for the wave 03 spawn timer, reset to zero after each 0.7 s tick.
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
	private Transform wave03_Trigger;
	
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	public USSequencer cut01;
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	public Transform bossBarTrans;
	public SlimeBossCtrl bossCtrl;
	
	/// <summary>
	/// While true, Update gradually widens the camera limits back to defaultPosMinX and
	/// defaultPosMaxX, but only while the player moves horizontally.
	/// </summary>
	private bool toDefault = false;
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	private bool spEnemy = false;
	private bool passiveEnemy = false;
	private AudioController thisAudio;
	

	
	private bool levelStart = true;
	
	private bool loadLevel = false;
	
	//for stageProgress
	private int stageProgress;
	public BossBoxRoot bossBoxRoot;
	
	/// <summary>
	/// These helpers exist because Transform.position is a struct copy, so writing trans.position.x
	/// directly does not compile; each helper reads the vector, changes x and writes the whole
	/// vector back.
	/// </summary>
	private static void SetPositionX(Transform trans, float x)
	{
		Vector3 pos = trans.position;
		pos.x = x;
		trans.position = pos;
	}
	
	private static void SetLocalPositionX(Transform trans, float x)
	{
		Vector3 pos = trans.localPosition;
		pos.x = x;
		trans.localPosition = pos;
	}
	
	public void Awake()
	{		
		// Every lookup in Awake expects the tagged or named object to exist; a missing one makes
		// GameObject.Find or FindWithTag return null, and the chained GetComponent throws.
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)this.GetComponent(typeof(GameLogic));
		// Outfit 0 uses the base player; any other value n loads "Players/Outfit/Player_O" + n,
		// e.g. outfit 3 gives "Players/Outfit/Player_O3".
		if(gl.outfit == 0)
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);		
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
		
		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
		
				
		// The player is created in Awake so that Start, which runs after every Awake, can find it
		// by the "Player" tag.
		Instantiate(playerPrefab, new Vector3(-0.6370365f,0.1981766f,-0.2959051f), Quaternion.identity);	
		
	}
	public IEnumerator Start()
	{
		// The saved stage is read here so that LoadLevel can raise it to 14 without ever lowering
		// a higher value.
		stageProgress = ES2.Load<int>("Stage");
			
		screenRatio = gl.screenRatio;
		
		
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		enemy03Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		// Walls sit 0.5285 outside the camera limits, and 3/2 pulls each 0.083 further in. For 4/3
		// the left wall lands at 0.3 - 0.5285 = -0.2285 and the right at 3.7785. For 19.5/9 the
		// extra 0.157 gives -0.1685 and 3.7785. A ratio string matching no branch leaves the
		// scene's limits and walls untouched.
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.25f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f + 0.083f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f - 0.083f);
		}
		else if(screenRatio == "4/3"){			
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.25f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 3.25f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			cameraCtrl.minPos.x = 0.517f;
			cameraCtrl.maxPos.x = 3.093f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.157f - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.157f + 0.5285f);
			
			cameraCtrl.gameObject.transform.position += new Vector3(0.226f,0,0);
		}
		
		// Each track starts only if its toggle is 1 and it is not already playing, so an existing
		// track is not restarted.
		if(gl.musicTrigger == 1 && AudioController.IsPlaying("Cave2") == false)
			AudioController.PlayMusic("Cave2",1,0,0);
		if(gl.sfxTrigger == 1 && AudioController.IsPlaying("Amb") == false)
			AudioController.PlayAmbienceSound("Amb",1,0,0);
			
		// The camera and UI stay off for the 0.8 s intro while the player walks to the auto-move
		// target; afterwards NotCut is sent and both come back.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);
		
		
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		UIAnim.Play("UIIn");
				
	}
	
	
	/// <summary>
	/// The levelStart gate makes this act only on its first call, handing movement control to the
	/// pad once; later calls do nothing.
	/// </summary>
	public void WhenAutoMoveOver ()
	{
		if(levelStart == true)
		{
			playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
			levelStart = false;
		}
	}
	
	public void Update()
	{	
		// The limits widen at 0.8 units per second and are then clamped to the defaults. Returning
		// minPos.x from 1.5 to 0.3 takes 1.2 / 0.8 = 1.5 s of horizontal movement.
		if(toDefault == true && playerCtrl.movement.x != 0)
		{
			if(cameraCtrl.minPos.x > defaultPosMinX)
				cameraCtrl.minPos.x -= Time.deltaTime*0.8f;
			if(cameraCtrl.maxPos.x < defaultPosMaxX)
				cameraCtrl.maxPos.x += Time.deltaTime*0.8f;
			
			if(cameraCtrl.minPos.x <= defaultPosMinX)
				cameraCtrl.minPos.x = defaultPosMinX;
			if(cameraCtrl.maxPos.x >= defaultPosMaxX)
				cameraCtrl.maxPos.x = defaultPosMaxX;
		}
		
		
		// new wave activate
		if(wave01 == false && wave02 == false && wave03 == false)
		{			
			if(wave02_start == true)
			{
				if(playerTrans.position.x >= wave02_Trigger.position.x)
				{	
					wave02 = true;				
				}
			}
		}
	
	
		// Wave 02
		if(wave02 == true)
		{		
			// Clearing toDefault stops the widening above from pulling the camera out of the arena
			// limits set next.
			toDefault = false;
			if(wave02_start == true)
			{
				// camera limit
				if(screenRatio == "3/2"){
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f + 0.083f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f - 0.083f);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "4/3"){
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "16/9"){
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "19.5/9"){
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f  ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;					
				}
				
				// wave location
				SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x);
				
				wave02_start = false;
				// wave02_start is cleared before the boss coroutine starts, so later frames with
				// wave02 still true skip this block.
				StartCoroutine(bossCtrl.ShowBoss());
			}
		}
		
		
		
	
		// new wave activate
		if(wave01 == false && wave02 == false && wave03 == false)
		{			
			if(wave03_start == true)
			{
				if(playerTrans.position.x >= wave03_Trigger.position.x)
				{	
					wave03 = true;				
				}
			}
		}
		// Wave 03
		if(wave03 == true)
		{
			toDefault = false;
			if(wave03_start == true)
			{
				// camera limit
				if(screenRatio == "3/2"){
					// Wave 03's arena spans 0.4 before the trigger to 1 after it, with the same
					// per-ratio insets as wave 02.
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.4f + 0.083f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1 - 0.083f);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "4/3"){
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.4f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "16/9"){
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.4f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;					
				}
				else if(screenRatio == "19.5/9"){
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.4f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1);
					
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f  ;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;					
				}
				
				// wave location
				SetPositionX(waveLocation, (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x);
				
				wave03_start = false;
			}
			// Every 0.7 s one enemy spawns, but only while fewer than 6 have been counted in total
			// and fewer than 3 are alive. This class only reads these GameLogic counters here and
			// resets them in Default.
			time += Time.deltaTime;
			if(time >= 0.7f)
			{
				if(gl.totleCount < 6 && gl.enemyCount < 3)
				SpawnEnemy();
				
				time = 0;
			}
			
			// Six spawned and six killed ends the wave: Default restores the open camera and
			// counters, and nextStage arms the exit check.
			if(gl.totleCount >= 6 && gl.killCount >= 6)
			{
				wave03 = false;
				Default();
				nextStage = true;
			}
		}
		
		
		
		// NextStage
		if(nextStage == true)
		{
			// The exit threshold is x = 3.75226, or 3.66926 on 3/2, where the right wall is also
			// 0.083 further in. nextStage is cleared so the coroutine starts once.
			if(playerTrans.position.x >= (screenRatio == "3/2" ? 3.752260f - 0.083f : 3.752260f))
			{
				
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}

	}
	
	public void SpawnEnemy()
	{
		// A single random draw picks the type: below 0.9 (about 90%) gives Enemy03_2, otherwise
		// Enemy03. The spawn is at the wall on the far side of the midpoint from the player, at
		// the player's spawn height and a random z between the up and down walls.
		float ran01 = Random.value;
		
		if(playerTrans.position.x <= waveLocation.position.x)
		{
			if(ran01 < 0.9f )
			{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
					new Vector3(boundryRight.position.x ,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			}
			else
			{			
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,
					new Vector3(boundryRight.position.x ,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			}
		}
			
		if(playerTrans.position.x >= waveLocation.position.x)
		{
			if(ran01 < 0.9f )
			{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab,
					new Vector3(boundryLeft.position.x ,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			}
			else
			{
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy03Prefab,
					new Vector3(boundryLeft.position.x ,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			}
		}	
	}
	/// <summary>
	/// Progress is raised to 14 only if lower, and the next scene name is stored under "LoadLevel"
	/// before the fade ends. PublicPool is emptied before the "Loading" scene loads.
	/// </summary>
	public IEnumerator LoadLevel ()
	{
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		if(stageProgress < 14)
			ES2.Save(14, "Stage");	
			
		ES2.Save(nextLevelName,"LoadLevel");			
		yield return new WaitForSeconds(0.3f);	
		
		PoolManager.Pools["PublicPool"].DespawnAll ();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Same fade and pool cleanup as LoadLevel, but reloads scene "13" without writing any save
	/// data.
	/// </summary>
	public IEnumerator RestartLevel ()
	{
		loadLevel = true;			
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);		
		yield return new WaitForSeconds(0.3f);
		
		PoolManager.Pools["PublicPool"].DespawnAll ();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("13");
	}
	
	public void PlayCut()
	{
		cut01.Stop();		
		cut01.Play();
	}
	public void StopCut()
	{
		cut01.Stop();
	}
	
	public void Wave02()
	{
		wave02 = true;
	}
	
	/// <summary>
	/// Walls snap to their default places at once while the camera limits widen gradually through
	/// toDefault in Update. 19.5/9 uses a default min of 0.457, not Start's 0.517. The finger and
	/// arrow hint is shown again and the GameLogic counters restart at zero for the next wave.
	/// </summary>
	public void Default()
	{
		
		spEnemy = false;
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		wave01 = false;
		wave02 = false;
		wave03 = false;
		toDefault = true;
		
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if(screenRatio == "4/3"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 3.093f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;			
		gl.killCount = 0;
		gl.totleCountAdd = 0;			
		gl.killCountAdd = 0;
	}
	/// <summary>
	/// Same steps as Default: hint shown, wave flags cleared, walls and default limits set for the
	/// screen ratio, counters reset.
	/// </summary>
	public void Default02 ()
	{
		
		spEnemy = false;
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		wave01 = false;
		wave02 = false;
		wave03 = false;
		toDefault = true;
		
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if(screenRatio == "4/3"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 3.25f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 3.093f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;			
		gl.killCount = 0;
		gl.totleCountAdd = 0;			
		gl.killCountAdd = 0;
	}
	/// <summary>
	/// 4/3 also rescales the bar to 0.226. Every ratio gets an absolute position, which undoes any
	/// earlier BossBarOut.
	/// </summary>
	public void BossBarIn ()
	{ 
	
		if(screenRatio == "4/3"){
			bossBarTrans.localScale = new Vector3(0.226f,0.226f,0.226f);
			bossBarTrans.position = new Vector3(0.45f , 3.759f, 0.031f); 
		}
		else
			bossBarTrans.position = new Vector3(0.647f , 3.726f, 0.031f);
	}
	/// <summary>
	/// Hides the bar by moving it up 10 units rather than disabling it; repeated calls add up.
	/// </summary>
	public void BossBarOut ()
	{
		bossBarTrans.position = bossBarTrans.position + new Vector3(0,10,0);
	}
	
	/// <summary>
	/// Sequence of 1.5 s in total: victory pose stopped at 0.4 s, UI back at 0.7 s, pad control at
	/// 1.0 s, and Default at 1.5 s, which reopens the camera for wave 03.
	/// </summary>
	public IEnumerator ScoreFinish ()
	{
		yield return new WaitForSeconds(0.4f);
		playerCtrl.StopVictory();
		yield return new WaitForSeconds(0.3f);
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.3f);
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.5f);	
		Default();
	}
	
	/// <summary>
	/// Sends the player toward a fixed point near the left start; the false direction flag is
	/// passed as it stands.
	/// </summary>
	public void PlayerAutoMove01 ()
	{
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Pad control is dropped and the player is sent toward x = 99 at its current z, so it walks
	/// off to the right. HP is saved, and after 1 s LoadLevel changes the scene.
	/// </summary>
	public IEnumerator NextStage ()
	{
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);	
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);		
		
		yield return new WaitForSeconds(1);	
		
		StartCoroutine(LoadLevel());
			
	}
	
	/// <summary>
	/// Clamp and offset are turned off so the camera can follow cameraPoint01 outside the normal
	/// limits, with smooth set to 4.
	/// </summary>
	public void ChangeCameraTarget01 ()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4f;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	public void ChangeCameraTarget02 ()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4f;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	/// <summary>
	/// The player target, clamp and offset come back at once, but smooth returns to 5 only after 1
	/// s, so the move back uses the slower value 4.
	/// </summary>
	public IEnumerator RecoverCameraTarget ()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5f;
		
	}
	/// <summary>
	/// Unlike the cut points, the boss target keeps clamping on, so the camera stays inside the
	/// current limits.
	/// </summary>
	public void ChangeCameraTargetBoss ()
	{
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4f;
		cameraCtrl.targetTrans = (Transform)bossCtrl.gameObject.GetComponent(typeof(Transform));
	}
	
	public void UIIn ()
	{
		UIAnim.Play("UIIn");
	}
	public void UIOut ()
	{
		UIAnim.Play("UIOut");
	}
	
	/// <summary>
	/// Relays control on and off to the move pad; unlike NextStage, these sends tolerate a missing
	/// receiver.
	/// </summary>
	public void CtrlTrue ()
	{
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	public void CtrlFalse ()
	{
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}
	
	public void PassiveEnemy ()
	{
		passiveEnemy = true;
	}
}
