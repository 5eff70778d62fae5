/*
 * Pooled hand effect: once spawned, it plays one of two attack animations and a sound, damages
 * what it overlaps, then flickers and returns itself to the pool. OnSpawned drives the sequence.
 * After 0.1 s it runs Cast, and 2.67 s later it starts Twink, which blinks the renderer and then
 * despawns the object. Damage direction follows the sign of the object's x scale, which the
 * spawner sets.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class DeathHand : MonoBehaviour
{
	private Transform thisTrans;
	private SmoothMoves.BoneAnimation thisAnim;
	private Renderer render;
	
	/// <summary>
	/// Layers that Cast's overlap test considers; assigned in the inspector.
	/// </summary>
	public LayerMask hitMask;
	private Collider[] hitsC;
	private Collider hitC;
	
	/// <summary>
	/// Damage amount sent with every hit message; the constructor fixes it at 10.
	/// </summary>
	private int atkPower;
	
	public DeathHand()
	{
		atkPower = 10;
	}

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (SmoothMoves.BoneAnimation)GetComponent(typeof(SmoothMoves.BoneAnimation));
		render = (Renderer)GetComponent(typeof(Renderer));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnSpawned()
	{
		// The int overload of Range excludes the maximum, so i is 1 or 2 and each animation has an
		// even chance.
		int i = UnityEngine.Random.Range(1, 3);
		if (i == 1)
		{
			thisAnim.Play("Attack01");
		}
		else
		{
			thisAnim.Play("Attack02");
		}
		AudioController.Play("DeathHand");
		yield return new WaitForSeconds(0.1f);
		Cast();
		yield return new WaitForSeconds(2.67f);
		StartCoroutine(Twink());
	}

	public virtual void Cast()
	{
		// Radius 0.2 around the hand; with no overlaps the loop below sends nothing.
		hitsC = UnityEngine.Physics.OverlapSphere(thisTrans.position, 0.2f, hitMask.value);
		for (int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			// Only the first collider found gets SoundFX, so the sound plays once however many are
			// hit.
			if (i == 0)
			{
				hitC.GetComponent<Collider>().SendMessage("SoundFX", SendMessageOptions.DontRequireReceiver);
			}
			// A positive x scale sends the right-hand message; zero or negative sends the
			// left-hand one.
			if (!(thisTrans.localScale.x <= 0f))
			{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR", atkPower, SendMessageOptions.DontRequireReceiver);
				continue;
			}
			hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL", atkPower, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Waits shrink from 0.11 s to 0.03 s so the blinking speeds up, totalling 0.893 s. The
	/// renderer ends enabled, so a reused instance is visible the next time it spawns.
	/// </summary>
	public virtual IEnumerator Twink()
	{
		render.enabled = false;
		yield return new WaitForSeconds(0.11f);
		render.enabled = true;
		yield return new WaitForSeconds(0.093f);
		render.enabled = false;
		yield return new WaitForSeconds(0.08f);
		render.enabled = true;
		yield return new WaitForSeconds(0.07f);
		render.enabled = false;
		yield return new WaitForSeconds(0.06f);
		render.enabled = true;
		yield return new WaitForSeconds(0.05f);
		render.enabled = false;
		yield return new WaitForSeconds(0.04f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		// Returns the hand to the same GamePool that DeathHandTarget spawns it from.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
}
