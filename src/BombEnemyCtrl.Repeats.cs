/*
 * Runs the bomb enemy's timed sequences as Unity coroutines. These are the flashing death and
 * explosion with its loot roll, a six-second freeze, random emote chains, and two knockback falls.
 * All effects come from PoolManager pools looked up by name and go back to them by name. Freeze
 * and the falls stop the attack coroutines by string name, and Unity's StopCoroutine(string) only
 * halts coroutines that were started by that same string. The falls set shared fall fields
 * (fallCount, fallX, fall flags, ai) and turn off ai, leaving the movement to whatever reads those
 * fields.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class BombEnemyCtrl : MonoBehaviour
{
	public IEnumerator Death ()
	{
		AudioController.Play ("EnemyLaugh");
		rangeRender.enabled = true;
		range = true;

		//Flash faster and faster before the explosion
		float[] flashDelays = { 0.11f, 0.093f, 0.08f, 0.07f, 0.06f, 0.05f, 0.04f };
		// The sprite blinks twenty times, hidden on even steps and shown on odd ones, so it ends
		// visible at i = 19. The first seven gaps come from the array (0.503 s) and the other
		// thirteen use 0.03 s (0.39 s), about 0.89 s in all.
		for (int i = 0; i < 20; i++)
		{
			animRender.enabled = i % 2 == 1;
			yield return new WaitForSeconds (i < flashDelays.Length ? flashDelays[i] : 0.03f);
		}

		// The enemy returns to its pool first, yet thisTransform's position is still read below to
		// place the explosion, smoke and loot.
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		AudioController.Play ("BombExp");

		// The integer Random.Range excludes its upper bound, so this gives 0 or 1. The explosion's
		// x scale is then set to +1 or -1, mirroring it half the time and overwriting any pooled
		// scale.
		int filpNum = Random.Range(0,2);
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTransform.position.x,thisTransform.position.y - 0.015f,thisTransform.position.z + 0.09f), Quaternion.Euler(0,0,0));
		if(filpNum == 0)
		{
			int scleNum = 1;
			var pre = bombExpInstance.localScale;
			pre.x = scleNum;
			bombExpInstance.localScale = pre;
		}else{
			int scleNum = -1;
			var pre = bombExpInstance.localScale;
			pre.x = scleNum;
			bombExpInstance.localScale = pre;
		}

		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTransform.position.x,thisTransform.position.y + 0.14f,thisTransform.position.z - 0.05f), Quaternion.Euler(35,0,0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		// The explosion is timed back to its pool after 1.111111 s and the smoke after 1 s, so
		// neither needs a later cleanup call.
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);

		cameraCtrl.Shake04();

		deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0,0,-0.02f), Quaternion.Euler(0,0,0));
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);

		//Loot
		int rd = Random.Range(0,6);
		// rd runs from 0 to 5. Food drops on 0 and bijou on 1, one chance in six each, and a coin
		// drops on the other four of six.
		if(rd == 0)
		{
			foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		}else if(rd == 1)
		{
			bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		}else
		{
			coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		}

		//Loot Weapons 5%
		if(gameLogic.canDropWeapons)
		{
			float weaponChance = Random.value;
			// Random.value lies between 0 and 1, so only rolls above 0.95 spawn the weapon pickup,
			// about one death in twenty.
			if(weaponChance > 0.95f)
			{
				weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTransform.position.x,thisTransform.position.y,thisTransform.position.z), Quaternion.Euler(0,0,0));
				weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public IEnumerator StartFreeze ()
	{
		if(dash)
		{
			dash = false;
			thisAnim.Stop("Dash");
		}

		// Stopping before starting makes a second freeze restart FirstFreeze from its beginning
		// instead of running two copies.
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");

		// Freezing cancels both burn states and restores the sprite's normal colour.
		burn = false;
		burn02 = false;
		modifyColor.ColorRecover();

		StopCoroutine ("Attack01");
		StopCoroutine ("Attack02");
		StopCoroutine ("Attack03");
		StopCoroutine ("Magic");
		StopCoroutine ("Throw");

		// The integer range is 1 to 2, so each freeze animation plays half the time.
		int freezeNum = Random.Range(1,3);
		if(freezeNum == 1) thisAnim.Play("Freeze01");
		else thisAnim.Play("Freeze02");

		iceFreezeInstance = PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab, thisTransform.position + new Vector3(0,0,-0.02f), Quaternion.Euler(0,0,0));
		AudioController.Play ("IceFreeze");

		yield return new WaitForSeconds (6);

		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");

		// The instance is nulled after Break, so the ice shatter and its sound happen at most once
		// per freeze.
		if(iceFreezeInstance != null)
		{
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			AudioController.Play ("FreezeBreak");
			iceFreezeInstance = null;
		}
	}

	public IEnumerator RandomEmotion ()
	{
		float waitTime = Random.Range(0.5f, 1f);
		yield return new WaitForSeconds (waitTime);

		// Angry plays 30% of the time and Query 70%. A second emote follows only 30% of the time,
		// and within that, Roar plays 30% of the time and Laugh 70%.
		if(Random.value > 0.7f) Angry();
		else Query();

		if(Random.value >= 0.7f)
		{
			waitTime = Random.Range(0.5f, 1.5f);
			yield return new WaitForSeconds (waitTime);

			if(Random.value > 0.7f) StartCoroutine(Roar());
			else Laugh();
		}
	}

	public IEnumerator QuickEmotion ()
	{
		yield return new WaitForSeconds (0.4f);

		if(Random.value > 0.5f) Angry();
		else Query();
	}

	public IEnumerator Roar ()
	{
		for (int i = 0; i < 4; i++)
		{
			// The four anger effects are 0.22 s apart, with the first at once, taking 0.66 s. The
			// side is chosen by the sign of the sprite's x scale, and a scale of zero spawns
			// nothing.
			if(i > 0) yield return new WaitForSeconds (0.22f);

			if(thisAnimTrans.localScale.x > 0) SpawnAngerEfxR();
			else if(thisAnimTrans.localScale.x < 0) SpawnAngerEfxL();
		}
	}
	/// <summary>
	/// FallThrow resets the fall fields and picks the bounce count from a table: 5, 3 or 4 on the
	/// ground, or 2, 3 or 2 in the air. fallX takes the sign of the enemy's x position relative to
	/// the target. After 0.8 s the object moves to layer 14.
	/// </summary>
	public virtual IEnumerator FallThrow ()
	{
		
		
		fallCount=0;
		testTime=0;
		ai=false;
		
		fallDead=false;
		fallAlive=true;
		fall=true;
		
		fallSpeedx=Random.Range(0.2f,0.3f);
		f=Random.Range(0,3);
		if(isGround)
		{
			if(f==0) fallCount=5;
			if(f==1) fallCount=3;
			if(f==2) fallCount=4;
		}
		if(!isGround)
		{
			if(f==0) fallCount=2;
			if(f==1) fallCount=3;
			if(f==2) fallCount=2;
		}
		
		FirstJumpSpeed();
		if(!isGround) jumpAir=true;
		fallAnim=true;
		
		if(thisAnimTrans.position.x>=targetTrans.position.x)
			fallX=fallSpeedx;
		else 
			fallX=-fallSpeedx;
		
		if(thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
		if(thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		if(thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
		// Hurt02 to Hurt04 are checked only when JumpBuffter is not playing, while HurtR is always
		// checked.
		if(thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
		if(thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		yield return new WaitForSeconds(0.8f);
		gameObject.layer =14;
	}
	/// <summary>
	/// Fall matches FallThrow but draws its horizontal speed from 0.15 to 0.3 instead of 0.2 to
	/// 0.3. It also starts a particle burst.
	/// </summary>
	public virtual IEnumerator Fall ()
	{
		fallCount=0;
		testTime=0;
		ai=false;
		
		fallDead=false;
		fallAlive=true;
		fall=true;
		
		fallSpeedx=Random.Range(0.15f,0.3f);
		f=Random.Range(0,3);
		if(isGround)
		{
			if(f==0) fallCount=5;
			if(f==1) fallCount=3;
			if(f==2) fallCount=4;
		}
		if(!isGround)
		{
			if(f==0) fallCount=2;
			if(f==1) fallCount=3;
			if(f==2) fallCount=2;
		}
		
		FirstJumpSpeed();
		if(!isGround) jumpAir=true;
		fallAnim=true;
		
		if(thisAnimTrans.position.x>=targetTrans.position.x)
			fallX=fallSpeedx;
		else 
			fallX=-fallSpeedx;
		
		if(thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
		if(thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		if(thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
		if(thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
		if(thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		// Each fall sets the emission rate to 40 and picks a fresh particle size from 0.04 to 0.05
		// before playing.
		par.emissionRate=40;
		par.startSize=Random.Range(0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		yield return new WaitForSeconds(0.8f);
		gameObject.layer =14;    
	}
}
