/*
 * Drives a scripted car drop: Play runs the "DropCar" animation on this object's Animation
 * component with timed sounds, and ShowCar makes the eight assigned renderers visible. A clamp
 * sound plays at once, a drop sound at 2.5 s and another clamp sound at 2.83 s.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ClampCarCtrl : MonoBehaviour {
	public Renderer render01;
	public Renderer render02;
	public Renderer render03;
	public Renderer render04;
	public Renderer render05;
	public Renderer render06;
	public Renderer render07;
	public Renderer render08;
	private Animation thisAnim;
	public ClampCarCtrl() {
	}

	public virtual void Awake() {
		// Cached once here; Play needs this object to carry an Animation component.
		this.thisAnim = (Animation)(object)this.GetComponent(typeof(Animation));
	}

	public virtual void Start() {
	}

	public virtual void Update() {
		// do nothing
	}

	public virtual global::System.Collections.IEnumerator Play() {
		this.thisAnim.Play("DropCar");
		AudioController.Play("Clamp");
		yield return new global::UnityEngine.WaitForSeconds(2.5f);
		AudioController.Play("DropCar");
		yield return new global::UnityEngine.WaitForSeconds(0.33f);
		AudioController.Play("Clamp");
	}

	public virtual void ShowCar() {
		this.render01.enabled = true;
		this.render02.enabled = true;
		this.render03.enabled = true;
		this.render04.enabled = true;
		this.render05.enabled = true;
		this.render06.enabled = true;
		this.render07.enabled = true;
		this.render08.enabled = true;
	}

	public virtual void Main() {
	}
}
