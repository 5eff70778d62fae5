/*
 * Pulses a tk2d sprite's alpha: each frame it moves alpha by fadeSpeed per second, downward until
 * it drops below minAlpha, then upward until it passes maxAlpha, snapping to the crossed bound and
 * reversing.
 */
using UnityEngine;

[System.Serializable]
public class GlowFade : MonoBehaviour
{
	private tk2dSprite thisSprite;
	/// <summary>
	/// False while alpha is falling, so the first frames fade down from the sprite's starting
	/// alpha.
	/// </summary>
	private bool fade;
	public float fadeSpeed;
	public float maxAlpha;
	public float minAlpha;
	
	// Use this for initialization
	void Start () {
		thisSprite = (tk2dSprite) GetComponent(typeof(tk2dSprite));
	}
	
	// Update is called once per frame
	void Update () {
		Color color;
		
		if(!fade){
			color = thisSprite.color;
			color.a = thisSprite.color.a - Time.deltaTime * fadeSpeed;
			thisSprite.color = color;
			if(thisSprite.color.a < minAlpha){
				color = thisSprite.color;
				color.a = minAlpha;
				thisSprite.color = color;
				fade = true;
			}
		}else{
			color = thisSprite.color;
			color.a = thisSprite.color.a + Time.deltaTime * fadeSpeed;
			thisSprite.color = color;
			if(thisSprite.color.a > maxAlpha){
				color = thisSprite.color;
				color.a = maxAlpha;
				thisSprite.color = color;
				fade = false;
			}
		}
	}
}
