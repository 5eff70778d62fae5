/*
 * Plays a pointing finger hint with an arrow. PlayFingerAnim restarts the FingerAnim coroutine,
 * which shows the finger, queues its clips and hides both finger and arrow after 3.39 s. Arrow
 * shows the arrow at full alpha with two sounds, and Update fades it out. FingerFadeIn and
 * FingerFadeOut choose which way Update fades the finger sprite.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FingerAim : MonoBehaviour
{
    public GameObject arrowObj;
    public Transform rootTrans;
    private Animation arrowAnim;
    private Animation thisAnim;
    private Renderer thisRender;
    private tk2dSprite thisSprite;
    private Renderer arrowRender;
    private tk2dSprite arrowSprite;
    private GameLogic gl;
    private bool fadeIn;

    public virtual void OnDestroy()
    {
        arrowObj = null;
        arrowAnim = null;
        thisAnim = null;
        thisRender = null;
        arrowRender = null;
        arrowSprite = null;
    }

    public virtual void Awake()
    {
        thisAnim = (Animation)GetComponent(typeof(Animation));
        thisRender = (MeshRenderer)GetComponent(typeof(MeshRenderer));
        thisSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
        arrowAnim = (Animation)arrowObj.GetComponent(typeof(Animation));
        arrowRender = (MeshRenderer)arrowObj.GetComponent(typeof(MeshRenderer));
        arrowSprite = (tk2dSprite)arrowObj.GetComponent(typeof(tk2dSprite));
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
    }

    public virtual void Start()
    {
        // On a 4/3 screen the whole hint is shrunk to 0.72 and moved.
        if (gl.screenRatio == "4/3")
        {
            rootTrans.localScale = new Vector3(0.72f,0.72f,0.72f);
            rootTrans.localPosition = new Vector3(42,-9,0);
        }
        thisAnim["fingerSpawn"].speed = 1.4f;
        arrowAnim["fingerArrow"].speed = 1.4f;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("r"))
            PlayFingerAnim();
        if (arrowRender.enabled)
        {
            // At 2 per second, a full-alpha arrow fades to 0 in 0.5 s.
            float num = arrowSprite.color.a - Time.deltaTime * 2;
            Color color = arrowSprite.color;
            color.a = num;
            arrowSprite.color = color;
        }
        if (thisRender.enabled)
            if (fadeIn)
            {
                // Fading in rises at 4 per second, taking 0.25 s from 0 to 1; fading out drops at
                // 13 per second, about 0.08 s from full.
                if (thisSprite.color.a < 1)
                {
                    float num2 = thisSprite.color.a + Time.deltaTime * 4;
                    Color tempColor = thisSprite.color;
                    tempColor.a = num2;
                    thisSprite.color = tempColor;
                }
            }
            else if (!(thisSprite.color.a <= 0))
            {
                float num3 = thisSprite.color.a - Time.deltaTime * 13;
                Color tempColor2 = thisSprite.color;
                tempColor2.a = num3;
                thisSprite.color = tempColor2;
            }
    }

    public virtual void Arrow()
    {
        arrowRender.enabled = true;
        AudioController.Play("FingerAim");
        arrowAnim.Play("fingerArrow");
        int num = 1;
        Color tempColor = arrowSprite.color;
        tempColor.a = num;
        arrowSprite.color = tempColor;
        AudioController.Play("Ding");
    }

    public virtual IEnumerator FingerAnim()
    {
        thisRender.enabled = true;
        thisAnim.Play("fingerSpawn");
        // Each queued clip's speed is set on its queued state: 1.4 for the finger loop and 1.6 for
        // the despawn.
        thisAnim.PlayQueued("finger").speed = 1.4f;
        thisAnim.PlayQueued("fingerDeSpawn").speed = 1.6f;
        // 3.39 s is a fixed wait, so if the clip speeds or lengths change, the renderers may hide
        // before or after the despawn clip ends.
        yield return new WaitForSeconds(3.39f);
        thisRender.enabled = false;
        arrowRender.enabled = false;
    }

    public virtual void FingerFadeIn()
    {
        int num = 0;
        Color tempColor = thisSprite.color;
        tempColor.a = num;
        thisSprite.color = tempColor;
        fadeIn = true;
    }

    public virtual void FingerFadeOut()
    {
        fadeIn = false;
    }

    public virtual void PlayFingerAnim()
    {
        // The coroutine is started by name so that it can be stopped by name, which lets a second
        // call restart the hint from the beginning.
        StopCoroutine("FingerAnim");
        StartCoroutine("FingerAnim");
    }
}
