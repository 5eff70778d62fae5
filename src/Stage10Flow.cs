/*
 * Runs one stage's scripted flow. Awake loads and spawns the player for the chosen outfit and
 * caches the scene objects. Start plays a timed intro and then opens the first wave, and Update
 * drives the waves as a chain of flags. Each wave narrows the left and right boundaries and the
 * camera limits around its trigger once, then spawns pooled enemies every 0.3 seconds until its
 * quota is spawned and killed. Default02 or Default then widens the area again and resets the
 * counts kept on GameLogic. After the last wave, the player crossing x 3.7 starts NextStage, which
 * walks the player off, saves progress and loads the loading scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SmoothMoves;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using WellFired;

/// <summary>
/// MonoBehaviour that sits on the same GameObject as GameLogic, because Awake fetches GameLogic
/// with GetComponent and later reads and writes its counters.
/// </summary>
[Serializable]
public class Stage10Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start. Only "3/2", "4/3", "16/9" and "19.5/9" are matched; any
	/// other value leaves the camera limits and boundaries as they were in the scene.
	/// </summary>
	private string screenRatio;

	public string nextLevelName;

	public bool cutStart;

	/// <summary>
	/// Active-wave flags. Update runs the block of each flag that is true, and each block clears
	/// its own flag once the kill quota is met. They are public, so they can also be set from
	/// outside.
	/// </summary>
	public bool wave0;

	public bool wave01;

	public bool wave02;

	public bool wave03;

	/// <summary>
	/// Set when the last wave ends. Update polls the player's x against the exit line and clears it
	/// when NextStage starts, so the exit coroutine starts only once.
	/// </summary>
	private bool nextStage;

	/// <summary>
	/// One-shot guards. The first Update frame of a wave uses them to place the boundaries and
	/// camera limits, then clears them. Wave01 and wave02 also need their guard still true before
	/// their trigger can fire, so each of those waves fires only once.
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

	private Transform enemyInstance;

	private Transform enemy03Prefab;

	private Transform enemy03_2Prefab;

	private Transform marvelPrefab;

	private Transform marvelInstance;

	private CameraCtrl cameraCtrl;

	private GameLogic gl;

	private MovePad movePad;

	/// <summary>
	/// Spawn timer shared by all waves; it is reset to 0 every time it passes 0.3 seconds.
	/// </summary>
	public float time;

	/// <summary>
	/// Invisible walls found by name in Awake. Left and right are moved per wave. Up and down only
	/// give the z range for enemy spawns.
	/// </summary>
	private Transform boundryLeft;

	private Transform boundryRight;

	private Transform boundryUp;

	private Transform boundryDown;

	private Transform boundry01;

	private Transform boundry02;

	/// <summary>
	/// Trigger transforms. Their x decides when a wave starts, and their local x anchors that
	/// wave's boundaries.
	/// </summary>
	private Transform wave0_Trigger;

	private Transform wave01_Trigger;

	private Transform wave02_Trigger;

	private Transform wave03_Trigger;

	private Collider wave01R_Collider;

	private Collider wave02L_Collider;

	private Collider wave02R_Collider;

	/// <summary>
	/// Its x is set to the midpoint between the two boundaries at each wave start. Spawners compare
	/// the player against it to pick a side.
	/// </summary>
	public Transform waveLocation;

	public Transform waveSpawnL;

	public Transform waveSpawnR;

	public USSequencer cut01;

	public BoneAnimation picEnemy;

	public Transform cameraPoint01;

	public Transform cameraPoint02;

	/// <summary>
	/// While true, Update eases the camera limits out toward defaultPosMinX/MaxX. Default and
	/// Default02 set it, and every wave block clears it.
	/// </summary>
	private bool toDefault;

	private float defaultPosMinX;

	private float defaultPosMaxX;

	private bool spEnemy;

	private bool passiveEnemy;

	private AudioController thisAudio;

	private bool loadLevel;

	/// <summary>
	/// Highest stage reached, loaded from ES2 in Start. LoadLevel raises it to 11 and never lowers
	/// it.
	/// </summary>
	private int stageProgress;

	/// <summary>
	/// Looks up the audio controller, GameLogic, player prefab, camera, move pad, UI animation,
	/// boundaries and triggers, then spawns the player. The player is spawned here so that Start,
	/// which runs after every Awake, can find it by the "Player" tag.
	/// </summary>
	public virtual void Awake()
	{
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GetComponent(typeof(GameLogic));
		// Outfit 0 uses the base player prefab. Any other value n loads "Players/Outfit/Player_O"
		// + n, so an outfit number without a matching resource makes the cast on the next line
		// fail.
		if (gl.outfit == 0)
		{
			playerPrefabObj = (GameObject)Resources.Load("Players/Player");
		}
		else
		{
			playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
		}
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
		wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
		wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
		// The y of 0.1981766 is also the ground height used for enemy spawns and the player's
		// auto-move targets.
		UnityEngine.Object.Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}

	/// <summary>
	/// Coroutine that sizes the stage for the screen ratio, starts the audio and plays the intro.
	/// It hands control to the player and starts wave0 at its end. The waits add up to about 8.9
	/// seconds before the move pad is enabled.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Read before anything else so LoadLevel can compare against it. The "Stage" key is
		// assumed to exist in the ES2 save.
		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		// Prefabs are taken from PoolManager pools by name, so the "Enemy" and "PublicPool" pools
		// must already be set up in the scene.
		enemy03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03"];
		enemy03_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy03_2"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		// In every layout, each boundary sits 0.5285 outside the camera limit. 3/2 pulls both
		// boundaries in by 0.083. For example, the left boundary goes to 0.28 - 0.5285 + 0.083 =
		// -0.1655.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.28f;
			cameraCtrl.maxPos.x = 3.21f;
			var leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			boundryLeft.position = leftPos;
			var rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.28f;
			cameraCtrl.maxPos.x = 3.21f;
			var leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = leftPos;
			var rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.28f;
			cameraCtrl.maxPos.x = 3.21f;
			var leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = leftPos;
			var rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "19.5/9")
		{
			// 19.5/9 narrows the camera limits by 0.157 on each side and keeps the boundaries
			// 0.157 beyond them. The camera rig is also shifted right by the same 0.157, so it
			// starts inside the narrower range.
			cameraCtrl.minPos.x = 0.437f;
			cameraCtrl.maxPos.x = 3.053f;
			var leftPos = boundryLeft.position;
			leftPos.x = cameraCtrl.minPos.x - 0.157f - 0.5285f;
			boundryLeft.position = leftPos;
			var rightPos = boundryRight.position;
			rightPos.x = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
			boundryRight.position = rightPos;
			cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new Vector3(0.157f, 0, 0);
		}
		if (gl.sfxTrigger == 1)
		{
			AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
		}
		if (gl.musicTrigger == 1)
		{
			AudioController.PlayMusic("Cave", 1, 0, 0);
		}
		// The camera stops following while the UI slides out and the player walks in.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2);
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		// The camera switches to cameraPoint01 unclamped. The hammer animation and CutSfx then run
		// during the 3.7 second wait before RecoverCameraTarget points it back at the player.
		ChangeCameraTarget01();
		yield return new WaitForSeconds(0.2f);
		picEnemy.Play("Hammer");
		StartCoroutine(CutSfx());
		yield return new WaitForSeconds(3.7f);
		StartCoroutine(RecoverCameraTarget());
		UIAnim.Play("UIIn");
		// Setting wave0 here lets Update begin the first wave. The movement pad is only enabled
		// 1.3 seconds later.
		wave0 = true;
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.8f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		picEnemy.Play("Default");
		AudioController.Play("StageEnemyRoar");
	}

	/// <summary>
	/// Plays the intro's sounds on a fixed schedule. Counting from the coroutine's start, they fall
	/// at 0.1, 0.75, 1.4, 1.97, 2.4 and 3.27 seconds. All of these fit inside Start's 3.7 second
	/// wait.
	/// </summary>
	public virtual IEnumerator CutSfx()
	{
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("CutHammer");
		yield return new WaitForSeconds(0.65f);
		AudioController.Play("CutHammer");
		yield return new WaitForSeconds(0.65f);
		AudioController.Play("CutHammer");
		yield return new WaitForSeconds(0.57f);
		AudioController.Play("CutMarvel");
		yield return new WaitForSeconds(0.43f);
		AudioController.Play("CutMarvel2");
		yield return new WaitForSeconds(0.87f);
		AudioController.Play("CutDrop");
	}

	/// <summary>
	/// Frame loop. It eases the camera limits out after a wave, runs whichever wave flags are set,
	/// starts wave01 and wave02 when the player reaches their triggers, and watches for the stage
	/// exit.
	/// </summary>
	public virtual void Update()
	{
		// The limits widen only while the player is moving horizontally, at 0.8 units per second,
		// and snap to the default once they pass it. For example, a minPos.x of 0.5 easing toward
		// 0.24 takes about 0.33 seconds of movement.
		if (toDefault && playerCtrl.movement.x != 0)
		{
			if (!(cameraCtrl.minPos.x <= defaultPosMinX))
			{
				cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
			}
			if (!(cameraCtrl.maxPos.x >= defaultPosMaxX))
			{
				cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
			}
			if (!(cameraCtrl.minPos.x > defaultPosMinX))
			{
				cameraCtrl.minPos.x = defaultPosMinX;
			}
			if (!(cameraCtrl.maxPos.x < defaultPosMaxX))
			{
				cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		if (wave0)
		{
			toDefault = false;
			// Wave setup runs on the first frame only. The boundaries are placed relative to the
			// trigger in local space, from 0.5 left to 1.044381 right. The camera limits are then
			// taken from the boundaries' world positions, 0.5285 inside them. 19.5/9 uses insets
			// of 0.68 and 0.655 instead.
			if (wave0_start)
			{
				if (screenRatio == "3/2")
				{
					var leftX = wave0_Trigger.localPosition.x - 0.5f + 0.083f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					var leftX = wave0_Trigger.localPosition.x - 0.5f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave0_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					var leftX = wave0_Trigger.localPosition.x - 0.5f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave0_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					var leftX = wave0_Trigger.localPosition.x - 0.5f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave0_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				// Midpoint of the boundaries. For example, boundaries at world x 1.0 and 2.5 put
				// waveLocation at 1.75, which the spawners use to pick a side.
				var centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
				var wavePos = waveLocation.position;
				wavePos.x = centerX;
				waveLocation.position = wavePos;
				wave0_start = false;
			}
			time += Time.deltaTime;
			if (!(time < 0.3f))
			{
				// At most 10 spawns per wave, and at most 4 enemies counted alive at once. Each
				// 0.3 second tick spawns at most once, although one call can place two enemies.
				if (gl.totleCount < 10 && gl.enemyCount < 4)
				{
					SpawnEnemy_W01();
				}
				time = 0;
			}
			// The wave ends only when 10 have been spawned and 10 killed. Default02 then zeroes
			// both counts, so the next wave starts its quota from zero.
			if (gl.totleCount >= 10 && gl.killCount >= 10)
			{
				wave0 = false;
				Default02();
			}
		}
		// Wave01 can only begin when no wave is running, it has not run before, and the player has
		// walked past its trigger.
		if (!wave0 && !wave01 && !wave02 && !wave03 && wave01_start && playerTrans.position.x >= wave01_Trigger.position.x)
		{
			wave01 = true;
		}
		if (wave01)
		{
			toDefault = false;
			// Same setup as wave0, except the left offset is 0.519717 and a roar plays once at the
			// start.
			if (wave01_start)
			{
				if (screenRatio == "3/2")
				{
					var leftX = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					var leftX = wave01_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave01_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					var leftX = wave01_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave01_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					var leftX = wave01_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave01_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				var centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
				var wavePos = waveLocation.position;
				wavePos.x = centerX;
				waveLocation.position = wavePos;
				wave01_start = false;
				AudioController.Play("StageEnemyRoar");
			}
			time += Time.deltaTime;
			if (!(time < 0.3f))
			{
				if (gl.totleCount < 10 && gl.enemyCount < 4)
				{
					SpawnEnemy_W01();
				}
				time = 0;
			}
			if (gl.totleCount >= 10 && gl.killCount >= 10)
			{
				wave01 = false;
				Default02();
			}
		}
		// Same trigger rule for wave02. Its condition does not test wave0.
		if (!wave01 && !wave02 && !wave03 && wave02_start && playerTrans.position.x >= wave02_Trigger.position.x)
		{
			wave02 = true;
		}
		if (wave02)
		{
			toDefault = false;
			if (wave02_start)
			{
				if (screenRatio == "3/2")
				{
					var leftX = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "4/3")
				{
					var leftX = wave02_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave02_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "16/9")
				{
					var leftX = wave02_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave02_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
				}
				else if (screenRatio == "19.5/9")
				{
					var leftX = wave02_Trigger.localPosition.x - 0.519717f;
					var leftPos = boundryLeft.localPosition;
					leftPos.x = leftX;
					boundryLeft.localPosition = leftPos;
					var rightX = wave02_Trigger.localPosition.x + 1.044381f;
					var rightPos = boundryRight.localPosition;
					rightPos.x = rightX;
					boundryRight.localPosition = rightPos;
					cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
					cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
				}
				var centerX = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
				var wavePos = waveLocation.position;
				wavePos.x = centerX;
				waveLocation.position = wavePos;
				wave02_start = false;
				AudioController.Play("StageEnemyRoar");
			}
			time += Time.deltaTime;
			if (!(time < 0.3f))
			{
				// The last wave allows 12 spawns and 5 alive at once, and uses the mixed enemy
				// spawner.
				if (gl.totleCount < 12 && gl.enemyCount < 5)
				{
					SpawnEnemy_W02();
				}
				time = 0;
			}
			// Ending the last wave calls Default, whose limits are narrower than Default02's, and
			// arms the exit check.
			if (gl.totleCount >= 12 && gl.killCount >= 12)
			{
				wave02 = false;
				Default();
				nextStage = true;
			}
		}
		if (nextStage)
		{
			// The exit line is x 3.7, or 3.617 on 3/2 to match its boundaries pulled in by 0.083.
			if (!(playerTrans.position.x < (screenRatio == "3/2" ? 3.7f - 0.083f : 3.7f)))
			{
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
	}

	/// <summary>
	/// Spawns the wave's enemy at the boundary on the side away from the player, relative to
	/// waveLocation, at a random z between the up and down boundaries. When the player's x equals
	/// waveLocation's x exactly, both branches run and two enemies spawn.
	/// </summary>
	public virtual void SpawnEnemy_W01()
	{
		if (!(playerTrans.position.x > waveLocation.position.x))
		{
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		if (!(playerTrans.position.x < waveLocation.position.x))
		{
			enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/// <summary>
	/// One roll is drawn per call and split into quarters. Rolls below 0.5 spawn the Enemy03_2
	/// prefab and the rest spawn Enemy03, so each is picked about half the time. The side is chosen
	/// as in SpawnEnemy_W01, including the two-enemy case at equal x.
	/// </summary>
	public virtual void SpawnEnemy_W02()
	{
		var roll = UnityEngine.Random.value;
		if (!(playerTrans.position.x > waveLocation.position.x))
		{
			if (!(roll >= 0.25f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.25f) && !(roll >= 0.5f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.5f) && !(roll >= 0.75f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		if (!(playerTrans.position.x < waveLocation.position.x))
		{
			if (!(roll >= 0.25f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.25f) && !(roll >= 0.5f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.5f) && !(roll >= 0.75f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Same spawning rule as SpawnEnemy_W02, with the same 50/50 split of prefabs and the same
	/// choice of side.
	/// </summary>
	public virtual void SpawnEnemy_W03()
	{
		var roll = UnityEngine.Random.value;
		if (!(playerTrans.position.x > waveLocation.position.x))
		{
			if (!(roll >= 0.25f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.25f) && !(roll >= 0.5f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.5f) && !(roll >= 0.75f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
		if (!(playerTrans.position.x < waveLocation.position.x))
		{
			if (!(roll >= 0.25f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.25f) && !(roll >= 0.5f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03_2Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else if (!(roll < 0.5f) && !(roll >= 0.75f))
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
			else
			{
				enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy03Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Fades out and saves progress, then clears the public pool before loading the "Loading"
	/// scene. The name of the scene to load after that is saved under "LoadLevel" for the next
	/// scene to read.
	/// </summary>
	public virtual IEnumerator LoadLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		// Progress only goes up. A save already past 11 is left untouched.
		if (stageProgress < 11)
		{
			ES2.Save(11, "Stage");
		}
		ES2.Save(nextLevelName, "LoadLevel");
		yield return new WaitForSeconds(0.3f);
		// Despawning after the fade's 0.3 seconds clears pooled objects before the scene changes.
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Same fade and pool cleanup as LoadLevel, but it reloads scene "10" directly and saves
	/// nothing.
	/// </summary>
	public virtual IEnumerator RestartLevel()
	{
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("10");
	}

	public virtual void PlayCut()
	{
		// Stopping first makes PlayCut restart the sequence from its beginning, even if it is
		// already playing.
		cut01.Stop();
		cut01.Play();
	}

	public virtual void StopCut()
	{
		cut01.Stop();
	}

	/// <summary>
	/// Starts wave02 without the trigger check. Its one-time setup still runs only while
	/// wave02_start is true.
	/// </summary>
	public virtual void Wave02()
	{
		wave02 = true;
	}

	/// <summary>
	/// Post-wave reset. It shows the finger and arrow hints, moves the boundaries out at once in
	/// world space, and sets the default camera limits that Update eases toward. For 3/2 the right
	/// boundary lands at 3.21 + 0.5285 - 0.083 = 3.6555.
	/// </summary>
	public virtual void Default()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.28f;
			defaultPosMaxX = 3.21f;
			var leftX = defaultPosMinX - 0.5285f + 0.083f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f - 0.083f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.28f;
			defaultPosMaxX = 3.21f;
			var leftX = defaultPosMinX - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.28f;
			defaultPosMaxX = 3.21f;
			var leftX = defaultPosMinX - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.437f;
			defaultPosMaxX = 3.053f;
			var leftX = defaultPosMinX - 0.157f - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.157f + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		// Zeroing the counts keeps the next wave's spawn checks and end checks from firing on
		// leftover totals.
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	/// <summary>
	/// Same as Default but with defaults 0.24 and 3.25 on the three narrower layouts, so the area
	/// opens 0.04 wider on each side. 19.5/9 uses the same values as Default.
	/// </summary>
	public virtual void Default02()
	{
		spEnemy = false;
		((Renderer)fingerObj.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)arrowObj.GetComponent(typeof(Renderer))).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		toDefault = true;
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.24f;
			defaultPosMaxX = 3.25f;
			var leftX = defaultPosMinX - 0.5285f + 0.083f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f - 0.083f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.24f;
			defaultPosMaxX = 3.25f;
			var leftX = defaultPosMinX - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.24f;
			defaultPosMaxX = 3.25f;
			var leftX = defaultPosMinX - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.437f;
			defaultPosMaxX = 3.053f;
			var leftX = defaultPosMinX - 0.157f - 0.5285f;
			var leftPos = boundryLeft.position;
			leftPos.x = leftX;
			boundryLeft.position = leftPos;
			var rightX = defaultPosMaxX + 0.157f + 0.5285f;
			var rightPos = boundryRight.position;
			rightPos.x = rightX;
			boundryRight.position = rightPos;
		}
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	public virtual void PlayerAutoMove01()
	{
		// Walks the player to a fixed point just right of the spawn position, at the same y and z.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Takes control away, sends the player toward x 99 at its current z, and asks the player to
	/// save its HP. It waits one second before starting LoadLevel.
	/// </summary>
	public virtual IEnumerator NextStage()
	{
		// This send uses Unity's default RequireReceiver option, unlike the other sends here.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	public virtual void ChangeCameraTarget01()
	{
		// Unclamped with no offset, so the camera can reach a point outside the stage limits. The
		// smoothing of 4 is raised again by RecoverCameraTarget.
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

	public virtual IEnumerator RecoverCameraTarget()
	{
		// Clamping and offset are restored at once. The smoothing goes back to 5 only after one
		// second, so the return to the player uses the slower value of 4.
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}

	/// <summary>
	/// Thin wrappers that expose UI and move pad actions as methods on this component.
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

	/// <summary>
	/// Only sets the flag.
	/// </summary>
	public virtual void PassiveEnemy()
	{
		passiveEnemy = true;
	}

	public virtual void Main()
	{
	}
}
