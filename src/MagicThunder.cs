/*
 * Applies a one-off electric strike when spawned. After a short delay it collects every collider
 * on mask within range of a point slightly offset from the object. It then sends power to each one
 * as damage messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class MagicThunder : MonoBehaviour
{
    public float range = 0.1f;
    public LayerMask mask = -1;
    public tk2dSprite sprite;
    private PlayerCtrl_Touch playerCtrl;
    private Transform thisTrans;
    
    private Collider[] hits;
    private Collider hit;

    private int power;
    
    public virtual void Awake () 
    {
    thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    public virtual void Start () 
    {

    }

    public virtual void Update () 
    {
    
    }
    
    public virtual IEnumerator OnSpawned ()
    {
        AudioController.Play ("Electric");
        if(playerCtrl == null)
        {
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        }
        // The wait comes after the player lookup, so ThunderPower or ThunderPower02 can read
        // playerCtrl early in a spawn. power is never reset, so the loop uses whatever they last
        // set.
        yield return new WaitForSeconds (0.02f);
    
    // store hits
    hits = Physics.OverlapSphere (thisTrans.position + new Vector3 (0, 0.015f, -0.09f), range, mask.value);
    
    // slow if an enemy is damaged
    if(hits.Length != 0)
    {
    float rand = Random.value;
    // Any collider found, not only enemies, gives an 80% chance of starting the slow-motion
    // coroutine.
    if(rand < 0.8f){
    StartCoroutine(playerCtrl.SlowMotionTest());
    }
    }
    
    // deal damage
    for(int i = 0; i < hits.Length; i++){
    hit = hits[i];
    
    HeroProjectile_Burn refBurn = hit.GetComponent<HeroProjectile_Burn>();
    if(refBurn != null)
    {
        // Targets that carry HeroProjectile_Burn also get Burn02(4) before the messages.
        refBurn.Burn02(4);
    }

    hit.SendMessage ("Electric", power, SendMessageOptions.DontRequireReceiver);

    hit.SendMessage ("StageAtk", power, SendMessageOptions.DontRequireReceiver);
    }
    
    }
    
    public virtual void OnDespawned ()
    {
    // reset color
    sprite.color = new Color (1, 1, 1, 1);
    playerCtrl = null;
    hits = null;
    hit = null;
    }

    public virtual void OnDestroy ()
    {
    playerCtrl = null;
    hits = null;
    hit = null;
    }

    public virtual void ThunderPower ()
    {
    power = playerCtrl.thunderPower;
    }
    
    public virtual void ThunderPower02 ()
    {
    // Integer division happens first: thunderPower 10 gives 10 / 3 = 3, then 3 * 1.5 = 4.5,
    // truncated to 4.
    power = (int)((int)(playerCtrl.thunderPower / 3) * 1.5f);
    }
    
    public virtual void Main ()
    {
    }
}
