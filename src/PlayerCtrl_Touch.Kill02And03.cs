/*
 * Two coroutines play scripted finishing moves on a target transform. Each one drives the target
 * through SendMessage calls and direct position writes, and plays animation clips and sounds at
 * fixed timed waits. Each also spawns pooled blood effects that remove themselves after a delay,
 * and zooms the camera in and then back out. Both set safeMode, killMode and layer 14 at the
 * start. Kill02 restores them in its last lines, while Kill03's own body never resets them. The
 * messages use DontRequireReceiver, so a target without a matching handler raises no error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public partial class PlayerCtrl_Touch : MonoBehaviour {
	/// <summary>
	/// The waits add up to 0.46+0.44+0.1+0.46+0.15+0.15+0.53+0.37+0.3 = 2.96 seconds, and the
	/// protected kill state lasts that long.
	/// </summary>
	IEnumerator Kill02 (Transform t)
	{
		Cancel();
		KillShock();
		KillTrophy();
		
		killTrans = t;
		// These three settings stay in force until the end of the coroutine; if it is stopped
		// partway, the restore at the bottom never runs.
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
    	
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		// Lowers the target's z by 0.01 so its depth differs from the player's; for example, z 0
		// becomes -0.01.
		var fixZ = t.position;
    	fixZ.z = t.position.z - 0.01f;
    	t.position = fixZ;
		
    	thisAnimation.Play("Catch02");	
		AudioController.Play("DragGround");
		AudioController.Play("FallDown");
		
		// killZoom is set together with the close zoom and cleared together with the zoom-out
		// further down, so the two stay paired.
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds (0.46f);
		thisAnimation.Stop("Catch02");
		thisAnimation.Play("Kill02");
	
		AudioController.Play("Dodge");
		WeaponHand();
		weaponState = 1;
		putWeaponTime = 5;
		putTime = 0;
		
		yield return new WaitForSeconds (0.44f);
		
		t.SendMessage("KillShake", SendMessageOptions.DontRequireReceiver);
		Shake();
		// Facing comes from the sign of thisAnimTrans.localScale.x. When it is positive, the blood
		// spawns 0.08 to the right with x scale 1; otherwise it spawns 0.08 to the left with x
		// scale -1, which mirrors the effect.
		if(thisAnimTrans.localScale.x > 0){
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = 1;
    		killBloodInstance.localScale = bloodScale;
    	}else{
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)-0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = -1;
    		killBloodInstance.localScale = bloodScale;
    	}
   		// The delayed Despawn is scheduled before killBloodInstance is overwritten by the next
   		// spawn, so each pooled effect still returns to the pool after 0.48 seconds.
   		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance,(float)0.48);	
		AudioController.Play("HitFresh");
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Stab");
		
		
		yield return new WaitForSeconds (0.1f);
		// Same mirrored blood burst as above, repeated 0.1 seconds later for a second hit.
		if(thisAnimTrans.localScale.x > 0){
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = 1;
    		killBloodInstance.localScale = bloodScale;
    	}else{
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)-0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = -1;
    		killBloodInstance.localScale = bloodScale;
    	}
   		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance,(float)0.48);	
		
		
		
		yield return new WaitForSeconds (0.46f);
		t.SendMessage("KillShake02", SendMessageOptions.DontRequireReceiver);
		Shake();
		
		AudioController.Play("HitFresh");
		AudioController.Play("Bleed");
		t.SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
		// The third burst comes together with the death sound and the second shake message to the
		// target.
		if(thisAnimTrans.localScale.x > 0){
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = 1;
    		killBloodInstance.localScale = bloodScale;
    	}else{
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)-0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = -1;
    		killBloodInstance.localScale = bloodScale;
    	}
   		PoolManager.Pools["PublicPool"].Despawn(killBloodInstance,(float)0.48);		
		
		yield return new WaitForSeconds (0.15f);
		Shake();
		// The fourth and last killBlood03 burst, followed by one more shake with no blood.
		if(thisAnimTrans.localScale.x > 0){
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = 1;
    		killBloodInstance.localScale = bloodScale;
    	}else{
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood03Prefab, thisTransform.position+new Vector3((float)-0.08,(float)0.001,(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = -1;
    		killBloodInstance.localScale = bloodScale;
    	}
    	PoolManager.Pools["PublicPool"].Despawn(killBloodInstance,(float)0.48);	
		
		yield return new WaitForSeconds (0.15f);
		Shake();
		
		yield return new WaitForSeconds (0.53f);
		
		thisAnimation.Stop("Kill02");
		thisAnimation.Play("Kill02_2");

		AudioController.Play("Dodge");
		
		// The final spurt uses killBlood01Prefab with a smaller offset (0.02 x, 0.008 y) and stays
		// for 0.57 seconds instead of 0.48.
		if(thisAnimTrans.localScale.x > 0){
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood01Prefab, thisTransform.position+new Vector3((float)0.02,(float)(0.008),(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = 1;
    		killBloodInstance.localScale = bloodScale;
    	}else{
    		killBloodInstance = PoolManager.Pools["PublicPool"].Spawn(killBlood01Prefab, thisTransform.position+new Vector3((float)-0.02,(float)(0.008),(float)-0.027), Quaternion.Euler(35.0f,0.0f,0.0f));
    		var bloodScale = killBloodInstance.localScale;
    		bloodScale.x = -1;
    		killBloodInstance.localScale = bloodScale;
    	}
    	PoolManager.Pools["PublicPool"].Despawn(killBloodInstance,(float)0.57);		
		
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Bleed2");
		
		cameraCtrl.Shake04();
		
		// The kill zoom ends here, 0.67 seconds before the player leaves the protected state.
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
		
		yield return new WaitForSeconds (0.37f);
		
		// JumpBuffer is started by its string name, so StopCoroutine("JumpBuffer") can halt it.
		StartCoroutine("JumpBuffer");
		
		
		yield return new WaitForSeconds (0.3f);
		
				
		
		// Layer 10 and the cleared flags put the player back into normal play, but only after
		// JumpBuffer has run for 0.3 seconds.
		safeMode = false;
		killMode = false;
		gameObject.layer = 10;



	}
	IEnumerator Kill03 (Transform t)
	{
		// Unlike Kill02, this sequence does not call KillShock.
		Cancel();
		KillTrophy();
		safeMode = true;
		killMode = true;
		gameObject.layer = 14;
    	
		t.SendMessage("Hp0", SendMessageOptions.DontRequireReceiver);
		
		
		//kill react01
		if(thisAnimTrans.localScale.x > 0){
			if(thisTransform.position.x >= boundaryRight.position.x-0.2f){
				var rightX = boundaryRight.position.x-0.2f;
				var rightPos = thisTransform.position;
				rightPos.x = rightX;
				thisTransform.position = rightPos;
				
			}
			
    		// A two-argument Vector3 has z 0, so the target takes the player's exact z here; 0.3
    		// seconds later it is pushed 0.01 apart.
    		t.position = thisTransform.position+new Vector3((float)0.16,(float)0);
    	}else{
    		if(thisTransform.position.x <= boundaryLeft.position.x+0.2f){
				var leftX = boundaryLeft.position.x+0.2f;
				var leftPos = thisTransform.position;
				leftPos.x = leftX;
				thisTransform.position = leftPos;
			}
    		t.position = thisTransform.position+new Vector3((float)(-0.16),(float)0);
    	}
		
    	thisAnimation.Play("Catch");
		
		killZoom = true;
		cameraCtrl.MaxZoomPos02();
		
		yield return new WaitForSeconds (0.3f);
		
		var fixZ = t.position;
    	fixZ.z = t.position.z + 0.01f;
    	t.position = fixZ;
		
		// Snaps the target onto the player's x so the follow-up throw animations start from the
		// player's position.
		var fixX = t.position;
    	fixX.x = thisTransform.position.x;
    	t.position = fixX;
		
		thisAnimation.Stop("Catch");
		thisAnimation.Play("Kill03");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		// The target's flip alternates through the throws: the side chosen here is reversed in the
		// next two phases and restored in the fourth.
		if(thisAnimTrans.localScale.x > 0){
    		t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
    	}else{
    		t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
    	}
		AudioController.Play("KillFallGround");
		
		
		
		yield return new WaitForSeconds (0.19f);
		
		//kill react02
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		if(thisAnimTrans.localScale.x > 0){
    		// Smoke and cast effects appear on the facing side at this impact and on the opposite
    		// side at the next one.
    		KillSmokeL();
			KillCastL();
    	}else{
    		KillSmokeR();
			KillCastR();
    	}
		
		
		yield return new WaitForSeconds (0.13f);
		
		
		thisAnimation.Stop("Kill03");
		thisAnimation.Play("Kill03_2");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if(thisAnimTrans.localScale.x > 0){
    		t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
    	}else{
    		t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
    	}
		AudioController.Play("KillFallGround");
		
		
		yield return new WaitForSeconds (0.19f);
		
		
		//kill react03
		cameraCtrl.Shake04();
		t.SendMessage("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
		if(thisAnimTrans.localScale.x > 0){
    		KillSmokeR();
			KillCastR();
    	}else{
    		KillSmokeL();
			KillCastL();
    	}
		
		yield return new WaitForSeconds (0.13f);
		
		// The branch is chosen by the current facing before the next animation starts; the checks
		// below read localScale.x again after this call.
		if(thisAnimTrans.localScale.x > 0){
    		ScaleL();
    	}else{
    		ScaleR();
    	}
		
		thisAnimation.Stop("Kill03_2");
		thisAnimation.Play("Kill03_3");
		t.SendMessage("KillFall", SendMessageOptions.DontRequireReceiver);
		if(thisAnimTrans.localScale.x > 0){
    		t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
    	}else{
    		t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
    	}
		
		yield return new WaitForSeconds (0.18f);
		
		//kill react04
		if(thisAnimTrans.localScale.x > 0){
			t.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
    	}else{
    		t.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
    	}
    	// This is the same boundary clamp as the opening one, but the target is also raised 0.15
    	// in y.
    	if(thisAnimTrans.localScale.x > 0){
			if(thisTransform.position.x >= boundaryRight.position.x-0.2f){
				var rightX1 = boundaryRight.position.x-0.2f;
				var rightPos1 = thisTransform.position;
				rightPos1.x = rightX1;
				thisTransform.position = rightPos1;
			}
    		t.position = thisTransform.position+new Vector3((float)0.16,(float)0.15,(float)0);
    	}else{
    		if(thisTransform.position.x <= boundaryLeft.position.x+0.2f){
				var leftX1 = boundaryLeft.position.x+0.2f;
				var leftPos1 = thisTransform.position;
				leftPos1.x = leftX1;
				thisTransform.position = leftPos1;
			}
    		t.position = thisTransform.position+new Vector3((float)(-0.16),(float)0.15,(float)0);
    	}
    	t.SendMessage("ProcessHpKillDead02", SendMessageOptions.DontRequireReceiver);
		t.SendMessage("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds (0.2f);
		
		thisAnimation.Stop("Kill03_3");
		// KillRush is started from an IEnumerator, not a name, so StopCoroutine with a string
		// cannot halt it.
		StartCoroutine(KillRush());
		
		yield return new WaitForSeconds (0.3f);
		
		//kill react05
		t.SendMessage("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
		cameraCtrl.Shake04();
		
		yield return new WaitForSeconds (0.1f);
		
		// Random.value returns a value from 0 to 1, so the slow-motion coroutine starts in about
		// half of these kills.
		var choice = Random.value;
		if (choice > 0.5f)
		{				
			StartCoroutine(SlowMotionTest());
		}
		
		
		// Only the zoom is undone here; safeMode, killMode and the layer stay as they were set at
		// the start of Kill03.
		killZoom = false;
		cameraCtrl.MaxZoomPos01();
		
	}
}
