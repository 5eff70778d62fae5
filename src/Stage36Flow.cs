/*
 * Runs one scrolling stage from spawn to scene change. Awake loads and instantiates the player
 * prefab and looks up the scene's boundary and wave-trigger transforms, and Start pulls pooled
 * prefabs, sets the camera's horizontal limits and the left and right boundaries for the current
 * screen ratio, then walks the player in. Each frame Update moves the push wall, eases the camera
 * limits back out, and, when the player passes a wave trigger while no wave flag is set, closes
 * the boundaries around that trigger and starts a zombie-wave coroutine. LateUpdate applies wall
 * damage and leapfrogs two background tiles to keep them around the player. Default and Default02
 * end a wave by clearing every wave flag and reopening the limits; Default02 after wave08 starts
 * NextStage, which saves progress and loads the loading scene. Default, Default02, Wave02,
 * WhenAutoMoveOver, RestartLevel and the UI and control helpers are never called from inside this
 * class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Stage controller component. Its public transforms, renderers, animation and tuning values are
/// read directly, so they must be assigned in the inspector. It also needs a GameLogic component on
/// the same GameObject, which Awake reads with GetComponent.
/// </summary>
[System.Serializable]
public class Stage36Flow : MonoBehaviour
{
   //Get
   private string screenRatio;
   
   //Set
   public  string nextLevelName;
   public  bool cutStart;
   
      /// <summary>
      /// Active-wave flags, one per arena. Update sets a flag only while all eight are false, and
      /// keeps that arena closed for as long as the flag stays true. Within this class, Default,
      /// Default02 and Wave02 are the only other places that change them.
      /// </summary>
      public  bool wave01;
      public  bool wave02;
      public  bool wave03;
      public  bool wave04;
      public  bool wave05;
      public  bool wave06;
      public  bool wave07;
      public  bool wave08;
   
   private bool nextStage;
   
   //temp
   private bool wave01_start = true;
      /// <summary>
      /// One-shot guards, one per wave. They start true and are cleared when the matching wave
      /// finishes its setup. Nothing in this class sets them back, so each wave's setup and spawn
      /// can run at most once per scene load.
      /// </summary>
      private bool wave02_start = true;
   private bool wave03_start = true;
   private bool wave04_start = true;
   private bool wave05_start = true;
      private bool wave06_start = true;
      private bool wave07_start = true;
      private bool wave08_start = true;
   private bool cut01_start = true;

   //Local                                 
   private Animation              UIAnim;
   
   /// <summary>
   /// Default and Default02 switch these renderers back on after a wave, and also send fingerObj
   /// the PlayFingerAnim message.
   /// </summary>
   public  GameObject      arrowObj;
   public  GameObject      fingerObj;
   /// <summary>
   /// Receives FadeIn at the start of LoadLevel and RestartLevel, 0.4 s before the scene changes.
   /// </summary>
   public  GameObject                 fadeObj;
   
   //Creat
   private GameObject             playerPrefabObj;
   private Transform              playerPrefab;
   
   /// <summary>
   /// The spawned player, found by the "Player" tag in Start. This transform's world x is what
   /// every wave trigger, the wall-damage check and the background loop compare against.
   /// </summary>
   private Transform              playerTrans;
   private PlayerCtrl_Touch            playerCtrl;
   
   private Transform              enemy01Prefab;
   private Transform              enemyInstance;
   
   private Transform              flyEnemyPrefab;

   private Transform              marvelPrefab;
   private Transform              marvelInstance;
   
   /// <summary>
   /// Camera rig controller. This class rewrites its minPos.x and maxPos.x limits for each arena,
   /// and switches its target, clamp, offset and smoothing for the intro shot.
   /// </summary>
   private CameraCtrl                            cameraCtrl;
   
   /// <summary>
   /// GameLogic on the same GameObject. It supplies outfit, screenRatio and the audio toggles, plus
   /// the kill and total counters that Default and Default02 zero.
   /// </summary>
   private GameLogic              gl;
   /// <summary>
   /// Input pad object. It receives CtrlFalse during the exit and CtrlTrue at the end of the intro.
   /// </summary>
   private MovePad            movePad;
   
   //Timer
   public  float                  time;
   
   //Trigger
   private Transform              boundryLeft;
   /// <summary>
   /// The left and right boundaries bound the playable strip. Their x is set to the stage edges in
   /// Start and Default, and around the trigger for each wave. boundryUp and boundryDown supply
   /// only the z range for zombie spawns.
   /// </summary>
   private Transform              boundryRight;
      private Transform              boundryUp;
      private Transform              boundryDown;
      private Transform              boundry01;
      /// <summary>
      /// Set to the current wave's bar x plus 0.137 when a wave starts. Default02 parks it at x =
      /// -10; Default leaves it where it is.
      /// </summary>
      private Transform              boundry02;
   
   /// <summary>
   /// Wave trigger markers. The player's world x reaching a trigger's world x arms that wave, and
   /// the trigger's localPosition.x anchors the arena boundaries. wave08's world x also sets the
   /// far-right camera limit for the whole stage.
   /// </summary>
   private Transform              wave01_Trigger;
      private Transform              wave02_Trigger;
   private Transform              wave03_Trigger;
   private Transform              wave04_Trigger;
   private Transform              wave05_Trigger;
      private Transform              wave06_Trigger;
      private Transform              wave07_Trigger;
      private Transform              wave08_Trigger;
      
   /// <summary>
   /// Moved to the midpoint between the two boundaries whenever a wave starts; only its x changes.
   /// </summary>
   public  Transform              waveLocation;
         /// <summary>
         /// Spawn markers that bound the push wall's travel and the x range of its smoke. On 19.5/9
         /// screens, Start moves them to local x = -0.81 and 0.81.
         /// </summary>
         public  Transform              waveSpawnL;
         public  Transform              waveSpawnR;

   /// <summary>
   /// Fixed point the camera follows during the intro in WhenAutoMoveOver, until
   /// RecoverCameraTarget hands the camera back to the player.
   /// </summary>
   public  Transform              cameraPoint01;
   
      /// <summary>
      /// Two background tiles kept 2.5447793 apart in x, which LateUpdate leapfrogs past each other
      /// to follow the player.
      /// </summary>
      public Transform               bg01Trans;
      public Transform               bg02Trans;
   
      /// <summary>
      /// Only waves 1, 3, 5 and 7 move it, to their bar x minus 0.026. Waves 2, 4, 6 and 8 leave it
      /// at the previous odd wave's spot, and Default02 parks it at x = -10.
      /// </summary>
      public Transform               bossBoundary;
      /// <summary>
      /// One bar per wave. A wave's bar x places boundry02 (plus 0.137) and, for odd waves,
      /// bossBoundary (minus 0.026).
      /// </summary>
      public Transform               bar01Trans;
      public Transform               bar02Trans;
      public Transform               bar03Trans;
      public Transform               bar04Trans;
      public Transform               bar05Trans;
      public Transform               bar06Trans;
      public Transform               bar07Trans;
      public Transform               bar08Trans;
      /// <summary>
      /// All three renderers are hidden together in PushWallStart.
      /// </summary>
      public Renderer              trapButton01Render;
      public Renderer              trapButton02Render;
      public Renderer              trapButton03Render;
      
   /// <summary>
   /// The moving wall. Update translates it along its own x axis while pushWall is set, and
   /// LateUpdate damages the player when they are no more than 0.057 to its right.
   /// </summary>
   public  Transform              pushWallTrans;
   /// <summary>
   /// Holds the RideShake clip. Start sets its layer and speed, PushWallStart plays it, and Update
   /// stops it when the wall halts.
   /// </summary>
   public  Animation              cameraShake;
   /// <summary>
   /// Base wall speed in units per second. Update multiplies it by 4, or by 6 on 19.5/9, in the
   /// fast zone before the arena.
   /// </summary>
   public  float                          pushSpeed;
   /// <summary>
   /// Minimum seconds between two wall hits; wallAtk is the damage value sent with each hit.
   /// </summary>
   public  float                   wallAtkTimeInterval;
   public  int                            wallAtk;
   /// <summary>
   /// Set by PushWallStart and cleared by Update once the wall reaches waveSpawnR x minus 0.145. It
   /// gates wall movement, smoke and wall damage.
   /// </summary>
   private bool                   pushWall;
   /// <summary>
   /// Player health component. hp must be above zero before the wall deals damage.
   /// </summary>
   private HpLogic                hL;
   
   /// <summary>
   /// While true, Update widens the camera limits toward defaultPosMinX and defaultPosMaxX. Default
   /// and Default02 set it, and any active wave clears it every frame.
   /// </summary>
   private bool                   toDefault;
   /// <summary>
   /// Stage-wide camera limits chosen per screen ratio by Default or Default02. They are the
   /// targets that the easing in Update moves toward.
   /// </summary>
   private float                  defaultPosMinX;
   private float                  defaultPosMaxX;
   
   private AudioController        thisAudio;
   
   /// <summary>
   /// Enables the background leapfrog in LateUpdate. Default02 turns it off when wave08 ends, so
   /// the tiles stop following the player during the exit walk.
   /// </summary>
   private bool                   loop = true;
   /// <summary>
   /// Time since the last wall hit. It stops growing once it reaches wallAtkTimeInterval and is
   /// reset only when a hit lands.
   /// </summary>
   private float                          wallAtkTime;
   
   /// <summary>
   /// Pooled ground-crack prefab. crackInstance holds the last crack spawned, and SpawnBigZombie
   /// reads the sign of its x scale to pick the big zombie's offset.
   /// </summary>
   private Transform              crackPrefab;
      private Transform              crackInstance;
      
   /// <summary>
   /// Pooled debris prefab; four pieces are spawned with every crack.
   /// </summary>
   private Transform              crackPiecePrefab;
      private Transform              crackPieceInstance;
   
   /// <summary>
   /// The three regular zombie prefabs from the "Enemy" pool. SpawnZombie picks one at equal odds.
   /// </summary>
   private Transform              zombie01Prefab;
      private Transform              zombie02Prefab;
      private Transform              zombie03Prefab;
      
      /// <summary>
      /// Last regular zombie spawned; it is used only to send TrapMode.
      /// </summary>
      private Transform              zombieInstance;
   
      /// <summary>
      /// Big zombie prefab and its last spawned instance, used only by SpawnBigZombie.
      /// </summary>
      private Transform              bigZombiePrefab;
      private Transform              bigZombieInstance;
      
      private bool                   loadLevel;
      
      /// <summary>
      /// Saved stage number, read in Start. LoadLevel writes 37 only when this value is lower, so a
      /// saved value already past 37 is kept.
      /// </summary>
      private int                            stageProgress;
   
      /// <summary>
      /// Two smoke variants, spawned at random while the wall moves.
      /// </summary>
      private Transform              smoke01Prefab;
      private Transform              smoke02Prefab;
      
      /// <summary>
      /// Time since the last smoke puff. smokeTimeInterval starts at 1, so the first puff comes
      /// after one second of wall movement; the interval is then rerolled between 0.3 and 1.3 s.
      /// </summary>
      private float                  smokeTime;
      private float                          smokeTimeInterval = 1;
      
   /// <summary>
   /// Runs before Start, so the player it instantiates is already in the scene when Start looks it
   /// up by tag. GameObject.Find returns null when no active object has the name, and calling
   /// GetComponent on that null throws here.
   /// </summary>
   public void Awake ()
   {
      thisAudio = GameObject.FindWithTag("Audio").GetComponent<AudioController>();
      
      gl       = gameObject.GetComponent<GameLogic>();
      
      // outfit 0 loads "Players/Player"; any other value n loads "Players/Outfit/Player_On"
      // (outfit 3 gives "Players/Outfit/Player_O3"). Resources.Load returns null for a missing
      // asset, so the GetComponent call on the next line would throw.
      if(gl.outfit == 0) playerPrefabObj = (GameObject)Resources.Load("Players/Player");
      else               playerPrefabObj = (GameObject)Resources.Load("Players/Outfit/Player_O" + gl.outfit);
      
      playerPrefab      = playerPrefabObj.GetComponent<Transform>();

      cameraCtrl        = GameObject.FindWithTag("CameraRoot").GetComponent<CameraCtrl>();
      
      movePad           = GameObject.FindWithTag("MovePad").GetComponent<MovePad>();
      
      UIAnim = GameObject.FindWithTag("UICamera").GetComponent<Animation>();
      
      // Boundaries and triggers are found by exact scene object name, so renaming one in the scene
      // breaks these lookups.
      boundryLeft = GameObject.Find("BoundryLeft").GetComponent<Transform>();
      boundryRight = GameObject.Find("BoundryRight").GetComponent<Transform>();
      boundryUp = GameObject.Find("BoundryUp").GetComponent<Transform>();
      boundryDown = GameObject.Find("BoundryDown").GetComponent<Transform>();
      boundry01 = GameObject.Find("Boundry01").GetComponent<Transform>();
      boundry02 = GameObject.Find("Boundry02").GetComponent<Transform>();
      
      wave01_Trigger = GameObject.Find("Wave01_Trigger").GetComponent<Transform>();
      wave02_Trigger = GameObject.Find("Wave02_Trigger").GetComponent<Transform>();
      wave03_Trigger = GameObject.Find("Wave03_Trigger").GetComponent<Transform>();
      wave04_Trigger = GameObject.Find("Wave04_Trigger").GetComponent<Transform>();
      wave05_Trigger = GameObject.Find("Wave05_Trigger").GetComponent<Transform>();
      wave06_Trigger = GameObject.Find("Wave06_Trigger").GetComponent<Transform>();
      wave07_Trigger = GameObject.Find("Wave07_Trigger").GetComponent<Transform>();
      wave08_Trigger = GameObject.Find("Wave08_Trigger").GetComponent<Transform>();
      
      // The player starts at a fixed position. Its y of 0.1981766 is the same y used for zombie
      // spawns and for the auto-move targets.
      Instantiate(playerPrefab,
                  new Vector3(-0.6370365f, 0.1981766f, -0.2959051f),
                  Quaternion.identity);
   }
   
   /// <summary>
   /// Start runs as a coroutine. All setup happens in the first frame; it then waits 0.4 s after
   /// the UI slides out before walking the player in.
   /// </summary>
   public IEnumerator Start()
   {
      stageProgress = ES2.Load<int>("Stage");
      
      // The ratio string is copied once. Every ratio branch in this class matches "3/2", "4/3",
      // "16/9" or "19.5/9" exactly; any other value falls through the empty else branches and
      // leaves the limits and boundaries at their scene values.
      screenRatio = gl.screenRatio;
      
      // Relies on Awake having instantiated a tagged player. The controller and HpLogic come from
      // that same object.
      playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
      playerCtrl  = playerTrans.gameObject.GetComponent<PlayerCtrl_Touch>();
      hL = playerTrans.gameObject.GetComponent<HpLogic>();
      
      // Prefabs are looked up by name in their PathologicalGames pools, so those pools and entries
      // must exist when Start runs.
      marvelPrefab              = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
      crackPrefab               = PoolManager.Pools["GamePool"].prefabs["HoleCrack"];
         crackPiecePrefab          = PoolManager.Pools["GamePool"].prefabs["CrackPiece"];
      smoke01Prefab             = PoolManager.Pools["GamePool"].prefabs["PushWallSmoke01"];
         smoke02Prefab             = PoolManager.Pools["GamePool"].prefabs["PushWallSmoke02"];
      zombie01Prefab            = PoolManager.Pools["Enemy"].prefabs["Zombie01"];
         zombie02Prefab            = PoolManager.Pools["Enemy"].prefabs["Zombie02"];
         zombie03Prefab            = PoolManager.Pools["Enemy"].prefabs["Zombie03"];
         bigZombiePrefab           = PoolManager.Pools["Enemy"].prefabs["BigZombie"];

      
      //各解析度轉換CameraPos
      if(screenRatio == "3/2")
      {
         // Stage-wide camera limits. min x is fixed, and max x follows the last trigger: a wave08
         // trigger at x = 10 gives maxPos.x = 10.584.
         cameraCtrl.minPos.x = 0.19f;
         cameraCtrl.maxPos.x = wave08_Trigger.position.x + 0.584f;
         
         // Boundaries sit 0.5285 outside the camera limits, pulled 0.083 inward on 3/2. That gives
         // leftX = 0.19 - 0.5285 + 0.083 = -0.2555, and with maxPos.x = 10.584, rightX = 11.0295.
         float leftX = cameraCtrl.minPos.x - 0.5285f + 0.083f;
         // transform.position returns a Vector3 copy, so x is changed on a local and the whole
         // vector is written back. Assigning position.x directly does not compile.
         Vector3 leftPos = boundryLeft.position;
         leftPos.x = leftX;
         boundryLeft.position = leftPos;

         float rightX = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
         Vector3 rightPos = boundryRight.position;
         rightPos.x = rightX;
         boundryRight.position = rightPos;
      }

      else if(screenRatio == "4/3")
      {
         cameraCtrl.minPos.x = 0.19f;
         cameraCtrl.maxPos.x = wave08_Trigger.position.x + 0.584f;

         
         // Same as 3/2 without the 0.083 inset: leftX = 0.19 - 0.5285 = -0.3385, and rightX =
         // maxPos.x + 0.5285.
         float leftX = cameraCtrl.minPos.x - 0.5285f;
         Vector3 leftPos = boundryLeft.position;
         leftPos.x = leftX;
         boundryLeft.position = leftPos;

         float rightX = cameraCtrl.maxPos.x + 0.5285f;
         Vector3 rightPos = boundryRight.position;
         rightPos.x = rightX;
         boundryRight.position = rightPos;
      }

      else if(screenRatio == "16/9")
      {
         // 16/9 uses exactly the numbers of the 4/3 branch.
         cameraCtrl.minPos.x = 0.19f;
         cameraCtrl.maxPos.x = wave08_Trigger.position.x + 0.584f;

         
         float leftX = cameraCtrl.minPos.x - 0.5285f;
         Vector3 leftPos = boundryLeft.position;
         leftPos.x = leftX;
         boundryLeft.position = leftPos;

         float rightX = cameraCtrl.maxPos.x + 0.5285f;
         Vector3 rightPos = boundryRight.position;
         rightPos.x = rightX;
         boundryRight.position = rightPos;
      }

      else if(screenRatio == "19.5/9")
      {
         // The camera range shrinks by 0.157 at each end: min becomes 0.19 + 0.157 = 0.347, and
         // max sits 0.157 below the 4/3 value.
         cameraCtrl.minPos.x = 0.347f;
         cameraCtrl.maxPos.x = wave08_Trigger.position.x + 0.584f - 0.157f;
         
         float asd;
         // Left boundary = 0.347 - 0.157 - 0.5285 = -0.3385, and right boundary = maxPos.x + 0.157
         // + 0.5285. Both equal the 4/3 boundaries, so on this ratio only the camera range narrows
         // while the playable strip keeps its width.
         float x = asd = (cameraCtrl.minPos.x - 0.157f - 0.5285f);
         Vector3 asdd;
         Vector3 asde = asdd = boundryLeft.position;
         float asdef;
         asde.x = asdef = x;
         Vector3 asdefg;
         boundryLeft.position = asdefg = asde;
         
         float xs;
         float z = xs = (cameraCtrl.maxPos.x + 0.157f + 0.5285f);
         Vector3 asddd;
         Vector3 asdddc = asddd = boundryRight.position;
         float asdddfd;
         asdddc.x = asdddfd = z;
         Vector3 asdddx;
         boundryRight.position = asdddx = asdddc;
         
         // Moves the camera rig right by the same 0.157 that the minimum was raised by.
         cameraCtrl.gameObject.transform.position += new Vector3(0.157f, 0, 0);
         
         // The spawn markers are set in local space here. This also moves the wall's speed-zone
         // and stop points in Update and the smoke x range in PushWallSmoke.
         waveSpawnL.localPosition = new Vector3(-0.81f, 0.0636f, 36.793f);
         waveSpawnR.localPosition = new Vector3(0.81f, 0.0636f, 36.793f);
      }

      else{}

      //BGM &SFX
      //Main
      if(gl.musicTrigger == 1 && !AudioController.IsPlaying("Horror2"))
         AudioController.PlayMusic("Horror2", 1.0f, 0, 0);
      
      if(gl.sfxTrigger == 1) AudioController.StopAmbienceSound(3);
      

      
      //Set
      cameraCtrl.enable      = false;

      //Set Shake
      cameraShake["RideShake"].layer = 5;
      // RideShake is set once to animation layer 5 and speed 1.3; PushWallStart plays it and
      // Update stops it.
      cameraShake["RideShake"].speed = 1.3f;
      
      //Start
      UIAnim.Play("UIOut");
      
      // The wait lets UIOut start before the walk-in. cameraCtrl stays disabled until
      // WhenAutoMoveOver turns it on.
      yield return new WaitForSeconds(0.4f);
      
      // Starts the scripted walk to x = 0.26. Camera and pad control come back only through
      // WhenAutoMoveOver.
      PlayerAutoMove01();
      // SpawnShadow is sent without requiring a receiver, so a player prefab without a handler is
      // not an error.
      playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
   }

   /// <summary>
   /// Within each frame, the wall moves first, then the camera-limit easing runs, then each wave's
   /// arm check and one-shot setup run in order 1 to 8. Arming one wave therefore blocks every
   /// later wave's check in the same frame, because all of them require every flag to be false.
   /// </summary>
   public void Update ()
   {
      // Wall speed has two zones: fast until the wall is just past waveSpawnL, slower across the
      // arena, then it stops at waveSpawnR minus 0.145.
      if(pushWall)
      {
         // On 19.5/9 the fast zone ends 0.18 past waveSpawnL at 6 times pushSpeed, then 1.1 times.
         // With pushSpeed 0.1 and a 0.02 s frame, that is 0.012 versus 0.0022 units per frame.
         if(screenRatio == "19.5/9")
         {
            if(pushWallTrans.position.x < waveSpawnL.position.x + 0.18f)
            {
               // Translate with no Space argument moves along the wall's own local x axis.
               pushWallTrans.Translate(new Vector3(1, 0, 0) * (Time.deltaTime * pushSpeed) * 6);
            }

            else if(pushWallTrans.position.x >= waveSpawnL.position.x + 0.18f &&
            pushWallTrans.position.x < waveSpawnR.position.x - 0.145f)
            {
               pushWallTrans.Translate(new Vector3(1, 0, 0) * (Time.deltaTime * pushSpeed) * 1.1f);
            }

            else
            {
               // Stopping here also ends smoke and wall damage, since PushWallSmoke and the
               // LateUpdate hit check both depend on pushWall.
               pushWall = false;
               cameraShake.Stop("RideShake");
            }
         }
         
         else
         {
            // On other ratios the fast zone ends 0.12 past waveSpawnL at 4 times pushSpeed, then
            // moves at plain pushSpeed.
            if(pushWallTrans.position.x < waveSpawnL.position.x + 0.12f)
            {
               pushWallTrans.Translate(new Vector3(1, 0, 0) * (Time.deltaTime * pushSpeed) * 4);
            }

            else if(pushWallTrans.position.x >= waveSpawnL.position.x + 0.12f &&
            pushWallTrans.position.x < waveSpawnR.position.x - 0.145f)
            {
               pushWallTrans.Translate(new Vector3(1, 0, 0) * (Time.deltaTime * pushSpeed));
            }

            else
            {
               pushWall = false;
               cameraShake.Stop("RideShake");
            }
         }
         
         // Called every frame the wall runs, including the frame on which it stops.
         PushWallSmoke();
      }
      
      // The limits widen only while playerCtrl.movement.x is nonzero, at 0.8 units per second
      // each, so a player standing still freezes the camera's range. From minPos.x = 3.0 down to
      // 0.19 takes about 3.5 s of movement.
      if(toDefault && playerCtrl.movement.x != 0)
      {
         if(cameraCtrl.minPos.x > defaultPosMinX)
            cameraCtrl.minPos.x -= Time.deltaTime * 0.8f;
         if(cameraCtrl.maxPos.x < defaultPosMaxX)
            cameraCtrl.maxPos.x += Time.deltaTime * 0.8f;
            
         // Snaps the last step's overshoot so the limits land exactly on the defaults.
         if(cameraCtrl.minPos.x <= defaultPosMinX)
            cameraCtrl.minPos.x = defaultPosMinX;
         if(cameraCtrl.maxPos.x >= defaultPosMaxX)
            cameraCtrl.maxPos.x = defaultPosMaxX;
      }
      
      // Arms wave01 when three things hold: no wave is active, wave01 has not run yet, and the
      // player's world x has reached the trigger's world x.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave01_start && playerTrans.position.x >= wave01_Trigger.position.x)
      {
         wave01 = true;
      }
      
      // While this wave is active, toDefault is forced off every frame, which halts any
      // camera-limit easing left over from the previous wave.
      if(wave01)
      {
         toDefault = false;
         
         // One-shot setup: closes the arena around the trigger, moves waveLocation, boundry02 and
         // bossBoundary, then starts the spawns. wave01_start is cleared at the end, so later
         // frames only keep toDefault off.
         if(wave01_start)
         {
            // The arena is built in the trigger's local space: left = trigger x - 0.519717 and
            // right = trigger x + 1.044381, each pulled 0.083 inward on 3/2. A trigger at 5 gives
            // left 4.563283 and right 5.961381.
            if(screenRatio == "3/2")
            {
               var ads = wave01_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               
               var dsf = wave01_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               // The camera limits are read back from the boundaries' world positions after the
               // local writes, 0.5285 inside each boundary.
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
               
            }
            
            else if(screenRatio == "4/3")
            {
               // For a trigger at local x 5: left 4.480283 and right 6.044381. If local and world
               // positions coincide, the camera range becomes 5.008783 to 5.515881.
               var ad = wave01_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               
               var df = wave01_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               // 16/9 uses the same offsets as 4/3.
               var ad = wave01_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               
               var df = wave01_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               // Boundaries match the 4/3 branch; only the camera insets set below differ.
               var ad = wave01_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               
               var df = wave01_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               // Wider insets on this ratio: with the 4/3 example boundaries, min = 4.480283 +
               // 0.68 = 5.160283 and max = 6.044381 - 0.655 = 5.389381.
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            // waveLocation x = left + (right - left) / 2, the midpoint. With 4.480283 and 6.044381
            // that is 5.262332.
            var obee = boundryRight.position.x;
            var oee = (obee - boundryLeft.position.x) / 2;
            
            var odf = boundryLeft.position;
            var odfg = oee + odf.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odfg;
            waveLocation.position = dst1;
            
            // boundry02 goes 0.137 to the right of this wave's bar, read from the bar's world x.
            var dsw1 = bar01Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            // Odd waves also move bossBoundary, to 0.026 left of their bar.
            var obgp = bar01Trans.position.x - 0.026f;
            
            var osig = bossBoundary.position;
            osig.x = obgp;
            
            bossBoundary.position = osig;
            
            // Cleared before the coroutine starts, so the setup cannot run again even though
            // wave01 stays true until Default or Default02 clears it.
            wave01_start = false;
            // Four regular zombies. Waves 1 to 5 and 7 use ZombieWave; waves 6 and 8 use
            // ZombieWave02, which ends with a big zombie.
            StartCoroutine(ZombieWave());
         }
      }
      
      // Same arm rule for wave02. Wave02() can also set this flag directly, skipping both the
      // trigger check and the all-clear test.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave02_start && playerTrans.position.x >= wave02_Trigger.position.x)
      {
         wave02 = true;
      }
      
      if(wave02)
      {
         toDefault = false;
         
         if(wave02_start)
         {
            // Same arena math as wave01, anchored on wave02_Trigger.
            if(screenRatio == "3/2")
            {
               var ads = wave02_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave02_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave02_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave02_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave02_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave02_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave02_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave02_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               // As for every wave on 19.5/9, the insets are 0.68 on the left and 0.655 on the
               // right.
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            // Midpoint again, now between the wave02 boundaries.
            var obee = boundryRight.position.x;
            var oee = (obee - boundryLeft.position.x) / 2;
            
            var odf = boundryLeft.position;
            var odfg = oee + odf.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odfg;
            waveLocation.position = dst1;
            
            // Wave02 moves boundry02 to bar02 only; bossBoundary stays at bar01's spot.
            var dsw1 = bar02Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            // Wave02 spawns through ZombieWave, like wave01.
            wave02_start = false;
            StartCoroutine(ZombieWave());
         }
      }
      
      // Arms wave03 under the same all-clear rule, once the player reaches wave03_Trigger.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave03_start && playerTrans.position.x >= wave03_Trigger.position.x)
      {
         wave03 = true;
      }
      
      if(wave03)
      {
         toDefault = false;
         
         if(wave03_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave03_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave03_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave03_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave03_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave03_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave03_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave03_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave03_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            var obee = boundryRight.position.x;
            var oee = (obee - boundryLeft.position.x) / 2;
            
            var odf = boundryLeft.position;
            var odfg = oee + odf.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odfg;
            waveLocation.position = dst1;
            
            // bar03 places boundry02, and, since this is an odd wave, bossBoundary as well.
            var dsw1 = bar03Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            var obgp = bar03Trans.position.x - 0.026f;
            
            var osig = bossBoundary.position;
            osig.x = obgp;
            
            bossBoundary.position = osig;
            
            wave03_start = false;
            // Wave03 also spawns four regular zombies.
            StartCoroutine(ZombieWave());
         }
      }
      
      // Arms wave04 once the player reaches wave04_Trigger with no wave active.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave04_start && playerTrans.position.x >= wave04_Trigger.position.x)
      {
         wave04 = true;
      }
      
      if(wave04)
      {
         toDefault = false;
         
         if(wave04_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave04_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave04_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave04_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave04_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave04_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave04_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave04_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave04_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            // Same midpoint as the other waves: right minus left, halved, plus left.
            var ob = boundryRight.position.x;
            var o = (ob - boundryLeft.position.x) / 2;
            
            var odef = o + boundryLeft.position.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odef;
            waveLocation.position = dst1;
            
            // Wave04 moves only boundry02, to bar04; bossBoundary stays at bar03's spot.
            var dsw1 = bar04Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            wave04_start = false;
            StartCoroutine(ZombieWave());
         }
      }
      
      // Arms wave05 once the player reaches wave05_Trigger with no wave active.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave05_start && playerTrans.position.x >= wave05_Trigger.position.x)
      {
         wave05 = true;
      }
      
      if(wave05)
      {
         toDefault = false;
         
         if(wave05_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave05_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave05_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave05_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave05_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave05_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave05_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave05_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave05_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            var ob = boundryRight.position.x;
            var o = (ob - boundryLeft.position.x) / 2;
            
            var odef = o + boundryLeft.position.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odef;
            waveLocation.position = dst1;
            
            // bar05 places boundry02 at +0.137 here and bossBoundary at -0.026 below.
            var dsw1 = bar05Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            var dsf1 = bar05Trans.position.x - 0.026f;
            
            var dsf2 = bossBoundary.position;
            dsf2.x = dsf1;
            
            var sdfg = bossBoundary.position = dsf2;
            
            wave05_start = false;
            StartCoroutine(ZombieWave());
         }
      }
      
      // Arms wave06 once the player reaches wave06_Trigger with no wave active.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave06_start && playerTrans.position.x >= wave06_Trigger.position.x)
      {
         wave06 = true;
      }
      
      if(wave06)
      {
         toDefault = false;
         
         if(wave06_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave06_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave06_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave06_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave06_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave06_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave06_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave06_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave06_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            var ob = boundryRight.position.x;
            var o = (ob - boundryLeft.position.x) / 2;
            
            var odef = o + boundryLeft.position.x;
            
            var dst1 = waveLocation.position;
            dst1.x = odef;
            waveLocation.position = dst1;
            
            // Wave06 moves only boundry02, to bar06.
            var dsw1 = bar06Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            wave06_start = false;
            // Wave06 is the first wave whose last spawn is a big zombie.
            StartCoroutine(ZombieWave02());
         }
      }
      
      // Arms wave07 once the player reaches wave07_Trigger with no wave active.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave07_start && playerTrans.position.x >= wave07_Trigger.position.x)
      {
         wave07 = true;
      }
      
      if(wave07)
      {
         toDefault = false;
         
         if(wave07_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave07_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave07_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave07_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave07_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave07_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave07_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave07_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave07_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            var obee = boundryRight.position.x;
            var oee = (obee - boundryLeft.position.x) / 2;
            
            var odf = (oee + boundryLeft.position.x);
            
            var dst1 = waveLocation.position;
            dst1.x = odf;
            waveLocation.position = dst1;
            
            // bar07 places boundry02, and the lines below place bossBoundary.
            var dsw1 = bar07Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            // This is the last wave to move bossBoundary, so it keeps bar07's spot through wave08.
            var dsf1 = bar07Trans.position.x - 0.026f;
            
            var dsf2 = bossBoundary.position;
            dsf2.x = dsf1;
            
            var sdfg = bossBoundary.position = dsf2;
            
            wave07_start = false;
            StartCoroutine(ZombieWave());
         }
      }
      
      // wave08 is the last trigger. Ending it through Default02 starts the stage exit.
      if(!wave01 && !wave02 && !wave03 && !wave04 && !wave05 && !wave06 && !wave07 && !wave08 && wave08_start && playerTrans.position.x >= wave08_Trigger.position.x)
      {
         wave08 = true;
      }
      
      if(wave08)
      {
         toDefault = false;
         
         if(wave08_start)
         {
            if(screenRatio == "3/2")
            {
               var ads = wave08_Trigger.localPosition;
               var odd = ads.x;
               
               var odx = odd - 0.519717f + 0.083f;
               
               var odc = boundryLeft.localPosition;
               
               odc.x = odx;
               
               boundryLeft.localPosition = odc;
               
               var dsf = wave08_Trigger.localPosition;
               var osle = dsf.x;
               
               var oso = osle + 1.044381f - 0.083f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }
            
            else if(screenRatio == "4/3")
            {
               var ad = wave08_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave08_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "16/9")
            {
               var ad = wave08_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave08_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
            }

            else if(screenRatio == "19.5/9")
            {
               var ad = wave08_Trigger.localPosition;
               var od = ad.x;
               
               var od1 = od - 0.519717f;
               
               var od2 = boundryLeft.localPosition;
               
               od2.x = od1;
               
               boundryLeft.localPosition = od2;
               
               var df = wave08_Trigger.localPosition;
               var ose = df.x;
               
               var oso = ose + 1.044381f;
               
               var ods = boundryRight.localPosition;
               
               ods.x = oso;
               
               boundryRight.localPosition = ods;
               
               cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f;
               cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f;
            }

            else{}
            
            var obee = boundryRight.position.x;
            var oee = (obee - boundryLeft.position.x) / 2;
            
            var odf = (oee + boundryLeft.position.x);
            
            var dst1 = waveLocation.position;
            dst1.x = odf;
            waveLocation.position = dst1;
            
            // Wave08 moves only boundry02, to bar08.
            var dsw1 = bar08Trans.position.x + 0.137f;
            
            var obgd = boundry02.position;
            obgd.x = dsw1;
            
            boundry02.position = obgd;
            
            wave08_start = false;
            // The final wave ends with a big zombie via ZombieWave02.
            StartCoroutine(ZombieWave02());
         }
      }
   }

   /// <summary>
   /// Runs after every Update, so the wall-damage check uses the wall position from this frame's
   /// move.
   /// </summary>
   public void LateUpdate ()
   {
      if(pushWall)
      {
         // The timer grows only while below the interval, then holds there until a hit lands.
         if(wallAtkTime < wallAtkTimeInterval)
            wallAtkTime += Time.deltaTime;
            
         // A hit needs the player no more than 0.057 right of the wall, hp above zero, and the
         // player not on layer 14, which NextStage sets for the exit. With an interval of 0.5, a
         // pinned player takes wallAtk every 0.5 s; a player who steps back into reach is hit at
         // once if the timer is already full.
         if(wallAtkTime >= wallAtkTimeInterval)
            if(!(playerTrans.position.x > pushWallTrans.position.x + 0.057f) && hL.hp > 0 && playerTrans.gameObject.layer != 14)
            {
               // Damage and the barrier cancel are delivered by message without requiring a
               // receiver, so without ProcessHpForceL on the player the hit has no effect.
               playerTrans.gameObject.SendMessage("ProcessHpForceL", wallAtk, SendMessageOptions.DontRequireReceiver);
               playerTrans.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
               // Resetting only on a hit keeps the interval measured from the last actual hit.
               wallAtkTime = 0;
            }
      }
      
      // Leapfrog: the tiles stay 2.5447793 apart around the player. Example: bg01 at 0, bg02 at
      // 2.5447793, player at 2.6 moves bg01 to 2.5447793 and bg02 to 5.0895586. Each branch steps
      // once per frame, so a jump of more than one tile catches up over several frames.
      if(loop)
      {
         if(playerTrans.position.x > bg02Trans.position.x)
         {
            // bg01 must take bg02's old x before bg02 advances, or the two tiles would end up on
            // the same spot.
            float bg01X = bg02Trans.position.x;
            Vector3 bg01Pos = bg01Trans.position;
            bg01Pos.x = bg01X;
            bg01Trans.position = bg01Pos;

            float bg02X = bg02Trans.position.x + 2.5447793f;
            Vector3 bg02Pos = bg02Trans.position;
            bg02Pos.x = bg02X;
            bg02Trans.position = bg02Pos;
         }
         
         // Mirror case when the player walks back past bg01: bg02 takes bg01's x first, then bg01
         // moves 2.5447793 behind.
         if(playerTrans.position.x < bg01Trans.position.x)
         {
            float bg02X = bg01Trans.position.x;
            Vector3 bg02Pos = bg02Trans.position;
            bg02Pos.x = bg02X;
            bg02Trans.position = bg02Pos;

            float bg01X = bg01Trans.position.x - 2.5447793f;
            Vector3 bg01Pos = bg01Trans.position;
            bg01Pos.x = bg01X;
            bg01Trans.position = bg01Pos;
         }
      }
   }

   /// <summary>
   /// Spawns one regular zombie through a ground crack. It picks a random spot near the right
   /// boundary, shows a crack and four debris pieces at once, and after 0.15 s spawns the zombie
   /// there.
   /// </summary>
   public IEnumerator SpawnZombie()
   {
      // x = boundryRight x - 0.4 ± 0.17, y is fixed, and z is random between boundryUp's and
      // boundryDown's z.
      Vector3 zombiePos = new Vector3(boundryRight.position.x - 0.4f + UnityEngine.Random.Range(-0.17f, 0.17f),
                                      0.1981766f,
                                      UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z));
      
      // Integer Random.Range excludes the upper bound, so this is 1 or 2 at even odds: 1 gives an
      // unmirrored crack and 2 a mirrored one.
      int crackSpawn = UnityEngine.Random.Range(1, 3);
      
      if(crackSpawn == 1)
      {
         // The crack is placed at y 0.1849 and 0.0151912 lower in z than the zombie, rotated 35
         // degrees about x.
         crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(35, 0, 0));
         
         // Only the x scale is overwritten. Setting a positive value here and a negative one in
         // the other branch fixes the facing on every spawn, whatever scale a reused pooled crack
         // last had.
         float odfgs;
         var odh = odfgs = 0.0009809104f;
         Vector3 odgd;
         Vector3 odgde = odgd = crackInstance.localScale;
         float odfg;
         odgde.x = odfg = odh;
         Vector3 odgdef;
         crackInstance.localScale = odgdef = odgde;
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         // Each debris piece receives a gravity and a sprite variant by message. These calls
         // require a receiver, so the debris prefab must handle Gravity02, Gravity03, Sprite01,
         // Sprite02 and Sprite03, or Unity logs an error.
         crackPieceInstance.SendMessage("Gravity02");
         crackPieceInstance.SendMessage("Sprite01");
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite03");
      }
      
      else
      {
         // The mirrored crack and all its debris are shifted 0.0225157 left.
         crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(35, 0, 0));
         
         float odfgs;
         var odh = odfgs = -0.0009809104f;
         Vector3 odgd;
         Vector3 odgde = odgd = crackInstance.localScale;
         float odfg;
         odgde.x = odfg = odh;
         Vector3 odgdef;
         crackInstance.localScale = odgdef = odgde;

         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity02");
         crackPieceInstance.SendMessage("Sprite01");
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225157f, 0.1849f, (zombiePos.z - 0.0151912f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite03");
      }
      
      // The crack is visible for 0.15 s before the zombie appears.
      yield return new WaitForSeconds(0.15f);
      
      // Picks 1, 2 or 3 at even odds, choosing Zombie01, Zombie02 or Zombie03.
      int zombieSpawn = UnityEngine.Random.Range(1, 4);
      
      if(zombieSpawn == 1)
      {
         zombieInstance = PoolManager.Pools["Enemy"].Spawn(zombie01Prefab, zombiePos,
                     Quaternion.Euler(0, 0, 0));
      }

      else if(zombieSpawn == 2)
      {
         zombieInstance = PoolManager.Pools["Enemy"].Spawn(zombie02Prefab, zombiePos,
                     Quaternion.Euler(0, 0, 0));
      }

      else
      {
         zombieInstance = PoolManager.Pools["Enemy"].Spawn(zombie03Prefab, zombiePos,
                     Quaternion.Euler(0, 0, 0));
      }
      
      // TrapMode is sent without requiring a receiver, so a zombie prefab without a handler just
      // ignores it.
      zombieInstance.gameObject.SendMessage("TrapMode",
                                           SendMessageOptions.DontRequireReceiver);
   }
   
   /// <summary>
   /// Big-zombie version of SpawnZombie. It spawns 0.5 inside the right boundary, uses a larger
   /// crack, and picks an x offset from the crack's facing and the player's side.
   /// </summary>
   public IEnumerator SpawnBigZombie()
   {
      // Both ends of the random z range are shifted by 0.05 relative to the regular spawn.
      Vector3 zombiePos = new Vector3(boundryRight.position.x - 0.5f + UnityEngine.Random.Range(-0.17f, 0.17f),
                                      0.1981766f,
                                      UnityEngine.Random.Range(boundryUp.position.z - 0.05f, boundryDown.position.z + 0.05f));
      
      // Waits one frame before the crack appears.
      yield return null;
      
      int crackSpawn = UnityEngine.Random.Range(1, 3);
      
      if(crackSpawn == 1)
      {
         crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(35, 0, 0));
         // The whole crack scale is set to 0.0012; the mirrored branch flips only x.
         var odfgs = crackInstance.localScale = new Vector3(0.0012f, 0.0012f, 0.0012f);
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity02");
         crackPieceInstance.SendMessage("Sprite01");
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite03");
      }
      
      else
      {
         crackInstance = PoolManager.Pools["GamePool"].Spawn(crackPrefab, new Vector3(zombiePos.x, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(35, 0, 0));
         // The mirrored crack stays at zombiePos.x, while its debris is shifted 0.0225 left.
         crackInstance.localScale = new Vector3(-0.0012f, 0.0012f, 0.0012f);

         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity02");
         crackPieceInstance.SendMessage("Sprite01");
         
         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite02");

         crackPieceInstance = PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new Vector3(zombiePos.x - 0.0225f, 0.1944f, (zombiePos.z - 0.027f)),
                     Quaternion.Euler(0, 0, 0));
         crackPieceInstance.SendMessage("Gravity03");
         crackPieceInstance.SendMessage("Sprite03");
      }
      
      // The crack shows for 0.15 s before the big zombie spawns.
      yield return new WaitForSeconds(0.15f);
      
      // The offset depends on crack facing and player side. Unmirrored: -0.0097 with the player to
      // the right, -0.017 with the player to the left. Mirrored: +0.01618 to the right, +0.0107 to
      // the left. With zombiePos.x 5.0, a mirrored crack and the player to the right, the big
      // zombie appears at 5.01618.
      if(crackInstance.localScale.x > 0)
      {
         // The player's side is taken after the wait, at spawn time.
         if(playerTrans.position.x > zombiePos.x)
         {
            Vector3 odcvcx;
            odcvcx = zombiePos;
            
            float odfg;
            var odf = odfg = -0.0097f;
            Vector3 odxvdf;
            Vector3 odxvdfg = odxvdf = new Vector3(odf, 0, 0);
            
            Vector3 asddsdf;
            var asddsdfg = asddsdf = odcvcx + odxvdfg;
            
            var odgoy = bigZombieInstance = PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, asddsdfg,
                        Quaternion.Euler(0, 0, 0));
         }

         else
         {
            Vector3 odvbsdf;
            var vbcx = odvbsdf = zombiePos;
            
            float odfgg;
            var fg = odfgg = -0.017f;
            Vector3 odvdf;
            Vector3 odvdfg = odvdf = new Vector3(fg, 0, 0);
            
            Vector3 sdffg;
            sdffg = vbcx + odvdfg;
            var odgpp = bigZombieInstance = PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, sdffg,
                        Quaternion.Euler(0, 0, 0));
         }

      }
      
      else
      {
         if(playerTrans.position.x > zombiePos.x)
         {
            Vector3 odef;
            var ef = odef = zombiePos;
            
            float odfgg;
            var cef = odfgg = 0.01618f;
            Vector3 odf;
            Vector3 odfg = odf = new Vector3(cef, 0, 0);
            
            Vector3 sdfg;
            Vector3 sdfgh = sdfg = ef + odfg;
            var odgqp = bigZombieInstance = PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, sdfg,
                        Quaternion.Euler(0, 0, 0));
         }

         else
         {
            Vector3 odefg;
            var efg = odefg = zombiePos;
            
            float odfgh;
            var fgh = odfgh = 0.0107f;
            Vector3 odfg;
            Vector3 odfgg = odfg = new Vector3(fgh, 0, 0);
            
            Vector3 sdfgh;
            sdfgh = efg + odfgg;
            var odgrs = bigZombieInstance = PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, sdfgh,
                        Quaternion.Euler(0, 0, 0));
         }

      }
      
      // As with regular zombies, TrapMode is sent right after the spawn.
      bigZombieInstance.gameObject.SendMessage("TrapMode",
                                              SendMessageOptions.DontRequireReceiver);
   }
   
   /// <summary>
   /// Starts four SpawnZombie coroutines with random 0.3 to 1 s gaps between them. Each runs on its
   /// own, so the last zombie appears between 0.9 and 3 s, plus 0.15 s, after the wave starts.
   /// </summary>
   public IEnumerator ZombieWave()
   {
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnZombie());
   }
   
   /// <summary>
   /// Same timing as ZombieWave, but the fourth spawn is a big zombie.
   /// </summary>
   public IEnumerator ZombieWave02()
   {
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnZombie());
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1));
      StartCoroutine(SpawnBigZombie());
   }
   
   /// <summary>
   /// Fades out, records completion and progress, alternates the bonus level, clears the public
   /// pool, and loads the "Loading" scene after 0.4 s in total.
   /// </summary>
   public IEnumerator LoadLevel()
   {
      loadLevel = true;
      
      fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
      
      // These marker keys are written only when missing, so later clears leave them untouched.
      if(!ES2.Exists("Section09Done")) ES2.Save(1, "Section09Done");
      
      // Progress is only raised, never lowered: a saved 40 stays 40.
      if(stageProgress < 37) ES2.Save(37, "Stage");
      if(!ES2.Exists("Stage1004")) ES2.Save(1 , "Stage1004");

      // Bonus alternation: with no saved key, a first value of 1 or 2 is rolled, then the other
      // value is stored along with its level name. A roll of 1 saves BonusLevel 2 and LoadLevel
      // "Bonus2"; the next clear reads 2 and saves 1 and "Bonus1".
      int bonusLevel;
      if(!ES2.Exists("BonusLevel")) bonusLevel = UnityEngine.Random.Range(1, 3);
      else bonusLevel = ES2.Load<int>("BonusLevel");
         
      if(bonusLevel == 1)
      {
         ES2.Save(2, "BonusLevel");
         ES2.Save("Bonus2", "LoadLevel");
      }
      
      else
      {
         ES2.Save(1, "BonusLevel");
         ES2.Save("Bonus1", "LoadLevel");
      }
      
      yield return new WaitForSeconds(0.3f);
         
      // PublicPool instances are despawned before the scene change.
      PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
      
      yield return new WaitForSeconds(0.1f);
      // The "Loading" scene must be in the build's scene list for this load to work.
      Application.LoadLevel("Loading");
   }
   
   /// <summary>
   /// Same fade and pool cleanup as LoadLevel, but nothing is saved; it then loads the scene named
   /// "36".
   /// </summary>
   public IEnumerator RestartLevel()
   {
      loadLevel = true;
      
      fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
      
      yield return new WaitForSeconds(0.3f);
      PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
      
      yield return new WaitForSeconds(0.1f);
      Application.LoadLevel("36");
   }
   
   /// <summary>
   /// Sets wave02 directly. Its setup still runs only while wave02_start is true, and while wave02
   /// stays true no other wave can arm.
   /// </summary>
   public void Wave02()             { wave02 = true;}
   
   /// <summary>
   /// Ends a wave without leaving the stage. It clears every wave flag, shows fingerObj and
   /// arrowObj, starts the camera-limit easing, opens the boundaries to the stage edges at once,
   /// and zeros the GameLogic counters.
   /// </summary>
   public void Default()
   {
      // Each guarded line has the same effect as assigning false directly.
      if(wave01)         wave01         = false;
      if(wave02)         wave02         = false;
      if(wave03)         wave03         = false;
      if(wave04)         wave04         = false;
      if(wave05)         wave05         = false;
      if(wave06)         wave06         = false;
      if(wave07)         wave07         = false;
      if(wave08)         wave08         = false;
      
      fingerObj.GetComponent<Renderer>().enabled = true;
      arrowObj.GetComponent<Renderer>().enabled  = true;
      fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
      
      // The boundaries move now, but the camera limits reach defaultPosMinX and defaultPosMaxX
      // only through Update's easing while the player moves.
      toDefault = true;
      
      if(screenRatio == "3/2")
      {
         // These defaults match the limits Start sets for the same ratio.
         defaultPosMinX = 0.19f;
         defaultPosMaxX = wave08_Trigger.position.x + 0.584f;

         float psp;
         var pp = psp = defaultPosMinX - 0.5285f + 0.083f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         bspzp1.x = bspzpp = pp;
         Vector3 bspzpd;
         boundryLeft.position = bspzpd = bspzp1;

         float lp;
         var p = lp = defaultPosMaxX + 0.5285f - 0.083f;
         Vector3 bspzpf;
         Vector3 bspzpf1 = bspzpf = boundryRight.position;
         float bspzpfp;
         bspzpf1.x = bspzpfp = p;
         Vector3 bspzpfd;
         boundryRight.position = bspzpfd = bspzpf1;
      }

      else if(screenRatio == "4/3")
      {
         defaultPosMinX = 0.19f;
         defaultPosMaxX = wave08_Trigger.position.x + 0.584f;

         float psp;
         var pp = psp = defaultPosMinX - 0.5285f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         bspzp1.x = bspzpp = pp;
         Vector3 bspzpd;
         boundryLeft.position = bspzpd = bspzp1;

         float lp;
         var p = lp = defaultPosMaxX + 0.5285f;
         Vector3 bspzpf;
         Vector3 bspzpf1 = bspzpf = boundryRight.position;
         float bspzpfp;
         bspzpf1.x = bspzpfp = p;
         Vector3 bspzpfd;
         boundryRight.position = bspzpfd = bspzpf1;
      }

      else if(screenRatio == "16/9")
      {
         defaultPosMinX = 0.19f;
         defaultPosMaxX = wave08_Trigger.position.x + 0.584f;

         float psp;
         var pp = psp = defaultPosMinX - 0.5285f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         bspzp1.x = bspzpp = pp;
         Vector3 bspzpd;
         boundryLeft.position = bspzpd = bspzp1;

         float lp;
         var p = lp = defaultPosMaxX + 0.5285f;
         Vector3 bspzpf;
         Vector3 bspzpf1 = bspzpf = boundryRight.position;
         float bspzpfp;
         bspzpf1.x = bspzpfp = p;
         Vector3 bspzpfd;
         boundryRight.position = bspzpfd = bspzpf1;
      }

      else if(screenRatio == "19.5/9")
      {
         // 19.5/9 defaults: min 0.347, and max 0.157 below the 4/3 value, as in Start.
         defaultPosMinX = 0.347f;
         defaultPosMaxX = wave08_Trigger.position.x + 0.584f - 0.157f;

         float asd;
         var x = asd = (cameraCtrl.minPos.x - 0.157f - 0.5285f);
         Vector3 asdd;
         Vector3 asdd1 = asdd = boundryLeft.position;
         float asdd1f;
         asdd1f = asdd1.x = x;
         Vector3 asdd1g;
         boundryLeft.position = asdd1g = asdd1;
         
         float xs;
         var z = xs = (cameraCtrl.maxPos.x + 0.157f + 0.5285f);
         Vector3 asddd;
         Vector3 asdddc = asddd = boundryRight.position;
         float asdddcd;
         asdddcd = asdddc.x = z;
         Vector3 asdddcef;
         boundryRight.position = asdddcef = asdddc;
      }

      else{}

      // Kill and total counters, and their Add counterparts, are zeroed for the next wave.
      gl.totleCount    = 0;
      gl.killCount     = 0;
      gl.totleCountAdd = 0;
      gl.killCountAdd  = 0;
   }
   
   /// <summary>
   /// Like Default, but the right side opens only to wave08's arena edge, boundry02 and
   /// bossBoundary are parked at x = -10, and if wave08 was active the background loop stops and
   /// NextStage begins.
   /// </summary>
   public void Default02()
   {
      if(wave01) wave01 = false;
      if(wave02) wave02 = false;
      if(wave03) wave03 = false;
      if(wave04) wave04 = false;
      if(wave05) wave05 = false;
      if(wave06) wave06 = false;
      if(wave07) wave07 = false;
      // Ending wave08 this way is what leads out of the stage.
      if(wave08) {wave08 = false; loop = false; StartCoroutine(NextStage());}
      
      fingerObj.GetComponent<Renderer>().enabled = true;
      arrowObj.GetComponent<Renderer>().enabled  = true;
      fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
      
      toDefault = true;

      if(screenRatio == "3/2")
      {
         defaultPosMinX = 0.19f;
         
         float psp;
         var pp = psp = defaultPosMinX - 0.5285f + 0.083f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         var bspzpd = bspzpp = bspzp1.x = pp;
         boundryLeft.position = bspzp1;
         
         float lp;
         // On 3/2 the right boundary is pulled 0.083 inward, as in the wave setup.
         var p = lp = wave08_Trigger.localPosition.x + 1.044381f - 0.083f;
         Vector3 bdfgs;
         var bdfgs1 = bdfgs = boundryRight.localPosition;
         float bdsffgs;
         var bspzpfd = bdsffgs = bdfgs1.x = p;
         
         boundryRight.localPosition = bdfgs1;
         // defaultPosMaxX is read from the boundary's world x after the local write, 0.5285 inside
         // it.
         defaultPosMaxX = boundryRight.position.x - 0.5285f;
      }

      else if(screenRatio == "4/3")
      {
         defaultPosMinX = 0.19f;
         
         float psp;
         var pp = psp = defaultPosMinX - 0.5285f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         var bspzpd = bspzpp = bspzp1.x = pp;
         boundryLeft.position = bspzp1;
         
         float lp;
         // Example: a wave08 trigger at local x 10 places the boundary at 11.044381, and if local
         // and world coincide, defaultPosMaxX is 10.515881.
         var p = lp = wave08_Trigger.localPosition.x + 1.044381f;
         Vector3 bspzpf;
         var bspzpf1 = bspzpf = boundryRight.localPosition;
         float bspzpfp;
         var bspzpff = bspzpfp = bspzpf1.x = p;
         
         var bspzpfd = boundryRight.localPosition = bspzpf1;
         defaultPosMaxX = boundryRight.position.x - 0.5285f;
      }

      else if(screenRatio == "16/9")
      {
         defaultPosMinX = 0.19f;
         
         float psp;
         var pp = psp = defaultPosMinX - 0.5285f;
         Vector3 bspzp;
         var bspzp1 = bspzp = boundryLeft.position;
         float bspzpp;
         var bspzpd = bspzpp = bspzp1.x = pp;
         boundryLeft.position = bspzp1;
         
         float lp;
         var p = lp = wave08_Trigger.localPosition.x + 1.044381f;
         Vector3 bspzpf;
         var bspzpf1 = bspzpf = boundryRight.localPosition;
         float bspzpfp;
         var bspzpf1g = bspzpfp = bspzpf1.x = p;
         
         var bspzpfd = boundryRight.localPosition = bspzpf1;
         defaultPosMaxX = boundryRight.position.x - 0.5285f;
      }

      else if(screenRatio == "19.5/9")
      {
         defaultPosMinX = 0.347f;
         
         float asd;
         var x = asd = (defaultPosMinX - 0.157f - 0.5285f);
         Vector3 asdd;
         Vector3 asdd1 = asdd = boundryLeft.position;
         float asdd1f;
         var asdd1e = asdd1f = asdd1.x = x;
         var asdd1g = boundryLeft.position = asdd1;
         
         float xs;
         // The same arena edge as the other ratios; the extra 0.157 is applied to the eased target
         // below.
         var z = xs = (wave08_Trigger.localPosition.x + 1.044381f);
         Vector3 asddd;
         Vector3 boundryRightLocalPos = asddd = boundryRight.localPosition;
         float asdddcd;
         var asdddcd1 = asdddcd = boundryRightLocalPos.x = z;
         var asdddx = boundryRight.localPosition = boundryRightLocalPos;
         
         // The extra 0.157 narrows the eased maximum, like the other 19.5/9 camera limits.
         defaultPosMaxX = boundryRight.position.x - 0.5285f - 0.157f;
      }

      else {}
      
      // x = -10 lies left of both minimum camera limits set in this class (0.19 and 0.347).
      int sfgfg = -10;
      Vector3 xdgbd;
      var bg = xdgbd = boundry02.position;
      float dsffd;
      var dsffdg = dsffd = bg.x = sfgfg;
      boundry02.position = bg;
      
      int sdfhd = -10;
      Vector3 sdfds;
      var bsj = sdfds = bossBoundary.position;
      float dsffdfd;
      var dsffd1 = dsffdfd = bsj.x = sdfhd;
      bossBoundary.position = bsj;

      // Counters are cleared, as in Default.
      gl.totleCount    = 0;
      gl.killCount     = 0;
      gl.totleCountAdd = 0;
      gl.killCountAdd  = 0;
   }
   
   /// <summary>
   /// Exit sequence. It puts the player on layer 14, out of the wall hit check, hides the UI and
   /// removes control, waits 1.2 s, walks the player toward x = 99, saves HP, waits 3 s, then loads
   /// the next level. With LoadLevel's waits, that is about 4.6 s in all.
   /// </summary>
   public IEnumerator NextStage()
   {
      playerTrans.gameObject.layer = 14;
      playerTrans.gameObject.SendMessage("SnapFalse", SendMessageOptions.DontRequireReceiver);
      
      UIOut();
      
      // Sent with the default options, so the pad must handle CtrlFalse or Unity logs an error.
      movePad.SendMessage("CtrlFalse");
      playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
      
      yield return new WaitForSeconds(1.2f);
      
      playerTrans.gameObject.SendMessage("AutoMoveTarget",
                                         new Vector3(99, 0.1981766f, -0.2666858f),
                                         SendMessageOptions.DontRequireReceiver);
  
      playerTrans.gameObject.SendMessage("AutoMoveTargetDir",
                                         false,
                                         SendMessageOptions.DontRequireReceiver);
      
      // SaveHp is sent before the 3 s wait, so the stored health is the value at the start of the
      // walk.
      playerCtrl.gameObject.SendMessage("SaveHp",
                                        SendMessageOptions.DontRequireReceiver);
      
      yield return new WaitForSeconds(3);
      
      // LoadLevel runs as its own coroutine and handles the fade and the scene change.
      StartCoroutine(LoadLevel());
   }
   
   /// <summary>
   /// Hides the three trap buttons, plays the Trap and Wall sounds, then starts the wall and the
   /// camera shake.
   /// </summary>
   public void PushWallStart()
   {
      trapButton01Render.enabled = false;
      trapButton02Render.enabled = false;
      trapButton03Render.enabled = false;
      
      AudioController.Play("Trap");
      AudioController.Play("Wall");
      
      pushWall = true;
      cameraShake.Play("RideShake");
   }
   
   /// <summary>
   /// Called once per frame from Update while the wall moves, and spawns at most one puff per call.
   /// </summary>
   public void PushWallSmoke()
   {
      smokeTime += Time.deltaTime;
      
      if(smokeTime >= smokeTimeInterval)
      {
         // 1 or 2 at even odds, choosing between the two smoke prefabs.
         int smokeSpawn = UnityEngine.Random.Range(1, 3);
         Transform smokeIns;
         
         // x is random between waveSpawnL + 0.265 and waveSpawnR - 0.165, y is 1.841 ± 0.2, and z
         // is fixed at -1.716.
         if(smokeSpawn == 1)
            smokeIns = PoolManager.Pools["GamePool"].Spawn(smoke01Prefab,
                                                           new Vector3(UnityEngine.Random.Range(waveSpawnL.position.x + 0.265f, waveSpawnR.position.x - 0.165f),
                                                                       1.841f + UnityEngine.Random.Range(-0.2f, 0.2f),
                                                                       -1.716f),
                                                           Quaternion.identity);
                                                           
         else
            smokeIns = PoolManager.Pools["GamePool"].Spawn(smoke02Prefab,
                                                           new Vector3(UnityEngine.Random.Range(waveSpawnL.position.x + 0.265f, waveSpawnR.position.x - 0.165f),
                                                                       1.841f + UnityEngine.Random.Range(-0.2f, 0.2f),
                                                                       -1.716f),
                                                           Quaternion.identity);
         
         // Each puff returns to the pool after 1 s.
         PoolManager.Pools["GamePool"].Despawn(smokeIns, 1.0f);
         
         smokeTime = 0;
         // The next puff comes after a random 0.3 to 1.3 s.
         smokeTimeInterval = UnityEngine.Random.Range(0.3f, 1.3f);
      }
   }
   
   /// <summary>
   /// Walks the player to x = 0.26 at the stage start; both messages are optional for the receiver.
   /// </summary>
   public void PlayerAutoMove01()
   {
      playerTrans.gameObject.SendMessage("AutoMoveTarget",
                                         new Vector3(0.26f, 0.1981766f, -0.2959051f),
                                         SendMessageOptions.DontRequireReceiver);

      playerTrans.gameObject.SendMessage("AutoMoveTargetDir",
                                         false,
                                         SendMessageOptions.DontRequireReceiver);
   }
   
   /// <summary>
   /// Intro after the walk-in. The wall starts; 0.7 s later the player gets Query; 0.7 s after
   /// that, ScaleL; 1 s later the camera is enabled and aimed at cameraPoint01 with Horror3 music.
   /// 2.5 s later the camera returns to the player and the UI comes back, and control returns 0.5 s
   /// after that: 5.4 s in all.
   /// </summary>
   public IEnumerator WhenAutoMoveOver()
   {
      PushWallStart();
      yield return new WaitForSeconds(0.7f);
      
      playerTrans.gameObject.SendMessage("Query", SendMessageOptions.DontRequireReceiver);
      yield return new WaitForSeconds(0.7f);
      
      playerTrans.gameObject.SendMessage("ScaleL", SendMessageOptions.DontRequireReceiver);
      yield return new WaitForSeconds(1.0f);
      
      // The camera was disabled in Start; enabling it here lets it move to cameraPoint01.
      cameraCtrl.enable = true;
      ChangeCameraTarget01();
      
      // Horror3 replaces the music only when music is switched on.
      if(gl.musicTrigger == 1)
         AudioController.PlayMusic("Horror3", 1.0f, 0, 0);
      
      yield return new WaitForSeconds(2.5f);
      // Camera recovery runs alongside the rest of this coroutine.
      StartCoroutine(RecoverCameraTarget());
      
      playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
      playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
      cameraCtrl.enable      = true;
      
      // UIIn is played before control returns, half a second ahead of it.
      UIAnim.Play("UIIn");
      yield return new WaitForSeconds(0.5f);
      
      movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
   }
   
   /// <summary>
   /// Releases the camera from its limits and offset and points it at cameraPoint01, with smooth
   /// set to 4.
   /// </summary>
   public void ChangeCameraTarget01()
   {
      cameraCtrl.clamp       = false;
      cameraCtrl.enableOffset = false;
      cameraCtrl.smooth      = 4;
      cameraCtrl.targetTrans   = cameraPoint01;
   }
   
   /// <summary>
   /// Points back at the player with clamp and offset turned on, leaves smooth at its current value
   /// for 1 s, then sets it to 5.
   /// </summary>
   public IEnumerator RecoverCameraTarget()
   {
            cameraCtrl.targetTrans   = playerTrans;
      cameraCtrl.clamp       = true;
      cameraCtrl.enableOffset = true;
      yield return new WaitForSeconds(1.0f);
      cameraCtrl.smooth      = 5;
   }
   
   /// <summary>
   /// Public wrapper that plays the UIIn clip on the UI camera.
   /// </summary>
   public void UIIn()
      {UIAnim.Play("UIIn");}
   
   /// <summary>
   /// Public wrapper for the UIOut clip; NextStage also uses it.
   /// </summary>
   public void UIOut()
      {UIAnim.Play("UIOut");}

   /// <summary>
   /// Unlike the CtrlFalse message in NextStage, these two wrappers do not require a receiver.
   /// </summary>
   public void CtrlTrue()
      {movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);}

   public void CtrlFalse()
      {movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);}
}
