/*
 * Casts the hero's fire, ice and electric spells: each cast spawns pooled effect prefabs beside
 * the hero, mirrored by the sign of the HeroAnim child's x scale, and hits nearby colliders
 * through OverlapSphere and SendMessage. Most casts first check and spend SP through SpLogic; if
 * SP is short they show LackSpSmoke. Saved skill levels decide whether a cast fires extra shots or
 * switches to a stronger spell. Awake caches scene components and loads levels and counters with
 * ES2, and Start reads the prefabs from the pools. Update applies timed damage ticks while the
 * player controller's thunderKeep or isSuperThunder flag is set, and OnDestroy saves the
 * per-element cast counters.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class MagicLogic : MonoBehaviour {
    /// <summary>
    /// Fixed world Y used as the base height for the thunder, fire explosion, ice stone and super
    /// spell effects and for the Update hit spheres. FireExpSub, FireRain, Nova, the barrier
    /// effects and LackSpSmoke use the hero's own position.y instead.
    /// </summary>
    private float targetHeight = 0.1981766f;
    /// <summary>
    /// Base hit radius that each OverlapSphere scales. With the default 0.2: the thunder-keep tick
    /// uses 0.2, the super thunder tick and IceBarrierBreak use 0.4, FireRain uses 0.14 and Nova
    /// uses 0.5.
    /// </summary>
    public float range = 0.2f;
    /// <summary>
    /// -1 sets every bit, so by default OverlapSphere tests all layers unless the Inspector narrows
    /// the mask.
    /// </summary>
    public LayerMask mask = -1;

    /// <summary>
    /// The sign of this child's localScale.x is the facing test used by every spell. Greater than
    /// zero places effects on the +x side, and less than zero mirrors them to -x. Methods written
    /// as if/else-if do nothing directional when the scale is exactly zero.
    /// </summary>
    private Transform thisAnimTrans;
    /// <summary>
    /// Cached in Awake; every spawn position is read live from this transform, so positions follow
    /// the hero at the moment each step runs.
    /// </summary>
    private Transform thisTrans;
    /// <summary>
    /// Found by tag in Awake. Used only for Shake04 calls.
    /// </summary>
    private CameraCtrl cameraCtrl;
    /// <summary>
    /// Game-wide logic found by tag. It receives the trophy hint calls and the super-thunder screen
    /// flashes.
    /// </summary>
    private GameLogic gl;
    /// <summary>
    /// Holds the spell powers and the grounded, rushKeep, thunderKeep and isSuperThunder flags that
    /// these methods read and, for thunderKeep, set.
    /// </summary>
    private PlayerCtrl_Touch playerCtrl;

    private Transform fireExpPrefab;
    /// <summary>
    /// Explosion references are overwritten on each spawn and used only within the method that
    /// spawned them. Each explosion is given its own timed despawn right away.
    /// </summary>
    private Transform fireExpInstance;
    private Transform fireExpInstance02;
    private Transform fireExpInstance03;
    private Transform superFireExpPrefab;
    private Transform superFireExpInstance;
    private Transform fireRainPrefab;
    private Transform fireRainInstance;
    private Transform sparkPrefab;
    private Transform sparkInstance;

    private Transform thunderPrefab;
    private Transform thunderKeepPrefab;
    private Transform thunderInstance;
    private Transform thunderKeepInstance;
    /// <summary>
    /// One timer shared by both Update branches. If thunderKeep and isSuperThunder are both true,
    /// both branches add deltaTime in the same frame.
    /// </summary>
    private float electricTime;

    private Transform thunderLightPrefab;
    private Transform thunderLightInstance;

    private Transform iceStonePrefab;
    private Transform iceStoneInstance;

    private Transform magicGlowPrefab;
    private Transform magicGlowInstance;

    private Transform lackPrefab;
    private Transform lackInstance;

    private Transform breakItemSmokePrefab;
    private Transform breakItemSmokeInstance;

    /// <summary>
    /// Levels loaded in Awake. skill13Lv &gt; 0 adds a third fire explosion and &gt; 1 turns
    /// FireRain into the rain spell. skill14Lv &gt; 0 adds a third ice stone, &gt; 1 enables Nova
    /// and the barrier, and &gt; 2 adds area damage to IceBarrierBreak. skill15Lv &gt; 2 scales
    /// thunder power.
    /// </summary>
    public int skill13Lv;
    public int skill14Lv;
    public int skill15Lv;
    /// <summary>
    /// Applied only when skill15Lv &gt; 2, with truncation toward zero: a power of 7 becomes
    /// (int)(7 * 1.3) = (int)9.1 = 9.
    /// </summary>
    private float skill15Lv3Rate = 1.3f;

    private SpLogic spLogic;
    private AudioController publicAudio;

    /// <summary>
    /// Scratch buffer overwritten by each OverlapSphere call. hit likewise holds only the collider
    /// of the current loop step.
    /// </summary>
    private Collider[] hits;
    private Collider hit;
    /// <summary>
    /// Trophy flags loaded in Awake; a value of 1 means already awarded, and any other value lets
    /// the award fire.
    /// </summary>
    private int fireMagicTrophy;
    private int iceMagicTrophy;
    private int elecMagicTrophy;
    /// <summary>
    /// Public cast counters incremented on every counted cast. They are saved when the award fires
    /// and again in OnDestroy.
    /// </summary>
    public int fireMagicTrophyCount;
    public int iceMagicTrophyCount;
    public int elecMagicTrophyCount;
    /// <summary>
    /// Award threshold. A counter at 149 reaches 150 on the next cast and triggers the award once;
    /// later casts keep counting while the flag blocks repeats.
    /// </summary>
    private int magicTrophyCountSet=150;

    /// <summary>
    /// Set true by the rain branch of FireRain and cleared only by IsFireRainFalse, which this
    /// class does not call itself.
    /// </summary>
    public bool isFireRain;

    private Transform iceSmallPiecePrefab;
    private Transform iceSmallPieceInstance;
    private Transform icePiecePrefab;
    private Transform icePieceInstance;
    private Transform novaSmokePrefab;
    private Transform novaSmokeInstance;

    /// <summary>
    /// Recomputed on every thunder-keep tick from playerCtrl, so changes to the player's power take
    /// effect on the next tick.
    /// </summary>
    private int thunderKeepPower;
    /// <summary>
    /// Set only in SuperThunderKeep as five times the keep power, and read by the super branch of
    /// Update.
    /// </summary>
    private int superThunderKeepPower;

    private Transform superIce01Prefab;
    private Transform superIceInstance;

    /// <summary>
    /// Saves the three counters on every destroy, so progress below the award threshold survives.
    /// The award flags are not written here; they are saved only when an award fires. The
    /// references are then cleared.
    /// </summary>
    void OnDestroy() {
        ES2.Save(fireMagicTrophyCount,"FireMagicTrophyCount");
        ES2.Save(iceMagicTrophyCount,"IceMagicTrophyCount");
        ES2.Save(elecMagicTrophyCount,"ElecMagicTrophyCount");
        
        thisAnimTrans = null;
        thisTrans = null;
        cameraCtrl = null;
        playerCtrl = null;
        
        fireExpPrefab = null;
        fireExpInstance = null;
        fireExpInstance02 = null;
        fireExpInstance03 = null;
        superFireExpPrefab = null;
        superFireExpInstance = null;
        fireRainPrefab = null;
        fireRainInstance = null;
        
        thunderPrefab = null;
        thunderKeepPrefab = null;
        thunderInstance = null;
        thunderKeepInstance = null;
        thunderLightPrefab = null;
        thunderLightInstance = null;
        
        iceStonePrefab = null;
        iceStoneInstance = null;
        magicGlowPrefab = null;
        magicGlowInstance = null;
        
        lackPrefab = null;
        lackInstance = null;
        
        spLogic = null;
        
        hits=null;
        hit = null;
        
        iceSmallPiecePrefab = null;
        iceSmallPieceInstance = null;
        icePiecePrefab = null;
        icePieceInstance = null;
        novaSmokePrefab = null;
        novaSmokeInstance = null;
        
        superIce01Prefab = null;
        superIceInstance = null;
    }
    
    /// <summary>
    /// Looks up objects tagged PublicAudio, CameraRoot, GameLogic and Player. FindWithTag returns
    /// null when no object has the tag, and the chained GetComponent would then throw, so these
    /// objects must exist before this component wakes. SpLogic must sit on the same GameObject.
    /// </summary>
    public void Awake() {
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
        thisAnimTrans = transform.Find("HeroAnim");
        thisTrans = (Transform)GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        spLogic = (SpLogic)GetComponent(typeof(SpLogic));
        // Each saved value falls back to 0 when its key is absent. A new save therefore starts
        // with all skill levels at 0: two fire explosions, two ice stones and no thunder scaling.
        if(ES2.Exists("Skill13Lv"))skill13Lv = ES2.Load<int>("Skill13Lv");
        else skill13Lv = 0;
        if(ES2.Exists("Skill14Lv"))skill14Lv = ES2.Load<int>("Skill14Lv");
        else skill14Lv = 0;
        if(ES2.Exists("Skill15Lv"))skill15Lv = ES2.Load<int>("Skill15Lv");
        else skill15Lv = 0;
        
        // Award flags persist only through the ES2.Save calls inside the trophy methods.
        if(ES2.Exists("FireMagicTrophy"))fireMagicTrophy = ES2.Load<int>("FireMagicTrophy");
        else fireMagicTrophy = 0;
        if(ES2.Exists("IceMagicTrophy"))iceMagicTrophy = ES2.Load<int>("IceMagicTrophy");
        else iceMagicTrophy = 0;
        if(ES2.Exists("ElecMagicTrophy"))elecMagicTrophy = ES2.Load<int>("ElecMagicTrophy");
        else elecMagicTrophy = 0;
        // Counters restored here are the ones OnDestroy and the trophy methods write back.
        if(ES2.Exists("FireMagicTrophyCount"))fireMagicTrophyCount = ES2.Load<int>("FireMagicTrophyCount");
        else fireMagicTrophyCount = 0;
        if(ES2.Exists("IceMagicTrophyCount"))iceMagicTrophyCount = ES2.Load<int>("IceMagicTrophyCount");
        else iceMagicTrophyCount = 0;
        if(ES2.Exists("ElecMagicTrophyCount"))elecMagicTrophyCount = ES2.Load<int>("ElecMagicTrophyCount");
        else elecMagicTrophyCount = 0;
        
    }
    
    
    /// <summary>
    /// Resolves every prefab by name once. The fire rain emitter and both ice piece prefabs come
    /// from PrePool and the rest from PublicPool, and the later Spawn and Despawn calls use the
    /// same pool each prefab was read from. Spells use these fields, so they rely on Start having
    /// run.
    /// </summary>
    public void Start() {
        fireExpPrefab= PoolManager.Pools["PublicPool"].prefabs["FireMagic01"];
        superFireExpPrefab= PoolManager.Pools["PublicPool"].prefabs["SuperFireMagic01"];
        magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
        thunderPrefab = PoolManager.Pools["PublicPool"].prefabs["Thunder"];
        thunderKeepPrefab = PoolManager.Pools["PublicPool"].prefabs["ThunderKeep"];
        thunderLightPrefab = PoolManager.Pools["PublicPool"].prefabs["ThunderLight"];
        iceStonePrefab = PoolManager.Pools["PublicPool"].prefabs["IceStone"];
        fireRainPrefab = PoolManager.Pools["PrePool"].prefabs["FireRainEmitter"];
        sparkPrefab = PoolManager.Pools["PublicPool"].prefabs["FireRainSpark"];
        iceSmallPiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePiece"];
        icePiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePieceBig"];
        superIce01Prefab = PoolManager.Pools["PublicPool"].prefabs["SuperIce01"];
        breakItemSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
        lackPrefab = PoolManager.Pools["PublicPool"].prefabs["LackSpSmoke"];
        novaSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
    }
    
    /// <summary>
    /// Runs the timed damage ticks for the held thunder spells. Neither branch runs unless
    /// playerCtrl sets its flag; ThunderKeep and ThunderRushKeep set thunderKeep, and this class
    /// only reads isSuperThunder.
    /// </summary>
    public void Update() {
        if(playerCtrl.thunderKeep) {
            electricTime += Time.deltaTime;
            // A tick fires once the accumulated time reaches 0.18 s. At 60 fps (about 0.0167 s a
            // frame) that takes 11 frames. ThunderKeep presets the timer to 0.18 so the first tick
            // lands on the next frame.
            if(electricTime >=0.18f) {
                thunderKeepPower = playerCtrl.thunderKeepPower;
                if(skill15Lv > 2)thunderKeepPower = (int)(thunderKeepPower * skill15Lv3Rate);
                // Random.Range with int arguments excludes the upper bound, so a power of 9 yields
                // 8 or 9. With skill15Lv 3 and a base of 7, the scaled 9 gives 8 or 9.
                var power = Random.Range(thunderKeepPower-1, thunderKeepPower+1);
                // Clamps to at least 1. A base power of 0 gives Random.Range(-1, 1), which returns
                // -1 or 0, and both become 1.
                if(power < 1)  power = 1;
                if(thisAnimTrans.localScale.x > 0) {
                    float camPosX;
                    // The tick center matches where the keep effect was spawned: 0.23 ahead for
                    // ThunderKeep and 0.02 ahead while rushKeep is set, as in ThunderRushKeep.
                    if(!playerCtrl.rushKeep)camPosX = thisTrans.position.x + 0.23f;
                    else camPosX = thisTrans.position.x + 0.02f;
                    // The sphere center sits 0.1 above targetHeight at the hero's current z, so
                    // the hit area follows the hero's x and z each tick.
                    hits = Physics.OverlapSphere(new Vector3(camPosX, targetHeight + 0.1f, thisTrans.position.z), range, mask.value);
                    for (int j = 0; j < hits.Length; j++) {
                        hit = hits[j];
                        // Every collider in range gets Electric with the rolled power and StageAtk
                        // with 1. DontRequireReceiver lets colliders without those handlers pass
                        // silently.
                        hit.GetComponent<Collider>().SendMessage("Electric",power,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    // The timer resets only inside a facing branch. With an x scale of exactly
                    // zero it keeps growing and no tick fires.
                    electricTime = 0;
                    // A thunder-colored glow marks each tick, 0.06 above targetHeight at the
                    // tick's x.
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                }
                // Mirror of the branch above, with offsets subtracted from x.
                if(thisAnimTrans.localScale.x < 0) {
                    float camPosX;
                    if(!playerCtrl.rushKeep)camPosX = thisTrans.position.x - 0.23f;
                    else camPosX = thisTrans.position.x - 0.02f;
                    hits = Physics.OverlapSphere(new Vector3(camPosX, targetHeight + 0.1f, thisTrans.position.z), range, mask.value);
                    for (int i = 0; i < hits.Length; i++) {
                        hit = hits[i];
                        hit.GetComponent<Collider>().SendMessage("Electric",power,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    electricTime = 0;
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                }
            }
        }
        // The super branch has no rushKeep offset and no glow.
        if(playerCtrl.isSuperThunder) {
            electricTime += Time.deltaTime;
            if(electricTime >=0.18f) {
                // Uses the value cached by SuperThunderKeep. A keep power of 7 gives 35, so each
                // tick rolls 34 or 35.
                var power = Random.Range(superThunderKeepPower-1, superThunderKeepPower+1);
                if(power < 1)  power = 1;
                if(thisAnimTrans.localScale.x > 0) {
                    float camPosX = thisTrans.position.x;
                    // The sphere is centered on the hero's own x at targetHeight, with twice the
                    // base radius (0.4 by default). Both facing branches use the same geometry, so
                    // facing matters here only in that a zero scale skips the tick.
                    hits = Physics.OverlapSphere(new Vector3(camPosX, targetHeight, thisTrans.position.z), range*2, mask.value);
                    for (int j = 0; j < hits.Length; j++) {
                        hit = hits[j];
                        hit.GetComponent<Collider>().SendMessage("Electric",power,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    electricTime = 0;
                }
                if(thisAnimTrans.localScale.x < 0) {
                    float camPosX = thisTrans.position.x;
                    hits = Physics.OverlapSphere(new Vector3(camPosX, targetHeight, thisTrans.position.z), range*2, mask.value);
                    for (int i = 0; i < hits.Length; i++) {
                        hit = hits[i];
                        hit.GetComponent<Collider>().SendMessage("Electric",power,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    electricTime = 0;
                }
            }
        }
    }
    
    /// <summary>
    /// Called once per counted fire cast.
    /// </summary>
    public void FireMagicTrophy () {
        fireMagicTrophyCount++;
        // The award fires only on the first cast at or past 150 while the flag is not 1, so it
        // fires once per save.
        if(fireMagicTrophyCount >= magicTrophyCountSet && fireMagicTrophy != 1) {
            fireMagicTrophy = 1;
            ES2.Save(1,"FireMagicTrophy");
            // The hint ids are 18, 19 and 20 for fire, ice and electric.
            gl.ShowTrophyHint(18);
            // Saving the counter here keeps it in step with the awarded flag even if OnDestroy
            // never runs.
            ES2.Save(fireMagicTrophyCount,"FireMagicTrophyCount");
        }
    }
    /// <summary>
    /// Same counting rule as FireMagicTrophy, applied to ice casts.
    /// </summary>
    public void IceMagicTrophy () {
        iceMagicTrophyCount++;
        if(iceMagicTrophyCount >= magicTrophyCountSet && iceMagicTrophy != 1) {
            iceMagicTrophy = 1;
            ES2.Save(1,"IceMagicTrophy");
            gl.ShowTrophyHint(19);
            ES2.Save(iceMagicTrophyCount,"IceMagicTrophyCount");
        }
    }
    
    /// <summary>
    /// Same counting rule as FireMagicTrophy, applied to electric casts.
    /// </summary>
    public void ElecMagicTrophy () {
        elecMagicTrophyCount++;
        if(elecMagicTrophyCount >= magicTrophyCountSet && elecMagicTrophy != 1) {
            elecMagicTrophy = 1;
            ES2.Save(1,"ElecMagicTrophy");
            gl.ShowTrophyHint(20);
            ES2.Save(elecMagicTrophyCount,"ElecMagicTrophyCount");
        }
    }

    
    
    //Fire Magic
    public IEnumerator FireExp() {
        // SP is checked once at the start. The steps after each yield run without rechecking SP or
        // facing, even if the hero turns during the 0.34 s sequence.
        if(spLogic.sp>=spLogic.fireExpSp){
            // The cast is counted before the SP is spent, on every cast that passes the check.
            FireMagicTrophy();
            spLogic.FireExpSp();
            AudioController.Play ("FireAmb");
            cameraCtrl.Shake04();
            // Trace with the hero at x = 1: first explosion at 1.23 and glow at 1.22. camPosX then
            // becomes 1.22, so the second explosion lands at 1.35 and the third at 1.54. The x
            // values stay relative to the starting x, while z is reread at each spawn.
            if(thisAnimTrans.localScale.x > 0) {
            float camPosX = thisTrans.position.x+0.23f;
                fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x+0.22f;
                // The glow sits 0.14 above targetHeight and 0.05 nearer in z than the explosion,
                // tinted through the FireColor message.
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                // The explosions alternate in x scale: +1, -1, +1 when facing +x.
                var fireExpScaleX = 1;
                fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
                // Each explosion returns to the pool 0.88 s after its spawn, independent of the
                // coroutine's later steps.
                PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
                // 0.17 s separates each explosion, so the full three-shot sequence spans 0.34 s.
                yield return new WaitForSeconds (0.17f);
                var camPosX02 = camPosX+0.13f;
                fireExpInstance02 = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX02, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                camPosX02 = camPosX+0.13f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX02, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                var fireExpScale02 = 1;
                // Flipping the second explosion gives the mirrored middle puff of the alternating
                // row.
                fireExpScale02 = fireExpScale02*-1;
                fireExpInstance02.localScale = new Vector3(fireExpScale02, fireExpInstance02.localScale.y, fireExpInstance02.localScale.z);
                PoolManager.Pools["PublicPool"].Despawn(fireExpInstance02, 0.88f);
                yield return new WaitForSeconds (0.17f);
                // The third explosion requires skill13Lv of at least 1.
                if(skill13Lv>0) {
                    var camPosX03 = camPosX02+0.19f;
                    fireExpInstance03 = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX03, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                    camPosX03 = camPosX02+0.19f;
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX03, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                    var fireExpScale03 = 1;
                    fireExpInstance03.localScale = new Vector3(fireExpScale03, fireExpInstance03.localScale.y, fireExpInstance03.localScale.z);
                    PoolManager.Pools["PublicPool"].Despawn(fireExpInstance03, 0.88f);
                }
            }
            else if(thisAnimTrans.localScale.x < 0) {
                float camPosX = thisTrans.position.x-0.23f;
                // Spawns at x - 0.23 and glows at x - 0.22. camPosX is then x - 0.22, giving x -
                // 0.35 for the second explosion and x - 0.54 for the third.
                fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(thisTrans.position.x-0.23f, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x-0.22f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.22f, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                // Facing -x starts mirrored, so the scales run -1, +1, -1.
                var fireExpScaleX = -1;
                fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
                PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
                yield return new WaitForSeconds (0.17f);
                // The second step's glow and explosion share the same x.
                var camPosX02 = camPosX-0.13f;
                fireExpInstance02 = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX02, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                camPosX02 = camPosX-0.13f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX02, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                // The middle explosion is unflipped on this side, the reverse of the +x branch.
                var fireExpScale02 = 1;
                fireExpInstance02.localScale = new Vector3(fireExpScale02, fireExpInstance02.localScale.y, fireExpInstance02.localScale.z);
                PoolManager.Pools["PublicPool"].Despawn(fireExpInstance02, 0.88f);
                yield return new WaitForSeconds (0.17f);
                if(skill13Lv>0) {
                    var camPosX03 = camPosX02-0.19f;
                    fireExpInstance03 = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX03, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
                    camPosX03 = camPosX02-0.19f;
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX03, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                    var fireExpScale03 = 1;
                    // The third explosion mirrors to -1, matching the first on this side.
                    fireExpScale03 = fireExpScale03*-1;
                    fireExpInstance03.localScale = new Vector3(fireExpScale03, fireExpInstance03.localScale.y, fireExpInstance03.localScale.z);
                    PoolManager.Pools["PublicPool"].Despawn(fireExpInstance03, 0.88f);
                }
            }
        }
        else LackSpSmoke();
    }
    
    /// <summary>
    /// Single fire explosion with no SP check or spend, placed at the hero's own y rather than
    /// targetHeight. Facing +x it lands at x + 0.25 with the glow at x + 0.24; facing -x it lands
    /// at x - 0.23 with the glow at x - 0.22. It counts toward the fire trophy.
    /// </summary>
    public void FireExpSub() {
        FireMagicTrophy();
        cameraCtrl.Shake04();
        if(thisAnimTrans.localScale.x > 0)		{
            float camPosX = thisTrans.position.x+0.25f;
            fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX, thisTrans.position.y - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.24f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var fireExpScaleX = 1;
            fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
            // Same 0.88 s lifetime as the FireExp explosions.
            PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
        }
        else if(thisAnimTrans.localScale.x < 0)		{
            float camPosX = thisTrans.position.x-0.25f;
            fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(thisTrans.position.x-0.23f, thisTrans.position.y - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.24f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.22f, thisTrans.position.y + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var fireExpScaleX = -1;
            fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
        }
    }
    
    /// <summary>
    /// Single explosion close to the hero, 0.06 ahead with the glow 0.05 ahead, at targetHeight. No
    /// SP is checked or spent.
    /// </summary>
    public void FireRushExp() {
        FireMagicTrophy();
        cameraCtrl.Shake04();
        if(thisAnimTrans.localScale.x > 0)		{
            float camPosX = thisTrans.position.x+0.06f;
            fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.05f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            // Scale +1 for +x facing and -1 for -x, as in the other single fire explosions.
            var fireExpScaleX = 1;
            fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
        }
        else if(thisAnimTrans.localScale.x < 0)		{
            float camPosX = thisTrans.position.x-0.06f;
            fireExpInstance = PoolManager.Pools["PublicPool"].Spawn(fireExpPrefab, new Vector3(camPosX, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.05f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var fireExpScaleX = -1;
            fireExpInstance.localScale = new Vector3(fireExpScaleX, fireExpInstance.localScale.y, fireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(fireExpInstance, 0.88f);
        }
    }
    
    //ElectricMagicAtk
    public void ThunderRushExp() {
        // The scaled value is held in playerCtrl.thunderPower only while the bolt reads it, and
        // the stored value is put back afterwards, so each cast scales the same base.
        int baseThunderPower = playerCtrl.thunderPower;
        if(skill15Lv > 2) playerCtrl.thunderPower = (int)(playerCtrl.thunderPower * skill15Lv3Rate);
        ElecMagicTrophy();
        cameraCtrl.Shake04();
        if(thisAnimTrans.localScale.x > 0)		{
            float camPosX = thisTrans.position.x+0.06f;
            // The bolt spawns 0.06 ahead at targetHeight. The ThunderPower message carries no
            // argument.
            thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderInstance.gameObject.SendMessage("ThunderPower",SendMessageOptions.DontRequireReceiver);
            // The light flash sits 0.07 ahead. The bolt is despawned after 0.76 s and the light
            // after 0.3 s.
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(thisTrans.position.x+0.07f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.05f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderScaleX = 1;
            // The bolt's x scale is set after the ThunderPower message has already run.
            thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
        else if(thisAnimTrans.localScale.x < 0)		{
            float camPosX = thisTrans.position.x-0.06f;
            thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderInstance.gameObject.SendMessage("ThunderPower",SendMessageOptions.DontRequireReceiver);
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(thisTrans.position.x-0.07f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.05f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderScaleX = -1;
            thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
        // Any read of playerCtrl.thunderPower after this line sees the base value again. The
        // restore also runs when neither facing branch does.
        playerCtrl.thunderPower = baseThunderPower;
    }
    
    /// <summary>
    /// Both branches are gated by the fireExpSp threshold, but only the rain branch spends SP here;
    /// the grounded fallback spends it inside FireExp.
    /// </summary>
    public void FireRain() {
        if(spLogic.sp >= spLogic.fireExpSp) {
            // The cast is counted before the level check. The FireExp fallback also calls
            // FireMagicTrophy, so that path counts twice per press.
            FireMagicTrophy();
            // Fire rain requires skill13Lv of at least 2. Lower levels fall back to FireExp when
            // grounded; when airborne, only the trophy count happens.
            if(skill13Lv > 1) {
                spLogic.FireExpSp();
                // Set before any effect spawns and left true until IsFireRainFalse is called.
                isFireRain = true;
                AudioController.Play ("FireExpSmall");
                AudioController.Play ("FireRainAmb");
                Vector3 camPos;
                if(thisAnimTrans.localScale.x > 0) {
                    // On the ground the spark sits 0.17 ahead and 0.045 above the hero. In the air
                    // it sits 0.15 ahead and 0.03 below.
                    if(playerCtrl.isGround)camPos = new Vector3(thisTrans.position.x+0.17f, thisTrans.position.y+0.045f, thisTrans.position.z);
                    else camPos = new Vector3(thisTrans.position.x+0.15f, thisTrans.position.y-0.03f, thisTrans.position.z);
                    sparkInstance = PoolManager.Pools["PublicPool"].Spawn(sparkPrefab, camPos, Quaternion.Euler(0,0,0)) as Transform;
                    // Random.Range(1, 3) returns 1 or 2, so the spark is mirrored on about half
                    // the casts.
                    var randomDir = Random.Range(1, 3);
                    if(randomDir == 1) sparkInstance.localScale = new Vector3(1.1f,1.1f,1.1f);
                    else sparkInstance.localScale = new Vector3(-1.1f,1.1f,1.1f);
                    // The glow rides 0.11 above and 0.056 nearer in z than the spark.
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, (camPos + new Vector3(0f,0.11f,-0.056f)), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                    // Immediate hit around the spark with 0.7 of the base radius (0.14 by
                    // default).
                    hits = Physics.OverlapSphere(camPos, range * 0.7f, mask.value);
                    for (int j = 0; j < hits.Length; j++) {
                        hit = hits[j];
                        // Targets hit while facing +x receive FlipL, and those hit while facing -x
                        // receive FlipR.
                        hit.GetComponent<Collider>().SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
                        // Damage is playerCtrl.fireRainPower unchanged, with no random roll or
                        // skill scaling.
                        hit.GetComponent<Collider>().SendMessage("ProcessHp", playerCtrl.fireRainPower,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    // The emitter comes from PrePool, 0.28 ahead and 0.09 back in z at the hero's
                    // y. It gets the Right message and no timed despawn here.
                    fireRainInstance = PoolManager.Pools["PrePool"].Spawn (fireRainPrefab, (thisTrans.position + new Vector3(0.28f,0,0.09f)), Quaternion.Euler(0,0,0)) as Transform;
                    fireRainInstance.SendMessage("Right",SendMessageOptions.DontRequireReceiver);
                }
                else if(thisAnimTrans.localScale.x < 0) {
                    if(playerCtrl.isGround)camPos = new Vector3(thisTrans.position.x-0.17f, thisTrans.position.y+0.045f, thisTrans.position.z);
                    else camPos = new Vector3(thisTrans.position.x-0.15f, thisTrans.position.y-0.03f, thisTrans.position.z);
                    sparkInstance = PoolManager.Pools["PublicPool"].Spawn(sparkPrefab, camPos, Quaternion.Euler(0,0,0)) as Transform;
                    var randomDir = Random.Range(1, 3);
                    if(randomDir == 1) sparkInstance.localScale = new Vector3(1.1f,1.1f,1.1f);
                    else sparkInstance.localScale = new Vector3(-1.1f,1.1f,1.1f);
                    magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, (camPos + new Vector3(0f,0.11f,-0.056f)), Quaternion.Euler(35,0,0)) as Transform;
                    if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
                    magicGlowInstance = null;
                    hits = Physics.OverlapSphere(camPos, range * 0.7f, mask.value);
                    for (int i = 0; i < hits.Length; i++) {
                        hit = hits[i];
                        hit.GetComponent<Collider>().SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("ProcessHp", playerCtrl.fireRainPower,SendMessageOptions.DontRequireReceiver);
                        hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                    }
                    // Mirror of the emitter spawn, 0.28 to -x, with the Left message.
                    fireRainInstance = PoolManager.Pools["PrePool"].Spawn (fireRainPrefab, (thisTrans.position + new Vector3(-0.28f,0,0.09f)), Quaternion.Euler(0,0,0)) as Transform;
                    fireRainInstance.SendMessage("Left",SendMessageOptions.DontRequireReceiver);
                }
            }
            else if(playerCtrl.isGround) {
                StartCoroutine(FireExp());
            }
        }
        else LackSpSmoke();
    }
    
    /// <summary>
    /// Public reset for the flag set by the rain branch of FireRain.
    /// </summary>
    public void IsFireRainFalse() {
        isFireRain = false;
    }
    
    /// <summary>
    /// Facing +x from x = 1: stones drop from targetHeight + 0.8 at x 0.99, then 1.13, then 1.27
    /// with skill14Lv &gt; 0, 0.12 s apart. iceStoneInstance is overwritten at each step and no
    /// despawn is queued here.
    /// </summary>
    public IEnumerator IceStone() {
        // The cast is counted and the SP spent only when the iceStoneSp threshold is met.
        if(spLogic.sp >= spLogic.iceStoneSp) {
            IceMagicTrophy();
            spLogic.IceStoneSp();
            if(thisAnimTrans.localScale.x > 0) {

            float camPosX = thisTrans.position.x+0.23f;
                iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX-0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                var iceStoneScaleX = 1;
                iceStoneInstance.localScale = new Vector3(iceStoneScaleX, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                // Right passes targetHeight as its argument.
                iceStoneInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);
                // Only the first stone of each cast receives CanSlow.
                iceStoneInstance.SendMessage("CanSlow",targetHeight,SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds (0.12f);
                var camPosX02 = camPosX+0.14f;
                iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX02-0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                var iceStoneScale02 = 1;
                iceStoneInstance.localScale = new Vector3(iceStoneScale02, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                iceStoneInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds (0.12f);
                // The third stone needs skill14Lv of at least 1.
                if(skill14Lv>0) {
                    var camPosX03 = camPosX02+0.14f;
                    iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX03-0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                    var iceStoneScale03 = 1;
                    iceStoneInstance.localScale = new Vector3(iceStoneScale03, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                    iceStoneInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);
                }
    
            }
            else if(thisAnimTrans.localScale.x < 0) {

            // Mirror: stones at x + 0.01, x - 0.13 and x - 0.27, with x scale -1 and the Left
            // message.
            float camPosX = thisTrans.position.x-0.23f;
                iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX+0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                var iceStoneScaleX = -1;
                iceStoneInstance.localScale = new Vector3(iceStoneScaleX, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                iceStoneInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
                iceStoneInstance.SendMessage("CanSlow",targetHeight,SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds (0.12f);
                var camPosX02 = camPosX-0.14f;
                iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX02+0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                var iceStoneScale02 = -1;
                iceStoneInstance.localScale = new Vector3(iceStoneScale02, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                iceStoneInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds (0.12f);
                if(skill14Lv>0) {
                    var camPosX03 = camPosX02-0.14f;
                    iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(iceStonePrefab, new Vector3(camPosX03+0.24f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                    var iceStoneScale03 = -1;
                    iceStoneInstance.localScale = new Vector3(iceStoneScale03, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
                    iceStoneInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
                }
    
            }
        }
        else LackSpSmoke();
    }
    
    /// <summary>
    /// Gated by the fireRainSp threshold and spends through FireRainSp. Below skill14Lv 2 it falls
    /// back to IceStone, which checks iceStoneSp on its own. Nova's own branch makes no trophy
    /// call.
    /// </summary>
    public void Nova() {
        if(spLogic.sp >= spLogic.fireRainSp) {
            if(skill14Lv>1) {
                // Damage derives from thunderKeepPower scaled by 1.5 and truncated: a keep power
                // of 7 gives (int)10.5 = 10.
                int power = (int)(playerCtrl.thunderKeepPower*1.5f);
                if(power < 1)  power = 1;
                spLogic.FireRainSp();
                cameraCtrl.Shake04();
                // Uses if/else, so a zero x scale takes the NovaSmokeL path.
                if(thisAnimTrans.localScale.x > 0) StartCoroutine(NovaSmokeR());
                else StartCoroutine(NovaSmokeL());
                // Ice shards are purely visual; the damage comes from the sphere below.
                NovaPiece();
                // Centered on the hero's own position with 2.5 times the base radius (0.5 by
                // default).
                hits = Physics.OverlapSphere(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z), range * 2.5f, mask.value);
                for (int j = 0; j < hits.Length; j++) {
                    hit = hits[j];
                    // IceHurt carries the clamped power, and StageAtk carries 1.
                    hit.GetComponent<Collider>().SendMessage("IceHurt",power,SendMessageOptions.DontRequireReceiver);
                    hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
                }
            }
            else StartCoroutine(IceStone());
        }
        else LackSpSmoke();
    }
    
    /// <summary>
    /// Visual only: a 1.4-scale smoke puff mirrored by facing plus one ice glow 0.04 above the
    /// hero, with no SP, damage or trophy. This class does not call it.
    /// </summary>
    public void NovaFall() {
        if(thisAnimTrans.localScale.x > 0) {
            novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
            novaSmokeInstance.localScale = new Vector3(1.4f,1.4f,1.4f);
            // The puff returns to the pool after 0.5 s.
            PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
        }
        else {
            novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(-0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
            novaSmokeInstance.localScale = new Vector3(-1.4f,1.4f,1.4f);
            PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
        }
    }
    
    /// <summary>
    /// Spawns a 2-scale smoke puff and three glows at x - 0.1, x and x + 0.1; the middle one gets
    /// IceColor and the outer two IceColor02. After 0.08 s a second puff spawns at the same offset
    /// with x scale -2, so the two puffs face opposite ways.
    /// </summary>
    public IEnumerator NovaSmokeR() {
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(2,2,2);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x+0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        yield return new WaitForSeconds (0.08f);
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(-2,2,2);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
    }
    
    /// <summary>
    /// Mirror of NovaSmokeR. The offset is x - 0.01 and the puffs run -2 then +2.
    /// </summary>
    public IEnumerator NovaSmokeL() {
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(-0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(-2,2,2);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x+0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        yield return new WaitForSeconds (0.08f);
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(-0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(2,2,2);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
    }
    
    /// <summary>
    /// Same smoke and three-glow pattern as NovaSmokeR's first step, at scale 1.7, with no second
    /// puff, so it needs no coroutine.
    /// </summary>
    public void BarrierSmokeR() {
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(1.7f,1.7f,1.7f);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x+0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
    }
    
    /// <summary>
    /// Mirror of BarrierSmokeR, at the -x offset with x scale -1.7.
    /// </summary>
    public void BarrierSmokeL() {
        novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(-0.01f,-0.0258f,0.0263539f)), Quaternion.Euler(0,0,0)) as Transform;
        novaSmokeInstance.localScale = new Vector3(-1.7f,1.7f,1.7f);
        PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x+0.1f, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
    }
    
    /// <summary>
    /// Scatters up to 10 small ice pieces on a thin ring around the hero by rejection sampling.
    /// </summary>
    public void NovaPiece() {
        Vector2 circlePos = new Vector2();
        Vector3 pos = new Vector3();
        var peaceCount = 0;
        // The 1000-try cap bounds the loop, since most samples fall inside the ring and are
        // rejected. The loop breaks as soon as 10 pieces exist.
        for(int i = 0; i < 1000; i++ ) {
            if(peaceCount < 10) {
                // The sample lies within radius 0.14 in the x/z plane, and the z offset of 0.01
                // shifts the ring slightly toward +z.
                circlePos = Random.insideUnitCircle * 0.14f;
                pos = thisTrans.position + new Vector3(circlePos.x,0, circlePos.y+0.01f);
                // Only samples farther than 0.13 from the hero are kept. The sample (0, 0.125)
                // gives distance 0.135 and is kept; (0.1, 0.05) gives about 0.117 and is retried.
                if((Vector3.Distance(pos,thisTrans.position)) > 0.13f) {
                    peaceCount++;
                    // Float Random.Range, so each kept piece gets a uniform scale between 0.7 and
                    // 1.
                    var iceSmallPieceRandomScale = Random.Range(0.7f,1);
                    iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, pos, Quaternion.Euler(0,0,0)) as Transform;
                    // The count rises before the spawn is checked, so a null spawn still uses one
                    // of the 10 slots.
                    if((iceSmallPieceInstance != null)) {
                        iceSmallPieceInstance.localScale = new Vector3(iceSmallPieceRandomScale,iceSmallPieceRandomScale,iceSmallPieceRandomScale);
                        // Spread receives the hero's position as the point the pieces move away
                        // from.
                        iceSmallPieceInstance.gameObject.SendMessage("Spread",thisTrans.position,SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else break;
        }
    }
    
    /// <summary>
    /// Airborne variant of the barrier glow: the same three-glow pattern, 0.07 above the hero
    /// instead of 0.04, with no smoke.
    /// </summary>
    public void MagicGlow() {
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.1f, thisTrans.position.y + 0.07f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.07f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x+0.1f, thisTrans.position.y + 0.07f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
    }

    /// <summary>
    /// Shares IceStone's iceStoneSp threshold and spend. Below skill14Lv 2 it falls back to
    /// IceStone.
    /// </summary>
    public void IceBarrier() {
        if(spLogic.sp >= spLogic.iceStoneSp) {
            // The cast is counted before the level check. IceStone counts again on the fallback
            // path.
            IceMagicTrophy();
            if(skill14Lv > 1) {
                // Barrier mode is switched on before the SP is spent or any effect spawns.
                playerCtrl.BarrierModeTrue();
                cameraCtrl.Shake04();
                spLogic.IceStoneSp();
                cameraCtrl.Shake04();
                // On the ground a facing-mirrored barrier smoke spawns; in the air only the glow
                // does. Ice shards follow in both cases.
                if(playerCtrl.isGround) {
                    if(thisAnimTrans.localScale.x > 0)BarrierSmokeR();
                    else BarrierSmokeL();
                }
                else MagicGlow();
                NovaPiece();
            }
            else StartCoroutine(IceStone());
        }
        else LackSpSmoke();
    }




    /// <summary>
    /// Needs no SP and makes no trophy call. Damage is dealt only when skill14Lv &gt; 2.
    /// </summary>
    public void IceBarrierBreak() {
        // iceStonePower is clamped to at least 1 before any hit uses it.
        int power = playerCtrl.iceStonePower;
        if(power < 1)  power = 1;
        cameraCtrl.Shake04();
        IceSmoke();
        NovaPiece();
        // Four large pieces spawn within ±0.12 in x and 0 to 0.4 above the hero, and four small
        // ones follow within 0 to 0.3. Each spawn overwrites the reference, so only the last of
        // each kind is kept.
        icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.4f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.4f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.4f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.4f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+Random.Range(-0.12f,0.12f), thisTrans.position.y+Random.Range(0,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        // With skill14Lv of at least 3, the break also plays the nova smoke and damages everything
        // within twice the base radius (0.4 by default).
        if(skill14Lv > 2) {
            if(thisAnimTrans.localScale.x > 0) StartCoroutine(NovaSmokeR());
            else StartCoroutine(NovaSmokeL());
            hits = Physics.OverlapSphere(new Vector3(thisTrans.position.x, thisTrans.position.y, thisTrans.position.z), range * 2f, mask.value);
            for (int j = 0; j < hits.Length; j++) {
                hit = hits[j];
                hit.GetComponent<Collider>().SendMessage("IceHurt",power,SendMessageOptions.DontRequireReceiver);
                hit.GetComponent<Collider>().SendMessage("StageAtk",1,SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// A single smoke puff 0.095 above the hero. The Ice message sets its variant.
    /// </summary>
    public void IceSmoke() {
        breakItemSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(breakItemSmokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y+0.095f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        breakItemSmokeInstance.gameObject.SendMessage("Ice",SendMessageOptions.DontRequireReceiver);
        var randomDir = Random.value;
        // Random.value lies in [0, 1]; values above 0.5 keep the tiny 0.00122 scale, and the rest
        // mirror it in x.
        if(randomDir > 0.5f)breakItemSmokeInstance.localScale = new Vector3(0.00122f,0.00122f,0.00122f);
        else  breakItemSmokeInstance.localScale = new Vector3(-0.00122f,0.00122f,0.00122f);
    }
    
    public void Thunder() {
        if(spLogic.sp >= spLogic.thunderSp) {
            ElecMagicTrophy();
            spLogic.ThunderSp();
            // The power is scaled after the SP has been spent, and the stored
            // playerCtrl.thunderPower is put back once the bolt has read it.
            int baseThunderPower = playerCtrl.thunderPower;
            if(skill15Lv > 2) playerCtrl.thunderPower = (int)(playerCtrl.thunderPower * skill15Lv3Rate);
            cameraCtrl.Shake04();
            // Facing +x the bolt sits at x + 0.23, its light at x + 0.24 and the glow at x + 0.22,
            // all at targetHeight level. The -x branch mirrors each offset.
            if(thisAnimTrans.localScale.x > 0)		{
                float camPosX = thisTrans.position.x+0.23f;
                thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                thunderInstance.gameObject.SendMessage("ThunderPower",SendMessageOptions.DontRequireReceiver);
                thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX+0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x+0.22f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                var thunderScaleX = 1;
                // The bolt is despawned after 0.76 s and the light after 0.3 s, as in the other
                // thunder casts.
                thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
                PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
                PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
            }
            else if(thisAnimTrans.localScale.x < 0)		{
                float camPosX = thisTrans.position.x-0.23f;
                thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                thunderInstance.gameObject.SendMessage("ThunderPower",SendMessageOptions.DontRequireReceiver);
                thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX-0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x-0.22f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                var thunderScaleX = -1;
                thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
                PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
                PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
            }
            playerCtrl.thunderPower = baseThunderPower;
        }
        else LackSpSmoke();
    }
    
    public void ThunderSub() {
        // Like ThunderRushExp, this holds the 1.3 multiplier in playerCtrl.thunderPower while
        // the bolt reads it through the ThunderPower02 message, and puts the stored value back.
        int baseThunderPower = playerCtrl.thunderPower;
        if(skill15Lv > 2) playerCtrl.thunderPower = (int)(playerCtrl.thunderPower * skill15Lv3Rate);
        ElecMagicTrophy();
        cameraCtrl.Shake04();
        // Facing +x the bolt sits at x + 0.25 with its light at x + 0.26 and the glow at x + 0.24,
        // and the -x branch mirrors them. It has no SP check, unlike Thunder.
        if(thisAnimTrans.localScale.x > 0)		{
            float camPosX = thisTrans.position.x+0.25f;
            thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderInstance.gameObject.SendMessage("ThunderPower02",SendMessageOptions.DontRequireReceiver);
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX+0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.24f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderScaleX = 1;
            thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
        else if(thisAnimTrans.localScale.x < 0)		{
            float camPosX = thisTrans.position.x-0.25f;
            thunderInstance = PoolManager.Pools["PublicPool"].Spawn(thunderPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderInstance.gameObject.SendMessage("ThunderPower02",SendMessageOptions.DontRequireReceiver);
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX-0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.24f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderScaleX = -1;
            thunderInstance.localScale = new Vector3(thunderScaleX, thunderInstance.localScale.y, thunderInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(thunderInstance, 0.76f);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
        playerCtrl.thunderPower = baseThunderPower;
    }
    
    /// <summary>
    /// Checks the thunderSp threshold but spends through KeepSp. It sets playerCtrl.thunderKeep,
    /// which Update reads for the repeating 0.18 s damage ticks.
    /// </summary>
    public void ThunderKeep() {
        if(spLogic.sp >= spLogic.thunderSp) {
            ElecMagicTrophy();
            // Presetting the timer to the tick interval makes Update fire the first tick on the
            // next frame.
            electricTime = 0.18f;
            playerCtrl.thunderKeep = true;
            cameraCtrl.Shake04();
            spLogic.KeepSp();
            if(thisAnimTrans.localScale.x > 0)		{
                float camPosX = thisTrans.position.x+0.23f;
                // The keep effect sits 0.23 ahead, where Update centers its hits when rushKeep is
                // off. It gets RecoverAlpha, and only the 0.3 s light gets a timed despawn here.
                thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX+0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x+0.22f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                var thunderKeepScaleX = 1;
                thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
                thunderKeepInstance.gameObject.SendMessage("RecoverAlpha",SendMessageOptions.DontRequireReceiver);
                PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
            }
            else if(thisAnimTrans.localScale.x < 0)		{
                float camPosX = thisTrans.position.x-0.23f;
                thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX-0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
                camPosX = thisTrans.position.x-0.22f;
                magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
                if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
                magicGlowInstance = null;
                var thunderKeepScaleX = -1;
                thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
                thunderKeepInstance.gameObject.SendMessage("RecoverAlpha",SendMessageOptions.DontRequireReceiver);
                PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
            }
        }
        else LackSpSmoke();
    }
    /// <summary>
    /// Rush variant of ThunderKeep with no SP check, though it still calls KeepSp. It spawns 0.02
    /// ahead, matching Update's rushKeep offset, with the glow 0.01 behind the hero.
    /// </summary>
    public void ThunderRushKeep() {
        ElecMagicTrophy();
        electricTime = 0.18f;
        playerCtrl.thunderKeep = true;
        cameraCtrl.Shake04();
        spLogic.KeepSp();
        if(thisAnimTrans.localScale.x > 0)		{
            float camPosX = thisTrans.position.x+0.02f;
            thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX+0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.01f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderKeepScaleX = 1;
            thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
            thunderKeepInstance.gameObject.SendMessage("RecoverAlpha",SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
        else if(thisAnimTrans.localScale.x < 0)		{
            float camPosX = thisTrans.position.x-0.02f;
            thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(camPosX-0.01f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.01f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var thunderKeepScaleX = -1;
            thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
            thunderKeepInstance.gameObject.SendMessage("RecoverAlpha",SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        }
    }
    
    /// <summary>
    /// Feedback when SP is short. It shakes the camera, plays LackSmoke and spawns a smoke puff
    /// that is despawned after 0.62 s.
    /// </summary>
    public void LackSpSmoke() {
        cameraCtrl.Shake04();
        AudioController.Play ("LackSmoke");
        if(thisAnimTrans.localScale.x > 0) {
            // On the ground the puff sits 0.17 ahead and 0.09 above; in the air it sits 0.15 ahead
            // and 0.03 below.
            if(playerCtrl.isGround)lackInstance = PoolManager.Pools["PublicPool"].Spawn(lackPrefab, new Vector3(thisTrans.position.x+0.17f, thisTrans.position.y+0.09f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            else lackInstance = PoolManager.Pools["PublicPool"].Spawn(lackPrefab, new Vector3(thisTrans.position.x+0.15f, thisTrans.position.y-0.03f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            // Only the x scale is replaced, with its sign set by facing; y and z keep the prefab's
            // values.
            var lackScaleX = 0.0009f;
            lackInstance.localScale = new Vector3(lackScaleX, lackInstance.localScale.y, lackInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(lackInstance, 0.62f);
        }
        else {
            if(playerCtrl.isGround)lackInstance = PoolManager.Pools["PublicPool"].Spawn(lackPrefab, new Vector3(thisTrans.position.x-0.17f, thisTrans.position.y+0.09f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            else lackInstance = PoolManager.Pools["PublicPool"].Spawn(lackPrefab, new Vector3(thisTrans.position.x-0.15f, thisTrans.position.y-0.03f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
            var lackScaleX = -0.0009f;
            lackInstance.localScale = new Vector3(lackScaleX, lackInstance.localScale.y, lackInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(lackInstance, 0.62f);
        }
    }

    /// <summary>
    /// No SP check, trophy call or facing test. It caches the super power and plays a long glow
    /// sequence, but does not set isSuperThunder; Update's super ticks run only while playerCtrl
    /// has that flag set.
    /// </summary>
    public IEnumerator SuperThunderKeep() {
        // Five times the keep power: 7 becomes 35.
        superThunderKeepPower = playerCtrl.thunderKeepPower * 5;

        electricTime = 0.18f;
        cameraCtrl.Shake04();
        float camPosX = thisTrans.position.x;
        // Three keep effects spawn at x, x + 0.15 and x - 0.15, each with ChangeAlpha instead of
        // RecoverAlpha. Every light spawns at x + 0.24 whatever the facing.
        thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(thisTrans.position.x+0.24f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        camPosX = thisTrans.position.x;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        var thunderKeepScaleX = 1;
        thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
        thunderKeepInstance.gameObject.SendMessage("ChangeAlpha",SendMessageOptions.DontRequireReceiver);
        PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        camPosX = thisTrans.position.x+0.15f;
        thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(thisTrans.position.x+0.24f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        camPosX = thisTrans.position.x+0.14f;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        thunderKeepScaleX = 1;
        thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
        thunderKeepInstance.gameObject.SendMessage("ChangeAlpha",SendMessageOptions.DontRequireReceiver);
        PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        camPosX = thisTrans.position.x-0.15f;
        thunderKeepInstance = PoolManager.Pools["PublicPool"].Spawn(thunderKeepPrefab, new Vector3(camPosX, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        thunderLightInstance = PoolManager.Pools["PublicPool"].Spawn(thunderLightPrefab, new Vector3(thisTrans.position.x+0.24f, targetHeight, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
        camPosX = thisTrans.position.x-0.14f;
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        thunderKeepScaleX = 1;
        thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
        thunderKeepInstance.gameObject.SendMessage("ChangeAlpha",SendMessageOptions.DontRequireReceiver);
        PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
        // After the setup come 19 glows, each preceded by a 0.15 s wait, so the sequence lasts
        // 2.85 s, with five screen flashes spread among them.
        yield return new WaitForSeconds(0.15f);
        SuperThunderGlow();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        gl.ScreenFlash05();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        gl.ScreenFlash05();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        gl.ScreenFlash05();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        gl.ScreenFlash05();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        gl.ScreenFlash05();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
        yield return new WaitForSeconds (0.15f);
        SuperThunderGlow();
        cameraCtrl.Shake04();
    }

    /// <summary>
    /// Places one thunder glow at a random x within ±0.14 of the hero, at targetHeight + 0.06.
    /// </summary>
    public void SuperThunderGlow() {
        float camPosX = thisTrans.position.x+Random.Range(-0.14f,0.14f);
        magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.06f, thisTrans.position.z), Quaternion.Euler(35,0,0)) as Transform;
        if((magicGlowInstance != null))magicGlowInstance.SendMessage("ThunderColor",SendMessageOptions.DontRequireReceiver);
        magicGlowInstance = null;
        var thunderKeepScaleX = 1;
        // Sets the x scale of whichever keep effect was spawned last (the x - 0.15 one after
        // SuperThunderKeep) to 1.
        thunderKeepInstance.localScale = new Vector3(thunderKeepScaleX, thunderKeepInstance.localScale.y, thunderKeepInstance.localScale.z);
        // Queues another 0.3 s despawn on the last light reference.
        PoolManager.Pools["PublicPool"].Despawn(thunderLightInstance, 0.3f);
    }
    
    /// <summary>
    /// Three-explosion fire row like FireExp, with no SP check, trophy call or skill gate, 0.13 s
    /// apart. Facing +x from x = 1: explosions at 1.24, 1.35 and 1.54, with scales +1, -1, +1.
    /// </summary>
    public IEnumerator SuperFireExp() {
        cameraCtrl.Shake04();
        if(thisAnimTrans.localScale.x > 0) {
            float camPosX = thisTrans.position.x+0.24f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(camPosX, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x+0.22f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScaleX = 1;
            superFireExpInstance.localScale = new Vector3(superFireExpScaleX, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
            // Shorter gap than FireExp's 0.17 s, so the row completes in 0.26 s.
            yield return new WaitForSeconds (0.13f);
            var camPosX02 = camPosX+0.13f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(camPosX02, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX02 = camPosX+0.13f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX02, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScale02 = 1;
            superFireExpScale02 = superFireExpScale02*-1;
            superFireExpInstance.localScale = new Vector3(superFireExpScale02, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
            yield return new WaitForSeconds (0.13f);
            var camPosX03 = camPosX02+0.19f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(camPosX03, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX03 = camPosX02+0.19f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX03, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScale03 = 1;
            superFireExpInstance.localScale = new Vector3(superFireExpScale03, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
        }
        else if(thisAnimTrans.localScale.x < 0) {
            // Mirror: the first explosion spawns at x - 0.23 and the glow at x - 0.22. The next
            // two land at x - 0.35 and x - 0.54, with scales -1, +1, -1.
            float camPosX = thisTrans.position.x-0.24f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(thisTrans.position.x-0.23f, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX = thisTrans.position.x-0.22f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x-0.22f, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScaleX = -1;
            superFireExpInstance.localScale = new Vector3(superFireExpScaleX, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
            yield return new WaitForSeconds (0.13f);
            var camPosX02 = camPosX-0.13f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(camPosX02, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX02 = camPosX-0.13f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX02, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScale02 = 1;
            superFireExpInstance.localScale = new Vector3(superFireExpScale02, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
            yield return new WaitForSeconds (0.13f);
            var camPosX03 = camPosX02-0.19f;
            superFireExpInstance = PoolManager.Pools["PublicPool"].Spawn(superFireExpPrefab, new Vector3(camPosX03, targetHeight - 0.015f, thisTrans.position.z + 0.09f), Quaternion.Euler(0,0,0)) as Transform;
            camPosX03 = camPosX02-0.19f;
            magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(camPosX03, targetHeight + 0.14f, thisTrans.position.z - 0.05f), Quaternion.Euler(35,0,0)) as Transform;
            if((magicGlowInstance != null))magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
            magicGlowInstance = null;
            var superFireExpScale03 = 1;
            superFireExpScale03 = superFireExpScale03*-1;
            superFireExpInstance.localScale = new Vector3(superFireExpScale03, superFireExpInstance.localScale.y, superFireExpInstance.localScale.z);
            PoolManager.Pools["PublicPool"].Despawn(superFireExpInstance, 0.88f);
        }
    }
    /// <summary>
    /// Drops one super ice prefab from targetHeight + 0.8, at x + 0.02 facing +x or x - 0.02 facing
    /// -x, stored in the iceStoneInstance field with no SP, trophy or despawn.
    /// </summary>
    public void SuperIce() {
        if(thisAnimTrans.localScale.x > 0) {
            float camPosX = thisTrans.position.x+0.23f;
            iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX-0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var iceStoneScaleX = 1;
            iceStoneInstance.localScale = new Vector3(iceStoneScaleX, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
            iceStoneInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);

        }
        else if(thisAnimTrans.localScale.x < 0) {
            float camPosX = thisTrans.position.x-0.23f;
            iceStoneInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX+0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var iceStoneScaleX = -1;
            iceStoneInstance.localScale = new Vector3(iceStoneScaleX, iceStoneInstance.localScale.y, iceStoneInstance.localScale.z);
            iceStoneInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Two super ice drops 0.12 s apart: facing +x at x + 0.02 then x + 0.16, facing -x at x - 0.02
    /// then x - 0.16, each with the direction message carrying targetHeight.
    /// </summary>
    public IEnumerator SuperIce02() {
        if(thisAnimTrans.localScale.x > 0) {
            float camPosX = thisTrans.position.x+0.23f;
            superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX-0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var iceStoneScaleX = 1;
            superIceInstance.localScale = new Vector3(iceStoneScaleX, superIceInstance.localScale.y, superIceInstance.localScale.z);
            superIceInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds (0.12f);
            var camPosX02 = camPosX+0.14f;
            superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX02-0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var superIceScale02 = 1;
            superIceInstance.localScale = new Vector3(superIceScale02, superIceInstance.localScale.y, superIceInstance.localScale.z);
            superIceInstance.SendMessage("Right",targetHeight,SendMessageOptions.DontRequireReceiver);
        }
        else if(thisAnimTrans.localScale.x < 0) {
            float camPosX = thisTrans.position.x-0.23f;
            superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX+0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var superIceScaleX = -1;
            superIceInstance.localScale = new Vector3(superIceScaleX, superIceInstance.localScale.y, superIceInstance.localScale.z);
            superIceInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds (0.12f);
            var camPosX02 = camPosX-0.14f;
            superIceInstance = PoolManager.Pools["PublicPool"].Spawn(superIce01Prefab, new Vector3(camPosX02+0.21f, targetHeight + 0.8f, thisTrans.position.z), Quaternion.Euler(0,0,0)) as Transform;
            var superIceScale02 = -1;
            superIceInstance.localScale = new Vector3(superIceScale02, superIceInstance.localScale.y, superIceInstance.localScale.z);
            superIceInstance.SendMessage("Left",targetHeight,SendMessageOptions.DontRequireReceiver);
        }
    }
}
