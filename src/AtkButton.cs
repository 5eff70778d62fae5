/*
 * Drives an on-screen attack button from touches, with the K key as a keyboard path. Each frame it
 * shows the texture picked by curTex. A touch inside Boundry calls Attack on chaObj once per
 * press. fingerID and firstCalled hold that press until its finger ends, leaves Boundry, or all
 * touches stop.
 */
using UnityEngine;

[System.Serializable]
public class AtkButton : MonoBehaviour
{
    public Renderer				atkBtnRenderer;
    public Texture2D[]			atkBtnTex;
    public Rect					Boundry;
    /// <summary>
    /// A value of -1 means no finger is being tracked.
    /// </summary>
    public int					fingerID			= -1;
    public int					curTex;
    public bool					firstCalled			= true;
    
    private Material			atkBtnMat;
    
    public PlayerCtrl_Touch		chaObj;
    
    public virtual void Start ()
    {
        atkBtnMat		= atkBtnRenderer.material;
    }
    
    public virtual void Update ()
    {
        bool 					flag				= true;
        
        KeyAttack();
        
        // This texture reflects curTex from the previous frame, because touches are read after it
        // is assigned.
        atkBtnMat.mainTexture			= atkBtnTex[curTex];
        
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch			= Input.touches[i];
            
            if(Boundry.Contains(touch.position))
            {					
                fingerID			= touch.fingerId;
                curTex				= 1;
                
                // flag is always true, so this tests firstCalled alone and fires once per press.
                if(firstCalled == flag)
                {
                    chaObj.Attack();
                    
                    firstCalled		= false;
                }
            }
            
            if(touch.fingerId == fingerID)
            {
                if (touch.phase == TouchPhase.Ended || !Boundry.Contains(touch.position))
                {
                    curTex			= 0;
                    fingerID		= -1;
                    
                    firstCalled		= true;
                }
            }
        }
        
        if(Input.touchCount == 0)
        {
            curTex			= 0;
            fingerID		= -1;
            
            firstCalled		= true;
        }
    }
    
    public virtual void KeyAttack ()
    {
        if(Input.GetKeyDown("k"))
            chaObj.Attack();
    }
}
