/*
 * Shows a pooled marker in two stages and then returns it to the pool. OnSpawned waits yieldTime01
 * and swaps the first sprite and the arrow for a shaking second sprite, with an optional Ding. It
 * then waits yieldTime02 and despawns. OnDespawned restores the first state for the next spawn.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;

[Serializable]
public class Stage13_Marvel : MonoBehaviour
{
	public Renderer marvel01Render;
	
	public Renderer marvel02Render;
	
	public Animation marvel02Anim;
	public Renderer arrowRender;
	public float yieldTime01;
	public float yieldTime02;
	
	public bool sfx = true;
	private Transform thisTrans;
	
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent (typeof(Transform));
	}
	
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator OnSpawned ()
	{
		yield return new WaitForSeconds (yieldTime01);
		marvel01Render.enabled = false;
		arrowRender.enabled = false;
		marvel02Render.enabled = true;
		marvel02Anim.Play ("MarvelShake");
		if (sfx) {
			AudioController.Play ("Ding");
		}
		yield return new WaitForSeconds (yieldTime02);
		PoolManager.Pools ["GamePool"].Despawn (thisTrans);
	}
	
	/// <summary>
	/// Without this reset, the next spawn would begin by showing the second sprite.
	/// </summary>
	public virtual void OnDespawned ()
	{
		marvel01Render.enabled = true;
		arrowRender.enabled = true;
		marvel02Render.enabled = false;
		marvel02Anim.Stop ("MarvelShake");
	}
}
