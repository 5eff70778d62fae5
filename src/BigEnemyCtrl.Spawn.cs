public partial class BigEnemyCtrl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Sets up and tears down a pooled big enemy, and drives its health bar, hit sounds, death and
	/// reactions. OnSpawned runs each time the pool hands the object out. It caches pool prefabs
	/// once, resets combat flags, claims a slot in gameLogic.enemysBig, bumps the live and total
	/// counters and calls Difficulty to roll stats. OnDespawned lowers the live count and drops
	/// effect references. HpBarCtrl turns hp and maxHp into two bar fractions, while YieldHp and
	/// ShowHpBar gate it through canHp02 and showBar. Twink blinks the renderer, returns the enemy
	/// to the Enemy pool and drops loot, and Query02 and DodgeFace randomly pick a query bubble or
	/// Angry.
	/// </summary>
	public virtual void Difficulty()
	{
		// Each level from 1 to 15 has its own block of EnemyAttr constants. If
		// gameLogic.difficulty is outside that range, no block runs and the fields keep whatever
		// they held before, including the tripling below.
		if (gameLogic.difficulty == 1)
		{
			// Level 1 is the only level whose attack is taken as-is; every higher level randomises
			// it around the base value.
			atk = EnemyAttr.enemy_Power_Lv1;
			hp = EnemyAttr.enemy_Hp_Lv1;
			maxHp = EnemyAttr.enemy_Hp_Lv1;
			// Random.Range with equal bounds returns that bound, so dashInterval and both attack
			// intervals are fixed per level despite the call.
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv1, EnemyAttr.enemy_Dash_Lv1);
			// Only the jump interval gets a real spread: it is drawn from the level's base up to
			// five above it.
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv1, EnemyAttr.enemy_Jump_Lv1 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv1, EnemyAttr.enemy_AtkInterval_Lv1);
		}
		if (gameLogic.difficulty == 2)
		{
			// Attack is drawn from one below to one above the level's base. Whether the top end
			// can come up depends on whether the EnemyAttr values are int or float, since Unity's
			// int Range excludes its maximum.
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv2 - 1, EnemyAttr.enemy_Power_Lv2 + 1);
			hp = EnemyAttr.enemy_Hp_Lv2;
			maxHp = EnemyAttr.enemy_Hp_Lv2;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv2, EnemyAttr.enemy_Dash_Lv2);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv2, EnemyAttr.enemy_Jump_Lv2 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv2, EnemyAttr.enemy_AtkInterval_Lv2);
		}
		if (gameLogic.difficulty == 3)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv3 - 1, EnemyAttr.enemy_Power_Lv3 + 1);
			hp = EnemyAttr.enemy_Hp_Lv3;
			maxHp = EnemyAttr.enemy_Hp_Lv3;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv3, EnemyAttr.enemy_Dash_Lv3);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv3, EnemyAttr.enemy_Jump_Lv3 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv3, EnemyAttr.enemy_AtkInterval_Lv3);
		}
		if (gameLogic.difficulty == 4)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv4 - 1, EnemyAttr.enemy_Power_Lv4 + 1);
			hp = EnemyAttr.enemy_Hp_Lv4;
			maxHp = EnemyAttr.enemy_Hp_Lv4;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv4, EnemyAttr.enemy_Dash_Lv4);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv4, EnemyAttr.enemy_Jump_Lv4 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv4, EnemyAttr.enemy_AtkInterval_Lv4);
		}
		if (gameLogic.difficulty == 5)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv5 - 1, EnemyAttr.enemy_Power_Lv5 + 1);
			hp = EnemyAttr.enemy_Hp_Lv5;
			maxHp = EnemyAttr.enemy_Hp_Lv5;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv5, EnemyAttr.enemy_Dash_Lv5);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv5, EnemyAttr.enemy_Jump_Lv5 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv5, EnemyAttr.enemy_AtkInterval_Lv5);
		}
		if (gameLogic.difficulty == 6)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv6 - 1, EnemyAttr.enemy_Power_Lv6 + 1);
			hp = EnemyAttr.enemy_Hp_Lv6;
			maxHp = EnemyAttr.enemy_Hp_Lv6;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv6, EnemyAttr.enemy_Dash_Lv6);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv6, EnemyAttr.enemy_Jump_Lv6 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv6, EnemyAttr.enemy_AtkInterval_Lv6);
		}
		if (gameLogic.difficulty == 7)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv7 - 1, EnemyAttr.enemy_Power_Lv7 + 1);
			hp = EnemyAttr.enemy_Hp_Lv7;
			maxHp = EnemyAttr.enemy_Hp_Lv7;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv7, EnemyAttr.enemy_Dash_Lv7);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv7, EnemyAttr.enemy_Jump_Lv7 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv7, EnemyAttr.enemy_AtkInterval_Lv7);
		}
		if (gameLogic.difficulty == 8)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv8 - 1, EnemyAttr.enemy_Power_Lv8 + 1);
			hp = EnemyAttr.enemy_Hp_Lv8;
			maxHp = EnemyAttr.enemy_Hp_Lv8;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv8, EnemyAttr.enemy_Dash_Lv8);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv8, EnemyAttr.enemy_Jump_Lv8 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv8, EnemyAttr.enemy_AtkInterval_Lv8);
		}
		if (gameLogic.difficulty == 9)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv9 - 1, EnemyAttr.enemy_Power_Lv9 + 1);
			hp = EnemyAttr.enemy_Hp_Lv9;
			maxHp = EnemyAttr.enemy_Hp_Lv9;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv9, EnemyAttr.enemy_Dash_Lv9);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv9, EnemyAttr.enemy_Jump_Lv9 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv9, EnemyAttr.enemy_AtkInterval_Lv9);
		}
		if (gameLogic.difficulty == 10)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv10 - 1, EnemyAttr.enemy_Power_Lv10 + 1);
			hp = EnemyAttr.enemy_Hp_Lv10;
			maxHp = EnemyAttr.enemy_Hp_Lv10;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv10, EnemyAttr.enemy_Dash_Lv10);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv10, EnemyAttr.enemy_Jump_Lv10 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv10, EnemyAttr.enemy_AtkInterval_Lv10);
		}
		if (gameLogic.difficulty == 11)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv11 - 1, EnemyAttr.enemy_Power_Lv11 + 1);
			hp = EnemyAttr.enemy_Hp_Lv11;
			maxHp = EnemyAttr.enemy_Hp_Lv11;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv11, EnemyAttr.enemy_Dash_Lv11);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv11, EnemyAttr.enemy_Jump_Lv11 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv11, EnemyAttr.enemy_AtkInterval_Lv11);
		}
		if (gameLogic.difficulty == 12)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv12 - 1, EnemyAttr.enemy_Power_Lv12 + 1);
			hp = EnemyAttr.enemy_Hp_Lv12;
			maxHp = EnemyAttr.enemy_Hp_Lv12;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv12, EnemyAttr.enemy_Dash_Lv12);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv12, EnemyAttr.enemy_Jump_Lv12 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv12, EnemyAttr.enemy_AtkInterval_Lv12);
		}
		if (gameLogic.difficulty == 13)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv13 - 1, EnemyAttr.enemy_Power_Lv13 + 1);
			hp = EnemyAttr.enemy_Hp_Lv13;
			maxHp = EnemyAttr.enemy_Hp_Lv13;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv13, EnemyAttr.enemy_Dash_Lv13);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv13, EnemyAttr.enemy_Jump_Lv13 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv13, EnemyAttr.enemy_AtkInterval_Lv13);
		}
		if (gameLogic.difficulty == 14)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv14 - 1, EnemyAttr.enemy_Power_Lv14 + 1);
			hp = EnemyAttr.enemy_Hp_Lv14;
			maxHp = EnemyAttr.enemy_Hp_Lv14;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv14, EnemyAttr.enemy_Dash_Lv14);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv14, EnemyAttr.enemy_Jump_Lv14 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv14, EnemyAttr.enemy_AtkInterval_Lv14);
		}
		if (gameLogic.difficulty == 15)
		{
			atk = UnityEngine.Random.Range(EnemyAttr.enemy_Power_Lv15 - 1, EnemyAttr.enemy_Power_Lv15 + 1);
			hp = EnemyAttr.enemy_Hp_Lv15;
			maxHp = EnemyAttr.enemy_Hp_Lv15;
			dashInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Dash_Lv15, EnemyAttr.enemy_Dash_Lv15);
			jumpInterval = UnityEngine.Random.Range(EnemyAttr.enemy_Jump_Lv15, EnemyAttr.enemy_Jump_Lv15 + 5);
			atkTimeInterval = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15);
			atkTimeInterval2 = UnityEngine.Random.Range(EnemyAttr.enemy_AtkInterval_Lv15, EnemyAttr.enemy_AtkInterval_Lv15);
		}
		// Big enemies get three times the table health. For example, a table value of 100 ends as
		// hp 300 and maxHp 300. maxHp is tripled too, so HpBarCtrl starts from a full bar.
		hp *= 3;
		maxHp *= 3;
	}

	/// <summary>
	/// Sets current and maximum health together, so the bar reads full afterwards. Unlike
	/// Difficulty, it applies no tripling.
	/// </summary>
	public virtual void SetHp(int p)
	{
		hp = p;
		maxHp = p;
	}

	/// <summary>
	/// Works in steps scaled by Time.deltaTime, so it expects to be called once per frame.
	/// </summary>
	public virtual void HpBarCtrl()
	{
		// oldHp caches the last health drawn, so the front bar is recomputed only when hp actually
		// changes. For example, hp 150 of maxHp 300 gives a value of 0.5.
		if (hp != oldHp)
		{
			hpBar01.Value = (float)hp * 1f / (float)maxHp;
			oldHp = hp;
		}
		// The second bar trails the first. It only moves while it is still above the front bar and
		// while YieldHp is not holding canHp02 false.
		if (!(hpBar02.Value <= hpBar01.Value) && canHp02)
		{
			// Lerp never quite reaches its target, so it aims 0.003 below the front bar. That lets
			// the bar cross it and stop at the check above. At 60 frames per second the factor is
			// about 0.092, so each frame closes roughly 9 percent of the gap.
			hpBar02.Value = UnityEngine.Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, UnityEngine.Time.deltaTime * 5.5f);
		}
		if (showBar)
		{
			// Opening grows the bar's height at 8 units per second, so going from 0 to 0.873 takes
			// about 0.11 seconds.
			if (!(hpBarTrans.localScale.y >= 0.873f))
			{
				UnityEngine.Vector3 vector = hpBarTrans.localScale;
				vector.y = hpBarTrans.localScale.y + UnityEngine.Time.deltaTime * 8f;
				hpBarTrans.localScale = vector;
			}
			// Clamps any overshoot from the growth step back to exactly 0.873.
			if (!(hpBarTrans.localScale.y <= 0.873f))
			{
				UnityEngine.Vector3 vector2 = hpBarTrans.localScale;
				vector2.y = 0.873f;
				hpBarTrans.localScale = vector2;
			}
			// While the bar is shown, the shrink branch below must not run in the same frame.
			return;
		}
		// Hiding shrinks at the same rate of 8 per second, and the next check clamps the height at
		// zero.
		if (!(hpBarTrans.localScale.y <= 0f))
		{
			UnityEngine.Vector3 vector3 = hpBarTrans.localScale;
			vector3.y = hpBarTrans.localScale.y - UnityEngine.Time.deltaTime * 8f;
			hpBarTrans.localScale = vector3;
		}
		if (!(hpBarTrans.localScale.y >= 0f))
		{
			UnityEngine.Vector3 vector4 = hpBarTrans.localScale;
			vector4.y = 0f;
			hpBarTrans.localScale = vector4;
		}
	}

	/// <summary>
	/// Pauses the trailing bar for 0.35 seconds so the drop stays visible before it catches up. If
	/// two of these overlap, the earlier one re-enables canHp02 first.
	/// </summary>
	public virtual System.Collections.IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new UnityEngine.WaitForSeconds(0.35f);
		canHp02 = true;
	}

	/// <summary>
	/// Keeps the bar open for 2.5 seconds; HpBarCtrl animates the actual opening and closing from
	/// this flag.
	/// </summary>
	public virtual System.Collections.IEnumerator ShowHpBar()
	{
		showBar = true;
		yield return new UnityEngine.WaitForSeconds(2.5f);
		showBar = false;
	}

	public virtual void OnSpawned()
	{
		// Each lookup below is done only when the field is still empty. The pooled object keeps
		// its fields between lives, so the search and pool dictionary reads happen once per
		// instance.
		if (targetTrans == null)
		{
			targetTrans = (UnityEngine.Transform)UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform));
		}
		if (flashPrefab == null)
		{
			flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		}
		if (flashPrefabNew == null)
		{
			flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		}
		if (damagePrefab == null)
		{
			damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		}
		if (dashEfxPrefab == null)
		{
			dashEfxPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["DragonDashEfx"];
		}
		if (enemyHeadPrefab == null)
		{
			enemyHeadPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["Enemy01_Behead"];
		}
		stealNum = gameLogic.stealNum;
		stealNumOutfit = 2;
		// Integer Range excludes its maximum, so these start values fall between 5 and 14.
		dashTime = UnityEngine.Random.Range(5, 15);
		jumpTime = UnityEngine.Random.Range(5, 15);
		// Shows the head bone again, along with the electric overlay, for the next life.
		thisAnim.HideBone("Head", false);
		electricRender.enabled = false;
		electric = false;
		electricTime = 0;
		selectPlayer = true;
		// ArrayAdd and the counters come before Difficulty. The enemy is registered even if its
		// stats are never rolled for an out-of-range difficulty.
		ArrayAdd();
		gameLogic.enemyCountBig = gameLogic.enemyCountBig + 1;
		gameLogic.totleCountBig = gameLogic.totleCountBig + 1;
		Difficulty();
		// Both branches collapse the bar to zero height. Only an enabled bar also resets its
		// trailing fill to full and its show flag, so the next hit starts from a full bar.
		if (hpBar_enable)
		{
			hpBar02.Value = 1f;
			UnityEngine.Vector3 vector = hpBarTrans.localScale;
			vector.y = 0f;
			hpBarTrans.localScale = vector;
			showBar = false;
		}
		else
		{
			UnityEngine.Vector3 vector2 = hpBarTrans.localScale;
			vector2.y = 0f;
			hpBarTrans.localScale = vector2;
		}
		ai = true;
		atkMode = false;
		fall = false;
		fallDead = false;
		// Cancels coroutines left from the previous life, such as Twink, ShowHpBar or YieldHp.
		// Without this, they could keep running into the new life.
		StopAllCoroutines();
		firstDead = true;
		behead = false;
		burn = false;
		burn02 = false;
		burnTime = 0;
		modifyColor.ColorRecover();
		gameObject.layer = 9;
	}

	/// <summary>
	/// Puts this enemy into the first empty slot of the five-entry enemysBig array. When all five
	/// are taken, it is not registered, though OnSpawned still counts it. It does not check for an
	/// existing entry, so a second call takes a second slot.
	/// </summary>
	public virtual void ArrayAdd()
	{
		if (gameLogic.enemysBig[0] == null)
		{
			gameLogic.enemysBig[0] = gameObject;
		}
		else if (gameLogic.enemysBig[1] == null)
		{
			gameLogic.enemysBig[1] = gameObject;
		}
		else if (gameLogic.enemysBig[2] == null)
		{
			gameLogic.enemysBig[2] = gameObject;
		}
		else if (gameLogic.enemysBig[3] == null)
		{
			gameLogic.enemysBig[3] = gameObject;
		}
		else if (gameLogic.enemysBig[4] == null)
		{
			gameLogic.enemysBig[4] = gameObject;
		}
	}

	/// <summary>
	/// Clears only the first slot that holds this object and leaves others untouched; if no slot
	/// matches, nothing changes.
	/// </summary>
	public virtual void ArrayRemove()
	{
		if (gameLogic.enemysBig[0] == gameObject)
		{
			gameLogic.enemysBig[0] = null;
		}
		else if (gameLogic.enemysBig[1] == gameObject)
		{
			gameLogic.enemysBig[1] = null;
		}
		else if (gameLogic.enemysBig[2] == gameObject)
		{
			gameLogic.enemysBig[2] = null;
		}
		else if (gameLogic.enemysBig[3] == gameObject)
		{
			gameLogic.enemysBig[3] = null;
		}
		else if (gameLogic.enemysBig[4] == gameObject)
		{
			gameLogic.enemysBig[4] = null;
		}
	}

	/// <summary>
	/// Sets the flag that makes SelectTarget give up this enemy's enemysBig slot.
	/// </summary>
	public virtual void AtkStart()
	{
		atkStart = true;
	}

	public virtual void OnDespawned()
	{
		// Decrements the live count and adds a kill; it does not clear the enemysBig slot itself.
		gameLogic.enemyCountBig = gameLogic.enemyCountBig - 1;
		gameLogic.KillCountBigAdd();
		atkStart = false;
		dash = false;
		dashDir = false;
		// Drops references to pooled effects and loot so the next life starts without stale
		// handles.
		smallFireInstance = null;
		smokeInstance = null;
		flashInstance = null;
		flashInstanceNew = null;
		enemyHeadInstance = null;
		coinInstance = null;
		damageInstance = null;
		deadSmokeInstance = null;
		foodInstance = null;
		bijouInstance = null;
		weaponsItemInstance = null;
		runSmokeInstance = null;
		runSmokeInstance02 = null;
		runSmokeInstance03 = null;
	}

	/// <summary>
	/// Plays two or three sounds per call. Each roll succeeds above 0.7, about 30 percent of the
	/// time. The hurt cry also needs hp at or above zero, the second roll picks the ground hit over
	/// the plain hit, and HitFresh always plays.
	/// </summary>
	public virtual void SoundFX()
	{
		float num = UnityEngine.Random.value;
		if (!(num <= 0.7f) && hp >= 0)
		{
			AudioController.Play("BigEnemyHurt");
		}
		float num2 = UnityEngine.Random.value;
		if (!(num2 <= 0.7f))
		{
			AudioController.Play("HitGround");
		}
		else
		{
			AudioController.Play("Hit");
		}
		AudioController.Play("HitFresh");
	}

	public virtual void SelectPlayer()
	{
		selectPlayer = true;
	}

	public virtual void SelectFriend()
	{
		selectFriend = true;
	}

	/// <summary>
	/// Retargets to the given transform and caches its ShareAttr component for later use.
	/// </summary>
	public virtual void SelectTarget(UnityEngine.Transform target)
	{
		targetTrans = target;
		shareAttr = (ShareAttr)target.gameObject.GetComponent(typeof(ShareAttr));
		// After AtkStart has been called, retargeting frees this enemy's enemysBig slot and sends
		// SelectBig to gl. DontRequireReceiver keeps that call from erroring when nothing handles
		// it.
		if (atkStart)
		{
			ArrayRemove();
			gl.SendMessage("SelectBig", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Blinks the renderer with waits shrinking from 0.11 to 0.03 seconds, about 0.89 seconds in
	/// total. It ends with the renderer enabled.
	/// </summary>
	public virtual System.Collections.IEnumerator Twink()
	{
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.11f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.093f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.08f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.07f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.06f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.05f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.04f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new UnityEngine.WaitForSeconds(0.03f);
		// No yield follows this despawn, so the shadow, smoke and loot steps below still run in
		// the same step. They read the position the transform has after the despawn.
		PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		// The smoke is placed 0.02 lower on z than the enemy and returned to the pool after one
		// second.
		deadSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, -0.02f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1f);
		deadSmokeInstance = null;
		// Integer Range gives 1 or 2, each about half the time.
		int num = UnityEngine.Random.Range(1, 3);
		// Outcome 1 drops one bijou, two coins and two food. Outcome 2 drops three coins and three
		// food. Coins get a random upward offset of up to 0.15.
		if (num == 1)
		{
			bijouInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0f, 0.15f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0f, 0.15f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0f, 0.15f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0f, 0.15f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new UnityEngine.Vector3(0f, UnityEngine.Random.Range(0f, 0.15f), 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 0f, 0f));
		}
		// The instance fields only held each spawn briefly; they are cleared so no pooled loot
		// stays referenced.
		coinInstance = null;
		bijouInstance = null;
		foodInstance = null;
	}

	public virtual void IceHurt(int damage)
	{
		// Starts ProcessHpAir by its name with the boxed damage. That coroutine can therefore be
		// stopped by name, and it must exist on this component.
		StartCoroutine("ProcessHpAir", (object)damage);
	}

	/// <summary>
	/// Burn and Burn02 exclude each other: each clears the other's flag, restarts burnTime at zero
	/// and stores the new duration. Only Burn02 shows the electric overlay.
	/// </summary>
	public virtual void Burn(float dur)
	{
		electricRender.enabled = false;
		burn02 = false;
		burnTime = 0;
		burnDur = dur;
		burn = true;
		modifyColor.BurnColor();
	}

	public virtual void Burn02(float dur)
	{
		electricRender.enabled = true;
		burn = false;
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
		modifyColor.BurnColor();
	}

	/// <summary>
	/// Spawns the query bubble as a child of the enemy, scaled to 1.3, and returns it to the pool
	/// after one second. Both branches do the same, so it appears whenever scale.x is negative or
	/// positive, and not when it is exactly zero.
	/// </summary>
	public virtual void Query()
	{
		if (!(thisAnimTrans.localScale.x >= 0f))
		{
			UnityEngine.Transform transform = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0.22f, 0.07f), UnityEngine.Quaternion.identity, thisTransform);
			transform.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(transform, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
			transform = null;
		}
		else if (!(thisAnimTrans.localScale.x <= 0f))
		{
			UnityEngine.Transform transform2 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new UnityEngine.Vector3(0f, 0.22f, 0.07f), UnityEngine.Quaternion.identity, thisTransform);
			transform2.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(transform2, 1f, PathologicalGames.PoolManager.Pools["PublicPool"].group);
			transform2 = null;
		}
	}

	/// <summary>
	/// After a random 0.5 to 1 second delay, it shows the query bubble about 70 percent of the
	/// time, otherwise Angry.
	/// </summary>
	public virtual System.Collections.IEnumerator Query02()
	{
		float time2 = UnityEngine.Random.Range(0.5f, 1f);
		yield return new UnityEngine.WaitForSeconds(time2);
		float rand = UnityEngine.Random.value;
		if (!(rand > 0.7f))
		{
			Query();
		}
		else
		{
			Angry();
		}
		float rand2 = UnityEngine.Random.value;
		// About 30 percent of the time it then waits a further 0.5 to 1.5 seconds and starts Roar.
		if (!(rand2 < 0.7f))
		{
			time2 = UnityEngine.Random.Range(0.5f, 1.5f);
			yield return new UnityEngine.WaitForSeconds(time2);
			StartCoroutine(Roar());
		}
	}

	/// <summary>
	/// After a fixed 0.4 second delay, it picks Query or Angry with roughly even odds.
	/// </summary>
	public virtual System.Collections.IEnumerator DodgeFace()
	{
		yield return new UnityEngine.WaitForSeconds(0.4f);
		float rand = UnityEngine.Random.value;
		if (!(rand > 0.5f))
		{
			Query();
		}
		else
		{
			Angry();
		}
	}
}
