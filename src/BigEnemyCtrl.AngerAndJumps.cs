/*
 * Drives the big enemy's anger and roar effects, its run smoke, and its jump and knockback fall
 * states. Facing is read from the sign of thisAnimTrans.localScale.x, and most effects are pooled
 * prefabs spawned from "PublicPool" and despawned after a fixed delay. DoRoar counts time and
 * starts Roar by name, and Roar in turn starts AngerEfx. The jump and fall methods stop the attack
 * coroutines by name and despawn an active dash effect from "GamePool". FirstJump, SecondJump and
 * ThirdJump set fall, clear ai and switch to layer 14 after 0.8 seconds, while FallDownA clears
 * fall, restores ai and puts the enemy back on layer 9.
 */
using UnityEngine;
using System.Collections;

public partial class BigEnemyCtrl : MonoBehaviour {

	/// <summary>
	/// Spawns the angry marker 0.22 above the enemy, parented to it and mirrored in x to match the
	/// facing, then despawns it after 1 second. If localScale.x is exactly zero, nothing is
	/// spawned.
	/// </summary>
	public virtual void Angry()
	{
		if(thisAnimTrans.localScale.x > 0)
		{
			Transform angryInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(0f, 0.22f, 0.07f), Quaternion.identity, thisTransform);
			angryInstance.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
		}
		else if(thisAnimTrans.localScale.x < 0)
		{
			Transform angryInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(0f, 0.22f, 0.07f), Quaternion.identity, thisTransform);
			angryInstance.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// Emits four anger bursts 0.22 seconds apart, about 0.66 seconds in all. Facing is read again
	/// before each burst, so turning during the sequence switches the side of the later bursts.
	/// Negative x selects the R variant and positive x the L variant, and zero skips that burst.
	/// </summary>
	public virtual IEnumerator AngerEfx()
	{
		if(thisAnimTrans.localScale.x < 0)
			SpawnAngerEfxR();
		
		else if(thisAnimTrans.localScale.x > 0)
			SpawnAngerEfxL();
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x < 0)
			SpawnAngerEfxR();
		
