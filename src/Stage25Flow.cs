/*
 * Runs one stage as three fixed waves of enemies. Awake loads the player prefab chosen by
 * gl.outfit and finds scene objects by tag and name. Start picks camera limits and wall positions
 * from the screen ratio string, plays the intro, and then hands control to the move pad. Each
 * Update, the player crossing a trigger's x locks the walls and camera around that trigger, and
 * spawns run against the gl counters until each step's targets are met; Default then reopens the
 * stage. After the third wave, walking far enough right starts NextStage, which saves progress and
 * loads the "Loading" scene.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class Stage25Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start. Only "3/2", "4/3", "16/9" and "19.5/9" pick a layout;
	/// any other value leaves the camera limits and walls where the scene put them.
	/// </summary>
	private string screenRatio;
		public string nextLevelName;
		/// <summary>
		/// Step within the active wave, starting at 1. Each wave raises it as its count targets are
		/// met and sets it back to 1 when the wave ends. The trigger checks in Update only fire
		/// while no wave flag is set, which keeps this shared step from being read by two waves at
		/// once.
		/// </summary>
		public int waveProgress;
		/// <summary>
		/// True while that wave is being fought. It is set when the player crosses the wave's
		/// trigger, or by Wave01/Wave02, and cleared when the wave's last step is met.
		/// </summary>
		public bool wave0;
		public bool wave01;
		public bool wave02;
		/// <summary>
		/// Set when the third wave ends. Update then waits for the player's x to reach the exit
		/// line, starts NextStage and clears this flag, so the coroutine is started once.
		/// </summary>
		private bool nextStage;
		/// <summary>
		/// Each _start flag stays true until its wave's setup has run. Once it is false, that
		/// wave's trigger check is skipped, so the setup and the trigger each happen at most once.
		/// </summary>
		private bool wave0_start = true;
		private bool wave01_start = true;
		private bool wave02_start = true;
		private Animation UIAnim;
		public GameObject arrowObj;
		public GameObject fingerObj;
		public GameObject fadeObj;
		private GameObject playerPrefabObj;
		private Transform playerPrefab;
		private Transform playerTrans;
		private PlayerCtrl_Touch playerCtrl;
		private Transform enemyPrefab;
		private Transform enemyInstance;
		
		
		private Transform snowRidePrefab;
		private Transform snowRideInstance;
		private Transform snowManPrefab;
		private Transform snowManInstance;
		
		private Transform bigEnemyPrefab;
		private Transform bigEnemyInstance;
		private CameraCtrl cameraCtrl;
		private GameLogic gl;
		private MovePad movePad;
		/// <summary>
		/// Seconds accumulated while a wave is active. Spawn checks run when it reaches 2 in the
		/// first wave or 1 in the others, then reset it to 0, so there is at most one batch per
		/// interval.
		/// </summary>
		public float enemyTime;
		/// <summary>
		/// Set by Default and Default02 and cleared on every frame a wave is active. While it is
		/// set, Update eases the camera limits back toward defaultPosMinX/MaxX.
		/// </summary>
		private bool toDefault;
		/// <summary>
		/// Camera x limits used outside waves, chosen per screen ratio in Start and again in
		/// Default.
		/// </summary>
		private float defaultPosMinX;
		private float defaultPosMaxX;
		
		/// <summary>
		/// Walls found by name in Awake. Left and right are moved for each wave and put back in
		/// Default; up and down give the z range for random spawns.
		/// </summary>
		private Transform boundryLeft;
		private Transform boundryRight;
		private Transform boundryUp;
		private Transform boundryDown;
		
		private Transform boundry01;
		private Transform boundry02;
		
		/// <summary>
		/// The player's world x is compared with each trigger's world x to start a wave. The
		/// trigger's local x anchors that wave's walls.
		/// </summary>
		private Transform wave0_Trigger;
		private Transform wave01_Trigger;
		private Transform wave02_Trigger;
		
		/// <summary>
		/// Two background pieces that LateUpdate leapfrogs to follow the player.
		/// </summary>
		public Transform bg01Trans;
		public Transform bg02Trans;
		
		/// <summary>
		/// Moved to the middle of the current walls when a wave starts. The spawn methods compare
		/// the player's x with it to choose the farther wall.
		/// </summary>
		public Transform waveLocation;
		public Transform waveSpawnL;
		public Transform waveSpawnR;

	/// <summary>
	/// Saved "Stage" value read in Start. LoadLevel writes 26 only when this is lower, so a higher
	/// saved value is kept.
	/// </summary>
	private int stageProgress;
	
	
	
	public virtual void Awake ()
	{
		// gl must sit on this same GameObject, because everything below reads it, starting with
		// the outfit index.
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		// Outfit 0 loads the base player prefab. Any other value n loads "Players/Outfit/Player_O"
		// + n; for example, outfit 3 gives "Players/Outfit/Player_O3".
		if(gl.outfit == 0)
		playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		else
		playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+ gl.outfit);
		
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		
		// Each lookup dereferences its result at once, so a missing tag or name ends Awake with a
		// null reference. The scene must provide all of these objects.
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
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
		
		// The player is created here in Awake so that Start, which runs after every Awake, can
		// find it by the "Player" tag.
		Instantiate(playerPrefab, new Vector3(
			-0.6370365f, 
			0.1981766f, 
			-0.2959051f), 
			Quaternion.identity);
	 }
	/// <summary>
	/// Runs as a coroutine. Setup happens at once, then the intro waits 0.4 s and then 1.7 s before
	/// control is handed over.
	/// </summary>
	public virtual IEnumerator Start () 
	{
		stageProgress = ES2.Load<int>("Stage");
		
		screenRatio = gl.screenRatio;
		
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		// Prefabs are looked up by name in the "Enemy" pool, so that pool must be set up before
		// this Start runs.
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy08"];
		snowRidePrefab = PoolManager.Pools["Enemy"].prefabs["SnowRideEnemy"];
		snowManPrefab = PoolManager.Pools["Enemy"].prefabs ["SnowManEnemy"];
		bigEnemyPrefab = PoolManager.Pools["Enemy"].prefabs["BigEnemy03"];
		
		waveProgress = 1;
		
		// On 3/2, 4/3 and 16/9 the camera limits are 0.3 to 6.94. On 4/3 and 16/9 the walls sit
		// 0.5285 outside those limits: left at 0.3 - 0.5285 = -0.2285 and right at 6.94 + 0.5285 =
		// 7.4685. On 3/2 both walls are pulled in by 0.083, to -0.1455 and 7.3855.
		if(screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 6.94f;
			
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 6.94f;
			
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);	
		}
		else if(screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 6.94f;
			
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 6.94f;
			
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.3f;
			cameraCtrl.maxPos.x = 6.94f;
			
			defaultPosMinX = 0.3f;
			defaultPosMaxX = 6.94f;
			
			
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.5285f, boundryRight.position.y, boundryRight.position.z);		
		}
		else if(screenRatio == "19.5/9")
		{
			// 19.5/9 narrows the limits to 0.457..6.783 but sets the walls a further 0.157 out:
			// left at 0.457 - 0.157 - 0.5285 = -0.2285 and right at 6.783 + 0.157 + 0.5285 =
			// 7.4685. These match the 4/3 walls. The camera root is also shifted right by 0.157,
			// once.
			cameraCtrl.minPos.x = 0.457f;
			cameraCtrl.maxPos.x = 6.783f;
			
			defaultPosMinX = 0.457f;
			defaultPosMaxX = 6.783f;
			
			
			boundryLeft.position = new Vector3(cameraCtrl.minPos.x - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
			boundryRight.position = new Vector3(cameraCtrl.maxPos.x + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
			
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3 (0.157f, 0, 0);
		}
		
		// Music and ambience play only when their gl triggers equal 1.
		if(gl.musicTrigger==1)
		AudioController.PlayMusic ("Cold", 1,0,0);
		
		if(gl.sfxTrigger==1)
		AudioController.PlayAmbienceSound("Amb", 1,0,0);
	    
		// Intro order: the UI plays out, then after 0.4 s the player is sent on its auto move and
		// the UI plays back in. After another 1.7 s, cut-through is switched off and pad control
		// on. gl shares this GameObject, so the message sent to it also reaches PlayerAutoMove01
		// below.
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		gl.SendMessage("PlayerAutoMove01", SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIIn");	
		yield return new WaitForSeconds(1.7f);		
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	}
	    
	/// <summary>
	/// Each frame this eases the camera limits back after a wave, checks each wave's trigger and
	/// runs that wave's state in order, and finally watches for the exit.
	/// </summary>
	public virtual void Update()
	{	
		// Each limit moves 0.8 units per second toward its default, but only while
		// playerCtrl.movement.x is nonzero, and is then clamped. At 60 fps that is about 0.0133
		// per frame.
		if(toDefault && playerCtrl.movement.x != 0)
		{
			if(cameraCtrl.minPos.x > defaultPosMinX) cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
			if(cameraCtrl.maxPos.x < defaultPosMaxX) cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
			
			if(cameraCtrl.minPos.x <= defaultPosMinX) cameraCtrl.minPos.x = defaultPosMinX;
			if(cameraCtrl.maxPos.x >= defaultPosMaxX) cameraCtrl.maxPos.x = defaultPosMaxX;
		}
	    
		
		// A wave can start only when no wave is running, it has not run before, and the player has
		// reached the trigger's x.
		if (!wave0 && !wave01 && !wave02 && wave0_start)
		{
			if(playerTrans.position.x >= wave0_Trigger.position.x)  wave0 = true;
		}
		
		
		if(wave0)
		{ 
			toDefault = false;
			
			// One-time setup. The walls' local x go to the trigger's local x minus 0.519717 and
			// plus 1.044381, pulled in 0.083 each on 3/2. The camera limits then sit inside the
			// walls' world x, by 0.5285 or by 0.68 and 0.655 on 19.5/9. For a trigger at local x
			// 3, the walls go to 2.480283 and 4.044381.
			if(wave0_start)
			{
				if(screenRatio == "3/2")
				{
				boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "4/3")
				{
				boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "16/9")
				{
				boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "19.5/9")
				{
				boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				// Midpoint of the walls, (right - left) / 2 + left; walls at 2 and 4 give 3.
				waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
			
				wave0_start = false;
				// The first wave opens with the two-rider burst before any timed spawns.
				StartCoroutine(SpawnSnowRide01());
			}
			
			enemyTime = enemyTime + Time.deltaTime;
			
			// Step 1 ends once totleCount and killCount both reach 4. All six counters are zeroed
			// so the next step's thresholds count from 0, and a second rider burst starts.
			if(waveProgress == 1 && gl.totleCount >= 4 && gl.killCount >= 4)
			{
				waveProgress = 2;
				
				gl.totleCount = 0;
				gl.killCount = 0;
				gl.totleCountAdd = 0;
				gl.killCountAdd = 0;
				gl.totleCountBig = 0;
				gl.killCountBig = 0;
				
				StartCoroutine(SpawnSnowRide01());
			}
			// Step 2 needs 4 and 4 on the normal counters plus 1 and 1 on the Big counters. Then
			// the wave ends, waveProgress returns to 1, and Default reopens the stage and zeroes
			// the counters.
			if(waveProgress == 2 && gl.totleCount >= 4 && gl.killCount >= 4 && gl.totleCountBig >= 1 && gl.killCountBig >= 1)
			{
				wave0 = false;
				waveProgress = 1;
				Default();
			}
			
			// Runs every 2 seconds. Normal spawns only top up once totleCount is already 2 or
			// more, with at most 2 alive (enemyCount < 2) and 4 in total.
			if(enemyTime >= 2)
			{
				if(waveProgress == 1 && gl.totleCount >= 2 && gl.totleCount < 4 && gl.enemyCount < 2) 
				{ 
					SpawnEnemy_W01();
				}
				
				if(waveProgress == 2)
				{
					if(gl.totleCount >= 2 && gl.totleCount < 4 && gl.enemyCount < 2)
					{
						SpawnEnemy_W01();
					}
					// At most one big enemy per step, because it needs totleCountBig at 0 and none
					// alive.
					if(gl.totleCount >= 2 && gl.totleCountBig < 1 && gl.enemyCountBig < 1) 
					{
						SpawnBigEnemy_W01();
					}
				}				
				// Reset even when nothing spawned, so the next check comes a full interval later.
				enemyTime = 0;
			}
		}
		
		
		if (!wave0 && !wave01 && !wave02 && wave01_start)
		{
			if(playerTrans.position.x >= wave01_Trigger.position.x)  wave01 = true;
		}
		
	    
		
		if(wave01)
		{ 
			toDefault = false;
			
			// Same wall and camera setup as the first wave, anchored on the second trigger, but
			// with no rider burst.
			if(wave01_start)
			{
				if(screenRatio == "3/2")
				{
				boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "4/3")
				{
				boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "16/9")
				{
				boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if(screenRatio == "19.5/9")
				{
				boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
			
				wave01_start = false;
			}
			
			enemyTime = enemyTime + Time.deltaTime;
			
			// Three steps: 6 on the Add counters, then 6 on the normal counters, then 3 on the Add
			// counters. Each step change zeroes all six counters.
			if(waveProgress == 1 && gl.totleCountAdd >= 6 && gl.killCountAdd >= 6)
			{
				waveProgress = 2;
				
				gl.totleCount = 0;
				gl.killCount = 0;
				gl.totleCountAdd = 0;
				gl.killCountAdd = 0;
				gl.totleCountBig = 0;
				gl.killCountBig = 0;
			}
			if(waveProgress == 2 && gl.totleCount >= 6 && gl.killCount >= 6)
			{
				waveProgress = 3;
		
				gl.totleCount = 0;
				gl.killCount = 0;
				gl.totleCountAdd = 0;
				gl.killCountAdd = 0;
				gl.totleCountBig = 0;
				gl.killCountBig = 0;
			}
			if(waveProgress == 3 && gl.totleCountAdd >= 3 && gl.killCountAdd >= 3)
			{
				wave01 = false;
				waveProgress = 1;
				Default();
			}
			
			
			// Runs every second. Steps 1 and 3 call SpawnSnowMan and step 2 calls SpawnEnemy_W01,
			// each while fewer than 3 of that kind are alive and the step's total is not reached.
			if(enemyTime >= 1)
			{
				if(waveProgress == 1 && gl.totleCountAdd < 6 && gl.enemyCountAdd < 3)
				{ 
					SpawnSnowMan();
				}
				if(waveProgress == 2 &&  gl.totleCount < 6 && gl.enemyCount < 3)
				{ 
					SpawnEnemy_W01();
				}
				if(waveProgress == 3 && gl.totleCountAdd < 3 && gl.enemyCountAdd < 3)
				{ 
					SpawnSnowMan();
				}
				
				enemyTime = 0;
			}
		}
		
		
		if (!wave0 && !wave01 && !wave02 && wave02_start)
		{
			if(playerTrans.position.x >= wave02_Trigger.position.x)  wave02 = true;
		}
		
	    
		
		if(wave02)
		{ 
			toDefault = false;
			
			// Same setup again, anchored on the third trigger.
			if(wave02_start)
			{
				if(screenRatio == "3/2")
				{
				boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;	
				}
				else if(screenRatio == "4/3")
				{
				boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;	
				}
				else if(screenRatio == "16/9")
				{
				boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;		
				}
				else if(screenRatio == "19.5/9")
				{
				boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
				boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
				
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
			
				wave02_start = false;
			}
			
			enemyTime = enemyTime + Time.deltaTime;
			// Step 1 needs 4 spawned but only 3 killed on the normal counters, plus 1 and 1 on the
			// Big ones. Step 2 needs 3 and 2, and step 3 needs 4 and 4.
			if(waveProgress == 1 && gl.totleCount >= 4 && gl.killCount >= 3 && gl.totleCountBig >= 1 && gl.killCountBig >= 1)
			{
				waveProgress = 2;
				
				gl.totleCount = 0;
				gl.killCount = 0;
				gl.totleCountAdd = 0;
				gl.killCountAdd = 0;
				gl.totleCountBig = 0;
				gl.killCountBig = 0;		
			}
			
			if(waveProgress == 2 && gl.totleCount >= 3 && gl.killCount >= 2)
			{
				waveProgress = 3;
				
				gl.totleCount = 0;
				gl.killCount = 0;
				gl.totleCountAdd = 0;
				gl.killCountAdd = 0;
				gl.totleCountBig = 0;
				gl.killCountBig = 0;		
			}
			
			if(waveProgress == 3 && gl.totleCount >= 4 && gl.killCount >= 4)
			{
				wave02 = false;
				waveProgress = 1;
				Default();
				// Clearing the last wave arms the exit. It fires once the player walks to x >=
				// 7.40 (7.317 on 3/2), 0.0685 inside the unlocked right wall at 7.4685 (7.3855 on
				// 3/2).
				nextStage = true;
			}
			// Step 1 keeps up to 2 normal and 1 big alive. Step 2 allows 3 normal at once, up to 3
			// in total. Step 3 allows 2 at once, up to 4.
			if(enemyTime >= 1)
			{
				if(waveProgress == 1)
				{
					if(gl.totleCount < 4 && gl.enemyCount < 2)
					{ 
						SpawnEnemy_W02();
					}
					if(gl.totleCountBig < 1 && gl.enemyCountBig < 1)
					{ 
						SpawnBigEnemy_W02();
					}
				}
				
				if(waveProgress == 2 && gl.totleCount < 3 && gl.enemyCount < 3)
				{ 
					SpawnEnemy_W02();
				}
				if(waveProgress == 3 && gl.totleCount < 4 && gl.enemyCount < 2)
				{ 
					SpawnEnemy_W02();
				}
				
				enemyTime = 0;
			}
		}
		 
		if(nextStage)
		{
				if(playerTrans.position.x >= (screenRatio == "3/2" ? 7.40f - 0.083f : 7.40f))
				{
					StartCoroutine(NextStage());
					nextStage = false;
				}	
		}	
	}
	 
	/// <summary>
	/// Keeps two background pieces under the player by leapfrogging them 2.83 apart. Passing bg02's
	/// x moves bg01 onto bg02 and bg02 2.83 further right, and dropping below bg01 does the mirror.
	/// For example, with bg01 at 0, bg02 at 2.83 and the player at 3, the pieces end at 2.83 and
	/// 5.66. Only one hop happens per frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(playerTrans.position.x > bg02Trans.position.x) 
		{
			bg01Trans.position = new Vector3(bg02Trans.position.x, bg01Trans.position.y, bg01Trans.position.z);
			bg02Trans.position = new Vector3(bg02Trans.position.x + 2.83f, bg02Trans.position.y, bg02Trans.position.z); 
		}
	    
		if(playerTrans.position.x < bg01Trans.position.x) 
		{
			bg02Trans.position = new Vector3(bg01Trans.position.x, bg02Trans.position.y, bg02Trans.position.z);
			bg01Trans.position = new Vector3(bg01Trans.position.x - 2.83f, bg01Trans.position.y, bg01Trans.position.z); 
		}
	}
	
	/// <summary>
	/// Spawns one big enemy at the wall farther from the player: the right wall when the player is
	/// at or left of waveLocation, otherwise the left wall. It uses height 0.1981766 and a random z
	/// between the up and down walls.
	/// </summary>
	public virtual void SpawnBigEnemy_W01()
	{

	if(playerTrans.position.x <= waveLocation.position.x)
	{
	bigEnemyInstance =  PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, 
		new Vector3(boundryRight.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);	
	}
	else
	{
	bigEnemyInstance =  PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, 
		new Vector3(boundryLeft.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);
	 }
	}
	   
	/// <summary>
	/// Same placement rule as SpawnBigEnemy_W01; the third wave calls this one.
	/// </summary>
	public virtual void SpawnBigEnemy_W02()
	{

	if(playerTrans.position.x <= waveLocation.position.x)
	{
	bigEnemyInstance =  PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, 
		new Vector3(boundryRight.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);	
	}
	else
	{
	bigEnemyInstance =  PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab, 
		new Vector3(boundryLeft.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);
	 }
	}
	
	/// <summary>
	/// Same far-wall rule for the normal enemy prefab. Only the latest spawn is kept in
	/// enemyInstance, overwriting the previous one.
	/// </summary>
	public virtual void SpawnEnemy_W01()
	{

	if(playerTrans.position.x <= waveLocation.position.x)
	{
	enemyInstance =  PoolManager.Pools["Enemy"].Spawn(enemyPrefab, 
		new Vector3(boundryRight.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);	
	}
	else
	{
	enemyInstance =  PoolManager.Pools["Enemy"].Spawn(enemyPrefab, 
		new Vector3(boundryLeft.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);
	 }
	}
	
	/// <summary>
	/// Same placement as SpawnEnemy_W01; the third wave calls this one.
	/// </summary>
	public virtual void SpawnEnemy_W02()
	{
	if(playerTrans.position.x <= waveLocation.position.x)
	{
	enemyInstance =  PoolManager.Pools["Enemy"].Spawn(enemyPrefab, 
		new Vector3(boundryRight.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);	
	}
	else
	{
	enemyInstance =  PoolManager.Pools["Enemy"].Spawn(enemyPrefab, 
		new Vector3(boundryLeft.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);
	 }
	}
	  	/// <summary>
	  	/// Spawns two riders 1.5 s apart, always 0.34 beyond the right wall whichever side the
	  	/// player is on, with the z range shifted 0.01 at each end. The wall positions are read
	  	/// again at the second spawn.
	  	/// </summary>
	  	public virtual IEnumerator SpawnSnowRide01()
	{	
		snowRideInstance =  PoolManager.Pools["Enemy"].Spawn(snowRidePrefab, 
		new Vector3(boundryRight.position.x + 0.34f, 
		0.1981766f, 
		Random.Range(boundryUp.position.z - 0.01f, boundryDown.position.z + 0.01f)),
		Quaternion.identity);	
		
		yield return new WaitForSeconds(1.5f);
		
		snowRideInstance =  PoolManager.Pools["Enemy"].Spawn(snowRidePrefab, 
		new Vector3(boundryRight.position.x + 0.34f, 
		0.1981766f, 
		Random.Range(boundryUp.position.z - 0.01f, boundryDown.position.z + 0.01f)),
		Quaternion.identity);	
	}
	
	/// <summary>
	/// Three-rider version of SpawnSnowRide01, each spawn 1.5 s after the last.
	/// </summary>
	public virtual IEnumerator SpawnSnowRide02()
	{	
		snowRideInstance =  PoolManager.Pools["Enemy"].Spawn(snowRidePrefab, 
		new Vector3(boundryRight.position.x + 0.34f, 
		0.1981766f, 
		Random.Range(boundryUp.position.z - 0.01f, boundryDown.position.z + 0.01f)),
		Quaternion.identity);	
		
		yield return new WaitForSeconds(1.5f);
		
		snowRideInstance =  PoolManager.Pools["Enemy"].Spawn(snowRidePrefab, 
		new Vector3(boundryRight.position.x + 0.34f, 
		0.1981766f, 
		Random.Range(boundryUp.position.z - 0.01f, boundryDown.position.z + 0.01f)),
		Quaternion.identity);	
		
		yield return new WaitForSeconds(1.5f);
		
		snowRideInstance =  PoolManager.Pools["Enemy"].Spawn(snowRidePrefab, 
		new Vector3(boundryRight.position.x + 0.34f, 
		0.1981766f, 
		Random.Range(boundryUp.position.z - 0.01f, boundryDown.position.z + 0.01f)),
		Quaternion.identity);
	}	
	
	/// <summary>
	/// Far-wall rule again, for the snow-man prefab; the second wave uses it in steps 1 and 3.
	/// </summary>
	public virtual void SpawnSnowMan()
	{
	if(playerTrans.position.x <= waveLocation.position.x)
	{
	snowManInstance =  PoolManager.Pools["Enemy"].Spawn(snowManPrefab, 
		new Vector3(boundryRight.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);	
	}
	else
	{
	snowManInstance =  PoolManager.Pools["Enemy"].Spawn(snowManPrefab, 
		new Vector3(boundryLeft.position.x, 
		0.1981766f, 
		Random.Range(boundryUp.position.z, boundryDown.position.z)),
		Quaternion.identity);
	 }
	}
	
	/// <summary>
	/// Starts the fade, raises the saved "Stage" value to 26 if it is lower, and stores
	/// nextLevelName under "LoadLevel". After 0.4 s it loads the "Loading" scene.
	/// </summary>
	public virtual IEnumerator LoadLevel()
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
	    
		if(stageProgress < 26) ES2.Save(26, "Stage");	
		ES2.Save(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Fades, then after 0.4 s loads scene "25".
	/// </summary>
	public virtual IEnumerator RestartLevel()
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
	    
		yield return new WaitForSeconds(0.4f); 
		Application.LoadLevel ("25");
	}
	
	/// <summary>
	/// Ends a wave. It shows the finger and arrow hints and sets toDefault so Update eases the
	/// camera back. It puts the walls back at their start-of-stage positions for the ratio, such as
	/// -0.2285 and 7.4685 on 4/3, and zeroes all six counters so the next wave counts from 0. The
	/// walls jump at once while the camera limits ease.
	/// </summary>
	public virtual void Default()
	{
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		
		if(screenRatio == "3/2")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "4/3")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "16/9")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "19.5/9")
		{
		defaultPosMinX = 0.457f;	
		defaultPosMaxX = 6.783f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
	    
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
		gl.totleCountBig = 0;
		gl.killCountBig = 0;
	}
	    
	/// <summary>
	/// Does the same steps as Default, in the same order.
	/// </summary>
	public virtual void Default02()
	{
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;

		if(screenRatio == "3/2")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f + 0.083f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f - 0.083f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "4/3")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "16/9")
		{
		defaultPosMinX = 0.3f;	
		defaultPosMaxX = 6.94f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
		else if(screenRatio == "19.5/9")
		{
		defaultPosMinX = 0.457f;	
		defaultPosMaxX = 6.783f;
			
		boundryLeft.position = new Vector3(defaultPosMinX - 0.157f - 0.5285f, boundryLeft.position.y, boundryLeft.position.z);
		boundryRight.position = new Vector3(defaultPosMaxX + 0.157f + 0.5285f, boundryRight.position.y, boundryRight.position.z);
		}
	    
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
		gl.totleCountBig = 0;
		gl.killCountBig = 0;
	}
	  
	
	    
	/// <summary>
	/// Message targets that start a wave directly, skipping the trigger check; the wave's setup
	/// still runs once through its _start flag.
	/// </summary>
	public virtual void Wave01()
	{ 
	wave01 = true;
	}
	
	public virtual void Wave02()
	{ 
	wave02 = true;
	}
	
	/// <summary>
	/// Sent through gl from Start. It points the player's auto move at a fixed spot and passes
	/// false to AutoMoveTargetDir.
	/// </summary>
	public virtual void PlayerAutoMove01()
	{
	playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3 (0.09202867f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Exit sequence: pad control off, cut-through on, auto move toward x 10, and SaveHp sent to
	/// the player; after 1 s, LoadLevel runs. The first SendMessage uses the default options, so it
	/// expects a receiver, unlike the others.
	/// </summary>
	public virtual IEnumerator NextStage ()
	{
		movePad.SendMessage ("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage ("AutoMoveTarget", new Vector3(10,0.1981766f,-0.2668747f), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage ("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}
    
}
