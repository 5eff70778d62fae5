/*
 * Shows a trophy unlock banner. Awake reads the saved language; for language 1 it swaps the title
 * and name to the Chinese tutorial font, sets a Chinese title, and adjusts the background and name
 * layout. Start plays the shake clip and the Trophy sound. ChangeTrophy then fills the icon and
 * name for a trophy index. The name depends on language, which only Awake sets, so ChangeTrophy
 * shows the right language only after Awake has run.
 */
using UnityEngine;

[System.Serializable]
public class TrophyHint : MonoBehaviour
{
    /// <summary>
    /// Its sprite is chosen by the name "TrophyIcon" followed by the trophy index.
    /// </summary>
    public tk2dSprite		iconSprite;
    public tk2dTextMesh		titleText;
    public tk2dTextMesh		nameText;
    /// <summary>
    /// Moved down to y = -0.264, only for language 1.
    /// </summary>
    public Transform		nameTrans;
    /// <summary>
    /// Rescaled, only for language 1.
    /// </summary>
    public Transform		bgTrans;
    
    /// <summary>
    /// Plays the "TrophyHint" clip once, from Start.
    /// </summary>
    public Animation		shakeAnim;
    
    //Language
    private int					language;
    /// <summary>
    /// Loaded only for language 1, and shared by the title and name meshes.
    /// </summary>
    private tk2dFontData fontCH;
    
    public virtual void Awake ()
    {
        // A missing saved value counts as 0, which keeps the default text and layout.
        if (ES2.Exists("Language"))
            language = ES2.Load<int>("Language");
        else
            language = 0;
        
        // Only language 1 changes the layout; any other value keeps the scene's fonts, scales and
        // positions.
        if(language == 1)
        {
            // Resources.Load returns the prefab GameObject, and its tk2dFontData component serves
            // as the font.
            GameObject obj= (GameObject)Resources.Load("Font/ChineseFont01_Tutorial/ChineseFont01_Tutorialdata");
            fontCH=(tk2dFontData)obj.GetComponent(typeof(tk2dFontData));
            
            // The title is drawn at scale 2 and the name below at 1.7, both in the Chinese font.
            titleText.scale=new Vector3(2, 2, 2);
            titleText.font = fontCH;
            titleText.text		= "- 解锁新成就 -";
            
            // The background scale is not uniform: x = 0.314, y = 0.34, z = 0.246.
            bgTrans.localScale		= new Vector3(0.314f, 0.34f, 0.246f);
            
            // Only y changes; x and z keep their scene values.
            Vector3 namePos					= nameTrans.localPosition;
            namePos.y						= -0.264f;
            nameTrans.localPosition			= namePos;
            
            nameText.scale = new Vector3(1.7f, 1.7f, 1.7f);
            nameText.font = fontCH;
        }
    }
    
    public virtual void Start ()
    {
        // This runs once, after Awake, so the shake and the sound start on the banner's first
        // frame.
        shakeAnim.Play("TrophyHint");
        
        AudioController.Play("Trophy");
    }
    
    /// <summary>
    /// Nothing runs per frame; after Start, only the shake animation moves the banner.
    /// </summary>
    public virtual void Update ()
    {
    }
    
