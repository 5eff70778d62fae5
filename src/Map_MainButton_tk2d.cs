/*
 * Handles a main map button. While MapLogic.mapDrag is set, the button dims on press, and a click
 * sends the method name in func, with no argument, to the GameLogic object. FadeIn and FadeOut run
 * three iTween value tweens: one for the sprites and main text, one for text02 capped at 0.26, and
 * one for the money label when iap is set. MoneyUpdate fills that label from saved data.
 */
using UnityEngine;

[System.Serializable]
public class Map_MainButton_tk2d : MonoBehaviour {
	public tk2dSprite sprite01;
	public tk2dSprite sprite02;
	public tk2dTextMesh text01;
	public tk2dTextMesh text02;
	public tk2dSprite tip;
	public tk2dTextMesh tipText;
	public tk2dTextMesh newText;
	public string func;
	public tk2dTextMesh moneyText;
	private tk2dUIItem uiItem;
	/// <summary>
	/// mapLogic stays null until Start, because only gl is looked up in Awake.
	/// </summary>
	private GameObject gl;
	public bool canDo;
	public bool iap;
	private MapLogic mapLogic;
	private float fadeTime=0.19f;
	
	public virtual void OnDestroy (){
		sprite01=null;
		sprite02=null;
		text01=null;
		text02=null;
		tip=null;
		tipText=null;
		uiItem=null;
		gl=null;
		mapLogic=null;
	}
	
	public virtual void Awake (){
		gl=GameObject.FindWithTag("GameLogic");
		uiItem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}
	
	public virtual void Start (){
		mapLogic=(MapLogic)gl.GetComponent(typeof(MapLogic));
		if (iap) MoneyUpdate();
	}
	
	public virtual void Update (){}
	
	public virtual void OnEnable (){
		uiItem.OnDown +=Down;
		uiItem.OnClick +=Click;
		uiItem.OnUp +=Up;
	}
	
	public virtual void OnDisable (){
		uiItem.OnDown -=Down;
		uiItem.OnClick -=Click;
		uiItem.OnUp -=Up;
	}
	
	public virtual void Down (){
		if (mapLogic.mapDrag){
			// canDo arms Click, so a click fires only after a press that happened while mapDrag
			// was set, and it fires once per press.
			canDo=true;
			if (sprite01 != null)sprite01.color=new Color (0.7f,0.7f,0.7f,1);
			if (sprite02 != null)sprite02.color=new Color (0.7f,0.7f,0.7f,1);
			if (text01 != null)text01.color=new Color (0.7f,0.7f,0.7f,1);
		}
	}
	
	public virtual void Click (){
		if (mapLogic.mapDrag && canDo){
			// With DontRequireReceiver, a func name that has no matching method on the GameLogic
			// object does nothing.
			gl.SendMessage(func,SendMessageOptions.DontRequireReceiver);
			canDo=false;
			AudioController.Play("Button");
		}
	}
	
	public virtual void Up (){
		if (mapLogic.mapDrag){
			if (sprite01 != null)sprite01.color=new Color (1,1,1,1);
			if (sprite02 != null)sprite02.color=new Color (1,1,1,1);
			if (text01 != null)text01.color=new Color (1,1,1,1);
		}
	}
	
	public virtual void MoneyUpdate (){
		// With no saved Money key the label shows 0.
		if (ES2.Exists("Money")){
			var tempMoney=ES2.Load<int>("Money");
			
			moneyText.text=""+tempMoney;
		}else{
			moneyText.text="0";
		}
	}
	
	public virtual void IAPMoney01 (){
	}
	
	public virtual void IAPMoney02 (){
	}
	
	public virtual void IAPMoney03 (){
	}
	
	public virtual void IAPMoney04 (){
	}
	
	public virtual void FadeIn (){
		// Stopping every tween on this GameObject first keeps a running FadeOut from fighting this
		// fade, and the fade always restarts from 0 instead of the current alpha.
		iTween.Stop(gameObject);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0, "to",1, "time",fadeTime, "onupdate","UpdateAlpha", "easetype",iTween.EaseType.linear));
		
		// text02 peaks at alpha 0.26, so over 0.19 s it rises about 0.137 per 0.1 s, while the
		// other parts go from 0 to 1.
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0, "to",0.26f, "time",fadeTime, "onupdate","UpdateAlpha02", "easetype",iTween.EaseType.linear));
		
		if (iap)iTween.ValueTo(this.gameObject, iTween.Hash("from",0, "to",1, "time",fadeTime, "onupdate","UpdateAlpha03", "easetype",iTween.EaseType.linear));
	}
	
	public virtual void FadeOut (){
		iTween.Stop(gameObject);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",1, "to",0, "time",fadeTime, "onupdate","UpdateAlpha", "easetype",iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0.26f, "to",0, "time",fadeTime, "onupdate","UpdateAlpha02", "easetype",iTween.EaseType.linear));
		if (iap)iTween.ValueTo(this.gameObject, iTween.Hash("from",1, "to",0, "time",fadeTime, "onupdate","UpdateAlpha03", "easetype",iTween.EaseType.linear));
	}
	
	public virtual void UpdateAlpha (float newAlpha){
		// Only alpha changes: each element keeps its own red, green and blue, and null references
		// are skipped.
		if (sprite01!=null){Color color=sprite01.color; color.a=newAlpha; sprite01.color=color;}
		if (sprite02!=null){Color color=sprite02.color; color.a=newAlpha; sprite02.color=color;}
		
		if (text01!=null){Color color=text01.color; color.a=newAlpha; text01.color=color;}
		
		if (tip!=null){Color color=tip.color; color.a=newAlpha; tip.color=color;}
		if (tipText!=null){Color color=tipText.color; color.a=newAlpha; tipText.color=color;}
		
		if (newText!=null){Color color=newText.color; color.a=newAlpha; newText.color=color;}
	}
	
	public virtual void UpdateAlpha02 (float newAlpha){
		if (text02!=null){Color color=text02.color; color.a=newAlpha; text02.color=color;}
	}
	
	public virtual void UpdateAlpha03 (float newAlpha){
		if (moneyText!=null){Color color=moneyText.color; color.a=newAlpha; moneyText.color=color;}
	}
	
}
