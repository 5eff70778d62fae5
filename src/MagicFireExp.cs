/*
 * Handles a fire explosion effect when it is spawned from a pool, damaging everything inside a
 * small sphere around it. OnSpawned finds the player controller, plays the explosion sound and
 * collects the colliders in range. It then sends each collider a series of damage messages with
 * the player's fire magic power, and sometimes a burn. The despawn and destroy handlers drop the
 * cached references, so each spawn looks them up again.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MagicFireExp : MonoBehaviour
{
	public float range = 0.1f;

	public LayerMask mask = -1;

	private PlayerCtrl_Touch playerCtrl;

	private Transform thisTrans;

	private Collider[] hits;

	private Collider hit;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator OnSpawned()
	{
		if (playerCtrl == null)
		{
			// The controller is found by the "Player" tag only when the cached field is null,
			// which is the case after every despawn.
			playerCtrl = (PlayerCtrl_Touch)((GameObject)GameObject.FindWithTag("Player")).GetComponent(typeof(PlayerCtrl_Touch));
		}
		// Converts the player's fire magic power to the single whole-number damage value sent to
		// every collider hit by this explosion.
		int dmg = Convert.ToInt32(playerCtrl.fireMagicPower);
		AudioController.Play("FireEXP");
		// The sphere centre sits slightly above and behind the object's position. The default mask
		// of -1 includes every layer.
		hits = Physics.OverlapSphere(thisTrans.position + new Vector3(0f, 0.015f, -0.09f), range, mask.value);
		// When at least one collider is hit, a random value of 0.8 or more (about a 20% chance)
		// starts the player's slow motion coroutine on this component.
		if (RuntimeServices.EqualityOperator(((Array)hits).Length, 0) == false)
		{
			float rand = UnityEngine.Random.value;
			if (!(rand < 0.8f))
			{
				StartCoroutine(playerCtrl.SlowMotionTest());
			}
		}
		for (int i = 0; i < ((Array)hits).Length; i++)
		{
			hit = (Collider)hits[i];
			((Component)hit.GetComponent<Collider>()).SendMessage("ProcessHpFire", dmg, SendMessageOptions.DontRequireReceiver);
			// Waits one frame between the fire message and the remaining messages for each
			// collider, so n hits take about n frames to process.
			yield return null;
			((Component)hit.GetComponent<Collider>()).SendMessage("ProcessHpAir", dmg, SendMessageOptions.DontRequireReceiver);
			((Component)hit.GetComponent<Collider>()).SendMessage("StageAtk", dmg, SendMessageOptions.DontRequireReceiver);
			float rand_0 = UnityEngine.Random.value;
			// About a one-in-three chance of also sending Burn with the value 7 to this collider.
			if (rand_0 < 0.33f)
			{
				((Component)hit.GetComponent<Collider>()).SendMessage("Burn", 7, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void OnDespawned()
	{
		playerCtrl = null;
		hits = null;
		hit = null;
	}

	public virtual void OnDestroy()
	{
		playerCtrl = null;
		hits = null;
		hit = null;
	}

	public virtual void Main()
	{
	}
}
