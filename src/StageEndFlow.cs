/*
 * Plays a scripted end-of-stage cutscene and then hands off to the next level. Awake loads
 * outfit-specific walking and swimming player prefabs, spawns them, and caches scene components
 * found by tag; when the saved language is 1 it also swaps in a Chinese font and text. Start hides
 * the walking player, sets the stage moving with the swimmer attached, and then chains into Cut, a
 * long timed run of animations, sounds, camera shakes and screen effects that ends in
 * ContinuedTrophy and ThankInfo. Update runs every frame to leapfrog two background pieces and to
 * ramp the fades that Cut, ThankInfo and LoadLevelThank switch on. The remaining public methods
 * are small hooks that forward to the camera, UI, move pad and moving stage.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class StageEndFlow : MonoBehaviour
{
	/// <summary>
	/// Copied from gl.screenRatio in Start; only the value "4/3" changes anything, by shrinking the
	/// thank-you panel.
	/// </summary>
	private string screenRatio;
	/// <summary>
	/// Saved under the "LoadLevel" key by both loaders just before the "Loading" scene is opened.
	/// </summary>
	public string nextLevelName;
	private bool nextStage = false;

	private bool wave0_start = true;
	private bool wave01_start = true;
	private bool wave02_start = true;
	private bool wave03_start = true;

	private Animation UIAnim;
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;

	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;

	private GameObject playerSwimPrefabObj;
	private Transform playerSwimPrefab;
	private Transform playerSwimTrans;
	private PlayerSwimCtrl playerSwimCtrl;

	private Transform marvelPrefab;
	private Transform marvelInstance;

	private CameraCtrl cameraCtrl;
	private Transform cameraTrans;
	private Animation cameraShakeAnim;
	private CC_Wiggle cameraWiggle;
	private CC_PhotoFilter cameraColor;

	public Camera cameraHint;
	public tk2dSprite hintBgSprite;
	/// <summary>
	/// Set by LoadLevelThank. While it is true, Update raises the hint background alpha by 2 per
	/// second, so the alpha goes from 0 to 1 in about 0.5 s.
	/// </summary>
	private bool hintBgFade = false;

	private GameLogic gl;
	private ItemPanel itemPanel;
	private MovePad movePad;

	public float time;
	private bool toDefault = false;
	private float defaultPosMinX;
	private float defaultPosMaxX;

	public Transform moveStageTrans;
	public Transform cameraPoint01;

	public AtkButton_tk2d shootButton;

	public GameObject itemButton01;
	public GameObject itemButton02;
	public GameObject itemButton03;
	public GameObject itemButton04;
	public GameObject itemButton05;

	public Transform playerMoveTarget;
	public Animation platerMoveTargetAnim;


	public Animation fishShadowAnim;
	public Animation monsterMoveAnim;
	public SmoothMoves.BoneAnimation monsterAnim;
	public Animation endAnim;
	public Transform endBgTrans;
	public Renderer textRender;
	public Animation textAnim;
	public Transform thankInfoTrans;
	public Renderer thankInfoRender;
	public tk2dTextMesh thankInfoText;
	public Renderer thankInfoRender02;
	public tk2dTextMesh thankInfoText02;
	public float thankInfoFadeSpeed;
	public GameObject thankFingerObj;
	/// <summary>
	/// Set by ThankInfo. While it is true, Update adds thankInfoFadeSpeed per second to the alpha
	/// of both thank-you texts. For example, at a speed of 0.5 the alpha rises by 0.5 each second.
	/// </summary>
	private bool thankInfoFade = false;


	private AudioController thisAudio;
	private int language;
	private tk2dFontData fontCH;

	/// <summary>
	/// Holds the looping swim sound started in Cut so it can be stopped at the blackout step.
	/// </summary>
	private AudioObject swimSfx;

	public Transform bg01Trans;
	public Transform bg02Trans;

	private bool loadLevel = false;

public void Awake () {

	thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
	gl = (GameLogic)GetComponent(typeof(GameLogic));
	// Falls back to 0 when the key was never saved. Only the value 1 changes the thank-you font
	// and text below.
	if(ES2.Exists("Language")){
	language = ES2.Load<int>("Language");
	}else{
	language = 0;
	}

	// Outfit 0 uses the default prefab; any other value is appended to the path, so outfit 3 loads
	// "Players/Outfit/Player_O3". The swim prefab below follows the same rule.
	if(gl.outfit==0){
	playerPrefabObj = (GameObject)Resources.Load("Players/Player");
	}else{
	playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
	}
	playerPrefab = (Transform)playerPrefabObj.GetComponent(typeof(Transform));

	if(gl.outfit==0){
	playerSwimPrefabObj = (GameObject)Resources.Load("Players/PlayerSwim/PlayerSwim");
	}else{
	playerSwimPrefabObj = (GameObject)Resources.Load("Players/PlayerSwim/Outfit/PlayerSwim_O"+gl.outfit);
	}
	playerSwimPrefab = (Transform)playerSwimPrefabObj.GetComponent(typeof(Transform));


	// Spawns the walking player far off screen, then finds it again by the Player tag, because
	// Instantiate's return value is not kept.
	Instantiate(playerPrefab, new Vector3(-100, 100, -0.2959051f), Quaternion.identity);
	playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
	playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));

	Instantiate(playerSwimPrefab, new Vector3(0.04070023f, 0.1981766f, -0.1638511f), Quaternion.identity);
	playerSwimTrans = (Transform)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform));
	// Parenting to the moving stage makes the swimmer travel with it once "Move" is sent. The
	// local position is set after parenting so that it is relative to the stage.
	playerSwimTrans.parent = moveStageTrans;
	playerSwimTrans.localPosition = new Vector3(- 0.728f, 0, 0.05882895f);
	playerSwimCtrl = (PlayerSwimCtrl)playerSwimTrans.gameObject.GetComponent(typeof(PlayerSwimCtrl));

	cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
	cameraTrans = (Transform)cameraCtrl.gameObject.GetComponent(typeof(Transform));
	cameraShakeAnim = (Animation)GameObject.FindWithTag("CameraShake").GetComponent(typeof(Animation));
	// The photo filter and wiggle effects both sit on the main camera; Cut switches them on and
	// off during the final flashes.
	cameraColor = (CC_PhotoFilter)GameObject.FindWithTag("MainCamera").GetComponent(typeof(CC_PhotoFilter));
	cameraWiggle = (CC_Wiggle)cameraColor.gameObject.GetComponent(typeof(CC_Wiggle));

	itemPanel = (ItemPanel)GameObject.FindWithTag("ItemPanel").GetComponent(typeof(ItemPanel));

	movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));

	UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));

	// Replaces the font on both thank-you meshes and shrinks them to 0.9 scale before putting in
	// the fixed Chinese text.
	if(language==1){

	GameObject fontAssetCH = (GameObject)Resources.Load("Font/ChineseFont01_Thank/ChineseFont01_Thankdata");
	fontCH = (tk2dFontData)fontAssetCH.GetComponent(typeof(tk2dFontData));
	thankInfoText.scale = new Vector3(0.9f,0.9f,0.9f);
	thankInfoText.font = fontCH;
	thankInfoText.text = "\n\n感谢您的支持！我们由衷的感谢您为这款游戏付出的宝贵时间，\n" +
		"并希望您度过了一段有趣且精彩的时光。\n" +
		"是您的支持让我们梦想成真！\n\n" +
		"作为谢礼，我们希望您知道，\n" +
		"未来还会有非常多的精彩内容在等待着您，\n" +
		"其中包括：新的敌人与挑战，新的魔法，新的坐骑，新的游戏玩法，\n" +
		"以及后续的剧情故事发展等等超多的精彩内容，敬请期待！\n\n" +
		"再次感谢您的支持！";

	thankInfoText02.scale = new Vector3(0.9f,0.9f,0.9f);
	thankInfoText02.font = fontCH;
	thankInfoText02.text = "亲爱的玩家";

	}
}

/// <summary>
/// Runs after Awake and re-finds the player objects by tag. Its waits (0.1 + 2 + 0.2 + 5) mean Cut
/// starts about 7.3 s after the scene opens.
/// </summary>
public IEnumerator Start () {
	playerSwimCtrl.IsCut();
	itemPanel.swimMode = true;
	screenRatio = gl.screenRatio;
	playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
	playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
	playerSwimTrans = (Transform)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform));

	// Any other ratio keeps the scale the scene gives the thank-you panel.
	if(screenRatio=="4/3"){
		thankInfoTrans.localScale = new Vector3(0.2f,0.2f,0.2f);
	}

	if(gl.musicTrigger == 1) AudioController.PlayMusic("Sudden2", 1, 0, 0);

	// The IsPlaying check keeps an ambience that is already running from being restarted.
	if(gl.sfxTrigger == 1 && !AudioController.IsPlaying("Amb")) AudioController.PlayAmbienceSound("Amb", 1, 0, 0);


	UIAnim.Play("UIOut");

	yield return new WaitForSeconds(0.1f);
	cameraCtrl.SendMessage("DontOffset", SendMessageOptions.DontRequireReceiver);
	cameraCtrl.SendMessage("DontClamp", SendMessageOptions.DontRequireReceiver);

	cameraCtrl.SendMessage("MoveStageTarget", SendMessageOptions.DontRequireReceiver);
	// The walking player is switched off and the shoot button is switched to swim mode, so the
	// swimmer is the only controllable character in this scene.
	playerTrans.gameObject.SetActiveRecursively(false);
	shootButton.PlayerSwim();

	StartMoveStage();
	playerSwimCtrl.NotCut();
	platerMoveTargetAnim.Play("MoveIn");
	yield return new WaitForSeconds(2);
	UIAnim.Play("UIIn");
	yield return new WaitForSeconds(0.2f);
	playerMoveTarget.gameObject.SendMessage("AllThruFalse", SendMessageOptions.DontRequireReceiver);
	// All five item buttons are made untappable for the rest of the cutscene.
	itemButton01.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
	itemButton02.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
	itemButton03.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
	itemButton04.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
	itemButton05.SendMessage("CanTapFalse", SendMessageOptions.DontRequireReceiver);
	yield return new WaitForSeconds(5);
	StartCoroutine(Cut());
}

/// <summary>
/// Runs as one fixed timeline, with each wait measured from the step before it. ContinuedTrophy
/// fires about 37.24 s after Cut starts and ThankInfo about 41.24 s after, so changing any wait
/// shifts every later step.
/// </summary>
public IEnumerator Cut(){
	fishShadowAnim.Play("FishShadowMove");
	AudioController.Play("Cut1");
	yield return new WaitForSeconds(0.4f);
	cameraShakeAnim.Play("EndFishShake01");
	yield return new WaitForSeconds(3.1f);
	playerSwimCtrl.Query();

	yield return new WaitForSeconds(2.3f);
	AudioController.Play("Cut2");
	yield return new WaitForSeconds(0.45f);
	cameraShakeAnim.Play("EndFishShake01");
	yield return new WaitForSeconds(3.51f);
	fishShadowAnim.gameObject.SetActiveRecursively(false);
	yield return new WaitForSeconds(1.9f);
	monsterMoveAnim.Play("FishMonsterMove");
	cameraShakeAnim.Play("EndFishShake02");
	AudioController.Play("Cut3");
	yield return new WaitForSeconds(4);
	playerSwimCtrl.Marvel();
	yield return new WaitForSeconds(1.5f);
	platerMoveTargetAnim.Play("MoveSpeedUp");

	yield return new WaitForSeconds(1);
	playerSwimCtrl.SwimAnimSpeedUp();
	monsterMoveAnim.Play("FishMonsterMoveOut");
	MoveStageSpeedUp();
	// The handle is kept so the swim sound can be stopped at the blackout step below.
	swimSfx = AudioController.Play("Swim");

	yield return new WaitForSeconds(8);
	cameraShakeAnim.Play("EndFishShake02");
	AudioController.Play("Cut4");
	yield return new WaitForSeconds(2.6f);
	playerSwimCtrl.Marvel();
	yield return new WaitForSeconds(0.4f);
	monsterMoveAnim.Play("FishMonsterRush");
	monsterAnim.Stop("Swim01");
	monsterAnim.Play("Swim02");
	AudioController.Play("Roar1");
	yield return new WaitForSeconds(0.25f);
	// SlowMotionCut runs as a separate coroutine alongside this one; SlowMotionCutStop ends it
	// 0.23 s later.
	StartCoroutine(playerSwimCtrl.SlowMotionCut());
	yield return new WaitForSeconds(0.23f);

	// The camera controller is switched off before the camera is placed by hand at x = -30 and
	// later x = -5. It is not switched back on anywhere in this sequence.
	cameraCtrl.enabled = false;
	Vector3 cameraPos = cameraTrans.position;
	cameraPos.x = -30;
	cameraTrans.position = cameraPos;
	cameraShakeAnim.Stop("EndFishShake02");
	playerSwimCtrl.SlowMotionCutStop();
	AudioController.StopAmbienceSound(0);
	swimSfx.Stop();
	AudioController.Play("EndDark");

	yield return new WaitForSeconds(1.7f);
	gl.ScreenFlash04();
	cameraPos = cameraTrans.position;
	cameraPos.x = -5;
	cameraTrans.position = cameraPos;
	playerSwimCtrl.SlowMotionAnimCut();
	endAnim.Play("EndAnim");
	cameraShakeAnim.Play("EndFishShake03");
	cameraWiggle.enabled = true;
	AudioController.Play("EndFlash1");
	AudioController.Play("Roar2");
	yield return new WaitForSeconds(3.5f);
	gl.ScreenFlash04();
	cameraShakeAnim.Stop("EndFishShake03");
	// Once the filter is enabled, Update raises its density every frame.
	cameraColor.enabled = true;
	cameraWiggle.enabled = false;
	playerSwimCtrl.SlowMotionAnimCutStop();
	AudioController.Play("EndFlash2");
	yield return new WaitForSeconds(1.2f);
	textRender.enabled = true;
	textAnim.Play("Text");
	AudioController.Play("EndSmash");
	yield return new WaitForSeconds(0.2f);
	cameraCtrl.Shake04();
	yield return new WaitForSeconds(1);
	ContinuedTrophy();
	yield return new WaitForSeconds(4);
	StartCoroutine(ThankInfo());
}

/// <summary>
/// A missing key counts as 0. Any stored value other than 1 is overwritten with 1 and trophy hint
/// 44 is shown, so the hint appears only once for each set of save data.
/// </summary>
public void ContinuedTrophy(){
	int trophyContinued;
	if(ES2.Exists("ContinuedTrophy")){
	trophyContinued = ES2.Load<int>("ContinuedTrophy");
	}else{
	trophyContinued = 0;
	}
	if(trophyContinued!=1){
	ES2.Save<int>(1,"ContinuedTrophy");
	gl.ShowTrophyHint(44);
	}
}

public IEnumerator ThankInfo(){
	// The speed and the target alpha of 0.568 are sent before "FadeIn" so that the fade starts
	// with those values.
	fadeObj.SendMessage("FadeSpeed",0.3f,SendMessageOptions.DontRequireReceiver);
	fadeObj.SendMessage("FadeInAlpha",0.568f,SendMessageOptions.DontRequireReceiver);
	fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

	yield return new WaitForSeconds(2.4f);
	// The text renderers are switched on 2.4 s into the fade, and the flag then lets Update raise
	// the text alpha.
	thankInfoRender.enabled = true;
	thankInfoRender02.enabled = true;

	thankInfoFade=true;
	yield return new WaitForSeconds(4);
	thankFingerObj.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
}

public void Update () {

	// Leapfrogs the backgrounds: once the stage passes one piece by 0.7, the other piece jumps
	// 5.35 ahead of it. For example, with bg02 at x = 0 and the stage at x = 0.71, bg01 moves to
	// 5.35; when the stage passes 6.05, bg02 moves to 10.7.
	if (moveStageTrans.position.x > bg02Trans.position.x + 0.7f){
		Vector3 bg01Pos = bg01Trans.position;
		bg01Pos.x = bg02Trans.position.x + 5.35f;
		bg01Trans.position = bg01Pos;
	}
	if (moveStageTrans.position.x > bg01Trans.position.x + 0.7f){
		Vector3 bg02Pos = bg02Trans.position;
		bg02Pos.x = bg01Trans.position.x + 5.35f;
		bg02Trans.position = bg02Pos;
	}


	if(cameraColor.enabled){
		// Density grows by 1.15 per second until it reaches 1, and the last frame's step can push
		// it slightly past 1. Starting from 0, this takes about 0.87 s.
		if(cameraColor.density < 1) cameraColor.density = cameraColor.density + (Time.deltaTime * 1.15f);
	}

	if(thankInfoFade){
		Color textColor = thankInfoText.color;
		textColor.a = thankInfoText.color.a + (Time.deltaTime * thankInfoFadeSpeed);
		thankInfoText.color = textColor;
		Color textColor02 = thankInfoText02.color;
		textColor02.a = thankInfoText02.color.a + (Time.deltaTime * thankInfoFadeSpeed);
		thankInfoText02.color = textColor02;
	}

	if(hintBgFade){
		Color hintColor = hintBgSprite.color;
		hintColor.a = hintBgSprite.color.a + (Time.deltaTime * 2);
		hintBgSprite.color = hintColor;
	}
}

/// <summary>
/// Fades out through fadeObj, records progress, waits, clears the shared pool and then opens the
/// "Loading" scene.
/// </summary>
public IEnumerator LoadLevel(){
	loadLevel = true;
	fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

	// The existence check means an existing value is never overwritten.
	if(!ES2.Exists("Section11Done")) ES2.Save<int>(1,"Section11Done");
	ES2.Save<string>(nextLevelName,"LoadLevel");
	yield return new WaitForSeconds(0.3f);
	// Requires a pool named "PublicPool"; its objects are despawned before the scene changes.
	PoolManager.Pools["PublicPool"].DespawnAll();
	yield return new WaitForSeconds(0.1f);
	Application.LoadLevel("Loading");
}

/// <summary>
/// Does the same as LoadLevel, but shows the hint camera and its background instead of using
/// fadeObj. The 0.5 s wait matches the 2-per-second alpha ramp in Update, which takes the alpha
/// from 0 to 1 in that time.
/// </summary>
public IEnumerator LoadLevelThank(){
	loadLevel = true;

	// The alpha is reset to 0 first so that the fade in Update always starts from fully
	// transparent.
	hintBgSprite.color = new Color(hintBgSprite.color.r,hintBgSprite.color.g,hintBgSprite.color.b,0);
	((Renderer)hintBgSprite.gameObject.GetComponent(typeof(Renderer))).enabled = true;
	cameraHint.enabled = true;
	hintBgFade = true;

	if(!ES2.Exists("Section11Done")) ES2.Save<int>(1,"Section11Done");
	ES2.Save<string>(nextLevelName,"LoadLevel");
	yield return new WaitForSeconds(0.5f);
	PoolManager.Pools["PublicPool"].DespawnAll();
	yield return new WaitForSeconds(0.1f);
	Application.LoadLevel("Loading");
}

public void PlayerAutoMove01(){
	// Sends the walking player a fixed target position, and then the value false for its
	// "AutoMoveTargetDir" setting.
	playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	
}

/// <summary>
/// Points the camera at cameraPoint01 with clamping and offset turned off. RecoverCameraTarget
/// undoes this step.
/// </summary>
public void ChangeCameraTarget01(){
	cameraCtrl.clamp = false;
	cameraCtrl.enableOffset = false;
	cameraCtrl.smooth = 4;
	cameraCtrl.targetTrans = cameraPoint01;
	
}

public IEnumerator RecoverCameraTarget(){
	cameraCtrl.targetTrans = playerTrans;
	cameraCtrl.clamp = true;
	cameraCtrl.enableOffset = true;
	// The smoothing stays at 4 for one second after the camera returns to the player, and only
	// then goes back to 5.
	yield return new WaitForSeconds(1);
	cameraCtrl.smooth = 5;
}

/// <summary>
/// UIIn and UIOut play the clips of the same names on the UI camera's Animation; Start uses the
/// same clips directly.
/// </summary>
public void UIIn(){
	UIAnim.Play("UIIn");
}

public void UIOut(){
	UIAnim.Play("UIOut");
}

/// <summary>
/// CtrlTrue and CtrlFalse pass the message of the same name to the move pad; no receiver is
/// required.
/// </summary>
public void CtrlTrue(){
	movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
}

public void CtrlFalse(){
	movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
}

/// <summary>
/// Called from Start to set the stage moving. MoveStageSpeedUp is called from Cut at the speed-up
/// step.
/// </summary>
public void StartMoveStage(){
	moveStageTrans.gameObject.SendMessage("Move", SendMessageOptions.DontRequireReceiver);
}

public void MoveStageSpeedUp(){
	moveStageTrans.gameObject.SendMessage("SpeedUp", SendMessageOptions.DontRequireReceiver);
}
}
