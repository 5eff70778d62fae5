/*
 * Runs a bonus stage scene. Awake caches scene objects by tag or name and spawns the player prefab
 * that matches the outfit index. Start fits the camera x limits and the boundary walls to the
 * screen ratio string, then plays a timed intro and hands control to the player through
 * SendMessage calls. Once Default or Default02 sets toDefault, Update widens the camera limits
 * while the player moves, and LateUpdate flashes the challenge text. The remaining public methods
 * are message targets that switch the camera target, UI, input and scenes. Start finds the player
 * by tag, so it depends on the instance spawned in Awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageBonus01Flow : MonoBehaviour
{
		/// <summary>
		/// Copied from gl in Start and matched against "3/2", "4/3", "16/9" and "19.5/9". Any other
		/// string leaves the camera limits and walls as they were in the scene.
		/// </summary>
		private string screenRatio;
		public string nextLevelName;
		public bool cutStart;
		private bool nextStage;
		private bool cut01_start = true;
		private Animation UIAnim;
		public GameObject fadeObj;
		private GameObject playerPrefabObj;
		private Transform playerPrefab;
		private Transform playerTrans;
		private PlayerCtrl_Touch playerCtrl;
		private CameraCtrl cameraCtrl;
		private GameLogic gl;
		private MovePad movePad;
		private Transform boundryLeft;
		private Transform boundryRight;
		private Transform boundryUp;
		private Transform boundryDown;
		public Transform cameraPoint01;
		/// <summary>
		/// Set by Default and Default02. Nothing in this class clears it, so Update keeps easing
		/// toward the defaults from then on.
		/// </summary>
		private bool toDefault;
		/// <summary>
		/// Targets for Update's easing of cameraCtrl.minPos.x and maxPos.x, written by Default and
		/// Default02.
		/// </summary>
		private float defaultPosMinX;
		private float defaultPosMaxX;
		private AudioController thisAudio;
		public BonusStage01UI bonusStage01UI;
		public ClampCarCtrl clampCarCtrl;
		public Animation challengeTextAnim;
		public Renderer challengeTextRender;
		/// <summary>
		/// Seconds gathered since the last colour swap. It grows only while the challenge text
		/// renderer is enabled.
		/// </summary>
		private float flashTime;
		public float flashTimeInterval;
		public Color color01;
		public Color color02;
		/// <summary>
		/// Holds 1 or 2. On the next swap, 1 applies color02 and 2 applies color01.
		/// </summary>
		private int colorMark = 1;
		/// <summary>
		/// Lets WhenAutoMoveOver run its body only once.
		/// </summary>
		private bool levelStart = true;
		private bool loadLevel;
		private int stageProgress;
/// <summary>
/// Swaps the challenge text colour each time flashTime reaches flashTimeInterval. With an interval
/// of 0.2 at 60 fps, it swaps about every 12 frames. Renderer.material gives this renderer its own
/// material instance, so other objects that share the material keep their colour.
/// </summary>
public		virtual 		void ChallengeTextFlash()
		{
				if(challengeTextRender.enabled == true)
				{
					flashTime += Time.deltaTime;
					// The negated test also swaps when flashTime exactly equals the interval.
					// Resetting to 0 drops any overshoot.
					if(!(flashTime < flashTimeInterval))
					{
						if(colorMark == 1)
						{
							challengeTextRender.material.SetColor("_Color",color02);
							colorMark = 2;
						}
						else
						{
							challengeTextRender.material.SetColor("_Color",color01);
							colorMark = 1;
						}
						flashTime = 0;
					}
				}
		}

public		virtual 		void Awake()
		{
				thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
				gl = (GameLogic)GetComponent(typeof(GameLogic));
				// Outfit 0 loads the plain player. Outfit 3, for example, loads
				// "Players/Outfit/Player_O3". If the path doesn't exist, Resources.Load returns
				// null and the next line throws.
				if(((int)gl.outfit) == 0)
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
				// GameObject.Find matches exact names of active objects only. A missing wall
				// leaves null, and Start or Default will throw when they use it.
				boundryLeft = (Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
				boundryRight = (Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
				boundryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
				boundryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
				// Spawns the player at a fixed start point. Its y matches the y used by
				// PlayerAutoMove01 and NextStage.
				Object.Instantiate(playerPrefab,new Vector3(-0.08519933f,0.1981766f,- 0.3365f),Quaternion.identity);
		}

public		virtual 		IEnumerator Start()
		{
				stageProgress = ES2.Load<int>("Stage");
				screenRatio = gl.screenRatio;
				// Both lookups need the object tagged Player. That should be the instance spawned
				// in Awake.
				playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
				playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
				switch(screenRatio)
				{
					// The walls sit 0.5285 outside the camera limits, pulled in by 0.083 on this
					// ratio. Left = 0.19 - 0.5285 + 0.083 = -0.2555 and right = 0.25 + 0.5285 -
					// 0.083 = 0.6955.
					case "3/2":
					{
							cameraCtrl.minPos.x = 0.19f;
							cameraCtrl.maxPos.x = 0.25f;
							float leftX;
							leftX = cameraCtrl.minPos.x - 0.5285f + 0.083f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					// The 4/3 and 16/9 cases are identical. The camera is pinned at 0.25, and the
					// walls go to -0.2785 and 0.7785 with no inset.
					case "4/3":
					{
							cameraCtrl.minPos.x = 0.25f;
							cameraCtrl.maxPos.x = 0.25f;
							float leftX;
							leftX = cameraCtrl.minPos.x - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = cameraCtrl.maxPos.x + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					case "16/9":
					{
							cameraCtrl.minPos.x = 0.25f;
							cameraCtrl.maxPos.x = 0.25f;
							float leftX;
							leftX = cameraCtrl.minPos.x - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = cameraCtrl.maxPos.x + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					// Uses fixed localPosition values, so these walls are placed relative to their
					// parent, not in world space like the other cases.
					case "19.5/9":
					{
							cameraCtrl.minPos.x = 0.25f;
							cameraCtrl.maxPos.x = 0.25f;
							float leftX;
							leftX = -13.933f;
							var leftPos = boundryLeft.localPosition;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.localPosition = leftPos;
							float rightX;
							rightX = -12.619f;
							var rightPos = boundryRight.localPosition;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.localPosition = rightPos;
							break;
					}
				}
				// Music starts only when musicTrigger is 1.
				if(((int)gl.musicTrigger) == 1)
				{
					AudioController.PlayMusic("Happy",1,0,0);
				}
				AudioController.StopAmbienceSound();
				// The camera is disabled while UIOut plays. It is enabled again once the shadow
				// has been spawned.
				cameraCtrl.enable = false;
				UIAnim.Play("UIOut");
				yield return new WaitForSeconds(0.4f);
				playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);;
				cameraCtrl.enable = true;
				yield return new WaitForSeconds(0.5f);
				gl.ScreenFlash01();
				fadeObj.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);;
				challengeTextRender.enabled = true;
				challengeTextAnim.Play("ChallengeTextShake");
				// Runs as a separate coroutine on this behaviour, so the intro goes on without
				// waiting for the car.
				StartCoroutine(clampCarCtrl.Play());
				AudioController.Play("BonusCheer2");
				// The waits in Start add up to 9.3 s. Input is unlocked at 9.1 s and the start
				// text hides at 9.3 s.
				yield return new WaitForSeconds(5);
				gl.ScreenFlash04();
				challengeTextRender.enabled = false;
				bonusStage01UI.ShowText01();
				AudioController.Play("Ready");
				yield return new WaitForSeconds(1.5f);
				bonusStage01UI.HideText01();
				bonusStage01UI.ShowText02();
				AudioController.Play("Start");
				yield return new WaitForSeconds(1.2f);
				UIAnim.Play("UIIn");
				yield return new WaitForSeconds(0.5f);
				// Sends the same three messages as WhenAutoMoveOver but leaves levelStart true, so
				// a later WhenAutoMoveOver call still sends them once more.
				playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);;
				playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);;
				playerTrans.gameObject.layer = 14;
				movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);;
				yield return new WaitForSeconds(0.2f);
				bonusStage01UI.HideText02();
				yield break;
		}

/// <summary>
/// Message target. The first call unlocks cutting and movement and clears levelStart. Later calls
/// do nothing.
/// </summary>
public		virtual 		void WhenAutoMoveOver()
		{
				if(levelStart == true)
				{
					playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);;
					playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);;
					movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);;
					levelStart = false;
				}
		}

/// <summary>
/// Works only while the player moves horizontally. The limits move 0.8 units per second, so
/// maxPos.x going from 0.25 to 7 takes about 8.4 s of movement. The checks after that snap each
/// limit onto its default so it can't overshoot.
/// </summary>
public		virtual 		void Update()
		{
				if(toDefault && playerCtrl.movement.x != 0)
				{
					if(cameraCtrl.minPos.x > defaultPosMinX)
					{
					cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
					}
					if(cameraCtrl.maxPos.x < defaultPosMaxX)
					{
					cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
					}
					if(cameraCtrl.minPos.x <= defaultPosMinX)
					{
					cameraCtrl.minPos.x = defaultPosMinX;
					}
					if(cameraCtrl.maxPos.x >= defaultPosMaxX)
					{
					cameraCtrl.maxPos.x = defaultPosMaxX;
					}
				}
		}

public		virtual 		void LateUpdate()
		{
				ChallengeTextFlash();
		}

/// <summary>
/// Sets loadLevel, waits 2 s, fades, saves nextLevelName under the key "LoadLevel", despawns the
/// shared pool, then loads the "Loading" scene. The pool is emptied before the scene change.
/// </summary>
public		virtual 		IEnumerator LoadLevel()
		{
				loadLevel = true;
				yield return new WaitForSeconds(2);
				fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);;
				ES2.Save<string>(nextLevelName, "LoadLevel");
				yield return new WaitForSeconds(0.3f);
				PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
				yield return new WaitForSeconds(0.1f);
				Application.LoadLevel("Loading");
				yield break;
		}

/// <summary>
/// Unlike LoadLevel, there is no 2 s delay and no save, and it loads scene "22" directly.
/// </summary>
public		virtual 		IEnumerator RestartLevel()
		{
				loadLevel = true;
				fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);;
				yield return new WaitForSeconds(0.3f);
				PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
				yield return new WaitForSeconds(0.1f);
				Application.LoadLevel("22");
				yield break;
		}

/// <summary>
/// Sets the wide default limits and moves the walls to match at once, while the camera limits widen
/// gradually in Update. It also resets both counters. For "3/2" the right wall goes to 7 + 0.5285 -
/// 0.083 = 7.4455. On the "19.5/9" ratio only the default limits are set and the walls are not
/// moved.
/// </summary>
public		virtual 		void Default()
		{
				toDefault = true;
				switch(screenRatio)
				{
					case "19.5/9":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							break;
					}
					case "3/2":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f + 0.083f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f - 0.083f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					case "4/3":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					case "16/9":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;
					}
				}
				gl.totleCount = 0;
				gl.killCount = 0;
		}

/// <summary>
/// Performs the same steps as Default, including the wall placement per ratio and resetting both gl
/// counters.
/// </summary>
public		virtual 		void Default02()
		{
				toDefault = true;
				switch(screenRatio)
				{
					case "19.5/9":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							break;
					}
					case "3/2":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f + 0.083f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f - 0.083f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					case "4/3":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;

					}
					case "16/9":
					{
							defaultPosMinX = 0.19f;
							defaultPosMaxX = 7;
							float leftX;
							leftX = defaultPosMinX - 0.5285f;
							var leftPos = boundryLeft.position;
							float leftSet;
							leftPos.x = leftSet = leftX;
							boundryLeft.position = leftPos;
							float rightX;
							rightX = defaultPosMaxX + 0.5285f;
							var rightPos = boundryRight.position;
							float rightSet;
							rightPos.x = rightSet = rightX;
							boundryRight.position = rightPos;
							break;
					}
					
				}
				gl.totleCount = 0;
				gl.killCount = 0;
		}

/// <summary>
/// Sends the player an auto-move target near the spawn point, with false as the direction flag.
/// </summary>
public		virtual 		void PlayerAutoMove01()
		{
				playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,- 0.2959051f), SendMessageOptions.DontRequireReceiver);;
				playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false, SendMessageOptions.DontRequireReceiver);;
		}

/// <summary>
/// CtrlFalse is sent without DontRequireReceiver, so Unity logs an error if MovePad has no such
/// method. The player is driven toward x = 99 at its current z, and SaveHp runs before the 1 s
/// wait. Counting LoadLevel's own waits, about 3.4 s pass before "Loading" loads.
/// </summary>
public		virtual 		IEnumerator NextStage()
		{
				movePad.SendMessage("CtrlFalse");
				playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);;
				playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z), SendMessageOptions.DontRequireReceiver);;
				playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);;
				yield return new WaitForSeconds(1);
				StartCoroutine(LoadLevel());
				yield break;
		}

/// <summary>
/// Turns clamping off so the camera can reach cameraPoint01 even outside minPos and maxPos. It also
/// drops the offset and sets smooth to 4.
/// </summary>
public		virtual 		void ChangeCameraTarget01()
		{
				cameraCtrl.clamp = false;
				cameraCtrl.enableOffset = false;
				cameraCtrl.smooth = 4;
				cameraCtrl.targetTrans = cameraPoint01;
		}

/// <summary>
/// Points the camera back at the player with clamp and offset restored. Smooth stays at 4 for one
/// second, then becomes 5.
/// </summary>
public		virtual 		IEnumerator RecoverCameraTarget()
		{
				cameraCtrl.targetTrans = playerTrans;
				cameraCtrl.clamp = true;
				cameraCtrl.enableOffset = true;
				yield return new WaitForSeconds(1);
				cameraCtrl.smooth = 5;
				yield break;
		}

public		virtual 		void UIIn()
		{
				UIAnim.Play("UIIn");
		}

public		virtual 		void UIOut()
		{
				UIAnim.Play("UIOut");
		}

public		virtual 		void CtrlTrue()
		{
				movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);;
		}

public		virtual 		void CtrlFalse()
		{
				movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);;
		}

/// <summary>
/// Same as TimeOut, but it also starts the UI's TimerFalse coroutine on this behaviour.
/// </summary>
public		virtual 		void CarDead()
		{
				StartCoroutine(bonusStage01UI.TimerFalse());
				CtrlFalse();
				UIOut();
		}

/// <summary>
/// Locks input and hides the UI. The timer coroutine is left alone.
/// </summary>
public		virtual 		void TimeOut()
		{
				CtrlFalse();
				UIOut();
		}

/// <summary>
/// Starts the UI's money coroutine on this behaviour, so it stops if this object is disabled.
/// </summary>
public		virtual 		void CalMoney()
		{
				StartCoroutine(bonusStage01UI.CalMoney());
		}

public		virtual 		void Main()
		{
		}
}
