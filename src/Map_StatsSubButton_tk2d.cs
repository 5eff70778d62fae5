/*
 * A press button for one stat that only responds while MapLogic's statsDrag flag is set. Awake
 * looks up MapLogic and this object's tk2dUIItem, and OnEnable and OnDisable hook and unhook the
 * Down, Click and Up handlers. A click shows the stat's text, and while the renderer is visible it
 * also subtracts a point and plays a sound.
 */
using System;
using UnityEngine;
[Serializable]
public class Map_StatsSubButton_tk2d : MonoBehaviour
{
    public tk2dSprite sprite01 = default(tk2dSprite);
    public Renderer spriteRender = default(Renderer);
    public Map_StatsRoot statsRoot = default(Map_StatsRoot);
    /// <summary>
    /// Must be exactly "Atk", "Def", "Magic" or "Dex"; any other value makes Click do nothing.
    /// </summary>
    public string statsMode = default(string);
    private tk2dUIItem uiItem = default(tk2dUIItem);
    private MapLogic mapLogic = default(MapLogic);

    public virtual void OnDestroy() 
    {
        sprite01 = default(tk2dSprite);
        spriteRender = default(Renderer);
        statsRoot = default(Map_StatsRoot);
        uiItem = default(tk2dUIItem);
        mapLogic = default(MapLogic);
    }

    public virtual void Awake()
    {
        // Awake must run before OnEnable, which uses uiItem. This line throws if no object carries
        // the "GameLogic" tag.
        mapLogic = (MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
        uiItem = (tk2dUIItem)GetComponent(typeof(tk2dUIItem));
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void OnEnable()
    {
        uiItem.OnDown += Down;
        uiItem.OnClick += Click;
        uiItem.OnUp += Up;
    }

    public virtual void OnDisable()
    {
        uiItem.OnDown -= Down;
        uiItem.OnClick -= Click;
        uiItem.OnUp -= Up;
    }

    public virtual void Down()
    {
        if (mapLogic.statsDrag && spriteRender.enabled) sprite01.color = new Color(0.7f, 0.7f, 0.7f, 1);
    }

    public virtual void Click()
    {
        if (mapLogic.statsDrag)
        {
            if (statsMode == "Atk") statsRoot.TypeText1();
            if (statsMode == "Def") statsRoot.TypeText2();
            if (statsMode == "Magic") statsRoot.TypeText3();
            if (statsMode == "Dex") statsRoot.TypeText4();
            // When the renderer is hidden, the text still changes, but no point is taken and no
            // sound plays.
            if (spriteRender.enabled)
            {
                if (statsMode == "Atk") statsRoot.SubAtkPoint();
                if (statsMode == "Def") statsRoot.SubDefPoint();
                if (statsMode == "Magic") statsRoot.SubMagicPoint();
                if (statsMode == "Dex") statsRoot.SubDexPoint();
                AudioController.Play("Button2");
            }
        }
    }

    public virtual void Up()
    {
        // If statsDrag was cleared between press and release, the gray tint from Down stays.
        if (mapLogic.statsDrag && spriteRender.enabled) sprite01.color = new Color(1, 1, 1, 1);
    }

    public virtual void Main()
    {

    }
}
