/*
 * Provides the same timed bonus-stage UI as the first stage, but the reward comes from a bucket
 * count held by the StageBonus02Flow component on the GameLogic object rather than from leftover
 * time. The countdown starts in HideText02, which also sends BucketTrue; when it reaches zero,
 * Timer starts TimeOut, which runs the whole result sequence and finally sets calMoney. Calculate
 * then converts buckets into money, reading and decrementing flow.bucketNum directly, and hands
 * the total to the player before starting the flow's LoadLevel coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BonusStage02UI : MonoBehaviour {
	public tk2dTextMesh minuteText;
	public tk2dTextMesh secText;
	public tk2dTextMesh msecText;
	public tk2dTextMesh sgin01Text;
	public tk2dTextMesh sgin02Text;
	public int min;
	public int sec;
	private int msec;
	private bool timer;
	public GameObject text01Obj;
	public Animation text01Anim;
	public Animation text02Anim;
	public Animation text02RootAnim;
	public GameObject timeRoot;
	public Animation timeAnim;
	public Animation moneyRootAnim;
	public tk2dTextMesh moneyText;
	public Animation bucketNumRootAnim;
	public tk2dTextMesh bucketNumText;
	public GameObject bg;
	public tk2dSprite bgSprite;
	public GameObject timeOut;
	public Animation timeOutAnim;
	private GameObject gl;
	private StageBonus02Flow flow;
	private PlayerCtrl_Touch playerCtrl;
	private bool calMoney;
	private int money;
	private float moneyTime;
	private bool bgFade;
	public BonusStage02UI() {
	}

	public virtual void Awake() {
		this.gl = global::UnityEngine.GameObject.FindWithTag("GameLogic");
		// Fetched in Awake so the flow reference is ready before any countdown or tally touches
		// bucketNum.
		this.flow = (StageBonus02Flow)(object)this.gl.GetComponent(typeof(StageBonus02Flow));
	}

	public virtual void Start() {
		this.playerCtrl = (PlayerCtrl_Touch)(object)global::UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		this.text01Anim["Text01Zoom"].speed = 1.5f;
		this.text02RootAnim["Text02Zoom"].speed = 1.5f;
		if (this.msec >= 10) this.msecText.text = this.msec.ToString(); else this.msecText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.msec.ToString());
		if (this.sec >= 10) this.secText.text = this.sec.ToString(); else this.secText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.sec.ToString());
		if (this.min >= 10) this.minuteText.text = this.min.ToString(); else this.minuteText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.min.ToString());
	}

	public virtual void Update() {
		if (this.timer) this.Timer();
		if (this.calMoney) this.Calculate();
		if (this.bgFade) this.BGFade();
	}

	public virtual void Timer() {
		// Same countdown as the first stage: msec counts hundredths and is refilled to 99 each
		// time a second is borrowed.
		this.msec = (int)(msec - global::UnityEngine.Time.deltaTime * 100);
		// The else binds to the inner if, so it runs only when the clock has fully reached
		// 0:00:00.
		if (this.msec <= 0) if (this.min > 0 || this.sec > 0) {
			this.msec = 99;
			if (this.sec > 0) this.sec--; else {
				this.min--;
				this.sec = 59;
			}
		} else {
			// Only the first zero frame starts TimeOut, since timer is cleared right away.
			if (this.timer) {
				this.timer = false;
				StartCoroutine(this.TimeOut());
			}
			if (this.min != 0) this.min = 0;
			if (this.sec != 0) this.sec = 0;
			if (this.msec != 0) this.msec = 0;
		}
		if (this.msec >= 10) this.msecText.text = this.msec.ToString(); else this.msecText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.msec.ToString());
		if (this.sec >= 10) this.secText.text = this.sec.ToString(); else this.secText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.sec.ToString());
		if (this.min >= 10) this.minuteText.text = this.min.ToString(); else this.minuteText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.min.ToString());
		// In the last ten seconds, every time digit and separator turns red.
		if (this.min < 1 && this.sec <= 10) {
			this.msecText.color = global::UnityEngine.Color.red;
			this.secText.color = global::UnityEngine.Color.red;
			this.minuteText.color = global::UnityEngine.Color.red;
			this.sgin01Text.color = global::UnityEngine.Color.red;
			this.sgin02Text.color = global::UnityEngine.Color.red;
		}
	}

	public virtual void ShowText01() {
		this.text01Obj.SetActiveRecursively(true);
		this.text01Anim.Stop("Text01Zoom");
		this.text01Anim.Play("Text01Zoom");
	}

	public virtual void HideText01() {
		this.text01Obj.SetActiveRecursively(false);
	}

	public virtual void ShowText02() {
		this.text02RootAnim.gameObject.SetActiveRecursively(true);
		this.text02Anim.Play("Text02Shake");
		this.text02RootAnim.Play("Text02Zoom");
		this.timeRoot.SetActiveRecursively(true);
	}

	public virtual void HideText02() {
		this.text02RootAnim.gameObject.SetActiveRecursively(false);
		this.timer = true;
		// The game logic is told at the moment the countdown starts.
		this.gl.SendMessage("BucketTrue", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public virtual void TimerFalse() {
		// Stops the countdown in place; unlike the first stage, no trophy check follows here.
		this.timer = false;
	}

	public virtual void Calculate() {
		// Accumulates frame time and converts at most one bucket per frame once 0.03 s has built
		// up; any excess is dropped when moneyTime resets to 0.
		this.moneyTime += global::UnityEngine.Time.deltaTime;
		if (!(this.moneyTime < 0.03f)) {
			this.moneyTime = 0;
			if (this.flow.bucketNum > 0) {
				this.flow.bucketNum = this.flow.bucketNum - 1;
				// Pads to two digits after "x ", e.g. 7 shows "x 07" and 12 shows "x 12".
				if (this.flow.bucketNum < 10) this.bucketNumText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x 0", this.flow.bucketNum.ToString()); else this.bucketNumText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x ", this.flow.bucketNum.ToString());
				// money is an int, so adding 4.5 and truncating gives 4 per bucket: 0, 4, 8, and
				// so on.
				this.money = (int)(money + 4.5f);
				this.moneyText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("+ ", this.money.ToString());
				AudioController.Play("Score");
			}
			// Runs once when the count is exhausted; with zero buckets at the start, the first
			// 0.03 s tick pays nothing and ends the tally.
			if (this.flow.bucketNum <= 0 && this.calMoney) {
				this.calMoney = false;
				this.playerCtrl.money = this.playerCtrl.money + this.money;
				StartCoroutine(this.flow.LoadLevel());
				AudioController.Play("ScoreFinal");
			}
		}
		// Rewrites the money text every frame, including frames between bucket ticks.
		this.moneyText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("+ ", this.money.ToString());
	}

	public virtual void BGFade() {
		float a;
		global::UnityEngine.Color b;
		// Same background fade as the first stage, stopping at alpha 0.6.
		if (!(((tk2dBaseSprite)this.bgSprite).color.a >= 0.6f)) {
			a = ((tk2dBaseSprite)this.bgSprite).color.a + global::UnityEngine.Time.deltaTime;
			b = ((tk2dBaseSprite)this.bgSprite).color;
			float g;
			b.a = g = a;
			global::UnityEngine.Color i;
			((tk2dBaseSprite)this.bgSprite).color = i = b;
		}
	}

	public virtual global::System.Collections.IEnumerator TimeOut() {
		// Timeline after time runs out: at 1 s the banner appears and flow.BucketTrophy is called,
		// at 3 s the time and banner slide away, at 3.5 s the background starts fading, at 4.5 s
		// the bucket and money panels appear, and at 6 s counting starts.
		this.gl.SendMessage("TimeOut", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Ready");
		yield return new global::UnityEngine.WaitForSeconds((float)1);
		this.timeOut.SetActiveRecursively(true);
		this.timeOutAnim.Play("TimeOutZoom");
		this.flow.BucketTrophy();
		yield return new global::UnityEngine.WaitForSeconds((float)2);
		this.timeAnim.Play("TimeMove");
		this.timeOutAnim.Play("TimeOutMove");
		yield return new global::UnityEngine.WaitForSeconds(0.5f);
		this.bg.SetActiveRecursively(true);
		this.bgFade = true;
		yield return new global::UnityEngine.WaitForSeconds((float)1);
		// Shows the bucket count before the tally starts draining it.
		if (this.flow.bucketNum < 10) this.bucketNumText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x 0", this.flow.bucketNum.ToString()); else this.bucketNumText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x ", this.flow.bucketNum.ToString());
		this.moneyRootAnim.Play("ShowMoney");
		this.bucketNumRootAnim.Play("ShowBucketNum");
		yield return new global::UnityEngine.WaitForSeconds(1.5f);
		this.calMoney = true;
	}

	public virtual void Main() {
	}

}