		else if(thisAnimTrans.localScale.x > 0)
			SpawnAngerEfxL();
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x < 0)
			SpawnAngerEfxR();
		
		else if(thisAnimTrans.localScale.x > 0)
			SpawnAngerEfxL();
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x < 0)
			SpawnAngerEfxR();
		
		else if(thisAnimTrans.localScale.x > 0)
			SpawnAngerEfxL();
	}

	/// <summary>
	/// Places a burst 0.05 to the right with a whole-degree tilt between 37 and 70 degrees, since
	/// the int overload of Random.Range is used. Only the local x scale is forced to 1. The y and z
	/// scale are kept from the pooled instance, and the burst is despawned after 0.53 seconds.
	/// </summary>
	public virtual void SpawnAngerEfxR()
	{
		Transform angerEfxInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab, thisTransform.position + new Vector3(0.05f, 0.09f, 0.03f), 
             Quaternion.Euler(new Vector3(35f, 0f, Random.Range(-37, -70))), thisTransform);
		angerEfxInstance.localScale = new Vector3(1f, angerEfxInstance.localScale.y, angerEfxInstance.localScale.z);	
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f, PathologicalGames.PoolManager.Pools["PublicPool"].group);	
	}
	
	/// <summary>
	/// Mirror of SpawnAngerEfxR: the burst is offset 0.05 to the left, tilted the other way and
	/// flipped with an x scale of -1.
	/// </summary>
	public virtual void SpawnAngerEfxL()
	{
		Transform angerEfxInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab, thisTransform.position + new Vector3(-0.05f, 0.09f, 0.03f), 
             Quaternion.Euler(new Vector3(35f, 0f, Random.Range(37, 70))), thisTransform);			
		angerEfxInstance.localScale = new Vector3(-1f, angerEfxInstance.localScale.y, angerEfxInstance.localScale.z);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f, PathologicalGames.PoolManager.Pools["PublicPool"].group);	
	}

	/// <summary>
	/// Uses Time.deltaTime, so it is meant to run once per frame. The timer only grows while the
	/// enemy is neither fallen nor attacking, but the threshold is checked every call and redrawn
	/// each time as an integer from 10 to 14. A roar can therefore fire on any frame after 10
	/// seconds, and always fires once the timer reaches 14.
	/// </summary>
	public virtual void DoRoar() 
	{
		if(!fall && !isAttack)
			roarTime += Time.deltaTime;
		
		if(roarTime >= Random.Range(10,15))
		{
			roarTime = 0;
			
			gameLogic.EnemyRoarRecover();
			
			// Random.value has about an 80% chance of being 0.2 or more. When it is lower, the
			// timer still resets and EnemyRoarRecover still runs, but no roar plays.
			float rand = Random.value;
			
			if(rand >= 0.2f)
				StartCoroutine("Roar");
		}
	}	
	
	/// <summary>
	/// Resets the roar timer, so the 10 to 14 second count starts over.
	/// </summary>
	public virtual void RoarRecover() => roarTime = 0;
	
	/// <summary>
	/// Interrupts a playing Throw even while attacking. Otherwise it roars only when the enemy is
	/// neither attacking nor fallen. The state is not checked again after the 0.37 second wait, so
	/// the effects and sounds still play if a fall started in the meantime.
	/// </summary>
	public virtual IEnumerator Roar()
	{
		if(thisAnim.IsPlaying("Throw"))
		{
			thisAnim.Stop("Throw");
			thisAnim.Play("Roar");
			yield return new WaitForSeconds(0.37f);
			StartCoroutine("AngerEfx");
			AudioController.Play("BigEnemyRoar");
			
			AudioController.Play("Dodge");
		}
		else if(isAttack == false && fall == false)
		{
			thisAnim.Play("Roar");
			yield return new WaitForSeconds(0.37f);
			StartCoroutine("AngerEfx");
			AudioController.Play("BigEnemyRoar");
			
			AudioController.Play("Dodge");
		}
	}

	/// <summary>
	/// Plays the laugh only when the enemy is neither attacking nor fallen. Nothing else happens.
	/// </summary>
	public virtual void Laugh()
	{
		if(isAttack == false && fall == false)
			thisAnim.Play("Laugh");
	}	
	
	/// <summary>
	/// Emits three smoke puffs shrinking from 0.28 to 0.25 to 0.15. The first puff comes 0.03
	/// seconds before the other two. With a positive x scale, the puffs sit up to 0.01 to the left
	/// and get MoveL. Any other scale, zero included, gives right-side puffs and MoveR.
	/// DontRequireReceiver lets the puffs work even if the prefab has no handler for the message.
	/// </summary>
	public virtual IEnumerator RunSmoke()
	{
		if(thisAnimTrans.localScale.x > 0)
		{
			runSmokeInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
            new Vector3( Random.Range(0f,-0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance != null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f, 0.28f, 0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.03f);
			runSmokeInstance02 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
             new Vector3(Random.Range(0f,-0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance02 != null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f, 0.25f, 0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}
			
			runSmokeInstance03 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
             new Vector3(Random.Range(0f,-0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance03 != null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveL", SendMessageOptions.DontRequireReceiver);
			}	
		}
		else
		{
			runSmokeInstance = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
             new Vector3( Random.Range(0f,0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance != null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f, 0.28f, 0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(0.03f);
			runSmokeInstance02 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
             new Vector3(Random.Range(0f,0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance02 != null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f, 0.25f, 0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
			
			runSmokeInstance03 = (Transform)PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab, thisTransform.position + 
             new Vector3(Random.Range(0f,0.01f) ,Random.Range(-0.04f,-0.02f) ,Random.Range(0.07f,0.09f)), Quaternion.Euler(new Vector3(35f, 0f, 0f)));
			
			if(runSmokeInstance03 != null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveR", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Only the references are dropped here; the pooled puffs are not despawned by this method.
		runSmokeInstance = null;
		runSmokeInstance02 = null;
		runSmokeInstance03 = null;
	}

	/// <summary>
	/// Snaps the height to groundHeight and marks the enemy as grounded.
	/// </summary>
	public virtual void IsGround() 
	{ 	
		thisTransform.position = new Vector3(thisTransform.position.x, groundHeight, thisTransform.position.z);
		isGround = true;
	}					
	
	/// <summary>
	/// Lowers the ground level, so a later IsGround snaps the enemy to y = -2.
	/// </summary>
	public virtual void FallGround() => groundHeight = -2.0f;	
	
	/// <summary>
	/// Ignored while the enemy is fallen or JumpBuffter is playing. It cancels dash, rush, attacks
	/// and catch before jumping. Calling StopCoroutine with a string only stops coroutines that
	/// were started with that same string.
	/// </summary>
	public virtual IEnumerator JumpRunXZ(float x) 
	{ 				
		if(fall == false && thisAnim.IsPlaying("JumpBuffter") == false)
		{		
	
			dash = false;
			
			dashDir = false;
			
			StopCoroutine("Attack01");	
			
			StopCoroutine("Attack02");	
			
			StopCoroutine("Attack03");	
			
			StopCoroutine("Rush");	
			
			rushAtk = false;
			
			// The dash effect is only despawned and cleared while it is active. An inactive
			// instance keeps its reference.
			if(dashEfxInstance != null)
			{
				if(dashEfxInstance.gameObject.active == true)
				{
					PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);

					dashEfxInstance = null;
				}
			}

			
			StopCoroutine("Catch");
			
			JumpMoveX(x);
			JumpMoveZ(-1.0f);

			thisAnim["Jump"].speed = 1.3f;
			
			thisAnim.Play("Jump");
			
			jumpSpeed2 = 0.8f;
			
			gravity = 4.5f;
			
			jumpAir = true;
			
			// For exactly one frame jumpSpeed2 is 0.8, and from then on it is 1.3.
			yield return null;
			
			jumpSpeed2 = 1.3f;
		}
	}

	/// <summary>
	/// Same as JumpRunXZ, but with no sideways movement (x = 0).
	/// </summary>
	public virtual IEnumerator JumpRunZ () 
	{ 		
		if(fall == false && thisAnim.IsPlaying("JumpBuffter") == false)
		{		
	
			dash = false;
			
			dashDir = false;
			
			StopCoroutine("Attack01");	
			
			StopCoroutine("Attack02");	
			
			StopCoroutine("Attack03");	
			
			StopCoroutine("Rush");	
			
			rushAtk = false;
			
			if(dashEfxInstance != null)
			{
				if(dashEfxInstance.gameObject.active == true)
				{
					PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);

					dashEfxInstance = null;
				}
			}

			
			StopCoroutine("Catch");
			
			JumpMoveX(0.0f);
			JumpMoveZ(-1.0f);

			thisAnim["Jump"].speed = 1.3f;
			
			thisAnim.Play("Jump");
			
			jumpSpeed2 = 0.8f;
			
			gravity = 4.5f;
			
			jumpAir = true;
			
			yield return null;
			
			jumpSpeed2 = 1.3f;
		}
	}	

	
	/// <summary>
	/// Starts a survivable knockback: fallAlive is set and fallDead is cleared. It also clears
	/// jumpAtk, disables ai and resets fallCount and testTime.
	/// </summary>
	public virtual IEnumerator FirstJump ()
	{
		if(jumpAtk == true)
			jumpAtk = false;
		
		fallCount = 0;
		
		testTime = 0;

		ai = false;

		fallDead = false;
		
		fallAlive = true;
		
		fall = true;
		
		fallSpeedx = Random.Range(0.15f, 0.3f);

		// The int overload of Random.Range gives 0, 1 or 2.
		f = Random.Range(0,3);

		// Every branch sets fallCount to 2, so neither f nor isGround changes the result here.
		// fallCount is set before FirstJumpSpeed is called.
		if(isGround == true)
		{
			if (f == 0)
				fallCount = 2;
			
			if (f == 1)				
				fallCount = 2;
			
			if (f == 2)
				fallCount = 2;
		}
		else if(isGround == false)
		{
			if (f == 0)
				fallCount = 2;
			
			if (f == 1)				
				fallCount = 2;
			
			if (f == 2)
				fallCount = 2;
		}
		
		FirstJumpSpeed();
		
		if(isGround == false)
			jumpAir = true;
		
		fallAnim = true;
		
		// A tie on x counts as the enemy being at or right of the target: fallX becomes positive
		// and the sprite scale is set positive. Otherwise both become negative.
		if (thisAnimTrans.position.x >= targetTrans.position.x)
		{
			fallX = fallSpeedx;
			thisAnimTrans.localScale = new Vector3(0.00089301f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);			
		}			
		else
		{
			fallX = -fallSpeedx;
			thisAnimTrans.localScale = new Vector3(-0.00089301f, thisAnimTrans.localScale.y, thisAnimTrans.localScale.z);
		}
		// Of the three jump methods, only FirstJump plays this dust particle burst.
		par.emissionRate = 40;

		par.startSize = Random.Range(0.04f, 0.05f);
		
		par.Play();
		
		StopCoroutine("Attack01");
		
		StopCoroutine("Attack02");
		
		StopCoroutine("Attack03");
		
		StopCoroutine("Rush");	
		
		rushAtk = false;
		
		if(dashEfxInstance != null)
		{
			if(dashEfxInstance.gameObject.active == true)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);

				dashEfxInstance = null;
			}
		}
		
		StopCoroutine("Catch");
		
		// The layer switches to 14 only after this wait. A FallDownA that finishes earlier would
		// have its layer 9 overwritten.
		yield return new WaitForSeconds(0.8f);
		
		gameObject.layer = 14;	
	}

	/// <summary>
	/// Like FirstJump, but fallSpeedx is drawn from 0.2 to 0.3, and the facing scale and particles
	/// are left unchanged.
	/// </summary>
	public virtual IEnumerator SecondJump ()
	{
		if(jumpAtk == true)
			jumpAtk = false;
		
		fallCount = 0;
		
		testTime = 0;
		
		ai = false;
		
		fallDead = false;
		
		fallAlive = true;
		
		fall = true;
		
		fallSpeedx = Random.Range(0.2f, 0.3f);
		
		f = Random.Range(0,3);
		
		// On the ground, f of 0 or 1 gives 3 bounces, a 2 in 3 chance, and f of 2 gives 2. In the
		// air it is always 2.
		if(isGround == true)
		{
			if (f == 0)
				fallCount = 3;
			
			if (f == 1)				
				fallCount = 3;
			
			if (f == 2)
				fallCount = 2;
		}
		else if(isGround == false)
		{
			if (f == 0)
				fallCount = 2;
			
			if (f == 1)				
				fallCount = 2;
			
			if (f == 2)
				fallCount = 2;
		}
		
		FirstJumpSpeed();
		
		if(isGround == false)
			jumpAir = true;
		
		fallAnim = true;
		
		if (thisAnimTrans.position.x >= targetTrans.position.x)
			fallX = fallSpeedx;
		
		else
			fallX = -fallSpeedx;
		
		StopCoroutine("Attack01");
		
		StopCoroutine("Attack02");
		
		StopCoroutine("Attack03");
		
		StopCoroutine("Rush");	
		
		rushAtk = false;
		
		if(dashEfxInstance != null)
		{
			if(dashEfxInstance.gameObject.active == true)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
				
				dashEfxInstance = null;
			}
		}
		
		StopCoroutine("Catch");
		
		yield return new WaitForSeconds(0.8f);
		
		gameObject.layer = 14;	
	}
	
	/// <summary>
	/// Starts a fatal knockback: fallDead is set and fallAlive is cleared. fallCount follows the
	/// same odds as SecondJump.
	/// </summary>
	public virtual IEnumerator ThirdJump ()
	{
		if(jumpAtk == true)
			jumpAtk = false;
		
		fallCount = 0;
		
		testTime = 0;
		
		ai = false;
		
		fallAlive = false;
		
		fallDead = true;
		
		fall = true;

		// A beheaded enemy flies faster, from 0.30 to 0.32, with a random z drift of up to ±0.05.
		// Otherwise z drift is zero.
		if(behead == true)
		{
			fallSpeedx = Random.Range(0.30f, 0.32f);
			fallSpeedz = Random.Range(-0.05f, 0.05f);
		}
		else
		{
			fallSpeedx = Random.Range(0.15f, 0.3f);
			fallSpeedz = 0;
		}
		
		f = Random.Range(0,3);
		
		if(isGround == true)
		{
			if (f == 0)
				fallCount = 3;
			
			if (f == 1)				
				fallCount = 3;
			
			if (f == 2)
				fallCount = 2;
		}
		else if(isGround == false)
		{
			if (f == 0)
				fallCount = 2;
			
			if (f == 1)				
				fallCount = 2;
			
			if (f == 2)
				fallCount = 2;
		}
		
		FirstJumpSpeed();
		
		if(isGround == false)
			jumpAir = true;
		
		fallAnim = true;
		
		if (thisAnimTrans.position.x >= targetTrans.position.x)
			fallX = fallSpeedx;			
		
		else
			fallX = -fallSpeedx;
		
		StopCoroutine("Attack01");
		
		StopCoroutine("Attack02");
		
		StopCoroutine("Attack03");
		
		StopCoroutine("Rush");	
		
		rushAtk = false;
		
		if(dashEfxInstance != null)
		{
			if(dashEfxInstance.gameObject.active == true)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);
				
				dashEfxInstance = null;
			}
		}
		
		StopCoroutine("Catch");
		
		yield return new WaitForSeconds(0.8f);
		
		gameObject.layer = 14;	
	}
	
	/// <summary>
	/// After 1.16 seconds, it plays FallDownBuffer if the target is farther than 0.15, or calls
	/// FallDownRush if the target is closer. After 0.2 seconds more, 1.36 seconds in all, it ends
	/// the fall, restores ai and returns the enemy to layer 9.
	/// </summary>
	public virtual IEnumerator FallDownA ()
	{		
		yield return new WaitForSeconds(1.16f);
		
		if(Vector3.Distance(thisTransform.position, targetTrans.position) > 0.15f)
		{			
			thisAnim.Play("FallDownBuffer");			
		}
		else
		{
			FallDownRush();
		}
		
		yield return new WaitForSeconds(0.2f);
		
		fall = false;
		
		ai = true;
		
		gameObject.layer = 9;
	}
	
	public virtual void Main()
	{
	}	
}
