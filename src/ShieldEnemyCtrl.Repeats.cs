using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class ShieldEnemyCtrl : MonoBehaviour {
	
    /// <summary>
    /// Knocks the enemy into a thrown fall: it resets the fall state, picks a bounce count, sets
    /// the launch direction, stops clashing clips, spawns hit feedback and damage text, and only
    /// after 0.8 s moves the object to layer 14.
    /// </summary>
    public IEnumerator Throw(float hp)
    {
		fallCount = 0;
		testTime = 0;
		ai = false;
		fallAlive = false;
		fallDead = true;
		
		fall = true;
	
 		fallSpeedx = Random.Range (0.2f, 0.3f);
	
		// The int overload of Random.Range leaves out the upper bound, so f is 0, 1 or 2. Both
		// branches below map it the same way (1 gives 3 bounces, 0 or 2 give 2), so the count does
		// not depend on isGround.
		f = Random.Range (0, 3);
		
		if (isGround) {
 			 if(f == 0){fallCount = 2;}
 			if(f == 1){fallCount = 3;}
			 if(f == 2){fallCount = 2;}
 		}
 		
 		if(!isGround){
 			
 			if(f == 0){fallCount = 2;}
 			if(f == 1){fallCount = 3;}
			 if(f == 2){fallCount = 2;}
 		}
	
		 FirstJumpSpeedThrow ();
	
		 if (!isGround) {
			jumpAir = true;
		 }
	
		 fallAnim = true;
	
		 // The fall pushes against the facing side. For example, with a positive scale x and
		 // fallSpeedx 0.25, fallX is -0.25.
		 if (thisAnimTrans.localScale.x > 0) {
			fallX = -fallSpeedx;
		 }else{
			fallX = fallSpeedx;
		 }
	
		 if(thisAnim.IsPlaying ("Defense")){thisAnim.Stop ("Defense");}
		 if(thisAnim.IsPlaying ("Hurt01")){thisAnim.Stop ("Hurt01");}
 		 if(thisAnim.IsPlaying ("Jump")){thisAnim.Stop ("Jump");}
		 if(thisAnim.IsPlaying ("JumpBuffter")){thisAnim.Stop ("JumpBuffter");}
		 if(thisAnim.IsPlaying ("JumpBuffter_Def")){thisAnim.Stop ("JumpBuffter_Def");}
		 else if(thisAnim.IsPlaying ("Hurt02")){thisAnim.Stop ("Hurt02");}
		 else if(thisAnim.IsPlaying ("Hurt03")){thisAnim.Stop ("Hurt03");}
		 else if(thisAnim.IsPlaying ("Hurt04")){thisAnim.Stop ("Hurt04");}
		 if(thisAnim.IsPlaying ("HurtR")){thisAnim.Stop ("HurtR");}
	
		 // The hit effect is spawned 0.1 above the enemy, shrunk to 0.52 scale, and handed back to
		 // the pool after 0.165 s.
		 hitInstance = PoolManager.Pools["PublicPool"].Spawn(hitPrefab, thisTransform.position + new Vector3(0f,0.1f,0f), Quaternion.Euler(0f,0f,0f));
		 hitInstance.localScale = new Vector3(0.52f,0.52f,0.52f);
		 AudioController.Play("ThrowHit");
		 PoolManager.Pools["PublicPool"].Despawn(hitInstance,0.165f);
	
		 DamageTextThrow((int)hp);
	
		 par.emissionRate = 40;
		 par.startSize = Random.Range (0.04f, 0.05f);
		 par.Play ();
	
		 StopCoroutine("Attack01");
		 StopCoroutine("Attack02");
		 StopCoroutine("Attack03");
		 StopCoroutine("Throw");
	
		 yield return new WaitForSeconds(0.8f);
	
		gameObject.layer = 14;
    }


	/// <summary>
	/// Runs one step of the fall. While bounces remain on the ground it sets the counting and jump
	/// flags. When the count has run out on the ground it plays the death landing. It then moves
	/// the enemy by one frame of fall velocity.
	/// </summary>
	public IEnumerator FallDown(){
		
		gravity = 9;

		if(isGround && fallCount > 0){
			fallCounting = true;
		}
	
		if(isGround && fallCount > 0){
			jump = true;
		}
	
		// fallAnim is set by Throw, so a thrown fall uses Fall01 and any other fall uses Fall02.
		if(fallAnim){
			thisAnim.Play("Fall01",PlayMode.StopAll);
		}
	
		if(!fallAnim){	
			thisAnim.Play("Fall02",PlayMode.StopAll);
		}
	
		// Only a grounded enemy with no bounces left gets here. Clearing fallDead and canThrowHit
		// blocks another throw hit, and Twink starts 0.15 s later.
		if (isGround && fallCount == 0) {
			AudioController.Play("FallDown");
			thisAnim.Play("FallDownDead",PlayMode.StopAll);
			gameObject.layer = 14;
			fallDead = false;
			canThrowHit = false;
			yield return new WaitForSeconds(0.15f);
			StartCoroutine (Twink());
		}
	
		fallMove.x = fallX;
    	fallMove.y = verticalSpeed;
    	fallMove.z = fallSpeedz;
    	thisTransform.Translate (fallMove * Time.deltaTime);
	}
		

	/// <summary>
	/// Pins the enemy next to targetTrans in the Fall01 pose and turns gravity off. After 0.19 s it
	/// flips the enemy to face the other way, turns gravity back on and applies the damage.
	/// </summary>
	public IEnumerator ThrowHitEnemy(int damege){
		
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Throw");
		
		thisAnim.Play("Fall01");
		
		useGrav = false;
		
		// The side is chosen from shareAttr's facing, not the enemy's own. A negative scale places
		// the enemy 0.01 to the left and 0.08 up, facing negative x, and then flips it to positive
		// x.
		if(shareAttr.thisAnimTrans.localScale.x < 0){
			thisTransform.position = targetTrans.position + new Vector3(-0.01f,0.08f,0);
			Vector3 scale = thisAnimTrans.localScale;
			scale.x = -0.000992f;
			thisAnimTrans.localScale = scale;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			scale = thisAnimTrans.localScale;
			scale.x = 0.000992f;
			thisAnimTrans.localScale = scale;
			ProcessHpFallThrow(damege);
		}else{
			thisTransform.position = targetTrans.position + new Vector3(0.01f,0.08f,0);
			Vector3 scale = thisAnimTrans.localScale;
			scale.x = 0.000992f;
			thisAnimTrans.localScale = scale;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			scale = thisAnimTrans.localScale;
			scale.x = -0.000992f;
			thisAnimTrans.localScale = scale;
			ProcessHpFallThrow(damege);
		}
	
	
	} 
	
	
	/// <summary>
	/// Blinks the renderer with gaps that shrink from 0.11 s to 0.03 s, ending visible. It then
	/// returns the enemy and its shadow to their pools and spawns smoke and loot at the last
	/// position.
	/// </summary>
	public IEnumerator Dead(){
		
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.11f);
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.093f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.08f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.07f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.06f);
	
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.05f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.04f);
	
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
 			animRender.enabled = false;
				yield return new WaitForSeconds(0.03f);
				
 			animRender.enabled = true;
				yield return new WaitForSeconds(0.03f);
		
			PoolManager.Pools["Enemy"].Despawn(thisTransform);
			spawnShadow.DeSpawn();
		
		deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0f,0f,-0.02f),Quaternion.Euler (0,0,0));
		PoolManager.Pools["PublicPool"].Despawn (deadSmokeInstance,1);
		
 		// n runs from 0 to 5, so food and bijou each drop with 1 in 6 odds and a coin with 4 in 6.
 		int n = Random.Range (0,6);
 		
        	if (n == 0) {	
        	
        	foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler (0,0,0));
     		
     		}
     		
     		else if(n == 1)
        	{
        	
 			bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler (0,0,0));
			
			}
			
				else
				{
				
				coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler (0,0,0));
				}
    	
    	if(gameLogic.canDropWeapons == true){
			float luckRandom = Random.value;
			
				// Random.value above 0.95 gives about a 5% chance of a weapon drop, and only when
				// the game logic allows weapon drops.
				if(luckRandom > 0.95f){
 			weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTransform.position.x,thisTransform.position.y,thisTransform.position.z), Quaternion.Euler (0,0,0));
 			// DontRequireReceiver keeps the send from logging an error when the item has no
 			// SetWeaponsIndex handler.
 			weaponsItemInstance.SendMessage("SetWeaponsIndex",enemyWeapons.weaponsIndex,SendMessageOptions.DontRequireReceiver);
 				}
 		}
	}
	
	
    public IEnumerator Freeze() {
			// FirstFreeze is stopped by name and then started by name, so freezing again restarts
			// it instead of running two copies.
			StopCoroutine("FirstFreeze");
			StartCoroutine("FirstFreeze");
	
			// Freezing ends both burn states and restores the tint before the ice pose is shown.
			burn = false;
			burn02 = false;
			modifyColor.ColorRecover();
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Throw");
	
			// Random.Range(1, 3) gives 1 or 2, which is an even pick between the two freeze clips.
			// defenseMode chooses the _Def set.
			int n = Random.Range(1, 3);
			if (defenseMode)
 			{
 				if (n == 1)
 				{
					 thisAnim.Play("Freeze01_Def");
				}else{
					thisAnim.Play("Freeze02_Def");
				}	
			}else{
				if (n == 1)
 				{
					 thisAnim.Play("Freeze01");
				}else{
					thisAnim.Play("Freeze02");
				}
			}
	
			iceFreezeInstance = PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab, thisTransform.position + new Vector3(0f,0f,-0.02f),Quaternion.Euler (0,0,0));
			yield return new WaitForSeconds(6);
			// All four freeze clips are stopped because this code does not keep track of which one
			// was played.
			thisAnim.Stop("Freeze01_Def");
			thisAnim.Stop("Freeze02_Def");
			thisAnim.Stop("Freeze01");
			thisAnim.Stop("Freeze02");
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
		}
		
		
	/// <summary>
	/// Every 0.4 s it rolls a coin: above 0.5 it starts a fresh Query and ends this one, otherwise
	/// it starts Angry.
	/// </summary>
	public IEnumerator Query(){
	
		yield return new WaitForSeconds(0.4f);
    		
       	float randomBattle = Random.value;
       	if(randomBattle > 0.5f){
     		StartCoroutine(Query());
     	}else{
 			StartCoroutine(Angry());
 		}
   }
   		
   
   /// <summary>
   /// Spawns four anger effects 0.22 s apart. The side is chosen again from the facing each time,
   /// and a scale x of exactly 0 spawns nothing.
   /// </summary>
   public IEnumerator Angry(){
  		
 		if(thisAnimTrans.localScale.x > 0){SpawnAngerEfxR();}else if(thisAnimTrans.localScale.x < 0){SpawnAngerEfxL();}
  		yield return new WaitForSeconds(0.22f);
 		if(thisAnimTrans.localScale.x > 0){SpawnAngerEfxR();}else if(thisAnimTrans.localScale.x < 0){SpawnAngerEfxL();}
  	 	yield return new WaitForSeconds(0.22f);
  		if(thisAnimTrans.localScale.x > 0){SpawnAngerEfxR();}else if(thisAnimTrans.localScale.x < 0){SpawnAngerEfxL();}
  		yield return new WaitForSeconds(0.22f);
  		if(thisAnimTrans.localScale.x > 0){SpawnAngerEfxR();}else if(thisAnimTrans.localScale.x < 0){SpawnAngerEfxL();}
  		
	}
}
