/*
 * Drives a pooled glow sprite that fades out and returns itself to the "PublicPool" pool once its
 * alpha reaches zero. After spawning, a color method is expected to be called. Each one sets a
 * tint, a starting alpha and the fade rate in speed, and Update subtracts that rate from alpha
 * every second. OnSpawned and OnDespawned put alpha back to 1. OnDespawned also restores the
 * default scale and stops movement, so changes such as IceColor02's scale or Move do not carry
 * into the next reuse. speed itself is never reset and carries over between uses.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class MagicGlow : MonoBehaviour
{
    /// <summary>
    /// Alpha lost per second. Every color method sets it, but the pool callbacks do not, so a glow
    /// spawned without a color call fades at whatever rate it last had.
    /// </summary>
    public float speed;
    /// <summary>
    /// Full tint, alpha included, applied by ChargeColor, so its alpha is also the starting point
    /// of that fade.
    /// </summary>
    public Color chargeColor;
    public float startAlpha = 0.643f;

    private tk2dSprite thisSprite;
    private Transform thisTrans;

    /// <summary>
    /// Set by Move and cleared only in OnDespawned.
    /// </summary>
    private bool move;
    private float moveSpeed;
    
    public virtual void Awake () 
    {
    thisSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
    thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    public virtual void Start () 
    {

    }

    public virtual void Update () 
    {
    // Color is a struct and color is a property, so the channel is edited on a copy and written
    // back. At speed 2.5 an alpha of 1 is gone in 0.4 s.
    Color spriteColor = thisSprite.color;
    spriteColor.a -= Time.deltaTime * speed;
    thisSprite.color = spriteColor;
    
    // Checked after the subtraction, so the frame that crosses zero is the one that despawns, and
    // alpha can end slightly negative until OnDespawned resets it.
    if(thisSprite.color.a <= 0){
    PoolManager.Pools["PublicPool"].Despawn (thisTrans);
    }
    
    if(move){
    // Translate without a Space argument uses local space, so this moves along the object's own
    // left axis at moveSpeed units per second.
    thisTrans.Translate(Vector3.left * Time.deltaTime * moveSpeed);
    }
    
    }
    
    /// <summary>
    /// Restores full alpha for a reused instance; a color method called afterwards overrides it.
    /// </summary>
    public virtual void OnSpawned ()
    {
    // reset color
    float a = 1;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    }
    
    public virtual void OnDespawned ()
    {
    // reset color
    float a = 1;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    // Undoes scale changes such as IceColor02's 100, so the next use starts at the default size.
    thisTrans.localScale = new Vector3 (146.6842f, 146.6842f, 146.6842f);
    // Stops movement started by Move, which would otherwise persist across reuse.
    move = false;
    }

    public virtual void FireColor ()
    {
    // Sets the fade rate first, then writes alpha, red, green and blue one channel at a time, each
    // on a fresh copy of the current color. The result equals assigning (1, 0.65, 0.2, 1) at once,
    // and integer locals such as r convert to 1f. Fade time is 1 / 2.5 = 0.4 s.
    speed = 2.5f;
    // reset alpha
    float a = 1;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.65f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.2f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void FireRushColor ()
    {
    // Same pattern with a half-alpha start: 0.5 / 2.2 gives a fade of about 0.23 s.
    speed = 2.2f;
    float a = 0.5f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.5f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.18f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void FireRushColor02 ()
    {
    // Differs from FireRushColor only in its starting alpha of 0.4, so it fades in about 0.18 s.
    speed = 2.2f;
    float a = 0.4f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.5f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.18f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void ThunderRushColor ()
    {
    // White at alpha 0.3, gone after about 0.14 s at 2.2 per second.
    speed = 2.2f;
    float a = 0.3f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 1;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void DragonFireColor ()
    {
    // Full alpha with the slower 1.5 rate, so the fade lasts about 0.67 s.
    speed = 1.5f;
    // reset alpha
    float a = 1;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.384f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.152f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void IceColor ()
    {
    // White at half alpha; 0.5 / 2.0 fades in 0.25 s.
    speed = 2.0f;
    
    float a = 0.5f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 1;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void IceColor02 ()
    {
    // Faint white that lasts 0.1 s (0.2 / 2.0). It also sets the glow's scale to 100, which
    // OnDespawned reverts.
    speed = 2.0f;
    float a = 0.2f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 1;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    thisTrans.localScale = new Vector3 (100, 100, 100);
    
    }
    
    public virtual void ThunderColor ()
    {
    // White from alpha 0.6, fading in 0.4 s at 1.5 per second.
    speed = 1.5f;
    // reset alpha
    float a = 0.6f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 1;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void HealthColor ()
    {
    // Green tint (0.5, 1, 0.5) from alpha 0.4, lasting 0.16 s.
    speed = 2.5f;
    float a = 0.4f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    float r = 0.5f;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.5f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void GreenColor ()
    {
    // Green with red at 0.1 and no blue, from half alpha, fading in 0.2 s.
    speed = 2.5f;
    float a = 0.5f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    float r = 0.1f;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    int g = 1;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 0;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void RedColor ()
    {
    // Red tint from half alpha with the slower 1.5 rate, lasting about 0.33 s.
    speed = 1.5f;
    float a = 0.5f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    int r = 1;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.3f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    float b = 0.3f;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void BlueColor ()
    {
    // Blue tint from half alpha, lasting 0.2 s at 2.5 per second.
    speed = 2.5f;
    float a = 0.5f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    float r = 0.3f;
    Color spriteColor01 = thisSprite.color;
    spriteColor01.r = r;
    thisSprite.color = spriteColor01;
    
    float g = 0.3f;
    Color spriteColor02 = thisSprite.color;
    spriteColor02.g = g;
    thisSprite.color = spriteColor02;
    
    int b = 1;
    Color spriteColor03 = thisSprite.color;
    spriteColor03.b = b;
    thisSprite.color = spriteColor03;
    
    }
    
    public virtual void ChargeColor ()
    {
    speed = 2.5f;
    // Replaces all four channels with the inspector value, so the fade starts from chargeColor's
    // own alpha.
    thisSprite.color = chargeColor;
    }
    
    /// <summary>
    /// Overrides only alpha and leaves tint and speed alone. Called after a color method, it
    /// changes how long that effect lasts.
    /// </summary>
    public virtual void SetAlpha ( float alpha  )
    {
    float a = alpha;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    }
    
    /// <summary>
    /// Turns on leftward drift until despawn. The object parameter takes any boxed number,
    /// converted with Convert.ToSingle, so an int 3 becomes 3f units per second.
    /// </summary>
    public virtual void Move ( object newSpeed  )
    {
    move = true;
    moveSpeed = System.Convert.ToSingle(newSpeed);
    }
    
    public virtual void Main ()
    {
    }
}