    /// <summary>
    /// Sets the icon and name for trophy index 1 to 45. For example, index 12 gives the icon
    /// "TrophyIcon12" and the name TrophyAttr.n12, or n12_CH in language 1. For an index outside 1
    /// to 45, or a language other than 0 or 1, no branch matches and nameText keeps its previous
    /// text.
    /// </summary>
    public virtual void ChangeTrophy (int index)
    {
        // The icon is set before any check, so it changes for every index and language.
        iconSprite.spriteId			= iconSprite.GetSpriteIdByName("TrophyIcon" + index);
            
        // Each language uses its own index chain: language 0 reads TrophyAttr.nN and language 1
        // reads nN_CH. For language 1, the nested if-else chain forms the whole body of the
        // else-if, so the two chains never both run.
        if(language == 0)
        {
            if(index == 1)
                nameText.text		= TrophyAttr.n1;
            else if(index == 2)
                nameText.text		= TrophyAttr.n2;
            else if(index == 3)
                nameText.text		= TrophyAttr.n3;
            else if(index == 4)
                nameText.text		= TrophyAttr.n4;
            else if(index == 5)
                nameText.text		= TrophyAttr.n5;
            else if(index == 6)
                nameText.text		= TrophyAttr.n6;
            else if(index == 7)
                nameText.text		= TrophyAttr.n7;
            else if(index == 8)
                nameText.text		= TrophyAttr.n8;
            else if(index == 9)
                nameText.text		= TrophyAttr.n9;
            else if(index == 10)
                nameText.text		= TrophyAttr.n10;
            else if(index == 11)
                nameText.text		= TrophyAttr.n11;
            else if(index == 12)
                nameText.text		= TrophyAttr.n12;
            else if(index == 13)
                nameText.text		= TrophyAttr.n13;
            else if(index == 14)
                nameText.text		= TrophyAttr.n14;
            else if(index == 15)
                nameText.text		= TrophyAttr.n15;
            else if(index == 16)
                nameText.text		= TrophyAttr.n16;
            else if(index == 17)
                nameText.text		= TrophyAttr.n17;
            else if(index == 18)
                nameText.text		= TrophyAttr.n18;
            else if(index == 19)
                nameText.text		= TrophyAttr.n19;
            else if(index == 20)
                nameText.text		= TrophyAttr.n20;
            else if(index == 21)
                nameText.text		= TrophyAttr.n21;
            else if(index == 22)
                nameText.text		= TrophyAttr.n22;
            else if(index == 23)
                nameText.text		= TrophyAttr.n23;
            else if(index == 24)
                nameText.text		= TrophyAttr.n24;
            else if(index == 25)
                nameText.text		= TrophyAttr.n25;
            else if(index == 26)
                nameText.text		= TrophyAttr.n26;
            else if(index == 27)
                nameText.text		= TrophyAttr.n27;
            else if(index == 28)
                nameText.text		= TrophyAttr.n28;
            else if(index == 29)
                nameText.text		= TrophyAttr.n29;
            else if(index == 30)
                nameText.text		= TrophyAttr.n30;
            else if(index == 31)
                nameText.text		= TrophyAttr.n31;
            else if(index == 32)
                nameText.text		= TrophyAttr.n32;
            else if(index == 33)
                nameText.text		= TrophyAttr.n33;
            else if(index == 34)
                nameText.text		= TrophyAttr.n34;
            else if(index == 35)
                nameText.text		= TrophyAttr.n35;
            else if(index == 36)
                nameText.text		= TrophyAttr.n36;
            else if(index == 37)
                nameText.text		= TrophyAttr.n37;
            else if(index == 38)
                nameText.text		= TrophyAttr.n38;
            else if(index == 39)
                nameText.text		= TrophyAttr.n39;
            else if(index == 40)
                nameText.text		= TrophyAttr.n40;
            else if(index == 41)
                nameText.text		= TrophyAttr.n41;
            else if(index == 42)
                nameText.text		= TrophyAttr.n42;
            else if(index == 43)
                nameText.text		= TrophyAttr.n43;
            else if(index == 44)
                nameText.text		= TrophyAttr.n44;
            else if(index == 45)
                nameText.text		= TrophyAttr.n45;
        }
        else if(language == 1)
            if(index == 1)
                nameText.text		= TrophyAttr.n1_CH;
            else if(index == 2)
                nameText.text		= TrophyAttr.n2_CH;
            else if(index == 3)
                nameText.text		= TrophyAttr.n3_CH;
            else if(index == 4)
                nameText.text		= TrophyAttr.n4_CH;
            else if(index == 5)
                nameText.text		= TrophyAttr.n5_CH;
            else if(index == 6)
                nameText.text		= TrophyAttr.n6_CH;
            else if(index == 7)
                nameText.text		= TrophyAttr.n7_CH;
            else if(index == 8)
                nameText.text		= TrophyAttr.n8_CH;
            else if(index == 9)
                nameText.text		= TrophyAttr.n9_CH;
            else if(index == 10)
                nameText.text		= TrophyAttr.n10_CH;
            else if(index == 11)
                nameText.text		= TrophyAttr.n11_CH;
            else if(index == 12)
                nameText.text		= TrophyAttr.n12_CH;
            else if(index == 13)
                nameText.text		= TrophyAttr.n13_CH;
            else if(index == 14)
                nameText.text		= TrophyAttr.n14_CH;
            else if(index == 15)
                nameText.text		= TrophyAttr.n15_CH;
            else if(index == 16)
                nameText.text		= TrophyAttr.n16_CH;
            else if(index == 17)
                nameText.text		= TrophyAttr.n17_CH;
            else if(index == 18)
                nameText.text		= TrophyAttr.n18_CH;
            else if(index == 19)
                nameText.text		= TrophyAttr.n19_CH;
            else if(index == 20)
                nameText.text		= TrophyAttr.n20_CH;
            else if(index == 21)
                nameText.text		= TrophyAttr.n21_CH;
            else if(index == 22)
                nameText.text		= TrophyAttr.n22_CH;
            else if(index == 23)
                nameText.text		= TrophyAttr.n23_CH;
            else if(index == 24)
                nameText.text		= TrophyAttr.n24_CH;
            else if(index == 25)
                nameText.text		= TrophyAttr.n25_CH;
            else if(index == 26)
                nameText.text		= TrophyAttr.n26_CH;
            else if(index == 27)
                nameText.text		= TrophyAttr.n27_CH;
            else if(index == 28)
                nameText.text		= TrophyAttr.n28_CH;
            else if(index == 29)
                nameText.text		= TrophyAttr.n29_CH;
            else if(index == 30)
                nameText.text		= TrophyAttr.n30_CH;
            else if(index == 31)
                nameText.text		= TrophyAttr.n31_CH;
            else if(index == 32)
                nameText.text		= TrophyAttr.n32_CH;
            else if(index == 33)
                nameText.text		= TrophyAttr.n33_CH;
            else if(index == 34)
                nameText.text		= TrophyAttr.n34_CH;
            else if(index == 35)
                nameText.text		= TrophyAttr.n35_CH;
            else if(index == 36)
                nameText.text		= TrophyAttr.n36_CH;
            else if(index == 37)
                nameText.text		= TrophyAttr.n37_CH;
            else if(index == 38)
                nameText.text		= TrophyAttr.n38_CH;
            else if(index == 39)
                nameText.text		= TrophyAttr.n39_CH;
            else if(index == 40)
                nameText.text		= TrophyAttr.n40_CH;
            else if(index == 41)
                nameText.text		= TrophyAttr.n41_CH;
            else if(index == 42)
                nameText.text		= TrophyAttr.n42_CH;
            else if(index == 43)
                nameText.text		= TrophyAttr.n43_CH;
            else if(index == 44)
                nameText.text		= TrophyAttr.n44_CH;
            else if(index == 45)
                nameText.text		= TrophyAttr.n45_CH;
    }
}
