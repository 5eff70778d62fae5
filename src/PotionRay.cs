/*
 * Animates a pooled ray sprite whose width grows from zero to maxScaleX and then shrinks back. It
 * drifts upward the whole time and despawns to "PublicPool" once the width is gone.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class PotionRay : MonoBehaviour
{
    public float startAlpha;
    public float scaleSpeed;
    public float maxScaleX;
    
    /// <summary>
    /// One-shot latch: the maxScaleX check can turn dec on only once per use, and OnDespawned
    /// re-arms both flags.
    /// </summary>
    private bool canDec = true;
    private bool dec;
    
    private Transform thisTrans;
    private tk2dSprite thisSprite;

    public PotionRay ()
    {
    }

    public virtual void Awake () 
    {
    thisTrans = (Transform)GetComponent(typeof(Transform));
    thisSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
    }

    public virtual void Start () 
    {

    }

    public virtual void Update () 
    {
    
    if(canDec)
    {
    if(thisTrans.localScale.x >= maxScaleX)
    {
    dec = true;
    canDec = false;
    }
    }
    
    if(!dec)
    {
    float x = thisTrans.localScale.x + Time.deltaTime * scaleSpeed;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    // In the frame dec turns on, this shrink step runs right after the check, so growth stops at
    // once. With maxScaleX 2 and scaleSpeed 4, the ray takes about 0.5 s to grow and 0.5 s to
    // shrink.
    if(dec)
    {
    float x = thisTrans.localScale.x - Time.deltaTime * scaleSpeed;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    if(dec)
    {
    if(thisTrans.localScale.x <= 0){
    PoolManager.Pools["PublicPool"].Despawn (thisTrans);
    }
    }
    
    thisTrans.Translate (Vector3.up * Time.deltaTime * 0.6f, Space.Self);
    }
    
    public virtual void OnSpawned ()
    {
    // reset color
    float a = startAlpha;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    // reset scale
    int scaleX = 0;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = scaleX;
    thisTrans.localScale = spriteScale;
    }
    
    public virtual void OnDespawned ()
    {
    dec = false;
    canDec = true;
    }
    
    public virtual void SetAlpha ( float alpha  )
    {
    float a = alpha;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    }

    public virtual void Main ()
    {
    }
}
