/*
 * Shows a level hint banner that announces either a new move or a treasure. The content is chosen
 * by calling one of Charge, Whirl, Smash, Super, Ice, Electric or Outfit. These switch between the
 * level lettering and the treasure heading and turn on one text object. Update runs on real time
 * measured between LateUpdate calls, so it keeps working when Time.timeScale is below 1. It spawns
 * a star burst once, reveals the message and starts typed text once, and after one second allows a
 * tap. The tap fades in the finger and lets MsgTap hand control back to GameLogic through
 * HideLevelHint, where the active text object decides which tutorial follows.
 */
using UnityEngine;

[System.Serializable]
public class LevelHintCtrl : MonoBehaviour
{
    private Transform 			thisTrans;
    private GameLogic			gl;
    private Transform			starPrefab;
    private Transform			starInstance;
    private float				realTime;
    /// <summary>
    /// Stamped in Start and in every LateUpdate; Update subtracts it from the current real time.
    /// </summary>
    private float				lastRealTime;
    private float				starTime;
    private bool				canStar				= true;
    private float				msgTime;
    private bool				canMsg				= true;
    /// <summary>
    /// Counts real seconds while canMsgTap is false; reaching 1 second sets canMsgTap.
    /// </summary>
    private float				canMsgTapTime;
    
    public Animation			thisAnim;
    /// <summary>
    /// Until this is true, MsgTap ignores taps and the finger hint does not fade in.
    /// </summary>
    public bool 				canMsgTap;
    public Transform			msgRootTrans;
    public Animation			msgAnim;
    public SmoothMoves.BoneAnimation			kingFaceAnim;
    public SmoothMoves.BoneAnimation			glow01Anim;
    public SmoothMoves.BoneAnimation			glow02Anim;
    public SmoothMoves.BoneAnimation			glow03Anim;
    public Animation			fingerAnim;
    public tk2dSprite			fingerSprite;
    /// <summary>
    /// Receives the TypeText coroutine with an index from 1 to 7 that matches the active move or
    /// treasure text.
    /// </summary>
    public TypeHintInfo			info;
    
    public GameObject			chargeMoveText;
    public GameObject			whirlMoveText;
    public GameObject			smashMoveText;
    public GameObject			superMoveText;
    public GameObject			iceMoveText;
    public GameObject			electricMoveText;
    public GameObject			outfitText;
    public GameObject			treasureText;
    
    //Level Text
    public Renderer				l_Render;
    public Renderer				e_Render;
    public Renderer				v_Render;
    public Renderer				e2_Render;
    public Renderer				l2_Render;
    public Renderer				u_Render;
    public Renderer				p_Render;
    public Renderer				marvel_Render;
    
    public tk2dSprite			outfitSprite;
    
    //Language
    private int					language;
    private tk2dFontData fontCH;
    public tk2dTextMesh					moveText1;
    public tk2dTextMesh					moveText2;
    
    /// <summary>
    /// Set by Outfit and later used to build the saved key in HideLevelHint.
    /// </summary>
    private int					outfitIndex;
    
