/*
 * Holds the player's public entry points for hits, coin and money changes, healing and potions,
 * floating numbers, facing flips, scripted movement flags and small emote effects above the head.
 * Most popups follow one pattern: spawn a prefab from a PathologicalGames pool near the player,
 * write into its tk2dTextMesh or set its scale, schedule a timed Despawn, then drop the reference.
 * Facing is read from the sign of thisAnimTrans.localScale.x, which only ScaleR and ScaleL set, so
 * each emote picks its side offset from the last flip. Money changes refresh the HUD text,
 * reposition it through MoneyTextPos, and save trophy flags with ES2 the first time a threshold is
 * crossed.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour {
	
	/// <summary>
	/// Applies a hit only when none of the guard flags is set and movePad.canMove is true;
	/// otherwise the call does nothing at all, so a hit during a super combo, barrier, catch or any
	/// fall is ignored.
	/// </summary>
	public void ProcessHpHardR (int damage) {
		if (!isSuperCombo && !killMode && !safeMode && !catching && !barrierMode && movePad.canMove && !fall && !fallAlive && !fallDead) {
			AudioController.Play("TrapHit");
			cameraCtrl.Shake04();
			if (canMagicRushG) canMagicRushG = false;
			
			if (thunderKeep) thunderKeep = false;
			
			if (rushKeep) rushKeep = false;
			// Reset even when rushKeep was already false.
			rushKeepTime = 0;
			
			// Stopping before starting leaves a single running copy of this coroutine.
			StopCoroutine(func[13]);
			StartCoroutine(func[13]);
			
			// Ends every attack, magic, dodge and jump coroutine so none keeps driving animation
			// or movement after the hit; stopping by a name string only ends coroutines that were
			// started with that same string.
			StopCoroutine(func[4]);
			StopCoroutine(func[0]);
			StopCoroutine(func[1]);
			StopCoroutine(func[2]);
			StopCoroutine(func[3]);
			StopCoroutine("Combo01Plus");
			StopCoroutine("Combo02Plus");
			StopCoroutine("Combo02Plus02");
			StopCoroutine("RushAttack");
			StopCoroutine("ChargeAttack");
			StopCoroutine("ChargeAttack02");
			StopCoroutine("Magic01");
			StopCoroutine("StopKeep");
			StopCoroutine("Magic01Combo03");
			StopCoroutine("Magic02");
			StopCoroutine("Dodge");
			StopCoroutine("DodgeLayer");
			StopCoroutine("ComboUp");
			StopCoroutine("ComboUp02");
			StopCoroutine("ComboWhirl");
			StopCoroutine("WhirlAttack");
			StopCoroutine("ComboFall");
			StopCoroutine("MagicRush");
			StopCoroutine("MagicRushFire");
			StopCoroutine("MagicRushElectric");
			StopCoroutine("MagicRushG");
			StopCoroutine("JumpBuffer");
			StopCoroutine("ChargeKeep");
			
			StopCoroutine("ComboCharge");
			
			// Despawned only while still active, and the field is cleared so a later check cannot
			// act on a pooled object that was handed out again.
			if (chargeSpinEfxInstance != null && chargeSpinEfxInstance.gameObject.active) {
				PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(chargeSpinEfxInstance);
				chargeSpinEfxInstance = null;
			}
			
			// Flags tied to the coroutines stopped above are reset, since those coroutines can no
			// longer clear them.
			comboFall = false;
			magicRush = false;
			
			floating = false;
			didJump = false;
		
			jumping = false;
			
			AudioController.Play("Hit");
			AudioController.Play("HitFresh");
		
			// Damage is taken only while hp is above zero, so hp can overshoot: hp 3 and damage 5
			// leaves -2, which still reaches the death branch below.
			if (hL.hp > 0)	hL.hp = hL.hp - damage;

			// Survivable hit: ApplyDamageFall is restarted with the damage as its argument, the
			// player faces right and fallX becomes -fallSpeedx, whether on the ground or in the
			// air.
			if (hL.hp > 0) {
	        	if(isGround) {
	        		StopCoroutine("ApplyDamageFall");
	        		StartCoroutine("ApplyDamageFall", damage);
		        	ScaleR();
		        	fallX = -fallSpeedx;
		        }
		        if (!isGround) {
		        	StopCoroutine("ApplyDamageFall");
	        		StartCoroutine("ApplyDamageFall", damage);
					fallX = -fallSpeedx;
					ScaleR();
		        }
        	}
        	
        	// Uses the hp after subtraction, so a hit landing exactly on 0 is lethal; the normal
        	// fall is stopped before the dead fall starts so both never run together.
        	if (hL.hp <= 0) {
	        	gameObject.layer = 14;
	        	StopCoroutine("ApplyDamageFall");
	        	StopCoroutine("ApplyDamageFallDead");
	        	StartCoroutine("ApplyDamageFallDead", damage);
	        	fallX = -fallSpeedx;
	        	ScaleR();
	        	StopCoroutine("SlowMotionDead");
	        	StartCoroutine("SlowMotionDead");
        	}
		}		
	}
	
	/// <summary>
	/// Coin pickup: sound, flash on the player and on the dragon or fist object when those modes
	/// are on, a "+N" popup, then the money update, trophies, cap and shop refresh in that order.
	/// </summary>
	public void Gain(int coinNum) {
		// Stays true; used below as the value the active checks compare against.
		bool			t = true;
		
		AudioController.Play("Gold");
		
		gameObject.SendMessage("EatFlash");
		if (dragonMode) dragonTrans.gameObject.SendMessage("EatFlash");
		if (fistMode) fistTrans.gameObject.SendMessage("EatFlash");
		
		Transform damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinTextPrefab, 
			thisTransform.position + 
			thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f),
			thisAnimTrans.rotation
	    );
	    
	    tk2dTextMesh newDamageText = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));	
		newDamageText.text = "+"+coinNum;
		newDamageText.Commit();
	    // The popup lives 0.7 seconds before it returns to the pool; the local reference is
	    // dropped right away.
	    PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
		damageInstance = null;
		
		// Tested before the coins are added, so the pickup that reaches the cap still bounces the
		// counter.
		if (money < 999999) {
			moneyTextAnim.Stop("MoneyTextBounce");
    		moneyTextAnim.Play("MoneyTextBounce");
		}
		
		money = money + coinNum;		
			
		// A trophy flag of 1 means already awarded, so each trophy saves and shows its hint once;
		// one large gain can award both, e.g. 4900 plus 10200 gives 15100.
		if (money >= 5000 && money5000Trophy != 1) {
			money5000Trophy = 1;
			
			ES2.Save(1, "Money5000Trophy");
			if (!ignoreMoney) ES2.Save(money, "Money");
			
			gl.ShowTrophyHint(29);
		}
		
		if (money >= 15000 && money15000Trophy != 1) {
			money15000Trophy = 1;
			
			ES2.Save(1, "Money15000Trophy");
			if (!ignoreMoney) ES2.Save(money, "Money");
			
			gl.ShowTrophyHint(30);
		}
		
		// Clamped after the trophy checks: 999990 plus 50 is stored and shown as 999999.
		if (money >= 999999) {
			money = 999999;
		}
		moneyText.text = money.ToString();
		MoneyTextPos();
		
		// While the buy button is visible its item, if indexed 1 to 5, is passed again to
		// SetItemAttr so the panel reflects the new balance; other indices leave the panel as it
		// is.
		if (buyItemButton.gameObject.active == t) {
			if (buyItemButton.itemIndex == 1) {
				pickWeaponsPanel.SetItemAttr(1);
			}
			else if (buyItemButton.itemIndex == 2) {
				pickWeaponsPanel.SetItemAttr(2);
			}
			else if (buyItemButton.itemIndex == 3) {
				pickWeaponsPanel.SetItemAttr(3);
			}
			else if (buyItemButton.itemIndex == 4) {
				pickWeaponsPanel.SetItemAttr(4);
			}
			else if (buyItemButton.itemIndex == 5) {
				pickWeaponsPanel.SetItemAttr(5);
			}
		}
		
		// Shop weapon prices are refreshed only when that button is showing and in shop mode.
		if (takeWeaponsButton.gameObject.active == t && takeWeaponsButton.isShop) {
			pickWeaponsPanel.RefreshWeaponsMoney();
		}
	}
	
	/// <summary>
	/// Lowers money and adds the same amount to the spendMoney total behind the 10000 spend trophy;
	/// nothing is saved here except when that trophy is first awarded, and then money is saved only
	/// if ignoreMoney is false.
	/// </summary>
	public void DecreaseMoney (int moneyNum)
	{
		money = money - moneyNum;
		
		spendMoney += moneyNum;
		if (spendMoney >= 10000 && spendMoney10000Trophy != 1) {
			spendMoney10000Trophy = 1;
			
			ES2.Save(1, "SpendMoney10000Trophy");
			ES2.Save(spendMoney, "SpendMoney");
			if (!ignoreMoney) ES2.Save(money, "Money");
			
			gl.ShowTrophyHint(17);
		}
		
		// Unlike Gain, the counter always bounces on a spend.
		moneyTextAnim.Stop("MoneyTextBounce");
    	moneyTextAnim.Play("MoneyTextBounce");
    	
    	moneyText.text = money.ToString();
    	MoneyTextPos();
	}
	
	/// <summary>
	/// Moves the money text's x by the number of digits so it lines up, e.g. 250 has three digits
	/// and takes the third branch; from 10000 up no branch matches and x keeps its last value.
	/// </summary>
	public void MoneyTextPos () {
		if (money < 10) {		//1
			float		i = 1.975674f;
			Vector3 	v = moneyTextTrans.localPosition;
			v.x = i;
			moneyTextTrans.localPosition = v;
		}
		else if (money > 9 && money < 100) {	//2
			float		i = 2.055904f;
			Vector3 	v = moneyTextTrans.localPosition;
			v.x = i;
			moneyTextTrans.localPosition = v;
		}
		else if (money > 99 && money < 1000) {	//3
			float		i = 2.148898f;
			Vector3 	v = moneyTextTrans.localPosition;
			v.x = i;
			moneyTextTrans.localPosition = v;
		}
		else if (money > 999 && money < 10000) {	//4
			float		i = 2.263901f;
			Vector3 	v = moneyTextTrans.localPosition;
			v.x = i;
			moneyTextTrans.localPosition = v;
		}
	}
	
	/// <summary>
	/// Food heal is scaled by the skill08 rate for levels 1 to 3 and truncated by the int cast:
	/// with a rate of 1.5, 7 becomes 10; any other level keeps the raw amount.
	/// </summary>
	public void Eat(int foodNum) {
		//food bonus
		if (skill08Lv == 1) foodNum = (int)(foodNum * skill08Lv1Rate);
		else if (skill08Lv == 2) foodNum = (int)(foodNum * skill08Lv2Rate);
		else if (skill08Lv == 3) foodNum = (int)(foodNum * skill08Lv3Rate);
		
		AudioController.Play("EatFood");
		
		gameObject.SendMessage("HealthFlash");
		if (dragonMode) dragonTrans.gameObject.SendMessage("HealthFlash");
		if (fistMode) fistTrans.gameObject.SendMessage("HealthFlash");
		
		// The popup shows the scaled amount with no plus sign, unlike the potion.
		Transform damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodTextPrefab, 
			thisTransform.position + 
			thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f),
			thisAnimTrans.rotation
	    );
	    
	    tk2dTextMesh newDamageText = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));	
		newDamageText.text = foodNum.ToString();
		newDamageText.Commit();

	    // Added without an upper limit in this method.
	    hL.hp = hL.hp + foodNum;
	    
	    PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
		damageInstance = null;
	}
	
	/// <summary>
	/// Same scaling as Eat, but adds a "+" popup, restarts SpawnHealthPotionEfx on hL rather than
	/// on this object, and marks both potion-use flags on gl.
	/// </summary>
	public void HealthPotion(int foodNum) {
		//food bonus
		if (skill08Lv == 1) foodNum = (int)(foodNum * skill08Lv1Rate);
		else if (skill08Lv == 2) foodNum = (int)(foodNum * skill08Lv2Rate);
		else if (skill08Lv == 3) foodNum = (int)(foodNum * skill08Lv3Rate);
		
		AudioController.Play("HealthPotion");
		
		gameObject.SendMessage("HealthPotionFlash");
		if (dragonMode) dragonTrans.gameObject.SendMessage("HealthPotionFlash");
		if (fistMode) fistTrans.gameObject.SendMessage("HealthPotionFlash");
		
		Transform damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodTextPrefab, 
			thisTransform.position + 
			thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f),
			thisAnimTrans.rotation
	    );
	    
	    tk2dTextMesh newDamageText = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));	
		newDamageText.text = "+"+foodNum;
		newDamageText.Commit();
		
		hL.StopCoroutine("SpawnHealthPotionEfx");
		hL.StartCoroutine("SpawnHealthPotionEfx");

	    hL.hp = hL.hp + foodNum;
	    
	    PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
		damageInstance = null;
		
		if (!gl.usedProps) gl.usedProps = true;
		if (!gl.usedHealth) gl.usedHealth = true;
	}
	
	/// <summary>
	/// Effect work is left to itemEfxLogic; only usedProps is marked, not usedHealth.
	/// </summary>
	public void MagicPotion() {
		itemEfxLogic.MagicPotion();
		
		AudioController.Play("MagicPotion");
		if (!gl.usedProps) gl.usedProps = true;
	}
	
	public void PowerPotion() {
		itemEfxLogic.PowerPotion();
		
		AudioController.Play("PowerPotion");
		if (!gl.usedProps) gl.usedProps = true;
	}
	
	/// <summary>
	/// Hurt feedback: sets canHitBonus, starts RestoreHit on gl without stopping an earlier copy,
	/// counts the hurt, then spawns a damage number, a flash and a screen overlay that last 0.7,
	/// 0.4166667 and 0.2 seconds.
	/// </summary>
	public void DamageText (float damage) {
		if (!canHitBonus) canHitBonus = true;
		
		gl.StartCoroutine("RestoreHit");
		gl.hurtCount ++;
		
		damageInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(
			damagePrefab, 
			thisTransform.position + 
	    	thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f),
	    	thisAnimTrans.rotation
	    );
		
		// Text is only written when the pool returned an instance.
		if (damageInstance != null){
			tk2dTextMesh newDamageText = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));	
			newDamageText.text = damage+"";
			newDamageText.Commit();

			PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}
		
		flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, 
			thisTransform.position + 
			new Vector3(0,0.1f,0), Quaternion.Euler(0, 0, 0));
		
		if (flashInstance != null)
			PathologicalGames.PoolManager.Pools[func[16]].Despawn(flashInstance, 0.4166667f);
		
		// Placed at a fixed world position, not relative to the player.
		hurtScreenInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(
			hurtScreenPrefab, 
			new Vector3(-0.0008997321f,2.865494f,0.1492181f),
			Quaternion.Euler(0, 0, 0)
		);
		
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(hurtScreenInstance, 0.2f);
		
		flashInstance = null;
		flashInstanceNew = null;
		hurtScreenInstance = null;
		
		if (!gl.getHurt) {
			gl.getHurt = true;
		}
	}
	
	/// <summary>
	/// Same number and overlay as DamageText, without the flash, the hit bonus, RestoreHit or the
	/// hurt count.
	/// </summary>
	public void DamageTextP (float damage) {
		damageInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(
			damagePrefab, 
			thisTransform.position + 
	    	thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f),
	    	thisAnimTrans.rotation
	    );
		
		if (damageInstance != null){
			tk2dTextMesh newDamageText = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));	
			newDamageText.text = damage+"";
			newDamageText.Commit();

			PathologicalGames.PoolManager.Pools[func[16]].Despawn(damageInstance, 0.7f);
			damageInstance = null;
		}
		
		hurtScreenInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(
			hurtScreenPrefab, 
			new Vector3(-0.0008997321f,2.865494f,0.1492181f),
			Quaternion.Euler(0, 0, 0)
		);
		
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(hurtScreenInstance, 0.2f);
		
		hurtScreenInstance = null;
		
		if (!gl.getHurt) {
			gl.getHurt = true;
		}
	}
	
	public void Position(Vector3 p) {
	    thisTransform.position = p;
	}
	
	/// <summary>
	/// Only the sign of x changes between ScaleR and ScaleL; the emote methods read that sign to
	/// pick their side.
	/// </summary>
	public void ScaleR() {
		float			i = 0.000897f;
		Vector3 		v = thisAnimTrans.localScale;
		v.x = i;
		thisAnimTrans.localScale = v;
	}
	
	public void ScaleL() {
		float			i = -0.000897f;
		Vector3 		v = thisAnimTrans.localScale;
		v.x = i;
		thisAnimTrans.localScale = v;
	}
	
	public void Run() {
		cutRun = true;
	}
	
	public void DontRun() {
		cutRun = false;
	}
	
	/// <summary>
	/// Door walks also face right.
	/// </summary>
	public void DoorMove() {
		doorMove = true;
		ScaleR();
	}
	
	public void DoorMoveStop() {
		doorMove = false;
	}
	
	/// <summary>
	/// The boundary flag is kept in step with the player's own, so set both through these two
	/// methods.
	/// </summary>
	public void CutThruTrue () {
		cutThru = true;
		boundary.cutThru = true;
	}
	
	public void CutThruFalse () {
		cutThru = false;
		boundary.cutThru = false;
	}
	
	/// <summary>
	/// Turns off direction mode and stores a target; AutoMoveTargetDir turns direction mode on and
	/// stores l_or_R without setting autoMove itself.
	/// </summary>
	public void AutoMoveTarget(Vector3 pos) {
		autoMoveDirEnable = false;
		
		autoMove = true;
		targetPos = pos;
	}
	
	public void AutoMoveTargetDir(bool b){
		autoMoveDirEnable = true;
		
		l_or_R = b;
	}
	
	/// <summary>
	/// Waits the length of the clip named Combo01r, not of anim[2], before the follow-up clip and
	/// the swish.
	/// </summary>
	public IEnumerator CutAtk01() {
		thisAnimation.Play(anim[2]);
		yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
		thisAnimation.Play(anim[3]);
		
		AudioController.Play("Swish");
	}
	
	/// <summary>
	/// Parented to the player so it follows, with the x offset mirrored and local x scale set to 1
	/// or -1 to face the same way; if the scale x is exactly 0, nothing spawns.
	/// </summary>
	public void Angry() {
		if (thisAnimTrans.localScale.x > 0) {				//右
			angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angryPrefab, 
	    		thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), 
	    		Quaternion.identity, 
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = angryInstance.localScale;
			v.x = i;
			angryInstance.localScale = v;
			
		    PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1);
		    
			angryInstance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angryPrefab, 
	    		thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), 
	    		Quaternion.identity,
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = angryInstance.localScale;
			v.x = i;
			angryInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1);
			
			angryInstance = null;
		}
	}
	
	/// <summary>
	/// Four bursts 0.22 seconds apart, each with a random z tilt of about 37 to 70 degrees,
	/// negative when facing right; facing is read again before each burst, so a flip mid-sequence
	/// moves the later ones.
	/// </summary>
	public IEnumerator AngerEfx() {
		if (thisAnimTrans.localScale.x > 0) {				//右
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(-0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(-37,-70)), 
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(37,70)),
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		//#: 1 - 2
		yield return new WaitForSeconds(0.22f);
		if (thisAnimTrans.localScale.x > 0) {				//右
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(-0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(-37,-70)), 
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(37,70)),
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		//#: 2 - 3
		yield return new WaitForSeconds(0.22f);
		if (thisAnimTrans.localScale.x > 0) {				//右
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(-0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(-37,-70)), 
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(37,70)),
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		//#: 3 - 4
		yield return new WaitForSeconds(0.22f);
		if (thisAnimTrans.localScale.x > 0) {				//右
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(-0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(-37,-70)), 
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			angerEfxInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		angerEfxPrefab, 
	    		thisTransform.position + new Vector3(0.005f, 0.11f, 0.07f), 
	    		Quaternion.Euler(35, 0, Random.Range(37,70)),
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = angerEfxInstance.localScale;
			v.x = i;
			angerEfxInstance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angerEfxInstance, 0.53f);
			angerEfxInstance = null;
		}
	}
	
	/// <summary>
	/// The x offset is positive when facing right, the reverse of Angry, and the uniform 1.29 scale
	/// means the icon is never mirrored; it lasts 1.5 seconds.
	/// </summary>
	public void Query() {
		if (thisAnimTrans.localScale.x > 0) {				//右
			Transform instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		queryPrefab, 
	    		thisTransform.position + new Vector3(0.07f, 0.15f, 0.07f), 
	    		Quaternion.identity, 
	    		thisTransform
			);
			instance.localScale = new Vector3(1.29f,1.29f,1.29f);
			
	    	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(instance, 1.5f);
			
			instance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			Transform instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		queryPrefab, 
	    		thisTransform.position + new Vector3(-0.07f, 0.15f, 0.07f), 
	    		Quaternion.identity, 
	    		thisTransform
			);
			instance.localScale = new Vector3(1.29f,1.29f,1.29f);
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(instance, 1.5f);
			
			instance = null;
		}
	}
	
	/// <summary>
	/// Same mirroring as Angry with a 0.03 offset and a 1.3 second life.
	/// </summary>
	public void Sweat02() {
		if (thisAnimTrans.localScale.x > 0) {				//右
			Transform instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		sweat02Prefab, 
	    		thisTransform.position + new Vector3(-0.03f, 0.11f, 0.07f), 
	    		Quaternion.identity,
	    		thisTransform
			);
			int			i = 1;
			Vector3 	v = instance.localScale;
			v.x = i;
			instance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(instance, 1.3f);
			
			instance = null;
		}
		else if (thisAnimTrans.localScale.x < 0) {			//左
			Transform instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(	
	    		sweat02Prefab, 
	    		thisTransform.position + new Vector3(0.03f, 0.11f, 0.07f), 
	    		Quaternion.identity,
	    		thisTransform
			);
			int			i = -1;
			Vector3 	v = instance.localScale;
			v.x = i;
			instance.localScale = v;
			
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(instance, 1.3f);
			
			instance = null;
		}
	}
	
	public void Shock() {
		thisAnimation.Play(anim[13]);
	}
	
	public void LowerHead() {
	}
	
	public void IsCut() {
		cut = true;
	}
	
	public void NotCut() {
		cut = false;
	}
	
	/// <summary>
	/// Stopping first makes the clip restart from its beginning even if it is already playing.
	/// </summary>
	public void PlayJumpAnim() {
		thisAnimation.Stop("Jump");
		thisAnimation.Play("Jump");
	}
	
	public void PlayJumpBuffer03Anim() {
		thisAnimation.Stop("JumpBuffer03");
    	thisAnimation.Play("JumpBuffer03");
	}
	
	/// <summary>
	/// Hides the mesh and run smoke; DontRequireReceiver lets the call pass when nothing handles
	/// DespawnShadow.
	/// </summary>
	public void RenderOff() {
		canRunSmoke = false;
		characterObj.GetComponent<SkinnedMeshRenderer>().enabled = false;
		gameObject.SendMessage("DespawnShadow", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Smoke and water running are switched as a pair so only one of them is on.
	/// </summary>
	public void WaterToLand() {
		canRunSmoke = true;
		canRunWater = false;
	}
	
	public void LandToWater() {
		canRunSmoke = false;
		canRunWater = true;
	}
	
	public void BossBoundryOn() {
		bossBoundry = true;
	}
	
	public void BossBoundryOff() {
		bossBoundry = false;
	}
}
