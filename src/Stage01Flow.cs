/*
 * Runs one stage's scripted flow: it spawns the player, fits camera limits and play bounds to the
 * screen ratio, then either starts the opening cutscene or, in arena mode, hands control straight
 * to the player. Update polls boolean flags and the enemy counters kept on GameLogic to spawn
 * pooled enemies, show one-time tutorials, chain the next cutscene and, once the player walks far
 * enough right, load the next level. Many public methods are not called inside the class; each
 * sets one flag that Update reads or performs one staged effect, such as retargeting the camera,
 * toggling props, playing animations or spawning a dialog bubble. Progress and tutorials are
 * stored through ES2 under the keys "Stage", "Tutorial02", "Tutorial03" and "LoadLevel".
 */
using UnityEngine;
using System.Collections;
using WellFired;
using PathologicalGames;

[System.Serializable]
public class Stage01Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start and compared against "3/2", "4/3", "16/9" and "19.5/9". Any
	/// other value matches no branch, so the scene's existing camera limits and bounds stay as they
	/// are.
	/// </summary>
	private string screenRatio ;
	/// <summary>
	/// When true, Start skips the opening cutscene and Update keeps spawning enemies while
	/// GameLogic reports fewer than three alive.
	/// </summary>
	public bool arenaMode = false ;
	/// <summary>
	/// Filled in Awake from Resources; the path depends on GameLogic's outfit number.
	/// </summary>
	private GameObject playerPrefabObj ;
	private Transform playerPrefab ;
	
	private CameraCtrl cameraCtrl ;
	private GameLogic gl ;
	private MovePad movePad ;
	
	private Transform duelPrefab ;
	private Transform duelInstance ;
	private Transform playerTrans ;
	
	/// <summary>
	/// A single timer shared by the arena, canCut02 and wave01 branches of Update. Each active
	/// branch adds deltaTime and resets the timer to zero when its interval fires.
	/// </summary>
	private float time ;
	/// <summary>
	/// wave01 turns spawning on for the six-enemy wave. wave01_start is set back to true by
	/// PlayCut02 and PlayCut03, and Update clears it on the first wave frame.
	/// </summary>
	private bool wave01 = false ;
	private bool wave01_start = true ;
	
	private Transform lightningPrefab ;
	private Transform lightningInstance ;
	
	private Transform soliderFlyPrefab ;
	private Transform soliderFlyInstance ;
	
	public string nextLevelName ;
	
	public GameObject fingerObj ;
	public GameObject fadeObj ;
	
	public GameObject uiCamera2 ;
	
	public WellFired.USSequencer cut01 ;
	public WellFired.USSequencer cut02 ;
	public WellFired.USSequencer cut03 ;
	public WellFired.USSequencer cut04 ;
	public WellFired.USSequencer cut05 ;
	public WellFired.USSequencer cut06 ;
	public WellFired.USSequencer cut07 ;
	public WellFired.USSequencer cut08 ;
	
	/// <summary>
	/// Armed by ReadyToNextStage. Update then watches the player's x and starts NextStage only
	/// once.
	/// </summary>
	private bool nextStage = false ;
	
	public Transform cameraPoint01 ;
	public Transform cameraPoint02 ;
	public Transform cameraPoint03 ;
	public Transform cameraPoint04 ;
	public Transform cameraPoint05 ;
	public Transform cameraPoint06 ;
	
	public GameObject flyStone01 ;
	public GameObject flyStone02 ;
	public GameObject flyStone03 ;
	public GameObject flyStone04 ;
	
	public GameObject pig ;
	public GameObject princess ;
	
	public GameObject brokeStone ;
	
	public Transform leftBoundTrans ;
	public Transform rightBoundTrans ;
	
	public SmoothMoves.BoneAnimation smokeAnim ;
	public SmoothMoves.BoneAnimation stoneBoss ;
	
	public GameObject blackKnightObj ;
	public Animation blackKnightMoveAnim ;
	public SmoothMoves.BoneAnimation blackKnightAnim ;
	
	public GameObject stoneBossObj ;
	
	public GameObject soliderObj ;
	public GameObject soliderDeadObj ;
	
	public SmoothMoves.BoneAnimation solider01Anim ;
	public SmoothMoves.BoneAnimation solider02Anim ;
	
	public GameObject peopleObj ;
	public GameObject peopleDeadObj ;
	
	public SmoothMoves.BoneAnimation peopleDeadAnim01 ;
	public SmoothMoves.BoneAnimation peopleDeadAnim02 ;
	public Transform peopleDead02Trans ;
	public SmoothMoves.BoneAnimation peopleDeadAnim03 ;
	public Transform peopleDead03Trans ;
	
	public Transform skyTrans ;
	
	/// <summary>
	/// Lets the kill tutorial check run at most once per scene load, whether or not the tutorial is
	/// actually shown.
	/// </summary>
	private bool canKillTutorial = true ;
	
	/// <summary>
	/// The canCut flags form a chain: canCut02 runs the spawn and kill phase and hands over to
	/// canCut04. canCut05 is only set through CanCut05.
	/// </summary>
	private bool canCut02 = false ;
	private bool canCut04 = false ;
	private bool canCut05 = false ;
	
	public GameObject cutEnemy01 ;
	public GameObject cutEnemy02 ;
	public GameObject cutEnemy03 ;
	
	/// <summary>
	/// Needs at least three textures. Index 0 is used by ChangeCutEnemyTex01, and indices 1 and 2
	/// by ChangeCutEnemyTex02.
	/// </summary>
	public Texture2D[] cutNeedTex ;

	public Transform kingPos ;
	
	private AudioController thisAudio ;
	
	public Transform wave01Location ;

	public Transform waveSpawnL ;
	public Transform waveSpawnR ;	
	private Transform enemy02Prefab ;
	private Transform enemyInstance ;
	
	/// <summary>
	/// Read from the "Stage" key in Start. LoadLevel uses it so the saved stage is only raised,
	/// never lowered.
	/// </summary>
	private int stageProgress ;
	
	/// <summary>
	/// Movement flags read by Update each frame. The PeopleDeadAnim coroutines switch them on and
	/// off to time each figure's walk or run.
	/// </summary>
	private bool peopleDead02Move = false ;
	private bool peopleDead02Run = false ;
	private bool peopleDead03Run = false ;

	private Transform dialogPrefab ;
	private Transform dialogInstance ;
	
	public virtual void Awake()
	{
		// Awake needs objects tagged "Audio", "CameraRoot" and "MovePad" in the scene, and a
		// GameLogic on this same object.
		thisAudio = GameObject.FindWithTag("Audio").GetComponent<AudioController>() ;

		gl = this.GetComponent<GameLogic>() ;

		// Outfit 0 loads the default player prefab. Any other value n loads
		// "Players/Outfit/Player_On", for example outfit 3 gives "Player_O3".
		if(gl.outfit == 0)
			playerPrefabObj = Resources.Load("Players/Player") as GameObject ;				
		else
			playerPrefabObj = Resources.Load("Players/Outfit/Player_O" + gl.outfit) as GameObject ;						
			
		playerPrefab = playerPrefabObj.GetComponent(typeof(Transform)) as Transform;
		
		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)) as CameraCtrl ;
		movePad = GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad)) as MovePad ;
		
		// The player is created here so that Start can find it by the "Player" tag. This spawn
		// point is the same vector PlayerPosition later sends.
		Instantiate(playerPrefab,new Vector3(0.8500947f,0.1981766f,-0.2665602f),Quaternion.identity);
		
		// Seeds the saved stage at 1 on first run, so that the ES2.Load in Start always finds the
		// key.
		if( !ES2.Exists("Stage") ) ES2.Save( 1 , "Stage" ) ;		
	}
		
	
	public virtual IEnumerator Start ()
	{
		// Start runs after Awake, so the "Stage" key written there is present even on a first
		// launch.
		stageProgress = ES2.Load<int>("Stage") ;
		
		playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			
		// Each lookup indexes PoolManager pools and prefabs by name. A pool or prefab missing from
		// the scene fails here, before any cutscene plays.
		duelPrefab = PoolManager.Pools["GamePool"].prefabs["DuelStartAnim"];
		enemy02Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy02"];
		
		lightningPrefab = PoolManager.Pools["GamePool"].prefabs["SkillLightning"];
		
		soliderFlyPrefab = PoolManager.Pools["GamePool"].prefabs["SoliderFly"];
		
		dialogPrefab = PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		screenRatio = gl.screenRatio ;
		
		// The first three ratios set the same camera x range, 0.9611573 to 1.202854. Only "19.5/9"
		// narrows the maximum and also rescales the sky and moves both bounds.
		if(screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.9611573f ;
			cameraCtrl.maxPos.x = 1.202854f ;
		}
		else if(screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.9611573f ;
			cameraCtrl.maxPos.x = 1.202854f ;
		}
		else if(screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.9611573f ;
			cameraCtrl.maxPos.x = 1.202854f ;
		}
		else if(screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x = 0.9611573f ;
			cameraCtrl.maxPos.x = 1.127854f ;
			
			skyTrans.localScale = new Vector3(2.5466f,2.2657f,2.7503f);
			
			leftBoundTrans.localPosition = new Vector3(0.276f,0.206699f,-0.36684f) ;
			rightBoundTrans.localPosition = new Vector3(1.775f,0.206699f,-0.36684f) ;
		}
		
		// Music and ambience start only when GameLogic's trigger value is exactly 1.
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic( "Happy", 1, 0, 0 ) ;
		
		if(gl.sfxTrigger == 1)
			AudioController.PlayAmbienceSound( "Amb", 1, 0, 0 ) ;
		
		// Sent before the cutscene or arena branch, so the message reaches the player in both
		// modes.
		playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver ) ;
		
		// Story mode starts the first sequence at once. Arena mode waits 0.3 s before enabling the
		// move pad.
		if(!arenaMode)
		{
			PlayCut01() ;
		}
		else
		{
			yield return new WaitForSeconds(0.3f) ;
			movePad.SendMessage("CtrlTrue") ;
		}
	}
	
	public virtual void Update ()
	{
		if( arenaMode )
		{
			// Arena spawning fires every 0.3 s and adds one enemy only while GameLogic counts
			// fewer than three.
			time += Time.deltaTime ;
		
			if(time >= 0.3f)
			{
				if(gl.enemyCount < 3)
					SpawnEnemy_Test() ;
			
				time = 0 ;
			}
		}
		
		if(nextStage)
		{
			// The player must reach x = 1.93. The flag is cleared in the same frame, because
			// otherwise a new NextStage coroutine would start on every following frame.
			if( playerTrans.position.x >= 1.93f )
			{
				StartCoroutine(NextStage()) ;
				nextStage = false ;
			}
		}
		
		// Speeds are in world units per second along -x. The slow walk moves 0.012 and the run
		// moves 0.35, so a 3 s run covers about 1.05 units.
		if(peopleDead02Move)
			peopleDead02Trans.Translate(Vector3.left * Time.deltaTime * 0.012f) ;
		
		if(peopleDead02Run)
			peopleDead02Trans.Translate(Vector3.left * Time.deltaTime * 0.35f) ;
			
		if(peopleDead03Run)
			peopleDead03Trans.Translate(Vector3.left * Time.deltaTime * 0.35f) ;
		
		if(canCut02)
		{
			time += Time.deltaTime ;
		
			if(time >= 0.5f)
			{
				// Checks every 0.5 s, and only when no enemy is alive. With totleCount at 0 or 1,
				// a plain enemy is spawned; at 2, 3 or 4, a kill-mode enemy; from 5 on, nothing.
				if( gl.enemyCount < 1 )
				{
					
					if(gl.totleCount < 2 )
						SpawnEnemy() ;
					else if(gl.totleCount >= 2 && gl.totleCount < 5)
						SpawnEnemy_Kill() ;
				}
				
				time = 0 ;
			}
			
			// Once three enemies have been spawned, the kill tutorial is considered a single time.
			if(gl.totleCount >= 3 && canKillTutorial)
			{
				// The tutorial shows when the key is missing or holds 0. In either case 1 is then
				// saved so it won't show again, and a stored value of 0 re-enables it.
				if(!ES2.Exists("Tutorial03"))
				{
					StartCoroutine(YieldKillTutorial()) ;
					
					ES2.Save( 1 , "Tutorial03" ) ;
				}
				else
				{
					int breakthrough = ES2.Load<int>("Tutorial03") ;
				
					if(breakthrough == 0)
					{
						StartCoroutine(YieldKillTutorial()) ;
					
						ES2.Save( 1 , "Tutorial03" ) ;	
					}
				}
				
				canKillTutorial = false ;
			}
			
			// Needs five spawned and five killed. The counters are reset right after starting
			// YieldCut02, so the canCut04 check begins counting kills from zero.
			if( gl.totleCount >= 5 && gl.killCount >= 5 ) 
			{
				StartCoroutine(YieldCut02()) ;
				
				gl.enemyCount = 0 ;
				gl.totleCount = 0 ;
				gl.killCount = 0 ;
				
				canCut02 = false ;
				canCut04 = true ;
			}
		}
		
		if(canCut04)
		{
			// Three kills counted after the canCut02 reset start cut 4, one second later, a single
			// time.
			if(gl.killCount >= 3)
			{
				StartCoroutine(YieldCut04()) ;
				canCut04 = false ;
			}
		}
		
		if(canCut05)
		{
			// Six kills start cut 5 after two seconds. This check only runs after something calls
			// CanCut05.
			if(gl.killCount >= 6)
			{
				StartCoroutine(YieldCut05()) ;
				canCut05 = false ;
			}
		}
			
		if(wave01)
		{
			if(wave01_start)
				wave01_start = false ;
			
			time += Time.deltaTime ;
		
			if(time >= 0.3f)
			{
				// Spawns every 0.3 s while fewer than six have been spawned and fewer than three
				// are alive. The wave ends only when six have been both spawned and killed.
				if( gl.totleCount < 6 && gl.enemyCount < 3 )
					SpawnEnemy() ;
				
				time = 0 ;
			}
			
			if(gl.totleCount >= 6 && gl.killCount >= 6)
				wave01 = false ;
		}
	}
	
	public virtual void PlayMusicMonster ()
	{	
		if(gl.musicTrigger == 1)
			AudioController.PlayMusic( "Sudden", 1, 0, 0 ) ;
	}
	
	public virtual IEnumerator YieldKillTutorial()
	{
		// The 1.2 s delay comes first, then GameLogic shows the kill tutorial.
		yield return new WaitForSeconds(1.2f) ;
		
		gl.ShowTutorial03() ;
	}
	
	public virtual IEnumerator YieldCut02()
	{
		yield return new WaitForSeconds(1.2f) ;
		
		// Same show-once rule as Tutorial03: show when the key is missing or 0, then store 1.
		if(!ES2.Exists("Tutorial02"))
		{
			gl.ShowTutorial02() ;
		
			ES2.Save( 1 , "Tutorial02" ) ;
		}
		else
		{
			int breakthrough = ES2.Load<int>("Tutorial02") ;
				
			if(breakthrough == 0)
			{
				gl.ShowTutorial02() ;
					
				ES2.Save( 1 , "Tutorial02" ) ;	
			}
		}
		
		// After 2.5 s in total, the player's side of wave01Location picks the cutscene. At or left
		// of it plays cut 3 with the right-hand dialog; right of it plays cut 2 with the left-hand
		// dialog.
		yield return new WaitForSeconds(1.3f) ;
		
		if(playerTrans.position.x <= wave01Location.position.x)
			StartCoroutine(PlayCut03()) ;
		else
			StartCoroutine(PlayCut02()) ;
	}
	
	public virtual IEnumerator YieldCut04()
	{
		yield return new WaitForSeconds(1) ;
		
		PlayCut04() ;
	}
	
	public virtual IEnumerator YieldCut05()
	{
		yield return new WaitForSeconds(2) ;
		
		PlayCut05() ;
	}
	
	public virtual void Wave01True()
	{
		wave01 = true ;
	}
	
	public virtual void SpawnEnemy()
	{
		// Enemies spawn on the side away from the player. A player at or left of wave01Location
		// gets an enemy at waveSpawnR's x, otherwise at waveSpawnL's x. The y is 0 and z is a
		// random value from Random.Range over the two constants.
		if(playerTrans.position.x <= wave01Location.position.x)				
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnR.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
		else
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnL.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
	}
	
	public virtual void SpawnEnemy_Kill()
	{
		if(playerTrans.position.x <= wave01Location.position.x)				
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnR.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
		else
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnL.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
		
		// Same placement as SpawnEnemy. The spawned enemy is then told to switch to kill mode;
		// without a receiver the message is silently dropped.
		enemyInstance.gameObject.SendMessage("KillModeTrue" , SendMessageOptions.DontRequireReceiver) ;		
	}
	
	public virtual void SpawnEnemy_Test()
	{
		int rand ;
		
		if(playerTrans.position.x <= wave01Location.position.x)
		{
			// The integer Random.Range excludes its maximum, so rand is 0 or 1.
			rand = Random.Range( 0 , 2 ) ;
			
			if(rand == 0)
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnR.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
			else
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnR.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
		}
		else
		{
			rand = Random.Range( 0 , 2 ) ;				
			
			if(rand == 0)			
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnL.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
			else
				enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy02Prefab,new Vector3(waveSpawnL.position.x,0,Random.Range(-0.1502047f,-0.4801224f)),Quaternion.identity);
		}
	}
	
	public virtual IEnumerator LoadLevel()
	{
		// Raises the saved stage to 2 only if it is lower, so a player who has already progressed
		// further keeps that progress.
		if(stageProgress < 2)
			ES2.Save( 2 , "Stage" ) ;
		
		fadeObj.SendMessage("FadeIn" , SendMessageOptions.DontRequireReceiver) ;
			
		// The target scene name is saved under "LoadLevel" before the switch to the "Loading"
		// scene. The 0.4 s wait gives the fade time to run.
		ES2.Save(nextLevelName,"LoadLevel") ;
		yield return new WaitForSeconds(0.4f) ;
		
		Application.LoadLevel("Loading");
	}
	
	public virtual IEnumerator RestartLevel()
	{
		fadeObj.SendMessage("FadeIn" , SendMessageOptions.DontRequireReceiver) ;
		yield return new WaitForSeconds(0.4f) ;
		
		// Reloads the scene named "1" after the same 0.4 s fade.
		Application.LoadLevel("1");
	}
	
	public virtual void CtrlTrue()
	{
		movePad.SendMessage("CtrlTrue");
	}
	
	public virtual void CtrlFalse()
	{
		movePad.SendMessage("CtrlFalse");
	}
	
	public virtual void PlayCut01()
	{		
		// cut01 to cut04 are stopped before any of them plays, so two of these sequences never run
		// at once.
		cut01.Stop() ;
		cut02.Stop() ;
		cut03.Stop() ;
		cut04.Stop() ;
	
		// The cut enemy is reset and activated before the sequence starts, so the sequence finds
		// it in place.
		showCutEnemy01() ;
	
		cut01.Play() ;
	}
	
	public virtual IEnumerator PlayCut02()
	{	
		cut01.Stop() ;
		cut02.Stop() ;
		cut03.Stop() ;
		cut04.Stop() ;
		
		showCutEnemy01() ;
		showCutEnemy02() ;
		showCutEnemy03() ;
		
		// Counters are cleared so the later kill thresholds in Update count only enemies from this
		// point on.
		gl.enemyCount = 0 ;
		gl.totleCount = 0 ;
		gl.killCount = 0 ;
		
		wave01_start = true ;
		
		cut02.Play() ;
		
		// The 0.2 s delay lets the sequence start before the dialog bubble appears.
		yield return new WaitForSeconds(0.2f) ;
		
		Dialog03L() ;
	}
	
	public virtual IEnumerator PlayCut03()
	{			
		cut01.Stop() ;
		cut02.Stop() ;
		cut03.Stop() ;
		cut04.Stop() ;
		
		showCutEnemy01() ;
		showCutEnemy02() ;
		showCutEnemy03() ;
		
		gl.enemyCount = 0 ;
		gl.totleCount = 0 ;
		gl.killCount = 0 ;
		
		wave01_start = true ;
		
		cut03.Play() ;	
		
		yield return new WaitForSeconds(0.2f) ;
		
		Dialog03R() ;
	}
	
	public virtual void PlayCut04()
	{
		cut01.Stop() ;
		cut02.Stop() ;
		cut03.Stop() ;
		cut04.Stop() ;
		
		cut04.Play() ;
	}
	
	public virtual void PlayCut05()
	{		
		// Stopping first restarts cut 5 from its start if it was already playing. PlayCut07
		// follows the same pattern.
		cut05.Stop() ;
		
		cut05.Play() ;
	}
	
	public virtual void PlayCut06()
	{
		// Unlike PlayCut01 to PlayCut04, the cut enemies are reset before the sequences are
		// stopped, and cut06 is stopped too.
		showCutEnemy01() ;
		showCutEnemy02() ;
		showCutEnemy03() ;
		
		cut01.Stop() ;
		cut02.Stop() ;
		cut03.Stop() ;
		cut04.Stop() ;
		cut06.Stop() ;
		
		cut06.Play() ;
	}
	
	public virtual void PlayCut07()
	{	
		cut07.Stop() ;
		
		cut07.Play() ;
	}
	
	public virtual void PlayCut08()
	{
		showCutEnemy01() ;
		showCutEnemy02() ;
		showCutEnemy03() ;
		
		cut08.Stop() ;
		
		cut08.Play() ;
	}
	
	public virtual IEnumerator DuelStartAnim()
	{
		// Sounds play at 0 s, 1.7 s and 2.6 s. The pooled banner is scheduled to despawn at 4.2 s,
		// independent of this coroutine's waits.
		AudioController.Play("FightBell") ;
		
		duelInstance = PoolManager.Pools["GamePool"].Spawn(duelPrefab,new Vector3(0,2.902758f,0),Quaternion.identity);
		
		// Only the "4/3" ratio shrinks the banner, to 0.721 of its size.
		if(screenRatio == "4/3")
			duelInstance.localScale = new Vector3(0.721f,0.721f,0.721f);
			
		PoolManager.Pools["GamePool"].Despawn(duelInstance,4.2f);
		
		yield return new WaitForSeconds(1.7f) ;
		
		AudioController.Play("KingScream") ;
		
		yield return new WaitForSeconds(0.9f) ;
		
		AudioController.Play("DualSword") ;
	}
	
	public virtual void ShowCamera()
	{
		uiCamera2.SetActiveRecursively(true) ;
	}
	
	public virtual void DontShowCamera()
	{
		uiCamera2.SetActiveRecursively(false) ;
	}
	
	public virtual void ChangeCameraTarget01()
	{
		// Clamping and offset are switched off so the camera can reach cut points outside the play
		// limits. ChangeCameraTarget05 uses smooth 12 instead of 3.
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 3 ;
		
		cameraCtrl.targetTrans = cameraPoint01 ;
	}
	
	public virtual void ChangeCameraTarget02()
	{
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 3 ;
		
		cameraCtrl.targetTrans = cameraPoint02 ;
	}
	
	public virtual void ChangeCameraTarget03()
	{
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 3 ;
		
		cameraCtrl.targetTrans = cameraPoint03 ;
	}
	
	public virtual void ChangeCameraTarget04()
	{
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 3 ;
		
		cameraCtrl.targetTrans = cameraPoint04 ;
	}
	
	public virtual void ChangeCameraTarget05()
	{
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 12 ;
		
		cameraCtrl.targetTrans = cameraPoint05 ;
	}
	
	public virtual void ChangeCameraTarget06()
	{
		cameraCtrl.clamp = false ;
		cameraCtrl.enableOffset = false ;
		
		cameraCtrl.smooth = 3 ;
		
		cameraCtrl.targetTrans = cameraPoint06 ;
	}
	
	public virtual IEnumerator RecoverCameraTarget()
	{
		// Follow, clamping and offset are restored at once. The smooth value returns to 5 only
		// after one second, so the camera first moves back at the cutscene's setting.
		cameraCtrl.targetTrans = playerTrans ;
		cameraCtrl.clamp = true ;
		cameraCtrl.enableOffset = true ;
		
		yield return new WaitForSeconds(1) ;
		
		cameraCtrl.smooth = 5 ;
	}
	
	public virtual void CanCut02()
	{
		canCut02 = true ;
	}
	
	public virtual void CanCut04()
	{
		canCut04 = true ;
	}
	
	public virtual void CanCut05()
	{
		canCut05 = true ;
	}
	
	public virtual void PlayerPosition()
	{
		// This is the same vector used for the player's spawn in Awake.
		playerTrans.gameObject.SendMessage("Position" , new Vector3(0.8500947f,0.1981766f,-0.2665602f), SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual void PlayerAutoMove01()
	{
		playerTrans.gameObject.SendMessage("AutoMoveTarget" , new Vector3(0.9446629f,0.1981766f,-0.2668747f), SendMessageOptions.DontRequireReceiver) ;
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir" , false , SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual IEnumerator NextStage()
	{
		// Input is disabled first, then the player is sent toward x = 3, past the 1.93 trigger.
		// The level load starts one second later.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("AutoMoveTarget" , new Vector3(3,0.1981766f,-0.2668747f), SendMessageOptions.DontRequireReceiver) ;
		
		yield return new WaitForSeconds(1) ;
		
		StartCoroutine(LoadLevel()) ;
	}
	
	public virtual void ReadyToNextStage()
	{
		nextStage = true ;
	}
	
	public virtual void showCutEnemy01()
	{
		// The object is moved to (-10, 10, 10) before activation, then sent OnSpawned to reset
		// itself. Without a receiver, nothing happens.
		cutEnemy01.transform.position = new Vector3(-10,10,10) ;
		cutEnemy01.SetActiveRecursively(true) ;
		
		cutEnemy01.SendMessage("OnSpawned" , SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual void showCutEnemy02()
	{
		cutEnemy02.transform.position = new Vector3(-10,10,10) ;
		cutEnemy02.SetActiveRecursively(true) ;
		
		cutEnemy02.SendMessage("OnSpawned" , SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual void showCutEnemy03()
	{
		cutEnemy03.transform.position = new Vector3(-10,10,10) ;
		cutEnemy03.SetActiveRecursively(true) ;
		
		cutEnemy03.SendMessage("OnSpawned" , SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual void showCutEnemy123()
	{
		showCutEnemy01() ;
		showCutEnemy02() ;
		showCutEnemy03() ;
	}
	
	/// <summary>
	/// The smoke object stays active for 3 s in total: crash sound at 0 s, scream at 1 s, hidden at
	/// 3 s.
	/// </summary>
	public virtual IEnumerator Smoke()
	{
		GameObject animObj = smokeAnim.gameObject ;
		
		animObj.SetActiveRecursively(true) ;
		
		smokeAnim.Play("Smoke") ;
		
		AudioController.Play("CrashCastle") ;
		
		yield return new WaitForSeconds(1) ;
		
		AudioController.Play("PeopleScream") ;
		
		yield return new WaitForSeconds(2) ;
		
		animObj.SetActiveRecursively(false) ;
	}
	
	public virtual void ShowFlyStone()
	{
		flyStone01.SetActiveRecursively(true) ;
		flyStone02.SetActiveRecursively(true) ;
		flyStone03.SetActiveRecursively(true) ;
		flyStone04.SetActiveRecursively(true) ;
	}
	
	public virtual void DontShowFlyStone()
	{
		flyStone01.SetActiveRecursively(false) ;
		flyStone02.SetActiveRecursively(false) ;
		flyStone03.SetActiveRecursively(false) ;
		flyStone04.SetActiveRecursively(false) ;
	}
	
	public virtual void PigHide()
	{
		pig.SetActiveRecursively(false) ;
	}
	
	public virtual void PrincessHide()
	{
		princess.SetActiveRecursively(false) ;
	}
	
	public virtual void SoliderHide()
	{
		soliderObj.SetActiveRecursively(false) ;
		soliderDeadObj.SetActive(true) ;
		
		// Hides the live soldier and shows the dead version, then spawns the flying pooled soldier
		// and starts soldier 1's Look04.
		SpawnSoliderFly() ;
		Solider01Look04() ;
	}
	
	public virtual void ChangeBossPos()
	{
		// Moves the boss to (100, 100, 100) without deactivating it, unlike BossHide.
		Transform bossTrans = stoneBossObj.GetComponent(typeof(Transform)) as Transform ;			
		bossTrans.position = new Vector3(100,100,100) ;
	}
	
	public virtual void BossHide()
	{
		stoneBossObj.SetActiveRecursively(false) ;
	}
	
	public virtual void BlackKnightShow()
	{
		blackKnightObj.SetActiveRecursively(true) ;
		blackKnightMoveAnim.Play("BlackKnightFlyIn") ;
	}
	
	public virtual IEnumerator BlackKnightOrder()
	{
		blackKnightAnim.Play("Magic03") ;
		
		// Magic03 holds for 3.47 s before the knight returns to Idle.
		yield return new WaitForSeconds(3.47f) ;
		
		blackKnightAnim.Play("Idle") ;
	}
	
	public virtual void BlackKnightHide()
	{
		blackKnightObj.SetActiveRecursively(false) ;
	}
	
	
	public virtual void SpawnSoliderFly()
	{
		soliderFlyInstance = PoolManager.Pools["GamePool"].Spawn(soliderFlyPrefab,new Vector3(1.324177f,0.8915076f,0.2158941f),Quaternion.identity);
				
		// The flying soldier is despawned back to GamePool after 2 s.
		PoolManager.Pools["GamePool"].Despawn(soliderFlyInstance,2) ;
	}
	
	public virtual void PlayFingerAnim()
	{
		fingerObj.SendMessage("PlayFingerAnim" , SendMessageOptions.DontRequireReceiver) ;
	}
	
	public virtual void ShowBroke()
	{
		brokeStone.SetActiveRecursively(true) ;
		
		// The right bound's world x is first set to 5. For the four known ratios, its local x is
		// then overwritten with 6.71279 below.
		float stopX = 5 ;
		
		Vector3 rightBoundPos = rightBoundTrans.position ;
		rightBoundPos.x = stopX ;
		
		rightBoundTrans.position = rightBoundPos ;
		
		// Arms the exit check in Update, so walking to x = 1.93 now leaves the stage.
		ReadyToNextStage() ;
		
		peopleObj.SetActiveRecursively(false) ;
		peopleDeadObj.SetActiveRecursively(true) ;
		
		// peopleObj is deactivated and then destroyed, leaving only the dead-people version in the
		// scene.
		Destroy(peopleObj) ;
		
		// The first three ratios share the same camera range, 1.183527 to 1.609174. "19.5/9" uses
		// 1.16 to 1.452174, and all four move the bounds alike.
		if(screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 1.183527f ;
			cameraCtrl.maxPos.x = 1.609174f ;
			
			float A = 0.6221603f ;
			Vector3 B = leftBoundTrans.localPosition ;
			B.x= A;
			leftBoundTrans.localPosition = B ;
			
			float C = 6.71279f ;
			Vector3 D = rightBoundTrans.localPosition ;
			D.x= C;
			rightBoundTrans.localPosition = D ;
		}
		else if(screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 1.183527f ;
			cameraCtrl.maxPos.x = 1.609174f ;
			
			float A = 0.6221603f ;
			Vector3 B = leftBoundTrans.localPosition ;
			B.x= A;
			leftBoundTrans.localPosition = B ;
			
			float C = 6.71279f ;
			Vector3 D = rightBoundTrans.localPosition ;
			D.x= C;
			rightBoundTrans.localPosition = D ;
		}
		else if(screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 1.183527f ;
			cameraCtrl.maxPos.x = 1.609174f ;
			
			float A = 0.6221603f ;
			Vector3 B = leftBoundTrans.localPosition ;
			B.x= A;
			leftBoundTrans.localPosition = B ;
			
			float C = 6.71279f ;
			Vector3 D = rightBoundTrans.localPosition ;
			D.x= C;
			rightBoundTrans.localPosition = D ;
		}
		else if(screenRatio == "19.5/9")
		{
			cameraCtrl.minPos.x = 1.16f ;
			cameraCtrl.maxPos.x = 1.452174f ;

			float A = 0.6221603f ;
			Vector3 B = leftBoundTrans.localPosition ;
			B.x= A;
			leftBoundTrans.localPosition = B ;
			
			float C = 6.71279f ;
			Vector3 D = rightBoundTrans.localPosition ;
			D.x= C;
			rightBoundTrans.localPosition = D ;
		}
	}
	
	public virtual void ChangeCutEnemyTex01()
	{
		// Only element 0 of the enemy's texture arrays is replaced. The arrays must already have
		// at least one slot.
		EnemyTexCtrl tc03 = cutEnemy03.GetComponent(typeof(EnemyTexCtrl)) as EnemyTexCtrl ;
	
		tc03.faceTex[0] = cutNeedTex[0] ;
	}
	
	public virtual void ChangeCutEnemyTex02()
	{
		EnemyTexCtrl tc01 = cutEnemy01.GetComponent(typeof(EnemyTexCtrl)) as EnemyTexCtrl ;
		EnemyTexCtrl tc02 = cutEnemy02.GetComponent(typeof(EnemyTexCtrl)) as EnemyTexCtrl ;
		EnemyTexCtrl tc03 = cutEnemy03.GetComponent(typeof(EnemyTexCtrl)) as EnemyTexCtrl ;
		
		// All three cut enemies get cutNeedTex[1] as face and cutNeedTex[2] as body.
		tc01.faceTex[0] = cutNeedTex[1] ;
		tc02.faceTex[0] = cutNeedTex[1] ;
		tc03.faceTex[0] = cutNeedTex[1] ;	
		
		tc01.bodyTex[0] = cutNeedTex[2] ;
		tc02.bodyTex[0] = cutNeedTex[2] ;
		tc03.bodyTex[0] = cutNeedTex[2] ;
	}

	public virtual void Lightning()
	{
		// The lightning spawns tilted 35 degrees about x and is despawned after 0.43 s.
		lightningInstance = PoolManager.Pools["GamePool"].Spawn(lightningPrefab,new Vector3(1.574333f,0.648f,-0.643f),Quaternion.Euler(35,0,0));

		AudioController.Play("StoneBossCharge") ;
		
		PoolManager.Pools["GamePool"].Despawn(lightningInstance,0.43f) ;
	}
	
	public virtual void PlayerCutSnapTrue()
	{
		playerTrans.gameObject.SendMessage("CutSnapTrue", SendMessageOptions.DontRequireReceiver ) ;
	}
	
	public virtual void PlayerCutSnapFalse()
	{
		playerTrans.gameObject.SendMessage("CutSnapFalse", SendMessageOptions.DontRequireReceiver ) ;	
	}
	
	public virtual void Freeze()
	{
		// Stops the boss bone animation and each cut enemy's animation through its CutEnemyCtrl.
		// All three cut enemies need that component.
		stoneBoss.Stop() ;
			
		CutEnemyCtrl cec01 = cutEnemy01.GetComponent(typeof(CutEnemyCtrl)) as CutEnemyCtrl ;
		cec01.StopAnim() ;
		
		CutEnemyCtrl cec02 = cutEnemy02.GetComponent(typeof(CutEnemyCtrl)) as CutEnemyCtrl ;
		cec02.StopAnim() ;
		
		CutEnemyCtrl cec03 = cutEnemy03.GetComponent(typeof(CutEnemyCtrl)) as CutEnemyCtrl ;
		cec03.StopAnim() ;
	}
	
	public virtual void FreezeRecaver()
	{
		// Sets Time.timeScale back to 1, normal speed.
		Time.timeScale = 1 ;
	}
	
	public virtual void SoliderMarvel()
	{
		solider01Anim.Play("Marvel") ;
		solider02Anim.Play("Marvel") ;
	}
	
	public virtual void SoliderLook()
	{
		solider01Anim.Play("Look02") ;
		solider02Anim.Play("Look") ;
		
		Transform solider02Trans = solider02Anim.gameObject.GetComponent(typeof(Transform)) as Transform ;
		// Replaces only the x scale and local x of soldier 2; y and z keep their current values.
		solider02Trans.localScale = new Vector3(0.001058027f,solider02Trans.localScale.y,solider02Trans.localScale.z) ;
		solider02Trans.localPosition = new Vector3(1.4f,solider02Trans.localPosition.y,solider02Trans.localPosition.z) ;
	}
	
	public virtual void Solider02Look03()
	{
		solider02Anim.Play("Look03") ;
	}
	
	public virtual void Solider01Look04()
	{
		solider01Anim.Play("Look04") ;
	}
	
	public virtual IEnumerator PeopleDeadAnim01()
	{
		peopleDeadAnim01.gameObject.SetActiveRecursively(true) ;
		peopleDeadAnim01.Play("Dead") ;
		
		// "Dead" plays for 2.55 s before switching to "Dead02".
		yield return new WaitForSeconds(2.55f) ;
		
		peopleDeadAnim01.Play("Dead02") ;
	}
	
	public virtual IEnumerator PeopleDeadAnim02()
	{
		peopleDeadAnim02.gameObject.SetActiveRecursively(true) ;
		peopleDeadAnim02.Play("Move") ;
		// Walks for 2.8 s, about 0.034 units at 0.012 per second, then runs for 3 s. After that
		// the figure is hidden and destroyed, so this coroutine can only run once.
		peopleDead02Move = true ;
		
		yield return new WaitForSeconds(2.8f) ;
		
		peopleDeadAnim02.Play("Run") ;
		
		peopleDead02Move = false ;
		peopleDead02Run = true ;
		
		yield return new WaitForSeconds(3) ;
		
		peopleDead02Run = false ;
		
		peopleDeadAnim02.gameObject.SetActiveRecursively(false) ;
		Destroy(peopleDeadAnim02.gameObject) ;
	}
	
	public virtual IEnumerator PeopleDeadAnim03()
	{
		peopleDeadAnim03.gameObject.SetActiveRecursively(true) ;
		peopleDeadAnim03.Play("Run") ;
		
		peopleDead03Run = true ;
		
		// Runs for 7 s, about 2.45 units at 0.35 per second, before being hidden and destroyed.
		yield return new WaitForSeconds(7) ;
		
		peopleDead03Run = false ;
		
		peopleDeadAnim03.gameObject.SetActiveRecursively(false) ;
		Destroy(peopleDeadAnim03.gameObject) ;
	}
	
	public virtual void Dialog01()
	{
		// Every dialog method does nothing when GameLogic's canDialog is false.
		if(gl.canDialog)
		{
			// Each bubble is spawned from PublicPool and receives its message number and a ZoomL
			// or ZoomR message. It is then despawned after a fixed delay, here 2 s.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.1482f,0.341f,-0.22f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 1 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomR" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;			
		}
	}
	
	public virtual void Dialog02()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 2 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog03L()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.3005f,0.348f,-0.215f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 3 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog03R()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.688f,0.348f,-0.215f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 3 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomR" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog04()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 4 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog05()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 5 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog06()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 6 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			// This bubble despawns after 1.9 s instead of 2.
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,1.9f) ;
		}
	}
	
	public virtual void Dialog07()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 7 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog08()
	{
	}
	
	public virtual void Dialog09()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 9 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog10()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 10 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog11()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 11 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2) ;
		}
	}
	
	public virtual void Dialog12()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.139082f,0.323f,-0.232f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 12 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomR" , SendMessageOptions.DontRequireReceiver) ;
			
			// Despawns after 1.5 s; Dialog13 uses 2.2 s.
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,1.5f) ;
		}
	}
	
	public virtual void Dialog13()
	{
		if(gl.canDialog)
		{
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.139082f,0.323f,-0.232f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 13 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomR" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,2.2f) ;
		}
	}

	public virtual void Dialog14()
	{
		if(gl.canDialog)
		{
			// The fourth argument parents the bubble to kingPos, and it stays up for 3 s.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.979f,0.933f,0.195f),Quaternion.Euler(35,0,0),kingPos);
			
			dialogInstance.SendMessage("Msg", 14 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,3) ;
		}
	}
	
	public virtual void Dialog15()
	{
		if(gl.canDialog)
		{
			// Uses a slightly smaller x than the other upper bubbles and stays up for 4 s.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(0.9534f,0.933f,0.195f),Quaternion.Euler(35,0,0));
			
			dialogInstance.SendMessage("Msg", 15 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomL" , SendMessageOptions.DontRequireReceiver) ;
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance,4) ;
		}
	}
	
	public virtual void Dialog16()
	{
		if(gl.canDialog)
		{
			// Parented to cutEnemy03's transform. Unlike the other dialogs, no despawn is
			// scheduled here.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab,new Vector3(1.139082f,0.323f,-0.232f),Quaternion.Euler(35,0,0),cutEnemy03.transform);
			
			dialogInstance.SendMessage("Msg", 16 , SendMessageOptions.DontRequireReceiver) ;
			dialogInstance.SendMessage("ZoomR" , SendMessageOptions.DontRequireReceiver) ;
		}
	}
}
