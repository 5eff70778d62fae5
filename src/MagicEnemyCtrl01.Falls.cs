/*
 * Knockdown and death handling for an enemy, all working through fields shared across the partial
 * class. The entry coroutines (FallThrow, FallThrowDead, ApplyDamageFallDead, ThrowOutDead,
 * ApplyDamageFallDeadThrow, ApplyDamageFallDeadThrowHit) switch off AI, pick a random bounce count
 * fallCount, a horizontal speed and a first jumpSpeed. They then stop current clips and attack
 * coroutines, and set layer 14 after 1.5 s. Fall and FallDead each move the enemy by one frame's
 * worth of fall velocity and play the fall clips. On landing with no bounces left, Fall schedules
 * recovery through AllowAtk, while FallDead plays the death landing and starts Twink. FirstDeadDo
 * and FirstDeadDoNoBehead run the one-time death bookkeeping and clear firstDead.
 */
using UnityEngine;
using System.Collections;

public partial class MagicEnemyCtrl01 : MonoBehaviour
{
    /// <summary>
    /// Non-lethal knockdown: fallAlive is set true and fallDead false, which is what separates it
    /// from the dead variants. Every step before the wait runs at once. If this coroutine is
    /// stopped during the 1.5 s wait, the layer is left unchanged.
    /// </summary>
    public virtual IEnumerator FallThrow()
    {	
    	fallCount=0;
		testTime=0;
		ai=false;
		fallDead=false;
		fallAlive=true;
		fall=true;

		// Only the magnitude is chosen here; its sign is set further down from the target's side.
		fallSpeedx=Random.Range(0.2f, 0.3f);
		
		// The int overload of Random.Range excludes the max, so f is 0, 1 or 2. On the ground that
		// gives 5, 3 or 4 bounces. In the air it gives 2 or 3 bounces, with f 0 and 2 both giving
		// 2.
		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=5;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=3;
			if(f==2)fallCount=2;
		}

