/*
 * Drives the look of a character, its trail and its shield from the localScale.x of four control
 * transforms. Start caches a material instance for each renderer and shows texture 0 from each
 * array. Update copies one control's scale into the trail's alpha. LateUpdate then maps the other
 * controls' scales to a shader choice and to texture indices. A scale that falls outside every
 * band leaves the current texture or shader in place.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class CharacterTexCtrl : MonoBehaviour
{
	public Renderer chaRenderer;
	public Renderer trailRenderer;
	public Renderer shieldRenderer;
	public Shader shaderOn;
	public Shader shaderOff;
	public Texture2D[] chaTex;
	public Texture2D[] trailTex;
	public Texture2D[] shieldTex;
	/// <summary>
	/// Only localScale.x of these transforms is read. It is used as a plain number that selects the
	/// alpha, a texture index or a shader, not as a size.
	/// </summary>
	public Transform trailAlphaCtrl;
	public Transform chaTexCtrl;
	public Transform trailTexCtrl;
	public Transform shieldTexCtrl;
	private Material chaMat;
	private Material trailMat;
	private Material shieldMat;
	private int curTex;
	private int curTrailTex;
	private int curShieldTex;
	public virtual void Start() {
		// Reading material creates per-renderer instances, so later texture, colour and shader
		// changes affect only these renderers.
		chaMat = chaRenderer.material;
		trailMat = trailRenderer.material;
		shieldMat = shieldRenderer.material;
		// The indices start at 0, so each texture array needs at least one entry or Start throws.
		chaMat.mainTexture = chaTex[curTex];
		trailMat.mainTexture = trailTex[curTrailTex];
		shieldMat.mainTexture = shieldTex[curShieldTex];
	}
	public virtual void Update() {
		// The scale is used as the alpha directly. For example, a scale x of 0.4 gives the trail
		// alpha 0.4.
		float trailAlpha = trailAlphaCtrl.localScale.x;
		Color c = trailMat.color;
		c.a = trailAlpha;
		trailMat.color = c;
	}
	public virtual void LateUpdate() {
		// This runs in LateUpdate so it reads the control scales after this frame's animation and
		// Update calls have set them. The shader is swapped before the texture is assigned.
		ChaShaderUpdate();
		ChaTexUpdate();
		TrailTexUpdate();
		ShieldTexUpdate();
	}
	public virtual void ChaTexUpdate() {
		// Each band (n-0.5, n+0.1) selects index n-1. For example, a scale x of 3.0 lies in (2.5,
		// 3.1) and gives chaTex[2]. A gap value such as 1.3 matches no band and keeps the last
		// texture. chaTex needs ten entries to reach index 9.
		if(chaTexCtrl.localScale.x > 0.5f && chaTexCtrl.localScale.x < 1.1f) {
			curTex = 0;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 1.5f && chaTexCtrl.localScale.x < 2.1f) {
			curTex = 1;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 2.5f && chaTexCtrl.localScale.x < 3.1f) {
			curTex = 2;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 3.5f && chaTexCtrl.localScale.x < 4.1f) {
			curTex = 3;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 4.5f && chaTexCtrl.localScale.x < 5.1f) {
			curTex = 4;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 5.5f && chaTexCtrl.localScale.x < 6.1f) {
			curTex = 5;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 6.5f && chaTexCtrl.localScale.x < 7.1f) {
			curTex = 6;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 7.5f && chaTexCtrl.localScale.x < 8.1f) {
			curTex = 7;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 8.5f && chaTexCtrl.localScale.x < 9.1f) {
			curTex = 8;
			chaMat.mainTexture = chaTex[curTex];
		}else if(chaTexCtrl.localScale.x > 9.5f && chaTexCtrl.localScale.x < 10.1f) {
			curTex = 9;
			chaMat.mainTexture = chaTex[curTex];
		}
	}
	public virtual void TrailTexUpdate() {
		// This uses the same bands as ChaTexUpdate but stops at 7.1, so trailTex needs seven
		// entries. Any scale above 7.1 leaves the texture unchanged.
		if(trailTexCtrl.localScale.x > 0.5f && trailTexCtrl.localScale.x < 1.1f) {
			curTrailTex = 0;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 1.5f && trailTexCtrl.localScale.x < 2.1f) {
			curTrailTex = 1;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 2.5f && trailTexCtrl.localScale.x < 3.1f) {
			curTrailTex = 2;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 3.5f && trailTexCtrl.localScale.x < 4.1f) {
			curTrailTex = 3;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 4.5f && trailTexCtrl.localScale.x < 5.1f) {
			curTrailTex = 4;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 5.5f && trailTexCtrl.localScale.x < 6.1f) {
			curTrailTex = 5;
			trailMat.mainTexture = trailTex[curTrailTex];
		}else if(trailTexCtrl.localScale.x > 6.5f && trailTexCtrl.localScale.x < 7.1f) {
			curTrailTex = 6;
			trailMat.mainTexture = trailTex[curTrailTex];
		}
	}
	public virtual void ShieldTexUpdate() {
		// There are only three bands, so shieldTex needs three entries, for indices 0 to 2.
		if(shieldTexCtrl.localScale.x > 0.5f && shieldTexCtrl.localScale.x < 1.1f) {
			curShieldTex = 0;
			shieldMat.mainTexture = shieldTex[curShieldTex];
		}else if(shieldTexCtrl.localScale.x > 1.5f && shieldTexCtrl.localScale.x < 2.1f) {
			curShieldTex = 1;
			shieldMat.mainTexture = shieldTex[curShieldTex];
		}else if(shieldTexCtrl.localScale.x > 2.5f && shieldTexCtrl.localScale.x < 3.1f) {
			curShieldTex = 2;
			shieldMat.mainTexture = shieldTex[curShieldTex];
		}
	}
	public virtual void ChaShaderUpdate() {
		// Bands for texture indices 0, 4 and 9 use shaderOff, and every other value, including the
		// gaps between bands, uses shaderOn. For example, 5.0 gives shaderOff and 5.3 gives
		// shaderOn. The inequality checks avoid reassigning the shader every frame.
		if(chaTexCtrl.localScale.x > 0.5f && chaTexCtrl.localScale.x < 1.1f) {
			if(chaMat.shader != shaderOff) chaMat.shader = shaderOff;
		}else if(chaTexCtrl.localScale.x > 4.5f && chaTexCtrl.localScale.x < 5.1f) {
			if(chaMat.shader != shaderOff) chaMat.shader = shaderOff;
		}else if(chaTexCtrl.localScale.x > 9.5f && chaTexCtrl.localScale.x < 10.1f) {
			if(chaMat.shader != shaderOff) chaMat.shader = shaderOff;
		}else {
			if(chaMat.shader != shaderOn) chaMat.shader = shaderOn;
		}
	}
}
