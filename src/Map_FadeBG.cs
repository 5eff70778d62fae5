/*
 * Fades a tk2d sprite between invisible and fadeAlpha with iTween, and hides its Renderer once it
 * is faded out. Start sets alpha to zero and disables the renderer. FadeIn and FadeOut turn the
 * renderer back on and start a tween, and iTween sends each eased value to UpdateAlpha by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_FadeBG : MonoBehaviour {
	private tk2dSprite thisSprite;
	private Renderer render;
	public float fadeAlpha;
	public float fadeTime;
	
	public iTween.EaseType easeType;
	
	public virtual void OnDestroy (){
		thisSprite=null;
		render=null;
	}
	
	public virtual void Awake (){
		thisSprite=(tk2dSprite)GetComponent(typeof(tk2dSprite));
		render=(Renderer)GetComponent(typeof(Renderer));
	}
	
	public virtual void Start (){
		Color color=thisSprite.color;
		color.a=0;
		thisSprite.color=color;
		
		render.enabled=false;
		
	}
	
	public virtual void Update (){}
	
	public virtual void FadeIn (){
		if (!render.enabled)render.enabled=true;
		Color color=thisSprite.color;
		color.a=0;
		thisSprite.color=color;
		// Each frame, iTween calls UpdateAlpha on this GameObject with the eased value as it goes
		// from 0 to fadeAlpha over fadeTime seconds.
		iTween.ValueTo(gameObject, iTween.Hash("from",0, "to",fadeAlpha, "time",fadeTime, "onupdate","UpdateAlpha", "easetype",easeType));
	}
	
	public virtual IEnumerator FadeOut (){
		if (!render.enabled)render.enabled=true;
		var fadeAlpha = this.fadeAlpha;
		Color color=thisSprite.color;
		color.a=fadeAlpha;
		thisSprite.color=color;
		
		iTween.ValueTo(gameObject, iTween.Hash("from",fadeAlpha, "to",0, "time",fadeTime, "onupdate","UpdateAlpha", "easetype",easeType));
		// Waits 0.1 s longer than the tween so the last UpdateAlpha lands before the renderer is
		// switched off.
		yield return new WaitForSeconds(fadeTime+0.1f);
		render.enabled=false;
	}
	
	public virtual void UpdateAlpha (float newAlpha){
		Color color=thisSprite.color;
		color.a=newAlpha;
		thisSprite.color=color;
	}
	
}
