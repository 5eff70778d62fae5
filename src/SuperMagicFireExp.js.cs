/*
 * Deals a single burst of fire damage when spawned. It looks up the player, scales the super combo
 * power, and sends damage, burn and sound messages to each collider inside a small sphere.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class SuperMagicFireExp : MonoBehaviour
{
	public float range =  0.1f;
	public LayerMask mask =  -1;
	private PlayerCtrl_Touch playerCtrl;
	private Transform thisTrans;
	private Collider[] hits;
	private Collider hit;

    public new virtual void Awake()
    {
        thisTrans = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public new virtual void Start()
    {
    }

    public new virtual void Update()
    {
    }

    public new virtual void OnSpawned()
    {
        if (playerCtrl == null) playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        // Power is 150% of superComboPower, truncated toward zero: 7 gives 10.
        int power = (int)(playerCtrl.superComboPower * 1.5f);
        // The sphere's centre is offset 0.015 up and 0.09 toward negative z from the object, with
        // radius range.
        hits = Physics.OverlapSphere(thisTrans.position + new Vector3(0, 0.015f, -0.09f), range, mask.value);
        
        if ((hits).Length != 0)
        {
            var slowChance = UnityEngine.Random.value;
            // There is one roll per explosion, and only when something was hit. A value of 0.9 or
            // more gives about a 10% chance.
            if (slowChance >= 0.9) StartCoroutine(playerCtrl.SlowMotionTest());
        }
        
        for (int i = 0; i < (hits).Length; i++)
        {
            hit = hits[i];
            hit.GetComponent<Collider>().SendMessage("ProcessHpAir", power, SendMessageOptions.DontRequireReceiver);
            hit.GetComponent<Collider>().SendMessage("ProcessHpFire", power, SendMessageOptions.DontRequireReceiver);
            hit.GetComponent<Collider>().SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
            // Burn gets the fixed value 4, not power.
            hit.GetComponent<Collider>().SendMessage("Burn", 4, SendMessageOptions.DontRequireReceiver);
            var deadSFX = UnityEngine.Random.value;
            // Each hit rolls separately, so about one in ten targets gets EnemyDeadSFX.
            if (deadSFX > 0.9) hit.GetComponent<Collider>().SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
        }
    }

    public new virtual void OnDespawned()
    {
        playerCtrl = null;
    }
}
