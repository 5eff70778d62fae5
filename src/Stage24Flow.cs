/*
 * Runs the scripted flow of one stage: intro walk-in, boss cutscene, timed enemy waves, a KO
 * effect, an electric-skill pickup, scoring and the move to the next scene. Awake loads and spawns
 * the player and caches scene objects by tag or name. Start sets the camera clamp and boundary
 * walls for the current screen ratio and walks the player in. Update polls flags each frame:
 * nextStage, bossCut, wave0, warning, toDefault and the laugh timer. Coroutines and public methods
 * set these flags, so later steps depend on earlier calls, e.g. ScoreFinish arming nextStage
 * before NextStage can run.
 */
using System;
using System.Collections;

[System.Serializable]
public class Stage24Flow : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Copied from gl in Start and compared against "3/2", "4/3", "16/9" and "19.5/9"; any other
	/// value leaves the camera clamp and boundaries as the scene placed them.
	/// </summary>
	private System.String screenRatio;
	public System.String nextLevelName;
	public System.Boolean cutStart;
	public System.Boolean wave0;
	public System.Boolean wave01;
	public System.Boolean wave02;
	public System.Boolean wave03;
	/// <summary>
	/// Armed by ScoreFinish or NextStageTrue; Update clears it once it starts NextStage, so the
	/// scene load is requested only once per arming.
	/// </summary>
	private System.Boolean nextStage;
	/// <summary>
	/// One-shot guard so the wave0 boundary setup runs on the first wave0 frame only; nothing in
	/// this class sets it back to true.
	/// </summary>
	private System.Boolean wave0_start = true;
	private System.Boolean wave01_start = true;
	private System.Boolean wave02_start = true;
	private System.Boolean wave03_start = true;
	private System.Boolean cut01_start = true;
	private UnityEngine.Animation UIAnim;
	private UnityEngine.Camera UICamera;
	public UnityEngine.GameObject arrowObj;
	public UnityEngine.GameObject fingerObj;
	public UnityEngine.GameObject fadeObj;
	private UnityEngine.GameObject playerPrefabObj;
	private UnityEngine.Transform playerPrefab;
	private UnityEngine.Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	private UnityEngine.Transform enemyInstance;
	private UnityEngine.Transform enemy07Prefab;
	private UnityEngine.Transform flyEnemyPrefab;
	private UnityEngine.Transform marvelPrefab;
	private UnityEngine.Transform marvelInstance;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	/// <summary>
	/// Seconds accumulated while wave0 runs; Update resets it to 0 at each one-second spawn tick.
	/// </summary>
	public System.Single time;
	private UnityEngine.Transform boundryLeft;
	private UnityEngine.Transform boundryRight;
	private UnityEngine.Transform boundryUp;
	private UnityEngine.Transform boundryDown;
	private UnityEngine.Transform boundry01;
	private UnityEngine.Transform boundry02;
	private UnityEngine.Transform wave0_Trigger;
	private UnityEngine.Transform wave01_Trigger;
	private UnityEngine.Transform wave02_Trigger;
	private UnityEngine.Transform wave03_Trigger;
	private UnityEngine.Collider wave01R_Collider;
	private UnityEngine.Collider wave02L_Collider;
	private UnityEngine.Collider wave02R_Collider;
	public UnityEngine.Transform waveLocation;
	public UnityEngine.Transform waveSpawnL;
	public UnityEngine.Transform waveSpawnR;
	public UnityEngine.Transform cameraPoint01;
	public UnityEngine.Transform cameraPoint02;
	/// <summary>
	/// While true, Update replays the "Laugh02" animation at random whole-second intervals;
	/// CtrlRoomEnemyDead clears it.
	/// </summary>
	private System.Boolean ctrlRoomEnemyLaugh;
	private System.Single ctrlRoomEnemyTime;
	/// <summary>
	/// Starts at 5 seconds; later values come from Random.Range(5,10), which with int arguments
	/// gives 5 to 9.
	/// </summary>
	private Single ctrlRoomEnemyInterval = 5;
	public SmoothMoves.BoneAnimation ctrlRoomEnemyAnim;
	public SmoothMoves.BoneAnimation platformAnim;
	public tk2dSprite warningSprite;
	public UnityEngine.Renderer warningRender;
	public UnityEngine.Animation warningRotAnim01;
	public UnityEngine.Animation warningRotAnim02;
	public UnityEngine.Animation warningRotAnim03;
	public UnityEngine.Animation warningRotAnim04;
	/// <summary>
	/// Turns on the alpha pulse of warningSprite in Update; warningAdd and warningSub pick the
	/// current direction of the pulse.
	/// </summary>
	private System.Boolean warning;
	private System.Boolean warningAdd = true;
	private System.Boolean warningSub;
	public UnityEngine.Transform bossTrans;
	public UnityEngine.Transform bossBarTrans;
	public UnityEngine.Transform elecTrans;
	/// <summary>
	/// Starts true so the boss cutscene fires the first time the player reaches x 3.54, then Update
	/// clears it.
	/// </summary>
	private System.Boolean bossCut = true;
	/// <summary>
	/// While true, Update widens the camera clamp toward defaultPosMinX/defaultPosMaxX, but only on
	/// frames when the player moves horizontally.
	/// </summary>
	private System.Boolean toDefault;
	private System.Single defaultPosMinX;
	private System.Single defaultPosMaxX;
	private System.Boolean spEnemy;
	private System.Boolean passiveEnemy;
	private ScorePanel scorePanel;
	private AudioController thisAudio;
	private System.Boolean warningSfx;
	public BossBoxRoot bossBoxRoot;
	private System.Boolean loadLevel;
	/// <summary>
	/// Loaded from the "Stage" key in Start; LoadLevel and SaveStageProgress only ever raise the
	/// saved value to 25, never lower it.
	/// </summary>
	private int stageProgress;
	/// <summary>
	/// Tells WhenAutoMoveOver whether it is ending the intro walk (first call) or a later walk to
	/// the electric pickup.
	/// </summary>
	private System.Boolean levelStart = true;
	/// <summary>
	/// Set by CanGetElec; WhenAutoMoveOver runs the pickup sequence only while this is true and
	/// then clears it.
	/// </summary>
	private System.Boolean canGetElec;
	public UnityEngine.GameObject BG1Obj;
	public UnityEngine.GameObject BG2Obj;
	public UnityEngine.Renderer ctrlEnemyRender;
	public UnityEngine.GameObject KOObj;
	public UnityEngine.Animation KOAnim;
	public UnityEngine.Renderer text01Render;
	public UnityEngine.Renderer text02Render;
	public UnityEngine.Transform text01Trans;
	public UnityEngine.Transform text02Trans;
	public UnityEngine.Renderer flashRender;
	public tk2dSprite flashSprite;
	public UnityEngine.Transform KOBGTrans;
	/// <summary>
	/// Caches components and spawns the player before any Start runs, because Start looks the
	/// player up by tag.
	/// </summary>
	public virtual void Awake()
	{
		// FindWithTag returns null when no object has the tag, so a missing "Audio", "CameraRoot",
		// "MovePad", "UICamera" or "ScorePanel" object throws here.
		thisAudio = ((AudioController)(UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))));
		gl = ((GameLogic)(GetComponent(typeof(GameLogic))));
		// Outfit 0 uses the base player prefab; any other value builds a path, e.g. outfit 2 loads
		// "Players/Outfit/Player_O2".
		if(gl.outfit==0)
		{
			playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Player");
		}
		else
		{
			playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		}
		playerPrefab = playerPrefabObj.GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform;
		cameraCtrl = ((CameraCtrl)(UnityEngine.GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl))));
		movePad = ((MovePad)(UnityEngine.GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad))));
		UIAnim = ((UnityEngine.Animation)(UnityEngine.GameObject.FindWithTag("UICamera").GetComponent(typeof(UnityEngine.Animation))));
		UICamera = ((UnityEngine.Camera)(UIAnim.gameObject.GetComponent(typeof(UnityEngine.Camera))));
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
		scorePanel = ((ScorePanel)(UnityEngine.GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel))));
		// Camera follow stays off during the intro fade; Start turns it back on after the first
		// 0.4 second wait.
		cameraCtrl.enable = false;
		// The spawn point's y of 0.1981766 is the same height used for every enemy spawn and
		// auto-move target below.
		UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(-0.6370365F, 0.1981766F, -0.2959051F), UnityEngine.Quaternion.identity);
	}
	/// <summary>
	/// Runs as a coroutine so the UI can animate out, the player can start walking in and the UI
	/// can return, with 0.4 second gaps.
	/// </summary>
	public virtual IEnumerator Start()
	{
		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = ((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform))));
		playerCtrl = ((PlayerCtrl_Touch)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch))));
		// Prefabs are looked up by name in the "Enemy" and "PublicPool" pools; the pools must
		// already hold these names when Start runs.
		enemy07Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy07"];
		flyEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["FlyGunEnemy"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		// The boundary walls sit 0.5285 outside the camera clamp; wave0 later subtracts the same
		// 0.5285 to rebuild the clamp from the walls. For 3/2 the walls move 0.083 inward: left =
		// 0.19 - 0.5285 + 0.083 = -0.2555, right = 4.66 + 0.5285 - 0.083 = 5.1055.
		if(screenRatio=="3/2")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(cameraCtrl.minPos.x-0.5285F+0.083F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(cameraCtrl.maxPos.x+0.5285F-0.083F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="4/3")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(cameraCtrl.minPos.x-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(cameraCtrl.maxPos.x+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="16/9")
		{
			cameraCtrl.minPos.x = 0.19F;
			cameraCtrl.maxPos.x = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(cameraCtrl.minPos.x-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(cameraCtrl.maxPos.x+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="19.5/9")
		{
			cameraCtrl.minPos.x = 0.347F;
			cameraCtrl.maxPos.x = 4.503F;
			boundryLeft.position = new UnityEngine.Vector3((float)(cameraCtrl.minPos.x-0.157F-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(cameraCtrl.maxPos.x+0.157F+0.5285F),boundryRight.position.y,boundryRight.position.z);
			// The camera root is also moved 0.157 right so its start position matches the narrowed
			// left clamp.
			cameraCtrl.gameObject.transform.position += new UnityEngine.Vector3(0.157F,0,0);
		}
		// Music and ambience start only when their triggers are 1; the IsPlaying check keeps a
		// track that is already playing from restarting.
		if(gl.musicTrigger==1)
		{
			if(!AudioController.IsPlaying("Robot2")) AudioController.PlayMusic("Robot2",1,0,0);
		}
		if(gl.sfxTrigger==1)
		{
			if(!AudioController.IsPlaying("Amb")) AudioController.PlayAmbienceSound("Amb",1,0,0);
		}
		UIAnim.Play("UIOut");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",UnityEngine.SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		UIAnim.Play("UIIn");
	}
	/// <summary>
	/// Each block below is driven by a flag, so several can run in the same frame, e.g. the warning
	/// pulse keeps running while wave0 spawns enemies.
	/// </summary>
	public virtual void Update()
	{
		if(ctrlRoomEnemyLaugh)
		{
			ctrlRoomEnemyTime += UnityEngine.Time.deltaTime;
			// After the first 5 seconds the interval is redrawn, so laughs come 5 to 9 seconds
			// apart.
			if(ctrlRoomEnemyTime>=ctrlRoomEnemyInterval)
			{
				ctrlRoomEnemyTime = 0;
				ctrlRoomEnemyInterval = UnityEngine.Random.Range(5,10);
				ctrlRoomEnemyAnim.Play("Laugh02");
			}
		}
		if(toDefault)
		{
			// Widening happens at 0.8 units per second of horizontal movement, e.g. moving
			// minPos.x from 1.0 down to 0.19 takes about 1.01 seconds of walking; the two snap
			// lines stop overshoot past the targets.
			if(playerCtrl.movement.x!=0)
			{
				if(cameraCtrl.minPos.x>defaultPosMinX) cameraCtrl.minPos.x -= UnityEngine.Time.deltaTime*0.8F;
				if(cameraCtrl.maxPos.x<defaultPosMaxX) cameraCtrl.maxPos.x += UnityEngine.Time.deltaTime*0.8F;
				if(cameraCtrl.minPos.x<=defaultPosMinX) cameraCtrl.minPos.x = defaultPosMinX;
				if(cameraCtrl.maxPos.x>=defaultPosMaxX) cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		if(wave0)
		{
			// Cleared so the gradual widening does not undo the narrowed wave bounds set below.
			toDefault = false;
			if(wave0_start)
			{
				// The walls are placed by localPosition (relative to their parent), while the
				// camera clamp is derived from their resulting world positions.
				if(screenRatio=="3/2")
				{
					boundryLeft.localPosition = new UnityEngine.Vector3(-10.117F,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new UnityEngine.Vector3(-8.683F,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285F;
				}
				else if(screenRatio=="4/3")
				{
					boundryLeft.localPosition = new UnityEngine.Vector3(-10.2F,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new UnityEngine.Vector3(-8.6F,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285F;
				}
				else if(screenRatio=="16/9")
				{
					boundryLeft.localPosition = new UnityEngine.Vector3(-10.2F,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new UnityEngine.Vector3(-8.6F,boundryRight.localPosition.y,boundryRight.localPosition.z);
					cameraCtrl.minPos.x = boundryLeft.position.x+0.5285F;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.5285F;
				}
				else if(screenRatio=="19.5/9")
				{
					boundryLeft.localPosition = new UnityEngine.Vector3(-10.2F,boundryLeft.localPosition.y,boundryLeft.localPosition.z);
					boundryRight.localPosition = new UnityEngine.Vector3(-8.6F,boundryRight.localPosition.y,boundryRight.localPosition.z);
					// Only 19.5/9 uses 0.68 and 0.655 here instead of the 0.5285 margin used by
					// the other ratios.
					cameraCtrl.minPos.x = boundryLeft.position.x+0.68F;
					cameraCtrl.maxPos.x = boundryRight.position.x-0.655F;
				}
				// Midpoint of the two walls, e.g. walls at world x 1.0 and 2.6 give (2.6 - 1.0) /
				// 2 + 1.0 = 1.8; the spawn methods compare the player's x against it to pick the
				// far wall.
				var middleX = (boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				waveLocation.position = new UnityEngine.Vector3((float)(middleX),waveLocation.position.y,waveLocation.position.z);
				wave0_start = false;
			}
			time += UnityEngine.Time.deltaTime;
			// One spawn check per second: an enemy is spawned only while fewer than 999 have been
			// spawned and fewer than 2 are alive.
			if(time>=1)
			{
				if(gl.totleCount<999 && gl.enemyCount<2) SpawnEnemy_W01();
				time = 0;
			}
			// The wave ends only when both the spawn total and the kill total reach 999; Default
			// resets these GameLogic counters.
			if(gl.totleCount>=999 && gl.killCount>=999) wave0 = false;
		}
		if(nextStage)
		{
			// Fires when the player gets within 0.06 of the right wall, which NextStage then walks
			// the player through.
			if(playerTrans.position.x>=boundryRight.position.x-0.06F)
			{
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
		if(bossCut)
		{
			// World x 3.54 is the trigger line for the boss cutscene, independent of screen ratio.
			if(playerTrans.position.x>=3.54F)
			{
				StartCoroutine(BossCut());
				bossCut = false;
			}
		}
		// Alpha moves by 0.9 per second between about 0.1 and 0.4, so each half of the pulse lasts
		// about 0.33 seconds; the "Warning" sound plays at each peak while warningSfx is set.
		if(warning)
		{
			if(warningAdd)
			{
				var alphaUp = warningSprite.color.a+UnityEngine.Time.deltaTime*0.9F;
				UnityEngine.Color upColor = warningSprite.color;
				upColor.a = alphaUp;
				warningSprite.color = upColor;
			}
			if(warningSub)
			{
				var alphaDown = warningSprite.color.a-UnityEngine.Time.deltaTime*0.9F;
				UnityEngine.Color downColor = warningSprite.color;
				downColor.a = alphaDown;
				warningSprite.color = downColor;
			}
			// The lower turn checks !warningAdd so it fires only while fading down, and the upper
			// turn checks warningAdd so it fires only while fading up.
			if(warningSprite.color.a<=0.1F && !warningAdd)
			{
				warningAdd = true;
				warningSub = false;
			}
			if(warningSprite.color.a>=0.4F && warningAdd)
			{
				if(warningSfx) AudioController.Play("Warning");
				warningAdd = false;
				warningSub = true;
			}
		}
	}
	public virtual void LateUpdate()
	{
	}
	/// <summary>
	/// Cutscene timeline: player input is off from the start until about 15.2 seconds, the boss
	/// music starts at 2.3 seconds, and enemy spawning (wave0) begins at 15.2 seconds. The steps
	/// run in this order because camera moves, platform animations and sounds are timed against
	/// each other.
	/// </summary>
	public virtual IEnumerator BossCut()
	{
		movePad.SendMessage("CtrlFalse",UnityEngine.SendMessageOptions.DontRequireReceiver);
		UIAnim.Play("UIOut");
		if(gl.musicTrigger==1)
		{
			AudioController.StopMusic(2);
		}
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		ChangeCameraTarget01();
		platformAnim.Play("Idle");
		yield return new UnityEngine.WaitForSeconds((float)(0.5F));
		ctrlRoomEnemyAnim.Play("Laugh");
		AudioController.Play("EnemyLaugh");
		yield return new UnityEngine.WaitForSeconds((float)(1.11F));
		AudioController.Play("Switch");
		yield return new UnityEngine.WaitForSeconds((float)(0.39F));
		if(gl.musicTrigger==1) AudioController.PlayMusic("Boss",1,0,0);
		ChangeCameraTarget02();
		warningSfx = true;
		warningRender.enabled = true;
		warning = true;
		// The four rotating warning objects are activated before playing, since a disabled
		// object's Animation cannot play.
		warningRotAnim01.gameObject.SetActiveRecursively(true);
		warningRotAnim02.gameObject.SetActiveRecursively(true);
		warningRotAnim03.gameObject.SetActiveRecursively(true);
		warningRotAnim04.gameObject.SetActiveRecursively(true);
		warningRotAnim01.Play("WarningRot");
		warningRotAnim02.Play("WarningRot");
		warningRotAnim03.Play("WarningRot");
		warningRotAnim04.Play("WarningRot");
		// Each rotation starts at a random point in its clip so the four objects turn out of step;
		// this is set after Play so the clip state exists and is running.
		warningRotAnim01["WarningRot"].normalizedTime = UnityEngine.Random.value;
		warningRotAnim02["WarningRot"].normalizedTime = UnityEngine.Random.value;
		warningRotAnim03["WarningRot"].normalizedTime = UnityEngine.Random.value;
		warningRotAnim04["WarningRot"].normalizedTime = UnityEngine.Random.value;
		yield return new UnityEngine.WaitForSeconds((float)(0.5F));
		platformAnim.Play("Up");
		AudioController.Play("Platform");
		yield return new UnityEngine.WaitForSeconds((float)(3.1F));
		cameraCtrl.Shake04();
		yield return new UnityEngine.WaitForSeconds((float)(0.5F));
		platformAnim.Play("Fix");
		// The hand sound sequence runs alongside the 7.4 second wait; it lasts about 7.45 seconds,
		// so it ends close to the second camera shake.
		StartCoroutine(BossCutSfx());
		yield return new UnityEngine.WaitForSeconds((float)(7.4F));
		cameraCtrl.Shake04();
		// Clearing this stops the "Warning" sound at later pulse peaks, while the alpha pulse
		// itself keeps running.
		warningSfx = false;
		yield return new UnityEngine.WaitForSeconds((float)(1.4F));
		BossBarIn();
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");
		movePad.SendMessage("CtrlTrue",UnityEngine.SendMessageOptions.DontRequireReceiver);
		// Turns on the wave0 block in Update, which sets the wave bounds on its first frame and
		// then spawns once per second.
		wave0 = true;
		yield return new UnityEngine.WaitForSeconds((float)(0.2F));
		platformAnim.Play("Idle02");
		ctrlRoomEnemyAnim.Play("Ctrl");
		ctrlRoomEnemyLaugh = true;
		// SendMessage without DontRequireReceiver needs a "Launch" receiver on the boss object.
		bossTrans.gameObject.SendMessage("Launch");
	}
	/// <summary>
	/// Sound-only timeline with fixed gaps; it runs concurrently with BossCut and touches no state.
	/// </summary>
	public virtual IEnumerator BossCutSfx()
	{
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		AudioController.Play("HandMove2");
		yield return new UnityEngine.WaitForSeconds((float)(0.5F));
		AudioController.Play("HandFix");
		yield return new UnityEngine.WaitForSeconds((float)(0.35F));
		AudioController.Play("HandMove3");
		yield return new UnityEngine.WaitForSeconds((float)(0.55F));
		AudioController.Play("HandFix");
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		AudioController.Play("HandMove4");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		AudioController.Play("HandFix");
		yield return new UnityEngine.WaitForSeconds((float)(0.45F));
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.45F));
		AudioController.Play("HandFix");
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.35F));
		AudioController.Play("HandMove3");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		AudioController.Play("HandGun");
		AudioController.Play("HandMove4");
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		AudioController.Play("HandGun");
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.15F));
		AudioController.Play("HandMove1");
		yield return new UnityEngine.WaitForSeconds((float)(0.85F));
		AudioController.Play("HandTip");
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		AudioController.Play("HandMove2");
		yield return new UnityEngine.WaitForSeconds((float)(0.9F));
		AudioController.Play("BossSteam");
		AudioController.Play("BossVoice");
	}
	/// <summary>
	/// The laugh flag is cleared first so Update cannot replay "Laugh02" over the "Dead" animation.
	/// </summary>
	public virtual void CtrlRoomEnemyDead()
	{
		ctrlRoomEnemyLaugh = false;
		ctrlRoomEnemyAnim.Stop();
		ctrlRoomEnemyAnim.Play("Dead");
	}
	/// <summary>
	/// Camera goes back to the player, the victory animation starts after 1 second, and the score
	/// panel starts 1.5 seconds later through its coroutine name.
	/// </summary>
	public virtual IEnumerator ScoreStart()
	{
		StartCoroutine(RecoverCameraTarget());
		yield return new UnityEngine.WaitForSeconds((float)(1));
		StartCoroutine(playerCtrl.Victory());
		yield return new UnityEngine.WaitForSeconds((float)(1.5F));
		scorePanel.StartCoroutine("ScorePanelStart");
	}
	/// <summary>
	/// Closes the scoring: stops player animations, shows the boss box, brings the UI back, returns
	/// control, then restores default bounds and arms nextStage so walking to the right wall loads
	/// the next scene.
	/// </summary>
	public virtual IEnumerator ScoreFinish()
	{
		yield return new UnityEngine.WaitForSeconds((float)(0.4F));
		playerCtrl.StopCane();
		playerCtrl.StopVictory();
		StartCoroutine(bossBoxRoot.ShowBox());
		yield return new UnityEngine.WaitForSeconds((float)(0.84F));
		// UIIn_Short sets the UI camera size to 1 and UIOut_Short to 0.08, so a size under 1 means
		// the UI is not fully in and needs the "UIIn" animation.
		if(UICamera.orthographicSize<1) UIAnim.Play("UIIn");
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		movePad.SendMessage("CtrlTrue",UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds((float)(0.5F));
		Default();
		nextStage = true;
	}
	public virtual void Wave0False()
	{
		wave0 = false;
	}
	/// <summary>
	/// Spawns at the wall opposite the player relative to waveLocation: a player at or left of the
	/// midpoint gets the enemy at the right wall. The z is random between the up and down walls.
	/// </summary>
	public virtual void SpawnFlyEnemy()
	{
		if(playerTrans.position.x<=waveLocation.position.x)
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		else
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
	}
	/// <summary>
	/// Uses the same opposite-wall rule as SpawnFlyEnemy, with enemy07Prefab; enemyInstance keeps
	/// only the last spawned transform.
	/// </summary>
	public virtual void SpawnEnemy_W01()
	{
		var randomValue = UnityEngine.Random.value;
		if(playerTrans.position.x<=waveLocation.position.x)
		{
			if(randomValue<0.9F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
		if(playerTrans.position.x>=waveLocation.position.x)
		{
			if(randomValue<0.9F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// Same opposite-wall placement with enemy07Prefab, drawn across four quarter ranges of the
	/// random value.
	/// </summary>
	public virtual void SpawnEnemy_W02()
	{
		var randomValue = UnityEngine.Random.value;
		if(playerTrans.position.x<=waveLocation.position.x)
		{
			if(randomValue<0.25F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.25F && randomValue<0.5F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.5F && randomValue<0.75F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
		if(playerTrans.position.x>=waveLocation.position.x)
		{
			if(randomValue<0.25F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.25F && randomValue<0.5F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.5F && randomValue<0.75F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// Same placement rule as SpawnEnemy_W02, with enemy07Prefab at the far wall.
	/// </summary>
	public virtual void SpawnEnemy_W03()
	{
		var randomValue = UnityEngine.Random.value;
		if(playerTrans.position.x<=waveLocation.position.x)
		{
			if(randomValue<0.25F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.25F && randomValue<0.5F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.5F && randomValue<0.75F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryRight.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
		if(playerTrans.position.x>=waveLocation.position.x)
		{
			if(randomValue<0.25F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.25F && randomValue<0.5F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else if(randomValue>=0.5F && randomValue<0.75F)
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
			else
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy07Prefab,new UnityEngine.Vector3((float)(boundryLeft.position.x),0.1981766F,UnityEngine.Random.Range(boundryUp.position.z,boundryDown.position.z)),UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// Fades out, records progress and picks the bonus scene, then clears the public pool before
	/// loading "Loading". The bonus choice alternates: with no saved "BonusLevel",
	/// Random.Range(1,3) gives 1 or 2. A 1 saves 2 and "Bonus2", so the next call reads 2, saves 1
	/// and "Bonus1".
	/// </summary>
	public virtual IEnumerator LoadLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",UnityEngine.SendMessageOptions.DontRequireReceiver);
		// "Section06Done" is written once; later calls leave the existing value alone.
		if(!ES2.Exists("Section06Done"))
			ES2.Save<int>(1,"Section06Done");
		if(stageProgress<25)
			ES2.Save<int>(25,"Stage");
		int bonusLevel;
		if(!ES2.Exists("BonusLevel"))
			bonusLevel = UnityEngine.Random.Range(1,3);
		else
			bonusLevel = ES2.Load<int>("BonusLevel");
		if(bonusLevel==1)
		{
			ES2.Save<int>(2,"BonusLevel");
			ES2.Save<String>("Bonus2","LoadLevel");
		}
		else
		{
			ES2.Save<int>(1,"BonusLevel");
			ES2.Save<String>("Bonus1","LoadLevel");
		}
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		// Pooled objects are despawned after the 0.3 second fade and before the scene change, with
		// a 0.1 second gap before loading.
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new UnityEngine.WaitForSeconds((float)(0.1F));
		UnityEngine.Application.LoadLevel("Loading");
	}
	/// <summary>
	/// Same progress rule as in LoadLevel: raises "Stage" to 25 only if the value loaded in Start
	/// was lower.
	/// </summary>
	public virtual void SaveStageProgress()
	{
		if(stageProgress<25)
			ES2.Save<int>(25,"Stage");
	}
	/// <summary>
	/// Same fade and pool cleanup as LoadLevel, but reloads scene "24" and saves nothing.
	/// </summary>
	public virtual IEnumerator RestartLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds((float)(0.3F));
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new UnityEngine.WaitForSeconds((float)(0.1F));
		UnityEngine.Application.LoadLevel("24");
	}
	public virtual void Wave02()
	{
		wave02 = true;
	}
	/// <summary>
	/// Restores default bounds after a wave. The walls jump to their default spots at once, while
	/// the camera clamp widens gradually through toDefault in Update. The wall maths match Start
	/// for each ratio, e.g. 3/2 gives -0.2555 and 5.1055. Resetting the GameLogic counters lets a
	/// later wave0 count from zero.
	/// </summary>
	public virtual void Default()
	{
		spEnemy = false;
		((UnityEngine.Renderer)(fingerObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		((UnityEngine.Renderer)(arrowObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",UnityEngine.SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F+0.083F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F-0.083F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="19.5/9")
		{
			defaultPosMinX = 0.347F;
			defaultPosMaxX = 4.503F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.157F-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.157F+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	/// <summary>
	/// Sets the same flags, wall positions and counter resets as Default, shows the finger and
	/// arrow, and starts the widening in Update.
	/// </summary>
	public virtual void Default02()
	{
		spEnemy = false;
		((UnityEngine.Renderer)(fingerObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		((UnityEngine.Renderer)(arrowObj.GetComponent(typeof(UnityEngine.Renderer)))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",UnityEngine.SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if(screenRatio=="3/2")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F+0.083F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F-0.083F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="4/3")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="16/9")
		{
			defaultPosMinX = 0.19F;
			defaultPosMaxX = 4.66F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		else if(screenRatio=="19.5/9")
		{
			defaultPosMinX = 0.347F;
			defaultPosMaxX = 4.503F;
			boundryLeft.position = new UnityEngine.Vector3((float)(defaultPosMinX-0.157F-0.5285F),boundryLeft.position.y,boundryLeft.position.z);
			boundryRight.position = new UnityEngine.Vector3((float)(defaultPosMaxX+0.157F+0.5285F),boundryRight.position.y,boundryRight.position.z);
		}
		gl.totleCount = 0;
		gl.killCount = 0;
		gl.totleCountAdd = 0;
		gl.killCountAdd = 0;
	}
	/// <summary>
	/// The first call, after the intro walk, hands control to the player and hides the warning
	/// rotators. Later calls act only after CanGetElec: after 0.5 seconds the camera returns, the
	/// skill is granted and saved as index 3, a hint plays after 0.7 seconds, and the score panel
	/// starts 1 second later.
	/// </summary>
	public virtual IEnumerator WhenAutoMoveOver()
	{
		if(levelStart)
		{
			playerTrans.gameObject.SendMessage("NotCut",UnityEngine.SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse",UnityEngine.SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue",UnityEngine.SendMessageOptions.DontRequireReceiver);
			levelStart = false;
			warningRotAnim01.gameObject.SetActiveRecursively(false);
			warningRotAnim02.gameObject.SetActiveRecursively(false);
			warningRotAnim03.gameObject.SetActiveRecursively(false);
			warningRotAnim04.gameObject.SetActiveRecursively(false);
		}
		else
		{
			if(canGetElec)
			{
				yield return new UnityEngine.WaitForSeconds((float)(0.5F));
				StartCoroutine(RecoverCameraTarget());
				playerTrans.gameObject.SendMessage("GetElec",UnityEngine.SendMessageOptions.DontRequireReceiver);
				elecTrans.gameObject.SetActiveRecursively(false);
				// Cleared right away so a repeated call cannot grant the skill or start the score
				// panel twice.
				canGetElec = false;
				// The skill index is written both to the save data and to gl so the current scene
				// and later loads agree.
				ES2.Save<int>(3,"GetSkillIndex");
				gl.getSkillIndex = 3;
				gl.SwitchSkillTypeOnce(3);
				gl.SwitchButtonRefresh();
				yield return new UnityEngine.WaitForSeconds((float)(0.7F));
				StartCoroutine(gl.ElectricSkillHint());
				yield return new UnityEngine.WaitForSeconds((float)(1));
				scorePanel.StartCoroutine("ScorePanelStart");
			}
		}
	}
	public virtual void CanGetElec()
	{
		canGetElec = true;
	}
	/// <summary>
	/// Walks the player from the spawn point to x 0.0737 at the same height and z; the false
	/// direction flag is also what PlayerAutoMoveElec sends when the target is to the right.
	/// </summary>
	public virtual void PlayerAutoMove01()
	{
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new UnityEngine.Vector3(0.07369385F,0.1981766F,-0.2959051F),UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// With a skill index below 3, the player walks to the pickup and faces it: false when the
	/// pickup is at or right of the player, true otherwise. With index 3 or higher it goes straight
	/// to ScoreStart.
	/// </summary>
	public virtual void PlayerAutoMoveElec()
	{
		if(gl.getSkillIndex<3)
		{
			playerTrans.gameObject.SendMessage("AutoMoveTarget",elecTrans.position,UnityEngine.SendMessageOptions.DontRequireReceiver);
			if(elecTrans.position.x>=playerTrans.position.x)
				playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,UnityEngine.SendMessageOptions.DontRequireReceiver);
			else
				playerTrans.gameObject.SendMessage("AutoMoveTargetDir",true,UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else StartCoroutine(ScoreStart());
	}
	public virtual void NextStageTrue()
	{
		nextStage = true;
	}
	/// <summary>
	/// Disables input, lets the player pass through and walk toward x 99, saves HP, then loads
	/// after 1 second.
	/// </summary>
	public virtual IEnumerator NextStage()
	{
		// SendMessage without DontRequireReceiver needs a "CtrlFalse" receiver on the move pad.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new UnityEngine.Vector3(99,0.1981766F,playerTrans.position.z),UnityEngine.SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",UnityEngine.SendMessageOptions.DontRequireReceiver);
		yield return new UnityEngine.WaitForSeconds((float)(1));
		StartCoroutine(LoadLevel());
	}
	/// <summary>
	/// Turns off the clamp and offset so the camera can travel to a cutscene point outside the play
	/// bounds; RecoverCameraTarget turns them back on.
	/// </summary>
	public virtual void ChangeCameraTarget01()
	{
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
	/// <summary>
	/// Follow speed stays at 4 for one second after switching back to the player, then becomes 5.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new UnityEngine.WaitForSeconds((float)(1));
		cameraCtrl.smooth = 5;
	}
	/// <summary>
	/// Unlike the cutscene targets, this leaves clamp unchanged and turns camera follow on.
	/// </summary>
	public virtual void ChangeBossTarget()
	{
		cameraCtrl.enable = true;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = bossTrans;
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
	/// Both UI animations are stopped first so they do not overwrite the size set here; 1 and 0.08
	/// are the values ScoreFinish compares against.
	/// </summary>
	public virtual void UIIn_Short()
	{
		UIAnim.Stop("UIOut");
		UIAnim.Stop("UIIn");
		UICamera.orthographicSize = 1;
	}
	public virtual void UIOut_Short()
	{
		UIAnim.Stop("UIOut");
		UIAnim.Stop("UIIn");
		UICamera.orthographicSize = 0.08F;
	}
	public virtual void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void PassiveEnemy()
	{
		passiveEnemy = true;
	}
	/// <summary>
	/// Only 4/3 changes the bar's scale; other ratios keep the existing scale and get a different
	/// position.
	/// </summary>
	public virtual void BossBarIn()
	{
		if(screenRatio=="4/3")
		{
			bossBarTrans.localScale = new UnityEngine.Vector3(0.226F,0.226F,0.226F);
			bossBarTrans.position = new UnityEngine.Vector3(0.45F,3.759F,0.031F);
		}
		else
		{
			bossBarTrans.position = new UnityEngine.Vector3(0.647F,3.726F,0.031F);
		}
	}
	/// <summary>
	/// Moves the bar 10 units up each call; BossBarIn sets an absolute position, which brings it
	/// back.
	/// </summary>
	public virtual void BossBarOut()
	{
		bossBarTrans.position += new UnityEngine.Vector3(0,10,0);
	}
	/// <summary>
	/// Runs the KO effect in slow motion: a frame after slow motion stops, backgrounds swap for the
	/// KO scene. At timeScale 0.15, WaitForSeconds uses scaled time, so the 0.51 scaled seconds of
	/// waits take about 3.4 real seconds.
	/// </summary>
	public virtual IEnumerator KOBG()
	{
		{
			playerCtrl.SlowMotionStop();
			yield return null;
			playerCtrl.canSlowMotionFalse();
			BG1Obj.SetActive(false);
			BG2Obj.SetActive(false);
			ctrlEnemyRender.enabled = false;
			KOObj.SetActiveRecursively(true);
			// Ratios not listed keep the KO background's existing scale.
			if(gl.screenRatio=="16/9" || gl.screenRatio=="3/2") KOBGTrans.localScale = new UnityEngine.Vector3(0.181658F,0.181658F,0.181658F);
			else if(gl.screenRatio=="19.5/9") KOBGTrans.localScale = new UnityEngine.Vector3(0.22F,0.181658F,0.181658F);
			else if(gl.screenRatio=="4/3") KOBGTrans.localScale = new UnityEngine.Vector3(0.181658F,0.222681F,0.181658F);
			UnityEngine.Time.timeScale = 0.15F;
			// A speed of 7 at timeScale 0.15 runs "UIOut" at about 1.05 times real time.
			UIAnim["UIOut"].speed = 7;
			flashRender.enabled = true;
			flashSprite.color = new UnityEngine.Color(0,0,0,1);
			yield return new UnityEngine.WaitForSeconds((float)(0.01F));
			flashSprite.color = new UnityEngine.Color(1,1,1,1);
			yield return new UnityEngine.WaitForSeconds((float)(0.01F));
			flashSprite.color = new UnityEngine.Color(0,0,0,1);
			yield return new UnityEngine.WaitForSeconds((float)(0.01F));
			flashRender.enabled = false;
			text01Render.enabled = true;
			text02Render.enabled = true;
			// All KO clips are stopped before "KOTextIn" so each run starts from the start of the
			// clip, and the text positions are reset to fixed spots.
			KOAnim.Stop("KOTextIn");
			KOAnim.Stop("KOTextShake");
			KOAnim.Stop("KOTextOut");
			KOAnim.Play("KOTextIn");
			text01Trans.localPosition = new UnityEngine.Vector3(-0.102F,-0.016F,-0.029F);
			text02Trans.localPosition = new UnityEngine.Vector3(0.1F,0.049F,-0.029F);
			yield return new UnityEngine.WaitForSeconds((float)(0.04F));
			KOAnim.Stop("KOTextIn");
			KOAnim.Play("KOTextShake");
			yield return new UnityEngine.WaitForSeconds((float)(0.4F));
			KOAnim.Stop("KOTextShake");
			KOAnim.Play("KOTextOut");
			yield return new UnityEngine.WaitForSeconds((float)(0.02F));
			flashRender.enabled = true;
			flashSprite.color = new UnityEngine.Color(0,0,0,1);
			yield return new UnityEngine.WaitForSeconds((float)(0.01F));
			flashSprite.color = new UnityEngine.Color(1,1,1,1);
			yield return new UnityEngine.WaitForSeconds((float)(0.01F));
			flashRender.enabled = false;
			KOAnim.Stop("KOTextIn");
			KOAnim.Stop("KOTextOut");
			KOObj.SetActiveRecursively(false);
			BG1Obj.SetActive(true);
			BG2Obj.SetActive(true);
			ctrlEnemyRender.enabled = true;
			// Time scale and UI animation speed go back to normal before slow motion is allowed
			// again one frame later.
			UnityEngine.Time.timeScale = 1f;
			UIAnim["UIOut"].speed = 1;
			yield return null;
			playerCtrl.canSlowMotionTrue();
		}
	}
	public virtual void Main()
	{
	}
	/// <summary>
	/// Sets the same 5 second starting interval as the field initializer.
	/// </summary>
	public Stage24Flow()
	{
		ctrlRoomEnemyInterval = 5;
	}
}
