using UnityEngine;

/// <summary>
/// A stage button on the map. MapLogic hides the buttons of sections not reached yet ("Hide") and
/// reveals one when its section opens ("Show"); a tap on a shown button, while the map is free,
/// opens its group of levels (MapLogic.MapToLevelGroup with levelGroupIndex: 1 to 11, 1001 to
/// 1004).
/// </summary>
[System.Serializable]
public class Map_StageButton_tk2d : MonoBehaviour {
	public int levelGroupIndex;
	public tk2dSprite sprite01;
	public bool shown=true;
	private tk2dUIItem uiItem;
	private MapLogic mapLogic;
	
	public virtual void Awake (){
		mapLogic=(MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		uiItem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}
	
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
		if (shown && mapLogic.mapDrag) sprite01.color=new Color (0.7f,0.7f,0.7f,1);
	}
	
	public virtual void Click (){
		if (shown && mapLogic.mapDrag){
			mapLogic.StartCoroutine(mapLogic.MapToLevelGroup(levelGroupIndex));
			AudioController.Play("Button");
		}
	}
	
	public virtual void Up (){
		if (shown) sprite01.color=new Color (1,1,1,1);
	}
	
	public virtual void Show (){
		shown=true;
		sprite01.color=new Color (1,1,1,1);
	}
	
	public virtual void Hide (){
		shown=false;
		sprite01.color=new Color (1,1,1,0);
	}
	
}
