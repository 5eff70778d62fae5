/*
 * Runs a shop scene. Awake loads a player prefab chosen by the saved outfit, caches the camera,
 * move pad, UI animation and boundary transforms, and spawns the player. Start starts the shelf
 * animations, fits the camera limits and side boundaries to the screen ratio, starts the audio,
 * and after a short delay walks the player in automatically. Once WhenAutoMoveOver runs, control
 * returns and nextStage is armed. Update then watches for the player walking left past an x
 * threshold, which starts NextStage and then LoadLevel; Update also drives the trader's idle
 * animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class StageShop01Flow : MonoBehaviour {
	private string screenRatio;
	public string nextLevelName;
	
	/// <summary>
	/// Armed only at the end of WhenAutoMoveOver and cleared when the exit triggers, so NextStage
	/// starts once and never during the intro walk.
	/// </summary>
	private bool nextStage = false;
	
	private Animation UIAnim;
	
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	private Transform marvelPrefab;
	private Transform marvelInstance;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	public Transform cameraPoint01;
	public Transform cameraPoint02;
	/// <summary>
	/// While set, Update eases the camera limits back toward defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private bool toDefault;
	private float defaultPosMinX;
	private float defaultPosMaxX;

	public ShopWeapons shopWeapons;
	public ShopWeapons shopWeapons02;
	public ShopWeapons shopWeapons03;
	public ShopWeapons shopWeapons04;
	public ShopItems shopItems01;
	public ShopItems shopItems02;
	public ShopOutfit shopOutfit;
	
	public BoneAnimation traderAnim;
	private float traderAnimTime;
	private float traderAnimTimeInterval = 1f;
	public bool shop01 = false;
	public bool shop04 = false;
	
	private AudioController thisAudio;
	private bool loadLevel = false;
	
	public void Awake () {
		thisAudio = (GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController);
		// gl must be fetched before the outfit check below reads it.
		gl = (GetComponent(typeof(GameLogic)) as GameLogic);
		
		// Outfit 0 uses the base prefab; any other value builds the path from the number, so
		// outfit 3 loads "Players/Outfit/Player_O3".
		if(gl.outfit == 0) 
			playerPrefabObj = Resources.Load("Players/Player") as GameObject;
		else
			playerPrefabObj = (Resources.Load("Players/Outfit/Player_O" + gl.outfit) as GameObject);
		
		playerPrefab = (playerPrefabObj.GetComponent(typeof(Transform)) as Transform);
		cameraCtrl = (GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl);
		movePad = (GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad);
		UIAnim = (GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)) as Animation);
		
		boundryLeft = (GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)) as Transform);
		boundryRight = (GameObject.Find("BoundryRight").GetComponent(typeof(Transform)) as Transform);
		boundryUp = (GameObject.Find("BoundryUp").GetComponent(typeof(Transform)) as Transform);
		boundryDown = (GameObject.Find("BoundryDown").GetComponent(typeof(Transform)) as Transform);
		boundry01 = (GameObject.Find("Boundry01").GetComponent(typeof(Transform)) as Transform);
		boundry02 = (GameObject.Find("Boundry02").GetComponent(typeof(Transform)) as Transform);
		
		// Start later finds the player by its Player tag, which relies on this instance already
		// existing.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}
	
	public IEnumerator Start () {
		StartCoroutine(shopWeapons.PlayShelfAnim());
		StartCoroutine(shopWeapons02.PlayShelfAnim());
		StartCoroutine(shopWeapons03.PlayShelfAnim());
		StartCoroutine(shopWeapons04.PlayShelfAnim());
		StartCoroutine(shopItems01.PlayShelfAnim());
		StartCoroutine(shopItems02.PlayShelfAnim());
		StartCoroutine(shopOutfit.PlayShelfAnim());
		// CanCheck is called on every shelf only after all of their animation coroutines have been
		// started.
		shopWeapons.CanCheck();
		shopWeapons02.CanCheck();
		shopWeapons03.CanCheck();
		shopWeapons04.CanCheck();
		shopItems01.CanCheck();
		shopItems02.CanCheck();
		shopOutfit.CanCheck();
		
		screenRatio = gl.screenRatio;
		playerTrans = (GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform);
		playerCtrl = (GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch);
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		// Each side boundary sits 0.5285 outside the camera limit, and 3/2 pulls both in by 0.083:
		// the left is 0.25 - 0.5285 + 0.083 = -0.1955 and the right is 2.4955. For 4/3 and 16/9
		// they are -0.2785 and 2.5785. Any other ratio leaves the limits and boundaries as they
		// are.
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 2.05f;
			float aa = cameraCtrl.minPos.x-0.5285f + 0.083f;
			Vector3 bb = boundryLeft.position;
				bb.x = aa;
				boundryLeft.position = bb;
			float dd = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			Vector3 cc = boundryRight.position;
				cc.x = dd;
				boundryRight.position = cc;
		}
		else if(screenRatio == "4/3"){
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 2.05f;
			float ee = cameraCtrl.minPos.x-0.5285f;
			Vector3 ff = boundryLeft.position;
				ff.x = ee;
				boundryLeft.position = ff;
			float gg = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 hh = boundryRight.position;
				hh.x = gg;
				boundryRight.position = hh;
		}
		else if(screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.25f;
			cameraCtrl.maxPos.x = 2.05f;
			float ii = cameraCtrl.minPos.x-0.5285f;
			Vector3 jj = boundryLeft.position;
				jj.x = ii;
				boundryLeft.position = jj;
			float kk = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 ll = boundryRight.position;
				ll.x = kk;
				boundryRight.position = ll;
			}
		else if(screenRatio == "19.5/9"){
			// Here the left boundary works out to 0.407 - 0.157 - 0.5285 = -0.2785 and the right
			// to 1.893 + 0.1 + 0.5285 = 2.5215.
			cameraCtrl.minPos.x = 0.407f;
			cameraCtrl.maxPos.x = 1.893f;
			float mm = cameraCtrl.minPos.x - 0.157f - 0.5285f;
			Vector3 nn = boundryLeft.position;
				nn.x = mm;
				boundryLeft.position = nn;
			float oo = cameraCtrl.maxPos.x + 0.1f + 0.5285f;
			Vector3 pp = boundryRight.position;
				pp.x = oo;
				boundryRight.position = pp;
				cameraCtrl.gameObject.transform.position += new Vector3(0.157f,0,0); //move cam 0.157 unit
		}
		
		if(gl.musicTrigger == 1) AudioController.PlayMusic("Shop", 1.0f, 0.0f, 0.0f);
		if(gl.sfxTrigger == 1) AudioController.PlayAmbienceSound("Amb", 1.0f, 0.0f, 0.0f);
		
		// The camera stays disabled and the UI hidden during the walk-in; WhenAutoMoveOver turns
		// both back on.
		cameraCtrl.enable = false;
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		// The player spawned at x -0.637 walks right to x 0.0737, about 0.71 units.
		PlayerAutoMove01();
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
	}
	
	public void Update(){
		if(shop01)Trader01Anim();
		// A new coroutine starts every frame, but each adds deltaTime to the shared timer only
		// once before its first yield. The timer is reset before the yield, so only one of them
		// plays a look animation per interval.
		if(shop04)StartCoroutine(Trader04Anim());
		
		// Limits move at 0.8 units per second only while the player has horizontal movement, and
		// they are clamped so they never overshoot the defaults.
		if(toDefault && playerCtrl.movement.x != 0){
			if(cameraCtrl.minPos.x > defaultPosMinX) cameraCtrl.minPos.x -= Time.deltaTime*0.8f;
			if(cameraCtrl.maxPos.x < defaultPosMaxX) cameraCtrl.maxPos.x += Time.deltaTime*0.8f;
			if(cameraCtrl.minPos.x <= defaultPosMinX) cameraCtrl.minPos.x = defaultPosMinX;
			if(cameraCtrl.maxPos.x >= defaultPosMaxX) cameraCtrl.maxPos.x = defaultPosMaxX;
		}
		if(nextStage){
			// With nextStage set, reaching x -0.1982 or less triggers the exit.
			if(playerTrans.position.x <= -0.1982389f){
				StartCoroutine(NextStage());
				nextStage = false;
			}
		}
	}
	
	public IEnumerator WhenAutoMoveOver () {
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
		cameraCtrl.enable = true;
		UIAnim.Play("UIIn");
		yield return new WaitForSeconds(0.4f);
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
		nextStage = true;
	}
	
	public IEnumerator LoadLevel () {
		// Audio is stopped only for the channels the player left switched on.
		if(gl.musicTrigger == 1) AudioController.StopMusic(2);
		if(gl.sfxTrigger == 1) AudioController.StopAmbienceSound(2);
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		// The Stage9 key is written only when absent, so an existing value is kept; nextLevelName
		// is stored under LoadLevel before the switch to the Loading scene.
		if(!ES2.Exists("Stage9")) ES2.Save(1, "Stage9");
		ES2.Save(nextLevelName, "LoadLevel");
		
		// The fade gets 0.3 s before pooled objects are despawned, then 0.1 s more before the
		// scene changes.
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Unlike LoadLevel, this saves nothing and leaves the audio running before reloading scene
	/// "8".
	/// </summary>
	public IEnumerator RestartLevel () {
		loadLevel = true;
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("8");
	}
	
	public void PlayerAutoMove01(){
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator NextStage () {
		movePad.SendMessage("CtrlFalse");
		UIAnim.Play("UIOut");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		// The x target of -99 lies far off the left edge, so the player keeps walking out while
		// the 1 s wait runs before LoadLevel.
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(-99, 0.1981766f, playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// The camera follows a fixed point with clamping and offset off; RecoverCameraTarget undoes
	/// these settings.
	/// </summary>
	public void ChangeCameraTarget01(){
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}

	public void ChangeCameraTarget02(){
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint02;
	}
	
	public IEnumerator RecoverCameraTarget(){
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		// Smoothing stays at 4 for one second after the target returns to the player, then goes
		// back to 5.
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}
	
	public void UIIn () {
		UIAnim.Play("UIIn");
	}

	public void UIOut () {
		UIAnim.Play("UIOut");
	}

	public void CtrlTrue () {
		movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CtrlFalse () {
		movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The first scratch plays after 1 s. Random.Range with int arguments excludes the maximum, so
	/// later gaps are 5 to 9 whole seconds.
	/// </summary>
	public void Trader01Anim(){
		traderAnimTime += Time.deltaTime;
		
		if(traderAnimTime >= traderAnimTimeInterval){
			traderAnim.Stop();
			traderAnim.Play("Scratch");
			traderAnimTime = 0;
			traderAnimTimeInterval = Random.Range(5, 10);
		}
	}
	
	public IEnumerator Trader04Anim(){
		traderAnimTime += Time.deltaTime;
		
		if(traderAnimTime >= traderAnimTimeInterval){
			traderAnim.Stop("Idle");
			
			// The two looks have even odds; the next gap is 5 to 8 seconds.
			float randomInt = Random.value;
			
			if(randomInt < 0.5f) traderAnim.Play("Look01");
			else traderAnim.Play("Look02");
			
			traderAnimTime = 0;
			traderAnimTimeInterval = Random.Range(5, 9);
			// The look is held for 1.55 s before both look clips are stopped and Idle resumes.
			yield return new WaitForSeconds(1.55f);
			traderAnim.Stop("Look01");
			traderAnim.Stop("Look02");
			traderAnim.Play("Idle");
		}
	}
}
