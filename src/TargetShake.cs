/*
 * Replays a shake animation on this object each time StageAtk is called, at four times normal
 * speed.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetShake : MonoBehaviour
{
	private Animation thisAnim;

	private Transform thisTrans;

	private AudioController publicAudio;

	public virtual void Awake()
	{
		publicAudio = GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)) as AudioController;
		thisTrans = GetComponent(typeof(Transform)) as Transform;
		thisAnim = GetComponent(typeof(Animation)) as Animation;
	}

	public virtual void Start()
	{
		thisAnim["targetShake"].speed = 4f;
	}

	public virtual void Update()
	{
	}

	public virtual void StageAtk(float damage)
	{
		// Stop then Play restarts the clip, so each hit begins a fresh shake.
		thisAnim.Stop("targetShake");
		thisAnim.Play("targetShake");
	}

	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
	}

	public virtual void Main()
	{
	}
}
