/*
 * Grows a pooled sprite effect and fades it in and then out, returning it to the pool when it is
 * gone. Every frame Update adds scaleSpeed per second to the X and Y scale. Alpha rises at four
 * times fadeSpeed until it reaches 1, which sets fade; from then it falls at fadeSpeed. Once alpha
 * is 0 or less, the object despawns itself into GamePool. OnSpawned and OnDespawned put back zero
 * alpha, the starting scale and fade = false, so each reuse replays the same cycle.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class CallEfxCtrl : MonoBehaviour
{
	
	
	private Transform thisTrans;
	public tk2dSprite thisSprite;
	public float		scaleSpeed;
	public float		fadeSpeed;
	
	public bool fade;
	
	public virtual void Start ()
	{
		if (thisTrans == null)
			thisTrans = (Transform)GetComponent (typeof(Transform));
	}
	
	public virtual void Update ()
	{
		{
			var scaleX = thisTrans.localScale.x + Time.deltaTime * scaleSpeed;
			Vector3 scale = thisTrans.localScale;
			scale.x = scaleX;
			
			thisTrans.localScale = scale;
		}
		{
			var scaleY = thisTrans.localScale.y + Time.deltaTime * scaleSpeed;
			Vector3 scale = thisTrans.localScale;
			scale.y = scaleY;
			
			thisTrans.localScale = scale;
		}
		// With fadeSpeed 1, alpha climbs from 0 to 1 in 0.25 s and then falls back to 0 over 1 s.
		if (fade) {
			{
				var alpha = thisSprite.color.a - Time.deltaTime * fadeSpeed;			
				Color color = thisSprite.color;
				color.a = alpha;
				
				thisSprite.color = color;
			}
		} else {
			{
				var alpha = thisSprite.color.a + Time.deltaTime * fadeSpeed * 4;			
				Color color = thisSprite.color;
				color.a = alpha;
				
				thisSprite.color = color;
			}
		}
		
		// The fade == false test makes this switch happen only once per cycle, at the peak.
		if (thisSprite.color.a >= 1 && fade == false) {
			fade = true;
		}
		
		// This comes after the alpha change, so a fresh spawn at alpha 0 is not despawned at once,
		// as long as fadeSpeed is positive.
		if (thisSprite.color.a <= 0) {
			PoolManager.Pools ["GamePool"].Despawn (thisTrans);
		}
	}
	
	public virtual void OnSpawned ()
	{
		// The pool can call OnSpawned before Start has cached the transform, so it is looked up
		// here as well.
		if (thisTrans == null)
			thisTrans = (Transform)GetComponent (typeof(Transform));
		{
			int alpha = 0;			
			Color color = thisSprite.color;
			color.a = alpha;
			
			thisSprite.color = color;
		}
		thisTrans.localScale = new Vector3 (0.4745681f, 0.4745681f, 0.4745681f);
		fade = false;
	}
	
	public virtual void OnDespawned ()
	{
		{
			int alpha = 0;			
			Color color = thisSprite.color;
			color.a = alpha;
			
			thisSprite.color = color;
		}
		thisTrans.localScale = new Vector3 (0.4745681f, 0.4745681f, 0.4745681f);
		fade = false;
	}

}
