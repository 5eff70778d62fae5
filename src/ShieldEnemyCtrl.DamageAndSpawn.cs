/*
 * Handles this enemy's reaction to hits and its reset when taken from or returned to the pool. Hit
 * handlers spawn a pooled damage number and flash effects from "PublicPool" and schedule each
 * one's despawn. While defenseMode is on, damage drains dp until ShieldBreak starts; otherwise it
 * lowers hp, and in two handlers a lethal hit stops the fall coroutines by name and starts
 * ApplyDamageFallDead. OnSpawned rebuilds per-life state, takes a slot in gameLogic.enemys and
 * rolls stats through Difficulty, while OnDespawned updates gameLogic's counters. Much of the
 * state is shared with gameLogic and gl: counters, skill level, steal rate, enemy slots and the
 * Select message.
 */
using UnityEngine;

public partial class ShieldEnemyCtrl : MonoBehaviour
{
    /// <summary>
    /// Rolls a coin drop, only when skill09Lv is above 0 and stealNum is above 0. A roll of
    /// Random.value below stealRate succeeds; for example, with stealRate 0.3 a roll of 0.25 drops
    /// coins and 0.4 drops nothing. Each coin is raised by a random 0 to 0.15 so stacked coins do
    /// not overlap exactly.
    /// </summary>
    public virtual void Steal()
    {
        if ((gameLogic.skill09Lv > 0) && (stealNum > 0))
        {
            float r = UnityEngine.Random.value;

            if (r < gameLogic.stealRate)
            {
                // Skill levels 1 and 2 drop a single coin.
                if (gameLogic.skill09Lv < 3)
                    coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
                else
                {
                    // Level 3 and above drops two or three coins with even odds; coinInstance
                    // keeps only the last coin spawned.
                    float r2 = UnityEngine.Random.value;
                    if (r2 < 0.5f)
                    {
                        coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
                        coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));

                    }
                    else
                    {
                        coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
                        coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
                        coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, UnityEngine.Random.Range(0, 0.15f), 0), Quaternion.Euler(0, 0, 0));
                    }

                }
                // Decremented once per successful roll, not once per coin, so the stealNum copied
                // in OnSpawned limits how many drop events one life can give.
                stealNum--;
            }
        }
    }
	/// <summary>
	/// Feedback for a normal hit. The damage number's offset is rotated by thisAnimTrans.rotation,
	/// so it follows the animated body's orientation. Two flashes follow, then a steal roll, a
	/// possible target change and the clearing of the siege flags.
	/// </summary>
	public virtual void DamageText(int damage)
    {
        reBound = true;
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.2f, -0.01f), thisAnimTrans.rotation);
        // Spawn is checked for null. When it returns null, no number is shown and CoolFlash is not
        // sent, but the flashes, Steal and the flag clearing still run.
        if (damageInstance != null)
        {
            // DontRequireReceiver means nothing is raised if no component on this object handles
            // CoolFlash.
            gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);//notify flash
            textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
            // A tk2dTextMesh does not rebuild its mesh until Commit is called, so the new text
            // would not show without that call.
            textMesh.text = damage.ToString();
            textMesh.Commit();
            // The number goes back to the pool after 0.7 seconds.
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
        }
        // Both flashes spawn 0.1 above the enemy and are despawned on separate timers, 0.4166667
        // and 0.16 seconds.
        flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        // Every normal and critical hit gets a steal roll.
        Steal();
        if (atkStart)
        {//change player
            // A roll above 0.8, about one hit in five, asks gl to pick again. Clearing atkStart
            // stops further rolls until AtkStart sets the flag again.
            float a = UnityEngine.Random.value;
            if (a > 0.8f)
            {
                gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
                atkStart = false;
            }
        }
        siegeLeft01 = false;
        siegeLeft02 = false;
        siegeRight01 = false;
        siegeRight02 = false;
    }
	/// <summary>
	/// Critical-hit version of DamageText. It also shakes the camera, places the number at a random
	/// height of 0.13 to 0.2 and -0.2 deep, sends it Cri, and keeps it for 2.2 seconds instead of
	/// 0.7.
	/// </summary>
	public virtual void DamageTextCri(int damage)
    {
        reBound = true;
        cameraCtrl.Shake04();
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, UnityEngine.Random.Range(0.13f, 0.2f), -0.2f), thisAnimTrans.rotation);
        if (damageInstance != null)
        {
            // Cri goes to the spawned number's own object, not to this enemy.
            damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);//notify flash
            textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
            textMesh.text = damage.ToString();
            textMesh.Commit();
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
        }
        flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
        Steal();
        if (atkStart)
        {//change player
            float a = UnityEngine.Random.value;
            if (a > 0.8f)
            {
                gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
                atkStart = false;
            }
        }
        siegeLeft01 = false;
        siegeLeft02 = false;
        siegeRight01 = false;
        siegeRight02 = false;
    }
	/// <summary>
	/// Applies a hit only while defenseMode is off; a shielded enemy ignores the call completely,
	/// including the combo coroutines. HitIncrease restarts on about one hit in five, and
	/// HitTimeIncrease restarts on every hit.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (!defenseMode)
        {
            float r = UnityEngine.Random.value;

            
            
            if (r > 0.8f)
            {
                // Stopping a coroutine by name before starting it again keeps at most one copy
                // running on gameLogic and restarts its timing.
                gameLogic.StopCoroutine("HitIncrease");
                gameLogic.StartCoroutine("HitIncrease", 1);
            }

            gameLogic.StopCoroutine("HitTimeIncrease");
            gameLogic.StartCoroutine("HitTimeIncrease");
            
			// Ends any freeze, including all four freeze clips, before the damage is applied.
			FreezeBreak();
			
			if(thisAnim.IsPlaying("Freeze01"))
				thisAnim.Stop("Freeze01");
			if(thisAnim.IsPlaying("Freeze02"))
				thisAnim.Stop("Freeze02");
			
			if(thisAnim.IsPlaying("Freeze01_Def"))
				thisAnim.Stop("Freeze01_Def");
			if(thisAnim.IsPlaying("Freeze02_Def"))
				thisAnim.Stop("Freeze02_Def");
			
            DamageTextThrow(damage);
            // Subtracts only while hp is above 0, so the killing hit can go negative (hp 30 with
            // damage 50 gives -20), but later hits do not lower it further.
            if (hp > 0)
                hp -= damage;
            if (hp <= 0)
            {
				// firstDead is set to true in OnSpawned.
				if(firstDead)
					FirstDeadDoNoBehead();

				// Each fall and throw coroutine is stopped by name so none of them runs alongside
				// the death fall. ApplyDamageFallDead then starts with the damage value. It is
				// started again on any later hit that arrives while hp is 0 or below.
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");

				StartCoroutine("ApplyDamageFallDead", damage);


            }
        }
    }
    /// <summary>
    /// Hit path that first cancels any jump attack or dash and its animations. While shielded,
    /// damage drains dp instead of hp. For example, dp starts at 200, so hits of 70 leave 130, then
    /// 60, then -10, and the third hit starts ShieldBreak.
    /// </summary>
    public virtual void ProcessHpFreeze(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;

        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");

        if (defenseMode)
        {
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        // defenseMode is read a second time after ShieldBreak may have started. StartCoroutine
        // runs a coroutine at once up to its first yield, so whether this hit also reaches hp
        // depends on what ShieldBreak does before it yields.
        if (defenseMode)
        {
            // Defense is not restarted while Attack01r_Def02 or Attack02r_Def02 plays, so those
            // clips are not cut off.
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");//no damage
            }
        }
        else
        {
			// When unshielded, pending shield attacks are cancelled and HitIncrease restarts on
			// every hit, unlike the one-in-five chance in ProcessHpAdd.
			StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            gameLogic.StopCoroutine("HitIncrease");
            gameLogic.StartCoroutine("HitIncrease", 1);
			DamageTextThrow(damage);
			if (hp > 0)
                hp -= damage;
            if (hp <= 0)
            {
                if (firstDead)
					FirstDeadDoNoBehead();
				
				StopCoroutine("AllowAtk");
				StopCoroutine("ApplyDamageFall");
				StopCoroutine("ApplyDamageFallThrow");
				StopCoroutine("ApplyDamageFallThrowHit");
				StopCoroutine("ApplyDamageFallDead");
				StopCoroutine("ApplyDamageFallDeadThrow");
				StopCoroutine("ApplyDamageFallDeadThrowHit");
				StopCoroutine("FallThrow");
				StopCoroutine("FallThrowDead");
                // On this path FreezeBreak runs only on a lethal hit, after the coroutines are
                // stopped.
                FreezeBreak();
                StartCoroutine("ApplyDamageFallDead", damage);
            }
        }
    }
    /// <summary>
    /// Applies electric damage to hp without checking defenseMode; Electric calls it only when the
    /// shield is down. Unlike the other two hp paths, it starts no death coroutine when hp reaches
    /// 0.
    /// </summary>
    public virtual void ProcessHpElectric(int damage)
    {
        if (jumpAtk)
            jumpAtk = false;
        if (dash)
            dash = false;
        if (dashDir)
            dashDir = false;

        if (thisAnim.IsPlaying("Dash"))
            thisAnim.Stop("Dash");
        if (thisAnim.IsPlaying("Dash_Def"))
            thisAnim.Stop("Dash_Def");


        gameLogic.StopCoroutine("HitIncrease");
        gameLogic.StartCoroutine("HitIncrease", 1);
        DamageTextThrow(damage);
        if (hp > 0)
            hp -= damage;
        if (hp <= 0)
            if (firstDead)
                FirstDeadDoNoBehead();
    }
    /// <summary>
    /// Entry point for electric hits, with the same dp and Defense handling as ProcessHpFreeze. An
    /// unshielded hit ends any freeze and cancels shield attacks. It then turns on the electric
    /// state, shows electricRender and resets electricTime to 0, so that timer starts over on each
    /// electric hit.
    /// </summary>
    public virtual void Electric(int damage)
    {
        if (defenseMode)
        {
            dp -= damage;
            if (dp <= 0)
                StartCoroutine(ShieldBreak());
        }
        if (defenseMode)
        {
            if (!thisAnim.IsPlaying("Attack01r_Def02") && !thisAnim.IsPlaying("Attack02r_Def02"))
            {
                StopCoroutine("Defense");
                StartCoroutine("Defense");//no damage
            }
        }
        else
        {
            StopCoroutine("Attack01_Def");
            StopCoroutine("Attack02_Def");
            FreezeBreak();

            electric = true;
            electricRender.enabled = true;
            electricTime = 0;

            ProcessHpElectric(damage);
        }
    }
      
	/// <summary>
	/// Shows only the damage number, 0.22 up and kept for 0.7 seconds. It has no flash, no
	/// CoolFlash, no steal roll and no target change, and all three hp paths use it.
	/// </summary>
	public virtual void DamageTextThrow(int damage)
    {
        reBound = true;
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0, 0.22f, -0.01f), thisAnimTrans.rotation);

        if (damageInstance != null)
        {
            textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
            textMesh.text = damage.ToString();
            textMesh.Commit();
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
        }
        siegeLeft01 = false;
        siegeLeft02 = false;
        siegeRight01 = false;
        siegeRight02 = false;
    }
	/// <summary>
	/// Copies the EnemyAttr row that matches gameLogic.difficulty, 1 to 15. Any other value leaves
	/// atk, hp and the intervals as they were from the previous life. The float ranges add 0 to 2.2
	/// to dash, 0 to 12.2 to jump and 0 to 0.5 to each attack interval, and the two attack
	/// intervals are rolled separately.
	/// </summary>
	public virtual void Difficulty()//level
    {
        if (gameLogic.difficulty == 1)
        {
			atk = EnemyAttr.enemy_Power_Lv1;
            hp = EnemyAttr.enemy_Hp_Lv1;
			// Level 1 takes its power value exactly; levels 2 to 15 roll atk between power-1 and
			// power+1. If those values are integers, the int overload excludes the top, so power
			// 10 gives 9 or 10.
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv1,EnemyAttr.enemy_Dash_Lv1 + 2.2f);
            jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv1, EnemyAttr.enemy_Jump_Lv1 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1,EnemyAttr.enemy_AtkInterval_Lv1 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1 + 0.5f);
        }
        if (gameLogic.difficulty == 2)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv2-1, EnemyAttr.enemy_Power_Lv2+1);
			hp = EnemyAttr.enemy_Hp_Lv2;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv2,EnemyAttr.enemy_Dash_Lv2 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv2,EnemyAttr.enemy_Jump_Lv2 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2,EnemyAttr.enemy_AtkInterval_Lv2 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2 + 0.5f);
        }
        if (gameLogic.difficulty == 3)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv3-1, EnemyAttr.enemy_Power_Lv3+1);
			hp = EnemyAttr.enemy_Hp_Lv3;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv3,EnemyAttr.enemy_Dash_Lv3 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv3,EnemyAttr.enemy_Jump_Lv3 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3,EnemyAttr.enemy_AtkInterval_Lv3 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3 + 0.5f);
        }
        if (gameLogic.difficulty == 4)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv4-1, EnemyAttr.enemy_Power_Lv4+1);
			hp = EnemyAttr.enemy_Hp_Lv4;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv4,EnemyAttr.enemy_Dash_Lv4 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv4,EnemyAttr.enemy_Jump_Lv4 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4,EnemyAttr.enemy_AtkInterval_Lv4 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4 + 0.5f);
        }
        if (gameLogic.difficulty == 5)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv5-1, EnemyAttr.enemy_Power_Lv5+1);
			hp = EnemyAttr.enemy_Hp_Lv5;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv5,EnemyAttr.enemy_Dash_Lv5 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv5,EnemyAttr.enemy_Jump_Lv5 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5,EnemyAttr.enemy_AtkInterval_Lv5 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5 + 0.5f);
        }
        if (gameLogic.difficulty == 6)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv6-1, EnemyAttr.enemy_Power_Lv6+1);
			hp = EnemyAttr.enemy_Hp_Lv6;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv6,EnemyAttr.enemy_Dash_Lv6 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv6,EnemyAttr.enemy_Jump_Lv6 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6,EnemyAttr.enemy_AtkInterval_Lv6 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6 + 0.5f);
        }
        if (gameLogic.difficulty == 7)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv7-1, EnemyAttr.enemy_Power_Lv7+1);
			hp = EnemyAttr.enemy_Hp_Lv7;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv7,EnemyAttr.enemy_Dash_Lv7 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv7,EnemyAttr.enemy_Jump_Lv7 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7,EnemyAttr.enemy_AtkInterval_Lv7 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7 + 0.5f);
        }
        if (gameLogic.difficulty == 8)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv8-1, EnemyAttr.enemy_Power_Lv8+1);
			hp = EnemyAttr.enemy_Hp_Lv8;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv8,EnemyAttr.enemy_Dash_Lv8 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv8,EnemyAttr.enemy_Jump_Lv8 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8,EnemyAttr.enemy_AtkInterval_Lv8 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8 + 0.5f);
        }
        if (gameLogic.difficulty == 9)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv9-1, EnemyAttr.enemy_Power_Lv9+1);
			hp = EnemyAttr.enemy_Hp_Lv9;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv9,EnemyAttr.enemy_Dash_Lv9 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv9,EnemyAttr.enemy_Jump_Lv9 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9,EnemyAttr.enemy_AtkInterval_Lv9 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9 + 0.5f);
        }
        if (gameLogic.difficulty == 10)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv10-1, EnemyAttr.enemy_Power_Lv10+1);
			hp = EnemyAttr.enemy_Hp_Lv10;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv10,EnemyAttr.enemy_Dash_Lv10 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv10,EnemyAttr.enemy_Jump_Lv10 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10,EnemyAttr.enemy_AtkInterval_Lv10 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10 + 0.5f);
        }
        if (gameLogic.difficulty == 11)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv11-1, EnemyAttr.enemy_Power_Lv11+1);
			hp = EnemyAttr.enemy_Hp_Lv11;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv11,EnemyAttr.enemy_Dash_Lv11 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv11,EnemyAttr.enemy_Jump_Lv11 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11,EnemyAttr.enemy_AtkInterval_Lv11 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11 + 0.5f);
        }
        if (gameLogic.difficulty == 12)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv12-1, EnemyAttr.enemy_Power_Lv12+1);
			hp = EnemyAttr.enemy_Hp_Lv12;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv12,EnemyAttr.enemy_Dash_Lv12 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv12,EnemyAttr.enemy_Jump_Lv12 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12,EnemyAttr.enemy_AtkInterval_Lv12 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12 + 0.5f);
        }
        if (gameLogic.difficulty == 13)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv13-1, EnemyAttr.enemy_Power_Lv13+1);
			hp = EnemyAttr.enemy_Hp_Lv13;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv13,EnemyAttr.enemy_Dash_Lv13 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv13,EnemyAttr.enemy_Jump_Lv13 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13,EnemyAttr.enemy_AtkInterval_Lv13 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13 + 0.5f);
        }
        if (gameLogic.difficulty == 14)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv14-1, EnemyAttr.enemy_Power_Lv14+1);
			hp = EnemyAttr.enemy_Hp_Lv14;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv14,EnemyAttr.enemy_Dash_Lv14 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv14,EnemyAttr.enemy_Jump_Lv14 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14,EnemyAttr.enemy_AtkInterval_Lv14 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14 + 0.5f);
        }
        if (gameLogic.difficulty == 15)
        {
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv15-1, EnemyAttr.enemy_Power_Lv15+1);
			hp = EnemyAttr.enemy_Hp_Lv15;
			dashInterval = Random.Range(EnemyAttr.enemy_Dash_Lv15,EnemyAttr.enemy_Dash_Lv15 + 2.2f);
			jumpInterval = Random.Range(EnemyAttr.enemy_Jump_Lv15,EnemyAttr.enemy_Jump_Lv15 + 12.2f);
			atkTimeInterval = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15,EnemyAttr.enemy_AtkInterval_Lv15 + 0.5f);
            atkTimeInterval2 = Random.Range(EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15 + 0.5f);
        }
    }
	/// <summary>
	/// Resets every per-life flag when the pooled instance is reused. Each spawn begins shielded
	/// with dp 200, head and eye bones shown again, the electric and burn state cleared, colour
	/// restored and layer 9 set.
	/// </summary>
	public virtual void OnSpawned()
    {
        defenseMode = true;
        stealNum = gameLogic.stealNum;
        // The int overload of Random.Range excludes its maximum, so both timers are whole numbers
        // from 5 to 14.
        dashTime = UnityEngine.Random.Range(5, 15);
        jumpTime = UnityEngine.Random.Range(5, 15);
        thisAnim.HideBone("Head", false);
        thisAnim.HideBone("Eye", false);
        electricRender.enabled = false;
        electric = false;
        electricTime = 0;
        selectPlayer = true;
        // Registration and both counters come before Difficulty, which then sets atk, hp and the
        // intervals for this life.
        ArrayAdd();
        gameLogic.enemyCount = gameLogic.enemyCount + 1;
        gameLogic.totleCount = gameLogic.totleCount + 1;
        Difficulty();
        ai = true;
        atkMode = false;
        fall = false;
        fallDead = false;
        // Stops coroutines left on this component from a previous life; it does not touch the
        // coroutines running on gameLogic.
        StopAllCoroutines();
        dp = 200;
        firstDead = true;
        behead = false;
        burn = false;
        burn02 = false;
        burnTime = 0;//the credit time that burn.
        modifyColor.ColorRecover();
        gameObject.layer = 9;
    }
	/// <summary>
	/// Stores this object in the first empty slot of gameLogic.enemys, checking indexes 0 to 4 in
	/// order. When all five are filled the enemy is not stored, and nothing reports it.
	/// </summary>
	public virtual void ArrayAdd()
    {
		if(gameLogic.enemys[0] == null)
			gameLogic.enemys[0] = gameObject;
		else if(gameLogic.enemys[1] == null)
			gameLogic.enemys[1] = gameObject;
		else if(gameLogic.enemys[2] == null)
			gameLogic.enemys[2] = gameObject;
		else if(gameLogic.enemys[3] == null)
			gameLogic.enemys[3] = gameObject;
		else if(gameLogic.enemys[4] == null)
			gameLogic.enemys[4] = gameObject;
	}
	/// <summary>
	/// Clears only the first of the five slots that holds this object; if none holds it, nothing
	/// changes.
	/// </summary>
	public virtual void ArrayRemove()
    {
		if(gameLogic.enemys[0] == gameObject)
			gameLogic.enemys[0] = null;
		else if(gameLogic.enemys[1] == gameObject)
			gameLogic.enemys[1] = null;
		else if(gameLogic.enemys[2] == gameObject)
			gameLogic.enemys[2] = null;
		else if(gameLogic.enemys[3] == gameObject)
			gameLogic.enemys[3] = null;
		else if(gameLogic.enemys[4] == gameObject)
			gameLogic.enemys[4] = null;
	}

    /// <summary>
    /// Turns on the one-in-five retargeting in the hit handlers and the slot release in
    /// SelectTarget.
    /// </summary>
    public virtual void AtkStart() { atkStart = true; }

    /// <summary>
    /// Every despawn lowers enemyCount by one and counts one more kill. It also clears the attack
    /// and dash flags so a reused instance does not start mid-dash.
    /// </summary>
    public virtual void OnDespawned()
    {
        gameLogic.enemyCount = gameLogic.enemyCount - 1;
        gameLogic.killCount = gameLogic.killCount + 1;
        atkStart = false;
        dash = false;
        dashDir = false;
    }

	/// <summary>
	/// Plays two hit clips together.
	/// </summary>
	public virtual void SoundFX ()
	{
		AudioController.Play ("Hit");
		AudioController.Play ("HitMetal");
	}

	public virtual void SoundFX02 ()
	{
		// Plays only the Hit clip, passing 0.6, 0 and 0 to AudioController.Play.
		AudioController.Play ("Hit", 0.6f, 0, 0);
	}

	public virtual void SelectPlayer() { selectPlayer = true; }

	public virtual void SelectFriend() { selectFriend = true; }

    /// <summary>
    /// Stores the new target and its ShareAttr component; GetComponent gives null when the target
    /// has none. If atkStart is set, the enemy frees its gameLogic.enemys slot and asks gl to
    /// Select again, without clearing atkStart.
    /// </summary>
    public virtual void SelectTarget(Transform target)
    {
        targetTrans = target;
        shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
        if (atkStart)
        {
            ArrayRemove();
            gl.SendMessage("Select", SendMessageOptions.DontRequireReceiver);//change player
        }
    }
}
