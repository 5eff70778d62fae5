/*
 * Runs an electric rush as a Unity coroutine on the player: its first step plays the MagicRush
 * animation, writes weapon, rush and vertical-motion fields, sends CoolFlash and plays the
 * ElecRush sound. It then spawns twelve trail-and-glow bursts from the PublicPool pool in three
 * identical groups, each ordered trail 01, 03, 02, 03 with waits of 0.0195, 0.0195 and 0.039
 * seconds between them. Each burst is offset to the side given by the sign of the animation
 * transform's x scale and mirrored to match. Each trail gets a timed despawn before the shared
 * instance fields are cleared. Unless rushKeep is set, FireExpSp runs once at the start and a
 * ChargeCastFall01/ChargeCastFall02 pair runs after nine of the twelve bursts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour 
{
 	/// <summary>
 	/// Takes effect only when run through StartCoroutine; calling it directly just builds the
 	/// iterator. Everything up to the first yield, including the first burst, happens in the frame
 	/// the coroutine starts. No guard here stops a second start, so two runs would interleave while
 	/// writing the same instance fields.
 	/// </summary>
 	public IEnumerator MagicRushElectric ()
 	{
 		// rushKeep gates this call and every later ChargeCastFall pair, and it is read afresh at
 		// each check, so a change mid-rush only affects the checks still to come.
 		if (!rushKeep)
 				spLogic.FireExpSp();
 				
 		// The animation and these fields are set before any effect spawns, so other code reading
 		// magicRush or weaponState in the same frame already sees the new values; nothing in this
 		// coroutine sets magicRush back to false.
 		thisAnimation.Play("MagicRush");
 		WeaponHand();
 		weaponState = 1;
		putWeaponTime = 5;
 		putTime = 0;
 		magicRush = true;

		// Zeroing vertical speed drops any jump or fall speed carried into the rush, and the
		// grounded flag is cleared; gravity is set to 110 and this coroutine never restores its
		// earlier value.
		verticalSpeed = 0;
		isGround = false;
		gravity = 110;
		
		// With the default SendMessage options Unity logs an error if no component on this
		// GameObject has a CoolFlash method, unlike the glow messages below, which pass
		// DontRequireReceiver.
		gameObject.SendMessage("CoolFlash");
        AudioController.Play("ElecRush");
 		
 		// Positive x scale places the burst 0.06 to the right with trail x scale 1; anything else,
 		// including exactly 0, places it 0.06 to the left with x scale -1. Both branches lift it
 		// 0.1. The check repeats before every burst, so turning mid-rush flips the later bursts.
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			// Only x scale is overwritten; y and z keep what the pooled instance already has.
 			// Setting x on both branches means a mirrored scale left from an earlier use of the
 			// same pooled object cannot carry over.
 			magicTrailInstance01.localScale = new Vector3(1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			// The glow spawns at the same point as the trail but tilted 35 degrees about x.
 			// ThunderRushColor is sent only when the pool returned an instance, and
 			// DontRequireReceiver keeps it silent if nothing handles it.
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance01.localScale = new Vector3(-1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		// The timed despawn returns the trail to the pool after 0.55 seconds, outliving this step;
 		// trails 01, 02 and 03 use 0.55, 0.6 and 0.7 seconds.
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01, 0.55f);	
 		
 		// Clearing the class fields right after scheduling the despawn leaves no reference to an
 		// instance that may already be back in the pool and reused.
 		magicTrailInstance01 = null;
 		magicGlowInstance = null;
 		
 		// First of nine ChargeCastFall pairs. Each StartCoroutine launches a separate
 		// ChargeCastFall01 run alongside this one, so repeated starts overlap rather than queue;
 		// ChargeCastFall02 is an ordinary call that returns before the next line.
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		// WaitForSeconds uses scaled time and resumes on a frame once the interval has passed, so
 		// at 60 fps (about 0.0167 s per frame) a 0.0195 s wait lasts about two frames and real
 		// spacing depends on frame rate.
 		yield return new WaitForSeconds(0.0195f);
 		
 		// This first 03 burst of a group is the only burst in each group with no ChargeCastFall
 		// pair after it.
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;
 		
 		yield return new WaitForSeconds(0.0195f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			// Trail 02 is despawned after 0.6 s and followed by the second charge-fall pair of the
 			// group.
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(-1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02, 0.6f);	
 		
 		magicTrailInstance02 = null;
 		magicGlowInstance = null;
 		
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		// The 0.039 s wait is twice the short one and is the longest gap in each group; across all
 		// three groups the waits add up to 6 × 0.0195 + 3 × 0.039 = 0.234 s.
 		yield return new WaitForSeconds(0.039f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			// Closing 03 burst of the first group; unlike the opening 03, it is followed by a
 			// charge-fall pair.
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;

		if (!rushKeep) {
			StartCoroutine(ChargeCastFall01());
   			ChargeCastFall02();
 		}
 		
 		// The second group begins with no wait, so this 01 burst and the 03 burst above spawn in
 		// the same frame, and their two charge-fall pairs run back to back.
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance01.localScale = new Vector3(1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance01.localScale = new Vector3(-1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		// The spawn point is read from thisTransform.position at each burst, so if the player
 		// moves during the rush the bursts are spread along that movement instead of stacking on
 		// one spot.
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01, 0.55f);	
 		
 		magicTrailInstance01 = null;
 		magicGlowInstance = null;
 		
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		// The second group repeats the first group's timing exactly: 0.0195, 0.0195, then 0.039
 		// seconds.
 		yield return new WaitForSeconds(0.0195f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;
 		
 		yield return new WaitForSeconds(0.0195f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(-1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		// Same 0.6 s lifetime as the first 02 trail, so overlapping trails from different bursts
 		// leave the pool at staggered times.
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02, 0.6f);	
 		
 		magicTrailInstance02 = null;
 		magicGlowInstance = null;
 		
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		yield return new WaitForSeconds(0.039f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;

 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}
 		
 		// As with the second group, the third group's 01 burst follows the previous 03 burst in
 		// the same frame.
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance01.localScale = new Vector3(1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance01 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail01Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance01.localScale = new Vector3(-1, magicTrailInstance01.localScale.y, magicTrailInstance01.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01, 0.55f);	
 		
 		magicTrailInstance01 = null;
 		magicGlowInstance = null;
 		
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		// The third group's waits match the first two, keeping all three groups the same length.
 		yield return new WaitForSeconds(0.0195f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;
 		
 		yield return new WaitForSeconds(0.0195f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance02 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail02Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance02.localScale = new Vector3(-1, magicTrailInstance02.localScale.y, magicTrailInstance02.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02, 0.6f);	
 		
 		magicTrailInstance02 = null;
 		magicGlowInstance = null;
 		
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}

 		// Last wait; after it one final 03 burst and one charge-fall check run, and the coroutine
 		// ends with no trailing wait, so the sequence spans about 0.234 s of scaled time plus
 		// frame rounding.
 		yield return new WaitForSeconds(0.039f);
 		
 		if (thisAnimTrans.localScale.x > 0){
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		else {
 			magicTrailInstance03 = PoolManager.Pools["PublicPool"].Spawn(thunderMagicTrail03Prefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0));
 			magicTrailInstance03.localScale = new Vector3(-1, magicTrailInstance03.localScale.y, magicTrailInstance03.localScale.z);
 			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, thisTransform.position + new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0));
 			if (magicGlowInstance != null)
				 magicGlowInstance.SendMessage("ThunderRushColor", SendMessageOptions.DontRequireReceiver);
 		}
 		// This trail still has 0.7 s of scheduled life when the coroutine ends, so the effect
 		// stays visible after the method has returned.
 		PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03, 0.7f);	
 		
 		magicTrailInstance03 = null;
 		magicGlowInstance = null;

 		// Ninth and last charge-fall pair; after it the coroutine finishes, and none of the fields
 		// written in its first step are reset here.
 		if (!rushKeep) {
 			StartCoroutine(ChargeCastFall01());
 			ChargeCastFall02();
 		}
 	}
}
