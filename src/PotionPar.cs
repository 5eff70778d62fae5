/*
 * Fades a pooled particle sprite out at alphaSpeed per second while it drifts upward, and despawns
 * it to "PublicPool" once alpha reaches zero. Both pool callbacks restore startAlpha.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class PotionPar : MonoBehaviour
{
    public float startAlpha;
    public float alphaSpeed;
    
    private Transform thisTrans;
    private tk2dSprite thisSprite;

    public PotionPar ()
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
    Color spriteColor = thisSprite.color;
    // With startAlpha 0.8 and alphaSpeed 2, the particle lasts 0.4 s.
    spriteColor.a -= Time.deltaTime * alphaSpeed;
    thisSprite.color = spriteColor;
    
    if(thisSprite.color.a <= 0){
    PoolManager.Pools["PublicPool"].Despawn (thisTrans);
    }
    
    // Rises 0.3 units per second along its own up axis.
    thisTrans.Translate (Vector3.up * Time.deltaTime * 0.3f, Space.Self);
    }
    
    public virtual void OnSpawned ()
    {
    // reset color
    float a = startAlpha;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    }
    
    public virtual void OnDespawned ()
    {
    // reset color
    float a = startAlpha;
    Color spriteColor = thisSprite.color;
    spriteColor.a = a;
    thisSprite.color = spriteColor;
    }

    public virtual void Main ()
    {
    }
}
