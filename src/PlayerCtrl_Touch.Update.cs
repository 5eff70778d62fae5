/*
 * Sets up and drives a touch-controlled player character in Unity. Start runs once: it resolves
 * scene objects, tunes clip speeds, caches pooled effect prefabs, stows the weapon bones, applies
 * the pet and weapon indices and sets the orb gauge. Each frame, Update reads input and advances
 * timers and flags for running, stowing, slow motion, falling, combos, regeneration and poison.
 * LateUpdate then moves the character and runs the barrier and charge release checks, and
 * ProcessJump integrates vertical speed and snaps to groundHeight. The weaponState, putTime and
 * putWeaponTime fields tie Update's auto-stow timer to the PutWeapon and TakeWeapon coroutines and
 * to ProcessJump's cancel path.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
		public virtual void Start ()
		{
				// 外部參照-寶物轉換模式材質, 父物件
				var treasureTexObj = GameObject.Find ("TreasureTex");
				
				// treasureTexTrans is assigned only when an object named "TreasureTex" exists;
				// otherwise the field keeps whatever value it already had.
				if (treasureTexObj != null) {
						treasureTexTrans = treasureTexObj.GetComponent (typeof (Transform)) as Transform;
				}
				
				// The path is resolved relative to thisAnimTrans, so thisAnimTrans must already be
				// assigned when Start runs; Transform.Find returns null if any segment of the path
				// is missing.
				treasureBoneTrans = thisAnimTrans.Find ("Root/RootBone/PosBone/Arm_b/Hand_b/Treasure");	//指向手上拿的寶物, 以做之後更換材質的動作
				//--------------
				
				// 外部參照-場景物件
				slowMotionObj = GameObject.FindWithTag ("SlowMotionAnim");
				// An object tagged "SlowMotionAnim" must exist before Start, because its Animation
				// is read here and then used in the lines below with no null check.
				slowAnim = slowMotionObj.GetComponent (typeof (Animation)) as Animation;
				//--------------------
				
		//爆氣效果開關
				slowMotionObj.SetActiveRecursively (false);
				//--------------------
				
		//角色動畫速度
				slowAnim ["start"].speed = 10;
				
				// Speed multiplies a clip's playback rate, so 0.8 plays these clips at 80% and
				// 1.05 runs slightly fast; these values persist unless something else rewrites
				// them.
				thisAnimation ["Magic01r"].speed = 0.8f;
				thisAnimation ["Magic02r"].speed = 0.8f;
				thisAnimation ["MagicAirR"].speed = 0.8f;
				thisAnimation ["Run"].speed = 1.05f;
				
				// These clips are tuned through their fps value rather than the speed multiplier;
				// the charge clips share 120 and the two Combo02 variants share 155.
				thisAnimation ["ComboChargeR"].fps = 120;
				thisAnimation ["ComboCharge"].fps = 120;
				
				thisAnimation ["Combo02r"].fps = 155;
				thisAnimation ["Combo03r"].fps = 270;
				
				thisAnimation ["Combo02rAir"].fps = 155;
				
				thisAnimation ["SuperCombo01Sub02R"].fps = 160;
				
				thisAnimation ["Combo04"].speed = 1.15f;
				thisAnimation ["Combo04Air"].speed = 1.15f;

				thisAnimation ["Hurt01"].speed = 1.15f;
				thisAnimation ["Hurt02"].speed = 1.15f;
				
				// A speed of 10 makes SuperCombo01 play ten times faster, matching the slow-motion
				// "start" clip above.
				thisAnimation ["SuperCombo01"].speed = 10;
				//-------------------------
				
		//效果實例化
				superComboEfxPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperComboEfx"];
				superCombo02EfxPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperCombo02Efx"];
	
				superCombo01Efx01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperCombo01Efx01"];
				superCombo01Efx02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperCombo01Efx02"];
				superCombo01MoveEfx01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperCombo01MoveEfx01"];
				superShadowPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["SuperShadow"];
				
				chargeSpinEfxPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ChargeSpinEfx"];
				
				lackPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["LackSpSmoke"];
				
				fallSmashSmokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FallSmashSmoke"];
				
				fireMagicTrail01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FireMagicTrail01"];
				fireMagicTrail02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FireMagicTrail02"];
				fireMagicTrail03Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FireMagicTrail03"];
				fireMagicTrail04Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FireMagicTrail04"];
				
				thunderMagicTrail01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ThunderMagicTrail01"];
				thunderMagicTrail02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ThunderMagicTrail02"];
				thunderMagicTrail03Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ThunderMagicTrail03"];
				thunderMagicTrail04Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ThunderMagicTrail04"];
				
				reliveEfx01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ReliveEfx01"];
				reliveEfx02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ReliveEfx02"];
				reliveEfx03Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ReliveEfx03"];
				
				// Unlike the others, the two ice pieces come from the "PrePool" pool, so both
				// pools must be loaded before Start.
				icePiecePrefab = PathologicalGames.PoolManager.Pools ["PrePool"].prefabs ["IcePieceBig"];
				iceSmallPiecePrefab = PathologicalGames.PoolManager.Pools ["PrePool"].prefabs ["IcePiece"];
				
				barrierPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Barrier"];
				damagePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["DamageText"];
				flashPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
				flashPrefabNew = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
				chargePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ChargeEfx"];
				magicGlowPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["MagicGlow"];
				hurtScreenPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["HurtScreen"];
				
				killBlood01Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["KillBlood01"];
				killBlood02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["KillBlood02"];			
				killBlood03Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["KillBlood03"];
				killBlood04Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["KillBlood04"];
				
				angryPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Angry"];
				queryPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Query"];
				sweat02Prefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["Sweat02"];
				angerEfxPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AngerEfx"];
				
				coinTextPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["CoinText"];
				foodTextPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["FoodText"];
				
				runSmokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["RunSmoke"];
				
				coinPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ItemCoin"];
				//-------------------
				
				playerWeapons = GetComponent (typeof (PlayerWeapons)) as PlayerWeapons;
				
				// The character starts with the hand-held weapon bones hidden; WeaponHand and
				// WeaponBack later swap these with the "_b" set.
				thisAnimation.HideBone ("Weapon", true);
				thisAnimation.HideBone ("Handguard", true);
				thisAnimation.HideBone ("Handle", true);
				
				// petsIndex and weaponsIndex are passed as object arguments and compared against
				// integer constants inside the two setters.
				SetPetsIndex (petsIndex);
				// The equipped weapon's attributes, then the magic powers from weapon and pet.
				SetWeaponsIndex (weaponsIndex);
				
		//開啟怒氣條
				if (orbValue >= orbValueMax) {
						// A full orb (orbValue at or above orbValueMax) turns on both the idle
						// animation renderer and the glow renderer; any lower value turns both
						// off.
						orbAnimRender.enabled = true;
						orbGlowRender.enabled = true;
				} else {
			//關閉吉他小人待機動畫
						orbAnimRender.enabled = false;
				
			//關閉吉他小人發光圖示
						orbGlowRender.enabled = false;
				}
				//-------------
				
		//怒氣初始失血判定
				var orbMaskHeight = ((0.7f / orbValueMax) * orbValue);
				// The mask's local y scales linearly from 0 to 0.7 with the orb fill; for example,
				// orbValueMax 100 and orbValue 50 give 0.7 / 100 * 50 = 0.35.
				var orbMaskPos = orbMaskTrans.localPosition;
				orbMaskPos.y = orbMaskHeight;
				orbMaskTrans.localPosition = orbMaskPos;
				//------------------
				
		//根據技能等級而異的爆怒氣減緩時間
				if (skill10Lv == 1) {
						// skill10Lv 1, 2 and 3 map to 2, 2.5 and 3; any other level, including 0
						// or values above 3, falls through to 1.5.
						orbIncreaseValue = 2;
				} else if (skill10Lv == 2) {
						orbIncreaseValue = 2.5f;
				} else if (skill10Lv == 3) {
						orbIncreaseValue = 3;
				} else {
						orbIncreaseValue = 1.5f;
				}
				//-------------
				
		//顯示角色目前的進化型態 (骨骼/紋理/材質)
				SetSkillEffect ();
				//-------------
		}
	//↑☆初始化
	
	
	//↓★主流程
		public virtual void Update ()
		{
				// The raw axes are sampled into hv1 and hv2 every frame, before any of the logic
				// below that may read them.
				hv1 = Input.GetAxis ("Horizontal");
				hv2 = Input.GetAxis ("Vertical");
				
				if (floatHeight) {
						// While floatHeight is set, the ground level follows floatTrans, so
						// ProcessJump's landing snap tracks that object's current height.
						groundHeight = floatTrans.position.y;
				}
				
				OrbUpdate ();
				
				// Jump physics runs here only at a timeScale of exactly 1; LateUpdate runs it when
				// timeScale is below 1, so a timeScale above 1 runs it in neither place.
				if (Time.timeScale == 1) {
						ProcessJump ();
				}
				
		//跑動煙
				if (isGround && thisAnimation.IsPlaying ("Run") && !isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isCombo02Plus && !isCombo05 && !isMagic && !isDodge && !isComboUp && !isComboCharge && !isComboFall && !isMagicRush && !thisAnimation.IsPlaying ("JumpBuffer01") && canRunSmoke && !snapping && !snappingTap && !catching) {
						// Smoke is emitted only while the character runs on the ground with no
						// combo, magic, dodge or grab flag set. After each puff the timer drops to
						// 0 and the next interval is re-rolled between 0.19 and 0.25 s, so puffs
						// come at irregular spacing.
						runSmokeTime += Time.deltaTime;
						if (runSmokeTime >= runSmokeInterval) {
								runSmokeTime = 0;
								runSmokeInterval = Random.Range (0.19f, 0.25f);
								StartCoroutine (RunSmoke ());
						}
						
				//踩地聲
						if (footStepTrigger) {
								// footStepTrigger acts as a latch: the sound plays once when the
								// foot bone's local y drops to 97 or below, and the latch re-arms
								// only after y rises above 97, giving one step sound per foot
								// cycle.
								if (footStepBoneTrans.localPosition.y <= 97) {
										AudioController.Play ("FootStep");
										footStepTrigger = false;
								}
						} else {
								if (footStepBoneTrans.localPosition.y > 97) {
										footStepTrigger = true;
								}
						}
						//--------
				}
				//---------------
				
		//如果當下正在攻擊，將 IsAttack 設為 true，否則設為 false
				if (isCombo01 || isCombo02 || isCombo03 || isCombo04 || isCombo02Plus || isCombo05 || isMagic || isComboUp || isComboWhirl || isComboCharge || isComboFall || isMagicRush) {
						// The attacking flag also counts isComboWhirl, which the run-smoke check
						// does not test; it leaves out isDodge, so dodging alone does not count as
						// attacking.
						attacking = true;
				} else {
						attacking = false;
				}
				//-----------------
				
		//收槍機制
				if (weaponState == 1) {
						// weaponState 1 means the weapon is out. The coroutine is started by name
						// so that ProcessJump can cancel it with StopCoroutine("PutWeapon").
						// putTime is reset at once, so the stow is not restarted on the following
						// frames while weaponState is still 1 during the coroutine's 0.25 s wait.
						putTime += Time.deltaTime;
						if (putTime >= putWeaponTime && !thisAnimation.IsPlaying ("Jump") && !thisAnimation.IsPlaying ("Jump02") && !thisAnimation.IsPlaying ("JumpBuffer01") && !thisAnimation.IsPlaying ("JumpBuffer02") && !isComboCharge && !fall && !snapping && !snappingTap && !catching) {
								StartCoroutine ("PutWeapon");
								putTime = 0;
						}
				}
				//--------
				
		//閃避計時器
				if (dodgeTime < dodgeTimeInterval) {
						// dodgeTime counts up only until it reaches dodgeTimeInterval and then
						// stays there; LateUpdate compares it against dodgeSafeTime.
						dodgeTime += Time.deltaTime;
				}
				//----------
				
		//★如果是在吃到爆怒氣道具之後
				if (slowMotion) {
						// canSlowIn and canSlowOut make slow motion edge-triggered. Entry runs
						// once when slowMotion turns true: it shows the overlay, plays "start",
						// sets timeScale to 0.15 and raises camera smoothing to 200. The exit
						// block below runs once when the flag turns false and restores timeScale 1
						// and smoothing 5.
						canSlowOut = true;
						
			//播放吉他小人爆怒氣動畫
						if (canSlowIn) {
								slowMotionObj.SetActiveRecursively (true);
								slowAnim.Play ("start");
								Time.timeScale = 0.15f;
								cameraCtrl.smooth = 200;
								canSlowIn = false;
						}
						//---------------
						
				}
				//---------------------
				
				
		//如果正常沒在爆怒氣
				if (!slowMotion) {
						
						// canSlowIn is re-armed on every frame without slow motion, so the next
						// time slowMotion is set the entry block runs again.
						canSlowIn = true;
						
						if (canSlowOut) {
								slowAnim.Stop ("start");
								slowMotionObj.SetActiveRecursively (false);
								Time.timeScale = 1;
								cameraCtrl.smooth = 5;
								canSlowOut = false;
						}
				}
				//---------------------
				
		//時間經過按鈕拉開
				if (!movePad.canMove) {
			
						// While the move pad is locked, the three buttons are force-released every
						// 0.2 s of accumulated time. The timer resets only when it fires, so time
						// left over when canMove returns carries into the next lock.
						buttonReleaseTime += Time.deltaTime;
			
						if (buttonReleaseTime >= 0.2f) {
								atkButton.Release ();
								dodgeButton.Release ();
								skill01Button.Release ();
								buttonReleaseTime = 0;
						}
				}
				//--------------------
				
		//★按鈕長按
				//← 長按判定
					if (holdAtkButton) {
						// Both hold timers only grow while their flags are set; nothing in this
						// method resets them.
						holdAtkTime += Time.deltaTime;
						}
				//--------
				
				if (holdButton) {
						holdTime += Time.deltaTime;
				}
				//---------
				//--------------------
				
		//如果掉落判定順利，以及落地有彈跳的時候
				if ((fallAlive || fallDead) && !isGround) {
						// Being airborne during either fall state marks a bounce in progress,
						// which the next landing check consumes.
						jumped = true;
				}
				
				// Each grounded landing after such a bounce counts exactly once: fallCount drops
				// by one, the next bounce speed and fall animation are set, and fallCounting is
				// cleared so later frames on the ground do not count again.
				if (isGround && jumped && fallCounting) {
						AudioController.Play ("fall");
						
						fallCount--;
						jumped = false;
						
						SecondJumpSpeed ();
						
						FallAnim ();
						
						fallCounting = false;
				}
				//-----------
				
		//如果當下在普通攻擊，發出一個訊號表示正在攻擊
				IsAttack ();
				//------------
				
		//如果掉落有活著，啟動Fall 函式
				if (fallAlive) {
						// This runs on every frame that fallAlive stays true, and each time it
						// starts a new Fall coroutine instance.
						StartCoroutine (Fall ());
				}
				//-------------------------
				
		//如果掉落死亡，啟動FallDead 函式
				if (fallDead) {
						FallDead ();
				}
				//-----------------
				
		//★如果不是在掉落
				if (!fall) {
			//如果沒有在變成龍人狀態或發光嚕拳砍狀態或格擋狀態
						if (!dragonMode && !fistMode && !barrierMode) {
					
				//計算經過的時間，處理連續按的按鍵判定(不移除這一部分的原因是有需要立即修改到last的值的)
								atkCurTime += Time.deltaTime;
								// atkCurTime is advanced before ComboHold and AutoAttack, so both
								// see this frame's elapsed time; the later steps then use the
								// speed and animation state those calls leave behind.
								ComboHold ();
					
				//自動攻擊程式，可以讓玩家一直按普通攻擊也會有連續的攻擊，順便可以判斷每個招式是否能連出
								AutoAttack ();
					
				//改變角色的速度
								ChangeMoveSpeed ();
					
				//根據玩家當下的狀態，來播放相對應的動畫，例如:移動、發呆......等
								ProcessAnimation ();
					
				//如果不是發著被抓起來的動作、滑步的話。會自動幫玩家轉向
								if (!snapping && !snappingTap && !catching) {
										FlipCharacter ();
								}
							
			//如果不是的話:
						} else {
								// In dragon or fist mode the character turns only while that
								// mode's controller is not attacking; barrierMode on its own skips
								// turning entirely.
								if (dragonMode && !playerDragonCtrl.isAttack) {
										FlipCharacter ();
								}
							
								if (fistMode && !playerFistCtrl.isAttack) {//當下如果是在發光嚕拳砍狀態的訊號為發光嚕拳砍狀態
										FlipCharacter ();
								}
						}
				}
				//-----------
				
		//蜜熊吸血迴圈
				if (bearHp && isIdle && hL.hp > 0) {
						// While idle with the bearHp effect active, the character gains 1 hp per
						// hpTimeInterval, so an interval of 1 gives 1 hp per idle second. The hp >
						// 0 test stops this from raising a character at 0 hp.
						hpTime += Time.deltaTime;
				
						if (hpTime >= hpTimeInterval) {
								hL.hp += 1;
								hpTime = 0;
						}
				}
				//------------
				
		//萬年菇毒素機制
				if (toxic) {
						// Two timers run independently. Smoke fires on a random 0.1 to 0.2 s
						// interval that is re-rolled after each puff, while ToxicCast fires on the
						// fixed toxicAtkTimeInterval.
						toxicTime += Time.deltaTime;
						if (toxicTime >= toxicTimeInterval) {
								toxicTime = 0;
								ToxicSmoke ();
								toxicTimeInterval = Random.Range (0.1f, 0.2f);
						}
			
						toxicAtkTime += Time.deltaTime;
						if (toxicAtkTime >= toxicAtkTimeInterval) {
								toxicAtkTime = 0;
								ToxicCast ();
						}
				}
				//--------------
		}

		/// <summary>
		/// Runs after every Update in the frame, so movement, grab positioning and the release
		/// checks see the flags that Update has just set.
		/// </summary>
		public virtual void LateUpdate ()
		{
		//角色位移、攻擊落空動畫管理
				if (!fall && !cut && !snapping && !snappingTap && !catching && !barrierMode) {
						// Regular movement is suppressed while falling, cutting, grabbing or
						// holding a barrier, so those states keep full control of position.
						ProcessMovement ();
				}
				//-------------
				
				if (Time.timeScale < 1) {
						// While time is slowed, jump physics runs here instead of in Update, after
						// ProcessMovement has run.
						ProcessJump ();
				}
				
		//閃避抓取偵測
				if (thisAnimation.IsPlaying ("Dodge") && dodgeTime < dodgeSafeTime - 0.1f) {
						// Catch detection is active only in the early part of a dodge, while
						// dodgeTime is still more than 0.1 s short of dodgeSafeTime.
						CatchCast ();
				}
				//-----------
				
				if (rideMove) {
						// While riding, the character drifts 0.4 units per second toward negative
						// local x.
						thisTransform.Translate (new Vector3 (-0.4f, 0, 0) * Time.deltaTime);
				}
				
		//托小狗出擊的狀態
				if (killMode && thisAnimation.IsPlaying ("Catch02")) {
						// During Catch02 in kill mode the character is pinned to killTrans every
						// frame, 0.08 to the side given by the sign of thisAnimTrans.localScale.x
						// and 0.015 along z.
						if (thisAnimTrans.localScale.x > 0) {
								thisTransform.position = killTrans.position + new Vector3 (-0.08f, 0, 0.015f);
						} else {
								thisTransform.position = killTrans.position + new Vector3 (0.08f, 0, 0.015f);
						}
				}
				//----------
				
		//抓住小狗時畫面的效果
				if (killZoom) {
						KillZoom ();
				}
				//--------------
				
		//★格檔判定
						//啟動格檔
						if (barrierMode) {
								// barrierTime advances only on the ground, so a barrier released
								// early is held until barrierMinTime of grounded time has passed.
								// For example, with a minimum of 0.5, a tap released after 0.1 s
								// still keeps the barrier up for the full 0.5 s.
								if (isGround) {
										barrierTime += Time.deltaTime;
								}
				
								//手離開滑鼠就關閉格檔
								if (barrierTime >= barrierMinTime && !holdButton) {
										barrierTime = 0;
										
										BarrierModeFalse ();
								}
								//-----------
						}
						//--------------
				//------------
				
		//★蓄力攻擊判定
				if (rushKeep) {
			
						if (isGround) {
								// Charging follows the same pattern as the barrier, with a fixed
								// minimum of 0.3 s of grounded time. StopKeep is started by name,
								// and rushKeepTime resets here before it runs.
								rushKeepTime += Time.deltaTime;
						}
			
				//手離開滑鼠就關閉蓄力
						if (rushKeepTime >= 0.3f && !holdButton) {
								rushKeepTime = 0;
								
								StartCoroutine ("StopKeep");
						}
				//-------------
				}
				//--------------
		}

		/// <summary>
		/// Each keep animation check waits 0.1 s before stopping its clip and playing
		/// Combo01toIdle. The checks run one after another, so the ComboChargeR2 check and the
		/// barrier check happen only after any earlier wait has passed.
		/// </summary>
		public virtual IEnumerator StopKeep ()
		{
				if (thunderKeep) {
						thunderKeep = false;
				}
				//時代交替的必殺技停止向前衝
				if (thisAnimation.IsPlaying ("Magic01Keep")) {
						yield return new WaitForSeconds (0.1f);
						thisAnimation.Stop ("Magic01Keep");
						thisAnimation.Play ("Combo01toIdle");
				}
				//-----------------
				
				//狂醉迂拳狀態停止
				if (thisAnimation.IsPlaying ("ComboChargeR2")) {
						yield return new WaitForSeconds (0.1f);
						thisAnimation.Stop ("ComboChargeR2");
						thisAnimation.Play ("Combo01toIdle");
						
						if (rushKeep) {
								// rushKeep is cleared only on the ComboChargeR2 path. If neither
								// keep clip is playing, rushKeep stays true and LateUpdate calls
								// StopKeep again after another 0.3 s of grounded time without a
								// hold.
								rushKeep = false;
						}
						//放開時間歸零
						rushKeepTime = 0;
				}
				//--------------
				
				//啟動格檔
				if (barrierMode) {
						if (barrierTime >= barrierMinTime) {
								barrierTime = 0;
								
								BarrierModeFalse ();
						}
				}
				//-----------
		}
	//↑★主流程


	//↓※跳躍流程
		public virtual void ProcessJump ()
		{
		//★如果角色不是在地上，而且是漂浮狀態
				if (!isGround && floating) {
						// Vertical speed is zeroed (0 * deltaTime is just 0) while floating in the
						// air, standing on the ground or being caught; in every other case gravity
						// is subtracted once per frame.
						verticalSpeed = 0 * Time.deltaTime;
						
				//如果是所有正常情況下，都受到重力影響
				} else if (isGround) {
						verticalSpeed = 0 * Time.deltaTime;
				
				} else if (catching) {
						verticalSpeed = 0 * Time.deltaTime;
			
				} else {
						verticalSpeed -= gravity * Time.deltaTime;
			
				}
				//----------
				
				if (verticalSpeed > 2) {
						// The cap of 2 is applied before a jump impulse is set, so jumpSpeed can
						// exceed it for one frame. With jumpSpeed 3, gravity 4.5 and a deltaTime
						// of 0.02, the next frame gives 2.91, which is then clamped to 2.
						verticalSpeed = 2;
				}
				//----------
				
		//如果有跳躍的功能時
				if (jump) {
						verticalSpeed = jumpSpeed;
						jump = false;
				}
				//--------
				
				if (jumpAir) {
						verticalSpeed = jumpSpeed;
						jumpAir = false;
				}
				
		//如果起跳，但還未落到地面前
				if (didJump && !isGround) {
						jumping = true;
				}
				
				if (jumping) {
		//如果跳的時候收槍，則將收槍動作中斷，並還原狀態與計時器
						if (thisAnimation.IsPlaying ("PutWeapon")) {
								// The coroutine can be cancelled by name only because Update
								// started it by name. The stowed bones, weaponState 0, the hand
								// texture and putTime are then set just as a finished PutWeapon
								// would set them.
								StopCoroutine ("PutWeapon");
								thisAnimation.Stop ("PutWeapon");
								
								WeaponBack ();
								weaponState = 0;                       
								thisAnimation.SwapBoneTexture ("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
								putTime = 0;
						}
						//---------
						
		//設定重力值
						gravity = 4.5f;
						//------
						
		//如果落地才觸發的狀態，將 didJump 歸為 false
						if (isGround) {
								StartCoroutine ("JumpBuffer");
				//如果還在空中的話，相反的處理所有時限型的狀態。
						} else {
								// A transformation pickup is checked only while descending
								// (verticalSpeed < 0) and not during comboFall or magicRush. The
								// character must be within 0.12 of the pickup and below a height
								// of 0.27, or 0.33 for the fist pickup.
								if (!comboFall && !magicRush) {
					
										if (dragonTrans != null && verticalSpeed < 0) {
												if (thisTransform.position.y < 0.27f && Vector3.Distance (thisTransform.position, dragonTrans.position) < 0.12f) {
														DragonModeTrue ();				//龍人外型
												}
										}
										//---------
					
										if (fistTrans != null && verticalSpeed < 0) {
												if (thisTransform.position.y < 0.33f && Vector3.Distance (thisTransform.position, fistTrans.position) < 0.12f) {
														FistModeTrue ();				//發光嚕拳砍外型
												}
										}
										//---------------
					
										//勇者騎施展技
										if (cutRideTrans != null && verticalSpeed < 0) {
												if (thisTransform.position.y < 0.27f && Vector3.Distance (thisTransform.position, cutRideTrans.position) < 0.12f) {
														CutRideModeTrue ();				//勇者騎外型
												}
										}
								}
						}
				}
				//----------
				
				if (!jumping) {
						// Gravity is 4.5 while jumping and 11 at all other times, so jump arcs are
						// floatier than ordinary falls.
						gravity = 11;
				}
				//---------
				
				if (!cut) {
			//向上為正值，向下為負值
						thisTransform.Translate (new Vector3 (0, verticalSpeed, 0) * Time.deltaTime);
						//------
						
			//如果此時的腳色位置小於或等於基礎高度，表示已經在地上
						if (thisTransform.position.y <= groundHeight + 0.01f && !jumpFixed) {
								// Landing snaps y to groundHeight and zeroes speed whenever y is
								// within 0.01 of groundHeight, unless jumpFixed is set; in that
								// case isGround is left unchanged at that height.
								isGround = true;
								verticalSpeed = 0;
								var groundPos = thisTransform.position;
								groundPos.y = groundHeight;
								thisTransform.position = groundPos;
						}
						//------
						
			//設定為仍在空中狀態
						if (thisTransform.position.y > groundHeight + 0.01f) {
								// This test uses the same 0.01 margin, so every height is either
								// at or below the landing line or above it, with no gap between
								// the two checks.
								isGround = false;
						}
						//--------------
				}
		}
	//↑※跳躍流程


	//↓☆一般流程
		//--------------------
		
		//★慣性落地動畫特效
		public virtual void FallDownSmoke ()
		{
				// Facing comes from the sign of thisAnimTrans.localScale.x: positive picks the R
				// handler and anything else picks L. DontRequireReceiver means no error is raised
				// if no component handles the message.
				if (thisAnimTrans.localScale.x > 0) {
						gameObject.SendMessage ("FallDownSmokeR", SendMessageOptions.DontRequireReceiver);
				} else {
						gameObject.SendMessage ("FallDownSmokeL", SendMessageOptions.DontRequireReceiver);
				}
		}
		
		public virtual void FallSmashSmoke ()
		{
				if (thisAnimTrans.localScale.x > 0) {
						gameObject.SendMessage ("FallSmashSmokeR", SendMessageOptions.DontRequireReceiver);
				} else {
						gameObject.SendMessage ("FallSmashSmokeL", SendMessageOptions.DontRequireReceiver);
				}
		}
		
		public virtual void FallSmashSmokeR ()
		{
				// The smoke spawns 0.003 below the character at scale 1.3 and is scheduled to
				// despawn after 0.6 s. The field is cleared right away, so it never holds the
				// instance after this call.
				fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (fallSmashSmokePrefab, thisTransform.position + new Vector3 (0, -0.003f, 0), Quaternion.Euler (0, 0, 0)) as Transform;
				fallSmashSmokeInstance.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (fallSmashSmokeInstance, 0.6f);
				fallSmashSmokeInstance = null;
		}
		
		public virtual void FallSmashSmokeL ()
		{
				fallSmashSmokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (fallSmashSmokePrefab, thisTransform.position + new Vector3 (0, -0.003f, 0), Quaternion.Euler (0, 0, 0)) as Transform;
				// This matches FallSmashSmokeR except that x is mirrored to -1.3, flipping the
				// smoke for left-facing landings.
				fallSmashSmokeInstance.localScale = new Vector3 (-1.3f, 1.3f, 1.3f);
				PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (fallSmashSmokeInstance, 0.6f);
				fallSmashSmokeInstance = null;
		}
		//------------------
	//↑☆一般流程


	//↓◇武器換手、收槍流程
		//★把武器推回去
		public virtual IEnumerator PutWeapon ()
		{
				// After 0.25 s the bones switch to the stowed set. putWeaponTime is then set to 5,
				// so the next automatic stow can come 5 s after the weapon is drawn again, unless
				// TakeWeapon changes that value.
				thisAnimation.Play ("PutWeapon");
				
				yield return new WaitForSeconds (0.25f);
				
				WeaponBack ();
				
				AudioController.Play ("PutWeapons");	
				
				putWeaponTime = 5;
				
				weaponState = 0;
				// The hand bone's texture is swapped to the stowed-hand image; ProcessJump's
				// cancel path performs the same swap.
				thisAnimation.SwapBoneTexture ("Hand_b", atlasName, "Elf_Hand_01", atlasName, "Elf_Hand_01_02");
				putTime = 0;
		}
		//------------
		
		//★叫武器出來
		public virtual IEnumerator TakeWeapon ()
		{
				// TakeWeapon plays the same "PutWeapon" clip as PutWeapon, then shows the hand
				// bones after 0.25 s.
				thisAnimation.Play ("PutWeapon");
		
				yield return new WaitForSeconds (0.25f);
		
				WeaponHand ();
		
				weaponState = 1;
		
				// A putWeaponTime of 1e10 means Update's auto-stow timer effectively never fires
				// until another call lowers this value.
				putWeaponTime = 1e10f;
			
				putTime = 0;
		}
		//-------------
		
		//★狀態變換的時候立刻顯示武器
		public virtual IEnumerator ShowWeapon ()
		{
				// Only the bones are swapped; weaponState and the stow timers are left as they
				// were.
				yield return new WaitForSeconds (0.1f);
				WeaponHand ();
		}
		//---------------
		
		//★收槍
		public virtual void WeaponBack ()
		{
				thisAnimation.HideBone ("Weapon", true);
				thisAnimation.HideBone ("Handguard", true);
				thisAnimation.HideBone ("Handle", true);
		
				thisAnimation.HideBone ("Weapon_b", false);
				thisAnimation.HideBone ("Handle_b", false);
		
				// If weaponsIndex appears in HandguardIndex, the method returns before showing
				// "Handguard_b". Because "Handguard" was already hidden above, that weapon then
				// has no visible handguard in either set.
				for (int i = 0; i < HandguardIndex.Length; i++) {
						if (HandguardIndex [i] == weaponsIndex) {
								return;
						}
				}
		
				thisAnimation.HideBone ("Handguard_b", false);
		}
		//-------------
		
		//★拿武器
		public virtual void WeaponHand ()
		{
				thisAnimation.HideBone ("Weapon_b", true);
				thisAnimation.HideBone ("Handguard_b", true);
				thisAnimation.HideBone ("Handle_b", true);
				
				thisAnimation.HideBone ("Weapon", false);
				thisAnimation.HideBone ("Handle", false);
				
				// The same HandguardIndex rule applies in reverse: a listed weapon keeps the hand
				// "Handguard" hidden, while "Handguard_b" has already been hidden above.
				for (int i = 0; i < HandguardIndex.Length; i++) {
						if (HandguardIndex [i] == weaponsIndex) {
								return;
						}
				}
				
				thisAnimation.HideBone ("Handguard", false);
		}
		//------------
		
		//★武器角色
		public virtual void SetWeaponsIndex (object index)
		{
				// weaponsIndex is stored as an int. Values 1 to 45 pick w1 to w45, and any other
				// value leaves weaponsAttr unchanged because the chain has no else branch.
				// SetMagicPower still runs in every case.
				weaponsIndex = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (index);
		
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 1)) {
						weaponsAttr = WeaponsAttr.w1;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 2)) {
						weaponsAttr = WeaponsAttr.w2;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 3)) {
						weaponsAttr = WeaponsAttr.w3;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 4)) {
						weaponsAttr = WeaponsAttr.w4;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 5)) {
						weaponsAttr = WeaponsAttr.w5;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 6)) {
						weaponsAttr = WeaponsAttr.w6;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 7)) {
						weaponsAttr = WeaponsAttr.w7;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 8)) {
						weaponsAttr = WeaponsAttr.w8;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 9)) {
						weaponsAttr = WeaponsAttr.w9;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 10)) {
						weaponsAttr = WeaponsAttr.w10;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 11)) {
						weaponsAttr = WeaponsAttr.w11;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 12)) {
						weaponsAttr = WeaponsAttr.w12;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 13)) {
						weaponsAttr = WeaponsAttr.w13;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 14)) {
						weaponsAttr = WeaponsAttr.w14;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 15)) {
						weaponsAttr = WeaponsAttr.w15;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 16)) {
						weaponsAttr = WeaponsAttr.w16;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 17)) {
						weaponsAttr = WeaponsAttr.w17;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 18)) {
						weaponsAttr = WeaponsAttr.w18;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 19)) {
						weaponsAttr = WeaponsAttr.w19;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 20)) {
						weaponsAttr = WeaponsAttr.w20;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 21)) {
						weaponsAttr = WeaponsAttr.w21;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 22)) {
						weaponsAttr = WeaponsAttr.w22;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 23)) {
						weaponsAttr = WeaponsAttr.w23;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 24)) {
						weaponsAttr = WeaponsAttr.w24;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 25)) {
						weaponsAttr = WeaponsAttr.w25;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 26)) {
						weaponsAttr = WeaponsAttr.w26;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 27)) {
						weaponsAttr = WeaponsAttr.w27;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 28)) {
						weaponsAttr = WeaponsAttr.w28;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 29)) {
						weaponsAttr = WeaponsAttr.w29;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 30)) {
						weaponsAttr = WeaponsAttr.w30;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 31)) {
						weaponsAttr = WeaponsAttr.w31;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 32)) {
						weaponsAttr = WeaponsAttr.w32;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 33)) {
						weaponsAttr = WeaponsAttr.w33;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 34)) {
						weaponsAttr = WeaponsAttr.w34;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 35)) {
						weaponsAttr = WeaponsAttr.w35;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 36)) {
						weaponsAttr = WeaponsAttr.w36;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 37)) {
						weaponsAttr = WeaponsAttr.w37;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 38)) {
						weaponsAttr = WeaponsAttr.w38;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 39)) {
						weaponsAttr = WeaponsAttr.w39;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 40)) {
						weaponsAttr = WeaponsAttr.w40;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 41)) {
						weaponsAttr = WeaponsAttr.w41;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 42)) {
						weaponsAttr = WeaponsAttr.w42;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 43)) {
						weaponsAttr = WeaponsAttr.w43;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 44)) {
						weaponsAttr = WeaponsAttr.w44;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 45)) {
						weaponsAttr = WeaponsAttr.w45;
				}
				
				SetMagicPower ();
		}
		//----------
		
		//寵物角色
		public virtual void SetPetsIndex (object index)
		{
				// Pets 1 to 7 and 9 to 15 each map to their own attribute. Index 8, like any value
				// outside 1 to 15, falls through to p0.
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 1)) {
						petsAttr = WeaponsAttr.p1;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 2)) {
						petsAttr = WeaponsAttr.p2;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 3)) {
						petsAttr = WeaponsAttr.p3;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 4)) {
						petsAttr = WeaponsAttr.p4;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 5)) {
						petsAttr = WeaponsAttr.p5;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 6)) {
						petsAttr = WeaponsAttr.p6;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 7)) {
						petsAttr = WeaponsAttr.p7;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 9)) {
						petsAttr = WeaponsAttr.p9;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 10)) {
						petsAttr = WeaponsAttr.p10;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 11)) {
						petsAttr = WeaponsAttr.p11;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 12)) {
						petsAttr = WeaponsAttr.p12;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 13)) {
						petsAttr = WeaponsAttr.p13;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 14)) {
						petsAttr = WeaponsAttr.p14;
				} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (index, 15)) {
						petsAttr = WeaponsAttr.p15;
				} else {
						petsAttr = WeaponsAttr.p0;
				}
		}
		//------------
	//↑◇武器換手、收槍流程
}
