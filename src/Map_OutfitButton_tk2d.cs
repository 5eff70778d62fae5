/*
 * Drives one outfit button on the map stats screen. Awake reads two saved integers per button
 * through ES2, "Outfit" and "Outfit_Old" followed by outfitIndex, creating either as 0 if absent,
 * and uses them to draw the button as locked (dark, half transparent, query text shown, not
 * tappable) or unlocked, with a shaking new-text label while the unlock has not been acknowledged.
 * Taps reach Down, Click and Up through tk2dUIItem events hooked in OnEnable and unhooked in
 * OnDisable. Each handler acts only while mapLogic.statsDrag is true, the sprite renderer is
 * enabled and canTap is set. Click records the choice in the shared statsRoot, moves the shared
 * selection marker onto this button and asks statsRoot for the matching outfit text.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Map_OutfitButton_tk2d : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shared with the other outfit buttons: its outfitIndex holds the current selection and its
    /// firstSelect flag controls the first re-tap of an already selected button.
    /// </summary>
    public Map_StatsRoot statsRoot;
    public UnityEngine.Transform selectTrans;
    public UnityEngine.Animation selectAnim;
    public tk2dSprite selectSprite;
    public tk2dSprite sprite;
    public UnityEngine.Renderer spriteRender;
    public UnityEngine.Renderer queryTextRender;
    public UnityEngine.Renderer newTextRender;
    public UnityEngine.Animation newTextAnim;
    /// <summary>
    /// Suffix for this button's save keys and selector for the statsRoot text method; index 0 skips
    /// the Outfit key and is always tappable.
    /// </summary>
    public int outfitIndex;
    /// <summary>
    /// Gate for all three tap handlers, set only in Awake.
    /// </summary>
    public bool canTap;
    private UnityEngine.Transform thisTrans;
    private tk2dUIItem uiItem;
    private MapLogic mapLogic;
    /// <summary>
    /// Only the value 1 counts as unlocked; any other saved value draws the locked look.
    /// </summary>
    public int outfit;
    /// <summary>
    /// Last acknowledged unlock state; when it differs from outfit, the new-text label is shown.
    /// </summary>
    public int outfit_Old;
    public virtual void OnDestroy()
    {
        sprite = null;
        spriteRender = null;
        uiItem = null;
        mapLogic = null;
    }

    public virtual void Awake()
    {
        thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
        // Requires an object tagged "GameLogic" carrying MapLogic; its statsDrag flag gates every
        // tap.
        mapLogic = (MapLogic)UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(
            typeof(MapLogic));
        uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
        // Keys are built by concatenation, so outfitIndex 3 reads "Outfit_Old3".
        if (!ES2.Exists(RuntimeServices.op_Addition("Outfit_Old", outfitIndex)))
        {
            ES2.Save<int>(0, RuntimeServices.op_Addition("Outfit_Old", outfitIndex));
            outfit_Old = 0;
        }
        else
        {
            outfit_Old = ES2.Load<int>(RuntimeServices.op_Addition(
                "Outfit_Old", outfitIndex));
        }

        // Index 0 never reads or writes an Outfit key and is treated as always available.
        if (outfitIndex != 0)
        {
            if (!ES2.Exists(RuntimeServices.op_Addition("Outfit", outfitIndex)))
            {
                ES2.Save<int>(0, RuntimeServices.op_Addition("Outfit", outfitIndex));
                outfit = 0;
                // The locked look is black at half alpha with the query text shown and the label
                // stopped.
                sprite.color = new UnityEngine.Color(0, 0, 0, 0.5f);
                queryTextRender.enabled = true;
                canTap = false;
                newTextRender.enabled = false;
                newTextAnim.Stop("NewTextShake");
            }
            else
            {
                outfit = ES2.Load<int>(RuntimeServices.op_Addition("Outfit", outfitIndex));
                if (outfit == 1)
                {
                    sprite.color = new UnityEngine.Color(1, 1, 1, 1);
                    queryTextRender.enabled = false;
                    canTap = true;
                    // Example: outfit 1 and outfit_Old 0 show the shaking label until Click saves
                    // outfit_Old as 1.
                    if (outfit_Old != outfit)
                    {
                        newTextRender.enabled = true;
                        newTextAnim.Play("NewTextShake");
                    }
                    else
                    {
                        newTextRender.enabled = false;
                        newTextAnim.Stop("NewTextShake");
                    }
                }
                else
                {
                    sprite.color = new UnityEngine.Color(0, 0, 0, 0.5f);
                    queryTextRender.enabled = true;
                    canTap = false;
                    newTextRender.enabled = false;
                    newTextAnim.Stop("NewTextShake");
                }
            }
        }
        else
        {
            canTap = true;
        }

        // If this button is the saved selection, the marker snaps to this button's x and y while
        // keeping its own z.
        if (statsRoot.outfitIndex == outfitIndex)
        {
            float posX = thisTrans.position.x;
            var selectPos = selectTrans.position;
            selectPos.x = posX;
            selectTrans.position = selectPos;
            float posY = thisTrans.position.y;
            UnityEngine.Vector3 selectPos2 = selectTrans.position;
            selectPos2.y = posY;
            selectTrans.position = selectPos2;
        }
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Number keys write an unlock flag of 1 for indexes 1, 2 and 4 to 12, with "0", "-" and "="
    /// mapping to 10, 11 and 12; buttons show the change only when Awake runs again.
    /// </summary>
    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown("1"))
            ES2.Save<int>(1, "Outfit1");
        if (UnityEngine.Input.GetKeyDown("2"))
            ES2.Save<int>(1, "Outfit2");
        if (UnityEngine.Input.GetKeyDown("4"))
            ES2.Save<int>(1, "Outfit4");
        if (UnityEngine.Input.GetKeyDown("5"))
            ES2.Save<int>(1, "Outfit5");
        if (UnityEngine.Input.GetKeyDown("6"))
            ES2.Save<int>(1, "Outfit6");
        if (UnityEngine.Input.GetKeyDown("7"))
            ES2.Save<int>(1, "Outfit7");
        if (UnityEngine.Input.GetKeyDown("8"))
            ES2.Save<int>(1, "Outfit8");
        if (UnityEngine.Input.GetKeyDown("9"))
            ES2.Save<int>(1, "Outfit9");
        if (UnityEngine.Input.GetKeyDown("0"))
            ES2.Save<int>(1, "Outfit10");
        if (UnityEngine.Input.GetKeyDown("-"))
            ES2.Save<int>(1, "Outfit11");
        if (UnityEngine.Input.GetKeyDown("="))
            ES2.Save<int>(1, "Outfit12");
    }

    public virtual void OnEnable()
    {
        // Subscribing here and removing the same handlers in OnDisable keeps one subscription per
        // enable.
        uiItem.OnDown += new System.Action(Down);
        uiItem.OnClick += new System.Action(Click);
        uiItem.OnUp += new System.Action(Up);
    }

    public virtual void OnDisable()
    {
        uiItem.OnDown -= new System.Action(Down);
        uiItem.OnClick -= new System.Action(Click);
        uiItem.OnUp -= new System.Action(Up);
    }

    public virtual void Down()
    {
        if (mapLogic.statsDrag && spriteRender.enabled && canTap)
        {
            // Pressed tint; Up restores full white.
            sprite.color = new UnityEngine.Color(0.7f, 0.7f, 0.7f, 1);
        }
    }

    public virtual void Click()
    {
        if (mapLogic.statsDrag && spriteRender.enabled && canTap)
        {
            // For a nonzero index canTap implies outfit is 1, so saving 1 makes both values match
            // and keeps the label off on later loads.
            if (outfit_Old != outfit)
            {
                ES2.Save<int>(1, RuntimeServices.op_Addition("Outfit_Old", outfitIndex));
                outfit_Old = 1;
                newTextRender.enabled = false;
                newTextAnim.Stop("NewTextShake");
            }

            // Selecting a different button updates the shared index, clears firstSelect and
            // restarts the marker shake at this button's position.
            if (statsRoot.outfitIndex != outfitIndex)
            {
                statsRoot.outfitIndex = outfitIndex;
                statsRoot.firstSelect = false;
                float posX = thisTrans.position.x;
                var selectPos = selectTrans.position;
                selectPos.x = posX;
                selectTrans.position = selectPos;
                float posY = thisTrans.position.y;
                UnityEngine.Vector3 selectPos2 = selectTrans.position;
                selectPos2.y = posY;
                selectTrans.position = selectPos2;
                selectAnim.Stop("SelectFade");
                selectAnim.Stop("SelectShake");
                selectAnim.Play("SelectShake");
            }
            else if (statsRoot.firstSelect)
            {
                // Re-tapping the already selected button moves and shakes the marker only while
                // firstSelect is still true; after that the marker is left alone.
                float posX2 = thisTrans.position.x;
                var selectPos3 = selectTrans.position;
                selectPos3.x = posX2;
                selectTrans.position = selectPos3;
                float posY2 = thisTrans.position.y;
                UnityEngine.Vector3 selectPos4 = selectTrans.position;
                selectPos4.y = posY2;
                selectTrans.position = selectPos4;
                selectAnim.Stop("SelectFade");
                selectAnim.Stop("SelectShake");
                selectAnim.Play("SelectShake");
                statsRoot.firstSelect = false;
            }

            // The marker sprite may have been faded elsewhere, so it is forced back to full alpha.
            if (selectSprite.color.a != 1)
            {
                int alpha = 1;
                UnityEngine.Color color = selectSprite.color;
                color.a = alpha;
                selectSprite.color = color;
            }

            // There is no case 3, matching the absence of index 3 in Update; an unlisted index
            // calls no text method.
            switch (outfitIndex)
            {
                case 0:
                    statsRoot.TypeOutfitText0();
                    break;
                case 1:
                    statsRoot.TypeOutfitText1();
                    break;
                case 2:
                    statsRoot.TypeOutfitText2();
                    break;
                case 4:
                    statsRoot.TypeOutfitText4();
                    break;
                case 5:
                    statsRoot.TypeOutfitText5();
                    break;
                case 6:
                    statsRoot.TypeOutfitText6();
                    break;
                case 7:
                    statsRoot.TypeOutfitText7();
                    break;
                case 8:
                    statsRoot.TypeOutfitText8();
                    break;
                case 9:
                    statsRoot.TypeOutfitText9();
                    break;
                case 10:
                    statsRoot.TypeOutfitText10();
                    break;
                case 11:
                    statsRoot.TypeOutfitText11();
                    break;
                case 12:
                    statsRoot.TypeOutfitText12();
                    break;
            }

            // Played on every accepted click, including re-taps that change nothing.
            AudioController.Play("Button2");
        }
    }

    public virtual void Up()
    {
        if (mapLogic.statsDrag && spriteRender.enabled && canTap)
        {
            sprite.color = new UnityEngine.Color(1, 1, 1, 1);
        }
    }

    public virtual void Main()
    {
    }
}
