/*
 * Holds a group of public per-object values with no behavior of its own except OnSpawned, which
 * resets them.
 */
using System;
using UnityEngine;
[Serializable]
public class SlopeCtrl : MonoBehaviour
{
	public float run_L;

	public float run_R;

	public float run_L_K;

	public float run_R_K;

	public float fall_L;

	public float fall_R;

	public float e_fall_L;

	public float e_fall_R;

	public int slopeMode;

	public float anim;

	public float e_anim;

	public float atkOffset_L;

	public float atkOffset_R;

	public float followAtkPos_L;

	public float followAtkPos_R;

	public float atkRange;

	public float shadowRot;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnSpawned()
	{
		this.run_L = 0f;
		this.run_R = 0f;
		this.run_L_K = 0f;
		this.run_R_K = 0f;
		this.fall_L = 0f;
		this.fall_R = 0f;
		this.e_fall_L = 0f;
		this.e_fall_R = 0f;
		this.slopeMode = 0;
		// anim and e_anim restart at 1, unlike every other field, which goes back to 0, so a reset
		// object starts with both at 1.
		this.anim = 1f;
		this.e_anim = 1f;
		this.atkOffset_L = 0f;
		this.atkOffset_R = 0f;
		this.followAtkPos_L = 0f;
		this.followAtkPos_R = 0f;
		this.atkRange = 0f;
		this.shadowRot = 0f;
	}
}
