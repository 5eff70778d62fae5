/*
 * Darkens the background on request. FadeIn shows the sprite at alpha 0, and Update then raises
 * the alpha by changeSpeed per second until it reaches 0.7. Recover stops the fade and hides the
 * sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class DarkBG : MonoBehaviour
{
    private Renderer render;
    private tk2dSprite sprite;
    public float changeSpeed;
    private bool fadeIn;

    public DarkBG()
    {
        changeSpeed = 4;
    }

    public virtual void OnDestroy()
    {
        sprite = null;
    }

    public virtual void Awake()
    {
        render = (Renderer)GetComponent(typeof(Renderer));
        sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (fadeIn)
        {
            if (sprite.color.a < 0.7f)
            {
                // With changeSpeed 4 the fade takes about 0.175 s; the last step can end a little
                // above 0.7.
                float num = sprite.color.a + Time.deltaTime * changeSpeed;
                Color color = sprite.color;
                color.a = num;
                sprite.color = color;
            }
            // Stopping the fade leaves the sprite visible at its final alpha.
            if (sprite.color.a >= 0.7f)
                fadeIn = false;
        }
    }

    public virtual void FadeIn()
    {
        int num = 0;
        Color color = sprite.color;
        color.a = num;
        sprite.color = color;
        render.enabled = true;
        fadeIn = true;
    }

    public virtual void Recover()
    {
        fadeIn = false;
        int num = 0;
        Color color = sprite.color;
        color.a = num;
        sprite.color = color;
        render.enabled = false;
    }
}
