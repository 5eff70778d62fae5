/*
 * Swaps this sprite to a Chinese version when the saved language is 1; language 0 or a missing
 * save leaves the sprite as the scene set it. The first true flag, in a fixed order, chooses the
 * sprite. Some cases also change scale or local position. The skill card case loads a separate
 * sprite collection and picks spriteName from it.
 */
using UnityEngine;

[System.Serializable]
public class TexSwitch_Language : MonoBehaviour
{
    public bool			newMove;
    public bool			newMagic;
    public bool			newOutfit;
    public bool			challenge;
    public bool			levelSelect;
    public bool			levelStart;
    public bool			skillCard;
    
    /// <summary>
    /// Used only in the skillCard case, as the sprite name inside the loaded collection.
    /// </summary>
    public string		spriteName;
    
    private tk2dSprite	thisSprite;
    private GameObject 	dataObj;
    private tk2dSpriteCollectionData		newCollection;
    
    private int			language;
    
    public virtual void Awake ()
    {
        if (ES2.Exists("Language"))
            language = ES2.Load<int>("Language");
        else
            language = 0;
        
        thisSprite		= (tk2dSprite)GetComponent(typeof(tk2dSprite));
    }
    
    public virtual void Start ()
    {
        if(language == 1)
        {
            // The default Chinese scale is 0.9; the challenge case overrides it with 0.95 and the
            // level select case with 0.75.
            thisSprite.scale		= new Vector3(0.9f, 0.9f, 0.9f);
            
            if(newMove)
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("NewMoveText_CH");
            else if (newMagic)
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("NewAbilityText_CH");
            else if (newOutfit)
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("NewOutfitText_CH");
            else if (challenge)
            {
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("ChallengeText_CH");
                thisSprite.scale		= new Vector3(0.95f, 0.95f, 0.95f);
            }
            else if (levelSelect)
            {
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("LevelSelectText_CH");
                thisSprite.scale		= new Vector3(0.75f, 0.75f, 0.75f);
                
                Transform	thisTrans;
                
                thisTrans		= (Transform)gameObject.GetComponent(typeof(Transform));
                thisTrans.localPosition		= new Vector3(-239.1f, 247.9f, -150);
            }
            else if (levelStart)
                thisSprite.spriteId		= thisSprite.GetSpriteIdByName("LevelStart_CH");
            else if (skillCard)
            {
                // The tk2dSpriteCollectionData on the loaded prefab replaces the sprite's
                // collection, so spriteName must exist in that collection.
                dataObj			= (GameObject)Resources.Load("tk2d/"+"Stage_Map_SkillCard_CH");
                newCollection	= (tk2dSpriteCollectionData)dataObj.GetComponent(typeof(tk2dSpriteCollectionData));
                
                thisSprite.SetSprite(newCollection, spriteName);
                
                Transform	thisTrans;
                
                thisTrans		= (Transform)gameObject.GetComponent(typeof(Transform));
                thisTrans.localPosition		= new Vector3(0, -0.51f, -0.206f);

            }
        }
    }
    
    public virtual void Update ()
    {
    }
}
