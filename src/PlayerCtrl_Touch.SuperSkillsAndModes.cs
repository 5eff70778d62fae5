/*
 * Drives the player's two super combos, the revive sequence, the ride and barrier modes,
 * kill-based trophy counting, saving on teardown and loading of skill levels. SuperIce and
 * SuperThunder open the same way: they clear movement and attack flags, stop competing coroutines
 * and cancel any slow motion. They then run a slowed charge-up whose waits are multiplied by
 * Time.timeScale so that they last a fixed real time. Flags such as safeMode, isSuperCombo,
 * canSlowMotion and the mode booleans are set here and shared with the rest of the class. The ride
 * modes need GetDragonTrans or GetFistTrans to have stored the ride's transform before they are
 * entered.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    //Super連段
    public virtual IEnumerator SuperIce()
    {       
        // Starts the ice super combo. The first half, up to the charge-up flash, matches
        // SuperThunder, and the second half hands off to SuperIceTime. safeMode and isSuperCombo
        // are raised at once, and canSlowMotion stays false until the Magic01 clip has finished.
        AudioController.Play("SuperLaunch");
        // The combo's strength is the sum of power and fireMagicPower, taken once at launch; later
        // changes to either value do not affect this run.
        superComboPower = power + fireMagicPower;
        comboFall = false;
        magicRush = false;
        floating = false;
        didJump = false;
        jumping = false;
        hurtLimit = false;
        safeMode = true;
        isSuperCombo = true;
        canSlowMotion = false;
        // Slow motion is stopped and its overlay hidden before the combo takes over timeScale.
        // canSlowIn is left true so slow motion can be entered again afterwards.
        StopCoroutine("SlowMotionTest");
        StopCoroutine("SlowMotion");
        slowMotion = false;
        canSlowOut = false;
        canSlowIn = true;
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        comboFall = false;
        magicRush = false;
        if (thunderKeep == true)
        {
            thunderKeep = false;
        }
        if (rushKeep == true)
        {
            rushKeep = false;    
        }
        rushKeepTime = 0;
        // Stops the attack, magic, dodge and jump routines named here so that none of them keeps
        // running alongside the super combo. The func entries are coroutine names held in an
        // array, and stopping by name only affects routines that were started by that same name.
        StopCoroutine(func[13]);
        StopCoroutine(func[4]);
        StopCoroutine(func[0]);
        StopCoroutine(func[1]);
        StopCoroutine(func[2]);
        StopCoroutine(func[3]);
        StopCoroutine("Combo01Plus");
        StopCoroutine("Combo02Plus");
        StopCoroutine("Combo02Plus02");
        StopCoroutine("RushAttack");
        StopCoroutine("ChargeAttack");
        StopCoroutine("ChargeAttack02");
        StopCoroutine("Magic01");
        StopCoroutine("StopKeep");
        StopCoroutine("Magic01Combo03");
        StopCoroutine("Magic02");
        StopCoroutine("ComboUp");
        StopCoroutine("ComboUp02");
        StopCoroutine("ComboWhirl");
        StopCoroutine("WhirlAttack");
        StopCoroutine("ComboFall");
        StopCoroutine("MagicRush");
        StopCoroutine("MagicRushFire");
        StopCoroutine("MagicRushElectric");
        StopCoroutine("MagicRushG");
        StopCoroutine("ChargeKeep");
        StopCoroutine("ComboCharge");
        StopCoroutine("JumpBuffer");
        StopCoroutine("Dodge");
        StopCoroutine("DodgeLayer");
        StopCoroutine("PutWeapon");
        // The charge spin effect goes back to the shared pool only while its object is still
        // active; an inactive instance keeps its reference.
        if (chargeSpinEfxInstance != null)
        {
            if (chargeSpinEfxInstance.gameObject.active == true)
            {
                PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
        }
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        // Darkens the background at speed 7 and sends DarkObjectIn to any receiver. The 0.01 s
        // wait places the flash and the slowdown after the fade has begun.
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.01f);
        gl.ScreenFlash05();
        slowMotionObj.SetActiveRecursively(true);
        slowAnim.Play("start");
        WeaponHand();
        StartCoroutine("DodgeLimit");
        thisAnimation.Play("SuperCombo01");
        // From here game time runs at 0.11 of real time. The waits below are multiplied by
        // Time.timeScale because WaitForSeconds counts scaled time: 1.42 × 0.11 = 0.1562 scaled
        // seconds, which at 0.11 speed takes 1.42 real seconds.
        Time.timeScale = 0.11f;
        cameraCtrl.SuperShake();
        // smooth is raised to 200 for the charge-up and set back to 5 together with timeScale.
        cameraCtrl.smooth = 200;
        cameraCtrl.CameraIn02();
        // The charge-up effect is spawned from the pool named by func[16], slightly above the
        // player, tilted 35 degrees on X and shrunk to a fixed tiny scale. It must be despawned
        // into that same pool.
        superComboEfxInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo02EfxPrefab,
                                                                            thisTransform.position + new Vector3(0,0.05f,0),
                                                                            Quaternion.Euler(35, 0, 0));
        superComboEfxInstance.localScale = new Vector3(0.0006f,0.0006f,0.0006f);
        yield return new WaitForSeconds (1.42f * Time.timeScale);
        gl.ScreenFlash08();
        // The extra 0.05 × 0.11 scaled seconds gives 0.05 real seconds between the second flash
        // and the return to normal speed; SuperThunder has no such pause.
        yield return new WaitForSeconds (0.05f * Time.timeScale);
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        thisAnimation.Stop("SuperCombo01");
        cameraCtrl.StopShake();
        PathologicalGames.PoolManager.Pools[func[16]].Despawn(superComboEfxInstance);
        superComboEfxInstance = null;
        // Normal speed is restored before SuperIceTime starts, so its plain waits of 0.15 s and
        // 0.05 s run in real time.
        Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        StartCoroutine(cameraCtrl.CameraOut());
        cameraCtrl.SuperIceTimeEfx();
        AudioController.Play("FreezeBreak");
        // Started by name so that SuperIceTimeStop can end it with StopCoroutine("SuperIceTime").
        // It runs alongside the rest of this routine rather than being awaited.
        StartCoroutine("SuperIceTime");       
        thisAnimation.Play("Magic01");
        // Waits the full Magic01 clip length at timeScale 1 before moving toward idle and allowing
        // slow motion again.
        yield return new WaitForSeconds (thisAnimation["Magic01"].length);
        thisAnimation.Play("Combo01toIdle");
        canSlowMotion = true;
    }
    /// <summary>
    /// Ends the super state, lifts the darkness, casts Nova and spawns the ice god, drops safeMode
    /// 0.05 s later, then despawns the god. The waits add up to iceGodTime: 0.15 + 0.05 +
    /// (iceGodTime − 0.2). With iceGodTime 5, for example, the god leaves 5 s after this starts,
    /// which is 4.85 s after it appears.
    /// </summary>
    public virtual IEnumerator SuperIceTime()    //SuperCombo中決的特異功能
    {
        isSuperCombo = false;
        isSuperIce = true;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.15f);
        magicLogic.Nova();       
        IceGodSpawn();
        yield return new WaitForSeconds (0.05f);
        safeMode = false;
        magicLogic.IceMagicTrophy(); 
        yield return new WaitForSeconds (iceGodTime - 0.2f);
        IceGodDespawn();
        isSuperIce = false;
    }
    /// <summary>
    /// Creates the ice god with Instantiate rather than the pool, at the player's X and Z but at a
    /// fixed height of 0.2583. The flying sound starts only when no handle is held, so a second
    /// spawn does not start another copy; IceGodDespawn clears the handle.
    /// </summary>
    public virtual void IceGodSpawn()
    {
        iceGodTrans = (Transform)MonoBehaviour.Instantiate(iceGodPrefab, new Vector3(thisTransform.position.x, 0.2583f, thisTransform.position.z), Quaternion.identity);
        if (iceGodFlySfx == null)
            iceGodFlySfx = AudioController.Play("IceGodFly");
    }
    /// <summary>
    /// Asks the ice god to remove itself through CanDespawnTrue instead of destroying it here. The
    /// null check makes later calls do nothing: after the first call iceGodTrans is null, so
    /// nothing is sent or played.
    /// </summary>
    public virtual void IceGodDespawn()
    {
        if (iceGodTrans != null)
        {
            iceGodTrans.gameObject.SendMessage("CanDespawnTrue", SendMessageOptions.DontRequireReceiver);
            iceGodTrans = null;
            AudioController.Play("IceGodWink");
            if (iceGodFlySfx != null)
            {
                iceGodFlySfx.Stop();
                iceGodFlySfx=null;
            }
        }
    }
    /// <summary>
    /// Cuts the ice phase short from outside by stopping SuperIceTime by name and despawning the
    /// god.
    /// </summary>
    public virtual void SuperIceTimeStop()
    {
        StopCoroutine("SuperIceTime");
        IceGodDespawn();
    }
    /// <summary>
    /// Matches SuperIce through the charge-up. After that the character mesh is hidden and a pooled
    /// shadow object is shown in its place while magicLogic.SuperThunderKeep runs. isSuperThunder
    /// clears after 2.8 s, but isSuperThunder02, isSuperCombo and safeMode stay set until the
    /// closing clip has played, so checks on the second flag cover the whole attack.
    /// </summary>
    public virtual IEnumerator SuperThunder()
    { 
        AudioController.Play("SuperLaunch");
        superComboPower = power + fireMagicPower;
        comboFall = false;
        magicRush = false;
        floating = false;
        didJump = false;
        jumping = false;
        hurtLimit = false;
        safeMode = true;
        isSuperCombo = true;
        canSlowMotion = false;
        StopCoroutine("SlowMotionTest");
        StopCoroutine("SlowMotion");
        slowMotion = false;
        canSlowOut = false;
        canSlowIn = true;
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        comboFall = false;
        magicRush = false;
        if (thunderKeep == true)
        {
            thunderKeep = false;
        }
        if (rushKeep == true)
        {
            rushKeep = false;    
        }
        rushKeepTime = 0;
        StopCoroutine(func[13]);
        StopCoroutine(func[4]);
        StopCoroutine(func[0]);
        StopCoroutine(func[1]);
        StopCoroutine(func[2]);
        StopCoroutine(func[3]);
        StopCoroutine("Combo01Plus");
        StopCoroutine("Combo02Plus");
        StopCoroutine("Combo02Plus02");
        StopCoroutine("RushAttack");
        StopCoroutine("ChargeAttack");
        StopCoroutine("ChargeAttack02");
        StopCoroutine("Magic01");
        StopCoroutine("StopKeep");
        StopCoroutine("Magic01Combo03");
        StopCoroutine("Magic02");
        StopCoroutine("ComboUp");
        StopCoroutine("ComboUp02");
        StopCoroutine("ComboWhirl");
        StopCoroutine("WhirlAttack");
        StopCoroutine("ComboFall");
        StopCoroutine("MagicRush");
        StopCoroutine("MagicRushFire");
        StopCoroutine("MagicRushElectric");
        StopCoroutine("MagicRushG");
        StopCoroutine("ChargeKeep");
        StopCoroutine("ComboCharge");
        StopCoroutine("JumpBuffer");
        StopCoroutine("Dodge");
        StopCoroutine("DodgeLayer");
        StopCoroutine("PutWeapon");
        if (chargeSpinEfxInstance != null)
        {
            if (chargeSpinEfxInstance.gameObject.active == true)
            {
                PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
                chargeSpinEfxInstance = null;
            }
        }
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.01f);
        gl.ScreenFlash05();
        slowMotionObj.SetActiveRecursively(true);
        slowAnim.Play("start");
        WeaponHand();
        StartCoroutine("DodgeLimit");
        thisAnimation.Play("SuperCombo01");
        Time.timeScale = 0.11f;
        cameraCtrl.SuperShake();
        cameraCtrl.smooth = 200;
        cameraCtrl.CameraIn02();
        superComboEfxInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(superComboEfxPrefab,
                                                                                    thisTransform.position + new Vector3(0,0.05f,0),
                                                                                    Quaternion.Euler(35, 0, 0));
        superComboEfxInstance.localScale = new Vector3(0.0006f,0.0006f,0.0006f);
        // There is no extra 0.05 s pause here, so the flash and the return to speed 1 happen
        // together after 1.42 real seconds.
        yield return new WaitForSeconds (1.42f * Time.timeScale);
        gl.ScreenFlash08();
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        thisAnimation.Stop("SuperCombo01");
        cameraCtrl.StopShake();
        PathologicalGames.PoolManager.Pools[func[16]].Despawn(superComboEfxInstance);
        superComboEfxInstance = null;
        Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        StartCoroutine(cameraCtrl.CameraOut());
        // Once the slowdown ends, the attack timer is reset and both thunder flags are raised
        // before the charge animation and SuperThunderKeep start.
        AtkFlip();
        atkCurTime = 0;
        isSuperThunder = true;
        isSuperThunder02 = true;
        thisAnimation.Play("ComboCharge");
        AudioController.Play("SuperElec");
        StartCoroutine(magicLogic.SuperThunderKeep());
        ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = false;
        // The shadow follows the character's facing. A positive X scale on thisAnimTrans puts it
        // at +0.0093 on X with an X scale of 1; otherwise it goes to −0.0093 with an X scale of
        // −1. Both cases share the same height and depth offsets.
        if (thisAnimTrans.localScale.x > 0)
        {
            superShadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                    Spawn(superShadowPrefab,
                                    thisTransform.position + new Vector3(0.00933319f,0.1335234f,0.0822843f),
                                     Quaternion.Euler(0, 0, 0));
            Vector3 shadowScale = superShadowInstance.localScale;
            shadowScale.x = 1;
            superShadowInstance.localScale = shadowScale;
        }
        else
        {
            superShadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                    Spawn(superShadowPrefab,
                                    thisTransform.position + new Vector3(-0.00933319f,0.1335234f,0.0822843f),
                                    Quaternion.Euler(0, 0, 0)); 
            Vector3 shadowScale = superShadowInstance.localScale;
            shadowScale.x = -1;
            superShadowInstance.localScale = shadowScale;
        }
        // Timeline from here: the trophy check runs at 1 s, isSuperThunder turns off at 2.8 s, the
        // darkness lifts at 3.0 s, then the mesh returns and MagicRushBuffer plays for its clip
        // length.
        yield return new WaitForSeconds (1);
        magicLogic.ElecMagicTrophy();
        yield return new WaitForSeconds (1.8f);
        isSuperThunder = false;
        yield return new WaitForSeconds (0.2f);
        // While slow motion is active, the darkness and DarkObjectOut are skipped.
        if (slowMotion == false)
        {
            darkBG.Recover();
            darkBG.changeSpeed = 4;
            gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        }
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(superShadowInstance);
        superShadowInstance = null;
        ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
        thisAnimation.Play("MagicRushBuffer");
        yield return new WaitForSeconds (thisAnimation["MagicRushBuffer"].length);
        thisAnimation.Play("Combo01toIdle");   
        // The super state and the second thunder flag end only after the buffer clip. safeMode
        // stays on 0.2 s longer, and only then is slow motion allowed again.
        isSuperCombo = false;
        isSuperThunder02 = false;
        yield return new WaitForSeconds (0.2f);
        safeMode = false;
        canSlowMotion = true;        
    }    
    /// <summary>
    /// Revives the player in timed steps. First come the dark fade and the Relive01 clip. After 2
    /// s, hp is refilled, the fall flags are cleared and a jump, a burst, a shake and an area hit
    /// follow. Control returns 0.3 s after the burst and the layer goes back to 10 at 0.6 s, about
    /// 2.7 s from the start.
    /// </summary>
    public virtual IEnumerator Relive()
    {  
        if (gl.usedProps != true)
        {
            gl.usedProps = true;
        }
               
        // Each relive effect gets a timed despawn (2.1 s, 1.3 s or 0.55 s) right after it spawns.
        // The field can therefore be cleared at once, and the pool returns the instance later.
        reliveEfx01Instance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                    Spawn(reliveEfx01Prefab,
                                    thisTransform.position + new Vector3(0,0.08f,-0.05f),
                                     Quaternion.Euler(35, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(reliveEfx01Instance,2.1f);
        reliveEfx01Instance = null;         
        // The revive uses a slow fade speed of 1; speed 4 is restored at the very end.
        darkBG.changeSpeed = 1;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.1f);
        thisAnimation.Stop("FallDownDead");
        thisAnimation.Play("Relive01");
        AudioController.Play("Relive");  
        yield return new WaitForSeconds (2);
        // hp is set to maxHp only after the 2 s clip, so it keeps its old value during the
        // animation.
        hL.hp = hL.maxHp; 
        fall = false;
        fallDead = false;    
        thisAnimation.Stop("Relive01");
        StartCoroutine("JumpBuffer");

        reliveEfx02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                    Spawn(reliveEfx02Prefab,
                                    thisTransform.position + new Vector3(0,0.05f,-0.05f),
                                     Quaternion.Euler(35, 0, 0)); 
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(reliveEfx02Instance,1.3f);
        reliveEfx02Instance = null;                                      
        cameraCtrl.Shake04(); 
        FallSmashSmoke();
        gl.ScreenFlash01();
        // The area hit lands at the same moment as the burst, shake and flash.
        ReliveCast();
        darkBG.Recover();
        gl.gameObject.SendMessage("DarkObjectOut",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.15f);

        reliveEfx03Instance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                    Spawn(reliveEfx03Prefab,
                                    thisTransform.position + new Vector3(0,0.05f,-0.05f),
                                     Quaternion.Euler(35, 0, 0));  
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(reliveEfx03Instance,0.55f);
        reliveEfx03Instance = null;
        yield return new WaitForSeconds (0.15f);
        movePad.CtrlTrue();
        yield return new WaitForSeconds (0.3f);
        this.gameObject.layer = 10;
        darkBG.changeSpeed = 4;
    }
    /// <summary>
    /// Sends ProcessHpAir with atkPower to every collider on hitMask within radius 1 of the player,
    /// reading atkPower after SetAtkPower has been called. Targets without that method are skipped
    /// without error.
    /// </summary>
    public virtual void ReliveCast()
    {
        Collider[] hits = null;
        Collider hit = null;
        SetAtkPower();
        hits = Physics.OverlapSphere(thisTransform.position, 1, hitMask.value);
        for(var i=0; i < hits.Length; i++)
        {
            hit = hits[i];
            ((Component)hit.GetComponent<Collider>()).SendMessage("ProcessHpAir",atkPower,SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Stores the dragon's transform and its PlayerDragonCtrl. DragonModeTrue, DragonWeapon and
    /// DragonJump dereference dragonTrans, so this must run first.
    /// </summary>
    public virtual void GetDragonTrans(Transform trans)
    {
        dragonTrans = trans;
        playerDragonCtrl = (PlayerDragonCtrl)dragonTrans.gameObject.GetComponent(typeof(PlayerDragonCtrl));
    }
    /// <summary>
    /// Mounts the dragon only when none of the dragon, fist, cut-ride or barrier flags is set. The
    /// player moves to layer 31 and its mesh and shadow are hidden. The dragon then gets control,
    /// the weapon index, a power value and a facing. Power = power + 5 + weaponsAttr[1] +
    /// petsAttr[1]; for example, 10 + 5 + 3 + 2 = 20.
    /// </summary>
    public virtual void DragonModeTrue()
    {
        if (dragonMode == false && fistMode == false && cutRideMode == false && barrierMode == false)
        {
            this.gameObject.layer = 31;
            dragonMode = true;
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = false;
            this.gameObject.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
            dragonTrans.gameObject.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
            dragonTrans.gameObject.SendMessage("ChangeWeapons",weaponsIndex,SendMessageOptions.DontRequireReceiver);
            int dragonPower = power + 5 + weaponsAttr[1] + petsAttr[1];
            dragonTrans.gameObject.SendMessage("SetPower",dragonPower,SendMessageOptions.DontRequireReceiver);
            // The ride's facing copies the sign of thisAnimTrans's X scale: a positive value sends
            // FlipR, while zero or a negative value sends FlipL.
            if (thisAnimTrans.localScale.x > 0)
                dragonTrans.gameObject.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
            else
                dragonTrans.gameObject.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
        }      
    }
    /// <summary>
    /// Dismounts by starting JumpDragon before the flag clears, then restores layer 10, the mesh
    /// and the shadow. Nothing happens when the player is not riding.
    /// </summary>
    public virtual void DragonModeFalse()
    {
        if (dragonMode == true)
        {
            StartCoroutine(JumpDragon());
            dragonMode = false;
            this.gameObject.layer = 10;
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
            this.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
        }       
    }
    /// <summary>
    /// Pushes the current weaponsIndex to the dragon; ignored while not riding.
    /// </summary>
    public virtual void DragonWeapon()
    {
        if (dragonMode == true)
            dragonTrans.gameObject.SendMessage("ChangeWeapons",weaponsIndex,SendMessageOptions.DontRequireReceiver);

    }
    /// <summary>
    /// Only the dismount is guarded, so CtrlFalse reaches the dragon even when dragonMode was
    /// already false.
    /// </summary>
    public virtual void DragonJump()
    {
        DragonModeFalse();
        dragonTrans.gameObject.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Counts a kill toward the trophies. Dragon and fist kills are exclusive branches, while
    /// super-combo kills are counted separately, so one kill can count twice. A counter stops
    /// growing once its trophy is 1. For example, with rideKillCountSet at 30, the 30th dragon kill
    /// sets the trophy, saves the count and the flag, and shows hint 2.
    /// </summary>
    public virtual void EnemyKill()
    {
        if (dragonMode == true)
        {
            if (dragonKillTrophy != 1)
            {
                dragonKillCount++;
                if (dragonKillCount >= rideKillCountSet)
                {
                    dragonKillTrophy = 1;
                    ES2.Save(dragonKillCount,"DragonKillCount");
                    ES2.Save(1,"DragonKillTrophy");
                    gl.ShowTrophyHint(2);
                }
            }
        }
        else if (fistMode == true)
        {
             if (fistKillTrophy != 1)
            {
                fistKillCount++;
                if (fistKillCount >= rideKillCountSet)
                {
                    fistKillTrophy = 1;
                    ES2.Save(fistKillCount,"FistKillCount");
                    ES2.Save(1,"FistKillTrophy");
                    gl.ShowTrophyHint(8);
                }
            }
        }
        if (isSuperCombo == true)
        {
            if (superKillTrophy != 1)
            {
                superKillCount++;
                // When this threshold is reached, only the trophy flag is saved, not
                // superKillCount.
                if (superKillCount >= superKillCountSet)
                {
                    superKillTrophy = 1;
                    ES2.Save(1,"SuperKillTrophy");
                    gl.ShowTrophyHint(25);
                }
            }
        }
    }
    /// <summary>
    /// Fist counterpart of GetDragonTrans; fistTrans must be set before FistModeTrue or FistJump is
    /// called.
    /// </summary>
    public virtual void GetFistTrans(Transform trans)
    {
        fistTrans = trans;
        playerFistCtrl = (PlayerFistCtrl)fistTrans.gameObject.GetComponent(typeof(PlayerFistCtrl));
    }
    /// <summary>
    /// Same steps as DragonModeTrue for the fist ride, except that no weapon index is sent; power
    /// uses the same formula.
    /// </summary>
    public virtual void FistModeTrue()
    {
        if (fistMode == false && dragonMode == false && cutRideMode == false && barrierMode == false)
        {
            this.gameObject.layer = 31;
            fistMode = true;
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = false;
            this.gameObject.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
            fistTrans.gameObject.SendMessage("CtrlTrue",SendMessageOptions.DontRequireReceiver);
            int fistPower = power + 5 + weaponsAttr[1] + petsAttr[1];
            fistTrans.gameObject.SendMessage("SetPower",fistPower,SendMessageOptions.DontRequireReceiver);
            if (thisAnimTrans.localScale.x > 0)
                fistTrans.gameObject.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
            else
                fistTrans.gameObject.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
        }      
    }
    /// <summary>
    /// Mirror of DragonModeFalse for the fist ride, starting JumpFist instead.
    /// </summary>
    public virtual void FistModeFalse()
    {
        if (fistMode == true)
        {
            StartCoroutine(JumpFist());
            fistMode = false;
            this.gameObject.layer = 10;
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
            this.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
        }       
    }
    /// <summary>
    /// Sends CtrlFalse to the fist ride whether or not fistMode was set.
    /// </summary>
    public virtual void FistJump()
    {
        FistModeFalse();
        fistTrans.gameObject.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Cut-ride mode only sets its flag and sends CutRideTrue to any receiver; the layer, mesh and
    /// shadow stay as they are.
    /// </summary>
    public virtual void CutRideModeTrue()
    {
        if (cutRideMode == false && dragonMode == false && fistMode == false && barrierMode == false)
        {
            cutRideMode = true;
            gl.gameObject.SendMessage("CutRideTrue",SendMessageOptions.DontRequireReceiver);
        }       
    }
    public virtual void CutRideModeFalse()
    {
        if (cutRideMode == true)
        {
            cutRideMode = false;
            gl.gameObject.SendMessage("CutRideFalse",SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Only barrierMode is checked here, not the ride flags. It sets layer 31, hides the mesh,
    /// swaps in a barrier shadow and spawns a pooled barrier 0.0038 above the player, turned to the
    /// player's facing. Enemies nearby are then queried.
    /// </summary>
    public virtual void BarrierModeTrue()
    {        
        if (barrierMode == false)
        {
            this.gameObject.layer = 31;
            barrierMode = true;
            AudioController.Play("IceStone");
            AudioController.Play("IceFreeze");
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = false;
            this.gameObject.SendMessage("DespawnShadow",SendMessageOptions.DontRequireReceiver);
            this.gameObject.SendMessage("SpawnBarrierShadow",SendMessageOptions.DontRequireReceiver);
            barrierInstance = PathologicalGames.PoolManager.Pools["PublicPool"].
                                        Spawn(barrierPrefab,
                                        new Vector3 (thisTransform.position.x,thisTransform.position.y + 0.0038f,thisTransform.position.z),
                                        Quaternion.Euler(0, 0, 0));
           barrierInstance.gameObject.SendMessage("GetPlayerTrans",thisTransform,SendMessageOptions.DontRequireReceiver);                            
            if (thisAnimTrans.localScale.x > 0)
            {
                Vector3 barrierScale = barrierInstance.localScale;
                barrierScale.x = 1;
                barrierInstance.localScale = barrierScale;
            }
            else
            {
                Vector3 barrierScale = barrierInstance.localScale;
                barrierScale.x = -1;
                barrierInstance.localScale = barrierScale;
            }
            EnemyQueryCast();
        }       
    }
    /// <summary>
    /// Sends Query02 to colliders on hitMask within 0.3 of the player, with a separate roll for
    /// each one. Random.value lies in [0,1], so a roll of 0.2 or more, about four in five, sends
    /// the message. The results are kept in the hitsC and hitC fields.
    /// </summary>
    public virtual void EnemyQueryCast()
    {
        var rangeH = 0.3f;
        hitsC = Physics.OverlapSphere(thisTransform.position, rangeH, hitMask.value);
        for (var i=0; i < hitsC.Length; i++)
        {
            hitC = hitsC[i];
            var rndC = Random.value;
            if (rndC >= 0.2f)
            {
                ((Component)hitC.GetComponent<Collider>()).SendMessage("Query02",SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// Restores layer 10, the mesh and the normal shadow, returns the barrier to the pool if one is
    /// held, and plays the break effect and sound. Unlike the other messages, CoolFlash is sent
    /// with the default option, which requires a receiver.
    /// </summary>
    public virtual void BarrierModeFalse()
    {
        if (barrierMode == true)
        {
            barrierMode = false;
            this.gameObject.layer = 10;            
            ((SkinnedMeshRenderer)(SkinnedMeshRenderer)characterObj.GetComponent(typeof(SkinnedMeshRenderer))).enabled = true;
            this.gameObject.SendMessage("SpawnShadow",SendMessageOptions.DontRequireReceiver);
            this.gameObject.SendMessage("DespawnBarrierShadow",SendMessageOptions.DontRequireReceiver);
            this.gameObject.SendMessage("CoolFlash");
            if (barrierInstance!=null)
                PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(barrierInstance);
            magicLogic.IceBarrierBreak();
            AudioController.Play("BarrierBreak");
        }       
    }
    /// <summary>
    /// Drops the references to prefabs, pooled instances, UI and helper objects, then saves
    /// progress. Money is saved only when ignoreMoney is false; spendMoney, the dragon and fist
    /// kill counts, the orb value and hp are always saved. The saves read value fields and hL, none
    /// of which are among the cleared references.
    /// </summary>
    public virtual void OnDestroy()
    {
        coinPrefab = null;
        icePiecePrefab = null;
        iceSmallPiecePrefab = null;
        lackPrefab = null;
        chargePrefab = null;
        magicGlowPrefab = null;
        chargeSpinEfxPrefab = null;
        damagePrefab = null;
        coinTextPrefab = null;
        foodTextPrefab = null;
        flashPrefab = null;
        flashPrefabNew = null;
        magic02Prefab = null;
        hurtScreenPrefab = null;
        angryPrefab = null;
        angerEfxPrefab = null;                
        queryPrefab = null;
        sweat02Prefab = null;
        runSmokePrefab = null;
        superComboEfxPrefab = null;
        superCombo02EfxPrefab = null;
        superCombo01Efx01Prefab = null;
        superCombo01Efx02Prefab = null;        
        superCombo01MoveEfx01Prefab = null;
        superShadowPrefab = null;                     
        reliveEfx01Prefab = null;
        reliveEfx02Prefab = null;
        reliveEfx03Prefab = null;       
        fireMagicTrail01Prefab = null;
        fireMagicTrail02Prefab = null;
        fireMagicTrail03Prefab = null;
        fireMagicTrail04Prefab = null;
        thunderMagicTrail01Prefab = null;
        thunderMagicTrail02Prefab = null;
        thunderMagicTrail03Prefab = null;
        thunderMagicTrail04Prefab = null;

        coinInstance = null;
        icePieceInstance = null;
        iceSmallPieceInstance = null;
        lackInstance = null;
        chargeInstance = null;
        magicGlowInstance = null;
        chargeSpinEfxInstance = null;
        damageInstance = null;
        flashInstance = null;
        flashInstanceNew = null;
        magic02Instance = null;
        hurtScreenInstance = null;
        angryInstance = null;
        angerEfxInstance = null;
        runSmokeInstance = null;
        runSmokeInstance02 = null;
        runSmokeInstance03 = null;
        superComboEfxInstance = null;
        superCombo01Efx01Instance = null;
        superCombo01Efx02Instance = null;        
        superCombo01MoveEfx01Instance = null;
        superShadowInstance = null;                     
        reliveEfx01Instance = null;
        reliveEfx02Instance = null;
        reliveEfx03Instance = null;
        magicTrailInstance01 = null;
        magicTrailInstance02 = null;
        magicTrailInstance03 = null;
        magicTrailInstance04 = null;
        magicTrailInstance05 = null;
        fallSmashSmokeInstance = null;

        publicAudio = null;
        moneyText = null;
        moneyTextAnim = null;
        moneyTextTrans = null;
        buyItemButton = null;
        takeWeaponsButton = null;
        pickWeaponsPanel = null;
        orbFgSprite = null;
        orbBgSprite = null;
        orbMaskTrans = null;
        orbAnim = null;
        orbAnimRender = null;
        orbGlowSprite = null;
        orbGlowRender = null;
        orbGlowAnim = null;
        atkButton = null;
        dodgeButton = null;  
        skill01Button = null;
        cameraObj = null;
        cameraCtrl = null;
        movePad = null;
        darkBG = null;
        slowMotionObj = null;  
        slowAnim = null;
        dragonTrans = null; 
        playerDragonCtrl = null; 
        fistTrans = null; 
        playerFistCtrl = null; 
        hitsC = null;
        hitC = null;  
        throwHits = null;
        throwHit = null; 
        hits = null;
        if (ignoreMoney == false)
            ES2.Save(money,"Money");
        ES2.Save(spendMoney,"SpendMoney");
        ES2.Save(dragonKillCount,"DragonKillCount");
        ES2.Save(fistKillCount,"FistKillCount");
        SaveOrbValue();
        hL.SaveHp();
    }
    
    //Skill------------------
    public virtual void LoadSkillLv()
    {
        // Loads nine skill levels from ES2, one key each. A key that has never been saved gives
        // level 0 rather than keeping the field's previous value.
        if( ES2.Exists("Skill03Lv") )
        {
            skill03Lv = ES2.Load<int>("Skill03Lv");
        }
        else
        {
            skill03Lv = 0;
        }
        if( ES2.Exists("Skill05Lv") )
        {
            skill05Lv = ES2.Load<int>("Skill05Lv");
        }
        else
        {
            skill05Lv = 0;
        }
        if( ES2.Exists("Skill08Lv") )
        {
            skill08Lv = ES2.Load<int>("Skill08Lv");
        }
        else
        {
            skill08Lv = 0;
        }
        if( ES2.Exists("Skill10Lv") )
        {
            skill10Lv = ES2.Load<int>("Skill10Lv");
        }
        else
        {
            skill10Lv = 0;
        }
        if( ES2.Exists("Skill11Lv") )
        {
            skill11Lv = ES2.Load<int>("Skill11Lv");
        }
        else
        {
            skill11Lv = 0;
        }
        if( ES2.Exists("Skill12Lv") )
        {
            skill12Lv = ES2.Load<int>("Skill12Lv");
        }
        else
        {
            skill12Lv = 0;
        }
        if( ES2.Exists("Skill13Lv") )
        {
            skill13Lv = ES2.Load<int>("Skill13Lv");
        }
        else
        {
            skill13Lv = 0;
        }
        if( ES2.Exists("Skill14Lv") )
        {
            skill14Lv = ES2.Load<int>("Skill14Lv");
        }
        else
        {
            skill14Lv = 0;
        }
        if( ES2.Exists("Skill15Lv") )
        {
            skill15Lv = ES2.Load<int>("Skill15Lv");
        }
        else
        {
            skill15Lv = 0;
        }
    }
}
