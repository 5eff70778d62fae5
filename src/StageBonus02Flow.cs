/*
 * Runs a bonus stage scene from setup to scene exit. Awake loads the player prefab chosen by
 * gl.outfit, finds scene objects by tag and name, and spawns the player. Start then reads saved
 * values, sets camera limits and side boundaries from the screen ratio string, and plays a timed
 * intro before enabling the move pad. After BucketTrue, Update spawns pooled buckets at a fixed
 * interval until TimeOut clears the flag, while BucketNumAdd and BucketTrophy track the count and
 * a saved trophy flag. The other public methods switch camera, controls, UI or scenes when called,
 * sharing state through flags that Update reads each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StageBonus02Flow : MonoBehaviour 
{
	/// <summary>
	/// Copied from gl in Start and compared against exact strings; a value matching no branch
	/// leaves camera limits and boundaries as they are.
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
	/// Set by Default or Default02; while true, Update eases the camera limits toward
	/// defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private bool toDefault;

	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	private AudioController thisAudio; 
	
	
	public BonusStage02UI bonusStage02UI;

	public Animation boardAnim;
	public tk2dTextMesh boardNumText;
	
	public int bucketNum;
	
	public Animation challengeTextAnim;
	public Renderer challengeTextRender;


	private float flashTime;
	public float flashTimeInterval;
	/// <summary>
	/// Tracks which color the challenge text currently shows: 1 means color01, 2 means color02.
	/// </summary>
	private int colorMark = 1;
	
	public Color color01;
	public Color color02;

	/// <summary>
	/// Lets WhenAutoMoveOver enable controls only on its first call.
	/// </summary>
	private bool levelStart = true;
	private bool loadLevel;
	
	private int stageProgress;

	private bool bucket;
	private float bucketTime;
	private Transform bucketPrefab;
	private Transform bucketInstance;
	
	/// <summary>
	/// 1 means the trophy is already earned, whether loaded from save or set during this run.
	/// </summary>
	private int bucketTrophy;



	
	/// <summary>
	/// Called every frame from LateUpdate. While the renderer is enabled, it swaps the material
	/// color each time flashTime reaches flashTimeInterval. For example, with an interval of 0.2 at
	/// 60 fps, each color shows for about 12 frames. flashTime is not reset when the text is
	/// hidden, so leftover time carries into the next showing.
	/// </summary>
	public void ChallengeTextFlash()
	{

		if(challengeTextRender.enabled)
		{
			flashTime += Time.deltaTime;
			if(flashTime >= flashTimeInterval)
			{
				if(colorMark == 1)
				{
					challengeTextRender.material.SetColor("_Color", color02);
					colorMark = 2;
				}
				else
				{
					challengeTextRender.material.SetColor("_Color", color01);
					colorMark = 1;
				}
				flashTime = 0;
			}
		}
	}	
	
	public void Awake()
	{
		thisAudio = ((AudioController)(GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController))));
		// GameLogic must be on the same GameObject, because gl.outfit is read right after this.
		gl = ((GameLogic)(GetComponent(typeof(GameLogic))));

		// Outfit 0 loads the base player; any other value such as 3 loads
		// "Players/Outfit/Player_O3".
		if(gl.outfit == 0)
			playerPrefabObj = ((GameObject)(Resources.Load("Players/Player"))) as GameObject;
		else
			playerPrefabObj = ((GameObject)(Resources.Load("Players/Outfit/Player_O" + gl.outfit.ToString()))) as GameObject;

		playerPrefab = ((Transform)(playerPrefabObj.GetComponent(typeof(Transform)))) as Transform;

		cameraCtrl = ((CameraCtrl)(GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl))));
		movePad = ((MovePad)(GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad))));
		UIAnim = ((Animation)(GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation))));
		boundryLeft = ((Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)));
		boundryRight = ((Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform)));
		boundryUp = ((Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform)));
		boundryDown = ((Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform)));

		// The player is created here in Awake, so Start can find it by the "Player" tag.
		Instantiate(playerPrefab, new Vector3(0.185f, 0.1981766f, -0.459493f), Quaternion.identity);
	}
	
	public IEnumerator Start()
	{		
	
		// When no trophy is saved, it counts as not earned.
		if(ES2.Exists("BucketTrophy"))
			bucketTrophy = ES2.Load<int>("BucketTrophy");
		else
			bucketTrophy = 0;

		bucketPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Bucket"];

		stageProgress = ES2.Load<int>("Stage");
		screenRatio = gl.screenRatio;
		playerTrans = ((Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform))));
		playerCtrl = ((PlayerCtrl_Touch)(GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch))));
 
		// For "3/2", each boundary sits 0.5285 beyond the camera limit, pulled 0.083 inward. Left:
		// 0.19 − 0.5285 + 0.083 = −0.2555. Right: 0.25 + 0.5285 − 0.083 = 0.6955.
		if(screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.19f;
			cameraCtrl.maxPos.x = 0.25f;
			
			var posL = boundryLeft.position;
			posL.x = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			boundryRight.position = posR;
		}
		else if(screenRatio == "4/3")
		{	
			// Equal min and max fix the camera horizontally; boundaries land at −0.2785 and
			// 0.7785.
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 0.25f;
			
			var posL = boundryLeft.position;
			posL.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = posR;
		}
		
		else if(screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 0.25f;
			
			var posL = boundryLeft.position;
			posL.x = cameraCtrl.minPos.x - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = cameraCtrl.maxPos.x + 0.5285f;
			boundryRight.position = posR;
		}
		
		else if(screenRatio == "19.5/9")
		{
			// This ratio sets boundary local positions to fixed values instead of offsets from the
			// camera limits.
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 0.25f;
			
			var posL = boundryLeft.localPosition;
			posL.x = -13.933f;
			boundryLeft.localPosition = posL;
			
			var posR = boundryRight.localPosition;
			posR.x = -12.712f;
			boundryRight.localPosition = posR;
		}	
		
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Happy", 1, 0, 0);
			
		AudioController.StopAmbienceSound();

		cameraCtrl.enable = false;

		// Intro timeline: UI hides, shadow after 0.4 s, flash and fade after 0.5 s more, challenge
		// text for 5 s, "Ready" for 1.5 s, "Start" for 1.2 s, UI returns, controls after 0.5 s,
		// and text hidden after 0.2 s. That is about 9.3 s in total.
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);	  	
		playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);	  
		yield return new WaitForSeconds(0.5f);
		 
	 	gl.ScreenFlash01();
        	
        fadeObj.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);	  
         
		
		// Enabling the renderer is what lets ChallengeTextFlash start cycling colors.
		challengeTextRender.enabled = true;
		
		challengeTextAnim.Play("ChallengeTextShake");
		
		AudioController.Play("BonusCheer2");
		
		yield return new WaitForSeconds(5f);
		
		gl.ScreenFlash04();

		challengeTextRender.enabled = false;
		
		bonusStage02UI.ShowText01();
		AudioController.Play("Ready");
		
		
		yield return new WaitForSeconds(1.5f);
		bonusStage02UI.HideText01();
		bonusStage02UI.ShowText02();
		AudioController.Play("Start");
		yield return new WaitForSeconds(1.2f);
		
		UIAnim.Play("UIIn");
		
		yield return new WaitForSeconds(0.5f);
		// Sends the same messages as WhenAutoMoveOver but leaves levelStart untouched, so a later
		// WhenAutoMoveOver still sends them once.
		playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);	
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.2f);
		bonusStage02UI.HideText02();
	}
	
	/// <summary>
	/// Runs its body only while levelStart is true, then clears it, so repeated calls do nothing.
	/// </summary>
	public void WhenAutoMoveOver()
	{
		if(levelStart)
		{	
			playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);	
			playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			levelStart = false;
		}
	}

	public void Update()
	{

		if(toDefault)
		{
			// Limits change only while the player has nonzero horizontal movement, at 0.8 units
			// per second. Going from 0.25 to 7 takes about 8.4 s of movement. The two checks that
			// follow clamp any overshoot to the targets.
			if(playerCtrl.movement.x != 0)
			{
				if(cameraCtrl.minPos.x > defaultPosMinX)
					cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
				
				if(cameraCtrl.maxPos.x < defaultPosMaxX)
					cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;

				if(cameraCtrl.minPos.x <= defaultPosMinX)
					cameraCtrl.minPos.x = defaultPosMinX;
				
				if(cameraCtrl.maxPos.x >= defaultPosMaxX)
					cameraCtrl.maxPos.x = defaultPosMaxX;
			}
		}
		
		if(bucket)
			Bucket();
	}
	
	public void LateUpdate()
	{
		ChallengeTextFlash();
	}	
	
	
	/// <summary>
	/// Sets loadLevel, waits 2 s, then fades. It saves nextLevelName under the key "LoadLevel",
	/// despawns the public pool, and switches to the scene named "Loading", about 2.4 s after the
	/// call.
	/// </summary>
	public IEnumerator LoadLevel()
	{	
		loadLevel = true;
		yield return new WaitForSeconds(2);

		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);

		ES2.Save<string>(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.3f);		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();		
		yield return new WaitForSeconds(0.1f);	
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Like LoadLevel, but without the first wait or the saved name; it loads scene "22" directly.
	/// </summary>
	public IEnumerator RestartLevel()
	{	
		loadLevel = true;

		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);		
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();		
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel("22");
	}	
	
	
	/// <summary>
	/// The targets 0.19 and 7 are set before the branches. So an unmatched ratio, including
	/// "19.5/9", still starts easing, but its boundaries are not moved. Boundaries jump at once
	/// while camera limits ease in Update. The kill counters in gl are reset.
	/// </summary>
	public void Default()
	{
		toDefault = true;
		defaultPosMinX = 0.19f;
		defaultPosMaxX = 7;
		
		if(screenRatio == "3/2")
		{			
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f + 0.083f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f - 0.083f;
			boundryRight.position = posR;
		}
		else if(screenRatio == "4/3")
		{
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f;
			boundryRight.position = posR;
		}
		else if(screenRatio == "16/9")
		{
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f;
			boundryRight.position = posR;
		}

		gl.totleCount = 0;
		gl.killCount = 0;
	}

	
	
	/// <summary>
	/// Same steps and values as Default.
	/// </summary>
	public void Default02()
	{
		toDefault = true;
		defaultPosMinX = 0.19f;
		defaultPosMaxX = 7;
		
		if(screenRatio == "3/2")
		{			
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f + 0.083f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f - 0.083f;
			boundryRight.position = posR;
		}
		else if(screenRatio == "4/3")
		{
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f;
			boundryRight.position = posR;
		}
		else if(screenRatio == "16/9")
		{
			defaultPosMinX = 0.19f;
			defaultPosMaxX = 7;
			
			var posL = boundryLeft.position;
			posL.x = defaultPosMinX - 0.5285f;
			boundryLeft.position = posL;
			
			var posR = boundryRight.position;
			posR.x = defaultPosMaxX + 0.5285f;
			boundryRight.position = posR;
		}

		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	public void PlayerAutoMove01()
	{
		// Sends the player toward a fixed point; AutoMoveTargetDir receives false.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);

	}		
	

	
	/// <summary>
	/// Disables input, sends the player toward x = 99 and saves HP. After 1 s it starts LoadLevel,
	/// so the scene changes about 3.4 s after this call.
	/// </summary>
	public IEnumerator NextStage()
	{

		// Sent without DontRequireReceiver, so Unity logs an error if movePad has no CtrlFalse
		// receiver.
		movePad.SendMessage("CtrlFalse");
	
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);

		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
	}
	
	
	
	/// <summary>
	/// Points the camera at a fixed point, with clamping and offset off.
	/// </summary>
	public void ChangeCameraTarget01()
	{
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	
	/// <summary>
	/// Restores the player as target but keeps smooth at 4 for one more second before setting 5.
	/// </summary>
	public IEnumerator RecoverCameraTarget()
	{
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}
	
	
	
	public void UIIn()
	{
		UIAnim.Play("UIIn");
	}
	
	public void UIOut()
	{
		UIAnim.Play("UIOut");
	}
	
	public void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Puts the player on layer 14, stops the timer, and disables controls and UI. The bucket flag
	/// is left as it is.
	/// </summary>
	public void CarDead()
	{
		playerTrans.gameObject.layer = 14;
		
		bonusStage02UI.TimerFalse();
		CtrlFalse();
		UIOut();
		

	}	

	/// <summary>
	/// Spawns a pooled bucket at a random x from −0.24 to 0.563, at fixed y and z, each time
	/// bucketTime passes 0.485 s, about 2 per second. Resetting to 0 drops the extra frame time, so
	/// the real interval is slightly longer.
	/// </summary>
	public void Bucket()
	{
		bucketTime += Time.deltaTime;
		
		if(bucketTime >= 0.485f)
		{
			bucketTime = 0;
				
			bucketInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(
				bucketPrefab, 
				new Vector3(Random.Range(-0.24f, 0.563f), 0.929f, -0.422f), 
				Quaternion.Euler(0f, 0f, 0f)
				);

		}
	}

	public void BucketTrue()
	{
		bucket = true;
	}
	
	
	/// <summary>
	/// Stops controls, UI and spawning; bucketTime keeps its partial value.
	/// </summary>
	public void TimeOut()
	{
		CtrlFalse();
		UIOut();
		
		bucket = false;
	}
	
	public void BucketNumAdd()
	{
		bucketNum += 1;
		
		// Stopping first restarts the shake from the beginning even if it is still playing.
		boardAnim.Stop("BoardShake");
		boardAnim.Play("BoardShake");

		// Pads to two digits: 7 shows "07", and 100 shows "100". Cheers play only at exactly 40
		// and 80.
		if(bucketNum < 10)
			boardNumText.text = "0" + bucketNum.ToString();
		else
			boardNumText.text = bucketNum.ToString();	
		
		
		if(bucketNum == 40)
			AudioController.Play("Cheer1");
		if(bucketNum == 80)
			AudioController.Play("Cheer2");
	}
	
	/// <summary>
	/// Awards the trophy once the count reaches 95, unless already earned. Saving 1 keeps the hint
	/// from showing again in later sessions.
	/// </summary>
	public void BucketTrophy()
	{
		if(bucketTrophy != 1 && bucketNum >= 95)
		{
			bucketTrophy = 1;
			ES2.Save<int>(1, "BucketTrophy");
			gl.ShowTrophyHint(14);
		}
	}
}
