/*
 * Runs a shop stage scene. Awake loads the player prefab picked by the outfit value of the
 * GameLogic component on this object, caches scene objects found by tag and name, and spawns the
 * player. Start animates and arms the five weapon shelves, fits the camera limits and side
 * boundaries to the screen ratio string, hides the UI and walks the player in. WhenAutoMoveOver
 * gives control back and sets nextStage. From then on, Update watches for the player to walk left
 * past a fixed x, and NextStage and LoadLevel walk the player out, save progress and switch
 * scenes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class StageShop03Flow : MonoBehaviour
{
	private string screenRatio;
	
	public string nextLevelName;
	public bool cutStart;
	public bool wave0;
	public bool wave01;
	public bool wave02;
	public bool wave03;
	private bool nextStage;
	
	private bool wave0_start = true;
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
	
	private Transform enemy01Prefab;
	private Transform enemyInstance;
	private Transform enemy03Prefab;
	private Transform enemy03_2Prefab;
	private Transform bombEnemy01Prefab;
	private Transform wildEnemy01Prefab;
	private Transform wildEnemyInstance;
	private Transform bigEnemy01Prefab;
	private Transform bigEnemyInstance;
	
	private Transform friendPrefab;
	private Transform friendInstance01;
	private Transform friendInstance02;
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	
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
	private Transform wave03_Trigger;
	
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	public Transform waveLocation;
    public Transform waveSpawnL;
    public Transform waveSpawnR;
    public WellFired.USSequencer cut01;
    
    public Transform cameraPoint01;
	public Transform cameraPoint02;
	
	private bool toDefault;
	/// <summary>
	/// Target camera limits that Update widens minPos.x and maxPos.x towards while toDefault is
	/// set.
	/// </summary>
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	private bool spEnemy;
	private bool passiveEnemy;
	
	public ShopWeapons shopWeapons;
	public ShopWeapons shopWeapons02;
	public ShopWeapons shopWeapons03;
	public ShopWeapons shopWeapons04;
	public ShopWeapons shopWeapons05;

	// Define trader model
	public SmoothMoves.BoneAnimation traderAnim;
	
	////////////// Audio /////////////
	private AudioController thisAudio;
	
	////////////// LoadLevel /////////////
	private bool loadLevel;

	public virtual void Awake()
	{
		// Every Find or FindWithTag in Awake needs its object to be in the scene, or the cast
		// chain throws; Awake runs before Start, so these references are ready when Start uses
		// them.
		thisAudio = ((AudioController)(((GameObject)GameObject.FindWithTag("Audio")).GetComponent(typeof(AudioController))));
		
		gl = ((GameLogic)(((GameLogic)GetComponent(typeof(GameLogic)))));
		// Outfit 0 picks the base prefab, and any other value n loads "Players/Outfit/Player_On";
		// for example, outfit 2 loads Players/Outfit/Player_O2.
		if (gl.outfit == 0)
		{
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		}
		else
		{
			playerPrefabObj = (GameObject)Resources.Load(("Players/Outfit/Player_O" + gl.outfit));
		}
		playerPrefab = ((Transform)(playerPrefabObj.GetComponent(typeof(Transform))));
		
		cameraCtrl = ((CameraCtrl)(((GameObject)GameObject.FindWithTag("CameraRoot")).GetComponent(typeof(CameraCtrl))));
		
		movePad = ((MovePad)(((GameObject)GameObject.FindWithTag("MovePad")).GetComponent(typeof(MovePad))));
		
		UIAnim = ((Animation)(((GameObject)GameObject.FindWithTag("UICamera")).GetComponent(typeof(Animation))));
		
		boundryLeft = ((Transform)(((GameObject)GameObject.Find("BoundryLeft")).GetComponent(typeof(Transform))));
		boundryRight = ((Transform)(((GameObject)GameObject.Find("BoundryRight")).GetComponent(typeof(Transform))));
		boundryUp = ((Transform)(((GameObject)GameObject.Find("BoundryUp")).GetComponent(typeof(Transform))));
		boundryDown = ((Transform)(((GameObject)GameObject.Find("BoundryDown")).GetComponent(typeof(Transform))));
		
		boundry01 = ((Transform)(((GameObject)GameObject.Find("Boundry01")).GetComponent(typeof(Transform))));
		boundry02 = ((Transform)(((GameObject)GameObject.Find("Boundry02")).GetComponent(typeof(Transform))));
		
		wave0_Trigger = ((Transform)(((GameObject)GameObject.Find("Wave0_Trigger")).GetComponent(typeof(Transform))));
		wave01_Trigger = ((Transform)(((GameObject)GameObject.Find("Wave01_Trigger")).GetComponent(typeof(Transform))));
		wave02_Trigger = ((Transform)(((GameObject)GameObject.Find("Wave02_Trigger")).GetComponent(typeof(Transform))));
		wave03_Trigger = ((Transform)(((GameObject)GameObject.Find("Wave03_Trigger")).GetComponent(typeof(Transform))));
		
		// The player is spawned here so that Start can find it by the Player tag.
		UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}

	public virtual System.Collections.IEnumerator Start()
	{
		// All five shelves start their animation and are armed with CanCheck; TraderStand later
		// repeats this for the first two shelves only.
		StartCoroutine(shopWeapons.PlayShelfAnim());
		StartCoroutine(shopWeapons02.PlayShelfAnim());
		StartCoroutine(shopWeapons03.PlayShelfAnim());
		StartCoroutine(shopWeapons04.PlayShelfAnim());
		StartCoroutine(shopWeapons05.PlayShelfAnim());
		
		shopWeapons.CanCheck();
		shopWeapons02.CanCheck();
		shopWeapons03.CanCheck();
		shopWeapons04.CanCheck();
		shopWeapons05.CanCheck();
		
		traderAnim["Jump"].speed = 5f;
		traderAnim.Play("Jump");
		
		screenRatio = gl.screenRatio;
		
		playerTrans = ((Transform)(((GameObject)GameObject.FindWithTag("Player")).GetComponent(typeof(Transform))));
		playerCtrl = ((PlayerCtrl_Touch)(((GameObject)GameObject.FindWithTag("Player")).GetComponent(typeof(PlayerCtrl_Touch))));
		
		// Each pool and prefab key must exist in the PoolManager, or this lookup fails.
		enemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01"];
		enemy03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		bombEnemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BombEnemy01"];
		wildEnemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WildEnemy01"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		Vector3 leftPos;
		Vector3 rightPos;
		
		// For "3/2", the left boundary is 0.25 - 0.5285 + 0.083 = -0.1955 and the right is 1.8 +
		// 0.5285 - 0.083 = 2.2455, so the walls sit 0.083 closer in than for "4/3" and "16/9",
		// which give -0.2785 and 2.3285. Any other string leaves the camera limits and boundaries
		// as they are.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 1.8f;
			
			leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			boundryLeft.position = leftPos;
			rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 1.8f;
			
			leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = leftPos;
			rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 1.8f;
			
			leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = leftPos;
			rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "19.5/9")
		{
			// The limits are narrower here, and the camera root moves 0.157 to the right, so the
			// boundaries include that shift: left = 0.407 - 0.157 - 0.5285 + 0.08 = -0.1985, right
			// = 1.643 + 0.157 + 0.5285 = 2.3285.
			cameraCtrl.minPos.x = 0.407f;
			cameraCtrl.maxPos.x = 1.643f;
			
			leftPos = boundryLeft.position;
			leftPos.x = (cameraCtrl.minPos.x - 0.157f - 0.5285f) + 0.08f; //0.157 because camera move to right 0.157 distance
			boundryLeft.position = leftPos;
			rightPos = boundryRight.position;
			rightPos.x = (cameraCtrl.maxPos.x + 0.157f) + 0.5285f; //0.157 because camera move to right 0.157 distance
			boundryRight.position = rightPos;
			
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f, 0, 0);
		}
		
		// Music is started only when BG is not already playing, so a track carried over from an
		// earlier scene is not restarted.
		if (!AudioController.IsPlaying("BG"))
		{
			AudioController.PlayMusic("BG", 1f, 0f, 0f);
		}
		
		// The camera stops following and the UI slides out for the entry walk; the 0.4 s wait lets
		// UIOut play before the walk begins.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(.4f);
		
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		// While the player moves sideways, each limit moves out at 0.8 units per second. For
		// example, minPos.x at 0.5 with a default of 0.25 loses about 0.0133 per frame at 60 fps
		// and reaches the default in about 0.31 s.
		if (toDefault && (playerCtrl.movement.x != 0))
		{
			if (!(cameraCtrl.minPos.x <= defaultPosMinX))
			{
				cameraCtrl.minPos.x -= ((Time.deltaTime * 0.8f));
			}
			if (!(cameraCtrl.maxPos.x >= defaultPosMaxX))
			{
				cameraCtrl.maxPos.x += ((Time.deltaTime * 0.8f));
			}
			// These clamps remove the last frame's overshoot, so the limits end exactly on the
			// default values.
			if (!(cameraCtrl.minPos.x > defaultPosMinX))
			{
				cameraCtrl.minPos.x = defaultPosMinX;
			}
			if (!(cameraCtrl.maxPos.x < defaultPosMaxX))
			{
				cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		
		if (nextStage)
		{
			// The check waits for the player to reach x ≤ -0.1982389, which is left of the spawn
			// point at -0.637 plus the walk in. Clearing nextStage keeps NextStage from starting
			// again on every later frame.
			if (!(playerTrans.position.x > -0.1982389f))
			{
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
	}

	public virtual System.Collections.IEnumerator WhenAutoMoveOver()
	{
		// The player flags set for the scripted walk are reset before the camera follows again and
		// the UI returns.
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		
		cameraCtrl.enable = true;
		
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(.4f);
		
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		
		// nextStage is set only after the move pad is back, so the exit check in Update starts
		// only after the entry walk has ended.
		nextStage = true;
	}

	public virtual System.Collections.IEnumerator LoadLevel()
	{
		// The Stage9 key is written only when it is missing, so a stored value is never
		// overwritten. The scene to load is saved under the "LoadLevel" key before the switch to
		// the Loading scene.
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		if (!ES2.Exists("Stage9"))
		{
			ES2.Save(1, "Stage9");
		}
		
		ES2.Save(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(.3f);
		
		// The shared pool is cleared once the 0.3 s fade has had time to cover the screen, and 0.1
		// s before the scene changes.
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(.1f);
		
		UnityEngine.Application.LoadLevel("Loading");
	}

	public virtual System.Collections.IEnumerator RestartLevel()
	{
		// This follows the same fade, despawn and wait steps as LoadLevel, but it saves nothing
		// and loads scene "8" directly.
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(.3f);
		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(.1f);
		UnityEngine.Application.LoadLevel("8");
	}

	public virtual void PlayerAutoMove01()
	{
		// The walk target is to the right of the spawn (x -0.637 to 0.0737), with y and z
		// unchanged.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	public virtual System.Collections.IEnumerator NextStage()
	{
		// This message is sent without DontRequireReceiver, so the move pad must handle CtrlFalse,
		// or Unity reports an error.
		movePad.SendMessage("CtrlFalse");
		UIAnim.Play("UIOut");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// The target x of -99 walks the player off the left edge, and keeping the current z keeps
		// the walk on the player's depth.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(-99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		
		//save player hp
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		// The 1 s wait lets the walk out play before LoadLevel fades the screen.
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	public virtual void ChangeCameraTarget01()
	{
		// With clamp and offset off, the camera can travel to the fixed point even if it lies
		// outside the level limits; smooth 4 gives a slower glide than the value 5 that
		// RecoverCameraTarget restores.
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	public virtual void ChangeCameraTarget02()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint02;
	}

	public virtual System.Collections.IEnumerator RecoverCameraTarget()
	{
		// Clamp and offset come back at once, but smooth stays at 4 for 1 s, so the return to the
		// player stays gentle before the normal value 5 applies.
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}

	/// <summary>
	/// UIIn, UIOut, CtrlTrue and CtrlFalse each wrap one call, so other objects can trigger these
	/// steps by method name.
	/// </summary>
	public virtual void UIIn()
	{
		UIAnim.Play("UIIn");
	}

	public virtual void UIOut()
	{
		UIAnim.Play("UIOut");
	}

	public virtual void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual System.Collections.IEnumerator TraderStand()
	{
		// The timed steps add up to 0.5 + 1.5 + 3.8 + 1 + 0.6 = 7.4 s. Control is off for the
		// whole span and comes back just before the two shelves are armed again.
		UIAnim.Play("UIOut");
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(.5f); // wait spawn event starts
		ChangeCameraTarget02();
        yield return new WaitForSeconds(1.5f); // wait until event completes
        
        traderAnim.Play("Jump");
        yield return new WaitForSeconds(3.8f); // wait until event completes
        
        // Only the first two shelves are animated again here.
        StartCoroutine(shopWeapons.PlayShelfAnim());
		StartCoroutine(shopWeapons02.PlayShelfAnim());
        
        yield return new WaitForSeconds(1);
        StartCoroutine(RecoverCameraTarget());
        
        UIAnim.Play("UIIn");
        yield return new WaitForSeconds(.6f);

        movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
        
        shopWeapons.CanCheck();
		shopWeapons02.CanCheck();
	}

	/// <summary>
	/// Main is empty and has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
}
