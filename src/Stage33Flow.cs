/*
 * Runs one stage from its opening cutscene to the level exit. Awake creates the player from a
 * prefab chosen by outfit number, Start plays a timed cutscene and then hands control back, and
 * Update drives a series of enemy waves. CutThunder02 is started near the end of the cutscene; it
 * spawns five scripted zombies and then raises wave0, while later waves start when the player
 * walks past trigger objects. Each wave narrows the side boundaries and camera limits around its
 * trigger and spawns on a random timer gated by counters on the GameLogic component. When a wave
 * finishes, Default or Default02 restores the wide limits and zeroes those counters. After wave0
 * or wave03 finishes, reaching the exit x runs NextStage, which walks the player off, tweens their
 * ground height, saves progress and loads the Loading scene.
 */
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public class Stage33Flow : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Copied from the GameLogic component in Start and compared against the exact strings "3/2",
    /// "4/3", "16/9" and "19.5/9"; any other value skips every ratio-specific boundary and camera
    /// placement in this class.
    /// </summary>
    private string? screenRatio;
    /// <summary>
    /// Saved under the "LoadLevel" key by LoadLevel just before the Loading scene is opened.
    /// </summary>
    public string? nextLevelName;
   
    public bool cutStart;
    /// <summary>
    /// Each wave flag is true while that wave is running; Update handles the set-up, spawning and
    /// completion check of whichever flags are set.
    /// </summary>
    public bool wave0;
    public bool wave01;
    public bool wave02;
    public bool wave03;
    private bool nextStage;
    /// <summary>
    /// One-shot latches: each starts true and is cleared once its wave's boundary set-up has run,
    /// so the set-up happens once. For wave01 to wave03, the cleared latch also stops the trigger
    /// check from starting that wave again.
    /// </summary>
    private bool wave0_start = true;
    private bool wave01_start = true;
    private bool wave02_start = true;
    private bool wave03_start = true;
    private bool cut01_start = true;
   

    /// <summary>
    /// Animation on the UI camera; Start plays "UIOut" before the cutscene and "UIIn" when the
    /// player gets control back.
    /// </summary>
    private UnityEngine.Animation? UIAnim;
    /// <summary>
    /// Default and Default02 switch on the renderers of the arrow and finger objects when a wave
    /// ends, and send PlayFingerAnim to the finger.
    /// </summary>
    public UnityEngine.GameObject? arrowObj;
    public UnityEngine.GameObject? fingerObj;

    /// <summary>
    /// Receives FadeIn at the start of LoadLevel and RestartLevel, 0.4 s before the scene changes.
    /// </summary>
    public UnityEngine.GameObject? fadeObj; 

    /// <summary>
    /// Loaded from Resources in Awake according to the outfit number; playerPrefab is its Transform
    /// and is used for the single Instantiate call.
    /// </summary>
    private UnityEngine.GameObject? playerPrefabObj;
    private UnityEngine.Transform? playerPrefab;
    /// <summary>
    /// Looked up through the Player tag in Start, after Awake has instantiated the player; Update
    /// and LateUpdate read its position every frame.
    /// </summary>
    private UnityEngine.Transform? playerTrans;
    private PlayerCtrl_Touch? playerCtrl;
    /// <summary>
    /// Prefab handles are resolved from the PoolManager pools in Start. Each matching Instance
    /// field holds only the most recent spawn and is overwritten by the next one.
    /// </summary>
    private UnityEngine.Transform? enemy01Prefab;
    private UnityEngine.Transform? enemyInstance;
    private UnityEngine.Transform? flyEnemyPrefab;
    private UnityEngine.Transform? thunderPrefab;
    private UnityEngine.Transform? thunderLightPrefab;
    private UnityEngine.Transform? magicGlowPrefab;
    private UnityEngine.Transform? magicGlowInstance;
    private UnityEngine.Transform? smokePrefab;
    private UnityEngine.Transform? smokeInstance;
    private CameraCtrl? cameraCtrl;
    private GameLogic? gl;
    private MovePad? movePad;

    /// <summary>
    /// Seconds since the last spawn tick. Every wave shares it, and it is reset to 0 only on a
    /// tick, so a new wave starts with whatever time was left over from the previous one.
    /// </summary>
    public float time;
    /// <summary>
    /// Delay until the next spawn tick; it starts at 1 s and is redrawn from the range 0.7 to 2.5 s
    /// after every tick.
    /// </summary>
    private float timeInterval = 1;
    /// <summary>
    /// Scene objects found by name in Awake. The left and right boundaries are moved to fence in
    /// each wave. Their x also clamps zombie spawns and sets the spawn x for edge enemies, while
    /// the up and down z values bound the spawn depth.
    /// </summary>
    private UnityEngine.Transform? boundryLeft;
    private UnityEngine.Transform? boundryRight;
    private UnityEngine.Transform? boundryUp;
    private UnityEngine.Transform? boundryDown;
    private UnityEngine.Transform? boundry01;
    private UnityEngine.Transform? boundry02;
    /// <summary>
    /// The world x of the wave01 to wave03 triggers is compared with the player's x to start those
    /// waves, and the local x of each trigger anchors that wave's boundary placement.
    /// </summary>
    private UnityEngine.Transform? wave0_Trigger;
    private UnityEngine.Transform? wave01_Trigger;
    private UnityEngine.Transform? wave02_Trigger;
    private UnityEngine.Transform? wave03_Trigger;
    private UnityEngine.Collider? wave01R_Collider;
    private UnityEngine.Collider? wave02L_Collider;
    private UnityEngine.Collider? wave02R_Collider;
    /// <summary>
    /// Moved to the midpoint between the boundaries when a wave starts; SpawnEnemy and
    /// SpawnEnemyFly compare the player's x with it to choose which edge to spawn at.
    /// </summary>
    public UnityEngine.Transform? waveLocation;
    public UnityEngine.Transform? waveSpawnL;
    public UnityEngine.Transform? waveSpawnR;
    /// <summary>
    /// Fixed camera targets: points 01 to 03 are used by the cutscene and point 04 by the exit. For
    /// the 19.5/9 ratio, Start moves cameraPoint04 to a set local position.
    /// </summary>
    public UnityEngine.Transform? cameraPoint01;
    public UnityEngine.Transform? cameraPoint02;
    public UnityEngine.Transform? cameraPoint03;
    public UnityEngine.Transform? cameraPoint04;

    /// <summary>
    /// Two background tiles that LateUpdate leapfrogs so that the player always stays between them.
    /// </summary>
    public UnityEngine.Transform? bg01Trans;
    public UnityEngine.Transform? bg02Trans;
    
    /// <summary>
    /// End value of the ground-height tween in NextStage; the player's groundHeight is animated
    /// from its current value to this value over 1 s.
    /// </summary>
    public float groundHeightDeep;

    /// <summary>
    /// Cutscene actors. blackKnightTrans is destroyed at the end of Start, so SpawnAngerEfx and
    /// Angry can only run before that point.
    /// </summary>
    public UnityEngine.Transform? blackKnightTrans;
    public SmoothMoves.BoneAnimation? blackKnightAnim;
    public UnityEngine.Transform? eyeTrans;
    public UnityEngine.Animation? eyeMoveAnim;
    public SmoothMoves.BoneAnimation? eyeAnim;

    /// <summary>
    /// Set by Default and Default02 and cleared while any wave runs; while it is set, Update eases
    /// the camera limits back out toward defaultPosMinX and defaultPosMaxX.
    /// </summary>
    private bool toDefault;
    private float defaultPosMinX;
    private float defaultPosMaxX;

    private AudioController? publicAudio;
    private AudioController? thisAudio;
    /// <summary>
    /// Handle to the looping electric sound started in CutThunder01, kept so the same coroutine can
    /// fade it out 2.2 s later.
    /// </summary>
    private AudioObject? elecSfx;

    /// <summary>
    /// Spawn points for the five scripted zombies in CutThunder02, used in order from 01 to 05.
    /// </summary>
    public UnityEngine.Transform? zPos01;
    public UnityEngine.Transform? zPos02;
    public UnityEngine.Transform? zPos03;
    public UnityEngine.Transform? zPos04;
    public UnityEngine.Transform? zPos05;

    private UnityEngine.Transform? crackPrefab;
    private UnityEngine.Transform? crackInstance;
    private UnityEngine.Transform? crackPiecePrefab;
    private UnityEngine.Transform? crackPieceInstance;
    private UnityEngine.Transform? zombie01Prefab;
    private UnityEngine.Transform? zombie02Prefab;
    private UnityEngine.Transform? zombie03Prefab;
    private UnityEngine.Transform? zombieInstance;
    private UnityEngine.Transform? bigZombiePrefab;
    private UnityEngine.Transform? bigZombieInstance;

    /// <summary>
    /// Saved stage progress, read from the "Stage" key in Start. LoadLevel writes 34 only when this
    /// value is lower, so the saved progress never goes down.
    /// </summary>
    private int stageProgress = 0;
    private UnityEngine.Transform? angerEfxPrefab;
    private UnityEngine.Transform? angryPrefab;
      
    /// <summary>
    /// Collects scene references and creates the player. Every FindWithTag or Find call here
    /// assumes the object exists, because both return null otherwise and the chained GetComponent
    /// call then throws.
    /// </summary>
    public virtual void Awake()
    {
        publicAudio = (AudioController)UnityEngine.GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
        thisAudio = (AudioController)UnityEngine.GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
        // GameLogic must sit on the same GameObject; the outfit, screenRatio, music and sfx
        // switches, and all the wave counters are read through this reference.
        gl = (GameLogic)GetComponent(typeof(GameLogic));

        // Outfit 0 uses the base prefab; any other number n loads "Players/Outfit/Player_On", so
        // outfit 3 loads "Players/Outfit/Player_O3".
        if(gl!.outfit == 0)
            playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Player");
        else
            playerPrefabObj = (UnityEngine.GameObject)UnityEngine.Resources.Load("Players/Outfit/Player_O" + gl.outfit);  
        playerPrefab = (UnityEngine.Transform)playerPrefabObj!.GetComponent(typeof(UnityEngine.Transform));
        cameraCtrl = (CameraCtrl)UnityEngine.GameObject.FindWithTag("CameraRoot")!.GetComponent(typeof(CameraCtrl));
        movePad = (MovePad)UnityEngine.GameObject.FindWithTag("MovePad")!.GetComponent(typeof(MovePad));
        
        UIAnim = (UnityEngine.Animation)UnityEngine.GameObject.FindWithTag("UICamera")!.GetComponent(typeof(UnityEngine.Animation));              
        boundryLeft = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryLeft")!.GetComponent(typeof(UnityEngine.Transform));
        boundryRight = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryRight")!.GetComponent(typeof(UnityEngine.Transform));
        boundryUp = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryUp")!.GetComponent(typeof(UnityEngine.Transform));
        boundryDown = (UnityEngine.Transform)UnityEngine.GameObject.Find("BoundryDown")!.GetComponent(typeof(UnityEngine.Transform));
        boundry01 = (UnityEngine.Transform)UnityEngine.GameObject.Find("Boundry01")!.GetComponent(typeof(UnityEngine.Transform));
        boundry02 = (UnityEngine.Transform)UnityEngine.GameObject.Find("Boundry02")!.GetComponent(typeof(UnityEngine.Transform));
        wave0_Trigger = (UnityEngine.Transform)UnityEngine.GameObject.Find("Wave0_Trigger")!.GetComponent(typeof(UnityEngine.Transform));
        wave01_Trigger = (UnityEngine.Transform)UnityEngine.GameObject.Find("Wave01_Trigger")!.GetComponent(typeof(UnityEngine.Transform));
        wave02_Trigger = (UnityEngine.Transform)UnityEngine.GameObject.Find("Wave02_Trigger")!.GetComponent(typeof(UnityEngine.Transform));
        wave03_Trigger = (UnityEngine.Transform)UnityEngine.GameObject.Find("Wave03_Trigger")!.GetComponent(typeof(UnityEngine.Transform));

        // Places the player at a fixed start point. Its y of 0.1981766 is the same ground height
        // used for zombies and walking enemies, and Start finds the new object through its Player
        // tag.
        UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(-0.6370365f, 0.1981766f, -0.2959051f), UnityEngine.Quaternion.identity);
    }

    /// <summary>
    /// Coroutine that resolves prefabs, sets the screen-ratio limits, plays the opening cutscene as
    /// a fixed timeline of yields, and then returns control. The waits add up to about 19 s.
    /// Changing any wait shifts everything after it, including when CutThunder02 begins the
    /// scripted spawns that lead into wave0.
    /// </summary>
    public virtual IEnumerator Start()
    {
      // Read once here; only LoadLevel uses this value.
      stageProgress = ES2.Load<int>("Stage");

      screenRatio = gl!.screenRatio;
      playerTrans = (UnityEngine.Transform)UnityEngine.GameObject.FindWithTag("Player")!.GetComponent(typeof(UnityEngine.Transform));
      playerCtrl = (PlayerCtrl_Touch)UnityEngine.GameObject.FindWithTag("Player")!.GetComponent(typeof(PlayerCtrl_Touch));
      
      // Each pool name and prefab name here must already be registered with PoolManager when Start
      // runs.
      angerEfxPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
      angryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];
         
      thunderPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ThunderCut"];
      thunderLightPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ThunderLight"];
      magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
      smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
      
      enemy01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy10"];
      flyEnemyPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["FlyEnemy01"];
      crackPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["HoleCrack"];
      crackPiecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["CrackPiece"];
      zombie01Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie01"];
      zombie02Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie02"];
      zombie03Prefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Zombie03"];
      bigZombiePrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["BigZombie"];
      
      // Per-ratio play area: the camera travels between minPos.x and maxPos.x, and each boundary
      // sits 0.5285 beyond its camera limit. For 3/2 the boundaries are pulled 0.083 further in,
      // giving left = 0.19 − 0.5285 + 0.083 = −0.2555 and right = 8.13 + 0.5285 − 0.083 = 8.5755.
      if(screenRatio == "3/2")
      {
        cameraCtrl.minPos.x = 0.19f;
        cameraCtrl.maxPos.x = 8.13f;
        float min;
        // Transform.position returns a copy, so each boundary edit reads the vector, changes x and
        // assigns it back; y and z keep their scene values.
        var boundryLeft_position_tmp__0 = boundryLeft.position;
        boundryLeft_position_tmp__0.x = min = cameraCtrl.minPos.x - 0.5285f + 0.083f;
        boundryLeft.position = boundryLeft_position_tmp__0;
        
        float max;
        var boundryRight_position_tmp__1 = boundryRight.position;
        boundryRight_position_tmp__1.x = max = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
        boundryRight.position = boundryRight_position_tmp__1;  
      }
      else if(screenRatio == "4/3")
      {
        // 4/3 and 16/9 use the plain offset, giving left = 0.19 − 0.5285 = −0.3385 and right =
        // 8.13 + 0.5285 = 8.6585.
        cameraCtrl.minPos.x = 0.19f;
        cameraCtrl.maxPos.x = 8.13f;
        float min;
        var boundryLeft_position_tmp__2 = boundryLeft.position;
        boundryLeft_position_tmp__2.x = min = cameraCtrl.minPos.x - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__2;
        
        float max;
        var boundryRight_position_tmp__3 = boundryRight.position;
        boundryRight_position_tmp__3.x = max = cameraCtrl.maxPos.x + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__3;    
      }
      else if(screenRatio == "16/9")
      {
        cameraCtrl.minPos.x = 0.19f;
        cameraCtrl.maxPos.x = 8.13f;
        float min;
        var boundryLeft_position_tmp__4 = boundryLeft.position;
        boundryLeft_position_tmp__4.x = min = cameraCtrl.minPos.x - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__4;
        
        float max;
        var boundryRight_position_tmp__5 = boundryRight.position;
        boundryRight_position_tmp__5.x = max = cameraCtrl.maxPos.x + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__5;  
      }
      else if(screenRatio == "19.5/9")
      {
        // 19.5/9 narrows the camera range by 0.157 on each side (0.347 to 7.973) and widens the
        // boundary offset by the same 0.157. The boundaries therefore land on the same −0.3385 and
        // 8.6585 as for 4/3.
        cameraCtrl.minPos.x = 0.347f;
        cameraCtrl.maxPos.x = 7.973f;
        float min;
        var boundryLeft_position_tmp__6 = boundryLeft.position;
        boundryLeft_position_tmp__6.x = min = cameraCtrl.minPos.x - 0.157f - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__6;
        
        float max;
        var boundryRight_position_tmp__7 = boundryRight.position;
        boundryRight_position_tmp__7.x = max = cameraCtrl.maxPos.x + 0.157f + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__7;
        
        // The camera root moves 0.157 to the right to match the raised minimum, and the exit
        // camera point is repositioned for this ratio.
        cameraCtrl.gameObject.transform.position = cameraCtrl.gameObject.transform.position + new UnityEngine.Vector3(0.157f, 0, 0);
        cameraPoint04.localPosition = new UnityEngine.Vector3(7.994f, 0.256f, -0.263f);
      }
      
      // Music and ambience start only when the matching GameLogic switch equals 1.
      if(gl.musicTrigger == 1)
        AudioController.PlayMusic("Horror", 1, 0, 0);
      if(gl.sfxTrigger == 1)
        AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
      
      // Camera following is off for the 0.05 s in which the UI slides out, and it is turned back
      // on once the camera is aimed at the first cutscene point.
      cameraCtrl.enable = false;
      UIAnim.Play("UIOut");
      yield return new UnityEngine.WaitForSeconds(0.05f);
      ChangeCameraTarget01();
      cameraCtrl.enable = true;
      eyeMoveAnim.Play("EyeBallMove");
      eyeAnim.Play("Move");
      yield return new UnityEngine.WaitForSeconds(1.3f);
      
      AudioController.Play("Cut1");
      yield return new UnityEngine.WaitForSeconds(3.7f);
      ChangeCameraTarget02();
      
      yield return new UnityEngine.WaitForSeconds(1);
      eyeAnim.CrossFade("Idle");
      // AngerEfx runs alongside this timeline and spawns four marks over 0.66 s.
      StartCoroutine(AngerEfx());  
      AudioController.Play("Mad1");

      yield return new UnityEngine.WaitForSeconds(1.5f);
      
      blackKnightAnim.Play("Magic01");
      yield return new UnityEngine.WaitForSeconds(0.54f);
      
      // CutThunder01 runs in parallel for 2.2 s. The eye's Dead animation plays 1.33 + 1.2 = 2.53
      // s after Electric, which is after the thunder has been released.
      ChangeCameraTarget01();
      StartCoroutine(CutThunder01());
      
      eyeAnim.Play("Electric");
 
      yield return new UnityEngine.WaitForSeconds(1.33f);
      blackKnightAnim.Play("Idle");
      yield return new UnityEngine.WaitForSeconds(1.2f);
      eyeAnim.Play("Dead");
      yield return new UnityEngine.WaitForSeconds(0.8f);
      
      AudioController.Play("Cut3");
     
      yield return new UnityEngine.WaitForSeconds(1.4f);
      
      // The camera moves to the clamped third point while the player auto-walks to a fixed spot.
      // One second later the player receives NotCut and CutThruFalse.
      ChangeCameraTarget03();
      PlayerAutoMove01();
      playerTrans.gameObject.SendMessage("SpawnShadow", SendMessageOptions.DontRequireReceiver);
      yield return new UnityEngine.WaitForSeconds(0.4f);
      blackKnightAnim.Play("Idle02");
      yield return new UnityEngine.WaitForSeconds(0.6f);
      playerTrans.gameObject.SendMessage("NotCut", SendMessageOptions.DontRequireReceiver);
      playerTrans.gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
      yield return new UnityEngine.WaitForSeconds(1.5f);
      ChangeCameraTarget02();
      yield return new UnityEngine.WaitForSeconds(0.6f);
      // Angry spawns a mark parented to the knight that despawns after 1 s, well before the knight
      // is destroyed 1 + 0.42 + 0.13 + 0.2 + 0.8 + 0.5 = 3.05 s later.
      Angry();
      AudioController.Play("Mad2");
      yield return new UnityEngine.WaitForSeconds(1);
      blackKnightAnim.Play("Magic02");
      yield return new UnityEngine.WaitForSeconds(0.42f);
      AudioController.Play("WitchMagic");
      yield return new UnityEngine.WaitForSeconds(0.13f);
      // The camera goes back to the player here. CutThunder02 starts 0.2 s later and keeps running
      // after Start finishes.
      StartCoroutine(RecoverCameraTarget());
      yield return new UnityEngine.WaitForSeconds(0.2f);
      StartCoroutine(CutThunder02());
      yield return new UnityEngine.WaitForSeconds(0.8f);
      
      // When Start ends, about 1.3 s after CutThunder02 began, the scripted zombies are still
      // appearing, and wave0 starts only after the fifth one.
      UIAnim.Play("UIIn");
      yield return new UnityEngine.WaitForSeconds(0.5f);
      movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
      UnityEngine.Object.Destroy(blackKnightTrans.gameObject);
    }

    /// <summary>
    /// Plays the bolt hitting the eye: a thunder effect held on with KeepTrue, a flash that
    /// despawns after 0.3 s, and eleven glow pulses 0.18 s apart. After the last pulse it waits 0.4
    /// s more (10 × 0.18 + 0.4 = 2.2 s in all), sends KeepFalse and fades the electric loop over
    /// 1.5 s.
    /// </summary>
    public virtual IEnumerator CutThunder01()
    { 
     // Spawned at the eye's x but at a fixed y and z, so only the eye's horizontal position is
     // followed.
     UnityEngine.Transform thunderInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new UnityEngine.Vector3(eyeTrans!.position.x, 0.1981766f, -0.292f), UnityEngine.Quaternion.Euler(0, 0, 0));
     thunderInstance.SendMessage("KeepTrue", SendMessageOptions.DontRequireReceiver);
     
     // Only the x scale changes (to 0.5 here, and 0.6 in CutThunder02); y and z keep the prefab's
     // scale.
     float localScale__8;
     var thunderInstance_localScale_tmp__8 = thunderInstance.localScale;
     thunderInstance_localScale_tmp__8.x = localScale__8 = 0.5f;
     thunderInstance.localScale = thunderInstance_localScale_tmp__8;
     
     UnityEngine.Transform thunderLightInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new UnityEngine.Vector3(eyeTrans.position.x, 0.1981766f, -0.292f), UnityEngine.Quaternion.Euler(0, 0, 0));
     PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
      
      AudioController.Play("SuperElec");
      elecSfx = AudioController.Play("ElecLoop");
      AudioController.Play("Cut2");
      cameraCtrl.Shake04();
      
      // Each ThunderGlow01 call also rolls its own random camera shake, so the eleven pulses make
      // eleven independent shake picks.
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);     
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);  
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);     
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);  
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);     
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);  
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);      
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.18f);
      ThunderGlow01();
      yield return new UnityEngine.WaitForSeconds(0.4f);
      
     
      // KeepFalse releases the bolt that KeepTrue held on at the start.
      thunderInstance.SendMessage("KeepFalse", SendMessageOptions.DontRequireReceiver);
      elecSfx.FadeOut(1.5f);
    }

    /// <summary>
    /// One glow pulse at the eye: a random camera shake plus a glow spawned 0.06 above the ground
    /// y, tilted 35° on x and recoloured by the ThunderColor message. magicGlowInstance is cleared
    /// right afterwards, so the field holds nothing between calls.
    /// </summary>
    public virtual void ThunderGlow01()
    {
      Shake();
      magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new UnityEngine.Vector3(eyeTrans!.position.x, 0.2581766f, -0.292f), UnityEngine.Quaternion.Euler(35, 0, 0));    
      if(magicGlowInstance != null)   
       magicGlowInstance.SendMessage("ThunderColor", SendMessageOptions.DontRequireReceiver);
      magicGlowInstance = null;        
    }
    
    /// <summary>
    /// Strikes five fixed points in order. Each strike shows a bolt, flash, glow and smoke, waits
    /// 0.3 s, opens a crack, waits 0.15 s, spawns a random zombie and then waits a frame. One
    /// strike takes about 0.45 s plus a frame, so all five take about 2.25 s. wave0 is raised only
    /// after the fifth zombie, which hands control over to the wave logic in Update.
    /// </summary>
    public virtual IEnumerator CutThunder02()
    {
      int z = 0;
      UnityEngine.Vector3 zombiePos = default(UnityEngine.Vector3);
      while (z < 5)
     {
      // z selects the spawn point; the loop runs z from 0 to 4, which maps to zPos01 through
      // zPos05.
      if(z == 0)
          zombiePos = zPos01!.position;
      else if(z == 1)
          zombiePos = zPos02!.position;
      else if(z == 2)
          zombiePos = zPos03!.position;
      else if(z == 3)
          zombiePos = zPos04!.position;
      else if(z == 4)
          zombiePos = zPos05!.position;          
       
      // Keeps the point at least 0.05 inside the current side boundaries. For example, with the
      // left boundary at −0.3385, a point at −0.4 moves to −0.2885.
      if(zombiePos.x < boundryLeft.position.x + 0.05f)
          zombiePos.x = boundryLeft.position.x + 0.05f;
      if(zombiePos.x > boundryRight.position.x - 0.05f)
          zombiePos.x = boundryRight.position.x - 0.05f;

      // The bolt, flash and glow are offset −0.05 in z from the zombie point.
      UnityEngine.Transform thunderInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn
      (thunderPrefab, zombiePos+new UnityEngine.Vector3(0, 0, -0.05f), 
          UnityEngine.Quaternion.Euler(0, 0, 0));
       
      float localScale__9;
      var thunderInstance_localScale_tmp__9 = thunderInstance.localScale;
      thunderInstance_localScale_tmp__9.x = localScale__9 = 0.6f;
      thunderInstance.localScale = thunderInstance_localScale_tmp__9;

      UnityEngine.Transform thunderLightInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, zombiePos+new UnityEngine.Vector3(0, 0, -0.05f), UnityEngine.Quaternion.Euler(0, 0, 0));
      PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
      
      magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, zombiePos+new UnityEngine.Vector3(0, 0.06f, -0.05f), UnityEngine.Quaternion.Euler(35, 0, 0));
      if(magicGlowInstance != null)   
       magicGlowInstance.SendMessage("ThunderColor", SendMessageOptions.DontRequireReceiver);
      magicGlowInstance = null;
      
      smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new UnityEngine.Vector3(zombiePos.x, zombiePos.y + 0.06f, zombiePos.z - 0.03f),
         UnityEngine.Quaternion.Euler(35, 0, 0));
      // Random.value lies in [0, 1]. Values above 0.5 keep the smoke unflipped, and anything else
      // mirrors it with a negative x scale, which gives roughly even odds.
      float f = UnityEngine.Random.value;
      if(f > 0.5f)
        smokeInstance.localScale = new UnityEngine.Vector3(0.0012f, 0.0012f, 0.0012f);
      else
        smokeInstance.localScale = new UnityEngine.Vector3(-0.0012f, 0.0012f, 0.0012f);
 
      cameraCtrl.Shake04();
      AudioController.Play("SuperElec");  
      
      yield return new UnityEngine.WaitForSeconds(0.3f);
      
      // The integer Random.Range excludes its maximum, so j is 1 or 2 with equal odds. A value of
      // 1 places an unmirrored crack at the zombie x, and 2 places a mirrored crack shifted 0.0225
      // to the left.
      int j = UnityEngine.Random.Range(1, 3);  
      if(j == 1)
      {
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(0.00098f, 0.00098f, 0.00098f);

      // Four pieces spawn at the crack point: the first gets Gravity02/Sprite01, the middle two
      // get Gravity03/Sprite02, and the last gets Gravity03/Sprite03. These sends use Unity's
      // default RequireReceiver option, so the piece prefab must handle every one of these
      // messages.
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      else
      {
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(-0.00098f, 0.00098f, 0.00098f);
      
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      
      yield return new UnityEngine.WaitForSeconds(0.15f);
        
      // i is 1, 2 or 3 with equal odds, choosing Zombie01, Zombie02 or Zombie03.
      int i = UnityEngine.Random.Range(1, 4);  
      if(i == 1)
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie01Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0)); 
      else if(i == 2)
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie02Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0));   
      else
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie03Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0));         
      // A one-frame yield between strikes; on the last pass (z == 4) the loop then raises wave0.
      yield return null;
      
      if(z == 4)
        wave0 = true;      
          
      z++;
     }
    }

    /// <summary>
    /// Picks one of four camera shakes from Random.value: 0.98 and above gives Shake04 (about 2%),
    /// above 0 and below 0.2 gives Shake (about 20%), 0.2 up to 0.6 gives Shake02 (about 40%), and
    /// 0.6 up to 0.98 gives Shake03 (about 38%).
    /// </summary>
    public virtual void Shake()
    {
      float f = UnityEngine.Random.value;
      if(f >= 0.98f)
        cameraCtrl.Shake04();
      else if(f > 0 && f < 0.2f)
        cameraCtrl.Shake();
      else if(f >= 0.2f && f < 0.3f)
        cameraCtrl.Shake02();
      else if(f >= 0.3f && f < 0.6f)
        cameraCtrl.Shake02();
      else if(f >= 0.6f && f < 0.98f)
        cameraCtrl.Shake03();
    }
      
    /// <summary>
    /// Per-frame wave state machine. It eases the camera limits back out after a wave, then handles
    /// wave0, the trigger checks and bodies of wave01 to wave03 in a fixed order, and finally the
    /// exit check. Because of this order, a wave that ends in a frame has already called Default
    /// before the next trigger check runs, so the following wave can start in that same frame.
    /// </summary>
    public virtual void Update()
    {
      // While toDefault is set, the limits widen only on frames where the player has horizontal
      // movement, at 0.8 units per second, and are clamped at the defaults. For example, bringing
      // minPos.x from 3.0 back to 0.19 takes 2.81 / 0.8 ≈ 3.5 s of movement.
      if(toDefault == true)
      {
      if(playerCtrl.movement.x != 0)
      {
      if(cameraCtrl.minPos.x > defaultPosMinX)
        cameraCtrl.minPos.x -= UnityEngine.Time.deltaTime * 0.8f;
      if(cameraCtrl.maxPos.x < defaultPosMaxX)
        cameraCtrl.maxPos.x += UnityEngine.Time.deltaTime * 0.8f;  
        
      if(cameraCtrl.minPos.x <= defaultPosMinX)
        cameraCtrl.minPos.x = defaultPosMinX;
      if(cameraCtrl.maxPos.x >= defaultPosMaxX)
        cameraCtrl.maxPos.x = defaultPosMaxX;
      }
      }
      
      // CutThunder02 raises wave0, not a trigger. Clearing toDefault stops the easing above from
      // widening the limits this wave sets.
      if(wave0 == true)
      {
       toDefault = false;
       if(wave0_start == true)
       {       
        // Boundaries are placed in local space around the trigger's local x, with left at
        // −0.519717 and right at +1.044381. The camera limits are then read back from the
        // boundaries' world x, 0.5285 inside each. With the trigger at local x 3 and a parent at
        // the origin, left = 2.480283 and right = 4.044381, so the camera runs from 3.008783 to
        // 3.515881. For 3/2 each edge is pulled in a further 0.083.
        if(screenRatio == "3/2") 
        {
         float min;
         var boundryLeft_position_tmp__10 = boundryLeft.localPosition;
         boundryLeft_position_tmp__10.x = min = wave0_Trigger.localPosition.x - 0.519717f + 0.083f;
         boundryLeft.localPosition = boundryLeft_position_tmp__10;
         float max;
         var boundryRight_position_tmp__11 = boundryRight.localPosition;
         boundryRight_position_tmp__11.x = max = wave0_Trigger.localPosition.x + 1.044381f - 0.083f;
         boundryRight.localPosition = boundryRight_position_tmp__11;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
        }
        else if(screenRatio == "4/3")
        {
         float min;
         var boundryLeft_position_tmp__12 = boundryLeft.localPosition;
         boundryLeft_position_tmp__12.x = min = wave0_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__12;
         float max;
         var boundryRight_position_tmp__13 = boundryRight.localPosition;
         boundryRight_position_tmp__13.x = max = wave0_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__13;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;   
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "16/9")
        {
         float min;
         var boundryLeft_position_tmp__14 = boundryLeft.localPosition;
         boundryLeft_position_tmp__14.x = min = wave0_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__14;
         float max;
         var boundryRight_position_tmp__15 = boundryRight.localPosition;
         boundryRight_position_tmp__15.x = max = wave0_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__15;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "19.5/9")
        {
         float min;
         var boundryLeft_position_tmp__16 = boundryLeft.localPosition;
         boundryLeft_position_tmp__16.x = min = wave0_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__16;
         float max;
         var boundryRight_position_tmp__17 = boundryRight.localPosition;
         boundryRight_position_tmp__17.x = max = wave0_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__17;
         // For 19.5/9 the camera limits sit 0.68 inside the left boundary and 0.655 inside the
         // right one, instead of 0.5285.
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f; 
        }
      
         float x;
         var waveLocation_position_tmp__18 = waveLocation.position;
         // Centres waveLocation between the boundaries; with the example above, (4.044381 −
         // 2.480283) / 2 + 2.480283 = 3.262332.
         waveLocation_position_tmp__18.x = x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
         waveLocation.position = waveLocation_position_tmp__18;
        
        // Clearing the latch keeps this set-up from running again on later frames of the same
        // wave.
        wave0_start = false;
       }
       
       // Spawn tick: when time reaches timeInterval, a spawn is attempted, time restarts from 0
       // and a new interval of 0.7 to 2.5 s is drawn, whether or not anything spawned.
       time += UnityEngine.Time.deltaTime;
       if(time >= timeInterval)     
       {   
        // wave0 spawns zombies only while totleCountAdd is below 20 and enemyCountAdd is below 5.
        if(gl!.totleCountAdd < 20 && gl.enemyCountAdd < 5)
        {
         StartCoroutine(SpawnZombie());
        }
        
        time = 0;
        timeInterval = UnityEngine.Random.Range(0.7f, 2.5f); 
       }
       
       // wave0 ends once totleCountAdd and killCountAdd both reach 20. Default02 restores the wide
       // limits and zeroes the counters, and nextStage arms the exit check at the end of Update.
       if(gl.totleCountAdd >= 20 && gl.killCountAdd >= 20)
       {
        wave0 = false;
        Default02();
        nextStage = true;
       }
   
      }
      
      // wave01 starts only when no wave is running, it has not run before, and the player's world
      // x reaches the trigger's world x.
      if(wave0 == false && wave01 == false && wave02 == false && wave03 == false && wave01_start == true)
      {
         if(playerTrans.position.x >= wave01_Trigger!.position.x)
          wave01 = true;
      }
      
      if(wave01 == true)
      {
       toDefault = false;
       if(wave01_start == true)
       {
        if(screenRatio == "3/2") 
        {
         float min;
         var boundryLeft_position_tmp__19 = boundryLeft.localPosition;
         boundryLeft_position_tmp__19.x = min = wave01_Trigger.localPosition.x - 0.519717f + 0.083f;
         boundryLeft.localPosition = boundryLeft_position_tmp__19;
         float max;
         var boundryRight_position_tmp__20 = boundryRight.localPosition;
         boundryRight_position_tmp__20.x = max = wave01_Trigger.localPosition.x + 1.044381f - 0.083f;
         boundryRight.localPosition = boundryRight_position_tmp__20;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
        }
        else if(screenRatio == "4/3")
        {
         float min;
         var boundryLeft_position_tmp__21 = boundryLeft.localPosition;
         boundryLeft_position_tmp__21.x = min = wave01_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__21;
         float max;
         var boundryRight_position_tmp__22 = boundryRight.localPosition;
         boundryRight_position_tmp__22.x = max = wave01_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__22;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;   
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "16/9")
        {
         float min;
         var boundryLeft_position_tmp__23 = boundryLeft.localPosition;
         boundryLeft_position_tmp__23.x = min = wave01_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__23;
         float max;
         var boundryRight_position_tmp__24 = boundryRight.localPosition;
         boundryRight_position_tmp__24.x = max = wave01_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__24;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "19.5/9")
        {
         float min;
         var boundryLeft_position_tmp__25 = boundryLeft.localPosition;
         boundryLeft_position_tmp__25.x = min = wave01_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__25;
         float max;
         var boundryRight_position_tmp__26 = boundryRight.localPosition;
         boundryRight_position_tmp__26.x = max = wave01_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__26;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f; 
        }
               
         float x;
         var waveLocation_position_tmp__27 = waveLocation.position;
         waveLocation_position_tmp__27.x = x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
         waveLocation.position = waveLocation_position_tmp__27;
        
        wave01_start = false;
       }
       
       time += UnityEngine.Time.deltaTime;
       if(time >= timeInterval)     
       {   
        // wave01 spawns two groups, and both can be attempted on the same tick: Enemy10 walkers
        // while totleCount < 10 and enemyCount < 2, and zombies while totleCountAdd < 15 and
        // enemyCountAdd < 4.
        if(gl!.totleCount < 10 && gl.enemyCount < 2)
        {
         SpawnEnemy();
        }
        if(gl!.totleCountAdd < 15 && gl.enemyCountAdd < 4)
        {
         StartCoroutine(SpawnZombie());
        }            
        time = 0;
        timeInterval = UnityEngine.Random.Range(0.7f, 2.5f); 
       }

       // All four counters must reach their targets (10 counted, 10 killed, 15 counted, 15 killed)
       // before wave01 ends and Default resets them.
       if(gl.totleCount >= 10 && gl.killCount >= 10 && gl.totleCountAdd >= 15 && gl.killCountAdd >= 15)
       {
        wave01 = false;
        Default();
       }        
      }
         
      // The wave02 trigger is gated by wave01, wave02 and wave03 being idle and by its own latch;
      // the player must reach the trigger's world x.
      if(wave01 == false && wave02 == false && wave03 == false && wave02_start == true)
      {
         if(playerTrans.position.x >= wave02_Trigger!.position.x)
          wave02 = true;
      }
      
      if(wave02 == true)
      {
       toDefault = false;
       if(wave02_start == true)
       {
        if(screenRatio == "3/2") 
        {
         float min;
         var boundryLeft_position_tmp__28 = boundryLeft.localPosition;
         boundryLeft_position_tmp__28.x = min = wave02_Trigger.localPosition.x - 0.519717f + 0.083f;
         boundryLeft.localPosition = boundryLeft_position_tmp__28;
         float max;
         var boundryRight_position_tmp__29 = boundryRight.localPosition;
         boundryRight_position_tmp__29.x = max = wave02_Trigger.localPosition.x + 1.044381f - 0.083f;
         boundryRight.localPosition = boundryRight_position_tmp__29;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
        }
        else if(screenRatio == "4/3")
        {
         float min;
         var boundryLeft_position_tmp__30 = boundryLeft.localPosition;
         boundryLeft_position_tmp__30.x = min = wave02_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__30;
         float max;
         var boundryRight_position_tmp__31 = boundryRight.localPosition;
         boundryRight_position_tmp__31.x = max = wave02_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__31;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;   
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "16/9")
        {
         float min;
         var boundryLeft_position_tmp__32 = boundryLeft.localPosition;
         boundryLeft_position_tmp__32.x = min = wave02_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__32;
         float max;
         var boundryRight_position_tmp__33 = boundryRight.localPosition;
         boundryRight_position_tmp__33.x = max = wave02_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__33;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "19.5/9")
        {
         float min;
         var boundryLeft_position_tmp__34 = boundryLeft.localPosition;
         boundryLeft_position_tmp__34.x = min = wave02_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__34;
         float max;
         var boundryRight_position_tmp__35 = boundryRight.localPosition;
         boundryRight_position_tmp__35.x = max = wave02_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__35;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f; 
        }
               
         float x;
         var waveLocation_position_tmp__36 = waveLocation.position;
         waveLocation_position_tmp__36.x = x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
         waveLocation.position = waveLocation_position_tmp__36;
        
        wave02_start = false;
       }
       
       time += UnityEngine.Time.deltaTime;
       if(time >= timeInterval)     
       {   
        // wave02 attempts a big zombie only while totleCountBig and enemyCountBig are both below
        // 1; zombies spawn while totleCountAdd < 15 and enemyCountAdd < 5.
        if(gl!.totleCountBig < 1 && gl.enemyCountBig < 1)
        {
         StartCoroutine(SpawnBigZombie());
        }   
        if(gl!.totleCountAdd < 15 && gl.enemyCountAdd < 5)
        {
         StartCoroutine(SpawnZombie());
        }
        
        time = 0;
        timeInterval = UnityEngine.Random.Range(0.7f, 2.5f); 
       }

       // wave02 ends when one big zombie has been counted and killed and 15 zombies have been
       // counted and killed.
       if(gl.totleCountBig >= 1 && gl.killCountBig >= 1 && gl.totleCountAdd >= 15 && gl.killCountAdd >= 15)
       {
        wave02 = false;
        Default();
       }
        
      }
      
      // The wave03 trigger uses the same gating as wave02: the three later waves must be idle, and
      // its own latch must still be set.
      if(wave01 == false && wave02 == false && wave03 == false && wave03_start == true)
      {
         if(playerTrans.position.x >= wave03_Trigger!.position.x)
          wave03 = true;
      }
      
      if(wave03 == true)
      {
       toDefault = false;
       if(wave03_start == true)
       {
        if(screenRatio == "3/2") 
        {
         float min;
         var boundryLeft_position_tmp__37 = boundryLeft.localPosition;
         boundryLeft_position_tmp__37.x = min = wave03_Trigger.localPosition.x - 0.519717f + 0.083f;
         boundryLeft.localPosition = boundryLeft_position_tmp__37;
         float max;
         var boundryRight_position_tmp__38 = boundryRight.localPosition;
         boundryRight_position_tmp__38.x = max = wave03_Trigger.localPosition.x + 1.044381f - 0.083f;
         boundryRight.localPosition = boundryRight_position_tmp__38;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f;
        }
        else if(screenRatio == "4/3")
        {
         float min;
         var boundryLeft_position_tmp__39 = boundryLeft.localPosition;
         boundryLeft_position_tmp__39.x = min = wave03_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__39;
         float max;
         var boundryRight_position_tmp__40 = boundryRight.localPosition;
         boundryRight_position_tmp__40.x = max = wave03_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__40;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f;   
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "16/9")
        {
         float min;
         var boundryLeft_position_tmp__41 = boundryLeft.localPosition;
         boundryLeft_position_tmp__41.x = min = wave03_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__41;
         float max;
         var boundryRight_position_tmp__42 = boundryRight.localPosition;
         boundryRight_position_tmp__42.x = max = wave03_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__42;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.5285f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.5285f; 
        }
        else if(screenRatio == "19.5/9")
        {
         float min;
         var boundryLeft_position_tmp__43 = boundryLeft.localPosition;
         boundryLeft_position_tmp__43.x = min = wave03_Trigger.localPosition.x - 0.519717f;
         boundryLeft.localPosition = boundryLeft_position_tmp__43;
         float max;
         var boundryRight_position_tmp__44 = boundryRight.localPosition;
         boundryRight_position_tmp__44.x = max = wave03_Trigger.localPosition.x + 1.044381f;
         boundryRight.localPosition = boundryRight_position_tmp__44;
         cameraCtrl.minPos.x = boundryLeft.position.x + 0.68f; 
         cameraCtrl.maxPos.x = boundryRight.position.x - 0.655f; 
        }
               
         float x;
         var waveLocation_position_tmp__45 = waveLocation.position;
         waveLocation_position_tmp__45.x = x = (boundryRight.position.x - boundryLeft.position.x) / 2 + boundryLeft.position.x;
         waveLocation.position = waveLocation_position_tmp__45;
        
        wave03_start = false;
       }
        
       time += UnityEngine.Time.deltaTime;
       if(time >= timeInterval)     
       {   
        // wave03 has two phases keyed on totleCountAdd. Below 10, only flying enemies spawn, and
        // only while enemyCountAdd < 4. From 10 on, zombies spawn up to 22 (at most 5 counted in
        // enemyCountAdd), and big zombies spawn up to 2, one at a time.
        if(gl!.totleCountAdd < 10)
       {
        if(gl.enemyCountAdd < 4)
        SpawnEnemyFly(); 
       }
       else
       {
        if(gl!.totleCountAdd < 22 && gl.enemyCountAdd < 5)
        {
         StartCoroutine(SpawnZombie());
        }
        if(gl!.totleCountAdd >= 10 && gl.totleCountBig < 2 && gl.enemyCountBig < 1)
        {
         StartCoroutine(SpawnBigZombie());
        }
       }
        
        time = 0;
        timeInterval = UnityEngine.Random.Range(0.7f, 2.5f); 
       }

       // wave03 ends when 2 big zombies and 22 on the Add counters have been counted and killed;
       // it also arms the exit check.
       if(gl.totleCountBig >= 2 && gl.killCountBig >= 2 && gl.totleCountAdd >= 22 && gl.killCountAdd >= 22)
       {
        wave03 = false;
        Default();
        nextStage = true;
       }
      }
      
      // The exit runs once per arming: when the player reaches x = 7.36608, NextStage starts and
      // nextStage is cleared in the same frame so it cannot start twice.
      if(nextStage == true)
      {
       if(playerTrans.position.x >= 7.36608f)
       {
        StartCoroutine(NextStage());
        nextStage = false;
       }
      }
    }

    /// <summary>
    /// Leapfrogs the two background tiles, which are 3.235638 apart. With bg01 at 0 and bg02 at
    /// 3.235638, passing x = 3.24 moves bg01 to 3.235638 and bg02 to 6.471276; moving left of bg01
    /// does the mirror step. Each direction shifts at most one step per frame, and running in
    /// LateUpdate means it sees positions after every Update of that frame.
    /// </summary>
    public virtual void LateUpdate()
    {
      if(playerTrans.position.x > bg02Trans.position.x)
      {
       float g;
       var bg01Trans_position_tmp__46 = bg01Trans.position;
       bg01Trans_position_tmp__46.x = g = bg02Trans.position.x;
       bg01Trans.position = bg01Trans_position_tmp__46;
       
       float l;
       var bg02Trans_position_tmp__47 = bg02Trans.position;
       bg02Trans_position_tmp__47.x = l = bg02Trans.position.x + 3.235638f;
       bg02Trans.position = bg02Trans_position_tmp__47;
      } 
      if(playerTrans.position.x < bg01Trans.position.x)
      {
       float g;
       var bg02Trans_position_tmp__48 = bg02Trans.position;
       bg02Trans_position_tmp__48.x = g = bg01Trans.position.x;
       bg02Trans.position = bg02Trans_position_tmp__48;
       
       float l;
       var bg01Trans_position_tmp__49 = bg01Trans.position;
       bg01Trans_position_tmp__49.x = l = bg01Trans.position.x - 3.235638f;
       bg01Trans.position = bg01Trans_position_tmp__49;
      } 
    }
    
    /// <summary>
    /// Spawns one random zombie near the player: x within ±0.9 of the player, and z between
    /// boundryUp.z − 0.05 and boundryDown.z + 0.05. x is then clamped to at least 0.05 inside the
    /// side boundaries. The zombie appears one frame plus 0.15 s after the call, so it lands before
    /// the next spawn tick, which is at least 0.7 s away.
    /// </summary>
    public virtual IEnumerator SpawnZombie()
    {
      UnityEngine.Vector3 zombiePos = new UnityEngine.Vector3(playerTrans.position.x + UnityEngine.Random.Range(-0.9f, 0.9f), 0.1981766f, 
        UnityEngine.Random.Range(boundryUp!.position.z - 0.05f, boundryDown!.position.z + 0.05f));
      if(zombiePos.x < boundryLeft.position.x + 0.05f)
          zombiePos.x = boundryLeft.position.x + 0.05f;
      if(zombiePos.x > boundryRight.position.x - 0.05f)
          zombiePos.x = boundryRight.position.x - 0.05f;
      // The position is fixed before this yield, so it reflects where the player stood when the
      // coroutine started.
      yield return null;
  
      // Uses the same crack layout as CutThunder02: j = 1 is unmirrored at the zombie x, and j = 2
      // is mirrored and 0.0225 to the left, each with four pieces.
      int j = UnityEngine.Random.Range(1, 3);  
      if(j == 1)
      {
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(0.00098f, 0.00098f, 0.00098f);

      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      else
      {
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(-0.00098f, 0.00098f, 0.00098f);
      
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      
      yield return new UnityEngine.WaitForSeconds(0.15f);
        
      int i = UnityEngine.Random.Range(1, 4);  
      if(i == 1)
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie01Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0));   
      else if(i == 2)
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie02Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0));       
      else
        zombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(zombie03Prefab, zombiePos, UnityEngine.Quaternion.Euler(0, 0, 0));
    }
    
    /// <summary>
    /// Like SpawnZombie, but with a larger crack (scale 0.0012 instead of 0.00098) and a single
    /// BigZombie, whose x is nudged according to the crack's facing and the player's side.
    /// </summary>
    public virtual IEnumerator SpawnBigZombie()
    {
      UnityEngine.Vector3 zombiePos = new UnityEngine.Vector3(playerTrans.position.x + UnityEngine.Random.Range(-0.9f, 0.9f), 0.1981766f, 
        UnityEngine.Random.Range(boundryUp!.position.z - 0.05f, boundryDown!.position.z + 0.05f));
      if(zombiePos.x < boundryLeft.position.x + 0.05f)
          zombiePos.x = boundryLeft.position.x + 0.05f;
      if(zombiePos.x > boundryRight.position.x - 0.05f)
          zombiePos.x = boundryRight.position.x - 0.05f;
      yield return null;
  
      int j = UnityEngine.Random.Range(1, 3);  
      if(j == 1)
      {
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(0.0012f, 0.0012f, 0.0012f);

      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      else
      {
      // In the mirrored case the crack stays at the zombie x, while its four pieces are shifted
      // 0.0225 to the left.
      crackInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn
      (crackPrefab, new UnityEngine.Vector3(zombiePos.x, 0.1944f, zombiePos.z - 0.027f),
          UnityEngine.Quaternion.Euler(35, 0, 0));
      crackInstance.localScale = new UnityEngine.Vector3(-0.0012f, 0.0012f, 0.0012f);
      
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity02");
      crackPieceInstance.SendMessage("Sprite01");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite02");
      crackPieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(crackPiecePrefab, new UnityEngine.Vector3(zombiePos.x - 0.0225f, 0.1944f, zombiePos.z - 0.027f), UnityEngine.Quaternion.Euler(0, 0, 0));
      crackPieceInstance.SendMessage("Gravity03");
      crackPieceInstance.SendMessage("Sprite03");
      }
      
      yield return new UnityEngine.WaitForSeconds(0.15f);
        
      // The sign of the crack's x scale selects the offset. An unmirrored crack gives −0.0097 when
      // the player is to the right and −0.017 otherwise; a mirrored crack gives +0.01618 or
      // +0.0107 in the same two cases.
      if(crackInstance.localScale.x > 0)
      {
      if(playerTrans.position.x > zombiePos.x)
        bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new UnityEngine.Vector3(-0.0097f, 0, 0), UnityEngine.Quaternion.Euler(0, 0, 0)); 
      else
        bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new UnityEngine.Vector3(-0.017f, 0, 0), UnityEngine.Quaternion.Euler(0, 0, 0)); 
      }
      else
      {
      if(playerTrans.position.x > zombiePos.x)
        bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new UnityEngine.Vector3(0.01618f, 0, 0), UnityEngine.Quaternion.Euler(0, 0, 0)); 
      else
        bigZombieInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bigZombiePrefab, zombiePos + new UnityEngine.Vector3(0.0107f, 0, 0), UnityEngine.Quaternion.Euler(0, 0, 0)); 
      }
    }
    
    /// <summary>
    /// Spawns an Enemy10 at a side boundary chosen against the wave centre. A player at or left of
    /// waveLocation gets it at the right boundary, otherwise it appears at the left boundary. z is
    /// random between the up and down boundaries, and y is on the ground.
    /// </summary>
    public virtual void SpawnEnemy()
    {
     if(playerTrans.position.x <= waveLocation.position.x)
       enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
          new UnityEngine.Vector3(boundryRight!.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp!.position.z, boundryDown!.position.z)), 
               UnityEngine.Quaternion.identity);
     else
       enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, 
          new UnityEngine.Vector3(boundryLeft!.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp!.position.z, boundryDown!.position.z)), 
               UnityEngine.Quaternion.identity);
    }
    
    /// <summary>
    /// Uses SpawnEnemy's edge choice for FlyEnemy01, spawned 0.2 above the ground y at 0.3981766.
    /// </summary>
    public virtual void SpawnEnemyFly()
    {
     if(playerTrans.position.x <= waveLocation.position.x)
       enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, 
          new UnityEngine.Vector3(boundryRight!.position.x, 0.3981766f, UnityEngine.Random.Range(boundryUp!.position.z, boundryDown!.position.z)), 
               UnityEngine.Quaternion.identity);
     if(playerTrans.position.x >= waveLocation.position.x)
       enemyInstance = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(flyEnemyPrefab, 
          new UnityEngine.Vector3(boundryLeft!.position.x, 0.3981766f, UnityEngine.Random.Range(boundryUp!.position.z, boundryDown!.position.z)), 
               UnityEngine.Quaternion.identity);
    }
    
    /// <summary>
    /// Leaves the stage: fade in, record progress and the next scene name, wait 0.3 s, despawn
    /// PublicPool, wait 0.1 s and load the Loading scene. Stage is written as 34 only when the
    /// saved value is lower, so a saved 40 stays 40 while a saved 33 becomes 34.
    /// </summary>
    public virtual IEnumerator LoadLevel()
    {
      fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
      if(stageProgress < 34)
      ES2.Save<int>(34, "Stage");
      ES2.Save<string>(nextLevelName, "LoadLevel");
      yield return new UnityEngine.WaitForSeconds(0.3f);
      // Only PublicPool is despawned here; this call leaves the GamePool and Enemy pools alone.
      PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
      yield return new UnityEngine.WaitForSeconds(0.1f);
      UnityEngine.Application.LoadLevel("Loading");  
    } 
      
    /// <summary>
    /// Uses the same fade and PublicPool clear as LoadLevel, but reloads scene "33" directly and
    /// saves nothing.
    /// </summary>
    public virtual IEnumerator RestartLevel()
    {
      fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
      yield return new UnityEngine.WaitForSeconds(0.3f);
      PathologicalGames.PoolManager.Pools["PublicPool"].DespawnAll();
      yield return new UnityEngine.WaitForSeconds(0.1f);
      UnityEngine.Application.LoadLevel("33");  
    } 
   
    /// <summary>
    /// Ends a wave. It shows the finger and arrow hints and sets toDefault so that Update eases the
    /// camera limits back out. It also snaps the side boundaries to their full-stage positions for
    /// the current ratio and zeroes all six GameLogic counters. The boundaries jump at once, while
    /// the camera limits widen gradually.
    /// </summary>
    public virtual void Default()
    {
      ((UnityEngine.Renderer)fingerObj.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
      ((UnityEngine.Renderer)arrowObj.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
      fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
      
      toDefault = true;
      // The targets match the ones Start sets; for example, 3/2 gives a camera range of 0.19 to
      // 8.13 and boundaries at −0.2555 and 8.5755.
      if(screenRatio == "3/2")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;       
        float min;
        var boundryLeft_position_tmp__50 = boundryLeft.position;
        boundryLeft_position_tmp__50.x = min = defaultPosMinX - 0.5285f + 0.083f;
        boundryLeft.position = boundryLeft_position_tmp__50;
        float max;
        var boundryRight_position_tmp__51 = boundryRight.position;
        boundryRight_position_tmp__51.x = max = defaultPosMaxX + 0.5285f - 0.083f;
        boundryRight.position = boundryRight_position_tmp__51;
      }
      else if(screenRatio == "4/3")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;       
        float min;
        var boundryLeft_position_tmp__52 = boundryLeft.position;
        boundryLeft_position_tmp__52.x = min = defaultPosMinX - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__52;
        float max;
        var boundryRight_position_tmp__53 = boundryRight.position;
        boundryRight_position_tmp__53.x = max = defaultPosMaxX + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__53;
      }
      else if(screenRatio == "16/9")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;   
        float min;
        var boundryLeft_position_tmp__54 = boundryLeft.position;
        boundryLeft_position_tmp__54.x = min = defaultPosMinX - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__54;
        float max;
        var boundryRight_position_tmp__55 = boundryRight.position;
        boundryRight_position_tmp__55.x = max = defaultPosMaxX + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__55;
      }
      else if(screenRatio == "19.5/9")
      {
        defaultPosMinX = 0.347f;
        defaultPosMaxX = 7.973f;   
        float min;
        var boundryLeft_position_tmp__56 = boundryLeft.position;
        boundryLeft_position_tmp__56.x = min = defaultPosMinX - 0.157f - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__56;
        float max;
        var boundryRight_position_tmp__57 = boundryRight.position;
        boundryRight_position_tmp__57.x = max = defaultPosMaxX + 0.157f + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__57;
      }

      // Every wave's spawn and end checks compare these counters with fixed targets, so they are
      // zeroed here and the next wave counts from 0.
      gl.totleCount = 0;
      gl.killCount = 0;
      gl.totleCountAdd = 0;
      gl.killCountAdd = 0;
      gl.totleCountBig = 0;
      gl.killCountBig = 0;
    }
    
    /// <summary>
    /// Called when wave0 ends; it runs the same hint, boundary, easing and counter-reset steps as
    /// Default.
    /// </summary>
    public virtual void Default02()
    {
      ((UnityEngine.Renderer)fingerObj.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
      ((UnityEngine.Renderer)arrowObj.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
      fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
      
      toDefault = true;
      if(screenRatio == "3/2")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;       
        float min;
        var boundryLeft_position_tmp__58 = boundryLeft.position;
        boundryLeft_position_tmp__58.x = min = defaultPosMinX - 0.5285f + 0.083f;
        boundryLeft.position = boundryLeft_position_tmp__58;
        float max;
        var boundryRight_position_tmp__59 = boundryRight.position;
        boundryRight_position_tmp__59.x = max = defaultPosMaxX + 0.5285f - 0.083f;
        boundryRight.position = boundryRight_position_tmp__59;
      }
      else if(screenRatio == "4/3")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;       
        float min;
        var boundryLeft_position_tmp__60 = boundryLeft.position;
        boundryLeft_position_tmp__60.x = min = defaultPosMinX - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__60;
        float max;
        var boundryRight_position_tmp__61 = boundryRight.position;
        boundryRight_position_tmp__61.x = max = defaultPosMaxX + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__61;
      }
      else if(screenRatio == "16/9")
      {
        defaultPosMinX = 0.19f;
        defaultPosMaxX = 8.13f;   
        float min;
        var boundryLeft_position_tmp__62 = boundryLeft.position;
        boundryLeft_position_tmp__62.x = min = defaultPosMinX - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__62;
        float max;
        var boundryRight_position_tmp__63 = boundryRight.position;
        boundryRight_position_tmp__63.x = max = defaultPosMaxX + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__63;
      }
      else if(screenRatio == "19.5/9")
      {
        defaultPosMinX = 0.347f;
        defaultPosMaxX = 7.973f;   
        float min;
        var boundryLeft_position_tmp__64 = boundryLeft.position;
        boundryLeft_position_tmp__64.x = min = defaultPosMinX - 0.157f - 0.5285f;
        boundryLeft.position = boundryLeft_position_tmp__64;
        float max;
        var boundryRight_position_tmp__65 = boundryRight.position;
        boundryRight_position_tmp__65.x = max = defaultPosMaxX + 0.157f + 0.5285f;
        boundryRight.position = boundryRight_position_tmp__65;
      }

      gl.totleCount = 0;
      gl.killCount = 0;
      gl.totleCountAdd = 0;
      gl.killCountAdd = 0;
      gl.totleCountBig = 0;
      gl.killCountBig = 0;
    }

    /// <summary>
    /// Sends the player an auto-walk target at x 0.07369385 on the ground line, with false as the
    /// AutoMoveTargetDir argument. DontRequireReceiver lets both sends pass quietly if nothing
    /// handles them.
    /// </summary>
    public virtual void PlayerAutoMove01()
    {
       playerTrans!.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(0.07369385f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
       playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Exit sequence: turn the controls off, send CutThruTrue, and move the camera to the exit
    /// point. It then sets auto-walk targets at x 8 and, 2.5 s later, 8.913, and saves HP. Next
    /// comes a 1 s tween of groundHeight to groundHeightDeep, and LoadLevel starts 2.5 s after
    /// that; about 6.35 s pass from the start to LoadLevel.
    /// </summary>
    public virtual IEnumerator NextStage()
    {
      // This send uses the default RequireReceiver option, so the move pad must handle CtrlFalse.
      movePad.SendMessage("CtrlFalse");
      playerTrans.gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
      ChangeCameraTarget04();
      yield return new UnityEngine.WaitForSeconds(1);
      playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(8f, 0.1981766f, -0.2666858f), SendMessageOptions.DontRequireReceiver);
      playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
      playerCtrl!.gameObject.SendMessage("SaveHp", SendMessageOptions.DontRequireReceiver);
      yield return new UnityEngine.WaitForSeconds(2.5f);
      playerTrans.gameObject.SendMessage("AutoMoveTarget", new UnityEngine.Vector3(8.913f, 0.1981766f, -0.2666858f), SendMessageOptions.DontRequireReceiver);
      playerTrans.gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
      yield return new UnityEngine.WaitForSeconds(0.35f);
      // Stops every iTween on this object first, so only this tween drives UpdateGroundHeight.
      iTween.Stop(gameObject);
      // iTween calls UpdateGroundHeight by name on this object on every update, passing the value
      // interpolated linearly from the player's current groundHeight to groundHeightDeep.
      iTween.ValueTo(gameObject, ((Boo.Lang.Hash)(new Boo.Lang.Hash(
              new System.Collections.DictionaryEntry("from", playerCtrl.groundHeight),
              new System.Collections.DictionaryEntry("to", groundHeightDeep),
              new System.Collections.DictionaryEntry("time", 1),
              new System.Collections.DictionaryEntry("onupdate", "UpdateGroundHeight"),
              new System.Collections.DictionaryEntry("easetype", iTween.EaseType.linear)))));
      yield return new UnityEngine.WaitForSeconds(2.5f);
      StartCoroutine(LoadLevel());
    }
    /// <summary>
    /// Target of the tween's onupdate; it must keep this name and its single float parameter for
    /// iTween to reach it.
    /// </summary>
    public virtual void UpdateGroundHeight(float height)
    {
      playerCtrl!.groundHeight = height;
    }

    /// <summary>
    /// The four ChangeCameraTarget methods set the same CameraCtrl fields; they differ only in
    /// target and clamp, and only point 03 sets clamp on.
    /// </summary>
    public virtual void ChangeCameraTarget01()
    {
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

    public virtual void ChangeCameraTarget03()
    {
      cameraCtrl.clamp = true;
      cameraCtrl.enableOffset = false;
      cameraCtrl.smooth = 4;
      cameraCtrl.targetTrans = cameraPoint03;
    }

    public virtual void ChangeCameraTarget04()
    {
      cameraCtrl.clamp = false;
      cameraCtrl.enableOffset = false;
      cameraCtrl.smooth = 4;
      cameraCtrl.targetTrans = cameraPoint04;
    }

    /// <summary>
    /// Hands the camera back to the player with clamp and offset turned on, then after 1 s raises
    /// smooth from the cutscene value of 4 to 5.
    /// </summary>
    public virtual IEnumerator RecoverCameraTarget()
    {
      cameraCtrl.targetTrans = playerTrans;
      cameraCtrl.clamp = true;
      cameraCtrl.enableOffset = true;
      yield return new UnityEngine.WaitForSeconds(1);
      cameraCtrl.smooth = 5;
    }   

    /// <summary>
    /// Plays the same clip that Start uses when giving the UI back.
    /// </summary>
    public virtual void UIIn()
    {
      UIAnim.Play("UIIn");
    }

    public virtual void UIOut()
    {
      UIAnim.Play("UIOut");
    }

    /// <summary>
    /// Forwards to the move pad with DontRequireReceiver, unlike the direct CtrlFalse send in
    /// NextStage.
    /// </summary>
    public virtual void CtrlTrue()
    {
      movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void CtrlFalse()
    {
      movePad.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Spawns four anger marks 0.22 s apart. Each despawns after 0.53 s, so at most three are
    /// visible at once: at 0.44 s the marks from 0, 0.22 and 0.44 are all still up.
    /// </summary>
    public virtual IEnumerator AngerEfx()
    {
      SpawnAngerEfx();
      yield return new UnityEngine.WaitForSeconds(0.22f);
      SpawnAngerEfx();
      yield return new UnityEngine.WaitForSeconds(0.22f);
      SpawnAngerEfx();
      yield return new UnityEngine.WaitForSeconds(0.22f);
      SpawnAngerEfx(); 
    } 
    
    public virtual void SpawnAngerEfx()
    {
     // Placed at an offset of (−0.015, +0.15, +0.03) from the knight and tilted 35° on x with a
     // random z roll. The integer Random.Range excludes 70, so the roll falls between 37 and 69
     // degrees.
     UnityEngine.Transform angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab, (blackKnightTrans!.position + new UnityEngine.Vector3(-0.015f, 0.15f, 0.03f)), UnityEngine.Quaternion.Euler(35, 0, (float)UnityEngine.Random.Range(37, 70)));	
     var angerEfxInstance_localScale_tmp = angerEfxInstance.localScale;
     // An x scale of −1 mirrors the mark horizontally.
     angerEfxInstance_localScale_tmp.x = -1;
     angerEfxInstance.localScale = angerEfxInstance_localScale_tmp;
     PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
     angerEfxInstance = null;
    }

    public virtual void Angry()
    {
     // Needs a child named FlyAnim under the knight, because Transform.Find returns null otherwise
     // and the next line throws. The mark is parented to FlyAnim so that it moves with the knight,
     // mirrored at scale 1.3, and despawned after 1 s.
     UnityEngine.Transform flyAnim = blackKnightTrans!.Find("FlyAnim");
     UnityEngine.Transform angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, flyAnim.position + new UnityEngine.Vector3(-0.015f, 0.2f, 0.03f), UnityEngine.Quaternion.identity, flyAnim);	
     angryInstance.localScale = new UnityEngine.Vector3(-1.3f, 1.3f, 1.3f);
     PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1, PathologicalGames.PoolManager.Pools["PublicPool"].group);
     angryInstance = null;
    }
}
