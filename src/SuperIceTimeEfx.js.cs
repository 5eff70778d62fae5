/*
 * Shows a one-shot bone animation: each spawn plays the SuperIceTime clip, waits 0.99 seconds of
 * scaled time and returns the object to PublicPool.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
using SmoothMoves;

[Serializable]
public class SuperIceTimeEfx : MonoBehaviour
{
	private Transform thisTrans;
	private BoneAnimation thisAnim;

    public new virtual void Awake()
    {
        thisTrans = (Transform)gameObject.GetComponent(typeof(Transform));
        thisAnim = (BoneAnimation)gameObject.GetComponent(typeof(BoneAnimation));
    }

    public new virtual void Start()
    {
    }

    public new virtual void Update()
    {
    }

    public new virtual IEnumerator OnSpawned()
    {
        thisAnim.Play("SuperIceTime");
        // The despawn after this wait cuts off any part of the clip that runs past 0.99 seconds.
        yield return new WaitForSeconds(0.99f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thisTrans);
    }
}
