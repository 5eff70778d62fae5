/*
 * Runs the on-screen flow of a timed bonus stage: intro texts, a minute/second/hundredth
 * countdown, a time-out sequence, and a tally that turns leftover time into money. Update drives
 * three flag-gated per-frame steps: Timer while timer is set (HideText02 sets it), Calculate while
 * calMoney is set (the CalMoney coroutine sets it after its delays), and BGFade once bgFade is
 * set. Timer and Calculate share min, sec and msec, so the tally counts down whatever time the
 * countdown left. Finishing the countdown or the tally sends LoadLevel to the object tagged
 * GameLogic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BonusStage01UI : MonoBehaviour {
	public tk2dTextMesh minuteText;
	public tk2dTextMesh secText;
	public tk2dTextMesh msecText;
	public tk2dTextMesh sgin01Text;
	public tk2dTextMesh sgin02Text;
	public int min;
	public int sec;
	/// <summary>
	/// Hundredths of a second, 0 to 99; it starts at 0, so the first Timer frame rolls straight
	/// over into the next second, e.g. 0 - 1.6 truncates to -1 and refills to 99.
	/// </summary>
	private int msec;
	private bool timer;
	public GameObject text01Obj;
	public Animation text01Anim;
	public Animation text02Anim;
	public Animation text02RootAnim;
	public GameObject timeRoot;
	public Animation moneyRootAnim;
	public tk2dTextMesh moneyText;
	public GameObject bg;
	public tk2dSprite bgSprite;
	public GameObject timeOut;
	public Animation timeOutAnim;
	private GameObject gl;
	private PlayerCtrl_Touch playerCtrl;
	private bool calMoney;
	private int money;
	private float moneyTime;
	/// <summary>
	/// Cached copy of the saved "CarTrophy" value; 1 means the trophy was already awarded, so
	/// TimerFalse does not save or announce it again.
	/// </summary>
	private int carTrophy;
	private bool bgFade;
	public BonusStage01UI() {
	}

	public virtual void Awake() {
		this.gl = global::UnityEngine.GameObject.FindWithTag("GameLogic");
	}

	public virtual void Start() {
		// A missing save key counts as not yet earned.
		if (ES2.Exists("CarTrophy")) this.carTrophy = ES2.Load<int>("CarTrophy"); else this.carTrophy = 0;
		this.playerCtrl = (PlayerCtrl_Touch)(object)global::UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		this.text01Anim["Text01Zoom"].speed = 1.5f;
		this.text02RootAnim["Text02Zoom"].speed = 1.5f;
		// Each field is zero-padded to two digits, e.g. 7 shows as "07" and 12 as "12".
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
		// Subtracts elapsed hundredths and truncates the result: msec 50 with deltaTime 0.016
		// gives 50 - 1.6 = 48.4, stored as 48.
		this.msec = (int)(msec - global::UnityEngine.Time.deltaTime * 100);
		// The else below binds to the inner if, so it runs only when msec has run out and min and
		// sec are both 0; otherwise a second is borrowed, e.g. 1:00 becomes 0:59 with msec 99.
		if (this.msec <= 0) if (this.min > 0 || this.sec > 0) {
			this.msec = 99;
			if (this.sec > 0) this.sec--; else {
				this.min--;
				this.sec = 59;
			}
		} else {
			// timer is still true only on the first zero frame, so the TimeOut coroutine starts
			// once.
			if (this.timer) {
				this.timer = false;
				StartCoroutine(this.TimeOut());
			}
			// Clamps all three fields to 0 so the display shows 00:00:00 rather than a negative
			// hundredths value.
			if (this.min != 0) this.min = 0;
			if (this.sec != 0) this.sec = 0;
			if (this.msec != 0) this.msec = 0;
		}
		if (this.msec >= 10) this.msecText.text = this.msec.ToString(); else this.msecText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.msec.ToString());
		if (this.sec >= 10) this.secText.text = this.sec.ToString(); else this.secText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.sec.ToString());
		if (this.min >= 10) this.minuteText.text = this.min.ToString(); else this.minuteText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.min.ToString());
		// From 0:10 down, all digits and both separator texts turn red; nothing here turns them
		// back.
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
		// Stopping first makes a repeated call restart the zoom from its first frame.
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
		// The countdown begins only once the second intro text is hidden.
		this.timer = true;
	}

	public virtual global::System.Collections.IEnumerator TimerFalse() {
		this.timer = false;
		yield return new global::UnityEngine.WaitForSeconds((float)1);
		// After a one-second pause, finishing with at least 30 seconds left, or any whole minute,
		// earns the trophy; saving 1 keeps later runs from awarding it again.
		if ((this.min > 0 || this.sec >= 30) && this.carTrophy != 1) {
			this.carTrophy = 1;
			ES2.Save<int>(1, "CarTrophy");
			this.gl.SendMessage("ShowTrophyHint", (object)13, global::UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual global::System.Collections.IEnumerator CalMoney() {
		// Staggers the result screen: the background appears and starts fading at 1.5 s, the money
		// panel animates at 2.7 s, and counting starts at 3.7 s.
		yield return new global::UnityEngine.WaitForSeconds(1.5f);
		this.bg.SetActiveRecursively(true);
		this.bgFade = true;
		yield return new global::UnityEngine.WaitForSeconds(1.2f);
		this.moneyRootAnim.Play("ShowMoney");
		yield return new global::UnityEngine.WaitForSeconds((float)1);
		this.calMoney = true;
	}

	public virtual void Calculate() {
		// Drains the leftover time ten times faster than Timer, while each frame adds 2 to money,
		// so the payout is 2 for every frame spent draining.
		this.msec = (int)(msec - global::UnityEngine.Time.deltaTime * 1000);
		this.money += 2;
		this.moneyText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("+ ", this.money.ToString());
		AudioController.Play("Score");
		if (this.msec <= 0) if (this.min > 0 || this.sec > 0) {
			this.msec = 99;
			if (this.sec > 0) this.sec--; else {
				this.min--;
				this.sec = 59;
			}
		} else {
			// calMoney guards the payout so the money is added to the player and LoadLevel is sent
			// once; clearing it also stops Update from calling Calculate.
			if (this.calMoney) {
				AudioController.Play("ScoreFinal");
				this.calMoney = false;
				this.playerCtrl.money = this.playerCtrl.money + this.money;
				this.gl.SendMessage("LoadLevel", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			if (this.min != 0) this.min = 0;
			if (this.sec != 0) this.sec = 0;
			if (this.msec != 0) this.msec = 0;
		}
		if (this.msec >= 10) this.msecText.text = this.msec.ToString(); else this.msecText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.msec.ToString());
		if (this.sec >= 10) this.secText.text = this.sec.ToString(); else this.secText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.sec.ToString());
		if (this.min >= 10) this.minuteText.text = this.min.ToString(); else this.minuteText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", this.min.ToString());
	}

	public virtual void BGFade() {
		float a;
		global::UnityEngine.Color b;
		// Raises alpha by deltaTime each frame until it reaches 0.6, about 0.6 s from fully
		// transparent; the last step can pass 0.6 slightly, e.g. 0.59 + 0.02 = 0.61.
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
		// Tells the game logic time ran out, shows the time-out banner after 1 s and sends
		// LoadLevel 0.8 s later, without starting the money tally.
		this.gl.SendMessage("TimeOut", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Ready");
		yield return new global::UnityEngine.WaitForSeconds((float)1);
		this.timeOut.SetActiveRecursively(true);
		this.timeOutAnim.Play("TimeOutZoom");
		yield return new global::UnityEngine.WaitForSeconds(0.8f);
		this.gl.SendMessage("LoadLevel", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main() {
	}
}
