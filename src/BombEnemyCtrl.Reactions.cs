/*
 * Handles how this bomb enemy reacts to hits, freezing and burning, and plays its expression,
 * roar, smoke and sound effects. Facing is read from the sign of thisAnimTrans.localScale.x, and
 * every left/right pair of effect offsets mirrors on that sign. Short-lived effects are spawned
 * from the "PublicPool" pool and handed back to it on a timer. Reactions that interrupt attacks
 * stop the attack coroutines by their string names, which only stops coroutines started with the
 * string overload. The fall, fallAlive and fallDead flags and isAttack gate which reactions may
 * start.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class BombEnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// Clears iceFreezeInstance after breaking it, so a second call skips the Break message and the
	/// sound.
	/// </summary>
	public virtual void FreezeBreak ()
	{
		StopCoroutine("Freeze");
		if(iceFreezeInstance!=null)
		{
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			iceFreezeInstance=null;
		}
	}

	/// <summary>
	/// Without braces, each else binds to the nearest if. Not falling and frozen: the first freeze
	/// takes frozen damage, and any later hit shatters the ice and takes air damage. Not falling
	/// and not frozen: there is about a 10% chance of air damage, otherwise the enemy freezes.
	/// Already falling: the ice breaks and it always takes air damage.
	/// </summary>
	public virtual void IceHurt (int damage)
	{
		// Any attack in progress is cancelled before the hit is applied.
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		if(!fallAlive&&!fallDead&&!fall)
		if(thisAnim.IsPlaying("Freeze01")||thisAnim.IsPlaying("Freeze02"))
		if(firstFreeze)
		{
			StartCoroutine("ProcessHpFreeze",damage);
		}
		else
		{
			// Stops the freeze timer and animations before shattering, so the freeze cannot
			// restart or resume during the air-damage reaction.
			StopCoroutine("Freeze");
			thisAnim.Stop("Freeze01");
			thisAnim.Stop("Freeze02");
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			StartCoroutine("ProcessHpAir",damage);
			FreezeBreak();
		}
		else
		{
			FreezeBreak();
			// Random.value lies in [0,1], so col > 0.9 takes roughly one hit in ten.
			float  col=Random.value;
			if(col >0.9f)
			{
				StartCoroutine("ProcessHpAir",damage);
			}
			else
				StartCoroutine("Freeze");
		}
		else
		{
			FreezeBreak();
			StartCoroutine("ProcessHpAir",damage);
		}
	}
	/// <summary>
	/// Burn and Burn02 are mutually exclusive: each clears the other's flag and restarts burnTime
	/// at 0 with the new duration. This one also hides the electric renderer.
	/// </summary>
	public virtual void Burn (float dur)
	{
		electricRender.enabled=false;
		burn02=false;
		burnTime=0;
		burnDur = dur;
		burn=true;
		modifyColor.BurnColor();
	}
	/// <summary>
	/// Same as Burn, but it shows the electric renderer and sets the burn02 state.
	/// </summary>
	public virtual void Burn02 (float dur)
	{
		electricRender.enabled=true;
		burn=false;
		burnTime=0;
		burnDur = dur;
		burn02=true;
		modifyColor.BurnColor();
	}
	/// <summary>
	/// With a localScale.x of exactly zero, neither branch runs and nothing spawns. The icon is
	/// parented to the enemy and returned to the pool after one second.
	/// </summary>
	public virtual void Query ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			Transform queryInstance=PoolManager.Pools["PublicPool"].Spawn(queryPrefab,thisTransform.position+ new Vector3(0.07f,0.15f,0.07f), Quaternion.identity,thisTransform);
			queryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			Transform queryInstance=PoolManager.Pools["PublicPool"].Spawn(queryPrefab,thisTransform.position+ new Vector3(-0.07f,0.15f,0.07f), Quaternion.identity,thisTransform);
			queryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}
	/// <summary>
	/// After 0.5–1 s, shows a query icon 70% of the time and an angry icon otherwise. In 30% of
	/// cases (c &gt;= 0.7), a second reaction follows after another 0.5–1.5 s: a laugh 70% of the
	/// time, otherwise a roar.
	/// </summary>
	public virtual IEnumerator Query02 ()
	{
		float  a=Random.Range(0.5f,1);
		yield return new WaitForSeconds(a);
		
		float b = Random.value;
		if(b <= 0.7f)
			Query();
		else Angry();
		
		float c = Random.value;
		if(c>=0.7f)
		{
			a=Random.Range(0.5f,1.5f);
			yield return new WaitForSeconds(a);
			
			float d = Random.value;
			if(d<=0.7f)
				Laugh();
			else StartCoroutine(Roar());
		}
	}
	/// <summary>
	/// Waits 0.4 s, then picks query or angry with even odds.
	/// </summary>
	public virtual IEnumerator DodgeFace ()
	{
		yield return new WaitForSeconds(0.4f);
		float a = Random.value;
		if(a <= 0.5f)
			Query();
		else Angry();
	}
	/// <summary>
	/// Mirrors Query with a smaller x offset. When the enemy faces left, the icon's x scale is
	/// negated so it flips with it.
	/// </summary>
	public virtual void Angry ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			Transform angryInstance=PoolManager.Pools["PublicPool"].Spawn(angryPrefab,thisTransform.position+ new Vector3(-0.02f,0.15f,0.07f), Quaternion.identity,thisTransform);
			angryInstance.localScale = new Vector3(1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			Transform angryInstance=PoolManager.Pools["PublicPool"].Spawn(angryPrefab,thisTransform.position+ new Vector3(0.02f,0.15f,0.07f), Quaternion.identity,thisTransform);
			angryInstance.localScale = new Vector3(-1.3f,1.3f,1.3f);
			PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}

	/// <summary>
	/// Four bursts spaced 0.22 s apart, spanning about 0.66 s. Facing is re-read before each burst,
	/// so a turn mid-sequence moves the later bursts to the other side.
	/// </summary>
	public virtual IEnumerator AngerEfx ()
	{
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
		yield return new WaitForSeconds(0.22f);
		if(thisAnimTrans.localScale.x>0)
		{
			SpawnAngerEfxR();
		}
		else if(thisAnimTrans.localScale.x<0)
		{
			SpawnAngerEfxL();
		}
	}
	
	public virtual void SpawnAngerEfxR()
	{
		// Both Random.Range arguments are ints, so the z tilt is a whole number of degrees. The
		// puff is parented to the enemy and despawned after 0.53 s.
		Transform angerEfx=PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,thisTransform.position+ new Vector3(0.015f,0.09f,0.03f), Quaternion.Euler(35,0, Random.Range(-37, -70)),thisTransform);
		angerEfx.localScale = new Vector3(1, angerEfx.localScale.y, angerEfx.localScale.z);
		PoolManager.Pools["PublicPool"].Despawn(angerEfx, 0.53f, PoolManager.Pools["PublicPool"].group);
		
	}

	public virtual void SpawnAngerEfxL()
	{
		Transform angerEfx=PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab,thisTransform.position+ new Vector3(-0.015f,0.09f,0.03f), Quaternion.Euler(35,0, Random.Range(37, 70)),thisTransform);
		// The left-side puff uses the positive tilt range and a -1 x scale to mirror
		// SpawnAngerEfxR.
		angerEfx.localScale = new Vector3(-1, angerEfx.localScale.y, angerEfx.localScale.z);
		PoolManager.Pools["PublicPool"].Despawn(angerEfx, 0.53f, PoolManager.Pools["PublicPool"].group);
		

	}
	/// <summary>
	/// roarTime grows by Time.deltaTime on each call, but only while the enemy is neither falling
	/// nor attacking. The threshold is redrawn on every call with the int Random.Range(10,15), so
	/// it lands in 10–14. Once roarTime passes 10, each call may trigger, and a trigger is certain
	/// at 14.
	/// </summary>
	public virtual void DoRoar()
	{
		if(!fall && !isAttack)
			roarTime += Time.deltaTime;
		if(roarTime >= Random.Range(10,15))
		{
			// Resets the timer whether or not a roar actually starts.
			roarTime = 0;
			gameLogic.EnemyRoarRecover();
			
			float ctn1 = Random.value;
			// Roughly 80% of triggers start a roar.
			if (ctn1 >= 0.200f)
			{
				StartCoroutine("Roar");
			}  
		}
	}
	
	/// <summary>
	/// Restarts the roar countdown from zero.
	/// </summary>
	public virtual void RoarRecover ()
	{
		roarTime = 0;
	}
	
	/// <summary>
	/// isAttack and fall are checked only at the start. The effects and sound still fire 0.37 s
	/// later even if the state changes during the wait.
	/// </summary>
	public virtual IEnumerator Roar()
	{
		if(!isAttack && !fall)
		{
			thisAnim.Play ("Roar");
			yield return new WaitForSeconds(0.37f);
			StartCoroutine("AngerEfx");
			// Keeps the returned audio handle in sfxRoar.
			sfxRoar=AudioController.Play ("EnemyRoar");
		}
	}
	
	public virtual void Laugh ()
	{
		if(!isAttack && !fall)
		{
			thisAnim.Play ("Laugh");
			AudioController.Play ("EnemyLaugh");
		}
	}

	/// <summary>
	/// Spawns three shrinking puffs (0.28, 0.25, 0.15) at small random offsets near the feet. The
	/// first appears immediately, and the other two 0.03 s later. A right-facing enemy sends MoveL
	/// to the puffs, and a left-facing one sends MoveR.
	/// </summary>
	public virtual IEnumerator RunSmoke ()
	{
		if(thisAnimTrans.localScale.x >0)
		{
			runSmokeInstance=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance!=null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f,0.28f,0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
			yield return new  WaitForSeconds(0.03f);
			runSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance02!=null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f,0.25f,0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance03=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,-0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance03!=null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f,0.15f,0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveL",SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			runSmokeInstance=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance!=null)
			{
				runSmokeInstance.localScale = new Vector3(0.28f,0.28f,0.28f);
				runSmokeInstance.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
			yield return new  WaitForSeconds(0.03f);
			runSmokeInstance02=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance02!=null)
			{
				runSmokeInstance02.localScale = new Vector3(0.25f,0.25f,0.25f);
				runSmokeInstance02.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
			runSmokeInstance03=PoolManager.Pools["PublicPool"].Spawn(runSmokePrefab,thisTransform.position+ new Vector3(Random.Range(0,0.01f),Random.Range(-0.04f,-0.02f),Random.Range(0.07f,0.09f)),Quaternion.Euler(35,0,0));
			if(runSmokeInstance03!=null)
			{
				runSmokeInstance03.localScale = new Vector3(0.15f,0.15f,0.15f);
				runSmokeInstance03.gameObject.SendMessage("MoveR",SendMessageOptions.DontRequireReceiver);
			}
		}
		// Clears the three references once every puff has been launched.
		runSmokeInstance=null;
		runSmokeInstance02=null;
		runSmokeInstance03=null;
	}
	
	/// <summary>
	/// Does nothing while falling or while the JumpBuffter animation is playing. Otherwise it
	/// cancels attacks and jumps along z with no x movement.
	/// </summary>
	public virtual IEnumerator DodgeJump ()
	{
		if(!fall && !thisAnim.IsPlaying("JumpBuffter"))
		{
			StopCoroutine("Attack01");
			StopCoroutine("Attack02");
			StopCoroutine("Attack03");
			StopCoroutine("Magic");
			StopCoroutine("Throw");
			
			JumpMoveX(0);
			JumpMoveZ(-1);
			thisAnim["Jump"].speed=1.3f;
			thisAnim.Play("Jump");
			jumpSpeed2=0.8f;
			gravity=4.5f;
			jumpAir=true;
			
			// jumpSpeed2 stays at 0.8 for a single frame, then rises to 1.3.
			yield return null;
			jumpSpeed2=1.3f;
		}
	}
	
	
	/// <summary>
	/// Starts a knockdown that slides toward the facing side at 0.5–0.6. fallCount is 5, 3 or 4 on
	/// the ground and 2, 3 or 2 in the air. For example, f == 0 on the ground gives 5.
	/// </summary>
	public virtual IEnumerator FallHead(float damage )
	{
		fallCount=0;
		testTime=0;
		ai=false;
		
		fallDead=false;
		fallAlive=true;
		fall=true;
		
		fallSpeedx=Random.Range(0.5f,0.6f);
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
		
		FirstJumpSpeedThrow();
		if(!isGround) jumpAir=true;
		fallAnim=true;
		
		if(thisAnimTrans.localScale.x<0)
			fallX=-fallSpeedx;
		else 
			fallX=fallSpeedx;
		
		if(thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
		if(thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		if(thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
		// Hurt02 to Hurt04 are only checked and stopped when JumpBuffter is not playing, because
		// of the else-if chain.
		if(thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
		if(thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
		DamageTextThrow((int)damage);
		
		par.emissionRate=40;
		par.startSize=Random.Range(0.04f,0.05f);
		par.Play();
		
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		// The object switches to layer 14 only 0.8 s after the knockdown begins.
		yield return new WaitForSeconds(0.8f);
		gameObject.layer =14;
		
	}
	
	
	/// <summary>
	/// Same as FallHead, but it moves away from the facing side at a slower 0.2–0.3. fallCount is
	/// 2, 3 or 2 whether grounded or not, and no damage text is shown.
	/// </summary>
	public virtual IEnumerator FallBack ()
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
			if(f==0) fallCount=2;
			if(f==1) fallCount=3;
			if(f==2) fallCount=2;
		}
		if(!isGround)
		{
			if(f==0) fallCount=2;
			if(f==1) fallCount=3;
			if(f==2) fallCount=2;
		}
		
		FirstJumpSpeedThrow();
		if(!isGround) jumpAir=true;
		fallAnim=true;
		
		if(thisAnimTrans.localScale.x>0)
			fallX=-fallSpeedx;
		else 
			fallX=fallSpeedx;
		
		if(thisAnim.IsPlaying("Defense")) thisAnim.Stop("Defense");
		if(thisAnim.IsPlaying("Hurt01")) thisAnim.Stop("Hurt01");
		if(thisAnim.IsPlaying("Jump")) thisAnim.Stop("Jump");
		if(thisAnim.IsPlaying("JumpBuffter")) thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02")) thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03")) thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04")) thisAnim.Stop("Hurt04");
		if(thisAnim.IsPlaying("HurtR")) thisAnim.Stop("HurtR");
		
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
	
	
	/// <summary>
	/// Snaps the y position to groundHeight, which FallGround can lower to -2.
	/// </summary>
	public virtual void IsGround ()
	{
		thisTransform.position = new Vector3(thisTransform.position.x,groundHeight,thisTransform.position.z);
		isGround=true;
	}
	public virtual void StartHurt ()
	{
		startHurt=true;
	}
	
	public virtual void FallGround ()
	{
		groundHeight = -2;
	}
	/// <summary>
	/// A hit on a raised defense plays only the shield sound. Otherwise it plays a hurt voice 25%
	/// of the time while hp &gt;= 0, then HitGround 15% of the time or Hit otherwise, and always
	/// HitFresh.
	/// </summary>
	public virtual void SoundFX ()
	{
		if(startDefense) AudioController.Play("HitShield");
		else
		{
			float a = Random.value;
			if(a > 0.75f && hp>=0)
			AudioController.Play("EnemyHurt");
			
			float b = Random.value;
			if(b > 0.85f)
			AudioController.Play("HitGround");
			else AudioController.Play ("Hit");
			
			AudioController.Play ("HitFresh");
		}
	}
	public virtual void EnemyHurtSFX ()
	{
		AudioController.Play("EnemyHurt");
	}
	
	public virtual void EnemyDeadSFX ()
	{
		AudioController.Play("EnemyDead");
	}
	
	public virtual void Main ()
	{
	}
	
}
