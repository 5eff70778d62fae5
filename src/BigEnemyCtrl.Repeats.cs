/*
 * Coroutines that run a big enemy's knock-down, death, reactions and rush attack. OnFalling sets
 * up a fall: it picks a bounce count, fall speeds and facing, stops the attack coroutines and
 * removes the dash effect. FallAnim then reads those fields every frame to play the fall
 * animations and move the body. DeadEffect blinks the renderer, returns the enemy to its pool and
 * drops smoke and loot. Reaction and DamageReaction randomly choose Angry or Query, and Attack01
 * plays a wind-up followed by a rush whose pooled dash effect it cleans up itself.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class BigEnemyCtrl : MonoBehaviour
{
	public IEnumerator OnFalling (){
		
		// The enemy stays on LiveFall for 0.8 seconds, after which the end of this coroutine puts
		// it back on Enemy.
		this.gameObject.layer = LayerMask.NameToLayer("LiveFall");

		if (this.jumpAtk) {
			this.jumpAtk = false;
		}
		this.fallCount = 0;
		this.testTime = 0;
		
		this.ai = false;
	
		this.fallAlive = false;
		this.fallDead = true;
		this.fall = true;
		if (this.behead){
			// Beheaded enemies fly faster (0.3–0.32) and drift in depth by up to ±0.05; the others
			// fall at 0.15–0.3 with no depth drift.
			this.fallSpeedx = Random.Range(0.3f, 0.32f);
			this.fallSpeedz = Random.Range(-0.05f, 0.05f);
		}else{
			this.fallSpeedx = Random.Range(0.15f, 0.3f);
			this.fallSpeedz = 0;
		}
		// Integer Random.Range excludes its upper bound, so f is 0, 1 or 2. On the ground, 0 and 1
		// give 3 bounces and 2 gives 2; in the air every value gives 2.
		this.f = Random.Range(0, 3);
		if (this.isGround){
			if (this.f == 0)
				this.fallCount = 3;
			if (this.f == 1)
				this.fallCount = 3;
			if (this.f == 2)
				this.fallCount = 2;
		}
		if (!this.isGround){
			if (this.f == 0)
				this.fallCount = 2;
			if (this.f == 1)
				this.fallCount = 2;
			if (this.f == 2)
				this.fallCount = 2;
		}

		this.FirstJumpSpeed();

		if(!this.isGround)
			this.jumpAir = true;
		
		this.fallAnim = true;

		// The enemy is knocked away from its target. At or right of it, fallX is positive and
		// scale.x is positive; otherwise both are negated. Angry reads the sign of this scale.
		if (this.thisAnimTrans.position.x >= this.targetTrans.position.x){
			this.fallX = this.fallSpeedx;
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = 0.00089301f;
			this.thisAnimTrans.localScale = scale;
		}else{
			this.fallX = -this.fallSpeedx;
			Vector3 scale = this.thisAnimTrans.localScale;
			scale.x = -0.00089301f;
			this.thisAnimTrans.localScale = scale;
		}

		this.par.emissionRate = 40;
		this.par.startSize = Random.Range(0.04f, 0.05f);
		this.par.Play();

		// Attacks, rush and catch are stopped by name so none of them keeps driving the enemy
		// during the fall.
		this.StopCoroutine("Attack01");
		this.StopCoroutine("Attack02");
		this.StopCoroutine("Attack03");
		this.StopCoroutine("Rush");

		this.rushAtk = false;
		// The dash effect is cleared here so Attack01's cleanup finds null and skips its own
		// despawn.
		if (this.dashEfxInstance != null && this.dashEfxInstance.gameObject.active){
			PoolManager.Pools["GamePool"].Despawn(this.dashEfxInstance);
			this.dashEfxInstance = null;
		}
		this.StopCoroutine("Catch");


		yield return new WaitForSeconds(0.8f);

		this.gameObject.layer = LayerMask.NameToLayer("Enemy");
	}
	
	
	public IEnumerator FallAnim (){
		
		// The loop never exits on its own. Gravity is reset to 9 on every pass.
		while(true){
			
			//重力
			this.gravity = 9;
			if (this.isGround && this.fallCount > 0)
				this.fallCounting = true;


			if (this.isGround && this.fallCount > 0)
				this.jump = true;

			if (this.fallAnim)
				this.thisAnim.Play("Fall01", PlayMode.StopAll);
			if (!this.fallAnim)
				this.thisAnim.Play("Fall02", PlayMode.StopAll);

			
			// On landing with no bounces left, the death fall plays once and then movement pauses
			// for 0.15 seconds; until then a new Twink coroutine is started on every frame.
			if(this.isGround && this.fallCount == 0){
				AudioController.Play("FallDown");
				this.thisAnim.Play("FallDownDead", PlayMode.StopAll);
				//レイヤー移動
				this.gameObject.layer = LayerMask.NameToLayer("Enemy");
				
				this.fallDead = false;
				
				//緩停止
				yield return new WaitForSeconds(0.15f);

			}else{ //ダメージパーティクル出るタイミング
				this.StartCoroutine(this.Twink());
			}
			
			// Speeds are per second because the move is scaled by deltaTime. For example, fallX
			// 0.2 at 60 fps moves about 0.0033 per frame.
			this.fallMove.x = this.fallX;
			this.fallMove.y = this.verticalSpeed;
			this.fallMove.z = this.fallSpeedz;
			
						this.thisTransform.Translate(this.fallMove * Time.deltaTime);
			
			yield return null;
		}
		
	}
	

	public IEnumerator DeadEffect (){

		// The renderer blinks off and on with waits shrinking from 0.11 to 0.03 seconds, about
		// 0.77 seconds in total, and ends visible.
		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.11f);

		this.animRender.enabled = true;	
		yield return new WaitForSeconds(0.093f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.08f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.07f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.06f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.05f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.04f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);

		this.animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		


		// The enemy and its shadow go back to their pools before the loot spawns. Drops use the
		// position the transform had at despawn.
		PoolManager.Pools["Enemy"].Despawn(this.thisTransform);
		this.spawnShadow.DeSpawn();
		
		//エフェクトプレハブ生成（破裂する煙）
		this.deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(this.deadSmokePrefab, this.thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		// The smoke returns to PublicPool after one second. The instance fields below only hold
		// the latest spawn and are nulled, because the pool owns the objects.
		PoolManager.Pools["PublicPool"].Despawn(this.deadSmokeInstance, 1.0f);
		this.deadSmokeInstance = null;
		// ra is 1 or 2 with equal odds. A 1 drops a bijou, two coins and two food; a 2 drops three
		// coins and three food. Each coin is raised by a random 0–0.15.
		var ra = Random.Range(1,3);
		if(ra == 1){
			this.bijouInstance = PoolManager.Pools["PublicPool"].Spawn(this.bijouPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			this.coinInstance = PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, Random.Range(0.0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
			this.coinInstance = PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, Random.Range(0.0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
			this.foodInstance = PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			this.foodInstance = PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
		}else{
			this.coinInstance = PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, Random.Range(0.0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
			this.coinInstance = PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, Random.Range(0.0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
			this.coinInstance = PoolManager.Pools["PublicPool"].Spawn(this.coinPrefab, this.thisTransform.position + new Vector3(0, Random.Range(0.0f, 0.15f), 0), Quaternion.Euler(0, 0, 0));
			this.foodInstance = PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			this.foodInstance = PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			this.foodInstance = PoolManager.Pools["PublicPool"].Spawn(this.foodPrefab, this.thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
		}
		this.coinInstance = null;
		this.bijouInstance = null;
		this.foodInstance = null;
	}
	
	
	public IEnumerator DamageBlood (){
		
		// i runs 0, 1 and 2, so there are three blood bursts 0.1 seconds apart.
		for (int i = 0; i <= 2; i++){
			this.DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
		
	}

	public IEnumerator Reaction (){
		
		// After 0.5–1 second there is a 30% chance of Angry (value above 0.7) and otherwise Query.
		// After that, an independent 70% chance plays Roar following a further 0.5–1.5 seconds.
		var wa = Random.Range(0.5f, 1.0f);
		yield return new WaitForSeconds(wa);
		
		var gu = Random.value;
		
		if( gu > 0.7f){
			this.StartCoroutine(this.Angry());
		}
		else{
			this.Query();
		}

		
		var ab = Random.value;
		
		if( ab < 0.7f){

				var hy = Random.Range(0.5f, 1.5f);
				yield return new WaitForSeconds(hy);

				this.StartCoroutine(this.Roar());
		
		}
		
	}
	public IEnumerator DamageReaction (){
		
		// A quicker, even-odds version of Reaction for when the enemy is hit.
		yield return new WaitForSeconds(0.4f);
		
		var gu = Random.value;
		
		if( gu > 0.5f){
			this.StartCoroutine(this.Angry());
		}
		else{
			this.Query();
		}

	}
		
		
		
		
	public IEnumerator Angry (){

			// A scale of zero takes the right-side branch.
			if(this.thisAnimTrans.localScale.x >= 0){
					this.SpawnAngerEfxR();

			} else if(this.thisAnimTrans.localScale.x <= 0){
					this.SpawnAngerEfxL();

			}
			yield return new WaitForSeconds(0.22f);
		
	}
	

	public virtual IEnumerator Attack01() 
	{		
		// Dash and mode flags are cleared and the hurt clips are stopped before the wind-up.
		dash = false;
		
		dashDir = false;
		
		atkMode = false;
		
		nearMode = false;
		
		thisAnim.Stop("Hurt");
		
		thisAnim.Stop("Hurt02");
		
		thisAnim.Play("Attack01R",PlayMode.StopAll);

		// The wind-up wait is the clip length divided by atkAnimSpeed. For example, a 1.2-second
		// clip at speed 2 waits 0.6 seconds.
		yield return new WaitForSeconds(thisAnim["Attack01R"].length / atkAnimSpeed);	

		// rushAtk stays true for the 0.6-second rush plus the 0.07-second buffer.
		rushAtk = true;
		
		// The effect's x offset takes the sign opposite to the facing scale. It is parented to
		// thisAnimTrans so it follows the enemy.
		if(thisAnimTrans.localScale.x < 0)			
			dashEfxInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(dashEfxPrefab, thisTransform.position + new Vector3(0.1385357f, 0.1223526f, 0.0671043f), 
                 Quaternion.Euler(new Vector3(35f, 0f, 0f)), thisAnimTrans);
		
		else			
			dashEfxInstance = (Transform)PathologicalGames.PoolManager.Pools["GamePool"].Spawn(dashEfxPrefab, thisTransform.position + new Vector3(-0.1385357f, 0.1223526f, 0.0671043f), 
                 Quaternion.Euler(new Vector3(35f, 0f, 0f)), thisAnimTrans);		

		dashEfxInstance.localScale = new Vector3(-1.227542f, dashEfxInstance.localScale.y, dashEfxInstance.localScale.z);	
		
		dashEfxInstance.localScale = new Vector3(dashEfxInstance.localScale.x, 1.327542f, dashEfxInstance.localScale.z);	
		
		cameraCtrl.Shake04();
		
		thisAnim.Play("Rush");
		
		AudioController.Play("BigEnemyRoar");

		yield return new WaitForSeconds(0.6f);
		
		thisAnim.Stop("Rush");
		
		thisAnim.Play("RushBuffer");
		
		yield return new WaitForSeconds(0.07f);
		
		rushAtk = false;
		
		// The enemy returns to Wander 0.02 seconds before the effect cleanup.
		state = "Wander";

		yield return new WaitForSeconds(0.02f);

		// The effect is despawned only if it still exists and is active, because OnFalling may
		// already have removed it.
		if(dashEfxInstance != null)
		{
			if(dashEfxInstance.gameObject.active == true)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(dashEfxInstance);

				dashEfxInstance = null;
			}
		}
	}		
}
