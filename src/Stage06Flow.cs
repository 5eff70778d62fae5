/*
 * Runs one stage's scripted sequence. Awake loads outfit-specific prefabs and spawns the player,
 * the player pig and two cutscene actors, and Start plays the opening sequencer cut. Public step
 * methods then move the camera, play stone-boss animations and sounds, and direct the player
 * through SendMessage. StoneBossSpit starts PigFall, which swaps the player for the pig, starts
 * the moving stage and switches on coin waves and bar spawns. Update scrolls two background tiles
 * and times bars, coins and laser-target bursts off the shared barNum count; once barNum reaches
 * barMax it runs EndStage, then PlayEnd, which ends in LoadLevel saving progress and choosing the
 * next bonus scene.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using PathologicalGames;
using System.Collections.Generic;

[Serializable]
public class Stage06Flow : MonoBehaviour
{
	/// <summary>
	/// Root of the ending actor spawned in Awake. Start hides it one frame after the opening cut
	/// begins, and PlayEnd shows it again.
	/// </summary>
	private UnityEngine.GameObject heroEnd;
	/// <summary>
	/// Copied from GameLogic in Start and compared against the literal strings "16/9", "4/3", "3/2"
	/// and "19.5/9". Any other value matches none of the ratio branches, so the scene values are
	/// kept.
	/// </summary>
	private string screenRatio;
	/// <summary>
	/// Bar count that ends the run. Coins stop at barMax - 2, laser mode only switches on below
	/// barMax - 2, and reaching barMax stops bars and starts EndStage from Update.
	/// </summary>
	public int barMax;
	/// <summary>
	/// barNum at which Laser switches laser mode on.
	/// </summary>
	public int laser01BarNum;
	/// <summary>
	/// While barNum is at most this value, each laser burst is 6 targets 1.3 s apart. Above it,
	/// each burst is 12 targets 1 s apart.
	/// </summary>
	public int laser02BarNum;
	/// <summary>
	/// bg01 and bg02 are background tiles that leapfrog each other in Update, kept 2.727107 units
	/// apart. When the stage ends, bg03 is placed one tile past the leading one.
	/// </summary>
	public UnityEngine.Transform bg01;
	public UnityEngine.Transform bg02;
	public UnityEngine.Transform bg03;
	public UnityEngine.Transform bg04;
	/// <summary>
	/// Slides left every frame until its local x drops below -2.5208. SpawnBar snaps it back to
	/// 0.5348547 and changes its sprite.
	/// </summary>
	public UnityEngine.Transform bar01;
	private tk2dSprite barSprite;
	public UnityEngine.Transform endTrans;
	/// <summary>
	/// Starts true and is cleared in the same frame PlayEnd is started, so PlayEnd runs once.
	/// </summary>
	private bool playEnd;
	private UnityEngine.GameObject heroPigObj;
	private UnityEngine.Transform heroPigTrans;
	/// <summary>
	/// Selects which trigger check in Update is armed: 1 watches wave01_Trigger and 2 watches
	/// wave02_Trigger.
	/// </summary>
	public int wave;
	public bool wave01;
	public bool wave02;
	public WellFired.USSequencer cut01;
	public UnityEngine.Transform cameraPoint01;
	public UnityEngine.Transform cameraPoint02;
	public UnityEngine.Transform cameraPoint03;
	public UnityEngine.Transform cameraPoint04;
	public CutGesture cutGesture;
	private UnityEngine.Camera mainCamera;
	private UnityEngine.Camera uiCamera;
	private UnityEngine.Transform moveStageTrans;
	private bool nextStage;
	private bool wave01_start;
	private bool wave02_start;
	private UnityEngine.Animation UIAnim;
	public UnityEngine.GameObject pig;
	public UnityEngine.GameObject pigShadow;
	public UnityEngine.GameObject uiFingerObj;
	public UnityEngine.GameObject fingerObj;
	public UnityEngine.GameObject fadeObj;
	public SmoothMoves.BoneAnimation smokeAnim;
	public UnityEngine.GameObject stoneBoss01Obj;
	public UnityEngine.GameObject stoneBoss02Obj;
	public tk2dSprite stoneBossBrokeFace;
	public UnityEngine.Transform stoneBossBrokeFaceTrans;
	private UnityEngine.Transform facePiecePrefab;
	private UnityEngine.Transform facePieceInstance;
	private UnityEngine.GameObject catchHeroPrefabObj;
	private UnityEngine.Transform catchHeroPrefab;
	private UnityEngine.Transform catchHeroTrans;
	private SmoothMoves.BoneAnimation catchHeroAnim;
	public UnityEngine.Transform catchHeroPos;
	public JumpButton_tk2d jumpButton;
	private SmoothMoves.BoneAnimation stoneBoss01Anim;
	private UnityEngine.Transform climbSmokePrefab;
	private UnityEngine.Transform climbSmokeInstance;
	private UnityEngine.GameObject playerPrefabObj;
	private UnityEngine.Transform playerPrefab;
	private UnityEngine.Transform playerTrans;
	private UnityEngine.GameObject playerPigPrefabObj;
	private UnityEngine.Transform playerPigPrefab;
	private PlayerPigCtrl playerPigCtrl;
	private UnityEngine.GameObject heroEndPrefabObj;
	private UnityEngine.Transform heroEndPrefab;
	private UnityEngine.Transform heroEndTrans;
	private SmoothMoves.BoneAnimation heroEndAnim;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	public float time;
	private UnityEngine.Transform boundryLeft;
	private UnityEngine.Transform boundryRight;
	private UnityEngine.Transform boundryUp;
	private UnityEngine.Transform boundryDown;
	private UnityEngine.Transform boundry01;
	private UnityEngine.Transform boundry02;
	private UnityEngine.Transform wave01_Trigger;
	private UnityEngine.Transform wave02_Trigger;
	private UnityEngine.Collider wave01R_Collider;
	private UnityEngine.Collider wave02L_Collider;
	private UnityEngine.Collider wave02R_Collider;
	public UnityEngine.Transform wave01Location;
	public UnityEngine.Transform wave02Location;
	public UnityEngine.Transform waveSpawnL;
	public UnityEngine.Transform waveSpawnR;
	public UnityEngine.GameObject itemButton01;
	public UnityEngine.GameObject itemButton02;
	public UnityEngine.GameObject itemButton03;
	public UnityEngine.GameObject itemButton04;
	public UnityEngine.GameObject itemButton05;
	public UnityEngine.AnimationClip jumpClip;
	public UnityEngine.Transform marvelPos01;
	public UnityEngine.Transform marvelPos02;
	public UnityEngine.Transform marvelPos03;
	private AudioController thisAudio;
	private AudioObject fireAmbSfx;
	/// <summary>
	/// Last shake variant (1 to 4) picked by StoneBossShake. LateUpdate copies it into s_old so the
	/// next pick can avoid repeating it.
	/// </summary>
	private int s;
	private int s_old;
	private bool fov;
	private UnityEngine.Transform marvelPrefab;
	private UnityEngine.Transform marvelInstance;
	/// <summary>
	/// Saved "Stage" value read in Start. LoadLevel raises the saved value to 7 only when this is
	/// lower.
	/// </summary>
	private int stageProgress;
	/// <summary>
	/// While true, Update counts barTime up to barInterval and starts SpawnBar each time the
	/// interval is reached.
	/// </summary>
	private bool bar;
	private float barTime;
	/// <summary>
	/// Seconds until the next bar. The first bar waits 4 s, set in the constructor; after that the
	/// integer Random.Range(3, 5) gives 3 or 4.
	/// </summary>
	private float barInterval;
	/// <summary>
	/// Number of bars that have finished SpawnBar. This one counter gates coin waves, laser mode,
	/// further bar spawns and the start of the ending.
	/// </summary>
	private int barNum;
	public UnityEngine.GameObject blackKnight;
	public UnityEngine.GameObject princess;
	public UnityEngine.Animation blackKnightFlyRootAnim;
	public SmoothMoves.BoneAnimation blackKnightFlyAnim;
	private AudioObject pigLoopSfx;
	/// <summary>
	/// True until EndStage starts. Update reads it twice: while true it may start EndStage, and
	/// once false it watches for the PlayEnd trigger.
	/// </summary>
	private bool end;
	public UnityEngine.GameObject fireGlow;
	public UnityEngine.GameObject piece01;
	public UnityEngine.Animation piece01Anim;
	public UnityEngine.GameObject piece02;
	public UnityEngine.Animation piece02Anim;
	public UnityEngine.GameObject window01;
	public UnityEngine.GameObject boss;
	public UnityEngine.GameObject bossHand;
	/// <summary>
	/// While true, Update calls SpawnCoinWave every frame. PigFall sets it, and Update clears it at
	/// barMax - 2.
	/// </summary>
	private bool coin;
	/// <summary>
	/// coinTime counts up to coinTimeInterval. The interval starts at 0, so the first coin wave
	/// fires on the first frame coin is true.
	/// </summary>
	private float coinTime;
	private float coinTimeInterval;
	public float minCoinInterval;
	public float maxCoinInterval;
	private UnityEngine.Transform coinPrefab;
	private UnityEngine.Transform bijouPrefab;
	/// <summary>
	/// Delay in seconds between successive spawns inside one coin wave.
	/// </summary>
	public float coinPosInterval;
	public tk2dSprite laserEyeSprite;
	public tk2dSprite laserEyeGlowSprite;
	public UnityEngine.Animation laserEyeRootAnim;
	public iTween.EaseType laserEyeEasetype;
	/// <summary>
	/// True between LaserModeTrue and LaserModeFalse. The SpawnLaser loops check it before placing
	/// each target.
	/// </summary>
	private bool laserMode;
	/// <summary>
	/// Accumulates time in laser mode. Each time it reaches laserTimeInterval a new burst starts,
	/// even if earlier bursts are still running.
	/// </summary>
	public float laserTime;
	public float laserTimeInterval;
	private UnityEngine.Transform laserTargetPrefab;
	private UnityEngine.Transform laserTargetInstance;


	/// <summary>
	/// Only non-zero defaults are set here: the one-shot flags playEnd and end start armed, and the
	/// first bar waits 4 s. s_old is overwritten from s by every LateUpdate.
	/// </summary>
	public Stage06Flow()
	{
		this.playEnd = true;
		this.wave01_start = true;
		this.wave02_start = true;
		this.s_old = 1;
		this.barInterval = 4f;
		this.end = true;
	}

	public virtual void Awake()
	{
		// gl must sit on this same GameObject, because its outfit value selects every prefab path
		// loaded below.
		this.thisAudio = (AudioController)UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		this.gl = (GameLogic)this.GetComponent(typeof(GameLogic));
		// Outfit 0 loads the default prefabs. Any other value is appended to an outfit folder
		// path; for example, outfit 3 gives "Players/Outfit/Player_O3". Each outfit number
		// therefore needs all four of its prefabs under Resources.
		if (this.gl.outfit == 0)
		{
			this.playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Player");
		}
		else
		{
			this.playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Players/Outfit/Player_O", this.gl.outfit));
		}
		// Takes the prefab's Transform so that Instantiate below returns a Transform clone.
		this.playerPrefab = (UnityEngine.Transform)this.playerPrefabObj.GetComponent(typeof(UnityEngine.Transform));
		if (this.gl.outfit == 0)
		{
			this.playerPigPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/PlayerPig/PlayerPig");
		}
		else
		{
			this.playerPigPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Players/PlayerPig/Outfit/PlayerPig_O", this.gl.outfit));
		}
		this.playerPigPrefab = (UnityEngine.Transform)this.playerPigPrefabObj.GetComponent(typeof(UnityEngine.Transform));
		if (this.gl.outfit == 0)
		{
			this.catchHeroPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Stage_StoneBoss/Hero/StoneBoss_CatchHero");
		}
		else
		{
			this.catchHeroPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Stage_StoneBoss/Outfit/StoneBoss_CatchHero_O", this.gl.outfit));
		}
		this.catchHeroPrefab = (UnityEngine.Transform)this.catchHeroPrefabObj.GetComponent(typeof(UnityEngine.Transform));
		if (this.gl.outfit == 0)
		{
			this.heroEndPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Stage_StoneBoss/Hero/HeroEnd");
		}
		else
		{
			this.heroEndPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Stage_StoneBoss/Outfit/HeroEnd_O", this.gl.outfit));
		}
		this.heroEndPrefab = (UnityEngine.Transform)this.heroEndPrefabObj.GetComponent(typeof(UnityEngine.Transform));
		// Each tagged object must be active in the scene when Awake runs, because FindWithTag only
		// returns active objects.
		GameObject cameraObj = GameObject.FindWithTag("CameraRoot");
		this.cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		GameObject movePadObj = GameObject.FindWithTag("MovePad");
		this.movePad = (MovePad)movePadObj.GetComponent(typeof(MovePad));
		GameObject moveStageObj = GameObject.FindWithTag("MoveStage");
		this.moveStageTrans = (UnityEngine.Transform)moveStageObj.GetComponent(typeof(UnityEngine.Transform));
		// UIAnim here and uiCamera below both come from the object tagged UICamera.
		UnityEngine.GameObject UIAnimObj = GameObject.FindWithTag("UICamera");
		this.UIAnim = (UnityEngine.Animation)UIAnimObj.GetComponent(typeof(UnityEngine.Animation));
		
		this.stoneBoss01Anim = (SmoothMoves.BoneAnimation)this.stoneBoss01Obj.GetComponent(typeof(SmoothMoves.BoneAnimation));
		
		GameObject mainCameraObj = GameObject.FindWithTag("MainCamera");
		this.mainCamera = (UnityEngine.Camera)mainCameraObj.GetComponent(typeof(UnityEngine.Camera));
		GameObject uiCameraObj = GameObject.FindWithTag("UICamera");
		this.uiCamera = (UnityEngine.Camera)uiCameraObj.GetComponent(typeof(UnityEngine.Camera));
		// The four play-area boundaries are found by exact object name. Default and StartMoveStage
		// later move them per screen ratio.
		this.boundryLeft = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryLeft").GetComponent(typeof(UnityEngine.Transform));
		this.boundryRight = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryRight").GetComponent(typeof(UnityEngine.Transform));
		this.boundryUp = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryUp").GetComponent(typeof(UnityEngine.Transform));
		this.boundryDown = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryDown").GetComponent(typeof(UnityEngine.Transform));
		
		// The player and the pig are spawned without keeping references. Start finds them again by
		// the Player and PlayerPig tags, so this must happen before Start runs.
		UnityEngine.Object.Instantiate(this.playerPrefab, new UnityEngine.Vector3(-0.6370365f, 0.1981766f, -0.4897295f), UnityEngine.Quaternion.identity);
		UnityEngine.Object.Instantiate(this.playerPigPrefab, new UnityEngine.Vector3(1.444692f, 0.162429f, -0.5442423f), UnityEngine.Quaternion.identity);
		// The catch-hero double waits off to the left at x = -10 until StoneBossCatch moves it
		// under catchHeroPos. Its 35° x tilt matches the other spawned actors.
		this.catchHeroTrans = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.catchHeroPrefab, new UnityEngine.Vector3(-10f, 0f, 0f), UnityEngine.Quaternion.Euler(35f, 0f, 0f)).GetComponent(typeof(UnityEngine.Transform));
		this.catchHeroAnim = (SmoothMoves.BoneAnimation)this.catchHeroTrans.gameObject.GetComponent(typeof(SmoothMoves.BoneAnimation));
		// The ending actor is spawned at its final position and parented to bg04, so it moves with
		// that background.
		this.heroEndTrans = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.heroEndPrefab, new UnityEngine.Vector3(-18.99109f, 0.1937155f, -0.3022245f), UnityEngine.Quaternion.Euler(35f, 0f, 0f)).GetComponent(typeof(UnityEngine.Transform));
		this.heroEnd = this.heroEndTrans.gameObject;
		// The animation sits on the child named HeroPigAnim, not on the root. Start sets its Run
		// clip to speed 0.
		this.heroEndAnim = (SmoothMoves.BoneAnimation)this.heroEndTrans.Find("HeroPigAnim").GetComponent(typeof(SmoothMoves.BoneAnimation));
		this.heroEndTrans.parent = this.bg04;
	}

	/// <summary>
	/// Runs as a coroutine. Setup and the opening cut happen in the first frame; after 0.5 s the
	/// item buttons are locked, and one frame later the ending actor is hidden.
	/// </summary>
	public virtual IEnumerator Start()
	{
		this.stageProgress = ES2.Load<int>("Stage");
		// The second stone-boss object stays inactive until PigFall swaps it in for
		// stoneBoss01Obj.
		this.stoneBoss02Obj.SetActiveRecursively(false);
		// Pool prefabs are looked up once by name in GamePool and reused by every spawning method
		// below.
		this.facePiecePrefab = PoolManager.Pools["GamePool"].prefabs["FaceBrokePiece"];
		
		this.coinPrefab = PoolManager.Pools["GamePool"].prefabs["PigCoin"];
		this.bijouPrefab = PoolManager.Pools["GamePool"].prefabs["PigBijou"];
		this.laserTargetPrefab = PoolManager.Pools["GamePool"].prefabs["LaserTarget"];
		this.marvelPrefab = PoolManager.Pools["GamePool"].prefabs["SkeeMarvel"];
		this.screenRatio = this.gl.screenRatio;
		
		// Finds the player instance that Awake spawned.
		GameObject playerObj = GameObject.FindWithTag("Player");
		this.playerTrans = (UnityEngine.Transform)playerObj.GetComponent(typeof(UnityEngine.Transform));
		this.barSprite = (tk2dSprite)((UnityEngine.Component)this.bar01.transform.Find("Bar")).GetComponent(typeof(tk2dSprite));
		// The pig is looked up while still active, because FindWithTag skips inactive objects. It
		// is deactivated right after, and PigFall reactivates it.
		this.heroPigObj = UnityEngine.GameObject.FindWithTag("PlayerPig");
		this.heroPigTrans = (UnityEngine.Transform)this.heroPigObj.GetComponent(typeof(UnityEngine.Transform));
		this.playerPigCtrl = (PlayerPigCtrl)this.heroPigObj.GetComponent(typeof(PlayerPigCtrl));
		this.heroPigObj.SetActiveRecursively(false);
		((SmoothMoves.BoneAnimation)((UnityEngine.Component)this.princess.transform.Find("CutPrincess")).GetComponent(typeof(SmoothMoves.BoneAnimation))).Play("Cry01");
		PlayerCtrl_Touch playerCtrl = (PlayerCtrl_Touch)((UnityEngine.Component)this.playerTrans).gameObject.GetComponent(typeof(PlayerCtrl_Touch));
		((UnityEngine.Component)this.playerTrans).gameObject.AddComponent(typeof(UnityEngine.Animation));
		UnityEngine.Animation playerAnim = (UnityEngine.Animation)((UnityEngine.Component)this.playerTrans).gameObject.GetComponent(typeof(UnityEngine.Animation));
		playerAnim.AddClip(this.jumpClip, "Jump");
		this.climbSmokePrefab = PoolManager.Pools["GamePool"].prefabs["ClimbSmoke"];
		// Only 19.5/9 screens shift the camera offset and move the three marvel spawn points
		// further along z, 0.2 apart. Every other ratio keeps the scene layout.
		if (this.gl.screenRatio == "19.5/9")
		{
			this.cameraCtrl.SetOffsetX(0.18f);
			this.marvelPos01.localPosition = new UnityEngine.Vector3(0.396f, 0.69f, -0.663f);
			this.marvelPos02.localPosition = new UnityEngine.Vector3(0.396f, 0.69f, -0.863f);
			this.marvelPos03.localPosition = new UnityEngine.Vector3(0.396f, 0.69f, -1.063f);
		}
		// Music and ambience start only when the matching GameLogic trigger equals 1.
		if (this.gl.musicTrigger == 1)
		{
			AudioController.PlayMusic("Sudden2", 1, 0, 0);
		}
		if (this.gl.sfxTrigger == 1)
		{
			AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
		}
		// Slides the UI out for the opening cut. PigFall brings it back with UIIn, and EndStage
		// plays UIOut again.
		this.UIAnim.Play("UIOut");
		((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition = new UnityEngine.Vector3(-5f, ((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition.y, ((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition.z);
		this.cut01.Play();
		yield return new WaitForSeconds(0.5f);
		this.itemButton01.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		this.itemButton02.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		this.itemButton03.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		this.itemButton04.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		this.itemButton05.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
		// Freezes the ending actor's Run clip at speed 0, then waits one frame before deactivating
		// the actor.
		this.heroEndAnim["Run"].speed = 0f;
		yield return null;
		this.heroEnd.SetActiveRecursively(false);
	}

	public virtual void Update()
	{
		// After PigFall sets fov, fieldOfView grows by 0.1 per second until it reaches 1.2 on wide
		// ratios or 1.5 on 4/3, and then fov clears. For example, starting from 1.0 the wide ramp
		// takes 2 s. If the value already sits at or above the limit, nothing changes and the flag
		// stays set.
		if (this.fov)
		{
			String _screenRatio = this.screenRatio;
			if (_screenRatio == "16/9" || _screenRatio == "19.5/9" || _screenRatio == "3/2")
			{
				if (this.mainCamera.fieldOfView < 1.2f)
				{
					this.mainCamera.fieldOfView = this.mainCamera.fieldOfView + Time.deltaTime * 0.1f;
					if (this.mainCamera.fieldOfView >= 1.2f)
					{
						this.fov = false;
					}
				}
			}
			if (_screenRatio == "4/3")
			{
				if (this.mainCamera.fieldOfView < 1.5f)
				{
					this.mainCamera.fieldOfView = this.mainCamera.fieldOfView + Time.deltaTime * 0.1f;
					if (this.mainCamera.fieldOfView >= 1.5f)
					{
						this.fov = false;
					}
				}
			}
		}
		// While bars remain, once the stage's x passes 0.7 beyond one tile, the other tile jumps
		// 2.727107 past it. Example: with bg01 at 0 and bg02 at 2.727107, when stage x exceeds
		// 3.427107, bg01 moves to 5.454214.
		if (this.barNum < this.barMax)
		{
			if (this.moveStageTrans.position.x > this.bg02.position.x + 0.7f)
			{
				this.bg01.position = new UnityEngine.Vector3(this.bg02.position.x + 2.727107f, this.bg01.position.y, this.bg01.position.z);
			}
			if (this.moveStageTrans.position.x > this.bg01.position.x + 0.7f)
			{
				this.bg02.position = new UnityEngine.Vector3(this.bg01.position.x + 2.727107f, this.bg02.position.y, this.bg02.position.z);
			}
		}
		// At barMax, bg03 is placed one tile past whichever of bg01 and bg02 is further right, and
		// EndStage starts. EndStage clears end before its first yield, so this fires only once. If
		// both tiles share an x, neither branch runs that frame.
		if (this.barNum >= this.barMax && this.end)
		{
			if (this.bg02.position.x < this.bg01.position.x)
			{
				this.bg03.position = new UnityEngine.Vector3(this.bg01.position.x + 2.727107f, this.bg03.position.y, this.bg03.position.z);
				this.StartCoroutine(this.EndStage());
			}
			else if (this.bg02.position.x > this.bg01.position.x)
			{
				this.bg03.position = new UnityEngine.Vector3(this.bg02.position.x + 2.727107f, this.bg03.position.y, this.bg03.position.z);
				this.StartCoroutine(this.EndStage());
			}
		}
		// Once EndStage has run, PlayEnd starts when the pig is within 0.15 units to the left of
		// endTrans or anywhere past it.
		if (!this.end && this.playEnd)
		{
			if (this.endTrans.position.x - this.heroPigTrans.position.x <= 0.15f)
			{
				this.StartCoroutine(this.PlayEnd());
				this.playEnd = false;
			}
		}
		// Moves the bar left at 0.9 units per second. From the reset value 0.5348547 down to
		// -2.5208 that takes about 3.4 s.
		if (this.bar01.localPosition.x >= -2.520800f)
		{
			UnityEngine.Transform expr_666 = this.bar01;
			expr_666.Translate(new UnityEngine.Vector3(-0.900000f, 0f, 0f) * Time.deltaTime);
		}
		// The checks below read barNum before the SpawnBar just started adds to it, which happens
		// 2.7 s later. With barMax 10, the tick that starts bar 10 does not stop spawning; the
		// next tick starts one more bar and then clears bar.
		if (this.bar)
		{
			this.barTime += Time.deltaTime;
			if (this.barTime >= this.barInterval)
			{
				this.barTime = 0;
				this.StartCoroutine(this.SpawnBar());
				this.barInterval = UnityEngine.Random.Range(3, 5);
				if (this.barNum >= this.barMax)
				{
					this.bar = false;
				}
				// Coin waves stop two bars before the end, while bars keep coming.
				if (this.barNum >= this.barMax - 2)
				{
					this.coin = false;
				}
				// Laser mode fades out on the tick that sees barNum at barMax.
				if (this.barNum >= this.barMax && this.laserMode)
				{
					this.LaserModeFalse();
				}
			}
		}
		if (this.coin)
		{
			this.SpawnCoinWave();
		}
		// Called every frame. Laser decides for itself whether laser mode should switch on and
		// when to start bursts.
		this.Laser();
		// A wave is triggered only if no wave flag is set, the start flag is still true, and the
		// player's x reaches the trigger's x.
		if (this.wave == 1 && !this.wave01 && !this.wave02 && this.wave01_start)
		{
			if (this.playerTrans.position.x >= this.wave01_Trigger.position.x)
			{
				this.wave01 = true;
			}
		}
		if (this.wave == 2 && !this.wave01 && !this.wave02 && this.wave02_start)
		{
			if (this.playerTrans.position.x >= this.wave02_Trigger.position.x)
			{
				this.wave02 = true;
			}
		}
		// Once nextStage is set, crossing x = 4.829045 starts NextStage, and the flag clears so it
		// runs once.
		if (this.nextStage)
		{
			if (this.playerTrans.position.x >= 4.829045f)
			{
				this.StartCoroutine(this.NextStage());
				this.nextStage = false;
			}
		}
	}

	public virtual void LateUpdate()
	{
		// Keeps s_old equal to the last pick of StoneBossShake, which uses it to avoid the same
		// shake twice in a row.
		this.s_old = this.s;
	}

	/// <summary>
	/// Spawns three marvel effects under the moving stage at the marvel points. After 1.2 s the bar
	/// gets a random sprite and snaps back to the right; after 1.5 s more, the bar is counted in
	/// barNum.
	/// </summary>
	public virtual IEnumerator SpawnBar()
	{
		this.marvelInstance = PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.marvelPos01.position, UnityEngine.Quaternion.Euler(35f, 0f, 0f), this.moveStageTrans);
		this.marvelInstance = PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.marvelPos02.position, UnityEngine.Quaternion.Euler(35f, 0f, 0f), this.moveStageTrans);
		this.marvelInstance = PoolManager.Pools["GamePool"].Spawn(this.marvelPrefab, this.marvelPos03.position, UnityEngine.Quaternion.Euler(35f, 0f, 0f), this.moveStageTrans);
		yield return new WaitForSeconds(1.2f);
		// This local s hides the field of the same name. Random.Range(1, 4) on ints gives 1, 2 or
		// 3, one per sprite below.
		int s = UnityEngine.Random.Range(1, 4);
		if (s == 1)
		{
			this.barSprite.spriteId = this.barSprite.GetSpriteIdByName("Bar01");
		}
		if (s == 2)
		{
			this.barSprite.spriteId = this.barSprite.GetSpriteIdByName("Bar02");
		}
		if (s == 3)
		{
			this.barSprite.spriteId = this.barSprite.GetSpriteIdByName("Bar03");
		}
		this.bar01.localPosition = new UnityEngine.Vector3(0.5348547f, this.bar01.localPosition.y, this.bar01.localPosition.z);
		yield return new WaitForSeconds(1.5f);
		this.barNum++;
	}

	/// <summary>
	/// Fades out, then saves progress and the next bonus scene name before loading the Loading
	/// scene.
	/// </summary>
	public virtual IEnumerator LoadLevel()
	{
		this.fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		// Section01Done is written only the first time, and Stage is only ever raised to 7, never
		// lowered.
		if(!ES2.Exists("Section01Done"))
		{
			ES2.Save(1, "Section01Done");
		}
		if(this.stageProgress < 7)
		{
			ES2.Save(7, "Stage");
		}
		// The bonus level alternates. With no saved value the first pick is 1 or 2 at random. A
		// stored 1 loads "Bonus2" and stores 2; next time the stored 2 loads "Bonus1" and stores
		// 1.
		int _bonusLevel;
		if(!ES2.Exists("BonusLevel"))
		{
			_bonusLevel = UnityEngine.Random.Range(1, 3);
		}
		else
		{
			_bonusLevel = ES2.Load<int>("BonusLevel");
		}
			
		if (_bonusLevel == 1)
		{
			ES2.Save(2, "BonusLevel");
			ES2.Save("Bonus2", "LoadLevel");
		}
		else
		{
			ES2.Save(1, "BonusLevel");
			ES2.Save("Bonus1", "LoadLevel");
		}
		// 0.4 s gives the fade time to cover the screen before the scene change.
		yield return new WaitForSeconds(0.4f);
		UnityEngine.Application.LoadLevel("Loading");
		yield break;
	}

	/// <summary>
	/// Reloads the scene named "6" after the same 0.4 s fade that LoadLevel uses.
	/// </summary>
	public virtual IEnumerator RestartLevel()
	{
		this.fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.4f);
		UnityEngine.Application.LoadLevel("6");
		yield break;
	}

	/// <summary>
	/// Stopping first makes Play restart the sequence from its beginning rather than resume it.
	/// </summary>
	public virtual void PlayCut()
	{
		this.cut01.Stop();
		this.cut01.Play();
	}

	public virtual void StopCut()
	{
		this.cut01.Stop();
	}

	/// <summary>
	/// Starts the finger hint, then sets the camera's x clamp to 0.3235168..4.597131 and places the
	/// left and right boundaries for 3/2, 4/3 and 16/9. 4/3 and 16/9 share values; 3/2 pulls each
	/// boundary in by 0.083. Other ratios, 19.5/9 included, keep their current limits. Kill
	/// counters reset last.
	/// </summary>
	public virtual void Default()
	{
		this.fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		String _screenRatio = this.screenRatio;
		if ("3/2".Equals(_screenRatio))
		{
			this.cameraCtrl.minPos.x = 0.3235168f;
			this.cameraCtrl.maxPos.x = 4.597131f;
			this.boundryLeft.localPosition = new UnityEngine.Vector3(-13.55533f, this.boundryLeft.localPosition.y, this.boundryLeft.localPosition.z);
			this.boundryRight.localPosition = new UnityEngine.Vector3(-8.496803f, this.boundryRight.localPosition.y, this.boundryRight.localPosition.z);
		}
		else if ("4/3".Equals(_screenRatio))
		{
			this.cameraCtrl.minPos.x = 0.3235168f;
			this.cameraCtrl.maxPos.x = 4.597131f;
			this.boundryLeft.localPosition = new UnityEngine.Vector3(-13.63833f, this.boundryLeft.localPosition.y, this.boundryLeft.localPosition.z);
			this.boundryRight.localPosition = new UnityEngine.Vector3(-8.413803f, this.boundryRight.localPosition.y, this.boundryRight.localPosition.z);
		}
		else if ("16/9".Equals(_screenRatio))
		{
			this.cameraCtrl.minPos.x = 0.3235168f;
			this.cameraCtrl.maxPos.x = 4.597131f;
			this.boundryLeft.localPosition = new UnityEngine.Vector3(-13.63833f, this.boundryLeft.localPosition.y, this.boundryLeft.localPosition.z);
			this.boundryRight.localPosition = new UnityEngine.Vector3(-8.413803f, this.boundryRight.localPosition.y, this.boundryRight.localPosition.z);
		}
		this.gl.totleCount = 0;
		this.gl.killCount = 0;
	}
	
	

	/// <summary>
	/// Wave01 and Wave02 set the wave flags directly, without the player-position checks in Update.
	/// </summary>
	public virtual void Wave01()
	{
		this.wave01 = true;
	}

	public virtual void Wave02()
	{
		this.wave02 = true;
	}

	/// <summary>
	/// Walks the player to x = 0.2867362 on the ground height used throughout this stage.
	/// </summary>
	public virtual void PlayerAutoMove01()
	{
		this.playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(0.2867362f, 0.1981766f, -0.4897295f), SendMessageOptions.DontRequireReceiver);
		this.playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Takes away control, lets the player pass through, and walks them to x = 10. After 1 s it
	/// hands over to LoadLevel.
	/// </summary>
	public virtual IEnumerator NextStage()
	{
		this.movePad.SendMessage("CtrlFalse");
		this.playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		this.playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(10f, 0.1981766f, -0.2668747f), SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		this.StartCoroutine(this.LoadLevel());
		yield break;
	}

	/// <summary>
	/// Parenting the pig under the moving stage makes it travel with the stage. The camera is told
	/// to stop offsetting and clamping and to follow the stage before the stage starts moving.
	/// </summary>
	public virtual void StartMoveStage()
	{
		((UnityEngine.Transform)this.heroPigObj.GetComponent(typeof(UnityEngine.Transform))).parent = this.moveStageTrans;
		this.cameraCtrl.SendMessage("DontOffset", SendMessageOptions.DontRequireReceiver);
		this.cameraCtrl.SendMessage("DontClamp", SendMessageOptions.DontRequireReceiver);
		this.cameraCtrl.SendMessage("MoveStageTarget", SendMessageOptions.DontRequireReceiver);
		this.moveStageTrans.gameObject.SendMessage("Move", SendMessageOptions.DontRequireReceiver);
		if (this.gl.screenRatio == "19.5/9")
		{
			// Only 19.5/9 screens move the right boundary here, to local x = 0.387.
			this.boundryRight.localPosition = new UnityEngine.Vector3(0.387f, this.boundryRight.localPosition.y, this.boundryRight.localPosition.z);
		}
	}

	/// <summary>
	/// Each ChangeCameraTarget method turns off clamping, sets a follow smoothing, and points the
	/// camera at one cut point. This one waits 0.6 s before the princess cry.
	/// </summary>
	public virtual IEnumerator ChangeCameraTarget01()
	{
		this.cameraCtrl.clamp = false;
		this.cameraCtrl.smooth = 5;
		this.cameraCtrl.targetTrans = this.cameraPoint01;
		yield return new WaitForSeconds(0.6f);
		AudioController.Play("PrincessCry");
		yield break;
	}

	/// <summary>
	/// Uses smooth 1. PigFall calls this and then overrides smooth to 5. On 19.5/9 the x offset
	/// drops to 0.09.
	/// </summary>
	public virtual void ChangeCameraTarget02()
	{
		this.cameraCtrl.clamp = false;
		this.cameraCtrl.enableOffset = false;
		this.cameraCtrl.smooth = 1;
		this.cameraCtrl.targetTrans = this.cameraPoint02;
		if (this.gl.screenRatio == "19.5/9")
		{
			this.cameraCtrl.SetOffsetX(0.09f);
		}
	}

	public virtual void ChangeCameraTarget03()
	{
		this.cameraCtrl.clamp = false;
		this.cameraCtrl.enableOffset = false;
		this.cameraCtrl.smooth = 2;
		this.cameraCtrl.targetTrans = this.cameraPoint03;
	}

	public virtual void ChangeCameraTarget04()
	{
		this.cameraCtrl.clamp = false;
		this.cameraCtrl.enableOffset = false;
		this.cameraCtrl.smooth = 3;
		this.cameraCtrl.targetTrans = this.cameraPoint04;
	}

	/// <summary>
	/// Target, clamp and offset return to the player at once, but smooth only returns to 5 after 1
	/// s. The move back therefore uses whatever smoothing the last cut point set.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget()
	{
		this.cameraCtrl.targetTrans = this.playerTrans;
		this.cameraCtrl.clamp = true;
		this.cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		this.cameraCtrl.smooth = 5;
		yield break;
	}

	/// <summary>
	/// These wrappers forward one named message to the player object. With DontRequireReceiver, a
	/// missing handler is ignored rather than logged as an error.
	/// </summary>
	public virtual void PlayerAngry()
	{
		this.playerTrans.gameObject.SendMessage("Angry", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PlayerQuery()
	{
		this.playerTrans.gameObject.SendMessage("Query", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PlayerDoorMove()
	{
		this.playerTrans.gameObject.SendMessage("DoorMove", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PlayerDoorMoveStop()
	{
		this.playerTrans.gameObject.SendMessage("DoorMoveStop", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PlayerTakeWeapon()
	{
		this.playerTrans.gameObject.SendMessage("TakeWeapon", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("TakeWeapons");
	}

	public virtual void PlayerShock()
	{
		this.playerTrans.gameObject.SendMessage("Shock", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PlayerScaleL()
	{
		this.playerTrans.gameObject.SendMessage("ScaleL", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ShakeCutSfx()
	{
		AudioController.Play("StoneBossClimb02");
	}

	public virtual void ShakeCutSfx02()
	{
		AudioController.Play("CrashCastle");
	}

	/// <summary>
	/// Shows the smoke object, plays its Smoke clip, and hides it again after 3 s.
	/// </summary>
	public virtual IEnumerator Smoke()
	{
		UnityEngine.GameObject animObj = ((UnityEngine.Component)this.smokeAnim).gameObject;
		animObj.SetActiveRecursively(true);
		this.smokeAnim.Play("Smoke");
		yield return new WaitForSeconds(3);
		animObj.SetActiveRecursively(false);
		yield break;
	}

	public virtual void ShowBroke()
	{
	}

	/// <summary>
	/// Timed catch sequence lasting 6.54 s in all. The real player's renderer is hidden and the
	/// catch-hero double is moved under catchHeroPos to play clips 01 then 02. At the end the
	/// double is unparented and parked at x = -100.
	/// </summary>
	public virtual IEnumerator StoneBossCatch()
	{
		if (this.gl.screenRatio == "19.5/9")
		{
			this.cameraCtrl.SetOffsetX(0.21f);
		}
		this.stoneBoss01Obj.SetActiveRecursively(true);
		this.stoneBoss01Anim.Play("CutCatch02");
		yield return new WaitForSeconds(0.65f);
		this.cameraCtrl.ShakeClimb();
		AudioController.Play("StoneBossClimb02");
		this.climbSmokeInstance = PoolManager.Pools["GamePool"].Spawn(this.climbSmokePrefab, this.playerTrans.position + new UnityEngine.Vector3(0f, 0.2f, -0.03f), UnityEngine.Quaternion.identity);
		// Each climb smoke is handed back to the pool after 0.5333334 s.
		PoolManager.Pools["GamePool"].Despawn(this.climbSmokeInstance, 0.5333334f);
		this.playerTrans.gameObject.SendMessage("DespawnShadow", SendMessageOptions.DontRequireReceiver);
		((PlayerCtrl_Touch)((UnityEngine.Component)this.playerTrans).GetComponent(typeof(PlayerCtrl_Touch))).toxic = false;
		((UnityEngine.Renderer)((UnityEngine.Component)this.playerTrans).GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = false;
		this.catchHeroTrans.parent = this.catchHeroPos;
		this.catchHeroTrans.localPosition = new UnityEngine.Vector3(-275.2f, -76.4f, 30.8f);
		this.catchHeroTrans.rotation = UnityEngine.Quaternion.Euler(35f, 0f, -3f);
		yield return new WaitForSeconds(1.78f);
		this.catchHeroAnim.Stop("01");
		this.catchHeroAnim.Play("02");
		this.catchHeroTrans.localPosition = new UnityEngine.Vector3(-195.1f, 80.1f, 25.8f);
		this.catchHeroTrans.rotation = UnityEngine.Quaternion.Euler(35f, 0f, 5f);
		AudioController.Play("StoneBossMotion01");
		yield return new WaitForSeconds(3.37f);
		AudioController.Play("StoneBossMotion02");
		yield return new WaitForSeconds(0.74f);
		AudioController.Play("StoneBossEat");
		this.catchHeroTrans.parent = null;
		this.catchHeroTrans.position = new UnityEngine.Vector3(-100f, 0f, 0f);
		yield break;
	}

	/// <summary>
	/// Each StoneBossShake0N stops the current clip first so the named shake restarts even if it is
	/// already playing.
	/// </summary>
	public virtual void StoneBossShake01()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Shake01");
	}

	public virtual void StoneBossShake02()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Shake02");
	}

	public virtual void StoneBossShake03()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Shake03");
	}

	public virtual void StoneBossShake04()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Shake04");
	}

	/// <summary>
	/// Shake05 adds a camera shake and a screen flash to the clip change.
	/// </summary>
	public virtual void StoneBossShake05()
	{
		this.stoneBoss01Anim.Stop();
		this.cameraCtrl.ShakeClimb();
		this.gl.ScreenFlash04();
		this.stoneBoss01Anim.Play("Shake05");
	}

	/// <summary>
	/// Spit ties several steps into one call: camera to point 3, the player reappears mid-jump with
	/// face shards, and the long PigFall sequence begins.
	/// </summary>
	public virtual void StoneBossSpit()
	{
		this.stoneBoss01Anim.Stop();
		this.cameraCtrl.ShakeClimb();
		this.gl.ScreenFlash04();
		this.stoneBoss01Anim.Play("Spit");
		AudioController.Play("SuperCombo01Sub02");
		AudioController.Play("StoneBossSpit");
		AudioController.Play("StoneBossCrash");
		AudioController.Play("PigCall");
		this.ChangeCameraTarget03();
		this.PlayerCutJump();
		this.StartCoroutine(this.PigFall());
	}

	/// <summary>
	/// The scream and camera shake come 0.52 s into the Call02 clip.
	/// </summary>
	public virtual IEnumerator StoneBossCall02()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Call02");
		yield return new WaitForSeconds(0.52f);
		this.cameraCtrl.ShakeMonsterCall03();
		AudioController.Play("StoneBossScream");
		yield break;
	}

	/// <summary>
	/// After 1.2 s of rage clips and shakes, the finger hint appears and cutGesture.cutTap is
	/// enabled.
	/// </summary>
	public virtual IEnumerator StoneBossMarvel()
	{
		this.stoneBoss01Anim.Stop();
		this.stoneBoss01Anim.Play("Marvel");
		AudioController.Play("StoneBossMad1");
		yield return new WaitForSeconds(0.5f);
		this.cameraCtrl.ShakeClimb();
		this.gl.ScreenFlash04();
		this.StoneBossShake01();
		AudioController.Play("StoneBossMad2");
		yield return new WaitForSeconds(0.7f);
		this.ShowUIFinger();
		this.cutGesture.cutTap = true;
		yield break;
	}

	/// <summary>
	/// Only 4/3 screens move and rescale the finger hint. Other ratios keep its scene placement.
	/// </summary>
	public virtual void ShowUIFinger()
	{
		this.uiFingerObj.SetActiveRecursively(true);
		if (this.gl.screenRatio == "4/3")
		{
			UnityEngine.Transform _uiFingerObj = (UnityEngine.Transform)this.uiFingerObj.GetComponent(typeof(UnityEngine.Transform));
			_uiFingerObj.localPosition = new UnityEngine.Vector3(0.306f, -0.221f, 31.258f);
			_uiFingerObj.localScale = new UnityEngine.Vector3(0.0006f, 0.0006f, 0.0006f);
		}
	}

	public virtual void HideUIFinger()
	{
		this.uiFingerObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// Picks shake 1 to 4 at random but never repeats the previous pick: a repeat steps to the next
	/// number and wraps 4 to 1. Example: with s_old 4 and a draw of 4, s becomes 5 and then 1.
	/// </summary>
	public virtual void StoneBossShake()
	{
		this.cameraCtrl.ShakeClimb();
		AudioController.Play("StoneBossHurt");
		this.gl.ScreenFlash04();
		this.s = UnityEngine.Random.Range(1, 5);
		if (this.s == this.s_old)
		{
			this.s++;
			if (this.s > 4)
			{
				this.s = 1;
			}
		}
		if (this.s == 1)
		{
			this.StoneBossShake01();
		}
		if (this.s == 2)
		{
			this.StoneBossShake02();
		}
		if (this.s == 3)
		{
			this.StoneBossShake03();
		}
		if (this.s == 4)
		{
			this.StoneBossShake04();
		}
	}

	public virtual void StoneBossHit()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		this.playerTrans.gameObject.SendMessage("Shake", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Places the player at the jump start, sets cutSpeed to 4, and jumps. After 0.1 s it shows the
	/// renderer and auto-moves the player to x = 1.211738.
	/// </summary>
	public virtual IEnumerator PlayerAutoJump()
	{
		this.playerTrans.position = new UnityEngine.Vector3(0.6f, 0.1981766f, -0.6150351f);
		this.playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		((PlayerCtrl_Touch)((UnityEngine.Component)this.playerTrans).GetComponent(typeof(PlayerCtrl_Touch))).cutSpeed = 4;
		this.playerTrans.gameObject.SendMessage("Jump", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		((UnityEngine.Renderer)((UnityEngine.Component)this.playerTrans).GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = true;
		this.playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(1.211738f, 0.1981766f, -0.4897295f), SendMessageOptions.DontRequireReceiver);
		yield break;
	}

	/// <summary>
	/// Unlike PlayerAutoJump, this plays the "Jump" clip that Start added. It also makes the broken
	/// face fully opaque and scatters ten face shards.
	/// </summary>
	public virtual void PlayerCutJump()
	{
		this.playerTrans.position = new UnityEngine.Vector3(0.6f, 0.1981766f, -0.6150351f);
		((UnityEngine.Renderer)((UnityEngine.Component)this.playerTrans).GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = true;
		this.playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		((UnityEngine.Animation)this.playerTrans.gameObject.GetComponent(typeof(UnityEngine.Animation))).Play("Jump");
		UnityEngine.Color color = this.stoneBossBrokeFace.color;
		int num = 1;
		color.a = (float)num;
		UnityEngine.Color color2 = color;
		this.stoneBossBrokeFace.color = color2;
		this.SpawnFacePiece();
	}

	/// <summary>
	/// Spawns ten shards jittered around the broken face: x within ±0.01, y from -0.01 to 0.07, z
	/// from -0.06 to 0.01. Sprites 01 to 05 are used twice each, and each shard has its own
	/// rotation.
	/// </summary>
	public virtual void SpawnFacePiece()
	{
		UnityEngine.Vector3 v = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
		o.gameObject.SendMessage("Rotate", -332.5f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v2 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o2 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v2, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o2.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
		o2.gameObject.SendMessage("Rotate", 17.5f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v3 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o3 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v3, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o3.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
		o3.gameObject.SendMessage("Rotate", -203.6f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v4 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o4 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v4, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o4.gameObject.SendMessage("Sprite04", SendMessageOptions.DontRequireReceiver);
		o4.gameObject.SendMessage("Rotate", -355.6f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v5 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o5 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v5, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o5.gameObject.SendMessage("Sprite05", SendMessageOptions.DontRequireReceiver);
		o5.gameObject.SendMessage("Rotate", -134.4f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v6 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o6 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v6, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o6.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
		o6.gameObject.SendMessage("Rotate", -1.7f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v7 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o7 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v7, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o7.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
		o7.gameObject.SendMessage("Rotate", -159.1f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v8 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o8 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v8, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o8.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
		o8.gameObject.SendMessage("Rotate", 277.53f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v9 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o9 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v9, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o9.gameObject.SendMessage("Sprite04", SendMessageOptions.DontRequireReceiver);
		o9.gameObject.SendMessage("Rotate", -202.9f, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Vector3 v10 = this.stoneBossBrokeFaceTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), UnityEngine.Random.Range(-0.01f, 0.07f), UnityEngine.Random.Range(-0.06f, 0.01f));
		UnityEngine.Transform o10 = PoolManager.Pools["GamePool"].Spawn(this.facePiecePrefab, v10, UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		o10.gameObject.SendMessage("Sprite05", SendMessageOptions.DontRequireReceiver);
		o10.gameObject.SendMessage("Rotate", -19.29f, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Timed swap from the on-foot player to the pig ride, taking 6.7 s up to the swap. After that
	/// the moving stage starts, control returns, the boss objects swap, and fov widens. Coins start
	/// 2 s later, bars 2 s after that, and the black knight flies 4 s after the bars.
	/// </summary>
	public virtual IEnumerator PigFall()
	{
		this.pig.SetActiveRecursively(true);
		this.pigShadow.SetActiveRecursively(true);
		((UnityEngine.Animation)this.pig.GetComponent(typeof(UnityEngine.Animation))).Play("FallDown");
		((UnityEngine.Animation)this.pigShadow.GetComponent(typeof(UnityEngine.Animation))).Play("FallDownShadow");
		yield return new WaitForSeconds(0.26f);
		AudioController.Play("PigCall02");
		yield return new WaitForSeconds(0.32f);
		AudioController.Play("PigCall02");
		yield return new WaitForSeconds(0.82f);
		this.playerTrans.gameObject.SendMessage("LowerHead", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		this.playerTrans.gameObject.SendMessage("Sweat02", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.6f);
		this.ChangeCameraTarget02();
		this.cameraCtrl.smooth = 5;
		yield return new WaitForSeconds(0.5f);
		this.StartCoroutine(this.StoneBossCall02());
		yield return new WaitForSeconds(1.5f);
		this.ChangeCameraTarget03();
		this.cameraCtrl.smooth = 5;
		AudioController.Play("PigCall");
		yield return new WaitForSeconds(1.8f);
		this.UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.4f);
		AudioController.Play("PigCall");
		this.playerTrans.gameObject.SendMessage("DespawnShadow", SendMessageOptions.DontRequireReceiver);
		// Moves the player to x = -100 and hides its HeroAnim mesh instead of deactivating it,
		// then activates the pig in its place.
		this.playerTrans.position = new UnityEngine.Vector3(-100f, this.playerTrans.position.y, this.playerTrans.position.z);
		((UnityEngine.Renderer)((UnityEngine.SkinnedMeshRenderer)((UnityEngine.Component)this.playerTrans.gameObject.transform.Find("HeroAnim")).GetComponent(typeof(UnityEngine.SkinnedMeshRenderer)))).enabled = false;
		this.pigShadow.SetActiveRecursively(false);
		this.pig.SetActiveRecursively(false);
		this.heroPigObj.SetActiveRecursively(true);
		this.pigLoopSfx = AudioController.Play("PigLoop");
		this.blackKnight.SendMessage("HideBody", SendMessageOptions.DontRequireReceiver);
		this.princess.SetActiveRecursively(false);
		// The pig must be active and found in Start before StartMoveStage parents it to the stage.
		this.StartMoveStage();
		yield return new WaitForSeconds(0.1f);
		this.jumpButton.PlayerPig();
		yield return new WaitForSeconds(0.4f);
		this.movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		this.stoneBoss01Obj.SetActiveRecursively(false);
		this.stoneBoss02Obj.SetActiveRecursively(true);
		this.stoneBoss02Obj.SendMessage("StartMove", SendMessageOptions.DontRequireReceiver);
		this.stoneBoss02Obj.SendMessage("PlayClimb02", SendMessageOptions.DontRequireReceiver);
		// Clears any leftover eye alpha so a later LaserModeTrue fades in from transparent.
		this.LaserEyeHide();
		this.fov = true;
		this.blackKnightFlyAnim.Play("Fly02");
		yield return new WaitForSeconds(2);
		this.coin = true;
		yield return new WaitForSeconds(2);
		// bar starts with barInterval 4, so the first bar spawns 4 s after this.
		this.bar = true;
		yield return new WaitForSeconds(4);
		this.StartCoroutine(this.BlackKnightFly());
		yield break;
	}

	/// <summary>
	/// Resets the flight root from x = -5 to 0, plays both animations, and destroys the whole
	/// flight object after 6 s.
	/// </summary>
	public virtual IEnumerator BlackKnightFly()
	{
		((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition = new UnityEngine.Vector3(0f, ((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition.y, ((UnityEngine.Transform)((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject.GetComponent(typeof(UnityEngine.Transform))).localPosition.z);
		this.blackKnightFlyAnim.Play("Fly02");
		this.blackKnightFlyRootAnim.Play("BlackKnightFly");
		yield return new WaitForSeconds(6);
		UnityEngine.Object.Destroy(((UnityEngine.Component)this.blackKnightFlyRootAnim).gameObject);
		yield break;
	}

	/// <summary>
	/// end is cleared before the first yield, which stops Update from starting this again and arms
	/// the PlayEnd trigger. After 3 s the camera goes to point 4 and control is removed; 0.5 s
	/// later the pig's local x and z are set.
	/// </summary>
	public virtual IEnumerator EndStage()
	{
		this.heroPigTrans.gameObject.SendMessage("End", SendMessageOptions.DontRequireReceiver);
		this.end = false;
		yield return new WaitForSeconds(3);
		this.ChangeCameraTarget04();
		this.UIAnim.Play("UIOut");
		this.movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		this.heroPigTrans.localPosition = new UnityEngine.Vector3(-0.003173828f, this.heroPigTrans.localPosition.y, this.heroPigTrans.localPosition.z);
		this.heroPigTrans.localPosition = new UnityEngine.Vector3(this.heroPigTrans.localPosition.x, this.heroPigTrans.localPosition.y, 0.01572275f);
		yield break;
	}

	/// <summary>
	/// Cuts to black, stops the stage, resets the camera, and plays the window-break ending at the
	/// heroEnd actor. A first-time pig trophy is then saved, and after 4 s LoadLevel runs.
	/// </summary>
	public virtual IEnumerator PlayEnd()
	{
		this.fadeObj.SendMessage("Black", SendMessageOptions.DontRequireReceiver);
		if (this.pigLoopSfx != null)
		{
			this.pigLoopSfx.Stop();
		}
		yield return new WaitForSeconds(0.1f);
		((UnityEngine.Component)this.moveStageTrans).gameObject.SetActiveRecursively(false);
		this.cameraCtrl.FollowStop();
		String _screenRatio = this.screenRatio;
		// fieldOfView resets to 1 for the wide ratios and 1.33 for 4/3, undoing the ramp in
		// Update.
		if (_screenRatio == "16/9" || _screenRatio == "3/2" || _screenRatio == "19.5/9")
		{
			this.mainCamera.fieldOfView = 1;
		}
		if (_screenRatio == "4/3")
		{
			this.mainCamera.fieldOfView = 1.33f;
		}
		this.fireGlow.SetActiveRecursively(false);
		UnityEngine.Transform _cameraTrans = (UnityEngine.Transform)((UnityEngine.Component)this.cameraCtrl).gameObject.GetComponent(typeof(UnityEngine.Transform));
		// Places the camera at x = -19, or -18.81 on 19.5/9, near where Awake spawned the ending
		// actor.
		if (this.screenRatio == "19.5/9")
		{
			_cameraTrans.position = new UnityEngine.Vector3(-18.81f, _cameraTrans.position.y, _cameraTrans.position.z);
		}
		else
		{
			_cameraTrans.position = new UnityEngine.Vector3(-19f, _cameraTrans.position.y, _cameraTrans.position.z);
		}
		yield return new WaitForSeconds(1);
		this.fadeObj.SendMessage("Default", SendMessageOptions.DontRequireReceiver);
		this.gl.ScreenFlash01();
		this.heroEnd.SetActiveRecursively(true);
		((UnityEngine.Animation)this.heroEnd.GetComponent(typeof(UnityEngine.Animation))).Play("HeroEnd");
		this.cameraCtrl.ShakeClimb();
		AudioController.Play("BreakWindow1");
		yield return new WaitForSeconds(0.1f);
		this.piece01.SetActiveRecursively(true);
		this.piece01Anim.Play("Piece01");
		AudioController.Play("PigCall");
		yield return new WaitForSeconds(0.9f);
		this.gl.ScreenFlash01();
		this.window01.SetActiveRecursively(false);
		this.piece02.SetActiveRecursively(true);
		this.piece02Anim.Play("Piece02");
		this.bossHand.SetActiveRecursively(true);
		this.boss.SetActiveRecursively(true);
		((UnityEngine.Animation)this.boss.GetComponent(typeof(UnityEngine.Animation))).Play("BossEnd");
		this.cameraCtrl.ShakeMonsterCall03();
		AudioController.Play("BreakWindow2");
		AudioController.Play("CrashCastle");
		AudioController.Play("StoneBossScream");
		yield return new WaitForSeconds(0.1f);
		this.piece02.SetActiveRecursively(true);
		this.piece02Anim.Play("Piece02");
		yield return new WaitForSeconds(0.5f);
		// The trophy is saved and its hint shown only when the saved value is not already 1. A
		// missing key counts as 0.
		if (this.playerPigCtrl.pigTrophy)
		{
			int _pigTrophy;
			if (!ES2.Exists("PigTrophy"))
			{
				_pigTrophy = 0;
			}
			else
			{
				_pigTrophy = ES2.Load<int>("PigTrophy");
			}
			if (_pigTrophy != 1)
			{
				ES2.Save(1, "PigTrophy");
				this.gl.ShowTrophyHint(1);
			}
		}
		yield return new WaitForSeconds(4f);
		this.StartCoroutine(this.LoadLevel());
		yield break;
	}

	/// <summary>
	/// When the timer passes the current interval, a new random interval between minCoinInterval
	/// and maxCoinInterval is drawn. Random.value then picks one of four patterns, each with a 25%
	/// share.
	/// </summary>
	public virtual void SpawnCoinWave()
	{
		this.coinTime += Time.deltaTime;
		if (this.coinTime >= this.coinTimeInterval)
		{
			this.coinTime = 0;
			this.coinTimeInterval = UnityEngine.Random.Range(this.minCoinInterval, this.maxCoinInterval);
			float s = UnityEngine.Random.value;
			if (s < 0.25f)
			{
				this.StartCoroutine(this.CoinWave01());
			}
			else if (s >= 0.25f && s < 0.5f)
			{
				this.StartCoroutine(this.CoinWave02());
			}
			else if (s >= 0.5f && s < 0.75f)
			{
				this.StartCoroutine(this.CoinWave03());
			}
			else
			{
				this.StartCoroutine(this.CoinWave04());
			}
		}
	}

	/// <summary>
	/// Random.value &gt;= 0.8 gives a bijou about one time in five, otherwise a coin. It spawns 0.6
	/// ahead of the stage's x at ground height, with a random z across the lane range.
	/// </summary>
	public virtual void SpawnCoinRandom()
	{
		float random = UnityEngine.Random.value;
		if (random >= 0.8f)
		{
			UnityEngine.Transform o = PoolManager.Pools["GamePool"].Spawn(this.bijouPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, UnityEngine.Random.Range(-0.238f, -0.638f)), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			UnityEngine.Transform o2 = PoolManager.Pools["GamePool"].Spawn(this.coinPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, UnityEngine.Random.Range(-0.238f, -0.638f)), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
	}

	/// <summary>
	/// SpawnCoin01, 02 and 03 use the fixed lanes z = -0.238, -0.437 and -0.638, with the same
	/// one-in-five bijou chance.
	/// </summary>
	public virtual void SpawnCoin01()
	{
		float random = UnityEngine.Random.value;
		if (random >= 0.8f)
		{
			UnityEngine.Transform o = PoolManager.Pools["GamePool"].Spawn(this.bijouPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.238f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			UnityEngine.Transform o2 = PoolManager.Pools["GamePool"].Spawn(this.coinPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.238f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
	}

	public virtual void SpawnCoin02()
	{
		float random = UnityEngine.Random.value;
		if (random >= 0.8f)
		{
			UnityEngine.Transform o = PoolManager.Pools["GamePool"].Spawn(this.bijouPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.437f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			UnityEngine.Transform o2 = PoolManager.Pools["GamePool"].Spawn(this.coinPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.437f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
	}

	public virtual void SpawnCoin03()
	{
		float random = UnityEngine.Random.value;
		if (random >= 0.8f)
		{
			UnityEngine.Transform o = PoolManager.Pools["GamePool"].Spawn(this.bijouPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.638f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			UnityEngine.Transform o2 = PoolManager.Pools["GamePool"].Spawn(this.coinPrefab, new UnityEngine.Vector3(this.moveStageTrans.position.x + 0.6f, 0.1981766f, -0.638f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
	}

	/// <summary>
	/// Fills all three lanes, 0.03 s apart.
	/// </summary>
	public virtual IEnumerator SpawnCoinRow()
	{
		this.SpawnCoin01();
		yield return new WaitForSeconds(0.03f);
		this.SpawnCoin02();
		yield return new WaitForSeconds(0.03f);
		this.SpawnCoin03();
		yield break;
	}

	/// <summary>
	/// Zigzag through lanes 1-2-3-2-1-2-3. Seven pickups take 6 × coinPosInterval.
	/// </summary>
	public virtual IEnumerator CoinWave01()
	{
		this.SpawnCoin01();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin03();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin01();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin03();
		yield break;
	}

	/// <summary>
	/// Mirror of CoinWave01, running lanes 3-2-1-2-3-2-1.
	/// </summary>
	public virtual IEnumerator CoinWave02()
	{
		this.SpawnCoin03();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin01();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin03();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin02();
		yield return new WaitForSeconds(this.coinPosInterval);
		this.SpawnCoin01();
		yield break;
	}

	/// <summary>
	/// Three full rows, coinPosInterval apart. Each row runs as its own coroutine, so the rows can
	/// overlap when the interval is under 0.06 s.
	/// </summary>
	public virtual IEnumerator CoinWave03()
	{
		this.StartCoroutine(this.SpawnCoinRow());
		yield return new WaitForSeconds(this.coinPosInterval);
		this.StartCoroutine(this.SpawnCoinRow());
		yield return new WaitForSeconds(this.coinPosInterval);
		this.StartCoroutine(this.SpawnCoinRow());
		yield break;
	}

	/// <summary>
	/// Random.value up to 0.25 spawns 5 random-lane pickups, up to 0.75 spawns 3, and above that
	/// spawns 4, each coinPosInterval apart.
	/// </summary>
	public virtual IEnumerator CoinWave04()
	{
		float random = UnityEngine.Random.value;
		int i;
		if ((double)random <= 0.25)
		{
			for (i = 0; i < 5; i++)
			{
				this.SpawnCoinRandom();
				yield return new WaitForSeconds(this.coinPosInterval);
			}
		}
		else if ((double)random <= 0.75)
		{
			for (i = 0; i < 3; i++)
			{
				this.SpawnCoinRandom();
				yield return new WaitForSeconds(this.coinPosInterval);
			}
		}
		else
		{
			for (i = 0; i < 4; i++)
			{
				this.SpawnCoinRandom();
				yield return new WaitForSeconds(this.coinPosInterval);
			}
		}
		yield break;
	}

	/// <summary>
	/// Laser mode switches on once barNum is in [laser01BarNum, barMax - 2). Once on, it stays on
	/// until Update calls LaserModeFalse at barMax. Each laserTimeInterval starts a burst whose
	/// size depends on laser02BarNum.
	/// </summary>
	public virtual void Laser()
	{
		if (this.barNum >= this.laser01BarNum && this.barNum < this.barMax - 2)
		{
			if (this.laserMode == false)
			{
				this.LaserModeTrue();
			}
		}
		if (this.laserMode)
		{
			this.laserTime += Time.deltaTime;
			if (this.laserTime >= this.laserTimeInterval)
			{
				this.laserTime = 0;
				if (this.barNum <= this.laser02BarNum)
				{
					this.StartCoroutine(this.SpawnLaser());
				}
				else
				{
					this.StartCoroutine(this.SpawnLaser02());
				}
			}
		}
	}

	/// <summary>
	/// If laserMode turns off mid-burst, the remaining iterations skip both the spawn and the wait,
	/// so the coroutine ends at once. A full burst lasts 6 × 1.3 = 7.8 s.
	/// </summary>
	public virtual IEnumerator SpawnLaser()
	{
		int i;
		for (i = 1; i <= 6; i++)
		{
			if (this.laserMode)
			{
				this.SpawnLaserTarget();
				yield return new WaitForSeconds(1.3f);
			}
		}
		yield break;
	}

	/// <summary>
	/// Same as SpawnLaser but with 12 targets 1 s apart, 12 s in all.
	/// </summary>
	public virtual IEnumerator SpawnLaser02()
	{
		int i;
		for (i = 1; i <= 12; i++)
		{
			if (this.laserMode)
			{
				this.SpawnLaserTarget();
				yield return new WaitForSeconds(1);
			}
		}
		yield break;
	}

	/// <summary>
	/// Activates both eye sprites, and iTween sends UpdateEyeAlpha and UpdateGlowAlpha to this
	/// GameObject each step. Over 3 s the eye fades to alpha 1 and the glow to 0.63.
	/// </summary>
	public virtual void LaserModeTrue()
	{
		((UnityEngine.Component)this.laserEyeSprite).gameObject.SetActiveRecursively(true);
		((UnityEngine.Component)this.laserEyeGlowSprite).gameObject.SetActiveRecursively(true);
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			1,
			"time",
			3,
			"onupdate",
			"UpdateEyeAlpha",
			"easetype",
			this.laserEyeEasetype
		}));
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			0.63f,
			"time",
			3,
			"onupdate",
			"UpdateGlowAlpha",
			"easetype",
			this.laserEyeEasetype
		}));
		this.laserMode = true;
		AudioController.Play("LaserMode");
	}
	

	/// <summary>
	/// Clears the flag first so running bursts stop, then fades both sprites to 0 over 1.5 s. When
	/// the eye tween finishes, iTween calls LaserEyeHide.
	/// </summary>
	public virtual void LaserModeFalse()
	{
		this.laserMode = false;
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			0,
			"time",
			1.5f,
			"onupdate",
			"UpdateEyeAlpha",
			"oncomplete",
			"LaserEyeHide",
			"easetype",
			this.laserEyeEasetype
		}));
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"from",
			0.63f,
			"to",
			0,
			"time",
			1.5f,
			"onupdate",
			"UpdateGlowAlpha",
			"easetype",
			this.laserEyeEasetype
		}));
	}

	/// <summary>
	/// Zeroes both alphas before deactivating, so the next fade-in starts from transparent.
	/// </summary>
	public virtual void LaserEyeHide()
	{
		float num = (float)0;
		UnityEngine.Color color = this.laserEyeSprite.color;
		float a = num;
		color.a = a;
		UnityEngine.Color color2 = color;
		this.laserEyeSprite.color = color2;
		float num2 = (float)0;
		UnityEngine.Color color3 = this.laserEyeGlowSprite.color;
		float a2 = num2;
		color3.a = a2;
		UnityEngine.Color color4 = color3;
		this.laserEyeGlowSprite.color = color4;
		((UnityEngine.Component)this.laserEyeSprite).gameObject.SetActiveRecursively(false);
		((UnityEngine.Component)this.laserEyeGlowSprite).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// iTween callbacks: each one changes only the alpha of its sprite and keeps the colour
	/// channels.
	/// </summary>
	public virtual void UpdateEyeAlpha(float a)
	{
		float _a = a;
		UnityEngine.Color color = this.laserEyeSprite.color;
		float a2 = _a;
		color.a = a2;
		UnityEngine.Color color2 = color;
		this.laserEyeSprite.color = color2;
	}

	public virtual void UpdateGlowAlpha(float a)
	{
		float _a = a;
		UnityEngine.Color color = this.laserEyeGlowSprite.color;
		float a2 = _a;
		color.a = a2;
		UnityEngine.Color color2 = color;
		this.laserEyeGlowSprite.color = color2;
	}

	/// <summary>
	/// Places a target under the pig's current x and z at ground height 0.198278, rotated 90° about
	/// x. It is parented to the moving stage.
	/// </summary>
	public virtual void SpawnLaserTarget()
	{
		this.laserTargetInstance = PoolManager.Pools["GamePool"].Spawn(this.laserTargetPrefab, new UnityEngine.Vector3(this.heroPigTrans.position.x, 0.198278f, this.heroPigTrans.position.z), UnityEngine.Quaternion.Euler(90f, 0f, 0f), this.moveStageTrans);
	}

	/// <summary>
	/// Only in laser mode: restarts the LaserEye clip and flashes the glow from 1 back down to its
	/// resting 0.63 over 0.33 s.
	/// </summary>
	public virtual void StoneBossEyeFlash()
	{
		if (this.laserMode)
		{
			this.laserEyeRootAnim.Stop("LaserEye");
			this.laserEyeRootAnim.Play("LaserEye");
			iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
			{
				"from",
				1,
				"to",
				0.63f,
				"time",
				0.33f,
				"onupdate",
				"UpdateGlowAlpha",
				"easetype",
				this.laserEyeEasetype
			}));
		}
	}

	public virtual void Main()
	{
	}
	
	
}
