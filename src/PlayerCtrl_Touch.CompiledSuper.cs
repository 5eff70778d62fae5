/*
 * Runs timed player sequences: a super ice move, a super thunder combo, revival after a fall-down
 * death, and an airborne magic cast that branches on the selected skill type. Each sequence is a
 * generator whose GetEnumerator builds a fresh enumerator holding the player. Its MoveNext
 * switches on _state, runs one step against the player's fields, and hands a WaitForSeconds back
 * through Yield along with the state to resume in, so Unity's coroutine runner paces the steps.
 * The sequences read and write the same player flags (safeMode, isSuperCombo, slow-motion and jump
 * fields), its pools and its dark background. The thunder and air-magic sequences stop other named
 * attack coroutines and clear their flags before they begin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour {

internal sealed partial class SuperIceTimeGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
  internal sealed partial class SuperIceTimeEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
    /// <summary>
    /// Runs the super ice sequence in four timed states. The waits add up to iceGodTime seconds of
    /// scaled time from start to despawn: 0.15 + 0.05 + (iceGodTime - 0.2). For example, an
    /// iceGodTime of 5 gives waits of 0.15, 0.05 and 4.8.
    /// </summary>
    public override bool MoveNext() {
      switch (_state) {
      case 0:
        // isSuperCombo is cleared and isSuperIce raised in the same step, and darkBG recovers at
        // changeSpeed 4, the speed the thunder and relive sequences also use when recovering.
        self.isSuperCombo = false;
        self.isSuperIce = true;
        self.darkBG.Recover();
        self.darkBG.changeSpeed = 4;
        self.gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        return Yield(2, new WaitForSeconds(0.15f));
      case 2:
        // Nova and the ice god spawn 0.15 s after the dark background starts recovering.
        self.magicLogic.Nova();
        self.IceGodSpawn();
        return Yield(3, new WaitForSeconds(0.05f));
      case 3:
        // safeMode is dropped here, 0.2 s in, so it stays false for the rest of the ice god's
        // time.
        self.safeMode = false;
        self.magicLogic.IceMagicTrophy();
        // Subtracting 0.2 accounts for the 0.15 and 0.05 s already waited, so the despawn lands at
        // iceGodTime.
        return Yield(4, new WaitForSeconds(self.iceGodTime - 0.2f));
      case 4:
        self.IceGodDespawn();
        self.isSuperIce = false;
        // YieldDefault(1) records the finished state, so a later MoveNext call falls through to
        // the final return false.
        YieldDefault(1);
        return false;
      }

      // State 1 and any other unlisted state end the enumeration.
      return false;
    }
  }
}

/// <summary>
/// Holds the player and hands it to a new SuperThunderEnumerator on each GetEnumerator call, so
/// each enumeration starts from state 0.
/// </summary>
[Serializable]
internal sealed class SuperThunderGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
  [Serializable]
  internal sealed class SuperThunderEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
    /// <summary>
    /// Scratch values used only in state 3. They force the shadow's x scale to +1 or -1 while
    /// keeping the pooled y and z scale.
    /// </summary>
    internal int rightScaleX;
    internal Vector3 rightScale;
    internal int leftScaleX;
    internal Vector3 leftScale;
    internal PlayerCtrl_Touch self;

    public SuperThunderEnumerator(PlayerCtrl_Touch self_) {
      self = self_;
    }

    /// <summary>
    /// Eight states: reset and darken, slow-motion launch, thunder body with shadow, trophy, end of
    /// isSuperThunder, cleanup, return to idle, and release. safeMode is true from state 0 until
    /// state 8. That span is about 4.63 real seconds plus the MagicRushBuffer clip length.
    /// </summary>
    public override bool MoveNext() {
      switch (_state) {
      case 0:
        AudioController.Play("SuperLaunch");
        // superComboPower is fixed at launch as power plus fireMagicPower; for example, 30 and 12
        // give 42.
        self.superComboPower = self.power + self.fireMagicPower;
        self.comboFall = false;
        self.magicRush = false;
        self.floating = false;
        self.didJump = false;
        self.jumping = false;
        self.hurtLimit = false;
        self.safeMode = true;
        self.isSuperCombo = true;
        self.canSlowMotion = false;
        // Slow motion is stopped and timeScale forced back to 1 here. canSlowMotion stays false
        // until state 8.
        self.StopCoroutine("SlowMotionTest");
        self.StopCoroutine("SlowMotion");
        self.slowMotion = false;
        self.canSlowOut = false;
        self.canSlowIn = true;
        self.slowAnim.Stop("start");
        self.slowMotionObj.SetActiveRecursively(false);
        Time.timeScale = 1;
        self.cameraCtrl.smooth = 5;
        self.autoCombo = false;
        self.autoComboUp = false;
        self.autoComboDown = false;
        self.comboFall = false;
        self.magicRush = false;
        if (self.thunderKeep)
          self.thunderKeep = false;
        if (self.rushKeep)
          self.rushKeep = false;
        self.rushKeepTime = 0;
        // The listed attack, magic, jump, dodge and weapon coroutines are stopped by name or
        // through func entries before the combo animation takes over.
        self.StopCoroutine(self.func[13]);
        self.StopCoroutine(self.func[4]);
        self.StopCoroutine(self.func[0]);
        self.StopCoroutine(self.func[1]);
        self.StopCoroutine(self.func[2]);
        self.StopCoroutine(self.func[3]);
        self.StopCoroutine("Combo01Plus");
        self.StopCoroutine("Combo02Plus");
        self.StopCoroutine("Combo02Plus02");
        self.StopCoroutine("RushAttack");
        self.StopCoroutine("ChargeAttack");
        self.StopCoroutine("ChargeAttack02");
        self.StopCoroutine("Magic01");
        self.StopCoroutine("StopKeep");
        self.StopCoroutine("Magic01Combo03");
        self.StopCoroutine("Magic02");
        self.StopCoroutine("ComboUp");
        self.StopCoroutine("ComboUp02");
        self.StopCoroutine("ComboWhirl");
        self.StopCoroutine("WhirlAttack");
        self.StopCoroutine("ComboFall");
        self.StopCoroutine("MagicRush");
        self.StopCoroutine("MagicRushFire");
        self.StopCoroutine("MagicRushElectric");
        self.StopCoroutine("MagicRushG");
        self.StopCoroutine("ChargeKeep");
        self.StopCoroutine("ComboCharge");
        self.StopCoroutine("JumpBuffer");
        self.StopCoroutine("Dodge");
        self.StopCoroutine("DodgeLayer");
        self.StopCoroutine("PutWeapon");

        // A charge spin effect that is still active goes back to PublicPool, and the field is
        // cleared so it no longer refers to a pooled object.
        if (self.chargeSpinEfxInstance != null && self.chargeSpinEfxInstance.gameObject.active) {
          PoolManager.Pools["PublicPool"].Despawn(self.chargeSpinEfxInstance);
          self.chargeSpinEfxInstance = null;
        }

        self.putTime = 0;
        self.thisAnimation.Stop("PutWeapon");
        self.darkBG.changeSpeed = 7;
        self.darkBG.FadeIn();
        self.gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        return Yield(2, new WaitForSeconds(0.01f));
      case 2:
        self.gl.ScreenFlash05();
        self.slowMotionObj.SetActiveRecursively(true);
        self.slowAnim.Play("start");
        self.WeaponHand();
        self.StartCoroutine("DodgeLimit");
        self.thisAnimation.Play("SuperCombo01");
        // At timeScale 0.11 the game runs at about a ninth of normal speed during SuperCombo01.
        Time.timeScale = 0.11f;
        self.cameraCtrl.SuperShake();
        self.cameraCtrl.smooth = 200;
        self.cameraCtrl.CameraIn02();
        self.superComboEfxInstance = PathologicalGames.PoolManager.Pools[self.func[16]].Spawn(self.superComboEfxPrefab, self.thisTransform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(35, 0, 0));
        self.superComboEfxInstance.localScale = new Vector3(0.0006f, 0.0006f, 0.0006f);
        // WaitForSeconds counts scaled time, and Time.timeScale is read here after it was set to
        // 0.11. So 1.42 * 0.11 = 0.1562 scaled seconds last 1.42 real seconds. If the timeScale
        // assignment came after this line, the wait would become 1.42 scaled seconds, about 12.9
        // real seconds.
        return Yield(3, new WaitForSeconds(1.42f * Time.timeScale));
      case 3:
        self.gl.ScreenFlash08();
        self.slowAnim.Stop("start");
        self.slowMotionObj.SetActiveRecursively(false);
        self.thisAnimation.Stop("SuperCombo01");
        self.cameraCtrl.StopShake();
        // Despawns through the same func[16] pool lookup used for the spawn in state 2; the two
        // lookups must match.
        PathologicalGames.PoolManager.Pools[self.func[16]].Despawn(self.superComboEfxInstance);
        self.superComboEfxInstance = null;
        // Normal speed returns before the remaining waits, so from here on they are plain seconds.
        Time.timeScale = 1;
        self.cameraCtrl.smooth = 5;
        self.StartCoroutine(self.cameraCtrl.CameraOut());
        self.AtkFlip();
        self.atkCurTime = 0;
        self.isSuperThunder = true;
        self.isSuperThunder02 = true;
        self.thisAnimation.Play("ComboCharge");
        AudioController.Play("SuperElec");
        self.StartCoroutine(self.magicLogic.SuperThunderKeep());
        // The character mesh is hidden while the shadow effect is shown; state 6 enables the mesh
        // again.
        self.characterObj.GetComponent<SkinnedMeshRenderer>().enabled = false;
        // Facing test. If thisAnimTrans has an x scale above 0, the shadow spawns at +0.00933 in x
        // with x scale 1. If the x scale is zero or negative, it spawns mirrored at -0.00933 with
        // x scale -1.
        if (!(self.thisAnimTrans.localScale.x <= 0)) {
          self.superShadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(self.superShadowPrefab, self.thisTransform.position + new Vector3(0.00933319f, 0.1335234f, 0.0822843f), Quaternion.Euler(0, 0, 0));
          rightScaleX = 1;
          rightScale = self.superShadowInstance.localScale;
          rightScale.x = rightScaleX;
          self.superShadowInstance.localScale = rightScale;
        } else {
          self.superShadowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(self.superShadowPrefab, self.thisTransform.position + new Vector3(-0.00933319f, 0.1335234f, 0.0822843f), Quaternion.Euler(0, 0, 0));
          leftScaleX = -1;
          leftScale = self.superShadowInstance.localScale;
          leftScale.x = leftScaleX;
          self.superShadowInstance.localScale = leftScale;
        }

        return Yield(4, new WaitForSeconds(1));
      case 4:
        self.magicLogic.ElecMagicTrophy();
        return Yield(5, new WaitForSeconds(1.8f));
      case 5:
        self.isSuperThunder = false;
        return Yield(6, new WaitForSeconds(0.2f));
      case 6:
        // The dark background is recovered only when slow motion is not running at this point;
        // otherwise it is left as it is.
        if (!self.slowMotion) {
          self.darkBG.Recover();
          self.darkBG.changeSpeed = 4;
          self.gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        }

        // The shadow goes back to PublicPool and the mesh reappears before the buffer clip plays.
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(self.superShadowInstance);
        self.superShadowInstance = null;
        self.characterObj.GetComponent<SkinnedMeshRenderer>().enabled = true;
        self.thisAnimation.Play("MagicRushBuffer");
        // Waits exactly the MagicRushBuffer clip length, so Combo01toIdle starts as that clip
        // ends.
        return Yield(7, new WaitForSeconds(self.thisAnimation["MagicRushBuffer"].length));
      case 7:
        self.thisAnimation.Play("Combo01toIdle");
        // isSuperCombo and isSuperThunder02 end 0.2 s before safeMode and canSlowMotion are
        // restored in state 8.
        self.isSuperCombo = false;
        self.isSuperThunder02 = false;
        return Yield(8, new WaitForSeconds(0.2f));
      case 8:
        self.safeMode = false;
        self.canSlowMotion = true;
        YieldDefault(1);
        return false;
      }

      return false;
    }
  }

  internal PlayerCtrl_Touch self;

  public SuperThunderGenerator(PlayerCtrl_Touch self_) {
    self = self_;
  }

  public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
    return new SuperThunderGenerator.SuperThunderEnumerator(self);
  }
}

/// <summary>
/// Each GetEnumerator call makes a new ReliveEnumerator over the same player.
/// </summary>
[Serializable]
internal sealed class ReliveGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
  [Serializable]
  internal sealed class ReliveEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
    internal PlayerCtrl_Touch self;

    public ReliveEnumerator(PlayerCtrl_Touch self_) {
      self = self_;
    }

    /// <summary>
    /// Revival waits 0.1, 2, 0.15, 0.15 and 0.3 s, about 2.7 s in all. hp is restored at 2.1 s,
    /// movePad.CtrlTrue runs at 2.4 s, and the layer and changeSpeed are set at 2.7 s.
    /// </summary>
    public override bool MoveNext() {
      switch (_state) {
      case 0:
        if (!self.gl.usedProps)
          self.gl.usedProps = true;
        // Each relive effect gets a delayed Despawn right after spawning, so the pool reclaims it
        // after the given seconds (2.1 here). The field can therefore be cleared at once while the
        // effect keeps playing.
        self.reliveEfx01Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(self.reliveEfx01Prefab, self.thisTransform.position + new Vector3(0, 0.08f, -0.05f), Quaternion.Euler(35, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(self.reliveEfx01Instance, 2.1f);
        self.reliveEfx01Instance = null;
        self.darkBG.changeSpeed = 1;
        self.darkBG.FadeIn();
        self.gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        return Yield(2, new WaitForSeconds(0.1f));
      case 2:
        // FallDownDead is stopped before Relive01 plays, so the death pose does not keep running
        // under the revival clip.
        self.thisAnimation.Stop("FallDownDead");
        self.thisAnimation.Play("Relive01");
        AudioController.Play("Relive");
        return Yield(3, new WaitForSeconds(2));
      case 3:
        // hp is set to maxHp and both fall flags clear before JumpBuffer starts.
        self.hL.hp = self.hL.maxHp;
        self.fall = false;
        self.fallDead = false;
        self.thisAnimation.Stop("Relive01");
        self.StartCoroutine("JumpBuffer");
        // The second effect is pooled for 1.3 s and the third for 0.55 s, each cleared from its
        // field straight away like the first.
        self.reliveEfx02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(self.reliveEfx02Prefab, self.thisTransform.position + new Vector3(0, 0.05f, -0.05f), Quaternion.Euler(35, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(self.reliveEfx02Instance, 1.3f);
        self.reliveEfx02Instance = null;
        self.cameraCtrl.Shake04();
        self.FallSmashSmoke();
        self.gl.ScreenFlash01();
        self.ReliveCast();
        self.darkBG.Recover();
        self.gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        return Yield(4, new WaitForSeconds(0.15f));
      case 4:
        self.reliveEfx03Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(self.reliveEfx03Prefab, self.thisTransform.position + new Vector3(0, 0.05f, -0.05f), Quaternion.Euler(35, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(self.reliveEfx03Instance, 0.55f);
        self.reliveEfx03Instance = null;
        return Yield(5, new WaitForSeconds(0.15f));
      case 5:
        self.movePad.CtrlTrue();
        return Yield(6, new WaitForSeconds(0.3f));
      case 6:
        self.gameObject.layer = 10;
        self.darkBG.changeSpeed = 4;
        YieldDefault(1);
        return false;
      }

      return false;
    }
  }

  internal PlayerCtrl_Touch self;

  public ReliveGenerator(PlayerCtrl_Touch self_) {
    self = self_;
  }

  public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
    return new ReliveGenerator.ReliveEnumerator(self);
  }
}

/// <summary>
/// Each GetEnumerator call makes a new AirMagicEnumerator over the same player.
/// </summary>
[Serializable]
internal sealed class MagicRushGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
  [Serializable]
  internal sealed class AirMagicEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
    internal PlayerCtrl_Touch self;

    public AirMagicEnumerator(PlayerCtrl_Touch self_) {
      self = self_;
    }

    /// <summary>
    /// Casts air magic by skill type. State 0 checks the guard and the skill, plays MagicAirR and
    /// waits. The next state compares holdTime with the clip length to tell a short press from a
    /// long hold: Fire resumes in 2, Ice in 3 and then possibly 6, and Electric in 9. States 4–5
    /// and 7–8 ramp gravity after an ice barrier.
    /// </summary>
    public override bool MoveNext() {
      switch (_state) {
      case 0:
        // Starts only while airborne in a jump and not dodging, falling, in a fall combo, in a
        // magic rush or hurt-limited, and not already playing MagicAirR or JumpBuffer01. Any of
        // these ends the enumeration at once.
        if (self.isGround || !self.jumping || self.isDodge || self.fall || self.isComboFall || self.isMagicRush || self.thisAnimation.IsPlaying("MagicAirR") || self.hurtLimit || self.thisAnimation.IsPlaying("JumpBuffer01")) {
          YieldDefault(1);
          return false;
        }

        self.SetMagicPower();
        // Each skill branch is skipped while isMagic is set and atkCurTime is 0.5 or less. For
        // example, atkCurTime 0.3 during a magic attack blocks the cast, while 0.6 allows it. If
        // no branch runs, the enumeration ends.
        if (self.gl.skillType == "Fire" && !(self.isMagic && self.atkCurTime <= 0.5f)) {
          if (self.thunderKeep)
            self.thunderKeep = false;
          if (self.rushKeep)
            self.rushKeep = false;
          self.rushKeepTime = 0;
          // Unlike the super thunder reset, this list leaves ComboFall, the MagicRush coroutines,
          // Dodge and DodgeLayer running.
          self.StopCoroutine(self.func[13]);
          self.StopCoroutine(self.func[4]);
          self.StopCoroutine(self.func[0]);
          self.StopCoroutine(self.func[1]);
          self.StopCoroutine(self.func[2]);
          self.StopCoroutine(self.func[3]);
          self.StopCoroutine("Combo01Plus");
          self.StopCoroutine("Combo02Plus");
          self.StopCoroutine("Combo02Plus02");
          self.StopCoroutine("RushAttack");
          self.StopCoroutine("ChargeAttack");
          self.StopCoroutine("ChargeAttack02");
          self.StopCoroutine("Magic01");
          self.StopCoroutine("StopKeep");
          self.StopCoroutine("Magic01Combo03");
          self.StopCoroutine("Magic02");
          self.StopCoroutine("ComboUp");
          self.StopCoroutine("ComboUp02");
          self.StopCoroutine("ComboWhirl");
          self.StopCoroutine("WhirlAttack");
          self.StopCoroutine("ChargeKeep");
          self.StopCoroutine("ComboCharge");
          self.StopCoroutine("JumpBuffer");
          self.StopCoroutine("PutWeapon");

          if (self.chargeSpinEfxInstance != null && self.chargeSpinEfxInstance.gameObject.active) {
            PoolManager.Pools["PublicPool"].Despawn(self.chargeSpinEfxInstance);
            self.chargeSpinEfxInstance = null;
          }

          self.atkCurTime = 0;
          self.putTime = 0;
          self.thisAnimation.Stop("PutWeapon");
          self.floating = false;
          // Horizontal movement stops and jumpAir is set with jumpSpeed 0.6. Fire then waits the
          // full MagicAirR length before deciding.
          self.movement.x = 0;
          self.jumpAir = true;
          self.jumpSpeed = 0.6f;
          self.thisAnimation.Play("MagicAirR");
          return Yield(2, new WaitForSeconds(self.thisAnimation["MagicAirR"].length * 1));
        }

        if (self.gl.skillType == "Ice" && !(self.isMagic && self.atkCurTime <= 0.5f)) {
          if (self.thunderKeep)
            self.thunderKeep = false;
          if (self.rushKeep)
            self.rushKeep = false;
          self.rushKeepTime = 0;
          self.StopCoroutine(self.func[13]);
          self.StopCoroutine(self.func[4]);
          self.StopCoroutine(self.func[0]);
          self.StopCoroutine(self.func[1]);
          self.StopCoroutine(self.func[2]);
          self.StopCoroutine(self.func[3]);
          self.StopCoroutine("Combo01Plus");
          self.StopCoroutine("Combo02Plus");
          self.StopCoroutine("Combo02Plus02");
          self.StopCoroutine("RushAttack");
          self.StopCoroutine("ChargeAttack");
          self.StopCoroutine("ChargeAttack02");
          self.StopCoroutine("Magic01");
          self.StopCoroutine("StopKeep");
          self.StopCoroutine("Magic01Combo03");
          self.StopCoroutine("Magic02");
          self.StopCoroutine("ComboUp");
          self.StopCoroutine("ComboUp02");
          self.StopCoroutine("ComboWhirl");
          self.StopCoroutine("WhirlAttack");
          self.StopCoroutine("ChargeKeep");
          self.StopCoroutine("ComboCharge");
          self.StopCoroutine("JumpBuffer");
          self.StopCoroutine("PutWeapon");

          if (self.chargeSpinEfxInstance != null && self.chargeSpinEfxInstance.gameObject.active) {
            PoolManager.Pools["PublicPool"].Despawn(self.chargeSpinEfxInstance);
            self.chargeSpinEfxInstance = null;
          }

          self.atkCurTime = 0;
          self.putTime = 0;
          self.thisAnimation.Stop("PutWeapon");
          // Ice puts the weapon back, sets putWeaponTime to 5 and weaponState to 0, and swaps the
          // hand texture. It then starts Floating instead of setting jumpAir.
          self.WeaponBack();
          self.putWeaponTime = 5;
          self.weaponState = 0;
          self.thisAnimation.SwapBoneTexture("Hand_b", self.atlasName, "Elf_Hand_01", self.atlasName, "Elf_Hand_01_02");
          self.floating = false;
          self.movement.x = 0;
          self.StartCoroutine("Floating");
          self.thisAnimation.Play("MagicAirR");
          // Ice waits only three quarters of MagicAirR, so state 3 can act on a long hold early.
          // For example, a 0.8 s clip gives 0.6 s here and 0.2 s more before state 6.
          return Yield(3, new WaitForSeconds(self.thisAnimation["MagicAirR"].length * 0.75f));
        }

        if (self.gl.skillType == "Electric" && !(self.isMagic && self.atkCurTime <= 0.5f)) {
          if (self.thunderKeep)
            self.thunderKeep = false;
          if (self.rushKeep)
            self.rushKeep = false;
          self.rushKeepTime = 0;
          self.StopCoroutine(self.func[13]);
          self.StopCoroutine(self.func[4]);
          self.StopCoroutine(self.func[0]);
          self.StopCoroutine(self.func[1]);
          self.StopCoroutine(self.func[2]);
          self.StopCoroutine(self.func[3]);
          self.StopCoroutine("Combo01Plus");
          self.StopCoroutine("Combo02Plus");
          self.StopCoroutine("Combo02Plus02");
          self.StopCoroutine("RushAttack");
          self.StopCoroutine("ChargeAttack");
          self.StopCoroutine("ChargeAttack02");
          self.StopCoroutine("Magic01");
          self.StopCoroutine("StopKeep");
          self.StopCoroutine("Magic01Combo03");
          self.StopCoroutine("Magic02");
          self.StopCoroutine("ComboUp");
          self.StopCoroutine("ComboUp02");
          self.StopCoroutine("ComboWhirl");
          self.StopCoroutine("WhirlAttack");
          self.StopCoroutine("ChargeKeep");
          self.StopCoroutine("ComboCharge");
          self.StopCoroutine("JumpBuffer");
          self.StopCoroutine("PutWeapon");

          if (self.chargeSpinEfxInstance != null && self.chargeSpinEfxInstance.gameObject.active) {
            PoolManager.Pools["PublicPool"].Despawn(self.chargeSpinEfxInstance);
            self.chargeSpinEfxInstance = null;
          }

          self.atkCurTime = 0;
          self.putTime = 0;
          self.thisAnimation.Stop("PutWeapon");
          self.floating = false;
          self.movement.x = 0;
          self.jumpAir = true;
          self.jumpSpeed = 0.6f;
          self.thisAnimation.Play("MagicAirR");
          return Yield(9, new WaitForSeconds(self.thisAnimation["MagicAirR"].length * 1));
        }

        YieldDefault(1);
        return false;
      case 2:
        // Fire decision. A hold shorter than MagicAirR starts MagicRushFire if sp reaches
        // fireExpSp, and otherwise casts FireExp. A longer hold with enough sp casts FireRain when
        // isFireRain is false and skill13Lv is above 1, and starts MagicRushFire in the other
        // cases. A longer hold without enough sp casts FireRain.
        if (self.holdTime < self.thisAnimation["MagicAirR"].length)
          if (self.spLogic.sp >= self.spLogic.fireExpSp)
            self.StartCoroutine("MagicRushFire");
          else {
            // Casting in place stops func[4], clears floating and sets jumpAir with jumpSpeed 0.6
            // before the spell and the MagicAir clip.
            self.StopCoroutine(self.func[4]);
            self.floating = false;
            self.jumpAir = true;
            self.jumpSpeed = 0.6f;
            self.StartCoroutine(self.magicLogic.FireExp());
            self.thisAnimation.Play("MagicAir");
          }
        else if (self.spLogic.sp >= self.spLogic.fireExpSp)
          if (!self.magicLogic.isFireRain)
            if (self.skill13Lv > 1) {
              self.StopCoroutine(self.func[4]);
              self.floating = false;
              self.jumpAir = true;
              self.jumpSpeed = 0.6f;
              self.magicLogic.FireRain();
              self.thisAnimation.Play("MagicAir");
            } else
              self.StartCoroutine("MagicRushFire");
          else
            self.StartCoroutine("MagicRushFire");
        else {
          self.StopCoroutine(self.func[4]);
          self.floating = false;
          self.jumpAir = true;
          self.jumpSpeed = 0.6f;
          self.magicLogic.FireRain();
          self.thisAnimation.Play("MagicAir");
        }
        YieldDefault(1);
        return false;
      case 3:
        // An ice hold of at least three quarters of MagicAirR, with skill14Lv above 1 and sp at or
        // above iceStoneSp, raises the barrier early and never reaches state 6.
        if (self.holdTime >= self.thisAnimation["MagicAirR"].length * 0.75f && self.skill14Lv > 1 && self.spLogic.sp >= self.spLogic.iceStoneSp) {
          self.magicLogic.IceBarrier();
          // barrierMode is read right after IceBarrier. When it is set, gravity drops to 10 for
          // 0.27 s, rises to 140 for 0.15 s, and then settles at 170.
          if (self.barrierMode) {
            self.jumpAir = true;
            self.jumpSpeed = 0.6f;
            self.gravity = 10;
            return Yield(4, new WaitForSeconds(0.27f));
          }
          return false;
        }
        // Otherwise the rest of the clip is waited out, so states 3 and 6 together span the full
        // MagicAirR length.
        return Yield(6, new WaitForSeconds(self.thisAnimation["MagicAirR"].length * 0.25f));
      case 4:
        self.gravity = 140;
        return Yield(5, new WaitForSeconds(0.15f));
      case 5:
        self.gravity = 170;
        return false;
      case 6:
        self.StopCoroutine(self.func[4]);
        self.floating = false;
        // After the full clip, a hold shorter than MagicAirR starts IceStone, and a hold at least
        // that long raises IceBarrier.
        if (self.holdTime < self.thisAnimation["MagicAirR"].length)
          self.StartCoroutine(self.magicLogic.IceStone());
        else if (self.holdTime >= self.thisAnimation["MagicAirR"].length)
          self.magicLogic.IceBarrier();
        self.thisAnimation.Play("MagicAir");
        // Without a barrier, jumpAir is set and the cast ends. With one, the same 10, 140, 170
        // gravity ramp as states 4 and 5 follows.
        if (!self.barrierMode) {
          self.jumpAir = true;
          self.jumpSpeed = 0.6f;
          YieldDefault(1);
          return false;
        }
        self.jumpAir = true;
        self.jumpSpeed = 0.6f;
        self.gravity = 10;
        return Yield(7, new WaitForSeconds(0.27f));
      case 7:
        self.gravity = 140;
        return Yield(8, new WaitForSeconds(0.15f));
      case 8:
        self.gravity = 170;
        YieldDefault(1);
        return false;
      case 9:
        // Electric compares sp with fireExpSp. A hold of at least the MagicAirR length also sets
        // rushKeep before MagicRushElectric starts.
        if (!(self.spLogic.sp < self.spLogic.fireExpSp)) {
          if (!(self.holdTime < self.thisAnimation["MagicAirR"].length))
            self.rushKeep = true;
          self.StartCoroutine("MagicRushElectric");
        } else {
          // Without enough sp, the float is dropped, jumpAir is set and Thunder is cast with the
          // MagicAir clip.
          self.StopCoroutine(self.func[4]);
          self.floating = false;
          self.jumpAir = true;
          self.jumpSpeed = 0.6f;
          if (!(self.holdTime >= self.thisAnimation["Magic02r"].length / 0.8f))
            self.magicLogic.Thunder();
          else if (!(self.holdTime < self.thisAnimation["Magic02r"].length / 0.8f))
            self.magicLogic.Thunder();
          self.thisAnimation.Play("MagicAir");
        }
        YieldDefault(1);
        return false;
      }

      return false;
    }
  }

  internal PlayerCtrl_Touch self;

  public MagicRushGenerator(PlayerCtrl_Touch self_) {
    self = self_;
  }

  public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
    return new MagicRushGenerator.AirMagicEnumerator(self);
  }
}

[Serializable]
internal sealed partial class bkd : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
  internal PlayerCtrl_Touch self;

  public bkd(PlayerCtrl_Touch self_) {
    self = self_;
  }

  /// <summary>
  /// Hands the stored player to a new bke on each GetEnumerator call, so each enumeration gets its
  /// own state.
  /// </summary>
  public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
    return new bkd.bke(self);
  }
}
}
