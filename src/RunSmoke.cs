/*
 * Animates a pooled smoke puff that drifts in a random direction, slowly widens, fades and returns
 * itself to "PublicPool" once alpha reaches zero. OnSpawned only picks a sprite image, and
 * OnDespawned leaves alpha at 0. So after MoveUp, MoveDown or MoveToxic a color method must also
 * run, or the puff despawns on its first Update. The direction methods set the sign of x scale to
 * face the motion. ToxicColor fades the puff in before the normal fade out.
 */
using PathologicalGames;
using UnityEngine;

[System.Serializable]
public class RunSmoke : MonoBehaviour
{
    private Transform thisTrans;
    private tk2dSprite thisSprite;
    /// <summary>
    /// Direction per second, scaled by 0.3 in Update and applied in local space.
    /// </summary>
    private Vector3 movement;
    /// <summary>
    /// While true, Update raises alpha instead of lowering it. ToxicColor sets it and Update clears
    /// it.
    /// </summary>
    private bool toxicFadeIn;
    
    public RunSmoke ()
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
    // movement
    thisTrans.Translate (movement * Time.deltaTime * 0.3f);
    
    // color
    if(toxicFadeIn){
    // Fades in at 2 per second up to 0.7, then the normal 1.2 per second fade takes over. From
    // ToxicColor's 0 that is 0.35 s in and about 0.58 s out. This runs before the despawn check,
    // so starting at alpha 0 does not despawn the puff.
    if(thisSprite.color.a < 0.7f)
    {
    float a = thisSprite.color.a + Time.deltaTime * 2;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    }else{
    toxicFadeIn = false;
    }
    }else{
    float a = thisSprite.color.a - Time.deltaTime * 1.2f;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    }
    
    // scale
    if(thisTrans.localScale.x > 0){
    float x = thisTrans.localScale.x + Time.deltaTime * 0.03f;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    
    float y = thisTrans.localScale.y + Time.deltaTime * 0.03f;
    Vector3 spriteScale01 = thisTrans.localScale;
    spriteScale01.y = y;
    thisTrans.localScale = spriteScale01;
    
    }else{
    float x = thisTrans.localScale.x - Time.deltaTime * 0.03f;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    
    float y = thisTrans.localScale.y + Time.deltaTime * 0.03f;
    Vector3 spriteScale01 = thisTrans.localScale;
    spriteScale01.y = y;
    thisTrans.localScale = spriteScale01;
    }
    
    if(thisSprite.color.a <= 0){
    PoolManager.Pools["PublicPool"].Despawn (thisTrans);
    }
    
    }
    
    public virtual void OnSpawned ()
    {
    // random image
    int rand = Random.Range (1,4);
    
    if(rand == 1){
    thisSprite.spriteId = thisSprite.GetSpriteIdByName ("RunSmoke01");
    }else if(rand == 2){
    thisSprite.spriteId = thisSprite.GetSpriteIdByName ("RunSmoke02");
    }else{
    thisSprite.spriteId = thisSprite.GetSpriteIdByName ("RunSmoke03");
    }
    
    }
    
    public virtual void OnDespawned ()
    {
    // reset color
    int a = 0;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    
    }
    
    /// <summary>
    /// Unmirrors the sprite, then picks a leftward speed of 0.1 to 0.2 with some vertical drift. It
    /// also sets a pale tint with alpha 0.8 to 1, so no color call is needed.
    /// </summary>
    public virtual void MoveL ()
    {
    if(thisTrans.localScale.x < 0){
    float x = -thisTrans.localScale.x;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    movement = new Vector3 (Random.Range (-0.1f, -0.2f), Random.Range (-0.1f, 0.2f), 0);
    thisSprite.color = new Color (1.0f, 0.94f, 0.83f, Random.Range (0.8f, 1f));
    }
    
    /// <summary>
    /// Mirror of MoveL: negative x scale and rightward speed.
    /// </summary>
    public virtual void MoveR ()
    {
    if(thisTrans.localScale.x > 0){
    float x = -thisTrans.localScale.x;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    movement = new Vector3 (Random.Range (0.1f, 0.2f), Random.Range (-0.1f, 0.2f), 0);
    thisSprite.color = new Color (1.0f, 0.94f, 0.83f, Random.Range (0.8f, 1f));
    }
    
    public virtual void MoveUp ()
    {
    if(thisTrans.localScale.x < 0){
    float x = -thisTrans.localScale.x;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    movement = new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (0.1f, 0.2f), 0);
    }
    
    public virtual void MoveDown ()
    {
    if(thisTrans.localScale.x > 0){
    float x = -thisTrans.localScale.x;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    movement = new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, -0.2f), 0);
    }
    
    public virtual void MoveToxic ()
    {
    if(thisTrans.localScale.x < 0){
    float x = -thisTrans.localScale.x;
    Vector3 spriteScale = thisTrans.localScale;
    spriteScale.x = x;
    thisTrans.localScale = spriteScale;
    }
    
    // Mostly upward at 0.4 to 0.6, with sideways spread of up to 0.3 either way.
    movement = new Vector3 (Random.Range (-0.3f, 0.3f), Random.Range (0.4f, 0.6f), 0);
    }
    
    public virtual void ToxicColor ()
    {
    // Alpha starts at 0 because the puff fades in.
    thisSprite.color = new Color (0.82f, 0.858f, 0, 0);
    
    toxicFadeIn = true;
    }
    
    public virtual void WitchColor ()
    {
    thisSprite.color = new Color (0.42f, 0.28f, 1, Random.Range (0.8f, 1f));
    }
    
    public virtual void SpiderColor ()
    {
    thisSprite.color = new Color (0.498f, 0.86f, 0, Random.Range (0.8f, 1f));
    }
    
    public virtual void IceColor ()
    {
    thisSprite.color = new Color (0.67f, 0.89f, 1, Random.Range (0.8f, 1f));
    }
    
    public virtual void BulletColor ()
    {
    thisSprite.color = new Color (0.67f, 0.67f, 0.67f, Random.Range (0.9f, 1f));
    }
    
    public virtual void Main ()
    {
    }
}
