/*
 * Runs stage 30 as a scripted sequence from the same object that holds GameLogic. Awake loads and
 * spawns the player, and Start plays an intro camera pan before handing control to the move pad.
 * Update then runs three arena waves in turn. Each wave starts when the player's x passes its
 * trigger, pins the boundaries and camera limits around that trigger, spawns pooled enemies once
 * per second under caps read from GameLogic, and calls Default on enough kills to widen the area
 * again. After the third wave, reaching the right end walks the player off, saves progress and
 * loads the next level. LateUpdate leapfrogs two background tiles to follow the player.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Stage30Flow : MonoBehaviour 
{
	/// <summary>
	/// Copied from GameLogic in Start. Every layout branch compares it against exactly "3/2",
	/// "4/3", "16/9" or "19.5/9", so any other value leaves the camera limits and boundaries as the
	/// scene placed them.
	/// </summary>
	private string 						screenRatio;
	//------------------------LEVEL NAME------------------------------
	public string 						nextLevelName;

	//------------------------LEVEL CUT------------------------------
	public bool 						cutStart					= false;
	
	//------------------------LEVEL TRIGGER------------------------------
	public bool 						wave0						= false;
	/// <summary>
	/// Wave flags are true while a wave is running. The trigger checks in Update only raise one
	/// when no other wave flag is set, so at most one of the three waves starts per check.
	/// </summary>
	public bool 						wave01						= false;
	public bool 						wave02						= false;
	public bool 						wave03						= false;
	/// <summary>
	/// Set by the ghost-item coroutines after their seventh item, so enemies for waves one and
	/// three only begin spawning after that pause.
	/// </summary>
	private bool 						wave01Enemy					= false;
	private bool 						wave03Enemy					= false;
	private bool 						nextStage						= false;
	
	/// <summary>
	/// Each stays true until its wave's one-time setup has run. Clearing it also stops the trigger
	/// check from starting that wave again, so each wave fires once per load.
	/// </summary>
	private bool 						wave0_start					= true;
	private bool 						wave01_start				= true;
	private bool 						wave02_start				= true;
	private bool 						wave03_start				= true;
	private bool 						cut01_start					= true;
	
	//------------------------UI Anim------------------------------
	private Animation					UIAnim;
	
	//------------------------------TUTORIAL--------------------------------------
	public GameObject 					arrowObj;
	public GameObject 					fingerObj;
	
	//------------------------------FADE INOUT--------------------------------------
	public	GameObject					fadeObj;
	
	//------------------------PLAYER PREFAB------------------------------
	private GameObject					playerPrefabObj;
	private Transform					playerPrefab;
	private Transform					playerTrans;
	private PlayerCtrl_Touch			playerCtrl;
	
	//------------------------ENEMY PREFAB------------------------------
	private Transform					enemy01Prefab;
	private	Transform					enemy02Prefab;
	private Transform					enemyInstance;

	private Transform					witchEnemyPrefab;
	private	Transform					witchEnemyInstance;

	private Transform 					marvelPrefab;
	private Transform 					marvelInstance;
	
	//------------------------CAMERA------------------------
	private CameraCtrl					cameraCtrl;

	//------------------------GAME LOGIC------------------------
	private GameLogic					gl;
	
	//------------------------MOVEPAD------------------------
	private MovePad 					movePad;
	
	/// <summary>
	/// Spawn timer shared by all three waves. It is reset to 0 each time it reaches one second, and
	/// it is not reset when a wave ends.
	/// </summary>
	public float 						time;
	
	//-------------------------BOUNDRY-------------------------------
	private Transform 					boundryLeft;
	private Transform 					boundryRight;
	private Transform 					boundryUp;
	private Transform 					boundryDown;
	
	//-------------------------BOUNDRY TEMP-------------------------------
	private Transform 					boundry01;
	private Transform 					boundry02;
	
	//------------------------TRIGGER------------------------
	private Transform 					wave0_Trigger;
	private Transform 					wave01_Trigger;
	private Transform 					wave02_Trigger;
	private Transform 					wave03_Trigger;
	
	private Collider					wave01R_Collider;		//Collider For Tutorial Trigger
	private Collider					wave02L_Collider;		//Collider For Tutorial Trigger
	private Collider					wave02R_Collider;		//Collider For Tutorial Trigger
	
	//------------------------WAVE SPAWN------------------------
	public Transform 					waveLocation;
	public Transform 					waveSpawnL;
	public Transform 					waveSpawnR;
	
	//------------------------CAMERA TARGET------------------------
	public Transform 					cameraPoint01;
	
	//------------------------BG------------------------
	public Transform 					bg01Trans;
	public Transform 					bg02Trans;
	
	//------------------------GhostItem------------------------
	public GameObject					princess;
	/// <summary>
	/// Objects sent the "Ghost" message one by one at the start of waves one and three. Each list
	/// needs at least seven entries, or that wave's spawning never switches on.
	/// </summary>
	public GameObject[]					ghostItem01;
	public GameObject[]					ghostItem02;
	/// <summary>
	/// While true, Update eases the camera limits back out to the defaults that Default chose.
	/// </summary>
	private bool 						toDefault						= false;
	/// <summary>
	/// Target camera limits for the open area, set by Default or Default02 per screen ratio.
	/// </summary>
	private float 						defaultPosMinX;
	private float 						defaultPosMaxX;
	
	private bool 						spEnemy							= false;		//special enemy
	private bool 						passiveEnemy					= false;		//passiveEnemy
	
	private AudioController 			thisAudio;
	
	private bool 						loadLevel						= false;
	/// <summary>
	/// Last saved stage number. LoadLevel compares against it so the saved value is only raised,
	/// never lowered.
	/// </summary>
	private int							stageProgress;
	
	/// <summary>
	/// Transform.position returns a copy of the vector, so it has to be read, changed and assigned
	/// back for the move to take effect.
	/// </summary>
	private static void SetPositionX(Transform trans, float x)
	{
		Vector3 pos = trans.position;
		pos.x = x;
		trans.position = pos;
	}
	
	/// <summary>
	/// Same as SetPositionX, but in the parent's space; the wave setups use it so boundary offsets
	/// line up with a trigger's local x.
	/// </summary>
	private static void SetLocalPositionX(Transform trans, float x)
	{
		Vector3 pos = trans.localPosition;
		pos.x = x;
		trans.localPosition = pos;
	}
	
	/// <summary>
	/// Drops the held references when the object is destroyed, so the scene objects and prefabs are
	/// no longer reachable through this component.
	/// </summary>
	public virtual void  OnDestroy() 
	{
		UIAnim									= null;
		arrowObj								= null;
		fingerObj								= null;

		fadeObj									= null;

		playerPrefabObj							= null;
		playerPrefab							= null;
		playerTrans								= null;
		playerCtrl								= null;

		enemy01Prefab							= null;
		enemy02Prefab							= null;
		enemyInstance							= null;

		marvelPrefab							= null;
		marvelInstance							= null;

		cameraCtrl								= null;
		
		gl										= null;
		
		movePad									= null;

		boundryLeft								= null;
		boundryRight							= null;
		boundryUp								= null;
		boundryDown								= null;
		boundry01								= null;
		boundry02								= null;
		
		wave0_Trigger							= null;
		wave01_Trigger							= null;
		wave02_Trigger							= null;
		wave03_Trigger							= null;
		wave01R_Collider						= null;
		wave02L_Collider						= null;
		wave02R_Collider						= null;
		
		waveLocation							= null;
		waveSpawnL								= null;
		waveSpawnR								= null;

		cameraPoint01							= null;
		
		bg01Trans								= null;
		bg02Trans								= null;
	}
	
	/// <summary>
	/// Gathers scene references by tag and name, and must run before Start because Start finds the
	/// player by the "Player" tag. Any missing tag or name throws here.
	/// </summary>
	public virtual void  Awake() 
	{
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		
		// An outfit of 0 uses the base player prefab. Any other value n loads
		// "Players/Outfit/Player_On", so outfit 3 loads "Players/Outfit/Player_O3".
		if (gl.outfit == 0)
		{
			playerPrefabObj = (GameObject) Resources.Load("Players/Player");
		}
		else
		{
			playerPrefabObj = (GameObject) Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		}
		
		playerPrefab = (Transform) playerPrefabObj.GetComponent(typeof(Transform));
		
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
		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
		
		// The player is created here rather than in Start, so that by the time Start runs,
		// FindWithTag("Player") can return it.
		Instantiate(playerPrefab, new Vector3(-0.6370365f,0.1981766f,-0.2959051f), Quaternion.identity);
	}
	
	/// <summary>
	/// Intro sequence. It sets the camera and boundaries for the screen ratio, then plays a timed
	/// cut: the UI hides, the player walks in, the camera pans to cameraPoint01 and returns. The
	/// waits add up to 5.9 seconds before the move pad is re-enabled.
	/// </summary>
	public virtual IEnumerator  Start() 
	{
		// Read through the ES2 save under the key "Stage"; LoadLevel writes the same key.
		stageProgress = ES2.Load<int>("Stage");
		
		screenRatio = gl.screenRatio;
		
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		
		enemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09"];
		enemy02Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy09_2"];

		witchEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WitchEnemy"];

		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		// Boundaries sit outside the camera limits. For 4/3 and 16/9, the left boundary goes to
		// 0.25 − 0.5285 = −0.2785 and the right to 7 + 0.5285 = 7.5285. For 3/2, both are pulled
		// in by 0.083, giving 0.19 − 0.5285 + 0.083 = −0.2555 and 7.4455.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = 7f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f + 0.083f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f - 0.083f);
		}
		else if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 7f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 7f;
			
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if (screenRatio == "19.5/9")
		{
			//Set For Camera
			cameraCtrl.minPos.x = 0.407f;
			cameraCtrl.maxPos.x = 6.843f;

			// With the extra 0.157, 19.5/9 boundaries land on 0.407 − 0.157 − 0.5285 = −0.2785 and
			// 6.843 + 0.157 + 0.5285 = 7.5285. These match the 4/3 values, while the camera range
			// is narrower.
			SetPositionX(boundryLeft, cameraCtrl.minPos.x - 0.157f - 0.5285f);
			SetPositionX(boundryRight, cameraCtrl.maxPos.x + 0.157f + 0.5285f);
			
			// Moves the camera root right by the same 0.157 used in the boundary offsets above.
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f , 0 , 0);
		}
		
		//music & sfx
		if (gl.musicTrigger == 1 && !AudioController.IsPlaying("Ghost"))
			AudioController.PlayMusic("Ghost", 1.0f, 0, 0);
		
		if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb"))
			AudioController.PlayAmbienceSound("Amb", 1.0f, 0, 0);
		
		// Camera following is off while the player auto-walks in, and is switched back on 2.1
		// seconds later, just before the pan to cameraPoint01.
		cameraCtrl.enable = false;
		
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		
		PlayerAutoMove01();
		
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.7f);
		
		cameraCtrl.enable = true;
		
		ChangeCameraTarget01();
		
		yield return new WaitForSeconds(0.7f);
		
		AudioController.Play("FakeLaugh");
		
		yield return new WaitForSeconds(2.3f);
		
		// Started as its own coroutine so that it can restore the camera smoothing a second later
		// while this sequence continues.
		StartCoroutine(RecoverCameraTarget());
		
		yield return new WaitForSeconds(0.3f);
		
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		
		// The princess object is hidden only at the end of the intro, after the UI has come back.
		princess.SetActiveRecursively(false);
		
		// Control returns to the player only here, at the very end of the intro.
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Per-frame stage logic. It eases the camera limits back out after a wave, then for each wave
	/// in order checks its trigger, runs its setup once, spawns on a one-second timer, and ends the
	/// wave when the kill target is met. Last, it watches for the exit once the third wave is over.
	/// </summary>
	public virtual void  Update() 
	{
		if (toDefault)
		{
			// Limits widen only while the player is moving sideways, at 0.8 units per second. For
			// example, a minimum of 3.0 returning to 0.25 needs about 3.44 seconds of movement.
			// The clamps below stop the limits from overshooting the defaults.
			if (playerCtrl.movement.x != 0)
			{
				if (cameraCtrl.minPos.x > defaultPosMinX)
					cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
				
				if (cameraCtrl.maxPos.x < defaultPosMaxX)
					cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
				
				if (cameraCtrl.minPos.x <= defaultPosMinX)
					cameraCtrl.minPos.x = defaultPosMinX;	
				
				if (cameraCtrl.maxPos.x >= defaultPosMaxX)
					cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		
		// Wave one also requires wave0 to be clear. It starts when the player's world x reaches
		// the trigger's world x.
		if (!wave0 && !wave01 && !wave02 && !wave03)
		{
			//---------------------WAVE 01---------------------
			if (wave01_start)
			{
				if (playerTrans.position.x >= wave01_Trigger.position.x)
					wave01 = true;	
			}
		}
		
		//---------------------WAVE 01---------------------
		if (wave01)
		{
			// Cancels any easing still in progress, so the limits set for this wave are not
			// widened while it runs.
			toDefault = false;
			
			if (wave01_start)
			{
				// The arena is anchored on the trigger, with the left boundary 0.519717 behind it
				// and the right 1.044381 ahead. For 4/3, that is a 1.564098-wide strip, with the
				// camera held 0.5285 inside each side. waveLocation is then placed at the
				// midpoint, (right − left) / 2 + left, so for left 2 and right 3.564098 it lands
				// at 2.782049.
				if (screenRatio == "3/2")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f + 0.083f);
					SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f - 0.083f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave01_Trigger.localPosition.x - 0.519717f);
					// For this ratio, the camera insets are 0.68 on the left and 0.655 on the
					// right, not 0.5285 on both sides.
					SetLocalPositionX(boundryRight, wave01_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				//Gimik
				SetPositionX(waveLocation, ((boundryRight.position.x - boundryLeft.position.x)/2) + boundryLeft.position.x);
				StartCoroutine(GhostItem01());
				
				wave01_start = false;
			}
			
			// No spawning happens until GhostItem01 has sent at least seven items.
			if (wave01Enemy)
			{
				//Spawn Enemy
				time += Time.deltaTime;
				
				if (time >= 1)
				{
					// Each second, one spawn is allowed only while fewer than 12 have been counted
					// in total and fewer than 4 are alive. The timer resets either way.
					if (gl.totleCount < 12 && gl.enemyCount < 4)
					{
						SpawnEnemy_W01();
					}
					
					time = 0;
				}
			}
	
			// The wave ends only when both the spawn total and the kill count reach 12. Default
			// then zeroes both counters, so the next wave counts from 0.
			if (gl.totleCount >= 12)
			{
				if (gl.killCount >= 12)
				{
					wave01Enemy = false;
					wave01 = false;
					Default();
				}
			}
		}
		
		// Wave two is only checked when no wave is running. Because wave one's flag stays set
		// until its kills are done, wave two cannot start during wave one even if the player has
		// passed its trigger.
		if (!wave01 && !wave02 && !wave03)
		{
			//---------------------WAVE 02---------------------
			if (wave02_start)
			{
				if (playerTrans.position.x >= wave02_Trigger.position.x)
					wave02 = true;	
			}
		}
		
		//---------------------WAVE 02---------------------
		if (wave02)
		{
			// Wave two has no ghost-item step, so its spawn timer runs from the first frame of the
			// wave.
			toDefault = false;
			
			if (wave02_start)
			{
				if (screenRatio == "3/2")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f + 0.083f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f - 0.083f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave02_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave02_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				//Set Location
				SetPositionX(waveLocation, ((boundryRight.position.x - boundryLeft.position.x)/2) + boundryLeft.position.x);
				
				wave02_start = false;
			}
			
			//Spawn Enemy
			time += Time.deltaTime;
			
			if (time >= 1)
			{
				// Wave two caps at 15 total spawns with at most 4 alive, and ends at 15 kills.
				if (gl.totleCount < 15 && gl.enemyCount < 4)
				{
					SpawnEnemy_W02();
				}
				
				time = 0;
			}
			
			if (gl.totleCount >= 15)
			{
				if (gl.killCount >= 15)
				{
					wave02 = false;
					Default();
				}
			}
		}
		
		// Wave three is gated the same way, so it only starts after wave two has ended.
		if (!wave01 && !wave02 && !wave03)
		{
			//---------------------WAVE 03---------------------
			if (wave03_start)
			{
				if (playerTrans.position.x >= wave03_Trigger.position.x)
					wave03 = true;	
			}
		}
		
		//---------------------WAVE 03---------------------
		if (wave03)
		{
			toDefault = false;

			// Same trigger-anchored arena as the earlier waves. Here GhostItem02 gates the
			// spawning instead of GhostItem01.
			if (wave03_start)
			{
				if (screenRatio == "3/2")
				{
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f + 0.083f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f - 0.083f);

					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					//Set For Boundry
					SetLocalPositionX(boundryLeft, wave03_Trigger.localPosition.x - 0.519717f);
					SetLocalPositionX(boundryRight, wave03_Trigger.localPosition.x + 1.044381f);
					
					//Set For Camera
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				
				//Gimik
				SetPositionX(waveLocation, ((boundryRight.position.x - boundryLeft.position.x)/2) + boundryLeft.position.x);
				StartCoroutine(GhostItem02());
				
				wave03_start = false;
			}
			
			if (wave03Enemy)
			{
				//Spawn Enemy
				time += Time.deltaTime;
				
				if (time >= 1)
				{
					// Wave three spawns witch enemies, with at most 3 alive and 13 in total. It
					// ends at 13 kills.
					if (gl.totleCount < 13 && gl.enemyCount < 3)
					{
						SpawnWitchEnemy();
					}
					
					time = 0;
				}
			}
			
			if (gl.totleCount >= 13)
			{
				if (gl.killCount >= 13)
				{
					wave03Enemy = false;
					wave03 = false;
					Default();

					// Arms the exit only after the final wave is cleared.
					nextStage = true;
				}
			}
		}

		if (nextStage)
		{
			// The exit is at x 7.5, or 7.417 on 3/2 screens, matching that ratio's boundaries
			// being 0.083 further in. The flag is cleared right away, so NextStage starts only
			// once.
			if (playerTrans.position.x >= (screenRatio == "3/2" ? 7.5f - 0.083f : 7.5f))
			{
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}

	}
	
	public virtual void  SpawnWitchEnemy()
	{
		// Unlike the wave-one and wave-two enemies, the witch appears near the player: x is within
		// 0.5 either side of the player, z is random between the up and down boundaries, and the
		// height is fixed.
		witchEnemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(witchEnemyPrefab, new Vector3(playerTrans.position.x + Random.Range(-0.5f, 0.5f), 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
	}

	/// <summary>
	/// Keeps two background tiles, 3.974297 apart, leapfrogging under the player. Done in
	/// LateUpdate so it uses the player's position after this frame's movement.
	/// </summary>
	public virtual void  LateUpdate() 
	{
		//--------------------BG--------------------
		if (playerTrans.position.x > bg02Trans.position.x)
		{
			// When the player passes the right tile, the left tile takes the right tile's place
			// and the right tile moves one width ahead. With tiles at 0 and 3.974297 and the
			// player at 4.0, they become 3.974297 and 7.948594.
			SetPositionX(bg01Trans, bg02Trans.position.x);
			SetPositionX(bg02Trans, bg02Trans.position.x + 3.974297f);
		}
		
		// This is the mirror case: passing left of the left tile shifts both tiles one width back.
		if (playerTrans.position.x < bg01Trans.position.x)
		{
			SetPositionX(bg02Trans, bg01Trans.position.x);
			SetPositionX(bg01Trans, bg01Trans.position.x - 3.974297f);
		}
	}
	
	/// <summary>
	/// Sends "Ghost" to each item with 1.5 seconds between them. Spawning for wave one is switched
	/// on after the seventh item's wait, about 10.5 seconds in, while the remaining items continue.
	/// </summary>
	public virtual IEnumerator  GhostItem01()
	{
		for (var i = 0;i < ghostItem01.Length; i++)
		{
			ghostItem01[i].SendMessage("Ghost", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(1.5f);
			
			// The index test is on 6, so the flag is set once, after the seventh item.
			if (i == 6)
			{
				wave01Enemy = true;
			}
		}
	}
	
	/// <summary>
	/// Same timing as GhostItem01, but it sends wave three's list and switches on wave three's
	/// spawning.
	/// </summary>
	public virtual IEnumerator  GhostItem02()
	{
		for (var i = 0;i < ghostItem02.Length; i++)
		{
			ghostItem02[i].SendMessage("Ghost", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(1.5f);
			
			if (i == 6)
			{
				wave03Enemy = true;
			}
		}
	}
	
	/// <summary>
	/// Picks one of the two pooled enemy types at even odds and spawns it at the boundary on the
	/// far side of the midpoint from the player. The z is random between the up and down
	/// boundaries.
	/// </summary>
	public virtual void  SpawnEnemy_W01()
	{
		var ran = Random.value;
		
		// A player left of the midpoint gets an enemy from the right boundary, and a player right
		// of it gets one from the left. At exactly the midpoint both blocks run, so two enemies
		// are spawned.
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
		
		if (playerTrans.position.x >= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Same side rule as SpawnEnemy_W01. The first two quarter-ranges of the roll spawn the first
	/// type and the last two spawn the second, giving even odds overall.
	/// </summary>
	public virtual void  SpawnEnemy_W02()
	{
		var ran = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.25f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.25f && ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.5f && ran < 0.75f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
		
		if (playerTrans.position.x >= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.25f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.25f && ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.5f && ran < 0.75f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Same selection and placement as SpawnEnemy_W02. Update does not call it; wave three spawns
	/// through SpawnWitchEnemy.
	/// </summary>
	public virtual void  SpawnEnemy_W03()
	{
		var ran = Random.value;
		
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.25f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.25f && ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.5f && ran < 0.75f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
		
		if (playerTrans.position.x >= waveLocation.position.x)
		{
			//Spawn Pair Enemy
			if (ran < 0.25f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.25f && ran < 0.5f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else if (ran >= 0.5f && ran < 0.75f)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy02Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Leaves the stage. It fades out, records progress and the next level name, clears the public
	/// pool, then loads the "Loading" scene, which is left to read the "LoadLevel" key.
	/// </summary>
	public virtual IEnumerator  LoadLevel()
	{
		// Music is faded over 2 seconds only when the music setting is on.
		if (gl.musicTrigger == 1)
			AudioController.StopMusic(2.0f);
		
		// Set here and in RestartLevel when the stage is being left.
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		// Raises the saved stage to 31 only if it is lower, so finishing this stage again never
		// lowers a higher saved progress.
		if (stageProgress < 31)
			ES2.Save(31, "Stage");
		
		ES2.Save(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.3f);
		
		// Pooled objects are despawned during the fade, and the scene load comes 0.1 seconds
		// later.
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Same fade and pool clear as LoadLevel, but nothing is saved and scene "30" is loaded again
	/// directly.
	/// </summary>
	public virtual IEnumerator  RestartLevel()
	{
		loadLevel = true;
		
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("30");
	}
	
	/// <summary>
	/// Lets another object start wave two by message, without the player reaching its trigger.
	/// </summary>
	public virtual void  Wave02()
	{
		wave02 = true;
	}
	
	/// <summary>
	/// Run when a wave is cleared. It shows the tutorial finger and arrow again, moves the
	/// boundaries straight out to the open-area positions for the screen ratio, and sets toDefault
	/// so Update widens the camera limits gradually. It also zeroes GameLogic's spawn and kill
	/// counters for the next wave.
	/// </summary>
	public virtual void  Default()
	{
		spEnemy = false;
		
		( (Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		( (Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		// The boundaries jump at once, while the camera limits follow in Update only as the player
		// moves.
		toDefault = true;
		
		// These are the same open-area boundary positions Start uses, except that 3/2 takes 0.25
		// as its minimum here where Start used 0.19.
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;

			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.407f;
			defaultPosMaxX = 6.843f;

			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	/// <summary>
	/// Performs the same steps as Default, with the same values for each screen ratio.
	/// </summary>
	public virtual void Default02()
	{
		spEnemy = false;
		
		( (Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		( (Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.407f;
			defaultPosMaxX = 6.843f;
			
			SetPositionX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPositionX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	public virtual void  PlayerAutoMove01()
	{
		// Sends the player an auto-walk target just right of the spawn point; the false argument
		// is passed as the walk direction.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Exit sequence. It disables the move pad, lets the player walk through, sends it toward x 99
	/// so it keeps walking right, asks it to save its health, and starts LoadLevel one second
	/// later.
	/// </summary>
	public virtual IEnumerator  NextStage()
	{
		movePad.SendMessage("CtrlFalse");
		
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// The target keeps the player's current z, so the walk off-screen is straight along x.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Points the camera at a fixed scene point for the intro. Clamping and offset are turned off
	/// so the camera can go past its limits, and smoothing is set to 4.
	/// </summary>
	public virtual void  ChangeCameraTarget01()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	/// <summary>
	/// Hands the camera back to the player with clamping and offset on. Smoothing stays at 4 for
	/// one second, so the return eases in, and is then set to 5.
	/// </summary>
	public virtual IEnumerator  RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		
		yield return new WaitForSeconds(1);
		
		cameraCtrl.smooth = 5;
	}
	
	/// <summary>
	/// Message entry points that let other objects show or hide the UI and turn the move pad on or
	/// off.
	/// </summary>
	public virtual void  UIIn()
	{
		UIAnim.Play("UIIn");
	}
	
	public virtual void  UIOut()
	{
		UIAnim.Play("UIOut");
	}
	
	public virtual void  CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Sets a flag that nothing shown here reads.
	/// </summary>
	public virtual void  PassiveEnemy()
	{
		passiveEnemy = true;
	}
	
	public virtual void  Main() 
	{
	}
}
