/*
 * Runs the king's duel intro. Public methods swap the king sprite between three named faces and
 * show, animate or shake the pair of swords. The pool callbacks restart the king animation and
 * hide the swords. The animation lookups are cached in Awake, so the sword objects must be
 * assigned before the object wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class DuelStart_King : MonoBehaviour
{
    public GameObject sword_L;
    public GameObject sword_R;
    public GameObject swordGroup;
    private Animation sword_L_Anim;
    private Animation sword_R_Anim;
    private Animation groupAnim;
    private tk2dSprite thisSprite;
    private Animation thisAnim;

    public virtual void Awake()
    {
        thisSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
        thisAnim = (Animation)GetComponent(typeof(Animation));
        sword_L_Anim = (Animation)sword_L.GetComponent(typeof(Animation));
        sword_R_Anim = (Animation)sword_R.GetComponent(typeof(Animation));
        groupAnim = (Animation)swordGroup.GetComponent(typeof(Animation));
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void KingFace01()
    {
        // Face 01 also hides both swords, and they stay hidden until Sword runs.
        thisSprite.spriteId = thisSprite.GetSpriteIdByName("KingFace01");
        ((MeshRenderer)sword_L.GetComponent(typeof(MeshRenderer))).enabled = false;
        ((MeshRenderer)sword_R.GetComponent(typeof(MeshRenderer))).enabled = false;
    }

    public virtual void KingFace02()
    {
        thisSprite.spriteId = thisSprite.GetSpriteIdByName("KingFace02");
    }

    public virtual void KingFace03()
    {
        thisSprite.spriteId = thisSprite.GetSpriteIdByName("KingFace03");
    }

    public virtual void Sword()
    {
        ((MeshRenderer)sword_L.GetComponent(typeof(MeshRenderer))).enabled = true;
        ((MeshRenderer)sword_R.GetComponent(typeof(MeshRenderer))).enabled = true;
        sword_L_Anim.Play("Sword_L");
        sword_R_Anim.Play("Sword_R");
    }

    public virtual void SwordShake()
    {
        groupAnim.Play("SwordShake");
    }

    public virtual void OnSpawned()
    {
        // Stopping first rewinds the clip, so a reused instance starts KingAnim from the beginning
        // instead of carrying on.
        thisAnim.Stop("KingAnim");
        thisAnim.Play("KingAnim");
    }

    /// <summary>
    /// Hides the swords so that a reused instance does not show them before Sword is called.
    /// </summary>
    public virtual void OnDespawned()
    {
        ((MeshRenderer)sword_L.GetComponent(typeof(MeshRenderer))).enabled = false;
        ((MeshRenderer)sword_R.GetComponent(typeof(MeshRenderer))).enabled = false;
    }
}
