/*
 * Places and hides the on-screen controls of a Unity HUD, choosing a hand-tuned layout from the
 * screen ratio string and stage name held on the scene's GameLogic component. Awake finds
 * GameLogic by tag and looks up the child transforms that the inspector does not supply. Start
 * then applies the layout, waits one frame, and saves the layout heights of five controls: move
 * pad, attack, jump, dodge and skill. When the static WeaponsAttr.hideUi flag is set, Start pushes
 * the HUD elements to y = -1000. HideButton sends those five controls to -1000, and ResetUI lays
 * the HUD out again and puts them back at their saved heights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One MonoBehaviour holds every HUD transform. The public fields are wired in the inspector,
/// except dodgeButtonTrans, skillButtonTrans, moneyTrans, moneyTextTrans and quitPanelTrans, which
/// Awake overwrites with lookups. Every later method reads these fields without a null check, so a
/// missing reference throws there.
/// </summary>
[Serializable]
public class UniversalUI : MonoBehaviour
{
    public Camera uiCam;
    public Transform mainTrans;
    public Transform moneyTrans;
    public Transform moneyTextTrans;
    public Transform movePadTrans;
    public Transform buttonTrans;
    public Transform buttonRootTrans;
    public Transform pickRootTrans;
    public Transform hitsTrans;
    public Transform atkButtonTrans;
    public Transform jumpButtonTrans;
    public Transform dodgeButtonTrans;
    public Transform skillButtonTrans;
    public Transform switchSkillButtonTrans;
    public Transform quickItemButtonTrans;
    public Transform itemPanelTrans;
    public Transform itemButtonTrans;
    public Transform quitCancelButtonTrans;
    public Transform quitConfirmButtonTrans;
    public Transform quitTextTrans;
    public Transform quitPanelTrans;
    public Transform quitButtonTrans;
    public Transform returnButtonTrans;

    /// <summary>
    /// Found in Awake and read for screenRatio and stageName by both layout passes, so Awake must
    /// have run before Start or ResetUI.
    /// </summary>
    private GameLogic gameLogic;
    /// <summary>
    /// Y positions saved once in Start, after the layout pass and the one-frame wait. They hold the
    /// per-ratio and per-stage heights, and ResetUI uses them to undo the -1000 that HideButton
    /// writes. They stay 0 until Start has passed its yield.
    /// </summary>
    private float movePadY;
    private float atkBtnY;
    private float jumpBtnY;
    private float dodgeBtnY;
    private float skillBtnY;

    /// <summary>
    /// Clears the references it lists, including gameLogic. Any method that runs on this component
    /// after this point and reads one of them will throw. Fields not listed here, such as
    /// buttonRootTrans and the attack and jump buttons, keep their references.
    /// </summary>
    public virtual void OnDestroy()
    {
        uiCam = null;
        mainTrans = null;
        movePadTrans = null;
        buttonTrans = null;
        hitsTrans = null;
        switchSkillButtonTrans = null;
        itemPanelTrans = null;
        itemButtonTrans = null;
        quitCancelButtonTrans = null;
        quitConfirmButtonTrans = null;
        quitTextTrans = null;
        quitButtonTrans = null;
        returnButtonTrans = null;
        gameLogic = null;
    }

    // Use this for initialization
    public virtual void Awake()
    {
        // Throws if no object carries the GameLogic tag. The as-cast leaves gameLogic null if that
        // object has no GameLogic component, and Start then throws on its first read of
        // screenRatio.
        gameLogic = GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic)) as GameLogic;
        // Transform.Find matches direct children by exact name and returns null when none matches.
        // If the dodge or skill child is renamed, Start fails when it saves their heights.
        dodgeButtonTrans = buttonRootTrans.Find("Dodge Button");
        skillButtonTrans = buttonRootTrans.Find("Skill01 Button");
        // The money icon and money text are found under mainTrans, so they move with the mainTrans
        // offsets set by each ratio branch. They are hidden only through the hideUi path, never by
        // HideButton.
        moneyTrans = mainTrans.Find("Money");
        moneyTextTrans = mainTrans.Find("MoneyText");
        // The quit panel is taken to be the direct parent of the quit text. This relies on the
        // scene hierarchy, and any reparenting changes which object gets the scale below.
        quitPanelTrans = quitTextTrans.parent;
        // The quit panel scale is set here once for every ratio, and no later branch rewrites it.
        // The branches adjust only the cancel, confirm and text children inside the panel.
        quitPanelTrans.localScale = new Vector3(302.8353f, 262.6056f, 280.8445f);
    }


    /// <summary>
    /// Returning IEnumerator makes Unity run Start as a coroutine. Everything before the yield runs
    /// on the first frame, and the height capture runs one frame later.
    /// </summary>
    public virtual IEnumerator Start()
    {
        // Ratios are compared as exact strings. A value not matching one of the four literals
        // applies no layout, leaving the scene's authored positions, and those are what get saved
        // as heights. All four branches set the UI camera's orthographic size to 1.
        if (gameLogic.screenRatio == "16/9")
        {
            uiCam.orthographicSize = 1f;
            // Only x and y are replaced and z is kept. The 16/9, 19.5/9 and 3/2 branches mostly
            // preserve z this way, while the 4/3 branch writes explicit z values.
            mainTrans.localPosition = new Vector3(-470.4108f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            buttonTrans.localPosition = new Vector3(365.3146f, -112.6765f, buttonTrans.localPosition.z);
            // Only x moves here and the current y is kept. This matters because these two buttons
            // are not among the five controls whose heights are saved.
            switchSkillButtonTrans.localPosition = new Vector3(-0.668f, switchSkillButtonTrans.localPosition.y,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.147f, quickItemButtonTrans.localPosition.y,
                quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(1f, 1f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(303.9188f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4215518f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.7436202f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.1472587f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            // For the return button only the height is set, and its x comes from the scene.
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.0223245f,
                returnButtonTrans.localPosition.z);
            // The stage names are exact-match literals. Pig moves the jump button into the slot
            // that Ride and SeaFloor give the attack button, both at (0.727, -0.21). Any other
            // stage leaves both buttons where the scene put them.
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                // Skee is the only stage that rescales the attack and jump buttons, and it does so
                // only in the 16/9, 19.5/9 and 3/2 branches.
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "19.5/9")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-524f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            // This sets the move pad height to -4.27, which is the value Start later saves in
            // movePadY for this ratio.
            movePadTrans.localPosition = new Vector3(0.54f, -4.27f, movePadTrans.localPosition.z);
            buttonTrans.localPosition = new Vector3(417f, -112.6765f, buttonTrans.localPosition.z);
            buttonRootTrans.localPosition = new Vector3(-0.474f, -0.005f, 0f);
            itemButtonTrans.localPosition = new Vector3(0.468f, 1.156f, 0f);
            pickRootTrans.localPosition = new Vector3(-0.422f, 0.012f, pickRootTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(-0.668f, -0.362f, switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.147f, -0.352f, quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(1f, 1f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(303.9188f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4215518f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.7436202f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.1472587f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.0223245f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "3/2")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-381.6931f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            buttonTrans.localPosition = new Vector3(277.8774f, -112.6765f, buttonTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(-0.6843988f, switchSkillButtonTrans.localPosition.y,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.2373987f, quickItemButtonTrans.localPosition.y,
                quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(0.91f, 0.91f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(262.5542f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4748353f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.6903379f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.09397633f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.1349037f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "4/3")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-340.3f, 261.666f, 0f);
            mainTrans.localScale = new Vector3(73.88327f, 73.88327f, 73.88327f);
            movePadTrans.localScale = new Vector3(2.758f, 2.758f, 2.758f);
            movePadTrans.localPosition = new Vector3(0.27f, -6.31f, 0f);
            buttonTrans.localScale = new Vector3(220.6695f, 220.6695f, 220.6695f);
            buttonTrans.localPosition = new Vector3(265, -179.3221f, 0f);
            buttonRootTrans.localPosition = new Vector3(-0.333f, 0.11f, 0f);
            buttonRootTrans.localScale = new Vector3(0.92f, 0.92f, 0.92f);
            pickRootTrans.localPosition = new Vector3(-0.286f, 0.091f, 0f);
            switchSkillButtonTrans.localPosition = new Vector3(-0.498f, -0.309f, 0f);
            quickItemButtonTrans.localPosition = new Vector3(-1.849f, -0.309f, 0f);
            itemButtonTrans.localPosition = new Vector3(0.493f, 2.058f, 0f);
            hitsTrans.localScale = new Vector3(1.279041f, 1.279041f, 1.279041f);
            hitsTrans.localPosition = new Vector3(-0.14f, 1.33921f, -0.016621f);
            itemPanelTrans.localScale = new Vector3(0.6876603f, 0.6876603f, 0.6876603f);
            itemPanelTrans.localPosition = new Vector3(210, -25.94566f, -123.4806f);
            quitCancelButtonTrans.localScale = new Vector3(0.5899677f, 0.6803471f, 0.5899677f);
            quitConfirmButtonTrans.localScale = new Vector3(0.5899677f, 0.6803471f, 0.5899677f);
            quitTextTrans.localScale = new Vector3(0.2234973f, 0.2577358f, 0.2234973f);
            quitTextTrans.localPosition = new Vector3(0.15f, 0.01f, -0.2875373f);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.05890524f,
                returnButtonTrans.localPosition.z);
            // In 4/3 the stage slots sit at y -0.251, so Start saves atkBtnY = -0.251 for Ride and
            // SeaFloor and jumpBtnY = -0.251 for Pig and Skee.
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.74f, -0.251f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
            {
                atkButtonTrans.localPosition = new Vector3(0.74f, -0.251f, 0f);
            }
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.79f, -0.251f, 0f);
                jumpButtonTrans.localPosition = new Vector3(0.235f, -0.251f, 0f);
            }
        }

        // Waits one frame before saving heights, so the saved values are those present after the
        // layout pass and one frame of updates.
        yield return null;

        // Saves the heights for the five controls that HideButton hides and ResetUI restores.
        // Worked example: at 16/9 on Pig, jump was just set to y -0.21, so jumpBtnY = -0.21.
        movePadY = movePadTrans.localPosition.y;
        atkBtnY = atkButtonTrans.localPosition.y;
        jumpBtnY = jumpButtonTrans.localPosition.y;
        dodgeBtnY = dodgeButtonTrans.localPosition.y;
        skillBtnY = skillButtonTrans.localPosition.y;

        // hideUi is static state on WeaponsAttr, read here once at startup and again in ResetUI.
        // Heights are saved before this point, so a HUD that starts hidden still has its real
        // heights on record.
        if (WeaponsAttr.hideUi)
        {
            // Hiding moves each element to local y = -1000 and keeps x and z. Nothing is disabled,
            // so the objects stay active where they were placed.
            movePadTrans.localPosition = new Vector3(movePadTrans.localPosition.x, -1000, movePadTrans.localPosition.z);
            atkButtonTrans.localPosition = new Vector3(atkButtonTrans.localPosition.x, -1000,
                atkButtonTrans.localPosition.z);
            jumpButtonTrans.localPosition = new Vector3(jumpButtonTrans.localPosition.x, -1000,
                jumpButtonTrans.localPosition.z);
            dodgeButtonTrans.localPosition = new Vector3(dodgeButtonTrans.localPosition.x, -1000,
                dodgeButtonTrans.localPosition.z);
            skillButtonTrans.localPosition = new Vector3(skillButtonTrans.localPosition.x, -1000,
                skillButtonTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(switchSkillButtonTrans.localPosition.x, -1000,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(quickItemButtonTrans.localPosition.x, -1000,
                quickItemButtonTrans.localPosition.z);
            itemButtonTrans.localPosition = new Vector3(itemButtonTrans.localPosition.x, -1000,
                itemButtonTrans.localPosition.z);
            // Besides the five controls, the hideUi path also moves the switch-skill, quick-item,
            // item and pick-root controls and the money display, none of which HideButton touches.
            pickRootTrans.localPosition = new Vector3(pickRootTrans.localPosition.x, -1000,
                pickRootTrans.localPosition.z);
            moneyTrans.localPosition = new Vector3(moneyTrans.localPosition.x, -1000, moneyTrans.localPosition.z);
            moneyTextTrans.localPosition = new Vector3(moneyTextTrans.localPosition.x, -1000,
                moneyTextTrans.localPosition.z);
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    /// <summary>
    /// Applies the same per-ratio and per-stage layout as Start, without waiting a frame. It then
    /// sets the five saved heights, so it should be called only after Start has passed its yield.
    /// Called earlier, the fields are still 0 and those controls land at y = 0.
    /// </summary>
    public virtual void ResetUI()
    {
        if (gameLogic.screenRatio == "16/9")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-470.4108f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            buttonTrans.localPosition = new Vector3(365.3146f, -112.6765f, buttonTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(-0.668f, switchSkillButtonTrans.localPosition.y,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.147f, quickItemButtonTrans.localPosition.y,
                quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(1f, 1f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(303.9188f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4215518f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.7436202f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.1472587f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.0223245f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "19.5/9")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-524f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            movePadTrans.localPosition = new Vector3(0.54f, -4.27f, movePadTrans.localPosition.z);
            buttonTrans.localPosition = new Vector3(417f, -112.6765f, buttonTrans.localPosition.z);
            buttonRootTrans.localPosition = new Vector3(-0.474f, -0.005f, 0f);
            itemButtonTrans.localPosition = new Vector3(0.468f, 1.156f, 0f);
            pickRootTrans.localPosition = new Vector3(-0.422f, 0.012f, pickRootTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(-0.668f, -0.362f, switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.147f, -0.352f, quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(1f, 1f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(303.9188f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4215518f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.7436202f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.1472587f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.0223245f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "3/2")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-381.6931f, 241.2688f, mainTrans.localPosition.z);
            mainTrans.localScale = new Vector3(98.85008f, 98.85008f, 98.85008f);
            buttonTrans.localPosition = new Vector3(277.8774f, -112.6765f, buttonTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(-0.6843988f, switchSkillButtonTrans.localPosition.y,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(-1.2373987f, quickItemButtonTrans.localPosition.y,
                quickItemButtonTrans.localPosition.z);
            itemPanelTrans.localScale = new Vector3(0.91f, 0.91f, itemPanelTrans.localScale.z);
            itemPanelTrans.localPosition = new Vector3(262.5542f, -43.32092f, itemPanelTrans.localPosition.z);
            quitCancelButtonTrans.localPosition = new Vector3(-0.4748353f, quitCancelButtonTrans.localPosition.y,
                quitCancelButtonTrans.localPosition.z);
            quitConfirmButtonTrans.localPosition = new Vector3(0.6903379f, quitConfirmButtonTrans.localPosition.y,
                quitConfirmButtonTrans.localPosition.z);
            quitTextTrans.localPosition = new Vector3(0.09397633f, quitTextTrans.localPosition.y,
                quitTextTrans.localPosition.z);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.1349037f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
                atkButtonTrans.localPosition = new Vector3(0.727f, -0.21f, 0f);
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.761f, -0.242f, 0f);
                atkButtonTrans.localScale = new Vector3(0.744f, 0.744f, 0.744f);
                jumpButtonTrans.localPosition = new Vector3(0.288f, -0.242f, 0f);
                jumpButtonTrans.localScale = new Vector3(0.813f, 0.813f, 0.813f);
            }
        }
        else if (gameLogic.screenRatio == "4/3")
        {
            uiCam.orthographicSize = 1f;
            mainTrans.localPosition = new Vector3(-340.3f, 261.666f, 0f);
            mainTrans.localScale = new Vector3(73.88327f, 73.88327f, 73.88327f);
            movePadTrans.localScale = new Vector3(2.758f, 2.758f, 2.758f);
            movePadTrans.localPosition = new Vector3(0.27f, -6.31f, 0f);
            buttonTrans.localScale = new Vector3(220.6695f, 220.6695f, 220.6695f);
            buttonTrans.localPosition = new Vector3(265, -179.3221f, 0f);
            buttonRootTrans.localPosition = new Vector3(-0.333f, 0.11f, 0f);
            buttonRootTrans.localScale = new Vector3(0.92f, 0.92f, 0.92f);
            pickRootTrans.localPosition = new Vector3(-0.286f, 0.091f, 0f);
            switchSkillButtonTrans.localPosition = new Vector3(-0.498f, -0.309f, 0f);
            quickItemButtonTrans.localPosition = new Vector3(-1.849f, -0.309f, 0f);
            itemButtonTrans.localPosition = new Vector3(0.493f, 2.058f, 0f);
            hitsTrans.localScale = new Vector3(1.279041f, 1.279041f, 1.279041f);
            hitsTrans.localPosition = new Vector3(-0.14f, 1.33921f, -0.016621f);
            itemPanelTrans.localScale = new Vector3(0.6876603f, 0.6876603f, 0.6876603f);
            itemPanelTrans.localPosition = new Vector3(210, -25.94566f, -123.4806f);
            quitCancelButtonTrans.localScale = new Vector3(0.5899677f, 0.6803471f, 0.5899677f);
            quitConfirmButtonTrans.localScale = new Vector3(0.5899677f, 0.6803471f, 0.5899677f);
            quitTextTrans.localScale = new Vector3(0.2234973f, 0.2577358f, 0.2234973f);
            quitTextTrans.localPosition = new Vector3(0.15f, 0.01f, -0.2875373f);
            returnButtonTrans.localPosition = new Vector3(returnButtonTrans.localPosition.x, 0.05890524f,
                returnButtonTrans.localPosition.z);
            if (gameLogic.stageName == "Pig")
                jumpButtonTrans.localPosition = new Vector3(0.74f, -0.251f, 0f);
            else if (gameLogic.stageName == "Ride" || gameLogic.stageName == "SeaFloor")
            {
                atkButtonTrans.localPosition = new Vector3(0.74f, -0.251f, 0f);
            }
            else if (gameLogic.stageName == "Skee")
            {
                atkButtonTrans.localPosition = new Vector3(0.79f, -0.251f, 0f);
                jumpButtonTrans.localPosition = new Vector3(0.235f, -0.251f, 0f);
            }
        }

        // Puts back the heights saved in Start, which cancels a HideButton call. Worked example:
        // jump at -1000 after HideButton is laid out at 16/9 Pig back to (0.727, -0.21) and then
        // set to jumpBtnY = -0.21. Switch-skill, quick-item, item and pick-root heights come only
        // from a ratio branch that writes y explicitly, not from saved values.
        movePadTrans.localPosition = new Vector3(movePadTrans.localPosition.x, movePadY,
            movePadTrans.localPosition.z);
        atkButtonTrans.localPosition =
            new Vector3(atkButtonTrans.localPosition.x, atkBtnY, atkButtonTrans.localPosition.z);
        jumpButtonTrans.localPosition = new Vector3(jumpButtonTrans.localPosition.x, jumpBtnY,
            jumpButtonTrans.localPosition.z);
        dodgeButtonTrans.localPosition = new Vector3(dodgeButtonTrans.localPosition.x, dodgeBtnY,
            dodgeButtonTrans.localPosition.z);
        skillButtonTrans.localPosition = new Vector3(skillButtonTrans.localPosition.x, skillBtnY,
            skillButtonTrans.localPosition.z);

        // With hideUi set, the restored controls are pushed straight back to y -1000. ResetUI can
        // only bring the HUD into view while that flag is false.
        if (WeaponsAttr.hideUi)
        {
            movePadTrans.localPosition = new Vector3(movePadTrans.localPosition.x, -1000, movePadTrans.localPosition.z);
            atkButtonTrans.localPosition = new Vector3(atkButtonTrans.localPosition.x, -1000,
                atkButtonTrans.localPosition.z);
            jumpButtonTrans.localPosition = new Vector3(jumpButtonTrans.localPosition.x, -1000,
                jumpButtonTrans.localPosition.z);
            dodgeButtonTrans.localPosition = new Vector3(dodgeButtonTrans.localPosition.x, -1000,
                dodgeButtonTrans.localPosition.z);
            skillButtonTrans.localPosition = new Vector3(skillButtonTrans.localPosition.x, -1000,
                skillButtonTrans.localPosition.z);
            switchSkillButtonTrans.localPosition = new Vector3(switchSkillButtonTrans.localPosition.x, -1000,
                switchSkillButtonTrans.localPosition.z);
            quickItemButtonTrans.localPosition = new Vector3(quickItemButtonTrans.localPosition.x, -1000,
                quickItemButtonTrans.localPosition.z);
            itemButtonTrans.localPosition = new Vector3(itemButtonTrans.localPosition.x, -1000,
                itemButtonTrans.localPosition.z);
            pickRootTrans.localPosition = new Vector3(pickRootTrans.localPosition.x, -1000,
                pickRootTrans.localPosition.z);
            moneyTrans.localPosition = new Vector3(moneyTrans.localPosition.x, -1000, moneyTrans.localPosition.z);
            moneyTextTrans.localPosition = new Vector3(moneyTextTrans.localPosition.x, -1000,
                moneyTextTrans.localPosition.z);
        }
    }

    /// <summary>
    /// Hides just the move pad and the attack, jump, dodge and skill buttons by moving them to y =
    /// -1000. These are the same five controls whose heights ResetUI restores, so ResetUI reverses
    /// this call. Other HUD elements and the money display are left in place.
    /// </summary>
    public virtual void HideButton()
    {
        movePadTrans.localPosition = new Vector3(movePadTrans.localPosition.x, -1000, movePadTrans.localPosition.z);
        atkButtonTrans.localPosition = new Vector3(atkButtonTrans.localPosition.x, -1000,
            atkButtonTrans.localPosition.z);
        jumpButtonTrans.localPosition = new Vector3(jumpButtonTrans.localPosition.x, -1000,
            jumpButtonTrans.localPosition.z);
        dodgeButtonTrans.localPosition = new Vector3(dodgeButtonTrans.localPosition.x, -1000,
            dodgeButtonTrans.localPosition.z);
        skillButtonTrans.localPosition = new Vector3(skillButtonTrans.localPosition.x, -1000,
            skillButtonTrans.localPosition.z);
    }

    public virtual void Main()
    {
    }
}
