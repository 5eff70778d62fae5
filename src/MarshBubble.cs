using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MarshBubble : MonoBehaviour
{
    private Transform thisTrans;
    private tk2dSpriteAnimator thisAnim;
    private bool startAnim;
    private float animTime;
    private float animInterval;
    /// <summary>
    /// Starting x scale, read once in Start; both facings are set from this value, so repeated
    /// flips never compound.
    /// </summary>
    private float scaleX;

    public virtual void Awake()
    {
        thisTrans = (Transform) gameObject.GetComponent(typeof(Transform));
        thisAnim = (tk2dSpriteAnimator) gameObject.GetComponent(typeof(tk2dSpriteAnimator));
    }

    public virtual IEnumerator Start()
    {
        scaleX = thisTrans.localScale.x;
        // Integer overload, so the delay is 0, 1, 2 or 3 whole seconds; Update reuses it as the
        // first gap before the next replay.
        animInterval = UnityEngine.Random.Range(0, 4);
        yield return new UnityEngine.WaitForSeconds(animInterval);
        thisAnim.PlayFromFrame("MarshBubble", 1);
        startAnim = true;
        yield break;
    }

    public virtual void Update()
    {
        // Stays idle until Start's random delay has passed and the first play has begun.
        if (!startAnim)
            return;
        animTime += UnityEngine.Time.deltaTime;
        if (animTime < animInterval)
            return;
        animTime = 0f;
        // Integer range gives 0 or 1: 0 keeps the original facing, 1 mirrors it horizontally.
        int side = UnityEngine.Random.Range(0, 2);
        if (side == 0)
        {
            float newX = scaleX;
            Vector3 localScale = thisTrans.localScale;
            localScale.x = newX;
            thisTrans.localScale = localScale;
        }
        else
        {
            float newX = -scaleX;
            Vector3 localScale = thisTrans.localScale;
            localScale.x = newX;
            thisTrans.localScale = localScale;
        }
        thisAnim.PlayFromFrame("MarshBubble", 1);
        // Next gap is 3, 4 or 5 whole seconds.
        animInterval = UnityEngine.Random.Range(3, 6);
    }

    public virtual void Main()
    {
    }
}
