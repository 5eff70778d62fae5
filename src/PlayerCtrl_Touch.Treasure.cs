/*
 * Coroutines on the touch-controlled player that run the item pickup, the treasure pickup and the
 * first super combo. Each one first clears the auto-combo flags and stops competing coroutines, so
 * nothing else drives the animation while it runs. The pickups play "ItemR", wait for that clip's
 * length and then switch to "Item". The treasure variants also parent the treasure texture to its
 * bone, using offsets that depend on which way the player faces. SuperCombo01 runs a slowed-time
 * intro, restores normal time and then chains its sub-steps on timers; SuperCombo01Sub02 does the
 * actual hit.
 */
using System.Collections;
using UnityEngine;

public partial class PlayerCtrl_Touch : MonoBehaviour {
    /// <summary>
    /// Plays the plain item pickup; unlike the treasure versions it sends no victory-music message
    /// and does not reparent anything.
    /// </summary>
    public IEnumerator GetItem() {
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        atkCurTime = 0;
        // StopCoroutine with a string only stops coroutines that were started with the same string
        // name.
        StopCoroutine("Dodge");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("PutWeapon");
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        thisAnimation.Play("ItemR");
        // WaitForSeconds runs on scaled time, so this waits one full "ItemR" clip at the current
        // timeScale before "Item" replaces it.
        yield return new WaitForSeconds(thisAnimation["ItemR"].length);
        AudioController.Play("Treasure");
        thisAnimation.Play("Item");
        AudioController.Play("Swish");
        // These resets run only after the wait; if the coroutine is stopped early, weaponState
        // keeps its old value.
        weaponState = 0;
        thisAnimation.RestoreBoneTexture("Hand_b");
        putTime = 0;
    }

