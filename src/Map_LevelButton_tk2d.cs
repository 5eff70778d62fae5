/*
 * Represents one level tile on the map. While level selection is active and the tile is unlocked,
 * a press forwards the tile's level index and info index to the level group object by message. At
 * Start, unless MapLogic has stages unlocked, the tile compares saved progress with its index and
 * greys itself out if it is locked.
 */
using UnityEngine;

[System.Serializable]
public class Map_LevelButton_tk2d : MonoBehaviour {
	public bool shop;
	public int levelInfoIndex;
	public int levelIndex;
	public string func;
	public GameObject levelGroupObj;
	public tk2dSprite frameSprite;
	public tk2dSprite picSprite;
	public tk2dSprite selectSprite;
	private bool levelEnable=true;
	private tk2dUIItem uiItem;
	private MapLogic mapLogic;
	
	public virtual void OnDestroy (){
		levelGroupObj=null;
		frameSprite=null;
		picSprite=null;
		selectSprite=null;
		uiItem=null;
		mapLogic=null;
	}
	
	public virtual void Awake (){
		mapLogic=(MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		uiItem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}
	
	public virtual void Start (){
		if (!mapLogic.unlockStage) CheckLevelDate();
	}
	
	public virtual void Update (){
	}
	
	public virtual void OnEnable (){
		uiItem.OnDown +=Down;
	}
	
	public virtual void OnDisable (){
		uiItem.OnDown -=Down;
	}
	
	public virtual void Down (){
		if (mapLogic.levelSelect && levelEnable){
			// func names the receiver method on levelGroupObj, and DontRequireReceiver means
			// nothing happens and no error is logged if that object has no such method.
			levelGroupObj.SendMessage(func, levelIndex, SendMessageOptions.DontRequireReceiver);
			levelGroupObj.SendMessage("UpdateInfo", levelInfoIndex, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void UpdateTouch (){
		if (mapLogic.levelSelect && levelEnable){
			levelGroupObj.SendMessage(func, levelIndex, SendMessageOptions.DontRequireReceiver);
			levelGroupObj.SendMessage("UpdateInfo", levelInfoIndex, SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public virtual void CheckLevelDate (){
		if (!ES2.Exists("Stage"))ES2.Save<int>(1,"Stage");
		
		if (!shop){
			// For example, stageProgress 3 unlocks levelIndex 1 to 3, while levelIndex 4 is
			// disabled and tinted to half grey.
			if (mapLogic.stageProgress>=levelIndex){
				levelEnable=true;
				frameSprite.color=new Color (1,1,1,1);
				picSprite.color=new Color (1,1,1,1);
				selectSprite.color=new Color (1,1,1,1);
			}else{
				levelEnable=false;
				frameSprite.color=new Color (0.5f,0.5f,0.5f,1);
				picSprite.color=new Color (0.5f,0.5f,0.5f,1);
				selectSprite.color=new Color (0.5f,0.5f,0.5f,1);
			}
		}else{
			levelEnable=true;
			frameSprite.color=new Color (1,1,1,1);
			picSprite.color=new Color (1,1,1,1);
			selectSprite.color=new Color (1,1,1,1);
		}
	}
	
	
}
