/*
 * Tracks the player's stamina (sp) and draws it on two progress bars. Start fills sp and picks a
 * regeneration rate from the saved Skill12Lv level and the outfit. Update clamps sp, regenerates
 * or drains it by magic, barrier and thunder-hold state, and eases the trailing bar toward the
 * main one. The cost methods subtract fixed amounts and leave clamping to the next Update.
 */
using UnityEngine;

[System.Serializable]
public class SpLogic : MonoBehaviour {
	public float maxSp;					//體力最高值
	public float sp;					//當前體力
	public float increaseSpeed;
	public float fireExpSp;
	public float fireRainSp;
	public float iceStoneSp;
	public float thunderSp;
	public float thunderKeepSp;
	private int oldsp;
	private tk2dUIProgressBar spBar;	//B條
	private tk2dUIProgressBar spBar02;	//S條
	private PlayerCtrl_Touch playerCtrl;
	private ItemEfxLogic itemEfxLogic;
	
	public int skill12Lv;
	
	public void OnDestroy ()
	{
		spBar = null;
		spBar02 = null;
		playerCtrl = null;
		itemEfxLogic = null;
	}

	
	void Awake () {
		playerCtrl = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		itemEfxLogic = GetComponent(typeof(ItemEfxLogic)) as ItemEfxLogic;
		
		if(ES2.Exists("Skill12Lv"))
				skill12Lv = ES2.Load<int>("Skill12Lv");
			else
				skill12Lv = 0;
	}
	
	void Start () {
		spBar = GameObject.FindWithTag("SpBar").GetComponent(typeof(tk2dUIProgressBar)) as tk2dUIProgressBar;
		spBar02 = GameObject.FindWithTag("SpBar02").GetComponent(typeof(tk2dUIProgressBar)) as tk2dUIProgressBar;
		sp = maxSp;
		
		// Levels 1 to 3 give 5, 6 and 7 per second, and 0 or any other value gives 3.5; outfit 8
		// then scales it, e.g. level 2 gives 6 * 1.25 = 7.5.
		if(skill12Lv == 1)
			increaseSpeed = 5;
		else if(skill12Lv == 2)
			increaseSpeed = 6;
		else if(skill12Lv == 3)
			increaseSpeed = 7;
		else
			increaseSpeed = 3.5F;
		
		//如果裝備了藍色青年
		if(playerCtrl.outfit == 8)
			//體力恢復速度
			increaseSpeed *= 1.25F;
	}
	
	void Update () {
		//顯示狀態改變
		if(sp != oldsp){
			//B進度條變動
			spBar.Value = sp * 1.0F / maxSp;
			// oldsp holds the truncated value, so a fractional sp such as 42.5 never equals it and
			// the bar refreshes on those frames too.
			oldsp = (int)sp;
		}
		if(spBar02.Value > spBar.Value){
			// Aiming 0.003 below the main bar lets the trailing bar actually pass it instead of
			// only closing in; the check below then snaps it back level.
			spBar02.Value = Mathf.Lerp(spBar02.Value, spBar.Value - 0.003F, Time.deltaTime * 5.5F);
		}
		if(spBar02.Value < spBar.Value){
			spBar02.Value = spBar.Value;
		}
		
		//超過最高值
		if(sp > maxSp)
			sp = maxSp;
		//體力耗盡時
		if(sp <= 0){
			sp = 0;
			if(playerCtrl.holdButton)
				playerCtrl.StartCoroutine("StopKeep");
		}
		
		//sp回覆
		if(sp < maxSp && !playerCtrl.thunderKeep){
			//魔法狀態所回覆的sp量
			if(itemEfxLogic.magicMode){
				// In magic mode sp returns five times as fast, or half as fast with a barrier up;
				// outside magic mode a barrier stops regeneration.
				if(!playerCtrl.barrierMode)
					sp += Time.deltaTime * increaseSpeed * 5;
				else
					sp += Time.deltaTime * increaseSpeed * 0.5F;
			}
			else{
				if(!playerCtrl.barrierMode)
					sp += Time.deltaTime * increaseSpeed;
			}
		}
		
		//雷電保持時不斷耗sp
		if(playerCtrl.thunderKeep){
			// Higher skill15Lv lowers the drain: with thunderKeepSp 10, levels 0, 1 and 2 or more
			// cost 14, 12 and 10 per second.
			if(playerCtrl.skill15Lv > 1)
				sp -= Time.deltaTime * thunderKeepSp * 1.0F;
			else if(playerCtrl.skill15Lv == 1)
				sp -= Time.deltaTime * thunderKeepSp * 1.2F;
			else
				sp -= Time.deltaTime * thunderKeepSp * 1.4F;
		}
	}
	
	//火焰爆炸
	public void FireExpSp () {
		sp -= fireExpSp;
	}
	
	//火焰 蒸發 
	public void FireRainSp () {
		sp -= fireRainSp;
	}
	
	//冰柱 蒸發
	public void IceStoneSp () {
		sp -= iceStoneSp;
	}
	
	//雷電 雷電使用耗sp
	public void ThunderSp () {
		sp -= thunderSp;
	}
	
	//雷電 保持使用
	public void KeepSp () {
		// Uses a quarter of thunderSp, not thunderKeepSp.
		sp -= thunderSp/4;
	}
	
	public void BarrierHurtSp () {
		if(playerCtrl.skill14Lv > 2)
			sp -= 10;
		else
			sp -= 15;
	}
	
	public void Main () {
	}
}
