/*
 * ChangeAlpha and RecoverAlpha switch a sprite between 70% and full opacity while keeping its
 * colour, and OnDespawned resets it to opaque white.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ThunderKeepAlpha : MonoBehaviour
{
	public tk2dSprite sprite;

    public new virtual void Start()
    {
    }

    public new virtual void Update()
    {
    }

    public new virtual void ChangeAlpha()
    {
        float alpha = 0.7f;
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }

    public new virtual void RecoverAlpha()
    {
        int alpha = 1;
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }

    public new virtual void OnDespawned()
    {
        // This also drops any tint, unlike RecoverAlpha, which changes alpha only.
        sprite.color = new Color(1, 1, 1, 1);
    }
}
