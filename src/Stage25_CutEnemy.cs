/*
 * Plays a cutscene enemy's look and flee animations with matching sounds and mirrors it
 * horizontally through its X scale.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

[System.Serializable]
public class Stage25_CutEnemy : MonoBehaviour
{
    public Transform thisAnimTrans;
    public BoneAnimation thisAnim;
    public Stage25_CutEnemy() : base() { }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator Look()
    {
        thisAnim.Play("Look");
        // Look only runs as a coroutine, and the sound starts 0.17 seconds after the animation.
        yield return new WaitForSeconds(0.17f);
        AudioController.Play("CutMarvel2");
    }

    public virtual void RunAway()
    {
        thisAnim["RunAway"].speed = 2;
        thisAnim.Play("RunAway");
        AudioController.Play("CutCry");
    }

    public virtual void FlipL()
    {
        Vector3 scale = thisAnimTrans.localScale;
        // The two flip methods differ only in sign, keeping the same fixed magnitude.
        scale.x = -0.000992f;
        thisAnimTrans.localScale = scale;
    }

    public virtual void FlipR()
    {
        Vector3 scale = thisAnimTrans.localScale;
        scale.x = 0.000992f;
        thisAnimTrans.localScale = scale;
    }
}
