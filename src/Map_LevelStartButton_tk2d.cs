/*
 * Starts the chosen level. SetLevelIndex stores that level and plays a tap sound only when it
 * changes. A click while level selection is open and training is off runs MapLogic.LoadLevel as a
 * coroutine on this component.
 */
using UnityEngine;

[System.Serializable]
public class Map_LevelStartButton_tk2d : MonoBehaviour {
	public tk2dSprite thisSprite;
	public int levelIndex;
	private bool canLoad=true;
	private tk2dUIItem uiItem;
	private MapLogic mapLogic;
	
	public virtual void OnDestroy (){
		thisSprite=null;
		uiItem=null;
		mapLogic=null;
	}
	
	public virtual void Awake (){
		mapLogic=(MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		uiItem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}
	
	public virtual void Start (){
	}
	
	public virtual void Update (){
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
		if (mapLogic.levelSelect && !mapLogic.training) thisSprite.color=new Color (0.7f,0.7f,0.7f,1);
	}
	
	public virtual void Click (){
		if (mapLogic.levelSelect && !mapLogic.training){
			StartCoroutine(mapLogic.LoadLevel(levelIndex));
			// Clearing levelSelect straight away stops repeated clicks, and the press tint, from
			// reacting while the level loads.
			mapLogic.levelSelect=false;
			mapLogic.AudioSetting();
			AudioController.Play("Go");
		}
	}
	
	public virtual void Up (){
		if (mapLogic.levelSelect && !mapLogic.training) thisSprite.color=new Color (1,1,1,1);
	}
	
	public virtual void SetLevelIndex (int index){
		if (levelIndex != index) {
			levelIndex = index;
			AudioController.Play("PaperTap");
		}
	}
	
}
