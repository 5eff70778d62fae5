/*
 * Drives the player's special sequences: run and toxic smoke puffs spawned from a shared object
 * pool, a death fall, poison area effects, the victory and item-pickup poses, and the Fire super
 * combo. Super is the entry point for a super move: it checks that the orb gauge is full and the
 * player is free, empties the gauge, and starts the coroutine for the current skill type.
 * SuperCombo clears competing flags and coroutines, runs a slowed intro, then calls
 * SuperCombo01Sub01 for the first strike and starts later stages by name. Facing is read
 * throughout from the sign of thisAnimTrans.localScale.x, which flips spawn offsets, effect
 * scales, cast directions and the messages sent. Effect transforms sit in fields only while they
 * are set up, and the fields are nulled afterwards so they hold no reference to the pooled
 * objects.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Puts out three dust puffs at the player's feet from the "PublicPool" pool: one at once, then
    /// two together after 0.05 seconds. Facing right (positive x scale) places puffs up to 0.01
    /// behind on x and tells them MoveL; facing left mirrors the offset and sends MoveR.
    /// </summary>
    public virtual IEnumerator RunSmoke()
    {
        if (this.thisAnimTrans.localScale.x > 0.0)
        {
            // Each puff lands 0.02 to 0.04 ahead on z and up to 0.02 up, tilted 35 degrees about
            // x, the rotation most spawns in this file use.
            this.runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, -0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            // Scale and movement are applied only when Spawn returned an object;
            // DontRequireReceiver keeps SendMessage from logging an error when nothing on the puff
            // handles MoveL.
            if (this.runSmokeInstance != null)
            {
                this.runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
                this.runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
            // Only the first puff is spaced in time; the second and third both spawn in the same
            // frame after this wait, so the trail shows two bursts.
            yield return new WaitForSeconds(0.05f);
            this.runSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, -0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            if (this.runSmokeInstance02 != null)
            {
                this.runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
                this.runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
            this.runSmokeInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, -0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            if (this.runSmokeInstance03 != null)
            {
                // The third puff gets a fixed 0.15 scale, below the 0.25 to 0.28 random range of
                // the other two.
                this.runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                this.runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            }
            // runSmokeInstance is shared with ToxicSmoke; this coroutine does not read it after
            // the wait, so a ToxicSmoke call during those 0.05 seconds does not change what this
            // method spawns.
            this.runSmokeInstance = null;
            this.runSmokeInstance02 = null;
            this.runSmokeInstance03 = null;
        }
        else
        {
            // Facing left: the same three-puff pattern with the x offset mirrored to 0 to 0.01 and
            // MoveR sent instead of MoveL.
            this.runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, 0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            if (this.runSmokeInstance != null)
            {
                this.runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.28f);
                this.runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(0.05f);
            this.runSmokeInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, 0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            if (this.runSmokeInstance02 != null)
            {
                this.runSmokeInstance02.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 0.28f), UnityEngine.Random.Range(0.25f, 0.28f), 0.27f);
                this.runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
            this.runSmokeInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(0.0f, 0.01f), UnityEngine.Random.Range(0.0f, 0.02f), UnityEngine.Random.Range(0.02f, 0.04f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
            if (this.runSmokeInstance03 != null)
            {
                this.runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                this.runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            }
            this.runSmokeInstance = null;
            this.runSmokeInstance02 = null;
            this.runSmokeInstance03 = null;
        }
    }

    /// <summary>
    /// Spawns one larger poison puff, x and y scale 0.5 to 0.6, within 0.08 either side of the
    /// player on x. In dragon mode it starts higher, 0.15 to 0.2 up instead of 0.1 to 0.15.
    /// </summary>
    public virtual void ToxicSmoke()
    {
        if (this.dragonMode)
        {
            this.runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), UnityEngine.Random.Range(0.15f, 0.2f), UnityEngine.Random.Range(-0.02f, 0.05f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
        }
        else
        {
            this.runSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(
                this.runSmokePrefab,
                this.thisTransform.position + new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), UnityEngine.Random.Range(0.1f, 0.15f), UnityEngine.Random.Range(-0.02f, 0.05f)),
                Quaternion.Euler(35f, 0.0f, 0.0f));
        }
        if (this.runSmokeInstance != null)
        {
            this.runSmokeInstance.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 0.6f), UnityEngine.Random.Range(0.5f, 0.6f), 0.28f);
            // SendMessage runs handlers at once, so ToxicColor is handled before MoveToxic starts;
            // neither handler is required on the puff.
            this.runSmokeInstance.gameObject.SendMessage("ToxicColor", SendMessageOptions.DontRequireReceiver);
            this.runSmokeInstance.gameObject.SendMessage("MoveToxic", SendMessageOptions.DontRequireReceiver);
        }
        // Cleared whether or not Spawn returned an object, so the shared field is null after every
        // call.
        this.runSmokeInstance = null;
    }

    /// <summary>
    /// Forces the player into a dead fall: sets the fall flags, picks a horizontal fall speed from
    /// 0.4 to 0.5, launches with FirstJumpSpeed, stops two animations and three coroutines, and
    /// after 0.8 seconds moves the GameObject to layer 14.
    /// </summary>
    public virtual IEnumerator RideFallDead()
    {
        this.cut = false;
        this.rideMove = true;
        this.ScaleR();
        this.fallCount = 0;
        this.fallAlive = false;
        this.fallDead = true;
        this.fall = true;
        this.fallSpeedx = UnityEngine.Random.Range(0.4f, 0.5f);
        // num is 0, 1 or 2 because the int overload of Random.Range excludes its upper bound; on
        // the ground or in the air, every value of num sets fallCount to 5.
        int num = UnityEngine.Random.Range(0, 3);
        if (this.isGround)
        {
            if (0 == num)
                this.fallCount = 5;
            if (1 == num)
                this.fallCount = 5;
            if (2 == num)
                this.fallCount = 5;
        }
        if (!this.isGround)
        {
            if (0 == num)
                this.fallCount = 5;
            if (1 == num)
                this.fallCount = 5;
            if (2 == num)
                this.fallCount = 5;
        }
        this.FirstJumpSpeed();
        // jumpAir is set only for a fall that began in the air; a grounded start leaves it as it
        // was.
        if (!this.isGround)
            this.jumpAir = true;
        this.fallAnim = true;
        this.thisAnimation.Stop(this.anim[12]);
        this.thisAnimation.Stop(this.anim[18]);
        // func holds coroutine names, and StopCoroutine by name only ends coroutines that were
        // started with that same name.
        this.StopCoroutine(this.func[10]);
        this.StopCoroutine(this.func[11]);
        this.StopCoroutine(this.func[12]);
        // The 0.8 second wait is in scaled time, so a changed Time.timeScale stretches or shortens
        // the delay before the layer change.
        yield return new WaitForSeconds(0.8f);
        this.gameObject.layer = 14;
    }

    /// <summary>
    /// Finds each collider on hitMask within 0.26 of a point 0.08 above the player and sends it
    /// ProcessHpAdd with its own roll of 1, 2 or 3, as the int Random.Range excludes 4. With no
    /// colliders in range the loop does nothing.
    /// </summary>
    public virtual void ToxicCast()
    {
        this.hitsC = Physics.OverlapSphere(this.thisTransform.position + new Vector3(0.0f, 0.08f, 0.0f), 0.26f, this.hitMask.value);
        for (int index = 0; index < this.hitsC.Length; ++index)
        {
            this.hitC = this.hitsC[index];
            // GetComponent<Collider>() on a Collider returns that collider, so the message reaches
            // the hit object's GameObject.
            this.hitC.GetComponent<Collider>().SendMessage("ProcessHpAdd", UnityEngine.Random.Range(1, 4), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Cancels attacks and dodges, starts the victory music through gl, plays VictoryR to its end,
    /// then puts the weapon in hand and holds the Victory pose.
    /// </summary>
    public virtual IEnumerator Victory()
    {
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.atkCurTime = 0.0f;
        // These stops by name only end coroutines that were started with the same string name.
        this.StopCoroutine("Dodge");
        this.StopCoroutine("Combo02");
        this.StopCoroutine("Combo03");
        this.StopCoroutine("Combo04");
        this.StopCoroutine("PutWeapon");
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        this.gl.gameObject.SendMessage("VictoryMusic", SendMessageOptions.DontRequireReceiver);
        this.thisAnimation.Play("VictoryR");
        // The wait is the clip length in scaled seconds, so Victory starts as VictoryR finishes
        // when the clip plays at normal speed.
        yield return new WaitForSeconds(this.thisAnimation["VictoryR"].length);
        this.WeaponHand();
        this.thisAnimation.Play("Victory");
        AudioController.Play("Swish");
        // weaponState 0 and the restored Hand_b texture reset the hand; putTime is zeroed both
        // before and after the wait, so anything that advanced it during the pose is cleared.
        this.weaponState = 0;
        this.thisAnimation.RestoreBoneTexture("Hand_b");
        this.putTime = 0.0f;
    }

    /// <summary>
    /// Ends only the held Victory pose; VictoryR is not stopped here.
    /// </summary>
    public virtual void StopVictory()
    {
        this.thisAnimation.Stop("Victory");
    }

    /// <summary>
    /// Same cancel steps as Victory, but the weapon goes to the back with WeaponBack, no music
    /// message is sent, and the Treasure sound plays as ItemR ends and Item begins.
    /// </summary>
    public virtual IEnumerator GetCane()
    {
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.atkCurTime = 0.0f;
        this.StopCoroutine("Dodge");
        this.StopCoroutine("Combo02");
        this.StopCoroutine("Combo03");
        this.StopCoroutine("Combo04");
        this.StopCoroutine("PutWeapon");
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        this.WeaponBack();
        this.thisAnimation.Play("ItemR");
        yield return new WaitForSeconds(this.thisAnimation["ItemR"].length);
        AudioController.Play("Treasure");
        this.thisAnimation.Play("Item");
        AudioController.Play("Swish");
        this.weaponState = 0;
        this.thisAnimation.RestoreBoneTexture("Hand_b");
        this.putTime = 0.0f;
    }

    /// <summary>
    /// Like GetCane, with the victory music message, and it also hides the Treasure bone and, 0.1
    /// seconds after Item begins, attaches treasureTexTrans to treasureBoneTrans so the pickup
    /// moves with that bone.
    /// </summary>
    public virtual IEnumerator GetIce()
    {
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.atkCurTime = 0.0f;
        this.StopCoroutine("Dodge");
        this.StopCoroutine("Combo02");
        this.StopCoroutine("Combo03");
        this.StopCoroutine("Combo04");
        this.StopCoroutine("PutWeapon");
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        this.WeaponBack();
        this.gl.gameObject.SendMessage("VictoryMusic", SendMessageOptions.DontRequireReceiver);
        this.thisAnimation.Play("ItemR");
        yield return new WaitForSeconds(this.thisAnimation["ItemR"].length);
        this.thisAnimation.Play("Item");
        this.thisAnimation.HideBone("Treasure", true);
        AudioController.Play("Swish");
        yield return new WaitForSeconds(0.1f);
        // After parenting, the position, rotation and scale below are local to treasureBoneTrans,
        // so the 95.09798 scale is measured in that bone's space.
        this.treasureTexTrans.parent = this.treasureBoneTrans;
        // Facing right uses x 15.4 and y 38.6, facing left x 3.2 and y 37.4; z, tilt and scale are
        // the same for both.
        if (this.thisAnimTrans.localScale.x > 0.0)
            this.treasureTexTrans.localPosition = new Vector3(15.4f, 38.6f, 11.5f);
        else
            this.treasureTexTrans.localPosition = new Vector3(3.2f, 37.4f, 11.5f);
        this.treasureTexTrans.localEulerAngles = new Vector3(0.0f, 0.0f, 8.67f);
        this.treasureTexTrans.localScale = new Vector3(95.09798f, 95.09798f, 95.09798f);
        this.weaponState = 0;
        this.thisAnimation.RestoreBoneTexture("Hand_b");
        this.putTime = 0.0f;
    }

    /// <summary>
    /// Matches GetIce step for step, except the wait before attaching the treasure is 0.01 seconds
    /// instead of 0.1.
    /// </summary>
    public virtual IEnumerator GetElec()
    {
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.atkCurTime = 0.0f;
        this.StopCoroutine("Dodge");
        this.StopCoroutine("Combo02");
        this.StopCoroutine("Combo03");
        this.StopCoroutine("Combo04");
        this.StopCoroutine("PutWeapon");
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        this.WeaponBack();
        this.gl.gameObject.SendMessage("VictoryMusic", SendMessageOptions.DontRequireReceiver);
        this.thisAnimation.Play("ItemR");
        yield return new WaitForSeconds(this.thisAnimation["ItemR"].length);
        this.thisAnimation.Play("Item");
        this.thisAnimation.HideBone("Treasure", true);
        AudioController.Play("Swish");
        yield return new WaitForSeconds(0.01f);
        this.treasureTexTrans.parent = this.treasureBoneTrans;
        if (this.thisAnimTrans.localScale.x > 0.0)
            this.treasureTexTrans.localPosition = new Vector3(15.4f, 38.6f, 11.5f);
        else
            this.treasureTexTrans.localPosition = new Vector3(3.2f, 37.4f, 11.5f);
        this.treasureTexTrans.localEulerAngles = new Vector3(0.0f, 0.0f, 8.67f);
        this.treasureTexTrans.localScale = new Vector3(95.09798f, 95.09798f, 95.09798f);
        this.weaponState = 0;
        this.thisAnimation.RestoreBoneTexture("Hand_b");
        this.putTime = 0.0f;
    }

    /// <summary>
    /// Stops the Item pose and detaches the treasure, moving it to x = -10 while keeping its y and
    /// z. With treasureTexTrans null it returns after stopping the animation, so it can be called
    /// when nothing was picked up.
    /// </summary>
    public virtual void StopCane()
    {
        this.thisAnimation.Stop("Item");
        if (this.treasureTexTrans == null)
            return;
        this.treasureTexTrans.parent = null;
        this.treasureTexTrans.position = new Vector3((float)-10, this.treasureTexTrans.position.y, this.treasureTexTrans.position.z);
    }

    public virtual void Super()
    {
        // Returns without effect unless orbValue has reached orbValueMax, the player is grounded
        // and not falling, not in dragon, fist, barrier, snapping, catching, kill mode or a
        // running super, not playing GetUp, and playerLevel is at least gl.lv_Super.
        if ((double)this.orbValue < (double)this.orbValueMax || !this.isGround || this.fall || (this.dragonMode || this.fistMode) || (this.barrierMode || this.snapping || (this.catching || this.isSuperCombo || (this.killMode || this.thisAnimation.IsPlaying("GetUp")))) || (double)this.eL.playerLevel < (double)this.gl.lv_Super)
            return;
        this.superKillCount = 0;
        this.orbValue = 0.0f;
        // The gauge is emptied first, so num = 0.7 / orbValueMax * 0 = 0 and the orb mask is set
        // to y 0; at a full gauge the same formula would give 0.7.
        float num = 0.7f / this.orbValueMax * this.orbValue;
        this.orbMaskTrans.localPosition = new Vector3(this.orbMaskTrans.localPosition.x, num, this.orbMaskTrans.localPosition.z);
        // With the gauge empty the orb's animation and glow renderers are switched off; each is
        // changed only if it is still enabled.
        if (this.orbAnimRender.enabled)
            this.orbAnimRender.enabled = false;
        if (this.orbGlowRender.enabled)
            this.orbGlowRender.enabled = false;
        // Only "Fire", "Ice" and "Electric" start a sequence, compared exactly; any other
        // skillType starts nothing, with the gauge already emptied above.
        if (this.gl.skillType == "Fire")
            this.StartCoroutine(this.SuperCombo());
        if (this.gl.skillType == "Ice")
            this.StartCoroutine(this.SuperIce());
        if (!(this.gl.skillType == "Electric"))
            return;
        this.StartCoroutine(this.SuperThunder());
    }

    /// <summary>
    /// Fire super: sets superComboPower to power plus fireMagicPower, marks the player as in a
    /// super and in safeMode, cancels slow motion and the listed attack, dodge and magic
    /// coroutines, darkens the scene, then plays a slowed intro before the first strike.
    /// </summary>
    public virtual IEnumerator SuperCombo()
    {
        AudioController.Play("SuperLaunch");
        this.superComboPower = this.power + this.fireMagicPower;
        this.comboFall = false;
        this.magicRush = false;
        this.floating = false;
        this.didJump = false;
        this.jumping = false;
        this.hurtLimit = false;
        this.safeMode = true;
        this.isSuperCombo = true;
        this.canSlowMotion = false;
        this.StopCoroutine("SlowMotionTest");
        this.StopCoroutine("SlowMotion");
        this.slowMotion = false;
        this.canSlowOut = false;
        this.canSlowIn = true;
        this.slowAnim.Stop("start");
        this.slowMotionObj.SetActiveRecursively(false);
        // Time scale and camera smoothing are forced back to 1 and 5 here, so the dark fade and
        // the one-frame wait below run at normal speed even if a slow motion was cut off.
        Time.timeScale = 1f;
        this.cameraCtrl.smooth = 5f;
        this.autoCombo = false;
        this.autoComboUp = false;
        this.autoComboDown = false;
        this.comboFall = false;
        this.magicRush = false;
        if (this.thunderKeep)
            this.thunderKeep = false;
        if (this.rushKeep)
            this.rushKeep = false;
        this.rushKeepTime = 0.0f;
        this.StopCoroutine(this.func[13]);
        this.StopCoroutine(this.func[4]);
        this.StopCoroutine(this.func[0]);
        this.StopCoroutine(this.func[1]);
        this.StopCoroutine(this.func[2]);
        this.StopCoroutine(this.func[3]);
        this.StopCoroutine("Combo01Plus");
        this.StopCoroutine("Combo02Plus");
        this.StopCoroutine("Combo02Plus02");
        this.StopCoroutine("RushAttack");
        this.StopCoroutine("ChargeAttack");
        this.StopCoroutine("ChargeAttack02");
        this.StopCoroutine("Magic01");
        this.StopCoroutine("StopKeep");
        this.StopCoroutine("Magic01Combo03");
        this.StopCoroutine("Magic02");
        this.StopCoroutine("ComboUp");
        this.StopCoroutine("ComboUp02");
        this.StopCoroutine("ComboWhirl");
        this.StopCoroutine("WhirlAttack");
        this.StopCoroutine("ComboFall");
        this.StopCoroutine("MagicRush");
        this.StopCoroutine("MagicRushFire");
        this.StopCoroutine("MagicRushElectric");
        this.StopCoroutine("MagicRushG");
        this.StopCoroutine("ChargeKeep");
        this.StopCoroutine("ComboCharge");
        this.StopCoroutine("JumpBuffer");
        this.StopCoroutine("Dodge");
        this.StopCoroutine("DodgeLayer");
        this.StopCoroutine("PutWeapon");
        // The charge spin effect is returned to the pool only while its GameObject is active; the
        // field is then cleared.
        if (this.chargeSpinEfxInstance != null && this.chargeSpinEfxInstance.gameObject.active)
        {
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(this.chargeSpinEfxInstance);
            this.chargeSpinEfxInstance = null;
        }
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        this.darkBG.changeSpeed = 7;
        this.darkBG.FadeIn();
        this.gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        // Waiting one frame lets the dark background fade and DarkObjectIn begin before the flash
        // and slowed intro.
        yield return null;
        this.gl.ScreenFlash05();
        this.slowMotionObj.SetActiveRecursively(true);
        this.slowAnim.Play("start");
        this.WeaponHand();
        this.StartCoroutine("DodgeLimit");
        this.thisAnimation.Play("SuperCombo01");
        // The game runs at 0.11 speed for the intro, with camera smoothing at 200 and SuperShake
        // running throughout.
        Time.timeScale = 0.11f;
        this.cameraCtrl.SuperShake();
        this.cameraCtrl.smooth = 200f;
        this.cameraCtrl.CameraIn02();
        this.superComboEfxInstance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superComboEfxPrefab, this.thisTransform.position + new Vector3(0.0f, 0.05f, 0.0f), Quaternion.Euler(35f, 0.0f, 0.0f));
        this.superComboEfxInstance.localScale = new Vector3(0.0006f, 0.0006f, 0.0006f);
        // WaitForSeconds counts scaled time, so 1.42 * 0.11 = 0.1562 scaled seconds take about
        // 1.42 real seconds; the intro stays near 1.42 real seconds only while the scale stays
        // 0.11.
        yield return new WaitForSeconds(1.42f * Time.timeScale);
        this.gl.ScreenFlash06();
        this.slowAnim.Stop("start");
        this.slowMotionObj.SetActiveRecursively(false);
        this.thisAnimation.Stop("SuperCombo01");
        this.cameraCtrl.StopShake();
        // The intro effect goes back to the pool named by func[16], and time scale and camera
        // smoothing return to 1 and 5 before the strike.
        PathologicalGames.PoolManager.Pools[this.func[16]].Despawn(this.superComboEfxInstance);
        this.superComboEfxInstance = null;
        Time.timeScale = 1f;
        this.cameraCtrl.smooth = 5f;
        AudioController.Play("FireRainAmb");
        // The first strike runs at once; Sub02 starts 0.17 seconds later and Sub03 0.5 seconds
        // after that, both by name so StopCoroutine with those names can cancel them.
        this.SuperCombo01Sub01();
        yield return new WaitForSeconds(0.17f);
        this.StartCoroutine("SuperCombo01Sub02");
        yield return new WaitForSeconds(0.5f);
        this.StartCoroutine("SuperCombo01Sub03");
    }

    /// <summary>
    /// First super strike: starts SuperFireExp on magicLogic, sends a moving effect and two slash
    /// effects in the facing direction, and sweeps a wide sphere ahead. Damage is applied only on
    /// the ground; in the air the sweep only restarts func[4].
    /// </summary>
    public virtual void SuperCombo01Sub01()
    {
        // superComboPower is set by SuperCombo; if this runs on its own, atkPower takes whatever
        // value the field still holds.
        this.atkPower = this.superComboPower;
        this.StopCoroutine("Combo01");
        this.StopCoroutine("Combo03");
        this.StopCoroutine("Combo04");
        this.StopCoroutine("PutWeapon");
        this.putTime = 0.0f;
        this.thisAnimation.Stop("PutWeapon");
        if (this.weaponState == 0)
            this.WeaponHand();
        this.weaponState = 1;
        this.thisAnimation.RestoreBoneTexture("Hand_b");
        this.WeaponHand();
        this.cameraCtrl.Shake04();
        this.StartCoroutine(this.magicLogic.SuperFireExp());
        if (this.thisAnimTrans.localScale.x > 0.0)
        {
            this.cameraCtrl.CameraMoveR();
            // Facing right, the effect starts 0.15 ahead on x, is mirrored by a negative x scale
            // and is told MoveR; the left branch uses the opposite offset, positive scale and
            // MoveL.
            this.superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01MoveEfx01Prefab, this.thisTransform.position + new Vector3(0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0.0f, 0.0f));
            this.superCombo01MoveEfx01Instance.localScale = new Vector3(-0.26f, 0.26f, 0.26f);
            this.superCombo01MoveEfx01Instance.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
            this.superCombo01MoveEfx01Instance = null;
        }
        else
        {
            this.cameraCtrl.CameraMoveL();
            this.superCombo01MoveEfx01Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01MoveEfx01Prefab, this.thisTransform.position + new Vector3(-0.15f, 0.128f, 0.08f), Quaternion.Euler(35f, 0.0f, 0.0f));
            this.superCombo01MoveEfx01Instance.localScale = new Vector3(0.26f, 0.26f, 0.26f);
            this.superCombo01MoveEfx01Instance.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
            this.superCombo01MoveEfx01Instance = null;
        }
        this.thisAnimation.Play(this.anim[5]);
        this.StartCoroutine(this.SuperCombo01Sub01Efx());
        AudioController.Play("Swish");
        // index is 1, 2 or 3 because the int Random.Range excludes 4, so each of the three sound
        // clips has an equal chance.
        int index = UnityEngine.Random.Range(1, 4);
        if (index == 1)
            AudioController.Play("SuperCombo01Sub01");
        else if (index == 2)
            AudioController.Play("SuperCombo01Sub02");
        else
            AudioController.Play("SuperCombo01Sub03");
        // Smoke and water are used only on the ground, and each only when its own can flag is set.
        if (this.isGround)
        {
            if (this.canRunSmoke)
                this.StartCoroutine(this.RunSmoke());
            if (this.canRunWater)
                this.gameObject.SendMessage("RunWater", SendMessageOptions.DontRequireReceiver);
        }
        if (this.thisAnimTrans.localScale.x > 0.0)
        {
            // The sweep starts atkPointX behind the player and travels toward the facing with
            // radius atkRange * 2 over atkDist * 1.5; for example, atkRange 0.05 and atkDist 0.2
            // give a 0.1 radius over 0.3.
            this.hits = Physics.SphereCastAll(this.thisTransform.position + new Vector3(-this.atkPointX, 0.08f, 0.005f), this.atkRange * 2f, Vector3.right, this.atkDist * 1.5f, this.hitMask.value);
            // A single SphereCast along the same path tests for a hit while airborne; on a hit
            // func[4] is stopped and started again, so it restarts instead of running twice.
            if (Physics.SphereCast(this.thisTransform.position + new Vector3(-this.atkPointX, 0.08f, 0.005f), this.atkRange * 2f, Vector3.right, out this.hitFloat, this.atkDist * 1.5f, this.hitMask.value) && !this.isGround && this.hitFloat.collider != null)
            {
                this.StopCoroutine(this.func[4]);
                this.StartCoroutine(this.func[4]);
            }
        }
        else
        {
            this.hits = Physics.SphereCastAll(this.thisTransform.position + new Vector3(this.atkPointX, 0.08f, 0.005f), this.atkRange * 2f, Vector3.left, this.atkDist * 1.5f, this.hitMask.value);
            if (Physics.SphereCast(this.thisTransform.position + new Vector3(this.atkPointX, 0.08f, 0.005f), this.atkRange * 2f, Vector3.left, out this.hitFloat, this.atkDist * 1.5f, this.hitMask.value) && !this.isGround && this.hitFloat.collider != null)
            {
                this.StopCoroutine(this.func[4]);
                this.StartCoroutine(this.func[4]);
            }
        }
        // Hits from SphereCastAll are applied only when grounded; in the air the array is filled
        // but not used here.
        if (this.isGround)
        {
            for (int index1 = 0; index1 < this.hits.Length; ++index1)
            {
                this.hit = this.hits[index1];
                // Only the first entry in the hits array can trigger the shake and zoom, and not
                // when its object is on layer 15.
                if (index1 == 0 && this.hit.collider.gameObject.layer != 15)
                {
                    this.Shake();
                    this.cameraCtrl.Zoom();
                }
                // Targets are sent the flip opposite to the player's facing: a right-facing player
                // sends FlipL.
                if (this.thisAnimTrans.localScale.x > 0.0)
                    this.hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                else
                    this.hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                // Every hit collider gets ProcessHp and StageAtk with atkPower, Burn with 4, and
                // one IncreaseOrb call, so the gauge rises once per collider hit.
                this.hit.collider.SendMessage("ProcessHp", this.atkPower, SendMessageOptions.DontRequireReceiver);
                this.hit.collider.SendMessage("StageAtk", this.atkPower, SendMessageOptions.DontRequireReceiver);
                this.hit.collider.SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
                this.IncreaseOrb();
                // Experience rises only for objects not on layers 15 or 28 and while playerLevel
                // is below limitLevel.
                if (this.hit.collider.gameObject.layer != 15 && this.hit.collider.gameObject.layer != 28 && this.eL.playerLevel < this.eL.limitLevel)
                    this.IncreaseExp();
            }
        }
        this.putTime = 0.0f;
    }

    /// <summary>
    /// Spawns two slash effects 0.05 seconds apart: the first at the player, the second 0.324 ahead
    /// on x, 0.089 up and 0.078 on z. The 83-degree z rotation changes sign between the two slashes
    /// and with facing, and a left-facing player gets a negative x scale to mirror each slash.
    /// </summary>
    public virtual IEnumerator SuperCombo01Sub01Efx()
    {
        if (this.thisAnimTrans.localScale.x > 0.0)
        {
            this.superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01Efx02Prefab, this.thisTransform.position + new Vector3(0.0f, 0.03f, 0.0f), Quaternion.Euler(35f, 0.0f, -83f));
            this.superCombo01Efx02Instance.localScale = new Vector3(0.6f, 1.2f, 1.2f);
            this.superCombo01Efx02Instance = null;
        }
        else
        {
            this.superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01Efx02Prefab, this.thisTransform.position + new Vector3(0.0f, 0.03f, 0.0f), Quaternion.Euler(35f, 0.0f, 83f));
            this.superCombo01Efx02Instance.localScale = new Vector3(-0.6f, 1.2f, 1.2f);
            this.superCombo01Efx02Instance = null;
        }
        // Facing is read again after the wait, so turning within those 0.05 seconds moves the
        // second slash to the other side.
        yield return new WaitForSeconds(0.05f);
        if (this.thisAnimTrans.localScale.x > 0.0)
        {
            this.superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01Efx02Prefab, this.thisTransform.position + new Vector3(0.324f, 0.089f, 0.078f), Quaternion.Euler(35f, 0.0f, 83f));
            this.superCombo01Efx02Instance.localScale = new Vector3(0.6f, 1.2f, 1.2f);
            this.superCombo01Efx02Instance = null;
        }
        else
        {
            this.superCombo01Efx02Instance = PathologicalGames.PoolManager.Pools[this.func[16]].Spawn(this.superCombo01Efx02Prefab, this.thisTransform.position + new Vector3(-0.324f, 0.089f, 0.078f), Quaternion.Euler(35f, 0.0f, -83f));
            this.superCombo01Efx02Instance.localScale = new Vector3(-0.6f, 1.2f, 1.2f);
            this.superCombo01Efx02Instance = null;
        }
    }
}
