/*
 * Controls a portal that sends the player to another room. Show plays the opening animation and
 * arms the portal after 0.52 seconds. Update then waits for the player to step at least 0.08 units
 * away and return within 0.08 while idle. At that point it starts AutoMove, which has the
 * GameLogic object drop control and hide the HUD, walks the player onto the portal, and asks for
 * the room change 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Portal : MonoBehaviour {
	Transform thisTrans;
	public Animation scaleAnim;
	GameObject gl;
	Transform playerTrans;
	PlayerCtrl_Touch playerCtrl;
	//有沒有打開
	bool enable;
	//是否輸出
	bool isOut;
	
	void Awake () {
		thisTrans = (GetComponent(typeof(Transform))) as Transform;
		
		gl = GameObject.FindWithTag("GameLogic");
	}
	
	void Start () {
		//讀取玩家位置
		playerTrans = (GameObject.FindWithTag("Player").GetComponent(typeof(Transform))) as Transform;
		playerCtrl = (playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch))) as PlayerCtrl_Touch;
	}
	
	void Update () {
		//有沒有打開
		if(enable == true){
			//是否輸出傳送門，玩家和傳送門的距離
			if(isOut == true && Vector3.Distance(thisTrans.position, playerTrans.position) < 0.08F && playerCtrl.isIdle){
				//防止重复触发
				enable = false;
				isOut = false;
				// Both flags are cleared above, so this fires once; only another Show call can arm
				// the portal again.
				StartCoroutine(AutoMove());
			}
			//如果玩家和傳送門的距離太長
			if(Vector3.Distance(thisTrans.position, playerTrans.position) >= 0.08F && isOut == false){
				isOut = true;
			}
		}
	}
	
	//自動移動到傳送點
	public System.Collections.IEnumerator AutoMove () {
		//通知GameLogic腳本，傳送門功能開啟
		gl.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		//呼叫GameLogic腳本函數，讓箱子房間的HUD介面消失
		gl.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		//讓玩家移動到傳送點
		playerTrans.gameObject.SendMessage("AutoMoveTarget", new Vector3(thisTrans.position.x, 0.1981766F, thisTrans.position.z), SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.7F);
		//呼叫GameLogic腳本函數，更換房間
		gl.SendMessage("ChangeRoom", SendMessageOptions.DontRequireReceiver);
	}
	
	//準備打開
	public System.Collections.IEnumerator Show () {
		scaleAnim.Play("PortalShow");
		yield return new WaitForSeconds(0.52F);
		enable = true;
		// Starting with isOut false means a player already standing on the portal is not moved
		// until they leave and come back.
		isOut = false;
	}
	
	public void Main () {
	}
}
