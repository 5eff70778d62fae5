/*
 * Shows a chapter title once. Awake hides the name text and the line sprite and applies the saved
 * language. Show then fades both in while it stretches the line from 67 units to length, plays the
 * chapter animation, fades out, turns the camera off and destroys the object. iTween drives the
 * fades and the stretch by calling UpdateAlpha and UpdateLength by name on each step, so those two
 * methods must keep these names.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ChapterTextCamera : MonoBehaviour
{
    /// <summary>
    /// When true, Start does not run Show, so Show has to be started from somewhere else.
    /// </summary>
    public bool notAuto;
    public Transform nameSpriteTrans;
    public tk2dTextMesh nameSprite;
    public tk2dSlicedSprite lineSprite;
    public Animation chapterAnim;
    public float length;
    public float lengthCH;
    public float lengthTime;
    public float fadeInTime;
    public float fadeOutTime;
    public iTween.EaseType alphaEaseType;
    public iTween.EaseType lengthEaseType;
    public float startTime;
    private Camera thisCam;
    private int language;
    private tk2dFontData fontCH;
    public string textCH;

    public virtual void Awake()
    {
        GameObject gameObject;
        // Language 1 selects the Chinese font branch below; a missing save key falls back to 0,
        // which keeps the font and text already set on the mesh.
        if (ES2.Exists("Language"))
            language = ES2.Load<int>("Language");
        else
            language = 0;
        thisCam = (Camera)GetComponent(typeof(Camera));
        nameSpriteTrans.localPosition = new Vector3(nameSpriteTrans.localPosition.x,-3.3f,nameSpriteTrans.localPosition.z);
        // Width 67 matches the from value of the stretch tween in Show, so the line does not jump
        // when that tween starts.
        lineSprite.dimensions = new Vector2(67,lineSprite.dimensions.y);
        Color color = nameSprite.color;
        color.a = 0;
        nameSprite.color = color;
        Color tempColor = lineSprite.color;
        tempColor.a = 0;
        lineSprite.color = tempColor;
        if (language == 1)
        {
            gameObject = (GameObject)Resources.Load("Font/ChineseFont01_Chapter/ChineseFont01_Chapterdata");
            fontCH = (tk2dFontData)gameObject.GetComponent(typeof(tk2dFontData));
            nameSprite.font = fontCH;
            nameSprite.LineSpacing = 0.21f;
            // lengthCH replaces the target width, so Show stretches the line to this value
            // instead.
            length = lengthCH;
            nameSprite.text = textCH;
        }
    }

    public virtual void Start()
    {
        if (!notAuto)
            StartCoroutine(Show());
    }

    public virtual void Update()
    {
    }

    public virtual System.Collections.IEnumerator Show()
    {
        yield return new WaitForSeconds(startTime);
        // Stops any tweens still running on this object so that a repeated Show does not leave two
        // alpha tweens running at once.
        iTween.Stop(gameObject);
        Hash fadeInHash = new Hash();
        fadeInHash.Add("from",0);
        fadeInHash.Add("to",1);
        fadeInHash.Add("time",fadeInTime);
        fadeInHash.Add("onupdate","UpdateAlpha");
        fadeInHash.Add("easetype",alphaEaseType);
        iTween.ValueTo(gameObject, fadeInHash);
        Hash lengthHash = new Hash();
        lengthHash.Add("from",67);
        lengthHash.Add("to",length);
        lengthHash.Add("time",lengthTime);
        lengthHash.Add("onupdate","UpdateLength");
        lengthHash.Add("easetype",lengthEaseType);
        iTween.ValueTo(gameObject, lengthHash);
        // The chapter animation starts 0.2 s before the stretch ends; with lengthTime 1 and
        // startTime 0.5 it plays at 1.3 s.
        yield return new WaitForSeconds(lengthTime - 0.2f);
        chapterAnim.Play("ChapterTextShow");
        yield return new WaitForSeconds(3);
        Hash fadeOutHash = new Hash();
        fadeOutHash.Add("from",1);
        fadeOutHash.Add("to",0);
        fadeOutHash.Add("time",fadeOutTime);
        fadeOutHash.Add("onupdate","UpdateAlpha");
        fadeOutHash.Add("easetype",alphaEaseType);
        iTween.ValueTo(gameObject, fadeOutHash);
        yield return new WaitForSeconds(fadeOutTime);
        thisCam.enabled = false;
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void UpdateAlpha(float newAlpha)
    {
        float num = newAlpha;
        Color color = nameSprite.color;
        color.a = num;
        nameSprite.color = color;
        float num2 = newAlpha;
        Color tempColor = lineSprite.color;
        tempColor.a = num2;
        lineSprite.color = tempColor;
    }

    public virtual void UpdateLength(float newLength)
    {
        float num = newLength;
        Vector2 dimensions = lineSprite.dimensions;
        dimensions.x = num;
        lineSprite.dimensions = dimensions;
    }
}
