/*
 * Loads and spawns the player, plays a timed intro, then drives the stage as a chain of four
 * locked fight zones that open when the player walks past trigger markers. Each zone moves the
 * boundary walls and camera limits to the trigger's spot, spawns enemies from object pools on a
 * timer, and ends when counters on GameLogic reach their targets. The wave flags, the shared
 * `time` accumulator, the boundary transforms and cameraCtrl's minPos/maxPos are the state every
 * step reads and writes. Default or Default02 then reopens the stage and eases the camera back,
 * and after the last zone, walking past x 7.42 auto-walks the player out and loads the next scene.
 * LateUpdate leapfrogs two background tiles behind the player the whole time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage18Flow : MonoBehaviour {
	//Object
	private string screenRatio;
	public string nextLevelName;
	public bool cutStart = false;
	
	//Status
	public bool wave0=false;
	public bool wave01=false;
	public bool wave02=false;
	public bool wave03=false;
	
	private bool nextStage=false;
	/// <summary>
	/// One-shot flags: each stays true until its zone's setup block runs once, so a zone can never
	/// be triggered a second time.
	/// </summary>
	private bool wave0_start=true;
	private bool wave01_start=true;
	private bool wave02_start=true;
	private bool wave03_start=true;
	private bool cut01_start=true;
	
	//Objects
	private Animation UIAnim;
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	private Transform enemyInstance; //Defalut
	private Transform enemy06Prefab;
	
	private Transform wildEnemy02Prefab;
	private Transform wildEnemyInstance;
	
	private Transform beeEnemyPrefab;
	private Transform beeEnemyInstance;
	
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	private CameraCtrl cameraCtrl; 
	private GameLogic gl;
	private MovePad movePad;
	
	/// <summary>
	/// One accumulator shared by all zones and never cleared when a zone starts, so time left over
	/// from one zone counts toward the first spawn tick of the next.
	/// </summary>
	public float time=0;
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	private Transform wave0_Trigger;
	private Transform wave01_Trigger;
	private Transform wave02_Trigger;
	private Transform wave03_Trigger;
	
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	public Transform waveLocation;
	public Transform waveSpawnL;
	public Transform waveSpawnR;
	public Transform cameraPoint01;
	public Transform bg01Trans;
	public Transform bg02Trans;
	public Transform cutEnemyTrans;
	public SmoothMoves.BoneAnimation cutEnemyAnim;
	public Transform nestTrans01;
	public Transform nestTrans02;
	
	/// <summary>
	/// Set on entry to wave0 and wave02 and cleared only by NestFalse; while true, nest spawning
	/// goes on and neither zone can end.
	/// </summary>
	private bool nest=false;
	
	/// <summary>
	/// Keeps the intro enemy walking right in Update until WhenAutoMoveOver stops it.
	/// </summary>
	private bool cutEnemyMove=true;
	/// <summary>
	/// While true, Update eases camera limits back toward defaultPosMinX/MaxX; set by
	/// Default/Default02, cleared by any running zone.
	/// </summary>
	private bool toDefault = false;
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	//Audio
	private AudioController thisAudio;

	[System.NonSerializedAttribute]
	private bool levelStart = true;
	
	private bool loadLevel=false;
	
	/// <summary>
	/// Saved stage number read in Start; LoadLevel uses it so saved progress only ever rises.
	/// </summary>
	private int stageProgress;
	
	/// <summary>
	/// Resolves scene objects by tag and name and spawns the player; each lookup throws if the
	/// object is absent, so the scene must contain all of them.
	/// </summary>
	public virtual void Awake () {
		thisAudio=(AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));	
		gl=(GameLogic)GetComponent(typeof(GameLogic));
		// Outfit 0 loads the base player; any other value builds the path from the number, e.g.
		// outfit 3 gives "Players/Outfit/Player_O3".
		if(gl.outfit==0) playerPrefabObj=(GameObject)Resources.Load("Players/Player"); 
					else playerPrefabObj=(GameObject)Resources.Load("Players/Outfit/Player_O"+gl.outfit);
		playerPrefab=(Transform)playerPrefabObj.GetComponent(typeof(Transform));
		cameraCtrl=(CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		movePad=(MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		UIAnim=(Animation)GameObject.FindWithTag("UICamera").GetComponent(typeof(Animation));
		
		boundryLeft=(Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform));
		boundryRight=(Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform));
		boundryUp=(Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundryDown=(Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		boundry01=(Transform)GameObject.Find("Boundry01").GetComponent(typeof(Transform));
		boundry02=(Transform)GameObject.Find("Boundry02").GetComponent(typeof(Transform));
		wave0_Trigger=(Transform)GameObject.Find("Wave0_Trigger").GetComponent(typeof(Transform));
		wave01_Trigger=(Transform)GameObject.Find("Wave01_Trigger").GetComponent(typeof(Transform));
		wave02_Trigger=(Transform)GameObject.Find("Wave02_Trigger").GetComponent(typeof(Transform));	
		wave03_Trigger=(Transform)GameObject.Find("Wave03_Trigger").GetComponent(typeof(Transform));	
		
		// Start looks the player up by the "Player" tag, so this instance has to exist before
		// Start runs; Unity runs every Awake before Start, which is why spawning happens here.
		Instantiate(playerPrefab,new Vector3(-0.6370365f,0.1981766f,-0.2959051f),Quaternion.identity);
	}
	
	/// <summary>
	/// Coroutine intro: after setup it hides the UI and freezes the camera, waits 0.4 s, adds the
	/// shadow, waits 1.7 s, starts the scripted walk and re-enables the camera, then shows the UI
	/// one second later, about 3.1 s in all.
	/// </summary>
	public virtual IEnumerator Start () {
		// Easy Save read of the stored stage number.
		stageProgress=ES2.Load<int>("Stage");
		
		cutEnemyAnim["Run"].speed=1.2f;
		
		screenRatio=gl.screenRatio;
		
		playerTrans=(Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));	
		playerCtrl=(PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));	
		
		// Prefabs are fetched from the pools once here so the spawn methods can reuse them every
		// tick.
		enemy06Prefab=(Transform)PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy06"];
		
		wildEnemy02Prefab=(Transform)PathologicalGames.PoolManager.Pools["Enemy"].prefabs["WildEnemy02"];
		
		beeEnemyPrefab=(Transform)PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BeeEnemy01"];
		
		marvelPrefab=(Transform)PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		//camerapos
		if(screenRatio=="3/2"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			var leftPos=boundryLeft.position;
			leftPos.x=cameraCtrl.minPos.x-0.5285f+0.083f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=cameraCtrl.maxPos.x+0.5285f-0.083f;
			boundryRight.position=rightPos;
		}else if(screenRatio=="4/3"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			var leftPos=boundryLeft.position;
			leftPos.x=cameraCtrl.minPos.x-0.5285f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=cameraCtrl.maxPos.x+0.5285f;
			boundryRight.position=rightPos;
		}else if(screenRatio=="16/9"){
			cameraCtrl.minPos.x=0.25f;
			cameraCtrl.maxPos.x=6.94f;
			var leftPos=boundryLeft.position;
			leftPos.x=cameraCtrl.minPos.x-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=cameraCtrl.maxPos.x+0.5285f;
			boundryRight.position=rightPos;
		}else if(screenRatio=="19.5/9"){
			// The range shrinks by 0.157 per side but the extra 0.157 on the walls puts them back
			// at -0.2785 and 7.4685, the same as "4/3"; the camera root is then shifted 0.157 to
			// the right.
			cameraCtrl.minPos.x=0.407f;
			cameraCtrl.maxPos.x=6.783f;
			var leftPos=boundryLeft.position;
			leftPos.x=cameraCtrl.minPos.x-0.157f-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=cameraCtrl.maxPos.x+0.157f+0.5285f;
			boundryRight.position=rightPos;
			cameraCtrl.gameObject.transform.position += new Vector3(0.157f,0,0);
		}
		
		// Music and ambience start only when the matching GameLogic switch equals 1.
		if(gl.musicTrigger==1) AudioController.PlayMusic("Forest2",1,0,0);
		if(gl.sfxTrigger==1) AudioController.PlayAmbienceSound("Amb",1,0,0);
		
		cameraCtrl.enable=false;
		UIAnim.Play("UIOut");
		yield return new WaitForSeconds(0.4f);
		playerTrans.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);		
		yield return new WaitForSeconds(1.7f);										 
		// Starts the scripted walk; its end is reported through WhenAutoMoveOver, which gives
		// control back to the player.
		PlayerAutoMove01();
		cameraCtrl.enable=true;
		
		yield return new WaitForSeconds(1);
		UIAnim.Play("UIIn");
	}
	
	/// <summary>
	/// Ends the intro: hides the intro enemy, ends the player's cut state and re-enables the move
	/// pad. levelStart makes only the first call do this, so the later auto-walk in NextStage
	/// leaves things unchanged.
	/// </summary>
	public virtual void WhenAutoMoveOver () {
		if(levelStart){
			cutEnemyMove=false;
			cutEnemyTrans.gameObject.SetActiveRecursively(false);
			playerTrans.gameObject.SendMessage("NotCut",SendMessageOptions.DontRequireReceiver);
			playerTrans.gameObject.SendMessage("CutThruFalse",SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
			levelStart=false;
		}
	}
	
	public virtual void Update () {
		// Walks the intro enemy right at 0.25 units per second until the intro ends.
		if(cutEnemyMove) cutEnemyTrans.Translate(Vector3.right*Time.deltaTime*0.25f);
		
		// Eases the camera limits back to the defaults only while the player is giving horizontal
		// input, at 0.8 units per second, and clamps at the target. Going from minPos.x 3.0 to
		// 0.25 takes about 2.75 / 0.8 ≈ 3.4 s of movement.
		if(toDefault&&playerCtrl.movement.x!=0){
			if(cameraCtrl.minPos.x>defaultPosMinX) cameraCtrl.minPos.x -=Time.deltaTime*0.8f;
			if(cameraCtrl.maxPos.x<defaultPosMaxX) cameraCtrl.maxPos.x +=Time.deltaTime*0.8f;
		
			if(cameraCtrl.minPos.x<=defaultPosMinX) cameraCtrl.minPos.x=defaultPosMinX;
			if(cameraCtrl.maxPos.x>=defaultPosMaxX) cameraCtrl.maxPos.x=defaultPosMaxX;
		}
		
		// wave0 opens when the player reaches its trigger's x while no zone runs and wave0 has not
		// yet run.
		if(!wave0&&!wave01&&!wave02&&!wave03&&wave0_start) if(playerTrans.position.x>=wave0_Trigger.position.x) wave0=true; 
		
		if(wave0){
			toDefault=false;
			// Zone setup, run once: walls go 0.519717 left and 1.044381 right of the trigger's
			// local x. With the trigger at local x 3.0 and a parent at the origin, the walls land
			// at 2.480283 and 4.044381 and the "4/3" camera limits become 3.008783 and 3.515881.
			if(wave0_start){
				//camerapos
				if(screenRatio=="3/2"){
					// For "3/2" each wall is moved 0.083 further inward than in the other ratios.
					var a=wave0_Trigger.localPosition.x-0.519717f+0.083f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave0_Trigger.localPosition.x+1.0443810f-0.083f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="4/3"){
					var a=wave0_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave0_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="16/9"){
					var a=wave0_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave0_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="19.5/9"){
					var a=wave0_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave0_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					// "19.5/9" keeps the same walls but insets the camera limits by 0.68 and 0.655
					// instead of 0.5285.
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}

				// Puts waveLocation midway between the walls (3.262332 in the example above); the
				// spawn methods use it to decide which wall enemies come from.
				var x=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				var y=waveLocation.position;
				y.x=x;
				waveLocation.position=y;
				
				wave0_start=false;
				if(!nest) nest=true;
				// Switches nest 1 to layer 15 when this zone opens.
				nestTrans01.gameObject.layer=15;
			}
			
			// Every second, while the nest is active, one nest enemy spawns if enemyCountAdd is
			// below 4.
			time+=Time.deltaTime;
			if(time>=1) {
				if(nest) if(gl.enemyCountAdd<4) SpawnEnemy_W01();
				time=0;
			}
			
			// The zone ends only after NestFalse has cleared nest and enemyCountAdd has dropped to
			// 0 or below; Default02 then reopens the stage and zeroes the counters.
			if(!nest) if(gl.enemyCountAdd<=0) {
				wave0=false;
				Default02();
			}
		}
		
		// Same entry rule as wave0, using the second trigger.
		if(!wave0&&!wave01&&!wave02&&!wave03&&wave01_start) if(playerTrans.position.x>=wave01_Trigger.position.x) wave01=true; 
		
		if(wave01){
			toDefault=false;
			if(wave01_start){
				//camerapos
				if(screenRatio=="3/2"){
					var a=wave01_Trigger.localPosition.x-0.519717f+0.083f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave01_Trigger.localPosition.x+1.0443810f-0.083f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="4/3"){
					var a=wave01_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave01_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="16/9"){
					var a=wave01_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave01_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="19.5/9"){
					var a=wave01_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave01_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}

				var x=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				var y=waveLocation.position;
				y.x=x;
				waveLocation.position=y;
				
				wave01_start=false;
			}
			
			// Spawns at most one enemy every 0.3 s, only until 15 have been produced and while
			// fewer than 4 are alive.
			time+=Time.deltaTime;
			if(time>=0.3f) {
				if(gl.totleCount<15) if(gl.enemyCount<4)SpawnEnemy_W02();	
				time=0;
			}
			
			// Ends once 15 have been produced and 15 killed; Default zeroes both counters, so the
			// next zone starts counting from 0.
			if(gl.totleCount>=15&&gl.killCount>=15) {
				wave01=false;
				Default();
			}
		}
		
		// Unlike the other entry checks, this one does not test wave0; the public Wave02 method
		// can also set the flag directly.
		if(!wave01&&!wave02&&!wave03&&wave02_start) if(playerTrans.position.x>=wave02_Trigger.position.x) wave02=true; 
		
		if(wave02){
			toDefault=false;
			if(wave02_start){
				//camerapos
				if(screenRatio=="3/2"){
					var a=wave02_Trigger.localPosition.x-0.519717f+0.083f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave02_Trigger.localPosition.x+1.0443810f-0.083f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="4/3"){
					var a=wave02_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave02_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="16/9"){
					var a=wave02_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave02_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="19.5/9"){
					var a=wave02_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave02_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;

					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				var x=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				var y=waveLocation.position;
				y.x=x;
				waveLocation.position=y;
				
				wave02_start=false;
				if(!nest) nest=true;
				// Switches nest 2 to layer 15 when this zone opens.
				nestTrans02.gameObject.layer=15;
			}
			
			// Each one-second tick can spawn both a nest enemy (while nest is set and
			// enemyCountAdd is below 4) and a ground enemy (until 8 are produced, while fewer than
			// 3 are alive).
			time+=Time.deltaTime;
			if(time>=1) {
				if(nest) if(gl.enemyCountAdd<4) SpawnEnemy_W03();
				if(gl.totleCount<8) if(gl.enemyCount<3)SpawnEnemy_W04();
				time=0;
			}
			
			// Needs all three: nest cleared, nest enemies gone, and 8 ground enemies produced and
			// killed.
			if(!nest) if(gl.enemyCountAdd<=0) if(gl.totleCount>=8&&gl.killCount>=8) {
				wave02=false;
				Default();
			}
		}
		
		// Last zone, opened at the fourth trigger.
		if(!wave01&&!wave02&&!wave03&&wave03_start) if(playerTrans.position.x>=wave03_Trigger.position.x) wave03=true; 
		
		if(wave03){
			toDefault=false;
			if(wave03_start){
				//camerapos
				if(screenRatio=="3/2"){
					var a=wave03_Trigger.localPosition.x-0.519717f+0.083f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave03_Trigger.localPosition.x+1.0443810f-0.083f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="4/3"){
					var a=wave03_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave03_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="16/9"){
					var a=wave03_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave03_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.5285f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.5285f;
				}else if(screenRatio=="19.5/9"){
					var a=wave03_Trigger.localPosition.x-0.519717f;
					var b=boundryLeft.localPosition;
					b.x=a;
					boundryLeft.localPosition =b;
					
					var c=wave03_Trigger.localPosition.x+1.0443810f;
					var d=boundryRight.localPosition;
					d.x=c;
					boundryRight.localPosition =d;
					
					cameraCtrl.minPos.x=boundryLeft.position.x+0.68f;
					cameraCtrl.maxPos.x=boundryRight.position.x-0.655f;
				}
				
				var x=(boundryRight.position.x-boundryLeft.position.x)/2+boundryLeft.position.x;
				var y=waveLocation.position;
				y.x=x;
				waveLocation.position=y;
				
				wave03_start=false;
			}
			
			time+=Time.deltaTime;
			// Spawns every 0.3 s, up to 15 enemies, with fewer than 3 alive at a time.
			if(time>=0.3f) {
				if(gl.totleCount<15) if(gl.enemyCount<3)SpawnEnemy_W04();
				time=0;
			}
			
			// Finishing this zone reopens the stage and arms the exit check below.
			if(gl.totleCount>=15&&gl.killCount>=15) {
				wave03=false;
				Default();
				nextStage=true;
			}
		}
		
		// Once armed, walking to x 7.42 starts the exit sequence; clearing nextStage makes sure
		// the coroutine starts only once.
		if(	nextStage) if(playerTrans.position.x>=7.42f) {
			StartCoroutine(NextStage());
			nextStage=false;
		}
	}
	
	
	/// <summary>
	/// Leapfrogs two background tiles spaced 2.6661625 apart. With bg01 at 0 and bg02 at 2.666, a
	/// player at x 2.7 moves bg01 to 2.666 and bg02 to 5.333; stepping behind bg01 does the
	/// reverse. The spacing holds only if the tiles start one tile width apart.
	/// </summary>
	public virtual void LateUpdate () {
		
		// bg01 is moved before bg02, because bg01 must take bg02's old x.
		if(playerTrans.position.x>bg02Trans.position.x){
			var n=bg02Trans.position.x;
			var pos=bg01Trans.position;
			pos.x=n;
			bg01Trans.position=pos;
			
			var m=bg02Trans.position.x+2.6661625f;
			var pos02=bg02Trans.position;
			pos02.x=m;
			bg02Trans.position=pos02;
		}
		
		// Mirror case: bg02 takes bg01's old x first, then bg01 steps one tile width back.
		if(playerTrans.position.x<bg01Trans.position.x){
			var m=bg01Trans.position.x;
			var pos02=bg02Trans.position;
			pos02.x=m;
			bg02Trans.position=pos02;
			
			
			var n=bg01Trans.position.x-2.6661625f;
			var pos=bg01Trans.position;
			pos.x=n;
			bg01Trans.position=pos;
		}
		
	}
	
	/// <summary>
	/// Spawns from the first nest at the fixed height also used for the player spawn, keeping the
	/// nest's x and z.
	/// </summary>
	public virtual void SpawnEnemy_W01 () {
		//Spawn from nest
		beeEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(beeEnemyPrefab,new Vector3(nestTrans01.position.x, 0.1981766f, nestTrans01.position.z),Quaternion.identity);
			
	}
	
	public virtual void SpawnEnemy_W02 () {
		// One random draw picks the type: below 0.25 or from 0.75 up gives WildEnemy02, otherwise
		// Enemy06, so each is 50%.
		var chance = Random.value;
		
		// A player on the left half of the zone (at or left of waveLocation) gets enemies from the
		// right wall, and the reverse for the right half; z is random between the upper and lower
		// walls.
		if(playerTrans.position.x<=waveLocation.position.x){
			if(chance < 0.25f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.25f&&chance < 0.50f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.50f&&chance < 0.75f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
		
		if(playerTrans.position.x>=waveLocation.position.x){
			if(chance < 0.25f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.25f&&chance < 0.50f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.50f&&chance < 0.75f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);

		}
	}
	
	
	/// <summary>
	/// Same as SpawnEnemy_W01 but from the second nest.
	/// </summary>
	public virtual void SpawnEnemy_W03 () {
		//Spawn From nest
		beeEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(beeEnemyPrefab,new Vector3(nestTrans02.position.x, 0.1981766f, nestTrans02.position.z),Quaternion.identity);
	}
	
	public virtual void SpawnEnemy_W04 () {
		// Here only a draw below 0.25 gives WildEnemy02; the other 75% give Enemy06.
		var chance = Random.value;
		
		if(playerTrans.position.x<=waveLocation.position.x){
			if(chance < 0.25f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.25f&&chance < 0.50f) enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.50f&&chance < 0.75f) enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryRight.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
		}
		
		if(playerTrans.position.x>=waveLocation.position.x){
			if(chance < 0.25f) wildEnemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(wildEnemy02Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.25f&&chance < 0.50f) enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else if(chance >= 0.50f&&chance < 0.75f) enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);
			else enemyInstance=PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy06Prefab,new Vector3(boundryLeft.position.x, 0.1981766f, Random.Range(boundryUp.position.z,boundryDown.position.z)),Quaternion.identity);

		}
	}
	
	/// <summary>
	/// Fades out, saves progress, stores the scene to load under "LoadLevel", clears the shared
	/// pool after 0.3 s, then switches to the "Loading" scene 0.1 s later.
	/// </summary>
	public virtual IEnumerator LoadLevel () {
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		// Raises the saved stage to 19 but never lowers a higher value.
		if(stageProgress<19) ES2.Save(19,"Stage"); //Save Progress
		ES2.Save(nextLevelName,"LoadLevel");
		yield return new WaitForSeconds(0.3f);
		//PublicPool DespawnAll
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Same fade and pool clear as LoadLevel, but saves nothing and reloads scene "18" directly.
	/// </summary>
	public virtual IEnumerator RestartLevel () {
		loadLevel=true;
		fadeObj.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		//PublicPool DespawnAll
		PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("18");
	}

	/// <summary>
	/// Starts the second nest zone without the trigger check; setup still runs on the next Update
	/// because wave02_start is still true.
	/// </summary>
	public virtual void Wave02 () {
		wave02=true;
	}
	
	/// <summary>
	/// Reopens the stage after a zone: shows the finger and arrow prompt, snaps the walls straight
	/// back to their wide positions, sets the targets that Update eases the camera toward, and
	/// zeroes the GameLogic counters for the next zone.
	/// </summary>
	public virtual void Default () {
		fingerObj.GetComponent<Renderer>().enabled=true;
		arrowObj.GetComponent<Renderer>().enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault=true;
		
		//camerapos
		if(screenRatio=="3/2"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f+0.083f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f-0.083f;
			boundryRight.position=rightPos;
			
		}else if(screenRatio=="4/3"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f;
			boundryRight.position=rightPos;
			
		}else if(screenRatio=="16/9"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f;
			boundryRight.position=rightPos;
		}else if(screenRatio=="19.5/9"){
			defaultPosMinX=0.407f;
			defaultPosMaxX=6.783f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.157f-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.157f+0.5285f;
			boundryRight.position=rightPos;
		}
		
		// Zeroing here is what lets each later zone use totleCount and killCount from scratch.
		gl.totleCount=0;
		gl.killCount=0;
	}

	/// <summary>
	/// Same body as Default; only wave0's end calls this one.
	/// </summary>
	public virtual void Default02 () {
		fingerObj.GetComponent<Renderer>().enabled=true;
		arrowObj.GetComponent<Renderer>().enabled=true;
		fingerObj.SendMessage("PlayFingerAnim",SendMessageOptions.DontRequireReceiver);
		
		toDefault=true;
		
		//camerapos
		if(screenRatio=="3/2"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f+0.083f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f-0.083f;
			boundryRight.position=rightPos;
			
		}else if(screenRatio=="4/3"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f;
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f;
			boundryRight.position=rightPos;
			
		}else if(screenRatio=="16/9"){
			defaultPosMinX=0.25f;
			defaultPosMaxX=6.94f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.5285f;
			boundryRight.position=rightPos;
		}else if(screenRatio=="19.5/9"){
			defaultPosMinX=0.407f;
			defaultPosMaxX=6.783f;
			
			var leftPos=boundryLeft.position;
			leftPos.x=defaultPosMinX-0.157f-0.5285f; //0.519717
			boundryLeft.position=leftPos;
			var rightPos=boundryRight.position;
			rightPos.x=defaultPosMaxX+0.157f+0.5285f;
			boundryRight.position=rightPos;
		}
		
		gl.totleCount=0;
		gl.killCount=0;
	}
	
	/// <summary>
	/// Scripted walk to a fixed point used by the intro; the false argument is passed through to
	/// the player's AutoMoveTargetDir handler.
	/// </summary>
	public virtual void PlayerAutoMove01 () {
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(0.07369385f,0.1981766f,-0.2959051f),SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTargetDir",false,SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Exit sequence: takes input away, sets the player to cut-through, sends it walking toward x
	/// 99, asks the player to save its HP, then after one second starts LoadLevel.
	/// </summary>
	public virtual IEnumerator NextStage () {
		// Unlike the other messages here, this one omits DontRequireReceiver, so Unity reports an
		// error if nothing on the move pad handles CtrlFalse.
		movePad.SendMessage("CtrlFalse");
		playerTrans.gameObject.SendMessage("CutThruTrue",SendMessageOptions.DontRequireReceiver);
		playerTrans.gameObject.SendMessage("AutoMoveTarget",new Vector3(99,0.1981766f,playerTrans.position.z),SendMessageOptions.DontRequireReceiver);
		playerCtrl.gameObject.SendMessage("SaveHp",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Sends the camera to cameraPoint01 with clamping and offset off and a smoothing of 4.
	/// </summary>
	public virtual void ChangeCameraTarget01 () {
		cameraCtrl.clamp=false;
		cameraCtrl.enableOffset=false;
		cameraCtrl.smooth=4;
		cameraCtrl.targetTrans=cameraPoint01;
	}
	/// <summary>
	/// Returns the camera to the player with clamping and offset back on, and restores smoothing to
	/// 5 one second later.
	/// </summary>
	public virtual IEnumerator RecoverCameraTarget () {
		cameraCtrl.targetTrans=playerTrans;
		cameraCtrl.clamp=true;
		cameraCtrl.enableOffset=true;
		yield return new WaitForSeconds(1);
		cameraCtrl.smooth=5;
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
	/// Clearing nest stops nest spawning and is the only way wave0 and wave02 can finish.
	/// </summary>
	public virtual void NestFalse () {
		nest=false;
	}
	
	public void Main() {}
}
