/*
 * Looks up the GameLogic component during Awake; Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GhostTargetCtrl : MonoBehaviour {
	
	private GameLogic gameLogic;
	
	public virtual void Awake (){
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
    }
	
	public virtual void Start (){
	}

	public virtual void Update (){		
	}
}
