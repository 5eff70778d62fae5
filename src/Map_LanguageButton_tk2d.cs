/*
 * Drives one language option in the settings panel. It reads the saved language index, and at
 * start it marks itself with the shared check mark if the index matches. On click it tells
 * MapLogic to switch language and moves the check mark onto itself. Press and release tint the
 * first sprite and text grey and back, but only while one of the MapLogic panels is open and
 * training is off.
 */
using UnityEngine;

[System.Serializable]
public class Map_LanguageButton_tk2d : MonoBehaviour {
	private Transform thisTrans;
	public tk2dSprite sprite01;
	public tk2dSprite sprite02;
	public tk2dTextMesh text01;
	public tk2dTextMesh text02;
	public Transform checkTrans;
	public Animation checkAnim;
	public bool en;
	public bool ch;
	private int language;
	private tk2dUIItem uiItem;
	private MapLogic mapLogic;
	
	public virtual void OnDestroy (){
		sprite01=null;
		sprite02=null;
		text01=null;
		text02=null;
		uiItem=null;
		mapLogic=null;
	}
	
	public virtual void Awake (){
		// Index 0 pairs with the en button and 1 with the ch button; with no saved key the default
		// is 0.
		if (ES2.Exists("Language")){
			language=ES2.Load<int>("Language");
		}else{
			language=0;
		}
		
		thisTrans=(Transform)GetComponent(typeof(Transform));
		mapLogic=(MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		uiItem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
	}
	
	public virtual void Start (){
		if (language==0){
			if (en){
				// The check mark goes at a fixed offset from this button's local position, so each
				// button puts it at the same spot beside itself.
				checkTrans.localPosition=thisTrans.localPosition+new Vector3 (92.3f,-10.2f,-21);
				checkAnim.Play("CheckShake");
			}
		}else if (language==1){
			if (ch){
				checkTrans.localPosition=thisTrans.localPosition+new Vector3 (92.3f,-10.2f,-21);
				checkAnim.Play("CheckShake");
			}
		}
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
		if (mapLogic.skillDrag||mapLogic.weaponsDrag||mapLogic.trophyDrag||mapLogic.settingDrag||mapLogic.statsDrag||mapLogic.levelSelect){
			if (!mapLogic.training){
				if (sprite01 != null)sprite01.color=new Color (0.7f,0.7f,0.7f,1);
				if (text01 != null)text01.color=new Color (0.7f,0.7f,0.7f,1);
			}
		}
	}
	
	public virtual void Click (){
		if (mapLogic.settingDrag && !mapLogic.training){
			if (en) mapLogic.EN();
			else if (ch) mapLogic.CH();
			checkTrans.localPosition=thisTrans.localPosition+new Vector3 (92.3f,-10.2f,-21);
			checkAnim.Play("CheckShake");
			AudioController.Play("Button2");
		}
	}
	
	public virtual void Up (){
		if (mapLogic.skillDrag||mapLogic.weaponsDrag||mapLogic.trophyDrag||mapLogic.settingDrag||mapLogic.statsDrag||mapLogic.levelSelect){
			if (!mapLogic.training){
				if (sprite01 != null)sprite01.color=new Color (1,1,1,1);
				if (text01 != null)text01.color=new Color (1,1,1,1);
			}
		}
	}
	
	
}
