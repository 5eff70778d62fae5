/*
 * Tweens this renderer's "_Emission" shader colour from changeColor back to initialColor each time
 * EmissiveFlash is called. iTween drives the tween and feeds each interpolated colour to
 * UpdateEmission.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ChangeEmmisive : MonoBehaviour
{
	public Color initialColor;
	public Color changeColor;
	public iTween.EaseType inEmissionEasetype;
	public iTween.EaseType outEmissionEasetype;
	public float time;
	private float currentTime;
	private float interval = 1;
	public virtual void Awake() {
	}
	public virtual void Start() {
	}
	public virtual void Update() {
	}
	public virtual void EmissiveFlash() {
		// iTween calls UpdateEmission on this GameObject with each eased colour for time seconds,
		// using inEmissionEasetype as the curve.
		iTween.ValueTo(gameObject, new Hash{{"from", changeColor}, {"to", initialColor}, {"time", time}, {"onupdate", "UpdateEmission"}, {"easetype", inEmissionEasetype}});
	}
	public virtual void UpdateEmission(Color newColor) {
		// Reading material gives this renderer its own material instance, so the flash only
		// recolours this object.
		GetComponent<Renderer>().material.SetColor("_Emission", newColor);
	}
}
