/*
 * Runs one boss stage from start to finish. Awake loads the player prefab that matches gl.outfit,
 * caches scene objects found by tag or name, and spawns the player. Start reads saved progress,
 * fits the camera limits and side boundaries to the screen ratio, then either plays the intro
 * sequencer or hands control to the player. Update polls shared counters: a 30-second laser timer,
 * breakJoint (raised by BreakJoint) reaching 4 to fire the KO and ending sequence once, timed wave
 * and enemy spawns, easing of the camera limits after Default or Default02, and ship creak sounds.
 * Many public methods and coroutines here, such as the knight, camera and sound steps, are not
 * called inside this class.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using WellFired;

[System.Serializable]
public class Stage40Flow : MonoBehaviour {
	
	/// <summary>
	/// Copied from gl.screenRatio in Start and compared with "3/2", "4/3", "16/9" and "19.5/9"; any
	/// other value leaves the camera limits and boundaries as they were.
	/// </summary>
	string screenRatio;
	public string nextLevelName;
	
	public bool cutStart;
	bool nextStage;
	
	bool cut01_start = true;
	
	Animation UIAnim;
	public GameObject arrowObj;
	public GameObject fingerObj;
	
	public GameObject fadeObj;
	
	GameObject playerPrefabObj;
	Transform playerPrefab;
	Transform playerTrans;
	PlayerCtrl_Touch playerCtrl;
	
	Transform enemyPrefab;
	Transform enemyInstance;
	
	Transform marvelPrefab;
	Transform marvelInstance;
	
	CameraCtrl cameraCtrl;
	
	GameLogic gl;
	ScorePanel scorePanel;
	
	MovePad movePad;
	
	bool enemySpawn;
	float enemyTime;
	/// <summary>
	/// The first spawn check comes after 2 seconds; after each check Update rolls a new interval.
	/// </summary>
	float enemyTimeInterval = 2;
	
	Transform boundryLeft;
	Transform boundryRight;
	Transform boundryUp;
	Transform boundryDown;
	Transform boundry01;
	Transform boundry02;
	
	public Transform waveLocation;
	
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	
	public USSequencer cut01;
	public USSequencer cut02;
	
	public Transform cameraPoint01;
	
	/// <summary>
	/// Set by Default or Default02; from then on Update widens cameraCtrl's limits toward
	/// defaultPosMinX/defaultPosMaxX.
	/// </summary>
	bool toDefault;
	float defaultPosMinX;
	float defaultPosMaxX;
	
	public Camera mainCamera;
	public Color bgColor01;
	public Color bgColor02;
	public iTween.EaseType bgEasetype;
	
	public Animation cameraAnim;
	
	public GameObject knight;
	public SmoothMoves.BoneAnimation knightAnim;
	
	public GameObject princess;
	public SmoothMoves.BoneAnimation princessAnim;
	
	public SeaMonsterHeadCtrl bossHeadCtrl;
	
	public bool cut;
	
	public GameObject fg;
	public GameObject breakShip01;
	public GameObject breakShip02;
	public GameObject ship02;
	
	public Animation bgAnim;
	
	public Renderer finalTentRender_L;
	public Renderer finalTentRender_R;
	
	public Animation finalTentAnim_L;
	public Animation finalTentAnim_R;
	
	public Transform bossBarTrans;
	
	/// <summary>
	/// Counts BreakJoint calls: at 2 the tentacle trophy can be awarded, at 4 Update starts the KO
	/// and ending.
	/// </summary>
	int breakJoint;
	
	AudioController thisAudio;
	
	bool laser;
	/// <summary>
	/// Grows only while laser is false and fires the boss laser once it reaches 30 seconds.
	/// </summary>
	float laserYieldTime;
	
	/// <summary>
	/// Both start at 0, so the first creak sound plays on the first Update.
	/// </summary>
	float creakTime;
	float creakTimeItv;
	
	bool loadLevel;
	
	/// <summary>
	/// Read from the "Stage" key in Start so that stage 41 is saved only when the stored value is
	/// lower, never lowering progress.
	/// </summary>
	int stageProgress;
	
	Transform wavePrefab;
	Transform waveInstance;
	float waveTime;
	/// <summary>
	/// Counts spawned wave pairs; canWave turns off once it reaches waveMax.
	/// </summary>
	int waveNum;
	bool canWave;
	public float waveInterval;
	public int waveMax;
	AudioObject waveSfx;
	
	/// <summary>
	/// Cached copy of the "TentTrophy" key so BreakJoint does not award that trophy twice.
	/// </summary>
	int tentTrophy;
	
	/// <summary>
	/// Gates the laser timer and the KO check in Update; cleared when the KO fires so the ending
	/// runs only once.
	/// </summary>
	bool canCut02 = true;
	
	public GameObject KOObj;
	public Animation KOAnim;
	public Renderer text01Render;
	public Renderer text02Render;
	public Transform text01Trans;
	public Transform text02Trans;
	
	public Renderer flashRender;
	public tk2dSprite flashSprite;
	
	public Transform KOBGTrans;
	
	/// <summary>
	/// Vector3 is a struct, so position is copied, changed and written back; assigning
	/// trans.position.x directly does not compile.
	/// </summary>
	void SetPosX(Transform trans, float x){
		Vector3 pos = trans.position;
		pos.x = x;
		trans.position = pos;
	}
	
	public void Awake () {
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)) as AudioController;
		
		gl = GetComponent(typeof(GameLogic)) as GameLogic;
		
		// Outfit 0 loads the default player; any other value builds the path from the number, e.g.
		// outfit 3 loads "Players/Outfit/Player_O3".
		if(gl.outfit == 0)
			playerPrefabObj = Resources.Load("Players/Player") as GameObject;
		else
			playerPrefabObj = Resources.Load("Players/Outfit/Player_O"+gl.outfit) as GameObject;
		
		playerPrefab = playerPrefabObj.GetComponent(typeof(Transform)) as Transform;
		
		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl;
		
		movePad = GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad;
		
		UIAnim = GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation)) as Animation;
		
		scorePanel = GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel)) as ScorePanel;
		
		boundryLeft = GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)) as Transform;
		boundryRight = GameObject.Find("BoundryRight").GetComponent(typeof(Transform)) as Transform;
		boundryUp = GameObject.Find("BoundryUp").GetComponent(typeof(Transform)) as Transform;
		boundryDown = GameObject.Find("BoundryDown").GetComponent(typeof(Transform)) as Transform;
		boundry01 = GameObject.Find("Boundry01").GetComponent(typeof(Transform)) as Transform;
		boundry02 = GameObject.Find("Boundry02").GetComponent(typeof(Transform)) as Transform;
		
		// Spawning the player in Awake lets Start find the instance by the "Player" tag.
		Instantiate(playerPrefab,new Vector3(0.5026252f,0.1981766f,-0.4509425f),Quaternion.identity);
	}
	
	public IEnumerator Start () {
		stageProgress = ES2.Load<int>("Stage");
		
		if(ES2.Exists("TentTrophy"))
			tentTrophy = ES2.Load<int>("TentTrophy");
		else
			tentTrophy = 0;
		
		cameraAnim.Play("CameraWave");
		
		screenRatio = gl.screenRatio;
		playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		playerCtrl = playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Octopus"];
		
		marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		wavePrefab = PoolManager.Pools["GamePool"].prefabs["Wave"];
		
		// Side boundaries sit 0.5285 outside the camera limits. For 3/2 they also move 0.083
		// inward: left 0.45-0.5285+0.083 = 0.0045, right 1.7655. For 19.5/9 they move 0.157
		// outward from the narrower limits: 0.607-0.157-0.5285 = -0.0785, the same as 4/3 and
		// 16/9.
		if(screenRatio == "3/2"){
			cameraCtrl.minPos.x = 0.45f;
			cameraCtrl.maxPos.x = 1.32f;
			
			SetPosX(boundryLeft, cameraCtrl.minPos.x - 0.5285f  +0.083f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x + 0.5285f -0.083f);
		}
		else if(screenRatio == "4/3"){
			cameraCtrl.minPos.x = 0.45f;
			cameraCtrl.maxPos.x = 1.32f;
			
			SetPosX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			cameraCtrl.minPos.x = 0.45f;
			cameraCtrl.maxPos.x = 1.32f;
			
			SetPosX(boundryLeft, cameraCtrl.minPos.x - 0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			cameraCtrl.minPos.x = 0.607f;
			cameraCtrl.maxPos.x = 1.163f;
			
			SetPosX(boundryLeft, cameraCtrl.minPos.x - 0.157f - 0.5285f);
			SetPosX(boundryRight, cameraCtrl.maxPos.x + 0.157f + 0.5285f);
		}
		
		
		// Music and ambience play only when the matching trigger equals 1.
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic("Boss",1,0,0);
		if(gl.sfxTrigger == 1)
			AudioController.PlayAmbienceSound("Amb",1,0,0);
		
		
		// The camera stays disabled and the final tentacles hidden while the UI slides out for 0.4
		// seconds.
		cameraCtrl.enable = false;
		finalTentRender_L.enabled = false;
		finalTentRender_R.enabled = false;
		
		UIAnim.Play("UIOut");
		
		yield return new WaitForSeconds(0.4f);
		cameraCtrl.enable = true;
		
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
		
		PlayerAutoMove01();
		
		// With cut set, the sequencer plays the intro; without it, CtrlTrue gives control at once
		// and the boss shows its test tentacle.
		if(cut)
			PlayCut();
		else{
			StartCoroutine(CtrlTrue());
			bossHeadCtrl.ShowTestTent();
		}
			
			// Runs one second later on either branch, clearing the player's cutscene state.
			yield return new WaitForSeconds(1);
		playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
	}
	
	public void Update () {		
		// Each frame while the boss fight is on, the laser timer runs and the fourth broken joint
		// is checked.
		if(canCut02){
			if(!laser)
				laserYieldTime += Time.deltaTime;
			if(laserYieldTime >= 30){
				laser = true;
				laserYieldTime = 0;
				if(!bossHeadCtrl.canLaser)
					bossHeadCtrl.canLaser = true;
			}
			
			// Runs once, since canCut02 is cleared at the end. It stops the laser, moves the
			// player to layer 14, saves progress, starts the KO effect, trophy check and ending
			// sequencer, and totals the score.
			if(breakJoint >=  4){
				if(bossHeadCtrl.canLaser)
					bossHeadCtrl.canLaser = false;
				
				playerCtrl.gameObject.layer = 14;
				
				SaveStageProgress();
				bossHeadCtrl.HideLaser();
				StartCoroutine(KOBG());
				AudioController.Play("KO");
				
				StartCoroutine(BossTrophy());
				
				PlayCut02();
				scorePanel.bossIndex = 3;
				scorePanel.TotleScore();
				canCut02 = false;
			}
		}
		
		if(canWave)
			SpawnWave();
		
		// Limits widen only while the player moves horizontally, at 0.8 units per second, then
		// clamp. Example for 4/3: min goes 0.45 to 0.25 in 0.25 s of movement, max goes 1.32 to
		// 3.31 in about 2.5 s.
		if(toDefault){
			if(playerCtrl.movement.x != 0){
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
		
		// The timer resets after every check even when no enemy spawns. Spawning needs fewer than
		// 50 in gl.totleCount and fewer than 3 in gl.enemyCount. The spawner turns off once both
		// totleCount and killCount reach 50.
		if(enemySpawn){
			enemyTime += Time.deltaTime;
			if(enemyTime >= enemyTimeInterval){
				if(gl.totleCount < 50 && gl.enemyCount < 3){
					SpawnEnemy();
				}
				enemyTime = 0;
				// The int overload excludes the maximum, so the next interval is 2, 3 or 4
				// seconds.
				enemyTimeInterval = Random.Range(2,5);
			}
			
			if(gl.totleCount >= 50 && gl.killCount >= 50)
				enemySpawn = false;
		}
		
		ShipCreak();
	}
	
	public void ShipCreak(){
		creakTime += Time.deltaTime;
		
		if(creakTime >= creakTimeItv){
			creakTime = 0;
			
			AudioController.Play("ShipCreak");
			
			// The float overload gives any value from 3.5 to 5 seconds.
			creakTimeItv = Random.Range(3.5f,5);
		}
	}
	
	/// <summary>
	/// Waits 1.5 seconds of scaled time, so it runs slower during KOBG's slow motion. The trophy is
	/// saved and shown only if props were not used and the "SeaMonsterBossTrophy" key is not
	/// already 1.
	/// </summary>
	public IEnumerator BossTrophy(){
		yield return new WaitForSeconds(1.5f);
		if(!gl.usedProps){
			int x;
			if(ES2.Exists("SeaMonsterBossTrophy"))
				x = ES2.Load<int>("SeaMonsterBossTrophy");
			else
				x = 0;
			
			if(x != 1){
				ES2.Save(1, "SeaMonsterBossTrophy");
				gl.ShowTrophyHint(43);
			}
		}
	}
	
	/// <summary>
	/// Enemies take a random x between 0.588 and 1.173, the player's spawn height, and a random z
	/// between the BoundryUp and BoundryDown transforms.
	/// </summary>
	public void SpawnEnemy(){
		if(playerTrans.position.x <= waveLocation.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab,new Vector3(Random.Range(0.588f, 1.173f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		if(playerTrans.position.x >= waveLocation.position.x)
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab,new Vector3(Random.Range(0.588f, 1.173f), 0.1981766f, Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
	}
	
	/// <summary>
	/// Fades out, marks the section done and raises "Stage" to at least 41, then picks a bonus
	/// scene. The choice alternates: with no saved key Random.Range(1,3) gives 1 or 2. If it reads
	/// 1, it saves 2 and "Bonus2"; the next run reads 2 and saves 1 and "Bonus1".
	/// </summary>
	public IEnumerator LoadLevel(){
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		if(!ES2.Exists("Section10Done"))
			ES2.Save(1, "Section10Done");
		
		if(stageProgress < 41)
			ES2.Save(41, "Stage");
		
		int bonusLevel;
		
		if(!ES2.Exists("BonusLevel"))
			bonusLevel = Random.Range(1,3);
		else
			bonusLevel = ES2.Load<int>("BonusLevel");
			
		if(bonusLevel == 1){
			ES2.Save(2, "BonusLevel");
			ES2.Save("Bonus2", "LoadLevel");
		}else{
			ES2.Save(1, "BonusLevel");
			ES2.Save("Bonus1", "LoadLevel");
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// PublicPool is emptied after the fade and before the "Loading" scene loads.
		PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}
	
	public void SaveStageProgress(){
		if(stageProgress < 41)
			ES2.Save(41, "Stage");
	}
	
	/// <summary>
	/// Like LoadLevel but saves nothing and reloads scene "40".
	/// </summary>
	public IEnumerator RestartLevel(){
		loadLevel = true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.3f);
		PoolManager.Pools["PublicPool"].DespawnAll();
		
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("40");
	}
	
	public void PlayCut(){
		// Stopping first means Play starts from a stopped sequencer even if the intro is already
		// running.
		cut01.Stop();
		cut01.Play();
	}
	
	public void StopCut(){
		cut01.Stop();
	}
	
	/// <summary>
	/// Boundaries move at once, while the camera limits ease out in Update. Example for 4/3: left
	/// 0.25-0.5285 = -0.2785, right 3.31+0.5285 = 3.8385. The counters reset to zero because
	/// Update's 50-enemy checks read them.
	/// </summary>
	public void Default(){
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled = true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if(screenRatio == "4/3"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 3.31f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			defaultPosMinX = 0.407f;
			defaultPosMaxX = 3.153f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	/// <summary>
	/// Same as Default with a wider right limit, 7.05 (6.893 on 19.5/9), so the right boundary for
	/// 4/3 is 7.05+0.5285 = 7.5785.
	/// </summary>
	public void Default02(){
		(fingerObj.GetComponent(typeof(Renderer)) as Renderer).enabled = true;
		(arrowObj.GetComponent(typeof(Renderer)) as Renderer).enabled = true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if(screenRatio == "3/2"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f + 0.083f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f - 0.083f);
		}
		else if(screenRatio == "4/3"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "16/9"){
			defaultPosMinX = 0.25f;
			defaultPosMaxX = 7.05f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.5285f);
		}
		else if(screenRatio == "19.5/9"){
			defaultPosMinX = 0.407f;
			defaultPosMaxX = 6.893f;
			
			SetPosX(boundryLeft, defaultPosMinX - 0.157f - 0.5285f);
			SetPosX(boundryRight, defaultPosMaxX + 0.157f + 0.5285f);
		}
		
		gl.totleCount = 0;
		gl.killCount = 0;
	}
	
	public void PlayerAutoMove01(){
		// Sends the player to a fixed point, then sets its facing flag to false.
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.630f,0.1981766f,-0.1875096f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Removes control and sends the player toward x = 99 at its current depth. It saves HP, then
	/// loads the next level after one second.
	/// </summary>
	public IEnumerator NextStage(){
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(99,0.1981766f,playerTrans.position.z), SendMessageOptions.DontRequireReceiver);
		
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Points the camera at cameraPoint01 with clamping and offset off; RecoverCameraTarget undoes
	/// this and returns smooth to 5 one second later.
	/// </summary>
	public void ChangeCameraTarget01(){
		cameraCtrl.clamp = false;
		cameraCtrl.enableOffset = false;
		cameraCtrl.smooth = 4;
		cameraCtrl.targetTrans = cameraPoint01;
	}
	
	public void RecoverTarget01Pos(){
		cameraPoint01.localPosition = new Vector3(1.099506f,0,-0.1890753f);
	}
	
	public void ChangeTarget01Pos(){
		cameraPoint01.localPosition = new Vector3(0.8794986f,0,0.3689115f);
	}
	
	public IEnumerator RecoverCameraTarget(){
		cameraCtrl.targetTrans = playerTrans;
		cameraCtrl.clamp = true;
		cameraCtrl.enableOffset = true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth = 5;
	}
	
	public void UIIn(){
		UIAnim.Play("UIIn");
	}
	
	public void UIOut(){
		UIAnim.Play("UIOut");
	}
	
	/// <summary>
	/// The UI and boss bar appear first, control returns after 0.5 s, and enemy spawning starts 1.5
	/// s after that.
	/// </summary>
	public IEnumerator CtrlTrue(){
		UIAnim.Play("UIIn");
		BossBarIn();
		
		yield return new WaitForSeconds(0.5f);
		movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.5f);
		enemySpawn = true;
	}
	
	public void CtrlFalse(){
		movePad.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
	}
	
	public void BossBarIn(){
		// Only 4/3 changes the bar's scale; other ratios keep the scale it already has.
		if(screenRatio == "4/3"){
			bossBarTrans.localScale = new Vector3(0.226f,0.226f,0.226f);
			bossBarTrans.position = new Vector3(0.45f,3.759f,0.031f);
		}else
			bossBarTrans.position = new Vector3(0.647f,3.726f,0.031f);
	}
	
	public void BossBarOut(){
		// Moves the bar 10 units up; repeated calls add up, and BossBarIn sets an absolute
		// position again.
		bossBarTrans.position = bossBarTrans.position + new Vector3(0,10,0);
	}
	
	public void KnightIdle(){
		knightAnim.Stop();
		knightAnim.Play("Idle");
	}
	
	public void KnightLaugh(){
		knightAnim.Stop();
		knightAnim.Play("Laugh");
		AudioController.Play("Laugh1");
	}
	
	public IEnumerator KnightMagicR(){
		knightAnim.Stop();
		knightAnim.Play("MagicR");
		AudioController.Play("Eye");
		// The second sound plays 1.43 seconds after the animation starts.
		yield return new WaitForSeconds(1.43f);
		AudioController.Play("MagicR");
	}
	
	public void KnightMagic(){
		knightAnim.Stop();
		knightAnim.Play("Magic");
		AudioController.Play("Magic");
	}
	
	public IEnumerator KnightScarf(){
		knightAnim.Stop();
		princessAnim.Stop();
		knightAnim.Play("Scarf");
		princessAnim.Play("Flash");
		AudioController.Play("Scarf");
		
		yield return new WaitForSeconds(0.83f);
		
		AudioController.Play("Wink");
		AudioController.Play("Laugh2");
		
		// Knight and princess are deactivated 1.3 seconds after the scarf animation starts.
		yield return new WaitForSeconds(0.47f);
		knight.SetActiveRecursively(false);
		princess.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Called every frame from Update while canWave is set. Each interval it spawns a left and
	/// right wave, tilted 35 degrees about x, at fixed points. Example: waveInterval 2 and waveMax
	/// 3 give pairs at 2, 4 and 6 seconds, then stop.
	/// </summary>
	public void SpawnWave(){
		waveTime += Time.deltaTime;
		
		if(waveTime >= waveInterval){
			waveInstance = PoolManager.Pools["GamePool"].Spawn(wavePrefab, new Vector3(0.54f,0.02112401f,0.297528f), Quaternion.Euler(35,0,0));
			waveInstance.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
			
			waveInstance = PoolManager.Pools["GamePool"].Spawn(wavePrefab, new Vector3(1.22f,0.02112401f,0.297528f), Quaternion.Euler(35,0,0));
			waveInstance.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
			
			waveNum ++;
			waveTime = 0;
			
			if(waveNum >= waveMax)
				canWave = false;
		}
	}
	
	public void StartWave(){
		canWave = true;
		
		StartCoroutine(BossStartSfx());
	}
	
	/// <summary>
	/// Plays a roar and four attacks 1.5 s apart, then after 2 more seconds fades the wave loop
	/// over 2 s, 8 seconds after it began.
	/// </summary>
	public IEnumerator BossStartSfx(){
		waveSfx = AudioController.Play("Wave1");
		
		AudioController.Play("BossRoar");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
		yield return new WaitForSeconds(2);
		
		if(waveSfx != null)
			waveSfx.FadeOut(2);
		
		waveSfx = null;
	}
	
	public void BreakJoint(){
		breakJoint ++;
		
		// The trophy needs at least two broken joints, no health item used and no hurt taken.
		// tentTrophy is set before saving so it never repeats.
		if(breakJoint >= 2 && !gl.usedHealth && !gl.getHurt && tentTrophy != 1){
			tentTrophy = 1;
			ES2.Save(1, "TentTrophy");
			gl.ShowTrophyHint(12);
		}
	}
	
	public void PlayCut02(){
		cut02.Play();
	}
	
	public IEnumerator EndCutSfx1(){
		AudioController.Play("BossRoar");
		AudioController.Play("BossAttackR");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("BossAttackR");
	}
	
	public void EndCutSfx2(){
		AudioController.Play("BossRoar");
		AudioController.Play("BossDead");
		AudioController.Play("Crash");
		AudioController.Play("Wave2");
	}
	
	public void CameraZoomOut(){
		cameraAnim.CrossFade("CameraZoomOut",0.3f);
		
		// iTween moves the colour from bgColor01 to bgColor02 over 1 second, calling UpdateBgColor
		// on each step.
		iTween.ValueTo(this.gameObject, new Hashtable{{"from",bgColor01}, {"to",bgColor02}, {"time",1}, {"onupdate","UpdateBgColor"}, {"easetype",bgEasetype}});
	}
	
	public void UpdateBgColor(Color newColor){
		mainCamera.backgroundColor = newColor;
	}
	
	/// <summary>
	/// Swaps the intact ship for broken pieces and shows the final tentacles. After 0.3 s it drops
	/// the ship, frees the camera's y limit and sends the player and enemies falling to ground
	/// height -2. The score panel opens 4.5 s later.
	/// </summary>
	public IEnumerator PlayerFall(){
		gl.DeadFlash();
		cameraCtrl.ShakeMonsterCall();
		
		fg.SetActiveRecursively(false);
		breakShip01.SetActiveRecursively(true);
		breakShip02.SetActiveRecursively(true);
		ship02.SetActiveRecursively(false);
		
		ShowFinalTent();
		
		yield return new WaitForSeconds(0.3f);
		
		bgAnim.Play("ShipFall");
		
		cameraCtrl.DontLimitPosY();
		
		playerCtrl.gameObject.SendMessage("TerrainCtrlFalse", SendMessageOptions.DontRequireReceiver);
		StartCoroutine(playerCtrl.JumpFall());
		playerCtrl.groundHeight = -2;
		
		gl.EnemyFall();
		
		yield return new WaitForSeconds(4.5f);
		StartCoroutine(scorePanel.ScorePanelStart_Black());
	}
	
	public void DespawnPublicPool(){
		PoolManager.Pools["PublicPool"].DespawnAll();
	}
	
	public void ShowFinalTent(){
		StartCoroutine(FinalTentL());
		StartCoroutine(FinalTentR());
	}
	
	/// <summary>
	/// Shows at triple speed and cross-fades to Idle02 one second later; the renderer was hidden in
	/// Start.
	/// </summary>
	public IEnumerator FinalTentL(){		
		finalTentAnim_L["Show"].speed = 3;
		finalTentAnim_L.Play("Show");
		finalTentRender_L.enabled = true;
		
		yield return new WaitForSeconds(1);
		finalTentAnim_L.CrossFade("Idle02",0.2f);
	}
	
	public IEnumerator FinalTentR(){
		finalTentAnim_R["Show"].speed = 3;
		
		// Lags the left tentacle by 0.2 seconds.
		yield return new WaitForSeconds(0.2f);
		finalTentAnim_R.Play("Show");
		finalTentRender_R.enabled = true;
		
		yield return new WaitForSeconds(1);
		finalTentAnim_R.CrossFade("Idle02",0.2f);
	}
	
	public void ScoreFinish(){
		StartCoroutine(LoadLevel());
	}
	
	public IEnumerator KOBG(){
		KOObj.SetActiveRecursively(true);
		
		// Sets the KO background's scale per ratio: wider x for 19.5/9, taller y for 4/3.
		if(gl.screenRatio == "16/9" || gl.screenRatio == "3/2")
			KOBGTrans.localScale = new Vector3(0.181658f,0.181658f,0.181658f);
		else if(gl.screenRatio == "19.5/9")
			KOBGTrans.localScale = new Vector3(0.22f,0.181658f,0.181658f);
		else if(gl.screenRatio == "4/3")
			KOBGTrans.localScale = new Vector3(0.181658f,0.222681f,0.181658f);
		
		// WaitForSeconds below counts scaled time, so at 0.15 its 0.51 scaled seconds last about
		// 3.4 real seconds.
		Time.timeScale = 0.15f;
		// 7 × 0.15 = 1.05, so the UI slides out at about normal speed during slow motion.
		UIAnim["UIOut"].speed = 7;
		
		flashRender.enabled = true;
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		
		text01Render.enabled = true;
		text02Render.enabled = true;
		
		// All three text clips stop before KOTextIn so a clip from an earlier run cannot keep
		// playing.
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextShake");
		KOAnim.Stop("KOTextOut");
		KOAnim.Play("KOTextIn");
		
		text01Trans.localPosition = new Vector3(-0.102f,-0.016f,-0.029f);
		text02Trans.localPosition = new Vector3(0.1f,0.049f,-0.029f);
		
		yield return new WaitForSeconds(0.04f);
		KOAnim.Stop("KOTextIn");
		KOAnim.Play("KOTextShake");
		
		yield return new WaitForSeconds(0.4f);
		KOAnim.Stop("KOTextShake");
		KOAnim.Play("KOTextOut");
		
		yield return new WaitForSeconds(0.02f);
		flashRender.enabled = true;
		flashSprite.color = new Color(0,0,0,1);
		yield return new WaitForSeconds(0.01f);
		flashSprite.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.01f);
		flashRender.enabled = false;
		
		KOAnim.Stop("KOTextIn");
		KOAnim.Stop("KOTextOut");
		KOObj.SetActiveRecursively(false);
		
		// Time and UI speed go back to normal only when the coroutine reaches its end.
		Time.timeScale = 1;
		UIAnim["UIOut"].speed = 1;
	}

}
