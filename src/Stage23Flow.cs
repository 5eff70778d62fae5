/*
 * Runs one side-scrolling stage. On load it spawns the player and a second fist prefab. It fits
 * the camera's horizontal clamp and the left and right boundary objects to the screen ratio string
 * held by GameLogic, then walks the player in automatically. Each frame Update compares the
 * player's x with four trigger transforms; crossing one locks an arena around that trigger, spawns
 * pooled Enemy07 instances on a shared timer, and releases the arena through Default or Default02
 * once GameLogic's spawn and kill counters, and for the later waves the broken-door count from
 * BreakBigDoor, reach their targets. After the last wave, walking past x 7.29 starts NextStage,
 * which saves progress and loads the "Loading" scene, while LateUpdate leapfrogs two background
 * tiles around the player.
 */
using PathologicalGames;
using System.Collections.Generic;


using UnityEngine;
[System.Serializable]
public class Stage23Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start. Only "3/2", "4/3", "16/9" and "19.5/9" are matched
	/// anywhere; any other value leaves the boundaries and camera limits exactly where the scene
	/// placed them.
	/// </summary>
	private System.String screenRatio;
	public System.String nextLevelName;
	public System.Boolean cutStart;
	/// <summary>
	/// Public wave flags: true while that wave is active. Update sets each one when the player
	/// crosses its trigger and clears it when the wave's completion test passes; Wave02() can also
	/// set wave02 directly.
	/// </summary>
	public System.Boolean wave0;
	public System.Boolean wave01;
	public System.Boolean wave02;
	public System.Boolean wave03;
	/// <summary>
	/// Set when wave03 completes; Update then waits for the player to reach x 7.29 before starting
	/// NextStage once.
	/// </summary>
	private System.Boolean nextStage;
	/// <summary>
	/// True until the wave's first active frame lays out its arena. Each trigger check also
	/// requires its own flag, so once it turns false the wave cannot be triggered again.
	/// </summary>
	private System.Boolean wave0_start = true;
	private System.Boolean wave01_start = true;
	private System.Boolean wave02_start = true;
	private System.Boolean wave03_start = true;
	private System.Boolean cut01_start = true;
	private UnityEngine.Animation UIAnim;
	public UnityEngine.GameObject arrowObj;
	public UnityEngine.GameObject fingerObj;
	public UnityEngine.GameObject fadeObj;
	private UnityEngine.GameObject playerPrefabObj;
	private UnityEngine.Transform playerPrefab;
	private UnityEngine.Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	private UnityEngine.Transform enemy07Prefab;
	private UnityEngine.Transform enemyInstance;
	private UnityEngine.Transform marvelPrefab;
	private UnityEngine.Transform marvelInstance;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	/// <summary>
	/// One spawn timer shared by every wave. It is not reset when a wave ends, so any leftover time
	/// carries into the next wave's first interval.
	/// </summary>
	public System.Single time;
	private UnityEngine.Transform boundryLeft;
	private UnityEngine.Transform boundryRight;
	private UnityEngine.Transform boundryUp;
	private UnityEngine.Transform boundryDown;
	/// <summary>
	/// boundry02 is moved forward by BreakBigDoor as doors are broken.
	/// </summary>
	private UnityEngine.Transform boundry01;
	private UnityEngine.Transform boundry02;
	private UnityEngine.Transform wave0_Trigger;
	private UnityEngine.Transform wave01_Trigger;
	private UnityEngine.Transform wave02_Trigger;
	private UnityEngine.Transform wave03_Trigger;
	private UnityEngine.Collider wave01R_Collider;
	private UnityEngine.Collider wave02L_Collider;
	private UnityEngine.Collider wave02R_Collider;
	/// <summary>
	/// Its x is set to the arena midpoint when a wave starts (0.15 left of it for waves 01 to 03);
	/// the spawn methods compare the player's x against it to choose the far side.
	/// </summary>
	public UnityEngine.Transform waveLocation;
	public UnityEngine.Transform waveSpawnL;
	public UnityEngine.Transform waveSpawnR;
	public UnityEngine.Transform cameraPoint01;
	/// <summary>
	/// Two background tiles kept 2.169 apart by LateUpdate, with bg01 on the left and bg02 on the
	/// right.
	/// </summary>
	public UnityEngine.Transform bg01Trans;
	public UnityEngine.Transform bg02Trans;
	/// <summary>
	/// Awake randomises each fan's "FanRot" clip phase so the six fans do not turn in step.
	/// </summary>
	public UnityEngine.Animation fanAnim01;
	public UnityEngine.Animation fanAnim02;
	public UnityEngine.Animation fanAnim03;
	public UnityEngine.Animation fanAnim04;
	public UnityEngine.Animation fanAnim05;
	public UnityEngine.Animation fanAnim06;
	private UnityEngine.GameObject playerRidePrefabObj;
	private UnityEngine.Transform playerRidePrefab;
	public UnityEngine.Transform playerRidePos;
	/// <summary>
	/// Entering wave01 and finishing waves 01 and 02 set these doors' layer to 15. BreakBigDoor
	/// reads the positions of doors 02 and 03 to place boundry02.
	/// </summary>
	public UnityEngine.Transform bigDoor01Trans;
	public UnityEngine.Transform bigDoor02Trans;
	public UnityEngine.Transform bigDoor03Trans;
	/// <summary>
	/// Raised by BreakBigDoor. Waves 01, 02 and 03 need at least 1, 2 and 3 broken doors
	/// respectively before they can finish.
	/// </summary>
	private System.Int32 breakBigDoorNum;
	/// <summary>
	/// Set by Default and Default02 and cleared by any active wave. While it is true, Update eases
	/// the camera limits back out toward defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private System.Boolean toDefault;
	/// <summary>
	/// Per-ratio targets written by Default and Default02: 0.19 to 7, or 0.347 to 6.843 for
	/// "19.5/9".
	/// </summary>
	private System.Single defaultPosMinX;
	private System.Single defaultPosMaxX;
	private System.Boolean spEnemy;
	private System.Boolean passiveEnemy;
	private AudioController thisAudio;
	/// <summary>
	/// Lets WhenAutoMoveOver act only on its first call, so the opening walk-in is the only
	/// auto-move that hands control back.
	/// </summary>
	private System.Boolean levelStart = true;
	/// <summary>
	/// Cleared by NextStage to stop the background leapfrog during the exit sequence.
	/// </summary>
	private System.Boolean bgLoop = true;
	private System.Boolean loadLevel;
	/// <summary>
	/// The saved "Stage" value read in Start. LoadLevel writes 24 only when this is lower, so a
	/// higher saved progress is kept.
	/// </summary>
	private System.Int32 stageProgress;
	/// <summary>
	/// Resolves scene references and instantiates both player prefabs. This runs before any Start,
	/// so the player object already exists when Start looks it up by the "Player" tag.
	/// </summary>
	public virtual void Awake()
	{
		// FindWithTag returns null when no object has the tag, so a missing "Audio", "CameraRoot",
		// "MovePad" or "UICamera" object ends in a NullReferenceException here.
		thisAudio = ((AudioController)(GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))));
		gl = ((GameLogic)(GetComponent(typeof(GameLogic))));
		// Outfit 0 loads the default prefab; any other value is appended to the path, so outfit 3
		// loads "Players/Outfit/Player_O3". If no resource matches, Resources.Load gives null and
		// the GetComponent call below throws.
		if (gl.outfit == 0) playerPrefabObj = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Players/Player")));
		else playerPrefabObj = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Players/Outfit/Player_O" + gl.outfit)));
		playerPrefab = ((UnityEngine.Transform)(playerPrefabObj.GetComponent(typeof(UnityEngine.Transform))));
		// The fist prefab is chosen the same way from its own folder, using the same outfit
		// number.
		if (gl.outfit == 0) playerRidePrefabObj = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Players/PlayerFist/Hero/PlayerFist")));
		else playerRidePrefabObj = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Players/PlayerFist/Outfit/PlayerFist_O" + gl.outfit)));
		playerRidePrefab = ((UnityEngine.Transform)(playerRidePrefabObj.GetComponent(typeof(UnityEngine.Transform))));
		cameraCtrl = ((CameraCtrl)(GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl))));
		movePad = ((MovePad)(GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad))));
		UIAnim = ((UnityEngine.Animation)(GameObject.FindWithTag("UICamera").GetComponent(typeof(UnityEngine.Animation))));
		// GameObject.Find matches exact object names, so renaming any boundary or trigger object
		// in the scene breaks these lookups.
		boundryLeft = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("BoundryLeft").GetComponent(typeof(UnityEngine.Transform))));
		boundryRight = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("BoundryRight").GetComponent(typeof(UnityEngine.Transform))));
		boundryUp = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("BoundryUp").GetComponent(typeof(UnityEngine.Transform))));
		boundryDown = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("BoundryDown").GetComponent(typeof(UnityEngine.Transform))));
		boundry01 = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Boundry01").GetComponent(typeof(UnityEngine.Transform))));
		boundry02 = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Boundry02").GetComponent(typeof(UnityEngine.Transform))));
		wave0_Trigger = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Wave0_Trigger").GetComponent(typeof(UnityEngine.Transform))));
		wave01_Trigger = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Wave01_Trigger").GetComponent(typeof(UnityEngine.Transform))));
		wave02_Trigger = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Wave02_Trigger").GetComponent(typeof(UnityEngine.Transform))));
		wave03_Trigger = ((UnityEngine.Transform)(UnityEngine.GameObject.Find("Wave03_Trigger").GetComponent(typeof(UnityEngine.Transform))));
		// Spawn point is about 0.71 units left of the auto-move target in PlayerAutoMove01 (-0.637
		// to 0.0737), at the same y and z, so the opening walk is a straight move to the right.
		UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(-0.6370365F, 0.1981766F, -0.2959051F), UnityEngine.Quaternion.identity);
		UnityEngine.Object.Instantiate(playerRidePrefab, playerRidePos.position, UnityEngine.Quaternion.identity);
		// normalizedTime runs from 0 to 1 over one clip loop, so Random.value picks a random start
		// phase.
		fanAnim01["FanRot"].normalizedTime = UnityEngine.Random.value;
		fanAnim02["FanRot"].normalizedTime = UnityEngine.Random.value;
		fanAnim03["FanRot"].normalizedTime = UnityEngine.Random.value;
		fanAnim04["FanRot"].normalizedTime = UnityEngine.Random.value;
		fanAnim05["FanRot"].normalizedTime = UnityEngine.Random.value;
		fanAnim06["FanRot"].normalizedTime = UnityEngine.Random.value;
	}
	/// <summary>
	/// Reads saved progress, caches the player, looks up the pooled prefabs and sets the per-ratio
	/// camera clamp and boundaries. It then starts audio, plays "UIOut", waits 0.4 s, starts the
	/// walk-in with the camera re-enabled, and after another 0.4 s plays "UIIn".
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		stageProgress = ES2.Load<System.Int32>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = ((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform))));
		playerCtrl = ((PlayerCtrl_Touch)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch))));
		// Both pools and both prefab entries must already be registered with PoolManager when
		// Start runs; the indexers are read directly with no check.
		enemy07Prefab = (PoolManager.Pools["Enemy"].prefabs["Enemy07"]);
		marvelPrefab = (PoolManager.Pools["PublicPool"].prefabs["Marvel"]);
		// Boundaries sit 0.5285 outside the camera limits, pulled 0.083 inward for "3/2". For
		// example, "3/2" gives a left x of 0.19 - 0.5285 + 0.083 = -0.2555 and a right x of
		// 7.4455, while "4/3" and "16/9" give -0.3385 and 7.5285.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 7;
			System.Single minPosXAdd;
			minPosXAdd = cameraCtrl.minPos.x - 0.5285F + 0.083F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = cameraCtrl.maxPos.x + 0.5285F - 0.083F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 7;
			System.Single minPosXAdd;
			minPosXAdd = cameraCtrl.minPos.x - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = cameraCtrl.maxPos.x + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 7;
			System.Single minPosXAdd;
			minPosXAdd = cameraCtrl.minPos.x - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = cameraCtrl.maxPos.x + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "19.5/9")
		{
			// The camera range is narrowed by 0.157 on each side, but the boundaries are widened
			// by the same 0.157, so they land where "4/3" puts them: 0.347 - 0.157 - 0.5285 =
			// -0.3385 and 6.843 + 0.157 + 0.5285 = 7.5285.
			cameraCtrl.minPos.x = 0.347F;
			cameraCtrl.maxPos.x = 6.843F;
			System.Single minPosXAdd;
			minPosXAdd = cameraCtrl.minPos.x - 0.157F - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = cameraCtrl.maxPos.x + 0.157F + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
			// The camera root is shifted 0.157 right to match the raised minimum x (0.19 + 0.157 =
			// 0.347).
			cameraCtrl.gameObject.transform.position += new UnityEngine.Vector3(0.157F, 0, 0);
		}
		// A trigger value of 1 enables the sound. Ambience is started only if it is not already
		// playing, so a running ambience loop is not restarted.
		if (gl.musicTrigger == 1) AudioController.PlayMusic("Robot2", 1.0F, 0, 0);
		if (gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb")) AudioController.PlayAmbienceSound("Amb", 1.0F, 0, 0);
		// The camera stays disabled while the UI animates out and is re-enabled only after the
		// walk-in has been ordered.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		yield return new UnityEngine.WaitForSeconds(0.4F);
		PlayerAutoMove01();
		// DontRequireReceiver turns a missing handler into a silent no-op instead of a logged
		// error; the same holds for every message sent this way below.
		playerTrans.gameObject.SendMessage("SpawnShadow", UnityEngine.SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		yield return new UnityEngine.WaitForSeconds(0.4F);
		UIAnim.Play("UIIn");
		yield break;
	}
	/// <summary>
	/// Acts only while levelStart is true: it takes the player out of its cut-through state and
	/// enables the move pad, then clears the flag. Any later call, such as one after NextStage's
	/// exit walk, does nothing.
	/// </summary>
	public virtual void WhenAutoMoveOver()
	{
		if (levelStart)
		{
			playerTrans.gameObject.SendMessage("NotCut", UnityEngine.SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue", UnityEngine.SendMessageOptions.DontRequireReceiver);
			levelStart = false;
		}
	}
	/// <summary>
	/// Runs the easing of the camera limits, then each wave's trigger check, layout, spawn timer
	/// and completion test in order, then the exit check. A wave that finishes can let the next
	/// trigger test pass in the same frame.
	/// </summary>
	public virtual void Update()
	{
		// Eases the limits outward at 0.8 units per second and clamps them at the defaults. For
		// example, a minimum x of 2.19 takes 2.5 s of movement to reach 0.19.
		if (toDefault)
		{
			// The easing pauses whenever the player's horizontal movement is zero, so the camera
			// range widens only while the player walks.
			if (playerCtrl.movement.x != 0)
			{
				if (cameraCtrl.minPos.x > defaultPosMinX) cameraCtrl.minPos.x -= UnityEngine.Time.deltaTime * 0.8F;
				if (cameraCtrl.maxPos.x < defaultPosMaxX) cameraCtrl.maxPos.x += UnityEngine.Time.deltaTime * 0.8F;
				if (cameraCtrl.minPos.x <= defaultPosMinX) cameraCtrl.minPos.x = defaultPosMinX;
				if (cameraCtrl.maxPos.x >= defaultPosMaxX) cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		// A trigger fires only when no wave is active and this wave has not started. The test is a
		// plain x comparison, so a player who is already past the trigger fires it at once.
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave0_start)
		{
			if (playerTrans.position.x >= wave0_Trigger.position.x)
			{
				wave0 = true;
				
			}
		}
		if (wave0)
		{
			toDefault = false;
			// Arena layout runs once, on the wave's first active frame. Boundaries are placed in
			// local space relative to the trigger's localPosition, while the camera limits read
			// the boundaries back in world space.
			if (wave0_start)
			{
				// For "3/2" the arena spans trigger x - 0.619717 + 0.083 to trigger x + 1.044381 -
				// 0.083, which is 1.498098 wide. "4/3" and "16/9" use the full 1.664098, and the
				// camera limits sit 0.5285 inside each boundary.
				if (screenRatio == "3/2")
				{
					System.Single Lx;
					Lx = wave0_Trigger.localPosition.x - 0.619717F + 0.083F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave0_Trigger.localPosition.x + 1.044381F - 0.083F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "4/3")
				{
					System.Single Lx;
					Lx = wave0_Trigger.localPosition.x - 0.619717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave0_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "16/9")
				{
					System.Single Lx;
					Lx = wave0_Trigger.localPosition.x - 0.619717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave0_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "19.5/9")
				{
					// Here the left offset is 0.519717, giving an arena 1.564098 wide, and the
					// camera insets are 0.68 on the left and 0.655 on the right.
					System.Single Lx;
					Lx = wave0_Trigger.localPosition.x - 0.519717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave0_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655F;
				}
				System.Single location;
				// Midpoint of the two boundaries: boundaries at 2.0 and 3.6 put waveLocation at x
				// 2.8.
				location = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
				UnityEngine.Vector3 locationPosition;
				locationPosition = waveLocation.position;
				locationPosition.x = location;
				waveLocation.position = locationPosition;
				wave0_start = false;
			}
			// Every 0.35 s, one enemy spawns if fewer than 13 have been spawned this wave and
			// fewer than 4 are alive. The timer resets even when the caps block the spawn.
			time += UnityEngine.Time.deltaTime;
			if (time >= 0.35F)
			{
				if (gl.totleCount < 13 && gl.enemyCount < 4) SpawnEnemy_W01();
				time = 0;
			}
			// The wave ends once 13 have been spawned and 13 killed. Default02 then zeroes both
			// counters, so the next wave starts its count from 0.
			if (gl.totleCount >= 13 && gl.killCount >= 13)
			{
				wave0 = false;
				Default02();
			}
		}
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start)
		{
			if (playerTrans.position.x >= wave01_Trigger.position.x)
			{
				wave01 = true;
				// Layer 15 is applied to door 01 at the moment wave01 is triggered.
				bigDoor01Trans.gameObject.layer = 15;
			}
		}
		if (wave01)
		{
			toDefault = false;
			if (wave01_start)
			{
				if (screenRatio == "3/2")
				{
					System.Single Lx;
					Lx = wave01_Trigger.localPosition.x - 0.819717F + 0.083F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave01_Trigger.localPosition.x + 1.044381F - 0.083F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "4/3")
				{
					System.Single Lx;
					Lx = wave01_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave01_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "16/9")
				{
					System.Single Lx;
					Lx = wave01_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave01_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "19.5/9")
				{
					System.Single Lx;
					Lx = wave01_Trigger.localPosition.x - 0.519717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave01_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655F;
				}
				System.Single location;
				// For "4/3" with trigger x T, the boundaries are T - 0.819717 and T + 1.044381.
				// The midpoint is T + 0.112332, and the 0.15 shift puts waveLocation at T -
				// 0.037668.
				location = (boundryRight.position.x - boundryLeft.position.x) / 2 - 0.15F + boundryLeft.position.x;
				UnityEngine.Vector3 locationPosition;
				locationPosition = waveLocation.position;
				locationPosition.x = location;
				waveLocation.position = locationPosition;
				wave01_start = false;
			}
			time += UnityEngine.Time.deltaTime;
			// Every 0.3 s, with caps of 15 spawned and fewer than 4 alive. SpawnEnemy_W02 places
			// right-side spawns 0.245 inside the boundary.
			if (time >= 0.3F)
			{
				if (gl.totleCount < 15 && gl.enemyCount < 4) SpawnEnemy_W02();
				time = 0;
			}
			// Besides 15 spawned and 15 killed, this wave needs the first big door broken.
			// Finishing it opens the way by setting door 02's layer to 15.
			if (gl.totleCount >= 15 && gl.killCount >= 15 && breakBigDoorNum >= 1)
			{
				wave01 = false;
				Default();
				bigDoor02Trans.gameObject.layer = 15;
			}
		}
		// This trigger check tests only wave01 to wave03, not wave0.
		if (!wave01 && !wave02 && !wave03 && wave02_start)
		{
			if (playerTrans.position.x >= wave02_Trigger.position.x)
			{
				wave02 = true;
				
			}
		}
		if (wave02)
		{
			toDefault = false;
			if (wave02_start)
			{
				if (screenRatio == "3/2")
				{
					System.Single Lx;
					Lx = wave02_Trigger.localPosition.x - 0.819717F + 0.083F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave02_Trigger.localPosition.x + 1.044381F - 0.083F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "4/3")
				{
					System.Single Lx;
					Lx = wave02_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave02_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "16/9")
				{
					System.Single Lx;
					Lx = wave02_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave02_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "19.5/9")
				{
					System.Single Lx;
					Lx = wave02_Trigger.localPosition.x - 0.519717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave02_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655F;
				}
				System.Single location;
				location = (boundryRight.position.x - boundryLeft.position.x) / 2 - 0.15F + boundryLeft.position.x;
				UnityEngine.Vector3 locationPosition;
				locationPosition = waveLocation.position;
				locationPosition.x = location;
				waveLocation.position = locationPosition;
				wave02_start = false;
			}
			time += UnityEngine.Time.deltaTime;
			if (time >= 0.3F)
			{
				// Cap of 20 spawned and fewer than 4 alive. The counters were zeroed by Default
				// when wave01 ended.
				if (gl.totleCount < 20 && gl.enemyCount < 4) SpawnEnemy_W02();
				time = 0;
			}
			// Needs 20 spawned, 20 killed and two broken doors; finishing sets door 03's layer to
			// 15.
			if (gl.totleCount >= 20 && gl.killCount >= 20 && breakBigDoorNum >= 2)
			{
				wave02 = false;
				Default();
				bigDoor03Trans.gameObject.layer = 15;
			}
		}
		if (!wave01 && !wave02 && !wave03 && wave03_start)
		{
			if (playerTrans.position.x >= wave03_Trigger.position.x)
			{
				wave03 = true;
				
			}
		}
		if (wave03)
		{
			toDefault = false;
			if (wave03_start)
			{
				if (screenRatio == "3/2")
				{
					System.Single Lx;
					Lx = wave03_Trigger.localPosition.x - 0.819717F + 0.083F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave03_Trigger.localPosition.x + 1.044381F - 0.083F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "4/3")
				{
					System.Single Lx;
					Lx = wave03_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave03_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "16/9")
				{
					System.Single Lx;
					Lx = wave03_Trigger.localPosition.x - 0.819717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave03_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285F;
				}
				else if (screenRatio == "19.5/9")
				{
					System.Single Lx;
					Lx = wave03_Trigger.localPosition.x - 0.519717F;
					UnityEngine.Vector3 LP;
					LP = boundryLeft.localPosition;
					LP.x = Lx;
					boundryLeft.localPosition = LP;
					System.Single Rx;
					Rx = wave03_Trigger.localPosition.x + 1.044381F;
					UnityEngine.Vector3 RP;
					RP = boundryRight.localPosition;
					RP.x = Rx;
					boundryRight.localPosition = RP;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68F;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655F;
				}
				System.Single location;
				location = (boundryRight.position.x - boundryLeft.position.x) / 2 - 0.15F + boundryLeft.position.x;
				UnityEngine.Vector3 locationPosition;
				locationPosition = waveLocation.position;
				locationPosition.x = location;
				waveLocation.position = locationPosition;
				wave03_start = false;
			}
			time += UnityEngine.Time.deltaTime;
			if (time >= 0.3F)
			{
				// This wave allows up to 5 enemies alive at once.
				if (gl.totleCount < 20 && gl.enemyCount < 5) SpawnEnemy_W02();
				time = 0;
			}
			// Needs the third door broken as well. Finishing arms nextStage instead of opening
			// another door.
			if (gl.totleCount >= 20 && gl.killCount >= 20 && breakBigDoorNum >= 3)
			{
				wave03 = false;
				Default();
				nextStage = true;
			}
		}
		// The flag is cleared in the same frame the coroutine starts, so NextStage runs only once.
		if (nextStage)
		{
			if (playerTrans.position.x >= 7.29F)
			{
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
	}
	/// <summary>
	/// Leapfrogs the two background tiles by 2.169 whenever the player passes one of them. For
	/// example, with bg01 at 0, bg02 at 2.169 and the player at 2.2, bg01 moves to 2.169 and bg02
	/// to 4.338. It runs after Update, so it sees the player's position for this frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (bgLoop)
		{
			// Each branch moves the tiles at most one step per frame, so a player jump longer than
			// 2.169 is caught up over the following frames.
			if (playerTrans.position.x > bg02Trans.position.x)
			{
				System.Single bg01posX;
				bg01posX = bg02Trans.position.x;
				UnityEngine.Vector3 bg01PositionX;
				bg01PositionX = bg01Trans.position;
				bg01PositionX.x = bg01posX;
				bg01Trans.position = bg01PositionX;
				System.Single bg02posX;
				bg02posX = bg02Trans.position.x + 2.169F;
				UnityEngine.Vector3 bg02PositionX;
				bg02PositionX = bg02Trans.position;
				bg02PositionX.x = bg02posX;
				bg02Trans.position = bg02PositionX;
			}
			// Mirror case: bg02 takes bg01's x and bg01 moves 2.169 further left.
			if (playerTrans.position.x < bg01Trans.position.x)
			{
				System.Single bg02posX;
				bg02posX = bg01Trans.position.x;
				UnityEngine.Vector3 bg02PositionX;
				bg02PositionX = bg02Trans.position;
				bg02PositionX.x = bg02posX;
				bg02Trans.position = bg02PositionX;
				System.Single bg01posX;
				bg01posX = bg01Trans.position.x - 2.169F;
				UnityEngine.Vector3 bg01PositionX;
				bg01PositionX = bg01Trans.position;
				bg01PositionX.x = bg01posX;
				bg01Trans.position = bg01PositionX;
			}
		}
	}
	/// <summary>
	/// Counts one broken door and then moves boundry02. The count rises before the one-frame yield,
	/// so a wave completion test in Update can see the new count before the boundary has moved.
	/// </summary>
	public virtual System.Collections.IEnumerator BreakBigDoor()
	{
		breakBigDoorNum++;
		yield return null;
		if (breakBigDoorNum == 1)
		{
			// The first break places boundry02 0.113 left of door 02, and the second break places
			// it 0.113 left of door 03.
			System.Single posXAdd;
			posXAdd = bigDoor02Trans.position.x - 0.113F;
			UnityEngine.Vector3 position01;
			position01 = boundry02.position;
			position01.x = posXAdd;
			boundry02.position = position01;
		}
		else if (breakBigDoorNum == 2)
		{
			System.Single posXAdd;
			posXAdd = bigDoor03Trans.position.x - 0.113F;
			UnityEngine.Vector3 position01;
			position01 = boundry02.position;
			position01.x = posXAdd;
			boundry02.position = position01;
		}
		else if (breakBigDoorNum == 3)
		{
			System.Single posXAdd;
			// The third break moves boundry02 to x 100, well past the stage exit at x 7.29. Counts
			// above 3 match no branch and leave it where it is.
			posXAdd = 100;
			UnityEngine.Vector3 position01;
			position01 = boundry02.position;
			position01.x = posXAdd;
			boundry02.position = position01;
		}
		yield break;
	}
	/// <summary>
	/// Spawns on the side away from the player. A player at or left of waveLocation gets an enemy
	/// at the right boundary, otherwise at the left one, with a fixed y and a random z between the
	/// up and down boundaries.
	/// </summary>
	public virtual void SpawnEnemy_W01()
	{
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new UnityEngine.Vector3(boundryRight.position.x, 0.1981766F, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), UnityEngine.Quaternion.identity);
		}
		else
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new UnityEngine.Vector3(boundryLeft.position.x, 0.1981766F, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// Same as SpawnEnemy_W01, except that right-side spawns are placed 0.245 inside the right
	/// boundary rather than on it.
	/// </summary>
	public virtual void SpawnEnemy_W02()
	{
		if (playerTrans.position.x <= waveLocation.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new UnityEngine.Vector3(boundryRight.position.x - 0.245F, 0.1981766F, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), UnityEngine.Quaternion.identity);
		}
		else
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy07Prefab, new UnityEngine.Vector3(boundryLeft.position.x, 0.1981766F, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// Starts the fade, saves progress and the next level name, then after 0.3 s despawns
	/// everything in PublicPool and 0.1 s later loads the "Loading" scene. The despawn comes before
	/// the scene change so pooled objects are returned first.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", UnityEngine.SendMessageOptions.DontRequireReceiver);
		// Progress only rises here: a saved 23 becomes 24, while a saved 30 is left unchanged.
		if (stageProgress < 24) ES2.Save<System.Int32>(24, "Stage");
		ES2.Save<System.String>(nextLevelName, "LoadLevel");
		yield return new UnityEngine.WaitForSeconds(0.3F);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new UnityEngine.WaitForSeconds(0.1F);
		UnityEngine.Application.LoadLevel("Loading");
		yield break;
	}
	/// <summary>
	/// Same fade and despawn timing as LoadLevel, but it saves nothing and reloads scene "23"
	/// directly.
	/// </summary>
	public virtual System.Collections.IEnumerator RestartLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds(0.3F);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new UnityEngine.WaitForSeconds(0.1F);
		UnityEngine.Application.LoadLevel("23");
		yield break;
	}
	/// <summary>
	/// Activates wave02 without its trigger. wave02_start is still true, so the next Update lays
	/// out the arena as usual.
	/// </summary>
	public virtual void Wave02()
	{
		wave02 = true;
		
	}
	/// <summary>
	/// Releases an arena. It shows the finger and arrow hints and snaps the boundaries back to the
	/// per-ratio defaults, with the same numbers Start uses. The camera limits are not set here;
	/// toDefault makes Update widen them gradually. Both counters are zeroed for the next wave.
	/// </summary>
	public virtual void Default()
	{
		spEnemy = false;
		((UnityEngine.Renderer)(fingerObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		((UnityEngine.Renderer)(arrowObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", UnityEngine.SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F + 0.083F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F - 0.083F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.347F;
			defaultPosMaxX = 6.843F;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.157F - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.157F + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		// Zeroing here is what lets each wave's caps (13, 15 or 20) count only that wave's
		// enemies.
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	/// <summary>
	/// Its body matches Default step for step. Only wave0's completion calls it; waves 01 to 03
	/// call Default.
	/// </summary>
	public virtual void Default02()
	{
		spEnemy = false;
		((UnityEngine.Renderer)(fingerObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		((UnityEngine.Renderer)(arrowObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", UnityEngine.SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F + 0.083F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F - 0.083F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 7;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.347F;
			defaultPosMaxX = 6.843F;
			System.Single minPosXAdd;
			minPosXAdd = defaultPosMinX - 0.157F - 0.5285F;
			UnityEngine.Vector3 LeftlocalPosition;
			LeftlocalPosition = boundryLeft.position;
			LeftlocalPosition.x = minPosXAdd;
			boundryLeft.position = LeftlocalPosition;
			System.Single maxPosXAdd;
			maxPosXAdd = defaultPosMaxX + 0.157F + 0.5285F;
			UnityEngine.Vector3 RightlocalPosition;
			RightlocalPosition = boundryRight.position;
			RightlocalPosition.x = maxPosXAdd;
			boundryRight.position = RightlocalPosition;
		}
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	/// <summary>
	/// Walks the player to x 0.0737 at its spawn height and depth. The second message sends false
	/// for the walk direction setting.
	/// </summary>
	public virtual void PlayerAutoMove01()
	{
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(0.07369385F, 0.1981766F, -0.2959051F), UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Exit sequence: it stops the background loop, disables the move pad and hides the UI. After 1
	/// s it makes the player jump, sets cut-through, auto-walks to x 99 at the current z and saves
	/// HP. After another 1 s it starts LoadLevel, so the scene changes about 2.4 s after entry.
	/// </summary>
	public virtual System.Collections.IEnumerator NextStage()
	{
		bgLoop = false;
		// This send has no DontRequireReceiver option, so Unity logs an error if the pad has no
		// CtrlFalse handler.
		movePad.SendMessage("CtrlFalse");
		UIOut();
		yield return new UnityEngine.WaitForSeconds((System.Single)(1));
		playerTrans.gameObject.SendMessage("FistJump", UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruTrue", UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(99, 0.1981766F, playerTrans.position.z), UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds((System.Single)(1));
		StartCoroutine(LoadLevel());
		yield break;
	}
	/// <summary>
	/// Hands the camera to cameraPoint01 without clamping or offset, using smoothing 4.
	/// </summary>
	public virtual void ChangeCameraTarget01()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	/// <summary>
	/// Restores the player as the target with clamping and offset. The smooth value set before the
	/// call stays in effect for 1 s before it becomes 5, so the pan back uses the earlier
	/// smoothing.
	/// </summary>
	public virtual System.Collections.IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new UnityEngine.WaitForSeconds((System.Single)(1));
		cameraCtrl.smooth = 5;
		yield break;
	}
	public virtual void UIIn()
	{
		UIAnim.Play("UIIn");
	}
	public virtual void UIOut()
	{
		UIAnim.Play("UIOut");
	}
	/// <summary>
	/// Relays CtrlTrue to the move pad; CtrlFalse below does the same for CtrlFalse, both without
	/// requiring a receiver.
	/// </summary>
	public virtual void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Sets passiveEnemy; nothing in this class clears it afterwards.
	/// </summary>
	public virtual void PassiveEnemy()
	{
		passiveEnemy = true;
	}
	public virtual void Main()
	{
	}
}