    public IEnumerator GetTreasure() {
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        atkCurTime = 0;
        StopCoroutine("Dodge");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("PutWeapon");
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        // DontRequireReceiver makes this a silent no-op when nothing on gl's object handles
        // VictoryMusic.
        gl.gameObject.SendMessage("VictoryMusic", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        thisAnimation.Play("ItemR");
        yield return new WaitForSeconds(thisAnimation["ItemR"].length);
        thisAnimation.Play("Item");
        // The treasure bone is hidden here, and the separate texture transform below is attached
        // in its place.
        thisAnimation.HideBone("Treasure", true);
        AudioController.Play("Swish");
        // The reparenting happens 0.1 s after "Item" starts; GetTreasureQuick is the same sequence
        // with a 0.01 s pause.
        yield return new WaitForSeconds(0.1f);
        // The parent is set first so that the local position, rotation and scale below are read in
        // the bone's space.
        treasureTexTrans.parent = treasureBoneTrans;
        // A non-positive x scale means the sprite is mirrored, and the left-facing offset (3.2,
        // 37.4) replaces the right-facing one (15.4, 38.6).
        if (thisAnimTrans.localScale.x <= 0) {
            treasureTexTrans.localPosition = new Vector3(3.2f, 37.4f, 11.5f);
        } else {
            treasureTexTrans.localPosition = new Vector3(15.4f, 38.6f, 11.5f);
        }
        treasureTexTrans.localEulerAngles = new Vector3(0, 0, 8.67f);
        treasureTexTrans.localScale = new Vector3(95.09798f, 95.09798f, 95.09798f);
        weaponState = 0;
        thisAnimation.RestoreBoneTexture("Hand_b");
        putTime = 0;
    }

    /// <summary>
    /// Step for step the same as GetTreasure except for the shorter pause before the texture is
    /// attached.
    /// </summary>
    public IEnumerator GetTreasureQuick() {
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        atkCurTime = 0;
        StopCoroutine("Dodge");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("PutWeapon");
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        gl.gameObject.SendMessage("VictoryMusic", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        thisAnimation.Play("ItemR");
        yield return new WaitForSeconds(thisAnimation["ItemR"].length);
        thisAnimation.Play("Item");
        thisAnimation.HideBone("Treasure", true);
        AudioController.Play("Swish");
        yield return new WaitForSeconds(0.01f);
        treasureTexTrans.parent = treasureBoneTrans;
        if (thisAnimTrans.localScale.x <= 0) {
            treasureTexTrans.localPosition = new Vector3(3.2f, 37.4f, 11.5f);
        } else {
            treasureTexTrans.localPosition = new Vector3(15.4f, 38.6f, 11.5f);
        }
        treasureTexTrans.localEulerAngles = new Vector3(0, 0, 8.67f);
        treasureTexTrans.localScale = new Vector3(95.09798f, 95.09798f, 95.09798f);
        weaponState = 0;
        thisAnimation.RestoreBoneTexture("Hand_b");
        putTime = 0;
    }

    /// <summary>
    /// Entry point of the first super combo. It computes the damage, cancels slow motion and every
    /// attack or movement coroutine, plays a slowed intro, then schedules the sub-steps.
    /// </summary>
    public IEnumerator SuperCombo01() {
        AudioController.Play("SuperLaunch");
        // The damage is fixed here, at launch; SuperCombo01Sub02 copies it into atkPower when it
        // strikes.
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
        // Forces normal time in case a slow-motion coroutine was stopped above while it had time
        // slowed.
        UnityEngine.Time.timeScale = 1;
        cameraCtrl.smooth = 5;
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        comboFall = false;
        magicRush = false;
        if (thunderKeep) { thunderKeep = false; }
        if (rushKeep) { rushKeep = false; }
        rushKeepTime = 0;
        // Coroutines named through the func table are stopped along with those named by literal
        // strings below.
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
        // The spin effect is despawned only if it exists and is active, and the field is cleared
        // so no stale pooled instance is reused.
        if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
            chargeSpinEfxInstance = null;
        }
        putTime = 0;
        thisAnimation.Stop("PutWeapon");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        // Waiting one frame lets the darkening fade and the DarkObjectIn message start before the
        // flash and the slow-motion intro.
        yield return null;
        gl.ScreenFlash05();
        slowMotionObj.SetActiveRecursively(true);
        slowAnim.Play("start");
        WeaponHand();
        StartCoroutine("DodgeLimit");
        thisAnimation.Play("SuperCombo01");
        // The intro runs at 0.11 speed, and the camera smoothing value is raised to 200 for it.
        UnityEngine.Time.timeScale = 0.11f;
        cameraCtrl.SuperShake();
        cameraCtrl.smooth = 200;
        cameraCtrl.CameraIn02();
        superComboEfxInstance = (PathologicalGames.PoolManager.Pools[func[16]].Spawn(superComboEfxPrefab, thisTransform.position + new Vector3(0, 0.05f, 0), UnityEngine.Quaternion.Euler(35, 0, 0)) as Transform);
        superComboEfxInstance.localScale = new Vector3(0.0006f, 0.0006f, 0.0006f);
        // The wait is scaled by the same timeScale: 1.42 × 0.11 = 0.1562 scaled seconds, which at
        // 0.11 speed lasts about 1.42 real seconds.
        yield return new WaitForSeconds(1.42f * UnityEngine.Time.timeScale);
        gl.ScreenFlash06();
        slowAnim.Stop("start");
        slowMotionObj.SetActiveRecursively(false);
        thisAnimation.Stop("SuperCombo01");
        cameraCtrl.StopShake();
        // The intro effect goes back to the same pool it was spawned from (func[16]).
        PathologicalGames.PoolManager.Pools[func[16]].Despawn(superComboEfxInstance);
        superComboEfxInstance = null;
        UnityEngine.Time.timeScale = 1.0f;
        cameraCtrl.smooth = 5;
        AudioController.Play("FireRainAmb");
        // Sub01 is called directly, while Sub02 and Sub03 are started by string name, so the
        // stop-by-name calls elsewhere can cancel them.
        SuperCombo01Sub01();
        // Sub02 starts 0.17 s after time is restored, and Sub03 starts 0.5 s after that, 0.67 s
        // in.
        yield return new WaitForSeconds(0.17f);
        StartCoroutine("SuperCombo01Sub02");
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("SuperCombo01Sub03");
    }

    /// <summary>
    /// The damaging strike: a 0.3 s wind-up, effects aimed by facing, then a sphere sweep that
    /// damages, burns and rewards for every collider it hits.
    /// </summary>
    public IEnumerator SuperCombo01Sub02() {
        int soundIndex;
        int i;
        thisAnimation.Stop("Combo02");
        thisAnimation.Play("SuperCombo01Sub02R");
        yield return new WaitForSeconds(0.3f);
        // atkPower is set only after the wind-up, so all hits in this strike use the damage
        // computed at launch.
        atkPower = superComboPower;
        thisAnimation["ComboFall"].speed = 0.6f;
        thisAnimation.Stop("SuperCombo01Sub02R");
        magicLogic.FireMagicTrophy();
        gl.ScreenFlash06();
        cameraCtrl.Shake04();
        StartCoroutine(magicLogic.SuperFireExp());
        if (thisAnimTrans.localScale.x > 0) {
            cameraCtrl.CameraMoveR();
            superCombo01Efx01Instance = (PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(0.2f, 0.0708234f, 0), UnityEngine.Quaternion.Euler(35, 0, 35)) as Transform);
            superCombo01Efx01Instance.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            // The instance fields are cleared right after spawning, so these effects are never
            // despawned from here.
            superCombo01Efx01Instance = null;
            superCombo01MoveEfx01Instance = (PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), UnityEngine.Quaternion.Euler(35, 0, 0)) as Transform);
            // The negative x scale mirrors the moving effect to match the right-facing direction;
            // the left branch uses positive scale.
            superCombo01MoveEfx01Instance.localScale = new Vector3(-0.26f, 0.26f, 0.26f);
            (superCombo01MoveEfx01Instance as Component).SendMessage("MoveR", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            superCombo01MoveEfx01Instance = null;
        } else {
            cameraCtrl.CameraMoveL();
            superCombo01Efx01Instance = (PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01Efx01Prefab, thisTransform.position + new Vector3(-0.2f, 0.0708234f, 0), UnityEngine.Quaternion.Euler(35, 0, -35)) as Transform);
            superCombo01Efx01Instance.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
            superCombo01Efx01Instance = null;
            superCombo01MoveEfx01Instance = (PathologicalGames.PoolManager.Pools[func[16]].Spawn(superCombo01MoveEfx01Prefab, thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), UnityEngine.Quaternion.Euler(35, 0, 0)) as Transform);
            superCombo01MoveEfx01Instance.localScale = new Vector3(0.26f, 0.26f, 0.26f);
            (superCombo01MoveEfx01Instance as Component).SendMessage("MoveL", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            superCombo01MoveEfx01Instance = null;
        }
        thisAnimation.Play("ComboFall");
        FallDownSmoke();
        AudioController.Play("Swish");
        // The integer Random.Range excludes its maximum, so soundIndex is 1, 2 or 3, one value for
        // each clip.
        soundIndex = UnityEngine.Random.Range(1, 4);
        if (soundIndex == 1) {
            AudioController.Play("SuperCombo01Sub01");
        } else if (soundIndex == 2) {
            AudioController.Play("SuperCombo01Sub02");
        } else {
            AudioController.Play("SuperCombo01Sub03");
        }
        if (isGround) {
            if (canRunSmoke) {
                StartCoroutine(RunSmoke());
            }
            if (canRunWater) {
                gameObject.SendMessage("RunWater", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
        // The sweep starts atkPointX behind the player and travels forward atkDist × 1.5. Its
        // radius is atkRange × 2 + 0.04; for example, atkRange 0.1 gives 0.24.
        if (thisAnimTrans.localScale.x > 0) {
            hits = UnityEngine.Physics.SphereCastAll(thisTransform.position + new Vector3(-atkPointX, 0.12f, 0.005f), atkRange * 2 + 0.04f, Vector3.right, atkDist * 1.5f, hitMask.value);
        } else {
            hits = UnityEngine.Physics.SphereCastAll(thisTransform.position + new Vector3(atkPointX, 0.12f, 0.005f), atkRange * 2 + 0.04f, Vector3.left, atkDist * 1.5f, hitMask.value);
        }
        // The ground and air loops differ only in sending ProcessHp or ProcessHpAir; if nothing
        // was hit, neither loop sends anything.
        if (isGround) {
            for (i = 0; i < hits.Length; i++) {
                hit = hits[i];
                // The camera zooms only for the first entry of the hit array, and only if that
                // collider is not on layer 15.
                if (i == 0 && hit.collider.gameObject.layer != 15) {
                    cameraCtrl.Zoom();
                }
                if (thisAnimTrans.localScale.x > 0) {
                    // Targets get FlipL when the player faces right and FlipR when facing left.
                    hit.collider.SendMessage("FlipL", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                } else {
                    hit.collider.SendMessage("FlipR", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHp", atkPower, UnityEngine.SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("Burn", 4, UnityEngine.SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower, UnityEngine.SendMessageOptions.DontRequireReceiver);
                // An orb is granted for every hit collider, whatever its layer.
                IncreaseOrb();
                // Experience is skipped for layers 15 and 28 and once eL.playerLevel reaches
                // eL.limitLevel.
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
                    IncreaseExp();
                }
            }
        }
        if (!isGround) {
            for (i = 0; i < hits.Length; i++) {
                hit = hits[i];
                if (i == 0 && hit.collider.gameObject.layer != 15) {
                    cameraCtrl.Zoom();
                }
                if (thisAnimTrans.localScale.x > 0) {
                    hit.collider.SendMessage("FlipL", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                } else {
                    hit.collider.SendMessage("FlipR", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.SendMessage("ProcessHpAir", atkPower, UnityEngine.SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("Burn", 4, UnityEngine.SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower, UnityEngine.SendMessageOptions.DontRequireReceiver);
                IncreaseOrb();
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) {
                    IncreaseExp();
                }
            }
        }
        // Slow motion, disabled when the super combo launched, is allowed again only once the hits
        // have been sent.
        canSlowMotion = true;
        yield return new WaitForSeconds(0.4f);
        thisAnimation.Play("Combo01toIdle");
    }
}