    public virtual void Awake ()
    {
        // A missing saved value counts as 0; only 1 switches Charge to the Chinese font and
        // captions.
        if (ES2.Exists("Language"))
            language = ES2.Load<int>("Language");
        else
            language = 0;
        
        thisTrans		= (Transform)GetComponent(typeof(Transform));
        gl				= (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        
        // The message root sits at x = -20 until the timed reveal sets x = 0.01, and the finger
        // starts fully transparent so it can fade in later.
        Vector3 msgPos								= msgRootTrans.localPosition;
        msgPos.x									= -20;
        msgRootTrans.localPosition					= msgPos;
        Color fingerColor							= fingerSprite.color;
        fingerColor.a								= 0;
        fingerSprite.color							= fingerColor;
    }
    
    public virtual void Start ()
    {
        // The prefab is looked up once here so that SpawnStarEfx can reuse it for every spawn.
        starPrefab				= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HintStarEfx"];
        
        starTime				= 0.0f;
        canStar					= true;
        // Without this stamp, the first realTime would span all the time since startup and trip
        // every timer at once.
        lastRealTime			= Time.realtimeSinceStartup;
        
        // Stopping before playing restarts the move-in clip from its beginning.
        thisAnim.Stop("LevelHintMoveIn");
        thisAnim.Play("LevelHintMoveIn");
    }
    
    public virtual void Update ()
    {
        // This is the real time elapsed since the last LateUpdate. It is refreshed every frame,
        // so the timers below run on real time at any game speed.
        realTime = Time.realtimeSinceStartup - lastRealTime;
        
        // When the game is slowed or paused, these clip times are pushed forward by hand with real
        // time so the banner keeps animating even at a timeScale of 0.
        if(Time.timeScale < 1)
        {
            thisAnim["LevelHintMoveIn"].time		+= realTime;
            msgAnim["MessageShow"].time				+= realTime;
            msgAnim["MessageShake"].time			+= realTime;
            kingFaceAnim["Speak01"].time			+= realTime;
            fingerAnim["FingerAnim"].time			+= realTime;
            
            // Glow clips advance only on objects that are active.
            if(glow01Anim.gameObject.active)
                glow01Anim["Glow"].time				+= realTime;
            
            if(glow02Anim.gameObject.active)
                glow02Anim["Glow"].time				+= realTime;
            
            if(glow03Anim.gameObject.active)
                glow03Anim["Glow"].time				+= realTime;
        }
        
        // canStar is set in Start and cleared after the single burst, so stars spawn once each
        // time Start runs.
        if(canStar)
        {
            starTime	+= realTime;
            
            // With 60 updates per second the 0.15 s threshold is passed on about the 10th
            // frame.
            if(starTime > 0.15f)
            {
                starTime  = 0.0f;
                
                SpawnStarEfx();
                
                canStar	  = false;
            }
        }
        
        // This is a one-shot message reveal that fires after 0.25 s of accumulated real time.
        if(canMsg)
        {
            msgTime		+= realTime;
            
            if(msgTime > 0.25f)
            {
                msgTime								= 0.0f;
                
                canMsg								= false;
                
                Vector3 msgPos						= msgRootTrans.localPosition;
                msgPos.x							= 0.01f;
                msgRootTrans.localPosition			= msgPos;
                
                msgAnim.Stop();
                msgAnim.Play("MessageShow");
                kingFaceAnim.Play("Speak01");
                // The first active text object in this order picks the argument, from 1 for charge
                // to 7 for outfit; if none is active, no text is typed. Stopping by name first
                // restarts any typing already running.
                if(chargeMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",1);	
                    
                }
                else if (whirlMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",2);	
                }
                else if (smashMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",3);	
                }
                else if (superMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",4);	
                }
                else if (iceMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",5);	
                }
                else if (electricMoveText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",6);	
                }
                else if (outfitText.active)
                {
                    info.StopCoroutine("TypeText");
                    info.StartCoroutine("TypeText",7);	
                }
                
                
            }
        }

        // The tap stays locked for one real second; at 60 frames per second that is about 60
        // frames. Nothing here clears canMsgTap again.
        if(!canMsgTap)
        {
            canMsgTapTime		+= realTime;
            
            if(canMsgTapTime >= 1.0f)
            {
                canMsgTap			= true;
                
                canMsgTapTime		= 0.0f;
            }
        }
        
        
        // Alpha rises by 2 per real second, so the finger fades in over about 0.5 s. The last step
        // can end slightly above 1, for example 0.98 + 0.0167 * 2 = 1.013.
        if(canMsgTap)
            if(fingerSprite.color.a < 1.0f)
            {
                Color fingerColor			= fingerSprite.color;
                fingerColor.a				+= realTime * 2;
                fingerSprite.color			= fingerColor;
            }
    }
    
    public virtual void LateUpdate ()
    {
        // Stamping after every Update makes the next realTime cover exactly one frame's gap.
        lastRealTime			= Time.realtimeSinceStartup;
    }
    
    public virtual void SpawnStarEfx ()
    {
        // Spawns 40 stars at the banner's position with no rotation; starInstance keeps only the
        // last one.
        for(int i = 0; i < 40; i ++)
        {
            starInstance		= PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(starPrefab, thisTrans.position, Quaternion.Euler(0.0f, 0.0f, 0.0f));
        }
    }
    
    public virtual void Charge ()
    {
        // LevelText restores the level lettering and hides the treasure heading before the move
        // text turns on.
        this.LevelText();
        
        chargeMoveText.SetActiveRecursively(true);
        
        
        
        // For language 1, both move text meshes switch to the Chinese tutorial font at unit scale
        // and get Chinese captions. The font comes from the tk2dFontData component on the loaded
        // prefab.
        if(language == 1)
        {
            
            GameObject obj= (GameObject)Resources.Load("Font/ChineseFont01_Tutorial/ChineseFont01_Tutorialdata");
            fontCH=(tk2dFontData)obj.GetComponent(typeof(tk2dFontData));
            moveText1.scale=new Vector3(1f,1f,1f);
            moveText2.scale=new Vector3(1f,1f,1f);
            moveText1.font=fontCH;
            moveText2.font=fontCH;
            moveText1.text="按住";
            moveText2.text="松开";
        }
        
        // Move hints play the LevelHint sound, while the Ice, Electric and Outfit treasure hints
        // play Treasure.
        AudioController.Play("LevelHint");
    }
    
    public virtual void Whirl ()
    {
        this.LevelText();
        
        whirlMoveText.SetActiveRecursively(true);
        
        AudioController.Play("LevelHint");
    }
    
    public virtual void Smash ()
    {
        this.LevelText();
        
        smashMoveText.SetActiveRecursively(true);
        
        AudioController.Play("LevelHint");
    }

    public virtual void Super ()
    {
        this.LevelText();
        
        superMoveText.SetActiveRecursively(true);
        
        AudioController.Play("LevelHint");
    }
    
    public virtual void Ice ()
    {
        // TreasureText hides the level lettering and shows the treasure heading, the reverse of
        // LevelText.
        TreasureText();
        
        iceMoveText.SetActiveRecursively(true);
        
        AudioController.Play("Treasure");
    }
    
    public virtual void Electric ()
    {
        TreasureText();
        
        electricMoveText.SetActiveRecursively(true);
        
        AudioController.Play("Treasure");
    }
    
    public virtual void Outfit (int o)
    {
        TreasureText();
        
        outfitText.SetActiveRecursively(true);
        
        outfitIndex			= o;
        // The sprite is found by name, for example o = 3 gives "Hero3".
        outfitSprite.spriteId	= outfitSprite.GetSpriteIdByName("Hero" + outfitIndex);
        
        AudioController.Play("Treasure");
    }
    
    /// <summary>
    /// A tap on the banner (the scene wires its click to this) hides it once canMsgTap is set.
    /// </summary>
    public virtual void MsgTap ()
    {
        if(canMsgTap)
            HideLevelHint();
    }
    
    public virtual void HideLevelHint ()
    {
        // This follows the same order as Update. Every branch calls gl.HideLevelHint; Super, Ice
        // and Electric then open their tutorials, and Outfit opens its tutorial conditionally.
        if(chargeMoveText.active)
        {
            gl.HideLevelHint();
        }
        else if(whirlMoveText.active)
        {
            gl.HideLevelHint();
        }
        else if(smashMoveText.active)
        {
            gl.HideLevelHint();
        }
        else if(superMoveText.active)
        {
            gl.HideLevelHint();
            gl.ShowSuperTutorial();
        }
        else if(iceMoveText.active)
        {
            gl.HideLevelHint();
            gl.ShowIceTutorial();
            
            AudioController.Play("LevelHint");
        }
        else if(electricMoveText.active)
        {
            gl.HideLevelHint();
            gl.ShowElectricTutorial();
            
            AudioController.Play("LevelHint");
        }
        else if(outfitText.active)
        {
            gl.HideLevelHint();
            
            int ifHasShow;
            
            // The outfit tutorial shows only when the "Outfit1" value is missing or 0, because a
            // missing key counts as 0.
            if(ES2.Exists("Outfit1"))
                ifHasShow	= ES2.Load<int>("Outfit1");
            else
                ifHasShow	= 0;

            if(ifHasShow  == 0)
            {
                gl.ShowOutfitTutorial();
                
                AudioController.Play("LevelHint");
            }
            
            // Stores 1 under "Outfit" plus the index. For example, outfitIndex 1 writes "Outfit1",
            // which suppresses the outfit tutorial on later taps.
            ES2.Save<int>(1, "Outfit" + outfitIndex);
        }
    }
    
    public virtual void LevelText ()
    {
        // The eight renderers toggle as one group, and TreasureText sets the exact opposite state,
        // so these two methods switch between the level heading and the treasure heading.
        treasureText.SetActiveRecursively(false);
        
        l_Render.enabled	= true;
        e_Render.enabled	= true;
        v_Render.enabled	= true;
        e2_Render.enabled	= true;
        l2_Render.enabled	= true;
        u_Render.enabled	= true;
        p_Render.enabled	= true;
        marvel_Render.enabled	= true;
    }
    
    public virtual void TreasureText ()
    {
        treasureText.SetActiveRecursively(true);
        
        l_Render.enabled	= false;
        e_Render.enabled	= false;
        v_Render.enabled	= false;
        e2_Render.enabled	= false;
        l2_Render.enabled	= false;
        u_Render.enabled	= false;
        p_Render.enabled	= false;
        marvel_Render.enabled	= false;
    }
}
