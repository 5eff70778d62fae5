/*
 * Loops a lightning flash for as long as the player holds a thunder state. Spawning starts the
 * sounds at a random early frame, and while keep is set Update jumps back from frame 10 to frame
 * 4. Once the player leaves both states, the loop ends, the sound fades and the parent is
 * despawned at frame 17.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ThunderKeepAnim : MonoBehaviour
{
	public string anim;
	private tk2dSpriteAnimator flashAnim;
	private Transform flashTrans;
	private PlayerCtrl_Touch playerCtrl;
	private Transform parentTrans;
	public bool keep;
	private AudioObject soundObj;

    public new virtual void Awake()
    {
        flashAnim = (tk2dSpriteAnimator)gameObject.GetComponent(typeof(tk2dSpriteAnimator));
        flashTrans = (Transform)gameObject.GetComponent(typeof(Transform));
        // The parent, not this object, is what goes back to the pool.
        parentTrans = flashTrans.parent;
    }

    public new virtual void Start()
    {
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
    }

    public new virtual void Update()
    {
        if (flashAnim.CurrentFrame >= 10) if (playerCtrl.thunderKeep || playerCtrl.isSuperThunder) if (keep) flashAnim.PlayFromFrame(anim, 4);
        if (flashAnim.CurrentFrame >= 17) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(parentTrans);
        
        if (!playerCtrl.thunderKeep && !playerCtrl.isSuperThunder)
        {
            keep = false;
            if (soundObj != null) soundObj.FadeOut(0.5f);
        }
    }

    public new virtual void OnSpawned()
    {
        if (playerCtrl == null) playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        
        AudioController.Play("Electric");
        AudioController.Play("ElecRush");
        soundObj = AudioController.Play("ElecLoop");
        keep = true;
        // Random.Range with ints excludes the upper bound, so the start frame is 1 to 8.
        flashAnim.PlayFromFrame(anim, UnityEngine.Random.Range(1, 9));
    }
}
