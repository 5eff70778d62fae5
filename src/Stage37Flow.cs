/*
 * Runs one stage as a timed script. Awake loads the player and ride prefabs chosen by gl.outfit,
 * spawns them and caches scene objects. Start plays an opening cutscene and then gives control
 * back to the move pad. Update compares the player's x against four trigger transforms and opens
 * waves one at a time. Each wave narrows the left and right boundaries and the camera limits
 * around its trigger, spawns pooled enemies on a random timer, and then calls Default or Default02
 * once totleCount and killCount reach its quota. The later triggers start the Cut02 and Cut03
 * coroutines, and CutRideTrue ends the stage through LoadLevel.
 */
using System;
using System.Collections;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;

[Serializable]
public class Stage37Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start and compared against "3/2", "4/3", "16/9" and "19.5/9";
	/// any other value matches no branch, so bounds and camera limits keep their previous values.
	/// </summary>
	private string screenRatio;

	public string nextLevelName;

	public bool cutStart;

	/// <summary>
	/// Public wave flags; while wave0, wave01 or wave02 is true, Update runs that wave's spawn
	/// timer and quota check every frame.
	/// </summary>
	public bool wave0;

	public bool wave01;

	public bool wave02;

	public bool wave03;

	private bool nextStage;

	/// <summary>
	/// One-shot latches that start true; each is cleared when its wave's setup runs, so bound
	/// placement and trigger entry happen once per scene.
	/// </summary>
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

	private Transform enemyPrefab;

	private Transform enemyInstance;

	private Transform marvelPrefab;

	private Transform marvelInstance;

	private CameraCtrl cameraCtrl;

	private GameLogic gl;

	private MovePad movePad;

	/// <summary>
	/// Spawn timer shared by every wave: time accumulates deltaTime, and when it reaches
	/// timeInterval (first 0.5 s, then a random 0.3 to 1.5 s) a spawn is attempted and time resets
	/// to zero.
	/// </summary>
	public float time;

	private float timeInterval = 0.5f;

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

	/// <summary>
	/// Its x is moved to the midpoint of the current left and right bounds at wave setup;
	/// SpawnEnemy compares the player's x against it to pick the spawn side.
	/// </summary>
	public Transform waveLocation;

	public Transform waveSpawnL;

	public Transform waveSpawnR;

	public Transform cameraPoint01;

	public Transform cameraPoint02;

	public Transform cameraPoint03;

	public Transform cameraPoint04;

	public Transform cutEnemyTrans;

	public Transform knightTrans;

	public BoneAnimation knightAnim;

	/// <summary>
	/// While true, Update slides run enemies 02 to 04 right at their own speeds; Cut02 sets it
	/// before showing them and clears it before hiding them.
	/// </summary>
	private bool cutRun01;

	public Transform cutRunEnemy01Trans;

	public Transform cutRunEnemy02Trans;

	public Transform cutRunEnemy03Trans;

	public Transform cutRunEnemy04Trans;

	private BoneAnimation cutRunEnemy01Anim;

	private BoneAnimation cutRunEnemy02Anim;

	private BoneAnimation cutRunEnemy03Anim;

	private BoneAnimation cutRunEnemy04Anim;

	public Transform cutRunEnemy05Trans;

	public Transform cutRunEnemy06Trans;

	public Transform cutRunEnemy07Trans;

	public Transform cutRunEnemy08Trans;

	private BoneAnimation cutRunEnemy05Anim;

	private BoneAnimation cutRunEnemy06Anim;

	private BoneAnimation cutRunEnemy07Anim;

	private BoneAnimation cutRunEnemy08Anim;

	public Animation shipAnim;

	public Transform cutGunTrans;

	public Transform cutGunParentTrans;

	public BoneAnimation cutGunAnim;

	public Renderer cutGunArrowRender;

	private GameObject playerRidePrefabObj;

	private Transform playerRidePrefab;

	private Transform playerRideTrans;

	public Transform playerRidePos;

	/// <summary>
	/// While true, Update moves cutEnemyTrans right at 0.2 units per second during the opening
	/// cutscene.
	/// </summary>
	private bool cutEnemyMove;

	/// <summary>
	/// Set by Default or Default02 and cleared at each wave setup; while set, Update eases the
	/// camera's minPos.x and maxPos.x toward defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private bool toDefault;

	private float defaultPosMinX;

	private float defaultPosMaxX;

	private AudioController publicAudio;

	private AudioController thisAudio;

	private Transform breakItemSmokePrefab;

	/// <summary>
	/// Once set by CutRideTrue, LateUpdate moves the player diagonally every frame; nothing in this
	/// class clears it before the scene changes.
	/// </summary>
	private bool gunFly;

	public float flySpeed;

	private bool loadLevel;

	/// <summary>
	/// Read from the "Stage" key in Start; LoadLevel writes 38 only when this is lower, so saved
	/// progress is never lowered.
	/// </summary>
	private int stageProgress;

	public virtual void Awake()
	{
		// Each lookup assumes the tagged or named object exists. A missing one makes the chained
		// GetComponent call throw a NullReferenceException, which stops Awake before the player is
		// spawned.
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		// An outfit of 0 loads the default prefab; any other value is appended to the path, so
		// outfit 3 loads "Players/Outfit/Player_O3". A path with no asset leaves the object null,
		// and the next line then throws.
		if (gl.outfit == 0)
		{
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		}
		else
		{
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		}
		playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));
		// The ride prefab follows the same outfit rule as the player prefab, using a different
		// folder and the "PlayerFist_O" prefix.
		if (gl.outfit == 0)
		{
			playerRidePrefabObj = (GameObject)Resources.Load("Players/PlayerFist/Hero/PlayerFist");
		}
		else
		{
			playerRidePrefabObj = (GameObject)Resources.Load("Players/PlayerFist/Outfit/PlayerFist_O" + gl.outfit);
		}
		playerRidePrefab = (Transform)playerRidePrefabObj.GetComponent(typeof(Transform));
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
		cutRunEnemy01Anim = (BoneAnimation)cutRunEnemy01Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy02Anim = (BoneAnimation)cutRunEnemy02Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy03Anim = (BoneAnimation)cutRunEnemy03Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy04Anim = (BoneAnimation)cutRunEnemy04Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy05Anim = (BoneAnimation)cutRunEnemy05Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy06Anim = (BoneAnimation)cutRunEnemy06Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy07Anim = (BoneAnimation)cutRunEnemy07Trans.gameObject.GetComponent(typeof(BoneAnimation));
		cutRunEnemy08Anim = (BoneAnimation)cutRunEnemy08Trans.gameObject.GetComponent(typeof(BoneAnimation));
		// Run enemies start hidden; Cut02 activates them in two groups of four and later destroys
		// them.
		cutRunEnemy01Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy02Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy03Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy04Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy05Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy06Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy07Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy08Trans.gameObject.SetActiveRecursively(false);
		// The spawned player is not stored. Start finds it again by the "Player" tag, which works
		// because Unity runs every Awake before any Start.
		UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
		playerRideTrans = (Transform)UnityEngine.Object.Instantiate(playerRidePrefab, playerRidePos.position, Quaternion.identity);
		// DontRequireReceiver makes the message a no-op if nothing on the ride object handles
		// BoundaryCtrl; the same option is used for most messages in this class.
		playerRideTrans.gameObject.SendMessage("BoundaryCtrl", SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator Start()
	{
		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		// Pool and prefab names must exist in PoolManager; SpawnEnemy, Cut02 and CutRideTrue spawn
		// from these cached prefabs.
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy11"];
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		breakItemSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		// Idle and ShipGo share layer 1, so playing one replaces the other. ShipWave sits on layer
		// 2 with additive blending, so its motion is layered on top of whichever base clip is
		// running.
		shipAnim["Idle"].layer = 1;
		shipAnim["ShipGo"].layer = 1;
		shipAnim["ShipWave"].layer = 2;
		shipAnim["ShipWave"].blendMode = AnimationBlendMode.Additive;
		shipAnim.Play("Idle");
		shipAnim.Play("ShipWave");
		// Sets the camera limits and outer bounds for the non-wave state. For "3/2", minPos.x is
		// 0.23 and boundryLeft.x becomes 0.23 - 0.5285 + 0.083 = -0.2155. boundryRight.x becomes
		// maxPos.x + 0.4455, where maxPos.x is the wave03 trigger x plus 1.31.
		if (screenRatio == "3/2")
		{
			float num = (cameraCtrl.minPos.x = 0.23f);
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			float an = num - 0.5285f + 0.083f;
			Vector3 position = boundryLeft.position;
			position.x = an;
			boundryLeft.position = position;
			float an2 = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			Vector3 position2 = boundryRight.position;
			position2.x = an2;
			boundryRight.position = position2;
		}
		else if (screenRatio == "4/3")
		{
			float num2 = (cameraCtrl.minPos.x = 0.23f);
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			float an3 = num2 - 0.5285f;
			Vector3 position3 = boundryLeft.position;
			position3.x = an3;
			boundryLeft.position = position3;
			float an4 = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 position4 = boundryRight.position;
			position4.x = an4;
			boundryRight.position = position4;
		}
		else if (screenRatio == "16/9")
		{
			float num3 = (cameraCtrl.minPos.x = 0.23f);
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f;
			float an5 = num3 - 0.5285f;
			Vector3 position5 = boundryLeft.position;
			position5.x = an5;
			boundryLeft.position = position5;
			float an6 = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 position6 = boundryRight.position;
			position6.x = an6;
			boundryRight.position = position6;
		}
		else if (screenRatio == "19.5/9")
		{
			// For "19.5/9", the left bound is 0.387 - 0.157 - 0.5285 = -0.2985, which is the same
			// value as in the "4/3" branch. The right bound also matches, at the trigger x plus
			// 1.8385. Only the camera limits are pulled in by 0.157 on each side, and the camera
			// root is shifted by +0.157 in x.
			float num4 = (cameraCtrl.minPos.x = 0.387f);
			cameraCtrl.maxPos.x = wave03_Trigger.position.x + 1.31f - 0.157f;
			float an7 = num4 - 0.157f - 0.5285f;
			Vector3 position7 = boundryLeft.position;
			position7.x = an7;
			boundryLeft.position = position7;
			float an8 = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
			Vector3 position8 = boundryRight.position;
			position8.x = an8;
			boundryRight.position = position8;
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0f, 0f);
		}
		// Music and ambience start only when their gl triggers equal exactly 1.
		if (gl.musicTrigger == 1)
		{
			AudioController.PlayMusic("Mission", 1f, 0f, 0f);
		}
		if (gl.sfxTrigger == 1)
		{
			AudioController.PlayAmbienceSound("Amb", 1f, 0f, 0f);
		}
		// The opening cutscene is a chain of fixed waits. The player auto-moves at 0.4 s, the
		// camera moves to cameraPoint01 at 2.1 s, and the knight plays Marvel at about 5.25 s.
		// Control returns at about 7.1 s, after the UI comes back in.
		cameraCtrl.enable = true;
		playerCtrl.cutRideTrans = cutGunTrans;
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		// Sends the player toward a fixed point; SpawnShadow follows in the same frame.
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.7f);
		cameraCtrl.enable = true;
		ChangeCameraTarget01();
		yield return new WaitForSeconds(0.15f);
		cutEnemyMove = true;
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("Cut1");
		yield return new WaitForSeconds(2.2f);
		// Sets only the knight's x scale to a fixed value, keeping y and z, before its Marvel clip
		// plays.
		float a = 0.0009494193f;
		Vector3 vector = knightTrans.localScale;
		vector.x = a;
		knightTrans.localScale = vector;
		yield return new WaitForSeconds(0.6f);
		knightAnim.Play("Marvel");
		AudioController.Play("Cut2");
		yield return new WaitForSeconds(0.6f);
		// Started as its own coroutine, so this sequence continues without waiting out
		// RecoverCameraTarget's one-second delay.
		StartCoroutine(RecoverCameraTarget());
		yield return new WaitForSeconds(0.3f);
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.4f);
		// Movement stops before the Destroy calls. Otherwise, on the next frames Update would call
		// Translate on a destroyed transform.
		cutEnemyMove = false;
		yield return null;
		UnityEngine.Object.Destroy(cutEnemyTrans.gameObject);
		UnityEngine.Object.Destroy(knightTrans.gameObject);
		yield return null;
		// Controls are re-enabled only after both cutscene objects have been removed.
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		if (cutEnemyMove)
		{
			cutEnemyTrans.Translate(Vector3.right * Time.deltaTime * 0.2f);
		}
		if (cutRun01)
		{
			cutRunEnemy02Trans.Translate(Vector3.right * Time.deltaTime * 0.25f);
			cutRunEnemy03Trans.Translate(Vector3.right * Time.deltaTime * 0.35f);
			cutRunEnemy04Trans.Translate(Vector3.right * Time.deltaTime * 0.33f);
		}
		// Limits widen only on frames where the player's movement.x is non-zero, at 0.8 units per
		// second. For example, a minPos.x of 1.0 reaches a default of 0.23 after about 0.96 s of
		// movement. The two clamps then snap any overshoot onto the default value.
		if (toDefault && playerCtrl.movement.x != 0f)
		{
			if (cameraCtrl.minPos.x > defaultPosMinX)
			{
				cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			}
			if (cameraCtrl.maxPos.x < defaultPosMaxX)
			{
				cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			}
			if (cameraCtrl.minPos.x <= defaultPosMinX)
			{
				cameraCtrl.minPos.x = defaultPosMinX;
			}
			if (cameraCtrl.maxPos.x >= defaultPosMaxX)
			{
				cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		// Wave0 can open only while no wave flag is set, its latch is still true, and the player
		// has reached the trigger's x.
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave0_start && playerTrans.position.x >= wave0_Trigger.position.x)
		{
			wave0 = true;
		}
		if (wave0)
		{
			toDefault = false;
			if (wave0_start)
			{
				// Bounds are written in local space and then read back in world space for the
				// camera limits. For "4/3" with a trigger at local x 2.0, the left bound becomes
				// 1.480283 and the right bound 3.044381. Each camera limit is inset 0.5285 from
				// its world bound, while "19.5/9" uses insets of 0.68 and 0.655.
				if (screenRatio == "3/2")
				{
					float an = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					float an = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					float an = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					float an = wave0_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave0_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				// Midpoint of the bounds. For example, left 1.48 and right 3.04 give (3.04 - 1.48)
				// / 2 + 1.48 = 2.26.
				float center = (boundryRight.position.x - boundryLeft.position.x) / 2f + boundryLeft.position.x;
				Vector3 position = waveLocation.position;
				position.x = center;
				waveLocation.position = position;
				wave0_start = false;
				AudioController.Play("EnemyRoar");
			}
			time += Time.deltaTime;
			if (time >= timeInterval)
			{
				// Wave0 spawns only while fewer than 5 enemies have been counted in total and
				// fewer than 3 are alive. The interval is re-rolled even when a spawn is skipped.
				if (gl.totleCount < 5 && gl.enemyCount < 3)
				{
					SpawnEnemy();
				}
				time = 0f;
				timeInterval = UnityEngine.Random.Range(0.3f, 1.5f);
			}
			// Wave0 ends when both totleCount and killCount reach 5. Default02 resets these
			// counters to zero, which keeps the next wave's quota check from passing immediately.
			if (gl.totleCount >= 5 && gl.killCount >= 5)
			{
				wave0 = false;
				Default02();
			}
		}
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start && playerTrans.position.x >= wave01_Trigger.position.x)
		{
			wave01 = true;
		}
		if (wave01)
		{
			toDefault = false;
			if (wave01_start)
			{
				if (screenRatio == "3/2")
				{
					float an = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					float an = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					float an = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					float an = wave01_Trigger.localPosition.x - 0.519717f;
					Vector3 localPosition = boundryLeft.localPosition;
					localPosition.x = an;
					boundryLeft.localPosition = localPosition;
					float an2 = wave01_Trigger.localPosition.x + 1.044381f;
					Vector3 localPosition2 = boundryRight.localPosition;
					localPosition2.x = an2;
					boundryRight.localPosition = localPosition2;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				float center = (boundryRight.position.x - boundryLeft.position.x) / 2f + boundryLeft.position.x;
				Vector3 position = waveLocation.position;
				position.x = center;
				waveLocation.position = position;
				wave01_start = false;
			}
			time += Time.deltaTime;
			if (time >= timeInterval)
			{
				// Wave01 allows 12 in total and 4 alive at once.
				if (gl.totleCount < 12 && gl.enemyCount < 4)
				{
					SpawnEnemy();
				}
				time = 0f;
				timeInterval = UnityEngine.Random.Range(0.3f, 1.5f);
			}
			// Wave01 finishes at 12 counted and 12 killed and calls Default, which has the same
			// body as Default02.
			if (gl.totleCount >= 12 && gl.killCount >= 12)
			{
				wave01 = false;
				Default();
			}
		}
		// Clearing the latch in the same frame ensures Cut02 is started only once. wave02 itself
		// is set at the end of Cut02, so spawning waits for the cutscene to finish.
		if (!wave01 && !wave02 && !wave03 && wave02_start && playerTrans.position.x >= wave02_Trigger.position.x)
		{
			StartCoroutine(Cut02());
			wave02_start = false;
		}
		if (wave02)
		{
			time += Time.deltaTime;
			if (time >= timeInterval)
			{
				// Wave02 allows 40 in total and 6 alive at once.
				if (gl.totleCount < 40 && gl.enemyCount < 6)
				{
					SpawnEnemy();
				}
				time = 0f;
				timeInterval = UnityEngine.Random.Range(0.3f, 1.5f);
			}
			if (gl.totleCount >= 40 && gl.killCount >= 40)
			{
				wave02 = false;
				Default();
			}
		}
		// Wave03 sets up its bounds once and starts Cut03. It has no spawn loop here, because no
		// shown code sets wave03 to true.
		if (!wave01 && !wave02 && !wave03 && wave03_start && playerTrans.position.x >= wave03_Trigger.position.x)
		{
			toDefault = false;
			if (screenRatio == "3/2")
			{
				float an = wave03_Trigger.localPosition.x - 0.519717f + 0.083f;
				Vector3 localPosition = boundryLeft.localPosition;
				localPosition.x = an;
				boundryLeft.localPosition = localPosition;
				float an2 = wave03_Trigger.localPosition.x + 1.044381f - 0.083f;
				Vector3 localPosition2 = boundryRight.localPosition;
				localPosition2.x = an2;
				boundryRight.localPosition = localPosition2;
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "4/3")
			{
				float an = wave03_Trigger.localPosition.x - 0.519717f;
				Vector3 localPosition = boundryLeft.localPosition;
				localPosition.x = an;
				boundryLeft.localPosition = localPosition;
				float an2 = wave03_Trigger.localPosition.x + 1.044381f;
				Vector3 localPosition2 = boundryRight.localPosition;
				localPosition2.x = an2;
				boundryRight.localPosition = localPosition2;
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "16/9")
			{
				float an = wave03_Trigger.localPosition.x - 0.519717f;
				Vector3 localPosition = boundryLeft.localPosition;
				localPosition.x = an;
				boundryLeft.localPosition = localPosition;
				float an2 = wave03_Trigger.localPosition.x + 1.044381f;
				Vector3 localPosition2 = boundryRight.localPosition;
				localPosition2.x = an2;
				boundryRight.localPosition = localPosition2;
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
			}
			else if (screenRatio == "19.5/9")
			{
				float an = wave03_Trigger.localPosition.x - 0.519717f;
				Vector3 localPosition = boundryLeft.localPosition;
				localPosition.x = an;
				boundryLeft.localPosition = localPosition;
				float an2 = wave03_Trigger.localPosition.x + 1.044381f;
				Vector3 localPosition2 = boundryRight.localPosition;
				localPosition2.x = an2;
				boundryRight.localPosition = localPosition2;
				cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
				cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
			}
			float center = (boundryRight.position.x - boundryLeft.position.x) / 2f + boundryLeft.position.x;
			Vector3 position = waveLocation.position;
			position.x = center;
			waveLocation.position = position;
			wave03_start = false;
			StartCoroutine(Cut03());
		}
	}

	public virtual void LateUpdate()
	{
		if (gunFly)
		{
			// Translates in the player's local space at flySpeed on x and y. CutRideTrue has
			// already unparented the player and zeroed its rotation, so this moves the player up
			// and to the right in world space.
			playerTrans.Translate(new Vector3(1f, 1f, 0f) * Time.deltaTime * flySpeed);
		}
	}

	public virtual IEnumerator Cut02()
	{
		UIAnim.Play("UIOut");
		// Hides the UI and disables the move pad first, so the player cannot move during the
		// cutscene.
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		cameraCtrl.enableOffset = false;
		playerCtrl.ScaleL();
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget02();
		cutRunEnemy01Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy02Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy03Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy04Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy01Anim.Play("Idle");
		cutRunEnemy02Anim.Play("Dash");
		cutRunEnemy03Anim.Play("Dash");
		cutRunEnemy04Anim.Play("Dash");
		// Starting each dash clip at a random normalized time keeps the three runners out of step.
		cutRunEnemy02Anim["Dash"].normalizedTime = UnityEngine.Random.value;
		cutRunEnemy03Anim["Dash"].normalizedTime = UnityEngine.Random.value;
		cutRunEnemy04Anim["Dash"].normalizedTime = UnityEngine.Random.value;
		cutRun01 = true;
		yield return new WaitForSeconds(0.3f);
		cutRunEnemy01Anim.Play("Roar");
		cutRunEnemy01Anim.PlayQueued("Idle");
		yield return new WaitForSeconds(0.38f);
		AudioController.Play("EnemyRoar");
		yield return new WaitForSeconds(1.82f);
		ChangeCameraTarget03();
		cutRunEnemy05Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy06Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy07Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy08Trans.gameObject.SetActiveRecursively(true);
		cutRunEnemy05Anim.Play("Idle");
		cutRunEnemy06Anim.Play("Idle");
		cutRunEnemy07Anim.Play("Idle");
		cutRunEnemy08Anim.Play("Idle");
		cutRunEnemy05Anim["Idle"].normalizedTime = UnityEngine.Random.value;
		cutRunEnemy06Anim["Idle"].normalizedTime = UnityEngine.Random.value;
		cutRunEnemy07Anim["Idle"].normalizedTime = UnityEngine.Random.value;
		cutRunEnemy08Anim["Idle"].normalizedTime = UnityEngine.Random.value;
		yield return new WaitForSeconds(0.5f);
		cutRunEnemy05Anim.Play("Laugh");
		AudioController.Play("EnemyLaugh");
		cutRunEnemy05Anim.PlayQueued("Idle");
		cutRunEnemy07Anim.Play("Roar");
		cutRunEnemy07Anim.PlayQueued("Idle");
		yield return new WaitForSeconds(0.38f);
		AudioController.Play("EnemyRoar");
		yield return new WaitForSeconds(0.12f);
		// cutRun01 is cleared before the runners are deactivated, so Update stops translating
		// them.
		cutRun01 = false;
		cutRunEnemy01Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy02Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy03Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy04Trans.gameObject.SetActiveRecursively(false);
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(RecoverCameraTarget());
		cameraCtrl.enableOffset = true;
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.8f);
		cutRunEnemy05Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy06Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy07Trans.gameObject.SetActiveRecursively(false);
		cutRunEnemy08Trans.gameObject.SetActiveRecursively(false);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		// Wave02 bounds use a left offset of 0.869717 instead of 0.519717, so this arena reaches
		// 0.35 further left than waves 0 and 01. For "4/3" with a trigger at local x 5.0, the left
		// bound is 4.130283 and the right bound 6.044381.
		if (screenRatio == "3/2")
		{
			float an = wave02_Trigger.localPosition.x - 0.869717f + 0.083f;
			Vector3 localPosition = boundryLeft.localPosition;
			localPosition.x = an;
			boundryLeft.localPosition = localPosition;
			float an2 = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
			Vector3 localPosition2 = boundryRight.localPosition;
			localPosition2.x = an2;
			boundryRight.localPosition = localPosition2;
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}
		else if (screenRatio == "4/3")
		{
			float an = wave02_Trigger.localPosition.x - 0.869717f;
			Vector3 localPosition = boundryLeft.localPosition;
			localPosition.x = an;
			boundryLeft.localPosition = localPosition;
			float an2 = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 localPosition2 = boundryRight.localPosition;
			localPosition2.x = an2;
			boundryRight.localPosition = localPosition2;
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}
		else if (screenRatio == "16/9")
		{
			float an = wave02_Trigger.localPosition.x - 0.869717f;
			Vector3 localPosition = boundryLeft.localPosition;
			localPosition.x = an;
			boundryLeft.localPosition = localPosition;
			float an2 = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 localPosition2 = boundryRight.localPosition;
			localPosition2.x = an2;
			boundryRight.localPosition = localPosition2;
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
		}
		else if (screenRatio == "19.5/9")
		{
			float an = wave02_Trigger.localPosition.x - 0.869717f;
			Vector3 localPosition = boundryLeft.localPosition;
			localPosition.x = an;
			boundryLeft.localPosition = localPosition;
			float an2 = wave02_Trigger.localPosition.x + 1.044381f;
			Vector3 localPosition2 = boundryRight.localPosition;
			localPosition2.x = an2;
			boundryRight.localPosition = localPosition2;
			cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
			cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
		}
		float center = (boundryRight.position.x - boundryLeft.position.x) / 2f + boundryLeft.position.x;
		Vector3 position = waveLocation.position;
		position.x = center;
		waveLocation.position = position;
		toDefault = false;
		// The eight cutscene enemies are destroyed only after they have been deactivated and
		// cutRun01 has been cleared.
		UnityEngine.Object.Destroy(cutRunEnemy01Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy02Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy03Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy04Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy05Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy06Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy07Trans.gameObject);
		UnityEngine.Object.Destroy(cutRunEnemy08Trans.gameObject);
		yield return new WaitForSeconds(0.1f);
		// Six enemies enter at 0.1 s intervals, three from the right bound and then three from the
		// left. Each one gets a random z between the up and down bounds.
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		// Setting wave02 here lets Update's spawn timer and quota check take over.
		wave02 = true;
	}

	public virtual IEnumerator Cut03()
	{
		UIAnim.Play("UIOut");
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		ChangeCameraTarget04();
		yield return new WaitForSeconds(0.5f);
		// ShipGo replaces Idle on layer 1, and ShipWave is restarted additively on layer 2.
		shipAnim.Play("ShipGo");
		shipAnim.Play("ShipWave");
		AudioController.Play("ShipCut1");
		AudioController.Play("ShipCut2");
		yield return new WaitForSeconds(2.3f);
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		// The arrow animation starts one frame before its renderer is enabled.
		cutGunArrowRender.gameObject.GetComponent<Animation>().Play("GunArrow");
		yield return null;
		cutGunArrowRender.enabled = true;
	}

	public virtual IEnumerator CutRideTrue()
	{
		// Input is disabled and cut is set before the player is parented to the gun.
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		playerCtrl.ScaleR();
		playerCtrl.cut = true;
		cutGunArrowRender.enabled = false;
		UIAnim.Play("UIOut");
		yield return null;
		// After parenting, the local position is relative to cutGunParentTrans, so the values are
		// in that parent's space.
		playerTrans.parent = cutGunParentTrans;
		playerTrans.localPosition = new Vector3(3.12f, -57.8f, -37.6f);
		playerCtrl.PlayGunHead();
		yield return null;
		cutGunAnim.Play("01");
		AudioController.Play("GunCut1");
		yield return new WaitForSeconds(0.8f);
		cutGunAnim.Play("02");
		AudioController.Play("GunCut2");
		yield return new WaitForSeconds(1.5f);
		cutGunAnim.Play("03");
		AudioController.Play("GunCut3");
		AudioController.Play("GunCut4");
		yield return new WaitForSeconds(0.1f);
		cameraCtrl.Shake04();
		// The smoke is spawned at a fixed offset from the gun, with a 35° x tilt, and scaled down
		// to 0.0012 on all axes.
		Transform ss = PoolManager.Pools["PublicPool"].Spawn(breakItemSmokePrefab, cutGunTrans.position + new Vector3(0.0865f, 0.129f, 0.008f), Quaternion.Euler(35f, 0f, 0f));
		ss.localScale = new Vector3(0.0012f, 0.0012f, 0.0012f);
		playerCtrl.PlayGunFly();
		// Unparenting and zeroing the rotation must happen before gunFly is set. LateUpdate's
		// local-space translate depends on the player's world axes.
		playerTrans.parent = null;
		playerTrans.eulerAngles = new Vector3(0f, 0f, 0f);
		playerTrans.position = cutGunTrans.position + new Vector3(0.1157f, 0.05f, 0.0082f);
		gunFly = true;
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.8f);
		// The level load starts 1.8 s after the launch; gunFly stays true during that wait.
		StartCoroutine(LoadLevel());
	}

	public virtual void SpawnEnemy()
	{
		// A player at or left of waveLocation gets enemies from the right bound; otherwise they
		// come from the left. For example, with a center of 2.26 and the player at 2.0, the enemy
		// spawns at boundryRight.x.
		if (!(playerTrans.position.x > waveLocation.position.x))
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		else
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	public virtual IEnumerator LoadLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		// Only raises the saved stage, so replaying an earlier stage does not lower progress.
		if (stageProgress < 38)
		{
			ES2.Save(38, "Stage");
		}
		// The next scene name is saved under "LoadLevel" before the "Loading" scene is opened.
		ES2.Save(nextLevelName, "LoadLevel");
		yield return new WaitForSeconds(0.3f);
		// Despawns only the "PublicPool" before the scene changes.
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}

	public virtual IEnumerator RestartLevel()
	{
		// Follows the same fade-and-despawn sequence as LoadLevel, but saves nothing and reloads
		// scene "37" by name.
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("37");
	}

	public virtual void Wave02()
	{
		// Sets the flag directly, bypassing Cut02's bound placement and initial six spawns.
		wave02 = true;
	}

	public virtual void Default()
	{
		// Shows the finger and arrow objects and switches the camera to eased widening through
		// toDefault.
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		// The bounds jump immediately in world space, while the camera limits reach defaultPosMinX
		// and defaultPosMaxX gradually in Update. For "3/2", defaultPosMaxX is the wave03 trigger
		// x plus 1.06, and the right bound is that value plus 0.4455.
		if (screenRatio == "3/2")
		{
			float num = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an = num - 0.5285f + 0.083f;
			Vector3 position = boundryLeft.position;
			position.x = an;
			boundryLeft.position = position;
			float an2 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 position2 = boundryRight.position;
			position2.x = an2;
			boundryRight.position = position2;
		}
		else if (screenRatio == "4/3")
		{
			float num2 = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an3 = num2 - 0.5285f;
			Vector3 position3 = boundryLeft.position;
			position3.x = an3;
			boundryLeft.position = position3;
			float an4 = defaultPosMaxX + 0.5285f;
			Vector3 position4 = boundryRight.position;
			position4.x = an4;
			boundryRight.position = position4;
		}
		else if (screenRatio == "16/9")
		{
			float num3 = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an5 = num3 - 0.5285f;
			Vector3 position5 = boundryLeft.position;
			position5.x = an5;
			boundryLeft.position = position5;
			float an6 = defaultPosMaxX + 0.5285f;
			Vector3 position6 = boundryRight.position;
			position6.x = an6;
			boundryRight.position = position6;
		}
		else if (screenRatio == "19.5/9")
		{
			float num4 = (defaultPosMinX = 0.387f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f;
			float an7 = num4 - 0.157f - 0.5285f;
			Vector3 position7 = boundryLeft.position;
			position7.x = an7;
			boundryLeft.position = position7;
			float an8 = defaultPosMaxX + 0.157f + 0.5285f;
			Vector3 position8 = boundryRight.position;
			position8.x = an8;
			boundryRight.position = position8;
		}
		// Resets the four gl counters so the next wave's quota starts from zero.
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}

	public virtual void Default02()
	{
		// Has the same body as Default, including the counter reset; wave0's completion calls this
		// one.
		fingerObj.GetComponent<Renderer>().enabled = true;
		arrowObj.GetComponent<Renderer>().enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if (screenRatio == "3/2")
		{
			float num = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an = num - 0.5285f + 0.083f;
			Vector3 position = boundryLeft.position;
			position.x = an;
			boundryLeft.position = position;
			float an2 = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 position2 = boundryRight.position;
			position2.x = an2;
			boundryRight.position = position2;
		}
		else if (screenRatio == "4/3")
		{
			float num2 = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an3 = num2 - 0.5285f;
			Vector3 position3 = boundryLeft.position;
			position3.x = an3;
			boundryLeft.position = position3;
			float an4 = defaultPosMaxX + 0.5285f;
			Vector3 position4 = boundryRight.position;
			position4.x = an4;
			boundryRight.position = position4;
		}
		else if (screenRatio == "16/9")
		{
			float num3 = (defaultPosMinX = 0.23f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f;
			float an5 = num3 - 0.5285f;
			Vector3 position5 = boundryLeft.position;
			position5.x = an5;
			boundryLeft.position = position5;
			float an6 = defaultPosMaxX + 0.5285f;
			Vector3 position6 = boundryRight.position;
			position6.x = an6;
			boundryRight.position = position6;
		}
		else if (screenRatio == "19.5/9")
		{
			float num4 = (defaultPosMinX = 0.387f);
			defaultPosMaxX = wave03_Trigger.position.x + 1.06f - 0.157f;
			float an7 = num4 - 0.157f - 0.5285f;
			Vector3 position7 = boundryLeft.position;
			position7.x = an7;
			boundryLeft.position = position7;
			float an8 = defaultPosMaxX + 0.157f + 0.5285f;
			Vector3 position8 = boundryRight.position;
			position8.x = an8;
			boundryRight.position = position8;
		}
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}

	public virtual void PlayerAutoMove01()
	{
		// Sets a fixed auto-move target first, then sends false as the direction argument.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator NextStage()
	{
		// Unlike the other calls in this class, this SendMessage omits DontRequireReceiver, so
		// Unity reports an error if nothing on movePad handles CtrlFalse.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// An x target of 99 sends the player far to the right while the fade and load follow 1.2 s
		// later.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99f, 0.1981766f, -0.2666858f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(LoadLevel());
	}

	public virtual void ChangeCameraTarget01()
	{
		// Every ChangeCameraTarget method turns off clamping and the offset and sets smooth to 3
		// before switching targets. RecoverCameraTarget later turns both back on.
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	public virtual void ChangeCameraTarget02()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint02;
	}

	public virtual void ChangeCameraTarget03()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint03;
	}

	public virtual void ChangeCameraTarget04()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 3;
		cameraCtrl.targetTrans = cameraPoint04;
	}

	public virtual IEnumerator RecoverCameraTarget()
	{
		// Follows the player with smooth 4 during the return, then sets it to 5 after one second.
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1.0f);
		cameraCtrl.smooth = 5;
	}

	public virtual void UIIn()
	{
		// Plays the same "UIIn" clip the coroutines use.
		UIAnim.Play("UIIn");
	}

	public virtual void UIOut()
	{
		// Plays the same "UIOut" clip the coroutines use.
		UIAnim.Play("UIOut");
	}

	public virtual void CtrlTrue()
	{
		// Forwards CtrlTrue to the move pad, without error if nothing handles it.
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void CtrlFalse()
	{
		// Forwards CtrlFalse to the move pad, without error if nothing handles it.
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Empty body; nothing here runs.
	/// </summary>
	public virtual void Main()
	{
	}
}
