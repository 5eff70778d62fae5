/*
 * Displays a pet's four attribute values (attack, defence, magic, dexterity) as text meshes beside
 * their icons. Hide turns the icon renderers off and sets each text's alpha to 0 while keeping its
 * RGB. Show(s) reverses that, picks the array WeaponsAttr.p followed by s, and writes its entries
 * 1 to 4 into the four texts, prefixing positive values with "+".
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Map_PetsAttr : UnityEngine.MonoBehaviour
{
    public tk2dTextMesh atk;
    public tk2dTextMesh def;
    public tk2dTextMesh magic;
    public tk2dTextMesh dex;
    public UnityEngine.Renderer atkIconRender;
    public UnityEngine.Renderer defIconRender;
    public UnityEngine.Renderer magicIconRender;
    public UnityEngine.Renderer dexIconRender;
    public virtual void OnDestroy()
    {
        atk = null;
        def = null;
        magic = null;
        dex = null;
        atkIconRender = null;
        defIconRender = null;
        magicIconRender = null;
        dexIconRender = null;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Hide()
    {
        atkIconRender.enabled = false;
        defIconRender.enabled = false;
        magicIconRender.enabled = false;
        dexIconRender.enabled = false;
        // The int 0 becomes float alpha 0; only alpha changes, so Show can restore the same
        // colours.
        int atkAlpha = 0;
        UnityEngine.Color atkColor = atk.color;
        atkColor.a = atkAlpha;
        atk.color = atkColor;
        int defAlpha = 0;
        UnityEngine.Color defColor = def.color;
        defColor.a = defAlpha;
        def.color = defColor;
        int magicAlpha = 0;
        UnityEngine.Color magicColor = magic.color;
        magicColor.a = magicAlpha;
        magic.color = magicColor;
        int dexAlpha = 0;
        UnityEngine.Color dexColor = dex.color;
        dexColor.a = dexAlpha;
        dex.color = dexColor;
    }

    public virtual void Show(int s)
    {
        atkIconRender.enabled = true;
        defIconRender.enabled = true;
        magicIconRender.enabled = true;
        dexIconRender.enabled = true;
        int[] attrs = default;
        int atkAlpha = 1;
        UnityEngine.Color atkColor = atk.color;
        atkColor.a = atkAlpha;
        atk.color = atkColor;
        int defAlpha = 1;
        UnityEngine.Color defColor = def.color;
        defColor.a = defAlpha;
        def.color = defColor;
        int magicAlpha = 1;
        UnityEngine.Color magicColor = magic.color;
        magicColor.a = magicAlpha;
        magic.color = magicColor;
        int dexAlpha = 1;
        UnityEngine.Color dexColor = dex.color;
        dexColor.a = dexAlpha;
        dex.color = dexColor;
        // Only the s values listed here select an array; there is no case for 8.
        switch (s)
        {
            case 1:
                attrs = WeaponsAttr.p1;
                break;
            case 2:
                attrs = WeaponsAttr.p2;
                break;
            case 3:
                attrs = WeaponsAttr.p3;
                break;
            case 4:
                attrs = WeaponsAttr.p4;
                break;
            case 5:
                attrs = WeaponsAttr.p5;
                break;
            case 6:
                attrs = WeaponsAttr.p6;
                break;
            case 7:
                attrs = WeaponsAttr.p7;
                break;
            case 9:
                attrs = WeaponsAttr.p9;
                break;
            case 10:
                attrs = WeaponsAttr.p10;
                break;
            case 11:
                attrs = WeaponsAttr.p11;
                break;
            case 12:
                attrs = WeaponsAttr.p12;
                break;
            case 13:
                attrs = WeaponsAttr.p13;
                break;
            case 14:
                attrs = WeaponsAttr.p14;
                break;
            case 15:
                attrs = WeaponsAttr.p15;
                break;
        }

        // Entry 0 of the array is not shown; entries 1 to 4 map to atk, def, magic and dex in that
        // order.
        if (attrs[1] > 0)
        {
            // Example: 5 shows "+5", while 0 shows "0" and -2 shows "-2" through the else branch.
            atk.text = RuntimeServices.op_Addition("+", attrs[1].ToString());
        }
        else
        {
            atk.text = attrs[1].ToString();
        }

        if (attrs[2] > 0)
        {
            def.text = RuntimeServices.op_Addition("+", attrs[2].ToString());
        }
        else
        {
            def.text = attrs[2].ToString();
        }

        if (attrs[3] > 0)
        {
            magic.text = RuntimeServices.op_Addition("+", attrs[3].ToString());
        }
        else
        {
            magic.text = attrs[3].ToString();
        }

        // The return skips the unprefixed write below, so dex gets exactly one text.
        if (attrs[4] > 0)
        {
            dex.text = RuntimeServices.op_Addition("+", attrs[4].ToString());
            return;
        }

        dex.text = attrs[4].ToString();
    }

    public virtual void Main()
    {
    }
}
