/*
 * Runs one stage scene: an optional intro, four fenced enemy waves and the exit to the next scene.
 * Awake loads the player and leaf prefabs chosen by gl.outfit and caches scene objects, and Start
 * sets per-screen-ratio camera limits and boundaries, starts audio and hands control to the
 * player. Update then watches the player's x position. When a wave starts, it moves the boundaries
 * around that wave's trigger, narrows the camera, starts grass-enemy coroutines and spawns pooled
 * enemies every 0.3 s until GameLogic's counters reach the wave's target. Default reopens the
 * stage and resets the counters. After the last wave, walking to the right end runs NextStage and
 * then LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class Stage07Flow : MonoBehaviour
{
/// <summary>
/// Copied from gl.screenRatio in Start. Only "3/2", "4/3", "16/9" and "19.5/9" match a branch; any
/// other value leaves the boundaries and camera limits where the scene placed them.
/// </summary>
string screenRatio;

public string nextLevelName;

/// <summary>
/// When true, Start plays the intro of about 11.8 s before the player gets control; when false,
/// control is handed over after 0.4 s.
/// </summary>
public bool cutStart;

public GameObject arrowObj;
public GameObject fingerObj;

public GameObject fadeObj;
GameObject playerPrefabObj;
Transform playerPrefab;
Transform playerTrans;
PlayerCtrl_Touch playerCtrl;

Transform enemy01Prefab; Transform enemyInstance;
Transform enemy01_2Prefab; Transform enemy01_2Instance;
Transform bigEnemyPrefab;
Transform enemy04Prefab; Transform enemy04Instance;
Transform grassPiecePrefab; Transform grassPieceInstance;

CameraCtrl cameraCtrl; Transform cameraTrans;
GameLogic gl;
MovePad movePad;

/// <summary>
/// Wave flags. Update sets wave0, wave02 and wave03 when the player passes their triggers. Update
/// never sets wave01 from position; only Wave01() sets it. Each flag is cleared when its wave's
/// kill target is met.
/// </summary>
public bool wave0;
public bool wave01;
public bool wave02;
public bool wave03;
bool nextStage;
/// <summary>
/// Each *_start flag stays true until its wave's one-time setup runs. Once it is false, that wave's
/// position trigger can no longer fire.
/// </summary>
bool wave0_start = true;
bool wave01_start = true;
bool wave02_start = true;
bool wave03_start = true;
bool cut01_start = true;
/// <summary>
/// One spawn timer shared by all waves. It accumulates every frame a wave is active and resets to 0
/// once it reaches 0.3 s, whether or not an enemy was spawned.
/// </summary>
public float time;

Transform boundryLeft;
Transform boundryRight;
Transform boundryUp;
Transform boundryDown;
Transform boundry01;
Transform boundry02;

Transform wave0_Trigger;
Transform wave01_Trigger;
Transform wave02_Trigger;
Transform wave03_Trigger;
Collider wave01R_Collider;
Collider wave02L_Collider;
Collider wave02R_Collider;

public Transform waveLocation;
public Transform waveSpawnL;
public Transform waveSpawnR;

Animation UIAnim;

WellFired.USSequencer cut01;
GameObject leafsPrefabObj;
Transform leafsPrefab;
Transform leafsTrans;
SmoothMoves.BoneAnimation leafsAnim;

public SmoothMoves.BoneAnimation grassEnemy01;
public SmoothMoves.BoneAnimation grassEnemy02;
public SmoothMoves.BoneAnimation grassEnemy03;
public SmoothMoves.BoneAnimation grassEnemy04;
public SmoothMoves.BoneAnimation grassEnemy05;
public SmoothMoves.BoneAnimation grassEnemy06;

public GameObject fireMeatEnemyObj;
public GameObject cutBlackKnight;
public GameObject cutEnemyBig;
public GameObject cutEnemy01; Transform cutEnemy01Trans;
public GameObject cutEnemy02; Transform cutEnemy02Trans;

public Transform cameraPoint01;
public AnimationClip clip01;
public AnimationClip clip02;

/// <summary>
/// Set by Default and cleared each frame a wave is active. While it is true and the player is
/// moving, Update widens the camera limits toward defaultPosMinX and defaultPosMaxX.
/// </summary>
bool toDefault;
float defaultPosMinX;
float defaultPosMaxX;

/// <summary>
/// Set by GrassEnemy02, 03, 05 and 06 and cleared by Default. While true, it raises the spawn cap
/// in wave01 (11 instead of 10) and wave02 (11 instead of 9), and it lets wave02 spawn the big
/// enemy.
/// </summary>
bool spEnemy;
/// <summary>
/// Set only by PassiveEnemy() and never cleared here. In wave03, together with spEnemy, it picks a
/// spawn cap of 14 or 15.
/// </summary>
bool passiveEnemy;

AudioController thisAudio;

bool loadLevel;
/// <summary>
/// The saved "Stage" value read in Start. LoadLevel only ever raises the saved value to 8 and never
/// lowers it.
/// </summary>
int stageProgress;

Transform dialogPrefab;
Transform dialogInstance;






/// <summary>
/// gl must be fetched first because the outfit choice reads gl.outfit. Outfit 0 uses the base
/// prefab paths, and any other value is appended to the path; for example, outfit 2 loads
/// "Players/Outfit/Player_O2". If Resources.Load finds nothing it returns null, and the
/// GetComponent call below would then throw.
/// </summary>
void Awake() {
	thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
	
	gl = (GameLogic)this.GetComponent(typeof(GameLogic));
	cut01=(WellFired.USSequencer)GameObject.Find("Cut01").GetComponent(typeof(WellFired.USSequencer));
	
	if(gl.outfit==0)
	playerPrefabObj=(GameObject)Resources.Load("Players/Player");
	else
	playerPrefabObj=(GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);

	playerPrefab=(Transform)playerPrefabObj.GetComponent(typeof(Transform));
	
	if(gl.outfit==0)
	leafsPrefabObj=(GameObject)Resources.Load("Stage_FallLeafs/Hero/HeroLeafs");
	else
	leafsPrefabObj=(GameObject)Resources.Load("Stage_FallLeafs/Outfit/HeroLeafs_O"+gl.outfit);

	leafsPrefab=(Transform)leafsPrefabObj.GetComponent(typeof(Transform));
	
	cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
	cameraTrans=(Transform)cameraCtrl.gameObject.GetComponent(typeof(Transform));
	movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
	UIAnim = (Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
	
	boundryLeft=(Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
	boundryRight=(Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
	boundryUp=(Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
	boundryDown=(Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
	
	boundry01=(Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
	boundry02=(Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
	
	wave0_Trigger = (Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
	wave01_Trigger = (Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
	wave02_Trigger = (Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));
	wave03_Trigger = (Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));
	
	
	cutEnemy01Trans = (Transform)cutEnemy01.GetComponent(typeof(Transform));
	cutEnemy02Trans = (Transform)cutEnemy02.GetComponent(typeof(Transform));

	
	// The player is created in Awake so that Start, which runs after every Awake, can find it by
	// the "Player" tag. Its y of 0.1981766 is the same ground height that every wave spawn uses.
	Instantiate(playerPrefab,new Vector3(-0.6370365f,0.1981766f,-0.2959051f),Quaternion.identity);
	// The leaves are tilted 35 degrees about x, the same tilt the dialogs use. leafsAnim is cached
	// for the Idle, Leafs and HeroJump clips played in Start.
	leafsTrans=(Transform)((Transform)Instantiate(leafsPrefab,new Vector3(0.1595413f,0.05441738f,-0.08815417f),Quaternion.Euler(35,0,0))).GetComponent(typeof(Transform));
	leafsAnim=(SmoothMoves.BoneAnimation)leafsTrans.gameObject.GetComponent(typeof(SmoothMoves.BoneAnimation));
	
}




/// <summary>
/// Start runs as a coroutine so the intro can be timed with WaitForSeconds; Update already runs
/// during these waits.
/// </summary>
IEnumerator Start () {
stageProgress=ES2.Load<int>("Stage");

// Clears every leftover PublicPool instance before this stage spawns its own dialogs from that
// pool.
PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();	

screenRatio=gl.screenRatio;

playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
playerCtrl = (PlayerCtrl_Touch)playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch));

// Adds a new Animation component so the two clips can be played by the names "Fall01" and "Jump02"
// during the intro.
playerTrans.gameObject.AddComponent(typeof(Animation));
Animation playerAnim = (Animation)playerTrans.gameObject.GetComponent(typeof(Animation));
playerAnim.AddClip(clip01, "Fall01");
playerAnim.AddClip(clip02, "Jump02");


enemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01"];
enemy01_2Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01_2"];
bigEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigEnemy01"];
enemy04Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy04"];

grassPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["GrassPiece"];

dialogPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Dialog"];



// Camera limits and walls depend on screen ratio. For 3/2 the walls sit at 0.29-0.5285+0.083 =
// -0.1555 and 7.34+0.5285-0.083 = 7.7855. For 4/3 and 16/9 they sit at -0.2385 and 7.8685. For
// 19.5/9 the walls land at the same -0.2385 and 7.8685, but the camera limits are narrowed by
// 0.157 on each side.
if(screenRatio=="3/2"){
cameraCtrl.minPos.x=0.29f;
cameraCtrl.maxPos.x=7.34f;
boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f-0.083f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="4/3"){
cameraCtrl.minPos.x=0.29f;
cameraCtrl.maxPos.x=7.34f;
boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="16/9"){
cameraCtrl.minPos.x=0.29f;
cameraCtrl.maxPos.x=7.34f;
boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.5285f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="19.5/9"){
cameraCtrl.minPos.x=0.447f;
cameraCtrl.maxPos.x=7.183f;
boundryLeft.position=new Vector3(cameraCtrl.minPos.x-0.157f-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(cameraCtrl.maxPos.x+0.157f+0.5285f,boundryRight.position.y,boundryRight.position.z);
// Only the 19.5/9 branch moves the camera itself, placing it at x 0.33.
cameraTrans.position=new Vector3(0.33f,cameraTrans.position.y,cameraTrans.position.z);
}


// Each flag equal to 1 enables its track; any other value leaves it silent.
if(gl.sfxTrigger==1) AudioController.PlayAmbienceSound("Amb",1,0,0);
if(gl.musicTrigger==1) AudioController.PlayMusic("Forest",1,0,0);

// The camera is held still for the intro and re-enabled in both branches below.
cameraCtrl.enable = false;

leafsAnim.Play("Idle");
grassEnemy01.Play("Idle");
grassEnemy02.Play("Idle02");
grassEnemy03.Play("Idle");
grassEnemy04.Play("Idle02");
grassEnemy05.Play("Idle");
grassEnemy06.Play("Idle02");



// Intro timeline, counted from this point: leaves play at 2.1 s, a shake at 2.96 s, the fall at
// 7.86 s, a second shake at 8.81 s, the jump and UI at 10.30 s, and control returns at 11.80 s.
// PlayCutAudio runs alongside on its own clock, and its cues at 8.82 s and 10.31 s line up with
// the second shake and the jump.
if(cutStart){
	UIAnim.Play("UIOut");
	AudioController.Play("ForestAmb");
	StartCoroutine(PlayCutAudio());
	yield return new WaitForSeconds(0.4f);
	yield return new WaitForSeconds(1.7f);
	leafsAnim.Play("Leafs");
	yield return new WaitForSeconds(0.86f);
	cameraCtrl.Shake04();
	yield return new WaitForSeconds(4.9f);
	playerTrans.gameObject.GetComponent<Animation>().Play("Fall01");
	yield return new WaitForSeconds(0.95f);
	cameraCtrl.Shake04();
	yield return new WaitForSeconds(1.49f);
	cameraCtrl.enable = true;
	leafsAnim.Play("HeroJump");
	playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.GetComponent<Animation>().Play("Jump02");
	UIAnim.Play("UIIn");
	yield return new WaitForSeconds(1.5f);
	gl.terrain = true;
	
	// Both branches send the same three messages in the same order. DontRequireReceiver lets a
	// message with no handler pass silently.
	playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
	movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
}
else{
	yield return new WaitForSeconds(0.4f);
	cameraCtrl.enable = true;
	
	playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
	
	playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
	movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
	playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
}
}




/// <summary>
/// The blocks run in order each frame. Each trigger check comes before its wave body, so a wave's
/// setup runs in the same frame it is triggered, and a wave that ends calls Default before the next
/// wave's check.
/// </summary>
void Update () {

if(cut01_start){
	// Fires once, at player x of 2.090335 or more. It hides the finger and arrow renderers, which
	// Default shows again.
	if(playerTrans.position.x >= 2.090335f)
	{
	fingerObj.GetComponent<Renderer>().enabled=false;
	arrowObj.GetComponent<Renderer>().enabled=false;
	PlayCut();
	cut01_start = false;
	}
}


// The limits ease back at 0.8 units per second, and only while movement.x is nonzero. The clamps
// stop overshoot: a gap of 0.8 between minPos.x and its default closes after one second of
// movement.
if(toDefault && playerCtrl.movement.x != 0){
if(cameraCtrl.minPos.x > defaultPosMinX)
cameraCtrl.minPos.x -= Time.deltaTime*0.8f;

if(cameraCtrl.maxPos.x < defaultPosMaxX)
cameraCtrl.maxPos.x += Time.deltaTime*0.8f;

if(cameraCtrl.minPos.x <= defaultPosMinX)
cameraCtrl.minPos.x = defaultPosMinX;

if(cameraCtrl.maxPos.x >= defaultPosMaxX)
cameraCtrl.maxPos.x = defaultPosMaxX;
}




// wave0 can start only while no wave flag is set and its own setup has not run.
if(!wave0 && !wave01 && !wave02 && !wave03 ){
	if(wave0_start){
		if(playerTrans.position.x >= wave0_Trigger.position.x)
		{
		wave0 = true;
		}
	}
}



if(wave0){

	toDefault = false;

	if(wave0_start){
	
	// The walls are placed in local space relative to the trigger: left at trigger-0.519717 and
	// right at trigger+1.044381; 3/2 trims 0.083 from each side. The camera limits are then read
	// back from the walls' world positions, inset by 0.5285, or 0.655 for 19.5/9. For a trigger at
	// 2.0 with world equal to local, 4/3 gives walls at 1.480283 and 3.044381 and camera limits of
	// 2.008783 to 2.515881.
	if(screenRatio=="3/2")
	{
	boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="4/3")
	{
	boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="16/9")
	{
	boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="19.5/9")
	{
	boundryLeft.localPosition = new Vector3(wave0_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave0_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.655f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.655f;
	}
	
	
	
	
	// Centres waveLocation between the walls. With the walls above, (3.044381-1.480283)/2+1.480283
	// = 2.262332. The spawn methods compare the player against this point to pick a side.
	waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
	
	StartCoroutine(SpawnGrassEnemy());
	wave0_start = false;
	}

	// Spawns are checked every 0.3 s. Wave0 adds nothing while totleCount is 0, stops at 10 and
	// keeps enemyCount below 3.
	time += Time.deltaTime;
	if(time >= 0.3f){
		
		if(gl.totleCount > 0 && gl.totleCount < 10 && gl.enemyCount < 3)
		SpawnEnemy_W01();
		
		time = 0;
	}

	// The wave ends when totleCount and killCount both reach 10. Default then resets those two
	// counters to 0, so the next wave counts from zero.
	if(gl.totleCount >= 10 && gl.killCount >= 10)
	{
	wave0 = false;
	Default();
	}
}


if(wave01){

	toDefault = false;

	// wave01 reaches this setup only after Wave01() sets its flag, because Update never checks
	// wave01_Trigger.
	if(wave01_start){
	
	
	if(screenRatio=="3/2")
	{
	boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="4/3")
	{
	boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="16/9")
	{
	boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="19.5/9")
	{
	boundryLeft.localPosition = new Vector3(wave01_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave01_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.655f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.655f;
	}
	
	waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
	
	StartCoroutine(GrassEnemy03());
	wave01_start = false;
	}

	time += Time.deltaTime;
	if(time >= 0.3f){
		// Before GrassEnemy03 sets spEnemy, the cap is 10 total; afterward it is 11. Up to 4
		// enemies may be alive at once.
		if(spEnemy){
			if(gl.totleCount < 11 && gl.enemyCount < 4)
			SpawnEnemy_W01();
		}
		else{
			if(gl.totleCount < 10 && gl.enemyCount < 4)
			SpawnEnemy_W01();
		}
		
		time = 0;
	}

	// The end needs 11 spawned and 11 killed. Without spEnemy, this loop stops spawning at 10.
	if(gl.totleCount >= 11 && gl.killCount >= 11)
	{
	wave01 = false;
	Default();
	}
}



// This check runs only while wave01, wave02 and wave03 are all false.
if(!wave01 && !wave02 && !wave03 ){
	if(wave02_start){
		if(playerTrans.position.x >= wave02_Trigger.position.x)
		{
		wave02 = true;
		}
	}
}


if(wave02){

	toDefault = false;

	if(wave02_start){
	
	
	if(screenRatio=="3/2")
	{
	boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="4/3")
	{
	boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="16/9")
	{
	boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="19.5/9")
	{
	boundryLeft.localPosition = new Vector3(wave02_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave02_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.655f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.655f;
	}
	
	waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
	
	StartCoroutine(SpawnGrassEnemy02());
	wave02_start = false;
	}

	time += Time.deltaTime;
	if(time >= 0.3f){
		
		// While spEnemy is true, one big enemy is also spawned, once both big counters are below
		// 1.
		if(spEnemy){
			if(gl.totleCount < 11 && gl.enemyCount < 3)
			SpawnEnemy_W02();
			
			if(gl.totleCountBig < 1 && gl.enemyCountBig < 1)
			SpawnEnemyBig();
		}
		else{
			if(gl.totleCount < 9 && gl.enemyCount < 3)
			SpawnEnemy_W02();
		}
		
		time = 0;
	}

	// The end also needs the big counters to reach 1. Default does not reset the big counters or
	// enemyCount.
	if(gl.totleCount >= 11 && gl.killCount >= 11 && gl.totleCountBig >= 1 && gl.killCountBig >= 1)
	{
	wave02 = false;
	Default();
	fireMeatEnemyObj.layer=9;
	}
}




// Same guard as the wave02 trigger. Reaching wave03_Trigger starts the last wave.
if(!wave01 && !wave02 && !wave03 ){
	if(wave03_start){
		if(playerTrans.position.x >= wave03_Trigger.position.x)
		{
		wave03 = true;
		}
	}
}


if(wave03){

	toDefault = false;

	if(wave03_start){
	
	
	if(screenRatio=="3/2")
	{
	boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x - 0.519717f + 0.083f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x + 1.044381f - 0.083f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="4/3")
	{
	boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="16/9")
	{
	boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.5285f;
	}
	else if(screenRatio=="19.5/9")
	{
	boundryLeft.localPosition = new Vector3(wave03_Trigger.localPosition.x - 0.519717f, boundryLeft.localPosition.y, boundryLeft.localPosition.z);
	boundryRight.localPosition = new Vector3(wave03_Trigger.localPosition.x + 1.044381f, boundryRight.localPosition.y, boundryRight.localPosition.z);
	cameraCtrl.minPos.x = boundryLeft.position.x + 0.655f;
	cameraCtrl.maxPos.x = boundryRight.position.x -0.655f;
	}
	
	waveLocation.position = new Vector3((boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x, waveLocation.position.y, waveLocation.position.z);
	
	StartCoroutine(GrassEnemy06());
	wave03_start = false;
	}

	time += Time.deltaTime;
	if(time >= 0.3f){
		// A cap of 14 applies when exactly one of spEnemy and passiveEnemy is true; 15 applies
		// when both or neither are. Up to 4 enemies may be alive at once.
		if(spEnemy && !passiveEnemy){
			if(gl.totleCount < 14 && gl.enemyCount < 4)
			SpawnEnemy_W03();
		}
		else if(!spEnemy && passiveEnemy){
			if(gl.totleCount < 14 && gl.enemyCount < 4)
			SpawnEnemy_W03();
		}
		else{
			if(gl.totleCount < 15 && gl.enemyCount < 4)
			SpawnEnemy_W03();
		}
		
		time = 0;
	}

	// Ending wave03 also arms nextStage, so walking to the right end leaves the stage.
	if(gl.totleCount >= 15 && gl.killCount >= 15)
	{
	wave03 = false;
	Default();
	nextStage=true;
	}
}

if(nextStage){
	// Runs once: nextStage is cleared as soon as NextStage starts.
	if(playerTrans.position.x >= 7.773974f){
	StartCoroutine(NextStage());
	nextStage=false;
	}
}


}




/// <summary>
/// Spawns on the wall opposite the player's half of the arena: right wall when the player is at or
/// left of waveLocation, left wall when at or right of it. The seed gives a 50/50 split between
/// Enemy01_2 and Enemy01. z is random between the up and down walls.
/// </summary>
public virtual void SpawnEnemy_W01 (){

float seed = Random.value;

if(playerTrans.position.x <= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

// This second if is not an else: when the player's x equals waveLocation.x exactly, both blocks
// run and two enemies of the same kind spawn, one at each wall.
if(playerTrans.position.x >= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

}







/// <summary>
/// Same side and type selection as SpawnEnemy_W01, including the double spawn when the player
/// stands exactly at waveLocation.x.
/// </summary>
public virtual void SpawnEnemy_W02 (){

float seed = Random.value;

if(playerTrans.position.x <= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

if(playerTrans.position.x >= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

}



/// <summary>
/// Same side and type selection as SpawnEnemy_W01, used by wave03.
/// </summary>
public virtual void SpawnEnemy_W03 (){

float seed = Random.value;

if(playerTrans.position.x <= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

if(playerTrans.position.x >= waveLocation.position.x){
	if(seed < 0.5f)
	enemy01_2Instance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01_2Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
	else
	enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

}







/// <summary>
/// An if/else, so exactly one big enemy spawns per call. A player exactly at waveLocation.x gets it
/// at the right wall.
/// </summary>
public virtual void SpawnEnemyBig (){

if(playerTrans.position.x <= waveLocation.position.x){
enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab,new Vector3(boundryRight.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}
else{
enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigEnemyPrefab,new Vector3(boundryLeft.position.x,0.1981766f,Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
}

}






/// <summary>
/// Starts the fade and saves progress. "Stage" is raised to 8 if lower, and nextLevelName is stored
/// under "LoadLevel". The 0.4 s wait runs before the switch to the "Loading" scene.
/// </summary>
public virtual IEnumerator LoadLevel () {

loadLevel=true;
fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
if(stageProgress < 8)
ES2.Save(8,"Stage");
ES2.Save(nextLevelName,"LoadLevel");

yield return new WaitForSeconds(0.4f);
Application.LoadLevel("Loading");
}


/// <summary>
/// Same fade and 0.4 s wait as LoadLevel, but it saves nothing and reloads the scene named "7".
/// </summary>
public virtual IEnumerator RestartLevel () {

loadLevel=true;
fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
yield return new WaitForSeconds(0.4f);
Application.LoadLevel("7");
}


public virtual void PlayCut () {
cut01.Stop();
cut01.Play();
}


public virtual void StopCut () {
cut01.Stop();
}





/// <summary>
/// The walls snap at once to the full-stage positions Start uses, for example -0.2385 and 7.8685
/// for 4/3. The camera limits are not set here; Update eases them toward defaultPosMinX and
/// defaultPosMaxX through toDefault.
/// </summary>
public virtual void Default () {
spEnemy = false;

fingerObj.GetComponent<Renderer>().enabled=true;
arrowObj.GetComponent<Renderer>().enabled=true;
fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);

toDefault = true;

if(screenRatio=="3/2")
{
defaultPosMinX=0.29f;
defaultPosMaxX=7.34f;
boundryLeft.position=new Vector3(defaultPosMinX-0.5285f+0.083f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(defaultPosMaxX+0.5285f-0.083f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="4/3")
{
defaultPosMinX=0.29f;
defaultPosMaxX=7.34f;
boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="16/9")
{
defaultPosMinX=0.29f;
defaultPosMaxX=7.34f;
boundryLeft.position=new Vector3(defaultPosMinX-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(defaultPosMaxX+0.5285f,boundryRight.position.y,boundryRight.position.z);
}
else if(screenRatio=="19.5/9")
{
defaultPosMinX=0.447f;
defaultPosMaxX=7.183f;
boundryLeft.position=new Vector3(defaultPosMinX-0.157f-0.5285f,boundryLeft.position.y,boundryLeft.position.z);
boundryRight.position=new Vector3(defaultPosMaxX+0.157f+0.5285f,boundryRight.position.y,boundryRight.position.z);
}

// Only these two counters are reset; enemyCount and the big-enemy counters keep their values.
gl.totleCount = 0;
gl.killCount = 0;

}

public virtual void Wave01 () {
wave01 = true;
}

public virtual void Wave02 () {
wave02 = true;
}



/// <summary>
/// Sends the player to x 2.50834 at the y and z it spawned with in Awake.
/// </summary>
public virtual void PlayerAutoMove01 (){
playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(2.50834f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
}




/// <summary>
/// Locks the pad and sends the player toward x 99, well past the right wall. After 1 s, LoadLevel
/// adds its own 0.4 s, so the scene changes about 1.4 s after the player reaches the exit.
/// </summary>
public virtual IEnumerator NextStage () {

// Unlike the other messages in this file, CtrlFalse is sent without DontRequireReceiver.
movePad.SendMessage("CtrlFalse");
playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
yield return new WaitForSeconds((float)1);

StartCoroutine(LoadLevel());
}




/// <summary>
/// Frees the camera from its clamp and offset and points it at cameraPoint01 with smooth 3.
/// </summary>
public virtual void ChangeCameraTarget01 () {
cameraCtrl.clamp = false;
cameraCtrl.enableOffset = false;
cameraCtrl.smooth = 3;
cameraCtrl.targetTrans = cameraPoint01;
}


/// <summary>
/// Target, clamp and offset are restored at once, but smooth only returns to 5 after 1 s.
/// </summary>
public virtual IEnumerator RecoverCameraTarget () {
cameraCtrl.targetTrans = playerTrans;
cameraCtrl.clamp = true;
cameraCtrl.enableOffset = true;
yield return new WaitForSeconds((float)1);
cameraCtrl.smooth = 5;
}


public virtual void UIIn () {
UIAnim.Play("UIIn");
}


public virtual void UIOut () {
UIAnim.Play("UIOut");
}


public virtual void CtrlTrue () {
movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
}


public virtual void CtrlFalse () {
movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
}




/// <summary>
/// Replaces the cut-sequence enemy with a pooled Enemy01 at the same position and hides the cut
/// enemy's "EnemyAnim" renderer. If that child is missing, Find returns null and the cast line
/// throws.
/// </summary>
public virtual void SwitchEnemy01 () {
cutEnemy01.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,cutEnemy01Trans.position,Quaternion.identity);
((Renderer)cutEnemy01.transform.Find("EnemyAnim").GetComponent(typeof(Renderer))).enabled = false;
}


public virtual void SwitchEnemy02 () {
cutEnemy02.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab,cutEnemy02Trans.position,Quaternion.identity);
((Renderer)cutEnemy02.transform.Find("EnemyAnim").GetComponent(typeof(Renderer))).enabled = false;

if(gl.canDialog){
dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,enemyInstance.position+new Vector3(-0.151249f,0.146823f,0.0635786f),Quaternion.Euler(35,0,0),enemyInstance);
dialogInstance.SendMessage("Msg",26,SendMessageOptions.DontRequireReceiver);
PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,1.4f);
}
}


/// <summary>
/// After this runs, cutBlackKnight and cutEnemyBig are null, so a second call would throw on the
/// first SendMessage. It must be called at most once.
/// </summary>
public virtual void HideCutEnemy () {
cutBlackKnight.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
cutEnemyBig.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
((Renderer)cutBlackKnight.transform.Find("BlackKnight").GetComponent(typeof(Renderer))).enabled = false;
((Renderer)cutEnemyBig.transform.Find("BigEnemy").GetComponent(typeof(Renderer))).enabled = false;
cutBlackKnight = null;
cutEnemyBig  = null;
}


public virtual void BlackKnightMarvelSFX () {
AudioController.Play("EnemyMarvel");
}


public virtual void BlackKnightOrderSFX () {
AudioController.Play("EnemyOrder");
}


public virtual void BigEnemyMarvelSFX () {
AudioController.Play("BigEnemyMarvel");
}


public virtual void EnemyMarvelSFX () {
AudioController.Play("EnemyMarvel02");
}


public virtual void BlackKnightFlySFX () {
AudioController.Play("EnemyFly");
}


public virtual void EnemyRoarSFX () {
AudioController.Play("EnemyRoar");
}


/// <summary>
/// Cues counted from the call: CutFall at 0.4 s, CutLeafsIn at 2.95 s, CutLeafsOut at 4.57 s,
/// CutFall at 6.07 s, three cues together at 8.82 s, and CutLeafsOut at 10.31 s.
/// </summary>
public virtual IEnumerator PlayCutAudio () {
yield return new WaitForSeconds(0.4f);
AudioController.Play("CutFall");
yield return new WaitForSeconds(2.55f);
AudioController.Play("CutLeafsIn");
yield return new WaitForSeconds(1.62f);
AudioController.Play("CutLeafsOut");
yield return new WaitForSeconds(1.5f);
AudioController.Play("CutFall");
yield return new WaitForSeconds(2.75f);
AudioController.Play("CutLeafsIn");
AudioController.Play("CutFallDown");
AudioController.Play("CutPigCall");
yield return new WaitForSeconds(1.49f);
AudioController.Play("CutLeafsOut");
}




/// <summary>
/// The grass enemy plays Look. 1.16 s later come a sound and dialog 23, and at 3.4 s it plays Jump
/// and a pooled Enemy04 spawns at its x and z with y 0.4329335. This variant flips left and does
/// not set spEnemy.
/// </summary>
public virtual IEnumerator GrassEnemy () {
grassEnemy01.Play("Look");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
Dialog23();
yield return new WaitForSeconds(2.24f);
grassEnemy01.Play("Jump");

Transform trans = (Transform)grassEnemy01.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

// The tiny wait makes FlipL and JumpAir arrive at least one frame after Spawn.
yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
}



/// <summary>
/// Same timeline as GrassEnemy, but with dialog 75 and a right flip, and it sets spEnemy at 3.4 s.
/// </summary>
public virtual IEnumerator GrassEnemy02 () {
grassEnemy02.Play("Look02");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
Dialog75();
yield return new WaitForSeconds(2.24f);
grassEnemy02.Play("Jump02");

Transform trans = (Transform)grassEnemy02.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
spEnemy = true;
}



/// <summary>
/// Runs GrassEnemy and, 1 s later, GrassEnemy02, so the two jumps come 3.4 s and 4.4 s after wave0
/// starts.
/// </summary>
public virtual IEnumerator SpawnGrassEnemy () {
StartCoroutine(GrassEnemy());
yield return new WaitForSeconds((float)1);
StartCoroutine(GrassEnemy02());
}




/// <summary>
/// Same timeline without a dialog. Setting spEnemy at 3.4 s raises wave01's cap from 10 to 11.
/// </summary>
public virtual IEnumerator GrassEnemy03 () {
grassEnemy03.Play("Look");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
yield return new WaitForSeconds(2.24f);
grassEnemy03.Play("Jump");

Transform trans = (Transform)grassEnemy03.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
spEnemy = true;
}



/// <summary>
/// Same timeline without a dialog. It flips right and leaves spEnemy untouched.
/// </summary>
public virtual IEnumerator GrassEnemy04 () {
grassEnemy04.Play("Look02");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
yield return new WaitForSeconds(2.24f);
grassEnemy04.Play("Jump02");

Transform trans = (Transform)grassEnemy04.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
}





/// <summary>
/// Same timeline, flipping left. Setting spEnemy here, 4.4 s into wave02, unlocks the big enemy and
/// the cap of 11.
/// </summary>
public virtual IEnumerator GrassEnemy05 () {
grassEnemy05.Play("Look");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
yield return new WaitForSeconds(2.24f);
grassEnemy05.Play("Jump");

Transform trans = (Transform)grassEnemy05.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
spEnemy = true;
}



/// <summary>
/// GrassEnemy04 starts at once and GrassEnemy05 1 s later.
/// </summary>
public virtual IEnumerator SpawnGrassEnemy02 () {
StartCoroutine(GrassEnemy04());
yield return new WaitForSeconds((float)1);
StartCoroutine(GrassEnemy05());
}




/// <summary>
/// Wave03's single grass enemy. Its spEnemy change at 3.4 s switches wave03's cap between 14 and
/// 15, depending on passiveEnemy.
/// </summary>
public virtual IEnumerator GrassEnemy06 () {
grassEnemy06.Play("Look02");
yield return new WaitForSeconds(1.16f);
AudioController.Play("CutLeafsOut");
yield return new WaitForSeconds(2.24f);
grassEnemy06.Play("Jump02");

Transform trans = (Transform)grassEnemy06.gameObject.GetComponent(typeof(Transform));

enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy04Prefab,new Vector3(trans.position.x,0.4329335f,trans.position.z),Quaternion.identity);

AudioController.Play("HitGrass");

yield return new WaitForSeconds(1*0.001f);
enemyInstance.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
enemyInstance.SendMessage("JumpAir",SendMessageOptions.DontRequireReceiver);
spEnemy = true;
}



public virtual void PassiveEnemy () {
passiveEnemy = true;
}




/// <summary>
/// Drops these references when the component is destroyed; nothing here reads them afterward.
/// </summary>
public virtual void OnDestroy () {
playerPrefabObj=null;
playerPrefab=null;
	
arrowObj=null;
fingerObj=null;
fadeObj=null;

cut01=null;

leafsAnim=null;

grassEnemy01=null;
grassEnemy02=null;
grassEnemy03=null;
grassEnemy04=null;
grassEnemy05=null;
grassEnemy06=null;

cutBlackKnight=null;
cutEnemyBig=null;
cutEnemy01=null;
cutEnemy02=null;
}




/// <summary>
/// Each Dialog method spawns the shared dialog prefab only while gl.canDialog is set, sends the
/// message number and zoom side, and schedules its return to the pool. The lifetimes are 2.1 s for
/// 23, 75 and 25, 1.7 s for 24 and 0.96 s for 26.
/// </summary>
public virtual void Dialog23 () {
	
	if(gl.canDialog){
	dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.9896f,0.2754f,0.0593f),Quaternion.Euler(35,0,0));
	dialogInstance.SendMessage("Msg",23,SendMessageOptions.DontRequireReceiver);
	dialogInstance.SendMessage("ZoomL",SendMessageOptions.DontRequireReceiver);
	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2.1f);
	}

}



public virtual void Dialog75 () {
	
	if(gl.canDialog){
	dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.368f,0.2754f,0.0593f),Quaternion.Euler(35,0,0));
	dialogInstance.SendMessage("Msg",75,SendMessageOptions.DontRequireReceiver);
	dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2.1f);
	}

}



public virtual void Dialog24 () {
	
	if(gl.canDialog){
	dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(3.815845f,0.3440008f,-0.3043872f),Quaternion.Euler(35,0,0));
	dialogInstance.SendMessage("Msg",24,SendMessageOptions.DontRequireReceiver);
	dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,1.7f);
	}

}



public virtual void Dialog25 () {
	
	if(gl.canDialog){
	dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(3.815845f,0.3440008f,-0.3043872f),Quaternion.Euler(35,0,0));
	dialogInstance.SendMessage("Msg",25,SendMessageOptions.DontRequireReceiver);
	dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2.1f);
	}

}



public virtual void Dialog26 () {
	
	if(gl.canDialog){
	// Unlike the fixed-position dialogs, this one is parented to cutEnemy02 so it moves with that
	// enemy.
	dialogInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,cutEnemy02.transform.position+new Vector3(-0.151249f,0.146823f,0.0635786f),Quaternion.Euler(35,0,0),cutEnemy02.transform);
	dialogInstance.SendMessage("Msg",26,SendMessageOptions.DontRequireReceiver);
	dialogInstance.SendMessage("ZoomR",SendMessageOptions.DontRequireReceiver);
	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(dialogInstance,0.96f);
	}

}






}
