/*
 * Sets up, animates and tears down a pooled enemy, including its stats for the current difficulty,
 * a two-layer health bar, and its freeze, thrown-body and self-destruct sequences. OnSpawned runs
 * on each reuse from the pool. It resets flags, registers the enemy in one of five slots of
 * gameLogic.enemys, raises the live and total counters, calls Difficulty, and cancels coroutines
 * left from a previous life. HpBarCtrl scales by Time.deltaTime, so it expects a per-frame call,
 * and it reads flags that YieldHp and ShowHpBar toggle. SelectTarget, ThrowBody and Twink share
 * targetTrans, shareAttr and the prefabs cached at spawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class BombEnemyCtrl : MonoBehaviour {
	 /// <summary>
	 /// Picks stats from the EnemyAttr entries matching gameLogic.difficulty, levels 1 to 15; any
	 /// other value matches no branch and leaves every stat as it was. Each branch gives hp and
	 /// maxHp the same base so the bar starts full. It also draws four timers at random so enemies
	 /// of one level don't act in step: dash from base to base+2.2, jump from base to base+12.2,
	 /// and two independent attack intervals from base to base+0.5. For example, a jump base of 3
	 /// yields a jumpInterval between 3 and 15.2.
	 /// </summary>
	 public virtual  void  Difficulty (){
		//simple
		if(gameLogic.difficulty == 1){
			// Level 1 uses the table power as is; every higher level instead draws atk from a
			// range running from one below to one above its base power.
			atk = EnemyAttr.enemy_Power_Lv1;
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv1 ,EnemyAttr.enemy_Dash_Lv1+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv1 ,EnemyAttr.enemy_Jump_Lv1+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 ,EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1 ,EnemyAttr.enemy_AtkInterval_Lv1+0.5f);
			
		}
		//normal
		if(gameLogic.difficulty == 2){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv2-1 ,EnemyAttr.enemy_Power_Lv2+1);
			hp = EnemyAttr.enemy_Hp_Lv2;
			maxHp = EnemyAttr.enemy_Hp_Lv2;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv2 ,EnemyAttr.enemy_Dash_Lv2+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv2 ,EnemyAttr.enemy_Jump_Lv2+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 ,EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2 ,EnemyAttr.enemy_AtkInterval_Lv2+0.5f);
			
		
		}
		//hard
		if(gameLogic.difficulty == 3){		
			atk = Random.Range(EnemyAttr.enemy_Power_Lv3-1 ,EnemyAttr.enemy_Power_Lv3+1);
			hp = EnemyAttr.enemy_Hp_Lv3;
			maxHp = EnemyAttr.enemy_Hp_Lv3;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv3 ,EnemyAttr.enemy_Dash_Lv3+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv3 ,EnemyAttr.enemy_Jump_Lv3+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 ,EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3 ,EnemyAttr.enemy_AtkInterval_Lv3+0.5f);
			
		
		}
		//extra
		if(gameLogic.difficulty == 4){
	
			atk = Random.Range(EnemyAttr.enemy_Power_Lv4-1 ,EnemyAttr.enemy_Power_Lv4+1);
			hp = EnemyAttr.enemy_Hp_Lv4;
			maxHp = EnemyAttr.enemy_Hp_Lv4;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv4 ,EnemyAttr.enemy_Dash_Lv4+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv4 ,EnemyAttr.enemy_Jump_Lv4+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 ,EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4 ,EnemyAttr.enemy_AtkInterval_Lv4+0.5f);
			
		
		}
		//master
		if(gameLogic.difficulty == 5){
			
			atk = Random.Range(EnemyAttr.enemy_Power_Lv5-1 ,EnemyAttr.enemy_Power_Lv5+1);
			hp = EnemyAttr.enemy_Hp_Lv5;
			maxHp = EnemyAttr.enemy_Hp_Lv5;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv5 ,EnemyAttr.enemy_Dash_Lv5+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv5 ,EnemyAttr.enemy_Jump_Lv5+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 ,EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5 ,EnemyAttr.enemy_AtkInterval_Lv5+0.5f);
			
			
		
		}
		//over
		if(gameLogic.difficulty == 6){
			
			atk = Random.Range(EnemyAttr.enemy_Power_Lv6-1 ,EnemyAttr.enemy_Power_Lv6+1);
			hp = EnemyAttr.enemy_Hp_Lv6;
			maxHp = EnemyAttr.enemy_Hp_Lv6;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv6 ,EnemyAttr.enemy_Dash_Lv6+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv6 ,EnemyAttr.enemy_Jump_Lv6+12.2f);
		atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 ,EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6 ,EnemyAttr.enemy_AtkInterval_Lv6+0.5f);
			
			
		
		}
		//lv1-7
		if(gameLogic.difficulty == 7){		
			atk = Random.Range(EnemyAttr.enemy_Power_Lv7-1 ,EnemyAttr.enemy_Power_Lv7+1);
			hp = EnemyAttr.enemy_Hp_Lv7;
			maxHp = EnemyAttr.enemy_Hp_Lv7;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv7 ,EnemyAttr.enemy_Dash_Lv7+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv7 ,EnemyAttr.enemy_Jump_Lv7+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 ,EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7 ,EnemyAttr.enemy_AtkInterval_Lv7+0.5f);
			
			
		
		}
		//lv1-8
		if(gameLogic.difficulty == 8){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv8-1 ,EnemyAttr.enemy_Power_Lv8+1);
			hp = EnemyAttr.enemy_Hp_Lv8;
			maxHp = EnemyAttr.enemy_Hp_Lv8;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv8 ,EnemyAttr.enemy_Dash_Lv8+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv8 ,EnemyAttr.enemy_Jump_Lv8+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 ,EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8 ,EnemyAttr.enemy_AtkInterval_Lv8+0.5f);
			
			
		}
		//lv1-9
		if(gameLogic.difficulty == 9){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv9-1 ,EnemyAttr.enemy_Power_Lv9+1);
			hp = EnemyAttr.enemy_Hp_Lv9;
			maxHp = EnemyAttr.enemy_Hp_Lv9;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv9 ,EnemyAttr.enemy_Dash_Lv9+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv9 ,EnemyAttr.enemy_Jump_Lv9+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 ,EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9 ,EnemyAttr.enemy_AtkInterval_Lv9+0.5f);
			
			
		}
		//lv1-10
		if(gameLogic.difficulty == 10){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv10-1 ,EnemyAttr.enemy_Power_Lv10+1);
			hp = EnemyAttr.enemy_Hp_Lv10;
			maxHp = EnemyAttr.enemy_Hp_Lv10;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv10 ,EnemyAttr.enemy_Dash_Lv10+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv10 ,EnemyAttr.enemy_Jump_Lv10+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 ,EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10 ,EnemyAttr.enemy_AtkInterval_Lv10+0.5f);
			
			
		}
		//lv1-11
		if(gameLogic.difficulty == 11){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv11-1 ,EnemyAttr.enemy_Power_Lv11+1);
			hp = EnemyAttr.enemy_Hp_Lv11;
			maxHp = EnemyAttr.enemy_Hp_Lv11;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv11 ,EnemyAttr.enemy_Dash_Lv11+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv11 ,EnemyAttr.enemy_Jump_Lv11+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 ,EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11 ,EnemyAttr.enemy_AtkInterval_Lv11+0.5f);
			
			
		}	
		//lv1-12
		if(gameLogic.difficulty == 12){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv12-1 ,EnemyAttr.enemy_Power_Lv12+1);
			hp = EnemyAttr.enemy_Hp_Lv12;
			maxHp = EnemyAttr.enemy_Hp_Lv12;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv12 ,EnemyAttr.enemy_Dash_Lv12+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv12 ,EnemyAttr.enemy_Jump_Lv12+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 ,EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12 ,EnemyAttr.enemy_AtkInterval_Lv12+0.5f);
			
			
		}
		//lv1-13
		if(gameLogic.difficulty == 13){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv13-1 ,EnemyAttr.enemy_Power_Lv13+1);
			hp = EnemyAttr.enemy_Hp_Lv13;
			maxHp = EnemyAttr.enemy_Hp_Lv13;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv13 ,EnemyAttr.enemy_Dash_Lv13+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv13 ,EnemyAttr.enemy_Jump_Lv13+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 ,EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13 ,EnemyAttr.enemy_AtkInterval_Lv13+0.5f);
			
		}
		//lv1-14
		if(gameLogic.difficulty == 14){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv14-1 ,EnemyAttr.enemy_Power_Lv14+1);
			hp = EnemyAttr.enemy_Hp_Lv14;
			maxHp = EnemyAttr.enemy_Hp_Lv14;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv14 ,EnemyAttr.enemy_Dash_Lv14+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv14 ,EnemyAttr.enemy_Jump_Lv14+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 ,EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14 ,EnemyAttr.enemy_AtkInterval_Lv14+0.5f);
			
			
		}
		//lv1-15
		if(gameLogic.difficulty == 15){
			atk = Random.Range(EnemyAttr.enemy_Power_Lv15-1 ,EnemyAttr.enemy_Power_Lv15+1);
			hp = EnemyAttr.enemy_Hp_Lv15;
			maxHp = EnemyAttr.enemy_Hp_Lv15;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv15 ,EnemyAttr.enemy_Dash_Lv15+2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv15 ,EnemyAttr.enemy_Jump_Lv15+12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 ,EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
			atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15 ,EnemyAttr.enemy_AtkInterval_Lv15+0.5f);
			
		}
	}
	/// <summary>
	/// hpBar01 jumps to the current fraction of maxHp, while hpBar02 trails behind it. The fraction
	/// is recomputed only when hp differs from the cached oldHp. Multiplying by 1f forces float
	/// division, so hp 30 of maxHp 120 gives 0.25 rather than 0.
	/// </summary>
	public virtual  void  HpBarCtrl (){
		if(hp!= oldHp){
			hpBar01.Value = hp*1f/maxHp;
			oldHp = hp;
		}
		// The trailing bar only eases downward, and only while canHp02 is set. Aiming 0.003 below
		// the front bar makes the lerp pass it after a finite number of frames, so the
		// greater-than test fails and easing stops. At 60 fps each frame closes about 9 percent of
		// the gap.
		if(hpBar02.Value > hpBar01.Value && canHp02)
		hpBar02.Value = Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime*5.5f);
		
		// The bar opens or collapses vertically at 8 scale units per second, so from 0 it reaches
		// the 0.873 open height in about 0.11 s; the second test in each branch clamps the last
		// frame's overshoot.
		if(showBar){
			if(hpBarTrans.localScale.y < 0.873f){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y += Time.deltaTime*8;
				hpBarTrans.localScale = barScale;
			}
			if(hpBarTrans.localScale.y > 0.873f){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0.873f;
				hpBarTrans.localScale = barScale;
			}
			
			
		}else{
			if(hpBarTrans.localScale.y > 0){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y -= Time.deltaTime*8;
				hpBarTrans.localScale = barScale;
			}
			if(hpBarTrans.localScale.y < 0){
				Vector3 barScale = hpBarTrans.localScale;
				barScale.y = 0;
				hpBarTrans.localScale = barScale;
			}
		}
	}
	 /// <summary>
	 /// Holds the trailing bar still for 0.35 s so the drop from a hit stays visible before it
	 /// starts catching up.
	 /// </summary>
	 public virtual  IEnumerator  YieldHp (){
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	 /// <summary>
	 /// Keeps the bar open for 2.5 s; afterwards HpBarCtrl shrinks it back to zero height.
	 /// </summary>
	 public virtual  IEnumerator  ShowHpBar (){
		showBar = true;
		yield return new WaitForSeconds(2.5f);
		showBar = false;
	}
	 /// <summary>
	 /// Pool callback for a reused instance; every flag a previous life may have changed is put
	 /// back here.
	 /// </summary>
	 public virtual  void  OnSpawned (){
		
		// Cached so Twink can spawn the explosion and glow at death without looking them up again.
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs[ "BombExp" ];
		magicGlowPrefab = PoolManager.Pools["PublicPool" ].prefabs[ "MagicGlow" ];
				
		rangeRender.enabled = false;
		range = false;
		stealNum = gameLogic.stealNum;
		stealNumOutfit = 2;
		
		// With int arguments Random.Range excludes its upper bound, so both start values are whole
		// numbers from 5 to 14.
		dashTime = Random.Range(5 ,15);
		jumpTime = Random.Range(5 ,15);
		thisAnim.HideBone("Head",false);
		thisAnim.HideBone("Eye",false);
		electricRender.enabled = false;
		electric = false;
		electricTime = 0;
		
		selectPlayer = true;
		
		
		
		// OnDespawned lowers enemyCount again but never totleCount, so totleCount keeps counting
		// every spawn.
		ArrayAdd();
		
		gameLogic.enemyCount =gameLogic.enemyCount+1;
		gameLogic.totleCount =gameLogic.totleCount+1;
		
		Difficulty();
		
		// Both branches collapse the bar to zero height; only with hpBar_enable is the trailing
		// bar refilled and showBar cleared.
		if(hpBar_enable){
			hpBar02.Value = 1;
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			showBar = false;
		}else{
			Vector3 barScale = hpBarTrans.localScale;
			barScale.y = 0;
			hpBarTrans.localScale = barScale;
			
		}
		
		
		ai = true;
		atkMode = false;
		fall =false;
		fallDead = false;
		
		// Cancels coroutines still running from a previous life, such as ShowHpBar, Freeze or
		// FirstFreeze, so their delayed flag changes cannot land on the new spawn.
		StopAllCoroutines();
		
		firstDead = true;
		behead = false;
		burn = false;
		burn02 = false;
		burnTime = 0;
		modifyColor.ColorRecover();
		thisTransform.gameObject.layer = 9;
		
		
	}
	 /// <summary>
	 /// Stores this enemy in the first null slot of gameLogic.enemys, checking indexes 0 to 4 in
	 /// order. If slots 0 and 2 are filled and 1 is empty, the enemy goes to 1. When all five are
	 /// taken nothing is stored, and there is no check for the object already being present.
	 /// </summary>
	 public virtual  void  ArrayAdd (){
		
		if(gameLogic.enemys[0]==null){
			gameLogic.enemys[0]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[1]==null){
			gameLogic.enemys[1]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[2]==null){
			gameLogic.enemys[2]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[3]==null){
			gameLogic.enemys[3]=thisTransform.gameObject;
		}
		else if(gameLogic.enemys[4]==null){
			gameLogic.enemys[4]=thisTransform.gameObject;
		}
	}
	 /// <summary>
	 /// Clears only the first of the five slots that holds this object; if none does, nothing
	 /// changes.
	 /// </summary>
	 public virtual  void  ArrayRemove (){
		if(gameLogic.enemys[0]==thisTransform.gameObject){
			gameLogic.enemys[0]=null;
		}
		else if(gameLogic.enemys[1]==thisTransform.gameObject){
			gameLogic.enemys[1]=null;
		}
		else if(gameLogic.enemys[2]==thisTransform.gameObject){
			gameLogic.enemys[2]=null;
		}
		else if(gameLogic.enemys[3]==thisTransform.gameObject){
			gameLogic.enemys[3]=null;
		}
		else if(gameLogic.enemys[4]==thisTransform.gameObject){
			gameLogic.enemys[4]=null;
		}
	}
	 public virtual  void  AtkStart (){
		atkStart =true;
	}
	 /// <summary>
	 /// Pairs with OnSpawned: the live count drops, the kill tally rises, and the attack and dash
	 /// flags are cleared so a reused instance starts idle.
	 /// </summary>
	 public virtual  void  OnDespawned (){
		gameLogic.enemyCount=gameLogic.enemyCount-1;
		gameLogic.KillCountAdd();
		atkStart =false;
		dash = false;
		dashDir = false;
		
		
	}
	 public virtual  void  SelectPlayer (){
		selectPlayer =true;
	}
	 public virtual  void  SelectFriend (){
		selectFriend =true;
	}
	 /// <summary>
	 /// Caches the target and its ShareAttr, which ThrowBody later reads for the target's facing.
	 /// Once atkStart is set, choosing a target also takes this enemy out of gameLogic.enemys and
	 /// sends "Select" to gl, with no error if nothing receives it.
	 /// </summary>
	 public virtual  void  SelectTarget ( Transform  target  ){
		targetTrans =target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
		if(atkStart){
			ArrayRemove();
			gl.SendMessage("Select",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	 public virtual  IEnumerator  ThrowBody (int damege){
		
		// StopCoroutine with a string only cancels coroutines that were started with that same
		// name.
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		thisAnim.Play("Fall01");
		useGrav = false;
		// The target's facing sign picks the side. The enemy is pinned 0.01 beside it and 0.08
		// above it with gravity off for 0.19 s, then flipped to face the other way before gravity
		// returns and ProcessHpFallThrow applies damege. A target with negative x scale puts it to
		// the left, facing -0.000992, then +0.000992.
		if(shareAttr.thisAnimTrans.localScale.x < 0){
			thisTransform.position = targetTrans.position + new Vector3(-0.01f,0.08f,0);
			Vector3 throwScale = thisAnimTrans.localScale;
			throwScale.x = -0.000992f;
			thisAnimTrans.localScale = throwScale;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			throwScale = thisAnimTrans.localScale;
			throwScale.x = 0.000992f;
			thisAnimTrans.localScale = throwScale;
			ProcessHpFallThrow(damege);
		}else{
			thisTransform.position = targetTrans.position + new Vector3(0.01f,0.08f,0);
			Vector3 throwScale = thisAnimTrans.localScale;
			throwScale.x = 0.000992f;
			thisAnimTrans.localScale = throwScale;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			throwScale = thisAnimTrans.localScale;
			throwScale.x = -0.000992f;
			thisAnimTrans.localScale = throwScale;
			ProcessHpFallThrow(damege);
		}
	}
	 /// <summary>
	 /// Plays a laugh, shows the range marker, then blinks the sprite with gaps shrinking from 0.11
	 /// s to 0.03 s, about 0.95 s in all, before the explosion.
	 /// </summary>
	 public virtual  IEnumerator  Twink (){
		AudioController.Play("EnemyLaugh");
		rangeRender.enabled = true;
		range = true;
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
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		// Nothing after the despawn yields, so every remaining step runs in this same frame and
		// still reads this transform's position for the explosion, glow, smoke and drop.
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		AudioController.Play("BombExp");
		// i is 0 or 1, choosing an unmirrored or mirrored explosion with even odds.
		var i = Random.Range(0,2);
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(thisTransform.position.x,thisTransform.position.y-0.015f,thisTransform.position.z+0.09f),Quaternion.Euler(0,0,0) );
		if(i == 0){
			Vector3 expScale = bombExpInstance.localScale;
			expScale.x = 1;
			bombExpInstance.localScale = expScale;
		}else{
			Vector3 expScale = bombExpInstance.localScale;
			expScale.x = -1;
			bombExpInstance.localScale = expScale;
		}
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,new Vector3(thisTransform.position.x,thisTransform.position.y+0.14f,thisTransform.position.z-0.05f),Quaternion.Euler(35,0,0) );
		magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
		
		// The explosion goes back to its pool after about 1.11 s, and the smoke after 1 s.
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		cameraCtrl.Shake04();
		deadSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab,thisTransform.position + new Vector3(0,0,-0.02f),Quaternion.Euler(0,0,0));
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance,1);
		// w runs from 0 to 5: 0 drops food and 1 a bijou, each one time in six, while 2 to 5 drop
		// a coin four times in six.
		var w = Random.Range(0,6);
		if(w == 0){
			foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab,thisTransform.position + new Vector3(0,0,0),Quaternion.Euler(0,0,0));	
		}else if(w == 1){
			bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab,thisTransform.position + new Vector3(0,0,0),Quaternion.Euler(0,0,0));	
		}else{
			coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab,thisTransform.position + new Vector3(0,0,0),Quaternion.Euler(0,0,0));	
		}
		// Random.value lies between 0 and 1, so when drops are allowed a weapon item appears in
		// about 5 percent of deaths and is given this enemy's weapon index.
		if(gameLogic.canDropWeapons){
			var dropRate = Random.value;
			if(dropRate > 0.95f){
				weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab,new Vector3(thisTransform.position.x,thisTransform.position.y,thisTransform.position.z),Quaternion.Euler(0,0,0) );
				weaponsItemInstance.SendMessage("SetWeaponsIndex",enemyWeapons.weaponsIndex ,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	 /// <summary>
	 /// Cancels dash, burning and the named attack coroutines, then holds a random freeze pose for
	 /// 6 s inside a spawned ice effect. FirstFreeze is stopped before it is restarted so its 0.25
	 /// s window begins again on every freeze.
	 /// </summary>
	 public virtual  IEnumerator  Freeze (){
		if(dash){
			dash = false;
			thisAnim.Stop("Dash");
		}
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");
		burn = false;
		burn02 = false;
		modifyColor.ColorRecover();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		// Int overload: i is 1 or 2, each equally likely.
		var i = Random.Range(1, 3);
		 
		if(i == 1)
		thisAnim.Play("Freeze01");
		else 
		thisAnim.Play("Freeze02");
		
		iceFreezeInstance = PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab,thisTransform.position + new Vector3(0,0,-0.02f),Quaternion.Euler(0,0,0));
		AudioController.Play("IceFreeze");
		yield return new WaitForSeconds(6);
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		// The reference is cleared after Break so this coroutine breaks the ice only once.
		if(iceFreezeInstance != null){
			iceFreezeInstance.SendMessage("Break",SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			iceFreezeInstance = null;
			}
			
		
	}
	 /// <summary>
	 /// Raises firstFreeze only for the opening 0.25 s of a freeze.
	 /// </summary>
	 public virtual  IEnumerator  FirstFreeze (){
		firstFreeze = true;
		yield return new WaitForSeconds(0.25f);
		firstFreeze = false;
	}
}
