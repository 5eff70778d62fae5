/*
 * Runs the player's dodge strike, its falling variant, three brief slow-motion flourishes and a
 * charged magic cast, all as coroutines. Dodge and DodgeFall sweep a sphere toward the facing side
 * and message every collider hit with flip, damage and stage calls. They also grant orbs and
 * experience, then after 0.2 s run a second cast and may save a trophy from the combined hit
 * count. The SlowSuper coroutines darken the scene, raise slowMotion for a short window while the
 * camera moves in, then undo it. MagicAtk02 resets combo state, plays a slowed cast and chooses a
 * Fire, Ice or Electric spell from gl.skillType and holdTime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class PlayerCtrl_Touch : MonoBehaviour
{
    // Field block moved here from PlayerCtrl_Touch.Charge.cs: it repeats PlayerCtrl_Touch.cs.
    public string atlasName;

    /// <summary>
    /// When set, the Ice branch of MagicAtk02 skips the Magic01 animation and the wait-then-idle
    /// return on the ground.
    /// </summary>
    public bool barrierMode;

    public GameLogic gl;

    private CameraCtrl cameraCtrl;

    private ExpLogic eL;

    /// <summary>
    /// Dodge sweeps use a sphere radius of atkRange * 1.5, so a value of 0.2 gives 0.3.
    /// </summary>
    public float atkRange;

    public float atkDist;

    public float atkPointX;

    /// <summary>
    /// Only colliders on layers in this mask are returned by the dodge sphere casts.
    /// </summary>
    public LayerMask hitMask;

    public MovePad movePad;

    public float atkCurTime;

    /// <summary>
    /// MagicAtk02 compares this against fractions of the slowed Magic02r duration to choose between
    /// the short and long spell.
    /// </summary>
    public float holdTime;

    private Transform thisTransform;

    public SmoothMoves.BoneAnimation thisAnimation;

    public Transform thisAnimTrans;

    public bool isGround;

    public bool autoCombo;

    public bool autoComboUp;

    public bool autoComboDown;

    /// <summary>
    /// Raised only inside the SlowSuper coroutines, for between 0.11 s and 0.18 s of WaitForSeconds
    /// time.
    /// </summary>
    [HideInInspector]
    public bool slowMotion;

    private MagicLogic magicLogic;

    private DarkBG darkBG;

    /// <summary>
    /// When true, MagicAtk02 plays Magic01Keep and does not wait for Magic01 and return to idle.
    /// </summary>
    public bool thunderKeep;

    private SpLogic spLogic;

    public int weaponState;

    private float putTime;

    /// <summary>
    /// MagicAtk02 resets this to 5, weaponState to 0 and putTime to 0 when a cast starts.
    /// </summary>
    public float putWeaponTime;

    /// <summary>
    /// Overwritten by each dodge sweep; the charge hit count and the damage loops both read the
    /// latest result.
    /// </summary>
    private RaycastHit[] hits;
    private RaycastHit hitFloat;
    private RaycastHit hit;
    /// <summary>
    /// Dodge damage is atkPower / 2 in integer division, so 7 sends 3 and 1 sends 0.
    /// </summary>
    private int atkPower;

    private bool canHitBonus;

    /// <summary>
    /// First-sweep hit count during a charge; the second count is cleared in Dodge and read after
    /// the follow-up cast.
    /// </summary>
    private int chargeCast01HitsNum;
    private int chargeCast02HitsNum;
    /// <summary>
    /// Once this is 1 the charge trophy is neither saved nor shown again.
    /// </summary>
    private int chargeTrophy;

    private bool canSlowMotion;

    /// <summary>
    /// While true, SlowSuper01 leaves the dark background and dark objects in place at its end.
    /// </summary>
    private bool isSuperCombo;

    public int skill03Lv;
    /// <summary>
    /// The early Ice barrier in MagicAtk02 needs this above 1.
    /// </summary>
    public int skill14Lv;
    /// <summary>
    /// Mirrors the sweep by facing: positive localScale.x casts right from an origin shifted 0.05
    /// left, otherwise left from one shifted 0.05 right, each over a distance of 0.3.
    /// </summary>
    public IEnumerator Dodge(){
        if (thisAnimTrans.localScale.x > 0) {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.right, 0.3f, hitMask.value);
            if (Physics.SphereCast(thisTransform.position + new Vector3(-0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.right, out hitFloat, 0.3f, hitMask.value)) {
            	if (!isGround && hitFloat.collider != null) {}
            }
        }
        else {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.left, 0.3f, hitMask.value);
            if (Physics.SphereCast(thisTransform.position + new Vector3(0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.left, out hitFloat, 0.3f, hitMask.value)) {
            	if (!isGround && hitFloat.collider != null) {}
            }
        }
        // Hits are counted for the trophy only while a charge animation plays; both counts are
        // cleared first so an earlier charge does not carry over.
        if (thisAnimation.IsPlaying("ComboCharge") || thisAnimation.IsPlaying("ComboChargeBuffer")) {
            chargeCast01HitsNum = 0;
            chargeCast02HitsNum = 0;
            chargeCast01HitsNum = hits.Length;
        }
        // The ground and air loops differ only in which HP message they send.
        if (isGround) {
            for (var i = 0; i < hits.Length; i++) {
                hit = hits[i];
                // Screen shake and camera zoom fire once per sweep, on the first element of hits,
                // and only when that collider is not on layer 15.
                if (i == 0 && hit.collider.gameObject.layer != 15) {
                    Shake();
                    cameraCtrl.Zoom();
                }
                // DontRequireReceiver lets colliders without a matching handler ignore the message
                // instead of logging an error.
                if (thisAnimTrans.localScale.x > 0) hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                else hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ProcessHp", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                // One orb per collider hit, so a sweep that touches three colliders grants three.
                IncreaseOrb();
                // Experience is skipped for layers 15 and 28 and stops once eL.playerLevel reaches
                // eL.limitLevel.
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) IncreaseExp();
            }
        }
        if (!isGround) {
            for (var i2 = 0; i2 < hits.Length; i2++) {
                hit = hits[i2];
                if (i2 == 0 && hit.collider.gameObject.layer != 15) {
                    Shake();
                    cameraCtrl.Zoom();
                }
                if (thisAnimTrans.localScale.x > 0) hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                else hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ProcessHpAir", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                IncreaseOrb();
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) IncreaseExp();
            }
        }
        // The follow-up cast runs 0.2 s after the first sweep.
        yield return new WaitForSeconds(0.2f);
        ChargeCast02();
        // The trophy needs at least 3 hits across both casts, for example 2 in the first sweep and
        // 1 in the second; ES2.Save keeps the flag under "ChargeTrophy".
        if (thisAnimation.IsPlaying("ComboCharge") || thisAnimation.IsPlaying("ComboChargeBuffer")) {
            int chargeNum = chargeCast01HitsNum + chargeCast02HitsNum;
            if (chargeNum >= 3 && chargeTrophy != 1) {
                chargeTrophy = 1;
                ES2.Save(1, "ChargeTrophy");
                gl.ShowTrophyHint(26);
            }
        }
    }
    
    /// <summary>
    /// Same flow as Dodge, except that grounded hits receive ProcessHpFall and the follow-up is
    /// ChargeCastFall02.
    /// </summary>
    public IEnumerator DodgeFall(){
        if (thisAnimTrans.localScale.x > 0) {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(-0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.right, 0.3f, hitMask.value);
            if (Physics.SphereCast(thisTransform.position + new Vector3(-0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.right, out hitFloat, 0.3f, hitMask.value)) {
                if (!isGround && hitFloat.collider != null) {}
            }
        }
        else {
            hits = Physics.SphereCastAll(thisTransform.position + new Vector3(0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.left, 0.3f, hitMask.value);
            if (Physics.SphereCast(thisTransform.position + new Vector3(0.05f,0.08f, 0.005f), atkRange * 1.5f, Vector3.left, out hitFloat, 0.3f, hitMask.value)) {
                if (!isGround && hitFloat.collider != null) {}
            }
        }
        if (thisAnimation.IsPlaying("ComboCharge") || thisAnimation.IsPlaying("ComboChargeBuffer")) {
            chargeCast01HitsNum = 0;
            chargeCast02HitsNum = 0;
            chargeCast01HitsNum = hits.Length;
        }
        if (isGround) {
            for (var i = 0; i < hits.Length; i++) {
                hit = hits[i];
                if (i == 0 && hit.collider.gameObject.layer != 15) {
                    Shake();
                    cameraCtrl.Zoom();
                }
                if (thisAnimTrans.localScale.x > 0) hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                else hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ProcessHpFall", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                IncreaseOrb();
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) IncreaseExp();
            }
        }
        if (!isGround) {
            for (var i2 = 0; i2 < hits.Length; i2++) {
                hit = hits[i2];
                if (i2 == 0 && hit.collider.gameObject.layer != 15) {
                    Shake();
                    cameraCtrl.Zoom();
                }
                if (thisAnimTrans.localScale.x > 0) hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                else hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ProcessHpAir", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("StageAtk", atkPower / 2, SendMessageOptions.DontRequireReceiver);
                IncreaseOrb();
                if (hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 28 && eL.playerLevel < eL.limitLevel) IncreaseExp();
            }
        }
        yield return new WaitForSeconds(0.2f);
        ChargeCastFall02();
        if (thisAnimation.IsPlaying("ComboCharge") || thisAnimation.IsPlaying("ComboChargeBuffer")) {
            int chargeNum = chargeCast01HitsNum + chargeCast02HitsNum;
            if (chargeNum >= 3 && chargeTrophy != 1) {
                chargeTrophy = 1;
                ES2.Save(1, "ChargeTrophy");
                gl.ShowTrophyHint(26);
            }
        }
    }
    
    /// <summary>
    /// Timeline: darken, wait 0.05 s, set slowMotion and zoom in, wait 0.11 s, play the exit sound,
    /// wait 0.02 s, then clear slowMotion.
    /// </summary>
    public IEnumerator SlowSuper01(){
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.11f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        // A super combo keeps the scene dark, so only the camera is restored here.
        if (!isSuperCombo) {
            darkBG.Recover();
            darkBG.changeSpeed = 4;
            gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        }
        // CameraOut is a coroutine, so it is started on this component rather than called
        // directly.
        StartCoroutine(cameraCtrl.CameraOut());
    }
    
    /// <summary>
    /// Blocks pad input and removes the ice summon before the flourish, then shows the dead panel
    /// 1.4 s after the camera starts to pull out.
    /// </summary>
    public IEnumerator SlowSuper02(){
        movePad.CtrlFalse();
        // StopCoroutine by name only stops coroutines that were started with the string overload.
        StopCoroutine("SuperIceTime");
        IceGodDespawn();
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.12f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        StartCoroutine(cameraCtrl.CameraOut());
        yield return new WaitForSeconds(1.4f);
        gl.gameObject.SendMessage("ShowDeadPanel", SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Like SlowSuper02 but with a 0.18 s slow window; it ends SuperIceTime without despawning and
    /// always restores the background.
    /// </summary>
    public IEnumerator SlowSuper03(){
        StopCoroutine("SuperIceTime");
        AudioController.Play("SlowIn");
        darkBG.changeSpeed = 7;
        darkBG.FadeIn();
        gl.gameObject.SendMessage("DarkObjectIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.05f);
        slowMotion = true;
        cameraCtrl.CameraIn();
        yield return new WaitForSeconds(0.18f);
        AudioController.Play("SlowOut");
        yield return new WaitForSeconds(0.02f);
        slowMotion = false;
        darkBG.Recover();
        darkBG.changeSpeed = 4;
        gl.gameObject.SendMessage("DarkObjectOut", SendMessageOptions.DontRequireReceiver);
        StartCoroutine(cameraCtrl.CameraOut());
    }
    
    /// <summary>
    /// Starting a cast cancels the combo, dodge and put-weapon coroutines by name so their
    /// animations cannot override the cast.
    /// </summary>
    public IEnumerator MagicAtk02(){
        SetMagicPower();
        AtkFlip();
        autoCombo = false;
        autoComboUp = false;
        autoComboDown = false;
        atkCurTime = 0;
        SetAtkPower();
        thisAnimation.RestoreBoneTexture("Head");
        StopCoroutine("Combo01");
        StopCoroutine("Combo02");
        StopCoroutine("Combo03");
        StopCoroutine("Combo04");
        StopCoroutine("Dodge");
        StopCoroutine("PutWeapon");
        thisAnimation.Stop("PutWeapon");
        WeaponBack();
        putWeaponTime = 5;
        weaponState = 0;
        thisAnimation.SwapBoneTexture("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
        putTime = 0;
        bool moveKey;
		// The player counts as moving if the pad is touched off centre, the horizontal axis is
		// nonzero, or A or D is held.
		if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0 || Input.GetAxis("Horizontal") != 0 || Input.GetKey("a") || Input.GetKey("d")) moveKey = true;
		else moveKey = false;
		// At speed 0.8 the real cast time is length / 0.8; for a 1.2 s clip that is 1.5 s, so the
		// first wait is 0.9 s.
		thisAnimation["Magic02r"].speed = 0.8f;
		if (!isGround) thisAnimation.Play("MagicAirR");
		else thisAnimation.Play("Magic02r");
        yield return new WaitForSeconds(thisAnimation["Magic02r"].length / 0.8f * 0.6f);
        // With Ice, a hold of at least 60% of the cast, skill14Lv above 1 and enough SP, the
        // barrier fires early and the remaining 40% wait is skipped.
        if (gl.skillType == "Ice" && holdTime >= thisAnimation["Magic02r"].length / 0.8f * 0.6f && skill14Lv > 1 && spLogic.sp >= spLogic.iceStoneSp) {
            magicLogic.IceBarrier();
        }
        else {
            // Waiting the other 40% makes the total equal to the full slowed cast time before
            // holdTime is compared with it.
            yield return new WaitForSeconds(thisAnimation["Magic02r"].length / 0.8f * 0.4f);
            if (gl.skillType == "Fire") {
                // A short hold casts FireExp; a full hold starts FireRain unless one is already
                // active, in which case it falls back to FireExp.
                if (holdTime < thisAnimation["Magic02r"].length / 0.8f) StartCoroutine(magicLogic.FireExp());
                else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f) {
                	if (!magicLogic.isFireRain) magicLogic.FireRain();
                	else StartCoroutine(magicLogic.FireExp());
                }
                if (!isGround) {
                    if (thunderKeep) thisAnimation.Play("Magic01Keep");
                    else if (!thunderKeep) thisAnimation.Play("MagicAir");
                }
                else {
                    if (thunderKeep) thisAnimation.Play("Magic01Keep");
                    else if (!thunderKeep) thisAnimation.Play("Magic01");
                }
                // Without a held effect, the cast returns to idle after one Magic01 length.
                if (!thunderKeep) {
                	yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                	thisAnimation.Play("Combo01toIdle");
                }
            }
            else if (gl.skillType == "Ice") {
                // A short hold casts IceStone, while a full hold casts IceBarrier.
                if (holdTime < thisAnimation["Magic02r"].length / 0.8f) StartCoroutine(magicLogic.IceStone());
                else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f) magicLogic.IceBarrier();
                if (!isGround) {
                    if (thunderKeep) thisAnimation.Play("Magic01Keep");
                    else if (!thunderKeep) thisAnimation.Play("MagicAir");
                }
                else {
                    if (thunderKeep) thisAnimation.Play("Magic01Keep");
                    else if (!thunderKeep && !barrierMode) thisAnimation.Play("Magic01");
                }
                if (!thunderKeep && !barrierMode) {
                	yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                	thisAnimation.Play("Combo01toIdle");
                }
            }
            else if (gl.skillType == "Electric") {
                // Electric with SP of at least fireExpSp dashes with MagicRushG when moving;
                // without that SP it always casts a single Thunder.
                if (holdTime < thisAnimation["Magic02r"].length / 0.8f) {
                    if (spLogic.sp >= spLogic.fireExpSp) {
                        if (moveKey) StartCoroutine("MagicRushG");
                        else {
                            magicLogic.Thunder();
                            thisAnimation.Play("Magic01");
                            yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                            thisAnimation.Play("Combo01toIdle");
                        }
                    }
                    else {
                        magicLogic.Thunder();
                        thisAnimation.Play("Magic01");
                        yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                        thisAnimation.Play("Combo01toIdle");
                    }
                }
                else if (holdTime >= thisAnimation["Magic02r"].length / 0.8f) {
                    // On a full hold with SP and no movement, ThunderKeep is cast instead of a
                    // single Thunder.
                    if (spLogic.sp >= spLogic.fireExpSp) {
                        if (moveKey) StartCoroutine("MagicRushG");
                        else magicLogic.ThunderKeep();
                    }
                    else {
                        magicLogic.Thunder();
                        thisAnimation.Play("Magic01");
                        yield return new WaitForSeconds(thisAnimation["Magic01"].length);
                        thisAnimation.Play("Combo01toIdle");
                    }
                }
                // If thunderKeep is set by this point, the keep animation replaces whatever was
                // playing.
                if (thunderKeep) thisAnimation.Play("Magic01Keep");
            }
        }
    }
}
