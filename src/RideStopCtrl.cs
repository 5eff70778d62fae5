/*
 * Plays a cart's braking scene, in which a trader jumps off and runs away. Awake loads the hero
 * prefab chosen by gl.outfit and places it under heroPos. The Stop coroutine runs the timed steps
 * and sets the stop and traderRun flags. Update reads those flags every frame to slow the shake
 * and wheel animations and to move the trader and its dialog. JumpShake hides the hero and swaps
 * the cart to another shake animation.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using Boo.Lang.Runtime;

[Serializable]
public class RideStopCtrl : MonoBehaviour
{
	public BoneAnimation rideAnim;
	public BoneAnimation horseAnim01;
	public BoneAnimation horseAnim02;
	public BoneAnimation wheelAnim01;
	public BoneAnimation wheelAnim02;
	private Animation thisAnim;
	private GameLogic gl;
	
	public Transform traderTrans;
	public BoneAnimation traderAnim;
	public Renderer traderRender;
	public Renderer traderShadowRender;
	
	private GameObject heroPrefabObj;
	private Transform heroPrefab;
	private SkinnedMeshRenderer heroRender;
	private Transform heroTrans;
	public Transform heroPos;
	
	private bool stop;
	private bool traderRun = false;
	
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	public virtual void Awake ()
	{
		gl = (GameLogic)GameObject.FindWithTag ("GameLogic").GetComponent (typeof(GameLogic));
		
		// Outfit 0 loads the default hero, and any other value loads the outfit prefab with that
		// number in its name.
		if (gl.outfit == 0) {
			heroPrefabObj = ((GameObject)(Resources.Load ("Stage_Ride/Hero/RideHero")));
		} else {
			heroPrefabObj = ((GameObject)(Resources.Load ("Stage_Ride/Outfit/RideHero_O" + gl.outfit)));
		}
		
		
		heroPrefab = (Transform)heroPrefabObj.GetComponent (typeof(Transform));
		heroTrans = (Transform)((Transform)Instantiate (heroPrefab, new Vector3 (1.599734f, 0.334954f, -0.2351603f), Quaternion.Euler (35, 0, 0))).GetComponent (typeof(Transform));
		heroRender = (SkinnedMeshRenderer)heroTrans.gameObject.GetComponent (typeof(SkinnedMeshRenderer));
		// Setting the parent keeps the world position, so the localPosition on the next line is
		// what places the hero under heroPos.
		heroTrans.parent = 	heroPos;
		heroTrans.localPosition = new Vector3 (-43.86069f, 104.9513f, -29.8303f);
		
		
		thisAnim = (Animation)GetComponent (typeof(Animation));
	}
		
	public virtual void Start ()
	{
		traderRender.enabled = false;
		traderShadowRender.enabled = false;
		dialogPrefab = PoolManager.Pools ["PublicPool"].prefabs ["Dialog"];
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		//煞車搖晃控制
		if (stop) {
			// The shake loses 40 fps per second, so shaking at 30 fps comes to rest in 0.75 s. The
			// wheels slow at 6.5 fps per second.
			rideAnim ["Shake"].fps -= Time.deltaTime * 40;
			wheelAnim01 ["Rotate"].fps -= Time.deltaTime * 6.5f;
			wheelAnim02 ["Rotate"].fps -= Time.deltaTime * 6.5f;
			
			// The negated test clamps any value below zero, and also a NaN, back to 0.
			if (!(rideAnim ["Shake"].fps >= 0)) {
				rideAnim ["Shake"].fps = 0;
			}
			if (!(wheelAnim01 ["Rotate"].fps >= 0)) {
				wheelAnim01 ["Rotate"].fps = 0;
			}
			if (!(wheelAnim02 ["Rotate"].fps >= 0)) {
				wheelAnim02 ["Rotate"].fps = 0;
			}
		}
		
		if (traderRun) {
			traderAnim.CrossFade ("Run", 0.2f);
			// The trader moves along its local +X at 0.5 units per second.
			traderTrans.Translate (new Vector3 (1, 0, 0) * Time.deltaTime * 0.5f);
			
			if (dialogInstance != null) {
				
				// This uses the same X offset that Dialog63 spawns with, so the bubble stays above
				// the running trader.
				var dialogX = traderTrans.position.x - 0.1394241f;			
				Vector3 dialogPos = dialogInstance.position;
				dialogPos.x = dialogX;
				
				dialogInstance.position = dialogPos;
			}
		}
	}
	
	//停止 停止時動畫（嚇一跳）
	public virtual IEnumerator Stop ()
	{
		rideAnim.Play ("Run");
		rideAnim.Play ("Shake");
		horseAnim01.Play ("Stop");
		horseAnim02.Play ("Stop");
		wheelAnim01.Play ("Rotate");
		wheelAnim02.Play ("Rotate");
		thisAnim.Play ("RideStop");
		stop = true;
		yield return new WaitForSeconds (2.8f);
		horseAnim01.CrossFade ("Idle");
		horseAnim02.CrossFade ("Idle");
		yield return new WaitForSeconds (0.6f);
		rideAnim.Play ("TraderJump");
		traderAnim.Play ("Jump");
		traderRender.enabled = true;
		traderShadowRender.enabled = true;
		AudioController.Play ("TraderJump");
		yield return new WaitForSeconds (0.28f);
		AudioController.Play ("Footstep");
		yield return new WaitForSeconds (0.12f);
		Dialog63 ();
		yield return new WaitForSeconds (0.6f);
		traderRun = true;
		yield return new WaitForSeconds (2);
		// A dialog exists only when canDialog was true in Dialog63, so the despawn uses the same
		// check.
		if (gl.canDialog)
			PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
		dialogInstance = null;
		yield return new WaitForSeconds (1);
		traderRun = false;
		stop = false;
		traderTrans.gameObject.SetActiveRecursively (false);
	}
	
	public virtual void JumpShake ()
	{
		// This leaves stop unchanged, so if a brake is still running, Update keeps changing the
		// Shake fps.
		heroRender.enabled = false;
		rideAnim.Stop ("Run");
		rideAnim.Stop ("Shake");
		rideAnim.Play ("JumpShake02");
	}
	
	public virtual void Dialog63 ()
	{
		// With canDialog off, no bubble is spawned and dialogInstance stays null.
		if (gl.canDialog) {
			dialogInstance = PoolManager.Pools ["PublicPool"].Spawn (dialogPrefab, traderTrans.position + new Vector3 (-0.1394241f, 0.1357416f, 0.0719183f), Quaternion.Euler (35, 0, 0));
			dialogInstance.SendMessage ("Msg", 63, 	SendMessageOptions.DontRequireReceiver);
			//20130625 R系統
			dialogInstance.SendMessage ("ZoomR", 	SendMessageOptions.DontRequireReceiver);
		}
	}
}