		// This call must come after fallCount is set, because jumpSpeed is chosen from it. For
		// example, fallCount 4 gives a jumpSpeed between 1.6 and 1.7.
		FirstJumpSpeed();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		// The enemy is knocked away from the target. If it stands left of the target (smaller x),
		// fallX is negative and it keeps moving left; otherwise fallX is positive.
		if(thisAnimTrans.position.x<targetTrans.position.x)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}
			
		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		// These four clips are checked as one else-if chain, so at most one of them is stopped
		// here.
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		
		// Stopping by string name only halts coroutines that were started with the string overload
		// of StartCoroutine.
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		yield return new WaitForSeconds(1.5f);
		gameObject.layer=14;
    }

    /// <summary>
    /// Lethal knockdown with fallDead set true. A beheaded enemy flies faster (0.3 to 0.32) and
    /// drifts sideways in z within ±0.05; otherwise z drift is zero. Airborne hits always get 2
    /// bounces.
    /// </summary>
    public virtual IEnumerator FallThrowDead()
    {
    	fallCount=0;
		testTime=0;
    	ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		if(behead)
		{
			fallSpeedx=Random.Range(0.3f, 0.32f);
			fallSpeedz=Random.Range(-0.05f, 0.05f);
		}
		else
		{
			fallSpeedx=Random.Range(0.15f, 0.3f);
			fallSpeedz=0;
		}

		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=5;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=2;
			if(f==2)fallCount=2;
		}

		FirstJumpSpeed();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		if(thisAnimTrans.position.x<targetTrans.position.x)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}
			
		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds(1.5f);
		gameObject.layer=14;

    }

    /// <summary>
    /// One movement step of a live fall, using gravity 9. fallCounting and jump are raised only
    /// when the enemy is grounded with bounces left. fallAnim picks Fall01 or Fall02, and FallAnim
    /// flips that flag.
    /// </summary>
    public virtual IEnumerator Fall()
    {
		gravity=9;

		if(isGround&&fallCount>0)fallCounting=true;
		if(isGround&&fallCount>0)jump=true;
		
		if(fallAnim)
			thisAnim.Play("Fall01",PlayMode.StopAll);
		if(!fallAnim)
			thisAnim.Play("Fall02",PlayMode.StopAll);

		// Final landing, reached when grounded with fallCount at 0. HurtRR is queued behind
		// FallDown at speed 150. AllowAtk is started by name, so StopCoroutine("AllowAtk") can
		// cancel the recovery. The 0.1 s wait only delays the translate below within this call.
		if(isGround&&fallCount==0)
		{
			AudioController.Play("FallDown");
			thisAnim.Play("FallDown",PlayMode.StopAll);
			thisAnim.PlayQueued("HurtRR").speed=150;
			fallAlive=false;
			canThrowHit=false;
			StartCoroutine("AllowAtk");
			yield return new WaitForSeconds(0.1f);
		}
		// The velocity is built from the horizontal fallX, the vertical verticalSpeed and the z
		// drift fallSpeedz. Translate with no Space argument moves in local space, scaled by
		// deltaTime.
		fallMove.x=fallX;
		fallMove.y=verticalSpeed;
		fallMove.z=fallSpeedz;
		thisTransform.Translate(fallMove*Time.deltaTime);
    }

    /// <summary>
    /// Recovery after a landing. After 0.9 s the enemy rolls when Random.value (0 to 1) is below
    /// rollRate, so a rollRate of 0.3 rolls about 30% of the time. After 0.46 s more (1.36 s
    /// total), fall is cleared and AI resumes. The layer becomes 12 in killMode and 9 otherwise.
    /// </summary>
    public virtual IEnumerator AllowAtk()
    {
		yield return new WaitForSeconds(0.9f);
		float r;
		r=Random.value;
		if(r<rollRate)
		StartCoroutine(Roll());
		yield return new WaitForSeconds(0.46f);
		fall=false;
		ai=true;
		if(killMode)
		gameObject.layer=12;
		else
		gameObject.layer=9;
    }

    /// <summary>
    /// Same setup as FallThrowDead, with three differences. Layer 28 is applied immediately, a
    /// particle burst plays, and KillModeFalse runs after the wait, before layer 14 is set.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDead(float damage)
    {
    	gameObject.layer=28;
    	fallCount=0;
		testTime=0;
    	ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		if(behead)
		{
			fallSpeedx=Random.Range(0.3f, 0.32f);
			fallSpeedz=Random.Range(-0.05f, 0.05f);
		}
		else
		{
			fallSpeedx=Random.Range(0.15f, 0.3f);
			fallSpeedz=0;
		}

		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=5;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=2;
			if(f==2)fallCount=2;
		}

		FirstJumpSpeed();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		if(thisAnimTrans.position.x<targetTrans.position.x)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}
			
		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");

    	// Blood burst: emission rate 40 and a random start size between 0.04 and 0.05 before the
    	// particle system plays.
    	par.emissionRate=40;
    	par.startSize=Random.Range(0.04f, 0.05f);
    	par.Play();

		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds(1.5f);
		

		KillModeFalse();


		gameObject.layer=14;


    }

    /// <summary>
    /// Lethal fall whose direction comes from facing rather than target position. The rest matches
    /// ApplyDamageFallDead apart from the immediate layer 28 and KillModeFalse.
    /// </summary>
    public virtual IEnumerator ThrowOutDead(float damage)
    {
    	fallCount=0;
		testTime=0;
    	ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;
		if(behead)
		{
			fallSpeedx=Random.Range(0.3f, 0.32f);
			fallSpeedz=Random.Range(-0.05f, 0.05f);
		}
		else
		{
			fallSpeedx=Random.Range(0.15f, 0.3f);
			fallSpeedz=0;
		}

		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=5;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=2;
			if(f==2)fallCount=2;
		}

		FirstJumpSpeed();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		// A positive x scale gives a negative fallX, so the enemy moves toward negative x. A
		// negative or zero scale gives a positive fallX.
		if(thisAnimTrans.localScale.x>0)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}

		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");


    	par.emissionRate=40;
    	par.startSize=Random.Range(0.04f, 0.05f);
    	par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");


		yield return new WaitForSeconds(1.5f);

		gameObject.layer=14;
    }

    /// <summary>
    /// Thrown kill with a faster fixed range of 0.5 to 0.6. fallSpeedz is not assigned here, so it
    /// keeps whatever value it last had. Launch speed comes from the throw table, and damage is
    /// shown through DamageTextThrow.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDeadThrow(float damage)
    {
    	fallCount=0;
		testTime=0;
    	ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;

		fallSpeedx=Random.Range(0.5f,0.6f);

		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=5;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=2;
			if(f==2)fallCount=2;
		}

		// The throw table launches higher for 4 or 5 bounces, for example 2 to 2.2 for fallCount
		// 5.
		FirstJumpSpeedThrow();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		if(thisAnimTrans.localScale.x>0)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}

		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");


		// instance damge text for throw ply
			DamageTextThrow((int)damage);

		

    	par.emissionRate=40;
    	par.startSize=Random.Range(0.04f, 0.05f);
    	par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds(1.5f);

		gameObject.layer=14;
    }

    /// <summary>
    /// Throw variant with a slower speed of 0.2 to 0.3. It has its own bounce table: 3, 3 or 4 on
    /// the ground, and 2, 3 or 2 in the air.
    /// </summary>
    public virtual IEnumerator ApplyDamageFallDeadThrowHit(float damage)
    {
    	fallCount=0;
		testTime=0;
    	ai=false;
		fallAlive=false;
		fallDead=true;
		fall=true;

		fallSpeedx=Random.Range(0.2f,0.3f);

		f=Random.Range(0, 3);
		if(isGround)
		{
			if(f==0)fallCount=3;
			if(f==1)fallCount=3;
			if(f==2)fallCount=4;
		}
		if(!isGround)
		{
			if(f==0)fallCount=2;
			if(f==1)fallCount=3;
			if(f==2)fallCount=2;
		}

		FirstJumpSpeedThrow();
		if(!isGround)jumpAir=true;
		fallAnim=true;

		if(thisAnimTrans.localScale.x>0)
		{
			fallX=-fallSpeedx;
		}
		else
		{
			fallX=fallSpeedx;
		}

		if(thisAnim.IsPlaying("Defense"))
			thisAnim.Stop("Defense");
		
		if(thisAnim.IsPlaying("Hurt01"))
			thisAnim.Stop("Hurt01");
		
		if(thisAnim.IsPlaying("Jump"))
			thisAnim.Stop("Jump");
		
		if(thisAnim.IsPlaying("JumpBuffter"))
			thisAnim.Stop("JumpBuffter");
		else if(thisAnim.IsPlaying("Hurt02"))
			thisAnim.Stop("Hurt02");
		else if(thisAnim.IsPlaying("Hurt03"))
			thisAnim.Stop("Hurt03");
		else if(thisAnim.IsPlaying("Hurt04"))
			thisAnim.Stop("Hurt04");
		
		if(thisAnim.IsPlaying("HurtR"))
			thisAnim.Stop("HurtR");
		
    	par.emissionRate=40;
    	par.startSize=Random.Range(0.04f, 0.05f);
    	par.Play();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");

		yield return new WaitForSeconds(1.5f);

		gameObject.layer=14;
    }

    /// <summary>
    /// One movement step of a lethal fall. When killThrow is set, gravity is not reset to 9 and
    /// keeps its current value.
    /// </summary>
    public virtual IEnumerator FallDead ()
    {
		if(!killThrow)
		gravity=9;

		if(isGround&&fallCount>0)fallCounting=true;
		if(isGround&&fallCount>0)jump=true;
		
		if(fallAnim)
			thisAnim.Play("Fall01",PlayMode.StopAll);
		if(!fallAnim)
			thisAnim.Play("Fall02",PlayMode.StopAll);
		
		// Death landing: it plays FallDownDead, sets layer 14 at once, clears fallDead and waits
		// 0.15 s before starting Twink.
		if(isGround&&fallCount==0)
		{
			AudioController.Play("FallDown");
			thisAnim.Play("FallDownDead",PlayMode.StopAll);

			gameObject.layer=14;
			fallDead=false;
			canThrowHit=false;
			yield return new WaitForSeconds(0.15f);
			StartCoroutine(Twink());
		}
		fallMove.x=fallX;
		fallMove.y=verticalSpeed;
		fallMove.z=fallSpeedz;
		thisTransform.Translate(fallMove*Time.deltaTime);
	}

    /// <summary>
    /// Maps bounce count to the first launch speed, so more bounces launch faster. Counts outside 2
    /// to 5, such as 0 or 1, leave jumpSpeed unchanged.
    /// </summary>
    public virtual void FirstJumpSpeed()
    {
		if(fallCount==5)jumpSpeed=Random.Range(1.7f , 1.9f);
		if(fallCount==4)jumpSpeed=Random.Range(1.6f , 1.7f);
		if(fallCount==3)jumpSpeed=Random.Range(1.5f , 1.6f);
		if(fallCount==2)jumpSpeed=Random.Range(1.5f , 1.6f);
	}

    /// <summary>
    /// Launch speeds for later bounces, lower than the first for each count and also defined for 1.
    /// A fallCount of 0 leaves jumpSpeed unchanged.
    /// </summary>
    public virtual void SecondJumpSpeed()
    {
		if(fallCount==5)jumpSpeed=Random.Range(1.5f , 1.6f);
		if(fallCount==4)jumpSpeed=Random.Range(1.4f , 1.5f);
		if(fallCount==3)jumpSpeed=Random.Range(1.3f , 1.4f);
		if(fallCount==2)jumpSpeed=Random.Range(1.1f , 1.2f);
		if(fallCount==1)jumpSpeed=Random.Range(1f , 1.1f);
	}

    /// <summary>
    /// Throw launch table: counts 4 and 5 launch faster than in FirstJumpSpeed, while counts 2 and
    /// 3 use the same ranges.
    /// </summary>
    public virtual void FirstJumpSpeedThrow()
    {
		if(fallCount==5)jumpSpeed=Random.Range(2f , 2.2f);
		if(fallCount==4)jumpSpeed=Random.Range(1.9f , 2f);
		if(fallCount==3)jumpSpeed=Random.Range(1.5f , 1.6f);
		if(fallCount==2)jumpSpeed=Random.Range(1.5f , 1.6f);}

    public virtual void SecondJumpSpeedThrow()
    {
		if(fallCount==5)jumpSpeed=Random.Range(1.9f , 2f);
		if(fallCount==4)jumpSpeed=Random.Range(1.7f , 1.8f);
		if(fallCount==3)jumpSpeed=Random.Range(1.6f , 1.7f);
		if(fallCount==2)jumpSpeed=Random.Range(1.1f , 1.2f);
		if(fallCount==1)jumpSpeed=Random.Range(1f , 1.1f);
	}

    /// <summary>
    /// Sets fallAnim to the opposite of the fall clip now playing, so the next Fall or FallDead
    /// call switches clips. If neither clip is playing, the flag stays as it is.
    /// </summary>
    public virtual void FallAnim ()
	{
		if(thisAnim.IsPlaying("Fall01"))
			fallAnim=false;
		if(thisAnim.IsPlaying("Fall02"))
			fallAnim=true;	
	}

	/// <summary>
	/// One-time death bookkeeping, ending with firstDead set false. It removes the enemy from the
	/// array, sends DespawnLocator, shakes the camera, tells gl to Select only when atkStart is
	/// set, and leaves kill mode.
	/// </summary>
	public virtual void FirstDeadDo ()
	{
    	ArrayRemove();
		gameObject.SendMessage("DespawnLocator",SendMessageOptions.DontRequireReceiver);		
		cameraCtrl.Shake04();
		if(atkStart)
		gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
		KillModeFalse();
    
		float r;
		r=Random.value;
		// Random.value above 0.7, about 30% of deaths, hides the head and eye bones and marks
		// behead. That behead flag is what the dead-fall coroutines later read to pick their
		// faster speed.
		if(r>0.7f)
		{
			thisAnim.HideBone("Head",true);
			thisAnim.HideBone("Eye",true);
		    gameObject.layer=14;
			behead=true;
			
			float r2;
			r2=Random.value;
			// About 60% of beheadings (r2 above 0.4) scatter pieces; the rest spawn a single head
			// object.
			if(r2>0.4f)
			SpawnPiece();
			else
			{
				// The head is spawned from the Enemy pool 0.2 units above the body. Its sprite is
				// chosen by headName, and blood particles are toggled by headUseBloody.
				enemyHeadInstance= PathologicalGames.PoolManager.Pools["Enemy"].Spawn(enemyHeadPrefab,thisTransform.position+new Vector3(0f,0.2f,0f),Quaternion.Euler(0,0,0));
				Behead _enemyHead=enemyHeadInstance.gameObject.GetComponent(typeof(Behead)) as Behead;
				_enemyHead.headSprite.spriteId=_enemyHead.headSprite.GetSpriteIdByName(headName);
			
				if(headUseBloody)
					_enemyHead.usePar=true;
				else
					_enemyHead.usePar=false;
			
				// The head's x scale is set to 1 or -1 to match the body's facing sign; y and z
				// are kept.
				if(thisAnimTrans.localScale.x>0)
				{
					enemyHeadInstance.localScale= new Vector3(1,enemyHeadInstance.localScale.y,enemyHeadInstance.localScale.z);
				}
				else
				{
					enemyHeadInstance.localScale= new Vector3(-1,enemyHeadInstance.localScale.y,enemyHeadInstance.localScale.z);
				}
				
				// Only this field's reference is cleared; the spawned head stays in the scene.
				enemyHeadInstance=null;

				int r3;
				// The int range gives 1 or 2, so each bleed sound plays about half the time.
				r3=Random.Range(1, 3);
				if(r3==1)
					AudioController.Play("Bleed2");
				else
					AudioController.Play("Bleed");
			}
		}

		float r4;
		r4=Random.value;
		// About half of deaths play a death sound, with stageSFX choosing which clip.
		if(r4>0.5f)
		{
			if(stageSFX)
				AudioController.Play("StageEnemyDead");
			else
				AudioController.Play("EnemyDead");
		}	

		playerCtrl.EnemyKill();

    	firstDead=false;
	
	}
	/// <summary>
	/// Spawns ten pieces from GamePool at 0.15 units above the body. Each one gets a Gravity and a
	/// Sprite message that select its variant. pieceInstance is left pointing at the last piece.
	/// </summary>
	public virtual void SpawnPiece()
	{
		AudioController.Play("Behead");

		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite01");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite02");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite04");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite03");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity03");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity02");
		pieceInstance.SendMessage("Sprite05");
		pieceInstance= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.15f,thisTransform.position.z),Quaternion.Euler(0,0,0));
		pieceInstance.SendMessage("Gravity01");
		pieceInstance.SendMessage("Sprite05");	
	}

	/// <summary>
	/// Shorter death path that shares the first bookkeeping steps of FirstDeadDo. It skips
	/// KillModeFalse, beheading, the death sounds and playerCtrl.EnemyKill.
	/// </summary>
	public virtual void FirstDeadDoNoBehead()
	{
    	ArrayRemove();
		gameObject.SendMessage("DespawnLocator",SendMessageOptions.DontRequireReceiver);		
		cameraCtrl.Shake04();
		if(atkStart)
		gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
    	firstDead=false;
	    

	}
}
